using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Modeler;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using System.Windows.Forms;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
// Alias the SpaceClaim.Api.V22.Geometry.Shape type to GeometryShape
// to avoid ambiguity between it and SpaceClaim.Api.V22.Display.Shape.
using GeometryShape = SpaceClaim.Api.V22.Geometry.Shape;
using Window = SpaceClaim.Api.V22.Window;


namespace SpaceClaim.Api.V22.Examples
{
	internal class ProfilConnectToolGuideValidateCapsule : CommandCapsule
	{
		/// <summary>
		/// The command name. Used when executing the command by macro or other command triggering
		/// methods.
		/// </summary>
		public const string CommandName = "Weldments_v25r1.ProfilConnectToolGuideValidate";

		/// <summary>
		/// Create a command and define the text and image you want to show on the ribbon
		/// </summary>
		public ProfilConnectToolGuideValidateCapsule()
			: base(CommandName, Properties.Resources.InsertSquareProfilValidateText, Properties.Resources.InsertSquareProfilValidateImage, Properties.Resources.InsertSquareProfilValidateHint)
		{
		}

		/// <summary>
		/// Called when the command is updated. This determines whether the command is available
		/// or not.
		/// </summary>
		/// <param name="command">The command to update.</param>
		protected override void OnUpdate(Command command)
		{
			Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
		}

		/// <summary>
		/// Called when the command is executed. This offsets the end faces of the two selected
		/// profiles so that they connect.
		/// </summary>
		/// <param name="command">The command that is being run.</param>
		/// <param name="context">The context the command is being run in.</param>
		/// <param name="buttonRect">The location of the button the user clicked.</param>
		protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
		{
			ProfilConnectToolGuideValidate();
		}

		//create geometry in the design tree
		private static void ProfilConnectToolGuideValidate()
		{
			//get active window to select the body
			Window window = SpaceClaim.Api.V22.Window.ActiveWindow;

			//Get active part
			Part part = window.Document.MainPart;

			// At this point, 2 faces are selected in SpaceClaim by using the technology
			Debug.Assert(part != null, "part != null");

			// Enumerate the selection object
			ICollection<IDocObject> docItf = window.ActiveContext.Selection;

			//create empty list
			List<IDocObject> docObjectList = new List<IDocObject>();

			// Create an empty list which represent the faces
			List<IDocObject> listFaceProj = new List<IDocObject>();

			// Browse the selection object to get all the selected objects
			foreach (IDocObject current in docItf)
			{
				// Add the IDocObject to the docObjectList
				docObjectList.Add(current);
			}

			// two faces are needed
			if (docObjectList.Count < 2)
				return;

			// Get the two faces placed in the list by the previous foreach
			IDesignFace face = docObjectList[0] as IDesignFace;
			IDesignFace face2 = docObjectList[1] as IDesignFace;

			// Back to parent node to have components (through faces)
			IComponent component = docObjectList[0].GetAncestor<IComponent>();
			IComponent component2 = docObjectList[1].GetAncestor<IComponent>();

			// Back to top node to have design Body
			IDesignBody designBody = docObjectList[0].GetAncestor<IDesignBody>();

			// body object
			Body body = designBody.Master.Shape;

			// Back to top node to have design Body
			IDesignBody designBody2 = docObjectList[1].GetAncestor<IDesignBody>();

			//initialisation of the null variable
			IDesignFace proj = null;

			// selected faces
			ICollection<IDesignFace> core = new List<IDesignFace>();
			List<IDesignFace> listFace = new List<IDesignFace>();


			//get the selection faces
			foreach (IDocObject current in docItf)
			{
				IDesignFace iface = current as IDesignFace;

				// only faces can be processed
				if (iface == null)
				{
					MessageBox.Show("Vérifier la séléction");
					return;
				}

				// Get the adjacent faces of the selected face
				ICollection<IDesignFace> faces = iface.AdjacentFaces;

				// default direction
				Direction direction = Direction.DirX;
				Direction direction1 = Direction.DirY;

				// Create a new list of adjacent faces
				ICollection<IDocObject> adjacentFaces = new List<IDocObject>();

				ICollection<IDesignEdge> edge = iface.Edges;

				double len2 = 0;
				IDesignEdge edgeSelect = null;

				// Find the longest edge of the selected face
				foreach (IDesignEdge e in edge)
				{
					//getter of the edge length 
					double length2 = e.Shape.Length;

					//compare all the length of the face edges
					if (length2 > len2)
					{
						len2 = length2;
						edgeSelect = e;
					}
				}

				//if the face is a plane
				if (iface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
				{
					SurfaceEvaluation eval = iface.Shape.Geometry.Evaluate(PointUV.Create(0, 0));

					//get the Point object
					Point p = eval.Point;

					// get the normal vector of the face
					direction = eval.Normal.UnitVector.Direction;

					//Geometry type of the edge
					if (edgeSelect.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
					{
						// Get the direction of the edge (its constructive line in fact)
						direction1 = edgeSelect.Shape.GetGeometry<Line>().Direction;
					}

					if (edgeSelect.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
					{
						//return a perpendique vector of the normal vector
						direction1 = direction.ArbitraryPerpendicular;
					}
				}


				if (!direction1.IsPerpendicular(direction))
				{
					MessageBox.Show("Vérifier la séléction");
					return;
				}

				//get the frame impose by the face selected
				var frame = Frame.Create(Point.Origin, direction, direction1);

				// return the matrix associated to the frame
				var matrice = Matrix.CreateMapping(frame);

				// to cast the boundingBox associated to the frame
				Box boundingBox = iface.GetAncestor<IDesignBody>().Shape.GetBoundingBox(matrice.Inverse, true);

				// create table to store box data
				List<double> listBBO2 = new List<double>();

				// store data in a table and format values in mm
				listBBO2.Add(Math.Round(boundingBox.Size.X * 1000, 2));
				listBBO2.Add(Math.Round(boundingBox.Size.Y * 1000, 2));
				listBBO2.Add(Math.Round(boundingBox.Size.Z * 1000, 2));

				// sort the table to have the 3 box dimension in ascendant order
				listBBO2.Sort();

				// initialize face adjacent variable to null
				IDesignFace adjacentFaceSel = null;
				int countPassage = 0;

				// create new item
				ICollection<IDocObject> adjacentFaces1 = new List<IDocObject>();

				// get all faces in the body which are adjacent to the selection face
				foreach (IDesignFace t in faces)
				{
					// check if the swape is a plane
					if (t.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;

					Box boundingBox1 = t.Shape.GetBoundingBox(matrice.Inverse, true);

					// create table to store box data
					List<double> listBBO1 = new List<double>();

					// store data in a table and format values in mm
					listBBO1.Add(Math.Round(boundingBox1.Size.X * 1000, 2));
					listBBO1.Add(Math.Round(boundingBox1.Size.Y * 1000, 2));
					listBBO1.Add(Math.Round(boundingBox1.Size.Z * 1000, 2));

					// sort the list in ascendant order
					listBBO1.Sort();

					// compare the 2 lists and array I and 2 and array II and 3 have to be similar
					if (listBBO2[0] == listBBO1[1] & listBBO2[1] == listBBO1[2])
					{

						adjacentFaces1.Add(t);
					}
				}

				if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(iface).HasValue)
				{
					MessageBox.Show("Vérifier la séléction");
					return;
				}
				Point point = Window.ActiveWindow.ActiveContext.GetSelectionPoint(iface).Value;

				//initialising variable used as tmpDist
				double distanceMin = double.PositiveInfinity;

				// selected faces
				ICollection<IDesignEdge> coreEdges = face.Edges;

				double distlocal = double.PositiveInfinity;
				double volume = 0;
				proj = null;

				//parcours des faces adjacentes  dans la liste
				foreach (IDesignFace adjacentFace in adjacentFaces1)
				{
					//get the SurfaceEvaluation
					SurfaceEvaluation eval = adjacentFace.Shape.ProjectPoint(point);

					// propriet Point shows information about the coordinates of the points
					double ptDistance = (eval.Point.Vector - point.Vector).Magnitude;

					//use of tmp variable to initialize the distance to an extreme length
					if (ptDistance < distanceMin)
					{
						//porject the face to calculate the distance
						distanceMin = ptDistance;



						//stroe the face to be collect into the proj variable
						proj = adjacentFace;



					}
				}
				// no matching adjacent face for this selection
				if (proj == null)
				{
					MessageBox.Show("Vérifier la séléction");
					return;
				}

				//add the projected face
				listFaceProj.Add(proj);

				//add the projected face
				core.Add(proj);

				//add the projected face
				listFace.Add(proj);

			}
			//update the selection object
			window.ActiveContext.Selection = listFaceProj;

			// recuperer une surface parallele
			SurfaceEvaluation eval1 = listFace[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));

			// get the direction of the selected face 0
			Direction direction2 = eval1.Normal.UnitVector.Direction;

			// Get the adjacent faces of the second face
			ICollection<IDesignFace> adjacentFaces2 = listFace[1].AdjacentFaces;

			// empty list definition
			List<double> distList = new List<double>();

			foreach (IDesignFace face1 in adjacentFaces2)
			{
				// check if the swape is a plane
				if (face1.Shape.Geometry.GetType().Name != "Plane") continue;

				//get the surface of adjacent faces
				SurfaceEvaluation eval2 = face1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));

				// compare faces of the face
				if (eval2.Normal.UnitVector.Direction.IsParallel(direction2) == false) continue;
				//calculate the distance between the faces
				double dist = face1.Shape.GetClosestSeparation(listFace[0].Shape).Distance;

				//condition of the edges to be exposed for the offset
				if (dist <= 0) continue;
				//add the distance into the list
				distList.Add(dist);
			}

			// sort the distance list in ascendant order
			distList.Sort();

			// nothing to offset
			if (distList.Count == 0)
				return;

			// store the highter value in a variable (it is the searching depth of the offset)
			distList.Reverse();
			double offsetValue = distList[0];

			// Get the master of the first face
			SpaceClaim.Api.V22.Modeler.Face m = listFace[0].Master.Shape;

			//store the value in a list
			ICollection<SpaceClaim.Api.V22.Modeler.Face> list1 = new List<SpaceClaim.Api.V22.Modeler.Face>();
			list1.Add(m);

			//body owning the face
			Body designBody1 = m.Body;

			// offset the first face outwards
			designBody1.OffsetFaces(list1, offsetValue);

			// second part of the code with offset done on the second face in case of closed box
			// Get the master of the second face
			SpaceClaim.Api.V22.Modeler.Face m1 = listFace[1].Master.Shape;

			//store the value in a list
			ICollection<SpaceClaim.Api.V22.Modeler.Face> list2 = new List<SpaceClaim.Api.V22.Modeler.Face>();
			list2.Add(m1);

			//body owning the face
			Body designBody2p = m1.Body;

			designBody2p.OffsetFaces(list2, -offsetValue);

		}

		/// <summary>
		/// Gets the selected DesignFaces
		/// </summary>
		private static ICollection<IDesignFace> SelectedFace
		{
			get
			{
				// get the current SpaceClaim window
				Window window = SpaceClaim.Api.V22.Window.ActiveWindow;

				// Ensures a Design study is active first
				if (window != null)
					// Pull out the selected faces
					return window.ActiveContext.GetSelection<IDesignFace>();
				else
					return new List<IDesignFace>();
			}
		}

	}
}
