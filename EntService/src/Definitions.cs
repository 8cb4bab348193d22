/*
 * Defines the COM-visible contract between a host and this service. IBasicService opens dialogs
 * parented to a window handle. IBasicServiceEvents is the dispatch interface for callbacks to the
 * host. Request callbacks carry an IRequestEventsHandler, through which progress, errors and
 * completion are reported and cancellation is polled. Real-time sessions arrive through
 * OnNewRealTimeSession, are closed through IRealTimeDataSession, and deliver XML text through
 * IRealTimeDataSessionEvents.
 */
using System;
using System.Runtime.InteropServices;

namespace EntService
{
    /// <summary>
    /// Conflict choices carry explicit values, so callers that pass them as integers keep the same
    /// meaning if members are reordered.
    /// </summary>
    public enum EFileOperation
    {
        Cancel = 0,
        Rename = 1, 
        Skip = 2, 
        Overwrite = 3, 
        UniqueName = 4
    }

    public enum ELogonState
    {
        Offline = 0,	// not connected to server yet
        Online = 1,		// connected to server, but not logged on
        Logon = 2,		// logged on to server
        Logout = 3		// logging out
    }

    /// <summary>
    /// The Guid fixes the interface identity that COM clients bind to, so changing it breaks
    /// clients built against the old one.
    /// </summary>
    [ComVisible(true)]
    [Guid("4F93ACB0-2170-4330-A5C0-488CEC0DC38A")]
    public interface IBasicService
    {
        
        bool IsOnline { get; }

        void ShowLogonDialog(IntPtr wnd);

        void ShowCreateChatDialog(IntPtr wnd);

        void ShowUploadDialog(IntPtr wnd);

        void ShowDownloadDialog(IntPtr wnd);
        
        void ShowProjectManagerDialog(IntPtr wnd);

        void ShowRealTimeDialog(IntPtr wnd);

        void ShowOptionsDialog(IntPtr wnd);

        void ShowUploadCurrentProjectDialog(IntPtr wnd);

        void ShowDownloadDialogMT(IntPtr wnd);

        void ShowUploadCurrentProjectDialogMT(IntPtr wnd);

        void LazyShutdown();

    }

    /// <summary>
    /// As a dispatch-only interface it is called late-bound by DispId rather than by vtable order,
    /// so each DispId must stay unique and stable.
    /// </summary>
    [ComVisible(true)]
    [Guid("54ED9D46-8316-4043-B6E1-150560BB889E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBasicServiceEvents
    {
        [DispId(1)]
        void OnOnlineChanged(bool Online);
        
        [DispId(2)]
        void OnNewRealTimeSession(IRealTimeDataSession session);

        [DispId(3)]
        void OnRequestCurrentProject(string strTargetDir, IRequestEventsHandler handler);
        
        [DispId(4)]
        void OnRequestImportDirectory(string strSourceDir, IRequestEventsHandler handler);
        
        [DispId(5)]
        void OnRequestImportFiles(
           [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] files,
            IRequestEventsHandler handler);

        /// <summary>
        /// These three callbacks take the same arguments as DispIds 3 to 5 but are dispatched under
        /// their own ids.
        /// </summary>
        [DispId(6)]
        void OnRequestCurrentProjectMT(string strTargetDir, IRequestEventsHandler handler);

        [DispId(7)]
        void OnRequestImportDirectoryMT(string strSourceDir, IRequestEventsHandler handler);

        [DispId(8)]
        void OnRequestImportFilesMT(
           [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] files,
            IRequestEventsHandler handler);
    }

    [ComVisible(true)]
    [Guid("84EB6E37-24B4-4ba9-B6DB-43BFB00B6238")]
    public interface IRealTimeDataSession
    {
        [DispId(1)]
        void Close();
    }

    [ComVisible(true)]
    [Guid("7A6299D2-48A7-4e76-ACE0-E4DA9D894640")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRealTimeDataSessionEvents
    {
        [DispId(1)]
        void OnRealTimeData(string strXml);
       
        [DispId(2)]
        void OnStatusChanged();
    }

    [ComVisible(true)]
    [Guid("EA7B967A-12F3-4b05-8019-08C249E86FDB")]
    public interface IRequestEventsHandler
    {
        [DispId(1)]
        void SetProgress(int iPercent);

        [DispId(2)]
        void SetError(int iError, string strErrDesc);

        [DispId(3)]
        void SetReady();

        /// <summary>
        /// This is the only handler member that returns a value, letting the receiver of the
        /// handler ask whether to stop.
        /// </summary>
        [DispId(4)]
        bool IsCancelled();
    }
}
