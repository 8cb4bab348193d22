/*
 * Tests the plug-in's COM components against a live CAD session, by driving them the way a client
 * would. One shared application object hands out the session, settings and import-export
 * components. Each test gets its own new drawing with a session already opened on it, locked and
 * in a transaction. Most tests create things, then call Reopen so a fresh session has to read them
 * back through the plug-in's collections and getters. Other tests check the result directly in the
 * drawing database through small lookup helpers that turn the plug-in's long ids into drawing
 * handles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Xunit;

namespace SelvaRel.Tests
{
    /// <summary>
    /// The plug-in's jobs as a client reaches them (this file serves both flavours; Flavour.cs names
    /// the ProgIDs): the components come from the CAD application's GetInterfaceObject, a session is
    /// opened on a new drawing, locked, a transaction opened, things created and the session
    /// closed; a second session on the drawing then reads them back through the collections.
    /// </summary>
    public partial class PluginTests
    {
        /// <summary>
        /// Static, so every test instance shares one application; only the components and the
        /// drawing below are made per instance.
        /// </summary>
        static readonly AcadApplication App = new AcadApplicationClass();
        /// <summary>
        /// Field initialisers run before the constructor body, so all three components already
        /// exist when the constructor calls Open.
        /// </summary>
        readonly ISelvatroToCivil3DConnectSession m_Sessions = (ISelvatroToCivil3DConnectSession)App.GetInterfaceObject(SessionProgId);
        readonly ISelvatroToCivil3DSettings m_Settings = (ISelvatroToCivil3DSettings)App.GetInterfaceObject(SettingsProgId);
        readonly ISelvatroToCivil3DImportExportPlugin m_Plugin = (ISelvatroToCivil3DImportExportPlugin)App.GetInterfaceObject(ImportExportProgId);
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts on its own empty
        /// drawing.
        /// </summary>
        readonly Document m_Drawing = Application.DocumentManager.Add("");
        /// <summary>
        /// Holds the session number returned by Open. Reopen and the last test replace it with a
        /// new one.
        /// </summary>
        int h;

        public PluginTests()
        {
            h = Open(m_Drawing);
        }

        int Open(Document drawing)
        {
            // The three opening calls must run in this order (session, lock, transaction). Close
            // undoes them in reverse order.
            int session = m_Sessions.OpenSession(drawing.Name);
            m_Sessions.OpenDocumentLock(session);
            m_Sessions.OpenTransaction(session);
            return session;
        }

        void Close(int session)
        {
            m_Sessions.CloseTransaction(session);
            m_Sessions.CloseDocumentLock(session);
            m_Sessions.CloseSession(session);
        }

        /// <summary>
        /// Closing and opening again makes the following reads come from a new session. They can
        /// then only see what was stored in the drawing.
        /// </summary>
        void Reopen()
        {
            Close(h);
            h = Open(m_Drawing);
        }

        /// <summary>
        /// Opens for reading only and passes false so erased objects are not opened.
        /// </summary>
        T Open<T>(ObjectId id) where T : DBObject => (T)m_Drawing.Database.TransactionManager.GetObject(id, OpenMode.ForRead, false);

        /// <summary>
        /// Treats the plug-in's long ids as drawing handles and maps them to object ids through the
        /// drawing database.
        /// </summary>
        T Entity<T>(long handle) where T : DBObject => Open<T>(m_Drawing.Database.GetObjectId(false, new Handle(handle), 0));

        BlockTableRecord Block(string name) => Open<BlockTableRecord>(Open<BlockTable>(m_Drawing.Database.BlockTableId)[name]);

        /// <summary>
        /// Enumerating a block table record yields object ids. Each one is opened and then kept
        /// only if it is of type T.
        /// </summary>
        IEnumerable<T> InBlock<T>(string name) where T : DBObject => ((IEnumerable)Block(name)).Cast<ObjectId>().Select(Open<DBObject>).OfType<T>();

        void AppendToModelSpace(Entity entity) => Block(BlockTableRecord.ModelSpace).AppendEntity(entity);

        /// <summary>
        /// The plug-in returns ids as an ArrayList of boxed longs. Cast&lt;long&gt; unboxes them
        /// and throws on a null list or on elements of any other type.
        /// </summary>
        static long[] Ids(ArrayList list) => list.Cast<long>().ToArray();

        (string name, string layer, double n, double e, double h) Point(long id)
        {
            // The out value z is returned in the tuple element named h, so callers read height as
            // .h.
            m_Plugin.Point_Get(h, id, out string name, out string layer, out double n, out double e, out double z);
            return (name, layer, n, e, z);
        }

        /// <summary>
        /// Maps each layer name, the first out value of Layer_Get, to its id. ToDictionary would
        /// throw if two layers shared a name.
        /// </summary>
        Dictionary<string, long> Layers() => Ids(m_Plugin.Layer_GetObjectIdCollection(h)).ToDictionary(id =>
        {
            m_Plugin.Layer_Get(h, id, out string name, out _, out _, out _, out _, out _, out _, out _);
            return name;
        });

        [Fact]
        public void UnitsAreKeptInTheDrawingAndTextSizeInTheSession()
        {
            m_Settings.Settings_SetDistanceUnits(h, 6);
            m_Settings.Settings_SetAngleUnits(h, 3);
            // The unit values are read after Reopen, so the test shows they outlive the session
            // that set them.
            Reopen();
            m_Settings.Settings_GetDistanceUnits(h, out int distance);
            m_Settings.Settings_GetAngleUnits(h, out int angle);
            Assert.Equal((6, 3), (distance, angle));

            // The text size is set after Reopen, in the new session.
            m_Settings.GlobalSettings_SetTextSize(h, 2.0);
            MText text = Entity<MText>(m_Plugin.Text_Write(h, "0", "hello", 100, 50, 7, 1));
            // With text size 2, the position given as north 100, east 50 is expected to land at X
            // 52 (50 + 2) and Y 96 (100 − 4), with height 2.
            Assert.Equal((52.0, 96.0, 7.0, 2.0), (text.Location.X, text.Location.Y, text.Location.Z, text.TextHeight));
            Assert.Equal("hello", text.Contents);
        }

        [Fact]
        public void PointsComeBackWithTheirNorthEastAndHeight()
        {
            m_Plugin.Point_Create(h, "PTS", 100, 50, 7);
            Reopen();
            // The point was created with no name, so the name reads back empty. North 100 and east
            // 50 return unchanged.
            Assert.Equal(("", "PTS", 100.0, 50.0, 7.0), Point(Assert.Single(Ids(m_Plugin.Point_GetObjectIdCollection(h)))));
        }

        [Fact]
        public void CivilPointsComeBackWithNameLayerAndNumber()
        {
            long handle = m_Plugin.AeccPoint_Create(h, "P1", "CIV", "oak", 100, 50, 7);
            Reopen();
            long id = Assert.Single(Ids(m_Plugin.AeccPoint_GetObjectIdCollection(h)));
            m_Plugin.AeccPoint_Get(h, id, out string name, out string layer, out double n, out double e, out double z);
            Assert.Equal(("P1", "CIV", 100.0, 50.0, 7.0), (name, layer, n, e, z));
            // Uses the handle returned at creation, from before Reopen, so handles stay valid
            // across sessions. The first civil point in a new drawing is expected to be number 1.
            Assert.Equal("1", m_Plugin.AeccPoint_GetPointNumberAsString(h, handle));
        }

        [Fact]
        public void PointBlocksPlaceTheirPointAndCarlsonBlocksShareOneDefinitionAcrossSessions()
        {
            m_Plugin.CarlsonPointBlock_CreateDefinitions(h);
            m_Plugin.CarlsonPointBlock_Create(h, "P7", "LYR", "TREE", 100, 50, 7, "7.000", "TREE oak");
            m_Plugin.TopsurvPointBlock_Create(h, "TP1", "TPL", 200, 60, 8);
            Reopen();
            m_Plugin.CarlsonPointBlock_CreateDefinitions(h);
            Assert.NotEqual(0, m_Plugin.CarlsonPointBlock_Create(h, "P8", "LYR", "TREE", 110, 55, 9, "9.000", "TREE elm"));

            long[] points = Ids(m_Plugin.Point_GetObjectIdCollection(h));
            // The Topsurv point block also adds a point, so three points are expected, in creation
            // order.
            Assert.Equal(new[] { (100.0, 50.0, 7.0), (200.0, 60.0, 8.0), (110.0, 55.0, 9.0) }, points.Select(id => (Point(id).n, Point(id).e, Point(id).h)));
            Assert.Equal(new[] { "TREE_NAME", "TREE_ELEVATION", "TREE_CODE" }, InBlock<AttributeDefinition>("Carlson Point Block").Select(a => a.Tag));
            // A subset check, because the drawing may hold further layers besides these.
            Assert.Subset(new HashSet<string>(Layers().Keys), new HashSet<string> { "TREE_Points", "TREE_Name", "TREE_Elevation", "TREE_Code", "TPL" });
        }

        [Fact]
        public void PointSymbolsAndStylesMarkTheirPoints()
        {
            m_Plugin.PointSymbol_CreateDefinitions(h);
            m_Plugin.PointSymbol_Create(h, "S1", "SYM", 100, 50, 7, 0x0000FF, 2);
            // Identical to the previous call except for the last argument. This one is expected to
            // fail and return 0.
            Assert.Equal(0, m_Plugin.PointSymbol_Create(h, "S2", "SYM", 100, 50, 7, 0x0000FF, 15));
            m_Plugin.PointStyle_CreateDefinitions(h);
            m_Plugin.AeccPoint_Create(h, "P1", "CIV", "oak", 100, 50, 7, -1, 2);
            Reopen();
            m_Plugin.PointStyle_CreateDefinitions(h);
            m_Plugin.AeccPoint_Create(h, "P2", "CIV", "elm", 110, 55, 9, -1, 2);

            // Only one plain point is expected, and it is on layer "0", not on the "SYM" layer
            // passed in.
            Assert.Equal(("", "0", 100.0, 50.0, 7.0), Point(Assert.Single(Ids(m_Plugin.Point_GetObjectIdCollection(h)))));
            // The civil points are read through the COM document found by the drawing's name, not
            // through the plug-in.
            AeccPoint[] civil = ((AeccDocument)((AcadDocuments)Application.DocumentManager).Item(m_Drawing.Name)).Points.Cast<AeccPoint>().ToArray();
            // Both civil points, one made before Reopen and one after, are expected to use the
            // same marker.
            Assert.Equal(new[] { "SELVATRO_CROSS", "SELVATRO_CROSS" }, civil.Select(point => point.Style?.MarkerSymbolName));
            Assert.Equal(3, civil[0].LabelStyle.TextComponents.Count);
        }

        [Fact]
        public void PolylinesComeBackWithVerticesAndColourAndKeepLinetypeAndWidth()
        {
            long flat = m_Plugin.Polyline_Create(h, "", "PL", "", 0x0000FF, 1, 2, false);
            m_Plugin.Polyline_AddPoint(h, flat, 100, 50, 7, 0.5);
            m_Plugin.Polyline_AddPoint(h, flat, 110, 60, 7, 0);
            // This overload is given no colour, linetype or width; those are set afterwards by the
            // setter calls. Its code name "CODE" becomes the layer it reads back on.
            long spatial = m_Plugin.Polyline_Create(h, "", "PL", "CODE", true);
            m_Plugin.Polyline_AddPoint(h, spatial, 100, 50, 7, 0);
            m_Plugin.Polyline_AddPoint(h, spatial, 120, 70, 9, 0);
            m_Plugin.Polyline_SetColor(h, spatial, 0x00FF00);
            m_Plugin.Polyline_SetStyle(h, spatial, 2);
            m_Plugin.Polyline_SetWidth(h, spatial, 5);
            Reopen();

            long[] ids = Ids(m_Plugin.Polyline_GetObjectIdCollection(h));
            var read = ids.Select(id =>
            {
                m_Plugin.Polyline_Get(h, id, out _, out string layer, out int color, out _, out _, out bool is3d, out _, out int count);
                // Vertex index 1 is the second vertex added, so the expected coordinates are the
                // last point of each polyline.
                m_Plugin.Polyline_GetPoint(h, id, 1, is3d, out double n, out double e, out double z, out _);
                return (layer, color, is3d, count, n, e, z);
            });
            Assert.Equal(new[] { ("PL", 0x0000FF, false, 2, 110.0, 60.0, 7.0), ("CODE", 0x00FF00, true, 2, 120.0, 70.0, 9.0) }, read);
            m_Plugin.Polyline_GetPoint(h, ids[0], 0, false, out _, out _, out _, out double bulge);
            Assert.Equal(0.5, bulge);
            Assert.Equal(("SELVATRO_DASHED", LineWeight.LineWeight060), (Entity<Curve>(flat).Linetype, Entity<Curve>(flat).LineWeight));
            Assert.Equal(("SELVATRO_DOTTED", LineWeight.LineWeight140), (Entity<Curve>(spatial).Linetype, Entity<Curve>(spatial).LineWeight));
        }

        [Fact]
        public void LinesOfTheDrawingAreRead()
        {
            // Added straight to model space with no Reopen. The start point X 50, Y 100 is
            // expected to read back as north 100, east 50, so north comes from Y and east from X.
            AppendToModelSpace(new Line(new Point3d(50, 100, 7), new Point3d(60, 110, 8)) { Color = Autodesk.AutoCAD.Colors.Color.FromColor(System.Drawing.Color.Red) });
            long id = Assert.Single(Ids(m_Plugin.Line_GetObjectIdCollection(h)));
            m_Plugin.Line_Get(h, id, out _, out string layer, out double n0, out double e0, out double h0, out double n1, out double e1, out double h1, out int color, out _, out _);
            Assert.Equal(("0", 100.0, 50.0, 7.0, 110.0, 60.0, 8.0, 0x0000FF), (layer, n0, e0, h0, n1, e1, h1, color));
        }

        [Fact]
        public void ArcsAndCirclesComeBackWithCentreRadiusAndColour()
        {
            m_Plugin.Arc_Create(h, "", "ARC", "", 100, 50, 7, 5, 0, Math.PI / 2, 0x00FF00, 0, 1);
            m_Plugin.Circle_Create(h, "", "CIR", "", 110, 55, 8, 3, 0xFF0000, 0, 1);
            Reopen();

            m_Plugin.Arc_Get(h, Assert.Single(Ids(m_Plugin.Arc_GetObjectIdCollection(h))), out _, out string arcLayer, out double n, out double e, out double z, out double start, out double end, out double radius, out int color, out _, out _);
            Assert.Equal(("ARC", 100.0, 50.0, 7.0, 0.0, Math.PI / 2, 5.0, 0x00FF00), (arcLayer, n, e, z, start, end, radius, color));
            m_Plugin.Circle_Get(h, Assert.Single(Ids(m_Plugin.Circle_GetObjectIdCollection(h))), out _, out string circleLayer, out n, out e, out z, out radius, out color, out _, out _);
            Assert.Equal(("CIR", 110.0, 55.0, 8.0, 3.0, 0xFF0000), (circleLayer, n, e, z, radius, color));
        }

        [Fact]
        public void TopsurvGeometryBlocksAreReadAsPolylinesArcsAndCircles()
        {
            m_Plugin.TopsurvPolylineBlock_Create(h, "TPB", "TOP", 100, 50, 7, 0x0000FF, 1, 1, false, out long line);
            m_Plugin.Polyline_AddPoint(h, line, 105, 52, 7, 0);
            BlockReference arcBlock = Entity<BlockReference>(m_Plugin.TopsurvArcBlock_Create(h, "TAB", "TOP", 110, 55, 8, 4, 0, Math.PI, 0x00FF00, 0, 1, out long arc));
            // The arc block reference is rotated and scaled after creation. The read-back arc must
            // include the block transform: start 0 + π/2, end π + π/2, radius 4 × 2 = 8.
            arcBlock.Rotation = Math.PI / 2;
            arcBlock.ScaleFactors = new Scale3d(2);
            // The circle block is scaled by 2, so its radius 2 is expected back as 4.
            Entity<BlockReference>(m_Plugin.TopsurvCircleBlock_Create(h, "TCB", "TOP", 120, 60, 9, 2, 0xFF0000, 0, 1, out long circle)).ScaleFactors = new Scale3d(2);
            Reopen();

            m_Plugin.Polyline_Get(h, Assert.Single(Ids(m_Plugin.Polyline_GetObjectIdCollection(h))), out _, out _, out int color, out _, out _, out _, out _, out int count);
            m_Plugin.Polyline_GetPoint(h, 0, 0, false, out double n, out double e, out double z, out _);
            // A count of 1 after one Polyline_AddPoint shows that the block-creating call adds no
            // vertex of its own. The given 100, 50, 7 places the block.
            Assert.Equal((0x0000FF, 1, 105.0, 52.0, 7.0), (color, count, n, e, z));
            m_Plugin.Arc_Get(h, Assert.Single(Ids(m_Plugin.Arc_GetObjectIdCollection(h))), out _, out _, out n, out e, out _, out double start, out double end, out double radius, out color, out _, out _);
            Assert.Equal((110.0, 55.0, Math.PI / 2, 3 * Math.PI / 2, 8.0, 0x00FF00), (n, e, start, end, radius, color));
            m_Plugin.Circle_Get(h, Assert.Single(Ids(m_Plugin.Circle_GetObjectIdCollection(h))), out _, out _, out n, out e, out _, out radius, out color, out _, out _);
            Assert.Equal((120.0, 60.0, 4.0, 0xFF0000), (n, e, radius, color));
        }

        [Fact]
        public void LayersComeBackWithColourLinetypeAndWidth()
        {
            long plain = m_Plugin.Layer_Create(h, "A");
            long styled = m_Plugin.Layer_Create(h, "B", 0x0000FF, 3, 4, 0, 0, 0);
            // Creating an existing layer again returns the same id instead of a new layer.
            Assert.Equal(plain, m_Plugin.Layer_Create(h, "A"));
            Reopen();

            Dictionary<string, long> layers = Layers();
            // Layer "0" is listed along with the two created layers, in that order.
            Assert.Equal(new[] { "0", "A", "B" }, layers.Keys);
            Assert.Equal(styled, layers["B"]);
            m_Plugin.Layer_Get(h, styled, out _, out int color, out int style, out int width, out _, out _, out _, out bool hidden);
            Assert.Equal((0x0000FF, 3, 4, false), (color, style, width, hidden));
            m_Plugin.Layer_Get(h, plain, out _, out color, out style, out _, out _, out _, out _, out _);
            // A layer created with only a name reads back with colour 0xFFFFFF and linetype 0.
            Assert.Equal((0xFFFFFF, 0), (color, style));
        }

        [Fact]
        public void SurfaceIsTriangulatedFromThePointNumberRange()
        {
            var points = new[] { (100.0, 50.0, 7.0), (100.0, 60.0, 8.0), (110.0, 55.0, 9.0), (90.0, 55.0, 6.0) };
            foreach (var (n, e, z) in points)
                m_Plugin.AeccPoint_Create(h, "", "PTS", "", n, e, z);
            long surface = m_Plugin.Surface_Create(h, "Ground", "SURF");
            // The number range "1" to "3" takes the first three points, so the fourth point (90,
            // 55, 6) must not become a vertex.
            m_Plugin.Surface_AddPoints(h, surface, "1", "3");
            Reopen();

            long id = Assert.Single(Ids(m_Plugin.Surface_GetObjectIdCollection(h)));
            m_Plugin.Surface_Get(h, id, out string name, out string layer, out int count);
            Assert.Equal(("Ground", "SURF", 3), (name, layer, count));
            var vertices = Enumerable.Range(0, count).Select(i =>
            {
                m_Plugin.Surface_GetVertex(h, id, i, out double n, out double e, out double z);
                return (n, e, z);
            });
            // Both sides are sorted before comparing, since the order of surface vertices is not
            // fixed.
            Assert.Equal(points.Take(3).OrderBy(p => p), vertices.OrderBy(p => p));
        }

        [Fact]
        public void PolyfaceMeshesComeBackWithVerticesAndFaces()
        {
            long mesh = m_Plugin.PolyFaceMesh_Create(h, "MESH");
            m_Plugin.PolyFaceMesh_AddVertex(h, mesh, 100, 50, 7);
            m_Plugin.PolyFaceMesh_AddVertex(h, mesh, 100, 60, 8);
            m_Plugin.PolyFaceMesh_AddVertex(h, mesh, 110, 55, 9);
            // Face indices start at 1; a negative index marks an invisible edge and 0 as the
            // fourth index makes the face a triangle, as in AutoCAD polyface meshes.
            m_Plugin.PolyFaceMesh_AddTriangle(h, mesh, 1, 2, -3, 0);
            Reopen();

            long id = Assert.Single(Ids(m_Plugin.PolyFaceMesh_GetObjectIdCollection(h)));
            m_Plugin.PolyFaceMesh_Get(h, id, out _, out string layer, out int vertices, out int faces);
            // Vertex index 2 is the third vertex added, so vertices are read with indices starting
            // at 0, unlike face indices.
            m_Plugin.PolyFaceMesh_GetVertex(h, id, 2, out double n, out double e, out double z);
            m_Plugin.PolyFaceMesh_GetFace(h, id, 0, out short v0, out short v1, out short v2, out short v3);
            Assert.Equal(("MESH", 3, 1, 110.0, 55.0, 9.0), (layer, vertices, faces, n, e, z));
            Assert.Equal(new short[] { 1, 2, -3, 0 }, new[] { v0, v1, v2, v3 });
        }

        [Fact]
        public void FacesOfTheDrawingAreRead()
        {
            // Corner 2 is X 55, Y 110, so it reads back as north 110, east 55. Corner 3 at X 45, Y
            // 110 reads back as north 110, east 45.
            AppendToModelSpace(new Face(new Point3d(50, 100, 7), new Point3d(60, 100, 8), new Point3d(55, 110, 9), new Point3d(45, 110, 6), true, true, true, true));
            long id = Assert.Single(Ids(m_Plugin.Face3D_GetObjectIdCollection(h)));
            m_Plugin.Face3D_Get(h, id, out _, out string layer);
            m_Plugin.Face3D_GetVertex(h, id, 2, out double n, out double e, out double z);
            Assert.Equal(("0", 110.0, 55.0, 9.0), (layer, n, e, z));
            m_Plugin.Face3D_GetVertex(h, id, 3, out n, out e, out z);
            Assert.Equal((110.0, 45.0, 6.0), (n, e, z));
        }

        [Fact]
        public void AttributesAreAddedToABlockFoundFromItsReference()
        {
            long reference = m_Plugin.TopsurvPointBlock_Create(h, "BLK", "LYR", 100, 50, 7);
            // Finds the block definition behind the reference just created, so an attribute
            // definition can be added to it.
            long block = m_Plugin.Utility_GetBlockIdFromBlockReference(h, reference);
            long definition = m_Plugin.Attributes_CreateAttributeDefinition(h, block, "Name", "NAME", "", 100, 50, 7, "LYR", 1, true);
            long attribute = m_Plugin.Attributes_CreateAttribute(h, reference, definition, "NAME", "P7", 100, 50, 7);
            m_Plugin.Utility_Regen(h);
            // The session is closed before checking, and the checks then read the drawing database
            // directly.
            Close(h);

            Assert.Equal("BLK", Entity<BlockTableRecord>(block).Name);
            // The id returned for the attribute definition must equal the handle of the only
            // attribute definition in the block.
            Assert.Equal(definition, InBlock<AttributeDefinition>("BLK").Single().ObjectId.Handle.Value);
            AttributeReference read = Entity<AttributeReference>(attribute);
            Assert.Equal(("NAME", "P7", "LYR", 60.0, 80.0), (read.Tag, read.TextString, read.Layer, read.Position.X, read.Position.Y));
        }

        [Fact]
        public void InfoTextGoesOnItsLayersInRows()
        {
            m_Plugin.Text_WriteInfoText(h, "P7", "7.000", "TREE", "oak", 100, 50, 7);
            Close(h);

            var texts = InBlock<MText>(BlockTableRecord.ModelSpace).Select(t => (t.Layer, t.Contents, t.Location.Y));
            // Each text goes on its own layer. Rows start at north 100 and step down by 20 per
            // row.
            Assert.Equal(new[] { ("Name", "P7", 100.0), ("Elevation", "7.000", 80.0), ("Code", "TREE", 60.0), ("Attributes", "oak", 40.0) }, texts);
        }

        [Fact]
        public void ClosingASessionLeavesTheHandlesOfLaterSessions()
        {
            // A second drawing gets its own session, opened before the first one is closed.
            Document other = Application.DocumentManager.Add("");
            int second = Open(other);
            Close(h);

            Assert.NotEqual(0, m_Plugin.Point_Create(second, "PTS", 100, 50, 7));
            Assert.Single(m_Plugin.Point_GetObjectIdCollection(second));
            // The point went into the other drawing, so the test's own drawing has no points in
            // model space.
            Assert.Empty(InBlock<DBPoint>(BlockTableRecord.ModelSpace));
        }

        [Fact]
        public void UnknownOrClosedSessionsAndMissingLayersGiveTheFailureValues()
        {
            Close(h);
            // Checks both a session that has been closed and a number that was never issued. Each
            // must give 0, null, an empty string or a zero out value.
            foreach (int session in new[] { h, 1000000 })
            {
                Assert.Equal(0, m_Plugin.Point_Create(session, "PTS", 100, 50, 7));
                Assert.Null(m_Plugin.Point_GetObjectIdCollection(session));
                Assert.Equal("", m_Plugin.AeccPoint_GetPointNumberAsString(session, 1));
                m_Settings.Settings_GetDistanceUnits(session, out int units);
                Assert.Equal(0, units);
            }

            // A new session is needed here because the layer failure values are checked against an
            // open one.
            h = Open(m_Drawing);
            Assert.Equal(0, m_Plugin.Layer_Create(h, ""));
            m_Plugin.Layer_Get(h, 1000000, out string name, out int color, out _, out _, out _, out _, out _, out bool hidden);
            // An unknown layer id gives an empty name, colour 0 and not hidden, rather than an
            // exception.
            Assert.Equal(("", 0, false), (name, color, hidden));
        }

        [Fact]
        public void AnEmptyCodeNameFallsBackToTheLayerName()
        {
            m_Plugin.Circle_Create(h, "", "LYR", "", 100, 50, 7, 1);
            // Same layer argument as the previous call, but with a code name, which is expected to
            // become the layer instead.
            m_Plugin.Circle_Create(h, "", "LYR", "CODE", 100, 50, 7, 1);
            m_Plugin.Polyline_Create(h, "", "", "", false);
            Reopen();

            Assert.Equal(new[] { "LYR", "CODE" }, Ids(m_Plugin.Circle_GetObjectIdCollection(h)).Select(id =>
            {
                m_Plugin.Circle_Get(h, id, out _, out string layer, out _, out _, out _, out _, out _, out _, out _);
                return layer;
            }));
            m_Plugin.Polyline_Get(h, Assert.Single(Ids(m_Plugin.Polyline_GetObjectIdCollection(h))), out _, out string polylineLayer, out _, out _, out _, out _, out _, out _);
            // With both the layer and the code name empty, the polyline is expected on layer "0".
            Assert.Equal("0", polylineLayer);
        }
    }
}
