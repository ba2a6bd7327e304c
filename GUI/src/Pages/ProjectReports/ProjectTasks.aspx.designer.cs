namespace GUI.Pages.ProjectReports
{
    public partial class ProjectTasks
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;

        protected global::System.Web.UI.WebControls.Literal Literal4;

        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectTask;
    }
}
