namespace ProjectManagement.Reports
{
    /// <summary>
    /// The test report of TestReport.aspx: nothing in it.
    /// </summary>
    public partial class Report1 : Telerik.Reporting.Report
    {
    }
}
