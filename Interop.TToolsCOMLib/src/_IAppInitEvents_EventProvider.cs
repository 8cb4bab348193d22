/*
 * Wraps a COM object as a connection point container for one outgoing event interface. Init finds
 * the connection point for a fixed interface ID and creates the empty sink helper list. The
 * constructor must run first because Init reads the stored container.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace TToolsCOMLib
{
    internal sealed partial class _IAppInitEvents_EventProvider : global::TToolsCOMLib._IAppInitEvents_Event, global::System.IDisposable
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
            108,
            15,
            42,
            119,
            4,
            197,
            6,
            66,
            136,
            50,
            93,
            224,
            210,
            29,
            172,
            33
            });
            // FindConnectionPoint turns a failing HRESULT, such as no connection point for this
            // ID, into an exception. When it throws, m_ConnectionPoint and the helper list keep
            // their old values.
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pPoint);
            m_ConnectionPoint = pPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public _IAppInitEvents_EventProvider(object container)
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
