/*
 * Command whose single chain step runs one tools command with a null argument. The step discards
 * that command's result and reports a null step result to the context.
 */
using System.Windows;

namespace BraveLix
{
	public class LicenseDialogCommand : PluginCommand
	{
		public LicenseDialogCommand( PluginExtension extension ):
			base( extension )
		{
		}

		public override bool CanExecute(object parameter)
		{
			return true;
		}

		public override void Execute(object parameter, out CommandActionChain result )
		{
			CommandActionChain command_action_chain = new CommandActionChain( parameter );

			command_action_chain.AddAction( new ActionFunc( DoExecute ) );

			result = command_action_chain;
		}

		private void DoExecute(CommandContext context, object parameter, out PluginCommandResult result )
		{
			result = null;
			object result_obj = null;
			context.ExecuteSelvatroToolsCommand( "{23073BA0-95F9-4967-BEF8-E06C51AC0DA9}.0", null, out result_obj );
		}
	}
}
