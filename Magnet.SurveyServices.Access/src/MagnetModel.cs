using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Proxy;
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.Access
{
    /// <summary>
    /// An inbox on the server, listed through the session of its service.
    /// </summary>
    public class MagnetInbox : Inbox
    {
        private MagnetSurveyService m_Service;

        public MagnetInbox(MagnetSurveyService service, ulong ID) : base(ID)
        {
            m_Service = service;
        }

        public override MagnetFileInfo[] ListFiles()
        {
            return m_Service.Proxy.ListFiles(m_Service.SessionID, this);
        }
    }

    /// <summary>
    /// A project: its members come from the server; member notifications fire its events.
    /// </summary>
    public class MagnetProject : Project
    {
        private MagnetSurveyService m_Service;
        private MagnetInbox m_Inbox;

        internal MagnetProject(MagnetSurveyService service, ProxyProject project) : base(project.Name, project.ProjectID)
        {
            m_Service = service;
            m_Inbox = new MagnetInbox(service, project.ProjectInboxID);
        }

        public override ProjectMember[] GetMembers()
        {
            return m_Service.GetMembers(ProjectID);
        }

        public override Inbox ProjectInbox
        {
            get { return m_Inbox; }
        }

        internal void MemberAdded(ProjectMember Member)
        {
            FireUserAddedToProject(Member);
            FireSubObjectAdded(Member);
        }

        internal void MemberRemoved(ProjectMember Member)
        {
            FireUserRemovedFromProject(Member);
            FireSubObjectRemoved(Member);
        }
    }

    /// <summary>
    /// A member of a project with its own inbox in that project.
    /// </summary>
    public class MagnetProjectMember : ProjectMember
    {
        private MagnetInbox m_Inbox;

        internal MagnetProjectMember(MagnetSurveyService service, ProxyProjectMember member) : base(member.UserLogin)
        {
            m_Inbox = new MagnetInbox(service, member.InboxID);
        }

        public override Inbox UserInbox
        {
            get { return m_Inbox; }
        }
    }

    /// <summary>
    /// A realtime session with a device; its service sets the status and data the server sends.
    /// </summary>
    public class MagnetRealTimeSession : RealTimeSession
    {
        private MagnetSurveyService m_Service;

        internal MagnetRealTimeSession(MagnetSurveyService service, string DeviceGUID) : base(DeviceGUID)
        {
            m_Service = service;
        }

        /// <summary>
        /// Asks the server to stop; the Closing and Closed statuses follow as notifications.
        /// A session already closing or closed calls no server.
        /// </summary>
        public override void Close()
        {
            if (_Status >= SessionStatus.Closing)
                return;
            m_Service.Proxy.StopRTSession(m_Service.SessionID, _DeviceGUID);
        }

        internal void StatusChanged(SessionStatus Status)
        {
            _Status = Status;
            FireStatusChanged();
        }

        internal void DataReceived(string RTData)
        {
            FireRealTimeDataEvent(RTData);
        }
    }
}
