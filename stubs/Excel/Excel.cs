// Stand-in for the spreadsheet program's interop library (Microsoft.Office.Interop.Excel), written
// from the add-in's call sites. The spreadsheet program is not rebuilt: an application keeps its
// workbooks and the cells it is given, and when made visible it prints them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Only stores the flag here, while Excel would show or hide its window.
    /// </summary>
    public class Application
    {
        /// <summary>Every application started in this process, for whoever wants to look at the cells.</summary>
        public static List<Application> Started { get; } = new List<Application>();

        public Application()
        {
            Workbooks = new Workbooks(this);
            Started.Add(this);
        }

        public Workbooks Workbooks { get; }
        public bool Visible { get; set; }
        /// <summary>
        /// The last workbook added stands in for Excel's active workbook, and with no workbook this
        /// gives null.
        /// </summary>
        public Sheets Worksheets => Workbooks.Count > 0 ? Workbooks[Workbooks.Count].Worksheets : null;
        /// <summary>
        /// Fixed at 16.0 here, while Excel reports the version that is installed.
        /// </summary>
        public string Version => "16.0";

        /// <summary>The cells of every sheet, one line a filled cell.</summary>
        public string Show() => string.Join(Environment.NewLine, Workbooks.All.SelectMany(w => w.Worksheets.All).SelectMany(s => s.Describe()));
    }

    public class Workbooks
    {
        readonly Application app;
        internal readonly List<Workbook> All = new List<Workbook>();
        internal Workbooks(Application app) { this.app = app; }
        public int Count => All.Count;
        public Workbook this[int index] => All[index - 1];
        /// <summary>
        /// The template is ignored, so every workbook starts with one blank sheet, while Excel
        /// builds it from the given template.
        /// </summary>
        public Workbook Add(object template = null)
        {
            var wb = new Workbook(app);
            All.Add(wb);
            return wb;
        }
    }

    public class Workbook
    {
        internal Workbook(Application app)
        {
            Application = app;
            Worksheets = new Sheets(this);
        }
        public Application Application { get; }
        public Sheets Worksheets { get; }
        /// <summary>
        /// Closing does nothing here: the workbook stays in its list and in Show, while Excel takes
        /// a closed workbook out of its Workbooks.
        /// </summary>
        public void Close(object saveChanges = null) { }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> All = new List<Worksheet>();
        internal Sheets(Workbook wb) { All.Add(new Worksheet("Feuil1")); }
        public int Count => All.Count;
        public Worksheet this[object index] => index is string name ? All.First(s => s.Name == name) : All[Convert.ToInt32(index) - 1];
    }

    public class Worksheet
    {
        internal readonly SortedDictionary<(int, int), object> Values = new SortedDictionary<(int, int), object>();
        internal Worksheet(string name)
        {
            Name = name;
            Cells = new Range(this, 1, 1, int.MaxValue, int.MaxValue);
        }
        public string Name { get; set; }
        public Range Cells { get; }
        public RangeIndexer Range => new RangeIndexer(this);

        /// <summary>The value of one cell, or null.</summary>
        public object ValueAt(int row, int column) => Values.TryGetValue((row, column), out var v) ? v : null;

        internal IEnumerable<string> Describe() => Values.Select(kv => $"{Name}!R{kv.Key.Item1}C{kv.Key.Item2} = {kv.Value}");
    }

    public class RangeIndexer
    {
        readonly Worksheet sheet;
        internal RangeIndexer(Worksheet sheet) { this.sheet = sheet; }
        public Range this[object from, object to]
        {
            get
            {
                var a = (Range)from; var b = (Range)(to ?? from);
                return new Range(sheet, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
            }
        }
    }

    public class Range
    {
        readonly Worksheet sheet;
        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        public int Row { get; }
        public int Column { get; }
        internal int LastRow { get; }
        internal int LastColumn { get; }
        public Range Cells => this;

        /// <summary>A cell of the range, counted from 1; setting it stores the value.</summary>
        public object this[int row, int column]
        {
            get => new Range(sheet, Row + row - 1, Column + column - 1, Row + row - 1, Column + column - 1);
            set => sheet.Values[(Row + row - 1, Column + column - 1)] = value is Range r ? r.Value2 : value;
        }

        public object Value2
        {
            get => sheet.ValueAt(Row, Column);
            set => sheet.Values[(Row, Column)] = value;
        }

        public object Value { get => Value2; set => Value2 = value; }

        public void ClearContents()
        {
            foreach (var key in sheet.Values.Keys.Where(k => k.Item1 >= Row && k.Item1 <= LastRow && k.Item2 >= Column && k.Item2 <= LastColumn).ToList())
                sheet.Values.Remove(key);
        }
    }
}
