// Stand-in for the VectorDraw document, its commands and its drawing control (a commercial CAD
// engine): an in-memory document that saves to and loads from a stream, and a control that draws it
// and turns clicks into points.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    public delegate void BeforeModifyObjectEventHandler(object sender, string propertyname, object newvalue, ref bool cancel);
    public delegate void AfterModifyObjectEventHandler(object sender, string propertyname);
    public delegate void ActionStartEventHandler(object sender, string actionName, ref bool cancel);
    public delegate void ActionEndEventHandler(object sender, string actionName);
    public delegate void PromptEventHandler(object sender, ref string promptstr);

    public class vdPalette { public Color Background { get; set; } = Color.White; }

    public class DisplayProps { public void SetOffsetXY(double x, double y) { } }

    public class vdDocument
    {
        internal readonly vdSelection Selection = new vdSelection();
        internal VectorDrawBaseControl Control;
        internal Box View = new Box();
        internal gPoint CursorPos = new gPoint();
        vdPolyline m_Polyline;
        gPoint m_Clicked;
        bool m_Waiting;

        public vdDocument()
        {
            Layers.Add(new vdLayer(this, "0"));
            CommandAction = new ActionUtilities.vdCommandAction(this);
        }

        public vdLayers Layers { get; } = new vdLayers();
        public vdLayout Model { get; } = new vdLayout();
        /// <summary>
        /// ActiveLayOut always returns Model in this stub. In VectorDraw the active layout can also
        /// be one of the document's paper-space layouts, so figures found or cleared through
        /// ActiveLayOut here always come from model space.
        /// </summary>
        public vdLayout ActiveLayOut { get { return Model; } }
        public vdPalette Palette { get; } = new vdPalette();
        public ActionUtilities.vdCommandAction CommandAction { get; }
        public DisplayProps ToolTipDispProps { get; } = new DisplayProps();
        public DisplayProps PolarTrackDispProps { get; } = new DisplayProps();
        public string ToolTipText { get; set; }
        /// <summary>
        /// Setting PolarTrack here only stores the flag, and nothing in the stub draws or snaps to
        /// tracking angles. In VectorDraw the same property turns polar tracking on for user point
        /// input.
        /// </summary>
        public bool PolarTrack { get; set; }
        public bool PolarTrackLock { get; set; }
        public double PolarTrackAngle { get; set; }

        public event BeforeModifyObjectEventHandler OnBeforeModifyObject;
        public event AfterModifyObjectEventHandler OnAfterModifyObject;
        public event ActionStartEventHandler ActionStart;
        public event ActionEndEventHandler ActionEnd;
        public event PromptEventHandler OnPrompt;

        internal bool BeforeModify(object sender, string property, object value)
        {
            bool cancel = false;
            OnBeforeModifyObject?.Invoke(sender, property, value, ref cancel);
            return !cancel;
        }

        internal void AfterModify(object sender, string property) { OnAfterModifyObject?.Invoke(sender, property); }

        public void SaveToMemory(Stream stream)
        {
            new XElement("vdDocument", Model.Entities.Select(f => f.Write())).Save(stream);
        }

        public bool LoadFromMemory(Stream stream, bool clear)
        {
            XElement root = XElement.Load(stream);
            Model.Entities.Clear();
            Selection.Clear();
            Model.Entities.AddRange(root.Elements().Select(e => vdFigure.Read(this, e)));
            return true;
        }

        public void ZoomExtents()
        {
            Box box = Model.Entities.GetBoundingBox(true, true);
            if (box.IsEmpty) { box.AddPoint(new gPoint(0, 0)); box.AddPoint(new gPoint(1, 1)); }
            Zoom(box, 1.1);
        }

        internal void Zoom(Box box, double factor)
        {
            double cx = (box.Min.x + box.Max.x) / 2, cy = (box.Min.y + box.Max.y) / 2;
            double w = Math.Max(box.Width, 1e-3) * factor / 2, h = Math.Max(box.Height, 1e-3) * factor / 2;
            View = new Box();
            View.AddPoint(new gPoint(cx - w, cy - h));
            View.AddPoint(new gPoint(cx + w, cy + h));
            Redraw(true);
        }

        public void Redraw(bool all) { Control?.Invalidate(); }
        public void ClearLayoutEntities(vdLayout layout) { layout.Entities.Clear(); Selection.Clear(); }
        public void ClearEraseItems() { }

        // Options of the polyline command: U takes back the last vertex; A and L (arc or line) draw lines here.
        public void SendCommandActionString(string command)
        {
            if (m_Polyline != null && command == "U" && m_Polyline.VertexList.Count > 0) m_Polyline.VertexList.RemoveAt(m_Polyline.VertexList.Count - 1);
            Redraw(true);
        }

        internal vdPolyline CurrentPolyline { get { return m_Polyline; } }

        // Waits for one left click on the control; null when Escape, Enter or a right click ends the wait.
        internal gPoint WaitClick()
        {
            m_Clicked = null;
            m_Waiting = true;
            while (m_Waiting && Control != null && !Control.IsDisposed)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            m_Waiting = false;
            return m_Clicked;
        }

        internal bool Waiting { get { return m_Waiting; } }

        internal void Click(gPoint p) { m_Clicked = p; m_Waiting = false; }

        internal void CancelWait() { m_Waiting = false; }

        internal void RunPolyline()
        {
            bool cancel = false;
            ActionStart?.Invoke(this, "CmdPolyLine", ref cancel);
            if (cancel) return;
            m_Polyline = new vdPolyline(this);
            m_Polyline.setDocumentDefaults();
            while (true)
            {
                string prompt = "Next point or [Arc,Line,Undo]:";
                OnPrompt?.Invoke(this, ref prompt);
                gPoint p = WaitClick();
                if (p == null) break;
                m_Polyline.VertexList.Add(p);
                Redraw(true);
            }
            if (m_Polyline.VertexList.Count > 1) Model.Entities.Add(m_Polyline);
            m_Polyline = null;
            Redraw(true);
            ActionEnd?.Invoke(this, "CmdPolyLine");
        }

        internal vdFigure FigureAt(gPoint p)
        {
            double tolerance = Control == null ? 0.01 : 5 / Control.Scale;
            return Model.Entities.LastOrDefault(f => f.HitTest(p, tolerance));
        }
    }
}

namespace VectorDraw.Professional.Components
{
    public class vdDocumentComponent : Component
    {
        public vdObjects.vdDocument Document { get; } = new vdObjects.vdDocument();
    }
}

namespace VectorDraw.Professional.ActionUtilities
{
    using VectorDraw.Professional.vdObjects;

    public class vdCommandAction
    {
        readonly vdDocument m_Document;
        internal vdCommandAction(vdDocument document) { m_Document = document; }

        // Takes clicked vertices until Enter, Escape or a right click, then adds the polyline.
        public void CmdPolyLine(object points) { m_Document.RunPolyline(); }

        public static void ZoomIn_Ex(vdDocument doc) { if (!doc.View.IsEmpty) doc.Zoom(doc.View, 1 / 1.5); }
        public static void ZoomOut_Ex(vdDocument doc) { if (!doc.View.IsEmpty) doc.Zoom(doc.View, 1.5); }
        public static void ZoomE_Ex(vdDocument doc) { doc.ZoomExtents(); }
    }
}

namespace VectorDraw.Professional.Control
{
    using VectorDraw.Professional.vdObjects;

    public delegate void DocumentEventHandler(vdDocument document);
    public delegate void MouseDownEventHandler(MouseEventArgs e, ref bool cancel);

    public class VectorDrawBaseControl : System.Windows.Forms.Control
    {
        public VectorDrawBaseControl()
        {
            ActiveDocument = new vdDocument { Control = this };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
        }

        public vdDocument ActiveDocument { get; }
        public event DocumentEventHandler InitializeDocument;
        public event DocumentEventHandler UnInitializeDocument;
        public event MouseDownEventHandler vdMouseDown;

        internal new double Scale
        {
            get
            {
                Box v = ActiveDocument.View;
                return v.IsEmpty ? 100 : Math.Min(Math.Max(ClientSize.Width, 1) / v.Width, Math.Max(ClientSize.Height, 1) / v.Height);
            }
        }

        PointF ToScreen(gPoint p)
        {
            Box v = ActiveDocument.View;
            if (v.IsEmpty) return new PointF((float)p.x, (float)p.y);
            return new PointF((float)(ClientSize.Width / 2.0 + (p.x - (v.Min.x + v.Max.x) / 2) * Scale), (float)(ClientSize.Height / 2.0 - (p.y - (v.Min.y + v.Max.y) / 2) * Scale));
        }

        gPoint ToWorld(Point p)
        {
            Box v = ActiveDocument.View;
            if (v.IsEmpty) return new gPoint(p.X, p.Y);
            return new gPoint((v.Min.x + v.Max.x) / 2 + (p.X - ClientSize.Width / 2.0) / Scale, (v.Min.y + v.Max.y) / 2 - (p.Y - ClientSize.Height / 2.0) / Scale);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            InitializeDocument?.Invoke(ActiveDocument);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            ActiveDocument.CancelWait();
            UnInitializeDocument?.Invoke(ActiveDocument);
            base.OnHandleDestroyed(e);
        }

        protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Enter || keyData == Keys.Escape || base.IsInputKey(keyData); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) ActiveDocument.CancelWait();
            base.OnKeyDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            ActiveDocument.CursorPos = ToWorld(e.Location);
            Invalidate();
            base.OnMouseMove(e);
        }

        // A left click gives a point to a waiting command, or else selects the figure under it; a right click ends a command.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            vdDocument doc = ActiveDocument;
            doc.CursorPos = ToWorld(e.Location);
            bool cancel = false;
            vdMouseDown?.Invoke(e, ref cancel);
            if (!cancel)
            {
                if (e.Button == MouseButtons.Left && doc.Waiting) doc.Click(doc.CursorPos);
                else if (e.Button == MouseButtons.Right && doc.Waiting) doc.CancelWait();
                else if (e.Button == MouseButtons.Left)
                {
                    doc.Selection.Clear();
                    vdFigure fig = doc.FigureAt(doc.CursorPos);
                    if (fig != null) doc.Selection.Add(fig);
                    Invalidate();
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(ActiveDocument.Palette.Background);
            Draw(e.Graphics, ActiveDocument, ToScreen, Scale);
        }

        internal static void Draw(Graphics g, vdDocument doc, Func<gPoint, PointF> map, double scale)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(Color.Black), selected = new Pen(Color.Blue, 3))
            {
                foreach (vdFigure fig in doc.Model.Entities) fig.Draw(g, map, scale, doc.Selection.Contains(fig) ? selected : pen);
                doc.CurrentPolyline?.Draw(g, map, scale, selected);
            }
        }
    }

    public class vdFramedControl : UserControl
    {
        public vdFramedControl() { Controls.Add(BaseControl); }
        public VectorDrawBaseControl BaseControl { get; } = new VectorDrawBaseControl { Dock = DockStyle.Fill };
    }
}
