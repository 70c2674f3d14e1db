/*
 * For each component of the active document's main part, makes a copy of every body whose largest
 * face is planar and turns it so that its face normal lies on world X, its longest edge on world Y
 * and its centre of mass on the origin. WeldmentQty first deletes bodies with either copy name and
 * clears done, Occ and Qty on each component's master. A moved component has its placement undone
 * while its bodies are copied, then restored. The main part's bodies are then compared by rounded,
 * sorted moments about the world axes, and a message box shows the count of alike bodies for each
 * body in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
namespace SpaceClaim.Api.V22.Examples
{

    /// <summary>
    /// Command whose execution runs WeldmentQty on the active window's document and reports counts
    /// in message boxes; the base constructor receives the command id plus the text, image and hint
    /// resources.
    /// </summary>
    class WeldmentQtySymListeCapsule : CommandCapsule
    {
        /// <summary>
        /// Same string as the id passed to the base constructor below.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.WeldmentQtySymListe";
        public WeldmentQtySymListeCapsule()
            : base("Weldments_v25r1.WeldmentQtySymListe", Resources.WeldmentQtySymListeText, Resources.Identify, Resources.WeldmentQtySymListeHint)
        {
        }

        /// <summary>
        /// WeldmentQty reads Window.ActiveWindow.Document directly, so the command is enabled only
        /// while a window exists.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = Window.ActiveWindow != null;

        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // The context and button rectangle go unused; all work happens in WeldmentQty.
            WeldmentQty();
        }

        /// <summary>
        /// The copy phase must finish before the grouping loop, because that loop reads
        /// part.Bodies, which then includes the new copies.
        /// </summary>
        static void WeldmentQty()
        {
            // get current SpaceClaim Document
            Document doc = Window.ActiveWindow.Document;
            // Components of this part are walked to make copies, and this part's own bodies are
            // grouped afterwards.
            Part part = doc.MainPart;
            ICollection<Component> comps = part.Components;
            // mom1 values belong to the current reference body and mom2 to the body compared with
            // it; each pass overwrites them.
            double mom1x = 0;
            double mom1y = 0;
            double mom1z = 0;
            double mom2x = 0;
            double mom2y = 0;
            double mom2z = 0;
            // Keeps copies from an earlier call out of the grouping below; ToList snapshots the
            // matches so deleting them does not alter the collection being enumerated.
            foreach (DesignBody oldCopy in part.Bodies.Where(db => db.Name == "copy draw direct" || db.Name == "copy placement").ToList())
            {
                oldCopy.Delete();
            }

            foreach (IComponent comp in comps)
            {
                // Each key is checked first because it may be missing from the master's
                // properties.
                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    comp.Content.Master.CustomProperties["done"].Delete();
                }
                if (comp.Content.Master.CustomProperties.ContainsKey("Occ"))
                {
                    comp.Content.Master.CustomProperties["Occ"].Delete();
                }
                if (comp.Content.Master.CustomProperties.ContainsKey("Qty"))
                {
                    comp.Content.Master.CustomProperties["Qty"].Delete();
                }
                // With an identity placement the occurrence geometry already matches its master,
                // which is what gets copied below.
                Matrix birthMatrix = Matrix.Identity;
                Matrix moveMatrix = comp.Master.Placement;
                Matrix inMoveMatrix = comp.Master.Placement.Inverse;
                if (moveMatrix == birthMatrix)
                {
                    // Design bodies are gathered at every nesting depth inside the component.
                    ICollection<IDesignBody> desBodies = ((IDocObject)comp).GetDescendants<IDesignBody>();
                    // 循环计算，单一焊接件（Body）的坐标平面方位。

                    foreach (IDesignBody flange in desBodies)
                    {
                        ICollection<IDesignFace> compfaces = flange.Faces;
                        // 循环得到最大面和最长边
                        double maxArea = 0;
                        IDesignFace maxFace = null;
                        // Ties keep the first face met; each body needs a face of positive area
                        // and an edge of positive length, since maxFace and maxEdge are used
                        // below.
                        foreach (IDesignFace face in compfaces)
                        {
                            double curArea = face.Shape.Area;
                            if (curArea > maxArea)
                            {
                                maxArea = curArea;
                                maxFace = face;
                            }
                        }
                        ICollection<IDesignEdge> edges = flange.Edges;
                        double maxLen = 0;
                        IDesignEdge maxEdge = null;
                        foreach (IDesignEdge edge in edges)
                        {
                            double curLen = edge.Shape.Length;
                            if (curLen > maxLen)
                            {
                                maxLen = curLen;
                                maxEdge = edge;
                            }
                            }

                        // The surface kind is identified by its type name string; only a planar
                        // largest face leads to a copy.
                        if (((ISurfaceShape)((IHasTrimmedSurface)maxFace).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                        {
                            Direction directionX = Direction.DirX;
                            Direction directionY = Direction.DirY;
                            // nor方向为平面法向，
                            if (((ISurfaceShape)((IHasTrimmedSurface)maxFace).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                // A plane's normal does not change over its parameters, so
                                // evaluating at (0,0) yields the face normal, used as X.
                                SurfaceEvaluation facePos = ((ISurfaceShape)((IHasTrimmedSurface)maxFace).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                                directionX = facePos.Normal.UnitVector.Direction;
                                // Y comes from a straight longest edge, or from an arbitrary
                                // direction perpendicular to X when that edge is curved.
                                if (((ICurveShape)((IHasTrimmedCurve)maxEdge).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    directionY = ((IShape)((IHasTrimmedCurve)maxEdge).Shape).GetGeometry<Line>().Direction;
                                }
                                if (((ICurveShape)((IHasTrimmedCurve)maxEdge).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    directionY = directionX.ArbitraryPerpendicular;
                                }
                            }
                            // The frame needs perpendicular axes; a body whose longest straight
                            // edge is not parallel to its largest face is skipped without a copy.
                            if (!directionX.IsPerpendicular(directionY))
                            {
                                continue;
                            }
                            // The principal axes originate at the centre of mass, so that point
                            // lands on the world origin after mapping.
                            Point p = ((IHasMassProperties)flange).MassProperties.PrincipleAxes.Origin;
                            Frame frame = Frame.Create(p, directionX, directionY);
                            // The inverse of the world-to-frame mapping sends the frame onto the
                            // world axes: normal to world X, edge to world Y, centre of mass to
                            // origin.
                            Matrix returnMatrix = Matrix.CreateMapping(frame).Inverse;
                            // The copy is added to the main part directly so the grouping loop
                            // over part.Bodies includes it.
                            Body copyBody = flange.Master.Shape.Copy();
                            DesignBody DrawDirect = DesignBody.Create(part, "copy draw direct", copyBody);
                            DrawDirect.Transform(returnMatrix);
                        }
                    }
                }
                // Undoing the placement makes the occurrence geometry used for the frame match the
                // master shape that is copied; the component is moved back by moveMatrix once
                // every body is handled, even when some are skipped.
                if (moveMatrix != birthMatrix)
                {
                    ((ITransformable)comp).Transform(inMoveMatrix);
                    ICollection<IDesignBody> desBodies = ((IDocObject)comp).GetDescendants<IDesignBody>();
                    // 循环计算，单一焊接件（Body）的坐标平面方位。

                    foreach (IDesignBody flange in desBodies)
                    {
                        ICollection<IDesignFace> compfaces = flange.Faces;
                        // 循环得到最大面和最长边
                        double maxArea = 0;
                        IDesignFace maxFace = null;
                        foreach (IDesignFace face in compfaces)
                        {
                            double curArea = face.Shape.Area;
                            if (curArea > maxArea)
                            {
                                maxArea = curArea;
                                maxFace = face;
                            }
                        }
                        ICollection<IDesignEdge> edges = flange.Edges;
                        double maxLen = 0;
                        IDesignEdge maxEdge = null;
                        foreach (IDesignEdge edge in edges)
                        {
                            double curLen = edge.Shape.Length;
                            if (curLen > maxLen)
                            {
                                maxLen = curLen;
                                maxEdge = edge;
                            }
                        }
                        
                        if (((ISurfaceShape)((IHasTrimmedSurface)maxFace).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                        {
                            Direction directionX = Direction.DirX;
                            Direction directionY = Direction.DirY;
                            // nor方向为平面法向，
                            if (((ISurfaceShape)((IHasTrimmedSurface)maxFace).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                SurfaceEvaluation facePos = ((ISurfaceShape)((IHasTrimmedSurface)maxFace).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                                directionX = facePos.Normal.UnitVector.Direction;
                                if (((ICurveShape)((IHasTrimmedCurve)maxEdge).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    directionY = ((IShape)((IHasTrimmedCurve)maxEdge).Shape).GetGeometry<Line>().Direction;
                                }
                                if (((ICurveShape)((IHasTrimmedCurve)maxEdge).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    directionY = directionX.ArbitraryPerpendicular;
                                }
                            }
                            if (!directionX.IsPerpendicular(directionY))
                            {
                                continue;
                            }
                            Point p = ((IHasMassProperties)flange).MassProperties.PrincipleAxes.Origin;
                            Frame frame = Frame.Create(p, directionX, directionY);
                            Matrix returnMatrix = Matrix.CreateMapping(frame).Inverse;
                            Body copyBody = flange.Master.Shape.Copy();
                            // Copies from moved components take this name; both names are cleared
                            // at the start and grouped together.
                            DesignBody DrawDirect = DesignBody.Create(part, "copy placement", copyBody);
                            DrawDirect.Transform(returnMatrix);
                        }
                    }
                    ((ITransformable)comp).Transform(moveMatrix);
                }
            }
            // Bodies are grouped by moments about world X, Y and Z through the origin; aligned,
            // centred copies of alike plates give equal values regardless of where their
            // components sit.
            ICollection<DesignBody> dbodies = part.Bodies;
            List<DesignBody> listA = dbodies.ToList();
            // a2 keeps every body already used as a reference or matched, across all passes, so
            // later passes compare against fewer bodies.
            List<DesignBody> a2 = new List<DesignBody>();
            foreach (DesignBody body in dbodies)
            {
                // 幾何屬性相同的個數
                int n = 1;
                a2.Add(body);
                Line tempLX = SpaceClaim.Api.V22.Geometry.Line.Create(Point.Origin, SpaceClaim.Api.V22.Geometry.Frame.World.DirX);
                Line tempLY = SpaceClaim.Api.V22.Geometry.Line.Create(Point.Origin, SpaceClaim.Api.V22.Geometry.Frame.World.DirY);
                Line tempLZ = SpaceClaim.Api.V22.Geometry.Line.Create(Point.Origin, SpaceClaim.Api.V22.Geometry.Frame.World.DirZ);
                mom1x = body.MassProperties.GetMoment(tempLX);
                mom1y = body.MassProperties.GetMoment(tempLY);
                mom1z = body.MassProperties.GetMoment(tempLZ);
                List<double> a = new List<double>();                
                // Rounding to 10 decimals hides floating-point noise: 2.500000000004 and
                // 2.499999999997 both give 2.5.
                a.Add(System.Math.Round(mom1x,10));
                a.Add(System.Math.Round(mom1y, 10));
                a.Add(System.Math.Round(mom1z, 10));
                // Except yields each body not yet in a2 once, so bodies already grouped are not
                // compared again.
                IEnumerable<DesignBody> bodyMinus = listA.Except(a2);
                foreach (DesignBody minusBody in bodyMinus)
                {
                    mom2x = minusBody.MassProperties.GetMoment(tempLX);
                    mom2y = minusBody.MassProperties.GetMoment(tempLY);
                    mom2z = minusBody.MassProperties.GetMoment(tempLZ);
                    List<double> b = new List<double>();
                    b.Add(System.Math.Round(mom2x, 10));
                    b.Add(System.Math.Round(mom2y, 10));
                    b.Add(System.Math.Round(mom2z, 10));
                    // Sorted triples match regardless of axis order: (2, 5, 9) equals (9, 2, 5),
                    // as for the same shape with two axes swapped.
                    a.Sort();
                    b.Sort();
                    bool isEqual = a.SequenceEqual(b);                   
                    if (isEqual) 
                    {
                        // The matched body joins a2, so no later reference body counts it again.
                        n = n + 1;
                        a2.Add(minusBody);
                    }
                }
                // One message per body: with A, B and C alike and D different, in that order, the
                // messages read 3, 1, 1, 1, because the passes for B, C and D compare only against
                // bodies not yet in a2.
                System.Windows.Forms.MessageBox.Show(n.ToString());
            }
        }
    }
}
