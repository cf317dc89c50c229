using System;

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
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibMeasurementsParamsFrm_Load(object sender, EventArgs e)
        {
            ilUIUtils.AssignDataSource(this.xgParams, this.Action.LibraryParameters);
            ilLIB.SetupGridColumns(this.xgvParams);
            this.gcNo.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;

            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        #region Designer

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraGrid.GridControl xgParams;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvParams;
        private DevExpress.XtraGrid.Columns.GridColumn gcNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcDescr;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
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
            this.xgParams = new DevExpress.XtraGrid.GridControl();
            this.xgvParams = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SuspendLayout();
            // panelControl1
            this.panelControl1.Controls.AddRange(new System.Windows.Forms.Control[] { this.sbCancel, this.sbOK });
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(362, 37);
            // sbCancel
            this.sbCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbCancel.Location = new System.Drawing.Point(275, 6);
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Size = new System.Drawing.Size(75, 23);
            this.sbCancel.Text = "Ακύρωση";
            // sbOK
            this.sbOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sbOK.Location = new System.Drawing.Point(194, 6);
            this.sbOK.Name = "sbOK";
            this.sbOK.Size = new System.Drawing.Size(75, 23);
            this.sbOK.Text = "Αποθήκευση";
            // xgParams
            this.xgParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgParams.MainView = this.xgvParams;
            this.xgParams.Name = "xgParams";
            this.xgParams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvParams });
            // xgvParams
            this.xgvParams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcNo, this.gcCode, this.gcDescr, this.gcValue });
            this.xgvParams.GridControl = this.xgParams;
            this.xgvParams.Name = "xgvParams";
            this.xgvParams.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvParams.OptionsView.ShowGroupPanel = false;
            // gcNo
            this.gcNo.Caption = "No";
            this.gcNo.FieldName = "MPNo";
            this.gcNo.Visible = true;
            this.gcNo.VisibleIndex = 0;
            this.gcNo.Width = 40;
            // gcCode
            this.gcCode.Caption = "Code";
            this.gcCode.FieldName = "MPCode";
            this.gcCode.Visible = true;
            this.gcCode.VisibleIndex = 1;
            this.gcCode.Width = 80;
            // gcDescr
            this.gcDescr.Caption = "Description";
            this.gcDescr.FieldName = "MPDescr";
            this.gcDescr.Visible = true;
            this.gcDescr.VisibleIndex = 2;
            this.gcDescr.Width = 130;
            // gcValue
            this.gcValue.Caption = "Value";
            this.gcValue.FieldName = "MPValue";
            this.gcValue.Visible = true;
            this.gcValue.VisibleIndex = 3;
            this.gcValue.Width = 60;
            // LibMeasurementsParamsFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 495);
            this.Controls.Add(this.xgParams);
            this.Controls.Add(this.panelControl1);
            this.Name = "LibMeasurementsParamsFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LibMeasurementsParamsFrm";
            this.Load += new System.EventHandler(this.LibMeasurementsParamsFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
