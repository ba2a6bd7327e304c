/*
 * Lists active time-use entries per project with the localized payable flag.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Time use of a project (or of all projects): user, activity, date, hours, minutes, amount, payable.
    /// </summary>
    public partial class ProjectTimeUse_new : Telerik.Reporting.Report
    {
        /// <summary>
        /// Offers the project as a nullable choice, where null means all projects.
        /// </summary>
        public ProjectTimeUse_new()
        {
            ReportParameters.Add(ReportParts.Project(null, true));
            InitializeComponent();
        }

        /// <summary>
        /// Fixes the project to projectId.
        /// </summary>
        public ProjectTimeUse_new(long projectId, bool visible)
        {
            ReportParameters.Add(ReportParts.Project(projectId, visible));
            InitializeComponent();
        }

        /// <summary>
        /// The inner join on User drops entries without a matching user. A missing activity only
        /// leaves Activity null.
        /// </summary>
        private void InitializeComponent()
        {
            ReportParts.AddYesNo(this);
            DataSource = ReportParts.Source(this, "TimeUseDS",
                @"SELECT p.Name AS Project, u.Name AS `User`, a.Name AS Activity, tu.TimeUseDate AS `Date`, tu.Hours, tu.Minutes,
                         tu.Amount, IF(tu.Payable, @Yes, @No) AS Payable, tu.Description
                  FROM TimeUse tu JOIN Project p ON p.Id = tu.ProjectId JOIN `User` u ON u.Id = tu.UserId
                  LEFT JOIN Activity a ON a.Id = tu.ActivityId
                  WHERE tu.DeactivationDate IS NULL AND p.DeactivationDate IS NULL AND (@Project IS NULL OR tu.ProjectId = @Project)
                  ORDER BY p.Name, p.Id, tu.TimeUseDate, tu.Id");
        }
    }
}
