/*
 * Notification payloads for sessions and chats, each raised through one of the two delegates
 * below; every notification carries its time twice, as Timestamp and as UTCTimestamp.
 */
using System;

namespace Magnet.BasicServicesModel
{
    public delegate void SessionNotificationDelegate(SessionNotification Notification);
    public delegate void ChatNotificationDelegate(ChatNotification Notification);

    public class SessionNotification
    {
        public DateTime Timestamp;
        public DateTime UTCTimestamp;
    }

    /// <summary>
    /// A user came online or went offline.
    /// </summary>
    public class UserStatusNotification : SessionNotification
    {
        public SessionInfo SessionInformation;
        /// <summary>
        /// Read together with SessionInformation, which names the user and the kind of client,
        /// office or device, whose state changed.
        /// </summary>
        public bool Online;
    }

    public class ChatNotification
    {
        public ulong ChatID;
        public DateTime Timestamp;
        public DateTime UTCTimestamp;
    }

    public class ChatMessageNotification : ChatNotification
    {
        public string[] Attendants;
        public string Msg;
        public ulong MsgID;
    }

    public class ChatCloseNotification : ChatNotification
    {
    }

    /// <summary>
    /// A user joined or left a chat.
    /// </summary>
    public class UserChatStatusNotification : ChatNotification
    {
        public string UserLogin;
        /// <summary>
        /// UserLogin names who changed; ChatID from the base says which chat.
        /// </summary>
        public bool Joined;
    }
}
