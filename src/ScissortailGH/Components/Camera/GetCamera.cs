/*
 * Reads the camera of a Rhino viewport into a Camera value when Activate is true. A named viewport
 * is looked up first. If the name is missing, empty or unmatched, the active document's active
 * view is used instead, with a warning for an unmatched name. Location, target, 35 mm lens length
 * and up vector are copied into the library's own types. With Activate false the output is set to
 * null.
 */
using ScissortailGH.Model.Animation;
using ScissortailGH.Params;
using STUDIO.GH.Components;
using STUDIO.RhinoCommon.Extensions;
using System;

namespace ScissortailGH.Components.Camera
{
    public class GetCamera : STUDIOLicensedComponent
    {
        public GetCamera() : base("Get Camera", "GetCam", "Get camera", "Scissortail", "Camera") { }

        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Activate", "A", "Activate camera", Grasshopper.Kernel.GH_ParamAccess.item, false);
            pManager.AddTextParameter("Viewport Name", "N", "Optional viewport name", Grasshopper.Kernel.GH_ParamAccess.item);
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Camera_Param(), "Camera", "C", "Camera", Grasshopper.Kernel.GH_ParamAccess.item);
        }

        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {

            bool activate = false;
            string viewportName = string.Empty;
            // If Activate can't be read, nothing is set at all, unlike the false case below, which
            // outputs null.
            if (!DA.GetData(0, ref activate))
            {
                return;
            }

            // The name input is optional, so a false result only means no name was given.
            bool foundViewportName = DA.GetData(1, ref viewportName);

            if (activate)
            {
                Rhino.Display.RhinoView targetView = null;
                // Try to find the specified viewport if name was provided
                if (foundViewportName && !string.IsNullOrEmpty(viewportName))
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
                }

                // A document may have no active view. In that case an error is raised and the
                // output is null.
                if (targetView != null)
                {
                    var viewport = targetView.ActiveViewport;
                    // The camera stores location and target rather than a direction. SetCamera
                    // rebuilds the direction from target minus location.
                    var camera = new Model.Animation.Camera(
                        location: viewport.CameraLocation.ToStudioPoint3d(),
                        target: viewport.CameraTarget.ToStudioPoint3d(),
                        lensLength: viewport.Camera35mmLensLength,
                        up: viewport.CameraUp.ToStudioVector3d());

                    DA.SetData(0, new GH_Camera(camera));
                }
                else
                {
                    AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "No active view found.");
                    DA.SetData(0, null);
                }
            } else
            {
                DA.SetData(0, null);
            }



        }

        protected override System.Drawing.Bitmap Icon => null;

        public override Guid ComponentGuid => new Guid("C3FEDC4B-16D3-44D1-812F-F91E21DE29E9");
    }
}
