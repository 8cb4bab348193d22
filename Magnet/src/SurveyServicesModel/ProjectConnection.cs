/*
 * Bundles the session, device and project of one worker-to-server link into a holder whose three
 * references are set once by the constructor and cannot be reassigned afterwards, since the
 * properties only have getters.
 */
using Magnet.BasicServicesModel;

namespace Magnet.SurveyServicesModel
{
    /// <summary>
    /// Provides information about the user, project and device used in communication between worker and server.
    /// </summary>
    public class ProjectConnection
    {
        private SessionInfo _UserSession;
        private DeviceInfo _ConnectedDevice;
        private Project _ConnectedProject;


        public SessionInfo UserSession
        {
            get { return _UserSession; }
        }

        public Project ConnectedProject
        {
            get { return _ConnectedProject; }
        }

        public DeviceInfo ConnectedDevice
        {
            get { return _ConnectedDevice; }
        }

        /// <summary>
        /// No argument is checked, so any of the three properties returns null if the caller passed
        /// null.
        /// </summary>
        public ProjectConnection(SessionInfo UserSession, DeviceInfo ConnectedDevice, Project ConnectedProject)
        {
            this._UserSession = UserSession;           
            this._ConnectedDevice = ConnectedDevice;
            this._ConnectedProject = ConnectedProject;
        }
    }
}
