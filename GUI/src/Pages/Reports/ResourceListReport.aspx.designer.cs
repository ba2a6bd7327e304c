namespace GUI.Pages.Reports
{
    public partial class ResourceReportList
    {
        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewResourceListReport;
    }
}
