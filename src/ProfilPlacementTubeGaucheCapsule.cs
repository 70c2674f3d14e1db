/*
 * Registers a SpaceClaim command that shifts one selected round-tube component sideways by half
 * its cross-section, in the positive perpendicular direction. OnUpdate enables the button only
 * while a LexActivator license or trial reports genuine and exactly one component is selected, and
 * OnExecute calls ProfilMove. ProfilMove sizes each body in a frame whose X runs along the axis of
 * the body's largest cylindrical face. It then cancels the component's master placement and
 * translates it along that frame's Y by half the smallest size, or half the second size for
 * masters named with a leading "UP".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SC = SpaceClaim.Api.V22;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;
using Vector = SpaceClaim.Api.V22.Geometry.Vector;
using Line = SpaceClaim.Api.V22.Geometry.Line;

using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Left-hand tube placement; it matches the right-hand command except that the offset for
    /// ordinary masters is positive.
    /// </summary>
    class ProfilPlacementTubeGaucheCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilPlacementTubeGauche";
        /// <summary>
        /// Text and hint resources are shared with the other tube commands; only the image resource
        /// is specific to this one.
        /// </summary>
        public ProfilPlacementTubeGaucheCapsule()
            : base(CommandName,
                    Properties.Resources.ProfilPlacementGaucheCentreText,
                    Properties.Resources.PlacementProfilTubeGauche,
                    Properties.Resources.ProfilPlacementGaucheCentreHint)
        {
        }

        /// <summary>
        /// Starts disabled so the button stays off until OnUpdate has checked the license and the
        /// selection.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled first so every path that does not explicitly enable it, including a caught
            // LexActivatorException, leaves the command off.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int genuineLic = LexActivator.IsLicenseGenuine();
                int genuineTrial = LexActivator.IsTrialGenuine();

                // A genuine license or a genuine trial is enough; the command is then enabled only
                // when exactly one component is selected.
                if (genuineLic == LexActivator.LA_OK || genuineTrial == LexActivator.LA_OK)
                {
                    String lg = "License is activated: " + genuineLic;
                    command.IsEnabled = (SelectedComponent.Count == 1);

                }
                else
                {
                    String lg = "License is not activated: " + genuineLic;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // The error code and message are shown to the user; IsEnabled keeps the false set
                // at the top.
                String message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command,
            ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            ProfilMove();
        }


        static void ProfilMove()
        {
            Window win = Window.ActiveWindow;
            // Nothing can be moved without an active window.
            if (win == null) return;
            Document doc = Window.ActiveWindow.Document;
            Part part = doc.MainPart;


            foreach (IComponent obj in SelectedComponent)
            {
                if (obj == null) continue;
                // Saved before any change so its inverse can cancel it at the end of this
                // iteration.
                Matrix trfClosed = obj.Master.Placement;
                ICollection<IDesignBody> CompBodyCol = obj.Content.Bodies;
                double profilLengthMax = 0;
                IDesignEdge ProfilLongEdge = null;
                List<double> profilEdgeList = new List<double>();
                // Defaults kept when the largest face is neither planar nor cylindrical, so the
                // frame stays aligned with world X and Y.
                Direction VectDomX = Direction.DirX;
                Direction VectDomY = Direction.DirY;

                foreach (IDesignBody profilDesignBody in CompBodyCol)
                {
                    if (profilDesignBody == null) continue;
                    ICollection<IDesignEdge> profilEdgeCol = profilDesignBody.Edges;
                    foreach (IDesignEdge profilEdge in profilEdgeCol)
                    {
                        Double p = profilEdge.Shape.Length;
                        if (p > profilLengthMax)
                        {
                            profilLengthMax = p;
                            ProfilLongEdge = profilEdge;
                        }
                    }

                    ICollection<IDesignFace> profilFaceColl = profilDesignBody.Faces;
                    double facearea = 0;
                    IDesignFace profilFace = null;
                    // Keeps the face with the largest area; the strict comparison keeps the first
                    // of equal faces.
                    foreach (IDesignFace face in profilFaceColl)
                    {
                        double area = face.Shape.Area;
                        if (area > facearea)
                        {
                            facearea = area;
                            profilFace = face;
                        }
                    }
                    // The geometry kind is matched on its string form; a planar largest face ends
                    // the whole command, leaving later bodies and components unmoved.
                    if (profilFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        MessageBox.Show("Cet outil ne fonctionne que sur les tubes rond");
                        return;
                    }
                    else if (profilFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder") //tube
                    {
                        // The axis becomes the frame's X and Y is an arbitrary perpendicular,
                        // which fixes the sideways direction of the move.
                        Line Cylindre = profilFace.Shape.GetGeometry<Cylinder>().Axis;
                        VectDomX = Cylindre.Direction;
                        VectDomY = VectDomX.ArbitraryPerpendicular;
                    }

                    Frame VectHom = Frame.Create(Point.Origin, VectDomX, VectDomY);
                    Matrix matInv = Matrix.CreateMapping(VectHom);

                    // Measured through the inverse mapping, the box sizes are the length along the
                    // axis and two extents across it; a tube of outer diameter 40 and length 1000
                    // adds 1000, 40 and 40.
                    Box profilBox = profilDesignBody.Shape.GetBoundingBox(matInv.Inverse, true);
                    profilEdgeList.Add(profilBox.Size.X);
                    profilEdgeList.Add(profilBox.Size.Y);
                    profilEdgeList.Add(profilBox.Size.Z);
                }
                // Vecteur y
                Direction VectDom = VectDomY;
                Vector vect = VectDom.UnitVector;
                // Sorted ascending, so index 0 is the smallest extent and index 1 the next; an
                // empty list means no body was processed.
                profilEdgeList.Sort();
                if (profilEdgeList.Count == 0) continue;
                double profilhauteur = profilEdgeList[0];
                double profillargeur = profilEdgeList[1];
                // With sizes 40, 40 and 1000 the offset is +20, half the diameter along the Y
                // direction.
                double deplacement = profilhauteur / 2;
                // For a masters named with a leading "UP" the offset becomes half the second size;
                // for a round tube both sizes are the diameter, so the result is still +20.
                if (obj.Content.Master.Name.StartsWith("UP"))
                {
                    deplacement = profillargeur / 2;
                }
                // positionnement du tube
                obj.Transform(trfClosed.Inverse);
                // Translates along the unit Y of the frame, each coordinate scaled by the signed
                // offset.
                obj.Transform(Matrix.CreateTranslation(Vector.Create((vect.X * deplacement), (vect.Y * deplacement), (vect.Z * deplacement))));
            }

        }

        static private ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window win = Window.ActiveWindow;
                // Returns an empty array when no window is active, so callers can iterate without
                // a null check.
                return win == null ? new IDesignFace[0] : win.ActiveContext.GetSelection<IDesignFace>();
            }
        }
        static private ICollection<IComponent> SelectedComponent
        {
            get
            {
                Window win = Window.ActiveWindow;
                // Read by both OnUpdate and ProfilMove; with no active window it yields an empty
                // array, so Count is 0 and the loop does nothing.
                return win == null ? new IComponent[0] : win.ActiveContext.GetSelection<IComponent>();
            }
        }

    }
}
