using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace STUDIO.RhinoCommon.RhinoGeometryExtensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// An interval of this width centred on 0: 220 gives [-110, 110].
        /// </summary>
        public static Interval Centered(this double width)
        {
            return new Interval(-width / 2.0, width / 2.0);
        }

        /// <summary>
        /// Maps the value linearly from one interval onto another, without clamping.
        /// </summary>
        public static double Remap(this double value, Interval from, Interval to)
        {
            return to.T0 + (value - from.T0) / (from.T1 - from.T0) * (to.T1 - to.T0);
        }
    }

    public static class PointExtensions
    {
        public static Point3d ToPoint3d(this Point2d point)
        {
            return new Point3d(point.X, point.Y, 0);
        }
    }

    public static class PlaneExtensions
    {
        /// <summary>
        /// The plane through the origin spanned by the plane's X and Z axes.
        /// </summary>
        public static Plane GetRelativeXZPlane(this Plane plane)
        {
            return new Plane(plane.Origin, plane.XAxis, plane.ZAxis);
        }

        /// <summary>
        /// The plane through the origin spanned by the plane's Y and Z axes.
        /// </summary>
        public static Plane GetRelativeYZPlane(this Plane plane)
        {
            return new Plane(plane.Origin, plane.YAxis, plane.ZAxis);
        }
    }

    public static class RectangleExtensions
    {
        /// <summary>
        /// The smallest rectangle in the plane that holds all the points.
        /// </summary>
        public static Rectangle3d GetBoundingRectangle(Plane plane, IEnumerable<Point> points)
        {
            var local = points.Select(p =>
            {
                plane.RemapToPlaneSpace(p.Location, out var q);
                return q;
            }).ToList();
            var x = new Interval(local.Min(q => q.X), local.Max(q => q.X));
            var y = new Interval(local.Min(q => q.Y), local.Max(q => q.Y));
            return new Rectangle3d(plane, x, y);
        }
    }
}
