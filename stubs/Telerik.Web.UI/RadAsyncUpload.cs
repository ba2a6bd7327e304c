// Stand-in for Telerik.Web.UI RadAsyncUpload, RadProgressManager and RadProgressArea (commercial, not served):
// a plain multiple-file input; the files posted with the form are the UploadedFiles, which the page saves
// with SaveAs or reads through InputStream. With OnClientFileUploaded set, each chosen file is sent at once to
// the WebResource handler, which keeps it in ~/App_Data/RadUploadTemp (the name prefixed to make it unique)
// for the page's web methods, and the named client function is told the file name. The progress controls
// show nothing.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class UploadedFile
    {
        private readonly HttpPostedFile file;

        internal UploadedFile(HttpPostedFile file)
        {
            this.file = file;
        }

        /// <summary>The name the browser sent.</summary>
        public string FileName { get { return file.FileName; } }

        public int ContentLength { get { return file.ContentLength; } }

        public string ContentType { get { return file.ContentType; } }

        public Stream InputStream { get { return file.InputStream; } }

        /// <summary>The file name without any folder part.</summary>
        public string GetName()
        {
            return Path.GetFileName(file.FileName);
        }

        public void SaveAs(string fileName)
        {
            file.SaveAs(fileName);
        }
    }

    public class UploadedFileCollection : ReadOnlyCollection<UploadedFile>
    {
        internal UploadedFileCollection(System.Collections.Generic.IList<UploadedFile> files) : base(files)
        {
        }
    }

    public class RadAsyncUpload : WebControl
    {
        public RadAsyncUpload() : base(HtmlTextWriterTag.Input)
        {
        }

        public bool MultipleFileSelection { get; set; } = true;

        /// <summary>A client function called as f(input, args) with args.get_fileName() after each file is kept.</summary>
        public string OnClientFileUploaded { get; set; }

        /// <summary>The non-empty files posted under this control's name.</summary>
        public UploadedFileCollection UploadedFiles
        {
            get
            {
                var list = new System.Collections.Generic.List<UploadedFile>();
                HttpFileCollection files = Page != null && Page.IsPostBack ? Page.Request.Files : null;
                if (files != null)
                    for (int i = 0; i < files.Count; i++)
                        if (files.GetKey(i) == UniqueID && !string.IsNullOrEmpty(files[i].FileName))
                            list.Add(new UploadedFile(files[i]));
                return new UploadedFileCollection(list);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            HtmlForm form = Page != null ? Page.Form : null;
            if (form != null && string.IsNullOrEmpty(form.Enctype))
                form.Enctype = "multipart/form-data";
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (MultipleFileSelection)
                writer.AddAttribute("multiple", "multiple");
            if (!string.IsNullOrEmpty(OnClientFileUploaded))
                writer.AddAttribute("onchange", "var input=this,files=Array.prototype.slice.call(this.files);files.forEach(function(f){"
                    + "var d=new FormData();d.append('file',f);var r=new XMLHttpRequest();r.open('POST','"
                    + ResolveClientUrl("~/Telerik.Web.UI.WebResource.axd") + "?type=rau',true);r.onload=function(){if(r.status==200){var fn=window['"
                    + HttpUtility.JavaScriptStringEncode(OnClientFileUploaded) + "'];if(fn)fn(input,{get_fileName:function(){return f.name;}});}};r.send(d);});this.value='';");
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>Keeps the files that RadAsyncUpload sends before the form is posted (register for Telerik.Web.UI.WebResource.axd).</summary>
    public class WebResource : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.QueryString["type"] != "rau" || context.Request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 404;
                return;
            }
            string folder = context.Server.MapPath("~/App_Data/RadUploadTemp");
            Directory.CreateDirectory(folder);
            var names = new System.Collections.Generic.List<string>();
            HttpFileCollection files = context.Request.Files;
            for (int i = 0; i < files.Count; i++)
            {
                string name = Path.GetFileName(files[i].FileName.Replace('\\', '/'));
                if (string.IsNullOrEmpty(name))
                    continue;
                files[i].SaveAs(Path.Combine(folder, Guid.NewGuid().ToString("N") + name));
                names.Add(name);
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(names));
        }
    }

    public class RadProgressManager : Control
    {
    }

    public class RadProgressArea : WebControl
    {
        public RadProgressArea() : base(HtmlTextWriterTag.Div)
        {
        }
    }
}
