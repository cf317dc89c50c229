// Stand-in for the host program's CAD helpers (bririzoLib): the library-shape interfaces, document
// helpers, and figure relationships kept in the document (in an XProp of the owner figure).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace bririzoLib
{
    public interface ILibShapeParameter
    {
        Guid Id { get; set; }
        string Code { get; set; }
        int Type { get; set; }
        double Value { get; set; }
    }

    public interface ILibShapeFormula
    {
        string Code { get; set; }
        string Descr { get; set; }
        string Formula { get; set; }
    }

    public interface ILibShape { }

    public class TransformedFigure
    {
        public TransformedFigure(vdFigure entity) { Entity = entity; }
        public vdFigure Entity { get; }
    }

    public enum RelationshipType { Shape }

    public class FigRelationship
    {
        public string FigHandleId { get; set; }
        public RelationshipType Type { get; set; }
        public int Index { get; set; }
    }

    public class FigRelationships
    {
        const string XProp = "alcRels";
        readonly vdFigure m_Owner;

        internal FigRelationships(vdFigure owner)
        {
            m_Owner = owner;
            foreach (string rel in owner.GetXPropStr(XProp).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = rel.Split('|');
                FigRels.Add(new FigRelationship { FigHandleId = parts[0], Type = (RelationshipType)Enum.Parse(typeof(RelationshipType), parts[1]), Index = int.Parse(parts[2]) });
            }
        }

        public List<FigRelationship> FigRels { get; } = new List<FigRelationship>();

        internal void Store() { m_Owner.SetXProp(XProp, string.Join(";", FigRels.Select(r => r.FigHandleId + "|" + r.Type + "|" + r.Index))); }
    }

    public class DocRelationships
    {
        readonly vdDocument m_Document;
        DocRelationships(vdDocument document) { m_Document = document; }

        public static DocRelationships Load(vdDocument document) { return new DocRelationships(document); }

        public FigRelationships FigRelationships(string alcId)
        {
            vdFigure owner = string.IsNullOrEmpty(alcId) ? null : bririzoLibExt.GetFigureByAlcId(m_Document, alcId);
            FigRelationships rels = owner == null ? null : new FigRelationships(owner);
            return rels == null || rels.FigRels.Count == 0 ? null : rels;
        }
    }

    public static class vdDocRelationships
    {
        public static void AddRelationship(string ownerId, string relatedId, RelationshipType type, int index)
        {
            FigRelationships rels = new FigRelationships(bririzoLibExt.Registered[ownerId]);
            rels.FigRels.Add(new FigRelationship { FigHandleId = relatedId, Type = type, Index = index });
            rels.Store();
        }

        // Deletes the figures related to side index of owner and drops those relationships.
        public static void ClearRelatedFigures(vdFigure owner, int index)
        {
            FigRelationships rels = new FigRelationships(owner);
            foreach (FigRelationship rel in rels.FigRels.Where(r => r.Index == index).ToList())
            {
                bririzoLibExt.GetFigureByAlcId(owner.Document, rel.FigHandleId)?.Delete();
                rels.FigRels.Remove(rel);
            }
            rels.Store();
        }

        // A deleted figure is dropped from the relationships that point at it.
        public static void UpdateRelated(vdFigure figure, string propertyname)
        {
            if (figure == null || propertyname != "Deleted" || figure.alcId() == "") return;
            foreach (vdFigure owner in figure.Document.ActiveLayOut.Entities)
            {
                FigRelationships rels = new FigRelationships(owner);
                if (rels.FigRels.RemoveAll(r => r.FigHandleId == figure.alcId()) > 0) rels.Store();
            }
        }
    }

    public static class bririzoLibExt
    {
        internal static readonly Dictionary<string, vdFigure> Registered = new Dictionary<string, vdFigure>();

        // The figure's id, kept in its alcId XProp; create gives a figure without one a new id.
        public static string alcId(this vdFigure figure, bool create = false)
        {
            string id = figure.GetXPropStr("alcId");
            if (id == "" && create) figure.SetXProp("alcId", id = Guid.NewGuid().ToString());
            if (id != "") Registered[id] = figure;
            return id;
        }

        public static vdFigure GetFigureByAlcId(vdDocument document, string alcId)
        {
            return document.ActiveLayOut.Entities.FirstOrDefault(f => f.GetXPropStr("alcId") == alcId);
        }

        // Sets pt to the middle of side a-b and returns the side's angle, turned so that the text reads upright.
        public static double GetMidPosition(gPoint a, gPoint b, ref gPoint pt, bool outside, bool clockwise, Matrix ecsToWCS)
        {
            pt = ecsToWCS.Transform(new gPoint((a.x + b.x) / 2, (a.y + b.y) / 2));
            double angle = Math.Atan2(b.y - a.y, b.x - a.x);
            if (angle > Math.PI / 2 + 1e-9 || angle <= -Math.PI / 2 + 1e-9) angle += Math.PI;
            return angle;
        }
    }

    public static class vdPointExt
    {
        public static gPoint GetTempPoint(vdDocument document) { return document.WaitClick(); }
    }

    public static class vdDocumentExt
    {
        public static void CopyDocument(vdDocument target, vdDocument source)
        {
            var ms = new System.IO.MemoryStream();
            source.SaveToMemory(ms);
            ms.Position = 0;
            target.LoadFromMemory(ms, true);
        }

        // Draws the document's entities in box into a bitmap of resolution pixels per drawing unit.
        public static vdImageDef GetRegionImageDefinitionFromVector(vdDocument document, object region, string name, Box box, double margin, double resolution)
        {
            int width = Math.Max(1, (int)Math.Ceiling(box.Width * resolution)) + 20, height = Math.Max(1, (int)Math.Ceiling(box.Height * resolution)) + 20;
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(document.Palette.Background);
                VectorDrawBaseControl.Draw(g, document, p => new PointF((float)(10 + (p.x - box.Min.x) * resolution), (float)(height - 10 - (p.y - box.Min.y) * resolution)), resolution);
            }
            return new vdImageDef(name, bmp);
        }

        public static vdLayer GetLayer(vdDocument document, string name, bool create)
        {
            return create ? vdDocumentLayers.Get(document, name) : document.Layers.FindName(name);
        }

        public static void PrepareOnFigureMouseOverEvent(vdDocument document) { }

        public static vdFigure GetFigureAtPoint(vdDocument document, gPoint pt) { return document.FigureAt(pt); }

        public static vdSelection GetGripsCollection(vdDocument document) { return document.Selection; }

        public static void ClearSelection(vdDocument document) { document.Selection.Clear(); }

        public static void ZoomW(vdDocument document) { document.ZoomExtents(); }

        public static TransformedFigure GetFigureOnMouse(vdDocument document, bool all)
        {
            vdFigure figure = document.FigureAt(document.CursorPos);
            return figure == null ? null : new TransformedFigure(figure);
        }
    }
}
