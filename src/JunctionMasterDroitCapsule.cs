/*
 * Turns a pick of two bodies into a pick of their two tagged joint faces, then hands the work to
 * one of several junction commands by name. OnUpdate applies the same license check and two-object
 * selection rule as the other capsules. For each body, OnExecute keeps only faces whose
 * facetoconnect attribute is oui and picks the one whose surface lies closest to where the body
 * was clicked. It then makes those two faces the new selection. Finally it reads the first face's
 * profil and coupe attributes and executes the command matching that pair; the second face's
 * attributes are never read here.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Windows;
using System.Windows.Forms;
using IConnection = SpaceClaim.Api.V22.IConnection;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Box = SpaceClaim.Api.V22.Geometry.Box;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    internal class JunctionMasterDroitCapsule : CommandCapsule
    {
        // a unique name as a string
        public const string CommandName = "Weldments_v25r1.JunctionMasterDroit";

        // a constructor
        public JunctionMasterDroitCapsule()
        : base(
        "Weldments_v25r1.JunctionMasterDroit",
        Resources.ProfilConnectDroitBodyText,
        Resources.ProfilConnectDroitBody,
        Resources.JunctionMasterDroitHint)
        { }
        protected override void OnInitialize(Command command)
        {
            // set up command
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Starts disabled, so a failure to confirm the license, or a LexActivatorException,
            // leaves the command unavailable.
            command.IsEnabled = false;
            try
            {
                // Set Product Data
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set Product Id
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Check if license is genuine or in grace period.
                int isLicense = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrial = Cryptlex.LexActivator.IsTrialGenuine();
                // A genuine license or trial enables the command only when a window is active and
                // exactly two objects are selected. OnExecute relies on that count for its indexes
                // 0 and 1.
                if (isLicense == LexActivator.LA_OK || isTrial == LexActivator.LA_OK)
                {
                    //Weldments Command
                    string text = "License is activated: " + isLicense;
                    // set up command
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string text = "License is not activated: " + isLicense;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // Licensing errors are reported in a message box, and IsEnabled stays false from
                // the first line of the method.
                string text = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(text);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            // Copied into a list so the two selected objects can be read by position.
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> selection2 = new List<IDocObject>();
            foreach (IDocObject item in selection)
            {
                selection2.Add(item);
            }
            IComponent selected1ok = selection2[0].GetAncestor<IComponent>();
            IComponent selected2ok = selection2[1].GetAncestor<IComponent>();
            // Both picks must be design bodies. Picking a face or an edge makes the command return
            // without changing anything.
            IDesignBody selected1 = selection2[0] as IDesignBody;
            IDesignBody selected2 = selection2[1] as IDesignBody;
            if (selected1 == null || selected2 == null) { return; }

            // The selection point is where each body was clicked. It decides which tagged face is
            // chosen when a body has more than one.
            Point? selPoint1 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(selected1);
            Point? selPoint2 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(selected2);
            // Without a recorded pick point for either body, no face can be chosen and the command
            // stops.
            if (!selPoint1.HasValue || !selPoint2.HasValue) { return; }
            Point point1 = selPoint1.Value;
            Point point2 = selPoint2.Value;
            ICollection<IDesignFace> faces1 = selected1.Faces;
            ICollection<IDesignFace> faces2 = selected2.Faces;
            IDesignFace selectedFace1ok = null;
            IDesignFace selectedFace2ok = null;
            List<IDesignFace> lFaces1 = new List<IDesignFace>();
            List<IDesignFace> lFaces2 = new List<IDesignFace>();
            // Start at infinity so that any finite projection distance beats the initial value.
            double distance1 = double.PositiveInfinity;
            double distance2 = double.PositiveInfinity;
            // Keeps only faces whose master carries facetoconnect with the value oui, as
            // AddJunctionTypeBiseauCapsule writes. Faces without the attribute, or with any other
            // value, are skipped.
            foreach (IDesignFace f in faces1)
            {
                string x;
                if (f.Master.TryGetTextAttribute("facetoconnect", out x)) { if (x == "oui") { lFaces1.Add(f); } }
            }
            foreach (IDesignFace f in faces2)
            {
                string x;
                if (f.Master.TryGetTextAttribute("facetoconnect", out x)) { if (x == "oui") { lFaces2.Add(f); } }
            }
            // Projects the pick point onto each candidate surface and keeps the face with the
            // smallest gap. Example: a click 2 mm from one tagged end face and 300 mm from another
            // selects the first. On a tie, the earlier face in the list wins because the test is
            // strictly less-than.
            foreach (IDesignFace f in lFaces1)
            {
                SurfaceEvaluation eval = f.Shape.ProjectPoint(point1);
                double distanceTemp = (eval.Point.Vector - point1.Vector).Magnitude;
                if (distanceTemp < distance1) { distance1 = distanceTemp; selectedFace1ok = f; }
            }
            foreach (IDesignFace f in lFaces2)
            {
                SurfaceEvaluation eval = f.Shape.ProjectPoint(point2);
                double distanceTemp = (eval.Point.Vector - point2.Vector).Magnitude;
                if (distanceTemp < distance2) { distance2 = distanceTemp; selectedFace2ok = f; }
            }

            // If either body has no tagged face, nothing is selected or executed.
            if (selectedFace1ok == null || selectedFace2ok == null) { return; }
            // The two chosen faces replace the body selection before any command below is
            // executed, so the active selection holds these faces when that command runs.
            List<IDocObject> newselect = new List<IDocObject>();
            newselect.Add(selectedFace1ok); newselect.Add(selectedFace2ok);
            window.ActiveContext.Selection = newselect;

            // Only the first face's profil and coupe decide the branch. Without a profil attribute
            // nothing runs, though the face selection has already been changed.
            string profile;
            if (selectedFace1ok.Master.TryGetTextAttribute("profil", out profile))
            {

                // For square, rectangle, Lsquare and Lrectangle, null goes to
                // JunctionTubeNullToDroit. DroiteLong and DroiteCourt both go to
                // JunctionTubeDroitToDroit, and Biseau goes to JunctionBiseauToDroitTaperFaces.
                if (profile == "square" || profile == "rectangle" || profile == "Lsquare" || profile == "Lrectangle")
                {
                    string x;
                    // A coupe value other than null, DroiteLong, DroiteCourt or Biseau matches no
                    // test and runs nothing. The tests are separate ifs, but their values exclude
                    // one another, as do the profile branches, so at most one command runs.
                    if (selectedFace1ok.Master.TryGetTextAttribute("coupe", out x))
                    {
                        if (x == "null")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeNullToDroit");
                        }
                        if (x == "DroiteLong")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "DroiteCourt")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "Biseau")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionBiseauToDroitTaperFaces");
                        }
                    }
                }
                // HEA and HEB follow the tube mapping for null and both Droite cuts, but a Biseau
                // cut goes to the TaperFacesU command.
                if (profile == "HEA" || profile == "HEB")
                {
                    string x;
                    if (selectedFace1ok.Master.TryGetTextAttribute("coupe", out x))
                    {
                        if (x == "null")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeNullToDroit");
                        }
                        if (x == "DroiteLong")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "DroiteCourt")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "Biseau")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionBiseauToDroitTaperFacesU");
                        }
                    }
                }
                // IPE and IPN use exactly the same mapping as HEA and HEB.
                if (profile == "IPE" || profile == "IPN")
                {
                    string x;
                    if (selectedFace1ok.Master.TryGetTextAttribute("coupe", out x))
                    {
                        if (x == "null")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeNullToDroit");
                        }
                        if (x == "DroiteLong")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "DroiteCourt")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "Biseau")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionBiseauToDroitTaperFacesU");
                        }
                    }
                }
                // UPE and UPN share that mapping too, including the TaperFacesU command for
                // Biseau.
                if (profile == "UPE" || profile == "UPN")
                {
                    string x;
                    if (selectedFace1ok.Master.TryGetTextAttribute("coupe", out x))
                    {
                        if (x == "null")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeNullToDroit");
                        }
                        if (x == "DroiteLong")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "DroiteCourt")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "Biseau")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionBiseauToDroitTaperFacesU");
                        }
                    }
                }
                // Profile T differs from the tube mapping only in its Biseau command, which is the
                // TaperFacesT variant.
                if (profile == "T")
                {
                    string x;
                    if (selectedFace1ok.Master.TryGetTextAttribute("coupe", out x))
                    {
                        if (x == "null")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeNullToDroit");
                        }
                        if (x == "DroiteLong")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "DroiteCourt")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeDroitToDroit");
                        }
                        if (x == "Biseau")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionBiseauToDroitTaperFacesT");
                        }
                    }
                }
                // Round profiles use the Rond variants of the tube commands for null and both
                // Droite cuts. For Biseau they use the same TaperFaces command as square tubes.
                if (profile == "round")
                {
                    string x;
                    if (selectedFace1ok.Master.TryGetTextAttribute("coupe", out x))
                    {
                        if (x == "null")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeRondNullToDroit");
                        }
                        if (x == "DroiteLong")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeRondDroitToDroit");
                        }
                        if (x == "DroiteCourt")
                        {
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionTubeRondDroitToDroit");
                        }
                        if (x == "Biseau")
                        {
                            // This modal message box appears before the Biseau command runs, so
                            // the user must close it first.
                            System.Windows.Forms.MessageBox.Show("executer biseau vers droit");
                            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.JunctionBiseauToDroitTaperFaces");
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Returns the active window's selected design faces, or an empty array when there is no
        /// active window.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) { return window.ActiveContext.GetSelection<IDesignFace>(); }
                return new IDesignFace[0];
            }
        }


    }
}
