/*
 * Prepare loads one shape's dataset from the library, creates a shape row if none came back, and
 * builds an element-type table with a Used flag taken from the shape's links. PrepareGrids and
 * LoadDrawing then fill the editors and a VectorDraw document from that state. DoChecks and DoSave
 * run on save, and DoSave depends on everything Prepare set up, so Prepare must come first. The
 * dataset, its single shape row and the flagged element-type table are the state all the methods
 * share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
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
        /// <summary>
        /// Links a shape to structural element types. Find is called with (ShpId, SEId), so the
        /// table's primary key must be those two columns in that order.
        /// </summary>
        public DataTable m_ShapesInStrctrlElmnts;
        private DataSet m_ShapeDS;
        private DataRow m_Shape;
        private DataTable m_StrctrlElmnts;

        public LibShapeCtrl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Valid only after Prepare, since m_ShapeDS is null until then.
        /// </summary>
        public DataTable ShapeParams
        {
            get { return this.m_ShapeDS.Tables[LibNames.alcLIBShapeParams]; }
        }

        public void Prepare(Guid shpId)
        {
            // Loads a dataset for just this one shape id. An unknown id or Guid.Empty yields no
            // shape row, and a new row is then created below.
            this.m_ShapeDS = ExnAppServices.Lib.LoadShapes(new List<Guid> { shpId });
            DataTable shapes = this.m_ShapeDS.Tables[LibNames.alcLIBShapes];
            if (shapes.Rows.Count == 0)
            {
                this.m_Shape = shapes.NewRow();
                this.m_Shape["ShpId"] = Guid.NewGuid();
                shapes.Rows.Add(this.m_Shape);
            }
            else
                this.m_Shape = shapes.Rows[0];

            // Each new parameter and formula gets its own id and belongs to this shape.
            this.ShapeParams.TableNewRow += (s, e) => { e.Row["SPId"] = Guid.NewGuid(); e.Row["ShpId"] = this.m_Shape["ShpId"]; };
            this.m_ShapeDS.Tables[LibNames.alcLIBShapeFormulae].TableNewRow += (s, e) => { e.Row["SFId"] = Guid.NewGuid(); e.Row["ShpId"] = this.m_Shape["ShpId"]; };
            this.m_ShapesInStrctrlElmnts = this.m_ShapeDS.Tables[LibNames.alcLIBShapesInStrctrlElmnts];

            // The library's structural element types, each marked Used when the shape is linked to it.
            this.m_StrctrlElmnts = ExnAppServices.InstanceServices.LoadData(new DataItem[] { DataItem.StrctrlElmnts }, null).Tables[0];
            // Used exists only in this in-memory copy, and DoSave reads it back to add or delete
            // link rows. For example, a shape linked only to element A gives A true and every
            // other row false.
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
            // When ShpFigure is DBNull the document is left untouched.
            if (this.m_Shape["ShpFigure"] != DBNull.Value)
                doc.LoadFromMemory(new MemoryStream((byte[])this.m_Shape["ShpFigure"]), true);
        }

        /// <summary>
        /// Rejects a code that is empty or only spaces by calling ilLIB.MessageExceptionRsrc with
        /// the ShapeCodeEmpty key. Whenever that call returns, the result is true.
        /// </summary>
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
            // Commits pending cell edits, including a Used tick still being edited, before
            // anything is read from the tables.
            this.xgvParams.UpdateCurrentRow();
            this.xgvFormulae.UpdateCurrentRow();
            this.xgvStrctrlElmnts.UpdateCurrentRow();
            this.m_Shape["ShpCode"] = this.teCode.Text.Trim();
            this.m_Shape["ShpDescr"] = this.teDescr.Text;
            MemoryStream ms = new MemoryStream();
            doc.SaveToMemory(ms);
            // The whole drawing is serialised and replaces any earlier figure.
            this.m_Shape["ShpFigure"] = ms.ToArray();

            foreach (DataRow row in this.m_StrctrlElmnts.Rows)
            {
                DataRow link = this.m_ShapesInStrctrlElmnts.Rows.Find(new object[] { this.m_Shape["ShpId"], row[LibData.SEId] });
                // A DBNull value counts as unused, the same as false.
                bool used = row["Used"] as bool? == true;
                // Only the differences are written. A tick without a link adds a row (ShpId,
                // SEId), which relies on those being the first two columns. An untick with a link
                // deletes it, and otherwise nothing changes, so saving twice adds no duplicates.
                if (used && link == null)
                    this.m_ShapesInStrctrlElmnts.Rows.Add(this.m_Shape["ShpId"], row[LibData.SEId]);
                else if (!used && link != null)
                    link.Delete();
            }
            ExnAppServices.Lib.SaveData(this.m_ShapeDS);
            // For a new shape this is the Guid made in Prepare.
            return (Guid)this.m_Shape["ShpId"];
        }

        #region Designer

        private PanelControl pcHeader;
        private LabelControl lcCode;
        private TextEdit teCode;
        private LabelControl lcDescr;
        private TextEdit teDescr;
        private XtraTabControl xtcShape;
        private XtraTabPage xtpParams;
        private XtraTabPage xtpFormulae;
        private XtraTabPage xtpStrctrlElmnts;
        private GridControl xgParams;
        private GridView xgvParams;
        private GridColumn gcSPCode;
        private GridColumn gcSPType;
        private GridColumn gcSPDefaultValue;
        private GridControl xgFormulae;
        private GridView xgvFormulae;
        private GridColumn gcSFCode;
        private GridColumn gcSFDescr;
        private GridColumn gcSFFormula;
        private GridControl xgStrctrlElmnts;
        private GridView xgvStrctrlElmnts;
        private GridColumn gcUsed;
        private GridColumn gcSECode;
        private GridColumn gcSEDescr;

        private void InitializeComponent()
        {
            this.pcHeader = new PanelControl();
            this.lcCode = new LabelControl();
            this.teCode = new TextEdit();
            this.lcDescr = new LabelControl();
            this.teDescr = new TextEdit();
            this.xtcShape = new XtraTabControl();
            this.xtpParams = new XtraTabPage();
            this.xtpFormulae = new XtraTabPage();
            this.xtpStrctrlElmnts = new XtraTabPage();
            this.xgParams = new GridControl();
            this.xgvParams = new GridView();
            this.gcSPCode = new GridColumn();
            this.gcSPType = new GridColumn();
            this.gcSPDefaultValue = new GridColumn();
            this.xgFormulae = new GridControl();
            this.xgvFormulae = new GridView();
            this.gcSFCode = new GridColumn();
            this.gcSFDescr = new GridColumn();
            this.gcSFFormula = new GridColumn();
            this.xgStrctrlElmnts = new GridControl();
            this.xgvStrctrlElmnts = new GridView();
            this.gcUsed = new GridColumn();
            this.gcSECode = new GridColumn();
            this.gcSEDescr = new GridColumn();
            this.SuspendLayout();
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
            this.xtcShape.Dock = DockStyle.Fill;
            this.xtcShape.TabPages.AddRange(new XtraTabPage[] { this.xtpParams, this.xtpFormulae, this.xtpStrctrlElmnts });
            this.xtpParams.Controls.Add(this.xgParams);
            this.xtpParams.Text = "Parameters";
            this.xtpFormulae.Controls.Add(this.xgFormulae);
            this.xtpFormulae.Text = "Formulae";
            this.xtpStrctrlElmnts.Controls.Add(this.xgStrctrlElmnts);
            this.xtpStrctrlElmnts.Text = "Structural elements";
            this.xgParams.Dock = DockStyle.Fill;
            this.xgParams.MainView = this.xgvParams;
            this.xgParams.Name = "xgParams";
            this.xgvParams.Columns.AddRange(new GridColumn[] { this.gcSPCode, this.gcSPType, this.gcSPDefaultValue });
            this.xgvParams.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcSPCode.Caption = "Code";
            this.gcSPCode.FieldName = "SPCode";
            this.gcSPCode.VisibleIndex = 0;
            this.gcSPType.Caption = "Type";
            this.gcSPType.FieldName = "SPType";
            this.gcSPType.VisibleIndex = 1;
            this.gcSPDefaultValue.Caption = "Default value";
            this.gcSPDefaultValue.FieldName = "SPDefaultValue";
            this.gcSPDefaultValue.VisibleIndex = 2;
            this.xgFormulae.Dock = DockStyle.Fill;
            this.xgFormulae.MainView = this.xgvFormulae;
            this.xgFormulae.Name = "xgFormulae";
            this.xgvFormulae.Columns.AddRange(new GridColumn[] { this.gcSFCode, this.gcSFDescr, this.gcSFFormula });
            this.xgvFormulae.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gcSFCode.Caption = "Code";
            this.gcSFCode.FieldName = "SFCode";
            this.gcSFCode.VisibleIndex = 0;
            this.gcSFDescr.Caption = "Description";
            this.gcSFDescr.FieldName = "SFDescr";
            this.gcSFDescr.VisibleIndex = 1;
            this.gcSFFormula.Caption = "Formula";
            this.gcSFFormula.FieldName = "SFFormula";
            this.gcSFFormula.VisibleIndex = 2;
            this.xgStrctrlElmnts.Dock = DockStyle.Fill;
            this.xgStrctrlElmnts.MainView = this.xgvStrctrlElmnts;
            this.xgStrctrlElmnts.Name = "xgStrctrlElmnts";
            this.xgvStrctrlElmnts.Columns.AddRange(new GridColumn[] { this.gcUsed, this.gcSECode, this.gcSEDescr });
            this.xgvStrctrlElmnts.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            this.gcUsed.Caption = "Used";
            this.gcUsed.FieldName = "Used";
            this.gcUsed.VisibleIndex = 0;
            this.gcSECode.Caption = "Code";
            this.gcSECode.FieldName = "SECode";
            this.gcSECode.VisibleIndex = 1;
            this.gcSEDescr.Caption = "Description";
            this.gcSEDescr.FieldName = "SEDescr";
            this.gcSEDescr.VisibleIndex = 2;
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
