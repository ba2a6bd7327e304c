/*
 * Lists every active project that passes the optional category and status filters. Lookups use
 * LEFT JOIN, so a project without a category, status, manager or currency still appears, with
 * nulls in those columns. The team and each cost column come from their own correlated subquery
 * per project row, so adding joins to the outer FROM would not multiply them.
 */
namespace ProjectManagement.Reports
{
    using Repository;
    using Telerik.Reporting;

    /// <summary>
    /// The active projects (of a category and status, when chosen): number, category, status, dates, manager,
    /// team, price, budget, and the costs of time use, expenses and resources.
    /// </summary>
    public partial class ProjectOverview_new : Telerik.Reporting.Report
    {
        public ProjectOverview_new()
        {
            // One repository feeds both lookup lists. A null choice in either means no filter on
            // that column.
            ReportsRepository repo = new ReportsRepository();
            ReportParameters.Add(ReportParts.Choice("Category", "Category", repo.GetProjectCategoryParam()));
            ReportParameters.Add(ReportParts.Choice("Status", "Status", repo.GetProjectStatusParam()));
            // Resource costs count only activity resources whose activity is also active. Team
            // reads UserProject without a deactivation test. Each SUM is null when the project has
            // no matching rows. Ordering by name and then Id keeps projects with the same name in
            // a stable order.
            DataSource = ReportParts.Source(this, "ProjectsDS",
                @"SELECT p.Name AS Project, p.ProjectNumber AS `Number`, pc.Name AS Category, ps.Name AS Status, p.StartDate AS `Start`,
                         p.EndDate AS `End`, m.Name AS Manager,
                         (SELECT GROUP_CONCAT(u.Name ORDER BY u.Name SEPARATOR ', ') FROM UserProject up JOIN `User` u ON u.Id = up.UserId
                           WHERE up.ProjectId = p.Id) AS Team,
                         p.ProjectPrice AS Price,
                         (SELECT SUM(b.Value) FROM ProjectBudget b WHERE b.ProjectId = p.Id AND b.DeactivationDate IS NULL) AS Budget,
                         (SELECT SUM(t.Amount) FROM TimeUse t WHERE t.ProjectId = p.Id AND t.DeactivationDate IS NULL) AS `Time costs`,
                         (SELECT SUM(e.Price) FROM Expense e WHERE e.ProjectId = p.Id AND e.DeactivationDate IS NULL) AS Expenses,
                         (SELECT SUM(ar.Cost) FROM ActivityResource ar JOIN Activity a ON a.Id = ar.ActivityId
                           WHERE a.ProjectId = p.Id AND ar.DeactivationDate IS NULL AND a.DeactivationDate IS NULL) AS `Resource costs`,
                         c.Symbol AS Currency
                  FROM Project p LEFT JOIN ProjectCategory pc ON pc.Id = p.ProjectCategoryId LEFT JOIN ProjectStatus ps ON ps.Id = p.ProjectStatusId
                  LEFT JOIN `User` m ON m.Id = p.ManagerId LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  WHERE p.DeactivationDate IS NULL AND (@Category IS NULL OR p.ProjectCategoryId = @Category)
                    AND (@Status IS NULL OR p.ProjectStatusId = @Status)
                  ORDER BY p.Name, p.Id");
        }
    }
}
