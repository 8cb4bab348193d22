/*
 * COM-visible interface, fixed by its Guid, through which a client opens a session on a named
 * document and gets back an Int32 handle. With that handle it opens and closes a document lock and
 * a transaction on the session, and finally closes the session.
 */
using System;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Interop;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using System.Runtime.CompilerServices;

using C = System;
using System.Runtime.InteropServices;

namespace SelvaRel
{   
    [Guid("F0195752-DA87-4989-8325-BD66736C1678")]
    [ComVisible(true)]
    public interface ISelvatroToCivil3DConnectSession
    {
        Int32 OpenSession(String documentName);
        void CloseSession(Int32 hSession);

        void OpenDocumentLock(Int32 hSession);
        void CloseDocumentLock(Int32 hSession);

        void OpenTransaction(Int32 hSession);
        void CloseTransaction(Int32 hSession);
    }
}
