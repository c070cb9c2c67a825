namespace STUDIO.Core.Geometry
{
    /// <summary>
    /// A vector kept apart from Rhino's types, so a Camera can be written as plain JSON.
    /// </summary>
    public class Vector3d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
