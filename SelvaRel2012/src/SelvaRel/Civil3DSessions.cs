/*
 * Keeps one Civil3DSession per opened drawing in a static list and hands out its index as an
 * integer handle. On Initialize, a session binds to an AutoCAD document and database and fetches
 * the COM application objects. It then holds the document lock and transaction a caller opens
 * through the handle, plus per-session caches of styles, block definitions and entity collections.
 * The expected order is OpenSession, OpenDocumentLock, OpenTransaction, then CloseTransaction,
 * CloseDocumentLock and CloseSession; each close step disposes what its open step stored and
 * clears the reference.
 */
using System.Collections.Generic;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;

using WelneNix;

namespace SelvaRel
{
    // **** EnterpriseServicesでコンポーネント配置を行って間接アプリケーション化を行う ****

    public class Civil3DSession
    {
        /// <summary>
        /// Per-session collections of each entity kind, created empty in the constructor and
        /// exposed read-only through internal properties.
        /// </summary>
        private AlnoTro.Point.InternalCollection m_Points;
        private AlnoTro.Polyline.InternalCollection m_Polylines;
        private AlnoTro.Arc.InternalCollection m_Arcs;
        private AlnoTro.PolyFaceMesh.InternalCollection m_Polyfaces;
        private AlnoTro.Face3D.InternalCollection m_Faces;
        private AlnoTro.TinSurface.InternalCollection m_TinSurfaces;
        private AlnoTro.AeccPoint.InternalCollection m_AeccPoints;
        private AlnoTro.Line.InternalCollection m_Lines;
        private AlnoTro.Circle.InternalCollection m_Circles;
        /// <summary>
        /// Maps a name to a long value and is exposed by AttributeDefinitions; it is created empty
        /// and has no setter, so it is never replaced.
        /// </summary>
        private Dictionary<string, long> m_AttributeDefinitions;

        public Civil3DSession()
        {
			CurrentGlobalSettings = new GlobalSettings();

			CurrentDocument = null;
			SymbolBlockDefinitions = null;
			// The style caches start null, which CreateDefinitions takes as the sign that they
			// still need building.
			AeccPointStyles = null;
			AeccPointLabelStyle = null;

			m_Points = new AlnoTro.Point.InternalCollection();
			m_Polylines = new AlnoTro.Polyline.InternalCollection();
			m_Arcs = new AlnoTro.Arc.InternalCollection();
			m_Polyfaces = new AlnoTro.PolyFaceMesh.InternalCollection();
			m_Faces = new AlnoTro.Face3D.InternalCollection();
			m_TinSurfaces = new AlnoTro.TinSurface.InternalCollection();
			m_AeccPoints = new AlnoTro.AeccPoint.InternalCollection();
			m_Lines = new AlnoTro.Line.InternalCollection();
			m_Circles = new AlnoTro.Circle.InternalCollection();
			
			m_AttributeDefinitions = new Dictionary<string, long>();
        }

        public void Initialize(string doc_name)
        {
			AlnoTro.Trace.Message("Initialize: " + doc_name);

			// When no document is open, one is added and made active, so the lookups below have a
			// document to resolve.
			if (Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Count == 0)
				Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument =
					Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Add("");

			if (string.IsNullOrEmpty(doc_name))
			{
				CurrentDatabase = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
				CurrentDocument = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.GetDocument(CurrentDatabase);
			}
			else
			{
				// Names are compared with ==, so the match is exact and case-sensitive, and the
				// first match wins.
				foreach (Autodesk.AutoCAD.ApplicationServices.Document doc in Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager)
				{
					if (doc.Name == doc_name)
					{                        
						CurrentDocument = doc;
						break;
					}
				}

				// An unmatched name falls back to the working database's document, just as an
				// empty name does.
				if (CurrentDocument == null)
				{
					CurrentDatabase = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
					CurrentDocument = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.GetDocument(CurrentDatabase);
				}
				else
				{
					CurrentDatabase = CurrentDocument.Database;
					// The matched document's database becomes the working database, so code that
					// uses the working database acts on this drawing.
					Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = CurrentDatabase;
				}
			}

            CurrentApplication = WelneNix.Services.GetOrCreateAcadInstance(true);

            CurrentAeccApplication = WelneNix.Services.GetAeccApplication(CurrentApplication);
            CurrentRoadApplication = WelneNix.Services.GetRoadApplication(CurrentApplication);

			// DIMSCALE is read from the system variables and handed to the global settings for
			// their text-size check.
			DimScale = (double)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("DIMSCALE");

			CurrentGlobalSettings.CheckTextSize(DimScale);
		}

        public void Uninitialize()
        {            
            // The application, document and database references are cleared; the lock, transaction
            // and caches are left as they are.
            CurrentApplication = null;
            CurrentAeccApplication = null;
            CurrentDocument = null;
			CurrentDatabase = null;
		}

        public DocumentLock OpenDocumentLock()
        {
            // The lock is stored so CloseDocumentLock can dispose it; only the latest lock opened
            // is held.
            CurrentDocumentLock = CurrentDocument.LockDocument(
                Autodesk.AutoCAD.ApplicationServices.DocumentLockMode.ExclusiveWrite,
                "Selvatro_DirectTransfer", "DirectTransfer", true);
            return CurrentDocumentLock;
        }

        public bool CloseDocumentLock()
        {
            // Calling this with no open lock throws, because the stored reference is null.
            CurrentDocumentLock.Dispose();
            CurrentDocumentLock = null;
            return true;
        }

        public Transaction OpenTransaction()
        {
            // Only the latest transaction is stored, and CloseTransaction commits that one.
            CurrentTransaction = CurrentDatabase.TransactionManager.StartTransaction();
            return CurrentTransaction;
        }

        public bool CloseTransaction()
        {
            // Closing always commits; there is no abort path, so changes made in the transaction
            // are kept.
            CurrentTransaction.Commit();
            CurrentTransaction.Dispose();
            CurrentTransaction = null;
            return true;
        }

        public Database CurrentDatabase { get; set; }
        public Document CurrentDocument { get; set; }
        public Autodesk.AutoCAD.ApplicationServices.DocumentLock CurrentDocumentLock { get; set; }
        public Transaction CurrentTransaction { get; set; }
        public AcadApplication CurrentApplication { get; set; }
        public AeccApplication CurrentAeccApplication { get; set; }
        public AeccRoadwayApplication CurrentRoadApplication { get; set; }
		public GlobalSettings CurrentGlobalSettings {get; set;}

		public Dictionary<string, ObjectId> SymbolBlockDefinitions { get; set; }

		internal AlnoTro.Point.InternalCollection Points { get { return m_Points; } }
		internal AlnoTro.Polyline.InternalCollection Polylines { get { return m_Polylines; } }
		internal AlnoTro.Arc.InternalCollection Arcs { get { return m_Arcs; } }
		internal AlnoTro.PolyFaceMesh.InternalCollection Polyfaces { get { return m_Polyfaces; } }
		internal AlnoTro.Face3D.InternalCollection Faces { get { return m_Faces; } }
		internal AlnoTro.TinSurface.InternalCollection TinSurfaces { get { return m_TinSurfaces; } }
		internal AlnoTro.AeccPoint.InternalCollection AeccPoints { get { return m_AeccPoints; } }
		internal AlnoTro.Line.InternalCollection Lines { get { return m_Lines; } }
		internal AlnoTro.Circle.InternalCollection Circles { get { return m_Circles; } }

		internal Dictionary<string, AeccPointStyle> AeccPointStyles { get; set; }
		internal AeccLabelStyle AeccPointLabelStyle { get; set; }
		internal Dictionary<string, long> AttributeDefinitions { get { return m_AttributeDefinitions; } }
		internal double DimScale { get; set; }
    }

    // **** C++/CLI から直接呼び出すクラス ***
    public class Civil3DSessions
    {
        /// <summary>
        /// A session's handle is its index in this list; slots are never removed, so indices never
        /// shift and no handle is reused.
        /// </summary>
        private static List<Civil3DSession> Sessions = new List<Civil3DSession>();

        public static Civil3DSession GetSession(int handle)
        {
            // An index beyond the list throws ArgumentOutOfRangeException; a closed handle returns
            // null, and callers then fail when they use it.
            return Sessions[handle];
        }

        public static int OpenSession(string documentName)
        {
			string msg = "OpenSession: " + documentName;
			AlnoTro.Trace.Message(msg);

            Civil3DSession session = new Civil3DSession();
            // The session is added only after Initialize succeeds, so a failed open issues no
            // handle.
            session.Initialize(documentName);
            Sessions.Add(session);
            // The handle is the new last index; e.g. the third session opened returns 2.
            return Sessions.Count - 1;
        }

        public static void CloseSession(int handle)
        {
			string msg = "CloseSession: " + handle.ToString();
			AlnoTro.Trace.Message(msg);

			Civil3DSession session = GetSession(handle);
            session.Uninitialize();
            // The slot is emptied, not removed, so handles issued after this one keep their session.
            Sessions[handle] = null;
        }

        public static void OpenDocumentLock(int handle)
        {
			string msg = "OpenDocumentLock: " + handle.ToString();
			AlnoTro.Trace.Message(msg);

			Civil3DSession session = GetSession(handle);
            DocumentLock doc_lock = session.OpenDocumentLock();
        }

        public static void CloseDocumentLock(int handle)
        {
			string msg = "CloseDocumentLock: " + handle.ToString();
			AlnoTro.Trace.Message(msg);

			Civil3DSession session = GetSession(handle);            
            session.CloseDocumentLock();
        }

        public static void OpenTransaction(int handle)
        {
			string msg = "OpenTransaction: " + handle.ToString();
			AlnoTro.Trace.Message(msg);

			Civil3DSession session = GetSession(handle);
            Transaction transaction = session.OpenTransaction();
        }

        public static void CloseTransaction(int handle)
        {
			string msg = "CloseTransaction: " + handle.ToString();
			AlnoTro.Trace.Message(msg);

			Civil3DSession session = GetSession(handle);            
            session.CloseTransaction();
        }
    }
}
