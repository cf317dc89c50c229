// Stand-in for the VectorDraw geometry types (a commercial CAD engine): plain 2D points, boxes and
// affine matrices.
using System;

namespace VectorDraw.Geometry
{
    public class gPoint
    {
        public gPoint() { }
        public gPoint(double x, double y, double z = 0) { this.x = x; this.y = y; this.z = z; }
        public double x, y, z;

        public double Distance2D(gPoint p) { return Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y)); }

        internal gPoint ClosestOnSegment(gPoint a, gPoint b)
        {
            double dx = b.x - a.x, dy = b.y - a.y, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - a.x) * dx + (y - a.y) * dy) / len));
            return new gPoint(a.x + t * dx, a.y + t * dy);
        }
    }

    public class Box
    {
        public Box() { }
        public Box(Box box) { Min = box.Min; Max = box.Max; }
        public gPoint Min { get; private set; }
        public gPoint Max { get; private set; }
        public bool IsEmpty { get { return Min == null; } }
        public double Width { get { return IsEmpty ? 0 : Max.x - Min.x; } }
        public double Height { get { return IsEmpty ? 0 : Max.y - Min.y; } }

        public void AddPoint(gPoint p)
        {
            Min = IsEmpty ? new gPoint(p.x, p.y) : new gPoint(Math.Min(Min.x, p.x), Math.Min(Min.y, p.y));
            Max = Max == null ? new gPoint(p.x, p.y) : new gPoint(Math.Max(Max.x, p.x), Math.Max(Max.y, p.y));
        }
    }

    public class Matrix
    {
        /// <summary>
        /// Always identity here: GetInvertion returns a new matrix and Transform copies the point
        /// unchanged, unlike VectorDraw.
        /// </summary>
        public Matrix GetInvertion() { return new Matrix(); }
        public gPoint Transform(gPoint p) { return new gPoint(p.x, p.y, p.z); }
    }

    public static class Globals
    {
        public static double DegreesToRadians(double degrees) { return degrees * Math.PI / 180; }
    }
}
