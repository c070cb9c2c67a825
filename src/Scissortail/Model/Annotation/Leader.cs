/*
 * Builds an animated leader: a polyline through Points that draws in from the first point as
 * Status rises, with the label placed off that first point.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace Scissortail.Model.Annotation
{
    public class Leader : Annotation
    {
        public List<Point3d> Points { get; set; }
        /// <summary>
        /// Only the end arrow is on by default, unlike the base default of both.
        /// </summary>
        public override bool DrawArrowAtStart { get; set; } = false;

        public override BoundingBox BoundingBox => new BoundingBox(Points);

        public Leader(IEnumerable<Point3d> points, string label)
        {
            Points = points.ToList();
            Label = label;
        }

        public override void Compute()
        {
            base.Compute();
            
            if (Status <= 0)
            {
                return;
            }

            PreviewPoints.Add(Points[0]);
            
            // With the domain set to 0 to 1, Split(Status) keeps the part up to that fraction of
            // the parameter range; at Status 1 the whole polyline is kept.
            Curve tmpCrv = new PolylineCurve(Points) { Domain = new Interval(0, 1) };
            if (Status <= 0)
            {
                tmpCrv = null;
            }
            else
            {
                if (Status < 1)
                {
                    tmpCrv = tmpCrv.Split(Status)[0];
                }
            }
            ArrowLines.Add(tmpCrv);

            // The text sits beyond the first point, opposite the first segment's direction, at
            // TextOffset × Status; with TextOffset 3 and Status 0.5 it is 1.5 units out.
            Vector3d v = tmpCrv.TangentAtStart;
            v.Reverse();
            v.Unitize();
            TextPoint = Points[0] + v * TextOffset * Status;
        }
    }
}
