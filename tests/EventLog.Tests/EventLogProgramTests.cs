/*
 * Runs the event-log setup program as a child mono process and checks the resulting sources and
 * logs through System.Diagnostics.EventLog. Each test points the event store at its own temporary
 * directory and deletes that directory on dispose, so every run within a test starts from that
 * test's own store.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace EventLog.Tests
{
    public class EventLogProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh directory name.
        /// </summary>
        readonly string m_LogDir = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));

        public EventLogProgramTests()
        {
            // This is set before any run, so the child processes inherit it and write to the same
            // local store that the asserts read.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + m_LogDir);
        }

        public void Dispose()
        {
            if (Directory.Exists(m_LogDir))
                Directory.Delete(m_LogDir, true);
        }

        static void Run(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EventLog.exe");
            // The arguments are joined with spaces and not quoted, so each argument must be a
            // single token.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args)) { UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                // A nonzero exit fails the test, including the repeat runs that find nothing left
                // to change.
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void NoArgumentCreatesTheSourceInTheMagnetLog()
        {
            Run();
            Assert.True(System.Diagnostics.EventLog.SourceExists("Magnet.EntService"));
            Assert.Equal("Magnet", System.Diagnostics.EventLog.LogNameFromSourceName("Magnet.EntService", "."));
            Run(); // a second run finds the source and leaves it
            Assert.True(System.Diagnostics.EventLog.SourceExists("Magnet.EntService"));
        }

        [Fact]
        public void UpperCaseDDeletesTheLogAndTheSource()
        {
            Run();
            Run("/D");
            Assert.False(System.Diagnostics.EventLog.SourceExists("Magnet.EntService"));
            Assert.False(System.Diagnostics.EventLog.Exists("Magnet"));
            Run("/D"); // nothing left to delete
        }

        [Fact]
        public void LowerCaseDCreatesBecauseTheMatchIsExact()
        {
            // Lower-case /d does not match the delete switch, so this run takes the create path
            // that a bare run takes.
            Run("/d");
            Assert.True(System.Diagnostics.EventLog.SourceExists("Magnet.EntService"));
        }
    }
}
