using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Start-page box of the user's milestones: links to the milestones lists of the dashboard.
    /// </summary>
    public class MyMilestons : BaseUserControl
    {
    }
}
