namespace GUI.Pages.Dashboard
{
    public partial class AllAlterations
    {
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageTitle;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnBack;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
        protected global::Telerik.Web.UI.RadGrid grdList;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel2;
        protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
    }
}
