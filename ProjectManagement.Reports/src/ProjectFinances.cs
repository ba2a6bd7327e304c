/*
 * Shows budget and expenses computed entirely by the stored procedure GetFinanceReview. The
 * constructor only declares five optional filters and passes them to the procedure.
 */
namespace ProjectManagement.Reports
{
    using Repository;
    using Telerik.Reporting;

    /// <summary>
    /// Budget and expenses per project (procedure GetFinanceReview), filtered by organisation unit, category,
    /// project and start years.
    /// </summary>
    public partial class ProjectFinances : Telerik.Reporting.Report
    {
        public ProjectFinances()
        {
            // One repository instance supplies both the organisation-unit list and the category
            // list for the choice parameters.
            ReportsRepository repo = new ReportsRepository();
            ReportParameters.Add(ReportParts.Choice("OrganizationUnit", "Organization unit", repo.GetOrganizationUnitParam()));
            ReportParameters.Add(ReportParts.Choice("Category", "Category", repo.GetProjectCategoryParam()));
            ReportParameters.Add(ReportParts.Project(null, true));
            ReportParameters.Add(ReportParts.Number("YearFrom", "From year"));
            ReportParameters.Add(ReportParts.Number("YearTo", "To year"));
            // The arguments are positional, so their order must match the procedure's signature,
            // not the order in which the parameters were added. A blank filter arrives as null,
            // and the procedure decides what null means.
            DataSource = ReportParts.Source(this, "FinancesDS", "CALL GetFinanceReview(@OrganizationUnit, @Category, @Project, @YearFrom, @YearTo)");
        }
    }
}
