using GUI.Shared;

namespace GUI.Pages.DashboardControls
{
    /// <summary>
    /// Start-page box of the user's risks: links to the risks lists of the dashboard.
    /// </summary>
    public class MyRisks : BaseUserControl
    {
    }
}
