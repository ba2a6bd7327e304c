/*
 * Gives one row per active link between a target user group and an active project. Each row holds
 * the project's price and the sums of its active budget lines and expenses, with the currency
 * taken from the project.
 */
namespace ProjectManagement.Reports
{
    using Repository;
    using Telerik.Reporting;

    /// <summary>
    /// Price, budget and expenses of the projects of each target user group (of the one chosen).
    /// </summary>
    public partial class ProjectFinancesByUsers : Telerik.Reporting.Report
    {
        public ProjectFinancesByUsers()
        {
            // Left empty, the choice is null and the query's "@ProjectUser IS NULL" test keeps
            // every group.
            ReportParameters.Add(ReportParts.Choice("ProjectUser", "Target users", new ReportsRepository().GetProjectUserParam()));
            // A project linked to several groups appears once under each of them, so totals of
            // Price, Budget or Expenses taken over the whole report count it more than once. A sum
            // over no rows is null, not 0.
            DataSource = ReportParts.Source(this, "FinancesByUsersDS",
                @"SELECT pu.Name AS `Target users`, p.Name AS Project, p.ProjectPrice AS Price,
                         (SELECT SUM(b.Value) FROM ProjectBudget b WHERE b.ProjectId = p.Id AND b.DeactivationDate IS NULL) AS Budget,
                         (SELECT SUM(e.Price) FROM Expense e WHERE e.ProjectId = p.Id AND e.DeactivationDate IS NULL) AS Expenses,
                         c.Symbol AS Currency
                  FROM ProjectProjectUser ppu JOIN ProjectUser pu ON pu.Id = ppu.ProjectUserId JOIN Project p ON p.Id = ppu.ProjectId
                  LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  WHERE ppu.DeactivationDate IS NULL AND p.DeactivationDate IS NULL AND (@ProjectUser IS NULL OR ppu.ProjectUserId = @ProjectUser)
                  ORDER BY pu.Name, p.Name, p.Id");
        }
    }
}
