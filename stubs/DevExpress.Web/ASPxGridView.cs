// Stand-in for DevExpress' ASPxGridView (DevExpress.Web), written from the project's callers (Terminal, Landmarks,
// EmployeeInOut, XGReportMovementsEntry and LateInGrid pages): it renders its DataSource (DataSet, DataTable, DataView,
// IEnumerable or a DataSourceID control) as an HTML table of its columns, with DataItemTemplate cells; the bound
// rows and the columns' captions and visibility are kept in view state, as the vendor's grid keeps them. Only the
// members the callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public enum GridViewRowType
    {
        Data
    }

    public enum GridViewExportedRowType
    {
        All
    }

    public delegate void ASPxGridViewTableRowEventHandler(object sender, ASPxGridViewTableRowEventArgs e);
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        readonly ASPxGridView grid;

        internal ASPxGridViewTableRowEventArgs(ASPxGridView grid, GridViewRowType rowType, int visibleIndex)
        {
            this.grid = grid;
            RowType = rowType;
            VisibleIndex = visibleIndex;
        }

        public GridViewRowType RowType { get; private set; }
        public int VisibleIndex { get; private set; }

        public object GetValue(string fieldName)
        {
            return grid.GetRowValues(VisibleIndex, fieldName);
        }
    }

    public class CustomColumnSortEventArgs : EventArgs
    {
    }

    [ParseChildren(true)]
    public abstract class GridViewColumn
    {
        bool visible = true;

        public string Caption { get; set; }
        public string Name { get; set; }
        public Unit Width { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        // Markup order is the display order; a negative index hides the column, as with the vendor's grid.
        public int VisibleIndex
        {
            // Every visible column reports 0 here, unlike DevExpress, where the getter gives the
            // column's position among the visible columns and setting it moves the column.
            get { return visible ? 0 : -1; }
            set { visible = value >= 0; }
        }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public string FieldName { get; set; }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }
    }

    public class GridViewDataTextColumn : GridViewDataColumn
    {
    }

    public class GridViewColumnCollection : Collection<GridViewColumn>
    {
    }

    public class GridViewStyles
    {
        public string CssFilePath { get; set; }
    }

    public class ASPxGridViewTextSettings
    {
        public string Title { get; set; }
    }

    public class ASPxGridViewSelection
    {
        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, where UnselectAll clears the grid's
        /// selected rows.
        /// </summary>
        public void UnselectAll()
        {
        }
    }

    // The naming container of one DataItemTemplate cell; Eval/Container.DataItem read its row.
    public class GridViewDataItemTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        internal GridViewDataItemTemplateContainer(GridViewDataColumn column, int visibleIndex, object dataItem)
        {
            Column = column;
            VisibleIndex = visibleIndex;
            DataItem = dataItem;
        }

        public GridViewDataColumn Column { get; private set; }
        public int VisibleIndex { get; private set; }
        public object DataItem { get; private set; }
        int IDataItemContainer.DataItemIndex { get { return VisibleIndex; } }
        int IDataItemContainer.DisplayIndex { get { return VisibleIndex; } }
    }

    [ParseChildren(true), PersistChildren(false), ToolboxData("<{0}:ASPxGridView runat=server></{0}:ASPxGridView>")]
    public class ASPxGridView : WebControl, INamingContainer
    {
        static readonly object EventHtmlRowCreated = new object();
        readonly GridViewColumnCollection columns = new GridViewColumnCollection();
        readonly GridViewStyles styles = new GridViewStyles();
        readonly ASPxGridViewTextSettings settingsText = new ASPxGridViewTextSettings();
        readonly ASPxGridViewSelection selection = new ASPxGridViewSelection();
        readonly List<GridViewDataItemTemplateContainer> cells = new List<GridViewDataItemTemplateContainer>();
        object dataSource;
        bool dataSourceSet, bound;
        string[] fields;            // field names of the bound rows
        List<object[]> rows;        // bound rows (strings once restored from view state)

        public ASPxGridView() : base(HtmlTextWriterTag.Table)
        {
        }

        /// <summary>
        /// Raised only for data rows, from OnPreRender, in this stub, unlike DevExpress, which also
        /// raises HtmlRowCreated for header, group, footer and other row types as it builds them.
        /// </summary>
        public event ASPxGridViewTableRowEventHandler HtmlRowCreated
        {
            add { Events.AddHandler(EventHtmlRowCreated, value); }
            remove { Events.RemoveHandler(EventHtmlRowCreated, value); }
        }

        /// <summary>
        /// Declared but never raised in this stub, unlike DevExpress, which raises RowUpdated after
        /// a row edit is saved and CustomColumnSort when a column with a custom sort mode is
        /// sorted.
        /// </summary>
        public event DevExpress.Web.Data.ASPxDataUpdatedEventHandler RowUpdated;
        public event CustomColumnSortEventHandler CustomColumnSort;

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridViewColumnCollection Columns { get { return columns; } }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridViewStyles Styles { get { return styles; } }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ASPxGridViewTextSettings SettingsText { get { return settingsText; } }

        [Browsable(false)]
        public ASPxGridViewSelection Selection { get { return selection; } }

        public string KeyFieldName { get; set; }
        public string DataSourceID { get; set; }

        [Browsable(false)]
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; dataSourceSet = true; }
        }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            IEnumerable data = Resolve(!string.IsNullOrEmpty(DataSourceID) ? SelectFromDataSourceControl() : dataSource);
            fields = null;
            rows = new List<object[]>();
            List<object> items = new List<object>();
            if (data != null)
            {
                if (data is DataView)
                    fields = ColumnsOf(((DataView)data).Table);
                foreach (object item in data)
                {
                    if (fields == null)
                        fields = item is DataRowView ? ColumnsOf(((DataRowView)item).Row.Table) : PropertiesOf(item);
                    object[] values = new object[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        object v = item is DataRowView ? ((DataRowView)item)[fields[i]] : DataBinder.GetPropertyValue(item, fields[i]);
                        values[i] = v == DBNull.Value ? null : v;
                    }
                    rows.Add(values);
                    items.Add(item);
                }
            }
            dataSourceSet = false;
            bound = true;
            CreateCells(items);
            ChildControlsCreated = true;
            foreach (GridViewDataItemTemplateContainer c in cells)
                c.DataBind();
        }

        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            EnsureRows();
            if (rows == null || visibleIndex < 0 || visibleIndex >= rows.Count)
                return null;
            return Values(rows[visibleIndex], fieldNames);
        }

        public object GetRowValuesByKeyValue(object keyValue, params string[] fieldNames)
        {
            EnsureRows();
            int key = FieldIndex(KeyFieldName);
            if (key < 0)
                return null;
            foreach (object[] r in rows)
                if (string.Equals(Convert.ToString(r[key]), Convert.ToString(keyValue)))
                    return Values(r, fieldNames);
            return null;
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            EnsureChildControls();
            foreach (GridViewDataItemTemplateContainer c in cells)
                if (c.VisibleIndex == visibleIndex && (column == null || c.Column == column))
                {
                    Control found = c.FindControl(id);
                    if (found != null)
                        return found;
                }
            return null;
        }

        // Captions and rows of the columns that show a field, for ASPxGridViewExporter.
        internal void GetExportData(out List<string> captions, out List<string[]> data)
        {
            EnsureRows();
            captions = new List<string>();
            List<int> idx = new List<int>();
            foreach (GridViewColumn col in ShownColumns())
            {
                GridViewDataColumn dc = col as GridViewDataColumn;
                int i = dc == null ? -1 : FieldIndex(dc.FieldName);
                if (i < 0)
                    continue;
                captions.Add(CaptionOf(col));
                idx.Add(i);
            }
            data = new List<string[]>();
            if (rows != null)
                foreach (object[] r in rows)
                    data.Add(idx.ConvertAll(i => Convert.ToString(r[i])).ToArray());
        }

        void EnsureRows()
        {
            if (!bound && (dataSourceSet || (rows == null && !string.IsNullOrEmpty(DataSourceID))))
                DataBind();
        }

        object Values(object[] row, string[] names)
        {
            object[] result = Array.ConvertAll(names, n => FieldIndex(n) < 0 ? null : row[FieldIndex(n)]);
            return result.Length == 1 ? result[0] : result;
        }

        int FieldIndex(string name)
        {
            return fields == null || name == null ? -1 : Array.FindIndex(fields, f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));
        }

        protected override void CreateChildControls()
        {
            CreateCells(null);
        }

        void CreateCells(List<object> items)
        {
            Controls.Clear();
            cells.Clear();
            if (rows == null)
                return;
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < columns.Count; c++)
                {
                    GridViewDataColumn col = columns[c] as GridViewDataColumn;
                    if (col == null || col.DataItemTemplate == null)
                        continue;
                    GridViewDataItemTemplateContainer cell = new GridViewDataItemTemplateContainer(col, r, items != null ? items[r] : rows[r]);
                    cell.ID = "r" + r + "c" + c;
                    col.DataItemTemplate.InstantiateIn(cell);
                    cells.Add(cell);
                    Controls.Add(cell);
                }
        }

        protected override object SaveViewState()
        {
            ArrayList saved = null;
            if (rows != null)
            {
                saved = new ArrayList();
                foreach (object[] r in rows)
                    saved.Add(Array.ConvertAll(r, v => v == null ? null : Convert.ToString(v)));
            }
            ArrayList cols = new ArrayList();
            foreach (GridViewColumn c in columns)
                cols.Add(new Pair(c.Caption, c.Visible));
            return new Pair(new Triplet(base.SaveViewState(), fields, saved), cols);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair p = savedState as Pair;
            Triplet t = p == null ? null : p.First as Triplet;
            if (t == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            ArrayList cols = (ArrayList)p.Second;
            for (int i = 0; i < cols.Count && i < columns.Count; i++)
            {
                columns[i].Caption = (string)((Pair)cols[i]).First;
                columns[i].Visible = (bool)((Pair)cols[i]).Second;
            }
            base.LoadViewState(t.First);
            fields = (string[])t.Second;
            rows = null;
            if (t.Third != null)
            {
                rows = new List<object[]>();
                foreach (string[] r in (ArrayList)t.Third)
                    rows.Add(r);
            }
            ChildControlsCreated = false;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!bound && (dataSourceSet || !string.IsNullOrEmpty(DataSourceID)))
                DataBind();
            EnsureChildControls();
            ASPxGridViewTableRowEventHandler handler = (ASPxGridViewTableRowEventHandler)Events[EventHtmlRowCreated];
            if (handler != null && rows != null)
                for (int i = 0; i < rows.Count; i++)
                    handler(this, new ASPxGridViewTableRowEventArgs(this, GridViewRowType.Data, i));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(styles.CssFilePath))
                writer.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl(styles.CssFilePath)) + "\" />");
            base.Render(writer);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "dxgvControl");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            List<GridViewColumn> shown = ShownColumns();
            if (!string.IsNullOrEmpty(settingsText.Title))
                writer.Write("<caption class=\"dxgvTitlePanel\">" + HttpUtility.HtmlEncode(settingsText.Title) + "</caption>");
            writer.Write("<tr class=\"dxgvHeader\">");
            foreach (GridViewColumn col in shown)
                writer.Write("<th>" + HttpUtility.HtmlEncode(CaptionOf(col)) + "</th>");
            writer.Write("</tr>");
            if (rows == null || rows.Count == 0)
                writer.Write("<tr class=\"dxgvEmptyDataRow\"><td colspan=\"" + Math.Max(1, shown.Count) + "\">No data to display</td></tr>");
            for (int r = 0; rows != null && r < rows.Count; r++)
            {
                writer.Write("<tr class=\"dxgvDataRow\">");
                foreach (GridViewColumn col in shown)
                {
                    writer.Write("<td>");
                    GridViewDataColumn dc = col as GridViewDataColumn;
                    GridViewDataItemTemplateContainer cell = cells.Find(x => x.VisibleIndex == r && x.Column == dc);
                    if (cell != null)
                        cell.RenderControl(writer);
                    else if (dc != null && FieldIndex(dc.FieldName) >= 0)
                        writer.Write(HttpUtility.HtmlEncode(Convert.ToString(rows[r][FieldIndex(dc.FieldName)])));
                    writer.Write("</td>");
                }
                writer.Write("</tr>");
            }
        }

        // The columns shown: those of the markup, or one a field when the markup has none.
        List<GridViewColumn> ShownColumns()
        {
            List<GridViewColumn> list = new List<GridViewColumn>();
            if (columns.Count == 0 && fields != null)
                foreach (string f in fields)
                    list.Add(new GridViewDataTextColumn { FieldName = f });
            foreach (GridViewColumn c in columns)
                if (c.Visible)
                    list.Add(c);
            return list;
        }

        static string CaptionOf(GridViewColumn col)
        {
            GridViewDataColumn dc = col as GridViewDataColumn;
            return !string.IsNullOrEmpty(col.Caption) ? col.Caption : dc != null ? dc.FieldName : col.Name;
        }

        object SelectFromDataSourceControl()
        {
            Control owner = NamingContainer;
            Control found = null;
            for (; owner != null && found == null; owner = owner.NamingContainer)
                found = owner.FindControl(DataSourceID);
            IDataSource ds = found as IDataSource;
            if (ds == null)
                throw new HttpException("ASPxGridView '" + ID + "': no data source control '" + DataSourceID + "'.");
            IEnumerable result = null;
            ds.GetView("").Select(DataSourceSelectArguments.Empty, data => result = data);
            return result;
        }

        static IEnumerable Resolve(object source)
        {
            if (source is DataSet)
                return ((DataSet)source).Tables.Count > 0 ? ((DataSet)source).Tables[0].DefaultView : null;
            if (source is DataTable)
                return ((DataTable)source).DefaultView;
            if (source is IListSource)
                return ((IListSource)source).GetList();
            return source as IEnumerable;
        }

        static string[] ColumnsOf(DataTable table)
        {
            string[] names = new string[table.Columns.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = table.Columns[i].ColumnName;
            return names;
        }

        static string[] PropertiesOf(object item)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(item);
            string[] names = new string[props.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = props[i].Name;
            return names;
        }
    }
}

namespace DevExpress.Web.Data
{
    public delegate void ASPxDataUpdatedEventHandler(object sender, ASPxDataUpdatedEventArgs e);

    public class ASPxDataUpdatedEventArgs : EventArgs
    {
    }
}
