/*
 * Wraps an Annotation as Grasshopper data and draws it in the viewport preview. Building the
 * wrapper with an annotation runs its Compute step. Drawing then reads the computed guide lines,
 * arrow lines, preview points and text point. Status scales arrow heads, point size and text size,
 * so these parts grow in as Status rises from 0 to 1. Guide and arrow curves are drawn at full
 * size whenever Status is above 0.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Scissortail.Model.Annotation;
using System;
using System.Linq;

namespace Scissortail.Params
{
    public class GH_Annotation : GH_Goo<Annotation>, IGH_PreviewData
    {
        public Annotation Annotation { get; set; }

        public GH_Annotation() { }

        /// <summary>
        /// Compute runs here, before any drawing, so the geometry read in DrawViewportWires exists.
        /// Duplicate passes the same annotation back through this constructor, so it is computed
        /// again.
        /// </summary>
        public GH_Annotation(Annotation annotation)
        {
            Annotation = annotation;
            Annotation.Compute();
        }

        public override bool IsValid => Annotation != null;

        public override string TypeName => "AnnotationGH";

        public override string TypeDescription => "Scissortail Annotation";

        public BoundingBox ClippingBox => Annotation== null ? default(BoundingBox) : Annotation.BoundingBox;

        public void DrawViewportMeshes(GH_PreviewMeshArgs args)
        {

        }

        public void DrawViewportWires(GH_PreviewWireArgs args)
        {
            if(Annotation == null)
            {
                return;
            }
            // At Status 0 or below nothing is drawn, not even the full-size curves.
            if (Annotation.Status <= 0)
            {
                return;
            }

            double status = Annotation.Status;

            var camTar = args.Viewport.CameraTarget;
            var camDir = args.Viewport.CameraDirection;
            camDir.Reverse();
            var cameraUp = args.Viewport.CameraUp;

            // The camera direction is reversed so that it points back toward the viewer. X is then
            // up × back, which is the screen's right, so text on this plane faces the camera.
            var threeDPlane = new Plane(camTar, Vector3d.CrossProduct(cameraUp,camDir), cameraUp);

            foreach (Curve curve in Annotation.GuideLines)
            {
                args.Pipeline.DrawCurve(curve, Annotation.GuideColor, Annotation.GuideThickness);
            }
            foreach(Curve arrowLine in Annotation.ArrowLines)
            {
                args.Pipeline.DrawCurve(arrowLine, Annotation.ArrowLineColor, Annotation.ArrowLineThickness);
                // The start arrow uses the reversed tangent so its head points away from the
                // curve. At Status 0.5, an ArrowSize of 10 draws heads of size 5.
                if(Annotation.DrawArrowAtStart) args.Pipeline.DrawArrowHead(arrowLine.PointAtStart, arrowLine.TangentAtStart * -1, Annotation.ArrowLineColor, 0, Annotation.ArrowSize * status);
                if(Annotation.DrawArrowAtEnd) args.Pipeline.DrawArrowHead(arrowLine.PointAtEnd, arrowLine.TangentAtEnd, Annotation.ArrowLineColor, 0, Annotation.ArrowSize * status);
            }

            foreach(Point3d point in Annotation.PreviewPoints) {
                // This one scaled size is passed for every point size argument below.
                float size = (float)(Annotation.PointRadius * status);
                args.Pipeline.DrawPoint(point, Annotation.PointStyle, Annotation.PointColor, Annotation.PointColor,size, size, size,2 * (float)Math.PI, false, false);
            }

            var newPlane = new Plane(threeDPlane);
            newPlane.Origin = Annotation.TextPoint;
            // Text is drawn on the camera-facing plane moved to TextPoint and centered both ways.
            args.Pipeline.Draw3dText(Annotation.Label, Annotation.TextColor,newPlane,Annotation.TextSize * status,"Roboto",false,false, Rhino.DocObjects.TextHorizontalAlignment.Center,Rhino.DocObjects.TextVerticalAlignment.Middle);

        }

        public override IGH_Goo Duplicate()
        {
            // The copy shares the same annotation instance rather than cloning it.
            return new GH_Annotation(Annotation);
        }


        public override string ToString()
        {
            return Annotation.ToString();
        }

    }
}
