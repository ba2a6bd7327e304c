namespace GUI
{
    public partial class OneColumn
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder StylePlaceholder;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Content;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ScriptPlacerholder;
    }
}
