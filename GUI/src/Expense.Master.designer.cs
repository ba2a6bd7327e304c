namespace GUI
{
    public partial class ExpenseMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder TitlePlaceHolder;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.HtmlControls.HtmlButton btnBack;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder InfoPlaceHolder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder LeftNavigationPlaceHolder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder FormPlaceHolder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ScriptPlacerholder;
    }
}
