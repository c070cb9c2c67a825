namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Marks compiler-generated attributes embedded in this assembly.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddedAttribute"/> class.
        /// </summary>
        public EmbeddedAttribute() { }
    }
}
