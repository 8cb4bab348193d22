/*
 * Base class for plugin commands. The constructor registers the command with the extension.
 * CallExecute asks the subclass to build an action chain and passes that chain to the extension's
 * current context for processing.
 */
using System;
using System.Runtime.InteropServices;

namespace BraveLix
{
	[GuidAttribute( "892C4C8C-26FE-4090-AC89-437B5680F816" )]
	public abstract class PluginCommand
	{
		private PluginExtension Extension;

		public PluginCommand(PluginExtension extension)
		{
			Extension = extension;
			Extension.RegisterPluginCommand( this );
		}

		public abstract void Execute( object parameter, out CommandActionChain result );

		public abstract bool CanExecute( object parameter );

		public event EventHandler CanExecuteChanged;

		public void RaiseCanExecuteChanged()
		{
			if (null != CanExecuteChanged)
				CanExecuteChanged( this, new EventArgs() );
		}

		public void CallExecute(object parameter)
		{
			// With no current context the command does nothing and reports nothing.
			if ( null == Extension.CurrentContext )
				return;

			CommandActionChain result = null;
			Execute(parameter, out result);
            Extension.CurrentContext.ProcessCommandResult(result);

		}
		public bool CallCanExecute( object parameter )
		{
			return CanExecute(parameter);
		}

	}
}
