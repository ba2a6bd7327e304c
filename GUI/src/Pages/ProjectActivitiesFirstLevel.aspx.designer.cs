namespace GUI.Pages
{
	public partial class ProjectActivitiesFirstLevel
	{
		protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
		protected global::System.Web.UI.WebControls.Literal Literal1;
		protected global::System.Web.UI.WebControls.Literal Literal2;
		protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
		protected global::Telerik.Web.UI.RadTreeView treeView;
		protected global::System.Web.UI.WebControls.Button btnSave;
		protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
		protected global::System.Web.UI.WebControls.Literal Literal8;
	}
}
