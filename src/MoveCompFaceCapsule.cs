/*
 * Moves the component that owns each selected planar face along that face's plane normal, by half
 * the largest gap between the face and any other parallel planar face of the same body. OnUpdate
 * enables the command only when the license checks pass and the SelectedFace property reports
 * exactly one face. OnExecute then runs ProfilMove, which reads the selection again from the
 * active window. Non-planar faces, and faces with no component ancestor, are skipped without any
 * change.
 */
#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using SpaceClaim.Api.V22.Modeler;

using SpaceClaim.Api.V22.Geometry;
using Cryptlex;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Vector = SpaceClaim.Api.V22.Geometry.Vector;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This capsule contains a command that moves the component of the selected face along the face normal.
    /// </summary>

    class MoveCompFaceCapsule : CommandCapsule
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.MoveCompFace";

        /// <summary>
        /// Constructs the capsule.
        /// </summary>
        /// 

        public MoveCompFaceCapsule() : base(CommandName,
                                          Resources.ProfilMoveText,
                                          Resources.ProfilMoveImage,
                                          Resources.ProfilMoveTextHint)
        { }

        /// <summary>
        /// Sets the initial disabled state of the command.
        /// </summary>
        /// <param name="command">Command the disabled state will apply to.</param>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Enables the command when the license is valid and exactly one face is selected.
        /// </summary>
        /// <param name="command">The <see cref="Command"/> being updated.</param>

        protected override void OnUpdate(Command command)
        {
            // Disabled first, so a LexActivatorException from the license calls below leaves the
            // command off; the catch block only reports the error.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                var isLicenseGenuine = LexActivator.IsLicenseGenuine();
                var isGeniune = LexActivator.IsTrialGenuine();

                // A zero result from either the license check or the trial check counts as a pass;
                // any other pair of results keeps the command disabled.
                if (isLicenseGenuine == 0 || isGeniune == 0)
                {

                    string dw = "License is activated: " + isLicenseGenuine;
                    // A passing license is not enough: exactly one face must be selected, so none
                    // or two keep the command disabled.
                    command.IsEnabled = SelectedFace.Count == 1;
                }

                else
                {
                    string dw = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }


            }
            catch (LexActivatorException ex)
            {
                string dw = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                // The message appears on each update that throws, and the command keeps the
                // disabled state set at the top.
                System.Windows.Forms.MessageBox.Show(dw);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            ProfilMove();
        }
        static void ProfilMove()
        {

           
           
            Window window = Window.ActiveWindow;
            if (window is null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Part part = doc.MainPart;
           
             // Every selected face is processed, although OnUpdate only enables the command for a
             // single one.
             ICollection<IDesignFace> faceSel = window.ActiveContext.GetSelection<IDesignFace>();

            foreach (IDesignFace df in faceSel)
            {
                // Only planar faces are handled; on a plane the normal is the same everywhere, so
                // one evaluation at parameter (0, 0) gives the face's direction.
                if (df.Shape.GetGeometry<Plane>() is null)
                    continue;
                SurfaceEvaluation sufevaluate = df.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction directionAxis = sufevaluate.Normal.UnitVector.Direction;
                IComponent compo = df.GetAncestor<IComponent>();
                if (compo is null)
                    continue;
                Matrix mtr = compo.Master.Placement;
                // The search for parallel faces covers only the selected face's own body; a null
                // body ancestor is skipped inside the loop.
                ICollection<IDesignBody> designBodyComp = new List<IDesignBody> { df.GetAncestor<IDesignBody>() };
                List<double> distanceFace = new List<double>();
                // Stays zero when no parallel face is found, and the translation then has zero
                // length, leaving the component where it was.
                double distanceMax = 0;
                foreach (IDesignBody bodyCompo in designBodyComp)
                {
                    if (bodyCompo is null)
                        continue;
                    ICollection<IDesignFace> designFaceBodys = bodyCompo.Faces;
                    foreach (IDesignFace bodyFace in designFaceBodys)
                    {
                        if (bodyFace.Shape.Geometry.GetType().Name != "Plane")
                            continue;
                        if (bodyFace == df) continue;
                        SurfaceEvaluation bodyFaceAxis = bodyFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        if (bodyFaceAxis.Normal.UnitVector.Direction.IsParallel(directionAxis))
                        {
                            // Projecting the selected plane's origin onto a parallel plane drops a
                            // perpendicular, so the distance below is the gap between the planes
                            // wherever that origin lies; for a plate with faces at z = 0 and z =
                            // 10 it is 10.
                            SurfaceEvaluation evalFace = ((Surface)bodyFace.Shape.GetGeometry<Plane>()).ProjectPoint(df.Shape.GetGeometry<Plane>().Frame.Origin);
                            double distance = (evalFace.Point.Vector - df.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;
                            if (distance > distanceMax)
                            {
                                distanceMax = distance;
                            }
                        }
                    }
                }
                // With that plate, distanceMax goes from 10 to 5 and the component moves 5 units
                // against the evaluated normal, since the translation vector is negated.
                distanceMax /= 2;
                UnitVector uvDir = directionAxis.UnitVector;
                ((ITransformable)compo).Transform(Matrix.CreateTranslation(-Vector.Create(uvDir.X * distanceMax, uvDir.Y * distanceMax, uvDir.Z * distanceMax)));
            }
           
        }
  

        /// <summary>
        /// Selected faces in the active window, or an empty array when no window is open, so
        /// OnUpdate can read Count without a null check.
        /// </summary>
        static System.Collections.Generic.ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }
        /// <summary>
        /// The same pattern for components: the active window's component selection, or an empty
        /// array when there is no window.
        /// </summary>
        static System.Collections.Generic.ICollection<IComponent> SelectedComponent
        {
            get
            {
               Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }


    }
}
