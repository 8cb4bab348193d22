using System;
using SelvaRel;

using acadapp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.DatabaseServices;

namespace SelvaRel
{
	/// Settings class.
	internal static class Settings
	{
		/// set distance unit
		public static void SetDistanceUnits(int hSession, int units)
		{
			// The value is cast to UnitsValue without range checks.
			Civil3DSession sess = Civil3DSessions.GetSession(hSession);
			Database db = sess.CurrentDatabase;
			db.Insunits = (UnitsValue)units;
		}

		/// set angle unit
		public static void SetAngleUnits(int hSession, int units)
		{
			Civil3DSession sess = Civil3DSessions.GetSession(hSession);
			Database db = sess.CurrentDatabase;
			// The value is stored without range checks against the documented 0 to 4.
			db.Aunits = units;
		}

		/// <summary>
		/// get distance unit
		/// </summary>
		/// <param name="hSession">session handle</param>
		/// <param name="units">
		/// 0 - unitless
		/// 1 - inches
		/// 2 - feet
		/// 3 - miles
		/// 4 - millimeters
		/// 5 - centimeters
		/// 6 - meters
		/// 7 - kilometers</param>
		public static void GetDistanceUnits(int hSession, out int units)
		{
			Civil3DSession sess = Civil3DSessions.GetSession(hSession);
			Database db = sess.CurrentDatabase;
			units = (int)db.Insunits;
		}

		/// <summary>
		/// get angle unit
		/// </summary>
		/// <param name="hSession">session handle</param>
		/// <param name="units">min=0	max=4 default=0	
		/// 0 - Decimal degrees
		/// 1 - Degrees/minutes/seconds
		/// 2 - Grad
		/// 3 - Radians
		/// 4 - Surveyor's units. </param>
		public static void GetAngleUnits(int hSession, out int units)
		{
			Civil3DSession sess = Civil3DSessions.GetSession(hSession);
			Database db = sess.CurrentDatabase;
			units = db.Aunits;
		}
	}
}
