/*
 * Stand-in for a session of the tools application: what an asynchronous command hands back, and
 * the source of the _ISelvatroSessionEvents events. The session runs after Execute has returned:
 * it is posted to the dispatcher of the thread that ran the command, as COM delivers an apartment
 * thread's events through its message loop, so it runs once that thread pumps its dispatcher.
 * It raises started (the session), status (the command's name), progress (100) and finished (the
 * session, 0). They reach the plain .NET events of _ISelvatroSessionEvents_Event and every sink
 * advised on its one connection point, which is how TToolsCOMLib's event provider connects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Threading;

namespace TToolsCOMLib
{
    public class SelvatroSession : _ISelvatroSessionEvents_Event, IConnectionPointContainer, IConnectionPoint
    {
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private readonly string m_CommandName;

        private readonly Dictionary<int, _ISelvatroSessionEvents> m_Sinks = new Dictionary<int, _ISelvatroSessionEvents>();

        private int m_LastCookie;

        internal SelvatroSession(string commandName)
        {
            m_CommandName = commandName;
        }

        public event _ISelvatroSessionEvents_OnSessionStartedEventHandler OnSessionStarted;

        public event _ISelvatroSessionEvents_OnSessionFinishedEventHandler OnSessionFinished;

        public event _ISelvatroSessionEvents_OnSessionProgressEventHandler OnSessionProgress;

        public event _ISelvatroSessionEvents_OnSessionStatusEventHandler OnSessionStatus;

        internal void Start()
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(Run));
        }

        private void Run()
        {
            OnSessionStarted?.Invoke(this);
            RaiseOnSinks(sink => sink.OnSessionStarted(this));
            OnSessionStatus?.Invoke(m_CommandName);
            RaiseOnSinks(sink => sink.OnSessionStatus(m_CommandName));
            OnSessionProgress?.Invoke(100);
            RaiseOnSinks(sink => sink.OnSessionProgress(100));
            OnSessionFinished?.Invoke(this, 0);
            RaiseOnSinks(sink => sink.OnSessionFinished(this, 0));
        }

        /// <summary>
        /// Goes through a copy, so a handler may unadvise while the event is being raised.
        /// </summary>
        private void RaiseOnSinks(Action<_ISelvatroSessionEvents> raise)
        {
            foreach (_ISelvatroSessionEvents sink in new List<_ISelvatroSessionEvents>(m_Sinks.Values))
            {
                raise(sink);
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_ISelvatroSessionEvents).GUID)
            {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            ppCP = this;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_ISelvatroSessionEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++m_LastCookie;
            m_Sinks.Add(pdwCookie, (_ISelvatroSessionEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            m_Sinks.Remove(dwCookie);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }
    }
}
