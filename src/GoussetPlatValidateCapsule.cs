#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using static SpaceClaim.Api.V22.Application;
using SpaceClaim.AddInLibrary;
using Environment = SpaceClaim.Api.V22.Environment;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Command = SpaceClaim.Api.V22.Command;
using Window = SpaceClaim.Api.V22.Window;
using SpaceClaim.Api.V22.Examples.Properties;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    class GoussetPlatValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.GoussetPlatValidate";
        /// <summary>
        /// Create the command capsule to be used to help create a command.
        /// </summary>
        public GoussetPlatValidateCapsule()
            : base(CommandName,
            Resources.GoussetValidateText,
            Resources.Validate,
            Resources.GoussetValidateHint)
        {
        }

        /// <summary>
        /// Called by the system whenever the control that was created for this command capsule needs to be updated.
        /// The update may be a result of something being changed via the user interface or by a change in data state.
        /// This virtual method may be overridden to provide the task you want to execute when this occurs.
        /// </summary>
        /// <param name="command">Passed in is the instance of the command you are creating. Available actions
        /// you may take are to rename the command, change its text and more.</param>
        protected override void OnUpdate(Command command)
        {
            // Enable the Validate button when two faces are selected
            command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.GetAllSelectedIDesignFaces().Count == 2;
        }

        /// <summary>
        /// Called by the system whenever this command capsule has been activated. A command
        /// capsule is activated when its command control has been placed on the user interface
        /// and the user chooses that control (a mouse click) or through a shortcut key path.
        /// This method may be overridden to provide the task you want to execute when this occurs.
        /// </summary>
        /// <param name="command">Passed in is the instance of the command you are creating. Available actions
        /// you may take are to rename the command, change its text and more.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="buttonRect">
        /// Rectangular bounds of the button (in screen coordinates) that was pressed to execute the command, or Empty
        /// if the command was executed without a button press (menu item, hot key, etc.).
        /// </param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            GoussetPlatValidate();
        }

        private static void GoussetPlatValidate()
        {
            var window = Window.ActiveWindow;

            WriteBlock.ExecuteTask(CommandName, () =>
            {
                if (window == null)
                    return;

                var part = window.Document.MainPart;
                Debug.Assert(part != null, "part != null");

                var gousset_length = GoussetPlatLengthSpinBox.Value / 1000;
                var gousset_length2 = GoussetPlatLength2SpinBox.Value / 1000;
                var gousset_ep = GoussetPlatEpSpinBox.Value / 1000;
                var gousset_chanfrein = GoussetPlatChanfreinSpinBox.Value / 1000;
                var gousset_retour = GoussetPlatRetourSpinBox.Value / 1000;

                var window_active = Window.ActiveWindow;

                var docObjects1 = window_active.ActiveContext.Selection;
                var designobjectlist = new List<IDocObject>();


                foreach (IDocObject docObject in docObjects1)
                {
                    if (docObject is IDesignFace)
                        designobjectlist.Add(docObject);
                }

                var face1 = designobjectlist[0] as IDesignFace;
                var face2 = designobjectlist[1] as IDesignFace;
                var plane1 = face1.Shape.GetGeometry<Plane>();
                var plane2 = face2.Shape.GetGeometry<Plane>();
                if (plane1 == null || plane2 == null)
                    return;
                var directioncrosplanes = Direction.Cross(plane1.Frame.DirZ,plane2.Frame.DirZ);

                var surface1 = face1.Shape.GetGeometry<Surface>();
                var surface2 = face2.Shape.GetGeometry<Surface>();

                var intersectioncurves = surface1.IntersectSurface(surface2).Curves;

                var point = Point.Origin;

                foreach (var curve in intersectioncurves)
                {
                    var evaluated = ((ICurveShape)curve).Geometry.Evaluate((curve.Bounds.Start + curve.Bounds.End) / 2);
                    point = evaluated.Point;
                }
                

                var evaluated1 = ((ISurfaceShape)face1.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                var directionnormal = evaluated1.Normal.UnitVector.Direction;

                var evaluated2 = ((ISurfaceShape)face2.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                var directionnormal2 = evaluated2.Normal.UnitVector.Direction;

                // Adjust directions based on the Reverse state of the faces
                bool faceIsReversed = face1.Shape.IsReversed;
                bool faceIsReversed2 = face2.Shape.IsReversed;

                if (faceIsReversed)
                {
                    directionnormal = -directionnormal;
                }

                if (faceIsReversed2)
                {
                    directionnormal2 = -directionnormal2;
                }

                var linenormalchanfrein = Line.Create(point, directionnormal);
                var linenormalchanfrein2 = Line.Create(point, directionnormal2);

                var segmentnormalchanfrein = CurveSegment.Create(linenormalchanfrein, Interval.Create(gousset_chanfrein, gousset_length));
                var segmentnormalchanfrein2 = CurveSegment.Create(linenormalchanfrein2, Interval.Create(gousset_chanfrein, gousset_length2));

                var linenormalretour = Line.Create(segmentnormalchanfrein.EndPoint, directionnormal2);
                var segmentnormalretour = CurveSegment.Create(linenormalretour, Interval.Create(0, gousset_retour));

                var linenormalretour2 = Line.Create(segmentnormalchanfrein2.EndPoint, directionnormal);
                var segmentnormalretour2 = CurveSegment.Create(linenormalretour2,Interval.Create(0, gousset_retour));

                var segmenttop = CurveSegment.Create(segmentnormalretour2.EndPoint, segmentnormalretour.EndPoint);
                var segmentsier = CurveSegment.Create(segmentnormalchanfrein.StartPoint, segmentnormalchanfrein2.StartPoint);

                var trimmedCurves = new List<ITrimmedCurve>();
                trimmedCurves.Add(segmentnormalchanfrein);
                trimmedCurves.Add(segmentnormalchanfrein2);
                trimmedCurves.Add(segmentnormalretour);
                trimmedCurves.Add(segmentnormalretour2);
                trimmedCurves.Add(segmenttop);
                trimmedCurves.Add(segmentsier);


                var frameplat = Frame.Create(point, directionnormal, Direction.Cross(Direction.Cross(directionnormal, directionnormal2), directionnormal));
                var plane = Plane.Create(frameplat);
                var profileplat = new Profile(plane, trimmedCurves);
                var extrudeplat = Body.ExtrudeProfile(profileplat, gousset_ep);

                var dirzbody = frameplat.DirZ;
                var unitvectorbody = dirzbody.UnitVector;

                var matrixzbody = Matrix.CreateTranslation(unitvectorbody * (-gousset_ep / 2));
                extrudeplat.Transform(matrixzbody);


                var platgousset = DesignBody.Create(part, Resources.GoussetPlatText, extrudeplat);

                designobjectlist.Clear();
                designobjectlist.Add(platgousset);

                Window.ActiveWindow.ActiveContext.Selection = designobjectlist;

                // Trying to create a component

                ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);
                bool result = environment.RunCommand("result = ComponentHelper.MoveBodiesToComponent(Selection.GetActive())");
            }
           );


        }

    }
}
