/*
 * Lists the active expenses of one given project, ordered by date and then id. The currency comes
 * from the project, and the planned flag is shown as the localized yes and no words.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Expenses of one project: name, type, activity, date, quantity, unit price, price and whether planned.
    /// </summary>
    public partial class ProjectExpenses : Telerik.Reporting.Report
    {
        /// <summary>
        /// The project id is always fixed here, so the parameter allows no null; visible only
        /// decides whether the viewer shows it.
        /// </summary>
        public ProjectExpenses(long projectId, bool visible)
        {
            ReportParameters.Add(ReportParts.Project(projectId, visible));
            // Must run before Source, because Source binds only parameters already added whose
            // @Name appears in the SQL. Otherwise @Yes and @No would stay unbound.
            ReportParts.AddYesNo(this);
            DataSource = ReportParts.Source(this, "ExpensesDS",
                @"SELECT e.Name AS Expense, et.Name AS `Type`, a.Name AS Activity, e.ExpenseDate AS `Date`, e.Quantity,
                         e.UnitOfMeasure AS Unit, e.PriceByUnitOfMeasure AS `Unit price`, e.TaxPercentage AS `Tax %`, e.Price,
                         c.Symbol AS Currency, IF(e.IsPlanned, @Yes, @No) AS Planned
                  FROM Expense e JOIN Project p ON p.Id = e.ProjectId LEFT JOIN ExpenseType et ON et.Id = e.ExpenseTypeId
                  LEFT JOIN Activity a ON a.Id = e.ActivityId LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  WHERE e.DeactivationDate IS NULL AND e.ProjectId = @Project
                  ORDER BY e.ExpenseDate, e.Id");
        }
    }
}
