/*
 * Registers a command that marks two selected faces as a junction with no cut type. The command is
 * enabled only when the license or trial check returns LA_OK and exactly two objects are selected.
 * On execution the first selected item is treated as the minor face and the second as the major
 * face. The command runs Weldments_v25r1.IdentifyProfilJunction and reads JunctionType from the
 * master of the minor face's component. It writes identical facetoconnect, profil and coupe
 * attributes to both face masters, with coupe holding the literal text "null", and then clears the
 * selection.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Application = SpaceClaim.Api.V22.Application;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;
using System.Windows.Forms;
namespace SpaceClaim.Api.V22.Examples
{
    class AddJunctionTypeNullCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.AddJunctionTypeNull";
        public AddJunctionTypeNullCapsule()
            : base("Weldments_v25r1.AddJunctionTypeNull", Properties.Resources.JunctionNullText, Properties.Resources.small, Properties.Resources.AddNullHint)
        {

        }

        /// <summary>
        /// The command stays inactive until OnUpdate has confirmed the license and the selection
        /// count.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabling first means a LexActivatorException caught below leaves the command off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int a = LexActivator.IsLicenseGenuine();
                int b = LexActivator.IsTrialGenuine();
                // Passing needs either the license check or the trial check to return LA_OK.
                if (a == LexStatusCodes.LA_OK || b == LexStatusCodes.LA_OK)
                {
                    string str = "License is activated: " + a.ToString();
                    // The count must be exactly two, since OnExecute indexes the first two
                    // selected items.
                    command.IsEnabled = (Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2);
                }
                else
                {
                    string str = "License is not activated: " + a.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                string str = "Error code: " + e.Code.ToString() + " Error message: " + e.Message;
                MessageBox.Show(str);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");
            var exColl = window.ActiveContext.Selection;
            List<IDocObject> docObj = new List<IDocObject>();
            // Building a list of the selection gives positional access; the item enumerated first
            // becomes the minor face.
            foreach (var i in exColl)
            {
                docObj.Add(i);
            }
            IDesignFace selectMinorFace = docObj[0] as IDesignFace;
            IDesignFace selectMajorFace = docObj[1] as IDesignFace;
            // The command stops without writing anything when either selection is not a design
            // face.
            if (selectMinorFace == null || selectMajorFace == null)
                return;

            IComponent ParentMinor = selectMinorFace.GetAncestor<IComponent>();
            IComponent ParentMajor = selectMajorFace.GetAncestor<IComponent>();
            // The identification command is run before the JunctionType lookup.
            Command.Execute("Weldments_v25r1.IdentifyProfilJunction");
            string profileToConnect = "";

            // Without a parent component or a JunctionType property, profileToConnect is written
            // as an empty string.
            if (ParentMinor != null && ParentMinor.Content.Master.CustomProperties.ContainsKey("JunctionType"))
            {
                profileToConnect = ParentMinor.Content.Master.CustomProperties["JunctionType"].Value.ToString();
            }

            selectMinorFace.Master.SetTextAttribute("facetoconnect", "oui");
            selectMinorFace.Master.SetTextAttribute("profil", profileToConnect);
            // Here coupe is the string "null", not a null reference, and both faces receive the
            // same value.
            selectMinorFace.Master.SetTextAttribute("coupe", "null");

            selectMajorFace.Master.SetTextAttribute("facetoconnect", "oui");
            selectMajorFace.Master.SetTextAttribute("profil", profileToConnect);
            selectMajorFace.Master.SetTextAttribute("coupe", "null");    

            Window.ActiveWindow.ActiveContext.Selection = null;
        }


        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[] { };
            }
        }
    }
}
