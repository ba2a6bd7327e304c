namespace GUI.Pages
{
	public partial class ProjectDocuments
	{
		protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
		protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
		protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
		protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
		protected global::System.Web.UI.WebControls.Literal Literal4;
		protected global::Telerik.Web.UI.RadProgressManager RadProgressManager1;
		protected global::Telerik.Web.UI.RadAsyncUpload docUpload;
		protected global::Telerik.Web.UI.RadProgressArea RadProgressArea1;
		protected global::System.Web.UI.WebControls.Literal Literal2;
		protected global::System.Web.UI.WebControls.TextBox txtDescription;
		protected global::System.Web.UI.WebControls.Button btnSave;
		protected global::System.Web.UI.WebControls.Button btnNew;
		protected global::Telerik.Web.UI.RadGrid grdDocuments;
		protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
		protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
		protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
		protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
	}
}
