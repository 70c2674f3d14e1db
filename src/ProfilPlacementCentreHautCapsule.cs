/*
 * Registers a SpaceClaim command that cancels each selected component's placement and then shifts
 * it by a negative offset along a direction perpendicular to its profile, the opposite sign to the
 * Bas variant. Availability requires a successful LexActivator license or trial check and exactly
 * one selected component whose content name starts with neither "UP" nor "T ". ProfilMove sizes
 * the section from a bounding box of the body holding the longest edge, framed on the largest
 * face's normal. It then picks minus half the smallest size, minus half the middle size or minus
 * the full smallest size from name prefixes, a "rotate" attribute and a "classification" property.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Geometry;
    using Point = SpaceClaim.Api.V22.Geometry.Point;
    using System.Linq;

    using SpaceClaim.Api.V22;
    using System.Windows.Forms;
    using Cryptlex;

    class ProfilPlacementCentreHautCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilPlacementCentreHaut";


        public ProfilPlacementCentreHautCapsule()
            : base(
                ProfilPlacementCentreHautCapsule.CommandName, Properties.Resources.ProfilPlacementCentreHautText,
                Properties.Resources.PlacementProfilCentreHaut, Properties.Resources.ProfilPlacementCentreHautHint)
        {

        }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset so that any license exception leaves the command disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int genuineLicense = LexActivator.IsLicenseGenuine();
                int genuineTrial = LexActivator.IsTrialGenuine();
                // LexActivator returns 0 (LA_OK) on success, so either a genuine license or a
                // genuine trial enables the command.
                if (genuineLicense == 0 || genuineTrial == 0)
                {
                    // Only one component may be selected; UP and T section names have no rule in
                    // ProfilMove below and are excluded here.
                    command.IsEnabled = SelectedComponent.Count == 1
                        && SelectedComponent.ToArray()[0].Content.Master.Name.StartsWith("UP").Equals(false)
                        && SelectedComponent.ToArray()[0].Content.Master.Name.StartsWith("T ").Equals(false);
                }
                else
                {
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                // License errors are shown to the user, and IsEnabled stays false.
                string msg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilMove();
        }
         
     
        private static ICollection<IComponent> SelectedComponent
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    return window.ActiveContext.GetSelection<IComponent>();
                }
                return new IComponent[0];
            }


        }
        private static void ProfilMove()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
            {
                return;
            }

            // Every component in the selection is processed, though OnUpdate allows only one.
            ICollection<IDocObject> selec = window.ActiveContext.Selection;
            foreach (IComponent selComp in selec.OfType<IComponent>())
            {
                if (selComp == null)
                    continue;
                Matrix matSelComp = selComp.Master.Placement;
                ICollection<IDesignBody> bodies = selComp.Content.Bodies;
                // sel is shared across bodies, so a body is measured only when it holds an edge
                // longer than any found in earlier bodies.
                double sel = 0;
                IDesignEdge EdgeSel = null;
                List<double> dim = new List<double>();
                foreach (IDesignBody body in bodies)
                {
                    if (body == null)
                        continue;

                    ICollection<IDesignEdge> edges = body.Edges;
                    bool corpsProfil = false;
                    foreach (IDesignEdge edge in edges)
                    {
                        double le = edge.Shape.Length;
                        if (le > sel)
                        {
                            sel = le;
                            EdgeSel = edge;
                            corpsProfil = true;
                        }
                    }
                    // seul le corps de l'arête la plus longue (le profil) donne la section
                    if (!corpsProfil)
                        continue;

                    ICollection<IDesignFace> faces = body.Faces;
                    double a = 0;
                    IDesignFace faceSel = null;

                    // The largest-area face supplies the X axis (its normal) when it is planar.
                    foreach (IDesignFace face in faces)
                    {
                        double ar = face.Shape.Area;
                        if (ar > a)
                        {
                            a = ar;
                            faceSel = face;
                        }
                    
                    }
                    Direction dirX = Direction.DirX;
                    Direction dirY = Direction.DirY;
                    // The type is tested by its name string. Y follows a straight longest edge;
                    // otherwise an arbitrary perpendicular to X is used, and a non-planar face
                    // keeps world X and Y.
                    if (faceSel.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        SurfaceEvaluation curvili = faceSel.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        dirX = curvili.Normal.UnitVector.Direction;

                        if (EdgeSel.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            dirY = EdgeSel.Shape.GetGeometry<Line>().Direction;
                        }
                        if (EdgeSel.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            dirY = dirX.ArbitraryPerpendicular;
                        }
                    }
                    
                    // A non-perpendicular pair ends the whole method, leaving later selected
                    // components unmoved.
                    if (!dirY.IsPerpendicular(dirX))
                    {
                        return;
                    }

                    Frame frame = Frame.Create(Point.Origin, dirX, dirY);
                    Matrix transform = Matrix.CreateMapping(frame);
                    // Box sizes are measured in the frame's axes, so they match the section widths
                    // and the length.
                    Box textBox = body.Shape.GetBoundingBox(transform.Inverse, true);

                    dim.Clear();
                    dim.Add(textBox.Size.X);
                    dim.Add(textBox.Size.Y);
                    dim.Add(textBox.Size.Z);
                    // Ascending order puts the smallest size at dim[0] and the middle one at
                    // dim[1]. The last body holding the longest edge sets these values.
                    dim.Sort();

                }

                // A non-null EdgeSel implies dim was filled; a curved longest edge skips the
                // component.
                if (EdgeSel == null)
                    continue;
                Line lineFrame = EdgeSel.Shape.GetGeometry<Line>();
                if (lineFrame == null)
                    continue;
                Direction dirFrame = lineFrame.Direction;
                Point p1 = EdgeSel.Shape.StartPoint;
                // Frame with Z along the profile; its API-chosen DirY is the direction of the
                // offset.
                Frame frame1 = Frame.Create(p1, dirFrame);
                Direction dirX1 = frame1.DirY;
                Vector u = dirX1.UnitVector;

                double a1 = dim[0];
                double a2 = dim[1];
                // The default is minus half the smallest size; for example, sorted sizes 50, 100,
                // 3000 give aa = -25.
                double aa = -a1 / 2.0;
                           
                // Later tests overwrite aa, so the last matching rule decides.
                if (selComp.Content.Master.Name.StartsWith("HE"))
                {
                    IDesignBody bodyHE = selComp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string rotate = "True";
                    // A "True" attribute gives minus half the middle size, another value keeps the
                    // earlier aa, and an absent attribute gives minus half the smallest size. For
                    // a 50 x 100 section with "True", aa = -50.
                    if (bodyHE.Master.TryGetTextAttribute("rotate", out rotate))
                    {
                        if (rotate == "True") { aa = -a2 / 2.0; }
                    }
                    if (!bodyHE.Master.TryGetTextAttribute("rotate", out rotate))
                    {
                        aa = -a1 / 2.0;
                    }

                }

                if (selComp.Content.Master.Name.StartsWith("Tube Rectangle") || selComp.Content.Master.Name.StartsWith("Tube rectangle") || selComp.Content.Master.Name.StartsWith("Rectangle"))
                {
                    IDesignBody bodyRect = selComp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string rotate = "True";
                    if (bodyRect.Master.TryGetTextAttribute("rotate", out rotate))
                    {
                        if (rotate == "True")
                        {
                            aa = -a2 / 2.0;
                        }

                    }
                    if (!bodyRect.Master.TryGetTextAttribute("rotate", out rotate))
                    {
                        aa = -a1 / 2.0;
                    }


                }

                // IP reverses the HE rule: "True" gives minus half the smallest size, and absent
                // gives minus half the middle size.
                if (selComp.Content.Master.Name.StartsWith("IP"))
                {
                    IDesignBody bodyHE = selComp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string rotate = "True";
                    if (bodyHE.Master.TryGetTextAttribute("rotate", out rotate))
                    {
                        if (rotate == "True")
                        { aa = -a1 / 2.0; }

                    }
                    if (!bodyHE.Master.TryGetTextAttribute("rotate", out rotate))
                    {
                        aa = -a2 / 2.0;
                    }

                }

                // L shapes move by the full smallest size, for example -6 for sorted sizes 6, 50.
                if (selComp.Content.Master.Name.StartsWith("L"))
                {
                    aa = -a1;
                }

                // A "profil_perso" classification overrides every name rule with minus half the
                // smallest size.
                if (selComp.Content.Master.CustomProperties.ContainsKey("classification"))
                {
                    if (selComp.Content.Master.CustomProperties["classification"].Value.Equals("profil_perso"))
                    { aa = -a1 / 2.0; }
                }

                // The placement is reset first, so the offset is measured from the unplaced
                // position and does not add to a previous one.
                selComp.Transform(matSelComp.Inverse);
                selComp.Transform(Matrix.CreateTranslation(Vector.Create(u.X * aa, u.Y * aa, u.Z * aa)));
            }
        }

    }
}
