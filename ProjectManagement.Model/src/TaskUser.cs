/*
 * Maps the TaskUser entity, which pairs a task with a user through required TaskId and UserId
 * values and matching Task and User references, along with creation data and an optional
 * deactivation date. Scalars use the shared setter sequence: Changing hook, pending-change report,
 * checked store, finished-change report, Changed hook. Task and TaskReference resolve
 * FK_TaskUser_Task, the relationship that Task.TaskUsers reads from the other end. User and
 * UserReference resolve FK_TaskUser_User. The class also implements IDomainObject.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "TaskUser")]
    [DataContract(IsReference = true)]
    public partial class TaskUser : EntityObject, IDomainObject
    {
        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only the key setter skips an unchanged value; reassigning the same Id runs no
                // hooks and reports nothing.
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
        /// <summary>
        /// Another part of the partial class may give these hooks bodies; without one, the calls do
        /// nothing.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// Required, 0 on a new object until set; every assignment, even of the same value, reports
        /// a change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long TaskId
        {
            get { return _TaskId; }
            set
            {
                OnTaskIdChanging(value);
                ReportPropertyChanging("TaskId");
                _TaskId = StructuralObject.SetValidValue(value, "TaskId");
                ReportPropertyChanged("TaskId");
                OnTaskIdChanged();
            }
        }
        private long _TaskId;
        partial void OnTaskIdChanging(long value);
        partial void OnTaskIdChanged();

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

        /// <summary>
        /// Nullable; the object keeps its task and user links whatever this holds, as the setter
        /// only stores the date.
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

        /// <summary>
        /// A plain number with no navigation property declared for it.
        /// </summary>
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

        /// <summary>
        /// Non-nullable, so an unset value stays default(DateTime).
        /// </summary>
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

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore drop the related task from XML and SOAP output, while
        /// DataMember keeps it for data contract output with references preserved by the class
        /// attribute.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_TaskUser_Task", "Task")]
        public Task Task
        {
            // Value is the Task held by the reference, null when none is loaded or attached;
            // assigning it changes that end of the relationship.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Task>("ProjectManagementModel.FK_TaskUser_Task", "Task").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Task>("ProjectManagementModel.FK_TaskUser_Task", "Task").Value = value; }
        }

        /// <summary>
        /// Hidden from property grids but still serialized, so a deserialized reference arrives
        /// through this setter.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Task> TaskReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Task>("ProjectManagementModel.FK_TaskUser_Task", "Task"); }
            set
            {
                // A null reference is ignored; a non-null one is installed on this object's
                // relationship manager.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Task>("ProjectManagementModel.FK_TaskUser_Task", "Task", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_TaskUser_User", "User")]
        public User User
        {
            // The same Value behaviour as Task, over FK_TaskUser_User.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_TaskUser_User", "User").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_TaskUser_User", "User").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<User> UserReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_TaskUser_User", "User"); }
            set
            {
                // As with TaskReference, null is ignored and a non-null reference is installed.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_TaskUser_User", "User", value);
                }
            }
        }

        #endregion
    }
}
