/*
 * Adds a SpaceClaim command that moves one selected profile component to a set position relative
 * to its own longest straight edge. OnUpdate enables the command only when a LexActivator license
 * or trial check passes and exactly one suitable component is selected. OnExecute then calls
 * ProfilMove. ProfilMove finds the body that holds the longest edge and takes a tight bounding box
 * in a frame built from that body's largest face normal and that edge. It sorts the box's three
 * extents, picks two offsets from the component name, a "rotate" text attribute and a
 * "classification" custom property, cancels the placement and translates across the edge axis.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using SpaceClaim.Api.V22;  
using SpaceClaim.Api.V22.Geometry;
using System.IO;

namespace SpaceClaim.Api.V22.Examples

{
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Extensibility;

    /// <summary>
    /// Command capsule whose identifier, label, image and hint are fixed in the constructor. The
    /// framework calls the overridden hooks below.
    /// </summary>
    internal class ProfilPlacementDroiteBasCapsule : CommandCapsule
    {


        /// <summary>
        /// Identifier under which the command is registered. Another command with the same string
        /// would clash with it.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilPlacementDroiteBas"; // must be globally unqiue

        /// <summary>
        /// Label text, image and hint come from the project resources, in the order the
        /// CommandCapsule base constructor takes them.
        /// </summary>
        public ProfilPlacementDroiteBasCapsule()
            : base(CommandName,
                   Properties.Resources.ProfilPlacementDroiteBasText,
                   Properties.Resources.PlacementProfilDroiteBas,
                   Properties.Resources.ProfilPlacementDroiteBasHint)
        {

        }


        /// <summary>
        /// Starts disabled, so the button stays inactive until OnUpdate has run its checks.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            // Called initially when the UI command is created.
            command.IsEnabled = false;  
        }

        /// <summary>
        /// Re-evaluates whether the button can be used. IsEnabled is cleared first, so the
        /// failed-license branch and the exception handler both leave it disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                // Product data and ID are set before any status query, because the checks below
                // are made against this product.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);


                // LexActivator returns 0 (LA_OK) when a check passes. Any other value is a status
                // or error code.
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // Either a valid license or a valid trial is enough to allow the command.
                if (isLicenseGenuine == 0 || isTrialGenuine == 0) 
                {
                    //case 1
                    string y = "License is activated: " + isLicenseGenuine;
                    // The && short-circuits, so ToArray()[0] is read only once Count is exactly 1.
                    // A component whose content master name begins with "T " keeps the button
                    // disabled.
                    command.IsEnabled = (SelectedComponent.Count == 1)&&(SelectedComponent.ToArray()[0].Content.Master.Name.StartsWith("T ") == false);
                }
                else 
                {
                    //case 2
                    string y = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }

            }
            catch (Cryptlex.LexActivatorException exc)
            {
                // A LexActivator failure is shown to the user with its code and message. The
                // command stays disabled from the first line of this method.
                string y = "Error code: " + exc.Code + " Error message: " + exc.Message;
                MessageBox.Show(y);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Places the selected profile at the bottom right of its axis,
            // adjusting the position in the x and y directions.
            ProfilMove();
        }



        /* PRIVATE METHODS */

        // Places the selected profile at the bottom right of its axis,
        // adjusting the position in the x and y directions.

        static void ProfilMove()
        {
            // Without an active window nothing happens. Components are handled one by one. A
            // non-perpendicular normal and edge pair below returns from the whole method, which
            // leaves the remaining components unmoved.
            Window window = Window.ActiveWindow;
            if (window == null) return;
            Document doc = Window.ActiveWindow.Document;
            Part part = doc.MainPart;

            // The selection can hold any document objects. OfType keeps only the IComponent items.
            ICollection<IDocObject> items = window.ActiveContext.Selection;

            foreach (IComponent comp in items.OfType<IComponent>())
            {
                if (comp == null) continue; // Skips the execution of the remaining code in the loop.

                // Read before any transform, so it can be cancelled at the end of this loop body.
                Matrix scb_ = comp.Master.Placement;

                //bodies du composant choisi dans la selection.
                ICollection<IDesignBody> dbs = comp.Content.Bodies;

                // max_edge and max_edge_lenth persist across all bodies of the component, so they
                // end up holding the longest edge of the whole component. size_box is refilled by
                // each body that raises that maximum.
                double max_edge = 0.0;
                IDesignEdge max_edge_lenth = null;
                List<double> size_box = new List<double>();

                //dans body
                foreach (IDesignBody db in dbs)
                {
                    if (db == null) continue;
                    //rechercher l'arête la plus long de body
                    ICollection<IDesignEdge> edges = db.Edges;
                    // Set only if this body has an edge strictly longer than every edge seen so
                    // far, including edges of earlier bodies.
                    bool corps_profil = false;
                    foreach (var edge in edges)
                    {
                        double edge_length = edge.Shape.Length;

                        if (edge_length > max_edge)
                        {
                            max_edge = edge_length;
                            max_edge_lenth = edge;
                            corps_profil = true;
                        }
                    }
                    // Bodies that do not raise the maximum are not measured. The section size
                    // therefore comes from the body that owns the longest edge found so far.
                    if (corps_profil == false) continue; // seul le body de l'arête la plus longue (le profil) donne la section

                    ICollection<IDesignFace> faces = db.Faces;
                    // Largest-area face of this body, used only for its normal. Only a strictly
                    // larger area replaces it, so the first of several equal faces wins.
                    double area_max = 0.0;
                    IDesignFace max_surface = null;

                    //rechercher la plus grand face dans ces faces
                    foreach (var face in faces)
                    {
                        double face_area = face.Shape.Area;
                        if (face_area > area_max)
                        {
                            area_max = face_area;
                            max_surface = face;
                        }
                    }


                    // The DirX and DirY defaults are perpendicular. When the largest face is not
                    // planar, the bounding frame falls back to the world X and Y axes.
                    SpaceClaim.Api.V22.Geometry.Direction normal0 = SpaceClaim.Api.V22.Geometry.Direction.DirX; //init

                    SpaceClaim.Api.V22.Geometry.Direction dir0 = SpaceClaim.Api.V22.Geometry.Direction.DirY;

                    //calculer le normale de max_surface_z
                    //surface peut etre sous type cylindrique ou plan
                    if (max_surface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {

                        // Reached only when the face geometry's type name is Plane. A plane's
                        // normal is the same everywhere, so parameter (0,0) is enough.
                        SpaceClaim.Api.V22.Geometry.SurfaceEvaluation evaluation = max_surface.Shape.Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                        SpaceClaim.Api.V22.Geometry.Point position = evaluation.Point;
                        normal0 = evaluation.Normal.UnitVector.Direction;

                        // A straight longest edge supplies the frame's second axis. Any other edge
                        // shape gives an arbitrary direction perpendicular to the face normal
                        // instead.
                        if (max_edge_lenth.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            dir0 = max_edge_lenth.Shape.GetGeometry<Line>().Direction;  //direction of longest line
                        }

                        if (max_edge_lenth.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line" )
                        {
                            dir0 = normal0.ArbitraryPerpendicular;
                        }


                    }

                   
                    //check normal and direction of max_edge is perpendicular or not
                    bool result = dir0.IsPerpendicular(normal0);
                    // A planar largest face whose normal is not perpendicular to the longest edge
                    // ends the whole method, not just this component.
                    if (result == false)
                    {
                        return;
                    }



                    // Frame X is the face normal and frame Y the edge direction. Its inverse
                    // mapping puts the body into that frame, so the box below is aligned with the
                    // profile rather than the world axes.
                    Frame childFrame = Frame.Create(Point.Origin, normal0, dir0);    
                    Matrix childToParent = Matrix.CreateMapping(childFrame);

                    //in IHasTrimmedSpace
                    Box b = db.Shape.GetBoundingBox(childToParent.Inverse, true);

                    // Clearing keeps exactly three extents, those of the latest body that raised
                    // the maximum edge.
                    size_box.Clear();
                    size_box.Add(b.Size.X);

                    size_box.Add(b.Size.Y);

                    size_box.Add(b.Size.Z);

                    // The ascending sort drops which axis each extent came from. size_box[0] is
                    // the smallest extent, size_box[1] the middle one and size_box[2] the largest.
                    size_box.Sort(); //classer les longeurs

                }



                //calculer max arête direction


                if (max_edge_lenth == null) continue;
                // Only a straight longest edge gives an axis. GetGeometry<Line> yields null for
                // other curves, and the component is then left in place.
                Line max_line_geo = max_edge_lenth.Shape.GetGeometry<Line>();
                if (max_line_geo == null) continue;


                Direction max_line_direction = max_line_geo.Direction;

                Point star_point = max_edge_lenth.Shape.StartPoint;

                // Given a single direction, Frame.Create uses it as Z. X and Y are therefore two
                // perpendicular directions across the profile axis picked by the library, not
                // taken from the section faces.
                Frame struct_frame = Frame.Create(star_point, max_line_direction);

                //calculer la matrice de max edge

                Direction structure_direction_x = struct_frame.DirX;

                Direction structure_direction_y = struct_frame.DirY;

                Vector structure_vector_x = structure_direction_x.UnitVector;

                Vector structure_vector_y = structure_direction_y.UnitVector;




                //get longeur setzen

                double longeur0 = size_box[0];
                // size_box is filled whenever max_edge_lenth is set, because the body that set it
                // either filled the list or made the method return. The largest extent is not
                // used.
                double longeur1 = size_box[1];


                //right bottom is a default position

                double longeur3 = -longeur0 / 2;
                // These defaults hold when no rule below matches. With sorted extents 10, 20, 500,
                // longeur3 is -5 along structure X and longeur4 is 5 along structure Y.
                double longeur4 = longeur0 / 2;


                // The name checks are separate ifs, so a later match overwrites earlier values.
                // With extents 10, 20, 500 and no rotate attribute, an HE profile gets longeur3 =
                // 10 and longeur4 = 5. With rotate "True" it gets -5 and 10.
                if (comp.Content.Master.Name.StartsWith("HE"))
                {

                    //judge whether the profile is rotated
                    IDesignBody body00 = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    // body00 is the first body of the content, so ToArray()[0] needs at least one
                    // body there. The initial "True" is replaced by the out value of
                    // TryGetTextAttribute.
                    string rotate7 = "True";
                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7))
                    {
                        if (rotate7 == "True")
                        {
                            longeur3 = -longeur0 / 2;//traveller
                            longeur4 = longeur1 / 2;//structure
                        }

                    }
                    // The attribute is looked up a second time, and its absence selects the other
                    // extent pairing. If it is present with any value other than "True", neither
                    // branch runs and the earlier values stay.
                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7) == false)
                    {
                        longeur3 = longeur1 / 2;//traveller
                        longeur4 = longeur0 / 2;//structure
                    }


                }

                // Name matching is case-sensitive, hence the two spellings of "Tube rectangle".
                // Without the attribute this gives -longeur1/2 and longeur0/2, e.g. -10 and 5 for
                // extents 10, 20, 500.
                if (comp.Content.Master.Name.StartsWith("Tube Rectangle") || comp.Content.Master.Name.StartsWith("Tube rectangle") || comp.Content.Master.Name.StartsWith("Rectangle"))
                {

                    //judge whether the profile is rotated
                    IDesignBody body00 = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string rotate7 = "True";
                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7))
                    {
                        if (rotate7 == "True")
                        {
                            longeur3 = -longeur0 / 2;//traveller
                            longeur4 = longeur1 / 2; //structure
                        }

                    }

                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7) == false)
                    { 
                        longeur3 = -longeur1 / 2;//traveller
                        longeur4 = longeur0 / 2; //structure
                    }


                }

                // For IP names, rotate "True" gives -longeur1/2 and longeur0/2. A missing
                // attribute gives longeur0/2 and longeur1/2, e.g. 5 and 10 for extents 10, 20,
                // 500.
                if (comp.Content.Master.Name.StartsWith("IP"))
                {
                    //judge whether the profile is rotated
                    IDesignBody body00 = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string rotate7 = "True";
                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7))
                    {
                        if (rotate7 == "True")//the lager side parallel to x
                        {
                            longeur3 = -longeur1 / 2;//traveller
                            longeur4 = longeur0 / 2;
                        }

                    }

                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7) == false)
                    {
                        longeur3 = longeur0 / 2;//traveller
                        longeur4 = longeur1 / 2; //structure
                    }


                }


                // UP profiles move along one axis only. Rotate "True" leaves structure X at 0 and
                // moves longeur1/2 along Y. Without the attribute the move is -longeur1/2 along X
                // and nothing along Y.
                if (comp.Content.Master.Name.StartsWith("UP"))
                {//judge whether the profile is rotated
                    IDesignBody body00 = comp.Content.GetChildren<IDesignBody>().ToArray()[0];
                    string rotate7 = "True";
                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7))
                    {
                        if (rotate7 == "True")//the lager side parallel to x
                        {
                            longeur3 = 0;//traveller
                            longeur4 = longeur1 / 2; //structure
                        }

                    }

                    if (body00.Master.TryGetTextAttribute("rotate", out rotate7) == false)//the lager side parallel to y
                    {
                        longeur3 = -longeur1 / 2;//traveller
                        longeur4 = 0; //structure
                    }


                }

                // A name beginning with L sets only longeur3, to minus the whole middle extent
                // (e.g. -20 for extents 10, 20, 500). longeur4 keeps its previous value.
                if (comp.Content.Master.Name.StartsWith("L"))
                {


                    longeur3 = -longeur1;


                }


                // Checked last, so a profil_perso classification overrides every name-based value.
                // Value.Equals compares the property's value object with the string.
                if (comp.Content.Master.CustomProperties.ContainsKey("classification"))
                {
                    if (comp.Content.Master.CustomProperties["classification"].Value.Equals("profil_perso"))
                    {
                        longeur3 = -longeur1 / 2; // traveller
                        longeur4 = longeur0 / 2; // structure

                    }

                }



                // Transforming by the inverse of the placement read at the start cancels that
                // placement. The two translations that follow then give the offset from the
                // un-placed position instead of adding to an earlier one.
                comp.Transform(scb_.Inverse);

                // Each translation scales a unit axis by its offset. The component moves by the
                // absolute value of longeur3 along structure X and of longeur4 along structure Y,
                // and each sign picks the side.
                comp.Transform(Matrix.CreateTranslation(Vector.Create(structure_vector_x.X * longeur3, structure_vector_x.Y * longeur3, structure_vector_x.Z * longeur3)));
                comp.Transform(Matrix.CreateTranslation(Vector.Create(structure_vector_y.X * longeur4, structure_vector_y.Y * longeur4, structure_vector_y.Z * longeur4)));

            }


        }

        /// <summary>
        /// Faces in the current selection, or an empty array when no window is active.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return (window != null) ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
        /// <summary>
        /// Components in the current selection, or an empty array when no window is active.
        /// OnUpdate uses it to count and inspect the selection.
        /// </summary>
        private static ICollection<IComponent> SelectedComponent
        {
            get
            {
                Window window = Window.ActiveWindow;
                return (window != null) ? window.ActiveContext.GetSelection<IComponent>() : new IComponent[0];
            }
        }


    }

}
