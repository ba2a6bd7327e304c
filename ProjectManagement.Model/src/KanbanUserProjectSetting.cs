/*
 * Maps the KanbanUserProjectSetting entity, which stores a UserId with a ProjectId, a ColumnId, a
 * column colour, a Hide flag and an OrdinalNumber, along with creator, creation date and an
 * optional deactivation date. Unlike KanbanProjectSetting, it has a single ordinal and no
 * navigation properties, so its project and column appear only as numbers. Each scalar setter runs
 * ReportPropertyChanging, StructuralObject.SetValidValue and ReportPropertyChanged in that order.
 * The factory fills all nine required properties and leaves only DeactivationDate null.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Web;

namespace ProjectManagement.Model.EntityDataModel
{
    /// <summary>
    /// IsReference=true still applies even though there are no navigation properties, so a setting
    /// reached twice in one serialized graph is written once and then referenced.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="ProjectManagementModel", Name="KanbanUserProjectSetting")]
    [DataContract(IsReference=true)]
    public class KanbanUserProjectSetting : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new KanbanUserProjectSetting object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="projectId">Initial value of the ProjectId property.</param>
        /// <param name="columnId">Initial value of the ColumnId property.</param>
        /// <param name="columnColor">Initial value of the ColumnColor property.</param>
        /// <param name="createdBy">Initial value of the CreatedBy property.</param>
        /// <param name="dateCreated">Initial value of the DateCreated property.</param>
        /// <param name="userId">Initial value of the UserId property.</param>
        /// <param name="hide">Initial value of the Hide property.</param>
        /// <param name="ordinalNumber">Initial value of the OrdinalNumber property.</param>
        public static KanbanUserProjectSetting CreateKanbanUserProjectSetting(global::System.Int64 id, global::System.Int64 projectId, global::System.Int64 columnId, global::System.Int64 columnColor, global::System.Int64 createdBy, global::System.DateTime dateCreated, global::System.Int64 userId, global::System.Boolean hide, global::System.Int32 ordinalNumber)
        {
            // With hide false and ordinalNumber 0, the stored values equal the field defaults.
            // Unlike Id, these setters still raise change notifications for such assignments.
            KanbanUserProjectSetting kanbanUserProjectSetting = new KanbanUserProjectSetting();
            kanbanUserProjectSetting.Id = id;
            kanbanUserProjectSetting.ProjectId = projectId;
            kanbanUserProjectSetting.ColumnId = columnId;
            kanbanUserProjectSetting.ColumnColor = columnColor;
            kanbanUserProjectSetting.CreatedBy = createdBy;
            kanbanUserProjectSetting.DateCreated = dateCreated;
            kanbanUserProjectSetting.UserId = userId;
            kanbanUserProjectSetting.Hide = hide;
            kanbanUserProjectSetting.OrdinalNumber = ordinalNumber;
            return kanbanUserProjectSetting;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// The entity key. The equality check means reassigning the current id reports nothing to
        /// the change tracker.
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
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// ProjectId reports a change on every assignment, equal value or not, as do the scalars
        /// after it.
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
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
            }
        }
        private global::System.Int64 _ProjectId;
    
        /// <summary>
        /// This class has no navigation property, so this number is the only link it holds to a
        /// column.
        /// </summary>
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
        private global::System.Int64 _ColumnId;
    
        /// <summary>
        /// ColumnColor is a required Int64 here, unlike KanbanRow's nullable RowColor. Any long
        /// value is stored as given.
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
        private global::System.Int64 _ColumnColor;
    
        /// <summary>
        /// A required creator id, stored without any check against existing users.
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
        private global::System.Int64 _CreatedBy;
    
        /// <summary>
        /// DateCreated holds DateTime.MinValue if the object is built with new and this property is
        /// never assigned.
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
        private global::System.DateTime _DateCreated;
    
        /// <summary>
        /// DeactivationDate is the only nullable scalar on this entity and is left null by the
        /// factory.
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
        private Nullable<global::System.DateTime> _DeactivationDate;
    
        /// <summary>
        /// UserId is stored as given. Nothing here prevents two settings from sharing the same
        /// UserId, ProjectId and ColumnId.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value, "UserId");
                ReportPropertyChanged("UserId");
            }
        }
        private global::System.Int64 _UserId;
    
        /// <summary>
        /// Hide is a non-nullable Boolean, so SetValidValue returns it unchanged. Without the
        /// factory, it starts false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean Hide
        {
            get
            {
                return _Hide;
            }
            set
            {
                ReportPropertyChanging("Hide");
                _Hide = StructuralObject.SetValidValue(value, "Hide");
                ReportPropertyChanged("Hide");
            }
        }
        private global::System.Boolean _Hide;
    
        /// <summary>
        /// OrdinalNumber is an Int32 with no bounds or uniqueness check, so gaps, negatives and
        /// repeats are stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 OrdinalNumber
        {
            get
            {
                return _OrdinalNumber;
            }
            set
            {
                ReportPropertyChanging("OrdinalNumber");
                _OrdinalNumber = StructuralObject.SetValidValue(value, "OrdinalNumber");
                ReportPropertyChanged("OrdinalNumber");
            }
        }
        private global::System.Int32 _OrdinalNumber;
        #endregion
    }
}
