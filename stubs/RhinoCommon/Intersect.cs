// Stand-in for Rhino's RhinoCommon (Rhino can't be had here): line-plane and curve-curve
// intersections, worked out segment by segment on the curves' polylines.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry.Intersect
{
    public static class Intersection
    {
        /// <summary>
        /// Where the infinite line through line.From and line.To meets the plane; t is in line
        /// parameter units (0 at From, 1 at To). False when the line is parallel to the plane.
        /// </summary>
        public static bool LinePlane(Line line, Plane plane, out double lineParameter)
        {
            Vector3d n = plane.ZAxis;
            double denominator = Vector3d.Dot(line.Direction, n);
            if (Math.Abs(denominator) <= 1e-12 * Math.Max(1.0, line.Length))
            {
                lineParameter = 0.0;
                return false;
            }
            lineParameter = Vector3d.Dot(plane.Origin - line.From, n) / denominator;
            return true;
        }

        /// <summary>
        /// Every place where a segment of curve A comes within tolerance of a segment of curve B,
        /// ordered along A. Parameters are on curve A's own domain.
        /// </summary>
        public static CurveIntersections CurveCurve(Curve curveA, Curve curveB, double tolerance, double overlapTolerance)
        {
            var events = new List<IntersectionEvent>();
            var a = curveA.m_points;
            var b = curveB.m_points;
            for (int i = 0; i + 1 < a.Count; i++)
            {
                for (int j = 0; j + 1 < b.Count; j++)
                {
                    foreach (var hit in SegmentSegment(a[i], a[i + 1], b[j], b[j + 1], tolerance))
                    {
                        var e = new IntersectionEvent(
                            curveA.m_params[i] + hit.Item1 * (curveA.m_params[i + 1] - curveA.m_params[i]),
                            Point3d.Lerp(a[i], a[i + 1], hit.Item1),
                            Point3d.Lerp(b[j], b[j + 1], hit.Item2));
                        // A crossing at a shared vertex is found by both neighbouring segments.
                        if (!events.Any(o => o.PointA.DistanceTo(e.PointA) <= tolerance && o.PointB.DistanceTo(e.PointB) <= tolerance))
                        {
                            events.Add(e);
                        }
                    }
                }
            }
            return new CurveIntersections(events.OrderBy(e => e.ParameterA));
        }

        /// <summary>
        /// Fractions (along p, along q) of the closest approach of two segments when within
        /// tolerance; for parallel segments, the ends of their overlap.
        /// </summary>
        private static IEnumerable<Tuple<double, double>> SegmentSegment(Point3d p0, Point3d p1, Point3d q0, Point3d q1, double tolerance)
        {
            Vector3d d1 = p1 - p0;
            Vector3d d2 = q1 - q0;
            Vector3d r = p0 - q0;
            double a = Vector3d.Dot(d1, d1);
            double e = Vector3d.Dot(d2, d2);
            double f = Vector3d.Dot(d2, r);
            double c = Vector3d.Dot(d1, r);
            double b = Vector3d.Dot(d1, d2);
            double denominator = a * e - b * b;

            if (a > 0 && e > 0 && denominator > 1e-12 * a * e)
            {
                double s = Clamp01((b * f - c * e) / denominator);
                double t = (b * s + f) / e;
                if (t < 0 || t > 1)
                {
                    t = Clamp01(t);
                    s = Clamp01((b * t - c) / a);
                }
                if ((p0 + d1 * s).DistanceTo(q0 + d2 * t) <= tolerance)
                {
                    yield return Tuple.Create(s, t);
                }
                yield break;
            }

            // Parallel or degenerate: report each segment end lying on the other segment.
            var hits = new List<Tuple<double, double>>();
            foreach (double s in new[] { 0.0, 1.0 })
            {
                Point3d p = p0 + d1 * s;
                double t = e > 0 ? Clamp01(Vector3d.Dot(p - q0, d2) / e) : 0.0;
                if (p.DistanceTo(q0 + d2 * t) <= tolerance)
                {
                    hits.Add(Tuple.Create(s, t));
                }
            }
            foreach (double t in new[] { 0.0, 1.0 })
            {
                Point3d q = q0 + d2 * t;
                double s = a > 0 ? Clamp01(Vector3d.Dot(q - p0, d1) / a) : 0.0;
                if (q.DistanceTo(p0 + d1 * s) <= tolerance)
                {
                    hits.Add(Tuple.Create(s, t));
                }
            }
            foreach (var hit in hits)
            {
                yield return hit;
            }
        }

        private static double Clamp01(double x)
        {
            return Math.Max(0.0, Math.Min(1.0, x));
        }
    }

    public class IntersectionEvent
    {
        internal IntersectionEvent(double parameterA, Point3d pointA, Point3d pointB)
        {
            ParameterA = parameterA;
            PointA = pointA;
            PointB = pointB;
        }

        public double ParameterA { get; }
        internal Point3d PointA { get; }
        internal Point3d PointB { get; }
    }

    public class CurveIntersections : IEnumerable<IntersectionEvent>
    {
        private readonly List<IntersectionEvent> m_events;

        internal CurveIntersections(IEnumerable<IntersectionEvent> events)
        {
            m_events = events.ToList();
        }

        public IEnumerator<IntersectionEvent> GetEnumerator()
        {
            return m_events.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
