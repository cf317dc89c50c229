/*
 * A WinForms editor for one library shape: the user draws a polyline inside a fixed rectangular
 * region and attaches parameter labels to its sides, while loading, saving and validation go to
 * the embedded LibShapeCtrl. The constructor wires the drawing control and menu events and
 * prepares that control with the shape id; the Load handler then restores layout, prepares grids,
 * draws the region rectangle and zooms to fit. ActionStart/ActionEnd keep m_DrawingPolyline set
 * while the polyline command runs, and the prompt, mouse-down and right-click handlers all read
 * it. Each label is a vdText tagged with a ShapeParam extended property and tied to a polyline
 * segment index through vdDocRelationships.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;

using bririzoLib;
using ILStandardLIB;
using ILVSLib;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace bralaTo
{
    public class LibShapeFrm : DrawingFrm
    {
        #region Fields

        /// <summary>
        /// Starts as the id passed to the constructor and is replaced by the id DoSave returns when
        /// the drawing is stored.
        /// </summary>
        public Guid ShapeId => m_ShapeId;
        private Guid m_ShapeId;

        /// <summary>
        /// Layer holding the region rectangle; the layer name is how the delete guards recognise
        /// that rectangle.
        /// </summary>
        private const string ShapeRegionLayer = "ShapeRegionLayer";
        /// <summary>
        /// Fallbacks used by DrawShapeRegion when the app setting for width or height is zero.
        /// </summary>
        public const double defaultShapeWidth = 3.2;
        public const double defaultShapeHeight = 0.72;
        /// <summary>
        /// Text height of every side label created in bbiSetParam_ItemClick.
        /// </summary>
        private const double LabelHeight = 0.06;
        public const string xpropShapeParam = "ShapeParam";
        /// <summary>
        /// Stored as 1 or 0 by bbiParamHidden_ItemClick and read back as the string "1" when the
        /// popup opens.
        /// </summary>
        public const string xpropShapeParamHidden = "ShapeParamHidden";

        /// <summary>
        /// Text under the cursor when the right-click menu last opened, or null; reset on every
        /// popup and used by the hidden toggle.
        /// </summary>
        private vdText m_Text = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Wires no drawing or menu events and does not call libShapeCtrl.Prepare, so only the Guid
        /// constructor gives a working editor.
        /// </summary>
        public LibShapeFrm() { InitializeComponent(); }
        public LibShapeFrm(Guid shapeId)
        {
            InitializeComponent();
            vdfcDrawing.BaseControl.InitializeDocument += BaseControl_InitializeDocument;
            vdfcDrawing.BaseControl.UnInitializeDocument += BaseControl_UnInitializeDocument;
            ppRightClick.BeforePopup += ppRightClick_BeforePopup;
            vdfcDrawing.BaseControl.vdMouseDown += BaseControl_vdMouseDown;
            bbiParams__ParamToSide.GetItemData += bbiParamToSide_GetItemData;

            m_ShapeId = shapeId;
            // Hands the id to the side control before Load runs PrepareControls and PrepareGrids
            // on it.
            libShapeCtrl.Prepare(m_ShapeId);
        }

        #endregion

        #region Form overrides

        public override void SetControlsLayoutVersion()
        {
            base.SetControlsLayoutVersion();
            FrmLayoutVersion = "9BCB2FF7-F789-4648-B389-7A879D2A34B4";
        }
        /// <summary>
        /// The steps run in order: layout restore, control and grid preparation, then the region
        /// and zoom. The finally block restores the previous cursor even if one of them throws.
        /// </summary>
        private void LibShapeFrm_Load(object sender, EventArgs e)
        {
            var cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ilLIB.RestoreControlLayout(this, "Obletix");

                PrepareControls(bmDrawing);
                libShapeCtrl.PrepareControls(null, null, "", false);
                AdjustScreenSize(0.5);
                SetPolarTrackMode(true);

                libShapeCtrl.PrepareGrids();

                DrawShapeRegion();
                vdDoc.ZoomExtents();
                vdDoc.Redraw(true);
            }
            finally { Cursor.Current = cursor; }
        }
        /// <summary>
        /// Returns early when the region layer exists and exactly one object references it.
        /// Otherwise it adds a rectangle with one corner at the origin, sized from the app
        /// settings. For example, width 0 and height 1.5 give a 3.2 by 1.5 rectangle.
        /// </summary>
        private void DrawShapeRegion()
        {
            vdLayer layer = vdDoc.Layers.FindName(ShapeRegionLayer);
            if (layer != null && layer.GetReferenceObjects().Count == 1) return;

            double width = ilAppSettings.AppSettings.ShapeWidth;
            double height = ilAppSettings.AppSettings.ShapeHeight;

            vdRect rect = new vdRect(vdDoc, new gPoint(0, 0), ilLIB.IsZero(width) ? defaultShapeWidth : width, ilLIB.IsZero(height) ? defaultShapeHeight : height, 0);
            rect.setDocumentDefaults();
            rect.Layer = vdDocumentExt.GetLayer(vdDoc, ShapeRegionLayer, true);
            vdDoc.Model.Entities.Add(rect);
            vdDoc.Redraw(true);
        }
        private void LibShapeFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ilLIB.SaveControlLayout(this, "Obletix");
        }
        public override void ExportFormToXLS(string XLSFilename)
        {
            ilLIB.ExportFormControls(XLSFilename, this, bmDrawing);
        }

        #endregion

        #region Drawing editor methods

        /// <summary>
        /// Subscribes to the document events that BaseControl_UnInitializeDocument removes again,
        /// so a handler added here needs a matching removal there.
        /// </summary>
        private void BaseControl_InitializeDocument(vdDocument document)
        {
            if (vdDoc != null)
            {
                vdDoc.OnBeforeModifyObject += VdDoc_OnBeforeModifyObject;
                vdDoc.OnAfterModifyObject += vdDoc_OnAfterModifyObject;
                vdDoc.ActionStart += VdDoc_ActionStart;
                vdDoc.ActionEnd += VdDoc_ActionEnd;
                vdDoc.OnPrompt += VdDoc_OnPrompt;
                vdDocumentExt.PrepareOnFigureMouseOverEvent(vdDoc);
                vdDoc.ToolTipDispProps.SetOffsetXY(10, 10);
            }
        }
        /// <summary>
        /// True from the start of the CmdPolyLine action until its end; the name comparison ignores
        /// case.
        /// </summary>
        private bool m_DrawingPolyline = false;
        /// <summary>
        /// Both items are disabled on every prompt. They are re-enabled only while a polyline is
        /// being drawn and the prompt contains the keyword after its first character, because
        /// IndexOf must return more than 0.
        /// </summary>
        private void VdDoc_OnPrompt(object sender, ref string promptstr)
        {
            bbiDrawingArc.Enabled = false;
            bbiUndo.Enabled = false;
            if (m_DrawingPolyline)
            {
                if (promptstr.IndexOf("Arc,", System.StringComparison.InvariantCultureIgnoreCase) > 0 || promptstr.IndexOf(",Line,", System.StringComparison.InvariantCultureIgnoreCase) > 0) bbiDrawingArc.Enabled = true;
                if (promptstr.IndexOf("Undo", System.StringComparison.InvariantCultureIgnoreCase) > 0) bbiUndo.Enabled = true;
            }
        }
        private void VdDoc_ActionEnd(object sender, string actionName)
        {
            if (string.Compare(actionName, "CmdPolyLine", true) == 0) m_DrawingPolyline = false;
        }
        private void VdDoc_ActionStart(object sender, string actionName, ref bool cancel)
        {
            if (string.Compare(actionName, "CmdPolyLine", true) == 0) m_DrawingPolyline = true;
        }
        /// <summary>
        /// Blocks deletion of the region rectangle; other property changes and other figures pass
        /// through.
        /// </summary>
        private void VdDoc_OnBeforeModifyObject(object sender, string propertyname, object newvalue, ref bool cancel)
        {
            if (sender is vdRect && (sender as vdRect).Layer.Name == ShapeRegionLayer && propertyname == "Deleted") cancel = true;
        }
        private void vdDoc_OnAfterModifyObject(object sender, string propertyname)
        {
            // Runs after every modification so labels linked to a polyline segment follow it; a
            // sender that is not a vdFigure arrives as null.
            vdDocRelationships.UpdateRelated(sender as vdFigure, propertyname);
        }
        private void BaseControl_UnInitializeDocument(vdDocument document)
        {
            if (vdDoc != null)
            {
                vdDoc.OnBeforeModifyObject -= VdDoc_OnBeforeModifyObject;
                vdDoc.OnAfterModifyObject -= vdDoc_OnAfterModifyObject;
                vdDoc.ActionStart -= VdDoc_ActionStart;
                vdDoc.ActionEnd -= VdDoc_ActionEnd;
                vdDoc.OnPrompt -= VdDoc_OnPrompt;
            }
        }
        /// <summary>
        /// Swallows right clicks during polyline drawing so the drawing control does not act on
        /// them.
        /// </summary>
        private void BaseControl_vdMouseDown(MouseEventArgs e, ref bool cancel)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && m_DrawingPolyline)
            {
                cancel = true;
            }
        }

        #endregion

        #region Bar item events (with reference to Designer)

        /// <summary>
        /// Runs for each entry of the parameter drop-down, using the entry caption as the label
        /// text. The user picks a point, the polyline under it is found, and the point is snapped
        /// onto the polyline. Nothing is added if no polyline is hit or no segment contains the
        /// snapped point.
        /// </summary>
        private void bbiSetParam_ItemClick(object sender, ItemClickEventArgs e)
        {
            string label = e.Item.Caption;
            if (label == "") return;

            try
            {
                vdDoc.ToolTipText = ilStandardLIB.RsrcMngr.rsrcGetMessage("SelectSide");

                gPoint pt = vdPointExt.GetTempPoint(vdDoc);
                vdPolyline plnd = vdDocumentExt.GetFigureAtPoint(vdDoc, pt) as vdPolyline;
                if (plnd != null)
                {
                    pt = plnd.getClosestPointTo(pt);
                    // Segment i runs from vertex i to the next, wrapping to vertex 0 on a closed polyline;
                    // the first segment that contains the picked point gets the label.
                    for (int i = 0; i < plnd.VertexList.Count; i++)
                    {
                        vdCurve curve = plnd.GetFigureAtSegmentIndex(i);
                        if (curve != null)
                            if (curve.PointOnCurve(pt, false))
                            {
                                // The inverted ECS matrix lets GetMidPosition return the label
                                // position in world coordinates.
                                Matrix ecsToWCS = plnd.ECSMatrix.GetInvertion();
                                // Cleared so GetMidPosition fills it through the ref argument with
                                // the segment midpoint.
                                pt = null;
                                double rotation = bririzoLibExt.GetMidPosition(plnd.VertexList[i], plnd.VertexList[(i + 1) % plnd.VertexList.Count], ref pt, true,
                                  plnd.IsClockwise(), ecsToWCS);

                                vdText txt = new vdText(vdDoc, label, pt, LabelHeight);
                                txt.SetXProp(xpropShapeParam, label);
                                txt.Rotation = rotation;
                                txt.HorJustify = VdConstHorJust.vdAlignCenter;
                                txt.VerJustify = VdConstVerJust.vdAlignVmiddle;
                                vdDoc.ActiveLayOut.Entities.Add(txt);
                                txt.UpdateEx();
                                // Existing labels of segment i are unlinked before the new one is
                                // related, so this path leaves one linked label per segment.
                                vdDocRelationships.ClearRelatedFigures(plnd, i);
                                vdDocRelationships.AddRelationship(plnd.alcId(true), txt.alcId(true), RelationshipType.Shape, i);

                                break;
                            }
                    }
                }
            }
            finally { vdDoc.ToolTipText = ""; }
        }
        /// <summary>
        /// The command it starts fires ActionStart, which turns on m_DrawingPolyline.
        /// </summary>
        private void bbiAddPolyline_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (vdFigure figure in vdDoc.ActiveLayOut.Entities)
                if (figure is vdPolyline)
                    ilLIB.MessageExceptionRsrc("ShapeExists");

            vdDoc.CommandAction.CmdPolyLine(null);
        }
        /// <summary>
        /// Skips the region rectangle. If any polyline is deleted, it clears the whole layout,
        /// which also removes its labels, and redraws the region. It then clears the selection and
        /// the erase list before redrawing.
        /// </summary>
        private void bbiDeleteSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            vdSelection selection = vdDocumentExt.GetGripsCollection(vdDoc);
            if (selection.Count > 0)
            {
                bool polylineDeleted = false;
                foreach (var item in selection)
                {
                    if (item is vdRect && (item as vdRect).Layer.Name == ShapeRegionLayer) continue;
                    if (item is vdPolyline) polylineDeleted = true;
                    item.Delete();
                }
                if (polylineDeleted)
                {
                    vdDoc.ClearLayoutEntities(vdDoc.ActiveLayOut);
                    DrawShapeRegion();
                }
                vdDocumentExt.ClearSelection(vdDoc);
                vdDoc.ClearEraseItems();
                vdDoc.Redraw(true);
            }
        }

        #endregion

        #region Bar item events

        /// <summary>
        /// When on, the angle comes from the measurement settings; when off, it is 1/3600 degree,
        /// one arc-second. PolarTrack stays on unless disable is true, and the lock mirrors it.
        /// </summary>
        private void SetPolarTrackMode(bool isOn, bool disable = false)
        {
            if (bbiPolarTrackLock.Down != isOn) bbiPolarTrackLock.Down = isOn;
            vdDoc.PolarTrack = !disable;
            vdDoc.PolarTrackLock = vdDoc.PolarTrack;
            vdDoc.PolarTrackDispProps.SetOffsetXY(10, 30);
            double ang = isOn ? MeasurementSettings.MsrmntSettings.PolarTrackAngle : 1.0 / 3600;
            vdDoc.PolarTrackAngle = Globals.DegreesToRadians(ang);
        }
        /// <summary>
        /// Items other than the four zoom buttons do nothing.
        /// </summary>
        private void ZoomOp(BarButtonItem bi)
        {
            if (bi == bbiZoomIn) vdCommandAction.ZoomIn_Ex(vdDoc);
            else if (bi == bbiZoomOut) vdCommandAction.ZoomOut_Ex(vdDoc);
            else if (bi == bbiZoomExtents) vdCommandAction.ZoomE_Ex(vdDoc);
            else if (bi == bbiZoomWindow) vdDocumentExt.ZoomW(vdDoc);
        }

        #endregion

        #region Bar item events (automatically generated)

        private void bbiZoomOp_ItemClick(object sender, ItemClickEventArgs e) { ZoomOp(e.Item as BarButtonItem); }
        private void bbiPolarTrackLock_ItemClick(object sender, ItemClickEventArgs e) { SetPolarTrackMode(bbiPolarTrackLock.Down); }
        /// <summary>
        /// Sends A or L to the running polyline command to switch between arc and line segments.
        /// </summary>
        private void bbiDrawingArc_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bbiDrawingArc.Down) vdDoc.SendCommandActionString("A");
            else vdDoc.SendCommandActionString("L");
        }
        /// <summary>
        /// Every item starts disabled. During polyline drawing only arc and undo are enabled.
        /// Otherwise only the hidden toggle can be enabled, and only when a vdText is under the
        /// cursor, which m_Text then holds.
        /// </summary>
        private void ppRightClick_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            for (int i = 0; i < ppRightClick.ItemLinks.Count; i++) ppRightClick.ItemLinks[i].Item.Enabled = false;

            bbiParamHidden.Down = false;
            m_Text = null;
            if (m_DrawingPolyline)
            {
                bbiDrawingArc.Enabled = true;
                bbiUndo.Enabled = true;
            }
            else
            {
                TransformedFigure figOnCursor = vdDocumentExt.GetFigureOnMouse(vdDoc, true);
                if (figOnCursor == null) return;
                vdFigure figure = figOnCursor.Entity;
                if (figure is vdText)
                {
                    m_Text = figure as vdText;
                    bbiParamHidden.Down = m_Text.GetXPropStr(xpropShapeParamHidden) == "1";
                    bbiParamHidden.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Refills the drop-down from LoadParams each time it asks for data, and routes each
        /// entry's click to bbiSetParam_ItemClick.
        /// </summary>
        private void bbiParamToSide_GetItemData(object sender, EventArgs e) { BarMngr.FillDropDown(bbiParams__ParamToSide, LoadParams(), bbiSetParam_ItemClick); }
        private void bbiParamHidden_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_Text != null) m_Text.SetXProp(xpropShapeParamHidden, bbiParamHidden.Down ? 1 : 0);
        }
        /// <summary>
        /// Builds one entry per non-deleted row, since a deleted DataRow's values cannot be read.
        /// SPCode "W" with SPId 5 gives "Caption=W;Tag=5". The shared prefix means the sort orders
        /// entries by code.
        /// </summary>
        private List<string> LoadParams()
        {
            List<string> result = new List<string>();
            foreach (DataRow row in libShapeCtrl.ShapeParams.Rows)
                if (row.RowState != DataRowState.Deleted)
                    result.Add(string.Format("Caption={0};Tag={1}", row["SPCode"].ToString(), row["SPId"].ToString()));
            result.Sort();
            return result;
        }

        #endregion

        #region Form closing/cancel

        protected override void LoadDrawing()
        {
            libShapeCtrl.LoadDrawing(vdDoc);
        }
        protected override void StoreDrawing()
        {
            // DoSave's result replaces the id, so ShapeId reflects the stored shape afterwards.
            m_ShapeId = libShapeCtrl.DoSave(vdDoc);
        }
        protected override bool DoChecks()
        {
            return libShapeCtrl.DoChecks();
        }

        #endregion

        private void bbiUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sends U to the running command to undo its last step.
            vdDoc.SendCommandActionString("U");
        }

        #region Designer

        /// <summary>
        /// The parameter sub-item gets no ItemClick in InitializeComponent; its entries are filled
        /// through GetItemData wired in the constructor.
        /// </summary>
        private BarButtonItem bbiAddRebar__Polyline;
        private BarButtonItem bbiDeleteX__Selected;
        private BarButtonItem bbiZoomIn;
        private BarButtonItem bbiZoomOut;
        private BarButtonItem bbiZoomExtents;
        private BarButtonItem bbiZoomWindow;
        private BarButtonItem bbiPolarTrackLock;
        private PopupMenu ppRightClick;
        private BarButtonItem bbiDrawingArc;
        private BarButtonItem bbiParamHidden;
        private BarSubItem bbiParams__ParamToSide;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private LibShapeCtrl libShapeCtrl;
        private BarButtonItem bbiUndo;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the bar items and adds them to bmDrawing. It links them to bar1 and the
        /// right-click popup, attaches that popup to the drawing control, hooks the click, Load and
        /// FormClosing handlers, and docks LibShapeCtrl in the left splitter panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bbiAddRebar__Polyline = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDeleteX__Selected = new DevExpress.XtraBars.BarButtonItem();
            this.bbiZoomIn = new DevExpress.XtraBars.BarButtonItem();
            this.bbiZoomOut = new DevExpress.XtraBars.BarButtonItem();
            this.bbiZoomExtents = new DevExpress.XtraBars.BarButtonItem();
            this.bbiZoomWindow = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPolarTrackLock = new DevExpress.XtraBars.BarButtonItem();
            this.ppRightClick = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiDrawingArc = new DevExpress.XtraBars.BarButtonItem();
            this.bbiParamHidden = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUndo = new DevExpress.XtraBars.BarButtonItem();
            this.bbiParams__ParamToSide = new DevExpress.XtraBars.BarSubItem();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.libShapeCtrl = new LibShapeCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.bmDrawing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sccDrawing)).BeginInit();
            this.sccDrawing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ppRightClick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bmDrawing
            // 
            this.bmDrawing.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiAddRebar__Polyline,
            this.bbiDeleteX__Selected,
            this.bbiZoomIn,
            this.bbiZoomOut,
            this.bbiZoomExtents,
            this.bbiZoomWindow,
            this.bbiPolarTrackLock,
            this.bbiDrawingArc,
            this.bbiParamHidden,
            this.bbiParams__ParamToSide,
            this.bbiUndo});
            this.bmDrawing.MaxItemId = 21;
            // 
            // bar1
            // 
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAddRebar__Polyline, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiParams__ParamToSide),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDeleteX__Selected),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiZoomIn, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiZoomOut),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiZoomExtents),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiZoomWindow),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPolarTrackLock, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            // 
            // bar2
            // 
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            // 
            // bar3
            // 
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            // 
            // bbiSave__AndClose
            // 
            this.bbiSave__AndClose.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // vdfcDrawing
            // 
            this.bmDrawing.SetPopupContextMenu(this.vdfcDrawing, this.ppRightClick);
            this.vdfcDrawing.Size = new System.Drawing.Size(580, 491);
            // 
            // sccDrawing
            // 
            this.sccDrawing.Location = new System.Drawing.Point(0, 49);
            this.sccDrawing.Panel1.Controls.Add(this.panelControl1);
            this.sccDrawing.Size = new System.Drawing.Size(893, 491);
            this.sccDrawing.SplitterPosition = 308;
            // 
            // ttcCommon
            // 
            this.ttcCommon.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ttcCommon.Appearance.Options.UseFont = true;
            // 
            // bbiAddRebar__Polyline
            // 
            this.bbiAddRebar__Polyline.Caption = "Add polyline";
            this.bbiAddRebar__Polyline.Id = 9;
            this.bbiAddRebar__Polyline.Name = "bbiAddRebar__Polyline";
            this.bbiAddRebar__Polyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAddPolyline_ItemClick);
            // 
            // bbiDeleteX__Selected
            // 
            this.bbiDeleteX__Selected.Caption = "Delete selected";
            this.bbiDeleteX__Selected.Id = 10;
            this.bbiDeleteX__Selected.Name = "bbiDeleteX__Selected";
            this.bbiDeleteX__Selected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDeleteSelected_ItemClick);
            // 
            // bbiZoomIn
            // 
            this.bbiZoomIn.Caption = "bbiZoomIn";
            this.bbiZoomIn.Id = 11;
            this.bbiZoomIn.Name = "bbiZoomIn";
            this.bbiZoomIn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiZoomOp_ItemClick);
            // 
            // bbiZoomOut
            // 
            this.bbiZoomOut.Caption = "bbiZoomOut";
            this.bbiZoomOut.Id = 12;
            this.bbiZoomOut.Name = "bbiZoomOut";
            this.bbiZoomOut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiZoomOp_ItemClick);
            // 
            // bbiZoomExtents
            // 
            this.bbiZoomExtents.Caption = "bbiZoomExtents";
            this.bbiZoomExtents.Id = 13;
            this.bbiZoomExtents.Name = "bbiZoomExtents";
            this.bbiZoomExtents.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiZoomOp_ItemClick);
            // 
            // bbiZoomWindow
            // 
            this.bbiZoomWindow.Caption = "bbiZoomWindow";
            this.bbiZoomWindow.Id = 14;
            this.bbiZoomWindow.Name = "bbiZoomWindow";
            this.bbiZoomWindow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiZoomOp_ItemClick);
            // 
            // bbiPolarTrackLock
            // 
            this.bbiPolarTrackLock.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.bbiPolarTrackLock.Caption = "bbiPolarTrackLock";
            this.bbiPolarTrackLock.Id = 15;
            this.bbiPolarTrackLock.Name = "bbiPolarTrackLock";
            this.bbiPolarTrackLock.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPolarTrackLock_ItemClick);
            // 
            // ppRightClick
            // 
            this.ppRightClick.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDrawingArc),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiParamHidden),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUndo)});
            this.ppRightClick.Manager = this.bmDrawing;
            this.ppRightClick.Name = "ppRightClick";
            // 
            // bbiDrawingArc
            // 
            this.bbiDrawingArc.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.bbiDrawingArc.Caption = "bbiDrawingArc";
            this.bbiDrawingArc.Id = 16;
            this.bbiDrawingArc.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F10);
            this.bbiDrawingArc.Name = "bbiDrawingArc";
            this.bbiDrawingArc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDrawingArc_ItemClick);
            // 
            // bbiParamHidden
            // 
            this.bbiParamHidden.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.bbiParamHidden.Caption = "Param hidden";
            this.bbiParamHidden.Id = 17;
            this.bbiParamHidden.Name = "bbiParamHidden";
            this.bbiParamHidden.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiParamHidden_ItemClick);
            // 
            // bbiUndo
            // 
            this.bbiUndo.Caption = "Undo";
            this.bbiUndo.Id = 20;
            this.bbiUndo.Name = "bbiUndo";
            this.bbiUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUndo_ItemClick);
            // 
            // bbiParams__ParamToSide
            // 
            this.bbiParams__ParamToSide.Caption = "Param To Side";
            this.bbiParams__ParamToSide.Id = 18;
            this.bbiParams__ParamToSide.Name = "bbiParams__ParamToSide";
            this.bbiParams__ParamToSide.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.libShapeCtrl);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(308, 491);
            this.panelControl1.TabIndex = 0;
            // 
            // libShapeCtrl
            // 
            this.libShapeCtrl.AssociatedForm = null;
            this.libShapeCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.libShapeCtrl.FrmCode = "";
            this.libShapeCtrl.FrmDataSet = null;
            this.libShapeCtrl.FrmIsReadOnly = false;
            this.libShapeCtrl.Location = new System.Drawing.Point(2, 2);
            this.libShapeCtrl.m_ShapesInStrctrlElmnts = null;
            this.libShapeCtrl.Name = "libShapeCtrl";
            this.libShapeCtrl.RsrcAuxContainers = null;
            this.libShapeCtrl.Size = new System.Drawing.Size(304, 487);
            this.libShapeCtrl.TabIndex = 0;
            // 
            // LibShapeFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(893, 563);
            this.Name = "LibShapeFrm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LibShapeFrm_FormClosing);
            this.Load += new System.EventHandler(this.LibShapeFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bmDrawing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sccDrawing)).EndInit();
            this.sccDrawing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ppRightClick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
