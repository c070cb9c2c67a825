/*
 * Turns a list of key frames into one Sequence. Between each pair of neighbouring frames, it adds
 * a smooth step of the chosen length centred on their midpoint. It adds a hold at the first and
 * last frames when the transitions do not reach them.
 */
using Rhino;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scissortail.Model.Sequence
{
    public static class SequenceBuilder
    {
        public static ISequence CreateMultiStepSequenceByStepLength(IEnumerable<int> frames, IEnumerable<double> values, IEnumerable<int> stepLengths, bool nullBefore=false, bool nullAfter=false)
        {
            // Fewer than two frames give no pairs, and so an empty sequence.
            var num = frames.Count() - 1;
            var list = new List<ISequence>();
            for (int i = 0; i < num; i++)
            {
                var f1 = frames.ElementAt(i);
                var f2 = frames.ElementAt(i + 1);

                double val1, val2;
                if (values is null || values.Count() == 0)
                {
                    // Without values, each frame's index is used, so the values count 0, 1, 2 and
                    // so on. Given values and lengths repeat cyclically when they are shorter than
                    // the frame list.
                    val1 = i;
                    val2 = i + 1;
                }
                else
                {
                    val1 = values.ElementAt(i % values.Count());
                    val2 = values.ElementAt((i + 1) % values.Count());
                }

                double stepLen;
                if (stepLengths is null || stepLengths.Count() == 0)
                {
                    stepLen = f2 - f1;
                }
                else
                {
                    stepLen = stepLengths.ElementAt(i % stepLengths.Count());
                }

                var midFrame = (f2 + f1) / 2.0;
                // Frames 0 and 20 with length 10 have midpoint 10, so the transition runs from 5
                // to 15. The first value is held on 0 to 5 and the last on 15 to 20. Math.Round
                // sends halves to the even integer.
                var s1f = (int)Math.Round(midFrame - stepLen / 2.0);
                var s2f = (int)Math.Round(midFrame + stepLen / 2.0);

                if(i == 0)
                {
                    if (s1f > f1)
                    {
                        var first = new Step(f1, s1f, val1, val1, InterpolationType.Smooth);
                        list.Add(first);
                    }
                }

                // Gaps between one pair's transition and the next pair's transition are not filled
                // here; Sequence.GetStepAtFrame holds the shared value across them.
                var step = new Step(s1f, s2f, val1, val2, InterpolationType.Smooth);
                list.Add(step);

                if (i == num - 1)
                {
                    if(s2f < f2)
                    {
                        var second = new Step(s2f, f2, val2, val2, InterpolationType.Smooth);
                        list.Add(second);
                    }
                }
            }
            return new Sequence(list) { NullBeforeStart = nullBefore, NullAfterEnd = nullAfter };
        }
    }
}
