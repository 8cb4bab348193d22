// Stand-in for the CAD system's COM automation (no CAD program here): the application object and
// the COM view of a document. Every AcadApplicationClass is a view of the one in-process session.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplicationClass : AcadApplication
    {
        static bool visible;

        public bool Visible { get => visible; set => visible = value; }

        public AcadDocuments Documents => Application.DocumentManager;

        /// <summary>The stand-in has no window.</summary>
        public int HWND => 0;

        /// <summary>The stand-in carries the Civil 3D land and roadway objects.</summary>
        public object ListArx() => new[] { "aeccland.dbx", "aeccroadway.dbx" };

        /// <summary>
        /// Creates an object of the loaded class whose [ProgId] is progId, ignoring case as COM
        /// does, or whose full name is progId; the Civil 3D applications carry their ProgIDs. An
        /// unknown ProgID throws COMException.
        /// </summary>
        public object GetInterfaceObject(string progId)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !a.GlobalAssemblyCache)
                .SelectMany(LoadableTypes)
                .FirstOrDefault(t => t.FullName == progId || string.Equals(((ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute)))?.Value, progId, StringComparison.OrdinalIgnoreCase));
            if (type == null)
                throw new COMException("Invalid class string: " + progId, unchecked((int)0x800401F3));
            return Activator.CreateInstance(type);
        }

        static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }

    /// <summary>The COM view of a drawing, as a CAD document and as a Civil land and roadway document.</summary>
    internal class AcadDocumentObject : AcadDocument, AeccDocument, AeccRoadwayDocument
    {
        readonly Document document;
        internal AcadDocumentObject(Document document) { this.document = document; }

        public string Name => document.Name;
        public bool Active => document == Application.DocumentManager.MdiActiveDocument;
        public AcadDatabase Database => document.Database;
        public AcadModelSpace ModelSpace => document.Database.ModelSpaceRecord;
        public AcadBlocks Blocks => document.Database.BlockTable;
        public AcadLayers Layers => document.Database.LayerTable;
        public AeccPoints Points => document.Database.Points;
        public AeccPointGroups PointGroups => document.Database.PointGroups;
        public AeccSurfaces Surfaces => document.Database.Surfaces;
        public AeccPointStyles PointStyles => document.Database.PointStyles;
        public AeccLabelStyles PointLabelStyles => document.Database.LabelStyles;
        public AeccSurfaceStyles SurfaceStyles => document.Database.SurfaceStyles;
        public AeccSettingsRoot Settings => document.Database.Settings;
        public AeccAlignments Alignments => new RoadwayObjects(document.Database);
        public AeccCorridors Corridors => new RoadwayObjects(document.Database);

        public event IAcadDocumentEvents_EndSaveEventHandler EndSave;

        /// <summary>The stand-in has no drawing file format: the drawing takes the name and EndSave is raised.</summary>
        public void SaveAs(string FullFileName)
        {
            document.Name = FullFileName;
            EndSave?.Invoke(FullFileName);
        }
    }
}
