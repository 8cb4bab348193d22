/*
 * Wraps a COM object as a connection point container for the command-parameter collection events.
 * Init resolves the connection point from a fixed interface ID and starts an empty helper list.
 * Dispose runs Finalize at once.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace TToolsCOMLib
{
    internal sealed partial class _ICmdParamsCollectionEvents_EventProvider : global::TToolsCOMLib._ICmdParamsCollectionEvents_Event, global::System.IDisposable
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
            248,
            141,
            200,
            245,
            15,
            72,
            17,
            79,
            178,
            51,
            252,
            142,
            46,
            51,
            74,
            114
            });
            // If the container has no connection point for this ID, FindConnectionPoint throws,
            // and neither field below is assigned.
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
            m_ConnectionPoint = pPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public _ICmdParamsCollectionEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
