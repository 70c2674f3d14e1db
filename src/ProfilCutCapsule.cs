/*
 * Trims a solid at the plane of another face and keeps the largest resulting piece. OnUpdate
 * enables the command only when a LexActivator license or trial check returns LA_OK and at least
 * two faces are selected. ProfilCut reads the primary and secondary selections and runs one of two
 * cases that exclude each other: two primary faces and no secondary selection, or one or more
 * primary faces and exactly one secondary face that supplies the plane. For each target body it
 * splits a copy of the master shape and keeps the piece with the largest volume as a new design
 * body. It then deletes the original body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Windows.Forms;
using System.Drawing;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Body = SpaceClaim.Api.V22.Modeler.Body;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// The command is registered under CommandName, and the base capsule receives that same id
    /// along with the label, icon and hint resources.
    /// </summary>
    class ProfilCutCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilCut";

        public ProfilCutCapsule()
            : base(
            "Weldments_v25r1.ProfilCut",
            Properties.Resources.ProfilDecoupeText,
            Properties.Resources.ProfilDecoupeImage,
            Properties.Resources.ProfilDecoupeHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // The command is disabled first so that a failed check or a thrown
            // LexActivatorException leaves it off.
            command.IsEnabled = false;
            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // Either a genuine license or a genuine trial is enough, and the command then also
                // needs at least two selected faces.
                if (isLicenseGenuine == Cryptlex.LexStatusCodes.LA_OK || isTrialGenuine == Cryptlex.LexStatusCodes.LA_OK)
                {
                    string message = "License is activated: " + isLicenseGenuine;
                    command.IsEnabled = SelectedFace.Count >= 2;
                }
                else
                {
                    string message = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }

            }
            catch (Cryptlex.LexActivatorException exception)
            {
                // A licensing error shows its code and message in a message box, and the command
                // stays disabled because of the reset above.
                string messageExceotion = "Error code: " + exception.Code + " Error message: " + exception.Message;
                System.Windows.Forms.MessageBox.Show(messageExceotion);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilCut();
        }

        /// <summary>
        /// Nothing happens when no window is active or when the selection counts fit neither case
        /// below.
        /// </summary>
        static void ProfilCut()
        {
            Window win = Window.ActiveWindow;
            if (win == null)
                return;

            Part part = win.Document.MainPart;
            var listSelection = win.ActiveContext.Selection;
            var listAlterSelection = win.ActiveContext.SecondarySelection;
            List<IDocObject> listSel = new List<IDocObject>();
            List<IDocObject> listAlterSel = new List<IDocObject>();

            foreach (IDocObject docSelection in listSelection)
            {
                listSel.Add(docSelection);
            }

            foreach (IDocObject docSelection in listAlterSelection)
            {
                listAlterSel.Add(docSelection);
            }

            //face matiere + face profil
            if (listSelection.Count == 2 && listAlterSelection.Count == 0)
            {
                // The first selected face identifies the body to cut, and the second face supplies
                // the cutting plane.
                var faceMatiere = (listSelection.ToArray()[0]) as IDesignFace;
                var faceProfil = listSel[1] as IDesignFace;

                // If the body has an owning component, the new body is created in that component's
                // master part; otherwise it goes into the main part.
                var comp = faceMatiere.GetAncestor<IComponent>();

                var bodyToCut = faceMatiere.GetAncestor<IDesignBody>();
                // Only a planar profile face gives a plane; for any other face GetGeometry returns
                // null and the method ends with no change.
                var planeProfil = faceProfil.Shape.GetGeometry<Plane>();
                if (planeProfil == null)
                    return;
                // The master shape is copied, so the original body stays intact until its
                // replacement exists. The inverse of TransformToMaster moves the copy from master
                // space into the selected occurrence's space, which is where the profile plane
                // lies.
                var shape = bodyToCut.Master.Shape.Copy();
                var matrixTranformMaster = bodyToCut.TransformToMaster;
                var matrixTranformMasterInv = bodyToCut.TransformToMaster.Inverse;
                shape.Transform(matrixTranformMasterInv);

                // Splitting at the plane and then separating the pieces gives one body for each
                // disconnected region.
                shape.Split(planeProfil, null);
                var copiedPart = shape.SeparatePieces();

                Dictionary<Body, double> dicVolume = new Dictionary<Body, double>();

                foreach (var item in copiedPart)
                {
                    dicVolume.Add(item, item.Volume);
                }

                // Pieces are ordered by volume with the largest first. For example, with pieces of
                // 120 and 30 cubic units, listKeyV[0] is the 120 piece.
                var v1 = from entry in dicVolume orderby entry.Value descending select entry;

                List<Body> listKeyV = new List<Body>();
                foreach (KeyValuePair<Body, double> par in v1)
                {
                    listKeyV.Add(par.Key);
                }

                // TransformToMaster maps the kept piece back into master space, because the new
                // body is created in a master part.
                listKeyV[0].Transform(matrixTranformMaster);

                // The replacement takes the original's name and its master's layer before the
                // original is deleted.
                var mat = (DesignBody)DesignBody.Create(comp != null ? comp.Content.Master : part, bodyToCut.Name, listKeyV[0]);
                mat.Layer = (bodyToCut.Master.Layer);
                bodyToCut.Delete();
            }

            //sélection tunnel
            if (listSelection.Count >= 1 && listAlterSelection.Count == 1)
            {
                // Each primary face is cut by the plane of the single secondary face, so several
                // bodies can be trimmed in one run.
                foreach (var item in listSelection)
                {
                    // A face whose body was replaced earlier in this loop (for example, a second
                    // face on the same body) reports IsDeleted and is skipped.
                    if (item.IsDeleted)
                        continue;

                    var faceMatiere = (item) as IDesignFace;
                    var alterFace = (listAlterSel[0]) as IDesignFace;

                    var comp = item.GetAncestor<IComponent>();

                    var bodyToCut = item.GetAncestor<IDesignBody>();
                    var planeProfil = alterFace.Shape.GetGeometry<Plane>();
                    // A non-planar secondary face ends the whole loop, and bodies processed before
                    // it stay cut.
                    if (planeProfil == null)
                        return;

                    var shape = bodyToCut.Master.Shape.Copy();
                    var matrixTranformMaster = bodyToCut.TransformToMaster;
                    var matrixTranformMasterInv = bodyToCut.TransformToMaster.Inverse;

                    shape.Transform(matrixTranformMasterInv);
                    shape.Split(planeProfil, null);

                    var copiedPart = shape.SeparatePieces();

                    Dictionary<Body, double> dicVolume = new Dictionary<Body, double>();

                    foreach (var bodyPart in copiedPart)
                    {
                        dicVolume.Add(bodyPart, bodyPart.Volume);
                    }

                    var v1 = from entry in dicVolume orderby entry.Value descending select entry;
                    List<Body> listKeyV = new List<Body>();

                    foreach (KeyValuePair<Body, double> par in v1)
                    {
                        listKeyV.Add(par.Key);
                    }

                    listKeyV[0].Transform(matrixTranformMaster);

                    var mat = (DesignBody)DesignBody.Create(comp != null ? comp.Content.Master : part, bodyToCut.Name, listKeyV[0]);
                    mat.Layer = (bodyToCut.Master.Layer);
                    bodyToCut.Delete();
                }
            }

        }

        /// <summary>
        /// Returns the faces in the active context's selection, or an empty array when no window is
        /// open; OnUpdate counts these faces.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                    return win.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

        /// <summary>
        /// Returns the active window's secondary selection, or an empty array when no window is
        /// open.
        /// </summary>
        static ICollection<IDocObject> SelectedAltFace
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                    return win.ActiveContext.SecondarySelection;
                return new IDesignFace[0];
            }
        }

    }
}
