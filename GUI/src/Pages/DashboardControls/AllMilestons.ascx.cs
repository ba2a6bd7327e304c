using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Company dashboard box of all projects' milestones: links to the milestones lists of the company dashboard.
    /// </summary>
    public class AllMilestons : BaseUserControl
    {
    }
}
