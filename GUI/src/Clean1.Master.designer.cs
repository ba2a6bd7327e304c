namespace GUI
{
    public partial class Clean1
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CleanContentPlaceHolder;
    }
}
