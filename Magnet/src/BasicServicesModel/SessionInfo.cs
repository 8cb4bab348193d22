using System;

namespace Magnet.BasicServicesModel
{
    /// <summary>
    /// The kind of client that opens a session: the office application or a field device.
    /// </summary>
    public enum ServiceType
    {
        Office,
        Device
    }

    /// <summary>
    /// Who holds a session and with which kind of client.
    /// </summary>
    [Serializable]
    public class SessionInfo
    {
        private string _UserLogin;
        private ServiceType _ServiceType;

        public SessionInfo(string UserLogin, ServiceType ServiceType)
        {
            _UserLogin = UserLogin;
            _ServiceType = ServiceType;
        }

        public string UserLogin
        {
            get { return _UserLogin; }
        }

        public ServiceType ServiceType
        {
            get { return _ServiceType; }
        }
    }

    [Serializable]
    public class UserInfo
    {
        public string Login;
        public string FullName;
    }

    [Serializable]
    public class CompanyInfo
    {
        public string Name;
    }

    [Serializable]
    public class CompanyInfoEx : CompanyInfo
    {
        public bool OfflineMessages;
    }
}
