/*
 * Keeps a COM object as its connection point container and, through Init, finds the connection
 * point for one fixed event interface and creates an empty list of sink helpers. Until Init has
 * run, the connection point and the list are both null.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace TToolsCOMLib
{
    internal sealed partial class _IImportFiltersCollectionEvents_EventProvider : _IImportFiltersCollectionEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;

        private ArrayList m_aEventSinkHelpers;

        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint pPoint = null;
            Guid iid;
            iid = new Guid(new byte[16]
            {
            229,
            158,
            105,
            159,
            152,
            169,
            195,
            66,
            189,
            180,
            186,
            153,
            179,
            43,
            82,
            219
            });
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
            m_ConnectionPoint = pPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public _IImportFiltersCollectionEvents_EventProvider(object container)
        {
            // Throws InvalidCastException when the object does not expose
            // IConnectionPointContainer, so a wrong object fails here rather than in Init.
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
