using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EntService;
using EntServiceHost;
using Xunit;

namespace EntService.Tests
{
    /// <summary>
    /// The MagnetServer stand-in on its own port, so that it runs beside the one of Magnet.Tests
    /// (on the shipped 8731): the client config in this output folder is pointed at it. The event
    /// log goes to a folder, with the source the EventLog tool creates.
    /// </summary>
    public class ServerFixture : Magnet.Tests.ServerFixture
    {
        public const int Port = 8732;
        public static readonly string LogDir = Path.Combine(Path.GetTempPath(), "entservice-log-" + Guid.NewGuid().ToString("N"));

        public ServerFixture() : base(Port)
        {
            string config = Path.Combine(Dir, "Magnet.SurveyServices.Proxy.WCF.dll.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8731/", "127.0.0.1:" + Port + "/"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + LogDir);
            EventLog.CreateEventSource("Magnet.EntService", "Magnet");
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(LogDir, true);
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// A request the service made to the host.
    /// </summary>
    public class Request
    {
        public string Event;
        public string Dir;
        public string[] Files;
        public IRequestEventsHandler Handler;
    }

    /// <summary>
    /// The host's part: creates the service, records its events, and shuts it down at the end.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly BasicService Service = new BasicService();
        readonly BlockingCollection<object> Events = new BlockingCollection<object>();

        public Host()
        {
            Service.OnOnlineChanged += Online => Events.Add(Online);
            Service.OnNewRealTimeSession += session =>
            {
                ((RealTimeDataSession)session).OnRealTimeData += Events.Add;
                Events.Add(session);
            };
            Service.OnRequestCurrentProject += (dir, handler) => Events.Add(new Request { Event = "CurrentProject", Dir = dir, Handler = handler });
            Service.OnRequestCurrentProjectMT += (dir, handler) => Events.Add(new Request { Event = "CurrentProjectMT", Dir = dir, Handler = handler });
            Service.OnRequestImportFiles += (files, handler) => Events.Add(new Request { Event = "ImportFiles", Files = files, Handler = handler });
            Service.OnRequestImportFilesMT += (files, handler) => Events.Add(new Request { Event = "ImportFilesMT", Files = files, Handler = handler });
        }

        public T Next<T>()
        {
            object e;
            Assert.True(Events.TryTake(out e, 15000), "No " + typeof(T).Name);
            return (T)e;
        }

        public static void Until(Func<bool> condition)
        {
            for (int waited = 0; !condition(); waited += 50)
            {
                Assert.True(waited < 15000, "Timed out");
                Thread.Sleep(50);
            }
        }

        public bool NoEvent()
        {
            object e;
            return !Events.TryTake(out e, 500);
        }

        /// <summary>
        /// Calls the Show… method and does the words in the dialog it opens.
        /// </summary>
        public Form Show(Action<IntPtr> show, params string[] words)
        {
            Form[] before = Dialogs.Open();
            show(IntPtr.Zero);
            return Do(Dialogs.WaitNew(before), words);
        }

        public static Form Do(Form dlg, params string[] words)
        {
            foreach (string word in words)
                Dialogs.Act(dlg, word);
            return dlg;
        }

        public static T On<T>(Form dlg, string control, Func<Control, T> read)
        {
            return (T)dlg.Invoke(new Func<T>(() => read(dlg.Controls.Find(control, true)[0])));
        }

        public void Logon(string user = "office")
        {
            Dialogs.WaitClosed(Show(Service.ShowLogonDialog, "LoginEdit=" + user, "PasswordEdit=" + user, "DisconnectCheck=true", "OKButton1"));
            Assert.True(Next<bool>());
        }

        public void Dispose()
        {
            Form[] open = Dialogs.Open();
            Service.LazyShutdown();
            foreach (Form dlg in open)
                Dialogs.WaitClosed(dlg);
        }
    }
}
