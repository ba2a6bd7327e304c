namespace GUI.Pages
{
    public partial class MilestoneList
    {
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::System.Web.UI.WebControls.CheckBox chkShowAllData;
        protected global::System.Web.UI.WebControls.Button btnPdf;
        protected global::System.Web.UI.WebControls.Button btnExcel;
        protected global::System.Web.UI.WebControls.Button btnWord;
        protected global::Telerik.Web.UI.RadGrid grdList;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;
        protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
    }
}
