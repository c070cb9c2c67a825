/*
 * Grasshopper parameter that holds GH_Annotation items and takes part in viewport preview. Its
 * preview calls and clipping box go to the base parameter's preview helpers, which work over the
 * stored items.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Rhino.Display;
using System;

namespace Scissortail.Params
{
    public class Annotation_Param : GH_Param<GH_Annotation>, IGH_PreviewObject
    {
        public Annotation_Param() : base("Annotation", "Ann", "Animatable Annotation", "Scissortail", "Params", GH_ParamAccess.item) { }

        /// <summary>
        /// Fixed id that identifies this parameter type in saved definitions. Changing it stops
        /// existing definitions from matching it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("fe9fd688-2bd1-47be-94f2-018940df382e");
        public bool Hidden { get; set; }
        public bool IsPreviewCapable { get; } = true;

        /// <summary>
        /// The box around every annotation this parameter holds.
        /// </summary>
        public BoundingBox ClippingBox => Preview_ComputeClippingBox();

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
