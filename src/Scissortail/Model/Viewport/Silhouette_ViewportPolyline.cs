/*
 * Outlines a geometry by the boundary silhouette it shows in the active viewport. Boundary
 * silhouette curves are computed with the document's tolerances, then joined, closed and sampled
 * into a polyline. That polyline is projected into client coordinates. Only the first joined curve
 * is used, so an outline that joins into several pieces shows just one of them.
 */
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino;
using System;
using System.Collections.Generic;
using System.Linq;
using Scissortail.Model.Animation.Animators;

namespace Scissortail.Model.Viewport
{
    public class Silhouette_ViewportPolyline : ViewportPolyline
    {
        /// <summary>
        /// Read on each access, so a changed document tolerance applies at the next draw.
        /// </summary>
        private double Tolerance => RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;


        public GeometryBase Geometry { get; set; }
        public Silhouette_ViewportPolyline(GeometryBase geometry) : base(null)
        {
            Geometry = geometry;
        }

        public override Polyline GetPolyline()
        {
            Silhouette[] silhouettes = Silhouette.Compute(Geometry, Rhino.Geometry.SilhouetteType.Boundary, CurrentViewport, Tolerance, RhinoDoc.ActiveDoc.ModelAngleToleranceRadians);
            List<Curve> lines = new List<Curve>();
            foreach (Silhouette silhouette in silhouettes)
            {
                // Each silhouette curve is joined as it is, so curved and closed outlines keep
                // their shape.
                if (silhouette.Curve != null) lines.Add(silhouette.Curve);
            }
            Curve[] curves = Curve.JoinCurves(lines);
            if (curves.Count() < 1) return null;
            Curve curve = curves[0];
            // Closes the joined outline when its end lies within tolerance of its start, so the
            // sampled polyline ends where it began.
            curve.MakeClosed(Tolerance);
            // The 3D curve is sampled before projection, so the sample spacing is in model units
            // rather than pixels.
            return WorldToViewport(ConvertToPolyline(curve));
        }
    }
}
