using System.Globalization;

namespace GUI
{
    /// <summary>
    /// Reads the lexical items (UI texts) of the global resources ProjectManagementUI for a culture; the engine behind
    /// GetLexicalItem of BasePage, BaseUserControl and the masters. Null when the key does not exist.
    /// </summary>
    public class LexManager2
    {
        private static readonly LexManager2 instance = new LexManager2();

        public static LexManager2 Instance
        {
            get { return instance; }
        }

        public string GetItem(string resKey, CultureInfo culture)
        {
            return global::Resources.ProjectManagementUI.ResourceManager.GetString(resKey, culture);
        }
    }
}
