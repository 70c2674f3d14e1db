/*
 * Finds design bodies under components of the main part that match in shape, allowing for position
 * and some 90-degree rotations, and records how many copies each one has. First the "done" and
 * "break" flags left on component parts are deleted. The scan then marks each examined part "done"
 * and compares its body only with bodies whose part carries no such flag, so a matched body is not
 * counted again later. A candidate must agree on rounded volume, then on rounded distances from
 * face centres to a body origin, then on rounded vertex coordinates in a frame built from each
 * body's largest face. Matched components share a "Qty" custom property; unmatched ones get Qty 1.
 */
namespace SpaceClaim.Api.V22.Examples
{

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using Extensibility;
	using Geometry;
	using Modeler;
	using Point = SpaceClaim.Api.V22.Geometry.Point;

	internal class CalculBodyQtySymDuplicateVertexTESTCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.CalculBodyQtySymDuplicateVertexTEST";

		public CalculBodyQtySymDuplicateVertexTESTCapsule()
			: base(CommandName, "qty2", Properties.Resources.Identify, Properties.Resources.Qty5Hint)
		{ }

		/// <summary>
		/// The command starts disabled and is enabled only when either the license check or the
		/// trial check returns LA_OK. A LexActivatorException is swallowed, which leaves it
		/// disabled.
		/// </summary>
		protected override void OnUpdate(Command command)
		{
			command.IsEnabled = false;

			try
			{
				// Product data and product id are set before the two genuineness checks that query
				// them.
				Cryptlex.LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
				Cryptlex.LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", Cryptlex.LexActivator.PermissionFlags.LA_USER);

				int license = Cryptlex.LexActivator.IsLicenseGenuine();
				int trial = Cryptlex.LexActivator.IsTrialGenuine();

				// The non-short-circuit | makes no difference here, because both status codes were
				// already fetched above.
				if (license == (int)Cryptlex.LexStatusCodes.LA_OK | trial == (int)Cryptlex.LexStatusCodes.LA_OK)
				{
					command.IsEnabled = true;
				}
			}
			catch (Cryptlex.LexActivatorException)
			{ 
			}
		}

		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			test();
		}

		/// <summary>
		/// Drives the whole count in one pass. Comparison state (bodies, origins, directions,
		/// frames, matrices) is declared outside the loops, so a value that fails to update in a
		/// try block below keeps its value from an earlier pair.
		/// </summary>
		private static void test()//test quantité de chaque body
		{
			string addInDir = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
			string addInName = "DiversDev_v23r2";

			string dirPath = addInDir + addInName + @"\zh-Hans\";

			Document doc = Window.ActiveWindow.Document;
			Part rootPart = doc.MainPart;
			Window window = Window.ActiveWindow;
			var root = window.Scene.Root;
			ICollection<IComponent> components = rootPart.GetDescendants<IComponent>();//récuperation de tous les components



			List<IDesignBody> desBodyList = new List<IDesignBody>();//liste bodydesign traité
			List<IComponent> comps = new List<IComponent>();
			// Number of decimals used to round volumes and face distances. For example, 2 turns a
			// volume of 1234.5678 into "1234.57". int.Parse throws if the setting is not an
			// integer.
			int decString = int.Parse(Properties.Settings.Default.txtBoxVolume);
			Body body = null;
			Body bodyOri = null;
			Point pBody = Point.Origin;
			Point pBodyOri = Point.Origin;
			Direction DirBodyX = Direction.DirX;
			Direction DirBodyY = Direction.DirY;
			Direction DirPartX = Direction.DirX;
			Direction DirPartY = Direction.DirY;
			Frame frameBodyPlacement = Frame.World;
			Frame frameBodyPartPlacement = Frame.World;
			Matrix matBodyPlacement = Matrix.Identity;
			Matrix matBodyPartPlacement = Matrix.Identity;


			// Clears the flags set by an earlier run. Without this, every part marked "done" last
			// time would be skipped and keep its old Qty.
			if (components.Count != 0)
			{
				foreach (IComponent component in components)//pour chaque component
				{
					string name = component.Content.Master.Name;

					if (component.Content.Master.CustomProperties.ContainsKey("done"))
					{
						component.Content.Master.CustomProperties["done"].Delete();
					}
					if (component.Content.Master.CustomProperties.ContainsKey("break"))
					{
						component.Content.Master.CustomProperties["break"].Delete();
					}
				}
			}


			ICollection<IDesignBody> descendants = rootPart.GetDescendants<IDesignBody>();//recuperation de tous les design body

			IComponent tmpc = null;
			int i = 0;
			foreach (IDesignBody designbody in descendants)//pour chacun de ces body
			{
				int qty = 1;
				bool exist = false;
				// Bodies that are not under a component are skipped, because the flags, Qty and
				// names all live on a component and its part.
				IComponent iComp = designbody.GetAncestor<IComponent>();
				if (iComp == null)
					continue;
				Matrix compMatrix = iComp.Master.Placement;

				// When this setting is false, bodies on the layer named "sheet" are left out of
				// the count.
				if (Properties.Settings.Default.checkBoxQtySheetMetalPartsText.Equals(false))
				{
					if (designbody.Master.Layer.Name.ToString() == "sheet")
					{
						continue;
					}
				}
				// A part already flagged has been counted as a match of an earlier body. Otherwise
				// it is flagged now, before the inner loop, so the inner loop also skips bodies
				// whose part carries this flag, this body's own included.
				if (iComp.Content.Master.CustomProperties.ContainsKey("done"))
				{
					if (iComp.Content.Master.CustomProperties["done"].Value.ToString() == "ok")//si il a deja ete analysé on change de body
					{
						continue;
					}
				}
				else
					CustomPartProperty.Create(iComp.Content.Master, "done", "ok");//mettre done a true quand le body a été analysé

				i++;

				body = designbody.Master.Shape;
				List<string> bodyData = new List<string>();

				double bodyVol = 0;
				bodyVol = designbody.Shape.Volume;
				// The volume is kept as a rounded string. The one-element set comparison below
				// therefore amounts to string equality of the rounded volumes.
				bodyData.Add(System.Math.Round(bodyVol,decString).ToString());
				int j = 0;



				foreach (IDesignBody refDesignbody in descendants)//pour chaque body de référence
				{
					tmpc = refDesignbody.GetAncestor<IComponent>();
					if (tmpc == null)
						continue;

					if (tmpc.Content.Master.CustomProperties.ContainsKey("done"))
					{
						if (tmpc.Content.Master.CustomProperties["done"].Value.ToString() == "ok")//si il a deja ete analysé on change de body de réference
						{
							continue;
						}
					}

					// Skips the identical body object, which can still reach here when its part
					// has no flag.
					if (refDesignbody == designbody)//si c'est le mem body on passe
					{
						continue;
					}
					j++;
					bodyOri = refDesignbody.Master.Shape;

					Matrix compMatrixOri = tmpc.Master.Placement;

					double refbodyVol = 0;

					refbodyVol = refDesignbody.Shape.Volume;//defini le volume de b1

					List<string> refbodyData = new List<string>();//liste de chaine des valeurs trouvées
					refbodyData.Add(System.Math.Round(refbodyVol, decString).ToString());


					HashSet<string> result = new HashSet<string>(bodyData);
					bool set = result.SetEquals(refbodyData);

					if (set)
					{
						ICollection<IDesignFace> faceBody = designbody.Faces;
						ICollection<IDesignFace> faceBodyOri = refDesignbody.Faces;
						List<double> lbodyPart = new List<double>();
						List<double> lbodyPartOri = new List<double>();

						// Distances are measured from the principal-axes origin of each design
						// body, so they do not depend on where the body sits.
						pBody = designbody.MassProperties.PrincipleAxes.Origin;
						pBodyOri = refDesignbody.MassProperties.PrincipleAxes.Origin;

						foreach (IDesignFace DesFaceBody in faceBody)
						{
							// A face counts as planar when its geometry type name is the Plane
							// type's full name.
							if (DesFaceBody.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
							{
								PointUV temp = DesFaceBody.Shape.BoxUV.Center;
								SurfaceEvaluation evalDesFace = DesFaceBody.Shape.Geometry.Evaluate(temp);

								Point pDesFace = evalDesFace.Point;
								// Distance from the origin to the point at the centre of the
								// face's UV box. For example, a point (3,4,0) and an origin
								// (0,0,0) give sqrt(9+16+0) = 5.
								double a = pDesFace[0] - pBody[0];
								double b = pDesFace[1] - pBody[1];
								double c = pDesFace[2] - pBody[2];

								double d = Math.Sqrt(a * a + b * b + c * c);
								lbodyPart.Add(Math.Round(d, decString));
							}
						}
						foreach (IDesignFace DesFaceBodyOri in faceBodyOri)
						{
							if (DesFaceBodyOri.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
							{
								PointUV temp = DesFaceBodyOri.Shape.BoxUV.Center;
								SurfaceEvaluation evalDesFace = DesFaceBodyOri.Shape.Geometry.Evaluate(temp);

								Point pDesFace = evalDesFace.Point;
								double a = pDesFace[0] - pBodyOri[0];
								double b = pDesFace[1] - pBodyOri[1];
								double c = pDesFace[2] - pBodyOri[2];


								double d = Math.Sqrt(a * a + b * b + c * c);
								lbodyPartOri.Add(Math.Round(d, decString));
							}
						}
						lbodyPart.Sort();
						lbodyPartOri.Sort();

						// SetEquals ignores order and repeats, so the sorts above do not change
						// the result. A body with distances {5,5,7} matches one with {5,7}.
						HashSet<double> result1 = new HashSet<double>(lbodyPart);
						bool set1 = result1.SetEquals(lbodyPartOri);

						if (set1.Equals(true))
						{
							Matrix sym = Matrix.Identity;

							// Removes each component's placement before its geometry is compared.
							// Both exits below (mismatch and match) re-apply compMatrix and
							// compMatrixOri, so any new exit path must also restore them.
							if (!compMatrix.Equals(Matrix.Identity))
								iComp.Master.Transform(compMatrix.Inverse);

							if (!compMatrixOri.Equals(Matrix.Identity))
								tmpc.Master.Transform(compMatrixOri.Inverse);

							List<Double> areaq = new List<double>();

							double areaMax = 0;
							double areaMaxOri = 0;
							IDesignFace desFaceMax = null;
							IDesignFace desFaceMaxOri = null;
							// Picks the face with the largest area on each body. desFaceMax stays
							// null unless some face has a positive area.
							foreach (IDesignFace face in faceBody)
							{
								double area = face.Shape.Area;


								if (area > areaMax)
								{
									areaMax = area;
									desFaceMax = face;
								}
							}
							foreach (IDesignFace faceOri in faceBodyOri)
							{
								double area = faceOri.Shape.Area;


								if (area > areaMaxOri)
								{
									areaMaxOri = area;
									desFaceMaxOri = faceOri;
								}
							}

							ICollection<IDesignEdge> faceEdges = desFaceMax.Edges;
							ICollection<IDesignEdge> faceOriEdges = desFaceMaxOri.Edges;

							double edgeMax = 0;
							double edgeMaxOri = 0;
							IDesignEdge segEdge = null;
							IDesignEdge segEdgeOri = null;
							int facebodyplane = 0;
							// For a planar largest face, X is the face normal at UV (0,0). Y is
							// the direction of the longest edge when that edge is a straight line
							// perpendicular to the normal; otherwise Y is an arbitrary
							// perpendicular. A non-planar largest face falls back to the body's
							// principal axes.
							if (desFaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
							{
								facebodyplane++;
								SurfaceEvaluation evaluationP = desFaceMax.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
								Point pFace = evaluationP.Point;
								DirBodyX = evaluationP.Normal.UnitVector.Direction;


								foreach (IDesignEdge edge in faceEdges)//recuperation de larrete de longueur max
								{
									double edgelength = edge.Shape.Length;


									if (edgelength > edgeMax)
									{
										edgeMax = edgelength;
										segEdge = edge;
									}
								}
								if (segEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
								{
									DirBodyY = DirBodyX.ArbitraryPerpendicular;
								}
								if (segEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
								{
									DirBodyY = segEdge.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;
									if (!DirBodyY.IsPerpendicular(DirBodyX))
									{
										DirBodyY = DirBodyX.ArbitraryPerpendicular;
									}

								}
							}
							else
							{
								DirBodyX = body.MassProperties.PrincipleAxes.DirX;
								DirBodyY = body.MassProperties.PrincipleAxes.DirY;
							}


							// Same frame construction for the reference body, so both bodies are
							// oriented by their own largest face and longest edge.
							if (desFaceMaxOri.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
							{
								SurfaceEvaluation evaluationOriP = desFaceMaxOri.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
								Point pOri = evaluationOriP.Point;
								DirPartX = evaluationOriP.Normal.UnitVector.Direction;

								foreach (IDesignEdge edgeOri in faceOriEdges)
								{
									double edgelength = edgeOri.Shape.Length;

									if (edgelength > edgeMaxOri)
									{
										edgeMaxOri = edgelength;
										segEdgeOri = edgeOri;
									}
								}
								if (segEdgeOri.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
								{
									DirPartY = DirPartX.ArbitraryPerpendicular;
								}
								if (segEdgeOri.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
								{
									DirPartY = segEdgeOri.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;
									if (!DirPartY.IsPerpendicular(DirPartX))
									{
										DirPartY = DirPartX.ArbitraryPerpendicular;
									}
								}
							}
							else
							{
								DirPartX = bodyOri.MassProperties.PrincipleAxes.DirX;
								DirPartY = bodyOri.MassProperties.PrincipleAxes.DirY;
							}
							// Each step catches InvalidOperationException and only shows its
							// message. The variable then keeps its previous value, such as
							// Frame.World, Matrix.Identity or the value from an earlier pair.
							try { pBody = body.MassProperties.PrincipleAxes.Origin; }
							catch (InvalidOperationException e)
							{
								MessageBox.Show(e.Message);
							}
							try { frameBodyPlacement = Frame.Create(pBody, DirBodyX, DirBodyY); }
							catch (InvalidOperationException e)
							{
								MessageBox.Show(e.Message);
							}
							try { matBodyPlacement = Matrix.CreateMapping(frameBodyPlacement); }
							catch (InvalidOperationException e)
							{
								MessageBox.Show(e.Message);
							}

							try { pBodyOri = bodyOri.MassProperties.PrincipleAxes.Origin; }
							catch (InvalidOperationException e)
							{
								MessageBox.Show(e.Message);
							}

							try { frameBodyPartPlacement = Frame.Create(pBodyOri, DirPartX, DirPartY); }
							catch (InvalidOperationException e)
							{
								MessageBox.Show(e.Message);
							}

							try { matBodyPartPlacement = Matrix.CreateMapping(frameBodyPartPlacement); }
							catch (InvalidOperationException e)
							{
								MessageBox.Show(e.Message);
							}


							// Copies are transformed by the inverse mappings, which carries each
							// body's frame onto the world frame. The model's bodies themselves are
							// not moved.
							Body body1 = body.Copy();
							Body bodyOri1 = bodyOri.Copy();
							body1.Transform(matBodyPlacement.Inverse);
							bodyOri1.Transform(matBodyPartPlacement.Inverse);
							List<string> bv = new List<string>() { };
							List<string> refbv = new List<string>() { };

							// Vertex keys use 3 decimals. For example, a vertex at (1.23456, 0,
							// -2) gives "1.235,0,-2". result2 is built once from the candidate;
							// refbv is rebuilt for each try.
							int p = 3;
							foreach (Vertex ver in body1.Vertices)
							{
								bv.Add(Math.Round(ver.Position.X, p).ToString() + "," + Math.Round(ver.Position.Y, p).ToString() + "," + Math.Round(ver.Position.Z, p).ToString());
							}
							foreach (Vertex ver in bodyOri1.Vertices)
							{
								refbv.Add(Math.Round(ver.Position.X, p).ToString() + "," + Math.Round(ver.Position.Y, p).ToString() + "," + Math.Round(ver.Position.Z, p).ToString());
							}
							HashSet<string> result2 = new HashSet<string>(bv);

							set1 = result2.SetEquals(refbv);


							if (!set1)
							{
								int symcount = 0;

								// First tries rotations of the reference copy by 90, 180 and 270
								// degrees about the world X axis; k = 2 gives (PI/180)*180 = PI.
								// Each try starts from a fresh copy of bodyOri1, so rotations do
								// not accumulate. On a match, sym holds the rotation and the loop
								// stops.
								foreach (int k in Enumerable.Range(1, 3))//flip part
								{

									Body tmpdesignbodyOri = bodyOri1.Copy();

									symcount++;
									Line Axis1 = Line.Create(Point.Origin, Direction.DirX);
									double Angle = ((Math.PI / 180) * (90 * k));
				
									sym= Matrix.CreateRotation(Axis1, Angle);
									tmpdesignbodyOri.Transform(sym);
									refbv.Clear();

									foreach (Vertex ver in tmpdesignbodyOri.Vertices)
									{
										refbv.Add(Math.Round(ver.Position.X, p).ToString() + "," + Math.Round(ver.Position.Y, p).ToString() + "," + Math.Round(ver.Position.Z, p).ToString());
									}
									set1 = result2.SetEquals(refbv);
									if (set1)
									{
										sym = Matrix.CreateRotation(Axis1, Angle);
										break;
									}
								}

								// Only runs if no X rotation matched. The axis is the principal X
								// direction of a copy of body1, taken through the origin; that
								// copy is used only for its axis.
								symcount = 0;	
								if (!set1)
								foreach (int k in Enumerable.Range(1, 3))//flip part
								{
									Body tmpdesignbody = body1.Copy();
									Body tmpdesignbodyOri = bodyOri1.Copy();

									symcount++;
									Line Axis1 = Line.Create(Point.Origin, tmpdesignbody.MassProperties.PrincipleAxes.DirX);
									double Angle = ((Math.PI / 180) * (90 * k));
									
									sym = Matrix.CreateRotation(Axis1, Angle);
									tmpdesignbodyOri.Transform(sym);
									refbv.Clear();

									foreach (Vertex ver in tmpdesignbodyOri.Vertices)
									{
										refbv.Add(Math.Round(ver.Position.X, p).ToString() + "," + Math.Round(ver.Position.Y, p).ToString() + "," + Math.Round(ver.Position.Z, p).ToString());
									}
									set1 = result2.SetEquals(refbv);
									if (set1)
									{
										sym = Matrix.CreateRotation(Axis1, Angle);
										break;
									}
								}

								symcount = 0;
								// Third group: the same three angles about the principal Y
								// direction of body1, through the origin.
								if (!set1)
								foreach (int k in Enumerable.Range(1, 3))//flip part
								{
									bool hasFlip = false;
									Body tmpdesignbody = body1.Copy();
									Body tmpdesignbodyOri = bodyOri1.Copy();

									symcount++;
									Line Axis1 = Line.Create(Point.Origin, tmpdesignbody.MassProperties.PrincipleAxes.DirY);
									double Angle = ((Math.PI / 180) * (90 * k));
									

									sym = Matrix.CreateRotation(Axis1, Angle);
									tmpdesignbodyOri.Transform(sym);
									refbv.Clear();
									foreach (Vertex ver in tmpdesignbodyOri.Vertices)
									{

										refbv.Add(Math.Round(ver.Position.X, p).ToString() + "," + Math.Round(ver.Position.Y, p).ToString() + "," + Math.Round(ver.Position.Z, p).ToString());
									}
									set1 = result2.SetEquals(refbv);
									if (set1)
									{
										sym = Matrix.CreateRotation(Axis1, Angle);
										break;
									}
								}
								symcount = 0;
								// Last group: the same three angles about the world Z axis. After
								// it, set1 holds whether any of the twelve tries matched.
								if (!set1)
								foreach (int k in Enumerable.Range(1, 3))//flip part
								{
									Body tmpdesignbody = body1.Copy();
									Body tmpdesignbodyOri = bodyOri1.Copy();

									symcount++;
									Line Axis1 = Line.Create(Point.Origin, Direction.DirZ);
									double Angle = ((Math.PI / 180) * (90 * k));

									sym = Matrix.CreateRotation(Axis1, Angle);
									tmpdesignbodyOri.Transform(sym);
									refbv.Clear();
									foreach (Vertex ver in tmpdesignbodyOri.Vertices)
									{
										refbv.Add(Math.Round(ver.Position.X, p).ToString() + "," + Math.Round(ver.Position.Y, p).ToString() + "," + Math.Round(ver.Position.Z, p).ToString());
									}
									set1 = result2.SetEquals(refbv);
									if (set1)
									{
										sym = Matrix.CreateRotation(Axis1, Angle);
										break;
									}
								}
							}
							// No orientation matched. The reference component's part name gets
							// "_sym" appended, both placements are restored, and the next
							// reference body is tried.
							if (!set1)
							{

								tmpc.Content.Master.Name= iComp.Content.Master.Name + "_sym";
								if (!compMatrix.Equals(Matrix.Identity))
									iComp.Master.Transform(compMatrix);

								if (!compMatrixOri.Equals(Matrix.Identity))
									tmpc.Master.Transform(compMatrixOri);

								continue;
							}
							// A match. iComp enters comps only once, while each matched reference
							// adds its own entry. qty counts the bodies in the group, so two
							// matches give qty 3 and the names "qty3".
							exist = true;
							if (!comps.Contains(iComp))
								comps.Add(iComp);
							comps.Add(tmpc);
							desBodyList.Add(designbody);
							qty++;


							// Flagging the reference part "done" keeps it out of later outer
							// iterations, so it is not counted as a group of its own.
							CustomPartProperty.Create(tmpc.Content.Master, "done", "ok");//mettre done a true quand le body a été analysé

							if (tmpc.Content.Master.CustomProperties.ContainsKey("Occ"))
							{
								tmpc.Content.Master.CustomProperties["Occ"].Value = "True";
							}
							else
								CustomPartProperty.Create(tmpc.Content.Master, "Occ", "True");

							tmpc.Master.Name = "qty" + qty.ToString();
							iComp.Master.Name = "qty" + qty.ToString();
							if (!compMatrix.Equals(Matrix.Identity))
								iComp.Master.Transform(compMatrix);

							if (!compMatrixOri.Equals(Matrix.Identity))
								tmpc.Master.Transform(compMatrixOri);



						}
						if (set1.Equals(false))
						{
							continue;
						}
					}
				}

				// Every component in the group gets the final qty. With two matches, all three
				// components get Qty 3, and the names become "qty3" only when CB_qty_nameText is
				// true.
				foreach (IComponent C in comps)//rename les components qui ont des identiques
				{
					if (C.Content.Master.CustomProperties.ContainsKey("Qty"))
					{
						C.Content.Master.CustomProperties["Qty"].Value = qty;
						if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
						{
							C.Master.Name = "qty" + qty.ToString();
						}
					}
					else
					{
						CustomPartProperty.Create(C.Content.Master, "Qty", qty);
						if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
						{
							C.Master.Name = "qty" + qty.ToString();
						}
					}

				}

				// Emptied so that the next outer body starts a new group.
				comps.Clear();



				// No match was found, so the component records a quantity of 1.
				if (!exist)
				{
					if (iComp.Content.Master.CustomProperties.ContainsKey("Qty"))
					{
						iComp.Content.Master.CustomProperties["Qty"].Value = 1;
						if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
						{
							iComp.Master.Name = "qty" + (1).ToString();
						}
					}
					else
					{
						CustomPartProperty.Create(iComp.Content.Master, "Qty", 1);
						if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
						{
							iComp.Master.Name = "qty" + (1).ToString();
						}
					}
				}


			}

		}
	}
}
