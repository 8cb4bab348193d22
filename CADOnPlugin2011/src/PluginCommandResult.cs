/*
 * The result of a chain step that finishes later. The context hooks its started, progress, status
 * and finished events after the step has returned and resumes the chain on finished, so a result
 * raises nothing while the step is still running: what it has to say arrives through the
 * context's dispatcher. CreateSelvatroToolsProjectCommandResult finishes the project-creation step;
 * SelvatroToolsCommandResult passes on the events of the tools session a tools command started.
 */
using System;
using System.Windows.Threading;

using TToolsCOMLib;

namespace BraveLix
{
	public abstract class PluginCommandResult
	{
		public event EventHandler<CommandResultEventArgs> CommandStarted;
		public event EventHandler<CommandResultEventArgs> CommandProgress;
		public event EventHandler<CommandResultEventArgs> CommandStatus;
		public event EventHandler<CommandResultEventArgs> CommandFinished;

		/// <summary>
		/// The session goes in Object, as the context reads it.
		/// </summary>
		protected void RaiseCommandStarted( object session )
		{
			if ( null != CommandStarted )
				CommandStarted( this, new CommandResultEventArgs( session, 0, null ) );
		}

		protected void RaiseCommandProgress( int percent )
		{
			if ( null != CommandProgress )
				CommandProgress( this, new CommandResultEventArgs( null, percent, null ) );
		}

		protected void RaiseCommandStatus( string text )
		{
			if ( null != CommandStatus )
				CommandStatus( this, new CommandResultEventArgs( null, 0, text ) );
		}

		/// <summary>
		/// The outcome goes in Param, as the context reads it.
		/// </summary>
		protected void RaiseCommandFinished( object session, int outcome )
		{
			if ( null != CommandFinished )
				CommandFinished( this, new CommandResultEventArgs( session, outcome, null ) );
		}

		/// <summary>
		/// Finishes with outcome 0 once the context's dispatcher gets to it, which is after the
		/// step has returned and the context has hooked this result.
		/// </summary>
		protected void FinishLater( CommandContext context )
		{
			context.Dispatcher.BeginInvoke( DispatcherPriority.Normal, new Action( delegate { RaiseCommandFinished( null, 0 ); } ) );
		}
	}

	/// <summary>
	/// Creating the project returns at once, so this result only finishes.
	/// </summary>
	public class CreateSelvatroToolsProjectCommandResult : PluginCommandResult
	{
		public CreateSelvatroToolsProjectCommandResult( CommandContext context )
		{
			FinishLater( context );
		}
	}

	/// <summary>
	/// A tools command hands back the session it started, or null when it ran to its end at once;
	/// a null result finishes as soon as it can.
	/// </summary>
	public class SelvatroToolsCommandResult : PluginCommandResult
	{
		public SelvatroToolsCommandResult( CommandContext context, object command_result )
		{
			_ISelvatroSessionEvents_Event session = command_result as _ISelvatroSessionEvents_Event;

			if ( null == session )
			{
				FinishLater( context );
				return;
			}

			session.OnSessionStarted += new _ISelvatroSessionEvents_OnSessionStartedEventHandler( RaiseCommandStarted );
			session.OnSessionProgress += new _ISelvatroSessionEvents_OnSessionProgressEventHandler( RaiseCommandProgress );
			session.OnSessionStatus += new _ISelvatroSessionEvents_OnSessionStatusEventHandler( RaiseCommandStatus );
			session.OnSessionFinished += new _ISelvatroSessionEvents_OnSessionFinishedEventHandler( RaiseCommandFinished );
		}
	}
}
