/*
 * Adds a command that finds tube bodies of matching shape and puts a new instance of the first
 * tube's component template wherever a match was found. It then deletes the matched components and
 * rewrites a quantity property on every part master. Executing it clears the "done" marks on
 * top-level component masters and may run a script that builds components from loose bodies. It
 * then compares each unmarked tube body with every other unmarked body by edge count, face count,
 * rounded volume and rounded longest-edge length. Matches are aligned through frames built at each
 * body's center of mass and checked by fusing body copies, with quarter turns tried if needed. The
 * "done" custom property is the shared state that keeps a body from being used twice.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Security.AccessControl;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using System.Collections;
using Path = System.IO.Path;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class IdentifySameTubeCompPlacementCapsule : CommandCapsule
    {
        public IdentifySameTubeCompPlacementCapsule()
            : base(CommandName, Properties.Resources.LinkPlacementText, Properties.Resources.LinkPlacement, Properties.Resources.LinkPlacementHint)
        {
        }

        public const string CommandName = "Weldments_v25r1.IdentifySameTubeCompPlacement";

        protected override void OnUpdate(Command command)
        {
            // test reads Window.ActiveWindow.Document without a null check, so the command is only
            // offered while a window is open.
            command.IsEnabled = (Window.ActiveWindow != null);
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            test();
        }

        #region "Update Fonctions"
        
        /// <summary>
        /// Holds the whole matching pass. The outer loop picks a lead tube, the inner loop looks
        /// for duplicates of it, and components queued in deleteCompList are removed only after
        /// both loops finish.
        /// </summary>
        static void test()
        {
            var window = Window.ActiveWindow;
			var trace = "C:\\ProgramData\\SpaceClaim\\AddIns\\GUICADTools\\";
			var AddInName = "Weldments_v25r1";
			// Folder holding the .scscript files that are run before matching and after deletion.
			var scriptFile = trace + AddInName + "\\zh-Hans\\";
			
            var document = Window.ActiveWindow.Document;
		    Part part = document.MainPart;

		    ICollection<Component> components = part.Components;
		    ICollection<DesignBody> bodies = part.Bodies;

			
		    // Only top-level components of the main part lose their "done" mark here, so a rerun
		    // starts with those masters unmarked.
		    foreach (IComponent elem in components)
		    {
		        var compName = elem.Content.Master.Name;
			    if(elem.Content.Master.CustomProperties.ContainsKey("done"))
	     		{
	     			elem.Content.Master.CustomProperties["done"].Delete();
	     		}
		    }
		    
		    if(bodies.Count != 0)
		    {
			    // The structure script runs only when the part has bodies but no components;
			    // components is then read again so later code sees what the script made.
			    if(components.Count == 0)
			    {
			    	// Create IPart structure from Body
			        PythonRunner.RunPythonFile(Path.Combine(scriptFile, "CreateStructure.scscript"));
			        components = part.Components;
			    }
		    }
		    List <DesignBody> parentBodies = new List <DesignBody>();
		    List <IComponent> deleteCompList = new List <IComponent>();		    
		    // Collects design bodies at every depth. The same collection feeds both the lead loop
		    // and the candidate loop.
		    ICollection<IDesignBody> body_list = ((DocObject)part).GetDescendants<IDesignBody>();
		    foreach (IDesignBody body in body_list)
		    {

		        IComponent component = (IComponent)body.GetAncestor<IComponent>();
		        if(component == null)
		        {
		        	continue;
		        }
		        if(component.Content.Master.Type.ToString() == "SheetMetal")
		        {
		        	continue;    
		        }
		        // Only bodies on the "tube" layer can lead a search. The candidate loop below does
		        // not check the layer.
		        if(body.Master.Layer.Name.ToString() != "tube")
		        {
		        	continue;    
		        }
	    		
	    		// Mark lead tube
	     		if(component.Content.Master.CustomProperties.ContainsKey("done"))
	     		{
	     			// A lead that already has "done" set to another value goes on without being
	     			// re-marked; a lead with no key is marked now.
	     			if(component.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
	     			{
	     				continue;
	     			}
	     		}
	     		else
	     		{
			    	CustomPartProperty.Create(component.Content.Master, "done", "ok");
	     		}
	     		
		        ICollection<IDesignFace> faces = null;
		        ICollection<IDesignEdge> edges = null;
		        List<double> shape_test = new List<double>();
		        double numberEdges = 0;
				double numberFaces = 0;
				double volumeBrut = 0;
			    List<IDocObject> docSelect = new List<IDocObject>();
			    docSelect.Add((IDocObject)body);
				edges = body.Edges;
				numberEdges = edges.Count;
				faces = body.Faces;
				numberFaces = faces.Count;
				volumeBrut = body.Shape.Volume;
				
				// Determine Longest Tube Edge
				ICollection<IDesignEdge> allEdges = body.Edges;
				ICollection<IDocObject> sortedEdges = new List<IDocObject>();
			    double maxEdgeLength = 0;
			    IDesignEdge maxEdge = null;

			    foreach (IDesignEdge edge in allEdges)
			    {
			        double edgeLength = edge.Shape.Length;

			        if (edgeLength > maxEdgeLength)
			        {
			            maxEdgeLength = edgeLength;
			            maxEdge = edge;
			        }
			    }
			    
			    //Determine Largest Tube Uniform Face
			    ICollection<IDesignFace> allFaces = body.Faces;
			    double maxFaceArea = 0;
			    IDesignFace maxFace = null;

			    foreach (IDesignFace face in allFaces)
			    {
			        double faceArea = face.Shape.Area;

			        if (faceArea > maxFaceArea)
			        {
			            maxFaceArea = faceArea;
			            maxFace = face;
			        }
			    }
			    
			    // Shape Test
				shape_test.Clear();
				// Signature that decides a match, e.g. 12 edges, 6 faces, volume 0.0012345678
				// rounded to 0.0012346, longest edge 1.234567 rounded to 1.23457. A candidate
				// matches only when all four values are equal, in this order.
				shape_test.Add(numberEdges);
				shape_test.Add(numberFaces);
				shape_test.Add(Math.Round(volumeBrut, 7));
				shape_test.Add(Math.Round(maxEdgeLength, 5));


				// Determine tube placement normal and axis
				Direction normalAxisRef = Direction.Zero;
				Direction longEdgeAxisRef = Direction.Zero;
		        // A lead whose longest edge is a circle is skipped but keeps its "done" mark.
		        if(maxEdge.Shape.Geometry is Circle)
		        {
		    		continue;
		        }
		        // The curve type is tested by its type name. For any other curve, both directions
		        // stay Direction.Zero.
		        if(maxEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
		        {
		        // The normal is taken at parameter (0, 0) of the largest face's underlying
		        // surface, not at a point chosen from its trimmed bounds.
		        SurfaceEvaluation TrimmedEval1 = maxFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
				Point UVVertex = TrimmedEval1.Point;
				normalAxisRef = TrimmedEval1.Normal.UnitVector.Direction;

				longEdgeAxisRef = maxEdge.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;
		        }
		        
		        window.ActiveContext.Selection = docSelect;
		        
		        // Center of mass
		        MassProperties mass_1 =	((IHasMassProperties)body).MassProperties;
			    Point origin_1 = mass_1.PrincipleAxes.Origin;
			    // The frame sits at the center of mass, with its X axis along the face normal and
			    // its Y axis along the longest edge.
			    Frame frame_1 = Frame.Create(origin_1, normalAxisRef, longEdgeAxisRef);
		        
		        foreach (IDesignBody body_test in body_list)
			    {				        	
			    	
			        IComponent component_test = (IComponent)body_test.GetAncestor<IComponent>();
			        if(component_test == null)
			        {
			        	continue;
			        }
			        
			        if(component_test.Content.Master.Type.ToString() == "SheetMetal")
			        {
			        	continue;    
			        }
		     		if(component_test.Content.Master.CustomProperties.ContainsKey("done"))
		     		{
		     			if(component_test.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
		     			{
		     				continue;
		     			}
		     		}

			        List<IDocObject> docSelect2 = new List<IDocObject>();
			        // docSelect is emptied and now holds the candidate, so the selection set
			        // further down shows the candidate body.
			        docSelect.Clear();
			        docSelect.Add((IDocObject)body_test);
			        double numberEdges2 = 0;
					double numberFaces2 = 0;
					double volumeBrut2 = 0;

					numberEdges2 = body_test.Edges.Count;
					numberFaces2 = body_test.Faces.Count;
					volumeBrut2 = body_test.Shape.Volume;
					
					// Determine Longest Tube Edge
					ICollection<IDesignEdge> allEdges2 = body_test.Edges;
					ICollection<IDocObject> sortedEdges2 = new List<IDocObject>();
				    double maxEdgeLength2 = 0;
				    IDesignEdge maxEdge2 = null;

				    foreach (IDesignEdge edge2 in allEdges2)
				    {
				        // Edge lengths are read from the master edge, while the lead loop reads
				        // the occurrence edge.
				        double edgeLength2 = edge2.Master.Shape.Length;

				        if (edgeLength2 > maxEdgeLength2)
				        {
				            maxEdgeLength2 = edgeLength2;
				            maxEdge2 = edge2;
				        }
				    }
				    
				    //Determine Largest Tube Uniform Face
				    ICollection<IDesignFace> allFaces2 = body_test.Faces;
				    double maxFaceArea2 = 0;
				    IDesignFace maxFace2 = null;

				    foreach (IDesignFace face2 in allFaces2)
				    {
				        double faceArea2 = face2.Shape.Area;

				        if (faceArea2 > maxFaceArea2)
				        {
				            maxFaceArea2 = faceArea2;
				            maxFace2 = face2;
				        }
				    }
				    
				   		
					List<double> shape_test2 = new List<double>();
					shape_test2.Clear();
					shape_test2.Add(numberEdges2);
					shape_test2.Add(numberFaces2);
					shape_test2.Add(Math.Round(volumeBrut2, 7));
					shape_test2.Add(Math.Round(maxEdgeLength2, 5));
					
					// Check if same shape
					bool isSame = shape_test.SequenceEqual(shape_test2);
					
					if (isSame==true)
					{
				    	// The candidate is marked before alignment is checked, so even a candidate
				    	// that later fails alignment is never tried again as lead or candidate.
				    	CustomPartProperty.Create(component_test.Content.Master, "done", "ok");
					    deleteCompList.Add(component_test);

					    // Determine tube placement normal and axis
					    Direction normalAxisRef2 = Direction.DirX;
						// These defaults remain when the longest edge is neither a circle nor a
						// line.
						Direction longEdgeAxisRef2 = Direction.DirY;
				        if(maxEdge2.Shape.Geometry is Circle)
				        {
				    		deleteCompList.Remove(component_test);
				    		continue;
				        }

				        if(maxEdge2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
				        {
				        SurfaceEvaluation TrimmedEval2 = maxFace2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
						Point UVVertex2 = TrimmedEval2.Point;
						normalAxisRef2 = TrimmedEval2.Normal.UnitVector.Direction;

						longEdgeAxisRef2 = maxEdge2.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;

				        }

				        window.ActiveContext.Selection = docSelect;
				        
				        // Center of mass
				        MassProperties mass_2 =	((IHasMassProperties)body_test).MassProperties;
					    Point origin_2 = mass_2.PrincipleAxes.Origin;
					    Frame frame_2 = Frame.Create(origin_2, normalAxisRef2, longEdgeAxisRef2);
				        
				        // Transformation Matrix (Update Rotation mapping)
						Matrix mappingA = Matrix.CreateMapping(frame_1);
						Matrix mappingB = Matrix.CreateMapping(frame_2);

						// Copies are moved into the main part's space through each component
						// placement. The Brut copies keep the unfused state for the rotation
						// tries, because Fuse changes bodyMove1.
						Body bodyMove1 = body.Master.Shape.Copy();
						bodyMove1.Transform(component.Master.Placement);
						Body bodyMoveBrut1 = bodyMove1.Copy();
						
						Body bodyMove2 = body_test.Master.Shape.Copy();
						bodyMove2.Transform(component_test.Master.Placement);
						Body bodyMoveBrut2 = bodyMove2.Copy();
						
						List<Body> copyList = new List<Body>{bodyMove2};
						// moved onto the other body the way the new component is below, before the two are fused
						bodyMove1.Transform(mappingA.Inverse);
						bodyMove1.Transform(mappingB);
						
						bodyMove1.Fuse(copyList, true);
						
					    Boolean manifold = bodyMove1.IsManifold;


						// A manifold result with more than one piece means the moved copy did not
						// merge into a single solid with the candidate. The user is told (in
						// French) that the component has several pieces, and the candidate is
						// kept.
						if(manifold == true & bodyMove1.PieceCount > 1){
					            MessageBox.Show("le composant contient plusieurs pièces");
					            deleteCompList.Remove(component_test);
					        }

						if (manifold == true & bodyMove1.PieceCount == 1) {
							// A single manifold piece is taken as the copy landing on the
							// candidate. The new instance gets the lead's placement followed by
							// the same frame-to-frame move.
							Component newComp = Component.Create(part, component.Master.Template);
							newComp.Transform(component.Master.Placement);
							newComp.Transform(mappingA.Inverse);
							newComp.Transform(mappingB);
						}
						else if (manifold == false) {
							Boolean manifoldRotTest = false;
							Body bodyFuseRot = null;
							int rot90Try = 0;

	                // Tries quarter turns about the line through origin_2 along the candidate
	                // normal: i = 1..4 gives 90°, 180°, 270° and 360°. Once a try is manifold,
	                // later passes do nothing, so rot90Try keeps the winning index; a success on
	                // the second pass leaves rot90Try = 2, which is 180°.
	                foreach (int i in Enumerable.Range(1,4))
	                {

	                	if (manifoldRotTest == false)
	                	{
	                	rot90Try += 1;
		                //Tube Rot
		                ICollection<Body> ListBodyCopyInit = new List<Body>();
        				ListBodyCopyInit.Add(bodyMoveBrut2.Copy());
		                
						bodyFuseRot = bodyMoveBrut1.Copy();
						bodyFuseRot.Transform(mappingA.Inverse);
						bodyFuseRot.Transform(mappingB);
						// Math.PI*90*i/180 equals i·π/2 radians.
						bodyFuseRot.Transform(Matrix.CreateRotation(Line.Create(origin_2, normalAxisRef2), Math.PI*90*(i-0)/180));
						bodyFuseRot.Fuse(ListBodyCopyInit, true);
						manifoldRotTest = bodyFuseRot.IsManifold;
						}
	                }
	                
						if (manifoldRotTest == true) {
							Component newComp = Component.Create(part, component.Master.Template);
							newComp.Transform(component.Master.Placement);
							newComp.Transform(mappingA.Inverse);
							newComp.Transform(mappingB);
							newComp.Transform(Matrix.CreateRotation(Line.Create(origin_2, normalAxisRef2), Math.PI*90*(rot90Try-0)/180));
						}
						else if (manifoldRotTest == false) {
						// When no turn gives a manifold result, the last fusion (the 360° try) is
						// split into its non-manifold parts.
						ICollection<Body> testSep = new List<Body>();
						testSep = bodyFuseRot.SeparateNonManifold();
						
						bool plain = false;
							
							foreach(Body sepBodyTest in testSep)
							{
						        MessageBox.Show(sepBodyTest.IsClosed.ToString());

							     if(sepBodyTest.IsClosed == true)
							     {
							         // A closed part whose volume equals the lead master's volume
							         // to 5 decimals counts as a match. The instance is then
							         // placed without any extra rotation.
							         if(Math.Round(sepBodyTest.Volume, 5) == Math.Round(body.Master.Shape.Copy().Volume, 5))
							         {
										Component newComp5 = Component.Create(part, component.Master.Template);
										newComp5.Transform(component.Master.Placement);
										newComp5.Transform(mappingA.Inverse);
										newComp5.Transform(mappingB);
										plain = true;
							         }
							     }
							 }
					        // No split part matched, so the user is warned the component looks
					        // misaligned or symmetric, and the candidate is taken off the delete
					        // queue.
					        if(plain == false)
					        {
						        MessageBox.Show("composant mal aligné! - Pièce symétrique ? ");
						        parentBodies.Remove(body_test.Master);
						        deleteCompList.Remove(component_test);
					        }
						}					
					}
				    }
				    
			    }
		    }
			
		    // Delete Old tube
		    foreach (IComponent delCompo in deleteCompList)
		    {
		        delCompo.Delete();
		    }
		    // Color Random Parts
		    PythonRunner.RunPythonFile(Path.Combine(scriptFile, "RandomColor.scscript"));
			QTY();
		}
		/// <summary>
		/// Rewrites a "Qty" property on each master that has bodies, counting how often it is
		/// reached from the main part.
		/// </summary>
		static void QTY()
		{
			var document = Window.ActiveWindow.Document;
		    Part part = document.MainPart;
		    // Count Qty
		    var masters = new Dictionary<Part, int>();
		    foreach (var instance in WalkParts(part))
		    {
		        var master = instance.Master;
		        if (master.Bodies.Count == 0) continue;

		        int count;
		        if (!masters.TryGetValue(master, out count)) count = 0;
		        // The count runs up as instances are met, and the property is written each time. A
		        // master reached three times is set to 1, then 2, and ends at 3.
		        masters[master] = ++count;
		        if(master.CustomProperties.ContainsKey("Qty"))
	     		{
	     	    	master.CustomProperties["Qty"].Value = masters[master];
	     		}
	     		else
	     		{
		    		CustomPartProperty.Create(master, "Qty", (double)masters[master]);
	     		}
		    }
		    
		}
		#endregion "Update Fonctions"
        /// <summary>
        /// Yields the given part first and then every descendant IPart, so QTY also counts the main
        /// part's own master.
        /// </summary>
        static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);
            yield return part;
            foreach (var descendant in part.GetDescendants<IPart>()) yield return descendant;
        }
        
		// Retrieves the name of the part so that the master part will use the document name,
		// while other parts will use the part name.
		static string GetPartName(Part partMaster)
		{
			Document doc = partMaster.Document;
			if (partMaster == doc.MainPart)
			{
				// An unsaved document has an empty path, and then the part name is used even for
				// the main part.
				string path = doc.Path;
				if (!string.IsNullOrEmpty(path)) return Path.GetFileNameWithoutExtension(path);
			}
			return partMaster.Name;
		}

    }
}
