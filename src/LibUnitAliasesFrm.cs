/*
 * Binds the action's UnitAliases data to one grid of alias and unit columns when the form loads,
 * then lets the action warn if the data cannot be edited. The form saves nothing itself: OK and
 * Cancel only set a DialogResult, and the grid edits the bound data.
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

        private PanelControl panelControl1;
        private SimpleButton sbCancel;
        private SimpleButton sbOK;
        private GridControl xgUnitAliases;
        private GridView xgvUnitAliases;
        private GridColumn gcAlias;
        private GridColumn gcUnit;

        /// <summary>
        /// NewItemRowPosition.Bottom gives the blank row at the end of the grid, where new aliases
        /// are typed.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.sbCancel = new SimpleButton();
            this.sbOK = new SimpleButton();
            this.xgUnitAliases = new GridControl();
            this.xgvUnitAliases = new GridView();
            this.gcAlias = new GridColumn();
            this.gcUnit = new GridColumn();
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
            this.xgUnitAliases.Dock = DockStyle.Fill;
            this.xgUnitAliases.MainView = this.xgvUnitAliases;
            this.xgUnitAliases.Name = "xgUnitAliases";
            this.xgvUnitAliases.Columns.AddRange(new GridColumn[] { this.gcAlias, this.gcUnit });
            this.xgvUnitAliases.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcAlias.Caption = "Alias";
            this.gcAlias.FieldName = "UAAlias";
            this.gcAlias.VisibleIndex = 0;
            this.gcUnit.Caption = "Unit";
            this.gcUnit.FieldName = "UAUnit";
            this.gcUnit.VisibleIndex = 1;
            this.ClientSize = new Size(362, 495);
            this.Controls.AddRange(new Control[] { this.xgUnitAliases, this.panelControl1 });
            this.Name = "LibUnitAliasesFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LibUnitAliasesFrm";
            this.Load += new EventHandler(this.LibUnitAliasesFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
