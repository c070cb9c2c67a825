/*
 * Blends two vectors component by component, so their length is not kept; for example, (1,0,0) to
 * (0,1,0) at p = 0.5 gives (0.5,0.5,0).
 */
using Rhino.Geometry;

namespace Scissortail.Model.Animation.Interpolation
{
  public class Vector3dInterpolator : Interpolator<Vector3d>
  {
    public override Vector3d Interpolate(Vector3d item1, Vector3d item2, double p)
    {
      var interp = new DoubleInterpolator();
      var x = interp.Interpolate(item1.X, item2.X, p);
      var y = interp.Interpolate(item1.Y, item2.Y, p);
      var z = interp.Interpolate(item1.Z, item2.Z, p);

      return new Vector3d(x, y, z);
    }
  }
}
