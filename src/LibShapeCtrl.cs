using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using exnLib.exnServices;
using HostServices;
using ILVSLib;
using VectorDraw.Professional.vdObjects;

namespace bralaTo
{
    /// <summary>
    /// Edits one library shape beside its drawing: code, description, parameters, formulae and the
    /// structural element types it is used in. Guid.Empty prepares a new shape with a new ShpId.
    /// </summary>
    public class LibShapeCtrl : ILVSLib.ilUserCtrl
    {
        public DataTable m_ShapesInStrctrlElmnts;
        private DataSet m_ShapeDS;
        private DataRow m_Shape;
        private DataTable m_StrctrlElmnts;

        public LibShapeCtrl()
        {
            this.InitializeComponent();
        }

        public DataTable ShapeParams
        {
            get { return this.m_ShapeDS.Tables[LibNames.alcLIBShapeParams]; }
        }

        public void Prepare(Guid shpId)
        {
            this.m_ShapeDS = ExnAppServices.Lib.LoadShapes(new List<Guid> { shpId });
            DataTable shapes = this.m_ShapeDS.Tables[LibNames.alcLIBShapes];
            if (shapes.Rows.Count == 0)
                shapes.Rows.Add(this.m_Shape = shapes.NewRow());
            else
                this.m_Shape = shapes.Rows[0];
            if (shpId == Guid.Empty)
                this.m_Shape["ShpId"] = Guid.NewGuid();

            // Each new parameter and formula gets its own id and belongs to this shape.
            this.ShapeParams.TableNewRow += (s, e) => { e.Row["SPId"] = Guid.NewGuid(); e.Row["ShpId"] = this.m_Shape["ShpId"]; };
            this.m_ShapeDS.Tables[LibNames.alcLIBShapeFormulae].TableNewRow += (s, e) => { e.Row["SFId"] = Guid.NewGuid(); e.Row["ShpId"] = this.m_Shape["ShpId"]; };
            this.m_ShapesInStrctrlElmnts = this.m_ShapeDS.Tables[LibNames.alcLIBShapesInStrctrlElmnts];

            // The library's structural element types, each marked Used when the shape is linked to it.
            this.m_StrctrlElmnts = ExnAppServices.InstanceServices.LoadData(new DataItem[] { DataItem.StrctrlElmnts }, null).Tables[0];
            this.m_StrctrlElmnts.Columns.Add("Used", typeof(bool));
            foreach (DataRow row in this.m_StrctrlElmnts.Rows)
                row["Used"] = this.m_ShapesInStrctrlElmnts.Rows.Find(new object[] { this.m_Shape["ShpId"], row[LibData.SEId] }) != null;
        }

        public void PrepareGrids()
        {
            this.teCode.Text = this.m_Shape["ShpCode"].ToString();
            this.teDescr.Text = this.m_Shape["ShpDescr"].ToString();
            ilUIUtils.AssignDataSource(this.xgParams, this.ShapeParams);
            ilUIUtils.AssignDataSource(this.xgFormulae, this.m_ShapeDS.Tables[LibNames.alcLIBShapeFormulae]);
            ilUIUtils.AssignDataSource(this.xgStrctrlElmnts, this.m_StrctrlElmnts);
        }

        public void LoadDrawing(vdDocument doc)
        {
            if (this.m_Shape["ShpFigure"] != DBNull.Value)
                doc.LoadFromMemory(new MemoryStream((byte[])this.m_Shape["ShpFigure"]), true);
        }

        public bool DoChecks()
        {
            if (this.teCode.Text.Trim() == "")
                ilLIB.MessageExceptionRsrc("ShapeCodeEmpty");
            return true;
        }

        /// <summary>
        /// Writes code, description and drawing into the shape row, links the shape to the element
        /// types marked Used, saves the four shape tables and returns the ShpId.
        /// </summary>
        public Guid DoSave(vdDocument doc)
        {
            this.xgvParams.UpdateCurrentRow();
            this.xgvFormulae.UpdateCurrentRow();
            this.xgvStrctrlElmnts.UpdateCurrentRow();
            this.m_Shape["ShpCode"] = this.teCode.Text.Trim();
            this.m_Shape["ShpDescr"] = this.teDescr.Text;
            MemoryStream ms = new MemoryStream();
            doc.SaveToMemory(ms);
            this.m_Shape["ShpFigure"] = ms.ToArray();

            foreach (DataRow row in this.m_StrctrlElmnts.Rows)
            {
                DataRow link = this.m_ShapesInStrctrlElmnts.Rows.Find(new object[] { this.m_Shape["ShpId"], row[LibData.SEId] });
                bool used = row["Used"] as bool? == true;
                if (used && link == null)
                    this.m_ShapesInStrctrlElmnts.Rows.Add(this.m_Shape["ShpId"], row[LibData.SEId]);
                else if (!used && link != null)
                    link.Delete();
            }
            ExnAppServices.Lib.SaveData(this.m_ShapeDS);
            return (Guid)this.m_Shape["ShpId"];
        }

        #region Designer

        private DevExpress.XtraEditors.PanelControl pcHeader;
        private DevExpress.XtraEditors.LabelControl lcCode;
        private DevExpress.XtraEditors.TextEdit teCode;
        private DevExpress.XtraEditors.LabelControl lcDescr;
        private DevExpress.XtraEditors.TextEdit teDescr;
        private DevExpress.XtraTab.XtraTabControl xtcShape;
        private DevExpress.XtraTab.XtraTabPage xtpParams;
        private DevExpress.XtraTab.XtraTabPage xtpFormulae;
        private DevExpress.XtraTab.XtraTabPage xtpStrctrlElmnts;
        private DevExpress.XtraGrid.GridControl xgParams;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvParams;
        private DevExpress.XtraGrid.Columns.GridColumn gcSPCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcSPType;
        private DevExpress.XtraGrid.Columns.GridColumn gcSPDefaultValue;
        private DevExpress.XtraGrid.GridControl xgFormulae;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvFormulae;
        private DevExpress.XtraGrid.Columns.GridColumn gcSFCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcSFDescr;
        private DevExpress.XtraGrid.Columns.GridColumn gcSFFormula;
        private DevExpress.XtraGrid.GridControl xgStrctrlElmnts;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvStrctrlElmnts;
        private DevExpress.XtraGrid.Columns.GridColumn gcUsed;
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
            this.pcHeader = new DevExpress.XtraEditors.PanelControl();
            this.lcCode = new DevExpress.XtraEditors.LabelControl();
            this.teCode = new DevExpress.XtraEditors.TextEdit();
            this.lcDescr = new DevExpress.XtraEditors.LabelControl();
            this.teDescr = new DevExpress.XtraEditors.TextEdit();
            this.xtcShape = new DevExpress.XtraTab.XtraTabControl();
            this.xtpParams = new DevExpress.XtraTab.XtraTabPage();
            this.xtpFormulae = new DevExpress.XtraTab.XtraTabPage();
            this.xtpStrctrlElmnts = new DevExpress.XtraTab.XtraTabPage();
            this.xgParams = new DevExpress.XtraGrid.GridControl();
            this.xgvParams = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSPCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSPType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSPDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xgFormulae = new DevExpress.XtraGrid.GridControl();
            this.xgvFormulae = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSFCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSFDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSFFormula = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xgStrctrlElmnts = new DevExpress.XtraGrid.GridControl();
            this.xgvStrctrlElmnts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcUsed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSECode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSEDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SuspendLayout();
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
            // xtcShape
            this.xtcShape.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtcShape.Name = "xtcShape";
            this.xtcShape.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtpParams, this.xtpFormulae, this.xtpStrctrlElmnts });
            // xtpParams
            this.xtpParams.Controls.Add(this.xgParams);
            this.xtpParams.Name = "xtpParams";
            this.xtpParams.Text = "Parameters";
            // xtpFormulae
            this.xtpFormulae.Controls.Add(this.xgFormulae);
            this.xtpFormulae.Name = "xtpFormulae";
            this.xtpFormulae.Text = "Formulae";
            // xtpStrctrlElmnts
            this.xtpStrctrlElmnts.Controls.Add(this.xgStrctrlElmnts);
            this.xtpStrctrlElmnts.Name = "xtpStrctrlElmnts";
            this.xtpStrctrlElmnts.Text = "Structural elements";
            // xgParams
            this.xgParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgParams.MainView = this.xgvParams;
            this.xgParams.Name = "xgParams";
            this.xgParams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvParams });
            // xgvParams
            this.xgvParams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcSPCode, this.gcSPType, this.gcSPDefaultValue });
            this.xgvParams.GridControl = this.xgParams;
            this.xgvParams.Name = "xgvParams";
            this.xgvParams.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvParams.OptionsView.ShowGroupPanel = false;
            // gcSPCode
            this.gcSPCode.Caption = "Code";
            this.gcSPCode.FieldName = "SPCode";
            this.gcSPCode.Visible = true;
            this.gcSPCode.VisibleIndex = 0;
            this.gcSPCode.Width = 70;
            // gcSPType
            this.gcSPType.Caption = "Type";
            this.gcSPType.FieldName = "SPType";
            this.gcSPType.Visible = true;
            this.gcSPType.VisibleIndex = 1;
            this.gcSPType.Width = 50;
            // gcSPDefaultValue
            this.gcSPDefaultValue.Caption = "Default value";
            this.gcSPDefaultValue.FieldName = "SPDefaultValue";
            this.gcSPDefaultValue.Visible = true;
            this.gcSPDefaultValue.VisibleIndex = 2;
            this.gcSPDefaultValue.Width = 80;
            // xgFormulae
            this.xgFormulae.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgFormulae.MainView = this.xgvFormulae;
            this.xgFormulae.Name = "xgFormulae";
            this.xgFormulae.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvFormulae });
            // xgvFormulae
            this.xgvFormulae.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcSFCode, this.gcSFDescr, this.gcSFFormula });
            this.xgvFormulae.GridControl = this.xgFormulae;
            this.xgvFormulae.Name = "xgvFormulae";
            this.xgvFormulae.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvFormulae.OptionsView.ShowGroupPanel = false;
            // gcSFCode
            this.gcSFCode.Caption = "Code";
            this.gcSFCode.FieldName = "SFCode";
            this.gcSFCode.Visible = true;
            this.gcSFCode.VisibleIndex = 0;
            this.gcSFCode.Width = 60;
            // gcSFDescr
            this.gcSFDescr.Caption = "Description";
            this.gcSFDescr.FieldName = "SFDescr";
            this.gcSFDescr.Visible = true;
            this.gcSFDescr.VisibleIndex = 1;
            this.gcSFDescr.Width = 100;
            // gcSFFormula
            this.gcSFFormula.Caption = "Formula";
            this.gcSFFormula.FieldName = "SFFormula";
            this.gcSFFormula.Visible = true;
            this.gcSFFormula.VisibleIndex = 2;
            this.gcSFFormula.Width = 120;
            // xgStrctrlElmnts
            this.xgStrctrlElmnts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgStrctrlElmnts.MainView = this.xgvStrctrlElmnts;
            this.xgStrctrlElmnts.Name = "xgStrctrlElmnts";
            this.xgStrctrlElmnts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.xgvStrctrlElmnts });
            // xgvStrctrlElmnts
            this.xgvStrctrlElmnts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcUsed, this.gcSECode, this.gcSEDescr });
            this.xgvStrctrlElmnts.GridControl = this.xgStrctrlElmnts;
            this.xgvStrctrlElmnts.Name = "xgvStrctrlElmnts";
            this.xgvStrctrlElmnts.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            this.xgvStrctrlElmnts.OptionsView.ShowGroupPanel = false;
            // gcUsed
            this.gcUsed.Caption = "Used";
            this.gcUsed.FieldName = "Used";
            this.gcUsed.Visible = true;
            this.gcUsed.VisibleIndex = 0;
            this.gcUsed.Width = 40;
            // gcSECode
            this.gcSECode.Caption = "Code";
            this.gcSECode.FieldName = "SECode";
            this.gcSECode.Visible = true;
            this.gcSECode.VisibleIndex = 1;
            this.gcSECode.Width = 80;
            // gcSEDescr
            this.gcSEDescr.Caption = "Description";
            this.gcSEDescr.FieldName = "SEDescr";
            this.gcSEDescr.Visible = true;
            this.gcSEDescr.VisibleIndex = 2;
            this.gcSEDescr.Width = 150;
            // LibShapeCtrl
            this.Controls.Add(this.xtcShape);
            this.Controls.Add(this.pcHeader);
            this.Name = "LibShapeCtrl";
            this.Size = new System.Drawing.Size(300, 480);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
