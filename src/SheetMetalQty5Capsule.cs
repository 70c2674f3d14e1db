/*
 * Adds a command that counts identical tube bodies across the main part's components and writes
 * that count to each component, but only when a Cryptlex license or trial checks out. OnUpdate
 * enables the button from the license state, and OnExecute hands off to SheetMetalQty5.
 * SheetMetalQty5 clears earlier "done" marks and runs a script when the part has only loose
 * bodies. It then compares each tube-layer body inside a component with the remaining ones. Two
 * bodies count as copies when their rounded volumes match, their face-to-centre distance sets
 * match, and their copies line up after being mapped into frames built from the largest face's
 * normal and its longest edge, with up to four sign flips of the candidate frame. The "done"
 * custom property is the state shared across the loops that stops a matched component from being
 * counted again, and "Qty", "Occ" and optional "qty" names are the results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;

using Cryptlex;


using System.IO;

using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Modeler;

using System.Linq;

using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose enabled state comes from the license check in OnUpdate and whose
    /// execution runs the quantity pass in SheetMetalQty5.
    /// </summary>
    class SheetMetalQty5Capsule : CommandCapsule
    {
        /// <summary>
        /// Command identifier. Its text before the first dot, Weldments_v25r1, also names the
        /// add-in folder that SheetMetalQty5 reads its script from, so changing that prefix changes
        /// where the script is looked for.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.SheetMetalQty5";

        /// <summary>
        /// Registers the command under CommandName with the quantity label, the Identify image and
        /// the hint text taken from Resources.
        /// </summary>
        public SheetMetalQty5Capsule()
            : base(CommandName, Resources.Qty5Text, Resources.Identify,
                   Resources.Qty5Hint)
        {
        }

        /// <summary>
        /// Called to refresh the command's state. The command ends up enabled only when
        /// LexActivator reports a genuine license or a genuine trial.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Starts disabled, so any path that misses the success branch leaves the command off,
            // including a LexActivatorException caught below.
            command.IsEnabled = false;
            try
            {
            // Product data and product id are set on each refresh, before the two genuineness
            // checks are made.
            Cryptlex.LexActivator.SetProductData(@"YOUR_PRODUCT_DATA");

                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Both checks return status codes. LA_OK from either one is enough, so a valid
                // trial enables the command just as a full license does.
                int is_licensed = LexActivator.IsLicenseGenuine();
                int is_trial = LexActivator.IsTrialGenuine();
                if (is_licensed==LexActivator.LA_OK || is_trial==LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException ex)
            {
            }
        }

        /// <summary>
        /// Runs the quantity pass. The command, context and button rectangle are not passed on to
        /// it.
        /// </summary>
        protected override void OnExecute(
            Command command, ExecutionContext context, Rectangle buttonRect)
        {
           SheetMetalQty5();
        }

        /// <summary>
        /// Works on the active window's document: it resets marks, builds components if needed,
        /// then finds matching copies of each tube body in other components and records how many
        /// there are. Results are kept only as custom properties and optional names on component
        /// masters; nothing is returned.
        /// </summary>
        static void SheetMetalQty5()
        {
             Window window = Window.ActiveWindow;



            string x = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
            // Splits on '.' and keeps the first piece, so "Weldments_v25r1.SheetMetalQty5" gives
            // "Weldments_v25r1".
            string programName = CommandName.Split('.')[0];
            // n is the zh-Hans folder of that add-in directory, which is where
            // CreateStructure.scscript is looked up later.
            string n = x + programName + @"\zh-Hans\";


            Document doc = Window.ActiveWindow.Document;
            
            Part part = doc.MainPart;
            
            // Only the main part's own components and top-level bodies are read here; the
            // comparison further down works on all descendant bodies instead.
            ICollection<Component> comps = part.Components;
           
            ICollection<DesignBody> bodies = part.Bodies;

            // Removes the "done" mark from each component's content master, so a second run counts
            // everything again instead of skipping components marked by an earlier run.
            if (comps.Count!=0)
            {
                foreach (IComponent component in comps)
		    	{
		    		string n1 = component.Content.Master.Name;


                   if (component.Content.Master.CustomProperties.ContainsKey("done"))
                   {
                       component.Content.Master.CustomProperties["done"].Delete();
                   }


		    	}
            }
            
           



            //如果存在顶级body
            if (bodies.Count!=0)
            {
                
                // The script runs only when the part has top-level bodies and no components at
                // all. The loop below skips bodies with no component ancestor, so in that case
                // nothing would be counted.
                if (comps.Count==0)
                {
                 // Path.Combine joins the script name onto the zh-Hans folder, and the component
                 // list is read again after the script has run.
                 PythonRunner.RunPythonFile(Path.Combine(n, @"CreateStructure.scscript"));
                 comps = part.Components;
                }

            }


            // Collected after the optional script, so any components it adds are included.
            // allbodies11 is a list copy that serves as the source for Except.
            ICollection<IDesignBody> allbodies = part.GetDescendants<IDesignBody>();
             List<IDesignBody> allbodies11 = allbodies.ToList();
            
            // donebodies holds bodies already used as a reference, tempcomps the components
            // matched to the current reference, and comX the component of the candidate being
            // compared.
            List<IDesignBody> donebodies = new List<IDesignBody>();
            donebodies.Clear();

            List<IComponent> tempcomps = new List<IComponent>();
            tempcomps.Clear();

            List<IDocObject> selectA_objs = new List<IDocObject>();
            selectA_objs.Clear();

            IComponent comX = null;


            // Each body whose component is not yet marked becomes a reference. qty starts at 1 for
            // the reference itself, and F3Draft records whether any candidate had the same rounded
            // volume.
            foreach (IDesignBody body in allbodies)
            {
                 int qty = 1;
                 bool F3Draft = false;
                 
                string mystate = "";

                IComponent tempcom1111 = body.GetAncestor<IComponent>();

                // Bodies directly under the part, with no component ancestor, are skipped because
                // results are stored on component masters.
                if (tempcom1111 == null)
                {
                       continue;
                }

                // Only bodies on the layer named "tube" are counted; the layer is read from the
                // body's master.
                if(body.Master.Layer.Name.ToString()!="tube")
                {
                       continue;
                }


               // The "done" mark lives on the component's content master. Once it is set here,
               // every later body in that component, and in any component sharing that content
               // master, stops at this check. A component whose "done" holds some other value is
               // processed but not re-marked.
               if (tempcom1111.Content.Master.CustomProperties.ContainsKey("done"))
                        {
                            if (tempcom1111.Content.Master.CustomProperties["done"].Value.ToString()=="ok")
                            {
                                continue;
                            }

                        }
                        else
                        {CustomPartProperty.Create(tempcom1111.Content.Master,
                                                    "done",
                                                    "ok");
                        }




                // The reference is added before the candidate list is built, so it is never
                // compared with itself.
                donebodies.Add(body);
                List<double> faceslist = new List<double>();
                double valve1111 = 0.0;

                valve1111 = body.Shape.Volume;
                faceslist.Clear();
                // Volume rounded to 7 decimals is the first, cheap filter. For example,
                // 12.34567891 and 12.34567894 both become 12.3456789 and count as equal.
                faceslist.Add(Math.Round(valve1111,7));

                // Except is deferred, so it reads donebodies only when the inner loop starts
                // enumerating. It also drops repeated bodies, so each remaining body is offered
                // once.
                IEnumerable<IDesignBody> result = allbodies11.Except(donebodies);


                 // Cleared for each reference, so the Qty writes below touch only components
                 // matched to this body.
                 tempcomps.Clear();
                 
                foreach (IDesignBody body22 in result)
                {

                   // mystate is reset for every candidate; only a full geometric match sets it to
                   // "ok".
                   comX = body22.GetAncestor<IComponent>();
                   mystate = "";

                   if (comX == null)
                   {
                       continue;
                   }


                   // Candidates must be on the same layer as the reference, which is "tube" here.
                   if (body.Master.Layer.Name.ToString()!=body22.Master.Layer.Name.ToString())
                   {
                       continue;
                   }


                                    // Candidates whose component master already holds done=ok are
                                    // skipped. This covers the reference's own component when it
                                    // was marked above, and every component confirmed as a copy
                                    // earlier.
                                    if (comX.Content.Master.CustomProperties.ContainsKey("done"))
                                    {
                                        if (comX.Content.Master.CustomProperties["done"].Value.ToString()=="ok")
                                        {
                                            continue;
                                        }
                
                                    }
                

                    double valve2222 = 0.0;
                     
                    valve2222 = body22.Shape.Volume;
                    List<double> faceslist2 = new List<double>();
                    faceslist2.Clear();
                    faceslist2.Add(Math.Round(valve2222,7));


                    HashSet<double> set1 = new HashSet<double>(faceslist);
                    // Each list holds a single value, so SetEquals is a plain equality test of the
                    // two rounded volumes.
                    bool areEqualAreListItemsExist = set1.SetEquals(faceslist2);


                   // Default frame directions, replaced below once the face-distance test passes.
                   Direction directionu=Direction.DirX;
                    Direction directionv=Direction.DirY;

                       Direction directionu2=Direction.DirX;
                    Direction directionv2=Direction.DirY;

                     
                   // Any volume match sets F3Draft, even if the shape tests below fail. In that
                   // case the Qty write at the end of this block replaces the one in the
                   // F3Draft==false branch.
                   if (areEqualAreListItemsExist)
                        {

                             F3Draft=true;

                             //获取方向


                             List<double> faceslistt=new List<double>();
                             // Searches for the largest face of the reference body. A later face
                             // replaces the current one only if its area is strictly larger, so
                             // the first of several equal faces is kept.
                             ICollection<IDesignFace> rearfaces = body.Faces;
                           
                             double rearareador=0.0;
                            IDesignFace temprearface=null;
                            
                             // Each face's area is read by casting its shape to IHasArea.
                             foreach (IDesignFace face in rearfaces)
                             {
                                    double temprearareador=0.0;
                                     temprearareador=((IHasArea)face.Shape).Area;
                                    if (temprearareador>rearareador)
                                    {
                                        rearareador=temprearareador;
                                        temprearface=face;
                                    }


                             }


                             // The same search on the candidate body; its largest face supplies
                             // the candidate's frame.
                             ICollection<IDesignFace> rearfaces22 = body22.Faces;
                             double rearareador22=0.0;
                            IDesignFace temprearface22=null;
                             foreach (IDesignFace face in rearfaces22)
                             {

                                    double temprearareador=0.0;
                                     temprearareador=((IHasArea)face.Shape).Area;
                                    if (temprearareador>rearareador22)
                                    {
                                        rearareador22=temprearareador;
                                        temprearface22=face;
                                    }


                             }


                             //根据重心获取相对距离


                              // 设置集合

                              List<double> selectA_coll = new List<double>();
                             
                             selectA_coll.Clear();
                             // point11 is the origin of the reference body's principal axes, the
                             // centre from which its face distances are measured.
                             Point point11 = body.MassProperties.PrincipleAxes.Origin;
                              foreach (IDesignFace face in rearfaces)
                             {
                                   // Each face is represented by the surface point at the centre
                                   // of its UV box, which moves rigidly with the body.
                                   PointUV pointUV = face.Shape.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Shape.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point11[0];
                                double disZDirf = point[1] - point11[1];
                                double disXDirf = point[2] - point11[2];

                                // Each distance is rounded to 4 decimals. As a set, the values
                                // ignore face order and repeats; for example, a 2 x 4 x 6 block
                                // measured from its centre gives {1, 2, 3} for its six faces.
                                double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);


                                     selectA_coll.Add(Math.Round(dis1111,4));

                             }

                            
                             // The candidate's distances are taken from its own principal-axes
                             // origin, point22, so this test does not depend on where the
                             // candidate sits or how it is turned.
                             Point point22 = body22.MassProperties.PrincipleAxes.Origin;
                             List<double> selectB_coll = new List<double>();
                             foreach (IDesignFace face in rearfaces22)
                             {
              
                               PointUV pointUV = face.Shape.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Shape.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point22[0];
                                double disZDirf = point[1] - point22[1];
                                double disXDirf = point[2] - point22[2];

                                double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);


                                     selectB_coll.Add(Math.Round(dis1111,4));

                             }
          
                              HashSet<double> set2 = new HashSet<double>(selectA_coll);
                              // Matching distance sets are the precondition for the orientation
                              // tests that follow; without a match mystate stays empty.
                              bool areEqualAreListItemsExist2 = set2.SetEquals(selectB_coll);


                             if (areEqualAreListItemsExist2)
                             {

                                  //get frame

                                SurfaceEvaluation surfaceEvaluation3333 = temprearface.Shape.Geometry.Evaluate(PointUV.Create(0,0));
                                
                                SurfaceEvaluation surfaceEvaluation44444 = temprearface22.Shape.Geometry.Evaluate(PointUV.Create(0,0));


                                // The u direction of each frame is the normal of its largest face,
                                // evaluated at surface parameter (0,0).
                                directionu=surfaceEvaluation3333.Normal;
                               directionu2=surfaceEvaluation44444.Normal;


                              //根据边线获取v方向


                              double testval1111 = 0.0;
                             // The longest edge of the reference's largest face gives the v
                             // direction. The first of several equally long edges wins.
                             ICollection<IDesignEdge> maxedges = temprearface.Edges;
                             IDesignEdge temptswedge = null;
                             foreach (IDesignEdge edge in maxedges)
                             {
                                        double maxlen = edge.Shape.Length;
                                        if (maxlen > testval1111)
                                        {
                                            testval1111 = maxlen;
                                            temptswedge = edge;
                                        }
                             }
                             // The edge type is recognised by comparing the geometry's ToString
                             // with the full name of Line. Only a straight longest edge supplies
                             // its own direction; any other edge falls back to an arbitrary
                             // perpendicular of u.
                             if (temptswedge.Master.Shape.Geometry.ToString()== "SpaceClaim.Api.V22.Geometry.Line")
                             {

                                 
                                 directionv=temptswedge.Shape.GetGeometry<Line>().Direction;

                             }
                             if (temptswedge.Master.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                             {
                                directionv=directionu.ArbitraryPerpendicular;
                             }
                            



                             double testval2222 = 0.0;
                             ICollection<IDesignEdge> maxedges2 = temprearface22.Edges;
                             IDesignEdge temptswedge2 = null;
                             foreach (IDesignEdge edge in maxedges2)
                             {
                                        // The same choice of v for the candidate, except that
                                        // lengths are read from each edge's master shape.
                                        double maxlen = edge.Master.Shape.Length;
                                        if (maxlen > testval2222)
                                        {
                                            testval2222 = maxlen;
                                            temptswedge2 = edge;
                                        }
                             }
                             if (temptswedge2.Master.Shape.Geometry.ToString()== "SpaceClaim.Api.V22.Geometry.Line")
                             {

                                
                                 directionv2=temptswedge2.Shape.GetGeometry<Line>().Direction;

                              
                             }
                             if (temptswedge2.Master.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                             {
                                
                                directionv2=directionu2.ArbitraryPerpendicular;


                             }


                            //新的判断方式


                            List<double> platecooda=new List<double>();
                            List<double> platecoodb=new List<double>();
                            platecooda.Clear();
                            platecoodb.Clear();


                           bool boolyes1 = true;
                           bool boolyes2 =true;


                           // Both frames start as World and are rebuilt from the centre, u and v
                           // once those are known.
                           Frame sketchPlane = Frame.World;
                           Frame sketchPlane2 = Frame.World;


                            CoordinateSystem ocs = null;
                            CoordinateSystem ocs2 = null;


                            IDesignBody selectbody1 = null;



                            // Identity matrix used to test whether a component's master carries a
                            // placement.
                            Matrix matrix=Matrix.Identity;


                            // Placements of the two components' masters. They carry a master-space
                            // copy of a body into the position its component gives it.
                            Matrix placenow1=tempcom1111.Master.Placement;
                            Matrix placenow1in=tempcom1111.Master.Placement.Inverse;
                            Matrix placenow15=comX.Master.Placement;
                            Matrix placenow15in=comX.Master.Placement.Inverse;
                          


                               List<double> testval221=new List<double>();
                               List<double> testval222=new List<double>();


                            //  方法二，根据姿态数据转换成已有的

                           sketchPlane = Frame.Create(point11, directionu, directionv);


                            // The inverse of the frame mapping takes world coordinates into the
                            // frame. After this transform the reference's centre sits at the
                            // origin, with u and v along the frame's first two axes.
                            Matrix world2 = Matrix.CreateMapping(sketchPlane).Inverse;

                            // Shapes are copied from the masters, and only these copies are
                            // transformed, so the document bodies stay where they are.
                            Body plate = body.Master.Shape.Copy();


                            // The candidate frame uses the candidate's own centre point22 and its
                            // own u2 and v2.
                            sketchPlane2 = Frame.Create(point22, directionu2, directionv2);

                            Body plate2=body22.Master.Shape.Copy();

                            Matrix world3 = Matrix.CreateMapping(sketchPlane2).Inverse;



                        //组件考虑姿态转换

                        if (placenow1==matrix)
                        {
                            // When the component has a placement, it is applied first to carry the
                            // copy into its placed position, and the frame mapping follows. With
                            // no placement, only the frame mapping is applied.
                            plate.Transform(world2);
                        }
                        if (placenow1!=matrix)
                        {
                            
                            plate.Transform(placenow1);
                            plate.Transform(world2);
                          
                        }



                        // The same two-step transform for the candidate copy, using its own
                        // placement and frame.
                        if (placenow15==matrix)
                        {
                            plate2.Transform(world3);
                        }
                        if (placenow15!=matrix)
                        {
                            
                            plate2.Transform(placenow15);
                            plate2.Transform(world3);
                          
                        }


                         //先判断第一方向


                             testval221.Clear();



                             // Face centres of the transformed reference copy, measured from
                             // point22.
                             ICollection<Face> faces11111 = plate.Faces;
                             foreach (Face face in faces11111)
                             {
                                   PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;



                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                     double disXDirf = point[2] - point22[2];

                                     double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);


                                     testval221.Add(Math.Round(dis1111,4));

                             }

                   
                              testval222.Clear();
                              
                              // The candidate copy is also measured from point22, so both lists
                              // share one reference point. Both copies now have their centre at
                              // the origin, so when point22 is away from the origin the distances
                              // depend on how each copy is turned.
                              ICollection<Face> faces22222 = plate2.Faces;
                             foreach (Face face in faces22222)
                             {
              
                               PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                double disXDirf = point[2] - point22[2];

                                double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);


                                     testval222.Add(Math.Round(dis1111,4));

                             }

           
                              HashSet<double> testsetA = new HashSet<double>(testval221);
                              // Matching sets mean the two aligned copies agree, and the candidate
                              // is accepted as a copy of the reference.
                              bool x111equal = testsetA.SetEquals(testval222);


                             if (x111equal)
                             {
                                 mystate="ok";
                             }

                             // A face normal and an edge direction can each point either way, so
                             // on a mismatch the candidate frame is retried with flipped axes. The
                             // order is -v2 first, then -u2 with -v2, then -u2 with v2, which
                             // makes four sign combinations with the first try.
                             if (x111equal==false)
                             {

                                // Second try: v2 is flipped and both copies are rebuilt.
                                directionv2=-directionv2;
                              


                            testval221=new List<double>();
                               testval222=new List<double>();

                                 sketchPlane = Frame.Create(point11, directionu, directionv);

                             Matrix world233 = Matrix.CreateMapping(sketchPlane).Inverse;

                             // Fresh copies are needed because Transform changes a copy in place,
                             // and the earlier copies already carry the old mapping.
                             plate =body.Master.Shape.Copy();

                             

                             sketchPlane2 = Frame.Create(point22, directionu2, directionv2);

                          
                            plate2=body22.Master.Shape.Copy();

                             Matrix world333 = Matrix.CreateMapping(sketchPlane2).Inverse;



                        //组件考虑姿态转换

                        if (placenow1==matrix)
                        {
                            plate.Transform(world233);
                        }
                        if (placenow1!=matrix)
                        {
                            
                            plate.Transform(placenow1);
                            plate.Transform(world233);
                       
                          
                        }



                        if (placenow15==matrix)
                        {
                            plate2.Transform(world333);
                        }
                        if (placenow15!=matrix)
                        {
                            
                            plate2.Transform(placenow15);
                            plate2.Transform(world333);
                          
                        }


                             testval221.Clear();



                             // The same face-centre distances as before, again measured from
                             // point22 for both copies.
                             ICollection<Face> faces2233311 = plate.Faces;
                             foreach (Face face in faces2233311)
                             {
                                   PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;



                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                     double disXDirf = point[2] - point22[2];

                                     double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);


                                     testval221.Add(Math.Round(dis1111,4));

                             }

                   
                              testval222.Clear();
                              
                              ICollection<Face> faces2233322 = plate2.Faces;
                             foreach (Face face in faces2233322)
                             {
              
                               PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                double disXDirf = point[2] - point22[2];

                                double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);


                                     testval222.Add(Math.Round(dis1111,4));

                             }
           
                              testsetA = new HashSet<double>(testval221);
                               x111equal = testsetA.SetEquals(testval222);


                             if (x111equal)
                             {
                                 mystate="ok";
                             }

                             if (x111equal==false)
                             {

                                // Third try: u2 is flipped while v2 stays flipped from the second
                                // try.
                                directionu2=-directionu2;


                            testval221=new List<double>();
                               testval222=new List<double>();

                                 sketchPlane = Frame.Create(point11, directionu, directionv);

                             Matrix world244 = Matrix.CreateMapping(sketchPlane).Inverse;

                             plate =body.Master.Shape.Copy();

                             sketchPlane2 = Frame.Create(point22, directionu2, directionv2);

                            plate2=body22.Master.Shape.Copy();

                             Matrix world344 = Matrix.CreateMapping(sketchPlane2).Inverse;


                        if (placenow1==matrix)
                        {
                            plate.Transform(world244);
                        }
                        if (placenow1!=matrix)
                        {
                            plate.Transform(placenow1);
                            plate.Transform(world244);
                        }


                        if (placenow15==matrix)
                        {
                            plate2.Transform(world344);
                        }
                        if (placenow15!=matrix)
                        {
                            plate2.Transform(placenow15);
                            plate2.Transform(world344);
                        }


                             ICollection<Face> faces2244411 = plate.Faces;
                             foreach (Face face in faces2244411)
                             {
                                   PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                     double disXDirf = point[2] - point22[2];

                                     double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);

                                     testval221.Add(Math.Round(dis1111,4));
                             }

                              ICollection<Face> faces2244422 = plate2.Faces;
                             foreach (Face face in faces2244422)
                             {
                               PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                double disXDirf = point[2] - point22[2];

                                double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);

                                     testval222.Add(Math.Round(dis1111,4));
                             }

                              testsetA = new HashSet<double>(testval221);
                               x111equal = testsetA.SetEquals(testval222);


                             if (x111equal)
                             {
                                 mystate="ok";
                             }

                             if (x111equal==false)
                             {

                                // Fourth try: v2 is flipped back, leaving u2 reversed and v2 as
                                // first found.
                                directionv2=-directionv2;


                            testval221=new List<double>();
                               testval222=new List<double>();

                                 sketchPlane = Frame.Create(point11, directionu, directionv);

                             Matrix world255 = Matrix.CreateMapping(sketchPlane).Inverse;

                             plate =body.Master.Shape.Copy();

                             sketchPlane2 = Frame.Create(point22, directionu2, directionv2);

                            plate2=body22.Master.Shape.Copy();

                             Matrix world355 = Matrix.CreateMapping(sketchPlane2).Inverse;


                        if (placenow1==matrix)
                        {
                            plate.Transform(world255);
                        }
                        if (placenow1!=matrix)
                        {
                            plate.Transform(placenow1);
                            plate.Transform(world255);
                        }


                        if (placenow15==matrix)
                        {
                            plate2.Transform(world355);
                        }
                        if (placenow15!=matrix)
                        {
                            plate2.Transform(placenow15);
                            plate2.Transform(world355);
                        }


                             ICollection<Face> faces2255511 = plate.Faces;
                             foreach (Face face in faces2255511)
                             {
                                   PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                     double disXDirf = point[2] - point22[2];

                                     double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);

                                     testval221.Add(Math.Round(dis1111,4));
                             }

                              ICollection<Face> faces2255522 = plate2.Faces;
                             foreach (Face face in faces2255522)
                             {
                               PointUV pointUV = face.BoxUV.Center;
                                 SurfaceEvaluation surfaceEvaluation = face.Geometry.Evaluate(pointUV);
                                    Point point;
                                 point = surfaceEvaluation.Point;

                                     double disYDirf = point[0] - point22[0];
                                     double disZDirf = point[1] - point22[1];
                                double disXDirf = point[2] - point22[2];

                                double dis1111 = Math.Sqrt(disYDirf * disYDirf + disZDirf * disZDirf + disXDirf * disXDirf);

                                     testval222.Add(Math.Round(dis1111,4));
                             }

                              testsetA = new HashSet<double>(testval221);
                               x111equal = testsetA.SetEquals(testval222);


                             // If this last try also fails, mystate stays empty and the candidate
                             // is not counted.
                             if (x111equal)
                             {
                                 mystate="ok";
                             }

                             }

                             }

                             }



                            // A confirmed copy joins tempcomps, raises qty by one, and has its
                            // component master marked "done", so neither loop uses it again.
                            if (mystate=="ok")
                             {

                            tempcomps.Add(comX);

                            donebodies.Add(body);



                            qty=qty+1;

                                        CustomPartProperty.Create(comX.Content.Master,
                                                                    "done",
                                                                    "ok");



                                    // Occ is set to "True" only on matched candidates; the
                                    // reference component does not get it here.
                                    if (comX.Content.Master.CustomProperties.ContainsKey("Occ"))
                                                                {
                                                                    comX.Content.Master.CustomProperties["Occ"].Value =
                                                                        "True";
                                                                }
                                                                else
                                                                {
                                                                    CustomPartProperty.Create(comX.Content.Master,
                                                                                                       "Occ",
                                                                                                       "True");
                                                                }


                                  // With the CB_qty_nameText setting on, the candidate's master is
                                  // renamed "qty" plus the current count, for example "qty3" for
                                  // the second copy found. The Qty loop below renames it again
                                  // with the latest count.
                                  if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true)
                                  )
                                  {

                                    comX.Master.Name=
                                    "qty"+qty.ToString();
                                    
                                  }

                             }

                             }


                    // Qty is rewritten on the reference component after every candidate with an
                    // equal volume, using the count so far, so the last write holds the total.
                    if (tempcom1111.Content.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        tempcom1111.Content.Master.CustomProperties["Qty"].Value =
                            qty;
                            if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true)
                            )
                            {



                                tempcom1111.Master.Name=
                                    "qty"+qty.ToString();
                            }
                    }
                    else
                    {
                        CustomPartProperty.Create(tempcom1111.Content.Master,
                                                           "Qty",
                                                           qty);
                             if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true)
                            )
                            {


                               

                                tempcom1111.Master.Name=
                                    "qty"+qty.ToString();
                            }
                    }
                   

                       
                        // Every component matched so far is rewritten with the same count. For
                        // example, with copies B and C of A, after B both A and B get 2, and after
                        // C all of A, B and C get 3.
                        foreach (IComponent item in tempcomps)
                        {
                            // Qty is created if it is missing and overwritten otherwise, with the
                            // same optional rename as the reference.
                            if (item.Content.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        item.Content.Master.CustomProperties["Qty"].Value =
                            qty;
                            if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true)
                            )
                            {




                                item.Master.Name=
                                    "qty"+qty.ToString();
                            }
                    }
                    else
                    {
                        CustomPartProperty.Create(item.Content.Master,
                                                           "Qty",
                                                           qty);
                             if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true)
                            )
                            {



                                item.Master.Name=
                                    "qty"+qty.ToString();
                            }
                    }
                        }

                        }

                }


                // No candidate had the same rounded volume, so the reference component gets Qty 1
                // and, with naming on, the name qty1.
                if (F3Draft==false)
                {
                    if (tempcom1111.Content.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        tempcom1111.Content.Master.CustomProperties["Qty"].Value =
                            qty;
                            if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true)
                            )
                            {

                                
                                tempcom1111.Master.Name=
                                "qty"+qty.ToString();
                            }


                    }
                    else
                    {
                        CustomPartProperty.Create(tempcom1111.Content.Master,
                                                           "Qty",
                                                           qty);
                            if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true)
                            )
                            {


                                tempcom1111.Master.Name=
                                "qty"+qty.ToString();
                            }



                    }
                }

            }

            ICollection<DesignBody> bodies11111 = part.Bodies;

        }

       


        
    }
}
