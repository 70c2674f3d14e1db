using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class IdentifyCCapsule : CommandCapsule
    {
        #region Command
        public const string CommandName = "Weldments_v25r1.IdentifyC";
        #endregion

        public IdentifyCCapsule()
            : base(CommandName, Properties.Resources.IdentifyCText, Properties.Resources.identification, Properties.Resources.IdentifyCHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isGeniune = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();
                if(isGeniune == 0 | isTrialGenuine == 0)
                {
                command.IsEnabled = Window.ActiveWindow != null;
                }
            }
            catch (LexActivatorException ex)
            {

            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            test();
        }
		/// <summary>
		/// Identifie les corps, vérifie si bien placés 
		/// </summary>
		static void test()
		{
			Window window = Window.ActiveWindow;
			DialogResult result = MessageBox.Show("Cette fonction ne fonctionne qu'avec les composants crées avec l'addin Mécano-soudé. La structure sera supprimée afin de récupérer des corps. Souhaitez vous continuer ?", "Avertissement", MessageBoxButtons.YesNo);

			if (result == DialogResult.No)
			{ return; }

			Document doc = Window.ActiveWindow.Document;         // On attribut le document actif à la ressource "doc" et on l'utilise durant le test.
			Part p = doc.MainPart;                               // idem avec part

			ICollection<Component> compMain = p.Components;      // utilisé dans la fonction "foreach" ainsi le programme est capable de séparer les composants
																 //et d'assigner les différentes parties selon leur layer (cf. "foreach Bodies/Components").
																 // PROCESSUS 1 -On détermine les variables
			ICollection<IDesignBody> acorps = p.GetDescendants<IDesignBody>();    // Cette fonction identifie les corps indépendamment de leur orientation.   
			List<DesignBody> Bodies = new List<DesignBody>();
			// PROCESSUS 2 -On sépare chaque corps du composant et on les remets en place (part et component dupliqués)
			foreach (IDesignBody body in acorps)
			{
				IComponent compo = body.GetAncestor<SpaceClaim.Api.V22.IComponent>();//détermine la relation avec le composant, désormais supprimé
				if (compo == null)
				{ continue; }

				string nom = compo.Content.Master.Name;

				DesignBody body2 = DesignBody.Create(p, nom, body.Master.Shape.Copy());
				body2.Transform(compo.Master.Placement);


				Bodies.Add(body2);//sauvegarde tous les corps copier

			}


			foreach (Component comp in compMain)
			{
				comp.Delete();
			}



			// Fin du PROCESSUS 2

			// PROCESSUS 3-Attribution du calque “divers” aux corps du principal
			Layer lay = doc.GetLayer("divers");
			if (lay == null)
			{
				lay = Layer.Create(doc, "divers", Color.Blue);
			}
			// fin du PROCESSUS 3

			//PROCESSUS 4 - identification des corps soudés : Création du composant et 
			//création de la pièce et copie des corps sur la nouvelle pièce 
			ICollection<DesignBody> tousCorps = p.Bodies;
			ICollection<DesignFace> Faces = null;
			ICollection<DesignEdge> Edges = null;

			List<double> attributeMaster = new List<double>();
			double A = 0;
			double F = 0;
			double B = 0;

			//On boucle l'ensemble des corps dans le document
			foreach (DesignBody diese in tousCorps)
			{
				if (diese.Layer.Name.ToString() == "divers")
				{ continue; }
				//On crée une pièce et un composant pour chaque corps
				Part newPart = Part.Create(doc, diese.Name);
				Component compy = Component.Create(p, newPart);
				//Identification des tubes, ils seront rechercher dans les ensembles sur le layer "tube"
				//Utilisation de l'identifiant "classification" valeur "poutre"
				if (diese.Layer.Name.ToString() == "tube")
				{
					CustomPartProperty.Create(compy.Content.Master, "classification", "tube");
				}
				DesignBody body3 = DesignBody.Create(newPart, diese.Name, diese.Shape.Copy());
				diese.Layer = lay;     // Attribution du calque
				List<IDocObject> objets = new List<IDocObject>();
				objets.Add(diese);
				//extraction des edges les plus longs
				Edges = diese.Edges;
				A = Edges.Count;
				Faces = diese.Faces;
				F = Faces.Count;
				B = diese.Shape.Volume;
				double le = 0;
				DesignEdge edge = null;
				DesignEdge edge1 = null;
				ICollection<DesignFace> Faces1 = diese.Faces;
				double arf = 0;
				DesignFace arf2 = null;
				Direction dir1 = Direction.DirX;
				Direction dir2 = Direction.DirY;
				foreach (DesignEdge E1 in Edges)
				{
					double taille = E1.Shape.Length;
					if (taille > le)
					{
						le = taille;
						edge = E1;
					}
				}



				foreach (DesignFace F1 in Faces1)
				{
					double areaBody = F1.Shape.Area;
					if (areaBody > arf)
					{
						arf = areaBody;
						arf2 = F1;
					}
				}

				attributeMaster.Clear();
				attributeMaster.Add((int)A);
				attributeMaster.Add((int)F);
				attributeMaster.Add(Math.Round(@B, 6));  // nombre de décimal pour comparaison (2 ce n'est pas assez car si faux positif)
				attributeMaster.Add(Math.Round(le, 5));

				// l'orientation des composants poteaux et traverses identifiés sera modifiée pour les cylindres et cubes soudés
				if (edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Circle") //edge le plus long est un cercle


				{
					if (arf2.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Cylinder")
						// créer un processus si la face la plus longue n'est pas un cylindre

					{
						//déterminant sa position en fonction du cercle du corps
						ICollection<DesignFace> Faces5 = edge.Faces;
						foreach (DesignFace Cy in Faces5)
						{
							if (Cy.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Cylinder")
							{ continue; }
							else
							{
								if (Cy.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
								{
									arf2 = Cy;
									Frame cyl1 = arf2.Shape.GetGeometry<Cylinder>().Frame;
									dir1 = cyl1.DirX;
									dir2 = cyl1.DirY;
								}


							}
						}
					}
					if (arf2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder") // face la plus long est un cylindre=>arf2
					{
						Frame cyl = arf2.Shape.GetGeometry<Cylinder>().Frame;
						dir1 = cyl.DirX;//on attribut au body la direction de la face du cylindre le plus long
						dir2 = cyl.DirY;


					}




				}
				if (edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")//edge le plus long est une ligne










				{        //déterminant sa position en fonction de la demi droite
					SurfaceEvaluation sfval = arf2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
					Point point = sfval.Point;
					dir1 = sfval.Normal.UnitVector.Direction;
					dir2 = edge.Shape.GetGeometry<Line>().Direction;

				}

				if (edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Ellipse")//edge le plus long est une ellipse
				{                                                                             //déterminant sa position en fonction de l'ellipse
					if (arf2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
					{
						Frame cyl1 = arf2.Shape.GetGeometry<Cylinder>().Frame;
						dir1 = cyl1.DirX;
						dir2 = cyl1.DirY;
					}
				}

				if (edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralCurve")
				{                                                                             // edge le plus long est des splines, procédure à appliquer pour les laveuse
					if (arf2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
					{
						Frame cyl1 = arf2.Shape.GetGeometry<Cylinder>().Frame;
						dir1 = cyl1.DirX;
						dir2 = cyl1.DirY;
					}
				}









				window.ActiveContext.Selection = objets;     // Le programme déclare le(s) corps sélectionné(s)




				//DEBUT DE CERTAINES DES INFO NECESSAIRE DANS LE PROCESSUS 5
				MassProperties propriete = diese.MassProperties;
				Point point2 = propriete.PrincipleAxes.Origin;
				Frame frame = Frame.Create(point2, dir1, dir2);







				// PROCESSUS 5 (C'est le processus) - Permet la fabrique pour chaque body un composant bien orienté
				ICollection<DesignBody> bodies3 = p.Bodies;
				foreach (DesignBody orig in bodies3)
				{
					if (orig.Layer.Name.ToString() == "divers")
					{ continue; }

					List<IDocObject> Objects = new List<IDocObject>();
					objets.Clear();
					objets.Add(orig);
					double A2 = 0;
					double F2 = 0;
					double B2 = 0;
					A2 = orig.Edges.Count;
					F2 = orig.Faces.Count;
					B2 = orig.Shape.Volume;
					ICollection<DesignEdge> Edges1 = orig.Edges;
					ICollection<DesignFace> Faces2 = orig.Faces;
					double le2 = 0;
					DesignEdge edge2 = null;

					// Listage des prop1et 2
					foreach (DesignEdge E2 in Edges1)
					{
						double taille2 = E2.Shape.Length;
						if (taille2 > le2)
						{
							le2 = taille2;
							edge2 = E2;
						}
					}
					double arf3 = 0;
					DesignFace arf4 = null;

					foreach (DesignFace F3 in Faces2)
					{
						double areaBody2 = F3.Shape.Area;
						if (areaBody2 > arf3)
						{
							arf3 = areaBody2;
							arf4 = F3;
						}
					}







					List<double> attributeMaster2 = new List<double>();
					attributeMaster2.Clear();
					attributeMaster2.Add((int)A2);
					attributeMaster2.Add((int)F2);
					attributeMaster2.Add(Math.Round(B2, 6));
					attributeMaster2.Add(Math.Round(le2, 5));
					bool atest = attributeMaster.SequenceEqual(attributeMaster2);
					if (atest == true)
					{
						orig.Layer = lay;
						Direction dir11 = Direction.DirX;
						Direction dir22 = Direction.DirY;


						if (edge2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Circle")

						{
							if (arf4.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder") //face la plus longue doit être un cylindre=>arf4
							{
								Frame cyl1 = arf4.Shape.GetGeometry<Cylinder>().Frame;
								dir11 = cyl1.DirX;//on attribut au body la direction de la face du cylindre le plus long
								dir22 = cyl1.DirY;

							}
							else if (arf4.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Cylinder")
							{
								ICollection<DesignFace> Faces4 = edge2.Faces;
								foreach (DesignFace Cylr in Faces4)
								{
									if (Cylr.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Cylinder")
									{ continue; }
									else
									{
										if (Cylr.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
										{
											arf4 = Cylr;
											Frame cyl = arf4.Shape.GetGeometry<Cylinder>().Frame;
											dir11 = cyl.DirX;
											dir22 = cyl.DirY;
										}
									}
								}
							}

						}
						if (edge2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")//edge le plus long est une demi droite
						{        //déterminant sa position en fonction de la demi droite
							SurfaceEvaluation sfval2 = arf4.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
							Point point3 = sfval2.Point;
							dir11 = sfval2.Normal.UnitVector.Direction;
							dir22 = edge2.Shape.GetGeometry<Line>().Direction;


						}

						if (edge2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Ellipse")//edge le plus long est une ellipse
						{                                                                             //déterminant sa position en fonction de l'ellipse
							if (arf4.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
							{
								Frame cyl1 = arf4.Shape.GetGeometry<Cylinder>().Frame;
								dir11 = cyl1.DirX;
								dir22 = cyl1.DirY;
							}


						}

						if (edge2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralCurve")
						{                                                                             //edge le plus long est des splines
							if (arf4.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
							{
								Frame cyl1 = arf4.Shape.GetGeometry<Cylinder>().Frame;
								dir11 = cyl1.DirX;
								dir22 = cyl1.DirY;
							}
						}


						window.ActiveContext.Selection = objets;     // Le programme déclare le(s) corps sélectionné(s)

						MassProperties propriete2 = orig.MassProperties;
						Point point4 = propriete2.PrincipleAxes.Origin;
						Frame frame2 = Frame.Create(point4, dir11, dir22);


						//proc 6 On procède à la modification des balises des body d'origine
						Matrix matrix = Matrix.CreateMapping(frame);
						Matrix matrix2 = Matrix.CreateMapping(frame2);

						Body body4 = diese.Shape.Copy();//Création du corps repère pour la fabrique
						body4.Transform(matrix.Inverse);
						body4.Transform(compy.Placement);
						body4.Transform(matrix2);
						Body body5 = body4.Copy();
						Body body6 = orig.Shape.Copy();

						Body body7 = body6.Copy();

						List<Body> acorps1 = new List<Body>();
						acorps1.Add(body6);
						body4.Fuse(acorps1);
						bool test = body4.IsManifold;
						MessageBox.Show(test.ToString());
						if (test == true & body4.PieceCount > 1)
						{
							MessageBox.Show("le composant contient plusieurs pièces");
						}
						if (test == true & body4.PieceCount == 1)
						{
							
							MessageBox.Show("composant bien aligné ! - tu es trop fort");
							//Débuter l'opération de fabrique et ajout balise sur pièce
							Component composant = Component.Create(p, compy.Template);
							composant.Transform(compy.Placement);
							composant.Transform(matrix.Inverse);

							composant.Transform(matrix2);
							//fin de l'opération

						}

						else if (test == false)
						{
							bool test2 = false;
							int angle = 0;
							foreach (int i in Enumerable.Range(1, 4)) //4 cas de figure

							{
								if (test2 == false)
								{
									angle++;
									ICollection<Body> bodies4 = new List<Body>();
									bodies4.Add(body7.Copy());
									Body body9 = body5.Copy();
									body9.Transform(Matrix.CreateRotation(Line.Create(point4, dir11), ((Math.PI / 180) * (90 * i))));
									body9.Fuse(bodies4);
									test2 = body9.IsManifold;
								}
							}

							if (test2 == false)
							{
								angle = 0;
								foreach (int i in Enumerable.Range(1, 4))

								{
									if (test2 == false)
									{
										angle++;
										ICollection<Body> bodies5 = new List<Body>();
										bodies5.Add(body7.Copy());
										Body body10 = body5.Copy();
										body10.Transform(Matrix.CreateRotation(Line.Create(point4, dir11), ((Math.PI / 180) * (90 * i))));
										body10.Fuse(bodies5);
										test2 = body10.IsManifold;
										if (test2 == false)
										{
											ICollection<Body> decomposition = new List<Body>();
											decomposition = body10.SeparateNonManifold();
											foreach (Body solides in decomposition)
											{
												if (solides.IsClosed)
												{
													if (Math.Round(solides.Volume, 6) == Math.Round(diese.Shape.Copy().Volume, 6))
													{
														test2 = true;
														break;
													}
												}

											}
										}
									}
								}

							}



							if (test2 == true)
							{
								Component composant1 = Component.Create(p, compy.Template);//composant corrigé par rapport à l'orientation
																						   //on recuse la transformation initiale pour l'amener au même placement
																						   //On applique le sym de rotation 
																						   //construire le comp à l'aide du templat
								composant1.Transform(compy.Placement);
								composant1.Transform(matrix.Inverse);
								composant1.Transform(matrix2);
								composant1.Transform(Matrix.CreateRotation(Line.Create(point4, dir11), ((Math.PI / 180) * (90 * angle))));

							}


							else if (test2 == false)
							{
								MessageBox.Show("composant mal aligné! - Pièce symétrique ? ");
								//Ces pièces sont exclues de la suppression
								Bodies.Remove(orig);
							}



						}

					}


					else
					{
						continue;
					}




				}

				//Fin PROCESSUS 5
			}
			foreach (DesignBody body in Bodies)// On supprime tous les body segmentés
			{
				body.Delete();
			}

			Command.Execute("Weldments_v25r1.NomenclaturePartWeldmentC");

			Command.Execute("Weldments_v25r1.ClassifyScript");
		}
		//fin de la fonction


    }

}
