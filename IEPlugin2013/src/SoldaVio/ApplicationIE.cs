/*
 * Drives a running AutoCAD session over COM and a few user32 calls: starting or attaching to it,
 * listing its open drawings, checking whether the Civil 3D land module is loaded, bringing its
 * window forward and zooming. Each managed method gets the instance from
 * WelneNix.Services.GetOrCreateAcadInstance. ZoomExtents passes true and Initialize passes its
 * caller's choice, while the query and window methods pass false and so only attach. Most methods
 * catch exceptions, log them through AlnoTro.Trace.Message and return a neutral value such as
 * false, 0 or an empty name; GetDrawingsCount and ZoomExtents have no catch.
 */
using System;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.Land;

namespace SoldaVio
{
    public static class ApplicationIE
    {
        /// <summary>
        /// Win32 show command that restores a minimized window to its earlier size and position;
        /// used by SetTopmost.
        /// </summary>
        public const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// Reports whether the window is minimized, which decides whether SetTopmost restores it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Posts the show request to the window's own thread without waiting for it, so this call
        /// does not block on the AutoCAD process.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public static void ZoomExtents()
        {
            // Passing true lets this call start AutoCAD when no instance is running.
            AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(true);
            AeccApplication aecc_app = (AeccApplication)acad.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());
            if (aecc_app != null)
            {
                aecc_app.ZoomExtents();
            }
        }

        public static bool Initialize(bool bCreate)
        {
            try
            {
                // With bCreate false, this only attaches; a null result falls through to return
                // false without logging.
                AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(bCreate);
                if (acad != null)
                {
                    // A newly started instance may not be shown, so it is made visible before the
                    // drawing check.
                    acad.Visible = true;

                    // Makes sure a drawing is open, so later calls that work on the active
                    // document have one.
                    if (acad.Documents.Count == 0)
                    {
                        // create new drawing
                        acad.Documents.Add("");
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                string error_msg = "Initialize failed: " + ex.Message;
                AlnoTro.Trace.Message(error_msg);
            }

            return false;
        }

        public static int GetDrawingsCount()
        {
            // Only attaches, so it returns 0 when AutoCAD is not running instead of starting it.
            AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(false);
            if (acad != null)
            {
                return acad.Documents.Count;
            }

            return 0;
        }

        public static void GetDrawingName(int iDrawing, out string sName, out bool bCurrent)
        {
            // Outputs are set first so they keep defined values when the lookup throws, e.g. a bad
            // index or no running instance leaves an empty name and false after logging.
            sName = string.Empty;
            bCurrent = false;
            try
            {
                AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(false);
                AcadDocument doc = acad.Documents.Item(iDrawing);
                sName = doc.Name;
                bCurrent = doc.Active;
            }
            catch (Exception ex)
            {
                string error_msg = "GetDrawingName failed: " + ex.Message;
                AlnoTro.Trace.Message(error_msg);
            }
        }

        public static bool HasDrawing(string sName)
        {
            try
            {
                AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(false);

                // Returns on the first exact, case-sensitive name match; false when none match or
                // enumeration fails.
                foreach (AcadDocument doc in acad.Documents)
                {
                    if (doc.Name == sName)
                        return true;
                }
            }
            catch (Exception ex)
            {
                string error_msg = "HasDrawing failed: " + ex.Message;
                AlnoTro.Trace.Message(error_msg);
            }

            return false;
        }

        public static void IsAcadApplicationActive(out bool bActive, out bool bAeccSupport)
        {
            bActive = false;            
            bAeccSupport = false;
            try
            {
                AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(false);
                if (acad != null)
                {
                    // True here only means an instance could be reached, not that its window has
                    // focus.
                    bActive = true;

                    // check for specific ARX
                    string[] loadedArx = acad.ListArx() as string[];
                    if (loadedArx != null)
                    {
                        // Array.IndexOf uses exact string equality, so the module name must match
                        // in the same case.
                        int idx = Array.IndexOf(loadedArx, "aeccland.dbx");
                        if (idx >= 0)
                        {
                            bAeccSupport = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string error_msg = "IsAcadApplicationActive failed: " + ex.Message;
                AlnoTro.Trace.Message(error_msg);
            }
        }

        public static void SetTopmost()
        {
            try
            {
                AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(false);
                // The COM window handle is converted to IntPtr for the user32 calls.
                IntPtr acad_hwnd = (IntPtr)acad.HWND;
                // The window is brought to the foreground first and then restored if minimized.
                SetForegroundWindow(acad_hwnd);
                if (IsIconic(acad_hwnd))
                {
                    ShowWindowAsync(acad_hwnd, ApplicationIE.SW_RESTORE);
                }

                
            }
            catch (Exception ex)
            {
                string error_msg = "SetTopmost failed: " + ex.Message;
                AlnoTro.Trace.Message(error_msg);
            }
        }

        public static Int64 GetWindowHandle()
        {
            try
            {
                AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(false);

                // Returns the raw window handle; when no instance is running, the null dereference
                // is caught and 0 is returned.
                return acad.HWND;
            }
            catch (Exception ex)
            {
                string error_msg = "GetWindowHandle failed: " + ex.Message;
                AlnoTro.Trace.Message(error_msg);
            }

            return 0;
        }

    }
}
