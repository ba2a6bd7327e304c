/*
 * Maps the TimeUse entity, one time entry tied to a required project, an optional activity and a
 * required user id. It carries an amount, optional hours and minutes, an optional payable flag, a
 * required entry date, and creation, update and deactivation data. Each scalar setter runs its
 * partial Changing hook, reports the pending change to EntityObject, stores the value through
 * StructuralObject.SetValidValue, reports the finished change and runs the Changed hook, in that
 * order. Project and Activity resolve their references through the relationship manager and keep
 * no fields. PayableDisplay is the only computed member and reads the Payable field. The class
 * also implements IDomainObject.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "TimeUse")]
    [DataContract(IsReference = true)]
    public partial class TimeUse : EntityObject, IDomainObject
    {
        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only the key setter skips an unchanged value, so reassigning the same Id runs no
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
        /// Nullable, like the optional Activity reference; null leaves the entry without an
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

        /// <summary>
        /// Required user id; this class declares no User navigation property, so it is never
        /// resolved here.
        /// </summary>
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
        /// Non-nullable decimal, 0 until set; the setter does not derive it from Hours or Minutes
        /// or check it against them.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Amount
        {
            get { return _Amount; }
            set
            {
                OnAmountChanging(value);
                ReportPropertyChanging("Amount");
                _Amount = StructuralObject.SetValidValue(value, "Amount");
                ReportPropertyChanged("Amount");
                OnAmountChanged();
            }
        }
        private decimal _Amount;
        partial void OnAmountChanging(decimal value);
        partial void OnAmountChanged();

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

        /// <summary>
        /// Nullable, so a row that was never updated can hold null here.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DateUpdated
        {
            get { return _DateUpdated; }
            set
            {
                OnDateUpdatedChanging(value);
                ReportPropertyChanging("DateUpdated");
                _DateUpdated = StructuralObject.SetValidValue(value, "DateUpdated");
                ReportPropertyChanged("DateUpdated");
                OnDateUpdatedChanged();
            }
        }
        private Nullable<DateTime> _DateUpdated;
        partial void OnDateUpdatedChanging(Nullable<DateTime> value);
        partial void OnDateUpdatedChanged();

        /// <summary>
        /// Non-nullable even though DateUpdated may be null, so this always holds a number, 0 on a
        /// new object until set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long UpdatedBy
        {
            get { return _UpdatedBy; }
            set
            {
                OnUpdatedByChanging(value);
                ReportPropertyChanging("UpdatedBy");
                _UpdatedBy = StructuralObject.SetValidValue(value, "UpdatedBy");
                ReportPropertyChanged("UpdatedBy");
                OnUpdatedByChanged();
            }
        }
        private long _UpdatedBy;
        partial void OnUpdatedByChanging(long value);
        partial void OnUpdatedByChanged();

        /// <summary>
        /// Nullable; the setter only stores the date and changes no other field.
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // The true argument lets null through, so a null Description is stored rather than
                // rejected.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// Nullable int. The setter applies no range check, so for example 25 is stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Hours
        {
            get { return _Hours; }
            set
            {
                OnHoursChanging(value);
                ReportPropertyChanging("Hours");
                _Hours = StructuralObject.SetValidValue(value, "Hours");
                ReportPropertyChanged("Hours");
                OnHoursChanged();
            }
        }
        private Nullable<int> _Hours;
        partial void OnHoursChanging(Nullable<int> value);
        partial void OnHoursChanged();

        /// <summary>
        /// Nullable int with no range check either, so a value such as 90 is kept and is not
        /// carried into Hours.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Minutes
        {
            get { return _Minutes; }
            set
            {
                OnMinutesChanging(value);
                ReportPropertyChanging("Minutes");
                _Minutes = StructuralObject.SetValidValue(value, "Minutes");
                ReportPropertyChanged("Minutes");
                OnMinutesChanged();
            }
        }
        private Nullable<int> _Minutes;
        partial void OnMinutesChanging(Nullable<int> value);
        partial void OnMinutesChanged();

        /// <summary>
        /// Nullable bool with three states: true, false and null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<bool> Payable
        {
            get { return _Payable; }
            set
            {
                OnPayableChanging(value);
                ReportPropertyChanging("Payable");
                _Payable = StructuralObject.SetValidValue(value, "Payable");
                ReportPropertyChanged("Payable");
                OnPayableChanged();
            }
        }
        private Nullable<bool> _Payable;
        partial void OnPayableChanging(Nullable<bool> value);
        partial void OnPayableChanged();

        /// <summary>"Yes" or "No" in the current language, as the time use list totals the payable rows by it.</summary>
        public string PayableDisplay
        {
            // GetValueOrDefault(false) folds null into false. Payable null and Payable false
            // therefore both ask for the Common_No item, and only true asks for Common_Yes. The
            // property has no setter, EdmScalarProperty or DataMember, so it is neither stored nor
            // serialized.
            get { return DomainObjectHelpers.GetLexItem(Payable.GetValueOrDefault(false) ? "Common_Yes" : "Common_No"); }
        }

        /// <summary>
        /// Required date, default(DateTime) on a new object until set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime TimeUseDate
        {
            get { return _TimeUseDate; }
            set
            {
                OnTimeUseDateChanging(value);
                ReportPropertyChanging("TimeUseDate");
                _TimeUseDate = StructuralObject.SetValidValue(value, "TimeUseDate");
                ReportPropertyChanged("TimeUseDate");
                OnTimeUseDateChanged();
            }
        }
        private DateTime _TimeUseDate;
        partial void OnTimeUseDateChanging(DateTime value);
        partial void OnTimeUseDateChanged();

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore drop the related project from XML and SOAP output, while
        /// DataMember keeps it for data contract output with references preserved by the class
        /// attribute.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_TimeUse_Project", "Project")]
        public Project Project
        {
            // Value is the Project held by the FK_TimeUse_Project reference, null when none is
            // loaded or attached; assigning it changes that end of the relationship.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_TimeUse_Project", "Project").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_TimeUse_Project", "Project").Value = value; }
        }

        /// <summary>
        /// Hidden from property grids by Browsable(false), but still serialized, so a deserialized
        /// reference reaches this setter.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Project> ProjectReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_TimeUse_Project", "Project"); }
            set
            {
                // A null reference is ignored and the existing one stays; a non-null one is
                // installed on this object's relationship manager.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_TimeUse_Project", "Project", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_TimeUse_Activity", "Activity")]
        public Activity Activity
        {
            // The same Value behaviour as Project, over FK_TimeUse_Activity; this setter does not
            // write ActivityId.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_TimeUse_Activity", "Activity").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_TimeUse_Activity", "Activity").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ActivityReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_TimeUse_Activity", "Activity"); }
            set
            {
                // As with ProjectReference, null is ignored and a non-null reference is installed.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_TimeUse_Activity", "Activity", value);
                }
            }
        }

        #endregion
    }
}
