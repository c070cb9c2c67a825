using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using STUDIO.RhinoCommon.RhinoGeometryExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Scissortail.Model.Animation.Animators;
using Scissortail.Model.Sequence;

namespace Scissortail.Model.Animation
{
  /// <summary>
  /// This is a sequence that blends between a list of states of one type, using the step values as
  /// indices into that list.
  /// </summary>
  public class StateSequence<T> : Sequence.Sequence
  {
    public List<T> IndexedStates { get; set; }

    public Interpolation.Interpolator<T> Interpolator { get; set; }

    public int StateCount => IndexedStates.Count;



    public StateSequence(IEnumerable<T> states, Interpolation.Interpolator<T> interpolator, ISequence sequence)
      : base(sequence)
    {
      IndexedStates = states.ToList();
      Interpolator = interpolator;
      NullBeforeStart = sequence.NullBeforeStart;
      NullAfterEnd = sequence.NullAfterEnd;
    }


    /// <summary>
    /// Gets the state at this frame
    /// </summary>
    public override object GetStateAtFrame(int frame)
    {
      var curStep = GetStepAtFrame(frame);
      // Step start and end values are rounded to state indices and wrapped by StateCount, so a
      // value of 5 with 3 states picks index 2, and -1 picks index 2 too. An empty state list
      // throws here, because the modulo divides by zero.
      var k1 = ((int)Math.Round(curStep.StartValue) % StateCount + StateCount) % StateCount;
      var k2 = ((int)Math.Round(curStep.EndValue) % StateCount + StateCount) % StateCount;

      var t = GetReparameterizedStepValue(curStep, frame);
      return Interpolator.Interpolate(IndexedStates[k1], IndexedStates[k2], t);
    }


    /// <summary>
    /// Gets the status of the step as a value between 0 and 1
    /// </summary>
    double GetReparameterizedStepValue(Step step, int frame)
    {
      // The step value is mapped to a 0–1 fraction across the step. For a step from 2 to 4 at
      // value 3, this gives 0.5.
      var status = step.GetValueAtFrame(frame);
      var stepLength = step.EndValue - step.StartValue;
      status -= step.StartValue;
      // A step back to an earlier state has a negative span and divides the same way; only a
      // zero span skips the division and returns the raw offset instead.
      if (stepLength != 0)
      {
        status /= stepLength;
      }

      return status;
    }


    /// <summary>
    /// A copy that keeps the states, so a shifted or scaled copy still gives states.
    /// </summary>
    public override ISequence Copy()
    {
      return new StateSequence<T>(IndexedStates, Interpolator, base.Copy());
    }


    /// <summary>
    /// Overriden ToString method
    /// </summary>
    public override string ToString()
    {
      return $"{this.GetType().Name}<{typeof(T).Name}>: [{StartFrame},{EndFrame}]";
    }
  }
}
