/*
 * Represents a KanbanColumn row as an Entity Framework EntityObject. It has a long key, required
 * Name and Description, a long ColumnColor, a CreatedBy number, a DateCreated stamp and an
 * optional DeactivationDate. CreateKanbanColumn sets every required property through its setter
 * and leaves DeactivationDate null. KoloneLokalizovano exposes the KanbanColumnsLocalized entities
 * on the other side of the KanbanColumnKanbanColumnsLocalized relationship.
 * KanbanColumnsLocalized.KoloneLokalizovane is the matching single reference, so the two
 * properties navigate one relationship from opposite ends through the RelationshipManager.
 */
#pragma warning disable 1591

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    #region KanbanColumn
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="KanbanColumn")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class KanbanColumn : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new KanbanColumn object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="columnColor">Initial value of the ColumnColor property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        public static KanbanColumn CreateKanbanColumn(long id, string name, string description, long columnColor, long createdBy, global::System.DateTime dateCreated)
        {
            // Six values go through their setters in order. A null name or description throws at
            // its own step after Id has already been set, and the partly built instance is never
            // returned. DeactivationDate is not a parameter and stays null.
            KanbanColumn kanbanColumn = new KanbanColumn();
            // A zero id equals the default field value, so the key guard skips the setter body.
            kanbanColumn.Id = id;
            kanbanColumn.Name = name;
            kanbanColumn.Description = description;
            kanbanColumn.ColumnColor = columnColor;
            kanbanColumn.CreatedBy = createdBy;
            kanbanColumn.DateCreated = dateCreated;
            return kanbanColumn;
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
                // Only Id has this equality guard. An unchanged key produces no hook calls or
                // notifications.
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
                // The false flag rejects a null Name with ConstraintException. Empty strings pass.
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
                // Same non-nullable check as Name.
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ColumnColor
        {
            get
            {
                return _ColumnColor;
            }
            set
            {
                OnColumnColorChanging(value);
                ReportPropertyChanging("ColumnColor");
                // ColumnColor is stored as a plain long. SetValidValue passes it through, and no
                // range or format is checked here.
                _ColumnColor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ColumnColor");
                ReportPropertyChanged("ColumnColor");
                OnColumnColorChanged();
            }
        }
        private long _ColumnColor;
        partial void OnColumnColorChanging(long value);
        partial void OnColumnColorChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                // CreatedBy is only a number here. No navigation property in this class resolves
                // it to an entity.
                _CreatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private long _CreatedBy;
        partial void OnCreatedByChanging(long value);
        partial void OnCreatedByChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                // DateTime is a value type, so SetValidValue has nothing to reject. A default
                // DateTime is stored exactly as given.
                _DateCreated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private global::System.DateTime _DateCreated;
        partial void OnDateCreatedChanging(global::System.DateTime value);
        partial void OnDateCreatedChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                // The nullable overload accepts null, so assigning null clears DeactivationDate.
                // Every hook and notification still runs, even when the value is unchanged.
                _DeactivationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
                OnDeactivationDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _DeactivationDate;
        partial void OnDeactivationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnDeactivationDateChanged();

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "KanbanColumnKanbanColumnsLocalized", "KanbanColumnsLocalized")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<KanbanColumnsLocalized> KoloneLokalizovano
        {
            get
            {
                // Reads the collection for the KanbanColumnsLocalized role.
                // KanbanColumnsLocalized.KoloneLokalizovane uses the same relationship name, so
                // adding an item here and setting that reference describe one link, and the
                // RelationshipManager keeps both ends in step.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<KanbanColumnsLocalized>("ProjectManagementModel.KanbanColumnKanbanColumnsLocalized", "KanbanColumnsLocalized");
            }
            set
            {
                // A null assignment is ignored. A non-null collection goes to
                // InitializeRelatedCollection, for example when a serializer rebuilds this object.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<KanbanColumnsLocalized>("ProjectManagementModel.KanbanColumnKanbanColumnsLocalized", "KanbanColumnsLocalized", value);
                }
            }
        }

        #endregion

    }
    
    #endregion

    #endregion

}
