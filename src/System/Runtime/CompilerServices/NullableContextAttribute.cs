#pragma warning disable
namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Stores the byte[] that the compiler generates per method for nullable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Default nullable flag for members inside the annotated type or method.
        /// </summary>
        public readonly byte Flag;

        /// <summary>
        /// Initializes a new instance of <see cref="NullableContextAttribute"/>.
        /// </summary>
        /// <param name="flag">
        /// The flag to store for the target of this attribute.
        /// </param>
        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
    }
}
