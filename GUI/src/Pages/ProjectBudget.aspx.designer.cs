namespace GUI.Pages
{
    public partial class ProjectBudget
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal12;
        protected global::System.Web.UI.WebControls.RadioButtonList showHideAlternative;
        protected global::System.Web.UI.WebControls.ListItem rbshowAlternative;
        protected global::System.Web.UI.WebControls.ListItem rbhideAlternative;
        protected global::System.Web.UI.WebControls.HiddenField txtProjectBudgetId;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.DropDownList ddlOrgUnit;
        protected global::System.Web.UI.WebControls.LinkButton btnAddOrganization;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlOrgUnitRequired;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::Telerik.Web.UI.RadNumericTextBox txtValue;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtValueRequired;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.DropDownList ddlCurrency;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlCurrencyRequired;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ibudgetCalculatedAmountTooltip;
        protected global::Telerik.Web.UI.RadNumericTextBox txtComputedValue;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtComputedValueRequired;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::System.Web.UI.WebControls.DropDownList ddlComputedCurrency;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlComputedCurrencyRequired;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadGrid grdProjectBudget;
    }
}
