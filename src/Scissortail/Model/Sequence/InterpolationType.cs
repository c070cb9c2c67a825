/*
 * Names two interpolation modes, Linear and Smooth, for the sequence model.
 */
namespace Scissortail.Model.Sequence
{
    public enum InterpolationType
    {
        Linear,
        Smooth
    }
}
