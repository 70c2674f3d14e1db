// Stand-in for the CAD host's trimmed curves and profiles (SpaceClaim.Api.V22.Geometry), written
// from the add-in's call sites: curve segments and arcs (bounds, ends, length, evaluation, offset
// in a plane, reversed copy, fragments between intersections) and closed profiles of them.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Geometry
{
    public interface IShape
    {
        GeometryBase Geometry { get; }
        T GetGeometry<T>() where T : GeometryBase;
    }

    public interface ISurfaceShape : IShape { new Surface Geometry { get; } }

    public interface ITrimmedGeometry : IShape, IBounded
    {
        Separation GetClosestSeparation(ITrimmedGeometry other);
    }

    public interface ITrimmedCurve : ITrimmedGeometry, ICurveShape
    {
        new Curve Geometry { get; }
        Interval Bounds { get; }
        Point StartPoint { get; }
        Point EndPoint { get; }
        double Length { get; }
        bool IsReversed { get; }
        List<ITrimmedCurve> Offset(Plane plane, double distance);
        SelectFragmentResult SelectFragment(double param, ICollection<ITrimmedCurve> boundary);
        ITrimmedCurve CreateReversedCopy();
        CurveEvaluation ProjectPoint(Point point);
        bool ContainsParam(double param);
        ICollection<Point> IntersectCurve(ITrimmedCurve other);
    }

    public interface ITrimmedSurface : ITrimmedGeometry, ISurfaceShape, IHasArea
    {
        new Surface Geometry { get; }
        BoxUV BoxUV { get; }
        double Area { get; }
        bool IsReversed { get; }
        SurfaceEvaluation ProjectPoint(Point point);
    }

    public interface ITrimmedSpace : ITrimmedGeometry
    {
        double Volume { get; }
    }

    public class CurveParam
    {
        public CurveParam(Curve curve, double param) { Curve = curve; Param = param; }
        public Curve Curve { get; }
        public double Param { get; }
    }

    public class SelectFragmentResult
    {
        internal SelectFragmentResult(ITrimmedCurve fragment) { SelectedFragment = fragment; }
        public ITrimmedCurve SelectedFragment { get; }
    }

    /// <summary>A trimmed curve: a line, circle or sampled curve between two parameters.</summary>
    public class CurveSegment : ITrimmedCurve
    {
        CurveSegment(Curve geometry, Interval bounds) { Geometry = geometry; Bounds = bounds; }

        public static CurveSegment Create(Point start, Point end) => new CurveSegment(Line.CreateThroughPoints(start, end), Interval.Create(0, (end - start).Magnitude));
        public static CurveSegment Create(Curve curve, Interval bounds) => new CurveSegment(curve, bounds);
        public static CurveSegment Create(Curve curve)
        {
            if (curve is Circle)
                return new CurveSegment(curve, Interval.Create(0, 2 * Math.PI));
            if (curve is NurbsCurve n)
                return new CurveSegment(curve, Interval.Create(0, n.Length));
            return new CurveSegment(curve, Interval.Create(-1, 1));
        }
        public static CurveSegment Create(Circle circle, Interval bounds) => new CurveSegment(circle, bounds);
        /// <summary>A segment of the curve between the bounds, running backwards when reversed.</summary>
        public static CurveSegment Create(Curve curve, Interval bounds, bool reversed) =>
            reversed ? new CurveSegment(curve, bounds).CreateReversedCopy() : new CurveSegment(curve, bounds);

        /// <summary>The arc about <paramref name="center"/> from start to end, counterclockwise about the normal.</summary>
        public static CurveSegment CreateArc(Point center, Point start, Point end, Direction normal)
        {
            Direction x = (start - center).Direction;
            var circle = Circle.Create(Frame.Create(center, x, Direction.Cross(normal, x)), (start - center).Magnitude);
            double t = circle.ParamOf(end);
            if (t < 1e-9)
                t = 2 * Math.PI;
            return new CurveSegment(circle, Interval.Create(0, t));
        }

        public Curve Geometry { get; }
        GeometryBase IShape.Geometry => Geometry;
        public T GetGeometry<T>() where T : GeometryBase => Geometry as T;
        public Interval Bounds { get; }
        /// <summary>
        /// IsReversed is always false in this stub, and a reversed copy gets new geometry that runs
        /// the other way. In SpaceClaim, a reversed segment can keep its curve and report true
        /// here.
        /// </summary>
        public bool IsReversed => false;
        public Point StartPoint => Geometry.Evaluate(Bounds.Start).Point;
        public Point EndPoint => Geometry.Evaluate(Bounds.End).Point;
        public double Length => Geometry is Circle c ? c.Radius * Math.Abs(Bounds.Span) : Math.Abs(Bounds.Span);
        public bool ContainsParam(double t) => Bounds.Contains(t);
        public CurveEvaluation ProjectPoint(Point p)
        {
            var e = Geometry.ProjectPoint(p);
            double t = e.Param;
            if (Geometry is Circle && !Bounds.Contains(t) && Bounds.Contains(t + 2 * Math.PI))
                t += 2 * Math.PI;
            t = Math.Max(Bounds.Start, Math.Min(Bounds.End, t));
            return Geometry.Evaluate(t);
        }

        /// <summary>Points spread along the segment (ends included).</summary>
        public IList<Point> Sample(int n)
        {
            if (Geometry is Line)
                n = 1;
            return Enumerable.Range(0, n + 1).Select(i => Geometry.Evaluate(Bounds.GetParameter((double)i / n)).Point).ToList();
        }

        /// <summary>
        /// Only lines and circles are offset exactly here. Any other curve becomes a curve through
        /// 17 sampled, shifted points, so the result only approximates the offset, unlike
        /// SpaceClaim, whose offset follows the curve.
        /// </summary>
        public List<ITrimmedCurve> Offset(Plane plane, double distance)
        {
            Direction n = plane.Frame.DirZ;
            if (Geometry is Line line)
            {
                Vector side = Vector.Cross(line.Direction, n).Direction.UnitVector * distance;
                return new List<ITrimmedCurve> { Create(StartPoint + side, EndPoint + side) };
            }
            if (Geometry is Circle c)
            {
                bool ccw = Vector.Dot(c.Frame.DirZ, n) > 0;
                double r = c.Radius + (ccw ? distance : -distance);
                if (r <= Accuracy.LinearResolution)
                    return new List<ITrimmedCurve>();
                return new List<ITrimmedCurve> { new CurveSegment(Circle.Create(c.Frame, r), Bounds) };
            }
            var pts = Sample(16);
            var moved = new List<Point>();
            for (int i = 0; i < pts.Count; i++)
            {
                Vector t = pts[Math.Min(i + 1, pts.Count - 1)] - pts[Math.Max(i - 1, 0)];
                moved.Add(pts[i] + Vector.Cross(t, n).Direction.UnitVector * distance);
            }
            var nc = new NurbsCurve(moved);
            return new List<ITrimmedCurve> { new CurveSegment(nc, Interval.Create(0, nc.Length)) };
        }

        ITrimmedCurve ITrimmedCurve.CreateReversedCopy() => CreateReversedCopy();

        public CurveSegment CreateReversedCopy()
        {
            if (Geometry is Line)
                return Create(EndPoint, StartPoint);
            if (Geometry is Circle c)
            {
                var f = c.Frame;
                var rc = Circle.Create(Frame.Create(f.Origin, f.DirX, -f.DirY), c.Radius);
                return new CurveSegment(rc, Interval.Create(2 * Math.PI - Bounds.End, 2 * Math.PI - Bounds.Start));
            }
            var pts = Sample(32).Reverse();
            var nc = new NurbsCurve(pts);
            return new CurveSegment(nc, Interval.Create(0, nc.Length));
        }

        public CurveSegment CreateTransformedCopy(Matrix m)
        {
            if (Geometry is Line)
                return Create(m * StartPoint, m * EndPoint);
            return new CurveSegment(Geometry.CreateTransformedCopy(m), Bounds);
        }

        /// <summary>Points where this segment meets another (lines and circles in one plane).</summary>
        public ICollection<Point> IntersectCurve(ITrimmedCurve other)
        {
            // Curves.IntersectUnbounded yields points only for pairs of lines and circles, so any
            // other pair of curves gives an empty collection in this stub. SpaceClaim intersects
            // curves of other kinds too.
            var result = new List<Point>();
            foreach (Point p in Curves.IntersectUnbounded(Geometry, other.Geometry))
            {
                double t = ParamAt(this, p), u = ParamAt(other, p);
                if (ContainsParam(t) && other.ContainsParam(u))
                    result.Add(p);
            }
            return result;
        }

        internal static double ParamAt(ITrimmedCurve c, Point p)
        {
            double t = c.Geometry.ProjectPoint(p).Param;
            if (c.Geometry is Circle && !c.Bounds.Contains(t) && c.Bounds.Contains(t + 2 * Math.PI))
                t += 2 * Math.PI;
            return t;
        }

        /// <summary>The piece of this curve, between its intersections with the boundary curves, that holds the parameter.</summary>
        public SelectFragmentResult SelectFragment(double param, ICollection<ITrimmedCurve> boundary)
        {
            var cuts = new List<double> { Bounds.Start, Bounds.End };
            foreach (ITrimmedCurve other in boundary)
            {
                if (ReferenceEquals(other, this))
                    continue;
                foreach (Point p in Curves.IntersectUnbounded(Geometry, other.Geometry))
                {
                    if (!other.ContainsParam(ParamAt(other, p)))
                        continue;
                    double t = ParamAt(this, p);
                    if (Bounds.Contains(t))
                        cuts.Add(t);
                }
            }
            cuts.Sort();
            bool closed = Geometry is Circle && Math.Abs(Bounds.Span - 2 * Math.PI) < 1e-9;
            var inner = cuts.Where(t => t > Bounds.Start + 1e-9 && t < Bounds.End - 1e-9).Distinct().ToList();
            // on a full circle a cut at the seam (a tangent point at parameter 0) counts like any other
            if (closed && cuts.Count(t => t <= Bounds.Start + 1e-9 || t >= Bounds.End - 1e-9) > 2)
                inner.Insert(0, Bounds.Start);
            if (closed && inner.Count >= 1)
            {
                // a full circle: the fragments run between consecutive cut points around it
                var sorted = inner.ToList();
                for (int i = 0; i < sorted.Count; i++)
                {
                    double a = sorted[i], b = i + 1 < sorted.Count ? sorted[i + 1] : sorted[0] + 2 * Math.PI;
                    double p = param;
                    while (p < a)
                        p += 2 * Math.PI;
                    if (p <= b)
                        return new SelectFragmentResult(new CurveSegment(Geometry, Interval.Create(a, b)));
                }
            }
            var all = new List<double> { Bounds.Start };
            all.AddRange(inner);
            all.Add(Bounds.End);
            for (int i = 0; i + 1 < all.Count; i++)
                if (param >= all[i] - 1e-12 && param <= all[i + 1] + 1e-12)
                    return new SelectFragmentResult(new CurveSegment(Geometry, Interval.Create(all[i], all[i + 1])));
            return new SelectFragmentResult(this);
        }

        /// <summary>
        /// The closest points are searched from 33 sampled points of this segment only, so the
        /// separation can be larger than the true one, unlike SpaceClaim, which finds the exact
        /// closest points.
        /// </summary>
        public Separation GetClosestSeparation(ITrimmedGeometry other) => Curves.ClosestSeparation(Sample(32), other);
        /// <summary>
        /// The box only holds 33 sampled points and ignores includeSheets, so it can miss parts of
        /// an arc between samples. In SpaceClaim, the box contains the whole curve.
        /// </summary>
        public Box GetBoundingBox(Matrix trans, bool includeSheets = false) => Box.Create(Sample(32).Select(p => trans * p));
        public override string ToString() => $"{Geometry.GetType().Name} {StartPoint} -> {EndPoint}";
    }

    /// <summary>A closed region of a plane bounded by one or more loops of trimmed curves.</summary>
    public class Profile
    {
        public Profile(Plane plane, IEnumerable<ITrimmedCurve> boundary)
        {
            Plane = plane;
            Boundary = boundary.ToList();
        }
        public Plane Plane { get; }
        public ICollection<ITrimmedCurve> Boundary { get; }
        public Profile CreateTransformedCopy(Matrix m) => new Profile(m * Plane, Boundary.Select(c => (ITrimmedCurve)Curves.Transform(c, m)));
    }

    public class RectangleProfile : Profile
    {
        public RectangleProfile(Plane plane, double width, double length) : this(plane, width, length, PointUV.Origin, 0) { }
        public RectangleProfile(Plane plane, double width, double length, PointUV center) : this(plane, width, length, center, 0) { }
        /// <summary>A rectangle centred at a point of the plane's parameter space, turned by the angle.</summary>
        public RectangleProfile(Plane plane, double width, double length, PointUV center, double angle)
            : base(plane, Rect(plane, width, length, center, angle)) { }

        static IEnumerable<ITrimmedCurve> Rect(Plane plane, double w, double l, PointUV center, double angle)
        {
            Frame f = plane.Frame;
            Point c = plane.Evaluate(center).Point;
            Vector x = f.DirX.UnitVector * Math.Cos(angle) + f.DirY.UnitVector * Math.Sin(angle);
            Vector y = Vector.Cross(f.DirZ, x);
            var p = new[] { c - x * (w / 2) - y * (l / 2), c + x * (w / 2) - y * (l / 2), c + x * (w / 2) + y * (l / 2), c - x * (w / 2) + y * (l / 2) };
            return Enumerable.Range(0, 4).Select(i => (ITrimmedCurve)CurveSegment.Create(p[i], p[(i + 1) % 4]));
        }
    }

    public class CircleProfile : Profile
    {
        public CircleProfile(Plane plane, double radius) : this(plane, radius, PointUV.Origin, 0) { }
        public CircleProfile(Plane plane, double radius, PointUV center) : this(plane, radius, center, 0) { }
        /// <summary>A circle centred at a point of the plane's parameter space.</summary>
        public CircleProfile(Plane plane, double radius, PointUV center, double angle)
            : base(plane, new ITrimmedCurve[]
            {
                CurveSegment.Create(Circle.Create(Frame.Create(plane.Evaluate(center).Point, plane.Frame.DirX, plane.Frame.DirY), radius))
            }) { }
    }

    /// <summary>Curve helpers of the stand-in.</summary>
    public static class Curves
    {
        public static ITrimmedCurve Transform(ITrimmedCurve c, Matrix m) =>
            c is CurveSegment s ? s.CreateTransformedCopy(m) : CurveSegment.Create(c.Geometry.CreateTransformedCopy(m), c.Bounds);

        internal static IList<Point> Sample(ITrimmedCurve c, int n) =>
            c is CurveSegment s ? s.Sample(n) : new[] { c.StartPoint, c.EndPoint };

        internal static Separation ClosestSeparation(IList<Point> mine, ITrimmedGeometry other)
        {
            Separation best = null;
            foreach (Point p in mine)
            {
                Point q = other is ITrimmedCurve oc ? oc.ProjectPoint(p).Point
                    : other is ITrimmedSurface os ? os.ProjectPoint(p).Point : p;
                if (best == null || (p - q).Magnitude < best.Distance)
                    best = new Separation(p, q);
            }
            return best ?? new Separation(Point.Origin, Point.Origin);
        }

        internal static IEnumerable<Point> IntersectUnbounded(Curve a, Curve b)
        {
            if (a is Line la && b is Line lb)
            {
                Point? p = Geom.Intersect(la, lb);
                if (p != null && (la.ProjectPoint(p.Value).Point - p.Value).Magnitude < 1e-7)
                    yield return p.Value;
                yield break;
            }
            if (a is Circle && b is Line)
            {
                foreach (var p in IntersectUnbounded(b, a))
                    yield return p;
                yield break;
            }
            if (a is Line l && b is Circle c)
            {
                Vector d = l.Origin - c.Frame.Origin;
                double bq = Vector.Dot(l.Direction, d), cq = d.MagnitudeSquared - c.Radius * c.Radius;
                double disc = bq * bq - cq;
                if (disc < -1e-12)
                    yield break;
                double s = Math.Sqrt(Math.Max(0, disc));
                yield return l.Evaluate(-bq - s).Point;
                if (s > 1e-12)
                    yield return l.Evaluate(-bq + s).Point;
                yield break;
            }
            if (a is Circle c1 && b is Circle c2)
            {
                Vector d = c2.Frame.Origin - c1.Frame.Origin;
                double dist = d.Magnitude;
                if (dist < 1e-12 || dist > c1.Radius + c2.Radius + 1e-9 || dist < Math.Abs(c1.Radius - c2.Radius) - 1e-9)
                    yield break;
                double x = (dist * dist + c1.Radius * c1.Radius - c2.Radius * c2.Radius) / (2 * dist);
                double h = Math.Sqrt(Math.Max(0, c1.Radius * c1.Radius - x * x));
                Vector perp = Vector.Cross(c1.Frame.DirZ, d).Direction.UnitVector;
                Point m = c1.Frame.Origin + d.Direction.UnitVector * x;
                yield return m + perp * h;
                if (h > 1e-12)
                    yield return m - perp * h;
            }
        }
    }
}
