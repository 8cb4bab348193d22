/*
 * Stand-in for the tools application's automation object (TToolsAppClass) and its command
 * collection, which the plug-in reaches through TToolsCOMLib and which can't be had here. Init is
 * the application's licence check: this stand-in has no licence to grant and refuses every time.
 * CreateProject writes the project file where it is told, CloseProject closes it, and Commands
 * holds the commands the plug-in runs, by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TToolsCOMLib
{
    public class TToolsAppClass
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// The plug-in's COM-visible class that tells an outside caller which drawing it works on.
        /// Without COM it is found by its full name, which is also its ProgID.
        /// </summary>
        private const string WorkingDocumentHolderProgId = "BraveLix.CADOnToolsWorkingDocumentHolder";

        private readonly CommandsCollection m_Commands;

        public TToolsAppClass()
        {
            m_Commands = new CommandsCollection(this);
        }

        public void Init(string licenceFile, string keyFile)
        {
            throw new COMException("The licence was refused.", E_FAIL);
        }

        /// <summary>
        /// Writes the project file name.mjt in folder and makes it the open project. The plug-in
        /// passes empty strings for the last two arguments; the stand-in does not use them.
        /// </summary>
        public void CreateProject(string name, string folder, string argument3, string argument4)
        {
            string projectPath = Path.Combine(folder, name + ".mjt");
            File.WriteAllText(projectPath, string.Empty);
            ProjectPath = projectPath;
        }

        public void CloseProject()
        {
            ProjectPath = null;
        }

        public CommandsCollection Commands
        {
            get { return m_Commands; }
        }

        /// <summary>
        /// The open project's file; null when no project is open.
        /// </summary>
        public string ProjectPath { get; private set; }

        /// <summary>
        /// Asks the plug-in's working-document holder for the drawing's name; null when the
        /// plug-in is not loaded.
        /// </summary>
        internal string GetWorkingDrawing()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type holderType = assembly.GetType(WorkingDocumentHolderProgId, false, true);
                if (holderType != null)
                {
                    object[] arguments = { null };
                    holderType.GetMethod("GetWorkingDocumentName").Invoke(Activator.CreateInstance(holderType), arguments);
                    return (string)arguments[0];
                }
            }
            return null;
        }
    }

    public class CommandsCollection
    {
        private readonly Dictionary<string, SelvatroCommand> m_Commands;

        internal CommandsCollection(TToolsAppClass application)
        {
            m_Commands = new Dictionary<string, SelvatroCommand>(StringComparer.OrdinalIgnoreCase)
            {
                ["{41DE9D62-D3E5-4df8-AEF6-139C4400E6C3}.0"] = new SelvatroCommand(application, "Export drawing to project", true),
                ["{64F898BB-C459-4c6d-BCE3-0A650EA52099}.0"] = new SelvatroCommand(application, "Export project to file", true),
                ["{1B082FE0-EE41-4694-83F8-1DBB1DB7BA2A}.0"] = new SelvatroCommand(application, "Import file to project", true),
                ["{DC283591-F00D-432a-98EC-82BBBB1CE2E1}.0"] = new SelvatroCommand(application, "Import project to drawing", true),
                ["{23073BA0-95F9-4967-BEF8-E06C51AC0DA9}.0"] = new SelvatroCommand(application, "Licence", false),
            };
        }

        /// <summary>
        /// The command with this id; null for an id the application does not have.
        /// </summary>
        public SelvatroCommand this[string id]
        {
            get
            {
                SelvatroCommand command;
                m_Commands.TryGetValue(id, out command);
                return command;
            }
        }
    }
}
