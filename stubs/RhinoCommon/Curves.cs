// Stand-in for Rhino's RhinoCommon (Rhino can't be had here): geometry objects. Every curve is
// held as a polyline, its vertices each carrying a parameter; arcs are sampled into segments.

using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public abstract class GeometryBase
    {
        /// <summary>The points whose box bounds the geometry.</summary>
        internal virtual IEnumerable<Point3d> BoundingPoints => Enumerable.Empty<Point3d>();

        /// <summary>The straight edges of the geometry (none unless it is a curve).</summary>
        internal virtual IEnumerable<Line> Edges => Enumerable.Empty<Line>();

        public BoundingBox GetBoundingBox(bool accurate)
        {
            return new BoundingBox(BoundingPoints);
        }

        /// <summary>The box of the geometry's points measured in the plane's coordinates.</summary>
        public BoundingBox GetBoundingBox(Plane plane)
        {
            return new BoundingBox(BoundingPoints.Select(p =>
            {
                plane.RemapToPlaneSpace(p, out var local);
                return local;
            }));
        }
    }

    public class Point : GeometryBase
    {
        public Point(Point3d location)
        {
            Location = location;
        }

        public Point3d Location { get; }

        internal override IEnumerable<Point3d> BoundingPoints => new[] { Location };
    }

    public abstract class Curve : GeometryBase
    {
        // Tolerance for treating curve ends as touching when joining.
        private const double JoinTolerance = 0.0021;

        // Vertices and their parameters; the parameters increase along the curve.
        internal readonly List<Point3d> m_points;
        internal readonly List<double> m_params;

        /// <summary>The vertices with their parameters spread evenly over the domain.</summary>
        internal Curve(IEnumerable<Point3d> points, Interval domain)
        {
            m_points = points.ToList();
            m_params = new List<double>();
            for (int i = 0; i < m_points.Count; i++)
            {
                m_params.Add(m_points.Count == 1 ? domain.T0 : domain.T0 + domain.Length * i / (m_points.Count - 1));
            }
        }

        internal Curve(List<Point3d> points, List<double> parameters)
        {
            m_points = points;
            m_params = parameters;
        }

        internal override IEnumerable<Point3d> BoundingPoints => m_points;

        internal override IEnumerable<Line> Edges
        {
            get
            {
                for (int i = 0; i + 1 < m_points.Count; i++)
                {
                    if (m_points[i] != m_points[i + 1])
                    {
                        yield return new Line(m_points[i], m_points[i + 1]);
                    }
                }
            }
        }

        /// <summary>The parameter interval; setting it re-parameterises the curve linearly.</summary>
        public Interval Domain
        {
            get => new Interval(m_params[0], m_params[m_params.Count - 1]);
            set
            {
                Interval old = Domain;
                for (int i = 0; i < m_params.Count; i++)
                {
                    m_params[i] = value.T0 + (m_params[i] - old.T0) / old.Length * value.Length;
                }
                m_params[m_params.Count - 1] = value.T1;
            }
        }

        public Point3d PointAtStart => m_points[0];

        public Point3d PointAtEnd => m_points[m_points.Count - 1];

        /// <summary>Unit direction of the first segment of non-zero length.</summary>
        public Vector3d TangentAtStart
        {
            get
            {
                for (int i = 0; i + 1 < m_points.Count; i++)
                {
                    Vector3d v = m_points[i + 1] - m_points[i];
                    if (v.Unitize())
                    {
                        return v;
                    }
                }
                return new Vector3d(0, 0, 0);
            }
        }

        /// <summary>Unit direction of the last segment of non-zero length.</summary>
        public Vector3d TangentAtEnd
        {
            get
            {
                for (int i = m_points.Count - 1; i > 0; i--)
                {
                    Vector3d v = m_points[i] - m_points[i - 1];
                    if (v.Unitize())
                    {
                        return v;
                    }
                }
                return new Vector3d(0, 0, 0);
            }
        }

        /// <summary>The point at parameter t (clamped to the domain), straight between vertices.</summary>
        public Point3d PointAt(double t)
        {
            int n = m_points.Count;
            if (t <= m_params[0])
            {
                return m_points[0];
            }
            if (t >= m_params[n - 1])
            {
                return m_points[n - 1];
            }
            int i = 0;
            while (t > m_params[i + 1])
            {
                i++;
            }
            return Point3d.Lerp(m_points[i], m_points[i + 1], (t - m_params[i]) / (m_params[i + 1] - m_params[i]));
        }

        public Curve[] Split(double t)
        {
            return Split(new[] { t });
        }

        /// <summary>
        /// Cuts the curve at the parameters strictly inside its domain (sorted, duplicates
        /// dropped) and returns the pieces in order as polyline curves; with no such parameter,
        /// an empty array.
        /// </summary>
        public Curve[] Split(IEnumerable<double> t)
        {
            Interval domain = Domain;
            double eps = 1e-12 * Math.Max(1.0, Math.Abs(domain.Length));
            var cuts = new List<double>();
            foreach (double c in t.Where(c => c > domain.T0 + eps && c < domain.T1 - eps).OrderBy(c => c))
            {
                if (cuts.Count == 0 || c - cuts[cuts.Count - 1] > eps)
                {
                    cuts.Add(c);
                }
            }
            if (cuts.Count == 0)
            {
                return new Curve[0];
            }

            var bounds = new List<double> { domain.T0 };
            bounds.AddRange(cuts);
            bounds.Add(domain.T1);

            var pieces = new Curve[bounds.Count - 1];
            for (int k = 0; k + 1 < bounds.Count; k++)
            {
                double a = bounds[k];
                double b = bounds[k + 1];
                var points = new List<Point3d> { PointAt(a) };
                var parameters = new List<double> { a };
                for (int i = 0; i < m_points.Count; i++)
                {
                    if (m_params[i] > a && m_params[i] < b)
                    {
                        points.Add(m_points[i]);
                        parameters.Add(m_params[i]);
                    }
                }
                points.Add(PointAt(b));
                parameters.Add(b);
                pieces[k] = new PolylineCurve(points, parameters);
            }
            return pieces;
        }

        /// <summary>The vertices as a polyline.</summary>
        public virtual bool TryGetPolyline(out Polyline polyline)
        {
            polyline = new Polyline(m_points);
            return true;
        }

        private double[] CumulativeLengths()
        {
            var lengths = new double[m_points.Count];
            for (int i = 1; i < m_points.Count; i++)
            {
                lengths[i] = lengths[i - 1] + m_points[i].DistanceTo(m_points[i - 1]);
            }
            return lengths;
        }

        private double ParameterAtLength(double[] cumulative, double length)
        {
            for (int i = 0; i + 1 < m_points.Count; i++)
            {
                double segment = cumulative[i + 1] - cumulative[i];
                if (length <= cumulative[i + 1] && segment > 0)
                {
                    double frac = Math.Max(0.0, (length - cumulative[i]) / segment);
                    return m_params[i] + frac * (m_params[i + 1] - m_params[i]);
                }
            }
            return m_params[m_params.Count - 1];
        }

        /// <summary>
        /// Parameters at every segmentLength of arc length along the curve; with includeEnds the
        /// start and end parameters are included too. Null for a curve shorter than segmentLength,
        /// as the host gives.
        /// </summary>
        public double[] DivideByLength(double segmentLength, bool includeEnds)
        {
            double[] cumulative = CumulativeLengths();
            double total = cumulative[cumulative.Length - 1];
            if (total < segmentLength)
            {
                return null;
            }
            Interval domain = Domain;
            var result = new List<double>();
            if (includeEnds)
            {
                result.Add(domain.T0);
            }
            double eps = 1e-9 * Math.Max(1.0, total);
            for (int k = 1; k * segmentLength < total - eps; k++)
            {
                result.Add(ParameterAtLength(cumulative, k * segmentLength));
            }
            if (includeEnds)
            {
                result.Add(domain.T1);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Closes the curve: ends within tolerance are made to meet, ends further apart get a
        /// closing vertex.
        /// </summary>
        public bool MakeClosed(double tolerance)
        {
            int n = m_points.Count;
            if (PointAtStart.DistanceTo(PointAtEnd) <= tolerance)
            {
                m_points[n - 1] = m_points[0];
                return true;
            }
            m_points.Add(m_points[0]);
            m_params.Add(m_params[n - 1] + (m_params[n - 1] - m_params[0]) / (n - 1));
            return true;
        }

        /// <summary>
        /// Joins curves whose ends touch into as few polyline curves as possible, reversing
        /// pieces where needed.
        /// </summary>
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves)
        {
            var pending = inputCurves.Select(c => new List<Point3d>(c.m_points)).ToList();
            var result = new List<Curve>();
            while (pending.Count > 0)
            {
                var chain = pending[0];
                pending.RemoveAt(0);
                bool extended = true;
                while (extended && !IsClosedChain(chain))
                {
                    extended = false;
                    for (int j = 0; j < pending.Count && !extended; j++)
                    {
                        var piece = pending[j];
                        var reversed = Enumerable.Reverse(piece).ToList();
                        if (Touch(chain[chain.Count - 1], piece[0]))
                        {
                            chain.AddRange(piece.Skip(1));
                            extended = true;
                        }
                        else if (Touch(chain[chain.Count - 1], piece[piece.Count - 1]))
                        {
                            chain.AddRange(reversed.Skip(1));
                            extended = true;
                        }
                        else if (Touch(chain[0], piece[piece.Count - 1]))
                        {
                            chain.InsertRange(0, piece.Take(piece.Count - 1));
                            extended = true;
                        }
                        else if (Touch(chain[0], piece[0]))
                        {
                            chain.InsertRange(0, reversed.Take(reversed.Count - 1));
                            extended = true;
                        }
                        if (extended)
                        {
                            pending.RemoveAt(j);
                        }
                    }
                }
                result.Add(new PolylineCurve(chain));
            }
            return result.ToArray();
        }

        private static bool Touch(Point3d a, Point3d b)
        {
            return a.DistanceTo(b) <= JoinTolerance;
        }

        private static bool IsClosedChain(List<Point3d> chain)
        {
            return chain.Count > 2 && Touch(chain[0], chain[chain.Count - 1]);
        }

        /// <summary>Arc-length fraction (0 to 1) of every vertex, from the cumulative lengths.</summary>
        private static double[] VertexFractions(double[] cumulative)
        {
            return cumulative.Select(l => l / cumulative[cumulative.Length - 1]).ToArray();
        }

        private Point3d PointAtFraction(double[] cumulative, double fraction)
        {
            return PointAt(ParameterAtLength(cumulative, fraction * cumulative[cumulative.Length - 1]));
        }

        /// <summary>
        /// count curves between a and b at t = i / (count + 1). Matching points are blended:
        /// vertex by vertex when the vertex counts agree, otherwise both curves are resampled at
        /// the arc-length fractions of all vertices of either curve.
        /// </summary>
        public static Curve[] CreateTweenCurves(Curve curve0, Curve curve1, int numCurves, double tolerance)
        {
            List<Point3d> a;
            List<Point3d> b;
            if (curve0.m_points.Count == curve1.m_points.Count)
            {
                a = curve0.m_points;
                b = curve1.m_points;
            }
            else
            {
                double[] cumulative0 = curve0.CumulativeLengths();
                double[] cumulative1 = curve1.CumulativeLengths();
                var fractions = new List<double>();
                foreach (double f in VertexFractions(cumulative0).Concat(VertexFractions(cumulative1)).OrderBy(f => f))
                {
                    if (fractions.Count == 0 || f - fractions[fractions.Count - 1] > 1e-9)
                    {
                        fractions.Add(f);
                    }
                }
                a = fractions.Select(f => curve0.PointAtFraction(cumulative0, f)).ToList();
                b = fractions.Select(f => curve1.PointAtFraction(cumulative1, f)).ToList();
            }

            var tweens = new Curve[numCurves];
            for (int i = 1; i <= numCurves; i++)
            {
                double t = (double)i / (numCurves + 1);
                var points = new List<Point3d>(a.Count);
                for (int k = 0; k < a.Count; k++)
                {
                    points.Add(Point3d.Lerp(a[k], b[k], t));
                }
                tweens[i - 1] = new PolylineCurve(points);
            }
            return tweens;
        }
    }

    /// <summary>A polyline as a curve; by default its parameter is the vertex index.</summary>
    public class PolylineCurve : Curve
    {
        public PolylineCurve(IEnumerable<Point3d> points)
            : this(points.ToList())
        {
        }

        private PolylineCurve(List<Point3d> points)
            : base(points, new Interval(0, points.Count - 1))
        {
        }

        internal PolylineCurve(List<Point3d> points, List<double> parameters)
            : base(points, parameters)
        {
        }
    }

    /// <summary>A straight curve; its parameter runs from 0 to its length.</summary>
    public class LineCurve : Curve
    {
        public LineCurve(Point3d from, Point3d to)
            : base(new[] { from, to }, new Interval(0, from.DistanceTo(to)))
        {
        }
    }

    /// <summary>Only the degree-1 case exists here: a straight curve from a line.</summary>
    public class NurbsCurve : Curve
    {
        internal NurbsCurve(Line line)
            : base(new[] { line.From, line.To }, new Interval(0, line.Length))
        {
        }
    }

    /// <summary>An arc sampled into 64 equal-angle segments; its parameter is the angle.</summary>
    public class ArcCurve : Curve
    {
        private const int Segments = 64;

        public ArcCurve(Arc arc)
            : base(Enumerable.Range(0, Segments + 1).Select(i => arc.PointAtAngle(arc.Angle * i / Segments)),
                   new Interval(0, arc.Angle))
        {
        }

        /// <summary>An arc is not a polyline.</summary>
        public override bool TryGetPolyline(out Polyline polyline)
        {
            polyline = null;
            return false;
        }
    }

    public enum SilhouetteType
    {
        Boundary,
    }

    /// <summary>
    /// An outline curve of a geometry. This stand-in has no surfaces, so a geometry's outline is
    /// its own straight edges: one line per segment of a curve, and nothing for a point.
    /// </summary>
    public class Silhouette
    {
        private Silhouette(Curve curve)
        {
            Curve = curve;
        }

        public Curve Curve { get; }

        public static Silhouette[] Compute(GeometryBase geometry, SilhouetteType silhouetteType, DocObjects.ViewportInfo viewport, double tolerance, double angleToleranceRadians)
        {
            return geometry.Edges.Select(line => new Silhouette(new LineCurve(line.From, line.To))).ToArray();
        }
    }
}
