// Stand-in for the CAD host's importers and annotations (SpaceClaim.Api.V22), written from the
// add-in's call sites. The importers are not rebuilt: a file is recorded and gives a part named
// after it, holding its origin and, for a STEP file, the planar section its edges bound (a small
// reader of lines and circles; no served package reads STEP). A table keeps its cells and its columns' widths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22
{
    public class ImportOptions
    {
        public static ImportOptions Create() => new ImportOptions();
        public bool ImportCurves { get; set; }
        public bool CleanUpBodies { get; set; }
    }

    public static class ComponentFiles
    {
        /// <summary>Imports a file into a new component of the part (the importer stand-in records it; the part holds its origin and a STEP file's section).</summary>
        internal static Component Import(Part parent, string path, ImportOptions options)
        {
            Document.Journal.Add("Import " + path);
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found", path);
            var part = Part.Create(parent.Document, Path.GetFileNameWithoutExtension(path));
            CoordinateSystem.Create(part, "Origin", Frame.World);
            var section = new[] { ".stp", ".step" }.Contains(Path.GetExtension(path).ToLowerInvariant()) ? StepSection.Read(path) : new List<ITrimmedCurve>();
            if (section.Count > 0)
            {
                var points = section.SelectMany(c => Curves.Sample(c, 8)).ToList();
                Vector u = points.Select(p => p - points[0]).OrderBy(v => v.Magnitude).Last();
                Vector normal = points.Select(p => Vector.Cross(u, p - points[0])).OrderBy(v => v.Magnitude).Last();
                DesignBody.Create(part, "Solid", Body.CreatePlanarBody(Plane.Create(Frame.Create(points[0], normal.Direction)), section));
            }
            return Component.Create(parent, part);
        }
    }

    /// <summary>Reads the edges of a STEP file (ISO 10303-21 text): each EDGE_CURVE between the CARTESIAN_POINTs of its
    /// VERTEX_POINTs, along its LINE or CIRCLE (a full circle where both ends are one vertex), in metres.</summary>
    static class StepSection
    {
        internal static List<ITrimmedCurve> Read(string path)
        {
            string text = File.ReadAllText(path);
            double unit = Regex.IsMatch(text, @"SI_UNIT\s*\(\s*\.MILLI\.\s*,\s*\.METRE\.\s*\)") ? 0.001 : 1;
            var entities = new Dictionary<string, (string type, List<object> args)>();
            foreach (Match m in Regex.Matches(text, @"(#\d+)\s*=\s*([A-Z0-9_]+)\s*\(", RegexOptions.IgnoreCase))
            {
                int i = m.Index + m.Length;
                entities[m.Groups[1].Value] = (m.Groups[2].Value.ToUpperInvariant(), Args(text, ref i));
            }
            List<object> Of(object id, string type) => entities.TryGetValue((string)id, out var e) && e.type == type ? e.args : null;
            double Number(object o) => double.Parse((string)o, CultureInfo.InvariantCulture);
            Vector Triple(object id, string type) { var c = (List<object>)Of(id, type)[1]; return Vector.Create(Number(c[0]), Number(c[1]), c.Count > 2 ? Number(c[2]) : 0); }
            Point Cartesian(object id) => Point.Origin + Triple(id, "CARTESIAN_POINT") * unit;
            Point At(object vertex) => Cartesian(Of(vertex, "VERTEX_POINT")[1]);

            var curves = new List<ITrimmedCurve>();
            foreach (var edge in entities.Values.Where(e => e.type == "EDGE_CURVE"))
            {
                Point start = At(edge.args[1]), end = At(edge.args[2]);
                List<object> circle = Of(edge.args[3], "CIRCLE");
                if (Of(edge.args[3], "LINE") != null && (end - start).Magnitude > 1e-12)
                    curves.Add(CurveSegment.Create(start, end));
                else if (circle != null)
                {
                    List<object> placement = Of(circle[1], "AXIS2_PLACEMENT_3D");
                    Point centre = Cartesian(placement[1]);
                    Direction axis = (string)placement[2] == "$" ? Direction.DirZ : Triple(placement[2], "DIRECTION").Direction;
                    Direction x = (string)placement[3] == "$" ? axis.ArbitraryPerpendicular : Triple(placement[3], "DIRECTION").Direction;
                    if ((string)edge.args[1] == (string)edge.args[2] || (end - start).Magnitude < 1e-12)
                        curves.Add(CurveSegment.Create(Circle.Create(Frame.Create(centre, x, Direction.Cross(axis, x)), Number(circle[2]) * unit)));
                    else
                        curves.Add(CurveSegment.CreateArc(centre, start, end, (string)edge.args[4] == ".F." ? -axis : axis));
                }
            }
            return curves;
        }

        /// <summary>The parameters of an entity from just after its opening parenthesis to its closing one: tokens, and lists for nested parentheses.</summary>
        static List<object> Args(string text, ref int i)
        {
            var args = new List<object>();
            string token = "";
            for (; i < text.Length && text[i] != ')'; i++)
            {
                char c = text[i];
                if (c == '\'')
                {
                    int close = i;
                    do close = text.IndexOf('\'', close + 1) + 1; while (close < text.Length && text[close] == '\'');
                    token += text.Substring(i, close - i);
                    i = close - 1;
                }
                else if (c == '(')
                {
                    i++;
                    args.Add(Args(text, ref i));
                }
                else if (c == ',')
                {
                    if (token.Trim().Length > 0)
                        args.Add(token.Trim());
                    token = "";
                }
                else
                    token += c;
            }
            if (token.Trim().Length > 0)
                args.Add(token.Trim());
            return args;
        }
    }

    public class DrawingSheet : DocObject
    {
        internal DrawingSheet(Part parent) : base(parent) { }
        /// <summary>The sheet: an A3 landscape area of the XY plane.</summary>
        public SheetShape Shape => new SheetShape();
        public ICollection<Table> Tables => children.OfType<Table>().ToList();
    }

    public class SheetShape
    {
        public Plane Geometry => Plane.PlaneXY;
        public BoxUV BoxUV => BoxUV.Create(Interval.Create(0, 0.42), Interval.Create(0, 0.297));
    }

    public class TableColumn
    {
        public double Width { get; set; }
    }

    /// <summary>An annotation table on a datum plane or a drawing sheet.</summary>
    public class Table : DocObject
    {
        internal Table(DocObject parent, PointUV position, LocationPoint anchor, string[,] cells) : base(parent)
        {
            Position = position;
            Anchor = anchor;
            Cells = cells;
            Columns = Enumerable.Range(0, cells.GetLength(1)).Select(i => new TableColumn()).ToList();
        }

        /// <summary>A table of the cells, each column of the given width.</summary>
        public static Table Create(DocObject parent, PointUV position, LocationPoint anchor, double rowHeight, double columnWidth, double textHeight, string[,] cells)
        {
            var table = new Table(parent, position, anchor, cells);
            foreach (TableColumn column in table.Columns)
                column.Width = columnWidth;
            return table;
        }

        public PointUV Position { get; }
        public LocationPoint Anchor { get; }
        public string[,] Cells { get; }
        public IList<TableColumn> Columns { get; }
        public int RowCount => Cells.GetLength(0);
        public int ColumnCount => Cells.GetLength(1);
        public string this[int row, int column] => Cells[row, column];
    }
}
