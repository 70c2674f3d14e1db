/*
 * Extends two selected tube bodies so that they meet, and runs only while a Cryptlex license or
 * trial reports as genuine. On each body it picks the face tagged "facetoconnect" = "oui" that
 * lies nearest the click point on that body. It then measures the gaps between those faces and the
 * planar faces of the other body that are parallel to them. The first body's face is offset by the
 * largest gap found on the second body, and the second body's face by the smallest gap found on
 * the first. Both faces are then tagged with a "coupe" value, which later runs read to refuse a
 * second junction on the same slave body.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using Point = SpaceClaim.Api.V22.Geometry.Point;

using Microsoft.Win32;

using Cryptlex;
using File = System.IO.File;


namespace SpaceClaim.Api.V22.Examples
{
    class JunctionTubeDroitConnectExtendCapsule : CommandCapsule
    {
        
        /// <summary>
        /// Command identifier under which SpaceClaim registers this capsule.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionTubeDroitConnectExtend";

        /// <summary>
        /// The three resources supply the command's text, image and hint, in that order.
        /// </summary>
        public JunctionTubeDroitConnectExtendCapsule()
            : base(
                CommandName,
                Properties.Resources.JunctionExtendText,
                Properties.Resources.ProfilConnectCoinBody,
                Properties.Resources.JunctionExtendHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the button stays greyed out until OnUpdate has checked the
            // license and the selection.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Called when SpaceClaim refreshes the UI, so the license is checked again on every
        /// refresh. Because IsEnabled is cleared first, a LexActivatorException leaves the command
        /// disabled after its message box is shown.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Disable the command by default
            command.IsEnabled = false;

            try
            {
                // Product data and product ID are set on every call, before the genuineness checks
                // below read the license state.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int IsLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                if (IsLicenseGenuine == LexStatusCodes.LA_OK || IsTrialGenuine == LexStatusCodes.LA_OK)
                {
                    string Dsf = "License is activated: " + IsLicenseGenuine;
                    // Only the count of selected objects is checked here. OnExecute is where the
                    // selection is confirmed to be two bodies.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string Dsf = "License is not activated: " + IsLicenseGenuine;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // handle the exception

                string eret = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(eret);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> docObjects = window.ActiveContext.Selection;
            List<IDocObject> SelectedObjects = new List<IDocObject>();
            foreach (IDocObject docObject in docObjects) SelectedObjects.Add(docObject);

            // Selection order decides the roles: the first item is the master and the second is
            // the slave. If either item is not a body, the command returns without any message.
            IDesignBody master = SelectedObjects[0] as IDesignBody;
            IDesignBody slave = SelectedObjects[1] as IDesignBody;
            if (master == null || slave == null) return;

            // Each body needs a pick point, because the connecting face is chosen by its distance
            // from where the user clicked.
            if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(master).HasValue || !Window.ActiveWindow.ActiveContext.GetSelectionPoint(slave).HasValue) return;
            Point premierSelectionPoint = Window.ActiveWindow.ActiveContext.GetSelectionPoint(master).Value;
            Point secondSelectionPoint = Window.ActiveWindow.ActiveContext.GetSelectionPoint(slave).Value;

            ICollection<IDesignFace> masterFaces = master.Faces;
            ICollection<IDesignFace> slaveFaces = slave.Faces;
            IDesignFace masterFace = null;
            IDesignFace slaveFace = null;

            List<IDesignFace> masterFacesToConnect = new List<IDesignFace>();
            List<IDesignFace> slaveFacesToConnect = new List<IDesignFace>();

            double masterdistance = double.PositiveInfinity;
            double slavedistance = double.PositiveInfinity;

            // Only faces carrying the text attribute "facetoconnect" with the value "oui" are
            // candidates on the master body.
            foreach (IDesignFace face in masterFaces)
            {

                if (face.Master.TryGetTextAttribute("facetoconnect", out string tex))
                {
                    if (tex == "oui")
                    {
                        masterFacesToConnect.Add(face);
                    }
                }

            }

            // If any slave face already has a "coupe" of DroiteLong, DroiteCourt, Biseau or T, the
            // command stops before any geometry is changed. The same loop collects the slave's
            // "facetoconnect" candidates.
            foreach (IDesignFace slaveface in slaveFaces)
            {

                if (slaveface.Master.TryGetTextAttribute("coupe", out string tex))
                {
                    if (tex == "DroiteLong" || tex == "DroiteCourt" || tex == "Biseau" || tex == "T")
                    {
                        System.Windows.Forms.MessageBox.Show("Junction already applied");
                        return;
                    }
                    
                }

                if (slaveface.Master.TryGetTextAttribute("facetoconnect", out tex))
                {
                    if (tex == "oui")
                    {
                        slaveFacesToConnect.Add(slaveface);
                    }
                }

            }

            // Each candidate is measured by projecting the pick point onto the face and taking the
            // distance between the two points. For example, a face 2 mm from the click beats one
            // 30 mm away. Because the comparison is strict, the first face wins a tie.
            foreach (IDesignFace faceconnect in masterFacesToConnect)
            {

                SurfaceEvaluation centrefacemasteroppo = (faceconnect.Shape.ProjectPoint(premierSelectionPoint));
                double disMaster = ((centrefacemasteroppo.Point.Vector) - premierSelectionPoint.Vector).Magnitude;
                if (disMaster < masterdistance)
                {
                    masterdistance = disMaster;
                    masterFace = faceconnect;
                }

            }

            foreach (IDesignFace faceconnect in slaveFacesToConnect)
            {

                SurfaceEvaluation centrefaceslaveoppo = (faceconnect.Shape.ProjectPoint(secondSelectionPoint));
                double disSlave = ((centrefaceslaveoppo.Point.Vector) - secondSelectionPoint.Vector).Magnitude;
                if (disSlave < slavedistance)
                {
                    slavedistance = disSlave;
                    slaveFace = faceconnect;
                }

            }

            // If either body has no tagged face, nothing is selected or changed.
            if (masterFace == null || slaveFace == null) return;
            List<IDocObject> ListFaceSelected = new List<IDocObject>();
            ListFaceSelected.Add(masterFace);
            ListFaceSelected.Add(slaveFace);
            // The two chosen faces replace the body selection and are read back, so premierFace
            // and secondFace are taken by position from what the selection returns.
            window.ActiveContext.Selection = ListFaceSelected;

            docObjects = window.ActiveContext.Selection;
            SelectedObjects = new List<IDocObject>();
            foreach (IDocObject docObject in docObjects) SelectedObjects.Add(docObject);


            IComponent componentPremier = SelectedObjects[0].GetAncestor<IComponent>();
            IComponent componentSecond = SelectedObjects[1].GetAncestor<IComponent>();


            IDesignFace premierFace = SelectedObjects[0] as IDesignFace;
            IDesignFace secondFace = SelectedObjects[1] as IDesignFace;


            Matrix translatePremier = master.TransformToMaster;
            Matrix translateSecond = slave.TransformToMaster;

            Direction X, Y;
            X = Direction.DirX;
            Y = Direction.DirY;
            Frame world = Frame.World;

            List<double> briquesains = new List<double>();
            List<double> briquesensibles = new List<double>();

            // The normal is evaluated at UV (0,0). It is used only to test parallelism against
            // planar faces of the other body.
            SurfaceEvaluation surfaceEvaluationmaster = premierFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction masterdirecteur = surfaceEvaluationmaster.Normal.UnitVector.Direction;

            SurfaceEvaluation surfaceEvaluationslave = secondFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction slavedirecteur = surfaceEvaluationslave.Normal.UnitVector.Direction;

            List<SpaceClaim.Api.V22.Modeler.Face> listPremierFaceToOffset = new List<SpaceClaim.Api.V22.Modeler.Face>();
            List<SpaceClaim.Api.V22.Modeler.Face> listSecondFaceToOffset = new List<SpaceClaim.Api.V22.Modeler.Face>();

            // The faces given to OffsetFaces are master shapes, so the offset changes the master
            // geometry of each body.
            listPremierFaceToOffset.Add(premierFace.Master.Shape);
            listSecondFaceToOffset.Add(secondFace.Master.Shape);


            // For each planar slave face parallel to the master face, the gap is the distance from
            // the master plane's origin to its projection on that face. Coplanar faces give 0 and
            // are skipped.
            foreach (IDesignFace face in slaveFaces)
            {
                #region if cylindrique
                // Non-planar faces are skipped by their type name, because the code below casts
                // the geometry to Plane.
                if ((face.Shape.Geometry).GetType().Name != "Plane") continue;
                #endregion

                SurfaceEvaluation surfaceevaluationtest = (face.Shape.Geometry as Plane).Evaluate(PointUV.Create(0, 0));
                Direction normaldirfaces = surfaceevaluationtest.Normal.UnitVector.Direction;

                double facelengthmax = 0;

                #region Longueur de la face select max

                #region if parallele
                if (normaldirfaces.IsParallel(masterdirecteur)){ 
                    SurfaceEvaluation centrefacemasteroppo = ((face.Shape.Geometry as Plane).ProjectPoint((premierFace.Shape.Geometry as Plane).Frame.Origin));
                    double disMaster = ((centrefacemasteroppo.Point.Vector) - (premierFace.Shape.Geometry as Plane).Frame.Origin.Vector).Magnitude;
                    #region if distance positif
                    if (disMaster <= 0) continue;
                    #endregion

                    #region if distance superieure ancienne distance
                    if (disMaster <= facelengthmax) continue;
                    #endregion

                    facelengthmax = disMaster;
                    briquesains.Add(disMaster);
                }
                #endregion


                #endregion
            }

            // Sorting and then reversing gives descending order, so val1 is the largest gap. For
            // example, gaps 10, 50 and 60 mm give val1 = 60 mm. If no parallel face was found, the
            // command returns before anything is offset.
            briquesains.Sort();
            briquesains.Reverse();
            if (briquesains.Count == 0) return;
            double val1 = briquesains[0];

            // This repeats the gap measurement with the roles swapped: planar master faces
            // parallel to the slave face, measured from the slave plane's origin.
            foreach (IDesignFace face in masterFaces)
            {
                #region if cylindrique
                if ((face.Shape.Geometry).GetType().Name != "Plane") continue;
                #endregion

                SurfaceEvaluation surfaceevaluationtest = (face.Shape.Geometry as Plane).Evaluate(PointUV.Create(0, 0));
                Direction normaldirfaces = surfaceevaluationtest.Normal.UnitVector.Direction;

                double facelengthmax = 0;

                #region Longueur de la face select max

                #region if parallele
                if (normaldirfaces.IsParallel(slavedirecteur))
                {
                    SurfaceEvaluation centrefacemasteroppo = ((face.Shape.Geometry as Plane).ProjectPoint((secondFace.Shape.Geometry as Plane).Frame.Origin));
                    double disSlave = ((centrefacemasteroppo.Point.Vector) - (secondFace.Shape.Geometry as Plane).Frame.Origin.Vector).Magnitude;
                    #region if distance positif
                    if (disSlave <= 0) continue;
                    #endregion

                    #region if distance superieure ancienne distance
                    if (disSlave <= facelengthmax) continue;
                    #endregion

                    facelengthmax = disSlave;
                    briquesensibles.Add(disSlave);
                }
                #endregion
                #endregion
            }
            // Here the sort comes last, so the list ends up ascending and val2 is the smallest
            // gap. For example, 5 and 40 mm give 5 mm.
            briquesensibles.Reverse();
            briquesensibles.Sort();
            if (briquesensibles.Count == 0) return;
            double val2 = briquesensibles[0];
            // Offset distances are in model units, the same units as the measured gaps.
            master.Master.Shape.OffsetFaces(listPremierFaceToOffset, val1);
            slave.Master.Shape.OffsetFaces(listSecondFaceToOffset, val2);

            // These tags are what the "coupe" check on slave faces reads in later runs.
            premierFace.Master.SetTextAttribute("coupe", "DroiteLong");
            secondFace.Master.SetTextAttribute("coupe", "DroiteCourt");
            // Clearing the selection drops the count below two, so the next OnUpdate disables the
            // command.
            Window.ActiveWindow.ActiveContext.Selection = null;

        }

        /// <summary>
        /// Returns the faces in the active window's selection, or an empty array when there is no
        /// active window.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }

        }
    }
}
