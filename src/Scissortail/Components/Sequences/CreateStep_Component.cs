/*
 * Creates a single-step sequence between two frames and outputs it as a sequence. Its inputs are a
 * start value, an end value, null-before and null-after flags, and an interpolation choice. The
 * two frames are required; every other input is optional and keeps its initial local value when
 * empty: 0 and 1 for the values, false for both flags, and 1 for the interpolation type.
 */
using Grasshopper.Kernel;
using ScissortailGH.Params;
using Scissortail.Params;
using STUDIO.GH;
using STUDIO.GH.Components;
using System;
using Scissortail.Model.Sequence;
using System.Drawing;

namespace Scissortail.Components.Sequences
{
    public class CreateStep_Component : STUDIOLicensedComponent
    {
        public CreateStep_Component() : base("Create Step", "Step", "Create a sequence of one time step", "Scissortail", "Sequence") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Frame_Param(), "Start Frame", "F0", "Starting frame for the step", GH_ParamAccess.item);
            pManager.AddParameter(new Frame_Param(), "End Frame", "F1", "Ending frame for the step", GH_ParamAccess.item);
            pManager.AddNumberParameter("Start Value", "V0", "Starting Value for the step. Default: 0.", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddNumberParameter("End Value", "V1", "Ending Value for the step. Default: 1.", GH_ParamAccess.item);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Null Before", "N0", "True if value should be null before start frame. Default: false.", GH_ParamAccess.item);
            pManager[4].Optional = true;
            pManager.AddBooleanParameter("Null After", "N1", "True if value should be null after end frame. Default: false.", GH_ParamAccess.item);
            pManager[5].Optional = true;
            // Each Optional flag follows the AddXParameter call it belongs to, so indices 2 to 6
            // match the order of registration.
            pManager.AddIntegerParameter("Interpolation Type", "I", "0: Linear, 1: Smooth (Default)", GH_ParamAccess.item);
            pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Step", "S", "Single step sequence", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These wrappers are placeholders replaced by GetData; the solve ends before they are
            // used if either frame is missing.
            GH_Frame frame0 = new GH_Frame();
            GH_Frame frame1 = new GH_Frame();
            double value0 = 0.0;
            double value1 = 1.0;
            bool nullBefore = false;
            bool nullAfter = false;
            int interpolationType = 1;

            if(!DA.GetData(0, ref frame0))
            {
                return;
            }
            if (!DA.GetData(1, ref frame1))
            {
                return;
            }
            DA.GetData(2, ref value0);
            DA.GetData(3, ref value1);
            DA.GetData(4, ref nullBefore);
            DA.GetData(5, ref nullAfter);
            DA.GetData(6, ref interpolationType);

            // Values above 1 are capped, so an input of 3 becomes 1, which the input description
            // names Smooth; 0 stays 0, Linear.
            interpolationType = Math.Min(interpolationType, 1);

            // The null flags are set through the object initializer after construction, and the
            // integer is cast straight to InterpolationType.
            Step step = new Step(frame0.Value, frame1.Value, value0, value1, (InterpolationType)interpolationType) { NullBeforeStart = nullBefore, NullAfterEnd = nullAfter};
            DA.SetData(0, new GH_Sequence(step));
        }

        protected override Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("8252CD1F-9CED-4335-BFD3-4EE866A49F43");
    }
}
