using System;
using System.Data;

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
            this.gcShpCode.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        }

        private Guid FocusedShapeId()
        {
            DataRow row = this.xgvShapes.GetFocusedDataRow();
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

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraEditors.SimpleButton sbNew;
        private DevExpress.XtraEditors.SimpleButton sbEdit;
        private DevExpress.XtraEditors.SimpleButton sbDelete;
        private DevExpress.XtraGrid.GridControl xgShapes;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvShapes;
        private DevExpress.XtraGrid.Columns.GridColumn gcShpCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcShpDescr;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
            this.sbOK = new DevExpress.XtraEditors.SimpleButton();
            this.sbNew = new DevExpress.XtraEditors.SimpleButton();
            this.sbEdit = new DevExpress.XtraEditors.SimpleButton();
            this.sbDelete = new DevExpress.XtraEditors.SimpleButton();
            this.xgShapes = new DevExpress.XtraGrid.GridControl();
            this.xgvShapes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcShpCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShpDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SuspendLayout();
            // panelControl1
            this.panelControl1.Controls.AddRange(new System.Windows.Forms.Control[] { this.sbCancel, this.sbOK, this.sbNew, this.sbEdit, this.sbDelete });
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(362, 70);
            // sbCancel
            this.sbCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbCancel.Location = new System.Drawing.Point(275, 40);
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Size = new System.Drawing.Size(75, 23);
            this.sbCancel.Text = "Ακύρωση";
            // sbOK
            this.sbOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sbOK.Location = new System.Drawing.Point(194, 40);
            this.sbOK.Name = "sbOK";
            this.sbOK.Size = new System.Drawing.Size(75, 23);
            this.sbOK.Text = "Αποθήκευση";
            // sbNew
            this.sbNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sbNew.Location = new System.Drawing.Point(12, 6);
            this.sbNew.Name = "sbNew";
            this.sbNew.Size = new System.Drawing.Size(75, 23);
            this.sbNew.Text = "New";
            this.sbNew.Click += new System.EventHandler(this.sbNew_Click);
            // sbEdit
            this.sbEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sbEdit.Location = new System.Drawing.Point(93, 6);
            this.sbEdit.Name = "sbEdit";
            this.sbEdit.Size = new System.Drawing.Size(75, 23);
            this.sbEdit.Text = "Edit";
            this.sbEdit.Click += new System.EventHandler(this.sbEdit_Click);
            // sbDelete
            this.sbDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sbDelete.Location = new System.Drawing.Point(174, 6);
            this.sbDelete.Name = "sbDelete";
            this.sbDelete.Size = new System.Drawing.Size(75, 23);
            this.sbDelete.Text = "Delete";
            this.sbDelete.Click += new System.EventHandler(this.sbDelete_Click);
            // xgShapes
            this.xgShapes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgShapes.MainView = this.xgvShapes;
            this.xgShapes.Name = "xgShapes";
            this.xgShapes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvShapes });
            // xgvShapes
            this.xgvShapes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcShpCode, this.gcShpDescr });
            this.xgvShapes.GridControl = this.xgShapes;
            this.xgvShapes.Name = "xgvShapes";
            this.xgvShapes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            this.xgvShapes.OptionsView.ShowGroupPanel = false;
            // gcShpCode
            this.gcShpCode.Caption = "Code";
            this.gcShpCode.FieldName = "ShpCode";
            this.gcShpCode.Visible = true;
            this.gcShpCode.VisibleIndex = 0;
            this.gcShpCode.Width = 120;
            // gcShpDescr
            this.gcShpDescr.Caption = "Description";
            this.gcShpDescr.FieldName = "ShpDescr";
            this.gcShpDescr.Visible = true;
            this.gcShpDescr.VisibleIndex = 1;
            this.gcShpDescr.Width = 200;
            // LibShapesFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 400);
            this.Controls.Add(this.xgShapes);
            this.Controls.Add(this.panelControl1);
            this.Name = "LibShapesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LibShapesFrm";
            this.Load += new System.EventHandler(this.LibShapesFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
