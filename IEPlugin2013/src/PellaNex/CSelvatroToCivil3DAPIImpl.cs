/*
 * Gives an outside program one COM entry point for writing survey data into a Civil 3D drawing and
 * reading it back, with no state of its own: each call goes straight to a static helper and
 * returns what that helper returns. The caller first sets up the application, then opens a
 * session, and passes the integer it gets from Session_Open as hSession to most later calls.
 * Reading follows one pattern: a GetObjectIdCollection call hands back an enumerator, and each
 * value it yields is passed to the matching Get method. Only the alignment and corridor creators
 * carry logic here, which catches any failure, traces it and returns 0.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Autodesk.AECC.Interop.UiRoadway;

namespace PellaNex
{
    /// <summary>
    /// The COM object a survey application creates to put its data into a Civil 3D drawing and
    /// read the drawing back. Each method forwards: application methods to SoldaVio.ApplicationIE,
    /// session and settings methods to their wrappers, getters to the import wrapper (its
    /// enumerator into the out parameter), creators, adders and setters to the export wrapper,
    /// a Civil 3D point's colour, style and number to QuariTra.AeccPointIE. Failure values are
    /// those of the wrappers.
    /// </summary>
    [Guid("C6DDD501-E635-4155-879C-48D14C778CFB")]
    [ComVisible(true)]
    [ProgId("SelvaRel2013.CSelvatroToCivil3DAPIImpl")]
    public class CSelvatroToCivil3DAPIImpl : ISelvatroToCivil3DAPI
    {
        // Application methods

        public bool Application_Initialize(bool bCreate)
        {
            // The class has no fields, so whatever initialization sets up lives in ApplicationIE;
            // calling this again goes straight back there with the new bCreate.
            return SoldaVio.ApplicationIE.Initialize(bCreate);
        }

        /// <summary>
        /// Acts on the application as a whole, so unlike the session methods it takes no handle.
        /// </summary>
        public void Application_ZoomExtents()
        {
            SoldaVio.ApplicationIE.ZoomExtents();
        }

        public int Application_GetDrawingsCount()
        {
            return SoldaVio.ApplicationIE.GetDrawingsCount();
        }

        /// <summary>
        /// Pairs with Application_GetDrawingsCount: a caller walks iDrawing across that count and
        /// gets each name plus whether it is the current drawing. The index base, and what happens
        /// outside the range, are decided by ApplicationIE.
        /// </summary>
        public void Application_GetDrawingName(int iDrawing, out string sName, out bool bCurrent)
        {
            SoldaVio.ApplicationIE.GetDrawingName(iDrawing, out sName, out bCurrent);
        }

        /// <summary>
        /// Looks up by name rather than by index, so a caller can check for a drawing before
        /// opening a session on it.
        /// </summary>
        public bool Application_HasDrawing(string sName)
        {
            return SoldaVio.ApplicationIE.HasDrawing(sName);
        }

        /// <summary>
        /// Both answers come back through out parameters, so a caller can tell "no active AutoCAD"
        /// apart from "AutoCAD without Civil 3D support" in one call.
        /// </summary>
        public void Application_IsAcadApplicationActive(out bool bActive, out bool bAeccSupport)
        {
            SoldaVio.ApplicationIE.IsAcadApplicationActive(out bActive, out bAeccSupport);
        }

        public void Application_SetTopmost()
        {
            SoldaVio.ApplicationIE.SetTopmost();
        }

        /// <summary>
        /// Returned as Int64 so the window handle fits whatever its size in the process, with
        /// nothing cut off when it crosses COM.
        /// </summary>
        public Int64 Application_GetWindowHandle()
        {
            return SoldaVio.ApplicationIE.GetWindowHandle();
        }

        // Session methods

        public int Session_Open(string documentName)
        {
            // The returned int is the hSession that the session, settings and drawing methods
            // below take; this class does not check it, so an unknown handle goes on to the
            // wrapper as it is.
            return CSelvatroCivil3DSessionWrapper.Session_Open(documentName);
        }

        public void Session_Close(int hSession)
        {
            CSelvatroCivil3DSessionWrapper.Session_Close(hSession);
        }

        /// <summary>
        /// Document lock and transaction each have separate open and close calls; nothing here
        /// pairs them or enforces an order, so the caller must close whatever it opened on the same
        /// hSession.
        /// </summary>
        public void Session_OpenDocumentLock(int hSession)
        {
            CSelvatroCivil3DSessionWrapper.Session_OpenDocumentLock(hSession);
        }

        public void Session_CloseDocumentLock(int hSession)
        {
            CSelvatroCivil3DSessionWrapper.Session_CloseDocumentLock(hSession);
        }

        /// <summary>
        /// A transaction opened here stays open across any number of create and get calls until
        /// Session_CloseTransaction is called with the same handle.
        /// </summary>
        public void Session_OpenTransaction(int hSession)
        {
            CSelvatroCivil3DSessionWrapper.Session_OpenTransaction(hSession);
        }

        public void Session_CloseTransaction(int hSession)
        {
            CSelvatroCivil3DSessionWrapper.Session_CloseTransaction(hSession);
        }

        // Settings methods

        public void Settings_SetDistanceUnits(int hSession, int units)
        {
            // units is an int code passed on unchecked; which codes are valid is up to the
            // settings wrapper.
            CSelvatroCivil3DSettingsWrapper.Settings_SetDistanceUnits(hSession, units);
        }

        public void Settings_SetAngleUnits(int hSession, int units)
        {
            CSelvatroCivil3DSettingsWrapper.Settings_SetAngleUnits(hSession, units);
        }

        /// <summary>
        /// Text size is a double and goes to the global settings rather than to a single drawing
        /// setting, as the method name shows.
        /// </summary>
        public void GlobalSettings_SetTextSize(int hSession, double text_size)
        {
            CSelvatroCivil3DSettingsWrapper.GlobalSettings_SetTextSize(hSession, text_size);
        }

        /// <summary>
        /// The getters answer through out parameters instead of return values, the same shape the
        /// COM interface uses for every read in this class.
        /// </summary>
        public void Settings_GetDistanceUnits(int hSession, out int units)
        {
            CSelvatroCivil3DSettingsWrapper.Settings_GetDistanceUnits(hSession, out units);
        }

        public void Settings_GetAngleUnits(int hSession, out int units)
        {
            CSelvatroCivil3DSettingsWrapper.Settings_GetAngleUnits(hSession, out units);
        }

        // Point methods

        public Int64 AeccPoint_Create(int hSession, string point_name, string layer_name, string description, double n, double e, double h)
        {
            // The plain form takes only name, layer, description and n, e, h; the _2 form at the
            // next method calls an overload of the same export method that adds colour and style.
            return CSelvatroCivil3DExportWrapper.AeccPoint_Create(hSession, point_name, layer_name, description, n, e, h);
        }

        public Int64 AeccPoint_Create_2(int hSession, string point_name, string layer_name, string description, double n, double e, double h, int color, int style)
        {
            return CSelvatroCivil3DExportWrapper.AeccPoint_Create(hSession, point_name, layer_name, description, n, e, h, color, style);
        }

        public void AeccPoint_SetColor(int hSession, Int64 id, int color)
        {
            // hSession is not used by this method, by SetStyle or by GetPointNumberAsString, so
            // the point is found by id alone. SetColor and SetStyle get the id as its decimal
            // text, for example 4021 becomes "4021", while GetPointNumberAsString gets the Int64
            // itself.
            QuariTra.AeccPointIE.SetColor(id.ToString(), color);
        }

        public void AeccPoint_SetStyle(int hSession, Int64 id, int style)
        {
            QuariTra.AeccPointIE.SetStyle(id.ToString(), style);
        }

        public string AeccPoint_GetPointNumberAsString(int hSession, Int64 id)
        {
            return QuariTra.AeccPointIE.GetPointNumberAsString(id);
        }

        public void AeccPoint_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            // The caller iterates this enumerator and passes each value as the handle argument of
            // AeccPoint_Get.
            array = CSelvatroCivil3DImportWrapper.AeccPoint_GetObjectIdCollection(hSession);
        }

        public void AeccPoint_Get(int hSession, Int64 handle, out string name, out string layer_name, out double n, out double e, out double h)
        {
            CSelvatroCivil3DImportWrapper.AeccPoint_Get(hSession, handle, out name, out layer_name, out n, out e, out h);
        }

        /// <summary>
        /// Unlike AeccPoint_Create, this takes no point name or description, only a layer and n, e,
        /// h.
        /// </summary>
        public Int64 Point_Create(int hSession, string layer_name, double n, double e, double h)
        {
            return CSelvatroCivil3DExportWrapper.Point_Create(hSession, layer_name, n, e, h);
        }

        /// <summary>
        /// Same enumerate-then-Get pattern as the Civil 3D points, but through the import wrapper's
        /// separate Point_ methods.
        /// </summary>
        public void Point_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = CSelvatroCivil3DImportWrapper.Point_GetObjectIdCollection(hSession);
        }

        public void Point_Get(int hSession, Int64 handle, out string name, out string layer_name, out double n, out double e, out double h)
        {
            CSelvatroCivil3DImportWrapper.Point_Get(hSession, handle, out name, out layer_name, out n, out e, out h);
        }

        // Point block methods

        public Int64 CarlsonPointBlock_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, string elevation, string code_record)
        {
            // The height comes in twice: as the double h and as the string elevation, each passed
            // on unchanged next to code_name and code_record.
            return CSelvatroCivil3DExportWrapper.CarlsonPointBlock_Create(hSession, name, layer_name, code_name, n, e, h, elevation, code_record);
        }

        public void CarlsonPointBlock_CreateDefinitions(int hSession)
        {
            // Builds the block definitions for a whole session in one call, apart from inserting
            // any single block.
            CSelvatroCivil3DExportWrapper.CarlsonPointBlock_CreateDefinitions(hSession);
        }

        public Int64 TopsurvPointBlock_Create(int hSession, string name, string layer_name, double n, double e, double h)
        {
            return CSelvatroCivil3DExportWrapper.TopsurvPointBlock_Create(hSession, name, layer_name, n, e, h);
        }

        /// <summary>
        /// symbol_color and symbol_type are ints passed through unchecked;
        /// PointSymbol_CreateDefinitions below sets up the definitions per session, as the Carlson
        /// blocks do.
        /// </summary>
        public Int64 PointSymbol_Create(int hSession, string name, string code_name, double n, double e, double h, int symbol_color, int symbol_type)
        {
            return CSelvatroCivil3DExportWrapper.PointSymbol_Create(hSession, name, code_name, n, e, h, symbol_color, symbol_type);
        }

        public void PointSymbol_CreateDefinitions(int hSession)
        {
            CSelvatroCivil3DExportWrapper.PointSymbol_CreateDefinitions(hSession);
        }

        public void PointStyle_CreateDefinitions(int hSession)
        {
            CSelvatroCivil3DExportWrapper.PointStyle_CreateDefinitions(hSession);
        }

        // Polyline methods

        public Int64 Polyline_Create(int hSession, string name, string layer_name, string code_name, bool use3d)
        {
            // use3d chooses the kind of polyline; the _2 form calls the export overload that also
            // takes colour, style and width as ints.
            return CSelvatroCivil3DExportWrapper.Polyline_Create(hSession, name, layer_name, code_name, use3d);
        }

        public Int64 Polyline_Create_2(int hSession, string name, string layer_name, string code_name, int color, int style, int width, bool use3d)
        {
            return CSelvatroCivil3DExportWrapper.Polyline_Create(hSession, name, layer_name, code_name, color, style, width, use3d);
        }

        public Int64 Polyline_AddPoint(int hSession, long id, double n, double e, double h, double bulge)
        {
            // id is the value a Polyline_Create call returned; each call adds one vertex at n, e,
            // h with its bulge passed unchanged, and returns the wrapper's result.
            return CSelvatroCivil3DExportWrapper.Polyline_AddPoint(hSession, id, n, e, h, bulge);
        }

        /// <summary>
        /// The three setters change one property of an existing polyline by id, so a polyline made
        /// with the plain creator can get colour, style and width afterwards.
        /// </summary>
        public void Polyline_SetColor(int hSession, long id, int color)
        {
            CSelvatroCivil3DExportWrapper.Polyline_SetColor(hSession, id, color);
        }

        public void Polyline_SetStyle(int hSession, long id, int style)
        {
            CSelvatroCivil3DExportWrapper.Polyline_SetStyle(hSession, id, style);
        }

        public void Polyline_SetWidth(int hSession, long id, int width)
        {
            CSelvatroCivil3DExportWrapper.Polyline_SetWidth(hSession, id, width);
        }

        public void Polyline_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            // Reading a polyline takes three steps: enumerate the ids, call Polyline_Get for each,
            // then call Polyline_GetPoint for each vertex.
            array = CSelvatroCivil3DImportWrapper.Polyline_GetObjectIdCollection(hSession);
        }

        public void Polyline_Get(int hSession, Int64 handle, out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool is_closed, out int point_count)
        {
            // point_count gives how many vertices to read, and is3d is the value the caller should
            // pass back into Polyline_GetPoint.
            CSelvatroCivil3DImportWrapper.Polyline_Get(hSession, handle, out name, out layer_name, out color, out style, out width, out is3d, out is_closed, out point_count);
        }

        public void Polyline_GetPoint(int hSession, Int64 id, int point_id, bool is3d, out double n, out double e, out double h, out double bulge)
        {
            // point_id walks the vertices counted by Polyline_Get; each call gives one vertex with
            // its bulge.
            CSelvatroCivil3DImportWrapper.Polyline_GetPoint(hSession, id, point_id, is3d, out n, out e, out h, out bulge);
        }

        public void Line_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            // Lines have no creator here and no vertex loop: Line_Get returns both end points and
            // the style values in one call.
            array = CSelvatroCivil3DImportWrapper.Line_GetObjectIdCollection(hSession);
        }

        public void Line_Get(int hSession, Int64 id, out string name, out string layer_name, out double start_n, out double start_e, out double start_h, out double end_n, out double end_e, out double end_h, out int color, out int style, out int width)
        {
            CSelvatroCivil3DImportWrapper.Line_Get(hSession, id, out name, out layer_name, out start_n, out start_e, out start_h, out end_n, out end_e, out end_h, out color, out style, out width);
        }

        // Arc methods

        public Int64 Arc_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle)
        {
            // radius and both angles are passed unchanged; the overload below adds colour, style
            // and width and goes to the matching export overload.
            return CSelvatroCivil3DExportWrapper.Arc_Create(hSession, name, layer_name, code_name, n, e, h, radius, startAngle, endAngle);
        }

        public Int64 Arc_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width)
        {
            return CSelvatroCivil3DExportWrapper.Arc_Create(hSession, name, layer_name, code_name, n, e, h, radius, startAngle, endAngle, color, style, width);
        }

        public void Arc_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = CSelvatroCivil3DImportWrapper.Arc_GetObjectIdCollection(hSession);
        }

        public void Arc_Get(int hSession, Int64 id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h, out double start_angle, out double end_angle, out double radius, out int color, out int style, out int width)
        {
            // The outputs list the centre, then start_angle and end_angle, then radius, unlike the
            // creators, which take radius before the angles; keep the order straight when mapping
            // values.
            CSelvatroCivil3DImportWrapper.Arc_Get(hSession, id, out name, out layer_name, out center_n, out center_e, out center_h, out start_angle, out end_angle, out radius, out color, out style, out width);
        }

        // Circle methods

        public Int64 Circle_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius)
        {
            // Same scheme as the arcs: centre n, e, h and radius, with an overload adding colour,
            // style and width.
            return CSelvatroCivil3DExportWrapper.Circle_Create(hSession, name, layer_name, code_name, n, e, h, radius);
        }

        public Int64 Circle_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, int color, int style, int width)
        {
            return CSelvatroCivil3DExportWrapper.Circle_Create(hSession, name, layer_name, code_name, n, e, h, radius, color, style, width);
        }

        public void Circle_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = CSelvatroCivil3DImportWrapper.Circle_GetObjectIdCollection(hSession);
        }

        public void Circle_Get(int hSession, Int64 id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h, out double radius, out int color, out int style, out int width)
        {
            // Returns the centre, radius and style values in one call, with no per-vertex reads.
            CSelvatroCivil3DImportWrapper.Circle_Get(hSession, id, out name, out layer_name, out center_n, out center_e, out center_h, out radius, out color, out style, out width);
        }

        // Topsurv block methods

        public Int64 TopsurvPolylineBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, int color, int style, int width, bool use3d, out Int64 hLine)
        {
            // Each Topsurv block creator gives back two handles, the return value and hLine, both
            // set by the export wrapper.
            return CSelvatroCivil3DExportWrapper.TopsurvPolylineBlock_Create(hSession, name, layer_name, n, e, h, color, style, width, use3d, out hLine);
        }

        public Int64 TopsurvArcBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width, out Int64 hLine)
        {
            return CSelvatroCivil3DExportWrapper.TopsurvArcBlock_Create(hSession, name, layer_name, n, e, h, radius, startAngle, endAngle, color, style, width, out hLine);
        }

        public Int64 TopsurvCircleBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, double radius, int color, int style, int width, out Int64 hLine)
        {
            return CSelvatroCivil3DExportWrapper.TopsurvCircleBlock_Create(hSession, name, layer_name, n, e, h, radius, color, style, width, out hLine);
        }

        // Layer methods

        public Int64 Layer_Create(int hSession, string name)
        {
            // The _2 form calls the export overload that also takes the colour, line, point-symbol
            // and area-fill codes as ints.
            return CSelvatroCivil3DExportWrapper.Layer_Create(hSession, name);
        }

        public Int64 Layer_Create_2(int hSession, string name, int color, int line_style, int line_width, int point_symbol, int area_fill_style, int area_transparency)
        {
            return CSelvatroCivil3DExportWrapper.Layer_Create(hSession, name, color, line_style, line_width, point_symbol, area_fill_style, area_transparency);
        }

        public void Layer_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = CSelvatroCivil3DImportWrapper.Layer_GetObjectIdCollection(hSession);
        }

        public void Layer_Get(int hSession, Int64 layer_id, out string name, out int color, out int line_style, out int line_width, out int point_symbol, out int area_fill_style, out int area_transparency, out bool is_hidden)
        {
            // is_hidden is read back here but has no counterpart among the creators' inputs.
            CSelvatroCivil3DImportWrapper.Layer_Get(hSession, layer_id, out name, out color, out line_style, out line_width, out point_symbol, out area_fill_style, out area_transparency, out is_hidden);
        }

        // Surface methods

        public Int64 Surface_Create(int hSession, string name, string layer_name)
        {
            return CSelvatroCivil3DExportWrapper.Surface_Create(hSession, name, layer_name);
        }

        /// <summary>
        /// The points to add are named by two strings, pt_first and pt_last, not by numbers or
        /// handles; the wrapper decides how it reads them.
        /// </summary>
        public void Surface_AddPoints(int hSession, Int64 id, string pt_first, string pt_last)
        {
            CSelvatroCivil3DExportWrapper.Surface_AddPoints(hSession, id, pt_first, pt_last);
        }

        public void Surface_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = CSelvatroCivil3DImportWrapper.Surface_GetObjectIdCollection(hSession);
        }

        public void Surface_Get(int hSession, Int64 id, out string name, out string layer_name, out int vertex_count)
        {
            // vertex_count tells how many times to call Surface_GetVertex for this surface.
            CSelvatroCivil3DImportWrapper.Surface_Get(hSession, id, out name, out layer_name, out vertex_count);
        }

        public void Surface_GetVertex(int hSession, Int64 id, int vertex_id, out double n, out double e, out double h)
        {
            // vertex_id is an int here, while Face3D_GetVertex takes a short.
            CSelvatroCivil3DImportWrapper.Surface_GetVertex(hSession, id, vertex_id, out n, out e, out h);
        }

        // 3D mesh methods

        public Int64 PolyFaceMesh_Create(int hSession, string layer_name)
        {
            // A mesh is built in order: create it, add vertices to the returned mesh_id, then add
            // faces that refer to those vertices.
            return CSelvatroCivil3DExportWrapper.PolyFaceMesh_Create(hSession, layer_name);
        }

        public Int64 PolyFaceMesh_AddVertex(int hSession, Int64 mesh_id, double n, double e, double h)
        {
            return CSelvatroCivil3DExportWrapper.PolyFaceMesh_AddVertex(hSession, mesh_id, n, e, h);
        }

        public Int64 PolyFaceMesh_AddTriangle(int hSession, Int64 mesh_id, short v0, short v1, short v2, short v3)
        {
            // Although named for triangles, a face takes four short vertex indexes, which caps any
            // index at 32767.
            return CSelvatroCivil3DExportWrapper.PolyFaceMesh_AddTriangle(hSession, mesh_id, v0, v1, v2, v3);
        }

        public void PolyFaceMesh_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = CSelvatroCivil3DImportWrapper.PolyFaceMesh_GetObjectIdCollection(hSession);
        }

        public void PolyFaceMesh_Get(int hSession, Int64 mesh_id, out string name, out string layer_name, out int vertex_count, out int face_count)
        {
            // vertex_count and face_count bound the vertex_id and face_id loops of the two reads
            // below.
            CSelvatroCivil3DImportWrapper.PolyFaceMesh_Get(hSession, mesh_id, out name, out layer_name, out vertex_count, out face_count);
        }

        public void PolyFaceMesh_GetVertex(int hSession, Int64 mesh_id, int vertex_id, out double n, out double e, out double h)
        {
            CSelvatroCivil3DImportWrapper.PolyFaceMesh_GetVertex(hSession, mesh_id, vertex_id, out n, out e, out h);
        }

        public void PolyFaceMesh_GetFace(int hSession, Int64 mesh_id, int face_id, out short v0, out short v1, out short v2, out short v3)
        {
            // Returns the same four shorts that PolyFaceMesh_AddTriangle takes.
            CSelvatroCivil3DImportWrapper.PolyFaceMesh_GetFace(hSession, mesh_id, face_id, out v0, out v1, out v2, out v3);
        }

        // 3D face methods

        public void Face3D_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = CSelvatroCivil3DImportWrapper.Face3D_GetObjectIdCollection(hSession);
        }

        public void Face3D_Get(int hSession, Int64 face_id, out string name, out string layer_name)
        {
            // Gives only name and layer; corner positions come one at a time from
            // Face3D_GetVertex.
            CSelvatroCivil3DImportWrapper.Face3D_Get(hSession, face_id, out name, out layer_name);
        }

        public void Face3D_GetVertex(int hSession, Int64 face_id, short vertex_id, out double n, out double e, out double h)
        {
            CSelvatroCivil3DImportWrapper.Face3D_GetVertex(hSession, face_id, vertex_id, out n, out e, out h);
        }

        // Alignment methods: the plugin has none; they go through the roadway application
        // that the session fetched

        public Int64 Alignment_Create(int hSession, string name, string layer_name)
        {
            // The lambda holds name and layer_name and adds the alignment to whatever document
            // CreateOnRoadway passes it, returning the new object's int ObjectID.
            return CreateOnRoadway(hSession, "Alignment_Create", doc => doc.Alignments.Add(name, layer_name).ObjectID);
        }

        public Int64 Corridor_Create(int hSession, string name, string layer_name)
        {
            // The same route as Alignment_Create, adding to the document's Corridors instead; the
            // method name string is used only in the failure trace.
            return CreateOnRoadway(hSession, "Corridor_Create", doc => doc.Corridors.Add(name, layer_name).ObjectID);
        }

        // Attributes methods

        public Int64 Attributes_CreateAttributeDefinition(int hSession, Int64 hBlock, string attr_name, string tag_name, string attr_value, double n, double e, double h, string layer_name, int nAttr, bool bVisible)
        {
            // nAttr and bVisible are passed on unchanged with the block handle and position.
            return CSelvatroCivil3DExportWrapper.Attributes_CreateAttributeDefinition(hSession, hBlock, attr_name, tag_name, attr_value, n, e, h, layer_name, nAttr, bVisible);
        }

        public Int64 Attributes_CreateAttribute(int hSession, Int64 hBlockReference, Int64 hAttributeDefinition, string attr_tag, string attr_value, double n, double e, double h)
        {
            // Ties a new attribute to a block reference and to an attribute definition, both given
            // as handles.
            return CSelvatroCivil3DExportWrapper.Attributes_CreateAttribute(hSession, hBlockReference, hAttributeDefinition, attr_tag, attr_value, n, e, h);
        }

        // Text methods

        public Int64 Text_Write(int hSession, string layer_name, string text, double n, double e, double h, int nPos)
        {
            // nPos is an int code passed through; its meaning is up to the export wrapper.
            return CSelvatroCivil3DExportWrapper.Text_Write(hSession, layer_name, text, n, e, h, nPos);
        }

        public void Text_WriteInfoText(int hSession, string name, string elevation, string codestyle, string attributes, double n, double e, double h)
        {
            // Unlike Text_Write, this returns nothing, so the caller gets no handle for the
            // written info text.
            CSelvatroCivil3DExportWrapper.Text_WriteInfoText(hSession, name, elevation, codestyle, attributes, n, e, h);
        }

        // Utility methods

        public Int64 Utility_GetBlockIdFromBlockReference(int hSession, Int64 hBlockReference)
        {
            // Turns a block reference handle into its block's id through the export wrapper.
            return CSelvatroCivil3DExportWrapper.Utility_GetBlockIdFromBlockReference(hSession, hBlockReference);
        }

        public void Utility_Regen(int hSession)
        {
            // Regenerates the drawing of the session; it returns nothing.
            CSelvatroCivil3DExportWrapper.Utility_Regen(hSession);
        }

        /// <summary>
        /// Adds through the roadway application of the session to the active drawing, as the
        /// Civil 3D point methods do; returns the new object's handle, or 0 when that fails.
        /// </summary>
        private static Int64 CreateOnRoadway(int hSession, string method, Func<AeccRoadwayDocument, int> add)
        {
            // The try wraps both the session lookup and the add, so an unknown handle, a session
            // without a roadway application, or a failing Add all reach the catch and end in 0.
            try
            {
                // The roadway application is read from the session on every call, so it always
                // follows whatever the session holds at that moment.
                AeccRoadwayApplication road_app = SelvaRel.Civil3DSessions.GetSession(hSession).CurrentRoadApplication;

                // The lambda returns an int ObjectID, which ObjectIdToHandle turns into the Int64
                // handle the COM caller gets, the same kind of value the other creators return.
                return WelneNix.AeccDatabaseServices.ObjectIdToHandle(add(road_app.ActiveDocument));
            }
            catch (System.Exception ex)
            {
                // The trace text starts with the method name passed in, for example
                // "Corridor_Create failed: " followed by the exception's message.
                AlnoTro.Trace.Message(method + " failed: " + ex.Message);
            }

            // 0 is the only failure signal; callers of Alignment_Create and Corridor_Create get no
            // exception, so they must check for 0.
            return 0;
        }
    }
}
