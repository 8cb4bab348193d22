/*
 * Forwards Civil 3D import queries to a COM plugin object that AutoCAD hosts, so callers can list
 * entities by kind and read their properties through plain out parameters. Every method follows
 * the same steps: get the AutoCAD application, ask it for the plugin by a fixed ProgID, cast the
 * result to ISelvatroToCivil3DImportExportPlugin and forward the call with its arguments
 * unchanged. Nothing is cached, so each call repeats the application and plugin lookup. No
 * exception leaves these methods. Errors are logged through Trace.Message, and the caller gets
 * either a null enumerator or the sentinel values assigned before the try. hSession goes through
 * untouched to every plugin call, so the plugin alone decides what it means and whether it is
 * valid.
 */
using System;
using System.Collections;
using Autodesk.AutoCAD.Interop;

namespace PellaNex
{
    using AlnoTro;
    using SelvaRel;
    using Utils = WelneNix.Services;

    /// <summary>
    /// Holds no fields, so every method stands alone and needs no setup call or particular call
    /// order on this class.
    /// </summary>
    public static class CSelvatroCivil3DImportWrapper
    {
        /// <summary>
        /// Reads one point's name, layer and north, east and height coordinates. The NaN defaults
        /// let a caller tell "nothing was read" apart from a real coordinate of 0.0. Test them with
        /// double.IsNaN, because NaN == NaN is false.
        /// </summary>
        public static void Point_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;

            try
            {
                // Fetched anew on every call. A null result skips the plugin entirely and the
                // defaults above are returned.
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    // The same ProgID literal appears in every method of this class, so renaming
                    // the plugin class means editing each copy. A null result leaves the defaults,
                    // and an exception from the lookup goes to the catch.
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        // This is an explicit cast, so an object that does not implement the
                        // interface throws InvalidCastException, which the catch below logs
                        // instead of passing on.
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        // The plugin sets every output (to 0 or empty when its own call fails), so
                        // the defaults assigned above remain only when the plugin cannot be reached.
                        plugin.Point_Get(hSession, handle, out name, out layer_name, out n, out e, out h);
                    }
                }
            
            }
            catch (System.Exception ex)
            {
                // Only the message text is logged, prefixed with the method name. The stack trace
                // is dropped, unlike the methods below that hand the whole exception to
                // Trace.Message.
                string msg = "Point_Get failed: " + ex.Message;
                Trace.Message(msg);
            }
        }

        /// <summary>
        /// Returns an enumerator over the plugin's point id collection, or null when AutoCAD or the
        /// plugin cannot be reached or anything throws, so callers must null-check it before
        /// MoveNext. This is not an iterator block: the plugin call runs at once, inside this try,
        /// and not lazily on the first MoveNext.
        /// </summary>
        public static IEnumerator Point_GetObjectIdCollection(int hSession)
        {
  
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        // If the plugin hands back a null collection, GetEnumerator throws
                        // NullReferenceException. The catch logs it and the method returns null.
                        return plugin.Point_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }
            }
            catch (System.Exception ex)
            {
                string msg = "Point_GetObjectIdCollection failed: " + ex.Message;
                Trace.Message(msg);
            }

            // Every failure path ends here: a null application, a null plugin object, or a caught
            // exception.
            return null;        
        }

        /// <summary>
        /// Has the same signature, defaults and failure behaviour as Point_Get, but forwards to the
        /// plugin's AeccPoint_Get, which is a separate entry point.
        /// </summary>
        public static void AeccPoint_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        // The argument order matches the interface one to one. Swapping two
                        // adjacent doubles would still compile, so edits must keep n, e, h in
                        // place.
                        plugin.AeccPoint_Get(hSession, handle, out name, out layer_name, out n, out e, out h);
                    }
                }

            }
            catch (System.Exception ex)
            {
                string msg = "AeccPoint_Get failed: " + ex.Message;
                Trace.Message(msg);
            }
        }

        /// <summary>
        /// Enumerator over the ids from the plugin's AeccPoint collection, or null on any failure,
        /// as in Point_GetObjectIdCollection.
        /// </summary>
        public static IEnumerator AeccPoint_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.AeccPoint_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }


            }
            catch (System.Exception ex)
            {
                string msg = "AeccPoint_GetObjectIdCollection failed: " + ex.Message;
                Trace.Message(msg);
            }

            return null;        
        }

        /// <summary>
        /// Enumerator over polyline ids, or null on failure. From here on most methods log the
        /// exception object itself rather than a message string with the method name.
        /// </summary>
        public static IEnumerator Polyline_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.Polyline_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }


            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }

            return null;
        }

        /// <summary>
        /// Reads polyline header data: name, layer, colour, style and width codes, the 3D and
        /// closed flags, and the vertex count. These integer and flag defaults are also ordinary
        /// real values, so a failed read looks the same as an open 2D polyline with codes of 0 and
        /// no points.
        /// </summary>
        public static void Polyline_Get(int hSession, long handle, out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool is_closed, out int point_count)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            color = 0;
            style = 0;
            width = 0;
            is3d = false;
            is_closed = false;
            point_count = 0;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        // Ten out arguments in interface order. The three ints and the two bools
                        // sit next to each other, so a reordering here would compile silently.
                        plugin.Polyline_Get(hSession, handle, out name, out layer_name, out color, out style, out width, out is3d, out is_closed, out point_count);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Reads one polyline vertex, selected by point_id. is3d is an input passed straight to the
        /// plugin and is not checked against the flag that Polyline_Get reported. Nothing here
        /// checks point_id against point_count either. bulge defaults to NaN, like the coordinates.
        /// </summary>
        public static void Polyline_GetPoint(int hSession, long handle, int point_id, bool is3d, out double n, out double e, out double h, out double bulge)
        {
            // init output variable's values
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            bulge = double.NaN;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.Polyline_GetPoint(hSession, handle, point_id, is3d, out n, out e, out h, out bulge);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Enumerator over layer ids, or null on failure. Like the point collection methods, it
        /// logs a prefixed message string rather than the exception object.
        /// </summary>
        public static IEnumerator Layer_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.Layer_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }

            }
            catch (System.Exception ex)
            {
                string msg = "Layer_GetObjectIdCollection failed: " + ex.Message;
                Trace.Message(msg);
            }

            return null;
        }

        /// <summary>
        /// Unlike the other getters, this one collects results in locals and assigns its out
        /// parameters once, after the try/catch. That single block at the end meets the C# rule
        /// that every out parameter is assigned before return, on both the normal path and the
        /// catch path. The defaults are an empty name, 0 for every code and false for is_hidden.
        /// </summary>
        public static void Layer_Get(int hSession, long layer_id, out string name, out int color, out int line_style, out int line_width, out int point_symbol, out int area_fill_style, out int area_transparency, out bool is_hidden)
        {
            // init output variable's values
            string outName = string.Empty;
            int outColor = 0;
            int outLineStyle = 0;
            int outLineWidth = 0;
            int outPointSymbol = 0;
            int outAreaFillStyle = 0;
            int outAreaTransparency = 0;
            bool outIsHidden = false;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        // The plugin writes into the locals, not straight into the caller's out
                        // parameters.
                        plugin.Layer_Get(hSession, layer_id, out outName, out outColor, out outLineStyle, out outLineWidth, out outPointSymbol, out outAreaFillStyle, out outAreaTransparency, out outIsHidden);
                    }
                }

            }
            catch (System.Exception ex)
            {
                // The exception object is logged here, while Layer_GetObjectIdCollection logs a
                // message string.
                Trace.Message(ex);
            }

            // Runs after both the normal path and the catch path. Whatever the locals hold at this
            // point is what the caller receives.
            name = outName;
            color = outColor;
            line_style = outLineStyle;
            line_width = outLineWidth;
            point_symbol = outPointSymbol;
            area_fill_style = outAreaFillStyle;
            area_transparency = outAreaTransparency;
            is_hidden = outIsHidden;
        }

        /// <summary>
        /// Enumerator over poly-face mesh ids, or null when AutoCAD or the plugin cannot be reached
        /// or a call throws.
        /// </summary>
        public static IEnumerator PolyFaceMesh_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.PolyFaceMesh_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }


            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }

            return null;
        }

        /// <summary>
        /// Reads a mesh's name, layer and its vertex and face counts. Both counts default to 0, so
        /// a failed read looks like an empty mesh.
        /// </summary>
        public static void PolyFaceMesh_Get(int hSession, long mesh_id, out string name, out string layer_name, out int vertex_count, out int face_count)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            vertex_count = 0;
            face_count = 0;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.PolyFaceMesh_Get(hSession, mesh_id, out name, out layer_name, out vertex_count, out face_count);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Reads one mesh vertex as north, east and height, with NaN defaults. vertex_id is an int
        /// here, while Face3D_GetVertex takes a short. Any range check on the index is left to the
        /// plugin.
        /// </summary>
        public static void PolyFaceMesh_GetVertex(int hSession, long mesh_id, int vertex_id, out double n, out double e, out double h)
        {
            // init output variable's values
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.PolyFaceMesh_GetVertex(hSession, mesh_id, vertex_id, out n, out e, out h);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Returns the four vertex references of one mesh face as shorts. Each defaults to -1
        /// rather than the 0 used for integer outputs elsewhere, so a failed read cannot be
        /// mistaken for a face that refers to vertex 0 four times.
        /// </summary>
        public static void PolyFaceMesh_GetFace(int hSession, long mesh_id, int face_id, out short v0, out short v1, out short v2, out short v3)
        {
            // init output variable's values
            v0 = -1;
            v1 = -1;
            v2 = -1;
            v3 = -1;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.PolyFaceMesh_GetFace(hSession, mesh_id, face_id, out v0, out v1, out v2, out v3);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Enumerator over 3D face ids, or null on any failure.
        /// </summary>
        public static IEnumerator Face3D_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.Face3D_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }

            return null;
        }

        /// <summary>
        /// Only the name and layer come back here. The face's coordinates are read one corner at a
        /// time through Face3D_GetVertex.
        /// </summary>
        public static void Face3D_Get(int hSession, long face_id, out string name, out string layer_name)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.Face3D_Get(hSession, face_id, out name, out layer_name);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// vertex_id is a short, so a caller holding an int must cast it, and values above 32767
        /// cannot be passed.
        /// </summary>
        public static void Face3D_GetVertex(int hSession, long face_id, short vertex_id, out double n, out double e, out double h)
        {
            // init output variable's values
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.Face3D_GetVertex(hSession, face_id, vertex_id, out n, out e, out h);
                    }
                }
            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Enumerator over arc ids, or null when the application, the plugin or the call fails.
        /// </summary>
        public static IEnumerator Arc_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.Arc_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }


            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }

            return null;
        }

        /// <summary>
        /// Reads an arc as a centre, a radius and start and end angles, plus colour, style and
        /// width codes. The six doubles default to NaN and the three codes to 0. The angles are
        /// returned as the plugin reports them, with no unit conversion here.
        /// </summary>
        public static void Arc_Get(int hSession, long id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h, out double start_angle, out double end_angle, out double radius, out int color, out int style, out int width)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            center_n = double.NaN;
            center_e = double.NaN;
            center_h = double.NaN;
            start_angle = double.NaN;
            end_angle = double.NaN;
            radius = double.NaN;
            color = 0;
            style = 0;
            width = 0;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        // Eleven out arguments in interface order. start_angle, end_angle and
                        // radius are adjacent doubles, so a swap would compile and go unnoticed.
                        plugin.Arc_Get(hSession, id, out name, out layer_name, out center_n, out center_e, out center_h, out start_angle, out end_angle, out radius, out color, out style, out width);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Enumerator over circle ids, or null on failure.
        /// </summary>
        public static IEnumerator Circle_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.Circle_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }


            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }

            return null;
        }

        /// <summary>
        /// Same layout and defaults as Arc_Get, without the two angles.
        /// </summary>
        public static void Circle_Get(int hSession, long id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h, out double radius, out int color, out int style, out int width)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            center_n = double.NaN;
            center_e = double.NaN;
            center_h = double.NaN;
            radius = double.NaN;
            color = 0;
            style = 0;
            width = 0;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.Circle_Get(hSession, id, out name, out layer_name, out center_n, out center_e, out center_h, out radius, out color, out style, out width);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Enumerator over line ids, or null on failure.
        /// </summary>
        public static IEnumerator Line_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.Line_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }


            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        /// <summary>
        /// Reads both endpoints as north, east and height triples, plus the display codes. All six
        /// coordinates default to NaN.
        /// </summary>
        public static void Line_Get(int hSession, long id, out string name, out string layer_name, out double start_n, out double start_e, out double start_h, out double end_n, out double end_e, out double end_h, out int color, out int style, out int width)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            start_n = double.NaN;
            start_e = double.NaN;
            start_h = double.NaN;
            end_n = double.NaN;
            end_e = double.NaN;
            end_h = double.NaN;
            color = 0;
            style = 0;
            width = 0;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        // The order is start n, e, h, then end n, e, h. Swapping the two triples
                        // would compile, so the order must be kept.
                        plugin.Line_Get(hSession, id, out name, out layer_name, out start_n, out start_e, out start_h, out end_n, out end_e, out end_h, out color, out style, out width);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Enumerator over surface ids, or null when any step fails.
        /// </summary>
        public static IEnumerator Surface_GetObjectIdCollection(int hSession)
        {
            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        return plugin.Surface_GetObjectIdCollection(hSession).GetEnumerator();
                    }
                }


            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
            return null;
        }

        /// <summary>
        /// vertex_count defaults to 0, so a failed read looks like a surface with no vertices.
        /// </summary>
        public static void Surface_Get(int hSession, long id, out string name, out string layer_name, out int vertex_count)
        {
            // init output variable's values
            name = string.Empty;
            layer_name = string.Empty;
            vertex_count = 0;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.Surface_Get(hSession, id, out name, out layer_name, out vertex_count);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }

        /// <summary>
        /// Reads one surface vertex by vertex_id, with NaN defaults for n, e and h. The index is
        /// passed on unchecked.
        /// </summary>
        public static void Surface_GetVertex(int hSession, long id, int vertex_id, out double n, out double e, out double h)
        {
            // init output variable's values
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;

            try
            {
                AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

                if (app != null)
                {
                    object obj = app.GetInterfaceObject("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013");

                    if (obj != null)
                    {
                        var plugin = (ISelvatroToCivil3DImportExportPlugin)obj;
                        plugin.Surface_GetVertex(hSession, id, vertex_id, out n, out e, out h);
                    }
                }

            }
            catch (System.Exception ex)
            {
                AlnoTro.Trace.Message(ex);
            }
        }
    }
}
