/*
 * Grasshopper parameter for GH_ViewportAnnotation items that sends preview requests to the base
 * helpers. Those items draw nothing in preview, so their visible output comes from their conduits.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Scissortail.Model.Viewport;
using System;


namespace Scissortail.Params
{
    internal class ViewportAnnotation_Param : GH_Param<GH_ViewportAnnotation>, IGH_PreviewObject
    {
        public ViewportAnnotation_Param() : base("Viewport Annotation", "ViewAnn", "Animatable Viewport Annotation", "Scissortail", "Params", GH_ParamAccess.item) { }

        public override Guid ComponentGuid => new Guid("557ac395-3ba4-4400-a5a9-7b59a738c3aa");
        public bool Hidden { get; set; }
        public bool IsPreviewCapable { get; } = true;

        /// <summary>
        /// Never assigned, so it keeps the default box.
        /// </summary>
        public BoundingBox ClippingBox { get; }

        public void DrawViewportMeshes(IGH_PreviewArgs args)
        {
            Preview_DrawMeshes(args);
        }

        public void DrawViewportWires(IGH_PreviewArgs args)
        {
            Preview_DrawWires(args);
        }
    }
}
