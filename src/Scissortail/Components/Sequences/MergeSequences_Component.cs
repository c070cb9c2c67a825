/*
 * Combines a list of sequences or steps into one Sequence, then sets whether it yields null before
 * its start and after its end. The list is required; the two flags are optional and default to
 * false.
 */
using Grasshopper.Kernel;
using Scissortail.Model.Sequence;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scissortail.Components.Sequences
{
    public class MergeSequences_Component : STUDIOLicensedComponent
    {
        public MergeSequences_Component() : base("Merge Sequences", "Merge", "Merge sequences/steps into one sequence", "Scissortail", "Sequence") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequences", "S", "List of sequences to merge", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Null Before", "N0", "True if value should be null before start frame. Default: false.", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddBooleanParameter("Null After", "N1", "True if value should be null after end frame. Default: false.", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Merged Sequence", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Sequence> gh_sequences = new List<GH_Sequence>();

            bool nullBefore = false;
            bool nullAfter = false;
            // An empty or missing list stops the solve before any Sequence is made.
            if(!DA.GetDataList(0, gh_sequences))
            {
                return;
            }

            // An empty flag input leaves the local false in place.
            DA.GetData(1, ref nullBefore);
            DA.GetData(2, ref nullAfter);

            // Wrappers holding no sequence are dropped first, and the rest are passed in input
            // order; if every wrapper is empty, the Sequence is still constructed from an empty
            // enumerable and output.
            Sequence merged = new Sequence(gh_sequences.Where(s => s.Value != null).Select(s => s.Value)) { NullBeforeStart = nullBefore, NullAfterEnd = nullAfter };

            DA.SetData(0, new GH_Sequence(merged));

        }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("CAAE4392-887B-43E1-8565-5F6678BFE213");
    }
}
