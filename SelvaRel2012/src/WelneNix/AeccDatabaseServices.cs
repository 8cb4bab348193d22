using Autodesk.AutoCAD.Geometry;

namespace WelneNix
{
    public class AeccDatabaseServices
    {
        public static long ObjectIdToHandle(int id) { return id; }
        public static long ObjectIdToHandle(long id) { return id; }
        /// <summary>
        /// Narrows the handle to 32 bits; a handle above int.MaxValue loses its high bits and
        /// wraps.
        /// </summary>
        public static int HandleToObjectId(long handle) { return ((int)handle); }  // risky!!!!

        /// <summary>
        /// Builds the block reference placement: scale and rotate about the block origin by the
        /// insertion scale and rotation, then shift by insertion point minus block origin. Any COM or
        /// indexing failure yields the identity matrix.
        /// </summary>
        public static Matrix3d GetTransformMatrix(Autodesk.AutoCAD.Interop.Common.AcadBlockReference br, Autodesk.AutoCAD.Interop.Common.AcadBlock block)
        {
            try
            {
                double[] br_pos = br.InsertionPoint as double[];
                double[] block_pos = block.Origin as double[];
                string block_name = block.Name;

                double[] to3DBlockOrigin = new double[3];
                for (int i = 0; i < 3; i++) { to3DBlockOrigin[i] = br_pos[i] - block_pos[i]; }

                Point3d blockOrigin3D = new Point3d();
                blockOrigin3D = new Point3d(to3DBlockOrigin);

                Matrix3d mat0 = Matrix3d.Rotation(br.Rotation, Vector3d.ZAxis, new Point3d(block_pos)) * Matrix3d.Scaling(br.XScaleFactor, new Point3d(block_pos));
                Matrix3d mat1 = Matrix3d.Displacement(new Vector3d(to3DBlockOrigin));
                // Scale and rotation are applied first, then the displacement; e.g. insertion
                // (10,5,0), origin (2,1,0) scales and rotates about (2,1,0) then moves by (8,4,0).
                return mat1 * mat0;
            }
            catch { }

            return Matrix3d.Identity;
        }   
    }
}
