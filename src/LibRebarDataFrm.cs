using System;

using ILVSLib;

namespace bralaTo
{
    /// <summary>
    /// Edits rebar types (first table) and structural element types (second table), a tab each.
    /// </summary>
    public class LibRebarDataFrm : ILVSLib.ilForm
    {
        private LibRebarDataAction Action { get; set; }

        public LibRebarDataFrm(LibRebarDataAction action)
        {
            this.InitializeComponent();
            this.Action = action;
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibRebarDataFrm_Load(object sender, EventArgs e)
        {
            ilUIUtils.AssignDataSource(this.xgRebarTypes, this.Action.Dataset.Tables[0]);
            ilLIB.SetupGridColumns(this.xgvRebarTypes);
            ilUIUtils.AssignDataSource(this.xgStrctrlElmnts, this.Action.Dataset.Tables[1]);
            ilLIB.SetupGridColumns(this.xgvStrctrlElmnts);

            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        #region Designer

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraTab.XtraTabControl xtcRebarData;
        private DevExpress.XtraTab.XtraTabPage xtpRebarTypes;
        private DevExpress.XtraTab.XtraTabPage xtpStrctrlElmnts;
        private DevExpress.XtraGrid.GridControl xgRebarTypes;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvRebarTypes;
        private DevExpress.XtraGrid.Columns.GridColumn gcRTCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcRTDescr;
        private DevExpress.XtraGrid.GridControl xgStrctrlElmnts;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvStrctrlElmnts;
        private DevExpress.XtraGrid.Columns.GridColumn gcSECode;
        private DevExpress.XtraGrid.Columns.GridColumn gcSEDescr;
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
            this.xtcRebarData = new DevExpress.XtraTab.XtraTabControl();
            this.xtpRebarTypes = new DevExpress.XtraTab.XtraTabPage();
            this.xtpStrctrlElmnts = new DevExpress.XtraTab.XtraTabPage();
            this.xgRebarTypes = new DevExpress.XtraGrid.GridControl();
            this.xgvRebarTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRTCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRTDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xgStrctrlElmnts = new DevExpress.XtraGrid.GridControl();
            this.xgvStrctrlElmnts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSECode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSEDescr = new DevExpress.XtraGrid.Columns.GridColumn();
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
            // xtcRebarData
            this.xtcRebarData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtcRebarData.Name = "xtcRebarData";
            this.xtcRebarData.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtpRebarTypes, this.xtpStrctrlElmnts });
            // xtpRebarTypes
            this.xtpRebarTypes.Controls.Add(this.xgRebarTypes);
            this.xtpRebarTypes.Name = "xtpRebarTypes";
            this.xtpRebarTypes.Text = "Rebar types";
            // xtpStrctrlElmnts
            this.xtpStrctrlElmnts.Controls.Add(this.xgStrctrlElmnts);
            this.xtpStrctrlElmnts.Name = "xtpStrctrlElmnts";
            this.xtpStrctrlElmnts.Text = "Structural elements";
            // xgRebarTypes
            this.xgRebarTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgRebarTypes.MainView = this.xgvRebarTypes;
            this.xgRebarTypes.Name = "xgRebarTypes";
            this.xgRebarTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvRebarTypes });
            // xgvRebarTypes
            this.xgvRebarTypes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcRTCode, this.gcRTDescr });
            this.xgvRebarTypes.GridControl = this.xgRebarTypes;
            this.xgvRebarTypes.Name = "xgvRebarTypes";
            this.xgvRebarTypes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvRebarTypes.OptionsView.ShowGroupPanel = false;
            // gcRTCode
            this.gcRTCode.Caption = "Code";
            this.gcRTCode.FieldName = "RTCode";
            this.gcRTCode.Visible = true;
            this.gcRTCode.VisibleIndex = 0;
            this.gcRTCode.Width = 120;
            // gcRTDescr
            this.gcRTDescr.Caption = "Description";
            this.gcRTDescr.FieldName = "RTDescr";
            this.gcRTDescr.Visible = true;
            this.gcRTDescr.VisibleIndex = 1;
            this.gcRTDescr.Width = 180;
            // xgStrctrlElmnts
            this.xgStrctrlElmnts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgStrctrlElmnts.MainView = this.xgvStrctrlElmnts;
            this.xgStrctrlElmnts.Name = "xgStrctrlElmnts";
            this.xgStrctrlElmnts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvStrctrlElmnts });
            // xgvStrctrlElmnts
            this.xgvStrctrlElmnts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcSECode, this.gcSEDescr });
            this.xgvStrctrlElmnts.GridControl = this.xgStrctrlElmnts;
            this.xgvStrctrlElmnts.Name = "xgvStrctrlElmnts";
            this.xgvStrctrlElmnts.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvStrctrlElmnts.OptionsView.ShowGroupPanel = false;
            // gcSECode
            this.gcSECode.Caption = "Code";
            this.gcSECode.FieldName = "SECode";
            this.gcSECode.Visible = true;
            this.gcSECode.VisibleIndex = 0;
            this.gcSECode.Width = 120;
            // gcSEDescr
            this.gcSEDescr.Caption = "Description";
            this.gcSEDescr.FieldName = "SEDescr";
            this.gcSEDescr.Visible = true;
            this.gcSEDescr.VisibleIndex = 1;
            this.gcSEDescr.Width = 180;
            // LibRebarDataFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 495);
            this.Controls.Add(this.xtcRebarData);
            this.Controls.Add(this.panelControl1);
            this.Name = "LibRebarDataFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LibRebarDataFrm";
            this.Load += new System.EventHandler(this.LibRebarDataFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
