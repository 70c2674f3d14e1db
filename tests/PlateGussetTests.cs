/*
 * Tests for the gusset, end-cap and base-plate commands, run against a test host that draws lines,
 * selects objects and executes commands by name. Each test opens a new window and inserts square
 * or round tubes by selecting a line and running an insert command with a profile size. It sets
 * the tool's spin, text and check boxes inside a using block that restores them, starts the tool
 * and runs its validate command on chosen faces. It then checks the new body's volume in cubic
 * millimetres, its bounding box in metres, the scripts recorded during the run and the component,
 * layer or parent that received the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;
using Xunit;

namespace Weldments.Tests
{
    /// <summary>Gussets (F7), end caps (F8) and base plates (F9) on tubes inserted by the F1 commands.</summary>
    public class PlateGussetTests
    {
        /// <summary>
        /// Prefix joined to every short command name before lookup or execution.
        /// </summary>
        const string P = "Weldments_v25r1.";
        /// <summary>
        /// The exact script line the gusset, end-cap and dimensioned-plate commands are expected to
        /// record, compared as the whole list of new scripts.
        /// </summary>
        const string MoveToComponent = "result = ComponentHelper.MoveBodiesToComponent(Selection.GetActive())";

        #region Helpers

        /// <summary>A 40x40x3 square tube along the line (metres); its body, as the component shows it.</summary>
        static IDesignBody Square(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            // The line is drawn and selected first because Insert builds the tube from the current
            // selection.
            Host.Select(Host.Line(x1, y1, z1, x2, y2, z2));
            return Insert("InsertSquareDrawValidate", "InsertSquareDrawType", "40x40x3");
        }

        /// <summary>Inserts the selected paths with the size picked in the combo box (put back after); the last body.</summary>
        static IDesignBody Insert(string validate, string combo, string size)
        {
            // The combo's text is saved so the finally block can put it back even when the
            // validate command throws, and later inserts start from the same size.
            string old = Command.GetCommand(P + combo).Text;
            Host.Set(P + combo, size);
            try { Host.Execute(P + validate); }
            finally { Host.Set(P + combo, old); }
            // Relies on the insert adding its component last with exactly one body; Single throws
            // if there are none or several.
            return Host.Components.Last().Content.Bodies.Single();
        }

        /// <summary>The outermost planar face of the body whose outward normal is (x, y, z).</summary>
        static IDesignFace Face(IDesignBody body, double x, double y, double z)
        {
            var n = Direction.Create(x, y, z);
            // A reversed face's plane normal points inward, so it is negated before comparing with
            // n. Matching faces are then ranked by how far their box centre lies along n, so a
            // tube's outer wall beats its inner wall. Example: on the 40x40x3 column with n =
            // (1,0,0), the outer wall sits at x 0.02 and the inner at 0.017.
            return body.Faces.Where(f => f.Shape.Geometry is Plane p && (f.Shape.IsReversed ? -p.Frame.DirZ : p.Frame.DirZ) == n)
                .OrderByDescending(f => Vector.Dot(f.Shape.GetBoundingBox(Matrix.Identity).Center.Vector, n)).First();
        }

        /// <summary>A column along Z at the origin and a beam along X against it at 0.5 m: the beam's bottom face and the column's face under it.</summary>
        static (IDesignFace bottom, IDesignFace side) Corner()
        {
            // A 1 m column standing on the origin.
            var column = Square(0, 0, 0, 0, 0, 1);
            // The beam starts at x 0.02, the column's outer wall, so its end meets the column at
            // 0.5 m height.
            var beam = Square(0.02, 0, 0.5, 1, 0, 0.5);
            // The beam's downward face at z 0.48 and the column's +X wall it meets; the gusset
            // commands take these two faces.
            return (Face(beam, 0, 0, -1), Face(column, 1, 0, 0));
        }

        /// <summary>Types into the spin, text and check boxes as the user does; disposing puts them back.</summary>
        static IDisposable Boxes(params (string name, object value)[] values)
        {
            // State, text and checked flag are all captured before any change, so the restore puts
            // back all three on each named command.
            var old = values.Select(v => Command.GetCommand(P + v.name)).Select(c => (c, c.ControlState, c.Text, c.IsChecked)).ToList();
            foreach (var (name, value) in values)
            {
                var c = Command.GetCommand(P + name);
                // The value's type picks the control: a bool sets the check box, a string the text
                // box, and anything else, such as the int 40, is converted to double for a spin
                // box.
                if (value is bool check)
                    c.IsChecked = check;
                else if (value is string text)
                    c.Text = text;
                else
                {
                    var s = (SpinBoxState)c.ControlState;
                    // The spin box keeps its current minimum and maximum; only the value changes.
                    c.ControlState = SpinBoxState.Create(Convert.ToDouble(value), s.MinimumValue, s.MaximumValue);
                }
            }
            return new Host.Undo(() => old.ForEach(o => { o.c.ControlState = o.ControlState; o.c.Text = o.Text; o.c.IsChecked = o.IsChecked; }));
        }

        /// <summary>Runs the tool command and checks that its guide offers the validate command.</summary>
        static Tool StartTool(string tool, string validate)
        {
            Host.Execute(P + tool);
            Tool active = Window.ActiveWindow.ActiveTool;
            Assert.Contains(Command.GetCommand(P + validate), active.ToolGuideLayout.Commands);
            return active;
        }

        /// <summary>Runs the validate command on the selection; the body it made, by name, and the scripts it ran.</summary>
        static (IDesignBody body, List<string> scripts) Validate(string command, string bodyName, params IDocObject[] selection)
        {
            Host.Select(selection);
            // The recorded-script count before the run, so Skip later returns only the scripts
            // this command added.
            int scripts = ScriptEnvironment.Commands.Count;
            // The command must return no messages; the unfinished commands tested further down
            // return one.
            Assert.Empty(Host.Execute(P + command));
            // Exactly one body in the whole part may carry the name, which is why tests delete the
            // previous body before validating again.
            var body = Host.MainPart.GetDescendants<IDesignBody>().Single(b => b.Name == bodyName);
            return (body, ScriptEnvironment.Commands.Skip(scripts).ToList());
        }

        /// <summary>
        /// Volume in cubic metres times 1e9 gives cubic millimetres; a 4800 mm³ gusset reads 4.8e-6
        /// m³.
        /// </summary>
        static double Mm3(IDesignBody body) => body.Shape.Volume * 1e9;

        static void AssertBox(IDesignBody body, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            Box box = body.Shape.GetBoundingBox(Matrix.Identity);
            Assert.Equal(Point.Create(x0, y0, z0), box.MinCorner);
            Assert.Equal(Point.Create(x1, y1, z1), box.MaxCorner);
        }

        /// <summary>
        /// Replaces a host setting and returns the old value so the caller can restore it in a
        /// finally block.
        /// </summary>
        static object Setting(string name, object value)
        {
            var settings = Host.Settings;
            object old = settings[name];
            settings[name] = value;
            return old;
        }

        #endregion

        #region F7 gussets

        [Fact]
        public void GoussetPutsATriangleOnTheEdgeNearestTheClickBetweenTheTwoFaces()
        {
            Host.NewWindow();
            var (bottom, side) = Corner();
            using (Boxes(("GoussetLongueur", 40), ("GoussetLongueur2", 30), ("GoussetEp", 8)))
            {
                Tool tool = StartTool("Gousset", "GoussetValidate");
                // The click lies on the beam's bottom face at z 0.48, 5 mm from the column.
                tool.Click(bottom, Point.Create(0.025, 0.005, 0.48)); // near the column
                var (gusset, scripts) = Validate("GoussetValidate", "Gousset plat", bottom, side);
                // Right triangle with legs 40 and 30 mm, 8 mm thick: 0.5 × 40 × 30 × 8 = 4800 mm³.
                Assert.Equal(0.5 * 40 * 30 * 8, Mm3(gusset), 3);
                // The 8 mm thickness is centred on the tube axis, giving y from -0.004 to 0.004.
                AssertBox(gusset, 0.02, -0.004, 0.44, 0.05, 0.004, 0.48); // Longueur down the beam's normal, Longueur2 out along the column's
                Assert.Equal(new[] { MoveToComponent }, scripts);
                // After validation the new gusset is left as the only selected object.
                Assert.Equal(new IDocObject[] { gusset }, Window.ActiveWindow.ActiveContext.Selection);

                // clicked near the beam's far end: the gusset stands on that end's edge
                gusset.Delete();
                // The new click lies 5 mm from the beam's free end at x 1.
                tool.Click(bottom, Point.Create(0.995, -0.005, 0.48));
                // Same triangle, now spanning x 1 to 1.03 beyond the beam's end.
                AssertBox(Validate("GoussetValidate", "Gousset plat", bottom, side).body, 1, -0.004, 0.44, 1.03, 0.004, 0.48);
            }
        }

        [Fact]
        public void GoussetPlatCutsTheChamferAndTheReturnsOffThePlate()
        {
            Host.NewWindow();
            var (bottom, side) = Corner();
            using (Boxes(("GoussetPlatLongueur", 100), ("GoussetPlatLongueur2", 80), ("GoussetPlatEp", 6), ("GoussetPlatChanfrein", 10), ("GoussetPlatRetour", 15)))
            {
                StartTool("GoussetPlat", "GoussetPlatValidate");
                var (gusset, scripts) = Validate("GoussetPlatValidate", "Gousset plat", bottom, side);
                // outline (along the beam's normal, along the column's): (10,0) (100,0) (100,15) (15,80) (0,80) (0,10)
                Assert.Equal(5187.5 * 6, Mm3(gusset), 3);
                // The 80 mm leg runs from x 0.02 to 0.10 and the 100 mm leg from z 0.48 down to
                // 0.38. The area is 8000 minus the 10 mm chamfer (50) minus the cut corner 0.5 ×
                // 85 × 65 (2762.5), leaving 5187.5 mm².
                AssertBox(gusset, 0.02, -0.003, 0.38, 0.10, 0.003, 0.48);
                Assert.Equal(new[] { MoveToComponent }, scripts);
            }
        }

        [Fact]
        public void GoussetSimpleRunsItsFirstLengthAlongTheFirstFaceSelected()
        {
            Host.NewWindow();
            var (bottom, side) = Corner();
            using (Boxes(("GoussetSimpleLongueur", 50), ("GoussetSimpleLongueur2", 40), ("GoussetSimpleEp", 4)))
            {
                StartTool("GoussetSimple", "GoussetSimpleValidate");
                // The column face is selected first, so the 50 mm length runs along its +X normal
                // (x 0.02 to 0.07) and the 40 mm one down from the beam (z 0.44 to 0.48).
                var (gusset, scripts) = Validate("GoussetSimpleValidate", "Gousset simple", side, bottom);
                Assert.Equal(0.5 * 50 * 40 * 4, Mm3(gusset), 3);
                AssertBox(gusset, 0.02, -0.002, 0.44, 0.07, 0.002, 0.48);
                Assert.Equal(new[] { MoveToComponent }, scripts);
            }
        }

        #endregion

        #region F8 end caps

        [Fact]
        public void EmboutSimpleClosesTheEndFaceInsideTheGap()
        {
            Host.NewWindow();
            var tube = Square(0, 0, 0, 0, 0, 1);
            using (Boxes(("EmboutSimpleGap", 3), ("EmboutSimpleEpTextBox", "4"), ("EmboutSimpleRound", 5)))
            {
                StartTool("EmboutSimple", "EmboutSimpleValidate");
                var (cap, scripts) = Validate("EmboutSimpleValidate", "Embout", Face(tube, 0, 0, 1));
                // The 40 mm outer size less the 3 mm gap on each side gives a 34 mm square; 34 ×
                // 34 × 4 = 4624 mm³.
                Assert.Equal(34 * 34 * 4, Mm3(cap), 3);
                AssertBox(cap, -0.017, -0.017, 1, 0.017, 0.017, 1.004); // outside the tube, on its end
                // The Round box's value leads to exactly one edge-rounding call on the cap's
                // shape.
                Assert.Equal(new[] { "RoundEdges" }, cap.Master.Shape.Calls);
                Assert.Equal(new[] { MoveToComponent }, scripts);
                // a decimal comma as a French user types it
                cap.Delete();
                // The text "2,5" must read as 2.5 mm, so the cap's top sits at 1.0025.
                using (Boxes(("EmboutSimpleEpTextBox", "2,5")))
                    AssertBox(Validate("EmboutSimpleValidate", "Embout", Face(tube, 0, 0, 1)).body, -0.017, -0.017, 1, 0.017, 0.017, 1.0025);
            }
        }

        [Fact]
        public void EmboutRondClosesTheRoundTubeInsideTheGap()
        {
            Host.NewWindow();
            Host.Select(Host.Line(1, 0, 0, 1, 0, 1));
            // A round tube of 48.3 mm outer diameter along the vertical line at x 1.
            var tube = Insert("InsertTubeDrawValidate", "InsertTubeProfilType", "48.3x3.2");
            using (Boxes(("EmboutRondGapTextBox", "3"), ("EmboutRondEpTextBox", "5")))
            {
                StartTool("EmboutRond", "EmboutRondValidate");
                var (cap, scripts) = Validate("EmboutRondValidate", "Embout", Face(tube, 0, 0, 1));
                // Outer radius 24.15 mm less the 3 mm gap gives 21.15 mm; the disc is 5 mm thick,
                // checked to the nearest mm³.
                Assert.Equal(Math.PI * 21.15 * 21.15 * 5, Mm3(cap), 0);
                AssertBox(cap, 1 - 0.02115, -0.02115, 1, 1 + 0.02115, 0.02115, 1.005);
                Assert.Equal(new[] { MoveToComponent }, scripts);
            }
        }

        #endregion

        #region F9 base plates

        [Fact]
        public void PlatineMakesThePlatePartWithItsHolesOnTheLayerPlate()
        {
            Host.NewWindow();
            var foot = Face(Square(0, 0, 0, 0, 0, 1), 0, 0, -1);
            using (Boxes(("PlatineLongueur", 150), ("PlatineLargeur", 120), ("PlatineHauteur", 20), ("PlatineDiametre", 16), ("PlatineDist", 20),
                ("PlatinePercage", true), ("PlatineHoleDegazage", true), ("PlatineConge", true)))
            {
                StartTool("Platine", "PlatineValidate");
                // The plate goes under the foot face at z 0, so it spans z from -0.02 to 0.
                var (plate, scripts) = Validate("PlatineValidate", "Platine", foot);
                // Unlike the gussets and caps, this command records no script.
                Assert.Empty(scripts);
                IComponent component = Host.Components.Last();
                Assert.Equal("Platine", component.Content.Name);
                // The body found by name and the new component's body share one master.
                Assert.Same(plate.Master, component.Content.Bodies.Single().Master);
                Assert.Equal("platine", component.Content.Master.CustomProperties["classification"].Value);
                Assert.Equal("150x120x20", component.Content.Master.CustomProperties["Longueur"].Value);
                Assert.Equal("plate", plate.Layer.Name);
                Assert.Contains(Window.ActiveWindow.Document.Layers, l => l.Name == "plate" && l.Color == System.Drawing.Color.Green);
                // four holes 16 mm at 20 mm from the sides, four degassing holes of the tube's inner radius at its corners
                Assert.Equal(150 * 120 * 20 - 4 * Math.PI * (64 + 9) * 20, Mm3(plate), 1);
                // The 150 mm length lies along Y (±0.075) and the 120 mm width along X (±0.06).
                Assert.Equal(Point.Create(-0.06, -0.075, -0.02), plate.Shape.GetBoundingBox(Matrix.Identity).MinCorner);
                // Each cylindrical face gives its radius and absolute axis offsets, so the four
                // symmetric copies of a hole collapse to one entry.
                var holes = plate.Shape.Faces.Select(f => f.Geometry).OfType<Cylinder>().Select(c => (c.Radius, Math.Abs(c.Frame.Origin.X), Math.Abs(c.Frame.Origin.Y))).Distinct().ToList();
                // Rounding to six decimals removes floating noise before Distinct. The mounting
                // holes sit 20 mm in from the sides (60 - 20, 75 - 20), and the 3 mm degassing
                // holes sit at 14 mm, 3 mm inside the tube's 17 mm inner half-width.
                Assert.Equal(new[] { (0.008, 0.04, 0.055), (0.003, 0.014, 0.014) }, holes.Select(h => (Math.Round(h.Item1, 6), Math.Round(h.Item2, 6), Math.Round(h.Item3, 6))).Distinct());
                Assert.Equal(new[] { "RoundEdges" }, plate.Master.Shape.Calls);
            }
        }

        [Fact]
        public void PlatineDegassingHolesSitAtTheCornersOfAnEndFaceFacingX()
        {
            Host.NewWindow();
            // The tube runs along X, so its end face at x 1 faces +X and the plate lies in the YZ
            // plane.
            var end = Face(Square(0, 0, 0, 1, 0, 0), 1, 0, 0);
            using (Boxes(("PlatineLongueur", 150), ("PlatineLargeur", 120), ("PlatineHauteur", 20),
                ("PlatinePercage", false), ("PlatineHoleDegazage", true), ("PlatineConge", false)))
            {
                var plate = Validate("PlatineValidate", "Platine", end).body;
                // For a plate facing X, hole positions are read from Y and Z; with drilling off,
                // only degassing holes remain.
                var holes = plate.Shape.Faces.Select(f => f.Geometry).OfType<Cylinder>().Select(c => (Math.Round(c.Radius, 6), Math.Round(Math.Abs(c.Frame.Origin.Y), 6), Math.Round(Math.Abs(c.Frame.Origin.Z), 6))).Distinct();
                Assert.Equal(new[] { (0.003, 0.014, 0.014) }, holes);
            }
        }

        [Fact]
        public void PlatineDimensionTakesTheFaceSizeAndTheScriptSetting()
        {
            Host.NewWindow();
            var top = Face(Square(0, 0, 0, 0, 0, 1), 0, 0, 1);
            // Turns on the plate-script setting, which this test expects to make the command
            // record MoveToComponent and leave the plate in the main part.
            object script = Setting("checkBoxPlatineScript", true);
            try
            {
                using (Boxes(("PlatineLongueur", 40), ("PlatineLargeur", 40), ("PlatineHauteur", 10), ("PlatineDiametre", 10), ("PlatineDist", 10),
                    ("PlatinePercage", true), ("PlatineHoleDegazage", false), ("PlatineConge", false)))
                {
                    var (plate, scripts) = Validate("PlatineDimension", "Platine", top);
                    // The plate takes the 40 × 40 top face's size with four 10 mm holes (r² = 25)
                    // through 10 mm.
                    Assert.Equal(40 * 40 * 10 - 4 * Math.PI * 25 * 10, Mm3(plate), 1); // the face's size; the holes from the boxes
                    // Placed on the top face at z 1 and extending 10 mm upward.
                    AssertBox(plate, -0.02, -0.02, 1, 0.02, 0.02, 1.01);
                    Assert.Same(Host.MainPart, plate.Parent);
                    Assert.Equal(new[] { MoveToComponent }, scripts);
                    // with the boxes' own sizes the holes stay on the plate, at Dist from its sides
                    plate.Delete();
                    // Larger length and width boxes must change nothing, as the next two asserts
                    // show.
                    using (Boxes(("PlatineLongueur", 150), ("PlatineLargeur", 120)))
                        plate = Validate("PlatineDimension", "Platine", top).body;
                    Assert.Equal(40 * 40 * 10 - 4 * Math.PI * 25 * 10, Mm3(plate), 1);
                    AssertBox(plate, -0.02, -0.02, 1, 0.02, 0.02, 1.01);
                }
            }
            finally
            {
                // Runs even if an assert fails, so other tests see the original setting.
                Setting("checkBoxPlatineScript", script);
            }
        }

        [Fact]
        public void RefreshSizesThePlateFromTheFaceAndTheDistance()
        {
            Host.NewWindow();
            var column = Square(0, 0, 0, 0, 0, 0.2);
            using (Boxes(("PlatineLongueur", 150), ("PlatineLargeur", 120), ("PlatineDistance", 30)))
            {
                // Reads a spin box's current value after refresh has written it.
                Func<string, double> value = name => ((SpinBoxState)Command.GetCommand(P + name).ControlState).Value;
                Host.Select(Face(column, 0, 0, -1));
                Host.Execute(P + "refresh");
                // The 40 × 40 bottom face plus the 30 mm distance gives 70 × 70.
                Assert.Equal((70, 70), (value("PlatineLongueur"), value("PlatineLargeur")));
                Host.Select(Face(column, 1, 0, 0)); // 200 x 28: the longer side is the length
                Host.Execute(P + "refresh");
                // 200 + 30 = 230 for the length and 28 + 30 = 58 for the width.
                Assert.Equal((230, 58), (value("PlatineLongueur"), value("PlatineLargeur")));
                Host.Select(Face(Square(1, 0, 0, 1, 0, 1), 1, 0, 0)); // 1000 x 28: held to the length's largest size
                Host.Execute(P + "refresh");
                // 1000 + 30 = 1030 would exceed the length box's limit, so it stays at 400.
                Assert.Equal((400, 58), (value("PlatineLongueur"), value("PlatineLargeur")));
            }
        }

        [Fact]
        public void PlatinePartPutsARoundedPlateWithFourHolesOnEachFaceInItsOwnComponentAndStartsAgain()
        {
            Host.NewWindow();
            // Two columns at x 0 and x 0.3; their bottom faces are the feet.
            var feet = new[] { Face(Square(0, 0, 0, 0, 0, 1), 0, 0, -1), Face(Square(0.3, 0, 0, 0.3, 0, 1), 0, 0, -1) };
            using (Boxes(("PlatinePartLongueur", 200), ("PlatinePartLargeur", 150), ("PlatinePartHauteur", 10), ("PlatinePartRayon", 20), ("PlatinePartDiameter", 20)))
            {
                Tool tool = StartTool("PlatinePart", "PlatinePartValidate");
                foreach (var foot in feet)
                {
                    Host.Select(foot);
                    // The command returns this message even when it makes a plate.
                    Assert.Equal(new[] { "En cours de dev..." }, Host.Execute(P + "PlatinePartValidate"));
                }
                var plates = Host.Components.Where(c => c.Content.Name == "plate_round").Select(c => c.Content.Bodies.Single()).ToList();
                Assert.Equal(2, plates.Count);
                for (int i = 0; i < 2; i++)
                {
                    // 200 x 150 less the four rounded corners (r 20) and four holes (d 20) at their centres
                    Assert.Equal(200 * 150 * 10 - 4 * (400 - Math.PI * 100) * 10 - 4 * Math.PI * 100 * 10, Mm3(plates[i]), 1);
                    // under its foot's bottom face, centred on it
                    Box box = plates[i].Shape.GetBoundingBox(Matrix.Identity);
                    // Centred under each foot, 10 mm thick below z 0, so the centre sits at z
                    // -0.005.
                    Assert.Equal(Point.Create(0.3 * i, 0, -0.005), box.Center);
                    // Sizes are sorted so the check holds whichever axis carries the length.
                    Assert.Equal(new[] { 10.0, 150, 200 }, new[] { box.Size.X, box.Size.Y, box.Size.Z }.Select(d => Math.Round(d * 1000, 6)).OrderBy(d => d));
                }
                Assert.DoesNotContain(Host.MainPart.Bodies, b => b.Name == "plate");

                // nothing, an edge or a hole's curved face selected: no plate
                IDesignFace hole = plates[0].Faces.First(f => f.Shape.Geometry is Cylinder);
                // An empty selection, an edge and a cylindrical face are each rejected, so the
                // component count stays at two.
                foreach (var selection in new[] { new IDocObject[0], new IDocObject[] { hole.Edges.First() }, new IDocObject[] { hole } })
                {
                    Host.Select(selection);
                    Assert.Equal(new[] { "En cours de dev..." }, Host.Execute(P + "PlatinePartValidate"));
                }
                Assert.Equal(2, Host.Components.Count(c => c.Content.Name == "plate_round"));
                // After validating, the tool is replaced by a new instance of the same type.
                Assert.NotSame(tool, Window.ActiveWindow.ActiveTool);
                Assert.Equal(tool.GetType(), Window.ActiveWindow.ActiveTool.GetType());
            }
        }

        [Fact]
        public void PlatineChanfreinDrawsTheChamferedOutlineOnTheFace()
        {
            Host.NewWindow();
            var foot = Face(Square(0, 0, 0, 0, 0, 1), 0, 0, -1);
            using (Boxes(("PlatineChanfreinLongueur", 200), ("PlatineChanfreinLargeur", 150), ("PlatineChanfreinDimension", 20)))
            {
                StartTool("PlatineChanfrein", "PlatineChanfreinValidate");
                // With nothing selected, the curve count must stay at the single curve already in
                // the part.
                Host.Select();
                Assert.Equal(new[] { "En cours de dev..." }, Host.Execute(P + "PlatineChanfreinValidate"));
                Assert.Single(Host.MainPart.Curves);
                Host.Select(foot);
                Assert.Equal(new[] { "En cours de dev..." }, Host.Execute(P + "PlatineChanfreinValidate"));
                // Curves beyond the first are taken as the drawn outline.
                var outline = Host.MainPart.Curves.Skip(1).Select(c => c.Shape).ToList();
                Assert.Equal(8, outline.Count);
                // Four straight sides of 200 - 40 = 160 and 150 - 40 = 110 mm, plus four 20 × 20
                // chamfers of 20√2 each.
                Assert.Equal(2 * 160 + 2 * 110 + 4 * 20 * Math.Sqrt(2), outline.Sum(c => c.Length) * 1000, 6);
                Assert.All(outline, c => Assert.Equal(0, c.StartPoint.Z, 9));
                // The outline's largest corner at (0.1, 0.075) shows it is centred on the foot,
                // whose centre is at the origin.
                Assert.Equal(Point.Create(0.1, 0.075, 0), Box.Create(outline.Select(c => c.StartPoint)).MaxCorner);
            }
        }

        #endregion

        #region Selection checks

        [Fact]
        public void ValidateButtonsWaitForTheFacesTheirJobsNeedAndToolsPromptForAndPickOnlyFaces()
        {
            Host.NewWindow();
            var (bottom, side) = Corner();
            // Selections by index: nothing, one face, two faces, and a whole body.
            var selections = new[] { new IDocObject[0], new IDocObject[] { bottom }, new IDocObject[] { bottom, side }, new IDocObject[] { bottom.Parent } };
            var enabledFor = new Dictionary<string, bool[]>
            {
                { "GoussetValidate", new[] { false, false, true, false } },
                { "GoussetPlatValidate", new[] { false, false, true, false } },
                { "GoussetSimpleValidate", new[] { false, false, true, false } },
                { "EmboutSimpleValidate", new[] { false, true, false, false } },
                { "EmboutRondValidate", new[] { false, true, false, false } },
                { "PlatineChanfreinValidate", new[] { false, true, false, false } },
                { "PlatineValidate", new[] { false, true, true, false } },
                { "PlatineDimension", new[] { false, true, true, false } },
            };
            foreach (var pair in enabledFor)
                for (int i = 0; i < selections.Length; i++)
                {
                    Host.Select(selections[i]);
                    Command command = Command.GetCommand(P + pair.Key);
                    // Update is called before reading IsEnabled so the state reflects the
                    // selection just made.
                    command.Update();
                    Assert.True(pair.Value[i] == command.IsEnabled, $"{pair.Key} with selection {i}");
                }

            // Expected status prompts; the two unfinished plate tools show none.
            string two = "Sélectionner deux faces puis valider", end = "Sélectionner une face d'extrémité puis valider";
            var prompts = new Dictionary<string, string>
            {
                { "Gousset", two }, { "GoussetPlat", two }, { "GoussetSimple", two }, { "EmboutSimple", end }, { "EmboutRond", end },
                { "Platine", "Sélectionner une face puis valider" }, { "PlatinePart", null }, { "PlatineChanfrein", null },
            };
            foreach (var (tool, prompt) in prompts.Select(p => (p.Key, p.Value)))
            {
                Host.Execute(P + tool);
                Assert.Equal(prompt, Window.ActiveWindow.ActiveTool.StatusText);
                // Each tool's Adjust keeps a face as picked and returns null for a body, so only
                // faces can be picked.
                Assert.Same(bottom, Window.ActiveWindow.ActiveTool.Adjust(bottom));
                Assert.Null(Window.ActiveWindow.ActiveTool.Adjust(bottom.Parent));
            }
        }

        #endregion
    }
}
