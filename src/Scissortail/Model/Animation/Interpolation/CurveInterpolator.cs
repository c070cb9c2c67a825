using Rhino;
using Rhino.Geometry;
using STUDIO.RhinoCommon.RhinoGeometryExtensions;
using System;
using System.Linq;

namespace Scissortail.Model.Animation.Interpolation
{
  /// <summary>
  /// This blends two curves by picking from a fixed set of tween curves.
  /// </summary>
  public class CurveInterpolator : Interpolator<Curve>
  {
    public override Curve Interpolate(Curve item1, Curve item2, double p)
    {
      // The tweens lie strictly between the curves, so p at or beyond the ends gives the end curve.
      if (p <= 0) return item1;
      if (p >= 1) return item2;
      var numSamples = 1000;
      var tween = Curve.CreateTweenCurves(item1, item2, numSamples, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
      // p selects one of 1000 tweens. For example, p = 0.5 gives index 499, and values of p at or
      // below 0.001 clamp to 0.
      return tween[Math.Max((int)(p * numSamples) - 1, 0)];
    }
  }
}
