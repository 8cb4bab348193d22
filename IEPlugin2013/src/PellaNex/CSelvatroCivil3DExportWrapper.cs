/*
 * Gives callers static entry points for creating points, lines, arcs, circles, layers, surfaces,
 * meshes, blocks, attributes and text in AutoCAD, and all the methods are built the same way.
 * Plugin() finds AutoCAD and asks it for the plugin object; the call then goes through with its
 * arguments unchanged, and any exception is logged through Trace.Message under the method's name.
 * The class holds no state. Whatever links one call to the next, such as the hSession value and
 * the ids that come back, has to be carried by the caller.
 */
using Autodesk.AutoCAD.Interop;

namespace PellaNex
{
    using AlnoTro;
    using SelvaRel;

    /// <summary>
    /// The creating side beside the import wrapper: every method forwards to the member of the
    /// same name of the in-process plugin object, resolved by its ProgID through the running CAD
    /// session on each call. Exceptions are logged and swallowed; ids then come back as 0.
    /// </summary>
    public static class CSelvatroCivil3DExportWrapper
    {
        /// <summary>
        /// Prog id
        /// </summary>
        private const string ProgID = "SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013";

        /// <summary>
        /// Passing true may start a CAD instance. Throws when none can be had or the plugin is not
        /// registered under the ProgID; every caller catches that.
        /// </summary>
        private static ISelvatroToCivil3DImportExportPlugin Plugin()
        {
            // This class caches neither the AutoCAD application nor the plugin. Every wrapper call
            // repeats this lookup and the one below, so a loop of many Polyline_AddPoint calls
            // pays for both each time.
            AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

            // GetInterfaceObject asks AutoCAD for the object registered under ProgID. The cast
            // throws InvalidCastException if that object does not implement
            // ISelvatroToCivil3DImportExportPlugin, which is a different failure from the lookup
            // itself throwing.
            return (ISelvatroToCivil3DImportExportPlugin)app.GetInterfaceObject(ProgID);
        }

        /// <summary>
        /// Returns the plugin's result, or 0 if Plugin() or the call throws. A 0 that the plugin
        /// returns on its own looks the same to the caller.
        /// </summary>
        public static long Point_Create(int hSession, string layer_name, double n, double e, double h)
        {
            try
            {
                return Plugin().Point_Create(hSession, layer_name, n, e, h);
            }
            catch (System.Exception ex)
            {
                // Only ex.Message is logged, so the stack trace and any inner exception are not
                // recorded.
                Trace.Message("Point_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Forwards to the plugin's own short overload; no default color or style is filled in
        /// here.
        /// </summary>
        public static long AeccPoint_Create(int hSession, string name, string layer_name, string description, double n, double e, double h)
        {
            try
            {
                return Plugin().AeccPoint_Create(hSession, name, layer_name, description, n, e, h);
            }
            catch (System.Exception ex)
            {
                Trace.Message("AeccPoint_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Same as the overload above plus color and style, both passed through with no range
        /// check.
        /// </summary>
        public static long AeccPoint_Create(int hSession, string name, string layer_name, string description, double n, double e, double h, int color, int style)
        {
            try
            {
                return Plugin().AeccPoint_Create(hSession, name, layer_name, description, n, e, h, color, style);
            }
            catch (System.Exception ex)
            {
                Trace.Message("AeccPoint_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Returns the plugin's result, or 0 on failure; this class does not keep it.
        /// </summary>
        public static long Polyline_Create(int hSession, string name, string layer_name, string code_name, bool use3d)
        {
            try
            {
                return Plugin().Polyline_Create(hSession, name, layer_name, code_name, use3d);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Polyline_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Inserts color, style and width, all ints, between code_name and use3d. A swap among the
        /// three still compiles, so only the argument order keeps them apart.
        /// </summary>
        public static long Polyline_Create(int hSession, string name, string layer_name, string code_name, int color, int style, int width, bool use3d)
        {
            try
            {
                return Plugin().Polyline_Create(hSession, name, layer_name, code_name, color, style, width, use3d);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Polyline_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// The id is forwarded without a check, so a value of 0 still reaches the plugin. The bulge
        /// is passed as given.
        /// </summary>
        public static long Polyline_AddPoint(int hSession, long id, double n, double e, double h, double bulge)
        {
            try
            {
                return Plugin().Polyline_AddPoint(hSession, id, n, e, h, bulge);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Polyline_AddPoint failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Void methods have no value to return on failure. A failure leaves only the trace
        /// message, and the caller cannot tell that it happened.
        /// </summary>
        public static void Polyline_SetColor(int hSession, long id, int color)
        {
            try
            {
                Plugin().Polyline_SetColor(hSession, id, color);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Polyline_SetColor failed: " + ex.Message);
            }
        }

        /// <summary>
        /// As with Polyline_SetColor, the id and style go through unchecked, and a failure is only
        /// traced.
        /// </summary>
        public static void Polyline_SetStyle(int hSession, long id, int style)
        {
            try
            {
                Plugin().Polyline_SetStyle(hSession, id, style);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Polyline_SetStyle failed: " + ex.Message);
            }
        }

        /// <summary>
        /// The width is an int here, the same type as in the long Polyline_Create overload.
        /// </summary>
        public static void Polyline_SetWidth(int hSession, long id, int width)
        {
            try
            {
                Plugin().Polyline_SetWidth(hSession, id, width);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Polyline_SetWidth failed: " + ex.Message);
            }
        }

        /// <summary>
        /// startAngle and endAngle reach the plugin as given; no unit conversion or normalizing
        /// happens here.
        /// </summary>
        public static long Arc_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle)
        {
            try
            {
                return Plugin().Arc_Create(hSession, name, layer_name, code_name, n, e, h, radius, startAngle, endAngle);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Arc_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Long overload: color, style and width follow endAngle, three ints after a run of
        /// doubles, in the order the plugin's overload expects.
        /// </summary>
        public static long Arc_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width)
        {
            try
            {
                return Plugin().Arc_Create(hSession, name, layer_name, code_name, n, e, h, radius, startAngle, endAngle, color, style, width);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Arc_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Arc_Create without the two angles. The radius is forwarded unchecked, including zero and
        /// negative values.
        /// </summary>
        public static long Circle_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius)
        {
            try
            {
                return Plugin().Circle_Create(hSession, name, layer_name, code_name, n, e, h, radius);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Circle_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Adds color, style and width after radius, in the same way as the long Arc_Create
        /// overload.
        /// </summary>
        public static long Circle_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, double radius, int color, int style, int width)
        {
            try
            {
                return Plugin().Circle_Create(hSession, name, layer_name, code_name, n, e, h, radius, color, style, width);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Circle_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Only the name is sent; any layer properties come from the plugin's short overload.
        /// </summary>
        public static long Layer_Create(int hSession, string name)
        {
            try
            {
                return Plugin().Layer_Create(hSession, name);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Layer_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Six int properties follow the name in a fixed order. A swap, for example line_style with
        /// line_width, compiles and reaches the plugin unnoticed.
        /// </summary>
        public static long Layer_Create(int hSession, string name, int color, int line_style, int line_width, int point_symbol, int area_fill_style, int area_transparency)
        {
            try
            {
                return Plugin().Layer_Create(hSession, name, color, line_style, line_width, point_symbol, area_fill_style, area_transparency);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Layer_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// The layer is passed by name as a string, not as the long that Layer_Create returns.
        /// </summary>
        public static long Surface_Create(int hSession, string name, string layer_name)
        {
            try
            {
                return Plugin().Surface_Create(hSession, name, layer_name);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Surface_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// The first and last point numbers are sent as strings, unparsed and unchecked. Their
        /// format is whatever the plugin accepts.
        /// </summary>
        public static void Surface_AddPoints(int hSession, long surface_id, string pt_number_first, string pt_number_last)
        {
            try
            {
                Plugin().Surface_AddPoints(hSession, surface_id, pt_number_first, pt_number_last);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Surface_AddPoints failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Like Point_Create, this takes no name, only a layer.
        /// </summary>
        public static long PolyFaceMesh_Create(int hSession, string layer_name)
        {
            try
            {
                return Plugin().PolyFaceMesh_Create(hSession, layer_name);
            }
            catch (System.Exception ex)
            {
                Trace.Message("PolyFaceMesh_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// The mesh_id and coordinates are forwarded unchanged. The result is the plugin's return
        /// value, or 0 on failure.
        /// </summary>
        public static long PolyFaceMesh_AddVertex(int hSession, long mesh_id, double n, double e, double h)
        {
            try
            {
                return Plugin().PolyFaceMesh_AddVertex(hSession, mesh_id, n, e, h);
            }
            catch (System.Exception ex)
            {
                Trace.Message("PolyFaceMesh_AddVertex failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// The four vertex values are shorts, so any int the caller holds must fit in -32768 to
        /// 32767 before it is cast. They are not checked against the mesh here.
        /// </summary>
        public static long PolyFaceMesh_AddTriangle(int hSession, long mesh_id, short v0, short v1, short v2, short v3)
        {
            try
            {
                return Plugin().PolyFaceMesh_AddTriangle(hSession, mesh_id, v0, v1, v2, v3);
            }
            catch (System.Exception ex)
            {
                Trace.Message("PolyFaceMesh_AddTriangle failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Takes only a name, a layer and a position, with no code or style arguments.
        /// </summary>
        public static long TopsurvPointBlock_Create(int hSession, string name, string layer_name, double n, double e, double h)
        {
            try
            {
                return Plugin().TopsurvPointBlock_Create(hSession, name, layer_name, n, e, h);
            }
            catch (System.Exception ex)
            {
                Trace.Message("TopsurvPointBlock_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// elevation_string and code_record are sent as text alongside the numeric n, e and h;
        /// neither is parsed here.
        /// </summary>
        public static long CarlsonPointBlock_Create(int hSession, string name, string layer_name, string code_name, double n, double e, double h, string elevation_string, string code_record)
        {
            try
            {
                return Plugin().CarlsonPointBlock_Create(hSession, name, layer_name, code_name, n, e, h, elevation_string, code_record);
            }
            catch (System.Exception ex)
            {
                Trace.Message("CarlsonPointBlock_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Void, with failures only traced, so the caller cannot learn whether the definitions were
        /// created before it calls CarlsonPointBlock_Create.
        /// </summary>
        public static void CarlsonPointBlock_CreateDefinitions(int hSession)
        {
            try
            {
                Plugin().CarlsonPointBlock_CreateDefinitions(hSession);
            }
            catch (System.Exception ex)
            {
                Trace.Message("CarlsonPointBlock_CreateDefinitions failed: " + ex.Message);
            }
        }

        /// <summary>
        /// hBlock, nAttr and bVisible go straight through with no check.
        /// </summary>
        public static long Attributes_CreateAttributeDefinition(int hSession, long hBlock, string attr_name, string tag_name, string attr_value, double n, double e, double h, string layer_name, int nAttr, bool bVisible)
        {
            try
            {
                return Plugin().Attributes_CreateAttributeDefinition(hSession, hBlock, attr_name, tag_name, attr_value, n, e, h, layer_name, nAttr, bVisible);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Attributes_CreateAttributeDefinition failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// The block reference and the attribute definition handle are each forwarded unchecked; a
        /// 0 for either is passed on, not rejected.
        /// </summary>
        public static long Attributes_CreateAttribute(int hSession, long hBlockReference, long hAttributeDefinition, string attr_tag, string attr_value, double n, double e, double h)
        {
            try
            {
                return Plugin().Attributes_CreateAttribute(hSession, hBlockReference, hAttributeDefinition, attr_tag, attr_value, n, e, h);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Attributes_CreateAttribute failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// symbol_color and symbol_type follow the coordinates; both are ints and are passed
        /// through unchanged.
        /// </summary>
        public static long PointSymbol_Create(int hSession, string name, string code_name, double n, double e, double h, int symbol_color, int symbol_type)
        {
            try
            {
                return Plugin().PointSymbol_Create(hSession, name, code_name, n, e, h, symbol_color, symbol_type);
            }
            catch (System.Exception ex)
            {
                Trace.Message("PointSymbol_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Same pattern as CarlsonPointBlock_CreateDefinitions: void, and failures are only traced.
        /// </summary>
        public static void PointSymbol_CreateDefinitions(int hSession)
        {
            try
            {
                Plugin().PointSymbol_CreateDefinitions(hSession);
            }
            catch (System.Exception ex)
            {
                Trace.Message("PointSymbol_CreateDefinitions failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Void like the other definition calls; only hSession is sent.
        /// </summary>
        public static void PointStyle_CreateDefinitions(int hSession)
        {
            try
            {
                Plugin().PointStyle_CreateDefinitions(hSession);
            }
            catch (System.Exception ex)
            {
                Trace.Message("PointStyle_CreateDefinitions failed: " + ex.Message);
            }
        }

        public static long TopsurvPolylineBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, int color, int style, int width, bool use3d, out long hLine)
        {
            // The catch path never assigns hLine, and C# requires an out parameter to be assigned
            // on every path, so it is set to 0 before the try. If Plugin() throws, the caller sees
            // 0 for both the result and hLine.
            hLine = 0;
            try
            {
                // hLine is passed on as the plugin's own out parameter, so on success the caller
                // receives both the return value and the plugin's hLine.
                return Plugin().TopsurvPolylineBlock_Create(hSession, name, layer_name, n, e, h, color, style, width, use3d, out hLine);
            }
            catch (System.Exception ex)
            {
                Trace.Message("TopsurvPolylineBlock_Create failed: " + ex.Message);
            }

            return 0;
        }

        public static long TopsurvArcBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width, out long hLine)
        {
            // As in TopsurvPolylineBlock_Create, hLine starts at 0 so that the failure path
            // returns with it assigned.
            hLine = 0;
            try
            {
                return Plugin().TopsurvArcBlock_Create(hSession, name, layer_name, n, e, h, radius, startAngle, endAngle, color, style, width, out hLine);
            }
            catch (System.Exception ex)
            {
                Trace.Message("TopsurvArcBlock_Create failed: " + ex.Message);
            }

            return 0;
        }

        public static long TopsurvCircleBlock_Create(int hSession, string name, string layer_name, double n, double e, double h, double radius, int color, int style, int width, out long hLine)
        {
            // Same out handling as the polyline and arc variants: hLine is 0 unless the plugin
            // call completes.
            hLine = 0;
            try
            {
                return Plugin().TopsurvCircleBlock_Create(hSession, name, layer_name, n, e, h, radius, color, style, width, out hLine);
            }
            catch (System.Exception ex)
            {
                Trace.Message("TopsurvCircleBlock_Create failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// nPos is forwarded as a raw int with no range check.
        /// </summary>
        public static long Text_Write(int hSession, string layer_name, string text, double n, double e, double h, int nPos)
        {
            try
            {
                return Plugin().Text_Write(hSession, layer_name, text, n, e, h, nPos);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Text_Write failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// All four text values, including the elevation, are sent as strings. The method is void,
        /// so a failure is only traced.
        /// </summary>
        public static void Text_WriteInfoText(int hSession, string name, string elevation, string codestyle, string attributes, double n, double e, double h)
        {
            try
            {
                Plugin().Text_WriteInfoText(hSession, name, elevation, codestyle, attributes, n, e, h);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Text_WriteInfoText failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the plugin's result, or 0 if Plugin() or the call throws. The block reference is
        /// not checked here.
        /// </summary>
        public static long Utility_GetBlockIdFromBlockReference(int hSession, long hBlockReference)
        {
            try
            {
                return Plugin().Utility_GetBlockIdFromBlockReference(hSession, hBlockReference);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Utility_GetBlockIdFromBlockReference failed: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Only hSession is sent; like the other void calls, a failure leaves nothing but the trace
        /// message.
        /// </summary>
        public static void Utility_Regen(int hSession)
        {
            try
            {
                Plugin().Utility_Regen(hSession);
            }
            catch (System.Exception ex)
            {
                Trace.Message("Utility_Regen failed: " + ex.Message);
            }
        }
    }
}
