using System;
using Magnet.BasicServicesModel;
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.Proxy
{
    public interface IProjectProxy
    {
    }

    public interface ISurveyServiceProxy
    {
    }

    /// <summary>
    /// A project as the server sends it.
    /// </summary>
    public class ProxyProject
    {
        public string Name;
        public ulong ProjectID;
        public ulong ProjectInboxID;
    }

    /// <summary>
    /// A project member as the server sends it: its login and its inbox in the project.
    /// </summary>
    public class ProxyProjectMember
    {
        public string UserLogin;
        public ulong InboxID;
    }

    /// <summary>
    /// A session with its device and the project it has opened (null when none).
    /// </summary>
    public class ProxyProjectConnection
    {
        private SessionInfo _UserSession;
        private DeviceInfo _ConnectedDevice;
        private ProxyProject _ConnectedProject;

        public ProxyProjectConnection(SessionInfo UserSession, DeviceInfo ConnectedDevice, ProxyProject ConnectedProject)
        {
            _UserSession = UserSession;
            _ConnectedDevice = ConnectedDevice;
            _ConnectedProject = ConnectedProject;
        }

        public SessionInfo UserSession
        {
            get { return _UserSession; }
        }

        public DeviceInfo ConnectedDevice
        {
            get { return _ConnectedDevice; }
        }

        public ProxyProject ConnectedProject
        {
            get { return _ConnectedProject; }
        }
    }
}
