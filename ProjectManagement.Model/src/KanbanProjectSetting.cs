/*
 * Maps the KanbanProjectSetting entity of the ProjectManagementModel conceptual model onto an
 * Entity Framework EntityObject. It links a project id to a column id, a kanbanrowId, a colour,
 * two ordinal positions and creator and date data. Scalar setters wrap each store in
 * ReportPropertyChanging and ReportPropertyChanged so the change tracker and any PropertyChanging
 * or PropertyChanged listeners see the edit, and each value passes through
 * StructuralObject.SetValidValue first. The factory fills all nine non-nullable properties and
 * leaves DeactivationDate null. Kolone and KoloneReference reach the related KanbanColumn through
 * the relationship manager, using association and role name strings.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Web;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>
    /// The EDM attribute binds the class to the model's KanbanProjectSetting entity type by
    /// namespace and name, so renaming either breaks the mapping. DataContract with
    /// IsReference=true makes DataContract serialization write a shared object once and refer back
    /// to it, so object graphs that loop through navigation properties can be serialized.
    /// Serializable allows binary serialization of the fields.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="KanbanProjectSetting")]
    [DataContract(IsReference=true)]
    public class KanbanProjectSetting : EntityObject, IDomainObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new KanbanProjectSetting object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="projectId">Initial value of the ProjectId property.</param>
        /// <param name="columnId">Initial value of the ColumnId property.</param>
        /// <param name="columnColor">Initial value of the ColumnColor property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="kanbanrowId">Initial value of the kanbanrowId property.</param>
        /// <param name="columnOrdinalNumber">Initial value of the ColumnOrdinalNumber property.</param>
        /// <param name="rowOrdinalNumber">Initial value of the RowOrdinalNumber property.</param>
        public static KanbanProjectSetting CreateKanbanProjectSetting(global::System.Int64 id, global::System.Int64 projectId, global::System.Int64 columnId, global::System.Int64 columnColor, global::System.Int64 createdBy, global::System.DateTime dateCreated, global::System.Int64 kanbanrowId, global::System.Int32 columnOrdinalNumber, global::System.Int32 rowOrdinalNumber)
        {
            // Each value goes through the public setter, so building an object raises the same
            // change notifications a later edit would. With id 0 the Id setter does nothing,
            // because a new object already holds 0 in _Id.
            KanbanProjectSetting kanbanProjectSetting = new KanbanProjectSetting();
            kanbanProjectSetting.Id = id;
            kanbanProjectSetting.ProjectId = projectId;
            kanbanProjectSetting.ColumnId = columnId;
            kanbanProjectSetting.ColumnColor = columnColor;
            kanbanProjectSetting.CreatedBy = createdBy;
            kanbanProjectSetting.DateCreated = dateCreated;
            kanbanProjectSetting.kanbanrowId = kanbanrowId;
            kanbanProjectSetting.ColumnOrdinalNumber = columnOrdinalNumber;
            kanbanProjectSetting.RowOrdinalNumber = rowOrdinalNumber;
            return kanbanProjectSetting;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Id is the entity key, as EntityKeyProperty=true marks. Its setter is the only one here
        /// that compares against the current value before reporting a change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the key its current value returns here without notifying anyone. The
                // object context rejects key changes on an entity it already tracks as unchanged
                // or modified, so without this check even rewriting the same id could throw.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
        private global::System.Int64 _ProjectId;

        /// <summary>
        /// ProjectId, like every scalar below it, reports a change on each assignment, even when
        /// the new value equals the stored one.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                ReportPropertyChanging("ProjectId");
                // For a non-nullable Int64, SetValidValue returns the value as given, so zero and
                // negative ids are stored without complaint.
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
            }
        }
        private global::System.Int64 _ColumnId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ColumnId
        {
            get
            {
                return _ColumnId;
            }
            set
            {
                ReportPropertyChanging("ColumnId");
                _ColumnId = StructuralObject.SetValidValue(value, "ColumnId");
                ReportPropertyChanged("ColumnId");
            }
        }
        private global::System.Int64 _ColumnColor;

        /// <summary>
        /// Stored as a plain Int64; nothing here limits its range or checks it against any colour
        /// format.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ColumnColor
        {
            get
            {
                return _ColumnColor;
            }
            set
            {
                ReportPropertyChanging("ColumnColor");
                _ColumnColor = StructuralObject.SetValidValue(value, "ColumnColor");
                ReportPropertyChanged("ColumnColor");
            }
        }
        private global::System.Int64 _CreatedBy;
    
        /// <summary>
        /// Required in the model and set by the factory; the setter adds no check of its own.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                ReportPropertyChanging("CreatedBy");
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
            }
        }
        private global::System.DateTime _DateCreated;
    
        /// <summary>
        /// DateTime is a value type, so an object built with new instead of the factory holds
        /// DateTime.MinValue here until this property is assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                ReportPropertyChanging("DateCreated");
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
            }
        }
        private Nullable<global::System.DateTime> _DeactivationDate;
    
        /// <summary>
        /// DeactivationDate is the only nullable scalar on this entity, and the factory does not
        /// take it, so a new setting starts with null here. Assigning null is accepted and stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DeactivationDate
        {
            get
            {
                return _DeactivationDate;
            }
            set
            {
                ReportPropertyChanging("DeactivationDate");
                _DeactivationDate = StructuralObject.SetValidValue(value, "DeactivationDate");
                ReportPropertyChanged("DeactivationDate");
            }
        }
        private global::System.Int64 _kanbanrowId;
    
        /// <summary>
        /// The lower-case name is also the string passed to the change notifications; those strings
        /// must match the model's property name exactly for the tracker to find the member.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 kanbanrowId
        {
            get
            {
                return _kanbanrowId;
            }
            set
            {
                ReportPropertyChanging("kanbanrowId");
                _kanbanrowId = StructuralObject.SetValidValue(value, "kanbanrowId");
                ReportPropertyChanged("kanbanrowId");
            }
        }
        private int _ColumnOrdinalNumber;

        /// <summary>
        /// ColumnOrdinalNumber is an Int32, unlike the Int64 ids. No bounds or uniqueness check is
        /// made, so negative or repeated positions are stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int ColumnOrdinalNumber
        {
            get
            {
                return _ColumnOrdinalNumber;
            }
            set
            {
                ReportPropertyChanging("ColumnOrdinalNumber");
                _ColumnOrdinalNumber = StructuralObject.SetValidValue(value, "ColumnOrdinalNumber");
                ReportPropertyChanged("ColumnOrdinalNumber");
            }
        }
        private int _RowOrdinalNumber;

        /// <summary>
        /// Like ColumnOrdinalNumber, this value is required by the factory and stored without range
        /// checks.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int RowOrdinalNumber
        {
            get
            {
                return _RowOrdinalNumber;
            }
            set
            {
                ReportPropertyChanging("RowOrdinalNumber");
                _RowOrdinalNumber = StructuralObject.SetValidValue(value, "RowOrdinalNumber");
                ReportPropertyChanged("RowOrdinalNumber");
            }
        }
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Kolone reads and writes the single KanbanColumn at the KanbanColumn role of the
        /// FK_KanbanProjectSettings_KanbanColumns association. XmlIgnore and SoapIgnore keep it out
        /// of XML and SOAP output, while DataMember keeps it in DataContract output.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("ProjectManagementModel", "FK_KanbanProjectSettings_KanbanColumns", "KanbanColumn")]
        public KanbanColumn Kolone
        {
            get
            {
                // Returns whatever the reference currently holds, which is null until a column is
                // related or loaded. The association and role strings are looked up at run time,
                // so a misspelling fails at run time rather than at compile time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanColumn>("ProjectManagementModel.FK_KanbanProjectSettings_KanbanColumns", "KanbanColumn").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanColumn>("ProjectManagementModel.FK_KanbanProjectSettings_KanbanColumns", "KanbanColumn").Value = value;
            }
        }
        /// <summary>
        /// KoloneReference exposes the EntityReference object itself, giving access to members such
        /// as Load and EntityKey. Browsable(false) hides it from property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<KanbanColumn> KoloneReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<KanbanColumn>("ProjectManagementModel.FK_KanbanProjectSettings_KanbanColumns", "KanbanColumn");
            }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place. A
                // non-null reference is handed to InitializeRelatedReference, which is the path a
                // deserializer uses to restore the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<KanbanColumn>("ProjectManagementModel.FK_KanbanProjectSettings_KanbanColumns", "KanbanColumn", value);
                }
            }
        }
        #endregion
    }
}
