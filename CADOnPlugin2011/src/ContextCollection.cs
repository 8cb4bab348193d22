/*
 * Keeps command contexts and finds them by document path, comparing paths after converting both to
 * upper case. Dispose disposes every non-null context and drops the list.
 */
using System;
using System.Collections.Generic;

namespace BraveLix
{
	class ContextCollection : IDisposable
	{
		List<CommandContext> Collection;

		public ContextCollection()
		{
			Collection = new List<CommandContext>();
		}

		public void Add(CommandContext context)
		{
			Collection.Add( context );
		}

		/// <summary>
		/// Path comparison ignores case, so C:\A.dwg and c:\a.dwg match.
		/// </summary>
		public bool Contains(string path)
		{
			string path_upper = path.ToUpper();

			foreach ( CommandContext context in Collection )
				if ( context.DocumentPath.ToUpper() == path_upper )
					return true;

			return false;
		}

		public CommandContext Find(string path)
		{
			string path_upper = path.ToUpper();

			foreach ( CommandContext context in Collection )
				if ( context.DocumentPath.ToUpper() == path_upper )
					return context;
			
			return null;
		}

		public void Dispose()
		{
			if ( null != Collection )
			{
				foreach ( CommandContext context in Collection )
					if ( null != context )
						context.Dispose();

				Collection = null;
			}

			System.GC.SuppressFinalize( this );
		}
	}
}
