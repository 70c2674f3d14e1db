/*
 * Provides a two-step SpaceClaim command that trims two selected bodies against a datum plane
 * built from one end face of each. The first capsule is enabled only when a LexActivator licence
 * or trial check passes, and it installs a tool that turns every pick into its owning design body
 * and whose guide offers the validate command. The validate command reads the first two selected
 * bodies and picks on each the planar face next to its largest face whose rounded size matches the
 * body's cross-section, nearest the pick point. It then offsets those two faces and creates a
 * datum plane from them through scripted commands. Copies of both bodies are split by that plane,
 * each original is replaced by its largest-volume piece, and the plane is deleted.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Scripting;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Unsupported;
using System.Linq;
using Cryptlex;

#endregion
namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose button switches the active window to the ProfilBiseauTG tool; its
    /// enabled state is recomputed on each update from a LexActivator licence query.
    /// </summary>
    internal class ProfilBiseauTGCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilBiseauTG";

        /// <summary>
        /// Text, image and hint come from the project resources; CommandName is the key the command
        /// is registered under.
        /// </summary>
        public ProfilBiseauTGCapsule() : base(ProfilBiseauTGCapsule.CommandName, Properties.Resources.ProfilConnectBodySelBiseauText, Properties.Resources.ProfilConnectBiseau, Properties.Resources.ProfilConnectBodySelBiseauHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the button stays off until OnUpdate has run the licence check.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Cleared before the check so that, if LexActivator throws, the catch branch leaves
            // the command disabled.
            command.IsEnabled = false;
            try
            {
                // Product data and id are set on every update, before the status queries that
                // depend on them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Both calls return LexActivator status codes, where zero means success.
                int B = LexActivator.IsLicenseGenuine();
                int C = (int)LexActivator.IsTrialGenuine();
                // Either check succeeding enables the command, so a genuine trial with no full
                // licence still enables it.
                if (B == 0 || C == 0)
                {
                    var msg = "License is activated: " + B;
                    command.IsEnabled = true;
                    
                }
                else
                {
                    var msg = "License is not activated: " + B;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // On a LexActivator error the code and message are shown, and the command keeps
                // the disabled state set above.
                var msg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // The new tool's guide exposes the validate command, which does the actual work.
            window.SetTool(new ProfilBiseauTG());
        }
        /// <summary>
        /// Solid-mode tool that does no geometry work itself: it ignores clicks and drags, shapes
        /// what the user selects, and offers the validate button.
        /// </summary>
        private class ProfilBiseauTG : Tool
        {
            /// <summary>
            /// Last known text of the InsertTubeProfilComboBox command, refreshed when the tool is
            /// enabled and on each text change.
            /// </summary>
            private string type;

            public ProfilBiseauTG() : base(InteractionMode.Solid) { }

            protected override void OnInitialize()
            {
                // Clears any rendering and sets the status prompt before the guide layout is
                // installed.
                this.Reset();
                this.InitializeToolGuides();

            }

            private void Reset()
            {
                this.Rendering = null;
                this.StatusText = "Click on a planar face to create a new profile, or drag a profile to change its offset.";
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Lifts any picked face or edge to its design body, so the selection that the
                // validate command reads holds bodies.
                return (docObject as IDesignBody) ?? docObject.GetAncestor<IDesignBody>();
            }

            /// <summary>
            /// Event handler for if pressed
            /// </summary>
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Returning false marks the click as not handled by the tool.
                return false;
            }

            /// <summary>
            /// Event handler for drag start
            /// </summary>
            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Returning false marks the drag as not handled by the tool.
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout toolGuideLayout = new ToolGuideLayout();
                // The validate command is looked up by its registered name; it is the only button
                // in the guide.
                toolGuideLayout.AddButton(Command.GetCommand(ProfilBiseauTGValidateCapsule.CommandName));
                this.SetToolGuideLayout(toolGuideLayout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                this.type = InsertTubeProfilComboBox.Command.Text;
            }

            protected override void OnEnable(bool enable)
            {
                // Subscribing on enable and unsubscribing on disable keeps the handler off the
                // shared combo-box command once the tool is inactive. Removing through a new
                // delegate works because delegates with the same target and method compare equal.
                if (enable)
                {
                    this.type = InsertTubeProfilComboBox.Command.Text;
                    InsertTubeProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
                }
                else
                    InsertTubeProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
            }
        }
    }

    /// <summary>
    /// Command in the tool's guide that trims the two selected bodies.
    /// </summary>
    internal class ProfilBiseauTGValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilBiseauTGValidate";

        public ProfilBiseauTGValidateCapsule() : base(CommandName, Properties.Resources.InsertTubeProfilValidateText, Properties.Resources.Validate,
            Properties.Resources.InsertTubeProfilValidateHint) { }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilBiseauTGValidate();
        }

        /// <summary>
        /// Works on the first two selected items in selection order: the first is treated as the
        /// profile and the second as the other body. Any step that finds unusable input shows a
        /// message and returns before the model is changed.
        /// </summary>
        private static void ProfilBiseauTGValidate()
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> selections = window.ActiveContext.Selection;
            // The selection is copied into a list so its items can be indexed; items after the
            // second are ignored.
            List<IDocObject> selection = new List<IDocObject>();
            List<IDocObject> selectionVerif = new List<IDocObject>();
            foreach (var selectionElement in selections)
                { selection.Add(selectionElement); }

            if (selection.Count < 2)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }

            // Owning components, used at the end to recreate each trimmed body in the same
            // component master. A null value means the body sits in the main part.
            IComponent compensoirProfil = selection[0].GetAncestor<IComponent>();
            IComponent compensoirBody = selection[1].GetAncestor<IComponent>();
            IDesignBody designBodyProfil = selection[0] as IDesignBody;
            IDesignBody designBodyBody = selection[1] as IDesignBody;
            // Both bodies need a recorded pick point, because those points later decide which end
            // face of each body is used.
            if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(designBodyProfil).HasValue || !Window.ActiveWindow.ActiveContext.GetSelectionPoint(designBodyBody).HasValue)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }
            var point = Window.ActiveWindow.ActiveContext.GetSelectionPoint(designBodyProfil).Value;

            
            // définition du plan profil

            ICollection<IDesignFace> faces2 = designBodyProfil.Faces;
            // Search for the profile's largest face by area. Starting at zero means a body with no
            // faces leaves maxFace2 null.
            double maxArea2 = 0;
            IDesignFace maxFace2 = null;
            foreach (var face in faces2)
            {
                double area = face.Shape.Area;
                if (area > maxArea2)
                {
                    maxArea2 = area;
                    maxFace2 = face;
                }
            }

            // définition du plan body

            ICollection<IDesignFace> faces = designBodyBody.Faces;
            // Same largest-face search for the second body.
            double maxArea = 0;
            IDesignFace maxFace = null;
            foreach (var face in faces)
            {
                double area = face.Shape.Area;
                if (area > maxArea)
                {
                    maxArea = area;
                    maxFace = face;
                }
            }

            IDesignFace profilface = maxFace2;
            IDesignFace bodyface = maxFace;
            // Faces next to the profile's largest face are the candidates for its end face.
            ICollection<IDesignFace> UadjetantFaces = profilface.AdjacentFaces;
            //direction du plan profil
            Direction _directionU = Direction.DirX;
            Direction _directionV = Direction.DirY;
            ICollection<IDesignEdge> UbodyEdges = profilface.Edges;
            ICollection<IDocObject> profilFacesAdjacentes = new List<IDocObject>();
            ICollection<IDocObject> bodyFacestotal = new List<IDocObject>();
            ICollection<IDocObject> bodyFacesdim = new List<IDocObject>();
            double dimaxlength = 0;
            IDesignEdge profilmaxLengthEdge = null;

            // The longest edge of the largest face supplies an in-plane direction for the
            // measuring frame.
            foreach (var edge in UbodyEdges)
            {
                double length = edge.Shape.Length;
                if (length > dimaxlength)
                {
                    dimaxlength = length;
                    profilmaxLengthEdge = edge;
                }
            }
            // Planarity is tested by the geometry's type name. U becomes the normal evaluated at
            // parameter (0,0), and V the longest edge's line direction, or an arbitrary
            // perpendicular when that edge is not a line.
            if (profilface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                var evaluation = profilface.Shape.Geometry.Evaluate(Geometry.PointUV.Create(0, 0));
                var position = evaluation.Point;
                _directionU = evaluation.Normal.UnitVector.Direction;

                if (profilmaxLengthEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    _directionV = profilmaxLengthEdge.Shape.GetGeometry<Line>().Direction;
                }
                if (profilmaxLengthEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    _directionV = _directionU.ArbitraryPerpendicular;
                }
                
            }
            // A non-perpendicular pair cannot build a frame, so the command stops here.
            if (!_directionV.IsPerpendicular(_directionU))
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }

            Frame frame2 = Frame.Create(Point.Origin, _directionU, _directionV);
            Matrix matrix2 = Matrix.CreateMapping(frame2);

            // Bounding box of the whole profile in a frame aligned with its largest face's normal
            // and longest edge. Sizes are converted from metres to millimetres, rounded to two
            // decimals and sorted ascending, e.g. 0.04, 1.2 and 0.06 m give [40, 60, 1200].
            Box box = designBodyProfil.Shape.GetBoundingBox(matrix2.Inverse, true);
            List<Double> Uprofildimvalues = new List<Double>();
            Uprofildimvalues.Add((System.Math.Round(box.Size.X * 1000, 2)));
            Uprofildimvalues.Add((System.Math.Round(box.Size.Y * 1000, 2)));
            Uprofildimvalues.Add((System.Math.Round(box.Size.Z * 1000, 2)));
            Uprofildimvalues.Sort();

            // Each planar neighbour is measured in its own frame, built the same way from its
            // normal and longest edge.
            foreach (var Uadjetantface in UadjetantFaces)
            {
                if (Uadjetantface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }
                Direction dirprofil = Direction.DirX;
                Direction dircornière = Direction.DirY;
                ICollection<IDesignEdge> ubodyedges = Uadjetantface.Edges;
                double maxLength = 0;
                IDesignEdge maxLengthEdge = null;

                foreach (var edge in ubodyedges)
                {
                    double length = edge.Shape.Length;
                    if (length > maxLength)
                    {
                        maxLength = length;
                        maxLengthEdge = edge;
                    }
                }

                if (Uadjetantface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    var evaluation = Uadjetantface.Shape.Geometry.Evaluate(Geometry.PointUV.Create(0, 0));
                    var position = evaluation.Point;
                    dirprofil = evaluation.Normal.UnitVector.Direction;

                    if (maxLengthEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dircornière = maxLengthEdge.Shape.GetGeometry<Line>().Direction;
                    }
                    if (maxLengthEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dircornière = dirprofil.ArbitraryPerpendicular;
                    }
                }

                // A bad frame on any single candidate aborts the whole command, not just that
                // face.
                if (!dircornière.IsPerpendicular(dirprofil))
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }

                Frame frame3 = Frame.Create(Point.Origin, dirprofil, dircornière);
                Matrix matrix3 = Matrix.CreateMapping(frame3);
                // A flat face has one near-zero size in this frame, so its sorted sizes look like
                // [0, a, b].
                Box box2 = Uadjetantface.Shape.GetBoundingBox(matrix3.Inverse, true);
                List<Double> cornièredimvalues = new List<Double>();
                cornièredimvalues.Add((System.Math.Round(box2.Size.X * 1000, 2)));
                cornièredimvalues.Add((System.Math.Round(box2.Size.Y * 1000, 2)));
                cornièredimvalues.Add((System.Math.Round(box2.Size.Z * 1000, 2)));
                cornièredimvalues.Sort();

                // The face is kept as an end face when its two larger sizes equal the profile's
                // two smallest. For a profile [40, 60, 1200], an end face [0, 40, 60] matches and
                // a side face [0, 60, 1200] does not. Comparison is exact on rounded values, so a
                // 0.01 mm difference rejects the face.
                if ((Uprofildimvalues[0] == cornièredimvalues[1]) & (Uprofildimvalues[1] == cornièredimvalues[2]))
                {
                    bodyFacestotal.Add(Uadjetantface);
                }

            }

            // Of the matching end faces, the one closest to the profile's pick point wins, so
            // where the user clicked chooses which end is trimmed. If none matched, the result
            // stays null and is only checked after both searches.
            IDesignFace ubodyface2 = null;
            double ubodymindistance = Double.PositiveInfinity;
            foreach (IDesignFace bodyFace in bodyFacestotal)
            {
                var projectedPoint = bodyFace.Shape.ProjectPoint(point);
                double distance = (projectedPoint.Point.Vector - point.Vector).Magnitude;
                if (distance < ubodymindistance)
                {
                    ubodymindistance = distance;
                    ubodyface2 = bodyFace;
                }
            }
            selectionVerif.Add(ubodyface2);

            IDesignFace bodyface2 = bodyface;
            // The second body goes through the same frame, size and end-face procedure, starting
            // from its own largest face.
            ICollection<IDesignFace> adjetantFaces = bodyface2.AdjacentFaces;
            //direction du plan body
            Direction DirPlaneU = Direction.DirX;
            Direction DirPlaneV = Direction.DirY;
            ICollection<IDesignEdge> bodyEdges = bodyface2.Edges;
            double Vmaxlength = 0;
            IDesignEdge bodymaxLengthEdge = null;

            foreach (var edge in bodyEdges)
            {
                double length = edge.Shape.Length;
                if (length > Vmaxlength)
                {
                    Vmaxlength = length;
                    bodymaxLengthEdge = edge;
                }
            }

            if (bodyface2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                var evaluation = bodyface2.Shape.Geometry.Evaluate(Geometry.PointUV.Create(0, 0));
                var position = evaluation.Point;
                DirPlaneU = evaluation.Normal.UnitVector.Direction;

                if (bodymaxLengthEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    DirPlaneV = bodymaxLengthEdge.Shape.GetGeometry<Line>().Direction;
                }
                if (bodymaxLengthEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    DirPlaneV = DirPlaneU.ArbitraryPerpendicular;
                }
            }
            // Non-perpendicular directions for the second body's face stop the command before
            // anything is changed.
            if (!DirPlaneV.IsPerpendicular(DirPlaneU))
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }



            // vérification du plan body > <

            Frame frame = Frame.Create(Point.Origin, DirPlaneU, DirPlaneV);
            Matrix matrix = Matrix.CreateMapping(frame);
            // Sorted millimetre sizes of the whole second body, used as the reference
            // cross-section for its end faces.
            Box Bodybox = designBodyBody.Shape.GetBoundingBox(matrix.Inverse, true);
            
            List<Double> Bodydimvalues = new List<Double>();
            Bodydimvalues.Add((System.Math.Round(Bodybox.Size.X * 1000, 2)));
            Bodydimvalues.Add((System.Math.Round(Bodybox.Size.Y * 1000, 2)));
            Bodydimvalues.Add((System.Math.Round(Bodybox.Size.Z * 1000, 2)));
            Bodydimvalues.Sort();

            foreach (var Adjetantface in adjetantFaces)
            {
                if (Adjetantface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }
                Direction DirPlaneAdjU = Direction.DirX;
                Direction DirPlaneAdjV = Direction.DirY;
                ICollection<IDesignEdge> bodyedges = Adjetantface.Edges;
                double maxLength = 0;
                IDesignEdge maxLengthEdge = null;

                foreach (var edge in bodyedges)
                {
                    double length = edge.Shape.Length;
                    if (length > maxLength)
                    {
                        maxLength = length;
                        maxLengthEdge = edge;
                    }
                }

                if (Adjetantface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    var evaluation = Adjetantface.Shape.Geometry.Evaluate(Geometry.PointUV.Create(0, 0));
                    var position = evaluation.Point;
                    DirPlaneAdjU = evaluation.Normal.UnitVector.Direction;

                    if (maxLengthEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        DirPlaneAdjV = maxLengthEdge.Shape.GetGeometry<Line>().Direction;
                    }
                    if (maxLengthEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        DirPlaneAdjV = DirPlaneAdjU.ArbitraryPerpendicular;
                    }
                }

                if (!DirPlaneAdjV.IsPerpendicular(DirPlaneAdjU))
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }


                Frame frame1 = Frame.Create(Point.Origin, DirPlaneAdjU, DirPlaneAdjV);
                Matrix matrix1 = Matrix.CreateMapping(frame1);
                Box planeSizeBox1 = Adjetantface.Shape.GetBoundingBox(matrix1.Inverse, true);
                List<Double> BodyFacedimvalues = new List<Double>();
                BodyFacedimvalues.Add((System.Math.Round(planeSizeBox1.Size.X * 1000, 2)));
                BodyFacedimvalues.Add((System.Math.Round(planeSizeBox1.Size.Y * 1000, 2)));
                BodyFacedimvalues.Add((System.Math.Round(planeSizeBox1.Size.Z * 1000, 2)));
                BodyFacedimvalues.Sort();

                // Same rule as for the profile: the face's two larger sizes must equal the body's
                // two smallest.
                if ((Bodydimvalues[0] == BodyFacedimvalues[1]) & (Bodydimvalues[1] == BodyFacedimvalues[2]))
                {
                    bodyFacesdim.Add(Adjetantface);
                }
            }
            // The pick point is reused, now taken from the second body, for the nearest-face
            // choice.
            point = Window.ActiveWindow.ActiveContext.GetSelectionPoint(designBodyBody).Value;

            IDesignFace bodyface3 = null;
            double bodymindistance = Double.PositiveInfinity;
            foreach (IDesignFace bodyFace in bodyFacesdim)
            {
                var projectedPoint = bodyFace.Shape.ProjectPoint(point);
                double distance = (projectedPoint.Point.Vector - point.Vector).Magnitude;
                if (distance < bodymindistance)
                {
                    bodymindistance = distance;
                    bodyface3 = bodyFace;
                }
            }
            selectionVerif.Add(bodyface3);
            // Last exit before the model is modified; nothing has been changed yet.
            if (ubodyface2 == null || bodyface3 == null)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }
            // The scripts below address the faces as Selection[0] and [1], so the profile's end
            // face must come first.
            window.ActiveContext.Selection = selectionVerif;


            //plans préexistants
            List<DatumPlane> datumPlanesBefore = new List<DatumPlane>(part.DatumPlanes);
            List<DatumPlane> datumPlanes = new List<DatumPlane>();

            ScriptEnvironment scriptEnv = ScriptEnvironment.GetOrCreate(false);
            // Offsets both end faces by 100 mm, then creates a datum plane from the same two
            // faces. The boolean results are not inspected.
            bool assignResult = scriptEnv.RunCommand("result = OffsetFaces.Execute(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]) + Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), MM(100), Direction.Zero,OffsetFaceOptions())");
            bool assignDPresult = scriptEnv.RunCommand("result = DatumPlaneCreator.Create(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]) + Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), True, None)");
            //validate
            Body profilBody = designBodyProfil.Master.Shape.Copy();
            Body body = designBodyBody.Master.Shape.Copy();


            // matrice designbody 
            var matrix1_1 = designBodyProfil.TransformToMaster;
            var matrix2_2 = designBodyBody.TransformToMaster;
            var matrix1_2 = designBodyProfil.TransformToMaster.Inverse;
            var matrix2_1 = designBodyBody.TransformToMaster.Inverse;


            // Inverse of TransformToMaster moves each copy into the occurrence's placement, which
            // is where the datum plane was created.
            profilBody.Transform(matrix1_2);
            body.Transform(matrix2_1);

            ICollection<DatumPlane> planelistv = part.DatumPlanes;
            // Planes absent from the snapshot are the newly created ones; only the first is used.
            foreach (var plane in planelistv)
            {
                if (!datumPlanesBefore.Contains(plane))
                    datumPlanes.Add(plane);
            }
            // Split cuts each copy along the plane, and SeparatePieces then yields the disjoint
            // bodies.
            profilBody.Split(datumPlanes[0].Shape.Geometry, null);
            body.Split(datumPlanes[0].Shape.Geometry, null);
        
            ICollection<Body> profilPieces = profilBody.SeparatePieces();
            ICollection<Body> bodyPieces = body.SeparatePieces();

            Dictionary<Body, double> profilBodyMasses = new Dictionary<Body, double>();

            foreach (var piece in profilPieces)
            {
                profilBodyMasses.Add(piece, piece.Volume);
            }

            // Pieces are ranked by volume in descending order; only the largest is kept and the
            // others are dropped.
            var profilBiggerProfilPiece = from entry in profilBodyMasses orderby entry.Value descending select entry;

            List<Body> UprofilBiggerProfilPiece = new List<Body>();
            foreach (var piece in profilBiggerProfilPiece)
            { 
                UprofilBiggerProfilPiece.Add(piece.Key);
            }

            // Mapped back into master space, because the new body is created in the component's
            // master or in the main part.
            UprofilBiggerProfilPiece[0].Transform(matrix1_1);
            // The kept piece replaces the original, taking its name and layer, and the original
            // occurrence is then deleted.
            DesignBody _designBody = DesignBody.Create(compensoirProfil != null ? compensoirProfil.Content.Master : part, designBodyProfil.Name, UprofilBiggerProfilPiece[0]);
            _designBody.Layer = designBodyProfil.Master.Layer;
            ((IDeletable)designBodyProfil).Delete();

            Dictionary<Body, double> bodyBodyMasses = new Dictionary<Body, double>();

            foreach (var piece in bodyPieces)
            {
                bodyBodyMasses.Add(piece, piece.Volume);
            }

            // The second body is ranked and kept the same way: only its largest-volume piece
            // survives.
            var bodyBiggerbodyPiece = from entry in bodyBodyMasses orderby entry.Value descending select entry;

            List<Body> UbodyBiggerbodyPiece = new List<Body>();
            foreach (var piece in bodyBiggerbodyPiece)
            {
                UbodyBiggerbodyPiece.Add(piece.Key);
            }

            UbodyBiggerbodyPiece[0].Transform(matrix2_2);
            // Recreated in its own component master or in the main part, with the original name
            // and layer.
            DesignBody _designBody2 = DesignBody.Create(compensoirBody != null ? compensoirBody.Content.Master : part, designBodyBody.Name, UbodyBiggerbodyPiece[0]);
            _designBody2.Layer = designBodyBody.Master.Layer;
            ((IDeletable)designBodyBody).Delete();

            // The plane made by the script is removed, leaving only the planes that existed
            // before.
            datumPlanes[0].Delete();
        }
    }
}
