/*
 * Exposes the session handle calls to COM callers as a serviced component, forwarding each one to
 * the static Civil3DSessions registry. Every method traces and swallows exceptions, so failures
 * show only in the trace and, for OpenSession, in its return value. Callers open a session, then
 * its document lock and transaction, and close them in reverse order. Closing a lock or
 * transaction that was not opened fails and is only traced.
 */
using System;
using System.EnterpriseServices;
using System.Runtime.InteropServices;

namespace SelvaRel
{
    [Guid("D5C7C9C8-0D7B-4884-BDDD-DF15CF8F5701")]
    [ComVisible(true)]
    [ProgId("PelmeTra.CSelvatroToCivil3DConnectSessionImpl2012")]
    public class CSelvatroToCivil3DConnectSessionImpl2012 : ServicedComponent, ISelvatroToCivil3DConnectSession
    {
        #region ISelvatroToCivil3DConnectSession 実装

        public int OpenSession(string documentName)
        {
            // int.MinValue comes back when opening fails, since valid handles start at 0.
            int result = int.MinValue;
            try
            {
                result = Civil3DSessions.OpenSession(documentName);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }

            return result;
        }

        public void CloseSession(int hSession)
        {
            try
            {
                // After closing, the handle's slot is empty, so later calls with it fail and are
                // traced.
                Civil3DSessions.CloseSession(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void OpenDocumentLock(int hSession)
        {
            try
            {
                Civil3DSessions.OpenDocumentLock(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void CloseDocumentLock(int hSession)
        {
            try
            {
                Civil3DSessions.CloseDocumentLock(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void OpenTransaction(int hSession)
        {
            try
            {
                Civil3DSessions.OpenTransaction(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void CloseTransaction(int hSession)
        {
            try
            {
                Civil3DSessions.CloseTransaction(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }
        #endregion
    }
}
