/*
 * Adds two year parameters and sets the DataSource from a SQL query that reads them.
 */
namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Number of active projects by year and month of their start, between the chosen years.
    /// </summary>
    public partial class NumberOfProjectsByDate : Telerik.Reporting.Report
    {
        public NumberOfProjectsByDate()
        {
            // These parameter names match @YearFrom and @YearTo in the query below.
            ReportParameters.Add(ReportParts.Number("YearFrom", "From year"));
            ReportParameters.Add(ReportParts.Number("YearTo", "To year"));
            // A null @YearFrom or @YearTo drops that bound. Projects without a StartDate are
            // excluded, and months with no project give no row.
            DataSource = ReportParts.Source(this, "ByDateDS",
                @"SELECT YEAR(p.StartDate) AS `Year`, MONTH(p.StartDate) AS `Month`, COUNT(*) AS `Number of projects`
                  FROM Project p
                  WHERE p.DeactivationDate IS NULL AND p.StartDate IS NOT NULL
                    AND (@YearFrom IS NULL OR YEAR(p.StartDate) >= @YearFrom) AND (@YearTo IS NULL OR YEAR(p.StartDate) <= @YearTo)
                  GROUP BY YEAR(p.StartDate), MONTH(p.StartDate)
                  ORDER BY 1, 2");
        }
    }
}
