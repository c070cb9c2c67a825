// Stand-in for Grasshopper (the host can't be had here): viewport preview of parameters and of
// the data items they hold.
using Rhino.Display;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// What the document hands to each previewable object when a viewport draws.
    /// </summary>
    public interface IGH_PreviewArgs
    {
        DisplayPipeline Display { get; }

        RhinoViewport Viewport { get; }
    }

    /// <summary>
    /// An object in the document (usually a parameter) that draws a preview.
    /// </summary>
    public interface IGH_PreviewObject
    {
        void DrawViewportWires(IGH_PreviewArgs args);

        void DrawViewportMeshes(IGH_PreviewArgs args);
    }

    /// <summary>
    /// A data item (usually a goo) that draws itself in the preview.
    /// </summary>
    public interface IGH_PreviewData
    {
        Rhino.Geometry.BoundingBox ClippingBox { get; }

        void DrawViewportWires(GH_PreviewWireArgs args);

        void DrawViewportMeshes(GH_PreviewMeshArgs args);
    }

    public class GH_PreviewWireArgs
    {
        public GH_PreviewWireArgs(RhinoViewport viewport, DisplayPipeline pipeline)
        {
            Viewport = viewport;
            Pipeline = pipeline;
        }

        public RhinoViewport Viewport { get; }

        public DisplayPipeline Pipeline { get; }
    }

    public class GH_PreviewMeshArgs
    {
        public GH_PreviewMeshArgs(RhinoViewport viewport, DisplayPipeline pipeline)
        {
            Viewport = viewport;
            Pipeline = pipeline;
        }

        public RhinoViewport Viewport { get; }

        public DisplayPipeline Pipeline { get; }
    }

    internal sealed class GH_PreviewArgs : IGH_PreviewArgs
    {
        internal GH_PreviewArgs(DisplayPipeline display, RhinoViewport viewport)
        {
            Display = display;
            Viewport = viewport;
        }

        public DisplayPipeline Display { get; }

        public RhinoViewport Viewport { get; }
    }
}
