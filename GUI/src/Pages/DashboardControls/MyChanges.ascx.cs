using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Start-page box of the user's changes: links to the changes lists of the dashboard.
    /// </summary>
    public class MyChanges : BaseUserControl
    {
    }
}
