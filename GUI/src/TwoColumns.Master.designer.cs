namespace GUI {
    public partial class TwoColumns {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentLeft;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentRight;
    }
}
