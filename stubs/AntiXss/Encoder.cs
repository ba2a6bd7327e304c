// Stand-in for the Microsoft Anti-Cross Site Scripting Library (AntiXSS; assembly AntiXssLibrary, not served as a
// package here): its Encoder.JavaScriptEncode, the one member the code calls, to put a message into a JavaScript
// string literal. The encoding is System.Web's JavaScriptStringEncode, which escapes both quote characters,
// backslash, <, >, & and control characters; emitQuotes wraps the result in single quotes as AntiXSS does.
using System.Web;

namespace Microsoft.Security.Application
{
    public static class Encoder
    {
        public static string JavaScriptEncode(string input, bool emitQuotes)
        {
            string encoded = HttpUtility.JavaScriptStringEncode(input ?? string.Empty);
            return emitQuotes ? "'" + encoded + "'" : encoded;
        }
    }
}
