namespace GUI.Pages.Dashboard
{
    public partial class ProjectProjects
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageTitle;
        protected global::Telerik.Web.UI.RadGrid grdProjectList;
    }
}
