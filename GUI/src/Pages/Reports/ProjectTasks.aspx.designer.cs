namespace GUI.Pages.Reports
{
    public partial class ProjectTasks
    {
        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectTask;
    }
}
