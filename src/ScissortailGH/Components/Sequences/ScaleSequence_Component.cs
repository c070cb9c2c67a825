using System;
using System.Linq;
using Grasshopper.Kernel;
using ScissortailGH.Params;
using Scissortail.Params;
using Scissortail.Model.Sequence;
using Rhino.Geometry;
using STUDIO.GH.Components;

namespace ScissortailGH.Components.Sequences
{
    /// <summary>
    /// Scales a sequence by a factor around a center frame and returns the result as a new
    /// sequence.
    /// </summary>
    public class ScaleSequence_Component : STUDIOLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the ScaleSequence_Component class.
        /// </summary>
        public ScaleSequence_Component()
          : base("Scale Sequence", "Scale",
              "Scale a sequence by some factor around a center frame",
              "Scissortail", "Sequence")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence to shift", GH_ParamAccess.item);
            // Factor 1 is the default and leaves the sequence as it was.
            pManager.AddNumberParameter("Scale Factor", "F", "Number of frames to shift. Default: 0.", GH_ParamAccess.item, 1);
            pManager.AddParameter(new Frame_Param(), "Center", "C", "Value to scale around", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequences", "S", "Sequence to shift", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Sequence gh_sequence = new GH_Sequence();
            double scaleFactor = 1;
            GH_Frame gh_frame = new GH_Frame();

            if (!DA.GetData(0, ref gh_sequence)) return;
            if (!DA.GetData(1, ref scaleFactor)) return;
            // The center has no default, so an unconnected center stops the solve and produces no
            // output.
            if (!DA.GetData(2, ref gh_frame)) return;

            ISequence sequence = gh_sequence.Value;
            if (sequence != null)
            {
                // Scaling works on a copy, because the incoming sequence may also be feeding other
                // components or sitting in the library.
                ISequence copy = sequence.Copy();

                copy.Scale(scaleFactor, gh_frame.Value);

                DA.SetData(0, new GH_Sequence(copy));
            }
            else
            {
                // A null sequence gives empty output rather than an error.
                DA.SetData(0, null);
            }
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("406A8769-D73D-406F-8356-BB1F34FEFBD0");
    }
}
