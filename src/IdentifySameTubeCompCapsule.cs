/*
 * Finds tube bodies in the active document that share a shape signature, places a new instance of
 * the reference tube's component onto each match, and deletes the matched components, then
 * refreshes colors and quantities. test first clears the "done" marks on top-level components. It
 * then takes each unmarked body on the "tube" layer as a reference, with a signature of edge
 * count, face count, rounded volume and longest edge length, and a frame built from its largest
 * face's normal and its longest straight edge. Every other unmarked body in a component with an
 * equal signature is marked "done" and gets its own frame. A copy of the reference is mapped into
 * that frame and fused with the candidate to test the fit, with quarter turns tried when the
 * fusion is non-manifold. Queued components are deleted only after all loops end, a color script
 * runs, and QTY writes per-part occurrence counts into "Qty" properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Body = SpaceClaim.Api.V22.Modeler.Body;
using System.IO;
using System.Diagnostics;
namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Example capsule to identify a component tube to another
    /// </summary>
    class IdentifySameTubeCompCapsule : CommandCapsule
    {
        public const String CommandName = "Weldments_v25r1.IdentifySameTubeComp";
        public IdentifySameTubeCompCapsule()
            : base(CommandName, Properties.Resources.LinkText, global::SpaceClaim.Api.V22.Examples.Properties.Resources.Identify, Properties.Resources.LinkHint)
        {
        }

        /// <summary>
        /// Enabled only while a window is active, because test reads Window.ActiveWindow.Document
        /// directly.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            test();

        }

        static void test()

        {
            Window activeWnd = Window.ActiveWindow;
            // Both .scscript files run below are resolved under the zh-Hans subfolder of this
            // fixed add-in folder.
            string AddinDirectory = @"C:\ProgramData\SpaceClaim\AddIns\QuasaTro\";
            string assemblyName = "Weldments_v25r1";
            string insertSquareProfilScdocCommand = AddinDirectory + assemblyName + "\\zh-Hans\\";


            Document activeDoc = Window.ActiveWindow.Document;
            Part mainActivePart = activeDoc.MainPart;
            ICollection<Component> mainCompList = mainActivePart.Components;
            ICollection<DesignBody> listBodies = mainActivePart.Bodies;
            // Clears the "done" mark on every top-level component so each run examines them again;
            // marks left from an earlier run would make both loops below skip those components.
            // Components nested deeper keep their marks.
            foreach (IComponent comp in mainCompList)
            {
                String compName = comp.Content.Master.Name;
                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    comp.Content.Master.CustomProperties["done"].Delete();
                }
            }
            // CreateStructure.scscript runs only when the main part holds loose bodies and no
            // components at all; the component list is then read again.
            if (listBodies.Count != 0)
            {
                if (mainCompList.Count == 0)
                {
                    PythonRunner.RunPythonFile(Path.Combine(insertSquareProfilScdocCommand, "CreateStructure.scscript"));
                    mainCompList = mainActivePart.Components;
                }
            }
            // on transforme la liste initiale de part en body
            List<DesignBody> copyListBodies = new List<DesignBody>();
            List<IComponent> CompToSuppr = new List<IComponent>();
            // GetDescendants returns bodies at any depth; bodies with no component ancestor are
            // skipped because every later step uses the parent's master, placement and template.
            ICollection<IDesignBody> allbodies = mainActivePart.GetDescendants<IDesignBody>();
            foreach (IDesignBody unebody in allbodies)
            {
                IComponent parent = unebody.GetAncestor<IComponent>();
                if (parent == null)
                {
                    continue;
                }
                // Bodies under a sheet-metal master fall into the empty branch and get no
                // processing.
                if (parent.Content.Master.Type.ToString() == "SheetMetal")
                {
                }
                else { 
                // Only bodies on the "tube" layer become references; the inner loop does not check
                // the layer.
                if (unebody.Master.Layer.Name.ToString() != "tube")
                {
                    continue;
                }
                // A parent already marked "done"="ok" was used as a reference or matched earlier,
                // so it is skipped. An unmarked parent is marked now, which also makes the inner
                // loop skip this reference body. A "done" property with another value is neither
                // skipped nor rewritten.
                if (parent.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    if (parent.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                    {
                        continue;
                    }
                }
                else
                {
                    CustomPartProperty.Create(parent.Content.Master, "done", "ok");
                }
                ICollection<IDesignFace> listFaces = null;
                ICollection<IDesignEdge> listEdges = null;
                List<double> tubeOptions = new List<double>();

                double NumberOfEdges = 0;
                double NumberOfFaces = 0;
                double volume = 0;

                List<IDocObject> SelectedBody = new List<IDocObject>();
                SelectedBody.Add(unebody);

                listEdges = unebody.Edges;
                NumberOfEdges = listEdges.Count;
                listFaces = unebody.Faces;
                NumberOfFaces = listFaces.Count;
                volume = unebody.Shape.Volume;

                ICollection<IDesignEdge> allEdges = unebody.Edges;
                ICollection<IDocObject> tubeAxis = new List<IDocObject>();
                double length_edge = 0;
                IDesignEdge arete_interet = null;
                // Longest edge by strict comparison, so on ties the first edge met is kept; it
                // feeds the signature and gives the tube axis.
                foreach (IDesignEdge arete in allEdges)
                {
                    double current_blength = arete.Shape.Length;
                    if (current_blength > length_edge)
                    {
                        length_edge = current_blength;
                        arete_interet = arete;
                    }

                }
                ICollection<IDesignFace> allfaces = unebody.Faces;

                double area_face = 0;
                IDesignFace face_interet = null;
                // Largest face by area; its surface normal gives the frame's first direction.
                foreach (IDesignFace face in allfaces)
                {
                    double current_area = face.Shape.Area;
                    if (current_area > area_face)
                    {
                        area_face = current_area;
                        face_interet = face;
                    }
                }
                // The signature is compared with SequenceEqual, which is exact double equality
                // after rounding. Counts are cast to int, volume is rounded to 7 decimals and edge
                // length to 5. For example, volumes 2.50000004 and 2.49999996 both round to 2.5
                // and match, while 2.5000001 does not.
                tubeOptions.Clear();
                tubeOptions.Add((int)NumberOfEdges);
                tubeOptions.Add((int)NumberOfFaces);
                tubeOptions.Add(Math.Round(volume, 7));
                tubeOptions.Add(Math.Round(length_edge, 5));
                Direction trace = Direction.Zero;
                Direction Axis = Direction.Zero;
                // A circular longest edge gives no axis direction, so this body is not used as a
                // reference, though its parent stays marked.
                if (arete_interet.Shape.Geometry is Circle)
                {
                    continue;
                }

                // The curve type is checked through its type name; for other curve types trace and
                // Axis keep their Zero values.
                if (arete_interet.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    // The normal is evaluated at parameter (0,0) of the face surface; for a planar
                    // face it is the same everywhere.
                    SurfaceEvaluation tube_caract = face_interet.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Point oneofcorner = tube_caract.Point;
                    trace = tube_caract.Normal.UnitVector.Direction;
                    Axis = arete_interet.Shape.GetGeometry<Line>().Direction;
                }
                Window.ActiveWindow.ActiveContext.Selection = SelectedBody;
                MassProperties mainmp = unebody.MassProperties;
                Point mainorigin = mainmp.PrincipleAxes.Origin;
                // Reference frame: origin at the principal-axes origin of the body's mass
                // properties, first direction the face normal, second the edge direction. Each
                // candidate gets the same construction, so mapping one frame onto the other lines
                // the two tubes up.
                Frame mainframe = Frame.Create(mainorigin, trace, Axis);



                // Every body in the document is compared against the reference; bodies whose
                // parents are already "done", including the reference's own parent, are skipped.
                foreach (IDesignBody design_body_autre in allbodies)
                {
                    IComponent currentparent = design_body_autre.GetAncestor<IComponent>();
                    if (currentparent == null)
                    {
                        continue;
                    }
                    if (currentparent.Content.Master.Type.ToString() == "SheetMetal")
                    {
                    }
                    else { 
                    if (currentparent.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        if (currentparent.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                        {
                            continue;
                        }
                    }
                    List<IDocObject> body_to_transform = new List<IDocObject>();

                    // SelectedBody is reused here and now holds only the candidate, which is made
                    // the window selection before its mass properties are read.
                    SelectedBody.Clear();
                    SelectedBody.Add(design_body_autre);
                    double Nb_Edges = 0;
                    double Nb_Faces = 0;
                    double Volume = 0;

                    Nb_Edges = design_body_autre.Edges.Count;
                    Nb_Faces = design_body_autre.Faces.Count;
                    Volume = design_body_autre.Shape.Volume;


                    ICollection<IDesignEdge> Edges = design_body_autre.Edges;
                    ICollection<IDocObject> tubeRef = new List<IDocObject>();
                    double length_Edge = 0;
                    IDesignEdge arete_voulue = null;
                    foreach (IDesignEdge edge in Edges)
                    {
                        // Edge length is read from the edge master here, while the reference loop
                        // uses the occurrence edge.
                        double current_length = edge.Master.Shape.Length;
                        if (current_length > length_Edge)
                        {
                            length_Edge = current_length;
                            arete_voulue = edge;
                        }
                    }
                    ICollection<IDesignFace> Faces = design_body_autre.Faces;

                    double area_Face = 0;
                    IDesignFace face_voulue = null;
                    foreach (IDesignFace face in Faces)
                    {
                        double current_area = face.Shape.Area;
                        if (current_area > area_Face)
                        {
                            area_Face = current_area;
                            face_voulue = face;

                        }
                    }


                    List<double> tubeOptionsaux = new List<double>();
                    tubeOptionsaux.Clear();
                    tubeOptionsaux.Add((int)Nb_Edges);
                    tubeOptionsaux.Add((int)Nb_Faces);
                    tubeOptionsaux.Add(Math.Round(Volume, 7));
                    tubeOptionsaux.Add(Math.Round(length_Edge, 5));
                    bool isSame = tubeOptions.SequenceEqual(tubeOptionsaux);
                    if (isSame)
                    {
                        // A match is marked at once, so it never becomes a reference later, and is
                        // queued for deletion. The queue entry is withdrawn below whenever no
                        // replacement is placed.
                        CustomPartProperty.Create(currentparent.Content.Master, "done", "ok");
                        CompToSuppr.Add(currentparent);
                        Direction trace_aux = Direction.DirX;
                        Direction Axis_aux = Direction.DirY;
                        // With a circular longest edge the component stays marked "done" but is
                        // kept, not replaced.
                        if (arete_voulue.Shape.Geometry is Circle)
                        {
                            CompToSuppr.Remove(currentparent);
                            continue;
                        }

                        if (arete_voulue.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            SurfaceEvaluation tubeOminus = face_voulue.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            Point oneofOMinus = tubeOminus.Point;
                            trace_aux = tubeOminus.Normal.UnitVector.Direction;
                            Axis_aux = arete_voulue.Shape.GetGeometry<Line>().Direction;

                        }





                        {
                            Window.ActiveWindow.ActiveContext.Selection = SelectedBody;
                            MassProperties voulump = design_body_autre.MassProperties;
                            Point voulueCOM = voulump.PrincipleAxes.Origin;
                            Frame voulueFrame = Frame.Create(voulueCOM, trace_aux, Axis_aux);
                            // CreateMapping(frame) maps the world frame onto the given frame, so
                            // applying rotMatrix.Inverse and then rotMatrix2 carries geometry from
                            // the reference frame into the candidate frame.
                            Matrix rotMatrix = Matrix.CreateMapping(mainframe);
                            Matrix rotMatrix2 = Matrix.CreateMapping(voulueFrame);


                            // The master shape is in part coordinates, so the parent placement is
                            // applied first to reach world coordinates. RefBody keeps the moved
                            // shape for the quarter-turn trials, because the Fuse call below
                            // changes copyRefPart.
                            Body copyRefPart = unebody.Master.Shape.Copy();
                            copyRefPart.Transform(parent.Master.Placement);
                            copyRefPart.Transform(rotMatrix.Inverse);
                            copyRefPart.Transform(rotMatrix2);
                            Body RefBody = copyRefPart.Copy();


                            // The candidate is also placed in world coordinates; voulueCopyBody
                            // stays unfused for the rotation trials, since voulueBody is passed to
                            // Fuse.
                            Body voulueBody = design_body_autre.Master.Shape.Copy();
                            voulueBody.Transform(currentparent.Master.Placement);
                            Body voulueCopyBody = voulueBody.Copy();
                            List<Body> fuseBody = new List<Body>();
                            fuseBody.Add(voulueBody);
                            copyRefPart.Fuse(fuseBody, true);
                            // Several manifold pieces mean the moved copy and the candidate did
                            // not merge into one solid, so the user is told and the candidate is
                            // kept.
                            if (copyRefPart.IsManifold && copyRefPart.PieceCount > 1)
                            {
                                MessageBox.Show("le composant contient plusieurs pièces");
                                CompToSuppr.Remove(currentparent);
                            }
                            // One manifold piece is taken to mean the copy sits on the candidate,
                            // so a new instance of the reference template gets the same three
                            // transforms. A manifold result with several pieces reaches the else
                            // branch, where the IsManifold test stops it.
                            if (copyRefPart.IsManifold && copyRefPart.PieceCount == 1)
                            {
                                Component newCompInstance = Component.Create(mainActivePart, parent.Master.Template);
                                newCompInstance.Transform(parent.Master.Placement);
                                newCompInstance.Transform(rotMatrix.Inverse);
                                newCompInstance.Transform(rotMatrix2);
                            }

                            else
                            {
                                if (copyRefPart.IsManifold == false)
                                {
                                    bool is90degbody = false;
                                    Body goodbody = null;
                                    int multiplier = 0;
                                    // Tries rotations of 90, 180, 270 and 360 degrees about the
                                    // line through the candidate's principal-axes origin along
                                    // trace_aux, each from fresh copies of RefBody and the
                                    // candidate. After the first manifold result the remaining
                                    // passes do nothing, so multiplier equals that n. For example,
                                    // success at 180 degrees leaves multiplier at 2; with no
                                    // success it ends at 4.
                                    foreach (int n in Enumerable.Range(1, 4))
                                    {
                                        if (is90degbody == false)
                                        {
                                            multiplier++;



                                            ICollection<Body> fuseBody2 = new List<Body>();
                                            fuseBody2.Add(voulueCopyBody.Copy());

                                            goodbody = RefBody.Copy();
                                            goodbody.Transform(Matrix.CreateRotation(Line.Create(voulueCOM, trace_aux), (Math.PI / 180) * (90 * n)));
                                            goodbody.Fuse(fuseBody2, true);
                                            is90degbody = goodbody.IsManifold;
                                        }

                                    }
                                    //si on trouve que un body n'est pas manifold mais qu'on peut le transformer par 90 deg pour le rendre manifold
                                    if (is90degbody==true)
                                    {
                                        // Same placement as the single-piece case, plus the
                                        // successful quarter turn about the same line, applied
                                        // last.
                                        Component newCompInstance2 = Component.Create(mainActivePart, parent.Master.Template);
                                        newCompInstance2.Transform(parent.Master.Placement);
                                        newCompInstance2.Transform(rotMatrix.Inverse);
                                        newCompInstance2.Transform(rotMatrix2);
                                        newCompInstance2.Transform(Matrix.CreateRotation(Line.Create(voulueCOM, trace_aux), (Math.PI / 180) * (90 * multiplier)));
                                    }
                                    // si on trouve qu'aucun body ne correspond on cree un body non manifold on la separe de ses composants et on recupere le body le plus proche du body de base. 
                                    if (is90degbody == false)
                                    {
                                        // goodbody is the last trial, turned 360 degrees, which is
                                        // the unrotated reference copy fused with the candidate.
                                        ICollection<Body> separateSurfaceBodyList = new List<Body>();
                                        separateSurfaceBodyList = goodbody.SeparateNonManifold();
                                        bool compValide = false;
                                        foreach (Body surfaceBody in separateSurfaceBodyList)
                                        {
                                            MessageBox.Show(surfaceBody.IsClosed.ToString());
                                            if (surfaceBody.IsClosed)

                                            {
                                                // A closed piece whose volume equals the reference
                                                // master volume to 5 decimals counts as a fitting
                                                // copy. Each such piece adds one instance with the
                                                // unrotated transforms, so several matching pieces
                                                // give several instances.
                                                if (Math.Round(surfaceBody.Volume, 5) == Math.Round(unebody.Master.Shape.Copy().Volume, 5))
                                                {
                                                    Component newCompInstance3 = Component.Create(mainActivePart, parent.Master.Template);
                                                    newCompInstance3.Transform(parent.Master.Placement);
                                                    newCompInstance3.Transform(rotMatrix.Inverse);
                                                    newCompInstance3.Transform(rotMatrix2);

                                                    compValide = true;
                                                }

                                            }

                                        }
                                        // When no piece matches, the user is warned and the
                                        // candidate is withdrawn from deletion; it stays in place,
                                        // marked "done".
                                        if (compValide ==false)
                                        {
                                            MessageBox.Show("composant mal aligné! - Pièce symétrique ? ");
                                            copyListBodies.Remove(design_body_autre.Master);
                                            CompToSuppr.Remove(currentparent);
                                        }
                                        
                                    }
                                
                                }
                            }
                        }
                    }
                }
            }
        }
            }

            // Deletion waits until all comparisons end, because the loops above iterate over
            // allbodies and read these components' bodies and placements.
            foreach (IComponent comp in CompToSuppr)
            {
                comp.Delete();
            }

            // Colors are reapplied by script and quantities recounted, since instances were added
            // and components removed.
            PythonRunner.RunPythonFile(Path.Combine(insertSquareProfilScdocCommand, "RandomColor.scscript"));
            QTY();
        }

        /// <summary>
        /// Counts how often each master part is reached from the main part and stores the running
        /// count in its "Qty" property. The property is rewritten at every occurrence, so it ends
        /// at the total: a master reached three times gets 1, then 2, then 3. Masters without
        /// bodies are skipped.
        /// </summary>
        private static void QTY()
        // Add part properties
        {
            Document Doc = Window.ActiveWindow.Document;

            Part Comp = Doc.MainPart;


            // incrémente le compteur par occurence de part
            var counts = new Dictionary<Part, int>();

            foreach (IPart instance in WalkParts(Comp))
            {
                Part part = instance.Master;
                if (part.Bodies.Count == 0)
                    continue;

                int count;
                if (!counts.TryGetValue(part, out count))
                    count = 0;
                counts[part] = ++count;
                if (part.CustomProperties.ContainsKey("Qty"))
                {
                    part.CustomProperties["Qty"].Value = counts[part];
                }
                else
                {
                    CustomPartProperty.Create(part, "Qty", counts[part]);
                }

            }


        }




        /// <summary>
        /// Yields the given part first and then every IPart descendant, so the main part is counted
        /// once when it has bodies of its own.
        /// </summary>
        static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);
            yield return part;
            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }

        /// <summary>
        /// For the main part of a saved document this returns the file name without extension; for
        /// other parts, or when Path is null or empty, it returns the part name.
        /// </summary>
        static string GetPartName(Part partMaster)
        {
            Document doc = partMaster.Document;
            if (partMaster == doc.MainPart)
            {
                string path = doc.Path;
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }
            return partMaster.Name;
        }

    }
}
