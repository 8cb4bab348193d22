/*
 * Holds a COM object as a connection point container for the import-filter event interface. Init
 * locates that interface's connection point by a fixed ID and pairs it with a new, empty list of
 * sink helpers. Dispose calls Finalize itself.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace TToolsCOMLib
{
    internal sealed partial class _ISelvatroImportFilterEvents_EventProvider : global::TToolsCOMLib._ISelvatroImportFilterEvents_Event, global::System.IDisposable
    {
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private global::System.Collections.ArrayList m_aEventSinkHelpers;

        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
        global::System.Runtime.InteropServices.ComTypes.IConnectionPoint pPoint = null;
        global::System.Guid iid;
        iid = new global::System.Guid(new byte[16]
        {
            8,
            6,
            163,
            54,
            198,
            205,
            251,
            66,
            138,
            123,
            26,
            94,
            239,
            139,
            178,
            140
        });
        this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
        this.m_ConnectionPoint = pPoint;
        // Init does not check for an existing list and always replaces this field with an empty
        // one.
        this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
    }

    public _ISelvatroImportFilterEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Finalize();
            global::System.GC.SuppressFinalize(this);
        }
    }
}
