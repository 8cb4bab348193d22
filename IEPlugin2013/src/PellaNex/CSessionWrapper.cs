using System;

namespace PellaNex
{
    /// <summary>
    /// Class wraps the session functions of the Selvatro to Civil 3D Connect 2013 generator
    /// </summary>
    public static class CSelvatroCivil3DSessionWrapper
    {
        /// <summary>
        /// Prog id
        /// </summary>
        private const string ProgID = "SelvaRel2013.CSelvatroToCivil3dConnectSessionImpl2013";

        /// <summary>
        /// This method wraps a call to the Session_Open function of the 
        /// CTopcoToCivil3DSessionImpl2013 class
        /// </summary>
        /// <param name="documentName">Name of drawing to open</param>
        /// <returns>The session handle used to communicate with the Generator on 
        /// subsequent function calls</returns>
        public static int Session_Open(string documentName)
        {
            // Int32.MinValue is the failure value; it is returned unchanged if no AutoCAD instance
            // is found, the plugin object cannot be created, or any call throws.
            int session_handle = Int32.MinValue;

            // Every wrapper catches all exceptions and only writes them to the trace log, so
            // callers never see a COM failure and must rely on return or out values.
            try
            {
                // The argument true lets the helper create an AutoCAD instance when none is
                // running, so even a close or unlock call may start AutoCAD.
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                       = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (acad_app != null)
                {
                    // GetInterfaceObject loads the plugin by ProgID inside the AutoCAD process;
                    // the plugin must be registered under exactly this ProgID or the call throws.
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)

                    {
                        // The cast throws InvalidCastException if the registered class does not
                        // implement this interface; the catch below logs it like any other
                        // failure.
                        SelvaRel.ISelvatroToCivil3DConnectSession session 

                                     = (SelvaRel.ISelvatroToCivil3DConnectSession)app_object;

                                 
                        // The returned handle must be passed to every later session, settings and
                        // drawing call and finally to Session_Close.
                        session_handle = session.OpenSession(documentName);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Session_Open failed: " + e.Message;
                // Only the exception message is logged; the stack trace and inner exceptions are
                // dropped.
                AlnoTro.Trace.Message(m);
            }

            // Callers should compare against Int32.MinValue before using the handle.
            return session_handle;
        }

        /// <summary>
        /// This method wraps a call to the Session_Close function of the 
        /// CTopcoToCivil3DSessionImpl2013 class
        /// </summary>
        /// <param name="hSession">Handle of session</param>
        public static void Session_Close(int hSession)
        {
            // A fresh plugin object is fetched on every call, so no state is kept here between
            // calls; the handle alone identifies the session.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                     = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DConnectSession session

                                         = (SelvaRel.ISelvatroToCivil3DConnectSession)app_object;

                        // An unknown or already closed handle is not checked here; whatever the
                        // plugin does with it is reported only through the trace log.
                        session.CloseSession(hSession);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Session_Close failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }

        /// <summary>
        /// This method wraps a call to the Session_OpenDocumentLock function of the 
        /// CTopcoToCivil3DSessionImpl2013 class
        /// </summary>
        /// <param name="hSession">Handle of session</param>
        public static void Session_OpenDocumentLock(int hSession)
        {
            // This lock call should be paired with Session_CloseDocumentLock on the same handle.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)

                    {
                        SelvaRel.ISelvatroToCivil3DConnectSession session

                                     = (SelvaRel.ISelvatroToCivil3DConnectSession)app_object;


                        // A failure here is only logged, so later drawing calls may run without
                        // the lock being held.
                        session.OpenDocumentLock(hSession);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Session_OpenDocumentLock failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }

        /// <summary>
        /// This method wraps a call to the Session_CloseDocumentLock function of the 
        /// CTopcoToCivil3DSessionImpl2013 class
        /// </summary>
        /// <param name="hSession">Handle of session</param>
        public static void Session_CloseDocumentLock(int hSession)
        {
            // This call should be made after any transaction opened under the lock has been
            // closed.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                     = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DConnectSession session

                                         = (SelvaRel.ISelvatroToCivil3DConnectSession)app_object;

                        session.CloseDocumentLock(hSession);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Session_CloseDocumentLock failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }

        /// <summary>
        /// This method wraps a call to the Session_OpenTransaction function of the 
        /// CTopcoToCivil3DSessionImpl2013 class
        /// </summary>
        /// <param name="hSession">Handle of session</param>
        public static void Session_OpenTransaction(int hSession)
        {
            // This call is expected to run while the document lock for the same handle is held,
            // and to be paired with Session_CloseTransaction.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DConnectSession session

                                         = (SelvaRel.ISelvatroToCivil3DConnectSession)app_object;

                        // If this throws, the failure is only logged and later edits run without
                        // an open transaction.
                        session.OpenTransaction(hSession);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Session_OpenTransaction failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }

        /// <summary>
        /// This method wraps a call to the CloseTransaction function of the 
        /// CTopcoToCivil3DSessionImpl2013 class
        /// </summary>
        /// <param name="hSession">Handle of session</param>
        public static void Session_CloseTransaction(int hSession)
        {
            // Closing the transaction is where pending edits from this session are ended; this
            // should happen before the document lock is released.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DConnectSession session

                                         = (SelvaRel.ISelvatroToCivil3DConnectSession)app_object;


                        session.CloseTransaction(hSession);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Session_CloseTransaction failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }
    }


    /// <summary>
    /// Wraps the settings calls of the plugin; each method resolves the settings object anew and
    /// reports errors only to the trace log.
    /// </summary>
    public static class CSelvatroCivil3DSettingsWrapper
    {
        /// <summary>
        /// Prog id
        /// </summary>
        private const string ProgID = "SelvaRel2013.CSelvatroToCivil3DSettingsImpl2013";

        /// <summary>
        /// This method wraps a call to the Settings_SetDistanceUnits function of the 
        /// CTopcoToCivil3DSettingsImpl2013 class
        /// </summary>
        /// <param name="hSession">session handle</param>
        /// <param name="units">new distance units</param>
        public static void Settings_SetDistanceUnits(int hSession, int units)
        {
            // The units value is passed through without range checks; its meaning is defined by
            // the plugin.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DSettings settings

                                     = (SelvaRel.ISelvatroToCivil3DSettings)app_object;


                        settings.Settings_SetDistanceUnits(hSession, units);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Settings_SetDistanceUnits failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }



        /// <summary>
        /// This method wraps a call to the Settings_SetAngleUnits function of the 
        /// CTopcoToCivil3DSettingsImpl2013 class
        /// </summary>
        /// <param name="hSession">session handle</param>
        /// <param name="units">new angle units</param>
        public static void Settings_SetAngleUnits(int hSession, int units)
        {
            // Angle units are passed through as an integer code with no validation here.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DSettings settings

                                     = (SelvaRel.ISelvatroToCivil3DSettings)app_object;


                        settings.Settings_SetAngleUnits(hSession, units);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Settings_SetAngleUnits failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }



        /// <summary>
        /// This method wraps a call to the GlobalSettings_SetTextSize function of the 
        /// CSelvatroCivil3DSettingsImpl2013 class
        /// </summary>
        /// <param name="hSession">session handle</param>
        /// <param name="text_size">New text size float</param>
        public static void GlobalSettings_SetTextSize(int hSession, double text_size)
        {
            // Text size is passed through unchecked; zero or negative values reach the plugin as
            // is.
            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)

                    {
                        SelvaRel.ISelvatroToCivil3DSettings settings

                                     = (SelvaRel.ISelvatroToCivil3DSettings)app_object;


                        settings.GlobalSettings_SetTextSize(hSession, text_size);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "GlobalSettings_SetTextSize failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }


        /// <summary>
        /// Get the default display units (as specified in the Document Properties dialog) 
        /// for distances
        /// </summary>
        /// <param name="hSession">session handle</param>
        /// <param name="units">Reference to the current distance units in use in the drawing</param>
        public static void Settings_GetDistanceUnits(int hSession, out int units)
        {
            // The out value is set to 0 first so it is defined when AutoCAD or the plugin is
            // unavailable or the call throws; 0 cannot be told apart from a real unit code of 0.
            units = 0;

            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DSettings settings

                                     = (SelvaRel.ISelvatroToCivil3DSettings)app_object;


                        // The plugin declares this parameter as out; the 0 assigned above remains
                        // only when the plugin cannot be reached.
                        settings.Settings_GetDistanceUnits(hSession, out units);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Settings_GetDistanceUnits failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }


        /// <summary>
        /// Get the default display units (as specified in the Document Properties dialog) 
        /// for angles
        /// </summary>
        /// <param name="hSession">session handle</param>
        /// <param name="units">Reference to the current angle units in use in the drawing</param>
        public static void Settings_GetAngleUnits(int hSession, out int units)
        {
            // As with distance units, 0 is returned on any failure.
            units = 0;

            try
            {
                Autodesk.AutoCAD.Interop.AcadApplication acad_app

                   = WelneNix.Services.GetOrCreateAcadInstance(true);


                if (acad_app != null)
                {
                    object app_object = acad_app.GetInterfaceObject(ProgID);

                    if (app_object != null)
                    {
                        SelvaRel.ISelvatroToCivil3DSettings settings

                                     = (SelvaRel.ISelvatroToCivil3DSettings)app_object;


                        settings.Settings_GetAngleUnits(hSession, out units);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Show failure message
                string m = "Settings_GetAngleUnits failed: " + e.Message;
                AlnoTro.Trace.Message(m);
            }
        }
    }

}
