namespace GUI.Pages
{
    public partial class ProjectResources
    {
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
        protected global::System.Web.UI.WebControls.HiddenField hdnTipResursa;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectResourceId;
        protected global::System.Web.UI.WebControls.HiddenField hdnId;
        protected global::System.Web.UI.WebControls.HiddenField hdnSavePitanje;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radResourceAutocomplete;
        protected global::System.Web.UI.WebControls.LinkButton btnAddResource;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator radResourceAutocompleteRequired;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal28;
        protected global::Telerik.Web.UI.RadTextBox txtResourceType;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::Telerik.Web.UI.RadComboBox ddlValueList;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.Literal Literal27;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblCost;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::Telerik.Web.UI.RadNumericTextBox txtCosts;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::Telerik.Web.UI.RadNumericTextBox txtPlanedAmount;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnExcel;
        protected global::Telerik.Web.UI.RadGrid grdProjectResources;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
    }
}
