/*
 * Linear blend without clamping; for example, p = 0.25 between 2 and 6 gives 3.
 */
namespace Scissortail.Model.Animation.Interpolation
{
  public class DoubleInterpolator : Interpolator<double>
  {
    public override double Interpolate(double item1, double item2, double p)
    {
      return item1 + ((item2 - item1) * p);
    }
  }
}
