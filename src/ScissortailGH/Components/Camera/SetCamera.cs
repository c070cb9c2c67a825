/*
 * Applies a Camera value to a Rhino viewport when Activate is true, then outputs the Activate
 * value. The viewport is chosen by optional name, falling back to the active view with a warning
 * when the name doesn't match. If there is no view at all, an error is raised and nothing is
 * output. Lens length, location, target, direction and up are written in that order, and the view
 * is redrawn once at the end.
 */
using ScissortailGH.Params;
using STUDIO.GH.Components;
using Grasshopper;
using System;
using STUDIO.RhinoCommon.Extensions;
using System.Windows.Forms;

namespace ScissortailGH.Components.Camera
{
    public class SetCamera : STUDIOLicensedComponent
    {
        public SetCamera() : base("Set Camera", "SetCam", "Set camera", "Scissortail", "Camera") { }

        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Camera_Param(), "Camera", "C", "Camera", Grasshopper.Kernel.GH_ParamAccess.item);
            pManager.AddTextParameter("Viewport Name", "N", "Optional viewport name", Grasshopper.Kernel.GH_ParamAccess.item);
            pManager[1].Optional = true;
            // Activate is input 2, after the optional name, while GetCamera puts it first. The
            // index read in SolveInstance must follow this order.
            pManager.AddBooleanParameter("Activate", "A", "Activate camera", Grasshopper.Kernel.GH_ParamAccess.item, false);

        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Activated", "A", "Camera set", Grasshopper.Kernel.GH_ParamAccess.item);
        }

        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {
            GH_Camera gh_camera = new GH_Camera();
            string viewportName = string.Empty;
            bool activate = false;

            if (!DA.GetData(0, ref gh_camera))
            {
                return;
            }

            // Get viewport name (will return false if not connected, which is fine since it's optional)
            DA.GetData(1, ref viewportName);
            // A failed read leaves activate false, so the camera is left alone and false is still
            // output.
            DA.GetData(2, ref activate);

            if (activate)
            {
                var camera = gh_camera.Value;
                var cameraLocation = camera.Location.ToRhinoPoint3d();
                var cameraTarget = camera.Target.ToRhinoPoint3d();
                var cameraUp = camera.Up.ToRhinoVector3d();

                Rhino.Display.RhinoView targetView = null;
                // Try to find the specified viewport if name was provided
                if (!string.IsNullOrEmpty(viewportName))
                {
                    targetView = Rhino.RhinoDoc.ActiveDoc.Views.Find(viewportName, false);
                    if (targetView == null)
                    {
                        AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, $"Viewport '{viewportName}' not found. Using active viewport instead.");
                    }
                }

                // If viewport wasn't found or wasn't specified, use active viewport
                if (targetView == null)
                {
                    targetView = Rhino.RhinoDoc.ActiveDoc.Views.ActiveView;
                    if (targetView == null)
                    {
                        AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "No active view found.");
                        // This return leaves the output unset, unlike every other path, which sets
                        // it.
                        return;
                    }
                }

                var viewport = targetView.ActiveViewport;
                viewport.Camera35mmLensLength = camera.LensLength;
                // Each setter gets false so it doesn't move the other end. Location and target are
                // set independently, and the direction is then made to match them. For example,
                // location (0,-10,0) and target (0,0,0) give direction (0,10,0).
                viewport.SetCameraLocation(cameraLocation, false);
                viewport.SetCameraTarget(cameraTarget, false);
                viewport.SetCameraDirection(cameraTarget - cameraLocation, false);
                // Up is applied after the direction, so it is set against the final view
                // direction.
                viewport.CameraUp = cameraUp;
                // One redraw shows all the camera changes together.
                targetView.Redraw();
            }

            // Reports the Activate input, not a check of the viewport's resulting state.
            DA.SetData(0, activate);
        }

        protected override System.Drawing.Bitmap Icon => null;

        public override Guid ComponentGuid => new Guid("FD55B36F-41AA-46AA-8DAE-E96969007961");
    }

}
