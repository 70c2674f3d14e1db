/*
 * Adds a SpaceClaim command that walks every component under the active document's main part and
 * picks out profile components by their "ProfilName" custom property. For each profile it measures
 * the component's bodies, then writes a name plus length and angle properties back onto the
 * component. OnUpdate enables the command only when a licence or trial check passes and the active
 * window shows a Part. OnExecute runs the whole pass in NomenclaturePartWeldmentC, which chooses
 * one of three measuring routes by profile name: round tube, hollow and angle sections, or beam
 * sections. Each route builds a reference frame per body, then calls a Rename variant followed by
 * Angle with that frame; all results live in the components' template names and custom properties.
 */
using System;
using System.Drawing;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using System.IO;
using SpaceClaim.Api.V22.Modeler;

using System.Linq;
using Cryptlex;
using System.Runtime.InteropServices;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose enabled state comes from OnUpdate and whose work runs from OnExecute;
    /// the base constructor binds CommandName to the resource label, image and hint.
    /// </summary>
    internal class NomenclaturePartWeldmentCCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the base class registers this command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.NomenclaturePartWeldmentC";

        public NomenclaturePartWeldmentCCapsule() : base(CommandName,
          Properties.Resources.NomenclaturePartWeldmentText, Properties.Resources.ProfilNomenclaturePartImage,
          Properties.Resources.NomenclaturePartWeldmentHint)
        {
        }

        /// <summary>
        /// Refreshes the command state. The command is disabled first, so it stays disabled when
        /// the licence is not accepted, when the licensing calls throw, when no window is open, or
        /// when the scene is not a Part.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            Window w = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                string productData = "YOUR_PRODUCT_DATA";
                // Product data and product id are set before the genuineness queries, which read
                // them.
                LexActivator.SetProductData(productData);
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int isGenuine = LexActivator.IsLicenseGenuine();
                int trial = LexActivator.IsTrialGenuine();
                // Either a genuine licence or a genuine trial is enough. Both queries run in any
                // case, and only a return equal to LA_OK counts as success.
                if (isGenuine == LexStatusCodes.LA_OK || trial == LexStatusCodes.LA_OK)
                {
                    // w is null when no document window is active, hence the null test before
                    // Scene is read.
                    command.IsEnabled = w != null && w.Scene is Part;
                }
            }
            catch (LexActivatorException)
            {

            }
        }

        /// <summary>
        /// The execution context and button rectangle are not used; the pass works on whatever
        /// document the active window holds.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            NomenclaturePartWeldmentC();
        }

        /// <summary>
        /// Single pass over all components of the main part. Each qualifying body of a component
        /// rewrites the same component's template name and its content master's properties. So when
        /// several bodies in one component qualify, the last body processed decides the stored
        /// values. Bodies that fail a geometry test are skipped silently and leave earlier values
        /// untouched.
        /// </summary>
        static void NomenclaturePartWeldmentC()
        {

            Window window = Window.ActiveWindow;

            Part mainPart = Window.ActiveWindow.Document.MainPart;
            Document Doc = Window.ActiveWindow.Document;


            // Makes sure a layer named "tube" exists, created with the colour from settings when
            // missing. The round-tube route below keeps only bodies that sit on a layer with
            // exactly this name.
            Layer newLayer = Doc.GetLayer("tube");
            var color = Properties.Settings.Default.CB_colorText;
            if (newLayer == null)
            {
                newLayer = Layer.Create(Doc, "tube", color);
            }
            if (window == null) return;
            // GetDescendants returns nested components too, so profiles inside sub-assemblies are
            // renamed as well.
            var myComponsOld = mainPart.GetDescendants<IComponent>();
            foreach (var myComp in myComponsOld)
            {
                // Components without a "ProfilName" property are ignored entirely; the three
                // profile tests below compare its string value.
                if (myComp.Content.Master.CustomProperties.ContainsKey("ProfilName"))
                {
                    string profilName = myComp.Content.Master.CustomProperties["ProfilName"].Value.ToString();
                    // Round-tube route: the length comes from an axis-aligned bounding box rather
                    // than from an edge, and the diameters come from parallel cylindrical faces.
                    if (profilName == Properties.Settings.Default.profilname_roundtube)
                    {
                        var myBods = myComp.GetDescendants<IDesignBody>();
                        foreach (var body in myBods)
                        {
                            IPart myPart = body.GetAncestor<IPart>();
                            // The runtime type name chooses the filter. A DesignBodyGeneral is
                            // skipped when its ancestor part's master is of Empty type or when it
                            // is not on the "tube" layer. A plain DesignBody only needs the layer
                            // test. Bodies of any other type name pass with no filter.
                            if (body.GetType().Name == "DesignBodyGeneral")
                            {
                                if (myPart.Master.Type == PartType.Empty) continue;
                                if (body.Master.Layer.Name != "tube") continue;                                
                            }
                            if (body.GetType().Name == "DesignBody")
                            {
                                myPart = body.GetAncestor<IPart>();
                                if (body.Master.Layer.Name != "tube") continue; 
                            }
                            var faces = body.Faces;
                            int nball = faces.Count;
                            var lstsurf = new List<IDocObject>();
                            double max = 0;
                            IDesignFace mainface = null;
                            // The face with the largest area becomes the main face. Because the
                            // test is a strict >, a later face of equal area does not replace an
                            // earlier one.
                            foreach (var face in faces)
                            {
                                double area = ((IHasArea)((IHasTrimmedSurface)face).Shape).Area;
                                if (area > max) { max = area; mainface = face; }
                            }


                            lstsurf.Add(mainface);
                            // Procedural and conical main faces cannot give a cylinder axis, so
                            // those bodies are skipped before any measuring. These tests rely on
                            // Geometry.ToString() yielding the full type name.
                            if (((ISurfaceShape)((IHasTrimmedSurface)mainface).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralSurface") { continue; }
                            if (((ISurfaceShape)((IHasTrimmedSurface)mainface).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cone") { continue; }

                            string lg = "";
                            double ffiexterior = 0;
                            double ffiinterior = 0;
                            double fpaisseur = 0;
                            var myEdges = body.Edges;
                            double maxEdgeLgth = 0;
                            IDesignEdge myMainEdge = null;
                            foreach (var edge in myEdges)
                            {
                                double length = edge.Shape.Length;
                                if (length > maxEdgeLgth) { maxEdgeLgth = length; myMainEdge = edge; }
                            }

                            // Only a cylindrical main face is measured; bodies whose main face is
                            // any other surface kind fall through with nothing written for them.
                            if (((ISurfaceShape)((IHasTrimmedSurface)mainface).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                            {
                                List<double> diameters = new List<double>();
                                // Every cylindrical face whose axis is parallel to the main face's
                                // axis adds a diameter in millimetres (radius × 2 × 1000 from
                                // metres). The main face itself is included in this set. A radius
                                // of 0.0241 m gives 48.2.
                                foreach (var face in faces)
                                {
                                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                                    {
                                        Line axis2 = ((IShape)((IHasTrimmedSurface)face).Shape).GetGeometry<Cylinder>().Axis;
                                        Line axis1 = ((IShape)((IHasTrimmedSurface)mainface).Shape).GetGeometry<Cylinder>().Axis;
                                        if (axis2.Direction.IsParallel(axis1.Direction))
                                        {
                                            diameters.Add(((IShape)((IHasTrimmedSurface)face).Shape).GetGeometry<Cylinder>().Radius * 2 * 1000);
                                        }                                        
                                    }
                                }
                                // Sorted in descending order so the two largest diameters come
                                // first. For example, [48.2, 40.2, 12] gives an outside diameter
                                // of 48.2, an inside diameter of 40.2 and a wall of (48.2 − 40.2)
                                // / 2 = 4.
                                diameters.Sort();
                                diameters.Reverse();
                                if (diameters.Count >= 2)
                                {
                                    ffiexterior = diameters[0]; ffiinterior = diameters[1]; fpaisseur = (ffiexterior - ffiinterior) / 2;                                   
                                }
                                // With fewer than two parallel cylinders no wall can be derived,
                                // so the body is skipped and nothing is written for it.
                                if (diameters.Count < 2) continue;
                                // Frame X follows the tube axis and Y is an arbitrary
                                // perpendicular to it. Angle later measures the end-face normals
                                // against this Y.
                                Direction directionX = ((IShape)((IHasTrimmedSurface)mainface).Shape).GetGeometry<Cylinder>().Axis.Direction;
                                Direction directionY = directionX.ArbitraryPerpendicular;
                                Frame frame = Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, directionX, directionY);

                                Matrix matrix = Matrix.CreateMapping(frame);
                                // matrix.Inverse maps world coordinates into the frame, so the box
                                // is aligned to the tube axis and its largest side is the tube
                                // length.
                                Box readBox = ((IBounded)((IHasTrimmedSpace)body).Shape).GetBoundingBox(matrix.Inverse, true);
                                List<double> sizes = new List<double>();
                                sizes.Add(readBox.Size.X * 1000);
                                sizes.Add(readBox.Size.Y * 1000);
                                sizes.Add(readBox.Size.Z * 1000);

                                // The ascending sort puts the largest extent at index 2. Sizes of
                                // 48.2, 48.2 and 1234.5 give "1234", because Math.Round sends
                                // halves to the even neighbour.
                                sizes.Sort();
                                lg = Math.Round(sizes[2]).ToString();

                                // Both properties are read through the indexer without a
                                // ContainsKey check, so a round-tube component must carry
                                // "ProfilSection" as well as "ProfilName".
                                string profilname = myComp.Content.Master.CustomProperties["ProfilName"].Value.ToString();
                                string profilSection = myComp.Content.Master.CustomProperties["ProfilSection"].Value.ToString();

                                RenameRond(myComp, profilname, profilSection, ffiexterior, fpaisseur, lg, body);
                                Angle(myComp, profilname, nball, body, frame);                                
                            }
                        }
                    }

                    // Hollow and angle sections. The non-short-circuit | still gives a plain OR
                    // here; each name is compared against a configurable settings value.
                    if (profilName == Properties.Settings.Default.profilname_squaretube | profilName == Properties.Settings.Default.profilname_rectangletube | profilName == Properties.Settings.Default.profilname_T | profilName == Properties.Settings.Default.profilname_L | profilName == Properties.Settings.Default.profilname_Lrectangle)
                    {
                        var myBods = myComp.GetDescendants<IDesignBody>();
                        foreach (var body in myBods)
                        {
                            var faces = body.Faces;
                            int nball = faces.Count;

                            double max = 0;
                            IDesignFace mainface = null;
                            foreach (var face in faces)
                            {
                                double Area = ((IHasArea)((IHasTrimmedSurface)face).Shape).Area;
                                if (Area > max) { max = Area; mainface = face; }
                            }

                            // World X and Y are the frame's fallback directions when the main face
                            // is not planar.
                            var directionX = Direction.DirX;
                            var directionY = Direction.DirY;
                            var myEdges = body.Edges;
                            double maxEdgeLgth = 0;
                            IDesignEdge myMainEdge = null;
                            foreach (var edge in myEdges)
                            {
                                double length = edge.Shape.Length;
                                if (length > maxEdgeLgth) { maxEdgeLgth = length; myMainEdge = edge; }
                            }

                            // For a planar main face, X becomes the plane's normal evaluated at
                            // parameter (0,0), which is the same normal anywhere on a plane. Y
                            // becomes the direction of the longest edge when that edge is a
                            // straight line, and any perpendicular to X otherwise.
                            if (((ISurfaceShape)((IHasTrimmedSurface)mainface).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                var evaluation = ((ISurfaceShape)((IHasTrimmedSurface)mainface).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                                var point = evaluation.Point;
                                directionX = evaluation.Normal.UnitVector.Direction;

                                if (((ICurveShape)((IHasTrimmedCurve)myMainEdge).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                { directionY = ((IShape)((IHasTrimmedCurve)myMainEdge).Shape).GetGeometry<Line>().Direction; }
                                
                                if (((ICurveShape)((IHasTrimmedCurve)myMainEdge).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                { directionY = directionX.ArbitraryPerpendicular; }

                            }

                            Frame frame = Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, directionX, directionY);

                            // The length is the longest edge converted to millimetres and rounded
                            // to a whole number; 0.8004 m gives 800. Because it is rounded here,
                            // Rename's ToString produces no decimal part.
                            double lgth = Math.Round(myMainEdge.Shape.Length * 1000, 0);
                            string profilname = myComp.Content.Master.CustomProperties["ProfilName"].Value.ToString();
                            string profilSection = myComp.Content.Master.CustomProperties["ProfilSection"].Value.ToString();
                            // Rename puts the profile name in front of the section; Angle then
                            // selects its face filter by the same profile name.
                            Rename(myComp, profilname, profilSection, lgth, body);
                            Angle(myComp, profilname, nball, body, frame);
                        }
                    }

                    // Beam sections. "IPN" and "UPN" are matched as literal strings, while the
                    // other four names come from settings. The frame and length are worked out
                    // exactly as in the route above.
                    if (profilName == Properties.Settings.Default.profilname_UPE | profilName == Properties.Settings.Default.profilname_IPE | profilName == Properties.Settings.Default.profilname_HEA | profilName == Properties.Settings.Default.profilname_HEB | profilName == "IPN" | profilName == "UPN")
                    {
                        var myBods = myComp.GetDescendants<IDesignBody>();
                        foreach (var body in myBods)
                        {
                            var faces = body.Faces;
                            int nball = faces.Count;

                            double max = 0;
                            IDesignFace mainface = null;
                            foreach (var face in faces)
                            {
                                double area = ((IHasArea)((IHasTrimmedSurface)face).Shape).Area;
                                if (area > max) { max = area; mainface = face; }
                            }

                            var directionX = Direction.DirX;
                            var directionY = Direction.DirY;
                            var myEdges = body.Edges;
                            double maxEdgeLgth = 0;
                            IDesignEdge myMainEdge = null;
                            foreach (var edge in myEdges)
                            {
                                double length = edge.Shape.Length;
                                if (length > maxEdgeLgth) { maxEdgeLgth = length; myMainEdge = edge; }
                            }
                            if (((ISurfaceShape)((IHasTrimmedSurface)mainface).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                            {
                                var evaluation = ((ISurfaceShape)((IHasTrimmedSurface)mainface).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                                var point = evaluation.Point;
                                directionX = evaluation.Normal.UnitVector.Direction;

                                if (((ICurveShape)((IHasTrimmedCurve)myMainEdge).Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                { directionY = ((IShape)((IHasTrimmedCurve)myMainEdge).Shape).GetGeometry<Line>().Direction; }

                                if (((ICurveShape)((IHasTrimmedCurve)myMainEdge).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                { directionY = directionX.ArbitraryPerpendicular; }

                            }

                            Frame frame = Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, directionX, directionY);

                            double lgth = Math.Round(myMainEdge.Shape.Length * 1000, 0);
                            string profilname = myComp.Content.Master.CustomProperties["ProfilName"].Value.ToString();
                            string profilSection = myComp.Content.Master.CustomProperties["ProfilSection"].Value.ToString();

                            // RenameHI leaves the profile name out, so the name starts with the
                            // section text.
                            RenameHI(myComp, profilSection, lgth, body);
                            Angle(myComp, profilname, nball, body, frame);
                        }
                    }
                }
            }            
            // Clears the selection once every component has been handled.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }

        /// <summary>
        /// Appends "-L" and the rounded length to the template's current name. Each call therefore
        /// adds another suffix to whatever name is already there. lg must parse as a number under
        /// the current culture, or double.Parse throws.
        /// </summary>
        static void RenameOther
        (
            IComponent mycomp,
            string lg)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            string lgstr = Math.Round(double.Parse(lg)).ToString();

            mycomp.Master.Template.Name = mycomp.Master.Template.Name + "-L" + lgstr;
            // Updating an existing property, or creating one when it is missing, keeps a single
            // "Longueur" entry on the content master.
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgstr;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgstr);
            }
        }

        /// <summary>
        /// Builds the name from profile, separator, section, separator, then "L" and the length.
        /// With separator "_", profile "P", section "S" and length 800, the result is "P_S_L800".
        /// </summary>
        static void Rename
        (IComponent mycomp,
            string profilName,
            string profilSection,
            double lg,
            IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            string lgstr = lg.ToString();
            // The separator is read from settings on every call, so changing the setting affects
            // the next run without a restart of this code.
            string separ = Properties.Settings.Default.comboBoxSeparateur;
            mycomp.Master.Template.Name = profilName + separ + profilSection + separ + "L" + lgstr;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgstr;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgstr);
            }
        }

        /// <summary>
        /// Same as Rename but without the profile name. With separator "_", section "S" and length
        /// 800, the result is "S_L800".
        /// </summary>
        static void RenameHI
        (
            IComponent mycomp,
            string profilSection,
            double lg,
            IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            string lgstr = lg.ToString();
            string separ = Properties.Settings.Default.comboBoxSeparateur;
            mycomp.Master.Template.Name = profilSection + separ + "L" + lgstr;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgstr;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgstr);
            }
        }

        /// <summary>
        /// Uses the same name layout as Rename. The length arrives as a string already rounded by
        /// the caller, so it is used as is.
        /// </summary>
        static void RenameRond
        (
            IComponent mycomp,
            string profilName,
            string profilSection,
            double dia1,
            double ep,
            string lg,
            IDesignBody mybody)
        {

            Window window = Window.ActiveWindow;
            if (window == null) return;

            dia1 = Math.Round(dia1, 1);
            ep = Math.Round(ep, 1);
            string lgstr = lg;
            string separ = Properties.Settings.Default.comboBoxSeparateur;
            mycomp.Master.Template.Name = profilName + separ + profilSection + separ + "L" + lgstr;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgstr;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgstr);
            }
        }

        /// <summary>
        /// Rounds every dimension string to whole units and joins them as profile_AxBxC-L length.
        /// For example, "50.4", "49.6", "5" and "1000.5" give "P_50x50x5-L1000", since 1000.5
        /// rounds to the even 1000. Any non-numeric string makes double.Parse throw.
        /// </summary>
        static void RenameCorniere
        (
            IComponent mycomp,
            string profilName,
            string bb0,
            string bb1,
            string d0,
            string lg,
            IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            string bb0str = Math.Round(double.Parse(bb0)).ToString();
            string bb1str = Math.Round(double.Parse(bb1)).ToString();
            string d0str = Math.Round(double.Parse(d0)).ToString();
            string lgstr = Math.Round(double.Parse(lg)).ToString();

            mycomp.Master.Template.Name = profilName + "_" + bb0str + "x" + bb1str + "x" + d0str + "-L" + lgstr;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgstr;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgstr);
            }
        }

        /// <summary>
        /// Produces the same name layout as RenameCorniere, with identical rounding and parse
        /// rules.
        /// </summary>
        static void RenameT
        (
            IComponent mycomp,
            string profilName,
            string bb0,
            string bb1,
            string d0,
            string lg,
            IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            string appdatalocal = @"C:\ProgramData\SpaceClaim\AddIns\QuasaTro\";
            string addInName = "Weldments_v25r1";
            string addInUILanguage = appdatalocal + addInName + "\\zh-Hans\\";

            // Every input must parse under the current culture; the rounding sends halves to the
            // even neighbour.
            string bb0str = Math.Round(double.Parse(bb0)).ToString();
            string bb1str = Math.Round(double.Parse(bb1)).ToString();
            string d0str = Math.Round(double.Parse(d0)).ToString();
            string lgstr = Math.Round(double.Parse(lg)).ToString();

            mycomp.Master.Template.Name = profilName + "_" + bb0str + "x" + bb1str + "x" + d0str + "-L" + lgstr;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgstr;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgstr);
            }
        }

        /// <summary>
        /// For each profile family, looks for exactly two planar faces that pass an edge-count
        /// filter (for some families also an area filter). It measures each face's normal against
        /// the frame's Y direction and stores the deviation from 90° as Angle1 and Angle2 in whole
        /// degrees. When the filter does not yield exactly two faces, both angles are stored as 0.
        /// </summary>
        static void Angle(
            IComponent mycomp,
            string profilName,
            int nballfaces,
            IDesignBody mybody,
            Frame maframe)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            // myFaces0 is shared by every branch and is never cleared. The branches are separate
            // ifs, so the exactly-two test assumes that only one branch matches a given name.
            var myFaces0 = new List<IDesignFace>();
            var myFaces1 = new List<IDesignFace>();
            var lstangle0 = new List<double>();
            var lstangle1 = new List<double>();
            // These defaults stay in place when no branch matches the profile name, so "0" is
            // stored for both angles.
            double angle0 = 0;
            double angle1 = 0;
            double myangle1 = 0;
            double myangle0 = 0;

            //SQUAREORRECT
            if (profilName == Properties.Settings.Default.profilname_squaretube | profilName == Properties.Settings.Default.profilname_rectangletube)
            {
                var dictFaces = new Dictionary<IDesignFace, double>();
                var newFaces = new List<IDesignFace>();
                // Square and rectangle tubes: only planar faces are considered. A face qualifies
                // when it has exactly 16 edges and an area below 0.03 in model units squared.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }
                    dictFaces.Add(face, ((IHasArea)((IHasTrimmedSurface)face).Shape).Area);
                    myFaces1.Add(face);

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 16 & ((IHasArea)((IHasTrimmedSurface)face).Shape).Area < 0.03)
                    {
                        myFaces0.Add(face);
                        continue;
                    }                    
                }
                // Each of the two selected faces gives its normal at parameter (0,0). The order of
                // the pair follows the order of mybody.Faces, which decides which angle becomes
                // Angle1.
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    // The result is treated as radians. π/2 (normal perpendicular to Y) gives |90
                    // − 90| = 0; π/3 gives |60 − 90| = 30; π gives |180 − 90| = 90. A NaN result
                    // is recorded as 90.
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    // Any count other than two, including zero or three matching faces, yields 0
                    // for both angles.
                    myangle0 = 0; myangle1 = 0;
                }
            }
            //ROUND
            if (profilName == Properties.Settings.Default.profilname_roundtube)
            {
                var dictFaces = new Dictionary<IDesignFace, double>();
                var newFaces = new List<IDesignFace>();
                // Round tubes: a planar face qualifies with exactly 2 edges and an area below
                // 0.03.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }
                    dictFaces.Add(face, ((IHasArea)((IHasTrimmedSurface)face).Shape).Area);

                    double Nbedges = face.Edges.Count;
                    // The & operator evaluates both sides, so the area is read even when the edge
                    // count does not match; the outcome is that of a logical AND.
                    if (Nbedges == 2 & ((IHasArea)((IHasTrimmedSurface)face).Shape).Area < 0.03) { myFaces0.Add(face); }
                    
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }                }

                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }
            //t
            if (profilName == Properties.Settings.Default.profilname_T)
            {
                var dictFaces = new Dictionary<IDesignFace, double>();
                var newFaces = new List<IDesignFace>();
                // T sections: a planar face qualifies with exactly 10 edges and an area below
                // 0.03.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }
                    dictFaces.Add(face, ((IHasArea)((IHasTrimmedSurface)face).Shape).Area);

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 10 & ((IHasArea)((IHasTrimmedSurface)face).Shape).Area < 0.03) { myFaces0.Add(face); }
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }
            //HEAHEBIPE       
            if (profilName == Properties.Settings.Default.profilname_HEA | profilName == Properties.Settings.Default.profilname_HEB | profilName == Properties.Settings.Default.profilname_IPE)
            {
                // HEA, HEB and IPE: a planar face qualifies on exactly 16 edges, with no area
                // limit.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 16) { myFaces0.Add(face); }
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }

            //UPE
            if (profilName == Properties.Settings.Default.profilname_UPE)
            {
                // UPE: a planar face qualifies on exactly 10 edges, with no area limit.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 10) { myFaces0.Add(face); }
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }
            //UPN
            if (profilName == "UPN")
            {
                // UPN: a planar face qualifies on exactly 12 edges.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 12) { myFaces0.Add(face); }
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }

            //IPN
            if (profilName == "IPN")
            {
                var dictFaces = new Dictionary<IDesignFace, double>();
                var newFaces = new List<IDesignFace>();
                // IPN: a planar face qualifies on exactly 20 edges.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }
                    dictFaces.Add(face, ((IHasArea)((IHasTrimmedSurface)face).Shape).Area);
                    myFaces1.Add(face);

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 20) { myFaces0.Add(face); }
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }

            //TEMP RECT
            if (profilName == "temp rect")
            {
                var dictFaces = new Dictionary<IDesignFace, double>();
                var newFaces = new List<IDesignFace>();
                // A planar face qualifies with either 7 or 9 edges.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }
                    dictFaces.Add(face, ((IHasArea)((IHasTrimmedSurface)face).Shape).Area);
                    myFaces1.Add(face);

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 7 | Nbedges == 9) { myFaces0.Add(face); }
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else
                    {
                        myangle0 = Math.Abs(180 * angle0 / Math.PI - 90);
                        System.Windows.Forms.MessageBox.Show(myangle0.ToString());
                    }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }

            //L and LRectangle
            if (profilName == Properties.Settings.Default.profilname_L | profilName == Properties.Settings.Default.profilname_Lrectangle)
            {
                var dictFaces = new Dictionary<IDesignFace, double>();
                var newFaces = new List<IDesignFace>();
                // L and rectangular L sections: a planar face qualifies with either 7 or 9 edges,
                // and the angle conversion is the same as in the other branches.
                foreach (var face in mybody.Faces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.GetType().Name != "Plane") { continue; }
                    dictFaces.Add(face, ((IHasArea)((IHasTrimmedSurface)face).Shape).Area);
                    myFaces1.Add(face);

                    double Nbedges = face.Edges.Count;
                    if (Nbedges == 7 | Nbedges == 9) { myFaces0.Add(face); }
                }
                if (myFaces0.Count == 2)
                {
                    var evaluation2 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[0]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal2 = evaluation2.Normal.UnitVector.Direction;
                    var evaluation4 = ((ISurfaceShape)((IHasTrimmedSurface)myFaces0[1]).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                    var normal4 = evaluation4.Normal.UnitVector.Direction;
                    angle0 = AddInHelper.AngleBetween(maframe.DirY, normal2);
                    if (double.IsNaN(angle0)) { myangle0 = 90; }
                    else { myangle0 = Math.Abs(180 * angle0 / Math.PI - 90); }

                    angle1 = AddInHelper.AngleBetween(maframe.DirY, normal4);
                    if (double.IsNaN(angle1)) { myangle1 = 90; }
                    else { myangle1 = Math.Abs(180 * angle1 / Math.PI - 90); }
                }
                else
                {
                    myangle0 = 0; myangle1 = 0;
                }
            }

            // Rounding to whole degrees sends halves to the even neighbour: 44.5 becomes "44" and
            // 45.5 becomes "46".
            string myangle00 = Math.Round(myangle0).ToString();
            string myangle11 = Math.Round(myangle1).ToString();

            // Each angle is updated in place when present and created otherwise, so repeated runs
            // never add duplicate entries.
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle1"))
            {
                mycomp.Content.Master.CustomProperties["Angle1"].Value = myangle00;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle1", myangle00);
            }
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle2"))
            {
                mycomp.Content.Master.CustomProperties["Angle2"].Value = myangle11;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle2", myangle11);
            }
        }
    }
}
