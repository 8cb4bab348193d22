/*
 * Starts the server executable under mono on a given port and waits for its listening line. Tests
 * then type console commands into its redirected input, and Dispose kills the process. Client logs
 * one user in through its own proxy and feeds all four notification events into one blocking
 * queue, which Next drains in arrival order.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Magnet.BasicServices.Proxy;
using Magnet.BasicServicesModel;
using Magnet.SurveyServices.Proxy.WCF;
using Xunit;

namespace Magnet.Tests
{
    /// <summary>
    /// Starts the MagnetServer stand-in, here on the port of the shipped client config, and types
    /// the administrator's commands on its console.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// This is the proxy assembly's directory, where the server executable and the proxies'
        /// config files are looked up.
        /// </summary>
        public static readonly string Dir = Path.GetDirectoryName(typeof(SurveyWCFServiceProxy).Assembly.Location);
        readonly Process Server;

        public ServerFixture() : this(8731)
        {
        }

        /// <summary>
        /// The public constructor passes 8731, the port in the proxies' config; a subclass can
        /// choose another port.
        /// </summary>
        protected ServerFixture(int port)
        {
            // Each proxy's notification polls hold pool threads while they wait.
            ThreadPool.SetMinThreads(64, 64);
            ManualResetEventSlim listening = new ManualResetEventSlim();
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "MagnetServer.exe") + "\" " + port);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            Server = Process.Start(start);
            // The handler is attached before BeginOutputReadLine starts reading, so the listening
            // line cannot be missed; later lines only set the event again.
            Server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("MagnetServer listening")) listening.Set(); };
            Server.BeginOutputReadLine();
            // If no listening line arrives within 30 s the fixture fails, and with it every test
            // in the collection.
            Assert.True(listening.Wait(30000), "MagnetServer did not start");
        }

        public void Type(string command)
        {
            // This returns once the line is written, not once the server has acted, so tests wait
            // on the resulting notification instead.
            Server.StandardInput.WriteLine(command);
        }

        public virtual void Dispose()
        {
            Server.Kill();
        }
    }

    /// <summary>
    /// A logged-in proxy that records every notification it raises.
    /// </summary>
    public sealed class Client : IDisposable
    {
        public readonly SurveyWCFServiceProxy Proxy = new SurveyWCFServiceProxy();
        public readonly ulong Session;
        readonly BlockingCollection<object> Events = new BlockingCollection<object>();

        public Client(string user, ServiceType type = ServiceType.Office, bool force = true)
        {
            // Subscribing before the login also captures notifications caused by the login itself;
            // the password passed below is the user name.
            Proxy.OnSessionNotification += Events.Add;
            Proxy.OnChatNotification += Events.Add;
            Proxy.OnSurveyNotification += Events.Add;
            Proxy.OnProjectNotification += Events.Add;
            Session = ((ISessionProxy)Proxy).PerformLogin(user, user, type, force).SessionID;
        }

        public ISessionProxy Sessions
        {
            get { return Proxy; }
        }

        /// <summary>
        /// The next notification of type T that matches, skipping others.
        /// </summary>
        public T Next<T>(Func<T, bool> match = null) where T : class
        {
            object e;
            // Each TryTake waits up to 15 s and the wait restarts after every taken event, so
            // steady non-matching traffic stretches the total wait; every non-matching event is
            // removed and lost.
            while (Events.TryTake(out e, 15000))
            {
                T n = e as T;
                if (n != null && (match == null || match(n)))
                    return n;
            }
            throw new TimeoutException("No " + typeof(T).Name);
        }

        public void Dispose()
        {
            // Logout fails when a forced login or the test itself has already ended the session;
            // such MagnetException failures are ignored so that the proxy is still disposed.
            try { Sessions.PerformLogout(Session); }
            catch (MagnetException) { }
            Proxy.Dispose();
        }
    }
}
