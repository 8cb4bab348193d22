namespace Autodesk.AutoCAD.Interop
{
    using Autodesk.AutoCAD.Interop.Common;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Local COM interface for the drawing document; ModelSpace, Blocks, Layers and Database are
    /// exposed by dispatch id.
    /// </summary>
    [ComImport, Guid("A21683C6-3E9E-4DC2-A108-75BA7D7097F7"), TypeIdentifier]
    public interface IAcadDocument : Autodesk.AutoCAD.Interop.Common.IAcadDatabase
    {
        [DispId(1)]
        Autodesk.AutoCAD.Interop.Common.AcadModelSpace ModelSpace { [DispId(1)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(3)]
        Autodesk.AutoCAD.Interop.Common.AcadBlocks Blocks { [DispId(3)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        Autodesk.AutoCAD.Interop.Common.AcadLayers Layers { [DispId(7)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x43)]
        Autodesk.AutoCAD.Interop.Common.AcadDatabase Database { [DispId(0x43)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
