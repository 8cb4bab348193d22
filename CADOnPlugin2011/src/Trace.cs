/*
 * The plug-in's log. Messages go to the framework's trace listeners; an exception is written with
 * the time, its stack trace, message and source. It is called from catch blocks, so it throws
 * nothing back.
 */
using System;

namespace BraveLix
{
	public class Trace
	{
		public static void Message( string msg )
		{
			System.Diagnostics.Trace.Write( msg );
		}

		public static void Message( Exception e )
		{
			string message_time = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
			Message( ">Exception thrown, \nat time " + message_time + "\nStack trace : " + e.StackTrace +
				"\nMessage : " + e.Message + "\nSource : " + e.Source + "\n" );
		}
	}
}
