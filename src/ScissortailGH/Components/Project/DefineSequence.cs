using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using STUDIO.GH.Components;
using Scissortail.Params;
using ScissortailGH.Params;
using Scissortail.Model.Sequence;
using Scissortail.Model.Projects;

namespace ScissortailGH.Components.Project
{
    /// <summary>
    /// Saves a named sequence into the shared project library; this component has no outputs.
    /// </summary>
    public class DefineSequence : STUDIOLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the DefineSequence class.
        /// </summary>
        public DefineSequence()
          : base("Define Sequence", "Sequence",
              "Define Sequence",
              "Scissortail", "Project")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Sequence name", GH_ParamAccess.item);
            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            GH_Sequence gh_sequence = new GH_Sequence();

            if (!DA.GetData(0, ref name)) return;
            // Without a sequence nothing is stored, and any earlier entry under the same name is
            // kept.
            if (!DA.GetData(1, ref gh_sequence)) return;

            // The sequence is stored without copying, and a later definition under the same name
            // replaces it.
            ScissortailProject.Instance.Library.AddSequence(name, gh_sequence.Value);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("F3AA7518-7915-41B7-8F4F-CAAE7BB09687");
    }
}
