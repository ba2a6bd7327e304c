namespace GUI.Pages
{
    public partial class ProjectTask
    {
        protected global::GUI.Controls.TaskNavigation TaskNavigation;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.HiddenField txtTaskId;
        protected global::System.Web.UI.WebControls.HiddenField hdnProjectId;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal35;
        protected global::Telerik.Web.UI.RadDatePicker dtpTaskDate;
        protected global::System.Web.UI.WebControls.Literal Literal21;
        protected global::Telerik.Web.UI.RadDatePicker dtpResolveUntil;
        protected global::System.Web.UI.WebControls.CompareValidator dateCompareValidator;
        protected global::System.Web.UI.WebControls.Literal Literal20;
        protected global::System.Web.UI.WebControls.CheckBox chkIsClosed;
        protected global::System.Web.UI.WebControls.Literal Literal55;
        protected global::Telerik.Web.UI.RadDatePicker dtpDateSolved;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.Literal Literal36;
        protected global::Telerik.Web.UI.RadComboBox ddlPriority;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::Telerik.Web.UI.RadAutoCompleteBox radActivityAutocomplete;
        protected global::System.Web.UI.WebControls.Literal Literal38;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.TextBox txtSolveDescription;
        protected global::Telerik.Web.UI.RadPanelBar RadPanelBar1;
        protected global::System.Web.UI.WebControls.Literal Literal25;
        protected global::System.Web.UI.WebControls.DataList chkUsers;
        protected global::System.Web.UI.WebControls.Literal Literal26;
        protected global::System.Web.UI.WebControls.TextBox txtComment;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
    }
}
