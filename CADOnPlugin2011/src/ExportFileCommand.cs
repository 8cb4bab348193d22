/*
 * Export command built as a four-step chain: create a temporary tools project, copy the drawing
 * into it, write the project to a file in the form named by the parameter, and close the project.
 * The parameter given to CallExecute reaches every step, but only the third step uses it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace BraveLix
{
	[GuidAttribute( "4F83E269-501F-4871-A541-877270DCEDBE" )]
	public class ExportFileCommand : PluginCommand
	{
		public ExportFileCommand( PluginExtension extension )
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

            command_action_chain.AddAction( new ActionFunc( CreateSelvatroToolsProject ) );
            command_action_chain.AddAction( new ActionFunc( ExportDrawingToSelvatroToolsProject ) );
			command_action_chain.AddAction( new ActionFunc( ExportSelvatroToolsProjectToFile ) );
            command_action_chain.AddAction( new ActionFunc( CloseSelvatroToolsProject ) );

			result = command_action_chain;
		}

		/// <summary>
		/// The project path comes from a fresh temporary file name with its extension changed to
		/// .mjt. For example, tmpA1.tmp becomes project tmpA1 in the temp folder. The placeholder
		/// file is deleted so only its name is used. Any project, options or settings files already
		/// at that name are moved to the trash before CreateProject.
		/// </summary>
		private void CreateSelvatroToolsProject( CommandContext context, object parameter, out PluginCommandResult result )
		{
			// Created before the try, so this result is returned even when project creation
			// throws.
			result = new CreateSelvatroToolsProjectCommandResult(context);

			try 
			{
                string temp_file_path = Path.GetTempFileName();
                File.Delete(temp_file_path);

                string project_path = Path.ChangeExtension(temp_file_path, ".mjt");
				string project_name = Path.GetFileNameWithoutExtension(project_path);
				string project_dir = Path.GetDirectoryName(project_path);

				Trace.Message("Creating Selvatro Tools project, name=" + project_name + ", dir=" +project_dir + "\n");

                Trash.MoveFileToTrash(project_path);
                Trash.MoveFileToTrash(FileUtils.MakeOptionsFileName(project_path));
                Trash.MoveFileToTrash(FileUtils.MakeSettingsFileName(project_path));
                // project_name already has no extension, so the second GetFileNameWithoutExtension
                // leaves it unchanged.
                context.Application.CreateProject(Path.GetFileNameWithoutExtension(project_name), project_dir, string.Empty, string.Empty);
            }
			catch(System.Exception e) 
			{
                Trace.Message(e);
			}
		}

		private void ExportDrawingToSelvatroToolsProject( CommandContext context, object parameter, out PluginCommandResult result )
		{
			object command_result = null;
			context.ExecuteSelvatroToolsCommand( "{41DE9D62-D3E5-4df8-AEF6-139C4400E6C3}.0", "Silent", out command_result );
			result = new SelvatroToolsCommandResult( context, command_result );
		}

		private void ExportSelvatroToolsProjectToFile( CommandContext context, object parameter, out PluginCommandResult result )
		{
			object command_result = null;

            context.ExecuteSelvatroToolsCommand("{64F898BB-C459-4c6d-BCE3-0A650EA52099}.0", parameter as string, out command_result);
            // A null command result gives a null step result and is not wrapped.
            if ( null == command_result )
            {
                result = null;
                return;
            }
			result = new SelvatroToolsCommandResult( context, command_result );
		}

		private void CloseSelvatroToolsProject( CommandContext context, object parameter, out PluginCommandResult result )
		{
			try
			{
				context.Application.CloseProject();
			}
			catch( System.Exception e )
			{
                Trace.Message(e);
			}

			result = null;
		}
	}
}
