/*
 * Drives the add-in's sweep, bent-tube, Croquage and library-profile commands through the test
 * host, then checks the solids they leave behind. Each test opens a new window, draws lines and
 * arcs, and selects them. It sets a size combo, spin box or Balayage choice through the disposable
 * Setting helper, runs a validate command, and compares component counts, names, layers and
 * volumes. The expected volumes are a section area times a path length worked out in the test.
 * Settings are restored on dispose, so one test's choices do not carry into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Host;
using Xunit;

namespace Weldments.Tests
{
    /// <summary>Single sweeps along chains of curves, bent and notched tubes, and profiles read from the library (F2, F3).</summary>
    public class LibraryAndSweepTests
    {
        /// <summary>
        /// Name of the square tube size combo. It serves both as the sizes argument of Sweep and as
        /// a command given straight to Setting.
        /// </summary>
        const string Square = "Weldments_v25r1.InsertSquareDrawType";

        #region Helpers

        /// <summary>Section of a square or rectangle tube as the add-in draws it: outer corners of radius 2t, inner ones of t.</summary>
        static double TubeArea(double h, double w, double t) => h * w - (h - 2 * t) * (w - 2 * t) - 3 * (4 - Math.PI) * t * t;

        /// <summary>
        /// Arcs lie in z = 0 and turn about +Z from start to end. For example, Arc(0, 0, 1, 0, 0,
        /// 1) is the quarter of the unit circle from (1, 0) to (0, 1), of length π/2.
        /// </summary>
        static DesignCurve Arc(double cx, double cy, double sx, double sy, double ex, double ey) =>
            DesignCurve.Create(Host.MainPart, CurveSegment.CreateArc(Point.Create(cx, cy, 0), Point.Create(sx, sy, 0), Point.Create(ex, ey, 0), Direction.DirZ));

        /// <summary>
        /// The bound scales with the expected value, so the default accepts 1 % either way. An
        /// expected value of 0 gives a bound of 0, and then only an exact 0 passes.
        /// </summary>
        static void AssertNear(double expected, double actual, double relative = 0.01) =>
            Assert.True(Math.Abs(actual - expected) <= relative * Math.Abs(expected), $"expected {expected}, got {actual}");

        /// <summary>Sets a combo, spin or text box for the test; disposing puts the old state back (commands are shared).</summary>
        static IDisposable Setting(string command, string text)
        {
            // The command is looked up once, so the same object is changed and later restored.
            var c = Command.GetCommand(command);
            // Both the control state and the text are captured before any change, because a spin
            // box keeps its value in the state while combos and text boxes keep it in the text.
            var state = c.ControlState;
            string old = c.Text;
            // A spin box gets a new state with the parsed value and its old minimum and maximum.
            // Any other control is set by its text through the host.
            if (state is SpinBoxState spin)
                c.ControlState = SpinBoxState.Create(double.Parse(text), spin.MinimumValue, spin.MaximumValue);
            else
                Host.Set(command, text);
            // Disposing the returned object puts back both the old state and the old text, in that
            // order. This keeps a later test from inheriting this one's value.
            return new Host.Undo(() => { c.ControlState = state; c.Text = old; });
        }

        /// <summary>Runs a tool command and returns the buttons of the tool guide it sets.</summary>
        static ICollection<Command> ToolGuide(string toolCommand)
        {
            // The tool command must run first, since the guide is read from whichever tool is
            // active afterwards.
            Host.Execute(toolCommand);
            return Window.ActiveWindow.ActiveTool.ToolGuideLayout.Commands;
        }

        /// <summary>Runs a tool, selects the curves and clicks its tool guide's validate with the size chosen; returns the one component made.</summary>
        static IComponent Sweep(string tool, string sizes, string size, params IDocObject[] curves)
        {
            // The validate command's name is always the tool's name with "Validate" appended.
            var validate = Command.GetCommand(tool + "Validate");
            // The test checks that the tool actually offers this validate before clicking it, so a
            // tool that loads the wrong guide fails here instead of sweeping.
            Assert.Contains(validate, ToolGuide(tool));
            Host.Select(curves);
            // The size is only in force while the validate runs, and the combo returns to its old
            // text right after.
            using (Setting(sizes, size))
                Host.Execute(validate.Name);
            // Fails when the sweep made no component or more than one, so every caller can assume
            // exactly one.
            return Assert.Single(Host.Components);
        }

        /// <summary>
        /// Fails unless the component holds exactly one body, which is how the tests check that a
        /// sweep along several curves made a single solid.
        /// </summary>
        static IDesignBody OnlyBody(IComponent component) => Assert.Single(component.Content.Bodies);

        /// <summary>Runs a Croquage tool on the arc with the pieces and gap chosen; checks it hands over to the square tube tool
        /// with the chords selected, and returns its messages.</summary>
        static List<string> Croquage(string tool, DesignCurve arc, string pieces, string gap)
        {
            // Same guide check as Sweep, done for the Croquage tool.
            var validate = Command.GetCommand(tool + "Validate");
            Assert.Contains(validate, ToolGuide(tool));
            Host.Select(arc);
            List<string> messages;
            // Both the number of pieces and the gap hold only for the validate's run.
            using (Setting("Weldments_v25r1.CroquageNBSpinBox", pieces))
            using (Setting("Weldments_v25r1.CroquageGapTextBox", gap))
                messages = Host.Execute(validate.Name);
            // The split arc is hidden, not deleted; later tests count it among the part's curves.
            Assert.False(arc.IsVisible);
            // After validating, the active tool is the square tube tool whose guide holds
            // InsertSquareDrawValidate.
            Assert.Contains(Command.GetCommand("Weldments_v25r1.InsertSquareDrawValidate"), Window.ActiveWindow.ActiveTool.ToolGuideLayout.Commands);
            return messages;
        }

        /// <summary>
        /// Cast throws as soon as the selection holds anything other than a design curve. That
        /// makes this read valid only right after a Croquage, when the chords are selected.
        /// </summary>
        static List<DesignCurve> Chords => Window.ActiveWindow.ActiveContext.Selection.Cast<DesignCurve>().ToList();

        #endregion

        #region F3: one sweep along a chain

        [Fact]
        public void SquareTubeSweepIsOneBodyAlongTheWholeChainWhateverTheSelectionOrder()
        {
            Host.NewWindow();
            // a runs 1 m along X, and b turns 0.5 m along Y from a's end.
            var a = Host.Line(0, 0, 0, 1, 0, 0);
            var b = Host.Line(1, 0, 0, 1, 0.5, 0);
            // Centre (0.8, 0.5), radius 0.2: a quarter turn from (1, 0.5) to (0.8, 0.7), of length
            // 0.1π.
            var c = Arc(0.8, 0.5, 1, 0.5, 0.8, 0.7);   // turns left at the end of b
            c.Shape = c.Shape.CreateReversedCopy();  // drawn backwards
            // The curves are passed as b, c, a, which is neither the chain's order nor c's
            // direction, so the tool has to order and orient them itself.
            var tube = Sweep("Weldments_v25r1.InsertSquareDrawBalayage", Square, "40x40x3", b, c, a);
            Assert.Equal("Tube carré_40x40x3", tube.Content.Name);
            var body = OnlyBody(tube);
            Assert.Equal("solid", body.Name);
            Assert.Equal("tube", body.Layer.Name);
            // Area with t = 3 mm: 0.0016 − 0.034² − 3(4 − π)·9e-6 ≈ 4.208e-4 m². Path: 1 + 0.5 +
            // 0.1π ≈ 1.814 m. Expected volume ≈ 7.63e-4 m³.
            AssertNear(TubeArea(0.04, 0.04, 0.003) * (1.5 + Math.PI * 0.1), body.Shape.Volume);
            Assert.Empty(Window.ActiveWindow.ActiveContext.Selection);
            // Three curves means exactly a, b and c remain.
            Assert.Equal(3, Host.MainPart.Curves.Count); // the section's curves are gone
        }

        [Fact]
        public void RectangleTubeSweepIsOneComponentSelectedWithItsCurvesSecond()
        {
            Host.NewWindow();
            var a = Host.Line(0, 0, 0, 0, 0, 1);
            var b = Host.Line(0, 0, 1, 0.8, 0, 1);
            // The rectangle tool reads its size from its own profile-type combo, not from Square.
            var tube = Sweep("Weldments_v25r1.InsertRectangleDrawBalayage", "Weldments_v25r1.InsertRectangleProfilType", "50x30x3", a, b);
            Assert.Equal("Tube rectangle_50x30x3", tube.Content.Name);
            // The path is a (1 m up Z) plus b (0.8 m along X), so 1.8 m.
            AssertNear(TubeArea(0.05, 0.03, 0.003) * 1.8, OnlyBody(tube).Shape.Volume);
            // After this sweep the new component becomes the primary selection, while the path
            // curves move to the secondary selection in their selection order.
            Assert.Equal(new IDocObject[] { tube }, Window.ActiveWindow.ActiveContext.Selection);
            Assert.Equal(new IDocObject[] { a, b }, Window.ActiveWindow.ActiveContext.SecondarySelection);
        }

        [Fact]
        public void RoundTubeSweepStartsOnAnArcTangentAndFollowsTheLineAfterIt()
        {
            Host.NewWindow();
            var arc = Arc(0, 0.5, 0, 0, 0.5, 0.5);     // a quarter turn, then straight on
            var line = Host.Line(0.5, 0.5, 0, 0.5, 1.5, 0);
            // The round tube's size combo is InsertTubeProfilType.
            var tube = Sweep("Weldments_v25r1.InsertTubeDrawBalayage", "Weldments_v25r1.InsertTubeProfilType", "26.9x2.3", arc, line);
            Assert.Equal("26.9x2.3", tube.Content.Name);
            var body = OnlyBody(tube);
            Assert.Equal("tube", body.Layer.Name);
            // The inner diameter is 26.9 − 2·2.3 = 22.3 mm. The path is a quarter of a 0.5 m
            // radius circle (π/4 m) plus the 1 m line.
            AssertNear(Math.PI / 4 * (Math.Pow(0.0269, 2) - Math.Pow(0.0223, 2)) * (Math.PI / 4 + 1), body.Shape.Volume);
            Assert.Equal(2, body.Shape.Faces.Count(f => !(f.Geometry is Cylinder))); // round all along: only the ends are flat
        }

        [Theory]
        [InlineData("Weldments_v25r1.InsertCorniereSquareDrawValidate", "Weldments_v25r1.InsertCorniereBalayage")]
        [InlineData("Weldments_v25r1.InsertCorniereRectangleDrawValidate", "Weldments_v25r1.InsertCorniereRectangleBalayage")]
        [InlineData("Weldments_v25r1.InsertHEADrawValidate", "Weldments_v25r1.InsertHEABalayage")]
        [InlineData("Weldments_v25r1.InsertHEBDrawValidate", "Weldments_v25r1.InsertHEBBalayage")]
        [InlineData("Weldments_v25r1.InsertIPEDrawValidate", "Weldments_v25r1.InsertIPEBalayage")]
        [InlineData("Weldments_v25r1.InserTDrawValidate", "Weldments_v25r1.InsertTBalayage")]
        [InlineData("Weldments_v25r1.InsertUPEDrawValidate", "Weldments_v25r1.InsertUPEBalayage")]
        [InlineData("Weldments_v25r1.InsertUPNDrawValidate", "Weldments_v25r1.InsertUPNBalayage")]
        public void BalayageOuiSweepsOneBodyAlongAllSelectedCurvesWhereNonGivesOneEach(string validate, string balayage)
        {
            // Each run starts a fresh window, so the two runs' components never mix.
            double Run(string choice, int components)
            {
                Host.NewWindow();
                // Two lines meeting at (1, 0, 0): 1 m along X, then 0.5 m up Z.
                Host.Select(Host.Line(0, 0, 0, 1, 0, 0), Host.Line(1, 0, 0, 1, 0, 0.5));
                using (Setting(balayage, choice))
                    Host.Execute(validate);
                // Oui must yield one component for both lines, and Non one per line.
                Assert.Equal(components, Host.Components.Length);
                return Host.Components.Sum(c => OnlyBody(c).Shape.Volume);
            }

            // Non runs after Oui, each in its own window, and only the sum of body volumes is
            // compared.
            double one = Run("Oui", 1), each = Run("Non", 2);
            // Without this check, two empty results would still pass the near-equal check.
            Assert.True(each > 0);
            AssertNear(each, one, 0.1); // the mitred joint adds or takes a little, by where the section lies
        }

        [Theory]
        [InlineData("Weldments_v25r1.InsertCorniereSquareDrawValidate", "Weldments_v25r1.InsertCorniereBalayage")]
        [InlineData("Weldments_v25r1.InsertCorniereRectangleDrawValidate", "Weldments_v25r1.InsertCorniereRectangleBalayage")]
        [InlineData("Weldments_v25r1.InsertHEADrawValidate", "Weldments_v25r1.InsertHEABalayage")]
        [InlineData("Weldments_v25r1.InsertHEBDrawValidate", "Weldments_v25r1.InsertHEBBalayage")]
        [InlineData("Weldments_v25r1.InsertIPEDrawValidate", "Weldments_v25r1.InsertIPEBalayage")]
        [InlineData("Weldments_v25r1.InsertIPNDrawValidate", "Weldments_v25r1.InsertIPNBalayage")]
        public void BalayageOuiSweepsAlongAFullCircle(string validate, string balayage)
        {
            // Runs one sweep with Balayage set to Oui. It asserts that there are no messages, that
            // only the new component is selected and that its classification property is "tube",
            // then returns the body's volume.
            double Run(DesignCurve path)
            {
                Host.Select(path);
                using (Setting(balayage, "Oui"))
                    Assert.Empty(Host.Execute(validate));
                var c = Assert.Single(Host.Components);
                Assert.Equal(new IDocObject[] { c }, Window.ActiveWindow.ActiveContext.Selection);
                Assert.Equal("tube", Host.Prop(c, "classification"));
                return OnlyBody(c).Shape.Volume;
            }

            Host.NewWindow();
            // A 1 m line gives the section's volume per metre of path.
            double perMetre = Run(Host.Line(0, 0, 0, 1, 0, 0));
            Host.NewWindow();
            // A circle of radius 0.5 about the world frame has a circumference of π m, so the
            // volume should be about π times the per-metre value.
            AssertNear(perMetre * Math.PI, Run(DesignCurve.Create(Host.MainPart, CurveSegment.Create(Circle.Create(Frame.World, 0.5)))), 0.15); // by where the section lies off the path
        }

        #endregion

        #region F3: bent and notched tubes

        [Fact]
        public void BentSquareTubeFollowsTheChordsOfTheArcWithANotchCutterAtEachJoint()
        {
            Host.NewWindow();
            // The unit-radius quarter arc from (1, 0) to (0, 1).
            var arc = Arc(0, 0, 1, 0, 0, 1);
            IComponent tube;
            // Four pieces with a 20 gap. Both settings hold only while the bend tool runs.
            using (Setting("Weldments_v25r1.CroquageNBSpinBox", "4"))
            using (Setting("Weldments_v25r1.CroquageGapTextBox", "20"))
                tube = Sweep("Weldments_v25r1.InsertSquareDrawBend", Square, "40x40x3", arc);
            // This tool names its part with an underscore, while the master's ProfilName property
            // keeps the space.
            Assert.Equal("Tube_carré_40x40x3", tube.Content.Name);
            Assert.Equal("Tube carré", tube.Content.Master.CustomProperties["ProfilName"].Value);
            Assert.Equal("tube", tube.Content.Master.CustomProperties["classification"].Value);
            // Each piece spans π/8 of the arc, so its chord is 2·sin(π/16) ≈ 0.390 m. Four chords
            // give ≈ 1.561 m of path.
            AssertNear(TubeArea(0.04, 0.04, 0.003) * 4 * 2 * Math.Sin(Math.PI / 16), OnlyBody(tube).Shape.Volume);
            Assert.Empty(Host.MainPart.Bodies); // the cutters at each chord's end go into the tube, none is left loose
            Assert.False(arc.IsVisible);
            Assert.Equal(1 + 4 + 4, Host.MainPart.Curves.Count); // the arc, its pieces and their chords
        }

        [Fact]
        public void BentSquareTubeSweepTakesTheLinesAsTheyAreAndTheArcsAsChordsInOneBody()
        {
            Host.NewWindow();
            // The line runs from (1, −1) up to (1, 0), where the arc starts.
            var line = Host.Line(1, -1, 0, 1, 0, 0);
            var arc = Arc(0, 0, 1, 0, 0, 1);
            Assert.Contains(Command.GetCommand("Weldments_v25r1.InsertSquareDrawBendBalayageValidate"), ToolGuide("Weldments_v25r1.InsertSquareDrawBendBalayage"));
            Host.Select(line, arc);
            List<string> messages;
            // The size and the number of pieces are both set, and both are restored after the
            // validate.
            using (Setting(Square, "40x40x3"))
            using (Setting("Weldments_v25r1.CroquageNBSpinBox", "3"))
                messages = Host.Execute("Weldments_v25r1.InsertSquareDrawBendBalayageValidate");

            Assert.Empty(messages);
            var tube = Assert.Single(Host.Components);
            Assert.Equal("Tube_carré_40x40x3", tube.Content.Name);
            var body = OnlyBody(tube);
            // The line adds 1 m. The arc's 3 pieces of π/6 each give chords of 2·sin(π/12) ≈ 0.518
            // m, so about 1.553 m in all.
            AssertNear(TubeArea(0.04, 0.04, 0.003) * (1 + 3 * 2 * Math.Sin(Math.PI / 12)), body.Shape.Volume);
            // The part's shape records its calls, so a notch cut shows up as a "Subtract" entry.
            Assert.Contains("Subtract", body.Master.Shape.Calls); // the notches: a boolean, recorded
        }

        [Fact]
        public void BentSquareTubeSweepTakesEachArcAsItsOwnChords()
        {
            Host.NewWindow();
            // The second arc has centre (0, 2) and runs from (0, 1), where the first ends, to (1,
            // 2): another unit-radius quarter.
            Host.Select(Arc(0, 0, 1, 0, 0, 1), Arc(0, 2, 0, 1, 1, 2));
            using (Setting(Square, "40x40x3"))
            using (Setting("Weldments_v25r1.CroquageNBSpinBox", "3"))
                Host.Execute("Weldments_v25r1.InsertSquareDrawBendBalayageValidate");
            // Two arcs times 3 chords each, every chord 2·sin(π/12).
            AssertNear(TubeArea(0.04, 0.04, 0.003) * 2 * 3 * 2 * Math.Sin(Math.PI / 12), OnlyBody(Assert.Single(Host.Components)).Shape.Volume);
        }

        [Fact]
        public void CroquageSplitsTheSelectedArcIntoChordsBetweenGapsThenTheSquareToolMakesATubeOnEach()
        {
            Host.NewWindow();
            var arc = Arc(0, 0, 1, 0, 0, 1);
            var other = Host.Line(2, 0, 0, 3, 0, 0);
            var validate = Command.GetCommand("Weldments_v25r1.CroquageValidate");
            Host.Select(arc, other);
            // IsEnabled is only refreshed by Update, so it is called after each change of
            // selection.
            validate.Update();
            Assert.False(validate.IsEnabled); // one curve only
            Host.Select(arc);
            validate.Update();
            Assert.True(validate.IsEnabled);
            // Three pieces with a 10 gap.
            Croquage("Weldments_v25r1.Croquage", arc, "3", "10");

            // 4 gaps (red arcs) of 10 mm and 3 pieces alternate, each piece a third of the rest of the arc
            double chord = 2 * Math.Sin((Math.PI / 2 - 0.04) / 6);
            // Red curves count the gaps. A 10 mm gap on a 1 m radius is 0.01 rad, and four gaps
            // take 0.04 rad. Each of the 3 pieces spans (π/2 − 0.04)/3 ≈ 0.510 rad, so each chord
            // is ≈ 0.505 m.
            Assert.Equal(4, Host.MainPart.Curves.Count(c => c.GetColor(null) == System.Drawing.Color.Red));
            Assert.Equal(3, Chords.Count);
            Assert.All(Chords, c => AssertNear(chord, c.Shape.Length));

            // The square tool is already active after Croquage, so its validate runs on the
            // selected chords.
            using (Setting(Square, "40x40x3"))
                Host.Execute("Weldments_v25r1.InsertSquareDrawValidate");
            Assert.Equal(3, Host.Components.Length);
            // Each tube's volume is the section area times its own chord, so each chord got its
            // own component.
            Assert.All(Host.Components, c => AssertNear(TubeArea(0.04, 0.04, 0.003) * chord, OnlyBody(c).Shape.Volume));
        }

        [Fact]
        public void Croquage1ReplacesTheArcByEqualChordsEndToEnd()
        {
            Host.NewWindow();
            var arc = Arc(0, 0, 1, 0, 0, 1);
            // Croquage1 takes the gap setting, yet its chords still run end to end, as the checks
            // below show.
            Croquage("Weldments_v25r1.Croquage1", arc, "4", "10");

            var chords = Chords;
            Assert.Equal(4, chords.Count);
            Assert.Equal(Point.Create(1, 0, 0), chords[0].Shape.StartPoint);
            Assert.Equal(Point.Create(0, 1, 0), chords[3].Shape.EndPoint);
            // The index passed to the lambda counts from the first skipped element, so chords[i]
            // is the chord just before c.
            Assert.All(chords.Skip(1), (c, i) => Assert.Equal(chords[i].Shape.EndPoint, c.Shape.StartPoint));
            // One hidden arc plus four chords, with no gap arcs left behind.
            Assert.Equal(1 + 4, Host.MainPart.Curves.Count); // the hidden arc and the chords
        }

        [Fact]
        public void Croquage2ShortensEachChordByTheGapAndDrawsItsPlaneAndRadius()
        {
            Host.NewWindow();
            var arc = Arc(0, 0, 1, 0, 0, 1);
            // No messages are expected from this variant.
            Assert.Empty(Croquage("Weldments_v25r1.Croquage2", arc, "4", "20"));

            // each piece runs from 20 mm past its quarter's start to 20 mm before its end
            Assert.Equal(4, Chords.Count);
            // A quarter cut into 4 gives π/8 per piece. Taking 20 mm off each end removes 0.04
            // rad, leaving ≈ 0.353 rad and a chord of ≈ 0.351 m.
            Assert.All(Chords, c => AssertNear(2 * Math.Sin((Math.PI / 8 - 0.04) / 2), c.Shape.Length));
            // One datum plane per piece.
            Assert.Equal(4, Host.MainPart.DatumPlanes.Count);
            // Curves starting at the arc's centre are the drawn radii, one per piece.
            Assert.Equal(4, Host.MainPart.Curves.Count(c => c.Shape.StartPoint == Point.Origin));
        }

        #endregion

        #region F2: profiles from the library

        /// <summary>A 40 x 40 mm square section with a hole of radius 15 mm drawn as two half circles, one each way.</summary>
        static readonly StepFile Section = new StepFile().Polygon(-20, -20, 20, -20, 20, 20, -20, 20).Arc(0, 0, 15, 0, 180).Arc(0, 0, 15, 0, 180, false);

        /// <summary>
        /// A 40 × 40 mm square minus a circle of radius 15 mm: 1600 − 225π ≈ 893.1 mm², or ≈
        /// 8.931e-4 m².
        /// </summary>
        const double SectionArea = (1600 - Math.PI * 225) * 1e-6;

        [Theory]
        [InlineData("Weldments_v25r1.InsertSquareProfil", "tube_carre", Square, "Weldments_v25r1.InsertSquareBalayageType")]
        [InlineData("Weldments_v25r1.InsertRectangleProfil", "tube_rectangle", "Weldments_v25r1.InsertRectangleProfilType", "Weldments_v25r1.InsertRectangleBalayage")]
        [InlineData("Weldments_v25r1.InsertTubeProfil", "tube_rond", "Weldments_v25r1.InsertTubeProfilType", "Weldments_v25r1.InsertTubeBalayage")]
        [InlineData("Weldments_v25r1.InsertCorniereProfil", "corniere", "Weldments_v25r1.InsertCorniereProfilType", "Weldments_v25r1.InsertCorniereBalayage")]
        [InlineData("Weldments_v25r1.InsertCorniereRectangleProfil", "corniere_rectangle", "Weldments_v25r1.InsertCorniereRectangleProfilType", "Weldments_v25r1.InsertCorniereRectangleBalayage")]
        [InlineData("Weldments_v25r1.InsertHEAProfil", "HEA", "Weldments_v25r1.InsertHEAProfilType", "Weldments_v25r1.InsertHEABalayage")]
        [InlineData("Weldments_v25r1.InsertHEBProfil", "HEB", "Weldments_v25r1.InsertHEBProfilType", "Weldments_v25r1.InsertHEBBalayage")]
        [InlineData("Weldments_v25r1.InsertIPEProfil", "IPE", "Weldments_v25r1.InsertIPEProfilType", "Weldments_v25r1.InsertIPEBalayage")]
        [InlineData("Weldments_v25r1.InsertIPNProfil", "IPN", "Weldments_v25r1.InsertIPNProfilType", "Weldments_v25r1.InsertIPNBalayage")]
        [InlineData("Weldments_v25r1.InsertUPNProfil", "UPN", "Weldments_v25r1.InsertUPNProfilType", "Weldments_v25r1.InsertUPNBalayage")]
        public void LibraryProfileSweepsTheSectionOfItsStepFileAlongEachLineOrAlongAll(string tool, string folder, string sizes, string balayage)
        {
            // The size is read from the combo's current text, so the library file name matches
            // whatever size the tool will look for.
            string size = Command.GetCommand(sizes).Text;
            var validate = Command.GetCommand(tool + "Validate");
            // Non must give two components and Oui one. Both share the same 1.5 m of path.
            foreach (var (choice, components) in new[] { ("Non", 2), ("Oui", 1) })
            {
                Host.NewWindow();
                Assert.Contains(validate, ToolGuide(tool));
                Host.Select(Host.Line(0, 0, 0, 1, 0, 0), Host.Line(1, 0, 0, 1, 0.5, 0));
                using (Setting(balayage, choice))
                {
                    // An empty library makes the validate throw FileNotFoundException instead of
                    // inserting anything.
                    using (Host.Library())
                        Assert.Throws<FileNotFoundException>(() => Host.Execute(validate.Name));
                    // A fresh window and fresh lines keep anything the failed run left from
                    // counting.
                    Host.NewWindow();
                    Host.Select(Host.Line(0, 0, 0, 1, 0, 0), Host.Line(1, 0, 0, 1, 0.5, 0));
                    // The section file sits at profil_standard/<folder>/<size>.stp and holds
                    // Section's text.
                    using (Host.Library((Path.Combine("profil_standard", folder, size + ".stp"), Section.ToString())))
                        Host.Execute(validate.Name);
                }
                Assert.Equal(components, Host.Components.Length);
                Assert.All(Host.Components, c => Assert.Equal(size, c.Content.Name));
                // each part holds its sweep only (the imported section is gone), the mitred joint included
                AssertNear(SectionArea * 1.5, Host.Components.Sum(c => OnlyBody(c).Shape.Volume), 1e-6);
                Assert.Contains(validate, Window.ActiveWindow.ActiveTool.ToolGuideLayout.Commands); // its tool again
            }
        }

        [Theory]
        [InlineData("Weldments_v25r1.InsertCorniereProfil", "corniere", "Weldments_v25r1.InsertCorniereProfilType", "Weldments_v25r1.InsertCorniereBalayage")]
        [InlineData("Weldments_v25r1.InsertCorniereRectangleProfil", "corniere_rectangle", "Weldments_v25r1.InsertCorniereRectangleProfilType", "Weldments_v25r1.InsertCorniereRectangleBalayage")]
        [InlineData("Weldments_v25r1.InsertHEAProfil", "HEA", "Weldments_v25r1.InsertHEAProfilType", "Weldments_v25r1.InsertHEABalayage")]
        [InlineData("Weldments_v25r1.InsertHEBProfil", "HEB", "Weldments_v25r1.InsertHEBProfilType", "Weldments_v25r1.InsertHEBBalayage")]
        [InlineData("Weldments_v25r1.InsertIPEProfil", "IPE", "Weldments_v25r1.InsertIPEProfilType", "Weldments_v25r1.InsertIPEBalayage")]
        [InlineData("Weldments_v25r1.InsertIPNProfil", "IPN", "Weldments_v25r1.InsertIPNProfilType", "Weldments_v25r1.InsertIPNBalayage")]
        public void LibraryProfileSweepTakesTheCurvesOfTheSelectionAndPutsItsBodyOnTheTubeLayer(string tool, string folder, string sizes, string balayage)
        {
            Host.NewWindow();
            string size = Command.GetCommand(sizes).Text;
            // The tool runs before the settings and the library are in place, and its validate
            // comes later.
            Host.Execute(tool);
            using (Setting(balayage, "Oui"))
            using (Host.Library((Path.Combine("profil_standard", folder, size + ".stp"), Section.ToString())))
            {
                // With nothing selected, the validate must make no component.
                Host.Select();
                Host.Execute(tool + "Validate");
                Assert.Empty(Host.Components);
                // A 0.1 m long bar of radius 0.01 m along X at y = 1, built only so that one of
                // its faces can sit in the selection.
                var bar = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(new CircleProfile(Plane.Create(Frame.Create(Point.Create(0, 1, 0), Direction.DirX)), 0.01), new ITrimmedCurve[] { CurveSegment.Create(Point.Create(0, 1, 0), Point.Create(0.1, 1, 0)) });
                Host.Select(Host.Line(0, 0, 0, 1, 0, 0), DesignBody.Create(Host.MainPart, "bar", bar).Faces.First()); // a face selected before the tool: left aside
                Host.Execute(tool + "Validate");
            }
            Assert.Equal("tube", OnlyBody(Assert.Single(Host.Components)).Layer.Name);
        }

        [Fact]
        public void ScdocSquareProfileSweepsTheSectionSavedInTheLibraryAlongEachLine()
        {
            // the user draws the section at the origin and saves it in the library, as the host program's save does
            Host.NewWindow();
            // The four edges of a 40 mm square, given in mm and scaled to metres.
            foreach (var (x0, y0, x1, y1) in new[] { (-20, -20, 20, -20), (20, -20, 20, 20), (20, 20, -20, 20), (-20, 20, -20, -20) })
                Host.Line(x0 * 1e-3, y0 * 1e-3, 0, x1 * 1e-3, y1 * 1e-3, 0);
            // A circle of radius 0.015 m, so the drawn section has the same area as SectionArea.
            DesignCurve.Create(Host.MainPart, CurveSegment.Create(Circle.Create(Frame.World, 0.015)));
            // This library path differs from the STEP case in its folder (tube_carre) and its
            // .scdoc extension.
            string size = Command.GetCommand(Square).Text, file = Path.Combine("profil_standard", "tube_carre", size + ".scdoc");
            using (Host.Library((file, "")))
            {
                // The drawn section is saved under the folderPerso setting at the library path,
                // where the tool then reads it.
                Window.ActiveWindow.Document.Save(Path.Combine((string)Host.Settings["folderPerso"], file));

                // the tool guide's tool: a click on a curve runs the validate
                Host.NewWindow();
                var line = Host.Line(0, 0, 0, 1, 0, 0);
                Assert.Contains(Command.GetCommand("Weldments_v25r1.InsertSquareProfilSCDOCValidate"), ToolGuide("Weldments_v25r1.InsertSquareProfilSCDOC"));
                // This guide tool inserts on a click, with no separate validate step.
                Host.Execute("Weldments_v25r1.InsertSquareProfilToolGuide");
                // The click lands at the midpoint of the 1 m line.
                Window.ActiveWindow.ActiveTool.Click(line, Point.Create(0.5, 0, 0));
                var tube = Assert.Single(Host.Components);
                Assert.Equal(size, tube.Content.Name);
                // One metre of path, so the volume equals the section area.
                AssertNear(SectionArea, OnlyBody(tube).Shape.Volume, 1e-6);
                Assert.Equal(Point.Create(1, 0.02, 0.02), OnlyBody(tube).Shape.GetBoundingBox(Matrix.Identity).MaxCorner);   // along the line, centred on it

                // the validate on two lines: one tube each
                Host.NewWindow();
                // Two 1 m lines, one along X and one up Z from (0, 1, 0).
                Host.Select(Host.Line(0, 0, 0, 1, 0, 0), Host.Line(0, 1, 0, 0, 1, 1));
                Host.Execute("Weldments_v25r1.InsertSquareProfilSCDOCValidate");
                AssertNear(SectionArea * 2, Host.Components.Sum(c => OnlyBody(c).Shape.Volume), 1e-6);

                // the tool guide's own validate shows the selection count, then finds no datum plane in the document
                Host.Select(Host.Line(0, 2, 0, 1, 2, 0));
                var messages = new List<string>();
                // AnsweringDialogs passes each dialog's text to messages.Add. The validate must
                // still end in IndexOutOfRangeException.
                Assert.Throws<IndexOutOfRangeException>(() => HostProgram.AnsweringDialogs<object>(() => { Command.Execute("Weldments_v25r1.InsertSquareProfilToolGuideValidate"); return null; }, messages.Add));
                // The single dialog showed the selection count, here "1".
                Assert.Equal(new[] { "1" }, messages);
            }
        }

        #endregion
    }
}
