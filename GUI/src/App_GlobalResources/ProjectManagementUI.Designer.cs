// The strongly-typed class of App_GlobalResources/ProjectManagementUI.resx (what the resource designer makes
// of it): one static string property per key. The GUI project embeds the .resx as
// "Resources.ProjectManagementUI.resources", the name this ResourceManager reads; ASP.NET compiles the same .resx
// for HttpContext.GetGlobalResourceObject("ProjectManagementUI", key). Add a key to both files.
namespace Resources {
    using System.Globalization;
    using System.Resources;

    internal class ProjectManagementUI {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        protected ProjectManagementUI() {
        }

        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("Resources.ProjectManagementUI", typeof(ProjectManagementUI).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Acitivity_Aded {
            get { return ResourceManager.GetString("Acitivity_Aded", resourceCulture); }
        }

        internal static string Activity_AddedNoteTo {
            get { return ResourceManager.GetString("Activity_AddedNoteTo", resourceCulture); }
        }

        internal static string Activity_AddedResourceOn {
            get { return ResourceManager.GetString("Activity_AddedResourceOn", resourceCulture); }
        }

        internal static string Activity_AddedYouOnActivity {
            get { return ResourceManager.GetString("Activity_AddedYouOnActivity", resourceCulture); }
        }

        internal static string Activity_Closed {
            get { return ResourceManager.GetString("Activity_Closed", resourceCulture); }
        }

        internal static string Activity_Deleted {
            get { return ResourceManager.GetString("Activity_Deleted", resourceCulture); }
        }

        internal static string Activity_ListForProject {
            get { return ResourceManager.GetString("Activity_ListForProject", resourceCulture); }
        }

        internal static string Activity_MessageFromNotes {
            get { return ResourceManager.GetString("Activity_MessageFromNotes", resourceCulture); }
        }

        internal static string Activity_OrdinalNumberCannotBeBiggerThan {
            get { return ResourceManager.GetString("Activity_OrdinalNumberCannotBeBiggerThan", resourceCulture); }
        }

        internal static string Activity_OrdinalNUmberExists {
            get { return ResourceManager.GetString("Activity_OrdinalNUmberExists", resourceCulture); }
        }

        internal static string Activity_RemovedYouFromActivity {
            get { return ResourceManager.GetString("Activity_RemovedYouFromActivity", resourceCulture); }
        }

        internal static string Activity_Reopened {
            get { return ResourceManager.GetString("Activity_Reopened", resourceCulture); }
        }

        internal static string Activity_Updated {
            get { return ResourceManager.GetString("Activity_Updated", resourceCulture); }
        }

        internal static string AddUserAutocompleteEmptyResult_Tooltip {
            get { return ResourceManager.GetString("AddUserAutocompleteEmptyResult_Tooltip", resourceCulture); }
        }

        internal static string Alteration_AddedYouFrom {
            get { return ResourceManager.GetString("Alteration_AddedYouFrom", resourceCulture); }
        }

        internal static string Alteration_Aded {
            get { return ResourceManager.GetString("Alteration_Aded", resourceCulture); }
        }

        internal static string Alteration_Closed {
            get { return ResourceManager.GetString("Alteration_Closed", resourceCulture); }
        }

        internal static string Alteration_Deleted {
            get { return ResourceManager.GetString("Alteration_Deleted", resourceCulture); }
        }

        internal static string Alteration_InformedAbout {
            get { return ResourceManager.GetString("Alteration_InformedAbout", resourceCulture); }
        }

        internal static string Alteration_ListForProject {
            get { return ResourceManager.GetString("Alteration_ListForProject", resourceCulture); }
        }

        internal static string Alteration_RemovedYouFrom {
            get { return ResourceManager.GetString("Alteration_RemovedYouFrom", resourceCulture); }
        }

        internal static string Alteration_Reopened {
            get { return ResourceManager.GetString("Alteration_Reopened", resourceCulture); }
        }

        internal static string Alteration_Updated {
            get { return ResourceManager.GetString("Alteration_Updated", resourceCulture); }
        }

        internal static string Common_AddedYouOnTask {
            get { return ResourceManager.GetString("Common_AddedYouOnTask", resourceCulture); }
        }

        internal static string Common_AddResdorceTollTip {
            get { return ResourceManager.GetString("Common_AddResdorceTollTip", resourceCulture); }
        }

        internal static string Common_Amount {
            get { return ResourceManager.GetString("Common_Amount", resourceCulture); }
        }

        internal static string Common_Choose {
            get { return ResourceManager.GetString("Common_Choose", resourceCulture); }
        }

        internal static string Common_Date {
            get { return ResourceManager.GetString("Common_Date", resourceCulture); }
        }

        internal static string Common_Deleting {
            get { return ResourceManager.GetString("Common_Deleting", resourceCulture); }
        }

        internal static string Common_DeletingConfirm {
            get { return ResourceManager.GetString("Common_DeletingConfirm", resourceCulture); }
        }

        internal static string Common_Description {
            get { return ResourceManager.GetString("Common_Description", resourceCulture); }
        }

        internal static string Common_Details {
            get { return ResourceManager.GetString("Common_Details", resourceCulture); }
        }

        internal static string Common_End {
            get { return ResourceManager.GetString("Common_End", resourceCulture); }
        }

        internal static string Common_Error {
            get { return ResourceManager.GetString("Common_Error", resourceCulture); }
        }

        internal static string Common_Finished {
            get { return ResourceManager.GetString("Common_Finished", resourceCulture); }
        }

        internal static string Common_Finishes {
            get { return ResourceManager.GetString("Common_Finishes", resourceCulture); }
        }

        internal static string Common_FolderDeleted {
            get { return ResourceManager.GetString("Common_FolderDeleted", resourceCulture); }
        }

        internal static string Common_FolderDraft {
            get { return ResourceManager.GetString("Common_FolderDraft", resourceCulture); }
        }

        internal static string Common_FolderInbox {
            get { return ResourceManager.GetString("Common_FolderInbox", resourceCulture); }
        }

        internal static string Common_FolderSent {
            get { return ResourceManager.GetString("Common_FolderSent", resourceCulture); }
        }

        internal static string Common_High1 {
            get { return ResourceManager.GetString("Common_High1", resourceCulture); }
        }

        internal static string Common_Hours {
            get { return ResourceManager.GetString("Common_Hours", resourceCulture); }
        }

        internal static string Common_Influence {
            get { return ResourceManager.GetString("Common_Influence", resourceCulture); }
        }

        internal static string Common_Info {
            get { return ResourceManager.GetString("Common_Info", resourceCulture); }
        }

        internal static string Common_InformDate {
            get { return ResourceManager.GetString("Common_InformDate", resourceCulture); }
        }

        internal static string Common_ListOfTimeUsesForProject {
            get { return ResourceManager.GetString("Common_ListOfTimeUsesForProject", resourceCulture); }
        }

        internal static string Common_Low {
            get { return ResourceManager.GetString("Common_Low", resourceCulture); }
        }

        internal static string Common_Medium {
            get { return ResourceManager.GetString("Common_Medium", resourceCulture); }
        }

        internal static string Common_Message {
            get { return ResourceManager.GetString("Common_Message", resourceCulture); }
        }

        internal static string Common_MilestoneListForProject {
            get { return ResourceManager.GetString("Common_MilestoneListForProject", resourceCulture); }
        }

        internal static string Common_Minutes {
            get { return ResourceManager.GetString("Common_Minutes", resourceCulture); }
        }

        internal static string Common_No {
            get { return ResourceManager.GetString("Common_No", resourceCulture); }
        }

        internal static string Common_Priority {
            get { return ResourceManager.GetString("Common_Priority", resourceCulture); }
        }

        internal static string Common_Progres {
            get { return ResourceManager.GetString("Common_Progres", resourceCulture); }
        }

        internal static string Common_Project {
            get { return ResourceManager.GetString("Common_Project", resourceCulture); }
        }

        internal static string Common_RemovedYouFromTask {
            get { return ResourceManager.GetString("Common_RemovedYouFromTask", resourceCulture); }
        }

        internal static string Common_ResourceCannotBeDeleted {
            get { return ResourceManager.GetString("Common_ResourceCannotBeDeleted", resourceCulture); }
        }

        internal static string Common_RiskListForProject {
            get { return ResourceManager.GetString("Common_RiskListForProject", resourceCulture); }
        }

        internal static string Common_SaveConfirm {
            get { return ResourceManager.GetString("Common_SaveConfirm", resourceCulture); }
        }

        internal static string Common_SaveError {
            get { return ResourceManager.GetString("Common_SaveError", resourceCulture); }
        }

        internal static string Common_SaveSuccess {
            get { return ResourceManager.GetString("Common_SaveSuccess", resourceCulture); }
        }

        internal static string Common_Saving {
            get { return ResourceManager.GetString("Common_Saving", resourceCulture); }
        }

        internal static string Common_Start {
            get { return ResourceManager.GetString("Common_Start", resourceCulture); }
        }

        internal static string Common_Starts {
            get { return ResourceManager.GetString("Common_Starts", resourceCulture); }
        }

        internal static string Common_TasksListForProject {
            get { return ResourceManager.GetString("Common_TasksListForProject", resourceCulture); }
        }

        internal static string Common_Type {
            get { return ResourceManager.GetString("Common_Type", resourceCulture); }
        }

        internal static string Common_Unassigned {
            get { return ResourceManager.GetString("Common_Unassigned", resourceCulture); }
        }

        internal static string Common_Value {
            get { return ResourceManager.GetString("Common_Value", resourceCulture); }
        }

        internal static string Common_Version {
            get { return ResourceManager.GetString("Common_Version", resourceCulture); }
        }

        internal static string Common_Yes {
            get { return ResourceManager.GetString("Common_Yes", resourceCulture); }
        }

        internal static string Dashboard_all {
            get { return ResourceManager.GetString("Dashboard_all", resourceCulture); }
        }

        internal static string Dashboard_archived {
            get { return ResourceManager.GetString("Dashboard_archived", resourceCulture); }
        }

        internal static string Dashboard_critical {
            get { return ResourceManager.GetString("Dashboard_critical", resourceCulture); }
        }

        internal static string Dashboard_done {
            get { return ResourceManager.GetString("Dashboard_done", resourceCulture); }
        }

        internal static string Dashboard_finished {
            get { return ResourceManager.GetString("Dashboard_finished", resourceCulture); }
        }

        internal static string Dashboard_high {
            get { return ResourceManager.GetString("Dashboard_high", resourceCulture); }
        }

        internal static string Dashboard_late {
            get { return ResourceManager.GetString("Dashboard_late", resourceCulture); }
        }

        internal static string Dashboard_low {
            get { return ResourceManager.GetString("Dashboard_low", resourceCulture); }
        }

        internal static string Dashboard_normal {
            get { return ResourceManager.GetString("Dashboard_normal", resourceCulture); }
        }

        internal static string Dashboard_notStarted {
            get { return ResourceManager.GetString("Dashboard_notStarted", resourceCulture); }
        }

        internal static string Dashboard_soon {
            get { return ResourceManager.GetString("Dashboard_soon", resourceCulture); }
        }

        internal static string Dashboard_started {
            get { return ResourceManager.GetString("Dashboard_started", resourceCulture); }
        }

        internal static string Dashboard_today {
            get { return ResourceManager.GetString("Dashboard_today", resourceCulture); }
        }

        internal static string Dashboard_upcoming {
            get { return ResourceManager.GetString("Dashboard_upcoming", resourceCulture); }
        }

        internal static string Dashboard_working {
            get { return ResourceManager.GetString("Dashboard_working", resourceCulture); }
        }

        internal static string DEMO {
            get { return ResourceManager.GetString("DEMO", resourceCulture); }
        }

        internal static string DEMO_EXP {
            get { return ResourceManager.GetString("DEMO_EXP", resourceCulture); }
        }

        internal static string Error_ActivityDoesntExist {
            get { return ResourceManager.GetString("Error_ActivityDoesntExist", resourceCulture); }
        }

        internal static string Error_ActivityMustBeSelected {
            get { return ResourceManager.GetString("Error_ActivityMustBeSelected", resourceCulture); }
        }

        internal static string Error_ActivityStartDateLesserThanProjects {
            get { return ResourceManager.GetString("Error_ActivityStartDateLesserThanProjects", resourceCulture); }
        }

        internal static string Error_DocNotSeleted {
            get { return ResourceManager.GetString("Error_DocNotSeleted", resourceCulture); }
        }

        internal static string Error_DocUploadFail {
            get { return ResourceManager.GetString("Error_DocUploadFail", resourceCulture); }
        }

        internal static string Error_EmailHasNotBeenSent {
            get { return ResourceManager.GetString("Error_EmailHasNotBeenSent", resourceCulture); }
        }

        internal static string Error_ExpenseDateMustBeBiggerThanProjectStart {
            get { return ResourceManager.GetString("Error_ExpenseDateMustBeBiggerThanProjectStart", resourceCulture); }
        }

        internal static string Error_ForSelectedInstitutionBudgetItemExists {
            get { return ResourceManager.GetString("Error_ForSelectedInstitutionBudgetItemExists", resourceCulture); }
        }

        internal static string error_invalid_permission {
            get { return ResourceManager.GetString("error_invalid_permission", resourceCulture); }
        }

        internal static string Error_Licence {
            get { return ResourceManager.GetString("Error_Licence", resourceCulture); }
        }

        internal static string Error_LimitExceeded {
            get { return ResourceManager.GetString("Error_LimitExceeded", resourceCulture); }
        }

        internal static string Error_LocationAlreadyExist {
            get { return ResourceManager.GetString("Error_LocationAlreadyExist", resourceCulture); }
        }

        internal static string Error_MilestoneStartDateLesserThanProjects {
            get { return ResourceManager.GetString("Error_MilestoneStartDateLesserThanProjects", resourceCulture); }
        }

        internal static string Error_NotAuthorizedForThisChange {
            get { return ResourceManager.GetString("Error_NotAuthorizedForThisChange", resourceCulture); }
        }

        internal static string Error_NotificationDateLesserThanProjectStartDate {
            get { return ResourceManager.GetString("Error_NotificationDateLesserThanProjectStartDate", resourceCulture); }
        }

        internal static string Error_PermissionForActivityEdit {
            get { return ResourceManager.GetString("Error_PermissionForActivityEdit", resourceCulture); }
        }

        internal static string Error_PMNumber {
            get { return ResourceManager.GetString("Error_PMNumber", resourceCulture); }
        }

        internal static string Error_PMNumber1 {
            get { return ResourceManager.GetString("Error_PMNumber1", resourceCulture); }
        }

        internal static string Error_ProccesDeactivated {
            get { return ResourceManager.GetString("Error_ProccesDeactivated", resourceCulture); }
        }

        internal static string error_project_pages_unavailable {
            get { return ResourceManager.GetString("error_project_pages_unavailable", resourceCulture); }
        }

        internal static string Error_ProjectAppliedAlreadyExist {
            get { return ResourceManager.GetString("Error_ProjectAppliedAlreadyExist", resourceCulture); }
        }

        internal static string Error_ProjectDeactivated {
            get { return ResourceManager.GetString("Error_ProjectDeactivated", resourceCulture); }
        }

        internal static string Error_ProjectIsPrivate {
            get { return ResourceManager.GetString("Error_ProjectIsPrivate", resourceCulture); }
        }

        internal static string Error_ProjectMustBeSelected {
            get { return ResourceManager.GetString("Error_ProjectMustBeSelected", resourceCulture); }
        }

        internal static string Error_ProjectNotAvailableForUser {
            get { return ResourceManager.GetString("Error_ProjectNotAvailableForUser", resourceCulture); }
        }

        internal static string Error_ProjectStartDateMissing {
            get { return ResourceManager.GetString("Error_ProjectStartDateMissing", resourceCulture); }
        }

        internal static string Error_ProjectTargetUserAlreadyExists {
            get { return ResourceManager.GetString("Error_ProjectTargetUserAlreadyExists", resourceCulture); }
        }

        internal static string Error_ResourceAlreadyAdded {
            get { return ResourceManager.GetString("Error_ResourceAlreadyAdded", resourceCulture); }
        }

        internal static string Error_ResourceAlreadyAddedActivity {
            get { return ResourceManager.GetString("Error_ResourceAlreadyAddedActivity", resourceCulture); }
        }

        internal static string error_server {
            get { return ResourceManager.GetString("error_server", resourceCulture); }
        }

        internal static string Error_TaskDateProjectDateViolation {
            get { return ResourceManager.GetString("Error_TaskDateProjectDateViolation", resourceCulture); }
        }

        internal static string Error_TimeUSeDateProjectDateViolation {
            get { return ResourceManager.GetString("Error_TimeUSeDateProjectDateViolation", resourceCulture); }
        }

        internal static string Error_TotalBudgetExceedsProjectValue {
            get { return ResourceManager.GetString("Error_TotalBudgetExceedsProjectValue", resourceCulture); }
        }

        internal static string Error_UniqueIdMissing {
            get { return ResourceManager.GetString("Error_UniqueIdMissing", resourceCulture); }
        }

        internal static string Error_UserAlreadyAdded {
            get { return ResourceManager.GetString("Error_UserAlreadyAdded", resourceCulture); }
        }

        internal static string Error_UserNotLoggedIn {
            get { return ResourceManager.GetString("Error_UserNotLoggedIn", resourceCulture); }
        }

        internal static string Error_UserNotLoggedOrProjectDeactivated {
            get { return ResourceManager.GetString("Error_UserNotLoggedOrProjectDeactivated", resourceCulture); }
        }

        internal static string Error_UserWithEmailDontExist {
            get { return ResourceManager.GetString("Error_UserWithEmailDontExist", resourceCulture); }
        }

        internal static string Error_YouCanNotDeleteUser {
            get { return ResourceManager.GetString("Error_YouCanNotDeleteUser", resourceCulture); }
        }

        internal static string Error_YouMustChooseUSer {
            get { return ResourceManager.GetString("Error_YouMustChooseUSer", resourceCulture); }
        }

        internal static string Expense_AddedNewCost {
            get { return ResourceManager.GetString("Expense_AddedNewCost", resourceCulture); }
        }

        internal static string Expense_Deleted {
            get { return ResourceManager.GetString("Expense_Deleted", resourceCulture); }
        }

        internal static string Expense_ExpensesIn {
            get { return ResourceManager.GetString("Expense_ExpensesIn", resourceCulture); }
        }

        internal static string Expense_ListForProject {
            get { return ResourceManager.GetString("Expense_ListForProject", resourceCulture); }
        }

        internal static string Gantt_Assigned {
            get { return ResourceManager.GetString("Gantt_Assigned", resourceCulture); }
        }

        internal static string Gantt_display {
            get { return ResourceManager.GetString("Gantt_display", resourceCulture); }
        }

        internal static string Gantt_filteringId {
            get { return ResourceManager.GetString("Gantt_filteringId", resourceCulture); }
        }

        internal static string Gantt_finished {
            get { return ResourceManager.GetString("Gantt_finished", resourceCulture); }
        }

        internal static string Gantt_fullday {
            get { return ResourceManager.GetString("Gantt_fullday", resourceCulture); }
        }

        internal static string Gantt_fullweek {
            get { return ResourceManager.GetString("Gantt_fullweek", resourceCulture); }
        }

        internal static string Gantt_high {
            get { return ResourceManager.GetString("Gantt_high", resourceCulture); }
        }

        internal static string Gantt_low {
            get { return ResourceManager.GetString("Gantt_low", resourceCulture); }
        }

        internal static string Gantt_medium {
            get { return ResourceManager.GetString("Gantt_medium", resourceCulture); }
        }

        internal static string Gantt_notfinished {
            get { return ResourceManager.GetString("Gantt_notfinished", resourceCulture); }
        }

        internal static string Gantt_officehours {
            get { return ResourceManager.GetString("Gantt_officehours", resourceCulture); }
        }

        internal static string Gantt_workdays {
            get { return ResourceManager.GetString("Gantt_workdays", resourceCulture); }
        }

        internal static string Gantt_year {
            get { return ResourceManager.GetString("Gantt_year", resourceCulture); }
        }

        internal static string Gantt_zoomday {
            get { return ResourceManager.GetString("Gantt_zoomday", resourceCulture); }
        }

        internal static string Gantt_zoomhours {
            get { return ResourceManager.GetString("Gantt_zoomhours", resourceCulture); }
        }

        internal static string Gantt_zooming {
            get { return ResourceManager.GetString("Gantt_zooming", resourceCulture); }
        }

        internal static string Gantt_zoommonth {
            get { return ResourceManager.GetString("Gantt_zoommonth", resourceCulture); }
        }

        internal static string Kanban_DeleteNotPosible {
            get { return ResourceManager.GetString("Kanban_DeleteNotPosible", resourceCulture); }
        }

        internal static string Kanban_Edit {
            get { return ResourceManager.GetString("Kanban_Edit", resourceCulture); }
        }

        internal static string Message_AddedYouOnProject {
            get { return ResourceManager.GetString("Message_AddedYouOnProject", resourceCulture); }
        }

        internal static string Message_AddedYouOnRisk {
            get { return ResourceManager.GetString("Message_AddedYouOnRisk", resourceCulture); }
        }

        internal static string Message_From {
            get { return ResourceManager.GetString("Message_From", resourceCulture); }
        }

        internal static string Message_RemovedYou {
            get { return ResourceManager.GetString("Message_RemovedYou", resourceCulture); }
        }

        internal static string Message_RemovedYouFromRisk {
            get { return ResourceManager.GetString("Message_RemovedYouFromRisk", resourceCulture); }
        }

        internal static string Milestone_AddYouOnActivity {
            get { return ResourceManager.GetString("Milestone_AddYouOnActivity", resourceCulture); }
        }

        internal static string Milestone_Aded {
            get { return ResourceManager.GetString("Milestone_Aded", resourceCulture); }
        }

        internal static string Milestone_Closed {
            get { return ResourceManager.GetString("Milestone_Closed", resourceCulture); }
        }

        internal static string Milestone_Deleted {
            get { return ResourceManager.GetString("Milestone_Deleted", resourceCulture); }
        }

        internal static string Milestone_RemovedYouFromActivity {
            get { return ResourceManager.GetString("Milestone_RemovedYouFromActivity", resourceCulture); }
        }

        internal static string Milestone_Reopened {
            get { return ResourceManager.GetString("Milestone_Reopened", resourceCulture); }
        }

        internal static string Milestone_Updated {
            get { return ResourceManager.GetString("Milestone_Updated", resourceCulture); }
        }

        internal static string NO_LICENCE {
            get { return ResourceManager.GetString("NO_LICENCE", resourceCulture); }
        }

        internal static string NO_VALID_LICENCE {
            get { return ResourceManager.GetString("NO_VALID_LICENCE", resourceCulture); }
        }

        internal static string Problem_AddedYouOnProblem {
            get { return ResourceManager.GetString("Problem_AddedYouOnProblem", resourceCulture); }
        }

        internal static string Problem_Aded {
            get { return ResourceManager.GetString("Problem_Aded", resourceCulture); }
        }

        internal static string Problem_Closed {
            get { return ResourceManager.GetString("Problem_Closed", resourceCulture); }
        }

        internal static string Problem_Deleted {
            get { return ResourceManager.GetString("Problem_Deleted", resourceCulture); }
        }

        internal static string Problem_InformedAbout {
            get { return ResourceManager.GetString("Problem_InformedAbout", resourceCulture); }
        }

        internal static string Problem_ListForProject {
            get { return ResourceManager.GetString("Problem_ListForProject", resourceCulture); }
        }

        internal static string Problem_RemovedYouFromProblem {
            get { return ResourceManager.GetString("Problem_RemovedYouFromProblem", resourceCulture); }
        }

        internal static string Problem_Reopened {
            get { return ResourceManager.GetString("Problem_Reopened", resourceCulture); }
        }

        internal static string Problem_Updated {
            get { return ResourceManager.GetString("Problem_Updated", resourceCulture); }
        }

        internal static string Risk_Aded {
            get { return ResourceManager.GetString("Risk_Aded", resourceCulture); }
        }

        internal static string Risk_Closed {
            get { return ResourceManager.GetString("Risk_Closed", resourceCulture); }
        }

        internal static string Risk_Deleted {
            get { return ResourceManager.GetString("Risk_Deleted", resourceCulture); }
        }

        internal static string Risk_InformedAbout {
            get { return ResourceManager.GetString("Risk_InformedAbout", resourceCulture); }
        }

        internal static string Risk_Reopened {
            get { return ResourceManager.GetString("Risk_Reopened", resourceCulture); }
        }

        internal static string Risk_Updated {
            get { return ResourceManager.GetString("Risk_Updated", resourceCulture); }
        }

        internal static string Task_Finished {
            get { return ResourceManager.GetString("Task_Finished", resourceCulture); }
        }

        internal static string Task_ResolveUntil {
            get { return ResourceManager.GetString("Task_ResolveUntil", resourceCulture); }
        }

        internal static string Tasks_AddSubtask {
            get { return ResourceManager.GetString("Tasks_AddSubtask", resourceCulture); }
        }

        internal static string TimeUse_Aded {
            get { return ResourceManager.GetString("TimeUse_Aded", resourceCulture); }
        }

        internal static string TimeUse_Updated {
            get { return ResourceManager.GetString("TimeUse_Updated", resourceCulture); }
        }

        internal static string UI_Activities {
            get { return ResourceManager.GetString("UI_Activities", resourceCulture); }
        }

        internal static string UI_Add_Card {
            get { return ResourceManager.GetString("UI_Add_Card", resourceCulture); }
        }

        internal static string UI_All1 {
            get { return ResourceManager.GetString("UI_All1", resourceCulture); }
        }

        internal static string UI_AllActivities {
            get { return ResourceManager.GetString("UI_AllActivities", resourceCulture); }
        }

        internal static string UI_Alterations {
            get { return ResourceManager.GetString("UI_Alterations", resourceCulture); }
        }

        internal static string UI_Budget {
            get { return ResourceManager.GetString("UI_Budget", resourceCulture); }
        }

        internal static string UI_DeleteColumn {
            get { return ResourceManager.GetString("UI_DeleteColumn", resourceCulture); }
        }

        internal static string UI_DemographicData {
            get { return ResourceManager.GetString("UI_DemographicData", resourceCulture); }
        }

        internal static string UI_DomainExists {
            get { return ResourceManager.GetString("UI_DomainExists", resourceCulture); }
        }

        internal static string UI_EmailWithPasswordSent {
            get { return ResourceManager.GetString("UI_EmailWithPasswordSent", resourceCulture); }
        }

        internal static string UI_Expenses {
            get { return ResourceManager.GetString("UI_Expenses", resourceCulture); }
        }

        internal static string UI_FinishedActivities {
            get { return ResourceManager.GetString("UI_FinishedActivities", resourceCulture); }
        }

        internal static string UI_Milestones {
            get { return ResourceManager.GetString("UI_Milestones", resourceCulture); }
        }

        internal static string UI_MoveColumn {
            get { return ResourceManager.GetString("UI_MoveColumn", resourceCulture); }
        }

        internal static string UI_NewActivity {
            get { return ResourceManager.GetString("UI_NewActivity", resourceCulture); }
        }

        internal static string UI_NewMilestone1 {
            get { return ResourceManager.GetString("UI_NewMilestone1", resourceCulture); }
        }

        internal static string UI_NewPasswordAndRepeatedNotMatch {
            get { return ResourceManager.GetString("UI_NewPasswordAndRepeatedNotMatch", resourceCulture); }
        }

        internal static string UI_NewProject {
            get { return ResourceManager.GetString("UI_NewProject", resourceCulture); }
        }

        internal static string UI_NonPaidTime2 {
            get { return ResourceManager.GetString("UI_NonPaidTime2", resourceCulture); }
        }

        internal static string UI_NonStartedActivities {
            get { return ResourceManager.GetString("UI_NonStartedActivities", resourceCulture); }
        }

        internal static string UI_Notes {
            get { return ResourceManager.GetString("UI_Notes", resourceCulture); }
        }

        internal static string UI_NumberOfProjectsExceeded {
            get { return ResourceManager.GetString("UI_NumberOfProjectsExceeded", resourceCulture); }
        }

        internal static string UI_NumberOfProjectsExceededDEMO {
            get { return ResourceManager.GetString("UI_NumberOfProjectsExceededDEMO", resourceCulture); }
        }

        internal static string UI_NumberOfProjectsExceededLICENCE {
            get { return ResourceManager.GetString("UI_NumberOfProjectsExceededLICENCE", resourceCulture); }
        }

        internal static string UI_NumberOfProjectsExceededLICENCE1 {
            get { return ResourceManager.GetString("UI_NumberOfProjectsExceededLICENCE1", resourceCulture); }
        }

        internal static string UI_OldPasswordNotCorrect {
            get { return ResourceManager.GetString("UI_OldPasswordNotCorrect", resourceCulture); }
        }

        internal static string UI_PayableTime2 {
            get { return ResourceManager.GetString("UI_PayableTime2", resourceCulture); }
        }

        internal static string UI_Problems {
            get { return ResourceManager.GetString("UI_Problems", resourceCulture); }
        }

        internal static string UI_Resources {
            get { return ResourceManager.GetString("UI_Resources", resourceCulture); }
        }

        internal static string UI_Risks {
            get { return ResourceManager.GetString("UI_Risks", resourceCulture); }
        }

        internal static string UI_Spent {
            get { return ResourceManager.GetString("UI_Spent", resourceCulture); }
        }

        internal static string UI_StartedActivities {
            get { return ResourceManager.GetString("UI_StartedActivities", resourceCulture); }
        }
    }
}

namespace GUI.Resources {
    // Inside namespace GUI the name Resources.ProjectManagementUI means this class: it inherits every key.
    internal class ProjectManagementUI : global::Resources.ProjectManagementUI {
    }
}
