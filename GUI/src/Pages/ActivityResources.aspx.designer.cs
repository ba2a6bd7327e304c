namespace GUI.Pages
{
    public partial class ActivityResources
    {
        protected global::GUI.Controls.ActivityNavigation ActivityNavigation;
        protected global::Telerik.Web.UI.RadGrid grdResources;
    }
}
