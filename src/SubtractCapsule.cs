/*
 * Provides a licence-gated SpaceClaim command that takes the first two selected faces and
 * subtracts from the first face's body a surface body built on the second face's geometry.
 * OnUpdate uses the same licence and trial check as the tube-junction command but ignores the
 * selection. OnExecute therefore checks the count and the face types itself and returns silently
 * when they do not fit. Along the way it adds design bodies holding a copy of the second body and
 * the cutting surface, and it reports through message boxes. A separate static helper cuts a small
 * circular hole at the picked point of a single selected planar face.
 */
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

using SpaceClaim.Api.V22;
using V22Geometry = SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class SubtractCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.Subtract";

        public SubtractCapsule()
            : base(CommandName, "Subtract", Properties.Resources.JunctionPiquage, Properties.Resources.ProfilConnectHint)
        {

        }


        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }


        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

                      try
            {
                // Set Product Data Encoded
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                // Set Product Id
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                int genuineFlag = LexActivator.IsLicenseGenuine();
                int genuineFlaTest = LexActivator.IsTrialGenuine();

                if (genuineFlag == 0 || genuineFlaTest == 0)
                {
                    // Insert code when License is Genuine/Valid
                    string activFlag = "License is activated: " + genuineFlag;
                    // Enabled as soon as either licence check returns 0, whatever is selected.
                    command.IsEnabled = true;
                }
                else
                {
                    // Insert code for other acceptable cases.
                    string activFlag = "License is not activated: " + genuineFlag;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string ErCode = "Error code: " + ex.Code + " " + "Error message: " + ex.Message;
                MessageBox.Show(ErCode);
            }

        }


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window activeWindow = Window.ActiveWindow;
            Part mainPart = activeWindow.Document.MainPart;
            double D10 = 0.015;
            int D3 = 2;
            double DrillStep = 0.001;
            double DrillSharpness = 0.001;

            //-----------------------------
            //Recuperer une selection 2 faces dans une liste
            System.Collections.Generic.ICollection<IDocObject> selection3 = activeWindow.ActiveContext.Selection;
            System.Collections.Generic.List<IDocObject> numberCollection3 = new System.Collections.Generic.List<IDocObject>();

            foreach (var number in selection3)
            {
                numberCollection3.Add(number);
            }

            // Fewer than two selected objects, or either of the first two not being a design face,
            // ends the command without a message.
            if (numberCollection3.Count < 2)
                return;

            // definir les faces comme IDesignFace
            IDesignFace designFace1 = numberCollection3[0] as IDesignFace;
            IDesignFace designFace2 = numberCollection3[1] as IDesignFace;
            if (designFace1 == null || designFace2 == null)
                return;


            //On les transforme en Bodies

            IDesignBody body1 = designFace1.Parent;
            IDesignBody body2 = designFace2.Parent;

            SpaceClaim.Api.V22.Modeler.Body part1 = body1.Master.Shape;
            SpaceClaim.Api.V22.Modeler.Body part2 = body2.Master.Shape;

            // on defini le component part body1
            Part parentPart1 = body1.Master.Parent;
            Part parentPart2 = body2.Master.Parent;

            // on defini le component de la face 2
            IComponent iCompo = numberCollection3[1].GetAncestor<Component>();

            //On réalise l'opération booléenne

            MessageBox.Show("test1");
            // Adds a body named Cylinder to the first body's master part; it is built from a copy
            // of the second body's shape, not from that shape itself.
            DesignBody db = DesignBody.Create(body1.Master.Parent, "Cylinder", part2.Copy());

            // The tool is a surface body on the second face's surface geometry, bounded by that
            // face's UV box rather than by its edges; it is added to the part as CylinderSurface
            // before the subtraction.
            SpaceClaim.Api.V22.Modeler.Body tool = SpaceClaim.Api.V22.Modeler.Body.CreateSurfaceBody(designFace2.Master.Shape.Geometry, designFace2.Master.Shape.BoxUV);


            
            // on crée un bodyDesign de la tool
            DesignBody db1 = DesignBody.Create(body1.Master.Parent, "CylinderSurface", tool);

            // The subtraction acts on the first body's master shape, which was captured earlier as
            // part1; the message below shows whether that Body reports itself deleted afterwards.
            body1.Master.Shape.Subtract(tool);


            // test
            bool resultat = part1.IsDeleted;
            MessageBox.Show(resultat.ToString());
            

        }

        /// <summary>
        /// Cuts a cylindrical hole of radius 0.005 into the body of the single selected planar
        /// face, centred on the picked point; a missing window, a non-face selection, a non-planar
        /// face or a missing pick point returns with no change.
        /// </summary>
        static void CreateHole()
        {
            //---------
            Window window = Window.ActiveWindow;
    if (window == null)
        return;
    InteractionContext context = window.ActiveContext;
    IDesignFace face = context.SingleSelection as IDesignFace;
    if (face == null)
        return;
    DesignFace master = face.Master;
    SpaceClaim.Api.V22.Modeler.Face shape = master.Shape;
    V22Geometry.Plane plane = shape.GetGeometry < V22Geometry.Plane>();
    if (plane == null)
        return;
    V22Geometry.Point? point = context.GetSelectionPoint(face);
    if (point == null)
        return;
    V22Geometry.Frame frame = plane.Frame;
    // The pick point is moved into master coordinates so that it lies in the master face's plane,
    // where the profile is drawn.
    V22Geometry.Point point2 = face.TransformToMaster * point.Value;
    V22Geometry.Plane profilePlane = V22Geometry.Plane.Create(V22Geometry.Frame.Create(point2, frame.DirX, frame.DirY));
    // The extrusion runs 0.1 against the face's outward side: -0.1 along the plane normal when the
    // face is not reversed, +0.1 when it is.
    double distance = shape.IsReversed ? 0.1 : -0.1;
    SpaceClaim.Api.V22.Modeler.Body tool = SpaceClaim.Api.V22.Modeler.Body.ExtrudeProfile(new V22Geometry.CircleProfile(profilePlane, 0.005), distance);
    DesignBody designbodyy = master.Parent;
    // The tool is also added as a body named Cylinder in the same part before it is subtracted
    // from the face's body.
    DesignBody db = DesignBody.Create(designbodyy .Parent, "Cylinder", tool);
    designbodyy.Shape.Subtract(tool);
        }

        /// <summary>
        /// Design faces in the current selection, or an empty array when no window is open.
        /// </summary>
        private static System.Collections.Generic.ICollection<IDesignFace>SelectedFace
        {
            get 
            {
                Window activeWindow = Window.ActiveWindow;
                if (activeWindow != null)
                    return activeWindow.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }

        }

        
    }
    
}
