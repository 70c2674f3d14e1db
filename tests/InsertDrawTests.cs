using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Host;
using Xunit;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace Weldments.Tests
{
    /// <summary>Profiles inserted along selected curves, their section drawn by the add-in's code (family F1).</summary>
    public class InsertDrawTests
    {
        /// <summary>
        /// Each command name is this prefix followed by the command's own name; every lookup
        /// concatenates it.
        /// </summary>
        const string W = "Weldments_v25r1.";
        /// <summary>
        /// Exact text of the one message expected when a selected curve already carries a profile;
        /// tests compare whole message lists against it.
        /// </summary>
        const string Used = "Un profilé est déjà appliqué sur cette courbe.";
        /// <summary>
        /// Exact text of the message expected when the selection holds anything but lines or arcs,
        /// a face included.
        /// </summary>
        const string WrongCurve = "La sélection doit contenir uniquement des lignes ou des arcs de trajectoire.";

        #region Helpers

        /// <summary>Runs the action with the size picked in the combo box (put back after); returns the messages shown.</summary>
        static List<string> Sized(string combo, string size, Action action)
        {
            // The current size is kept because commands live for the whole host program; a size
            // left behind would carry into the next test.
            string before = Command.GetCommand(W + combo).Text;
            // Host.Set first asserts that the size is one of the combo box's items, so a misspelt
            // size fails here and not inside the add-in.
            Host.Set(W + combo, size);
            var messages = new List<string>();
            try
            {
                // Every message shown while the action runs is collected instead of blocking, so
                // an empty list means the action showed none.
                HostProgram.AnsweringDialogs<object>(() => { action(); return null; }, messages.Add);
            }
            finally
            {
                // Restored even when the action throws, so a failing test does not change the size
                // seen by later ones.
                Host.Set(W + combo, before);
            }
            return messages;
        }

        /// <summary>Sets the tool of the command, picks the size and clicks the curve with the tool; returns the messages shown.</summary>
        static List<string> Click(string tool, string combo, string size, DesignCurve curve)
        {
            // Executing the tool command makes its tool active; the click must come after this, or
            // ActiveTool would be some other tool.
            Command.Execute(W + tool);
            // The click lands on the curve's end point, as a user picking the curve would.
            return Sized(combo, size, () => Window.ActiveWindow.ActiveTool.Click(curve, curve.Shape.EndPoint));
        }

        /// <summary>The quarter arc of radius 0.5 m about the origin, in the XY plane.</summary>
        static DesignCurve Arc() =>
            DesignCurve.Create(Host.MainPart, CurveSegment.CreateArc(Point.Origin, Point.Create(0.5, 0, 0), Point.Create(0, 0.5, 0), Direction.DirZ));

        /// <summary>The component made last: its part, properties, body on layer tube of the section (mm2) along the length (m), its end faces tagged, the paths recoloured.</summary>
        static IComponent AssertProfile(string part, string profilName, string section, double areaMm2, double length, string profil, int edges, double tolerance = 1e-4)
        {
            // Components are checked in creation order, so the last one is the one just made even
            // when a test has built several.
            var c = Host.Components.Last();
            Assert.Equal(part, c.Content.Master.Name);
            // The three custom properties are compared as one array so a failure shows all of them
            // together.
            Assert.Equal(new[] { "tube", profilName, section }, new[] { Host.Prop(c, "classification"), Host.Prop(c, "ProfilName"), Host.Prop(c, "ProfilSection") });
            var body = Assert.Single(c.Content.Bodies);
            Assert.Equal("solid", body.Name);
            Assert.Equal("tube", body.Layer.Name);
            // Expected volume is area in mm2 times 1e-6 (to m2) times length in m, with a relative
            // tolerance. For the 50x50x3 tube, Tube gives about 540.8 mm2, so over 1 m it is about
            // 5.408e-4 m3, within about 5.4e-8.
            Assert.Equal(areaMm2 * 1e-6 * length, body.Shape.Volume, areaMm2 * 1e-6 * length * tolerance);
            // End faces are found by their facetoconnect tag only; exactly two are required, one
            // for each end of the path.
            var ends = body.Faces.Where(f => Host.Tag(f, "facetoconnect") == "oui").ToList();
            Assert.Equal(2, ends.Count);
            // The coupe tag must be the text "null". Tag returns real null for a missing
            // attribute, so this also requires the attribute to exist.
            Assert.All(ends, f => Assert.Equal(new object[] { true, edges, profil, "null" }, new object[] { f.Shape.Geometry is Plane, f.Edges.Count, Host.Tag(f, "profil"), Host.Tag(f, "coupe") }));
            // the paths are marked used
            Assert.All(Host.MainPart.Curves, path => Assert.Equal(Color.Red, path.GetColor(null)));
            return c;
        }

        /// <summary>A curve that is neither a line nor an arc: an edge copied where a round bar bends.</summary>
        static DesignCurve Spline()
        {
            // Two segments that meet at (0.1, 0, 0) with a change of direction, so the swept bar
            // bends there.
            var path = new ITrimmedCurve[] { CurveSegment.Create(Point.Origin, Point.Create(0.1, 0, 0)), CurveSegment.Create(Point.Create(0.1, 0, 0), Point.Create(0.2, 0.1, 0)) };
            // A circle of radius 0.01 m swept along the bent path; at the bend its edges are
            // neither lines nor circles.
            var bar = Body.SweepProfile(new CircleProfile(Plane.Create(Frame.Create(Point.Origin, Direction.DirX)), 0.01), path);
            // First throws if the swept body has no such edge, so the test fails here and not
            // later in the add-in.
            return DesignCurve.Create(Host.MainPart, bar.Edges.First(e => !(e.Geometry is Line) && !(e.Geometry is Circle)));
        }

        /// <summary>Square or rectangular tube section (mm): outer corner radius 2t, inner t.</summary>
        static double Tube(double h, double w, double t) => h * w - (4 - Math.PI) * 4 * t * t - ((h - 2 * t) * (w - 2 * t) - (4 - Math.PI) * t * t);

        /// <summary>I or H section (mm) with four root fillets.</summary>
        static double I(double h, double b, double tw, double tf, double r) => 2 * b * tf + (h - 2 * tf) * tw + (4 - Math.PI) * r * r;

        /// <summary>Angle section (mm): root fillet r1, toe roundings r2.</summary>
        static double L(double a, double b, double t, double r2, double r1) => t * (a + b - t) + (1 - Math.PI / 4) * (r1 * r1 - 2 * r2 * r2);

        #endregion

        [Fact]
        public void SquareTubeAlongALineAndAnArcByTheTool()
        {
            // A new document per test, so component and curve counts cover only this test's work.
            Host.NewWindow();
            Assert.Empty(Click("InsertSquareDraw", "InsertSquareDrawType", "50x50x3", Host.Line(0, 0, 0, 1, 0, 0)));
            AssertProfile("Tube carré_50x50x3", "Tube carré", "50x50x3", Tube(50, 50, 3), 1, "square", 16);

            Assert.Empty(Click("InsertSquareDraw", "InsertSquareDrawType", "50x50x3", Arc()));
            // The quarter arc of radius 0.5 is π/4 ≈ 0.785 m long, so the expected volume is about
            // 4.25e-4 m3, checked within 0.5 percent.
            AssertProfile("Tube carré_50x50x3", "Tube carré", "50x50x3", Tube(50, 50, 3), Math.PI / 4, "square", 16, 0.005);
            Assert.Equal(2, Host.Components.Length);
            // the profile's construction curves are gone: only the two paths stay
            Assert.Equal(2, Host.MainPart.Curves.Count);
        }

        [Fact]
        public void SquareTubeValidateWithAComponentAlsoSelected()
        {
            Host.NewWindow();
            Assert.Empty(Click("InsertSquareDraw", "InsertSquareDrawType", "50x50x3", Host.Line(0, 0, 0, 1, 0, 0)));
            // A component sits in the selection beside the new line, and validate must still make
            // the line's tube and show no message.
            Host.Select(Host.Components[0], Host.Line(0, 1, 0, 1, 1, 0));
            Assert.Empty(Sized("InsertSquareDrawType", "50x50x3", () => Command.Execute(W + "InsertSquareDrawValidate")));
            // Only one more component, so the selected component is neither copied nor profiled.
            Assert.Equal(2, Host.Components.Length);
            AssertProfile("Tube carré_50x50x3", "Tube carré", "50x50x3", Tube(50, 50, 3), 1, "square", 16);
        }

        [Fact]
        public void RectangleTubeAtEachPlacementAboutTheCurve()
        {
            Host.NewWindow();
            // the section's frame on a line along Z, as the code builds it
            Frame frame = Frame.Create(Point.Origin, Direction.DirZ);
            // Every placement the test covers; the prefix (Gauche, Droit) decides the sideways
            // shift and the suffix (bas, haut) the shift up or down.
            var placements = new[] { "Centre", "Centre bas", "Centre haut", "Gauche bas", "Gauche centre", "Gauche haut", "Droit bas", "Droit centre", "Droit haut" };
            try
            {
                foreach (string placement in placements)
                {
                    // The placement is a command of its own, read when the tool builds the
                    // profile, so it is set before the click.
                    Host.Set(W + "ProfilPlacement", placement);
                    // Each round clicks a new line at the same place, so no curve is ever reused
                    // and no message is expected.
                    Assert.Empty(Click("InsertRectangleDraw", "InsertRectangleProfilType", "60x40x3", Host.Line(0, 0, 0, 0, 0, 1)));
                    var c = AssertProfile("Tube rectangle_60x40x3", "Tube rectangle", "60x40x3", Tube(60, 40, 3), 1, "rectangle", 16);
                    // moved across the path by half the width (left, right) and half the height (bottom, top)
                    double x = placement.StartsWith("Gauche") ? -0.03 : placement.StartsWith("Droit") ? 0.03 : 0;
                    double y = placement.EndsWith("bas") ? -0.02 : placement.EndsWith("haut") ? 0.02 : 0;
                    // The component's placement applied to the origin gives its translation as a
                    // vector.
                    Vector move = c.Placement * Point.Origin - Point.Origin;
                    // For Gauche haut the expected move is −0.03·DirX + 0.02·DirY; the difference
                    // must vanish to 9 decimals.
                    Assert.Equal(0, (move - frame.DirX.UnitVector * x - frame.DirY.UnitVector * y).Magnitude, 9);
                }
            }
            finally
            {
                // Put back to Centre so later tests place their profiles on the path.
                Host.Set(W + "ProfilPlacement", "Centre");
            }
            // Nine placements, one component each.
            Assert.Equal(9, Host.Components.Length);
        }

        [Fact]
        public void RectangleTubePreviewToolAndValidate()
        {
            Host.NewWindow();
            var first = Host.Line(0, 0, 0, 1, 0, 0);
            Assert.Empty(Click("InsertRectangleDrawPreview", "InsertRectangleProfilType", "40x20x2", first));
            AssertProfile("Tube rectangle_40x20x2", "Tube rectangle", "40x20x2", Tube(40, 20, 2), 1, "rectangle", 16);

            // its own validate: one component per curve, named after the size
            var second = Host.Line(0, 1, 0, 0, 1, 1);
            Host.Select(second);
            // The preview's own validate makes components that differ from the tool's: the part is
            // named after the size alone and ProfilName is spelt "Tube Rectangle".
            Assert.Empty(Host.Execute(W + "InsertRectangleDrawPreviewValidate"));
            var c = Host.Components.Last();
            Assert.Equal("40x20x2", c.Content.Master.Name);
            Assert.Equal("Tube Rectangle", Host.Prop(c, "ProfilName"));
            var body = Assert.Single(c.Content.Bodies);
            Assert.Equal("tube", body.Layer.Name);
            // The second line is 1 m long, so the volume is Tube(40, 20, 2) ≈ 213.7 mm2 as
            // 2.137e-4 m3, within an absolute 1e-9.
            Assert.Equal(Tube(40, 20, 2) * 1e-6, body.Shape.Volume, 1e-9);
            // Only the two paths remain once the profile's construction curves are removed.
            Assert.Equal(2, Host.MainPart.Curves.Count);
        }

        [Fact]
        public void RectangleTubePreviewValidateSkipsAFaceAndPlacesEachCurvesTube()
        {
            Host.NewWindow();
            Assert.Empty(Click("InsertRectangleDrawPreview", "InsertRectangleProfilType", "40x20x2", Host.Line(0, 0, 0, 1, 0, 0)));
            // Any face of an existing tube body is put in the selection beside two new lines.
            var face = Host.Components[0].Content.Bodies.Single().Faces.First();
            Host.Select(face, Host.Line(0, 1, 0, 1, 1, 0), Host.Line(0, 2, 0, 0, 2, 1));
            // The face causes no message here: it is passed over and both lines are profiled.
            Assert.Empty(Host.Execute(W + "InsertRectangleDrawPreviewValidate"));
            // One tube from the click plus one for each selected line.
            Assert.Equal(3, Host.Components.Length);
            // each tube lies along its own curve
            Assert.Equal(Point.Create(0.5, 1, 0), Host.Components[1].Content.Bodies.Single().Shape.GetBoundingBox(Matrix.Identity).Center);
            Assert.Equal(Point.Create(0, 2, 0.5), Host.Components[2].Content.Bodies.Single().Shape.GetBoundingBox(Matrix.Identity).Center);
        }

        [Fact]
        public void RoundTubesAlongTheSelectedCurvesFromTheToolGuide()
        {
            Host.NewWindow();
            // The tool must be active before its tool guide commands can be reached.
            Command.Execute(W + "InsertTubeDraw");
            Host.Select(Arc(), Host.Line(0, 0, 0, 1, 0, 0));
            // The first tool guide command profiles every selected curve with the size set in the
            // combo box.
            Assert.Empty(Sized("InsertTubeProfilType", "48.3x3.2", () => Window.ActiveWindow.ActiveTool.ToolGuideLayout.Commands.First().Execute()));
            Assert.Equal(2, Host.Components.Length);
            // Outer diameter 48.3 and inner 48.3 − 2·3.2 = 41.9, so π/4·(2332.89 − 1755.61) ≈
            // 453.4 mm2.
            double area = Math.PI / 4 * (48.3 * 48.3 - 41.9 * 41.9);
            // The last component belongs to the line, selected second, so its length is 1 m.
            AssertProfile("Tube_48.3x3.2", "Tube", "48.3x3.2", area, 1, "round", 2);
            // The first component runs along the quarter arc, π/4 m long; the tolerance area·4e-9
            // is about 0.5 percent of that volume.
            Assert.Equal(area * 1e-6 * Math.PI / 4, Host.Components[0].Content.Bodies.Single().Shape.Volume, area * 4e-9);
        }

        [Fact]
        public void RoundTubeWhereTheDecimalSeparatorIsAComma()
        {
            Host.NewWindow();
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // French culture writes decimals with a comma, so the size "48.3x3.2" must be read
            // with a fixed culture to give 48.3 and 3.2.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try
            {
                Host.Select(Host.Line(0, 0, 0, 1, 0, 0));
                Assert.Empty(Sized("InsertTubeProfilType", "48.3x3.2", () => Command.Execute(W + "InsertTubeDrawValidate")));
            }
            finally
            {
                // The thread culture outlives the test and is put back here.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // Checked after the culture is restored, with the same area as in invariant culture.
            AssertProfile("Tube_48.3x3.2", "Tube", "48.3x3.2", Math.PI / 4 * (48.3 * 48.3 - 41.9 * 41.9), 1, "round", 2);
        }

        /// <summary>The profiles whose section comes from a catalogue or the code's own table: tool, combo box, size, part, profile name, area (mm2), end face tag and edges, tolerance.</summary>
        public static IEnumerable<object[]> Sections => new[]
        {
            new object[] { "InsertCorniereSquareDraw", "InsertCorniereProfilType", "L50x50x5", "Cornière carré_L50x50x5", "Cornière carré", L(50, 50, 5, 3.5, 7), "Lsquare", 9, 1e-4 },
            new object[] { "InsertCorniereRectangleDraw", "InsertCorniereRectangleProfilType", "L60x40x6", "Cornière rectangle_L60x40x6", "Cornière rectangle", L(60, 40, 6, 3, 6), "Lrectangle", 9, 1e-4 },
            new object[] { "InsertHEADraw", "InsertHEAProfilType", "HEA140", "HEA140", "HEA", I(133, 140, 5.5, 8.5, 12), "HEA", 16, 1e-4 },
            new object[] { "InsertHEBDraw", "InsertHEBProfilType", "HEB120", "HEB120", "HEB", I(120, 120, 6.5, 11, 12), "HEB", 16, 1e-4 },
            new object[] { "InsertIPEDraw", "InsertIPEProfilType", "IPE100", "IPE100", "IPE", I(100, 55, 4.1, 5.7, 7), "IPE", 16, 1e-4 },
            // tapered flanges, rounded corners, from the code's own table: close to the standard's 33.4 cm2
            new object[] { "InsertIPNDraw", "InsertIPNProfilType", "IPN200", "IPN200", "IPN", 3340.0, "IPN", 20, 0.01 },
            // from the code's own table: close to the standard's 13.5 cm2
            new object[] { "InsertUPNDraw", "InsertUPNProfilType", "UPN100", "UPN100", "UPN", 1350.0, "UPN", 12, 0.01 },
            new object[] { "InsertUPEDraw", "InsertUPEProfilType", "UPE100", "UPE100", "UPE", 2 * 55 * 7.5 + (100 - 15) * 4.5 + (2 - Math.PI / 2) * 100, "UPE", 10, 1e-4 },
            new object[] { "InsertTDraw", "InsertTProfilType", "T40", "T_T40", "T", 40 * 5 + 35 * 5 + (2 - Math.PI / 2) * 25, "T", 10, 1e-4 },
        };

        [Theory]
        [MemberData(nameof(Sections))]
        public void SectionFromItsSizeAlongALine(string tool, string combo, string size, string part, string profilName, double area, string profil, int edges, double tolerance)
        {
            Host.NewWindow();
            // The line is 1 m long, so the expected volume is the area times 1e-6 m3.
            Assert.Empty(Click(tool, combo, size, Host.Line(0, 0, 0, 1, 0, 0)));
            AssertProfile(part, profilName, size, area, 1, profil, edges, tolerance);
        }

        [Fact]
        public void USChannelFromItsInchCatalogue()
        {
            Host.NewWindow();
            // This tool takes its size from the inch catalogue, not from a metric table.
            Assert.Empty(Click("USprofilCfichierTexte", "USprofilCfichierTexteType", "C4x5.4", Host.Line(0, 0, 0, 1, 0, 0)));
            var c = Host.Components.Last();
            Assert.Equal("C4x5.4", c.Content.Master.Name);
            Assert.Equal("UPN", Host.Prop(c, "ProfilName"));
            var body = Assert.Single(c.Content.Bodies);
            Assert.Equal("tube", body.Layer.Name);
            // d 4.00 in, web 0.184, flange 1.580 x 0.296
            double area = (2 * 1.580 * 0.296 + (4 - 2 * 0.296) * 0.184) * 25.4 * 25.4;
            Assert.Equal(area * 1e-6, body.Shape.Volume, 1e-9);
            // The channel's two end faces are tagged UPN even though the catalogue is in inches.
            Assert.Equal(2, body.Faces.Count(f => Host.Tag(f, "facetoconnect") == "oui" && Host.Tag(f, "profil") == "UPN"));

            // two lines in one validate: each channel gets its own component and its two tagged end faces
            Host.NewWindow();
            Host.Select(Host.Line(0, 0, 0, 1, 0, 0), Host.Line(1, 0, 0, 1, 1, 0));
            Assert.Empty(Sized("USprofilCfichierTexteType", "C4x5.4", () => Command.Execute(W + "USprofilCfichierTexteCValidate")));
            // Two components, each with exactly two tagged end faces; an end shared by both lines
            // does not merge or drop a tag.
            Assert.Equal(new[] { 2, 2 }, Host.Components.Select(k => k.Content.Bodies.Single().Faces.Count(f => Host.Tag(f, "facetoconnect") == "oui" && Host.Tag(f, "profil") == "UPN")));
        }

        [Fact]
        public void EachValidateRefusesAUsedCurveAndOneNeitherLineNorArc()
        {
            // These validates also refuse curves that are neither lines nor arcs; the square and
            // round tube validates are checked only for reused curves. Names are kept exactly as
            // the add-in registers them.
            var typeChecked = new[] { "InsertRectangleDrawValidate", "InsertCorniereSquareDrawValidate", "InsertCorniereRectangleDrawValidate", "InsertHEADrawValidate", "InsertHEBDrawValidate",
                "InsertIPEDrawValidate", "InsertIPNDrawValidate", "InsertUPNDrawValidate", "InsertUPEDrawValidate", "InserTDrawValidate", "USprofilCfichierTexteCValidate" };
            foreach (var validate in typeChecked.Concat(new[] { "InsertSquareDrawValidate", "InsertTubeDrawValidate" }))
            {
                Host.NewWindow();
                var line = Host.Line(0, 0, 0, 1, 0, 0);
                Host.Select(line);
                // The first run on a free line shows no message.
                Assert.Empty(Host.Execute(W + validate));
                Host.Select(line);
                // The same line again shows only the reused-curve message.
                Assert.Equal(new[] { Used }, Host.Execute(W + validate));
                Assert.Single(Host.Components);
                // the profile's construction curves are deleted on the way out
                Assert.Single(Host.MainPart.Curves);
                // The spline check is skipped for the square and round tube validates.
                if (!typeChecked.Contains(validate))
                    continue;
                Host.Select(Spline());
                // The message names the wrong curve type, and nothing is built for it.
                Assert.Equal(new[] { WrongCurve }, Host.Execute(W + validate));
                Assert.Single(Host.Components);
                // The line and the spline remain; no construction curves and no new component are
                // added.
                Assert.Equal(2, Host.MainPart.Curves.Count);
            }
        }

        [Theory]
        [InlineData("InsertCorniereSquareDrawValidate")]
        [InlineData("InsertCorniereRectangleDrawValidate")]
        [InlineData("InsertHEADrawValidate")]
        [InlineData("InsertIPNDrawValidate")]
        [InlineData("InsertHEBDrawValidate")]
        [InlineData("InsertIPEDrawValidate")]
        [InlineData("InserTDrawValidate")]
        [InlineData("USprofilCfichierTexteCValidate")]
        public void ValidateRefusesAFaceSelectedWithTheCurves(string validate)
        {
            Host.NewWindow();
            // A short bar swept along the X axis whose faces can be put in the selection.
            var bar = Body.SweepProfile(new CircleProfile(Plane.Create(Frame.Create(Point.Origin, Direction.DirX)), 0.01), new ITrimmedCurve[] { CurveSegment.Create(Point.Origin, Point.Create(0.1, 0, 0)) });
            Host.Select(Host.Line(0, 1, 0, 1, 1, 0), DesignBody.Create(Host.MainPart, "bar", bar).Faces.First());
            // A face among the curves makes these validates refuse the whole selection with the
            // wrong-curve message.
            Assert.Equal(new[] { WrongCurve }, Host.Execute(W + validate));
            // Not even the valid line gets a profile, so the check runs before anything is built.
            Assert.Empty(Host.Components);
        }

        [Theory]
        [InlineData("InsertCorniereSquareDrawValidate")]
        [InlineData("InsertCorniereRectangleDrawValidate")]
        [InlineData("InsertHEADrawValidate")]
        [InlineData("InsertHEBDrawValidate")]
        [InlineData("InsertIPEDrawValidate")]
        [InlineData("InsertIPNDrawValidate")]
        [InlineData("InsertUPNDrawValidate")]
        [InlineData("InsertUPEDrawValidate")]
        [InlineData("InserTDrawValidate")]
        public void ValidateMakesNothingWhenALaterCurveIsUsed(string validate)
        {
            Host.NewWindow();
            var used = Host.Line(0, 1, 0, 1, 1, 0);
            Host.Select(used);
            // Profiling this line first marks it as used.
            Assert.Empty(Host.Execute(W + validate));
            // The free line comes first and the used one second.
            Host.Select(Host.Line(0, 0, 0, 1, 0, 0), used);
            Assert.Equal(new[] { Used }, Host.Execute(W + validate));
            // Still one component: the used curve is found before the free line gets a profile.
            Assert.Single(Host.Components);
        }

        [Theory]
        [InlineData("InsertCorniereSquareDrawValidate", "profil_L")]
        [InlineData("InsertCorniereRectangleDrawValidate", "profil_Lrectangle")]
        [InlineData("InsertHEADrawValidate", "profil_HEA")]
        [InlineData("InsertHEBDrawValidate", "profil_HEB")]
        [InlineData("InsertIPEDrawValidate", "profil_IPE")]
        public void ValidateSaysSoWhenTheCatalogueLacksTheSize(string validate, string catalogue)
        {
            Host.NewWindow();
            var settings = Host.Settings;
            string old = (string)settings["textBoxSpecificProfilPath"];
            string dir = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "weldments-catalogue-" + Guid.NewGuid().ToString("N"))).FullName;
            // A catalogue file named after the profile family that holds only its header, so no
            // size can be found.
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, catalogue + ".txt"), "Name;h;b;tw;tf;r\n"); // the header only
            // The add-in reads catalogues from this folder setting, so it now sees only the file
            // above.
            settings["textBoxSpecificProfilPath"] = dir;
            try
            {
                Host.Select(Host.Line(0, 0, 0, 1, 0, 0));
                // Exactly one message is shown, and it says the section is not found.
                Assert.StartsWith("Section introuvable", Assert.Single(Host.Execute(W + validate)));
                Assert.Empty(Host.Components);
            }
            finally
            {
                // The setting is restored and the folder deleted even if an assert fails.
                settings["textBoxSpecificProfilPath"] = old;
                System.IO.Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData("InsertCorniereRectangleDrawValidate")]
        [InlineData("InsertHEADrawValidate")]
        [InlineData("InsertHEBDrawValidate")]
        [InlineData("InsertIPEDrawValidate")]
        [InlineData("InsertIPNDrawValidate")]
        [InlineData("InserTDrawValidate")]
        [InlineData("USprofilCfichierTexteCValidate")]
        public void SectionStartsWhereTheArcStarts(string validate)
        {
            Host.NewWindow();
            // a quarter of the circle about the origin from (0, 0.5) to (-0.5, 0): its bounds do not start at 0
            Host.Select(DesignCurve.Create(Host.MainPart, CurveSegment.Create(Circle.Create(Frame.World, 0.5), Interval.Create(Math.PI / 2, Math.PI))));
            Assert.Empty(Host.Execute(W + validate));
            Box box = Assert.Single(Assert.Single(Host.Components).Content.Bodies).Shape.GetBoundingBox(Matrix.Identity);
            // The body must reach below x = −0.45 near the arc's end and above y = 0.45 near its
            // start; the corners are printed on failure.
            Assert.True(box.MinCorner.X < -0.45 && box.MaxCorner.Y > 0.45, $"{box.MinCorner} {box.MaxCorner}"); // along the arc
        }

        [Theory]
        [InlineData("InsertWoodSquareDraw", "InsertWoodSquareProfilType", "150x150", "Section carre_150x150", 0.15 * 0.15)]
        [InlineData("InsertWoodRectangleDraw", "InsertWoodRectangleProfilType", "120x25", "Section rectangle_120x25", 0.12 * 0.025)]
        public void TimberSection(string tool, string combo, string size, string part, double area)
        {
            Host.NewWindow();
            // The line runs 2 m along Y.
            Assert.Empty(Click(tool, combo, size, Host.Line(0, 0, 0, 0, 2, 0)));
            var c = Assert.Single(Host.Components);
            Assert.Equal(part, c.Content.Master.Name);
            var body = Assert.Single(c.Content.Bodies);
            Assert.Equal("solid", body.Name);
            // Area times the 2 m length: for 150x150, 0.0225·2 = 0.045 m3.
            Assert.Equal(area * 2, body.Shape.Volume, 1e-9);
        }

        [Fact]
        public void SquareBarPrototypeFromItsToolGuide()
        {
            Host.NewWindow();
            Host.Select(Host.Line(0, 0, 0, 1, 0, 0));
            // The line is selected before the command makes its tool active.
            Command.Execute(W + "InsertSquareDrawProfil");
            // This tool guide has exactly one command; Single fails if it gains more.
            var messages = Sized("InsertSquareDrawType", "60x60x4", () => Window.ActiveWindow.ActiveTool.ToolGuideLayout.Commands.Single().Execute());
            // Only the first five messages are checked: the size twice, then 60, 60 and 4.
            Assert.Equal(new[] { "60x60x4", "60x60x4", "60", "60", "4" }, messages.Take(5));
            var c = Host.Components.Last();
            Assert.Equal("mypart", c.Content.Master.Name);
            // Expected 0.06² − 0.056² = 4.64e-4 m2 over the 1 m line, within 1e-9 m3.
            Assert.Equal(0.06 * 0.06 - 0.056 * 0.056, Assert.Single(c.Content.Bodies).Shape.Volume, 1e-9);
        }
    }
}
