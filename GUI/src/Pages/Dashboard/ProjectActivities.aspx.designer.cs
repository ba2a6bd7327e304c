namespace GUI.Pages.Dashboard
{
    public partial class ProjectActivities
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageTitle;
        protected global::Telerik.Web.UI.RadGrid grdList;
    }
}
