/*
 * Base type for annotations drawn in screen space over the active Rhino viewport. Subclasses
 * implement Draw. A Status value clamped to 0..1 carries animation progress and is passed on
 * through UpdateChildrenStatus whenever it is set. The viewport helpers read the active document's
 * active view at call time rather than holding one. The other helpers measure text and build
 * padded text rectangles.
 */
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino;
using Scissortail.Model.Animation.Animators;
using STUDIO.RhinoCommon.RhinoGeometryExtensions;
using System;
using System.Drawing;
using System.Linq;

namespace Scissortail.Model.Viewport
{
    public abstract class ViewportAnnotation
    {
        protected ViewportAnnotation() { }
        public abstract void Draw(DisplayPipeline display);
        /// <summary>
        /// A new ViewportInfo is built on each access, so it reflects the camera at that moment.
        /// </summary>
        public ViewportInfo CurrentViewport => new ViewportInfo(RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport);

        private double _status = 1.0;

        public double Status
        {
            get => _status;
            set
            {
                // Clamps before storing: setting 1.5 stores 1.0 and setting -0.2 stores 0.0.
                // Children receive the clamped value.
                _status = Math.Max(0.0, Math.Min(1.0, value));
                UpdateChildrenStatus(Status);
            }
        }

        /// <summary>
        /// Called from the Status setter with the clamped value. The base does nothing, so
        /// overrides decide how to pass it on.
        /// </summary>
        public virtual void UpdateChildrenStatus(double status)
        {

        }

        public static Point2d WorldToViewport(Point3d worldPoint)
        {
            return RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport.WorldToClient(worldPoint);
        }

        protected Plane GetCameraPlane(ViewportInfo viewport)
        {
            viewport = new ViewportInfo(RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport);
            // The plane's origin sits at the camera, with X and Y along the camera's X and Y axes.
            var plane = new Plane(viewport.CameraLocation, viewport.CameraX, viewport.CameraY);
            return plane;
        }


        internal int GetTextWidth(string text, int height, string fontName)
        {
            DimensionStyle dimensionStyle = new DimensionStyle();
            dimensionStyle.TextHeight = height;
            dimensionStyle.DimensionScaleValue = ScaleValue.OneToOne();
            dimensionStyle.Font = new Rhino.DocObjects.Font(fontName);
            Rhino.Geometry.TextEntity textEntity = Rhino.Geometry.TextEntity.Create(text, Plane.WorldXY, dimensionStyle, false, 0.0, 0.0);
            Box textBox = new Box(textEntity.GetBoundingBox(true));
            // Width is the X extent of the text's world-aligned bounding box at the given height,
            // truncated to an int.
            return (int)textBox.X.Length;
        }
        internal Rectangle3d GetTextRectangle(string text, int height, string fontName, int padding, Point2d point2d)
        {
            int width = GetTextWidth(text, height, fontName);
            width += padding * 2;
            height += padding * 2;
            var plane = new Plane(point2d.ToPoint3d(), Vector3d.XAxis, Vector3d.YAxis);
            // Padding is added on both sides. For example, text 40 wide with height 12 and padding
            // 4 gives a 48 by 20 rectangle on a plane at point2d.
            return new Rectangle3d(plane, ((double)width).Centered(), ((double)height).Centered());
        }
        public Color SetTransparency(int alpha, Color color)
        {
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }
    }
}
