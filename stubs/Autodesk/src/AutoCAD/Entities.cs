// Stand-in for the CAD system's entities (no CAD program here): the ones the plug-ins create and
// read, each keeping what it is given. Entities are also their own COM objects.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AttachmentPoint { TopLeft = 1, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public enum TextHorizontalMode { TextLeft }

    public enum TextVerticalMode { TextBase }

    /// <summary>
    /// Layer and linetype are named in the tables of the entity's database, or of the working
    /// database while the entity is not yet in one.
    /// </summary>
    public abstract class Entity : DBObject, AcadEntity
    {
        ObjectId layerId;

        Database Tables => Database ?? HostApplicationServices.WorkingDatabase;

        /// <summary>ObjectId.Null leaves the layer as it is.</summary>
        public ObjectId LayerId
        {
            get => layerId;
            set { if (!value.IsNull) layerId = value; }
        }

        /// <summary>A name that is no layer of the drawing throws.</summary>
        public string Layer
        {
            get => layerId.IsNull ? "0" : ((SymbolTableRecord)layerId.Object).Name;
            set => layerId = Tables.LayerTable[value];
        }

        public ObjectId LinetypeId { get; set; }

        public string Linetype
        {
            get => LinetypeId.IsNull ? "ByLayer" : ((SymbolTableRecord)LinetypeId.Object).Name;
            set => LinetypeId = Tables.LinetypeTable[value];
        }

        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);

        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;

        public void SetDatabaseDefaults()
        {
            Layer = "0";
            Linetype = "ByLayer";
            Color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            LineWeight = LineWeight.ByLayer;
        }
    }

    public abstract class Curve : Entity
    {
        public bool Closed { get; set; }
    }

    public class DBPoint : Entity
    {
        public DBPoint(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
    }

    public class Line : Curve
    {
        public Line(Point3d startPoint, Point3d endPoint) { StartPoint = startPoint; EndPoint = endPoint; }
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
    }

    public class Circle : Curve
    {
        /// <summary>
        /// The normal argument is ignored in this stub and no Normal is kept, unlike AutoCAD, where
        /// the normal sets the plane the circle lies in.
        /// </summary>
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Radius = radius; }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
    }

    /// <summary>Angles in radians, counterclockwise from +X, kept in [0, 2π).</summary>
    public class Arc : Curve
    {
        public Arc(Point3d center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = Normalize(startAngle);
            EndAngle = Normalize(endAngle);
        }

        static double Normalize(double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }

    /// <summary>
    /// This stub's Ellipse keeps no center, axes or angles, unlike AutoCAD's Ellipse, which holds
    /// its full geometry.
    /// </summary>
    public class Ellipse : Curve { }

    /// <summary>A lightweight polyline: 2D vertices with bulges, at one elevation.</summary>
    public class Polyline : Curve
    {
        readonly List<Point2d> points = new List<Point2d>();
        readonly List<double> bulges = new List<double>();

        /// <summary>
        /// This stub ignores the start and end widths, so every segment has zero width, unlike
        /// AutoCAD, which stores a width pair for each vertex.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            points.Insert(index, pt);
            bulges.Insert(index, bulge);
        }

        public int NumberOfVertices => points.Count;
        public double Elevation { get; set; }
        public Point3d GetPoint3dAt(int index) => new Point3d(points[index].X, points[index].Y, Elevation);
        public double GetBulgeAt(int index) => bulges[index];
    }

    public abstract class Vertex : Entity { }

    public class PolylineVertex3d : Vertex
    {
        public PolylineVertex3d(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
    }

    /// <summary>Enumerating it gives the ids of its vertices in order.</summary>
    public class Polyline3d : Curve, IEnumerable
    {
        readonly List<ObjectId> vertices = new List<ObjectId>();

        public ObjectId AppendVertex(PolylineVertex3d vertexToAppend)
        {
            ObjectId id = Database.Add(vertexToAppend);
            vertices.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator() => vertices.GetEnumerator();
    }

    public class PolyFaceMeshVertex : Vertex
    {
        public PolyFaceMeshVertex(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
    }

    /// <summary>Vertex numbers count from 1; a negative one hides the edge, 0 fills a triangle's fourth slot.</summary>
    public class FaceRecord : Vertex
    {
        readonly short[] vertices;
        public FaceRecord(short vertex0, short vertex1, short vertex2, short vertex3) { vertices = new[] { vertex0, vertex1, vertex2, vertex3 }; }
        public short GetVertexAt(int cornerIndex) => vertices[cornerIndex];
    }

    /// <summary>Enumerating it gives the ids of its vertices and face records in append order.</summary>
    public class PolyFaceMesh : Entity, IEnumerable
    {
        readonly List<ObjectId> subentities = new List<ObjectId>();

        public ObjectId AppendVertex(PolyFaceMeshVertex vertexToAppend) => Append(vertexToAppend);
        public ObjectId AppendFaceRecord(FaceRecord faceRecord) => Append(faceRecord);

        ObjectId Append(Vertex subentity)
        {
            ObjectId id = Database.Add(subentity);
            subentities.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator() => subentities.GetEnumerator();
    }

    /// <summary>A 3D face; edge visibility is not kept.</summary>
    public class Face : Entity
    {
        readonly Point3d[] vertices;

        public Face(Point3d pt0, Point3d pt1, Point3d pt2, Point3d pt3, bool edge1visible, bool edge2visible, bool edge3visible, bool edge4visible)
        {
            vertices = new[] { pt0, pt1, pt2, pt3 };
        }

        public Point3d GetVertexAt(short index) => vertices[index];
    }

    public class MText : Entity
    {
        public Point3d Location { get; set; }
        public string Contents { get; set; }
        public double TextHeight { get; set; }
        public AttachmentPoint Attachment { get; set; }
        public ObjectId TextStyleId { get; set; }
    }

    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public string TextString { get; set; }
        /// <summary>The position is the only placement kept, so there is nothing to align.</summary>
        public void AdjustAlignment(Database alignmentDatabase) { }
    }

    public class AttributeDefinition : DBText
    {
        public string Tag { get; set; }
        public string Prompt { get; set; }
        public bool Invisible { get; set; }
        public bool Verifiable { get; set; }
        public bool Preset { get; set; }
        public bool Constant { get; set; }
    }

    public class AttributeReference : DBText
    {
        public string Tag { get; set; }

        /// <summary>Copies the definition, placed through the block reference's transform.</summary>
        public void SetAttributeFromBlock(AttributeDefinition attributeDefinition, Matrix3d blockTransform)
        {
            Position = attributeDefinition.Position.TransformBy(blockTransform);
            Height = attributeDefinition.Height;
            Rotation = attributeDefinition.Rotation;
            HorizontalMode = attributeDefinition.HorizontalMode;
            VerticalMode = attributeDefinition.VerticalMode;
            TextString = attributeDefinition.TextString;
            Tag = attributeDefinition.Tag;
            LayerId = attributeDefinition.LayerId;
        }
    }

    public class AttributeCollection
    {
        readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        /// <summary>
        /// This stub adds the attribute to the database and returns its id, but the block reference
        /// keeps no list of its attributes, unlike AutoCAD, where the attribute belongs to the
        /// block reference.
        /// </summary>
        public ObjectId AppendAttribute(AttributeReference attributeToAdd) => owner.Database.Add(attributeToAdd);
    }

    /// <summary>An insert of a block definition at Position, scaled and rotated about the definition's origin.</summary>
    public class BlockReference : Entity, AcadBlockReference
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }

        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public ObjectId BlockTableRecord { get; }
        public AttributeCollection AttributeCollection { get; }

        DatabaseServices.BlockTableRecord Definition => (DatabaseServices.BlockTableRecord)BlockTableRecord.Object;

        /// <summary>Definition to world: Position + R·S·(p − Origin).</summary>
        public Matrix3d BlockTransform
        {
            get
            {
                Point3d origin = Definition.Origin;
                var move = new Vector3d(Position.X - origin.X, Position.Y - origin.Y, Position.Z - origin.Z);
                return Matrix3d.Displacement(move) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, origin) * Matrix3d.Scaling(ScaleFactors, origin);
            }
        }

        string AcadBlockReference.Name => Definition.Name;
        object AcadBlockReference.InsertionPoint => Position.ToArray();
        double AcadBlockReference.XScaleFactor => ScaleFactors.X;
    }

    // Named by the plug-ins' type aliases only.
    public class Mline : Entity { }
    public class RotatedDimension : Entity { }
}
