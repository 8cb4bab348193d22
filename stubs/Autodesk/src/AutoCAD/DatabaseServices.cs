// Stand-in for the CAD system's drawing database (no CAD program here). Objects live in memory:
// adding one to a database gives it the next handle, its ObjectId carries the object, and a
// transaction opens the live object itself. The database is also its own COM view (AcadDatabase,
// IAeccDatabase), and it keeps the drawing's Civil 3D objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }

    public enum AnnotativeStates { NotApplicable, True, False }

    public enum UnitsValue { Undefined, Inches, Feet, Miles, Millimeters, Centimeters, Meters, Kilometers }

    /// <summary>Hundredths of a millimetre.</summary>
    public enum LineWeight { ByLineWeightDefault = -3, ByBlock = -2, ByLayer = -1, LineWeight030 = 30, LineWeight060 = 60, LineWeight090 = 90, LineWeight106 = 106, LineWeight140 = 140, LineWeight200 = 200 }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
    }

    public struct ObjectId
    {
        internal readonly DBObject Object;
        internal ObjectId(DBObject obj) { Object = obj; }
        public static ObjectId Null => default(ObjectId);
        public bool IsNull => Object == null;
        public Handle Handle => new Handle(IsNull ? 0 : Object.HandleValue);
    }

    public sealed class Database : AcadDatabase, IAeccDatabase
    {
        readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        internal readonly BlockTable BlockTable = new BlockTable();
        internal readonly LayerTable LayerTable = new LayerTable();
        internal readonly LinetypeTable LinetypeTable = new LinetypeTable();
        internal readonly BlockTableRecord ModelSpaceRecord = new BlockTableRecord { Name = BlockTableRecord.ModelSpace };
        internal readonly CivilPoints Points;
        internal readonly CivilPointGroups PointGroups;
        internal readonly CivilSurfaces Surfaces;
        internal readonly CivilPointStyles PointStyles = new CivilPointStyles();
        internal readonly CivilLabelStyles LabelStyles = new CivilLabelStyles();
        internal readonly CivilSurfaceStyles SurfaceStyles = new CivilSurfaceStyles();
        internal readonly CivilSettings Settings = new CivilSettings();

        /// <summary>A new drawing: model space, layer "0", the linetypes ByBlock, ByLayer and Continuous, text style "Standard".</summary>
        internal Database()
        {
            Add(BlockTable);
            Add(LayerTable);
            Add(LinetypeTable);
            BlockTable.Add(ModelSpaceRecord);
            LayerTable.Add(new LayerTableRecord { Name = "0" });
            foreach (string name in new[] { "ByBlock", "ByLayer", "Continuous" })
                LinetypeTable.Add(new LinetypeTableRecord { Name = name });
            Textstyle = Add(new TextStyleTableRecord { Name = "Standard" });
            Points = new CivilPoints(this);
            PointGroups = new CivilPointGroups(this);
            Surfaces = new CivilSurfaces(this);
        }

        internal ObjectId Add(DBObject obj)
        {
            obj.Database = this;
            obj.HandleValue = objects.Count + 1;
            objects.Add(obj.HandleValue, obj);
            return obj.ObjectId;
        }

        public ObjectId BlockTableId => BlockTable.ObjectId;
        public ObjectId LayerTableId => LayerTable.ObjectId;
        public ObjectId LinetypeTableId => LinetypeTable.ObjectId;
        public ObjectId Textstyle { get; }
        public UnitsValue Insunits { get; set; }
        public int Aunits { get; set; }
        public TransactionManager TransactionManager { get; } = new TransactionManager();
        public ObjectContextManager ObjectContextManager { get; } = new ObjectContextManager();
        public object AcadDatabase => this;

        /// <summary>Throws for a handle that names no object of this database.</summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            if (!objects.TryGetValue(objHandle.Value, out DBObject obj))
                throw new Runtime.Exception(Runtime.ErrorStatus.UnknownHandle);
            return obj.ObjectId;
        }

        AcadModelSpace IAcadDatabase.ModelSpace => ModelSpaceRecord;
        AeccPoints IAeccDatabase.Points => Points;
        /// <summary>A Civil object's ObjectID is its handle.</summary>
        object IAeccDatabase.ObjectIdToObject(int objectID) => GetObjectId(false, new Handle(objectID), 0).Object;
    }

    public class HostApplicationServices
    {
        /// <summary>Set to the active document's database whenever the active document changes.</summary>
        public static Database WorkingDatabase { get; set; }
    }

    public class TransactionManager
    {
        internal TransactionManager() { }

        public Transaction StartTransaction() => new Transaction(this);

        /// <summary>Opens the live object; ObjectId.Null throws.</summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) =>
            id.Object ?? throw new Runtime.Exception(Runtime.ErrorStatus.NullObjectId);

        /// <summary>An object is live from the moment it is added, so there is nothing to record.</summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }

        public void QueueForGraphicsFlush() { }
    }

    /// <summary>Works on the live objects, so changes stand whether or not Commit is called.</summary>
    public class Transaction : Runtime.RXObject
    {
        internal Transaction(TransactionManager transactionManager) { TransactionManager = transactionManager; }
        public TransactionManager TransactionManager { get; }
        public DBObject GetObject(ObjectId id, OpenMode mode) => TransactionManager.GetObject(id, mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => TransactionManager.GetObject(id, mode, openErased);
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        public void Commit() { }
    }

    public abstract class DBObject : Runtime.RXObject
    {
        internal long HandleValue;
        public Database Database { get; internal set; }
        public ObjectId ObjectId => Database == null ? ObjectId.Null : new ObjectId(this);
        public AnnotativeStates Annotative { get; set; }
        /// <summary>Open modes are not enforced.</summary>
        public void UpgradeOpen() { }
        /// <summary>The stand-in draws nothing, so it keeps no annotation scales.</summary>
        public void AddContext(ObjectContext context) { }
    }

    /// <summary>Names are matched ignoring case; a missing name throws, so does adding a name in use.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal readonly List<SymbolTableRecord> Records = new List<SymbolTableRecord>();

        SymbolTableRecord Find(string key) => Records.Find(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));

        public bool Has(string key) => Find(key) != null;

        public ObjectId this[string key] => (Find(key) ?? throw new Runtime.Exception(Runtime.ErrorStatus.KeyNotFound)).ObjectId;

        public ObjectId Add(SymbolTableRecord value)
        {
            if (Has(value.Name))
                throw new Runtime.Exception(Runtime.ErrorStatus.DuplicateRecordName);
            Records.Add(value);
            return Database.Add(value);
        }

        public IEnumerator GetEnumerator() => Records.Select(r => r.ObjectId).GetEnumerator();
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public sealed class BlockTable : SymbolTable, AcadBlocks
    {
        AcadBlock AcadBlocks.Item(object index) => (BlockTableRecord)this[(string)index].Object;
        IEnumerator AcadBlocks.GetEnumerator() => Records.GetEnumerator();
    }

    public sealed class LayerTable : SymbolTable, AcadLayers
    {
        AcadLayer AcadLayers.Item(object index) => (LayerTableRecord)this[(string)index].Object;
        AcadLayer AcadLayers.Add(string name) => (LayerTableRecord)(Has(name) ? this[name] : Add(new LayerTableRecord { Name = name })).Object;
        IEnumerator AcadLayers.GetEnumerator() => Records.GetEnumerator();
    }

    public sealed class LinetypeTable : SymbolTable { }

    /// <summary>A new layer is white, on, thawed, with no linetype set and the default weight.</summary>
    public class LayerTableRecord : SymbolTableRecord, AcadLayer
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        public ObjectId LinetypeObjectId { get; set; }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
    }

    public class TextStyleTableRecord : SymbolTableRecord { }

    public class LinetypeTableRecord : SymbolTableRecord
    {
        double[] dashLengths = new double[0];
        public string AsciiDescription { get; set; }
        public double PatternLength { get; set; }
        /// <summary>Sizes the dash list that SetDashLengthAt fills.</summary>
        public int NumDashes { get => dashLengths.Length; set => Array.Resize(ref dashLengths, value); }
        public void SetDashLengthAt(int index, double value) => dashLengths[index] = value;
    }

    /// <summary>
    /// A block definition. Enumerating it gives the ids of its entities in append order; as a COM
    /// block (or the model space) it gives the entities themselves.
    /// </summary>
    public class BlockTableRecord : SymbolTableRecord, IEnumerable, AcadBlock, AcadModelSpace
    {
        readonly List<Entity> entities = new List<Entity>();

        public static string ModelSpace => "*Model_Space";

        public Point3d Origin { get; set; }

        public ObjectId AppendEntity(Entity entity)
        {
            entities.Add(entity);
            return Database.Add(entity);
        }

        public IEnumerator GetEnumerator() => entities.Select(e => e.ObjectId).GetEnumerator();

        object IAcadBlock.Origin => Origin.ToArray();
        IEnumerator IAcadBlock.GetEnumerator() => entities.GetEnumerator();
    }

    public class ObjectContextManager
    {
        readonly ObjectContextCollection annotationScales = new ObjectContextCollection();

        /// <summary>Only the annotation scales ("ACDB_ANNOTATIONSCALES") are kept; other names give null.</summary>
        public ObjectContextCollection GetContextCollection(string collectionName) =>
            collectionName == "ACDB_ANNOTATIONSCALES" ? annotationScales : null;
    }

    public class ObjectContextCollection
    {
        public ObjectContext CurrentContext { get; } = new ObjectContext();
    }

    public class ObjectContext { }

    // Named by the plug-ins' type aliases only.
    public class BinaryData { }
    public class BinaryDataBool { }
    public abstract class DwgFiler { }
    public class EvaluationGraph { }
    public class EvaluationNode { }
    public struct Extents3d { }
    public class ObjectIdCollection { }
}
