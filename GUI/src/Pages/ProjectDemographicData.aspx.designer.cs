namespace GUI.Pages
{
    public partial class ProjectDemographicDataPage
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.HiddenField txtProjectDemographicDataId;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::Telerik.Web.UI.RadNumericTextBox txtNumberOfUsers;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtNumberOfUsersRequired;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.DropDownList ddlProjectUser;
        protected global::System.Web.UI.WebControls.LinkButton btnAddUser;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlProjectUserRequired;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.CheckBox chkGenderPresence;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::Telerik.Web.UI.RadNumericTextBox txtMen;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::Telerik.Web.UI.RadNumericTextBox txtWomen;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::Telerik.Web.UI.RadNumericTextBox txtChildren;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::Telerik.Web.UI.RadNumericTextBox txtUnknown;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadGrid grdProjectDemographicData;
    }
}
