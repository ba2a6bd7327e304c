namespace GUI.Pages.Reports
{
    public partial class ProjectsOverview
    {
        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;
    }
}
