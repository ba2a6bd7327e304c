/*
 * Holds one KanbanColumnsLocalized row as an Entity Framework EntityObject: a long key,
 * LanguageCode, ParentId, and the Name and Description for that language, all required. It exposes
 * the related KanbanColumn in two ways. KoloneLokalizovane gives the entity itself, and
 * KoloneLokalizovaneReference gives the EntityReference wrapper used to load it or attach it. Both
 * read the same reference from the RelationshipManager, using the
 * KanbanColumnKanbanColumnsLocalized relationship and the KanbanColumn role, which
 * KanbanColumn.KoloneLokalizovano navigates from the other end.
 */
#pragma warning disable 1591

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    #region KanbanColumnsLocalized
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="KanbanColumnsLocalized")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class KanbanColumnsLocalized : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new KanbanColumnsLocalized object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="languageCode">Initial value of the LanguageCode property.</param>
        /// <param name="parentId">Initial value of the ParentId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        public static KanbanColumnsLocalized CreateKanbanColumnsLocalized(long id, string languageCode, long parentId, string name, string description)
        {
            // All five scalars are required and set through their setters, so a null string throws
            // ConstraintException before return. The KanbanColumn reference is not set here.
            KanbanColumnsLocalized kanbanColumnsLocalized = new KanbanColumnsLocalized();
            // An id of 0 matches the default, so the guarded key setter does nothing.
            kanbanColumnsLocalized.Id = id;
            kanbanColumnsLocalized.LanguageCode = languageCode;
            kanbanColumnsLocalized.ParentId = parentId;
            kanbanColumnsLocalized.Name = name;
            kanbanColumnsLocalized.Description = description;
            return kanbanColumnsLocalized;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                // An unchanged key skips hooks and notifications. Every other setter in this class
                // lacks this check.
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
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageCode
        {
            get
            {
                return _LanguageCode;
            }
            set
            {
                // The hook runs first, so an implementation sees the proposed value while
                // _LanguageCode still holds the old one.
                OnLanguageCodeChanging(value);
                ReportPropertyChanging("LanguageCode");
                // The false flag rejects null. The change tracker has been notified before this
                // check, so a throw leaves the field unchanged after a changing notice.
                _LanguageCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "LanguageCode");
                ReportPropertyChanged("LanguageCode");
                OnLanguageCodeChanged();
            }
        }
        private string _LanguageCode;
        partial void OnLanguageCodeChanging(string value);
        partial void OnLanguageCodeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                // Runs the full hook and notification sequence even when the value is unchanged.
                // This setter does not touch the KoloneLokalizovane reference.
                OnParentIdChanging(value);
                ReportPropertyChanging("ParentId");
                _ParentId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ParentId");
                ReportPropertyChanged("ParentId");
                OnParentIdChanged();
            }
        }
        private long _ParentId;
        partial void OnParentIdChanging(long value);
        partial void OnParentIdChanged();
        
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
                // A null Name throws ConstraintException. Any non-null string is stored.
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                // Same non-nullable rule as Name.
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Description");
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
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "KanbanColumnKanbanColumnsLocalized", "KanbanColumn")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public KanbanColumn KoloneLokalizovane
        {
            get
            {
                // Returns the Value of the EntityReference for the KanbanColumn role, or null when
                // no related KanbanColumn is set.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanColumn>("ProjectManagementModel.KanbanColumnKanbanColumnsLocalized", "KanbanColumn").Value;
            }
            // Sets or replaces the related KanbanColumn on the same EntityReference, and assigning
            // null removes the link. Unlike the Reference property below, this setter has no null
            // guard.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanColumn>("ProjectManagementModel.KanbanColumnKanbanColumnsLocalized", "KanbanColumn").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<KanbanColumn> KoloneLokalizovaneReference
        {
            get
            {
                // Returns the EntityReference itself, through which callers can use Load or
                // IsLoaded. Browsable(false) hides this property from designer property grids.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanColumn>("ProjectManagementModel.KanbanColumnKanbanColumnsLocalized", "KanbanColumn");
            }
            set
            {
                // A null assignment is ignored. A non-null reference is passed to
                // InitializeRelatedReference, which binds it to this entity, for example when a
                // serializer rebuilds the object.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<KanbanColumn>("ProjectManagementModel.KanbanColumnKanbanColumnsLocalized", "KanbanColumn", value);
                }
            }
        }

        #endregion

    }
    
    #endregion

    #endregion

}
