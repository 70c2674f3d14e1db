/*
 * Counts how many times each tube or sheet body occurs in the active document and writes that
 * count onto its component. The command is enabled only when a window is open and the LexActivator
 * license or trial check passes; running it calls one static routine. That routine clears earlier
 * result properties from the parts of top-level components, may run a script to wrap loose bodies
 * into components, then compares each tube or sheet body with the others. The comparison uses
 * rounded volume and the sorted moments of inertia of a temporary, re-oriented copy. Matched parts
 * are marked "done" so they are not counted twice, and each group gets a shared Qty property and a
 * "qty<n>" component name.
 */
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Display;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command wrapper whose update handler gates the button on licensing and whose execute handler
    /// runs the quantity routine.
    /// </summary>
    class WeldmentQtySimpleCapsule : CommandCapsule
    {
        /// <summary>
        /// Holds the same text as the name literal given to the base constructor, so change both
        /// together.
        /// </summary>
        public const string
            CommandName = "Weldments_v25r1.WeldmentQtySimple";
        /// <summary>
        /// Registers the command with its display text, icon and hover hint, all taken from the
        /// add-in's resources.
        /// </summary>
        public WeldmentQtySimpleCapsule()
            : base(
                   "Weldments_v25r1.WeldmentQtySimple",// the unique name of the command
                   Resources.WeldmentQtySimpleText, // The tab title
                   Resources.Identify, // icon
                   Resources.WeldmentQtySimpleHint) // The tooltip text that appears when the mouse hovers over the tab.
        {
        }

        /// <summary>
        /// Decides whether the button is usable: it starts disabled and is switched on only if a
        /// license check succeeds and a window is active.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            //if no document is open, the command will be disabled
            Window activeWindow = Window.ActiveWindow;
            // Disabled first, so a failed check or a thrown license error leaves the command
            // unavailable.
            command.IsEnabled = false;

            // Product data and id are set before the genuine checks, because those checks work
            // against the configured product.
            try
            {
                // activation license
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                //Checks if the license is genuine
                int licenseScope = LexActivator.IsLicenseGenuine();

                //Checks if the trial is genuine
                int trialScope = LexActivator.IsTrialGenuine();

                // LexActivator reports success as zero, so either a genuine license or a genuine
                // trial is enough; any other code from both leaves the command disabled.
                if (licenseScope == 0 || trialScope == 0)
                {
                    // Even with a valid license the command stays off when no window is open,
                    // because the routine works on the active window's document.
                    command.IsEnabled = activeWindow != null;
                }
            }
            catch (LexActivatorException ex)
            {
                // A licensing failure is shown to the user with its numeric code and message, and
                // the command keeps the disabled state set above.
                string lexErrorMsg = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(lexErrorMsg);
            }
        }

        /// <summary>
        /// Runs the quantity routine; the command, context and button rectangle are not used.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            WeldmentQtySimple();
        }


        /// <summary>
        /// Two tube or sheet bodies count as one item when they share a layer, their volumes agree
        /// to seven decimals, and the three axis moments of their re-oriented copies agree to six
        /// decimals in any order. Results go to the Qty property of the component's part and to the
        /// component name.
        /// </summary>
        static void WeldmentQtySimple()
        {
            Window activeWindow = Window.ActiveWindow;

            string directory = @"C:\ProgramData\SpaceClaim\AddIns\QuasaTro\";
            string fileName = "Weldments_v25r1";
            // Built by plain concatenation, so the trailing backslashes matter: the result is the
            // add-in folder, then Weldments_v25r1, then the zh-Hans subfolder, ending in a
            // backslash for Path.Combine.
            string languagePath = directory + fileName + @"\zh-Hans\";

            // Requires an active window; the update handler keeps the command disabled otherwise.
            Document doc = Window.ActiveWindow.Document;
            Part part = doc.MainPart;
            ICollection<Component> partComponents = part.Components;
            // Snapshot of the main part's own bodies taken before the routine creates anything. At
            // the end of each processed body, every main-part body not in this list is deleted,
            // which removes the temporary measurement copies.
            ICollection<DesignBody> partBodies = part.Bodies.ToList();


            // Removes result properties left by earlier runs so counts start fresh; only the parts
            // of direct child components are cleared, not deeper ones.
            foreach (IComponent component in partComponents)
            {
                if (component.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    component.Content.Master.CustomProperties["done"].Delete();
                }
                if (component.Content.Master.CustomProperties.ContainsKey("Occ"))
                {
                    component.Content.Master.CustomProperties["Occ"].Delete();
                }
                if (component.Content.Master.CustomProperties.ContainsKey("Qty"))
                {
                    component.Content.Master.CustomProperties["Qty"].Delete();
                }
                if (component.Content.Master.CustomProperties.ContainsKey("perimeter"))
                {
                    component.Content.Master.CustomProperties["perimeter"].Delete();
                }
                if (component.Content.Master.CustomProperties.ContainsKey("sheet"))
                {
                    component.Content.Master.CustomProperties["sheet"].Delete();
                }
                if (component.Content.Master.CustomProperties.ContainsKey("decoupe"))
                {
                    component.Content.Master.CustomProperties["decoupe"].Delete();
                }
                if (component.Content.Master.CustomProperties.ContainsKey("bend_qty"))
                {
                    component.Content.Master.CustomProperties["bend_qty"].Delete();
                }

            }       //delete custom properties if already exist

            //create structure if not
            if (partComponents.Count != 0)//if there are components
            {
                foreach (IComponent compo in partComponents)//for each component
                {
                    string componentName = compo.Content.Master.Name;//name of the compo

                    if (compo.Content.Master.CustomProperties.ContainsKey("done") == true)//if the command has already been used on the component
                    {
                        compo.Content.Master.CustomProperties["done"].Delete();
                    }
                }
            }
            // When the main part holds bodies but no components, a script from the language folder
            // builds components first; the body loop skips bodies that have no component above
            // them.
            if (partBodies.Count != 0)//if there are bodies AND NO COMPONENTS
            {
                if (partComponents.Count == 0)
                {
                    //1.0 create structure
                    PythonRunner.RunPythonFile(Path.Combine(languagePath, "CreateStructure.scscript"));
                    // Re-read after the script so the rest of the routine sees the new components.
                    partComponents = part.Components;//refresh components
                }
            }

            var componentsToDelete = new List<IComponent>();
            // All bodies at any depth; the list copy is the base for the set differences that find
            // bodies still to compare.
            ICollection<IDesignBody> allBodies = part.GetDescendants<IDesignBody>();
            List<IDesignBody> allBodiesList = allBodies.ToList();
            // Outer bodies whose comparison has started; they are excluded from the candidate set,
            // so a body is not compared with itself or with an earlier compared body.
            var treatedIdsList = new List<IDesignBody>();
            // Every body the outer loop has reached so far, used to tell whether any body remains
            // after the current one.
            var bodyOccList = new List<IDesignBody>();
            // Components matched to the current body; reset for each outer body, and all of them
            // receive the same Qty.
            var componentsOccList = new List<IComponent>();
            List<IDocObject> selection = new List<IDocObject>();

            foreach (IDesignBody body in allBodies)//select the body, get the displayed body id 
            {
                // Each body starts its count at one for itself; occColor records whether any other
                // body had the same volume.
                int bodyOcc = 1;

                bool occColor = false;
                IComponent compoOfBody = body.GetAncestor<IComponent>();
                // Bodies lying directly in the main part have no component to carry a Qty and are
                // skipped.
                if (compoOfBody == null)
                {
                    continue;
                }
                string compoOfBodyName = compoOfBody.Content.Master.Name;

                bodyOccList.Add(body);
                // Lazy query counted only after the current body is added, so it is empty once
                // every body has been reached, that is on the last body.
                var differenceOccList = allBodiesList.Except(bodyOccList);

                // With the sheet-metal option off, sheet-layer bodies are not counted at all.
                if (Settings.Default.checkBoxQtySheetMetalPartsText.Equals(false))
                {
                    if (body.Master.Layer.Name.ToString() == "sheet")
                    {
                        continue;
                    }
                }
                // Only tube and sheet layer bodies are counted; others fall to the continue at the
                // end of this branch, which also skips the cleanup, since no copies were made for
                // them.
                if (body.Master.Layer.Name.ToString() == "tube" || body.Master.Layer.Name.ToString() == "sheet")
                {
                    // A part marked ok was already matched as a copy of an earlier body and
                    // carries its Qty. A missing marker is created now so this part is skipped
                    // when reached again; a marker with any other value lets the body through.
                    if (compoOfBody.Content.Master.CustomProperties.ContainsKey("done") == true)//if component already traited, skip
                    {
                        if (compoOfBody.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                        {
                            continue;
                        }
                    }
                    else
                    {
                        CustomPartProperty.Create(compoOfBody.Content.Master, "done", "ok");
                    }//check or create a custom property on this component so it will not be taken into account another
                    //time in the case of copied components (we need at least one occurence). after checking all occurences this custom property 
                    //is added to all copied components.



                    bool qtyDone = false;
                    // On the last body no candidates remain, so it gets Qty 1 and its component is
                    // renamed qty1; break then ends the whole body loop.
                    if (differenceOccList.Count() == 0)//if no others occ
                    {
                        qtyDone = true;
                        if (compoOfBody.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            compoOfBody.Content.Master.CustomProperties["Qty"].Value = bodyOcc;
                            compoOfBody.Master.Name = "qty" + bodyOcc.ToString();
                        }
                        else
                        {
                            CustomPartProperty.Create(compoOfBody.Content.Master, "Qty", bodyOcc);
                            compoOfBody.Master.Name = "qty" + bodyOcc.ToString();
                        }
                        break;
                    }
                    // Recorded before building candidates so the current body is not compared with
                    // itself.
                    treatedIdsList.Add(body);

                    List<string> bodyVolUnrounder = new List<string>();
                    double bodyVol = 0;
                    // The body is selected in the window while it is measured; the selection is
                    // cleared at the end of the routine.
                    selection.Clear();
                    selection.Add(body);
                    Window.ActiveWindow.ActiveContext.Selection = selection;
                    bodyVol = body.Shape.Volume;
                    // Volume is kept as text rounded to seven decimals, for example 0.00123456789
                    // becomes the text of 0.0012346. Both sides are formatted the same way, so the
                    // comparison below is exact text equality.
                    bodyVolUnrounder.Add(Math.Round(bodyVol, 7).ToString());

                    // Candidates are all bodies except those already treated, computed when the
                    // loop below starts.
                    var otherBodiesOcc = allBodiesList.Except(treatedIdsList);

                    componentsOccList.Clear();
                    // Each candidate passes three filters before volumes are compared: it must sit
                    // in a component, be on the same layer, and belong to a part not yet marked
                    // ok.
                    foreach (IDesignBody otherOccBodies in otherBodiesOcc)
                    {
                        IComponent otherBodyComponentOcc = otherOccBodies.GetAncestor<IComponent>();//get component occurence
                        if (otherBodyComponentOcc == null)
                        {
                            continue;
                        }
                        if (body.Master.Layer.Name.ToString() != otherOccBodies.Master.Layer.Name.ToString())
                        {
                            continue;//only same volume means no sheet and tube treated in this ocurrence because they are in different layers
                        }
                        if (otherBodyComponentOcc.Content.Master.CustomProperties.ContainsKey("done"))
                        {
                            if (otherBodyComponentOcc.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                            {
                                continue;
                            }
                        }
                        double bodyVolOcc = 0;
                        bodyVolOcc = otherOccBodies.Shape.Volume;

                        List<string> bodyVolUnrounderOcc = new List<string>();
                        bodyVolUnrounderOcc.Add(Math.Round(bodyVolOcc, 7).ToString());

                        var bodyVolUnroundedHashSet = new HashSet<string>(bodyVolUnrounder);
                        // Both sets hold one string, so SetEquals is true exactly when the two
                        // rounded volumes print the same.
                        bool bodyVolUnrounderIdentical = bodyVolUnroundedHashSet.SetEquals(bodyVolUnrounderOcc);

                        if (bodyVolUnrounderIdentical == true)
                        {
                            // Set as soon as the volumes match, even if the orientation test later
                            // rejects the pair.
                            occColor = true;
                            //now we check foreach orientation
                            var orientationsList = new List<double>();//x, y, z
                            var orientationsListOcc = new List<double>();//x, y, z

                            bool printOk = true;
                            bool printOkOcc = true; 

                            Frame printDir = Frame.World;
                            Frame printDirOcc = Frame.World;

                            double latMomentX = 0;
                            double latMomentY = 0;
                            double latMomentZ = 0;

                            double latMomentXOcc = 0;
                            double latMomentYOcc = 0;
                            double latMomentZOcc = 0;

                            Matrix identity = Matrix.Identity;
                            // The component placement selects the branch: with an identity
                            // placement the master shape copy is measured as is, otherwise the
                            // copy is first moved by the placement.
                            Matrix mapPrint = compoOfBody.Master.Placement;
                            Matrix mapPrintInv = compoOfBody.Master.Placement.Inverse;

                            Matrix mapPrintOcc = otherBodyComponentOcc.Master.Placement;
                            Matrix mapPrintInvOcc = otherBodyComponentOcc.Master.Placement.Inverse;

                            Direction printDir1X = Direction.DirX;
                            Direction printDir1Y = Direction.DirY;

                            Direction printDirX = Direction.DirX;
                            Direction printDirY = Direction.DirY;

                            Direction printDirXOcc = Direction.DirX;
                            Direction printDirYOcc = Direction.DirY;

                            //first instance
                            IDesignFace largestFace = null;
                            ICollection<IDesignFace> faces = body.Faces;
                            int faceCount = faces.Count;
                            IList<IDocObject> faceList = new List<IDocObject>();
                            double largestFaceArea = 0;

                            // Picks the face with the largest area, keeping the first one on ties;
                            // its plane normal becomes the frame's X direction.
                            foreach (IDesignFace face in faces)
                            {
                                double faceArea = face.Shape.Area;
                                if (faceArea > largestFaceArea)
                                {
                                    largestFaceArea = faceArea;
                                    largestFace = face;
                                }
                            }
                            // The longest edge supplies the frame's Y direction when it is a
                            // straight line.
                            ICollection<IDesignEdge> edges = body.Edges;
                            double largestEdgeLength = 0;
                            IDesignEdge largestEdge = null;
                            foreach (IDesignEdge edge in edges)
                            {
                                double edgeLength = edge.Shape.Length;
                                if (edgeLength > largestEdgeLength)
                                {
                                    largestEdgeLength = edgeLength;
                                    largestEdge = edge;
                                }
                            }
                            // Geometry type is tested through its type-name text; only a planar
                            // largest face sets the directions, otherwise the world X and Y
                            // defaults stay.
                            if (largestFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                if (largestFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                {
                                    // Evaluating at parameter (0,0) is enough because a plane has
                                    // the same normal everywhere.
                                    SurfaceEvaluation surfaceEval = largestFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                                    Point surfacePoint = surfaceEval.Point;
                                    printDirX = surfaceEval.Normal.UnitVector.Direction;
                                    if (largestEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                    {
                                        printDirY = largestEdge.Shape.GetGeometry<Line>().Direction;
                                    }
                                    // For a curved longest edge any direction perpendicular to the
                                    // normal is used, so the frame is still valid but its turn
                                    // within the plane is arbitrary.
                                    if (largestEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                    {
                                        printDirY = printDirX.ArbitraryPerpendicular;
                                    }
                                }
                            }

                            //for second instance
                            IDesignFace largestFaceOcc = null;
                            ICollection<IDesignFace> facesOcc = otherOccBodies.Faces;
                            int faceCountOcc = facesOcc.Count;
                            IList<IDocObject> faceListOcc = new List<IDocObject>();
                            double largestFaceAreaOcc = 0;

                            foreach (IDesignFace faceOcc in facesOcc)
                            {
                                double faceArea = faceOcc.Shape.Area;
                                if (faceArea > largestFaceAreaOcc)
                                {
                                    largestFaceAreaOcc = faceArea;
                                    largestFaceOcc = faceOcc;
                                }
                            }
                            ICollection<IDesignEdge> edgesOcc = otherOccBodies.Edges;
                            double largestEdgeLengthOcc = 0;
                            IDesignEdge largestEdgeOcc = null;
                            foreach (IDesignEdge edgeOcc in edgesOcc)
                            {
                                double edgeLength = edgeOcc.Shape.Length;
                                if (edgeLength > largestEdgeLengthOcc)
                                {
                                    largestEdgeLengthOcc = edgeLength;
                                    largestEdgeOcc = edgeOcc;
                                }
                            }
                            if (largestFaceOcc.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                if (largestFaceOcc.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                {
                                    SurfaceEvaluation surfaceEval = largestFaceOcc.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                                    Point surfacePoint = surfaceEval.Point;
                                    printDirXOcc = surfaceEval.Normal.UnitVector.Direction;
                                    if (largestEdgeOcc.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                    {
                                        printDirYOcc = largestEdgeOcc.Shape.GetGeometry<Line>().Direction;
                                    }
                                    if (largestEdgeOcc.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                    {
                                        printDirYOcc = printDirXOcc.ArbitraryPerpendicular;
                                    }
                                }
                            }
                            // A frame needs perpendicular X and Y, which fails when the longest
                            // edge does not lie in the largest face's plane; such a candidate is
                            // skipped uncounted. The candidate's own pair is checked here only for
                            // an identity placement, and the placed branch checks it below.
                            if (!printDirX.IsPerpendicular(printDirY) || (mapPrintOcc == identity && !printDirXOcc.IsPerpendicular(printDirYOcc)))
                            {
                                continue;
                            }
                            // The frame sits at the origin of the body's principal axes with the
                            // face normal and edge direction as axes; its inverse mapping moves
                            // the copy so that frame lands on the world axes.
                            if (mapPrint == identity)
                            {
                                Point mainPoint = body.MassProperties.PrincipleAxes.Origin; //new point the origin of MassProperties

                                printDir = Frame.Create(mainPoint, printDirX, printDirY);
                                Matrix newAxis = Matrix.CreateMapping(printDir).Inverse;//l'axe de base devient le nouvel axe

                                // The measurement uses a copy created in the main part, so the
                                // real body is never moved; the cleanup after the outer body
                                // removes the copy.
                                Body shapeDraw = body.Master.Shape.Copy();
                                DesignBody bodyDrawn = DesignBody.Create(part, "copy draw direct", shapeDraw);
                                bodyDrawn.Transform(newAxis);

                                Line axisX = Line.Create(Point.Origin, Frame.World.DirX);
                                Line axisY = Line.Create(Point.Origin, Frame.World.DirY);
                                Line axisZ = Line.Create(Point.Origin, Frame.World.DirZ);

                                // Moments about the three world axes through the origin, which
                                // after the transform are the moments about the frame's axes.
                                latMomentX = bodyDrawn.MassProperties.GetMoment(axisX);
                                latMomentY = bodyDrawn.MassProperties.GetMoment(axisY);
                                latMomentZ = bodyDrawn.MassProperties.GetMoment(axisZ);

                                double X1x = bodyDrawn.MassProperties.PrincipleAxes.DirX.X;
                                double X1y = bodyDrawn.MassProperties.PrincipleAxes.DirX.Y;
                                double X1z = bodyDrawn.MassProperties.PrincipleAxes.DirX.Z;

                                double Y1x = bodyDrawn.MassProperties.PrincipleAxes.DirY.X;
                                double Y1y = bodyDrawn.MassProperties.PrincipleAxes.DirY.Y;
                                double Y1z = bodyDrawn.MassProperties.PrincipleAxes.DirY.Z;

                                double Z1x = bodyDrawn.MassProperties.PrincipleAxes.DirZ.X;
                                double Z1y = bodyDrawn.MassProperties.PrincipleAxes.DirZ.Y;
                                double Z1z = bodyDrawn.MassProperties.PrincipleAxes.DirZ.Z;

                                // Rounded to six decimals so tiny numerical differences between
                                // copies do not split a group.
                                orientationsList.Add(Math.Round(latMomentX, 6));
                                orientationsList.Add(Math.Round(latMomentY, 6));
                                orientationsList.Add(Math.Round(latMomentZ, 6));
                            }

                            if (mapPrintOcc == identity)
                            {
                                Point mainPointOcc = otherOccBodies.MassProperties.PrincipleAxes.Origin; //new point the origin of MassProperties

                                printDirOcc = Frame.Create(mainPointOcc, printDirXOcc, printDirYOcc);
                                Matrix newAxisOcc = Matrix.CreateMapping(printDirOcc).Inverse;//l'axe de base devient le nouvel axe

                                Body shapeDrawOcc = otherOccBodies.Master.Shape.Copy();
                                DesignBody bodyDrawnOcc = DesignBody.Create(part, "copyref draw direct", shapeDrawOcc);
                                bodyDrawnOcc.Transform(newAxisOcc);

                                Line axisXOcc = Line.Create(Point.Origin, Frame.World.DirX);
                                Line axisYOcc = Line.Create(Point.Origin, Frame.World.DirY);
                                Line axisZOcc = Line.Create(Point.Origin, Frame.World.DirZ);

                                latMomentXOcc = bodyDrawnOcc.MassProperties.GetMoment(axisXOcc);
                                latMomentYOcc = bodyDrawnOcc.MassProperties.GetMoment(axisYOcc);
                                latMomentZOcc = bodyDrawnOcc.MassProperties.GetMoment(axisZOcc);

                                double X1Ox = bodyDrawnOcc.MassProperties.PrincipleAxes.DirX.X;
                                double X1Oy = bodyDrawnOcc.MassProperties.PrincipleAxes.DirX.Y;
                                double X1Oz = bodyDrawnOcc.MassProperties.PrincipleAxes.DirX.Z;

                                double Y1Ox = bodyDrawnOcc.MassProperties.PrincipleAxes.DirY.X;
                                double Y1Oy = bodyDrawnOcc.MassProperties.PrincipleAxes.DirY.Y;
                                double Y1Oz = bodyDrawnOcc.MassProperties.PrincipleAxes.DirY.Z;

                                double Z1Ox = bodyDrawnOcc.MassProperties.PrincipleAxes.DirZ.X;
                                double Z1Oy = bodyDrawnOcc.MassProperties.PrincipleAxes.DirZ.Y;
                                double Z1Oz = bodyDrawnOcc.MassProperties.PrincipleAxes.DirZ.Z;

                                orientationsListOcc.Add(Math.Round(latMomentXOcc, 6));
                                orientationsListOcc.Add(Math.Round(latMomentYOcc, 6));
                                orientationsListOcc.Add(Math.Round(latMomentZOcc, 6));
                            }

                            // For a placed component the copy of the master shape is moved by the
                            // placement first and by the inverse frame second; the order matters
                            // because matrix transforms do not commute.
                            if (mapPrint != identity)
                            {
                                printOk = false;
                                Point mainPoint = body.MassProperties.PrincipleAxes.Origin; //new point the origin of MassProperties

                                Direction newPrintX = Direction.Create(printDirX.X, printDirX.Y, printDirX.Z);
                                Direction newPrintY = Direction.Create(printDirY.X, printDirY.Y, printDirY.Z);

                                printDir = Frame.Create(mainPoint, newPrintX, newPrintY);
                                Matrix newAxis = Matrix.CreateMapping(printDir).Inverse;

                                Body shapeDraw = body.Master.Shape.Copy();
                                DesignBody bodyDrawn = DesignBody.Create(part, "copy draw placement", shapeDraw);

                                bodyDrawn.Transform(mapPrint);
                                bodyDrawn.Transform(newAxis);

                                Line axisX = Line.Create(Point.Origin, Frame.World.DirX);
                                Line axisY = Line.Create(Point.Origin, Frame.World.DirY);
                                Line axisZ = Line.Create(Point.Origin, Frame.World.DirZ);

                                latMomentX = bodyDrawn.MassProperties.GetMoment(axisX);
                                latMomentY = bodyDrawn.MassProperties.GetMoment(axisY);
                                latMomentZ = bodyDrawn.MassProperties.GetMoment(axisZ);

                                double X1x = bodyDrawn.MassProperties.PrincipleAxes.DirX.X;
                                double X1y = bodyDrawn.MassProperties.PrincipleAxes.DirX.Y;
                                double X1z = bodyDrawn.MassProperties.PrincipleAxes.DirX.Z;

                                double Y1x = bodyDrawn.MassProperties.PrincipleAxes.DirY.X;
                                double Y1y = bodyDrawn.MassProperties.PrincipleAxes.DirY.Y;
                                double Y1z = bodyDrawn.MassProperties.PrincipleAxes.DirY.Z;

                                double Z1x = bodyDrawn.MassProperties.PrincipleAxes.DirZ.X;
                                double Z1y = bodyDrawn.MassProperties.PrincipleAxes.DirZ.Y;
                                double Z1z = bodyDrawn.MassProperties.PrincipleAxes.DirZ.Z;

                                orientationsList.Add(Math.Round(latMomentX, 6));
                                orientationsList.Add(Math.Round(latMomentY, 6));
                                orientationsList.Add(Math.Round(latMomentZ, 6));
                            }

                            if (mapPrintOcc != identity)
                            {
                                printOk = false;
                                Point mainPointOcc = otherOccBodies.MassProperties.PrincipleAxes.Origin; //new point the origin of MassProperties

                                Direction printDirXRot = Direction.Create(printDirXOcc.X, printDirXOcc.Y, printDirXOcc.Z);
                                Direction printDirYRot = Direction.Create(printDirYOcc.X, printDirYOcc.Y, printDirYOcc.Z);

                                Line axisX = Line.Create(mainPointOcc, printDirXRot);
                                Line axisY = Line.Create(mainPointOcc, printDirYRot);

                                ITrimmedCurve myBounded1 = CurveSegment.Create(axisX, Interval.Create(0, 0.5));
                                ITrimmedCurve myBounded2 = CurveSegment.Create(axisY, Interval.Create(0, 0.5));

                                // A candidate whose directions are not perpendicular shows a
                                // message and is skipped uncounted.
                                if (!printDirXRot.IsPerpendicular(printDirYRot))
                                {
                                    MessageBox.Show("pas perpendiculaire");
                                    continue;
                                }

                                printDirOcc = Frame.Create(mainPointOcc, printDirXRot, printDirYRot);
                                Matrix matrix = Matrix.CreateMapping(printDirOcc).Inverse;

                                Matrix mapping = Matrix.CreateMapping(printDir).Inverse;

                                Body shapeDrawOcc = otherOccBodies.Master.Shape.Copy();
                                DesignBody bodyDrawnOcc = DesignBody.Create(part, "copyref placement", shapeDrawOcc);

                                bodyDrawnOcc.Transform(mapPrintOcc);
                                bodyDrawnOcc.Transform(matrix);

                                Line axisXOcc = Line.Create(Point.Origin, Frame.World.DirX);
                                Line axisYOcc = Line.Create(Point.Origin, Frame.World.DirY);
                                Line axisZOcc = Line.Create(Point.Origin, Frame.World.DirZ);

                                latMomentXOcc = bodyDrawnOcc.MassProperties.GetMoment(axisXOcc);
                                latMomentYOcc = bodyDrawnOcc.MassProperties.GetMoment(axisYOcc);
                                latMomentZOcc = bodyDrawnOcc.MassProperties.GetMoment(axisZOcc);

                                double X1Ox = bodyDrawnOcc.MassProperties.PrincipleAxes.DirX.X;
                                double X1Oy = bodyDrawnOcc.MassProperties.PrincipleAxes.DirX.Y;
                                double X1Oz = bodyDrawnOcc.MassProperties.PrincipleAxes.DirX.Z;

                                double Y1Ox = bodyDrawnOcc.MassProperties.PrincipleAxes.DirY.X;
                                double Y1Oy = bodyDrawnOcc.MassProperties.PrincipleAxes.DirY.Y;
                                double Y1Oz = bodyDrawnOcc.MassProperties.PrincipleAxes.DirY.Z;

                                double Z1Ox = bodyDrawnOcc.MassProperties.PrincipleAxes.DirZ.X;
                                double Z1Oy = bodyDrawnOcc.MassProperties.PrincipleAxes.DirZ.Y;
                                double Z1Oz = bodyDrawnOcc.MassProperties.PrincipleAxes.DirZ.Z;

                                orientationsListOcc.Add(Math.Round(latMomentXOcc, 6));
                                orientationsListOcc.Add(Math.Round(latMomentYOcc, 6));
                                orientationsListOcc.Add(Math.Round(latMomentZOcc, 6));
                            }

                            // Sorting makes the comparison ignore which axis carries which moment:
                            // for example 2.5, 0.4, 2.5 and 0.4, 2.5, 2.5 both become 0.4, 2.5,
                            // 2.5 and match.
                            orientationsList.Sort();
                            orientationsListOcc.Sort();

                            bool orientationsListIdentical = orientationsList.SequenceEqual(orientationsListOcc);
                            if (orientationsListIdentical == true)
                            {
                                // A match adds the candidate's component to the group, raises the
                                // count, and marks its part ok and Occ, so it is skipped later
                                // both as an outer body and as a candidate.
                                componentsOccList.Add(otherBodyComponentOcc);

                                treatedIdsList.Add(body);
                                bodyOcc = bodyOcc + 1;
                                CustomPartProperty.Create(otherBodyComponentOcc.Content.Master, "done", "ok");
                                if (otherBodyComponentOcc.Content.Master.CustomProperties.ContainsKey("Occ"))
                                {
                                    otherBodyComponentOcc.Content.Master.CustomProperties["Occ"].Value = "True";
                                }
                                else
                                {
                                    CustomPartProperty.Create(otherBodyComponentOcc.Content.Master, "Occ", "True");
                                }
                            }
                        }
                        // Written after every candidate, so the final value is the count after the
                        // last one; for example two matches give Qty 3 and the name qty3 on this
                        // component and on both matched ones.
                        if (compoOfBody.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            compoOfBody.Content.Master.CustomProperties["Qty"].Value = bodyOcc;
                            compoOfBody.Master.Name = "qty" + bodyOcc.ToString();
                        }
                        else
                        {
                            CustomPartProperty.Create(compoOfBody.Content.Master, "Qty", bodyOcc);
                            compoOfBody.Master.Name = "qty" + bodyOcc.ToString();
                        }
                        // Every component matched so far gets the same Qty and name, keeping the
                        // whole group consistent with the latest count.
                        foreach (IComponent componentOcc in componentsOccList)
                        {
                            if (componentOcc.Content.Master.CustomProperties.ContainsKey("Qty"))
                            {
                                componentOcc.Content.Master.CustomProperties["Qty"].Value = bodyOcc;
                                componentOcc.Master.Name = "qty" + bodyOcc.ToString();
                            }
                            else
                            {
                                CustomPartProperty.Create(componentOcc.Content.Master, "Qty", bodyOcc);
                                componentOcc.Master.Name = "qty" + bodyOcc.ToString();
                            }
                        }

                        foreach (IComponent compoToDel in componentsToDelete)
                        {
                            compoToDel.Delete();
                        }
                    }
                }
                else
                {
                    continue;
                }
                // Covers a body with no same-volume candidate. If no candidate reached the write
                // inside the loop, for example when no other body shares its layer, Qty 1 and the
                // name qty1 are set here.
                if (!occColor)//only set to 1 if no other occurence is found
                {
                    if (compoOfBody.Content.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        compoOfBody.Content.Master.CustomProperties["Qty"].Value = bodyOcc;
                        compoOfBody.Master.Name = "qty" + bodyOcc.ToString();
                    }
                    else
                    {
                        CustomPartProperty.Create(compoOfBody.Content.Master, "Qty", bodyOcc);
                        compoOfBody.Master.Name = "qty" + bodyOcc.ToString();
                    }
                }
                // Every main-part body missing from the snapshot is deleted, which removes the
                // measurement copies made for this body before the next one is measured.
                ICollection<DesignBody> bodiesToDlete = part.Bodies.Except(partBodies).ToList();
                foreach (IDesignBody Delete in bodiesToDlete)

                {
                    Delete.Delete();
                }
            }
            
            // Drops the selection that was set while each body was measured.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }
    }
}
