/*
 * Shows a context's tools sessions on the CAD's command line: the start, each status text, the
 * progress in percent and the outcome of the finish.
 */
using Autodesk.AutoCAD.ApplicationServices;

namespace BraveLix.Tools
{
	public class ProgressBar
	{
		public void OnSessionStarted( object session )
		{
			Show( "Started\n" );
		}

		public void OnSessionStatus( string text )
		{
			Show( text + "\n" );
		}

		public void OnSessionProgress( int percent )
		{
			Show( percent.ToString() + "%\n" );
		}

		public void OnSessionFinished( int outcome )
		{
			Show( "Finished (" + outcome.ToString() + ")\n" );
		}

		private static void Show( string text )
		{
			Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage( text );
		}
	}
}
