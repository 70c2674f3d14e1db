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
    class GoussetValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.GoussetValidate";
        /// <summary>
        /// Create the command capsule to be used to help create a command.
        /// </summary>
        public GoussetValidateCapsule()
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
            GoussetValidate();
        }

        private static void GoussetValidate()
        {
            var window = Window.ActiveWindow;

            WriteBlock.ExecuteTask(CommandName, () =>
            {
                if (window == null)
                    return;

                var part = window.Document.MainPart;
                Debug.Assert(part != null, "part != null");

                var gousset_length = GoussetLengthSpinBox.Value / 1000;
                var gousset_length2 = GoussetLength2SpinBox.Value / 1000;
                var gousset_ep = GoussetEpSpinBox.Value / 1000;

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

                var p = Window.ActiveWindow.ActiveContext.GetSelectionPoint(face1);
                if (!p.HasValue)
                    return;
                var point = p.Value;
                IDesignEdge closestEdge = null;
                double closestDistance = Double.PositiveInfinity;
                var edges = face1.Edges;

                foreach (var faceEdge in edges)
                {
                    var projectedPoint = faceEdge.Shape.ProjectPoint(point);
                    var distance = (projectedPoint.Point.Vector - point.Vector).Magnitude;
                    if (distance < closestDistance)
                    {
                        closestDistance = distance;
                        closestEdge = faceEdge;
                    }
                }

                var edge = closestEdge;
                var evaluated1 = ((ISurfaceShape)face1.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                var directionnormal = evaluated1.Normal.UnitVector.Direction;

                var evaluated2 = ((ISurfaceShape)face2.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                var directionnormal2 = evaluated2.Normal.UnitVector.Direction;


                var evaluated = ((ICurveShape)edge.Shape).Geometry.Evaluate((edge.Shape.Bounds.Start + edge.Shape.Bounds.End) / 2);
                var pedge = evaluated.Point;

                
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

                var linenormal = Line.Create(pedge, directionnormal);
                var linenormal2 = Line.Create(pedge, directionnormal2);

                var segmentnormal = CurveSegment.Create(linenormal, Interval.Create(0, gousset_length));
                var segmentnormal2 = CurveSegment.Create(linenormal2, Interval.Create(0, gousset_length2));

                var endpointnormal = segmentnormal.EndPoint;
                var endpointnormal2 = segmentnormal2.EndPoint;

                var segmenttop = CurveSegment.Create(endpointnormal, endpointnormal2);

                var trimmedCurves = new List<ITrimmedCurve>();
                trimmedCurves.Add(segmentnormal);
                trimmedCurves.Add(segmentnormal2);
                trimmedCurves.Add(segmenttop);


                var frameplat = Frame.Create(pedge, directionnormal, Direction.Cross(Direction.Cross(directionnormal, directionnormal2), directionnormal));
                var plane = Plane.Create(frameplat);
                var profileplat = new Profile(plane, trimmedCurves);
                var extrudeplat = Body.ExtrudeProfile(profileplat, gousset_ep);

                var dirzbody = frameplat.DirZ;
                var unitvectorbody = dirzbody.UnitVector;

                var matrixzbody = Matrix.CreateTranslation(-unitvectorbody*gousset_ep/2);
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
