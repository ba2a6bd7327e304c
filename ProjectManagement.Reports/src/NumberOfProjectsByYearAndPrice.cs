namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Number and total price of the active projects by year of their start (and currency), between the chosen years.
    /// </summary>
    public partial class NumberOfProjectsByYearAndPrice : Telerik.Reporting.Report
    {
        public NumberOfProjectsByYearAndPrice()
        {
            ReportParameters.Add(ReportParts.Number("YearFrom", "From year"));
            ReportParameters.Add(ReportParts.Number("YearTo", "To year"));
            DataSource = ReportParts.Source(this, "ByYearAndPriceDS",
                @"SELECT YEAR(p.StartDate) AS `Year`, COUNT(*) AS `Number of projects`, SUM(p.ProjectPrice) AS `Total price`, c.Symbol AS Currency
                  FROM Project p LEFT JOIN Currency c ON c.Id = p.CurrencyId
                  WHERE p.DeactivationDate IS NULL
                    AND (@YearFrom IS NULL OR YEAR(p.StartDate) >= @YearFrom) AND (@YearTo IS NULL OR YEAR(p.StartDate) <= @YearTo)
                  GROUP BY YEAR(p.StartDate), c.Symbol
                  ORDER BY 1, 4");
        }
    }
}
