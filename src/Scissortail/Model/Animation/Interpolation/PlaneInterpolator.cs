/*
 * Blends two planes by interpolating their origins and their X and Y axes linearly, then builds a
 * new plane from the blended origin and axes.
 */
using Rhino.Geometry;

namespace Scissortail.Model.Animation.Interpolation
{
  public class PlaneInterpolator : Interpolator<Plane>
  {
    public override Plane Interpolate(Plane item1, Plane item2, double p)
    {
      var origin = new Point3dInterpolator().Interpolate(item1.Origin, item2.Origin, p);

      var v1 = item1.XAxis;
      var v2 = item2.XAxis;
      var x = new Vector3dInterpolator().Interpolate(v1, v2, p);

      var v3 = item1.YAxis;
      var v4 = item2.YAxis;
      var y = new Vector3dInterpolator().Interpolate(v3, v4, p);

      return new Plane(origin, x, y);
    }
  }
}
