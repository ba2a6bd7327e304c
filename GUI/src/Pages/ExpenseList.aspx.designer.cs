namespace GUI.Pages
{
	public partial class ExpenseList
	{
		protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
		protected global::System.Web.UI.WebControls.HiddenField hdnId;
		protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
		protected global::System.Web.UI.WebControls.HiddenField hdnIsPlanned;
		protected global::System.Web.UI.WebControls.HiddenField hdnIsAlternative;
		protected global::System.Web.UI.WebControls.HiddenField hdnAddAlternative;
		protected global::System.Web.UI.WebControls.HiddenField hdnName;
		protected global::System.Web.UI.WebControls.HiddenField hdnPriceByUnitOfMeasure;
		protected global::System.Web.UI.WebControls.HiddenField hdnTax;
		protected global::System.Web.UI.WebControls.HiddenField hdnExpenseDate;
		protected global::System.Web.UI.WebControls.HiddenField hdnCurrency;
		protected global::System.Web.UI.WebControls.HiddenField hdnProjectCurrency;
		protected global::System.Web.UI.WebControls.HiddenField hdnActivity;
		protected global::System.Web.UI.WebControls.HiddenField hdnPrice;
		protected global::System.Web.UI.WebControls.HiddenField hdnQuantity;
		protected global::System.Web.UI.WebControls.HiddenField hdnPriceWithoutTax;
		protected global::System.Web.UI.WebControls.HiddenField hdnUnitOfMeasure;
		protected global::System.Web.UI.WebControls.HiddenField hdnExpenseType;
		protected global::System.Web.UI.WebControls.HiddenField hdnDescription;
		protected global::System.Web.UI.WebControls.HiddenField hdnPriceByUnitOfMeasureAlternative;
		protected global::System.Web.UI.WebControls.HiddenField hdnTaxAlternative;
		protected global::System.Web.UI.WebControls.HiddenField hdnPriceAlternative;
		protected global::System.Web.UI.WebControls.HiddenField hdnPriceWithoutTaxAlternative;
		protected global::System.Web.UI.WebControls.HiddenField hdnSelectedUsers;
		protected global::System.Web.UI.WebControls.HiddenField hdnUserMessage;
		protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
		protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
		protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
		protected global::System.Web.UI.WebControls.Literal Literal29;
		protected global::System.Web.UI.WebControls.Literal Literal4;
		protected global::System.Web.UI.WebControls.RadioButtonList showHideAlternative;
		protected global::System.Web.UI.WebControls.ListItem rbshowAlternative;
		protected global::System.Web.UI.WebControls.ListItem rbhideAlternative;
		protected global::System.Web.UI.WebControls.Button btnNew;
		protected global::System.Web.UI.WebControls.Button btnChangeView;
		protected global::System.Web.UI.WebControls.Button btnPdf;
		protected global::System.Web.UI.WebControls.Button btnExcel;
		protected global::System.Web.UI.WebControls.Button btnWord;
		protected global::System.Web.UI.WebControls.CheckBox chkShowAllData;
		protected global::System.Web.UI.WebControls.Label lblAlternative;
		protected global::Telerik.Web.UI.RadGrid grdExpenseList;
		protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
		protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
		protected global::System.Web.UI.WebControls.Literal Literal27;
		protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
	}
}
