// Stand-in for Telerik.Web.UI RadMenu, RadPanelBar, RadTabStrip, RadMultiPage/RadPageView and RadTreeView
// (commercial, not served): menus and panel bars render nested lists of links (a panel item's ContentTemplate
// is instantiated once, so its controls are page fields); a tab click posts back, selects the tab and its page
// view and raises TabClick; a page view with ContentUrl shows that page in a frame; a tree view binds its
// nodes from data, keeps them in ViewState and takes back the order the user dragged its top nodes into.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    [ParseChildren(true), PersistChildren(false)]
    public class RadMenuItem
    {
        private readonly List<RadMenuItem> items = new List<RadMenuItem>();

        public string Text { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadMenuItem> Items { get { return items; } }

        internal static void RenderList(HtmlTextWriter writer, Control owner, IEnumerable<RadMenuItem> items)
        {
            writer.Write("<ul>");
            foreach (RadMenuItem item in items)
            {
                writer.Write("<li>" + Link(owner, item.Text, item.NavigateUrl, item.Target));
                if (item.Items.Count > 0)
                    RenderList(writer, owner, item.Items);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }

        internal static string Link(Control owner, string text, string url, string target)
        {
            string t = HttpUtility.HtmlEncode(text ?? "");
            return string.IsNullOrEmpty(url) ? "<span>" + t + "</span>"
                : "<a href=\"" + HttpUtility.HtmlAttributeEncode(owner.ResolveClientUrl(url)) + "\""
                  + (string.IsNullOrEmpty(target) ? "" : " target=\"" + HttpUtility.HtmlAttributeEncode(target) + "\"") + ">" + t + "</a>";
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadMenu : WebControl
    {
        private readonly List<RadMenuItem> items = new List<RadMenuItem>();

        public RadMenu() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadMenuItem> Items { get { return items; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RadMenuItem.RenderList(writer, this, items);
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadPanelItem
    {
        private readonly List<RadPanelItem> items = new List<RadPanelItem>();

        public string Text { get; set; }
        public string NavigateUrl { get; set; }
        public bool Expanded { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadPanelItem> Items { get { return items; } }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ContentTemplate { get; set; }

        internal Panel Content { get; set; }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadPanelBar : WebControl
    {
        private readonly List<RadPanelItem> items = new List<RadPanelItem>();

        public RadPanelBar() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<RadPanelItem> Items { get { return items; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            foreach (RadPanelItem item in All(items))
                if (item.ContentTemplate != null)
                {
                    item.Content = new Panel();
                    item.ContentTemplate.InstantiateIn(item.Content);
                    Controls.Add(item.Content);
                }
        }

        private static IEnumerable<RadPanelItem> All(IEnumerable<RadPanelItem> list)
        {
            foreach (RadPanelItem item in list)
            {
                yield return item;
                foreach (RadPanelItem child in All(item.Items))
                    yield return child;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderItems(writer, items);
        }

        private void RenderItems(HtmlTextWriter writer, List<RadPanelItem> list)
        {
            foreach (RadPanelItem item in list)
            {
                writer.Write("<div class=\"rpItem\">");
                if (!string.IsNullOrEmpty(item.NavigateUrl))
                    writer.Write(RadMenuItem.Link(this, item.Text, item.NavigateUrl, null));
                else
                    writer.Write("<a href=\"#\" class=\"rpHeader\" onclick=\"var c=this.nextSibling;c.style.display=c.style.display=='none'?'block':'none';return false;\">"
                        + HttpUtility.HtmlEncode(item.Text ?? "") + "</a>");
                writer.Write("<div" + (item.Expanded ? "" : " style=\"display:none\"") + ">");
                if (item.Content != null)
                    item.Content.RenderControl(writer);
                RenderItems(writer, item.Items);
                writer.Write("</div></div>");
            }
        }
    }

    public class RadTab
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public string NavigateUrl { get; set; }
        public string PageViewID { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
    }

    public class RadTabCollection : List<RadTab>
    {
    }

    public class RadTabStripEventArgs : EventArgs
    {
        public RadTabStripEventArgs(RadTab tab)
        {
            Tab = tab;
        }

        public RadTab Tab { get; private set; }
    }

    public delegate void RadTabStripEventHandler(object sender, RadTabStripEventArgs e);

    [ParseChildren(true), PersistChildren(false)]
    public class RadTabStrip : WebControl, IPostBackEventHandler
    {
        private readonly RadTabCollection tabs = new RadTabCollection();

        public RadTabStrip() : base(HtmlTextWriterTag.Div)
        {
        }

        public event RadTabStripEventHandler TabClick;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadTabCollection Tabs { get { return tabs; } }

        public string MultiPageID { get; set; }

        public int SelectedIndex
        {
            get
            {
                int i = tabs.FindIndex(t => t.Selected);
                return i >= 0 ? i : tabs.Count > 0 ? 0 : -1;
            }
            set
            {
                for (int i = 0; i < tabs.Count; i++)
                    tabs[i].Selected = i == value;
                RadMultiPage multiPage = string.IsNullOrEmpty(MultiPageID) ? null : NamingContainer.FindControl(MultiPageID) as RadMultiPage;
                if (multiPage != null && value >= 0 && value < tabs.Count)
                {
                    string viewId = tabs[value].PageViewID;
                    int view = string.IsNullOrEmpty(viewId) ? value
                        : multiPage.Controls.OfType<RadPageView>().ToList().FindIndex(v => v.ID == viewId);
                    if (view >= 0)
                        multiPage.SelectedIndex = view;
                }
            }
        }

        protected override object SaveViewState()
        {
            ViewState["_t"] = string.Join(",", tabs.Select(t => (t.Visible ? "1" : "0") + (t.Enabled ? "1" : "0") + (t.Selected ? "1" : "0")));
            return base.SaveViewState();
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string[] flags = ((string)ViewState["_t"] ?? "").Split(',');
            if (flags.Length == tabs.Count)
                for (int i = 0; i < tabs.Count; i++)
                {
                    tabs[i].Visible = flags[i][0] == '1';
                    tabs[i].Enabled = flags[i][1] == '1';
                    tabs[i].Selected = flags[i][2] == '1';
                }
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int index = int.Parse(eventArgument, CultureInfo.InvariantCulture);
            if (index < 0 || index >= tabs.Count || !tabs[index].Enabled)
                return;
            SelectedIndex = index;
            if (TabClick != null)
                TabClick(this, new RadTabStripEventArgs(tabs[index]));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int selected = SelectedIndex;
            writer.Write("<ul class=\"rtsUL\">");
            for (int i = 0; i < tabs.Count; i++)
            {
                RadTab tab = tabs[i];
                if (!tab.Visible)
                    continue;
                string text = HttpUtility.HtmlEncode(tab.Text ?? "");
                writer.Write("<li class=\"rtsLI" + (i == selected ? " rtsSelected" : "") + "\">");
                if (!tab.Enabled || !IsEnabled)
                    writer.Write("<span class=\"rtsDisabled\">" + text + "</span>");
                else if (!string.IsNullOrEmpty(tab.NavigateUrl))
                    writer.Write(RadMenuItem.Link(this, tab.Text, tab.NavigateUrl, null));
                else
                {
                    string argument = i.ToString(CultureInfo.InvariantCulture);
                    Page.ClientScript.RegisterForEventValidation(UniqueID, argument);
                    writer.Write("<a href=\"javascript:" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, argument)) + "\">" + text + "</a>");
                }
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }

    [ParseChildren(false), PersistChildren(true)]
    public class RadMultiPage : WebControl
    {
        public RadMultiPage() : base(HtmlTextWriterTag.Div)
        {
        }

        public int SelectedIndex
        {
            get { return (int?)ViewState["SelectedIndex"] ?? 0; }
            set { ViewState["SelectedIndex"] = value; }
        }

        protected override void RenderChildren(HtmlTextWriter writer)
        {
            int index = 0;
            foreach (Control c in Controls)
            {
                var view = c as RadPageView;
                if (view != null)
                    view.Selected = index++ == SelectedIndex;
                c.RenderControl(writer);
            }
        }
    }

    public class RadPageView : Panel
    {
        internal bool Selected { get; set; } = true;

        /// <summary>A page the view shows in a frame.</summary>
        public string ContentUrl
        {
            get { return (string)ViewState["ContentUrl"]; }
            set { ViewState["ContentUrl"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!Selected)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(ContentUrl))
                writer.Write("<iframe src=\"" + HttpUtility.HtmlAttributeEncode(ResolveClientUrl(ContentUrl))
                    + "\" style=\"width:100%;height:" + (Height.IsEmpty ? "600px" : Height.ToString()) + ";border:0\"></iframe>");
            base.RenderContents(writer);
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadTreeNode
    {
        private readonly RadTreeNodeCollection nodes;

        public RadTreeNode()
        {
            nodes = new RadTreeNodeCollection();
        }

        public RadTreeNode(string text) : this()
        {
            Text = text;
        }

        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
        public string NavigateUrl { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadTreeNodeCollection Nodes { get { return nodes; } }

        internal RadTreeNodeCollection Owner { get; set; }

        /// <summary>The node's position among its siblings.</summary>
        public int Index { get { return Owner != null ? Owner.IndexOf(this) : 0; } }
    }

    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        internal RadTreeNodeCollection()
        {
        }

        protected override void InsertItem(int index, RadTreeNode item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, RadTreeNode item)
        {
            item.Owner = this;
            base.SetItem(index, item);
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadTreeView : WebControl, IPostBackDataHandler
    {
        private readonly RadTreeNodeCollection nodes = new RadTreeNodeCollection();

        public RadTreeView() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadTreeNodeCollection Nodes { get { return nodes; } }

        [Browsable(false)]
        public object DataSource { get; set; }

        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public string DataNavigateUrlField { get; set; }
        public string DataFieldID { get; set; }
        public string DataFieldParentID { get; set; }

        /// <summary>The user may drag the top nodes into another order, which the next postback takes back.</summary>
        public bool EnableDragAndDrop { get; set; }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            nodes.Clear();
            var byId = new Dictionary<string, RadTreeNode>();
            var pending = new List<KeyValuePair<RadTreeNode, string>>();
            object source = DataSource is IListSource ? ((IListSource)DataSource).GetList() : DataSource;
            if (source is IEnumerable)
                foreach (object o in (IEnumerable)source)
                {
                    var node = new RadTreeNode(Field(o, DataTextField))
                    {
                        Value = string.IsNullOrEmpty(DataValueField) ? Field(o, DataTextField) : Field(o, DataValueField),
                        NavigateUrl = string.IsNullOrEmpty(DataNavigateUrlField) ? null : Field(o, DataNavigateUrlField)
                    };
                    if (!string.IsNullOrEmpty(DataFieldID))
                        byId[Field(o, DataFieldID)] = node;
                    pending.Add(new KeyValuePair<RadTreeNode, string>(node,
                        string.IsNullOrEmpty(DataFieldParentID) ? "" : Field(o, DataFieldParentID)));
                }
            foreach (var p in pending)
            {
                RadTreeNode parent;
                if (p.Value != "" && byId.TryGetValue(p.Value, out parent) && parent != p.Key)
                    parent.Nodes.Add(p.Key);
                else
                    nodes.Add(p.Key);
            }
        }

        private static string Field(object o, string field)
        {
            return Convert.ToString(string.IsNullOrEmpty(field) ? o : DataBinder.Eval(o, field), CultureInfo.InvariantCulture) ?? "";
        }

        protected override object SaveViewState()
        {
            ViewState["_nodes"] = Pack(nodes);
            return base.SaveViewState();
        }

        private static ArrayList Pack(RadTreeNodeCollection list)
        {
            var packed = new ArrayList();
            foreach (RadTreeNode n in list)
                packed.Add(new object[] { n.Text, n.Value, n.NavigateUrl, Pack(n.Nodes) });
            return packed;
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            var packed = ViewState["_nodes"] as ArrayList;
            if (packed != null)
            {
                nodes.Clear();
                Unpack(packed, nodes);
            }
        }

        private static void Unpack(ArrayList packed, RadTreeNodeCollection into)
        {
            foreach (object[] x in packed)
            {
                var node = new RadTreeNode((string)x[0]) { Value = (string)x[1], NavigateUrl = (string)x[2] };
                into.Add(node);
                Unpack((ArrayList)x[3], node.Nodes);
            }
        }

        /// <summary>
        /// A drop in this stub raises no server event and can only reorder the top nodes, unlike
        /// Telerik's RadTreeView, which raises NodeDrop on the server when drag and drop is
        /// enabled.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string order = postCollection[postDataKey];
            if (string.IsNullOrEmpty(order))
                return false;
            var old = nodes.ToList();
            var moved = new List<RadTreeNode>();
            foreach (string s in order.Split(','))
            {
                int i;
                if (int.TryParse(s, out i) && i >= 0 && i < old.Count && !moved.Contains(old[i]))
                    moved.Add(old[i]);
            }
            if (moved.Count != old.Count)
                return false;
            nodes.Clear();
            foreach (RadTreeNode n in moved)
                nodes.Add(n);
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string field = ClientID + "_order";
            string drag = EnableDragAndDrop && IsEnabled
                ? " draggable=\"true\" ondragstart=\"event.dataTransfer.setData('text',''+this.getAttribute('data-i'));\" ondragover=\"event.preventDefault()\""
                  + " ondrop=\"event.preventDefault();var s=event.dataTransfer.getData('text');var u=this.parentNode;var a=u.querySelector('li[data-i=\\''+s+'\\']');"
                  + "if(a&&a!=this){u.insertBefore(a,this);}var o=[];for(var k=0;k<u.children.length;k++)o.push(u.children[k].getAttribute('data-i'));"
                  + "document.getElementById('" + field + "').value=o.join(',');\""
                : "";
            writer.Write("<ul class=\"rtUL\">");
            for (int i = 0; i < nodes.Count; i++)
            {
                writer.Write("<li data-i=\"" + i + "\"" + drag + ">");
                RenderNode(writer, nodes[i]);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
            if (EnableDragAndDrop)
                writer.Write("<input type=\"hidden\" id=\"" + field + "\" name=\"" + UniqueID + "\" value=\"\" />");
        }

        private void RenderNode(HtmlTextWriter writer, RadTreeNode node)
        {
            writer.Write(RadMenuItem.Link(this, node.Text, node.NavigateUrl, null).Replace("<span>", "<span data-value=\"" + HttpUtility.HtmlAttributeEncode(node.Value) + "\">"));
            if (node.Nodes.Count == 0)
                return;
            writer.Write("<ul>");
            foreach (RadTreeNode child in node.Nodes)
            {
                writer.Write("<li>");
                RenderNode(writer, child);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }
}
