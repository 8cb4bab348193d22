using System;
using Magnet.BasicServicesModel;

namespace Magnet.BasicServices.Proxy
{
    /// <summary>
    /// The result of a login: the session to pass to every later call, and who logged in.
    /// </summary>
    public class LoginInfo
    {
        public ulong SessionID;
        public UserInfo UserInformation;
    }

    public interface ISessionProxy
    {
        LoginInfo PerformLogin(string Username, string Password, ServiceType RequestedServiceType, bool DisconnectExistingSession);
        void PerformLogout(ulong SessionID);
        void SendSessionHeartbeat(ulong SessionID);
        UserInfo[] GetUsersInfo(ulong SessionID);
        CompanyInfo GetCompanyInformation(ulong SessionID);
        CompanyInfoEx GetCompanyInformationEx(ulong SessionID);
        void GetStorageInformation(ulong SessionID, out ulong TotalQuota, out ulong UsedQuota);
        event SessionNotificationDelegate OnSessionNotification;
    }

    public interface IChatProxy
    {
        ulong CreateChat(ulong SessionID, string[] Attendants);
        ulong Say(ulong SessionID, ulong ChatID, string msg);
        void MarkMsgAsRead(ulong SessionID, ulong MessageID);
        uint GetUnreadChatMsgCount(ulong SessionID);
        ChatMessageNotification[] GetUnreadChatMessages(ulong SessionID);
        void LeaveChat(ulong SessionID, ulong ChatID);
        event ChatNotificationDelegate OnChatNotification;
    }

    public interface IFileTransferProxy
    {
        void UploadFiles(ulong SessionID, MagnetFile[] Files, Inbox[] DestinationInboxes);
        void UploadTechInfo(ulong SessionID, MagnetFile file, DumpType type);
        MagnetFileInfo[] ListFiles(ulong SessionID, Inbox Inbox);
        MagnetFile DownloadFile(ulong SessionID, ulong FileID);
    }

    public interface IProxyInformation
    {
        string GetProxyType();
        string GetServerName();
    }
}
