/*
 * A folder in the temp folder that old project files are moved into before a project of the same
 * name is created, and that is emptied when the plug-in loads and unloads. A file that is not
 * there is nothing to move; a failure is traced and ends the call.
 */
using System;
using System.IO;

namespace BraveLix
{
	public class Trash
	{
		private static string TrashDirectory
		{
			get { return Path.Combine( Path.GetTempPath(), "SelvatroTrash" ); }
		}

		public static void MoveFileToTrash( string path )
		{
			try
			{
				if ( !File.Exists( path ) )
					return;

				Directory.CreateDirectory( TrashDirectory );
				// The name in the trash is made unique, because equal names come back.
				File.Move( path, Path.Combine( TrashDirectory, Guid.NewGuid().ToString() + "_" + Path.GetFileName( path ) ) );
			}
			catch ( Exception e )
			{
				Trace.Message( e );
			}
		}

		public static void EmptyTrash()
		{
			try
			{
				if ( !Directory.Exists( TrashDirectory ) )
					return;

				foreach ( string file_path in Directory.GetFiles( TrashDirectory ) )
					File.Delete( file_path );
			}
			catch ( Exception e )
			{
				Trace.Message( e );
			}
		}
	}
}
