namespace GUI.Pages.Reports
{
    public partial class ProjectsResources
    {
        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectResources;
    }
}
