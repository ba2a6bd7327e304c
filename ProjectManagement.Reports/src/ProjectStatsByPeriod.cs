namespace ProjectManagement.Reports
{
    using Telerik.Reporting;

    /// <summary>
    /// Prices of the activities per start month (procedure GetActivityAmountsByYearAndProject) of a project and
    /// a year, when chosen.
    /// </summary>
    public partial class ProjectStatsByPeriod : Telerik.Reporting.Report
    {
        public ProjectStatsByPeriod()
        {
            ReportParameters.Add(ReportParts.Project(null, true));
            ReportParameters.Add(ReportParts.Number("Year", "Year"));
            DataSource = ReportParts.Source(this, "AmountsDS", "CALL GetActivityAmountsByYearAndProject(@Project, @Year)");
        }
    }
}
