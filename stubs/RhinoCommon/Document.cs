// Stand-in for Rhino's RhinoCommon (Rhino can't be had here): the one document, its table of
// views, and snapshots of a viewport's camera.

using System;
using System.Linq;
using Rhino.Display;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;

namespace Rhino
{
    /// <summary>
    /// The active document: made on first use, holding two 800 x 600 views, "Perspective"
    /// (active) and "Top".
    /// </summary>
    public class RhinoDoc
    {
        private static readonly Lazy<RhinoDoc> s_active = new Lazy<RhinoDoc>(() => new RhinoDoc());

        private RhinoDoc()
        {
            var perspective = new RhinoView("Perspective", 800, 600, new Point3d(40, -60, 40), new Point3d(0, 0, 0), Vector3d.ZAxis, 50);
            var top = new RhinoView("Top", 800, 600, new Point3d(0, 0, 100), new Point3d(0, 0, 0), Vector3d.YAxis, 50);
            Views = new ViewTable(new[] { perspective, top });
        }

        public static RhinoDoc ActiveDoc => s_active.Value;

        public double ModelAbsoluteTolerance => 0.001;

        public double ModelAngleToleranceRadians => Math.PI / 180.0;

        public ViewTable Views { get; }
    }
}

namespace Rhino.DocObjects.Tables
{
    public class ViewTable
    {
        private readonly RhinoView[] m_views;

        internal ViewTable(RhinoView[] views)
        {
            m_views = views;
            ActiveView = views[0];
        }

        public RhinoView ActiveView { get; }

        /// <summary>The view whose viewport has this name (ignoring case), or null.</summary>
        public RhinoView Find(string mainViewportName, bool compareViewportNames)
        {
            return m_views.FirstOrDefault(v => string.Equals(v.ActiveViewport.Name, mainViewportName, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace Rhino.DocObjects
{
    /// <summary>A copy of a viewport's camera taken when made.</summary>
    public class ViewportInfo
    {
        public ViewportInfo(RhinoViewport rhinoViewport)
        {
            rhinoViewport.GetCameraFrame(out _, out var right, out var up);
            CameraLocation = rhinoViewport.CameraLocation;
            CameraX = right;
            CameraY = up;
        }

        public Point3d CameraLocation { get; }

        /// <summary>Unit vector pointing right on screen.</summary>
        public Vector3d CameraX { get; }

        /// <summary>Unit vector pointing up on screen.</summary>
        public Vector3d CameraY { get; }
    }
}
