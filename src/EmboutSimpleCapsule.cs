/*
 * Provides a licence-gated command that switches the active window to a tool for picking faces,
 * whose guide shows a validate command that builds a rectangular body on the one selected planar
 * face. The body is inset from the face's two largest bounding-box extents by the gap value,
 * extruded by the thickness typed in the text box, and rounded on the edges parallel to the face
 * normal by the round value. All three inputs are scaled by 0.001 before use. The first capsule's
 * OnInitialize creates the input commands that the validate step later looks up by name, so it
 * must run before the validate command. After the body is created, it becomes the selection and a
 * script passes that selection to ComponentHelper.MoveBodiesToComponent.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.AddInLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using Point = SpaceClaim.Api.V22.Geometry.Point;

using Cryptlex;
using System.Collections.Generic;
using System.Diagnostics;

namespace SpaceClaim.Api.V22.Examples
{
	internal class EmboutSimpleCapsule : CommandCapsule
	{
		public const string CommandName = Plugin.InternalName + ".EmboutSimple";

		public EmboutSimpleCapsule() :
			base( CommandName, 
			Resources.EmboutSimpleText,
			Resources.Embout,
			Resources.EmboutSimpleHint)
		{
		}

	    /// <summary>
	    /// The command starts disabled until OnUpdate sees a valid licence. This method also
	    /// creates the gap, thickness and round commands that the options panel and the validate
	    /// step read.
	    /// </summary>
	    protected override void OnInitialize(Command command)
	    {
	        command.IsEnabled = false;
	        EmboutSimpleGapSpinBox.Initialize();
            EmboutSimpleEpTextBox.Initialize();
            EmboutSimpleRoundSpinBox.Initialize();
	    }
        
	    /// <summary>
	    /// The command is cleared first, so an exception leaves it disabled. It is enabled when
	    /// either the licence check or the trial check returns 0, so a valid trial alone is enough.
	    /// </summary>
	    protected override void OnUpdate(Command command)
		{
			command.IsEnabled = false;

			try
			{
				// Product data and id are set before either genuineness check is queried.
				LexActivator.SetProductData( "PRODUCT_DATA_PLACEHOLDER" );
				LexActivator.SetProductId( "PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER );

				int isLicenceGenuine = LexActivator.IsLicenseGenuine();
				int isTrialGenuine = LexActivator.IsTrialGenuine();
				if ( ( isLicenceGenuine == 0 ) ||  ( isTrialGenuine == 0 ) ) // 0 = LA_OK
				{
					string msg = "License is activated: " + isLicenceGenuine.ToString();
					command.IsEnabled = true;
				}
				else
				{
					string msg = "License is not activated: " + isLicenceGenuine.ToString();

					command.IsEnabled = false;
				}
			}

			catch ( LexActivatorException ex )
			{
				// An activator error is shown in a message box each time the update runs, and the
				// command stays disabled.
				string errMsg = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
				MessageBox.Show( errMsg );
			}
		}

		/// <summary>
		/// Does nothing without an active window; otherwise interaction passes to the face tool.
		/// </summary>
		protected override void OnExecute( Command command, ExecutionContext context, Rectangle buttonRect )
		{
			Window window = Window.ActiveWindow;
			if ( window == null )
				return;
			window.SetTool( new EmboutSimple() );
		}

		/// <summary>
		/// This tool only limits selection to faces and shows the validate button; the geometry
		/// comes from the validate command, not from clicks or drags.
		/// </summary>
		private class EmboutSimple : Tool
		{
			private string type;

			public EmboutSimple() : base( InteractionMode.Solid ) 
			{
			}

			public override string OptionsXml
			{
				get { return Resources.EmboutSimpleOptions; }
			}

			protected override void OnInitialize()
			{
				Reset();
				InitializeToolGuides();
			}

			/// <summary>
			/// Any object that is not a design face maps to null, so only faces can be picked.
			/// </summary>
			protected override IDocObject AdjustSelection( IDocObject docObject )
			{
				return docObject as IDesignFace;
			}

			protected override bool OnClickEvent( System.Drawing.Point cursorPos, Line cursorRay )
			{
				return false;
			}

			protected override bool OnDragEvent( System.Drawing.Point cursorPos, Line cursorRay )
			{
				return false;
			}

			private void InitializeToolGuides()
			{
				ToolGuideLayout guides = new ToolGuideLayout();

				guides.AddButton( Command.GetCommand( EmboutSimpleValidateCapsule.CommandName ) );
				SetToolGuideLayout( guides );
			}

			/// <summary>
			/// Clears any preview rendering and restores the status-bar prompt.
			/// </summary>
			private void Reset()
			{
				Rendering = null;
				StatusText = Resources.EmboutSimpleStatusText;
			}

			private void typeCommand_TextChanged( object sender, CommandTextChangedEventArgs e )
			{
			}
		}
	}

	internal class EmboutSimpleValidateCapsule : CommandCapsule
	{
		public const string CommandName = Plugin.InternalName + ".EmboutSimpleValidate";

		public EmboutSimpleValidateCapsule() 
			: base( CommandName,
			Resources.InsertTubeProfilValidateText, 
			Resources.Validate, 
			Resources.InsertTubeProfilValidateHint )
		{
		}

	    protected override void OnUpdate( Command command )
	    {
	        // Enabled only when exactly one design face is selected, which is the face
	        // EmboutSimpleValidate reads as list[0].
	        command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.GetAllSelectedIDesignFaces().Count == 1;
	    }

	    protected override void OnExecute( Command command, ExecutionContext context, Rectangle buttonRect )
		{
			EmboutSimpleValidate();
		}

		private static void EmboutSimpleValidate()
		{
			Document document = Window.ActiveWindow.Document;

			Window window = Window.ActiveWindow;

			Part mystand = window.Document.MainPart;

			// The modelling runs as one task through WriteBlock.ExecuteTask, under the command
			// name.
			WriteBlock.ExecuteTask( CommandName, 
			    new Task(() =>
			    {
			        if ( window == null )
			            return;

			        Part part = window.Document.MainPart;
			        Debug.Assert( part != null, "part != null" );

			        // The spin box values are integers; with the defaults 2 and 5, gap becomes
			        // 0.002 and round becomes 0.005.
			        double gap = EmboutSimpleGapSpinBox.Value * 0.001;
			        double epLame;
			        // Commas become points and the text is parsed with the invariant culture, so
			        // "2,5" and "2.5" both give 2.5. Text that does not parse ends the task before
			        // anything is created.
			        if ( !double.TryParse( EmboutSimpleEpTextBox.Command.Text.Replace( ',', '.' ), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out epLame ) )
			            return;
			        epLame *= 0.001;
			        double round = EmboutSimpleRoundSpinBox.Value * 0.001;


			        Window activeWindow = Window.ActiveWindow;
			        ICollection<IDocObject> selectedItems = activeWindow.ActiveContext.Selection;

			        List<IDocObject> list = new List<IDocObject>();

			        foreach (IDocObject item in selectedItems)
			        {
			            if (item is IDesignFace)
			                list.Add(item);
			        }

			        IDesignFace ideFace = list[0] as IDesignFace;

			        Point pointCenter = ideFace.Shape.GetBoundingBox(Matrix.Identity).Center;
			        // The centre of the face's UV parameter box is where the rectangle is centred
			        // on the plane.
			        PointUV pointUV = ideFace.Shape.BoxUV.Center;

			        List<double> list2 = new List<double>();

			        // The face's world bounding box sizes are sorted in descending order, and the
			        // largest two are used as width and height. For a face 0.1 by 0.05 lying in
			        // XY, the sizes 0.1, 0.05 and 0 give width 0.1 and height 0.05. These match
			        // the face sides when its edges run along world axes.
			        list2.Add(ideFace.Shape.GetBoundingBox(Matrix.Identity).Size.X);
			        list2.Add(ideFace.Shape.GetBoundingBox(Matrix.Identity).Size.Y);
			        list2.Add(ideFace.Shape.GetBoundingBox(Matrix.Identity).Size.Z);

			        list2.Sort();
			        list2.Reverse();

			        double widthFace = list2[0];
			        double heigthFace = list2[1];

			        // A face that is not planar ends the task here.
			        Plane planeFrontre = ideFace.Shape.GetGeometry<Plane>();
			        if (planeFrontre == null)
			            return;

			        // The gap is removed on both sides: 0.1 by 0.05 with gap 0.002 gives a 0.096
			        // by 0.046 rectangle.
			        Profile profile = new RectangleProfile(planeFrontre,
			            widthFace - (gap * 2), heigthFace - (gap * 2),
			            pointUV);

			        ITrimmedSurface its = ideFace.Shape;

			        // When the trimmed surface is reversed, the distance is negated, which moves
			        // the extrusion to the other side of the plane.
			        bool reverse = its.IsReversed;
			        if (reverse)
			            epLame = -epLame;


			        Body myMama = Body.ExtrudeProfile(profile, epLame);


			        List<KeyValuePair<Edge, EdgeRound>> EdgesToRound =
			    new List<KeyValuePair<Edge, EdgeRound>>();
			        FixedRadiusRound round0 = new FixedRadiusRound(round);

			        // Only straight edges parallel to the plane normal get the fixed radius; on
			        // the extruded rectangle these are its four corner edges.
			        foreach (Edge edge in myMama.Edges)
			        {
			            if (edge.Geometry is Line line && line.Direction.IsParallel(planeFrontre.Frame.DirZ))
			            {
			                EdgesToRound.Add(new KeyValuePair<Edge, EdgeRound>(edge, round0));
			            }
			        }

			        myMama.RoundEdges(EdgesToRound);


			        // The body is added to the main part under the command's display text, then
			        // made the only selection so the script acts on it alone.
			        DesignBody myDB1 = DesignBody.Create(part, Resources.EmboutSimpleText, myMama);

			        list.Clear();
			        list.Add(myDB1);

			        Window.ActiveWindow.ActiveContext.Selection = list;

			        ScriptEnvironment script = ScriptEnvironment.GetOrCreate(false);
			       bool result = script.RunCommand("result = ComponentHelper.MoveBodiesToComponent(Selection.GetActive())");

			    }) 
			);
		}
	}
}
