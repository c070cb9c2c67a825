#pragma warning disable
namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Records which ref safety rules the compiler applied to this module.
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute(int version) : Attribute
    {
        /// <summary>
        /// Version of the ref safety rules applied to code in this module.
        /// </summary>
        public int Version { get; } = version;
    }
}
