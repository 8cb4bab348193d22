/*
 * Data contract tying a user session to the device it uses and the project it is connected to.
 * GetProjectConnections returns arrays of it, and device status notifications carry one.
 */
using Magnet.BasicServicesModel;
using Magnet.SurveyServicesModel;
using System.Runtime.Serialization;

namespace Magnet.SurveyServices.ServicesContracts
{
    [DataContract]
    public class ProjectConnectionDataContract
    {
        [DataMember]
        public SessionInfo UserSession;
        [DataMember]
        public DeviceInfo ConnectedDevice;
        [DataMember]
        public ProjectInfo ConnectedProject;

        public ProjectConnectionDataContract(SessionInfo userSession, DeviceInfo connectedDevice, ProjectInfo connectedProject)
        {
            UserSession = userSession;
            ConnectedDevice = connectedDevice;
            ConnectedProject = connectedProject;
        }
    }
}
