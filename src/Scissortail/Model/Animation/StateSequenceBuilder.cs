/*
 * Collects loose Grasshopper items and converts each to a RhinoCommon value. Items are kept only
 * while they share one type, which the first accepted item fixes. BuildSequence then picks the
 * matching interpolator and wraps the items and the assigned Sequence in a StateSequence. Reset
 * clears the type and the items but leaves Sequence as it is, so a builder can be refilled for the
 * same timing.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Scissortail.Model.Animation.Interpolation;
using Scissortail.Model.Sequence;
using Scissortail.Params;
using ScissortailGH.Model.Animation.Interpolation;
using ScissortailGH.Params;

namespace Scissortail.Model.Animation
{
  public class StateSequenceBuilder
  {
    public Type Type { get; set; }


    /// <summary>
    /// Holds only converted items that passed ValidType, in the order they were added.
    /// </summary>
    public List<object> Items { get; private set; }


    /// <summary>
    /// Must be set before BuildSequence, because the StateSequence constructor reads its
    /// NullBeforeStart and NullAfterEnd flags.
    /// </summary>
    public ISequence Sequence { get; set; }



    public StateSequenceBuilder()
    {
      Reset();
    }


    public void Reset()
    {
      Type = null;
      Items = new List<object>();
    }


    /// <summary>
    /// Every item is tried even after a failure, and rejected items are dropped. The result is true
    /// only if all items were accepted, and an empty input also returns true.
    /// </summary>
    public bool AddItems(IEnumerable<object> items)
    {
      bool success = true;
      foreach (var item in items)
      {
        success &= AddItem(item);
      }

      return success;
    }


    public bool AddItem(object item)
    {
      item = UpdateItemType(item);
      if (ValidType(item))
      {
        Items.Add(item);
        return true;
      }

      return false;
    }



    object UpdateItemType(object item)
    {
      if (item != null)
      {
        // Conversions are tried in a fixed order and the first success wins, so a value that
        // converts to both a point and a plane becomes a point. This order decides the sequence
        // type.
        Point3d point = Point3d.Unset;
        if (GH_Convert.ToPoint3d_Primary(item, ref point))
        {
          return point;
        }

        Vector3d vector = Vector3d.Unset;
        if (GH_Convert.ToVector3d_Primary(item, ref vector))
        {
          return vector;
        }

        Plane plane = Plane.Unset;
        if (GH_Convert.ToPlane_Primary(item, ref plane))
        {
          return plane;
        }

        Curve curve = null;
        if (GH_Convert.ToCurve_Primary(item, ref curve))
        {
          return curve;
        }

        double number = double.NaN;
        if (GH_Convert.ToDouble_Primary(item, ref number))
        {
          return number;
        }

        GeometryBase gb = GH_Convert.ToGeometryBase(item);
        if (gb != null)
        {
          return gb;
        }

        // Cameras are unwrapped from their goo to the Value they hold.
        if (item is GH_Camera cam)
        {
          return cam.Value;
        }
      }

      // Null, or anything that cannot be converted, is passed through unchanged for ValidType to
      // judge; a null is rejected there.
      return item;
    }



    /// <summary>
    /// The first non-null item fixes Type, and later items must be assignable to it. For example, a
    /// point followed by a number rejects the number.
    /// </summary>
    bool ValidType(object item)
    {
      if (item == null)
      {
        return false;
      }

      if (Type == null)
      {
        var baseType = item.GetType();

        // Map curves to curves
        if (typeof(Curve).IsAssignableFrom(baseType))
        {
          baseType = typeof(Curve);
        }

        Type = baseType;
      }

      return Type.IsAssignableFrom(item.GetType());
    }



    /// <summary>
    /// Returns null when no item was accepted or when Type is none of the six handled types, such
    /// as other GeometryBase types.
    /// </summary>
    public ISequence BuildSequence()
    {
      ISequence sequence = null;

      if (Type == typeof(double))
      {
        // Cast unboxes each stored item, which holds because every item matched the fixed Type.
        sequence = new StateSequence<double>(Items.Cast<double>(), new DoubleInterpolator(), this.Sequence);
      }
      else if(Type == typeof(Point3d))
      {
        sequence = new StateSequence<Point3d>(Items.Cast<Point3d>(), new Point3dInterpolator(), this.Sequence);
      }
      else if (Type == typeof(Vector3d))
      {
        sequence = new StateSequence<Vector3d>(Items.Cast<Vector3d>(), new Vector3dInterpolator(), this.Sequence);
      }
      else if (Type == typeof(Plane))
      {
        sequence = new StateSequence<Plane>(Items.Cast<Plane>(), new PlaneInterpolator(), this.Sequence);
      }
      else if (Type == typeof(Curve))
      {
        sequence = new StateSequence<Curve>(Items.Cast<Curve>(), new CurveInterpolator(), this.Sequence);
      }
      else if (Type == typeof(ScissortailGH.Model.Animation.Camera))
      {
        sequence = new StateSequence<ScissortailGH.Model.Animation.Camera>(Items.Cast<ScissortailGH.Model.Animation.Camera>(), new CameraInterpolator(), this.Sequence);
      }

      return sequence; 
    }
  }
}
