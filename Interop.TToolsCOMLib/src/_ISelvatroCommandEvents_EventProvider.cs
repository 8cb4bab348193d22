/*
 * Connects managed handlers for the command-executed and command-failed events to a COM object
 * through its connection point. An add call runs Init when no connection point is held, advises a
 * new sink helper that carries the handler, and stores the helper in the shared list. A remove
 * call unadvises the first helper holding an equal handler. When the last helper of either event
 * goes, it releases the connection point and clears the list, so a later add starts over.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
namespace TToolsCOMLib
{
    internal sealed partial class _ISelvatroCommandEvents_EventProvider : global::TToolsCOMLib._ISelvatroCommandEvents_Event, global::System.IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;

        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null before the first subscription and again after the last removal. The add methods
        /// test it to decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint pPoint = null;
            Guid iid;
            iid = new Guid(new byte[16]
            {
            226,
            98,
            76,
            228,
            127,
            197,
            230,
            79,
            152,
            219,
            233,
            117,
            17,
            90,
            133,
            70
            });
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
            m_ConnectionPoint = pPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_OnExecute(_ISelvatroCommandEvents_OnExecuteEventHandler i_pHandler)
        {
            // Locking on this makes adds and removes for both events on one provider run one at a
            // time, because they share the connection point and the helper list.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                // Every subscription gets its own helper and its own Advise call. Adding the same
                // handler twice gives two helpers with two cookies, and each needs its own remove.
                _ISelvatroCommandEvents_SinkHelper sinkHelper = new _ISelvatroCommandEvents_SinkHelper();
                int pdwCookie = 0;
                // If Advise throws, the helper never reaches the list, and the finally block still
                // releases the lock.
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
                sinkHelper.m_dwCookie = pdwCookie;
                sinkHelper.m_OnExecuteDelegate = i_pHandler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnExecute(_ISelvatroCommandEvents_OnExecuteEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Count is read before RemoveAt, so count == 1 below means the list held only
                    // this helper, whichever of the two events it served.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _ISelvatroCommandEvents_SinkHelper sinkHelper = (_ISelvatroCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (sinkHelper.m_OnExecuteDelegate != null && sinkHelper.m_OnExecuteDelegate.Equals(i_pHandler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: one OnExecute helper and one OnExecuteFailed helper give
                            // count 2, so removing the OnExecute one keeps the connection point.
                            // Removing the other then sees count 1 and releases it.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Both fields return to null, so the next add runs Init again and
                                // any remove before then does nothing.
                                m_aEventSinkHelpers = null;
                            }
                            // Each call removes at most the first matching helper. A handler with
                            // no match leaves everything unchanged.
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnExecuteFailed(_ISelvatroCommandEvents_OnExecuteFailedEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ISelvatroCommandEvents_SinkHelper sinkHelper = new _ISelvatroCommandEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
                sinkHelper.m_dwCookie = pdwCookie;
                sinkHelper.m_OnExecuteFailedDelegate = i_pHandler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnExecuteFailed(_ISelvatroCommandEvents_OnExecuteFailedEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _ISelvatroCommandEvents_SinkHelper sinkHelper = (_ISelvatroCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Matches only by the OnExecuteFailed delegate, using delegate equality,
                        // so removal needs the same handler, or an equal delegate, to the one
                        // given to add.
                        if (sinkHelper.m_OnExecuteFailedDelegate != null && sinkHelper.m_OnExecuteFailedDelegate.Equals(i_pHandler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public _ISelvatroCommandEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
