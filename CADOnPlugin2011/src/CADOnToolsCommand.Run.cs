/*
 * The other part of CADOnToolsCommand: running the tools application. The command follows the
 * saves of the active drawing, so DocumentName names the drawing the tools work on. Then it
 * starts the tools from the plug-in's folder, or brings their window to the front when they
 * already run.
 */
using System.Diagnostics;
using System.IO;
using Autodesk.AutoCAD.Interop;

namespace BraveLix
{
	public partial class CADOnToolsCommand
	{
		private void RunSelvatroTools( object parameter )
		{
			if ( null != m_AcadDocument )
				m_AcadDocument.EndSave -= OnAcadDocument_EndSave;

			m_AcadDocument = (AcadDocument)Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.AcadObject;
			m_AcadDocument.EndSave += OnAcadDocument_EndSave;

			if ( CanExecute( parameter ) )
			{
				ProcessStartInfo start_info = new ProcessStartInfo( Path.Combine( AssemblyDirectory, SelvatroToolsProcess.ProcessName + ".exe" ) );
				start_info.UseShellExecute = false;
				Process.Start( start_info );
			}
			else
				SwitchToSelvatroTools( parameter );
		}
	}
}
