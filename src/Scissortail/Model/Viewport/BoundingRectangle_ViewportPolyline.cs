/*
 * Outlines a geometry on screen with a padded rectangle. The geometry's world-aligned bounding box
 * is projected corner by corner into client coordinates of the active viewport, then bounded again
 * in 2D and widened by Padding. The rectangle is rebuilt on each GetPolyline call.
 */
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino;
using System.Collections.Generic;
using System.Linq;
using Scissortail.Model.Animation.Animators;
using Rhino.Display;
using STUDIO.RhinoCommon;

namespace Scissortail.Model.Viewport
{
    public class BoundingRectangle_ViewportPolyline : ViewportPolyline
    {
        public GeometryBase Geometry { get; set; }
        /// <summary>
        /// Padding is in client pixels and is added after projection, so the default of 10 makes
        /// the box 20 wider and 20 taller.
        /// </summary>
        public double Padding { get; set; } = 10;

        /// <summary>
        /// No polyline goes to the base, because GetPolyline is overridden and builds the shape
        /// from Geometry.
        /// </summary>
        public BoundingRectangle_ViewportPolyline(GeometryBase geometry) : base(null)
        {
            Geometry = geometry;
        }


        public override Polyline GetPolyline()
        {
            var plane = Plane.WorldXY;
            var boundingBox = Geometry.GetBoundingBox(plane);
            // All eight box corners are projected, so the screen rectangle covers the whole box
            // from any view angle.
            var viewportPoints = boundingBox.GetCorners().Select(p => WorldToViewport(p)).ToList();
            var points = new List<Point>();
            points.AddRange(viewportPoints.Select(p => new Point(new Point3d(p.X, p.Y, 0))));

            Rectangle3d rectangle = STUDIO.RhinoCommon.RhinoGeometryExtensions.RectangleExtensions.GetBoundingRectangle(Plane.WorldXY, points);
            // Padding widens the rectangle on every side.
            rectangle = new Rectangle3d(rectangle.Plane, new Interval(rectangle.X.T0 - Padding, rectangle.X.T1 + Padding), new Interval(rectangle.Y.T0 - Padding, rectangle.Y.T1 + Padding));
            return rectangle.ToPolyline();

        }
    }
}
