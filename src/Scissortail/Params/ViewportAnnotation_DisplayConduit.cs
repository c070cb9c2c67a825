/*
 * Display conduit that draws one ViewportAnnotation in Rhino's foreground pass on every redraw
 * while it is enabled.
 */
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino;
using Scissortail.Model.Animation.Animators;
using Scissortail.Model.Viewport;

namespace Scissortail.Params
{
    public class ViewportAnnotation_DisplayConduit : DisplayConduit
    {
        public ViewportAnnotation Annotation { get; set; }
        public ViewportAnnotation_DisplayConduit(ViewportAnnotation annotation)
        {
            // The annotation can be replaced through the property, and the next redraw uses the
            // new one.
            Annotation = annotation;
        }

        protected override void DrawForeground(DrawEventArgs e)
        {
            base.DrawForeground(e);
            Annotation.Draw(e.Display);
        }
    }

}
