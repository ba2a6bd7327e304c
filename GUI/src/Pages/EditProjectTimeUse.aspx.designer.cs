namespace GUI.Pages
{
    public partial class ProjectTimeUse
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnBack;
        protected global::System.Web.UI.WebControls.Literal Literal17;
        protected global::System.Web.UI.WebControls.Literal Literal38;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
        protected global::System.Web.UI.WebControls.DropDownList ddlUser;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlUserRequired;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radActivityAutocomplete;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator radActivityAutocompleteRequired;
        protected global::System.Web.UI.WebControls.Literal Literal12;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.CheckBox chkPayable;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Telerik.Web.UI.RadNumericTextBox txtHours;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtHoursRequired;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::Telerik.Web.UI.RadNumericTextBox txtMinutes;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtMinutesRequired;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::Telerik.Web.UI.RadNumericTextBox txtAmount;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtAmountRequired;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.Literal Literal35;
        protected global::System.Web.UI.WebControls.HiddenField txtTimeUseId;
        protected global::Telerik.Web.UI.RadDatePicker dtpTimeUseDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator dtpTimeUseDateRequired;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.Literal Literal16;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Literal Literal28;
        protected global::Telerik.Web.UI.RadTextBox txtUpdatedBy;
        protected global::System.Web.UI.WebControls.Literal Literal30;
        protected global::Telerik.Web.UI.RadTextBox txtDateUpdated;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
    }
}
