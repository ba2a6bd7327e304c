// Stand-in for Telerik Reporting's web viewer Telerik.ReportViewer.WebForms.ReportViewer (commercial, not served).
// It shows the report's visible parameters as a form (a list for parameters with available values, a check box
// for Boolean ones, a text box otherwise) with a Preview button, and, once every parameter that needs a value has
// one, runs the report's data sources with the parameter values and renders their rows as HTML tables. The report
// set through ReportSource is kept in the session, as pages set it on the first request only.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Reporting;
using SqlDataSource = Telerik.Reporting.SqlDataSource;

namespace Telerik.ReportViewer.WebForms
{
    public class ReportViewer : WebControl
    {
        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        private string SessionKey { get { return "ReportViewer:" + Page.AppRelativeVirtualPath + ":" + UniqueID; } }

        public object ReportSource
        {
            get { return Page.Session[SessionKey]; }
            set { Page.Session[SessionKey] = value; }
        }

        private Report Report
        {
            get
            {
                var source = ReportSource as InstanceReportSource;
                return source == null ? null : source.ReportDocument as Report;
            }
        }

        // Preview: the posted values of the visible parameters
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Report report = Report;
            if (report == null || !Page.IsPostBack || Page.Request.Form[UniqueID + "$preview"] == null)
                return;
            foreach (ReportParameter p in report.ReportParameters.Where(p => p.Visible))
                p.Value = Parse(p, Page.Request.Form[UniqueID + "$" + p.Name]);
        }

        private static object Parse(ReportParameter p, string text)
        {
            if (p.Type == ReportParameterType.Boolean)
                return text != null;
            if (string.IsNullOrEmpty(text))
                return p.Type == ReportParameterType.String && p.AllowBlank ? "" : null;
            switch (p.Type)
            {
                case ReportParameterType.Integer:
                    long l;
                    return long.TryParse(text, out l) ? (object)l : null;
                case ReportParameterType.Float:
                    double d;
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d) ? (object)d : null;
                case ReportParameterType.DateTime:
                    DateTime t;
                    return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out t) ? (object)t : null;
            }
            return text;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            Report report = Report;
            if (report == null)
                return;
            RenderParameters(writer, report);
            if (report.ReportParameters.Any(p => p.Value == null && !p.AllowNull))
            {
                writer.Write("<p class=\"report-message\">Choose the parameter values and press Preview.</p>");
                return;
            }
            // The report's own data source appears as a single table above its items. In Telerik,
            // by contrast, the report's rows each repeat the detail section.
            var source = report.DataSource as SqlDataSource;
            if (source != null)
                RenderTable(writer, source, report);
            RenderItems(writer, report, report);
        }

        private void RenderParameters(HtmlTextWriter writer, Report report)
        {
            var visible = report.ReportParameters.Where(p => p.Visible).ToList();
            if (visible.Count == 0)
                return;
            writer.Write("<div class=\"report-parameters\">");
            foreach (ReportParameter p in visible)
            {
                string name = UniqueID + "$" + p.Name, id = ClientID + "_" + p.Name;
                writer.Write("<label for=\"{0}\">{1}</label> ", id, HttpUtility.HtmlEncode(p.Text));
                var items = p.AvailableValues.DataSource as IEnumerable;
                if (items != null)
                {
                    writer.Write("<select id=\"{0}\" name=\"{1}\"><option value=\"\"></option>", id, name);
                    foreach (object item in items)
                    {
                        string value = Convert.ToString(DataBinder.Eval(item, p.AvailableValues.ValueMember), CultureInfo.InvariantCulture);
                        writer.Write("<option value=\"{0}\"{1}>{2}</option>", HttpUtility.HtmlAttributeEncode(value),
                            value == Convert.ToString(p.Value, CultureInfo.InvariantCulture) ? " selected=\"selected\"" : "",
                            HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(item, p.AvailableValues.DisplayMember))));
                    }
                    writer.Write("</select> ");
                }
                else if (p.Type == ReportParameterType.Boolean)
                    writer.Write("<input type=\"checkbox\" id=\"{0}\" name=\"{1}\"{2} /> ", id, name, true.Equals(p.Value) ? " checked=\"checked\"" : "");
                else
                    writer.Write("<input type=\"text\" id=\"{0}\" name=\"{1}\" value=\"{2}\" /> ", id, name,
                        HttpUtility.HtmlAttributeEncode(Convert.ToString(p.Value, CultureInfo.CurrentCulture)));
            }
            writer.Write("<input type=\"submit\" name=\"{0}$preview\" value=\"Preview\" /></div>", UniqueID);
        }

        private static void RenderItems(HtmlTextWriter writer, ReportItemBase parent, Report report)
        {
            foreach (ReportItemBase item in parent.Items)
            {
                // Only bindings of the form "= Parameters.X.Value" are evaluated here. Any other
                // expression comes back as its own text, which is not true, so the item is hidden.
                // Telerik instead evaluates its full expression language. For example, "=
                // Parameters.ShowTotals.Value" shows the item when that Boolean parameter is
                // checked, but "= Parameters.Year.Value > 2000" always hides it.
                if (item.Bindings.Any(b => b.PropertyPath == "Visible" && !true.Equals(SqlDataSource.Evaluate(b.Expression, report.ReportParameters))))
                    continue;
                var textBox = item as Telerik.Reporting.TextBox;
                var table = item as Telerik.Reporting.Table;
                if (textBox != null)
                    writer.Write("<h3>{0}</h3>", HttpUtility.HtmlEncode(textBox.Value));
                else if (table != null && table.DataSource is SqlDataSource)
                    RenderTable(writer, (SqlDataSource)table.DataSource, report);
                RenderItems(writer, item, report);
            }
        }

        private static void RenderTable(HtmlTextWriter writer, SqlDataSource source, Report report)
        {
            DataTable data = source.Select(report.ReportParameters);
            writer.Write("<table class=\"report-table\" data-source=\"{0}\"><tr>", HttpUtility.HtmlAttributeEncode(source.Name));
            foreach (DataColumn column in data.Columns)
                writer.Write("<th>{0}</th>", HttpUtility.HtmlEncode(column.ColumnName));
            writer.Write("</tr>");
            foreach (DataRow row in data.Rows)
            {
                writer.Write("<tr>");
                foreach (object value in row.ItemArray)
                    writer.Write("<td>{0}</td>", HttpUtility.HtmlEncode(Format(value)));
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }

        private static string Format(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).TimeOfDay == TimeSpan.Zero ? ((DateTime)value).ToShortDateString() : ((DateTime)value).ToString("g");
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
