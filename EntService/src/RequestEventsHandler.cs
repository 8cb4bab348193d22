/*
 * A COM-visible callback object. The caller reports progress, errors and completion through the
 * Set methods, each of which writes a debug line and then raises the matching event if it has
 * subscribers. A cancel flag set through SetCancelled is read back by IsCancelled, so the other
 * side can poll for cancellation.
 */
using System;
using System.Runtime.InteropServices;

namespace EntService
{
    /// <summary>
    /// COM clients create and find the class by this ProgId and Guid, so changing either breaks
    /// existing registrations.
    /// </summary>
    [ComVisible(true), ProgId("EntService.RequestEventsHandler")]
    [Guid("7B1448EB-CC68-42d6-8A09-AC696DE6EEAE")]
    public class RequestEventsHandler : IRequestEventsHandler
    {
        public delegate void OnProgressDelegate(Int32 iPercent);
        public event OnProgressDelegate OnProgress;
        public delegate void OnErrorDelegate(Int32 iError, string strErrDesc);
        public event OnErrorDelegate OnError;
        public delegate void OnReadyDelegate();
        public event OnReadyDelegate OnReady;

        public void SetProgress(Int32 iPercent)
        {
            // For example, 50 is logged as "SetProgress(50%)".
            System.Diagnostics.Debug.WriteLine(":-> SetProgress(" + iPercent + "%)");

            if (OnProgress != null)
            {
                OnProgress(iPercent);
            }
        }

        public void SetError(Int32 iError, String strErrDesc)
        {
            System.Diagnostics.Debug.WriteLine("SetError(" + iError + "," + strErrDesc + ")");

            if (OnError != null)
            {
                OnError(iError, strErrDesc);
            }
        }

        public void SetReady()
        {
            System.Diagnostics.Debug.WriteLine("----------------------------------------------------");
            System.Diagnostics.Debug.WriteLine("SetReady\r\n\r\n");

            if (OnReady != null)
            {
                OnReady();
            }
        }

        /// <summary>
        /// Starts false and is a plain field with no lock. It stays set until SetCancelled(false)
        /// is called.
        /// </summary>
        bool m_bCancelled = false;
        public bool IsCancelled()
        {
            return m_bCancelled;
        }

        public void SetCancelled(Boolean bCancelled)
        {
            m_bCancelled = bCancelled;
        }
    }
}
