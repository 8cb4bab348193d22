using System;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Interop;

namespace EntService
{
    public class DlgThread : MarshalByRefObject
    {
        private static IntPtr s_Wnd;
        private static Form s_Dlg;
        private static readonly object s_Lock = new object();
        private static readonly AutoResetEvent s_Taken = new AutoResetEvent(false);

        /// <summary>
        /// Create/show a modeless dialog in its own thread
        /// </summary>
        /// <param name="dlg">The dialog to show</param>
        /// <param name="wnd">The parent window handle</param>
        public void CreateDlg(Form dlg, IntPtr wnd)
        {
            // Statics carry the arguments to the thread, so a second call waits until the thread
            // has taken them.
            lock (s_Lock)
            {
                s_Dlg = dlg;
                s_Wnd = wnd;
                /// NOTE: the Thread function must be static
                /// passing the object does not allow the new thread to access it (cross application domain call issue)
                Thread dlgThread = new Thread(new ThreadStart(CreateDlgImpl));
                // Windows Forms dialogs (file dialogs, drag and drop) need a single-threaded apartment.
                dlgThread.SetApartmentState(ApartmentState.STA);
                dlgThread.Start();
                s_Taken.WaitOne();
            }
        }

        public static void CreateDlgImpl()
        {
            // ShowDialog runs a message loop on this new thread, so the caller's thread is not
            // blocked while the dialog stays open.
            Form dlg = s_Dlg;
            IntPtr wnd = s_Wnd;
            s_Taken.Set();
            dlg.ShowDialog(new WindowWrapper(wnd));
        }
    }
}
