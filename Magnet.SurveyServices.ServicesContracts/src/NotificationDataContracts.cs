/*
 * Data contracts for the notifications returned by EndReceiveSurveyNotification.
 * SurveyNotificationDataContract is an empty base type. The KnownType attributes on it and on
 * RealTimeNotificationDataContract name the derived types the data contract serializer may accept
 * in their place. The real-time start request, stop request, data and session types derive from
 * RealTimeNotificationDataContract. The device status type and the relay server start and end
 * types derive from the base directly.
 */
using System.Runtime.Serialization;
using Magnet.SurveyServices.Access;

namespace Magnet.SurveyServices.ServicesContracts
{
    [DataContract]
    [KnownType(typeof(RealTimeDataNotificationDataContract))]
    [KnownType(typeof(DeviceStatusNotificationDataContract))]
    [KnownType(typeof(RelayServerSessionStartedNotificationDataContract))]
    [KnownType(typeof(RelayServerSessionEndedNotificationDataContract))]
    public class SurveyNotificationDataContract
    {
    }

    /// <summary>
    /// Lists the real-time subtypes so that they can travel where this type is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RealTimeStartRequestNotificationDataContract))]
    [KnownType(typeof(RealTimeStopRequestNotificationDataContract))]
    [KnownType(typeof(RealTimeDataNotificationDataContract))]
    [KnownType(typeof(RealTimeSessionNotificationDataContract))]
    public class RealTimeNotificationDataContract : SurveyNotificationDataContract
    {    
    }

    [DataContract]
    public class RealTimeStartRequestNotificationDataContract : RealTimeNotificationDataContract
    {
        /// <summary>
        /// Session info of the session that sent the start request.
        /// </summary>
        [DataMember]
        public BasicServicesModel.SessionInfo SenderSessionInfo;
    }

    [DataContract]
    public class RealTimeStopRequestNotificationDataContract : RealTimeNotificationDataContract
    {
    }

    [DataContract]
    public class RealTimeDataNotificationDataContract : RealTimeNotificationDataContract
    {
        [DataMember]
        public string DeviceGUID;
        [DataMember]
        public string RealTimeData;
    }

    [DataContract]
    public class RealTimeSessionNotificationDataContract : RealTimeNotificationDataContract
    {
        [DataMember]
        public string DeviceGUID;
        /// <summary>
        /// The status type is nested in RealTimeSession, which is why the Access namespace is
        /// imported.
        /// </summary>
        [DataMember]
        public RealTimeSession.SessionStatus Status;
    }

    [DataContract]
    public class DeviceStatusNotificationDataContract : SurveyNotificationDataContract
    {
        [DataMember]
        public ProjectConnectionDataContract ProjectConnectionData;
    }

    [DataContract]
    public class RelayServerSessionEndedNotificationDataContract : SurveyNotificationDataContract
    {
        /// <summary>
        /// The caster of the relay server session that ended.
        /// </summary>
        [DataMember]
        public CasterDataContract Caster;
    }

    [DataContract]
    public class RelayServerSessionStartedNotificationDataContract : SurveyNotificationDataContract
    {
        [DataMember]
        public CasterDataContract Caster;
    }
}
