/*
 * Builds one multi-step sequence from a list of significant frames, an optional list of values, an
 * optional list of step lengths and two flags. It hands them all to
 * SequenceBuilder.CreateMultiStepSequenceByStepLength and wraps the result as the single output.
 * Only the frames input is required; the other four are marked optional after registration.
 */
using Grasshopper.Kernel;
using ScissortailGH.Params;
using Scissortail.Params;
using STUDIO.GH;
using STUDIO.GH.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using Scissortail.Model.Sequence;

namespace Scissortail.Components.Sequences
{
    public class CreateSequenceByStepLength_Component : STUDIOLicensedComponent
    {
        public CreateSequenceByStepLength_Component() : base("Create Sequence By Step Length", "SeqStepLength", "Create a sequence with provided step lengths", "Scissortail", "Sequence") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Frame_Param(), "Frames", "F", "Significant frames", GH_ParamAccess.list);
            pManager.AddNumberParameter("Values", "V", "Significant values", GH_ParamAccess.list);
            pManager.AddIntegerParameter("StepLengths", "L", "Step lengths. If not provided, steps take on the full length between frames.", GH_ParamAccess.list);
            pManager.AddBooleanParameter("NullBefore", "NB", "Null before sequence", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("NullAfter", "NA", "Null after sequence", GH_ParamAccess.item, false);
            // Optional flags are set by index, so they depend on the registration order above;
            // reordering the inputs means moving these indices too.
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Frame> frames = new List<GH_Frame>();
            List<double> values = new List<double>();
            List<int> stepLengths = new List<int>();
            bool nullBefore = false;
            bool nullAfter = false;

            if(!DA.GetDataList(0, frames))
            {
                return;
            }
            // A values list that yields no data is passed to the builder as null, not as an empty
            // list; step lengths below are treated the same way.
            if(!DA.GetDataList(1, values))
            {
                values = null;
            }
            if(!DA.GetDataList(2, stepLengths))
            {
                stepLengths = null;
            }
            // When a flag input is empty, the local initial false stays in place, matching the
            // registered default.
            DA.GetData(3, ref nullBefore);
            DA.GetData(4, ref nullAfter);

            // Frames are unwrapped lazily through Select, so the builder receives the frame values
            // in input order.
            ISequence sequence = SequenceBuilder.CreateMultiStepSequenceByStepLength(frames.Select(f => f.Value), values, stepLengths, nullBefore, nullAfter);
            DA.SetData(0, new GH_Sequence(sequence));
        }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("1DD80F05-2813-46D1-BED4-068CD9C326AA");
    }
}
