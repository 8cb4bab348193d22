using System;
using System.Windows.Forms;

namespace EntService
{
    /// <summary>
    /// A request to the host from a dialog: the handler the host reports through, its progress
    /// and error shown in the dialog, its ready passed on to the dialog's thread.
    /// </summary>
    static class HostRequest
    {
        public static RequestEventsHandler Start(Form dlg, ProgressBar progress, Label error, MethodInvoker ready)
        {
            RequestEventsHandler handler = new RequestEventsHandler();
            handler.OnProgress += delegate(int percent) { Post(dlg, delegate { progress.Value = Math.Max(0, Math.Min(100, percent)); }); };
            handler.OnError += delegate(int code, string text) { Post(dlg, delegate { error.Text = text; }); };
            handler.OnReady += delegate { Post(dlg, ready); };
            return handler;
        }

        /// <summary>
        /// Runs the action on the dialog's thread, unless the dialog is gone.
        /// </summary>
        public static void Post(Form dlg, MethodInvoker action)
        {
            if (dlg.IsHandleCreated && !dlg.IsDisposed)
                dlg.BeginInvoke(action);
        }
    }
}
