#pragma warning disable 1591

namespace Autodesk.AECC.Interop.UiLand
{

    /// <summary>
    /// Only the members used here are declared; dispatch ids, not their order in the file, bind
    /// them to the COM server.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E9330004-0064-4186-8DF9-3D5372B7DC57")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAeccDocument : Autodesk.AEC.Interop.UIBase.IAecBaseDocument, Autodesk.AEC.Interop.UIBase.IAecDocument, Autodesk.AutoCAD.Interop.IAcadDocument, Autodesk.AutoCAD.Interop.Common.IAcadDatabase
    {
        
        /// <summary>
        /// DispIds 30000049 and 30000051 must stay as given, since embedded types call by these
        /// ids.
        /// </summary>
        Autodesk.AECC.Interop.Land.AeccPoints Points {
            [System.Runtime.InteropServices.DispIdAttribute(30000049)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        Autodesk.AECC.Interop.Land.AeccPointGroups PointGroups {
            [System.Runtime.InteropServices.DispIdAttribute(30000051)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}

#pragma warning restore 1591
