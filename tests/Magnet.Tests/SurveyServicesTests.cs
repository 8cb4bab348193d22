/*
 * Exercises the survey services of the shared server process. It covers projects whose membership
 * is changed from the server console, device connections seen by the office, real-time data
 * relayed from a device to an office, relay client and server sessions with their mountpoints, the
 * proxy's mapping of server error codes to exception types, and a Mapper round trip of relay
 * casters. Most tests pair an office Client with a device Client and assert on the notifications
 * each one receives, so the sequence of Next calls encodes the order in which the server must send
 * them.
 */
using System;
using System.Linq;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Access;
using Magnet.SurveyServices.Proxy;
using Magnet.SurveyServices.Proxy.WCF;
using Magnet.SurveyServices.ServicesContracts;
using Magnet.SurveyServicesModel;
using Xunit;

namespace Magnet.Tests
{
    [Collection("server")]
    public class SurveyServicesTests
    {
        /// <summary>
        /// This is the collection's single fixture, injected by xUnit; it is used to type commands
        /// on the server console.
        /// </summary>
        readonly ServerFixture Server;
        /// <summary>
        /// Its second argument, GUID-1, is the device ID that the office later sees and addresses.
        /// </summary>
        static readonly DeviceInfo Device = new DeviceInfo("Rover", "GUID-1", "SN1", "Model", "GNSS", "1.0", "A");
        static readonly Wgs84Position Here = new Wgs84Position(45.5, 9.2);

        public SurveyServicesTests(ServerFixture server)
        {
            Server = server;
        }

        /// <summary>
        /// A new instance is built on each call, so sessions and the round-trip test that changes
        /// fields never share one object.
        /// </summary>
        static RelayDataStream Stream()
        {
            return new RelayDataStream { Identifier = "BASE1", Format = "RTCM 3", Position = Here };
        }

        [Fact]
        public void ProjectsAreCreatedListedOpenedAndFollowedByTheirMembers()
        {
            using (Client office = new Client("office"))
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            {
                ProxyProject project = office.Proxy.CreateProject(office.Session, "Bridge");
                // The creator receives the created notice for its own project.
                Assert.Equal("Bridge", office.Next<ProjectCreatedNotification>().Project.Name);
                Assert.Contains(office.Proxy.GetProjects(office.Session), p => p.ProjectID == project.ProjectID && p.ProjectInboxID == project.ProjectInboxID);
                // The creator is the only member, so the surveyor cannot open the project until
                // the console adds them.
                Assert.Equal("office", office.Proxy.GetProjectUsers(office.Session, project.ProjectID).Single().UserLogin);
                Assert.Equal(project.ProjectID, office.Proxy.OpenProject(office.Session, project.ProjectID).ProjectID);
                Assert.Throws<DataManagerException>(() => surveyor.Proxy.OpenProject(surveyor.Session, project.ProjectID));

                // The console command takes the form: add, then the project ID, then the login;
                // the added member is notified.
                Server.Type("add " + project.ProjectID + " surveyor");
                UserAddedToProjectNotification added = surveyor.Next<UserAddedToProjectNotification>();
                Assert.Equal(new object[] { project.ProjectID, "surveyor" }, new object[] { added.Project.ProjectID, added.ProjectMember.UserLogin });
                Assert.Equal(project.ProjectID, surveyor.Proxy.OpenProject(surveyor.Session, project.ProjectID).ProjectID);
                Server.Type("remove " + project.ProjectID + " surveyor");
                // The office sees the removal with the same member inbox that the addition
                // reported.
                Assert.Equal(added.ProjectMember.InboxID, office.Next<UserRemovedFromProjectNotification>().ProjectMember.InboxID);
                Server.Type("delete " + project.ProjectID);
                Assert.Equal(project.ProjectID, office.Next<ProjectDeletedNotification>().Project.ProjectID);
                // After the console delete, the project no longer appears in the office's list.
                Assert.DoesNotContain(office.Proxy.GetProjects(office.Session), p => p.ProjectID == project.ProjectID);
            }
        }

        [Fact]
        public void OfficeSeesTheDeviceAndProjectOfEachConnection()
        {
            using (Client office = new Client("office"))
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            {
                // Reporting session info that includes a device makes the office receive a device
                // status notice naming that device.
                surveyor.Proxy.SetSessionInfo(surveyor.Session, Device, new ComputerInfo("PC", "Tablet", "1"), new ApplicationInfo("Field", "2.0"), new OSVersionInfo());
                Assert.Equal("GUID-1", office.Next<DeviceStatusNotification>().ProjectConnectionData.ConnectedDevice.DeviceID);
                ProxyProject project = surveyor.Proxy.CreateProject(surveyor.Session, "Road");
                surveyor.Proxy.OpenProject(surveyor.Session, project.ProjectID);
                // The filter skips any status notice sent before the project was opened, since
                // such a notice carries no connected project.
                DeviceStatusNotification opened = office.Next<DeviceStatusNotification>(n => n.ProjectConnectionData.ConnectedProject != null);
                Assert.Equal("Road", opened.ProjectConnectionData.ConnectedProject.Name);
                // Exactly one connection is expected: the surveyor's, with its device and the
                // opened project's inbox.
                ProxyProjectConnection connection = office.Proxy.GetProjectConnections(office.Session).Single();
                Assert.Equal(new object[] { "surveyor", "GUID-1", project.ProjectInboxID }, new object[] { connection.UserSession.UserLogin, connection.ConnectedDevice.DeviceID, connection.ConnectedProject.ProjectInboxID });
            }
        }

        [Fact]
        public void RealTimeDataIsRelayedFromTheDeviceToTheOfficeThatAskedForIt()
        {
            using (Client office = new Client("office"))
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            {
                surveyor.Proxy.SetSessionInfo(surveyor.Session, Device, new ComputerInfo(), new ApplicationInfo());
                // Before any request, both an unknown device ID and a send without a real-time
                // session are refused.
                Assert.Throws<DeviceManagerException>(() => office.Proxy.RequestRTSession(office.Session, "GUID-X"));
                Assert.Throws<DeviceManagerException>(() => surveyor.Proxy.SendRTData(surveyor.Session, "<rt/>"));
                // The handshake runs request, device ack, data, stop, device ack. Each Next on
                // status notices takes the next one, so the asserts fix the sequence Starting,
                // Started, Closing, Closed.
                office.Proxy.RequestRTSession(office.Session, "GUID-1");
                Assert.Equal("office", surveyor.Next<RealTimeStartRequestNotification>().SenderSessionInfo.UserLogin);
                Assert.Equal(RealTimeSession.SessionStatus.Starting, office.Next<RealTimeStatusNotification>().Status);
                surveyor.Proxy.AckRealTimeDataStartRequest(surveyor.Session);
                Assert.Equal(RealTimeSession.SessionStatus.Started, office.Next<RealTimeStatusNotification>().Status);
                surveyor.Proxy.SendRTData(surveyor.Session, "<rt/>");
                RealTimeDataNotification data = office.Next<RealTimeDataNotification>();
                Assert.Equal(new[] { "GUID-1", "<rt/>" }, new[] { data.DeviceGUID, data.RealTimeData });
                office.Proxy.StopRTSession(office.Session, "GUID-1");
                // This notice is consumed only to prove that the stop request reached the device;
                // Next throws on timeout.
                surveyor.Next<RealTimeStopRequestNotification>();
                Assert.Equal(RealTimeSession.SessionStatus.Closing, office.Next<RealTimeStatusNotification>().Status);
                surveyor.Proxy.AckRealTimeDataStopRequest(surveyor.Session);
                RealTimeStatusNotification closed = office.Next<RealTimeStatusNotification>();
                Assert.Equal(new object[] { "GUID-1", RealTimeSession.SessionStatus.Closed }, new object[] { closed.DeviceGUID, closed.Status });
            }
        }

        [Fact]
        public void LocalizationDeviceMustBeAttachedToDetachItOrServeARelayStream()
        {
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            {
                // A reported position alone attaches no localization device, so starting the relay
                // server is refused.
                surveyor.Proxy.SetDeviceCurrentPos(surveyor.Session, Here, DateTime.Now);
                Assert.Throws<RelayNoGpsAttachedAtThisControllerException>(() => surveyor.Proxy.StartRelayServerSession(surveyor.Session, Here, Stream()));
                surveyor.Proxy.AttachLocalizationDevice(surveyor.Session, Device, true);
                surveyor.Proxy.DetachLocalizationDevice(surveyor.Session, Device);
                // A second detach of the same device fails because the device is no longer
                // attached.
                Assert.Throws<DeviceManagerException>(() => surveyor.Proxy.DetachLocalizationDevice(surveyor.Session, Device));
            }
        }

        [Fact]
        public void RelayClientSessionGetsTheCastersOnce()
        {
            using (Client office = new Client("office"))
            {
                // The single caster returned lists MAG01 and then MAG02.
                RelayCaster caster = office.Proxy.StartRelayClientSession(office.Session, Here).Single();
                Assert.Equal(new[] { "MAG01", "MAG02" }, caster.Mountpoints.Select(m => m.Name));
                // Only one relay client session is allowed per login session: a second start
                // throws, and so does a second stop.
                Assert.Throws<RelayClientConnectionAlreadyStartedWithThisSessionException>(() => office.Proxy.StartRelayClientSession(office.Session, Here));
                office.Proxy.StopRelayClientSession(office.Session);
                Assert.Throws<RelayNoClientSessionException>(() => office.Proxy.StopRelayClientSession(office.Session));
            }
        }

        [Fact]
        public void RelayServerStreamIsAnnouncedToRelayClientsAndListed()
        {
            using (Client office = new Client("office"))
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            {
                // The office opens a relay client session before the device starts its stream, and
                // then receives the started and ended notices below.
                office.Proxy.StartRelayClientSession(office.Session, Here);
                surveyor.Proxy.AttachLocalizationDevice(surveyor.Session, Device, true);
                // The returned caster holds exactly one mountpoint, the one assigned to this
                // stream.
                string mountpoint = surveyor.Proxy.StartRelayServerSession(surveyor.Session, Here, Stream()).Mountpoints.Single().Name;
                Assert.Equal("BASE1", office.Next<RelayServerSessionStartedNotification>().RelayCaster.DataStreams.Single().Identifier);
                // Streams are listed per caster identifier; "MAGNET" is granted to the office,
                // while "OTHER" is refused.
                RelayDataStream listed = office.Proxy.GetRelayStreams(office.Session, "MAGNET").Single();
                Assert.Equal(new object[] { mountpoint, 45.5 }, new object[] { listed.Mountpoint, listed.Position.Latitude });
                Assert.Throws<RelayCasterNotGrantedException>(() => office.Proxy.GetRelayStreams(office.Session, "OTHER"));
                Assert.Throws<RelayStreamAlreadyStartedException>(() => surveyor.Proxy.StartRelayServerSession(surveyor.Session, Here, Stream()));
                surveyor.Proxy.StopRelayServerSession(surveyor.Session);
                // The ended notice carries the caster with no streams left.
                Assert.Empty(office.Next<RelayServerSessionEndedNotification>().RelayCaster.DataStreams);
                Assert.Throws<RelayNoServerSessionException>(() => surveyor.Proxy.StopRelayServerSession(surveyor.Session));
            }
        }

        [Fact]
        public void RelayServerInTwoStepsActivatesOnlyItsOwnMountPoint()
        {
            using (Client office = new Client("office"))
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            {
                office.Proxy.AttachLocalizationDevice(office.Session, Device, true);
                surveyor.Proxy.AttachLocalizationDevice(surveyor.Session, Device, true);
                // Init reserves a mountpoint without activating it. The two sessions get different
                // names, and with both reserved, a third init by admin finds none free.
                string mine = surveyor.Proxy.InitRelayServerSession(surveyor.Session, Here, Stream()).Mountpoints.Single().Name;
                string theirs = office.Proxy.InitRelayServerSession(office.Session, Here, Stream()).Mountpoints.Single().Name;
                using (Client admin = new Client("admin"))
                {
                    admin.Proxy.AttachLocalizationDevice(admin.Session, Device, true);
                    Assert.Throws<RelayNoMountPointException>(() => admin.Proxy.InitRelayServerSession(admin.Session, Here, Stream()));
                }
                // Activation accepts only the session's own reserved mountpoint: an unknown name
                // is invalid, and the office's reservation is already in use.
                Assert.Throws<RelayInvalidMountpointException>(() => surveyor.Proxy.ActivateRelayServerSession(surveyor.Session, "NONE"));
                Assert.Throws<RelayMountpointInUseException>(() => surveyor.Proxy.ActivateRelayServerSession(surveyor.Session, theirs));
                surveyor.Proxy.ActivateRelayServerSession(surveyor.Session, mine);
                // Only the activated stream is listed; the office's reserved but unactivated one
                // is not.
                Assert.Equal(mine, office.Proxy.GetRelayStreams(office.Session, "MAGNET").Single().Mountpoint);
                surveyor.Proxy.StopRelayServerSession(surveyor.Session);
                // The office's session is stopped as well, even though it was never activated.
                office.Proxy.StopRelayServerSession(office.Session);
            }
        }

        /// <summary>
        /// This subclass exposes the proxy's protected error mappers to the tests.
        /// </summary>
        class MappingProxy : SurveyWCFServiceProxy
        {
            public MagnetException Map(long code)
            {
                // Builds a server error with the given code, message "m" and detail "d", then maps
                // it.
                return GetTypedMagnetException(new MagnetException(code, "m", "d"));
            }

            public MagnetException Map(Exception e)
            {
                return GetMagnetException(e);
            }
        }

        /// <summary>
        /// The cases sit on range edges: 20099 and 20100 map to different types, as do 30999 and
        /// 31000, and 51014 falls back to MagnetException. Assert.IsType needs the exact type, so a
        /// derived type would fail.
        /// </summary>
        [Theory]
        [InlineData(-2L, typeof(NotLoggedException))]
        [InlineData(-3L, typeof(SessionTerminatedException))]
        [InlineData(500L, typeof(ServerInternalErrorException))]
        [InlineData(1500L, typeof(ParameterException))]
        [InlineData(11000L, typeof(SessionException))]
        [InlineData(20099L, typeof(SaleForceAccessException))]
        [InlineData(20100L, typeof(SaleForceOperationException))]
        [InlineData(30999L, typeof(DataManagerException))]
        [InlineData(31000L, typeof(DeviceManagerException))]
        [InlineData(51006L, typeof(RelayNoNetworkException))]
        [InlineData(51007L, typeof(RelayErrorCasterException))]
        [InlineData(51008L, typeof(RelayNetworkErrorCasterException))]
        [InlineData(51010L, typeof(RelayTooManyStreamsException))]
        [InlineData(51014L, typeof(MagnetException))]
        public void ServerCodesMapToTypedExceptions(long code, Type expected)
        {
            using (MappingProxy proxy = new MappingProxy())
            {
                MagnetException e = proxy.Map(code);
                Assert.IsType(expected, e);
                // For server codes above zero, the mapped exception keeps the code, message and
                // detail.
                if (code > 0)
                    Assert.Equal(new object[] { code, "m", "d" }, new object[] { e.Code, e.Message, e.DetailedMessage });
            }
        }

        [Fact]
        public void ClientFailuresMapToTimeoutOrMinusOne()
        {
            using (MappingProxy proxy = new MappingProxy())
            {
                // A client-side TimeoutException becomes the communication-timeout type; any other
                // exception becomes a MagnetException with code -1 and the original message.
                Assert.IsType<MagnetCommunicationTimeoutException>(proxy.Map(new TimeoutException("late")));
                MagnetException other = proxy.Map(new InvalidOperationException("broken"));
                Assert.Equal(new object[] { -1L, "broken" }, new object[] { other.Code, other.Message });
            }
        }

        [Fact]
        public void MapperRoundTripKeepsEveryCasterField()
        {
            // Every field gets a non-default value that differs from the others, so a field
            // dropped or swapped by either conversion fails an assert.
            RelayDataStream stream = Stream();
            stream.Authentication = AuthenticationType.B;
            stream.Fee = FeeType.Y;
            stream.CorrectionDataAge = 7;
            RelayCaster caster = new RelayCaster { Identifier = "C", Host = "h", Port = 1, FallbackHost = "f", FallbackPort = 2, Mountpoints = new[] { new MountPoint { Identifier = "i", Name = "n", User = "u", Password = "p", Nmea = 3, Format = "x" } }, DataStreams = new[] { stream } };
            RelayCaster back = Mapper.ConvertToRelayCaster(Mapper.ConvertToCasterDataContract(caster));
            // Object arrays compare element by element with Equals, and a boxed int never equals a
            // boxed uint, so the ports must come back as uint (1u, 2u).
            Assert.Equal(new object[] { "C", "h", 1u, "f", 2u }, new object[] { back.Identifier, back.Host, back.Port, back.FallbackHost, back.FallbackPort });
            MountPoint m = back.Mountpoints.Single();
            Assert.Equal(new object[] { "i", "n", "u", "p", 3u, "x" }, new object[] { m.Identifier, m.Name, m.User, m.Password, m.Nmea, m.Format });
            RelayDataStream s = back.DataStreams.Single();
            // CorrectionDataAge must come back as a long (7L), and Position must equal Here.
            Assert.Equal(new object[] { "BASE1", "RTCM 3", AuthenticationType.B, FeeType.Y, 7L, Here }, new object[] { s.Identifier, s.Format, s.Authentication, s.Fee, s.CorrectionDataAge, s.Position });
            // A caster without streams converts back with an empty stream array rather than null.
            caster.DataStreams = null;
            Assert.Empty(Mapper.ConvertToRelayCaster(Mapper.ConvertToCasterDataContract(caster)).DataStreams);
        }
    }
}
