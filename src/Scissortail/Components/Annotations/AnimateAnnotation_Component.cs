/*
 * Takes a number and an annotation, and outputs a duplicate of the annotation whose Status is that
 * number. The Status input describes 0 as off and 1 as on, but the number is passed through
 * without clamping.
 */
using Grasshopper.Kernel;
using STUDIO.GH.Components;
using System;
using Scissortail.Params;
using System.Drawing;

namespace Scissortail.Components.Annotations
{
    public class AnimateAnnotation_Component : STUDIOLicensedComponent
    {
        public AnimateAnnotation_Component() : base("Animate Annotation", "Animate", "Animate an annotation", "Scissortail", "Annotation") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Status", "S", "Status between 0 (off) and 1 (on)", GH_ParamAccess.item);
            pManager.AddParameter(new Annotation_Param(), "Annotation", "A", "Animatable Annotation", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Annotation_Param(), "Annotation", "A", "Animated Annotation", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double status = 0.0;
            GH_Annotation annotation = null;

            // Both inputs are required; if either has no data, the solve ends with no output set.
            if(!DA.GetData(0, ref status))
            {
                return;
            }
            if(!DA.GetData(1, ref annotation))
            {
                return;
            }

            // The status is set on a copy, so other holders of the incoming annotation keep theirs.
            var annot = annotation.Annotation?.Duplicate();
            if (annot != null)
            {
                annot.Status = status;
                // The duplicate is wrapped in a new GH_Annotation for the output.
                DA.SetData(0, new GH_Annotation(annot));
            }
            else
            {
                // When the incoming wrapper holds no annotation, a null item is output instead of
                // a wrapper.
                DA.SetData(0, null);
            }
        }

        protected override Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("60653C26-4182-45D2-A12C-E5DBA23DC5E3");
    }
}
