/*
 * The base type for blending two states of type T by a fraction p.
 */
namespace Scissortail.Model.Animation.Interpolation
{
  public abstract class Interpolator<T>
  {
    public abstract T Interpolate(T item1, T item2, double p);
  }
}
