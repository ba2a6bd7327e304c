/*
 * Maps one Activity row to an Entity Framework ObjectContext entity and lets it travel through
 * data-contract serialization. Each mapped scalar setter runs the same steps: a partial Changing
 * hook, ReportPropertyChanging, StructuralObject.SetValidValue, ReportPropertyChanged, then a
 * partial Changed hook. That order is what lets change tracking record the old and new values.
 * Navigation properties hold no fields. They resolve through the entity's RelationshipManager by
 * association and role name, so related objects are whatever the tracking context has attached.
 * The localized dates and Nomenclature sit outside the mapping.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Activity")]
    [DataContract(IsReference = true)]
    public partial class Activity : EntityObject, IDomainObject
    {
        /// <summary>StartDate as a short date in the current culture.</summary>
        public string StartDateLocalized
        {
            // ToShortDateString uses the thread's current culture, so the same StartDate shows
            // month first under en-US and day first under de-DE. It is a read-only view with no
            // setter and no Edm attribute, so it is never stored.
            get { return StartDate.ToShortDateString(); }
        }

        /// <summary>EndDate as a short date in the current culture.</summary>
        public string EndDateLocalized
        {
            // Formats the same way as StartDateLocalized, so both dates on a row follow one
            // culture.
            get { return EndDate.ToShortDateString(); }
        }

        /// <summary>
        /// An auto-property with no EdmScalarProperty or DataMember attribute. Entity Framework
        /// neither loads nor saves it and does not track its changes. Because the class is a
        /// DataContract, the data-contract serializer also skips it, so its value is lost when the
        /// entity is serialized.
        /// </summary>
        public string Nomenclature { get; set; }

        #region Primitive Properties

        /// <summary>
        /// The entity key; EntityKeyProperty = true tells Entity Framework to use this property to
        /// identify the row.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only the key setter compares first, so assigning the value it already holds
                // skips the hooks and both change notifications.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // A long cannot be null, so SetValidValue hands the value back as it is; the
                    // property name is used only for error reporting.
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Stays 0 until a value is assigned or loaded.
        /// </summary>
        private long _Id;
        /// <summary>
        /// Both hooks are partial methods; if no other part of the class implements them, their
        /// calls are dropped and the setter only reports and stores.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();

        /// <summary>
        /// The attribute marks this column as nullable; the setter below matches that by passing
        /// true to SetValidValue.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                // Unlike Id, this setter has no equality check, so assigning the current value
                // still runs both hooks and both change notifications.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // The true argument lets null through. If false were passed, a null string would
                // make SetValidValue throw a ConstraintException.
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
                // Passes true to SetValidValue like Name, so a null description is stored as null.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// A non-nullable DateTime column. Until a value is assigned or loaded, _StartDate holds
        /// DateTime.MinValue.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                OnStartDateChanging(value);
                ReportPropertyChanging("StartDate");
                // The DateTime overload of SetValidValue performs no null check, because a
                // DateTime value can never be null.
                _StartDate = StructuralObject.SetValidValue(value, "StartDate");
                ReportPropertyChanged("StartDate");
                OnStartDateChanged();
            }
        }
        private DateTime _StartDate;
        partial void OnStartDateChanging(DateTime value);
        partial void OnStartDateChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                OnEndDateChanging(value);
                ReportPropertyChanging("EndDate");
                _EndDate = StructuralObject.SetValidValue(value, "EndDate");
                ReportPropertyChanged("EndDate");
                OnEndDateChanged();
            }
        }
        private DateTime _EndDate;
        partial void OnEndDateChanging(DateTime value);
        partial void OnEndDateChanged();

        /// <summary>
        /// Stored as free text rather than a number, so callers must parse it themselves; a null
        /// value is allowed.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Duration
        {
            get { return _Duration; }
            set
            {
                OnDurationChanging(value);
                ReportPropertyChanging("Duration");
                _Duration = StructuralObject.SetValidValue(value, true, "Duration");
                ReportPropertyChanged("Duration");
                OnDurationChanged();
            }
        }
        private string _Duration;
        partial void OnDurationChanging(string value);
        partial void OnDurationChanged();

        /// <summary>
        /// A nullable decimal column. A null value goes through SetValidValue unchanged, and
        /// assigning null clears the column.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> WorkingFund
        {
            get { return _WorkingFund; }
            set
            {
                OnWorkingFundChanging(value);
                ReportPropertyChanging("WorkingFund");
                // The Nullable overload of SetValidValue returns the value unchanged, null
                // included.
                _WorkingFund = StructuralObject.SetValidValue(value, "WorkingFund");
                ReportPropertyChanged("WorkingFund");
                OnWorkingFundChanged();
            }
        }
        private Nullable<decimal> _WorkingFund;
        partial void OnWorkingFundChanging(Nullable<decimal> value);
        partial void OnWorkingFundChanged();

        /// <summary>
        /// A nullable decimal column stored on its own field. It uses the same setter sequence as
        /// WorkingFund.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> Price
        {
            get { return _Price; }
            set
            {
                OnPriceChanging(value);
                ReportPropertyChanging("Price");
                _Price = StructuralObject.SetValidValue(value, "Price");
                ReportPropertyChanged("Price");
                OnPriceChanged();
            }
        }
        private Nullable<decimal> _Price;
        partial void OnPriceChanging(Nullable<decimal> value);
        partial void OnPriceChanged();

        /// <summary>
        /// A plain scalar column. ParentActivity further down reaches the related activity through
        /// the FK_Activity_Activity association instead of reading this field.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ParentId
        {
            get { return _ParentId; }
            set
            {
                OnParentIdChanging(value);
                ReportPropertyChanging("ParentId");
                _ParentId = StructuralObject.SetValidValue(value, "ParentId");
                ReportPropertyChanged("ParentId");
                OnParentIdChanged();
            }
        }
        private Nullable<long> _ParentId;
        partial void OnParentIdChanging(Nullable<long> value);
        partial void OnParentIdChanged();

        /// <summary>
        /// A nullable id column. It has no navigation property in this class.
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
        /// A nullable int column. The setter applies no range check, so any int value, or null, is
        /// stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Progress
        {
            get { return _Progress; }
            set
            {
                OnProgressChanging(value);
                ReportPropertyChanging("Progress");
                _Progress = StructuralObject.SetValidValue(value, "Progress");
                ReportPropertyChanged("Progress");
                OnProgressChanged();
            }
        }
        private Nullable<int> _Progress;
        partial void OnProgressChanging(Nullable<int> value);
        partial void OnProgressChanged();

        /// <summary>
        /// Hours and minutes are two separate nullable columns. The setters do not normalize them,
        /// so a minutes value of 90 stays 90 and no hour is carried over.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> EstimatedTimeHours
        {
            get { return _EstimatedTimeHours; }
            set
            {
                OnEstimatedTimeHoursChanging(value);
                ReportPropertyChanging("EstimatedTimeHours");
                _EstimatedTimeHours = StructuralObject.SetValidValue(value, "EstimatedTimeHours");
                ReportPropertyChanged("EstimatedTimeHours");
                OnEstimatedTimeHoursChanged();
            }
        }
        private Nullable<int> _EstimatedTimeHours;
        partial void OnEstimatedTimeHoursChanging(Nullable<int> value);
        partial void OnEstimatedTimeHoursChanged();

        /// <summary>
        /// Nothing limits this value to 0–59; it is stored exactly as assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> EstimatedTimeMinutes
        {
            get { return _EstimatedTimeMinutes; }
            set
            {
                OnEstimatedTimeMinutesChanging(value);
                ReportPropertyChanging("EstimatedTimeMinutes");
                _EstimatedTimeMinutes = StructuralObject.SetValidValue(value, "EstimatedTimeMinutes");
                ReportPropertyChanged("EstimatedTimeMinutes");
                OnEstimatedTimeMinutesChanged();
            }
        }
        private Nullable<int> _EstimatedTimeMinutes;
        partial void OnEstimatedTimeMinutesChanging(Nullable<int> value);
        partial void OnEstimatedTimeMinutesChanged();

        /// <summary>
        /// A nullable int column rather than a bool, so any integer value or null can be stored.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> Activated
        {
            get { return _Activated; }
            set
            {
                OnActivatedChanging(value);
                ReportPropertyChanging("Activated");
                _Activated = StructuralObject.SetValidValue(value, "Activated");
                ReportPropertyChanged("Activated");
                OnActivatedChanged();
            }
        }
        private Nullable<int> _Activated;
        partial void OnActivatedChanging(Nullable<int> value);
        partial void OnActivatedChanged();

        /// <summary>
        /// A non-nullable column. The entity never sets it itself; it holds DateTime.MinValue until
        /// a value is assigned or loaded.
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
        /// A non-nullable long column. The field is 0 until a value is assigned or loaded.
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
        /// A nullable date column. No setter in this class fills it; null means it has not been
        /// set.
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
        /// A non-nullable scalar column stored on its own field, separate from the Project
        /// navigation property.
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
        /// A nullable scalar column, separate from the Currency navigation property below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> CurrencyId
        {
            get { return _CurrencyId; }
            set
            {
                OnCurrencyIdChanging(value);
                ReportPropertyChanging("CurrencyId");
                _CurrencyId = StructuralObject.SetValidValue(value, "CurrencyId");
                ReportPropertyChanged("CurrencyId");
                OnCurrencyIdChanged();
            }
        }
        private Nullable<long> _CurrencyId;
        partial void OnCurrencyIdChanging(Nullable<long> value);
        partial void OnCurrencyIdChanged();

        /// <summary>
        /// A nullable int column. The setter does not check for uniqueness or order among
        /// activities.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> OrdinalNumber
        {
            get { return _OrdinalNumber; }
            set
            {
                OnOrdinalNumberChanging(value);
                ReportPropertyChanging("OrdinalNumber");
                _OrdinalNumber = StructuralObject.SetValidValue(value, "OrdinalNumber");
                ReportPropertyChanged("OrdinalNumber");
                OnOrdinalNumberChanged();
            }
        }
        private Nullable<int> _OrdinalNumber;
        partial void OnOrdinalNumberChanging(Nullable<int> value);
        partial void OnOrdinalNumberChanged();

        /// <summary>
        /// Non-nullable, so it defaults to false until a value is assigned or loaded.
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
        /// Non-nullable and false by default. The setter does not link it to StartDate or EndDate.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsMilestone
        {
            get { return _IsMilestone; }
            set
            {
                OnIsMilestoneChanging(value);
                ReportPropertyChanging("IsMilestone");
                _IsMilestone = StructuralObject.SetValidValue(value, "IsMilestone");
                ReportPropertyChanged("IsMilestone");
                OnIsMilestoneChanged();
            }
        }
        private bool _IsMilestone;
        partial void OnIsMilestoneChanging(bool value);
        partial void OnIsMilestoneChanged();

        /// <summary>
        /// A nullable date column that is independent of EndDate and DeactivationDate in this
        /// class.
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

        /// <summary>
        /// No setter in this class changes this field as a side effect; it changes only when it is
        /// assigned directly.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateUpdated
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
        private DateTime _DateUpdated;
        partial void OnDateUpdatedChanging(DateTime value);
        partial void OnDateUpdatedChanged();

        /// <summary>
        /// A non-nullable long column, filled only by direct assignment.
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

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore leave the related Project out of XML and SOAP output, while
        /// DataMember keeps it in data-contract output. With IsReference = true on the class,
        /// object references are written once and shared, so a Project that points back to its
        /// activities does not loop forever.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Activity_Project", "Project")]
        public Project Project
        {
            // Reads Value from the EntityReference, which is null when no Project is attached to
            // this entity in the context. The setter assigns through the same reference so the
            // relationship is tracked.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Activity_Project", "Project").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Activity_Project", "Project").Value = value; }
        }

        /// <summary>
        /// Browsable(false) hides the raw reference from designers and property grids. Callers use
        /// it to load the related Project or to inspect it.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Project> ProjectReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Project>("ProjectManagementModel.FK_Activity_Project", "Project"); }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place. A
                // non-null reference is wired in with InitializeRelatedReference.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Project>("ProjectManagementModel.FK_Activity_Project", "Project", value);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Project, through the FK_Activity_Currency association and
        /// its Currency role.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Activity_Currency", "Currency")]
        public Currency Currency
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Activity_Currency", "Currency").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Activity_Currency", "Currency").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Currency> CurrencyReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Activity_Currency", "Currency"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Currency>("ProjectManagementModel.FK_Activity_Currency", "Currency", value);
                }
            }
        }

        /// <summary>
        /// A self-association: FK_Activity_Activity links one Activity to another through the
        /// "Activity" role. The related activity is exposed as ParentActivity.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Activity_Activity", "Activity")]
        public Activity ParentActivity
        {
            // Because the related entity is another Activity, data-contract serialization of a
            // chain of activities relies on IsReference = true to write each activity once.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Activity_Activity", "Activity").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Activity_Activity", "Activity").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Activity> ParentActivityReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Activity>("ProjectManagementModel.FK_Activity_Activity", "Activity"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Activity>("ProjectManagementModel.FK_Activity_Activity", "Activity", value);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Project, through the FK_Activity_User association and its
        /// User role.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Activity_User", "User")]
        public User User
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Activity_User", "User").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Activity_User", "User").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<User> UserReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("ProjectManagementModel.FK_Activity_User", "User"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("ProjectManagementModel.FK_Activity_User", "User", value);
                }
            }
        }

        /// <summary>
        /// A one-to-many collection of ActivityUser rows. It holds only the rows that are attached
        /// to this entity in the context.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ActivityUser_Activity", "ActivityUser")]
        public EntityCollection<ActivityUser> ActivityUsers
        {
            // Returns the EntityCollection held by the RelationshipManager, so adding to it or
            // removing from it is tracked by the context.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ActivityUser>("ProjectManagementModel.FK_ActivityUser_Activity", "ActivityUser"); }
            set
            {
                // Assigning null leaves the current collection in place; a non-null collection is
                // wired in through InitializeRelatedCollection.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ActivityUser>("ProjectManagementModel.FK_ActivityUser_Activity", "ActivityUser", value);
                }
            }
        }

        /// <summary>
        /// Follows the same collection pattern as ActivityUsers, through the
        /// FK_ActivityPreprocess_Activity association for ActivityPreprocess rows.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ActivityPreprocess_Activity", "ActivityPreprocess")]
        public EntityCollection<ActivityPreprocess> ActivityPreprocesses
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ActivityPreprocess>("ProjectManagementModel.FK_ActivityPreprocess_Activity", "ActivityPreprocess"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ActivityPreprocess>("ProjectManagementModel.FK_ActivityPreprocess_Activity", "ActivityPreprocess", value);
                }
            }
        }

        #endregion
    }
}
