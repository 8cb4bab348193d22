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
    }

    public interface IChatProxy
    {
    }

    public interface IFileTransferProxy
    {
    }

    public interface IProxyInformation
    {
    }
}
