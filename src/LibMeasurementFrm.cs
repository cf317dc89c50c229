/*
 * Edits one row of the action's CustomMeasurements table, along with that row's parameters and
 * functions. Load finds the row by its id, copies the code and description into the text boxes,
 * and gets two per-measurement tables from the action for the grids. OK creates the row if it is
 * missing, writes the header fields, and passes both tables back to the action under the row's id.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using HostServices;
using ILVSLib;

namespace bralaTo
{
    /// <summary>
    /// Edits one custom measurement: its code, description, parameters and functions. An empty Guid
    /// makes a new measurement, whose row is added on OK.
    /// </summary>
    public class LibMeasurementFrm : ILVSLib.ilForm
    {
        private LibCustomMeasurementsAction Action { get; set; }

        public LibMeasurementFrm(LibCustomMeasurementsAction action, string msrmntId)
        {
            this.InitializeComponent();
            this.Action = action;
            this.m_MsrmntId = msrmntId;
            // The form is read-only whenever the action's DataLocked is false.
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null, null, null);
        }

        /// <summary>
        /// Holds the measurement id as text. It must parse as a Guid, because MeasurementRow
        /// converts it on every read, and OK replaces it with a new row's id.
        /// </summary>
        private string m_MsrmntId;
        private DataTable m_Params;
        private DataTable m_Funcs;

        /// <summary>
        /// Rows.Find needs a primary key on CustomMeasurements. It returns null when no row has
        /// this id, and that null is how a new measurement is recognised.
        /// </summary>
        private DataRow MeasurementRow
        {
            get { return this.Action.CustomMeasurements.Rows.Find(new Guid(this.m_MsrmntId)); }
        }

        /// <summary>
        /// Runs after the constructor has set m_MsrmntId, so both the row lookup and the two table
        /// loads use the id given to the form.
        /// </summary>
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
            // Commits any cell still being edited in either grid; otherwise the last typed value
            // would not reach m_Params or m_Funcs before they are stored.
            this.xgvParams.UpdateCurrentRow();
            this.xgvFuncs.UpdateCurrentRow();
            DataRow row = this.MeasurementRow;
            if (row == null)
            {
                row = this.Action.CustomMeasurements.NewRow();
                row[LibData.MSRMNTGID] = Guid.NewGuid();
                row["MSRMNTVisible"] = true;
                // The new id is kept here so that both child tables stored below are filed under
                // the new row rather than under the id the form was opened with.
                this.m_MsrmntId = row[LibData.MSRMNTGID].ToString();
                this.Action.CustomMeasurements.Rows.Add(row);
            }
            row["MSRMNTCode"] = this.teCode.Text;
            row["MSRMNTDescr"] = this.teDescr.Text;
            this.Action.StoreMeasurementData(this.m_Params, this.m_MsrmntId, LibData.MSRMNTParams);
            this.Action.StoreMeasurementData(this.m_Funcs, this.m_MsrmntId, LibData.MSRMNTFuncs);
        }

        #region Designer

        private PanelControl panelControl1;
        private SimpleButton sbCancel;
        private SimpleButton sbOK;
        private PanelControl pcHeader;
        private LabelControl lcCode;
        private TextEdit teCode;
        private LabelControl lcDescr;
        private TextEdit teDescr;
        private XtraTabControl xtcMeasurement;
        private XtraTabPage xtpParams;
        private XtraTabPage xtpFuncs;
        private GridControl xgParams;
        private GridView xgvParams;
        private GridColumn gcCode;
        private GridColumn gcDescr;
        private GridColumn gcValue;
        private GridColumn gcGetValueInDrawing;
        private GridControl xgFuncs;
        private GridView xgvFuncs;
        private GridColumn gcFuncDescr;
        private GridColumn gcFunc;

        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.sbCancel = new SimpleButton();
            this.sbOK = new SimpleButton();
            this.pcHeader = new PanelControl();
            this.lcCode = new LabelControl();
            this.teCode = new TextEdit();
            this.lcDescr = new LabelControl();
            this.teDescr = new TextEdit();
            this.xtcMeasurement = new XtraTabControl();
            this.xtpParams = new XtraTabPage();
            this.xtpFuncs = new XtraTabPage();
            this.xgParams = new GridControl();
            this.xgvParams = new GridView();
            this.gcCode = new GridColumn();
            this.gcDescr = new GridColumn();
            this.gcValue = new GridColumn();
            this.gcGetValueInDrawing = new GridColumn();
            this.xgFuncs = new GridControl();
            this.xgvFuncs = new GridView();
            this.gcFuncDescr = new GridColumn();
            this.gcFunc = new GridColumn();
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
            this.sbOK.Click += new EventHandler(this.sbOK_Click);
            this.pcHeader.Controls.AddRange(new Control[] { this.lcCode, this.teCode, this.lcDescr, this.teDescr });
            this.pcHeader.Dock = DockStyle.Top;
            this.pcHeader.Size = new Size(300, 62);
            this.lcCode.Location = new Point(8, 8);
            this.lcCode.Text = "Code";
            this.teCode.Location = new Point(110, 8);
            this.teCode.Name = "teCode";
            this.teCode.Size = new Size(180, 20);
            this.lcDescr.Location = new Point(8, 34);
            this.lcDescr.Text = "Description";
            this.teDescr.Location = new Point(110, 34);
            this.teDescr.Name = "teDescr";
            this.teDescr.Size = new Size(180, 20);
            this.xtcMeasurement.Dock = DockStyle.Fill;
            this.xtcMeasurement.TabPages.AddRange(new XtraTabPage[] { this.xtpParams, this.xtpFuncs });
            this.xtpParams.Controls.Add(this.xgParams);
            this.xtpParams.Text = "Parameters";
            this.xtpFuncs.Controls.Add(this.xgFuncs);
            this.xtpFuncs.Text = "Functions";
            this.xgParams.Dock = DockStyle.Fill;
            this.xgParams.MainView = this.xgvParams;
            this.xgParams.Name = "xgParams";
            this.xgvParams.Columns.AddRange(new GridColumn[] { this.gcCode, this.gcDescr, this.gcValue, this.gcGetValueInDrawing });
            this.xgvParams.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcCode.Caption = "Code";
            this.gcCode.FieldName = "Code";
            this.gcCode.VisibleIndex = 0;
            this.gcDescr.Caption = "Description";
            this.gcDescr.FieldName = "Descr";
            this.gcDescr.VisibleIndex = 1;
            this.gcValue.Caption = "Value";
            this.gcValue.FieldName = "Value";
            this.gcValue.VisibleIndex = 2;
            this.gcGetValueInDrawing.Caption = "In drawing";
            this.gcGetValueInDrawing.FieldName = "GetValueInDrawing";
            this.gcGetValueInDrawing.VisibleIndex = 3;
            this.xgFuncs.Dock = DockStyle.Fill;
            this.xgFuncs.MainView = this.xgvFuncs;
            this.xgFuncs.Name = "xgFuncs";
            this.xgvFuncs.Columns.AddRange(new GridColumn[] { this.gcFuncDescr, this.gcFunc });
            this.xgvFuncs.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcFuncDescr.Caption = "Description";
            this.gcFuncDescr.FieldName = "Descr";
            this.gcFuncDescr.VisibleIndex = 0;
            this.gcFunc.Caption = "Function";
            this.gcFunc.FieldName = "Func";
            this.gcFunc.VisibleIndex = 1;
            this.ClientSize = new Size(362, 495);
            this.Controls.AddRange(new Control[] { this.xtcMeasurement, this.pcHeader, this.panelControl1 });
            this.Name = "LibMeasurementFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LibMeasurementFrm";
            this.Load += new EventHandler(this.LibMeasurementFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
