using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Start-page box of the user's issues: links to the issues lists of the dashboard.
    /// </summary>
    public class MyIssues : BaseUserControl
    {
    }
}
