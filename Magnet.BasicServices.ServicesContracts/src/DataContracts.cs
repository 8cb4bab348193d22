/*
 * Serializable types that the services return: the fault detail, the login and storage results,
 * and two families of notifications. Each notification base lists its derived types with
 * KnownType, so an operation declared to return the base can send any derived instance. Each Ex
 * variant adds a UTCTimestamp member next to the inherited Timestamp.
 */
using System;
using System.Runtime.Serialization;
using Magnet.BasicServicesModel;

namespace Magnet.BasicServices.ServicesContracts
{
    /// <summary>
    /// Fault detail of every operation; the client maps Exception.Code to a typed exception.
    /// </summary>
    [DataContract]
    public class MagnetFault
    {
        [DataMember]
        public MagnetException Exception;
    }

    /// <summary>
    /// This is the wire form of a login result. The proxy layer has a separate LoginInfo class with
    /// the same two fields.
    /// </summary>
    [DataContract]
    public class LoginInfo
    {
        [DataMember]
        public ulong SessionID;
        [DataMember]
        public UserInfo UserInformation;
    }

    /// <summary>
    /// Storage quota and use of the company, in bytes.
    /// </summary>
    [DataContract]
    public class StorageInfo
    {
        [DataMember]
        public ulong TotalQuota;
        [DataMember]
        public ulong UsedQuota;
    }

    /// <summary>
    /// This class carries no members, so a receiver tells notifications apart only by their runtime
    /// type.
    /// </summary>
    [DataContract]
    [KnownType(typeof(UserSatusNotificationDataContract))]
    [KnownType(typeof(UserSatusNotificationDataContractEx))]
    public class SessionNotificationDataContract
    {
    }

    /// <summary>
    /// A user logged in (Logged) or out.
    /// </summary>
    [DataContract]
    public class UserSatusNotificationDataContract : SessionNotificationDataContract
    {
        [DataMember]
        public DateTime Timestamp;
        [DataMember]
        public string UserLogin;
        [DataMember]
        public ServiceType UserServiceType;
        [DataMember]
        public bool Logged;
    }

    [DataContract]
    public class UserSatusNotificationDataContractEx : UserSatusNotificationDataContract
    {
        [DataMember]
        public DateTime UTCTimestamp;
    }

    /// <summary>
    /// ChatID and Timestamp are shared by all chat notifications. Every derived type has to be
    /// listed here to be accepted where this base is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ChatMessageNotificationDataContract))]
    [KnownType(typeof(ChatMessageNotificationDataContractEx))]
    [KnownType(typeof(ChatClosedNotificationDataContract))]
    [KnownType(typeof(ChatClosedNotificationDataContractEx))]
    [KnownType(typeof(UserChatStatusNotificationDataContract))]
    [KnownType(typeof(UserChatStatusNotificationDataContractEx))]
    public class ChatNotificationDataContract
    {
        [DataMember]
        public ulong ChatID;
        [DataMember]
        public DateTime Timestamp;
    }

    /// <summary>
    /// The Ex subclass is listed again, so it is also accepted where this type is the declared one.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ChatMessageNotificationDataContractEx))]
    public class ChatMessageNotificationDataContract : ChatNotificationDataContract
    {
        [DataMember]
        public string[] Attendants;
        [DataMember]
        public string Msg;
        [DataMember]
        public ulong MsgID;
    }

    [DataContract]
    public class ChatMessageNotificationDataContractEx : ChatMessageNotificationDataContract
    {
        [DataMember]
        public DateTime UTCTimestamp;
    }

    /// <summary>
    /// This class adds no members; its type alone marks the chat as closed.
    /// </summary>
    [DataContract]
    public class ChatClosedNotificationDataContract : ChatNotificationDataContract
    {
    }

    [DataContract]
    public class ChatClosedNotificationDataContractEx : ChatClosedNotificationDataContract
    {
        [DataMember]
        public DateTime UTCTimestamp;
    }

    /// <summary>
    /// A user joined or left (Joined false) a chat.
    /// </summary>
    [DataContract]
    public class UserChatStatusNotificationDataContract : ChatNotificationDataContract
    {
        [DataMember]
        public string UserLogin;
        [DataMember]
        public bool Joined;
    }

    [DataContract]
    public class UserChatStatusNotificationDataContractEx : UserChatStatusNotificationDataContract
    {
        [DataMember]
        public DateTime UTCTimestamp;
    }
}
