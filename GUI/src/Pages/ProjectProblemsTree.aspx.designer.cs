namespace GUI.Pages
{
    public partial class ProjectProblemsTree
    {
        protected global::GUI.Controls.ProjectNavTest ProjectNavTest;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkLatest;
        protected global::Telerik.Web.UI.RadProgressManager RadProgressManager1;
        protected global::Telerik.Web.UI.RadAsyncUpload docUpload;
        protected global::Telerik.Web.UI.RadProgressArea RadProgressArea1;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadGrid grdDocuments;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
    }
}
