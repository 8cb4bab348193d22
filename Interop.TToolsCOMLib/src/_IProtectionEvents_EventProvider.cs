/*
 * Gives managed code a way to reach the events that a COM object raises through one outgoing
 * interface, which is identified by the fixed ID built in Init. The constructor only keeps the
 * object as its connection point container. Init then asks that container for the matching
 * connection point and starts an empty list of sink helpers. Until Init runs, both of those fields
 * stay null.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace TToolsCOMLib
{
    internal sealed partial class _IProtectionEvents_EventProvider : global::TToolsCOMLib._IProtectionEvents_Event, global::System.IDisposable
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
            2,
            97,
            236,
            109,
            105,
            216,
            96,
            65,
            152,
            174,
            153,
            52,
            246,
            217,
            187,
            192
        });
        this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
        this.m_ConnectionPoint = pPoint;
        this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
    }

    public _IProtectionEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if the object does not expose
            // IConnectionPointContainer. A null argument is stored as null and only fails later,
            // when Init calls FindConnectionPoint.
            m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Finalize();
            global::System.GC.SuppressFinalize(this);
        }
    }
}
