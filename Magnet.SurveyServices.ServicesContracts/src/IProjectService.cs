/*
 * WCF service contract for project management within a session: listing, creating and connecting
 * to projects, listing a project's members, and receiving project notifications. Each operation
 * takes the caller's session ID and declares MagnetFault as its fault.
 */
using System;
using System.ServiceModel;
using Magnet.BasicServices.ServicesContracts;

namespace Magnet.SurveyServices.ServicesContracts
{
    [ServiceContract]
    public interface IProjectService
    {
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ProjectInfo[] GetProjects(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ProjectInfo CreateProject(ulong SessionID, string ProjectName);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ProjectMemberInfo[] GetProjectUsers(ulong SessionID, ulong ProjectID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ProjectInfo ConnectToProject(ulong SessionID, ulong ProjectID);

        /// <summary>
        /// With AsyncPattern set, WCF pairs this Begin method with the End method below as one
        /// operation, so the End method carries no attribute of its own.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [FaultContract(typeof(MagnetFault))]
        IAsyncResult BeginReceiveProjectNotification(ulong SessionID, AsyncCallback callback, object state);
        ProjectNotificationDataContract EndReceiveProjectNotification(IAsyncResult result);
    }
}
