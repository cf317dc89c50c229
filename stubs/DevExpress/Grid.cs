// Stand-in for the DevExpress grid (a commercial UI library): a GridControl shows its data in a
// DataGridView with the columns of its GridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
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

    public class GridControl : UserControl, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false };
        internal bool ReadOnly;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.Leave += (s, e) => CommitRow();
        }

        /// <summary>Commits the row being typed, as the grid does when it loses the focus.</summary>
        internal void CommitRow()
        {
            Grid.EndEdit();
            if (Grid.DataSource != null) Grid.BindingContext[Grid.DataSource].EndCurrentEdit();
        }

        public BaseView MainView { get; set; }
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public bool UseEmbeddedNavigator { get; set; }
        public GridEmbeddedNavigator EmbeddedNavigator { get; } = new GridEmbeddedNavigator();

        public object DataSource
        {
            get { return Grid.DataSource; }
            set { Grid.DataSource = value; (MainView as GridView)?.Bind(); }
        }

        internal DataView View { get { return Grid.DataSource as DataView ?? (Grid.DataSource as DataTable)?.DefaultView; } }

        internal void SetReadOnly(bool readOnly)
        {
            ReadOnly = readOnly;
            Grid.ReadOnly = readOnly;
            Grid.AllowUserToDeleteRows = !readOnly;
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

        public DataRow GetFocusedDataRow() { return (GridControl.Grid.CurrentRow?.DataBoundItem as DataRowView)?.Row; }

        /// <summary>Builds the grid's columns from the visible GridColumns and applies the sort.</summary>
        internal void Bind()
        {
            DataGridView grid = GridControl.Grid;
            DataView view = GridControl.View;
            grid.Columns.Clear();
            foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                bool check = view != null && view.Table.Columns.Contains(column.FieldName) && view.Table.Columns[column.FieldName].DataType == typeof(bool);
                DataGridViewColumn gc = check ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                gc.Name = column.FieldName;
                gc.DataPropertyName = column.FieldName;
                gc.HeaderText = column.Caption;
                gc.Width = column.Width;
                grid.Columns.Add(gc);
            }
            grid.AllowUserToAddRows = OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom && !GridControl.ReadOnly;
            ApplySort();
        }

        internal void ApplySort()
        {
            DataView view = GridControl?.View;
            if (view == null) return;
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
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;

        public ColumnSortOrder SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; View?.ApplySort(); }
        }
    }
}
