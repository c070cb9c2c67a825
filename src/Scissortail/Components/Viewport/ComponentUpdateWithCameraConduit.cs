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


    protected override void DrawForeground(DrawEventArgs e)
    {
      // This expires the solution on every foreground draw. If that recompute triggers another
      // redraw, the two keep repeating while the conduit is enabled.
      Component.ExpireSolution(true);
      base.DrawForeground(e);
    }
  }
}
