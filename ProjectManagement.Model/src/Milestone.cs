/*
 * Maps a milestone of a project. It has a required ProjectId, StartDate and IsClosed, an optional
 * EndDate and ActivityId, Name and Description, and the audit columns. It takes part in two
 * relationships: MilestoneUsers, the collection side of FK_MilestoneUser_Milestone, and Activity,
 * the reference side of FK_Milestone_Activity, exposed both as the entity and as its
 * EntityReference. The navigation getters hold no fields; each call asks the RelationshipManager,
 * so results depend on what the context has loaded or attached. Scalar setters follow hook,
 * report, validate, report, hook.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Milestone")]
    [DataContract(IsReference = true)]
    public partial class Milestone : EntityObject, IDomainObject
    {
        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only the key setter compares first, so assigning the current Id to a tracked
                // milestone reports nothing.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get { return _DeactivationDate; }
            set
            {
                // DeactivationDate is set independently of IsClosed, so a milestone may be closed
                // but active, or open but deactivated.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ActivityId
        {
            get { return _ActivityId; }
            set
            {
                // ActivityId is nullable, so a milestone may exist without an activity. It is a
                // separate scalar from the Activity reference further down.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                // CreatedBy stays 0 on a new milestone until assigned.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // Description accepts null and is independent of Name.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                // StartDate is required and holds DateTime.MinValue until assigned. Nothing here
                // compares it with EndDate, so an EndDate before StartDate is accepted.
                OnStartDateChanging(value);
                ReportPropertyChanging("StartDate");
                _StartDate = StructuralObject.SetValidValue(value, "StartDate");
                ReportPropertyChanged("StartDate");
                OnStartDateChanged();
            }
        }
        private DateTime _StartDate;
        partial void OnStartDateChanging(DateTime value);
        partial void OnStartDateChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> EndDate
        {
            get { return _EndDate; }
            set
            {
                // A null EndDate leaves the milestone without an end. Setting one does not change
                // IsClosed.
                OnEndDateChanging(value);
                ReportPropertyChanging("EndDate");
                _EndDate = StructuralObject.SetValidValue(value, "EndDate");
                ReportPropertyChanged("EndDate");
                OnEndDateChanged();
            }
        }
        private Nullable<DateTime> _EndDate;
        partial void OnEndDateChanging(Nullable<DateTime> value);
        partial void OnEndDateChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsClosed
        {
            get { return _IsClosed; }
            set
            {
                // IsClosed is a plain flag. Closing a milestone sets neither EndDate nor
                // DeactivationDate, and the flag stays false on a new instance.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Name accepts null, so a milestone can be saved with only dates and a project.
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long ProjectId
        {
            get { return _ProjectId; }
            set
            {
                // ProjectId is a required long with no navigation property here. It is 0 until
                // assigned, and nothing in this class checks that the project exists.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                // DateCreated is the audit creation time, separate from StartDate; both start at
                // DateTime.MinValue.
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
        /// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP serialization, while
        /// DataMember includes it in data-contract serialization. IsReference on the class lets the
        /// milestone-to-user-and-back cycle be written as references.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_MilestoneUser_Milestone", "MilestoneUser")]
        public EntityCollection<MilestoneUser> MilestoneUsers
        {
            // Each get returns the collection the RelationshipManager keeps for this end. It holds
            // only the related users already loaded or attached, so it may be empty until Load or
            // an Include brings them in.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MilestoneUser>("ProjectManagementModel.FK_MilestoneUser_Milestone", "MilestoneUser"); }
            set
            {
                // A null assignment is ignored and the existing collection stays. A non-null one,
                // such as a collection built during deserialization, is handed to
                // InitializeRelatedCollection.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MilestoneUser>("ProjectManagementModel.FK_MilestoneUser_Milestone", "MilestoneUser", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Milestone_Activity", "Activity")]
        public Activity Activity
        {
            // Returns the reference's Value, which is null both when no activity is related and
            // when it has not been loaded. A null here does not show that ActivityId is null.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Milestone_Activity", "Activity").Value; }
            // Assigning through Value changes the relationship in the manager; assigning null
            // removes it.
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Milestone_Activity", "Activity").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ActivityReference
        {
            // Exposes the EntityReference itself so callers can use Load, IsLoaded or its
            // EntityKey without touching Value.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Milestone_Activity", "Activity"); }
            set
            {
                // As with the collection, a null reference object is ignored, and a non-null one
                // is installed through InitializeRelatedReference.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_Milestone_Activity", "Activity", value);
                }
            }
        }

        #endregion
    }
}
