/*
 * Contract for a frame-indexed animation sequence. Its queries return a value, state, step or
 * presence at a given frame, and Shift, Scale and Copy let callers retime or clone it.
 */
using System.Collections.Generic;

namespace Scissortail.Model.Sequence
{
    public interface ISequence
    {
        public int StartFrame { get; }
        public int EndFrame { get; }
        public int Length { get; }
        public double StartValue { get; }
        public double EndValue { get; }
        public List<Step> Steps { get; }

        public bool NullBeforeStart { get; set; }
        public bool NullAfterEnd { get; set; }

        public double GetValueAtFrame(int frame);
        public object GetStateAtFrame(int frame);
        public Step GetStepAtFrame(int frame);
        public bool HasValueAtFrame(int frame);

        public void Shift(int number);

        public void Scale(double factor, int center);

        public ISequence Copy();

    }
}
