/*
 * Every member passes the integer session handle on unchanged, and the AlnoTro callees use it to
 * find the session's database, transaction and caches, so all calls that belong together must use
 * the same handle. The members fall into three groups. CreateDefinitions calls prepare shared
 * session state that later Create calls read. Create calls return a long produced by the callee;
 * in the point symbol and polyline block code shown it is a database handle. GetObjectIdCollection
 * calls return lists whose entries feed the matching Get calls. Callers must keep that order:
 * define before create, collect before get. A failed call does not stop the caller's sequence, so
 * later calls still run after an earlier one has failed.
 */
using System;
using System.Collections;
using System.EnterpriseServices;

namespace SelvaRel
{
    /// <summary>
    /// The import/export component of both plug-in builds: each member forwards to the AlnoTro class
    /// of its name, and traces and swallows what that throws, returning 0, null or an empty string
    /// and leaving the out values at 0, false or empty. The 2012 and 2013 components derive from it
    /// and carry the COM identity.
    /// </summary>
    public abstract class CSelvatroToCivil3DImportExportPluginImpl : ServicedComponent, ISelvatroToCivil3DImportExportPlugin
    {
        /// <summary>
        /// A 0 result covers every exception thrown below, so the return value alone does not say
        /// why the call failed.
        /// </summary>
        public long Point_Create(int hSession, string layer_name, double n, double e, double h)
        {
            try
            {
                return AlnoTro.Point.Create(hSession, layer_name, n, e, h);
            }
            catch (Exception ex)
            {
                // Trace.Message receives the exception object itself, so its type and stack come
                // from the failing callee, not from this wrapper.
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public void Point_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h)
        {
            // The outputs are preset because C# requires every out parameter to be assigned on
            // each path, and the catch path assigns none of them itself.
            name = string.Empty;
            layer_name = string.Empty;
            n = 0;
            e = 0;
            h = 0;
            try
            {
                // Out arguments are passed by reference, so any output the callee wrote before it
                // threw stays in the caller's variable in place of the preset value.
                AlnoTro.Point.Get(hSession, handle, out name, out layer_name, out n, out e, out h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public ArrayList Point_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.Point.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            // Null marks a failure here, so callers should test the result before iterating it.
            return null;
        }

        public long Polyline_Create(int hSession, string name, string layer_name, string code_name, bool use3d)
        {
            try
            {
                return AlnoTro.Polyline.Create(hSession, name, layer_name, code_name, use3d);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        /// <summary>
        /// Takes the same arguments as the overload above plus color, style and width, all passed
        /// through unchanged.
        /// </summary>
        public long Polyline_Create(int hSession, string name, string layer_name, string code_name, int color, int style, int width, bool use3d)
        {
            try
            {
                return AlnoTro.Polyline.Create(hSession, name, layer_name, code_name, color, style, width, use3d);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        /// <summary>
        /// No coordinate or bulge value is range-checked here, so bad input shows up only as a
        /// traced exception and a 0 result.
        /// </summary>
        public long Polyline_AddPoint(int hSession, long id, double n, double e, double h, double bulge)
        {
            try
            {
                return AlnoTro.Polyline.AddPoint(hSession, id, n, e, h, bulge);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        /// <summary>
        /// The setters return nothing, so a failure shows up only in the trace. Whatever the callee
        /// changed before it threw stays in place, because this wrapper does not abort the session
        /// transaction.
        /// </summary>
        public void Polyline_SetColor(int hSession, long id, int color)
        {
            try
            {
                AlnoTro.Polyline.SetColor(hSession, id, color);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Takes the same path as Polyline_SetColor: a style value that fails below is traced and
        /// the call returns without a result.
        /// </summary>
        public void Polyline_SetStyle(int hSession, long id, int style)
        {
            try
            {
                AlnoTro.Polyline.SetStyle(hSession, id, style);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Any width value reaches the callee unchecked; a failure is visible only through the
        /// trace.
        /// </summary>
        public void Polyline_SetWidth(int hSession, long id, int width)
        {
            try
            {
                AlnoTro.Polyline.SetWidth(hSession, id, width);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Null means the collection call threw, not that the drawing has no polylines.
        /// </summary>
        public ArrayList Polyline_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.Polyline.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        public void Polyline_Get(int hSession, long handle, out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool isClosed, out int point_count)
        {
            // When the call fails, is3d and isClosed read false and point_count reads 0, so a
            // caller that loops Polyline_GetPoint up to point_count makes no calls.
            name = string.Empty;
            layer_name = string.Empty;
            color = 0;
            style = 0;
            width = 0;
            is3d = false;
            isClosed = false;
            point_count = 0;
            try
            {
                AlnoTro.Polyline.Get(hSession, handle, out name, out layer_name, out color, out style, out width, out is3d, out isClosed, out point_count);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// is3d is an input that is forwarded as given; it is not checked against what Polyline_Get
        /// reported for the same handle.
        /// </summary>
        public void Polyline_GetPoint(int hSession, long handle, int point_id, bool is3d, out double n, out double e, out double h, out double bulge)
        {
            n = 0;
            e = 0;
            h = 0;
            bulge = 0;
            try
            {
                AlnoTro.Polyline.GetPoint(hSession, handle, point_id, is3d, out n, out e, out h, out bulge);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long Arc_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle)
        {
            try
            {
                return AlnoTro.Arc.Create(hSession, name, layer_name, code_name, n, e, h, radius, startAngle, endAngle);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        /// <summary>
        /// Adds color, style and width to the arguments of the overload above and forwards them
        /// unchanged.
        /// </summary>
        public long Arc_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width)
        {
            try
            {
                return AlnoTro.Arc.Create(hSession, name, layer_name, code_name, n, e, h, radius, startAngle, endAngle, color, style, width);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public ArrayList Arc_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.Arc.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        /// <summary>
        /// All eleven outputs are preset, so a failed lookup reads as an empty, uncoloured arc of
        /// radius 0 centred at the origin.
        /// </summary>
        public void Arc_Get(int hSession, long id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h, out double start_angle, out double end_angle, out double radius, out int color, out int style, out int width)
        {
            name = string.Empty;
            layer_name = string.Empty;
            center_n = 0;
            center_e = 0;
            center_h = 0;
            start_angle = 0;
            end_angle = 0;
            radius = 0;
            color = 0;
            style = 0;
            width = 0;
            try
            {
                AlnoTro.Arc.Get(hSession, id, out name, out layer_name, out center_n, out center_e, out center_h, out start_angle, out end_angle, out radius, out color, out style, out width);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long Circle_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius)
        {
            try
            {
                return AlnoTro.Circle.Create(hSession, name, layer_name, code_name, n, e, h, radius);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        /// <summary>
        /// Same as the overload above with color, style and width added; a failure gives 0 for both
        /// overloads.
        /// </summary>
        public long Circle_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, int color, int style, int width)
        {
            try
            {
                return AlnoTro.Circle.Create(hSession, name, layer_name, code_name, n, e, h, radius, color, style, width);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public ArrayList Circle_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.Circle.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        /// <summary>
        /// On failure the outputs describe a circle of radius 0 at the origin, which a caller may
        /// need to tell apart from real data by checking the trace.
        /// </summary>
        public void Circle_Get(int hSession, long id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h, out double radius, out int color, out int style, out int width)
        {
            name = string.Empty;
            layer_name = string.Empty;
            center_n = 0;
            center_e = 0;
            center_h = 0;
            radius = 0;
            color = 0;
            style = 0;
            width = 0;
            try
            {
                AlnoTro.Circle.Get(hSession, id, out name, out layer_name, out center_n, out center_e, out center_h, out radius, out color, out style, out width);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Each call clears the session's line cache and refills it from model space and from lines
        /// one level inside block references, so indices from an earlier call are no longer valid.
        /// For example, two model-space lines plus one block reference holding three lines yield
        /// five indices, 0 through 4. A drawing with no lines yields an empty ArrayList; null comes
        /// only from the catch below.
        /// </summary>
        public ArrayList Line_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.Line.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                // If the scan throws after the cache has been cleared, the cache keeps only the
                // lines added before the exception, while the caller gets null.
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        /// <summary>
        /// id is an index into the cache filled by the latest Line_GetObjectIdCollection, not a
        /// database handle. An index past the end, or a negative one, makes the cache's list
        /// indexer throw before any output is written, so every output stays at its preset value.
        /// </summary>
        public void Line_Get(int hSession, long id, out string name, out string layer_name, out double start_n, out double start_e, out double start_h, out double end_n, out double end_e, out double end_h, out int color, out int style, out int width)
        {
            name = string.Empty;
            layer_name = string.Empty;
            start_n = 0;
            start_e = 0;
            start_h = 0;
            end_n = 0;
            end_e = 0;
            end_h = 0;
            color = 0;
            style = 0;
            width = 0;
            try
            {
                // On success, name comes back empty and style and width as 0, because the cached
                // line representation fixes them so. North and east are the Y and X of the points
                // after the block transform.
                AlnoTro.Line.Get(hSession, id, out name, out layer_name, out start_n, out start_e, out start_h, out end_n, out end_e, out end_h, out color, out style, out width);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long Layer_Create(int hSession, string name)
        {
            try
            {
                return AlnoTro.Layer.Create(hSession, name);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        /// <summary>
        /// Forwards the six style values unchanged; the shorter overload above passes only the
        /// name.
        /// </summary>
        public long Layer_Create(int hSession, string name, int color, int line_style, int line_width, int point_symbol, int area_fill_style, int area_transparency)
        {
            try
            {
                return AlnoTro.Layer.Create(hSession, name, color, line_style, line_width, point_symbol, area_fill_style, area_transparency);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public ArrayList Layer_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.Layer.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        /// <summary>
        /// is_hidden reads false after a failure, the same value a visible layer would give.
        /// </summary>
        public void Layer_Get(int hSession, long layer_id, out string name, out int color, out int line_style, out int line_width, out int point_symbol, out int area_fill_style, out int area_transparency, out bool is_hidden)
        {
            name = string.Empty;
            color = 0;
            line_style = 0;
            line_width = 0;
            point_symbol = 0;
            area_fill_style = 0;
            area_transparency = 0;
            is_hidden = false;
            try
            {
                AlnoTro.Layer.Get(hSession, layer_id, out name, out color, out line_style, out line_width, out point_symbol, out area_fill_style, out area_transparency, out is_hidden);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long Surface_Create(int hSession, string name, string layer_name)
        {
            try
            {
                // TinSurface.Create takes two further string arguments, which this member always
                // fills with empty strings.
                return AlnoTro.TinSurface.Create(hSession, name, layer_name, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public void Surface_AddPoints(int hSession, long surface_id, string pt_number_first, string pt_number_last)
        {
            try
            {
                // The first and last point numbers are forwarded as strings, without parsing or
                // ordering checks here.
                AlnoTro.TinSurface.AddPoints(hSession, surface_id, pt_number_first, pt_number_last);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// A null result means failure; any non-null list comes from the callee unchanged.
        /// </summary>
        public ArrayList Surface_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.TinSurface.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        public void Surface_Get(int hSession, long face_id, out string name, out string layer_name, out int vertex_count)
        {
            // A failed lookup gives vertex_count 0, so a caller that loops Surface_GetVertex up to
            // vertex_count makes no calls.
            name = string.Empty;
            layer_name = string.Empty;
            vertex_count = 0;
            try
            {
                AlnoTro.TinSurface.Get(hSession, face_id, out name, out layer_name, out vertex_count);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void Surface_GetVertex(int hSession, long face_id, int vertex_id, out double n, out double e, out double h)
        {
            n = 0;
            e = 0;
            h = 0;
            try
            {
                AlnoTro.TinSurface.GetVertex(hSession, face_id, vertex_id, out n, out e, out h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long PolyFaceMesh_Create(int hSession, string layer_name)
        {
            try
            {
                // The returned id is what PolyFaceMesh_AddVertex, AddTriangle and the getters take
                // as mesh_id; the wrapper keeps no mesh state of its own.
                return AlnoTro.PolyFaceMesh.Create(hSession, layer_name);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long PolyFaceMesh_AddVertex(int hSession, long mesh_id, double n, double e, double h)
        {
            try
            {
                // The long from the callee is returned as is; 0 is also what the catch path
                // returns.
                return AlnoTro.PolyFaceMesh.AddVertex(hSession, mesh_id, n, e, h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long PolyFaceMesh_AddTriangle(int hSession, long mesh_id, short v0, short v1, short v2, short v3)
        {
            try
            {
                // All four short indices are forwarded in order; they are not checked against the
                // number of vertices added so far.
                return AlnoTro.PolyFaceMesh.AddTriangle(hSession, mesh_id, v0, v1, v2, v3);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public ArrayList PolyFaceMesh_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.PolyFaceMesh.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        public void PolyFaceMesh_Get(int hSession, long mesh_id, out string name, out string layer_name, out int vertex_count, out int face_count)
        {
            // A failure gives zero vertex and face counts, so loops over GetVertex and GetFace
            // driven by these counts do not run.
            name = string.Empty;
            layer_name = string.Empty;
            vertex_count = 0;
            face_count = 0;
            try
            {
                AlnoTro.PolyFaceMesh.Get(hSession, mesh_id, out name, out layer_name, out vertex_count, out face_count);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void PolyFaceMesh_GetVertex(int hSession, long mesh_id, int vertex_id, out double n, out double e, out double h)
        {
            n = 0;
            e = 0;
            h = 0;
            try
            {
                AlnoTro.PolyFaceMesh.GetVertex(hSession, mesh_id, vertex_id, out n, out e, out h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void PolyFaceMesh_GetFace(int hSession, long mesh_id, int face_id, out short v0, out short v1, out short v2, out short v3)
        {
            // All four indices read 0 after a failure.
            v0 = 0;
            v1 = 0;
            v2 = 0;
            v3 = 0;
            try
            {
                AlnoTro.PolyFaceMesh.GetFace(hSession, mesh_id, face_id, out v0, out v1, out v2, out v3);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Null marks failure; it is the list the Face3D getters below are fed from.
        /// </summary>
        public ArrayList Face3D_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.Face3D.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        public void Face3D_Get(int hSession, long face_id, out string name, out string layer_name)
        {
            name = string.Empty;
            layer_name = string.Empty;
            try
            {
                AlnoTro.Face3D.Get(hSession, face_id, out name, out layer_name);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void Face3D_GetVertex(int hSession, long face_id, short vertex_id, out double n, out double e, out double h)
        {
            // vertex_id is a short and is forwarded unchanged; a failure leaves the vertex at the
            // origin.
            n = 0;
            e = 0;
            h = 0;
            try
            {
                AlnoTro.Face3D.GetVertex(hSession, face_id, vertex_id, out n, out e, out h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long TopsurvPointBlock_Create(int hSession, string name, string layer_name, double n, double e, double h)
        {
            try
            {
                // Forwards the name, layer and position unchanged; any failure below gives 0.
                return AlnoTro.TopsurvPointBlock.Create(hSession, name, layer_name, n, e, h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long CarlsonPointBlock_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, string elevation_string, string code_record)
        {
            try
            {
                // elevation_string and code_record are forwarded as given, without formatting
                // here.
                return AlnoTro.CarlsonPointBlock.Create(hSession, name, layer_name, code_name, n, e, h, elevation_string, code_record);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public void CarlsonPointBlock_CreateDefinitions(int hSession)
        {
            try
            {
                // Returns nothing, so a failed definition step is visible only in the trace, and
                // later CarlsonPointBlock_Create calls still run.
                AlnoTro.CarlsonPointBlock.CreateDefinitions(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long AeccPoint_Create(int hSession, string name, string layer_name, string description, double n, double e, double h)
        {
            try
            {
                return AlnoTro.AeccPoint.Create(hSession, name, layer_name, description, n, e, h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long AeccPoint_Create(int hSession, string name, string layer_name, string description, double n, double e, double h, int color, int style)
        {
            try
            {
                // Adds color and style to the arguments of the overload above and forwards them
                // unchanged.
                return AlnoTro.AeccPoint.Create(hSession, name, layer_name, description, n, e, h, color, style);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public void AeccPoint_SetColor(int hSession, long id, int color)
        {
            try
            {
                AlnoTro.AeccPoint.SetColor(hSession, id, color);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void AeccPoint_SetStyle(int hSession, long id, int style)
        {
            try
            {
                AlnoTro.AeccPoint.SetStyle(hSession, id, style);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public string AeccPoint_GetPointNumberAsString(int hSession, long point_id)
        {
            // The failure value is an empty string, not null, so callers can use the result
            // directly, but an empty result may also mean the call threw.
            try
            {
                return AlnoTro.AeccPoint.GetPointNumberAsString(hSession, point_id);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return string.Empty;
        }

        public void AeccPoint_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h)
        {
            name = string.Empty;
            layer_name = string.Empty;
            n = 0;
            e = 0;
            h = 0;
            try
            {
                AlnoTro.AeccPoint.Get(hSession, handle, out name, out layer_name, out n, out e, out h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public ArrayList AeccPoint_GetObjectIdCollection(int hSession)
        {
            try
            {
                return AlnoTro.AeccPoint.GetObjectIdCollection(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        public long Attributes_CreateAttributeDefinition(int hSession, long hBlock, string attr_name, string tag_name, string attr_value, double n, double e, double h, string layer_name, int nAttr, bool bVisible)
        {
            try
            {
                // nAttr, bVisible and the position are passed through unchanged; the attribute
                // definition's handle, or 0, comes back.
                return AlnoTro.Attributes.CreateAttributeDefinition(hSession, hBlock, attr_name, tag_name, attr_value, n, e, h, layer_name, nAttr, bVisible);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long Attributes_CreateAttribute(int hSession, long hBlockReference, long hAttributeDefinition, string attr_tag, string attr_value, double n, double e, double h)
        {
            try
            {
                // Takes the block reference and attribute definition handles as the caller
                // supplies them; nothing here checks that they belong together.
                return AlnoTro.Attributes.CreateAttribute(hSession, hBlockReference, hAttributeDefinition, attr_tag, attr_value, n, e, h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long PointSymbol_Create(int hSession, string name, string code_name, double n, double e, double h, int symbol_color, int symbol_type)
        {
            try
            {
                // PointSymbol_CreateDefinitions must have run in this session first, or the
                // definition lookup throws and this returns 0. A symbol_type outside 0 to 16, or
                // equal to the no-symbol type 15, maps to an empty name that has no definition, so
                // it also returns 0.
                return AlnoTro.PointSymbol.Create(hSession, name, code_name, n, e, h, symbol_color, symbol_type);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public void PointSymbol_CreateDefinitions(int hSession)
        {
            try
            {
                // Each call rebuilds the session's name-to-definition map and adds only the block
                // definitions the drawing lacks, so repeated calls add no duplicate blocks.
                AlnoTro.PointSymbol.CreateDefinitions(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public void PointStyle_CreateDefinitions(int hSession)
        {
            try
            {
                // The point styles are made only once per session, but a label style left null by
                // an earlier failure is tried again on the next call. Failures on single styles
                // are caught inside the callee, so this catch sees only errors raised outside
                // those inner try blocks, such as the session lookup.
                AlnoTro.PointStyle.CreateDefinitions(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long TopsurvPolylineBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, bool use3d, out long hLine)
        {
            // hLine is preset because the callee assigns it only just before returning. If the
            // callee throws earlier, for example when a block with the same name already exists,
            // both the result and hLine stay 0.
            hLine = 0;
            try
            {
                // On success the result is the block reference's handle and hLine is the handle of
                // the polyline inside the block, which has no vertices yet.
                return AlnoTro.TopsurvPolylineBlock.Create(hSession, name, layer_name, n, e, h, use3d, out hLine);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long TopsurvPolylineBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, int color, int style, int width, bool use3d, out long hLine)
        {
            hLine = 0;
            try
            {
                // A negative color, style or width is passed through and becomes ByLayer in the
                // callee. A style whose line type cannot be loaded leaves the default line type in
                // place.
                return AlnoTro.TopsurvPolylineBlock.Create(hSession, name, layer_name, n, e, h, color, style, width, use3d, out hLine);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long TopsurvArcBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width, out long hLine)
        {
            // hLine is preset to 0 so the catch path also assigns it.
            hLine = 0;
            try
            {
                return AlnoTro.TopsurvArcBlock.Create(hSession, name, layer_name, n, e, h, radius, startAngle, endAngle, color, style, width, out hLine);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long TopsurvCircleBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, double radius, int color, int style, int width, out long hLine)
        {
            // As for the arc block, hLine stays 0 unless the callee assigns it before returning.
            hLine = 0;
            try
            {
                return AlnoTro.TopsurvCircleBlock.Create(hSession, name, layer_name, n, e, h, radius, color, style, width, out hLine);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public long Text_Write(int hSession, string layer_name, string text, double n, double e, double h, int nPos)
        {
            try
            {
                // nPos is forwarded unchanged; the callee's long result, or 0 on failure, comes
                // back.
                return AlnoTro.Text.Write(hSession, layer_name, text, n, e, h, nPos);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public void Text_WriteInfoText(int hSession, string name, string elevation, string codestyle, string attributes, double n, double e, double h)
        {
            try
            {
                // The four strings go through as given; nothing is returned, so failures show up
                // only in the trace.
                AlnoTro.Text.WriteInfoText(hSession, name, elevation, codestyle, attributes, n, e, h);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        public long Utility_GetBlockIdFromBlockReference(int hSession, long hBlockReference)
        {
            try
            {
                // Returns 0 when the reference handle cannot be resolved by the callee and it
                // throws.
                return AlnoTro.Utility.GetBlockIdFromBlockReference(hSession, hBlockReference);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return 0;
        }

        public void Utility_Regen(int hSession)
        {
            try
            {
                // Has no result, so callers cannot tell from the call itself whether the
                // regeneration ran.
                AlnoTro.Utility.Regen(hSession);
            }
            catch (Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }
    }
}
