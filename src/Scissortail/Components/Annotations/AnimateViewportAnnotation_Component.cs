/*
 * Follows the same flow as the annotation animator but for viewport annotations: it reads a status
 * number and a viewport annotation, writes the number into the annotation's Status, and outputs it
 * in a new wrapper. The status is not clamped to the 0 to 1 range the input describes.
 */
using Grasshopper.Kernel;
using ScissortailGH.Params;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;
using System.Drawing;

namespace Scissortail.Components.Annotations
{
    public class AnimateViewportAnnotation_Component : STUDIOLicensedComponent
    {
        public AnimateViewportAnnotation_Component() : base("Animate Viewport Annotation", "Animate2D", "Animate a viewport annotation", "Scissortail", "Annotation") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Status", "S", "Status between 0 (off) and 1 (on)", GH_ParamAccess.item);
            pManager.AddParameter(new ViewportAnnotation_Param(), "Annotation", "A", "Animatable Viewport Annotation", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new ViewportAnnotation_Param(), "Annotation", "A", "Animated Viewport Annotation", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double status = 0.0;
            GH_ViewportAnnotation annotation = null;

            if (!DA.GetData(0, ref status))
            {
                return;
            }
            // Both inputs are required; a missing one ends the solve with nothing output.
            if (!DA.GetData(1, ref annotation))
            {
                return;
            }

            // Status is written to the value taken from the incoming wrapper itself, with no
            // duplicate made first.
            var annot = annotation.Value;
            if (annot != null)
            {
                annot.Status = status;
                // The new wrapper is also given this component as its second argument.
                DA.SetData(0, new GH_ViewportAnnotation(annot, this));
            }
            else
            {
                DA.SetData(0, null);
            }
        }

        protected override Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("0bc77ca9-79ff-4989-94e2-732b81a367d8");
    }
}
