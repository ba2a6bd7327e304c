namespace GUI.CodeTables
{
    public partial class ProjectResourceList
    {
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::GUI.Controls.LanguageBox LanguageBox;
        protected global::System.Web.UI.WebControls.TextBox txtId;
        protected global::System.Web.UI.WebControls.Literal ltr1;
        protected global::System.Web.UI.WebControls.TextBox txtResource;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtResourceRequired;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Telerik.Web.UI.RadComboBox ddlResourceType;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlResourceTypeRequired;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.TextBox txtResourceDescription;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadGrid grdProjectResources;
        protected global::GUI.Controls.CodeTablesNavigation CodeTablesNavigation;
    }
}
