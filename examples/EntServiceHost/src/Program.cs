// Example host of the enterprise service: it does what a host application does (creates the
// service, answers its requests, follows the realtime sessions it hands over) and calls the
// IBasicService methods named on its command line, in order, and prints the properties named. The
// other words are what a user does in the newest form with the control named (see Dialogs). At the
// end the host shuts the service down.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EntService;

namespace EntServiceHost
{
    public static class Program
    {
        static IRealTimeDataSession s_RealTime;
        static ManualResetEvent s_Data = new ManualResetEvent(false);
        static AutoResetEvent s_StatusChanged = new AutoResetEvent(false);

        static void Main(string[] args)
        {
            // The proxy's notification polls each hold a pool thread while they wait.
            ThreadPool.SetMinThreads(32, 32);
            BasicService service = new BasicService();
            service.OnOnlineChanged += Online => Console.WriteLine("online: " + Online);
            service.OnNewRealTimeSession += Service_OnNewRealTimeSession;
            service.OnRequestCurrentProject += WriteCurrentProject;
            service.OnRequestCurrentProjectMT += WriteCurrentProject;
            service.OnRequestImportFiles += ImportFiles;
            service.OnRequestImportFilesMT += ImportFiles;
            Form dlg = null;
            foreach (string word in args)
            {
                MethodInfo method = typeof(IBasicService).GetMethod(word);
                PropertyInfo property = typeof(IBasicService).GetProperty(word);
                if (method == null && property == null)
                {
                    Dialogs.Act(Dialogs.Top(word), word);
                    continue;
                }
                Dialogs.WaitClosed(dlg);
                if (property != null)
                {
                    Console.WriteLine(word + ": " + property.GetValue(service, null));
                    continue;
                }
                Console.WriteLine(word);
                Form[] before = Dialogs.Open();
                bool opens = method.GetParameters().Length == 1;
                method.Invoke(service, opens ? new object[] { IntPtr.Zero } : null);
                dlg = opens ? Dialogs.WaitNew(before) : null;
            }
            Dialogs.WaitClosed(dlg);
            if (s_RealTime != null)
            {
                s_Data.WaitOne(30000);
                s_StatusChanged.Reset();
                s_RealTime.Close();
                s_StatusChanged.WaitOne(10000);
            }
            service.LazyShutdown();
        }

        static void Service_OnNewRealTimeSession(IRealTimeDataSession session)
        {
            RealTimeDataSession events = (RealTimeDataSession)session;
            events.OnRealTimeData += strXml =>
            {
                Console.WriteLine("realtime data: " + strXml);
                s_Data.Set();
            };
            events.OnStatusChanged += () =>
            {
                Console.WriteLine("realtime status changed");
                s_StatusChanged.Set();
            };
            s_RealTime = session;
        }

        /// <summary>
        /// The host's current project, here one file, written where the service asks.
        /// </summary>
        static void WriteCurrentProject(string strTargetDir, IRequestEventsHandler handler)
        {
            File.WriteAllText(Path.Combine(strTargetDir, "project.txt"), "Project of EntServiceHost, " + DateTime.Now);
            Console.WriteLine("current project written to " + strTargetDir);
            handler.SetProgress(100);
            handler.SetReady();
        }

        static void ImportFiles(string[] files, IRequestEventsHandler handler)
        {
            for (int i = 0; i < files.Length && !handler.IsCancelled(); i++)
            {
                Console.WriteLine("imported " + files[i] + " (" + File.ReadAllBytes(files[i]).Length + " bytes)");
                handler.SetProgress(100 * (i + 1) / files.Length);
            }
            handler.SetReady();
        }
    }
}
