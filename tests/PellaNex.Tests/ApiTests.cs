/*
 * Drives the client API object against a running CAD host. Each test adds a new drawing and opens
 * an API session on it through Open, keeping the handle in h. Close undoes those steps in reverse,
 * and Reopen does both, so later reads go through a new session. Results are read back either
 * through the API's getters, with Ids turning its out-parameter enumerators into handles, or
 * directly from drawing objects through Entity and Open. Coordinates cross the API as north, east
 * and height, while drawing objects store east as X and north as Y.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace PellaNex.Tests
{
    /// <summary>
    /// The client API's jobs as a survey application reaches them: the API object opens a session
    /// on a new drawing (the active one, where Civil 3D points, surfaces and roadway objects go),
    /// locks it, opens a transaction and creates things; a second session reads them back.
    /// </summary>
    public class ApiTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test has its own API object and
        /// drawing.
        /// </summary>
        readonly ISelvatroToCivil3DAPI api = new CSelvatroToCivil3DAPIImpl();
        readonly Document drawing = Application.DocumentManager.Add("");
        /// <summary>
        /// This holds the session handle from the latest Open; Reopen and some tests replace it.
        /// </summary>
        int h;

        public ApiTests()
        {
            h = Open(drawing.Name);
        }

        /// <summary>
        /// The document lock is taken before the transaction; Close releases them in reverse,
        /// transaction first.
        /// </summary>
        int Open(string name)
        {
            int session = api.Session_Open(name);
            api.Session_OpenDocumentLock(session);
            api.Session_OpenTransaction(session);
            return session;
        }

        void Close(int session)
        {
            api.Session_CloseTransaction(session);
            api.Session_CloseDocumentLock(session);
            api.Session_Close(session);
        }

        /// <summary>
        /// Reads after this call run in a session that opened only after the first session closed
        /// its transaction.
        /// </summary>
        void Reopen()
        {
            Close(h);
            h = Open(drawing.Name);
        }

        /// <summary>
        /// This matches the API's *_GetObjectIdCollection methods, which return the handles through
        /// an out IEnumerator.
        /// </summary>
        delegate void Collection(int hSession, out IEnumerator array);

        /// <summary>
        /// Ids is lazy: the collection is fetched with the value h has when enumeration starts, not
        /// when Ids is called. Each element must be a boxed long for the cast to work.
        /// </summary>
        IEnumerable<long> Ids(Collection collection)
        {
            collection(h, out IEnumerator ids);
            while (ids.MoveNext())
                yield return (long)ids.Current;
        }

        /// <summary>
        /// Turns a drawing handle, such as those returned by the API's create calls, into an
        /// ObjectId and opens it for write through the drawing's transaction manager.
        /// </summary>
        T Entity<T>(long handle) where T : DBObject => Open<T>(drawing.Database.GetObjectId(false, new Handle(handle), 0));

        T Open<T>(ObjectId id) where T : DBObject => (T)drawing.Database.TransactionManager.GetObject(id, OpenMode.ForWrite, false);

        /// <summary>
        /// Adds an entity to model space directly through the drawing database, so the read tests
        /// see objects that the API did not create.
        /// </summary>
        void AppendToModelSpace(Entity entity) =>
            Open<BlockTableRecord>(Open<BlockTable>(drawing.Database.BlockTableId)[BlockTableRecord.ModelSpace]).AppendEntity(entity);

        /// <summary>
        /// Deferred like Ids; yields (north, east, height) for each point.
        /// </summary>
        IEnumerable<(double, double, double)> Points() => Ids(api.Point_GetObjectIdCollection).Select(id =>
        {
            api.Point_Get(h, id, out _, out _, out double n, out double e, out double z);
            return (n, e, z);
        });

        [Fact]
        public void TheApplicationIsReachedWithoutStartingItAndCountsNamesAndFindsItsDrawings()
        {
            // False is passed, and the call is expected to succeed against the host that is
            // already running.
            Assert.True(api.Application_Initialize(false));
            int count = api.Application_GetDrawingsCount();
            Assert.Equal(Application.DocumentManager.Count, count);
            // The drawing added for this test is the last one and is also the current one.
            api.Application_GetDrawingName(count - 1, out string name, out bool current);
            Assert.Equal((drawing.Name, true), (name, current));
            Assert.True(api.Application_HasDrawing(drawing.Name));
            Assert.False(api.Application_HasDrawing("Other.dwg"));
            api.Application_IsAcadApplicationActive(out bool active, out bool civil);
            Assert.Equal((true, true), (active, civil));
            api.Application_ZoomExtents();
            api.Application_SetTopmost();
            // The window handle is 0 in this test host.
            Assert.Equal(0, api.Application_GetWindowHandle());
        }

        [Fact]
        public void ASessionWritesIntoTheDrawingItWasOpenedOn()
        {
            Document other = Application.DocumentManager.Add("");
            api.Point_Create(h, "PTS", 100, 50, 7);
            Reopen();
            Assert.Single(Points());
            Close(h);
            h = Open(other.Name);
            // Points is enumerated only here, so it reads through the session now opened on the
            // other drawing, which holds none of the first drawing's points.
            Assert.Empty(Points());
        }

        [Fact]
        public void UnitsStayInTheDrawingAndTextSizeInTheSession()
        {
            api.Settings_SetDistanceUnits(h, 6);
            api.Settings_SetAngleUnits(h, 3);
            // The text size set in the session applies to text written later in that session; the
            // distance and angle units are stored in the drawing and survive into the new session.
            api.GlobalSettings_SetTextSize(h, 2.0);
            long text = api.Text_Write(h, "0", "hello", 100, 50, 7, 1);
            Reopen();
            api.Settings_GetDistanceUnits(h, out int distance);
            api.Settings_GetAngleUnits(h, out int angle);
            Assert.Equal((6, 3, 2.0), (distance, angle, Entity<MText>(text).TextHeight));
        }

        [Fact]
        public void PointsComeBackWithLayerNorthEastAndHeight()
        {
            api.Point_Create(h, "PTS", 100, 50, 7);
            Reopen();
            api.Point_Get(h, Assert.Single(Ids(api.Point_GetObjectIdCollection)), out string name, out string layer, out double n, out double e, out double z);
            // A plain point comes back with an empty name and with north 100 and east 50, as
            // given.
            Assert.Equal(("", "PTS", 100.0, 50.0, 7.0), (name, layer, n, e, z));
        }

        [Fact]
        public void CivilPointsComeBackWithNameLayerNumberDescriptionAndStyleAndNeedAnOpenSession()
        {
            api.PointSymbol_CreateDefinitions(h);
            api.PointStyle_CreateDefinitions(h);
            long first = api.AeccPoint_Create(h, "P1", "CIV", "oak", 100, 50, 7);
            // This overload also takes colour and style; the second point gets the cross marker
            // style asserted below.
            long second = api.AeccPoint_Create_2(h, "P2", "CIV", "elm", 110, 55, 8, 0x0000FF, 2);
            Reopen();
            // Point numbers follow creation order in the new drawing, so they are 1 and 2.
            Assert.Equal(new[] { "1", "2" }, new[] { first, second }.Select(id => api.AeccPoint_GetPointNumberAsString(h, id)));
            Assert.Equal(new[] { ("P1", "CIV", 100.0, 50.0, 7.0), ("P2", "CIV", 110.0, 55.0, 8.0) }, Ids(api.AeccPoint_GetObjectIdCollection).Select(id =>
            {
                api.AeccPoint_Get(h, id, out string name, out string layer, out double n, out double e, out double z);
                return (name, layer, n, e, z);
            }));
            // Descriptions and style are checked on the civil points themselves, because the
            // getter returns neither.
            AeccPoint[] points = ((AeccDocument)drawing.AcadObject).Points.Cast<AeccPoint>().ToArray();
            Assert.Equal(new[] { "oak", "elm" }, points.Select(p => p.Description));
            Assert.Equal("SELVATRO_CROSS", points[1].Style.MarkerSymbolName);

            Close(h);
            // With the session closed, the create call returns 0 and adds no point, so the count
            // stays at 2.
            Assert.Equal(0, api.AeccPoint_Create(h, "P3", "CIV", "ash", 120, 60, 9));
            Assert.Equal(2, ((AeccDocument)drawing.AcadObject).Points.Cast<AeccPoint>().Count());
        }

        [Fact]
        public void PointBlocksAreReadAsTheirPoints()
        {
            api.CarlsonPointBlock_CreateDefinitions(h);
            // Point_GetObjectIdCollection returns both kinds of point block, in creation order,
            // with their insertion coordinates.
            api.CarlsonPointBlock_Create(h, "P7", "LYR", "TREE", 100, 50, 7, "7.000", "TREE oak");
            api.TopsurvPointBlock_Create(h, "TP1", "TPL", 200, 60, 8);
            Reopen();
            Assert.Equal(new[] { (100.0, 50.0, 7.0), (200.0, 60.0, 8.0) }, Points());
        }

        [Fact]
        public void PointSymbolsArePlacedAndPointStylesShowThem()
        {
            api.PointSymbol_CreateDefinitions(h);
            long symbol = api.PointSymbol_Create(h, "S1", "SYM", 100, 50, 7, 0x0000FF, 2);
            api.PointStyle_CreateDefinitions(h);
            Reopen();
            // A symbol placed at north 100, east 50 sits at X 50, Y 100 as a block reference.
            Assert.Equal(("SYM", 50.0, 100.0), (Entity<BlockReference>(symbol).Layer, Entity<BlockReference>(symbol).Position.X, Entity<BlockReference>(symbol).Position.Y));
            // Creating the definitions already added this style name, so adding it again throws.
            Assert.ThrowsAny<Exception>(() => ((AeccDocument)drawing.AcadObject).PointStyles.Add("MAGNET Point Style - SELVATRO_CROSS"));
        }

        [Fact]
        public void PolylinesComeBackWithVerticesColourAndLinetype()
        {
            // The flat polyline gets two vertices, the first with bulge 0.5; the spatial one gets
            // one vertex and is then restyled through the setters.
            long flat = api.Polyline_Create_2(h, "", "PL", "", 0x0000FF, 1, 2, false);
            api.Polyline_AddPoint(h, flat, 100, 50, 7, 0.5);
            api.Polyline_AddPoint(h, flat, 110, 60, 7, 0);
            long spatial = api.Polyline_Create(h, "", "PL", "CODE", true);
            api.Polyline_AddPoint(h, spatial, 120, 70, 9, 0);
            api.Polyline_SetColor(h, spatial, 0x00FF00);
            api.Polyline_SetStyle(h, spatial, 2);
            api.Polyline_SetWidth(h, spatial, 5);
            Reopen();

            // Each tuple holds the layer, colour, 3D flag, vertex count and vertex 0. The spatial
            // polyline is expected on layer CODE, the last string argument of its create call.
            Assert.Equal(new[] { ("PL", 0x0000FF, false, 2, 100.0, 50.0, 7.0, 0.5), ("CODE", 0x00FF00, true, 1, 120.0, 70.0, 9.0, 0.0) }, Ids(api.Polyline_GetObjectIdCollection).Select(id =>
            {
                api.Polyline_Get(h, id, out _, out string layer, out int color, out _, out _, out bool is3d, out _, out int count);
                api.Polyline_GetPoint(h, id, 0, is3d, out double n, out double e, out double z, out double bulge);
                return (layer, color, is3d, count, n, e, z, bulge);
            }));
            // SetStyle 2 and SetWidth 5 are expected to produce this linetype and line weight.
            Assert.Equal(("SELVATRO_DOTTED", LineWeight.LineWeight140), (Entity<Curve>(spatial).Linetype, Entity<Curve>(spatial).LineWeight));
        }

        [Fact]
        public void LinesOfTheDrawingAreRead()
        {
            // The start point (X 50, Y 100, Z 7) reads back as north 100, east 50, height 7, on
            // the default layer 0.
            AppendToModelSpace(new Line(new Point3d(50, 100, 7), new Point3d(60, 110, 8)));
            api.Line_Get(h, Assert.Single(Ids(api.Line_GetObjectIdCollection)), out _, out string layer, out double n0, out double e0, out double h0, out double n1, out double e1, out double h1, out _, out _, out _);
            Assert.Equal(("0", 100.0, 50.0, 7.0, 110.0, 60.0, 8.0), (layer, n0, e0, h0, n1, e1, h1));
        }

        [Fact]
        public void ArcsComeBackWithCentreAnglesRadiusAndColour()
        {
            api.Arc_Create(h, "", "ARC", "", 100, 50, 7, 5, 0, Math.PI / 2);
            // The longer overload adds a colour and two further values; only this second arc is
            // read back.
            api.Arc_Create(h, "", "ARC", "", 110, 55, 8, 4, 0, Math.PI, 0x00FF00, 0, 1);
            Reopen();
            long[] ids = Ids(api.Arc_GetObjectIdCollection).ToArray();
            Assert.Equal(2, ids.Length);
            api.Arc_Get(h, ids[1], out _, out string layer, out double n, out double e, out double z, out double start, out double end, out double radius, out int color, out _, out _);
            Assert.Equal(("ARC", 110.0, 55.0, 8.0, 0.0, Math.PI, 4.0, 0x00FF00), (layer, n, e, z, start, end, radius, color));
        }

        [Fact]
        public void CirclesComeBackWithCentreRadiusAndColour()
        {
            api.Circle_Create(h, "", "CIR", "", 100, 50, 7, 2);
            // Circles follow the same pattern: the second circle's radius 3 and colour come back.
            api.Circle_Create(h, "", "CIR", "", 110, 55, 8, 3, 0xFF0000, 0, 1);
            Reopen();
            long[] ids = Ids(api.Circle_GetObjectIdCollection).ToArray();
            Assert.Equal(2, ids.Length);
            api.Circle_Get(h, ids[1], out _, out string layer, out double n, out double e, out double z, out double radius, out int color, out _, out _);
            Assert.Equal(("CIR", 110.0, 55.0, 8.0, 3.0, 0xFF0000), (layer, n, e, z, radius, color));
        }

        [Fact]
        public void TopsurvGeometryBlocksHandBackTheirGeometry()
        {
            api.TopsurvPolylineBlock_Create(h, "TPB", "TOP", 100, 50, 7, 0x0000FF, 1, 1, false, out long line);
            // Geometry handles come back through the out parameters. The vertex added here, not
            // the block's insertion point, becomes vertex 0 of the read-back polyline.
            api.Polyline_AddPoint(h, line, 105, 52, 7, 0);
            api.TopsurvArcBlock_Create(h, "TAB", "TOP", 110, 55, 8, 4, 0, Math.PI, 0x00FF00, 0, 1, out long arc);
            api.TopsurvCircleBlock_Create(h, "TCB", "TOP", 120, 60, 9, 2, 0xFF0000, 0, 1, out long circle);
            Reopen();

            api.Polyline_GetPoint(h, Assert.Single(Ids(api.Polyline_GetObjectIdCollection)), 0, false, out double n, out double e, out _, out _);
            Assert.Equal((105.0, 52.0), (n, e));
            api.Arc_Get(h, Assert.Single(Ids(api.Arc_GetObjectIdCollection)), out _, out _, out n, out e, out _, out _, out _, out double radius, out _, out _, out _);
            Assert.Equal((110.0, 55.0, 4.0), (n, e, radius));
            api.Circle_Get(h, Assert.Single(Ids(api.Circle_GetObjectIdCollection)), out _, out _, out n, out e, out _, out radius, out _, out _, out _);
            Assert.Equal((120.0, 60.0, 2.0), (n, e, radius));
            // The handles from the create calls also open the arc and circle directly.
            Assert.Equal((4.0, 2.0), (Entity<Arc>(arc).Radius, Entity<Circle>(circle).Radius));
        }

        [Fact]
        public void LayersComeBackWithColourLinetypeAndWidth()
        {
            long plain = api.Layer_Create(h, "A");
            long styled = api.Layer_Create_2(h, "B", 0x0000FF, 3, 4, 0, 0, 0);
            Reopen();
            // The first layer in the collection is the drawing's layer 0, followed by the two
            // created layers in order.
            Assert.Equal(new[] { plain, styled }, Ids(api.Layer_GetObjectIdCollection).Skip(1));
            // The styled layer comes back with colour 0x0000FF, linetype 3 and width 4, and not
            // hidden.
            api.Layer_Get(h, styled, out string name, out int color, out int style, out int width, out _, out _, out _, out bool hidden);
            Assert.Equal(("B", 0x0000FF, 3, 4, false), (name, color, style, width, hidden));
        }

        [Fact]
        public void SurfaceIsTriangulatedFromThePointNumberRange()
        {
            // The four points are numbered 1 to 4 in this order. The range "1" to "3" below
            // includes both ends, so the surface takes the first three points.
            var points = new[] { (100.0, 50.0, 7.0), (100.0, 60.0, 8.0), (110.0, 55.0, 9.0), (90.0, 55.0, 6.0) };
            foreach (var (n, e, z) in points)
                api.AeccPoint_Create(h, "", "PTS", "", n, e, z);
            long surface = api.Surface_Create(h, "Ground", "SURF");
            api.Surface_AddPoints(h, surface, "1", "3");
            Reopen();

            long id = Assert.Single(Ids(api.Surface_GetObjectIdCollection));
            api.Surface_Get(h, id, out string name, out string layer, out int count);
            Assert.Equal(("Ground", "SURF", 3), (name, layer, count));
            // Vertex order is not fixed, so both sides are sorted before comparing.
            Assert.Equal(points.Take(3).OrderBy(p => p), Enumerable.Range(0, count).Select(i =>
            {
                api.Surface_GetVertex(h, id, i, out double n, out double e, out double z);
                return (n, e, z);
            }).OrderBy(p => p));
        }

        [Fact]
        public void PolyfaceMeshesComeBackWithVerticesAndFaces()
        {
            long mesh = api.PolyFaceMesh_Create(h, "MESH");
            api.PolyFaceMesh_AddVertex(h, mesh, 100, 50, 7);
            api.PolyFaceMesh_AddVertex(h, mesh, 100, 60, 8);
            api.PolyFaceMesh_AddVertex(h, mesh, 110, 55, 9);
            // Face indices count vertices from 1, with 0 in the fourth slot here, while GetVertex
            // counts from 0, so index 2 is the third vertex, (110, 55, 9).
            api.PolyFaceMesh_AddTriangle(h, mesh, 1, 2, 3, 0);
            Reopen();

            long id = Assert.Single(Ids(api.PolyFaceMesh_GetObjectIdCollection));
            api.PolyFaceMesh_Get(h, id, out _, out string layer, out int vertices, out int faces);
            api.PolyFaceMesh_GetVertex(h, id, 2, out double n, out double e, out double z);
            api.PolyFaceMesh_GetFace(h, id, 0, out short v0, out short v1, out short v2, out short v3);
            Assert.Equal(("MESH", 3, 1, 110.0, 55.0, 9.0), (layer, vertices, faces, n, e, z));
            Assert.Equal(new short[] { 1, 2, 3, 0 }, new[] { v0, v1, v2, v3 });
        }

        [Fact]
        public void FacesOfTheDrawingAreRead()
        {
            // The fourth corner repeats the third; corner 2, at X 55, Y 110, reads back as north
            // 110, east 55.
            AppendToModelSpace(new Face(new Point3d(50, 100, 7), new Point3d(60, 100, 8), new Point3d(55, 110, 9), new Point3d(55, 110, 9), true, true, true, true));
            long id = Assert.Single(Ids(api.Face3D_GetObjectIdCollection));
            api.Face3D_Get(h, id, out _, out string layer);
            api.Face3D_GetVertex(h, id, 2, out double n, out double e, out double z);
            Assert.Equal(("0", 110.0, 55.0, 9.0), (layer, n, e, z));
        }

        [Fact]
        public void AlignmentsAndCorridorsAreNamedOnTheirLayer()
        {
            long alignment = api.Alignment_Create(h, "Centre line", "ROAD");
            long corridor = api.Corridor_Create(h, "Main road", "CORRIDOR");
            Close(h);
            // These are read directly after the session is closed; the names are reached by
            // casting to the civil interop types.
            Assert.Equal(("Centre line", "ROAD"), (((AeccAlignment)Entity<Entity>(alignment)).Name, Entity<Entity>(alignment).Layer));
            Assert.Equal(("Main road", "CORRIDOR"), (((AeccCorridor)Entity<Entity>(corridor)).Name, Entity<Entity>(corridor).Layer));
        }

        [Fact]
        public void AttributesAreAddedToABlockFoundFromItsReference()
        {
            long reference = api.TopsurvPointBlock_Create(h, "BLK", "LYR", 100, 50, 7);
            // The block definition is found from the reference. The attribute definition goes on
            // the definition, and the attribute goes on the reference.
            long block = api.Utility_GetBlockIdFromBlockReference(h, reference);
            long definition = api.Attributes_CreateAttributeDefinition(h, block, "Name", "NAME", "", 100, 50, 7, "LYR", 1, true);
            long attribute = api.Attributes_CreateAttribute(h, reference, definition, "NAME", "P7", 100, 50, 7);
            api.Utility_Regen(h);
            Close(h);

            Assert.Equal("BLK", Entity<BlockTableRecord>(block).Name);
            Assert.Equal("NAME", Entity<AttributeDefinition>(definition).Tag);
            Assert.Equal(("NAME", "P7"), (Entity<AttributeReference>(attribute).Tag, Entity<AttributeReference>(attribute).TextString));
        }

        [Fact]
        public void TextIsWrittenAndInfoTextGoesOnItsLayers()
        {
            // The text is opened once here and checked after Reopen. WriteInfoText is expected to
            // create the layers Name, Elevation, Code and Attributes after layer 0, in that order.
            MText text = Entity<MText>(api.Text_Write(h, "0", "hello", 100, 50, 7, 0));
            api.Text_WriteInfoText(h, "P7", "7.000", "TREE", "oak", 100, 50, 7);
            Reopen();

            Assert.Equal(("hello", "0", 7.0), (text.Contents, text.Layer, text.Location.Z));
            Assert.Equal(new[] { "0", "Name", "Elevation", "Code", "Attributes" }, Ids(api.Layer_GetObjectIdCollection).Select(id => Entity<LayerTableRecord>(id).Name));
        }

        [Fact]
        public void ClosedAndUnknownSessionsGiveTheFailureValues()
        {
            Close(h);
            // A closed handle and a handle never opened give the same answers: creators return 0,
            // enumerators are null, getters return empty strings and zeros, and CloseDocumentLock
            // throws nothing.
            foreach (int session in new[] { h, 1000000 })
            {
                Assert.Equal(0, api.Point_Create(session, "PTS", 100, 50, 7));
                api.Point_GetObjectIdCollection(session, out IEnumerator ids);
                Assert.Null(ids);
                api.Point_Get(session, 0, out string name, out _, out double n, out _, out _);
                Assert.Equal(("", 0.0), (name, n));
                api.Settings_GetDistanceUnits(session, out int units);
                Assert.Equal(0, units);
                Assert.Equal(0, api.TopsurvCircleBlock_Create(session, "TCB", "TOP", 120, 60, 9, 2, 0, 0, 1, out long circle));
                Assert.Equal(0, circle);
                Assert.Equal(0, api.Alignment_Create(session, "Centre line", "ROAD"));
                api.Session_CloseDocumentLock(session);
            }
        }

        [Fact]
        public void APointAddedToAPointGroupTakesNorthAndEastLikeEveryOtherPoint()
        {
            // A point added through a point group at (100, 50, 7) comes back as north 100, east
            // 50, height 7, read in the same session without Reopen.
            QuariTra.PointGroupIE.AddPoint(QuariTra.PointGroupIE.Create("Trees"), 100, 50, 7);
            api.AeccPoint_Get(h, Assert.Single(Ids(api.AeccPoint_GetObjectIdCollection)), out _, out _, out double n, out double e, out double z);
            Assert.Equal((100.0, 50.0, 7.0), (n, e, z));
        }

        [Fact]
        public void WithoutARunningCadNothingIsAttachedAndNothingStarted()
        {
            // A new application domain with the same setup; results come back only through its
            // data slot, as one string.
            AppDomain fresh = AppDomain.CreateDomain("No CAD", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                fresh.DoCallBack(AskWithoutCreating);
                // The expected values are: not initialized, no drawings, empty name, not current,
                // drawing not found, not active, handle 0, and no documents in that domain.
                Assert.Equal("False 0 '' False False False 0 0", fresh.GetData("answers"));
            }
            finally
            {
                AppDomain.Unload(fresh);
            }
        }

        /// <summary>
        /// The method is static so that DoCallBack can run it in the other domain without carrying
        /// a test instance across.
        /// </summary>
        static void AskWithoutCreating()
        {
            ISelvatroToCivil3DAPI api = new CSelvatroToCivil3DAPIImpl();
            bool initialized = api.Application_Initialize(false);
            api.Application_GetDrawingName(0, out string name, out bool current);
            api.Application_IsAcadApplicationActive(out bool active, out _);
            AppDomain.CurrentDomain.SetData("answers", $"{initialized} {api.Application_GetDrawingsCount()} '{name}' {current} {api.Application_HasDrawing("Drawing1.dwg")} {active} {api.Application_GetWindowHandle()} {Application.DocumentManager.Count}");
        }
    }
}
