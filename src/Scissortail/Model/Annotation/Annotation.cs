/*
 * Base for animated annotations. A subclass's Compute first calls this Compute to empty the guide,
 * arrow and point lists, then refills them and sets TextPoint from its own points, Offset,
 * TextOffset and the Status fraction. The remaining properties are drawing options with defaults.
 * Duplicate gives a copy whose lists can be refilled without touching the original's lists.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Scissortail.Model.Annotation
{
    public abstract class Annotation : IAnnotation
    {
        /// <summary>
        /// Starts at 1, so a new annotation computes at full size until Status is set.
        /// </summary>
        double _status = 1;
        public abstract BoundingBox BoundingBox { get; }

        public List<Curve> GuideLines { get; private set; } = new List<Curve>();
        public List<Curve> ArrowLines { get; private set; } = new List<Curve>();
        public List<Point3d> PreviewPoints { get; private set; } = new List<Point3d>();

        public double Offset { get; set; } = 8;
        public int GuideThickness { get; set; } = 1;
        public int ArrowLineThickness { get; set; } = 2;

        public Color GuideColor { get; set; } = Color.FromArgb(200, 200, 200);
        public Color ArrowLineColor { get; set; } = Color.FromArgb(255, 21, 36);

        public virtual bool DrawArrowAtStart { get; set; } = true;
        public virtual bool DrawArrowAtEnd { get; set; } = true;
        public double ArrowSize { get; set; } = 1.0;

        public Point3d TextPoint { get; set; }
        public double TextOffset { get; set; } = 3;
        public double TextSize { get; set; } = 2;
        public Color TextColor { get; set; } = Color.FromArgb(255, 21, 36);

        public double PointRadius { get; set; } = 0.5;
        public Color PointColor { get; set; } = Color.DarkGray;
        public PointStyle PointStyle { get; set; } = PointStyle.RoundSimple;
        
        public string Label { get; set; } = "a";
        public double Status
        {
            get => _status;
            // Clamped into 0 to 1: setting 1.5 stores 1 and setting -0.2 stores 0.
            set => _status = Math.Max(0, Math.Min(1, value));
        }

        protected Annotation()
        {

        }

        /// <summary>
        /// A copy with lists of its own, so a component can set its status or options without
        /// changing the annotation other components hold.
        /// </summary>
        public Annotation Duplicate()
        {
            var copy = (Annotation)MemberwiseClone();
            // The new lists still hold the same Curve objects; only adding, removing or clearing
            // entries is kept apart.
            copy.GuideLines = new List<Curve>(GuideLines);
            copy.ArrowLines = new List<Curve>(ArrowLines);
            copy.PreviewPoints = new List<Point3d>(PreviewPoints);
            return copy;
        }

        public virtual void Compute()
        {
            // Cleared rather than replaced, so each Compute rebuilds the geometry from scratch
            // instead of adding to the last result.
            ArrowLines.Clear();
            GuideLines.Clear();
            PreviewPoints.Clear();
        }
    }

}
