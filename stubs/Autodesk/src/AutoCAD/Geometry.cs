// Stand-in for the CAD system's geometry types (no CAD program here): points, vectors and the
// affine transforms the plug-ins build and apply.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d TransformBy(Matrix3d leftSide) => leftSide.Apply(this);
        internal double[] ToArray() => new[] { X, Y, Z };
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Vector3d(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>Turned and scaled by the transform; its translation does not apply to a vector.</summary>
        public Vector3d TransformBy(Matrix3d leftSide) => leftSide.Apply(this);
    }

    public struct Scale3d
    {
        public Scale3d(double factor) : this(factor, factor, factor) { }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>An affine transform: three rows of four, the last column the translation.</summary>
    public struct Matrix3d
    {
        readonly double[] m;
        Matrix3d(params double[] m) { this.m = m; }

        public static Matrix3d Identity => new Matrix3d(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0);

        public static Matrix3d Displacement(Vector3d vector) =>
            new Matrix3d(1, 0, 0, vector.X, 0, 1, 0, vector.Y, 0, 0, 1, vector.Z);

        /// <summary>Scales by scaleAll about center.</summary>
        public static Matrix3d Scaling(double scaleAll, Point3d center) => Scaling(new Scale3d(scaleAll), center);

        internal static Matrix3d Scaling(Scale3d scale, Point3d center) =>
            new Matrix3d(scale.X, 0, 0, center.X * (1 - scale.X), 0, scale.Y, 0, center.Y * (1 - scale.Y), 0, 0, scale.Z, center.Z * (1 - scale.Z));

        /// <summary>Right-hand rotation by angle (radians) about the axis through center.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            double l = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            double x = axis.X / l, y = axis.Y / l, z = axis.Z / l;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var rotation = new Matrix3d(t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0,
                                        t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0,
                                        t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0);
            Point3d moved = rotation.Apply(center);
            return Displacement(new Vector3d(center.X - moved.X, center.Y - moved.Y, center.Z - moved.Z)) * rotation;
        }

        /// <summary>a * b applies b first, then a.</summary>
        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[12];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = a.m[i * 4] * b.m[j] + a.m[i * 4 + 1] * b.m[4 + j] + a.m[i * 4 + 2] * b.m[8 + j] + (j == 3 ? a.m[i * 4 + 3] : 0);
            return new Matrix3d(r);
        }

        internal Point3d Apply(Point3d p) => new Point3d(Row(0, p), Row(1, p), Row(2, p));

        internal Vector3d Apply(Vector3d v) =>
            new Vector3d(m[0] * v.X + m[1] * v.Y + m[2] * v.Z, m[4] * v.X + m[5] * v.Y + m[6] * v.Z, m[8] * v.X + m[9] * v.Y + m[10] * v.Z);

        double Row(int i, Point3d p) => m[i * 4] * p.X + m[i * 4 + 1] * p.Y + m[i * 4 + 2] * p.Z + m[i * 4 + 3];
    }
}
