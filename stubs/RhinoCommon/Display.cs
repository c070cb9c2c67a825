// Stand-in for Rhino's RhinoCommon (Rhino can't be had here): views with a perspective camera,
// display conduits, and a display pipeline that draws for real onto each view's bitmap with
// System.Drawing.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Rhino.Display
{
    public enum PointStyle
    {
        RoundSimple,
    }

    /// <summary>A window onto the model: a viewport and the bitmap it is drawn on.</summary>
    public class RhinoView
    {
        private static readonly Color Background = Color.FromArgb(190, 190, 190);

        private readonly Bitmap m_bitmap;
        private bool m_drawing;

        internal RhinoView(string name, int width, int height, Point3d cameraLocation, Point3d cameraTarget, Vector3d cameraUp, double lensLength)
        {
            Bounds = new Rectangle(0, 0, width, height);
            ActiveViewport = new RhinoViewport(this, name, cameraLocation, cameraTarget, cameraUp, lensLength);
            m_bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(m_bitmap))
            {
                graphics.Clear(Background);
            }
        }

        public RhinoViewport ActiveViewport { get; }

        public Rectangle Bounds { get; }

        /// <summary>
        /// Clears the bitmap and lets every enabled conduit draw its foreground, in the order they
        /// were enabled. A Redraw started while this one runs is ignored.
        /// </summary>
        public void Redraw()
        {
            if (m_drawing)
            {
                return;
            }
            m_drawing = true;
            using (var graphics = Graphics.FromImage(m_bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.Clear(Background);
                var args = new DrawEventArgs(new DisplayPipeline(graphics, ActiveViewport), ActiveViewport);
                DisplayConduit.DrawAllForeground(args);
            }
            m_drawing = false;
        }

        /// <summary>A copy of the view's bitmap as last drawn.</summary>
        public Bitmap CaptureToBitmap()
        {
            return new Bitmap(m_bitmap);
        }
    }

    /// <summary>A perspective camera: location, target, up vector and 35 mm lens length.</summary>
    public class RhinoViewport
    {
        private readonly RhinoView m_view;
        private Point3d m_location;
        private Point3d m_target;

        internal RhinoViewport(RhinoView view, string name, Point3d location, Point3d target, Vector3d up, double lensLength)
        {
            m_view = view;
            Name = name;
            m_location = location;
            m_target = target;
            CameraUp = up;
            Camera35mmLensLength = lensLength;
        }

        public string Name { get; }

        public Point3d CameraLocation => m_location;

        public Point3d CameraTarget => m_target;

        /// <summary>Target minus location.</summary>
        public Vector3d CameraDirection => m_target - m_location;

        public Vector3d CameraUp { get; set; }

        public double Camera35mmLensLength { get; set; }

        /// <summary>Moves the camera; the target stays.</summary>
        public void SetCameraLocation(Point3d cameraLocation, bool updateTargetLocation)
        {
            m_location = cameraLocation;
        }

        /// <summary>Moves the target; the camera stays.</summary>
        public void SetCameraTarget(Point3d targetLocation, bool updateCameraLocation)
        {
            m_target = targetLocation;
        }

        /// <summary>Keeps the camera where it is and puts the target at location + direction.</summary>
        public void SetCameraDirection(Vector3d cameraDirection, bool updateTargetLocation)
        {
            m_target = m_location + cameraDirection;
        }

        /// <summary>The camera's unit direction, screen-right and screen-up vectors.</summary>
        internal void GetCameraFrame(out Vector3d direction, out Vector3d right, out Vector3d up)
        {
            direction = CameraDirection;
            direction.Unitize();
            right = Vector3d.CrossProduct(direction, CameraUp);
            if (!right.Unitize())
            {
                // The up vector is along the view: fall back to a world axis.
                right = Vector3d.CrossProduct(direction, Vector3d.ZAxis);
                if (!right.Unitize())
                {
                    right = Vector3d.CrossProduct(direction, Vector3d.YAxis);
                    right.Unitize();
                }
            }
            up = Vector3d.CrossProduct(right, direction);
        }

        /// <summary>
        /// Perspective projection to client pixels (Y down): the target lands at the centre of the
        /// view, and the pixel scale is width * lens / 36.
        /// </summary>
        public Point2d WorldToClient(Point3d worldPoint)
        {
            GetCameraFrame(out var direction, out var right, out var up);
            Vector3d v = worldPoint - m_location;
            double x = Vector3d.Dot(v, right);
            double y = Vector3d.Dot(v, up);
            double z = Vector3d.Dot(v, direction);
            Rectangle bounds = m_view.Bounds;
            double scale = bounds.Width * Camera35mmLensLength / 36.0;
            return new Point2d(bounds.Width / 2.0 + scale * x / z, bounds.Height / 2.0 - scale * y / z);
        }
    }

    public class DrawEventArgs : EventArgs
    {
        internal DrawEventArgs(DisplayPipeline display, RhinoViewport viewport)
        {
            Display = display;
            Viewport = viewport;
        }

        public DisplayPipeline Display { get; }

        public RhinoViewport Viewport { get; }
    }

    /// <summary>Something drawn in every view's redraw while it is enabled.</summary>
    public class DisplayConduit
    {
        // Enabled conduits in the order they were enabled.
        private static readonly List<DisplayConduit> s_enabled = new List<DisplayConduit>();

        protected DisplayConduit()
        {
        }

        public bool Enabled
        {
            get => s_enabled.Contains(this);
            set
            {
                if (value && !s_enabled.Contains(this))
                {
                    s_enabled.Add(this);
                }
                else if (!value)
                {
                    s_enabled.Remove(this);
                }
            }
        }

        protected virtual void DrawForeground(DrawEventArgs e)
        {
        }

        /// <summary>
        /// Draws each enabled conduit once, following the live list: conduits enabled during the
        /// pass are drawn too, conduits disabled before their turn are skipped.
        /// </summary>
        internal static void DrawAllForeground(DrawEventArgs e)
        {
            var drawn = new HashSet<DisplayConduit>();
            while (true)
            {
                DisplayConduit next = null;
                for (int i = 0; i < s_enabled.Count; i++)
                {
                    if (!drawn.Contains(s_enabled[i]))
                    {
                        next = s_enabled[i];
                        break;
                    }
                }
                if (next == null)
                {
                    return;
                }
                drawn.Add(next);
                next.DrawForeground(e);
            }
        }
    }

    /// <summary>Draws onto a view's bitmap; 3D input goes through the viewport's projection.</summary>
    public class DisplayPipeline
    {
        // Keeps projected points far behind or beside the camera within what GDI+ accepts.
        private const float MaxCoordinate = 1e6f;

        private readonly Graphics m_graphics;
        private readonly RhinoViewport m_viewport;

        internal DisplayPipeline(Graphics graphics, RhinoViewport viewport)
        {
            m_graphics = graphics;
            m_viewport = viewport;
        }

        private static float Clamp(double value)
        {
            return (float)Math.Max(-MaxCoordinate, Math.Min(MaxCoordinate, value));
        }

        private PointF Project(Point3d point)
        {
            Point2d p = m_viewport.WorldToClient(point);
            return new PointF(Clamp(p.X), Clamp(p.Y));
        }

        private static double ScreenDistance(PointF a, PointF b)
        {
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }

        /// <summary>
        /// The screen box of text of this pixel height: centred on the point when middleJustified,
        /// otherwise with its lower-left corner there.
        /// </summary>
        private static RectangleF TextBox(string text, Point2d point, bool middleJustified, int height, string fontFace)
        {
            double width = TextMeasure.Width(text, fontFace, height);
            double left = middleJustified ? point.X - width / 2 : point.X;
            double top = middleJustified ? point.Y - height / 2.0 : point.Y - height;
            return new RectangleF((float)left, (float)top, (float)width, height);
        }

        public void Draw2dLine(System.Drawing.Point from, System.Drawing.Point to, Color color, float thickness)
        {
            using (var pen = new Pen(color, thickness))
            {
                m_graphics.DrawLine(pen, from, to);
            }
        }

        /// <summary>
        /// Fills then strokes the rectangle; a transparent colour draws nothing, and so does a
        /// rectangle of negative height.
        /// </summary>
        public void Draw2dRectangle(Rectangle rectangle, Color strokeColor, int thickness, Color fillColor)
        {
            using (var brush = new SolidBrush(fillColor))
            using (var pen = new Pen(strokeColor, thickness))
            {
                m_graphics.FillRectangle(brush, rectangle);
                m_graphics.DrawRectangle(pen, rectangle);
            }
        }

        /// <summary>
        /// Text of the given pixel height, centred on the point when middleJustified, otherwise
        /// with its lower-left corner there. A height of 0 or less draws nothing.
        /// </summary>
        public void Draw2dText(string text, Color color, Point2d screenCoordinate, bool middleJustified, int height, string fontface)
        {
            if (height <= 0)
            {
                return;
            }
            RectangleF box = TextBox(text, screenCoordinate, middleJustified, height, fontface);
            TextMeasure.Draw(m_graphics, text, fontface, height, color, new RectangleF(Clamp(box.X), Clamp(box.Y), box.Width, box.Height));
        }

        /// <summary>
        /// The screen box of Draw2dText's text (rotationRadians is not used). As the host does, the
        /// box is returned upside down: Y is its bottom edge and Height is minus the text height.
        /// </summary>
        public Rectangle Measure2dText(string text, Point2d definitionPoint, bool middleJustified, double rotationRadians, int height, string fontFace)
        {
            RectangleF box = TextBox(text, definitionPoint, middleJustified, height, fontFace);
            int x0 = (int)Math.Round(box.Left);
            int y0 = (int)Math.Round(box.Top);
            int x1 = (int)Math.Round(box.Right);
            int y1 = (int)Math.Round(box.Bottom);
            return new Rectangle(x0, y1, x1 - x0, -(y1 - y0));
        }

        public void DrawCurve(Curve curve, Color color, int thickness)
        {
            var points = new PointF[curve.m_points.Count];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Project(curve.m_points[i]);
            }
            using (var pen = new Pen(color, thickness))
            {
                pen.LineJoin = LineJoin.Round;
                m_graphics.DrawLines(pen, points);
            }
        }

        /// <summary>
        /// A filled triangle with its tip at tip, pointing along direction, worldSize model units
        /// long (screenSize is not used).
        /// </summary>
        public void DrawArrowHead(Point3d tip, Vector3d direction, Color color, double screenSize, double worldSize)
        {
            Vector3d unit = direction;
            unit.Unitize();
            PointF tipScreen = Project(tip);
            PointF back = Project(tip - unit * worldSize);
            // The base is as wide as two thirds of the on-screen length.
            double dx = (tipScreen.X - back.X) / 3.0;
            double dy = (tipScreen.Y - back.Y) / 3.0;
            var triangle = new[]
            {
                tipScreen,
                new PointF(Clamp(back.X - dy), Clamp(back.Y + dx)),
                new PointF(Clamp(back.X + dy), Clamp(back.Y - dx)),
            };
            using (var brush = new SolidBrush(color))
            {
                m_graphics.FillPolygon(brush, triangle);
            }
        }

        /// <summary>
        /// A filled circle of the given radius in model units, with a strokeWidth-pixel outline.
        /// </summary>
        public void DrawPoint(Point3d point, PointStyle style, Color strokeColor, Color fillColor, float radius, float strokeWidth, float secondarySize, float rotationRadians, bool diameterIsInPixels, bool autoScaleForDpi)
        {
            PointF center = Project(point);
            m_viewport.GetCameraFrame(out _, out var right, out _);
            PointF edge = Project(point + right * radius);
            double r = ScreenDistance(center, edge);
            using (var path = new GraphicsPath())
            using (var brush = new SolidBrush(fillColor))
            using (var pen = new Pen(strokeColor, strokeWidth))
            {
                path.AddEllipse((float)(center.X - r), (float)(center.Y - r), (float)(2 * r), (float)(2 * r));
                m_graphics.FillPath(brush, path);
                m_graphics.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// Text drawn flat on screen, centred on the projected plane origin, as many pixels high as
        /// the height measured along the plane's Y axis projects to; under half a pixel draws nothing.
        /// </summary>
        public void Draw3dText(string text, Color color, Plane textPlane, double height, string fontface, bool bold, bool italic, TextHorizontalAlignment horizontalAlignment, TextVerticalAlignment verticalAlignment)
        {
            PointF origin = Project(textPlane.Origin);
            PointF top = Project(textPlane.Origin + textPlane.YAxis * height);
            double pixels = ScreenDistance(origin, top);
            if (pixels < 0.5)
            {
                return;
            }
            double width = TextMeasure.Width(text, fontface, pixels);
            TextMeasure.Draw(m_graphics, text, fontface, (float)pixels, color, new RectangleF(Clamp(origin.X - width / 2), Clamp(origin.Y - pixels / 2), (float)width, (float)pixels));
        }
    }
}
