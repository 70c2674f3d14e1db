#region Using directives

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using System.Collections.Generic;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;

using System.Windows.Forms;

using System.IO;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
	internal class InsertCorniereRectangleProfilValidateCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.InsertCorniereRectangleProfilValidate";

		public InsertCorniereRectangleProfilValidateCapsule()
			: base(CommandName,
			 Resources.InsertCorniereRectangleProfilValidateText,
			 Resources.InsertSquareProfilValidateImage,
			 Resources.InsertCorniereRectangleProfilValidateHint)
		{ }
		protected override void OnUpdate(Command command)
		{
			Window window = Window.ActiveWindow;
		}


		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			InsertCorniereRectangleProfilValidate();
		}



		private static void InsertCorniereRectangleProfilValidate()
		{
			Document doc = Window.ActiveWindow.Document;
			Window window = Window.ActiveWindow;
			Part part = window.Document.MainPart;

			WriteBlock.ExecuteTask(CommandName, (Task)(() =>
			{
				//récupération de l'objet sélectionné 
				ICollection<IDocObject> selection = new List<IDocObject>(window.ActiveContext.GetSelection<IDesignCurve>()); ;

				//creation du calque qui contiendra les pièces de tube 
				Layer colorTubeLayer = doc.GetLayer("tube");
				System.Drawing.Color Blanc = Settings.Default.CB_colorText;
				if (colorTubeLayer == null)
				{
					colorTubeLayer = Layer.Create(doc, "tube", Blanc);
				}

				List<IDocObject> listObjectBrowser = new List<IDocObject>();
				List<ITrimmedCurve> listEdgeBrowser = new List<ITrimmedCurve>();

				//Extrusion au niveau
				if (selection.Count > 0 && (InsertCorniereRectangleBalayageComboBox.Command.Text == "Oui" ||
					InsertCorniereRectangleBalayageComboBox.Command.Text == "Yes"))
				{
					foreach (var item in selection)
					{
						listEdgeBrowser.Add(((IDesignCurve)item).Shape);
					}
					Window.ActiveWindow.ActiveContext.Selection = null;

					//récupération du point de départ et du point d'arrivé
					Point start = listEdgeBrowser[0].StartPoint;
					Point end = listEdgeBrowser[0].EndPoint;

					//récupération du sense de la ligne
					CurveEvaluation startEval = listEdgeBrowser[0].Geometry.ProjectPoint(start);
					Direction direction = listEdgeBrowser[0].IsReversed ? -startEval.Tangent : startEval.Tangent;

					//création de l'origine
					Frame origin = Frame.Create(start, direction);

					//définition du tube à importer
					string projectPath = Settings.Default.folderPerso;
					string cornierePath = projectPath + @"/profil_standard/corniere_rectangle/" + InsertCorniereRectangleProfilComboBox.Command.Text + ".stp";

					//définition du type d'import autorisé dans le stp
					ImportOptions io = ImportOptions.Create();
					io.ImportCurves = true; //autorise l'import de courbes

					//import du tube
					IComponent cornierePart = Component.CreateFromFile(part, cornierePath, io);
					CustomPartProperty.Create(cornierePart.Content.Master, "classification", "tube");

					//déplacement du tube en fonction de l'origine de la corniere
					Matrix matrix5 = Matrix.CreateMapping(origin);
					cornierePart.Transform(matrix5);


					//deletion de tous les solides de la cornière pour renvoyer le profil
					ICollection<IDesignBody> bodies = cornierePart.Content.Bodies;
					ICollection<IDesignEdge> allDesignEdge = null;
					foreach (IDesignBody db in bodies)
					{
						allDesignEdge = db.Edges;
					}

					List<ITrimmedCurve> allListDesignEdge = new List<ITrimmedCurve>();
					foreach (IDesignEdge des in allDesignEdge)
					{
						allListDesignEdge.Add(des.Shape);
					}

					foreach (IDesignBody db in bodies)
					{
						db.Delete();
					}

					//création du profil de la gamme
					Plane data = Plane.Create(origin);
					Profile profile = new Profile(data, allListDesignEdge);

					//création du solide selon la trajectoire de la ligne passée en paramètre
					Body body = Body.SweepProfile(profile, listEdgeBrowser);

					//création du corps pour faire apparaître le tube dans le browser
					DesignBody db2 = DesignBody.Create(cornierePart.Content.Master, "solid", body);
					db2.Layer = colorTubeLayer;

					//déplacement du tube calculé précédemment
					ICollection<ICoordinateSystem> collectionCS = cornierePart.Content.CoordinateSystems;


					List<Frame> frameCS = new List<Frame>();
					foreach (ICoordinateSystem csb in collectionCS)
					{
						frameCS.Add(csb.Frame);
					}
					Matrix matrix1 = Matrix.CreateMapping(frameCS[0]);
					db2.Transform(matrix1.Inverse);

				}

				//sans balayage
				if (InsertCorniereRectangleBalayageComboBox.Command.Text == "Non" ||
					InsertCorniereRectangleBalayageComboBox.Command.Text == "No")
				{

					foreach (IDesignCurve element in selection)
					{
						listEdgeBrowser.Clear();

						//récpération de l'objet du browser
						listEdgeBrowser.Add(element.Shape);
						Window.ActiveWindow.ActiveContext.Selection = null;

						//récupération du point de départ et du point d'arrivé
						Point start = element.Shape.StartPoint;
						Point end = element.Shape.EndPoint;

						//récupération du sense de la ligne
						CurveEvaluation startEval = element.Shape.Geometry.ProjectPoint(start);
						Direction direction = element.Shape.IsReversed ? -startEval.Tangent : startEval.Tangent;

						//création de l'origine
						Frame origin = Frame.Create(start, direction);

						//définition du tube à importer
						string projectPath = Settings.Default.folderPerso;
						string cornierePath = projectPath + @"/profil_standard/corniere_rectangle/" + InsertCorniereRectangleProfilComboBox.Command.Text + ".stp";

						//définition du type d'import autorisé dans le stp
						ImportOptions io = ImportOptions.Create();
						io.ImportCurves = true; //autorise l'import de courbes

						//import du tube
						IComponent cornierePart = Component.CreateFromFile(part, cornierePath, io);
						CustomPartProperty.Create(cornierePart.Content.Master, "classification", "tube");

						//déplacement du tube en fonction de l'origine de la corniere
						Matrix matrix5 = Matrix.CreateMapping(origin);
						cornierePart.Transform(matrix5);


						//deletion de tous les solides de la cornière pour renvoyer le profil
						ICollection<IDesignBody> bodies = cornierePart.Content.Bodies;
						ICollection<IDesignEdge> allDesignEdge = null;
						foreach (IDesignBody db in bodies)
						{
							allDesignEdge = db.Edges;
						}

						List<ITrimmedCurve> allListDesignEdge = new List<ITrimmedCurve>();
						foreach (IDesignEdge des in allDesignEdge)
						{
							allListDesignEdge.Add(des.Shape);
						}

						foreach (IDesignBody db in bodies)
						{
							db.Delete();
						}

						//création du profil de la gamme
						Plane data = Plane.Create(origin);
						Profile profile = new Profile(data, allListDesignEdge);

						//création du solide selon la trajectoire de la ligne passée en paramètre
						Body body = Body.SweepProfile(profile, listEdgeBrowser);

						//création du corps pour faire apparaître le tube dans le browser
						DesignBody db2 = DesignBody.Create(cornierePart.Content.Master, "solid", body);
						db2.Layer = colorTubeLayer;

						//déplacement du tube calculé précédemment
						ICollection<ICoordinateSystem> collectionCS = cornierePart.Content.CoordinateSystems;


						List<Frame> frameCS = new List<Frame>();
						foreach (ICoordinateSystem csb in collectionCS)
						{
							frameCS.Add(csb.Frame);
						}
						Matrix matrix1 = Matrix.CreateMapping(frameCS[0]);
						db2.Transform(matrix1.Inverse);

					}

				}
				Command.Execute("Weldments_v25r1.InsertCorniereRectangleProfil");
			}));

		}

	}
}
