using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Face = SpaceClaim.Api.V22.Modeler.Face;
using Body = SpaceClaim.Api.V22.Modeler.Body;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22.Modeler;
using Command = SpaceClaim.Api.V22.Command;
using System.Collections;
using System.Threading;
using Circle = SpaceClaim.Api.V22.Geometry.Circle;
using Document = SpaceClaim.Api.V22.Document;
using LineSegment = SpaceClaim.Api.V22.Geometry.LineSegment;
using Part = SpaceClaim.Api.V22.Part;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;

namespace SpaceClaim.Api.V22.Examples
{
    class ManualConnectEndFacesTubeRondDroitCapsule : CommandCapsule
    {
        // The global command name must be unique, like a .NET namespace
        public const string CommandName = "Weldments_v25r1.ManualConnectEndFacesTubeRondDroit";

        public ManualConnectEndFacesTubeRondDroitCapsule()
          : base(CommandName, Resources.ManuelConnectEndFacesTubeRondDroitText, Resources.ProfilConnectSelTubeRondDroit, Resources.ManuelConnectEndFacesTubeRondDroitHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }    /// <summary>
             /// Called when something in the application changes, to determine if the command is currently enabled.
             /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                // Set the product information and data
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");// Set the encrypted product data string from the deployment tool
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);// Set the product identification with user permission flag
                int license = LexActivator.IsLicenseGenuine(); //check license genuine
                int trial = LexActivator.IsTrialGenuine(); //check trial genuine
                if ((license == LexStatusCodes.LA_OK) || (trial == LexStatusCodes.LA_OK))
                {
                    string message = "License is activated: " + license.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + license.ToString(); // return message according to license code
                    command.IsEnabled = false;

                }
            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message; // get error message and show error message box
                System.Windows.Forms.MessageBox.Show(message);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            ICollection<IDocObject> Selection = window.ActiveContext.Selection;
            var SelObj = new List<IDocObject>();
            foreach (IDocObject selected in Selection)
            {
                SelObj.Add(selected);
            }

            if (SelObj.Count < 2)
                return;

            var face1 = SelObj[0] as IDesignFace;
            var face2 = SelObj[1] as IDesignFace;
            if (face1 == null || face2 == null)
                return;
            IComponent face1Comp = SelObj[0].GetAncestor<IComponent>();
            IComponent face2Comp = SelObj[1].GetAncestor<IComponent>();
            IDesignBody face1Body = SelObj[0].GetAncestor<IDesignBody>();
            IDesignBody face2Body = SelObj[1].GetAncestor<IDesignBody>();
            Body master1Body = face1Body.Master.Shape;
            Body master2Body = face2Body.Master.Shape;


            //calcul du diamètre du tube1
            ICollection<IDesignEdge> edges = face1.Edges;
            //calcul de l'arête la plus longue pour déterminer l'axe du tube
            double LongueurArete = 0;
            IDesignEdge AreteLong = null;
            foreach (IDesignEdge arete in edges)
            {
                double nouvelleLgr = arete.Shape.GetGeometry<Circle>().Radius;
                if (nouvelleLgr > LongueurArete)
                {
                    LongueurArete = nouvelleLgr;
                    AreteLong = arete;
                }
            }
            double radiusFace1 = LongueurArete;

            //décalage vers l'extérieur de la première face
            ICollection<Face> faces1 = new List<Face>();
            ICollection<Face> faces2 = new List<Face>();

            faces1.Add(face1.Master.Shape);

            master1Body.OffsetFaces(faces1, radiusFace1);

            //décalage vers l'extérieur de la deuxième face

            faces2.Add(face2.Master.Shape);

            master2Body.OffsetFaces(faces2, -radiusFace1);

            face1.Master.SetTextAttribute("facetoconnect", "oui");
            face1.Master.SetTextAttribute("profil", "round");
            face1.Master.SetTextAttribute("coupe", "DroiteLong");
            face2.Master.SetTextAttribute("facetoconnect", "oui");
            face2.Master.SetTextAttribute("profil", "round");
            face2.Master.SetTextAttribute("coupe", "DroiteCourt");
            window.ActiveContext.Selection = null;
        }

        /// <summary>
        /// Gets the face that is currently selected in the Window.
        /// Returns an empty collection if there is no active window.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                IDesignFace[] selectedFace = new IDesignFace[0];
                return selectedFace;
            }
        }
    }
}
