/*
 * Builds URL pieces from the current ASP.NET request or application and turns text into lowercase
 * URL slugs. The host-based methods prepend a scheme and append the port only when it is not the
 * default.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;

namespace Utilities.Net
{
    public class URL
    {
        public static string SESEncode(string urlPart)
        {
            // "Hello World!" becomes "hello-world-": every character other than letters, digits,
            // underscore, @ and - turns into a dash.
            return Regex.Replace(urlPart.Trim(), @"[^\w\@-]", "-").ToLower();
        }

        public static string GetVirtualPath()
        {
            // An application at the site root, whose path is "/", yields an empty string.
            return HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
        }
        public static string GetVirtualPath(bool returnHost)
        {
            return HttpContext.Current.Request.Url.Host;
        }
        public static string GetVirtualPathFull()
        {
            Uri url = HttpContext.Current.Request.Url;

            string host = url.Host;

            string port = (url.Port != 80 && url.Port != 443) ? ":" + url.Port : "";

            if (url.Port == 443)
            {
                if (!host.Contains("https://"))
                {
                    host = "https://" + host;
                }
            }
            else
            {
                if (!host.Contains("http://"))
                {
                    host = "http://" + host;
                }
            }


            return host + port;

        }
        public static string GetDomain(Uri uri)
        {
            string port = (uri.Port != (uri.Scheme == Uri.UriSchemeHttps ? 443 : 80)) ? ":" + uri.Port : "";

            string host = uri.Host;

            if (!host.Contains("www.") && host != "localhost")
            {
                host = "www." + host;
            }

            if (!host.Contains("http://"))
            {
                host = (uri.Scheme == Uri.UriSchemeHttps ? "https://" : "http://") + host;
            }

            return host + port;
        }

        public static string GetMACAddress()
        {

            NetworkInterface[] nic = NetworkInterface.GetAllNetworkInterfaces();
            String sMacAddress = string.Empty;
            foreach (NetworkInterface adapter in nic)
            {
                // The loop visits every interface but keeps the first non-empty physical address,
                // returned as hex digits without separators, or an empty string if none has one.
                if (sMacAddress == String.Empty)// only return MAC Address from first card  
                {
                    IPInterfaceProperties properties = adapter.GetIPProperties();
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                }
            }
            return sMacAddress;



        }
    }
}
