/*
 * Finds the running tools application. Process is the first process named after the tools
 * application's executable, TTools, or null when none runs.
 */
using System.Diagnostics;

namespace BraveLix
{
	public class SelvatroToolsProcess
	{
		public const string ProcessName = "TTools";

		private Process m_Process;

		public SelvatroToolsProcess()
		{
			Process[] processes = Process.GetProcessesByName( ProcessName );

			m_Process = ( processes.Length > 0 ) ? processes[0] : null;
		}

		public Process Process
		{
			get { return m_Process; }
		}
	}
}
