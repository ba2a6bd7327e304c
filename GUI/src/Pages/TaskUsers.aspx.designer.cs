namespace GUI.Pages
{
    public partial class TaskUsers
    {
        protected global::GUI.Controls.TaskNavigation TaskNavigation;

        protected global::System.Web.UI.WebControls.Literal Literal3;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::System.Web.UI.WebControls.Literal Literal41;

        protected global::Telerik.Web.UI.RadAutoCompleteBox radAddUserAutocomplete;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator radAddUserAutocompleteRequired;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::System.Web.UI.HtmlControls.HtmlButton btnAddUser;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::Telerik.Web.UI.RadGrid grdTaskUsers;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
    }
}
