/*
 * Each conversion builds a new object from the three coordinates, so changing the result leaves
 * the source untouched, and a round trip gives back the same coordinates.
 */
namespace STUDIO.RhinoCommon.Extensions
{
    /// <summary>
    /// Conversions between STUDIO's geometry types and Rhino's.
    /// </summary>
    public static class GeometryConversions
    {
        /// <summary>
        /// A null point throws NullReferenceException, since its properties are read directly.
        /// </summary>
        public static Rhino.Geometry.Point3d ToRhinoPoint3d(this Core.Geometry.Point3d point)
        {
            return new Rhino.Geometry.Point3d(point.X, point.Y, point.Z);
        }

        public static Rhino.Geometry.Vector3d ToRhinoVector3d(this Core.Geometry.Vector3d vector)
        {
            return new Rhino.Geometry.Vector3d(vector.X, vector.Y, vector.Z);
        }

        public static Core.Geometry.Point3d ToStudioPoint3d(this Rhino.Geometry.Point3d point)
        {
            return new Core.Geometry.Point3d(point.X, point.Y, point.Z);
        }

        public static Core.Geometry.Vector3d ToStudioVector3d(this Rhino.Geometry.Vector3d vector)
        {
            return new Core.Geometry.Vector3d(vector.X, vector.Y, vector.Z);
        }
    }
}
