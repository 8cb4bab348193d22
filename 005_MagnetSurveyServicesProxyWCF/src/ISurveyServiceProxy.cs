using System;
using Magnet.BasicServicesModel;
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.Proxy
{
    public interface IProjectProxy
    {
        ProxyProject[] GetProjects(ulong SessionID);
        ProxyProject CreateProject(ulong SessionID, string ProjectName);
        ProxyProjectMember[] GetProjectUsers(ulong SessionID, ulong ProjectID);
        ProxyProject OpenProject(ulong SessionID, ulong ProjectID);
        event ProjectNotificationDelegate OnProjectNotification;
    }

    public interface ISurveyServiceProxy
    {
        void SetSessionInfo(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo);
        void SetSessionInfo(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo, OSVersionInfo osVersionInfo);
        event SurveyNotificationDelegate OnSurveyNotification;
        void AckRealTimeDataStartRequest(ulong SessionID);
        void AckRealTimeDataStopRequest(ulong SessionID);
        void SendRTData(ulong SessionID, string RealTimeData);
        void RequestRTSession(ulong SessionID, string DeviceGUID);
        ProxyProjectConnection[] GetProjectConnections(ulong SessionID);
        void StopRTSession(ulong SessionID, string DeviceGUID);
        void SetDeviceCurrentPos(ulong SessionID, Wgs84Position Position, DateTime AcquisitionDateTime);
        void AttachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo, bool integrated);
        void DetachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo);
        RelayCaster[] StartRelayClientSession(ulong SessionID, Wgs84Position Position);
        RelayCaster InitRelayServerSession(ulong SessionID, Wgs84Position Position, RelayDataStream relayDataStream);
        void ActivateRelayServerSession(ulong SessionID, string mountpointName);
        RelayCaster StartRelayServerSession(ulong SessionID, Wgs84Position Position, RelayDataStream relayDataStream);
        RelayDataStream[] GetRelayStreams(ulong SessionID, string casterIdentifier);
        void StopRelayClientSession(ulong SessionID);
        void StopRelayServerSession(ulong SessionID);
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
