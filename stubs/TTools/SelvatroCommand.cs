/*
 * Stand-in for a command of the tools application (TToolsCOMLib's SelvatroCommand): the export,
 * import and licence-dialog commands that the plug-in runs by id. A command records what it was
 * asked (the open project, the argument, the plug-in's drawing) in Requests. An asynchronous one
 * hands back the session it started, whose events arrive after Execute has returned.
 */
using System.Collections.Generic;

namespace TToolsCOMLib
{
    public class SelvatroCommand
    {
        private readonly TToolsAppClass m_Application;

        private readonly bool m_Asynchronous;

        internal SelvatroCommand(TToolsAppClass application, string name, bool asynchronous)
        {
            m_Application = application;
            Name = name;
            m_Asynchronous = asynchronous;
        }

        public string Name { get; }

        /// <summary>
        /// What the command was asked, in the order it ran.
        /// </summary>
        public List<SelvatroCommandRequest> Requests { get; } = new List<SelvatroCommandRequest>();

        /// <summary>
        /// result is the started SelvatroSession for an asynchronous command, null otherwise.
        /// </summary>
        public void Execute(string param, ref object result)
        {
            Requests.Add(new SelvatroCommandRequest(m_Application.ProjectPath, param, m_Application.GetWorkingDrawing()));
            result = null;
            if (m_Asynchronous)
            {
                SelvatroSession session = new SelvatroSession(Name);
                session.Start();
                result = session;
            }
        }

        public bool get_CanExecute(string param)
        {
            return true;
        }
    }

    public class SelvatroCommandRequest
    {
        internal SelvatroCommandRequest(string project, string argument, string drawing)
        {
            Project = project;
            Argument = argument;
            Drawing = drawing;
        }

        /// <summary>
        /// The project file open when the command ran; null when none was.
        /// </summary>
        public string Project { get; }

        public string Argument { get; }

        public string Drawing { get; }
    }
}
