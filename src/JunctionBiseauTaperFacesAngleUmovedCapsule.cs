/*
 * Defines a variant of the bevel-joint command that tapers and offsets two selected planar faces,
 * one on each body. Licensing and enabling in OnUpdate follow the same rule: a genuine Cryptlex
 * licence or trial plus exactly two selected items. OnExecute differs in how it picks each body's
 * reference plane. Among planar faces without a 'coupe' attribute, it takes the one with the
 * largest area rather than the one farthest from the other selected face. Each selected face is
 * then tapered by minus half the angle between the normals about that plane, and offset by half
 * the remaining gap.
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
    class JunctionBiseauTaperFacesAngleUmovedCapsule : CommandCapsule
		{
			public const string CommandName = "Weldments_v25r1.JunctionBiseauTaperFacesAngleUmoved";
			public JunctionBiseauTaperFacesAngleUmovedCapsule()
				: base(JunctionBiseauTaperFacesAngleUmovedCapsule.CommandName, "JunctionBiseauTaperFacesAngleUmoved", Resources.ProfilConnectBiseau, Resources.ProfilConnectBiseauHint)
			{
			}
		    
			protected override void OnInitialize(SpaceClaim.Api.V22.Command command)
			{
				command.IsEnabled = false;
			}
			
		protected override void OnUpdate(SpaceClaim.Api.V22.Command command)
		{
			// Disabled first, so a failed check or a caught exception leaves it off.
			command.IsEnabled = false;
			  try {
              LexActivator.SetProductData("YOUR_PRODUCT_DATA");
              LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
              int isLicenseGenuine = LexActivator.IsLicenseGenuine();
              int isTrialGenuine = LexActivator.IsTrialGenuine();
              // A valid licence or trial enables the command only if a window is open and exactly
              // two items are selected.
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
                // Licensing errors appear in a message box, and the command stays disabled.
                MessageBox.Show(message);
            }

			}
	
		  protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			// OnUpdate enables the command only with an active window, so one is assumed here.
			Window window = Window.ActiveWindow;
			Part part = window.Document.MainPart;
    
			Debug.Assert(part != null, "part != null");

    ICollection<IDocObject> selection = window.ActiveContext.Selection;
	
		// récupération de la selection
		List<IDocObject> objects = new List<IDocObject>();
		List<IDocObject> new_objects = new List<IDocObject>();
		// Copying into a list gives index access, which ICollection lacks.
		foreach (IDocObject selObject in selection)
        {
           objects.Add(selObject);
	
        }
		// selection 2 faces
		IDesignFace faceA = objects[0] as IDesignFace;	// plat 1
		IDesignFace faceB = objects[1] as IDesignFace;	// plat 2
		// Stops before any change if either selected item is not a design face.
		if (faceA == null || faceB == null) return;
		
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
        .Evaluate(PointUV.Create(0, 0));
    // Normal taken at parameter (0,0), which is constant over a planar face.
    Direction dirFaceA = evalSurfaceA.Normal.UnitVector.Direction;
    SurfaceEvaluation evalSurfaceB = ((ISurfaceShape)((IHasTrimmedSurface)faceB).Shape).Geometry
        .Evaluate(PointUV.Create(0, 0));
    Direction dirFaceB = evalSurfaceB.Normal.UnitVector.Direction;

	// angle entre les faces
		double orientationRad = AddInHelper.AngleBetween(dirFaceA ,dirFaceB);
	// converion de l'angle en degree
	double oriantatioDegree = orientationRad*180/Math.PI;

		// These stay null when a body has no eligible face, and that stops the command before any
		// taper.
		IDesignFace TaperFaceA = null;
IDesignFace TaperFaceB = null;

		// taper face A
		ICollection<IDesignFace> facesBody = bodyA.Faces;
double surfaceMax = 0;
// Starting at zero means a face needs a positive area to be taken; the strict comparison keeps the
// first of equal-area faces.
double distanceMax = 0;
		// Picks body A's largest planar face that has no 'coupe' attribute; short edges and
		// distance to face B play no part here.
		foreach (IDesignFace face in facesBody)
	{
		
		// recupération Geometry de la face
		Surface planGeometry = ((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry;

			// si face non plane on passe a  la suivante
			if (planGeometry.GetType().Name != "Plane")		{continue; }
	
		string ChanfreinType;
		
  // Faces tagged 'coupe', such as those the test command marks, are left out.
  if (face.Master.TryGetTextAttribute("coupe", out ChanfreinType)){; continue;}
		
		// geometrie ne pas utiliser les faces autres que plane
		if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane"){continue;}

                                                            // The value compared here is the face area; e.g. a
                                                            // face of 0.02 replaces one of 0.015.
                                                            var dist1 = ((IHasTrimmedSurface) face).Shape.Area;
                                                            if(dist1 >distanceMax)
                                                            {
                                                            distanceMax = dist1;
TaperFaceA = face;
                                                            }
		
				          }

			facesBody = bodyB.Faces;
 // Reset so that body B's search, which follows the same rules, starts fresh.
 distanceMax = 0;
		foreach (IDesignFace face in facesBody)
	{
		
		// recupération Geometry de la face
		Surface planGeometry = ((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry;

			// si face non plane on passe a  la suivante
			if (planGeometry.GetType().Name != "Plane")		{continue; }
		
		string ChanfreinType;
		
if (face.Master.TryGetTextAttribute("coupe", out ChanfreinType)){; continue; }

		// geometrie ne pas utiliser les faces autres que plane
		if (((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane"){continue;}

                                                            var dist2 = ((IHasTrimmedSurface) face).Shape.Area;
                                                            if(dist2 >distanceMax)
                                                            {
                                                            distanceMax = dist2;
TaperFaceB = face;
                                                            }
				          }
// One-element lists, because TaperFaces and OffsetFaces take collections of faces.
var tab_Master = new List<SpaceClaim.Api.V22.Modeler.Face>();		  
var tab_Old = new List<SpaceClaim.Api.V22.Modeler.Face>();		  
		// ajout des faces au tableaux
		tab_Master.Add(faceA.Master.Shape);
		tab_Old.Add(faceB.Master.Shape);
		
		// Checked before any modification, so neither body is changed without the other.
		if (TaperFaceA == null || TaperFaceB == null) return;
		// application du conicisme sur les faces
	    bodyA.Original.Master.Shape.TaperFaces(tab_Master, TaperFaceA.Master.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Plane>(),-orientationRad/2); 
	    // Body B gets the same −orientationRad/2 as body A; e.g. normals π/3 apart give −π/6 for
	    // both.
	    bodyB.Original.Master.Shape.TaperFaces(tab_Old, TaperFaceB.Master.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Plane>(),-orientationRad/2);

		// calcule de la distance entre faces A et faces B
 var distBetween = ((ITrimmedGeometry)((IHasTrimmedSurface)faceA).Shape).GetClosestSeparation((ITrimmedGeometry)((IHasTrimmedSurface)faceB).Shape)
                    .Distance;
			
			// The gap is measured after the tapers, and each face moves by half of it; e.g. 0.004
			// apart gives 0.002 per face.
			bodyA.Master.Shape.OffsetFaces(tab_Master, distBetween / 2);
		bodyB.Master.Shape.OffsetFaces(tab_Old, distBetween / 2);

// An empty selection fails OnUpdate's two-item test, so the command stays disabled until two items
// are picked again.
Window.ActiveWindow.ActiveContext.Selection = null;		
		}

			/// <summary>
			/// Faces selected in the active window, or an empty array when no window is open.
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
