/*
 * Holds a camera's position, aim point, lens length and up direction as settable properties; the
 * constructor assigns each argument to its matching property without checks.
 */
using System;
using STUDIO.Core.Geometry;

namespace ScissortailGH.Model.Animation
{
    [Serializable]
    public class Camera
    {
        public Point3d Location { get; set; }

        public Point3d Target { get; set; }

        public double LensLength { get; set; }

        public Vector3d Up { get; set; }

        public Camera(Point3d location, Point3d target, double lensLength, Vector3d up)
        {
            Location = location;
            Target = target;
            LensLength = lensLength;
            Up = up;
        }

    }
}
