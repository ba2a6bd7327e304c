// Stand-in for Telerik.Web.UI grid items, table view and event arguments (commercial, not served): the rows
// of a RadGrid (header, filter, data, nested view, footer, pager), the table view that holds them with the
// columns and data keys declared in markup, and the arguments of the grid's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum GridItemType { Header, FilteringItem, Item, AlternatingItem, NestedView, NoRecordsItem, Footer, Pager }

    public enum GridItemDropPosition { Above, Below }

    public class GridException : Exception
    {
        public GridException(string message) : base(message)
        {
        }
    }

    public class GridItem : TableRow, INamingContainer, IDataItemContainer
    {
        internal readonly Dictionary<string, TableCell> cellsByName = new Dictionary<string, TableCell>();

        internal GridItem(GridTableView owner, GridItemType itemType, int itemIndex)
        {
            OwnerTableView = owner;
            ItemType = itemType;
            ItemIndex = itemIndex;
        }

        public GridTableView OwnerTableView { get; private set; }
        public GridItemType ItemType { get; private set; }
        public int ItemIndex { get; private set; }
        public object DataItem { get; internal set; }

        /// <summary>Whether the item's nested view shows; kept by the grid across postbacks and rebinds.</summary>
        public bool Expanded
        {
            get { return OwnerTableView.Grid.IsExpanded(ItemIndex); }
            set { OwnerTableView.Grid.SetExpanded(ItemIndex, value); }
        }

        int IDataItemContainer.DataItemIndex { get { return ItemIndex; } }
        int IDataItemContainer.DisplayIndex { get { return ItemIndex; } }

        /// <summary>
        /// A name with no cell gives null in this stub, unlike Telerik, where asking a data item
        /// for a column UniqueName it has no cell for throws a GridException.
        /// </summary>
        internal TableCell CellByName(string uniqueName)
        {
            TableCell cell;
            return uniqueName != null && cellsByName.TryGetValue(uniqueName, out cell) ? cell : null;
        }
    }

    public class GridEditableItem : GridItem
    {
        internal GridEditableItem(GridTableView owner, GridItemType itemType, int itemIndex) : base(owner, itemType, itemIndex)
        {
        }

        /// <summary>The cell of the column with that UniqueName (null if there is none).</summary>
        public TableCell this[string columnUniqueName] { get { return CellByName(columnUniqueName); } }

        public object GetDataKeyValue(string keyName)
        {
            return OwnerTableView.DataKeyValues[ItemIndex][keyName];
        }
    }

    public class GridDataItem : GridEditableItem
    {
        internal GridDataItem(GridTableView owner, GridItemType itemType, int itemIndex) : base(owner, itemType, itemIndex)
        {
        }
    }

    public class GridFilteringItem : GridItem
    {
        internal GridFilteringItem(GridTableView owner) : base(owner, GridItemType.FilteringItem, -1)
        {
        }

        public TableCell this[string columnUniqueName] { get { return CellByName(columnUniqueName); } }
    }

    public class GridNestedViewItem : GridItem
    {
        internal GridNestedViewItem(GridTableView owner, int itemIndex) : base(owner, GridItemType.NestedView, itemIndex)
        {
        }
    }

    public class GridDataItemCollection : Collection<GridDataItem>
    {
    }

    /// <summary>The data key values of the bound rows, one Hashtable per row index.</summary>
    public class GridDataKeyArray
    {
        private readonly GridTableView owner;

        internal GridDataKeyArray(GridTableView owner)
        {
            this.owner = owner;
        }

        public int Count { get { return owner.Grid.keyValues.Count; } }

        public Hashtable this[int index]
        {
            get
            {
                var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
                string[] names = owner.DataKeyNames ?? new string[0];
                object[] values = owner.Grid.keyValues[index];
                for (int i = 0; i < names.Length && i < values.Length; i++)
                    table[names[i]] = values[i];
                return table;
            }
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class GridTableView : Table, INamingContainer
    {
        private readonly GridColumnCollection columns = new GridColumnCollection();
        internal readonly GridDataItemCollection items = new GridDataItemCollection();
        internal readonly List<GridItem> allItems = new List<GridItem>();

        internal GridTableView(RadGrid grid)
        {
            Grid = grid;
            DataKeyValues = new GridDataKeyArray(this);
        }

        internal RadGrid Grid { get; private set; }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] DataKeyNames { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridColumnCollection Columns { get { return columns; } }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridNestedViewItem))]
        public ITemplate NestedViewTemplate { get; set; }

        public string NoMasterRecordsText { get; set; } = "No records to display.";

        public bool AllowPaging
        {
            get { return Grid.AllowPaging; }
            set { Grid.AllowPaging = value; }
        }

        public int PageSize
        {
            get { return Grid.PageSize; }
            set { Grid.PageSize = value; }
        }

        public bool ShowFooter
        {
            get { return Grid.ShowFooter; }
            set { Grid.ShowFooter = value; }
        }

        public bool AutoGenerateColumns
        {
            get { return Grid.AutoGenerateColumns; }
            set { Grid.AutoGenerateColumns = value; }
        }

        public GridDataKeyArray DataKeyValues { get; private set; }

        public GridDataItemCollection Items { get { return items; } }

        public GridColumn GetColumn(string columnUniqueName)
        {
            return columns.FindByUniqueName(columnUniqueName);
        }

        public GridItem[] GetItems(GridItemType itemType)
        {
            return allItems.FindAll(i => i.ItemType == itemType).ToArray();
        }

        public void ExportToExcel()
        {
            Grid.Export("xls");
        }

        public void ExportToWord()
        {
            Grid.Export("doc");
        }

        public void ExportToPdf()
        {
            Grid.Export("pdf");
        }

        public void ExportToCSV()
        {
            Grid.Export("csv");
        }
    }

    public class GridClientSettings
    {
        /// <summary>A click on a data row posts back and raises ItemCommand with "RowClick".</summary>
        public bool EnablePostBackOnRowClick { get; set; }

        /// <summary>Data rows can be dragged onto other rows; the drop posts back and raises RowDrop.</summary>
        public bool AllowRowsDragDrop { get; set; }
    }

    public class GridPdfSettings
    {
        public string PageTitle { get; set; }
        public string DefaultFontFamily { get; set; }
        public bool ForceTextWrap { get; set; }
    }

    public class GridExportSettings
    {
        private readonly GridPdfSettings pdf = new GridPdfSettings();

        public bool ExportOnlyData { get; set; }
        public bool IgnorePaging { get; set; }
        public bool OpenInNewWindow { get; set; }
        public string FileName { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridPdfSettings Pdf { get { return pdf; } }
    }

    public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);
    public delegate void GridCommandEventHandler(object sender, GridCommandEventArgs e);
    public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);
    public delegate void GridDragDropEventHandler(object sender, GridDragDropEventArgs e);
    public delegate void GridCustomAggregateEventHandler(object sender, GridCustomAggregateEventArgs e);
    public delegate void GridExportingEventHandler(object sender, GridExportingArgs e);
    public delegate void ExportCellFormattingEventHandler(object sender, ExportCellFormattingEventArgs e);

    public class GridNeedDataSourceEventArgs : EventArgs
    {
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item)
        {
            Item = item;
        }

        public GridItem Item { get; private set; }
    }

    public class GridCommandEventArgs : CommandEventArgs
    {
        public GridCommandEventArgs(GridItem item, CommandEventArgs e) : base(e)
        {
            Item = item;
        }

        public GridItem Item { get; private set; }
    }

    public class GridDragDropEventArgs : EventArgs
    {
        public GridDragDropEventArgs(IList<GridDataItem> draggedItems, GridDataItem destDataItem, GridItemDropPosition dropPosition)
        {
            DraggedItems = draggedItems;
            DestDataItem = destDataItem;
            DropPosition = dropPosition;
        }

        public IList<GridDataItem> DraggedItems { get; private set; }
        public GridDataItem DestDataItem { get; private set; }
        public GridItemDropPosition DropPosition { get; private set; }
    }

    public class GridCustomAggregateEventArgs : EventArgs
    {
        public GridCustomAggregateEventArgs(GridColumn column)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }
        public object Result { get; set; }
    }

    public class GridExportingArgs : EventArgs
    {
        public GridExportingArgs(string exportOutput)
        {
            ExportOutput = exportOutput;
        }

        public string ExportOutput { get; set; }
    }

    public class ExportCellFormattingEventArgs : EventArgs
    {
        public ExportCellFormattingEventArgs(TableCell cell)
        {
            Cell = cell;
        }

        public TableCell Cell { get; private set; }
    }
}
