/*
 * Adds a SpaceClaim command that turns the component owning each selected face by 90 degrees.
 * OnUpdate enables the button only when the Cryptlex license or trial check passes and at least
 * one face is selected. OnExecute then calls ProfilRotate, which goes through the selected faces
 * one at a time and runs a script rotation for each.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Sketching;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.Extensibility.Windows.Forms;



using SCU = SpaceClaim.Api.V22.Unsupported;
using SW = System.Windows;
using SWMD = System.Windows.Media;
using SWM = System.Windows.Media.Media3D;
using SWI = System.Windows.Input;
using System.Drawing;
using System.Drawing.Imaging;

using Cryptlex;
using static Cryptlex.LexActivator;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilRotateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilRotate";
        public ProfilRotateCapsule() : 
        base(CommandName, Properties.Resources.ProfilRotateText, Properties.Resources.ProfilRotateImage, Properties.Resources.ProfilRotateHint) // Initialize basic elements of our button
        {
        }
        /// <summary>
        /// The button starts disabled; OnUpdate alone decides when it becomes usable.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Disabling first means any path that does not set it again, including the exception
            // handler, leaves the command off.
            command.IsEnabled = false;

            try
            {
                // Product data and ID are set on every update, before the genuineness checks that
                // depend on them.
                SetProductData("PRODUCT_DATA_PLACEHOLDER");

                SetProductId("PRODUCT_ID_PLACEHOLDER", PermissionFlags.LA_USER);



                int IsLicenseGenuine_ = IsLicenseGenuine();
                int IsTrialGenuine_ = IsTrialGenuine();

                // LexActivator returns 0 for success, so either a genuine license or a genuine
                // trial is enough; for example, a failed license check with a passing trial still
                // enables the command.
                if (IsLicenseGenuine_ == 0 || IsTrialGenuine_ == 0)
                {
                    string result = "License is activated: " + IsLicenseGenuine_;
                    // With no faces selected, Count is 0 and the command stays disabled.
                    command.IsEnabled = SelectedFace.Count >= 1;
                }
                else
                {
                    string result = "License is not activated: " + IsLicenseGenuine_;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException e)
            {
                // The message shows the LexActivator code and text, and the command stays disabled
                // from the first step.
                string error = "Error code: " + e.Code + " Error message: " + e.Message;
                System.Windows.Forms.MessageBox.Show(error);
            }



        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilRotate();
        }

        static void ProfilRotate()
        {

            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            string folderPerso = Properties.Settings.Default.folderPerso;

            System.Collections.Generic.ICollection<IDocObject> selection = window.ActiveContext.Selection;

            foreach (IDesignFace face in selection.OfType<IDesignFace>())
            {
                // The script below reads SingleSelection, so setting it here hands the current
                // face to the script.
                window.ActiveContext.SingleSelection = face;

                IDesignBody bodySelected = face.GetAncestor<IDesignBody>();
                IComponent componentSelected = face.GetAncestor<IComponent>();

                var env2 = ScriptEnvironment.GetOrCreate(false);
                // Rotates the face's parent component by 90 degrees about the axis Move.GetAxis
                // gives for that component; RunCommand reports success as a bool.
                var ok2 = env2.RunCommand("result = Move.Rotate(" +
                            "Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection" +
                            ".GetAncestor[IComponent]())" +
                            ", Move.GetAxis(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection" +
                            ".GetAncestor[IComponent]())) " +
                            ", DEG(90)" +
                            ",  MoveOptions())");
                // A failed rotation shows a message and the loop moves on to the next face.
                if (!ok2)
                {
                    System.Windows.Forms.MessageBox.Show("La rotation a échoué");
                }

            }
            // Clearing the selection leaves no faces, so the next update disables the command.
            window.ActiveContext.Selection = null;


        }

        /// <summary>
        /// With no active window, this returns an empty array, so Count is 0.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ?
                    window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }

        
    }
}
