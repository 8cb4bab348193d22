/*
 * Wraps a raw window handle as an IWin32Window so it can be passed as the owner to ShowDialog.
 */
using System;
using System.Windows.Forms;

namespace EntService
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr m_hWnd;

        public WindowWrapper(IntPtr hWnd)
        {
            m_hWnd = hWnd;
        }

        public IntPtr Handle
        {
            get { return m_hWnd; }
        }
    }
}
