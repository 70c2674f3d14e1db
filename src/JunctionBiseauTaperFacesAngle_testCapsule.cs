/*
 * Defines a test variant of the bevel-joint command that works through SpaceClaim script commands
 * instead of direct modeler calls. OnUpdate gates it on a genuine Cryptlex licence or trial and
 * exactly two selected items. OnExecute checks that both items are design faces and computes the
 * angle between their normals. It then runs three script lines on the current selection: it
 * offsets both items by MM(100), creates a datum plane from them, and orients the first onto the
 * second about the Z handle axis. Last, it tags both faces' masters with coupe = Biseau, which
 * makes the other two commands skip those faces when they look for reference planes.
 */
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;


namespace SpaceClaim.Api.V22.Examples
{
    class JunctionBiseauTaperFacesAngle_testCapsule : CommandCapsule
		{
			public const string CommandName = "Weldments_v25r1.JunctionBiseauTaperFacesAngle_test";
			public JunctionBiseauTaperFacesAngle_testCapsule()
				: base(JunctionBiseauTaperFacesAngle_testCapsule.CommandName, "JunctionBiseauTaperFacesAngletest", Resources.ProfilConnectBiseau, Resources.ProfilConnectBiseauHint)
			{
			}
		    
			protected override void OnInitialize(SpaceClaim.Api.V22.Command command)
			{
				command.IsEnabled = false;
			}
			
		protected override void OnUpdate(SpaceClaim.Api.V22.Command command)
		{
			// Off by default; only a passing check with two selected items turns it on.
			command.IsEnabled = false;
			  try {
              LexActivator.SetProductData("YOUR_PRODUCT_DATA");
              LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
              int isLicenseGenuine = LexActivator.IsLicenseGenuine();
              int isTrialGenuine = LexActivator.IsTrialGenuine();
              if (isLicenseGenuine == LexStatusCodes.LA_OK || isTrialGenuine == LexStatusCodes.LA_OK)
              {
                  string message = "License is activated: " + isLicenseGenuine;
                     command.IsEnabled = SpaceClaim.Api.V22.Window.ActiveWindow != null && SpaceClaim.Api.V22.Window.ActiveWindow.ActiveContext.Selection.Count == 2;
              }
              else
              {
                  string message = "License is not activated: " + isLicenseGenuine;
                  command.IsEnabled = false;
              }
            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                // Licensing exceptions are shown to the user and leave the command disabled.
                MessageBox.Show(message);
            }

			}
	
		  protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			// An active window is assumed, since OnUpdate requires one before enabling.
			Window window = Window.ActiveWindow;
			Part part = window.Document.MainPart;
    
			Debug.Assert(part != null, "part != null");

    ICollection<IDocObject> selection = window.ActiveContext.Selection;
	
		// récupération de la selection
		List<IDocObject> objects = new List<IDocObject>();
		List<IDocObject> new_objects = new List<IDocObject>();
		// Copied into a list so the first two items can be indexed.
		foreach (IDocObject selObject in selection)
        {
           objects.Add(selObject);
	
        }
		// selection 2 faces
		IDesignFace faceA = objects[0] as IDesignFace;	// plat 1
		IDesignFace faceB = objects[1] as IDesignFace;	// plat 2
		// Ends without running any script if either item is not a design face.
		if (faceA == null || faceB == null)
			return;
		
		// recupération des corps master
		IDesignBody bodyA = faceA.Parent;	
		IDesignBody bodyB = faceB.Parent;

		// recupération des composants
		IComponent componentA = objects[0].GetAncestor<IComponent>();	// recupere le composant de l'objet
		IComponent componentB = objects[1].GetAncestor<IComponent>();	// recupere le composant de l'objet

		// recupération de l'inversion des faces
		bool directionA = ((IHasTrimmedSurface)faceA).Shape.IsReversed;
		bool directionB = ((IHasTrimmedSurface)faceB).Shape.IsReversed;
	
		// recupération du sens des faces
    SurfaceEvaluation evalSurfaceA = ((ISurfaceShape)((IHasTrimmedSurface)faceA).Shape).Geometry
        .Evaluate(PointUV.Create(0, 0));	// evaluation de la shape de la face, recuperation du geometry shape, on recupere la normal de l'eval de la surface
    // Normal taken at parameter (0,0), which is the same anywhere on a plane.
    Direction dirFaceA = evalSurfaceA.Normal.UnitVector.Direction;
    SurfaceEvaluation evalSurfaceB = ((ISurfaceShape)((IHasTrimmedSurface)faceB).Shape).Geometry
        .Evaluate(PointUV.Create(0, 0));
    Direction dirFaceB = evalSurfaceB.Normal.UnitVector.Direction;

	// angle entre les faces
		double orientationRad = AddInHelper.AngleBetween(dirFaceA ,dirFaceB);
	// converion de l'angle en degree
	double oriantatioDegree = orientationRad*180/Math.PI;

// Angles above a right angle are folded back; e.g. 2π/3 becomes |π/2 − 2π/3| = π/6.
if(orientationRad > Math.PI/2)
{orientationRad = Math.Abs(Math.PI/2-orientationRad);
}
// One script environment runs all three commands in turn.
var offsetFaceA000 = ScriptEnvironment.GetOrCreate(false);
 // Each script reads Selection[0] and Selection[1] from the active context at the moment it runs,
 // so the selection is cleared only after the scripts.
 var result = offsetFaceA000.RunCommand("result = OffsetFaces.Execute(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]) + Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), MM(100), Direction.Zero,OffsetFaceOptions())");
   var result1 = offsetFaceA000.RunCommand("result = DatumPlaneCreator.Create(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]) + Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), True, None)");
 // Orients the first selected item onto the second, using a frame built from the first, about the
 // Z handle axis.
 var result2 = offsetFaceA000.RunCommand("result = Move.OrientTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]), Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), Move.CreateFrame(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0])), HandleAxis.Z, MoveOptions())");
	
	((DocObject)faceA.Master).SetTextAttribute("coupe", "Biseau");
 ((DocObject)faceB.Master).SetTextAttribute("coupe", "Biseau");

// Cleared last because the scripts read the selection; with zero items, OnUpdate then disables the
// command.
Window.ActiveWindow.ActiveContext.Selection = null;
		}

			/// <summary>
			/// Selected faces of the active window, or an empty array when no window is open.
			/// </summary>
			private static ICollection<IDesignFace> SelectedFace
			{
				get
				{
					
					Window window = Window.ActiveWindow;
					return window != null
						? window.ActiveContext.GetSelection<IDesignFace>()
						: new IDesignFace[0];
				}
			}
		
		
		}


}
