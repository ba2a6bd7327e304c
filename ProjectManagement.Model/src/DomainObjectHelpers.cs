using System.Globalization;
using System.Web;

namespace ProjectManagement.Model.EntityDataModel
{
    public static class DomainObjectHelpers
    {
        /// <summary>
        /// Text of a key of the ProjectManagementUI resources in the current language.
        /// </summary>
        public static string GetLexItem(string key)
        {
            return global::Utilities.Text.String.GetLexicalItem(key);
        }

        /// <summary>
        /// Culture name of the current user's language (Session["lang"], else the UI culture); the LanguageCode
        /// of the localized rows.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context != null && context.Session != null && context.Session["lang"] != null)
                    return context.Session["lang"].ToString();
                return CultureInfo.CurrentUICulture.Name;
            }
        }
    }
}
