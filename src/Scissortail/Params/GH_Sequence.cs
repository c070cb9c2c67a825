/*
 * Wraps an ISequence as Grasshopper data. Text converts into a sequence by using it as a key into
 * ScissortailProject.Instance.Library.Sequences. A sequence converts back to text through its
 * ToString.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Scissortail.Model.Projects;
using Scissortail.Model.Sequence;

namespace Scissortail.Params
{
    public class GH_Sequence : GH_Goo<ISequence>
    {
        public GH_Sequence() { }

        public GH_Sequence(ISequence sequence)
        {
            Value = sequence;
        }

        public override bool IsValid => Value != null;

        public override string TypeName => "SequenceGH";

        public override string TypeDescription => "Scissortail Sequence";

        public override IGH_Goo Duplicate()
        {
            return new GH_Sequence(Value);
        }


        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool CastFrom(object source)
        {
            if (source == null) return false;

            // Grasshopper text wrappers and plain strings take the same lookup. An unknown key
            // returns false and leaves Value unchanged.
            if(source is GH_String stringSource)
            {
                string value = stringSource.Value;
                if (ScissortailProject.Instance.Library.Sequences.TryGetValue(value, out var sequence))
                {
                    Value = sequence;
                    return true;
                }
                return false;
            }
            else if(source is string stringValue)
            {

                if (ScissortailProject.Instance.Library.Sequences.TryGetValue(stringValue, out var sequence))
                {
                    Value = sequence;
                    return true;
                }
                return false;
                
            }
            return false;
        }

        public override bool CastTo<Q>(ref Q target)
        {
            // Succeeds for any target type a string can be assigned to, such as string or object.
            // Any other target type reports failure.
            if (typeof(Q).IsAssignableFrom(typeof(string)))
            {
                target = (Q)(object)Value.ToString();
                return true;
            }
            return false;
        }


    }
}
