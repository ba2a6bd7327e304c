namespace GUI.Pages
{
    public partial class ExpenseActivities
    {
        protected global::GUI.Controls.ExpenseNavigation ExpenseNavigation;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radAddActivityAutocomplete;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator radAddActivityAutocompleteRequired;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnAddActivity;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Telerik.Web.UI.RadGrid grdExpenseActivities;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock2;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
    }
}
