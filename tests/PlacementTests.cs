/*
 * Exercises the add-in's placement, rotation, alignment, move and cut commands on profiles
 * inserted along drawn lines. Insert draws a path in millimetres, sets the size combo, runs the
 * insert validate and restores the combo. Most tests then select faces, bodies, edges or
 * components, sometimes with a secondary selection, and run a single command. They check the
 * result through Box (the first body's bounding box in mm), AssertMoved (a pure translation), the
 * body's "rotate" text attribute, or the scripts the command recorded. The reference shape is the
 * 60x40x3 rectangle tube along X, which unturned spans ±20 mm in Y and ±30 mm in Z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using Xunit;

namespace Weldments.Tests
{
    /// <summary>Families F10 and F11: placement, rotation, alignment, moves and cuts of inserted profiles.</summary>
    public class PlacementTests
    {
        /// <summary>
        /// Prefix of every command name used here.
        /// </summary>
        const string P = "Weldments_v25r1.";

        #region Helpers

        /// <summary>Draws a line (mm), selects it and inserts a profile of that size along it, as the user does; the size combo is put back.</summary>
        static IComponent Insert(string kind, string size, double x1 = 0, double y1 = 0, double z1 = 0, double x2 = 1000, double y2 = 0, double z2 = 0)
        {
            // Coordinates come in mm and are divided by 1000, because the host works in metres.
            Host.Select(Host.Line(x1 / 1000, y1 / 1000, z1 / 1000, x2 / 1000, y2 / 1000, z2 / 1000));
            // The combo name depends on the kind. "Square" gives
            // Weldments_v25r1.InsertSquareDrawType, while "Rectangle" gives
            // Weldments_v25r1.InsertRectangleProfilType.
            string combo = P + "Insert" + (kind == "Square" ? "SquareDraw" : kind + "Profil") + "Type";
            // The old text is kept so later inserts start from the catalogue's own default again.
            string old = Command.GetCommand(combo).Text;
            Host.Set(combo, size);
            Host.Execute(P + "Insert" + kind + "DrawValidate");
            Host.Set(combo, old);
            // The component made by this insert is assumed to be the last one in the list.
            return Host.Components.Last();
        }

        /// <summary>
        /// The reference tube: 60x40x3 from the origin to (1000, 0, 0) mm.
        /// </summary>
        static IComponent Rectangle() => Insert("Rectangle", "60x40x3");

        /// <summary>The outer planar face of the profile whose outward normal is the direction.</summary>
        static IDesignFace Face(IComponent c, double x, double y, double z) =>
            c.Content.Bodies.First().Faces.Where(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.Create(x, y, z))
                .OrderByDescending(f => f.Shape.Area).First();

        static void Select(IEnumerable<IDocObject> primary, params IDocObject[] secondary)
        {
            // The primary selection is replaced by the given objects.
            Host.Select(primary.ToArray());
            // The secondary selection is always overwritten. When no secondary objects are passed,
            // the empty array clears it.
            Window.ActiveWindow.ActiveContext.SecondarySelection = secondary;
        }

        /// <summary>The profile's bounding box in mm: min and max corners.</summary>
        static double[] Box(IComponent c)
        {
            // The box is in world coordinates through the identity matrix, so a component's
            // placement shows in it.
            Box b = c.Content.Bodies.First().Shape.GetBoundingBox(Matrix.Identity);
            // Values are converted to mm and rounded to 3 decimals, so exact array comparisons in
            // the tests absorb tiny modelling noise.
            return new[] { b.MinCorner.X, b.MinCorner.Y, b.MinCorner.Z, b.MaxCorner.X, b.MaxCorner.Y, b.MaxCorner.Z }.Select(v => Math.Round(v * 1000, 3)).ToArray();
        }

        static void AssertMoved(IComponent c, double dy, double dz)
        {
            // The placement must be a translation only, with no turn at all.
            Assert.False(c.Placement.HasRotation);
            // dy and dz are in mm, and the X component must stay exactly 0.
            Assert.Equal(Vector.Create(0, dy / 1000, dz / 1000), c.Placement.Translation);
        }

        static List<string> Scripts(Action run)
        {
            // The count of recorded script commands is taken before the run, so only the run's own
            // scripts are returned.
            int n = ScriptEnvironment.Commands.Count;
            run();
            return ScriptEnvironment.Commands.Skip(n).ToList();
        }

        /// <summary>The 60x40 tube along X turned a quarter about its path: its 60 along Y, its 40 along Z.</summary>
        static void AssertTurned(IComponent tube, string rotate)
        {
            // 60 now along Y (±30) and 40 along Z (±20), still 0 to 1000 along X.
            Assert.Equal(new double[] { 0, -30, -20, 1000, 30, 20 }, Box(tube));
            // A null expected value asserts that no "rotate" attribute exists at all.
            Assert.Equal(rotate, Rotate(tube));
        }

        /// <summary>
        /// Returns null when the first body has no "rotate" text attribute.
        /// </summary>
        static string Rotate(IComponent c) => c.Content.Bodies.First().TryGetTextAttribute("rotate", out string r) ? r : null;

        #endregion

        #region Placements

        /// <summary>The nine placements and where each puts the path on the section: the 60x40 rectangle tube lies along X with its 40 along Y and its 60 along Z.</summary>
        public static IEnumerable<object[]> Places => new[]
        {
            new object[] { "GaucheHaut", 20.0, 30.0 },
            new object[] { "CentreHaut", 20.0, 0.0 },
            new object[] { "DroiteHaut", 20.0, -30.0 },
            new object[] { "GaucheCentre", 0.0, 30.0 },
            new object[] { "Centre", 0.0, 0.0 },
            new object[] { "DroiteCentre", 0.0, -30.0 },
            new object[] { "GaucheBas", -20.0, 30.0 },
            new object[] { "CentreBas", -20.0, 0.0 },
            new object[] { "DroiteBas", -20.0, -30.0 },
        };

        [Theory]
        [MemberData(nameof(Places))]
        public void SectionPlacementFromTheMoveToolGuidePutsThePathAtThatPointOfTheSection(string place, double dy, double dz)
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // The tube is first moved 100 mm in Y and in Z, so the placement has a start state to
            // override.
            tube.Transform(Matrix.CreateTranslation(Vector.Create(0, 0.1, 0.1)));
            Host.Execute(P + "ProfilMoveComponent");
            Tool tool = Window.ActiveWindow.ActiveTool;
            // Exactly one guide button must carry the placement's name.
            Command button = tool.ToolGuideLayout.Commands.Single(c => c.Name == P + "ProfilPlacement" + place);

            // The face goes through the tool's Adjust before selection.
            Host.Select(tool.Adjust(Face(tube, 0, 1, 0)));
            Host.Execute(button.Name);

            // The final translation is exactly (dy, dz), not the earlier 100 mm plus the shift, so
            // the placement replaces the old offset instead of adding to it. For example,
            // GaucheHaut ends at (0, 20, 30) mm.
            AssertMoved(tube, dy, dz);
        }

        // a face of the tube selected with it, and a plate moved into its part
        [Theory]
        [MemberData(nameof(Places))]
        public void SectionPlacementMovesTheSelectedComponentByTheSectionOfItsProfileBody(string place, double dy, double dz)
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // A plate is added to the tube's part, yet the shift still follows the profile body's
            // 60x40 section.
            DesignBody.Create(tube.Content.Master, "plate", Body.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, 0.1, 0.1), 0.01));
            tube.Transform(Matrix.CreateTranslation(Vector.Create(0, 0.1, 0.1)));
            // The component and one of its faces are selected together.
            Host.Select(tube, Face(tube, 0, 1, 0));

            Host.Execute(P + "ProfilPlacement" + place);

            AssertMoved(tube, dy, dz);
        }

        [Fact]
        public void SectionPlacementLeavesARoundTubeAndAComponentWithoutBodyWhereTheyAre()
        {
            Host.NewWindow();
            // A round tube 42.4 mm across, with no flat sides.
            IComponent round = Insert("Tube", "42.4x2.6");
            // A component whose part has no bodies.
            IComponent group = Component.Create(Host.MainPart, Part.Create(Window.ActiveWindow.Document, "Groupe"));
            foreach (string place in new[] { "GaucheHaut", "CentreHaut", "DroiteHaut", "GaucheCentre", "DroiteCentre", "GaucheBas", "CentreBas", "DroiteBas" })
            {
                // the round tube's longest edge is a circle; the top left placement takes the Z axis then
                foreach (IComponent c in place == "GaucheHaut" ? new[] { group } : new[] { round, group })
                {
                    Host.Select(c);
                    // No messages and no move: placement leaves both of these where they are.
                    Assert.Empty(Host.Execute(P + "ProfilPlacement" + place));
                    Assert.True(c.Placement.IsIdentity);
                }
            }
        }

        [Theory]
        [InlineData("TubeCentre", 0, 0)]
        [InlineData("TubeGauche", 0, 21.2)]
        [InlineData("TubeDroite", 0, -21.2)]
        [InlineData("TubeHaut", 21.2, 0)]
        [InlineData("TubeBAs", -21.2, 0)]
        public void RoundTubePlacementFromTheTubeToolGuideShiftsByTheRadius(string place, double dy, double dz)
        {
            Host.NewWindow();
            IComponent tube = Insert("Tube", "42.4x2.6");
            // 100 mm off in Y before the placement.
            tube.Transform(Matrix.CreateTranslation(Vector.Create(0, 0.1, 0)));
            Host.Execute(P + "ProfilMoveTube");
            Tool tool = Window.ActiveWindow.ActiveTool;
            // Exactly one button of the tube guide has this name. Note that the bottom button is
            // spelt BAs.
            Command button = tool.ToolGuideLayout.Commands.Single(c => c.Name == P + "ProfilPlacement" + place);

            Host.Select(tool.Adjust(tube.Content.Bodies.First().Faces.First()));
            Assert.Empty(Host.Execute(button.Name));

            // 42.4 mm across gives a radius of 21.2 mm, which is the shift. The earlier 100 mm
            // offset is gone.
            AssertMoved(tube, dy, dz);
        }

        [Fact]
        public void RoundTubePlacementRefusesATubeThatIsNotRound()
        {
            Host.NewWindow();
            IComponent square = Insert("Square", "40x40x3");
            foreach (string place in new[] { "Gauche", "Droite", "Haut", "BAs" })
            {
                Host.Select(square);
                // This single message is the only output, and the square tube is not moved.
                Assert.Equal(new[] { "Cet outil ne fonctionne que sur les tubes rond" }, Host.Execute(P + "ProfilPlacementTube" + place));
                Assert.True(square.Placement.IsIdentity);
            }
        }

        [Fact]
        public void RoundTubePlacementMovesTheSelectedTubeWhenOneOfItsFacesIsAlsoSelected()
        {
            Host.NewWindow();
            IComponent tube = Insert("Tube", "42.4x2.6");
            foreach (var (place, dy, dz) in new[] { ("Centre", 0.0, 0.0), ("Gauche", 0, 21.2), ("Droite", 0, -21.2), ("Haut", 21.2, 0), ("BAs", -21.2, 0) })
            {
                // The 100 mm offset is added again on every pass, yet each placement ends at its
                // own shift alone.
                tube.Transform(Matrix.CreateTranslation(Vector.Create(0, 0.1, 0)));
                // Selecting a face with the tube does not change what moves.
                Host.Select(tube, tube.Content.Bodies.First().Faces.First());
                Assert.Empty(Host.Execute(P + "ProfilPlacementTube" + place));
                AssertMoved(tube, dy, dz);
            }
        }

        [Fact]
        public void RoundTubePlacementLeavesAnAssemblyWithoutBodiesOfItsOwn()
        {
            Host.NewWindow();
            IComponent tube = Insert("Tube", "42.4x2.6");
            Part assembly = Part.Create(Window.ActiveWindow.Document, "assemblage");
            // The assembly holds the tube's part only through a sub-component, so it has no bodies
            // of its own.
            Component.Create(assembly, tube.Content.Master);
            IComponent component = Component.Create(Host.MainPart, assembly);
            foreach (string place in new[] { "Gauche", "Droite", "Haut", "BAs" })
            {
                Host.Select(component);
                // No messages and no move for the body-less assembly.
                Assert.Empty(Host.Execute(P + "ProfilPlacementTube" + place));
                Assert.True(component.Placement.IsIdentity);
            }
        }

        [Fact]
        public void PlacementFromTheRectanglePreviewToolGuideMovesTheTubeItInserted()
        {
            Host.NewWindow();
            DesignCurve path = Host.Line(0, 0, 0, 1, 0, 0);
            Host.Execute(P + "InsertRectangleDrawPreview");
            Tool tool = Window.ActiveWindow.ActiveTool;
            // A click at the line's midpoint inserts the tube and leaves it selected, which the
            // next line checks.
            tool.Click(path, Point.Create(0.5, 0, 0));
            IComponent tube = Host.Components.Single();
            Assert.Equal(new IDocObject[] { tube }, Window.ActiveWindow.ActiveContext.Selection);

            // The placement button is taken from the preview tool's own guide.
            Host.Execute(tool.ToolGuideLayout.Commands.Single(c => c.Name == P + "ProfilPlacementDroiteBas").Name);

            // the default catalogue size 40x20: its 20 along Y, its 40 along Z
            AssertMoved(tube, -10, -20);
        }

        [Fact]
        public void PlacementOfARotatedProfileTakesTheOtherSideOfTheSection()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // The body is turned first, so the placements below work on a 60 along Y and 40 along
            // Z section.
            Host.Execute(P + "ProfilRotateDrawBody"); // the insertion left the tube selected and its path secondary
            foreach (var (place, dy, dz) in new[] { ("CentreHaut", 30, 0), ("GaucheCentre", 0, 20), ("DroiteBas", -30, -20) })
            {
                Host.Select(tube);
                Host.Execute(P + "ProfilPlacement" + place);
                // After the turn, half the Y extent is 30 mm and half the Z extent is 20 mm.
                // CentreHaut therefore shifts 30 in Y, where the unturned tube shifts 20.
                AssertMoved(tube, dy, dz);
            }
        }

        #endregion

        #region Rotations

        [Fact]
        public void ProfilRotateDrawBodyTurnsTheBodyAboutThePathAndMarksItRotated()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // Before the turn: ±20 mm in Y and ±30 mm in Z.
            Assert.Equal(new double[] { 0, -20, -30, 1000, 20, 30 }, Box(tube));

            Host.Execute(P + "ProfilRotateDrawBody");

            // The body itself is turned inside its part and marked "True".
            AssertTurned(tube, "True");
            // The component's placement stays untouched.
            Assert.True(tube.Placement.IsIdentity);
        }

        [Fact]
        public void ProfilRotateDrawTurnsTheComponentOfTheFaceAboutTheSecondaryCurve()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // The face lies on the tube, and the secondary is the drawn path, the main part's only
            // curve.
            Select(new[] { Face(tube, 0, 1, 0) }, Host.MainPart.Curves.Single());

            Host.Execute(P + "ProfilRotateDraw");

            AssertTurned(tube, null);
            // Here the turn is a quarter about the X axis through the origin, stored as the
            // component's placement, and the body is not marked.
            Assert.Equal(Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirX), Math.PI / 2), tube.Placement);
        }

        [Fact]
        public void ProfilRotateDrawTurnsAboutTheSecondaryEdgeOrElseTheBodyAxis()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // The X-direction edge with y above 19.9 mm and z below 0, which is the edge ending at
            // the rounded corner.
            IDesignEdge edge = tube.Content.Bodies.First().Edges.First(e => e.Shape.Geometry is Line l && l.Direction.IsParallel(Direction.DirX) && e.Shape.StartPoint.Y > 0.0199 && e.Shape.StartPoint.Z < 0);
            Select(new[] { Face(tube, 0, 1, 0) }, edge);
            // A quarter turn about X through (y 20, z −24) sends y to 20 − (z + 24) and z to −24 +
            // (y − 20). Thus y in [−20, 20] and z in [−30, 30] become y in [−34, 26] and z in
            // [−64, −24].
            Host.Execute(P + "ProfilRotateDraw");
            // about the top edge at y = 20, z = -24 (the corner is rounded): the edge stays where it was
            Assert.Equal(new double[] { 0, -34, -64, 1000, 26, -24 }, Box(tube));

            Host.NewWindow();
            tube = Rectangle();
            // No secondary is given, so the turn falls back to the body's own axis and gives the
            // same box as turning about the path.
            Select(new[] { Face(tube, 0, 1, 0) });
            Host.Execute(P + "ProfilRotateDraw");
            AssertTurned(tube, null);
        }

        [Fact]
        public void ProfilRotateDrawLeavesAFaceOfTheMainPartThatProfilRotateDrawBodySelFaceTurns()
        {
            Host.NewWindow();
            // A 100 × 60 mm slab, 1 m long, lying directly in the main part with no component
            // around it.
            DesignBody body = DesignBody.Create(Host.MainPart, "plat", Body.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, 0.1, 0.06), 1));
            Select(new[] { body.Faces.First() });

            // ProfilRotateDraw gives no messages and leaves this body unmarked.
            Assert.Empty(Host.Execute(P + "ProfilRotateDraw"));
            Assert.Null(Host.Tag(body, "rotate"));

            // The same face, given to BodySelFace, gets its body marked.
            Host.Execute(P + "ProfilRotateDrawBodySelFace");
            Assert.Equal("True", Host.Tag(body, "rotate"));
        }

        [Fact]
        public void ProfilRotateDrawBodySelFaceTurnsTheBodyOfTheFaceAboutTheSecondaryCurve()
        {
            Host.NewWindow();
            // This tube runs along y = 100 mm, spanning Y 80 to 120 and Z −30 to 30.
            IComponent tube = Insert("Rectangle", "60x40x3", 0, 100, 0, 1000, 100, 0);
            Select(new[] { Face(tube, 0, 0, 1) }, Host.MainPart.Curves.Single());

            Host.Execute(P + "ProfilRotateDrawBodySelFace");

            // After a quarter turn about the path, Y spans 70 to 130 and Z spans −20 to 20.
            Assert.Equal(new double[] { 0, 70, -20, 1000, 130, 20 }, Box(tube));
            Assert.True(tube.Placement.IsIdentity);
            Assert.Equal("True", Rotate(tube));
        }

        [Fact]
        public void ProfilRotateDrawBodySelFaceTurnsTheBodyOfTheFaceNotTheFirstBodyOfItsComponent()
        {
            Host.NewWindow();
            IComponent tube = Insert("Rectangle", "60x40x3", 0, 100, 0, 1000, 100, 0);
            // A plate is added as the part's second body, so the face's body differs from the
            // first body.
            DesignBody.Create(tube.Content.Master, "plate", Body.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, 0.1, 0.1), 0.01));
            // The plate is the last body of the part.
            IDesignBody plate = tube.Content.Bodies.Last();
            Select(new[] { plate.Faces.First() }, Host.MainPart.Curves.Single());

            Host.Execute(P + "ProfilRotateDrawBodySelFace");

            // Box reads the first body, so the tube stays at Y 80 to 120 and Z −30 to 30,
            // unturned.
            Assert.Equal(new double[] { 0, 80, -30, 1000, 120, 30 }, Box(tube));
            Assert.Null(Rotate(tube));
            // The plate's own body gets the mark.
            Assert.Equal("True", Host.Tag(plate, "rotate"));
        }

        [Fact]
        public void ProfilRotateDrawBodySelFaceWithoutSecondaryTurnsAboutTheBodyAxis()
        {
            Host.NewWindow();
            IComponent tube = Insert("Rectangle", "60x40x3", 0, 100, 0, 1000, 100, 0);
            // No secondary, so the body axis is used; the box matches the turn about the path.
            Select(new[] { Face(tube, 0, 0, 1) });

            Host.Execute(P + "ProfilRotateDrawBodySelFace");

            Assert.Equal(new double[] { 0, 70, -20, 1000, 130, 20 }, Box(tube));
            Assert.Equal("True", Rotate(tube));
        }

        [Fact]
        public void ProfilRotateDrawCompTurnsTheComponentAboutTheSecondaryCurve()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();

            // The secondary here is the path left from the insertion.
            Host.Execute(P + "ProfilRotateDrawComp"); // the insertion left the tube selected and its path secondary

            AssertTurned(tube, "True");
            // The component's placement now holds the turn.
            Assert.True(tube.Placement.HasRotation);
        }

        [Fact]
        public void ProfilRotateDrawCompWithoutSecondaryCurveLeavesTheBodyUnmarked()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // Only the component is selected, with the secondary cleared.
            Select(new[] { tube });

            Host.Execute(P + "ProfilRotateDrawComp");

            Assert.Null(Rotate(tube));
            // Nothing turns, and the body stays unmarked.
            Assert.True(tube.Placement.IsIdentity);
        }

        [Fact]
        public void RotationsAboutAnArcOrOfAnAssemblyWithoutBodiesLeaveTheProfileAsItIs()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // A quarter arc of radius 0.5 m in z = 0, serving as a non-straight axis.
            DesignCurve arc = DesignCurve.Create(Host.MainPart, CurveSegment.CreateArc(Point.Origin, Point.Create(0.5, 0, 0), Point.Create(0, 0.5, 0), Direction.DirZ));
            // The tube's first circular edge, also not straight.
            IDesignEdge arcEdge = tube.Content.Bodies.First().Edges.First(e => e.Shape.Geometry is Circle);
            Part assembly = Part.Create(Window.ActiveWindow.Document, "assemblage");
            Component.Create(assembly, tube.Content.Master);
            IComponent component = Component.Create(Host.MainPart, assembly);
            // Each triple is the command, its primary and its secondary. Every case must leave the
            // tube and the assembly exactly as they were.
            foreach (var (command, primary, secondary) in new (string, IDocObject, IDocObject)[]
            {
                ("ProfilRotateDrawBody", tube, arc), ("ProfilRotateDrawComp", tube, arc),
                ("ProfilRotateDraw", Face(tube, 0, 1, 0), arc), ("ProfilRotateDraw", Face(tube, 0, 1, 0), arcEdge),
                ("ProfilRotateDrawBodySelFace", Face(tube, 0, 1, 0), arc), ("ProfilRotateDrawBodySelFace", Face(tube, 0, 1, 0), arcEdge),
                ("ProfilRotateDrawBody", component, Host.MainPart.Curves.First()), ("ProfilRotateDrawComp", component, Host.MainPart.Curves.First()),
            })
            {
                Select(new[] { primary }, secondary);
                Assert.Empty(Host.Execute(P + command));
                // The unturned box.
                Assert.Equal(new double[] { 0, -20, -30, 1000, 20, 30 }, Box(tube));
                Assert.Null(Rotate(tube));
                Assert.True(tube.Placement.IsIdentity && component.Placement.IsIdentity);
            }
        }

        [Fact]
        public void RotationsTurnWhatTheyWorkOnWhateverElseIsSelected()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            IDesignFace face = Face(tube, 0, 1, 0);
            Select(new IDocObject[] { face, face.Edges.First() });
            // A face plus one of its edges still gives a single recorded rotation.
            Assert.Single(Scripts(() => Host.Execute(P + "ProfilRotate")));

            foreach (string command in new[] { "ProfilRotateDraw", "ProfilRotateDrawBodySelFace" })
            {
                // With a bare body selected, these two face-based commands do nothing.
                Select(new[] { tube.Content.Bodies.First() });
                Assert.Empty(Host.Execute(P + command));
                Assert.True(tube.Placement.IsIdentity);
                Assert.Null(Rotate(tube));
            }

            foreach (string command in new[] { "ProfilRotateDrawBody", "ProfilRotateDrawComp" })
            {
                Host.NewWindow();
                tube = Rectangle();
                // A tube, one of its faces and the path as secondary: the body-based commands
                // still turn the tube.
                Select(new IDocObject[] { tube, Face(tube, 0, 1, 0) }, Host.MainPart.Curves.Single());
                Host.Execute(P + command);
                AssertTurned(tube, "True");
            }
        }

        [Fact]
        public void ProfilRotateRunsTheHostRotationOfEachFacesComponent()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // Two faces of the same tube.
            Select(new[] { Face(tube, 0, 1, 0), Face(tube, 0, 0, 1) });

            var scripts = Scripts(() => Host.Execute(P + "ProfilRotate"));

            // One script is recorded for each selected face.
            Assert.Equal(2, scripts.Count);
            Assert.All(scripts, s => Assert.StartsWith("result = Move.Rotate(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection.GetAncestor[IComponent]())", s));
            Assert.All(scripts, s => Assert.Contains("DEG(90)", s));
            // The selection is cleared after the rotations.
            Assert.Empty(Window.ActiveWindow.ActiveContext.Selection);
        }

        #endregion

        #region Alignment and moves

        [Theory]
        [InlineData("ProfilAlign", "result = Move.OrientTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]).ConvertToComponents(),  Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1])")]
        [InlineData("ProfilFaceAlign", "result = Move.UpTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]), Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1])")]
        [InlineData("ProfilMove", "result = Move.UpTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]).ConvertToComponents(), Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1])")]
        public void AlignmentRunsTheHostMoveOfTheFirstFaceToTheSecond(string command, string script)
        {
            Host.NewWindow();
            // b runs up Z at x = 500, y = 300 mm, from z = −500 to 500.
            IComponent a = Rectangle(), b = Insert("Rectangle", "60x40x3", 500, 300, -500, 500, 300, 500);
            // The move goes from a's +Y face to b's −Y face.
            IDesignFace from = Face(a, 0, 1, 0), to = Face(b, 0, -1, 0);
            Select(new[] { from, to });

            var scripts = Scripts(() => Host.Execute(P + command));

            // Exactly one script is recorded, and it starts with the expected host call.
            Assert.StartsWith(script, scripts.Single());
            // The two faces stay selected in their order after the command.
            Assert.Equal(new IDocObject[] { from, to }, Window.ActiveWindow.ActiveContext.Selection);
        }

        [Theory]
        [InlineData("ProfilAlign")]
        [InlineData("ProfilFaceAlign")]
        [InlineData("ProfilMove")]
        public void MovesUpToAFaceLeaveOnlyTheTwoFacesSelectedForTheirScript(string command)
        {
            Host.NewWindow();
            IComponent a = Rectangle(), b = Insert("Rectangle", "60x40x3", 500, 300, -500, 500, 300, 500);
            IDesignFace from = Face(a, 0, 1, 0), to = Face(b, 0, -1, 0);
            // An edge is selected ahead of the two faces.
            Select(new IDocObject[] { from.Edges.First(), from, to });

            Host.Execute(P + command);

            // The edge is dropped, so only the faces stay, as the script indexes 0 and 1 expect.
            Assert.Equal(new IDocObject[] { from, to }, Window.ActiveWindow.ActiveContext.Selection);
        }

        [Fact]
        public void MoveCompFaceShiftsTheComponentByHalfItsThicknessAcrossTheFace()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // The −Y face lies at y = −20 mm.
            Select(new[] { Face(tube, 0, -1, 0) });

            Host.Execute(P + "MoveCompFace");

            AssertMoved(tube, 20, 0);
            // A shift of +20 mm, half the 40 mm thickness, moves Y from [−20, 20] to [0, 40].
            Assert.Equal(new double[] { 0, 0, -30, 1000, 40, 30 }, Box(tube));
        }

        [Fact]
        public void MoveCompFaceShiftsByTheThicknessOfTheFacesBodyOnceWithAnEdgeAlsoSelected()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            // A 10 mm plate is added to the same part.
            DesignBody.Create(tube.Content.Master, "plate", Body.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, 0.1, 0.1), 0.01));
            IDesignFace face = Face(tube, 0, -1, 0);
            Select(new IDocObject[] { face, face.Edges.First() });

            Host.Execute(P + "MoveCompFace");

            // Still 20 mm and applied once, despite the plate and the extra edge.
            AssertMoved(tube, 20, 0);
        }

        #endregion

        #region Cuts

        [Fact]
        public void ProfilCutKeepsTheLargerPartOfTheFirstFacesBodyBeyondTheSecondFace()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            double volume = tube.Content.Bodies.Single().Shape.Volume;
            // The cross tube runs up Z at x = 500 mm, and its −X face lies at x = 480.
            IComponent cross = Insert("Rectangle", "60x40x3", 500, 0, -500, 500, 0, 500);
            Select(new[] { Face(tube, 0, 1, 0), Face(cross, -1, 0, 0) });

            Host.Execute(P + "ProfilCut");

            IDesignBody cut = tube.Content.Bodies.Single();
            // The 480 to 1000 mm side is kept.
            Assert.Equal(new double[] { 480, -20, -30, 1000, 20, 30 }, Box(tube));
            // The section is uniform along X, so keeping 520 of 1000 mm gives 0.52 of the volume.
            Assert.Equal(volume * 0.52, cut.Shape.Volume, 9);
            // The cut body stays on the tube layer.
            Assert.Equal("tube", cut.Layer.Name);
        }

        [Fact]
        public void ProfilCutOfATunnelCutsEveryPrimaryFacesBodyByTheSecondaryFace()
        {
            Host.NewWindow();
            // b is drawn from x = 1000 back to 0 along y = 200 mm.
            IComponent a = Rectangle(), b = Insert("Rectangle", "60x40x3", 1000, 200, 0, 0, 200, 0);
            IComponent cross = Insert("Rectangle", "60x40x3", 500, 0, -500, 500, 0, 500);
            // Both tubes' faces are primary. The cross's +X face, at x = 520 mm, is the secondary.
            Select(new[] { Face(a, 0, 1, 0), Face(b, 0, 1, 0) }, Face(cross, 1, 0, 0));

            Host.Execute(P + "ProfilCut");

            Assert.Equal(new double[] { 0, -20, -30, 520, 20, 30 }, Box(a));
            // b is cut at the same x despite being drawn the other way.
            Assert.Equal(new double[] { 0, 180, -30, 520, 220, 30 }, Box(b));
        }

        [Fact]
        public void ProfilCutOfATunnelCutsABodyOnceForTwoOfItsFaces()
        {
            Host.NewWindow();
            IComponent a = Rectangle(), cross = Insert("Rectangle", "60x40x3", 500, 0, -500, 500, 0, 500);
            // Two faces of one tube are primary.
            Select(new[] { Face(a, 0, 1, 0), Face(a, 0, -1, 0) }, Face(cross, 1, 0, 0));

            Host.Execute(P + "ProfilCut");

            // The two faces yield one cut and one body.
            Assert.Single(a.Content.Bodies);
            Assert.Equal(new double[] { 0, -20, -30, 520, 20, 30 }, Box(a));
        }

        [Fact]
        public void ProfilCutCutsABodyLyingInTheMainPart()
        {
            Host.NewWindow();
            IComponent tube = Rectangle(), cross = Insert("Rectangle", "60x40x3", 500, 0, -500, 500, 0, 500);
            // A copy of the tube's shape is made as a body directly in the main part, then the
            // tube component is deleted.
            DesignBody body = DesignBody.Create(Host.MainPart, "tube", tube.Content.Bodies.Single().Master.Shape.Copy());
            tube.Delete();
            // The largest +Y planar face of the copied body.
            IDesignFace side = body.Faces.Where(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirY).OrderByDescending(f => f.Shape.Area).First();
            Select(new[] { side, Face(cross, -1, 0, 0) });

            Host.Execute(P + "ProfilCut");

            Box cut = Host.MainPart.Bodies.Single().Shape.GetBoundingBox(Matrix.Identity);
            // The kept part spans 0.48 to 1 m along X, the same cut as in the component case.
            Assert.Equal(0.48, cut.MinCorner.X, 6);
            Assert.Equal(1, cut.MaxCorner.X, 6);
        }

        [Fact]
        public void ProfilDecoupeRunsItsHostScript()
        {
            Host.NewWindow();
            IComponent tube = Rectangle(), cross = Insert("Rectangle", "60x40x3", 500, 0, -500, 500, 0, 500);
            Select(new[] { Face(tube, 0, 1, 0) }, Face(cross, -1, 0, 0));

            var scripts = Scripts(() => Host.Execute(P + "ProfilDecoupe"));

            // The command records a single script, which runs a script file instead of doing the
            // cut itself.
            Assert.StartsWith("RunScript ", scripts.Single());
            Assert.EndsWith("ProfilDecoupe.scscript", scripts.Single());
        }

        [Fact]
        public void SubtractTakesTheSecondFacesCylinderFromTheFirstBody()
        {
            Host.NewWindow();
            IComponent tube = Rectangle(), round = Insert("Tube", "42.4x2.6", 500, 0, -500, 500, 0, 500);
            // The largest cylindrical face of the round tube.
            IDesignFace cylinder = round.Content.Bodies.Single().Faces.Where(f => f.Shape.Geometry is Cylinder).OrderByDescending(f => f.Shape.Area).First();
            Select(new[] { Face(tube, 0, 1, 0), cylinder });

            // These two messages are the command's whole output.
            Assert.Equal(new[] { "test1", "False" }, Host.Execute(P + "Subtract"));

            Part part = tube.Content.Master;
            // The tube's part gains two bodies, Cylinder and CylinderSurface, after its solid.
            Assert.Equal(new[] { "solid", "Cylinder", "CylinderSurface" }, part.Bodies.Select(b => b.Name));
            // The Cylinder body has the round tube's volume.
            Assert.Equal(round.Content.Master.Bodies.Single().Shape.Volume, part.Bodies.ElementAt(1).Shape.Volume, 12);
            // CylinderSurface is a single cylindrical face.
            Assert.IsType<Cylinder>(part.Bodies.ElementAt(2).Shape.Faces.Single().Geometry);
            // The solid records exactly one Subtract call.
            Assert.Equal(new[] { "Subtract" }, part.Bodies.First().Shape.Calls);
        }

        [Fact]
        public void SubtractDoesNothingWithoutTwoFaces()
        {
            Host.NewWindow();
            IComponent tube = Rectangle();
            Select(new[] { Face(tube, 0, 1, 0) });
            // A single face: no messages.
            Assert.Empty(Host.Execute(P + "Subtract"));
            Select(new IDocObject[] { tube.Content.Bodies.First(), Face(tube, 0, 1, 0) });
            // A body and a face are not two faces either: still no messages.
            Assert.Empty(Host.Execute(P + "Subtract"));

            // Neither run added bodies to the part.
            Assert.Equal(new[] { "solid" }, tube.Content.Master.Bodies.Select(b => b.Name));
        }

        #endregion
    }
}
