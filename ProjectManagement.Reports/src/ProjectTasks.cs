/*
 * Lists active tasks with their users and localized closed flags.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Tasks of a project (or of all projects): task, activity, assigned users, closed, date and solve date.
    /// </summary>
    public partial class ProjectTasks : Telerik.Reporting.Report
    {
        /// <summary>
        /// Offers the project as a nullable choice, where null means all projects.
        /// </summary>
        public ProjectTasks()
        {
            ReportParameters.Add(ReportParts.Project(null, true));
            InitializeComponent();
        }

        /// <summary>
        /// Fixes the project to projectId.
        /// </summary>
        public ProjectTasks(long projectId, bool visible)
        {
            ReportParameters.Add(ReportParts.Project(projectId, visible));
            InitializeComponent();
        }

        /// <summary>
        /// Runs after the Project parameter exists, because Source binds only parameters already
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            ReportParts.AddYesNo(this);
            DataSource = ReportParts.Source(this, "TasksDS",
                @"SELECT p.Name AS Project, t.Name AS Task, a.Name AS Activity,
                         (SELECT GROUP_CONCAT(u.Name ORDER BY u.Name SEPARATOR ', ') FROM TaskUser tu JOIN `User` u ON u.Id = tu.UserId
                           WHERE tu.TaskId = t.Id AND tu.DeactivationDate IS NULL) AS Users,
                         IF(t.IsClosed, @Yes, @No) AS Closed, t.TaskDate AS `Date`, t.SolveDate AS Solved
                  FROM Task t JOIN Project p ON p.Id = t.ProjectId LEFT JOIN Activity a ON a.Id = t.ActivityId
                  WHERE t.DeactivationDate IS NULL AND p.DeactivationDate IS NULL AND (@Project IS NULL OR t.ProjectId = @Project)
                  ORDER BY p.Name, p.Id, t.TaskDate, t.Id");
        }
    }
}
