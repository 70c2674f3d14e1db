/*
 * Provides a licence-gated SpaceClaim command that works on two selected faces of tube bodies and
 * moves them in opposite directions by half a tube diameter. OnUpdate enables the command only
 * when a licence or trial check succeeds and two objects are selected. OnExecute builds, for each
 * planar face, axes from its normal and its longest straight edge, and measures the owning body in
 * those axes. The middle of the first body's sorted sizes is taken as the diameter. The text
 * attribute "coupe" on the first face chooses the direction of the offsets; the attribute values
 * of both faces are then swapped and another command is run by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

using SpaceClaim.Api.V22;
using V22Geometry = SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose OnUpdate and OnExecute overrides hold all the behaviour; no state is
    /// kept between calls.
    /// </summary>
    class JunctionTubeRondDroitToBiseauCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier the command is registered under; OnExecute runs another command by a name of
        /// the same form.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionTubeRondDroitToBiseau";

        public JunctionTubeRondDroitToBiseauCapsule()
			:base(CommandName, Properties.Resources.ProfilConnectDroitBodyText, Properties.Resources.ProfilConnectDroitBody, Properties.Resources.ProfilConnectDroitBodyHint)
		{

		}

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate recomputes availability whenever the application refreshes
            // the command.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled first, so a licence exception, which only shows a message, leaves
            // the command unavailable.
            command.IsEnabled = false;

                      try
            {
                // Set Product Data Encoded
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                // Set Product Id
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // Both checks return 0 on success, so a genuine licence or a genuine trial is
                // enough to pass the test below.
                int genuineFlag = LexActivator.IsLicenseGenuine();
                int genuineFlaTest = LexActivator.IsTrialGenuine();

                if (genuineFlag == 0 || genuineFlaTest == 0)
                {
                    // Insert code when License is Genuine/Valid
                    string activFlag = "License is activated: " + genuineFlag;
                    // Requires an open window and exactly two selected objects, because OnExecute
                    // reads the first two selection entries by index; whether they are faces is
                    // only checked on execution.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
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
                // The error code and message are shown to the user, and IsEnabled keeps the false
                // value set at the top.
                string ErCode = "Error code: " + ex.Code + " " + "Error message: " + ex.Message;
                MessageBox.Show(ErCode);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
                // Relies on OnUpdate having required an active window and two selected objects;
                // Debug.Assert only checks the main part in debug builds.
                Window activeWindow = Window.ActiveWindow;
                Part mainPart = activeWindow.Document.MainPart;

                System.Diagnostics.Debug.Assert(mainPart != null, "part != null");

                System.Collections.Generic.ICollection<IDocObject> selection = activeWindow.ActiveContext.Selection;
                System.Collections.Generic.List<IDocObject> numberCollection = new System.Collections.Generic.List<IDocObject>();
                System.Collections.Generic.List<IDocObject> numberCollection2 = new System.Collections.Generic.List<IDocObject>();

                // récuperer la sélection de face dans une liste
                foreach (var obj in selection)
                {
                    // The selection is copied into a list so the two objects can be addressed by
                    // index; their order decides which face supplies the coupe attribute and which
                    // offset sign each face gets.
                    numberCollection.Add(obj);
                }

                // Identifier les composants associés aux faces sélectionnées
                IComponent iCompo = numberCollection[0].GetAncestor<IComponent>();
                IComponent iCompo2 = numberCollection[1].GetAncestor<IComponent>();

                V22Geometry.Matrix placement = iCompo != null ? iCompo.Master.Placement : V22Geometry.Matrix.Identity;
                V22Geometry.Matrix placement2 = iCompo2 != null ? iCompo2.Master.Placement : V22Geometry.Matrix.Identity;


                // Convertir les objets en faces IDesign
                IDesignFace designFace1 = numberCollection[0] as IDesignFace;
                IDesignFace designFace2 = numberCollection[1] as IDesignFace;

                // Anything other than two design faces stops with a message asking the user to
                // check the selection, and nothing is changed.
                if (designFace1 == null || designFace2 == null)
                {
                    MessageBox.Show("Vérifier la sélection");
                    return;
                }

                IDesignBody body1 = designFace1.Parent;
                IDesignBody body2 = designFace2.Parent;

                // Calculer les matrices de transformation
                V22Geometry.Matrix ictest = body1.TransformToMaster;
                V22Geometry.Matrix ictest2 = body2.TransformToMaster;


                // Initialiser les variables directionnelles
                V22Geometry.Direction dofaceDirX1 = V22Geometry.Direction.DirX;
                // These default axes stay in use when the first face is not a plane; they are
                // perpendicular, so the check below passes for such faces.
                V22Geometry.Direction dofaceDirY1 = V22Geometry.Direction.DirY;

                // Récupérer les bords de la première face
                System.Collections.Generic.ICollection<IDesignEdge> designEdges1 = designFace1.Edges;
                List<IDocObject> distance1 = new List<IDocObject>();
                List<IDocObject> distance2 = new List<IDocObject>();
                List<IDocObject> selected_edge = new List<IDocObject>();

                // Trouver l'arête la plus longue de la première face
            double Max_Lenght = 0;
            IDesignEdge Long_edge = null;
            // The strict comparison keeps the first edge found when several edges share the
            // greatest length.
            foreach (IDesignEdge var in designEdges1)
            {
                double Lenght_Var = var.Shape.Length;

                if (Lenght_Var > Max_Lenght)
                {
                    Max_Lenght = Lenght_Var;
                    Long_edge = var;
                }
            }

            // Récupérer la géométrie de la face et déterminer les directions

            if (designFace1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    // The plane test compares the geometry's type name as text; for a plane the
                    // normal is the same everywhere, so evaluating at parameter (0, 0) gives the
                    // face normal, which becomes the X axis.
                    V22Geometry.SurfaceEvaluation dofaceSurfaceEval1 = designFace1.Shape.Geometry.Evaluate(V22Geometry.PointUV.Create(0, 0));
                    V22Geometry.Point dofacePoint0 = dofaceSurfaceEval1.Point;

                    dofaceDirX1 = dofaceSurfaceEval1.Normal.UnitVector.Direction;


                    // A straight longest edge of a planar face lies in that plane, so its
                    // direction is perpendicular to the normal and serves as Y; a curved longest
                    // edge gets an arbitrary perpendicular instead.
                    if (Long_edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dofaceDirY1 = Long_edge.Shape.GetGeometry<V22Geometry.Line>().Direction;
                    }
                    if (Long_edge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dofaceDirY1 = (dofaceDirX1).ArbitraryPerpendicular;
                    }
                }

                // Guards the frame creation below, which needs two perpendicular directions; a
                // mismatch stops with a message.
                if (dofaceDirY1.IsPerpendicular(dofaceDirX1) != true)
                {   
                    MessageBox.Show("Vérifier la sélection");
                    return;
                }

                // Créer un repère et calculer la longueur et la largeur de la première face


                V22Geometry.Frame dofaceFrame1 = V22Geometry.Frame.Create(V22Geometry.Point.Origin, dofaceDirX1, dofaceDirY1);
                // Mapping matrix of a frame at the world origin; its inverse expresses the body in
                // the face axes, so the box below is aligned with the face normal and the longest
                // edge rather than with the world axes.
                V22Geometry.Matrix mat1 = V22Geometry.Matrix.CreateMapping(dofaceFrame1);
                // The box measures the whole parent body, not just the selected face.
                V22Geometry.Box boundingbox = designFace1.Parent.Shape.GetBoundingBox(mat1.Inverse, true);


                List<double> res_cube1 = new List<double>();

                // Each size is multiplied by 1000 and rounded to two decimals, so a side of
                // 0.04239 becomes 42.39; after the sort that follows, index 1 holds the middle
                // value.
                res_cube1.Add(System.Math.Round(boundingbox.Size.X * 1000, 2));
                res_cube1.Add(System.Math.Round(boundingbox.Size.Y * 1000, 2));
                res_cube1.Add(System.Math.Round(boundingbox.Size.Z * 1000, 2));

                // le trie 
                res_cube1.Sort();


                // Récupérer les bords de la deuxième face
                System.Collections.Generic.ICollection<IDesignEdge> designEdges2 = designFace2.Edges;
                // The second face goes through the same longest-edge search, axis choice and
                // perpendicularity check as the first.
                double Max_Lenght2 = 0;
                IDesignEdge Long_edge2 = null;

                // Trouver l'arête la plus longue de la deuxième face
                foreach (IDesignEdge var in designEdges2)
                {
                    double Lenght_Var2 = var.Shape.Length;

                    if (Lenght_Var2 > Max_Lenght2)
                    {
                        Max_Lenght2 = Lenght_Var2;
                        Long_edge2 = var;
                    }
                }

                V22Geometry.Direction dofaceDirX2 = V22Geometry.Direction.DirX;
                V22Geometry.Direction dofaceDirY2 = V22Geometry.Direction.DirY;

                // Récupérer la géométrie de la deuxième face et déterminer les directions
                if (designFace2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    V22Geometry.SurfaceEvaluation dofaceSurfaceEval2 = designFace2.Shape.Geometry.Evaluate(V22Geometry.PointUV.Create(0, 0));
                    dofaceDirX2 = dofaceSurfaceEval2.Normal.UnitVector.Direction;

                    if (Long_edge2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dofaceDirY2 = Long_edge2.Shape.GetGeometry<V22Geometry.Line>().Direction;
                    }

                    if (Long_edge2.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dofaceDirY2 = (dofaceDirX2).ArbitraryPerpendicular;
                    }
                }

                if (dofaceDirY2.IsPerpendicular(dofaceDirX2) != true)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }

                // Créer un nouveau repère et calculer la longueur et la largeur de la deuxième face
                V22Geometry.Frame dofaceFrame2 = V22Geometry.Frame.Create(V22Geometry.Point.Origin, dofaceDirX2, dofaceDirY2);
                V22Geometry.Matrix mat2 = V22Geometry.Matrix.CreateMapping(dofaceFrame2);
                V22Geometry.Box boundingbox2 = designFace2.Parent.Shape.GetBoundingBox(mat2.Inverse, true);

                // Ajouter les dimensions à la liste
                List <double> dim_cube1 = new List<double>();
                // Sorted sizes of the second body in its own face axes, scaled and rounded the
                // same way as for the first body.
                dim_cube1.Add(Math.Round(boundingbox2.Size.X * 1000, 2));
                dim_cube1.Add(Math.Round(boundingbox2.Size.Y * 1000, 2));
                dim_cube1.Add(Math.Round(boundingbox2.Size.Z * 1000, 2));
                dim_cube1.Sort();



                // Copier les faces pour les modifier
                List<SpaceClaim.Api.V22.Modeler.Face> faces1 = new List<SpaceClaim.Api.V22.Modeler.Face>();
                List<SpaceClaim.Api.V22.Modeler.Face> faces2 = new List<SpaceClaim.Api.V22.Modeler.Face>();
                // OffsetFaces takes a collection of faces, so each master face shape is wrapped in
                // its own one-element list.
                faces1.Add(designFace1.Master.Shape);
                faces2.Add(designFace2.Master.Shape);

            // Diametre = dimension médiane de la première face
            double diam = res_cube1[1] * 0.001;

            // Récupérer l'attribut de coupe
            string coupe;

            // diam is the middle sorted size scaled back by 0.001: for sizes 42.4, 42.4 and 600 it
            // is 0.0424, so each face moves 0.0212. The attribute is read from the first face's
            // master only; if it is missing or holds any other value, nothing changes.
            if (((DocObject)((IDesignFace)designFace1).Master).TryGetTextAttribute("coupe", out coupe))
            {
                // With DroiteLong on the first face, that face moves by minus half the diameter
                // and the second by plus half, and the attribute values are swapped. Running again
                // on the same faces in the same order therefore takes the other branch and
                // reverses these offsets.
                if (coupe == "DroiteLong")// Droit suit Biseau ------------------------------------------------------------------------//
                {
                    // offset body1 faces1 left
                    body1.Master.Shape.OffsetFaces(faces1, -diam / 2);
                    // offset body2 faces2 right
                    body2.Master.Shape.OffsetFaces(faces2, diam / 2);

                    // Attribut next to 180
                    ((DocObject)designFace1.Master).SetTextAttribute("coupe", "DroiteCourt");

                    // Attribut next to 0
                    ((DocObject)designFace2.Master).SetTextAttribute("coupe", "DroiteLong");

                    // Once both bodies and both attributes are updated, the command registered as
                    // Weldments_v25r1.ProfilConnectC is run, and this command ends.
                    Command.Execute("Weldments_v25r1.ProfilConnectC"); // Executer le script plugin
                    return;
                }



                // Mirror of the branch above, with the offset signs and attribute values
                // exchanged.
                if (coupe == "DroiteCourt") // Biseau suit Droit --------------------------------------------------------------------//
                {
                    // offset body1 faces1 left
                    body1.Master.Shape.OffsetFaces(faces1, diam / 2);
                    // offset body2 faces2 right
                    body2.Master.Shape.OffsetFaces(faces2, -diam / 2);

                    // Attribut next to 180
                    ((DocObject)designFace1.Master).SetTextAttribute("coupe", "DroiteLong");

                    // Attribut next to 0
                    ((DocObject)designFace2.Master).SetTextAttribute("coupe", "DroiteCourt");

                    Command.Execute("Weldments_v25r1.ProfilConnectC"); // Executer le script plugin
                    return;
                }
            }    

    }


        /// <summary>
        /// Design faces in the current selection, or an empty array when no window is open.
        /// </summary>
        private static System.Collections.Generic.ICollection<IDesignFace> SelectedFace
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
