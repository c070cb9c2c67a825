namespace STUDIO.Core.Geometry
{
    /// <summary>
    /// A point kept apart from Rhino's types, so a Camera can be written as plain JSON.
    /// </summary>
    public class Point3d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
