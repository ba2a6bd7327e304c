using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Tests.Site
{
    /// <summary>A page as the site sent it: its address after redirects, its HTML and its form's fields.</summary>
    public class Page
    {
        public Uri Uri;
        public string Html;
        public Dictionary<string, string> Form = new Dictionary<string, string>();

        public Page(Uri uri, string html)
        {
            Uri = uri;
            Html = html;
            foreach (Match m in Regex.Matches(html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = Attr(m.Value, "type")?.ToLowerInvariant() ?? "text", name = Attr(m.Value, "name");
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file"
                    || ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, @"\schecked\b", RegexOptions.IgnoreCase)))
                    continue;
                Form[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().Select(o => o.Value).ToList();
                string selected = options.FirstOrDefault(o => Regex.IsMatch(o, @"\sselected\b", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
                if (Attr(m.Groups[1].Value, "name") != null && selected != null)
                    Form[Attr(m.Groups[1].Value, "name")] = Attr(selected, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                if (Attr(m.Groups[1].Value, "name") != null)
                    Form[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value);
        }

        /// <summary>The form field whose name is the control ID or ends with "$" + ID (naming containers).</summary>
        public string Name(string id)
        {
            return Form.Keys.FirstOrDefault(k => k == id || k.EndsWith("$" + id)) ?? Regex.Matches(Html, @"name=""([^""]*)""")
                .Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).FirstOrDefault(k => k == id || k.EndsWith("$" + id)) ?? id;
        }

        /// <summary>The value the form would send for the control ID (null if the page has no such field).</summary>
        public string this[string id] => Form.TryGetValue(Name(id), out string value) ? value : null;

        /// <summary>The text of the element whose id is the control ID or ends with "_" + ID, tags stripped.</summary>
        public string Text(string id)
        {
            Match m = Regex.Match(Html, @"<(\w+)[^>]*\sid=""(?:[^""]*_)?" + Regex.Escape(id) + @"""[^>]*>(.*?)</\1>", RegexOptions.Singleline);
            return m.Success ? WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]*>", "")).Trim() : null;
        }

        public string Action => WebUtility.HtmlDecode(Attr(Regex.Match(Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase).Value, "action") ?? Uri.ToString());

        static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, @"\s" + name + @"\s*=\s*(?:""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value) : null;
        }
    }

    /// <summary>
    /// A browser session on the test site: cookies, redirects followed, post-backs with the page's hidden fields.
    /// The "TestUser" cookie names the user the test session module logs in (empty: nobody).
    /// </summary>
    public class Browser
    {
        public static readonly Uri Site = new Uri($"http://127.0.0.1:{SiteFixture.Port}/");
        readonly CookieContainer cookies = new CookieContainer();
        readonly HttpClient client;

        public Browser(string user = SiteFixture.SeedUser)
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { Timeout = TimeSpan.FromMinutes(5) };
            User = user;
        }

        public string User
        {
            set { cookies.Add(Site, new Cookie("TestUser", value ?? "")); }
        }

        public string Cookie(string name) => cookies.GetCookies(Site)[name]?.Value;

        public Page Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Site, path)));
        }

        /// <summary>Clicks the button with the control ID, after setting fields (control ID or name, value pairs).</summary>
        public Page Click(Page page, string button, params string[] fields)
        {
            return Post(page, fields.Concat(new[] { page.Name(button), "" }).ToArray());
        }

        /// <summary>Raises __doPostBack(target, argument) on the page, after setting fields.</summary>
        public Page PostBack(Page page, string target, string argument, params string[] fields)
        {
            return Post(page, fields.Concat(new[] { "__EVENTTARGET", target, "__EVENTARGUMENT", argument }).ToArray());
        }

        Page Post(Page page, string[] fields)
        {
            var form = new Dictionary<string, string>(page.Form);
            for (int i = 0; i < fields.Length; i += 2)
                form[page.Name(fields[i])] = fields[i + 1];
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(page.Uri, page.Action)) { Content = new FormUrlEncodedContent(form) });
        }

        public Page Send(HttpRequestMessage request)
        {
            using (HttpResponseMessage response = client.SendAsync(request).Result)
                return new Page(response.RequestMessage.RequestUri, response.Content.ReadAsStringAsync().Result);
        }
    }
}
