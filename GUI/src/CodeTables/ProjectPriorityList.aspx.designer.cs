namespace GUI.CodeTables
{
    public partial class ProjectPriorityList
    {
        protected System.Web.UI.WebControls.Literal Literal3;

        protected GUI.Controls.LanguageBox LanguageBox;

        protected System.Web.UI.WebControls.TextBox txtId;

        protected System.Web.UI.WebControls.Literal ltr1;

        protected System.Web.UI.WebControls.TextBox txtCode;

        protected System.Web.UI.WebControls.RequiredFieldValidator txtCodeRequired;

        protected System.Web.UI.WebControls.Literal Literal1;

        protected System.Web.UI.WebControls.Literal Literal4;

        protected System.Web.UI.WebControls.TextBox txtName;

        protected System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;

        protected System.Web.UI.WebControls.Literal Literal2;

        protected System.Web.UI.WebControls.Button btnSave;

        protected System.Web.UI.WebControls.Button btnNew;

        protected Telerik.Web.UI.RadGrid grdProjectStatuses;

        protected GUI.Controls.CodeTablesNavigation CodeTablesNavigation;
    }
}
