/*
 * Maps one link row that ties a user to a project with a role, as an Entity Framework entity
 * object. ProjectId, UserId and RoleId hold the related keys as plain longs with change reporting.
 * Project, Role and User reach the related objects through named associations in the relationship
 * manager. FK_UserProject_User is the same association User.UserProjects uses, so the link can be
 * built from either side.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "UserProject")]
    [DataContract(IsReference = true)]
    public partial class UserProject : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This is the key of the link row itself, not of the user or project. Nothing in this
        /// class stops one user and project pair from appearing in several rows.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Same guard as User.Id: re-assigning the current key skips change reporting,
                // which the context refuses for keys of attached entities that are not newly
                // added.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProjectId
        {
            get { return _ProjectId; }
            set
            {
                // No equality check here, so every assignment runs the hook and both reports, even
                // with the current value.
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                // A long needs no null check, so SetValidValue returns it unchanged, and the
                // default 0 stays until an id is assigned.
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private long _ProjectId;
        partial void OnProjectIdChanging(long value);
        partial void OnProjectIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long UserId
        {
            get { return _UserId; }
            set
            {
                OnUserIdChanging(value);
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value, "UserId");
                ReportPropertyChanged("UserId");
                OnUserIdChanged();
            }
        }
        private long _UserId;
        partial void OnUserIdChanging(long value);
        partial void OnUserIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long RoleId
        {
            get { return _RoleId; }
            set
            {
                // This RoleId belongs to the link row. It is a separate value from User.RoleId,
                // and nothing here reads one from the other.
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

        #endregion
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_UserProject_Project", "Project")]
        public Project Project
        {
            // Value is null while no Project is attached or loaded for the FK_UserProject_Project
            // association.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_UserProject_Project", "Project").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_UserProject_Project", "Project").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Project> ProjectReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_UserProject_Project", "Project"); }
            set
            {
                // A null reference object is ignored. A non-null one is adopted, which is the path
                // a data contract deserializer takes.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_UserProject_Project", "Project", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_UserProject_Role", "Role")]
        public Role Role
        {
            // Goes through FK_UserProject_Role, not the FK_User_Role association User uses, so the
            // two Role values are independent links.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("ProjectManagementModel.FK_UserProject_Role", "Role").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("ProjectManagementModel.FK_UserProject_Role", "Role").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Role> RoleReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("ProjectManagementModel.FK_UserProject_Role", "Role"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Role>("ProjectManagementModel.FK_UserProject_Role", "Role", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_UserProject_User", "User")]
        public User User
        {
            // This is the many side of FK_UserProject_User: setting User here also places this row
            // in that user's UserProjects collection through the relationship manager.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_UserProject_User", "User").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_UserProject_User", "User").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<User> UserReference
        {
            // Exposes the reference object, for example to Load the user or to read its EntityKey
            // without loading it.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_UserProject_User", "User"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_UserProject_User", "User", value);
                }
            }
        }

        #endregion
    }
}
