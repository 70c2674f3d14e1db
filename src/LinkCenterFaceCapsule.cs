/*
 * Finds components whose bodies match another component's body and replaces each such duplicate
 * with a new occurrence of the first component's template, placed where the duplicate's body was.
 * OnUpdate enables the command only when a LexActivator license or trial check returns LA_OK, and
 * OnExecute runs the whole search in test. Two bodies match when their rounded volumes are equal
 * and their rounded distances from the principal-axes origin to the planar face centres are equal.
 * They must also fuse into a manifold body once each is aligned to a frame built from its own
 * largest face, with 90-degree rotations tried if the first fuse fails. A "done" custom property
 * on each component master is the state shared across the nested loops and marks bodies already
 * handled. Component placements are temporarily reset to identity while comparing, and duplicates
 * are deleted only after both loops finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Window = SpaceClaim.Api.V22.Window;
using Application = SpaceClaim.Api.V22.Application;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    #region CommandDefinitions

    /// <summary>
    /// Command capsule for the "link" command; the actual work is done in the static members below
    /// against the active window's document.
    /// </summary>
    internal class LinkCenterFaceCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.LinkCenterFace";

        /// <summary>
        /// Passes the command name, the text "link" and two resources to the base CommandCapsule
        /// constructor.
        /// </summary>
        public LinkCenterFaceCapsule()
            : base(
                CommandName,
                "link",
                Resources.Identify,
                Resources.Qty5Hint)
        {
        }

        /// <summary>
        /// Re-checks the license whenever the command state is updated and leaves the command
        /// enabled only when a check succeeds.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Starts disabled so that a failed check, or an exception swallowed below, leaves the
            // command unavailable.
            command.IsEnabled = false;
            try
            {
                // LexActivator needs the product data and product id set before the genuineness
                // calls that follow.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // Check whether the license is genuine and still valid.
                int result = LexActivator.IsLicenseGenuine();
                // Trial status is checked too, so a genuine trial alone is enough to enable the
                // command.
                int result2 = LexActivator.IsTrialGenuine();

                // Either call returning LA_OK enables the command; any other return code keeps it
                // disabled.
                if ((result == (int)LexActivatorErrorCodes.LA_OK) || result2 == (int)LexActivatorErrorCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException ex)
            {
            }
        }

        /// <summary>
        /// Runs the whole search-and-replace pass on each click; the execution context and button
        /// rectangle are not used.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            test();
        }
        #endregion

        /// <summary>
        /// Works in three phases: it clears the "done" and "break" markers on every component
        /// master, compares each unmarked body with every other unmarked body, and finally deletes
        /// the components that were replaced. Each candidate pair passes three tests in order:
        /// volume, planar-face distance signature, and a fuse of the two bodies after aligning each
        /// to its own principal frame.
        /// </summary>
        private static void test()
        {

            Document doc = Window.ActiveWindow.Document;
            Part mainPart = doc.MainPart;
            // Adds "link" = "true" to the document if it is not there and removes any "break"
            // property, so after the command the document carries the link marker and not the
            // break marker.
            if (!doc.CustomProperties.ContainsKey("link"))
            {
                CustomProperty.Create(doc, "link", "true");
            }
            if (doc.CustomProperties.ContainsKey("break"))
            {
                doc.CustomProperties["break"].Delete();
            }
            Window window = Window.ActiveWindow;
            DocObject root = window.Scene.Root;
            // Every component under the main part, at any depth, is collected here only so that
            // its master's markers can be reset.
            System.Collections.Generic.ICollection<IComponent> components = mainPart.GetDescendants<IComponent>();
            // Number of decimal places used for every rounding below. Int32.Parse throws if the
            // setting is not an integer, and Math.Round throws for values outside 0 to 15. Example
            // with 6 places: volumes 0.00123449 and 0.00123461 round to 0.001234 and 0.001235, so
            // they do not match.
            int val = Int32.Parse(Settings.Default.txtBoxVolume);

            // These bodies, origins, directions, frames and matrices are declared outside both
            // loops. A value set for one pair therefore stays in place for the next pair wherever
            // the code does not overwrite it, for instance the directions when a body's largest
            // face is not planar.
            Body A = null;
            Body B = null;
            Point origin_A = Point.Origin;
            Point origin_B = Point.Origin;
            Direction direction1_A = Direction.DirX;
            Direction direction2_A = Direction.DirY;
            Direction direction1_B = Direction.DirX;
            Direction direction2_B = Direction.DirY;
            Frame Fr_A = Frame.World;
            Frame Fr_B = Frame.World;
            Matrix M_A = Matrix.Identity;
            Matrix M_B = Matrix.Identity;

            // Component occurrences of duplicate bodies; they are deleted only after all
            // comparisons finish.
            List<Component> CopyList = new List<Component>();
            // Result of the latest fuse test; true means the aligned bodies fused into a manifold
            // body.
            bool GoOn=false;

            if (components.Count != 0)
            {
                // Removes "done" and "break" left on masters by an earlier run, so every component
                // master takes part in this pass again.
                foreach (IComponent item in components)
                {
                    string name = item.Content.Master.Name;
                    if (item.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        item.Content.Master.CustomProperties["done"].Delete();
                    }
                    if (item.Content.Master.CustomProperties.ContainsKey("break"))
                    {
                        item.Content.Master.CustomProperties["break"].Delete();
                    }

                }
            }

            // All design bodies under the main part; both loops below walk this same collection.
            var allBodies = mainPart.GetDescendants<IDesignBody>();
            IComponent compTmp = null;
            int bodyCntr = 0;
            foreach (var someBody in allBodies)
            {
                // Bodies that sit directly in the main part have no component ancestor and are
                // skipped.
                IComponent comp = someBody.GetAncestor<IComponent>();
                if (comp == null)
                {
                    continue;
                }
                // Placement of the occurrence holding the outer body, kept so it can be undone for
                // alignment and restored afterwards.
                Matrix comp_maker = comp.Master.Placement;
                // A master marked "done" = "ok" has been handled and is skipped. Otherwise it is
                // marked now, before the inner loop, so the inner loop skips every body of this
                // same master. A "done" with any other value is neither skipped nor overwritten.
                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    if (comp.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                    {
                        continue;
                    }
                }
                else
                {
                    CustomPartProperty.Create(comp.Content.Master, "done", "ok");
                }
                bodyCntr++;
                // Master shape of the outer body, used later for its mass properties and as the
                // body copied for fusing.
                A = someBody.Master.Shape;
                List<string> target = new List<string>();
                double VolA = 0;
                //Measure volume of first component:
                VolA = ((IHasTrimmedSpace)someBody).Shape.Volume;
                // The volume is stored as a rounded string formatted with the current culture, in
                // a one-element list.
                target.Add(Math.Round(VolA, val).ToString());
                int counter = 0;
                foreach (var someBody2 in allBodies)
                {
                    compTmp = someBody2.GetAncestor<IComponent>();
                    if (compTmp == null)
                    {
                        continue;
                    }
                    if (compTmp.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        if (compTmp.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                        {
                            continue;
                        }
                    }
                    // A body is never compared with itself.
                    if (someBody2 == someBody)
                    {
                        continue;
                    }
                    counter++;
                    B = someBody2.Master.Shape;
                    // Placement of the candidate's occurrence, undone and reapplied in the same
                    // way as comp_maker.
                    Matrix comp_makerTmp = compTmp.Master.Placement;

                    double VolB = 0;
                    VolB = ((IHasTrimmedSpace)someBody2).Shape.Volume;
                    List<string> comparison = new List<string>();
                    comparison.Add(Math.Round(VolB, val).ToString());

                    // With one element on each side, SetEquals is true exactly when the two
                    // rounded volume strings are equal.
                    HashSet<string> targets = new HashSet<string>(target);
                    bool isMatch = targets.SetEquals(comparison);
                    if (isMatch)
                    {
                        ICollection<IDesignFace> FacesA = someBody.Faces;
                        ICollection<IDesignFace> FacesB = someBody2.Faces;

                        List<double> target2 = new List<double>();
                        List<double> comparison2 = new List<double>();

                        // The principal-axes origins of the two design bodies are the reference
                        // points for the face-distance signature.
                        origin_A = ((IHasMassProperties)someBody).MassProperties.PrincipleAxes.Origin;
                        origin_B = ((IHasMassProperties)someBody2).MassProperties.PrincipleAxes.Origin;

                        // Planes are detected by the geometry's type name. For each planar face,
                        // the centre of its UV bounds is evaluated on the plane and its distance
                        // to the origin is rounded; non-planar faces add nothing. Example: a
                        // centre at (3, 4, 0) relative to the origin gives 5.
                        foreach (IDesignFace face in FacesA)
                        {
                            if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                PointUV pm = face.Shape.BoxUV.Center;
                                SurfaceEvaluation se = face.Shape.Geometry.Evaluate(pm);
                                SpaceClaim.Api.V22.Geometry.Point p = se.Point;
                                // Calculate euclidian distance from two three dimensional points.
                                double x = p.X - origin_A.X;
                                double y = p.Y - origin_A.Y;
                                double z = p.Z - origin_A.Z;
                                double euclidian_distance = Math.Sqrt(x * x + y * y + z * z);
                                target2.Add(Math.Round(euclidian_distance, val));
                            }
                        }
                        foreach (IDesignFace face in FacesB)
                        {
                            if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                PointUV pm = face.Shape.BoxUV.Center;
                                SurfaceEvaluation se = face.Shape.Geometry.Evaluate(pm);
                                SpaceClaim.Api.V22.Geometry.Point p = se.Point;
                                // Calculate euclidian distance from two three dimensional points.
                                double x = p.X - origin_B.X;
                                double y = p.Y - origin_B.Y;
                                double z = p.Z - origin_B.Z;
                                double euclidian_distance = Math.Sqrt(x * x + y * y + z * z);
                                comparison2.Add(Math.Round(euclidian_distance, val));
                            }
                        }

                        // Set equality ignores order and repeated values, so distances {5, 5, 7}
                        // and {5, 7, 7} match. Two bodies with no planar faces also match, because
                        // both sets are empty.
                        target2.Sort();
                        comparison2.Sort();
                        HashSet<double> targets2 = new HashSet<double>(target2);
                        var isMatch2 = targets2.SetEquals(comparison2);
                        if (isMatch2 == true)
                        {
                            // Stays identity unless a rotation search below succeeds; it is
                            // applied in inverse to the new copy later.
                            Matrix transform = Matrix.Identity;

                            // Both occurrences are moved back to identity placement while frames
                            // are computed. comp's placement is restored on every path below;
                            // compTmp's is restored only when no match is found, since a matched
                            // compTmp is deleted at the end.
                            if (!comp_maker.Equals(Matrix.Identity))
                            {
                                comp.Master.Transform(comp_maker.Inverse);
                            }
                            if (!comp_makerTmp.Equals(Matrix.Identity))
                            {
                                compTmp.Master.Transform(comp_makerTmp.Inverse);
                            }

                            List<double> arrdist = new List<double>();
                            double maxfacearea = 0;
                            double maxfacearea2 = 0;
                            IDesignFace firstface = null;
                            IDesignFace firstface2 = null;

                            //Max Area is chosen to select correct face for computing longest edge
                            foreach (IDesignFace face in FacesA)
                            {
                                double areaFaceMax = ((IHasArea)face.Shape).Area;
                                if (areaFaceMax > maxfacearea)
                                {
                                    maxfacearea = areaFaceMax;
                                    firstface = face;
                                }
                            }
                            foreach (IDesignFace face in FacesB)
                            {
                                double areaFaceMax2 = ((IHasArea)face.Shape).Area;
                                if (areaFaceMax2 > maxfacearea2)
                                {
                                    maxfacearea2 = areaFaceMax2;
                                    firstface2 = face;
                                }
                            }

                            ICollection<IDesignEdge> edges = firstface.Edges;
                            ICollection<IDesignEdge> edges2 = firstface2.Edges;
                            double longest = 0;
                            double longest2 = 0;
                            IDesignEdge longestEdge = null;
                            IDesignEdge longestEdge2 = null;
                            int PlaneCounter = 0;

                            //Compute directions for first Frame
                            if (firstface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                PlaneCounter++;
                                SurfaceEvaluation se = firstface.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                                SpaceClaim.Api.V22.Geometry.Point p = se.Point;
                                direction1_A = se.Normal.UnitVector.Direction;
                                foreach (IDesignEdge edge in edges)
                                {
                                    double len_edge = ((IHasTrimmedCurve)edge).Shape.Length;

                                    if (len_edge > longest)
                                    {
                                        longest = len_edge;
                                        longestEdge = edge;
                                    }
                                }
                                // A curved longest edge gives no usable direction, so any
                                // perpendicular to the normal is taken.
                                if (longestEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    direction2_A = direction1_A.ArbitraryPerpendicular;
                            }

                                if (longestEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    direction2_A = ((IShape)longestEdge.Shape).GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;
                                if (direction2_A.IsPerpendicular(direction1_A) == false)
                                    {
                                        direction2_A = direction1_A.ArbitraryPerpendicular;
                                    }
                                }
                            }

                            //Compute directions for second Frame
                            if (firstface2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                SurfaceEvaluation se = firstface2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                                SpaceClaim.Api.V22.Geometry.Point p = se.Point;
                                direction1_B = se.Normal.UnitVector.Direction;
                                foreach (IDesignEdge edge in edges2)
                                {
                                    double len_edge = ((IHasTrimmedCurve)edge).Shape.Length;
                                    if (len_edge > longest2)
                                    {
                                        longest2 = len_edge;
                                        longestEdge2 = edge;
                                    }
                                }
                                if (longestEdge2.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    direction2_B = direction1_B.ArbitraryPerpendicular;
                            }

                                if (longestEdge2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    direction2_B = ((IShape)longestEdge2.Shape).GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;
                                if (direction2_B.IsPerpendicular(direction1_B) == false)
                                    {
                                        direction2_B = direction1_B.ArbitraryPerpendicular;
                                    }
                                }
                            }

                            try
                            {
                                // The origin is re-read from the master shape A. If that throws,
                                // the message is shown and the origin read earlier from the design
                                // body is kept.
                                origin_A = A.MassProperties.PrincipleAxes.Origin;
                            }
                            catch (InvalidOperationException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                            try
                            {
                                // M_A is the mapping built from frame Fr_A. Applying its inverse
                                // to a copy of A below, and M_B's inverse to a copy of B, brings
                                // both bodies into a common position relative to their own frames.
                                Fr_A = Frame.Create(origin_A, direction1_A, direction2_A);
                            }
                            catch (InvalidOperationException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                            try
                            {
                                M_A = Matrix.CreateMapping(Fr_A);
                            }
                            catch (InvalidOperationException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                            try
                            {
                                origin_B = B.MassProperties.PrincipleAxes.Origin;
                            }
                            catch (InvalidOperationException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                            try
                            {
                                Fr_B = Frame.Create(origin_B, direction1_B, direction2_B);
                            }
                            catch (InvalidOperationException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                            try
                            {
                                M_B = Matrix.CreateMapping(Fr_B);
                            }
                            catch (InvalidOperationException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }

                            // The transforms act on copies, so the shapes A and B themselves are
                            // not moved.
                            Body A2 = A.Copy();
                            Body B2 = B.Copy();

                            A2.Transform(M_A.Inverse);
                            B2.Transform(M_B.Inverse);
                            List<Body> Bodylist = new List<Body>();

                            // The fuse acts on a further copy C2, and B2 is added as a copy, so A2
                            // and B2 stay untouched for the rotation attempts.
                            Body C2 = A2.Copy();
                            Bodylist.Add(B2.Copy());
                            GoOn = false;
                            try
                            {
                                C2.Fuse(Bodylist);
                                // The fuse is accepted when the result is manifold; a thrown
                                // InvalidOperationException counts as failure.
                                GoOn = C2.IsManifold;
                            }
                            catch (System.InvalidOperationException ex)
                            {
                                GoOn = false;
                            }

                            int Pieces = C2.PieceCount;

                            // When the aligned bodies do not fuse manifold, up to four searches
                            // rotate B's copy by 90, 180 and 270 degrees and stop at the first
                            // manifold fuse. Each attempt uses fresh copies of A2 and B2.
                            if (!GoOn)
                            {
                                bool found = false;
                                int cntr = 0;
                                foreach (int rotation in Enumerable.Range(1, 3))
                                {
                                    bool QuitFor = false;
                                    Body A3 = A2.Copy();
                                    Body B3 = B2.Copy();

                                    if (QuitFor.Equals(false))
                                    {
                                        cntr++;
                                        Line rotationAxis2 = Line.Create(Point.Origin, Direction.DirX);
                                        // Converts degrees to radians: rotation 1 gives 90 × π/180
                                        // ≈ 1.5708, and rotation 3 gives ≈ 4.7124.
                                        double angle2 = 0.01745329251994329576923690768489 * (90 * (rotation));
                                        transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                        B3.Transform(transform);
                                        Bodylist.Clear();
                                        Bodylist.Add(B3);
                                        try
                                        {
                                            A3.Fuse(Bodylist);
                                            GoOn = A3.IsManifold;
                                        }
                                        catch (System.InvalidOperationException ex)
                                        {
                                            GoOn = false;
                                        }
                                        if (GoOn.Equals(true))
                                        {
                                            // transform keeps the successful rotation so it can be
                                            // undone on the new copy.
                                            transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                            found = true;
                                            break;
                                        }
                                    }
                                }
                                // The second search rotates about a line through the world origin
                                // along the principal X axis of A's copy, instead of world X.
                                if (!found)
                                {
                                    cntr = 0;
                                    foreach (int rotation in Enumerable.Range(1, 3))
                                    {
                                        bool QuitFor = false;
                                        Body A3 = A2.Copy();
                                        Body B3 = B2.Copy();

                                        if (QuitFor.Equals(false))
                                        {
                                            cntr++;
                                            Line rotationAxis2 = Line.Create(Point.Origin, A3.MassProperties.PrincipleAxes.DirX);
                                            double angle2 = 0.01745329251994329576923690768489 * (90 * (rotation));
                                            transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                            B3.Transform(transform);
                                            Bodylist.Clear();
                                            Bodylist.Add(B3);
                                            try
                                            {
                                                A3.Fuse(Bodylist);
                                                GoOn = A3.IsManifold;
                                            }
                                            catch (System.InvalidOperationException ex)
                                            {
                                                GoOn = false;
                                            }
                                            if (GoOn.Equals(true))
                                            {
                                                transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The third search repeats the principal-axis rotations but also
                                // requires the fused body to be a single piece.
                                if (!found)
                                {
                                    cntr = 0;
                                    foreach (int rotation in Enumerable.Range(1, 3))
                                    {
                                        bool QuitFor = false;
                                        Body A3 = A2.Copy();
                                        Body B3 = B2.Copy();

                                        if (QuitFor.Equals(false))
                                        {
                                            cntr++;
                                            Line rotationAxis2 = Line.Create(Point.Origin, A3.MassProperties.PrincipleAxes.DirX);
                                            double angle2 = 0.01745329251994329576923690768489 * (90 * (rotation));
                                            transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                            B3.Transform(transform);
                                            Bodylist.Clear();
                                            Bodylist.Add(B3);
                                            try
                                            {
                                                A3.Fuse(Bodylist);
                                                GoOn = A3.IsManifold;
                                            }
                                            catch (System.InvalidOperationException ex)
                                            {
                                                GoOn = false;
                                            }
                                            // The non-short-circuit & evaluates both sides, so
                                            // A3.PieceCount is read even when the fuse failed.
                                            if (GoOn.Equals(true) & A3.PieceCount == 1)
                                            {
                                                transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The last search rotates about world Z and does not set found;
                                // only GoOn decides what follows. If every angle fails, transform
                                // holds the 270-degree rotation, but the pair is skipped.
                                if (!found)
                                {
                                    cntr = 0;
                                    foreach (int rotation in Enumerable.Range(1, 3))
                                    {
                                        Body A3 = A2.Copy();
                                        Body B3 = B2.Copy();
                                        cntr++;
                                        Line rotationAxis2 = Line.Create(Point.Origin, Direction.DirZ);
                                        double angle2 = 0.01745329251994329576923690768489 * (90 * (rotation));
                                        transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                        B3.Transform(transform);
                                        Bodylist.Clear();
                                        Bodylist.Add(B3);
                                        try
                                        {
                                            A3.Fuse(Bodylist);
                                            GoOn = A3.IsManifold;
                                        }
                                        catch (System.InvalidOperationException ex)
                                        {
                                            GoOn = false;
                                        }
                                        if (GoOn.Equals(true))
                                        {
                                            transform = Matrix.CreateRotation(rotationAxis2, angle2);
                                            break;
                                        }
                                    }
                                }
                                // When no orientation fuses, the candidate's master is renamed to
                                // the outer master's name plus "_sym" and both placements are
                                // restored. The candidate stays unmarked, so later outer bodies
                                // can still compare against it.
                                if (!GoOn)
                                {
                                    compTmp.Content.Master.Name = comp.Content.Master.Name + "_sym";
                                    if (!comp_maker.Equals(Matrix.Identity))
                                    {
                                        comp.Master.Transform(comp_maker);
                                    }
                                    if (!comp_makerTmp.Equals(Matrix.Identity))
                                    {
                                        compTmp.Master.Transform(comp_makerTmp);
                                    }
                                    continue;
                                }
                            }
                            // The candidate's occurrence is queued for deletion and its master
                            // marked done, so no later iteration picks it up.
                            CopyList.Add(compTmp.Master);
                            CustomPartProperty.Create(compTmp.Content.Master, "done", "ok");
                            Component B_Copy = null;
                            try
                            {
                                // Creates a new occurrence of the outer component's template in
                                // the main part. If creation fails, the message is shown and
                                // B_Copy stays null.
                                B_Copy = Component.Create(mainPart, comp.Master.Template);
                            }
                            catch (InvalidOperationException ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                            // The copy gets M_A's inverse, then the inverse of the found rotation
                            // if there is one, then M_B, then the candidate's original placement.
                            // Because B's copy was rotated by transform to fit A, undoing that
                            // rotation on A's template lands it in B's orientation. All branches
                            // apply this chain, with the last step skipped or identity when that
                            // placement is identity; when comp's placement was not identity, it is
                            // also restored here.
                            if (comp_maker.Equals(Matrix.Identity))
                            {
                                if (comp_makerTmp.Equals(Matrix.Identity))
                                {
                                    B_Copy.Transform(M_A.Inverse);
                                    if (transform.HasRotation.Equals(true))
                                    {
                                        B_Copy.Transform(transform.Inverse);
                                    }
                                    B_Copy.Transform(M_B);
                                }
                                if (!comp_makerTmp.Equals(Matrix.Identity))
                                {
                                    B_Copy.Transform(M_A.Inverse);
                                    if (transform.HasRotation.Equals(true))
                                    {
                                        B_Copy.Transform(transform.Inverse);
                                    }
                                    B_Copy.Transform(M_B);
                                    B_Copy.Transform(comp_makerTmp);
                                }
                            }
                            if (!comp_maker.Equals(Matrix.Identity))
                            {
                                if (comp_makerTmp.Equals(Matrix.Identity))
                                {
                                    comp.Master.Transform(comp_maker);
                                    B_Copy.Transform(M_A.Inverse);
                                    if (transform.HasRotation.Equals(true))
                                    {
                                        B_Copy.Transform(transform.Inverse);
                                    }
                                    B_Copy.Transform(M_B);
                                    B_Copy.Transform(comp_makerTmp);
                                }
                                if (!comp_makerTmp.Equals(Matrix.Identity))
                                {
                                    comp.Master.Transform(comp_maker);
                                    B_Copy.Transform(M_A.Inverse);
                                    if (transform.HasRotation.Equals(true))
                                    {
                                        B_Copy.Transform(transform.Inverse);
                                    }
                                    B_Copy.Transform(M_B);
                                    B_Copy.Transform(comp_makerTmp);
                                }
                            }
                            // After a match the inner loop moves on to the next candidate, so one
                            // outer body can replace several duplicates in a single pass.
                            continue;
                        }
                        if (isMatch2.Equals(false))
                        {
                            continue;
                        }
                    }
                }
            }
            // Deleting the queued occurrences leaves the new template occurrences in their place.
            foreach (Component bod in CopyList)
            {
                bod.Delete();
            }
        }
        /// <summary>
        /// Components selected in the active window, or an empty array when no window is active.
        /// </summary>
        private static System.Collections.Generic.ICollection<IComponent> SelectedComponents
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                else
                    return new IComponent[0];
            }
        }
    }
}
