/*
 * Grasshopper parameter holding GH_Frame items with item access; incoming names, numbers and text
 * become frame numbers through GH_Frame's conversion.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Scissortail.Model.Projects;
using System;

namespace ScissortailGH.Params
{
    public class Frame_Param : GH_Param<GH_Frame>
    {
        public Frame_Param()
          : base("Frame", "Frame", "Frame", "Scissortail", "Params", GH_ParamAccess.item)
        {
        }

        public override Guid ComponentGuid => new Guid("4532ce27-a374-46e7-874c-726d0540d084");

        public bool Hidden { get; set; }
    }
}
