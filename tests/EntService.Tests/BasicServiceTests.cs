/*
 * Drives each dialog and job of BasicService through the Host helper. The helper opens a dialog,
 * acts out words such as LoginEdit=office or OKButton1, and queues the events the service raises,
 * so a test takes them in order with Next. Tests share the server collection fixture, and use
 * Client objects as other users or devices that receive notifications and answer them. NewProject
 * and Files work through the logged-on session to seed a project inbox and to read it back. Each
 * Host is disposed in a using, so its service is shut down even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EntServiceHost;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Proxy;
using Magnet.SurveyServicesModel;
using Magnet.Tests;
using Xunit;

namespace EntService.Tests
{
    /// <summary>
    /// Each IBasicService job as a host calls it, with the user's part played in its dialog.
    /// </summary>
    [Collection("server")]
    public class BasicServiceTests
    {
        /// <summary>
        /// The shared fixture; only the member test uses it directly, to change a project on the
        /// server side.
        /// </summary>
        readonly ServerFixture Server;

        public BasicServiceTests(ServerFixture server)
        {
            Server = server;
        }

        /// <summary>
        /// Each call makes a new random folder, so two files of the same name never collide; the
        /// full path of the written file is returned.
        /// </summary>
        static string TempFile(string name, string text)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), text);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// A project of the host's user, holding the file when one is given.
        /// </summary>
        static Project NewProject(Host host, string file = null, string text = null)
        {
            // Names are P plus the first eight hex digits of a new Guid, so projects left from
            // earlier tests do not clash.
            Project project = host.Service.App.Magnet.CreateProject("P" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Uploaded through the session into the project's inbox, so download tests find it
            // there.
            if (file != null)
                host.Service.App.Session.UploadFiles(new[] { TempFile(file, text) }, new[] { project.ProjectInbox });
            return project;
        }

        static string[] Files(Project project)
        {
            // Names are rebuilt as name.extension, so survey and txt give survey.txt.
            return project.ProjectInbox.ListFiles().Select(f => f.Name + "." + f.Extension).ToArray();
        }

        [Fact]
        public void LogonDialogLogsOnAndRaisesOnlineChanged()
        {
            using (Host host = new Host())
            {
                Assert.False(host.Service.IsOnline);
                // Logon also waits for OnlineChanged carrying true before IsOnline is checked.
                host.Logon();
                Assert.True(host.Service.IsOnline);
                Assert.Equal("office", host.Service.App.Session.Login);
            }
        }

        [Fact]
        public void WrongPasswordKeepsTheLogonDialogOpenAndIsReportedToTheEventLog()
        {
            using (Host host = new Host())
            {
                // Show returns the dialog still open after OK, and the error label is read on its
                // UI thread through Invoke.
                Form dlg = host.Show(host.Service.ShowLogonDialog, "LoginEdit=office", "PasswordEdit=wrong", "OKButton1");
                Assert.Equal("Wrong login or password.", Host.On(dlg, "ErrorLabel", c => c.Text));
                Assert.False(host.Service.IsOnline);
                // The log is the folder the fixture points the event log at; an entry from the
                // service's source must carry the message.
                Assert.Contains(new System.Diagnostics.EventLog("Magnet").Entries.Cast<System.Diagnostics.EventLogEntry>(),
                    e => e.Source == "Magnet.EntService" && e.Message.Contains("Wrong login or password."));
            }
        }

        [Fact]
        public void ChatWindowSaysHearsAndLeaves()
        {
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            using (Host host = new Host())
            {
                host.Logon();
                Form create = host.Show(host.Service.ShowCreateChatDialog, "UsersList=surveyor");
                // Open dialogs are recorded before pressing OK, so WaitNew can find the chat
                // window that follows the create dialog.
                Form[] before = Dialogs.Open();
                Host.Do(create, "OKButton1");
                Dialogs.WaitClosed(create);
                Form chat = Host.Do(Dialogs.WaitNew(before), "MessageEdit=hello", "SayButton");
                // The surveyor's client must receive the text said in the window.
                ChatMessageNotification said = surveyor.Next<ChatMessageNotification>();
                Assert.Equal("hello", said.Msg);
                surveyor.Proxy.Say(surveyor.Session, said.ChatID, "hi");
                Host.Until(() => Host.On(chat, "HistoryEdit", c => c.Text).Contains("hi"));
                // After the exchange the surveyor heads the session's recent users.
                Assert.Equal("surveyor", host.Service.App.Session.RecentUsers.Items[0]);
                Host.Do(chat, "LeaveButton");
                Dialogs.WaitClosed(chat);
                // Leaving sends the surveyor a status with Joined false and removes the chat from
                // the session.
                Assert.False(surveyor.Next<UserChatStatusNotification>().Joined);
                Assert.Empty(host.Service.App.Session.Chats);
            }
        }

        [Fact]
        public void AChatStartedWhileOfflineOpensAtLogonWithItsMessageRead()
        {
            using (Client surveyor = new Client("surveyor", ServiceType.Device))
            using (Host host = new Host())
            {
                // The chat is made and spoken in before the office user logs on; logon must open
                // its window, and once the text shows the server counts no unread messages.
                ulong chat = surveyor.Proxy.CreateChat(surveyor.Session, new[] { "office" });
                surveyor.Proxy.Say(surveyor.Session, chat, "while you were away");
                Form[] before = Dialogs.Open();
                host.Logon();
                Form window = Dialogs.WaitNew(before);
                Host.Until(() => Host.On(window, "HistoryEdit", c => c.Text).Contains("while you were away"));
                Assert.Equal(0u, host.Service.App.Magnet.Proxy.GetUnreadChatMsgCount(host.Service.App.Magnet.SessionID));
            }
        }

        [Fact]
        public void UploadDialogSendsTheListedFileToTheCheckedInbox()
        {
            using (Host host = new Host())
            {
                host.Logon();
                Project project = NewProject(host);
                // WaitClosed returns only if the upload dialog closes itself after uploading.
                Dialogs.WaitClosed(host.Show(host.Service.ShowUploadDialog, "FileEdit=" + TempFile("survey.txt", "points"), "AddButton", "InboxTree=" + project.Name, "UploadButton"));
                Assert.Equal(new[] { "survey.txt" }, Files(project));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DownloadDialogWritesTheCheckedFileAndHasTheHostImportIt(bool mt)
        {
            using (Host host = new Host())
            {
                host.Logon();
                Project project = NewProject(host, "survey.txt", "points");
                string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // The cast gives the conditional a common delegate type for the two method groups;
                // mt selects the MT dialog, which raises the MT import event.
                Form dlg = host.Show(mt ? (Action<IntPtr>)host.Service.ShowDownloadDialogMT : host.Service.ShowDownloadDialog,
                    "InboxTree=" + project.Name, "FilesView=survey.txt", "FolderEdit=" + folder, "DownloadButton");
                Request request = host.Next<Request>();
                Assert.Equal(mt ? "ImportFilesMT" : "ImportFiles", request.Event);
                Assert.Equal(new[] { Path.Combine(folder, "survey.txt") }, request.Files);
                Assert.Equal("points", File.ReadAllText(request.Files[0]));
                // The host reports progress and readiness the way a real import would, and the
                // dialog is then expected to close.
                request.Handler.SetProgress(100);
                request.Handler.SetReady();
                Dialogs.WaitClosed(dlg);
            }
        }

        /// <summary>
        /// imported: the file handed to the host; "" none; null no request at all.
        /// </summary>
        [Theory]
        [InlineData("OverwritebButton", "new", null, "survey.txt")]
        [InlineData("UseUniqueButton", "old", "new", "survey (1).txt")]
        [InlineData("SkipButton", "old", null, "")]
        [InlineData("CancelButton1", "old", null, null)]
        public void AFileInTheWayIsHandledAsChosen(string button, string kept, string unique, string imported)
        {
            using (Host host = new Host())
            {
                host.Logon();
                Project project = NewProject(host, "survey.txt", "new");
                // A same-named file with other text in a folder of its own, so the download meets
                // a file in the way.
                string folder = Path.GetDirectoryName(TempFile("survey.txt", "old"));
                host.Show(host.Service.ShowDownloadDialog, "InboxTree=" + project.Name, "FilesView=survey.txt", "FolderEdit=" + folder, "DownloadButton");
                Form warning = Dialogs.Top(button);
                Assert.IsType<FileOpenWarningDlg>(warning);
                Host.Do(warning, button);
                // NoEvent gives the host half a second for a stray request to arrive.
                if (imported == null)
                    Assert.True(host.NoEvent());
                else
                    Assert.Equal(imported == "" ? new string[0] : new[] { Path.Combine(folder, imported) }, host.Next<Request>().Files);
                // kept is the text left under the original name, unique that of the renamed copy
                // or null; e.g. UseUniqueButton keeps old and lands the download as survey (1).txt
                // holding new.
                Assert.Equal(kept, File.ReadAllText(Path.Combine(folder, "survey.txt")));
                string other = Path.Combine(folder, "survey (1).txt");
                Assert.Equal(unique, File.Exists(other) ? File.ReadAllText(other) : null);
            }
        }

        [Fact]
        public void ProjectManagerCreatesShowsTheMembersAndOpens()
        {
            using (Client admin = new Client("admin", ServiceType.Office))
            using (Host host = new Host())
            {
                host.Logon();
                string name = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Form dlg = host.Show(host.Service.ShowProjectManagerDialog, "NameEdit=" + name, "CreateButton");
                // Right after creation the creator is the only member.
                Assert.Equal(new[] { "office" }, Host.On(dlg, "MembersList", c => ((ListBox)c).Items.Cast<string>().ToArray()));
                Host.Do(dlg, "OpenButton");
                Dialogs.WaitClosed(dlg);
                Assert.Equal(name, host.Service.App.Project.Name);
                // The admin client watches devices, so opening the project reaches it as a device
                // status naming that project.
                Assert.Equal(name, admin.Next<DeviceStatusNotification>().ProjectConnectionData.ConnectedProject.Name);
            }
        }

        [Fact]
        public void AMemberAddedOnTheServerReachesTheProjectAndRefreshesItsInboxes()
        {
            using (Host host = new Host())
            {
                host.Logon();
                Project project = NewProject(host);
                EntInbox inbox = new EntInbox(project);
                // A new project's inbox tree starts with a single child.
                Assert.Single(inbox.Childs);
                ProjectMember added = null;
                ManualResetEventSlim refreshed = new ManualResetEventSlim();
                project.UserAddedToProject += member => added = member;
                project.SubObjectAdded += member => refreshed.Set();
                // The member is added on the server, not through the host, so the notification
                // path is what is exercised.
                Server.Type("add " + project.ProjectID + " surveyor");
                // Fifteen seconds, the same limit Host uses for its own waits.
                Assert.True(refreshed.Wait(15000));
                Assert.Equal("surveyor", added.UserLogin);
                // Sorted by name, the children must then be both users' inboxes.
                Assert.Equal(new[] { "office", "surveyor" }, inbox.Childs.Select(c => c.Inbox.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void RealTimeDialogStartsASessionWhoseDataReachesTheHostCloseStopsItAndLazyShutdownRightAfterLogsOut()
        {
            // A fresh device id per run, so the sessions view entry picked below is this device.
            string deviceID = "DEV-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (Client device = new Client("surveyor", ServiceType.Device))
            using (Host host = new Host())
            {
                // The device answers a start request by acknowledging it and sending one data
                // packet; any other notification is ignored.
                device.Proxy.OnSurveyNotification += n =>
                {
                    if (!(n is RealTimeStartRequestNotification))
                        return;
                    device.Proxy.AckRealTimeDataStartRequest(device.Session);
                    device.Proxy.SendRTData(device.Session, "<data/>");
                };
                device.Proxy.SetSessionInfo(device.Session, new DeviceInfo("device", deviceID, "1", "model", "GNSS", "1", "1"), new ComputerInfo(), new ApplicationInfo());
                host.Logon();
                host.Show(host.Service.ShowRealTimeDialog, "SessionsView=" + deviceID, "StartButton");
                // The new session is queued first, then the data the device sent.
                IRealTimeDataSession session = host.Next<IRealTimeDataSession>();
                Assert.Equal("<data/>", host.Next<string>());
                int changes = 0;
                ((RealTimeDataSession)session).OnStatusChanged += () => Interlocked.Increment(ref changes);
                session.Close();
                device.Next<RealTimeStopRequestNotification>();
                device.Proxy.AckRealTimeDataStopRequest(device.Session);
                Host.Until(() => changes == 2);
                // A host closing it again at exit calls no server; LazyShutdown then logs out.
                session.Close();
                host.Service.LazyShutdown();
                new Client("office", ServiceType.Office, false).Dispose();
            }
        }

        [Fact]
        public void OptionsDialogShowsTheServerOfTheConfig()
        {
            using (Host host = new Host())
            {
                Form dlg = host.Show(host.Service.ShowOptionsDialog);
                // Until polls because the edit may be filled after the dialog opens; the port is
                // the fixture's.
                Host.Until(() => Host.On(dlg, "ServerEdit", c => c.Text) == "http://127.0.0.1:" + ServerFixture.Port);
            }
        }

        [Fact]
        public void ATextListedTwiceInTheTranslationFileLeavesTheRestOfTheTable()
        {
            // The table type is found by name in the service assembly and driven through
            // reflection.
            object table = Activator.CreateInstance(typeof(EntApp).Assembly.GetType("EntService.TranslateFile"));
            // Lines pair a bracketed text with its bracketed translation; Cancel appears twice,
            // and Close, listed after it, must still translate.
            table.GetType().GetMethod("Load").Invoke(table, new object[] { TempFile("EntService.lng", "[Cancel]\n[Abbrechen]\n[Cancel]\n[Abbrechen]\n[Close]\n[Schließen]\n") });
            Assert.Equal("Schließen", table.GetType().GetMethod("Translate").Invoke(table, new object[] { "Close" }));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UploadCurrentProjectUploadsWhatTheHostWrote(bool mt)
        {
            using (Host host = new Host())
            {
                host.Logon();
                Project project = NewProject(host);
                Form dlg = host.Show(mt ? (Action<IntPtr>)host.Service.ShowUploadCurrentProjectDialogMT : host.Service.ShowUploadCurrentProjectDialog,
                    "InboxTree=" + project.Name, "OKButton1");
                Request request = host.Next<Request>();
                Assert.Equal(mt ? "CurrentProjectMT" : "CurrentProject", request.Event);
                // The host writes into the folder the service gave it and signals ready; the
                // service then uploads what is there and removes the folder.
                File.WriteAllText(Path.Combine(request.Dir, "current.txt"), "project");
                request.Handler.SetReady();
                Dialogs.WaitClosed(dlg);
                Assert.Equal(new[] { "current.txt" }, Files(project));
                Assert.False(Directory.Exists(request.Dir));
            }
        }

        [Fact]
        public void CancelWhileTheHostWritesTellsTheHostAndUploadsNothing()
        {
            using (Host host = new Host())
            {
                host.Logon();
                Project project = NewProject(host);
                Form dlg = host.Show(host.Service.ShowUploadCurrentProjectDialog, "InboxTree=" + project.Name, "OKButton1");
                Request request = host.Next<Request>();
                // Cancelling while the host is still writing closes the dialog and flags the
                // handler, and a late SetReady must upload nothing.
                Host.Do(dlg, "CancelButton1");
                Dialogs.WaitClosed(dlg);
                Assert.True(request.Handler.IsCancelled());
                request.Handler.SetReady();
                Assert.Empty(Files(project));
            }
        }

        [Fact]
        public void LazyShutdownClosesTheDialogsAndLogsOut()
        {
            using (Host host = new Host())
            {
                host.Logon();
                Form dlg = host.Show(host.Service.ShowProjectManagerDialog);
                // LazyShutdown must close the open dialog and raise OnlineChanged with false.
                host.Service.LazyShutdown();
                Dialogs.WaitClosed(dlg);
                Assert.False(host.Next<bool>());
                Assert.False(host.Service.IsOnline);
                new Client("office", ServiceType.Office, false).Dispose();
                // Offline, a dialog that needs the session gives way to the logon dialog.
                Assert.IsType<LogonDlg>(host.Show(host.Service.ShowUploadDialog));
            }
        }
    }
}
