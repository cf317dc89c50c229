using System;
using System.Data;

using HostServices;
using ILVSLib;

namespace bralaTo
{
    /// <summary>
    /// Lists the visible custom measurements; New, Edit, Duplicate and Delete go through the action.
    /// </summary>
    public class LibMeasurementsFrm : ILVSLib.ilForm
    {
        private LibCustomMeasurementsAction Action { get; set; }

        public LibMeasurementsFrm(LibCustomMeasurementsAction action)
        {
            this.InitializeComponent();
            this.Action = action;
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibMeasurementsFrm_Load(object sender, EventArgs e)
        {
            ilUIUtils.AssignDataSource(this.xgMeasurements, this.Action.CustomMeasurements);
            ilLIB.SetupGridColumns(this.xgvMeasurements);
            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        private Guid FocusedMeasurementId()
        {
            DataRow row = this.xgvMeasurements.GetFocusedDataRow();
            return row == null ? Guid.Empty : (Guid)row[LibData.MSRMNTGID];
        }

        private void sbNew_Click(object sender, EventArgs e) { this.Action.NewMeasurement(); }
        private void sbEdit_Click(object sender, EventArgs e) { this.Action.EditMeasurement(this.FocusedMeasurementId()); }
        private void sbDuplicate_Click(object sender, EventArgs e) { this.Action.DuplicateCustomMeasurement(this.FocusedMeasurementId()); }
        private void sbDelete_Click(object sender, EventArgs e) { this.Action.DeleteCustomeMeasurement(this.FocusedMeasurementId()); }

        #region Designer

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraEditors.SimpleButton sbNew;
        private DevExpress.XtraEditors.SimpleButton sbEdit;
        private DevExpress.XtraEditors.SimpleButton sbDuplicate;
        private DevExpress.XtraEditors.SimpleButton sbDelete;
        private DevExpress.XtraGrid.GridControl xgMeasurements;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvMeasurements;
        private DevExpress.XtraGrid.Columns.GridColumn gcMSRMNTCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcMSRMNTDescr;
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
            this.sbDuplicate = new DevExpress.XtraEditors.SimpleButton();
            this.sbDelete = new DevExpress.XtraEditors.SimpleButton();
            this.xgMeasurements = new DevExpress.XtraGrid.GridControl();
            this.xgvMeasurements = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcMSRMNTCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMSRMNTDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SuspendLayout();
            // panelControl1
            this.panelControl1.Controls.AddRange(new System.Windows.Forms.Control[] { this.sbCancel, this.sbOK, this.sbNew, this.sbEdit, this.sbDuplicate, this.sbDelete });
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
            // sbDuplicate
            this.sbDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sbDuplicate.Location = new System.Drawing.Point(174, 6);
            this.sbDuplicate.Name = "sbDuplicate";
            this.sbDuplicate.Size = new System.Drawing.Size(75, 23);
            this.sbDuplicate.Text = "Duplicate";
            this.sbDuplicate.Click += new System.EventHandler(this.sbDuplicate_Click);
            // sbDelete
            this.sbDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sbDelete.Location = new System.Drawing.Point(255, 6);
            this.sbDelete.Name = "sbDelete";
            this.sbDelete.Size = new System.Drawing.Size(75, 23);
            this.sbDelete.Text = "Delete";
            this.sbDelete.Click += new System.EventHandler(this.sbDelete_Click);
            // xgMeasurements
            this.xgMeasurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgMeasurements.MainView = this.xgvMeasurements;
            this.xgMeasurements.Name = "xgMeasurements";
            this.xgMeasurements.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvMeasurements });
            // xgvMeasurements
            this.xgvMeasurements.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcMSRMNTCode, this.gcMSRMNTDescr });
            this.xgvMeasurements.GridControl = this.xgMeasurements;
            this.xgvMeasurements.Name = "xgvMeasurements";
            this.xgvMeasurements.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            this.xgvMeasurements.OptionsView.ShowGroupPanel = false;
            // gcMSRMNTCode
            this.gcMSRMNTCode.Caption = "Code";
            this.gcMSRMNTCode.FieldName = "MSRMNTCode";
            this.gcMSRMNTCode.Visible = true;
            this.gcMSRMNTCode.VisibleIndex = 0;
            this.gcMSRMNTCode.Width = 120;
            // gcMSRMNTDescr
            this.gcMSRMNTDescr.Caption = "Description";
            this.gcMSRMNTDescr.FieldName = "MSRMNTDescr";
            this.gcMSRMNTDescr.Visible = true;
            this.gcMSRMNTDescr.VisibleIndex = 1;
            this.gcMSRMNTDescr.Width = 200;
            // LibMeasurementsFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 400);
            this.Controls.Add(this.xgMeasurements);
            this.Controls.Add(this.panelControl1);
            this.Name = "LibMeasurementsFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LibMeasurementsFrm";
            this.Load += new System.EventHandler(this.LibMeasurementsFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
