using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using STUDIO.GH.Components;
using Scissortail.Params;
using Scissortail.Model.Sequence;
using System.Drawing;

namespace ScissortailGH.Components.Sequences
{
    /// <summary>
    /// Turns a parameter measured along a sequence into a frame number.
    /// </summary>
    public class GetFrameAtParameter : STUDIOLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the GetFrameAtParameter class.
        /// </summary>
        public GetFrameAtParameter()
          : base("Get Frame At Parameter", "FrameAt",
              "Get the frame within a sequence at a parameter (0, 1)",
              "Scissortail", "Sequence")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence to evaluate", GH_ParamAccess.item);
            pManager.AddNumberParameter("Parameter", "P", "Sequence parameter", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Frame", "F", "Frame", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Sequence gh_sequence = new GH_Sequence();
            double parameter = 0;

            if (!DA.GetData(0, ref gh_sequence)) return;
            // The parameter is not clamped, so values outside 0 to 1 give frames before the start
            // or after the end.
            if (!DA.GetData(1, ref parameter)) return;

            ISequence sequence = gh_sequence.Value;

            // Rounds to the nearest frame: StartFrame 10, Length 25 and P 0.5 give 22.5, and
            // Math.Round uses banker's rounding, so the result is 22.
            int frame = (int)Math.Round(sequence.StartFrame + parameter * sequence.Length);

            DA.SetData(0, frame);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("648027DD-AB0B-4220-BDAD-A079F91CC1AA");
    }
}
