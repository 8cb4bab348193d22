/*
 * Wraps Civil 3D COM points, AutoCAD arcs and block attributes behind static methods that take an
 * integer session handle and resolve it through Civil3DSessions.GetSession. The Create methods add
 * entities to the active drawing and return a long handle. Each GetObjectIdCollection call clears
 * that session's per-type InternalCollection, copies every matching entity into it (including
 * those inside inserted blocks, with the block transform applied), and returns their indices. Get
 * then reads one copy by index, so it must follow a GetObjectIdCollection call, and each new call
 * invalidates the indices from the one before. Points go through the COM interop API, while arcs
 * and attributes use the session's current transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Microsoft.Win32;

using WelneNix;
using SelvaRel;

using ADB = Autodesk.AutoCAD.DatabaseServices;
using AG = Autodesk.AutoCAD.Geometry;
using AC = Autodesk.AutoCAD.Colors;

using IAM = Autodesk.AutoCAD.Interop.Common;

using AECCLAND = Autodesk.AECC.Interop.Land;
using AECCUI = Autodesk.AECC.Interop.UiLand;

// Add AutoCAD plugin interfaces
[assembly: Autodesk.AutoCAD.Runtime.ExtensionApplication(null)]
[assembly: Autodesk.AutoCAD.Runtime.CommandClass(typeof(AlnoTro.Polyline))]
[assembly: Autodesk.AutoCAD.Runtime.CommandClass(typeof(AlnoTro.Arc))]
[assembly: Autodesk.AutoCAD.Runtime.CommandClass(typeof(CommandHook))]

namespace AlnoTro {
    /// <summary>
    /// Wrapper class for IPoint interface
    /// </summary>
    public static class AeccPoint {

        /// <summary>
        /// Creates a new point and returns its identifier
        /// </summary>
        static public long Create(int hSession, string name, string layer_name, string description, double n, double e, double h) {

            // The session supplies the running application; every other object used here is
            // reached through its active document.
            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);

            AECCUI.AeccApplication app = civil3d_session.CurrentAeccApplication;

            // Retrieve current document and points collection
            AECCUI.IAeccDocument doc = (AECCUI.IAeccDocument)(app.ActiveDocument);
            AECCLAND.AeccPoints points = doc.Points;

            // Add point and set its name and description
            double[] data = { e, n, h };
            // The coordinate array is ordered east, north, height, so east becomes X and north
            // becomes Y; InternalRepresentation reads them back the same way.
            AECCLAND.AeccPoint pt = points.Add(data);
            pt.Name = name;
            pt.Description = description;

            // Layers
            IAM.AcadLayers layers = doc.Layers;
            IAM.AcadLayer layer = null;
            // Item throws when no layer has that name; the empty catch turns any such failure into
            // a null layer, which the next step handles by creating the layer.
            try {
                layer = layers.Item(layer_name);
            }
            catch {
            }

            if (layer == null) {
                layers.Add(layer_name);
            }
            // The layer is assigned by name, which works because the step above ensures it exists.
            pt.Layer = layer_name;
            
            // The COM ObjectID is converted to a long handle; GetPointNumberAsString uses
            // HandleToObjectId to turn that handle back into an object.
            return AeccDatabaseServices.ObjectIdToHandle(pt.ObjectID);
        }

        /// <summary>
        /// Does the same as the shorter overload, and also sets the point style resolved by
        /// PointStyle.GetAeccPointStyle from the style number, plus a label style.
        /// </summary>
        static public long Create(int hSession, string name, string layer_name, string description, double n, double e, double h, int color, int style) {

            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);

            AECCUI.AeccApplication app = civil3d_session.CurrentAeccApplication;

            // Retrieve current document and points collection
            AECCUI.IAeccDocument doc = (AECCUI.IAeccDocument)(app.ActiveDocument);
            AECCLAND.AeccPoints points = doc.Points;

            // Add point and set its name and description
            double[] data = { e, n, h };
            AECCLAND.AeccPoint pt = points.Add(data);
            pt.Name = name;
            pt.Description = description;

            // Layers
            IAM.AcadLayers layers = doc.Layers;
            IAM.AcadLayer layer = null;
            try {
                layer = layers.Item(layer_name);
            } catch {
            }

            if (layer == null) {
                layers.Add(layer_name);
            }
            pt.Layer = layer_name;

            // Style
            pt.Style = PointStyle.GetAeccPointStyle(hSession, style);
            // The label style is held by the session, so every point made by this overload gets
            // the same one.
            pt.LabelStyle = civil3d_session.AeccPointLabelStyle;


            return AeccDatabaseServices.ObjectIdToHandle(pt.ObjectID);
        }

        static public void SetColor(int hSession, long id, int color) {

        }

        static public void SetStyle(int hSession, long id, int style) {
            
        }

        /// <summary>
        /// Unlike Get, this takes a drawing handle rather than a snapshot index, and it reads the
        /// live point. The handle is turned into an object id and resolved through the database;
        /// the explicit cast throws if the object is not an AeccPoint.
        /// </summary>
        static public string GetPointNumberAsString(int hSession, long point_id) {
            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);
            AECCUI.AeccApplication app = civil3d_session.CurrentAeccApplication;
            AECCUI.IAeccDocument doc = (AECCUI.IAeccDocument)(app.ActiveDocument);

            AECCLAND.IAeccDatabase db = (AECCLAND.IAeccDatabase)app.ActiveDocument.Database;

            int object_id = AeccDatabaseServices.HandleToObjectId(point_id);
            AECCLAND.AeccPoint point = (AECCLAND.AeccPoint)db.ObjectIdToObject(object_id);

            return point.Number.ToString();
        }

        /// <summary>
        /// Rebuilds the session's point snapshot in two passes: first the document's points
        /// collection, then points found in the definitions of block references in model space. The
        /// returned list holds the snapshot indices in the order they were added. For example,
        /// three loose points and one block holding two points that is inserted twice give indices
        /// 0 to 2, then 3 to 6. A point inside a block is listed once for each insertion.
        /// </summary>
        static public ArrayList GetObjectIdCollection(int hSession) {

            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);
            AECCUI.AeccApplication app = civil3d_session.CurrentAeccApplication;
            AECCUI.AeccDocument doc = (AECCUI.AeccDocument)(app.ActiveDocument);

            // Fetch points from the database              
            AECCLAND.AeccPoints pt_collection = doc.Points;
            IAM.AcadBlocks blocks = doc.Blocks;
            ArrayList list = new ArrayList();

            // Clearing restarts numbering at zero, so indices returned by an earlier call now
            // point at different points or are out of range.
            civil3d_session.AeccPoints.Clear();

            // Non-block points
            if (pt_collection != null) {
                foreach (AECCLAND.AeccPoint pt in pt_collection) {
                    // Loose points are stored with the identity matrix, so their stored
                    // coordinates are used unchanged.
                    long index = civil3d_session.AeccPoints.Add(pt, AG.Matrix3d.Identity);
                    list.Add(index);
                }
            }

            // Points contained in blocks
            try {
                // Iterate over all entities contained in the model space 
                // and list points contained in inserted blocks
                IAM.AcadModelSpace ms = doc.ModelSpace;
                // Only direct block references in model space are examined, and only the points
                // directly inside each referenced block definition are collected.
                foreach (IAM.AcadEntity ent in ms) {
                    if (ent is IAM.AcadBlockReference) {
                        IAM.AcadBlockReference br = ent as IAM.AcadBlockReference;
                        string block_name = br.Name;
                        // The definition is looked up by the reference's name in the document's
                        // Blocks collection.
                        IAM.AcadBlock block = blocks.Item(block_name);

                        foreach (Object obj in block) {
                            if (obj is AECCLAND.AeccPoint) {

                                AECCLAND.AeccPoint poi = obj as AECCLAND.AeccPoint;
                                // The matrix for this reference is applied to the point's position
                                // when the snapshot entry is built, giving drawing coordinates
                                // rather than block-local ones.
                                AG.Matrix3d m3d = AeccDatabaseServices.GetTransformMatrix(br, block);

                                // The index is added to the snapshot and to the result list
                                // together, so the two stay aligned even if the block scan stops
                                // early.
                                long index = civil3d_session.AeccPoints.Add(poi, m3d);
                                list.Add(index);
                            }
                        }
                    }
                }
            }
            catch {
            }

            // If any exception occurs during the block scan, the empty catch keeps the indices
            // gathered so far, and the list is returned as it is.
            return list;
        }

        /// <summary>
        /// The id is an index from the latest GetObjectIdCollection call. The values come from the
        /// snapshot, so later edits to the drawing are not reflected.
        /// </summary>
        static public void Get(int hSession, long id, out string name, out string layer_name, out double n, out double e, out double h) {
            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);

            InternalRepresentation pt = civil3d_session.AeccPoints.Get(id);

            name = pt.Name;
            layer_name = pt.Layer;
            n = pt.N;
            e = pt.E;
            h = pt.H;
        }

        // This class contains all points that have been retrieved from the most recent inquiry query.
        // It allows us to retrieve point lists from previous queries.
        internal class InternalCollection {
            /// <summary>
            /// Entries are held in insertion order, and an entry's position is the id handed out
            /// for it.
            /// </summary>
            private List<InternalRepresentation> m_Container;
            public InternalCollection() {
                m_Container = new List<InternalRepresentation>(); 
            }

            public void Clear() {
                m_Container.Clear();
            }

            public long Add(AECCLAND.AeccPoint pt, AG.Matrix3d transform) {
                InternalRepresentation point = new InternalRepresentation(pt, transform);
                // The id is the count before adding, so the first entry gets 0, the next 1, and so
                // on until Clear.
                long  id = m_Container.Count;
                m_Container.Add(point);
                return id;
            }

            public InternalRepresentation Get(long index) {
                // The long is narrowed to int for the List indexer; an index outside 0..Count-1
                // throws ArgumentOutOfRangeException.
                return m_Container[(int)index];
            }
        }

        /// <summary>
        /// An immutable copy of a point taken at construction, with its position already mapped
        /// through the given transform.
        /// </summary>
        internal class InternalRepresentation {
            private string m_Name;
            private string m_LayerName;
            private CoordPoint m_Position;

            // Constructor
            public InternalRepresentation(AECCLAND.AeccPoint pt, AG.Matrix3d transform) {
                m_Name = pt.Name;
                m_LayerName = pt.Layer;
                // Easting is X, northing is Y and elevation is Z. With a block that only moves by
                // (100, 200, 0), a point at E 10, N 20, H 5 is stored as E 110, N 220, H 5.
                AG.Point3d pos = new AG.Point3d(pt.Easting, pt.Northing, pt.Elevation);
                m_Position = new CoordPoint(pos.TransformBy(transform));
            }

            // Properties
            public string Name {
                get {
                    return m_Name;
                }
            }
            public string Layer {
                get {
                    return m_LayerName;
                }
            }
            public double N {
                get {
                    return m_Position.Y;
                }
            }
            public double E {
                get {
                    return m_Position.X;
                }
            }
            public double H {
                get {
                    return m_Position.Z;
                }
            }
        }

    }

    /// <summary>
    /// Arc operations use the managed database API inside the session's current transaction, not
    /// the COM interop used for points.
    /// </summary>
    public class Arc {
        /// <summary>
        /// Creates an arc in model space, centred at east e, north n, height h. The start and end
        /// angles are passed straight to the AutoCAD Arc constructor, which takes radians measured
        /// from the X axis.
        /// </summary>
        static public long Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle) {
            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);

            ADB.Database db = civil3d_session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = civil3d_session.CurrentDocument;
            ADB.Transaction trans = civil3d_session.CurrentTransaction;

            // Get the block table
            ADB.BlockTable bt = (ADB.BlockTable)trans.GetObject(db.BlockTableId, ADB.OpenMode.ForRead);
            // Model space is opened for write because the new arc is appended to it.
            ADB.BlockTableRecord mspace_rec = (ADB.BlockTableRecord)trans.GetObject(bt[ADB.BlockTableRecord.ModelSpace], ADB.OpenMode.ForWrite);

            // Create arc
            AG.Point3d ptCenter = new AG.Point3d(e, n, h);
            ADB.Curve curve = new ADB.Arc(ptCenter, radius, startAngle, endAngle);

            // Set default properties for line
            curve.SetDatabaseDefaults();

            // Add to the blocktable
            ADB.ObjectId id = mspace_rec.AppendEntity(curve);

            // Registering the arc with the transaction after appending it ties the new object to
            // that transaction's commit or abort.
            trans.AddNewlyCreatedDBObject(curve, true);

            // Connect to layer
            ADB.ObjectId layer_id = DatabaseServices.CreateOrReturnLayer(GetLayerName(layer_name, code_name), db, trans);
            // The layer is the code name when that is non-empty, otherwise layer_name; the layer
            // is created if it is missing.
            curve.LayerId = layer_id;

            return DatabaseServices.ObjectIdToHandle(id);
        }

        /// <summary>
        /// Does the same as the shorter overload, then applies color, linetype and line weight. A
        /// negative value in any of these three arguments means ByLayer.
        /// </summary>
        static public long Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width) {
            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);

            ADB.Database db = civil3d_session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = civil3d_session.CurrentDocument;
            ADB.Transaction trans = civil3d_session.CurrentTransaction;

            // Get the block table
            ADB.BlockTable bt = (ADB.BlockTable)trans.GetObject(db.BlockTableId, ADB.OpenMode.ForRead);
            ADB.BlockTableRecord mspace_rec = (ADB.BlockTableRecord)trans.GetObject(bt[ADB.BlockTableRecord.ModelSpace], ADB.OpenMode.ForWrite);

            // Create arc
            AG.Point3d ptCenter = new AG.Point3d(e, n, h);
            ADB.Curve curve = new ADB.Arc(ptCenter, radius, startAngle, endAngle);

            // Set default properties for line
            curve.SetDatabaseDefaults();

            // Add to the blocktable
            ADB.ObjectId id = mspace_rec.AppendEntity(curve);

            trans.AddNewlyCreatedDBObject(curve, true);

            // Connect to layer
            ADB.ObjectId layer_id = DatabaseServices.CreateOrReturnLayer(GetLayerName(layer_name, code_name), db, trans);
            curve.LayerId = layer_id;

            // Color
            if (color >= 0) {
                // A non-negative color is read as a Win32 color value and converted to a
                // System.Drawing.Color first.
                Color col = WelneNix.Conversions.ConvertFromWin32Color(color);
                curve.Color = AC.Color.FromColor(col);
            }
            else {
                // Index 256 with ColorMethod.ByLayer makes the arc take its layer's color.
                curve.Color = AC.Color.FromColorIndex(AC.ColorMethod.ByLayer, 256);
            }

            // Line Style
            if (style >= 0) {        
                // The linetype table is opened for write so a missing line type can be added to it
                // below.
                ADB.LinetypeTable lt = (ADB.LinetypeTable)db.TransactionManager.GetObject(db.LinetypeTableId, ADB.OpenMode.ForWrite, false);

                // The style number maps to a linetype name. An existing entry is reused; otherwise
                // Polyline.CreateStandardLineStyle tries to create it, and if that returns a null
                // id the arc keeps the linetype set by SetDatabaseDefaults.
                string lineType = Polyline.LineTypeToString(style);
                if (lt.Has(lineType)) {
                    ADB.ObjectId lt_id = lt[lineType];
                    curve.LinetypeId = lt_id;
                }
                else {
                    // Create a custom linetype
                    ADB.ObjectId lt_id = Polyline.CreateStandardLineStyle(style, lt, trans);
                    if (!lt_id.IsNull) {
                        curve.LinetypeId = lt_id;
                    }
                }
            }
            else {
                curve.Linetype = "BYLAYER";
            }

            // Line Width
            if (width >= 0) {
                // A non-negative width is in pixels and is converted to the nearest AutoCAD line
                // weight by Conversions.LineWeightFromPixels.
                curve.LineWeight = Conversions.LineWeightFromPixels(width);
            }
            else {
                curve.LineWeight = ADB.LineWeight.ByLayer;
            }

            return DatabaseServices.ObjectIdToHandle(id);
        }

        /// <summary>
        /// Picks the layer for a new arc. For example, ("Survey", "") gives "Survey", and
        /// ("Survey", "TREE") gives "TREE".
        /// </summary>
        static private string GetLayerName(string layer_name, string code_name) {
            if (code_name != System.String.Empty) {
                return code_name;
            }

            return layer_name;
        }

        /// <summary>
        /// Rebuilds the session's arc snapshot from model space. Loose arcs are stored with the
        /// identity matrix. For each block reference, ExtractArcs adds the arcs lying directly in
        /// its definition. The returned indices follow model-space order and start from zero after
        /// the Clear.
        /// </summary>
        static public ArrayList GetObjectIdCollection(int hSession) {

            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);
            ADB.Database db = civil3d_session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = civil3d_session.CurrentDocument;
            ADB.Transaction trans = civil3d_session.CurrentTransaction;

            ArrayList list = new ArrayList();

            // Fetch model space from the database              
            ADB.BlockTable bt = (ADB.BlockTable)trans.GetObject(db.BlockTableId, ADB.OpenMode.ForRead);
            ADB.BlockTableRecord btr = trans.GetObject(bt[ADB.BlockTableRecord.ModelSpace], ADB.OpenMode.ForRead) as ADB.BlockTableRecord;

            // Clearing restarts numbering, so indices from an earlier call no longer match the
            // entries.
            civil3d_session.Arcs.Clear();

            // Iterate to find arcs
            foreach (ADB.ObjectId obj_id in btr) {
                ADB.DBObject obj = trans.GetObject(obj_id, ADB.OpenMode.ForRead);
                if (obj is ADB.Arc) {
                    ADB.Arc arc = obj as ADB.Arc;
                    long index = civil3d_session.Arcs.Add(arc, AG.Matrix3d.Identity);
                    list.Add(index);
                }
                else if (obj is ADB.BlockReference) {
                    ADB.BlockReference br = obj as ADB.BlockReference;
                    ExtractArcs(br, civil3d_session, list);
                }
            }
            return list;
        }

        /// <summary>
        /// Adds the arcs directly inside the referenced definition, using the reference's
        /// BlockTransform. Nested block references inside that definition are not searched. Each
        /// arc is added to the snapshot and to the list together, so the list's values match
        /// snapshot positions.
        /// </summary>
        static void ExtractArcs(ADB.BlockReference br, Civil3DSession session, ArrayList list) {
            
            ADB.BlockTableRecord btr = session.CurrentTransaction.GetObject(br.BlockTableRecord, ADB.OpenMode.ForRead) as ADB.BlockTableRecord;
            AG.Matrix3d transform = br.BlockTransform;

            foreach (ADB.ObjectId obj_id in btr) {
                ADB.DBObject obj = session.CurrentTransaction.GetObject(obj_id, ADB.OpenMode.ForRead);
                if (obj is ADB.Arc) {
                    ADB.Arc arc = obj as ADB.Arc;
                    long index = session.Arcs.Add(arc, transform);
                    list.Add(index);
                }
            }
        }

        /// <summary>
        /// Despite its name, handle is a snapshot index from the latest Arcs GetObjectIdCollection
        /// call, not a drawing handle. Name is always empty, and style and width are always 0,
        /// because the snapshot sets them that way.
        /// </summary>
        static public void Get(int hSession, long handle, out string name, out string layer_name, out double center_n, out double center_e, out double center_h, out double start_angle, out double end_angle, out double radius, out int color, out int style, out int width) {

            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);
            
            // Get entity
            InternalRepresentation arc_it = civil3d_session.Arcs.Get(handle);

            name = arc_it.Name;
            layer_name = arc_it.Layer;
            // Center Y is reported as the north value and X as the east value.
            center_n = arc_it.Center.Y;
            center_e = arc_it.Center.X;
            center_h = arc_it.Center.Z;
            // The angles are in radians and already include the rotation of any containing block.
            start_angle = arc_it.StartAngle;
            end_angle = arc_it.EndAngle;
            radius = arc_it.Radius;
            color = arc_it.Color;
            style = arc_it.Style;
            width = arc_it.Width;
        }

        // This class contains all arcs that have been retrieved from the most recent inquiry query.
        // It allows us to retrieve arc lists from previous queries.
        internal class InternalCollection {
            private List<InternalRepresentation> m_Container;
            public InternalCollection() {
                m_Container = new List<InternalRepresentation>();
            }

            public void Clear() {
                m_Container.Clear();
            }

            /// <summary>
            /// Uses the same id scheme as the point collection: the id is the entry's position,
            /// starting at 0 after Clear.
            /// </summary>
            public long Add(ADB.Arc arc, AG.Matrix3d transform) {
                InternalRepresentation it = new InternalRepresentation(arc, transform);
                long id = m_Container.Count;
                m_Container.Add(it);
                return id;
            }

            public InternalRepresentation Get(long index) {
                return m_Container[(int)index];
            }
        }

        internal class InternalRepresentation {
            private string m_Name;
            private string m_LayerName;
            private CoordPoint m_Center;
            private double m_StartAngle;
            private double m_EndAngle;
            private double m_Radius;
            private int m_Color;
            private int m_Style;
            private int m_Width;

            // Constructor
            public InternalRepresentation(ADB.Arc arc, AG.Matrix3d transform) {
                // Arcs get an empty name.
                m_Name = System.String.Empty;
                m_LayerName = arc.Layer;
                // The center is transformed, and the angles and radius take the transform's
                // rotation and scale.
                AG.Vector3d x_axis = AG.Vector3d.XAxis.TransformBy(transform);
                // The rotation is the angle of the transformed X axis. A block turned 90 degrees
                // maps X to (0, 1, 0), and Atan2(1, 0) is pi/2, so a start angle of 0 becomes
                // pi/2.
                double rotation = Math.Atan2(x_axis.Y, x_axis.X);
                m_Center = new CoordPoint(arc.Center.TransformBy(transform));
                m_StartAngle = arc.StartAngle + rotation;
                m_EndAngle = arc.EndAngle + rotation;
                // The length of the transformed X axis is the scale. A block scaled by 2 turns a
                // radius of 5 into 10.
                m_Radius = arc.Radius * x_axis.Length;
                // The color is read back as the Win32 colour that Create takes.
                m_Color = WelneNix.Conversions.ConvertFromSystemColor(arc.Color.ColorValue);
                // Linetype and line weight are not read from the arc; both are reported as 0.
                m_Style = 0;
                m_Width = 0;
            }

            // Properties
            public string Name {
                get {
                    return m_Name;
                }
            }
            public string Layer {
                get {
                    return m_LayerName;
                }
            }
            public int Color {
                get {
                    return m_Color;
                }
            }
            public int Style {
                get {
                    return m_Style;
                }
            }
            public int Width {
                get {
                    return m_Width;
                }
            }
            public double StartAngle {
                get {
                    return m_StartAngle;
                }
            }
            public double EndAngle {
                get {
                    return m_EndAngle;
                }
            }
            public double Radius {
                get {
                    return m_Radius;
                }
            }
            public CoordPoint Center {
                get {
                    return m_Center;
                }
            }
        }
    }

    /// <summary>
    /// Creates attribute definitions inside a block definition, and attribute references on an
    /// inserted block, using the session's current transaction.
    /// </summary>
    public class Attributes {
        /// <summary>
        /// Adds an attribute definition to the block table record that hBlock names and returns its
        /// handle. The attribute is stacked in rows below (e, n). With TextSize 2, FontDistance
        /// 0.5, nAttr 3 and e = n = 0, it is placed at (0.5, -7.5).
        /// </summary>
        static public long CreateAttributeDefinition(int hSession, long hBlock, string attr_name, string tag_name, string attr_value, double n, double e, double h, string layer_name, int nAttr, bool bVisible) {

            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);
            ADB.Database db = civil3d_session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = civil3d_session.CurrentDocument;
            ADB.Transaction trans = civil3d_session.CurrentTransaction;

            SelvaRel.GlobalSettings params0 = civil3d_session.CurrentGlobalSettings;

            // X is east plus one font distance; Y drops by one row (text height plus spacing) for
            // each earlier attribute.
            double[] xyz0 = { e + params0.FontDistance, n - nAttr * (params0.TextSize + params0.FontDistance), h };

            AG.Point3d wrld0 = new AG.Point3d(xyz0);

            ADB.AttributeDefinition attdef = new ADB.AttributeDefinition();
            attdef.Position = wrld0;
            attdef.Height = params0.TextSize;
            attdef.Rotation = 0.0;
            attdef.HorizontalMode = ADB.TextHorizontalMode.TextLeft;
            attdef.VerticalMode = ADB.TextVerticalMode.TextBase;
            attdef.Prompt = attr_name;
            attdef.TextString = attr_value;
            attdef.Tag = tag_name;
            attdef.Layer = layer_name;
            // Invisible is the inverse of bVisible. Verifiable, Preset and Constant are false, so
            // each reference carries its own value.
            attdef.Invisible = !bVisible;
            attdef.Verifiable = false;
            attdef.Preset = false;
            attdef.Constant = false;

            // The handle must name a BlockTableRecord; the explicit cast throws for any other
            // object type.
            ADB.ObjectId block_id = DatabaseServices.HandleToObjectId(hBlock, db);
            ADB.BlockTableRecord block = (ADB.BlockTableRecord)trans.GetObject(block_id, ADB.OpenMode.ForWrite);
            ADB.ObjectId attribute_id = block.AppendEntity(attdef);

            trans.AddNewlyCreatedDBObject(attdef, true);

            return DatabaseServices.ObjectIdToHandle(attribute_id);
        }

        /// <summary>
        /// Same as the full overload, with the base point at the origin, so only the row offset
        /// positions the attribute.
        /// </summary>
        static public long CreateAttributeDefinition(int hSession, long hBlock, string attr_name, string tag_name, string attr_value, string layer_name, int nAttr, bool bVisible) {

            return CreateAttributeDefinition(hSession, hBlock, attr_name, tag_name, attr_value, 0.0, 0.0, 0.0, layer_name, nAttr, bVisible);
        }

        static public long CreateAttributeDefinition(int hSession, long hBlock, InfoLayer info_layer, string code_name) {

            // The attribute value starts empty and is always visible. The row index, and the layer
            // and tag for the code, come from the info layer.
            return CreateAttributeDefinition(hSession, hBlock, info_layer.AttrName, info_layer.GenerateAttributeTag(code_name), "", info_layer.GenerateLayerName(code_name), info_layer.Index, true); 
        }

        /// <summary>
        /// Adds an attribute reference to the block reference that hBlockReference names, based on
        /// the attribute definition that hAttributeDefinition names, and returns the new
        /// reference's handle. The position is the definition's position mapped through the
        /// reference's BlockTransform. The tag and text come from the arguments and replace the
        /// values copied from the definition.
        /// </summary>
        static public long CreateAttribute(int hSession, long hBlockReference, long hAttributeDefinition, string attr_tag, string attr_value, double n, double e, double h) {

            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);
            ADB.Database db = civil3d_session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = civil3d_session.CurrentDocument;
            ADB.Transaction trans = civil3d_session.CurrentTransaction;

            double[] xyz0 = { n, e, h };
            AG.Point3d wrld0 = new AG.Point3d(xyz0);

            ADB.ObjectId block_id = DatabaseServices.HandleToObjectId(hBlockReference, db);
            ADB.BlockReference block = (ADB.BlockReference)trans.GetObject(block_id, ADB.OpenMode.ForWrite);

            ADB.ObjectId existing_att_id = DatabaseServices.HandleToObjectId(hAttributeDefinition, db);
            ADB.AttributeDefinition existing_att = (ADB.AttributeDefinition)trans.GetObject(existing_att_id, ADB.OpenMode.ForWrite);

            ADB.AttributeReference attref = new ADB.AttributeReference();
            attref.SetDatabaseDefaults();
            // Copies the definition's properties into the reference, scaled, rotated and moved by
            // the reference's BlockTransform.
            attref.SetAttributeFromBlock(existing_att, block.BlockTransform);
            attref.Position = existing_att.Position.TransformBy(block.BlockTransform);
            attref.Tag = attr_tag;
            attref.TextString = attr_value;
            // Alignment is recalculated after the position and text are set, so justified text is
            // placed relative to the final values.
            attref.AdjustAlignment(db);
            // The attribute is appended to the reference's collection and then registered with the
            // transaction. The reference needs this before its ObjectId is used below.
            block.AttributeCollection.AppendAttribute(attref);

            trans.AddNewlyCreatedDBObject(attref, true);

            return DatabaseServices.ObjectIdToHandle(attref.ObjectId);
        }

    }

}
