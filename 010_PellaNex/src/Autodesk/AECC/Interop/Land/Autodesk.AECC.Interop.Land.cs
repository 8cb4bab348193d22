#pragma warning disable 1591

namespace Autodesk.AECC.Interop.Land
{

    /// <summary>
    /// TypeIdentifier marks this as an embedded interop type, matched to the real COM interface by
    /// its GUID rather than by assembly identity.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E932003A-0064-4186-8DF9-3D5372B7DC57")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAeccDatabase : Autodesk.AEC.Interop.Base.IAecBaseDatabase, Autodesk.AEC.Interop.Base.IAecDatabase, Autodesk.AutoCAD.Interop.Common.IAcadDatabase
    {
        /// <summary>
        /// The DispId must match the server's type library; a wrong value binds the property to a
        /// different member.
        /// </summary>
        AeccPoints Points { [System.Runtime.InteropServices.DispIdAttribute(10000621)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }

        /// <summary>
        /// ObjectIdToObject is declared with an int ObjectID and returns an IDispatch object that
        /// callers must cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object ObjectIdToObject([System.Runtime.InteropServices.InAttribute()] int ObjectID);
    }
}

#pragma warning restore 1591
