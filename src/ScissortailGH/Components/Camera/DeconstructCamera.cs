/*
 * Grasshopper component that splits a Camera into location, target, lens length and up vector. It
 * reads the camera wrapper from input 0 and converts points and vectors to Rhino types on output.
 * Outputs are set by index, so the indices must match the order in RegisterOutputParams.
 */
using ScissortailGH.Model.Animation;
using ScissortailGH.Params;
using STUDIO.GH.Components;
using STUDIO.RhinoCommon.Extensions;
using System;

namespace ScissortailGH.Components.Camera
{
    public class DeconstructCamera : STUDIOLicensedComponent
    {
        public DeconstructCamera() : base("Deconstruct Camera", "DeCam", "Deconstruct Camera", "Scissortail", "Camera") { }

        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Camera_Param(), "Camera", "C", "Camera", Grasshopper.Kernel.GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Camera Location", "L", "Camera Location", Grasshopper.Kernel.GH_ParamAccess.item);
            pManager.AddPointParameter("Camera Target", "T", "Camera Target", Grasshopper.Kernel.GH_ParamAccess.item);
            pManager.AddNumberParameter("LensLength", "LL", "Lens length", Grasshopper.Kernel.GH_ParamAccess.item);
            pManager.AddVectorParameter("Up", "U", "Up", Grasshopper.Kernel.GH_ParamAccess.item);

        }

        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {

            GH_Camera gh_camera = new GH_Camera();
            // With no camera input the component returns early and leaves every output empty.
            if(!DA.GetData(0, ref gh_camera))
            {
                return;
            }
            var camera = gh_camera.Value;
            DA.SetData(0, camera.Location.ToRhinoPoint3d());
            DA.SetData(1, camera.Target.ToRhinoPoint3d());
            // Lens length passes through as a plain number. GetCamera fills it from the viewport's
            // 35 mm lens length, and SetCamera writes it back there.
            DA.SetData(2, camera.LensLength);
            DA.SetData(3, camera.Up.ToRhinoVector3d());
        }

        protected override System.Drawing.Bitmap Icon => null;

        public override Guid ComponentGuid => new Guid("FDAF7677-6B10-475F-A939-7F3E1ADB4044");
    }

}
