/*
 * Grasshopper component that creates an outline viewport annotation from a world-space center
 * point and an optional outline curve that must be a polyline. Unlike the other annotation
 * components, it outputs a GH_ViewportAnnotation, which also receives this component instance.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Scissortail.Model.Annotation;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;
using System.Drawing;

namespace Scissortail.Components.Annotations
{
    public class CreateOutline_Component : STUDIOLicensedComponent
    {
        public CreateOutline_Component() : base("Create Outline", "Outline", "Create an Outline Viewport Annotation", "Scissortail", "Annotation") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Center Point", "P", "Center Point in world coordinates", GH_ParamAccess.item);        // 0
            pManager.AddCurveParameter("Outline", "O", "Polyline oultline. Rectangle used by default.", GH_ParamAccess.item);        // 1
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new ViewportAnnotation_Param(),
                                  "Annotation",
                                  "A",
                                  "Animatable Annotation",
                                  GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Point3d cPt = Point3d.Unset;
            Curve outline = null;

            if (!DA.GetData(0, ref cPt)) { return; }
            // The curve is set back to null when the optional input is empty, so the polyline
            // conversion below is skipped and Outline is given a null polyline.
            if (!DA.GetData(1, ref outline)) { outline = null; }

            Polyline polyline = null;
            if(outline != null)
            {
                // When TryGetPolyline fails, the error is shown on the component, but the solve
                // carries on to build and output the annotation.
                if (!outline.TryGetPolyline(out polyline))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Outline curve must be a polyline.");
                }
            }

            var outlineAnno = new Outline(cPt, polyline);
            DA.SetData(0, new GH_ViewportAnnotation(outlineAnno, this));
        }

        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("6F827004-B8F3-43A0-8692-DD5F3B464012");
    }
}
