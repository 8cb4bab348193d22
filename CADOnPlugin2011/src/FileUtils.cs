/*
 * Builds the paths of the companion files that belong to a project file, and reads the user
 * profile folder.
 */
using System;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;


namespace BraveLix
{
	class FileUtils
	{
        public static string GetUserDir()
        {
            return Environment.GetEnvironmentVariable("USERPROFILE");
        }

        /// <summary>
        /// Replaces the project's extension with .options.jff in the same folder. For example,
        /// C:\T\tmpA1.mjt gives C:\T\tmpA1.options.jff.
        /// </summary>
        public static string MakeOptionsFileName( string project_path )
        {
            string proj_name = Path.GetFileNameWithoutExtension(project_path);
            string proj_dir  = Path.GetDirectoryName(project_path);

            return proj_dir + System.IO.Path.DirectorySeparatorChar + proj_name + ".options.jff";
        }

        /// <summary>
        /// Works like MakeOptionsFileName but uses .settings.jff, so tmpA1.mjt gives
        /// tmpA1.settings.jff.
        /// </summary>
        public static string MakeSettingsFileName( string project_path )
        {
            string proj_name = Path.GetFileNameWithoutExtension(project_path);
            string proj_dir  = Path.GetDirectoryName(project_path);

            return proj_dir + System.IO.Path.DirectorySeparatorChar + proj_name + ".settings.jff";
        }
    }
}
