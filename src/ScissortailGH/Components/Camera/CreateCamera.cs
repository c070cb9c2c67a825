using Grasshopper.Kernel;
using Rhino.Geometry;
using STUDIO.GH.Components;
using ScissortailGH.Model.Animation;
using ScissortailGH.Params;
using System;

namespace ScissortailGH.Components.Camera
{
    /// <summary>
    /// Builds a Scissortail camera from Rhino geometry inputs, converting them to the STUDIO
    /// geometry types the model uses.
    /// </summary>
    public class CreateCamera : STUDIOLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the CreateCamera class.
        /// </summary>
        public CreateCamera()
          : base("Create Camera", "Camera",
              "Create Camera",
              "Scissortail", "Camera")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Camera Location", "L", "Camera Location", GH_ParamAccess.item);
            pManager.AddPointParameter("Camera Target", "T", "Camera Target", GH_ParamAccess.item);
            // A lens length of 35 is the default when the input is left unconnected.
            pManager.AddNumberParameter("LensLength", "LL", "Lens length", GH_ParamAccess.item, 35);
            pManager.AddVectorParameter("Up", "U", "Up", GH_ParamAccess.item, Vector3d.ZAxis);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Camera_Param(), "Camera", "C", "Camera", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Point3d location = Point3d.Unset;
            Point3d target = Point3d.Unset;
            double lensLength = 35;
            Vector3d up = Vector3d.ZAxis;

            if (!DA.GetData(0, ref location)) return;
            if (!DA.GetData(1, ref target)) return;
            // Lens length is not checked, so zero and negative values pass into the camera as
            // given.
            if (!DA.GetData(2, ref lensLength)) return;
            if (!DA.GetData(3, ref up)) return;

            // Copies the coordinates into STUDIO types because Camera is built from
            // STUDIO.Core.Geometry and not from Rhino types.
            STUDIO.Core.Geometry.Point3d p1 = new STUDIO.Core.Geometry.Point3d(location.X, location.Y, location.Z);
            STUDIO.Core.Geometry.Point3d p2 = new STUDIO.Core.Geometry.Point3d(target.X, target.Y, target.Z);
            STUDIO.Core.Geometry.Vector3d v1 = new STUDIO.Core.Geometry.Vector3d(up.X, up.Y, up.Z);

            Model.Animation.Camera camera = new Model.Animation.Camera(
                p1,
                p2,
                lensLength,
                v1
                );

            DA.SetData(0, new GH_Camera(camera));
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("C5EB8876-8EC4-45C4-AB62-08C9DF5A3665");
    }
}
