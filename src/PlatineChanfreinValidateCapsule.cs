/*
 * Draws a chamfered rectangle on one selected planar design face. The command is enabled only
 * while exactly one design face is selected. Execution reads size values from the PlatineChanfrein
 * spin boxes, scales them to metres and builds eight points around the face's bounding-box center.
 * The points form an octagon whose corners are cut back by the distance value along both edges.
 * Each of its eight sides is added to the main part as a separate design curve. All model edits
 * run inside the task passed to WriteBlock.ExecuteTask under the command name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Examples;
using System.IO;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.AddInLibrary;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class PlatineChanfreinValidateCapsule : SpaceClaim.Api.V22.Extensibility.CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.PlatineChanfreinValidate";

        public PlatineChanfreinValidateCapsule()
                : base(CommandName, Resources.InsertTubeProfilValidateText, Resources.Validate, Resources.InsertTubeProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // Requires exactly one selected design face, matching the single face that
            // PlatineChanfreinValidate reads.
            command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.GetAllSelectedIDesignFaces().Count == 1;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            PlatineChanfreinValidate();
            
        }

        private static void PlatineChanfreinValidate()
        {
            // Window and part are captured here, before the write task, which then uses this
            // captured window.
            Document doc = SpaceClaim.Api.V22.Window.ActiveWindow.Document;
            Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
            SpaceClaim.Api.V22.Part mainPart = window.Document.MainPart;

            System.Windows.Forms.MessageBox.Show("En cours de dev...");

            // Geometry creation is wrapped in this task so it runs inside the write block named
            // after the command.
            WriteBlock.ExecuteTask(CommandName, new Task(() =>
            {
                if (window == null)
                    return;

                Part part = window.Document.MainPart;
                Debug.Assert(part != null, "part != null");


                // Spin-box integers are scaled by 0.001 into the metre units of the SpaceClaim
                // API; e.g. 150 becomes 0.15.
                double longueur = PlatineChanfreinLongueurSpinBox.Value * 0.001;
                double largeur = PlatineChanfreinLargeurSpinBox.Value * 0.001;
                double hauteur = PlatineChanfreinHauteurSpinBox.Value * 0.001;
                double distance = PlatineChanfreinDimensionSpinBox.Value * 0.001;


                // get the plane to draw on
                Plane planeToDrawOn = null;

                // The selection is copied into a List so that Find can search it.
                ICollection<IDocObject> selList = window.ActiveContext.Selection;
                List<IDocObject> iDocObject_List = new List<IDocObject>();
                foreach (IDocObject x in selList)
                {
                    iDocObject_List.Add(x);
                }
                if (iDocObject_List == null)
                {
                    planeToDrawOn = Plane.PlaneXY;
                    System.Windows.Forms.MessageBox.Show("to dev");
                }
                else
                {
                    if (iDocObject_List != null)
                        planeToDrawOn = Plane.PlaneXY;

                    // Takes the first design face in the selection; without one the task ends and
                    // nothing is created.
                    IDesignFace defDesFace = iDocObject_List.Find(o => o is IDesignFace) as IDesignFace;
                    if (defDesFace == null)
                        return;

                    // The world-space bounding-box center is the octagon's center in the two
                    // axis-aligned branches.
                    Point boundingCenter = defDesFace.Shape.GetBoundingBox(Matrix.Identity).Center;
                    PointUV centerUV = defDesFace.Shape.BoxUV.Center;
                    // Non-planar faces yield null here and end the task.
                    Plane geom = defDesFace.Shape.GetGeometry<Plane>();
                    if (geom == null)
                        return;
                    Frame geomFrame = geom.Frame;
                    // The face plane's normal, used below to choose the drawing axes.
                    Direction dirPerp = geomFrame.DirZ;

                    ITrimmedSurface testi = defDesFace.Shape;
                    bool ReversedTest = testi.IsReversed;

                    double proj = 0;
                    if (ReversedTest == false) { proj = hauteur; }
                    if (ReversedTest == true) { proj = -hauteur; }

                    Point origin = Point.Create(0, 0, 0);
                    Frame zeroFrame = Frame.Create(origin, Direction.DirX, Direction.DirY);

                    Plane refPlaneTemp = Plane.Create(zeroFrame);

                    Point p1 = Point.Origin;
                    Point p2 = Point.Origin;
                    Point p3 = Point.Origin;
                    Point p4 = Point.Origin;
                    Point p5 = Point.Origin;
                    Point p6 = Point.Origin;
                    Point p7 = Point.Origin;
                    Point p8 = Point.Origin;

                    // on Y
                    if (Math.Round(dirPerp.UnitVector.X, 0) ==0 && Math.Round(dirPerp.UnitVector.Z, 0) == 0)
                    { 
                        // Corners are cut back by distance on both edges. With longueur 0.15,
                        // largeur 0.12, distance 0.03 and the center at the origin, p1 = (0.075,
                        // 0, 0.03) and p2 = (0.045, 0, 0.06): a 45-degree cut at the +X,+Z corner.
                        p1 = Point.Create(boundingCenter.X + longueur / 2, boundingCenter.Y, boundingCenter.Z + largeur / 2 - distance);
                        p2 = Point.Create(boundingCenter.X + longueur / 2 - distance, boundingCenter.Y, boundingCenter.Z + largeur / 2);
                        p3 = Point.Create(boundingCenter.X - longueur / 2 + distance, boundingCenter.Y, boundingCenter.Z + largeur / 2);
                        p4 = Point.Create(boundingCenter.X - longueur / 2, boundingCenter.Y, boundingCenter.Z + largeur / 2 - distance);
                        p5 = Point.Create(boundingCenter.X - longueur / 2, boundingCenter.Y, boundingCenter.Z - largeur / 2 + distance);
                        p6 = Point.Create(boundingCenter.X - longueur / 2 + distance, boundingCenter.Y, boundingCenter.Z - largeur / 2);
                        p7 = Point.Create(boundingCenter.X + longueur / 2 - distance, boundingCenter.Y, boundingCenter.Z - largeur / 2);
                        p8 = Point.Create(boundingCenter.X + longueur / 2, boundingCenter.Y, boundingCenter.Z - largeur / 2 + distance);
                    }
                    // on Z
                    else if (Math.Round(dirPerp.UnitVector.X, 0) == 0 && Math.Round(dirPerp.UnitVector.Y, 0) == 0)
                    {
                        p1 = Point.Create(boundingCenter.X + longueur / 2, boundingCenter.Y + largeur / 2 - distance, boundingCenter.Z);
                        p2 = Point.Create(boundingCenter.X + longueur / 2 - distance, boundingCenter.Y + largeur / 2, boundingCenter.Z);
                        p3 = Point.Create(boundingCenter.X - longueur / 2 + distance, boundingCenter.Y + largeur / 2, boundingCenter.Z);
                        p4 = Point.Create(boundingCenter.X - longueur / 2, boundingCenter.Y + largeur / 2 - distance, boundingCenter.Z);
                        p5 = Point.Create(boundingCenter.X - longueur / 2, boundingCenter.Y - largeur / 2 + distance, boundingCenter.Z);
                        p6 = Point.Create(boundingCenter.X - longueur / 2 + distance, boundingCenter.Y - largeur / 2, boundingCenter.Z );
                        p7 = Point.Create(boundingCenter.X + longueur / 2 - distance, boundingCenter.Y - largeur / 2, boundingCenter.Z);
                        p8 = Point.Create(boundingCenter.X + longueur / 2, boundingCenter.Y - largeur / 2 + distance, boundingCenter.Z);
                    }
                    // other orientations: use the face frame
                    else
                    {
                        // The center is projected onto the face plane and the octagon is laid out
                        // along the plane's own X and Y directions, with the same offsets as the
                        // branches above.
                        Point c = geom.ProjectPoint(boundingCenter).Point;
                        Vector u = geomFrame.DirX.UnitVector;
                        Vector v = geomFrame.DirY.UnitVector;
                        p1 = c + u * (longueur / 2) + v * (largeur / 2 - distance);
                        p2 = c + u * (longueur / 2 - distance) + v * (largeur / 2);
                        p3 = c + u * (-longueur / 2 + distance) + v * (largeur / 2);
                        p4 = c + u * (-longueur / 2) + v * (largeur / 2 - distance);
                        p5 = c + u * (-longueur / 2) + v * (-largeur / 2 + distance);
                        p6 = c + u * (-longueur / 2 + distance) + v * (-largeur / 2);
                        p7 = c + u * (longueur / 2 - distance) + v * (-largeur / 2);
                        p8 = c + u * (longueur / 2) + v * (-largeur / 2 + distance);
                    }

                    // The points run around the outline, two per corner, starting at the
                    // +length/+width corner. With distance 0, pairs such as p1 and p2 coincide.
                    // With distance above half a side, neighbouring points pass each other and the
                    // outline crosses itself.
                    Point[] points = { p1, p2, p3, p4, p5, p6, p7, p8};

                    List<ITrimmedCurve> ITC_List = new List<ITrimmedCurve>();
                    ITC_List.Add(CurveSegment.Create(points[0], points[1]));
                    ITC_List.Add(CurveSegment.Create(points[1], points[2]));
                    ITC_List.Add(CurveSegment.Create(points[2], points[3]));
                    ITC_List.Add(CurveSegment.Create(points[3], points[4]));
                    ITC_List.Add(CurveSegment.Create(points[4], points[5]));
                    ITC_List.Add(CurveSegment.Create(points[5], points[6]));
                    ITC_List.Add(CurveSegment.Create(points[6], points[7]));
                    // The last segment joins p8 back to p1, closing the outline.
                    ITC_List.Add(CurveSegment.Create(points[7], points[0]));

                    // Each side becomes its own design curve in the main part; the sides are not
                    // joined into one curve.
                    DesignCurve.Create(part, ITC_List[0]);
                    DesignCurve.Create(part, ITC_List[1]);
                    DesignCurve.Create(part, ITC_List[2]);
                    DesignCurve.Create(part, ITC_List[3]);
                    DesignCurve.Create(part, ITC_List[4]);
                    DesignCurve.Create(part, ITC_List[5]);
                    DesignCurve.Create(part, ITC_List[6]);
                    DesignCurve.Create(part, ITC_List[7]);


                }
            }));
            
        }




    }
}
