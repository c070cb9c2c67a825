/*
 * Draws a text label in viewport pixels with an optional border and fill, animated by Status. The
 * first half of Status grows the border and the text height; the second half raises the fill. Text
 * is measured and drawn with the middle-justify flag set, and the border and fill are sized from
 * the measured text plus Padding.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Scissortail.Model.Animation.Animators;
using Scissortail.Model.Annotation;
using Scissortail.Model.Viewport;
using STUDIO.RhinoCommon;
using STUDIO.RhinoCommon.RhinoGeometryExtensions;
using Grasshopper;
using System;
using System.Linq;
using System.Drawing;

namespace Scissortail.Model.Viewport
{
    public class ViewportText : ViewportAnnotation
    {
        public string Text { get; set; }
        public string FontName { get; set; } = "Roboto";
        public int Height { get; set; }
        /// <summary>
        /// Truncated to a whole size: Height 30 at TextStatus 0.5 gives 15.
        /// </summary>
        public int CurrentHeight => (int)(Height * TextStatus);
        public Point2d Location { get; set; }

        public Color TextColor { get; set; } = Color.Black;
        public Color BorderColor { get; set; } = Color.Black;
        public Color FillColor { get; set; } = Color.White;

        public int Padding { get; set; } = 10;

        public int BorderThickness { get; set; } = 1;

        public bool DrawBorder { get; set; } = true;
        public bool DrawFill { get; set; } = true;

        public PolylineAnimator BorderAnimator { get; set; } = new Grow_PolylineAnimator();

        /// <summary>
        /// Status 0.25 gives a TextStatus of 0.5 and a FillStatus clamped to 0; Status 0.75 gives 1
        /// and 0.5.
        /// </summary>
        private double TextStatus => Math.Min(1, Math.Max(0, Status.Remap(new Interval(0, 0.5), new Interval(0, 1))));
        private double FillStatus => Math.Min(1, Math.Max(0, Status.Remap(new Interval(0.5, 1), new Interval(0, 1))));
        public ViewportText(string text, Point2d location, int height, string fontName)
        {
            this.Text = text;
            this.Location = location;
            this.Height = height;
            this.FontName = fontName;
        }

        public Rectangle GetRectangle(DisplayPipeline display)
        {
            var rec = display.Measure2dText(Text, Location, true, 0, Height, FontName);
            // Inflate applies to both sides: left and right move out by Padding, while top and
            // bottom move in by Padding.
            rec.Inflate(new System.Drawing.Size(Padding, -Padding));
            return rec;
        }
        public Rectangle3d GetRectangle3d(DisplayPipeline display)
        {
            var r = GetRectangle(display);
            var xInt = ((double)r.Width).Centered();
            // The measured height can be negative, so its absolute value is used; pixel values
            // serve as coordinates in a plane at Location.
            var yInt = ((double)Math.Abs(r.Height)).Centered();
            return new Rectangle3d(new Plane(Location.ToPoint3d(), Vector3d.XAxis, Vector3d.YAxis), xInt, yInt);
        }
        public override void Draw(DisplayPipeline display)
        {
            if (DrawBorder)
            {
                var poly = GetRectangle3d(display).ToPolyline();
                // The border uses TextStatus, so it finishes along with the text in the first half
                // of Status.
                var animPoly = BorderAnimator.Animate(poly, TextStatus);
                if (animPoly is not null)
                {
                    for (int i = 0; i < animPoly.Count - 1; i++)
                    {
                        Point2d p = new Point2d(animPoly[i]);
                        Point2d p2 = new Point2d(animPoly[i + 1]);

                        display.Draw2dLine(p.ToPoint(), p2.ToPoint(), BorderColor, BorderThickness);
                    }
                }
            }

            if (DrawFill)
            {
                var rect = GetRectangle(display);
                // The value passed to SetTransparency rises from 0 to 80 as FillStatus goes from 0
                // to 1.
                var fill = SetTransparency((int)(FillStatus * 80), FillColor);
                // Swapping top and bottom covers the same area with the height's sign flipped.
                // Drawing both means one of them has a non-negative height, whichever sign the
                // measurement gave.
                var shadow = Rectangle.FromLTRB(rect.Left, rect.Bottom, rect.Right, rect.Top);
                display.Draw2dRectangle(shadow, Color.Empty, 1, fill);
                display.Draw2dRectangle(rect, Color.Empty, 1, fill);
            }

            display.Draw2dText(Text, TextColor, Location, true, CurrentHeight, FontName);
        }
    }
}
