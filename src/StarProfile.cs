/*
 * The star-shaped profile that StarFormHandler previews for its sheet-metal form: a closed loop
 * of line segments through 2 x n points in the plane, alternately on the inner and on the outer
 * circle, the first outer point on the plane's X axis.
 */
#region Using directives

using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Geometry;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// A closed star-shaped profile of line segments.
    /// </summary>
    class StarProfile : Profile
    {
        #region Constructor

        /// <summary>
        /// Creates a star with <paramref name="pointCount"/> points.
        /// </summary>
        /// <param name="plane">The plane of the star, centred on its origin</param>
        /// <param name="pointCount">The number of points (at least 2)</param>
        /// <param name="innerRadius">The radius of the inner corners</param>
        /// <param name="outerRadius">The radius of the points</param>
        public StarProfile(Plane plane, int pointCount, double innerRadius, double outerRadius)
            : base(plane, CreateSegments(plane, pointCount, innerRadius, outerRadius))
        {
        }

        #endregion

        #region Segments

        /// <summary>
        /// Builds the closed loop of segments of the star.
        /// </summary>
        static List<ITrimmedCurve> CreateSegments(Plane plane, int pointCount, double innerRadius, double outerRadius)
        {
            if (pointCount < 2)
                throw new ArgumentOutOfRangeException("pointCount");

            Frame frame = plane.Frame;
            Point origin = frame.Origin;
            Direction dirX = frame.DirX;
            Direction dirY = frame.DirY;

            int cornerCount = 2 * pointCount;
            List<Point> corners = new List<Point>();
            for (int i = 0; i < cornerCount; i++)
            {
                double angle = Math.PI * i / pointCount;
                double radius = i % 2 == 0 ? outerRadius : innerRadius;
                double u = radius * Math.Cos(angle);
                double v = radius * Math.Sin(angle);
                corners.Add(Point.Create(
                    origin.X + u * dirX.X + v * dirY.X,
                    origin.Y + u * dirX.Y + v * dirY.Y,
                    origin.Z + u * dirX.Z + v * dirY.Z));
            }

            List<ITrimmedCurve> segments = new List<ITrimmedCurve>();
            for (int i = 0; i < cornerCount; i++)
            {
                segments.Add(CurveSegment.Create(corners[i], corners[(i + 1) % cornerCount]));
            }
            return segments;
        }

        #endregion
    }
}
