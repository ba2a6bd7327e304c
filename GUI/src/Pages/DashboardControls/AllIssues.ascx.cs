using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Company dashboard box of all projects' issues: links to the issues lists of the company dashboard.
    /// </summary>
    public class AllIssues : BaseUserControl
    {
    }
}
