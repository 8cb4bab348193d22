/*
 * Wraps a set of WCF service contracts (session, chat and file transfer) behind the proxy
 * interfaces, and turns service faults into typed MagnetException objects. Request calls each open
 * a short-lived ChannelClient over one of the channels built in the constructor, abort it on
 * failure and rethrow a translated exception. After a successful login, two long-poll loops start,
 * one for session notifications and one for chat notifications. Each loop keeps one pending
 * receive call on its own callback channel, re-issues it after every result, and hands each result
 * to the thread pool, which raises OnSessionNotification or OnChatNotification. Logout, Dispose
 * and the finalizer abort both loops; each loop's current client is guarded by its own lock
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using Magnet.BasicServices.ServicesContracts;
using Magnet.BasicServicesModel;

namespace Magnet.BasicServices.Proxy.WCF
{
    /// <summary>
    /// The single proxy object serves as the session, chat, file-transfer and information proxy, so
    /// one login here feeds notifications to every consumer of these interfaces.
    /// </summary>
    public class MagnetWCFServiceProxy : ISessionProxy, IChatProxy, IFileTransferProxy, IDisposable, IProxyInformation
    {
        /// <summary>
        /// Guards _ChatServiceCallback, which is replaced by BeginReceiveChatNotification, cleared
        /// by OnReceiveChatNotification and aborted by AbortChatCallback from other threads.
        /// </summary>
        private object _ChatServiceCallbackLocker = new Object();
        /// <summary>
        /// The client holding the one pending session notification receive; null while no receive
        /// is outstanding.
        /// </summary>
        protected ChannelClient<ISessionService> _SessionServiceCallback = null;
        /// <summary>
        /// Request/response session calls use this channel; long-poll receives use
        /// _SessionServiceChannelCallback, so the two kinds of traffic never share a channel.
        /// </summary>
        internal CustomClientChannel<ISessionService> _SessionServiceChannel = null;

        private object _SessionServiceCallbackLocker = new Object();
        internal CustomClientChannel<IChatService> _ChatServiceChannel = null;
        protected ChannelClient<IChatService> _ChatServiceCallback = null;
        /// <summary>
        /// Used only for the session notification long-poll.
        /// </summary>
        internal CustomClientChannel<ISessionService> _SessionServiceChannelCallback = null;
        internal CustomClientChannel<IChatService> _ChatServiceChannelCallback = null;

        internal CustomClientChannel<IFileTransferService> _FileTransferServiceChannel = null;

        public MagnetWCFServiceProxy()
        {
            try
            {
                String CfgFile = this.GetConfigFile();
                //check file existing
                if (!File.Exists(CfgFile))
                    throw new FileNotFoundException(CfgFile);
                // Every channel reads the same configuration file, which was checked to exist just
                // above.
                _SessionServiceChannel = new CustomClientChannel<ISessionService>(CfgFile);
                _SessionServiceChannelCallback = new CustomClientChannel<ISessionService>(CfgFile);
                // The callback channels get an unlimited send timeout so that a receive waiting on
                // the server is not cut short by the binding's usual timeout.
                _SessionServiceChannelCallback.Endpoint.Binding.SendTimeout = TimeSpan.MaxValue;
                _ChatServiceChannel = new CustomClientChannel<IChatService>(CfgFile);
                _ChatServiceChannelCallback = new CustomClientChannel<IChatService>(CfgFile);
                _ChatServiceChannelCallback.Endpoint.Binding.SendTimeout = TimeSpan.MaxValue;
                _FileTransferServiceChannel = new CustomClientChannel<IFileTransferService>(CfgFile);
            }
            catch (Exception ex)
            {
                // Any failure while building the channels, including the missing-file case thrown
                // above, is reported as one MagnetClientException carrying the original as its
                // inner exception.
                throw new MagnetClientException(60002L, "Impossible to initialize communication with server!", ex);
            }
        }

        /// <summary>
        /// Both the constructor and GetServerName read from this path, so an override in a subclass
        /// changes where both look for configuration.
        /// </summary>
        public virtual String GetConfigFile()
        {
            // The configuration file sits next to this assembly and is named after it with
            // ".config" appended, for example "Proxy.dll" becomes "Proxy.dll.config".
            String CfgDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            String CfgName = Path.GetFileName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(CfgDir, CfgName) + ".config";
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~MagnetWCFServiceProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// dispose internal used resources
        /// </summary>
        protected virtual void Dispose(bool Disposing)
        {
            // Disposing is not consulted; both explicit Dispose and the finalizer abort the two
            // notification loops in the same way.
            AbortSessionCallback();
            AbortChatCallback();
        }

        #region Chat

        public ulong CreateChat(ulong SessionID, String[] Attendants)
        {
            using (ChannelClient<IChatService> channel = new ChannelClient<IChatService>(_ChatServiceChannel))
            {
                try
                {
                    return channel.Channel.CreateChat(SessionID, Attendants);
                }
                catch (Exception ex)
                {
                    // The channel is aborted before the using block disposes it, and the raw WCF
                    // exception is rethrown as a MagnetException through GetMagnetException.
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
            }
        }

        /// <summary>
        /// Converts a chat notification contract into its model type and raises OnChatNotification.
        /// It handles three contract types: message, chat closed and user chat status. Any other
        /// type is ignored. If no handler is attached, the notification is dropped. For each type,
        /// the "Ex" subtype also carries a UTC timestamp, which is copied when present.
        /// </summary>
        private void DispatchNotification(ChatNotificationDataContract Notification)
        {
            if (Notification is ChatMessageNotificationDataContract)
            {
                if (OnChatNotification == null)
                    return;
                ChatMessageNotificationDataContract non = (ChatMessageNotificationDataContract)Notification;
                ChatMessageNotification NewNotification = GetChatMessageNotif(non);
                // GetChatMessageNotif has already copied UTCTimestamp for the Ex subtype, so this
                // assignment writes the same value again.
                if (non is ChatMessageNotificationDataContractEx)
                    NewNotification.UTCTimestamp = ((ChatMessageNotificationDataContractEx)non).UTCTimestamp;
                OnChatNotification(NewNotification);
            }
            else
                if (Notification is ChatClosedNotificationDataContract)
                {
                    if (OnChatNotification == null)
                        return;
                    ChatClosedNotificationDataContract non = (ChatClosedNotificationDataContract)Notification;
                    ChatCloseNotification cc = new ChatCloseNotification();
                    cc.ChatID = non.ChatID;
                    cc.Timestamp = non.Timestamp;
                    if (non is ChatClosedNotificationDataContractEx)
                        cc.UTCTimestamp = ((ChatClosedNotificationDataContractEx)non).UTCTimestamp;
                    OnChatNotification(cc);
                }
                else
                    if (Notification is UserChatStatusNotificationDataContract)
                    {
                        if (OnChatNotification == null)
                            return;
                        UserChatStatusNotificationDataContract non = (UserChatStatusNotificationDataContract)Notification;
                        UserChatStatusNotification ucs = new UserChatStatusNotification();
                        ucs.ChatID = non.ChatID;
                        ucs.Timestamp = non.Timestamp;
                        ucs.UserLogin = non.UserLogin;
                        // Joined tells whether UserLogin entered or left the chat.
                        ucs.Joined = non.Joined;
                        if (non is UserChatStatusNotificationDataContractEx)
                            ucs.UTCTimestamp = ((UserChatStatusNotificationDataContractEx)non).UTCTimestamp;
                        OnChatNotification(ucs);
                    }
        }

        /// <summary>
        /// Copies attendants, chat ID, text, message ID and timestamp. It is shared by live
        /// dispatch and GetUnreadChatMessages, so both paths build messages the same way.
        /// </summary>
        private static ChatMessageNotification GetChatMessageNotif(ChatMessageNotificationDataContract msg)
        {
            ChatMessageNotification NewNotification = new ChatMessageNotification();
            NewNotification.Attendants = msg.Attendants;
            NewNotification.ChatID = msg.ChatID;
            NewNotification.Msg = msg.Msg;
            NewNotification.MsgID = msg.MsgID;
            NewNotification.Timestamp = msg.Timestamp;
            if (msg is ChatMessageNotificationDataContractEx)
                NewNotification.UTCTimestamp = ((ChatMessageNotificationDataContractEx)msg).UTCTimestamp;
            return NewNotification;
        }

        /// <summary>
        /// Raised on a thread-pool thread, never on the thread that made the call.
        /// </summary>
        public event ChatNotificationDelegate OnChatNotification;

        #endregion

        #region SessionNotifications

        /// <summary>
        /// Only user status notifications are turned into events; any other session notification
        /// type is ignored, as it is when no handler is attached.
        /// </summary>
        private void DispatchNotification(SessionNotificationDataContract Notification)
        {
            if (Notification is UserSatusNotificationDataContract) // ho ricevuto una user status notification
            {
                if (OnSessionNotification == null)
                    return;
                UserSatusNotificationDataContract sn = (UserSatusNotificationDataContract)Notification;
                UserStatusNotification n = new UserStatusNotification();
                n.Timestamp = sn.Timestamp;
                // The login and service type are packed into a SessionInfo, and the contract's
                // Logged flag becomes Online.
                n.SessionInformation = new SessionInfo(sn.UserLogin, sn.UserServiceType);
                n.Online = sn.Logged;
                if (sn is UserSatusNotificationDataContractEx)
                    n.UTCTimestamp = ((UserSatusNotificationDataContractEx)sn).UTCTimestamp;
                OnSessionNotification(n);
            }
        }


        /// <summary>
        /// Starts one long-poll receive for session notifications. The SessionID is passed as the
        /// async state, so each completion can start the next receive for the same session.
        /// </summary>
        private void BeginReceiveSessionNotification(UInt64 SessionID)
        {
            try
            {
                // Any earlier pending receive is aborted first, so at most one session receive is
                // outstanding.
                AbortSessionCallback();
                IAsyncResult res;
                lock (_SessionServiceCallbackLocker)
                {
                    _SessionServiceCallback = new ChannelClient<ISessionService>(_SessionServiceChannelCallback);
                    // The lambda skips synchronous completions, which are handled by the check
                    // below instead, so each result is processed once.
                    res = _SessionServiceCallback.Channel.BeginReceiveSessionNotification(SessionID, r => { if (!r.CompletedSynchronously) OnReceiveSessionNotification(r); }, SessionID);
                    // A synchronous completion is handled here and not by the callback; the lock is
                    // re-entrant, so OnReceiveSessionNotification can take it again on this thread.
                    if (res.CompletedSynchronously)
                        OnReceiveSessionNotification(res);
                }
            }
            catch
            {
                // If starting the receive fails, the half-created client is aborted and the
                // exception goes to the caller, which is either the login path or
                // OnReceiveSessionNotification.
                AbortSessionCallback();
                throw;
            }
        }

        /// <summary>
        /// Completes one session receive, queues its result for dispatch and starts the next
        /// receive. A timeout aborts the client and tries once to restart the loop, ignoring any
        /// error from that attempt. Any other failure aborts the client and leaves the loop stopped
        /// until the next login.
        /// </summary>
        private void OnReceiveSessionNotification(IAsyncResult Res)
        {
            try
            {
                lock (_SessionServiceCallbackLocker)
                {
                    // If AbortSessionCallback has already cleared the field, this dereference
                    // throws, and the general catch below ends the loop.
                    SessionNotificationDataContract Notif = _SessionServiceCallback.Channel.EndReceiveSessionNotification(Res);
                    _SessionServiceCallback.CloseChannel();
                    _SessionServiceCallback = null;
                    // Dispatch runs on the thread pool, so event handlers run outside the lock,
                    // and a slow handler does not delay the next receive. Notif is captured per
                    // completion, so each queued item sees its own notification.
                    ThreadPool.QueueUserWorkItem(delegate(Object o) { this.DispatchNotification(Notif); });
                }
                // The next receive is started after the lock is released. By then the field is
                // already null, so the AbortSessionCallback inside BeginReceiveSessionNotification
                // does nothing.
                this.BeginReceiveSessionNotification((UInt64)Res.AsyncState);
            }
            catch (TimeoutException)
            {
                AbortSessionCallback();
                try { this.BeginReceiveSessionNotification((UInt64)Res.AsyncState); }
                catch { }
            }
            catch
            {
                AbortSessionCallback();
            }
        }

        public event SessionNotificationDelegate OnSessionNotification;

        #endregion

        #region Chat Notifications

        /// <summary>
        /// Works like BeginReceiveSessionNotification, but on the chat callback channel with its
        /// own lock, so the two loops run independently.
        /// </summary>
        private void BeginReceiveChatNotification(UInt64 SessionID)
        {
            try
            {
                AbortChatCallback();
                IAsyncResult res;
                lock (_ChatServiceCallbackLocker)
                {
                    _ChatServiceCallback = new ChannelClient<IChatService>(_ChatServiceChannelCallback);
                    res = _ChatServiceCallback.Channel.BeginReceiveChatNotification(SessionID, r => { if (!r.CompletedSynchronously) OnReceiveChatNotification(r); }, SessionID);
                    // When the receive finishes inline, its result is handled here while the chat
                    // lock is still held.
                    if (res.CompletedSynchronously)
                        OnReceiveChatNotification(res);
                }
            }
            catch
            {
                AbortChatCallback();
                throw;
            }
        }

        /// <summary>
        /// Works like OnReceiveSessionNotification: end the receive, close the channel, queue the
        /// dispatch and start again. A timeout restarts the loop, and any other error stops it.
        /// </summary>
        private void OnReceiveChatNotification(IAsyncResult Res)
        {
            try
            {
                lock (_ChatServiceCallbackLocker)
                {
                    ChatNotificationDataContract Notif = _ChatServiceCallback.Channel.EndReceiveChatNotification(Res);
                    _ChatServiceCallback.CloseChannel();
                    _ChatServiceCallback = null;
                    ThreadPool.QueueUserWorkItem(delegate(Object o) { this.DispatchNotification(Notif); });
                }
                // The async state is the SessionID given to BeginReceiveChatNotification, which is
                // why the unboxing cast to UInt64 holds.
                this.BeginReceiveChatNotification((UInt64)Res.AsyncState);
            }
            catch (TimeoutException)
            {
                // A timeout only means no chat event arrived in time, so the loop is restarted
                // instead of ended.
                AbortChatCallback();
                try { this.BeginReceiveChatNotification((UInt64)Res.AsyncState); }
                catch { }
            }
            catch
            {
                AbortChatCallback();
            }
        }

        #endregion

        #region Login & Logout

        /// <summary>
        /// Translation rules: a MagnetFault from the service is mapped by its code, a timeout
        /// becomes MagnetCommunicationTimeoutException, and anything else becomes a MagnetException
        /// with code -1 and the original message.
        /// </summary>
        protected MagnetException GetMagnetException(Exception ex)
        {
            if (ex is FaultException<MagnetFault>)
            {
                FaultException<MagnetFault> fex = (FaultException<MagnetFault>)ex;
                // Only the fault's inner exception reaches the code-based mapping; the
                // FaultException wrapper itself is dropped.
                return GetTypedMagnetException(fex.Detail.Exception);
            }
            else
                if (ex is TimeoutException)
                {
                    return new MagnetCommunicationTimeoutException(ex);
                }
                else
                    return new MagnetException(-1L, ex.Message);
        }

        /// <summary>
        /// Maps a server error code to a specific exception type. The checks run in order, so the
        /// first match wins. For example, 1500 also lies in 0–9999 but becomes a
        /// ParameterException, 5000 becomes a ServerInternalErrorException, 10500 and 11200 become
        /// SessionException, and 20050 becomes a SaleForceAccessException. Codes that no check
        /// covers, such as -1 or 30000, fall through to a plain MagnetException that keeps the same
        /// code and messages.
        /// </summary>
        protected virtual MagnetException GetTypedMagnetException(MagnetException ex)
        {

            #region !-- Internal Server Error --!

            // The special codes -2 and -3 become dedicated exceptions that carry neither the code
            // nor the server's messages.
            if (ex.Code == -2L)
                return new BasicServicesModel.NotLoggedException();
            if (ex.Code == -3L)
                return new SessionTerminatedException();

            #region !-- Parameter Error --!

            else if ((ex.Code >= 1000) && (ex.Code <= 1999))
                return new ParameterException(ex.Code, ex.Message, ex.DetailedMessage);

            #endregion

            else if ((ex.Code >= 0) && (ex.Code <= 9999))
                return new ServerInternalErrorException(ex.Code, ex.Message, ex.DetailedMessage);

            #endregion

            #region !-- Access Errors --!

            else if ((ex.Code >= 10000) && (ex.Code <= 10999))
                return new SessionException(ex.Code, ex.Message, ex.DetailedMessage);
            else if ((ex.Code >= 11000) && (ex.Code <= 11999))
                return new SessionException(ex.Code, ex.Message, ex.DetailedMessage);
            else if ((ex.Code >= 20000) && (ex.Code <= 20099))
                return new SaleForceAccessException(ex.Code, ex.Message, ex.DetailedMessage);
            else if ((ex.Code >= 20100) && (ex.Code <= 20999))
                return new SaleForceOperationException(ex.Code, ex.Message, ex.DetailedMessage);

            #endregion

            #region !-- Relay Errors --!

            else if (ex.Code == 51001L)
                return new RelayStreamAlreadyStartedException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51002L)
                return new RelayCasterNotGrantedException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51003L)
                return new RelayNoMountPointException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51004L)
                return new RelayNoClientSessionException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51005L)
                return new RelayNoServerSessionException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51006L)
                return new RelayNoNetworkException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51007L)
                return new RelayErrorCasterException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51008L)
                return new RelayNetworkErrorCasterException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51009L)
                return new RelayClientConnectionAlreadyStartedWithThisSessionException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51010L)
                return new RelayTooManyStreamsException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51011L)
                return new RelayNoGpsAttachedAtThisControllerException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51012L)
                return new RelayMountpointInUseException(ex.Code, ex.Message, ex.DetailedMessage);
            else if (ex.Code == 51013L)
                return new RelayInvalidMountpointException(ex.Code, ex.Message, ex.DetailedMessage);

            #endregion

            // Relay codes 51001–51013 are matched one by one above; any other code reaches this
            // generic result.
            return new MagnetException(ex.Code, ex.Message, ex.DetailedMessage);
        }


        /// <summary>
        /// DisconnectExistingSession selects ForceLogin instead of Login2. The service's login
        /// result is copied into the model LoginInfo.
        /// </summary>
        LoginInfo ISessionProxy.PerformLogin(string Username, string Password, ServiceType RequestedServiceType, Boolean DisconnectExistingSession)
        {
            LoginInfo LI;
            using (ChannelClient<ISessionService> channel = new ChannelClient<ISessionService>(_SessionServiceChannel))
            {
                try
                {
                    ServicesContracts.LoginInfo LIDC;
                    if (DisconnectExistingSession)
                        LIDC = channel.Channel.ForceLogin(Username, Password, RequestedServiceType);
                    else
                        LIDC = channel.Channel.Login2(Username, Password, RequestedServiceType);
                    LI = new LoginInfo();
                    LI.SessionID = LIDC.SessionID;
                    LI.UserInformation = LIDC.UserInformation;
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
            }
            // The notification loops start only after the login call has succeeded and its channel
            // is disposed. An exception raised while starting them reaches the caller directly,
            // without translation.
            this.OnSuccesfullLogin(LI.SessionID);
            return LI;
        }

        /// <summary>
        /// Subclasses that override this must still start both loops, or no notifications will
        /// arrive.
        /// </summary>
        protected virtual void OnSuccesfullLogin(UInt64 SessionID)
        {
            this.BeginReceiveSessionNotification(SessionID);
            this.BeginReceiveChatNotification(SessionID);
        }

        void ISessionProxy.PerformLogout(UInt64 SessionID)
        {
            using (ChannelClient<ISessionService> channel = new ChannelClient<ISessionService>(_SessionServiceChannel))
            {
                try
                {
                    channel.Channel.Logout(SessionID);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
                // The loops are stopped only when the server accepted the logout; a failed logout
                // throws before this point and leaves them running.
                this.OnLogout();
            }
        }

        protected virtual void OnLogout()
        {
            AbortSessionCallback();
            AbortChatCallback();
        }

        /// <summary>
        /// Takes the lock so that aborting cannot interleave with a receive completing. Errors from
        /// Abort are ignored, and the field is always cleared, so the next Begin starts from a
        /// fresh client.
        /// </summary>
        private void AbortChatCallback()
        {
            lock (_ChatServiceCallbackLocker)
            {
                if (_ChatServiceCallback == null) return;
                try
                {
                    _ChatServiceCallback.Abort();
                }
                catch { }
                _ChatServiceCallback = null;
            }
        }

        /// <summary>
        /// Same rule as AbortChatCallback, applied to the session loop under its own lock.
        /// </summary>
        private void AbortSessionCallback()
        {
            lock (_SessionServiceCallbackLocker)
            {
                if (_SessionServiceCallback == null) return;
                try
                {
                    _SessionServiceCallback.Abort();
                }
                catch
                {
                    _SessionServiceCallback = null;
                }
                _SessionServiceCallback = null;
            }
        }

        /// <summary>
        /// Plain request call that keeps the session alive. Failures are translated like every
        /// other session call.
        /// </summary>
        void ISessionProxy.SendSessionHeartbeat(UInt64 SessionID)
        {
            using (ChannelClient<ISessionService> channel = new ChannelClient<ISessionService>(_SessionServiceChannel))
            {
                try
                {
                    channel.Channel.KeepSessionAlive(SessionID);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }

            }
        }


        /// <summary>
        /// The service's user array is returned as is, with no conversion.
        /// </summary>
        Magnet.BasicServicesModel.UserInfo[] ISessionProxy.GetUsersInfo(UInt64 SessionID)
        {
            using (ChannelClient<ISessionService> channel = new ChannelClient<ISessionService>(_SessionServiceChannel))
            {
                try
                {
                    return channel.Channel.GetUsers(SessionID);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }

            }
        }
        public BasicServicesModel.CompanyInfo GetCompanyInformation(UInt64 SessionID)
        {
            using (ChannelClient<ISessionService> channel = new ChannelClient<ISessionService>(_SessionServiceChannel))
            {
                try
                {
                    return channel.Channel.GetCompanyInformation(SessionID);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }

            }
        }

        public BasicServicesModel.CompanyInfoEx GetCompanyInformationEx(UInt64 SessionID)
        {
            using (ChannelClient<ISessionService> channel = new ChannelClient<ISessionService>(_SessionServiceChannel))
            {
                try
                {
                    return channel.Channel.GetCompanyInformationEx(SessionID);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }

            }
        }

        /// <summary>
        /// Both out values are set only when the call succeeds; on failure a translated exception
        /// is thrown instead.
        /// </summary>
        public void GetStorageInformation(UInt64 SessionID, out UInt64 TotalQuota, out UInt64 UsedQuota)
        {
            using (ChannelClient<ISessionService> channel = new ChannelClient<ISessionService>(_SessionServiceChannel))
            {
                try
                {
                    StorageInfo stats = channel.Channel.GetStorageInformation(SessionID);
                    TotalQuota = stats.TotalQuota;
                    UsedQuota = stats.UsedQuota;
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }

            }
        }

        #endregion

        #region ChatProxy Members


        /// <summary>
        /// Returns the value the service gives for the sent message, passed through unchanged.
        /// </summary>
        public ulong Say(ulong SessionID, ulong ChatID, string msg)
        {
            using (ChannelClient<IChatService> channel = new ChannelClient<IChatService>(_ChatServiceChannel))
            {
                try
                {
                    return channel.Channel.Say(SessionID, ChatID, msg);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
            }
        }

        /// <summary>
        /// Unlike most calls here, this call and the three below have no try/catch, so WCF
        /// exceptions reach the caller untranslated and the channel is not aborted first.
        /// </summary>
        public void MarkMsgAsRead(UInt64 SessionID, UInt64 MessageID)
        {
            using (ChannelClient<IChatService> channel = new ChannelClient<IChatService>(_ChatServiceChannel))
            {
                channel.Channel.MarkMsgAsRead(SessionID, MessageID);
            }
        }

        public UInt32 GetUnreadChatMsgCount(UInt64 SessionID)
        {
            using (ChannelClient<IChatService> channel = new ChannelClient<IChatService>(_ChatServiceChannel))
            {
                return channel.Channel.GetUnreadChatMsgCount(SessionID);
            }
        }

        public ChatMessageNotification[] GetUnreadChatMessages(UInt64 SessionID)
        {
            using (ChannelClient<IChatService> channel = new ChannelClient<IChatService>(_ChatServiceChannel))
            {
                ChatMessageNotificationDataContract[] Messages = channel.Channel.GetUnreadChatMessages(SessionID);
                // The result array has the same length and order as the contracts returned; each
                // element is converted by GetChatMessageNotif.
                ChatMessageNotification[] Notifications = new ChatMessageNotification[Messages.Length];
                for (int i = 0; i < Messages.Length; i++)
                {
                    Notifications[i] = GetChatMessageNotif(Messages[i]);
                }
                return Notifications;
            }
        }

        public void LeaveChat(UInt64 SessionID, UInt64 ChatID)
        {
            using (ChannelClient<IChatService> channel = new ChannelClient<IChatService>(_ChatServiceChannel))
            {
                channel.Channel.LeaveChat(SessionID, ChatID);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The public .NET dispose method that will be called automatically by using statement
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Cleanup has already run, so the finalizer is suppressed and Dispose(false) will not
            // run again.
            GC.SuppressFinalize(this);
        }

        #endregion


        #region FileTransferProxy Members

        /// <summary>
        /// Builds one upload request for all files, addressed to each distinct inbox. A null
        /// argument throws inside the try, so it too is reported as a MagnetException with code -1.
        /// </summary>
        public void UploadFiles(UInt64 SessionID, MagnetFile[] Files, Inbox[] DestinationInboxes)
        {
            using (ChannelClient<IFileTransferService> channel = new ChannelClient<IFileTransferService>(_FileTransferServiceChannel))
            {
                try
                {
                    List<UInt64> DestID = new List<UInt64>();
                    foreach (Inbox I in DestinationInboxes)
                    {
                        // Duplicate inbox IDs are removed while first-seen order is kept; for
                        // example, inboxes with IDs 5, 7 and 5 give the destination list [5, 7].
                        if (!DestID.Exists(delegate(UInt64 IDExisting) { return IDExisting == I.ID; }))
                            DestID.Add(I.ID);
                    }
                    UploadMultiFileTrasferInfo Info = new UploadMultiFileTrasferInfo(SessionID, DestID.ToArray());
                    foreach (MagnetFile F in Files)
                    {
                        // Each file's stream goes into the request together with its name; the
                        // streams are read when UploadFiles sends the request.
                        Info.AddFile(new FileTrasferInfo(F.Name), F.FileStream);
                    }
                    channel.Channel.UploadFiles(Info);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
            }
        }

        public void UploadTechInfo(UInt64 SessionID, MagnetFile file, DumpType type)
        {
            using (ChannelClient<IFileTransferService> channel = new ChannelClient<IFileTransferService>(_FileTransferServiceChannel))
            {
                try
                {
                    // Technical uploads carry one file and a dump type, and no destination
                    // inboxes.
                    UploadMultiFileTrasferInfoTech Info = new UploadMultiFileTrasferInfoTech(SessionID);
                    Info.DumpType = type;
                    Info.AddFile(new FileTrasferInfo(file.Name), file.FileStream);
                    channel.Channel.UploadTechInfo(Info);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
            }
        }

        public MagnetFileInfo[] ListFiles(UInt64 SessionID, Inbox Inbox)
        {
            using (ChannelClient<IFileTransferService> channel = new ChannelClient<IFileTransferService>(_FileTransferServiceChannel))
            {
                try
                {
                    // Only the inbox ID is sent to the service, not the whole Inbox object.
                    return channel.Channel.ListFiles(SessionID, Inbox.ID);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
            }
        }

        public MagnetFile DownloadFile(UInt64 SessionID, UInt64 FileID)
        {
            using (ChannelClient<IFileTransferService> channel = new ChannelClient<IFileTransferService>(_FileTransferServiceChannel))
            {
                try
                {
                    DownloadFileRequest Info = new DownloadFileRequest();
                    Info.SessionID = SessionID;
                    Info.FileIdentifier = FileID;
                    DownloadFileInfo Download = channel.Channel.DownloadFiles(Info);
                    // The result wraps the service's stream together with its reported length and
                    // file name, so the caller reads the file content from that stream.
                    return new MagnetFile(Download.FilesStream, Download.Length, Download.FileName);
                }
                catch (Exception ex)
                {
                    channel.Abort();
                    throw GetMagnetException(ex);
                }
            }
        }

        #endregion

        #region IProxyInformation Members

        /// <summary>
        /// A fixed label that identifies this proxy kind; subclasses can override it.
        /// </summary>
        public virtual string GetProxyType()
        {
            return "WCF Basic";
        }

        public string GetServerName()
        {
            string url = string.Empty;

            String CfgFile = this.GetConfigFile();

            StreamReader sr = null;

            try
            {
                sr = new StreamReader(CfgFile);
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading the configuration never fetches external DTDs or
                // entities.
                doc.XmlResolver = null;
                doc.Load(sr);

                if (doc.GetElementsByTagName("endpoint") != null)
                {
                    // Only the first endpoint element is used. If it is missing, this line throws,
                    // and the catch below returns the exception message.
                    url = doc.GetElementsByTagName("endpoint").Item(0).Attributes["address"].Value;
                    // If the address has no "/MagnetWS", IndexOf returns -1, Remove throws, and
                    // the catch returns the error text.
                    url = url.Remove(url.IndexOf("/MagnetWS"));

                }

                else
                    url = sr.ReadToEnd();

            }
            catch (Exception ex)
            {
                url = ex.Message;
            }

            // The reader is closed on both the success path and the error path, because the catch
            // never rethrows.
            if (sr != null)
                sr.Close();

            return url;
        }

        #endregion
    }
}
