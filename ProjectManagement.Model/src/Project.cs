/*
 * Maps one Project row for Entity Framework and adds one computed value, BudgetItemsTotalValue, on
 * top of the mapped members. Scalar properties cover identity, text fields, dates, two flags,
 * several optional numbers and a price. Each setter notifies the ObjectContext around the write
 * and calls partial hooks before and after. Navigation members expose one Currency reference and
 * fifteen related collections, all resolved through the RelationshipManager by association and
 * role strings, so the class keeps none of those related objects in its own fields.
 * BudgetItemsTotalValue reads ProjectBudgets in memory, so its result depends on which budget rows
 * are already loaded.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
    [Serializable]
    [EdmEntityType(NamespaceName = "ProjectManagementModel", Name = "Project")]
    [DataContract(IsReference = true)]
    public partial class Project : EntityObject, IDomainObject
    {
        /// <summary>Sum of the values of the project's active budget items.</summary>
        public Nullable<decimal> BudgetItemsTotalValue
        {
            // Filters ProjectBudgets in memory with LINQ to Objects, keeps rows whose
            // DeactivationDate is null, and sums their Value. Sum returns 0 when nothing matches,
            // so a project without active budget rows gets 0 rather than null. For example, active
            // rows of 100 and 25 plus a deactivated row of 50 give 125. Only rows already in the
            // collection count, so unless lazy loading fills it, call ProjectBudgets.Load() or use
            // an Include first. This property has no EdmScalarProperty or DataMember, so it is
            // neither stored nor written by DataContractSerializer.
            get { return ProjectBudgets.Where(b => b.DeactivationDate == null).Sum(b => b.Value); }
        }

        #region Primitive Properties

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only the key setter compares first, so reassigning the current Id is silent.
                // Entity Framework can refuse a new key on an entity the context already tracks.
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
        public string Name
        {
            get { return _Name; }
            set
            {
                // OnNameChanging runs before the tracker hears of the change. An exception from an
                // implementation of it cancels the set with nothing recorded.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // The true argument accepts null, so Name may be left unset. The setter applies no
                // length, blank or uniqueness check.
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
                // This uses the same nullable check as Name, and the value is stored exactly as
                // given.
                _Description = StructuralObject.SetValidValue(value, true, "Description");
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ProjectNumber
        {
            get { return _ProjectNumber; }
            set
            {
                OnProjectNumberChanging(value);
                ReportPropertyChanging("ProjectNumber");
                // ProjectNumber is a string, not a number, so any text, including null, passes.
                // Nothing here keeps it unique across projects.
                _ProjectNumber = StructuralObject.SetValidValue(value, true, "ProjectNumber");
                ReportPropertyChanged("ProjectNumber");
                OnProjectNumberChanged();
            }
        }
        private string _ProjectNumber;
        partial void OnProjectNumberChanging(string value);
        partial void OnProjectNumberChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long CreatedBy
        {
            get { return _CreatedBy; }
            set
            {
                // Unlike Id, this setter runs the full hook and notification sequence even when
                // the number equals the current one.
                OnCreatedByChanging(value);
                ReportPropertyChanging("CreatedBy");
                // SetValidValue on a long returns the value unchanged, so zero and negative values
                // are stored as given.
                _CreatedBy = StructuralObject.SetValidValue(value, "CreatedBy");
                ReportPropertyChanged("CreatedBy");
                OnCreatedByChanged();
            }
        }
        private long _CreatedBy;
        partial void OnCreatedByChanging(long value);
        partial void OnCreatedByChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set
            {
                OnDateCreatedChanging(value);
                ReportPropertyChanging("DateCreated");
                // A new Project holds DateTime.MinValue here until a caller sets it, because the
                // field has no initializer and the model marks it non-nullable.
                _DateCreated = StructuralObject.SetValidValue(value, "DateCreated");
                ReportPropertyChanged("DateCreated");
                OnDateCreatedChanged();
            }
        }
        private DateTime _DateCreated;
        partial void OnDateCreatedChanging(DateTime value);
        partial void OnDateCreatedChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> DeactivationDate
        {
            get { return _DeactivationDate; }
            set
            {
                OnDeactivationDateChanging(value);
                ReportPropertyChanging("DeactivationDate");
                // BudgetItemsTotalValue checks a field of the same name on ProjectBudget and
                // counts a budget row only while that field is null. This setter does not change
                // any related row.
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
        public Nullable<DateTime> StartDate
        {
            get { return _StartDate; }
            set
            {
                OnStartDateChanging(value);
                ReportPropertyChanging("StartDate");
                // StartDate and EndDate are independent. Neither setter compares them, so an
                // EndDate earlier than StartDate is accepted.
                _StartDate = StructuralObject.SetValidValue(value, "StartDate");
                ReportPropertyChanged("StartDate");
                OnStartDateChanged();
            }
        }
        private Nullable<DateTime> _StartDate;
        partial void OnStartDateChanging(Nullable<DateTime> value);
        partial void OnStartDateChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> EndDate
        {
            get { return _EndDate; }
            set
            {
                OnEndDateChanging(value);
                ReportPropertyChanging("EndDate");
                // Null is accepted, and it is the value of a newly constructed instance.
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
        public bool IsArchived
        {
            get { return _IsArchived; }
            set
            {
                OnIsArchivedChanging(value);
                ReportPropertyChanging("IsArchived");
                // A new Project starts with IsArchived false, the default for a bool field.
                // Assigning false again still raises both property events.
                _IsArchived = StructuralObject.SetValidValue(value, "IsArchived");
                ReportPropertyChanged("IsArchived");
                OnIsArchivedChanged();
            }
        }
        private bool _IsArchived;
        partial void OnIsArchivedChanging(bool value);
        partial void OnIsArchivedChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsPrivate
        {
            get { return _IsPrivate; }
            set
            {
                OnIsPrivateChanging(value);
                ReportPropertyChanging("IsPrivate");
                // Like IsArchived, this flag defaults to false and is stored as given. Nothing
                // else in this class reads it.
                _IsPrivate = StructuralObject.SetValidValue(value, "IsPrivate");
                ReportPropertyChanged("IsPrivate");
                OnIsPrivateChanged();
            }
        }
        private bool _IsPrivate;
        partial void OnIsPrivateChanging(bool value);
        partial void OnIsPrivateChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ManagerId
        {
            get { return _ManagerId; }
            set
            {
                OnManagerIdChanging(value);
                ReportPropertyChanging("ManagerId");
                // ManagerId holds only a number. Project declares no navigation property for it,
                // so nothing in this class resolves it to an entity.
                _ManagerId = StructuralObject.SetValidValue(value, "ManagerId");
                ReportPropertyChanged("ManagerId");
                OnManagerIdChanged();
            }
        }
        private Nullable<long> _ManagerId;
        partial void OnManagerIdChanging(Nullable<long> value);
        partial void OnManagerIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> CurrencyId
        {
            get { return _CurrencyId; }
            set
            {
                OnCurrencyIdChanging(value);
                ReportPropertyChanging("CurrencyId");
                // CurrencyId and the Currency navigation property are assigned by separate
                // setters, and neither setter reads or writes the other.
                _CurrencyId = StructuralObject.SetValidValue(value, "CurrencyId");
                ReportPropertyChanged("CurrencyId");
                OnCurrencyIdChanged();
            }
        }
        private Nullable<long> _CurrencyId;
        partial void OnCurrencyIdChanging(Nullable<long> value);
        partial void OnCurrencyIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> PriorityId
        {
            get { return _PriorityId; }
            set
            {
                OnPriorityIdChanging(value);
                ReportPropertyChanging("PriorityId");
                // Nullable<long> accepts null as well as any long, and SetValidValue passes both
                // through unchanged.
                _PriorityId = StructuralObject.SetValidValue(value, "PriorityId");
                ReportPropertyChanged("PriorityId");
                OnPriorityIdChanged();
            }
        }
        private Nullable<long> _PriorityId;
        partial void OnPriorityIdChanging(Nullable<long> value);
        partial void OnPriorityIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ProjectCategoryId
        {
            get { return _ProjectCategoryId; }
            set
            {
                // Each nullable number setter here follows the same hook and notification order.
                // An OnProjectCategoryIdChanging implementation can therefore veto a change by
                // throwing before anything is recorded.
                OnProjectCategoryIdChanging(value);
                ReportPropertyChanging("ProjectCategoryId");
                _ProjectCategoryId = StructuralObject.SetValidValue(value, "ProjectCategoryId");
                ReportPropertyChanged("ProjectCategoryId");
                OnProjectCategoryIdChanged();
            }
        }
        private Nullable<long> _ProjectCategoryId;
        partial void OnProjectCategoryIdChanging(Nullable<long> value);
        partial void OnProjectCategoryIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ProjectInAccordanceWithId
        {
            get { return _ProjectInAccordanceWithId; }
            set
            {
                OnProjectInAccordanceWithIdChanging(value);
                ReportPropertyChanging("ProjectInAccordanceWithId");
                // ProjectInAccordanceWithId follows the same nullable number pattern as
                // ProjectCategoryId, with no range check in its setter.
                _ProjectInAccordanceWithId = StructuralObject.SetValidValue(value, "ProjectInAccordanceWithId");
                ReportPropertyChanged("ProjectInAccordanceWithId");
                OnProjectInAccordanceWithIdChanged();
            }
        }
        private Nullable<long> _ProjectInAccordanceWithId;
        partial void OnProjectInAccordanceWithIdChanging(Nullable<long> value);
        partial void OnProjectInAccordanceWithIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> ProjectStatusId
        {
            get { return _ProjectStatusId; }
            set
            {
                OnProjectStatusIdChanging(value);
                ReportPropertyChanging("ProjectStatusId");
                // ProjectStatusId is stored independently of IsArchived and DeactivationDate. No
                // setter here keeps those three values consistent.
                _ProjectStatusId = StructuralObject.SetValidValue(value, "ProjectStatusId");
                ReportPropertyChanged("ProjectStatusId");
                OnProjectStatusIdChanged();
            }
        }
        private Nullable<long> _ProjectStatusId;
        partial void OnProjectStatusIdChanging(Nullable<long> value);
        partial void OnProjectStatusIdChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<decimal> ProjectPrice
        {
            get { return _ProjectPrice; }
            set
            {
                OnProjectPriceChanging(value);
                ReportPropertyChanging("ProjectPrice");
                // ProjectPrice is stored separately from BudgetItemsTotalValue. Changing budget
                // rows does not update it, and this setter does not compare it with the budget
                // total.
                _ProjectPrice = StructuralObject.SetValidValue(value, "ProjectPrice");
                ReportPropertyChanged("ProjectPrice");
                OnProjectPriceChanged();
            }
        }
        private Nullable<decimal> _ProjectPrice;
        partial void OnProjectPriceChanging(Nullable<decimal> value);
        partial void OnProjectPriceChanged();

        #endregion
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Expense_Project", "Expense")]
        public EntityCollection<Expense> Expenses
        {
            // GetRelatedCollection gets or creates the EntityCollection for the FK_Expense_Project
            // association from the RelationshipManager. Items are added and removed through the
            // returned collection rather than by assigning a new one.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Expense>("ProjectManagementModel.FK_Expense_Project", "Expense"); }
            set
            {
                // A null assignment is ignored, so setting null does not clear the collection. A
                // non-null collection goes to InitializeRelatedCollection, which is how
                // DataContractSerializer attaches a deserialized collection to this entity.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Expense>("ProjectManagementModel.FK_Expense_Project", "Expense", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Logframe_Project", "Logframe")]
        public EntityCollection<Logframe> Logframes
        {
            // The relationship and role strings must match an association the model declares. A
            // mismatch is not caught at compile time and fails when the getter runs.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Logframe>("ProjectManagementModel.FK_Logframe_Project", "Logframe"); }
            set
            {
                // This follows the same null-skipping rule as Expenses.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Logframe>("ProjectManagementModel.FK_Logframe_Project", "Logframe", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectDemographicData_Project", "ProjectDemographicData")]
        public EntityCollection<ProjectDemographicData> ProjectDemographicDatas
        {
            // The role name ProjectDemographicData differs from the plural property name, and the
            // getter looks up by the role string. Renaming the property leaves the lookup
            // unchanged, while editing the string changes which association is found.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ProjectDemographicData>("ProjectManagementModel.FK_ProjectDemographicData_Project", "ProjectDemographicData"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ProjectDemographicData>("ProjectManagementModel.FK_ProjectDemographicData_Project", "ProjectDemographicData", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Activity_Project", "Activity")]
        public EntityCollection<Activity> Activities
        {
            // Reading the collection does not query the database unless lazy loading is on. Call
            // Activities.Load() to fill it when the Project came from a query that did not include
            // activities.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Activity>("ProjectManagementModel.FK_Activity_Project", "Activity"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Activity>("ProjectManagementModel.FK_Activity_Project", "Activity", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Alteration_Project", "Alteration")]
        public EntityCollection<Alteration> Alterations
        {
            // Adding an Alteration to this collection relates it to this Project in the context
            // under FK_Alteration_Project.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Alteration>("ProjectManagementModel.FK_Alteration_Project", "Alteration"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Alteration>("ProjectManagementModel.FK_Alteration_Project", "Alteration", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Milestone_Project", "Milestone")]
        public EntityCollection<Milestone> Milestones
        {
            // Like the other collections, Milestones holds its related entities in the
            // RelationshipManager. XmlIgnore and SoapIgnore keep it out of XML output, while
            // DataMember keeps it in DataContract output.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Milestone>("ProjectManagementModel.FK_Milestone_Project", "Milestone"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Milestone>("ProjectManagementModel.FK_Milestone_Project", "Milestone", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Problem_Project", "Problem")]
        public EntityCollection<Problem> Problems
        {
            // FK_Problem_Project pairs with the role Problem. ProblemUser reaches a Problem
            // through a different association, FK_ProblemUser_Problem.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Problem>("ProjectManagementModel.FK_Problem_Project", "Problem"); }
            set
            {
                // Setting Problems to null leaves the current collection unchanged.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Problem>("ProjectManagementModel.FK_Problem_Project", "Problem", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Project_Currency", "Currency")]
        public Currency Currency
        {
            // Currency is the only single-valued navigation property in Project. Reading it
            // returns the reference's Value, which is null when no Currency is held, and setting
            // null removes the link without deleting the Currency.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Project_Currency", "Currency").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Project_Currency", "Currency").Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Currency> CurrencyReference
        {
            // Returns the EntityReference object itself, used to Load the Currency or to read its
            // EntityKey without loading the entity.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Currency>("ProjectManagementModel.FK_Project_Currency", "Currency"); }
            set
            {
                // A null assignment is ignored. A non-null reference goes to
                // InitializeRelatedReference, so a deserialized reference can join this entity's
                // RelationshipManager.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Currency>("ProjectManagementModel.FK_Project_Currency", "Currency", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectBudget_Project", "ProjectBudget")]
        public EntityCollection<ProjectBudget> ProjectBudgets
        {
            // BudgetItemsTotalValue reads this collection, so whatever it holds at that moment
            // decides the total. Rows added here but not yet saved count as well.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ProjectBudget>("ProjectManagementModel.FK_ProjectBudget_Project", "ProjectBudget"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ProjectBudget>("ProjectManagementModel.FK_ProjectBudget_Project", "ProjectBudget", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectProjectApplied_Project", "ProjectProjectApplied")]
        public EntityCollection<ProjectProjectApplied> ProjectProjectApplieds
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ProjectProjectApplied>("ProjectManagementModel.FK_ProjectProjectApplied_Project", "ProjectProjectApplied"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ProjectProjectApplied>("ProjectManagementModel.FK_ProjectProjectApplied_Project", "ProjectProjectApplied", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectProjectLocation_Project", "ProjectProjectLocation")]
        public EntityCollection<ProjectProjectLocation> ProjectProjectLocations
        {
            // This returns ProjectProjectLocation entities themselves, resolved through
            // FK_ProjectProjectLocation_Project.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ProjectProjectLocation>("ProjectManagementModel.FK_ProjectProjectLocation_Project", "ProjectProjectLocation"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ProjectProjectLocation>("ProjectManagementModel.FK_ProjectProjectLocation_Project", "ProjectProjectLocation", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_ProjectProjectUser_Project", "ProjectProjectUser")]
        public EntityCollection<ProjectProjectUser> ProjectProjectUsers
        {
            // ProjectProjectUsers and UserProjects use separate associations,
            // FK_ProjectProjectUser_Project and FK_UserProject_Project, so adding an item to one
            // does not touch the other.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ProjectProjectUser>("ProjectManagementModel.FK_ProjectProjectUser_Project", "ProjectProjectUser"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ProjectProjectUser>("ProjectManagementModel.FK_ProjectProjectUser_Project", "ProjectProjectUser", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Risk_Project", "Risk")]
        public EntityCollection<Risk> Risks
        {
            // Risks uses the association FK_Risk_Project with the role Risk. As with the other
            // collections, the strings are fixed and the property name plays no part in the
            // lookup.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Risk>("ProjectManagementModel.FK_Risk_Project", "Risk"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Risk>("ProjectManagementModel.FK_Risk_Project", "Risk", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_Task_Project", "Task")]
        public EntityCollection<Task> Tasks
        {
            // Items added to the returned collection become related to this Project under
            // FK_Task_Project.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Task>("ProjectManagementModel.FK_Task_Project", "Task"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Task>("ProjectManagementModel.FK_Task_Project", "Task", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_TimeUse_Project", "TimeUse")]
        public EntityCollection<TimeUse> TimeUses
        {
            // TimeUses also carries XmlIgnore and SoapIgnore, so XmlSerializer output of a Project
            // omits it while DataContractSerializer includes it.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TimeUse>("ProjectManagementModel.FK_TimeUse_Project", "TimeUse"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TimeUse>("ProjectManagementModel.FK_TimeUse_Project", "TimeUse", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("ProjectManagementModel", "FK_UserProject_Project", "UserProject")]
        public EntityCollection<UserProject> UserProjects
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserProject>("ProjectManagementModel.FK_UserProject_Project", "UserProject"); }
            set
            {
                // As with the other collection setters, a non-null value is passed to
                // InitializeRelatedCollection. Because of the null check, assigning null leaves
                // the existing collection in place.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserProject>("ProjectManagementModel.FK_UserProject_Project", "UserProject", value);
                }
            }
        }

        #endregion
    }
}
