using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;
using Autodesk.AutoCAD.Interop;
using System.Runtime.InteropServices;
using WelneNix;

namespace WelneNix
{
	/// <summary>
	/// Summary description for Services.
	/// </summary>
	public class Services
	{
		/// <summary>
		/// Attaches to a running AutoCAD through the COM running object table. If that fails and
		/// bCreate is set, it starts a new instance. Returns null when both fail. Where there is no
		/// running object table (Mono), a CAD session in this process with a drawing open is the
		/// running instance.
		/// </summary>
		public static AcadApplication GetOrCreateAcadInstance(bool bCreate)
		{
			AcadApplication oAcadApp = null;
			try
			{
				string applicationString = GetAcadApplicationString();
				oAcadApp = (AcadApplication)Marshal.GetActiveObject(applicationString);
			}
			catch (System.Exception e)
			{
				AlnoTro.Trace.Message(e);

				if (bCreate || Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Count > 0)
				{
					try
					{
						oAcadApp = new AcadApplicationClass();
					}
					catch (System.Exception e2)
					{
						AlnoTro.Trace.Message(e2);
					}
				}
			}
			return oAcadApp;
		}

		/// <summary>
		/// Returns null and traces the error if the Civil 3D interface cannot be obtained, for
		/// example when the version strings below do not match the installed product.
		/// </summary>
		public static AeccApplication GetAeccApplication(AcadApplication oAcadApplication)
		{
			AeccApplication oAeccApp = null;
			try
			{
				string applicationString = GetAeccApplicationString();
				oAeccApp = (AeccApplication)oAcadApplication.GetInterfaceObject(applicationString);
			}
			catch (System.Exception e)
			{
				AlnoTro.Trace.Message(e);
			}
			return oAeccApp;
		}

		public static AeccRoadwayApplication GetRoadApplication(AcadApplication oAcadApplication)
		{
			AeccRoadwayApplication oRoadApp = null;
			try
			{
				string applicationString = GetRoadApplicationString();
				oRoadApp = (AeccRoadwayApplication)oAcadApplication.GetInterfaceObject(applicationString);
			}
			catch (System.Exception e)
			{
				AlnoTro.Trace.Message(e);
			}
			return oRoadApp;
		}

		public static string GetAeccApplicationString()
		{
			return "AeccXUiLand.AeccApplication.9.0";
		}

		public static string GetRoadApplicationString()
		{
			return "AeccXUiRoadway.AeccRoadwayApplication.9.0";
		}

		/// <summary>
		/// The version suffix ties this to one release; it must stay consistent with the Aecc
		/// strings above.
		/// </summary>
		public static string GetAcadApplicationString()
		{
			return "AutoCAD.Application.18.2";
		}

	}
}
