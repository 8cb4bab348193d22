/*
 * Declares a COM-visible session contract. OpenSession returns an integer handle, and the other
 * members take that handle to lock the document and to open or close transactions.
 */
using System;
using System.Runtime.InteropServices;

namespace SelvaRel
{
    [ComVisible(true)]
    [Guid("F0195752-DA87-4989-8325-BD66736C1678")]
    public interface ISelvatroToCivil3DConnectSession
    {
        int OpenSession(String documentName);
        void CloseSession(int hSession);
        void OpenDocumentLock(int hSession);
        void CloseDocumentLock(int hSession);
        void OpenTransaction(int hSession);
        void CloseTransaction(int hSession);
    }
}
