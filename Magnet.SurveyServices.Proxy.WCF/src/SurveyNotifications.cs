/*
 * Notification payloads that the survey proxy raises through the two delegates below.
 * MagnetSurveyService picks out realtime status and data notifications by their DeviceGUID, and
 * member notifications by the ProjectID of their Project. It tests each type with a cast, so a
 * notification of any other class passes through it with no effect.
 */
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Access;
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.Proxy
{
    public delegate void SurveyNotificationDelegate(SurveyNotification Notification);
    public delegate void ProjectNotificationDelegate(ProjectNotification Notification);

    public class SurveyNotification
    {
    }

    /// <summary>
    /// To a device: an office session asks for its realtime data.
    /// </summary>
    public class RealTimeStartRequestNotification : SurveyNotification
    {
        public SessionInfo SenderSessionInfo;
    }

    public class RealTimeStopRequestNotification : SurveyNotification
    {
    }

    /// <summary>
    /// RealTimeData is handed on as it stands to the realtime session registered for DeviceGUID.
    /// </summary>
    public class RealTimeDataNotification : SurveyNotification
    {
        public string DeviceGUID;
        public string RealTimeData;
    }

    public class RealTimeStatusNotification : SurveyNotification
    {
        public string DeviceGUID;
        /// <summary>
        /// A Closed status also drops the device's session from the service's table, so later
        /// notifications for that device find no session.
        /// </summary>
        public RealTimeSession.SessionStatus Status;
    }

    public class DeviceStatusNotification : SurveyNotification
    {
        public ProxyProjectConnection ProjectConnectionData;
    }

    public class RelayServerSessionStartedNotification : SurveyNotification
    {
        public RelayCaster RelayCaster;
    }

    public class RelayServerSessionEndedNotification : SurveyNotification
    {
        public RelayCaster RelayCaster;
    }

    public class ProjectNotification
    {
        public ProxyProject Project;
    }

    public class ProjectCreatedNotification : ProjectNotification
    {
    }

    public class ProjectDeletedNotification : ProjectNotification
    {
    }

    public class UserAddedToProjectNotification : ProjectNotification
    {
        public ProxyProjectMember ProjectMember;
    }

    public class UserRemovedFromProjectNotification : ProjectNotification
    {
        public ProxyProjectMember ProjectMember;
    }
}
