using Grasshopper.Kernel;
using ScissortailGH.Params;
using Scissortail.Params;
using Scissortail.Model.Sequence;
using STUDIO.GH.Components;
using System;

namespace ScissortailGH.Components.Sequences
{
    /// <summary>
    /// Builds a new sequence spanning part of another one, chosen by parameters measured along the
    /// base sequence.
    /// </summary>
    public class CreateSubSequence : STUDIOLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the CreateSubSequence class.
        /// </summary>
        public CreateSubSequence()
          : base("Create Subsequence", "SubSeq",
              "Create Subsequence",
              "Scissortail", "Sequence")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Base sequence", GH_ParamAccess.item);

            pManager.AddNumberParameter("Start Parameter", "P0", "Start Parameter. Default = 0", GH_ParamAccess.item, 0);
            pManager[1].Optional = true;
            
            pManager.AddNumberParameter("End Parameter", "P1", "End Parameter. Default = 1", GH_ParamAccess.item, 1);
            pManager[2].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Base sequence", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Sequence baseSequence = new GH_Sequence();
            double p0 = 0;
            double p1 = 1;

            // The sequence is required; P0 and P1 are optional and keep their defaults of 0 and 1
            // when left unconnected.
            if (!DA.GetData(0, ref baseSequence)) return;
            DA.GetData(1, ref p0);
            DA.GetData(2, ref p1);

            ISequence seq = baseSequence.Value;

            // Parameters map linearly onto frames: with StartFrame 100, Length 50, P0 0.2 and P1
            // 0.8, the result is frames 110 to 140.
            int start = (int)Math.Round(seq.StartFrame + p0 * seq.Length);
            int end = (int)Math.Round(seq.StartFrame + p1 * seq.Length);

            // Only the start and end frames come from the base sequence; its own interpolation is
            // not carried over.
            Step newSeq = new Step(start, end, 0, 1.0, InterpolationType.Smooth);

            DA.SetData(0, new GH_Sequence(newSeq));
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("DAA3D6FF-8FBA-48C7-BC21-CBE5A4E75857");
    }
}
