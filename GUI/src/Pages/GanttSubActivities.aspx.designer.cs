namespace GUI.Pages
{
    public partial class GanttSubActivities
    {
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::Telerik.Web.UI.RadTreeView treeView;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
