/*
 * The providers' other parts: the _Event interfaces' events, which go through the add_ and remove_
 * methods of the first parts, and the Finalize that Dispose calls. Finalize disconnects whatever
 * is still advised and releases the connection point. A provider whose interface has no events has
 * no add method, so its Init never runs and its Finalize has nothing to undo. Dispose calls
 * Finalize by name, so these are methods, not destructors (hence CS0465 is silenced).
 */
#pragma warning disable 0465
using System.Runtime.InteropServices;
using System.Threading;

namespace TToolsCOMLib
{
    internal sealed partial class _IAppInitEvents_EventProvider
    {
        /// <summary>
        /// The methods in the providers for interfaces without events are kept empty. Dispose still
        /// calls them by name, so each of them must exist.
        /// </summary>
        private void Finalize()
        {
        }
    }

    internal sealed partial class _ICmdParamsCollectionEvents_EventProvider
    {
        private void Finalize()
        {
        }
    }

    internal sealed partial class _ICommandsCollectionEvents_EventProvider
    {
        private void Finalize()
        {
        }
    }

    internal sealed partial class _IImportFiltersCollectionEvents_EventProvider
    {
        private void Finalize()
        {
        }
    }

    internal sealed partial class _ILicDeviceInfoCollectionEvents_EventProvider
    {
        private void Finalize()
        {
        }
    }

    internal sealed partial class _IProtectionEvents_EventProvider
    {
        private void Finalize()
        {
        }
    }

    internal sealed partial class _ISelvatroImportFilterEvents_EventProvider
    {
        private void Finalize()
        {
        }
    }

    internal sealed partial class _ISelvatroCommandEvents_EventProvider
    {
        /// <summary>
        /// This is an explicit implementation, so the event can only be reached through
        /// _ISelvatroCommandEvents_Event. That is the interface the runtime uses.
        /// </summary>
        event _ISelvatroCommandEvents_OnExecuteEventHandler _ISelvatroCommandEvents_Event.OnExecute
        {
            // The add goes to add_OnExecute in the first part, which is where Init runs.
            add { add_OnExecute(value); }
            remove { remove_OnExecute(value); }
        }

        event _ISelvatroCommandEvents_OnExecuteFailedEventHandler _ISelvatroCommandEvents_Event.OnExecuteFailed
        {
            add { add_OnExecuteFailed(value); }
            remove { remove_OnExecuteFailed(value); }
        }

        /// <summary>
        /// Locking on this serialises the disconnect with any other code that locks the same
        /// provider.
        /// </summary>
        private void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                // The connection point is null when no handler was ever added, or after an earlier
                // Finalize completed. In either case a second Dispose does nothing.
                if (m_ConnectionPoint != null)
                {
                    // Each sink helper keeps the cookie from its own Advise. Unadvising every one
                    // stops the source from calling back into handlers.
                    foreach (_ISelvatroCommandEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Releases the wrapper's reference to the connection point. Both fields are
                    // then cleared, so no later call can touch the released object.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                // Exit sits in finally, so the lock is released even if Unadvise or
                // ReleaseComObject throws. In that case the fields stay set and a later Finalize
                // tries again.
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _ISelvatroSessionEvents_EventProvider
    {
        /// <summary>
        /// This works like the command provider: an explicit event that forwards to the add_ and
        /// remove_ methods of the first part.
        /// </summary>
        event _ISelvatroSessionEvents_OnSessionStartedEventHandler _ISelvatroSessionEvents_Event.OnSessionStarted
        {
            add { add_OnSessionStarted(value); }
            remove { remove_OnSessionStarted(value); }
        }

        event _ISelvatroSessionEvents_OnSessionFinishedEventHandler _ISelvatroSessionEvents_Event.OnSessionFinished
        {
            add { add_OnSessionFinished(value); }
            remove { remove_OnSessionFinished(value); }
        }

        event _ISelvatroSessionEvents_OnSessionProgressEventHandler _ISelvatroSessionEvents_Event.OnSessionProgress
        {
            add { add_OnSessionProgress(value); }
            remove { remove_OnSessionProgress(value); }
        }

        event _ISelvatroSessionEvents_OnSessionStatusEventHandler _ISelvatroSessionEvents_Event.OnSessionStatus
        {
            add { add_OnSessionStatus(value); }
            remove { remove_OnSessionStatus(value); }
        }

        /// <summary>
        /// Takes the same steps as the command provider's Finalize, over the session sink helpers.
        /// </summary>
        private void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISelvatroSessionEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
