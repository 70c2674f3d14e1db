// Stand-in for the CAD host's geometry API (SpaceClaim.Api.V22.Geometry), written from the
// add-in's call sites. The math is real: points, vectors, directions, matrices, frames, planes,
// lines, circles, cylinders, curve segments and arcs, boxes and intervals compute their results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpaceClaim.Api.V22.Geometry
{
    /// <summary>
    /// Imitates the host's geometry types with working vector, matrix, frame, line, circle, plane
    /// and cylinder math. Torus, cone, sphere and spline surfaces are held here only as sample
    /// points with normals, and ellipses and other curves only as polylines, so any result on them
    /// is an approximation; the host models them as exact surfaces and curves.
    /// </summary>
    public static class Accuracy
    {
        public const double LinearResolution = 1e-8;
        public const double AngularResolution = 1e-6;

        public static int CompareLengths(double a, double b) => Math.Abs(a - b) <= LinearResolution ? 0 : a.CompareTo(b);
        public static bool LengthIsPositive(double a) => a > LinearResolution;
        public static bool Equals(double a, double b) => Math.Abs(a - b) <= LinearResolution;
    }

    public struct Vector
    {
        readonly double x, y, z;
        Vector(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public static Vector Create(double x, double y, double z) => new Vector(x, y, z);
        public static readonly Vector Zero = new Vector(0, 0, 0);
        public double X => x;
        public double Y => y;
        public double Z => z;
        public double this[int i] => i == 0 ? x : i == 1 ? y : z;
        public double Magnitude => Math.Sqrt(x * x + y * y + z * z);
        public double MagnitudeSquared => x * x + y * y + z * z;
        public Direction Direction => Direction.Create(x, y, z);
        public static double Dot(Vector a, Vector b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector Cross(Vector a, Vector b) => new Vector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector operator +(Vector a, Vector b) => new Vector(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector operator -(Vector a, Vector b) => new Vector(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector operator -(Vector a) => new Vector(-a.x, -a.y, -a.z);
        public static Vector operator *(Vector a, double s) => new Vector(a.x * s, a.y * s, a.z * s);
        public static Vector operator *(double s, Vector a) => a * s;
        public static Vector operator /(Vector a, double s) => new Vector(a.x / s, a.y / s, a.z / s);
        public static bool operator ==(Vector a, Vector b) => (a - b).Magnitude <= Accuracy.LinearResolution;
        public static bool operator !=(Vector a, Vector b) => !(a == b);
        public override bool Equals(object o) => o is Vector v && v == this;
        public override int GetHashCode() => 0;
        public override string ToString() => $"({x:0.######}, {y:0.######}, {z:0.######})";
    }

    /// <summary>A point where a surface meets a curve.</summary>
    public class IntPoint<TA, TB>
    {
        internal IntPoint(Point point) { Point = point; }
        public Point Point { get; }
    }

    public struct Direction
    {
        readonly Vector v;
        Direction(Vector v) { this.v = v; }
        public static Direction Create(double x, double y, double z)
        {
            double m = Math.Sqrt(x * x + y * y + z * z);
            return m < 1e-15 ? new Direction(Vector.Zero) : new Direction(Vector.Create(x / m, y / m, z / m));
        }
        public static Direction Create(Vector v) => Create(v.X, v.Y, v.Z);
        public static Direction DirX => new Direction(Vector.Create(1, 0, 0));
        public static Direction DirY => new Direction(Vector.Create(0, 1, 0));
        public static Direction DirZ => new Direction(Vector.Create(0, 0, 1));
        public static Direction Zero => new Direction(Vector.Zero);
        public Vector UnitVector => v;
        public double X => v.X;
        public double Y => v.Y;
        public double Z => v.Z;
        public bool IsZero => v.Magnitude < 0.5;
        public Direction ArbitraryPerpendicular
        {
            get
            {
                Vector a = Math.Abs(v.X) < 0.9 ? Vector.Create(1, 0, 0) : Vector.Create(0, 1, 0);
                return Create(Vector.Cross(v, a));
            }
        }
        public static Direction Cross(Direction a, Direction b) => Create(Vector.Cross(a.v, b.v));
        public static double Dot(Direction a, Direction b) => Vector.Dot(a.v, b.v);
        public bool IsParallel(Direction d) => Vector.Cross(v, d.v).Magnitude < Accuracy.AngularResolution;
        public bool IsPerpendicular(Direction d) => Math.Abs(Vector.Dot(v, d.v)) < Accuracy.AngularResolution;
        public static Direction operator -(Direction d) => new Direction(-d.v);
        public static Vector operator *(Direction d, double s) => d.v * s;
        public static Vector operator *(double s, Direction d) => d.v * s;
        public static bool operator ==(Direction a, Direction b) => (a.v - b.v).Magnitude < Accuracy.AngularResolution;
        public static bool operator !=(Direction a, Direction b) => !(a == b);
        public static implicit operator Vector(Direction d) => d.v;
        public override bool Equals(object o) => o is Direction d && d == this;
        public override int GetHashCode() => 0;
        public override string ToString() => v.ToString();
    }

    public struct Point
    {
        readonly Vector v;
        Point(Vector v) { this.v = v; }
        public static Point Create(double x, double y, double z) => new Point(Vector.Create(x, y, z));
        public static Point Origin => new Point(Vector.Zero);
        public Vector Vector => v;
        public double X => v.X;
        public double Y => v.Y;
        public double Z => v.Z;
        public double this[int i] => v[i];
        public static Vector operator -(Point a, Point b) => a.v - b.v;
        public static Point operator +(Point a, Vector b) => new Point(a.v + b);
        public static Point operator -(Point a, Vector b) => new Point(a.v - b);
        public static bool operator ==(Point a, Point b) => (a.v - b.v).Magnitude <= Accuracy.LinearResolution;
        public static bool operator !=(Point a, Point b) => !(a == b);
        public override bool Equals(object o) => o is Point p && p == this;
        public override int GetHashCode() => 0;
        public override string ToString() => v.ToString();
    }

    public struct PointUV
    {
        public PointUV(double u, double v) { U = u; V = v; }
        public static PointUV Create(double u, double v) => new PointUV(u, v);
        public static PointUV Origin => new PointUV(0, 0);
        public double U { get; }
        public double V { get; }
        public override string ToString() => $"({U:0.######}, {V:0.######})";
    }

    public struct Interval
    {
        Interval(double s, double e) { Start = s; End = e; }
        public static Interval Create(double s, double e) => new Interval(s, e);
        public double Start { get; }
        public double End { get; }
        public double Span => End - Start;
        public double GetParameter(double fraction) => Start + fraction * (End - Start);
        public bool Contains(double t) => t >= Start - Accuracy.LinearResolution && t <= End + Accuracy.LinearResolution;
        public override string ToString() => $"[{Start:0.######}, {End:0.######}]";
    }

    public struct BoxUV
    {
        BoxUV(Interval u, Interval v) { RangeU = u; RangeV = v; }
        public static BoxUV Create(Interval u, Interval v) => new BoxUV(u, v);
        public Interval RangeU { get; }
        public Interval RangeV { get; }
        public PointUV Center => PointUV.Create((RangeU.Start + RangeU.End) / 2, (RangeV.Start + RangeV.End) / 2);
    }

    public struct Box
    {
        readonly Point min, max;
        Box(Point min, Point max) { this.min = min; this.max = max; }
        public static Box Create(Point a, Point b) => new Box(
            Point.Create(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)),
            Point.Create(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)));
        public static Box Create(IEnumerable<Point> points)
        {
            var list = points.ToList();
            if (list.Count == 0)
                return default(Box);
            return new Box(
                Point.Create(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)),
                Point.Create(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z)));
        }
        public Point MinCorner => min;
        public Point MaxCorner => max;
        public Point Center => Point.Create((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);
        public Vector Size => max - min;
        public override string ToString() => $"{min} - {max}";
    }

    /// <summary>An affine map: a 3x3 linear part and a translation.</summary>
    public struct Matrix
    {
        readonly double[] m; // row-major 3x3
        readonly Vector t;
        readonly bool set;

        Matrix(double[] m, Vector t) { this.m = m; this.t = t; set = true; }
        double[] M => set ? m : new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        public static Matrix Identity => new Matrix(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }, Vector.Zero);

        /// <summary>Maps frame-local coordinates into world coordinates.</summary>
        public static Matrix CreateMapping(Frame f) => new Matrix(new[]
        {
            f.DirX.X, f.DirY.X, f.DirZ.X,
            f.DirX.Y, f.DirY.Y, f.DirZ.Y,
            f.DirX.Z, f.DirY.Z, f.DirZ.Z
        }, f.Origin.Vector);

        public static Matrix CreateTranslation(Vector v) => new Matrix(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }, v);

        public static Matrix CreateRotation(Line axis, double angle)
        {
            Vector k = axis.Direction.UnitVector;
            double c = Math.Cos(angle), s = Math.Sin(angle), C = 1 - c;
            double x = k.X, y = k.Y, z = k.Z;
            var r = new[]
            {
                c + x * x * C, x * y * C - z * s, x * z * C + y * s,
                y * x * C + z * s, c + y * y * C, y * z * C - x * s,
                z * x * C - y * s, z * y * C + x * s, c + z * z * C
            };
            var rot = new Matrix(r, Vector.Zero);
            Vector o = axis.Origin.Vector;
            return new Matrix(r, o - rot.Apply(o));
        }


        Vector Apply(Vector v)
        {
            var a = M;
            return Vector.Create(a[0] * v.X + a[1] * v.Y + a[2] * v.Z, a[3] * v.X + a[4] * v.Y + a[5] * v.Z, a[6] * v.X + a[7] * v.Y + a[8] * v.Z);
        }

        public Vector Translation => set ? t : Vector.Zero;
        public bool HasRotation
        {
            get { var a = M; return Math.Abs(a[0] - 1) + Math.Abs(a[4] - 1) + Math.Abs(a[8] - 1) + Math.Abs(a[1]) + Math.Abs(a[2]) + Math.Abs(a[3]) + Math.Abs(a[5]) + Math.Abs(a[6]) + Math.Abs(a[7]) > 1e-9; }
        }
        public bool HasTranslation => Translation.Magnitude > Accuracy.LinearResolution;
        public bool IsIdentity => !HasRotation && !HasTranslation;
        double Determinant { get { var a = M; return a[0] * (a[4] * a[8] - a[5] * a[7]) - a[1] * (a[3] * a[8] - a[5] * a[6]) + a[2] * (a[3] * a[7] - a[4] * a[6]); } }

        public Matrix Inverse
        {
            get
            {
                var a = M;
                double det = Determinant;
                var i = new[]
                {
                    (a[4] * a[8] - a[5] * a[7]) / det, (a[2] * a[7] - a[1] * a[8]) / det, (a[1] * a[5] - a[2] * a[4]) / det,
                    (a[5] * a[6] - a[3] * a[8]) / det, (a[0] * a[8] - a[2] * a[6]) / det, (a[2] * a[3] - a[0] * a[5]) / det,
                    (a[3] * a[7] - a[4] * a[6]) / det, (a[1] * a[6] - a[0] * a[7]) / det, (a[0] * a[4] - a[1] * a[3]) / det
                };
                var inv = new Matrix(i, Vector.Zero);
                return new Matrix(i, -inv.Apply(Translation));
            }
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            var x = a.M; var y = b.M;
            var r = new double[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i * 3 + j] = x[i * 3] * y[j] + x[i * 3 + 1] * y[3 + j] + x[i * 3 + 2] * y[6 + j];
            return new Matrix(r, a.Apply(b.Translation) + a.Translation);
        }
        public static Point operator *(Matrix a, Point p) => Point.Origin + (a.Apply(p.Vector) + a.Translation);
        public static Vector operator *(Matrix a, Vector v) => a.Apply(v);
        public static Direction operator *(Matrix a, Direction d) => Direction.Create(a.Apply(d.UnitVector));
        public static Frame operator *(Matrix a, Frame f) => Frame.Create(a * f.Origin, a * f.DirX, a * f.DirY);
        public static Line operator *(Matrix a, Line l) => Line.Create(a * l.Origin, a * l.Direction);
        public static Plane operator *(Matrix a, Plane p) => Plane.Create(a * p.Frame);
        public static bool operator ==(Matrix a, Matrix b)
        {
            var x = a.M; var y = b.M;
            for (int i = 0; i < 9; i++)
                if (Math.Abs(x[i] - y[i]) > 1e-9)
                    return false;
            return (a.Translation - b.Translation).Magnitude <= Accuracy.LinearResolution;
        }
        public static bool operator !=(Matrix a, Matrix b) => !(a == b);
        public override bool Equals(object o) => o is Matrix m && m == this;
        public override int GetHashCode() => 0;
        public override string ToString() { var a = M; return $"[{string.Join(", ", a.Select(v => v.ToString("0.######")))} | {Translation}]"; }
    }

    public struct Frame
    {
        readonly bool set;
        readonly Point origin;
        readonly Direction dirX, dirY;

        public Frame(Point origin, Direction dirX, Direction dirY)
        {
            this.origin = origin;
            this.dirX = dirX;
            this.dirY = Direction.Create(Vector.Cross(Vector.Cross(dirX, dirY), dirX));
            set = true;
        }

        public static Frame Create(Point origin, Direction dirX, Direction dirY) => new Frame(origin, dirX, dirY);
        /// <summary>A frame whose Z axis is the given direction.</summary>
        public static Frame Create(Point origin, Direction dirZ)
        {
            Direction x = dirZ.ArbitraryPerpendicular;
            return new Frame(origin, x, Direction.Cross(dirZ, x));
        }
        public static Frame World => new Frame(Point.Origin, Direction.DirX, Direction.DirY);

        public Point Origin => set ? origin : Point.Origin;
        public Direction DirX => set ? dirX : Direction.DirX;
        public Direction DirY => set ? dirY : Direction.DirY;
        public Direction DirZ => set ? Direction.Cross(dirX, dirY) : Direction.DirZ;
        public override string ToString() => $"Frame({Origin}, {DirX}, {DirY}, {DirZ})";
    }

    /// <summary>Base of curves and surfaces.</summary>
    public abstract class GeometryBase
    {
        public GeometryBase CreateTransformedCopy(Matrix trans) => TransformCopy(trans);
        internal abstract GeometryBase TransformCopy(Matrix trans);
    }

    public class CurveEvaluation
    {
        internal CurveEvaluation(double param, Point point, Direction tangent) { Param = param; Point = point; Tangent = tangent; }
        public double Param { get; }
        public Point Point { get; }
        public Direction Tangent { get; }
    }

    public class SurfaceEvaluation
    {
        internal SurfaceEvaluation(PointUV param, Point point, Direction normal) { Param = param; Point = point; Normal = normal; }
        public PointUV Param { get; }
        public Point Point { get; }
        public Direction Normal { get; }
    }

    public class Separation
    {
        internal Separation(Point a, Point b) { PointA = a; PointB = b; }
        public Point PointA { get; }
        public Point PointB { get; }
        public double Distance => (PointA - PointB).Magnitude;
    }

    public abstract class Curve : GeometryBase
    {
        public abstract CurveEvaluation Evaluate(double param);
        public abstract CurveEvaluation ProjectPoint(Point point);
        public virtual bool IsClosed => false;
        public new Curve CreateTransformedCopy(Matrix trans) => (Curve)TransformCopy(trans);
    }

    public class Line : Curve
    {
        Line(Point origin, Direction direction) { Origin = origin; Direction = direction; }
        public static Line Create(Point origin, Direction direction) => new Line(origin, direction);
        public static Line CreateThroughPoints(Point a, Point b) => new Line(a, (b - a).Direction);
        public Point Origin { get; }
        public Direction Direction { get; }
        public override CurveEvaluation Evaluate(double t) => new CurveEvaluation(t, Origin + Direction.UnitVector * t, Direction);
        public override CurveEvaluation ProjectPoint(Point p) => Evaluate(Vector.Dot(p - Origin, Direction.UnitVector));
        internal override GeometryBase TransformCopy(Matrix m) => Create(m * Origin, m * Direction);
        public new Line CreateTransformedCopy(Matrix m) => (Line)TransformCopy(m);
        public bool IsCoincident(Line other) => Direction.IsParallel(other.Direction) && (ProjectPoint(other.Origin).Point - other.Origin).Magnitude < 1e-7;
    }

    public class Circle : Curve
    {
        Circle(Frame frame, double radius) { Frame = frame; Radius = radius; }
        public static Circle Create(Frame frame, double radius) => new Circle(frame, radius);
        /// <summary>The circle through three points.</summary>
        public static Circle CreateThroughPoints(Plane plane, Point a, Point b, Point c)
        {
            Vector ab = b - a, ac = c - a;
            Vector n = Vector.Cross(ab, ac);
            Vector center = (Vector.Cross(n, ab) * ac.MagnitudeSquared + Vector.Cross(ac, n) * ab.MagnitudeSquared) / (2 * n.MagnitudeSquared);
            Point o = a + center;
            Direction z = plane != null && Vector.Dot(n, plane.Frame.DirZ) < 0 ? -n.Direction : n.Direction;
            return new Circle(Frame.Create(o, (a - o).Direction, Direction.Cross(z, (a - o).Direction)), center.Magnitude);
        }
        /// <summary>A circle tangent to three lines of the plane: of the solutions, the one whose
        /// points of contact lie nearest the points the parameters name.</summary>
        public static Circle CreateTangentToThree(Plane plane, CurveParam c1, CurveParam c2, CurveParam c3)
        {
            var lines = new[] { c1.Curve as Line, c2.Curve as Line, c3.Curve as Line };
            if (lines.Any(l => l == null))
                return null;
            Frame f = plane.Frame;
            var hints = new[] { c1, c2, c3 }.Select(c => plane.ParamOf(c.Curve.Evaluate(c.Param).Point)).ToArray();
            var n = lines.Select(l => { var d = plane.ParamOf(f.Origin + l.Direction.UnitVector); return new[] { -d.V, d.U }; }).ToArray();
            var h = lines.Select((l, i) => { var o = plane.ParamOf(l.Origin); return n[i][0] * o.U + n[i][1] * o.V; }).ToArray();
            Circle best = null;
            double bestScore = double.MaxValue;
            for (int signs = 0; signs < 8; signs++)
            {
                var s = Enumerable.Range(0, 3).Select(i => (signs >> i & 1) == 0 ? 1.0 : -1.0).ToArray();
                // n_i . c - s_i r = h_i
                double[,] m = { { n[0][0], n[0][1], -s[0] }, { n[1][0], n[1][1], -s[1] }, { n[2][0], n[2][1], -s[2] } };
                double det = Det3(m);
                if (Math.Abs(det) < 1e-14)
                    continue;
                double[] sol = new double[3];
                for (int k = 0; k < 3; k++)
                {
                    var mk = (double[,])m.Clone();
                    for (int i = 0; i < 3; i++)
                        mk[i, k] = h[i];
                    sol[k] = Det3(mk) / det;
                }
                if (sol[2] <= Accuracy.LinearResolution)
                    continue;
                double score = 0;
                for (int i = 0; i < 3; i++)
                {
                    double fu = sol[0] - n[i][0] * s[i] * sol[2], fv = sol[1] - n[i][1] * s[i] * sol[2];
                    score += Math.Sqrt((fu - hints[i].U) * (fu - hints[i].U) + (fv - hints[i].V) * (fv - hints[i].V));
                }
                if (score < bestScore)
                {
                    bestScore = score;
                    best = new Circle(Frame.Create(plane.Evaluate(PointUV.Create(sol[0], sol[1])).Point, f.DirX, f.DirY), sol[2]);
                }
            }
            return best;
        }

        static double Det3(double[,] m) =>
            m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0]) + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);

        public Frame Frame { get; }
        public double Radius { get; }
        public Line Axis => Line.Create(Frame.Origin, Frame.DirZ);
        public override bool IsClosed => true;
        public override CurveEvaluation Evaluate(double t)
        {
            Point p = Frame.Origin + (Frame.DirX.UnitVector * Math.Cos(t) + Frame.DirY.UnitVector * Math.Sin(t)) * Radius;
            Direction tan = Direction.Create(Frame.DirX.UnitVector * -Math.Sin(t) + Frame.DirY.UnitVector * Math.Cos(t));
            return new CurveEvaluation(t, p, tan);
        }
        public double ParamOf(Point p)
        {
            Vector d = p - Frame.Origin;
            double t = Math.Atan2(Vector.Dot(d, Frame.DirY), Vector.Dot(d, Frame.DirX));
            return t < 0 ? t + 2 * Math.PI : t;
        }
        public override CurveEvaluation ProjectPoint(Point p) => Evaluate(ParamOf(p));
        internal override GeometryBase TransformCopy(Matrix m) => new Circle(m * Frame, Radius);
        public new Circle CreateTransformedCopy(Matrix m) => (Circle)TransformCopy(m);
    }

    /// <summary>A curve known by sample points (used where the host would give a spline).</summary>
    public class NurbsCurve : Curve
    {
        internal readonly Point[] Points;
        internal NurbsCurve(IEnumerable<Point> points) { Points = points.ToArray(); }
        double[] Lengths()
        {
            var l = new double[Points.Length];
            for (int i = 1; i < Points.Length; i++)
                l[i] = l[i - 1] + (Points[i] - Points[i - 1]).Magnitude;
            return l;
        }
        public double Length => Lengths().Last();
        /// <summary>
        /// The parameter here is arc length along the stored polyline, and the point is
        /// interpolated linearly between two samples; a real NURBS curve or ellipse evaluates its
        /// exact shape in its own parameterisation.
        /// </summary>
        public override CurveEvaluation Evaluate(double t)
        {
            var l = Lengths();
            int i = 1;
            while (i < Points.Length - 1 && l[i] < t)
                i++;
            double span = l[i] - l[i - 1];
            double f = span > 0 ? (t - l[i - 1]) / span : 0;
            Vector d = Points[i] - Points[i - 1];
            return new CurveEvaluation(t, Points[i - 1] + d * f, d.Direction);
        }
        /// <summary>
        /// Gives the closest point on the polyline's straight segments, not the foot of the
        /// perpendicular on the true curve the host would compute.
        /// </summary>
        public override CurveEvaluation ProjectPoint(Point p)
        {
            var l = Lengths();
            double best = double.MaxValue, bestT = 0;
            for (int i = 1; i < Points.Length; i++)
            {
                Vector d = Points[i] - Points[i - 1];
                double f = d.MagnitudeSquared > 0 ? Math.Max(0, Math.Min(1, Vector.Dot(p - Points[i - 1], d) / d.MagnitudeSquared)) : 0;
                double dist = (Points[i - 1] + d * f - p).Magnitude;
                if (dist < best)
                {
                    best = dist;
                    bestT = l[i - 1] + f * d.Magnitude;
                }
            }
            return Evaluate(bestT);
        }
        internal override GeometryBase TransformCopy(Matrix m) => new NurbsCurve(Points.Select(p => m * p));
    }

    public class Ellipse : NurbsCurve
    {
        internal Ellipse(IEnumerable<Point> points) : base(points) { }
    }

    public abstract class Surface : GeometryBase
    {
        public abstract SurfaceEvaluation Evaluate(PointUV param);
        public abstract SurfaceEvaluation ProjectPoint(Point point);
        public new Surface CreateTransformedCopy(Matrix trans) => (Surface)TransformCopy(trans);

        /// <summary>Intersection curves with another surface: planes with planes give lines.</summary>
        public SurfaceIntersection IntersectSurface(Surface other)
        {
            // Only plane–plane pairs and plane–cylinder pairs whose axis is parallel or
            // perpendicular to the plane normal give curves in this stub. Every other pair,
            // including a plane cutting a cylinder at a slant, returns an empty collection; the
            // host intersects general surfaces and gives an ellipse for a slanted cut.
            var curves = new List<Curve>();
            if (this is Plane a && other is Plane b)
            {
                Line l = Geom.Intersect(a, b);
                if (l != null)
                    curves.Add(l);
            }
            else if (this is Plane p && other is Cylinder c || other is Plane && this is Cylinder)
            {
                Plane pl = this as Plane ?? (Plane)other;
                Cylinder cy = this as Cylinder ?? (Cylinder)other;
                if (pl.Frame.DirZ.IsParallel(cy.Axis.Direction))
                {
                    Point o = Geom.Intersect(pl, cy.Axis) ?? cy.Axis.Origin;
                    Direction x = pl.Frame.DirZ.ArbitraryPerpendicular;
                    curves.Add(Circle.Create(Frame.Create(o, x, Direction.Cross(pl.Frame.DirZ, x)), cy.Radius));
                }
                else if (pl.Frame.DirZ.IsPerpendicular(cy.Axis.Direction))
                {
                    double d = Vector.Dot(cy.Axis.Origin - pl.Frame.Origin, pl.Frame.DirZ);
                    if (Math.Abs(d) <= cy.Radius)
                    {
                        Direction side = Direction.Cross(cy.Axis.Direction, pl.Frame.DirZ);
                        double h = Math.Sqrt(cy.Radius * cy.Radius - d * d);
                        Point foot = cy.Axis.Origin - pl.Frame.DirZ.UnitVector * d;
                        curves.Add(Line.Create(foot + side.UnitVector * h, cy.Axis.Direction));
                        if (h > Accuracy.LinearResolution)
                            curves.Add(Line.Create(foot - side.UnitVector * h, cy.Axis.Direction));
                    }
                }
            }
            return new SurfaceIntersection(curves);
        }
    }

    public class SurfaceIntersection
    {
        internal SurfaceIntersection(ICollection<Curve> curves) { Curves = curves.Select(c => (ITrimmedCurve)CurveSegment.Create(c)).ToList(); }
        /// <summary>The intersection curves (lines bounded to a metre each side of their origin).</summary>
        public ICollection<ITrimmedCurve> Curves { get; }
    }

    public class Plane : Surface
    {
        Plane(Frame frame) { Frame = frame; }
        public static Plane Create(Frame frame) => new Plane(frame);
        public static readonly Plane PlaneXY = new Plane(Frame.World);
        public Frame Frame { get; }
        public Plane Geometry => this;
        public override SurfaceEvaluation Evaluate(PointUV uv) =>
            new SurfaceEvaluation(uv, Frame.Origin + Frame.DirX.UnitVector * uv.U + Frame.DirY.UnitVector * uv.V, Frame.DirZ);
        public PointUV ParamOf(Point p) => PointUV.Create(Vector.Dot(p - Frame.Origin, Frame.DirX), Vector.Dot(p - Frame.Origin, Frame.DirY));
        public override SurfaceEvaluation ProjectPoint(Point p) => Evaluate(ParamOf(p));
        public double SignedDistance(Point p) => Vector.Dot(p - Frame.Origin, Frame.DirZ);
        internal override GeometryBase TransformCopy(Matrix m) => new Plane(m * Frame);
        public new Plane CreateTransformedCopy(Matrix m) => (Plane)TransformCopy(m);
        public bool TryIntersectLine(Line line, out Point point)
        {
            Point? p = Geom.Intersect(this, line);
            point = p ?? Point.Origin;
            return p != null;
        }
    }

    public class Cylinder : Surface
    {
        Cylinder(Frame frame, double radius) { Frame = frame; Radius = radius; }
        public static Cylinder Create(Frame frame, double radius) => new Cylinder(frame, radius);
        public Frame Frame { get; }
        public double Radius { get; }
        public Line Axis => Line.Create(Frame.Origin, Frame.DirZ);
        public override SurfaceEvaluation Evaluate(PointUV uv)
        {
            Vector r = Frame.DirX.UnitVector * Math.Cos(uv.U) + Frame.DirY.UnitVector * Math.Sin(uv.U);
            return new SurfaceEvaluation(uv, Frame.Origin + r * Radius + Frame.DirZ.UnitVector * uv.V, r.Direction);
        }
        public PointUV ParamOf(Point p)
        {
            Vector d = p - Frame.Origin;
            return PointUV.Create(Math.Atan2(Vector.Dot(d, Frame.DirY), Vector.Dot(d, Frame.DirX)), Vector.Dot(d, Frame.DirZ));
        }
        public override SurfaceEvaluation ProjectPoint(Point p) => Evaluate(ParamOf(p));
        internal override GeometryBase TransformCopy(Matrix m) => new Cylinder(m * Frame, Radius);
    }

    /// <summary>A surface known only by sample points (the host would give a spline or a torus).</summary>
    public class ProceduralSurface : Surface
    {
        internal readonly Point[] Points;
        internal readonly Direction[] Normals;
        internal ProceduralSurface(IEnumerable<Point> points, IEnumerable<Direction> normals) { Points = points.ToArray(); Normals = normals.ToArray(); }
        /// <summary>
        /// Rounds U to the nearest sample index, clamped to the array, and ignores V, returning
        /// that stored point and normal; a real torus, cone, sphere or spline surface is evaluated
        /// exactly at (U, V).
        /// </summary>
        public override SurfaceEvaluation Evaluate(PointUV uv)
        {
            int i = Math.Max(0, Math.Min(Points.Length - 1, (int)Math.Round(uv.U)));
            return new SurfaceEvaluation(uv, Points[i], Normals[i]);
        }
        /// <summary>
        /// Returns the stored sample nearest the point, with the parameter (index, 0), rather than
        /// the point's projection onto the surface as the host gives it.
        /// </summary>
        public override SurfaceEvaluation ProjectPoint(Point p)
        {
            int best = 0;
            for (int i = 1; i < Points.Length; i++)
                if ((Points[i] - p).Magnitude < (Points[best] - p).Magnitude)
                    best = i;
            return new SurfaceEvaluation(PointUV.Create(best, 0), Points[best], Normals[best]);
        }
        internal override GeometryBase TransformCopy(Matrix m) => new ProceduralSurface(Points.Select(p => m * p), Normals.Select(n => m * n));
    }

    public class Torus : ProceduralSurface
    {
        internal Torus(IEnumerable<Point> points, IEnumerable<Direction> normals) : base(points, normals) { }
    }

    public class Cone : ProceduralSurface
    {
        internal Cone(IEnumerable<Point> points, IEnumerable<Direction> normals) : base(points, normals) { }
    }

    public class Sphere : ProceduralSurface
    {
        internal Sphere(IEnumerable<Point> points, IEnumerable<Direction> normals) : base(points, normals) { }
    }

    public class NurbsSurface : ProceduralSurface
    {
        internal NurbsSurface(IEnumerable<Point> points, IEnumerable<Direction> normals) : base(points, normals) { }
    }

    public class ProceduralCurve : NurbsCurve
    {
        internal ProceduralCurve(IEnumerable<Point> points) : base(points) { }
    }

    /// <summary>Shared geometric helpers of the stand-in.</summary>
    internal static class Geom
    {
        public static Point? Intersect(Plane plane, Line line)
        {
            double den = Vector.Dot(line.Direction, plane.Frame.DirZ);
            if (Math.Abs(den) < 1e-12)
                return null;
            double t = Vector.Dot(plane.Frame.Origin - line.Origin, plane.Frame.DirZ) / den;
            return line.Origin + line.Direction.UnitVector * t;
        }

        public static Line Intersect(Plane a, Plane b)
        {
            Vector n1 = a.Frame.DirZ, n2 = b.Frame.DirZ;
            Vector d = Vector.Cross(n1, n2);
            if (d.Magnitude < 1e-9)
                return null;
            double h1 = Vector.Dot(n1, a.Frame.Origin.Vector), h2 = Vector.Dot(n2, b.Frame.Origin.Vector);
            double n12 = Vector.Dot(n1, n2);
            double det = 1 - n12 * n12;
            double c1 = (h1 - h2 * n12) / det, c2 = (h2 - h1 * n12) / det;
            return Line.Create(Point.Origin + n1 * c1 + n2 * c2, d.Direction);
        }

        /// <summary>The point where two coplanar lines meet (the midpoint of their closest points).</summary>
        public static Point? Intersect(Line a, Line b)
        {
            Vector w = a.Origin - b.Origin;
            double d = Vector.Dot(a.Direction, b.Direction);
            double den = 1 - d * d;
            if (Math.Abs(den) < 1e-12)
                return null;
            double e = Vector.Dot(a.Direction, w), f = Vector.Dot(b.Direction, w);
            double s = (d * f - e) / den, t = (f - d * e) / den;
            Point pa = a.Origin + a.Direction.UnitVector * s, pb = b.Origin + b.Direction.UnitVector * t;
            return Point.Origin + (pa.Vector + pb.Vector) / 2;
        }
    }
}
