/*
 * Maps the Task entity. A task has a required ProjectId with a Project reference, an optional
 * ActivityId with an Activity reference, and a TaskUsers collection of TaskUser objects. Each
 * scalar setter runs its partial Changing hook, reports the pending change to EntityObject, stores
 * the value through StructuralObject.SetValidValue, reports the finished change and runs the
 * Changed hook, in that order, so a Changed hook already sees the new value. Navigation properties
 * keep no fields and resolve everything through the relationship manager by relationship and role
 * name. The class also implements IDomainObject.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Task")]
    [DataContract(IsReference = true)]
    public partial class Task : EntityObject, IDomainObject
    {
        #region Primitive Properties

        /// <summary>
        /// Entity key. Unlike the other setters, this one does nothing when the value equals the
        /// stored one, so reassigning the same Id runs no hooks.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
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
        /// Required, so a new Task holds 0 until set; every assignment, even of the same value,
        /// runs both hooks and reports a change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProjectId
        {
            get { return _ProjectId; }
            set
            {
                OnProjectIdChanging(value);
                ReportPropertyChanging("ProjectId");
                _ProjectId = StructuralObject.SetValidValue(value, "ProjectId");
                ReportPropertyChanged("ProjectId");
                OnProjectIdChanged();
            }
        }
        private long _ProjectId;
        partial void OnProjectIdChanging(long value);
        partial void OnProjectIdChanged();

        /// <summary>
        /// Nullable, like the optional Activity reference below; null leaves the task without an
        /// activity id.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ActivityId
        {
            get { return _ActivityId; }
            set
            {
                OnActivityIdChanging(value);
                ReportPropertyChanging("ActivityId");
                _ActivityId = StructuralObject.SetValidValue(value, "ActivityId");
                ReportPropertyChanged("ActivityId");
                OnActivityIdChanged();
            }
        }
        private Nullable<long> _ActivityId;
        partial void OnActivityIdChanging(Nullable<long> value);
        partial void OnActivityIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // The true argument accepts null, so a null Name is stored rather than raising a
                // constraint error.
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
        public string Description
        {
            get { return _Description; }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // The same nullable rule as Name applies here.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// Stored as a plain number with no navigation property here, so nothing in this class
        /// resolves it to a user.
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
        /// Non-nullable DateTime, so an unset value stays default(DateTime) and is still written as
        /// a real value.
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

        /// <summary>
        /// Nullable; null and a date are the only two states this class tracks for deactivation.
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
        /// Non-nullable flag, false on a new Task until set; assigning the same value still reports
        /// a change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsClosed
        {
            get { return _IsClosed; }
            set
            {
                OnIsClosedChanging(value);
                ReportPropertyChanging("IsClosed");
                _IsClosed = StructuralObject.SetValidValue(value, "IsClosed");
                ReportPropertyChanged("IsClosed");
                OnIsClosedChanged();
            }
        }
        private bool _IsClosed;
        partial void OnIsClosedChanging(bool value);
        partial void OnIsClosedChanged();

        /// <summary>
        /// Nullable id with no navigation property declared here, so the task never loads a related
        /// priority object through this class.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> PriorityId
        {
            get { return _PriorityId; }
            set
            {
                OnPriorityIdChanging(value);
                ReportPropertyChanging("PriorityId");
                _PriorityId = StructuralObject.SetValidValue(value, "PriorityId");
                ReportPropertyChanged("PriorityId");
                OnPriorityIdChanged();
            }
        }
        private Nullable<long> _PriorityId;
        partial void OnPriorityIdChanging(Nullable<long> value);
        partial void OnPriorityIdChanged();

        /// <summary>
        /// Nullable date; the setter applies no ordering check against TaskDate, SolveDate or any
        /// other date.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> ResolveUntil
        {
            get { return _ResolveUntil; }
            set
            {
                OnResolveUntilChanging(value);
                ReportPropertyChanging("ResolveUntil");
                _ResolveUntil = StructuralObject.SetValidValue(value, "ResolveUntil");
                ReportPropertyChanged("ResolveUntil");
                OnResolveUntilChanged();
            }
        }
        private Nullable<DateTime> _ResolveUntil;
        partial void OnResolveUntilChanging(Nullable<DateTime> value);
        partial void OnResolveUntilChanged();

        /// <summary>
        /// Nullable, and independent of IsClosed in this code: setting one does not change the
        /// other.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> SolveDate
        {
            get { return _SolveDate; }
            set
            {
                OnSolveDateChanging(value);
                ReportPropertyChanging("SolveDate");
                _SolveDate = StructuralObject.SetValidValue(value, "SolveDate");
                ReportPropertyChanged("SolveDate");
                OnSolveDateChanged();
            }
        }
        private Nullable<DateTime> _SolveDate;
        partial void OnSolveDateChanging(Nullable<DateTime> value);
        partial void OnSolveDateChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string SolveDescription
        {
            get { return _SolveDescription; }
            set
            {
                OnSolveDescriptionChanging(value);
                ReportPropertyChanging("SolveDescription");
                // A null SolveDescription is stored as is, by the same true argument as Name.
                _SolveDescription = StructuralObject.SetValidValue(value, true, "SolveDescription");
                ReportPropertyChanged("SolveDescription");
                OnSolveDescriptionChanged();
            }
        }
        private string _SolveDescription;
        partial void OnSolveDescriptionChanging(string value);
        partial void OnSolveDescriptionChanged();

        /// <summary>
        /// Nullable date, stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> TaskDate
        {
            get { return _TaskDate; }
            set
            {
                OnTaskDateChanging(value);
                ReportPropertyChanging("TaskDate");
                _TaskDate = StructuralObject.SetValidValue(value, "TaskDate");
                ReportPropertyChanged("TaskDate");
                OnTaskDateChanged();
            }
        }
        private Nullable<DateTime> _TaskDate;
        partial void OnTaskDateChanging(Nullable<DateTime> value);
        partial void OnTaskDateChanged();

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related object out of XML and SOAP output, while
        /// DataMember keeps it in data contract output; IsReference on the class stops cycles such
        /// as Task to TaskUser and back from looping.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Task_Project", "Project")]
        public Project Project
        {
            // Value is the Project held by the FK_Task_Project reference, null when none is loaded
            // or attached; assigning it changes that end of the relationship.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Task_Project", "Project").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Task_Project", "Project").Value = value; }
        }

        /// <summary>
        /// Hidden from property grids by Browsable(false), but still serialized, so a deserialized
        /// reference reaches this setter.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Project> ProjectReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Task_Project", "Project"); }
            set
            {
                // A null reference is ignored and the existing one stays; a non-null one is
                // installed on this object's relationship manager.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_Task_Project", "Project", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Task_Activity", "Activity")]
        public Activity Activity
        {
            // The same Value behaviour as Project, but over FK_Task_Activity; null here matches a
            // null ActivityId only if the two were set together.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Task_Activity", "Activity").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Task_Activity", "Activity").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ActivityReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Task_Activity", "Activity"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_Task_Activity", "Activity", value);
                }
            }
        }

        /// <summary>
        /// Uses the FK_TaskUser_Task relationship, the same one TaskUser.Task resolves, so both
        /// properties describe the two ends of one link.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_TaskUser_Task", "TaskUser")]
        public EntityCollection<TaskUser> TaskUsers
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TaskUser>("ProjectManagementModel.FK_TaskUser_Task", "TaskUser"); }
            set
            {
                // A null assignment is ignored, so this setter cannot clear the collection; a
                // non-null one is handed to the relationship manager.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TaskUser>("ProjectManagementModel.FK_TaskUser_Task", "TaskUser", value);
                }
            }
        }

        #endregion
    }
}
