/*
 * Grasshopper component that builds a leader annotation from a list of points and an optional
 * label, then outputs it wrapped in GH_Annotation. The points arrive as one list per solve because
 * the input uses list access.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Scissortail.Model.Annotation;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;
using System.Collections.Generic;

namespace Scissortail.Components.Annotations
{
    public class CreateLeader_Component : STUDIOLicensedComponent
    {
        public CreateLeader_Component() : base("Create Leader", "Leader", "Create an animatable leader", "Scissortail", "Annotation") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Points of leader", GH_ParamAccess.list);        // 0
            pManager.AddTextParameter("Label", "L", "Label for leader", GH_ParamAccess.item);    // 1
            pManager[1].Optional = true;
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
            List<Point3d> points = new List<Point3d>();
            // The label is left as "a" when input 1 is empty, since the GetData result is ignored.
            string label = "a";

            // Only a failed list fetch stops the solve, and no minimum is checked on how many
            // points the list holds before it is passed to Leader.
            if (!DA.GetDataList(0, points)) { return; }
            DA.GetData(1, ref label);


            var output = new Scissortail.Model.Annotation.Leader(points, label);
            DA.SetData(0, new GH_Annotation(output));
        }

        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("DB6D23EF-64D2-424D-8B42-DEEA42C9FE52");
    }
}
