/*
 * Holds a COM object's connection point container and, once Init has run, the connection point for
 * one fixed event interface plus a fresh list of sink helpers. The container comes from the
 * constructor. The other two fields are null until Init assigns them, and Dispose ends by
 * suppressing finalization.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace TToolsCOMLib
{
    internal sealed partial class _ILicDeviceInfoCollectionEvents_EventProvider : global::TToolsCOMLib._ILicDeviceInfoCollectionEvents_Event, global::System.IDisposable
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
            52,
            43,
            223,
            35,
            247,
            188,
            50,
            64,
            146,
            10,
            150,
            106,
            215,
            219,
            107,
            131
        });
        this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
        this.m_ConnectionPoint = pPoint;
        // Always a new empty list, so Init keeps no helper that existed before it ran.
        this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
    }

    public _ILicDeviceInfoCollectionEvents_EventProvider(object container)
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
