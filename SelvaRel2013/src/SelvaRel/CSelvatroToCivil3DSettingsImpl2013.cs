/*
 * Exposes unit and text-size settings to COM clients by session handle, passing each call to
 * Settings or to the session's global settings. Every method catches and traces any exception, so
 * none reaches the caller.
 */
using System;
using System.EnterpriseServices;
using System.Runtime.InteropServices;

namespace SelvaRel
{
	/// Implementation of the COM visible settings component.
	[Guid("249EB672-0558-43df-A27F-EEDBA486D81E")]
	[ComVisible(true)]
	[ProgId("SelvaRel2013.CSelvatroToCivil3DSettingsImpl2013")]
	public class CSelvatroToCivil3DSettingsImpl2013 : ServicedComponent, ISelvatroToCivil3DSettings
	{
		public void Settings_SetDistanceUnits(int hSession, int units)
		{
			try
			{
				Settings.SetDistanceUnits(hSession, units);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}

		public void Settings_SetAngleUnits(int hSession, int units)
		{
				try
				{
					Settings.SetAngleUnits(hSession, units);
				}
				catch (System.Exception x)
				{
					AlnoTro.Trace.Message(x);
				}
		}

		public void GlobalSettings_SetTextSize(int hSession, double text_size)
		{
			try
			{
				SelvaRel.Civil3DSession sess = SelvaRel.Civil3DSessions.GetSession(hSession);
				sess.CurrentGlobalSettings.TextSize = text_size;
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}

		public void Settings_GetDistanceUnits(int hSession, out int units)
		{
			// Preset so that a failed lookup, such as a bad handle, returns 0, which callers
			// cannot tell apart from unitless.
			units = 0;
			try
			{
				Settings.GetDistanceUnits(hSession, out units);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}

		public void Settings_GetAngleUnits(int hSession, out int units)
		{
			// Likewise a failure returns 0, the same value as decimal degrees.
			units = 0;
			try
			{
				Settings.GetAngleUnits(hSession, out units);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}
	}
}
