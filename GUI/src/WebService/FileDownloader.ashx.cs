using System.IO;
using System.Web;

namespace GUI.WebService
{
    /// <summary>
    /// Sends an uploaded document (a path under /Files/, as the note lists link it) as a download under its file name.
    /// </summary>
    public class FileDownloader : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string file = context.Request.QueryString["file"] ?? "";
            string path = context.Server.MapPath(file);
            if (!file.StartsWith("/Files/") || file.Contains("..") || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(path) + "\"");
            context.Response.TransmitFile(path);
        }
    }
}
