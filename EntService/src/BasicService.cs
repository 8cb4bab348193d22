using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EntUtils;

namespace EntService
{
    /// <summary>
    /// The service a host creates: each Show… method opens its dialog on a thread of its own,
    /// owned by the host's window; the host hears the service through the events, which match
    /// IBasicServiceEvents by name.
    /// </summary>
    [ComVisible(true), ProgId("EntService.BasicService")]
    [Guid("FDD9BB1E-D681-4DBA-8291-99727EE53AA3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IBasicServiceEvents))]
    public class BasicService : IBasicService
    {
        public delegate void OnOnlineChangedDelegate(bool Online);
        public event OnOnlineChangedDelegate OnOnlineChanged;
        public delegate void OnNewRealTimeSessionDelegate(IRealTimeDataSession session);
        public event OnNewRealTimeSessionDelegate OnNewRealTimeSession;
        public delegate void OnRequestDirectoryDelegate(string strDir, IRequestEventsHandler handler);
        public event OnRequestDirectoryDelegate OnRequestCurrentProject;
        public event OnRequestDirectoryDelegate OnRequestImportDirectory;
        public event OnRequestDirectoryDelegate OnRequestCurrentProjectMT;
        public event OnRequestDirectoryDelegate OnRequestImportDirectoryMT;
        public delegate void OnRequestFilesDelegate(string[] files, IRequestEventsHandler handler);
        public event OnRequestFilesDelegate OnRequestImportFiles;
        public event OnRequestFilesDelegate OnRequestImportFilesMT;

        static BasicService()
        {
            // Mono's HTTP client posts the completion of a server call to the calling thread's
            // synchronization context, so a dialog thread (or the host's) that waits for the call
            // would wait for itself until the call times out: no thread gets the Forms context.
            if (Type.GetType("Mono.Runtime") != null)
                WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        private EntApp m_App = new EntApp();
        private List<Form> m_Dialogs = new List<Form>();
        // The window given to the logon dialog; it owns the windows of chats other users open.
        private IntPtr m_Wnd;

        public EntApp App
        {
            get { return m_App; }
        }

        public bool IsOnline
        {
            get { return m_App.LogonState == ELogonState.Logon; }
        }

        public void ShowLogonDialog(IntPtr wnd)
        {
            m_Wnd = wnd;
            Show(new LogonDlg(this), wnd, false);
        }

        public void ShowCreateChatDialog(IntPtr wnd)
        {
            Show(new CreateChatDlg(this), wnd, true);
        }

        public void ShowUploadDialog(IntPtr wnd)
        {
            Show(new UploadDlg(this), wnd, true);
        }

        public void ShowDownloadDialog(IntPtr wnd)
        {
            Show(new DownloadDlg(this, false), wnd, true);
        }

        public void ShowProjectManagerDialog(IntPtr wnd)
        {
            Show(new ProjectManagerDlg(this), wnd, true);
        }

        public void ShowRealTimeDialog(IntPtr wnd)
        {
            Show(new RealTimeDlg(this), wnd, true);
        }

        public void ShowOptionsDialog(IntPtr wnd)
        {
            Show(new OptionsDlg(this), wnd, false);
        }

        public void ShowUploadCurrentProjectDialog(IntPtr wnd)
        {
            Show(new UploadCurrentProjectDlg(this, false), wnd, true);
        }

        public void ShowDownloadDialogMT(IntPtr wnd)
        {
            Show(new DownloadDlg(this, true), wnd, true);
        }

        public void ShowUploadCurrentProjectDialogMT(IntPtr wnd)
        {
            Show(new UploadCurrentProjectDlg(this, true), wnd, true);
        }

        /// <summary>
        /// Closes the open dialogs, logs out (which stops the open realtime sessions) and
        /// disconnects. Dialogs end by their DialogResult, as each one does itself: under Mono
        /// a dialog is disabled while a newer one is open, and a disabled one ignores Close.
        /// </summary>
        public void LazyShutdown()
        {
            bool wasOnline = IsOnline;
            Form[] open;
            lock (m_Dialogs)
                open = m_Dialogs.ToArray();
            foreach (Form dlg in open)
                if (dlg.IsHandleCreated)
                    dlg.Invoke(new MethodInvoker(delegate { dlg.DialogResult = DialogResult.Cancel; }));
            try
            {
                m_App.Logout();
            }
            catch (Exception ex)
            {
                ErrorLog.Report(ex);
            }
            if (wasOnline)
                FireOnlineChanged(false);
        }

        internal void Logon(string login, string password, bool disconnectExistingSession)
        {
            m_App.Logon(login, password, disconnectExistingSession);
            m_App.Session.OnNewChat += Session_OnNewChat;
            m_App.Session.ReceiveUnreadMessages();
            FireOnlineChanged(true);
        }

        internal void FireOnlineChanged(bool online)
        {
            if (OnOnlineChanged != null)
                OnOnlineChanged(online);
        }

        internal void FireNewRealTimeSession(IRealTimeDataSession session)
        {
            if (OnNewRealTimeSession != null)
                OnNewRealTimeSession(session);
        }

        /// <summary>
        /// False when no host listens.
        /// </summary>
        internal bool FireRequestCurrentProject(string strTargetDir, RequestEventsHandler handler, bool mt)
        {
            OnRequestDirectoryDelegate request = mt ? OnRequestCurrentProjectMT : OnRequestCurrentProject;
            if (request == null)
                return false;
            request(strTargetDir, handler);
            return true;
        }

        internal bool FireRequestImportFiles(string[] files, RequestEventsHandler handler, bool mt)
        {
            OnRequestFilesDelegate request = mt ? OnRequestImportFilesMT : OnRequestImportFiles;
            if (request == null)
                return false;
            request(files, handler);
            return true;
        }

        private void Session_OnNewChat(Chat chat)
        {
            Show(new ChatDlg(chat), m_Wnd, true);
        }

        /// <summary>
        /// While offline, a dialog that works on the session gives way to the logon dialog.
        /// </summary>
        private void Show(Form dlg, IntPtr wnd, bool needsLogon)
        {
            if (needsLogon && !IsOnline)
            {
                dlg.Dispose();
                dlg = new LogonDlg(this);
            }
            lock (m_Dialogs)
                m_Dialogs.Add(dlg);
            dlg.FormClosed += Dialog_FormClosed;
            new DlgThread().CreateDlg(dlg, wnd);
        }

        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (m_Dialogs)
                m_Dialogs.Remove((Form)sender);
        }
    }
}
