// Stand-in for Telerik.Web.UI RadGrid (commercial, not served): a data grid built on System.Web.UI.WebControls.
// It binds through NeedDataSource (when the page set no DataSource) or through DataSource + DataBind, renders a
// plain HTML table of the columns declared in markup, keeps the row count, data keys, column visibility and
// expanded rows in ViewState and re-creates its rows on postback so that the row buttons raise ItemCommand.
// It pages, shows a filter row, a footer with aggregates and nested views, posts back row clicks and row drops,
// and exports its rows as an HTML document (Excel/Word/PDF) or CSV through GridExporting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    [ParseChildren(true), PersistChildren(false)]
    public class RadGrid : WebControl, INamingContainer, IPostBackEventHandler
    {
        public const string DeleteCommandName = "Delete";
        public const string SelectCommandName = "Select";
        public const string ExpandCollapseCommandName = "ExpandCollapse";
        public const string PageCommandName = "Page";
        public const string RowClickCommandName = "RowClick";

        private readonly GridTableView masterTableView;
        private readonly GridClientSettings clientSettings = new GridClientSettings();
        private readonly GridExportSettings exportSettings = new GridExportSettings();
        internal List<object[]> keyValues = new List<object[]>();
        private readonly HashSet<int> expanded = new HashSet<int>();
        private object dataSource;
        private bool dataSourcePending;
        private bool boundThisRequest;
        private bool ignorePaging;

        public RadGrid()
        {
            masterTableView = new GridTableView(this) { ID = "ctl00", Width = Unit.Percentage(100) };
        }

        public event GridNeedDataSourceEventHandler NeedDataSource;
        public event GridCommandEventHandler ItemCommand;
        public event GridItemEventHandler ItemCreated;
        public event GridItemEventHandler ItemDataBound;
        public event GridDragDropEventHandler RowDrop;
        public event GridCustomAggregateEventHandler CustomAggregate;
        public event GridExportingEventHandler GridExporting;
        public event ExportCellFormattingEventHandler ExportCellFormatting;

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridTableView MasterTableView { get { return masterTableView; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridClientSettings ClientSettings { get { return clientSettings; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridExportSettings ExportSettings { get { return exportSettings; } }

        [Browsable(false)]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                dataSourcePending = true;
            }
        }

        public GridDataItemCollection Items { get { return masterTableView.Items; } }

        public bool AllowPaging { get; set; }
        public int PageSize { get; set; } = 10;
        public bool AllowCustomPaging { get; set; }
        public int VirtualItemCount { get; set; }
        public bool AllowFilteringByColumn { get; set; }

        /// <summary>With no columns declared, a bound column is made for each simple property of the data.</summary>
        public bool AutoGenerateColumns { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool EnableAjaxSkinRendering { get; set; }

        public GridLines GridLines
        {
            get { return masterTableView.GridLines; }
            set { masterTableView.GridLines = value; }
        }

        public int CurrentPageIndex
        {
            get { return (int?)ViewState["CurrentPageIndex"] ?? 0; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        private int PageCount
        {
            get { return (int?)ViewState["_pc"] ?? 1; }
            set { ViewState["_pc"] = value; }
        }

        /// <summary>Binds the grid; with no DataSource set it asks for one through NeedDataSource.</summary>
        public override void DataBind()
        {
            if (dataSource == null)
                OnNeedDataSource(new GridNeedDataSourceEventArgs());
            OnDataBinding(EventArgs.Empty);
            BindRows();
        }

        /// <summary>Drops the current data and binds again through NeedDataSource.</summary>
        public void Rebind()
        {
            dataSource = null;
            DataBind();
        }

        protected virtual void OnNeedDataSource(GridNeedDataSourceEventArgs e)
        {
            if (NeedDataSource != null)
                NeedDataSource(this, e);
        }

        protected virtual void OnItemCommand(GridCommandEventArgs e)
        {
            if (ItemCommand != null)
                ItemCommand(this, e);
        }

        protected virtual void OnItemCreated(GridItemEventArgs e)
        {
            if (ItemCreated != null)
                ItemCreated(this, e);
        }

        protected virtual void OnItemDataBound(GridItemEventArgs e)
        {
            if (ItemDataBound != null)
                ItemDataBound(this, e);
        }

        internal static object Eval(object dataItem, string path)
        {
            object value = dataItem;
            foreach (string part in path.Split('.'))
            {
                if (value == null || value is DBNull)
                    return null;
                value = DataBinder.GetPropertyValue(value, part);
            }
            return value;
        }

        internal bool IsExpanded(int index)
        {
            return expanded.Contains(index);
        }

        internal void SetExpanded(int index, bool value)
        {
            if (value)
                expanded.Add(index);
            else
                expanded.Remove(index);
        }

        private void BindRows()
        {
            var all = new List<object>();
            object source = dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource;
            if (source is IEnumerable && !(source is string))
                foreach (object o in (IEnumerable)source)
                    all.Add(o);
            else if (source != null)
                all.Add(source);

            List<object> page = all;
            int pageCount = 1;
            if (AllowPaging && !ignorePaging && PageSize > 0)
            {
                int total = AllowCustomPaging ? VirtualItemCount : all.Count;
                pageCount = Math.Max(1, (total + PageSize - 1) / PageSize);
                if (CurrentPageIndex >= pageCount)
                    CurrentPageIndex = pageCount - 1;
                if (!AllowCustomPaging)
                    page = all.Skip(CurrentPageIndex * PageSize).Take(PageSize).ToList();
            }
            PageCount = pageCount;

            // AutoGenerateColumns is false unless the page sets it in this stub, while Telerik's
            // RadGrid generates columns by default, so markup that relies on that default gets no
            // generated columns here.
            if (AutoGenerateColumns && masterTableView.Columns.Count == 0 && page.Count > 0)
            {
                var fields = TypeDescriptor.GetProperties(page[0]).Cast<PropertyDescriptor>()
                    .Where(p => p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)
                        || p.PropertyType == typeof(decimal) || p.PropertyType == typeof(DateTime) || Nullable.GetUnderlyingType(p.PropertyType) != null)
                    .Select(p => p.Name).ToList();
                ViewState["_ag"] = string.Join(",", fields);
                GenerateColumns();
            }

            string[] names = masterTableView.DataKeyNames ?? new string[0];
            keyValues = page.Select(d => names.Select(n => Eval(d, n)).ToArray()).ToList();
            ViewState["_k"] = new ArrayList(keyValues);
            ViewState["_n"] = page.Count;
            expanded.RemoveWhere(i => i >= page.Count);

            CreateRows(page, all);
            dataSourcePending = false;
            boundThisRequest = true;
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            Controls.Add(masterTableView);
        }

        private void GenerateColumns()
        {
            string fields = ViewState["_ag"] as string;
            if (!string.IsNullOrEmpty(fields) && masterTableView.Columns.Count == 0)
                foreach (string f in fields.Split(','))
                    masterTableView.Columns.Add(new GridBoundColumn { DataField = f, HeaderText = f });
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            GenerateColumns();
            var keys = ViewState["_k"] as ArrayList;
            if (keys != null)
                keyValues = keys.Cast<object[]>().ToList();
            string visibility = ViewState["_cv"] as string;
            if (visibility != null && visibility.Length == masterTableView.Columns.Count)
                for (int i = 0; i < visibility.Length; i++)
                    masterTableView.Columns[i].Visible = visibility[i] == '1';
            expanded.Clear();
            string open = ViewState["_x"] as string;
            if (!string.IsNullOrEmpty(open))
                foreach (string s in open.Split(','))
                    expanded.Add(int.Parse(s, CultureInfo.InvariantCulture));
            if (ViewState["_n"] is int)
                CreateRows(null, null);
        }

        protected override object SaveViewState()
        {
            ViewState["_cv"] = new string(masterTableView.Columns.Select(c => c.Visible ? '1' : '0').ToArray());
            ViewState["_x"] = string.Join(",", expanded.Select(i => i.ToString(CultureInfo.InvariantCulture)));
            return base.SaveViewState();
        }

        /// <summary>
        /// Builds the rows: from the data when binding, or (data == null) the same structure from ViewState on
        /// postback, whose child controls then take back their own state.
        /// </summary>
        private void CreateRows(List<object> data, List<object> all)
        {
            EnsureChildControls();
            masterTableView.Rows.Clear();
            masterTableView.items.Clear();
            masterTableView.allItems.Clear();

            GridColumnCollection columns = masterTableView.Columns;
            bool nested = masterTableView.NestedViewTemplate != null;
            int count = data != null ? data.Count : (int)ViewState["_n"];
            int span = columns.Count + (nested ? 1 : 0);

            if (ShowHeader)
            {
                var header = AddItem(new GridItem(masterTableView, GridItemType.Header, -1));
                if (nested)
                    header.Cells.Add(new TableHeaderCell());
                foreach (GridColumn column in columns)
                {
                    var cell = new TableHeaderCell();
                    header.Cells.Add(cell);
                    header.cellsByName[column.UniqueName] = cell;
                    column.InitializeHeaderCell(cell);
                }
                OnItemCreated(new GridItemEventArgs(header));
            }

            if (AllowFilteringByColumn)
            {
                var filter = (GridFilteringItem)AddItem(new GridFilteringItem(masterTableView));
                if (nested)
                    filter.Cells.Add(new TableCell());
                foreach (GridColumn column in columns)
                {
                    var cell = new TableCell();
                    filter.Cells.Add(cell);
                    filter.cellsByName[column.UniqueName] = cell;
                    // Without a FilterTemplate the filter cell stays empty in this stub, whereas
                    // Telerik's RadGrid puts a filter text box and a filter menu button in the
                    // cell of each filterable column.
                    if (column.FilterTemplate != null)
                        column.FilterTemplate.InstantiateIn(cell);
                }
                OnItemCreated(new GridItemEventArgs(filter));
            }

            for (int i = 0; i < count; i++)
            {
                object dataItem = data != null ? data[i] : null;
                var item = (GridDataItem)AddItem(new GridDataItem(masterTableView, i % 2 == 0 ? GridItemType.Item : GridItemType.AlternatingItem, i));
                masterTableView.items.Add(item);
                item.DataItem = dataItem;
                if (nested)
                {
                    var expandCell = new TableCell();
                    item.Cells.Add(expandCell);
                    expandCell.Controls.Add(new LinkButton { CommandName = ExpandCollapseCommandName, CausesValidation = false });
                }
                foreach (GridColumn column in columns)
                {
                    var cell = new TableCell();
                    item.Cells.Add(cell);
                    item.cellsByName[column.UniqueName] = cell;
                    column.InitializeCell(cell, item);
                }
                OnItemCreated(new GridItemEventArgs(item));
                if (data != null)
                {
                    for (int c = 0; c < columns.Count; c++)
                        columns[c].BindCell(item.Cells[c + (nested ? 1 : 0)], item, dataItem);
                    item.DataBind();
                    OnItemDataBound(new GridItemEventArgs(item));
                }

                if (nested)
                {
                    var view = AddItem(new GridNestedViewItem(masterTableView, i));
                    view.DataItem = dataItem;
                    var cell = new TableCell { ColumnSpan = span };
                    view.Cells.Add(cell);
                    masterTableView.NestedViewTemplate.InstantiateIn(cell);
                    OnItemCreated(new GridItemEventArgs(view));
                    if (data != null)
                        view.DataBind();
                }
            }

            if (count == 0)
            {
                var none = AddItem(new GridItem(masterTableView, GridItemType.NoRecordsItem, -1));
                none.Cells.Add(new TableCell { ColumnSpan = Math.Max(1, span), Text = HttpUtility.HtmlEncode(masterTableView.NoMasterRecordsText) });
            }

            if (ShowFooter)
            {
                var footer = AddItem(new GridItem(masterTableView, GridItemType.Footer, -1));
                if (nested)
                    footer.Cells.Add(new TableCell());
                foreach (GridColumn column in columns)
                {
                    var cell = new TableCell();
                    footer.Cells.Add(cell);
                    footer.cellsByName[column.UniqueName] = cell;
                    if (data != null)
                        cell.Text = FooterText(column, all);
                }
                OnItemCreated(new GridItemEventArgs(footer));
            }

            // The pager here is only a row of page-number links, whereas Telerik's default pager
            // also has first, previous, next and last buttons.
            if (AllowPaging && PageCount > 1)
            {
                var pager = AddItem(new GridItem(masterTableView, GridItemType.Pager, -1));
                var cell = new TableCell { ColumnSpan = Math.Max(1, span) };
                pager.Cells.Add(cell);
                for (int p = 0; p < PageCount; p++)
                {
                    string number = (p + 1).ToString(CultureInfo.InvariantCulture);
                    if (p == CurrentPageIndex)
                        cell.Controls.Add(new Label { Text = number, CssClass = "rgCurrentPage" });
                    else
                        cell.Controls.Add(new LinkButton { Text = number, CommandName = PageCommandName, CommandArgument = number, CausesValidation = false });
                    cell.Controls.Add(new LiteralControl(" "));
                }
                OnItemCreated(new GridItemEventArgs(pager));
            }
        }

        private GridItem AddItem(GridItem item)
        {
            item.ID = (item.ItemType == GridItemType.Item || item.ItemType == GridItemType.AlternatingItem ? "i"
                : item.ItemType == GridItemType.NestedView ? "n" : item.ItemType.ToString())
                + (item.ItemIndex >= 0 ? item.ItemIndex.ToString(CultureInfo.InvariantCulture) : "");
            masterTableView.Rows.Add(item);
            masterTableView.allItems.Add(item);
            return item;
        }

        private string FooterText(GridColumn column, List<object> all)
        {
            switch (column.Aggregate)
            {
                case GridAggregateFunction.None:
                    return column.FooterText ?? "";
                case GridAggregateFunction.Custom:
                    var args = new GridCustomAggregateEventArgs(column);
                    if (CustomAggregate != null)
                        CustomAggregate(this, args);
                    return FormatAggregate(column, args.Result);
                case GridAggregateFunction.Count:
                    return FormatAggregate(column, all.Count);
            }
            var values = new List<decimal>();
            if (column.AggregateField != null)
                foreach (object d in all)
                {
                    object v = Eval(d, column.AggregateField);
                    if (v != null && !(v is DBNull))
                        values.Add(Convert.ToDecimal(v, CultureInfo.CurrentCulture));
                }
            object result = null;
            if (column.Aggregate == GridAggregateFunction.Sum)
                result = values.Sum();
            else if (values.Count > 0)
                result = column.Aggregate == GridAggregateFunction.Min ? values.Min()
                    : column.Aggregate == GridAggregateFunction.Max ? values.Max() : values.Average();
            return FormatAggregate(column, result);
        }

        private static string FormatAggregate(GridColumn column, object result)
        {
            if (result == null)
                return column.FooterText ?? "";
            string text = GridColumn.Format(result, column.FooterAggregateFormatString);
            return string.IsNullOrEmpty(column.FooterText) ? text : column.FooterText + text;
        }

        protected override void OnPreRender(EventArgs e)
        {
            EnsureChildControls();
            // A DataSource set after the last bind (a NeedDataSource handler called by the page itself) is bound
            // now; a grid never bound asks for its data.
            if (dataSourcePending || (!boundThisRequest && !(ViewState["_n"] is int)))
                DataBind();
            base.OnPreRender(e);
            if (Page != null && (clientSettings.EnablePostBackOnRowClick || clientSettings.AllowRowsDragDrop))
            {
                Page.ClientScript.GetPostBackEventReference(this, "");
                if (clientSettings.AllowRowsDragDrop)
                    Page.ClientScript.RegisterClientScriptBlock(typeof(RadGrid), "drag", DragScript, true);
            }
        }

        private const string DragScript =
            "function radGridDragStart(e,i){e.dataTransfer.setData('text',''+i);}" +
            "function radGridDrop(e,target,field,i){e.preventDefault();var s=e.dataTransfer.getData('text');if(s===''||s==null)return;" +
            "var r=e.currentTarget.getBoundingClientRect();var below=(e.clientY-r.top)>r.height/2;" +
            "document.getElementById(field).value=s+','+i+','+(below?'Below':'Above');__doPostBack(target,'RowDrop');}";

        protected override void Render(HtmlTextWriter writer)
        {
            GridColumnCollection columns = masterTableView.Columns;
            int offset = masterTableView.NestedViewTemplate != null ? 1 : 0;
            foreach (GridItem item in masterTableView.allItems)
            {
                if (item is GridNestedViewItem)
                {
                    item.Visible = IsExpanded(item.ItemIndex);
                    continue;
                }
                if (item.ItemType == GridItemType.NoRecordsItem || item.ItemType == GridItemType.Pager)
                    continue;
                if (offset == 1 && item is GridDataItem && item.Cells[0].Controls.Count > 0)
                    ((LinkButton)item.Cells[0].Controls[0]).Text = item.Expanded ? "&minus;" : "+";
                for (int c = 0; c < columns.Count && c + offset < item.Cells.Count; c++)
                {
                    TableCell cell = item.Cells[c + offset];
                    cell.Visible = columns[c].Visible;
                    cell.MergeStyle(item.ItemType == GridItemType.Header ? columns[c].HeaderStyle
                        : item.ItemType == GridItemType.Footer ? columns[c].FooterStyle : columns[c].ItemStyle);
                    if (item.ItemType != GridItemType.Header && !cell.HasControls() && string.IsNullOrEmpty(cell.Text))
                        cell.Text = "&nbsp;";
                }
                if (item is GridDataItem && Page != null)
                {
                    foreach (GridButtonColumn column in columns.OfType<GridButtonColumn>())
                        Page.ClientScript.RegisterForEventValidation(UniqueID,
                            FireCommand + column.CommandName + ":" + item.ItemIndex.ToString(CultureInfo.InvariantCulture));
                    if (clientSettings.EnablePostBackOnRowClick)
                    {
                        string argument = RowClickCommandName + ":" + item.ItemIndex.ToString(CultureInfo.InvariantCulture);
                        Page.ClientScript.RegisterForEventValidation(UniqueID, argument);
                        item.Attributes["onclick"] = "var t=(event.target||event.srcElement);if(!/^(A|INPUT|BUTTON|SELECT|TEXTAREA|IMG)$/.test(t.tagName)){"
                            + Page.ClientScript.GetPostBackEventReference(this, argument) + "}";
                    }
                    if (clientSettings.AllowRowsDragDrop)
                    {
                        string i = item.ItemIndex.ToString(CultureInfo.InvariantCulture);
                        item.Attributes["draggable"] = "true";
                        item.Attributes["ondragstart"] = "radGridDragStart(event," + i + ")";
                        item.Attributes["ondragover"] = "event.preventDefault()";
                        item.Attributes["ondrop"] = "radGridDrop(event,'" + UniqueID + "','" + ClientID + "_drop'," + i + ")";
                    }
                }
            }
            if (clientSettings.AllowRowsDragDrop && Page != null)
                Page.ClientScript.RegisterForEventValidation(UniqueID, "RowDrop");
            base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            if (clientSettings.AllowRowsDragDrop)
                writer.Write("<input type=\"hidden\" id=\"" + ClientID + "_drop\" name=\"" + UniqueID + "$drop\" value=\"\" />");
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            var command = args as CommandEventArgs;
            if (command == null)
                return false;
            Control c = source as Control;
            while (c != null && !(c is GridItem))
                c = c.Parent;
            var item = (GridItem)c;
            OnItemCommand(new GridCommandEventArgs(item, command));
            if (command.CommandName == ExpandCollapseCommandName && item != null)
                item.Expanded = !item.Expanded;
            else if (command.CommandName == PageCommandName)
            {
                CurrentPageIndex = int.Parse((string)command.CommandArgument, CultureInfo.InvariantCulture) - 1;
                expanded.Clear();
                Rebind();
            }
            return true;
        }

        /// <summary>
        /// A client script may re-send a row's button command (after a confirmation, say) with
        /// __doPostBack(gridUniqueID, 'FireCommand:CommandName:rowIndex').
        /// </summary>
        private const string FireCommand = "FireCommand:";

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            if (eventArgument.StartsWith(FireCommand, StringComparison.Ordinal))
            {
                int colon = eventArgument.LastIndexOf(':');
                int index = int.Parse(eventArgument.Substring(colon + 1), CultureInfo.InvariantCulture);
                string name = eventArgument.Substring(FireCommand.Length, colon - FireCommand.Length);
                if (index >= 0 && index < Items.Count)
                    OnItemCommand(new GridCommandEventArgs(Items[index], new CommandEventArgs(name, "")));
                return;
            }
            if (eventArgument.StartsWith(RowClickCommandName + ":", StringComparison.Ordinal))
            {
                int index = int.Parse(eventArgument.Substring(RowClickCommandName.Length + 1), CultureInfo.InvariantCulture);
                if (index >= 0 && index < Items.Count)
                    OnItemCommand(new GridCommandEventArgs(Items[index], new CommandEventArgs(RowClickCommandName, null)));
            }
            else if (eventArgument == "RowDrop")
            {
                string[] parts = (Page.Request.Form[UniqueID + "$drop"] ?? "").Split(',');
                int dragged, dest;
                if (parts.Length != 3 || !int.TryParse(parts[0], out dragged) || !int.TryParse(parts[1], out dest)
                    || dragged < 0 || dragged >= Items.Count)
                    return;
                var args = new GridDragDropEventArgs(new List<GridDataItem> { Items[dragged] },
                    dest >= 0 && dest < Items.Count ? Items[dest] : null,
                    parts[2] == "Below" ? GridItemDropPosition.Below : GridItemDropPosition.Above);
                if (RowDrop != null)
                    RowDrop(this, args);
            }
        }

        /// <summary>Writes the visible data columns of the rows as a document and ends the response.</summary>
        internal void Export(string format)
        {
            if (exportSettings.IgnorePaging && AllowPaging && NeedDataSource != null)
            {
                ignorePaging = true;
                Rebind();
            }
            List<GridColumn> columns = masterTableView.Columns
                .Where(c => c.Visible && (c.IsDataColumn || !exportSettings.ExportOnlyData)).ToList();
            int offset = masterTableView.NestedViewTemplate != null ? 1 : 0;
            var rows = new List<List<string>>();
            rows.Add(columns.Select(c => c.HeaderText ?? "").ToList());
            foreach (GridDataItem item in Items)
            {
                var row = new List<string>();
                foreach (GridColumn column in columns)
                {
                    TableCell cell = item.Cells[masterTableView.Columns.IndexOf(column) + offset];
                    if (ExportCellFormatting != null)
                        ExportCellFormatting(this, new ExportCellFormattingEventArgs(cell));
                    row.Add(GridColumn.CellText(cell));
                }
                rows.Add(row);
            }
            GridItem footer = masterTableView.allItems.FirstOrDefault(i => i.ItemType == GridItemType.Footer);
            if (footer != null)
                rows.Add(columns.Select(c => footer.CellByName(c.UniqueName)?.Text ?? "").ToList());

            string output, contentType, extension;
            if (format == "csv")
            {
                output = string.Join("\r\n", rows.Select(r => string.Join(",",
                    r.Select(v => "\"" + HttpUtility.HtmlDecode(v).Replace("\"", "\"\"") + "\""))));
                contentType = "text/csv";
                extension = ".csv";
            }
            else
            {
                var html = new StringBuilder();
                html.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
                // A "pdf" export is an HTML document sent as text/html with an .html extension in
                // this stub, whereas Telerik's RadGrid writes an actual PDF file.
                if (format == "pdf")
                {
                    html.Append("<title>").Append(HttpUtility.HtmlEncode(exportSettings.Pdf.PageTitle ?? "")).Append("</title>");
                    html.Append("<style>body{font-family:'").Append(exportSettings.Pdf.DefaultFontFamily ?? "Arial")
                        .Append("'}").Append(exportSettings.Pdf.ForceTextWrap ? "td{word-wrap:break-word}" : "").Append("</style>");
                }
                html.Append("</head><body>");
                html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\"");
                if (!BorderColor.IsEmpty)
                    html.Append(" style=\"border-color:").Append(System.Drawing.ColorTranslator.ToHtml(BorderColor)).Append("\"");
                html.Append(">");
                for (int r = 0; r < rows.Count; r++)
                {
                    string tag = r == 0 ? "th" : "td";
                    html.Append("<tr>");
                    foreach (string v in rows[r])
                        html.Append('<').Append(tag).Append('>').Append(v).Append("</").Append(tag).Append('>');
                    html.Append("</tr>");
                }
                html.Append("</table></body></html>");
                output = html.ToString();
                contentType = format == "xls" ? "application/vnd.ms-excel" : format == "doc" ? "application/msword" : "text/html";
                extension = format == "pdf" ? ".html" : "." + format;
            }

            var exporting = new GridExportingArgs(output);
            if (GridExporting != null)
                GridExporting(this, exporting);

            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = contentType;
            response.ContentEncoding = Encoding.UTF8;
            response.AddHeader("Content-Disposition", (exportSettings.OpenInNewWindow ? "attachment" : "inline")
                + "; filename=" + (string.IsNullOrEmpty(exportSettings.FileName) ? "RadGridExport" : exportSettings.FileName) + extension);
            response.Write(exporting.ExportOutput);
            response.End();
        }
    }
}
