using Rhino.Geometry;
using System.Collections.Generic;

namespace Scissortail.Model.Annotation
{
    /// <summary>
    /// Geometry shared by all annotation kinds, read after Compute fills it.
    /// </summary>
    public interface IAnnotation
    {
        public List<Curve> GuideLines { get; } // Lines directly associated with objects
        public List<Curve> ArrowLines { get; }  // Leader-line or dimension-line
        public List<Point3d> PreviewPoints { get; }   // Points in the scene indicating annotation.

        public Point3d TextPoint { get; }   // The point at which text will be anchored.

        // Size of the annotation
        public BoundingBox BoundingBox { get; }

        /// <summary>
        /// Recalculates the lines, points, text anchor and bounding box from the annotation's
        /// current inputs.
        /// </summary>
        public void Compute();
    }
}
