/*
 * Shows the action's LibraryParameters table in one editable grid with a new-item row at the
 * bottom. The Save and Cancel buttons only set the dialog result. Loading binds the table and then
 * sorts the view by MPNo.
 */
using System;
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
    /// Edits the library parameters of the action in one grid; the action numbers new rows.
    /// </summary>
    public class LibMeasurementsParamsFrm : ILVSLib.ilForm
    {
        private LibParamsAction Action { get; set; }

        public LibMeasurementsParamsFrm(LibParamsAction action)
        {
            this.InitializeComponent();
            this.Action = action;
            // The form is read-only whenever the action's DataLocked is false.
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibMeasurementsParamsFrm_Load(object sender, EventArgs e)
        {
            ilUIUtils.AssignDataSource(this.xgParams, this.Action.LibraryParameters);
            ilLIB.SetupGridColumns(this.xgvParams);
            // The sort is applied in the grid view only; the order of the rows in
            // LibraryParameters itself is left unchanged.
            this.gcNo.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;

            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        #region Designer

        private PanelControl panelControl1;
        private SimpleButton sbCancel;
        private SimpleButton sbOK;
        private GridControl xgParams;
        private GridView xgvParams;
        private GridColumn gcNo;
        private GridColumn gcCode;
        private GridColumn gcDescr;
        private GridColumn gcValue;

        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.sbCancel = new SimpleButton();
            this.sbOK = new SimpleButton();
            this.xgParams = new GridControl();
            this.xgvParams = new GridView();
            this.gcNo = new GridColumn();
            this.gcCode = new GridColumn();
            this.gcDescr = new GridColumn();
            this.gcValue = new GridColumn();
            this.SuspendLayout();
            this.panelControl1.Controls.AddRange(new Control[] { this.sbCancel, this.sbOK });
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Size = new Size(362, 37);
            this.sbCancel.DialogResult = DialogResult.Cancel;
            this.sbCancel.Location = new Point(275, 6);
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Text = "Ακύρωση";
            this.sbOK.DialogResult = DialogResult.OK;
            this.sbOK.Location = new Point(194, 6);
            this.sbOK.Name = "sbOK";
            this.sbOK.Text = "Αποθήκευση";
            this.xgParams.Dock = DockStyle.Fill;
            this.xgParams.MainView = this.xgvParams;
            this.xgParams.Name = "xgParams";
            this.xgvParams.Columns.AddRange(new GridColumn[] { this.gcNo, this.gcCode, this.gcDescr, this.gcValue });
            this.xgvParams.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcNo.Caption = "No";
            this.gcNo.FieldName = "MPNo";
            this.gcNo.VisibleIndex = 0;
            this.gcCode.Caption = "Code";
            this.gcCode.FieldName = "MPCode";
            this.gcCode.VisibleIndex = 1;
            this.gcDescr.Caption = "Description";
            this.gcDescr.FieldName = "MPDescr";
            this.gcDescr.VisibleIndex = 2;
            this.gcValue.Caption = "Value";
            this.gcValue.FieldName = "MPValue";
            this.gcValue.VisibleIndex = 3;
            this.ClientSize = new Size(362, 495);
            this.Controls.AddRange(new Control[] { this.xgParams, this.panelControl1 });
            this.Name = "LibMeasurementsParamsFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LibMeasurementsParamsFrm";
            this.Load += new EventHandler(this.LibMeasurementsParamsFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
