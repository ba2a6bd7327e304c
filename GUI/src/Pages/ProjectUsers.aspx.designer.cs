namespace GUI.Pages
{
    public partial class ProjectUsers
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;

        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;

        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::System.Web.UI.WebControls.Literal Literal39;

        protected global::System.Web.UI.WebControls.Literal Literal4;

        protected global::System.Web.UI.WebControls.HiddenField hdnId;

        protected global::Telerik.Web.UI.RadAutoCompleteBox radAddUserAutocomplete;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator radAddUserAutocompleteRequired;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::System.Web.UI.WebControls.Literal Literal5;

        protected global::Telerik.Web.UI.RadComboBox ddlRole;

        protected global::System.Web.UI.HtmlControls.HtmlButton btnAddUser;

        protected global::System.Web.UI.WebControls.Literal Literal3;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlRoleRequired;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::Telerik.Web.UI.RadGrid grdProjectUsers;

        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;

        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
    }
}
