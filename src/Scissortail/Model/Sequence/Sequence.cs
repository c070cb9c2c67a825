/*
 * Holds a timeline of steps in frame order, each easing a value between two frames. AddStep trims
 * or splits any existing steps that a new step overlaps, then inserts it in place, so later steps
 * win. GetStepAtFrame finds the step for a frame and bridges gaps, and GetValueAtFrame evaluates
 * it. Outside the first and last frames, the edge steps hold their values unless NullBeforeStart
 * or NullAfterEnd is set.
 */
using Scissortail.Model.Projects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scissortail.Model.Sequence
{
    public class Sequence : ISequence
    {
        public List<Step> Steps { get; }

        /// <summary>
        /// An empty sequence reports -1 for both ends and a Length of 0.
        /// </summary>
        public int StartFrame => Steps.Count < 1 ? -1 : Steps[0].StartFrame;
        public int EndFrame => Steps.Count < 1 ? -1 : Steps.Last().EndFrame;
        public int Length => EndFrame - StartFrame;

        public double StartValue => Steps.Count < 1 ? double.NaN : GetValueAtFrame(StartFrame);
        public double EndValue => Steps.Count < 1 ? double.NaN : GetValueAtFrame(EndFrame);

        public bool NullBeforeStart { get; set; } = false;
        public bool NullAfterEnd { get; set; } = false;
        public Sequence(ISequence sequence)
        : this(new List<ISequence>() { sequence })
        {
        }
        public Sequence(IEnumerable<ISequence> sequences)
        {
            Steps = new List<Step>();
            // Copies are added, as AddStep trims steps in place and the input steps may be held
            // elsewhere.
            if (sequences is not null)
                foreach (var s in sequences)
                    foreach (var step in s.Steps)
                        AddStep((Step)step.Copy());
        }
        public virtual ISequence Copy()
        {
            return new Sequence(Steps.Select(s => s.Copy())) { NullBeforeStart=NullBeforeStart, NullAfterEnd=NullAfterEnd };
        }
        public void AddStep(Step step)
        {
            // Trimming first, as a step covering every existing one leaves none to walk past.
            TrimExistingStepsWithNew(step);

            if (Steps.Count < 1)
            {
                Steps.Add(step);
                return;
            }

            int idx = Steps.Count - 1;
            // Walks back past every step that starts at or after the new step's end; the new step
            // goes right after the first one that starts earlier. With steps [0,10] and [20,30], a
            // new [12,18] lands between them.
            while (Steps[idx].StartFrame >= step.EndFrame)
            {
                idx--;
                if (idx < 0)
                    break;
            }

            Steps.Insert(++idx, step);
        }

        private void TrimExistingStepsWithNew(Step step)
        {
            for (int i = Steps.Count - 1; i >= 0; i--)
            {
                // Steps are in order, so once one ends at or before the new start, no earlier step
                // can overlap. Steps that only touch the new one at a frame keep their frames and
                // values.
                if (Steps[i].EndFrame <= step.StartFrame) break;
                bool startsInStep = step.Contains(Steps[i].StartFrame);
                bool endsInStep = step.Contains(Steps[i].EndFrame);

                // A step wholly inside the new one is dropped; one overlapping at an edge is cut
                // back to the boundary and keeps the value it had there, so the curve does not
                // jump. A longer step around the new one is cut in two the same way.
                if (startsInStep && endsInStep)
                    Steps.RemoveAt(i);
                else if (Steps[i].StartFrame < step.StartFrame && Steps[i].EndFrame > step.EndFrame)
                {
                    // With an existing [0,30] and a new [10,20], the copy becomes [20,30],
                    // starting at the old value at frame 20; the original ends at frame 10 with
                    // its value there.
                    var after = (Step)Steps[i].Copy();
                    after.StartFrame = step.EndFrame;
                    after.StartValue = Steps[i].GetValueAtFrame(step.EndFrame);
                    Steps[i].EndValue = Steps[i].GetValueAtFrame(step.StartFrame);
                    Steps[i].EndFrame = step.StartFrame;
                    Steps.Insert(i + 1, after);
                }
                else if (endsInStep)
                {
                    var startValue = Steps[i].GetValueAtFrame(step.StartFrame);
                    Steps[i].EndFrame = step.StartFrame;
                    Steps[i].EndValue = startValue;
                }
                else if (startsInStep)
                {
                    var endValue = Steps[i].GetValueAtFrame(step.EndFrame);
                    Steps[i].StartFrame = step.EndFrame;
                    Steps[i].StartValue = endValue;
                }
            }
        }

        public double GetValueAtFrame(int frame)
        {
            var step = GetStepAtFrame(frame);
            if (step is not null)
                return step.GetValueAtFrame(frame);
            return double.NaN;
        }
        public virtual object GetStateAtFrame(int frame)
        {
            return GetValueAtFrame(frame);
        }
        public bool HasValueAtFrame(int frame)
        {
            if (Steps.Count < 1) return false;

            // Before or after the sequence, a frame still has a value, the edge step's clamped end
            // value, unless the matching Null flag is set.
            if (frame < StartFrame)
                return !NullBeforeStart;
            if (frame > EndFrame)
                return !NullAfterEnd;
            return true;
        }
        public Step GetStepAtFrame(int frame)
        {
            if (!HasValueAtFrame(frame))
                return null;

            if (frame < StartFrame)
                return Steps[0];
            if (frame > EndFrame)
                return Steps.Last();

            int idx = 0;
            bool found = false;
            // The frame lies between the first start and the last end, so the walk stops inside
            // the list. A stop on a step that starts later means the frame is in a gap; idx is
            // then at least 1, as the first step starts no later than the frame.
            while (!Steps[idx].Contains(frame))
            {
                if(Steps[idx].StartFrame > frame)
                {
                    found = true;
                    break;
                }
                idx++;
            }
            if(found)
            {
                var s1 = Steps[idx - 1];
                var s2 = Steps[idx];
                // Across a gap with matching values, the earlier step is returned and holds its
                // end value. Otherwise a temporary smooth step eases from one value to the next
                // over the gap.
                if(s1.EndValue == s2.StartValue)
                    return s1;
                else
                    return new Step(s1.EndFrame, s2.StartFrame, s1.EndValue, s2.StartValue, InterpolationType.Smooth);
            }

            return Steps[idx];
        }
        

        public void Shift(int number)
        {
            foreach (var step in Steps)
            {
                step.StartFrame += number;
                step.EndFrame += number;
            }
        }
        public void Scale(double factor, int center)
        {
            foreach (var step in Steps)
            {
                // Frames are stretched about center and rounded: with factor 2 about 10, frame 15
                // moves to 20 and frame 7 to 4.
                step.StartFrame = (int)Math.Round(center + (step.StartFrame - center) * factor);
                step.EndFrame = (int)Math.Round(center + (step.EndFrame - center) * factor);
            }
        }
        
        public override string ToString()
        {
            return $"Sequence: [{StartFrame},{EndFrame}]";
        }
    }
}
