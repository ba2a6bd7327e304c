namespace GUI.Pages
{
    public partial class ActivityList
    {
        protected global::System.Web.UI.WebControls.HiddenField hdnDeletePitanje;
        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteIndeks;
        protected global::System.Web.UI.WebControls.HiddenField hdnIsFinishedCombo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageTitle;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Button btnExcel;
        protected global::System.Web.UI.WebControls.Button btnKanban;
        protected global::System.Web.UI.WebControls.Button btnGanttView;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::Telerik.Web.UI.RadGrid grdList;
        protected global::Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
    }
}
