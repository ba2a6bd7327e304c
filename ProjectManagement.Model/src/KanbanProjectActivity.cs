/*
 * Represents a KanbanProjectActivity row as an Entity Framework EntityObject. It carries
 * ProjectId, ActivityId, ColumnId and RowId numbers, an int OrdinalNumber, and
 * CreatedBy/DateCreated and LastUpdatedBy/LastUpdatedDate stamps. Every scalar is required, so
 * CreateKanbanProjectActivity takes all ten and assigns each through its setter. Each setter runs
 * OnXChanging, ReportPropertyChanging, SetValidValue, ReportPropertyChanged and OnXChanged in that
 * order. Only the Id setter skips that sequence when the value is unchanged. The related KanbanRow
 * is reachable as an entity through KanbanRow and as its EntityReference through
 * KanbanRowReference.
 */
#pragma warning disable 1591

namespace ProjectManagement.Model.EntityDataModel
{
    #region Entities
    #region KanbanProjectActivity
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="KanbanProjectActivity")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class KanbanProjectActivity : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new KanbanProjectActivity object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="projectId">Initial value of the ProjectId property.</param>
        /// <param name="activityId">Initial value of the ActivityId property.</param>
        /// <param name="columnId">Initial value of the ColumnId property.</param>
        /// <param name="rowId">Initial value of the RowId property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="lastUpdatedBy">Initial value of the LastUpdatedBy property.</param>
        /// <param name="lastUpdatedDate">Initial value of the LastUpdatedDate property.</param>
        /// <param name="ordinalNumber">Initial value of the OrdinalNumber property.</param>
        public static KanbanProjectActivity CreateKanbanProjectActivity(long id, long projectId, long activityId, long columnId, long rowId, long createdBy, global::System.DateTime dateCreated, long lastUpdatedBy, global::System.DateTime lastUpdatedDate, int ordinalNumber)
        {
            // All ten properties are non-nullable value types. Unlike the other factories in these
            // files, no SetValidValue call here can throw: any long, DateTime or int is accepted.
            KanbanProjectActivity kanbanProjectActivity = new KanbanProjectActivity();
            // With id 0 the key equals its default, so the guarded setter skips its hooks and
            // notifications.
            kanbanProjectActivity.Id = id;
            kanbanProjectActivity.ProjectId = projectId;
            kanbanProjectActivity.ActivityId = activityId;
            kanbanProjectActivity.ColumnId = columnId;
            // RowId is set as a number only. This factory does not assign the KanbanRow navigation
            // reference.
            kanbanProjectActivity.RowId = rowId;
            kanbanProjectActivity.CreatedBy = createdBy;
            kanbanProjectActivity.DateCreated = dateCreated;
            kanbanProjectActivity.LastUpdatedBy = lastUpdatedBy;
            // The value is taken as given. Nothing here compares it with dateCreated, so a date
            // earlier than DateCreated is accepted.
            kanbanProjectActivity.LastUpdatedDate = lastUpdatedDate;
            // OrdinalNumber is an int, unlike the long ids. Nothing here checks its range, so
            // negative values, or values repeated across rows, are not prevented.
            kanbanProjectActivity.OrdinalNumber = ordinalNumber;
            return kanbanProjectActivity;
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
                // Reassigning the current key is a no-op. Only a different value runs the hooks
                // and notifications.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // This value-type overload returns the long unchanged.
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
        public long ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                // Like every non-key setter, this one runs hooks and notifications even when
                // ProjectId already equals value.
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                _ProjectId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private long _ProjectId;
        partial void OnProjectIdChanging(long value);
        partial void OnProjectIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ActivityId
        {
            get
            {
                return _ActivityId;
            }
            set
            {
                // ActivityId is a bare long. This class has no navigation property that resolves
                // it.
                OnActivityIdChanging(value);
                ReportPropertyChanging("ActivityId");
                _ActivityId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ActivityId");
                ReportPropertyChanged("ActivityId");
                OnActivityIdChanged();
            }
        }
        private long _ActivityId;
        partial void OnActivityIdChanging(long value);
        partial void OnActivityIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ColumnId
        {
            get
            {
                return _ColumnId;
            }
            set
            {
                // ColumnId is stored without any link to a KanbanColumn object. This class exposes
                // no navigation property for it.
                OnColumnIdChanging(value);
                ReportPropertyChanging("ColumnId");
                _ColumnId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ColumnId");
                ReportPropertyChanged("ColumnId");
                OnColumnIdChanged();
            }
        }
        private long _ColumnId;
        partial void OnColumnIdChanging(long value);
        partial void OnColumnIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long RowId
        {
            get
            {
                return _RowId;
            }
            set
            {
                // Changing RowId does not update KanbanRowReference from code in this class. The
                // number and the navigation reference are set by separate paths.
                OnRowIdChanging(value);
                ReportPropertyChanging("RowId");
                _RowId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "RowId");
                ReportPropertyChanged("RowId");
                OnRowIdChanged();
            }
        }
        private long _RowId;
        partial void OnRowIdChanging(long value);
        partial void OnRowIdChanged();
        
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
                // A long with no check beyond its type.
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
                // No DateTimeKind or range check is made. SetValidValue returns the DateTime
                // unchanged.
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long LastUpdatedBy
        {
            get
            {
                return _LastUpdatedBy;
            }
            set
            {
                OnLastUpdatedByChanging(value);
                ReportPropertyChanging("LastUpdatedBy");
                // This setter does not touch LastUpdatedDate. The two update stamps are set
                // independently.
                _LastUpdatedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "LastUpdatedBy");
                ReportPropertyChanged("LastUpdatedBy");
                OnLastUpdatedByChanged();
            }
        }
        private long _LastUpdatedBy;
        partial void OnLastUpdatedByChanging(long value);
        partial void OnLastUpdatedByChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastUpdatedDate
        {
            get
            {
                return _LastUpdatedDate;
            }
            set
            {
                OnLastUpdatedDateChanging(value);
                ReportPropertyChanging("LastUpdatedDate");
                // Stored as given, with no comparison to DateCreated or the current time.
                _LastUpdatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "LastUpdatedDate");
                ReportPropertyChanged("LastUpdatedDate");
                OnLastUpdatedDateChanged();
            }
        }
        private global::System.DateTime _LastUpdatedDate;
        partial void OnLastUpdatedDateChanging(global::System.DateTime value);
        partial void OnLastUpdatedDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OrdinalNumber
        {
            get
            {
                return _OrdinalNumber;
            }
            set
            {
                OnOrdinalNumberChanging(value);
                ReportPropertyChanging("OrdinalNumber");
                // Any int is accepted, including 0 and negatives. Identical values still raise
                // notifications.
                _OrdinalNumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "OrdinalNumber");
                ReportPropertyChanged("OrdinalNumber");
                OnOrdinalNumberChanged();
            }
        }
        private int _OrdinalNumber;
        partial void OnOrdinalNumberChanging(int value);
        partial void OnOrdinalNumberChanged();

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "KanbanProjectActivityKanbanRow", "KanbanRow")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public KanbanRow KanbanRow
        {
            get
            {
                // Returns the Value of the EntityReference for the KanbanRow role of
                // KanbanProjectActivityKanbanRow, or null when no related KanbanRow is set.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanRow>("ProjectManagementModel.KanbanProjectActivityKanbanRow", "KanbanRow").Value;
            }
            // Sets or replaces the related KanbanRow, and assigning null removes the link. This
            // setter has no null guard, unlike KanbanRowReference below.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanRow>("ProjectManagementModel.KanbanProjectActivityKanbanRow", "KanbanRow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<KanbanRow> KanbanRowReference
        {
            get
            {
                // Returns the EntityReference object itself, which offers Load and IsLoaded.
                // Browsable(false) keeps it out of designer property grids.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanRow>("ProjectManagementModel.KanbanProjectActivityKanbanRow", "KanbanRow");
            }
            set
            {
                // A null assignment is ignored. A non-null reference is passed to
                // InitializeRelatedReference and bound to this entity, for example when a
                // serializer rebuilds the object.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<KanbanRow>("ProjectManagementModel.KanbanProjectActivityKanbanRow", "KanbanRow", value);
                }
            }
        }

        #endregion

    }
    
    #endregion

    #endregion

}
