/*
 * Represents an EnumUploadType row as an Entity Framework EntityObject with an int key, a required
 * Name and an optional Description; the other Enum classes in these files use long keys. Each
 * scalar setter reports its change to the tracker around a SetValidValue check. The
 * ActivityDocuments property gives the ActivityDocument entities linked through the
 * FK_ActivityDocument_EnumUploadType relationship, which are read and initialised through the
 * entity's RelationshipManager.
 */
#pragma warning disable 1591

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    #region EnumUploadType
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="EnumUploadType")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EnumUploadType : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new EnumUploadType object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static EnumUploadType CreateEnumUploadType(int id, string name)
        {
            // Only Id and Name are required parameters. Description stays null, which its nullable
            // mapping allows.
            EnumUploadType enumUploadType = new EnumUploadType();
            enumUploadType.Id = id;
            enumUploadType.Name = name;
            return enumUploadType;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Reassigning the same int key is a no-op. For example, id 0 on a new instance
                // triggers no hooks.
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
        private int _Id;
        partial void OnIdChanging(int value);
        partial void OnIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                // The false flag makes a null Name throw ConstraintException.
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                // Passing true lets Description be set to null without an exception, matching
                // IsNullable=true.
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_ActivityDocument_EnumUploadType", "ActivityDocument")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<ActivityDocument> ActivityDocuments
        {
            // Returns the collection the RelationshipManager keeps for the ActivityDocument end of
            // the relationship. The first argument is the relationship's full name and the second
            // is the target role. What the collection holds depends on the entities the context
            // has loaded or attached.
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ActivityDocument>("ProjectManagementModel.FK_ActivityDocument_EnumUploadType", "ActivityDocument");
            }
            set
            {
                // Assigning null is ignored and does not clear the collection. A non-null
                // collection is passed to InitializeRelatedCollection, which ties it to this
                // entity, for example when a serializer restores the related set.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ActivityDocument>("ProjectManagementModel.FK_ActivityDocument_EnumUploadType", "ActivityDocument", value);
                }
            }
        }

        #endregion

    }
    
    #endregion

    #endregion

}
