namespace GUI.Pages.Dashboard
{
    public partial class Problemss
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageTitle;
        protected global::Telerik.Web.UI.RadGrid grdList_User;
        protected global::Telerik.Web.UI.RadGrid grdList_Project;
    }
}
