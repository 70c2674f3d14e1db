/*
 * Builds one plate body on each selected planar face, sized by the typed length, width and
 * thickness from the Platine spin boxes, which are read as millimetres and scaled to metres. Four
 * optional bolt holes are placed relative to the typed plate size. Four optional venting holes
 * reuse the radii of the selected face's own circular edges and are placed within the face's UV
 * box. Optional rounds go on the plate's straight edges that run along the face normal. A saved
 * setting sends each plate either to a new classified component on the "plate" layer or into the
 * root part, from which a script command moves it into a component. All edits run in a single
 * write task.
 */
using System;
using System.Drawing;
using System.Windows;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.Drawing;
using System.Collections.Generic;
using System.Linq;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.AddInLibrary;

namespace SpaceClaim.Api.V22.Examples
{
    internal class PlatineValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.PlatineValidate";

        public PlatineValidateCapsule()
          : base(CommandName, Properties.Resources.InsertTubeProfilValidateText, Resources.Validate, Properties.Resources.InsertTubeProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // The command is enabled when at least one design face is selected; other kinds of
            // selected objects are dropped by OfType inside the task.
            command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.GetAllSelectedIDesignFaces().Count >= 1;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            PlatineValidate();
        }

        private static void PlatineValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window dw = Window.ActiveWindow;
            Part root = dw.Document.MainPart;

            // The "plate" layer is looked up, or created before the task starts, using the colour
            // from the CB_color_plateText setting. A layer that already exists keeps its own
            // colour.
            Layer layerPlate = doc.GetLayer("plate");
            Color color = Settings.Default.CB_color_plateText;
            if (layerPlate == null) { layerPlate = Layer.Create(doc, "plate", color); }

            // run the UI interaction in a SpaceClaim task to allow undo/redo etc.
            WriteBlock.ExecuteTask(CommandName, new Task(delegate
            {
                // The delegate runs once inside the write task, and each planar face in the
                // selection yields one plate.
                if (dw == null) return;
                Part part = dw.Document.MainPart;
                System.Diagnostics.Debug.Assert(part != null, "part != null");
                // Each spin box value is multiplied by 0.001 to turn millimetres into metres, and
                // the diameter is halved into a radius: a diameter of 18 gives 0.009.
                double databoxL = PlatineLongueurSpinBox.Value * 0.001;
                double databoxW = PlatineLargeurSpinBox.Value * 0.001;
                double databoxH = PlatineHauteurSpinBox.Value * 0.001;
                double databoxHole = PlatineDiametreSpinBox.Value * 0.001 / 2;
                double databoxFillet = PlatineRayonSpinBox.Value * 0.001;
                double databoxDist = PlatineDistSpinBox.Value * 0.001;
                Window w = Window.ActiveWindow;
                ICollection<IDocObject> selectedObjects = w.ActiveContext.Selection;
                List<IDocObject> newSelection = new List<IDocObject>();
                IDesignFace iDFace = null;

                // OfType keeps only design faces, so the loop body needs no cast and no null
                // check.
                foreach (IDesignFace enumerator in selectedObjects.OfType<IDesignFace>())
                {
                    iDFace = enumerator;
                    List<double> BoxSize = new List<double>();
                    Point p_c = iDFace.Shape.GetBoundingBox(Matrix.Identity).Center;
                    double sizeX = iDFace.Shape.GetBoundingBox(Matrix.Identity).Size.X;
                    double sizeY = iDFace.Shape.GetBoundingBox(Matrix.Identity).Size.Y;
                    double sizeZ = iDFace.Shape.GetBoundingBox(Matrix.Identity).Size.Z;
                    BoxSize.Add(sizeX);
                    BoxSize.Add(sizeY);
                    BoxSize.Add(sizeZ);
                    BoxSize.Sort();
                    // After Sort and Reverse, BoxSize holds the face's bounding box extents from
                    // largest to smallest; a 300 by 200 mm face lying in XY gives 0.3, 0.2, 0.
                    BoxSize.Reverse();
                    //Variable Box contient la bouding box de la face sélectionnée.
                    double x = iDFace.Shape.BoxUV.RangeU.Span;
                    // x and y are the face's own U and V spans. The plate outline does not use
                    // them; only the venting holes are placed with them.
                    double y = iDFace.Shape.BoxUV.RangeV.Span;

                    // get extremites
                    PointUV p_orig = iDFace.Shape.BoxUV.Center;
                    Plane surf = iDFace.Shape.GetGeometry<Plane>();
                    // Only planar faces go on. GetGeometry<Plane> yields null for any other
                    // surface, and such faces are skipped.
                    if (surf == null) continue;

                    // on applique la longueur (U) et la largeur (V) saisies.
                    Profile box = new RectangleProfile(surf, databoxL, databoxW, p_orig, 0);
                    // Execute the profile at required height
                    ITrimmedSurface bodyTS = iDFace.Shape;
                    // The sign of the extrusion distance follows the face's reversed flag, so the
                    // plate is extruded along the face normal: 12 mm gives 0.012 on a non-reversed
                    // face and -0.012 on a reversed one.
                    Boolean isReversed = bodyTS.IsReversed;
                    Double vecterHeight = 0;
                    if (isReversed == false) { vecterHeight = databoxH; }
                    if (isReversed == true) { vecterHeight = -databoxH; }

                    List<ITrimmedCurve> edgesList = new List<ITrimmedCurve>();

                    // Percage.
                    double centerU = iDFace.Shape.BoxUV.Center.U;
                    double centerV = iDFace.Shape.BoxUV.Center.V;
                    if (PlatinePercageCheckBox.Command.IsChecked)
                    {
                        // Bolt hole centres are placed from the typed plate size, not from the
                        // face size. With L 0.3, W 0.2 and a distance of 0.025 about a centre at
                        // (0, 0), hole 1 lands at (-0.125, -0.075) and hole 4 at (0.125, 0.075).
                        PointUV hole1PointUV = PointUV.Create(centerU - databoxL / 2 + databoxDist, centerV - databoxW / 2 + databoxDist);
                        Profile hole1 = new CircleProfile(surf, databoxHole, hole1PointUV, 0);
                        PointUV hole2PointUV = PointUV.Create(centerU - databoxL / 2 + databoxDist, centerV + databoxW / 2 - databoxDist);
                        Profile hole2 = new CircleProfile(surf, databoxHole, hole2PointUV, 0);
                        PointUV hole3PointUV = PointUV.Create(centerU + databoxL / 2 - databoxDist, centerV - databoxW / 2 + databoxDist);
                        Profile hole3 = new CircleProfile(surf, databoxHole, hole3PointUV, 0);
                        PointUV hole4PointUV = PointUV.Create(centerU + databoxL / 2 - databoxDist, centerV + databoxW / 2 - databoxDist);
                        Profile hole4 = new CircleProfile(surf, databoxHole, hole4PointUV, 0);
                        // link the profiles
                        foreach (ITrimmedCurve edge in hole1.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                        foreach (ITrimmedCurve edge in hole2.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                        foreach (ITrimmedCurve edge in hole3.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                        foreach (ITrimmedCurve edge in hole4.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                    }

                    if (PlatineHoleDegazageCheckBox.Command.IsChecked)
                    {
                        // The radius of every circular edge on the selected face is collected and
                        // sorted in ascending order. Edges with any other geometry are ignored.
                        ICollection<IDesignEdge> edges = iDFace.Edges;
                        List<double> rayons = new List<double>();
                        double distance = 0;
                        foreach (IDesignEdge edge in edges)
                        {
                            Circle circleGeom = edge.Shape.GetGeometry<Circle>();
                            if (circleGeom != null) { rayons.Add(circleGeom.Radius); }
                        }
                        rayons.Sort();
                        // With fewer than five circular edges, no venting holes are added.
                        // Otherwise the smallest radius sizes the four new holes, and the fifth
                        // smallest sets their inset from the face's UV box corners.
                        if (rayons.Count >= 5)
                        {

                        // Worked example: radii 0.004, 0.004, 0.004, 0.004 and 0.02, with spans
                        // 0.3 by 0.2 centred at (0, 0), give holes of radius 0.004 whose first
                        // centre sits at (-0.13, -0.08).
                        PointUV hole1PointUV = PointUV.Create(centerU - x / 2 + rayons[4], centerV - y / 2 + rayons[4]);
                        Profile hole1 = new CircleProfile(surf, rayons[0], hole1PointUV, 0);
                        PointUV hole2PointUV = PointUV.Create(centerU - x / 2 + rayons[4], centerV + y / 2 - rayons[4]);
                        Profile hole2 = new CircleProfile(surf, rayons[0], hole2PointUV, 0);
                        PointUV hole3PointUV = PointUV.Create(centerU + x / 2 - rayons[4], centerV - y / 2 + rayons[4]);
                        Profile hole3 = new CircleProfile(surf, rayons[0], hole3PointUV, 0);
                        PointUV hole4PointUV = PointUV.Create(centerU + x / 2 - rayons[4], centerV + y / 2 - rayons[4]);
                        Profile hole4 = new CircleProfile(surf, rayons[0], hole4PointUV, 0);
                        foreach (ITrimmedCurve edge in hole1.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                        foreach (ITrimmedCurve edge in hole2.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                        foreach (ITrimmedCurve edge in hole3.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                        foreach (ITrimmedCurve edge in hole4.Boundary)
                        {
                            edgesList.Add(edge);
                        }
                        }
                    }

                    // The outer rectangle is added after any circles. Because the profile combines
                    // every loop on the same plane, circles lying inside the rectangle become
                    // holes through the extruded plate.
                    foreach (ITrimmedCurve edge in box.Boundary)
                    {
                        edgesList.Add(edge);
                    }
                    //Concatenate des profils.
                    Profile profile = new Profile(surf, edgesList);

                    // usage of commands object for the purpose of the extrude
                    Body tbody = Body.ExtrudeProfile(profile, vecterHeight);

                    // Ajout congé
                    if (PlatineCongeCheckBox.Command.IsChecked)
                    {
                        List<KeyValuePair<Edge, EdgeRound>> edges = new List<KeyValuePair<Edge, EdgeRound>>();
                        FixedRadiusRound round = new FixedRadiusRound(databoxFillet);

                        foreach (Edge edge in tbody.Edges)
                        {
                            // Edges whose geometry is exactly of type Circle are passed over
                            // before the straight-edge test.
                            if (edge.Geometry.GetType() == typeof(Circle)) { continue; }

                            // A round is applied only to straight edges parallel to the plane
                            // normal whose adjacent faces are all planar, which on a rectangular
                            // plate means its corner edges.
                            if (edge.Geometry is Line line && line.Direction.IsParallel(surf.Frame.DirZ) && edge.Faces.All(f => f.Geometry is Plane))
                            {
                                edges.Add(new KeyValuePair<Edge, EdgeRound>(edge, round));
                            }
                        }
                        // Every collected edge is rounded in one call with the same fixed radius
                        // taken from the spin box.
                        tbody.RoundEdges(edges);
                    }
                    DesignBody Plates = null;
                    Part part2 = null;
                    // The two checks on checkBoxPlatineScript are opposite cases, so exactly one
                    // placement path runs for each plate.
                    if (Settings.Default.checkBoxPlatineScript.Equals(false))
                    {
                        part2 = Part.Create(doc, "Platine");
                        IComponent component = Component.Create(root, part2);
                        // The component's master part is tagged with classification "platine". Its
                        // Longueur property joins the raw spin box values as LxWxH, for example
                        // 300x200x12.
                        CustomPartProperty.Create(component.Content.Master, "classification", "platine");
                        CustomPartProperty.Create(component.Content.Master, "Longueur", PlatineLongueurSpinBox.Value.ToString() + "x" + PlatineLargeurSpinBox.Value.ToString() + "x" + PlatineHauteurSpinBox.Value.ToString());
                        // Create Platine DesignBody
                        Plates = DesignBody.Create(part2, Properties.Resources.PlatineText, tbody);
                        // Set layer body
                        Plates.Layer = layerPlate;
                    }

                    if (Settings.Default.checkBoxPlatineScript.Equals(true))
                    {
                        Plates = DesignBody.Create(root, Properties.Resources.PlatineText, tbody);
                        newSelection.Clear();
                        newSelection.Add(Plates);
                        // The new body is made the only selection because the script's
                        // MoveBodiesToComponent acts on Selection.GetActive().
                        Window.ActiveWindow.ActiveContext.Selection = newSelection;
                        ScriptEnvironment test =
                          ScriptEnvironment.GetOrCreate(false);
                        Boolean b = test.RunCommand(
                           "result = ComponentHelper.MoveBodiesToComponent(Selection.GetActive())");
                    }
                }
            }));
        }
    }
}
