using GUI.Shared;

namespace GUI.Controls
{
    /// <summary>
    /// Start-page box of the user's activities: links to the activity lists of the dashboard.
    /// </summary>
    public class Activities : BaseUserControl
    {
    }
}
