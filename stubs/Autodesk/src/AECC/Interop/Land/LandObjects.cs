// Stand-in for the CAD system's Civil 3D objects (no CAD program here): the points, point groups,
// styles and TIN surfaces of one drawing, kept in memory beside its database. Points and surfaces
// are model-space entities, and a Civil object's ObjectID is its handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AECC.Interop.Land
{
    internal class CivilPoint : Entity, AeccPoint
    {
        public int ObjectID => (int)HandleValue;
        public int Number { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double Elevation { get; set; }
        public AeccPointStyle Style { get; set; }
        public AeccLabelStyle LabelStyle { get; set; }
    }

    /// <summary>Points are numbered 1, 2, 3, ... in the order they are added.</summary>
    internal class CivilPoints : AeccPoints
    {
        readonly Database database;
        internal readonly List<CivilPoint> Items = new List<CivilPoint>();
        internal CivilPoints(Database database) { this.database = database; }

        public AeccPoint Add(object location)
        {
            var xyz = (double[])location;
            // The number is always the count of points plus one, with no next-number setting and
            // no check for numbers already in use; Civil 3D takes the number from the drawing's
            // point-numbering settings instead.
            var point = new CivilPoint { Number = Items.Count + 1, Easting = xyz[0], Northing = xyz[1], Elevation = xyz[2] };
            database.ModelSpaceRecord.AppendEntity(point);
            Items.Add(point);
            return point;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>Holds the drawing's points whose numbers IncludeNumbers lists.</summary>
    internal class CivilPointGroup : DBObject, AeccPointGroup, AeccPointGroupQueryBuilder
    {
        public int ObjectID => (int)HandleValue;
        public string Name { get; set; }
        public string IncludeNumbers { get; set; }
        public AeccPointGroupQueryBuilder QueryBuilder => this;
        public int PointCount => Points.Count();

        internal IEnumerable<CivilPoint> Points
        {
            get
            {
                var ranges = (IncludeNumbers ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(part => part.Split('-').Select(int.Parse).ToArray()).ToList();
                return Database.Points.Items.Where(p => ranges.Any(r => r[0] <= p.Number && p.Number <= r[r.Length - 1]));
            }
        }
    }

    internal class CivilPointGroups : AeccPointGroups
    {
        readonly Database database;
        readonly List<CivilPointGroup> items = new List<CivilPointGroup>();
        internal CivilPointGroups(Database database) { this.database = database; }

        public AeccPointGroup Add(string name)
        {
            var group = new CivilPointGroup { Name = name };
            database.Add(group);
            items.Add(group);
            return group;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>A TIN surface: Update triangulates (Delaunay, in plan) the points of its point groups.</summary>
    internal class CivilSurface : Entity, AeccTinSurface, AeccTinDefinitionProperties, AeccSurfacePointGroups
    {
        readonly List<CivilPointGroup> groups = new List<CivilPointGroup>();
        double[] triangles = new double[0];

        public int ObjectID => (int)HandleValue;
        public string Name { get; set; }
        public string Description { get; set; }
        public string Style { get; set; }
        public AeccTinDefinitionProperties DefinitionProperties => this;
        public bool UseAddPoint { get; set; }
        public bool UsePointGroups { get; set; }
        public AeccSurfacePointGroups PointGroups => this;
        public object OutputTriangles => triangles;
        public AcadAcCmColor TrueColor => Color;

        public void Add(AeccPointGroup group) { groups.Add((CivilPointGroup)group); }

        public void Update()
        {
            List<Point3d> points = groups.Where(g => UsePointGroups).SelectMany(g => g.Points).Distinct()
                .Select(p => new Point3d(p.Easting, p.Northing, p.Elevation)).ToList();
            triangles = Triangulate(points).SelectMany(t => t.SelectMany(i => new[] { points[i].X, points[i].Y, points[i].Z })).ToArray();
        }

        /// <summary>Bowyer-Watson: each point replaces the triangles whose circumcircle holds it.</summary>
        static IEnumerable<int[]> Triangulate(List<Point3d> points)
        {
            int n = points.Count;
            if (n < 3)
                return new int[0][];
            double x0 = points.Min(p => p.X), y0 = points.Min(p => p.Y);
            double size = Math.Max(points.Max(p => p.X) - x0, points.Max(p => p.Y) - y0) + 1;
            var v = points.Select(p => new[] { p.X, p.Y }).ToList();
            v.Add(new[] { x0 - 10 * size, y0 - 10 * size });
            v.Add(new[] { x0 + 20 * size, y0 - 10 * size });
            v.Add(new[] { x0 - 10 * size, y0 + 20 * size });
            var triangles = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int i = 0; i < n; i++)
            {
                var bad = triangles.Where(t => InCircumcircle(v[t[0]], v[t[1]], v[t[2]], v[i])).ToList();
                var edges = bad.SelectMany(t => new[] { new[] { t[0], t[1] }, new[] { t[1], t[2] }, new[] { t[2], t[0] } }).ToList();
                triangles.RemoveAll(bad.Contains);
                foreach (int[] e in edges.Where(e => edges.Count(f => f.Min() == e.Min() && f.Max() == e.Max()) == 1))
                    triangles.Add(new[] { e[0], e[1], i });
            }
            return triangles.Where(t => t.All(k => k < n));
        }

        static bool InCircumcircle(double[] a, double[] b, double[] c, double[] d)
        {
            double ax = a[0] - d[0], ay = a[1] - d[1], bx = b[0] - d[0], by = b[1] - d[1], cx = c[0] - d[0], cy = c[1] - d[1];
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay);
            double orientation = (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]);
            return det * orientation > 0;
        }
    }

    internal class CivilSurfaces : AeccSurfaces
    {
        readonly Database database;
        readonly List<CivilSurface> items = new List<CivilSurface>();
        internal CivilSurfaces(Database database) { this.database = database; }

        /// <summary>The surface goes on data.Layer, which is created if missing.</summary>
        public AeccTinSurface AddTinSurface(AeccTinCreationData data)
        {
            var surface = new CivilSurface { Name = data.Name, Description = data.Description, Style = data.Style };
            database.ModelSpaceRecord.AppendEntity(surface);
            if (!string.IsNullOrEmpty(data.Layer))
                surface.Layer = ((AcadLayers)database.LayerTable).Add(data.Layer).Name;
            items.Add(surface);
            return surface;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Styles by name: the indexer throws for a missing name, Add for a name in use.</summary>
    internal class CivilStyles<T> where T : new()
    {
        readonly Dictionary<string, T> styles = new Dictionary<string, T>();

        /// <summary>
        /// Only a style name works as the index here, because a number fails the cast to string;
        /// the Civil 3D style collections also accept an integer position.
        /// </summary>
        public T this[object index] => styles[(string)index];

        public T Add(string name)
        {
            var style = new T();
            styles.Add(name, style);
            return style;
        }
    }

    internal class CivilPointStyles : CivilStyles<CivilPointStyle>, AeccPointStyles
    {
        AeccPointStyle AeccPointStyles.this[object index] => this[index];
        AeccPointStyle AeccPointStyles.Add(string name) => Add(name);
    }

    internal class CivilLabelStyles : CivilStyles<CivilLabelStyle>, AeccLabelStyles
    {
        AeccLabelStyle AeccLabelStyles.this[object index] => this[index];
        AeccLabelStyle AeccLabelStyles.Add(string name) => Add(name);
    }

    internal class CivilSurfaceStyles : CivilStyles<CivilSurfaceStyle>, AeccSurfaceStyles
    {
        AeccSurfaceStyle AeccSurfaceStyles.this[object index] => this[index];
        AeccSurfaceStyle AeccSurfaceStyles.Add(string name) => Add(name);
    }

    internal class CivilPointStyle : AeccPointStyle
    {
        public AeccMarkerDisplayType MarkerType { get; set; }
        public string MarkerSymbolName { get; set; }
        public AeccMarkerSizeType MarkerSizeType { get; set; }
        public double MarkerSize { get; set; }
    }

    internal class CivilLabelStyle : AeccLabelStyle
    {
        public AeccLabelStyleTextComponents TextComponents { get; } = new CivilTextComponents();
    }

    /// <summary>A new label style has no text components.</summary>
    internal class CivilTextComponents : AeccLabelStyleTextComponents
    {
        readonly List<CivilTextComponent> items = new List<CivilTextComponent>();

        public int Count => items.Count;

        public void Remove(object index) { items.RemoveAt(Convert.ToInt32(index)); }

        public AeccLabelStyleTextComponent Add(string name)
        {
            // The name argument is ignored, so the component gets no name; in Civil 3D the new
            // text component is created with the name passed.
            var component = new CivilTextComponent();
            items.Add(component);
            return component;
        }
    }

    internal class CivilTextComponent : AeccLabelStyleTextComponent, AeccLabelStyleBorderStyle
    {
        public AeccLabelPropertyString Contents { get; } = new StringProperty();
        public AeccLabelPropertyAnchor AnchorPoint { get; } = new AnchorProperty();
        public AeccLabelPropertyTextAttachment Attachment { get; } = new AttachmentProperty();
        public AeccLabelPropertyDouble Height { get; } = new DoubleProperty();
        public AeccLabelPropertyColor Color { get; } = new ColorProperty();
        public AeccLabelStyleBorderStyle BorderStyle => this;
        public AeccLabelPropertyDouble Gap { get; } = new DoubleProperty();
    }

    internal class LabelProperty<T>
    {
        public T Value { get; set; }
    }

    internal class StringProperty : LabelProperty<string>, AeccLabelPropertyString { }
    internal class AnchorProperty : LabelProperty<AeccAnchorLocationType>, AeccLabelPropertyAnchor { }
    internal class AttachmentProperty : LabelProperty<AeccTextAttachmentType>, AeccLabelPropertyTextAttachment { }
    internal class DoubleProperty : LabelProperty<double>, AeccLabelPropertyDouble { }
    internal class ColorProperty : LabelProperty<int>, AeccLabelPropertyColor { }

    internal class CivilSurfaceStyle : AeccSurfaceStyle
    {
        public AeccSurfaceTriangleStyle TriangleStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceBoundaryStyle BoundaryStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceContourStyle ContourStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfacePointStyle PointStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceGridStyle GridStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceDirectionStyle DirectionStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceElevationStyle ElevationStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceSlopeStyle SlopeStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceSlopeArrowStyle SlopeArrowStyle { get; } = new CivilSurfaceDisplay();
        public AeccSurfaceWatershedStyle WatershedStyle { get; } = new CivilSurfaceDisplay();
    }

    /// <summary>One display part of a surface style; it serves as any of the ten kinds.</summary>
    internal class CivilSurfaceDisplay : AeccSurfaceTriangleStyle, AeccSurfaceBoundaryStyle, AeccSurfaceContourStyle, AeccSurfacePointStyle,
        AeccSurfaceGridStyle, AeccSurfaceDirectionStyle, AeccSurfaceElevationStyle, AeccSurfaceSlopeStyle, AeccSurfaceSlopeArrowStyle, AeccSurfaceWatershedStyle
    {
        public AeccDisplayStyle DisplayStylePlan { get; } = new CivilDisplayStyle();
        public AeccDisplayStyle MajorContourDisplayStylePlan { get; } = new CivilDisplayStyle();
        public AeccDisplayStyle MinorContourDisplayStylePlan { get; } = new CivilDisplayStyle();
        public AeccDisplayStyle UserContourDisplayStylePlan { get; } = new CivilDisplayStyle();
        public bool DisplayExteriorBoundaries { get; set; }
        public bool DisplayInteriorBoundaries { get; set; }
    }

    internal class CivilDisplayStyle : AeccDisplayStyle
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>The drawing settings; the drawing scale starts at 1.</summary>
    internal class CivilSettings : AeccSettingsRoot, AeccSettingsDrawing, AeccSettingsUnitZone
    {
        public AeccSettingsDrawing DrawingSettings => this;
        public AeccSettingsUnitZone UnitZoneSettings => this;
        public double DrawingScale { get; set; } = 1;
    }
}
