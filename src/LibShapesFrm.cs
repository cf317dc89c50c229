/*
 * Lists the library shapes in a grid bound to the action's LibShapes table, sorted by ShpCode. New
 * passes Guid.Empty to EditShape. Edit and Delete pass the ShpId of the focused row, and do
 * nothing when no row is focused. After each action call the grid is bound again, because the
 * action replaces the table. OK and Cancel only set a DialogResult.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ILVSLib;

namespace bralaTo
{
    /// <summary>
    /// Lists the library shapes; New, Edit and Delete go through the action, which reloads the list.
    /// </summary>
    public class LibShapesFrm : ILVSLib.ilForm
    {
        private LibShapesAction Action { get; set; }

        public LibShapesFrm(LibShapesAction action, bool selectOnly)
        {
            this.InitializeComponent();
            this.Action = action;
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibShapesFrm_Load(object sender, EventArgs e)
        {
            this.LoadShapes();
            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        private void LoadShapes()
        {
            // EditShape and DeleteShape reload the dataset, so the grid is bound to the new table.
            ilUIUtils.AssignDataSource(this.xgShapes, this.Action.LibShapes);
            ilLIB.SetupGridColumns(this.xgvShapes);
            // Set again after every binding, so each newly bound table is also ordered by code.
            this.gcShpCode.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        }

        /// <summary>
        /// Guid.Empty stands for no focused row. Callers must check for it, because EditShape also
        /// takes Guid.Empty as the New case.
        /// </summary>
        private Guid FocusedShapeId()
        {
            DataRow row = this.xgvShapes.GetFocusedDataRow();
            // The row's ShpId must hold a Guid here; a DBNull value would throw
            // InvalidCastException on the cast.
            return row == null ? Guid.Empty : (Guid)row["ShpId"];
        }

        private void sbNew_Click(object sender, EventArgs e)
        {
            this.Action.EditShape(Guid.Empty);
            this.LoadShapes();
        }

        private void sbEdit_Click(object sender, EventArgs e)
        {
            Guid shpId = this.FocusedShapeId();
            if (shpId == Guid.Empty) return;
            this.Action.EditShape(shpId);
            this.LoadShapes();
        }

        private void sbDelete_Click(object sender, EventArgs e)
        {
            Guid shpId = this.FocusedShapeId();
            if (shpId == Guid.Empty) return;
            this.Action.DeleteShape(shpId);
            this.LoadShapes();
        }

        #region Designer

        private PanelControl panelControl1;
        private SimpleButton sbCancel;
        private SimpleButton sbOK;
        private SimpleButton sbNew;
        private SimpleButton sbEdit;
        private SimpleButton sbDelete;
        private GridControl xgShapes;
        private GridView xgvShapes;
        private GridColumn gcShpCode;
        private GridColumn gcShpDescr;

        /// <summary>
        /// There is no new-item row, so shapes are added only through sbNew.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.sbCancel = new SimpleButton();
            this.sbOK = new SimpleButton();
            this.sbNew = new SimpleButton();
            this.sbEdit = new SimpleButton();
            this.sbDelete = new SimpleButton();
            this.xgShapes = new GridControl();
            this.xgvShapes = new GridView();
            this.gcShpCode = new GridColumn();
            this.gcShpDescr = new GridColumn();
            this.SuspendLayout();
            this.panelControl1.Controls.AddRange(new Control[] { this.sbCancel, this.sbOK, this.sbNew, this.sbEdit, this.sbDelete });
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Size = new Size(362, 70);
            this.sbCancel.DialogResult = DialogResult.Cancel;
            this.sbCancel.Location = new Point(275, 38);
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Text = "Ακύρωση";
            this.sbOK.DialogResult = DialogResult.OK;
            this.sbOK.Location = new Point(194, 38);
            this.sbOK.Name = "sbOK";
            this.sbOK.Text = "Αποθήκευση";
            this.sbNew.Location = new Point(12, 6);
            this.sbNew.Name = "sbNew";
            this.sbNew.Text = "New";
            this.sbNew.Click += new EventHandler(this.sbNew_Click);
            this.sbEdit.Location = new Point(93, 6);
            this.sbEdit.Name = "sbEdit";
            this.sbEdit.Text = "Edit";
            this.sbEdit.Click += new EventHandler(this.sbEdit_Click);
            this.sbDelete.Location = new Point(174, 6);
            this.sbDelete.Name = "sbDelete";
            this.sbDelete.Text = "Delete";
            this.sbDelete.Click += new EventHandler(this.sbDelete_Click);
            this.xgShapes.Dock = DockStyle.Fill;
            this.xgShapes.MainView = this.xgvShapes;
            this.xgShapes.Name = "xgShapes";
            this.xgvShapes.Columns.AddRange(new GridColumn[] { this.gcShpCode, this.gcShpDescr });
            this.xgvShapes.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            this.gcShpCode.Caption = "Code";
            this.gcShpCode.FieldName = "ShpCode";
            this.gcShpCode.VisibleIndex = 0;
            this.gcShpDescr.Caption = "Description";
            this.gcShpDescr.FieldName = "ShpDescr";
            this.gcShpDescr.VisibleIndex = 1;
            this.ClientSize = new Size(362, 400);
            this.Controls.AddRange(new Control[] { this.xgShapes, this.panelControl1 });
            this.Name = "LibShapesFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LibShapesFrm";
            this.Load += new EventHandler(this.LibShapesFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
