/*
 * Grasshopper component that turns a center point, two direction points, an offset and an optional
 * label into an angular dimension, then outputs it wrapped in GH_Annotation. SolveInstance reads
 * the inputs by the indices set in RegisterInputParams, stops on the first missing required one,
 * and builds the dimension only after that.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Scissortail.Model.Annotation;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;

namespace Scissortail.Components.Annotations
{
    public class CreateAngularAnnotation_Component : STUDIOLicensedComponent
    {
        public CreateAngularAnnotation_Component() : base("Create Angular Annotation", "Angle", "Create an angular annotation", "Scissortail", "Annotation") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Center Point", "P0", "Center point of angle", GH_ParamAccess.item);        // 0
            pManager.AddPointParameter("Direction Point 1", "P1", "First directional point", GH_ParamAccess.item);      // 1
            pManager.AddPointParameter("Direction Point 2", "P2", "Second directional point", GH_ParamAccess.item);     // 2
            pManager.AddNumberParameter("Offset", "O", "Offset amount for angular dimension", GH_ParamAccess.item);       // 3
            pManager.AddTextParameter("Label", "L", "Label for angular dimension", GH_ParamAccess.item);    // 4
            // Only the label is optional, so inputs 0 to 3 must all have data before a result is
            // produced.
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Annotation_Param(),
                                  "Annotation",
                                  "A",
                                  "Animatable Annotation",
                                  GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Point3d cPt = Point3d.Unset;
            Point3d dPt0 = Point3d.Unset;
            Point3d dPt1 = Point3d.Unset;
            double offset = default;
            // The label stays "a" when input 4 has no data, because GetData only writes the ref
            // value when it succeeds and its result is ignored here.
            string label = "a";

            // A missing required input returns before SetData and leaves the output empty for this
            // solve, so the Unset and default starting values never reach the constructor.
            if (!DA.GetData(0, ref cPt)) { return; }
            if (!DA.GetData(1, ref dPt0)) { return; }
            if (!DA.GetData(2, ref dPt1)) { return; }
            if (!DA.GetData(3, ref offset)) { return; }
            DA.GetData(4, ref label);

            Scissortail.Model.Annotation.AngularDimension aDim = new Scissortail.Model.Annotation.AngularDimension(cPt, dPt0, dPt1, offset, label);

            DA.SetData(0, new GH_Annotation(aDim));
        }

        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("85651A8C-CAEC-4CC5-A3AD-CF8F7DC1674C");
    }
}
