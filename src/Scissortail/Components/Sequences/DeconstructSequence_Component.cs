/*
 * Splits one sequence into its start frame, end frame, start value and end value, plus the list of
 * steps it is made of, each output as its own sequence. When the incoming wrapper holds no
 * sequence, no output is set at all, so every output stays empty for that solve.
 */
using Grasshopper.Kernel;
using STUDIO.GH.Components;
using System;
using Scissortail.Params;
using System.Drawing;
using Scissortail.Model.Sequence;
using System.Linq;

namespace Scissortail.Components.Sequences
{
    public class DeconstructSequence_Component : STUDIOLicensedComponent
    {
        public DeconstructSequence_Component() : base("Deconstruct Sequence", "DeSeq", "Deconstruct a sequence", "Scissortail", "Sequence") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence to evaluate", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Start Frame", "F0", "Starting frame for the sequence.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("End Frame", "F1", "Ending frame for the sequence.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Start Value", "V0", "Starting Value for the sequence.", GH_ParamAccess.item);
            pManager.AddNumberParameter("End Value", "V1", "Ending Value for the sequence.", GH_ParamAccess.item);
            // This output reuses the nickname S of the input, but lists many sequences where the
            // input takes one.
            pManager.AddParameter(new Sequence_Param(), "Steps", "S", "Individual steps that make up this sequence", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Sequence gh_sequence = null;
            if(!DA.GetData(0, ref gh_sequence))
            {
                return;
            }

            var sequence = gh_sequence.Value;
            if (sequence != null)
            {
                // Frames go to the integer outputs and values to the number outputs, in
                // registration order 0 to 3.
                DA.SetData(0, sequence.StartFrame);
                DA.SetData(1, sequence.EndFrame);
                DA.SetData(2, sequence.StartValue);
                DA.SetData(3, sequence.EndValue);
                // The result of each step's Copy(), not the step itself, is wrapped in a new
                // GH_Sequence for the list output.
                DA.SetDataList(4, sequence.Steps.Select(st => new GH_Sequence(st.Copy())));
            }
        }

        protected override Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("2F3E462E-DFBC-4D59-ABF8-EC663B2FD906");
    }
}
