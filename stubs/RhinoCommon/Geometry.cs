// Stand-in for Rhino's RhinoCommon (Rhino can't be had here): the value types of
// Rhino.Geometry (points, vectors, intervals, planes, lines, polylines, rectangles, boxes,
// transforms and arcs) with plain, real math.

using System;
using System.Collections.Generic;

namespace Rhino.Geometry
{
    internal static class Unset
    {
        /// <summary>The number that marks an unset coordinate.</summary>
        internal const double Value = -1.23432101234321e+308;
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// X, Y and Z have no setters in this stub, while Rhino's Point3d lets each coordinate be
        /// assigned.
        /// </summary>
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point3d Unset => new Point3d(Geometry.Unset.Value, Geometry.Unset.Value, Geometry.Unset.Value);

        public double DistanceTo(Point3d other)
        {
            return (this - other).Length;
        }

        public static Point3d operator +(Point3d p, Vector3d v)
        {
            return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }

        public static Point3d operator -(Point3d p, Vector3d v)
        {
            return new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        }

        public static Vector3d operator -(Point3d a, Point3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Point3d operator +(Point3d a, Point3d b)
        {
            return new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point3d operator /(Point3d p, double d)
        {
            return new Point3d(p.X / d, p.Y / d, p.Z / d);
        }

        public static bool operator ==(Point3d a, Point3d b)
        {
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Point3d a, Point3d b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3d p && p == this;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"{X},{Y},{Z}");
        }

        internal static Point3d Lerp(Point3d a, Point3d b, double t)
        {
            return new Point3d(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
        }
    }

    public struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Point2d(Point3d point)
        {
            X = point.X;
            Y = point.Y;
        }

        public double X { get; }
        public double Y { get; }

        public static Point2d operator +(Point2d a, Point2d b)
        {
            return new Point2d(a.X + b.X, a.Y + b.Y);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"{X},{Y}");
        }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3d(Vector3d other)
        {
            this = other;
        }

        /// <summary>
        /// These setters are private in this stub, while Rhino's Vector3d lets any caller assign X,
        /// Y and Z.
        /// </summary>
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public static Vector3d Unset => new Vector3d(Geometry.Unset.Value, Geometry.Unset.Value, Geometry.Unset.Value);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>Scales the vector to length 1; false (and unchanged) for a zero vector.</summary>
        public bool Unitize()
        {
            double length = Length;
            if (length == 0)
            {
                return false;
            }
            X /= length;
            Y /= length;
            Z /= length;
            return true;
        }

        public bool Reverse()
        {
            X = -X;
            Y = -Y;
            Z = -Z;
            return true;
        }

        /// <summary>Rotates the vector about an axis through the origin (Rodrigues' formula).</summary>
        public bool Rotate(double angleRadians, Vector3d rotationAxis)
        {
            Vector3d k = rotationAxis;
            if (!k.Unitize())
            {
                return false;
            }
            double cos = Math.Cos(angleRadians);
            double sin = Math.Sin(angleRadians);
            Vector3d v = this;
            Vector3d rotated = v * cos + CrossProduct(k, v) * sin + k * (Dot(k, v) * (1 - cos));
            X = rotated.X;
            Y = rotated.Y;
            Z = rotated.Z;
            return true;
        }

        /// <summary>Angle in radians between two vectors, 0 to pi.</summary>
        public static double VectorAngle(Vector3d a, Vector3d b)
        {
            double cos = Dot(a, b) / (a.Length * b.Length);
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
        }

        public static Vector3d CrossProduct(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        internal static double Dot(Vector3d a, Vector3d b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector3d operator +(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3d operator -(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3d operator -(Vector3d v)
        {
            return new Vector3d(-v.X, -v.Y, -v.Z);
        }

        public static Vector3d operator *(Vector3d v, double d)
        {
            return new Vector3d(v.X * d, v.Y * d, v.Z * d);
        }
    }

    public struct Interval
    {
        public Interval(double t0, double t1)
        {
            T0 = t0;
            T1 = t1;
        }

        public double T0 { get; }
        public double T1 { get; }

        /// <summary>T1 - T0, negative for a decreasing interval.</summary>
        public double Length => T1 - T0;

        public double Mid => (T0 + T1) / 2.0;
    }

    public struct Plane
    {
        /// <summary>
        /// A plane through origin whose X axis runs along xDirection and whose Y axis is yDirection
        /// made perpendicular to it (Gram-Schmidt); the Z axis is X cross Y. Parallel or zero
        /// directions span no plane and give zero axes.
        /// </summary>
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            Origin = origin;
            Vector3d x = xDirection;
            Vector3d y = yDirection;
            if (!x.Unitize())
            {
                return;
            }
            y = y - x * Vector3d.Dot(x, y);
            if (!y.Unitize())
            {
                return;
            }
            XAxis = x;
            YAxis = y;
            ZAxis = Vector3d.CrossProduct(x, y);
        }

        /// <summary>The plane through three points: origin, a point on the X axis, and a point in the plane.</summary>
        public Plane(Point3d origin, Point3d xPoint, Point3d yPoint)
            : this(origin, xPoint - origin, yPoint - origin)
        {
        }

        public Plane(Plane other)
        {
            this = other;
        }

        public Point3d Origin { get; set; }
        /// <summary>
        /// The axis setters are private in this stub, while Rhino's Plane lets callers assign
        /// XAxis, YAxis and ZAxis directly.
        /// </summary>
        public Vector3d XAxis { get; private set; }
        public Vector3d YAxis { get; private set; }
        public Vector3d ZAxis { get; private set; }

        public static Plane WorldXY => new Plane(new Point3d(0, 0, 0), Vector3d.XAxis, Vector3d.YAxis);

        public static Plane Unset
        {
            get
            {
                var plane = new Plane();
                plane.Origin = Point3d.Unset;
                plane.XAxis = Vector3d.Unset;
                plane.YAxis = Vector3d.Unset;
                plane.ZAxis = Vector3d.Unset;
                return plane;
            }
        }

        /// <summary>The coordinates of a world point along this plane's X, Y and Z axes.</summary>
        public bool RemapToPlaneSpace(Point3d ptSample, out Point3d ptPlane)
        {
            Vector3d v = ptSample - Origin;
            ptPlane = new Point3d(Vector3d.Dot(v, XAxis), Vector3d.Dot(v, YAxis), Vector3d.Dot(v, ZAxis));
            return true;
        }

        public Point3d PointAt(double u, double v)
        {
            return Origin + XAxis * u + YAxis * v;
        }
    }

    public struct Line
    {
        public Line(Point3d from, Point3d to)
        {
            From = from;
            To = to;
        }

        /// <summary>The line from a point to that point moved by span.</summary>
        public Line(Point3d start, Vector3d span)
        {
            From = start;
            To = start + span;
        }

        /// <summary>A line of the given length along direction (which is unitised first).</summary>
        public Line(Point3d start, Vector3d direction, double length)
        {
            Vector3d d = direction;
            d.Unitize();
            From = start;
            To = start + d * length;
        }

        public Point3d From { get; }
        public Point3d To { get; }
        public Vector3d Direction => To - From;
        public double Length => From.DistanceTo(To);

        public static Line Unset => new Line(Point3d.Unset, Point3d.Unset);

        public Point3d PointAt(double t)
        {
            return Point3d.Lerp(From, To, t);
        }

        /// <summary>The closest point on the infinite line.</summary>
        public Point3d ClosestPoint(Point3d testPoint, bool limitToFiniteSegment)
        {
            // limitToFiniteSegment is ignored and the parameter is never clamped, while Rhino
            // clamps it to the segment when the flag is true. Example: From (0,0,0), To (1,0,0)
            // and test point (3,1,0) give t = 3 and the point (3,0,0), beyond To.
            Vector3d d = Direction;
            return PointAt(Vector3d.Dot(testPoint - From, d) / Vector3d.Dot(d, d));
        }

        public NurbsCurve ToNurbsCurve()
        {
            return new NurbsCurve(this);
        }

        public static bool operator ==(Line a, Line b)
        {
            return a.From == b.From && a.To == b.To;
        }

        public static bool operator !=(Line a, Line b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Line line && line == this;
        }

        public override int GetHashCode()
        {
            return From.GetHashCode() ^ (To.GetHashCode() * 31);
        }
    }

    public class Polyline : List<Point3d>
    {
        public Polyline()
        {
        }

        public Polyline(IEnumerable<Point3d> points)
            : base(points)
        {
        }

        /// <summary>The segments between consecutive vertices (empty for fewer than two).</summary>
        public Line[] GetSegments()
        {
            var lines = new Line[Math.Max(0, Count - 1)];
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = new Line(this[i], this[i + 1]);
            }
            return lines;
        }

        /// <summary>Average of the vertices, counting the closing vertex of a closed polyline once.</summary>
        public Point3d CenterPoint()
        {
            // This stub takes the plain mean of the vertices, while Rhino weights each segment's
            // midpoint by the segment's length. Unevenly spaced vertices therefore give a
            // different point here.
            int n = Count > 2 && this[0] == this[Count - 1] ? Count - 1 : Count;
            double x = 0;
            double y = 0;
            double z = 0;
            for (int i = 0; i < n; i++)
            {
                x += this[i].X;
                y += this[i].Y;
                z += this[i].Z;
            }
            return new Point3d(x / n, y / n, z / n);
        }
    }

    public struct Rectangle3d
    {
        public Rectangle3d(Plane plane, Interval width, Interval height)
        {
            Plane = plane;
            X = width;
            Y = height;
        }

        public Plane Plane { get; }
        public Interval X { get; }
        public Interval Y { get; }

        public Point3d Center => Plane.PointAt(X.Mid, Y.Mid);

        /// <summary>The four corners counter-clockwise from (X.T0, Y.T0), closed by repeating the first.</summary>
        public Polyline ToPolyline()
        {
            var corner0 = Plane.PointAt(X.T0, Y.T0);
            return new Polyline
            {
                corner0,
                Plane.PointAt(X.T1, Y.T0),
                Plane.PointAt(X.T1, Y.T1),
                Plane.PointAt(X.T0, Y.T1),
                corner0,
            };
        }
    }

    public struct BoundingBox
    {
        public BoundingBox(IEnumerable<Point3d> points)
        {
            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;
            foreach (var p in points)
            {
                minX = Math.Min(minX, p.X);
                minY = Math.Min(minY, p.Y);
                minZ = Math.Min(minZ, p.Z);
                maxX = Math.Max(maxX, p.X);
                maxY = Math.Max(maxY, p.Y);
                maxZ = Math.Max(maxZ, p.Z);
            }
            Min = new Point3d(minX, minY, minZ);
            Max = new Point3d(maxX, maxY, maxZ);
        }

        public Point3d Min { get; }
        public Point3d Max { get; }

        /// <summary>Whether the point lies in the box or on its faces.</summary>
        public bool Contains(Point3d point)
        {
            return point.X >= Min.X && point.X <= Max.X && point.Y >= Min.Y && point.Y <= Max.Y && point.Z >= Min.Z && point.Z <= Max.Z;
        }

        /// <summary>The eight corners: the bottom four (Z = Min.Z) then the top four.</summary>
        public Point3d[] GetCorners()
        {
            return new[]
            {
                new Point3d(Min.X, Min.Y, Min.Z),
                new Point3d(Max.X, Min.Y, Min.Z),
                new Point3d(Max.X, Max.Y, Min.Z),
                new Point3d(Min.X, Max.Y, Min.Z),
                new Point3d(Min.X, Min.Y, Max.Z),
                new Point3d(Max.X, Min.Y, Max.Z),
                new Point3d(Max.X, Max.Y, Max.Z),
                new Point3d(Min.X, Max.Y, Max.Z),
            };
        }
    }

    public struct Box
    {
        public Box(BoundingBox bbox)
        {
            // Only the X interval is filled here, and Y, Z and the plane keep their defaults.
            // Rhino's Box built from a bounding box also sets the Y and Z intervals and a world XY
            // plane.
            X = new Interval(bbox.Min.X, bbox.Max.X);
        }

        public Interval X { get; }
    }

    /// <summary>A 3x4 affine matrix acting on points.</summary>
    public struct Transform
    {
        // Row-major.
        private double[,] m_m;

        /// <summary>Projects points perpendicularly onto the plane.</summary>
        public static Transform PlanarProjection(Plane plane)
        {
            Vector3d n = plane.ZAxis;
            var t = new Transform { m_m = new double[3, 4] };
            double[] nn = { n.X, n.Y, n.Z };
            double d = Vector3d.Dot(new Vector3d(plane.Origin.X, plane.Origin.Y, plane.Origin.Z), n);
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 3; c++)
                {
                    t.m_m[r, c] = (r == c ? 1.0 : 0.0) - nn[r] * nn[c];
                }
                t.m_m[r, 3] = d * nn[r];
            }
            return t;
        }

        public static Point3d operator *(Transform t, Point3d p)
        {
            double[,] m = t.m_m;
            return new Point3d(
                m[0, 0] * p.X + m[0, 1] * p.Y + m[0, 2] * p.Z + m[0, 3],
                m[1, 0] * p.X + m[1, 1] * p.Y + m[1, 2] * p.Z + m[1, 3],
                m[2, 0] * p.X + m[2, 1] * p.Y + m[2, 2] * p.Z + m[2, 3]);
        }
    }

    /// <summary>A circular arc in a plane, starting on the plane's X axis and turning counter-clockwise about its Z axis.</summary>
    public struct Arc
    {
        public Arc(Plane plane, double radius, double angleRadians)
        {
            Plane = plane;
            Radius = radius;
            Angle = angleRadians;
        }

        internal Plane Plane { get; }
        internal double Radius { get; }
        internal double Angle { get; }

        internal Point3d PointAtAngle(double angle)
        {
            return Plane.PointAt(Radius * Math.Cos(angle), Radius * Math.Sin(angle));
        }
    }
}
