/*
 * Blends two points one coordinate at a time; for example, (0,0,0) to (10,20,0) at p = 0.5 gives
 * (5,10,0).
 */
using Rhino.Geometry;

namespace Scissortail.Model.Animation.Interpolation
{
  public class Point3dInterpolator : Interpolator<Point3d>
  {
    public override Point3d Interpolate(Point3d item1, Point3d item2, double p)
    {
      var interp = new DoubleInterpolator();
      var x = interp.Interpolate(item1.X, item2.X, p);
      var y = interp.Interpolate(item1.Y, item2.Y, p);
      var z = interp.Interpolate(item1.Z, item2.Z, p);

      return new Point3d(x, y, z);
    }
  }
}
