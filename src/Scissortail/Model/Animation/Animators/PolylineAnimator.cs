using Rhino.Geometry;

namespace Scissortail.Model.Animation.Animators
{
  /// <summary>
  /// Animates a polyline, given a status value
  /// </summary>
  public abstract class PolylineAnimator
  {
    /// <summary>
    /// ANIMATE!
    /// </summary>
    public abstract Polyline Animate(Polyline polyline, double status);
  }
}
