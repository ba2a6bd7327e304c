namespace GUI.Pages
{
    public partial class Notifications
    {
        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
        protected global::System.Web.UI.WebControls.HiddenField hdnUser;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.Button expand;
        protected global::System.Web.UI.WebControls.Button collapse;
        protected global::Telerik.Web.UI.RadGrid grdList;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager2;
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadWindow RadWindow2;
    }
}
