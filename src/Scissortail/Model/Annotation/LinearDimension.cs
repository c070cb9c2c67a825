/*
 * Builds an animated length dimension in a plane. The constructor moves the plane to the first
 * point and projects both points onto it. Compute draws the arrow line offset along the plane's Y
 * axis, guide lines up to it and the label above it, all scaled by Status.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using STUDIO.RhinoCommon;
using System.Collections.Generic;

namespace Scissortail.Model.Annotation
{
    class LinearDimension : Annotation
    {
        public Point3d P0 { get; set; }
        public Point3d P1 { get; set; }

        public Plane Plane { get; set; }

        public override BoundingBox BoundingBox
        {
            get
            {
                var lst = new List<Point3d> { P0, P1 };
                // Adding the preview points makes the box also cover the points from the last
                // Compute.
                if(PreviewPoints != null)
                    lst.AddRange(PreviewPoints);
                
                return new BoundingBox(lst);
            }
        }

        public LinearDimension(Point3d p0, Point3d p1, Plane plane, double offset, string label)
        {
            this.Offset = offset;
            this.Label = label;
            plane.Origin = p0;
            this.Plane = plane;

            // Projecting both points onto the plane keeps the dimension flat, whatever heights the
            // input points had.
            Transform xForm = Transform.PlanarProjection(plane);

            P0 = xForm * p0;
            P1 = xForm * p1;
        }

        public override void Compute()
        {
            base.Compute();

            if (Status <= 0)
            {
                return;
            }

            Vector3d v = (P1 - P0);
            v.Unitize();
            // p1 is the animated end: it moves from P0 toward P1 by Status times their distance.
            Point3d p1 = (P0 + v * (P0.DistanceTo(P1) * Status));

            // Main curve
            PreviewPoints.Add(P0);
            PreviewPoints.Add(p1);

            // Offset arrow line along the plane's Y axis
            Line planeXAxis = new Line(Plane.Origin, Plane.XAxis); // Plane.Origin = P0

            // The arrow ends are the closest points on the unbounded X-axis line, lifted by Offset
            // × Status along Y. With P0 (0,0,0), P1 (10,0,0), WorldXY, Offset 8 and Status 0.5,
            // this gives tp0 = (0,4,0) and tp1 = (5,4,0).
            Point3d tp0 = planeXAxis.ClosestPoint(P0, false) + (Plane.YAxis * Offset * Status);
            Point3d tp1 = planeXAxis.ClosestPoint(p1, false) + (Plane.YAxis * Offset * Status);

            ArrowLines.Add(new LineCurve(tp0, tp1));
            // Guidelines
            double glLength = (P0.DistanceTo(tp0) + 1) * Status;
            double glLength1 = (p1.DistanceTo(tp1) + 1) * Status;
            Line gl1 = new Line(P0, Plane.YAxis, glLength);
            Line gl2 = new Line(p1, Plane.YAxis, glLength1);
            GuideLines.Add(gl1.ToNurbsCurve());
            GuideLines.Add(gl2.ToNurbsCurve());

            // Text
            double textLength = TextOffset * Status;

            TextPoint = (tp0 + tp1) / 2.0 + (Plane.YAxis * textLength);
        }
    }
}
