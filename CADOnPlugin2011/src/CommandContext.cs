/*
 * Runs a chain of actions against the surveying toolkit and pauses whenever an action returns a
 * command result that finishes later. ProcessCommandResult starts the chain, runs actions until
 * one yields a result, then subscribes to that result's started, progress, status and finished
 * events. The first three are forwarded to the context's progress bar. On finished, the handler
 * reports the outcome, unsubscribes, and resumes the same chain, so ProcessCommandResult must be
 * called before any finished event arrives. The context also records the document's latest save
 * path and looks up toolkit commands by id. Dispose detaches from the pending result.
 */
using System;

using TToolsCOMLib;

using BraveLix.Tools;

using Autodesk.AutoCAD.Interop;

namespace BraveLix
{
    public class CommandContext : IDisposable
    {
        /// <summary>
        /// Created once per context; every forwarded command event ends up here.
        /// </summary>
        private ProgressBar m_ProgressBar = null;
        private PluginExtension m_Extension = null;
        /// <summary>
        /// Stored and exposed through Dispatcher; nothing here uses it directly.
        /// </summary>
        private System.Windows.Threading.Dispatcher m_Dispatcher = null;
        /// <summary>
        /// Written by the setter and by OnDocumentEndSave, whichever runs last wins.
        /// </summary>
        private string m_DocumentPath = null;
        private AcadDocument m_Document = null;
        /// <summary>
        /// The result whose events are currently hooked; null when the last executed action
        /// returned no result.
        /// </summary>
        private PluginCommandResult m_CurrentCommandResult = null;
        /// <summary>
        /// Shared between ProcessCommandResult, which starts the chain, and the finished handler,
        /// which resumes it.
        /// </summary>
        private CommandActionChain m_CurrentActionChain = null;

        public CommandContext(PluginExtension extension, System.Windows.Threading.Dispatcher dispatcher)
        {
            this.m_Extension = extension;
            m_Dispatcher = dispatcher;
            this.m_ProgressBar = new ProgressBar();
            m_CurrentCommandResult = null;
        }

        public ProgressBar ContextProgressBar
        {
            get
            {
                return this.m_ProgressBar;
            }
        }

        /// <summary>
        /// Read from the extension each time; after Dispose the extension is null and this cannot
        /// be used.
        /// </summary>
        public TToolsAppClass Application
        {
            get
            {
                return m_Extension.Application;
            }
        }

        public string DocumentPath
        {
            get
            {
                return this.m_DocumentPath;
            }
            set
            {
                this.m_DocumentPath = value;
            }
        }

        public AcadDocument Document
        {
            get
            {
                return this.m_Document;
            }
        }

        /// <summary>
        /// Keeps DocumentPath in step with the name the document was last saved under.
        /// </summary>
        public void OnDocumentEndSave(string fileName)
        {
            this.m_DocumentPath = fileName;
        }

        /// <summary>
        /// For a chain A, B, C where only B returns a result: A runs, B runs and its result is
        /// hooked, and C waits until B's finished event resumes the chain. If no action returns a
        /// result, the chain runs to its end and no events are hooked.
        /// </summary>
        public void ProcessCommandResult(CommandActionChain chain)
        {
            try{
                m_CurrentActionChain = chain;
                PluginCommandResult result = null;
                while(!m_CurrentActionChain.IsEmpty()){
                    // The loop ends only when IsEmpty turns true or an action hands back a result.
                    m_CurrentActionChain.ExecuteNext(this, out result);
                    // Assigned on every step, so a null result clears the previous one.
                    this.m_CurrentCommandResult = result;
                    if (result != null) { // if the executed action returned a command plugin result, then finish
                        // hook... on command events
                        this.m_CurrentCommandResult.CommandFinished += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandFinished);
                        this.m_CurrentCommandResult.CommandProgress += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandProgress);
                        this.m_CurrentCommandResult.CommandStarted += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStarted);
                        this.m_CurrentCommandResult.CommandStatus += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStatus);
                        // Stopping here leaves the remaining actions for
                        // CurrentCommandResult_CommandFinished.
                        break;
                    }
                }
            } catch(Exception e) {
                // The exception is logged and swallowed; the chain stays where it stopped and
                // nothing is hooked for the failed step.
                Trace.Message(e);
            }
        }
        void CurrentCommandResult_CommandStatus(object sender, CommandResultEventArgs e)
        {
            this.ContextProgressBar.OnSessionStatus(e.Text);
        }
        void CurrentCommandResult_CommandStarted(object sender, CommandResultEventArgs e)
        {
            this.ContextProgressBar.OnSessionStarted(e.Object);
        }
        void CurrentCommandResult_CommandProgress(object sender, CommandResultEventArgs e)
        {
            this.ContextProgressBar.OnSessionProgress(e.Param);
        }
        void CurrentCommandResult_CommandFinished(object sender, CommandResultEventArgs e)
        {
            // The outcome is reported before the chain moves on, so the progress bar sees this
            // command's finish before the next one's start.
            this.ContextProgressBar.OnSessionFinished(e.Param);
            if (this.m_CurrentCommandResult != null)
            {
                // New delegate instances still remove the earlier subscriptions, because delegates
                // compare equal by target and method.
                this.m_CurrentCommandResult.CommandFinished -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandFinished);
                this.m_CurrentCommandResult.CommandProgress -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandProgress);
                this.m_CurrentCommandResult.CommandStarted -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStarted);
                this.m_CurrentCommandResult.CommandStatus -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStatus);
            }
            PluginCommandResult nextResult = null;
            // Resumes the same chain; unlike ProcessCommandResult there is no catch here, so an
            // exception from ExecuteNext reaches whoever raised the finished event.
            while (!m_CurrentActionChain.IsEmpty()) {
                m_CurrentActionChain.ExecuteNext(this, out nextResult);
                this.m_CurrentCommandResult = nextResult;
                if (nextResult != null) { // if the executed action returned a command plugin result, then finish
                    // hook... on command events
                    this.m_CurrentCommandResult.CommandFinished += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandFinished);
                    this.m_CurrentCommandResult.CommandProgress += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandProgress);
                    this.m_CurrentCommandResult.CommandStarted += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStarted);
                    this.m_CurrentCommandResult.CommandStatus += new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStatus);
                    break;
                }
            }
        }

        /// <summary>
        /// When the id does not resolve to a SelvatroCommand, nothing runs and obj stays null.
        /// </summary>
        public void ExecuteSelvatroToolsCommand(string command_id, string cmd_param, out object obj)
        {
            obj = null;
            Trace.Message("Looking for command " + command_id + "\n");
            CommandsCollection commands = this.m_Extension.Application.Commands as CommandsCollection;
            SelvatroCommand selvatroCommand = commands[command_id] as SelvatroCommand;
            if (selvatroCommand != null)
            {
                Trace.Message("Executing command: {" + command_id + "}, " + selvatroCommand.Name + ", Param:" + cmd_param + "\n");
                selvatroCommand.Execute(cmd_param, ref obj);
            }
        }

        /// <summary>
        /// Returns false when the id does not resolve to a SelvatroCommand; otherwise the command's
        /// own get_CanExecute decides.
        /// </summary>
        public bool CanExecuteSelvatroToolsCommand(string command_id, string cmd_param)
        {
            Trace.Message("Looking for command " + command_id + "\n");
            CommandsCollection commands = this.m_Extension.Application.Commands as CommandsCollection;
            SelvatroCommand selvatroCommand = commands[command_id] as SelvatroCommand;
            if (selvatroCommand != null)
            {
                return selvatroCommand.get_CanExecute(cmd_param);
            }
            return false;
        }

        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get
            {
                return this.m_Dispatcher;
            }
        }
        /// <summary>
        /// Unsubscribing stops a pending result from calling back into this context once it is
        /// disposed; the progress bar and the current chain are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (this.m_CurrentCommandResult != null)
            {
                this.m_CurrentCommandResult.CommandFinished -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandFinished);
                this.m_CurrentCommandResult.CommandProgress -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandProgress);
                this.m_CurrentCommandResult.CommandStarted -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStarted);
                this.m_CurrentCommandResult.CommandStatus -= new EventHandler<CommandResultEventArgs>(CurrentCommandResult_CommandStatus);
            }

            this.m_Document = null;
            this.m_CurrentCommandResult = null;
            this.m_Extension = null;

            GC.SuppressFinalize(this);
        }
    }
}
