/*
 * WCF service contract for a survey session. It covers registering the session's device, computer
 * and application details, passing real-time data between devices, reporting device position and
 * localization devices, and running relay client and server sessions against casters. Every
 * operation is keyed by a session ID and declares MagnetFault as its fault type. Notifications
 * reach the client through an asynchronous Begin/End receive pair whose result is a
 * SurveyNotificationDataContract or one of its known subtypes.
 */
using System;
using System.ServiceModel;
using Magnet.BasicServices.ServicesContracts;
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.ServicesContracts
{
    [ServiceContract]
    public interface ISurveyService
    {
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void SetSessionInfo(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo);
        /// <summary>
        /// Takes the same arguments as SetSessionInfo plus the operating system version.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void SetSessionInfoEx(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo, OSVersionInfo osVersionInfo);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void SendRTData(ulong SessionID, string RealTimeData);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void AckRealTimeDataStartRequest(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void AckRealTimeDataStopRequest(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void RequestRTSession(ulong SessionID, string DeviceGUID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void StopRTSession(ulong SessionID, string DeviceGUID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        ProjectConnectionDataContract[] GetProjectConnections(ulong SessionID);
        /// <summary>
        /// AsyncPattern makes WCF treat this method and EndReceiveSurveyNotification as a single
        /// operation. The End method's declared return type fixes the reply contract, so any
        /// subtype sent must be a known type of SurveyNotificationDataContract.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        [FaultContract(typeof(MagnetFault))]
        IAsyncResult BeginReceiveSurveyNotification(ulong SessionID, AsyncCallback callback, object state);
        SurveyNotificationDataContract EndReceiveSurveyNotification(IAsyncResult result);

        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void SetDeviceCurrentPos(ulong SessionID, Wgs84Position Position, DateTime AcquisitionDateTime);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void AttachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo, bool integrated);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void DetachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo);

        /// <summary>
        /// Returns an array of casters for the given position. The server-side start below returns
        /// a single caster for one data stream.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        CasterDataContract[] StartRelayClientSession(ulong SessionID, Wgs84Position Position);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        CasterDataContract StartRelayServerSession(ulong SessionID, Wgs84Position Position, DataStreamDataContract  dataStreamDataContract);
        /// <summary>
        /// Returns the data stream descriptions for the caster named by casterIdentifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        DataStreamDataContract[] GetRelayStreams(ulong SessionID, string casterIdentifier);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void StopRelayClientSession(ulong SessionID);
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void StopRelayServerSession(ulong SessionID);

        /// <summary>
        /// Takes the same argument types as StartRelayServerSession and likewise returns one
        /// caster.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        CasterDataContract InitRelayServerSession(ulong SessionID, Wgs84Position Position, DataStreamDataContract dsReq);

        [OperationContract]
        [FaultContract(typeof(MagnetFault))]
        void ActivateRelayServerSession(ulong SessionID, string mountpointName);
    }
}
