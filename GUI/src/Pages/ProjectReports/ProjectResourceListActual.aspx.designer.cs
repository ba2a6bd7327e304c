namespace GUI.Pages.ProjectReports
{
    public partial class ProjectResourceListActual
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;

        protected global::System.Web.UI.WebControls.Literal Literal4;

        protected global::Telerik.ReportViewer.WebForms.ReportViewer rptViewProjectsOverview;
    }
}
