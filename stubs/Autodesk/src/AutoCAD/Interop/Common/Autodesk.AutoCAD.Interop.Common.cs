// Stand-in for the CAD system's COM automation (no CAD program here): the common interfaces. The
// managed objects implement them, so each COM object is a view of the drawing's database.
namespace Autodesk.AutoCAD.Interop.Common
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM database interface that exposes only ModelSpace.
    /// </summary>
    [Guid("96BE3ABE-9EB8-41C5-BFDA-F98B39184D3C")]
    public interface IAcadDatabase
    {
        [DispId(1)]
        AcadModelSpace ModelSpace { [DispId(1)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    public interface AcadDatabase : IAcadDatabase { }

    public interface AcadEntity { }

    public interface AcadBlockReference : AcadEntity
    {
        string Name { get; }
        /// <summary>A boxed double[3].</summary>
        object InsertionPoint { get; }
        double Rotation { get; }
        double XScaleFactor { get; }
    }

    /// <summary>
    /// Enumerates the objects in the block (not their ids, as the managed record does).
    /// </summary>
    public interface IAcadBlock : IEnumerable
    {
        string Name { get; }
        /// <summary>A boxed double[3].</summary>
        object Origin { get; }
        new IEnumerator GetEnumerator();
    }

    public interface AcadBlock : IAcadBlock { }

    public interface AcadModelSpace : IAcadBlock { }

    public interface AcadBlocks : IEnumerable
    {
        AcadBlock Item(object index);
        new IEnumerator GetEnumerator();
    }

    public interface AcadLayer
    {
        string Name { get; }
    }

    /// <summary>
    /// Item throws for a missing name; Add returns the layer of that name, created if missing.
    /// </summary>
    public interface AcadLayers : IEnumerable
    {
        AcadLayer Item(object index);
        AcadLayer Add(string name);
        new IEnumerator GetEnumerator();
    }

    /// <summary>Components in 0 to 255.</summary>
    public interface AcadAcCmColor
    {
        int Red { get; }
        int Green { get; }
        int Blue { get; }
    }
}
