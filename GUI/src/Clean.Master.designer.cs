namespace GUI
{
    public partial class Clean
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder StylePlaceholder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder CleanContentPlaceHolder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ScriptPlacerholder;
    }
}
