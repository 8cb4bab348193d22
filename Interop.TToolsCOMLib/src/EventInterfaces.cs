/*
 * The tools application's outgoing (source) interfaces, the delegates of their events and the
 * _Event interfaces through which managed code subscribes. Each IID is the one its provider's Init
 * asks the connection point container for; the methods are those its sink helper forwards. The
 * ComEventInterface attribute names the provider that the runtime builds when a handler is added
 * to a COM object's event.
 */
using System.Runtime.InteropServices;

namespace TToolsCOMLib
{
    /// <summary>
    /// Declares no methods, so its _Event interface below has no events to subscribe to.
    /// </summary>
    [Guid("772A0F6C-C504-4206-8832-5DE0D21DAC21"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAppInitEvents
    {
    }

    [Guid("F5C88DF8-480F-4F11-B233-FC8E2E334A72"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ICmdParamsCollectionEvents
    {
    }

    [Guid("E09C8089-4B09-4F26-A230-6E8A16C209C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ICommandsCollectionEvents
    {
    }

    [Guid("9F699EE5-A998-42C3-BDB4-BA99B32B52DB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IImportFiltersCollectionEvents
    {
    }

    [Guid("23DF2B34-BCF7-4032-920A-966AD7DB6B83"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ILicDeviceInfoCollectionEvents
    {
    }

    [Guid("6DEC6102-D869-4160-98AE-9934F6D9BBC0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IProtectionEvents
    {
    }

    /// <summary>
    /// The method order and signatures must match what the sink helper forwards. A change here must
    /// also be made to the matching delegates and to the _Event interface below.
    /// </summary>
    [Guid("E44C62E2-C57F-4FE6-98DB-E975115A8546"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISelvatroCommandEvents
    {
        /// <summary>
        /// Both arguments arrive as object, so a handler must cast them before use.
        /// </summary>
        void OnExecute(object a, object b);

        /// <summary>
        /// Unlike OnExecute, the second argument here is an int.
        /// </summary>
        void OnExecuteFailed(object a, int b);
    }

    [Guid("36A30608-CDC6-42FB-8A7B-1A5EEF8BB28C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISelvatroImportFilterEvents
    {
    }

    /// <summary>
    /// Four callbacks. Each has a delegate of the same suffix and an event on
    /// _ISelvatroSessionEvents_Event.
    /// </summary>
    [Guid("7FA8FCAD-30D0-4200-AC5E-8D0B8EEE65FC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISelvatroSessionEvents
    {
        void OnSessionStarted(object session);

        void OnSessionFinished(object session, int outcome);

        /// <summary>
        /// Arrives as a plain int. Nothing in this declaration limits its range.
        /// </summary>
        void OnSessionProgress(int percent);

        void OnSessionStatus(string text);
    }

    /// <summary>
    /// Each delegate mirrors the parameter list of the interface method named in its suffix, so
    /// handlers receive the same arguments the COM source sends.
    /// </summary>
    public delegate void _ISelvatroCommandEvents_OnExecuteEventHandler(object a, object b);

    public delegate void _ISelvatroCommandEvents_OnExecuteFailedEventHandler(object a, int b);

    public delegate void _ISelvatroSessionEvents_OnSessionStartedEventHandler(object session);

    public delegate void _ISelvatroSessionEvents_OnSessionFinishedEventHandler(object session, int outcome);

    public delegate void _ISelvatroSessionEvents_OnSessionProgressEventHandler(int percent);

    public delegate void _ISelvatroSessionEvents_OnSessionStatusEventHandler(string text);

    /// <summary>
    /// With no events to add, no handler can ever cause the runtime to build the provider named
    /// here. ComVisible(false) keeps these managed-only interfaces out of what is exposed to COM.
    /// </summary>
    [ComEventInterface(typeof(_IAppInitEvents), typeof(_IAppInitEvents_EventProvider)), ComVisible(false)]
    public interface _IAppInitEvents_Event
    {
    }

    [ComEventInterface(typeof(_ICmdParamsCollectionEvents), typeof(_ICmdParamsCollectionEvents_EventProvider)), ComVisible(false)]
    public interface _ICmdParamsCollectionEvents_Event
    {
    }

    [ComEventInterface(typeof(_ICommandsCollectionEvents), typeof(_ICommandsCollectionEvents_EventProvider)), ComVisible(false)]
    public interface _ICommandsCollectionEvents_Event
    {
    }

    [ComEventInterface(typeof(_IImportFiltersCollectionEvents), typeof(_IImportFiltersCollectionEvents_EventProvider)), ComVisible(false)]
    public interface _IImportFiltersCollectionEvents_Event
    {
    }

    [ComEventInterface(typeof(_ILicDeviceInfoCollectionEvents), typeof(_ILicDeviceInfoCollectionEvents_EventProvider)), ComVisible(false)]
    public interface _ILicDeviceInfoCollectionEvents_Event
    {
    }

    [ComEventInterface(typeof(_IProtectionEvents), typeof(_IProtectionEvents_EventProvider)), ComVisible(false)]
    public interface _IProtectionEvents_Event
    {
    }

    /// <summary>
    /// When code adds a handler to OnExecute or OnExecuteFailed on the COM object, the runtime
    /// resolves this interface and routes the add to _ISelvatroCommandEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_ISelvatroCommandEvents), typeof(_ISelvatroCommandEvents_EventProvider)), ComVisible(false)]
    public interface _ISelvatroCommandEvents_Event
    {
        /// <summary>
        /// A += on this event reaches the provider's explicit add accessor, which calls
        /// add_OnExecute.
        /// </summary>
        event _ISelvatroCommandEvents_OnExecuteEventHandler OnExecute;

        event _ISelvatroCommandEvents_OnExecuteFailedEventHandler OnExecuteFailed;
    }

    [ComEventInterface(typeof(_ISelvatroImportFilterEvents), typeof(_ISelvatroImportFilterEvents_EventProvider)), ComVisible(false)]
    public interface _ISelvatroImportFilterEvents_Event
    {
    }

    /// <summary>
    /// Each of the four events goes to _ISelvatroSessionEvents_EventProvider in the same way as the
    /// command events.
    /// </summary>
    [ComEventInterface(typeof(_ISelvatroSessionEvents), typeof(_ISelvatroSessionEvents_EventProvider)), ComVisible(false)]
    public interface _ISelvatroSessionEvents_Event
    {
        /// <summary>
        /// The event's delegate type must stay
        /// _ISelvatroSessionEvents_OnSessionStartedEventHandler, because the provider's accessor
        /// passes the value on to add_OnSessionStarted.
        /// </summary>
        event _ISelvatroSessionEvents_OnSessionStartedEventHandler OnSessionStarted;

        event _ISelvatroSessionEvents_OnSessionFinishedEventHandler OnSessionFinished;

        event _ISelvatroSessionEvents_OnSessionProgressEventHandler OnSessionProgress;

        event _ISelvatroSessionEvents_OnSessionStatusEventHandler OnSessionStatus;
    }
}
