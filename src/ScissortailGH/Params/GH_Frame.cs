/*
 * Wraps a frame number as Grasshopper data and converts between it and other values. CastFrom
 * accepts ints, doubles, Grasshopper numbers and integers, and text. Text is looked up first as a
 * frame name in ScissortailProject.Instance.Library and only then parsed, so the named-frame lists
 * feed straight into frame inputs. CastTo hands the number out as an int, a double, a string, or a
 * Grasshopper number or integer.
 */
using Grasshopper.Kernel.Types;
using Scissortail.Model.Projects;
using ScissortailGH.Model.Animation;

namespace ScissortailGH.Params
{
    public class GH_Frame : GH_Goo<int>
    {
        /// <summary>
        /// Every int is accepted as a frame, including zero and negatives.
        /// </summary>
        public override bool IsValid => true;
        public override string TypeName => "Scissortail Frame";
        public override string TypeDescription => "Scissortail Frame";
        public GH_Frame()
        {
        }

        public GH_Frame(int frame)
        : base(frame)
        {
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_Frame(Value);
        }

        public override string ToString()
        {
            return "Frame " + Value.ToString();
        }

        public override bool CastFrom(object source)
        {
            if (source == null)
            {
                return false;
            }

            if (source is int intValue)
            {
                Value = intValue;
                return true;
            }

            // The cast truncates toward zero: 12.7 becomes 12 and -2.5 becomes -2.
            if (source is double doubleValue)
            {
                Value = (int)doubleValue;
                return true;
            }

            if (source is GH_Number ghNumber)
            {
                Value = (int)ghNumber.Value;
                return true;
            }

            if (source is GH_Integer integer)
            {
                Value = integer.Value;
                return true;
            }

            if (source is GH_String ghstring)
            {
                string str = ghstring.Value;

                // A library name wins over parsing: if a frame named "5" is defined at 20, the
                // text "5" yields 20, not 5.
                if (ScissortailProject.Instance.Library.Frames.TryGetValue(str, out int value))
                {
                    Value = value;
                    return true;
                }

                if (int.TryParse(str, out int number))
                {
                    Value = number;
                    return true;
                }

                // Decimal text is parsed with the current culture and truncated, so "7.9" gives 7
                // where the decimal separator is a period. Text that passes none of the three
                // tests falls through to false.
                if (double.TryParse(str, out double dNumber))
                {
                    Value = (int)dNumber;
                    return true;
                }
            }
            
            if (source is string text)
            {
                if (ScissortailProject.Instance.Library.Frames.TryGetValue(text, out int value))
                {
                    Value = value;
                    return true;
                }
                
                if (int.TryParse(text, out int number))
                {
                    Value = number;
                    return true;
                }
                
                if (double.TryParse(text, out double dNumber))
                {
                    Value = (int)dNumber;
                    return true;
                }
            }

            return false;
        }

        public override bool CastTo<Q>(ref Q target)
        {
            // The checks run in order and the first assignable one wins. An object or IComparable
            // target receives a boxed int, while an IGH_Goo target receives a GH_Number because
            // that test comes before GH_Integer.
            if (typeof(Q).IsAssignableFrom(typeof(int)))
            {
                target = (Q)(object)Value;
                return true;
            }

            if (typeof(Q).IsAssignableFrom(typeof(double)))
            {
                target = (Q)(object)(double)Value;
                return true;
            }

            if (typeof(Q).IsAssignableFrom(typeof(string)))
            {
                target = (Q)(object)Value.ToString();
                return true;
            }

            if (typeof(Q).IsAssignableFrom(typeof(GH_Number)))
            {
                target = (Q)(object)new GH_Number(Value);
                return true;
            }

            if (typeof(Q).IsAssignableFrom(typeof(GH_Integer)))
            {
                target = (Q)(object)new GH_Integer(Value);
                return true;
            }

            return false;
        }
    }
}
