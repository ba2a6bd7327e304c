// Stand-in for Telerik.Web.UI RadAutoCompleteBox (commercial, not served): a text input that asks the web
// service named in WebServiceSettings (a ScriptService method taking a context with "Text" and returning
// AutoCompleteBoxData) for suggestions, keeps the chosen entries in a hidden field, reads them back as Entries
// on postback and raises EntryAdded / EntryRemoved for the differences.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class AutoCompleteBoxEntry
    {
        public AutoCompleteBoxEntry()
        {
        }

        public AutoCompleteBoxEntry(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
    }

    public class AutoCompleteBoxEntryCollection : List<AutoCompleteBoxEntry>
    {
    }

    /// <summary>What a suggestion web method returns.</summary>
    public class AutoCompleteBoxData
    {
        public AutoCompleteBoxItemData[] Items { get; set; }
    }

    public class AutoCompleteBoxItemData
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }

    public class AutoCompleteEntryEventArgs : EventArgs
    {
        public AutoCompleteEntryEventArgs(AutoCompleteBoxEntry entry)
        {
            Entry = entry;
        }

        public AutoCompleteBoxEntry Entry { get; private set; }
    }

    public delegate void AutoCompleteEntryEventHandler(object sender, AutoCompleteEntryEventArgs e);

    public class AutoCompleteWebServiceSettings
    {
        public string Path { get; set; }
        public string Method { get; set; }
    }

    [ParseChildren(true), PersistChildren(false), ValidationProperty("Text")]
    public class RadAutoCompleteBox : WebControl, IPostBackDataHandler
    {
        private readonly AutoCompleteBoxEntryCollection entries = new AutoCompleteBoxEntryCollection();
        private readonly AutoCompleteWebServiceSettings webServiceSettings = new AutoCompleteWebServiceSettings();
        private readonly List<AutoCompleteEntryEventArgs> added = new List<AutoCompleteEntryEventArgs>();
        private readonly List<AutoCompleteEntryEventArgs> removed = new List<AutoCompleteEntryEventArgs>();

        public RadAutoCompleteBox() : base(HtmlTextWriterTag.Div)
        {
        }

        public event AutoCompleteEntryEventHandler EntryAdded;
        public event AutoCompleteEntryEventHandler EntryRemoved;

        public AutoCompleteBoxEntryCollection Entries { get { return entries; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public AutoCompleteWebServiceSettings WebServiceSettings { get { return webServiceSettings; } }

        public bool AutoPostBack { get; set; }
        public string EmptyMessage { get; set; }

        /// <summary>A client function called as f(box, args) before each request; args.get_context() is the context sent.</summary>
        public string OnClientRequesting { get; set; }

        /// <summary>The entries' texts, each followed by "; " (what a validator checks).</summary>
        public string Text { get { return string.Concat(entries.Select(e => e.Text + "; ")); } }

        /// <summary>Entries as "value TAB text" lines, the form the hidden field posts.</summary>
        private string Serialize()
        {
            return string.Join("\n", entries.Select(e => (e.Value ?? "").Replace("\t", " ").Replace("\n", " ")
                + "\t" + (e.Text ?? "").Replace("\t", " ").Replace("\n", " ")));
        }

        protected override object SaveViewState()
        {
            ViewState["_e"] = Serialize();
            return base.SaveViewState();
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            Load((string)ViewState["_e"]);
        }

        private void Load(string data)
        {
            entries.Clear();
            foreach (string line in (data ?? "").Split('\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab >= 0)
                    entries.Add(new AutoCompleteBoxEntry(line.Substring(tab + 1), line.Substring(0, tab)));
            }
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || !IsEnabled)
                return false;
            var before = new List<AutoCompleteBoxEntry>(entries);
            Load(posted);
            foreach (AutoCompleteBoxEntry e in entries)
                if (!before.Any(b => b.Value == e.Value))
                    added.Add(new AutoCompleteEntryEventArgs(e));
            foreach (AutoCompleteBoxEntry b in before)
                if (!entries.Any(e => e.Value == b.Value))
                    removed.Add(new AutoCompleteEntryEventArgs(b));
            return added.Count + removed.Count > 0;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            foreach (AutoCompleteEntryEventArgs e in removed)
                if (EntryRemoved != null)
                    EntryRemoved(this, e);
            foreach (AutoCompleteEntryEventArgs e in added)
                if (EntryAdded != null)
                    EntryAdded(this, e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page == null)
                return;
            Page.ClientScript.RegisterClientScriptBlock(typeof(RadAutoCompleteBox), "ac", Script, true);
            string postBack = AutoPostBack ? Page.ClientScript.GetPostBackEventReference(this, "") : "";
            string url = string.IsNullOrEmpty(webServiceSettings.Path) ? "" : ResolveClientUrl(webServiceSettings.Path) + "/" + webServiceSettings.Method;
            Page.ClientScript.RegisterStartupScript(typeof(RadAutoCompleteBox), ClientID,
                "radAcInit('" + ClientID + "','" + HttpUtility.JavaScriptStringEncode(url) + "',function(){" + postBack + "},'"
                + HttpUtility.JavaScriptStringEncode(OnClientRequesting ?? "") + "');", true);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<span class=\"racEntries\"></span>");
            writer.Write("<input type=\"text\" autocomplete=\"off\" id=\"" + ClientID + "_text\"" + (IsEnabled ? "" : " disabled=\"disabled\"")
                + (string.IsNullOrEmpty(EmptyMessage) ? "" : " placeholder=\"" + HttpUtility.HtmlAttributeEncode(EmptyMessage) + "\"") + " />");
            writer.Write("<ul class=\"racList\" style=\"display:none;position:absolute;background:#fff;border:1px solid #999;list-style:none;margin:0;padding:2px;z-index:9000\"></ul>");
            writer.Write("<input type=\"hidden\" id=\"" + ClientID + "_entries\" name=\"" + UniqueID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Serialize()) + "\" />");
        }

        private const string Script = @"
function radAcInit(id,url,changed,requesting){
 var box=document.getElementById(id),input=document.getElementById(id+'_text'),field=document.getElementById(id+'_entries');
 var list=box.getElementsByTagName('ul')[0],shown=box.getElementsByTagName('span')[0],timer=null;
 function read(){return field.value?field.value.split('\n').map(function(l){var t=l.indexOf('\t');return {v:l.substring(0,t),t:l.substring(t+1)};}):[];}
 function write(a){field.value=a.map(function(e){return e.v+'\t'+e.t;}).join('\n');draw();}
 function draw(){shown.innerHTML='';read().forEach(function(e,i){var s=document.createElement('span');s.className='racToken';s.textContent=e.t+' ';
  var x=document.createElement('a');x.href='#';x.textContent='\u00d7';x.onclick=function(){var a=read();a.splice(i,1);write(a);changed();return false;};s.appendChild(x);shown.appendChild(s);});}
 function ask(){if(!url)return;var r=new XMLHttpRequest();r.open('POST',url,true);r.setRequestHeader('Content-Type','application/json; charset=utf-8');
  r.onload=function(){if(r.status!=200)return;var d=JSON.parse(r.responseText);d=d.d||d;list.innerHTML='';(d.Items||[]).forEach(function(it){
   var li=document.createElement('li');li.textContent=it.Text;li.style.cursor='pointer';li.onmousedown=function(){var a=read();
   if(!a.some(function(e){return e.v==it.Value;})){a.push({v:it.Value,t:it.Text});write(a);changed();}input.value='';list.style.display='none';};list.appendChild(li);});
   list.style.display=list.children.length?'block':'none';};
  var c={Text:input.value};if(requesting&&window[requesting])window[requesting](box,{get_context:function(){return c;}});
  r.send(JSON.stringify({context:c}));}
 input.onkeyup=function(){clearTimeout(timer);timer=setTimeout(ask,250);};
 input.onblur=function(){setTimeout(function(){list.style.display='none';},200);};
 draw();
}";
    }
}
