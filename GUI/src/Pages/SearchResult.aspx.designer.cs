namespace GUI.Pages
{
    public partial class SearchResult
    {
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::System.Web.UI.WebControls.Literal ltrNaslov;

        protected global::System.Web.UI.HtmlControls.HtmlInputText searchBox;

        protected global::System.Web.UI.WebControls.ImageButton Pretraga;

        protected global::System.Web.UI.WebControls.Repeater rptResult;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel RadAjaxLoadingPanel1;

        protected global::System.Web.UI.WebControls.Literal ltrPLeaseWait;
    }
}
