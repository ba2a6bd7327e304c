using System.Globalization;
using System.IO;
using System.Text;
using System.Web;

namespace Utilities.Text
{
    /// <summary>
    /// Text helpers; always called as Utilities.Text.String, beside System.String.
    /// </summary>
    public static class String
    {
        private const string DefaultChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// Random text of the given length from the given characters (the letters and digits when null).
        /// </summary>
        public static string Random(string chars, int length)
        {
            if (string.IsNullOrEmpty(chars))
                chars = DefaultChars;
            var result = new StringBuilder(length);
            lock (Generator)
            {
                for (int i = 0; i < length; i++)
                    result.Append(chars[Generator.Next(chars.Length)]);
            }
            return result.ToString();
        }

        public static string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// The UI text of the key from the global resources ProjectManagementUI, in the session's language.
        /// </summary>
        public static string GetLexicalItem(string key)
        {
            HttpContext context = HttpContext.Current;
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (context != null && context.Session != null && context.Session["lang"] != null)
                culture = new CultureInfo(context.Session["lang"].ToString());
            return HttpContext.GetGlobalResourceObject("ProjectManagementUI", key, culture) as string ?? key;
        }
    }
}
