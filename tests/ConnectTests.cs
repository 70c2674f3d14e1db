/*
 * Runs the older connection commands and the piquage and tenon commands end to end on tubes built
 * by the insert commands, then checks the result through bounding boxes, volumes, body names,
 * curve and datum-plane counts and the messages returned by Host.Execute. Each test opens a new
 * window, builds a square-tube corner or a round piquage pair, sets the selection with pick
 * points, runs a command and asserts. The commands read the current selection and its points, so
 * Pick must run before Execute. Tests that change shared command state (type box, spin boxes, gap
 * text box) put it back afterward, in finally blocks where a failing command could otherwise leave
 * it changed.
 */
using System;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using Xunit;

namespace Weldments.Tests
{
    /// <summary>
    /// The older connection commands (ProfilConnect*, ProfilBiseauTG) on two square tubes 40x40x3 meeting at a
    /// corner, and the tube-on-tube commands (piquage, tenon) on a round branch tube ending on a round main tube;
    /// the tubes are inserted by the insert commands along drawn lines.
    /// </summary>
    public class ConnectTests
    {
        /// <summary>
        /// Prefix joined to every command name passed to Command.GetCommand, Host.Set or
        /// Host.Execute.
        /// </summary>
        const string W = "Weldments_v25r1.";

        // tube A runs along X to the corner (1, 0, 0), tube B along Y from it; the user clicks each near the corner
        static readonly Point NearA = Point.Create(0.95, 0, 0.02), NearB = Point.Create(1, 0.05, 0.02);

        // volume of a 1 m square tube 40x40x3, and the radius of the main and branch round tubes
        const double V = 420.823e-6, RMain = 0.03015, RBranch = 0.01685;

        #region Helpers

        /// <summary>
        /// Finds the inserted tubes by position: it counts the components first, inserts one tube
        /// per drawn line at the given size, then returns the body of each component added since.
        /// Single() requires each new component to hold exactly one body.
        /// </summary>
        static IDesignBody[] Tubes(string insert, string typeBox, string size, params double[][] lines)
        {
            // Skip(before) relies on the insert adding its components after the ones already in
            // the document.
            int before = Host.Components.Length;
            // The type box text is saved so later inserts in the same session are not left at this
            // size.
            string old = Command.GetCommand(typeBox).Text;
            // Each line is six numbers, start x, y, z then end x, y, z; the drawn lines are the
            // selection the insert command consumes.
            Host.Select(lines.Select(l => (IDocObject)Host.Line(l[0], l[1], l[2], l[3], l[4], l[5])).ToArray());
            Host.Set(typeBox, size);
            Host.Execute(insert);
            Host.Set(typeBox, old);
            return Host.Components.Skip(before).Select(c => c.Content.Bodies.Single()).ToArray();
        }

        /// <summary>
        /// Square tubes are always 40x40x3 here; other square sizes go through Tubes directly.
        /// </summary>
        static IDesignBody[] Square(params double[][] lines) => Tubes(W + "InsertSquareDrawValidate", W + "InsertSquareDrawType", "40x40x3", lines);

        static IDesignBody[] Round(string size, params double[][] lines) => Tubes(W + "InsertTubeDrawValidate", W + "InsertTubeProfilType", size, lines);

        /// <summary>
        /// Both tubes are 1 m long, so before any cut each body has volume V; b[0] is tube A, b[1]
        /// tube B.
        /// </summary>
        static IDesignBody[] Corner() => Square(new[] { 0.0, 0, 0, 1, 0, 0 }, new[] { 1.0, 0, 0, 1, 1, 0 });

        /// <summary>The user selects the objects, clicking each at its point.</summary>
        static void Pick(params (IDocObject target, Point at)[] picks)
        {
            // The whole selection is set first, then a point is attached to each object; the
            // pick-point jobs use that point to tell which end of a tube was clicked.
            Host.Select(picks.Select(p => p.target).ToArray());
            foreach (var p in picks)
                Window.ActiveWindow.ActiveContext.SetSelectionPoint(p.target, p.at);
        }

        /// <summary>The objects the user clicks for a job: the bodies, their top faces or their end faces at the corner.</summary>
        static void PickCorner(IDesignBody[] b, string what)
        {
            // Any string other than "body" or "side" picks the end faces, so "end" is the
            // catch-all case.
            if (what == "body")
                Pick((b[0], NearA), (b[1], NearB));
            else if (what == "side")
                Pick((Top(b[0]), NearA), (Top(b[1]), NearB));
            else
                Pick((End(b[0], NearA), NearA), (End(b[1], NearB), NearB));
        }

        /// <summary>Sets the command's tool; the user clicks both tubes near the corner, the tool picking their bodies.</summary>
        static Tool ClickCorner(string command, IDesignBody[] b)
        {
            // Runs the command that installs the tool, then drives the tool the way mouse clicks
            // would.
            Host.Execute(W + command);
            var tool = Window.ActiveWindow.ActiveTool;
            // Clicking a tube's top face must resolve to the tube's body, so the later clicks land
            // on bodies and not faces.
            Assert.Same(b[1], tool.Adjust(Top(b[1])));
            tool.Click(b[0], NearA);
            tool.Click(b[1], NearB);
            // The document selection is set to the same two bodies so the guide commands run
            // afterward see them.
            Host.Select(b[0], b[1]);
            return tool;
        }

        /// <summary>
        /// Components keep insertion order, so Body(0) is the first tube inserted and Body(1) the
        /// second.
        /// </summary>
        static IDesignBody Body(int component) => Host.Components[component].Content.Bodies.First();

        static Box Box(IDesignBody body) => body.Shape.GetBoundingBox(Matrix.Identity);

        /// <summary>
        /// A tube lies centred on its axis at z = 0, so the highest planar face is the outer top at
        /// z = 0.02 for a 40 mm tube, the height of NearA and NearB.
        /// </summary>
        static IDesignFace Top(IDesignBody b) => b.Faces.Where(f => f.Shape.Geometry is Plane).OrderByDescending(f => Box(f).Center.Z).First();

        static Box Box(IDesignFace face) => face.Shape.GetBoundingBox(Matrix.Identity);

        /// <summary>
        /// Only faces carrying the "facetoconnect" attribute count as ends; taking the one nearest
        /// the point picks the corner end (x = 1 for tube A) rather than the far one at x = 0.
        /// </summary>
        static IDesignFace End(IDesignBody b, Point near) => b.Faces.Where(f => f.TryGetTextAttribute("facetoconnect", out _)).OrderBy(f => (Box(f).Center - near).Magnitude).First();

        /// <summary>
        /// The largest cylinder is the outer round of a tube, not its bore.
        /// </summary>
        static IDesignFace Cylinder(IDesignBody b) => b.Faces.Where(f => f.Shape.Geometry is Cylinder).OrderByDescending(f => ((Cylinder)f.Shape.Geometry).Radius).First();

        /// <summary>
        /// Returns null when the end face has no "coupe" attribute.
        /// </summary>
        static string Coupe(IDesignBody b, Point near) => End(b, near).TryGetTextAttribute("coupe", out string c) ? c : null;

        /// <summary>Volume of a tenon: the branch's wall (2.6 mm) over an arc of the given length, carried over the given height.</summary>
        static double Tenon(double length, double height) => length / RBranch / 2 * (RBranch * RBranch - Math.Pow(RBranch - 0.0026, 2)) * height;

        static int Count(IPart part, string name) => part.Bodies.Count(x => x.Name == name);

        /// <summary>
        /// Replaces the spin box state with a new value, keeping the current minimum and maximum.
        /// </summary>
        static void Spin(string command, double value)
        {
            var c = Command.GetCommand(command);
            var s = (SpinBoxState)c.ControlState;
            c.ControlState = SpinBoxState.Create(value, s.MinimumValue, s.MaximumValue);
        }

        /// <summary>A main round tube 60.3x3.2 along X and a branch 33.7x2.6 coming down Y onto its side at x = 0.5, both
        /// inserted from the library (sections of two circles); the user clicks the branch's round face near its foot, then
        /// the main tube's round face.</summary>
        static IDesignBody[] Piquage()
        {
            IDesignBody main, branch;
            (string, string) Library(double d, double t) => (Path.Combine("profil_standard", "tube_rond", FormattableString.Invariant($"{d}x{t}.stp")), new StepFile().Arc(0, 0, d / 2, 0, 0).Arc(0, 0, d / 2 - t, 0, 0).ToString());
            // Each library entry pairs a relative path such as
            // profil_standard/tube_rond/60.3x3.2.stp, built with invariant formatting so the
            // decimal point stays a dot under any culture, with a STEP text of two concentric arcs
            // of radius d/2 and d/2 - t (30.15 and 26.95 for the main tube); disposing ends the
            // library once both tubes are inserted.
            using (Host.Library(Library(60.3, 3.2), Library(33.7, 2.6)))
            {
                main = Tubes(W + "InsertTubeProfilValidate", W + "InsertTubeProfilType", "60.3x3.2", new[] { 0.0, 0, 0, 1, 0, 0 })[0];
                // The branch is drawn from y = 0.5 down to y = RMain, so its foot ends on the top
                // of the main tube's outer round.
                branch = Tubes(W + "InsertTubeProfilValidate", W + "InsertTubeProfilType", "33.7x2.6", new[] { 0.5, 0.5, 0, 0.5, RMain, 0 })[0];
            }
            // The branch point (0.5, 0.035, RBranch) lies on the branch's outer round just above
            // its foot at y = 0.03015, and (0.5, 0, RMain) is the top of the main tube under it;
            // the branch is picked first.
            Pick((Cylinder(branch), Point.Create(0.5, 0.035, RBranch)), (Cylinder(main), Point.Create(0.5, 0, RMain)));
            return new[] { main, branch };
        }

        #endregion

        [Theory]
        [InlineData("ProfilConnectC", "end")]
        [InlineData("ProfilConnectBiseauBody", "body")]
        [InlineData("ProfilConnectBiseauBody1", "body")]
        [InlineData("ProfilConnectBodySelBiseau", "side")]
        public void AMitreJobCutsBothTubesAtTheBisectorOfTheCorner(string command, string picked)
        {
            Host.NewWindow();
            var b = Corner();
            PickCorner(b, picked);

            // An empty result means the command returned no message.
            Assert.Empty(Host.Execute(W + command));

            // each tube now reaches the outer corner but keeps the volume of its 1 m axis: cut at 45 degrees
            Assert.Equal(1.02, Box(Body(0)).MaxCorner.X, 6);
            Assert.Equal(-0.02, Box(Body(1)).MinCorner.Y, 6);
            Assert.Equal(V, Body(0).Shape.Volume, 9);
            Assert.Equal(V, Body(1).Shape.Volume, 9);
            // The job leaves no datum plane of its own in the main part.
            Assert.Empty(Host.MainPart.DatumPlanes);
        }

        [Theory]
        [InlineData("ProfilConnectC", "end")]
        [InlineData("ProfilConnectBiseauBody", "body")]
        public void AMitreJobKeepsTheUserDatumPlanes(string command, string picked)
        {
            Host.NewWindow();
            var b = Corner();
            // A datum plane of the user's at x = 2; after the job it must be the only datum plane
            // left, so the job removes only its own.
            DatumPlane mine = DatumPlane.Create(Host.MainPart, "Butée", Plane.Create(Frame.Create(Point.Create(2, 0, 0), Direction.DirX)));
            PickCorner(b, picked);

            Assert.Empty(Host.Execute(W + command));

            Assert.Equal(V, Body(0).Shape.Volume, 9);
            Assert.Equal(new[] { mine }, Host.MainPart.DatumPlanes);
        }

        [Theory]
        [InlineData("ProfilConnectDroitBody", "body", "", false)]
        [InlineData("ProfilConnectDroitBody1", "body", "1|2|3", true)]
        [InlineData("ProfilConnectDroitBody2", "body", "", true)]
        [InlineData("ProfilConnectDroitBody3", "body", "2", true)]
        [InlineData("ProfilConnectBodySelDroit", "side", "", false)]
        [InlineData("ProfilConnectToolGuideValidate", "side", "", false)]
        public void AStraightJobRunsTheFirstTubeOverTheCornerAndStopsTheSecond(string command, string picked, string messages, bool swaps)
        {
            Host.NewWindow();
            var b = Corner();
            PickCorner(b, picked);

            // Messages are joined with "|", so "" means none and "1|2|3" means three messages in
            // that order.
            Assert.Equal(messages, string.Join("|", Host.Execute(W + command)));

            Assert.Equal(1.02, Box(Body(0)).MaxCorner.X, 6);
            Assert.Equal(0.02, Box(Body(1)).MinCorner.Y, 6);
            // Tube A is carried 0.02 past the corner, so its volume is V times 1.02; tube B starts
            // at y = 0.02 and keeps V times 0.98.
            Assert.Equal(V * 1.02, Body(0).Shape.Volume, 9);
            Assert.Equal(V * 0.98, Body(1).Shape.Volume, 9);
            if (!swaps)
                return;

            // the cut is written on the end faces; run again, the long and the short ends change places
            Assert.Equal(new[] { "DroiteLong", "DroiteCourt" }, new[] { Coupe(b[0], NearA), Coupe(b[1], NearB) });
            // The same tubes are picked again; the job reads the "coupe" attributes it wrote and
            // trades the ends.
            PickCorner(b, picked);
            Host.Execute(W + command);
            // After the second run tube A stops at 0.98 and tube B runs out to -0.02.
            Assert.Equal(0.98, Box(Body(0)).MaxCorner.X, 6);
            Assert.Equal(-0.02, Box(Body(1)).MinCorner.Y, 6);
            Assert.Equal(new[] { "DroiteCourt", "DroiteLong" }, new[] { Coupe(b[0], NearA), Coupe(b[1], NearB) });
        }

        [Theory]
        [InlineData("ProfilConnectDroitBody1")]
        [InlineData("ProfilConnectDroitBody2")]
        [InlineData("ProfilConnectDroitBody3")]
        public void AStraightJobJoinsTubesLyingInTheMainPart(string command)
        {
            Host.NewWindow();
            // Each tube is copied into a main-part body named "solid" and the components are
            // deleted, so b now holds main-part bodies and the asserts read b instead of Body().
            var b = Corner().Select(x => (IDesignBody)DesignBody.Create(Host.MainPart, "solid", x.Master.Shape.Copy())).ToArray();
            foreach (var c in Host.Components)
                c.Delete();
            PickCorner(b, "body");

            Host.Execute(W + command);

            Assert.Equal(1.02, Box(b[0]).MaxCorner.X, 6);
            Assert.Equal(0.02, Box(b[1]).MinCorner.Y, 6);
        }

        [Theory]
        [InlineData("ProfilConnectDroitBody2", "Vérifier la sélection")]
        [InlineData("ProfilConnectDroitBody3", "Vérifier la sélection")]
        [InlineData("ProfilConnectToolGuideValidate", "Vérifier la séléction")]
        public void TheStraightJobsRefuseAFaceAndAnEdge(string command, string message)
        {
            Host.NewWindow();
            var b = Corner();
            // A face and an edge, not two bodies or two faces.
            Pick((Top(b[0]), NearA), (Top(b[1]).Edges.First(), NearB));

            Assert.Equal(new[] { message }, Host.Execute(W + command));

            Assert.Equal(V, Body(0).Shape.Volume, 9);
            Assert.Equal(V, Body(1).Shape.Volume, 9);
        }

        [Theory]
        [InlineData("ProfilConnectDroitBody2", 0, "Vérifier la sélection")]
        [InlineData("ProfilConnectDroitBody2", 0.01, "Vérifier la sélection")]
        [InlineData("ProfilConnectDroitBody3", 0, "2|Vérifier la sélection")]
        [InlineData("ProfilConnectDroitBody3", 0.01, "2|Vérifier la sélection")]
        public void TheStraightJobsStopOnTubesMeetingAtAnotherAngle(string command, double gap, string messages)
        {
            // tube B leaves the end of tube A at 60 degrees, or 10 mm off it: no face of B is parallel to A's end
            Host.NewWindow();
            // Tube B runs along (0.5, 0.866), about 60 degrees from X; its length is sqrt(0.25 +
            // 0.749956), about 0.99998 m, so its volume is read as v instead of assumed to be V.
            var b = Square(new[] { 0.0, 0, 0, 1, 0, 0 }, new[] { 1.0, gap, 0, 1.5, 0.866 + gap, 0 });
            double v = b[1].Shape.Volume;
            // The point lies 0.05 m along B's axis from its start: 0.05 times (0.5, 0.866) gives
            // (0.025, 0.043), raised to the top face at z = 0.02.
            Pick((b[0], NearA), (b[1], Point.Create(1.025, 0.043 + gap, 0.02)));

            Assert.Equal(messages, string.Join("|", Host.Execute(W + command)));

            // Both tubes must be left uncut when the job stops.
            Assert.Equal(V, Body(0).Shape.Volume, 9);
            Assert.Equal(v, Body(1).Shape.Volume, 9);
        }

        [Fact]
        public void TheFaceStraightJobRunsTheFirstTubeOverASecondOfAnotherSection()
        {
            Host.NewWindow();
            var a = Square(new[] { 0.0, 0, 0, 1, 0, 0 })[0];
            // The second tube is 50x50x3, so its half width is 0.025 against 0.02 for the first.
            var c = Tubes(W + "InsertSquareDrawValidate", W + "InsertSquareDrawType", "50x50x3", new[] { 1.0, 0, 0, 1, 1, 0 })[0];
            Pick((Top(a), NearA), (Top(c), NearB));

            Host.Execute(W + "ProfilConnectToolGuideValidate");

            // the first tube reaches the outer face of the 50 mm tube, which no longer runs into it
            Assert.Equal(1.025, Box(a).MaxCorner.X, 6);
            // The 50 mm tube now stays clear of tube A, whose outer face is at y = 0.02.
            Assert.True(Box(c).MinCorner.Y >= 0.02);
        }

        [Fact]
        public void TheStraightJobMatchesEachTubeOnItsOwnSection()
        {
            Host.NewWindow();
            // b[0] is a 40 mm tube and b[1] a 60x60x4 tube; the pick on b[1] is at z = 0.03, the
            // top of the 60 mm tube.
            var b = Square(new[] { 0.0, 0, 0, 1, 0, 0 }).Concat(Tubes(W + "InsertSquareDrawValidate", W + "InsertSquareDrawType", "60x60x4", new[] { 1.0, 0, 0, 1, 1, 0 })).ToArray();
            Pick((b[0], NearA), (b[1], Point.Create(1, 0.05, 0.03)));

            Host.Execute(W + "ProfilConnectDroitBody");

            // the 40 tube runs over to the far side of the 60 tube, which draws back by the same half width
            Assert.Equal(1.03, Box(b[0]).MaxCorner.X, 6);
            Assert.Equal(0.03, Box(b[1]).MinCorner.Y, 6);
        }

        [Fact]
        public void AMitreOnAStraightJointFirstTakesBackTheLongAndShortEnds()
        {
            Host.NewWindow();
            var b = Corner();
            PickCorner(b, "body");
            // A straight joint first lengthens A to 1.02 and shortens B to 0.98.
            Host.Execute(W + "ProfilConnectDroitBody2");
            PickCorner(b, "body");

            Host.Execute(W + "ProfilConnectBiseauBody1");

            Assert.Equal(1.02, Box(Body(0)).MaxCorner.X, 6);
            // Both volumes back at V show the mitre ran from the original ends and not from the
            // lengthened and shortened ones.
            Assert.Equal(V, Body(0).Shape.Volume, 9);
            Assert.Equal(V, Body(1).Shape.Volume, 9);
        }

        [Theory]
        [InlineData("ProfilConnectBodySelDroit")]
        [InlineData("ProfilConnectBodySelDroitTube")]
        public void TheRoundTubeStraightJointRunsTheFirstTubeOnByItsRadius(string command)
        {
            Host.NewWindow();
            // 48.3x3.2 round tubes; r = 0.02415 is half of 48.3 mm, the outer radius.
            var b = Round("48.3x3.2", new[] { 0.0, 0, 0, 1, 0, 0 }, new[] { 1.0, 0, 0, 1, 1, 0 });
            double r = 0.02415, v = b[0].Shape.Volume;
            Pick((Cylinder(b[0]), Point.Create(0.95, 0, r)), (Cylinder(b[1]), Point.Create(1, 0.05, r)));

            Host.Execute(W + command);

            Assert.Equal(1 + r, Box(Body(0)).MaxCorner.X, 6);
            Assert.Equal(r, Box(Body(1)).MinCorner.Y, 6);
            // The 1 m tube grows by r, so its volume scales by 1 + r.
            Assert.Equal(v * (1 + r), Body(0).Shape.Volume, 9);
        }

        [Theory]
        [InlineData("ProfilConnectCoinBody", "body")]
        [InlineData("ProfilConnectBodySelDroitT", "side")]
        public void ATJobStopsTheFirstTubeOnTheSideOfTheSecond(string command, string picked)
        {
            Host.NewWindow();
            // Tube B runs 2 m from y = -1 to y = 1, passing the end of tube A at its middle, so
            // the joint is a T.
            var b = Square(new[] { 0.0, 0, 0, 1, 0, 0 }, new[] { 1.0, -1, 0, 1, 1, 0 });
            PickCorner(b, picked);

            Host.Execute(W + command);

            Assert.Equal(0.98, Box(Body(0)).MaxCorner.X, 6);
            Assert.Equal(V * 0.98, Body(0).Shape.Volume, 9);
            // B keeps its full 2 m volume, 2V, while A stops at its near side x = 0.98.
            Assert.Equal(2 * V, Body(1).Shape.Volume, 9);
        }

        [Fact]
        public void ProfilConnectUpToDrawsBackBothEndsAndCarriesTheFirstUpToTheirMiddlePlane()
        {
            Host.NewWindow();
            var b = Corner();
            PickCorner(b, "end");

            Host.Execute(W + "ProfilConnectUpTo");

            Assert.Equal(1.02, Box(b[0]).MaxCorner.X, 6);
            Assert.Equal(V, b[0].Shape.Volume, 9);
            // Tube B is drawn back to y = 0.04.
            Assert.Equal(0.04, Box(b[1]).MinCorner.Y, 6);
            // One datum plane stays in the main part after this job.
            Assert.Single(Host.MainPart.DatumPlanes);
        }

        [Fact]
        public void TheProfilConnectToolPicksBodiesAndOffersTheJunctionMasters()
        {
            Host.NewWindow();
            var b = Corner();

            var tool = ClickCorner("ProfilConnectToolGuide", b);

            var guide = tool.ToolGuideLayout.Commands.Select(c => c.Name).ToArray();
            // The guide offers exactly three commands in this order; the test then runs the second
            // one.
            Assert.Equal(new[] { W + "JunctionMasterBiseau", W + "JunctionMasterDroit", W + "JunctionTubeDroitT" }, guide);
            Host.Execute(guide[1]);
            Assert.Equal(1.02, Box(Body(0)).MaxCorner.X, 6);
        }

        [Fact]
        public void TheProfilBiseauToolMitresThePickedBodiesFromItsGuide()
        {
            Host.NewWindow();
            var b = Corner();

            var tool = ClickCorner("ProfilBiseauTG", b);

            // The guide holds a single command, which mitres the bodies the tool picked.
            Assert.Empty(Host.Execute(tool.ToolGuideLayout.Commands.Single().Name));
            Assert.Equal(1.02, Box(Body(0)).MaxCorner.X, 6);
            Assert.Equal(-0.02, Box(Body(1)).MinCorner.Y, 6);
            Assert.Equal(V, Body(1).Shape.Volume, 9);
        }

        [Fact]
        public void TheMitreJobsRefuseAWrongSelection()
        {
            Host.NewWindow();
            var b = Corner();
            // A tube parallel to A at y = 0.2 and a round tube at y = 0.5, used only to make wrong
            // selections.
            var parallel = Square(new[] { 0.0, 0.2, 0, 1, 0.2, 0 });
            var round = Round("48.3x3.2", new[] { 0.0, 0.5, 0, 1, 0.5, 0 });
            // Wrong cases in order: one face only, a top and an end face of the same tube, two
            // parallel tubes, and a round face paired with a square one.
            var wrong = new[]
            {
                new (IDocObject, Point)[] { (Top(b[0]), NearA) },
                new (IDocObject, Point)[] { (Top(b[0]), NearA), (End(b[0], NearA), NearA) },
                new (IDocObject, Point)[] { (Top(b[0]), NearA), (Top(parallel[0]), Point.Create(0.95, 0.2, 0.02)) },
                new (IDocObject, Point)[] { (Cylinder(round[0]), NearA), (Top(b[1]), NearB) },
            };
            foreach (var selection in wrong)
            {
                Pick(selection);
                Assert.Equal(new[] { "Vérifier la séléction" }, Host.Execute(W + "ProfilConnectBodySelBiseau"));
            }
            // A single body is also refused by the guide-validate command.
            Pick((b[0], NearA));
            Assert.Equal(new[] { "Vérifier la séléction" }, Host.Execute(W + "ProfilBiseauTGValidate"));
            // None of the refused runs may have cut tube A.
            Assert.Equal(V, Body(0).Shape.Volume, 9);
        }

        [Fact]
        public void TheStraightAndUpToJobsRefuseAWrongSelection()
        {
            Host.NewWindow();
            var b = Corner();
            // Two round tubes meeting at (1, 0.5), to check UpTo refuses round faces.
            var round = Round("48.3x3.2", new[] { 0.0, 0.5, 0, 1, 0.5, 0 }, new[] { 1.0, 0.5, 0, 1, 1.5, 0 });
            foreach (string command in new[] { "ProfilConnectDroitBody", "ProfilConnectDroitBody1" })
            {
                // These two straight jobs refuse side faces, unlike ProfilConnectBodySelDroit,
                // which accepts them in the straight-job test.
                PickCorner(b, "side");
                Assert.Equal(new[] { "Vérifier la séléction" }, Host.Execute(W + command));
            }
            // UpTo refuses a lone end face, two bodies, and two round faces.
            var wrong = new[]
            {
                new (IDocObject, Point)[] { (End(b[0], NearA), NearA) },
                new (IDocObject, Point)[] { (b[0], NearA), (b[1], NearB) },
                new (IDocObject, Point)[] { (Cylinder(round[0]), Point.Create(0.95, 0.5, 0.02415)), (Cylinder(round[1]), Point.Create(1, 0.55, 0.02415)) },
            };
            foreach (var selection in wrong)
            {
                Pick(selection);
                Assert.Equal(new[] { "Vérifier la séléction" }, Host.Execute(W + "ProfilConnectUpTo"));
            }
            Assert.Equal(V, Body(0).Shape.Volume, 9);
            Assert.Equal(V, Body(1).Shape.Volume, 9);
        }

        [Theory]
        [InlineData("ProfilConnectBodySelDroit", "Vérifier la séléction")]
        [InlineData("ProfilConnectBodySelDroitT", "Vérifier la séléction")]
        [InlineData("ProfilConnectToolGuideValidate", "Vérifier la séléction")]
        [InlineData("ProfilBiseauTGValidate", "Vérifier la séléction")]
        [InlineData("JunctionPiquage", "Sélectionner deux faces cylindriques")]
        [InlineData("JunctionPiquageDone", "")]
        [InlineData("JunctionPiquageDone1", "Sélectionner deux faces cylindriques")]
        [InlineData("JunctionPiquageOptionsValidate", "Sélectionner deux faces cylindriques")]
        public void TheJobsFindingTheEndByThePickPointStopOnASelectionMadeInTheTree(string command, string messages)
        {
            Host.NewWindow();
            // The Junction commands need the piquage pair; the others need the square corner.
            bool piquage = command.StartsWith("Junction");
            var b = piquage ? Piquage() : Corner();
            double[] volumes = b.Select(x => x.Shape.Volume).ToArray();
            // Clearing the selection first drops the pick points that Piquage() set, so the
            // following Select carries no points.
            Host.Select();
            // picked in the structure tree: no point
            Host.Select(piquage ? new IDocObject[] { Cylinder(b[1]), Cylinder(b[0]) } : command == "ProfilBiseauTGValidate" ? new IDocObject[] { b[0], b[1] } : new IDocObject[] { Top(b[0]), Top(b[1]) });

            Assert.Equal(messages, string.Join("|", Host.Execute(W + command)));

            // Volumes must be unchanged and no body other than "solid" may have been added in any
            // component.
            Assert.Equal(volumes, b.Select(x => x.Shape.Volume));
            Assert.Empty(Host.Components.SelectMany(c => c.Content.Bodies).Where(x => x.Name != "solid"));
        }

        [Fact]
        public void JunctionPiquageUnitesTwoTenonsToTheBranchAndCutsTwoMortisesInTheMainTube()
        {
            Host.NewWindow();
            var t = Piquage();

            Host.Execute(W + "JunctionPiquage");

            // Component 0 is the main tube and component 1 the branch, in insertion order.
            IPart main = Host.Components[0].Content, branch = Host.Components[1].Content;
            var tenons = branch.Bodies.Where(x => x.Name == "tenon").ToArray();
            Assert.Equal(2, tenons.Length);
            Assert.Equal(2, Count(main, "mortaise"));
            // One body named "CylinderSurface" is left in the branch.
            Assert.Equal(1, Count(branch, "CylinderSurface")); // the main tube's round, taken off the branch
            // the mortise lies where the tenon goes
            Assert.Equal(Box(tenons[0]).Center.Y, Box(main.Bodies.First(x => x.Name == "mortaise")).Center.Y, 0.002);
            // the tenon is 15 mm wide along the branch's outer round
            Assert.Equal(2 * RBranch * Math.Sin(0.015 / (2 * RBranch)), Box(tenons[0]).Size.X, 6);
            // Tenon(0.015, 0.009): half of 0.890 rad times (0.01685^2 - 0.01425^2) gives a section
            // of about 3.60e-5 m^2, times 0.009 m height, about 3.24e-7 m^3.
            Assert.Equal(Tenon(0.015, 0.009), tenons[0].Shape.Volume, 9);
            // The main tube's master shape got two Subtract calls and the branch's a Subtract then
            // a Unite, in that order.
            Assert.Equal(new[] { "Subtract", "Subtract" }, t[0].Master.Shape.Calls);
            Assert.Equal(new[] { "Subtract", "Unite" }, t[1].Master.Shape.Calls);
            // The branch shape counts 3 pieces here; the options test with four tenons expects 5.
            Assert.Equal(3, t[1].Shape.PieceCount);
            Assert.Empty(branch.DatumPlanes);
        }

        [Fact]
        public void JunctionPiquageDoneDrawsTheTenonAndMortiseProfilesAndBodies()
        {
            Host.NewWindow();
            Piquage();

            // This job reports its tenon count as a message.
            Assert.Equal(new[] { "mestenons : 2" }, Host.Execute(W + "JunctionPiquageDone"));

            IPart main = Host.Components[0].Content, branch = Host.Components[1].Content;
            Assert.Equal(8, branch.Curves.Count);
            Assert.Equal(4, main.Curves.Count);
            Assert.Single(branch.DatumPlanes);
            Assert.Equal(2, main.DatumPlanes.Count);
            // Here the tenon and mortise bodies are carried over the main tube's radius:
            // Tenon(0.015, 0.03015) is about 1.09e-6 m^3.
            Assert.Equal(Tenon(0.015, RMain), branch.Bodies.Single(x => x.Name == "tenon").Shape.Volume, 9);
            Assert.Equal(Tenon(0.015, RMain), main.Bodies.Single(x => x.Name == "mortaise").Shape.Volume, 9);
        }

        [Fact]
        public void JunctionPiquageDone1DrawsTheTenonProfileAndItsBodies()
        {
            Host.NewWindow();
            Piquage();

            Host.Execute(W + "JunctionPiquageDone1");

            IPart main = Host.Components[0].Content, branch = Host.Components[1].Content;
            Assert.Equal(8, branch.Curves.Count);
            // Body order is checked as well as names.
            Assert.Equal(new[] { "solid", "tenon part1 - profile", "mortaise" }, branch.Bodies.Select(x => x.Name));
            Assert.Equal(new[] { "solid", "tenon part2 - profile" }, main.Bodies.Select(x => x.Name));
            // The combined tenon profile body is placed in the main part, not in either component.
            var tenon = Host.MainPart.Bodies.Single(x => x.Name == "tenon part - profile");
            Assert.Equal(2 * RBranch * Math.Sin(0.015 / (2 * RBranch)), Box(tenon).Size.X, 6);
            Assert.Equal(Tenon(0.015, RMain), tenon.Shape.Volume, 9);
        }

        [Fact]
        public void ThePiquageOptionsToolBuildsTheTenonsOfItsLengthQuantityAndGap()
        {
            Host.NewWindow();
            var t = Piquage();
            Host.Execute(W + "JunctionPiquageOptions");
            var tool = Window.ActiveWindow.ActiveTool;
            // The options panel must hold the quantity control before the spin boxes are set.
            Assert.Contains(W + "JunctionPiquageQty", tool.OptionsXml);
            try
            {
                Spin(W + "JunctionPiquageLength", 30);
                Spin(W + "JunctionPiquageQty", 4);
                Host.Set(W + "JunctionPiquageGapTextBox", "1");

                Host.Execute(tool.ToolGuideLayout.Commands.Single().Name);
            }
            finally
            {
                // Put back to 20, 3 and 0.1, the values the tenon-tool test expects to find
                // afterward.
                Spin(W + "JunctionPiquageLength", 20);
                Spin(W + "JunctionPiquageQty", 3);
                Host.Set(W + "JunctionPiquageGapTextBox", "0.1");
            }

            IPart main = Host.Components[0].Content, branch = Host.Components[1].Content;
            var tenons = branch.Bodies.Where(x => x.Name == "tenon").ToArray();
            var mortises = main.Bodies.Where(x => x.Name == "mortaise").ToArray();
            Assert.Equal(4, tenons.Length);
            Assert.Equal(4, mortises.Length);
            // 30 mm of arc spans 0.890 rad on RBranch, a chord of 2R sin(0.445), about 0.02619 m.
            Assert.Equal(2 * RBranch * Math.Sin(0.030 / (2 * RBranch)), Box(tenons[0]).Size.X, 6);
            // the mortise is wider by the gap
            Assert.True(Box(mortises[0]).Size.X > Box(tenons[0]).Size.X + 0.001);
            Assert.Equal(Box(tenons[0]).Center.Y, Box(mortises[0]).Center.Y, 0.001);
            // Five pieces with four tenons, against three with two.
            Assert.Equal(5, t[1].Shape.PieceCount);
        }

        [Fact]
        public void TheTenonToolBuildsTheTenonsOfItsOwnLengthAndGivesThePiquageLengthBack()
        {
            Host.NewWindow();
            Piquage();
            Host.Execute(W + "TenonTube");
            var tool = Window.ActiveWindow.ActiveTool;
            try
            {
                Spin(W + "TenonTubeLength", 40);
                // The tenon tool is run with its own length of 40 mm and no quantity set, and
                // makes three tenons.
                Host.Execute(tool.ToolGuideLayout.Commands.Single().Name);
            }
            finally
            {
                Spin(W + "TenonTubeLength", 30);
            }

            var tenons = Host.Components[1].Content.Bodies.Where(x => x.Name == "tenon").ToArray();
            Assert.Equal(3, tenons.Length);
            Assert.Equal(2 * RBranch * Math.Sin(0.040 / (2 * RBranch)), Box(tenons[0]).Size.X, 6);
            // The tenon tool leaves the piquage length and gap controls at 20 and "0.1".
            Assert.Equal(20, ((SpinBoxState)Command.GetCommand(W + "JunctionPiquageLength").ControlState).Value);
            Assert.Equal("0.1", Command.GetCommand(W + "JunctionPiquageGapTextBox").Text);
        }

        [Fact]
        public void ThePiquageJobsAskForTwoRoundFaces()
        {
            Host.NewWindow();
            var t = Piquage();
            var square = Square(new[] { 0.0, 1, 0, 1, 1, 0 });
            // A square top face then a round face; the reversed order puts the square face second.
            var picks = new (IDocObject, Point)[] { (Top(square[0]), NearA), (Cylinder(t[0]), NearB) };
            foreach (string command in new[] { "JunctionPiquage", "JunctionPiquageDone", "JunctionPiquageDone1", "JunctionPiquageOptionsValidate" })
            {
                Pick(picks);
                // The message names which of the two selections is not a cylindrical face.
                Assert.Equal(new[] { "La sélection 1 doit être une face cylindrique" }, Host.Execute(W + command));
                Pick(picks[1], picks[0]);
                Assert.Equal(new[] { "La sélection 2 doit être une face cylindrique" }, Host.Execute(W + command));
            }
            // No refused run may have added a body other than "solid".
            Assert.Empty(Host.Components.SelectMany(c => c.Content.Bodies).Where(x => x.Name != "solid"));

            try
            {
                // An empty gap is refused by the options validate before any tenon is built.
                Host.Set(W + "JunctionPiquageGapTextBox", "");
                Assert.Equal(new[] { "Le jeu doit être une valeur numérique" }, Host.Execute(W + "JunctionPiquageOptionsValidate"));
            }
            finally
            {
                Host.Set(W + "JunctionPiquageGapTextBox", "0.1");
            }

            // A single round face is refused by the tenon tool's validate command.
            Pick(picks[1]);
            Assert.Equal(new[] { "Vérifier la séléction" }, Host.Execute(W + "TenonTubeValidate"));
        }
    }
}
