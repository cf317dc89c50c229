// Stand-in for the DevExpress grid (a commercial UI library): a GridControl shows its data in a
// DataGridView with the columns of its GridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class NavigatorButton { public bool Visible { get; set; } = true; }

    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
    }

    public class GridEmbeddedNavigator { public NavigatorButtons Buttons { get; } = new NavigatorButtons(); }

    // Shows its DataView's rows in an unbound DataGridView and writes the user's edits back.
    public class GridControl : UserControl, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill };
        internal bool ReadOnly;
        object m_DataSource;
        bool m_Syncing;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.Leave += (s, e) => CommitRow();
            Grid.RowValidated += (s, e) => AddRow(Grid.Rows[e.RowIndex]);
            Grid.CellValueChanged += (s, e) =>
            {
                if (m_Syncing || e.RowIndex < 0) return;
                if (Grid.Rows[e.RowIndex].Tag is DataRow row)
                    Sync(() => row[Grid.Columns[e.ColumnIndex].Name] = Value(row.Table, Grid.Columns[e.ColumnIndex].Name, Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
                else
                    AddRow(Grid.Rows[e.RowIndex], true);
            };
            Grid.AllowUserToDeleteRows = false;
            Grid.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Delete || ReadOnly || Grid.IsCurrentCellInEditMode) return;
                foreach (DataGridViewRow gridRow in Grid.SelectedRows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList())
                {
                    if (gridRow.Tag is DataRow row) Sync(row.Delete);
                    Grid.Rows.Remove(gridRow);
                }
            };
        }

        BaseView m_MainView;

        public BaseView MainView
        {
            get { return m_MainView; }
            set { m_MainView = value; value.GridControl = this; }
        }
        /// <summary>
        /// RepositoryItems and ViewCollection are only kept as lists in this stub, whereas
        /// DevExpress uses repository items as in-place cell editors.
        /// </summary>
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        /// <summary>
        /// UseEmbeddedNavigator and EmbeddedNavigator are only stored, so no navigator bar appears,
        /// while DevExpress draws one under the grid.
        /// </summary>
        public bool UseEmbeddedNavigator { get; set; }
        public GridEmbeddedNavigator EmbeddedNavigator { get; } = new GridEmbeddedNavigator();

        public object DataSource
        {
            get { return m_DataSource; }
            set
            {
                if (View != null) View.ListChanged -= View_ListChanged;
                m_DataSource = value;
                if (View != null) View.ListChanged += View_ListChanged;
                (MainView as GridView)?.Bind();
            }
        }

        internal DataView View { get { return m_DataSource as DataView ?? (m_DataSource as DataTable)?.DefaultView; } }

        void View_ListChanged(object sender, ListChangedEventArgs e) { if (!m_Syncing) Fill(); }

        void Sync(Action action)
        {
            m_Syncing = true;
            try { action(); }
            finally { m_Syncing = false; }
        }

        static object Value(DataTable table, string column, object value)
        {
            if (value == null || value is string s && s.Trim() == "") return DBNull.Value;
            return Convert.ChangeType(value, table.Columns[column].DataType, CultureInfo.InvariantCulture);
        }

        internal void Fill()
        {
            Sync(() =>
            {
                Grid.Rows.Clear();
                foreach (DataRowView rv in View?.Cast<DataRowView>() ?? Enumerable.Empty<DataRowView>())
                    Grid.Rows[Grid.Rows.Add(Grid.Columns.Cast<DataGridViewColumn>().Select(c => rv[c.Name] == DBNull.Value ? null : rv[c.Name]).ToArray())].Tag = rv.Row;
            });
        }

        // A typed row becomes a DataRow (TableNewRow runs first); whenValid waits for its key.
        void AddRow(DataGridViewRow gridRow, bool whenValid = false)
        {
            if (m_Syncing || View == null || gridRow.IsNewRow || gridRow.Tag != null || gridRow.Cells.Cast<DataGridViewCell>().All(c => c.Value == null)) return;
            DataRow row = View.Table.NewRow();
            foreach (DataGridViewColumn c in Grid.Columns) if (gridRow.Cells[c.Index].Value != null) row[c.Name] = Value(View.Table, c.Name, gridRow.Cells[c.Index].Value);
            if (whenValid && row.Table.PrimaryKey.Any(c => row[c] == DBNull.Value)) return;
            Sync(() =>
            {
                View.Table.Rows.Add(row);
                foreach (DataGridViewColumn c in Grid.Columns) gridRow.Cells[c.Index].Value = row[c.Name] == DBNull.Value ? null : row[c.Name];
            });
            gridRow.Tag = row;
        }

        // Commits the row being typed, as the grid does when it loses the focus.
        internal void CommitRow()
        {
            Grid.EndEdit();
            foreach (DataGridViewRow gridRow in Grid.Rows) AddRow(gridRow);
        }

        internal void SetReadOnly(bool readOnly)
        {
            ReadOnly = readOnly;
            Grid.ReadOnly = readOnly;
            (MainView as GridView)?.Bind();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public class GridOptionsView
    {
        public NewItemRowPosition NewItemRowPosition { get; set; }
        /// <summary>
        /// ShowGroupPanel is only stored and no group panel appears, unlike in DevExpress.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        readonly GridView m_View;
        internal GridColumnCollection(GridView view) { m_View = view; }
        public new void AddRange(IEnumerable<GridColumn> columns)
        {
            foreach (GridColumn column in columns) { column.View = m_View; Add(column); }
        }
    }

    public class GridView : BaseView
    {
        public GridView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public void UpdateCurrentRow() { GridControl.CommitRow(); }

        public DataRow GetFocusedDataRow() { return GridControl.Grid.CurrentRow?.Tag as DataRow; }

        internal void Bind()
        {
            DataGridView grid = GridControl.Grid;
            DataView view = GridControl.View;
            grid.Columns.Clear();
            foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                // Only bool fields get a check box. Every other type, dates included, is edited as
                // plain text, whereas DevExpress picks an editor for each data type.
                bool check = view != null && view.Table.Columns.Contains(column.FieldName) && view.Table.Columns[column.FieldName].DataType == typeof(bool);
                DataGridViewColumn gc = check ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                gc.Name = column.FieldName;
                gc.HeaderText = column.Caption;
                gc.Width = column.Width;
                grid.Columns.Add(gc);
            }
            // Only Bottom lets the user type new rows, so NewItemRowPosition.Top acts as None
            // here, though DevExpress shows the new row above the data.
            grid.AllowUserToAddRows = OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom && !GridControl.ReadOnly;
            ApplySort();
            GridControl.Fill();
        }

        internal void ApplySort()
        {
            DataView view = GridControl?.View;
            if (view == null) return;
            // Sorting writes the DataView's Sort, so the bound view itself is reordered.
            // DevExpress sorts within the grid and leaves the source's sort unchanged.
            view.Sort = string.Join(",", Columns.Where(c => c.SortOrder != ColumnSortOrder.None)
                .Select(c => c.FieldName + (c.SortOrder == ColumnSortOrder.Ascending ? " ASC" : " DESC")));
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        ColumnSortOrder m_SortOrder;
        internal GridView View;

        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; } = -1;

        public bool Visible
        {
            get { return VisibleIndex >= 0; }
            set { VisibleIndex = value ? Math.Max(VisibleIndex, 0) : -1; }
        }
        public int Width { get; set; } = 75;

        public ColumnSortOrder SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; View?.ApplySort(); }
        }
    }
}
