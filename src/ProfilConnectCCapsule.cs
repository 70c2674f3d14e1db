/*
 * Cuts two selected profiles back to the datum plane that lies between two of their faces, and
 * only while a LexActivator licence or trial check passes. OnExecute finds each face's longest
 * edge and measures its body in a frame built from the face normal and that edge. It then offsets
 * each face outward by the body's middle extent and runs a script that creates a datum plane from
 * the two faces. Copies of the extended bodies are split by that plane, and the largest piece of
 * each replaces its original body. Finally the originals and the new plane are deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using Cryptlex;      // For Cryptlex Licence activation Message Box
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Ribbon command capsule; its button text, image and hint come from the project resources.
    /// </summary>
    internal class ProfilConnectCCapsule : CommandCapsule
    {
        /// <summary>
        /// Name under which the command is registered and looked up.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectC";

        public ProfilConnectCCapsule()
          : base(CommandName,
          Properties.Resources.ProfilConnectText,
          (Image)Properties.Resources.ProfilConnectImage,
          Properties.Resources.ProfilConnectHint)
        {
        }

        /// <summary>
        /// Starts disabled; OnUpdate decides whether the button becomes usable.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Runs on each UI refresh. Product data and product ID are set before either genuineness
        /// query is made. The command is enabled when either the licence call or the trial call
        /// returns 0. On a LexActivatorException the code and message are shown in a message box
        /// and the command stays disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Reset on every refresh so that any path that does not explicitly enable the command
            // leaves it off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT-DATA-PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT-ID-PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                int status = LexActivator.IsLicenseGenuine();

                int trial = LexActivator.IsTrialGenuine();

                // Example: a licence result of 1 with a trial result of 0 still enables the
                // command, because either check passing is enough.
                if (status == 0 || trial == 0)
                {
                    string messageBoxText = "License is activated: " + status.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string messageBoxText = "License is not activated: " + status.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string messageBoxText = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(messageBoxText);
            }
        }

        /// <summary>
        /// Works on the active window's main part and its current selection; on a bad selection it
        /// shows the selection-check message and changes nothing.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");

            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            // The selection is copied into a list so that its entries can be read by position.
            List<IDocObject> selection_List = new List<IDocObject>();
            {
                foreach (IDocObject @object in selection)
                {
                    selection_List.Add(@object);
                }
            }
            // Needs at least two entries, and the first two must be design faces; only those two
            // are used as faces.
            if (selection_List.Count < 2 || !(selection_List[0] is IDesignFace) || !(selection_List[1] is IDesignFace))
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }
            IDesignFace face1 = selection_List[0] as IDesignFace;
            IDesignFace face2 = selection_List[1] as IDesignFace;
            Window.ActiveWindow.ActiveContext.Selection = selection_List;

            // Datum planes already in the part before starting the script
            List<DatumPlane> collection2 = new List<DatumPlane>(part.DatumPlanes);
            // Receives every datum plane present after the script that was not in the snapshot
            // above; these are taken as the plane the script created.
            List<DatumPlane> list_Plane_To_Delete = new List<DatumPlane>();

            //Initialization
            ScriptEnvironment scriptEnvironment = ScriptEnvironment.GetOrCreate();

            IComponent component1 = selection_List[0].GetAncestor<IComponent>();
            IComponent component2 = selection_List[1].GetAncestor<IComponent>();

            string current_Direction_2 = "";

            var body1 = selection_List[0].GetAncestor<IDesignBody>();
            var body2 = selection_List[1].GetAncestor<IDesignBody>();

            Direction face_Normal_1 = Direction.DirX;
            Direction face1_Edge1_Dir_Max_UnitVector = Direction.DirY;
            var face_Edges_1 = face1.Edges;
            ICollection<IDocObject> current_Selection_2 = new List<IDocObject>();
            ICollection<IDocObject> selection_Final_1 = new List<IDocObject>();
            ICollection<IDocObject> selection_Final_2 = new List<IDocObject>();
            double length_Max1 = 0.0;
            IDesignEdge selected_Edge_1 = null;
            // Picks the longest edge of face1; a strict comparison keeps the first of equally long
            // edges, and the result stays null if the face has no edges.
            foreach (IDesignEdge item in face_Edges_1)
            {
                double length = item.Shape.Length;
                if (length > length_Max1)
                {
                    length_Max1 = length;
                    selected_Edge_1 = item;
                }
            }

            // The surface type is tested by comparing its full type name as text.
            if (face1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                // Evaluates at parameter (0,0); a plane's normal is the same everywhere, so any
                // point gives the same direction.
                SurfaceEvaluation face1_Evaluation = face1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Point face1_Point = face1_Evaluation.Point;
                face_Normal_1 = face1_Evaluation.Normal.UnitVector.Direction;
                if (selected_Edge_1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    {
                        face1_Edge1_Dir_Max_UnitVector = selected_Edge_1.Shape.GetGeometry<Line>().Direction;
                    }
                }
                // A curved longest edge has no single direction, so any direction perpendicular to
                // the normal is used instead.
                if (selected_Edge_1.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    face1_Edge1_Dir_Max_UnitVector = face_Normal_1.ArbitraryPerpendicular;
                }
            }
            // Frame.Create below needs two perpendicular directions; otherwise the selection-check
            // message is shown and nothing is modified.
            if (!face1_Edge1_Dir_Max_UnitVector.IsPerpendicular(face_Normal_1))
            {
                MessageBox.Show("Vérifier la sélection");
            }
            else
            {
                // The frame's axes are the face normal and the longest-edge direction; the inverse
                // mapping puts the bounding box in those axes, so its three sizes are the body's
                // extents along them.
                Frame face1_Frame = Frame.Create(Point.Origin, face_Normal_1, face1_Edge1_Dir_Max_UnitVector);
                Matrix face1_Matrix = Matrix.CreateMapping(face1_Frame);
                Box face1_Box = body1.Shape.GetBoundingBox(face1_Matrix.Inverse, includeSheets: true);
                List<double> body1_List_of_Sizes = new List<double>();
                // Example: sizes of 0.0400004, 1.5 and 0.005 m become 40.0, 1500.0 and 5.0 mm
                // after scaling by 1000 and rounding to two decimals.
                body1_List_of_Sizes.Add(Math.Round(face1_Box.Size.X * 1000, 2)); // = largeur           // Model units are in meters
                body1_List_of_Sizes.Add(Math.Round(face1_Box.Size.Y * 1000, 2)); // = Elément à localiser // Model units are in meters
                body1_List_of_Sizes.Add(Math.Round(face1_Box.Size.Z * 1000, 2)); // = épaisseur           // Model units are in meters
                // After sorting, index 1 holds the middle extent; for [5.0, 40.0, 1500.0] that is
                // 40.0 mm.
                body1_List_of_Sizes.Sort(); // Sort list in increasing order

                Direction face_Normal_2 = Direction.DirX;
                Direction face2_Edge1_Dir_Max_UnitVector = Direction.DirY;
                var face_Edges_2 = face2.Edges;
                double length_Max2 = 0.0;
                IDesignEdge selected_Edge_2 = null;
                foreach (IDesignEdge item in face_Edges_2)
                {
                    double length = item.Shape.Length;
                    if (length > length_Max2)
                    {
                        length_Max2 = length;
                        selected_Edge_2 = item;
                    }
                }

                if (face2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    SurfaceEvaluation face2_Evaluation = face2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    face_Normal_2 = face2_Evaluation.Normal.UnitVector.Direction;
                    if (selected_Edge_2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        {
                            face2_Edge1_Dir_Max_UnitVector = selected_Edge_2.Shape.GetGeometry<Line>().Direction;
                        }
                    }
                    if (selected_Edge_2.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        face2_Edge1_Dir_Max_UnitVector = face_Normal_2.ArbitraryPerpendicular;
                    }
                }
                // Same perpendicularity requirement for face2's frame; on failure the message is
                // shown and nothing is modified.
                if (!face2_Edge1_Dir_Max_UnitVector.IsPerpendicular(face_Normal_2))
                {
                    MessageBox.Show("Vérifier la séléction");
                }
                else
                {
                    Frame face2_Frame = Frame.Create(Point.Origin, face_Normal_2, face2_Edge1_Dir_Max_UnitVector);
                    Matrix face2_Matrix = Matrix.CreateMapping(face2_Frame);
                    Box face2_Box = body2.Shape.GetBoundingBox(face2_Matrix.Inverse, includeSheets: true);
                    List<double> body2_List_of_Sizes = new List<double>();
                    body2_List_of_Sizes.Add(Math.Round(face2_Box.Size.X * 1000, 2)); // = épaisseur           // Model units are in meters
                    body2_List_of_Sizes.Add(Math.Round(face2_Box.Size.Y * 1000, 2)); // = Elément à localiser // Model units are in meters
                    body2_List_of_Sizes.Add(Math.Round(face2_Box.Size.Z * 1000, 2)); // = tole support         // Model units are in meters
                    body2_List_of_Sizes.Sort(); // Sort list in increasing order

                    // Offset face1 and face2 with the minimum dimensions
                    List<Face> face1_List = new List<Face>();
                    List<Face> face2_List = new List<Face>();
                    face1_List.Add(face1.Master.Shape);
                    face2_List.Add(face2.Master.Shape);
                    // Converts the middle extent back to metres, so 40.0 mm offsets face1 outward
                    // by 0.04 m on the master body. This lets the profile reach past the cutting
                    // plane before the split.
                    body1.Master.Shape.OffsetFaces(face1_List, body1_List_of_Sizes[1] * 0.001);
                    body2.Master.Shape.OffsetFaces(face2_List, body2_List_of_Sizes[1] * 0.001);

                    // Runs a script that builds a datum plane from the two selected faces; the
                    // returned flag reports whether the script ran.
                    bool result_Plane = scriptEnvironment.RunCommand("result = DatumPlaneCreator.Create(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]) + Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), True, None)");

                    // Copies are taken after the offset, so they include the extended material.
                    Body copy1 = body1.Master.Shape.Copy();
                    Body copy2 = body2.Master.Shape.Copy();

                    Matrix transform1 = ((IDocObject)body1).TransformToMaster;
                    Matrix transform2 = ((IDocObject)body2).TransformToMaster;

                    // The inverse of TransformToMaster moves each master-space copy to where its
                    // occurrence sits in the part, matching the datum plane's coordinates.
                    Matrix transform_Immobile_1 = ((IDocObject)body1).TransformToMaster.Inverse;
                    Matrix transform_Immobile_2 = ((IDocObject)body2).TransformToMaster.Inverse;

                    copy1.Transform(transform_Immobile_1);
                    copy2.Transform(transform_Immobile_2);

                    // Split Body selectionnée par la partie active
                    ICollection<DatumPlane> plane = part.DatumPlanes;


                    // Any plane missing from the snapshot is treated as the one the script just
                    // created.
                    foreach (DatumPlane item in plane)
                    {
                        if (!collection2.Contains(item))
                            list_Plane_To_Delete.Add(item);
                    }

                    // If the script failed or produced no plane, both offsets are reversed with
                    // the same distance negated, so the bodies return to their original size, and
                    // the copies are discarded.
                    if (!result_Plane || list_Plane_To_Delete.Count == 0)
                    {
                        body1.Master.Shape.OffsetFaces(face1_List, -body1_List_of_Sizes[1] * 0.001);
                        body2.Master.Shape.OffsetFaces(face2_List, -body2_List_of_Sizes[1] * 0.001);
                        MessageBox.Show("Vérifier la sélection");
                        return;
                    }

                    // Both copies are cut by the first new plane, so each may fall into several
                    // pieces.
                    copy1.Split(list_Plane_To_Delete[0].Shape.Geometry, null);
                    copy2.Split(list_Plane_To_Delete[0].Shape.Geometry, null);

                    // Get all the bodies of the Part after splitting
                    ICollection<Body> pieces_Body1 = copy1.SeparatePieces();
                    ICollection<Body> pieces_Body2 = copy2.SeparatePieces();

                    // Create a dictionary to store the bodies and their volumes
                    var bodiesAndVolumes_Body1 = new Dictionary<Body, double>();

                    // Add the bodies and their volumes to the dictionary
                    foreach (Body body in pieces_Body1)
                        bodiesAndVolumes_Body1.Add(body, body.Volume);

                    // Sort the dictionary by the volume in descending order
                    var sortedBodies_Body1 = from entry in bodiesAndVolumes_Body1 orderby entry.Value descending select entry;

                    // Create a list to store the sorted bodies
                    var sortedBodyList_Body1 = new List<Body>();

                    // Add the bodies of the sorted dictionary to the list
                    foreach (KeyValuePair<Body, double> kvp in sortedBodies_Body1)
                        sortedBodyList_Body1.Add(kvp.Key);

                    // The largest piece by volume is kept and mapped back into master space with
                    // transform1, because the new body is created in the master.
                    sortedBodyList_Body1[0].Transform(transform1);

                    // The new body keeps the original name and goes into the component's master
                    // content, or into the master's own parent when there is no component.
                    var newBody1 = DesignBody.Create(component1 != null ? component1.Content.Master : body1.Master.Parent, body1.Name, sortedBodyList_Body1[0]);
                    newBody1.Layer = body1.Master.Layer;

                    // Retrieve initial body Material/color
                    newBody1.SetColor(null, body1.Master.GetColor(null));

                    // Delete body base
                    body1.Delete();

                    // Create a dictionary to store the bodies and their volumes
                    var bodiesAndVolumes_Body2 = new Dictionary<Body, double>();

                    // Add the bodies and their volumes to the dictionary
                    foreach (Body body in pieces_Body2)
                        bodiesAndVolumes_Body2.Add(body, body.Volume);

                    // Sort the dictionary by the volume in descending order
                    var sortedBodies_Body2 = from entry in bodiesAndVolumes_Body2 orderby entry.Value descending select entry;

                    // Create a list to store the sorted bodies
                    var sortedBodyList_Body2 = new List<Body>();

                    // Add the bodies of the sorted dictionary to the list
                    foreach (KeyValuePair<Body, double> kvp in sortedBodies_Body2)
                        sortedBodyList_Body2.Add(kvp.Key);

                    // Same as for body1: the largest piece is mapped back into master space with
                    // transform2.
                    sortedBodyList_Body2[0].Transform(transform2);

                    // Name and parent are chosen the same way as for body1.
                    var newBody2 = DesignBody.Create(component2 != null ? component2.Content.Master : body2.Master.Parent, body2.Name, sortedBodyList_Body2[0]);
                    newBody2.Layer = body2.Master.Layer;

                    // Retrieve initial body Material/color
                    newBody2.SetColor(null, body2.Master.GetColor(null));

                    // Delete body base
                    body2.Delete();

                    // Delete the inserted datum planes from the document
                    list_Plane_To_Delete[0].Delete();

                }
            }
        } // void OnExecute(Command,ExecutionContext,Rectangle)

        #region Properties

        /// <summary>
        /// Design faces selected in the active window.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                // When no window is active, an empty array is returned instead of null.
                return new IDesignFace[0];
            }
        }
        #endregion

    } // class ProfilConnectCCapsule : CommandCapsule
} // namespace SpaceClaim.Api.V22.Examples
