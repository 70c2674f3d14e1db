/*
 * Cuts a repeated pattern of slots between two selected cylindrical faces, all inside one
 * WriteBlock task. The length, quantity and gap are read from the option controls, and each is
 * divided by 1000. The code finds the edge of face 1 nearest the click point and the smallest-area
 * face on that edge. On that face's two circular edges it builds two closed profiles from arcs
 * joined by lines, with the second profile wider by the gap. It extrudes both profiles, rotates
 * them around the edge's axis once per quantity step, subtracts copies of the second from the
 * second body and unites copies of the first into the first body. Temporary datums and coordinate
 * systems are deleted at the end.
 */
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
    class JunctionPiquageOptionsValidateCapsule : CommandCapsule
    {

        /// <summary>
        /// The tool guide button in the options tool looks up this exact name.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionPiquageOptionsValidate";

        public JunctionPiquageOptionsValidateCapsule()
            : base(CommandName, "PiquageOptionsValidate", Resources.JunctionPiquage, Resources.ProfilConnectHint)
        {
        }

        /// <summary>
        /// Uses the same license-or-trial gate as the options command: the command is disabled
        /// unless one of the checks returns 0, and it stays disabled after a licensing exception.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var licensingStatus = LexActivator.IsLicenseGenuine();
                var resultInt = LexActivator.IsTrialGenuine();

                if (licensingStatus == 0 || resultInt == 0)
                {
                    string msg = "License is activated: " + licensingStatus;
                    command.IsEnabled = true;
                }
                else
                {
                    string errMsg = "License is not activated: " + licensingStatus;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                string errMsg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(errMsg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            JunctionPiquageValidate();            
        }

        private static void JunctionPiquageValidate()
        {
            // SpaceClaim API document changes must run inside a write block, so all creation,
            // subtraction and deletion below is grouped into this single named task.
            WriteBlock.ExecuteTask("Weldments_v25r1.JunctionPiquageValidate"  , (Task)(() =>
            {
                var window = Window.ActiveWindow;
                var part = window.Document.MainPart;
                // Scaled by 1000; for example, a spin value of 20 becomes 0.02.
                double JunctionPiquageLength = JunctionPiquageLengthSpinBox.Value/1000;
                int JunctionPiquageQty = JunctionPiquageQtySpinBox.Value;
                double JunctionPiquageGap;
                // TryParse uses the current culture, so the accepted decimal separator depends on
                // the user's settings. Text that does not parse stops the task before any geometry
                // is created.
                if (!double.TryParse(JunctionPiquageGapTextBox.Command.Text, out JunctionPiquageGap))
                {
                    MessageBox.Show("Le jeu doit être une valeur numérique");
                    return;
                }
                JunctionPiquageGap = JunctionPiquageGap/1000;

                var Select = window.ActiveContext.Selection;
                // The selection is copied into an indexable list, so the order of the first two
                // items decides which face is face 1 and which is face 2.
                var List = new System.Collections.Generic.List<IDocObject>();

                foreach (var io in Select)
                {
                    List.Add(io);
                }

                // verification que les deux faces sont cylindriques
                if (List.Count < 2 || !(List[0] is IDesignFace) || !(List[1] is IDesignFace))
                {
                    MessageBox.Show("Sélectionner deux faces cylindriques");
                    return;
                }
                var Face1Input = List[0] as IDesignFace;
                var Face2Input = List[1] as IDesignFace;
                var Parent1 = Face1Input.Parent;
                var Parent2 = Face2Input.Parent;
                var masterBody1 = Parent1.Master.Shape;
                var masterBody2 = Parent2.Master.Shape;
                var part1 = Parent1.Master.Parent;
                var part2 = Parent2.Master.Parent;


                // The cylinder test compares the geometry type name. If it fails, only a message
                // is shown, and the else branch that does all the geometry work is skipped.
                if (Face1Input.Shape.Geometry.GetType().Name != "Cylinder")
                {
                    MessageBox.Show("La sélection 1 doit être une face cylindrique");

                }
                else if (Face2Input.Shape.Geometry.GetType().Name != "Cylinder")
                {
                    MessageBox.Show("La sélection 2 doit être une face cylindrique");
                }
                else
                {
                    // detecte le milieu de la face sur le coté axial (partie avec ouverture)
                    // recupere le point wolrd de la face 1
                    if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(List[0] as IDesignFace).HasValue)
                    {
                        MessageBox.Show("Sélectionner deux faces cylindriques");
                        return;
                    }
                    // This is the world-space point where the user picked face 1, and it drives
                    // the edge search below.
                    var pointinterieur = Window.ActiveWindow.ActiveContext.GetSelectionPoint(List[0] as IDesignFace).Value;

                    IDesignEdge EdgeFace1 = null;
                    double distanceToCenter = double.PositiveInfinity;
                    var cl = Face1Input.Edges;
                    double alphadeg = Double.PositiveInfinity;
                    double alpha = 0;
                    // trouve l'edge de la face 1 le plus proche de la projection du point selectionné sur la face sur cette edge (le point projeté sur l'edge est le point central de la face)
                    foreach (var edge in cl)
                    {
                        CurveEvaluation result = edge.Shape.ProjectPoint(pointinterieur);
                        double distance = (result.Point.Vector - pointinterieur.Vector).Magnitude;
                        if (distance < distanceToCenter)
                        {
                            distanceToCenter = distance;
                            EdgeFace1 = edge;
                        }

                    }

                    var ListOfFaces = EdgeFace1.Faces;
                    var ListOfTempsurface = new System.Collections.Generic.List<double>();
                    IDesignFace closerface = null;
                    double distance2 = Double.PositiveInfinity;
                    

                    // Among the faces that share that edge, keeps the one with the smallest area;
                    // distance2 holds that running minimum area.
                    foreach (var i in ListOfFaces)
                    {
                        var surfacetest = i.Shape.Area;
                        if (surfacetest < distance2)
                        {
                            distance2 = surfacetest;
                            closerface = i;
                        }
                    }


                    // The first two edges of that face are used as i1 and i2, and arcs are built
                    // only from those that are circles.
                    var ListOfFacesEdges = closerface.Edges;
                    var RecupEdges1 = ListOfFacesEdges.ToArray();
                    var i1 = RecupEdges1[0];
                    var i2 = RecupEdges1[1];
                    CurveSegment arcedge1 = null;
                    CurveSegment arcedge2 = null;
                    CurveSegment arcedgea1 = null;
                    CurveSegment arcedgea2 = null;
                    CurveSegment arcedgea3 = null;
                    CurveSegment arcedgea4 = null;
                    CurveSegment arcedgeb1 = null;
                    CurveSegment arcedgeb2 = null;

                    double length1 = RecupEdges1[0].Shape.Length;
                    double diameter1 = Face1Input.Shape.GetGeometry<Cylinder>().Radius*2;
                    // Arc length divided by radius gives the angle in radians. With length 0.02,
                    // diameter 0.1 and gap 0.002, angleb1 = 0.4 and angleb2 = 0.021/0.05 = 0.42.
                    // The inner arcs then span ±0.2 rad and the outer arcs span ±0.21 rad.
                    var angleb1 = JunctionPiquageLength/(diameter1/2);
                    var angleb2 = (JunctionPiquageLength + JunctionPiquageGap/2)/(diameter1/2);
                    var anglea1 = -0.5*angleb2;
                    var anglea2 = 0.5*angleb2;
                    var angleb3 = -0.5*angleb1;
                    var angleb4 = 0.5*angleb1;

                 



                    if (i1.Shape.Geometry.GetType().Name == "Circle")
                    {
                        var cir1 = i1.Master.Shape.Geometry;
                        // The arc is centred on parameter 0 of the master circle, so both edges'
                        // arcs sit at the same angular position when their circles share a
                        // parameterization.
                        arcedge1 = CurveSegment.Create(cir1, Interval.Create(angleb3, angleb4));
                    }
                    if (i2.Shape.Geometry.GetType().Name == "Circle")
                    {
                        var cir1 = i2.Master.Shape.Geometry;
                        arcedge2 = CurveSegment.Create(cir1, Interval.Create(angleb3, angleb4));
                    }


                    // If arcedge1's start is nearer arcedge2's end, the arcs run in opposite
                    // directions. The first arc's ends are then swapped before the two straight
                    // lines join matching ends, so the loop closes without the lines crossing.
                    if ((arcedge1.StartPoint - arcedge2.StartPoint).Magnitude > (arcedge1.StartPoint - arcedge2.EndPoint).Magnitude)
                    {
                        var reversearc = arcedge1.CreateReversedCopy();
                        arcedgea1 = CurveSegment.Create(reversearc.StartPoint, arcedge2.StartPoint);
                        arcedgea2 = CurveSegment.Create(reversearc.EndPoint, arcedge2.EndPoint);


                    }
                    if ((arcedge1.StartPoint - arcedge2.StartPoint).Magnitude < (arcedge1.StartPoint - arcedge2.EndPoint).Magnitude)
                    {
                        arcedgea1 = CurveSegment.Create(arcedge1.StartPoint, arcedge2.StartPoint);
                        arcedgea2 = CurveSegment.Create(arcedge1.EndPoint, arcedge2.EndPoint);

                    }


                    if (i1.Shape.Geometry.GetType().Name == "Circle")
                    {

                        var cir1 = i1.Master.Shape.Geometry;
                        arcedgeb1 = CurveSegment.Create(cir1, Interval.Create(anglea1, anglea2), true);
                    }
                    if (i2.Shape.Geometry.GetType().Name == "Circle")
                    {
                        var cir1 = i2.Master.Shape.Geometry;
                        arcedgeb2 = CurveSegment.Create(cir1, Interval.Create(anglea1, anglea2), true);
                    }

                    // Pairs the ends of the wider arcs the same way to close the second loop.
                    if ((arcedgeb1.StartPoint - arcedgeb2.StartPoint).Magnitude > (arcedgeb1.StartPoint - arcedgeb2.EndPoint).Magnitude)
                    {
                        var reversearc = arcedgeb1.CreateReversedCopy();
                        arcedgea3 = CurveSegment.Create(reversearc.StartPoint, arcedgeb2.StartPoint);
                        arcedgea4 = CurveSegment.Create(reversearc.EndPoint, arcedgeb2.EndPoint);
                        
                        
                    }
                    if ((arcedgeb1.StartPoint - arcedgeb2.StartPoint).Magnitude < (arcedgeb1.StartPoint - arcedgeb2.EndPoint).Magnitude)
                    {
                        arcedgea3 = CurveSegment.Create(arcedgeb1.StartPoint, arcedgeb2.StartPoint);
                        arcedgea4 = CurveSegment.Create(arcedgeb1.EndPoint, arcedgeb2.EndPoint);

                    }

                    var ListOfFaces2 = Face2Input.Parent.Faces;
                    var distance4 = Double.PositiveInfinity;
                    var ListOfTempsurface2 = new System.Collections.Generic.List<double>();
                    var Radius2 = Face2Input.Shape.GetGeometry<Cylinder>().Radius;

                    // Whether the chosen face is reversed sets the sign of the extrusion. The
                    // extrusion distance is the radius of cylinder 2; for example, radius 0.03 on
                    // a face that is not reversed gives -0.03.
                    var TranformouvertureToYAxis1 = closerface.Shape.IsReversed;
                    var TranformouvertureToYAxis2 = Face2Input.Shape.IsReversed;


                    // verifie si les deux faces sont du meme coté (verifie aussi les sens des edges)
                    var angle1 = 0.0;
                    var angle2 = 0.0;

                    if (!TranformouvertureToYAxis1)
                    {
                        angle1 = -Radius2;
                        angle2 = -Radius2;
                    }


                    if (TranformouvertureToYAxis1)
                    {
                        angle1 = Radius2;
                        angle2 = Radius2;
                    }

                    // Each profile is a closed loop made of two arcs and the two lines that join
                    // them.
                    var Profile1Complexe = new System.Collections.Generic.List<ITrimmedCurve>();
                    var Profile2Complexe = new System.Collections.Generic.List<ITrimmedCurve>();
                    Profile1Complexe.Add(arcedge1);
                    Profile1Complexe.Add(arcedge2);
                    Profile1Complexe.Add(arcedgea1);
                    Profile1Complexe.Add(arcedgea2);

                    Profile2Complexe.Add(arcedgeb1);
                    Profile2Complexe.Add(arcedgeb2);
                    Profile2Complexe.Add(arcedgea3);
                    Profile2Complexe.Add(arcedgea4);




                    // recupere les pieces et les coordsystem
                    var PartOfComponent1 = List[0].GetAncestor<Component>();
                    var PartOfComponent2 = List[1].GetAncestor<Component>();
                    if (PartOfComponent1 == null || PartOfComponent2 == null)
                    {
                        MessageBox.Show("Les faces doivent appartenir à des composants");
                        return;
                    }

                    var CoordSystem1 = PartOfComponent1.Content.CoordinateSystems;
                    var CoordSystem2 = PartOfComponent2.Content.CoordinateSystems;

                    var frame = new System.Collections.Generic.List<Frame>();

                    CoordinateSystem coorssystemalign1 = null;
                    var createdCoords = new System.Collections.Generic.List<CoordinateSystem>();

                    // frame[0] and frame[1] are indexed later, so the two components together need
                    // at least two coordinate systems.
                    if (CoordSystem1.Count() + CoordSystem2.Count() < 2)
                    {
                        MessageBox.Show("Les composants doivent contenir des systèmes de coordonnées");
                        return;
                    }

                    // creer des nouveaux coords en laissant les faces de coté
                    foreach (var iCoordSystem in CoordSystem1)
                    {
                        frame.Add(iCoordSystem.Frame);
                        createdCoords.Add(CoordinateSystem.Create(PartOfComponent1.Content.Master, "coord1", iCoordSystem.Frame));
                    }
                    foreach (var iCoordSystem in CoordSystem2)
                    {
                        frame.Add(iCoordSystem.Frame);
                        coorssystemalign1 = CoordinateSystem.Create(PartOfComponent2.Content.Master, "coord2", iCoordSystem.Frame);
                        createdCoords.Add(coorssystemalign1);
                    }

                    // cree des matrix leurs permettent que la cylindrifiéé soit sur le bon axe
                    var mapping = Matrix.CreateMapping(frame[0]);
                    var mapping2 = Matrix.CreateMapping(frame[1]);
                    var placementequivalent = PartOfComponent1.TransformToMaster;
                    var placement = (PartOfComponent1.Master.Placement);
                    var placement2 = (PartOfComponent2.Master.Placement);





                    // sketche le plan a partir du plan de la face  
                    var plan1 = closerface.Shape.GetGeometry<Plane>();
                    var datumplan = DatumPlane.Create(part1, "monplan", plan1);
                    datumplan.Transform(placement.Inverse);


                    // sketche des deux profiles simples
                    Profile profile1 = new Profile(datumplan.Shape.Geometry, Profile1Complexe);
                    Profile profile2 = new Profile(datumplan.Shape.Geometry, Profile2Complexe);

                    // extrusion des profiles simples

                    var extrudeprofile1 = Body.ExtrudeProfile(profile1, angle1);
                    var extrudeprofile2 = Body.ExtrudeProfile(profile2, angle2);


                    //offset de la face

                    var faces = extrudeprofile2.Faces;

                    // All faces of the wider extrusion are offset by the gap before it is
                    // positioned and used for cutting.
                    extrudeprofile2.OffsetFaces(faces, JunctionPiquageGap);

                    // set dans la position de la face de référence
                    extrudeprofile2.Transform(mapping);
                    extrudeprofile2.Transform(placement2.Inverse);

                    // sketche axe de rotation
                    var axetemp = EdgeFace1.Shape.GetGeometry<Circle>().Axis;
                    var axe1 = DatumLine.Create(part, "AxeTenon", axetemp);
                    axe1.Transform(mapping.Inverse);

                    var axe2 = DatumLine.Create(part2, "AxeMortaise", axetemp);
                    axe2.Transform(placement2.Inverse);

                    //recupere angle entre les tenons
                    var Angle = 6.28319/JunctionPiquageQty;


                    Body bodyprofiletrimmed1 = null;
                    Body bodyprofiletrimmed2 = null;

                    // A surface body is built from face 2's master cylinder over its UV box. It is
                    // added as a design body in part 1, and a copy is subtracted from the first
                    // body.
                    var DesignCylinder = Body.CreateSurfaceBody(Face2Input.Master.Shape.Geometry, Face2Input.Master.Shape.BoxUV);
                    var SupprCylinder = DesignBody.Create(Parent1.Master.Parent, "CylinderSurface", DesignCylinder);
                    Parent1.Master.Shape.Subtract(DesignCylinder.Copy());


                    var enumerableOfQties = System.Linq.Enumerable.Range(1, JunctionPiquageQty);

                    var tempbodies = new System.Collections.Generic.List<Body>();

                    // fait les trous en soustrayant les profilés dans l'objet visé
                    foreach (var idcreatehtee in enumerableOfQties)
                    {
                        //info transformation
                        var matrix = Matrix.CreateRotation(axe1.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>(), Angle);
                        var matrix2 = Matrix.CreateRotation(axe2.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>(), Angle);

                        // applique la transformation sur les profiles simples
                        bodyprofiletrimmed1 = extrudeprofile1.Copy();
                        var body1 = DesignBody.Create(part1, "tenon", bodyprofiletrimmed1);
                        extrudeprofile1.Transform(matrix);
                        bodyprofiletrimmed2 = extrudeprofile2.Copy();
                        var body2 = DesignBody.Create(part2, "mortaise", bodyprofiletrimmed2);
                        extrudeprofile2.Transform(matrix2);

                        // Every rotated copy of the wider profile is cut from the second body. The
                        // narrower copies are collected here and united only once, after the loop.
                        masterBody2.Subtract(bodyprofiletrimmed2.Copy());
                        tempbodies.Add(bodyprofiletrimmed1.Copy());

                    }
                    // Unites all collected copies into the first body in a single operation.
                    Parent1.Master.Shape.Unite(tempbodies);

                    // The temporary axes, copied coordinate systems and datum plane are removed.
                    // The solid changes and the design bodies named in the loop remain.
                    axe1.Delete();
                    axe2.Delete();
                    foreach (var createdCoord in createdCoords)
                    {
                        createdCoord.Delete();
                    }

                    datumplan.Delete();
                }
            }));
        }

        private static System.Collections.Generic.ICollection<IDesignFace> SelectedFace
        {
            get
            {
                var window = Window.ActiveWindow;
                // Returns an empty array when there is no active window; otherwise it returns the
                // faces in the current selection.
                return window == null ? new IDesignFace[0] : window.ActiveContext.GetSelection<IDesignFace>();
            }
        }
    }
}
