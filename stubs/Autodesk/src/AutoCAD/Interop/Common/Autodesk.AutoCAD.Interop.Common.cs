namespace Autodesk.AutoCAD.Interop.Common
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Local COM database interface that exposes only ModelSpace.
    /// </summary>
    [Guid("96BE3ABE-9EB8-41C5-BFDA-F98B39184D3C"), TypeIdentifier, ComImport]
    public interface IAcadDatabase
    {
        [DispId(1)]
        AcadModelSpace ModelSpace { [DispId(1)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
