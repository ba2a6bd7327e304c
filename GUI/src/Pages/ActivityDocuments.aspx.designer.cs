namespace GUI.Pages
{
    public partial class ActivityDocuments
    {
        protected global::GUI.Controls.ActivityNavigation ActivityNavigation;
        protected global::Telerik.Web.UI.RadGrid grdDocuments;
    }
}
