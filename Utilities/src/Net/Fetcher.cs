/*
 * Downloads a URL through WebRequest and reads the body either as text or as a decoded image.
 * Fetch returns the raw response stream, and request or HTTP errors from GetResponse propagate to
 * callers.
 */
using System.IO;
using System.Net;
using System.Drawing;


namespace Utilities.Net
{
    public class Fetcher
    {
        private Fetcher()
        {
        }

        private static Stream Fetch(string url)
        {
            //Create the request:
            WebRequest request = WebRequest.Create(url);
            //Get the response:
            WebResponse response = request.GetResponse();
            return response.GetResponseStream();
        }

        public static string GetPage(string url)
        {
            StreamReader reader = new StreamReader(Fetch(url));
            return reader.ReadToEnd();
        }

        public static Image GetImage(string url)
        {
            return Image.FromStream(Fetch(url));
        }
    }
}
