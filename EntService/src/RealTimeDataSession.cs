using System.Runtime.InteropServices;
using Magnet.SurveyServices.Access;

namespace EntService
{
    /// <summary>
    /// The realtime session handed to the host: its events are those of the access layer's
    /// session, and Close stops it.
    /// </summary>
    [ComVisible(true)]
    [Guid("EA6EF0C9-1D5E-439A-9118-C128E9F3018F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IRealTimeDataSessionEvents))]
    public class RealTimeDataSession : IRealTimeDataSession
    {
        private RealTimeSession m_Session;

        public RealTimeDataSession(RealTimeSession session)
        {
            m_Session = session;
        }

        public event RealTimeSession.RealTimeDataDelegate OnRealTimeData
        {
            add { m_Session.OnRealTimeData += value; }
            remove { m_Session.OnRealTimeData -= value; }
        }

        public event RealTimeSession.StatusChangedDelegate OnStatusChanged
        {
            add { m_Session.OnStatusChanged += value; }
            remove { m_Session.OnStatusChanged -= value; }
        }

        public void Close()
        {
            m_Session.Close();
        }
    }
}
