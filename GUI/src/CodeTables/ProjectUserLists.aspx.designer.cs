namespace GUI.CodeTables
{
	public partial class ProjectUserLists
	{
		protected global::System.Web.UI.WebControls.Literal Literal3;
		protected global::GUI.Controls.LanguageBox LanguageBox;
		protected global::System.Web.UI.WebControls.TextBox txtId;
		protected global::System.Web.UI.WebControls.Literal ltr1;
		protected global::System.Web.UI.WebControls.TextBox txtCode;
		protected global::System.Web.UI.WebControls.Literal Literal4;
		protected global::System.Web.UI.WebControls.TextBox txtName;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator txtNameRequired;
		protected global::System.Web.UI.WebControls.Literal Literal2;
		protected global::System.Web.UI.WebControls.Button btnCancel;
		protected global::System.Web.UI.WebControls.Button btnSave;
		protected global::System.Web.UI.WebControls.Button btnNew;
		protected global::Telerik.Web.UI.RadGrid grdProjectUsers;
		protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
	}
}
