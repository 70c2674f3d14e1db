/*
 * Registers a test command that, once licensed, extrudes the first selected object up to the
 * second along the world X direction. OnUpdate gates enablement on a genuine LexActivator license
 * or trial, and OnExecute delegates to ProfilFaceAlign. That method copies the selection, writes
 * it back and runs ExtrudeFaces.UpTo through the scripting environment. The script reads
 * Selection[0] and Selection[1] directly, so the order of selection decides which object moves.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22; 
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using Window = SpaceClaim.Api.V22.Window;
using Document = SpaceClaim.Api.V22.Document;
using SpaceClaim.Api.V22.Extensibility.Filing;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Proximity;
using System.Threading;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Selection;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.Collaboration;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class TestUpToCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TestUpTo";

        public TestUpToCapsule() :
            base(CommandName,
                 "TestUpTo",
                 Resources.ProfilFaceAlignImage,
                 Resources.ProfilFaceAlignHint)
        { }

        protected override void OnInitialize(Command command)
        {
            // Disabled until OnUpdate confirms a license.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset before the check so that an exception from LexActivator leaves the command
            // disabled.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int license_activated = LexActivator.IsLicenseGenuine();
                int license_trial = LexActivator.IsTrialGenuine();
                // A genuine license or a genuine trial each enable the command.
                if (license_activated == LexStatusCodes.LA_OK || license_trial == LexStatusCodes.LA_OK)
                {
                    string msg = "License is activated: " + license_activated.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string msg = "License is not activated: " + license_activated.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                // handle exception here
                string msg = "Error code: " + e.Code.ToString() + " Error message: " + e.Message;
                // Errors are shown to the user; enablement stays false.
                MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context,
            System.Drawing.Rectangle buttonRect)
        {
            ProfilFaceAlign();
        }

        static void ProfilFaceAlign()
        { 
            Window window = Window.ActiveWindow;
            // Nothing to do without an active window.
            if (window == null) return ;
            var selObj = window.ActiveContext.Selection;

            // The selection is copied into a list so it can be counted and indexed.
            var selObj1 = new List<IDocObject>();
            foreach(var so in selObj)
            {
                selObj1.Add(so);
            }

            // Fewer than two selected items ends the method without a message.
            if (selObj1.Count < 2) return;
            // These as-casts give null for other object kinds instead of throwing; the script
            // below works from selection indices, not from these variables.
            IDesignFace face0 = selObj1[0] as IDesignFace;
            // The numbered message boxes mark how far execution got.
            MessageBox.Show("0");
            IDatumPlane plan0 = selObj1[1] as IDatumPlane;
            MessageBox.Show("1");
            // Rewriting the selection fixes the index order that the script uses.
            Window.ActiveWindow.ActiveContext.Selection = selObj1;

            MessageBox.Show("2");

            ScriptEnvironment env = ScriptEnvironment.GetOrCreate();
            // Extrudes Selection[0] along world X up to Selection[1]; the point argument is a
            // fixed coordinate in millimetres.
            var icp0 = env.RunCommand("result = ExtrudeFaces.UpTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]), Direction.DirX, Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), Point.Create(MM(2322.39082571421), MM(600.55404662556), MM(13.0194081453345)), ExtrudeFaceOptions())");
            return;
        }

        static IEnumerable<IDesignFace> SelectedFace
        {
            // Returns the selected design faces, or an empty array when there is no active window.
            get
            {
                Window window = Window.ActiveWindow;
                return window != null
                    ? window.ActiveContext.GetSelection<IDesignFace>()
                    : new IDesignFace[0];
            }
        }
    }
}
