/*
 * Wires the plugin into AutoCAD. At load it writes an embedded key resource to a temporary file,
 * starts the COM tools application with the license file beside the assembly and that key, creates
 * the four command objects, and hooks ribbon and document events. At unload it unhooks those
 * events and disposes the contexts. Each registered AutoCAD command is a static method that passes
 * a parameter string to one of the shared static command objects, whose CallExecute runs against
 * the current context. That context is recomputed whenever another drawing becomes current. The
 * menu customization file is loaded once the ribbon control has loaded, or at load when the ribbon
 * already exists, by queueing command-line strings.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Customization;
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

using Autodesk.AutoCAD.EditorInput;
using System.Diagnostics;
using Microsoft.Win32;
using Autodesk.AutoCAD.Runtime;
using System.Windows;
using Autodesk.AutoCAD.Ribbon;
using CADOnPlugin2011.resources;

namespace BraveLix
{
public partial class PluginExtension : IExtensionApplication
    {
		/// <summary>
		/// Disposed in Terminate together with every context it holds.
		/// </summary>
		private static ContextCollection m_Contexts;
		/// <summary>
		/// CallExecute runs commands against this context. It is null until DoInitialize picks one
		/// for the active drawing, and it is replaced on each DocumentBecameCurrent.
		/// </summary>
		private static CommandContext m_CurrentContext;
		/// <summary>
		/// Commands created by LoadPluginCommands; set back to null in Terminate.
		/// </summary>
		private static List<PluginCommand> m_PluginCommands;
		/// <summary>
		/// These are static because the CommandMethod entry points are static. Before Initialize
		/// and after Terminate they are null, so a command run then throws inside its try and the
		/// error is traced.
		/// </summary>
		public static CADOnToolsCommand m_CADOnToolsCommand = null;
		public static ExportFileCommand m_ExportFileCommand = null;
		public static ImportFileCommand m_ImportFileCommand = null;
		public static LicenseDialogCommand m_LicenseDialogCommand = null;
        /// <summary>
        /// The COM tools application shared by all commands through the Application property;
        /// created once in DoInitialize.
        /// </summary>
        private static TToolsCOMLib.TToolsAppClass m_Application = null;
	
 		/// <summary>
 		/// AutoCAD calls this when it loads the assembly. Any failure during setup is shown in a
 		/// message box and does not propagate to the host.
 		/// </summary>
 		public void Initialize() 
 		{
 			try
 			{
 				DoInitialize();
			}
			catch(System.Exception ex)
			{
				string phrase = ">Exception thrown, \nStack trace : " + ex.StackTrace + "\nMessage : " + ex.Message;
				MessageBox.Show(phrase);	  
			}
 		}
        // the initialize was contained in this function
        // putting it in an outer try scope so we can catch errors
        public void DoInitialize()
        {
            
            // GetTempFileName creates an empty unique file. Create mode then overwrites it with
            // the embedded key bytes so Init can read the key from a path.
            string key_file_path = Path.GetTempFileName();
            
            FileStream fs = File.Open(key_file_path, FileMode.Create, FileAccess.Write, FileShare.None);
            fs.Write(Resources.key, 0, Resources.key.Length);
            fs.Close();
            
            // Init takes the license file next to this assembly and the key file path. The key
            // file is deleted as soon as Init returns.
            m_Application = new TToolsCOMLib.TToolsAppClass();
            m_Application.Init(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "acad.lic"), key_file_path);
            File.Delete(key_file_path);
            
            // Empties the trash that the project-creation steps later move old project files into.
            Trash.EmptyTrash();

            m_Contexts = new ContextCollection();
            m_CurrentContext = null;
            m_PluginCommands = null;

            // Must run after m_Contexts exists and before the events are hooked, because it
            // creates the command objects that the static entry points use.
            LoadPluginCommands();

            // The ribbon may not exist at load time. The customization load is therefore deferred
            // until the palette set is created and its control has loaded; a palette set that
            // already exists was created before this load, so the file is loaded now.
            RibbonServices.RibbonPaletteSetCreated += OnRibbonPaletteSetCreated;
            if (null != RibbonServices.RibbonPaletteSet)
                SelvatroLoadCUI();
            
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentBecameCurrent += OnDocumentBecameCurrent;
            
            // Picks the context for the drawing that is current at load time, so commands work
            // before any switch event arrives.
            m_CurrentContext = GetContextForDrawing(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument);
        }

		/// <summary>
		/// AutoCAD calls this on unload. It reverses DoInitialize: it unhooks the events, drops the
		/// command objects, and disposes the current context and the collection.
		/// </summary>
		public void Terminate()
		{
			Trash.EmptyTrash();

			if (null != RibbonServices.RibbonPaletteSet)
				RibbonServices.RibbonPaletteSet.RibbonControl.Loaded -= OnRibbonControlLoaded;
			RibbonServices.RibbonPaletteSetCreated -= OnRibbonPaletteSetCreated;

			Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentBecameCurrent -= OnDocumentBecameCurrent;

			m_CADOnToolsCommand = null;
			m_ExportFileCommand = null;
			m_ImportFileCommand = null;
			m_LicenseDialogCommand = null;

			m_PluginCommands = null;

			if ( null != m_CurrentContext )
			{
				m_CurrentContext.Dispose();
				m_CurrentContext = null;
			}

			if ( null != m_Contexts )
			{
				m_Contexts.Dispose();
				m_Contexts = null;
			}
			
			try
			{
				m_Application = null;
			}
			catch( System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

        /// <summary>
        /// Exposes the shared COM application instance, which is null before DoInitialize and after
        /// Terminate.
        /// </summary>
        public TToolsCOMLib.TToolsAppClass Application
        {
            get
            {
                return m_Application;
            }
        }

        /// <summary>
        /// Resolves the customization file in the assembly's folder. For example, an assembly in
        /// folder P gives P\selvatro_magnet.cuix.
        /// </summary>
        public static string GetCUIFilePath()
        {
            string dir_path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string file_path = System.IO.Path.Combine(dir_path, "selvatro_magnet.cuix");

            return file_path;
        }

		/// <summary>
		/// Switching drawings swaps the context that all later commands run against.
		/// </summary>
		private void OnDocumentBecameCurrent( object sender, DocumentCollectionEventArgs e )
		{
			Trace.Message("Current document changed\n");

            m_CurrentContext = GetContextForDrawing(e.Document);
		}

		/// <summary>
		/// The Loaded handler is attached only here, because RibbonControl is reached through the
		/// palette set, which exists only once this event fires.
		/// </summary>
		private void OnRibbonPaletteSetCreated( object sender, EventArgs e )
		{
			RibbonServices.RibbonPaletteSet.RibbonControl.Loaded += OnRibbonControlLoaded;
		}

		private void OnRibbonControlLoaded( object sender, RoutedEventArgs e )
		{
			SelvatroLoadCUI();
		}


		public void RegisterPluginCommand( PluginCommand plugin_command )
		{
			m_PluginCommands.Add( plugin_command );
		}

		public CommandContext CurrentContext
		{
			get { return m_CurrentContext; }
		}

		/// <summary>
		/// Makes sure the customization file beside the assembly is in the main menu's partial
		/// customization list. If the stored entry already has the same path, ignoring case,
		/// nothing is done. If it points to another file that still exists, that menu group is
		/// unloaded by alias first. If that file is gone, the stale entry is removed. The file is
		/// then loaded by queueing cuiload on the command line.
		/// </summary>
		public static void SelvatroLoadCUI()
		{
             try
             {  
                string file_path = GetCUIFilePath();
                Trace.Message("Selvatro CUI file is: " + file_path + "\n");

                Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;

                // The code appends .cuix to the MENUNAME value to open the main customization file
                // as a CustomizationSection.
                string menu = (string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME");
                menu = menu + ".cuix";

                CustomizationSection cs = new CustomizationSection(menu);

                PartialCuiFileCollection pcifc = cs.PartialCuiFiles;

                if (pcifc.Contains(file_path))
                {
                    int idx = pcifc.IndexOf(file_path);

                    string old_file_path = pcifc.GetFileNameByIndex(idx);
                    Trace.Message("\nOld customization file path is\"" + old_file_path + "\".\n");

                    // Case-insensitive, so the same path written with different casing counts as
                    // already loaded.
                    if (String.Equals(file_path, old_file_path, StringComparison.CurrentCultureIgnoreCase))
                    {
                        Trace.Message("\nCustomization file \"" + file_path + "\" already loaded.\n");
                        return;
                    }
                    if (System.IO.File.Exists(old_file_path))
                    {
                        Trace.Message("\nFound old customization file \"" + old_file_path + "\", removing from CUI.\n");

                        string alias = System.IO.Path.GetFileNameWithoutExtension(old_file_path);

                        Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

                        // CMDECHO and FILEDIA are set to 0 below, before any queued command runs,
                        // so the unload also runs quietly; they are restored after the load.

                        // Unload menu group
                        doc.SendStringToExecute(
                            "_.cuiunload \"" + alias + "\" ",
                            false, false, false);
                    }
                    else
                    {
                        Trace.Message("\nRemove entry ftom partial CUI file collection, index=" + idx.ToString() + "\n");
                        // The registered file no longer exists on disk, so its entry is removed
                        // directly and not unloaded through the command line.
                        pcifc.RemoveAt(idx);
                        cs.Save();
                    }
                }

                Trace.Message("\nAdding customization file \"" + file_path + "\" to CUI.\n");

                // Runs whether or not an old entry was handled. When an unload was queued above,
                // this cuiload is queued after it.
                Document doc0 = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

                object cmd_echo = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("CMDECHO");
                object dialog_mode = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("FILEDIA");
                Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("CMDECHO", 0);
                Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("FILEDIA", 0);

                // The path is quoted so a folder name with spaces reaches cuiload as one argument;
                // the trailing space ends the command input.
                doc0.SendStringToExecute("_.cuiload \"" + file_path + "\" ", false, false, false);
                doc0.SendStringToExecute("(setvar \"FILEDIA\" " + dialog_mode.ToString() + ")(princ) ", false, false, false);
                doc0.SendStringToExecute("(setvar \"CMDECHO\" " + cmd_echo.ToString() + ")(princ) ", false, false, false);
            }
            catch (System.Exception e)
            {
                Trace.Message(e);
            }
		}


		private void LoadPluginCommands()
		{
			Trace.Message("LoadPluginCommands\n");

			// Must be created before the commands below, because their base constructor adds each
			// of them to this list through RegisterPluginCommand.
			m_PluginCommands = new List<PluginCommand>();
			m_CADOnToolsCommand = new CADOnToolsCommand(this);
			m_ExportFileCommand = new ExportFileCommand(this);
			m_ImportFileCommand = new ImportFileCommand(this);
			m_LicenseDialogCommand = new LicenseDialogCommand(this);

		}

		/// <summary>
		/// Every entry point follows the same pattern: pass a parameter string to a shared command
		/// object's CallExecute and trace any exception, so errors are written to the trace and not
		/// raised into AutoCAD.
		/// </summary>
		[CommandMethod("SELVATRO_IMPORT")]
		public static void SelvatroImport()
		{
			try
			{
				string value = string.Empty;
				m_ImportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}

		[CommandMethod("MAGNET_TOOLS")]
		public static void SelvatroTools()
		{
			try
			{
				string value = string.Empty;
				m_CADOnToolsCommand.CallExecute(value);
			}
			catch (System.Exception e)
			{
				Trace.Message(e);
			}
		}

		[CommandMethod("SELVATRO_EXPORT")]
		public static void SelvatroExport()
		{
			try
			{
				string value = string.Empty;
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{			
				Trace.Message(e);
			}
		}

		[CommandMethod("SELVATRO_EXPORT_TO_MJF")]
		public static void SelvatroExportToMJF()
		{
			try
			{
				// This string travels unchanged through the chain to
				// ExportSelvatroToolsProjectToFile, which passes it to the tools command as its
				// argument. The export commands below differ only in this string.
				string value = @",All files\Field Software Jobs\MAGNET Field Job";
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}

		[CommandMethod("SELVATRO_EXPORT_TO_LN3")]
		public static void SelvatroExportToLN3()
		{
			try
			{
				string value = @",All files\Design\Selvatro 3D Linework";
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}
		
		[CommandMethod("SELVATRO_EXPORT_TO_PT3")]
		public static void SelvatroExportToPT3()
		{
			try
			{
				string value = @",All files\Coordinates\Selvatro 3D";
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}
		
		[CommandMethod("SELVATRO_EXPORT_TO_RD3")]
		public static void SelvatroExportToRD3()
		{
			try
			{
				string value = @",All files\Roads\Selvatro 3D";
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}
		
		[CommandMethod("SELVATRO_EXPORT_TO_TN3")]
		public static void SelvatroExportToTN3()
		{
			try
			{
				string value = @",All files\Design\Selvatro 3D Surface";
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}

		[CommandMethod("SELVATRO_EXPORT_TO_GC3")]
		public static void SelvatroExportToGC3()
		{
			try
			{
				string value = @",All files\Localization\Selvatro 3D";
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}

		[CommandMethod("SELVATRO_EXPORT_TO_TP3")]
		public static void SelvatroExportToTP3()
		{
			try
			{
				string value = @",All files\Selvatro 3DMC Project";
				m_ExportFileCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}

		[CommandMethod("SELVATRO_EXPORT_TO_ENTERPRISE")]
		public static void SelvatroExportToEnterprise()
		{
		}

		[CommandMethod("SELVATRO_LICENSE")]
		public static void SelvatroLicense()
		{
			try
			{
				string value = string.Empty;
				m_LicenseDialogCommand.CallExecute(value);
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}

		/// <summary>
		/// Unlike the other commands, this one does not go through a PluginCommand, so it does not
		/// depend on a current context.
		/// </summary>
		[CommandMethod("SELVATRO_ABOUT")]
		public static void SelvatroAbout()
		{
			try
			{
				AboutDialog about_dialog = new AboutDialog();
				about_dialog.Show();
			}
			catch(System.Exception e)
			{
				Trace.Message(e);
			}
		}


	}

}
