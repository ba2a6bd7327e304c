/*
 * Lists each planned resource of active projects next to what its activity resources actually
 * used.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Resources of a project (or of all projects), planned against used on the activities: planned amount and
    /// costs at the unit price, the amount and costs the activities' resources hold.
    /// </summary>
    public partial class ResourceListReportActual : Telerik.Reporting.Report
    {
        /// <summary>
        /// The project is a nullable choice, where null means all projects.
        /// </summary>
        public ResourceListReportActual()
        {
            ReportParameters.Add(ReportParts.Project(null, true));
            InitializeComponent();
        }

        public ResourceListReportActual(long projectId, bool visible)
        {
            ReportParameters.Add(ReportParts.Project(projectId, visible));
            InitializeComponent();
        }

        /// <summary>
        /// No. restarts at 1 in each project, in the same order as the final ORDER BY. Amount and
        /// Actual costs sum the active activity resources linked to that planned resource and are
        /// null when there are none.
        /// </summary>
        private void InitializeComponent()
        {
            DataSource = ReportParts.Source(this, "ResourcesDS",
                @"SELECT p.Name AS Project, ROW_NUMBER() OVER (PARTITION BY p.Id ORDER BY r.ResourceName, pr.Id) AS `No.`,
                         r.ResourceName AS Resource, rt.Name AS `Resource type`, mu.Name AS Unit, pr.Cost AS `Unit price`,
                         pr.PlanedAmount AS `Planned amount`, ROUND(pr.PlanedAmount * pr.Cost, 2) AS `Planned costs`,
                         (SELECT SUM(ar.Amount) FROM ActivityResource ar WHERE ar.ProjectResourceId = pr.Id AND ar.DeactivationDate IS NULL) AS Amount,
                         (SELECT SUM(ar.Cost) FROM ActivityResource ar WHERE ar.ProjectResourceId = pr.Id AND ar.DeactivationDate IS NULL) AS `Actual costs`,
                         c.Symbol AS Currency
                  FROM projectresource pr JOIN Project p ON p.Id = pr.ProjectId JOIN Resource r ON r.Id = pr.ResourceId
                  JOIN ResourceType rt ON rt.Id = pr.ResourceTypeId LEFT JOIN ResourceMesurmentUnit mu ON mu.Id = pr.ValueProjectResource
                  LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  WHERE p.DeactivationDate IS NULL AND (@Project IS NULL OR pr.ProjectId = @Project)
                  ORDER BY p.Name, p.Id, r.ResourceName, pr.Id");
        }
    }
}
