// Stand-in for Telerik.Web.UI RadAsyncUpload, RadProgressManager and RadProgressArea (commercial, not served):
// a plain multiple-file input; the files posted with the form are the UploadedFiles, which the page saves
// with SaveAs or reads through InputStream. The progress controls show nothing.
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
            base.AddAttributesToRender(writer);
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
