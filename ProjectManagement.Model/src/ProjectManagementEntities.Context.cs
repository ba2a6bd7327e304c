/*
 * Declares, at assembly level, the associations of the ProjectManagementModel conceptual model,
 * and defines the ObjectContext through which each entity set in it is queried and saved. Each
 * EdmRelationship names a constraint and its two ends, giving each end a multiplicity of One,
 * ZeroOrOne or Many and a CLR type. The final true marks it as a foreign-key association, whose
 * key lives in a scalar property of the Many side; a ZeroOrOne end means that key may be null, a
 * One end means it is required. The context exposes one ObjectSet per entity set, created on first
 * access and cached for the life of that context instance. It also has three wrappers that call
 * function imports with typed, possibly null, parameters. The NameLocalized getters of
 * ProjectInAccordanceWith and ProjectLocation create short-lived instances of this context for
 * their lookups.
 */
using System;
using System.Data.Objects;
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using ProjectManagement.Model.EntityDataModel;

[assembly: EdmSchema]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ActivityDocument_EnumUploadType", "EnumUploadType", RelationshipMultiplicity.ZeroOrOne, typeof(EnumUploadType), "ActivityDocument", RelationshipMultiplicity.Many, typeof(ActivityDocument), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_AlternationDocumentNote_AlternationUpdate", "AlternationUpdate", RelationshipMultiplicity.One, typeof(AlternationUpdate), "AlternationDocumentNote", RelationshipMultiplicity.Many, typeof(AlternationDocumentNote), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_AlternationUpdate_Alteration", "Alteration", RelationshipMultiplicity.One, typeof(Alteration), "AlternationUpdate", RelationshipMultiplicity.Many, typeof(AlternationUpdate), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_AlternationUpdate_User", "User", RelationshipMultiplicity.One, typeof(User), "AlternationUpdate", RelationshipMultiplicity.Many, typeof(AlternationUpdate), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Expense_Activity", "Activity", RelationshipMultiplicity.ZeroOrOne, typeof(Activity), "Expense", RelationshipMultiplicity.Many, typeof(Expense), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Expense_Currency", "Currency", RelationshipMultiplicity.ZeroOrOne, typeof(Currency), "Expense", RelationshipMultiplicity.Many, typeof(Expense), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Expense_ExpenseType", "ExpenseType", RelationshipMultiplicity.ZeroOrOne, typeof(ExpenseType), "Expense", RelationshipMultiplicity.Many, typeof(Expense), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Expense_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Expense", RelationshipMultiplicity.Many, typeof(Expense), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Expense_User", "User", RelationshipMultiplicity.One, typeof(User), "Expense", RelationshipMultiplicity.Many, typeof(Expense), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ExpenseActivity_Activity", "Activity", RelationshipMultiplicity.One, typeof(Activity), "ExpenseActivity", RelationshipMultiplicity.Many, typeof(ExpenseActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ExpenseActivity_Expense", "Expense", RelationshipMultiplicity.One, typeof(Expense), "ExpenseActivity", RelationshipMultiplicity.Many, typeof(ExpenseActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ExpenseActivity_User", "User", RelationshipMultiplicity.One, typeof(User), "ExpenseActivity", RelationshipMultiplicity.Many, typeof(ExpenseActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_KanbanProjectSettings_KanbanColumns", "KanbanColumn", RelationshipMultiplicity.One, typeof(KanbanColumn), "KanbanProjectSetting", RelationshipMultiplicity.Many, typeof(KanbanProjectSetting), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Logframe_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Logframe", RelationshipMultiplicity.Many, typeof(Logframe), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Logframe_User", "User", RelationshipMultiplicity.One, typeof(User), "Logframe", RelationshipMultiplicity.Many, typeof(Logframe), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_MessageUser_Message", "Message", RelationshipMultiplicity.One, typeof(Message), "MessageUser", RelationshipMultiplicity.Many, typeof(MessageUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_MessageUser_User", "User", RelationshipMultiplicity.One, typeof(User), "MessageUser", RelationshipMultiplicity.Many, typeof(MessageUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_MilestoneUser_Milestone", "Milestone", RelationshipMultiplicity.One, typeof(Milestone), "MilestoneUser", RelationshipMultiplicity.Many, typeof(MilestoneUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_MilestoneUser_User", "User", RelationshipMultiplicity.One, typeof(User), "MilestoneUser", RelationshipMultiplicity.Many, typeof(MilestoneUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectDemographicData_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "ProjectDemographicData", RelationshipMultiplicity.Many, typeof(ProjectDemographicData), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectDemographicData_ProjectUser", "ProjectUser", RelationshipMultiplicity.One, typeof(ProjectUser), "ProjectDemographicData", RelationshipMultiplicity.Many, typeof(ProjectDemographicData), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectDemographicData_User", "User", RelationshipMultiplicity.One, typeof(User), "ProjectDemographicData", RelationshipMultiplicity.Many, typeof(ProjectDemographicData), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectSettings_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "ProjectSetting", RelationshipMultiplicity.Many, typeof(ProjectSetting), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectSettings_User", "User", RelationshipMultiplicity.One, typeof(User), "ProjectSetting", RelationshipMultiplicity.Many, typeof(ProjectSetting), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RolePermission_Permission", "Permission", RelationshipMultiplicity.One, typeof(Permission), "RolePermission", RelationshipMultiplicity.Many, typeof(RolePermission), true)]
[assembly: EdmRelationship("ProjectManagementModel", "KanbanColumnKanbanColumnsLocalized", "KanbanColumn", RelationshipMultiplicity.One, typeof(KanbanColumn), "KanbanColumnsLocalized", RelationshipMultiplicity.Many, typeof(KanbanColumnsLocalized), true)]
[assembly: EdmRelationship("ProjectManagementModel", "KanbanProjectActivityKanbanRow", "KanbanRow", RelationshipMultiplicity.One, typeof(KanbanRow), "KanbanProjectActivity", RelationshipMultiplicity.Many, typeof(KanbanProjectActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "KanbanRowKanbanRowsLocalized", "KanbanRow", RelationshipMultiplicity.One, typeof(KanbanRow), "KanbanRowsLocalized", RelationshipMultiplicity.Many, typeof(KanbanRowsLocalized), true)]
[assembly: EdmRelationship("ProjectManagementModel", "ResourceTypeResource", "ResourceType", RelationshipMultiplicity.One, typeof(ResourceType), "Resource", RelationshipMultiplicity.Many, typeof(Resource), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Activity_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Activity", RelationshipMultiplicity.Many, typeof(Activity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Activity_Currency", "Currency", RelationshipMultiplicity.ZeroOrOne, typeof(Currency), "Activity", RelationshipMultiplicity.Many, typeof(Activity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Activity_Activity", "Activity", RelationshipMultiplicity.ZeroOrOne, typeof(Activity), "Activity1", RelationshipMultiplicity.Many, typeof(Activity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Activity_User", "User", RelationshipMultiplicity.One, typeof(User), "Activity", RelationshipMultiplicity.Many, typeof(Activity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ActivityUser_Activity", "Activity", RelationshipMultiplicity.One, typeof(Activity), "ActivityUser", RelationshipMultiplicity.Many, typeof(ActivityUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ActivityUser_User", "User", RelationshipMultiplicity.One, typeof(User), "ActivityUser", RelationshipMultiplicity.Many, typeof(ActivityUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ActivityPreprocess_Activity", "Activity", RelationshipMultiplicity.One, typeof(Activity), "ActivityPreprocess", RelationshipMultiplicity.Many, typeof(ActivityPreprocess), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ActivityPreprocess_Activity1", "Activity", RelationshipMultiplicity.One, typeof(Activity), "ActivityPreprocess", RelationshipMultiplicity.Many, typeof(ActivityPreprocess), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ActivityPreprocess_EnumPreprocessType", "EnumPreprocessType", RelationshipMultiplicity.One, typeof(EnumPreprocessType), "ActivityPreprocess", RelationshipMultiplicity.Many, typeof(ActivityPreprocess), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ActivityUpdate_User", "User", RelationshipMultiplicity.One, typeof(User), "ActivityUpdate", RelationshipMultiplicity.Many, typeof(ActivityUpdate), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Alteration_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Alteration", RelationshipMultiplicity.Many, typeof(Alteration), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_AlterationActivity_Alteration", "Alteration", RelationshipMultiplicity.One, typeof(Alteration), "AlterationActivity", RelationshipMultiplicity.Many, typeof(AlterationActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_AlterationActivity_Activity", "Activity", RelationshipMultiplicity.One, typeof(Activity), "AlterationActivity", RelationshipMultiplicity.Many, typeof(AlterationActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_AlterationUser_Alteration", "Alteration", RelationshipMultiplicity.One, typeof(Alteration), "AlterationUser", RelationshipMultiplicity.Many, typeof(AlterationUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_AlterationUser_User", "User", RelationshipMultiplicity.One, typeof(User), "AlterationUser", RelationshipMultiplicity.Many, typeof(AlterationUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Milestone_Activity", "Activity", RelationshipMultiplicity.ZeroOrOne, typeof(Activity), "Milestone", RelationshipMultiplicity.Many, typeof(Milestone), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Milestone_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Milestone", RelationshipMultiplicity.Many, typeof(Milestone), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_OrganizationUnit_InstitutionType", "InstitutionType", RelationshipMultiplicity.ZeroOrOne, typeof(InstitutionType), "OrganizationUnit", RelationshipMultiplicity.Many, typeof(OrganizationUnit), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectApplied_InstitutionType", "InstitutionType", RelationshipMultiplicity.ZeroOrOne, typeof(InstitutionType), "ProjectApplied", RelationshipMultiplicity.Many, typeof(ProjectApplied), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectProjectUser_ProjectUser", "ProjectUser", RelationshipMultiplicity.One, typeof(ProjectUser), "ProjectProjectUser", RelationshipMultiplicity.Many, typeof(ProjectProjectUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectProjectLocation_ProjectLocation", "ProjectLocation", RelationshipMultiplicity.One, typeof(ProjectLocation), "ProjectProjectLocation", RelationshipMultiplicity.Many, typeof(ProjectProjectLocation), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectProjectApplied_ProjectApplied", "ProjectApplied", RelationshipMultiplicity.One, typeof(ProjectApplied), "ProjectProjectApplied", RelationshipMultiplicity.Many, typeof(ProjectProjectApplied), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectBudget_OrganizationUnit", "OrganizationUnit", RelationshipMultiplicity.ZeroOrOne, typeof(OrganizationUnit), "ProjectBudget", RelationshipMultiplicity.Many, typeof(ProjectBudget), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectBudget_Currency", "Currency", RelationshipMultiplicity.One, typeof(Currency), "ProjectBudget", RelationshipMultiplicity.Many, typeof(ProjectBudget), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Problem_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Problem", RelationshipMultiplicity.Many, typeof(Problem), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProblemUser_Problem", "Problem", RelationshipMultiplicity.One, typeof(Problem), "ProblemUser", RelationshipMultiplicity.Many, typeof(ProblemUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProblemUser_User", "User", RelationshipMultiplicity.One, typeof(User), "ProblemUser", RelationshipMultiplicity.Many, typeof(ProblemUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProblemUpdate_User", "User", RelationshipMultiplicity.One, typeof(User), "ProblemUpdate", RelationshipMultiplicity.Many, typeof(ProblemUpdate), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Project_Currency", "Currency", RelationshipMultiplicity.ZeroOrOne, typeof(Currency), "Project", RelationshipMultiplicity.Many, typeof(Project), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectBudget_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "ProjectBudget", RelationshipMultiplicity.Many, typeof(ProjectBudget), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectProjectApplied_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "ProjectProjectApplied", RelationshipMultiplicity.Many, typeof(ProjectProjectApplied), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectProjectLocation_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "ProjectProjectLocation", RelationshipMultiplicity.Many, typeof(ProjectProjectLocation), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_ProjectProjectUser_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "ProjectProjectUser", RelationshipMultiplicity.Many, typeof(ProjectProjectUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Risk_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Risk", RelationshipMultiplicity.Many, typeof(Risk), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RiskActivity_Risk", "Risk", RelationshipMultiplicity.One, typeof(Risk), "RiskActivity", RelationshipMultiplicity.Many, typeof(RiskActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RiskActivity_Activity", "Activity", RelationshipMultiplicity.One, typeof(Activity), "RiskActivity", RelationshipMultiplicity.Many, typeof(RiskActivity), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RiskUser_Risk", "Risk", RelationshipMultiplicity.One, typeof(Risk), "RiskUser", RelationshipMultiplicity.Many, typeof(RiskUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RiskUser_User", "User", RelationshipMultiplicity.One, typeof(User), "RiskUser", RelationshipMultiplicity.Many, typeof(RiskUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RiskDocumentNote_RiskUpdate", "RiskUpdate", RelationshipMultiplicity.One, typeof(RiskUpdate), "RiskDocumentNote", RelationshipMultiplicity.Many, typeof(RiskDocumentNote), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RiskUpdate_User", "User", RelationshipMultiplicity.One, typeof(User), "RiskUpdate", RelationshipMultiplicity.Many, typeof(RiskUpdate), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_RolePermission_Role", "Role", RelationshipMultiplicity.One, typeof(Role), "RolePermission", RelationshipMultiplicity.Many, typeof(RolePermission), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Task_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "Task", RelationshipMultiplicity.Many, typeof(Task), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Task_Activity", "Activity", RelationshipMultiplicity.ZeroOrOne, typeof(Activity), "Task", RelationshipMultiplicity.Many, typeof(Task), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_TaskUser_Task", "Task", RelationshipMultiplicity.One, typeof(Task), "TaskUser", RelationshipMultiplicity.Many, typeof(TaskUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_TaskUser_User", "User", RelationshipMultiplicity.One, typeof(User), "TaskUser", RelationshipMultiplicity.Many, typeof(TaskUser), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_TimeUse_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "TimeUse", RelationshipMultiplicity.Many, typeof(TimeUse), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_TimeUse_Activity", "Activity", RelationshipMultiplicity.ZeroOrOne, typeof(Activity), "TimeUse", RelationshipMultiplicity.Many, typeof(TimeUse), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_User_Role", "Role", RelationshipMultiplicity.One, typeof(Role), "User", RelationshipMultiplicity.Many, typeof(User), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_UserProject_Project", "Project", RelationshipMultiplicity.One, typeof(Project), "UserProject", RelationshipMultiplicity.Many, typeof(UserProject), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_UserProject_Role", "Role", RelationshipMultiplicity.One, typeof(Role), "UserProject", RelationshipMultiplicity.Many, typeof(UserProject), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_UserProject_User", "User", RelationshipMultiplicity.One, typeof(User), "UserProject", RelationshipMultiplicity.Many, typeof(UserProject), true)]
[assembly: EdmRelationship("ProjectManagementModel", "FK_Project_User", "User", RelationshipMultiplicity.ZeroOrOne, typeof(User), "Project", RelationshipMultiplicity.Many, typeof(Project), true)]

namespace ProjectManagement.Model.EntityDataModel
{
    public partial class ProjectManagementEntities : ObjectContext
    {
        /// <summary>
        /// The name= form makes Entity Framework read the connection string entry
        /// ProjectManagementEntities from the application configuration; an absent entry makes
        /// construction throw. The second argument is the default container name used to resolve
        /// the entity-set names passed to CreateObjectSet below.
        /// </summary>
        public ProjectManagementEntities() : base("name=ProjectManagementEntities", "ProjectManagementEntities")
        {
            // Lazy loading is switched on before the hook runs, so navigation properties load
            // their targets on first access while this context is still open. Once the context is
            // disposed, such access throws.
            this.ContextOptions.LazyLoadingEnabled = true;
            // Called last so that a partial implementation sees, and can override, the options
            // just set.
            OnContextCreated();
        }

        /// <summary>
        /// Takes a full entity connection string instead of a configuration name; the container
        /// name and the lazy-loading setting match the default constructor.
        /// </summary>
        public ProjectManagementEntities(string connectionString) : base(connectionString, "ProjectManagementEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }

        /// <summary>
        /// Partial hook invoked by both constructors. With no implementing declaration, the hook
        /// and both calls to it are removed.
        /// </summary>
        partial void OnContextCreated();

        /// <summary>
        /// Every set below follows one pattern: ?? builds the ObjectSet on the first read and
        /// returns the cached instance afterwards. The string must equal the entity set name in the
        /// model, or CreateObjectSet throws. Activity has a required Project and User and an
        /// optional Currency, and through FK_Activity_Activity it may point to a parent Activity,
        /// whose many end is named Activity1.
        /// </summary>
        public ObjectSet<Activity> Activities
        {
            get { return _Activities ?? (_Activities = base.CreateObjectSet<Activity>("Activities")); }
        }
        private ObjectSet<Activity> _Activities;

        public ObjectSet<ActivityDocumentNote> ActivityDocumentNotes
        {
            get { return _ActivityDocumentNotes ?? (_ActivityDocumentNotes = base.CreateObjectSet<ActivityDocumentNote>("ActivityDocumentNotes")); }
        }
        private ObjectSet<ActivityDocumentNote> _ActivityDocumentNotes;

        /// <summary>
        /// Each ActivityDocument may reference one EnumUploadType; that association is ZeroOrOne,
        /// so its upload-type key may be null.
        /// </summary>
        public ObjectSet<ActivityDocument> ActivityDocuments
        {
            get { return _ActivityDocuments ?? (_ActivityDocuments = base.CreateObjectSet<ActivityDocument>("ActivityDocuments")); }
        }
        private ObjectSet<ActivityDocument> _ActivityDocuments;

        /// <summary>
        /// ActivityPreprocess takes part in two required Activity associations,
        /// FK_ActivityPreprocess_Activity and FK_ActivityPreprocess_Activity1, so each row holds
        /// two Activity references. It also requires an EnumPreprocessType.
        /// </summary>
        public ObjectSet<ActivityPreprocess> ActivityPreprocesses
        {
            get { return _ActivityPreprocesses ?? (_ActivityPreprocesses = base.CreateObjectSet<ActivityPreprocess>("ActivityPreprocesses")); }
        }
        private ObjectSet<ActivityPreprocess> _ActivityPreprocesses;

        public ObjectSet<ActivityResource> ActivityResources
        {
            get { return _ActivityResources ?? (_ActivityResources = base.CreateObjectSet<ActivityResource>("ActivityResources")); }
        }
        private ObjectSet<ActivityResource> _ActivityResources;

        /// <summary>
        /// Each ActivityUpdate requires a User through FK_ActivityUpdate_User.
        /// </summary>
        public ObjectSet<ActivityUpdate> ActivityUpdates
        {
            get { return _ActivityUpdates ?? (_ActivityUpdates = base.CreateObjectSet<ActivityUpdate>("ActivityUpdates")); }
        }
        private ObjectSet<ActivityUpdate> _ActivityUpdates;

        /// <summary>
        /// ActivityUser rows require both an Activity and a User, linking the two on the many side
        /// of each.
        /// </summary>
        public ObjectSet<ActivityUser> ActivityUsers
        {
            get { return _ActivityUsers ?? (_ActivityUsers = base.CreateObjectSet<ActivityUser>("ActivityUsers")); }
        }
        private ObjectSet<ActivityUser> _ActivityUsers;

        public ObjectSet<Addomain> Addomains
        {
            get { return _Addomains ?? (_Addomains = base.CreateObjectSet<Addomain>("Addomains")); }
        }
        private ObjectSet<Addomain> _Addomains;

        /// <summary>
        /// AlterationActivity requires both an Alteration and an Activity.
        /// </summary>
        public ObjectSet<AlterationActivity> AlterationActivities
        {
            get { return _AlterationActivities ?? (_AlterationActivities = base.CreateObjectSet<AlterationActivity>("AlterationActivities")); }
        }
        private ObjectSet<AlterationActivity> _AlterationActivities;

        /// <summary>
        /// Alteration requires a Project. It is the One end for AlterationActivity, AlterationUser
        /// and AlternationUpdate rows.
        /// </summary>
        public ObjectSet<Alteration> Alterations
        {
            get { return _Alterations ?? (_Alterations = base.CreateObjectSet<Alteration>("Alterations")); }
        }
        private ObjectSet<Alteration> _Alterations;

        /// <summary>
        /// AlterationUser requires both an Alteration and a User.
        /// </summary>
        public ObjectSet<AlterationUser> AlterationUsers
        {
            get { return _AlterationUsers ?? (_AlterationUsers = base.CreateObjectSet<AlterationUser>("AlterationUsers")); }
        }
        private ObjectSet<AlterationUser> _AlterationUsers;

        /// <summary>
        /// AlternationDocumentNote requires an AlternationUpdate.
        /// </summary>
        public ObjectSet<AlternationDocumentNote> AlternationDocumentNotes
        {
            get { return _AlternationDocumentNotes ?? (_AlternationDocumentNotes = base.CreateObjectSet<AlternationDocumentNote>("AlternationDocumentNotes")); }
        }
        private ObjectSet<AlternationDocumentNote> _AlternationDocumentNotes;

        public ObjectSet<AlternationDocument> AlternationDocuments
        {
            get { return _AlternationDocuments ?? (_AlternationDocuments = base.CreateObjectSet<AlternationDocument>("AlternationDocuments")); }
        }
        private ObjectSet<AlternationDocument> _AlternationDocuments;

        /// <summary>
        /// AlternationUpdate requires an Alteration, through FK_AlternationUpdate_Alteration, and a
        /// User.
        /// </summary>
        public ObjectSet<AlternationUpdate> AlternationUpdates
        {
            get { return _AlternationUpdates ?? (_AlternationUpdates = base.CreateObjectSet<AlternationUpdate>("AlternationUpdates")); }
        }
        private ObjectSet<AlternationUpdate> _AlternationUpdates;

        /// <summary>
        /// Currency is optional for Activity, Expense and Project, but required for ProjectBudget,
        /// whose FK_ProjectBudget_Currency end is One.
        /// </summary>
        public ObjectSet<Currency> Currencies
        {
            get { return _Currencies ?? (_Currencies = base.CreateObjectSet<Currency>("Currencies")); }
        }
        private ObjectSet<Currency> _Currencies;

        public ObjectSet<CurrencyLocalized> CurrencyLocalizeds
        {
            get { return _CurrencyLocalizeds ?? (_CurrencyLocalizeds = base.CreateObjectSet<CurrencyLocalized>("CurrencyLocalizeds")); }
        }
        private ObjectSet<CurrencyLocalized> _CurrencyLocalizeds;

        /// <summary>
        /// Set and type names are lowercase with an underscore; the string passed to
        /// CreateObjectSet must match the model exactly.
        /// </summary>
        public ObjectSet<elmah_error> elmah_error
        {
            get { return _elmah_error ?? (_elmah_error = base.CreateObjectSet<elmah_error>("elmah_error")); }
        }
        private ObjectSet<elmah_error> _elmah_error;

        public ObjectSet<EnumInfluenceLocalized> EnumInfluenceLocalizeds
        {
            get { return _EnumInfluenceLocalizeds ?? (_EnumInfluenceLocalizeds = base.CreateObjectSet<EnumInfluenceLocalized>("EnumInfluenceLocalizeds")); }
        }
        private ObjectSet<EnumInfluenceLocalized> _EnumInfluenceLocalizeds;

        public ObjectSet<EnumInfluence> EnumInfluences
        {
            get { return _EnumInfluences ?? (_EnumInfluences = base.CreateObjectSet<EnumInfluence>("EnumInfluences")); }
        }
        private ObjectSet<EnumInfluence> _EnumInfluences;

        public ObjectSet<EnumPreprocessTypeLocalized> EnumPreprocessTypeLocalizeds
        {
            get { return _EnumPreprocessTypeLocalizeds ?? (_EnumPreprocessTypeLocalizeds = base.CreateObjectSet<EnumPreprocessTypeLocalized>("EnumPreprocessTypeLocalizeds")); }
        }
        private ObjectSet<EnumPreprocessTypeLocalized> _EnumPreprocessTypeLocalizeds;

        /// <summary>
        /// EnumPreprocessType is the required One end for ActivityPreprocess rows.
        /// </summary>
        public ObjectSet<EnumPreprocessType> EnumPreprocessTypes
        {
            get { return _EnumPreprocessTypes ?? (_EnumPreprocessTypes = base.CreateObjectSet<EnumPreprocessType>("EnumPreprocessTypes")); }
        }
        private ObjectSet<EnumPreprocessType> _EnumPreprocessTypes;

        public ObjectSet<EnumPriority> EnumPriorities
        {
            get { return _EnumPriorities ?? (_EnumPriorities = base.CreateObjectSet<EnumPriority>("EnumPriorities")); }
        }
        private ObjectSet<EnumPriority> _EnumPriorities;

        public ObjectSet<EnumPriorityLocalized> EnumPriorityLocalizeds
        {
            get { return _EnumPriorityLocalizeds ?? (_EnumPriorityLocalizeds = base.CreateObjectSet<EnumPriorityLocalized>("EnumPriorityLocalizeds")); }
        }
        private ObjectSet<EnumPriorityLocalized> _EnumPriorityLocalizeds;

        public ObjectSet<EnumProbability> EnumProbabilities
        {
            get { return _EnumProbabilities ?? (_EnumProbabilities = base.CreateObjectSet<EnumProbability>("EnumProbabilities")); }
        }
        private ObjectSet<EnumProbability> _EnumProbabilities;

        public ObjectSet<EnumProbabilityLocalized> EnumProbabilityLocalizeds
        {
            get { return _EnumProbabilityLocalizeds ?? (_EnumProbabilityLocalizeds = base.CreateObjectSet<EnumProbabilityLocalized>("EnumProbabilityLocalizeds")); }
        }
        private ObjectSet<EnumProbabilityLocalized> _EnumProbabilityLocalizeds;

        /// <summary>
        /// EnumUploadType is the optional end for ActivityDocument rows.
        /// </summary>
        public ObjectSet<EnumUploadType> EnumUploadTypes
        {
            get { return _EnumUploadTypes ?? (_EnumUploadTypes = base.CreateObjectSet<EnumUploadType>("EnumUploadTypes")); }
        }
        private ObjectSet<EnumUploadType> _EnumUploadTypes;

        /// <summary>
        /// ExpenseActivity requires an Activity, an Expense and a User.
        /// </summary>
        public ObjectSet<ExpenseActivity> ExpenseActivities
        {
            get { return _ExpenseActivities ?? (_ExpenseActivities = base.CreateObjectSet<ExpenseActivity>("ExpenseActivities")); }
        }
        private ObjectSet<ExpenseActivity> _ExpenseActivities;

        public ObjectSet<ExpenseNote> ExpenseNotes
        {
            get { return _ExpenseNotes ?? (_ExpenseNotes = base.CreateObjectSet<ExpenseNote>("ExpenseNotes")); }
        }
        private ObjectSet<ExpenseNote> _ExpenseNotes;

        /// <summary>
        /// Expense requires a Project and a User; its Activity, Currency and ExpenseType are each
        /// ZeroOrOne, so those keys may be null.
        /// </summary>
        public ObjectSet<Expense> Expenses
        {
            get { return _Expenses ?? (_Expenses = base.CreateObjectSet<Expense>("Expenses")); }
        }
        private ObjectSet<Expense> _Expenses;

        public ObjectSet<ExpenseTypeLocalized> ExpenseTypeLocalizeds
        {
            get { return _ExpenseTypeLocalizeds ?? (_ExpenseTypeLocalizeds = base.CreateObjectSet<ExpenseTypeLocalized>("ExpenseTypeLocalizeds")); }
        }
        private ObjectSet<ExpenseTypeLocalized> _ExpenseTypeLocalizeds;

        /// <summary>
        /// ExpenseType is the optional end of FK_Expense_ExpenseType.
        /// </summary>
        public ObjectSet<ExpenseType> ExpenseTypes
        {
            get { return _ExpenseTypes ?? (_ExpenseTypes = base.CreateObjectSet<ExpenseType>("ExpenseTypes")); }
        }
        private ObjectSet<ExpenseType> _ExpenseTypes;

        public ObjectSet<InstitutionTypeLocalized> InstitutionTypeLocalizeds
        {
            get { return _InstitutionTypeLocalizeds ?? (_InstitutionTypeLocalizeds = base.CreateObjectSet<InstitutionTypeLocalized>("InstitutionTypeLocalizeds")); }
        }
        private ObjectSet<InstitutionTypeLocalized> _InstitutionTypeLocalizeds;

        /// <summary>
        /// InstitutionType is optional for both OrganizationUnit and ProjectApplied.
        /// </summary>
        public ObjectSet<InstitutionType> InstitutionTypes
        {
            get { return _InstitutionTypes ?? (_InstitutionTypes = base.CreateObjectSet<InstitutionType>("InstitutionTypes")); }
        }
        private ObjectSet<InstitutionType> _InstitutionTypes;

        public ObjectSet<KanbanColor> KanbanColors
        {
            get { return _KanbanColors ?? (_KanbanColors = base.CreateObjectSet<KanbanColor>("KanbanColors")); }
        }
        private ObjectSet<KanbanColor> _KanbanColors;

        /// <summary>
        /// KanbanColumn is the One end for KanbanProjectSetting and for KanbanColumnsLocalized
        /// rows. Unlike most localized types here, this translation link is a declared association.
        /// </summary>
        public ObjectSet<KanbanColumn> KanbanColumns
        {
            get { return _KanbanColumns ?? (_KanbanColumns = base.CreateObjectSet<KanbanColumn>("KanbanColumns")); }
        }
        private ObjectSet<KanbanColumn> _KanbanColumns;

        public ObjectSet<KanbanColumnsLocalized> KanbanColumnsLocalizeds
        {
            get { return _KanbanColumnsLocalizeds ?? (_KanbanColumnsLocalizeds = base.CreateObjectSet<KanbanColumnsLocalized>("KanbanColumnsLocalizeds")); }
        }
        private ObjectSet<KanbanColumnsLocalized> _KanbanColumnsLocalizeds;

        /// <summary>
        /// KanbanProjectActivity requires a KanbanRow.
        /// </summary>
        public ObjectSet<KanbanProjectActivity> KanbanProjectActivities
        {
            get { return _KanbanProjectActivities ?? (_KanbanProjectActivities = base.CreateObjectSet<KanbanProjectActivity>("KanbanProjectActivities")); }
        }
        private ObjectSet<KanbanProjectActivity> _KanbanProjectActivities;

        public ObjectSet<KanbanProjectSetting> KanbanProjectSettings
        {
            get { return _KanbanProjectSettings ?? (_KanbanProjectSettings = base.CreateObjectSet<KanbanProjectSetting>("KanbanProjectSettings")); }
        }
        private ObjectSet<KanbanProjectSetting> _KanbanProjectSettings;

        /// <summary>
        /// KanbanRow is the One end for KanbanProjectActivity and for KanbanRowsLocalized rows.
        /// </summary>
        public ObjectSet<KanbanRow> KanbanRows
        {
            get { return _KanbanRows ?? (_KanbanRows = base.CreateObjectSet<KanbanRow>("KanbanRows")); }
        }
        private ObjectSet<KanbanRow> _KanbanRows;

        public ObjectSet<KanbanRowsLocalized> KanbanRowsLocalizeds
        {
            get { return _KanbanRowsLocalizeds ?? (_KanbanRowsLocalizeds = base.CreateObjectSet<KanbanRowsLocalized>("KanbanRowsLocalizeds")); }
        }
        private ObjectSet<KanbanRowsLocalized> _KanbanRowsLocalizeds;

        public ObjectSet<KanbanUserProjectSetting> KanbanUserProjectSettings
        {
            get { return _KanbanUserProjectSettings ?? (_KanbanUserProjectSettings = base.CreateObjectSet<KanbanUserProjectSetting>("KanbanUserProjectSettings")); }
        }
        private ObjectSet<KanbanUserProjectSetting> _KanbanUserProjectSettings;

        public ObjectSet<Language> Languages
        {
            get { return _Languages ?? (_Languages = base.CreateObjectSet<Language>("Languages")); }
        }
        private ObjectSet<Language> _Languages;

        /// <summary>
        /// Logframe requires both a Project and a User.
        /// </summary>
        public ObjectSet<Logframe> Logframes
        {
            get { return _Logframes ?? (_Logframes = base.CreateObjectSet<Logframe>("Logframes")); }
        }
        private ObjectSet<Logframe> _Logframes;

        public ObjectSet<Mailsetting> Mailsettings
        {
            get { return _Mailsettings ?? (_Mailsettings = base.CreateObjectSet<Mailsetting>("Mailsettings")); }
        }
        private ObjectSet<Mailsetting> _Mailsettings;

        /// <summary>
        /// Message is the One end of FK_MessageUser_Message.
        /// </summary>
        public ObjectSet<Message> Messages
        {
            get { return _Messages ?? (_Messages = base.CreateObjectSet<Message>("Messages")); }
        }
        private ObjectSet<Message> _Messages;

        /// <summary>
        /// MessageUser requires a Message and a User.
        /// </summary>
        public ObjectSet<MessageUser> MessageUsers
        {
            get { return _MessageUsers ?? (_MessageUsers = base.CreateObjectSet<MessageUser>("MessageUsers")); }
        }
        private ObjectSet<MessageUser> _MessageUsers;

        /// <summary>
        /// Milestone requires a Project, while its Activity is ZeroOrOne and may be absent.
        /// </summary>
        public ObjectSet<Milestone> Milestones
        {
            get { return _Milestones ?? (_Milestones = base.CreateObjectSet<Milestone>("Milestones")); }
        }
        private ObjectSet<Milestone> _Milestones;

        /// <summary>
        /// MilestoneUser requires a Milestone and a User.
        /// </summary>
        public ObjectSet<MilestoneUser> MilestoneUsers
        {
            get { return _MilestoneUsers ?? (_MilestoneUsers = base.CreateObjectSet<MilestoneUser>("MilestoneUsers")); }
        }
        private ObjectSet<MilestoneUser> _MilestoneUsers;

        public ObjectSet<OrganizationUnitLocalized> OrganizationUnitLocalizeds
        {
            get { return _OrganizationUnitLocalizeds ?? (_OrganizationUnitLocalizeds = base.CreateObjectSet<OrganizationUnitLocalized>("OrganizationUnitLocalizeds")); }
        }
        private ObjectSet<OrganizationUnitLocalized> _OrganizationUnitLocalizeds;

        /// <summary>
        /// OrganizationUnit may reference an InstitutionType and is the optional end for
        /// ProjectBudget rows.
        /// </summary>
        public ObjectSet<OrganizationUnit> OrganizationUnits
        {
            get { return _OrganizationUnits ?? (_OrganizationUnits = base.CreateObjectSet<OrganizationUnit>("OrganizationUnits")); }
        }
        private ObjectSet<OrganizationUnit> _OrganizationUnits;

        /// <summary>
        /// Permission is the required One end for RolePermission rows.
        /// </summary>
        public ObjectSet<Permission> Permissions
        {
            get { return _Permissions ?? (_Permissions = base.CreateObjectSet<Permission>("Permissions")); }
        }
        private ObjectSet<Permission> _Permissions;

        public ObjectSet<ProblemActivity> ProblemActivities
        {
            get { return _ProblemActivities ?? (_ProblemActivities = base.CreateObjectSet<ProblemActivity>("ProblemActivities")); }
        }
        private ObjectSet<ProblemActivity> _ProblemActivities;

        public ObjectSet<ProblemDocumentNote> ProblemDocumentNotes
        {
            get { return _ProblemDocumentNotes ?? (_ProblemDocumentNotes = base.CreateObjectSet<ProblemDocumentNote>("ProblemDocumentNotes")); }
        }
        private ObjectSet<ProblemDocumentNote> _ProblemDocumentNotes;

        public ObjectSet<ProblemDocument> ProblemDocuments
        {
            get { return _ProblemDocuments ?? (_ProblemDocuments = base.CreateObjectSet<ProblemDocument>("ProblemDocuments")); }
        }
        private ObjectSet<ProblemDocument> _ProblemDocuments;

        /// <summary>
        /// Problem requires a Project and is the One end for ProblemUser rows.
        /// </summary>
        public ObjectSet<Problem> Problems
        {
            get { return _Problems ?? (_Problems = base.CreateObjectSet<Problem>("Problems")); }
        }
        private ObjectSet<Problem> _Problems;

        /// <summary>
        /// ProblemUpdate requires a User.
        /// </summary>
        public ObjectSet<ProblemUpdate> ProblemUpdates
        {
            get { return _ProblemUpdates ?? (_ProblemUpdates = base.CreateObjectSet<ProblemUpdate>("ProblemUpdates")); }
        }
        private ObjectSet<ProblemUpdate> _ProblemUpdates;

        /// <summary>
        /// ProblemUser requires a Problem and a User.
        /// </summary>
        public ObjectSet<ProblemUser> ProblemUsers
        {
            get { return _ProblemUsers ?? (_ProblemUsers = base.CreateObjectSet<ProblemUser>("ProblemUsers")); }
        }
        private ObjectSet<ProblemUser> _ProblemUsers;

        public ObjectSet<ProjectAppliedLocalized> ProjectAppliedLocalizeds
        {
            get { return _ProjectAppliedLocalizeds ?? (_ProjectAppliedLocalizeds = base.CreateObjectSet<ProjectAppliedLocalized>("ProjectAppliedLocalizeds")); }
        }
        private ObjectSet<ProjectAppliedLocalized> _ProjectAppliedLocalizeds;

        /// <summary>
        /// ProjectApplied may reference an InstitutionType and is the One end for
        /// ProjectProjectApplied rows.
        /// </summary>
        public ObjectSet<ProjectApplied> ProjectApplieds
        {
            get { return _ProjectApplieds ?? (_ProjectApplieds = base.CreateObjectSet<ProjectApplied>("ProjectApplieds")); }
        }
        private ObjectSet<ProjectApplied> _ProjectApplieds;

        /// <summary>
        /// ProjectBudget requires a Project and a Currency; its OrganizationUnit is ZeroOrOne.
        /// </summary>
        public ObjectSet<ProjectBudget> ProjectBudgets
        {
            get { return _ProjectBudgets ?? (_ProjectBudgets = base.CreateObjectSet<ProjectBudget>("ProjectBudgets")); }
        }
        private ObjectSet<ProjectBudget> _ProjectBudgets;

        public ObjectSet<ProjectCategory> ProjectCategories
        {
            get { return _ProjectCategories ?? (_ProjectCategories = base.CreateObjectSet<ProjectCategory>("ProjectCategories")); }
        }
        private ObjectSet<ProjectCategory> _ProjectCategories;

        public ObjectSet<ProjectCategoryLocalized> ProjectCategoryLocalizeds
        {
            get { return _ProjectCategoryLocalizeds ?? (_ProjectCategoryLocalizeds = base.CreateObjectSet<ProjectCategoryLocalized>("ProjectCategoryLocalizeds")); }
        }
        private ObjectSet<ProjectCategoryLocalized> _ProjectCategoryLocalizeds;

        /// <summary>
        /// ProjectDemographicData requires three ends: a Project, a ProjectUser and a User.
        /// </summary>
        public ObjectSet<ProjectDemographicData> ProjectDemographicDatas
        {
            get { return _ProjectDemographicDatas ?? (_ProjectDemographicDatas = base.CreateObjectSet<ProjectDemographicData>("ProjectDemographicDatas")); }
        }
        private ObjectSet<ProjectDemographicData> _ProjectDemographicDatas;

        public ObjectSet<ProjectDocument> ProjectDocuments
        {
            get { return _ProjectDocuments ?? (_ProjectDocuments = base.CreateObjectSet<ProjectDocument>("ProjectDocuments")); }
        }
        private ObjectSet<ProjectDocument> _ProjectDocuments;

        /// <summary>
        /// No association names ProjectGoalsTree, so its ProjectId is matched by value in queries
        /// over this set.
        /// </summary>
        public ObjectSet<ProjectGoalsTree> ProjectGoalsTrees
        {
            get { return _ProjectGoalsTrees ?? (_ProjectGoalsTrees = base.CreateObjectSet<ProjectGoalsTree>("ProjectGoalsTrees")); }
        }
        private ObjectSet<ProjectGoalsTree> _ProjectGoalsTrees;

        /// <summary>
        /// The set that ProjectInAccordanceWith.NameLocalized filters by ParentId and LanguageCode
        /// on each read.
        /// </summary>
        public ObjectSet<ProjectInAccordanceWithLocalized> ProjectInAccordanceWithLocalizeds
        {
            get { return _ProjectInAccordanceWithLocalizeds ?? (_ProjectInAccordanceWithLocalizeds = base.CreateObjectSet<ProjectInAccordanceWithLocalized>("ProjectInAccordanceWithLocalizeds")); }
        }
        private ObjectSet<ProjectInAccordanceWithLocalized> _ProjectInAccordanceWithLocalizeds;

        public ObjectSet<ProjectInAccordanceWith> ProjectInAccordanceWiths
        {
            get { return _ProjectInAccordanceWiths ?? (_ProjectInAccordanceWiths = base.CreateObjectSet<ProjectInAccordanceWith>("ProjectInAccordanceWiths")); }
        }
        private ObjectSet<ProjectInAccordanceWith> _ProjectInAccordanceWiths;

        /// <summary>
        /// The set that ProjectLocation.NameLocalized filters by ParentId and LanguageCode on each
        /// read.
        /// </summary>
        public ObjectSet<ProjectLocationLocalized> ProjectLocationLocalizeds
        {
            get { return _ProjectLocationLocalizeds ?? (_ProjectLocationLocalizeds = base.CreateObjectSet<ProjectLocationLocalized>("ProjectLocationLocalizeds")); }
        }
        private ObjectSet<ProjectLocationLocalized> _ProjectLocationLocalizeds;

        /// <summary>
        /// ProjectLocation is the One end for ProjectProjectLocation rows.
        /// </summary>
        public ObjectSet<ProjectLocation> ProjectLocations
        {
            get { return _ProjectLocations ?? (_ProjectLocations = base.CreateObjectSet<ProjectLocation>("ProjectLocations")); }
        }
        private ObjectSet<ProjectLocation> _ProjectLocations;

        public ObjectSet<ProjectPriority> ProjectPriorities
        {
            get { return _ProjectPriorities ?? (_ProjectPriorities = base.CreateObjectSet<ProjectPriority>("ProjectPriorities")); }
        }
        private ObjectSet<ProjectPriority> _ProjectPriorities;

        public ObjectSet<ProjectPriorityLocalized> ProjectPriorityLocalizeds
        {
            get { return _ProjectPriorityLocalizeds ?? (_ProjectPriorityLocalizeds = base.CreateObjectSet<ProjectPriorityLocalized>("ProjectPriorityLocalizeds")); }
        }
        private ObjectSet<ProjectPriorityLocalized> _ProjectPriorityLocalizeds;

        public ObjectSet<ProjectProblemTree> ProjectProblemTrees
        {
            get { return _ProjectProblemTrees ?? (_ProjectProblemTrees = base.CreateObjectSet<ProjectProblemTree>("ProjectProblemTrees")); }
        }
        private ObjectSet<ProjectProblemTree> _ProjectProblemTrees;

        /// <summary>
        /// ProjectProjectApplied requires both a Project and a ProjectApplied.
        /// </summary>
        public ObjectSet<ProjectProjectApplied> ProjectProjectApplieds
        {
            get { return _ProjectProjectApplieds ?? (_ProjectProjectApplieds = base.CreateObjectSet<ProjectProjectApplied>("ProjectProjectApplieds")); }
        }
        private ObjectSet<ProjectProjectApplied> _ProjectProjectApplieds;

        /// <summary>
        /// ProjectProjectLocation requires both a Project and a ProjectLocation.
        /// </summary>
        public ObjectSet<ProjectProjectLocation> ProjectProjectLocations
        {
            get { return _ProjectProjectLocations ?? (_ProjectProjectLocations = base.CreateObjectSet<ProjectProjectLocation>("ProjectProjectLocations")); }
        }
        private ObjectSet<ProjectProjectLocation> _ProjectProjectLocations;

        /// <summary>
        /// ProjectProjectUser requires both a Project and a ProjectUser.
        /// </summary>
        public ObjectSet<ProjectProjectUser> ProjectProjectUsers
        {
            get { return _ProjectProjectUsers ?? (_ProjectProjectUsers = base.CreateObjectSet<ProjectProjectUser>("ProjectProjectUsers")); }
        }
        private ObjectSet<ProjectProjectUser> _ProjectProjectUsers;

        public ObjectSet<projectresource> projectresources
        {
            get { return _projectresources ?? (_projectresources = base.CreateObjectSet<projectresource>("projectresources")); }
        }
        private ObjectSet<projectresource> _projectresources;

        /// <summary>
        /// Project's Currency and User are ZeroOrOne, so both keys may be null. Project is the One
        /// end for Activity, Alteration, Expense, Logframe, Milestone, Problem, ProjectBudget,
        /// ProjectDemographicData, ProjectSetting, Risk, Task, TimeUse, UserProject and the three
        /// ProjectProject link types.
        /// </summary>
        public ObjectSet<Project> Projects
        {
            get { return _Projects ?? (_Projects = base.CreateObjectSet<Project>("Projects")); }
        }
        private ObjectSet<Project> _Projects;

        /// <summary>
        /// ProjectSetting requires both a Project and a User.
        /// </summary>
        public ObjectSet<ProjectSetting> ProjectSettings
        {
            get { return _ProjectSettings ?? (_ProjectSettings = base.CreateObjectSet<ProjectSetting>("ProjectSettings")); }
        }
        private ObjectSet<ProjectSetting> _ProjectSettings;

        public ObjectSet<ProjectStatus> ProjectStatuses
        {
            get { return _ProjectStatuses ?? (_ProjectStatuses = base.CreateObjectSet<ProjectStatus>("ProjectStatuses")); }
        }
        private ObjectSet<ProjectStatus> _ProjectStatuses;

        public ObjectSet<ProjectStatusLocalized> ProjectStatusLocalizeds
        {
            get { return _ProjectStatusLocalizeds ?? (_ProjectStatusLocalizeds = base.CreateObjectSet<ProjectStatusLocalized>("ProjectStatusLocalizeds")); }
        }
        private ObjectSet<ProjectStatusLocalized> _ProjectStatusLocalizeds;

        public ObjectSet<ProjectUserLocalized> ProjectUserLocalizeds
        {
            get { return _ProjectUserLocalizeds ?? (_ProjectUserLocalizeds = base.CreateObjectSet<ProjectUserLocalized>("ProjectUserLocalizeds")); }
        }
        private ObjectSet<ProjectUserLocalized> _ProjectUserLocalizeds;

        /// <summary>
        /// ProjectUser is the One end for ProjectProjectUser and ProjectDemographicData rows.
        /// </summary>
        public ObjectSet<ProjectUser> ProjectUsers
        {
            get { return _ProjectUsers ?? (_ProjectUsers = base.CreateObjectSet<ProjectUser>("ProjectUsers")); }
        }
        private ObjectSet<ProjectUser> _ProjectUsers;

        public ObjectSet<ResourceMesurmentUnitLocalized> ResourceMesurmentUnitLocalizeds
        {
            get { return _ResourceMesurmentUnitLocalizeds ?? (_ResourceMesurmentUnitLocalizeds = base.CreateObjectSet<ResourceMesurmentUnitLocalized>("ResourceMesurmentUnitLocalizeds")); }
        }
        private ObjectSet<ResourceMesurmentUnitLocalized> _ResourceMesurmentUnitLocalizeds;

        public ObjectSet<ResourceMesurmentUnit> ResourceMesurmentUnits
        {
            get { return _ResourceMesurmentUnits ?? (_ResourceMesurmentUnits = base.CreateObjectSet<ResourceMesurmentUnit>("ResourceMesurmentUnits")); }
        }
        private ObjectSet<ResourceMesurmentUnit> _ResourceMesurmentUnits;

        /// <summary>
        /// Resource requires a ResourceType through ResourceTypeResource.
        /// </summary>
        public ObjectSet<Resource> Resources
        {
            get { return _Resources ?? (_Resources = base.CreateObjectSet<Resource>("Resources")); }
        }
        private ObjectSet<Resource> _Resources;

        public ObjectSet<ResourceTypeLocalized> ResourceTypeLocalizeds
        {
            get { return _ResourceTypeLocalizeds ?? (_ResourceTypeLocalizeds = base.CreateObjectSet<ResourceTypeLocalized>("ResourceTypeLocalizeds")); }
        }
        private ObjectSet<ResourceTypeLocalized> _ResourceTypeLocalizeds;

        public ObjectSet<ResourceType> ResourceTypes
        {
            get { return _ResourceTypes ?? (_ResourceTypes = base.CreateObjectSet<ResourceType>("ResourceTypes")); }
        }
        private ObjectSet<ResourceType> _ResourceTypes;

        /// <summary>
        /// RiskActivity requires both a Risk and an Activity.
        /// </summary>
        public ObjectSet<RiskActivity> RiskActivities
        {
            get { return _RiskActivities ?? (_RiskActivities = base.CreateObjectSet<RiskActivity>("RiskActivities")); }
        }
        private ObjectSet<RiskActivity> _RiskActivities;

        /// <summary>
        /// RiskDocumentNote requires a RiskUpdate.
        /// </summary>
        public ObjectSet<RiskDocumentNote> RiskDocumentNotes
        {
            get { return _RiskDocumentNotes ?? (_RiskDocumentNotes = base.CreateObjectSet<RiskDocumentNote>("RiskDocumentNotes")); }
        }
        private ObjectSet<RiskDocumentNote> _RiskDocumentNotes;

        public ObjectSet<RiskDocument> RiskDocuments
        {
            get { return _RiskDocuments ?? (_RiskDocuments = base.CreateObjectSet<RiskDocument>("RiskDocuments")); }
        }
        private ObjectSet<RiskDocument> _RiskDocuments;

        /// <summary>
        /// Risk requires a Project and is the One end for RiskActivity and RiskUser rows.
        /// </summary>
        public ObjectSet<Risk> Risks
        {
            get { return _Risks ?? (_Risks = base.CreateObjectSet<Risk>("Risks")); }
        }
        private ObjectSet<Risk> _Risks;

        /// <summary>
        /// RiskUpdate requires a User.
        /// </summary>
        public ObjectSet<RiskUpdate> RiskUpdates
        {
            get { return _RiskUpdates ?? (_RiskUpdates = base.CreateObjectSet<RiskUpdate>("RiskUpdates")); }
        }
        private ObjectSet<RiskUpdate> _RiskUpdates;

        /// <summary>
        /// RiskUser requires both a Risk and a User.
        /// </summary>
        public ObjectSet<RiskUser> RiskUsers
        {
            get { return _RiskUsers ?? (_RiskUsers = base.CreateObjectSet<RiskUser>("RiskUsers")); }
        }
        private ObjectSet<RiskUser> _RiskUsers;

        /// <summary>
        /// RolePermission requires both a Role and a Permission.
        /// </summary>
        public ObjectSet<RolePermission> RolePermissions
        {
            get { return _RolePermissions ?? (_RolePermissions = base.CreateObjectSet<RolePermission>("RolePermissions")); }
        }
        private ObjectSet<RolePermission> _RolePermissions;

        /// <summary>
        /// Role is required by User, UserProject and RolePermission rows.
        /// </summary>
        public ObjectSet<Role> Roles
        {
            get { return _Roles ?? (_Roles = base.CreateObjectSet<Role>("Roles")); }
        }
        private ObjectSet<Role> _Roles;

        /// <summary>
        /// Task requires a Project, while its Activity is ZeroOrOne; it is the One end for TaskUser
        /// rows.
        /// </summary>
        public ObjectSet<Task> Tasks
        {
            get { return _Tasks ?? (_Tasks = base.CreateObjectSet<Task>("Tasks")); }
        }
        private ObjectSet<Task> _Tasks;

        /// <summary>
        /// TaskUser requires both a Task and a User.
        /// </summary>
        public ObjectSet<TaskUser> TaskUsers
        {
            get { return _TaskUsers ?? (_TaskUsers = base.CreateObjectSet<TaskUser>("TaskUsers")); }
        }
        private ObjectSet<TaskUser> _TaskUsers;

        /// <summary>
        /// TimeUse requires a Project, while its Activity may be absent.
        /// </summary>
        public ObjectSet<TimeUse> TimeUses
        {
            get { return _TimeUses ?? (_TimeUses = base.CreateObjectSet<TimeUse>("TimeUses")); }
        }
        private ObjectSet<TimeUse> _TimeUses;

        /// <summary>
        /// UserProject requires a Project, a Role and a User, so a user's role can be given per
        /// project.
        /// </summary>
        public ObjectSet<UserProject> UserProjects
        {
            get { return _UserProjects ?? (_UserProjects = base.CreateObjectSet<UserProject>("UserProjects")); }
        }
        private ObjectSet<UserProject> _UserProjects;

        /// <summary>
        /// User requires a Role. It is the One end for most ownership associations above, and the
        /// optional end of FK_Project_User.
        /// </summary>
        public ObjectSet<User> Users
        {
            get { return _Users ?? (_Users = base.CreateObjectSet<User>("Users")); }
        }
        private ObjectSet<User> _Users;

        public ObjectSet<ViewMessage> ViewMessages
        {
            get { return _ViewMessages ?? (_ViewMessages = base.CreateObjectSet<ViewMessage>("ViewMessages")); }
        }
        private ObjectSet<ViewMessage> _ViewMessages;

        /// <summary>
        /// Wraps the GetProjectResourcesChart function import. Each null argument is still passed,
        /// as a typed parameter with no value, so the function always receives all five parameters.
        /// </summary>
        public ObjectResult<GetProjectResourcesChart_Result> GetProjectResourcesChart(Nullable<long> projectCategoryId, Nullable<int> yearFrom, Nullable<int> yearTo, Nullable<long> statusId, string language)
        {
            // Example: projectCategoryId 4 gives a parameter holding 4, while null gives a
            // long-typed parameter whose value stays null. The same pattern applies to every
            // parameter below.
            ObjectParameter projectCategoryIdParameter = projectCategoryId.HasValue ? new ObjectParameter("projectCategoryId", projectCategoryId) : new ObjectParameter("projectCategoryId", typeof(long));
            ObjectParameter yearFromParameter = yearFrom.HasValue ? new ObjectParameter("yearFrom", yearFrom) : new ObjectParameter("yearFrom", typeof(int));
            ObjectParameter yearToParameter = yearTo.HasValue ? new ObjectParameter("yearTo", yearTo) : new ObjectParameter("yearTo", typeof(int));
            ObjectParameter statusIdParameter = statusId.HasValue ? new ObjectParameter("statusId", statusId) : new ObjectParameter("statusId", typeof(long));
            // string is a reference type, so null is tested directly instead of through HasValue.
            ObjectParameter languageParameter = language != null ? new ObjectParameter("language", language) : new ObjectParameter("language", typeof(string));
            // The parameter names must match those of the function import in the model. The
            // returned ObjectResult runs the function and can be enumerated only once.
            return base.ExecuteFunction<GetProjectResourcesChart_Result>("GetProjectResourcesChart", projectCategoryIdParameter, yearFromParameter, yearToParameter, statusIdParameter, languageParameter);
        }

        /// <summary>
        /// Wraps GetActivityAmountsByYearAndProject. A null projectId or year is passed as a typed
        /// parameter with no value.
        /// </summary>
        public ObjectResult<GetActivityAmountsByYearAndProject_Result> GetActivityAmountsByYearAndProject(Nullable<long> projectId, Nullable<int> year)
        {
            ObjectParameter projectIdParameter = projectId.HasValue ? new ObjectParameter("projectId", projectId) : new ObjectParameter("projectId", typeof(long));
            ObjectParameter yearParameter = year.HasValue ? new ObjectParameter("year", year) : new ObjectParameter("year", typeof(int));
            // The function import name and the parameter names must match the model, or
            // ExecuteFunction throws.
            return base.ExecuteFunction<GetActivityAmountsByYearAndProject_Result>("GetActivityAmountsByYearAndProject", projectIdParameter, yearParameter);
        }

        /// <summary>
        /// Wraps GetFinanceReview, passing five typed parameters, each carrying no value when its
        /// argument is null.
        /// </summary>
        public ObjectResult<GetFinanceReview_Result> GetFinanceReview(Nullable<long> orgUnit, Nullable<long> categoryId, Nullable<long> projectId, Nullable<int> yearFrom, Nullable<int> yearTo)
        {
            ObjectParameter orgUnitParameter = orgUnit.HasValue ? new ObjectParameter("orgUnit", orgUnit) : new ObjectParameter("orgUnit", typeof(long));
            ObjectParameter categoryIdParameter = categoryId.HasValue ? new ObjectParameter("categoryId", categoryId) : new ObjectParameter("categoryId", typeof(long));
            ObjectParameter projectIdParameter = projectId.HasValue ? new ObjectParameter("projectId", projectId) : new ObjectParameter("projectId", typeof(long));
            ObjectParameter yearFromParameter = yearFrom.HasValue ? new ObjectParameter("yearFrom", yearFrom) : new ObjectParameter("yearFrom", typeof(int));
            ObjectParameter yearToParameter = yearTo.HasValue ? new ObjectParameter("yearTo", yearTo) : new ObjectParameter("yearTo", typeof(int));
            // Results come back as GetFinanceReview_Result objects. As with the other wrappers,
            // the ObjectResult can be read only once.
            return base.ExecuteFunction<GetFinanceReview_Result>("GetFinanceReview", orgUnitParameter, categoryIdParameter, projectIdParameter, yearFromParameter, yearToParameter);
        }

    }
}
