// Stand-in for Telerik.Web.UI input controls (commercial, not served): RadTextBox, RadNumericTextBox (Value as
// double?), RadDatePicker and RadDateTimePicker (SelectedDate in the DateInput formats), RadEditor (Content as a
// posted textarea) and RadColorPicker (an HTML colour input with the given palette). All are plain HTML
// inputs whose posted values are read back on postback.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    [ParseChildren(true), PersistChildren(false), ControlBuilder(typeof(ControlBuilder))]
    public class RadInputControl : TextBox
    {
        public string EmptyMessage { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(EmptyMessage))
                writer.AddAttribute("placeholder", EmptyMessage);
            base.AddAttributesToRender(writer);
        }
    }

    public class RadTextBox : RadInputControl
    {
    }

    public class NumberFormat
    {
        public int DecimalDigits { get; set; } = 2;
    }

    public class RadNumericTextBox : RadInputControl
    {
        private readonly NumberFormat numberFormat = new NumberFormat();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public NumberFormat NumberFormat { get { return numberFormat; } }

        public double? Value
        {
            get { return ViewState["Value"] as double?; }
            set { ViewState["Value"] = value.HasValue && numberFormat.DecimalDigits >= 0 ? Math.Round(value.Value, numberFormat.DecimalDigits) : value; }
        }

        /// <summary>The value in invariant notation ("1234.5"); text that is not a number clears the value.</summary>
        public override string Text
        {
            get { return Value.HasValue ? Value.Value.ToString("R", CultureInfo.InvariantCulture) : ""; }
            set
            {
                string s = (value ?? "").Trim().Replace(" ", "");
                if (s.IndexOf('.') < 0)
                    s = s.Replace(',', '.');
                double d;
                Value = double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : (double?)null;
            }
        }
    }

    public class DateInput
    {
        public string DateFormat { get; set; }
        public string DisplayDateFormat { get; set; }
    }

    /// <summary>
    /// This is a single text box with the display format as its placeholder, unlike Telerik's
    /// RadDatePicker, which pairs a date input with a popup calendar.
    /// </summary>
    [ParseChildren(true), PersistChildren(false), ControlBuilder(typeof(ControlBuilder))]
    public class RadDatePicker : TextBox
    {
        private readonly DateInput dateInput = new DateInput();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public DateInput DateInput { get { return dateInput; } }

        public bool EnableAjaxSkinRendering { get; set; }

        public DateTime? SelectedDate
        {
            get { return ViewState["SelectedDate"] as DateTime?; }
            set { ViewState["SelectedDate"] = value; }
        }

        protected virtual string DefaultFormat { get { return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; } }

        private string DisplayFormat { get { return dateInput.DisplayDateFormat ?? dateInput.DateFormat ?? DefaultFormat; } }

        /// <summary>The date in the display format; posted text in any of the formats sets SelectedDate.</summary>
        public override string Text
        {
            get { return SelectedDate.HasValue ? SelectedDate.Value.ToString(DisplayFormat, CultureInfo.CurrentCulture) : ""; }
            set
            {
                string s = (value ?? "").Trim();
                var formats = new List<string> { DisplayFormat, "yyyy-MM-dd", "yyyy-MM-ddTHH:mm", "yyyy-MM-dd HH:mm" };
                if (dateInput.DateFormat != null)
                    formats.Insert(0, dateInput.DateFormat);
                DateTime d;
                if (DateTime.TryParseExact(s, formats.ToArray(), CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d)
                    || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                    || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                    SelectedDate = d;
                else
                    SelectedDate = null;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute("placeholder", DisplayFormat);
            base.AddAttributesToRender(writer);
        }
    }

    public class RadDateTimePicker : RadDatePicker
    {
        protected override string DefaultFormat
        {
            get
            {
                DateTimeFormatInfo f = CultureInfo.CurrentCulture.DateTimeFormat;
                return f.ShortDatePattern + " " + f.ShortTimePattern;
            }
        }
    }

    /// <summary>
    /// This renders a plain textarea with a hidden field, unlike Telerik's RadEditor, which is a
    /// rich-text editor with its own toolbar and editing area.
    /// </summary>
    [ParseChildren(true, "Content"), PersistChildren(false), ValidationProperty("Content")]
    public class RadEditor : WebControl, IPostBackDataHandler
    {
        public RadEditor() : base(HtmlTextWriterTag.Textarea)
        {
        }

        /// <summary>The HTML the user wrote.</summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public string Content
        {
            get { return (string)ViewState["Content"] ?? ""; }
            set { ViewState["Content"] = value; }
        }

        /// <summary>The content as plain text, without its tags.</summary>
        public string Text
        {
            get { return HttpUtility.HtmlDecode(Regex.Replace(Regex.Replace(Content, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")).Trim(); }
        }

        /// <summary>
        /// The textarea itself is not posted; a hidden field posts its text URI-escaped, so that HTML passes the
        /// request validation.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "10");
            writer.AddAttribute("oninput", "document.getElementById('" + ClientID + "_content').value=encodeURIComponent(this.value)");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Content));
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            base.RenderEndTag(writer);
            writer.Write("<input type=\"hidden\" id=\"" + ClientID + "_content\" name=\"" + UniqueID + "\" value=\""
                + HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(Content)) + "\" />");
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null)
                return false;
            posted = Uri.UnescapeDataString(posted);
            if (posted == Content)
                return false;
            Content = posted;
            return true;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }
    }

    public class ColorPickerItem
    {
        [TypeConverter(typeof(WebColorConverter))]
        public Color Value { get; set; }

        public string Title { get; set; }
    }

    public class ColorPickerItemCollection : List<ColorPickerItem>
    {
    }

    /// <summary>
    /// This renders the browser's native colour input plus one button per palette item, unlike
    /// Telerik's RadColorPicker, which draws its own palette of colours.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadColorPicker : WebControl, IPostBackDataHandler
    {
        private readonly ColorPickerItemCollection items = new ColorPickerItemCollection();

        public RadColorPicker() : base(HtmlTextWriterTag.Span)
        {
        }

        public event EventHandler ColorChanged;

        public bool AutoPostBack { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ColorPickerItemCollection Items { get { return items; } }

        [TypeConverter(typeof(WebColorConverter))]
        public Color SelectedColor
        {
            get
            {
                string html = (string)ViewState["SelectedColor"];
                return string.IsNullOrEmpty(html) ? Color.Empty : ColorTranslator.FromHtml(html);
            }
            set { ViewState["SelectedColor"] = value.IsEmpty ? null : Hex(value); }
        }

        private static string Hex(Color c)
        {
            return "#" + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string postBack = AutoPostBack && Page != null ? Page.ClientScript.GetPostBackEventReference(this, "") : "";
            Color selected = SelectedColor;
            writer.Write("<input type=\"color\" id=\"" + ClientID + "_input\" name=\"" + UniqueID + "\" value=\""
                + (selected.IsEmpty ? "#000000" : Hex(selected)) + "\"" + (IsEnabled ? "" : " disabled=\"disabled\"")
                + (postBack.Length > 0 ? " onchange=\"" + postBack + "\"" : "") + " />");
            foreach (ColorPickerItem item in items)
            {
                string hex = Hex(item.Value);
                writer.Write("<button type=\"button\" title=\"" + HttpUtility.HtmlAttributeEncode(item.Title ?? hex)
                    + "\" style=\"background:" + hex + ";width:18px;height:18px;border:1px solid #888;margin:1px\" onclick=\"document.getElementById('"
                    + ClientID + "_input').value='" + hex + "';" + postBack + "\"></button>");
            }
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (string.IsNullOrEmpty(posted))
                return false;
            Color before = SelectedColor;
            Color after = ColorTranslator.FromHtml(posted);
            if (before.IsEmpty ? after.ToArgb() == Color.Black.ToArgb() : before.ToArgb() == after.ToArgb())
                return false;
            SelectedColor = after;
            return true;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            if (ColorChanged != null)
                ColorChanged(this, EventArgs.Empty);
        }
    }
}
