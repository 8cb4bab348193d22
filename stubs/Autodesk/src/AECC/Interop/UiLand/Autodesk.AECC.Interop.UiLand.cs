// Stand-in for the CAD system's Civil 3D COM automation (no CAD program here): the land and
// roadway application and document interfaces, the application objects that GetInterfaceObject
// creates, and a drawing's alignments and corridors.
using System;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

using Aec = Autodesk.AEC.Interop.Base;
using AecBase = Autodesk.AEC.Interop.UIBase;
using C = System;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.AECC.Interop.UiLand
{
    /// <summary>
    /// COM interface for the Civil document; each DispId must match the type library or
    /// late-bound calls reach the wrong member.
    /// </summary>
    [Guid("E9330004-0064-4186-8DF9-3D5372B7DC57")]
    public interface IAeccDocument : AecBase.IAecBaseDocument, AecBase.IAecDocument, Autodesk.AutoCAD.Interop.IAcadDocument, Autodesk.AutoCAD.Interop.Common.IAcadDatabase
    {
        [DispId(30000021)]
        AeccSurfaceStyles SurfaceStyles { [DispId(30000021)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(30000029)]
        AeccLabelStyles PointLabelStyles { [DispId(30000029)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(30000043)]
        AeccPointStyles PointStyles { [DispId(30000043)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(30000049)]
        AeccPoints Points { [return: MarshalAs(UnmanagedType.Interface)][DispId(30000049)] get; }

        [DispId(30000051)]
        AeccPointGroups PointGroups { [return: MarshalAs(UnmanagedType.Interface)][DispId(30000051)] get; }

        [DispId(30000053)]
        AeccSurfaces Surfaces { [return: MarshalAs(UnmanagedType.Interface)][DispId(30000053)] get; }

        [DispId(30000062)]
        AeccSettingsRoot Settings { [DispId(30000062)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    public interface AeccDocument : IAeccDocument { }

    public interface IAeccApplication
    {
        AcadDocument ActiveDocument { get; }
        void ZoomExtents();
    }

    public interface AeccApplication : IAeccApplication { }

    /// <summary>
    /// The land application: a view of the active drawing of the one CAD session.
    /// </summary>
    [ProgId("AeccXUiLand.AeccApplication.9.0")]
    internal class AeccApplicationClass : AeccApplication
    {
        public AcadDocument ActiveDocument
        {
            get { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.AcadDocument; }
        }

        public void ZoomExtents() { }
    }
}

namespace Autodesk.AECC.Interop.UiRoadway
{
    public interface AeccRoadwayApplication
    {
        AeccRoadwayDocument ActiveDocument { get; }
    }

    public interface AeccRoadwayDocument
    {
        AeccAlignments Alignments { get; }
        AeccCorridors Corridors { get; }
    }

    /// <summary>Add puts a new alignment of that name on the layer, which is created if missing (none: layer 0).</summary>
    public interface AeccAlignments { AeccAlignment Add(string name, string layer); }

    /// <summary>Add puts a new corridor of that name on the layer, which is created if missing (none: layer 0).</summary>
    public interface AeccCorridors { AeccCorridor Add(string name, string layer); }

    public interface AeccAlignment { int ObjectID { get; } string Name { get; } }

    public interface AeccCorridor { int ObjectID { get; } string Name { get; } }

    /// <summary>
    /// The roadway application: a view of the active drawing of the one CAD session.
    /// </summary>
    [ProgId("AeccXUiRoadway.AeccRoadwayApplication.9.0")]
    internal class AeccRoadwayApplicationClass : AeccRoadwayApplication
    {
        public AeccRoadwayDocument ActiveDocument =>
            (AeccRoadwayDocument)Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.AcadDocument;
    }

    /// <summary>An alignment or corridor: a named model-space entity whose ObjectID is its handle.</summary>
    internal class RoadwayObject : Autodesk.AutoCAD.DatabaseServices.Entity, AeccAlignment, AeccCorridor
    {
        public int ObjectID => (int)HandleValue;
        public string Name { get; set; }
    }

    internal class RoadwayObjects : AeccAlignments, AeccCorridors
    {
        readonly Autodesk.AutoCAD.DatabaseServices.Database database;
        internal RoadwayObjects(Autodesk.AutoCAD.DatabaseServices.Database database) { this.database = database; }

        RoadwayObject Add(string name, string layer)
        {
            var item = new RoadwayObject { Name = name };
            database.ModelSpaceRecord.AppendEntity(item);
            if (!string.IsNullOrEmpty(layer))
                item.Layer = ((AcadLayers)database.LayerTable).Add(layer).Name;
            return item;
        }

        AeccAlignment AeccAlignments.Add(string name, string layer) => Add(name, layer);
        AeccCorridor AeccCorridors.Add(string name, string layer) => Add(name, layer);
    }
}

namespace Autodesk.AEC.Interop.Base
{
    public interface IAecBaseDatabase { }
    public interface IAecDatabase { }
}

namespace Autodesk.AEC.Interop.UIBase
{
    public interface IAecBaseDocument { }
    public interface IAecDocument { }
}
