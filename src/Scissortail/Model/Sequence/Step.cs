/*
 * One timed transition from StartValue at StartFrame to EndValue at EndFrame, also usable as a
 * one-step sequence. GetValueAtFrame turns a frame into a factor and clamps it to 0 to 1, so
 * frames outside the step hold the nearer end value. It then interpolates linearly or along a
 * smooth curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scissortail.Model.Sequence
{
    public class Step : ISequence
    {
        public InterpolationType InterpolationType { get; set; }
        public int StartFrame { get; set; }
        public int EndFrame { get; set; }
        public int Length => EndFrame - StartFrame;
        public double StartValue { get; set; }
        public double EndValue { get; set; }

        public bool NullBeforeStart { get; set; } = false;
        public bool NullAfterEnd { get; set; } = false;

        public int Duration => EndFrame - StartFrame;
        /// <summary>
        /// Each read returns a new one-element list holding this step, so adding to that list
        /// changes nothing here.
        /// </summary>
        public List<Step> Steps => new List<Step>(1) { this };

        public Step(int startFrame, int endFrame, double startValue, double endValue, InterpolationType type = InterpolationType.Smooth)
        {
            this.StartFrame = startFrame;
            this.EndFrame = endFrame;
            this.StartValue = startValue;
            this.EndValue = endValue;
            this.InterpolationType = type;
        }
        public ISequence Copy()
        {
            // Every field is a value type, so the shallow copy is fully independent.
            return (Step)MemberwiseClone();
        }
        public double GetValueAtFrame(int frame)
        {
            double factor = GetFactorAtFrame(frame);
            // A linear step from 0 to 10 over frames 0 to 20 gives 5 at frame 10. At frame 30 the
            // factor 1.5 is clamped to 1, giving 10.
            factor = Math.Min(1, Math.Max(0, factor));
            return GetInterpolatedValue(factor);
        }
        public object GetStateAtFrame(int frame)
        {
            return GetValueAtFrame(frame);
        }
        private double GetFactorAtFrame(int frame)
        {
            // A zero-length step has reached its end value at its frame; any other step divides
            // here, giving a factor outside 0 to 1 beyond its ends.
            if (Duration == 0)
                return frame < StartFrame ? 0 : 1;
            return (double)(frame - StartFrame) / Duration;
        }
        private double GetInterpolatedValue(double f)
        {
            double val = double.NaN;
            switch (InterpolationType)
            {
                case InterpolationType.Linear:
                    val = (1 - f) * StartValue + f * EndValue;
                    break;
                case InterpolationType.Smooth:
                    // This cubic, with StartValue and EndValue each used twice, equals StartValue
                    // + (EndValue − StartValue)(3f² − 2f³). It eases in and out and meets the
                    // linear value at f = 0.5. At f = 0.25 it is 15.625% of the way instead of
                    // 25%.
                    val = Math.Pow(1-f, 3) * StartValue +
                        3 * Math.Pow(1-f, 2) * f * StartValue +
                        3 * (1-f)*Math.Pow(f, 2)*EndValue +
                        Math.Pow(f, 3) * EndValue;
                    break;
                // Any other interpolation type yields NaN.
                default:
                    break;
            }
            return val;
        }
        public bool HasValueAtFrame(int frame)
        {
            if (frame < StartFrame)
                return !NullBeforeStart;
            if (frame > EndFrame)
                return !NullAfterEnd;
            return true;
        }
        public bool Contains(int frame)
        {
            // Both end frames count as inside.
            if (frame > EndFrame || frame < StartFrame)
                return false;

            return true;
        }
        public Step GetStepAtFrame(int frame)
        {
            if (HasValueAtFrame(frame))
                return this;
            else
                return null;
        }
        

        public void Shift(int number)
        {
            StartFrame += number;
            EndFrame += number;
        }
        public void Scale(double factor, int center)
        {
            // Factor 0.5 about 0 turns [10,30] into [5,15].
            StartFrame = (int)Math.Round(center + (StartFrame - center) * factor);
            EndFrame = (int)Math.Round(center + (EndFrame - center) * factor);

        }
    }
}
