namespace GUI.Pages
{
    public partial class Messages
    {
        protected global::GUI.Controls.FolderNavigationControl FolderNavigationControl;
        protected global::System.Web.UI.WebControls.HyperLink lnkNew;
        protected global::Telerik.Web.UI.RadGrid grdMessages;
    }
}
