/*
 * Provides a dialog for editing one table of rebar sizes, and a shape class that loads a
 * parametric drawing from the library. The form places two filtered views of the same table in two
 * grids, one on a Metric tab and one on an Imperial tab, so edits made in either grid change the
 * same rows. LibShape loads one shape's data set in a fixed order: first the drawing, then the
 * parameters, then the formulae. It writes each parameter value into the drawing's text labels,
 * which it finds by the code held in a ShapeParam extended property. It can also rescale the
 * values from metres to another unit and render the drawing as an image.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using ILStandardLIB;
using ILVSLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using bririzoLib;
using System.Data.SqlClient;
using VectorDraw.Professional.Components;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Geometry;
using System.ComponentModel;
using System.IO;
using VectorDraw.Professional.ActionUtilities;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;

namespace bralaTo
    {
    public class LibRebarSizesFrm : ILVSLib.ilForm
        {
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraTab.XtraTabControl xtcRebarSizes;
        private DevExpress.XtraTab.XtraTabPage xtpMetric;
        private DevExpress.XtraGrid.GridControl xgRebarSizesMetric;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvRebarSizesMetric;
        private DevExpress.XtraGrid.Columns.GridColumn gcCodeMetric;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit riColor;
        private DevExpress.XtraTab.XtraTabPage xtpImperial;
        private DevExpress.XtraGrid.GridControl xgRebarSizesImperial;
        private DevExpress.XtraGrid.Views.Grid.GridView xgvRebarSizesImperial;
        private DevExpress.XtraGrid.Columns.GridColumn gcCodeImperial;
        private DevExpress.XtraGrid.Columns.GridColumn gcWeightImperial;
        private DevExpress.XtraGrid.Columns.GridColumn gcWeightMetric;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
        /// <summary>
        /// Supplies the data set whose first table feeds both grids, as well as the lock and
        /// warning behaviour; the Load handler needs it to be set.
        /// </summary>
        private LibRebarSizesAction Action { get; set; }

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Leaves Action unset, while the Load handler reads Action.Dataset, so a form shown
        /// through this constructor cannot load its grids.
        /// </summary>
        public LibRebarSizesFrm()
            {
            this.InitializeComponent();

            }

        /// <summary>
        /// InitializeComponent runs first so that the controls exist before the read-only state and
        /// PrepareControls are applied to them.
        /// </summary>
        public LibRebarSizesFrm(LibRebarSizesAction action)
            {
            this.InitializeComponent();
            this.Action = action;
            this.FrmIsReadOnly = !this.Action.DataLocked;
            this.PrepareControls(null,null,null);

            }

        private void LibRebarSizesFrm_Load(object sender, EventArgs e)
            {
            // Both grids share Tables[0], so one handler on that table serves new rows from either
            // tab.
            this.Action.Dataset.Tables[0].TableNewRow += LibRebarSizesFrm_TableNewRow;
            // Load grids
            DataView dv;

            // Each grid gets its own DataView over the same table, and the RowFilter splits the
            // rows by unit type: 1 shows on the Metric tab and 2 on the Imperial tab.
            dv = new DataView(this.Action.Dataset.Tables[0]);
            dv.RowFilter = "RSUnitType = 1";
            ilUIUtils.AssignDataSource(this.xgRebarSizesMetric, dv);
            ilLIB.SetupGridColumns(this.xgvRebarSizesMetric);
            // Rows are listed by ascending RSWeight rather than in table order.
            this.gcWeightMetric.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            this.xgRebarSizesMetric.UseEmbeddedNavigator = true;
            // The navigator's Append and edit buttons are hidden, so new rows come only from the
            // new-item row, which InitializeComponent places at the bottom of the view.
            this.xgRebarSizesMetric.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.xgRebarSizesMetric.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.xgRebarSizesMetric.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.xgRebarSizesMetric.EmbeddedNavigator.Buttons.EndEdit.Visible = false;


            // Same setup as the metric grid, filtered to RSUnitType 2.
            dv = new DataView(this.Action.Dataset.Tables[0]);
            dv.RowFilter = "RSUnitType = 2";
            ilUIUtils.AssignDataSource(this.xgRebarSizesImperial, dv);
            ilLIB.SetupGridColumns(this.xgvRebarSizesImperial);
            this.gcWeightImperial.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            this.xgRebarSizesImperial.UseEmbeddedNavigator = true;
            this.xgRebarSizesImperial.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.xgRebarSizesImperial.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.xgRebarSizesImperial.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.xgRebarSizesImperial.EmbeddedNavigator.Buttons.EndEdit.Visible = false;

            //Warn for read only data
            this.Action.WarnIfDataNotEditable();

            // Setup DXPopupMenu item tag
#pragma warning disable CS0618
            this.PrepareDXPopupMenuItem(this.xgRebarSizesMetric, "ResetLayout");
            this.PrepareDXPopupMenuItem(this.xgRebarSizesImperial, "ResetLayout");
#pragma warning restore CS0618
            }

        private void LibRebarSizesFrm_TableNewRow(object sender, DataTableNewRowEventArgs e)
            {
            // Stamps each new row with the unit type of the visible tab, Metric giving 1 and
            // anything else giving 2, so the row matches that grid's RowFilter and stays visible
            // where it was entered.
            e.Row["RSUnitType"] = xtcRebarSizes.SelectedTabPage == this.xtpMetric ? 1 : 2;
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            // Only designer components are disposed here; the grids and panels are disposed
            // through the base form's control tree.
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }


/// <summary>
/// Required method for Designer support - do not modify 
/// the contents of this method with the code editor.
/// </summary>
        private void InitializeComponent()
            {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
            this.sbOK = new DevExpress.XtraEditors.SimpleButton();
            this.xtcRebarSizes = new DevExpress.XtraTab.XtraTabControl();
            this.xtpMetric = new DevExpress.XtraTab.XtraTabPage();
            this.xgRebarSizesMetric = new DevExpress.XtraGrid.GridControl();
            this.xgvRebarSizesMetric = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCodeMetric = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWeightMetric = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.xtpImperial = new DevExpress.XtraTab.XtraTabPage();
            this.xgRebarSizesImperial = new DevExpress.XtraGrid.GridControl();
            this.xgvRebarSizesImperial = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCodeImperial = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWeightImperial = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtcRebarSizes)).BeginInit();
            this.xtcRebarSizes.SuspendLayout();
            this.xtpMetric.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xgRebarSizesMetric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xgvRebarSizesMetric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riColor)).BeginInit();
            this.xtpImperial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xgRebarSizesImperial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xgvRebarSizesImperial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // ttcCommon
            // 
            this.ttcCommon.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ttcCommon.Appearance.Options.UseFont = true;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.sbCancel);
            this.panelControl1.Controls.Add(this.sbOK);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 458);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(362, 37);
            this.panelControl1.TabIndex = 5;
            // 
            // sbCancel
            // 
            this.sbCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbCancel.Location = new System.Drawing.Point(275, 6);
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Size = new System.Drawing.Size(75, 23);
            this.sbCancel.TabIndex = 2;
            this.sbCancel.Text = "Ακύρωση";
            // 
            // sbOK
            // 
            this.sbOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sbOK.Location = new System.Drawing.Point(194, 6);
            this.sbOK.Name = "sbOK";
            this.sbOK.Size = new System.Drawing.Size(75, 23);
            this.sbOK.TabIndex = 0;
            this.sbOK.Text = "Αποθήκευση";
            // 
            // xtcRebarSizes
            // 
            this.xtcRebarSizes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtcRebarSizes.Location = new System.Drawing.Point(0, 0);
            this.xtcRebarSizes.Name = "xtcRebarSizes";
            this.xtcRebarSizes.SelectedTabPage = this.xtpMetric;
            this.xtcRebarSizes.Size = new System.Drawing.Size(362, 458);
            this.xtcRebarSizes.TabIndex = 6;
            this.xtcRebarSizes.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpMetric,
            this.xtpImperial});
            // 
            // xtpMetric
            // 
            this.xtpMetric.Controls.Add(this.xgRebarSizesMetric);
            this.xtpMetric.Name = "xtpMetric";
            this.xtpMetric.Size = new System.Drawing.Size(356, 430);
            this.xtpMetric.Text = "Metric";
            // 
            // xgRebarSizesMetric
            // 
            this.xgRebarSizesMetric.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgRebarSizesMetric.Location = new System.Drawing.Point(0, 0);
            this.xgRebarSizesMetric.MainView = this.xgvRebarSizesMetric;
            this.xgRebarSizesMetric.Name = "xgRebarSizesMetric";
            this.xgRebarSizesMetric.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riColor});
            this.xgRebarSizesMetric.Size = new System.Drawing.Size(356, 430);
            this.xgRebarSizesMetric.TabIndex = 7;
            this.xgRebarSizesMetric.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.xgvRebarSizesMetric});
            // 
            // xgvRebarSizesMetric
            // 
            this.xgvRebarSizesMetric.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCodeMetric,
            this.gcWeightMetric});
            this.xgvRebarSizesMetric.GridControl = this.xgRebarSizesMetric;
            this.xgvRebarSizesMetric.Name = "xgvRebarSizesMetric";
            this.xgvRebarSizesMetric.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvRebarSizesMetric.OptionsView.ShowGroupPanel = false;
            // 
            // gcCodeMetric
            // 
            this.gcCodeMetric.Caption = "Code";
            this.gcCodeMetric.FieldName = "RSCode";
            this.gcCodeMetric.Name = "gcCodeMetric";
            this.gcCodeMetric.Visible = true;
            this.gcCodeMetric.VisibleIndex = 0;
            this.gcCodeMetric.Width = 159;
            // 
            // gcWeightMetric
            // 
            this.gcWeightMetric.Caption = "Weight";
            this.gcWeightMetric.FieldName = "RSWeight";
            this.gcWeightMetric.Name = "gcWeightMetric";
            this.gcWeightMetric.Visible = true;
            this.gcWeightMetric.VisibleIndex = 1;
            this.gcWeightMetric.Width = 108;
            // 
            // riColor
            // 
            this.riColor.AutoHeight = false;
            this.riColor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riColor.Name = "riColor";
            this.riColor.StoreColorAsInteger = true;
            // 
            // xtpImperial
            // 
            this.xtpImperial.Controls.Add(this.xgRebarSizesImperial);
            this.xtpImperial.Name = "xtpImperial";
            this.xtpImperial.Size = new System.Drawing.Size(356, 430);
            this.xtpImperial.Text = "Imperial";
            // 
            // xgRebarSizesImperial
            // 
            this.xgRebarSizesImperial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xgRebarSizesImperial.Location = new System.Drawing.Point(0, 0);
            this.xgRebarSizesImperial.MainView = this.xgvRebarSizesImperial;
            this.xgRebarSizesImperial.Name = "xgRebarSizesImperial";
            this.xgRebarSizesImperial.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemColorEdit1});
            this.xgRebarSizesImperial.Size = new System.Drawing.Size(356, 430);
            this.xgRebarSizesImperial.TabIndex = 7;
            this.xgRebarSizesImperial.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.xgvRebarSizesImperial});
            // 
            // xgvRebarSizesImperial
            // 
            this.xgvRebarSizesImperial.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCodeImperial,
            this.gcWeightImperial});
            this.xgvRebarSizesImperial.GridControl = this.xgRebarSizesImperial;
            this.xgvRebarSizesImperial.Name = "xgvRebarSizesImperial";
            this.xgvRebarSizesImperial.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.xgvRebarSizesImperial.OptionsView.ShowGroupPanel = false;
            // 
            // gcCodeImperial
            // 
            this.gcCodeImperial.Caption = "Code";
            this.gcCodeImperial.FieldName = "RSCode";
            this.gcCodeImperial.Name = "gcCodeImperial";
            this.gcCodeImperial.Visible = true;
            this.gcCodeImperial.VisibleIndex = 0;
            this.gcCodeImperial.Width = 159;
            // 
            // gcWeightImperial
            // 
            this.gcWeightImperial.Caption = "Weight";
            this.gcWeightImperial.FieldName = "RSWeight";
            this.gcWeightImperial.Name = "gcWeightImperial";
            this.gcWeightImperial.Visible = true;
            this.gcWeightImperial.VisibleIndex = 1;
            this.gcWeightImperial.Width = 108;
            // 
            // repositoryItemColorEdit1
            // 
            this.repositoryItemColorEdit1.AutoHeight = false;
            this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            this.repositoryItemColorEdit1.StoreColorAsInteger = true;
            // 
            // LibRebarSizesFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 495);
            this.Controls.Add(this.xtcRebarSizes);
            this.Controls.Add(this.panelControl1);
            this.Name = "LibRebarSizesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LibRebarSizesFrm";
            this.Load += new System.EventHandler(this.LibRebarSizesFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtcRebarSizes)).EndInit();
            this.xtcRebarSizes.ResumeLayout(false);
            this.xtpMetric.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xgRebarSizesMetric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xgvRebarSizesMetric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riColor)).EndInit();
            this.xtpImperial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xgRebarSizesImperial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xgvRebarSizesImperial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
            this.ResumeLayout(false);

            }
        }


    public class LibShape : bririzoLib.ILibShape
        {
        public static string LibShpLeading = "LibShape_";
        public static string LibShpInstanceLeading = "LibShapeInstance_";

        public Guid ShpId { get; set; }
        public string ShpDescr { get; set; }
        public List<ILibShapeParameter> Parameters { get; set; }
        public List<ILibShapeFormula> Formulae { get; set; }
        public string ShpCode { get; set; }
        public vdDocument LibShpDoc { get; set; }

        /// <summary>
        /// A second document kept apart from LibShpDoc; it is replaced on every LoadLibShape call,
        /// and GetImage renders from it.
        /// </summary>
        vdDocument m_LibDoc = new VectorDraw.Professional.Components.vdDocumentComponent().Document;

        /// <summary>
        /// The lists and LibShpDoc are created before Load runs, so with Guid.Empty the shape stays
        /// with no parameters, no formulae and an empty drawing.
        /// </summary>
        public LibShape(Guid shpId)
            {
            this.ShpId = shpId;
            this.Parameters = new List<ILibShapeParameter>();
            this.Formulae = new List<ILibShapeFormula>();
            this.LibShpDoc = new VectorDraw.Professional.Components.vdDocumentComponent().Document;
            this.Load();
            }

        void Load()
            {
            // An empty id skips the library query entirely.
            if (this.ShpId == Guid.Empty) return;

            List<Guid> shpIds = new List<Guid>();
            shpIds.Add(this.ShpId);
            var ds = bririzoServices.BririzoAppServices.Lib.LoadShapes(shpIds);
            // Clearing the lists first means a reload replaces the parameters and formulae instead
            // of adding to them.
            this.Parameters.Clear();
            this.Formulae.Clear();

            // load Lib Shape;
            this.LoadLibShape(ds);

            // load Parameters
            this.LoadLibShapeParams(ds);

            //load Formulae
            this.LoadLibShapeFormulae(ds);


            }

        void LoadLibShape(DataSet ds)
            {
            // Only the first row is read; if the query returns no shape row, Rows[0] throws.
            DataRow dr = ds.Tables["alcLIBShapes"].Rows[0];
            // ShpId is taken back from the row, overwriting the value the constructor set.
            this.ShpId = new Guid(dr["ShpId"].ToString());
            this.ShpCode = dr["ShpCode"].ToString();
            this.ShpDescr = dr["ShpDescr"].ToString();
            // ShpFigure must hold a byte array; a DBNull value fails this cast.
            byte[] bImage = (byte[])dr["ShpFigure"];
            MemoryStream ms = new MemoryStream(bImage);
            ms.Position = 0;

            this.LibShpDoc.LoadFromMemory(ms,true);
            this.LibShpDoc.Palette.Background = System.Drawing.Color.White;
            // A fresh document each time, so the image source does not keep entities from an
            // earlier load.
            m_LibDoc = new VectorDraw.Professional.Components.vdDocumentComponent().Document;
            m_LibDoc.Palette.Background = System.Drawing.Color.White;

            bririzoLib.vdDocumentExt.CopyDocument(m_LibDoc, this.LibShpDoc);
            }

        void LoadLibShapeParams(DataSet ds)
            {
            foreach (DataRow dr in ds.Tables["alcLIBShapeParams"].Rows)
                {
                // Each row becomes a parameter set to its default value, and that value is written
                // into the drawing right away, so the drawing must already be loaded.
                LibShapeParameter libShpParam = new LibShapeParameter(this);
                libShpParam.Id = new Guid(dr["SPId"].ToString());
                libShpParam.Code = dr["SPCode"].ToString();
                libShpParam.Type = Convert.ToInt32(dr["SPType"].ToString());
                libShpParam.Value = ilLIB.s2d(dr["SPDefaultValue"].ToString());

                this.SetParamValueOnDrawing(libShpParam);
                this.Parameters.Add(libShpParam);
                }
            }

        public List<ilNameValue> GetParams()
            {
            List<ilNameValue> ps = new List<ilNameValue>();

            // The explicit LibShapeParameter loop type casts every list element, so any other
            // ILibShapeParameter implementation would throw here.
            foreach (LibShapeParameter p in this.Parameters) ps.Add(new ilNameValue() { Name = p.Code, Value = p.Value });
            // Sorted by code; for example, codes "B" and "A" come back as A, then B.
            return ps.OrderBy(o => o.Name).ToList();
            }

        /// <summary>
        /// Names are compared case-sensitively, and the first matching entry wins. Entries with no
        /// matching parameter are ignored, and parameters with no matching entry keep their values.
        /// </summary>
        public void StoreParamValues(List<ilNameValue> prms)
            {
            foreach (LibShapeParameter libShpParam in this.Parameters)
                {
                foreach (ilNameValue prm in prms) if (libShpParam.Code == prm.Name)
                        {
                        libShpParam.Value = prm.Value;
                        this.SetParamValueOnDrawing(libShpParam);
                        break;
                        }
                }
            }


        /// <summary>
        /// Formulae are only stored as text here; nothing in this class evaluates them.
        /// </summary>
        void LoadLibShapeFormulae(DataSet ds)
            {
            foreach (DataRow dr in ds.Tables["alcLIBShapeFormulae"].Rows)
                {
                LibShapeFormula libShpFormula = new LibShapeFormula(this);
                libShpFormula.Code = dr["SFCode"].ToString();
                libShpFormula.Descr = dr["SFDescr"].ToString();
                libShpFormula.Formula = dr["SFFormula"].ToString();

                this.Formulae.Add(libShpFormula);
                }
            }

        /// <summary>
        /// Values are treated as metres, so "m" in any letter case leaves them unchanged. For any
        /// other unit, each parameter is multiplied by the factor f from m to that unit, passed
        /// through numericExt.Rnd with 2, and redrawn. For example, with f = 100 a value of 0.255
        /// becomes Rnd(25.5, 2).
        /// </summary>
        public void AdjustParamsValues(string unit)
            {
            if (string.Compare(unit, "m", true) == 0) return;


            double f = UnitsLIB.UnitToUnitCoef(bririzoServices.BririzoAppServices.Lib.UnitAliases, "m", unit);

            DocRelationships docRels = DocRelationships.Load(this.LibShpDoc);


            // A parameter is converted only when some polyline has a related text label whose code
            // matches it; parameters with no such label keep their metre value.
            foreach (LibShapeParameter libShpParam in this.Parameters)
                {
                bool bfound = false;
                foreach (vdFigure  ent in this.LibShpDoc.ActiveLayOut.Entities)
                    {
                    if (ent is vdPolyline)
                        {
                        vdPolyline pline = (vdPolyline )ent;
                        FigRelationships figRels = docRels.FigRelationships(pline.alcId());
                        if (figRels != null)
                            {
                            foreach (FigRelationship figRel in figRels.FigRels)
                                {
                                vdText txt = bririzoLibExt.GetFigureByAlcId(this.LibShpDoc, figRel.FigHandleId) as vdText;
                                if (txt != null)
                                    {
                                    // The label's code is kept in its ShapeParam property, since
                                    // its text holds the value; it is cut at "=" so "A=..."
                                    // is matched against parameter code "A".
                                    string code = txt.GetXPropStr("ShapeParam");
                                    code = ilStandardLIB.StrUpToToken(ref code, "=");
                                    if (code == libShpParam.Code)
                                        {
                                        libShpParam.Value = numericExt.Rnd(f * libShpParam.Value, 2);
                                        this.SetParamValueOnDrawing(libShpParam);
                                        bfound = true;
                                        break;
                                        }
                                    }
                                }
                            }
                        }
                    // Stopping at the first match scales each parameter at most once, even when
                    // several polylines link to its label.
                    if (bfound)
                        {
                        break;
                        }
                    }
                }
            }


        /// <summary>
        /// Scans every entity in the active layout, so each text labelled with the same code gets
        /// the value.
        /// </summary>
        void SetParamValueOnDrawing(LibShapeParameter prm)
            {

            foreach (vdFigure figParam in this.LibShpDoc.ActiveLayOut.Entities) 
                {
           
                vdText txt = figParam as vdText;

                if (txt != null)
                    {

                    var v  = txt.GetXPropStr("ShapeParam");
                    // On first visit, a label's text is still its code, so that text is copied
                    // into ShapeParam before any value overwrites it; later calls match on the
                    // stored property.
                    if (string.IsNullOrEmpty(v))
                        {
                        v = txt.TextString;
                        txt.SetXProp("ShapeParam", v);
                        }

                    // The whole ShapeParam string is compared here, whereas AdjustParamsValues
                    // cuts it at "=" first.
                    if (v ==  prm.Code)
                        {
                        // A text entity is matched by the code in its ShapeParam extended property,
                        // so it is found again after a value has been written over its text.
                        txt.TextString = txt.GetXPropStr("ShapeParamHidden") == "1" ? "" : ilLIB.Num2View(prm.Value.ToString());
                        txt.UpdateEx();
                        }
                    }
                }
            }

        /// <summary>
        /// The picture covers the bounding box of m_LibDoc's entities, not LibShpDoc's.
        /// </summary>
        public Image GetImage()
            {
            Box bx = new Box( this.m_LibDoc.ActiveLayOut.Entities.GetBoundingBox(true, true));

            // A new GUID gives every call's image definition a distinct name.
            string fname = "img_" + Guid.NewGuid().ToString();
            vdImageDef imgDef =  bririzoLib.vdDocumentExt.GetRegionImageDefinitionFromVector(this.m_LibDoc, null,fname,bx , 0,200);

            MemoryStream ms = new MemoryStream();

            imgDef.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            ms.Position = 0;
            return   imgDef.Image.Image;
            }
        }


    }
