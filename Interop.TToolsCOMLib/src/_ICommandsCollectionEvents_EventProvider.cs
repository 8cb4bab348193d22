/*
 * Keeps a COM object as its connection point container and, through Init, finds the connection
 * point for one fixed event interface ID and creates an empty sink helper list. The constructor
 * must run before Init, because Init reads the stored container.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace TToolsCOMLib
{
    internal sealed partial class _ICommandsCollectionEvents_EventProvider : global::TToolsCOMLib._ICommandsCollectionEvents_Event, global::System.IDisposable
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
            137,
            128,
            156,
            224,
            9,
            75,
            38,
            79,
            162,
            48,
            110,
            138,
            22,
            194,
            9,
            199
        });
        // If the container has no connection point for this ID, FindConnectionPoint throws and
        // neither field below is assigned.
        this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
        this.m_ConnectionPoint = pPoint;
        this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
    }

    public _ICommandsCollectionEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException when the object lacks
            // IConnectionPointContainer; a null argument is stored and fails only in Init.
            m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Finalize();
            // Called after Finalize so the runtime does not finalize this object a second time.
            global::System.GC.SuppressFinalize(this);
        }
    }
}
