/*
 * Grows a polyline from its start: a status of 0 or less gives an empty polyline, a status of 1 or
 * more the whole shape, and values in between the leading part.
 */
using System;
using Rhino.Geometry;

namespace Scissortail.Model.Animation.Animators
{
  public class Grow_PolylineAnimator : PolylineAnimator
  {
    public override Polyline Animate(Polyline polyline, double status)
    {
      // The 0 to 1 domain lets status act directly as the split parameter.
      Curve curve = new PolylineCurve(polyline)
      {
        Domain = new Interval(0, 1)
      };

      if (status <= 0)
      {
        curve = null;
      }
      else if (status < 1)
      {
        curve = curve.Split(status)[0];
      }

      Polyline newPolyline = new Polyline();
      if (curve != null)
      {
        curve.TryGetPolyline(out newPolyline);
      }

      return newPolyline;
    }
  }
}
