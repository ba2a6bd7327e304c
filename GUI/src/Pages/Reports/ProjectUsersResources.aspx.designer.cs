namespace GUI.Pages.Reports
{
    public partial class ProjectUsersResources
    {
        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectResources;
    }
}
