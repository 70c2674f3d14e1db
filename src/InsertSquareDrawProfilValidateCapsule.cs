/*
 * Reads a size such as "40x20" from the end of the profile combo box text. For each selected
 * design curve, it sweeps a hollow rectangular section along the curve into a new part, placed as
 * a component of the main part. The section lies on a plane through the curve's start point,
 * normal to the line from start to end. Its outer rectangle has the parsed size, and its inner one
 * is 0.004 smaller in each direction, which leaves a 0.002 wall per side. Message boxes show
 * intermediate values as the code runs.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
	internal class InsertSquareDrawProfilValidateCapsule : CommandCapsule
	{
		public const string CommandName = Plugin.InternalName + ".InsertSquareDrawProfilValidate";

		public InsertSquareDrawProfilValidateCapsule() 
			: base( CommandName,
			Resources.InsertSquareProfilValidateText, 
			Resources.InsertSquareProfilValidateImage, 
			Resources.InsertSquareProfilValidateHint )
		{
		}

		protected override void OnUpdate( Command command )
		{
			Window window = Window.ActiveWindow;
		}

		protected override void OnExecute( Command command, ExecutionContext context, Rectangle buttonRect )
		{
			InsertSquareProfilValidate();
		}

		private static void InsertSquareProfilValidate()
		{
			Document document = Window.ActiveWindow.Document;
			Window window = Window.ActiveWindow;

			Part mystand = window.Document.MainPart;
			string text = InsertSquareProfilComboBox.Command.Text;
			int number = text.LastIndexOf(' ') + 1; // la taille suit le nom du profil, s'il y en a un
			// For "Tube 40x20", the last space is at index 4, so the substring is "40x20". With no
			// space, LastIndexOf returns -1 and the whole text is kept.
			string substring = text.Substring(number);

            MessageBox.Show(text);
            MessageBox.Show(substring);

			char[] delimiterChars = { 'x' };

			string[] words = substring.Split(delimiterChars);

            foreach (string i in words)
                MessageBox.Show(i);

            // Splitting on 'x' gives "40" and "20", which are parsed in the current culture and
            // scaled to 0.04 and 0.02. Text with no 'x', or with a non-numeric part, throws here.
            double length = double.Parse(words[0]) * 0.001;
			double width = double.Parse(words[1]) * 0.001;

            MessageBox.Show(length.ToString());

			ICollection<IDocObject> selection = window.ActiveContext.Selection;

			Layer layer = document.GetLayer("tube");

			Color colorFildefer = Settings.Default.CB_colorText;
		   
			// The "tube" layer is created with the configured colour only when the document lacks
			// it.
			if ( layer == null )
			{
				layer = Layer.Create( document, "tube", colorFildefer );
			}
		   
			List<ITrimmedCurve> itc = new List<ITrimmedCurve>();
			foreach ( IDocObject selectedObject in selection )
			{
				IDesignCurve designCurve = selectedObject as IDesignCurve;
				if ( designCurve == null )
					continue;
				// The path list is reset for each curve, so each sweep follows only its own curve.
				itc.Clear();
				itc.Add( designCurve.Shape );
				Window.ActiveWindow.ActiveContext.Selection = null;

				Point firstPoint = itc[ 0 ].StartPoint;
				Point lastPoint = itc[ 0 ].EndPoint;

				// The plane normal follows the chord from the start point to the end point. On a
				// curved path, the section is therefore square to the chord, not necessarily to
				// the curve's start tangent.
				Line lineProfile = Line.CreateThroughPoints( firstPoint, lastPoint );
				Direction dir = lineProfile.Direction;
				Frame profilFrame = Frame.Create( firstPoint, dir );

				// Each selected curve gets its own new part and component under the main part.
				Part partProfil = Part.Create(document, "mypart");
				IComponent compProfil = Component.Create(mystand, partProfil);

				List<ITrimmedCurve> reverseCurveList = new List<ITrimmedCurve>();

                MessageBox.Show("1");

                Plane profilPlane = Plane.Create( profilFrame );
				RectangleProfile mybox1 = new RectangleProfile( profilPlane, length, width );
				RectangleProfile mybox2 = new RectangleProfile( profilPlane, 0.036, 0.036 );

				foreach ( ITrimmedCurve edge in mybox1.Boundary )
				{
					reverseCurveList.Add(edge);
				}

				// The inner boundary is added after the outer one, and both loops go into one
				// profile, so the swept section is a ring rather than a solid rectangle.
				foreach ( ITrimmedCurve edge in new RectangleProfile( profilPlane, length - 0.004, width - 0.004 ).Boundary )
				{
					reverseCurveList.Add( edge );
				}

				Profile profil = new Profile( profilPlane, reverseCurveList );

                MessageBox.Show("2");

                Body faceBody = Body.SweepProfile( profil, itc );
				DesignBody designBody = DesignBody.Create( partProfil, "solid", faceBody );
			}
		}
	}

}
