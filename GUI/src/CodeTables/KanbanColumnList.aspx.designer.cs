namespace GUI.CodeTables
{
    public partial class KanbanColumnList
    {
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::GUI.Controls.LanguageBox LanguageBox;
        protected global::System.Web.UI.WebControls.TextBox txtId;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal15;
        protected global::System.Web.UI.WebControls.DropDownList ddlColors;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadGrid grdKanbanColumns;
        protected global::GUI.Controls.CodeTablesNavigation CodeTablesNavigation;
    }
}
