/*
 * Reads and writes a session database's distance and angle unit settings, and the session's text
 * size, for COM callers. The internal Settings class maps a session handle to its database and
 * passes the integer unit codes straight through to the database's INSUNITS and AUNITS values. The
 * COM class wraps each call, tracing and swallowing any exception.
 */
using System;
using System.EnterpriseServices;
using System.Runtime.InteropServices;

namespace SelvaRel
{
    internal static class Settings
    {
        public static void SetDistanceUnits(int hSession, int units)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            var acDB = session.CurrentDatabase;
            // The integer is cast to the UnitsValue enum with no range check here.
            acDB.Insunits = (Autodesk.AutoCAD.DatabaseServices.UnitsValue)units;
        }

        public static void SetAngleUnits(int hSession, int units)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            var acDB = session.CurrentDatabase;
            acDB.Aunits = units;
        }

        public static void GetDistanceUnits(int hSession, out int units)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            var acDB = session.CurrentDatabase;
            units = (int)acDB.Insunits;
        }

        public static void GetAngleUnits(int hSession, out int units)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            var acDB = session.CurrentDatabase;
            units = acDB.Aunits;
        }
    }

    [Guid("6EFD41D8-2906-4144-9A31-EC7727261FE8")]
    [ComVisible(true)]
    [ProgId("PelmeTra.CSelvatroToCivil3DSettingsImpl2012")]
    public class CSelvatroToCivil3DSettingsImpl2012 : ServicedComponent, ISelvatroToCivil3DSettings
    {
        #region ISelvatroToCivil3DSettings 実装

        public void Settings_SetDistanceUnits(int hSession, int units)
        {
            try
            {
                Settings.SetDistanceUnits(hSession, units);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void Settings_SetAngleUnits(int hSession, int units)
        {
            try
            {
                Settings.SetAngleUnits(hSession, units);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

		public void GlobalSettings_SetTextSize(int hSession, double text_size)
		{
			try
			{
				Civil3DSession session = Civil3DSessions.GetSession(hSession);
				// The size is stored on the session's global settings; a bad handle is traced and
				// the value is dropped.
				session.CurrentGlobalSettings.TextSize = text_size;
			}
			catch (Exception ex)
			{
				AlnoTro.Trace.Message(ex);
			}
		}

        public void Settings_GetDistanceUnits(int hSession, out int units)
        {
            // The output is preset to 0 because an out parameter must be assigned even when the
            // call throws, so a failed read reports 0.
            units = 0;
            try
            {
                Settings.GetDistanceUnits(hSession, out units);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void Settings_GetAngleUnits(int hSession, out int units)
        {
            units = 0;
            try
            {
                Settings.GetAngleUnits(hSession, out units);
            }
            catch(Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        #endregion
    }
}
