/*
 * Connects managed handlers for four session notifications (started, finished, progress, status)
 * to a COM object's connection point. All four events share one connection point and one helper
 * list. Each add call runs Init on demand, advises a dedicated sink helper with the handler
 * attached, and records it. Each remove call unadvises the first helper whose delegate for that
 * event equals the handler. The connection is released only when the helper removed was the last
 * one in the list. Every add and remove locks on the provider, so calls from different threads do
 * not interleave.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
namespace TToolsCOMLib
{
    internal sealed partial class _ISelvatroSessionEvents_EventProvider : global::TToolsCOMLib._ISelvatroSessionEvents_Event, global::System.IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// One entry per subscription across all four events. Each helper keeps the cookie from
        /// Advise and the single delegate it was created for.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null until the first add of any session event, and null again once the last helper of
        /// any event is removed.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint pPoint = null;
            Guid iid;
            iid = new Guid(new byte[16]
            {
            173,
            252,
            168,
            127,
            208,
            48,
            0,
            66,
            172,
            94,
            141,
            11,
            142,
            238,
            101,
            252
            });
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
            m_ConnectionPoint = pPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_OnSessionStarted(_ISelvatroSessionEvents_OnSessionStartedEventHandler i_pHandler)
        {
            // The lock covers the Init check, the Advise call and the list update together, so two
            // threads cannot both see a null connection point and both run Init.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    // Runs on the first subscription to any of the four events, and again after a
                    // removal has emptied the list.
                    Init();
                }
                _ISelvatroSessionEvents_SinkHelper sinkHelper = new _ISelvatroSessionEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
                // Unadvise later needs exactly this cookie to disconnect this helper and no other.
                sinkHelper.m_dwCookie = pdwCookie;
                sinkHelper.m_OnSessionStartedDelegate = i_pHandler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnSessionStarted(_ISelvatroSessionEvents_OnSessionStartedEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    // A null list means nothing is subscribed, so the method returns without
                    // touching the connection point.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _ISelvatroSessionEvents_SinkHelper sinkHelper = (_ISelvatroSessionEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only the OnSessionStarted delegate is compared, so a helper made for
                        // another event is never removed by this method.
                        if (sinkHelper.m_OnSessionStartedDelegate != null && sinkHelper.m_OnSessionStartedDelegate.Equals(i_pHandler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Reached only when count, read before RemoveAt, was 1, meaning
                                // this helper was the last of any session event. Example: with
                                // started and status helpers, removing the started one gives count
                                // 2, so the connection point stays.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after the first match. If the same handler was added twice, a
                            // second remove is needed for the second helper.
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

        public void add_OnSessionFinished(_ISelvatroSessionEvents_OnSessionFinishedEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ISelvatroSessionEvents_SinkHelper sinkHelper = new _ISelvatroSessionEvents_SinkHelper();
                int pdwCookie = 0;
                // If Advise fails, the exception leaves the list unchanged and the finally block
                // still releases the lock.
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
                sinkHelper.m_dwCookie = pdwCookie;
                sinkHelper.m_OnSessionFinishedDelegate = i_pHandler;
                // The helper enters the list only after Advise has returned a cookie, so every
                // listed helper can be unadvised.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnSessionFinished(_ISelvatroSessionEvents_OnSessionFinishedEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Captured before the loop alters the list, which is why breaking right after
                    // RemoveAt keeps the index valid.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _ISelvatroSessionEvents_SinkHelper sinkHelper = (_ISelvatroSessionEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (sinkHelper.m_OnSessionFinishedDelegate != null && sinkHelper.m_OnSessionFinishedDelegate.Equals(i_pHandler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Releasing drops this provider's reference to the connection
                                // point, and nulling the list makes the next add rebuild both
                                // through Init.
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

        public void add_OnSessionProgress(_ISelvatroSessionEvents_OnSessionProgressEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ISelvatroSessionEvents_SinkHelper sinkHelper = new _ISelvatroSessionEvents_SinkHelper();
                int pdwCookie = 0;
                // As with the other events, each progress subscription is a separate Advise, so n
                // handlers mean n connections on the same point.
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
                sinkHelper.m_dwCookie = pdwCookie;
                sinkHelper.m_OnSessionProgressDelegate = i_pHandler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnSessionProgress(_ISelvatroSessionEvents_OnSessionProgressEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _ISelvatroSessionEvents_SinkHelper sinkHelper = (_ISelvatroSessionEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate equality decides the match, so the handler passed here must
                        // equal the one given to add_OnSessionProgress.
                        if (sinkHelper.m_OnSessionProgressDelegate != null && sinkHelper.m_OnSessionProgressDelegate.Equals(i_pHandler))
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

        public void add_OnSessionStatus(_ISelvatroSessionEvents_OnSessionStatusEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ISelvatroSessionEvents_SinkHelper sinkHelper = new _ISelvatroSessionEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise runs before the delegate is attached to the helper, but the lock keeps
                // other adds and removes waiting until the helper is in the list.
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
                sinkHelper.m_dwCookie = pdwCookie;
                sinkHelper.m_OnSessionStatusDelegate = i_pHandler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnSessionStatus(_ISelvatroSessionEvents_OnSessionStatusEventHandler i_pHandler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _ISelvatroSessionEvents_SinkHelper sinkHelper = (_ISelvatroSessionEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Matches status helpers only, comparing their OnSessionStatus delegate
                        // with the handler.
                        if (sinkHelper.m_OnSessionStatusDelegate != null && sinkHelper.m_OnSessionStatusDelegate.Equals(i_pHandler))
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

        public _ISelvatroSessionEvents_EventProvider(object container)
        {
            // Only stores the container; no connection point is looked up until the first add.
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
