/*
 * Defines the numeric codes the repositories and callers share, each as an enum nested in
 * Enumerators. Permissions assigns one code to each action on projects, activities, administration
 * tables, milestones, tasks, team members and time use. The smaller enums classify messages,
 * message folders, priority and influence. FoldersMessage is also used by
 * GenericRepository.GetAllSystemAdmin as a row id to filter on.
 */
namespace Repository
{
    public class Enumerators
    {
        /// <summary>
        /// Values run without gaps from 5 (Project) to 108 (TimeUseView), so each code maps to
        /// exactly one name. No member is 0, so default(Permissions) and any unassigned code fall
        /// outside the named set.
        /// </summary>
        public enum Permissions
        {
            Project = 5,
            ProjectNew = 6,
            ProjectEdit = 7,
            ProjectView = 8,
            ProjectDelete = 9,
            ProjectViewAll = 10,
            ProjectEditAll = 11,
            ActivityDelete = 12,
            ActivityDocumentDelete = 13,
            ActivityDocumentNew = 14,
            ActivityDocumentView = 15,
            ActivityEdit = 16,
            ActivityNew = 17,
            ActivityPreprocessDelete = 18,
            ActivityPreprocessEdit = 19,
            ActivityPreprocessNew = 20,
            ActivityPreprocessView = 21,
            ActivityReordering = 22,
            ActivityResourcesDelete = 23,
            ActivityResourcesEdit = 24,
            ActivityResourcesNew = 25,
            ActivityResourcesView = 26,
            ActivityUpdateNew = 27,
            ActivityUpdateView = 28,
            ActivityUserDelete = 29,
            ActivityUserNew = 30,
            ActivityUserView = 31,
            ActivityView = 32,
            AdministrationCodeTablesDelete = 33,
            AdministrationCodeTablesEdit = 34,
            AdministrationCodeTablesNew = 35,
            AdministrationCodeTablesView = 36,
            AdministrationRoleDelete = 37,
            AdministrationRoleEdit = 38,
            AdministrationRoleNew = 39,
            AdministrationRoleView = 40,
            AdministrationUsersDelete = 41,
            AdministrationUsersEdit = 42,
            AdministrationUsersNew = 43,
            AdministrationUsersView = 44,
            CalendarView = 45,
            MilestoneDelete = 46,
            MilestoneEdit = 47,
            MilestoneNew = 48,
            MilestoneView = 49,
            ProjectAlterationDelete = 50,
            ProjectAlterationEdit = 51,
            ProjectAlterationNew = 52,
            ProjectAlterationView = 53,
            ProjectApliedDelete = 54,
            ProjectApliedNew = 55,
            ProjectApliedView = 56,
            ProjectBudgetDelete = 57,
            ProjectBudgetEdit = 58,
            ProjectBudgetNew = 59,
            ProjectBudgetView = 60,
            ProjectDemographicDataDelete = 61,
            ProjectDemographicDataEdit = 62,
            ProjectDemographicDataNew = 63,
            ProjectDemographicDataView = 64,
            ProjectDocumentsDelete = 65,
            ProjectDocumentsEdit = 66,
            ProjectDocumentsNew = 67,
            ProjectDocumentsView = 68,
            ProjectExpensesDelete = 69,
            ProjectExpensesEdit = 70,
            ProjectExpensesNew = 71,
            ProjectExpensesView = 72,
            ProjectLocationDelete = 73,
            ProjectLocationEdit = 74,
            ProjectLocationNew = 75,
            ProjectLogMatrixDelete = 76,
            ProjectLogMatrixEdit = 77,
            ProjectLogMatrixNew = 78,
            ProjectLogMatrixView = 79,
            ProjectProblemsDelete = 80,
            ProjectProblemsEdit = 81,
            ProjectProblemsNew = 82,
            ProjectProblemsTreeDelete = 83,
            ProjectProblemsTreeNew = 84,
            ProjectProblemsTreeView = 85,
            ProjectProblemsView = 86,
            ProjectRiskDelete = 87,
            ProjectRiskEdit = 88,
            ProjectRiskNew = 89,
            ProjectRiskView = 90,
            ProjectTargetTreeDelete = 91,
            ProjectTargetTreeNew = 92,
            ProjectTargetTreeView = 93,
            ProjectUsersDelete = 94,
            ProjectUsersNew = 95,
            ProjectUsersView = 96,
            TaskDelete = 97,
            TaskEdit = 98,
            TaskNew = 99,
            TaskView = 100,
            TeamMembersDelete = 101,
            TeamMembersEdit = 102,
            TeamMembersNew = 103,
            TeamMembersView = 104,
            TimeUseDelete = 105,
            TimeUseEdit = 106,
            TimeUseNew = 107,
            TimeUseView = 108
        }

        public enum MessageType
        {
            /// <summary>
            /// Starts at 1, so the default value 0 is not a named message type.
            /// </summary>
            Short=1,
            Detailed=2
        }
        /// <summary>
        /// Declared over long so a member casts straight to a long id. For example, (long)Inbox is
        /// 1, which GetAllSystemAdmin compares with entity ids.
        /// </summary>
        public enum FoldersMessage : long
        {
            Inbox = 1,
            Sent = 2,
            Draft = 3,
            Deleted = 4
        }
        public enum Priority
        {
            /// <summary>
            /// Numeric order does not match rank: High is 1, Low is 2 and Normal is 3. Sorting by
            /// value therefore gives High, Low, Normal.
            /// </summary>
            High=1,
            Normal=3,
            Low=2,
        }
        public enum Influence
        {
            /// <summary>
            /// Uses the same numbering as Priority: High 1, Low 2, Normal 3. Ordering by value has
            /// the same High, Low, Normal effect.
            /// </summary>
            High=1,
            Normal=3,
            Low=2,
        }
    }
}
