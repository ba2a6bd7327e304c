// Stand-in for Telerik.Web.UI grid columns (commercial, not served): the column types a RadGrid declares in
// markup (bound, numeric, date, check-box, hyperlink, button and template columns). Each column builds the
// controls of its cells, fills them from a data item and gives the text that an export writes.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum GridAggregateFunction { None, Sum, Min, Max, Avg, Count, Custom }

    public enum GridButtonColumnType { LinkButton, PushButton, ImageButton }

    public abstract class GridColumn
    {
        private string uniqueName;
        private readonly TableItemStyle headerStyle = new TableItemStyle();
        private readonly TableItemStyle itemStyle = new TableItemStyle();
        private readonly TableItemStyle footerStyle = new TableItemStyle();

        public string UniqueName
        {
            get { return uniqueName ?? DefaultUniqueName ?? ""; }
            set { uniqueName = value; }
        }

        public string HeaderText { get; set; } = "";
        public string FooterText { get; set; }
        public bool Visible { get; set; } = true;
        public GridAggregateFunction Aggregate { get; set; }
        public string FooterAggregateFormatString { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle HeaderStyle { get { return headerStyle; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle ItemStyle { get { return itemStyle; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle FooterStyle { get { return footerStyle; } }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridFilteringItem))]
        public ITemplate FilterTemplate { get; set; }

        protected virtual string DefaultUniqueName { get { return null; } }

        /// <summary>The field an aggregate in the footer is computed over.</summary>
        internal virtual string AggregateField { get { return null; } }

        internal virtual bool IsDataColumn { get { return true; } }

        internal virtual void InitializeHeaderCell(TableCell cell)
        {
            cell.Text = HeaderText;
        }

        /// <summary>Creates the controls of a data cell; runs when the row is bound and when it is re-created on postback.</summary>
        internal virtual void InitializeCell(TableCell cell, GridItem item)
        {
        }

        /// <summary>Fills the cell from the data item (only when the row is bound).</summary>
        internal virtual void BindCell(TableCell cell, GridItem item, object dataItem)
        {
        }

        internal static string Format(object value, string format)
        {
            if (value == null || value is DBNull)
                return "";
            return string.IsNullOrEmpty(format) ? Convert.ToString(value) : string.Format(format, value);
        }

        /// <summary>The plain text of a cell: its Text, or the text of the controls it holds.</summary>
        internal static string CellText(Control cell)
        {
            var tc = cell as TableCell;
            if (tc != null && !tc.HasControls())
                return tc.Text;
            var sb = new StringBuilder();
            foreach (Control c in cell.Controls)
            {
                if (!c.Visible)
                    continue;
                if (c is CheckBox)
                    sb.Append(((CheckBox)c).Checked ? "True" : "False");
                else if (c is ITextControl)
                    sb.Append(((ITextControl)c).Text);
                else if (c is HyperLink)
                    sb.Append(((HyperLink)c).Text);
                else if (c is IButtonControl)
                    sb.Append(((IButtonControl)c).Text);
                else if (c is DataBoundLiteralControl)
                    sb.Append(((DataBoundLiteralControl)c).Text);
                else
                    sb.Append(CellText(c));
            }
            return sb.ToString().Trim();
        }
    }

    public class GridBoundColumn : GridColumn
    {
        public string DataField { get; set; }
        public string DataFormatString { get; set; }

        protected override string DefaultUniqueName { get { return DataField; } }

        internal override string AggregateField { get { return DataField; } }

        internal override void BindCell(TableCell cell, GridItem item, object dataItem)
        {
            if (!string.IsNullOrEmpty(DataField))
                cell.Text = Format(RadGrid.Eval(dataItem, DataField), DataFormatString);
        }
    }

    /// <summary>
    /// This adds nothing to GridBoundColumn, so cells show DataFormatString text only. In Telerik
    /// the column edits through a numeric input control.
    /// </summary>
    public class GridNumericColumn : GridBoundColumn
    {
    }

    /// <summary>
    /// This adds nothing to GridBoundColumn, so cells show DataFormatString text only. In Telerik
    /// the column edits and filters through a date picker.
    /// </summary>
    public class GridDateTimeColumn : GridBoundColumn
    {
    }

    public class GridCheckBoxColumn : GridColumn
    {
        public string DataField { get; set; }

        protected override string DefaultUniqueName { get { return DataField; } }

        internal override void InitializeCell(TableCell cell, GridItem item)
        {
            cell.Controls.Add(new CheckBox { Enabled = false });
        }

        internal override void BindCell(TableCell cell, GridItem item, object dataItem)
        {
            object v = RadGrid.Eval(dataItem, DataField);
            ((CheckBox)cell.Controls[0]).Checked = v != null && !(v is DBNull) && Convert.ToBoolean(v);
        }
    }

    public class GridHyperLinkColumn : GridColumn
    {
        public string Text { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }
        public string DataTextField { get; set; }
        public string DataTextFormatString { get; set; }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] DataNavigateUrlFields { get; set; }

        public string DataNavigateUrlFormatString { get; set; }

        protected override string DefaultUniqueName { get { return DataTextField; } }

        internal override void InitializeCell(TableCell cell, GridItem item)
        {
            cell.Controls.Add(new HyperLink { Text = Text, NavigateUrl = NavigateUrl, Target = Target });
        }

        internal override void BindCell(TableCell cell, GridItem item, object dataItem)
        {
            var link = (HyperLink)cell.Controls[0];
            if (!string.IsNullOrEmpty(DataTextField))
                link.Text = Format(RadGrid.Eval(dataItem, DataTextField), DataTextFormatString);
            if (DataNavigateUrlFields != null && DataNavigateUrlFields.Length > 0)
            {
                var values = new object[DataNavigateUrlFields.Length];
                for (int i = 0; i < values.Length; i++)
                    values[i] = RadGrid.Eval(dataItem, DataNavigateUrlFields[i]);
                link.NavigateUrl = string.IsNullOrEmpty(DataNavigateUrlFormatString)
                    ? Convert.ToString(values[0]) : string.Format(DataNavigateUrlFormatString, values);
            }
        }
    }

    public class GridButtonColumn : GridColumn
    {
        public string CommandName { get; set; } = "";
        public string CommandArgument { get; set; } = "";
        public string Text { get; set; } = "";
        public string ImageUrl { get; set; }
        public string ConfirmText { get; set; }
        public string DataTextField { get; set; }
        public string DataTextFormatString { get; set; }
        public GridButtonColumnType ButtonType { get; set; }
        public string ButtonCssClass { get; set; }

        internal override bool IsDataColumn { get { return false; } }

        internal override void InitializeCell(TableCell cell, GridItem item)
        {
            WebControl button;
            switch (ButtonType)
            {
                case GridButtonColumnType.PushButton:
                    button = new Button { Text = Text, CommandName = CommandName, CommandArgument = CommandArgument, CausesValidation = false };
                    break;
                case GridButtonColumnType.ImageButton:
                    button = new ImageButton { ImageUrl = ImageUrl, AlternateText = Text, ToolTip = Text, CommandName = CommandName, CommandArgument = CommandArgument, CausesValidation = false };
                    break;
                default:
                    button = new LinkButton { Text = Text, CommandName = CommandName, CommandArgument = CommandArgument, CausesValidation = false };
                    break;
            }
            if (!string.IsNullOrEmpty(ButtonCssClass))
                button.CssClass = ButtonCssClass;
            if (!string.IsNullOrEmpty(ConfirmText))
                button.Attributes["onclick"] = "if(!confirm('" + ConfirmText.Replace("\\", "\\\\").Replace("'", "\\'") + "'))return false;";
            cell.Controls.Add(button);
        }

        internal override void BindCell(TableCell cell, GridItem item, object dataItem)
        {
            if (string.IsNullOrEmpty(DataTextField))
                return;
            string text = Format(RadGrid.Eval(dataItem, DataTextField), DataTextFormatString);
            var control = cell.Controls[0];
            if (control is LinkButton) ((LinkButton)control).Text = text;
            else if (control is Button) ((Button)control).Text = text;
            else if (control is ImageButton) ((ImageButton)control).AlternateText = text;
        }
    }

    public class GridTemplateColumn : GridColumn
    {
        public string DataField { get; set; }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridDataItem))]
        public ITemplate ItemTemplate { get; set; }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridItem))]
        public ITemplate HeaderTemplate { get; set; }

        protected override string DefaultUniqueName { get { return DataField; } }

        internal override string AggregateField { get { return DataField; } }

        internal override void InitializeHeaderCell(TableCell cell)
        {
            if (HeaderTemplate != null)
                HeaderTemplate.InstantiateIn(cell);
            else
                base.InitializeHeaderCell(cell);
        }

        internal override void InitializeCell(TableCell cell, GridItem item)
        {
            if (ItemTemplate != null)
                ItemTemplate.InstantiateIn(cell);
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        /// <summary>The column with that UniqueName, or null.</summary>
        public GridColumn FindByUniqueNameSafe(string uniqueName)
        {
            foreach (GridColumn c in this)
                if (string.Equals(c.UniqueName, uniqueName, StringComparison.Ordinal))
                    return c;
            return null;
        }

        internal GridColumn FindByUniqueName(string uniqueName)
        {
            GridColumn c = FindByUniqueNameSafe(uniqueName);
            if (c == null)
                throw new GridException("Cannot find a column with UniqueName '" + uniqueName + "'");
            return c;
        }
    }
}
