// Stand-in for the VectorDraw figures and collections (a commercial CAD engine): plain in-memory
// entities with extended properties (XProps), drawn as lines and strings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.Constants
{
    public enum VdConstHorJust { vdAlignLeft, vdAlignCenter, vdAlignRight }
    public enum VdConstVerJust { vdAlignBaseline, vdAlignBottom, vdAlignVmiddle, vdAlignTop }
}

namespace VectorDraw.Professional.vdPrimaries
{
    public abstract class vdFigure
    {
        readonly Dictionary<string, string> m_XProps = new Dictionary<string, string>();

        protected vdFigure(vdDocument document) { Document = document; }

        public vdDocument Document { get; internal set; }
        public vdLayer Layer { get; set; }
        public bool Deleted { get; private set; }

        public void SetXProp(string name, object value) { m_XProps[name] = Convert.ToString(value, CultureInfo.InvariantCulture); }
        public string GetXPropStr(string name) { return m_XProps.TryGetValue(name, out string v) ? v : ""; }
        public void setDocumentDefaults() { Layer = Document.Layers[0]; }
        /// <summary>
        /// Empty in this stub, so nothing is recalculated. In VectorDraw, UpdateEx refreshes the
        /// figure after its properties change.
        /// </summary>
        public void UpdateEx() { }

        public bool Delete()
        {
            if (!Document.BeforeModify(this, "Deleted", true)) return false;
            Deleted = true;
            Document.ActiveLayOut.Entities.Remove(this);
            Document.AfterModify(this, "Deleted");
            return true;
        }

        internal abstract IEnumerable<gPoint> BoundPoints { get; }
        internal abstract bool HitTest(gPoint p, double tolerance);
        internal abstract void Draw(Graphics g, Func<gPoint, PointF> map, double scale, Pen pen);

        internal XElement Write()
        {
            var e = new XElement(GetType().Name, new XAttribute("layer", Layer?.Name ?? ""));
            foreach (var x in m_XProps) e.Add(new XElement("x", new XAttribute("n", x.Key), new XAttribute("v", x.Value)));
            WriteProps(e);
            return e;
        }

        internal static vdFigure Read(vdDocument doc, XElement e)
        {
            vdFigure fig = e.Name.LocalName == "vdText" ? new vdText(doc) : e.Name.LocalName == "vdRect" ? new vdRect(doc) : (vdFigure)new vdPolyline(doc);
            fig.Layer = vdDocumentLayers.Get(doc, (string)e.Attribute("layer"));
            foreach (XElement x in e.Elements("x")) fig.m_XProps[(string)x.Attribute("n")] = (string)x.Attribute("v");
            fig.ReadProps(e);
            return fig;
        }

        protected abstract void WriteProps(XElement e);
        protected abstract void ReadProps(XElement e);

        protected static string Str(double v) { return v.ToString("R", CultureInfo.InvariantCulture); }
        protected static double Num(XElement e, string name) { return double.Parse((string)e.Attribute(name), CultureInfo.InvariantCulture); }
    }

    public class vdLayer
    {
        internal vdLayer(vdDocument document, string name) { Document = document; Name = name; }
        public vdDocument Document { get; }
        public string Name { get; }
        public List<vdFigure> GetReferenceObjects() { return Document.ActiveLayOut.Entities.Where(f => f.Layer == this).ToList(); }
    }

    internal static class vdDocumentLayers
    {
        internal static vdLayer Get(vdDocument doc, string name)
        {
            vdLayer layer = doc.Layers.FindName(name);
            if (layer == null) doc.Layers.Add(layer = new vdLayer(doc, name));
            return layer;
        }
    }

    public class vdLayout
    {
        public vdEntities Entities { get; } = new vdEntities();
    }

    public class ImageWrapper
    {
        internal ImageWrapper(Image image) { Image = image; }
        public Image Image { get; }
        public void Save(System.IO.Stream stream, System.Drawing.Imaging.ImageFormat format) { Image.Save(stream, format); }
    }

    public class vdImageDef
    {
        public vdImageDef(string name, Image image) { Image = new ImageWrapper(image); }
        public ImageWrapper Image { get; }
    }
}

namespace VectorDraw.Professional.vdCollections
{
    using VectorDraw.Professional.vdPrimaries;

    public class vdEntities : List<vdFigure>
    {
        public Box GetBoundingBox(bool useThickness, bool ignoreEmpty)
        {
            Box box = new Box();
            foreach (gPoint p in this.SelectMany(f => f.BoundPoints)) box.AddPoint(p);
            return box;
        }
    }

    public class vdSelection : List<vdFigure> { }

    public class vdLayers : List<vdLayer>
    {
        public vdLayer FindName(string name) { return Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)); }
    }
}

namespace VectorDraw.Professional.vdFigures
{
    using VectorDraw.Professional.vdPrimaries;

    public abstract class vdCurve : vdFigure
    {
        protected vdCurve(vdDocument document) : base(document) { }

        internal readonly List<gPoint> Points = new List<gPoint>();
        internal override IEnumerable<gPoint> BoundPoints { get { return Points; } }

        public bool PointOnCurve(gPoint p, bool extend) { return HitTest(p, 1e-9); }

        internal override bool HitTest(gPoint p, double tolerance)
        {
            for (int i = 0; i < Points.Count - 1; i++)
                if (p.ClosestOnSegment(Points[i], Points[i + 1]).Distance2D(p) <= tolerance) return true;
            return false;
        }

        internal override void Draw(Graphics g, Func<gPoint, PointF> map, double scale, Pen pen)
        {
            if (Points.Count > 1) g.DrawLines(pen, Points.Select(map).ToArray());
        }

        protected override void WriteProps(XElement e)
        {
            e.Add(new XAttribute("points", string.Join(";", Points.Select(p => Str(p.x) + "," + Str(p.y)))));
        }

        protected override void ReadProps(XElement e)
        {
            foreach (string s in ((string)e.Attribute("points")).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = s.Split(',');
                Points.Add(new gPoint(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture)));
            }
        }
    }

    public class vdPolyline : vdCurve
    {
        public vdPolyline(vdDocument document) : base(document) { }

        public List<gPoint> VertexList { get { return Points; } }
        public VectorDraw.Geometry.Matrix ECSMatrix { get; } = new VectorDraw.Geometry.Matrix();

        public gPoint getClosestPointTo(gPoint p)
        {
            return Points.Take(Points.Count - 1).Select((a, i) => p.ClosestOnSegment(a, Points[i + 1])).OrderBy(c => c.Distance2D(p)).FirstOrDefault();
        }

        public vdCurve GetFigureAtSegmentIndex(int i)
        {
            if (i < 0 || i >= Points.Count - 1) return null;
            vdPolyline segment = new vdPolyline(Document);
            segment.Points.AddRange(new[] { Points[i], Points[i + 1] });
            return segment;
        }

        public bool IsClockwise()
        {
            return Points.Select((a, i) => a.x * Points[(i + 1) % Points.Count].y - Points[(i + 1) % Points.Count].x * a.y).Sum() < 0;
        }
    }

    public class vdRect : vdCurve
    {
        internal vdRect(vdDocument document) : base(document) { }

        /// <summary>
        /// The rotation argument is ignored here, so the rectangle is always axis-aligned.
        /// VectorDraw's vdRect applies the rotation.
        /// </summary>
        public vdRect(vdDocument document, gPoint corner, double width, double height, double rotation) : base(document)
        {
            double x = corner.x, y = corner.y;
            Points.AddRange(new[] { new gPoint(x, y), new gPoint(x + width, y), new gPoint(x + width, y + height), new gPoint(x, y + height), new gPoint(x, y) });
        }
    }

    public class vdText : vdFigure
    {
        internal vdText(vdDocument document) : base(document) { }

        public vdText(vdDocument document, string text, gPoint insertionPoint, double height) : base(document)
        {
            TextString = text;
            InsertionPoint = insertionPoint;
            Height = height;
            setDocumentDefaults();
        }

        public string TextString { get; set; }
        public gPoint InsertionPoint { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }

        double Width { get { return 0.6 * Height * Math.Max(1, TextString.Length); } }

        internal override IEnumerable<gPoint> BoundPoints
        {
            get { return new[] { new gPoint(InsertionPoint.x - Width / 2, InsertionPoint.y - Height / 2), new gPoint(InsertionPoint.x + Width / 2, InsertionPoint.y + Height / 2) }; }
        }

        internal override bool HitTest(gPoint p, double tolerance)
        {
            return Math.Abs(p.x - InsertionPoint.x) <= Width / 2 + tolerance && Math.Abs(p.y - InsertionPoint.y) <= Height / 2 + tolerance;
        }

        /// <summary>
        /// Rotation and justification are used neither here nor in BoundPoints or HitTest, whereas
        /// VectorDraw honours both.
        /// </summary>
        internal override void Draw(Graphics g, Func<gPoint, PointF> map, double scale, Pen pen)
        {
            if (string.IsNullOrEmpty(TextString)) return;
            using (Font font = new Font(FontFamily.GenericSansSerif, (float)Math.Max(6, Height * scale), GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(pen.Color))
                g.DrawString(TextString, font, brush, map(InsertionPoint), new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }

        protected override void WriteProps(XElement e)
        {
            e.Add(new XAttribute("text", TextString ?? ""), new XAttribute("x", Str(InsertionPoint.x)), new XAttribute("y", Str(InsertionPoint.y)),
                new XAttribute("h", Str(Height)), new XAttribute("rot", Str(Rotation)));
        }

        protected override void ReadProps(XElement e)
        {
            TextString = (string)e.Attribute("text");
            InsertionPoint = new gPoint(Num(e, "x"), Num(e, "y"));
            Height = Num(e, "h");
            Rotation = Num(e, "rot");
        }
    }
}
