using System;
using System.Data;

using ILVSLib;
using HostServices;

namespace bralaTo
{
    /// <summary>
    /// Edits one custom measurement: its code, description, parameters and functions. An empty Guid
    /// makes a new measurement, whose row is added on OK.
    /// </summary>
    public class LibMeasurementFrm : ILVSLib.ilForm
    {
        private LibCustomMeasurementsAction Action { get; set; }
        private string m_MsrmntId;
        private DataTable m_Params;
        private DataTable m_Funcs;

        public LibMeasurementFrm(LibCustomMeasurementsAction action, string msrmntId)
        {
            this.InitializeComponent();
            this.Action = action;
            this.m_MsrmntId = msrmntId;
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private DataRow MeasurementRow
        {
            get { return this.Action.CustomMeasurements.Rows.Find(new Guid(this.m_MsrmntId)); }
        }

        private void LibMeasurementFrm_Load(object sender, EventArgs e)
        {
            DataRow row = this.MeasurementRow;
            if (row != null)
            {
                this.teCode.Text = row["MSRMNTCode"].ToString();
                this.teDescr.Text = row["MSRMNTDescr"].ToString();
            }
            this.m_Params = this.Action.CustomMeasurementTable(this.m_MsrmntId, LibData.MSRMNTParams, "");
            this.m_Funcs = this.Action.CustomMeasurementTable(this.m_MsrmntId, LibData.MSRMNTFuncs, "");
            ilUIUtils.AssignDataSource(this.xgParams, this.m_Params);
            ilUIUtils.AssignDataSource(this.xgFuncs, this.m_Funcs);
            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        private void sbOK_Click(object sender, EventArgs e)
        {
            this.xgvParams.UpdateCurrentRow();
            this.xgvFuncs.UpdateCurrentRow();
            DataRow row = this.MeasurementRow;
            if (row == null)
            {
                row = this.Action.CustomMeasurements.NewRow();
                row[LibData.MSRMNTGID] = Guid.NewGuid();
                row["MSRMNTVisible"] = true;
                this.m_MsrmntId = row[LibData.MSRMNTGID].ToString();
                this.Action.CustomMeasurements.Rows.Add(row);
            }
            row["MSRMNTCode"] = this.teCode.Text;
            row["MSRMNTDescr"] = this.teDescr.Text;
            this.Action.StoreMeasurementData(this.m_Params, this.m_MsrmntId, LibData.MSRMNTParams);
            this.Action.StoreMeasurementData(this.m_Funcs, this.m_MsrmntId, LibData.MSRMNTFuncs);
        }

        #region Designer

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraEditors.PanelControl pcHeader;
        private DevExpress.XtraEditors.LabelControl lcCode;
        private DevExpress.XtraEditors.TextEdit teCode;
        private DevExpress.XtraEditors.LabelControl lcDescr;
        private DevExpress.XtraEditors.TextEdit teDescr;
        private DevExpress.XtraTab.XtraTabControl xtcMeasurement;
        private DevExpress.XtraTab.XtraTabPage xtpParams;
        private DevExpress.XtraTab.XtraTabPage xtpFuncs;
        private DevExpress.XtraGrid.GridControl xgParams;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvParams;
        private DevExpress.XtraGrid.Columns.GridColumn gcCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcDescr;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcGetValueInDrawing;
        private DevExpress.XtraGrid.GridControl xgFuncs;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvFuncs;
        private DevExpress.XtraGrid.Columns.GridColumn gcFuncDescr;
        private DevExpress.XtraGrid.Columns.GridColumn gcFunc;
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
            this.pcHeader = new DevExpress.XtraEditors.PanelControl();
            this.lcCode = new DevExpress.XtraEditors.LabelControl();
            this.teCode = new DevExpress.XtraEditors.TextEdit();
            this.lcDescr = new DevExpress.XtraEditors.LabelControl();
            this.teDescr = new DevExpress.XtraEditors.TextEdit();
            this.xtcMeasurement = new DevExpress.XtraTab.XtraTabControl();
            this.xtpParams = new DevExpress.XtraTab.XtraTabPage();
            this.xtpFuncs = new DevExpress.XtraTab.XtraTabPage();
            this.xgParams = new DevExpress.XtraGrid.GridControl();
            this.xgvParams = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGetValueInDrawing = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xgFuncs = new DevExpress.XtraGrid.GridControl();
            this.xgvFuncs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcFuncDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFunc = new DevExpress.XtraGrid.Columns.GridColumn();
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
            this.sbOK.Click += new System.EventHandler(this.sbOK_Click);
            // pcHeader
            this.pcHeader.Controls.AddRange(new System.Windows.Forms.Control[] { this.lcCode, this.teCode, this.lcDescr, this.teDescr });
            this.pcHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pcHeader.Name = "pcHeader";
            this.pcHeader.Size = new System.Drawing.Size(300, 62);
            // lcCode
            this.lcCode.Location = new System.Drawing.Point(8, 8);
            this.lcCode.Name = "lcCode";
            this.lcCode.Size = new System.Drawing.Size(70, 20);
            this.lcCode.Text = "Code";
            // teCode
            this.teCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.teCode.Location = new System.Drawing.Point(80, 8);
            this.teCode.Name = "teCode";
            this.teCode.Size = new System.Drawing.Size(210, 20);
            // lcDescr
            this.lcDescr.Location = new System.Drawing.Point(8, 34);
            this.lcDescr.Name = "lcDescr";
            this.lcDescr.Size = new System.Drawing.Size(70, 20);
            this.lcDescr.Text = "Description";
            // teDescr
            this.teDescr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.teDescr.Location = new System.Drawing.Point(80, 34);
            this.teDescr.Name = "teDescr";
            this.teDescr.Size = new System.Drawing.Size(210, 20);
            // xtcMeasurement
            this.xtcMeasurement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtcMeasurement.Name = "xtcMeasurement";
            this.xtcMeasurement.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtpParams, this.xtpFuncs });
            // xtpParams
            this.xtpParams.Controls.Add(this.xgParams);
            this.xtpParams.Name = "xtpParams";
            this.xtpParams.Text = "Parameters";
            // xtpFuncs
            this.xtpFuncs.Controls.Add(this.xgFuncs);
            this.xtpFuncs.Name = "xtpFuncs";
            this.xtpFuncs.Text = "Functions";
            // xgParams
            this.xgParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgParams.MainView = this.xgvParams;
            this.xgParams.Name = "xgParams";
            this.xgParams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvParams });
            // xgvParams
            this.xgvParams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcCode, this.gcDescr, this.gcValue, this.gcGetValueInDrawing });
            this.xgvParams.GridControl = this.xgParams;
            this.xgvParams.Name = "xgvParams";
            this.xgvParams.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvParams.OptionsView.ShowGroupPanel = false;
            // gcCode
            this.gcCode.Caption = "Code";
            this.gcCode.FieldName = "Code";
            this.gcCode.Visible = true;
            this.gcCode.VisibleIndex = 0;
            this.gcCode.Width = 70;
            // gcDescr
            this.gcDescr.Caption = "Description";
            this.gcDescr.FieldName = "Descr";
            this.gcDescr.Visible = true;
            this.gcDescr.VisibleIndex = 1;
            this.gcDescr.Width = 130;
            // gcValue
            this.gcValue.Caption = "Value";
            this.gcValue.FieldName = "Value";
            this.gcValue.Visible = true;
            this.gcValue.VisibleIndex = 2;
            this.gcValue.Width = 60;
            // gcGetValueInDrawing
            this.gcGetValueInDrawing.Caption = "In drawing";
            this.gcGetValueInDrawing.FieldName = "GetValueInDrawing";
            this.gcGetValueInDrawing.Visible = true;
            this.gcGetValueInDrawing.VisibleIndex = 3;
            this.gcGetValueInDrawing.Width = 60;
            // xgFuncs
            this.xgFuncs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgFuncs.MainView = this.xgvFuncs;
            this.xgFuncs.Name = "xgFuncs";
            this.xgFuncs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvFuncs });
            // xgvFuncs
            this.xgvFuncs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcFuncDescr, this.gcFunc });
            this.xgvFuncs.GridControl = this.xgFuncs;
            this.xgvFuncs.Name = "xgvFuncs";
            this.xgvFuncs.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvFuncs.OptionsView.ShowGroupPanel = false;
            // gcFuncDescr
            this.gcFuncDescr.Caption = "Description";
            this.gcFuncDescr.FieldName = "Descr";
            this.gcFuncDescr.Visible = true;
            this.gcFuncDescr.VisibleIndex = 0;
            this.gcFuncDescr.Width = 130;
            // gcFunc
            this.gcFunc.Caption = "Function";
            this.gcFunc.FieldName = "Func";
            this.gcFunc.Visible = true;
            this.gcFunc.VisibleIndex = 1;
            this.gcFunc.Width = 190;
            // LibMeasurementFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 495);
            this.Controls.Add(this.xtcMeasurement);
            this.Controls.Add(this.pcHeader);
            this.Controls.Add(this.panelControl1);
            this.Name = "LibMeasurementFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LibMeasurementFrm";
            this.Load += new System.EventHandler(this.LibMeasurementFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
