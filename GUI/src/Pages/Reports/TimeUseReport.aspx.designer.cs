namespace GUI.Pages.Reports
{
    public partial class TimeUseReport
    {
        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;
    }
}
