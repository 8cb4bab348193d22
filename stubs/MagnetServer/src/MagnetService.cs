// Stand-in for the Magnet enterprise server: sessions, users, company and storage, and the
// per-session notification queues behind the long polls. All state is in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Magnet.BasicServices.ServicesContracts;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.ServicesContracts;
using Magnet.SurveyServicesModel;

namespace MagnetServer
{
    class Session
    {
        public ulong ID;
        public string Login;
        public ServiceType Type;
        public BlockingCollection<SessionNotificationDataContract> SessionQueue = new BlockingCollection<SessionNotificationDataContract>();
        public BlockingCollection<ChatNotificationDataContract> ChatQueue = new BlockingCollection<ChatNotificationDataContract>();
        public BlockingCollection<SurveyNotificationDataContract> SurveyQueue = new BlockingCollection<SurveyNotificationDataContract>();
        public BlockingCollection<ProjectNotificationDataContract> ProjectQueue = new BlockingCollection<ProjectNotificationDataContract>();
        public DeviceInfo Device;
        public ProjectInfo Project;
        public Wgs84Position Position;
        public DeviceInfo LocalizationDevice;
        // On a device session: the office session that asked for its realtime data.
        public Session RealTimeOffice;
        public bool RelayClient;
        public string RelayMountpoint;

        public SessionInfo Info
        {
            get { return new SessionInfo(Login, Type); }
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    partial class MagnetService : ISessionService
    {
        // A poll returns after this wait with null when nothing is pending (see Program).
        const int PollWait = 100;
        const ulong TotalQuota = 1UL << 30;

        readonly object Lock = new object();
        ulong LastID;
        readonly Dictionary<string, string[]> Users = new Dictionary<string, string[]>();
        readonly Dictionary<ulong, Session> Sessions = new Dictionary<ulong, Session>();
        readonly HashSet<ulong> Terminated = new HashSet<ulong>();

        public MagnetService(string usersFile)
        {
            foreach (string line in File.ReadAllLines(usersFile))
            {
                string[] user = line.Split(';');
                if (user.Length == 3 && !line.StartsWith("#"))
                    Users[user[0]] = user;
            }
        }

        ulong NextID()
        {
            return ++LastID;
        }

        static FaultException<MagnetFault> Fault(long code, string message)
        {
            MagnetFault fault = new MagnetFault();
            fault.Exception = new MagnetException(code, message, "MagnetServer: " + message);
            return new FaultException<MagnetFault>(fault, message);
        }

        /// <summary>
        /// The live session, or -3 for one ended by a newer login, or -2.
        /// </summary>
        Session Get(ulong sessionID)
        {
            Session session;
            if (Sessions.TryGetValue(sessionID, out session))
                return session;
            if (Terminated.Contains(sessionID))
                throw Fault(-3, "Session terminated by another login.");
            throw Fault(-2, "Not logged in.");
        }

        Session Locked(ulong sessionID)
        {
            lock (Lock) return Get(sessionID);
        }

        static IAsyncResult Poll<T>(BlockingCollection<T> queue, AsyncCallback callback, object state) where T : class
        {
            T item;
            queue.TryTake(out item, PollWait);
            TaskCompletionSource<T> source = new TaskCompletionSource<T>(state);
            source.SetResult(item);
            if (callback != null)
                callback(source.Task);
            return source.Task;
        }

        static T EndPoll<T>(IAsyncResult result)
        {
            return ((Task<T>)result).Result;
        }

        LoginInfo Login(string user, string password, ServiceType type, bool force)
        {
            lock (Lock)
            {
                string[] account;
                if (!Users.TryGetValue(user ?? "", out account) || account[1] != password)
                    throw Fault(10001, "Wrong login or password.");
                Session old = Sessions.Values.FirstOrDefault(s => s.Login == user);
                if (old != null && !force)
                    throw Fault(10002, "User already logged in.");
                if (old != null)
                {
                    End(old);
                    Terminated.Add(old.ID);
                }
                Session session = new Session { ID = NextID(), Login = user, Type = type };
                Sessions.Add(session.ID, session);
                if (old == null)
                    UserStatus(session, true);
                Console.WriteLine("login " + user + " (" + type + "), session " + session.ID);
                return new LoginInfo { SessionID = session.ID, UserInformation = new UserInfo { Login = user, FullName = account[2] } };
            }
        }

        void End(Session session)
        {
            Sessions.Remove(session.ID);
            if (session.RelayMountpoint != null)
                RelayServers.Remove(session.RelayMountpoint);
        }

        void UserStatus(Session session, bool logged)
        {
            foreach (Session other in Sessions.Values.Where(s => s != session))
                other.SessionQueue.Add(new UserSatusNotificationDataContractEx { Timestamp = DateTime.Now, UTCTimestamp = DateTime.UtcNow, UserLogin = session.Login, UserServiceType = session.Type, Logged = logged });
        }

        public LoginInfo Login2(string Username, string Password, ServiceType RequestedServiceType)
        {
            return Login(Username, Password, RequestedServiceType, false);
        }

        public LoginInfo ForceLogin(string Username, string Password, ServiceType RequestedServiceType)
        {
            return Login(Username, Password, RequestedServiceType, true);
        }

        public void Logout(ulong SessionID)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                End(session);
                UserStatus(session, false);
                Console.WriteLine("logout " + session.Login);
            }
        }

        public void KeepSessionAlive(ulong SessionID)
        {
            Locked(SessionID);
        }

        public UserInfo[] GetUsers(ulong SessionID)
        {
            lock (Lock)
            {
                Get(SessionID);
                return Users.Values.Select(u => new UserInfo { Login = u[0], FullName = u[2] }).ToArray();
            }
        }

        public CompanyInfo GetCompanyInformation(ulong SessionID)
        {
            Locked(SessionID);
            return new CompanyInfo { Name = "MagnetServer" };
        }

        public CompanyInfoEx GetCompanyInformationEx(ulong SessionID)
        {
            Locked(SessionID);
            // Unread chat messages wait for users who are offline.
            return new CompanyInfoEx { Name = "MagnetServer", OfflineMessages = true };
        }

        public StorageInfo GetStorageInformation(ulong SessionID)
        {
            lock (Lock)
            {
                Get(SessionID);
                return new StorageInfo { TotalQuota = TotalQuota, UsedQuota = (ulong)Files.Values.Sum(f => f.Data.LongLength) };
            }
        }

        public IAsyncResult BeginReceiveSessionNotification(ulong SessionID, AsyncCallback callback, object state)
        {
            return Poll(Locked(SessionID).SessionQueue, callback, state);
        }

        public SessionNotificationDataContract EndReceiveSessionNotification(IAsyncResult result)
        {
            return EndPoll<SessionNotificationDataContract>(result);
        }
    }
}
