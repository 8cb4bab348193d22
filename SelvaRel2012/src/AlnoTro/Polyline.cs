/*
 * Creates and edits 2D and 3D polylines in a CAD drawing, and reads existing ones into a cache
 * kept per session. Every public method looks up the session from hSession and works inside that
 * session's current transaction, which must already be open. Create, AddPoint and the Set methods
 * name entities by their database handle as a long, converted through DatabaseServices.
 * GetObjectIdCollection fills session.Polylines with snapshots of the polylines it finds. Get and
 * GetPoint take positions in that list, not database handles, so they only hold after that call
 * and until the next one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using WelneNix;
using SelvaRel;

namespace AlnoTro
{
	/// <summary>
	/// Summary description for Polyline.
	/// </summary>
	public class Polyline
	{
		/// <summary>
		/// Makes an empty polyline in model space and returns its database handle, or 0 if the
		/// handle cannot be read. A 2D polyline is made when use3d is false and a 3D one when it is
		/// true. The name argument is not stored.
		/// </summary>
		public static long Create(int hSession, string name, string layer_name, string code_name, bool use3d)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
			Autodesk.AutoCAD.ApplicationServices.Document doc = session.CurrentDocument;
			Transaction trans = session.CurrentTransaction;

			BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
			// Model space is opened for write because the new entity is appended to it.
			BlockTableRecord btr = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

			Curve pl;

			if (!use3d)
				pl = new Autodesk.AutoCAD.DatabaseServices.Polyline();
			else
				pl = new Polyline3d();
           
			pl.SetDatabaseDefaults();

			// AppendEntity gives the entity its ObjectId and handle. AddNewlyCreatedDBObject then
			// lets the session transaction commit or abort it with the rest of its work.
			ObjectId idPl = btr.AppendEntity(pl);
			trans.AddNewlyCreatedDBObject(pl, true);

			// The layer comes from GetLayerName and is created if the drawing lacks it.
			ObjectId idLayer = WelneNix.DatabaseServices.CreateOrReturnLayer(GetLayerName(layer_name, code_name), db, trans);
			pl.LayerId = idLayer;

			//***** FIXING CAD 2010 BUG... *****
			if (use3d)
			{
				HostApplicationServices.WorkingDatabase.TransactionManager.QueueForGraphicsFlush();
			}

			return WelneNix.DatabaseServices.ObjectIdToHandle(idPl);
		}

		/// <summary>
		/// Works like the first overload, then sets colour, linetype and lineweight. A negative
		/// value for any of these three means ByLayer.
		/// </summary>
		public static long Create(int hSession, string name, string layer_name, string code_name, int color, int style, int width, bool use3d)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
			Autodesk.AutoCAD.ApplicationServices.Document doc = session.CurrentDocument;
            Transaction trans = session.CurrentTransaction;

			BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);            
			BlockTableRecord btr = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        
			Curve pl;
			
			if (!use3d)
				pl = new Autodesk.AutoCAD.DatabaseServices.Polyline();
			else
				pl = new Polyline3d();
           
			pl.SetDatabaseDefaults();
            ObjectId idPl = btr.AppendEntity(pl);
            trans.AddNewlyCreatedDBObject(pl, true);

			ObjectId idLayer = WelneNix.DatabaseServices.CreateOrReturnLayer(GetLayerName(layer_name, code_name), db, trans);
			pl.LayerId = idLayer;

            if (color >= 0)
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColor(Conversions.ConvertFromWin32Color(color));
            else
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);

            if (style >= 0)
            {
                // The linetype table is opened for write so that a missing standard linetype can
                // be added to it.
                LinetypeTable ltt = (LinetypeTable)db.TransactionManager.GetObject(db.LinetypeTableId, OpenMode.ForWrite, false);

				string linetypeName = LineTypeToString(style);
            
				// An existing record of that name is reused, so repeated calls with one style add
				// the record only once.
				if (ltt.Has(linetypeName))
				{
				    ObjectId idLineType = ltt[linetypeName];
				    pl.LinetypeId = idLineType;
				}
				else
				{
					// CreateStandardLineStyle returns ObjectId.Null for style 0, and then the
					// linetype stays as SetDatabaseDefaults left it.
					ObjectId idLineType = CreateStandardLineStyle(style, ltt, trans);
					if (!idLineType.IsNull) pl.LinetypeId = idLineType;
				}
                
            }
            else
                pl.Linetype = "BYLAYER";

			if (width >= 0)
                pl.LineWeight = Conversions.LineWeightFromPixels(width);
            else
                pl.LineWeight = Autodesk.AutoCAD.DatabaseServices.LineWeight.ByLayer;

			//***** FIXING CAD 2010 BUG... *****
			if (use3d)
			{
				HostApplicationServices.WorkingDatabase.TransactionManager.QueueForGraphicsFlush();
			}

			return WelneNix.DatabaseServices.ObjectIdToHandle(idPl);
		}

		/// <summary>
		/// A non-empty code_name wins over layer_name. For example, ("Roads", "R1") gives "R1" and
		/// ("Roads", "") gives "Roads".
		/// </summary>
		private static string GetLayerName(string layer_name, string code_name)
		{
			if (code_name != String.Empty)
				return code_name;
			else
				return layer_name;
		}

		/// <summary>
		/// Appends a vertex to the end of the polyline with handle id. North n becomes Y and east e
		/// becomes X. For a 3D polyline it returns the new vertex's handle. For a 2D polyline
		/// pointID is never set, so the result is 0.
		/// </summary>
		public static long AddPoint(int hSession, long id, double n, double e, double h, double bulge)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
			Autodesk.AutoCAD.ApplicationServices.Document doc = session.CurrentDocument;
			Transaction trans = session.CurrentTransaction;

			Autodesk.AutoCAD.DatabaseServices.ObjectId idObj = WelneNix.DatabaseServices.HandleToObjectId(id, db);

			long pointID = 0;
			try
			{
				Autodesk.AutoCAD.DatabaseServices.Polyline pl = (Autodesk.AutoCAD.DatabaseServices.Polyline)trans.GetObject(idObj, OpenMode.ForWrite);

				Point2d pt = new Point2d(e, n);
                // Inserting at index NumberOfVertices appends after the last vertex. Both start
                // and end widths are set to 0.
                pl.AddVertexAt(pl.NumberOfVertices, pt, bulge, 0, 0);
                // A 2D polyline has one elevation for all its vertices, so the h of the last call
                // sets it for the whole polyline.
                pl.Elevation = h;
           											
			}
			catch (System.InvalidCastException)
			{
				// The cast to a 2D polyline failed, so the entity is taken as a 3D polyline. Bulge
				// is ignored here because 3D vertices carry none.
				Autodesk.AutoCAD.DatabaseServices.Polyline3d pl = (Autodesk.AutoCAD.DatabaseServices.Polyline3d)trans.GetObject(idObj, OpenMode.ForWrite);
				Point3d pt = new Point3d(e, n, h);
					
				// A 3D vertex is a database object in its own right. After AppendVertex it is
				// registered with the transaction, and its own handle is returned.
				PolylineVertex3d vtx = new PolylineVertex3d(pt);
				pl.AppendVertex(vtx);
				trans.AddNewlyCreatedDBObject(vtx, true);

				pointID = WelneNix.DatabaseServices.ObjectIdToHandle(vtx.ObjectId);
			}

			return pointID;
		}

		public static long SetColor(int hSession, long id, int color)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
			Autodesk.AutoCAD.ApplicationServices.Document doc = session.CurrentDocument;
			Transaction trans = session.CurrentTransaction;

			Autodesk.AutoCAD.DatabaseServices.ObjectId idObj = WelneNix.DatabaseServices.HandleToObjectId(id, db);

			// The cast to Curve covers both 2D and 3D polylines. Unlike Create, a negative colour
			// is not turned into ByLayer here. It is passed to the Win32 conversion as it stands.
			Autodesk.AutoCAD.DatabaseServices.Curve ent = (Autodesk.AutoCAD.DatabaseServices.Curve)trans.GetObject(idObj, OpenMode.ForWrite);
			ent.Color = Autodesk.AutoCAD.Colors.Color.FromColor(Conversions.ConvertFromWin32Color(color));

			return 0;
		}

		public static long SetStyle(int hSession, long id, int style)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
			Autodesk.AutoCAD.ApplicationServices.Document doc = session.CurrentDocument;
			Transaction trans = session.CurrentTransaction;

			Autodesk.AutoCAD.DatabaseServices.ObjectId idObj = WelneNix.DatabaseServices.HandleToObjectId(id, db);

			Autodesk.AutoCAD.DatabaseServices.Curve ent = (Autodesk.AutoCAD.DatabaseServices.Curve)trans.GetObject(idObj, OpenMode.ForWrite);

			// Uses the same lookup-or-create steps as Create, but has no BYLAYER branch.
			LinetypeTable ltt = (LinetypeTable)db.TransactionManager.GetObject(db.LinetypeTableId, OpenMode.ForWrite, false);

			string linetypeName = LineTypeToString(style);

			if (ltt.Has(linetypeName))
			{
				ObjectId idLineType = ltt[linetypeName];
				ent.LinetypeId = idLineType;
			}
			else
			{
				ObjectId idLineType = CreateStandardLineStyle(style, ltt, trans);
				if (!idLineType.IsNull) ent.LinetypeId = idLineType;
			}

			return 0;
		}

		public static long SetWidth(int hSession, long id, int width)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
			Autodesk.AutoCAD.ApplicationServices.Document doc = session.CurrentDocument;
			Transaction trans = session.CurrentTransaction;

			Autodesk.AutoCAD.DatabaseServices.ObjectId idObj = WelneNix.DatabaseServices.HandleToObjectId(id, db);

			Autodesk.AutoCAD.DatabaseServices.Curve ent = (Autodesk.AutoCAD.DatabaseServices.Curve)trans.GetObject(idObj, OpenMode.ForWrite);
			// Converts the pixel width to a lineweight with no ByLayer case.
			ent.LineWeight = Conversions.LineWeightFromPixels(width);

			return 0;
		}

		/// <summary>
		/// Maps a style code to the linetype record name used in this drawing. Codes 1 to 4 have
		/// names, and any other code gives an empty string.
		/// </summary>
		public static string LineTypeToString(int style)
		{
			switch (style)
			{
			case 1:
				return "SELVATRO_DASHED";

			case 3:
				return "SELVATRO_DASHDOTTED";

			case 4:
				return "SELVATRO_DASHDOTDOTTED";

			case 2:
				return "SELVATRO_DOTTED";

			default:
				return "";
			}
		}

		/// <summary>
		/// Adds a linetype record for style codes 1 to 4 and returns its id. Style 0 returns
		/// ObjectId.Null before anything is created. A positive dash length draws a dash, a
		/// negative one leaves a gap, and 0 draws a dot.
		/// </summary>
		public static Autodesk.AutoCAD.DatabaseServices.ObjectId CreateStandardLineStyle(int style, Autodesk.AutoCAD.DatabaseServices.LinetypeTable ltt, Transaction trans)
		{
			if (style == 0) return ObjectId.Null;

			LinetypeTableRecord lttr = new LinetypeTableRecord();

			switch (style)
			{
			case 1:
				{
					lttr.AsciiDescription = "Dashed __ __ __ __ __ __ __ __ __ __ __ __ __ __ __ __";
					// The pattern length is the sum of the absolute dash lengths: 0.5 + 0.25 =
					// 0.75.
					lttr.PatternLength = 0.75;
					lttr.NumDashes = 2;
					lttr.SetDashLengthAt(0, 0.5);
					lttr.SetDashLengthAt(1, -0.25);
					break;
				}
			case 3:
				{
					lttr.AsciiDescription = "DashDotted _ . _ . _ . _ . _ . _ . _ . _ . _";
					// 0.1 + 0.05 + 0 + 0.05 = 0.2, giving one dash and one dot per repeat.
					lttr.PatternLength = 0.2;
					lttr.NumDashes = 4;
					lttr.SetDashLengthAt(0, 0.1);
					lttr.SetDashLengthAt(1, -0.05);
					lttr.SetDashLengthAt(2, 0);
					lttr.SetDashLengthAt(3, -0.05);

					break;
				}
			case 4:
				{
					lttr.AsciiDescription = "DashDotted _ . _ . _ . _ . _ . _ . _ . _ . _";
					// 0.1 + 0.05 + 0 + 0.05 + 0 + 0.05 = 0.25, giving one dash and two dots.
					lttr.PatternLength = 0.25;
					lttr.NumDashes = 6;
					lttr.SetDashLengthAt(0, 0.1);
					lttr.SetDashLengthAt(1, -0.05);
					lttr.SetDashLengthAt(2, 0);
					lttr.SetDashLengthAt(3, -0.05);
					lttr.SetDashLengthAt(4, 0);
					lttr.SetDashLengthAt(5, -0.05);
					break;
				}
			case 2:
				{
					lttr.AsciiDescription = "Dotted . . . . . . . . . . . . . . . . . . . .";
					// 0 + 0.1 = 0.1, giving a dot followed by a gap.
					lttr.PatternLength = 0.1;
					lttr.NumDashes = 2;
					lttr.SetDashLengthAt(0, 0);
					lttr.SetDashLengthAt(1, -0.1);
					break;
				}
			}

			string linetypeName = LineTypeToString(style);
			// The record is named through LineTypeToString, so later ltt.Has checks for the same
			// style find it.
			lttr.Name = linetypeName;

			ObjectId id = ltt.Add(lttr);
			trans.AddNewlyCreatedDBObject(lttr, true);

			return id;
		}

		/// <summary>
		/// Rebuilds the session polyline cache from model space. It returns an ArrayList of cache
		/// indices, one for each 2D or 3D polyline found at top level or inside a block reference.
		/// </summary>
		public static ArrayList GetObjectIdCollection(int hSession)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
			Autodesk.AutoCAD.ApplicationServices.Document doc = session.CurrentDocument;
			Transaction trans = session.CurrentTransaction;

			ArrayList list = new ArrayList();

			BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
			BlockTableRecord modelSpace = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

			// Clearing the cache first makes indices restart at 0. Any index from an earlier call
			// becomes invalid.
			session.Polylines.Clear();

			foreach (ObjectId objId in modelSpace)
			{
				DBObject obj = trans.GetObject(objId, OpenMode.ForRead);

				if (obj is BlockReference)
				{
					BlockReference br = obj as BlockReference;
					ExtractBlocks(br, session, list);
				}
				else
				{
					// Top-level entities are already in world coordinates, so the identity matrix
					// is used.
					TreatObject(obj, session, Matrix3d.Identity, list);
				}
			}

			return list;
		}

		/// <summary>
		/// Caches 2D and 3D polylines with the given transform and appends their index to list.
		/// Ellipses are accepted but nothing is cached or listed for them. Other types are passed
		/// over.
		/// </summary>
		private static bool TreatObject(DBObject obj, Civil3DSession session, Matrix3d matrix, ArrayList list)
		{
			if (obj is Autodesk.AutoCAD.DatabaseServices.Polyline)
			{
				Autodesk.AutoCAD.DatabaseServices.Polyline pl = obj as Autodesk.AutoCAD.DatabaseServices.Polyline;
				// The returned index is the polyline's position in session.Polylines.
				long index = session.Polylines.Add(pl, matrix);

				list.Add(index);
				return true;
			}
			else if (obj is Polyline3d)
			{
				Polyline3d pl = obj as Polyline3d;
				long index = session.Polylines.Add(pl, matrix, session);

				list.Add(index);
				return true;
			}
			else if (obj is Ellipse)
			{
				return true;
			}

			//unrecognized
			return false;
		}

		/// <summary>
		/// Goes through the entities of a block reference's definition and moves each into world
		/// space with BlockTransform. Only one level is covered. A block reference nested inside
		/// the definition reaches TreatObject, which does not recognise it, so it is skipped.
		/// </summary>
		private static void ExtractBlocks(BlockReference br, Civil3DSession session, ArrayList list)
		{
			BlockTableRecord btrecord = session.CurrentTransaction.GetObject(br.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
			Matrix3d matrix = br.BlockTransform;

			foreach (ObjectId objId in btrecord)
			{
				DBObject obj = session.CurrentTransaction.GetObject(objId, OpenMode.ForRead);
				TreatObject(obj, session, matrix, list);
			}
		}

		/// <summary>
		/// Here handle is an index from GetObjectIdCollection, not a database handle. Style and
		/// width always come back as 0, and name as an empty string.
		/// </summary>
		public static void Get(int hSession, long handle, out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool is_closed, out int point_count)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);
			Polyline.InternalRepresentation pl = session.Polylines.Get(handle);

			name = pl.Name;
			layer_name = pl.Layer;

			color = pl.Color;
			style = pl.Style;
			width = pl.Width;

			is3d = pl.Is3d;
			is_closed = pl.IsClosed;

			point_count = pl.Vertices.Count;
		}

		public static void GetPoint(int hSession, long handle, int point_id, bool use3d, out double n, out double e, out double h, out double bulge)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);
			Polyline.InternalRepresentation pl = session.Polylines.Get(handle);

			// point_id is a zero-based index into the cached vertices. A value outside 0 to Count
			// - 1 throws from the List indexer.
			Polyline.InternalRepresentation.Vertex vtx = pl.Vertices[point_id];

			bulge = vtx.Position.Bulge;

			// Y is returned as north and X as east, the reverse of how AddPoint builds points.
			n = vtx.Position.Y;
			e = vtx.Position.X;
			h = vtx.Position.Z;
		}

		/// <summary>
		/// Holds a snapshot of one polyline as read at cache time. Vertices are already transformed
		/// to world space. Name is always empty and Style and Width are always 0.
		/// </summary>
		internal class InternalRepresentation
		{
			private string m_Name;
			private string m_LayerName;
			private int m_Color;
			private int m_Style;
			private int m_Width;
			private bool m_Is3d;
			private bool m_IsClosed;
			private List<Vertex> m_Vertices;

			public InternalRepresentation(Autodesk.AutoCAD.DatabaseServices.Polyline pl, Matrix3d transform)
			{
				m_Vertices = new List<Polyline.InternalRepresentation.Vertex>();
				m_Name = String.Empty;

				m_LayerName = pl.Layer;

				for (int i = 0; i < pl.NumberOfVertices; i++)
				{
					// GetPoint3dAt includes the polyline's elevation as Z. The block transform is
					// applied before the vertex is stored.
					Vertex vtx = new Vertex(pl.GetPoint3dAt(i).TransformBy(transform), pl.GetBulgeAt(i));
					m_Vertices.Add(vtx);
				}

				// Colour is stored as the Win32 colour of the resolved colour value, not as an
				// index or ByLayer flag.
				m_Color = Conversions.ConvertFromSystemColor(pl.Color.ColorValue);
				m_Style = 0;
				m_Width = 0;

				m_Is3d = false;
				m_IsClosed = pl.Closed;
			}

			public InternalRepresentation(Polyline3d pl3d, Matrix3d transform, Civil3DSession session)
			{
				m_Vertices = new List<Polyline.InternalRepresentation.Vertex>();
				m_Name = String.Empty;

				m_LayerName = pl3d.Layer;

				foreach (ObjectId vtxId in pl3d)
				{
					PolylineVertex3d vtx3d = (PolylineVertex3d)session.CurrentTransaction.GetObject(vtxId, OpenMode.ForRead);
					// 3D vertices have no bulge, so 0 is stored.
					Vertex vtx = new Vertex(vtx3d.Position.TransformBy(transform), 0);
					m_Vertices.Add(vtx);
				}

				// The colour is stored as the Win32 colour of the resolved colour value, as in the
				// 2D constructor.
				m_Color = Conversions.ConvertFromSystemColor(pl3d.Color.ColorValue);
				m_Style = 0;
				m_Width = 0;

				m_Is3d = true;
				m_IsClosed = pl3d.Closed;
			}

			public string Name
			{
				get { return m_Name; }
			}

			public string Layer
			{
				get { return m_LayerName; }
			}

			public int Color
			{
				get { return m_Color; }
			}
			public int Style
			{
				get { return m_Style; }
			}
			public int Width
			{
				get { return m_Width; }
			}

			public bool Is3d
			{
				get { return m_Is3d; }
			}
			public bool IsClosed
			{
				get { return m_IsClosed; }
			}

			public List<Vertex> Vertices
			{
				get { return m_Vertices; }
			}

			public class Vertex
			{
				private CoordPoint m_Position;

				public Vertex(Point3d position, double bulge)
				{
					m_Position = new CoordPoint(position, bulge);
				}

				public CoordPoint Position
				{
					get { return m_Position; }
				}
			}
		}

		/// <summary>
		/// Holds cached polylines in insertion order. The position of each one is the index handed
		/// out by Add.
		/// </summary>
		internal class InternalCollection
		{
			private List<Polyline.InternalRepresentation> m_Container;

			public InternalCollection()
			{
				m_Container = new List<Polyline.InternalRepresentation>();
			}

			public void Clear()
			{
				m_Container.Clear();
			}

			public long Add(Autodesk.AutoCAD.DatabaseServices.Polyline pl, Matrix3d transform)
			{
				Polyline.InternalRepresentation pl1 = new Polyline.InternalRepresentation(pl, transform);

				// The index is the count taken before adding. For example, the first polyline gets
				// 0 and the second gets 1.
				long index = m_Container.Count;
				m_Container.Add(pl1);

				return index;
			}

			public long Add(Autodesk.AutoCAD.DatabaseServices.Polyline3d pl3d, Matrix3d transform, Civil3DSession session)
			{
				Polyline.InternalRepresentation pl1 = new Polyline.InternalRepresentation(pl3d, transform, session);

				long index = m_Container.Count;
				m_Container.Add(pl1);

				return index;
			}

			public Polyline.InternalRepresentation Get(long index)
			{
				// The long is cast to int for the List indexer. An index outside the list throws
				// ArgumentOutOfRangeException.
				return m_Container[(int)index];
			}

		}

	}
}
