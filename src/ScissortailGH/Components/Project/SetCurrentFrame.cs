using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using STUDIO.GH.Components;
using ScissortailGH.Params;
using Scissortail.Model.Projects;

namespace ScissortailGH.Components.Project
{
    /// <summary>
    /// Writes the project-wide current frame; anything else that reads it is not expired here.
    /// </summary>
    public class SetCurrentFrame : STUDIOLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the SetCurrentFrame class.
        /// </summary>
        public SetCurrentFrame()
          : base("Set Current Frame", "SetFrame",
              "Set the global current frame number",
              "Scissortail", "Project")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Current Frame", "F", "Current frame number", GH_ParamAccess.item);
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
            int frame = 0;

            // A missing input keeps the previous current frame unchanged.
            if (!DA.GetData(0, ref frame)) return;

            ScissortailProject.Instance.CurrentFrame = frame;
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("A5E7FF38-6AC9-4292-BB4F-9727FC2E85B5");
    }
}
