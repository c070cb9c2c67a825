using Rhino.Display;
using Rhino.Geometry;
using Rhino;
using Scissortail.Model.Animation.Animators;
using Scissortail.Model.Annotation;
using STUDIO.RhinoCommon.RhinoGeometryExtensions;
using System.Collections.Generic;
using System.Linq;

namespace Scissortail.Model.Viewport
{
    /// <summary>
    /// Screen-space polyline whose growth is driven by Status through its animator.
    /// </summary>
    public class ViewportPolyline : ViewportAnnotation
    {
        public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Black;
        public int LineThickness { get; set; } = 1;

        public Point2d Origin { get; set; } = new Point2d(0, 0);

        public PolylineAnimator Animator { get; set; } = new Grow_PolylineAnimator();
        private Polyline m_polyline;

        public ViewportPolyline(Polyline polyline)
        {
            m_polyline = polyline;
        }
        public virtual Polyline GetPolyline()
        {
            return m_polyline;
        }

        public override void Draw(DisplayPipeline display)
        {
            // The polyline is rebuilt on every draw, so subclasses follow camera changes. Without
            // one, as for a geometry with no silhouette, nothing is drawn.
            var polyline = GetPolyline();
            if (polyline == null) return;
            polyline = Animator.Animate(polyline, Status);
            if (polyline == null) return;
            for (int i = 0; i < polyline.Count - 1; i++)
            {
                // Origin offsets every vertex in screen pixels.
                var pt1 = new Point2d(polyline[i]) + Origin;
                var pt2 = new Point2d(polyline[i + 1]) + Origin;
                display.Draw2dLine(pt1.ToPoint(), pt2.ToPoint(), Color, LineThickness);
            }

        }


        protected static Polyline ConvertToPolyline(Curve curve)
        {
            // The curve is sampled every 1 model unit, so the point count grows with the curve
            // length; a curve shorter than that has no division and keeps only its ends.
            var lengths = curve.DivideByLength(1, true) ?? new[] { curve.Domain.T0, curve.Domain.T1 };
            return new Polyline(lengths.Select(l => curve.PointAt(l)));
        }

        protected static Polyline WorldToViewport(Polyline worldPolyline)
        {
            var segments = worldPolyline.GetSegments();
            var points2d = new List<Point2d>();
            Line seg = Line.Unset;
            // The start of each segment is projected, and the end of the last segment is added
            // after the loop.
            for (int i = 0; i < segments.Length; i++)
            {
                seg = segments[i];
                points2d.Add(WorldToViewport(seg.From));
            }
            // An empty polyline yields an empty result instead of an unset point.
            if (seg != Line.Unset)
            {
                points2d.Add(WorldToViewport(seg.To));
            }
            return new Polyline(points2d.Select(p => p.ToPoint3d()));
        }

    }



}
