namespace GUI.Pages.Reports
{
    public partial class TestReport
    {
        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;
    }
}
