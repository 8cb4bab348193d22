/*
 * Two helpers over a Civil 3D session. One turns a block reference's handle into the handle of the
 * block definition that the reference inserts. The other refreshes the screen of the active
 * document.
 */
using System;

using C = System;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;

using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Interop;

using Autodesk.AutoCAD.Colors;

using WelneNix;
using SelvaRel;

namespace AlnoTro
{
    public class Utility
    {
        public static Int64 GetBlockIdFromBlockReference(int hSession, Int64 hBlockReference)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            Autodesk.AutoCAD.DatabaseServices.Database appDatabase = session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document appDocument = session.CurrentDocument;
            Autodesk.AutoCAD.DatabaseServices.Transaction appTransaction = session.CurrentTransaction;
            // The handle is resolved against the session's database and opened inside its current
            // transaction; the reference's BlockTableRecord is the id of its definition, which is
            // converted back to a handle.
            Autodesk.AutoCAD.DatabaseServices.ObjectId blockRefObjectId = DatabaseServices.HandleToObjectId(hBlockReference, appDatabase);
            Autodesk.AutoCAD.DatabaseServices.BlockReference blockRef = (Autodesk.AutoCAD.DatabaseServices.BlockReference) appTransaction.GetObject(blockRefObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            return DatabaseServices.ObjectIdToHandle(blockRef.BlockTableRecord);
        }

        /// <summary>
        /// Acts on whichever document the document manager reports as active; Regen rebuilds the
        /// display so that objects made or changed in the session show up.
        /// </summary>
        public static void Regen(int hSession)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.UpdateScreen();
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.UpdateScreen();
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.Regen();
        }
    }
}
