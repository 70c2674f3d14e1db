// Stand-in for the CAD host's importers and annotations (SpaceClaim.Api.V22), written from the
// add-in's call sites. The importers are not rebuilt: a file is recorded and gives an empty part
// named after it. A table keeps its cells and its columns' widths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;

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
        /// <summary>Imports a file into a new component of the part (the importer stand-in records it; the part is empty).</summary>
        internal static Component Import(Part parent, string path, ImportOptions options)
        {
            Document.Journal.Add("Import " + path);
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found", path);
            var part = Part.Create(parent.Document, Path.GetFileNameWithoutExtension(path));
            CoordinateSystem.Create(part, "Origin", Frame.World);
            return Component.Create(parent, part);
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
