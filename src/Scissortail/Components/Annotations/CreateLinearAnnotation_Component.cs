/*
 * Grasshopper component that builds a linear dimension between two points, measured on a given
 * plane, with an offset and an optional label, then outputs it wrapped in GH_Annotation.
 * SolveInstance reads the inputs in index order, returns on the first missing required one, and
 * then constructs the dimension.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Scissortail.Model.Annotation;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;

namespace Scissortail.Components.Annotations
{
    public class CreateLinearAnnotation_Component : STUDIOLicensedComponent
    {
        public CreateLinearAnnotation_Component() : base("Create Linear Annotation", "LinDim", "Create an animatable linear dimension", "Scissortail", "Annotation") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point 0", "P0", "First dimensional point", GH_ParamAccess.item);        // 0
            pManager.AddPointParameter("Point 1", "P1", "Second dimensional point", GH_ParamAccess.item);      // 1
            // The plane is a required input, so no dimension is made until a plane is supplied.
            pManager.AddPlaneParameter("Plane", "P", "Plane on which to dimension", GH_ParamAccess.item);     // 2
            pManager.AddNumberParameter("Offset", "O", "Offset amount for angular dimension", GH_ParamAccess.item);       // 3
            pManager.AddTextParameter("Label", "L", "Label for angular dimension", GH_ParamAccess.item);    // 4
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
            Point3d pt0 = Point3d.Unset;
            Point3d pt1 = Point3d.Unset;
            Plane plane = Plane.Unset;
            double offset = default;
            // The label stays "a" when the optional input at index 4 has no data, because its
            // GetData result is not checked.
            string label = "a";

            // Each required read returns early when it is empty and leaves output 0 unset, so
            // Point3d.Unset and Plane.Unset are always overwritten before LinearDimension receives
            // them.
            if (!DA.GetData(0, ref pt0)) { return; }
            if (!DA.GetData(1, ref pt1)) { return; }
            if (!DA.GetData(2, ref plane)) { return; }
            if (!DA.GetData(3, ref offset)) { return; }
            DA.GetData(4, ref label);

            Scissortail.Model.Annotation.LinearDimension linDim = new Scissortail.Model.Annotation.LinearDimension(pt0, pt1, plane, offset, label);

            DA.SetData(0, new GH_Annotation(linDim));
        }

        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("529C0A53-0B95-47D3-85FF-7B6B6E7F5C82");
    }
}
