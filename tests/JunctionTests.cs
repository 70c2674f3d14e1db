/*
 * Exercises the profile junction commands through a shared Host helper. Each test opens a new
 * window, inserts profiles along drawn lines and selects bodies or tagged end faces. It then runs
 * a command by its prefixed name and checks the strings Execute returns, the end-face planes, the
 * face tags and the volumes. Most tests build a corner with Pair, whose tubes meet at Corner. End
 * finds the joined faces and AssertEnd checks them against planes derived from the profile's
 * half-size. A selection is made before each Execute, and WithCombo restores any size combo a test
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace Weldments.Tests
{
    /// <summary>Junctions between profiles inserted by the insert commands: butt joints, mitres, T joints and the face tags they rest on.</summary>
    public class JunctionTests
    {
        /// <summary>
        /// Prefix joined to every command and combo name passed to Host and Command.GetCommand.
        /// </summary>
        const string P = "Weldments_v25r1.";
        /// <summary>
        /// The joint point of every Pair corner and the point End searches from for most corner
        /// faces.
        /// </summary>
        static readonly Point Corner = Point.Create(1, 0, 0);

        #region Helpers

        /// <summary>Draws a line, selects it and inserts a profile along it with the given validate command; returns the profile's body.</summary>
        static IDesignBody Insert(string validate, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            // Draws the line and selects it, so the validate command acts on that line.
            Host.Select(Host.Line(x1, y1, z1, x2, y2, z2));
            // The validate command must return no messages; any returned string fails the insert.
            Assert.Empty(Host.Execute(P + validate));
            // Each insert adds a component at the end of Host.Components, so the newest profile's
            // single body is taken from the last one; Single throws if that component holds zero
            // bodies or more than one.
            return Host.Components.Last().Content.Bodies.Single();
        }

        /// <summary>A 40x40x3 square tube along a line (the size combo is set back afterwards).</summary>
        static IDesignBody Square(double x1, double y1, double z1, double x2, double y2, double z2) =>
            WithCombo("InsertSquareDrawType", "40x40x3", () => Insert("InsertSquareDrawValidate", x1, y1, z1, x2, y2, z2));

        /// <summary>A round tube of the size the combo shows along a line.</summary>
        static IDesignBody Round(double x1, double y1, double z1, double x2, double y2, double z2) => Insert("InsertTubeDrawValidate", x1, y1, z1, x2, y2, z2);

        /// <summary>
        /// Runs an action with a size combo temporarily set to another value and returns the
        /// action's result.
        /// </summary>
        static T WithCombo<T>(string combo, string size, Func<T> action)
        {
            // The current text is read before the change, so the finally block can put it back.
            string old = Command.GetCommand(P + combo).Text;
            // Setting the combo before the action means the profile inserted inside it takes this
            // size.
            Host.Set(P + combo, size);
            // The old size comes back even when the action throws or an assertion fails, so later
            // tests keep the combo as they found it.
            try { return action(); }
            finally { Host.Set(P + combo, old); }
        }

        /// <summary>Two profiles meeting at the corner (1, 0, 0): the first along +X, the second from the corner to the given point.</summary>
        static (IDesignBody, IDesignBody) Pair(Func<double, double, double, double, double, double, IDesignBody> insert, double x, double y, double z) =>
            (insert(0, 0, 0, 1, 0, 0), insert(1, 0, 0, x, y, z));

        /// <summary>The tagged end face of a body nearest a point.</summary>
        static IDesignFace End(IDesignBody body, Point near) =>
            body.Faces.Where(f => f.TryGetTextAttribute("facetoconnect", out _)).OrderBy(f => (f.Shape.GetBoundingBox(Matrix.Identity).Center - near).Magnitude).First();

        /// <summary>Selects two bodies as the user clicks them, near the joint.</summary>
        static void Pick(IDesignBody body1, Point point1, IDesignBody body2, Point point2)
        {
            // The selection must exist before the points are set, because SetSelectionPoint
            // attaches a point to an object already selected.
            Host.Select(body1, body2);
            // Each point stands in for where the user clicked on that body, close to the joint, so
            // a command can tell which end of each tube is meant.
            Window.ActiveWindow.ActiveContext.SetSelectionPoint(body1, point1);
            Window.ActiveWindow.ActiveContext.SetSelectionPoint(body2, point2);
        }

        /// <summary>The end face lies in the plane through the point with the given outward normal, and carries the cut tag.</summary>
        static void AssertEnd(IDesignFace face, double x, double y, double z, double nx, double ny, double nz, string coupe)
        {
            // Throws if the end face is not planar, so every end checked here must be a flat cut.
            Plane plane = face.Shape.GetGeometry<Plane>();
            // The plane frame's Z axis is flipped for a reversed face, giving the face's outward
            // normal rather than the surface's.
            Vector normal = face.Shape.IsReversed ? -plane.Frame.DirZ.UnitVector : plane.Frame.DirZ.UnitVector;
            // The expected normal is normalised first, so callers may pass unnormalised values
            // such as (1, 1, 0); the match must lie within 1e-6.
            Assert.True((normal - Vector.Create(nx, ny, nz).Direction.UnitVector).Magnitude < 1e-6, "normal " + normal);
            // A point on the face's plane has a signed distance of zero; a tolerance of 1e-6
            // absorbs modeller rounding.
            Assert.True(Math.Abs(plane.SignedDistance(Point.Create(x, y, z))) < 1e-6, "plane at " + plane.Frame.Origin);
            // The cut tag must match exactly, including the literal string "null" that several
            // commands write.
            Assert.Equal(coupe, Host.Tag(face, "coupe"));
        }

        /// <summary>Selects the two tubes of the corner near their joint.</summary>
        static void PickCorner(IDesignBody tube1, IDesignBody tube2) => Pick(tube1, Point.Create(0.95, 0, 0), tube2, Point.Create(1, 0.05, 0));

        /// <summary>Butt joint at the corner: the first 40 mm tube runs long, the second stops on its side.</summary>
        static void AssertButt(IDesignBody tube1, IDesignBody tube2, string coupe1, string coupe2)
        {
            // The 40 mm tube's half-width is 0.02, so the first tube runs out to the far side of
            // the second: x = 1 + 0.02, facing +X.
            AssertEnd(End(tube1, Corner), 1.02, 0, 0, 1, 0, 0, coupe1);
            // The second tube stops on the first tube's side at y = 0 + 0.02, and its end faces
            // back along -Y.
            AssertEnd(End(tube2, Corner), 1, 0.02, 0, 0, -1, 0, coupe2);
        }

        /// <summary>The butt joint swapped: the second tube runs long.</summary>
        static void AssertSwapped(IDesignBody tube1, IDesignBody tube2)
        {
            // The first tube now stops at x = 1 − 0.02, on the near side of the second tube.
            AssertEnd(End(tube1, Corner), 0.98, 0, 0, 1, 0, 0, "DroiteCourt");
            // The second tube now runs through to y = −0.02, the outer side of the first tube.
            AssertEnd(End(tube2, Corner), 1, -0.02, 0, 0, -1, 0, "DroiteLong");
        }

        /// <summary>
        /// Reads the JunctionType custom property from the master of the body's component; returns
        /// null when the property is absent, which the identification tests expect for an
        /// unlabelled profile.
        /// </summary>
        static string JunctionType(IDesignBody body) =>
            body.GetAncestor<IComponent>().Content.Master.CustomProperties.TryGetValue("JunctionType", out var p) ? p.Value.ToString() : null;

        #endregion

        #region Masters and the branches they dispatch to

        /// <summary>
        /// Running the straight master twice on the same pick first butt-joints the corner and then
        /// swaps which tube runs long.
        /// </summary>
        [Fact]
        public void MasterDroitButtJointsTwoTubesThenSwapsTheLongAndTheShortOne()
        {
            Host.NewWindow();
            // Tube 1 runs along +X to (1, 0, 0) and tube 2 runs from there to (1, 1, 0); both are
            // 1 m long.
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            // The volumes before the joint are kept, to check that the joint moves material from
            // one tube to the other.
            double volume1 = tube1.Shape.Volume, volume2 = tube2.Shape.Volume;

            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterDroit"));
            AssertButt(tube1, tube2, "DroiteLong", "DroiteCourt");
            // With equal sections, tube 1 gains 0.02 m of length and tube 2 loses 0.02 m, so its
            // gain equals tube 2's loss to nine decimals.
            Assert.Equal(tube1.Shape.Volume - volume1, volume2 - tube2.Shape.Volume, 9);
            // Guards against both volumes staying unchanged, which the equality alone would
            // accept.
            Assert.True(tube1.Shape.Volume > volume1);

            // The same pick and command on an existing butt joint swap the long and short tubes.
            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterDroit"));
            AssertSwapped(tube1, tube2);
        }

        /// <summary>
        /// A mitre, then a butt joint, then a mitre again on the same corner must give the same
        /// mitre each time.
        /// </summary>
        [Fact]
        public void MasterBiseauMitresTheCornerMasterDroitStraightensItAndMasterBiseauMitresItAgain()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            double volume1 = tube1.Shape.Volume;
            // Checks the mitre state: every end lies in the plane x + y = 1 that bisects the
            // corner.
            Action mitred = () =>
            {
                // The outer corner of tube 1's end is at (1 + 0.02, −0.02), and 1.02 − 0.02 = 1,
                // so it lies on the bisecting plane.
                AssertEnd(End(tube1, Corner), 1.02, -0.02, 0, 1, 1, 0, "Biseau");
                // The inner corner at (0.98, 0.02) also sums to 1; two points on the same face pin
                // the plane from both sides.
                AssertEnd(End(tube1, Corner), 0.98, 0.02, 0, 1, 1, 0, "Biseau");
                // Tube 2's end lies in the same plane but faces the opposite way, towards tube 1.
                AssertEnd(End(tube2, Corner), 1.02, -0.02, 0, -1, -1, 0, "Biseau");
                // The triangle added on the outside equals the triangle cut from the inside, so a
                // mitred tube keeps the volume of its 1 m axis.
                Assert.Equal(volume1, tube1.Shape.Volume, 9);
            };

            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterBiseau"));
            mitred();

            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterDroit"));
            AssertButt(tube1, tube2, "DroiteLong", "DroiteCourt");

            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterBiseau"));
            mitred();
        }

        /// <summary>
        /// Beams and tees must be straightened by the straight master in the plane where their own
        /// mitre was cut.
        /// </summary>
        [Fact]
        public void MasterDroitStraightensAMitreOfBeamsAndTeesByTheirOwnVariant()
        {
            Host.NewWindow();
            // HEA 100 (96 high): the U variant, mitre in the web plane
            var (hea1, hea2) = Pair((a, b, c, d, e, f) => Insert("InsertHEADrawValidate", a, b, c, d, e, f), 1, 1, 0);
            // The pick points lie 0.1 m from the joint, farther out than the tubes' 0.05, which
            // keeps them on the beams.
            Pick(hea1, Point.Create(0.9, 0, 0), hea2, Point.Create(1, 0.1, 0));
            Assert.Empty(Host.Execute(P + "JunctionMasterBiseau"));
            // With a profile height of 96 mm, the half-height is 0.048, and 1.048 − 0.048 = 1 puts
            // the end on the bisecting plane.
            AssertEnd(End(hea1, Corner), 1.048, -0.048, 0, 1, 1, 0, "Biseau");
            Pick(hea1, Point.Create(0.9, 0, 0), hea2, Point.Create(1, 0.1, 0));
            Assert.Empty(Host.Execute(P + "JunctionMasterDroit"));
            // After straightening, the first beam runs to 1 + 0.048 and the second stops at y =
            // 0.048.
            AssertEnd(End(hea1, Corner), 1.048, 0, 0, 1, 0, 0, "DroiteLong");
            AssertEnd(End(hea2, Corner), 1, 0.048, 0, 0, -1, 0, "DroiteCourt");

            // T 30: the T variant, mitre in the flange plane (a corner from +Y to +Z)
            Point corner = Point.Create(0, 1, 2);
            // The tee corner turns from +Y to +Z at (0, 1, 2), so its mitre lies in the plane y +
            // z = 3.
            IDesignBody tee1 = Insert("InserTDrawValidate", 0, 0, 2, 0, 1, 2), tee2 = Insert("InserTDrawValidate", 0, 1, 2, 0, 1, 3);
            // The insert command tags the tee's end face with profile "T", the variant the masters
            // choose by.
            Assert.Equal("T", Host.Tag(End(tee1, corner), "profil"));
            Pick(tee1, Point.Create(0, 0.95, 2), tee2, Point.Create(0, 1, 2.05));
            Assert.Empty(Host.Execute(P + "JunctionMasterBiseau"));
            // For a half-size of 0.015, the point (1.015, 1.985) gives 1.015 + 1.985 = 3, which
            // lies on the plane y + z = 3.
            AssertEnd(End(tee1, corner), 0, 1.015, 1.985, 0, 1, 1, "Biseau");
            Pick(tee1, Point.Create(0, 0.95, 2), tee2, Point.Create(0, 1, 2.05));
            Assert.Empty(Host.Execute(P + "JunctionMasterDroit"));
            // After straightening, tee 1 runs to y = 1.015 and tee 2 stops at z = 2.015, facing
            // −Z.
            AssertEnd(End(tee1, corner), 0, 1.015, 2, 0, 1, 0, "DroiteLong");
            AssertEnd(End(tee2, corner), 0, 1, 2.015, 0, 0, -1, "DroiteCourt");
        }

        [Fact]
        public void MasterDroitButtJointsAndSwapsRoundTubes()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Round, 1, 1, 0);
            // Round tubes carry profile "round" on their ends from the moment they are inserted.
            Assert.Equal("round", Host.Tag(End(tube1, Corner), "profil"));
            // These assertions take 0.0213 as the round tube's outer diameter, so r is about
            // 0.01065.
            double r = 0.0213 / 2;

            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterDroit"));
            // The round butt joint follows the square layout, with the radius in place of the
            // half-width.
            AssertEnd(End(tube1, Corner), 1 + r, 0, 0, 1, 0, 0, "DroiteLong");
            AssertEnd(End(tube2, Corner), 1, r, 0, 0, -1, 0, "DroiteCourt");

            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterDroit"));
            // The second run swaps the joint: tube 1 stops at 1 − r and tube 2 runs through to −r.
            AssertEnd(End(tube1, Corner), 1 - r, 0, 0, 1, 0, 0, "DroiteCourt");
            AssertEnd(End(tube2, Corner), 1, -r, 0, 0, -1, 0, "DroiteLong");
        }

        [Fact]
        public void MasterBiseauMitresRoundTubesAtTheCorner()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Round, 1, 1, 0);
            double r = 0.0213 / 2, volume = tube1.Shape.Volume;
            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterBiseau"));
            // each tube, cut on the bisecting plane, now reaches the outer corner and keeps the volume of its axis
            var bodies = Host.Components.Select(c => c.Content.Bodies.Single().Shape).ToList();
            // The mitred tube 1 reaches the outer side of tube 2 at x = 1 + r.
            Assert.Equal(1 + r, bodies[0].GetBoundingBox(Matrix.Identity).MaxCorner.X, 6);
            Assert.Equal(-r, bodies[1].GetBoundingBox(Matrix.Identity).MinCorner.Y, 6);
            // Both tubes are 1 m long and share one section, so each keeps tube 1's original
            // volume.
            Assert.All(bodies, b => Assert.Equal(volume, b.Volume, 9));
        }

        [Fact]
        public void BiseauToDroitHAndIStraightenAMitreInTheFlangePlane()
        {
            Host.NewWindow();
            foreach (var (x, validate, command, half, messages) in new[] { (0, "InsertHEADrawValidate", "JunctionBiseauToDroitTaperFacesH", 0.05, new string[0]), (1, "InsertIPEDrawValidate", "JunctionBiseauToDroitTaperFacesI", 0.023, new[] { 0.046.ToString() }) })
            {
                // a corner from +Y to +Z: the beams bend about their weak axis
                Point corner = Point.Create(x, 1, 0);
                // Each beam pair turns from +Y to +Z inside the plane x = const, so the mitre is
                // cut across the flanges.
                IDesignBody beam1 = Insert(validate, x, 0, 0, x, 1, 0), beam2 = Insert(validate, x, 1, 0, x, 1, 1);
                Host.Select(End(beam1, corner), End(beam2, corner));
                // The end faces are mitred first, giving the state the straightening command
                // starts from.
                Assert.Empty(Host.Execute(P + "JunctionBiseauTaperFaces"));
                // The plane y + z = 1 passes through (1 + half, −half), for example (1.05, −0.05)
                // for the first beam.
                AssertEnd(End(beam1, corner), x, 1 + half, -half, 0, 1, 1, "Biseau");

                Host.Select(End(beam1, corner), End(beam2, corner));
                // The straightening command is given the two mitred end faces, not bodies.
                Assert.Equal(messages, Host.Execute(P + command));
                // After straightening, beam 1 runs to y = 1 + half and beam 2 stops at z = half.
                AssertEnd(End(beam1, corner), x, 1 + half, 0, 0, 1, 0, "DroiteLong");
                AssertEnd(End(beam2, corner), x, 1, half, 0, 0, -1, "DroiteCourt");
            }
        }

        /// <summary>
        /// The switch commands reject ends that have no junction and ends that are mitred, and say
        /// why.
        /// </summary>
        [Fact]
        public void SwitchCommandsRefuseFacesWithoutJunctionOrWithAMitre()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            // Straight end faces fresh from insertion carry no junction yet, so both switch
            // commands refuse them.
            foreach (string command in new[] { "JunctionTubeDroitToDroit", "JunctionTubeDroitInverse" })
            {
                Host.Select(End(tube1, Corner), End(tube2, Corner));
                Assert.Equal(new[] { "Please apply a junction before switch" }, Host.Execute(P + command));
            }
            PickCorner(tube1, tube2);
            Host.Execute(P + "JunctionMasterBiseau");
            foreach (string command in new[] { "JunctionTubeDroitToDroit", "JunctionTubeDroitInverse" })
            {
                Host.Select(End(tube1, Corner), End(tube2, Corner));
                Assert.Equal(new[] { "Not for angle cut" }, Host.Execute(P + command));
            }
            AssertEnd(End(tube1, Corner), 1.02, -0.02, 0, 1, 1, 0, "Biseau");

            // a mitre to make a mitre of: the other tube has no face parallel to the end
            Host.Select(End(tube1, Corner), End(tube2, Corner));
            // Returns no messages and leaves the mitre in the same plane.
            Assert.Empty(Host.Execute(P + "JunctionTubeDroitToBiseau"));
            AssertEnd(End(tube1, Corner), 1.02, -0.02, 0, 1, 1, 0, "Biseau");
            // two bodies, not two faces
            foreach (string command in new[] { "JunctionTubeDroitToDroit", "JunctionTubeDroitToBiseau" })
            {
                // Whole bodies are selected here instead of end faces.
                Host.Select(tube1, tube2);
                Assert.Equal(new[] { "Vérifier la sélection" }, Host.Execute(P + command));
            }
            // end faces of tubes lying in the main part, with no junction
            var loose = new[] { tube1, tube2 }.Select(t => DesignBody.Create(Host.MainPart, "tube", t.Master.Shape.Copy())).ToArray();
            Host.Select(loose[0].Faces.First(), loose[1].Faces.First());
            // Only checks that the command on these copies returns no messages.
            Assert.Empty(Host.Execute(P + "JunctionTubeDroitToDroit"));
        }

        #endregion

        #region Other junctions

        [Fact]
        public void JunctionTubeDroitInverseSwapsAButtJoint()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            // The butt joint is made first, because the inverse command swaps an existing joint.
            PickCorner(tube1, tube2);
            Host.Execute(P + "JunctionMasterDroit");

            Host.Select(End(tube1, Corner), End(tube2, Corner));
            // The inverse command works from the two end faces and gives the same swap as running
            // the straight master twice.
            Assert.Empty(Host.Execute(P + "JunctionTubeDroitInverse"));
            AssertSwapped(tube1, tube2);
        }

        [Fact]
        public void JunctionTubeDroitTStopsTheTubeOnTheSideOfTheOther()
        {
            Host.NewWindow();
            // Tube 2 runs along x = 1 from y = −1 to y = 1, so tube 1's end meets the middle of
            // its side.
            IDesignBody tube1 = Square(0, 0, 0, 1, 0, 0), tube2 = Square(1, -1, 0, 1, 1, 0);
            double volume2 = tube2.Shape.Volume;
            // Tube 2 is picked 0.9 m from tube 1, well away from the joint.
            Pick(tube1, Point.Create(0.95, 0, 0), tube2, Point.Create(1, 0.9, 0));
            Assert.Empty(Host.Execute(P + "JunctionTubeDroitT"));
            // Tube 1 is cut back to the near side of tube 2, at x = 1 − 0.02, and tagged "T".
            AssertEnd(End(tube1, Corner), 0.98, 0, 0, 1, 0, 0, "T");
            // The through tube is left untouched, to twelve decimals.
            Assert.Equal(volume2, tube2.Shape.Volume, 12);
            // The far end of the through tube keeps its insertion tag, the literal string "null".
            Assert.Equal("null", Host.Tag(End(tube2, Point.Create(1, 1, 0)), "coupe"));
        }

        [Fact]
        public void JunctionTubeDroitTAsksToCheckTheSelectionWithNoSideToStopOn()
        {
            Host.NewWindow();
            // the second tube meets the first's end at 60°: none of its faces is parallel to that end
            IDesignBody tube1 = Square(0, 0, 0, 1, 0, 0), tube2 = Square(1.1, -0.5, 0, 1.1 + Math.Cos(Math.PI / 3), -0.5 + Math.Sin(Math.PI / 3), 0);
            Pick(tube1, Point.Create(0.95, 0, 0), tube2, Point.Create(1.1, -0.5, 0));
            Assert.Equal(new[] { "Vérifier la sélection" }, Host.Execute(P + "JunctionTubeDroitT"));
            // After the refusal, tube 1 keeps its original end at x = 1 with the "null" tag.
            AssertEnd(End(tube1, Corner), 1, 0, 0, 1, 0, 0, "null");
            // a body without tagged end faces
            var block = DesignBody.Create(Host.MainPart, "bloc", Body.ExtrudeProfile(new RectangleProfile(Plane.PlaneXY, 0.1, 0.1), 0.1));
            Pick(tube1, Point.Create(0.95, 0, 0), block, Point.Origin);
            Assert.Equal(new[] { "Vérifier la sélection" }, Host.Execute(P + "JunctionTubeDroitT"));
        }

        [Fact]
        public void JunctionTubeDroitConnectExtendJoinsTwoTubesDrawnApartOnce()
        {
            Host.NewWindow();
            // Tube 1 stops 0.1 m short of x = 1 and tube 2 starts 0.1 m above y = 0, so the tubes
            // do not meet.
            IDesignBody tube1 = Square(0, 0, 0, 0.9, 0, 0), tube2 = Square(1, 0.1, 0, 1, 1, 0);
            Pick(tube1, Point.Create(0.85, 0, 0), tube2, Point.Create(1, 0.15, 0));
            Assert.Empty(Host.Execute(P + "JunctionTubeDroitConnectExtend"));
            // The tubes are extended across the gap into the same butt joint the straight master
            // makes.
            AssertButt(tube1, tube2, "DroiteLong", "DroiteCourt");

            Pick(tube1, Point.Create(0.85, 0, 0), tube2, Point.Create(1, 0.15, 0));
            // A second run is refused, and the joint stays as it was.
            Assert.Equal(new[] { "Junction already applied" }, Host.Execute(P + "JunctionTubeDroitConnectExtend"));
            AssertButt(tube1, tube2, "DroiteLong", "DroiteCourt");
        }

        [Fact]
        public void JunctionTubeDroitConnectExtendLeavesTubesSelectedInTheTree()
        {
            Host.NewWindow();
            IDesignBody tube1 = Square(0, 0, 0, 0.9, 0, 0), tube2 = Square(1, 0.1, 0, 1, 1, 0);
            double volume1 = tube1.Shape.Volume;
            // With no point set, the command cannot tell which ends to join and leaves the tubes
            // unchanged.
            Host.Select(tube1, tube2);   // picked in the structure tree: no point
            Assert.Empty(Host.Execute(P + "JunctionTubeDroitConnectExtend"));
            Assert.Equal(volume1, tube1.Shape.Volume, 12);
            // The end keeps its insertion tag, so no junction was recorded.
            Assert.Equal("null", Host.Tag(End(tube1, Corner), "coupe"));
        }

        [Fact]
        public void ManualConnectEndFacesButtJointsSquareTubesAndHandsRoundTubesOn()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            Host.Select(End(tube1, Corner), End(tube2, Corner));
            // The manual command acts on the two selected end faces instead of picked bodies.
            Assert.Empty(Host.Execute(P + "ManualConnectEndFacesDroit"));
            // The square tubes get the butt geometry, while their cut tags stay "null".
            AssertButt(tube1, tube2, "null", "null");

            Point corner = Point.Create(1, 0, 1);
            // The round tubes are drawn at z = 1, so their corner is apart from the square one.
            IDesignBody round1 = Insert("InsertTubeDrawValidate", 0, 0, 1, 1, 0, 1), round2 = Insert("InsertTubeDrawValidate", 1, 0, 1, 1, 1, 1);
            Host.Select(End(round1, corner), End(round2, corner));
            Assert.Empty(Host.Execute(P + "ManualConnectEndFacesDroit"));
            double r = 0.0213 / 2;
            // For round tubes, the joint is tagged long and short, unlike the square case.
            AssertEnd(End(round1, corner), 1 + r, 0, 1, 1, 0, 0, "DroiteLong");
            AssertEnd(End(round2, corner), 1, r, 1, 0, -1, 0, "DroiteCourt");
            Assert.Equal("round", Host.Tag(End(round2, corner), "profil"));
        }

        [Fact]
        public void BiseauTaperFacesAngleMitresAnObtuseCorner()
        {
            Host.NewWindow();
            // Tube 2 points along (0.5, √0.75), 60° from +X, so the tubes meet at an obtuse 120°.
            var (tube1, tube2) = Pair(Square, 1.5, Math.Sqrt(0.75), 0);
            Host.Select(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionBiseauTaperFacesAngle"));   // bodies, not faces: nothing to do
            Host.Select(End(tube1, Corner), End(tube2, Corner));
            // Only end faces give the angle mitre something to cut.
            Assert.Empty(Host.Execute(P + "JunctionBiseauTaperFacesAngle"));
            // c is cos 30°, about 0.866, so the mitre normal (c, 0.5) is the sum of the two axis
            // directions, normalised.
            double c = Math.Sqrt(0.75);
            // The plane passes through the corner: c·0.00866 ≈ 0.0075 equals 0.5·0.015, so the
            // offset from (1, 0, 0) has zero distance.
            AssertEnd(End(tube1, Corner), 1.00866, -0.015, 0, c, 0.5, 0, "Biseau");
            AssertEnd(End(tube2, Corner), 1.00866, -0.015, 0, -c, -0.5, 0, "Biseau");
        }

        [Fact]
        public void BiseauTaperFacesAngleUAndUmovedTiltEachEndByHalfTheAngleAndBringThemTogether()
        {
            // Both commands run on a fresh window, so one's result cannot leak into the other's.
            foreach (string command in new[] { "JunctionBiseauTaperFacesAngleU", "JunctionBiseauTaperFacesAngleUmoved" })
            {
                Host.NewWindow();
                var (tube1, tube2) = Pair(Square, 1, 1, 0);
                Host.Select(End(tube1, Corner), End(tube2, Corner));
                Assert.Empty(Host.Execute(P + command));
                IDesignFace end1 = End(tube1, Corner), end2 = End(tube2, Corner);
                // On a 90° corner each end tilts by half the turn, so the frame's Z axis lies 45°
                // from the tube axis.
                Assert.Equal(45, Math.Acos(end1.Shape.GetGeometry<Plane>().Frame.DirZ.X) * 180 / Math.PI, 6);
                Assert.Equal(45, Math.Acos(-end2.Shape.GetGeometry<Plane>().Frame.DirZ.Y) * 180 / Math.PI, 6);
                // After the tilt, the two ends touch, to within 1e-6.
                Assert.True(end1.Shape.GetClosestSeparation(end2.Shape).Distance < 1e-6);
            }
        }

        [Fact]
        public void AnglePlanMilieuBuildsItsConstructionAndAngleTestHandsTheCutToTheScript()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1.5, Math.Sqrt(0.75), 0);
            Host.Select(End(tube1, Corner), End(tube2, Corner));
            // Only the construction and the tag are checked here, not the cut geometry.
            Assert.Empty(Host.Execute(P + "JunctionBiseauTaperFacesAnglePlanMilieu"));
            // The command adds these datum lines to the main part, in this order.
            Assert.Equal(new[] { "monaxe", "cross", "vector", "vector1" }, Host.MainPart.DatumLines.Select(l => l.Name));
            Assert.Equal(2, Host.MainPart.DatumPlanes.Count(p => p.Name == "plan median"));
            // The profile lines drawn by the inserts lie in the XY plane, so only construction
            // lines parallel to Z are counted.
            Assert.Equal(2, Host.MainPart.Curves.Count(c => c.Shape.Geometry is Line l && l.Direction.IsParallel(Direction.DirZ)));
            Assert.Equal("Biseau", Host.Tag(End(tube2, Corner), "coupe"));

            IDesignBody tube3 = Square(0, 0, 1, 1, 0, 1), tube4 = Square(1, 0, 1, 1, 1, 1);
            Point corner = Point.Create(1, 0, 1);
            double volume = tube3.Shape.Volume;
            // The count of recorded script commands before the run, so only the new ones are read.
            int before = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.Commands.Count;
            Host.Select(End(tube3, corner), End(tube4, corner));
            Assert.Empty(Host.Execute(P + "JunctionBiseauTaperFacesAngle_test"));
            // Characters 9 to 20 of each new script command are compared, which is enough to tell
            // the three operations apart.
            var sent = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.Commands.Skip(before).Select(s => s.Substring(9, 12));
            Assert.Equal(new[] { "OffsetFaces.", "DatumPlaneCr", "Move.OrientT" }, sent);
            Assert.Equal("Biseau", Host.Tag(End(tube3, corner), "coupe"));
            Assert.True(tube3.Shape.Volume > volume);   // the script's offset carries the end out; the turn is only recorded
        }

        #endregion

        #region Tags and their display

        [Fact]
        public void AddJunctionTypeTagsTheEndFacesWithTheIdentifiedProfileAndMasterBiseauSaysAlreadyDone()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            IDesignFace end1 = End(tube1, Corner), end2 = End(tube2, Corner);
            foreach (var (command, coupe1, coupe2) in new[] { ("AddJunctionTypeDroit", "DroiteLong", "DroiteCourt"), ("AddJunctionTypeNull", "null", "null"), ("AddJunctionTypeBiseau", "Biseau", "Biseau") })
            {
                // Clearing the profile tag before each command shows that the command writes it
                // again from the identified section.
                end1.SetTextAttribute("profil", "");
                Host.Select(end1, end2);
                Assert.Empty(Host.Execute(P + command));
                // Reads facetoconnect, profil and coupe for both faces in that order, and checks
                // them against the command's expected cut tags.
                Assert.Equal(new[] { "oui", "square", coupe1, "oui", "square", coupe2 }, new[] { end1, end2 }.SelectMany(f => new[] { Host.Tag(f, "facetoconnect"), Host.Tag(f, "profil"), Host.Tag(f, "coupe") }));
            }
            // Tagging also sets the component's JunctionType property, which JunctionType reads
            // from the master.
            Assert.Equal("square", JunctionType(tube2));

            // the tags say mitre while the faces are square: the mitre master stops
            PickCorner(tube1, tube2);
            // The faces are still square, but their tags say "Biseau", so the master stops after
            // returning this message.
            Assert.Equal(new[] { "Already done" }, Host.Execute(P + "JunctionMasterBiseau"));
            // The end still lies at x = 1 facing +X, so nothing was cut.
            AssertEnd(end1, 1, 0, 0, 1, 0, 0, "Biseau");

            // round tubes take the label the masters read: the mitre master then mitres them
            Host.NewWindow();
            (tube1, tube2) = WithCombo("InsertTubeProfilType", "26.9x2.3", () => Pair(Round, 1, 1, 0));
            End(tube1, Corner).SetTextAttribute("profil", "");
            Host.Select(End(tube1, Corner), End(tube2, Corner));
            Assert.Empty(Host.Execute(P + "AddJunctionTypeNull"));
            // The null-cut command puts the cleared round profile tag back.
            Assert.Equal("round", Host.Tag(End(tube1, Corner), "profil"));
            PickCorner(tube1, tube2);
            Assert.Empty(Host.Execute(P + "JunctionMasterBiseau"));
            // The outer diameter is 0.0269, so the mitred first tube reaches 1 + 0.01345 in X.
            Assert.Equal(1 + 0.0269 / 2, Host.Components.First().Content.Bodies.Single().Shape.GetBoundingBox(Matrix.Identity).MaxCorner.X, 6);
        }

        [Fact]
        public void IdentifyProfilJunctionLabelsEachBodyFromItsMeasuredSection()
        {
            Host.NewWindow();
            IDesignBody hea = Insert("InsertHEADrawValidate", 0, 0, 0, 1, 0, 0), tee = Insert("InserTDrawValidate", 0, 1, 0, 1, 1, 0);
            IDesignBody round = WithCombo("InsertTubeProfilType", "26.9x2.3", () => Insert("InsertTubeDrawValidate", 0, 2, 0, 1, 2, 0));
            IDesignBody rectangle = Insert("InsertRectangleDrawValidate", 0, 3, 0, 1, 3, 0);
            // Each run gets end faces from two bodies and labels both.
            Host.Select(End(hea, Point.Origin), End(tee, Point.Origin));
            Assert.Empty(Host.Execute(P + "IdentifyProfilJunction"));
            Host.Select(End(round, Point.Origin), End(rectangle, Point.Origin));
            Assert.Empty(Host.Execute(P + "IdentifyProfilJunction"));
            // a 50x20x2 rectangular tube, which no size combo lists, built in a part of its own
            Part part50 = Part.Create(Window.ActiveWindow.Document, "50x20x2");
            Component.Create(Host.MainPart, part50);
            // The profile is a 0.05 × 0.02 outer rectangle and a 0.046 × 0.016 inner one, giving 2
            // mm walls, extruded 1 m.
            DesignBody.Create(part50, "solid", Body.ExtrudeProfile(new Profile(Plane.PlaneXY,
                new RectangleProfile(Plane.PlaneXY, 0.05, 0.02).Boundary.Concat(new RectangleProfile(Plane.PlaneXY, 0.046, 0.016).Boundary)), 1));
            IDesignBody rectangle50 = Host.Components.Last().Content.Bodies.Single();
            // The built tube is paired with an already labelled body, so the command has two
            // selected faces.
            Host.Select(rectangle50.Faces.First(), End(hea, Point.Origin));
            Assert.Empty(Host.Execute(P + "IdentifyProfilJunction"));
            // a 40x20x2 rectangular tube is not in the catalogue: no label
            Assert.Equal(new[] { "HEA", "T", "round", null, "rectangle" }, new[] { hea, tee, round, rectangle, rectangle50 }.Select(JunctionType));
            // The command clears the selection once it is done.
            Assert.Empty(Window.ActiveWindow.ActiveContext.Selection);
        }

        [Fact]
        public void IdentifyProfilJunctionLabelsASquareTube250x250x10()
        {
            // a 250x250x10 square tube with rounded corners, which no size combo lists, built in a part of its own
            Host.NewWindow();
            var outer = new List<ITrimmedCurve>();
            // Each quarter turn adds one corner arc and one straight side, so four turns close the
            // outer boundary.
            for (int q = 0; q < 4; q++)
            {
                Matrix turn = Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirZ), q * Math.PI / 2);
                // The arc is centred at (0.105, 0.105) with radius 0.02, so it runs from the side
                // x = 0.125 round to the side y = 0.125.
                outer.Add(CurveSegment.CreateArc(turn * Point.Create(0.105, 0.105, 0), turn * Point.Create(0.125, 0.105, 0), turn * Point.Create(0.105, 0.125, 0), Direction.DirZ));
                // The straight side runs along y = 0.125 from x = 0.105 to x = −0.105, joining
                // this corner arc to the next one.
                outer.Add(CurveSegment.Create(turn * Point.Create(0.105, 0.125, 0), turn * Point.Create(-0.105, 0.125, 0)));
            }
            Part part = Part.Create(Window.ActiveWindow.Document, "250x250x10");
            Component.Create(Host.MainPart, part);
            // Offsetting each outer curve by 0.01 in the XY plane gives the other boundary of the
            // 10 mm wall.
            DesignBody.Create(part, "solid", Body.ExtrudeProfile(new Profile(Plane.PlaneXY, outer.Concat(outer.SelectMany(c => c.Offset(Plane.PlaneXY, -0.01)))), 1));
            // This window holds only this component.
            IDesignBody square = Host.Components.Single().Content.Bodies.Single();
            // The first and last faces of the body are selected, giving the command two faces of
            // the same profile.
            Host.Select(square.Faces.First(), square.Faces.Last());
            Assert.Empty(Host.Execute(P + "IdentifyProfilJunction"));
            Assert.Equal("square", JunctionType(square));
        }

        [Fact]
        public void JunctionAttributesShowHideAndDeleteWorkOnTheCutTags()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            // Each tube has its two end faces tagged at insertion, so four faces carry a cut tag.
            var tagged = new[] { tube1, tube2 }.SelectMany(b => b.Faces).Where(f => Host.Tag(f, "coupe") != null).ToList();
            Assert.Equal(4, tagged.Count);

            Host.Execute(P + "JunctionAttributesShow");
            Assert.All(tagged, f => Assert.Equal(Color.Red, f.GetColor(null)));
            Assert.All(tube1.Faces.Except(tagged), f => Assert.Null(f.GetColor(null)));
            // A second Show clears the colour, so the command toggles.
            Host.Execute(P + "JunctionAttributesShow");
            Assert.All(tagged, f => Assert.Null(f.GetColor(null)));
            Host.Execute(P + "JunctionAttributesShow");   // and red again
            Assert.All(tagged, f => Assert.Equal(Color.Red, f.GetColor(null)));

            // Hide clears the colour, whichever state Show left.
            Host.Execute(P + "JunctionAttributesHide");
            Assert.All(tagged, f => Assert.Null(f.GetColor(null)));

            // nothing or a body selected: no tag is deleted
            foreach (var selection in new[] { new IDocObject[0], new IDocObject[] { tube1 } })
            {
                // An empty selection and a body-only selection both leave every cut tag in place.
                Host.Select(selection);
                Assert.Empty(Host.Execute(P + "JunctionAttributesDelete"));
            }
            Assert.All(tagged, f => Assert.NotNull(Host.Tag(f, "coupe")));
            Host.Select(End(tube1, Corner), End(tube2, Corner));
            Host.Execute(P + "JunctionAttributesDelete");
            Assert.Null(Host.Tag(End(tube1, Corner), "coupe"));
            Assert.Equal("null", Host.Tag(End(tube2, Corner), "coupe"));
        }

        [Fact]
        public void AddJunctionRefFaceTagsTheSelectedFacesOnly()
        {
            Host.NewWindow();
            var (tube1, tube2) = Pair(Square, 1, 1, 0);
            Host.Select(End(tube1, Corner), tube2);
            // A face and a body are selected together; only the face is tagged.
            Host.Execute(P + "AddJunctionRefFace");
            Assert.Equal("oui", Host.Tag(End(tube1, Corner), "ref"));
            // Only the selected end of tube 1 is tagged; its other faces are not.
            Assert.Single(tube1.Faces, f => Host.Tag(f, "ref") != null);
            Assert.DoesNotContain(tube2.Faces, f => Host.Tag(f, "ref") != null);
        }

        #endregion
    }
}
