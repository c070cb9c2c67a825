using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using STUDIO.GH.Components;
using Scissortail.Params;
using ScissortailGH.Params;
using Scissortail.Model.Projects;

namespace ScissortailGH.Components.Project
{
    /// <summary>
    /// Saves a named frame number into the shared project library; it has no outputs, and its only
    /// effect is that change.
    /// </summary>
    public class DefineFrame : STUDIOLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the DefineFrame class.
        /// </summary>
        public DefineFrame()
          : base("Define Frame", "Frame",
              "Define Frame",
              "Scissortail", "Project")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Frame name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Frame Number", "F", "Frame number", GH_ParamAccess.item);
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
            int frame = 0;

            // Empty or missing inputs return early, so the library keeps its previous entry.
            if (!DA.GetData(0, ref name)) return;
            if (!DA.GetData(1, ref frame)) return;

            // Lists and lookups that already read the library are not expired here, so they update
            // only when re-solved or refreshed.
            ScissortailProject.Instance.Library.AddFrame(name, frame);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("CC8EA837-6050-4931-9328-40BDE9A36346");
    }
}
