/*
 * Implements three two-object weld junction commands that move planar tube end faces by a distance
 * measured from the model, guarded by a LexActivator licence check. For each command, OnUpdate
 * sets the product data and product ID, asks LexActivator whether the licence or the trial is
 * genuine, and enables the command only when one of them is and exactly two objects are selected.
 * OnExecute then measures the gap to move by: it keeps the positive separations between the first
 * face and those planar faces of the second body whose normal is parallel to it, and uses the
 * largest. The two straight-cut commands swap the "DroiteLong"/"DroiteCourt" tags between the two
 * faces as they move them. The T command first finds the tagged end faces nearest the user's
 * clicks, then shortens one face and tags it "T".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = System.Drawing.Point;
using SpaceClaim.Api.V22.Examples;
using System.Windows.Forms;

using System.Runtime.ConstrainedExecution;
using System.Security;
using System.ComponentModel;

using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    ///////////// BOUTONS DROIT /BISEAU /////////////

    internal class JunctionTubeDroitToBiseauCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionTubeDroitToBiseau";

        /// <summary>
        /// Takes its button text, image and hint from the same resource entries as
        /// JunctionTubeDroitToDroitCapsule, so the two buttons look alike.
        /// </summary>
        public JunctionTubeDroitToBiseauCapsule()
            : base(CommandName, Properties.Resources.ProfilConnectDroitBodyText, Resources.ProfilConnectDroitBody, Resources.ProfilConnectDroitBodyHint)
        {
        }

        /// <summary>
        /// The command starts disabled and becomes enabled only through OnUpdate.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        /// <summary>
        /// Sets IsEnabled to false before the try block. So the command stays disabled when the
        /// licence is not genuine, and also when LexActivator throws, because the catch block never
        /// enables it.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                // Product data and product ID are set again before every check, with the same
                // calls the activation window makes before it activates a key.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Check the LexActivator in detail
                int license_status_value = LexActivator.IsLicenseGenuine();
                int license_status_value_trial = LexActivator.IsTrialGenuine();
                // A status of 0 from either call counts as genuine. A valid trial therefore
                // enables the command even when there is no activated licence.
                if (license_status_value == 0 || license_status_value_trial == 0) //si la license est genuine. 0 équivaut à genuine. 
                {
                    string licensing_model_value = "License is activated: " + license_status_value;

                    // Requires exactly two selected objects. OnExecute indexes docObjs[0] and
                    // docObjs[1] without checking the count, so it depends on this condition.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string licensing_model_value = "License is not activated: " + license_status_value;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string licensing_model_value = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // LexActivator failures appear in a message box every time OnUpdate runs and
                // throws. IsEnabled is still false at that point.
                MessageBox.Show(licensing_model_value);
            }
        }

        /// <summary>
        /// Swaps a straight-cut pair. Face 1 and face 2 move in opposite directions by half the
        /// measured gap, their tags are exchanged, and the taper command is run again.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> docObjects = window.ActiveContext.Selection;
            List<IDocObject> docObjs = new List<IDocObject>();
            // The selection is copied into a list so its first and second entries can be read by
            // index. Face 1 is whichever object comes first in the selection's enumeration order.
            foreach (var item in docObjects)
            {
                docObjs.Add(item);
            }

            IComponent component1 = docObjs[0].GetAncestor<IComponent>();
            IComponent component2 = docObjs[1].GetAncestor<IComponent>();





            Matrix ccInitialDirection1 = component1 != null ? component1.Master.Placement : Matrix.Identity;
            Matrix ccInitialDirection2 = component2 != null ? component2.Master.Placement : Matrix.Identity;



            IDesignFace designFace1 = docObjs[0] as IDesignFace;
            IDesignFace designFace2 = docObjs[1] as IDesignFace;
            // Both selected objects have to be design faces, because the owning bodies and tags
            // are read from them.
            if (designFace1 == null || designFace2 == null)
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }
            IDesignBody designBody1 = designFace1.Parent;
            IDesignBody designBody2 = designFace2.Parent;
            Direction directionX = Direction.DirX;
            Direction directionY = Direction.DirY;
            Frame frame = Frame.World;
            ICollection<IDesignFace> faces = designBody2.Faces;
            List<double> distances = new List<double>();
            SurfaceEvaluation eval1 = designFace1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction Normtube1 = eval1.Normal.UnitVector.Direction;
            // Scans every face of body 2 and keeps the distances to face 1 that are candidates for
            // the offset.
            foreach (var i in faces)
            {
                // Only faces whose geometry type is named "Plane" are examined; all others are
                // skipped. Evaluating at UV (0,0) gives one normal for the whole face, which holds
                // only because the face is planar.
                if (i.Shape.Geometry.GetType().Name != "Plane")
                { }
                else
                {
                    SurfaceEvaluation eval = i.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction Normtube2 = eval.Normal.UnitVector.Direction;
                    double dist = 0;
                    if (Normtube2.IsParallel(Normtube1))
                    {
                        // dist is set back to 0 for each face, so every positive separation is
                        // added. Zero separations, such as the face of body 2 that touches face 1,
                        // are left out.
                        double distance = i.Shape.GetClosestSeparation(designFace1.Shape).Distance;
                        if (distance > 0)
                        {
                            if (distance > dist)
                            {
                                dist = distance;
                                distances.Add(distance);
                            }
                        }

                    }
                }
            }
            // Sorting then reversing puts the largest separation first.
            distances.Sort();
            distances.Reverse();
            // Worked example: parallel planar faces of body 2 at separations 0, 0.02 and 0.05 m
            // give the list [0.05, 0.02], so distance2 is 0.05. With no candidates, distance2 is 0
            // and the offsets below move nothing.
            double distance2 = distances.Count > 0 ? distances[0] : 0; // none for a mitre end, which stays as it is below



            ICollection<IDocObject> masters1 = new List<IDocObject>();
            ICollection<IDocObject> masters2 = new List<IDocObject>();
            List<Modeler.Face> ModelFaces1 = new List<Modeler.Face>();
            List<Modeler.Face> ModelFaces2 = new List<Modeler.Face>();
            ModelFaces1.Add(designFace1.Master.Shape);
            ModelFaces2.Add(designFace2.Master.Shape);
            string coupedid;
            // The tag is read only from face 1, and both tests compare the local coupedid. That
            // local keeps its value when the attribute is rewritten, so at most one branch runs
            // per click. A face without the "coupe" attribute leaves the command with no effect.
            if (designFace1.Master.TryGetTextAttribute("coupe", out coupedid))
            {
                if (coupedid == "DroiteLong")
                {
                    // With distance2 at 0.05, face 1 is offset by -0.025 and face 2 by +0.025. The
                    // tags are then swapped so that the next click reverses the move.
                    designBody1.Master.Shape.OffsetFaces(ModelFaces1, -distance2 / 2);
                    designBody2.Master.Shape.OffsetFaces(ModelFaces2, distance2 / 2);
                    designFace1.Master.SetTextAttribute("coupe", "DroiteCourt");
                    designFace2.Master.SetTextAttribute("coupe", "DroiteLong");
                    // The taper-faces command is run after the offsets and the new tags are in
                    // place, so that it sees the new state.
                    Command.Execute("Weldments_v25r1.JunctionBiseauTaperFaces");   //relaunch the change type button so that the face we chose to  modify reset and change according to this assembly.
                }
                if (coupedid == "DroiteCourt")
                {
                    designBody1.Master.Shape.OffsetFaces(ModelFaces1, distance2 / 2);
                    designBody2.Master.Shape.OffsetFaces(ModelFaces2, -distance2 / 2);
                    designFace1.Master.SetTextAttribute("coupe", "DroiteLong");
                    designFace2.Master.SetTextAttribute("coupe", "DroiteCourt");
                    Command.Execute("Weldments_v25r1.JunctionBiseauTaperFaces");
                }
            }
        }

        /// <summary>
        /// Returns the design faces selected in the active window, or an empty array when there is
        /// no active window.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
    }


    ///////////// T /////////////

    internal class JunctionTCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier of the T-junction command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionTubeDroitT";

        public JunctionTCapsule()
            : base(CommandName, Properties.Resources.JunctionTText, Resources.ProfilConnectBodySelDroitT, Resources.JunctionTTextHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        /// <summary>
        /// Uses the same licence and two-object gate as the other commands in this file. Here the
        /// two objects are expected to be bodies.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Check the LexActivator in detail
                int license_status_value = LexActivator.IsLicenseGenuine();
                int license_status_value_trial = LexActivator.IsTrialGenuine();
                if (license_status_value == 0 || license_status_value_trial == 0) //si la license est genuine. 0 équivaut à genuine. 
                {
                    string licensing_model_value = "License is activated: " + license_status_value;

                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string licensing_model_value = "License is not activated: " + license_status_value;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string licensing_model_value = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(licensing_model_value);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> docObjects = window.ActiveContext.Selection;
            List<IDocObject> docObjs = new List<IDocObject>();
            foreach (var item in docObjects)
            {
                docObjs.Add(item);
            }


            // The two selected objects are read as design bodies, in selection order.
            IDesignBody designbody1 = docObjs[0] as IDesignBody;
            IDesignBody designbody2 = docObjs[1] as IDesignBody;

            // GetSelectionPoint returns the picked point on each body. The command stops without a
            // message when either point is missing.
            Geometry.Point? selPoint1 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(designbody1);
            Geometry.Point? selPoint2 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(designbody2);
            if (!selPoint1.HasValue || !selPoint2.HasValue) return;
            Geometry.Point point1 = selPoint1.Value;
            Geometry.Point point2 = selPoint2.Value;
            ICollection<IDesignFace> designFaces1 = designbody1.Faces; //Get all the faces of the Parent.
            ICollection<IDesignFace> designFaces2 = designbody2.Faces;
            IDesignFace face1 = null;
            IDesignFace face2 = null;
            List<IDesignFace> desFaces1 = new List<IDesignFace>();
            List<IDesignFace> desFaces2 = new List<IDesignFace>();
            double distance1 = double.PositiveInfinity;
            double distance2 = double.PositiveInfinity;


            // Only faces whose "facetoconnect" text attribute is "oui" are candidates for the
            // junction on each body.
            foreach (var i in designFaces1)
            {
                string foundingid;
                if (i.Master.TryGetTextAttribute("facetoconnect", out foundingid))
                {
                    if (foundingid == "oui")
                    {
                        desFaces1.Add(i);
                    }
                }

            }
            foreach (var i in designFaces2)
            {
                string foundingid;
                if (i.Master.TryGetTextAttribute("facetoconnect", out foundingid))
                {
                    if (foundingid == "oui")
                    {
                        desFaces2.Add(i);
                    }
                }
            }
            // Projects the click point onto each candidate face and keeps the face nearest to it.
            // distance1 starts at positive infinity, so the first candidate is always taken.
            foreach (var i in desFaces1)
            {
                SurfaceEvaluation eval = i.Shape.ProjectPoint(point1);
                double res = (eval.Point.Vector - point1.Vector).Magnitude;
                if (res < distance1)
                {
                    distance1 = res;
                    face1 = i;
                }
            }
            foreach (var i in desFaces2)
            {
                SurfaceEvaluation eval = i.Shape.ProjectPoint(point2);
                double res = (eval.Point.Vector - point2.Vector).Magnitude;
                if (res < distance2)
                {
                    distance2 = res;
                    face2 = i;
                }
            }
            // A null face means that body had no face tagged "oui".
            if (face1 == null || face2 == null)
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }
            List<IDocObject> faceSelected = new List<IDocObject>();
            faceSelected.Add(face1);
            faceSelected.Add(face2);
            // The selection is replaced by the two chosen faces and then read back. From here on
            // docObjs[0] is used as the face to shorten.
            window.ActiveContext.Selection = faceSelected;




            docObjects = window.ActiveContext.Selection;
            docObjs = new List<IDocObject>();
            foreach (var item in docObjects)
            {
                docObjs.Add(item);
            }

            IComponent component1 = docObjs[0].GetAncestor<IComponent>();
            IComponent component2 = docObjs[1].GetAncestor<IComponent>();


            IDesignFace designFace1 = docObjs[0] as IDesignFace;
            IDesignFace designFace2 = docObjs[1] as IDesignFace;
            Direction directionX = Direction.DirX;
            Direction directionY = Direction.DirY;
            Frame frame = Frame.World;
            ICollection<IDesignFace> faces = designbody2.Faces;
            List<double> distances = new List<double>();
            // The normal of face 1 is taken at UV (0,0), as in the straight-cut commands. The scan
            // below runs over the faces of body 2.
            SurfaceEvaluation eval1 = designFace1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction Normtube1 = eval1.Normal.UnitVector.Direction;
            foreach (var i in faces)
            {
                if (i.Shape.Geometry.GetType().Name != "Plane")
                { }
                else {
                    SurfaceEvaluation eval = i.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction Normtube2 = eval.Normal.UnitVector.Direction;
                    double dist = 0;
                    if (Normtube2.IsParallel(Normtube1))
                    {
                        double distance = i.Shape.GetClosestSeparation(designFace1.Shape).Distance;
                        if (distance > 0)
                        {
                            if (distance > dist)
                            {
                                dist = distance;
                                distances.Add(distance);
                            }
                        }

                    }
                }
            }
            distances.Sort();
            distances.Reverse();
            // With no parallel planar face of body 2 at a positive separation, there is nothing to
            // shorten by, so a message is shown and the command stops.
            if (distances.Count == 0)
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }
            double distanceMax = distances[0];
            List<Modeler.Face> ModelFaces1 = new List<Modeler.Face>();
            ModelFaces1.Add(designFace1.Master.Shape);
            // Face 1 is moved by the full largest gap, not half of it. For example, separations of
            // 0.01 and 0.04 m give an offset of -0.04.
            designbody1.Master.Shape.OffsetFaces(ModelFaces1, -distanceMax);
            // The "T" tag records the cut type. The straight-cut swap commands act only on
            // "DroiteLong" and "DroiteCourt", so a face tagged "T" does not change when they run.
            designFace1.Master.SetTextAttribute("coupe", "T");
            // Clearing the selection leaves the count at zero, so OnUpdate disables the command
            // until two objects are selected again.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }

        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
    }


    ///////////// DROIT/DROIT /////////////

    internal class JunctionTubeDroitToDroitCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier of the straight-to-straight swap command. It shares its button resources with
        /// JunctionTubeDroitToBiseauCapsule.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionTubeDroitToDroit";

        public JunctionTubeDroitToDroitCapsule()
            : base(CommandName, Properties.Resources.ProfilConnectDroitBodyText, Resources.ProfilConnectDroitBody, Resources.ProfilConnectDroitBodyHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        /// <summary>
        /// Uses the same licence and two-object gate, applied to two selected faces.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Check the LexActivator in detail
                int license_status_value = LexActivator.IsLicenseGenuine();
                int license_status_value_trial = LexActivator.IsTrialGenuine();
                if (license_status_value == 0 || license_status_value_trial == 0) //si la license est genuine. 0 équivaut à genuine. 
                {
                    string licensing_model_value = "License is activated: " + license_status_value;

                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string licensing_model_value = "License is not activated: " + license_status_value;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string licensing_model_value = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(licensing_model_value);
            }
        }

        /// <summary>
        /// Swaps a straight-cut pair like the mitre variant, but moves each face by the full
        /// measured gap and does not run the taper command afterwards.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> docObjects = window.ActiveContext.Selection;
            List<IDocObject> docObjs = new List<IDocObject>();
            foreach (var item in docObjects)
            {
                docObjs.Add(item);
            }

            IComponent component1 = docObjs[0].GetAncestor<IComponent>();
            IComponent component2 = docObjs[1].GetAncestor<IComponent>();





            Matrix ccInitialDirection1 = component1 != null ? component1.Master.Placement : Matrix.Identity;
            Matrix ccInitialDirection2 = component2 != null ? component2.Master.Placement : Matrix.Identity;



            IDesignFace designFace1 = docObjs[0] as IDesignFace;
            IDesignFace designFace2 = docObjs[1] as IDesignFace;
            if (designFace1 == null || designFace2 == null)
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }
            IDesignBody designBody1 = designFace1.Parent;
            IDesignBody designBody2 = designFace2.Parent;
            Direction directionX = Direction.DirX;
            Direction directionY = Direction.DirY;
            Frame frame = Frame.World;
            ICollection<IDesignFace> faces = designBody2.Faces;
            List<double> distances = new List<double>();
            SurfaceEvaluation eval1 = designFace1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction Normtube1 = eval1.Normal.UnitVector.Direction;
            foreach (var i in faces)
            {
                if (i.Shape.Geometry.GetType().Name != "Plane")
                { }
                else
                {
                    SurfaceEvaluation eval = i.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction Normtube2 = eval.Normal.UnitVector.Direction;
                    double dist = 0;
                    if (Normtube2.IsParallel(Normtube1))
                    {
                        double distance = i.Shape.GetClosestSeparation(designFace1.Shape).Distance;
                        if (distance > 0)
                        {
                            if (distance > dist)
                            {
                                dist = distance;
                                distances.Add(distance);
                            }
                        }

                    }
                }
            }
            distances.Sort();
            distances.Reverse();
            // When no parallel planar face at a positive separation is found, distance2 is 0, so
            // the DroiteLong and DroiteCourt branches change only the tags.
            double distance2 = distances.Count > 0 ? distances[0] : 0; // none for a mitre: its message below



            ICollection<IDocObject> masters1 = new List<IDocObject>();
            ICollection<IDocObject> masters2 = new List<IDocObject>();
            List<Modeler.Face> ModelFaces1 = new List<Modeler.Face>();
            List<Modeler.Face> ModelFaces2 = new List<Modeler.Face>();
            ModelFaces1.Add(designFace1.Master.Shape);
            ModelFaces2.Add(designFace2.Master.Shape);
            string coupedid;
            if (designFace1.Master.TryGetTextAttribute("coupe", out coupedid))
            {
                // A face tagged "null" gets a message. None of the other tests match "null", so no
                // geometry changes.
                if (coupedid == "null") {
                    MessageBox.Show("Please apply a junction before switch");
                }
                if (coupedid == "DroiteLong")
                {
                    // With distance2 at 0.03, face 1 moves by -0.03 and face 2 by +0.03, and the
                    // tags are swapped. A second click sends both faces back.
                    designBody1.Master.Shape.OffsetFaces(ModelFaces1, -distance2);
                    designBody2.Master.Shape.OffsetFaces(ModelFaces2, distance2);
                    designFace1.Master.SetTextAttribute("coupe", "DroiteCourt");
                    designFace2.Master.SetTextAttribute("coupe", "DroiteLong");
                }
                if (coupedid == "DroiteCourt")
                {
                    designBody1.Master.Shape.OffsetFaces(ModelFaces1, distance2);
                    designBody2.Master.Shape.OffsetFaces(ModelFaces2, -distance2);
                    designFace1.Master.SetTextAttribute("coupe", "DroiteLong");
                    designFace2.Master.SetTextAttribute("coupe", "DroiteCourt");
                }
                // A face tagged "Biseau" is not handled here; the user gets a message and no
                // geometry changes.
                if (coupedid == "Biseau")
                {
                    MessageBox.Show("Not for angle cut");
                }
            }
            // The selection is cleared once the command has run, including when no branch matched
            // or the face had no "coupe" tag.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }

        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
    }

}
