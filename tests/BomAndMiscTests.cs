/*
 * Runs commands of the weldment add-in by name against a host in the test process, then checks
 * what each leaves behind: returned messages, bodies, layers, colours, curves, custom properties,
 * tables, spreadsheet cells, scripts handed to the host, the host's command journal and saved
 * settings. Most tests open a fresh window, insert square or round tubes along lines through the
 * Insert helper, and then run the command under test. Tables, exports and reports read the Qty and
 * Longueur properties, so BomAll or another counting command runs before them. Host.Select selects
 * without a click point, while SelectAt also records one, and some commands answer differently to
 * each. Host settings, the spreadsheet start list, the script list and the journal are shared
 * between tests. Tests therefore note a count before running and compare only what was added, and
 * they put changed settings back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Host;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Forms = System.Windows.Forms;
using Shapes = SpaceClaim.Api.V22.Modeler.Body;

namespace Weldments.Tests
{
    /// <summary>Bills of material, tables and exports; layers, colours and curves; host shortcuts;
    /// windows, options, panels, property displays and selection handlers; attribute and test commands.</summary>
    public class BomAndMiscTests
    {
        #region Input

        /// <summary>
        /// Prefixes the add-in's command namespace and runs the command through the host. The
        /// returned list holds the texts the command reported, so wherever a test asserts
        /// Assert.Empty, the command reported nothing.
        /// </summary>
        static List<string> Run(string name) => Host.Execute("Weldments_v25r1." + name);

        /// <summary>Square tubes 40x40x3 along X, one a line, of the given lengths (m).</summary>
        static IComponent[] SquareTubes(params double[] lengths) =>
            Insert("InsertSquareDraw", "Weldments_v25r1.InsertSquareDrawType", "40x40x3", lengths.Select((l, i) => Host.Line(0, i * 0.5, 0, l, i * 0.5, 0)).ToArray());

        /// <summary>Two round tubes 48.3x3.2 of 1 m: along X, and along Z at y = 0.5.</summary>
        static IComponent[] RoundTubes() =>
            Insert("InsertTubeDraw", "Weldments_v25r1.InsertTubeProfilType", "48.3x3.2", Host.Line(0, 0, 0, 1, 0, 0), Host.Line(0, 0.5, 0, 0, 0.5, 1));

        /// <summary>
        /// Selects the paths, picks the size in the command's size combo and runs the matching
        /// Validate command, which must report nothing. The combo's previous text is put back
        /// afterwards because the combo belongs to the shared command and would otherwise carry
        /// this size into later tests. If the combo had no text, the new size stays.
        /// </summary>
        static IComponent[] Insert(string command, string combo, string size, params IDocObject[] curves)
        {
            // Null when the command or its text is missing; then nothing is restored afterwards.
            string old = Command.GetCommand(combo)?.Text;
            Host.Select(curves);
            Host.Set(combo, size);
            Assert.Empty(Run(command + "Validate"));
            if (old != null)
                Host.Set(combo, old);
            // Every component of the main part, not only those this call inserted.
            return Host.Components;
        }

        /// <summary>A new document holding the tubes.</summary>
        static IComponent[] NewSquareTubes(params double[] lengths)
        {
            // A fresh document keeps components and curves of earlier tests out of the host lists
            // the test reads.
            Host.NewWindow();
            return SquareTubes(lengths);
        }

        static IComponent[] NewRoundTubes()
        {
            Host.NewWindow();
            return RoundTubes();
        }

        /// <summary>
        /// Single throws unless the component holds exactly one body; each inserted tube does.
        /// </summary>
        static IDesignBody Body(IComponent c) => c.Content.Bodies.Single();
        /// <summary>
        /// Faces whose surface is of type T, in the body's own order. On a round tube,
        /// Faces&lt;Cylinder&gt; gives its outer and inner walls, and tests order them by area when
        /// they need the outer one.
        /// </summary>
        static IDesignFace[] Faces<T>(IComponent c) where T : Surface => Body(c).Faces.Where(f => f.Shape.Geometry is T).ToArray();

        /// <summary>The end face at the start of the tube (tagged by the insertion).</summary>
        static IDesignFace EndFace(IComponent c) => Body(c).Faces.First(f => f.TryGetTextAttribute("profil", out _));

        /// <summary>Selects the objects as a user clicks them: each at the middle of its box, on the face for a face.</summary>
        static void SelectAt(params IDocObject[] objects)
        {
            // The point recorded for a face is the projection of its bounding-box centre onto the
            // face, so on a tube's cylinder it lies on the wall, midway along the tube; other
            // objects get no point. Commands that read the clicked point, such as AttributeGet and
            // TestPlanAxeCylindre, answer differently after a plain Host.Select.
            Host.Select(objects);
            foreach (IDocObject o in objects)
                if (o is IDesignFace f)
                    Window.ActiveWindow.ActiveContext.SetSelectionPoint(f, f.Shape.ProjectPoint(f.Shape.GetBoundingBox(Matrix.Identity).Center).Point);
        }

        /// <summary>An equal-angle bent sheet (flanges 100 and 50 mm, 3 mm thick, 200 mm wide) of the inner bend radius.</summary>
        static Body Equerre(double r)
        {
            // t is the sheet thickness and R = r + t the outer bend radius; for r = 0.005, R =
            // 0.008. The outline goes down the outer face of the upright, round the outer arc of
            // radius R about (R, R), and along the base to x = 0.05. It then goes up the
            // thickness, back to (R, t), round the inner arc of radius r, up the inner face to y =
            // 0.1 and across the top. The flanges are thus 100 mm on Y and 50 mm on X, both
            // measured from the outer faces.
            double t = 0.003, R = r + t;
            Point P(double x, double y) => Point.Create(x, y, 0);
            var boundary = new ITrimmedCurve[]
            {
                CurveSegment.Create(P(0, 0.1), P(0, R)), CurveSegment.CreateArc(P(R, R), P(0, R), P(R, 0), Direction.DirZ),
                CurveSegment.Create(P(R, 0), P(0.05, 0)), CurveSegment.Create(P(0.05, 0), P(0.05, t)), CurveSegment.Create(P(0.05, t), P(R, t)),
                CurveSegment.CreateArc(P(R, R), P(t, R), P(R, t), Direction.DirZ), CurveSegment.Create(P(t, R), P(t, 0.1)), CurveSegment.Create(P(t, 0.1), P(0, 0.1))
            };
            // Extruding the closed outline 0.2 m along the plane's normal gives the 200 mm width.
            return Shapes.ExtrudeProfile(new Profile(Plane.PlaneXY, boundary), 0.2);
        }

        /// <summary>A sheet-metal part of bent sheets, placed in the main part.</summary>
        static Component SheetMetal(string name, params double[] radii)
        {
            // One sheet-metal part in the main part's document, with one body named "Tôle" per
            // radius. SheetMetal("Tôle", 0.005, 0.01) therefore yields bends of inner radius 5 and
            // 10 mm.
            Part part = Part.CreateSheetMetal(Host.MainPart.Document, name);
            foreach (double r in radii)
                DesignBody.Create(part, "Tôle", Equerre(r));
            return Component.Create(Host.MainPart, part);
        }


        /// <summary>Executes a command and answers each message box with the given button; returns their texts.</summary>
        static List<string> Answer(Forms.DialogResult answer, string command)
        {
            // Modal message boxes block Command.Execute, but a Windows Forms timer still ticks
            // inside their message loop. Every 50 ms, each open modal form has its text read from
            // the private msgbox_text field. It is then closed by clicking the button whose
            // DialogResult or caption matches the answer, or its first button when none does.
            // Texts are collected in the order the boxes were handled. Every modal form shown
            // during the command must have that field, or the reflection read throws.
            var messages = new List<string>();
            var timer = new Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy first, since clicking closes the form and changes OpenForms
                // during the loop.
                foreach (Forms.Form f in Forms.Application.OpenForms.Cast<Forms.Form>().Where(f => f.Modal).ToList())
                {
                    messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    var buttons = f.Controls.OfType<Forms.Button>().ToList();
                    (buttons.FirstOrDefault(b => b.DialogResult == answer || b.Text == answer.ToString()) ?? buttons.First()).PerformClick();
                }
            };
            timer.Start();
            try
            {
                // Executes directly rather than through Run, so the only texts returned are those
                // captured from the boxes.
                Command.Execute("Weldments_v25r1." + command);
            }
            finally
            {
                // Disposed even when the command throws, so the timer cannot go on clicking
                // dialogs of later tests.
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>
        /// One string per row, with cells joined by "|"; a header row reads like
        /// "Nom|Qté|Longueur|Angle1|Angle2".
        /// </summary>
        static string[] Rows(Table t) =>
            Enumerable.Range(0, t.RowCount).Select(r => string.Join("|", Enumerable.Range(0, t.ColumnCount).Select(c => t[r, c]))).ToArray();

        /// <summary>Checks the rows (from the 6th, the header, then an empty one) that the one spreadsheet
        /// started since shows, from its 2nd column.</summary>
        static void AssertSheet(int started, params string[] rows)
        {
            // Exactly one spreadsheet application must have started since the count was taken, and
            // it must be visible.
            Assert.Equal(started + 1, Excel.Application.Started.Count);
            Excel.Application app = Excel.Application.Started.Last();
            Assert.True(app.Visible);
            Excel.Worksheet sheet = app.Workbooks[1].Worksheets[1];
            int columns = rows[0].Split('|').Length;
            // Reads rows 6 to 6 + rows.Length and columns 2 to columns + 1. For a header and two
            // data rows of six fields, that is rows 6 to 9, columns 2 to 7. Convert.ToString turns
            // an empty cell's null into "".
            var shown = Enumerable.Range(6, rows.Length + 1).Select(r => string.Join("|", Enumerable.Range(2, columns).Select(c => Convert.ToString(sheet.ValueAt(r, c)))));
            // The extra row after the data must be empty: for six columns it joins to "|||||".
            Assert.Equal(rows.Concat(new[] { new string('|', columns - 1) }), shown);
        }

        /// <summary>
        /// The last script text handed to the host's script environment.
        /// </summary>
        static string LastScript => ScriptEnvironment.Commands.Last();

        /// <summary>
        /// Runs the host program's "handlers" command on the selection and returns what it wrote,
        /// trimmed. Tests check the end of this text for the action offered.
        /// </summary>
        static string Handlers(params IDocObject[] selection)
        {
            Host.Select(selection);
            var output = new StringWriter();
            new HostProgram(output).Do("handlers");
            return output.ToString().Trim();
        }

        #endregion

        #region F15 Bills of material, tables and exports

        /// <summary>
        /// Tubes of 1, 1 and 0.6 m. Each part is renamed from profile, size and length in mm, and
        /// the two equal ones share a count of 2. "Occ" is set on the second 1 m tube only, and
        /// straight cut ends give angles 90|90.
        /// </summary>
        [Fact]
        public void BomAllNamesTheTubesByLengthAndCountsTheSameOnes()
        {
            var tubes = NewSquareTubes(1, 1, 0.6);
            Assert.Empty(Run("BomAll"));
            Assert.Equal(new[] { "Tube carré_40x40x3_L1000", "Tube carré_40x40x3_L1000", "Tube carré_40x40x3_L600" }, tubes.Select(c => c.Content.Master.Name));
            Assert.Equal(new[] { "1000", "1000", "600" }, tubes.Select(c => Host.Prop(c, "Longueur")));
            Assert.Equal(new[] { "2", "2", "1" }, tubes.Select(c => Host.Prop(c, "Qty")));
            Assert.Equal(new[] { null, "True", null }, tubes.Select(c => Host.Prop(c, "Occ")));
            Assert.All(tubes, c => Assert.Equal("90|90", Host.Prop(c, "Angle1") + "|" + Host.Prop(c, "Angle2")));
        }

        /// <summary>
        /// The repeated length is not adjacent here (1, 0.6, 1) and is still counted twice. This
        /// command's names join the length with "-L", where BomAll uses "_L".
        /// </summary>
        [Fact]
        public void BomAllImportedIdentifiesNamesAndCountsTheTubes()
        {
            var tubes = NewSquareTubes(1, 0.6, 1);
            Assert.Empty(Run("BomAllImported"));
            Assert.Equal(new[] { "Tube carré_40x40x3-L1000", "Tube carré_40x40x3-L600", "Tube carré_40x40x3-L1000" }, tubes.Select(c => c.Content.Master.Name));
            Assert.Equal(new[] { "2", "1", "2" }, tubes.Select(c => Host.Prop(c, "Qty")));
            Assert.Equal(new[] { "1000", "600", "1000" }, tubes.Select(c => Host.Prop(c, "Longueur")));
        }

        [Fact]
        public void CreateTableQtyListsEachCountedPartOnceOnItsPlane()
        {
            var tubes = NewSquareTubes(1, 1, 0.6);
            // Throws unless exactly one plane named "Annotation Plane" holds exactly one table.
            Table Table() => Host.MainPart.DatumPlanes.Single(d => d.Name == "Annotation Plane").GetChildren<Table>().Single();
            Assert.Empty(Run("CreateTableQty"));
            Assert.Equal(new[] { "Nom|Qté|Longueur|Angle1|Angle2" }, Rows(Table()));   // nothing counted yet

            // Writes the counts the second table reads.
            Run("BomAll");
            // Of the planar faces of the 0.6 m tube, only the top one at z = 0.02 has its box
            // centre above 0.019 m. Selecting it tells the command where to put its plane.
            IDesignFace top = Faces<Plane>(tubes[2]).Single(f => f.Shape.GetBoundingBox(Matrix.Identity).Center.Z > 0.019);
            Host.Select(top);
            Assert.Empty(Run("CreateTableQty"));
            // One row per distinct part, not per component: the two 1 m tubes make one row of Qté
            // 2.
            Assert.Equal(new[] { "Nom|Qté|Longueur|Angle1|Angle2", "Tube carré_40x40x3_L1000|2|1000|90|90", "Tube carré_40x40x3_L600|1|600|90|90" }, Rows(Table()));
            Assert.Equal(new[] { 1, 0.2, 0.3, 0.25, 0.25 }, Table().Columns.Select(c => c.Width));
            Plane plane = Host.MainPart.DatumPlanes.Single().Shape.Geometry;   // the previous plane is replaced, on the selected face
            Assert.Equal(0.02, plane.Frame.Origin.Z, 9);
            Assert.True(plane.Frame.DirZ.IsParallel(Direction.DirZ));
            // A plane made by the user before the command runs again must not be taken for the
            // annotation plane.
            DatumPlane.Create(Host.MainPart, "Plan", Plane.PlaneXY);
            Run("CreateTableQty");
            Assert.Equal(new[] { "Plan", "Annotation Plane" }, Host.MainPart.DatumPlanes.Select(d => d.Name));   // the user's plane stays
        }

        /// <summary>
        /// A second instance of the 1 m part, placed 0.5 m up in Z, makes its count 2 although only
        /// one 1 m tube was inserted. The structure table is read after NomenclaturePartWeldmentC
        /// has run, and its header is in English.
        /// </summary>
        [Fact]
        public void CreateTableQtyStructureCountsTheInstancesOfEachPart()
        {
            var tubes = NewSquareTubes(1, 0.6);
            Component.Create(Host.MainPart, tubes[0].Content.Master).Placement = Matrix.CreateTranslation(Vector.Create(0, 0, 0.5));
            Run("NomenclaturePartWeldmentC");
            Assert.Empty(Run("CreateTableQtyStructure"));
            Table table = Host.MainPart.DatumPlanes.Single().GetChildren<Table>().Single();
            Assert.Equal(new[] { "Name|Qty|Longueur|Angle1|Angle2", "Tube carré_40x40x3_L1000|2|1000|90|90", "Tube carré_40x40x3_L600|1|600|90|90" }, Rows(table));
        }

        /// <summary>
        /// An empty document yields the request to load an assembly and starts no spreadsheet,
        /// which the unchanged count shows.
        /// </summary>
        [Fact]
        public void ExportExcelSimpleFillsANewWorkbookWithTheCountedParts()
        {
            Host.NewWindow();
            int started = Excel.Application.Started.Count;
            Assert.Equal(new[] { "Veuillez charger un assemblage avec des composants tubes" }, Run("ExportExcelSimple"));
            Assert.Equal(started, Excel.Application.Started.Count);

            SquareTubes(1, 1, 0.6);
            Run("BomAll");
            Assert.Empty(Run("ExportExcelSimple"));
            AssertSheet(started, "Rep|Designation|Qté|Longueur|Angle1|Angle2", "1|Tube carré_40x40x3_L1000|2|1000|90|90", "3|Tube carré_40x40x3_L600|1|600|90|90");
        }

        [Fact]
        public void ExportExcelSimpleAllShowsTheSpreadsheetVersionThenFillsTheWorkbook()
        {
            // Tubes inserted in the order 0.6, 1, 1 give the same rows as in the simple export.
            NewSquareTubes(0.6, 1, 1);
            Run("BomAll");
            // the spreadsheet program, installed where the command looks for it
            string programFiles = Path.Combine(Path.GetTempPath(), "BomAndMiscTests");
            string exe = Path.Combine(programFiles, "Microsoft Office", "Office16", "EXCEL.EXE");
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            // Any existing file will do. The command reports the file version of the program it
            // finds, and the expected message is read from the same file.
            File.Copy(typeof(Excel.Application).Assembly.Location, exe, true);
            string old = System.Environment.GetEnvironmentVariable("ProgramFiles");
            // ProgramFiles points at the temporary folder, so the command's lookup under Microsoft
            // Office\Office16 lands on the copied file. The old value and the folder are restored
            // in finally.
            System.Environment.SetEnvironmentVariable("ProgramFiles", programFiles);
            int started = Excel.Application.Started.Count;
            try
            {
                Assert.Equal(new[] { System.Diagnostics.FileVersionInfo.GetVersionInfo(exe).FileVersion }, Run("ExportExcelSimpleAll"));
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("ProgramFiles", old);
                Directory.Delete(programFiles, true);
            }
            AssertSheet(started, "Rep|Designation|Qté|Longueur|Angle1|Angle2", "1|Tube carré_40x40x3_L1000|2|1000|90|90", "3|Tube carré_40x40x3_L600|1|600|90|90");
        }

        /// <summary>
        /// Each export call reports the first unmet precondition: an unsaved document, then no
        /// counted quantity, then missing sheet-metal information. Only with all three met does it
        /// write the workbook. Both parts are moved to the sheet layer first.
        /// </summary>
        [Fact]
        public void ExportExcelListsTheSheetMetalPartsOfASavedCountedDocument()
        {
            Host.NewWindow();
            // Each part has one 3 mm sheet body with one 5 mm bend, which appear as Epaisseur 3
            // and Nb plis 1 in the export.
            Part[] parts = { SheetMetal("Equerre", 0.005).Template, SheetMetal("Equerre bis", 0.005).Template };
            Host.Select(Host.MainPart.GetDescendants<IDesignBody>().ToArray());
            Run("MoveToLayerSheetMetal");
            // The exporter's command name lies outside the Weldments_v25r1 namespace, so Run
            // cannot name it.
            List<string> Export() => Host.Execute("SheetWorks.ExportExcel");

            Assert.Single(Export());   // the file must be saved first
            Host.MainPart.Document.Save(Path.Combine(Path.GetTempPath(), "Equerres.scdoc"));
            Assert.Equal(new[] { "Veuillez au préalable calculer la quantité" }, Export());

            // Switched on only around WeldmentQtySimple and off again in finally, so other tests
            // see it off.
            Host.Settings["checkBoxQtySheetMetalPartsText"] = true;
            try
            {
                Run("WeldmentQtySimple");
            }
            finally
            {
                Host.Settings["checkBoxQtySheetMetalPartsText"] = false;
            }
            Assert.Equal(new[] { "Veuillez au préalable ajouter les infos" }, Export());

            // what the sheet-metal add-in writes of each part
            foreach (Part part in parts)
            {
                // These three properties fill the Format, Perimètre and Decoupe columns.
                CustomPartProperty.Create(part, "sheet", "200x110");
                CustomPartProperty.Create(part, "perimeter", "620");
                CustomPartProperty.Create(part, "decoupe", "laser");
            }
            int started = Excel.Application.Started.Count;
            Assert.Empty(Export());
            AssertSheet(started, "Rep|Designation|Qté|Epaisseur|Nb plis|Format|Perimètre|Decoupe", "1|Equerre|2|3|1|200x110|620|laser", "2|Equerre bis|2|3|1|200x110|620|laser");
            File.Delete(Host.MainPart.Document.Path);   // the host's save wrote it
        }

        /// <summary>
        /// An empty document gives the assembly message. With tubes counted, the report is written
        /// to rapport.html in the temp folder, and a part lacking tube properties still gets a row.
        /// </summary>
        [Fact]
        public void ExportHTMLWritesTheReportOfTheTubesAndAsksForAnAssembly()
        {
            Host.NewWindow();
            Assert.Equal(new[] { "Veuillez charger un assemblage avec des composants tubes" }, Run("ExportHTML"));

            NewSquareTubes(1, 1, 0.6);
            Run("BomAll");
            string report = Path.Combine(Path.GetTempPath(), "rapport.html");
            // Deleted first, so reading it afterwards shows this run wrote it.
            File.Delete(report);
            // then it opens the report: Mono's Process.Start refuses to open a file that is not a program
            var open = Record.Exception(() => Run("ExportHTML"));
            // Passes with no exception or with the one from opening the file; any other failure
            // appears in the assert message.
            Assert.True(open == null || open is System.ComponentModel.Win32Exception, open?.ToString());
            string html = File.ReadAllText(report);
            // é is written as the character reference &#233;, and each cell carries the same
            // inline style.
            Assert.Contains(">Tube carr&#233;_40x40x3_L600</td><td style='width:120px;border: 1px solid #ccc'>Tube carr&#233;</td><td style='width:120px;border: 1px solid #ccc'>40x40x3</td><td style='width:120px;border: 1px solid #ccc'>1</td>", html);
            Assert.Contains(">Tube carr&#233;_40x40x3_L1000</td>", html);

            // a part without the tube properties gets "?" in their cells
            Part plate = Part.Create(Window.ActiveWindow.Document, "plaque");
            // A 100 × 100 × 10 mm plate in its own part, with none of the tube properties.
            DesignBody.Create(plate, "plaque", Shapes.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, 0.1, 0.1), 0.01));
            Component.Create(Host.MainPart, plate);
            open = Record.Exception(() => Run("ExportHTML"));
            Assert.True(open == null || open is System.ComponentModel.Win32Exception, open?.ToString());
            Assert.Contains(">plaque</td><td style='width:120px;border: 1px solid #ccc'>?</td><td style='width:120px;border: 1px solid #ccc'>?</td>", File.ReadAllText(report));
        }

        /// <summary>
        /// 2600 mm fits in one bar of the 6000 mm length the bar-length setting loads with, so
        /// NbBarre is 1. Only one component carries the totals.
        /// </summary>
        [Fact]
        public void RapportTubeSumsTheLengthOfEachProfileIntoBars()
        {
            var tubes = NewSquareTubes(1, 1, 0.6);
            Run("BomAll");
            Assert.Empty(Run("RapportTube"));
            IComponent first = tubes.Single(c => Host.Prop(c, "NbBarre") != null);
            Assert.Equal("2600", Host.Prop(first, "TotalLength"));   // 2 x 1000 + 600, the repeated part counted once
            Assert.Equal("1", Host.Prop(first, "NbBarre"));
        }

        /// <summary>
        /// With nothing counted, the tube has no Longueur, so its total is 0.
        /// </summary>
        [Fact]
        public void RapportTubeCountsNoLengthForATubeNotYetMeasured()
        {
            // before any bill of material the tube has no quantity nor length
            var tube = NewSquareTubes(1).Single();
            Assert.Empty(Run("RapportTube"));
            Assert.Equal("0", Host.Prop(tube, "TotalLength"));

            // a tube inserted after the bill of material does not take the length of the one before it
            var tubes = NewSquareTubes(1, 0.6);
            Run("BomAll");
            // The 0.8 m tube at y = 1.5 keeps clear of the other two and gets no Longueur, since
            // BomAll does not run again. The total stays 1000 + 600 = 1600.
            Insert("InsertSquareDraw", "Weldments_v25r1.InsertSquareDrawType", "40x40x3", Host.Line(0, 1.5, 0, 0.8, 1.5, 0));
            Assert.Empty(Run("RapportTube"));
            Assert.Equal("1600", Host.Prop(tubes.Single(c => Host.Prop(c, "NbBarre") != null), "TotalLength"));
        }

        #endregion

        #region F16 Layers, colours and curves

        /// <summary>
        /// The body sits in the main part itself. The command sets its layer to "tube" in blue and
        /// writes the classification on the main part, the part owning the body.
        /// </summary>
        [Fact]
        public void MoveToLayerTubePutsTheBodyOnTheTubeLayerAndClassifiesItsPart()
        {
            Host.NewWindow();
            DesignBody box = DesignBody.Create(Host.MainPart, "Boîte", Shapes.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, 0.1, 0.2), 0.05));
            Host.Select(box);
            Assert.Empty(Run("MoveToLayerTube"));
            Assert.Equal("tube", box.Layer.Name);
            Assert.Equal(System.Drawing.Color.Blue, box.Layer.Color);
            Assert.Equal("tube", Host.MainPart.CustomProperties["classification"].Value);
        }

        /// <summary>
        /// Selecting a face moves its whole body, and the classification lands on the tube's own
        /// part. The other tube is untouched and stays on the "tube" layer the insertion put it on.
        /// </summary>
        [Fact]
        public void MoveToLayerSheetMetalPutsTheBodyOfAFaceOnTheSheetLayer()
        {
            var tubes = NewRoundTubes();
            Host.Select(EndFace(tubes[0]));
            Run("MoveToLayerSheetMetal");
            Assert.Equal("sheet", Body(tubes[0]).Layer.Name);
            Assert.Equal(System.Drawing.Color.FromArgb(255, 128, 128, 128), Body(tubes[0]).GetColor(null));
            Assert.Equal("sheet", Host.Prop(tubes[0], "classification"));
            Assert.Equal("tube", Body(tubes[1]).Layer.Name);
        }

        /// <summary>
        /// An edge selects its body too. The divers layer removes the classification, while the
        /// untouched tube keeps "tube".
        /// </summary>
        [Fact]
        public void MoveToLayerDiversPutsTheBodyOfAnEdgeOnTheDiversLayerUnclassified()
        {
            var tubes = NewRoundTubes();
            Host.Select(Body(tubes[1]).Edges.First());
            Run("MoveToLayerDivers");
            Assert.Equal("divers", Body(tubes[1]).Layer.Name);
            Assert.Null(Host.Prop(tubes[1], "classification"));
            Assert.Equal("tube", Host.Prop(tubes[0], "classification"));
        }

        /// <summary>
        /// A cylindrical wall face selects its body; "Layer0" is the name the default layer has
        /// here.
        /// </summary>
        [Fact]
        public void MoveToLayer0PutsTheBodyBackOnTheDefaultLayer()
        {
            var tubes = NewRoundTubes();
            Host.Select(Faces<Cylinder>(tubes[0])[0]);
            Run("MoveToLayer0");
            Assert.Equal("Layer0", Body(tubes[0]).Layer.Name);
            Assert.Equal("tube", Body(tubes[1]).Layer.Name);
        }

        /// <summary>
        /// No selection is made: every body goes to Layer0 and loses its classification, and the
        /// cleanup of empty layers is handed to the host as a script.
        /// </summary>
        [Fact]
        public void MoveAllToLayer0UnclassifiesEveryBodyAndAsksToRemoveTheEmptyLayers()
        {
            var tubes = NewRoundTubes();
            Run("MoveAllToLayer0");
            Assert.All(tubes, c => Assert.Equal("Layer0", Body(c).Layer.Name));
            Assert.All(tubes, c => Assert.Null(Host.Prop(c, "classification")));
            Assert.Equal("result = Layers.DeleteEmpties()", LastScript);
        }

        /// <summary>
        /// A layer named "Calque0" must not be taken for the default layer.
        /// </summary>
        [Fact]
        public void MoveAllToLayer0TakesLayer0WhenCalque0IsThereToo()
        {
            var tubes = NewRoundTubes();
            Layer.Create(Window.ActiveWindow.Document, "Calque0", System.Drawing.Color.Gray);
            Run("MoveAllToLayer0");
            Assert.All(tubes, c => Assert.Equal("Layer0", Body(c).Layer.Name));
        }

        /// <summary>
        /// Exactly one script is added, counted from before the run.
        /// </summary>
        [Fact]
        public void RemoveEmptyLayerHandsTheScriptToTheHost()
        {
            Host.NewWindow();
            int n = ScriptEnvironment.Commands.Count;
            Run("RemoveEmptyLayer");
            Assert.Equal(new[] { "result = Layers.DeleteEmpties()" }, ScriptEnvironment.Commands.Skip(n));
        }

        /// <summary>
        /// The face selects its body, and the other tube keeps its green.
        /// </summary>
        [Fact]
        public void SuppressColorClearsTheColourOfTheSelectedBodies()
        {
            var tubes = NewRoundTubes();
            Body(tubes[0]).SetColor(null, System.Drawing.Color.Green);
            Body(tubes[1]).SetColor(null, System.Drawing.Color.Green);
            Host.Select(EndFace(tubes[0]));
            Run("SuppressColor");
            Assert.Null(Body(tubes[0]).GetColor(null));
            Assert.Equal(System.Drawing.Color.Green, Body(tubes[1]).GetColor(null));
        }

        /// <summary>
        /// Inserting tubes leaves their paths as red curves. With one curve selected, only that one
        /// is cleared; with nothing selected, every curve is.
        /// </summary>
        [Fact]
        public void SuppressColorCurvesClearsTheSelectedCurvesElseAll()
        {
            NewSquareTubes(1, 0.6);
            var curves = Host.MainPart.Curves.ToArray();
            Assert.All(curves, c => Assert.Equal(System.Drawing.Color.Red, c.GetColor(null)));   // the paths of the inserted tubes
            Host.Select(curves[1]);
            Run("SuppressColorCurves");
            Assert.Equal(new System.Drawing.Color?[] { System.Drawing.Color.Red, null }, curves.Select(c => c.GetColor(null)));
            Host.Select();
            Run("SuppressColorCurves");
            Assert.All(curves, c => Assert.Null(c.GetColor(null)));
        }

        /// <summary>
        /// The face in the selection does not make the command clear every curve: only the selected
        /// curve loses its red.
        /// </summary>
        [Fact]
        public void SuppressColorCurvesClearsTheSelectedCurvesAmongOtherObjects()
        {
            var tubes = NewSquareTubes(1, 0.6);
            var curves = Host.MainPart.Curves.ToArray();
            Host.Select(EndFace(tubes[0]), curves[1]);
            Run("SuppressColorCurves");
            Assert.Equal(new System.Drawing.Color?[] { System.Drawing.Color.Red, null }, curves.Select(c => c.GetColor(null)));
        }

        /// <summary>
        /// The body of tube 0 goes, and one curve per edge appears in the main part. Lengths are
        /// sorted on both sides and compared within 1e-9 m, so the order of the new curves does not
        /// matter.
        /// </summary>
        [Fact]
        public void CopyEdgesTurnsTheEdgesOfTheBodyIntoCurvesAndRemovesIt()
        {
            var tubes = NewRoundTubes();
            int curves = Host.MainPart.Curves.Count;
            var edges = Body(tubes[0]).Edges.Select(e => e.Shape.Length).OrderBy(l => l).ToArray();
            Host.Select(Faces<Cylinder>(tubes[0])[0]);
            Run("CopyEdges");
            Assert.Empty(tubes[0].Content.Bodies);
            Assert.Single(tubes[1].Content.Bodies);
            Assert.Equal(edges, Host.MainPart.Curves.Skip(curves).Select(c => c.Shape.Length).OrderBy(l => l), new LengthComparer());
        }

        /// <summary>
        /// A tolerant comparison of lengths for Assert.Equal. GetHashCode returns 0 so that any two
        /// values reach Equals; a hash taken from the value would separate values that Equals,
        /// within 1e-9, calls equal.
        /// </summary>
        class LengthComparer : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double a) => 0;
        }

        /// <summary>
        /// Every curve of the main part ends on the one layer "Courbes", which is red and hidden.
        /// </summary>
        [Fact]
        public void LayerCurvePutsEveryCurveOnAHiddenRedLayer()
        {
            NewSquareTubes(1, 0.6);
            Run("LayerCurve");
            Layer layer = Host.MainPart.Curves.Select(c => c.Layer).Distinct().Single();
            Assert.Equal("Courbes", layer.Name);
            Assert.Equal(System.Drawing.Color.Red, layer.Color);
            Assert.False(layer.IsVisible);
        }

        /// <summary>
        /// A curve added inside the tube's own part is moved as well, so the command reaches curves
        /// below the main part too.
        /// </summary>
        [Fact]
        public void LayerCurveAlsoTakesTheCurvesInsideComponents()
        {
            var tubes = NewSquareTubes(1);
            DesignCurve.Create(tubes[0].Content.Master, CurveSegment.Create(Point.Origin, Point.Create(0, 0, 1)));
            Run("LayerCurve");
            Assert.All(Host.MainPart.GetDescendants<IDesignCurve>(), c => Assert.Equal("Courbes", c.Layer.Name));
        }

        /// <summary>
        /// Every curve, including those inside components, is deleted, while each tube keeps its
        /// body.
        /// </summary>
        [Fact]
        public void ProfilRemoveCurvesDeletesTheCurvesAndKeepsTheBodies()
        {
            var tubes = NewSquareTubes(1, 0.6);
            Run("ProfilRemoveCurves");
            Assert.Empty(Host.MainPart.GetDescendants<IDesignCurve>());
            Assert.All(tubes, c => Assert.Single(c.Content.Bodies));
        }

        #endregion

        #region F17 Host shortcuts

        /// <summary>
        /// Each shortcut runs exactly one host command, read from the journal entries added since
        /// the count. DrawTest also reports "test"; the others report nothing.
        /// </summary>
        [Theory]
        [InlineData("DrawLine", "Line", null)]
        [InlineData("DrawRectangle", "SmtRectangle", null)]
        [InlineData("DrawThreePointRectangle", "ThreePointRectangle", null)]
        [InlineData("DrawMode3D", "SetMode3D", null)]
        [InlineData("DrawTest", "SketchCreationRibbonGroup", "test")]
        [InlineData("Pull", "PullTool", null)]
        [InlineData("Move", "SmtMove", null)]
        [InlineData("Select", "Select", null)]
        public void AShortcutHandsOnToItsHostCommand(string command, string host, string message)
        {
            Host.NewWindow();
            int n = Command.Journal.Count;
            Assert.Equal(message == null ? new string[0] : new[] { message }, Run(command));
            Assert.Equal(new[] { host }, Command.Journal.Skip(n));
        }

        /// <summary>
        /// Both lines are deleted and redrawn as new curves with the same end points in the same
        /// order, and SetMode3D is the only host command run.
        /// </summary>
        [Fact]
        public void DrawMode3DCurvesDrawsTheCurvesAgainThenTurnsTo3D()
        {
            Host.NewWindow();
            var old = new[] { Host.Line(0, 0, 0, 1, 0, 0), Host.Line(0, 0, 0, 0, 1, 0) };
            int n = Command.Journal.Count;
            Run("DrawMode3DCurves");
            Assert.All(old, c => Assert.True(c.IsDeleted));
            Assert.Equal(old.Select(c => c.Shape.EndPoint), Host.MainPart.Curves.Select(c => c.Shape.EndPoint));
            Assert.Equal(new[] { "SetMode3D" }, Command.Journal.Skip(n));
        }

        #endregion

        #region F18 Windows, options, panels, property displays and selection handlers

        [Fact]
        public void FormAndActivationOpenTheirWindowsAndTheLicenceIsRefused()
        {
            Host.NewWindow();
            // Throws unless exactly one visible form has that name.
            Forms.Form Open(string name) => Forms.Application.OpenForms.Cast<Forms.Form>().Single(f => f.Name == name && f.Visible);
            Run("form");
            Open("Form1").Close();

            Run("activation");
            Forms.Form activation = Open("ActivationForm");
            var messages = new List<string>();
            Forms.Control Control(string name) => activation.Controls[name];
            // Clicks the activate button while AnsweringDialogs adds the text of each dialog to
            // messages.
            void Activate() => HostProgram.AnsweringDialogs<object>(() => { ((Forms.Button)Control("buttonActivate")).PerformClick(); return null; }, messages.Add);
            // Without a key, the status asks for one and no dialog opens, since messages holds
            // only the later refusal.
            Activate();
            Assert.Equal("Saisir une clé de licence", Control("labelStatus").Text);
            Control("textBoxKey").Text = "ABCD-1234";
            Activate();
            // With a key, the refusal text appears in exactly one dialog and then in the status
            // label.
            Assert.Equal(new[] { "License is not activated: 57" }, messages);
            Assert.Equal(messages[0], Control("labelStatus").Text);
            activation.Close();
        }

        /// <summary>
        /// The page loads the settings into its controls, and OnSave writes them where the commands
        /// read them. Saving a bar length of 1000 changes RapportTube's bar count.
        /// </summary>
        [Fact]
        public void TheOptionsPageLoadsAndSavesTheSettingsTheJobsRead()
        {
            var page = Application.OptionsPages.Single();
            Forms.Control control = page.CreateControl();
            Forms.Control Box(string name) => control.Controls.Find(name, true).Single();
            page.OnLoad(control);
            Assert.Equal("6000", Box("textBoxCostLongBarre").Text);
            Assert.Equal("Tube carré", Box("profilname_squaretube").Text);
            Assert.Equal("Blue", Box("CB_colorText").Text);

            // the saved settings (the user's configuration files), put back at once
            string root = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            // Maps each user.config file under the local application data folder to its text.
            Dictionary<string, string> Saved() => Directory.GetFiles(root, "user.config", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllText);
            var saved = Saved();
            try
            {
                Box("textBoxCostLongBarre").Text = "1000";
                Box("CB_colorText").Text = "#102030";
                try
                {
                    page.OnSave(control);
                    Assert.Contains(Saved(), f => f.Value.Contains("<value>1000</value>"));
                }
                finally
                {
                    // Files that existed before get their old text back; files OnSave created are
                    // deleted.
                    foreach (string file in Saved().Keys)
                        if (saved.TryGetValue(file, out string text))
                            File.WriteAllText(file, text);
                        else
                            File.Delete(file);
                }
                // The text "#102030" is stored as the colour with red 0x10, green 0x20 and blue
                // 0x30.
                Assert.Equal(System.Drawing.Color.FromArgb(0x10, 0x20, 0x30), Host.Settings["CB_colorText"]);
                var tubes = NewSquareTubes(1, 1, 0.6);
                Run("BomAll");
                Run("RapportTube");
                Assert.Equal("3", Host.Prop(tubes.Single(c => Host.Prop(c, "NbBarre") != null), "NbBarre"));   // 2600 mm in bars of 1000
            }
            finally
            {
                // After the files are put back, Reload reads the settings again, so the bar length
                // returns to 6000, as the last assert checks.
                Host.Settings.Reload();
                control.Dispose();
            }
            Assert.Equal("6000", Host.Settings["textBoxCostLongBarre"]);
        }

        /// <summary>
        /// The library holds three files. The panel lists the .scdoc and .stp files, but not
        /// notes.txt, with paths relative to the library folder. Running the command again removes
        /// the tab, unchecks the command and disposes the panel's control.
        /// </summary>
        [Fact]
        public void PanelProfilPersoOpensAPanelOfThePersonalProfilesThenClosesIt()
        {
            Host.NewWindow();
            Command command = Command.GetCommand("Weldments_v25r1.PanelProfilPerso");
            // The library lasts only for the first run; the list the panel built stays.
            using (Host.Library((Path.Combine("tube_carre", "40x40x3.stp"), ""), ("mon profil.scdoc", ""), ("notes.txt", "")))
                Run("PanelProfilPerso");
            PanelTab tab = PanelTab.GetTabs(command).Single();
            Assert.True(command.IsChecked);
            Assert.Equal(Panel.Profils, tab.Panel);
            var list = tab.Control.Controls.OfType<Forms.ListBox>().Single();
            Assert.Equal(new[] { "mon profil.scdoc", Path.Combine("tube_carre", "40x40x3.stp") }, list.Items.Cast<string>());

            Run("PanelProfilPerso");
            Assert.Empty(PanelTab.GetTabs(command));
            Assert.False(command.IsChecked);
            Assert.True(tab.Control.IsDisposed);
        }

        [Fact]
        public void ThePropertyDisplaysShowAndSetTheValuesOfCurvesFacesAndBodies()
        {
            var tubes = NewRoundTubes();
            SpaceClaim.Api.V22.Extensibility.PropertyDisplay Display(string category, string name) =>
                Application.PropertyDisplays.Single(d => d.Category == category && d.Name == name);
            DesignCurve circle = DesignCurve.Create(Host.MainPart, CurveSegment.Create(Circle.Create(Frame.World, 0.01)));
            // A circle of radius 10 mm: area π × 10² ≈ 314.159 mm², diameter 20 mm. A line has no
            // diameter, "x" is refused, and "30" makes the diameter 30 mm.
            Assert.Equal("314.159mm²", Display("Geometry", "Area").GetValue(circle));
            Assert.Equal("20mm", Display("Geometry", "Diameter").GetValue(circle));
            Assert.Null(Display("Geometry", "Diameter").GetValue(Host.MainPart.Curves.First()));   // a line
            Assert.False(Display("Geometry", "Diameter").SetValue(circle, "x"));
            Assert.True(Display("Geometry", "Diameter").SetValue(circle, "30"));
            Assert.Equal("30mm", Display("Geometry", "Diameter").GetValue(circle));

            IDesignFace end = EndFace(tubes[0]);
            // On the end face of a round tube, Profil reads "round" and FaceToConnect reads "oui";
            // a cylindrical wall face has no Profil value.
            Assert.Equal("null|round|oui|null", string.Join("|", new[] { "Diameter", "Profil", "FaceToConnect", "Type" }.Select(n => Display("Junction", n).GetValue(end))));
            Assert.Null(Display("Junction", "Profil").GetValue(Faces<Cylinder>(tubes[0])[0]));
            var messages = new List<string>();
            // Setting Type or Rotate opens a dialog whose text is the value given, and messages
            // collects it.
            HostProgram.AnsweringDialogs(() => (object)Display("Junction", "Type").SetValue(end, "Biseau"), messages.Add);
            HostProgram.AnsweringDialogs(() => (object)Display("Profil", "Rotate").SetValue(Body(tubes[0]), "True"), messages.Add);
            Assert.Equal(new[] { "Biseau", "True" }, messages);
            Assert.Equal("Biseau", Display("Junction", "Diameter").GetValue(end));
            Assert.Equal("True", Display("Profil", "Rotate").GetValue(Body(tubes[0])));
            // Rotate was set on the body of tube 0 only.
            Assert.Null(Display("Profil", "Rotate").GetValue(Body(tubes[1])));
        }

        /// <summary>
        /// Bends of 5 and 10 mm: the handler on the 10 mm bend offers both, and the one on the 5 mm
        /// bend offers only itself.
        /// </summary>
        [Fact]
        public void TheSelectionHandlersOfferTheSmallerBendsAndTheFormsOfTheSameType()
        {
            Host.NewWindow();
            Component sheet = SheetMetal("Tôle", 0.005, 0.01);
            var bends = sheet.Content.GetChildren<ICylindricalBend>().OrderBy(b => b.InnerRadius).ToArray();
            // Rounded to 9 decimals, since the radii come back from the modeller as computed
            // doubles.
            Assert.Equal(new[] { 0.005, 0.01 }, bends.Select(b => Math.Round(b.InnerRadius, 9)));
            Assert.EndsWith(": Bends smaller than or equal to 10mm (2)", Handlers(bends[1]));
            Assert.EndsWith(": Bends smaller than or equal to 5mm (1)", Handlers(bends[0]));

            // Each run of the star form handler makes one form on a planar face of the part's
            // first body. Two forms of the same type give the count 2.
            var star = Application.SheetMetalFormHandlers.Single(h => h.GetType().Name == "StarFormHandler");
            DesignFace substrate = sheet.Template.Bodies.First().Faces.First(f => f.Shape.Geometry is Plane);
            star.CreateForm(substrate, star.CreatePreview().Profile);
            star.CreateForm(substrate, star.CreatePreview().Profile);
            var forms = sheet.Content.Bodies.First().GetChildren<ISheetMetalForm>();
            Assert.Equal(2, forms.Count);
            Assert.EndsWith(": All forms of same type (2)", Handlers(forms.First()));
        }

        #endregion

        #region F19 Attributes and test commands

        /// <summary>
        /// A plain selection has no click point, and AttributeGet reports nothing. With a click,
        /// the end face reads "null" and a side face reads "no attribute".
        /// </summary>
        [Fact]
        public void AttributeAddTagsTheClickedFaceAndAttributeGetShowsItsCut()
        {
            var tubes = NewSquareTubes(1);
            IDesignFace end = EndFace(tubes[0]), side = Faces<Plane>(tubes[0]).First(f => !f.TryGetTextAttribute("profil", out _));
            Host.Select(end);
            Assert.Empty(Run("AttributeGet"));   // no point clicked
            SelectAt(end);
            Assert.Equal(new[] { "null" }, Run("AttributeGet"));
            SelectAt(side);
            Assert.Equal("no attribute", Run("AttributeGet").First());

            // Answering No to the question tags the clicked side face "pas de jonction". Run
            // through the host, the answer differs and the tag becomes "Coupe droite".
            Assert.Equal(new[] { "No junction", "Add attribute coupe droite ?", "No junction" }, Answer(Forms.DialogResult.No, "AttributeAdd"));
            Assert.True(side.TryGetTextAttribute("test", out string value) && value == "pas de jonction");
            Assert.Equal(new[] { "No junction", "Add attribute coupe droite ?", "Coupe droite" }, Run("AttributeAdd"));
            Assert.True(side.TryGetTextAttribute("test", out value) && value == "Coupe droite");
        }

        /// <summary>
        /// The first message names the clicked face's moniker. Answering No to the hole question
        /// leaves the face unchanged. Through Run, the hole is made: a "Cylinder" body is added, a
        /// Subtract call is recorded on the body's shape, and the face is reported as modified.
        /// </summary>
        [Fact]
        public void MonikerAttributeUpdateTellsWhetherTheHoleChangedTheFace()
        {
            var tubes = NewSquareTubes(1);
            IDesignFace end = EndFace(tubes[0]);
            SelectAt(end);
            Assert.Equal(new[] { "moniker : " + end.Master.Moniker, "Add Hole ?", "pas de modification" }, Answer(Forms.DialogResult.No, "MonikerAttributeUpdate"));
            Assert.Equal("face modification", Run("MonikerAttributeUpdate").Last());
            Assert.Equal(new[] { "solid", "Cylinder" }, tubes[0].Content.Master.Bodies.Select(b => b.Name));
            Assert.Contains("Subtract", end.Master.Parent.Shape.Calls);
        }

        /// <summary>
        /// Two end faces are selected. The unchanged volume and body count afterwards show that
        /// nothing was modified.
        /// </summary>
        [Fact]
        public void TouchIntersectReadsTwoFacesAndChangesNothing()
        {
            var tubes = NewRoundTubes();
            double volume = Body(tubes[0]).Shape.Volume;
            Host.Select(EndFace(tubes[0]), EndFace(tubes[1]));
            Assert.Empty(Run("TouchIntersect"));
            Assert.Equal(volume, Body(tubes[0]).Shape.Volume);
            Assert.Equal(2, Host.MainPart.GetDescendants<IDesignBody>().Count);
        }

        [Fact]
        public void TestUpToExtrudesTheFaceUpToThePlaneByScript()
        {
            var tubes = NewRoundTubes();
            // A datum plane at x = 2 facing X, 1 m beyond the end of tube 0, which runs from x = 0
            // to 1.
            DatumPlane plane = DatumPlane.Create(Host.MainPart, "Butée", Plane.Create(Frame.Create(Point.Create(2, 0, 0), Direction.DirX)));
            Host.Select(EndFace(tubes[0]), plane);
            Assert.Equal(new[] { "0", "1", "2" }, Run("TestUpTo"));
            // The script refers to the two selected items by index, in selection order.
            Assert.StartsWith("result = ExtrudeFaces.UpTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]), Direction.DirX, Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1])", LastScript);
            Assert.EndsWith(", ExtrudeFaceOptions())", LastScript);   // the options the script hands on are made in it
        }

        [Fact]
        public void TestUpToPlanAsksForADatumLineBetweenTwoFaces()
        {
            var tubes = NewRoundTubes();
            Host.Select(EndFace(tubes[0]), EndFace(tubes[1]));
            // Two faces selected give the single report "2" and a datum-line script over both
            // items.
            Assert.Equal(new[] { "2" }, Run("TestUpToPlan"));
            Assert.Equal("result = DatumLineCreator.Create(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0],Window.ActiveWindow.ActiveContext.Selection[1]), True)", LastScript);
        }

        [Fact]
        public void TestPlanAxeCylindrePutsPlanesAcrossTheAxisAtTheClickedPoint()
        {
            var tubes = NewRoundTubes();
            var cylinders = Faces<Cylinder>(tubes[0]);
            // The end face comes first, and the command stops on the first item in order that is
            // not cylindrical.
            SelectAt(EndFace(tubes[0]), cylinders[0]);
            Assert.Equal(new[] { "La sélection 1 doit être une face cylindrique" }, Run("TestPlanAxeCylindre"));

            SelectAt(cylinders);
            Assert.Empty(Run("TestPlanAxeCylindre"));
            var planes = tubes[0].Content.Master.DatumPlanes;
            // Six planes are added to the tube's own part, with the names the command gives them.
            Assert.Equal(new[] { "monplan1", "monplan2", "monplan5", "monplan6", "monplan7", "monplan8" }, planes.Select(p => p.Name));
            Frame frame = planes.Single(p => p.Name == "monplan6").Shape.Geometry.Frame;   // on the axis, below the clicked point
            // Tube 0 runs along X from 0 to 1, so the clicked point lies at x = 0.5 and its foot
            // on the axis is (0.5, 0, 0).
            Assert.Equal(0, (frame.Origin - Point.Create(0.5, 0, 0)).Magnitude, 9);
            Assert.True(frame.DirZ.IsParallel(Direction.DirX));
        }

        [Fact]
        public void TestPlanAxeCylindreTransformDrawsCirclesOnAPlaneAcrossTheAxis()
        {
            var tubes = NewRoundTubes();
            // Of the two cylinders, the outer wall has the larger area.
            IDesignFace outer = Faces<Cylinder>(tubes[0]).OrderBy(f => f.Shape.Area).Last();
            SelectAt(outer);
            int curves = Host.MainPart.Curves.Count;
            Assert.Single(Run("TestPlanAxeCylindreTransform"));
            Frame frame = tubes[0].Content.Master.DatumPlanes.Single(p => p.Name == "plan1").Shape.Geometry.Frame;
            Assert.Equal(0, Math.Sqrt(frame.Origin.Y * frame.Origin.Y + frame.Origin.Z * frame.Origin.Z), 9);   // on the axis
            var circles = Host.MainPart.Curves.Skip(curves).Select(c => c.Shape.GetGeometry<Circle>()).ToArray();
            // The first circle has the outer radius, 48.3 / 2 = 24.15 mm, and both circles are
            // centred on the origin of plan1, on the axis.
            Assert.Equal(new[] { 0.02415, 0.01415 }, circles.Select(c => Math.Round(c.Radius, 9)));
            Assert.All(circles, c => Assert.Equal(0, (c.Frame.Origin - frame.Origin).Magnitude, 9));
            // Two curves are also added to the tube's own part, besides those in the main part.
            Assert.Equal(2, tubes[0].Content.Master.Curves.Count);

            // on a tube moved from where it was drawn, the main part's circles stand where the tube does
            tubes[1].Master.Placement = Matrix.CreateTranslation(Vector.Create(0, 0, 0.5));
            SelectAt(Faces<Cylinder>(tubes[1]).OrderBy(f => f.Shape.Area).Last());
            curves = Host.MainPart.Curves.Count;
            Assert.Single(Run("TestPlanAxeCylindreTransform"));
            frame = tubes[1].Content.Master.DatumPlanes.Single(p => p.Name == "plan1").Shape.Geometry.Frame;
            // Each new circle is offset from the plane's origin, read in the part, by exactly the
            // 0.5 m placement.
            Assert.All(Host.MainPart.Curves.Skip(curves), c => Assert.Equal(0, (c.Shape.GetGeometry<Circle>().Frame.Origin - frame.Origin - Vector.Create(0, 0, 0.5)).Magnitude, 9));
        }

        /// <summary>
        /// With the planar faces of tube 0 selected, the command reports its component and part. It
        /// adds "plan" and "planMaster" to both the main part and the tube's part, plus a third
        /// component of the same part.
        /// </summary>
        [Fact]
        public void TestPlanAsmMasterShowsTheComponentAndAddsPlanesAndAnInstance()
        {
            var tubes = NewRoundTubes();
            Host.Select(Faces<Plane>(tubes[0]));
            string text = Run("TestPlanAsmMaster").Single();
            Assert.StartsWith("Component : Tube_48.3x3.2\nIComponent : Tube_48.3x3.2\nIPart : Tube_48.3x3.2", text);
            Assert.Equal(new[] { "plan", "planMaster" }, Host.MainPart.DatumPlanes.Select(p => p.Name));
            Assert.Equal(new[] { "plan", "planMaster" }, tubes[0].Content.Master.DatumPlanes.Select(p => p.Name));
            Assert.Equal(3, Host.Components.Length);
            Assert.Same(tubes[0].Content.Master, Host.Components.Last().Content.Master);
        }

        /// <summary>
        /// The copy is named "Copie", lands in tube 1's part, and has the same box centre as the
        /// source body.
        /// </summary>
        [Fact]
        public void TestCopyBodyOtherCompCopiesTheFirstBodyIntoTheOtherPart()
        {
            var tubes = NewRoundTubes();
            Host.Select(EndFace(tubes[0]), EndFace(tubes[1]));
            Assert.Equal(new[] { "Tube_48.3x3.2" }, Run("TestCopyBodyOtherComp"));
            DesignBody copy = tubes[1].Content.Master.Bodies.Single(b => b.Name == "Copie");
            Assert.Equal(Body(tubes[0]).Shape.GetBoundingBox(Matrix.Identity).Center, copy.Shape.GetBoundingBox(Matrix.Identity).Center);
        }

        /// <summary>
        /// Tube 0 is lifted 0.5 m while its body is centred at z = 0 in its part, so each matrix
        /// shows as a body at z = 0, −0.5 or +0.5. The placement and the inverse of the to-master
        /// transform move the body up; their counterparts move it down.
        /// </summary>
        [Fact]
        public void TestPlacementShowsTheBodyThroughEachPlacementMatrix()
        {
            var tubes = NewRoundTubes();
            tubes[0].Placement = Matrix.CreateTranslation(Vector.Create(0, 0, 0.5));
            Host.Select(Faces<Plane>(tubes[0]));
            Assert.Empty(Run("TestPlacement"));
            double Z(string name) => Host.MainPart.Bodies.Single(b => b.Name == name).Shape.GetBoundingBox(Matrix.Identity).Center.Z;
            Assert.Equal(new[] { 0, -0.5, 0.5, 0.5, -0.5 }, new[] { "test", "matrixTransformToMaster", "matrixTransformToMasterInverse", "matrixPlacement", "matrixPlacementInverse" }.Select(n => Math.Round(Z(n), 9)));
            Assert.Equal(new[] { "solid", "test" }, tubes[0].Content.Master.Bodies.Select(b => b.Name));
            Assert.Equal(0.5, Host.MainPart.DatumPlanes.Single(p => p.Name == "plan1").Shape.Geometry.Frame.Origin.Z, 9);
        }

        /// <summary>
        /// A copy of a tube body placed directly in the main part. Both cylinder commands work
        /// without a component, and their planes land in the main part.
        /// </summary>
        [Fact]
        public void TheCylinderPlaneTestsWorkOnABodyOfTheMainPart()
        {
            var tubes = NewRoundTubes();
            DesignBody body = DesignBody.Create(Host.MainPart, "Tube", Body(tubes[0]).Master.Shape.Copy());
            var cylinders = body.Faces.Where(f => f.Shape.Geometry is Cylinder).OrderBy(f => f.Shape.Area).ToArray();
            SelectAt(cylinders);
            Assert.Empty(Run("TestPlanAxeCylindre"));
            Assert.Equal(6, Host.MainPart.DatumPlanes.Count);
            // After ordering by area, cylinders[1] is the outer wall.
            SelectAt(cylinders[1]);
            Assert.Single(Run("TestPlanAxeCylindreTransform"));
            Assert.Equal(0, Host.MainPart.DatumPlanes.Single(p => p.Name == "plan1").Shape.Geometry.Frame.Origin.Y, 9);   // on the axis
        }

        /// <summary>
        /// Each selection below is one the commands cannot use. Most commands stop without a
        /// message, and the closing asserts show that no plane or body was added anywhere.
        /// </summary>
        [Fact]
        public void TheTestCommandsStopOnSelectionsTheyCannotUse()
        {
            var tubes = NewRoundTubes();
            IDesignFace end = EndFace(tubes[0]);
            IDesignFace[] cylinders = Faces<Cylinder>(tubes[0]);
            SelectAt(end);   // one item
            foreach (string name in new[] { "TestUpTo", "TestUpToPlan", "TestCopyBodyOtherComp", "TestPlanAsmMaster", "TestPlanAxeCylindre", "TestPlacement" })
                Assert.Empty(Run(name));
            SelectAt(end.Edges.First(), end);   // an edge first
            foreach (string name in new[] { "TestCopyBodyOtherComp", "TestPlanAsmMaster", "TestPlanAxeCylindre" })
                Assert.Empty(Run(name));
            Assert.Equal(new[] { "La sélection 1 doit être une face cylindrique" }, Run("TestPlanAxeCylindreTransform"));
            SelectAt(cylinders[0], end);   // a face of the other kind
            Assert.Equal(new[] { "La sélection 2 doit être une face cylindrique" }, Run("TestPlanAxeCylindre"));
            Assert.Empty(Run("TestPlanAsmMaster"));
            SelectAt(end, cylinders[0]);
            Assert.Empty(Run("TestPlacement"));
            Host.Select(EndFace(tubes[1]), cylinders[1]);   // picked in the tree: no point
            Assert.Equal(new[] { "La sélection 1 doit être une face cylindrique" }, Run("TestPlanAxeCylindre"));
            Host.Select(cylinders[1]);
            Assert.Empty(Run("TestPlanAxeCylindreTransform"));
            DesignBody body = DesignBody.Create(Host.MainPart, "Tube", Body(tubes[0]).Master.Shape.Copy());
            Host.Select(body.Faces.Where(f => f.Shape.Geometry is Plane).ToArray());   // a body of the main part
            Assert.Empty(Run("TestPlacement"));
            Assert.Empty(Run("TestPlanAsmMaster"));
            Assert.Empty(Host.MainPart.DatumPlanes);
            Assert.Empty(tubes[0].Content.Master.DatumPlanes);
            Assert.Single(Host.MainPart.Bodies);
        }

        #endregion
    }
}
