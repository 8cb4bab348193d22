using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;


namespace SelvaRel
{
	/// Civil3D session management.
	public class Civil3DSessions
	{
		/// <summary>
		/// A session handle is its index in this list, and the list is shared by all callers.
		/// </summary>
		static List<Civil3DSession> Sessions = new List<Civil3DSession>();

		public static Civil3DSession GetSession(int handle)
		{
			return Sessions[handle];
		}

		/// open new session with given document name
		/// document name
		public static int OpenSession(string documentName)
		{
			string str = "OpenSession: " + documentName;
			AlnoTro.Trace.Message(str);

			Civil3DSession session = new Civil3DSession();
			session.Initialize(documentName);
			Sessions.Add(session);
			// Handles are indexes; a closed session leaves its slot empty.
			return (Sessions.Count - 1);	// return absolute handle
		}

		/// close session by absolute handle
		/// absolute handle
		public static void CloseSession(int handle)
		{
			string str = "CloseSession: " + handle.ToString();
			AlnoTro.Trace.Message(str);

			Civil3DSession sess = GetSession(handle);
			sess.Uninitialize();
			// The slot is emptied, not removed, so handles issued after this one keep their session.
			Sessions[handle] = null;
		}

		/// open document lock
		public static void OpenDocumentLock(int handle)
		{
			string str = "OpenDocumentLock: " + handle.ToString();
			AlnoTro.Trace.Message(str);
			
			Civil3DSession session = GetSession(handle);
			session.OpenDocumentLock();
		}

		/// close document lock
		public static void CloseDocumentLock(int handle)
		{
			string str = "CloseDocumentLock: " + handle.ToString();
			AlnoTro.Trace.Message(str);
			
			Civil3DSession session = GetSession(handle);
			session.CloseDocumentLock();
		}

		/// open transaction
		public static void OpenTransaction(int handle)
		{
			string str = "OpenTransaction: " + handle.ToString();
			AlnoTro.Trace.Message(str);
			
			Civil3DSession session = GetSession(handle);
			session.OpenTransaction();
		}
		
		/// close transaction
		public static void CloseTransaction(int handle)
		{
			string str = "CloseTransaction: " + handle.ToString();
			AlnoTro.Trace.Message(str);

			Civil3DSession session = GetSession(handle);
			session.CloseTransaction();
		}
	}

	/// Implementation of COM visible plugin.
	/// This is a service component that implements ISelvatroToCivil3DConnectSession.
	/// A client application gets a new CSelvatroToCivil3DConnectSessionImpl2013 object
	/// by calling Marshal.BindToMoniker("new:SelvaRel2013.CSelvatroToCivil3DConnectSessionImpl2013").
	[Guid("3786F76A-A9B4-4a95-995D-DD63C3541EEB")]
	[ComVisible(true)]
	[ProgId("SelvaRel2013.CSelvatroToCivil3DConnectSessionImpl2013")]
	public class CSelvatroToCivil3DConnectSessionImpl2013 : ServicedComponent, ISelvatroToCivil3DConnectSession
	{
		/// Create a new session object and return handle.
		/// document name
		/// session handle(default=int.MinValue)
		public int OpenSession(string documentName)
		{
			// int.MinValue is returned when opening fails, since exceptions are only traced and
			// not passed to the client.
			int handle = int.MinValue;
			try
			{
				handle = Civil3DSessions.OpenSession(documentName);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}

			return handle;
		}
		
		/// Close a session in the object system at PC.
		public void CloseSession(int hSession)
		{
			// Errors, including an unknown handle, are traced and not reported to the COM caller.
			try
			{
				Civil3DSessions.CloseSession(hSession);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}

		public void OpenDocumentLock(int hSession)
		{
			try
			{
				Civil3DSessions.OpenDocumentLock(hSession);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}

		public void CloseDocumentLock(int hSession)
		{
			try
			{
				Civil3DSessions.CloseDocumentLock(hSession);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}

		/// Open Selvatro 3 type Acad transaction
		public void OpenTransaction(int hSession)
		{
			try
			{
				Civil3DSessions.OpenTransaction(hSession);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}

		/// Close Selvatro 3 type Acad transaction
		public void CloseTransaction(int hSession)
		{
			try
			{
				Civil3DSessions.CloseTransaction(hSession);
			}
			catch (System.Exception x)
			{
				AlnoTro.Trace.Message(x);
			}
		}
	}
}
