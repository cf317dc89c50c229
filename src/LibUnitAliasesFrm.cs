using System;

using ILVSLib;

namespace bralaTo
{
    /// <summary>
    /// Edits the unit aliases of the action in one grid; new aliases are typed in the new-item row.
    /// </summary>
    public class LibUnitAliasesFrm : ILVSLib.ilForm
    {
        private LibUnitAliasesAction Action { get; set; }

        public LibUnitAliasesFrm(LibUnitAliasesAction action)
        {
            this.InitializeComponent();
            this.Action = action;
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        private void LibUnitAliasesFrm_Load(object sender, EventArgs e)
        {
            ilUIUtils.AssignDataSource(this.xgUnitAliases, this.Action.UnitAliases);
            ilLIB.SetupGridColumns(this.xgvUnitAliases);

            //Warn for read only data
            this.Action.WarnIfDataNotEditable();
        }

        #region Designer

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraGrid.GridControl xgUnitAliases;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvUnitAliases;
        private DevExpress.XtraGrid.Columns.GridColumn gcAlias;
        private DevExpress.XtraGrid.Columns.GridColumn gcUnit;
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
            this.xgUnitAliases = new DevExpress.XtraGrid.GridControl();
            this.xgvUnitAliases = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcAlias = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUnit = new DevExpress.XtraGrid.Columns.GridColumn();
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
            // xgUnitAliases
            this.xgUnitAliases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgUnitAliases.MainView = this.xgvUnitAliases;
            this.xgUnitAliases.Name = "xgUnitAliases";
            this.xgUnitAliases.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvUnitAliases });
            // xgvUnitAliases
            this.xgvUnitAliases.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcAlias, this.gcUnit });
            this.xgvUnitAliases.GridControl = this.xgUnitAliases;
            this.xgvUnitAliases.Name = "xgvUnitAliases";
            this.xgvUnitAliases.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvUnitAliases.OptionsView.ShowGroupPanel = false;
            // gcAlias
            this.gcAlias.Caption = "Alias";
            this.gcAlias.FieldName = "UAAlias";
            this.gcAlias.Visible = true;
            this.gcAlias.VisibleIndex = 0;
            this.gcAlias.Width = 159;
            // gcUnit
            this.gcUnit.Caption = "Unit";
            this.gcUnit.FieldName = "UAUnit";
            this.gcUnit.Visible = true;
            this.gcUnit.VisibleIndex = 1;
            this.gcUnit.Width = 108;
            // LibUnitAliasesFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 495);
            this.Controls.Add(this.xgUnitAliases);
            this.Controls.Add(this.panelControl1);
            this.Name = "LibUnitAliasesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LibUnitAliasesFrm";
            this.Load += new System.EventHandler(this.LibUnitAliasesFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
