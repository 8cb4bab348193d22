/*
 * WCF contracts for the session, chat and file-transfer services; every operation declares
 * MagnetFault as its fault detail. Except for the two login calls, each operation takes the
 * session ID that Login2 or ForceLogin returned, or a message that carries it. The two Begin/End
 * pairs use the asynchronous pattern, so WCF exposes each pair as a single operation named without
 * the Begin prefix.
 */
using System;
using System.ServiceModel;
using Magnet.BasicServicesModel;

namespace Magnet.BasicServices.ServicesContracts
{
    [ServiceContract]
    public interface ISessionService
    {
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        LoginInfo Login2(string Username, string Password, ServiceType RequestedServiceType);
        /// <summary>
        /// Like Login2, but ends the user's existing session first.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        LoginInfo ForceLogin(string Username, string Password, ServiceType RequestedServiceType);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void Logout(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void KeepSessionAlive(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        UserInfo[] GetUsers(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        CompanyInfo GetCompanyInformation(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        CompanyInfoEx GetCompanyInformationEx(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        StorageInfo GetStorageInformation(ulong SessionID);

        /// <summary>
        /// Long poll: returns one notification, or null when none came in time.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [FaultContract(typeof(MagnetFault))]
        IAsyncResult BeginReceiveSessionNotification(ulong SessionID, AsyncCallback callback, object state);
        /// <summary>
        /// The End method carries no attributes, because WCF pairs it with its Begin method by
        /// name.
        /// </summary>
        SessionNotificationDataContract EndReceiveSessionNotification(IAsyncResult result);
    }

    [ServiceContract]
    public interface IChatService
    {
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ulong CreateChat(ulong SessionID, string[] Attendants);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ulong Say(ulong SessionID, ulong ChatID, string Msg);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void MarkMsgAsRead(ulong SessionID, ulong MessageID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        uint GetUnreadChatMsgCount(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ChatMessageNotificationDataContract[] GetUnreadChatMessages(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void LeaveChat(ulong SessionID, ulong ChatID);

        [OperationContract(AsyncPattern = true)]
        [FaultContract(typeof(MagnetFault))]
        IAsyncResult BeginReceiveChatNotification(ulong SessionID, AsyncCallback callback, object state);
        /// <summary>
        /// The runtime type of the result, one of the known derived types, tells which chat event
        /// occurred.
        /// </summary>
        ChatNotificationDataContract EndReceiveChatNotification(IAsyncResult result);
    }

    [ServiceContract]
    public interface IFileTransferService
    {
        /// <summary>
        /// Stores each file once in every destination inbox.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void UploadFiles(UploadMultiFileTrasferInfo Info);
        /// <summary>
        /// Takes the Tech message, whose extra DumpType header travels alongside the streamed body.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void UploadTechInfo(UploadMultiFileTrasferInfoTech Info);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        MagnetFileInfo[] ListFiles(ulong SessionID, ulong InboxID);
        /// <summary>
        /// Both the request and the response are message contracts. The file comes back as the
        /// stream body, with its name and length in headers.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        DownloadFileInfo DownloadFiles(DownloadFileRequest Request);
    }
}
