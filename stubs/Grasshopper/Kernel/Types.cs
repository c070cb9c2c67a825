// Stand-in for Grasshopper (the host can't be had here): goo, the wrappers data travels in
// between parameters, and the primitive goo types the plug-in uses.
using GH_IO.Serialization;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool CastFrom(object source);

        bool CastTo<Q>(ref Q target);

        /// <summary>
        /// The raw value wrapped by this goo.
        /// </summary>
        object ScriptVariable();

        bool Write(GH_IWriter writer);

        bool Read(GH_IReader reader);
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected GH_Goo()
        {
        }

        protected GH_Goo(T internal_data)
        {
            Value = internal_data;
        }

        public T Value { get; set; }

        public abstract bool IsValid { get; }

        public abstract string TypeName { get; }

        public abstract string TypeDescription { get; }

        public abstract IGH_Goo Duplicate();

        public virtual bool CastFrom(object source)
        {
            return false;
        }

        public virtual bool CastTo<Q>(ref Q target)
        {
            return false;
        }

        public object ScriptVariable()
        {
            return Value;
        }

        /// <summary>
        /// This stub writes nothing and reports success, and neither GH_Number nor GH_String here
        /// overrides it, so their values are not stored. The real Grasshopper types write their
        /// value, and their Read restores it; here, Read below leaves the value unchanged.
        /// </summary>
        public virtual bool Write(GH_IWriter writer)
        {
            return true;
        }

        public virtual bool Read(GH_IReader reader)
        {
            return true;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    public class GH_Number : GH_Goo<double>
    {
        public GH_Number(double number)
            : base(number)
        {
        }

        public override bool IsValid => !double.IsNaN(Value);

        public override string TypeName => "Number";

        public override string TypeDescription => "A double precision floating point number";

        public override IGH_Goo Duplicate()
        {
            return new GH_Number(Value);
        }
    }

    public class GH_Integer : GH_Goo<int>
    {
        public GH_Integer(int number)
            : base(number)
        {
        }

        public override bool IsValid => true;

        public override string TypeName => "Integer";

        public override string TypeDescription => "A 32-bit signed integer";

        public override IGH_Goo Duplicate()
        {
            return new GH_Integer(Value);
        }
    }

    public class GH_String : GH_Goo<string>
    {
        public GH_String(string text)
            : base(text)
        {
        }

        public override bool IsValid => Value != null;

        public override string TypeName => "Text";

        public override string TypeDescription => "A text string";

        public override IGH_Goo Duplicate()
        {
            return new GH_String(Value);
        }
    }
}
