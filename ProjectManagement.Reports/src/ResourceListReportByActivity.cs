/*
 * Lists the active resources booked on the active activities of active projects.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Resources of a project's activities (or of all projects): activity, resource, amount, unit price and costs.
    /// </summary>
    public partial class ResourceListReportByActivity : Telerik.Reporting.Report
    {
        /// <summary>
        /// The project is a nullable choice, where null means all projects.
        /// </summary>
        public ResourceListReportByActivity()
        {
            ReportParameters.Add(ReportParts.Project(null, true));
            InitializeComponent();
        }

        public ResourceListReportByActivity(long projectId, bool visible)
        {
            ReportParameters.Add(ReportParts.Project(projectId, visible));
            InitializeComponent();
        }

        /// <summary>
        /// The unit is the activity resource's own unit, or else the planned resource's. The
        /// currency is the activity's own, or else the project's.
        /// </summary>
        private void InitializeComponent()
        {
            DataSource = ReportParts.Source(this, "ResourcesByActivityDS",
                @"SELECT p.Name AS Project, a.Name AS Activity, r.ResourceName AS Resource, rt.Name AS `Resource type`,
                         ar.ResourceDescription AS Description, ar.Amount, mu.Name AS Unit, ar.UnitPrice AS `Unit price`, ar.Cost AS Costs,
                         c.Symbol AS Currency
                  FROM ActivityResource ar JOIN Activity a ON a.Id = ar.ActivityId JOIN Project p ON p.Id = a.ProjectId
                  JOIN projectresource pr ON pr.Id = ar.ProjectResourceId JOIN Resource r ON r.Id = pr.ResourceId
                  JOIN ResourceType rt ON rt.Id = pr.ResourceTypeId
                  LEFT JOIN ResourceMesurmentUnit mu ON mu.Id = IFNULL(ar.ValueResource, pr.ValueProjectResource)
                  LEFT JOIN Currency c ON c.Id = IFNULL(a.CurrencyId, p.CurrencyId)
                  WHERE ar.DeactivationDate IS NULL AND a.DeactivationDate IS NULL AND p.DeactivationDate IS NULL
                    AND (@Project IS NULL OR a.ProjectId = @Project)
                  ORDER BY p.Name, p.Id, a.StartDate, a.Id, r.ResourceName, ar.Id");
        }
    }
}
