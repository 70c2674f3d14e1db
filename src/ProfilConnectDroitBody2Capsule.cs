/*
 * Moves the picked end faces of two selected bodies by a distance measured between each body's own
 * parallel planar faces, so that the two profiles meet, and shows the command only when a
 * LexActivator license or trial check passes. OnUpdate enables the command only with a genuine
 * license or trial and exactly two selected objects. OnExecute then reads the two bodies, finds
 * planar faces along each body's longest edge, and picks the planar face nearest to where the user
 * clicked on each body. All geometry changes are applied to the bodies' masters. Two cases follow,
 * depending on whether the picked faces point the same way in world space: a taper plus offset, or
 * offsets alone. A "coupe" text attribute written on the picked faces carries state from one run
 * to the next.
 */
using System;
using SpaceClaim.Api.V22.Extensibility;
using System.Diagnostics;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Action = System.Action;
using Environment = System.Environment;
using Path = System.IO.Path;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Window = SpaceClaim.Api.V22.Window;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that the host application creates and updates; geometry work happens only in
    /// OnExecute, after OnUpdate has enabled it.
    /// </summary>
    class ProfilConnectDroitBody2Capsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the command is registered; the constructor passes it to the base
        /// class with the text, image and hint resources.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectDroitBody2";
        
        public ProfilConnectDroitBody2Capsule()
            : base(CommandName, Properties.Resources.ProfilConnectDroitBodyText, Properties.Resources.ProfilConnectDroitBody, Properties.Resources.ProfilConnectDroitBodyHint)
        {
        }

        /// <summary>
        /// The command starts disabled; OnUpdate decides the real enabled state afterwards.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabling first means any early exit, including the exception handler below, leaves
            // the command off.
            command.IsEnabled = false;

            try
            {
                // Product data and product id must be set before the status queries below can be
                // answered; LA_USER scopes activation to the current user.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                //Get license status
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                // A return value of 0 from either query counts as success, so a valid trial alone
                // is enough to enable the command.
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                //Enable command if license is genuine or in trial period

                if ((isLicenseGenuine == 0) || (isTrialGenuine == 0))
                {
                    String result = "License is activated: " + isLicenseGenuine;
                    // Exactly two selected objects are required because OnExecute reads the first
                    // two selection entries by index.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    String result = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // After an activation error the command stays disabled, as set at the top of the
                // method, and the user sees the error code and message.
                string info = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(info);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {

            // Relies on the active window that OnUpdate required before enabling the command.
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            var selection = window.ActiveContext.Selection;

            var listBody = new List<IDocObject>();
            var listSolides = new List<IDocObject>();

            // Copying the selection into a list gives index access; the first enumerated object is
            // treated as body1 and the second as body2.
            foreach (IDocObject obj in selection)
            {
                listBody.Add(obj);
            }
            // A body inside a component stores its master geometry in local coordinates, and the
            // master placement maps it to world space; a top-level body uses Identity instead.
            IComponent body1 = listBody[0].GetAncestor<IComponent>();
            IComponent body2 = listBody[1].GetAncestor<IComponent>();

            Matrix placement_body1 = body1 != null ? body1.Master.Placement : Matrix.Identity;
            Matrix placement_body2 = body2 != null ? body2.Master.Placement : Matrix.Identity;

            IDesignBody design_body1;
            IDesignBody design_body2;

            design_body1 = listBody[0] as IDesignBody;
            design_body2 = listBody[1] as IDesignBody;
            // Both selected objects must themselves be design bodies; a face or edge selection
            // stops here with the message and changes nothing.
            if (design_body1 == null || design_body2 == null)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }

            ICollection<IDocObject> listFacesBody1 = new List<IDocObject>();
            ICollection<IDocObject> listFacesBody2 = new List<IDocObject>();

            IDesignFace selectedPlate = null;
            IDesignFace selectedTuyau = null;

            #region Sélection des edges les plus longues des bodies -> début comparaison des plans
            // The longest edge of each body is taken to run along the profile. The strict
            // comparison keeps the first edge met among equal lengths, and an edge of zero length
            // is never chosen because tmp_length starts at 0.
            ICollection<IDesignEdge> edges_body1 = design_body1.Edges;
            var tmp_length = 0.0;
            IDesignEdge maxEdge_body1 = null;
            foreach (IDesignEdge idesignedge in edges_body1)
            {
                var edge_length = idesignedge.Shape.Length;
                if (edge_length > tmp_length)
                {
                    tmp_length = edge_length;
                    maxEdge_body1 = idesignedge;
                }
            }
            ICollection<IDesignEdge> edges_body2 = design_body2.Edges;
            tmp_length = 0.0;
            IDesignEdge maxEdge_body2 = null;
            foreach (IDesignEdge idesignedge in edges_body2)
            {
                var edge_length = idesignedge.Shape.Length;
                if (edge_length > tmp_length)
                {
                    tmp_length = edge_length;
                    maxEdge_body2 = idesignedge;
                }
            }
            // These are the faces that meet along the longest edge.
            ICollection<IDesignFace> faces_body1 = maxEdge_body1.Faces;

            ICollection<IDesignFace> faces_body2 = maxEdge_body2.Faces;
            #endregion

            // comparaison des plans pour permettre la jointure
            var Planes_facesbody1 = new List<IDesignFace>();
            var Planes_facesbody2 = new List<IDesignFace>();
            double currentLongDist = 0.0;
            IDesignFace facefacesbody1 = null;
            IDesignFace MasterBodyLong = null;
            foreach (var facebody1 in faces_body1)
            {
                // Only faces whose geometry type name is the Plane class are kept; cylindrical or
                // other curved faces along the edge are skipped.
                var type_geometrie = facebody1.Shape.Geometry.ToString();
                if (type_geometrie != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }
                else
                {
                    Planes_facesbody1.Add(facebody1);
                }
            }

            // The first planar face along body1's longest edge becomes the reference face; its
            // normal at parameter (0,0) is the direction that other faces are compared against in
            // the same-direction case.
            MasterBodyLong = Planes_facesbody1.ToArray()[0];

            var evalfacesbody1 = MasterBodyLong.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            var planenormaldefacebody1 = evalfacesbody1.Normal.UnitVector.Direction;

            foreach (var facebody2 in faces_body2)
            {
                var type_geometrie = facebody2.Shape.Geometry.ToString();
                if (type_geometrie != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }
                else
                {
                    Planes_facesbody2.Add(facebody2);
                }
            }

            // The faces around the first planar face of each body are the candidates for the face
            // the user meant.
            var tmp_faces_body1 = Planes_facesbody1.ToArray()[0].AdjacentFaces;
            var tmp_faces_body2 = Planes_facesbody2.ToArray()[0].AdjacentFaces;

            #region  obtention des faces sélectionnées par l'utilisateur
            // obtention des faces sélectionnées par l'utilisateur
            var selPoint = Window.ActiveWindow.ActiveContext.GetSelectionPoint(design_body1);
            // The point where the user clicked on each body decides which face to act on; if
            // either body has no such point, the command ends without changes.
            if (!selPoint.HasValue) return;
            var selectionPoint = selPoint.Value;
            IDesignFace selectedface_body1 = null;

            double min_dist = Double.PositiveInfinity;
            foreach (IDesignFace temp in tmp_faces_body1)
            {
                var type_geometrie = temp.Shape.Geometry.ToString();
                if (type_geometrie != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }
                else
                {
                    // Projecting the click point onto each planar candidate and keeping the
                    // smallest distance selects the clicked face or the nearest planar one. For
                    // example, a click 0.1 from face A and 5 from face B picks face A.
                    var temp_eval = temp.Shape.ProjectPoint(selectionPoint);
                    var dist = (temp_eval.Point.Vector - selectionPoint.Vector).Magnitude;
                    if (dist < min_dist)
                    {
                        min_dist = dist;
                        selectedface_body1 = temp;
                    }
                }
            }


            // The same nearest-face search is repeated for body2 with its own click point, after
            // min_dist is reset.
            selPoint = Window.ActiveWindow.ActiveContext.GetSelectionPoint(design_body2);
            if (!selPoint.HasValue) return;
            selectionPoint = selPoint.Value;
            IDesignFace selectedface_body2 = null;

            min_dist = Double.PositiveInfinity;
            foreach (IDesignFace temp in tmp_faces_body2)
            {
                var type_geometrie = temp.Shape.Geometry.ToString();
                if (type_geometrie != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }
                else
                {
                    var temp_eval = temp.Shape.ProjectPoint(selectionPoint);
                    var dist = (temp_eval.Point.Vector - selectionPoint.Vector).Magnitude;
                    if (dist < min_dist)
                    {
                        min_dist = dist;
                        selectedface_body2 = temp;
                    }
                }
            }

            foreach (IDesignFace temp in listFacesBody2)
            {
                var temp_eval = temp.Shape.ProjectPoint(selectionPoint);
                var dist = (temp_eval.Point.Vector - selectionPoint.Vector).Magnitude;
                if (dist < min_dist)
                {
                    min_dist = dist;
                    selectedface_body2 = temp;
                }
            }
            #endregion

            #region definition du plan pour pouvoir effectuer la jointure par la suite
            var faces = new List<SpaceClaim.Api.V22.Modeler.Face>();
            var facesBody2 = new List<SpaceClaim.Api.V22.Modeler.Face>();

            // The modeler operations act on master shapes, so the face lists hold the master
            // faces, which are in the master's local coordinates.
            faces.Add(selectedface_body1.Master.Shape);
            facesBody2.Add(selectedface_body2.Master.Shape);

            var plane = MasterBodyLong.Shape.GetGeometry<Plane>();
            var planeTube = Planes_facesbody2.ToArray()[0].Shape.GetGeometry<Plane>();

            double maxtransition = 0.0;

            // The normals of the picked faces are compared in world space by transforming each
            // master plane with its body's placement. Equal Z directions mean the two faces point
            // the same way. The test is exact equality of directions.
            if (selectedface_body1.Master.Shape.GetGeometry<Plane>().CreateTransformedCopy(placement_body1).Frame.DirZ == selectedface_body2.Master.Shape.GetGeometry<Plane>().CreateTransformedCopy(placement_body2).Frame.DirZ)
            {
                var faces_body = design_body1.Faces;
                var planedistance = new List<double>();

                // Collects the distance from the reference face to every other planar face of
                // body1 whose normal is parallel to it. Zero distances are dropped, such as the
                // one from the reference face to itself.
                foreach (var facebody in faces_body)
                {
                    var type_geometrie = facebody.Shape.Geometry.GetType().Name;
                    if (type_geometrie != "Plane")
                    {
                        continue;
                    }
                    else
                    {
                        var eval = facebody.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        var planenormale = eval.Normal.UnitVector.Direction;
                        // currentDist is reset for each face, so every positive distance is kept
                        // in the list.
                        double currentDist = 0.0;
                        if (planenormale.IsParallel(planenormaldefacebody1))
                        {
                            var distance = facebody.Shape.GetClosestSeparation(MasterBodyLong.Shape).Distance;
                            if (distance > 0)
                            {
                                if (distance > currentDist)
                                {
                                    currentDist = distance;
                                    planedistance.Add(distance);
                                }
                            }
                        }
                    }
                }

                // Sorting ascending and then reversing puts the largest distance first. For
                // example, distances 12.5, 40 and 25 give a maxtransition of 40, the greatest
                // spacing between parallel planar faces of body1.
                planedistance.Sort();
                planedistance.Reverse();
                maxtransition = planedistance[0];

                // апликация трансформации
                design_body1.Master.Shape.TaperFaces(faces, MasterBodyLong.Shape.GetGeometry<Plane>().CreateTransformedCopy(placement_body1.Inverse), 0d);
                // Each picked face is tapered at zero angle about the plane of the first planar
                // face along its body's longest edge: the reference face for body1, and its body2
                // counterpart here. The occurrence plane is brought into the master's local space
                // with the inverse placement before use.
                design_body2.Master.Shape.TaperFaces(facesBody2, Planes_facesbody2.ToArray()[0].Shape.GetGeometry<Plane>().CreateTransformedCopy(placement_body2.Inverse), 0d);
                // Body2's picked face is then moved by -maxtransition, opposite to the direction
                // of a positive offset.
                design_body2.Master.Shape.OffsetFaces(facesBody2, -maxtransition);

                // setting text attributes to distinquish faces
                selectedface_body1.Master.SetTextAttribute("coupe", "DroiteLong");
                // The tags mark body1's face as DroiteLong and body2's face as DroiteCourt; the
                // other branch reads them on a later run to choose the offset signs.
                selectedface_body2.Master.SetTextAttribute("coupe", "DroiteCourt");
            }
            else // angle entre les deux plans != 0
            {

                // The frame origins are read from the master planes in each body's local
                // coordinates and compared exactly; the two blocks below test opposite conditions,
                // so exactly one of them runs.
                var origin1touse = selectedface_body1.Master.Shape.GetGeometry<Plane>().Frame.Origin;
                var origin2touse = selectedface_body2.Master.Shape.GetGeometry<Plane>().Frame.Origin;
                var firstFrame = selectedface_body1.Master.Shape.GetGeometry<Plane>().Frame;
                var secondFrame = selectedface_body1.Master.Shape.GetGeometry<Plane>().Frame;

                #region
                if (origin1touse != origin2touse)
                {
                    string test = "junction existante";
                    var facesbody2 = design_body2.Faces;
                    var planedistance2 = new List<double>();
                    // Distances here are measured from body1's picked face to each planar face of
                    // body2 that is parallel to it, keeping only positive ones.
                    var eval_body2 = selectedface_body1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    var planenormale = eval_body2.Normal.UnitVector.Direction;
                    foreach (var facebody2 in facesbody2)
                    {
                        var type_geometrie = facebody2.Shape.Geometry.GetType().Name;
                        if (type_geometrie != "Plane")
                        {
                            continue;
                        }
                        else
                        {
                            var eval = facebody2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            var planenormalebody2 = eval.Normal.UnitVector.Direction;
                            double currentDist = 0.0;
                            if (planenormalebody2.IsParallel(planenormale))
                            {
                                var distance = facebody2.Shape.GetClosestSeparation(selectedface_body1.Shape).Distance;
                                if (distance > 0)
                                {
                                    if (distance > currentDist)
                                    {
                                        currentDist = distance;
                                        planedistance2.Add(distance);
                                    }
                                }
                            }
                        }
                    }

                    planedistance2.Sort();
                    planedistance2.Reverse();
                    // An empty list means body2 has no planar face parallel to and apart from the
                    // picked face; the command stops with the message and changes nothing.
                    if (planedistance2.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                        return;
                    }
                    maxtransition = planedistance2[0];

                    #region Outil de ceinture de sécurité --> ajout de la transition oblique entre les deux sections


                    // coupe1 keeps the value read before either block runs, so at most one block
                    // applies even though each block rewrites the tag. DroiteLong moves body1's
                    // face by -maxtransition and body2's face by +maxtransition, then swaps the
                    // tags; DroiteCourt does the reverse.
                    if (selectedface_body1.Master.TryGetTextAttribute("coupe", out var coupe1))
                    {
                        if (coupe1 == "DroiteLong")
                        {
                            design_body1.Master.Shape.OffsetFaces(faces, -maxtransition);
                            design_body2.Master.Shape.OffsetFaces(facesBody2, maxtransition);

                            // attributes attribution to avoid applying the taper function twice. On par du principe qu'selectedface_body1 possede les proprietes geométrique maximum
                            // plans de la section la plus grande
                            selectedface_body1.Master.SetTextAttribute("coupe", "DroiteCourt");
                            selectedface_body2.Master.SetTextAttribute("coupe", "DroiteLong");
                        }
                        if (coupe1 == "DroiteCourt")
                        {
                            design_body1.Master.Shape.OffsetFaces(faces, +maxtransition);
                            design_body2.Master.Shape.OffsetFaces(facesBody2, -maxtransition);
                            selectedface_body1.Master.SetTextAttribute("coupe", "DroiteLong");
                            selectedface_body2.Master.SetTextAttribute("coupe", "DroiteCourt");
                        }

                    }

                    // This is reached only when body1's face had no tag at the start. The face is
                    // tagged DroiteLong and moved by +maxtransition, while body2's face below gets
                    // only its tag and no offset.
                    if (!selectedface_body1.Master.TryGetTextAttribute("coupe", out var coupebfourth))
                    {
                        selectedface_body1.Master.SetTextAttribute("coupe", "DroiteLong");
                        design_body1.Master.Shape.OffsetFaces(faces, maxtransition);
                    }

                    if (!selectedface_body2.Master.TryGetTextAttribute("coupe", out var coupebsix))
                    {
                        selectedface_body2.Master.SetTextAttribute("coupe", "DroiteCourt");
                    }
                    #endregion

                }

                #endregion

                #region

                // Uses the same distance search as the block above, with the same stop when no
                // parallel planar face is found.
                if (origin1touse == origin2touse)
                {
                    {
                        string test = "No junction";
                        var facesbody2 = design_body2.Faces;
                        var planedistance2 = new List<double>();
                        var eval_body2 = selectedface_body1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        var planenormale = eval_body2.Normal.UnitVector.Direction;
                        foreach (var facebody2 in facesbody2)
                        {
                            var type_geometrie = facebody2.Shape.Geometry.GetType().Name;
                            if (type_geometrie != "Plane")
                            {
                                continue;
                            }
                            else
                            {
                                var eval = facebody2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                                var planenormalebody2 = eval.Normal.UnitVector.Direction;
                                double currentDist = 0.0;
                                if (planenormalebody2.IsParallel(planenormale))
                                {
                                    var distance = facebody2.Shape.GetClosestSeparation(selectedface_body1.Shape).Distance;
                                    if (distance > 0)
                                    {
                                        if (distance > currentDist)
                                        {
                                            currentDist = distance;
                                            planedistance2.Add(distance);
                                        }
                                    }
                                }
                            }
                        }

                        planedistance2.Sort();
                        planedistance2.Reverse();
                        if (planedistance2.Count == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                            return;
                        }
                        maxtransition = planedistance2[0];
                    }

                    #region
                    // A missing tag, or the literal value "null", is replaced with the default
                    // pair DroiteLong and DroiteCourt. Unlike the block above, existing tags do
                    // not change the signs here: body1 always moves by +maxtransition and body2 by
                    // -maxtransition.
                    if (!selectedface_body1.Master.TryGetTextAttribute("coupe", out var coupeUn) || coupeUn == "null")
                    {
                        selectedface_body1.Master.SetTextAttribute("coupe", "DroiteLong");
                    }

                    if (!selectedface_body2.Master.TryGetTextAttribute("coupe", out var coupeDeux) || coupeDeux == "null")
                    {
                        selectedface_body2.Master.SetTextAttribute("coupe", "DroiteCourt");
                    }

                    design_body1.Master.Shape.OffsetFaces(faces, maxtransition);
                    design_body2.Master.Shape.OffsetFaces(facesBody2, -maxtransition);
                    #endregion
                }

                // Clearing the selection makes OnUpdate see zero selected objects, so the command
                // stays disabled until two objects are selected again.
                Window.ActiveWindow.ActiveContext.Selection = null;
                #endregion
            }
            #endregion

        }

        /// <summary>
        /// Returns the design faces selected in the active window, or an empty array when no window
        /// is open.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace { get { return Window.ActiveWindow?.ActiveContext.GetSelection<IDesignFace>() ?? new IDesignFace[0]; } }
    }
}
