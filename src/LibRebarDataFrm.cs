/*
 * Binds the first two tables of the action's dataset to two grids on separate tabs, each with a
 * new-item row at the bottom, and warns after loading if the data cannot be edited. The Save and
 * Cancel buttons have no handler and only set the dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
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
            // The form is read-only whenever the action's DataLocked is false.
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibRebarDataFrm_Load(object sender, EventArgs e)
        {
            // Tables are taken by position. The dataset must hold rebar types at index 0 and
            // structural element types at index 1, or the RTCode and SECode grid columns find no
            // matching fields.
            ilUIUtils.AssignDataSource(this.xgRebarTypes, this.Action.Dataset.Tables[0]);
            ilLIB.SetupGridColumns(this.xgvRebarTypes);
            ilUIUtils.AssignDataSource(this.xgStrctrlElmnts, this.Action.Dataset.Tables[1]);
            ilLIB.SetupGridColumns(this.xgvStrctrlElmnts);

            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        #region Designer

        private PanelControl panelControl1;
        private SimpleButton sbCancel;
        private SimpleButton sbOK;
        private XtraTabControl xtcRebarData;
        private XtraTabPage xtpRebarTypes;
        private XtraTabPage xtpStrctrlElmnts;
        private GridControl xgRebarTypes;
        private GridView xgvRebarTypes;
        private GridColumn gcRTCode;
        private GridColumn gcRTDescr;
        private GridControl xgStrctrlElmnts;
        private GridView xgvStrctrlElmnts;
        private GridColumn gcSECode;
        private GridColumn gcSEDescr;

        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.sbCancel = new SimpleButton();
            this.sbOK = new SimpleButton();
            this.xtcRebarData = new XtraTabControl();
            this.xtpRebarTypes = new XtraTabPage();
            this.xtpStrctrlElmnts = new XtraTabPage();
            this.xgRebarTypes = new GridControl();
            this.xgvRebarTypes = new GridView();
            this.gcRTCode = new GridColumn();
            this.gcRTDescr = new GridColumn();
            this.xgStrctrlElmnts = new GridControl();
            this.xgvStrctrlElmnts = new GridView();
            this.gcSECode = new GridColumn();
            this.gcSEDescr = new GridColumn();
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
            this.xtcRebarData.Dock = DockStyle.Fill;
            this.xtcRebarData.TabPages.AddRange(new XtraTabPage[] { this.xtpRebarTypes, this.xtpStrctrlElmnts });
            this.xtpRebarTypes.Controls.Add(this.xgRebarTypes);
            this.xtpRebarTypes.Text = "Rebar types";
            this.xtpStrctrlElmnts.Controls.Add(this.xgStrctrlElmnts);
            this.xtpStrctrlElmnts.Text = "Structural elements";
            this.xgRebarTypes.Dock = DockStyle.Fill;
            this.xgRebarTypes.MainView = this.xgvRebarTypes;
            this.xgRebarTypes.Name = "xgRebarTypes";
            this.xgvRebarTypes.Columns.AddRange(new GridColumn[] { this.gcRTCode, this.gcRTDescr });
            this.xgvRebarTypes.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcRTCode.Caption = "Code";
            this.gcRTCode.FieldName = "RTCode";
            this.gcRTCode.VisibleIndex = 0;
            this.gcRTDescr.Caption = "Description";
            this.gcRTDescr.FieldName = "RTDescr";
            this.gcRTDescr.VisibleIndex = 1;
            this.xgStrctrlElmnts.Dock = DockStyle.Fill;
            this.xgStrctrlElmnts.MainView = this.xgvStrctrlElmnts;
            this.xgStrctrlElmnts.Name = "xgStrctrlElmnts";
            this.xgvStrctrlElmnts.Columns.AddRange(new GridColumn[] { this.gcSECode, this.gcSEDescr });
            this.xgvStrctrlElmnts.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcSECode.Caption = "Code";
            this.gcSECode.FieldName = "SECode";
            this.gcSECode.VisibleIndex = 0;
            this.gcSEDescr.Caption = "Description";
            this.gcSEDescr.FieldName = "SEDescr";
            this.gcSEDescr.VisibleIndex = 1;
            this.ClientSize = new Size(362, 495);
            this.Controls.AddRange(new Control[] { this.xtcRebarData, this.panelControl1 });
            this.Name = "LibRebarDataFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LibRebarDataFrm";
            this.Load += new EventHandler(this.LibRebarDataFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
