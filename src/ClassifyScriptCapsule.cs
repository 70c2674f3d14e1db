/*
 * Sorts every body of the active document onto a "tube", "sheet" or "divers" layer, and creates
 * those layers the first time they are needed. OnUpdate enables the command only when LexActivator
 * reports a genuine licence or trial. OnExecute runs ClassifyTube, which first moves loose
 * top-level bodies into components of their own and then judges each body by its volume, the
 * surface type of its largest face and measurements converted to millimetres. Cylindrical bodies
 * are matched on outer diameter and wall. Planar bodies are matched on a sorted bounding box, the
 * smallest gap between parallel faces and tangent-chain face counts, which script commands obtain
 * by changing the window selection. Matches go through AddPropertyTube or RenameSheet, which write
 * custom properties on the owning component's master part; a later run reads those properties to
 * skip parts that are already tagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;

using System.IO;

using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22.Unsupported;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose instance holds no state of its own. The host asks OnUpdate whether the
    /// button is enabled and calls OnExecute when it is clicked, and all the work is done by static
    /// methods that read Window.ActiveWindow directly.
    /// </summary>
    class ClassifyScriptCapsule : CommandCapsule
    {
        /// <summary>
        /// String under which the command is registered with the host; changing it changes the
        /// command's identity, so anything that refers to the command by name has to change with
        /// it.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ClassifyScript";
        /// <summary>
        /// Passes the command name and three Resources values to CommandCapsule: the text, the
        /// image and the hint. Nothing else is initialised, because the capsule keeps no fields.
        /// </summary>
        public ClassifyScriptCapsule()
            : base(CommandName,
            Resources.ClassifyText,
            Resources.ClassifyTube,
            Resources.ClassifyHint)
        { }

        /// <summary>
        /// Recomputes whether the command is enabled each time the host refreshes its state. It
        /// starts from disabled, registers the product with LexActivator, queries both the licence
        /// and the trial, and enables the command when either query returns 0 and a window is open. A
        /// LexActivatorException from any of these calls is caught and ignored, so a failure leaves
        /// the command disabled rather than breaking the refresh.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Disabled first, so every path that does not reach the assignment below keeps the
            // button greyed out: both queries returning nonzero codes, or an exception thrown part
            // way through.
            command.IsEnabled = false;

            try
            {
                // LexActivator needs product data and a product ID before IsLicenseGenuine or
                // IsTrialGenuine can be queried, so these setters come first. They run again on
                // every refresh because the method keeps nothing between calls.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                // LA_USER is the permission flag, which tells LexActivator to keep activation data
                // for the current user rather than machine-wide.
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Both queries return integer status codes. Only the value 0 is tested below; any
                // other code, whatever its meaning, counts as not valid.
                int isGenuine = LexActivator.IsLicenseGenuine();
                // The trial is queried even when the licence check already returned 0; the two
                // results are only combined in the condition that follows.
                int isTrial = LexActivator.IsTrialGenuine();
                // Either zero enables the command, so a genuine licence is enough on its own and
                // so is a genuine trial. For example, 0 from the licence query together with any
                // nonzero trial code still enables it.
                if (isGenuine == 0 || isTrial == 0)
                {
                    // This is the only assignment that turns the flag on. Because the catch block
                    // below is empty, an exception thrown after the setters leaves the earlier
                    // false in place.
                    command.IsEnabled = Window.ActiveWindow != null;
                }
            }
            catch (LexActivatorException e)
            {

            }
        }

        /// <summary>
        /// The command, the execution context and the button rectangle are all ignored. The whole
        /// classification then runs synchronously against whatever window is active when the button
        /// is clicked.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ClassifyTube();
        }

        /// <summary>
        /// Runs a single pass over the model. It prepares the three layers, moves top-level bodies
        /// into components, and then assigns each descendant body to tube, sheet or divers, moving
        /// on to the next body as soon as a layer has been set. Finally it deletes empty layers and
        /// clears the window selection, which the measuring steps used as scratch space.
        /// </summary>
        static void ClassifyTube()
        {

            // Every reference in this method comes from Window.ActiveWindow, so a window has to be
            // open. The selection of this same window is rewritten several times further down.
            SpaceClaim.Api.V22.Window activeWindow = SpaceClaim.Api.V22.Window.ActiveWindow;
            // The main part is the root of both passes: first its own Bodies are moved, then
            // GetDescendants collects every body under it.
            Part mainPart = Window.ActiveWindow.Document.MainPart;
            // The same document the main part belongs to. It is used to look up and create layers
            // and to own the parts created in the move step.
            Document mydoc = SpaceClaim.Api.V22.Window.ActiveWindow.Document;
            Part mymaster = Window.ActiveWindow.ActiveContext.ActivePart.Master;


            // GetLayer returns null when the document has no layer of that name. The null checks
            // below rely on this, so each of the three fixed names is created at most once per
            // document and later runs reuse it.
            Layer layerTube = mydoc.GetLayer("tube");
            Layer layerSheet = mydoc.GetLayer("sheet");
            Layer layerDivers = mydoc.GetLayer("divers");

            // The tube and sheet colours come from user settings and take effect only when the
            // layer is created here; a layer that already exists keeps the colour it has.
            Color colorTube = Settings.Default.CB_colorText;
            Color colorSheet = Settings.Default.CB_color_plateText;

            //themese existen ne pas les créer
            if (layerTube == null)
            {
                // Created with the colour from the settings. Because the name is a fixed string,
                // the next run finds this layer through GetLayer instead of adding a second one.
                layerTube = Layer.Create(mydoc, "tube", colorTube);
            }
            if (layerSheet == null)
            {
                // Same create-once rule for the sheet layer, which holds bodies recognised as
                // sheet metal, platine or bend.
                layerSheet = Layer.Create(mydoc, "sheet", colorSheet);
            }
            
            if (layerDivers == null)
            {
                // divers gets a fixed opaque colour (alpha 255) built in code, not read from the
                // settings like the other two.
                Color colorDivers = System.Drawing.Color.FromArgb(255, 175, 143, 175);
                layerDivers = Layer.Create(mydoc, "divers", colorDivers);
            }
            //------------------------------
            //vide rationew body
            ICollection<IComponent> listComp = mainPart.GetDescendants<IComponent>();
            // Holds only the bodies that sit directly in the main part. Bodies inside components
            // are left alone here and are picked up by the descendant query after this step.
            ICollection<DesignBody> listBod = mainPart.Bodies;

            // The single | evaluates both counts. The loop runs whenever there are top-level
            // bodies; when there are none the condition may still hold, but the foreach then
            // iterates over nothing. So every loose body is moved, whatever the component count
            // is.
            if ( listBod.Count != 0 | listComp.Count == 0)
            {
                // Each loose body is rebuilt as the only body of a new part. This gives every body
                // a component and a master part, which AddPropertyTube and RenameSheet need in
                // order to store their properties.
                foreach (IDesignBody b in listBod)
                {
                    // The new part takes the body's name, so a loose body called Tube1 becomes a
                    // component Tube1 whose part holds a body that is also called Tube1.
                    Part p = Part.Create(mydoc, b.Name);
                    // Puts an instance of the new part under the main part, so the rebuilt body
                    // appears at the same level of the tree, now one step down.
                    Component c = Component.Create(mainPart, p);
                    // Only the shape is copied into the new body. The original body's layer,
                    // colour and other body-level settings are not passed on.
                    DesignBody db = DesignBody.Create(p, b.Name, b.Master.Shape.Copy());
                    // The original is deleted only after its copy exists, so no geometry is lost.
                    // Afterwards the main part holds components only.
                    b.Delete();
                }
            }

            //------------------------------
            ICollection<IDesignBody> bodies = mainPart.GetDescendants<IDesignBody>();
            // Scratch list that holds the current body for the selection steps. myList[0] is read
            // back after the script calls have replaced the window selection.
            List<IDocObject> myList = new List<IDocObject>();
            //traitement design body
            foreach (IDesignBody b in bodies)
            {
                

                // Cleared at the start of every iteration, so only the current body is ever added
                // to it and index 0 always refers to that body.
                myList.Clear();
                IPart dpart = null;

                // SetColor(null, null) runs on every body before any test, including bodies that
                // are skipped a few steps later. Any body-level colour is removed, so the colour a
                // body shows comes from the layer it ends on.
                b.Master.SetColor(null, null);

                //iterate through all DesignBodies
                //faire un petit test si c'est un origine design body ou si c'est un body select --------------
                if(b.GetType().Name == "DesignBodyGeneral")
                {
                    //permet de séléctionner seulement les part et de changer les body enfants newbody

                    dpart = b.GetAncestor<IComponent>().Content.Master;
                    // Branch for bodies whose runtime type name is DesignBodyGeneral; dpart is the
                    // master part of the component that holds the body. A part that already
                    // carries a classification property was tagged by AddPropertyTube or
                    // RenameSheet on an earlier run, so it is not measured again.
                    if(dpart.Master.CustomProperties.ContainsKey("classification"))
                    {
                        // Only the value "tube" changes anything: every body of that part goes
                        // back onto the tube layer, for example after a user moved one of them
                        // elsewhere.
                        if(dpart.Master.CustomProperties["classification"].Value.ToString() == "tube")
                        {
                            // GetDescendants walks the whole part, so bodies in sub-components of
                            // dpart are moved to the tube layer as well.
                            ICollection<IDesignBody> DPbodies = dpart.GetDescendants<IDesignBody>();
                            foreach (IDesignBody DP in DPbodies)
                            {
                                DP.Master.Layer = layerTube;
                            }
                        }
                        // The skip applies to every value of the property, "sheet" included. A
                        // part tagged by RenameSheet therefore keeps whatever layers its bodies
                        // currently have.
                        continue;
                    }
                    //si pas de propri , aller chercher les sheet et mettre le layer
                    else
                    {
                        // An untagged part whose type is Sheetmetal goes straight onto the sheet
                        // layer, whatever its shape, and gets no property written.
                        if(dpart.Master.Type == PartType.Sheetmetal)
                        {
                            ICollection<IDesignBody> DPbodies = dpart.GetDescendants<IDesignBody>();
                            foreach (IDesignBody DP in DPbodies)
                            {
                                // The current body's master is among these descendants, so after
                                // this loop the sheet-layer test just below finds it and the body
                                // is not measured.
                                DP.Master.Layer = layerSheet;
                            }
                        }
                    }
                    //si present rien a faire
                    if(b.Master.Layer == layerTube)
                    {
                        // A body already on the tube layer is kept as it is. Unlike the tagged
                        // case, its part gets no property here and the body is not measured; round
                        // tubes from an earlier run are skipped this way.
                        continue;
                    }
                    if (b.Master.Layer == layerSheet)
                    {
                        // Same rule for the sheet layer. It also catches the Sheetmetal bodies
                        // that were assigned just above.
                        continue;
                    }
                }

                //traitment rename bodydesign parents

                if (b.GetType().Name == "DesignBody")
                {
                    // Branch for bodies whose runtime type name is exactly DesignBody. A body on a
                    // layer named "sheet" is put on layerSheet and skipped; every other such body
                    // goes on to the geometric tests.
                    dpart = b.GetAncestor<IPart>();
                    if (b.Master.Layer.Name == "sheet")
                    {
                        // The test compares the layer by name rather than by object, so any layer
                        // named "sheet" counts here. Reassigning the body to layerSheet means it
                        // ends on the layer this method uses.
                        b.Master.Layer = layerSheet;
                        continue;
                    }
                }
                    //traitement design body
                    //test volume pour flag
                    if (b.Shape.Volume<0.000006)
                {
                    // Shape.Volume is in cubic metres, so 0.000006 is 6000 mm³. A 10 x 10 x 50 mm
                    // block (5000 mm³) goes to divers; a 20 mm cube (8000 mm³) goes on to the face
                    // tests.
                    b.Master.Layer = layerDivers;
                    continue;
                }

                //face geometry

                //definition de la dace la plus grande definifion du type

                ICollection<IDesignFace> myDesFaceList = b.Faces;
                // Largest-area search. Only a strictly larger area replaces the current face, so
                // when two faces tie exactly the first one found is kept.
                double maxArea = 0;
                IDesignFace maxAreaFace = null;

                foreach (IDesignFace DF in myDesFaceList)
                {
                    double area = DF.Shape.Area;

                    if (area > maxArea)
                    {
                        maxArea = area;
                        maxAreaFace = DF;
                    }

                }
                // On these geometry objects ToString yields the full type name, so the string
                // compares identify the surface class of the largest face. If the largest face is
                // procedural, NURBS, spherical, conical or toroidal, the body goes to divers
                // without any measurement.
                if (maxAreaFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralSurface")
                {
                    b.Master.Layer = layerDivers;
                    continue;
                }
                if (maxAreaFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.NurbsSurface")
                {
                    b.Master.Layer = layerDivers;
                    continue;
                }
                if (maxAreaFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Sphere")
                {
                    b.Master.Layer = layerDivers;
                    continue;
                }
                if (maxAreaFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cone")
                {
                    b.Master.Layer = layerDivers;
                    continue;
                }
                // After these five tests, the bodies that reach the code below have a largest face
                // that is a Cylinder, a Plane or some other surface type.
                if (maxAreaFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Torus")
                {
                    b.Master.Layer = layerDivers;
                    continue;
                }


                //cylindrique

                //definition de la longeur des arretes pour utilisation dans les plans

                ICollection<IDesignEdge> myDesEdgList2 = b.Edges;
                ICollection<IDocObject> myObjList = new List<IDocObject>();
                // Longest-edge search on the same strictly-greater rule. For planar bodies the
                // direction of this edge later becomes the length axis of the measuring frame.
                double maxLength = 0;
                IDesignEdge maxLengthEdge = null;

                foreach (IDesignEdge DE in myDesEdgList2)
                {
                    double length = DE.Shape.Length;

                    if (length > maxLength)
                    {
                        maxLength = length;
                        maxLengthEdge = DE;
                    }
                }
                // The current body becomes the window selection. The script calls further down
                // start from SingleSelection, and myList[0] keeps the body at hand after those
                // calls have replaced the selection.
                myList.Add(b);
                SpaceClaim.Api.V22.Window.ActiveWindow.ActiveContext.Selection = myList;
                string pathScript = Settings.Default.pathScript;
                string nameAddin = Settings.Default.nameAddin;
                // Joins two settings with a fixed folder name: pathScript "C:\Scripts\" and
                // nameAddin "Tools" give "C:\Scripts\Tools\zh-Hans\".
                string path = pathScript + nameAddin + "\\zh-Hans\\";

                // These strings carry the planar measurements into the tables: plan1 and plan2 are
                // the two cross-section sizes, planRE is the nearest parallel-face gap, and the
                // three anglTot values are face counts. On the cylindrical path they stay empty.
                var plan1 = "";
                var plan2 = "";
                var planRE = "";
                var anglTot = "";
                var anglTot2 = "";
                var anglTot3 = "";
                // diam1 and diam2 become the two largest parallel-axis diameters in mm and epais
                // is half their difference. All three stay 0 when fewer than two diameters are
                // found.
                double diam1 = 0;
                double diam2 = 0;
                double epais = 0;
                string NomProfil;
                // A cylindrical largest face sends the body down the round-tube path. It is
                // classified there by diameter and wall alone, and the planar tables are never
                // consulted.
                if (maxAreaFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                {
                    List<double> listDiam = new List<double>();

                    foreach (IDesignFace DF in myDesFaceList)
                    {
                        // Every cylindrical face of the body is a candidate, not only the faces
                        // next to the largest one.
                        if (DF.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                        {
                            Line Axe1 = DF.Shape.GetGeometry<Cylinder>().Axis;
                            Line Axe2 = maxAreaFace.Shape.GetGeometry<Cylinder>().Axis;

                            // Only the axis direction is compared, not the axis position. A
                            // cylinder parallel to the main one anywhere in the body, such as a
                            // bore through a boss, adds its diameter too.
                            if (Axe1.Direction.IsParallel(Axe2.Direction))
                            {
                                // The radius is in metres, so it is doubled and multiplied by 1000
                                // to give a diameter in mm; a radius of 0.02415 becomes 48.3.
                                listDiam.Add(DF.Shape.GetGeometry<Cylinder>().Radius * 2 * 1000);
                            }
                        }
                    }
                    // Sort followed by Reverse gives descending order, so index 0 is the largest
                    // diameter and index 1 the next. Duplicates are removed first: an outer surface
                    // split into two faces gives [48.3, 48.3, 41.9], which becomes [48.3, 41.9].
                    listDiam = listDiam.Distinct().ToList();
                    listDiam.Sort();
                    listDiam.Reverse();
                    if (listDiam.Count >= 2)
                    {
                        diam1 = listDiam[0];
                        diam2 = listDiam[1];
                        // The wall comes from the two largest diameters: 48.3 and 41.9 give (48.3
                        // - 41.9) / 2 = 3.2.
                        epais = (diam1 - diam2) / 2;
                    }
                    if (listDiam.Count < 2)
                    {
                        // A single cylindrical face, as on a solid round bar, gives no wall and
                        // goes to divers. So does any pair of diameters that matches none of the
                        // rows, through the trailing else at the end of the chain.
                        b.Master.Layer = layerDivers;
                    }

                    // boucle pour donner les resultats suivant les calculs trouvé precedement
                    else if (Math.Round(diam1, 1) == 21.3 && Math.Round(epais, 1) == 2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // The rows are tried in order and compare values rounded to one decimal;
                        // Math.Round rounds midpoints to even by default. An outer 21.3 with an
                        // inner 17.3 gives epais (21.3 - 17.3) / 2 = 2.0 and matches here.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 21.3 && Math.Round(epais, 1) == 2.3)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // Round tubes get only the tube layer; no classification or ProfilName
                        // property is written. On a later run, a body reached through a component
                        // is therefore skipped by the tube-layer test near the top, not by the
                        // property test.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 21.3 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 21.3 outer with 14.9 inner gives (21.3 - 14.9) / 2 = 3.2. For 21.3 only
                        // the walls 2.0, 2.3 and 3.2 are listed.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 26.9 && Math.Round(epais, 1) == 2.3)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 26.9 outer with 22.3 inner gives 2.3. A wall of 2.4 on the same outer
                        // diameter matches no row and ends in the trailing else as divers.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 26.9 && Math.Round(epais, 1) == 2.6)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 26.9 and 21.7 give 2.6. Rounding happens after the subtraction, so an
                        // inner of 21.66 (epais 2.62) also rounds to 2.6 and matches.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 26.9 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 26.9 and 20.5 give 3.2, the thickest wall listed for this diameter.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 33.7 && Math.Round(epais, 1) == 2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 33.7 and 29.7 give 2.0. Math.Round(2.0, 1) and the literal 2 are the
                        // same double, so the equality holds.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 33.7 && Math.Round(epais, 1) == 2.6)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 33.7 and 28.5 give 2.6.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 33.7 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 33.7 and 27.3 give 3.2.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 33.7 && Math.Round(epais, 1) == 4)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 33.7 and 25.7 give 4.0, the thickest wall listed for 33.7.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 42.4 && Math.Round(epais, 1) == 2.6)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 42.4 and 37.2 give 2.6. For 42.4 only the walls 2.6 and 3.2 are listed,
                        // so 42.4 x 2.0 goes to divers.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 42.4 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 42.4 and 36.0 give 3.2.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 48.3 && Math.Round(epais, 1) == 2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 48.3 and 44.3 give 2.0. Only diam1 and epais are compared, so diam2
                        // matters only through the wall it produces.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 48.3 && Math.Round(epais, 1) == 2.9)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 48.3 and 42.5 give 2.9.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 48.3 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 48.3 and 41.9 give 3.2. A third parallel cylinder, such as a 45 mm bore,
                        // would take the diam2 slot and give a wall of about 1.65, which matches
                        // no row.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 48.3 && Math.Round(epais, 1) == 4)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 48.3 and 40.3 give 4.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 48.3 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 48.3 and 38.3 give 5.0, the last of the five walls listed for 48.3.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 60.3 && Math.Round(epais, 1) == 2.9)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 60.3 and 54.5 give 2.9.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 60.3 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 60.3 and 53.9 give 3.2.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 60.3 && Math.Round(epais, 1) == 4)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 60.3 and 52.3 give 4.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 60.3 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 60.3 and 50.3 give 5.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 76.1 && Math.Round(epais, 1) == 2.9)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 76.1 and 70.3 give 2.9.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 76.1 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 76.1 and 69.7 give 3.2.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 76.1 && Math.Round(epais, 1) == 4)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 76.1 and 68.1 give 4.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 76.1 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 76.1 and 66.1 give 5.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 88.9 && Math.Round(epais, 1) == 3.2)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 88.9 and 82.5 give 3.2; the thinnest wall listed for 88.9.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 88.9 && Math.Round(epais, 1) == 4)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 88.9 and 80.9 give 4.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 88.9 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 88.9 and 78.9 give 5.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 88.9 && Math.Round(epais, 1) == 6.3)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 88.9 and 76.3 give 6.3.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 101.6 && Math.Round(epais, 1) == 3.6)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 101.6 and 94.4 give 3.6.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 101.6 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 101.6 and 91.6 give 5.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 101.6 && Math.Round(epais, 1) == 6.3)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 101.6 and 89.0 give 6.3.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 101.6 && Math.Round(epais, 1) == 8)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 101.6 and 85.6 give 8.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 101.6 && Math.Round(epais, 1) == 10)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 101.6 and 81.6 give 10.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 114.3 && Math.Round(epais, 1) == 3.6)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 114.3 and 107.1 give 3.6.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 114.3 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 114.3 and 104.3 give 5.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 114.3 && Math.Round(epais, 1) == 6.3)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 114.3 and 101.7 give 6.3.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 114.3 && Math.Round(epais, 1) == 8)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 114.3 and 98.3 give 8.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 114.3 && Math.Round(epais, 1) == 10.3)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 114.3 and 93.7 give 10.3. 114.3 x 10.0 is not listed and goes to divers.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 139.7 && Math.Round(epais, 1) == 4)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 139.7 and 131.7 give 4.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 139.7 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 139.7 and 129.7 give 5.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 139.7 && Math.Round(epais, 1) == 6.3)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 139.7 and 127.1 give 6.3.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 139.7 && Math.Round(epais, 1) == 8)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 139.7 and 123.7 give 8.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 139.7 && Math.Round(epais, 1) == 10)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 139.7 and 119.7 give 10.0.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 168.3 && Math.Round(epais, 1) == 4.5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 168.3 and 159.3 give 4.5.
                        b.Master.Layer = layerTube;
                    }
                    else if (Math.Round(diam1, 1) == 168.3 && Math.Round(epais, 1) == 5)
                    {
                        NomProfil = "profil";
                        string PROFIL = "Tube";
                        // 168.3 and 158.3 give 5.0, the last row; any other combination falls to
                        // the trailing else and goes to divers. The planar code sits in the else
                        // branch, so the loop moves on to the next body without a continue.
                        b.Master.Layer = layerTube;
                    }else b.Master.Layer = layerDivers;
                }
                else 
                {
                    //boucle creation rectangle et plane
                    if (maxAreaFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        // Starting values for the two frame axes, which are replaced just below
                        // from the largest face and the longest edge.
                        Direction dir = Direction.DirX;
                        Direction dir1 = Direction.DirY;

                        if (maxAreaFace.Shape.Geometry.GetType().Name == "Plane")
                        {
                            // The plane is evaluated at parameter (0, 0). A plane has the same
                            // normal everywhere, so that single point gives the direction across
                            // the largest face.
                            SurfaceEvaluation evaluation = maxAreaFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            Point pnt = evaluation.Point;
                            // dir becomes the frame's X axis, the direction normal to the largest
                            // face.
                            dir = evaluation.Normal.UnitVector.Direction;

                            if(maxLengthEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                            {
                                // A straight longest edge sets the length axis. On an extruded
                                // profile this edge runs along the extrusion inside the largest
                                // face, so it is perpendicular to dir.
                                dir1 = maxLengthEdge.Shape.GetGeometry<Line>().Direction;
                            }

                            if (maxLengthEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                            {
                                // When the longest edge is curved, any direction perpendicular to
                                // dir is used instead. The box is then measured at an arbitrary
                                // rotation about dir.
                                dir1 = dir.ArbitraryPerpendicular;
                            }
                        }
                        // A straight longest edge that leaves the plane of the largest face, such
                        // as the slanted edge of a wedge, is not perpendicular to dir, and the
                        // body goes to divers before any box is measured.
                        if (dir1.IsPerpendicular(dir) == false)
                        {
                            b.Master.Layer = layerDivers;
                            continue;
                        }

                        // Frame at the world origin with X = dir and Y = dir1; Z follows from
                        // these two. The box axes are therefore the normal of the largest face,
                        // the length direction and the remaining width.
                        Frame myFrame = Frame.Create(Point.Origin, dir, dir1);
                        // CreateMapping maps frame coordinates to world coordinates. Its Inverse,
                        // passed below, expresses the body in frame coordinates.
                        Matrix myMtx = Matrix.CreateMapping(myFrame);

                        // Bounding box of the body measured in that frame, with the tight option
                        // set, so its sizes are extents along the frame axes rather than along the
                        // world axes.
                        Box bodyBox = b.Shape.GetBoundingBox(myMtx.Inverse, true);
                        List<double> list = new List<double>();

                        // Sizes are converted from metres to millimetres.
                        list.Add(bodyBox.Size.X * 1000);
                        list.Add(bodyBox.Size.Y * 1000);
                        list.Add(bodyBox.Size.Z * 1000);
                        // Ascending sort: list[0] is the smallest size, list[1] the middle one and
                        // list[2] the largest. A 100 x 50 tube 2000 long gives [50, 100, 2000] and
                        // the length is not used. A piece cut shorter than its section, such as
                        // 100 x 50 cut to 30, gives [30, 50, 100] and is measured as 50 by 30.
                        list.Sort();

                        //angularité
                        double distanceRE = Double.PositiveInfinity;
                        List<double> listRE = new List<double>();
                        List<IDocObject> myFaceList = new List<IDocObject>();
                        IDesignFace myFace = null;
                        foreach (IDesignFace DF in myDesFaceList)
                        {
                            // Only planar faces can be parallel counterparts of the largest face;
                            // cylinders, fillets and other surfaces are skipped.
                            if (DF.Shape.Geometry.GetType().Name != "Plane")
                            {
                                continue;
                            }
                            SurfaceEvaluation evaluation = DF.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            {
                                // Faces whose normal is parallel to dir are the candidates for the
                                // opposite side of a wall, flange or plate.
                                if (evaluation.Normal.UnitVector.Direction.IsParallel(dir))
                                {
                                    // Closest distance between this face and the largest face, in
                                    // metres.
                                    double distance = DF.Shape.GetClosestSeparation(maxAreaFace.Shape).Distance;
                                    // The largest face itself, and any face coplanar with it, give
                                    // a distance of 0 and are excluded.
                                    if (distance > 0)
                                    {
                                        if (distance < distanceRE)
                                        {
                                            // Only a new minimum is recorded, so listRE gains
                                            // values in decreasing order as they are found. If the
                                            // gaps come in the order 50, 3, 47, then 50 and 3 are
                                            // appended and 47 is ignored.
                                            distanceRE = distance;
                                            listRE.Add(distance * 1000);
                                            // myFace follows the face with the smallest gap so
                                            // far; its tangent chain is counted later.
                                            myFace = DF;
                                        }
                                    }
                                }
                            }
                        }
                        // Added before the empty check. When nothing was found, myFace is still
                        // null here, but the body then leaves through the divers branch just
                        // below.
                        myFaceList.Add(myFace);

                        // A body with no positive parallel gap, for example one whose other planar
                        // faces are all inclined to the largest face, goes to divers.
                        if (listRE.Count == 0)
                        {
                            b.Master.Layer = layerDivers;
                            continue;
                        }
                        // After the ascending sort, listRE[0] is the smallest gap, the same value
                        // as distanceRE but in mm; a 3 mm wall gives 3.
                        listRE.Sort();
                        double dist = listRE[0];
                        // The selection is set back to the current body because the script string
                        // starts from SingleSelection, and earlier steps may have changed the
                        // selection.
                        Window.ActiveWindow.ActiveContext.SingleSelection = myList[0];
                        // Script environment used to run the SpaceClaim script strings below
                        // against the current window selection.
                        ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);
                        // The script converts the selected body to its faces, applies
                        // FilterMaxArea and activates the result, so the window selection now
                        // holds the faces that filter kept.
                        var success2 = environment.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces).SetActive()");
                        // How many faces the filter left selected. The platine rule below expects
                        // exactly 2 and the bend rule at least 2.
                        double selectedCount = Window.ActiveWindow.ActiveContext.Selection.Count;
                        // Next the largest face alone is selected, so that its tangent chain can
                        // be counted.
                        Window.ActiveWindow.ActiveContext.SingleSelection = maxAreaFace;
                        // Selects the chain of faces that GetTangentChain returns for the head
                        // face of the selection.
                        var success3 = environment.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        // The square and closed rectangular tube rows expect 8 here and the
                        // open-section rows expect 1. A square tube with radiused corners, for
                        // instance, has four flats and four arcs joined tangentially, which makes
                        // 8; a face whose edges are all sharp gives 1.
                        double selectedCountLongueurPliage = Window.ActiveWindow.ActiveContext.Selection.Count;
                        Window.ActiveWindow.ActiveContext.SingleSelection = myFaceList[0];
                        // Same count, this time starting from myFace, the nearest parallel face.
                        var success4 = environment.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        // The closed tube rows require this second chain to be 8 as well. The HEB
                        // and UPE rows expect 5, UPN expects 9, and the cornière rows expect at
                        // least 5 or 7.
                        double selectedCountLongueurPliage2 = Window.ActiveWindow.ActiveContext.Selection.Count;
                        double nbrPliage = 0;
                        // myFace cannot be null at this point, because listRE is not empty and
                        // every append also set myFace. So nbrPliage is the second chain count,
                        // and the value 1 on the next line never applies.
                        if (myFace != null) { nbrPliage = selectedCountLongueurPliage2; }
                        if (myFace == null) { nbrPliage = 1; }
                        // plan1 is the middle box size and plan2 the smallest, for example 100 and
                        // 50 for a 100 x 50 section. ToString here and double.Parse in the tables
                        // both use the current culture, so the numbers survive the round trip
                        // whatever the decimal separator is.
                        plan1 = list[1].ToString();
                        plan2 = list[0].ToString();
                        // planRE is the smallest parallel gap in mm, for example "3" for a 3 mm
                        // wall.
                        planRE = listRE[0].ToString();
                        // The counts are doubles such as 8.0. ToString turns 8.0 into "8", which
                        // int.Parse reads back, so the tables compare whole face counts.
                        anglTot = selectedCountLongueurPliage.ToString();
                        anglTot2 = nbrPliage.ToString();
                        // anglTot3 is only used by the sheet tests after the tables.
                        anglTot3 = selectedCount.ToString();

                        // The rows are tried in order, and the first match tags the body and skips
                        // every later row and the sheet tests. This row needs both sizes to round
                        // to 20.0 at one decimal, a gap of 2.0 and both chains equal to 8: sizes
                        // 20.02 and 19.98 both round to 20.0 and pass.
                        if (Math.Round(double.Parse(plan1), 1) == 20 && Math.Round(double.Parse(plan2), 1) == 20 && Math.Round(double.Parse(planRE), 1) == 2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            // Puts the body on the tube layer and writes classification "tube" and
                            // ProfilName "Tube carré" on its component's master part. On the next
                            // run the property check near the top skips this part.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // Same 20 x 20 size with a 2.6 gap. The sizes still have to round to 20.0
                        // at one decimal, so a side of 20.06 (which rounds to 20.1) misses both 20
                        // rows.
                        if (Math.Round(double.Parse(plan1), 1) == 20 && Math.Round(double.Parse(plan2), 1) == 20 && Math.Round(double.Parse(planRE), 1) == 2.6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 22 x 22 with a 2.3 gap and both chains 8; a side measured as 22.04
                        // rounds to 22.0 and passes.
                        if (Math.Round(double.Parse(plan1), 1) == 22 && Math.Round(double.Parse(plan2), 1) == 22 && Math.Round(double.Parse(planRE), 1) == 2.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 25 x 25 with a 2.0 gap. This is the last row that rounds the sizes to
                        // one decimal.
                        if (Math.Round(double.Parse(plan1), 1) == 25 && Math.Round(double.Parse(plan2), 1) == 25 && Math.Round(double.Parse(planRE), 1) == 2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // From here on the sizes are rounded to whole millimetres, with
                        // Math.Round's to-even rule, so 27.5 and 28.5 both become 28. A 28 x 28
                        // body with a 2.5 gap and both chains 8 matches.
                        if (Math.Round(double.Parse(plan1)) == 28 && Math.Round(double.Parse(plan2)) == 28 && Math.Round(double.Parse(planRE), 1) == 2.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 30 x 30 rows differ only in gap: 1.5, 2, 2.6 and 3.2, tried in that
                        // order. A 30 x 30 tube with a 2.3 gap matches none of them and goes on to
                        // the later rows and the sheet tests.
                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 1.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 30 x 30 with a 2.0 gap. A side of 30.4 still rounds to 30, which the
                        // first four rows, rounding to one decimal, would have rejected.
                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 30 x 30 with a gap that rounds to 2.6; 2.62 qualifies, 2.66 rounds to
                        // 2.7 and does not.
                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 2.6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 30 x 30 with a 3.2 gap. The nearest parallel faces are the outer wall
                        // and its inner face; the opposite walls at 26.8 and 30 are larger and are
                        // not recorded.
                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 35 x 35 with a 2.5 gap; this is the only gap listed for 35.
                        if (Math.Round(double.Parse(plan1)) == 35 && Math.Round(double.Parse(plan2)) == 35 && Math.Round(double.Parse(planRE), 1) == 2.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 40 x 40 rows list the gaps 2, 2.5, 2.6, 3 and 4, and each still
                        // requires both chains to be 8.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 40 with a 2.5 gap. 2.5 and 2.6 are separate rows, so a gap of 2.54
                        // goes here and 2.56 goes to the next row.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 2.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 40 with a 2.6 gap.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 2.6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 40 with a 3.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 40 with a 4.0 gap. With a 4 mm wall the parallel candidates lie at
                        // 4, 36 and 40, and 4 is kept.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 45 x 45 rows: gaps 2.5 and 4.
                        if (Math.Round(double.Parse(plan1)) == 45 && Math.Round(double.Parse(plan2)) == 45 && Math.Round(double.Parse(planRE), 1) == 2.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 45 x 45 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 45 && Math.Round(double.Parse(plan2)) == 45 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 50 x 50 rows cover the gaps 2, 3, 3.2, 4 and 5.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 3.0 gap; a 3.2 wall has its own row just below.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 60 x 60 rows cover the gaps 3, 3.2, 4, 5 and 6.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 6.0 gap. A 60 x 60 body whose chains are 1 and at least 7
                        // fails here and can reach the cornière carré 60 x 60 x 6 row further
                        // down.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 70 x 70 rows cover the gaps 2, 3, 3.2, 4, 5 and 6.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 70 with a 3.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 70 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 70 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 70 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 70 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 80 x 80 rows cover the gaps 2, 3, 3.2, 3.6, 4, 5, 6 and 8.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 3.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 3.6 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 3.6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 6.0 gap; the cornière carré 80 x 80 x 6 row asks for
                        // chains 1 and at least 7, so the two cannot both match.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 90 x 90 rows cover the gaps 3, 3.2, 4, 5, 6, 6.3 and 8.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 6.3 gap. 6 and 6.3 are separate rows, so a gap of 6.27
                        // rounds to 6.3 and matches here rather than above.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 100 x 100 rows run from a 3 to a 10 gap. A 100 x 100 body with a 10
                        // gap and both chains 8 matches the last of them, while one with chains 1
                        // and 5 is left for the HEB row.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with a 10.0 gap and both chains 8.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 110 x 110 rows cover the gaps 4 and 5.
                        if (Math.Round(double.Parse(plan1)) == 110 && Math.Round(double.Parse(plan2)) == 110 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 110 x 110 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 110 && Math.Round(double.Parse(plan2)) == 110 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 120 x 120 rows cover the gaps 3, 3.2, 4, 5, 6, 6.3, 8 and 10. An
                        // HEB-like 120 x 120 body with an 11 gap matches none of them.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 125 x 125 rows cover the gaps 4, 5 and 6.
                        if (Math.Round(double.Parse(plan1)) == 125 && Math.Round(double.Parse(plan2)) == 125 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 125 x 125 with a 5.0 gap. A side of 124.6 rounds to 125 under
                        // whole-millimetre rounding and passes.
                        if (Math.Round(double.Parse(plan1)) == 125 && Math.Round(double.Parse(plan2)) == 125 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 125 x 125 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 125 && Math.Round(double.Parse(plan2)) == 125 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 140 x 140 rows cover the gaps 3.6, 4, 5, 6, 6.3, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 3.6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 140 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 140 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 140 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 140 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 140 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 140 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 150 x 150 rows cover the gaps 4, 5, 6, 6.3, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 150 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 150 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 150 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 150 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 150 x 150 with a 10.0 gap and both chains 8.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 160 x 160 rows cover the gaps 4, 5, 6, 6.3, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 160 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 160 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 160 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 160 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 160 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 160 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 160 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 160 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 160 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 160 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 160 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 180 x 180 rows cover the gaps 4, 5, 6, 6.3, 8, 10 and 12.5.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 180 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 180 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 180 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 180 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 180 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 180 with a 12.5 gap, the thickest wall listed for this size.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 12.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 200 x 200 rows cover the gaps 5, 6, 6.3, 8, 10 and 12.5.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 200 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 200 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 200 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 200 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 200 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 200 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 200 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 200 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 200 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 200 with a 12.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 200 && Math.Round(double.Parse(planRE), 1) == 12.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 220 x 220 rows cover the gaps 5, 6, 6.3, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 220 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 220 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 220 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 220 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 220 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 220 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 220 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 220 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 220 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 250 x 250 rows list both 5.9 and 6, so a gap of 5.94 matches here
                        // and 5.96 matches the next row.
                        if (Math.Round(double.Parse(plan1)) == 250 && Math.Round(double.Parse(plan2)) == 250 && Math.Round(double.Parse(planRE), 1) == 5.9 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 250 x 250 with a 6.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 250 && Math.Round(double.Parse(plan2)) == 250 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 250 x 250 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 250 && Math.Round(double.Parse(plan2)) == 250 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 250 x 250 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 250 && Math.Round(double.Parse(plan2)) == 250 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 250 x 250 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 250 && Math.Round(double.Parse(plan2)) == 250 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 250 x 250 with a 12.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 250 && Math.Round(double.Parse(plan2)) == 250 && Math.Round(double.Parse(planRE), 1) == 12 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 260 x 260 rows cover the gaps 5.9, 6.3, 8 and 10; a 6.0 gap is not
                        // listed for 260.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 260 && Math.Round(double.Parse(planRE), 1) == 5.9 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 260 x 260 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 260 && Math.Round(double.Parse(planRE), 1) == 6.3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 260 x 260 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 260 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 260 x 260 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 260 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 300 x 300 rows cover the gaps 7.1, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 300 && Math.Round(double.Parse(planRE), 1) == 7.1 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 300 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 300 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 300 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 300 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 350 x 350 rows cover the gaps 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 350 && Math.Round(double.Parse(plan2)) == 350 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 350 x 350 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 350 && Math.Round(double.Parse(plan2)) == 350 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 400 x 400 with a 10.0 gap, the last square row. Unmatched bodies carry
                        // on into the rectangular rows, which also apply to square sizes if their
                        // numbers happen to fit.
                        if (Math.Round(double.Parse(plan1)) == 400 && Math.Round(double.Parse(plan2)) == 400 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        //-------- rectangle
                        if (Math.Round(double.Parse(plan1)) == 35 && Math.Round(double.Parse(plan2)) == 20 && Math.Round(double.Parse(planRE), 1) == 2.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            // For the rectangular rows plan1 is the larger side and plan2 the
                            // smaller. Most of them test no face count, so any body with a
                            // matching box and gap is tagged: a 35 x 20 body with a 2.5 gap gets
                            // ProfilName "Tube rectangle" whatever its chains are.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 25 with a 2.5 gap and no chain test.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 25 && Math.Round(double.Parse(planRE), 1) == 2.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 50 x 30 rows cover the gaps 2.6, 3, 3.2 and 4. Only the 4 row also
                        // requires both chains to be 8.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 2.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 30 with a 3.0 gap; the later cornière rectangle 50 x 30 rows use
                        // the gaps 4 and 5, so these two sets cannot overlap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 30 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // Unlike its neighbours, this row also needs both chains to be 8, so a 50
                        // x 30 body with a 4 gap and sharp-edged faces fails here and can still
                        // reach the cornière rectangle 50 x 30 x 4 row.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The ALU rows differ only in the ProfilName they write, "Tube rectangle
                        // ALU". The 1.2 gap sets them apart: a 60 x 20 body with a 1.2 gap matches
                        // here.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 20 && Math.Round(double.Parse(planRE), 1) == 1.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle ALU";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 30 with a 2.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 30 with a 3.0 gap. A UPN 60 x 30 row further down uses a 6 gap, so
                        // the two do not collide.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 40 with a 1.2 gap, also tagged "Tube rectangle ALU".
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 1.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle ALU";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 40 with a 3.2 gap and no chain test.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 40 with a 5.0 gap, one of the few rectangular rows that also
                        // require both chains to be 8.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 35 with a 3.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 35 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 70 x 40 rows cover the gaps 3.2, 4 and 5, none with a chain test.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 40 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 40 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 80 x 40 rows all require both chains to be 8, which keeps them apart
                        // from the cornière rectangle 80 x 40 rows with the gaps 6 and 8, which
                        // require chains 1 and at least 7.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 40 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3.2 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 40 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 40 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 40 with a 6.0 gap; the same box and gap with chains 1 and 9 would
                        // match neither this row nor the cornière row's equality test on the first
                        // chain, and only the chains decide between them.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 40 with a 6.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 6.5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 50 with a 3.0 gap and both chains 8.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 50 with a 4.0 gap and both chains 8. A UPE 80 x 50 x 4 body, with
                        // chains 1 and 5, fails here and reaches its own row.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 60 with a 5.0 gap and both chains 8.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 90 x 50 rows cover the gaps 3, 3.2, 3.6, 4 and 5, with no chain
                        // test.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 50 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 50 with a 3.6 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 50 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 50 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 40 with a 3.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 100 x 50 rows cover the gaps 3, 3.2, 3.6, 4 and 5, with no chain
                        // test. A 100 x 50 body with a 4.5 gap misses all of them and reaches the
                        // IPN row, and one with a 6 gap reaches UPN.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 50 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 50 with a 3.6 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 50 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 50 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 100 x 60 rows cover the gaps 3, 3.2, 3.6, 4, 5 and 6.3.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 60 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 60 with a 3.6 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 60 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 60 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 60 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 120 x 60 rows cover the gaps 3 to 8.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 60 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 60 with a 3.6 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 60 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 60 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 8 && int.Parse(anglTot2) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 60 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 60 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 120 x 80 rows cover the gaps 3.2, 4, 5, 6.3, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 80 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 80 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 80 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 80 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 80 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 140 x 40 rows cover the gaps 3 and 3.2.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 40 with a 3.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 60 with a 3.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 140 x 80 rows cover the gaps 4, 5, 6.3, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 80 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 80 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 80 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 80 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 150 x 50 rows cover the gaps 3 and 4.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 50 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 80 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 150 x 100 rows cover the gaps 3, 4, 5, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 100 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 100 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 100 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 150 x 100 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 150 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 160 x 80 rows cover the gaps 3.2, 4, 5, 6.3, 8 and 10. A 160 x 82
                        // body is left for the IPE row, because its plan2 of 82 fails here.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 3.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 80 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 80 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 80 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 80 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 80 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 180 x 80 with a 4.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 180 x 100 rows cover the gaps 3.6, 5, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 3.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 100 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 100 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 100 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // The 200 x 100 rows cover the gaps 3, 5, 6.3, 8, 10 and 4, with the 4 row
                        // last. None of them has 5.6, so a 200 x 100 body with a 5.6 gap is left
                        // for the IPE row.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 100 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 100 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 100 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 100 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 100 with a 4.0 gap. Its place after the 10 row makes no
                        // difference, because no earlier row accepts a 4 gap for this box.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 200 x 120 rows cover the gaps 4, 5, 6.3, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 120 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 120 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 120 with an 8.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 120 with a 10.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 250 x 100 with a 5.0 gap.
                        if (Math.Round(double.Parse(plan1)) == 250 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 100 with a 4.0 gap, the last rectangular row; 300 x 100 bodies
                        // with a 10 or 9.5 gap go on to the UPN and UPE rows.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Tube rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        //-------------------------HEA

                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            // The HEA rows test only the box and the gap, not the chains. A body
                            // 100 by 90 with an 8 gap is tagged HEA here, and so is any other
                            // shape with the same three values.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 96 with an 8 gap, a second plan2 value for the same plan1 and gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 96 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 110 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 110 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 114 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 114 && Math.Round(double.Parse(planRE), 1) == 8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 130 with an 8.5 gap; rounding to one decimal turns 8.46 into 8.5,
                        // and it matches.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 130 && Math.Round(double.Parse(planRE), 1) == 8.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 133 with an 8.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 133 && Math.Round(double.Parse(planRE), 1) == 8.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 150 with a 9 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 152 with a 9 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 152 && Math.Round(double.Parse(planRE), 1) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 180 rows accept plan2 values of 170, 171 and 174, all with a 9.5
                        // gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 170 && Math.Round(double.Parse(planRE), 1) == 9.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 171 with a 9.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 171 && Math.Round(double.Parse(planRE), 1) == 9.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 174 with a 9.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 174 && Math.Round(double.Parse(planRE), 1) == 9.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 190 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 190 && Math.Round(double.Parse(planRE), 1) == 10)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 210 with an 11 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 210 && Math.Round(double.Parse(planRE), 1) == 11)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 240 x 230 with a 12 gap.
                        if (Math.Round(double.Parse(plan1)) == 240 && Math.Round(double.Parse(plan2)) == 230 && Math.Round(double.Parse(planRE), 1) == 12)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 260 x 250 with a 12.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 250 && Math.Round(double.Parse(planRE), 1) == 12.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 280 x 270 with a 13 gap.
                        if (Math.Round(double.Parse(plan1)) == 280 && Math.Round(double.Parse(plan2)) == 270 && Math.Round(double.Parse(planRE), 1) == 13)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 290 with a 14 gap, the last HEA row.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 290 && Math.Round(double.Parse(planRE), 1) == 14)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEA";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        //----------------------HEB

                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            // The HEB rows need equal plan1 and plan2, a largest-face chain of
                            // exactly 1 and a second chain of exactly 5. A 100 x 100 body with a
                            // 10 gap and those counts is tagged HEB, while the same box with both
                            // chains 8 was already taken by the square tube row.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 120 with an 11 gap and chains 1 and 5.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 11 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 140 with a 12 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 140 && Math.Round(double.Parse(planRE), 1) == 12 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 160 x 160 with a 13 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 160 && Math.Round(double.Parse(planRE), 1) == 13 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 180 with a 14 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 180 && Math.Round(double.Parse(planRE), 1) == 14 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 200 with a 15 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 200 && Math.Round(double.Parse(planRE), 1) == 15 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 220 with a 16 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 220 && Math.Round(double.Parse(planRE), 1) == 16 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 240 x 240 with a 17 gap.
                        if (Math.Round(double.Parse(plan1)) == 240 && Math.Round(double.Parse(plan2)) == 240 && Math.Round(double.Parse(planRE), 1) == 17 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 260 x 260 with a 17.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 260 && Math.Round(double.Parse(planRE), 1) == 17.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 280 x 280 with an 18 gap.
                        if (Math.Round(double.Parse(plan1)) == 280 && Math.Round(double.Parse(plan2)) == 280 && Math.Round(double.Parse(planRE), 1) == 18 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 300 x 300 with a 19 gap, the last HEB row.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 300 && Math.Round(double.Parse(planRE), 1) == 19 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HEB";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        //----------------------UPN
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            // The UPN rows need a first chain of 1 and a second chain of exactly
                            // 9. Because they come before the cornière rows, a 60 x 30 body with a
                            // 6 gap and chains 1 and 9 is tagged UPN, even though the later
                            // cornière rectangle 60 x 30 x 6 row, which asks for at least 7, would
                            // also accept it.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 45 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 45 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 100 x 50 with a 6 gap and chains 1 and 9; it also wins over the cornière
                        // rectangle 100 x 50 x 6 row further down, through order alone.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 55 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 55 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // For 140 x 60 both 6.7 and 7 are listed, so a gap of 6.74 matches here
                        // and 6.76 matches the next row.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 6.7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 60 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 65 with a 7.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 7.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 65 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // For 200 x 75 the gaps 8.2 and 8.5 are listed; 8.3 matches neither.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 8.2 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 75 with an 8.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 8.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // For 220 x 80 the gaps 8.7 and 9 are listed.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 8.7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 80 with a 9 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 9 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 240 x 85 with a 9.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 240 && Math.Round(double.Parse(plan2)) == 85 && Math.Round(double.Parse(planRE), 1) == 9.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 260 x 90 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 280 x 95 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 280 && Math.Round(double.Parse(plan2)) == 95 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 100 with a 10 gap and chains 1 and 9. The UPE 300 x 100 row uses a
                        // 9.5 gap and chains 1 and 5, so the two cannot both match.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 320 x 100 with a 14 gap.
                        if (Math.Round(double.Parse(plan1)) == 320 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 14 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 350 x 100 with a 14 gap.
                        if (Math.Round(double.Parse(plan1)) == 350 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 14 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 400 x 110 with a 14 gap, the last UPN row.
                        if (Math.Round(double.Parse(plan1)) == 400 && Math.Round(double.Parse(plan2)) == 110 && Math.Round(double.Parse(planRE), 1) == 14 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        //----------------------UPE
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            // The UPE rows need chains of exactly 1 and 5, the same counts as HEB,
                            // but with unequal sides. An 80 x 50 body with a 4 gap and those
                            // counts matches here after failing the rectangular tube row, which
                            // needs 8 and 8.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 55 with a 4.5 gap; the IPE 100 x 55 row uses 4.1 and no chain
                        // test.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 55 && Math.Round(double.Parse(planRE), 1) == 4.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 120 x 60 with a 5 gap and chains 1 and 5. The rectangular tube 120 x 60
                        // x 5 row requires both chains to be 8, so such a body reaches this
                        // row.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 65 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 160 x 70 with a 5.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 5.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 75 with a 5.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 5.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 80 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 85 with a 6.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 85 && Math.Round(double.Parse(planRE), 1) == 6.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 240 x 90 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 240 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 270 x 95 with a 7.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 270 && Math.Round(double.Parse(plan2)) == 95 && Math.Round(double.Parse(planRE), 1) == 7.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 100 with a 9.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 9.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 330 x 105 with an 11 gap.
                        if (Math.Round(double.Parse(plan1)) == 330 && Math.Round(double.Parse(plan2)) == 105 && Math.Round(double.Parse(planRE), 1) == 11 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 360 x 110 with a 12 gap.
                        if (Math.Round(double.Parse(plan1)) == 360 && Math.Round(double.Parse(plan2)) == 110 && Math.Round(double.Parse(planRE), 1) == 12 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 400 x 115 with a 13.5 gap, the last UPE row.
                        if (Math.Round(double.Parse(plan1)) == 400 && Math.Round(double.Parse(plan2)) == 115 && Math.Round(double.Parse(planRE), 1) == 13.5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "UPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        //-------IPE

                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 46 && Math.Round(double.Parse(planRE), 1) == 3.8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            // The IPE rows test only the box and the gap. An 80 x 46 body with a
                            // 3.8 gap is tagged IPE whatever its chains are.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 55 with a 4.1 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 55 && Math.Round(double.Parse(planRE), 1) == 4.1)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 64 with a 4.4 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 64 && Math.Round(double.Parse(planRE), 1) == 4.4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 73 with a 4.7 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 73 && Math.Round(double.Parse(planRE), 1) == 4.7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 82 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 82 && Math.Round(double.Parse(planRE), 1) == 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 91 with a 5.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 91 && Math.Round(double.Parse(planRE), 1) == 5.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 100 with a 5.6 gap, which none of the earlier 200 x 100
                        // rectangular rows accepts.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 5.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 110 with a 5.9 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 110 && Math.Round(double.Parse(planRE), 1) == 5.9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 240 x 120 with a 6.2 gap.
                        if (Math.Round(double.Parse(plan1)) == 240 && Math.Round(double.Parse(plan2)) == 120 && Math.Round(double.Parse(planRE), 1) == 6.2)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 270 x 135 with a 6.6 gap.
                        if (Math.Round(double.Parse(plan1)) == 270 && Math.Round(double.Parse(plan2)) == 135 && Math.Round(double.Parse(planRE), 1) == 6.6)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 150 with a 7.1 gap, the last IPE row.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 150 && Math.Round(double.Parse(planRE), 1) == 7.1)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPE";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        //-------IPN
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            // The IPN rows also test only the box and the gap. A 100 x 50 body
                            // with a 4.5 gap matches here after passing all the rectangular 100 x
                            // 50 rows, whose gaps are 3 to 5 but not 4.5.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 120 x 58 with a 5.1 gap.
                        if (Math.Round(double.Parse(plan1)) == 120 && Math.Round(double.Parse(plan2)) == 58 && Math.Round(double.Parse(planRE), 1) == 5.1)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 140 x 66 with a 5.7 gap.
                        if (Math.Round(double.Parse(plan1)) == 140 && Math.Round(double.Parse(plan2)) == 66 && Math.Round(double.Parse(planRE), 1) == 5.7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 160 x 74 with a 6.3 gap.
                        if (Math.Round(double.Parse(plan1)) == 160 && Math.Round(double.Parse(plan2)) == 74 && Math.Round(double.Parse(planRE), 1) == 6.3)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 180 x 82 with a 6.9 gap.
                        if (Math.Round(double.Parse(plan1)) == 180 && Math.Round(double.Parse(plan2)) == 82 && Math.Round(double.Parse(planRE), 1) == 6.9)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 200 x 90 with a 7.5 gap.
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 7.5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 220 x 98 with an 8.1 gap.
                        if (Math.Round(double.Parse(plan1)) == 220 && Math.Round(double.Parse(plan2)) == 98 && Math.Round(double.Parse(planRE), 1) == 8.1)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 240 x 106 with an 8.7 gap.
                        if (Math.Round(double.Parse(plan1)) == 240 && Math.Round(double.Parse(plan2)) == 106 && Math.Round(double.Parse(planRE), 1) == 8.7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 260 wide with a 9.4 gap, listed with two plan2 values, 113 here and 119
                        // in the next row.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 113 && Math.Round(double.Parse(planRE), 1) == 9.4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 260 x 119 with a 9.4 gap.
                        if (Math.Round(double.Parse(plan1)) == 260 && Math.Round(double.Parse(plan2)) == 119 && Math.Round(double.Parse(planRE), 1) == 9.4)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 280 x 119 with a 10.1 gap.
                        if (Math.Round(double.Parse(plan1)) == 280 && Math.Round(double.Parse(plan2)) == 119 && Math.Round(double.Parse(planRE), 1) == 10.1)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 300 x 125 with a 10.8 gap, the last IPN row.
                        if (Math.Round(double.Parse(plan1)) == 300 && Math.Round(double.Parse(plan2)) == 125 && Math.Round(double.Parse(planRE), 1) == 10.8)
                        {
                            NomProfil = "profil";
                            string PROFIL = "IPN";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        //HE180M
                        if (Math.Round(double.Parse(plan1)) == 200 && Math.Round(double.Parse(plan2)) == 186 && Math.Round(double.Parse(planRE), 1) == 24)
                        {
                            NomProfil = "profil";
                            string PROFIL = "HE180M";
                            // A single row: a 200 x 186 body with a 24 gap gets ProfilName
                            // "HE180M", with no chain test.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        //----####----

                        //------cornière rectangle

                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 20 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            // The cornière rectangle rows need a first chain of exactly 1 and a
                            // second chain of at least a threshold, usually 7 and sometimes 5. A
                            // 30 x 20 body with a 3 gap passes with a second chain of 5 or more.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 30 x 20 with a 4 gap; here the second chain must be at least 7, so a
                        // count of 6 fails.
                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 20 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 20 with a 4 gap.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 20 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 25 with a 4 gap.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 25 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 45 x 30 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 45 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 30 with a 4 gap. The rectangular tube 50 x 30 x 4 row required both
                        // chains to be 8, so a body with chains 1 and 7 reaches this row.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 30 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 40 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 30 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 30 with a 6 gap; a body with chains 1 and 9 never gets here,
                        // because the UPN row took it earlier.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 40 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 40 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 50 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 50 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 65 x 50 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 65 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                            {
                                NomProfil = "profil";
                                string PROFIL = "Cornière rectangle";
                                AddPropertyTube(b, PROFIL, layerTube);
                                continue;
                            }
                        // 65 x 50 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 65 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 65 x 50 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 65 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 50 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 50 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 75 x 50 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 75 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 75 x 50 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 75 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 40 with a 6 gap and chains 1 and at least 7; the rectangular 80 x
                        // 40 x 6 row required 8 and 8.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 40 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 60 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 60 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 60 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 60 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 65 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 65 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 75 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 75 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 75 with a 13 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 13 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 50 with a 6 gap. It is reachable only with a second chain of 7, 8,
                        // or 10 or more, because a count of 9 was already taken by the UPN row.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 50 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 50 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 65 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 65 with an 8 gap. This row accepts a second chain of 5 or more,
                        // where its neighbours demand at least 7.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 65 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 75 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 75 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 75 with a 12 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 75 && Math.Round(double.Parse(planRE), 1) == 12 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 90 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 90 with a 13 gap, the last cornière rectangle row.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 13 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière rectangle";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        //----cornière
                        //----carré

                        if (Math.Round(double.Parse(plan1)) == 20 && Math.Round(double.Parse(plan2)) == 20 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            // The cornière carré rows need equal sides, a first chain of exactly 1
                            // and a second chain of at least 7, or at least 5 on a few rows. A 20
                            // x 20 body with a 3 gap and chains 1 and 7 is tagged here.
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 25 x 25 with a 3 gap.
                        if (Math.Round(double.Parse(plan1)) == 25 && Math.Round(double.Parse(plan2)) == 25 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 25 x 25 with a 4 gap.
                        if (Math.Round(double.Parse(plan1)) == 25 && Math.Round(double.Parse(plan2)) == 25 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 30 x 30 with a 3 gap; this row accepts a second chain of 5 or more.
                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 30 x 30 with a 4 gap.
                        if (Math.Round(double.Parse(plan1)) == 30 && Math.Round(double.Parse(plan2)) == 30 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 35 x 35 with a 4 gap.
                        if (Math.Round(double.Parse(plan1)) == 35 && Math.Round(double.Parse(plan2)) == 35 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 35 x 35 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 35 && Math.Round(double.Parse(plan2)) == 35 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 40 with a 3 gap, also accepting a second chain of 5 or more.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 3 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 40 with a 4 gap; the square tube 40 x 40 x 4 row needed chains of 8
                        // and 8, so a body with chains 1 and 7 reaches this row.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 40 x 40 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 40 && Math.Round(double.Parse(plan2)) == 40 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 45 x 45 with a 4 gap and a second chain of at least 5.
                        if (Math.Round(double.Parse(plan1)) == 45 && Math.Round(double.Parse(plan2)) == 45 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 45 x 45 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 45 && Math.Round(double.Parse(plan2)) == 45 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 4 gap; both 50 x 50 rows with the gaps 4 and 5 accept a
                        // second chain of 5 or more.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 5)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 6 gap, back to needing at least 7.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 50 x 50 with a 9 gap.
                        if (Math.Round(double.Parse(plan1)) == 50 && Math.Round(double.Parse(plan2)) == 50 && Math.Round(double.Parse(planRE), 1) == 9 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 55 x 55 with a 4 gap.
                        if (Math.Round(double.Parse(plan1)) == 55 && Math.Round(double.Parse(plan2)) == 55 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 55 x 55 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 55 && Math.Round(double.Parse(plan2)) == 55 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 55 x 55 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 55 && Math.Round(double.Parse(plan2)) == 55 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 55 x 55 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 55 && Math.Round(double.Parse(plan2)) == 55 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // The 60 x 60 rows cover the gaps 4, 5, 6, 7, 8 and 10.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 4 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 5 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 5 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 60 x 60 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 60 && Math.Round(double.Parse(plan2)) == 60 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 65 x 65 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 65 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 65 x 65 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 65 && Math.Round(double.Parse(plan2)) == 65 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 70 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 70 x 70 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 70 && Math.Round(double.Parse(plan2)) == 70 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 6 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 6 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 80 x 80 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 80 && Math.Round(double.Parse(plan2)) == 80 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 7 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 7 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 9 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 9 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 90 x 90 with a 10 gap.
                        if (Math.Round(double.Parse(plan1)) == 90 && Math.Round(double.Parse(plan2)) == 90 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                        // 100 x 100 with an 8 gap.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 8 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 100 x 100 with a 10 gap. The second chain must be 7 or more here, so an
                        // HEB-like body with a second chain of 5 is not taken by this row.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 10 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }

                        // 100 x 100 with a 12 gap, the last table row. A planar body that matched
                        // no row carries on into the sheet tests below.
                        if (Math.Round(double.Parse(plan1)) == 100 && Math.Round(double.Parse(plan2)) == 100 && Math.Round(double.Parse(planRE), 1) == 12 && int.Parse(anglTot) == 1 && int.Parse(anglTot2) >= 7)
                        {
                            NomProfil = "profil";
                            string PROFIL = "Cornière carré";
                            AddPropertyTube(b, PROFIL, layerTube);
                            continue;
                        }
                    }
                    if (plan2 == "")
                    {
                        b.Master.Layer = layerDivers;
                        continue;
                    }
                    // Platine test: the smallest box size must equal the gap at one decimal,
                    // exactly two faces must share the maximum area, and the gap must be at most
                    // 20. A 300 x 200 x 10 plate gives [10, 200, 300], plan2 10, gap 10 and two
                    // equal largest faces, so it passes.
                    if (Math.Round(double.Parse(plan2), 1) == Math.Round(double.Parse(planRE), 1) && int.Parse(anglTot3) == 2 && Math.Round(double.Parse(planRE), 1) <= 20)
                    {
                        NomProfil = "sheet";
                        string PROFIL = "platine";

                        // RenameSheet puts the body on the sheet layer and writes classification
                        // "sheet". On the next run the body is skipped by the property check at
                        // the top.
                        RenameSheet(b, PROFIL, layerSheet);
                    }
                    else if (anglTot == anglTot2 && int.Parse(anglTot2) >= 2 && Math.Round(double.Parse(planRE), 1) <= 10 && int.Parse(anglTot3) >= 2)
                    {
                        NomProfil = "sheet";
                        string PROFIL = "bend";

                        // Bend test: the two chain strings must be equal, at least 2, with a gap
                        // of 10 or less and at least two largest faces. A 2 mm sheet folded once,
                        // with chains of 3 and 3, passes; a flat 25 mm block fails both tests and
                        // falls to the else that follows, which puts it on divers.
                        RenameSheet(b, PROFIL, layerSheet);
                    }
                    else b.Master.Layer = layerDivers;
                }
            }
            //---------------------------

            //clear feature supprimer layers

            ScriptEnvironment environment2 = ScriptEnvironment.GetOrCreate(false);
            // After every body has been handled, the script deletes all layers that hold nothing,
            // so a tube, sheet or divers layer created at the start that received no body is
            // removed again. The selection, which the measuring steps left holding faces, is then
            // cleared.
            var success = environment2.RunCommand("result = Layers.DeleteEmpties()");
            //-----------------------------
            Window.ActiveWindow.ActiveContext.Selection = null;
        }
        /// <summary>
        /// Tags a recognised profile. It sets the layer and then writes two properties on the
        /// master part of the body's nearest component, updating a property that already exists and
        /// creating it otherwise. It relies on the body having a component ancestor, which the move
        /// step at the start ensures for bodies that were loose in the main part.
        /// </summary>
        static void AddPropertyTube(IDesignBody mybody, string profilName, Layer layerTube)
        {
            // The layer is set first, so the body is on the tube layer even before the properties
            // are written.
            mybody.Master.Layer = layerTube;
            // The master part is shared by every instance of the component, so the tag applies to
            // all its occurrences, and the next run skips them through the property check.
            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("classification"))
            {
                // An existing classification, for example "sheet" from an earlier run, is
                // overwritten with "tube".
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["classification"].Value = "tube";
            }
            else CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "classification", "tube");

            // ProfilName carries the family string chosen by the matching row, such as "Tube
            // carré" or "UPN".
            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("ProfilName"))
            {
                // An existing ProfilName is replaced, so a part that is reclassified shows the
                // latest family.
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["ProfilName"].Value = profilName;
            }
            else CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "ProfilName", profilName);
        }
        /// <summary>
        /// Tags a body as sheet. Unlike AddPropertyTube, it writes only the classification
        /// property, so ProfilName is neither created nor changed.
        /// </summary>
        static void RenameSheet(IDesignBody mybody, string profilName, Layer layerSheet)
        {
            // Sheet layer first, then the property on the master part of the nearest component.
            mybody.Master.Layer = layerSheet;
            // Updates an existing classification, otherwise creates it. Either way the value
            // becomes "sheet", which makes the next run skip the whole part.
            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("classification"))
            {
                // Overwrites any previous value, including "tube", so a part can move from the
                // tube classification to sheet.
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["classification"].Value = "sheet";
            }
            else CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "classification", "sheet");
        }
    }
}
