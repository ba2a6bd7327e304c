namespace GUI.CodeTables
{
	public partial class ProjectAppliedLists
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
		protected global::System.Web.UI.WebControls.Literal Literal5;
		protected global::System.Web.UI.WebControls.DropDownList ddlInstitutionType;
		protected global::System.Web.UI.WebControls.Literal Literal6;
		protected global::System.Web.UI.WebControls.TextBox txtAddress;
		protected global::System.Web.UI.WebControls.Literal Literal7;
		protected global::System.Web.UI.WebControls.TextBox txtcontactPerson;
		protected global::System.Web.UI.WebControls.Literal Literal8;
		protected global::System.Web.UI.WebControls.TextBox txtTelephone;
		protected global::System.Web.UI.WebControls.Literal Literal9;
		protected global::System.Web.UI.WebControls.TextBox txtEmail;
		protected global::System.Web.UI.WebControls.Button btnSave;
		protected global::System.Web.UI.WebControls.Button btnNew;
		protected global::Telerik.Web.UI.RadGrid grdProjectApplied;
	}
}
