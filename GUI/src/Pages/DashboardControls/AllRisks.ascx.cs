using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Company dashboard box of all projects' risks: links to the risks lists of the company dashboard.
    /// </summary>
    public class AllRisks : BaseUserControl
    {
    }
}
