/*
 * Blends two cameras at parameter p by passing every scalar (location and target coordinates, lens
 * length and up-vector components) through one DoubleInterpolator with the same p. It returns a
 * new Camera and leaves both inputs untouched.
 */
using Scissortail.Model.Animation.Interpolation;
using STUDIO.Core.Geometry;

namespace ScissortailGH.Model.Animation.Interpolation
{
    class CameraInterpolator : Interpolator<Camera>
    {
        public override Camera Interpolate(Camera item1, Camera item2, double p)
        {
            DoubleInterpolator di = new DoubleInterpolator();

            Point3d location = new Point3d(
                di.Interpolate(item1.Location.X, item2.Location.X, p),
                di.Interpolate(item1.Location.Y, item2.Location.Y, p),
                di.Interpolate(item1.Location.Z, item2.Location.Z, p));

            Point3d target = new Point3d(
                di.Interpolate(item1.Target.X, item2.Target.X, p),
                di.Interpolate(item1.Target.Y, item2.Target.Y, p),
                di.Interpolate(item1.Target.Z, item2.Target.Z, p));

            double lensLength = di.Interpolate(item1.LensLength, item2.LensLength, p);

            // The up vector is blended per component and is not renormalized or kept perpendicular
            // to the view direction here, so its length is whatever the component blends give.
            Vector3d up = new Vector3d(
                di.Interpolate(item1.Up.X, item2.Up.X, p),
                di.Interpolate(item1.Up.Y, item2.Up.Y, p),
                di.Interpolate(item1.Up.Z, item2.Up.Z, p));

            return new Camera(location, target, lensLength, up);
        }
    }
}
