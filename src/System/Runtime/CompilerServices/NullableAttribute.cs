#pragma warning disable
namespace System.Runtime.CompilerServices
{
    /// <summary>Indicates that compiler support for a particular feature is required for the location where this attribute is applied.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// One flag per type position in the annotated signature.
        /// </summary>
        public readonly byte[] NullableFlags;

        /// <summary>Initializes the attribute with a single byte.</summary>
        /// <param name="b">The byte to store.</param>
        public NullableAttribute(byte b)
        {
            // A single byte applies the same flag to every position.
            NullableFlags = new byte[] { b };
        }

        /// <summary>Initializes the attribute with the specified array of bytes.</summary>
        /// <param name="b">The array of bytes to store.</param>
        public NullableAttribute(byte[] b)
        {
            // The array is stored as given, not copied.
            NullableFlags = b;
        }
    }
}
