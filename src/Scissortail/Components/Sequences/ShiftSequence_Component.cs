/*
 * Moves a sequence by a whole number of frames. The incoming sequence is copied, Shift is called
 * on the copy with the requested amount, and the copy is output. The amount is optional and stays
 * 0 when empty; a wrapper with no sequence gives a null output.
 */
using Grasshopper.Kernel;
using STUDIO.GH.Components;
using System;
using Scissortail.Params;

namespace Scissortail.Components.Sequences
{
    public class ShiftSequence_Component : STUDIOLicensedComponent
    {
        public ShiftSequence_Component() : base("Shift Sequence", "Shift", "Shift a sequence by some number of frames", "Scissortail", "Sequence") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence to shift", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Shift Amount", "N", "Number of frames to shift. Default: 0.", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequences", "S", "Sequence to shift", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Sequence gh_sequence = null;
            int shiftDelta = 0;

            if(!DA.GetData(0, ref gh_sequence))
            {
                return;
            }

            DA.GetData(1, ref shiftDelta);

            var sequence = gh_sequence.Value;
            if(sequence != null)
            {
                var shifted = sequence.Copy();
                // Shift is applied to the Copy() result, not to the instance the input wrapper
                // holds, and the amount is passed as given, including negative values.
                shifted.Shift(shiftDelta);
                DA.SetData(0, new GH_Sequence(shifted));
            }
            else
            {
                DA.SetData(0, null);
            }
        }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("6B942D59-D84C-4608-AB14-31BAA2B860E6");
    }
}
