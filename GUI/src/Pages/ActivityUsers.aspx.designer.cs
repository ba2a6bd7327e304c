namespace GUI.Pages
{
    public partial class ActivityUsers
    {
        protected global::GUI.Controls.ActivityNavigation ActivityNavigation;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radAddUserAutocomplete;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnAddUser;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator radAddUserAutocompleteRequired;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::Telerik.Web.UI.RadGrid grdProjectUsers;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal8;
    }
}
