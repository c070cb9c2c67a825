/*
 * Grasshopper parameter that carries GH_Camera values. It keeps persistent-parameter storage, but
 * both prompts return cancel and the set-one, set-multiple and manage-collection menu entries are
 * left empty. Cameras therefore reach it only through wires or data already stored with the
 * parameter, not by picking in Rhino.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ScissortailGH.Model.Animation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScissortailGH.Params
{
    public class Camera_Param : GH_PersistentParam<GH_Camera>
    {
        public Camera_Param()
          : base("Camera", "Cam", "Camera", "Scissortail", "Params")
        {
        }

        public override Guid ComponentGuid => new Guid("bed9cedf-52da-42ad-b804-5ee1c117fd0d");

        public bool Hidden { get; set; }

        protected override void Menu_AppendPromptOne(ToolStripDropDown menu) { }
        protected override void Menu_AppendPromptMore(ToolStripDropDown menu) { }
        protected override void Menu_AppendManageCollection(ToolStripDropDown menu) { }

        protected override GH_GetterResult Prompt_Plural(ref List<GH_Camera> values) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Singular(ref GH_Camera value) { return GH_GetterResult.cancel; }
    }
}
