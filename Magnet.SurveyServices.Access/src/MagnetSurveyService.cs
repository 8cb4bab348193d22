using System;
using System.Collections.Generic;
using Magnet.BasicServices.Proxy;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Proxy;
using Magnet.SurveyServices.Proxy.WCF;
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.Access
{
    /// <summary>
    /// The survey services for one user: holds the session of the survey proxy, turns the proxy's
    /// projects, members and connections into model objects (one Project object per project ID),
    /// and turns project and realtime notifications into the model's events.
    /// </summary>
    public class MagnetSurveyService : IDisposable
    {
        private SurveyWCFServiceProxy m_Proxy = new SurveyWCFServiceProxy();
        private ulong m_SessionID;
        private Dictionary<ulong, MagnetProject> m_Projects = new Dictionary<ulong, MagnetProject>();
        private Dictionary<string, MagnetRealTimeSession> m_RealTimeSessions = new Dictionary<string, MagnetRealTimeSession>();

        public MagnetSurveyService()
        {
            m_Proxy.OnProjectNotification += Proxy_OnProjectNotification;
            m_Proxy.OnSurveyNotification += Proxy_OnSurveyNotification;
        }

        /// <summary>
        /// The proxy, for the calls that take the session and need no conversion (users, chat,
        /// files, server name).
        /// </summary>
        public SurveyWCFServiceProxy Proxy
        {
            get { return m_Proxy; }
        }

        public ulong SessionID
        {
            get { return m_SessionID; }
        }

        /// <summary>
        /// Logs on as an office client, the kind that follows devices and asks for their realtime
        /// data.
        /// </summary>
        public LoginInfo Login(string Username, string Password, bool DisconnectExistingSession)
        {
            LoginInfo info = ((ISessionProxy)m_Proxy).PerformLogin(Username, Password, ServiceType.Office, DisconnectExistingSession);
            m_SessionID = info.SessionID;
            return info;
        }

        /// <summary>
        /// Stops the realtime sessions not yet closing, then ends the session. A session that
        /// fails to stop does not stop the logout; its error is thrown once the session has ended.
        /// </summary>
        public void Logout()
        {
            List<MagnetRealTimeSession> open;
            lock (m_RealTimeSessions)
                open = new List<MagnetRealTimeSession>(m_RealTimeSessions.Values);
            Exception failed = null;
            foreach (MagnetRealTimeSession session in open)
                try
                {
                    session.Close();
                }
                catch (Exception ex)
                {
                    failed = ex;
                }
            ((ISessionProxy)m_Proxy).PerformLogout(m_SessionID);
            if (failed != null)
                throw failed;
        }

        public Project[] GetProjects()
        {
            return Array.ConvertAll<ProxyProject, Project>(m_Proxy.GetProjects(m_SessionID), GetProject);
        }

        public Project CreateProject(string ProjectName)
        {
            return GetProject(m_Proxy.CreateProject(m_SessionID, ProjectName));
        }

        /// <summary>
        /// Connects the session to the project; null when the server gives no project back.
        /// </summary>
        public Project OpenProject(Project project)
        {
            ProxyProject opened = m_Proxy.OpenProject(m_SessionID, project.ProjectID);
            return opened == null ? null : GetProject(opened);
        }

        public ProjectConnection[] GetProjectConnections()
        {
            return Array.ConvertAll(m_Proxy.GetProjectConnections(m_SessionID), c =>
                new ProjectConnection(c.UserSession, c.ConnectedDevice, c.ConnectedProject == null ? null : GetProject(c.ConnectedProject)));
        }

        /// <summary>
        /// Asks the device for its realtime data. The session follows the status and data the
        /// server then sends for this device.
        /// </summary>
        public RealTimeSession StartRealTimeSession(string DeviceGUID)
        {
            MagnetRealTimeSession session = new MagnetRealTimeSession(this, DeviceGUID);
            lock (m_RealTimeSessions)
                m_RealTimeSessions[DeviceGUID] = session;
            try
            {
                m_Proxy.RequestRTSession(m_SessionID, DeviceGUID);
            }
            catch
            {
                lock (m_RealTimeSessions)
                    m_RealTimeSessions.Remove(DeviceGUID);
                throw;
            }
            return session;
        }

        internal ProjectMember[] GetMembers(ulong ProjectID)
        {
            return Array.ConvertAll(m_Proxy.GetProjectUsers(m_SessionID, ProjectID), m => new MagnetProjectMember(this, m));
        }

        private MagnetProject GetProject(ProxyProject project)
        {
            lock (m_Projects)
            {
                MagnetProject known;
                if (!m_Projects.TryGetValue(project.ProjectID, out known))
                    m_Projects[project.ProjectID] = known = new MagnetProject(this, project);
                return known;
            }
        }

        private void Proxy_OnProjectNotification(ProjectNotification Notification)
        {
            MagnetProject project;
            lock (m_Projects)
                if (!m_Projects.TryGetValue(Notification.Project.ProjectID, out project))
                    return;
            UserAddedToProjectNotification added = Notification as UserAddedToProjectNotification;
            UserRemovedFromProjectNotification removed = Notification as UserRemovedFromProjectNotification;
            // The member may be missing from a member notification.
            if (added != null && added.ProjectMember != null)
                project.MemberAdded(new MagnetProjectMember(this, added.ProjectMember));
            if (removed != null && removed.ProjectMember != null)
                project.MemberRemoved(new MagnetProjectMember(this, removed.ProjectMember));
        }

        private void Proxy_OnSurveyNotification(SurveyNotification Notification)
        {
            RealTimeStatusNotification status = Notification as RealTimeStatusNotification;
            RealTimeDataNotification data = Notification as RealTimeDataNotification;
            string device = status != null ? status.DeviceGUID : data != null ? data.DeviceGUID : null;
            MagnetRealTimeSession session;
            lock (m_RealTimeSessions)
            {
                if (device == null || !m_RealTimeSessions.TryGetValue(device, out session))
                    return;
                if (status != null && status.Status == RealTimeSession.SessionStatus.Closed)
                    m_RealTimeSessions.Remove(device);
            }
            if (status != null)
                session.StatusChanged(status.Status);
            else
                session.DataReceived(data.RealTimeData);
        }

        public void Dispose()
        {
            m_Proxy.Dispose();
        }
    }
}
