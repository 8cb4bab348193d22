/*
 * Checks sessions, presence and chat notifications, file inboxes, storage accounting and proxy
 * configuration lookup against the server process shared through the "server" collection. Each
 * Client here logs in with force on construction and logs out on dispose, so every test opens its
 * own sessions. Notifications are asserted through Client.Next, which discards events of other
 * types, so the order of the Next calls is the order in which the server must send them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Magnet.BasicServices.Proxy.WCF;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Proxy;
using Xunit;

namespace Magnet.Tests
{
    /// <summary>
    /// xUnit creates one ServerFixture for all classes marked Collection("server"), shares it among
    /// them and runs them one after another; the storage assertion depends on that.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// A concrete Inbox that carries only an ID for the proxy calls; its ListFiles throws, so a
    /// test fails if that member is ever reached.
    /// </summary>
    class TestInbox : Inbox
    {
        public TestInbox(ulong ID) : base(ID) { }
        public override MagnetFileInfo[] ListFiles() { throw new NotSupportedException(); }
    }

    [Collection("server")]
    public class BasicServicesTests
    {
        [Fact]
        public void ForceLoginDisplacesTheEarlierSessionAndLogoutEndsIt()
        {
            using (Client first = new Client("office"))
            {
                // The first Client already holds a session for office. An unforced login is
                // refused, and so is a forced login with a wrong password.
                Assert.Throws<SessionException>(() => first.Sessions.PerformLogin("office", "office", ServiceType.Office, false));
                Assert.Throws<SessionException>(() => first.Sessions.PerformLogin("office", "wrong", ServiceType.Office, true));
                // This Client's forced login displaces the first session, whose next heartbeat
                // then reports termination instead of not-logged.
                using (Client second = new Client("office"))
                {
                    Assert.Throws<SessionTerminatedException>(() => first.Sessions.SendSessionHeartbeat(first.Session));
                    second.Sessions.SendSessionHeartbeat(second.Session);
                    second.Sessions.PerformLogout(second.Session);
                    // After an explicit logout the session is unknown, which raises a different
                    // exception from the displaced case; the later disposals swallow their failing
                    // logouts.
                    Assert.Throws<NotLoggedException>(() => second.Sessions.SendSessionHeartbeat(second.Session));
                }
            }
        }

        [Fact]
        public void SessionAnswersUsersCompanyAndStorage()
        {
            using (Client office = new Client("office"))
            {
                Assert.Contains(office.Sessions.GetUsersInfo(office.Session), u => u.Login == "surveyor" && u.FullName == "Field Surveyor");
                Assert.Equal("MagnetServer", office.Proxy.GetCompanyInformation(office.Session).Name);
                Assert.True(office.Proxy.GetCompanyInformationEx(office.Session).OfflineMessages);
                ulong total, used;
                office.Proxy.GetStorageInformation(office.Session, out total, out used);
                // Only the ordering is checked, because the used space depends on what earlier
                // tests stored on the shared server.
                Assert.True(total > used);
            }
        }

        [Fact]
        public void OthersAreToldWhenAUserComesOnlineAndGoesOffline()
        {
            using (Client office = new Client("office"))
            {
                // Logging in and disposing at once sends one online notice and one offline notice;
                // the filter skips notices about any other user, and the second match is the
                // logout.
                using (new Client("surveyor", ServiceType.Device)) { }
                UserStatusNotification on = office.Next<UserStatusNotification>(n => n.SessionInformation.UserLogin == "surveyor");
                Assert.True(on.Online);
                Assert.Equal(ServiceType.Device, on.SessionInformation.ServiceType);
                Assert.False(office.Next<UserStatusNotification>(n => n.SessionInformation.UserLogin == "surveyor").Online);
            }
        }

        [Fact]
        public void ChatMessageReachesTheOtherAttendantAndStaysUnreadUntilMarked()
        {
            using (Client office = new Client("office"))
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            {
                ulong chat = office.Proxy.CreateChat(office.Session, new string[] { "surveyor" });
                ulong msg = office.Proxy.Say(office.Session, chat, "hello");
                ChatMessageNotification said = surveyor.Next<ChatMessageNotification>();
                Assert.Equal(new object[] { chat, msg, "hello" }, new object[] { said.ChatID, said.MsgID, said.Msg });
                Assert.Contains("office", said.Attendants);
                Assert.NotEqual(default(DateTime), said.UTCTimestamp);
                // The message stays unread for the recipient until MarkMsgAsRead, after which the
                // unread list is empty.
                Assert.Equal(1u, surveyor.Proxy.GetUnreadChatMsgCount(surveyor.Session));
                Assert.Equal(msg, surveyor.Proxy.GetUnreadChatMessages(surveyor.Session).Single().MsgID);
                surveyor.Proxy.MarkMsgAsRead(surveyor.Session, msg);
                Assert.Empty(surveyor.Proxy.GetUnreadChatMessages(surveyor.Session));

                surveyor.Proxy.LeaveChat(surveyor.Session, chat);
                // Because Next discards other types, the left notice must arrive before the close
                // notice, or the next call times out.
                UserChatStatusNotification left = office.Next<UserChatStatusNotification>();
                Assert.Equal("surveyor", left.UserLogin);
                Assert.False(left.Joined);
                Assert.Equal(chat, office.Next<ChatCloseNotification>().ChatID);
            }
        }

        [Fact]
        public void UploadedFilesAreListedInEachInboxAndDownloadAsSent()
        {
            using (Client office = new Client("office"))
            {
                ProxyProject project = office.Proxy.CreateProject(office.Session, "Files");
                ulong memberInbox = office.Proxy.GetProjectUsers(office.Session, project.ProjectID).Single().InboxID;
                // The byte values cycle through 0..255 (index 256 is 0 again), so a shifted, lost
                // or repeated range fails the comparison below.
                byte[] big = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();
                MagnetFile[] files = { new MagnetFile(new MemoryStream(big), big.Length, "big.bin"), new MagnetFile(new MemoryStream(Encoding.UTF8.GetBytes("x")), 1, "note.txt") };
                Inbox projectInbox = new TestInbox(project.ProjectInboxID);
                // The project inbox appears twice among the targets, yet the listing below holds
                // each file only once.
                office.Proxy.UploadFiles(office.Session, files, new Inbox[] { projectInbox, new TestInbox(memberInbox), projectInbox });

                MagnetFileInfo[] listed = office.Proxy.ListFiles(office.Session, projectInbox);
                // The listing splits "big.bin" into Name "big" and Extension "bin"; joining and
                // sorting makes the check independent of listing order.
                Assert.Equal(new[] { "big.bin", "note.txt" }, listed.Select(f => f.Name + "." + f.Extension).OrderBy(n => n));
                Assert.Equal(2, office.Proxy.ListFiles(office.Session, new TestInbox(memberInbox)).Length);
                MagnetFile down = office.Proxy.DownloadFile(office.Session, listed.Single(f => f.Name == "big").ID);
                MemoryStream read = new MemoryStream();
                down.FileStream.CopyTo(read);
                Assert.Equal("big.bin", down.Name);
                Assert.Equal(big, read.ToArray());
                // An inbox ID that was never created is rejected with DataManagerException.
                Assert.Throws<DataManagerException>(() => office.Proxy.ListFiles(office.Session, new TestInbox(999999)));
            }
        }

        [Fact]
        public void TechDumpCountsInTheStorageUsed()
        {
            using (Client office = new Client("office"))
            {
                ulong total, before, after;
                office.Proxy.GetStorageInformation(office.Session, out total, out before);
                office.Proxy.UploadTechInfo(office.Session, new MagnetFile(new MemoryStream(new byte[1234]), 1234, "crash.dmp"), DumpType.Crash);
                office.Proxy.GetStorageInformation(office.Session, out total, out after);
                // Used space must grow by exactly the dump's 1234 bytes, which holds only while
                // nothing else stores at the same time.
                Assert.Equal(before + 1234, after);
            }
        }

        [Fact]
        public void ServerNameComesFromTheConfig()
        {
            // The default constructor reads its configuration; the expected address carries the
            // port that ServerFixture starts the server on.
            using (Magnet.SurveyServices.Proxy.WCF.SurveyWCFServiceProxy proxy = new Magnet.SurveyServices.Proxy.WCF.SurveyWCFServiceProxy())
                Assert.Equal("http://127.0.0.1:8731", proxy.GetServerName());
        }

        [Fact]
        public void BasicProxyReadsTheConfigBesideItsAssembly()
        {
            string config = Path.Combine(ServerFixture.Dir, "Magnet.BasicServices.Proxy.WCF.dll.config");
            // Without its own config file beside the assembly, the constructor fails with code
            // 60002.
            Assert.Equal(60002L, Assert.Throws<MagnetClientException>(() => new MagnetWCFServiceProxy()).Code);
            // Copying the other proxy's config under this proxy's file name lets construction
            // succeed; the finally block removes the copy so the missing-file case still holds
            // afterwards.
            File.Copy(Path.Combine(ServerFixture.Dir, "Magnet.SurveyServices.Proxy.WCF.dll.config"), config);
            try
            {
                // The admin session comes from a Client's proxy and is then used from a second,
                // separate proxy instance.
                using (Client admin = new Client("admin"))
                using (MagnetWCFServiceProxy proxy = new MagnetWCFServiceProxy())
                    Assert.NotEmpty(((Magnet.BasicServices.Proxy.ISessionProxy)proxy).GetUsersInfo(admin.Session));
            }
            finally { File.Delete(config); }
        }
    }
}
