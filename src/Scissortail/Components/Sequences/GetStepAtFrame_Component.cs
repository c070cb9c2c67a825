/*
 * Finds the step a sequence is in at a given frame and outputs it wrapped in a new Sequence. Both
 * the frame and the sequence are required, and a wrapper with no sequence gives a null output.
 */
using Grasshopper.Kernel;
using STUDIO.GH.Components;
using System;
using Scissortail.Params;
using Scissortail.Model.Sequence;

namespace Scissortail.Components.Sequences
{
    public class GetStepAtFrame_Component : STUDIOLicensedComponent
    {
        public GetStepAtFrame_Component() : base("Get Step At Frame", "GetStep", "Get the current step at a frame", "Scissortail", "Sequence") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Frame", "F", "Frame number at which to evaluate sequence", GH_ParamAccess.item);
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence to evaluate", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Step", "S", "One Step Sequence at frame", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // -1 is only an initial value; the frame input has no default, so the solve stops
            // before this value is used.
            int frame = -1;
            GH_Sequence sequence = null;
            if (!DA.GetData(0, ref frame))
            {
                return;
            }
            if (!DA.GetData(1, ref sequence))
            {
                return;
            }

            if (sequence.Value != null)
            {
                // The step returned by GetStepAtFrame is not output directly; it is passed to the
                // Sequence constructor, and that Sequence is what gets wrapped.
                ISequence step = sequence.Value.GetStepAtFrame(frame);
                DA.SetData(0, new GH_Sequence(new Sequence(step)));
            }
            else
            {
                DA.SetData(0, null);
            }
        }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("BA788185-EF6F-4EDD-9745-5B0FA5DA12B9");
    }
}
