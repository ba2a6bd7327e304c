using GUI.Shared;

namespace GUI.Controls
{
    /// <summary>
    /// Main menu of the masters; its markup holds the two-level menu with a link to every part of the program.
    /// </summary>
    public class MainNavigation : BaseUserControl
    {
        protected MainNavigationTwoLevel MainNavigationTwoLevel;
    }
}
