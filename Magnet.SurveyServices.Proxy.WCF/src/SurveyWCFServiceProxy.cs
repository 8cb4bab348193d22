using System;
using System.Collections.Generic;
using System.ServiceModel;
using Magnet.SurveyServicesModel;
using System.IO;
using Magnet.BasicServices.Proxy.WCF;
using Magnet.BasicServicesModel;
using System.Net;
using Magnet.SurveyServices.ServicesContracts;
using System.Threading;
using Mapper = Magnet.SurveyServices.ServicesContracts.Mapper;

namespace Magnet.SurveyServices.Proxy.WCF
{    
    /// <summary>
    /// Magnet Survey Service Proxy for Web Services
    /// </summary>
    public class SurveyWCFServiceProxy : MagnetWCFServiceProxy, ISurveyServiceProxy, IProjectProxy
    {
        #region Services channels
        internal CustomClientChannel<IProjectService> _ProjectServiceChannel;
        internal CustomClientChannel<ISurveyService> _SurveyServiceChannel;
        internal CustomClientChannel<IProjectService> _ProjectServiceChannelCallback;
        internal CustomClientChannel<ISurveyService> _SurveyServiceChannelCallback;
        protected ChannelClient<ISurveyService> _SurveyServiceCallback;
        protected ChannelClient<IProjectService> _ProjectServiceCallback;
        private object _SurveyServiceCallbackLocker = new object();
        private object _ProjectServiceCallbackLocker = new object();
        
        #endregion
        
        /// <summary>
        /// Magnet survey webservice proxy constructor
        /// </summary>
        public SurveyWCFServiceProxy()
        {
            // Any failure while building the channels, including a missing configuration file, is
            // reported as MagnetClientException with code 60002.
            try
            {
                string ConfigFile = GetConfigFile();
                if (!File.Exists(ConfigFile))
                    throw new FileNotFoundException(ConfigFile);
                _ProjectServiceChannel = new CustomClientChannel<IProjectService>(ConfigFile);
                _ProjectServiceChannelCallback = new CustomClientChannel<IProjectService>(ConfigFile);
                // The callback channels carry long-lived notification polls, so their send timeout
                // is unbounded; the request channels keep the timeouts from the configuration
                // file.
                _ProjectServiceChannelCallback.Endpoint.Binding.SendTimeout = TimeSpan.MaxValue;
                _SurveyServiceChannel = new CustomClientChannel<ISurveyService>(ConfigFile);
                _SurveyServiceChannelCallback = new CustomClientChannel<ISurveyService>(ConfigFile);
                _SurveyServiceChannelCallback.Endpoint.Binding.SendTimeout = TimeSpan.MaxValue;
            }
            catch (Exception e) { throw new MagnetClientException(60002, "Impossible to initialize communication with server.", e); }

            // The default per-host connection limit would let the two pending notification polls
            // block ordinary calls to the same server, so it is raised to 100, but only when it is
            // still at 3 or below, so a larger value set elsewhere is kept.
            if (ServicePointManager.DefaultConnectionLimit <= 3)
                ServicePointManager.DefaultConnectionLimit = 100;
        }
        public override string GetConfigFile()
        {
            // The configuration is read from a file beside this assembly, named after it with
            // ".config" appended, and not from the host application's configuration.
            return System.Reflection.Assembly.GetExecutingAssembly().Location + ".config";
        }

        /// <summary>
        /// The survey and project notification listeners start only after the base login handling,
        /// so each long poll is issued with the session just established.
        /// </summary>
        protected override void OnSuccesfullLogin(ulong SessionID)
        {
            base.OnSuccesfullLogin(SessionID);
            BeginReceiveSurveyNotification(SessionID);
            BeginReceiveProjectNotification(SessionID);
        }

        protected override void OnLogout()
        {
            base.OnLogout();
            AbortProjectServiceCallback();
            AbortSurveyServiceCallback();
        }

        /// <summary>
        /// Arms one long-poll receive of project notifications; each completion re-arms it, so at
        /// most one poll per kind is pending at a time.
        /// </summary>
        private void BeginReceiveProjectNotification(ulong SessionID)
        {
            try
            {
                // Any previous poll is aborted first so that only one pending receive exists per
                // kind.
                AbortProjectServiceCallback();
                _ProjectServiceCallback = new ChannelClient<IProjectService>(_ProjectServiceChannelCallback);
                IAsyncResult Res = _ProjectServiceCallback.Channel.BeginReceiveProjectNotification(SessionID, new AsyncCallback(r => { if (!r.CompletedSynchronously) OnReceiveProjectNotification(r); }), SessionID);
                // When the call completes synchronously the result is processed here; the callback
                // above leaves it alone.
                if (Res.CompletedSynchronously == true)
                    OnReceiveProjectNotification(Res);
            }
            catch
            {
                AbortProjectServiceCallback();
                throw;
            }
        }

        private void OnReceiveProjectNotification(IAsyncResult Res)
        {
            try
            {
                // The lock serializes this completion with AbortProjectServiceCallback, so a
                // logout or dispose cannot null or abort the client while
                // EndReceiveProjectNotification is reading it.
                lock (_ProjectServiceCallbackLocker)
                {
                    ProjectNotificationDataContract Notif = _ProjectServiceCallback.Channel.EndReceiveProjectNotification(Res);
                    _ProjectServiceCallback.CloseChannel();
                    _ProjectServiceCallback = null;
                    // Dispatch runs on the thread pool so that slow event handlers do not delay
                    // re-arming the long poll below, and so that they never run while the lock is
                    // held.
                    ThreadPool.QueueUserWorkItem(delegate { DispatchNotification(Notif); });
                }
                // The next poll is issued outside the lock because BeginReceiveProjectNotification
                // aborts through the same lock; the session identifier is carried in AsyncState so
                // every poll uses the login session.
                BeginReceiveProjectNotification((ulong)Res.AsyncState);
            }
            catch (TimeoutException) 
            {
                AbortProjectServiceCallback();
                try { BeginReceiveProjectNotification((ulong)Res.AsyncState); }
                catch { }
            }
            catch
            {
                AbortProjectServiceCallback();
            }
        }

        /// <summary>
        /// Arms one long-poll receive of survey notifications; each completion re-arms it, so at
        /// most one poll per kind is pending at a time.
        /// </summary>
        private void BeginReceiveSurveyNotification(ulong SessionID)
        {
            try
            {
                // Any previous poll is aborted first so that only one pending receive exists per
                // kind.
                AbortSurveyServiceCallback();
                _SurveyServiceCallback = new ChannelClient<ISurveyService>(_SurveyServiceChannelCallback);
                IAsyncResult Res = _SurveyServiceCallback.Channel.BeginReceiveSurveyNotification(SessionID, new AsyncCallback(r => { if (!r.CompletedSynchronously) OnReceiveSurveyNotification(r); }), SessionID);
                if (Res.CompletedSynchronously == true)
                    OnReceiveSurveyNotification(Res);
            }
            catch
            {
                AbortSurveyServiceCallback();
                throw;
            }
        }

        private void OnReceiveSurveyNotification(IAsyncResult Res)
        {
            try
            {
                // The lock serializes this completion with AbortSurveyServiceCallback, so a logout
                // or dispose cannot null or abort the client while EndReceiveSurveyNotification is
                // reading it.
                lock (_SurveyServiceCallbackLocker)
                {
                    SurveyNotificationDataContract Notif = _SurveyServiceCallback.Channel.EndReceiveSurveyNotification(Res);
                    _SurveyServiceCallback.CloseChannel();
                    _SurveyServiceCallback = null;
                    // Dispatch runs on the thread pool so that slow event handlers do not delay
                    // re-arming the long poll below, and so that they never run while the lock is
                    // held.
                    ThreadPool.QueueUserWorkItem(delegate { DispatchNotification(Notif); });
                }
                // The next poll is issued outside the lock because BeginReceiveSurveyNotification
                // aborts through the same lock; the session identifier is carried in AsyncState so
                // every poll uses the login session.
                BeginReceiveSurveyNotification((ulong)Res.AsyncState);
            }
            catch (TimeoutException) 
            {
                AbortSurveyServiceCallback();
                try { BeginReceiveSurveyNotification((ulong)Res.AsyncState); }
                catch { }
            }
            catch 
            {
                AbortSurveyServiceCallback();
            }
        }

        /// <summary>
        /// Pending notification polls are aborted after base disposal so that their callbacks end
        /// in the catch-all handler and are not re-armed.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            base.Dispose(Disposing);
            AbortSurveyServiceCallback();
            AbortProjectServiceCallback();
        }

        /// <summary>
        /// Idempotent: it does nothing when no poll is pending, and errors raised by Abort are
        /// ignored so that cleanup always clears the field.
        /// </summary>
        private void AbortSurveyServiceCallback()
        {
            lock (_SurveyServiceCallbackLocker)
            {
                if (_SurveyServiceCallback != null)
                {
                    try { _SurveyServiceCallback.Abort(); }
                    catch { }
                    _SurveyServiceCallback = null;
                }
            }
        }

        /// <summary>
        /// Idempotent: it does nothing when no poll is pending, and errors raised by Abort are
        /// ignored so that cleanup always clears the field.
        /// </summary>
        private void AbortProjectServiceCallback()
        {
            lock (_ProjectServiceCallbackLocker)
            {
                if (_ProjectServiceCallback != null)
                {
                    try { _ProjectServiceCallback.Abort(); }
                    catch { }
                    _ProjectServiceCallback = null;
                }
            }
        }

        /// <summary>
        /// Maps wire notification contracts to the application's notification types. Contract types
        /// not listed here are dropped without raising the event.
        /// </summary>
        private void DispatchNotification(SurveyNotificationDataContract Notification)
        {
            // Without subscribers the notification is discarded; it is not queued for later.
            if (OnSurveyNotification == null) return;
            if (Notification is RealTimeNotificationDataContract)
            {
                // The more specific real-time contract types are tested before their shared base
                // type.
                if (Notification is RealTimeStartRequestNotificationDataContract)
                {
                    RealTimeStartRequestNotificationDataContract realTimestartRequestNotifDataC = (RealTimeStartRequestNotificationDataContract)Notification;
                    RealTimeStartRequestNotification realTimestartRequestNotif = new RealTimeStartRequestNotification();
                    realTimestartRequestNotif.SenderSessionInfo = realTimestartRequestNotifDataC.SenderSessionInfo;
                    OnSurveyNotification(realTimestartRequestNotif);
                }
                else if (Notification is RealTimeStopRequestNotificationDataContract)
                {
                    OnSurveyNotification(new RealTimeStopRequestNotification());
                }
                else if (Notification is RealTimeDataNotificationDataContract)
                {
                    RealTimeDataNotificationDataContract realtimedataNotifDataC = (RealTimeDataNotificationDataContract)Notification;
                    RealTimeDataNotification realtimedataNotif = new RealTimeDataNotification();
                    realtimedataNotif.DeviceGUID = realtimedataNotifDataC.DeviceGUID;
                    realtimedataNotif.RealTimeData = realtimedataNotifDataC.RealTimeData;
                    OnSurveyNotification(realtimedataNotif);
                }
                else if (Notification is RealTimeSessionNotificationDataContract)
                {
                    RealTimeSessionNotificationDataContract realTimeSessionNotifDataC = (RealTimeSessionNotificationDataContract)Notification;
                    RealTimeStatusNotification Notif = new RealTimeStatusNotification();
                    Notif.DeviceGUID = realTimeSessionNotifDataC.DeviceGUID;
                    Notif.Status = realTimeSessionNotifDataC.Status;
                    OnSurveyNotification(Notif);
                }
            }
            else if (Notification is DeviceStatusNotificationDataContract)
            {
                DeviceStatusNotificationDataContract Notif = (DeviceStatusNotificationDataContract)Notification;
                DeviceStatusNotification N = new DeviceStatusNotification();
                ProxyProject project=null;
                // A device may be connected to no project; in that case the connection carries a
                // null project.
                if (Notif.ProjectConnectionData.ConnectedProject != null)
                {
                    project=new ProxyProject();
                project.Name = Notif.ProjectConnectionData.ConnectedProject.Name;
                project.ProjectID = Notif.ProjectConnectionData.ConnectedProject.ID;
                project.ProjectInboxID = Notif.ProjectConnectionData.ConnectedProject.InboxID;
                }
                N.ProjectConnectionData = new ProxyProjectConnection(Notif.ProjectConnectionData.UserSession, Notif.ProjectConnectionData.ConnectedDevice, project);
                OnSurveyNotification(N);
            }
            else if (Notification is RelayServerSessionEndedNotificationDataContract)
            {
                RelayServerSessionEndedNotificationDataContract relayServerSessionEndedNotifDataC = (RelayServerSessionEndedNotificationDataContract)Notification;
                RelayServerSessionEndedNotification relayServerSessionEndedNotif = new RelayServerSessionEndedNotification();
                relayServerSessionEndedNotif.RelayCaster = Mapper.ConvertToRelayCaster(relayServerSessionEndedNotifDataC.Caster);
                OnSurveyNotification(relayServerSessionEndedNotif);
            }
            else if (Notification is RelayServerSessionStartedNotificationDataContract)
            {
                RelayServerSessionStartedNotificationDataContract relayServerSessionStartedNotifDataC = (RelayServerSessionStartedNotificationDataContract)Notification;
                RelayServerSessionStartedNotification relayServerSessionStartedNotif = new RelayServerSessionStartedNotification();
                relayServerSessionStartedNotif.RelayCaster = Mapper.ConvertToRelayCaster(relayServerSessionStartedNotifDataC.Caster);
                OnSurveyNotification(relayServerSessionStartedNotif);
            }
        }

        /// <summary>
        /// Maps wire project notifications to the application's types; unknown contract types are
        /// dropped.
        /// </summary>
        private void DispatchNotification(ProjectNotificationDataContract Notification)
        {
            if (OnProjectNotification == null) return;
            if (Notification is ProjectCreatedNotificationDataContract)
            {
                ProjectCreatedNotificationDataContract projectCreateNotifDataC = (ProjectCreatedNotificationDataContract)Notification;
                ProxyProject project = new ProxyProject();
                project.Name = projectCreateNotifDataC.ProjectInformation.Name;
                project.ProjectID = projectCreateNotifDataC.ProjectInformation.ID;
                project.ProjectInboxID = projectCreateNotifDataC.ProjectInformation.InboxID;
                ProjectCreatedNotification projectCreateNotif = new ProjectCreatedNotification();
                projectCreateNotif.Project = project;
                OnProjectNotification(projectCreateNotif);
            }
            else if (Notification is ProjectDeletedNotificationDataContract)
            {
                ProjectDeletedNotificationDataContract projectdeleteNotifDataC = (ProjectDeletedNotificationDataContract)Notification;
                ProxyProject project = new ProxyProject();
                project.Name = projectdeleteNotifDataC.ProjectInformation.Name;
                project.ProjectID = projectdeleteNotifDataC.ProjectInformation.ID;
                project.ProjectInboxID = projectdeleteNotifDataC.ProjectInformation.InboxID;
                ProjectDeletedNotification projectdeleteNotif = new ProjectDeletedNotification();
                projectdeleteNotif.Project = project;
                OnProjectNotification(projectdeleteNotif);
            }
            else if (Notification is UserAddedToProjectNotificationDataContract)
            {
                UserAddedToProjectNotificationDataContract useraddedToProjectNotifDataC = (UserAddedToProjectNotificationDataContract)Notification;
                ProxyProject project = new ProxyProject();
                project.Name = useraddedToProjectNotifDataC.ProjectInformation.Name;
                project.ProjectID = useraddedToProjectNotifDataC.ProjectInformation.ID;
                project.ProjectInboxID = useraddedToProjectNotifDataC.ProjectInformation.InboxID;
                UserAddedToProjectNotification useraddedToProjectNotif = new UserAddedToProjectNotification();
                useraddedToProjectNotif.Project = project;
                useraddedToProjectNotif.ProjectMember = GetProxyProjectMember(useraddedToProjectNotifDataC.ProjectMember);
                OnProjectNotification(useraddedToProjectNotif);
            }
            else if (Notification is UserRemovedFromProjectNotificationDataContract)
            {
                UserRemovedFromProjectNotificationDataContract userRemovedFromProjectNotifDataC = (UserRemovedFromProjectNotificationDataContract)Notification;
                ProxyProject project = new ProxyProject();
                project.Name = userRemovedFromProjectNotifDataC.ProjectInformation.Name;
                project.ProjectID = userRemovedFromProjectNotifDataC.ProjectInformation.ID;
                project.ProjectInboxID = userRemovedFromProjectNotifDataC.ProjectInformation.InboxID;
                UserRemovedFromProjectNotification userRemovedFromProjectNotif = new UserRemovedFromProjectNotification();
                userRemovedFromProjectNotif.Project = project;
                userRemovedFromProjectNotif.ProjectMember = GetProxyProjectMember(userRemovedFromProjectNotifDataC.ProjectMember);
                OnProjectNotification(userRemovedFromProjectNotif);
            }
        }

        private ProxyProjectMember GetProxyProjectMember(ProjectMemberInfo pmi)
        {
            // A null member from the server yields a null member on the notification rather than
            // an exception.
            if (pmi == null) return null;
            return new ProxyProjectMember()
            {
                UserLogin = pmi.UserLogin,
                InboxID = pmi.UserInboxID
            };
        }

        /// <summary>
        /// Server error codes 30000–30999 become DataManagerException and codes 31000–31999 become
        /// DeviceManagerException; for example, code 31005 becomes DeviceManagerException. Other
        /// codes fall back to the base mapping.
        /// </summary>
        protected override MagnetException GetTypedMagnetException(MagnetException ex)
        {
            if (ex.Code >= 30000 && ex.Code <= 30999)
                return new DataManagerException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code >= 31000 && ex.Code <= 31999)
                return new DeviceManagerException(ex.Code, ex.Message, ex.DetailedMessage);
            else
                return base.GetTypedMagnetException(ex);
        }

        #region Project service
        /// <summary>
        /// This event is raised after the reception of a ProjectNotification.
        /// </summary>
        public event ProjectNotificationDelegate OnProjectNotification;

        /// <summary>
        /// Returns the list of projects available for this user.
        /// </summary>
        /// <param name="SessionID">Current session identifier.</param>
        /// <returns>Returns the list of Projects available for this session's user.</returns>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        public ProxyProject[] GetProjects(ulong SessionID)
        {
            // Each call uses a short-lived client over the shared channel; on any error the client
            // is aborted, not closed, before the mapped exception is thrown, so disposal does not
            // try to close a faulted channel.
            using (ChannelClient<IProjectService> Client = new ChannelClient<IProjectService>(_ProjectServiceChannel))
            {
                try
                {
                    ProjectInfo[] ReturnedArray = Client.Channel.GetProjects(SessionID);
                    List<ProxyProject> result = new List<ProxyProject>();
                    foreach (ProjectInfo item in ReturnedArray)
                    {
                        ProxyProject p = new ProxyProject();
                        p.Name = item.Name;
                        p.ProjectID = item.ID;
                        p.ProjectInboxID = item.InboxID;
                        result.Add(p);
                    }
                    return result.ToArray();
                }
                catch (Exception e)
                {
                    Client.Abort();
                    throw GetMagnetException(e);
                }
            }
        }

        /// <summary>
        /// Creates a new project.
        /// </summary>
        /// <param name="SessionID">Current session identifier.</param>
        /// <param name="ProjectName">Name of the new project.</param>
        /// <returns>Returns the new project.</returns>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        public ProxyProject CreateProject(ulong SessionID, string ProjectName)
        {
            using (ChannelClient<IProjectService> Client = new ChannelClient<IProjectService>(_ProjectServiceChannel))
            {
                try
                {
                    ProjectInfo dataContract = Client.Channel.CreateProject(SessionID, ProjectName);
                    ProxyProject p = new ProxyProject();
                    p.Name=dataContract.Name;
                    p.ProjectID = dataContract.ID;
                    p.ProjectInboxID = dataContract.InboxID;
                    return p;
                }
                catch (Exception e)
                {
                    Client.Abort();
                    throw GetMagnetException(e);
                }
            }
        }

        /// <summary>
        /// Gets the project member list.
        /// </summary>
        /// <param name="SessionID">Session identifier by which the request will be identified by the server.</param>
        /// <param name="ProjectID">The identitfier of the requested project.</param>
        /// <returns>Returns the list of the users who belongs to the requested project.</returns>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        public ProxyProjectMember[] GetProjectUsers(ulong SessionID, ulong ProjectID)
        {
            using (ChannelClient<IProjectService> Client = new ChannelClient<IProjectService>(_ProjectServiceChannel))
            {
                try
                {
                    ProjectMemberInfo[] arrayPMI = Client.Channel.GetProjectUsers(SessionID, ProjectID);
                    List<ProxyProjectMember> listPPM = new List<ProxyProjectMember>();
                    foreach (ProjectMemberInfo item in arrayPMI)
                    {
                        ProxyProjectMember projectMem = new ProxyProjectMember();
                        projectMem.UserLogin = item.UserLogin;
                        projectMem.InboxID = item.UserInboxID;
                        listPPM.Add(projectMem);
                    }
                    return listPPM.ToArray();
                }
                catch (Exception e)
                {
                    Client.Abort();
                    throw GetMagnetException(e);
                }
            }
        }

        /// <summary>
        /// Opens the requested project.
        /// </summary>
        /// <param name="SessionID">Session identifier by which the request will be identified by the server.</param>
        /// <param name="ProjectID">The identifier of the project to open.</param>
        /// <returns>Returns the opened project, or null if the server returned none.</returns>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        public ProxyProject OpenProject(ulong SessionID, ulong ProjectID)
        {
            using (ChannelClient<IProjectService> Client = new ChannelClient<IProjectService>(_ProjectServiceChannel))
            {
                try
                {
                    // The server operation behind "open" is ConnectToProject.
                    ProjectInfo project = Client.Channel.ConnectToProject(SessionID, ProjectID);
                    if (project == null) return null;
                    else return new ProxyProject()
                        {
                            Name=project.Name,
                            ProjectID = project.ID,
                            ProjectInboxID = project.InboxID
                        };
                }
                catch (Exception e)
                {
                    Client.Abort();
                    throw GetMagnetException(e);
                }
            }
        }
        #endregion

        #region Survey Service
        /// <summary>
        /// Send information about the client app and the device used.
        /// </summary>
        /// <param name="SessionID">Session identifier by which the request will be identified by the server.</param>
        /// <param name="deviceInfo">Information about the device used.</param>
        /// <param name="computerInfo">Information about the host computer</param>
        /// <param name="applicationInfo">Information about the client app.</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void SetSessionInfo(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try { Client.Channel.SetSessionInfo(SessionID, deviceInfo, computerInfo, applicationInfo); }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Send information about the client app and the device used.
        /// </summary>
        /// <param name="SessionID">Session identifier by which the request will be identified by the server.</param>
        /// <param name="deviceInfo">Information about the device used.</param>
        /// <param name="computerInfo">Information about the host computer</param>
        /// <param name="applicationInfo">Information about the client app.</param>
        /// <param name="osVersionInfo">Information about the os used</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void SetSessionInfo(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo, OSVersionInfo osVersionInfo)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                // This overload also sends the OS version and uses the server's SetSessionInfoEx
                // operation.
                try { Client.Channel.SetSessionInfoEx(SessionID, deviceInfo, computerInfo, applicationInfo, osVersionInfo); }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }
                
        #region Notifications
        /// <summary>
        /// This event is raised after the reception of a SurveyNotification.
        /// </summary>
        public event SurveyNotificationDelegate OnSurveyNotification;

        #endregion

        #region RealTime API
        /// <summary>
        /// Confirms the connection of the surveyor.
        /// Has to be called after the reception of a RealTimeStartRequestNotification.
        /// </summary>
        /// <param name="SessionID">Session identifier by which the request will be identified by the server.</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void AckRealTimeDataStartRequest(ulong SessionID)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try { Client.Channel.AckRealTimeDataStartRequest(SessionID); }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Confirms the stop of the session.
        /// Has to be called after the reception of a RealTimeStopRequestNotification.
        /// </summary>
        /// <param name="SessionID">Session identifier by which the request will be identified by the server.</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void AckRealTimeDataStopRequest(ulong SessionID)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try {
                    Client.Channel.AckRealTimeDataStopRequest(SessionID);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Sends real time data to the survey control center of the user.
        /// Can only be called after the reception of a RealTimeStartRequestNotification has been acknowledged (See the AckRealTimeDataStartRequest method)
        /// </summary>
        /// <param name="SessionID">Session identifier by which the request will be identified by the server.</param>
        /// <param name="RealTimeData">Real time datas (ie:RAW GPS datas)</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void SendRTData(ulong SessionID, string RealTimeData)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try { Client.Channel.SendRTData(SessionID, RealTimeData); }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Requests a realtime session with the device that has the specific GUID.
        /// </summary>
        /// <param name="SessionID">The session ID with which the request is made.</param>
        /// <param name="DeviceGUID">The GUID of the device asked.</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void RequestRTSession(ulong SessionID, string DeviceGUID)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try { Client.Channel.RequestRTSession(SessionID, DeviceGUID); }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Gets the list of the connection being held for the project specified in the admin session
        /// This method must be called from an admin session
        /// </summary>
        /// <param name="SessionID">The session ID with which the request is made.</param>
        public ProxyProjectConnection[] GetProjectConnections(ulong SessionID)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    ProjectConnectionDataContract[] connectionData = Client.Channel.GetProjectConnections(SessionID);
                    // The result is the same length as the server's array and in the same order.
                    ProxyProjectConnection[] returnedConnections = new ProxyProjectConnection[connectionData.Length];
                    for (int i = 0; i < returnedConnections.Length; i++)
                    {
                        ProxyProject project=null;
                        // A connection may have no open project, and then its project is null.
                        if(connectionData[i].ConnectedProject!=null)
                        {
                            project=new ProxyProject();
                            project.Name=connectionData[i].ConnectedProject.Name;
                            project.ProjectID = connectionData[i].ConnectedProject.ID;
                            project.ProjectInboxID = connectionData[i].ConnectedProject.InboxID;

                        }
                        returnedConnections[i] = new ProxyProjectConnection
                          (
                          connectionData[i].UserSession,
                          connectionData[i].ConnectedDevice,
                          project
                          );
                    }
                    return returnedConnections;
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Stop the realtime session with the device that has the specific GUID.
        /// </summary>
        /// <param name="SessionID">The session ID with which the request is made.</param>
        /// <param name="DeviceGUID">The GUID of the device asked.</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void StopRTSession(ulong SessionID, string DeviceGUID)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try { Client.Channel.StopRTSession(SessionID, DeviceGUID); }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Sends the current position of the device.
        /// </summary>
        /// <param name="SessionID">The current session Identifier.</param>
        /// <param name="Position">The current position of the device.</param>
        /// <param name="AcquisitionDateTime">The date and time at which the position was acquired.</param>
        /// <exception cref="Magnet.BasicServicesModel.MagnetClientException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetServerException"/>
        /// <exception cref="Magnet.BasicServicesModel.MagnetException"/>
        /// <exception cref="Magnet.BasicServicesModel.DataManagerException"/>
        /// <exception cref="Magnet.BasicServicesModel.DeviceManagerException"/>
        public void SetDeviceCurrentPos(ulong SessionID, Wgs84Position Position, DateTime AcquisitionDateTime)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    Client.Channel.SetDeviceCurrentPos(SessionID, Position, AcquisitionDateTime);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Description du device de localisation utilise le cas echeant avec SetDeviceCurrentPos (null si pas de device de localisation utilise)
        /// </summary>
        public void AttachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo, bool integrated)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    Client.Channel.AttachLocalizationDevice(SessionID, deviceInfo, integrated);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Description du device de localisation utilise le cas echeant avec SetDeviceCurrentPos (null si pas de device de localisation utilise)
        /// </summary>
        public void DetachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    Client.Channel.DetachLocalizationDevice(SessionID, deviceInfo);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        /// <summary>
        /// Returns the type of this proxy
        /// </summary>
        public override string GetProxyType()
        {
            return "WCF Survey";
        }

        ///<summary>
        /// Start Connection module client
        ///</summary>
        /// <param name="SessionID">Current session identifier.</param>
        public RelayCaster[] StartRelayClientSession(ulong SessionID, Wgs84Position Position)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    CasterDataContract[] dataCs = Client.Channel.StartRelayClientSession(SessionID, Position);
                    // Casters are converted one by one and keep the server's order.
                    RelayCaster[] relayCs = new RelayCaster[dataCs.Length];
                    for (int i = 0; i < dataCs.Length; i++)
                    {
                        relayCs[i] = Mapper.ConvertToRelayCaster(dataCs[i]);
                    }

                    return relayCs;
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        ///<summary>
        /// First step for starting Base client module :
        /// return the mount point ID for the requesting client.
        ///</summary>
        /// <param name="SessionID">Current session identifier.</param>
        /// <param name="Position">Selected Position.</param>
        public RelayCaster InitRelayServerSession(ulong SessionID, Wgs84Position Position, RelayDataStream relayDataStream)
        {
            // The returned caster identifies the mount point that ActivateRelayServerSession later
            // activates by name.
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    // The stream is converted before the call, so a conversion error is also
                    // aborted and mapped like a server error.
                    DataStreamDataContract datastreamsdatacontract = Mapper.ConvertToDataStreamDataContract(relayDataStream);
                    CasterDataContract caster = Client.Channel.InitRelayServerSession(SessionID, Position, datastreamsdatacontract);
                    return Mapper.ConvertToRelayCaster(caster);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        ///<summary>
        /// Second step for starting Base client module :
        /// Activate a mountpoint already initialized with the InitRelayServerSession
        ///</summary>
        /// <param name="SessionID">Current session identifier.</param>
        /// <param name="mountpointName">Name of the mount point to activate.</param>
        public void ActivateRelayServerSession(ulong SessionID, string mountpointName)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    Client.Channel.ActivateRelayServerSession(SessionID, mountpointName);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        ///<summary>
        /// Start Base client module and initiate caster Column
        ///</summary>
        /// <param name="SessionID">Current session identifier.</param>
        /// <param name="Position">Selected Position.</param>
        public RelayCaster StartRelayServerSession(ulong SessionID, Wgs84Position Position, RelayDataStream relayDataStream)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    DataStreamDataContract datastreamsdatacontract = Mapper.ConvertToDataStreamDataContract(relayDataStream);
                    CasterDataContract caster = Client.Channel.StartRelayServerSession(SessionID, Position, datastreamsdatacontract);
                    return Mapper.ConvertToRelayCaster(caster);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        ///<summary>
        /// Get station list of a caster
        ///</summary>
        /// <param name="SessionID">Current session identifier.</param>
        /// <param name="casterIdentifier">Concerned caster identifier.</param>
        public RelayDataStream[] GetRelayStreams(ulong SessionID, string casterIdentifier)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    DataStreamDataContract[] datastreamsdatacontract = Client.Channel.GetRelayStreams(SessionID, casterIdentifier);
                    RelayDataStream[] relaydataStreams = new RelayDataStream[datastreamsdatacontract.Length];
                    for (int i = 0; i < datastreamsdatacontract.Length; i++)
                    {
                        relaydataStreams[i] = Mapper.ConvertToRelayDataStream(datastreamsdatacontract[i]);
                    }

                    return relaydataStreams;
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        ///<summary>
        /// Stop a client base module session
        ///</summary>
        /// <param name="SessionID">Current session identifier.</param>
        public void StopRelayClientSession(ulong SessionID)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    Client.Channel.StopRelayClientSession(SessionID);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }

        ///<summary>
        /// Stop a server base module session
        ///</summary>
        /// <param name="SessionID">Current session identifier.</param>
        public void StopRelayServerSession(ulong SessionID)
        {
            using (ChannelClient<ISurveyService> Client = new ChannelClient<ISurveyService>(_SurveyServiceChannel))
            {
                try
                {
                    Client.Channel.StopRelayServerSession(SessionID);
                }
                catch (Exception e) { Client.Abort(); throw GetMagnetException(e); }
            }
        }
        #endregion
        #endregion

    }
}
