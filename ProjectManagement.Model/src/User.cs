/*
 * Maps one user row to an Entity Framework entity object. Each scalar property keeps its value in
 * a private field. On assignment it runs a partial hook, reports the change, stores the value and
 * reports again, so a context the object is attached to records the edit. Role, UserProjects and
 * Projects have no fields of their own; they read and write through the relationship manager by
 * association name. UserProjects shares its association with the User end declared on UserProject.
 * DataContract with IsReference lets the serializer write a shared object once, so the User and
 * UserProject cycle can be serialized.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "User")]
    [DataContract(IsReference = true)]
    public partial class User : EntityObject, IDomainObject
    {
        /// <summary>
        /// Plain auto-property with no EdmScalarProperty or DataMember attribute, so it is not
        /// mapped to the model and sends no change notification. The data contract serializer skips
        /// it.
        /// </summary>
        public Nullable<long> RoleIdProject { get; set; }

        /// <summary>
        /// Like RoleIdProject, this property is outside the mapped entity and outside the data
        /// contract.
        /// </summary>
        public string ProjectRole { get; set; }

        #region Primitive Properties

        /// <summary>
        /// EntityKeyProperty makes this the identity the context uses to match the object with its
        /// row. Because it is a non-nullable long, a new object holds 0 until it is assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only a real change goes through the notify sequence. The context rejects a
                // reported change to a key property of an attached entity that is not newly added,
                // so assigning the current Id again stays harmless.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    // Changing must be reported before the field is overwritten and Changed after
                    // it, because the tracker pairs the two calls for each property.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        /// <summary>
        /// These are partial hooks. If no other part of User implements them, the compiler removes
        /// the calls; an implementation can validate or react to the change.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            // Unlike Id, this setter has no equality check: every assignment, even of the same
            // string, runs the hooks and both change reports.
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Passing true lets null through. With false, this call would throw a
                // ConstraintException on null.
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string UserName
        {
            get { return _UserName; }
            set
            {
                OnUserNameChanging(value);
                ReportPropertyChanging("UserName");
                _UserName = StructuralObject.SetValidValue(value, true, "UserName");
                ReportPropertyChanged("UserName");
                OnUserNameChanged();
            }
        }
        private string _UserName;
        partial void OnUserNameChanging(string value);
        partial void OnUserNameChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Email
        {
            get { return _Email; }
            set
            {
                OnEmailChanging(value);
                ReportPropertyChanging("Email");
                _Email = StructuralObject.SetValidValue(value, true, "Email");
                ReportPropertyChanged("Email");
                OnEmailChanged();
            }
        }
        private string _Email;
        partial void OnEmailChanging(string value);
        partial void OnEmailChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Password
        {
            get { return _Password; }
            set
            {
                OnPasswordChanging(value);
                ReportPropertyChanging("Password");
                _Password = StructuralObject.SetValidValue(value, true, "Password");
                ReportPropertyChanged("Password");
                OnPasswordChanged();
            }
        }
        private string _Password;
        partial void OnPasswordChanging(string value);
        partial void OnPasswordChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AvatarFileName
        {
            get { return _AvatarFileName; }
            set
            {
                OnAvatarFileNameChanging(value);
                ReportPropertyChanging("AvatarFileName");
                _AvatarFileName = StructuralObject.SetValidValue(value, true, "AvatarFileName");
                ReportPropertyChanged("AvatarFileName");
                OnAvatarFileNameChanged();
            }
        }
        private string _AvatarFileName;
        partial void OnAvatarFileNameChanging(string value);
        partial void OnAvatarFileNameChanged();

        /// <summary>
        /// This scalar role id sits next to the Role navigation property. This class stores each
        /// separately and never copies one into the other.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long RoleId
        {
            get { return _RoleId; }
            set
            {
                OnRoleIdChanging(value);
                ReportPropertyChanging("RoleId");
                _RoleId = StructuralObject.SetValidValue(value, "RoleId");
                ReportPropertyChanged("RoleId");
                OnRoleIdChanged();
            }
        }
        private long _RoleId;
        partial void OnRoleIdChanging(long value);
        partial void OnRoleIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private long _CreatedBy;
        partial void OnCreatedByChanging(long value);
        partial void OnCreatedByChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private DateTime _DateCreated;
        partial void OnDateCreatedChanging(DateTime value);
        partial void OnDateCreatedChanged();

        /// <summary>
        /// Nullable, unlike DateCreated, so null is a valid stored value and SetValidValue passes
        /// it through.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get { return _DeactivationDate; }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        private Nullable<DateTime> _DeactivationDate;
        partial void OnDeactivationDateChanging(Nullable<DateTime> value);
        partial void OnDeactivationDateChanged();

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers out of related entities.
        /// DataMember keeps the link in the data contract, where IsReference on the class lets
        /// shared objects be written once.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_User_Role", "Role")]
        public Role Role
        {
            // Reads through the FK_User_Role association and its Role end. Value is null while no
            // Role is attached or loaded.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("ProjectManagementModel.FK_User_Role", "Role").Value; }
            // Assigning replaces the single related Role on that association; assigning null
            // removes the link.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("ProjectManagementModel.FK_User_Role", "Role").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Role> RoleReference
        {
            // Returns the EntityReference itself, which gives access to Load, IsLoaded and
            // EntityKey without reading Value.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("ProjectManagementModel.FK_User_Role", "Role"); }
            set
            {
                // A null value is ignored, so the current reference object stays. A non-null one
                // is adopted through InitializeRelatedReference, which is the path a data contract
                // deserializer takes when it sets this property.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Role>("ProjectManagementModel.FK_User_Role", "Role", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_UserProject_User", "UserProject")]
        public EntityCollection<UserProject> UserProjects
        {
            // Uses the same association name as UserProject.User and UserReference, seen from the
            // other end. Adding a UserProject here and setting that row's User describe the same
            // link.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserProject>("ProjectManagementModel.FK_UserProject_User", "UserProject"); }
            set
            {
                // As with RoleReference, a null value leaves the current collection in place.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserProject>("ProjectManagementModel.FK_UserProject_User", "UserProject", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Project_User", "Project")]
        public EntityCollection<Project> Projects
        {
            // Uses the FK_Project_User association, which is separate from the links through
            // UserProject. Projects reached here therefore need not match those reached via
            // UserProjects.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Project>("ProjectManagementModel.FK_Project_User", "Project"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Project>("ProjectManagementModel.FK_Project_User", "Project", value);
                }
            }
        }

        #endregion
    }
}
