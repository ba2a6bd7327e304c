/*
 * Compares, for each active project, its planned resource costs with the costs booked on its
 * activities' resources.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Resource costs per project: planned (amount at unit price) and used on the activities.
    /// </summary>
    public partial class ResourceListReport : Telerik.Reporting.Report
    {
        public ResourceListReport()
        {
            // A null project means all projects.
            ReportParameters.Add(ReportParts.Project(null, true));
            // The inner join on projectresource leaves out projects without planned resources.
            // Planned costs sums amount times unit cost and rounds after summing, for example
            // 2×1.25 + 3×0.5 = 4.00. The subquery is correlated to p.Id, which is a GROUP BY key,
            // so it runs once per project. It counts only active resources on active activities.
            DataSource = ReportParts.Source(this, "ResourceCostsDS",
                @"SELECT p.Name AS Project, ROUND(SUM(pr.PlanedAmount * pr.Cost), 2) AS `Planned costs`,
                         (SELECT SUM(ar.Cost) FROM ActivityResource ar JOIN Activity a ON a.Id = ar.ActivityId
                           WHERE a.ProjectId = p.Id AND ar.DeactivationDate IS NULL AND a.DeactivationDate IS NULL) AS `Resource costs`,
                         c.Symbol AS Currency
                  FROM Project p JOIN projectresource pr ON pr.ProjectId = p.Id LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  WHERE p.DeactivationDate IS NULL AND (@Project IS NULL OR p.Id = @Project)
                  GROUP BY p.Id, p.Name, c.Symbol
                  ORDER BY p.Name, p.Id");
        }
    }
}
