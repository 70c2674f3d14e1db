/*
 * Moves one selected profile component sideways from its longest straight edge, by an offset taken
 * from its cross-section size, for the left-centre placement command. OnUpdate enables the command
 * only after a passing licence or trial check, and only when exactly one component is selected
 * whose master name starts with neither "L" nor "UP"; OnExecute then calls ProfilMove. ProfilMove
 * finds the body that owns the longest edge and measures that body in a frame built from its
 * largest face and that edge. It then picks the offset from the master name, a "rotate" text
 * attribute and a "classification" custom property. The current placement is cancelled, then one
 * translation perpendicular to the edge is applied.
 */
#region Directives ***************************************
using System;
using System.Collections.Generic;
using System.IO;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cryptlex;
using Point = SpaceClaim.Api.V22.Geometry.Point;

#endregion Directives ***************************************
namespace SpaceClaim.Api.V22.Examples
{ 
    class ProfilPlacementGaucheCentreCapsule : CommandCapsule
    { 
        /// <summary>
        /// The base constructor takes the command's display text, image and hint from the project
        /// resources.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilPlacementGaucheCentre"; public ProfilPlacementGaucheCentreCapsule() : base(CommandName, Properties.Resources.ProfilPlacementGaucheCentreText, Properties.Resources.PlacementProfilGaucheCentre, Properties.Resources.ProfilPlacementGaucheCentreHint) { }
        protected override void OnInitialize(Command command)
        {
			// The command starts disabled; OnUpdate decides when it becomes available.
			command.IsEnabled = false;
		}
        protected override void OnUpdate(Command command)
        {
            // The command is disabled first, so it stays disabled whenever a licence call throws
            // and the catch block runs.
            command.IsEnabled = false;
            try
            {
				// The product data and product identifier are set on every update, before the two
				// genuineness checks.
				LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
				int isLicenseGenuine = LexActivator.IsLicenseGenuine();
				int isTrialGenuine = LexActivator.IsTrialGenuine();
				// A zero status from either the licence check or the trial check is enough to go
				// on to the selection test.
				if (isLicenseGenuine == 0 || isTrialGenuine == 0)
				{
					string popup = "License is activated: " + isLicenseGenuine.ToString();
					// Exactly one component must be selected, and its master name must start with
					// neither "L" nor "UP". Count is tested first, so ToArray()[0] is never read
					// on an empty selection.
					command.IsEnabled = SelectedComponent.Count == 1 && SelectedComponent.ToArray()[0].Content.Master.Name.StartsWith("L").Equals(false) && SelectedComponent.ToArray()[0].Content.Master.Name.StartsWith("UP").Equals(false);
				}
				else
				{
					string popup = "License is not activated: " + isLicenseGenuine.ToString();
					command.IsEnabled = false;
				}
			}
            catch (LexActivatorException ex)
            {
                // The error is shown in a message box, and the command keeps the disabled state
                // set above.
                string errMsg = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(errMsg);
            }
			
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilMove();
        }
        /// <summary>
        /// The method returns at once when no window is active. The return inside the body loop
        /// ends the whole method, so that component and any later ones are not moved.
        /// </summary>
        private static void ProfilMove()
        {
            SpaceClaim.Api.V22.Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
            if (window == null)
                return;
            SpaceClaim.Api.V22.Document doc = SpaceClaim.Api.V22.Window.ActiveWindow.Document;
            Part partcourante = doc.MainPart;
            var ilecture = window.ActiveContext.GetSelection<IComponent>();
            // Each selected component is handled on its own, and null entries are skipped.
            foreach (IComponent comp in ilecture) //Sélection du fichier sur espace claim
            {
                if (comp == null)
                    continue;
                // The placement is captured before any change, so that its inverse can cancel it
                // at the end.
                Matrix matriceinit = comp.Master.Placement;


                ICollection<IDesignBody> bodies = comp.Content.Bodies; //Récupération des corps sélectionnés
                // dmax is shared across all bodies, so a body counts as the profile only if it has
                // an edge longer than every edge seen before. edgemax ends as the longest edge
                // overall.
                double dmax = 0;
                IDesignEdge edgemax = null; // Edge à retourner le plus long
                List<double> sorted = new List<double>();

                foreach (IDesignBody body in bodies) //Boucle recherche de la longueur maximum de l'Edge
                {
                    if (body == null)
                        continue;
                    ICollection<IDesignEdge> edges = body.Edges;
                    ICollection<IDesignFace> faces = body.Faces;
                    bool corpsProfil = false;
                    foreach (IDesignEdge item in edges) //Edge le plus long
                    {
                        double dlongueur = item.Shape.Length;
                        if (dlongueur > dmax)
                        { dmax = dlongueur; edgemax = item; corpsProfil = true; }
                    }
                    if (!corpsProfil) //Seul le corps de l'Edge le plus long (le profil) donne la section
                        continue;
                    double fmax = 0;
                    IDesignFace facemax = null; //Face la plus grande
                    foreach (IDesignFace item in faces) //Face la plus grande
                    {
                        double area = item.Shape.Area;
                        if (area > fmax)
                        { fmax = area; facemax = item; }
                    }

                    // These defaults are used when the largest face is not planar, and they are
                    // reset for each body.
                    Direction n0 = Direction.DirX;
                    Direction d0 = Direction.DirY;
                    // Geometry types are checked by comparing type names. For a plane, the normal
                    // at parameter (0, 0) gives n0. d0 follows the longest edge when that edge is
                    // a line, and is any perpendicular of n0 otherwise.
                    if (facemax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        SurfaceEvaluation eval = facemax.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        Point point = eval.Point;
                        n0 = eval.Normal.UnitVector.Direction;
                        if (edgemax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            d0 = edgemax.Shape.GetGeometry<Line>().Direction;
                        }
                        if (edgemax.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            d0 = n0.ArbitraryPerpendicular;
                        }
                    }
                    // Frame.Create needs perpendicular axes. When n0 and d0 are not perpendicular,
                    // the method returns without moving anything further.
                    if (d0.IsPerpendicular(n0) == false)
                    { return; }

                    Frame frame_A = Frame.Create(Point.Origin, n0, d0);//Création du repere à la verticale
                    Matrix fromLocal = Matrix.CreateMapping(frame_A);
                    // Measuring through the inverse mapping aligns the box with n0 and d0, so its
                    // three sizes are the section sides and the profile length.
                    Box bounds = body.Shape.GetBoundingBox(fromLocal.Inverse, true);
                    sorted.Clear();
                    sorted.Add(bounds.Size.X); // remplissage de la liste de longueur
                    sorted.Add(bounds.Size.Y); // remplissage de la liste de longueur
                    sorted.Add(bounds.Size.Z); // remplissage de la liste de longueur
                    // The list is refilled only by bodies that raised the maximum, so it ends with
                    // the extents of the body holding the longest edge. For example, a 50 by 100
                    // section that is 2000 long gives [50, 100, 2000].
                    sorted.Sort();// Sort the sides of the extents in ascending order

                }
                if (edgemax == null || sorted.Count < 2)
                    continue;
                // A longest edge that is not a line gives no Line, and the component is skipped.
                Line lineMax = edgemax.Shape.GetGeometry<Line>();
                if (lineMax == null)
                    continue;
                Direction direction0 = lineMax.Direction;
                // The frame's Z axis follows the edge, so DirX is a direction perpendicular to the
                // profile, and the offset is applied along it.
                Frame frame = Frame.Create(edgemax.Shape.StartPoint, direction0);
                Direction dirx = frame.DirX;
                Vector vectx = dirx.UnitVector;
                // longueur is the smallest extent and largeur the middle one. With [50, 100,
                // 2000], longueur is 50 and largeur is 100.
                double longueur = sorted[0];
                double largeur = sorted[1];
                // yoffset stays 0, so the component gets no move, unless a branch below matches.
                // Later branches overwrite earlier ones.
                double yoffset = 0;
                if (comp.Content.Master.Name.StartsWith("Tube Ca") || comp.Content.Master.Name.StartsWith("Square"))
                {
                    IDesignBody body = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string value = "True";
                    // The initial "True" is replaced by the out value. A present attribute equal
                    // to "True" gives half the smallest side (25 in the example), and an absent
                    // attribute gives half the middle side (50). A present attribute with any
                    // other value leaves yoffset unchanged.
                    if (body.Master.TryGetTextAttribute("rotate", out value))
                    { if (value == "True") { yoffset = longueur / 2; } }
                    if (body.Master.TryGetTextAttribute("rotate", out value) == false)
                    { yoffset = largeur / 2; }
                }

                if (comp.Content.Master.Name.StartsWith("HE"))
                {
                    IDesignBody body = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string value = "True";
                    if (body.Master.TryGetTextAttribute("rotate", out value))
                    { if (value == "True") { yoffset = longueur / 2; } }
                    if (body.Master.TryGetTextAttribute("rotate", out value) == false)
                    { yoffset = largeur / 2; }
                }

                if (comp.Content.Master.Name.StartsWith("Tube Rectangle") || comp.Content.Master.Name.StartsWith("Tube rectangle") || comp.Content.Master.Name.StartsWith("Rectangle"))
                {
                    IDesignBody body = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string value = "True";
                    if (body.Master.TryGetTextAttribute("rotate", out value))
                    { if (value == "True") { yoffset = longueur / 2; } }
                    if (body.Master.TryGetTextAttribute("rotate", out value) == false)
                    { yoffset = largeur / 2; }
                }
                if (comp.Content.Master.Name.StartsWith("IP"))
                {
                    IDesignBody body = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string value = "True";
                    // IP names swap the rule: "True" gives half the middle side (50), and an
                    // absent attribute gives the negative half of the smallest side (-25).
                    if (body.Master.TryGetTextAttribute("rotate", out value))
                    { if (value == "True") { yoffset = largeur / 2; } }
                    if (body.Master.TryGetTextAttribute("rotate", out value) == false)
                    { yoffset = -longueur / 2; }
                }

                if (comp.Content.Master.Name.StartsWith("UP"))
                {
                    IDesignBody body = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string value = "True";
                    if (body.Master.TryGetTextAttribute("rotate", out value))
                    { if (value == "True") { yoffset = longueur  / 2; } }
                    if (body.Master.TryGetTextAttribute("rotate", out value) == false)
                    { yoffset = largeur  / 2; }
                }

                // This runs after the name branches above, so any other name starting with "T",
                // including those starting with "Tube Ca", ends with longueur / 2 whatever its
                // rotate attribute. Names starting with "Tube rectangle", in any letter case, are
                // excluded.
                if (comp.Content.Master.Name.StartsWith("T") && !comp.Content.Master.Name.StartsWith("Tube rectangle", StringComparison.OrdinalIgnoreCase))
                { yoffset = longueur / 2; }

                // Checked last, a "profil_perso" classification overrides every name rule with
                // half the middle side.
                if (comp.Content.Master.CustomProperties.ContainsKey("classification"))
                { if (comp.Content.Master.CustomProperties["classification"].Value.Equals("profil_perso")) { yoffset = largeur/2; } }
             

                // Applying the inverse of the placement captured at the start brings the component
                // back to an identity placement before the offset is added.
                comp.Transform(matriceinit.Inverse);
                // The component moves by yoffset along the frame's X direction; a negative value
                // moves it the opposite way.
                comp.Transform(Matrix.CreateTranslation(Vector.Create(vectx.X * yoffset, vectx.Y * yoffset, vectx.Z * yoffset)));

            }
        }
        /// <summary>
        /// Returns an empty array instead of reading a selection when no window is active.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                SpaceClaim.Api.V22.Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
                if (window != null)
                    return SpaceClaim.Api.V22.Window.ActiveWindow.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }
        /// <summary>
        /// OnUpdate reads this property. With no active window it yields an empty array, so Count
        /// is 0 and the command stays disabled.
        /// </summary>
        static ICollection<IComponent> SelectedComponent
        {
            get
            {
                SpaceClaim.Api.V22.Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
                if (window != null)
                    return SpaceClaim.Api.V22.Window.ActiveWindow.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
    }

}
