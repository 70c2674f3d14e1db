/*
 * Builds a triangular gusset plate between two selected planar faces. The button is enabled only
 * while exactly two design faces are selected; on execute, the leg lengths and thickness are read
 * from three spin boxes and converted from millimetres to metres. The build finds a point on the
 * faces' intersection and offsets two legs from it along the face normals. A bridge segment closes
 * the triangle, which is extruded by the thickness and centred on its plane. The new body is
 * created in the main part, made the only selection, and then moved into a component by a script
 * command.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using Geometry;
    using Extensibility;
    using Modeler;
    using Display;
    using System.Collections.Generic;
    using SpaceClaim.AddInLibrary;
    using System.Windows.Forms;
    using System;
    using Unsupported;

    class GoussetSimpleValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.GoussetSimpleValidate";

        public GoussetSimpleValidateCapsule()
            : base(CommandName, Properties.Resources.GoussetValidateText,
                    Properties.Resources.Validate, Properties.Resources.GoussetValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // 两次选择才能点击创建板子
            Window activeWindow = Window.ActiveWindow;
            command.IsEnabled = activeWindow is object && activeWindow.GetAllSelectedIDesignFaces().Count == 2;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            GoussetSimpleValidate();
        }

        private static void GoussetSimpleValidate()
        {
            Window window = Window.ActiveWindow;
            // All model changes, including the final script call, run inside this write block
            // under the command name.
            WriteBlock.ExecuteTask(CommandName, () =>
            {
                if (window is null)
                {
                    return;
                }
                Part part = window.Document.MainPart;
                System.Diagnostics.Debug.Assert(part is object, "part != null");

                // 接受用户输入的长度和厚度，并将毫米制长度单位转为米制
                double length = GoussetSimpleLengthSpinBox.Value / 1000.0;
                // Example: spin box values 100, 50 and 10 give legs of 0.1 m and 0.05 m and a
                // thickness of 0.01 m.
                double length2 = GoussetSimpleLength2SpinBox.Value / 1000.0;
                double t = GoussetSimpleEpSpinBox.Value / 1000.0;

                Window context = Window.ActiveWindow;
                ICollection<IDocObject> selection = context.ActiveContext.Selection;

                List<IDocObject> list = new List<IDocObject>();
                foreach (IDocObject docObject in selection)
                {
                    if (docObject is IDesignFace)
                    {
                        list.Add(docObject);
                    }
                }

                // The code relies on the selection holding two faces, which the enabling rule in
                // OnUpdate requires.
                IDesignFace facePart1 = list[0] as IDesignFace;
                IDesignFace facePart2 = list[1] as IDesignFace;
                Plane plane1 = facePart1.Shape.GetGeometry<Plane>();
                Plane plane2 = facePart2.Shape.GetGeometry<Plane>();
                // GetGeometry<Plane> gives null for a non-planar face, so curved faces produce no
                // gusset.
                if (plane1 is null || plane2 is null)
                {
                    return;
                }
                Direction crossDirection = Direction.Cross(plane1.Frame.DirZ, plane2.Frame.DirZ);

                Surface surface1 = facePart1.Shape.GetGeometry<Surface>();
                Surface surface2 = facePart2.Shape.GetGeometry<Surface>();
                ICollection<ITrimmedCurve> curves = surface1.IntersectSurface(surface2).Curves;
                // Faces whose surfaces do not intersect give no curves, and nothing is created.
                if (curves.Count == 0)
                {
                    return;
                }
                foreach(ITrimmedCurve curve in curves)
                {
                    var boundedCurve = CurveSegment.Create(curve.GetGeometry<Curve>(), Interval.Create(0.0, 0.1));
                    ICollection<IntPoint<SurfaceEvaluation, CurveEvaluation>> intPoints = facePart1.Shape.IntersectCurve(curve);
                }
   
                Geometry.Point commonPoint = Geometry.Point.Origin;
                // Each pass overwrites the point, so when there are several curves, the midpoint
                // of the last one is kept.
                foreach (ITrimmedCurve curve in curves)
                {
                    CurveEvaluation eval = curve.Geometry.Evaluate((curve.Bounds.Start + curve.Bounds.End) / 2.0);
                    commonPoint = eval.Point;
                }
         
                //获取第一个零件的法方向
                SurfaceEvaluation eval1 = facePart1.Shape.Geometry.Evaluate(PointUV.Create(0.0, 0.0));
                Direction dir1 = eval1.Normal.UnitVector.Direction;
                //获取第二个零件的法方向
                SurfaceEvaluation eval2 = facePart2.Shape.Geometry.Evaluate(PointUV.Create(0.0, 0.0));
                Direction dir2 = eval2.Normal.UnitVector.Direction;

                bool part1Face1IsReversed = facePart1.Shape.IsReversed;
                bool part2Face1IsReversed = facePart2.Shape.IsReversed;

                // Flipping by IsReversed makes each direction follow the face's orientation rather
                // than that of its underlying surface.
                if (part1Face1IsReversed)
                {
                    dir1 = -dir1;
                }
                if (part2Face1IsReversed)
                {
                    dir2 = -dir2;
                }

                Line line1 = Line.Create(commonPoint, dir1);
                // Both legs start at the common point; a length of 0.1 ends the leg 0.1 m along
                // dir1.
                CurveSegment seg1 = CurveSegment.Create(line1, Interval.Create(0, length));
                Line line2 = Line.Create(commonPoint, dir2);
                CurveSegment seg2 = CurveSegment.Create(line2, Interval.Create(0, length2));

                Geometry.Point startPoint2 = seg1.EndPoint;
                Geometry.Point endPoint2 = seg2.EndPoint;
                CurveSegment segBridge = CurveSegment.Create(startPoint2, endPoint2);
  
                List<ITrimmedCurve> segments = new List<ITrimmedCurve>();
                segments.Add(seg1);
                segments.Add(seg2);
                segments.Add(segBridge);

                // The X axis is dir1, and the Y axis is the part of dir2 perpendicular to dir1, so
                // both legs lie in the profile plane.
                Frame frame = Frame.Create(commonPoint, dir1, Direction.Cross(Direction.Cross(dir1, dir2), dir1));
                Plane profilePlane = Plane.Create(frame);
                Profile profile = new Profile(profilePlane, segments);

                Body body = Body.ExtrudeProfile(profile, t);
          
                Direction dir = frame.DirZ;
                var vector = dir.UnitVector;
                // Extrusion grows only along +DirZ; shifting back by half the thickness centres
                // the plate, so 0.01 m moves it by -0.005 m.
                Matrix m =Matrix.CreateTranslation(vector * (-t / 2.0));
                body.Transform(m);

                DesignBody myPart = DesignBody.Create(part, Properties.Resources.GoussetSimpleText, body);
                list.Clear();
                list.Add(myPart);
                // The new body must be the active selection before the script runs, because the
                // script acts on Selection.GetActive().
                Window.ActiveWindow.ActiveContext.Selection = list;

                var scriptEnv = ScriptEnvironment.GetOrCreate(false);
                Boolean scriptSuccess = scriptEnv.RunCommand(@"result = ComponentHelper.MoveBodiesToComponent(Selection.GetActive())");
            });
        }
    }
}
