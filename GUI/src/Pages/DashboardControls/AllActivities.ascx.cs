using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Company dashboard box of all projects' activities: links to the activities lists of the company dashboard.
    /// </summary>
    public class AllActivities : BaseUserControl
    {
    }
}
