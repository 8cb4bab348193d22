/*
 * Declares nine sealed sink classes, one per event interface, each implementing its interface and
 * keeping a public integer cookie that its constructor sets to zero. Only the command and session
 * sinks declare methods: each copies its arguments to a matching public delegate field and calls
 * it only when that field is non-null, so an event without a handler is ignored. The other seven
 * classes hold just the cookie. Warning 1591 is turned off because these public members carry no
 * XML doc comments.
 */
#pragma warning disable 1591

namespace TToolsCOMLib
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// FHidden hides the type from type-library browsers, and ClassInterfaceType.None means COM
    /// sees only the implemented event interface, not a generated class interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IProtectionEvents_SinkHelper : _IProtectionEvents
    {
        /// <summary>
        /// Public and mutable. Nothing in this class reads it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Internal, so only code in this assembly can create sinks.
        /// </summary>
        internal _IProtectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IAppInitEvents_SinkHelper : _IAppInitEvents
    {
        public int m_dwCookie;
        
        internal _IAppInitEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ILicDeviceInfoCollectionEvents_SinkHelper : _ILicDeviceInfoCollectionEvents
    {
        public int m_dwCookie;
        
        internal _ILicDeviceInfoCollectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISelvatroCommandEvents_SinkHelper : _ISelvatroCommandEvents
    {
        /// <summary>
        /// Null means no handler, and OnExecute then does nothing.
        /// </summary>
        public _ISelvatroCommandEvents_OnExecuteEventHandler m_OnExecuteDelegate;
        
        public _ISelvatroCommandEvents_OnExecuteFailedEventHandler m_OnExecuteFailedDelegate;
        
        public int m_dwCookie;
        
        /// <summary>
        /// Passes both arguments to the delegate unchanged, with no checks or conversions.
        /// </summary>
        public void OnExecute(object a, object b)
        {
            if ((this.m_OnExecuteDelegate != null))
            {
                this.m_OnExecuteDelegate(a, b);
            }
        }
        
        /// <summary>
        /// For example, a call with b = 5 invokes the delegate with that same 5. Nothing is
        /// reported back to the caller.
        /// </summary>
        public void OnExecuteFailed(object a, int b)
        {
            if ((this.m_OnExecuteFailedDelegate != null))
            {
                this.m_OnExecuteFailedDelegate(a, b);
            }
        }
        
        internal _ISelvatroCommandEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            // Both delegates start null, so events that arrive before a handler is assigned are
            // dropped.
            this.m_OnExecuteDelegate = null;
            this.m_OnExecuteFailedDelegate = null;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ICommandsCollectionEvents_SinkHelper : _ICommandsCollectionEvents
    {
        public int m_dwCookie;
        
        internal _ICommandsCollectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISelvatroSessionEvents_SinkHelper : _ISelvatroSessionEvents
    {
        /// <summary>
        /// Each of the four delegate fields works on its own, so assigning one handler leaves the
        /// other events ignored.
        /// </summary>
        public _ISelvatroSessionEvents_OnSessionStartedEventHandler m_OnSessionStartedDelegate;
        
        public _ISelvatroSessionEvents_OnSessionFinishedEventHandler m_OnSessionFinishedDelegate;
        
        public _ISelvatroSessionEvents_OnSessionProgressEventHandler m_OnSessionProgressDelegate;
        
        public _ISelvatroSessionEvents_OnSessionStatusEventHandler m_OnSessionStatusDelegate;
        
        public int m_dwCookie;
        
        public void OnSessionStarted(object session)
        {
            if ((this.m_OnSessionStartedDelegate != null))
            {
                this.m_OnSessionStartedDelegate(session);
            }
        }
        
        public void OnSessionFinished(object session, int outcome)
        {
            if ((this.m_OnSessionFinishedDelegate != null))
            {
                this.m_OnSessionFinishedDelegate(session, outcome);
            }
        }
        
        /// <summary>
        /// No range check is made, so a value of 150 or -1 still reaches the handler.
        /// </summary>
        public void OnSessionProgress(int percent)
        {
            if ((this.m_OnSessionProgressDelegate != null))
            {
                this.m_OnSessionProgressDelegate(percent);
            }
        }
        
        /// <summary>
        /// A null or empty string is forwarded just as it is.
        /// </summary>
        public void OnSessionStatus(string text)
        {
            if ((this.m_OnSessionStatusDelegate != null))
            {
                this.m_OnSessionStatusDelegate(text);
            }
        }
        
        internal _ISelvatroSessionEvents_SinkHelper()
        {
            // Cookie and all four delegates start cleared, matching the command sink.
            this.m_dwCookie = 0;
            this.m_OnSessionStartedDelegate = null;
            this.m_OnSessionFinishedDelegate = null;
            this.m_OnSessionProgressDelegate = null;
            this.m_OnSessionStatusDelegate = null;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISelvatroImportFilterEvents_SinkHelper : _ISelvatroImportFilterEvents
    {
        public int m_dwCookie;
        
        internal _ISelvatroImportFilterEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IImportFiltersCollectionEvents_SinkHelper : _IImportFiltersCollectionEvents
    {
        public int m_dwCookie;
        
        internal _IImportFiltersCollectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ICmdParamsCollectionEvents_SinkHelper : _ICmdParamsCollectionEvents
    {
        /// <summary>
        /// Like the other delegate-free sinks, this class holds only the cookie.
        /// </summary>
        public int m_dwCookie;
        
        internal _ICmdParamsCollectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
}

#pragma warning restore 1591
