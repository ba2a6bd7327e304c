// Stand-in for Telerik.Web.UI RadAjaxPanel, RadAjaxLoadingPanel, RadScriptBlock, RadScriptManager,
// RadStyleSheetManager, RadWindowManager and RadWindow (commercial, not served): without partial rendering the
// panel is a plain Panel whose ResponseScripts run as startup scripts; the script manager is the ASP.NET one;
// RadConfirm asks the browser's confirm and hands the answer to the named client function; a RadWindow is a
// hidden frame that the client function radopen shows.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadAjaxPanel : Panel
    {
        private readonly List<string> responseScripts = new List<string>();

        /// <summary>Scripts that run in the browser once the response is loaded.</summary>
        public List<string> ResponseScripts { get { return responseScripts; } }

        public string LoadingPanelID { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            for (int i = 0; i < responseScripts.Count; i++)
                ScriptManager.RegisterStartupScript(this, typeof(RadAjaxPanel), ClientID + "_" + i, responseScripts[i], true);
        }
    }

    public class RadAjaxLoadingPanel : Panel
    {
        /// <summary>
        /// The panel always renders hidden, and nothing ever shows it, since this stub makes no
        /// AJAX requests. Telerik's loading panel appears over the updated area while a request
        /// runs.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }
    }

    public class RadScriptBlock : PlaceHolder
    {
    }

    public class RadScriptManager : ScriptManager
    {
    }

    public class RadStyleSheetManager : Control
    {
    }

    public class RadWindowManager : WebControl
    {
        internal const string ClientFunctions =
            "window.radalert=window.radalert||function(t,w,h,title,cb){alert(String(t).replace(/<[^>]*>/g,''));if(cb)cb();};" +
            "window.radconfirm=window.radconfirm||function(t,cb){var r=confirm(String(t).replace(/<[^>]*>/g,''));if(cb)cb(r);};" +
            "window.radopen=window.radopen||function(url,name){var w=name?document.querySelector('[data-radwindow=\"'+name+'\"]'):null;" +
            "if(!w)return window.open(url,name||'_blank');var f=w.getElementsByTagName('iframe')[0];" +
            "var api={close:function(){w.style.display='none';},show:function(){w.style.display='block';},setUrl:function(u){if(f)f.src=u;}};" +
            "if(f){f.radWindow=api;if(url)f.src=url;}w.style.display='block';return api;};";

        public RadWindowManager() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>Shows a confirm box and calls the client function callBackFn with true or false.</summary>
        public void RadConfirm(string text, string callBackFn, int? width, int? height, Control callerObj, string title)
        {
            // Width, height, callerObj and title are ignored, and the browser's own confirm box
            // opens with the HTML tags stripped from the text. Telerik instead opens its styled
            // dialog, sized by width and height, with title as its caption.
            string script = "setTimeout(function(){var r=window.confirm('" + HttpUtility.JavaScriptStringEncode(
                System.Text.RegularExpressions.Regex.Replace(text ?? "", "<[^>]*>", "")) + "');var f=window['"
                + HttpUtility.JavaScriptStringEncode(callBackFn) + "'];if(typeof f==='function')f(r);},0);";
            ScriptManager.RegisterStartupScript(Page, typeof(RadWindowManager), "radconfirm", script, true);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.RegisterClientScriptBlock(Page, typeof(RadWindowManager), "functions", ClientFunctions, true);
        }

        /// <summary>
        /// The manager writes no markup of its own; its only output is the client functions
        /// registered in OnPreRender.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    public class RadWindow : Panel
    {
        public string NavigateUrl { get; set; }
        public bool VisibleOnPageLoad { get; set; }
        public string Title { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.RegisterClientScriptBlock(Page, typeof(RadWindowManager), "functions", RadWindowManager.ClientFunctions, true);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute("data-radwindow", ID);
            if (!VisibleOnPageLoad)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<div><b>" + HttpUtility.HtmlEncode(Title ?? "") + "</b> <a href=\"#\" onclick=\"this.parentNode.parentNode.style.display='none';return false;\">&times;</a></div>");
            writer.Write("<iframe style=\"width:100%;height:" + (Height.IsEmpty ? "500px" : Height.ToString()) + ";border:0\"" +
                (string.IsNullOrEmpty(NavigateUrl) ? "" : " src=\"" + HttpUtility.HtmlAttributeEncode(ResolveClientUrl(NavigateUrl)) + "\"") + "></iframe>");
            base.RenderContents(writer);
        }
    }
}
