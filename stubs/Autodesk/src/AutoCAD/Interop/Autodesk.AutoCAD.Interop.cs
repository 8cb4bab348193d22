// Stand-in for the CAD system's COM automation (no CAD program here): the document interfaces,
// declared once for every part; the classes in this folder implement them in memory.
#pragma warning disable 1591

namespace Autodesk.AutoCAD.Interop
{

    /// <summary>
    /// The GUID identifies the document interface of the COM type library. ModelSpace comes from
    /// IAcadDatabase.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("A21683C6-3E9E-4DC2-A108-75BA7D7097F7")]
    public interface IAcadDocument : Autodesk.AutoCAD.Interop.Common.IAcadDatabase
    {
        
        Autodesk.AutoCAD.Interop.Common.AcadBlocks Blocks {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        Autodesk.AutoCAD.Interop.Common.AcadLayers Layers {
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(35)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        bool Active {
            [System.Runtime.InteropServices.DispIdAttribute(56)]
            get;
        }
        
        Autodesk.AutoCAD.Interop.Common.AcadDatabase Database {
            [System.Runtime.InteropServices.DispIdAttribute(67)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>Saves the drawing under that file name.</summary>
        void SaveAs(string FullFileName);
    }
    
    [System.Runtime.InteropServices.GuidAttribute("9A7C0FAB-9E46-46CD-8902-0BDEA01A36BB")]
    [System.Reflection.DefaultMemberAttribute("Item")]
    public interface IAcadDocuments : System.Collections.IEnumerable
    {
        
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        AcadDocument Item([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
        
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshal" +
            "ers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        AcadDocument Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object TemplateName);
    }

    public delegate void IAcadDocumentEvents_EndSaveEventHandler(string FileName);

    public interface IAcadDocumentEvents_Event
    {
        /// <summary>Raised after the document was saved, with the file it was saved to.</summary>
        event IAcadDocumentEvents_EndSaveEventHandler EndSave;
    }

    public interface AcadDocument : IAcadDocument, IAcadDocumentEvents_Event { }

    public interface AcadDocuments : IAcadDocuments { }

    /// <summary>
    /// In the AutoCAD interop assembly, IAcadApplication is a COM-imported dispatch interface with
    /// a GUID. This stub declares a plain managed interface with only these members, so calls reach
    /// whatever in-memory class implements it.
    /// </summary>
    public interface IAcadApplication
    {
        bool Visible { get; set; }
        AcadDocuments Documents { get; }
        /// <summary>The main window; 0 when there is none.</summary>
        int HWND { get; }
        /// <summary>A string[] of the loaded modules.</summary>
        object ListArx();
        object GetInterfaceObject(string progId);
    }

    public interface AcadApplication : IAcadApplication { }
}

#pragma warning restore 1591
