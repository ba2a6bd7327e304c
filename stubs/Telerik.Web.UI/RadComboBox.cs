// Stand-in for Telerik.Web.UI RadComboBox (commercial, not served): a drop-down list (or, with CheckBoxes, a
// list of check boxes) whose items come from markup, code or data binding. It keeps code-made items in
// ViewState, takes the posted selection back, and raises SelectedIndexChanged (posting back at once with
// AutoPostBack).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    [ParseChildren(true), PersistChildren(false)]
    public class RadComboBoxItem : Control
    {
        public RadComboBoxItem()
        {
        }

        public RadComboBoxItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
        public bool Selected { get; set; }
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class RadComboBoxItemCollection : List<RadComboBoxItem>
    {
    }

    /// <summary>
    /// These event args carry no data, unlike Telerik's RadComboBoxSelectedIndexChangedEventArgs,
    /// which give the new and old text and value of the selection.
    /// </summary>
    public class RadComboBoxSelectedIndexChangedEventArgs : EventArgs
    {
    }

    public delegate void RadComboBoxSelectedIndexChangedEventHandler(object sender, RadComboBoxSelectedIndexChangedEventArgs e);

    [ParseChildren(true), PersistChildren(false), ValidationProperty("SelectedValue")]
    public class RadComboBox : WebControl, IPostBackDataHandler
    {
        private readonly RadComboBoxItemCollection items = new RadComboBoxItemCollection();
        private string customText;
        private string pendingValue;
        private int savedCount = -1;

        public RadComboBox() : base(HtmlTextWriterTag.Select)
        {
        }

        public event RadComboBoxSelectedIndexChangedEventHandler SelectedIndexChanged;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadComboBoxItemCollection Items { get { return items; } }

        [Browsable(false)]
        public object DataSource { get; set; }

        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public bool AppendDataBoundItems { get; set; }
        public bool AutoPostBack { get; set; }
        public bool CheckBoxes { get; set; }
        public string EmptyMessage { get; set; }

        public int SelectedIndex
        {
            get
            {
                int i = items.FindIndex(x => x.Selected);
                return i >= 0 || CheckBoxes || !string.IsNullOrEmpty(EmptyMessage) || items.Count == 0 ? i : 0;
            }
            set
            {
                for (int i = 0; i < items.Count; i++)
                    items[i].Selected = i == value;
            }
        }

        public string SelectedValue
        {
            get
            {
                int i = SelectedIndex;
                return i >= 0 ? items[i].Value : "";
            }
            set
            {
                int i = items.FindIndex(x => x.Value == value);
                if (i >= 0 || string.IsNullOrEmpty(value))
                    SelectedIndex = i;
                pendingValue = i >= 0 ? null : value;
            }
        }

        public RadComboBoxItem SelectedItem
        {
            get
            {
                int i = SelectedIndex;
                return i >= 0 ? items[i] : null;
            }
        }

        /// <summary>The text of the selected item; setting it selects the item with that text.</summary>
        public string Text
        {
            get
            {
                int i = SelectedIndex;
                return i >= 0 ? items[i].Text : customText ?? "";
            }
            set
            {
                int i = items.FindIndex(x => x.Text == value);
                if (i >= 0)
                    SelectedIndex = i;
                else
                    customText = value;
            }
        }

        public RadComboBoxItem FindItemByText(string text)
        {
            return items.Find(x => x.Text == text);
        }

        public RadComboBoxItem FindItemByValue(string value)
        {
            return items.Find(x => x.Value == value);
        }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            if (!AppendDataBoundItems)
                items.Clear();
            object source = DataSource is IListSource ? ((IListSource)DataSource).GetList() : DataSource;
            if (source is IEnumerable)
                foreach (object o in (IEnumerable)source)
                {
                    string text = string.IsNullOrEmpty(DataTextField) ? Convert.ToString(o) : Convert.ToString(DataBinder.Eval(o, DataTextField));
                    string value = string.IsNullOrEmpty(DataValueField) ? text : Convert.ToString(DataBinder.Eval(o, DataValueField));
                    items.Add(new RadComboBoxItem(text, value));
                }
            if (pendingValue != null)
                SelectedValue = pendingValue;
            savedCount = -2;
        }

        protected override void TrackViewState()
        {
            base.TrackViewState();
            savedCount = items.Count;
        }

        /// <summary>Items that code added, removed or bound are kept; markup items are parsed again each request.</summary>
        protected override object SaveViewState()
        {
            if (savedCount != items.Count || ViewState["_items"] != null)
                ViewState["_items"] = Pack();
            ViewState["_sel"] = SelectedIndex;
            ViewState["_text"] = customText;
            return base.SaveViewState();
        }

        private ArrayList Pack()
        {
            var list = new ArrayList();
            foreach (RadComboBoxItem item in items)
                list.Add(new object[] { item.Text, item.Value, item.Selected, item.Checked, item.Enabled });
            return list;
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            var list = ViewState["_items"] as ArrayList;
            if (list != null)
            {
                items.Clear();
                foreach (object[] x in list)
                    items.Add(new RadComboBoxItem((string)x[0], (string)x[1]) { Selected = (bool)x[2], Checked = (bool)x[3], Enabled = (bool)x[4] });
            }
            customText = ViewState["_text"] as string;
            if (ViewState["_sel"] is int)
                SelectedIndex = (int)ViewState["_sel"];
            savedCount = items.Count;
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (!IsEnabled)
                return false;
            if (CheckBoxes)
            {
                var posted = new HashSet<string>(postCollection.GetValues(postDataKey) ?? new string[0]);
                bool changed = false;
                foreach (RadComboBoxItem item in items)
                {
                    bool c = posted.Contains(item.Value);
                    changed |= c != item.Checked;
                    item.Checked = c;
                }
                return changed;
            }
            string value = postCollection[postDataKey];
            if (value == null)
                return false;
            int before = SelectedIndex;
            int after = items.FindIndex(x => x.Value == value);
            SelectedIndex = after;
            return before != after;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new RadComboBoxSelectedIndexChangedEventArgs());
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
                Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// The control renders a native select element (or a div of check boxes), whereas Telerik's
        /// RadComboBox renders its own div-based text input and drop-down list.
        /// </summary>
        protected override HtmlTextWriterTag TagKey { get { return CheckBoxes ? HtmlTextWriterTag.Div : HtmlTextWriterTag.Select; } }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!CheckBoxes)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                if (AutoPostBack && Page != null)
                    writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, ""));
            }
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int selected = SelectedIndex;
            if (!CheckBoxes && !string.IsNullOrEmpty(EmptyMessage))
                writer.Write("<option value=\"\">" + HttpUtility.HtmlEncode(EmptyMessage) + "</option>");
            for (int i = 0; i < items.Count; i++)
            {
                RadComboBoxItem item = items[i];
                string value = HttpUtility.HtmlAttributeEncode(item.Value);
                string text = HttpUtility.HtmlEncode(item.Text);
                if (CheckBoxes)
                {
                    string id = ClientID + "_" + i;
                    writer.Write("<label for=\"" + id + "\"><input type=\"checkbox\" id=\"" + id + "\" name=\"" + UniqueID + "\" value=\"" + value + "\""
                        + (item.Checked ? " checked=\"checked\"" : "") + (item.Enabled && IsEnabled ? "" : " disabled=\"disabled\"")
                        + (AutoPostBack && Page != null ? " onclick=\"" + Page.ClientScript.GetPostBackEventReference(this, "") + "\"" : "")
                        + " />" + text + "</label><br />");
                }
                else
                    writer.Write("<option value=\"" + value + "\"" + (i == selected ? " selected=\"selected\"" : "")
                        + (item.Enabled ? "" : " disabled=\"disabled\"") + ">" + text + "</option>");
            }
        }
    }
}
