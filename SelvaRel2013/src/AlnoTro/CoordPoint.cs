/*
 * Holds one vertex as plain X, Y, Z doubles and a bulge, copied from an AutoCAD Point3d or given
 * directly. The bulge stays 0 unless the first constructor supplies it.
 */
using Autodesk.AutoCAD.Geometry;

namespace AlnoTro
{
    class CoordPoint
    {
        public double m_X;
        public double m_Y;
        public double m_Z;
        /// <summary>
        /// The fields are public and writable, so the read-only properties below do not stop
        /// callers from changing a point.
        /// </summary>
        public double m_Bulge;

        public CoordPoint(Point3d position, double bulge)
        {
            m_X = position.X;
            m_Y = position.Y;
            m_Z = position.Z;
            m_Bulge = bulge;
        }

        public CoordPoint(Point3d position)
        {
            m_X = position.X;
            m_Y = position.Y;
            m_Z = position.Z;
            m_Bulge = 0;
        }

        public CoordPoint(double x, double y, double z)
        {
            m_X = x;
            m_Y = y;
            m_Z = z;
            m_Bulge = 0;
        }

        public double X
        {
            get { return m_X; }
        }

        public double Y
        {
            get { return m_Y; }
        }

        public double Z
        {
            get { return m_Z; }
        }

        public double Bulge
        {
            get { return m_Bulge; }
        }
    }
}
