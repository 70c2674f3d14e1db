/*
 * Defines two SpaceClaim command capsules, and each one enables itself only when LexActivator
 * reports a genuine license or a genuine trial. The first walks every design body of the main part
 * and groups bodies whose volumes match to six decimals. It then writes each group's size as a
 * "Qty" custom property on the master of the first body's component. The second reads the first
 * two selected faces and, for each, picks the adjacent planar face nearest the clicked point. It
 * finds the largest circular edge radius on that face and offsets the face within its master body
 * by that radius, with opposite signs for the two faces.
 */
using System;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility.Layout;
using Image = System.Drawing.Image;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Vector = SpaceClaim.Api.V22.Geometry.Vector;
using Cryptlex;

using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    #region capsule

    /// <summary>
    /// The capsule (or wrapper) for the command. Contains metadata and execution logic for the command.
    /// For more information, see https://scdn.ansys.com/index.php?/topic/16075-setting-up-a-spaceclaim-development-environment/#spCM
    /// </summary>
    class CalculQtyWithoutBreakCapsule : CommandCapsule
    {
        /// <summary>
        /// The configuration name of this command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.CalculQtyWithoutBreak";

        /// <summary>
        /// The base constructor registers the command under CommandName, with its display text,
        /// image and hint taken from the project resources.
        /// </summary>
        public CalculQtyWithoutBreakCapsule()
            : base(CommandName, "CalculQtyWithoutBreak",
            Properties.Resources.Identify, Properties.Resources.Qty5Hint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // The command is switched off at the start of every update, so it is re-enabled only
            // when a status equals LA_OK; a swallowed LexActivatorException leaves it disabled.
            command.IsEnabled = false;

            try
            {
                // Product data and product ID are set on every update, before the two status
                // queries that follow.
                LexActivator.SetProductData("<PRODUCT_DATA>");
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                // Both statuses are read each time, and either a genuine license or a genuine
                // trial is enough to enable the command.
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // check license
                if (isLicenseGenuine == LexStatusCodes.LA_OK | isTrialGenuine == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        /// <summary>
        /// The execution context and button rectangle are ignored; the quantity pass runs over the
        /// whole main part rather than the selection.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            SheetMetalQty5();
        }

        /// <summary>
        /// Example: bodies A, B and C have volumes 10.0000001, 10.0000004 and 5. Both A and B round
        /// to 10.000000, so A's pass gives qty 2 and marks B as seen, which means B is skipped
        /// later. C gets qty 1.
        /// </summary>
        static void SheetMetalQty5()
        {
            // main ref of window context
            var window = Window.ActiveWindow;
            Document doc = Window.ActiveWindow.Document;

            #region code spaceclaim

            var part = doc.MainPart;

            // PArt.Components collection (Level 1 + from components instance)
            ICollection<Component> ListeComponents = part.Components;

            // GetDescendants also returns bodies inside nested components, so the counting spans
            // the whole component tree of the main part.
            var listebody = part.GetDescendants<IDesignBody>();

            // compare body x avec la list des body

            // creation d'une selection des composants
            List<IDesignBody> Listebody = listebody.ToList();
            List<IComponent> bodydelete = new List<IComponent>(); // liste des composants bodys a supprimer
            List<IDocObject> currentSelection = new List<IDocObject>();
            List<IDesignBody> bodyselection = new List<IDesignBody>(); // liste
            IComponent ComposantAncestor = null;
            List<IDesignBody> PartInstancedebug = new List<IDesignBody>();
            // PartInstancedebug collects bodies that are already counted, either as the reference
            // of a pass or as a match, so that each volume group writes its quantity once.
            foreach (IDesignBody i in listebody)
            {
                // qty starts at 1 to count body i itself before any matches are added.
                int qty = 1;

                // on verrifie si le composantx a deja ete calcule
                if (PartInstancedebug.Contains(i))
                {

                }
                else  // attendre la fin du calcul sid les body deja calcule sont imbriqué dans les composants
                {
                    // add to list all body deja checké
                    PartInstancedebug.Add(i);

                    // Stocker la tole du component ancestor du body comme reference
                    ComposantAncestor = i.GetAncestor<IComponent>();


                    // The inner scan covers the full list, including bodies already marked.
                    // Because the rounded volumes either match or don't, the whole group is
                    // counted during the first body's pass.
                    foreach (IDesignBody j in listebody)
                    {
                        // comparaison body autre que le body en question
                        if (j == i) // on test si le body de la boucle j n'est pas en cours de boucle i
                        {

                        }
                        else // on test si les volume sont les mêmes
                        {
                            // Rounding both volumes to six decimals treats bodies whose volumes
                            // differ only beyond the sixth decimal place as identical.
                            if (Math.Round(j.Shape.Volume, 6) == Math.Round(i.Shape.Volume, 6))
                            {
                                // validator qty
                                qty = qty + 1; 
                                // Marking j makes the outer loop skip it, so only the first body
                                // of each volume group reaches the property write.
                                PartInstancedebug.Add(j);
                            }
                        }
                    }
                    // write qty for the first tole
                    if (ComposantAncestor == null) continue;
                    // The quantity is stored on the master part of the first body's component,
                    // updating an existing "Qty" entry or creating one. A body with no component
                    // ancestor still marks its group but writes nothing.
                    if (ComposantAncestor.Content.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        // update value
                        ComposantAncestor.Content.Master.CustomProperties["Qty"].Value = qty.ToString();
                    }
                    else
                    {
                        CustomPartProperty.Create(ComposantAncestor.Content.Master, "Qty", qty.ToString());
                    }
                }
            }
            #endregion
        }
    }
    #endregion

    #region capsuleDroit

    /// <summary>
    /// Command that edits the master bodies behind two selected faces by offsetting a planar face
    /// next to each selection.
    /// </summary>
    class ProfilConnectBodySelDroitTubeCapsule : CommandCapsule
    {
        /// <summary>
        /// The configuration name of this command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectBodySelDroitTube";

        public ProfilConnectBodySelDroitTubeCapsule()
            : base(CommandName, "tube",
            Properties.Resources.ProfilConnectDroitBody, Properties.Resources.ProfilConnectDroitBodyHint)
        {
        }

        /// <summary>
        /// The command starts disabled and stays so until OnUpdate finds a genuine license or
        /// trial.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;

        }

        /// <summary>
        /// Same license check as the quantity command, but a LexActivatorException here shows its
        /// code and message in a message box, and the command stays disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<PRODUCT_DATA>");
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // check license
                if (isLicenseGenuine == LexStatusCodes.LA_OK || isTrialGenuine == LexStatusCodes.LA_OK)
                {
                    string str = "License is activated: " + isLicenseGenuine;
                    command.IsEnabled = true;
                }
                else
                {
                    string str = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException err)
            {
                string str = "Error code: " + err.Code + " Error message: " + err.Message;
                MessageBox.Show(str);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {

            // main ref of window context
            var window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            Debug.Assert(part != null, "part != null");

            // The selection is copied into a list so that items can be read by position; only the
            // first two are used, and with fewer than two the command returns without changes.
            ICollection<IDocObject> currentSelection = window.ActiveContext.Selection;
            List<IDocObject> listSelect = new List<IDocObject>();
            List<IDocObject> pipeHeadSelect = new List<IDocObject>();

            foreach (var x in currentSelection)
            {
                listSelect.Add(x);
            }

            if (listSelect.Count < 2) return;

            // get the face or the body in 2 selections
            IDesignFace faceSelection1 = listSelect[0] as IDesignFace;
            IDesignFace faceSelection2 = listSelect[1] as IDesignFace;

            // Component and body ancestors are looked up for the first two selected items; the
            // bodies' master shapes are what the offsets later modify.
            IComponent composantSelection1 = listSelect[0].GetAncestor<IComponent>();
            IComponent composantSelection2 = listSelect[1].GetAncestor<IComponent>();

            IDesignBody designBodySelection1 = listSelect[0].GetAncestor<IDesignBody>();
            IDesignBody designBodySelection2 = listSelect[1].GetAncestor<IDesignBody>();

            #region code mathematique

            Body bodysheet1 = designBodySelection1.Master.Shape;
            Body bodysheet2 = designBodySelection2.Master.Shape;

            List<IDesignFace> listFace1 = new List<IDesignFace>();
            List<IDesignFace> listFace2 = new List<IDesignFace>();

            #region code distance face & recup des composants en x,y

            // Both items must be design faces and each must have a recorded selection point,
            // meaning the clicked spot; otherwise nothing changes.
            if (faceSelection1 == null || faceSelection2 == null) return;
            var selPoint1 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(faceSelection1);
            if (!selPoint1.HasValue) return;
            Point PointSelection_Sheet = selPoint1.Value;

            // Starting at positive infinity lets the first planar neighbour win; later ones
            // replace it only if strictly closer. For example, distances 3.2 then 0.5 choose the
            // second face.
            double distance = Double.PositiveInfinity;
            ICollection<IDesignEdge> edgeSheet1 = faceSelection1.Edges;
            IDesignFace groupeEdges_designface1 = null; // Face du composant1

            foreach (IDesignFace faceofsheet1 in faceSelection1.AdjacentFaces)
            {

                string GeometryType = faceofsheet1.Shape.Geometry.GetType().Name; // test validation type face
                // Comparing the geometry's runtime type name with nameof(Plane) skips cylindrical
                // and other non-planar neighbours. A face with no planar neighbour leaves the
                // result null.
                if (GeometryType != nameof(Plane)) continue; // nameof provide type without namespace (as string in .Net 4.x). end continue to go next item

                var p = faceofsheet1.Shape.ProjectPoint(PointSelection_Sheet);

                var tempDistance = (p.Point.Vector - PointSelection_Sheet.Vector).Magnitude;

                if (tempDistance < distance)
                {
                    distance = tempDistance;

                    groupeEdges_designface1 = faceofsheet1;
                }
            }
            // The list may hold a null face here; that case is rejected before any edge or offset
            // work.
            listFace1.Add(groupeEdges_designface1);




            // The nearest-planar-face search is repeated for the second face, using its own
            // clicked point.
            var selPoint2 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(faceSelection2);
            if (!selPoint2.HasValue) return;
            Point PointSelection_Profile = selPoint2.Value;

            double distance1 = Double.PositiveInfinity;
            IDesignFace groupeEdges_designface2 = null; // Face du composant2

            foreach (IDesignFace faceselectionMesure in faceSelection2.AdjacentFaces)
            {

                string GeometryType = faceselectionMesure.Shape.Geometry.GetType().Name; // test validation type face
                if (GeometryType != nameof(Plane)) continue; // nameof provide type without namespace (as string in .Net 4.x). end continue to go next item

                var p = faceselectionMesure.Shape.ProjectPoint(PointSelection_Profile);

                var tempDistance = (p.Point.Vector - PointSelection_Profile.Vector).Magnitude;

                if (tempDistance < distance1)
                {
                    distance1 = tempDistance;

                    groupeEdges_designface2 = faceselectionMesure;
                }
            }
            listFace2.Add(groupeEdges_designface2);

            #endregion code distance face

            #region code diameter selected face

            // Both planar faces must have been found, since their edges and master shapes are
            // needed next.
            if (groupeEdges_designface1 == null || groupeEdges_designface2 == null) return;
            ICollection<IDesignEdge> edges1 = groupeEdges_designface1.Edges;
            ICollection<IDesignEdge> edges2 = groupeEdges_designface2.Edges;

            // Starting at 0 means only circular edges with a larger radius are taken, and the
            // largest one wins. For example, radii 12.5 and 10 give 12.5. A face with no circular
            // edge keeps 0, so its offset distance is zero.
            double radius1_ = 0;
            IDesignEdge edge1_ = null;

            foreach (IDesignEdge edge in edges1)
            {
                var circle_1 = edge.Shape.GetGeometry<Circle>();
                if (circle_1 == null) continue;
                var radius_1 = circle_1.Radius;

                if (radius_1 > radius1_)
                {
                    radius1_ = radius_1;
                    edge1_ = edge;
                }
            }

            double radius2_ = 0;

            // The second face's largest circular edge radius is found the same way and stored in
            // radius2_.
            foreach (IDesignEdge edge in edges2)
            {
                var circle_2 = edge.Shape.GetGeometry<Circle>();
                if (circle_2 == null) continue;
                var radius_2 = circle_2.Radius;

                if (radius_2 > radius2_)
                {
                    radius2_ = radius_2;
                    edge1_ = edge;
                }
            }

            #endregion code diameter selected body

            #region Offset faces

            // The master shape of each chosen face is used so that OffsetFaces receives faces that
            // belong to the master bodies bodysheet1 and bodysheet2.
            var faceModel = listFace1[0].Master.Shape;
            var faceModel2 = listFace2[0].Master.Shape;

            var faces = new List<SpaceClaim.Api.V22.Modeler.Face>();
            var faces2 = new List<SpaceClaim.Api.V22.Modeler.Face>();

            faces.Add(faceModel);
            faces2.Add(faceModel2);

            // The first face is offset by +radius1_ and the second by -radius2_. The opposite
            // signs move the two faces in opposite senses relative to their own normals.
            bodysheet1.OffsetFaces(faces, radius1_);

            bodysheet2.OffsetFaces(faces2, -radius2_);

            #endregion Offset faces

            #endregion code mathematique

            // deselect all
            window.ActiveContext.Selection = null;
        }

        /// <summary>
        /// Returns the design faces in the active window's selection, or an empty array when no
        /// window is active.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                var window = Window.ActiveWindow;
                if (window != null) return window.ActiveContext.GetSelection<IDesignFace>();

                return new IDesignFace[] { };
            }
        }
    }
}
#endregion
