/*
 * Copies a body from one component into another when the user picks two faces. OnUpdate enables
 * the command only while LexActivator reports a genuine license or trial, without looking at the
 * selection. OnExecute then checks the selection itself: the first face gives the body to copy,
 * and the second face gives the part that receives the copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;


namespace SpaceClaim.Api.V22.Examples
{
    internal class TestCopyBodyOtherCompCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TestCopyBodyOtherComp";

        public TestCopyBodyOtherCompCapsule()
            : base(CommandName, "CopieBody",
                Properties.Resources.AnimationToolImage,
                Properties.Resources.ProfilConnectHint)
        {
        }

        // Occurs the first time the command is added to the user interface, before OnUpdate.
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        // Occurs each time the Environment tab is activated.
        protected override void OnUpdate(Command command)
        {
            
            // Disabling first means the command stays off if a license call below throws.
            command.IsEnabled = false;
            
            //Verification de la licence
            try
            {
                // Feed the machine-readable Product Version Object
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Feed the product id
                Cryptlex.LexActivator.SetProductId(
                    "YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int isGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // LexActivator returns zero for success, so either a genuine license or a genuine
                // trial is enough.
                if (isGenuine == 0 || isTrialGenuine == 0)
                {
                    String licenseGenuineMessage = "License is activated: " + isGenuine;
                    command.IsEnabled = true;
                }
                else
                {
                    String licenseGenuineMessage = "License is not activated: " + isGenuine;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException exception)
            {
                String message =
                    "Error code: " + exception.Code + " Error message: " + exception.Message;
                // After this message the command stays disabled, because the earlier assignment is
                // not undone.
                MessageBox.Show(message);
            }

           


     
        }

        // Occurs when the command is clicked.
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            var wpf = Window.ActiveWindow;
            // With no active window there is no selection to read, so the click does nothing.
            if (wpf == null)
                return;
            
            //Element racine
            
            var part = wpf.Document.MainPart;
            
            //Acces à la sélection du document

            var nodeselection = wpf.ActiveContext.Selection;
            
            //Création des tableaux d'éléments pour pouvoir récupérer le master des faces

            var collectiondesfaces = new List<IDocObject>();
            
            // The selection is copied into a list so its first two entries can be reached by
            // index.
            foreach (var s in nodeselection)
            {
                collectiondesfaces.Add(s);
            }

            //récupération du master:

            if (collectiondesfaces.Count < 2)
                return;

            // Only the first two selected objects are used, and any further selections are
            // ignored.
            var facepourgauche1 = collectiondesfaces[0] as IDesignFace;
            var facepourdroite1 = collectiondesfaces[1] as IDesignFace;

            // If either pick is not a design face, nothing is changed.
            if (facepourgauche1 == null || facepourdroite1 == null)
                return;
            
           var bodycompgauche = facepourgauche1.Parent;
           var bodycompdroite = facepourdroite1.Parent;
           
           // Master.Parent is the part that defines each body, not the occurrence in the assembly.
           var bodymaitregauche = bodycompgauche.Master.Parent;
           var bodymaitredroite = bodycompdroite.Master.Parent;
            
           
           var body1test =  bodycompgauche.Master;
           
           // The left master's shape is copied and added as a new body named "Copie" inside the
           // part that owns the right body's master.
           DesignBody.Create(bodymaitredroite, "Copie", body1test.Shape.Copy() );
           
            // Shows the name of the part that received the copy.
            MessageBox.Show(bodymaitredroite.Name);
            
           
           
        }

        /// <summary>
        /// Builds a plane through origin, with normal as the frame's normal direction.
        /// </summary>
        private static Plane CreatePlane(Point origin, Direction normal)
        {
            return Plane.Create(Frame.Create(origin, normal));
        }

        // Returns the currently selected faces in the main part
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                // Returns an empty array instead of null, so callers can iterate safely.
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
    }
}
