/*
 * Collects helpers. One maps a block reference's handle to the handle of the block definition it
 * shows. Another refreshes and regenerates the active drawing. CoordPoint holds a 3D coordinate
 * together with a bulge value.
 */
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using acAp = Autodesk.AutoCAD.ApplicationServices;
using acGe = Autodesk.AutoCAD.Geometry;

using acBr = Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.Civil.DataShortcuts;
using Autodesk.Civil.DatabaseServices;
using AeccLandLib;

using AeccUiLand;
using AcadGeometry;
using SelvaRel;
using WelneNix;

namespace AlnoTro
{
    public class Utility
    {
        // For a given BlockRefrence get the blockId - which can then be used to ...
        //    ... get the name of the blcok, the handle 
        //                   etc.
        public static long GetBlockIdFromBlockReference(int hSession, long hBlockReference)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Database database = session.CurrentDatabase;
            acAp.Document document = session.CurrentDocument;
            Transaction transaction = session.CurrentTransaction;

            // The handle is resolved in the session's database. The reference is then opened in
            // the session's transaction, and its BlockTableRecord id is converted back to a
            // handle.
            ObjectId blockRefId = DatabaseServices.HandleToObjectId(hBlockReference, database);

            BlockReference blockReference = (BlockReference)transaction.GetObject(blockRefId, OpenMode.ForWrite);
            return DatabaseServices.ObjectIdToHandle(blockReference.BlockTableRecord);
        }

        public static void Regen(int hSession)
        {
            // Updates the application window, then the active editor's screen, then regenerates
            // the drawing. It works on the document that is active in the application.
            acAp.Application.UpdateScreen();
            acAp.Application.DocumentManager.MdiActiveDocument.Editor.UpdateScreen();
            acAp.Application.DocumentManager.MdiActiveDocument.Editor.Regen();
        }
    }

    /// <summary>
    /// Stores X, Y, Z and a bulge in public fields that the properties expose read-only. Both
    /// constructors without a bulge argument set it to 0.
    /// </summary>
    internal class CoordPoint
    {
        public double m_X = 0;
        public double m_Y = 0;
        public double m_Z = 0;
        public double m_Bulge = 0;
        public CoordPoint(acGe.Point3d position, double bulge)
        {
            m_X = position.X;
            m_Y = position.Y;
            m_Z = position.Z;
            m_Bulge = bulge;

        }
        public CoordPoint(acGe.Point3d position)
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
