namespace GUI.Pages
{
    public partial class MilestonePage
    {
        protected global::GUI.Controls.MilestoneNavigation MilestoneNavigation;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.HiddenField hdnId;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected global::System.Web.UI.WebControls.Literal Literal20;
        protected global::System.Web.UI.WebControls.CheckBox chkIsClosed;
        protected global::Telerik.Web.UI.RadDatePicker txtStartDate;
        protected global::Telerik.Web.UI.RadDatePicker txtEndDate;
        protected global::System.Web.UI.WebControls.CompareValidator dateCompareValidator;
        protected global::System.Web.UI.WebControls.Literal Literal38;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Literal Literal58;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radActivityAutocomplete;
        protected global::Telerik.Web.UI.RadPanelBar RadPanelBar1;
        protected global::System.Web.UI.WebControls.Literal Literal25;
        protected global::System.Web.UI.WebControls.DataList chkUsers;
        protected global::System.Web.UI.WebControls.Literal Literal26;
        protected global::System.Web.UI.WebControls.TextBox txtComment;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
    }
}
