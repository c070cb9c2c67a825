/*
 * Wraps a ViewportAnnotation as Grasshopper data and keeps it on screen through a display conduit,
 * since its preview draw methods are empty. The conduit is enabled when the wrapper is built with
 * an annotation. It is disabled the next time the creating component's solution expires, so the
 * annotation stops drawing once that component recomputes.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Display;
using Scissortail.Model.Viewport;


namespace Scissortail.Params
{
    public class GH_ViewportAnnotation : GH_Goo<ViewportAnnotation>, IGH_PreviewData
    {
        /// <summary>
        /// Set only by the two-argument constructor. It stays null for the default constructor and
        /// for duplicates.
        /// </summary>
        private ViewportAnnotation_DisplayConduit m_conduit;

        public GH_ViewportAnnotation() { }

        public GH_ViewportAnnotation(ViewportAnnotation annotation, GH_Component creator)
        {
            Value = annotation;
            m_conduit = new ViewportAnnotation_DisplayConduit(annotation);
            m_conduit.Enabled = true;
            if (creator != null)
            {
                // Without a creator nothing is subscribed, so the conduit stays enabled.
                creator.SolutionExpired += OnCreatorComponentChanged;
            }

        }

        public Rhino.Geometry.BoundingBox ClippingBox => default(Rhino.Geometry.BoundingBox);
        internal void OnCreatorComponentChanged(IGH_DocumentObject sender, GH_SolutionExpiredEventArgs e)
        {
            m_conduit.Enabled = false;
            // Unsubscribes so that this handler runs at most once per wrapper.
            sender.SolutionExpired -= OnCreatorComponentChanged;

        }
        public override bool IsValid => Value != null;

        public override string TypeName => "ViewportAnnotationGH";

        public override string TypeDescription => "Scissortail Viewport Annotation";

        public override IGH_Goo Duplicate()
        {
            // A duplicate holds the same annotation but no conduit of its own: the original's
            // conduit draws it, and is turned off with its creator.
            return new GH_ViewportAnnotation { Value = Value };
        }


        public override string ToString()
        {
            return Value.ToString();
        }

        public void DrawViewportWires(GH_PreviewWireArgs args)
        {
        }

        public void DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
        }
    }
}
