/*
 * Feeds a chart from the stored procedure GetProjectResourcesChart. The constructor declares a
 * hidden language parameter and four optional filters, then binds them into the CALL.
 */
namespace ProjectManagement.Reports
{
    using System.Web;
    using Repository;
    using Telerik.Reporting;

    /// <summary>
    /// Planned resources per project and resource type (procedure GetProjectResourcesChart), filtered by category,
    /// status and start years.
    /// </summary>
    public partial class ProjectsResources : Telerik.Reporting.Report
    {
        public ProjectsResources()
        {
            ReportsRepository repo = new ReportsRepository();
            // Reads the language from the current web session, so it needs HttpContext.Current and
            // a "lang" session entry. If either is null, ToString throws and the report is not
            // built.
            ReportParameters.Add(ReportParts.Hidden("Language", HttpContext.Current.Session["lang"].ToString()));
            ReportParameters.Add(ReportParts.Choice("Category", "Category", repo.GetProjectCategoryParam()));
            ReportParameters.Add(ReportParts.Choice("Status", "Status", repo.GetProjectStatusParam()));
            ReportParameters.Add(ReportParts.Number("YearFrom", "From year"));
            ReportParameters.Add(ReportParts.Number("YearTo", "To year"));
            // The argument order differs from the order the parameters were added: Status comes
            // fourth and Language last, matching the procedure.
            DataSource = ReportParts.Source(this, "ResourcesDS", "CALL GetProjectResourcesChart(@Category, @YearFrom, @YearTo, @Status, @Language)");
        }
    }
}
