/*
 * Builds the animated geometry of an angle mark at vertex P0 between the arms toward P1 and P2.
 * Compute refills the base lists and places the label, with every length and the swept angle
 * scaled by Status, so the mark grows from nothing at 0 to full size at 1.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using System.Collections.Generic;

namespace Scissortail.Model.Annotation
{
    public class AngularDimension : Annotation
    {
        public Point3d P0 { get; set; }
        public Point3d P1 { get; set; }
        public Point3d P2 { get; set; }
        public override BoundingBox BoundingBox => new BoundingBox(new List<Point3d>() { P0, P1, P2 });

        public AngularDimension(Point3d p0, Point3d p1, Point3d p2, double offset, string label)
        {
            P0 = p0;
            P1 = p1;
            P2 = p2;
            Offset = offset;
            Label = label;
        }

        public override void Compute()
        {
            base.Compute();
            if (Status <= 0)
            {
                return;
            }
            // The arm vectors are unitized, so the angle and the rotations depend only on
            // direction, not on how far P1 and P2 lie from P0.
            Vector3d v1 = P1 - P0;
            Vector3d v2 = P2 - P0;
            v1.Unitize();
            v2.Unitize();
            double angle = Vector3d.VectorAngle(v1, v2);
            Vector3d bisect = v1 + v2;
            bisect.Unitize();

            Vector3d normal = Vector3d.CrossProduct(v1, v2);
            Vector3d animatedTangent = new Vector3d(v1);
            // The second guide line turns from the first arm toward P2 by the same share of the
            // angle as the arc. The text direction turns half as far, so at full status it lies on
            // the bisector.
            animatedTangent.Rotate(angle * Status, normal);
            Vector3d textTangent = new Vector3d(v1);
            textTangent.Rotate(angle * Status * 0.5, normal);

            PreviewPoints.Add(P0);

            double lineLength = (Offset + 2) * Status;
            Line ln1 = new Line(P0, v1, lineLength);
            Line ln2 = new Line(P0, animatedTangent, lineLength);
            GuideLines.Add(ln1.ToNurbsCurve());
            GuideLines.Add(ln2.ToNurbsCurve());

            double arcRadius = Offset * Status;
            Plane plane = new Plane(P0, P1, P2);
            // A plane built from P0, P1 and P2 has its X axis toward P1, so the arc starts on the
            // first arm. With Offset 8 and Status 0.5, the arc has radius 4 and spans half the
            // angle, and the guide lines are (8 + 2) × 0.5 = 5 long.
            Arc arc = new Arc(plane, arcRadius, angle * Status);
            ArrowLines.Add(new ArcCurve(arc));

            // Calculate text
            double textRadius = (Offset + TextOffset) * Status;
            TextPoint = P0 + textTangent * textRadius;
        }
    }
}
