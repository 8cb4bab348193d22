// Stand-in for the Magnet enterprise server: session devices, realtime relay between an office
// session and a device session, and relay casters with their streams. All state is in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.SurveyServices.Access;
using Magnet.SurveyServices.ServicesContracts;
using Magnet.SurveyServicesModel;

namespace MagnetServer
{
    class RelayServer
    {
        public Session Owner;
        public DataStreamDataContract Stream;
        public bool Active;
    }

    partial class MagnetService : ISurveyService
    {
        readonly RelayCaster Caster = new RelayCaster
        {
            Identifier = "MAGNET", Host = "localhost", Port = 2101, FallbackHost = "localhost", FallbackPort = 2102,
            Mountpoints = new MountPoint[]
            {
                new MountPoint { Identifier = "1", Name = "MAG01", User = "relay", Password = "relay", Nmea = 1, Format = "RTCM 3" },
                new MountPoint { Identifier = "2", Name = "MAG02", User = "relay", Password = "relay", Nmea = 1, Format = "RTCM 3" }
            }
        };
        // Mount point name -> the session that holds it.
        readonly Dictionary<string, RelayServer> RelayServers = new Dictionary<string, RelayServer>();

        static ProjectConnectionDataContract Connection(Session session)
        {
            return new ProjectConnectionDataContract(session.Info, session.Device, session.Project);
        }

        /// <summary>
        /// Office sessions learn when another session's device or project changes.
        /// </summary>
        void DeviceStatus(Session session)
        {
            foreach (Session office in Sessions.Values.Where(s => s != session && s.Type == Magnet.BasicServicesModel.ServiceType.Office))
                office.SurveyQueue.Add(new DeviceStatusNotificationDataContract { ProjectConnectionData = Connection(session) });
        }

        void SetDevice(ulong SessionID, DeviceInfo deviceInfo)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                session.Device = deviceInfo;
                DeviceStatus(session);
            }
        }

        public void SetSessionInfo(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo)
        {
            SetDevice(SessionID, deviceInfo);
        }

        public void SetSessionInfoEx(ulong SessionID, DeviceInfo deviceInfo, ComputerInfo computerInfo, ApplicationInfo applicationInfo, OSVersionInfo osVersionInfo)
        {
            SetDevice(SessionID, deviceInfo);
        }

        /// <summary>
        /// The sessions that have told their device, other than the caller's.
        /// </summary>
        public ProjectConnectionDataContract[] GetProjectConnections(ulong SessionID)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                return Sessions.Values.Where(s => s != session && s.Device != null).Select(Connection).ToArray();
            }
        }

        Session GetDevice(string deviceGUID)
        {
            Session device = Sessions.Values.FirstOrDefault(s => s.Device != null && s.Device.DeviceID == deviceGUID);
            if (device == null)
                throw Fault(31001, "Device not connected.");
            return device;
        }

        /// <summary>
        /// Tells the office session that follows the device the realtime status.
        /// </summary>
        Session RealTimeStatus(Session device, RealTimeSession.SessionStatus status)
        {
            Session office = device.RealTimeOffice;
            if (office == null)
                throw Fault(31002, "No realtime session.");
            office.SurveyQueue.Add(new RealTimeSessionNotificationDataContract { DeviceGUID = device.Device.DeviceID, Status = status });
            return office;
        }

        public void RequestRTSession(ulong SessionID, string DeviceGUID)
        {
            lock (Lock)
            {
                Session office = Get(SessionID);
                Session device = GetDevice(DeviceGUID);
                device.RealTimeOffice = office;
                device.SurveyQueue.Add(new RealTimeStartRequestNotificationDataContract { SenderSessionInfo = office.Info });
                RealTimeStatus(device, RealTimeSession.SessionStatus.Starting);
            }
        }

        public void AckRealTimeDataStartRequest(ulong SessionID)
        {
            lock (Lock)
                RealTimeStatus(Get(SessionID), RealTimeSession.SessionStatus.Started);
        }

        public void SendRTData(ulong SessionID, string RealTimeData)
        {
            lock (Lock)
            {
                Session device = Get(SessionID);
                if (device.RealTimeOffice == null)
                    throw Fault(31002, "No realtime session.");
                device.RealTimeOffice.SurveyQueue.Add(new RealTimeDataNotificationDataContract { DeviceGUID = device.Device.DeviceID, RealTimeData = RealTimeData });
            }
        }

        public void StopRTSession(ulong SessionID, string DeviceGUID)
        {
            lock (Lock)
            {
                Session device = GetDevice(DeviceGUID);
                if (device.RealTimeOffice != Get(SessionID))
                    throw Fault(31002, "No realtime session.");
                device.SurveyQueue.Add(new RealTimeStopRequestNotificationDataContract());
                RealTimeStatus(device, RealTimeSession.SessionStatus.Closing);
            }
        }

        public void AckRealTimeDataStopRequest(ulong SessionID)
        {
            lock (Lock)
            {
                Session device = Get(SessionID);
                RealTimeStatus(device, RealTimeSession.SessionStatus.Closed);
                device.RealTimeOffice = null;
            }
        }

        public IAsyncResult BeginReceiveSurveyNotification(ulong SessionID, AsyncCallback callback, object state)
        {
            return Poll(Locked(SessionID).SurveyQueue, callback, state);
        }

        public SurveyNotificationDataContract EndReceiveSurveyNotification(IAsyncResult result)
        {
            return EndPoll<SurveyNotificationDataContract>(result);
        }

        public void SetDeviceCurrentPos(ulong SessionID, Wgs84Position Position, DateTime AcquisitionDateTime)
        {
            lock (Lock)
                Get(SessionID).Position = Position;
        }

        public void AttachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo, bool integrated)
        {
            lock (Lock)
                Get(SessionID).LocalizationDevice = deviceInfo;
        }

        public void DetachLocalizationDevice(ulong SessionID, DeviceInfo deviceInfo)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                if (session.LocalizationDevice == null || session.LocalizationDevice.DeviceID != deviceInfo.DeviceID)
                    throw Fault(31003, "Device not attached.");
                session.LocalizationDevice = null;
            }
        }

        /// <summary>
        /// The caster with the given mount points and the streams of its active relay servers.
        /// </summary>
        CasterDataContract CasterData(MountPoint[] mountpoints)
        {
            RelayCaster caster = new RelayCaster { Identifier = Caster.Identifier, Host = Caster.Host, Port = Caster.Port, FallbackHost = Caster.FallbackHost, FallbackPort = Caster.FallbackPort, Mountpoints = mountpoints };
            caster.DataStreams = RelayServers.Values.Where(r => r.Active).Select(r => Mapper.ConvertToRelayDataStream(r.Stream)).ToArray();
            return Mapper.ConvertToCasterDataContract(caster);
        }

        void ToRelayClients(SurveyNotificationDataContract notification)
        {
            foreach (Session session in Sessions.Values.Where(s => s.RelayClient))
                session.SurveyQueue.Add(notification);
        }

        public CasterDataContract[] StartRelayClientSession(ulong SessionID, Wgs84Position Position)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                if (session.RelayClient)
                    throw Fault(51009, "Relay client already started with this session.");
                session.RelayClient = true;
                return new CasterDataContract[] { CasterData(Caster.Mountpoints) };
            }
        }

        public void StopRelayClientSession(ulong SessionID)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                if (!session.RelayClient)
                    throw Fault(51004, "No relay client session.");
                session.RelayClient = false;
            }
        }

        /// <summary>
        /// Gives the session a free mount point for its stream; it serves once activated.
        /// </summary>
        CasterDataContract InitRelayServer(Session session, DataStreamDataContract stream)
        {
            if (session.LocalizationDevice == null)
                throw Fault(51011, "No GPS attached at this controller.");
            if (session.RelayMountpoint != null)
                throw Fault(51001, "Relay stream already started.");
            MountPoint mountpoint = Caster.Mountpoints.FirstOrDefault(m => !RelayServers.ContainsKey(m.Name));
            if (mountpoint == null)
                throw Fault(51003, "No mount point.");
            stream.Mountpoint = mountpoint.Name;
            RelayServers[mountpoint.Name] = new RelayServer { Owner = session, Stream = stream };
            session.RelayMountpoint = mountpoint.Name;
            return CasterData(new MountPoint[] { mountpoint });
        }

        void ActivateRelayServer(Session session, string mountpointName)
        {
            RelayServer server;
            if (!RelayServers.TryGetValue(mountpointName ?? "", out server))
                throw Fault(51013, "Invalid mount point.");
            if (server.Owner != session || server.Active)
                throw Fault(51012, "Mount point in use.");
            server.Active = true;
            ToRelayClients(new RelayServerSessionStartedNotificationDataContract { Caster = CasterData(Caster.Mountpoints) });
        }

        public CasterDataContract StartRelayServerSession(ulong SessionID, Wgs84Position Position, DataStreamDataContract dataStreamDataContract)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                CasterDataContract caster = InitRelayServer(session, dataStreamDataContract);
                ActivateRelayServer(session, session.RelayMountpoint);
                return caster;
            }
        }

        public CasterDataContract InitRelayServerSession(ulong SessionID, Wgs84Position Position, DataStreamDataContract dsReq)
        {
            lock (Lock)
                return InitRelayServer(Get(SessionID), dsReq);
        }

        public void ActivateRelayServerSession(ulong SessionID, string mountpointName)
        {
            lock (Lock)
                ActivateRelayServer(Get(SessionID), mountpointName);
        }

        public void StopRelayServerSession(ulong SessionID)
        {
            lock (Lock)
            {
                Session session = Get(SessionID);
                if (session.RelayMountpoint == null)
                    throw Fault(51005, "No relay server session.");
                RelayServers.Remove(session.RelayMountpoint);
                session.RelayMountpoint = null;
                ToRelayClients(new RelayServerSessionEndedNotificationDataContract { Caster = CasterData(Caster.Mountpoints) });
            }
        }

        public DataStreamDataContract[] GetRelayStreams(ulong SessionID, string casterIdentifier)
        {
            lock (Lock)
            {
                Get(SessionID);
                if (casterIdentifier != Caster.Identifier)
                    throw Fault(51002, "Caster not granted.");
                return CasterData(Caster.Mountpoints).DataStreams;
            }
        }
    }
}
