/*
 * Defines an Entity Framework entity for a named permission with an optional description, optional
 * creation and deactivation dates, and the id of its creator. Scalar setters notify the change
 * tracker around SetValidValue, which, of the two string properties, rejects null only for Name.
 * RolePermissions exposes the FK_RolePermission_Permission association as an EntityCollection
 * obtained from the relationship manager.
 */
namespace ProjectManagement.Model.EntityDataModel
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="Permission")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Permission : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Name must be non-null or its setter throws. Description, DateCreated and
        /// DeactivationDate start null, so a Permission has no creation time unless one is
        /// assigned. CreatedBy is a plain id, and no navigation property in this class links it to
        /// another entity.
        /// </summary>
        public static Permission CreatePermission(long id, string name, long createdBy)
        {
            return new Permission {Id = id, Name = name, CreatedBy = createdBy};
        }
        private long _Id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only the key setter skips notifications for an unchanged value.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        private string _Name;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // False forbids null, so assigning null throws a ConstraintException; an empty
                // string is accepted.
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        private string _Description;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // True allows null, so clearing the description stores null without error.
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();
    
        /// <summary>
        /// Nullable here, unlike the non-nullable DateCreated on Mailsetting, so callers reading it
        /// must handle a missing value.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _DateCreated;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                _DateCreated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        partial void OnDateCreatedChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDateCreatedChanged();
    
        /// <summary>
        /// A required long that defaults to 0 when the object is built with new rather than through
        /// CreatePermission.
        /// </summary>
        private long _CreatedBy;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        partial void OnCreatedByChanging(long value);
        partial void OnCreatedByChanged();
    
        /// <summary>
        /// Optional; no other property in this class changes when it is set.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        partial void OnDeactivationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDeactivationDateChanged();
    
        /// <summary>
        /// This is the collection-valued end of the association. XmlIgnore and SoapIgnore keep it
        /// out of XML and SOAP output, while DataMember keeps it for data-contract serialization.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_RolePermission_Permission", "RolePermission")]
        public global::System.Data.Objects.DataClasses.EntityCollection<RolePermission> RolePermissions
        {
            get
            {
                // Returns the EntityCollection held by the relationship manager; adding or
                // removing RolePermission items through it changes this Permission's
                // relationships.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RolePermission>("ProjectManagementModel.FK_RolePermission_Permission", "RolePermission");
            }
            set
            {
                // Null is ignored. A non-null collection, such as one produced by deserialization,
                // is attached through InitializeRelatedCollection instead of replacing items one
                // by one.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RolePermission>("ProjectManagementModel.FK_RolePermission_Permission", "RolePermission", value);
                }
            }
        }
    }
}
