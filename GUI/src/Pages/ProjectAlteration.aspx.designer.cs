namespace GUI.Pages
{
    public partial class ProjectAlteration
    {
        protected global::GUI.Controls.AlterationNavigation AlterationNavigation;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnBack;
        protected global::System.Web.UI.WebControls.Literal Literal17;
        protected global::System.Web.UI.WebControls.HiddenField txtAlterationId;
        protected global::System.Web.UI.WebControls.HiddenField hdnFieldState;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.TextBox txtInformee;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.CheckBox chkIsClosed;
        protected global::System.Web.UI.WebControls.Literal Literal12;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::Telerik.Web.UI.RadDatePicker dtpInformationDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatordtpInformationDate;
        protected global::System.Web.UI.WebControls.Literal Literal14;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::Telerik.Web.UI.RadDatePicker dtpResolveUntil;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatordtpResolveUntil;
        protected global::System.Web.UI.WebControls.Literal Literal15;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::Telerik.Web.UI.RadDatePicker dtpDateSolved;
        protected global::System.Web.UI.WebControls.CompareValidator dateCompareValidator;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.DropDownList ddlInfluence;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Literal Literal18;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.DropDownList ddlPriority;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorddlPriority;
        protected global::System.Web.UI.WebControls.Literal Literal16;
        protected global::System.Web.UI.WebControls.Literal Literal13;
        protected global::System.Web.UI.WebControls.TextBox txtSolveDescription;
        protected global::System.Web.UI.WebControls.Literal Literal28;
        protected global::Telerik.Web.UI.RadTextBox txtUpdatedBy;
        protected global::System.Web.UI.WebControls.Literal Literal30;
        protected global::Telerik.Web.UI.RadTextBox txtDateUpdated;
        protected global::Telerik.Web.UI.RadPanelBar RadPanelBar1;
        protected global::System.Web.UI.WebControls.Literal Literal25;
        protected global::System.Web.UI.WebControls.DataList chkUsers;
        protected global::System.Web.UI.WebControls.Literal Literal26;
        protected global::System.Web.UI.WebControls.TextBox txtComment;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal8;
    }
}
