namespace GUI.CodeTables
{
    public partial class ProjectKanbanList
    {
        protected global::GUI.Controls.LanguageBox LanguageBox;
        protected global::System.Web.UI.WebControls.TextBox txtId;
        protected global::System.Web.UI.WebControls.DropDownList ddlProject;
        protected global::System.Web.UI.WebControls.DropDownList ddlColumns;
        protected global::System.Web.UI.WebControls.DropDownList ddlColors;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadGrid grdProjectKanbanSettings;
    }
}
