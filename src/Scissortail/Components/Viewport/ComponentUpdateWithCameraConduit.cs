using Grasshopper.Kernel;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;

namespace Scissortail.Components.Viewport
{
  /// <summary>
  /// This conduit makes a component recompute whenever the viewport redraws, so its output can
  /// follow camera changes.
  /// </summary>
  public class ComponentUpdateWithCameraConduit : DisplayConduit
  {
    public GH_Component Component { get; set; }

    public ComponentUpdateWithCameraConduit(GH_Component component)
    {
      Component = component;
    }


    /// <summary>
    /// The active view's camera when the component was last expired.
    /// </summary>
    (Point3d, Point3d, Vector3d, double) m_camera;

    protected override void DrawForeground(DrawEventArgs e)
    {
      // Only a moved camera in the active view, which the component reads, expires the solution,
      // so the redraw that the recompute brings finds the camera unchanged and stops there.
      var viewport = RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport;
      var camera = (viewport.CameraLocation, viewport.CameraTarget, viewport.CameraUp, viewport.Camera35mmLensLength);
      if (!camera.Equals(m_camera))
      {
        m_camera = camera;
        Component.ExpireSolution(true);
      }
      base.DrawForeground(e);
    }
  }
}
