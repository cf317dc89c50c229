/*
 * Shows the action's CustomMeasurements table in a grid and hands every list operation to the
 * action, along with the focused row's id. The Save and Cancel buttons have no handler here and
 * only set the dialog result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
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
            // The form is read-only whenever the action's DataLocked is false.
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibMeasurementsFrm_Load(object sender, EventArgs e)
        {
            // The grid is bound to the action's own table, so rows the action adds, changes or
            // removes show up here without rebinding.
            ilUIUtils.AssignDataSource(this.xgMeasurements, this.Action.CustomMeasurements);
            ilLIB.SetupGridColumns(this.xgvMeasurements);
            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        /// <summary>
        /// Returns Guid.Empty when no row is focused, for example on an empty list, so the action
        /// receives Empty rather than an exception. The cast needs MSRMNTGID to hold a Guid.
        /// </summary>
        private Guid FocusedMeasurementId()
        {
            DataRow row = this.xgvMeasurements.GetFocusedDataRow();
            return row == null ? Guid.Empty : (Guid)row[LibData.MSRMNTGID];
        }

        /// <summary>
        /// New passes no id, so the action decides on its own what row to create.
        /// </summary>
        private void sbNew_Click(object sender, EventArgs e) { this.Action.NewMeasurement(); }
        private void sbEdit_Click(object sender, EventArgs e) { this.Action.EditMeasurement(this.FocusedMeasurementId()); }
        private void sbDuplicate_Click(object sender, EventArgs e) { this.Action.DuplicateCustomMeasurement(this.FocusedMeasurementId()); }
        private void sbDelete_Click(object sender, EventArgs e) { this.Action.DeleteCustomMeasurement(this.FocusedMeasurementId()); }

        #region Designer

        private PanelControl panelControl1;
        private SimpleButton sbCancel;
        private SimpleButton sbOK;
        private SimpleButton sbNew;
        private SimpleButton sbEdit;
        private SimpleButton sbDuplicate;
        private SimpleButton sbDelete;
        private GridControl xgMeasurements;
        private GridView xgvMeasurements;
        private GridColumn gcMSRMNTCode;
        private GridColumn gcMSRMNTDescr;

        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.sbCancel = new SimpleButton();
            this.sbOK = new SimpleButton();
            this.sbNew = new SimpleButton();
            this.sbEdit = new SimpleButton();
            this.sbDuplicate = new SimpleButton();
            this.sbDelete = new SimpleButton();
            this.xgMeasurements = new GridControl();
            this.xgvMeasurements = new GridView();
            this.gcMSRMNTCode = new GridColumn();
            this.gcMSRMNTDescr = new GridColumn();
            this.SuspendLayout();
            this.panelControl1.Controls.AddRange(new Control[] { this.sbCancel, this.sbOK, this.sbNew, this.sbEdit, this.sbDuplicate, this.sbDelete });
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
            this.sbDuplicate.Location = new Point(174, 6);
            this.sbDuplicate.Name = "sbDuplicate";
            this.sbDuplicate.Text = "Duplicate";
            this.sbDuplicate.Click += new EventHandler(this.sbDuplicate_Click);
            this.sbDelete.Location = new Point(255, 6);
            this.sbDelete.Name = "sbDelete";
            this.sbDelete.Text = "Delete";
            this.sbDelete.Click += new EventHandler(this.sbDelete_Click);
            this.xgMeasurements.Dock = DockStyle.Fill;
            this.xgMeasurements.MainView = this.xgvMeasurements;
            this.xgMeasurements.Name = "xgMeasurements";
            this.xgvMeasurements.Columns.AddRange(new GridColumn[] { this.gcMSRMNTCode, this.gcMSRMNTDescr });
            this.xgvMeasurements.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            this.gcMSRMNTCode.Caption = "Code";
            this.gcMSRMNTCode.FieldName = "MSRMNTCode";
            this.gcMSRMNTCode.VisibleIndex = 0;
            this.gcMSRMNTDescr.Caption = "Description";
            this.gcMSRMNTDescr.FieldName = "MSRMNTDescr";
            this.gcMSRMNTDescr.VisibleIndex = 1;
            this.ClientSize = new Size(362, 400);
            this.Controls.AddRange(new Control[] { this.xgMeasurements, this.panelControl1 });
            this.Name = "LibMeasurementsFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LibMeasurementsFrm";
            this.Load += new EventHandler(this.LibMeasurementsFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
