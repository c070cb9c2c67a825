/*
 * Draws an animated outline in screen space. The polyline's X and Y are pixel offsets from the
 * on-screen position of Center, and Status sets how much of the polyline is drawn. Without a given
 * polyline, it uses a 20 × 20 square centred on the origin.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Scissortail.Model.Annotation;
using Scissortail.Model.Viewport;
using System.Drawing;

namespace Scissortail.Model.Annotation
{
    public class Outline : ViewportAnnotation
    {
        public Point3d Center { get; set; }
        public Polyline Polyline { get; set; }
        public Polyline CurrentPolyline
        {
            get
            {
                // The 0 to 1 domain lets Split(Status) keep that fraction of the parameter range.
                // Status 0 leaves an empty polyline, so Draw draws no lines.
                Curve crv = new PolylineCurve(Polyline) { Domain = new Interval(0, 1) };
                if (Status <= 0)
                    crv = null;
                else
                    if (Status < 1)
                    crv = crv.Split(Status)[0];
                var p = new Polyline();
                if (crv is not null)
                    crv.TryGetPolyline(out p);

                return p;
            }
        }

        public Outline(Point3d center, Polyline outline = null)
        {
            Center = center;
            Polyline = outline;

            if (Polyline is null)
                Polyline = new Rectangle3d(Plane.WorldXY, new Interval(-10, 10), new Interval(-10, 10)).ToPolyline();
        }

        public override void Draw(DisplayPipeline display)
        {
            if (CurrentPolyline is null)
                return;

            var p = WorldToViewport(Center);

            for (int i = 0; i < CurrentPolyline.Count - 1; i++)
            {
                // Z is dropped: each vertex's X and Y are added to Center's viewport position.
                Point2d p1 = new Point2d(CurrentPolyline[i]) + p;
                Point2d p2 = new Point2d(CurrentPolyline[i + 1]) + p;

                display.Draw2dLine(p1.ToPoint(), p2.ToPoint(), Color.Red, 2);
            }
        }
    }
    public static class Point2dExtensions
    {
        public static System.Drawing.Point ToPoint(this Point2d pt)
        {
            // The casts truncate toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
            return new System.Drawing.Point((int)pt.X, (int)pt.Y);
        }
    }
}
