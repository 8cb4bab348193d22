/*
 * Static entry points, keyed by an integer session handle, that add points and polyface meshes to
 * model space in the session's current drawing, and that take snapshots of existing points,
 * polyface meshes and 3D faces into lists held by the session. Each GetObjectIdCollection clears
 * its list and walks model space. Every matching entity, and every matching entity one level
 * inside a block reference, becomes an InternalRepresentation with coordinates transformed by
 * identity or by that reference's block transform, and the method returns the entries' list
 * positions. Get, GetVertex and GetFace read back by those positions, so they must follow a
 * GetObjectIdCollection on the same session. Coordinates go in and out as northing, easting and
 * height, which map to Y, X and Z. All work runs inside the session's current transaction, which
 * nothing here commits or disposes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using WelneNix;

using AcCmTransactionManager = Autodesk.AutoCAD.DatabaseServices.TransactionManager;
using AcCmTransaction = Autodesk.AutoCAD.DatabaseServices.Transaction;

using AcCmObjectId = Autodesk.AutoCAD.DatabaseServices.ObjectId;
using AcDbObjectIdCollection = Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection;
using AcDbEntity = Autodesk.AutoCAD.DatabaseServices.Entity;
using AcDbLayerTable = Autodesk.AutoCAD.DatabaseServices.LayerTable;
using AcDbLayerTableRecord = Autodesk.AutoCAD.DatabaseServices.LayerTableRecord;
using AcDbDbObject = Autodesk.AutoCAD.DatabaseServices.DBObject;
using AcDbDatabase = Autodesk.AutoCAD.DatabaseServices.Database;
using AcDbHostApplicationServices = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices;
using AcDbPoint3d = Autodesk.AutoCAD.Geometry.Point3d;
using AcDbVector3d = Autodesk.AutoCAD.Geometry.Vector3d;
using AcDb3dSolid = Autodesk.AutoCAD.DatabaseServices.DBObject;
using AcDbDBPoint = Autodesk.AutoCAD.DatabaseServices.DBPoint;
using AcDbRotatedDimension = Autodesk.AutoCAD.DatabaseServices.RotatedDimension;
using AcDbLinetypeTableRecord = Autodesk.AutoCAD.DatabaseServices.LinetypeTableRecord;
using AcDbBlockReference = Autodesk.AutoCAD.DatabaseServices.BlockReference;
using AcDbBlockTableRecord = Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
using AcDbMtext = Autodesk.AutoCAD.DatabaseServices.MText;
using AcDbMline = Autodesk.AutoCAD.DatabaseServices.Mline;
using AcDbBlockTable = Autodesk.AutoCAD.DatabaseServices.BlockTable;

using AcCmColor = Autodesk.AutoCAD.Colors.Color;

using AcDbDwgFiler = Autodesk.AutoCAD.DatabaseServices.DwgFiler;

using AcDbEvaluationGraph = Autodesk.AutoCAD.DatabaseServices.EvaluationGraph;
using AcDbEvaluationNode = Autodesk.AutoCAD.DatabaseServices.EvaluationNode;
using AcDbBinaryData = Autodesk.AutoCAD.DatabaseServices.BinaryData;
using AcDbBinaryDataBool = Autodesk.AutoCAD.DatabaseServices.BinaryDataBool;

using AcDbProgressMeter = Autodesk.AutoCAD.EditorInput.ProgressMeter;

using AcApApplication = Autodesk.AutoCAD.ApplicationServices.Application;
using AcDbDocument = Autodesk.AutoCAD.ApplicationServices.Document;
using AcDbStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;
using AcRxObject = Autodesk.AutoCAD.Runtime.RXObject;
using AcDbRxClass = Autodesk.AutoCAD.Runtime.RXClass;

using AcDbException = Autodesk.AutoCAD.Runtime.Exception;

using AcDbExtents3d = Autodesk.AutoCAD.DatabaseServices.Extents3d;

using SelvaRel;

namespace AlnoTro
{
    /// <summary>
    /// Point handles DBPoint entities: Create writes one to the drawing, and the other methods fill
    /// and read the session's Points snapshot list.
    /// </summary>
    public class Point
    {
        /// <summary>
        /// Creates a DBPoint at Point3d(e, n, h), so easting becomes X and northing becomes Y. For
        /// example, n = 5000, e = 2000, h = 10 gives (2000, 5000, 10). The point is placed on the
        /// named layer, appended to model space and registered with the current transaction. The
        /// return value is a drawing handle, not a position in session.Points.
        /// </summary>
        public static Int64 Create(Int32 hSession, String layer_name, Double n, Double e, Double h)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            AcDbDatabase database = session.CurrentDatabase;
            AcDbDocument document = session.CurrentDocument;
            AcCmTransaction transaction = session.CurrentTransaction;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase acadObjDb = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)database.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace modelSpace = acadObjDb.ModelSpace;
            AcDbPoint3d newPt = new AcDbPoint3d(e, n, h);
            AcDbDBPoint addedPt = new AcDbDBPoint(newPt);

            // Get the block to append this new entity.
            AcDbBlockTable blockTable = (AcDbBlockTable)transaction.GetObject(database.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            // Model space is opened ForWrite because AppendEntity below modifies the record.
            AcDbBlockTableRecord blockTableRecord = (AcDbBlockTableRecord)transaction.GetObject(blockTable[AcDbBlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

            // The layer id is set on the point before it is appended, so the point enters model
            // space already on that layer.
            AcCmObjectId objIdLayer = DatabaseServices.CreateOrReturnLayer(layer_name, database, transaction);
            addedPt.LayerId = objIdLayer;

            //Append this new entity to the model space of this drawing
            AcCmObjectId addedPtId = blockTableRecord.AppendEntity(addedPt);

            //Need to set and addnewly created object to the Database of the transaction.

            transaction.AddNewlyCreatedDBObject(addedPt, true);

            // The new ObjectId is turned into an Int64 handle. Get indexes session.Points by list
            // position, so passing this value to Get reads whatever entry sits at that position,
            // or throws.
            return DatabaseServices.ObjectIdToHandle(addedPtId);
        }

        /// <summary>
        /// Returns an ArrayList of boxed Int64 positions in session.Points. Each position can be
        /// passed to Get until the next call on the same session rebuilds the list.
        /// </summary>
        public static System.Collections.ArrayList GetObjectIdCollection(Int32 hSession)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            AcDbDatabase database = session.CurrentDatabase;
            AcDbDocument document = session.CurrentDocument;
            AcCmTransaction transaction = session.CurrentTransaction;

            System.Collections.ArrayList result = new System.Collections.ArrayList();
            AcDbBlockTable blockTable = (AcDbBlockTable)transaction.GetObject(database.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            AcDbBlockTableRecord blockTableRecord = (transaction.GetObject(blockTable[AcDbBlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as AcDbBlockTableRecord);

            // Clearing first makes positions start again at 0, so values returned by an earlier
            // call now point at the new entries.
            session.Points.Clear();

            // Entities are visited in model-space order, and each is opened ForRead only.
            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in blockTableRecord)
            {
                Autodesk.AutoCAD.DatabaseServices.DBObject obj = transaction.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                if (obj is Autodesk.AutoCAD.DatabaseServices.DBPoint)
                {
                    Autodesk.AutoCAD.DatabaseServices.DBPoint pt = obj as Autodesk.AutoCAD.DatabaseServices.DBPoint;
                    // Points placed directly in model space are stored with the identity
                    // transform, so their coordinates are unchanged.
                    Int64 handle = session.Points.Add(pt, Autodesk.AutoCAD.Geometry.Matrix3d.Identity);
                    result.Add(handle);
                }
                else if (obj is Autodesk.AutoCAD.DatabaseServices.BlockReference)
                {
                    Autodesk.AutoCAD.DatabaseServices.BlockReference br = obj as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                    // The block's points are appended to the same result list, so they appear
                    // inline at the place where the reference occurs in model space.
                    ExtractPoints(br, session, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the definition record of br and stores each DBPoint in it, with its position
        /// transformed by br.BlockTransform. Block references inside the definition are not
        /// visited, so points nested more than one level deep are not collected. For example, with
        /// an insertion point of (100, 200, 0) and no rotation or scale, a definition point at (1,
        /// 2, 0) is stored as (101, 202, 0).
        /// </summary>
        private static void ExtractPoints(Autodesk.AutoCAD.DatabaseServices.BlockReference br, Civil3DSession session, System.Collections.ArrayList list)
        {
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blockTableRecord =
                (session.CurrentTransaction.GetObject(br.BlockTableRecord, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)
                as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord);
            Autodesk.AutoCAD.Geometry.Matrix3d blockTransform = br.BlockTransform;

            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in blockTableRecord)
            {
                Autodesk.AutoCAD.DatabaseServices.DBObject obj = session.CurrentTransaction.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                if (obj is Autodesk.AutoCAD.DatabaseServices.DBPoint)
                {
                    Autodesk.AutoCAD.DatabaseServices.DBPoint pt = obj as Autodesk.AutoCAD.DatabaseServices.DBPoint;
                    Int64 handle = session.Points.Add(pt, blockTransform);
                    list.Add(handle);
                }
            }
        }

        /// <summary>
        /// id is a position from the latest GetObjectIdCollection. A value outside the list makes
        /// the List indexer throw. name is always returned empty because the snapshot never sets
        /// it.
        /// </summary>
        public static void Get(Int32 hSession, Int64 id, out String name, out String layer_name, out Double n, out Double e, out Double h)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            Point.InternalRepresentation point = session.Points.Get(id);

            name = point.Name;
            layer_name = point.Layer;
            n = point.N;
            e = point.E;
            h = point.H;
        }

        /// <summary>
        /// A snapshot of one point that keeps the layer name and the transformed position read at
        /// construction, so later changes to the entity do not affect it.
        /// </summary>
        internal class InternalRepresentation
        {
            private String m_Name;
            private String m_LayerName;
            private CoordPoint m_Position;

            public InternalRepresentation(Autodesk.AutoCAD.DatabaseServices.DBPoint pt, Autodesk.AutoCAD.Geometry.Matrix3d transform)
            {
                // Nothing else assigns the name, so it stays empty.
                m_Name = String.Empty;
                m_LayerName = pt.Layer;
                // TransformBy returns a new point. With the identity matrix the stored position
                // equals the entity's own position.
                m_Position = new CoordPoint(pt.Position.TransformBy(transform));
            }

            public String Name
            {
                get { return m_Name; }
            }

            public String Layer
            {
                get { return m_LayerName; }
            }

            /// <summary>
            /// N reads Y and E reads X, the reverse of the (e, n, h) order Create uses to build the
            /// point.
            /// </summary>
            public Double N
            {
                get { return m_Position.Y; }
            }

            public Double E
            {
                get { return m_Position.X; }
            }

            public Double H
            {
                get { return m_Position.Z; }
            }
        }

        /// <summary>
        /// A list of snapshots where the value Add returns is the entry's index, and Get uses that
        /// value directly as an index.
        /// </summary>
        internal class InternalCollection
        {
            private List<Point.InternalRepresentation> m_Container;

            public InternalCollection()
            {
                m_Container = new List<Point.InternalRepresentation>();
            }

            public void Clear()
            {
                m_Container.Clear();
            }

            public Int64 Add(Autodesk.AutoCAD.DatabaseServices.DBPoint pt, Autodesk.AutoCAD.Geometry.Matrix3d transform)
            {
                Point.InternalRepresentation point = new Point.InternalRepresentation(pt, transform);

                // Count is read before the append, so the result equals the new entry's index. An
                // empty list gives 0, the next entry 1, and so on.
                Int64 result = m_Container.Count;
                m_Container.Add(point);
                return result;
            }

            public Point.InternalRepresentation Get(Int64 index)
            {
                return m_Container[(Int32)index];
            }
        }
    }

    /// <summary>
    /// PolyFaceMesh builds meshes in the drawing through handles and reads existing ones through
    /// the session's Polyfaces snapshot list.
    /// </summary>
    public class PolyFaceMesh
    {
        /// <summary>
        /// Creates an empty polyface mesh on the named layer in model space and returns its handle.
        /// AddVertex and AddTriangle take that handle to fill the mesh afterwards, which needs the
        /// mesh to be in the database already.
        /// </summary>
        public static Int64 Create(Int32 hSession, String layer_name)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            AcDbDatabase database = session.CurrentDatabase;
            AcDbDocument document = session.CurrentDocument;
            AcCmTransaction transaction = session.CurrentTransaction;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase acadObjDb = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)database.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace modelSpace = acadObjDb.ModelSpace;

            Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh pfMesh = new Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh();
            // SetDatabaseDefaults gives the new entity default properties from the working
            // database. The layer is overridden two steps later.
            pfMesh.SetDatabaseDefaults();

            // Get the block to append this new entity.
            AcDbBlockTable blockTable = (AcDbBlockTable)transaction.GetObject(database.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            AcDbBlockTableRecord blockTableRecord = (AcDbBlockTableRecord)transaction.GetObject(blockTable[AcDbBlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

            AcCmObjectId objIdLayer = DatabaseServices.CreateOrReturnLayer(layer_name, database, transaction);
            pfMesh.LayerId = objIdLayer;

            //Append this new entity to the model space of this drawing
            AcCmObjectId pfMeshId = blockTableRecord.AppendEntity(pfMesh);

            //Need to set and addnewly created object to the Database of the transaction.

            transaction.AddNewlyCreatedDBObject(pfMesh, true);

            return DatabaseServices.ObjectIdToHandle(pfMeshId);
        }

        /// <summary>
        /// Resolves mesh_id back to an ObjectId with HandleToObjectId and opens the mesh ForWrite.
        /// It appends a vertex at Point3d(e, n, h), registers the vertex with the transaction and
        /// returns the vertex's own handle.
        /// </summary>
        public static Int64 AddVertex(Int32 hSession, Int64 mesh_id, Double n, Double e, Double h)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            AcDbDatabase database = session.CurrentDatabase;
            AcDbDocument document = session.CurrentDocument;
            AcCmTransaction transaction = session.CurrentTransaction;

            AcCmObjectId mesh_objId = DatabaseServices.HandleToObjectId(mesh_id, database);
            Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh pfMesh = (Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh)transaction.GetObject(mesh_objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

            Autodesk.AutoCAD.DatabaseServices.PolyFaceMeshVertex pfMeshVertex = new Autodesk.AutoCAD.DatabaseServices.PolyFaceMeshVertex(new Autodesk.AutoCAD.Geometry.Point3d(e, n, h));
            // AppendVertex gives the vertex its ObjectId, which the return statement reads, so it
            // has to run before ObjectIdToHandle.
            pfMesh.AppendVertex(pfMeshVertex);

            transaction.AddNewlyCreatedDBObject(pfMeshVertex, true);

            return DatabaseServices.ObjectIdToHandle(pfMeshVertex.ObjectId);
        }

        /// <summary>
        /// Appends a face record holding four Int16 vertex indices, registers it and returns its
        /// handle. Polyface face records count vertices from 1 in append order, and an index of 0
        /// marks an unused corner, which a triangle passes as v3.
        /// </summary>
        public static Int64 AddTriangle(Int32 hSession, Int64 mesh_id, Int16 v0, Int16 v1, Int16 v2, Int16 v3)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            AcDbDatabase database = session.CurrentDatabase;
            AcDbDocument document = session.CurrentDocument;
            AcCmTransaction transaction = session.CurrentTransaction;

            AcCmObjectId mesh_objId = DatabaseServices.HandleToObjectId(mesh_id, database);
            Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh pfMesh = (Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh)transaction.GetObject(mesh_objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

            Autodesk.AutoCAD.DatabaseServices.FaceRecord pfFaceRecord = new Autodesk.AutoCAD.DatabaseServices.FaceRecord(v0, v1, v2, v3);
            pfMesh.AppendFaceRecord(pfFaceRecord);

            transaction.AddNewlyCreatedDBObject(pfFaceRecord, true);

            return DatabaseServices.ObjectIdToHandle(pfFaceRecord.ObjectId);
        }

        /// <summary>
        /// Works the same way as Point.GetObjectIdCollection, for PolyFaceMesh entities. It also
        /// passes the session on so the snapshot can open the mesh's vertices and face records
        /// through the current transaction.
        /// </summary>
        public static System.Collections.ArrayList GetObjectIdCollection(Int32 hSession)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            AcDbDatabase database = session.CurrentDatabase;
            AcDbDocument document = session.CurrentDocument;
            AcCmTransaction transaction = session.CurrentTransaction;

            System.Collections.ArrayList result = new System.Collections.ArrayList();
            AcDbBlockTable blockTable = (AcDbBlockTable)transaction.GetObject(database.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            AcDbBlockTableRecord blockTableRecord = (transaction.GetObject(blockTable[AcDbBlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as AcDbBlockTableRecord);

            // Resets session.Polyfaces so the returned positions start at 0.
            session.Polyfaces.Clear();

            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in blockTableRecord)
            {
                Autodesk.AutoCAD.DatabaseServices.DBObject obj = transaction.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                if (obj is Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh)
                {
                    Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh mesh = obj as Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh;
                    // Meshes placed directly in model space keep their own coordinates.
                    Int64 handle = session.Polyfaces.Add(mesh, Autodesk.AutoCAD.Geometry.Matrix3d.Identity, session);
                    result.Add(handle);
                }
                else if (obj is Autodesk.AutoCAD.DatabaseServices.BlockReference)
                {
                    Autodesk.AutoCAD.DatabaseServices.BlockReference br = obj as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                    ExtractPolyfaces(br, session, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Snapshots each PolyFaceMesh in br's definition. Vertex positions are transformed by
        /// br.BlockTransform, while face indices are copied unchanged because they refer to vertex
        /// order, not coordinates. Nested block references are not visited.
        /// </summary>
        private static void ExtractPolyfaces(Autodesk.AutoCAD.DatabaseServices.BlockReference br, Civil3DSession session, System.Collections.ArrayList list)
        {
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blockTableRecord =
                (session.CurrentTransaction.GetObject(br.BlockTableRecord, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)
                as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord);
            Autodesk.AutoCAD.Geometry.Matrix3d blockTransform = br.BlockTransform;

            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in blockTableRecord)
            {
                Autodesk.AutoCAD.DatabaseServices.DBObject obj = session.CurrentTransaction.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                if (obj is Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh)
                {
                    Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh mesh = obj as Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh;
                    Int64 handle = session.Polyfaces.Add(mesh, blockTransform, session);
                    list.Add(handle);
                }
            }
        }

        /// <summary>
        /// handle is a position in session.Polyfaces. The two counts give the valid ranges for
        /// vertex_id in GetVertex and face_id in GetFace.
        /// </summary>
        public static void Get(Int32 hSession, Int64 handle, out String name, out String layer_name, out Int32 vertex_count, out Int32 face_count)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            PolyFaceMesh.InternalRepresentation polyface = session.Polyfaces.Get(handle);

            name = polyface.Name;
            layer_name = polyface.Layer;
            vertex_count = polyface.Vertices.Count;
            face_count = polyface.Faces.Count;
        }

        /// <summary>
        /// vertex_id is a 0-based index into the snapshot's Vertices list, and a value outside 0 to
        /// vertex_count - 1 throws. The stored position is already transformed into world
        /// coordinates when it came from a block.
        /// </summary>
        public static void GetVertex(Int32 hSession, Int64 handle, Int32 vertex_id, out Double n, out Double e, out Double h)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            PolyFaceMesh.InternalRepresentation polyface = session.Polyfaces.Get(handle);

            // The vertex's Y goes out as n and its X as e, the reverse of the order AddVertex uses
            // to build the point.
            PolyFaceMesh.InternalRepresentation.Vertex vertex = polyface.Vertices[vertex_id];

            n = vertex.Position.Y;
            e = vertex.Position.X;
            h = vertex.Position.Z;
        }

        /// <summary>
        /// Returns a face's indices exactly as stored, so they follow the 1-based face record
        /// numbering. Face index k corresponds to GetVertex with vertex_id k - 1, and 0 marks an
        /// unused corner.
        /// </summary>
        public static void GetFace(Int32 hSession, Int64 handle, Int32 face_id, out Int16 v0, out Int16 v1, out Int16 v2, out Int16 v3)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            PolyFaceMesh.InternalRepresentation polyface = session.Polyfaces.Get(handle);

            PolyFaceMesh.InternalRepresentation.Face face = polyface.Faces[face_id];

            v0 = face.V0;
            v1 = face.V1;
            v2 = face.V2;
            v3 = face.V3;
        }

        internal class InternalRepresentation
        {
            private String m_Name;
            private String m_LayerName;
            private List<InternalRepresentation.Vertex> m_Vertices;
            private List<InternalRepresentation.Face> m_Faces;

            /// <summary>
            /// Walks the mesh's subentities through the session's current transaction. Vertices are
            /// stored transformed and face records as index quadruples. Anything that is neither is
            /// skipped, including results that are not entities, because the as cast yields null
            /// and fails both type checks.
            /// </summary>
            public InternalRepresentation(Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh mesh, Autodesk.AutoCAD.Geometry.Matrix3d transform, Civil3DSession session)
            {
                m_Vertices = new List<InternalRepresentation.Vertex>();
                m_Faces = new List<InternalRepresentation.Face>();
                m_Name = String.Empty;
                m_LayerName = mesh.Layer;

                // Vertices are appended to m_Vertices in the order the mesh enumerates them, so
                // list index i holds the vertex that face records number i + 1.
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in mesh)
                {
                    Autodesk.AutoCAD.DatabaseServices.Entity entity = (session.CurrentTransaction.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity);
                    if (entity is Autodesk.AutoCAD.DatabaseServices.PolyFaceMeshVertex)
                    {
                        Autodesk.AutoCAD.DatabaseServices.PolyFaceMeshVertex pmv = entity as Autodesk.AutoCAD.DatabaseServices.PolyFaceMeshVertex;
                        Vertex vertex = new Vertex(pmv.Position.TransformBy(transform));
                        m_Vertices.Add(vertex);
                    }
                    else if (entity is Autodesk.AutoCAD.DatabaseServices.FaceRecord)
                    {
                        Autodesk.AutoCAD.DatabaseServices.FaceRecord fr = entity as Autodesk.AutoCAD.DatabaseServices.FaceRecord;
                        // GetVertexAt on a face record returns the Int16 vertex index at that
                        // corner, not a position.
                        Face face = new Face(fr.GetVertexAt(0), fr.GetVertexAt(1), fr.GetVertexAt(2), fr.GetVertexAt(3));
                        m_Faces.Add(face);
                    }
                }
            }

            public String Name
            {
                get { return m_Name; }
            }

            public String Layer
            {
                get { return m_LayerName; }
            }

            public List<InternalRepresentation.Vertex> Vertices
            {
                get { return m_Vertices; }
            }

            public List<InternalRepresentation.Face> Faces
            {
                get { return m_Faces; }
            }

            /// <summary>
            /// Holds one vertex position read at snapshot time, in world coordinates.
            /// </summary>
            public class Vertex
            {
                private CoordPoint m_Position;

                public Vertex(Autodesk.AutoCAD.Geometry.Point3d position)
                {
                    m_Position = new CoordPoint(position);
                }

                public CoordPoint Position
                {
                    get { return m_Position; }
                }
            }

            /// <summary>
            /// The four raw face record indices, kept as read and not affected by the block
            /// transform.
            /// </summary>
            public class Face
            {
                private Int16 m_V0;
                private Int16 m_V1;
                private Int16 m_V2;
                private Int16 m_V3;

                public Face(Int16 v0, Int16 v1, Int16 v2, Int16 v3)
                {
                    m_V0 = v0;
                    m_V1 = v1;
                    m_V2 = v2;
                    m_V3 = v3;
                }

                public Int16 V0
                {
                    get { return m_V0; }
                }

                public Int16 V1
                {
                    get { return m_V1; }
                }

                public Int16 V2
                {
                    get { return m_V2; }
                }

                public Int16 V3
                {
                    get { return m_V3; }
                }
            }
        }

        /// <summary>
        /// Works the same way as Point.InternalCollection: Add returns the new entry's list index,
        /// and Get indexes by it.
        /// </summary>
        internal class InternalCollection
        {
            private List<PolyFaceMesh.InternalRepresentation> m_Container;

            public InternalCollection()
            {
                m_Container = new List<PolyFaceMesh.InternalRepresentation>();
            }

            public void Clear()
            {
                m_Container.Clear();
            }

            public Int64 Add(Autodesk.AutoCAD.DatabaseServices.PolyFaceMesh mesh, Autodesk.AutoCAD.Geometry.Matrix3d transform, Civil3DSession session)
            {
                PolyFaceMesh.InternalRepresentation polyface = new PolyFaceMesh.InternalRepresentation(mesh, transform, session);

                // Count is read before the append so the returned value is the new entry's index.
                Int64 result = m_Container.Count;
                m_Container.Add(polyface);
                return result;
            }

            public PolyFaceMesh.InternalRepresentation Get(Int64 index)
            {
                return m_Container[(Int32)index];
            }
        }
    }

    /// <summary>
    /// Face3D reads 3D Face entities into the session's Faces snapshot list. There is no create
    /// method for them here.
    /// </summary>
    public class Face3D
    {
        /// <summary>
        /// Works the same way as Point.GetObjectIdCollection, for Face entities, with each result
        /// an Int64 position in session.Faces.
        /// </summary>
        public static System.Collections.ArrayList GetObjectIdCollection(Int32 hSession)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            AcDbDatabase database = session.CurrentDatabase;
            AcDbDocument document = session.CurrentDocument;
            AcCmTransaction transaction = session.CurrentTransaction;

            System.Collections.ArrayList result = new System.Collections.ArrayList();
            AcDbBlockTable blockTable = (AcDbBlockTable)transaction.GetObject(database.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            AcDbBlockTableRecord blockTableRecord = (transaction.GetObject(blockTable[AcDbBlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as AcDbBlockTableRecord);

            // Resets session.Faces, so positions from an earlier call are no longer valid.
            session.Faces.Clear();

            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in blockTableRecord)
            {
                Autodesk.AutoCAD.DatabaseServices.DBObject obj = transaction.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                if (obj is Autodesk.AutoCAD.DatabaseServices.Face)
                {
                    Autodesk.AutoCAD.DatabaseServices.Face face = obj as Autodesk.AutoCAD.DatabaseServices.Face;
                    Int64 handle = session.Faces.Add(face, Autodesk.AutoCAD.Geometry.Matrix3d.Identity, session);
                    result.Add(handle);
                }
                else if (obj is Autodesk.AutoCAD.DatabaseServices.BlockReference)
                {
                    Autodesk.AutoCAD.DatabaseServices.BlockReference br = obj as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                    ExtractFaces(br, session, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Snapshots each Face in br's definition with its corners transformed by
        /// br.BlockTransform. Only one level is searched, so faces inside nested block references
        /// are not collected.
        /// </summary>
        private static void ExtractFaces(Autodesk.AutoCAD.DatabaseServices.BlockReference br, Civil3DSession session, System.Collections.ArrayList list)
        {
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blockTableRecord =
                (session.CurrentTransaction.GetObject(br.BlockTableRecord, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)
                as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord);
            Autodesk.AutoCAD.Geometry.Matrix3d blockTransform = br.BlockTransform;

            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in blockTableRecord)
            {
                Autodesk.AutoCAD.DatabaseServices.DBObject obj = session.CurrentTransaction.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                if (obj is Autodesk.AutoCAD.DatabaseServices.Face)
                {
                    Autodesk.AutoCAD.DatabaseServices.Face face = obj as Autodesk.AutoCAD.DatabaseServices.Face;
                    Int64 handle = session.Faces.Add(face, blockTransform, session);
                    list.Add(handle);
                }
            }
        }

        /// <summary>
        /// handle is a position from the latest Face3D.GetObjectIdCollection. name always comes
        /// back empty.
        /// </summary>
        public static void Get(Int32 hSession, Int64 handle, out String name, out String layer_name)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            Face3D.InternalRepresentation obj = session.Faces.Get(handle);

            name = obj.Name;
            layer_name = obj.Layer;
        }

        /// <summary>
        /// vertex_id ranges over what the snapshot stored, which is indices 0 to 3. Any other value
        /// throws from the list indexer.
        /// </summary>
        public static void GetVertex(Int32 hSession, Int64 handle, Int16 vertex_id, out Double n, out Double e, out Double h)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            Face3D.InternalRepresentation obj = session.Faces.Get(handle);

            CoordPoint position = obj.GetVertexAt(vertex_id);

            // The corner's Y goes out as n, X as e and Z as h.
            n = position.Y;
            e = position.X;
            h = position.Z;
        }

        /// <summary>
        /// A snapshot of one 3D face that keeps its layer and four transformed corner positions.
        /// </summary>
        internal class InternalRepresentation
        {
            private String m_Name;
            private String m_LayerName;
            private List<Vertex> m_Vertices;

            public InternalRepresentation(Autodesk.AutoCAD.DatabaseServices.Face face, Autodesk.AutoCAD.Geometry.Matrix3d transform, Civil3DSession session)
            {
                m_Vertices = new List<Vertex>();
                m_Name = String.Empty;
                m_LayerName = face.Layer;

                // Corners 0 to 3 are read and stored, so each snapshot holds four vertices; a
                // triangle repeats its third corner as the fourth.
                for (Int16 i = 0; i < 4; ++i)
                {
                    Autodesk.AutoCAD.Geometry.Point3d src = face.GetVertexAt(i);
                    // Vertex is a struct, so assigning its single field makes the local fully
                    // assigned, and List.Add stores a copy of it.
                    Vertex v;
                    // Each corner is transformed on its own, so with a block transform all four
                    // move into world coordinates together.
                    v.m_Position = new CoordPoint(src.TransformBy(transform));
                    m_Vertices.Add(v);
                }
            }

            public String Name
            {
                get { return m_Name; }
            }

            public String Layer
            {
                get { return m_LayerName; }
            }

            /// <summary>
            /// Casts the Int16 index to Int32 for the List indexer and returns the stored position
            /// of that corner.
            /// </summary>
            public CoordPoint GetVertexAt(Int16 index)
            {
                return m_Vertices[(Int32)index].m_Position;
            }

            /// <summary>
            /// A value type with one public field. Elements read from the list are copies, so
            /// changing one does not alter the stored entry.
            /// </summary>
            public struct Vertex
            {
                public CoordPoint m_Position;
            }
        }

        /// <summary>
        /// Works the same way as the other InternalCollection types: Add returns the new entry's
        /// index in the list.
        /// </summary>
        internal class InternalCollection
        {
            private List<Face3D.InternalRepresentation> m_Container;

            public InternalCollection()
            {
                m_Container = new List<Face3D.InternalRepresentation>();
            }

            public void Clear()
            {
                m_Container.Clear();
            }

            public Int64 Add(Autodesk.AutoCAD.DatabaseServices.Face face, Autodesk.AutoCAD.Geometry.Matrix3d transform, Civil3DSession session)
            {
                Face3D.InternalRepresentation obj = new Face3D.InternalRepresentation(face, transform, session);

                // Count before the append equals the new entry's index, so the first face stored
                // after Clear gets 0.
                Int64 result = m_Container.Count;
                m_Container.Add(obj);
                return result;
            }

            public Face3D.InternalRepresentation Get(Int64 index)
            {
                return m_Container[(Int32)index];
            }
        }
    }
}
