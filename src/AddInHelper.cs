/*
 * Geometry helpers used by the mitre (biseau) and nomenclature capsules: the angle between two
 * directions, the line where two planes meet, the plane through three points and the test that
 * two planes are the same plane. All the sums are done on the X, Y, Z components, so they depend
 * only on Point.Create, Direction.Create, Frame.Create, Plane.Create and Line.Create.
 */
#region Using directives

using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Geometry;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Geometry helpers for the add-in.
    /// </summary>
    static class AddInHelper
    {
        #region Constants

        /// <summary>
        /// Length tolerance in metres (a point lies on a plane within this distance).
        /// </summary>
        const double LengthTolerance = 1e-8;

        /// <summary>
        /// Angle tolerance (sine of the angle under which two directions count as parallel).
        /// </summary>
        const double AngleTolerance = 1e-9;

        #endregion

        #region Public helpers

        /// <summary>
        /// Gets the angle between two directions, in radians (0 to PI).
        /// </summary>
        /// <param name="a">First direction</param>
        /// <param name="b">Second direction</param>
        /// <returns>The angle in radians</returns>
        public static double AngleBetween(Direction a, Direction b)
        {
            double dot = Dot(a.X, a.Y, a.Z, b.X, b.Y, b.Z);
            if (dot > 1)
                dot = 1;
            if (dot < -1)
                dot = -1;
            return Math.Acos(dot);
        }

        /// <summary>
        /// Gets the line where two planes meet.
        /// </summary>
        /// <param name="plane1">First plane</param>
        /// <param name="plane2">Second plane</param>
        /// <returns>The line of intersection, or null when the planes are parallel</returns>
        public static Line IntersectPlanes(Plane plane1, Plane plane2)
        {
            if (plane1 == null || plane2 == null)
                return null;

            Direction n1 = plane1.Frame.DirZ;
            Direction n2 = plane2.Frame.DirZ;

            // direction de la droite : produit vectoriel des normales
            double dx = n1.Y * n2.Z - n1.Z * n2.Y;
            double dy = n1.Z * n2.X - n1.X * n2.Z;
            double dz = n1.X * n2.Y - n1.Y * n2.X;
            double sin = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (sin < AngleTolerance)
                return null;

            // un point sur les deux plans : combinaison des deux normales
            Point o1 = plane1.Frame.Origin;
            Point o2 = plane2.Frame.Origin;
            double d1 = Dot(n1.X, n1.Y, n1.Z, o1.X, o1.Y, o1.Z);
            double d2 = Dot(n2.X, n2.Y, n2.Z, o2.X, o2.Y, o2.Z);
            double c = Dot(n1.X, n1.Y, n1.Z, n2.X, n2.Y, n2.Z);
            double det = 1 - c * c;
            double k1 = (d1 - d2 * c) / det;
            double k2 = (d2 - d1 * c) / det;

            Point point = Point.Create(
                k1 * n1.X + k2 * n2.X,
                k1 * n1.Y + k2 * n2.Y,
                k1 * n1.Z + k2 * n2.Z);

            return Line.Create(point, Direction.Create(dx, dy, dz));
        }

        /// <summary>
        /// Creates the plane through the first point, the second point and the next point of the
        /// list that is not on their line.
        /// </summary>
        /// <param name="points">The points (at least three)</param>
        /// <param name="plane">The plane, or null when the points are all on one line</param>
        /// <returns>True when a plane was found</returns>
        public static bool TryCreatePlaneFromPoints(List<Point> points, out Plane plane)
        {
            plane = null;
            if (points == null || points.Count < 3)
                return false;

            Point p0 = points[0];
            Point p1 = points[1];
            double ax = p1.X - p0.X;
            double ay = p1.Y - p0.Y;
            double az = p1.Z - p0.Z;
            double lengthA = Math.Sqrt(ax * ax + ay * ay + az * az);
            if (lengthA < LengthTolerance)
                return false;

            for (int i = 2; i < points.Count; i++)
            {
                double bx = points[i].X - p0.X;
                double by = points[i].Y - p0.Y;
                double bz = points[i].Z - p0.Z;
                double lengthB = Math.Sqrt(bx * bx + by * by + bz * bz);
                if (lengthB < LengthTolerance)
                    continue;

                // normale du plan
                double nx = ay * bz - az * by;
                double ny = az * bx - ax * bz;
                double nz = ax * by - ay * bx;
                double lengthN = Math.Sqrt(nx * nx + ny * ny + nz * nz);
                if (lengthN / (lengthA * lengthB) < AngleTolerance)
                    continue;

                // axe Y = normale ^ axe X
                double yx = ny * az - nz * ay;
                double yy = nz * ax - nx * az;
                double yz = nx * ay - ny * ax;

                Frame frame = Frame.Create(p0, Direction.Create(ax, ay, az), Direction.Create(yx, yy, yz));
                plane = Plane.Create(frame);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tells whether two planes are the same plane: parallel normals (either sense) and the
        /// origin of the second plane on the first one.
        /// </summary>
        /// <param name="plane1">First plane</param>
        /// <param name="plane2">Second plane</param>
        /// <returns>True when the planes coincide</returns>
        public static bool isCooincident(Plane plane1, Plane plane2)
        {
            if (plane1 == null || plane2 == null)
                return false;

            Direction n1 = plane1.Frame.DirZ;
            Direction n2 = plane2.Frame.DirZ;
            double c = Dot(n1.X, n1.Y, n1.Z, n2.X, n2.Y, n2.Z);
            if (1 - Math.Abs(c) > AngleTolerance)
                return false;

            Point o1 = plane1.Frame.Origin;
            Point o2 = plane2.Frame.Origin;
            double distance = Dot(n1.X, n1.Y, n1.Z, o2.X - o1.X, o2.Y - o1.Y, o2.Z - o1.Z);
            return Math.Abs(distance) < LengthTolerance;
        }

        #endregion

        #region Private helpers

        static double Dot(double ax, double ay, double az, double bx, double by, double bz)
        {
            return ax * bx + ay * by + az * bz;
        }

        #endregion
    }
}
