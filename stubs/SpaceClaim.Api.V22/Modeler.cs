// Stand-in for the CAD host's modeler (SpaceClaim.Api.V22.Modeler), written from the add-in's
// call sites. It is not a CAD kernel: a solid body here is one or more pieces, each a chain of
// prisms. A prism is a planar section (loops of line and arc segments) carried along a straight
// axis between two cap planes, which may be tilted. Sweeping a closed profile along lines gives
// such a chain; an arc of the path is approximated by chords (one prism per 11.25 degrees) whose
// joints lie on bisecting planes. Faces are real: a plane per line segment of the section, a
// cylinder per arc, two planar end faces whose edges are the section's loops. Volume, areas,
// bounding boxes and mass properties are integrated from the section. Offsetting or tapering an end
// face moves that cap (or carries it up to a plane) or tilts it to a draft angle from the neutral
// plane's normal; splitting by a plane that crosses the axis cuts a prism in two.
// Booleans, rounds and anything else that needs a kernel are plain: the target keeps its shape and
// the call is recorded in Body.Calls; a union adds the other body's pieces, except those that
// coincide with one of the target's (so the union of a body with its exact copy is one piece).
// A sweep joins the path's curves end to end, on both sides of the profile when it lies inside
// the path; the chords of an arc carry the section the profile has across the path's tangent; a
// profile without curves is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Modeler
{
    /// <summary>A segment of a section, in the prism's local XY coordinates.</summary>
    internal class Seg
    {
        public double X0, Y0, X1, Y1;             // ends
        public bool IsArc;
        public double Cx, Cy, R, A0, Sweep;       // arc: centre, radius, start angle, signed sweep
        public bool IsPoly;
        public List<double[]> Poly;               // sampled curve (its ends are X0,Y0 and X1,Y1)

        public Seg Clone()
        {
            var s = (Seg)MemberwiseClone();
            if (Poly != null)
                s.Poly = Poly.Select(p => (double[])p.Clone()).ToList();
            return s;
        }

        public Seg Reversed()
        {
            var s = Clone();
            s.X0 = X1; s.Y0 = Y1; s.X1 = X0; s.Y1 = Y0;
            if (IsArc)
            {
                s.A0 = A0 + Sweep;
                s.Sweep = -Sweep;
            }
            if (IsPoly)
                s.Poly.Reverse();
            return s;
        }

        /// <summary>Point at fraction f of the segment.</summary>
        public double[] At(double f)
        {
            if (IsArc)
            {
                double a = A0 + Sweep * f;
                return new[] { Cx + R * Math.Cos(a), Cy + R * Math.Sin(a) };
            }
            if (IsPoly)
            {
                double pos = f * (Poly.Count - 1);
                int i = Math.Min((int)pos, Poly.Count - 2);
                double g = pos - i;
                return new[] { Poly[i][0] + (Poly[i + 1][0] - Poly[i][0]) * g, Poly[i][1] + (Poly[i + 1][1] - Poly[i][1]) * g };
            }
            return new[] { X0 + (X1 - X0) * f, Y0 + (Y1 - Y0) * f };
        }

        public int Samples => IsArc ? Math.Max(2, (int)Math.Ceiling(Math.Abs(Sweep) / (Math.PI / 16))) : IsPoly ? Poly.Count - 1 : 1;
        public IEnumerable<double[]> Points() => Enumerable.Range(0, Samples + 1).Select(i => At((double)i / Samples));
    }

    /// <summary>A straight prism: the section carried along the local Z axis between two cap planes.</summary>
    internal class Prism
    {
        public Frame Frame;                  // section in local XY, axis local Z
        public List<List<Seg>> Loops;        // outer loops counterclockwise, holes clockwise
        public Plane Start, End;             // caps in world coordinates, normals outward

        public Prism Clone() => new Prism { Frame = Frame, Loops = Loops.Select(l => l.Select(s => s.Clone()).ToList()).ToList(), Start = Start, End = End };

        public void Transform(Matrix m)
        {
            Frame = m * Frame;
            Start = m * Start;
            End = m * End;
        }

        public Point World(double x, double y, double z) => Frame.Origin + Frame.DirX.UnitVector * x + Frame.DirY.UnitVector * y + Frame.DirZ.UnitVector * z;

        /// <summary>Height along the axis where the cap plane crosses the axis-parallel line at (x, y).</summary>
        public double CapZ(Plane cap, double x, double y)
        {
            Point p = World(x, y, 0);
            double den = Vector.Dot(Frame.DirZ, cap.Frame.DirZ);
            return Vector.Dot(cap.Frame.Origin - p, cap.Frame.DirZ) / den;
        }

        public Point OnCap(Plane cap, double x, double y) => World(x, y, CapZ(cap, x, y));

        /// <summary>Integral of f(x, y) over the section, by Green's theorem with Gauss points on each segment.</summary>
        public double Integrate(Func<double, double, double> f)
        {
            double[] gx = { -0.9061798459386640, -0.5384693101056831, 0, 0.5384693101056831, 0.9061798459386640 };
            double[] gw = { 0.2369268850561891, 0.4786286704993665, 0.5688888888888889, 0.4786286704993665, 0.2369268850561891 };
            double sum = 0;
            foreach (var loop in Loops)
                foreach (var seg in loop)
                {
                    int n = seg.Samples;
                    for (int k = 0; k < n; k++)
                        for (int g = 0; g < 5; g++)
                        {
                            double t = (k + (gx[g] + 1) / 2) / n;
                            double[] p = seg.At(t);
                            double h = 1e-6 / n;
                            double[] a = seg.At(Math.Max(0, t - h)), b = seg.At(Math.Min(1, t + h));
                            double dy = (b[1] - a[1]) / ((Math.Min(1, t + h) - Math.Max(0, t - h)) * n);
                            // G(x, y) = integral of f(s, y) ds from 0 to x
                            double G = 0;
                            for (int q = 0; q < 5; q++)
                            {
                                double s = p[0] * (gx[q] + 1) / 2;
                                G += gw[q] * f(s, p[1]);
                            }
                            G *= p[0] / 2;
                            sum += gw[g] / 2 * G * dy;
                        }
                }
            return sum;
        }

        /// <summary>Adds this prism's volume, first and second moments (world coordinates) to the sums.</summary>
        public void Moments(ref double v, ref Vector m1, double[,] m2)
        {
            Func<double, double, double> zs = (x, y) => CapZ(Start, x, y), ze = (x, y) => CapZ(End, x, y);
            double V = Integrate((x, y) => ze(x, y) - zs(x, y));
            double sx = Integrate((x, y) => x * (ze(x, y) - zs(x, y)));
            double sy = Integrate((x, y) => y * (ze(x, y) - zs(x, y)));
            double sz = Integrate((x, y) => (Math.Pow(ze(x, y), 2) - Math.Pow(zs(x, y), 2)) / 2);
            var l2 = new double[3, 3];
            l2[0, 0] = Integrate((x, y) => x * x * (ze(x, y) - zs(x, y)));
            l2[1, 1] = Integrate((x, y) => y * y * (ze(x, y) - zs(x, y)));
            l2[2, 2] = Integrate((x, y) => (Math.Pow(ze(x, y), 3) - Math.Pow(zs(x, y), 3)) / 3);
            l2[0, 1] = l2[1, 0] = Integrate((x, y) => x * y * (ze(x, y) - zs(x, y)));
            l2[0, 2] = l2[2, 0] = Integrate((x, y) => x * (Math.Pow(ze(x, y), 2) - Math.Pow(zs(x, y), 2)) / 2);
            l2[1, 2] = l2[2, 1] = Integrate((x, y) => y * (Math.Pow(ze(x, y), 2) - Math.Pow(zs(x, y), 2)) / 2);
            var R = new[] { Frame.DirX.UnitVector, Frame.DirY.UnitVector, Frame.DirZ.UnitVector };
            Vector o = Frame.Origin.Vector;
            Vector ml = R[0] * sx + R[1] * sy + R[2] * sz; // R * local first moment
            v += V;
            m1 += o * V + ml;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    double rr = 0;
                    for (int a = 0; a < 3; a++)
                        for (int b = 0; b < 3; b++)
                            rr += R[a][i] * l2[a, b] * R[b][j];
                    m2[i, j] += V * o[i] * o[j] + o[i] * ml[j] + ml[i] * o[j] + rr;
                }
        }

        public double SectionArea => Integrate((x, y) => 1);
    }

    /// <summary>A chain of prisms joined end to end: one connected piece of a body.</summary>
    internal class Piece
    {
        public List<Prism> Prisms = new List<Prism>();
        public Piece Clone() => new Piece { Prisms = Prisms.Select(p => p.Clone()).ToList() };
    }

    internal enum FaceRole { Side, Start, End, Free }

    public class Body : ITrimmedSpace
    {
        internal List<Piece> Pieces = new List<Piece>();
        internal List<Face> FreeFaces = new List<Face>(); // faces of a surface body
        internal bool Planar;                              // a sheet: each piece is its one prism's start face
        List<Face> faces;
        List<Edge> edges;
        List<Vertex> vertices;

        /// <summary>Calls the stand-in does not model (booleans, rounds...), in order.</summary>
        public List<string> Calls { get; } = new List<string>();

        internal Body() { }

        #region Creation

        public static Body SweepProfile(Profile profile, IEnumerable<ITrimmedCurve> path)
        {
            if (profile.Boundary.Count == 0)
                throw new ArgumentException("The profile has no curves: there is no section to sweep.");
            var chain = OrderPath(path.ToList(), profile.Plane.Frame.Origin, out int before);
            var points = new List<Point>();
            foreach (var c in chain)
            {
                var pts = Curves.Sample(c, c.Geometry is Circle circle ? Math.Max(1, (int)Math.Ceiling(Math.Abs(c.Bounds.Span) / (Math.PI / 16))) : 1);
                if (points.Count > 0 && (points.Last() - pts[0]).Magnitude < 1e-7)
                    pts = pts.Skip(1).ToList();
                points.AddRange(pts);
            }
            var dirs = new List<Direction>();
            var cleaned = new List<Point> { points[0] };
            foreach (var p in points.Skip(1))
                if ((p - cleaned.Last()).Magnitude > 1e-9)
                    cleaned.Add(p);
            points = cleaned;
            for (int i = 0; i + 1 < points.Count; i++)
                dirs.Add((points[i + 1] - points[i]).Direction);

            Plane plane = profile.Plane;
            // the profile lies where the curves after it begin (inside the path when some come before it)
            int k = before == 0 ? 0 : points.FindIndex(p => (p - chain[before].StartPoint).Magnitude < 1e-6);
            Direction z0 = dirs[k];
            // the section is the profile seen along the path's own tangent (an arc's first chord turns a little from it)
            Direction t0 = chain[before].Geometry.Evaluate(chain[before].Bounds.Start).Tangent;
            if (Vector.Dot(t0, z0) < 0.9)
                t0 = z0;
            Direction x0 = Direction.Create(plane.Frame.DirX.UnitVector - t0.UnitVector * Vector.Dot(plane.Frame.DirX, t0));
            if (x0.IsZero)
                x0 = t0.ArbitraryPerpendicular;
            var frame = Frame.Create(points[k], x0, Direction.Cross(t0, x0));
            var loops = BuildLoops(profile.Boundary, frame);
            Vector chord = Vector.Cross(t0, z0);
            if (chord.Magnitude > 1e-12)
                frame = Matrix.CreateRotation(Line.Create(points[k], chord.Direction), Math.Atan2(chord.Magnitude, Vector.Dot(t0, z0))) * frame;
            var startCap = Plane.Create(Frame.Create(plane.Frame.Origin, Vector.Dot(plane.Frame.DirZ, z0) < 0 ? plane.Frame.DirZ : -plane.Frame.DirZ));
            for (int i = k; i > 0; i--)
            {
                // carry the section back over each joint to the path's start, where the cap is square
                Vector axis = Vector.Cross(dirs[i - 1], dirs[i]);
                Matrix back = axis.Magnitude < 1e-12 ? Matrix.Identity
                    : Matrix.CreateRotation(Line.Create(points[i], axis.Direction), -Math.Atan2(axis.Magnitude, Vector.Dot(dirs[i - 1], dirs[i])));
                frame = Matrix.CreateTranslation(points[i - 1] - points[i]) * (back * frame);
            }
            if (k > 0)
                startCap = Plane.Create(Frame.Create(points[0], -dirs[0]));
            var piece = new Piece();
            Frame f = frame;
            Plane start = startCap;
            for (int i = 0; i < dirs.Count; i++)
            {
                if (i > 0)
                {
                    // carry the frame over the joint by the rotation that takes one direction to the next
                    Vector axis = Vector.Cross(dirs[i - 1], dirs[i]);
                    Matrix rot = axis.Magnitude < 1e-12 ? Matrix.Identity
                        : Matrix.CreateRotation(Line.Create(points[i], axis.Direction), Math.Atan2(axis.Magnitude, Vector.Dot(dirs[i - 1], dirs[i])));
                    Frame moved = Matrix.CreateTranslation(points[i] - f.Origin) * f;
                    f = rot * moved;
                }
                Plane end;
                if (i + 1 < dirs.Count)
                {
                    Direction bis = Direction.Create(dirs[i].UnitVector + dirs[i + 1].UnitVector);
                    end = Plane.Create(Frame.Create(points[i + 1], bis));
                }
                else if (dirs.Count == 1)
                    end = Plane.Create(Frame.Create(plane.Frame.Origin + (points[1] - points[0]), -startCap.Frame.DirZ));
                else
                    end = Plane.Create(Frame.Create(points[i + 1], dirs[i]));
                piece.Prisms.Add(new Prism { Frame = f, Loops = loops.Select(l => l.Select(s => s.Clone()).ToList()).ToList(), Start = start, End = end });
                start = Plane.Create(Frame.Create(end.Frame.Origin, -end.Frame.DirZ));
            }
            var body = new Body();
            body.Pieces.Add(piece);
            return body;
        }

        public static Body SweepProfile(Profile profile, ITrimmedCurve path) => SweepProfile(profile, new[] { path });

        public static Body ExtrudeProfile(Profile profile, double height)
        {
            Plane p = profile.Plane;
            Direction dir = height >= 0 ? p.Frame.DirZ : -p.Frame.DirZ;
            var frame = height >= 0 ? p.Frame : Frame.Create(p.Frame.Origin, p.Frame.DirX, -p.Frame.DirY);
            var prism = new Prism
            {
                Frame = frame,
                Loops = BuildLoops(profile.Boundary, frame),
                Start = Plane.Create(Frame.Create(p.Frame.Origin, -dir)),
                End = Plane.Create(Frame.Create(p.Frame.Origin + dir.UnitVector * Math.Abs(height), dir))
            };
            var body = new Body();
            body.Pieces.Add(new Piece { Prisms = { prism } });
            return body;
        }

        public static Body ExtrudeProfile(Profile profile, Vector height) =>
            Vector.Dot(height, profile.Plane.Frame.DirZ) >= 0 ? ExtrudeProfile(profile, height.Magnitude) : ExtrudeProfile(profile, -height.Magnitude);

        /// <summary>A sheet body: the region of the plane within the curves' loops (outer and inner).</summary>
        internal static Body CreatePlanarBody(Plane plane, IEnumerable<ITrimmedCurve> boundary)
        {
            var prism = new Prism { Frame = plane.Frame, Loops = BuildLoops(boundary, plane.Frame), Start = Plane.Create(Frame.Create(plane.Frame.Origin, -plane.Frame.DirZ)), End = plane };
            var body = new Body { Planar = true };
            body.Pieces.Add(new Piece { Prisms = { prism } });
            return body;
        }

        /// <summary>A surface body made of copies of the given faces.</summary>
        public static Body CreateSurfaceBody(IEnumerable<Face> faces)
        {
            var body = new Body();
            foreach (Face f in faces)
                body.FreeFaces.Add(Face.Free(body, f));
            return body;
        }

        public Body CopyFaces(IEnumerable<Face> faces) => CreateSurfaceBody(faces);

        /// <summary>A surface body: the surface within the parameter box.</summary>
        public static Body CreateSurfaceBody(Surface surface, BoxUV box)
        {
            var body = new Body();
            var pts = new List<Point>();
            for (int i = 0; i <= 8; i++)
                pts.Add(surface.Evaluate(PointUV.Create(box.RangeU.GetParameter(i / 8.0), box.RangeV.Start)).Point);
            for (int i = 8; i >= 0; i--)
                pts.Add(surface.Evaluate(PointUV.Create(box.RangeU.GetParameter(i / 8.0), box.RangeV.End)).Point);
            body.FreeFaces.Add(Face.Free(body, surface, pts));
            return body;
        }

        /// <summary>The curves joined end to end, from the one nearest the profile on; <paramref name="before"/> curves
        /// that lead up to the profile's end of it come first.</summary>
        static List<ITrimmedCurve> OrderPath(List<ITrimmedCurve> curves, Point near, out int before)
        {
            var left = curves.ToList();
            var chain = new List<ITrimmedCurve>();
            // start with the curve whose free end lies nearest the profile
            ITrimmedCurve first = left.OrderBy(c => Math.Min((c.StartPoint - near).Magnitude, (c.EndPoint - near).Magnitude)).First();
            if ((first.EndPoint - near).Magnitude < (first.StartPoint - near).Magnitude && (first.StartPoint - first.EndPoint).Magnitude > 1e-9)
                first = first.CreateReversedCopy();
            chain.Add(first);
            left.Remove(left.First(c => c == first || (c.StartPoint == first.EndPoint && c.EndPoint == first.StartPoint) || c.StartPoint == first.StartPoint && c.EndPoint == first.EndPoint));
            while (left.Count > 0)
            {
                Point end = chain.Last().EndPoint;
                var next = left.FirstOrDefault(c => (c.StartPoint - end).Magnitude < 1e-6 || (c.EndPoint - end).Magnitude < 1e-6);
                if (next == null)
                    break;
                left.Remove(next);
                chain.Add((next.StartPoint - end).Magnitude < 1e-6 ? next : next.CreateReversedCopy());
            }
            for (before = 0; left.Count > 0; before++)
            {
                Point start = chain[0].StartPoint;
                var previous = left.FirstOrDefault(c => (c.StartPoint - start).Magnitude < 1e-6 || (c.EndPoint - start).Magnitude < 1e-6);
                if (previous == null)
                    break;
                left.Remove(previous);
                chain.Insert(0, (previous.EndPoint - start).Magnitude < 1e-6 ? previous : previous.CreateReversedCopy());
            }
            return chain;
        }

        /// <summary>Projects the profile's curves onto the frame's XY plane and joins them into oriented loops.</summary>
        internal static List<List<Seg>> BuildLoops(IEnumerable<ITrimmedCurve> boundary, Frame frame)
        {
            Matrix toLocal = Matrix.CreateMapping(frame).Inverse;
            var segs = new List<Seg>();
            foreach (ITrimmedCurve c in boundary)
            {
                Point a = toLocal * c.StartPoint, b = toLocal * c.EndPoint;
                var s = new Seg { X0 = a.X, Y0 = a.Y, X1 = b.X, Y1 = b.Y };
                if (c.Geometry is Circle circle && (toLocal * circle.Frame.DirZ).IsParallel(Direction.DirZ))
                {
                    Point o = toLocal * circle.Frame.Origin;
                    Vector ax = toLocal * circle.Frame.DirX.UnitVector;
                    double zSign = (toLocal * circle.Frame.DirZ).Z > 0 ? 1 : -1;
                    s.IsArc = true;
                    s.Cx = o.X; s.Cy = o.Y; s.R = circle.Radius;
                    s.A0 = Math.Atan2(ax.Y, ax.X) + zSign * c.Bounds.Start;
                    s.Sweep = zSign * c.Bounds.Span;
                }
                else if (!(c.Geometry is Line))
                {
                    s.IsPoly = true;
                    s.Poly = Curves.Sample(c, 24).Select(p => { var q = toLocal * p; return new[] { q.X, q.Y }; }).ToList();
                }
                segs.Add(s);
            }
            var loops = new List<List<Seg>>();
            double tol = 1e-6;
            while (segs.Count > 0)
            {
                var loop = new List<Seg> { segs[0] };
                segs.RemoveAt(0);
                bool grew = true;
                while (grew && Dist(loop.Last().X1, loop.Last().Y1, loop[0].X0, loop[0].Y0) > tol)
                {
                    grew = false;
                    var last = loop.Last();
                    for (int i = 0; i < segs.Count; i++)
                    {
                        if (Dist(segs[i].X0, segs[i].Y0, last.X1, last.Y1) < tol)
                            loop.Add(segs[i]);
                        else if (Dist(segs[i].X1, segs[i].Y1, last.X1, last.Y1) < tol)
                            loop.Add(segs[i].Reversed());
                        else
                            continue;
                        segs.RemoveAt(i);
                        grew = true;
                        break;
                    }
                }
                loops.Add(loop);
            }
            // orient: loops nested an even number of times run counterclockwise, the others clockwise
            foreach (var loop in loops.ToList())
            {
                var pt = loop[0].At(0.5);
                int depth = loops.Count(o => o != loop && Contains(o, pt[0], pt[1]));
                bool ccw = SignedArea(loop) > 0;
                if (ccw != (depth % 2 == 0))
                {
                    int i = loops.IndexOf(loop);
                    var rev = loop.Select(s => s.Reversed()).Reverse().ToList();
                    loops[i] = rev;
                }
            }
            return loops;
        }

        static double Dist(double x0, double y0, double x1, double y1) => Math.Sqrt((x0 - x1) * (x0 - x1) + (y0 - y1) * (y0 - y1));

        internal static double SignedArea(List<Seg> loop)
        {
            var pts = loop.SelectMany(s => s.Points().Take(s.Samples)).ToList();
            double a = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                var p = pts[i]; var q = pts[(i + 1) % pts.Count];
                a += p[0] * q[1] - q[0] * p[1];
            }
            return a / 2;
        }

        internal static bool Contains(List<Seg> loop, double x, double y)
        {
            var pts = loop.SelectMany(s => s.Points().Take(s.Samples)).ToList();
            bool inside = false;
            for (int i = 0, j = pts.Count - 1; i < pts.Count; j = i++)
                if ((pts[i][1] > y) != (pts[j][1] > y) && x < (pts[j][0] - pts[i][0]) * (y - pts[i][1]) / (pts[j][1] - pts[i][1]) + pts[i][0])
                    inside = !inside;
            return inside;
        }

        #endregion

        #region Topology

        /// <summary>Counts the changes of the body, so that copies of it know when they are out of date.</summary>
        internal int Version;

        void Invalidate()
        {
            Version++;
            if (faces == null)
                return;
            foreach (Face f in faces)
                f.Invalidate();
            edges = null;
            vertices = null;
        }

        internal void EnsureTopology()
        {
            if (faces != null && edges != null)
                return;
            var oldFaces = faces ?? new List<Face>();
            faces = new List<Face>();
            edges = new List<Edge>();
            vertices = new List<Vertex>();
            for (int pi = 0; pi < Pieces.Count; pi++)
            {
                var piece = Pieces[pi];
                if (Planar)
                {
                    Face sheet = Reuse(oldFaces, pi, 0, -1, -1, FaceRole.Start);
                    faces.Add(sheet);
                    foreach (var seg in piece.Prisms[0].Loops.SelectMany(l => l))
                        AddEdge(CapCurve(piece.Prisms[0], piece.Prisms[0].Start, seg), sheet, sheet);
                    continue;
                }
                var sides = new Dictionary<(int, int, int), Face>();
                for (int ci = 0; ci < piece.Prisms.Count; ci++)
                {
                    var prism = piece.Prisms[ci];
                    for (int li = 0; li < prism.Loops.Count; li++)
                        for (int si = 0; si < prism.Loops[li].Count; si++)
                            sides[(ci, li, si)] = Reuse(oldFaces, pi, ci, li, si, FaceRole.Side);
                }
                Face startFace = Reuse(oldFaces, pi, 0, -1, -1, FaceRole.Start);
                Face endFace = Reuse(oldFaces, pi, piece.Prisms.Count - 1, -1, -1, FaceRole.End);
                faces.Add(startFace);
                faces.AddRange(sides.Values);
                faces.Add(endFace);
                for (int ci = 0; ci < piece.Prisms.Count; ci++)
                {
                    var prism = piece.Prisms[ci];
                    for (int li = 0; li < prism.Loops.Count; li++)
                    {
                        var loop = prism.Loops[li];
                        for (int si = 0; si < loop.Count; si++)
                        {
                            var seg = loop[si];
                            Face side = sides[(ci, li, si)], prev = sides[(ci, li, (si + loop.Count - 1) % loop.Count)];
                            // the edge along the axis where this segment meets the previous one (a loop of one closed segment, a full round, has no seam)
                            if (prev != side)
                                AddEdge(CurveSegment.Create(prism.OnCap(prism.Start, seg.X0, seg.Y0), prism.OnCap(prism.End, seg.X0, seg.Y0)), prev, side);
                            if (ci == 0)
                                AddEdge(CapCurve(prism, prism.Start, seg), side, startFace);
                            AddEdge(CapCurve(prism, prism.End, seg), side, ci + 1 < piece.Prisms.Count ? sides[(ci + 1, li, si)] : endFace);
                        }
                    }
                }
            }
            foreach (Face f in FreeFaces)
                faces.Add(f);
            foreach (Edge e in edges)
                e.StartVertex = VertexAt(e.StartPoint);
        }

        Vertex VertexAt(Point p)
        {
            var v = vertices.FirstOrDefault(x => (x.Position - p).Magnitude < 1e-7);
            if (v == null)
                vertices.Add(v = new Vertex(p));
            return v;
        }

        Face Reuse(List<Face> old, int pi, int ci, int li, int si, FaceRole role)
        {
            var f = old.FirstOrDefault(x => x.Role == role && x.PieceIndex == pi && (role != FaceRole.Side || x.PrismIndex == ci && x.LoopIndex == li && x.SegIndex == si));
            if (f == null)
                f = new Face(this) { Role = role, PieceIndex = pi, PrismIndex = ci, LoopIndex = li, SegIndex = si };
            f.PrismIndex = ci;
            f.Invalidate();
            return f;
        }

        void AddEdge(CurveSegment curve, Face a, Face b)
        {
            var e = new Edge(this, curve, a, b);
            edges.Add(e);
            a.EdgeList.Add(e);
            if (b != a)
                b.EdgeList.Add(e);
        }

        internal static CurveSegment CapCurve(Prism prism, Plane cap, Seg seg)
        {
            if (!seg.IsArc && !seg.IsPoly)
                return CurveSegment.Create(prism.OnCap(cap, seg.X0, seg.Y0), prism.OnCap(cap, seg.X1, seg.Y1));
            if (seg.IsArc && Vector.Cross(cap.Frame.DirZ, prism.Frame.DirZ).Magnitude < 1e-9)
            {
                double z = prism.CapZ(cap, seg.Cx, seg.Cy);
                Point c = prism.World(seg.Cx, seg.Cy, z);
                Vector x = prism.Frame.DirX.UnitVector * Math.Cos(seg.A0) + prism.Frame.DirY.UnitVector * Math.Sin(seg.A0);
                Direction n = seg.Sweep >= 0 ? prism.Frame.DirZ : -prism.Frame.DirZ;
                var circle = Circle.Create(Frame.Create(c, x.Direction, Direction.Cross(n, x.Direction)), seg.R);
                return CurveSegment.Create(circle, Interval.Create(0, Math.Abs(seg.Sweep)));
            }
            var pts = seg.Points().Select(p => prism.OnCap(cap, p[0], p[1])).ToList();
            var nc = new Ellipse(pts);
            return CurveSegment.Create(nc, Interval.Create(0, nc.Length));
        }

        public ICollection<Face> Faces { get { EnsureTopology(); return faces.ToList(); } }
        public ICollection<Edge> Edges { get { EnsureTopology(); return edges.ToList(); } }
        public ICollection<Vertex> Vertices { get { EnsureTopology(); return vertices.ToList(); } }

        #endregion

        #region Measures

        public double Volume
        {
            get
            {
                double v = 0;
                Vector m1 = Vector.Zero;
                var m2 = new double[3, 3];
                foreach (var p in Pieces.SelectMany(x => x.Prisms))
                    p.Moments(ref v, ref m1, m2);
                return Math.Abs(v);
            }
        }

        public MassProperties MassProperties
        {
            get
            {
                double v = 0;
                Vector m1 = Vector.Zero;
                var m2 = new double[3, 3];
                foreach (var p in Pieces.SelectMany(x => x.Prisms))
                    p.Moments(ref v, ref m1, m2);
                return new MassProperties(v, m1, m2, Faces.Sum(f => f.Area));
            }
        }

        /// <summary>
        /// IsClosed here is true for any body that has at least one piece, including a sheet made
        /// by CreatePlanarBody. SpaceClaim reports whether the body is a closed solid.
        /// </summary>
        public bool IsClosed => Pieces.Count > 0;
        /// <summary>
        /// IsManifold is fixed at true in this stub, whatever the body's shape. SpaceClaim reports
        /// whether the body is actually manifold.
        /// </summary>
        public bool IsManifold => true;
        public bool IsDeleted { get; internal set; }
        public int PieceCount => Pieces.Count + (FreeFaces.Count > 0 ? 1 : 0);

        /// <summary>
        /// includeSheets is ignored in this stub. The box is built from eight sample points per
        /// edge and from the free faces' boundary points, so it can fall short of the true extent
        /// of curved edges. SpaceClaim returns the box of the body's geometry.
        /// </summary>
        public Box GetBoundingBox(Matrix trans, bool includeSheets = false)
        {
            var pts = Edges.SelectMany(e => e.Segment.Sample(8)).Concat(FreeFaces.SelectMany(f => f.BoundaryPoints())).Select(p => trans * p).ToList();
            return Box.Create(pts);
        }


        /// <summary>
        /// This stub decides the collision from the two bodies' axis-aligned bounding boxes only.
        /// Two boxes that overlap give Intersecting, Contains or IsContained even when the solids
        /// inside them do not meet. SpaceClaim tests the bodies' actual shapes.
        /// </summary>
        public Collision GetCollision(Body other)
        {
            Box a = GetBoundingBox(Matrix.Identity), b = other.GetBoundingBox(Matrix.Identity);
            bool In(Box x, Box y) => x.MinCorner.X >= y.MinCorner.X - 1e-9 && x.MinCorner.Y >= y.MinCorner.Y - 1e-9 && x.MinCorner.Z >= y.MinCorner.Z - 1e-9
                && x.MaxCorner.X <= y.MaxCorner.X + 1e-9 && x.MaxCorner.Y <= y.MaxCorner.Y + 1e-9 && x.MaxCorner.Z <= y.MaxCorner.Z + 1e-9;
            double gap = 0;
            for (int i = 0; i < 3; i++)
                gap = Math.Max(gap, Math.Max(a.MinCorner[i] - b.MaxCorner[i], b.MinCorner[i] - a.MaxCorner[i]));
            if (gap > 1e-9)
                return Collision.Separated;
            if (Math.Abs(gap) <= 1e-9)
                return Collision.Touching;
            if (In(b, a))
                return Collision.Contains;
            if (In(a, b))
                return Collision.IsContained;
            return Collision.Intersecting;
        }

        Geometry.GeometryBase IShape.Geometry => null;
        public T GetGeometry<T>() where T : Geometry.GeometryBase => null;
        /// <summary>
        /// The separation here is measured only from the body's vertices, so a nearer point inside
        /// a face or along an edge is missed. SpaceClaim measures from the whole body.
        /// </summary>
        public Separation GetClosestSeparation(ITrimmedGeometry other) => Curves.ClosestSeparation(Vertices.Select(v => v.Position).ToList(), other);

        #endregion

        #region Changes

        public Body Copy()
        {
            var b = new Body { Pieces = Pieces.Select(p => p.Clone()).ToList(), Planar = Planar };
            foreach (Face f in FreeFaces)
                b.FreeFaces.Add(Face.Free(b, f));
            return b;
        }

        public void Transform(Matrix m)
        {
            foreach (var p in Pieces.SelectMany(x => x.Prisms))
                p.Transform(m);
            foreach (Face f in FreeFaces)
                f.TransformFree(m);
            Invalidate();
        }

        /// <summary>Moves each face along its outward normal: end faces move their cap, planar side faces move their segment, round faces change radius.</summary>
        public void OffsetFaces(IEnumerable<Face> offsetFaces, double distance)
        {
            // Free faces of a surface body are not moved by this stub; the call is only recorded.
            // In SpaceClaim OffsetFaces offsets those faces too.
            foreach (Face f in offsetFaces.ToList())
            {
                if (f.Body != this)
                    continue;
                if (f.Role == FaceRole.Start || f.Role == FaceRole.End)
                {
                    var prism = f.Prism;
                    Plane cap = f.Role == FaceRole.Start ? prism.Start : prism.End;
                    var moved = Plane.Create(Frame.Create(cap.Frame.Origin + cap.Frame.DirZ.UnitVector * distance, cap.Frame.DirX, cap.Frame.DirY));
                    f.SetCap(moved);
                }
                else if (f.Role == FaceRole.Side)
                    foreach (var prism in Pieces[f.PieceIndex].Prisms)
                        OffsetSide(prism.Loops[f.LoopIndex], f.SegIndex, distance);
                else
                    Calls.Add("OffsetFaces(free face)");
            }
            Invalidate();
        }

        static void OffsetSide(List<Seg> loop, int si, double d)
        {
            var s = loop[si];
            if (s.IsArc)
            {
                double r = s.R + (s.Sweep >= 0 ? d : -d);
                double k = r / s.R;
                s.R = r;
                s.X0 = s.Cx + (s.X0 - s.Cx) * k; s.Y0 = s.Cy + (s.Y0 - s.Cy) * k;
                s.X1 = s.Cx + (s.X1 - s.Cx) * k; s.Y1 = s.Cy + (s.Y1 - s.Cy) * k;
                return;
            }
            double dx = s.X1 - s.X0, dy = s.Y1 - s.Y0, len = Math.Sqrt(dx * dx + dy * dy);
            double nx = dy / len * d, ny = -dx / len * d; // right of travel is outward
            s.X0 += nx; s.Y0 += ny; s.X1 += nx; s.Y1 += ny;
            Seg prev = loop[(si + loop.Count - 1) % loop.Count], next = loop[(si + 1) % loop.Count];
            if (prev != s)
            {
                prev.X1 = s.X0; prev.Y1 = s.Y0;
            }
            if (next != s)
            {
                next.X0 = s.X1; next.Y0 = s.Y1;
            }
        }

        /// <summary>Tilts each end face about the line where it meets the neutral plane until its draft from the
        /// plane's normal is the angle (0: square to the plane, whatever its tilt before). A negative angle takes
        /// material off on the side away from that line.</summary>
        public void TaperFaces(IEnumerable<Face> taperFaces, Plane neutralPlane, double angle)
        {
            foreach (Face f in taperFaces.ToList())
            {
                // Side faces are not drafted by this stub. A face of another body, or any face
                // that is not an end face, only adds an entry to Calls. In SpaceClaim TaperFaces
                // drafts such faces as well.
                if (f.Body != this || (f.Role != FaceRole.Start && f.Role != FaceRole.End))
                {
                    Calls.Add("TaperFaces(side face)");
                    continue;
                }
                var prism = f.Prism;
                Plane cap = f.Role == FaceRole.Start ? prism.Start : prism.End;
                Line hinge = Geom.Intersect(cap, neutralPlane);
                if (hinge == null)
                {
                    Calls.Add("TaperFaces(parallel neutral plane)");
                    continue;
                }
                // the neutral plane's normal (the pull direction), pointing away from the body
                Vector pull = neutralPlane.Frame.DirZ.UnitVector;
                Point inside = prism.World(0, 0, prism.CapZ(cap, 0, 0));
                if (Vector.Dot(inside - hinge.Origin, pull) > 0)
                    pull = -pull;
                // the face's draft from the pull direction becomes the angle
                Vector square = (cap.Frame.DirZ.UnitVector - pull * Vector.Dot(cap.Frame.DirZ, pull)).Direction.UnitVector;
                Vector n = square * Math.Cos(angle) + pull * Math.Sin(angle);
                if (Math.Abs(Vector.Dot(n, prism.Frame.DirZ)) < 1e-9)
                {
                    Calls.Add("TaperFaces(end face along the axis)");
                    continue;
                }
                var tilted = Plane.Create(Frame.Create(hinge.Origin, n.Direction));
                f.SetCap(tilted);
            }
            Invalidate();
        }

        /// <summary>Carries an end face along its normal up to a plane: its cap becomes that plane (the script command ExtrudeFaces.UpTo).</summary>
        internal void ExtrudeUpTo(Face face, Plane upTo)
        {
            if (face.Body != this || (face.Role != FaceRole.Start && face.Role != FaceRole.End))
            {
                Calls.Add("ExtrudeUpTo(side face)");
                return;
            }
            var prism = face.Prism;
            Plane cap = face.Role == FaceRole.Start ? prism.Start : prism.End;
            var moved = Plane.Create(Frame.Create(upTo.Frame.Origin, Vector.Dot(upTo.Frame.DirZ, cap.Frame.DirZ) >= 0 ? upTo.Frame.DirZ : -upTo.Frame.DirZ));
            face.SetCap(moved);
            Invalidate();
        }

        /// <summary>Cuts each prism that the plane crosses (away from its caps) in two.</summary>
        public void Split(Plane plane, Face face)
        {
            var result = new List<Piece>();
            foreach (var piece in Pieces)
            {
                var current = new Piece();
                foreach (var prism in piece.Prisms)
                {
                    var pts = prism.Loops.SelectMany(l => l.SelectMany(s => s.Points())).ToList();
                    var below = new List<double>();
                    var side = pts.SelectMany(p => new[] { prism.OnCap(prism.Start, p[0], p[1]), prism.OnCap(prism.End, p[0], p[1]) }).Select(plane.SignedDistance).ToList();
                    bool crosses = side.Any(d => d > 1e-9) && side.Any(d => d < -1e-9) && !plane.Frame.DirZ.IsPerpendicular(prism.Frame.DirZ);
                    if (!crosses)
                    {
                        current.Prisms.Add(prism);
                        continue;
                    }
                    Direction toEnd = Vector.Dot(plane.Frame.DirZ, prism.Frame.DirZ) > 0 ? plane.Frame.DirZ : -plane.Frame.DirZ;
                    var a = prism.Clone();
                    a.End = Plane.Create(Frame.Create(plane.Frame.Origin, toEnd));
                    var b = prism.Clone();
                    b.Start = Plane.Create(Frame.Create(plane.Frame.Origin, -toEnd));
                    current.Prisms.Add(a);
                    result.Add(current);
                    current = new Piece { Prisms = { b } };
                }
                result.Add(current);
            }
            Pieces = result;
            Version++;
            faces = null;
            edges = null;
        }

        public ICollection<Body> SeparatePieces()
        {
            var list = Pieces.Select(p => { var b = new Body(); b.Pieces.Add(p.Clone()); return b; }).ToList();
            if (FreeFaces.Count > 0)
                list.Add(CreateSurfaceBody(FreeFaces));
            return list;
        }

        /// <summary>
        /// This stub splits only into the stored pieces and free faces, exactly as SeparatePieces
        /// does. SpaceClaim separates a body where it is non-manifold.
        /// </summary>
        public ICollection<Body> SeparateNonManifold() => SeparatePieces();

        public void Unite(IEnumerable<Body> others)
        {
            foreach (Body o in others)
                Pieces.AddRange(o.Pieces.Where(p => !Pieces.Any(q => SamePiece(p, q))).Select(p => p.Clone()));
            // Unite here always leaves a "Unite" entry in Calls, even when every piece of the
            // other bodies was added.
            Calls.Add("Unite");
            Version++;
            faces = null;
            edges = null;
        }

        /// <summary>Whether two pieces fill the same space (same volume, same corners): the union of the two is either.</summary>
        static bool SamePiece(Piece a, Piece b)
        {
            Body x = new Body { Pieces = { a } }, y = new Body { Pieces = { b } };
            var corners = y.Vertices;
            return Math.Abs(x.Volume - y.Volume) <= 1e-6 * x.Volume && x.Vertices.Count == corners.Count
                && x.Vertices.All(v => corners.Any(w => (v.Position - w.Position).Magnitude < 1e-6));
        }

        public void Unite(Body other) => Unite(new[] { other });
        /// <summary>
        /// The merge argument is ignored, and a fuse here behaves exactly like Unite above. It only
        /// appends non-coincident pieces rather than fusing geometry as SpaceClaim does.
        /// </summary>
        public void Fuse(IEnumerable<Body> others, bool merge = false) => Unite(others);
        public void Fuse(Body other, bool merge = false) => Unite(new[] { other });
        /// <summary>
        /// Subtract, Intersect and RoundEdges leave the body's shape unchanged in this stub and
        /// only append their name to Calls. In SpaceClaim they change the target body's shape.
        /// </summary>
        public void Subtract(IEnumerable<Body> tools) => Calls.Add("Subtract");
        public void Subtract(Body tool) => Calls.Add("Subtract");
        public void Intersect(IEnumerable<Body> tools) => Calls.Add("Intersect");
        public void RoundEdges(IEnumerable<KeyValuePair<Edge, EdgeRound>> rounds) => Calls.Add("RoundEdges");

        #endregion
    }

    public abstract class EdgeRound { }

    public class FixedRadiusRound : EdgeRound
    {
        public FixedRadiusRound(double radius) { Radius = radius; }
        public double Radius { get; }
    }

    public class Vertex
    {
        internal Vertex(Point p) { Position = p; }
        public Point Position { get; }
    }

    public class Edge : ITrimmedCurve
    {
        internal readonly CurveSegment Segment;
        readonly List<Face> faces;

        internal Edge(Body body, CurveSegment segment, Face a, Face b)
        {
            Body = body;
            Segment = segment;
            faces = a == b ? new List<Face> { a } : new List<Face> { a, b };   // a sheet's edges have one face
        }

        public Body Body { get; }
        public ICollection<Face> Faces => faces.ToList();
        public Curve Geometry => Segment.Geometry;
        Geometry.GeometryBase IShape.Geometry => Segment.Geometry;
        public T GetGeometry<T>() where T : Geometry.GeometryBase => Segment.Geometry as T;
        public Interval Bounds => Segment.Bounds;
        public Point StartPoint => Segment.StartPoint;
        public Point EndPoint => Segment.EndPoint;
        public Vertex StartVertex { get; internal set; }
        public double Length => Segment.Length;
        /// <summary>
        /// An edge here always reports that it is not reversed. SpaceClaim reports whether the edge
        /// runs against its curve's direction.
        /// </summary>
        public bool IsReversed => false;
        public List<ITrimmedCurve> Offset(Plane plane, double distance) => Segment.Offset(plane, distance);
        public SelectFragmentResult SelectFragment(double param, ICollection<ITrimmedCurve> boundary) => Segment.SelectFragment(param, boundary);
        public ITrimmedCurve CreateReversedCopy() => Segment.CreateReversedCopy();
        public CurveEvaluation ProjectPoint(Point point) => Segment.ProjectPoint(point);
        public bool ContainsParam(double param) => Segment.ContainsParam(param);
        public ICollection<Point> IntersectCurve(ITrimmedCurve other) => Segment.IntersectCurve(other);
        public Separation GetClosestSeparation(ITrimmedGeometry other) => Segment.GetClosestSeparation(other);
        /// <summary>
        /// includeSheets is ignored by this stub.
        /// </summary>
        public Box GetBoundingBox(Matrix trans, bool includeSheets = false) => Segment.GetBoundingBox(trans);
    }

    public class Face : ITrimmedSurface
    {
        internal FaceRole Role;
        internal int PieceIndex, PrismIndex, LoopIndex, SegIndex;
        internal readonly List<Edge> EdgeList = new List<Edge>();
        Surface surface;
        bool reversed;
        List<List<Point>> loops; // boundary, world coordinates

        internal Face(Body body) { Body = body; }

        internal static Face Free(Body body, Face source)
        {
            source.Compute();
            return new Face(body) { Role = FaceRole.Free, surface = source.surface, reversed = source.reversed, loops = source.loops.Select(l => l.ToList()).ToList() };
        }

        internal static Face Free(Body body, Surface surface, List<Point> loop) =>
            new Face(body) { Role = FaceRole.Free, surface = surface, loops = new List<List<Point>> { loop } };

        /// <summary>Where a line meets the face (planar faces).</summary>
        public ICollection<IntPoint<SurfaceEvaluation, CurveEvaluation>> IntersectCurve(ITrimmedCurve curve)
        {
            var result = new List<IntPoint<SurfaceEvaluation, CurveEvaluation>>();
            if (Geometry is Plane plane && curve.Geometry is Line line && plane.TryIntersectLine(line, out Point p) && ContainsInPlane(p))
                result.Add(new IntPoint<SurfaceEvaluation, CurveEvaluation>(p));
            return result;
        }

        internal void TransformFree(Matrix m)
        {
            surface = surface.CreateTransformedCopy(m);
            loops = loops.Select(l => l.Select(p => m * p).ToList()).ToList();
        }

        internal void Invalidate()
        {
            if (Role != FaceRole.Free)
                surface = null;
            EdgeList.Clear();
        }

        internal Prism Prism => Body.Pieces[PieceIndex].Prisms[PrismIndex];

        /// <summary>Makes the plane the cap of this end face.</summary>
        internal void SetCap(Plane plane)
        {
            if (Role == FaceRole.Start)
                Prism.Start = plane;
            else
                Prism.End = plane;
        }

        void Compute()
        {
            if (surface != null)
                return;
            var prism = Prism;
            if (Role == FaceRole.Start || Role == FaceRole.End)
            {
                Plane cap = Role == FaceRole.Start ? prism.Start : prism.End;
                Direction x = Direction.Create(prism.Frame.DirX.UnitVector - cap.Frame.DirZ.UnitVector * Vector.Dot(prism.Frame.DirX, cap.Frame.DirZ));
                if (x.IsZero)
                    x = cap.Frame.DirZ.ArbitraryPerpendicular;
                surface = Plane.Create(Frame.Create(cap.Frame.Origin, x, Direction.Cross(cap.Frame.DirZ, x)));
                reversed = false;
                loops = prism.Loops.Select(l => l.SelectMany(s => s.Points().Take(s.Samples)).Select(p => prism.OnCap(cap, p[0], p[1])).ToList()).ToList();
                return;
            }
            var seg = prism.Loops[LoopIndex][SegIndex];
            var pts = seg.Points().ToList();
            var bottom = pts.Select(p => prism.OnCap(prism.Start, p[0], p[1])).ToList();
            var top = pts.Select(p => prism.OnCap(prism.End, p[0], p[1])).ToList();
            if (seg.IsArc)
            {
                surface = Cylinder.Create(Frame.Create(prism.World(seg.Cx, seg.Cy, 0), prism.Frame.DirX, prism.Frame.DirY), seg.R);
                reversed = seg.Sweep < 0;
            }
            else if (seg.IsPoly)
            {
                var normals = new List<Direction>();
                for (int i = 0; i < pts.Count; i++)
                {
                    var a = pts[Math.Max(0, i - 1)]; var b = pts[Math.Min(pts.Count - 1, i + 1)];
                    normals.Add(Direction.Create(prism.Frame.DirX.UnitVector * (b[1] - a[1]) - prism.Frame.DirY.UnitVector * (b[0] - a[0])));
                }
                surface = new ProceduralSurface(bottom, normals);
                reversed = false;
            }
            else
            {
                Vector along = prism.Frame.DirX.UnitVector * (seg.X1 - seg.X0) + prism.Frame.DirY.UnitVector * (seg.Y1 - seg.Y0);
                Direction n = Vector.Cross(along, prism.Frame.DirZ).Direction;
                surface = Plane.Create(Frame.Create(prism.World(seg.X0, seg.Y0, 0), prism.Frame.DirZ, Direction.Cross(n, prism.Frame.DirZ)));
                reversed = false;
            }
            top.Reverse();
            loops = new List<List<Point>> { bottom.Concat(top).ToList() };
        }

        internal IEnumerable<Point> BoundaryPoints() { Compute(); return loops.SelectMany(l => l); }

        public Body Body { get; }
        public Surface Geometry { get { Compute(); return surface; } }
        Geometry.GeometryBase IShape.Geometry => Geometry;
        public T GetGeometry<T>() where T : Geometry.GeometryBase => Geometry as T;
        public bool IsReversed { get { Compute(); return reversed; } }
        public ICollection<Edge> Edges { get { Body.EnsureTopology(); return EdgeList.ToList(); } }
        public ICollection<Face> AdjacentFaces => Edges.SelectMany(e => e.Faces).Where(f => f != this).Distinct().ToList();

        /// <summary>The face's outward normal at a point.</summary>

        PointUV Param(Point p)
        {
            if (Geometry is Plane pl)
                return pl.ParamOf(p);
            if (Geometry is Cylinder c)
                return c.ParamOf(p);
            return Geometry.ProjectPoint(p).Param;
        }

        public BoxUV BoxUV
        {
            get
            {
                Compute();
                var uv = loops.SelectMany(l => l).Select(Param).ToList();
                if (Geometry is Cylinder && Role == FaceRole.Side)
                {
                    var seg = Prism.Loops[LoopIndex][SegIndex];
                    double a0 = Math.Min(seg.A0, seg.A0 + seg.Sweep), a1 = Math.Max(seg.A0, seg.A0 + seg.Sweep);
                    return BoxUV.Create(Interval.Create(a0, a1), Interval.Create(uv.Min(p => p.V), uv.Max(p => p.V)));
                }
                return BoxUV.Create(Interval.Create(uv.Min(p => p.U), uv.Max(p => p.U)), Interval.Create(uv.Min(p => p.V), uv.Max(p => p.V)));
            }
        }

        public double Area
        {
            get
            {
                Compute();
                if (Role == FaceRole.Start || Role == FaceRole.End)
                {
                    var prism = Prism;
                    Plane cap = Role == FaceRole.Start ? prism.Start : prism.End;
                    return Math.Abs(prism.SectionArea / Vector.Dot(cap.Frame.DirZ, prism.Frame.DirZ));
                }
                if (Role == FaceRole.Side)
                {
                    var prism = Prism;
                    var seg = prism.Loops[LoopIndex][SegIndex];
                    var pts = seg.Points().ToList();
                    double area = 0;
                    for (int i = 0; i + 1 < pts.Count; i++)
                    {
                        double len = Math.Sqrt(Math.Pow(pts[i + 1][0] - pts[i][0], 2) + Math.Pow(pts[i + 1][1] - pts[i][1], 2));
                        double h0 = prism.CapZ(prism.End, pts[i][0], pts[i][1]) - prism.CapZ(prism.Start, pts[i][0], pts[i][1]);
                        double h1 = prism.CapZ(prism.End, pts[i + 1][0], pts[i + 1][1]) - prism.CapZ(prism.Start, pts[i + 1][0], pts[i + 1][1]);
                        area += len * (h0 + h1) / 2;
                    }
                    if (seg.IsArc)
                        area *= Math.Abs(seg.Sweep) * seg.R / pts.Zip(pts.Skip(1), (a, b) => Math.Sqrt(Math.Pow(b[0] - a[0], 2) + Math.Pow(b[1] - a[1], 2))).Sum();
                    return area;
                }
                var l = loops[0];
                Vector sum = Vector.Zero;
                for (int i = 0; i < l.Count; i++)
                    sum += Vector.Cross(l[i].Vector, l[(i + 1) % l.Count].Vector);
                return sum.Magnitude / 2;
            }
        }

        public SurfaceEvaluation ProjectPoint(Point point) => Geometry.ProjectPoint(point);

        /// <summary>Whether a point of the face's plane lies within its boundary.</summary>
        internal bool ContainsInPlane(Point p)
        {
            if (!(Geometry is Plane pl))
                return false;
            var uv = pl.ParamOf(p);
            bool inside = false;
            foreach (var loop in loops)
            {
                var q = loop.Select(pl.ParamOf).ToList();
                for (int i = 0, j = q.Count - 1; i < q.Count; j = i++)
                    if ((q[i].V > uv.V) != (q[j].V > uv.V) && uv.U < (q[j].U - q[i].U) * (uv.V - q[i].V) / (q[j].V - q[i].V) + q[i].U)
                        inside = !inside;
            }
            return inside;
        }

        internal List<Point> SamplePoints()
        {
            Compute();
            var pts = loops.SelectMany(l => l).ToList();
            var box = Box.Create(pts);
            if (Geometry is Plane && ContainsInPlane(box.Center))   // the centre of a round face or of a ring is not on it
                pts.Add(box.Center);
            if (Geometry is Plane pl)
            {
                var uv = pts.Select(pl.ParamOf).ToList();
                double u0 = uv.Min(p => p.U), u1 = uv.Max(p => p.U), v0 = uv.Min(p => p.V), v1 = uv.Max(p => p.V);
                for (int i = 0; i <= 6; i++)
                    for (int j = 0; j <= 6; j++)
                    {
                        Point p = pl.Evaluate(PointUV.Create(u0 + (u1 - u0) * i / 6, v0 + (v1 - v0) * j / 6)).Point;
                        if (ContainsInPlane(p))
                            pts.Add(p);
                    }
            }
            return pts;
        }

        public Separation GetClosestSeparation(ITrimmedGeometry other)
        {
            var mine = SamplePoints();
            if (other is Face of)
            {
                var theirs = of.SamplePoints();
                Separation best = null;
                void Try(Point a, Point b) { if (best == null || (a - b).Magnitude < best.Distance) best = new Separation(a, b); }
                foreach (Point p in mine)
                {
                    if (of.Geometry is Plane)
                    {
                        Point q = of.Geometry.ProjectPoint(p).Point;
                        if (of.ContainsInPlane(q))
                            Try(p, q);
                    }
                    foreach (Point q in theirs)
                        Try(p, q);
                }
                foreach (Point q in theirs)
                    if (Geometry is Plane)
                    {
                        Point p = Geometry.ProjectPoint(q).Point;
                        if (ContainsInPlane(p))
                            Try(p, q);
                    }
                return best;
            }
            return Curves.ClosestSeparation(mine, other);
        }

        /// <summary>
        /// includeSheets is ignored by this stub, and the box covers only the face's sampled
        /// boundary points. A cylindrical face's bulge between those samples can fall outside it,
        /// unlike the exact face box SpaceClaim returns.
        /// </summary>
        public Box GetBoundingBox(Matrix trans, bool includeSheets = false) { Compute(); return Box.Create(loops.SelectMany(l => l).Select(p => trans * p)); }
    }
}

namespace SpaceClaim.Api.V22
{
    public enum Collision
    {
        Separated,
        Touching,
        Intersecting,
        Contains,
        IsContained
    }

    public class MassProperties
    {
        internal MassProperties(double volume, Vector m1, double[,] m2, double area)
        {
            Volume = volume;
            Mass = volume;
            Area = area;
            Point c = volume != 0 ? Point.Origin + m1 / volume : Point.Origin;
            Center = c;
            // inertia tensor about the centre
            var cov = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    cov[i, j] = m2[i, j] - volume * c.Vector[i] * c.Vector[j];
            double tr = cov[0, 0] + cov[1, 1] + cov[2, 2];
            inertia = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    inertia[i, j] = (i == j ? tr : 0) - cov[i, j];
            var (values, vectors) = Jacobi(inertia);
            var order = Enumerable.Range(0, 3).OrderBy(i => values[i]).ToArray();
            Moments = order.Select(i => values[i]).ToArray();
            Direction x = Direction.Create(vectors[0, order[0]], vectors[1, order[0]], vectors[2, order[0]]);
            Direction y = Direction.Create(vectors[0, order[1]], vectors[1, order[1]], vectors[2, order[1]]);
            PrincipleAxes = Frame.Create(c, x, y);
        }

        readonly double[,] inertia;
        public double Volume { get; }
        public double Mass { get; }
        public double Area { get; }
        public Point Center { get; }
        public Frame PrincipleAxes { get; }
        public double[] Moments { get; }

        /// <summary>Moment of inertia about a line (unit density).</summary>
        public double GetMoment(Line axis)
        {
            Vector d = axis.Direction.UnitVector;
            double about = 0;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    about += d[i] * inertia[i, j] * d[j];
            Vector r = Center - axis.Origin;
            double dist2 = r.MagnitudeSquared - Math.Pow(Vector.Dot(r, d), 2);
            return about + Mass * dist2;
        }

        public double GetMoment(Direction axis) => GetMoment(Line.Create(Center, axis));

        static (double[], double[,]) Jacobi(double[,] a0)
        {
            var a = (double[,])a0.Clone();
            var v = new double[3, 3] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = Math.Abs(a[0, 1]) + Math.Abs(a[0, 2]) + Math.Abs(a[1, 2]);
                if (off < 1e-30)
                    break;
                for (int p = 0; p < 2; p++)
                    for (int q = p + 1; q < 3; q++)
                    {
                        if (Math.Abs(a[p, q]) < 1e-300)
                            continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < 3; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - s * akq;
                            a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk;
                            a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double vkp = v[k, p], vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq;
                            v[k, q] = s * vkp + c * vkq;
                        }
                    }
            }
            return (new[] { a[0, 0], a[1, 1], a[2, 2] }, v);
        }
    }
}
