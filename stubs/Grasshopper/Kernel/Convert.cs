// Stand-in for Grasshopper (the host can't be had here): conversion of loose data items, both the
// public GH_Convert helpers and the conversion components apply when they read their inputs.
using System;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// Primary conversions take only direct matches: the raw value, or a goo wrapping it.
    /// </summary>
    public static class GH_Convert
    {
        public static bool ToPoint3d_Primary(object data, ref Point3d point)
        {
            var raw = Unwrap(data);
            if (raw is Point3d p)
            {
                point = p;
                return true;
            }
            if (raw is Point geometryPoint)
            {
                point = geometryPoint.Location;
                return true;
            }
            return false;
        }

        public static bool ToVector3d_Primary(object data, ref Vector3d vector)
        {
            if (Unwrap(data) is Vector3d v)
            {
                vector = v;
                return true;
            }
            return false;
        }

        public static bool ToPlane_Primary(object data, ref Plane plane)
        {
            if (Unwrap(data) is Plane p)
            {
                plane = p;
                return true;
            }
            return false;
        }

        public static bool ToCurve_Primary(object data, ref Curve curve)
        {
            if (Unwrap(data) is Curve c)
            {
                curve = c;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Doubles and GH_Number, and also ints and GH_Integer.
        /// </summary>
        public static bool ToDouble_Primary(object data, ref double number)
        {
            switch (data)
            {
                case double d:
                    number = d;
                    return true;
                case int i:
                    number = i;
                    return true;
                case GH_Number ghNumber:
                    number = ghNumber.Value;
                    return true;
                case GH_Integer ghInteger:
                    number = ghInteger.Value;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A GeometryBase as itself, a point as a new Point geometry, null for anything else.
        /// </summary>
        public static GeometryBase ToGeometryBase(object data)
        {
            var raw = Unwrap(data);
            if (raw is GeometryBase geometry)
            {
                return geometry;
            }
            if (raw is Point3d point)
            {
                return new Point(point);
            }
            return null;
        }

        private static object Unwrap(object data)
        {
            return data is IGH_Goo goo ? goo.ScriptVariable() : data;
        }
    }

    /// <summary>
    /// How an input item is turned into the type a component asks for: as itself, by the
    /// CastFrom of the goo asked for, or by the item goo's CastTo or its raw value.
    /// </summary>
    internal static class GH_DataConversion
    {
        public static bool TryConvert<T>(object item, out T result)
        {
            result = default(T);
            if (item is T direct)
            {
                result = direct;
                return true;
            }
            if (typeof(IGH_Goo).IsAssignableFrom(typeof(T)))
            {
                var goo = (IGH_Goo)Activator.CreateInstance(typeof(T));
                if (goo.CastFrom(item))
                {
                    result = (T)goo;
                    return true;
                }
            }
            if (item is IGH_Goo itemGoo)
            {
                return itemGoo.CastTo(ref result) || TryConvert(itemGoo.ScriptVariable(), out result);
            }

            // Numbers between int and double, and a screen point as a point at Z 0.
            object converted = null;
            if (typeof(T) == typeof(double) && item is int i)
            {
                converted = (double)i;
            }
            else if (typeof(T) == typeof(int) && item is double d)
            {
                converted = (int)Math.Round(d, MidpointRounding.AwayFromZero);
            }
            else if (typeof(T) == typeof(Point3d) && item is Point2d p)
            {
                converted = new Point3d(p.X, p.Y, 0);
            }
            if (converted is T convertedT)
            {
                result = convertedT;
                return true;
            }
            return false;
        }
    }
}
