namespace GUI.Pages
{
    public partial class ExpensePage
    {
        protected global::System.Web.UI.WebControls.HiddenField txtExpenseId;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectCurrency;
        protected global::System.Web.UI.WebControls.HiddenField hdnIsAlternative;
        protected global::System.Web.UI.WebControls.HiddenField hdnPrice;
        protected global::System.Web.UI.WebControls.HiddenField hdnPriceWithoutTax;
        protected global::System.Web.UI.WebControls.HiddenField hdnPriceByUnitOfMeasureAlternative;
        protected global::System.Web.UI.WebControls.HiddenField hdntaxAlternative;
        protected global::System.Web.UI.WebControls.HiddenField hdnpriceWithoutTaxAlternative;
        protected global::System.Web.UI.WebControls.HiddenField hdnpriceAlternative;
        protected global::System.Web.UI.WebControls.RadioButtonList showHideAlternative;
        protected global::System.Web.UI.WebControls.ListItem rbshowAlternative;
        protected global::System.Web.UI.WebControls.ListItem rbhideAlternative;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip1;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::Telerik.Web.UI.RadComboBox ddlExpenseType;
        protected global::Telerik.Web.UI.RadComboBox ddlActivity;
        protected global::Telerik.Web.UI.RadDatePicker dtpExpenseDate;
        protected global::System.Web.UI.WebControls.CheckBox chkIsPlanned;
        protected global::System.Web.UI.WebControls.TextBox txtUnitOfMeasure;
        protected global::Telerik.Web.UI.RadNumericTextBox txtQuantity;
        protected global::Telerik.Web.UI.RadNumericTextBox txtPriceByUnitOfMeasure;
        protected global::Telerik.Web.UI.RadNumericTextBox txtPriceWithoutTax;
        protected global::Telerik.Web.UI.RadNumericTextBox txtTax;
        protected global::Telerik.Web.UI.RadNumericTextBox txtPrice;
        protected global::Telerik.Web.UI.RadComboBox ddlCurrency;
        protected global::Telerik.Web.UI.RadNumericTextBox txtPriceByUnitOfMeasureAlternative;
        protected global::Telerik.Web.UI.RadNumericTextBox txtPriceWithoutTaxAlternative;
        protected global::Telerik.Web.UI.RadNumericTextBox txtTaxAlternative;
        protected global::Telerik.Web.UI.RadNumericTextBox txtPriceAlternative;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::Telerik.Web.UI.RadTextBox txtUpdatedBy;
        protected global::Telerik.Web.UI.RadTextBox txtDateUpdated;
        protected global::System.Web.UI.WebControls.DataList chkUsers;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
