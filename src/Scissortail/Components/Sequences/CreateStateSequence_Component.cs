/*
 * Pairs a list of arbitrary states with a sequence. The states and a copy of the incoming sequence
 * are loaded into a StateSequenceBuilder, whose built result is output as a new sequence. Both
 * inputs are required, and the states are taken as a generic list of objects so any item type
 * reaches the builder.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Scissortail.Model.Animation;
using Scissortail.Params;
using ScissortailGH.Params;
using STUDIO.GH.Components;
using System;
using System.Collections.Generic;

namespace Scissortail.Components.Sequences
{
    public class CreateStateSequence_Component : STUDIOLicensedComponent
    {
        public CreateStateSequence_Component() : base("Create State Sequence", "StateSeq", "Create a state sequence", "Scissortail", "Sequence") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("States", "ST", "States to animate between", GH_ParamAccess.list);
            pManager.AddParameter(new Sequence_Param(), "Sequence", "SQ", "Generic sequence to animate states", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Sequence_Param(), "Sequence", "SQ", "State Sequence", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<object> states = new List<object>();
            GH_Sequence sequence = null;
            if (!DA.GetDataList(0, states))
            {
                return;
            }
            if (!DA.GetData(1, ref sequence))
            {
                return;
            }

            // A new builder is made on each solve, so nothing carries over between solves; it is
            // filled with states and a sequence before BuildSequence is called.
            StateSequenceBuilder builder = new StateSequenceBuilder();

            builder.AddItems(states);
            // The builder is given the result of Copy() on the incoming sequence, not the instance
            // held by the input wrapper.
            builder.Sequence = sequence.Value.Copy();
            var stateSequence = builder.BuildSequence();

            DA.SetData(0, new GH_Sequence(stateSequence));

        }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("F39A0D26-D1FD-4E8A-91C8-14438DABEDEF");
    }
}
