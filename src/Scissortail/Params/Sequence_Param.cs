/*
 * Grasshopper parameter holding one GH_Sequence per item under a fixed type id.
 */
using Grasshopper.Kernel;
using System;

namespace Scissortail.Params
{
    public class Sequence_Param : GH_Param<GH_Sequence>
    {
        public Sequence_Param() : base("Sequence", "Seq", "A sequence of animated steps", "Scissortail", "Params", GH_ParamAccess.item) { }

        public override Guid ComponentGuid => new Guid("9432f25a-85a6-4429-b538-e04cfa4eb976");
    }
}
