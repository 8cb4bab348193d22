using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
namespace WelneNix
{
    public class AeccDatabaseServices
    {
        /// <summary>
        /// Utility function to get the handle value from an int id
        /// </summary>
        /// <param name="id">int id</param>
        /// <returns>handle value</returns>
        public static long ObjectIdToHandle(int id)
        {
            // Handles and ints are treated as the same number; the long to int direction truncates
            // values above int.MaxValue.
            return id;
        }
        public static long ObjectIdToHandle(long id)
        {
            return id;
        }

        /// <summary>
        /// Utility function to get the int id from a handle value
        /// </summary>
        /// <param name="handle">handle value</param>
        /// <returns>int id</returns>
        public static int HandleToObjectId(long handle)
        {
            // Values outside the int range wrap silently, since the cast is unchecked by default.
            return  (int)handle;
        }
        public static Matrix3d GetTransformMatrix(AcadBlockReference br, AcadBlock block)
        {
            try
            {
                double[] dPt1 = (double[])(br.InsertionPoint);
                double[] dPt2 = (double[])(block.Origin);
                string blkName = block.Name;

                // Translation is insertion point minus block origin, e.g. insertion (10,5,0) with
                // origin (2,1,0) gives (8,4,0).
                double[] dTrans = new double[3];
                for (int i = 0; i < 3; i++)
                    dTrans[i] = dPt1[i] - dPt2[i];
                Point3d pt1 = new Point3d(dTrans);    // new insert point

                // Scale and rotation are about the block origin (rotation on Z), then translation
                // is applied, since mTrans * mRot scales and rotates first.
                Matrix3d mRot = Matrix3d.Rotation(br.Rotation, Vector3d.ZAxis, new Point3d(dPt2)) * Matrix3d.Scaling(br.XScaleFactor, new Point3d(dPt2));
                Matrix3d mTrans = Matrix3d.Displacement(new Vector3d(dTrans));

                return mTrans * mRot;
            }
            catch
            {
            }
            // Any failure reading the COM points or building the matrix yields Identity, so a bad
            // block reference leaves geometry untransformed.
            return Matrix3d.Identity;
        }

    }
}
