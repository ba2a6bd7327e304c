using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Company dashboard box of all projects' changes: links to the changes lists of the company dashboard.
    /// </summary>
    public class AllChanges : BaseUserControl
    {
    }
}
