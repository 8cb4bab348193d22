/*
 * Tests the CAD plug-in by repeating its initialisation without the licence check. The constructor
 * opens a drawing and sets the plug-in's private statics through reflection. It then loads the
 * commands, wires the document-switch handler and redirects the console and trace so tests can
 * read what commands printed. Command finds a public static method by the global name in its
 * command attribute, invokes it, and pumps the WPF dispatcher so work the command posted runs
 * before the asserts. Tests then read the single request the tools object recorded under each
 * command id, and compare the console text with the lines Progress builds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using TToolsCOMLib;
using Xunit;

namespace BraveLix.Tests
{
    /// <summary>
    /// The plug-in behind its licence check: the tools application's Init refuses, so each test
    /// does what DoInitialize does after it, on a drawing of its own, then runs the commands by
    /// name as the CAD does and pumps the dispatcher as the CAD's message loop would.
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// Keys into m_Tools.Commands; Request looks up the one request recorded under each, so
        /// each test names the tools command it expects through these.
        /// </summary>
        const string ExportDrawing = "{41DE9D62-D3E5-4df8-AEF6-139C4400E6C3}.0";
        const string ExportProject = "{64F898BB-C459-4c6d-BCE3-0A650EA52099}.0";
        const string ImportFile = "{1B082FE0-EE41-4694-83F8-1DBB1DB7BA2A}.0";
        const string ImportProject = "{DC283591-F00D-432a-98EC-82BBBB1CE2E1}.0";
        const string Licence = "{23073BA0-95F9-4967-BEF8-E06C51AC0DA9}.0";

        /// <summary>
        /// Call invokes private instance methods on this instance, and its OnDocumentBecameCurrent
        /// is bound as the document handler; the plug-in's shared state lives in static fields that
        /// SetStatic overwrites, so each test instance resets them.
        /// </summary>
        readonly PluginExtension m_Extension = new PluginExtension();
        /// <summary>
        /// Installed as the plug-in's static m_Application, so commands reach this object; its
        /// Commands collection records the requests the tests inspect, and its ProjectPath is
        /// expected to stay null after each chain.
        /// </summary>
        readonly TToolsAppClass m_Tools = new TToolsAppClass();
        readonly DocumentCollectionEventHandler m_OnDocumentBecameCurrent;
        /// <summary>
        /// Saved before the constructor swaps in m_CommandLine, so Dispose can put the original
        /// writer back.
        /// </summary>
        readonly TextWriter m_Console = Console.Out;
        /// <summary>
        /// Collects what commands write to the console, where their progress lines land; tests
        /// compare its whole text with Progress.
        /// </summary>
        readonly StringWriter m_CommandLine = new StringWriter();
        /// <summary>
        /// Receives Trace output; the no-drawing test expects it to stay empty.
        /// </summary>
        readonly StringWriter m_Trace = new StringWriter();
        readonly TraceListener m_TraceListener;

        public PluginTests()
        {
            // Opens a drawing first, so MdiActiveDocument is set when the current context is
            // looked up at the end of setup.
            Application.DocumentManager.Add("");
            // DoInitialize makes the tools application, whose Init refuses the licence; from here on
            // the test does what DoInitialize does after Init.
            SetStatic("m_Application", m_Tools);
            Trash.EmptyTrash();
            // The collection type is not public, so it is created by name with nonPublic true,
            // giving each test a fresh collection of per-drawing contexts.
            SetStatic("m_Contexts", Activator.CreateInstance(typeof(PluginExtension).Assembly.GetType("BraveLix.ContextCollection"), true));
            Call("LoadPluginCommands");
            // The handler is private, so a delegate is bound to it by name; keeping that delegate
            // in a field lets Dispose unsubscribe the same instance, otherwise handlers from
            // earlier test instances would still fire on document switches.
            m_OnDocumentBecameCurrent = (DocumentCollectionEventHandler)Delegate.CreateDelegate(typeof(DocumentCollectionEventHandler), m_Extension, "OnDocumentBecameCurrent");
            Application.DocumentManager.DocumentBecameCurrent += m_OnDocumentBecameCurrent;
            // Resolves the context of the drawing opened above and installs it as the current one.
            SetStatic("m_CurrentContext", Call("GetContextForDrawing", Application.DocumentManager.MdiActiveDocument));

            // Redirected only after setup, so nothing printed while loading commands ends up in
            // m_CommandLine.
            Console.SetOut(m_CommandLine);
            m_TraceListener = new TextWriterTraceListener(m_Trace);
            System.Diagnostics.Trace.Listeners.Add(m_TraceListener);
        }

        public void Dispose()
        {
            // Unhooks before restoring output, so a document switch in a later test does not reach
            // this instance's extension.
            Application.DocumentManager.DocumentBecameCurrent -= m_OnDocumentBecameCurrent;
            System.Diagnostics.Trace.Listeners.Remove(m_TraceListener);
            Console.SetOut(m_Console);
        }

        /// <summary>
        /// Writes a private static field of PluginExtension by name; a misspelt name makes GetField
        /// return null and SetValue throw NullReferenceException.
        /// </summary>
        static void SetStatic(string field, object value)
        {
            typeof(PluginExtension).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>
        /// Invokes a private instance method on m_Extension and returns its result, null for void;
        /// an exception inside the method arrives wrapped in TargetInvocationException.
        /// </summary>
        object Call(string method, params object[] arguments)
        {
            return typeof(PluginExtension).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Extension, arguments);
        }

        /// <summary>
        /// Runs the command as the CAD's command line does, then lets what it posted run.
        /// </summary>
        static void Command(string name)
        {
            // Single throws unless exactly one public static method carries a command attribute
            // with that global name, so a missing or duplicated command fails here.
            typeof(PluginExtension).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Single(m => m.GetCustomAttributes<CommandMethodAttribute>().Any(a => a.GlobalName == name))
                .Invoke(null, null);
            // The frame ends when the background-priority callback runs, which is queued behind
            // what the command already posted at higher or equal priority, so PushFrame returns
            // after that work has been dispatched.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }

        SelvatroCommandRequest Request(string id)
        {
            // Assert.Single fails unless exactly one request was recorded, which also catches a
            // step of a chain running twice.
            return Assert.Single(m_Tools.Commands[id].Requests);
        }

        static string Progress(params string[] sessions)
        {
            // Each argument gives one session: null yields only a finished line, a title yields
            // started, title, 100% and finished; e.g. Progress(null, "A") is "Finished (0)\n"
            // followed by "Started\nA\n100%\nFinished (0)\n".
            return string.Concat(sessions.Select(s => s == null ? "Finished (0)\n" : "Started\n" + s + "\n100%\nFinished (0)\n"));
        }

        /// <summary>
        /// The second value is the argument expected on the write request: empty for the plain
        /// export, otherwise a comma-led format path.
        /// </summary>
        [Theory]
        [InlineData("SELVATRO_EXPORT", "")]
        [InlineData("SELVATRO_EXPORT_TO_MJF", @",All files\Field Software Jobs\MAGNET Field Job")]
        [InlineData("SELVATRO_EXPORT_TO_LN3", @",All files\Design\Selvatro 3D Linework")]
        [InlineData("SELVATRO_EXPORT_TO_PT3", @",All files\Coordinates\Selvatro 3D")]
        [InlineData("SELVATRO_EXPORT_TO_RD3", @",All files\Roads\Selvatro 3D")]
        [InlineData("SELVATRO_EXPORT_TO_TN3", @",All files\Design\Selvatro 3D Surface")]
        [InlineData("SELVATRO_EXPORT_TO_GC3", @",All files\Localization\Selvatro 3D")]
        [InlineData("SELVATRO_EXPORT_TO_TP3", @",All files\Selvatro 3DMC Project")]
        public void ExportCopiesTheDrawingIntoATemporaryProjectAndWritesItInTheFormatAsked(string command, string format)
        {
            Command(command);

            SelvatroCommandRequest copy = Request(ExportDrawing), write = Request(ExportProject);
            Assert.Equal("Silent", copy.Argument);
            Assert.Equal(format, write.Argument);
            // Both requests must name the same project file, so the write step reads what the copy
            // step produced.
            Assert.Equal(copy.Project, write.Project);
            // The separator is appended because GetDirectoryName drops the trailing one that
            // GetTempPath keeps.
            Assert.Equal(Path.GetTempPath(), Path.GetDirectoryName(copy.Project) + Path.DirectorySeparatorChar);
            Assert.True(File.Exists(copy.Project));
            Assert.Null(m_Tools.ProjectPath);
            // Three sessions: one that only finishes, then the copy and the write.
            Assert.Equal(Progress(null, "Export drawing to project", "Export project to file"), m_CommandLine.ToString());
        }

        [Fact]
        public void ImportReadsTheFileIntoATemporaryProjectAndCopiesItIntoTheDrawing()
        {
            Command("SELVATRO_IMPORT");

            SelvatroCommandRequest read = Request(ImportFile), copy = Request(ImportProject);
            Assert.Equal("", read.Argument);
            Assert.Equal("Silent", copy.Argument);
            // The read step targets a project file ending in .mjt, and the copy step must take
            // that same file as its source.
            Assert.EndsWith(".mjt", read.Project);
            Assert.Equal(read.Project, copy.Project);
            Assert.Null(m_Tools.ProjectPath);
            Assert.Equal(Progress(null, "Import file to project", "Import project to drawing"), m_CommandLine.ToString());
        }

        [Fact]
        public void LicenceCommandOpensTheToolsLicenceDialogWithoutAProject()
        {
            Command("SELVATRO_LICENSE");

            SelvatroCommandRequest request = Request(Licence);
            // The licence request carries neither argument nor project and prints no progress at
            // all.
            Assert.Null(request.Argument);
            Assert.Null(request.Project);
            Assert.Equal("", m_CommandLine.ToString());
        }

        [Fact]
        public void AToolsCommandThatIsMissingGivesNoSessionAndTheChainGoesOn()
        {
            // Reaches the private dictionary behind CommandsCollection and removes the copy
            // command, so the export chain finds it missing.
            object commands = typeof(CommandsCollection).GetField("m_Commands", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Tools.Commands);
            ((Dictionary<string, SelvatroCommand>)commands).Remove(ExportDrawing);

            Command("SELVATRO_EXPORT");

            Assert.Equal("", Request(ExportProject).Argument);
            Assert.Null(m_Tools.ProjectPath);
            // The missing step gives only a finished line, yet the write step still runs with its
            // usual empty argument.
            Assert.Equal(Progress(null, null, "Export project to file"), m_CommandLine.ToString());
        }

        /// <summary>
        /// The processes whose command line names this program.
        /// </summary>
        static int[] ProcessesRunning(string program)
        {
            // Scans numeric /proc entries and splits each cmdline at NUL bytes, so a process
            // matches only when one argument equals the program path exactly; a process that exits
            // mid-scan throws IOException and is skipped.
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(pid => pid.All(char.IsDigit)).Where(pid =>
            {
                try { return File.ReadAllText("/proc/" + pid + "/cmdline").Split('\0').Contains(program); }
                catch (IOException) { return false; }
            }).Select(int.Parse).ToArray();
        }

        [Fact]
        public void MagnetToolsStartsTheToolsAndTellsThemTheDrawingLastSaved()
        {
            CADOnToolsWorkingDocumentHolder holder = new CADOnToolsWorkingDocumentHolder();
            string saved = Path.Combine(Path.GetTempPath(), "site.dwg");
            string tools = Path.Combine(CADOnToolsCommand.AssemblyDirectory, "TTools.exe");
            // Processes already running are recorded so only the one the command starts is
            // counted.
            int[] running = ProcessesRunning(tools);

            Command("MAGNET_TOOLS");
            int[] started = null;
            // Polls for up to ten seconds; started keeps the last scan, so on timeout it is empty
            // and Assert.Single fails.
            SpinWait.SpinUntil(() => (started = ProcessesRunning(tools).Except(running).ToArray()).Length > 0, TimeSpan.FromSeconds(10));
            // Killed before the asserts so the started program does not outlive the test.
            foreach (int pid in started)
                Process.GetProcessById(pid).Kill();
            // The holder gives no name before the drawing is saved and the saved path after, and
            // the export that follows must copy from that path.
            holder.GetWorkingDocumentName(out string before);
            ((AcadDocument)Application.DocumentManager.MdiActiveDocument.AcadObject).SaveAs(saved);
            holder.GetWorkingDocumentName(out string after);
            Command("SELVATRO_EXPORT");

            Assert.Single(started);
            Assert.Null(before);
            Assert.Equal(saved, after);
            Assert.Equal(saved, Request(ExportDrawing).Drawing);
        }

        [Fact]
        public void EachDrawingHasItsOwnContextFoundAgainUnderTheNameItWasSavedAs()
        {
            Document first = Application.DocumentManager.MdiActiveDocument;
            CommandContext firstContext = m_Extension.CurrentContext;
            string saved = Path.Combine(Path.GetTempPath(), "first.dwg");

            // Adding a drawing makes it current, which fires OnDocumentBecameCurrent and gives the
            // new drawing a context of its own.
            Application.DocumentManager.Add("");
            CommandContext secondContext = m_Extension.CurrentContext;
            ((AcadDocument)first.AcadObject).SaveAs(saved);
            Application.DocumentManager.MdiActiveDocument = first;

            Assert.NotSame(firstContext, secondContext);
            Assert.Same(firstContext, m_Extension.CurrentContext);
            Assert.Equal(saved, firstContext.DocumentPath);
        }

        [Fact]
        public void WithoutADrawingThereIsNoContextAndCommandsDoNothing()
        {
            // Wrapping null in an array makes it the single argument, rather than a null argument
            // list.
            SetStatic("m_CurrentContext", Call("GetContextForDrawing", new object[] { null }));

            // With no context the command must send no request and write nothing to trace.
            Command("SELVATRO_EXPORT");

            Assert.Null(m_Extension.CurrentContext);
            Assert.Empty(m_Tools.Commands[ExportDrawing].Requests);
            Assert.Equal("", m_Trace.ToString());
        }

        [Fact]
        public void AboutBoxShowsTheTextsOfTheResourcesAndTheAssembly()
        {
            Command("SELVATRO_ABOUT");

            // Exactly one form must be open; disposing it keeps it from leaking into later tests.
            using (System.Windows.Forms.Form about = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Single())
            {
                // Texts are read from the first child container's controls in their collection
                // order.
                System.Windows.Forms.Control[] controls = about.Controls[0].Controls.Cast<System.Windows.Forms.Control>().ToArray();
                Assert.Equal("About MAGNET CAD-On", about.Text);
                Assert.Equal(new[] { "", "MAGNET CAD-On", "Version 1.0", "Copyright © 2013", "Build date 2013-10-01",
                    "Exports the drawing through the tools application, imports into it and starts the tools.", "&OK" }, controls.Select(c => c.Text));
                Assert.NotNull(controls.OfType<System.Windows.Forms.PictureBox>().Single().Image);
            }
        }

        /// <summary>
        /// Sets both variables to 1, removes every entry for the plug-in's menu path from the main
        /// customization's partial files (looping because the path may appear more than once), adds
        /// the given files, clears the command queue, then runs the loader and returns what it
        /// queued.
        /// </summary>
        static List<string> LoadCui(params string[] partialFiles)
        {
            Application.SetSystemVariable("CMDECHO", (short)1);
            Application.SetSystemVariable("FILEDIA", (short)1);
            PartialCuiFileCollection loaded = new CustomizationSection("acad.cuix").PartialCuiFiles;
            while (loaded.Contains(PluginExtension.GetCUIFilePath()))
                loaded.RemoveAt(loaded.IndexOf(PluginExtension.GetCUIFilePath()));
            foreach (string file in partialFiles)
                loaded.Add(file);
            Queue<string> queue = Application.DocumentManager.MdiActiveDocument.CommandQueue;
            queue.Clear();

            PluginExtension.SelvatroLoadCUI();

            return queue.ToList();
        }

        [Fact]
        public void CuiLoadQueuesTheMenuOnceAndDropsAStaleEntry()
        {
            string menu = PluginExtension.GetCUIFilePath();
            string[] load = { "_.cuiload \"" + menu + "\" ", "(setvar \"FILEDIA\" 1)(princ) ", "(setvar \"CMDECHO\" 1)(princ) " };

            // With no entry the loader queues the load and then the two variable restores.
            Assert.Equal(load, LoadCui());
            // An entry differing only in case counts as already loaded, so nothing is queued.
            Assert.Empty(LoadCui(menu.ToUpperInvariant()));
            // An entry with the menu's name in a folder that does not exist is ignored, and the
            // menu is queued for loading as usual.
            Assert.Equal(load, LoadCui(Path.Combine(Path.GetTempPath(), "gone", "selvatro_magnet.cuix")));
            Assert.False(new CustomizationSection("acad.cuix").PartialCuiFiles.Contains(menu));
        }

        [Fact]
        public void CuiLoadUnloadsAnOldMenuFirstAndRestoresTheVariablesAfterwards()
        {
            string old = Path.Combine(Path.GetTempPath(), "selvatro_magnet.cuix");
            File.WriteAllText(old, "");
            string menu = PluginExtension.GetCUIFilePath();

            // An existing file bearing the menu's name is unloaded by its base name first; only
            // then come the load and the restores.
            Assert.Equal(new[] { "_.cuiunload \"selvatro_magnet\" ", "_.cuiload \"" + menu + "\" ", "(setvar \"FILEDIA\" 1)(princ) ", "(setvar \"CMDECHO\" 1)(princ) " },
                LoadCui(old));
        }
    }
}
