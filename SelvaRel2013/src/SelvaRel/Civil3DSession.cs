using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AECC.Interop.Land;
namespace SelvaRel
{
	/// Civil3D session.
	public class Civil3DSession
	{
		/// constructor
		public Civil3DSession()
		{
			// Styles, block definitions and document start as null so first use can detect that
			// they still need building.
			CurrentGlobalSettings = new GlobalSettings();

			CurrentDocument = null;
			SymbolBlockDefinitions = null;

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
			
			// Keys are attribute names, values are object handles stored as long.
			m_AttributeDefinitions = new Dictionary<string, long>();	// out pair<szName,objId>
		}

		/// initialize session with a given document name
		/// document name
		public void Initialize(string doc_name)
		{
			AlnoTro.Trace.Message("Initialize: " + doc_name);
			// create a new active document if no exist
			if (Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Count == 0)
			{
				Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument =
					Autodesk.AutoCAD.ApplicationServices.DocumentCollectionExtension.Add(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager, "");
			}

			// try to find document by name
			if (string.IsNullOrEmpty(doc_name) == true)
			{
				// no document name given
				CurrentDatabase = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
				CurrentDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.GetDocument(CurrentDatabase);
			}
			else
			{
				// document name requested
				// get component in this document
				foreach (Autodesk.AutoCAD.ApplicationServices.Document doc in Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager)
				{
					// Names are matched exactly; an unmatched name falls back to the working
					// database rather than failing.
					if (doc.Name == doc_name)
					{
						CurrentDocument = doc;
						break;
					}
				}

				if (CurrentDocument == null)
				{
					// set current database root to current document's
					CurrentDatabase = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
					CurrentDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.GetDocument(CurrentDatabase);
				}
				else
				{
					// set database to component related to document
					CurrentDatabase = CurrentDocument.Database;
					// The chosen drawing's database becomes the working database so later API
					// calls act on it.
					Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = CurrentDatabase;

				}
			}

			// initialize other references
			CurrentApplication = WelneNix.Services.GetOrCreateAcadInstance(true);
			CurrentAeccApplication = WelneNix.Services.GetAeccApplication(CurrentApplication);
			CurrentRoadApplication = WelneNix.Services.GetRoadApplication(CurrentApplication);
		
			// get document scale
			DimScale = (double)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("DIMSCALE");
			CurrentGlobalSettings.CheckTextSize(DimScale);

		}
		
		/// uninitialize session
		public void Uninitialize()
		{
			CurrentApplication = null;
			CurrentAeccApplication = null;
			CurrentDocument = null;
			CurrentDatabase = null;
		}
		
		/// open document lock
		public Autodesk.AutoCAD.ApplicationServices.DocumentLock OpenDocumentLock()
		{
			// The lock is exclusive write; only one lock is kept, so a second open replaces the
			// stored reference without releasing the first.
			CurrentDocumentLock = CurrentDocument.LockDocument(DocumentLockMode.ExclusiveWrite, "Selvatro_DirectTransfer", "DirectTransfer", true);
			return CurrentDocumentLock;
		}

		/// close document lock
		public bool CloseDocumentLock()
		{
			// Must follow OpenDocumentLock; with no open lock the stored reference is null and
			// this throws.
			CurrentDocumentLock.Dispose();
			CurrentDocumentLock = null;
			return true;
		}

		/// open transasction
		public Autodesk.AutoCAD.DatabaseServices.Transaction OpenTransaction()
		{
			// Only one transaction is tracked; opening again overwrites the reference without
			// ending the earlier one.
			CurrentTransaction = this.CurrentDatabase.TransactionManager.StartTransaction();
			return CurrentTransaction;
		}

		/// close transaction
		public bool CloseTransaction()
		{
			// Closing always commits; there is no path that aborts the changes.
			CurrentTransaction.Commit();
			CurrentTransaction.Dispose();
			CurrentTransaction = null;
			return true;
		}

		/// acad object: current database ->
		public Autodesk.AutoCAD.DatabaseServices.Database CurrentDatabase { get; set; }

		/// acad object: current document ->
		public Autodesk.AutoCAD.ApplicationServices.Document CurrentDocument { get; set; }

		/// acad object: document lock ->
		public Autodesk.AutoCAD.ApplicationServices.DocumentLock CurrentDocumentLock { get; set; }

		/// acad object: transaction ->
		public Autodesk.AutoCAD.DatabaseServices.Transaction CurrentTransaction { get; set; }

		/// interop acad:core object ->
		public AcadApplication CurrentApplication { get; set; }

		/// Civil3D object: Aecc ->
		public AeccApplication CurrentAeccApplication { get; set; }

		/// Civil3D object: Road! (can be null) ->
		public AeccRoadwayApplication CurrentRoadApplication { get; set; }

		public GlobalSettings CurrentGlobalSettings { get; set; }

		/// Civil3D object: block definition (align with AutoCAD block entity types) -> (Point)
		public Dictionary<string, ObjectId> SymbolBlockDefinitions
		{
			get;
			set;
		}

		/// member for Acad object: point presentation group (AcadPoint) ->
		internal AlnoTro.Point.InternalCollection Points
		{
			get { return m_Points; }
		}

		/// member for Acad object: polyline presentation group (AcadLWPolyline) ->
		internal AlnoTro.Polyline.InternalCollection Polylines
		{
			get { return m_Polylines; }
		}

		/// member for Acad object: arc ->
		internal AlnoTro.Arc.InternalCollection Arcs
		{
			get { return m_Arcs; }
		}

		/// member for Acad object: polyface ->
		internal AlnoTro.PolyFaceMesh.InternalCollection Polyfaces
		{
			get { return m_Polyfaces; }
		}

		/// member for Acad object: face3d (AcadFace) ->
		internal AlnoTro.Face3D.InternalCollection Faces
		{
			get { return m_Faces; }
		}
		
		/// member for Acad object: triangle irregular network -> (TIN)
		internal AlnoTro.TinSurface.InternalCollection TinSurfaces
		{
			get { return m_TinSurfaces; }
		}

		/// member for Acad object: aecc point ->
		internal AlnoTro.AeccPoint.InternalCollection AeccPoints
		{
			get { return m_AeccPoints; }
		}

		/// member for Acad object: line ->
		internal AlnoTro.Line.InternalCollection Lines
		{
			get { return m_Lines; }
		}

		/// member for Acad object: circle ->
		internal AlnoTro.Circle.InternalCollection Circles
		{
			get { return m_Circles; }
		}

		/// member for Civil3D object: aecc_point_style ->
		internal Dictionary<string, AeccPointStyle> AeccPointStyles
		{
			get;
			set;
		}

		/// member for Civil3D object: aecc_point_label_style ->
		internal AeccLabelStyle AeccPointLabelStyle
		{
			get;
			set;
		}

		/// member for AcadAttribute ->
		internal Dictionary<string, long> AttributeDefinitions
		{
			get { return m_AttributeDefinitions; }
		}

		/// member for DimScale ->
		internal double DimScale
		{
			get;
			set;
		}

		#region -=[ Attribute Fields ]=-

		/// AlnoTro.Point
		AlnoTro.Point.InternalCollection m_Points;

		/// Autodesk.AutoCAD.Interop.AcadLWPolyline
		AlnoTro.Polyline.InternalCollection m_Polylines;

		/// AlnoTro.Arc
		AlnoTro.Arc.InternalCollection m_Arcs;

		/// Autodesk.AutoCAD.Interop.AcadPolyFaceMeshVertex
		AlnoTro.PolyFaceMesh.InternalCollection m_Polyfaces;

		/// Autodesk.AutoCAD.Interop.AcadFace
		AlnoTro.Face3D.InternalCollection m_Faces;

		/// Autodesk.AutoCAD.Interop.AcadSurface
		AlnoTro.TinSurface.InternalCollection m_TinSurfaces;

		/// Autodesk.AECC.Interop.Land.AeccPoint
		AlnoTro.AeccPoint.InternalCollection m_AeccPoints;

		/// AlnoTro.Line
		AlnoTro.Line.InternalCollection m_Lines;

		/// AlnoTro.Circle
		AlnoTro.Circle.InternalCollection m_Circles;

		/// point attribute
		Dictionary<string, long> m_AttributeDefinitions;

		#endregion
	}
}
