using System;
using System.Collections.Generic;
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

namespace SpaceClaim.Api.V22.Examples
{
	internal class InsertSquareProfilToolGuideValidateCapsule : CommandCapsule
	{
		/// <summary>
		/// The command name. Used when executing the command by macro or other command triggering
		/// methods.
		/// </summary>
		public const string CommandName = "Weldments_v25r1.InsertSquareProfilToolGuideValidate";

		/// <summary>
		/// Create a command and define the text and image you want to show on the ribbon
		/// </summary>
		public InsertSquareProfilToolGuideValidateCapsule()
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
		/// Called when the command is executed. 
		/// </summary>
		/// <param name="command">The command that is being run.</param>
		/// <param name="context">The context the command is being run in.</param>
		/// <param name="buttonRect">The location of the button the user clicked.</param>
		protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
		{
			InsertSquareProfilToolGuideValidate();
		}

		//create geometry in the design tree
		private static void InsertSquareProfilToolGuideValidate()
		{
			//get active document
			Document doc = Window.ActiveWindow.Document;

			// Get active window
			Window window = Window.ActiveWindow;

			//Get active part
			Part part = window.Document.MainPart;

			// Enumerate the selection object
			ICollection<IDocObject> docItf = window.ActiveContext.Selection;

			// reporting in the text
			MessageBox.Show(docItf.Count.ToString());

			//initialize the layer
			Layer tube = doc.GetLayer("tube");

			//get the color in the setting
			Color color = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_colorText;


			if (tube == null)
			{
				// add a new layer
				tube = Layer.Create(doc, "tube", color);
			}

			//Get spaceclaim directory folder
			string folderScdoc = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.folderPerso;

			//path where the profil is
			string profilPath = folderScdoc + "/profil_standard/tube_carre/" + InsertSquareProfilComboBox.Command.Text + ".scdoc";

			//initialisation of the .scdoc
			Document doc2 = Document.Load(profilPath);

			// extraction of the part from the profil .scdoc
			Part part2 = doc2.MainPart;

			//capture all datum Plane from the component
			ICollection<DatumPlane> datumPlanes = part2.DatumPlanes;

			//cast the datum plane collection in array to used the index linked to the collection
			DatumPlane[] arrayDatumPlane = datumPlanes.ToArray();

			// Get the curves of the first datum plane
			ICollection<DesignCurve> designCurves = arrayDatumPlane[0].Curves;

			// Generate the profile curve collection
			List<ITrimmedCurve> listCurve = new List<ITrimmedCurve>();

			//get the dimension of the profile from title of the part
			string nomOption = InsertSquareProfilComboBox.Command.Text;
			int startIndex3 = 11;
			string Newtext = nomOption.Substring(startIndex3);

			//split the tit off the part to get the dimensions of the profile
			string[] array11 = Newtext.Split('x');
			double valueZ = double.Parse(array11[0]) * 0.001;
			double valueY = double.Parse(array11[1]) * 0.001;

			// Keep the shape of the last selected curve
			foreach (IDesignCurve curve in docItf.OfType<IDesignCurve>())
			{
				listCurve.Clear();
				listCurve.Add(curve.Shape);
			}

			// clear the selection
			Window.ActiveWindow.ActiveContext.Selection = null;

			if (listCurve.Count == 0)
			{
				doc2.Close();
				return;
			}

			////get the start point of the first curve selected
			SpaceClaim.Api.V22.Geometry.Point start = listCurve[0].StartPoint;

			////get the Ending point of the first curve selected
			SpaceClaim.Api.V22.Geometry.Point dest = listCurve[0].EndPoint;

			// Create a new line to get its direction
			Line line = Line.CreateThroughPoints(start, dest);

			//get the direction of the line
			Direction direction = line.Direction;

			//build the frame impose by the previous direction
			Frame frame = Frame.Create(start, direction);


			// Create a part
			Part part9 = Part.Create(doc, "mypart");

			//create a component with the above part and attach to the main part
			Component comp = Component.Create(part, part9);

			// close the profile document once it is no longer needed
			doc2.Close();

		}
	}
}
