namespace GUI.Pages
{
    public partial class Licence
    {
        protected global::System.Web.UI.UpdatePanel updPanel1;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::Telerik.Web.UI.RadAsyncUpload radAsyncUpload;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.UpdateProgress UpdateProgress1;
    }
}
