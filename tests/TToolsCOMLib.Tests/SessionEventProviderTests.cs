/*
 * Starts a silent export through the tools application, builds the session event provider from the
 * _Event interface's attribute with the session as container, attaches handlers that append to a
 * shared log, then pumps the dispatcher so the session runs. Assertions check which handlers fired
 * and in what order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using Xunit;

namespace TToolsCOMLib.Tests
{
    /// <summary>
    /// TToolsCOMLib's session event provider, joined as the runtime joins it to a COM object's events: built
    /// from the _Event interface's ComEventInterface attribute, with the tools application's
    /// session as its connection point container.
    /// </summary>
    public class SessionEventProviderTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test starts with an empty log.
        /// </summary>
        private readonly List<string> m_Log = new List<string>();

        private static object StartExport()
        {
            object session = null;
            // The session starts null and is filled through the ref argument.
            new TToolsAppClass().Commands["{41DE9D62-D3E5-4df8-AEF6-139C4400E6C3}.0"].Execute("Silent", ref session);
            return session;
        }

        private static _ISelvatroSessionEvents_Event Provider(object container)
        {
            Type providerType = typeof(_ISelvatroSessionEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            // The provider's constructor takes the connection point container as its one argument.
            return (_ISelvatroSessionEvents_Event)Activator.CreateInstance(providerType, container);
        }

        /// <summary>
        /// Lets the session run: it is posted to this thread's dispatcher, ahead of this frame's end.
        /// </summary>
        private static void PumpDispatcher()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // Background is a low priority, so higher-priority work already queued runs before
            // this callback clears Continue and PushFrame returns.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }

        private void First(object session) { m_Log.Add("first " + (session != null)); }

        private void Second(object session) { m_Log.Add("second " + (session != null)); }

        [Fact]
        public void EachEventReachesEveryHandlerAddedForIt()
        {
            object session = StartExport();
            _ISelvatroSessionEvents_Event provider = Provider(session);
            provider.OnSessionStarted += First;
            provider.OnSessionStarted += Second;
            provider.OnSessionStatus += text => m_Log.Add("status " + text);
            provider.OnSessionProgress += percent => m_Log.Add("progress " + percent);
            provider.OnSessionFinished += (finished, code) => m_Log.Add("finished " + (finished == session) + " " + code);

            // Nothing fires until the dispatcher is pumped.
            Assert.Empty(m_Log);
            PumpDispatcher();

            Assert.Equal(new[] { "first True", "second True", "status Export drawing to project", "progress 100", "finished True 0" }, m_Log);
        }

        [Fact]
        public void RemovingAHandlerDisconnectsOnlyTheFirstHelperMadeForIt()
        {
            _ISelvatroSessionEvents_Event provider = Provider(StartExport());
            provider.OnSessionStarted += First;
            provider.OnSessionStarted += First;
            provider.OnSessionStarted += Second;
            provider.OnSessionFinished += (finished, code) => m_Log.Add("finished");

            // First was added twice, so removing it once should leave one connection and a single
            // "first True".
            provider.OnSessionStarted -= First;
            provider.OnSessionStarted -= Second;
            // Removing a lambda that was never added is expected to change nothing.
            provider.OnSessionStatus -= text => m_Log.Add("never added");
            PumpDispatcher();

            Assert.Equal(new[] { "first True", "finished" }, m_Log);
        }
    }
}
