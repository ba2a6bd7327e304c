namespace GUI.Pages
{
    public partial class ActivityUpdates
    {
        protected global::GUI.Controls.ActivityNavigation ActivityNavigation;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::Telerik.Web.UI.RadEditor txtUpdateRich;
        protected global::Telerik.Web.UI.RadAsyncUpload radAsyncUpload;
        protected global::Telerik.Web.UI.RadPanelBar RadPanelBar1;
        protected global::System.Web.UI.WebControls.Literal Literal25;
        protected global::System.Web.UI.WebControls.DataList chkUsers;
        protected global::System.Web.UI.WebControls.Literal Literal26;
        protected global::System.Web.UI.WebControls.TextBox txtComment;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::System.Web.UI.WebControls.Repeater rptUpdates;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal8;
    }
}
