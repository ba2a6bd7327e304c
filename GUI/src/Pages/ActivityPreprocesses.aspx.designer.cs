namespace GUI.Pages
{
    public partial class ActivityPreprocesses
    {
        protected global::GUI.Controls.ActivityNavigation ActivityNavigation;

        protected global::System.Web.UI.WebControls.Literal Literal4;

        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;

        protected global::System.Web.UI.WebControls.HiddenField hdnPreprocessId;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::Telerik.Web.UI.RadAutoCompleteBox radActivityAutocomplete;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator radActivityAutocompleteRequired;

        protected global::System.Web.UI.WebControls.Literal Literal3;

        protected global::System.Web.UI.WebControls.Literal Literal6;

        protected global::Telerik.Web.UI.RadComboBox ddlPreprocess;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlPreprocessRequired;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::System.Web.UI.WebControls.Literal Literal7;

        protected global::Telerik.Web.UI.RadNumericTextBox txtNumberOfDays;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredtxtNumberOfDays;

        protected global::System.Web.UI.WebControls.Literal Literal5;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnNew;

        protected global::Telerik.Web.UI.RadGrid grdPreprocesses;
    }
}
