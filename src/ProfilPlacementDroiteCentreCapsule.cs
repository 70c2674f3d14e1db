/*
 * Moves each selected profile component by a fraction of its section size. The command button is
 * enabled only when a license or trial is valid and exactly one suitable component is selected.
 * OnUpdate checks the license through LexActivator and the selection through SelectedComponent.
 * OnExecute hands off to ProfilMove, which reads the active window's selection itself. For each
 * component, ProfilMove measures the body holding the longest edge and picks an offset from the
 * master name, the body's rotate attribute and a classification property. It then resets the
 * component by the inverse of its master placement and shifts it along one axis of a frame built
 * on that edge.
 */
using Rectangle = System.Drawing.Rectangle;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;
using Window = SpaceClaim.Api.V22.Window;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    internal class ProfilPlacementDroiteCentreCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the command is registered; the constructor passes it to
        /// CommandCapsule together with the resource text, image and hint.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilPlacementDroiteCentre";

        public ProfilPlacementDroiteCentreCapsule()
            : base(CommandName, Properties.Resources.ProfilPlacementDroiteCentreText, Properties.Resources.PlacementProfilDroiteCentre, Properties.Resources.ProfilPlacementDroiteCentreHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate decides when the button becomes usable.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Reset first, so any path that does not set the flag, including a LexActivator
            // exception, leaves the command disabled.
            command.IsEnabled = false;

            try
            {
                // Product data and id are set before the genuineness checks below, which rely on
                // them.
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int licenseStatus = LexActivator.IsLicenseGenuine();

                int trialStatus = LexActivator.IsTrialGenuine();

                // A status of 0 from either check is enough, so a genuine trial enables the
                // command even without an activated license.
                if (licenseStatus == 0 || trialStatus == 0)
                {
                    string licenseStatusActive = "License is activated: " + licenseStatus.ToString();
                    // Enabled only for exactly one selected component whose master name starts
                    // neither with "L" nor with "UP".
                    command.IsEnabled = (SelectedComponent.Count == 1)
                        && (SelectedComponent.ToArray()[0].Content.Master.Name.StartsWith("L").Equals(false))
                        && (SelectedComponent.ToArray()[0].Content.Master.Name.StartsWith("UP").Equals(false));
                }
                else
                {
                    string licenseStatusInactive = "License is not activated: " + licenseStatus.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // The error is shown to the user, and the command stays disabled from the reset
                // above.
                MessageBox.Show(message);
            }
        }
        /// <summary>
        /// The command, context and button area are not used; all input comes from the active
        /// window's selection.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilMove();
        }
        /// <summary>
        /// Works on every IComponent in the selection, not only the single one OnUpdate requires;
        /// OfType drops selected items that are not components.
        /// </summary>
        static void ProfilMove()
        {
            Window window = Window.ActiveWindow;

            if (window == null) return;

            Document doc = Window.ActiveWindow.Document;
            Part part = doc.MainPart;
            ICollection<IDocObject> Selection = window.ActiveContext.Selection;

            foreach (IComponent c in Selection.OfType<IComponent>())
            {
                if (c == null)
                {
                    continue;
                }

                // Placement of the component's master; its inverse is applied at the end, before
                // the offset translation.
                Matrix compoTM = c.Master.Placement;
                ICollection<IDesignBody> bodyListe = c.Content.Bodies;

                // Running maximum shared across all bodies of the component, so a body counts only
                // if one of its edges beats every earlier body's longest edge.
                double longueurBase = 0.0;
                IDesignEdge contourBaseLong = null;
                // Despite its name, the list ends sorted ascending, so index 0 holds the smallest
                // box size and index 1 the middle one.
                List<double> DimensionTrieesEtDecroissantes = new List<double>();

                foreach (IDesignBody b in bodyListe)
                {
                    if (b == null)
                    {
                        continue;
                    }


                    // Recupérer les surface des profils (hors embouts etc), ce serait mieux en recupérant les sections 
                    ICollection<IDesignEdge> contourListe = b.Edges;
                    bool corpsProfil = false;
                    foreach (IDesignEdge item in contourListe)
                    {
                        double test1 = item.Shape.Length;
                        if (test1 > longueurBase)
                        {
                            longueurBase = test1;
                            contourBaseLong = item;
                            // Marks that this body supplied a new longest edge for the component.
                            corpsProfil = true;
                        }
                    }
                    // Seul le corps de l'arête la plus longue (le profil) donne la section
                    if (corpsProfil == false)
                    {
                        // Bodies that did not raise the maximum are not measured, so the sizes
                        // come from the last body that did.
                        continue;
                    }

                    ICollection<IDesignFace> FaceListe = b.Faces;
                    double surfaceBase = 0.0;
                    IDesignFace surfaceBaseHt = null;
                    // Picks the face with the largest area; with a strict comparison the first of
                    // several equal-area faces wins.
                    foreach (IDesignFace item in FaceListe)
                    {
                        double test1 = item.Shape.Area;
                        if (test1 > surfaceBase)
                        {
                            surfaceBase = test1;
                            surfaceBaseHt = item;
                        }
                    }

                    // Fallback axes used when the largest face is not a plane; DirX and DirY are
                    // already perpendicular.
                    Direction dirRepereNormal = Direction.DirX;
                    Direction dirRepereDir = Direction.DirY;

                    // The geometry type is matched by its ToString name; only a planar face
                    // supplies a normal, evaluated at parameter (0, 0).
                    if (surfaceBaseHt.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        //Recupérer la normale et la direction de la surface de la longueur la plus élevée                   
                        SurfaceEvaluation testSurfaceHtNormal = surfaceBaseHt.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        Point pointPlanHt = testSurfaceHtNormal.Point;
                        dirRepereNormal = testSurfaceHtNormal.Normal.UnitVector.Direction;
                        // A straight longest edge gives the second axis; a curved one gets an
                        // arbitrary direction perpendicular to the normal instead.
                        if (contourBaseLong.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            dirRepereDir = contourBaseLong.Shape.GetGeometry<Line>().Direction;
                        }
                        if (contourBaseLong.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            dirRepereDir = dirRepereNormal.ArbitraryPerpendicular;
                        }
                    }
                    // A straight edge that is not perpendicular to the face normal ends the whole
                    // method, leaving this and any later selected components unmoved.
                    if (dirRepereDir.IsPerpendicular(dirRepereNormal) == false)
                    {
                        return;
                    }


                    //Créer le repère local, il servira à mesurer la taille selon X sur du profil selon c'est rotation selon X et peut importe la taille selon Z selon c'est rotation selon X
                    Frame RepereLocal = Frame.Create(Point.Origin, dirRepereNormal, dirRepereDir);
                    // The frame has the face normal as X and the edge direction as Y; passing the
                    // inverse mapping to GetBoundingBox measures the body in those local axes.
                    Matrix Mat = Matrix.CreateMapping(RepereLocal);
                    Box testBox = b.Shape.GetBoundingBox(Mat.Inverse, true);
                    DimensionTrieesEtDecroissantes.Clear();
                    DimensionTrieesEtDecroissantes.Add(testBox.Size.X);
                    DimensionTrieesEtDecroissantes.Add(testBox.Size.Y);
                    DimensionTrieesEtDecroissantes.Add(testBox.Size.Z);
                    // Example: local sizes 100, 6000 and 200 sort to [100, 200, 6000], giving
                    // DimDeltaX 100 and DimDeltaY 200 below.
                    DimensionTrieesEtDecroissantes.Sort();

                }

                // No body produced an edge of positive length, so there is nothing to measure or
                // move.
                if (contourBaseLong == null)
                {
                    continue;
                }
                // GetGeometry returns null for a curved longest edge, and that component is left
                // unmoved.
                Line ligneBaseLong = contourBaseLong.Shape.GetGeometry<Line>();
                if (ligneBaseLong == null)
                {
                    continue;
                }
                Direction goodDirection = ligneBaseLong.Direction;
                Point goodPt = contourBaseLong.Shape.StartPoint;
                // The offset axis is the X direction of a frame built from the edge's start point
                // and direction, not the face normal found above.
                Frame goodRepere = Frame.Create(goodPt, goodDirection);
                Direction gooodDirX = goodRepere.DirX;
                Vector gooodDirXVector = gooodDirX.UnitVector;
                double DimDeltaX = DimensionTrieesEtDecroissantes[0];
                double DimDeltaY = DimensionTrieesEtDecroissantes[1];

                // Stays 0 when no rule below matches, so the component is then only reset by the
                // inverse placement.
                double goodDistA = 0;
                // The name rules run one after another and each match overwrites goodDistA, so the
                // last match wins; a "Tube Ca" name also starts with "T" and ends with the T
                // rule's value.
                if (c.Content.Master.Name.StartsWith("Tube Ca") == true || c.Content.Master.Name.StartsWith("Square") == true)
                {

                    /* L'etat par défaut des TC et Sq*  est d'etre rotate, donc X <  y < z, centré en x
                     * mais s'ils arrivent par le process termiant par UserEdit, ils n'auront pas d'attribut rotate, donc x < y < z, centré en y
                     */

                    IDesignBody eachBodyTC_Sq = c.Content.GetChildren<IDesignBody>().ToArray()[0];
                    String rotateStatusTag = "True";
                    // If the attribute is present and "True", the offset is -DimDeltaX / 2. If it
                    // is present with another value, the earlier goodDistA is kept. If it is
                    // absent, the offset is -DimDeltaY / 2. The "True" initialiser is always
                    // replaced by the out argument. Example: DimDeltaX 100 gives -50.
                    if (eachBodyTC_Sq.Master.TryGetTextAttribute("rotate", out rotateStatusTag))
                    {
                        if (rotateStatusTag == "True")
                        {
                            goodDistA = -DimDeltaX / 2;
                        }
                    }
                    if (!eachBodyTC_Sq.Master.TryGetTextAttribute("rotate", out rotateStatusTag))
                    {
                        goodDistA = -DimDeltaY / 2;
                    }
                }

                if (c.Content.Master.Name.StartsWith("HE") == true)
                {
                    /* L'etat par défaut des HE est d'etre rotate, donc X <  y < z, centré en x
                     * mais s'ils arrivent par le process termiant par UserEdit, ils n'auront pas d'attribut rotate, donc x < y < z, centré en y
                     */

                    IDesignBody eachBodyHE = c.Content.GetChildren<IDesignBody>().ToArray()[0];
                    String rotateStatusTag = "True";
                    // Same three cases as the tube rule: "True" gives minus half the smallest
                    // size, another value keeps the earlier offset, and no attribute gives minus
                    // half the middle size.
                    if (eachBodyHE.Master.TryGetTextAttribute("rotate", out rotateStatusTag))
                    {
                        if (rotateStatusTag == "True")
                        {
                            goodDistA = -DimDeltaX / 2;
                        }
                    }
                    if (!eachBodyHE.Master.TryGetTextAttribute("rotate", out rotateStatusTag))
                    {
                        goodDistA = -DimDeltaY / 2;
                    }

                }

                if (c.Content.Master.Name.StartsWith("Tube Rectangle") == true || c.Content.Master.Name.StartsWith("Tube rectangle") == true || c.Content.Master.Name.StartsWith("Rectangle") == true)
                {
                    /* L'etat par défaut des TR,Tr et R est d'etre rotate, donc X <  y < z, centré en x
                     * mais s'ils arrivent par le process termiant par Edit => z < x < y, centré en y
                     */
                    IDesignBody eachBodyTR = c.Content.GetChildren<IDesignBody>().ToArray()[0];
                    String rotateStatusTag6 = "True";
                    // Example with sizes [100, 200, 6000]: rotate "True" gives -50, and a missing
                    // attribute gives -100.
                    if (eachBodyTR.Master.TryGetTextAttribute("rotate", out rotateStatusTag6))
                    {
                        if (rotateStatusTag6 == "True")
                        {
                            goodDistA = -DimDeltaX / 2;
                        }
                    }
                    if (!eachBodyTR.Master.TryGetTextAttribute("rotate", out rotateStatusTag6))
                    {
                        goodDistA = -DimDeltaY / 2;
                    }

                }

                if (c.Content.Master.Name.StartsWith("IP") == true)
                {
                    /* L'etat par défaut des IP est d'etre rotate, donc X <  z < y, centré en x
                     * mais s'ils arrivent par le process termiant par UserEdit, ils n'auront pas d'attribut rotate, donc x < y < z, centré en y
                     */
                    IDesignBody eachBodyIP = c.Content.GetChildren<IDesignBody>().ToArray()[0];
                    String rotateStatusTag2 = "True";
                    // Reversed from the other shapes: a rotated IP uses minus half the middle
                    // size, and an unrotated one uses plus half the smallest. Example: DimDeltaX
                    // 100 gives +50.
                    if (eachBodyIP.Master.TryGetTextAttribute("rotate", out rotateStatusTag2))
                    {
                        if (rotateStatusTag2 == "True")
                        {
                            goodDistA = -DimDeltaY / 2;
                        }
                    }
                    if (!eachBodyIP.Master.TryGetTextAttribute("rotate", out rotateStatusTag2))
                    {
                        goodDistA = DimDeltaX / 2;
                    }

                }

                if (c.Content.Master.Name.StartsWith("UP") == true)
                {
                    // UP ignores the rotate attribute and always uses minus half the middle size.
                    goodDistA = -DimDeltaY / 2;

                }

                if (c.Content.Master.Name.StartsWith("L") == true)
                {
                    // L uses the full middle size, not half of it.
                    goodDistA = -DimDeltaY;

                }

                // Matches any name starting with "T" except "Tube rectangle" in any letter case,
                // so "Tube Rectangle" keeps the value from its own rule.
                if (c.Content.Master.Name.StartsWith("T") == true && !c.Content.Master.Name.StartsWith("Tube rectangle", StringComparison.OrdinalIgnoreCase))
                {
                    goodDistA = -DimDeltaX / 2;

                }

                // Checked last, so a profil_perso classification overrides every name rule.
                if (c.Content.Master.CustomProperties.ContainsKey("classification"))
                {
                    if (c.Content.Master.CustomProperties["classification"].Value.Equals("profil_perso"))
                    {
                        goodDistA = -DimDeltaY / 2;
                    }
                }
                // The inverse placement is applied first, then the offset. Example: goodDistA -50
                // with a unit X axis of (0, 1, 0) translates by (0, -50, 0).
                c.Transform(compoTM.Inverse);
                c.Transform(Matrix.CreateTranslation(Vector.Create(gooodDirXVector.X * goodDistA, gooodDirXVector.Y * goodDistA, gooodDirXVector.Z * goodDistA)));

            }

        }

        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                var window = Window.ActiveWindow;
                return (window != null) ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
        /// <summary>
        /// Components selected in the active window, or an empty array when no window is open, so
        /// OnUpdate's count check sees 0.
        /// </summary>
        private static ICollection<IComponent> SelectedComponent
        {
            get
            {
                var window = Window.ActiveWindow;
                return (window != null) ? window.ActiveContext.GetSelection<IComponent>() : new IComponent[0];
            }
        }
    }
}
