/*
 * Command that runs the tools application for the current drawing and can bring the tools window
 * to the front. Execute builds a one-step chain whose step calls RunSelvatroTools with the
 * parameter. OnAcadDocument_EndSave records the name of the last saved drawing, which DocumentName
 * exposes to other callers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using System.Reflection;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ACADMenu = Autodesk.AutoCAD.Interop;

namespace BraveLix
{
    [GuidAttribute("A400BF12-68DA-46cb-9A8C-CA134E4CD6EA")]
    public partial class CADOnToolsCommand : PluginCommand
    {

		SelvatroToolsProcess m_TTProcess;
		Autodesk.AutoCAD.Interop.AcadDocument m_AcadDocument;
		string m_DocumentName;
		
		[DllImport("user32.dll")]
		private static extern IntPtr SetActiveWindow(IntPtr hWnd);	

        /// <summary>
        /// ShowWindow command value that restores a minimized window.
        /// </summary>
        public const int SW_RESTORE = 9;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        

        /// <summary>
        /// Restores the tools window if it is minimized, then activates it. Nothing happens when no
        /// tools process is found, and errors are traced.
        /// </summary>
        public void SwitchToSelvatroTools(object parameter)
        {
            try
            {
                SelvatroToolsProcess tool = new SelvatroToolsProcess();
                if (tool.Process != null)
                {
                    IntPtr h = tool.Process.MainWindowHandle;
                    if (IsIconic(h))
                    {
                        ShowWindowAsync(h, SW_RESTORE);
                    }
                    SetActiveWindow(h);
                    SwitchToThisWindow(h, false);
                }
            }
            catch (System.Exception e)
            {
                Trace.Message(e);
            }
        }

        /// <summary>
        /// Uses CodeBase and unescapes it, so a path whose URI holds %20 comes back as a normal
        /// folder path containing a space.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

		public CADOnToolsCommand(PluginExtension extension)
			: base(extension)
		{			
			m_TTProcess = new SelvatroToolsProcess();
		}

		/// <summary>
		/// Allowed only when no tools process is running, that is, when a new SelvatroToolsProcess
		/// finds no Process.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			SelvatroToolsProcess tool = new SelvatroToolsProcess();

			return (null == tool.Process);
		}

		public override void Execute(object parameter, out CommandActionChain result)
		{
			CommandActionChain command_action_chain = new CommandActionChain( parameter );

            command_action_chain.AddAction( new ActionFunc( DoExecute ) );

			result = command_action_chain;
		}

		private void DoExecute(CommandContext context, object parameter, out PluginCommandResult result )
		{
			result = null;

			RunSelvatroTools(parameter);			
		}
		public string DocumentName
		{
			get { return m_DocumentName; }
		}

		/// <summary>
		/// Remembers the last file the drawing was saved to. DocumentName returns it and is null
		/// until a save has been seen.
		/// </summary>
		private void OnAcadDocument_EndSave( string file_name )
		{
			m_DocumentName = file_name;
		}

 	}
}
