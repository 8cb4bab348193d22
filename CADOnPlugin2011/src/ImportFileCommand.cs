/*
 * Import command built as a four-step chain: create a temporary tools project, import the file
 * named by the parameter into it, copy the project into the drawing, and close the project.
 * Project creation and closing match the steps of the export command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace BraveLix
{
	[GuidAttribute( "61561CFE-24E6-48be-867D-AB3B750338BB" )]
	public class ImportFileCommand : PluginCommand
	{
		public ImportFileCommand( PluginExtension extension )
			: base( extension )
		{
		}

		public override bool CanExecute(object parameter)
		{
			return true;
		}

		public override void Execute(object parameter, out CommandActionChain result )
		{
			CommandActionChain command_action_chain = new CommandActionChain( parameter );

            command_action_chain.AddAction(new ActionFunc(CreateSelvatroToolsProject));
            command_action_chain.AddAction(new ActionFunc(ImportFileToSelvatroToolsProject));
            command_action_chain.AddAction(new ActionFunc(ImportSelvatroToolsProjectToDrawing));
            command_action_chain.AddAction(new ActionFunc(CloseSelvatroToolsProject));

			result = command_action_chain;
		}

		/// <summary>
		/// Uses the same temporary naming as export. A unique temp name such as tmpB2.tmp becomes
		/// tmpB2.mjt and the placeholder is deleted. Old project, options and settings files with
		/// that name go to the trash before CreateProject is called.
		/// </summary>
		private void CreateSelvatroToolsProject( CommandContext context, object parameter, out PluginCommandResult result )
		{
			result = new CreateSelvatroToolsProjectCommandResult(context);
			try 
			{
                string temp_file_path = Path.GetTempFileName();
				File.Delete(temp_file_path);

                string project_path = Path.ChangeExtension(temp_file_path, ".mjt");
				string project_name = Path.GetFileNameWithoutExtension(project_path);
				string project_dir = Path.GetDirectoryName(project_path);

				Trace.Message("Creating Selvatro Tools project, name=" + project_name + ", dir=" + project_dir + "\n");

                Trash.MoveFileToTrash(project_path);
                Trash.MoveFileToTrash(FileUtils.MakeOptionsFileName(project_path));
                Trash.MoveFileToTrash(FileUtils.MakeSettingsFileName(project_path));
                context.Application.CreateProject(Path.GetFileNameWithoutExtension(project_name), project_dir, string.Empty, string.Empty);
            }
			catch(System.Exception e) 
			{
                Trace.Message(e);
			}
		}

		private void ImportFileToSelvatroToolsProject( CommandContext context, object parameter, out PluginCommandResult result )
		{	
            Trace.Message("ImportFileToSelvatroToolsProject\n");

            object command_result = null;
			// The parameter is passed with an as-cast, so a parameter that is not a string arrives
			// at the tools command as null.
			context.ExecuteSelvatroToolsCommand( "{1B082FE0-EE41-4694-83F8-1DBB1DB7BA2A}.0", parameter as string, out command_result );

            Trace.Message("ImportFileToSelvatroToolsProject executed, returning result\n");
            // Unlike the drawing import step below, this step wraps the command result even when
            // it is null.
            result = new SelvatroToolsCommandResult( context, command_result );
		}

        private void ImportSelvatroToolsProjectToDrawing( CommandContext context, object parameter, out PluginCommandResult result )
        {
            Trace.Message("ImportSelvatroToolsProjectToDrawing\n");
			object command_result = null;
            // "Silent" is sent as the argument, as in the export step that copies the drawing.
            context.ExecuteSelvatroToolsCommand("{DC283591-F00D-432a-98EC-82BBBB1CE2E1}.0", "Silent", out command_result);

            if (null == command_result)
			{
				result = null;
				return;
            }
            result = new SelvatroToolsCommandResult(context, command_result);
        }

        /// <summary>
        /// Errors from closing the project are traced and ignored, and the step always returns a
        /// null result.
        /// </summary>
        private void CloseSelvatroToolsProject(CommandContext context, object parameter, out PluginCommandResult result)
        {
            try
            {
                context.Application.CloseProject();
            }
            catch (System.Exception e)
            {
                Trace.Message(e);
            }

            result = null;
        }
    }
}
