/*
 * Declares the COM-visible contract, fixed by its GUID, for creating and reading drawing content
 * over COM. The Application members take no session; Session_Open returns an int handle, and every
 * member declared after it takes that handle as its first argument. Entities are created and
 * addressed by Int64 ids. Reading uses two kinds of member: *_GetObjectIdCollection members hand
 * back an IEnumerator through an out parameter, and *_Get members take an Int64 id and return
 * fields through out parameters. Because the GUID stays fixed, member order and signatures form
 * the binary contract, and changing either without a new GUID breaks clients built against it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace PellaNex
{
    /// <summary>
    /// This is a copy of the interface defined in the CSelvatroToCivil3DAPIImpl 
    /// class of the SelvaRel2013 project
    /// </summary>
    [Guid("85CDB4CF-C0EF-4c87-A810-673EFD6BE037")]
    [ComVisibleAttribute(true)]
    public interface ISelvatroToCivil3DAPI
    {
        // Application methods

        bool Application_Initialize( bool bCreate);

        void Application_ZoomExtents();

        int Application_GetDrawingsCount();

        /// <summary>
        /// Returns the name and the is-current flag together through out parameters, so a loop over
        /// drawings pairs this member with Application_GetDrawingsCount above.
        /// </summary>
        void Application_GetDrawingName(int iDrawing, out string sName, out bool bCurrent);

        bool Application_HasDrawing(string sName);

        void Application_IsAcadApplicationActive(out bool bActive, out bool bAeccSupport);

        void Application_SetTopmost();

        /// <summary>
        /// Returns Int64 rather than int, so a window handle from a 64-bit process crosses COM
        /// intact; narrowing it to int can lose the high bits.
        /// </summary>
        Int64 Application_GetWindowHandle();

        // Session methods

        int Session_Open(string documentName);

        /// <summary>
        /// The session members here have the same signatures as the static wrappers in
        /// CSelvatroCivil3DSessionWrapper. That wrapper's Session_Open returns Int32.MinValue in
        /// place of a handle when the plugin cannot be reached or throws.
        /// </summary>
        void Session_Close(int hSession);

        /// <summary>
        /// These lock and transaction members take only the session handle and return nothing. No
        /// lock or transaction object comes back, so the handle alone identifies what the matching
        /// Close member ends.
        /// </summary>
        void Session_OpenDocumentLock(int hSession);

        void Session_CloseDocumentLock(int hSession);

        void Session_OpenTransaction(int hSession);

        void Session_CloseTransaction(int hSession);


        // Settings methods

        void Settings_SetDistanceUnits(int hSession, int units);

        void Settings_SetAngleUnits(int hSession, int units);

        void GlobalSettings_SetTextSize(int hSession, double text_size);

        /// <summary>
        /// Units travel as plain ints with no enum, so the Set and Get members must agree on the
        /// codes. The wrapper of the same name sets the out value to 0 first, so its caller still
        /// gets 0 when the plugin cannot be reached.
        /// </summary>
        void Settings_GetDistanceUnits(int hSession, out int units);

        void Settings_GetAngleUnits(int hSession, out int units);


        // Point methods

        System.Int64 AeccPoint_Create( int hSession, string point_name, string layer_name,
                                    string description, double n, double e,double h);


        /// <summary>
        /// Same inputs as AeccPoint_Create plus color and style. The distinct name is spelled out
        /// here with a _2 suffix, whereas Arc_Create and Circle_Create below are true C# overloads.
        /// </summary>
        System.Int64 AeccPoint_Create_2( int hSession, string point_name,string layer_name,
                                        string description, double n, double e, double h,
                                        int color, int style);

        /// <summary>
        /// Takes the Int64 id that a create member returned; color and style are plain ints, like
        /// the ones passed to AeccPoint_Create_2.
        /// </summary>
        void AeccPoint_SetColor( int hSession, System.Int64 id, int color );

        void AeccPoint_SetStyle( int hSession, System.Int64 id, int style );

        /// <summary>
        /// Returns the point number as a string, not a number.
        /// </summary>
        string AeccPoint_GetPointNumberAsString( int hSession, System.Int64 id );

        /// <summary>
        /// The ids come back as an untyped IEnumerator rather than a typed array, so this contract
        /// fixes no element type and a caller must cast each element.
        /// </summary>
        void AeccPoint_GetObjectIdCollection( int hSession, out IEnumerator array );

        void AeccPoint_Get( int hSession, System.Int64 handle, out string name, out string layer_name,
                            out double n, out double e, out double h);

        /// <summary>
        /// Unlike AeccPoint_Create it takes no point name or description, yet Point_Get below still
        /// returns a name through an out parameter.
        /// </summary>
        System.Int64 Point_Create( int hSession, string layer_name,
                                                double n, double e, double h);

        void Point_GetObjectIdCollection( int hSession, out IEnumerator array );

        void Point_Get( int hSession, System.Int64 handle, out string name, out string layer_name,
                            out double n, out double e, out double h);


        // Point block methods

        // Create the point Block Reference
        System.Int64 CarlsonPointBlock_Create(int hSession, string name, string layer_name,
                                                 string code_name, 
                                                 double n, double e, double h, 
                                                 string elevation, string code_record );

        /// <summary>
        /// Takes only the session and returns nothing, so its result can only be observed through
        /// later calls on the same session.
        /// </summary>
        void CarlsonPointBlock_CreateDefinitions(int hSession);

        System.Int64 TopsurvPointBlock_Create(int hSession, string name, string layer_name, 
                                                double n, double e, double h );


        System.Int64 PointSymbol_Create(int hSession, string name, string code_name,
                                                double n, double e, double h, 
                                                int symbol_color, int symbol_type);
        
        void PointSymbol_CreateDefinitions(int hSession);

        void PointStyle_CreateDefinitions(int hSession);


        // Polyline methods

        System.Int64 Polyline_Create( int hSession, string name, string layer_name, 
                                                string code_name, bool use3d );

        System.Int64 Polyline_Create_2( int hSession, string name, string layer_name, 
                                        string code_name, int color, int style, int width, bool use3d );

        /// <summary>
        /// The id is declared as long, which in C# is the same type as System.Int64, so the id from
        /// Polyline_Create passes straight through. Each vertex carries a bulge value besides its
        /// three coordinates.
        /// </summary>
        System.Int64 Polyline_AddPoint( int hSession, long id, 
                                        double n, double e, double h, double bulge);

        void Polyline_SetColor( int hSession, long id, int color);

        void Polyline_SetStyle(int hSession, long id, int style);

        void Polyline_SetWidth( int hSession, long id, int width );

        void Polyline_GetObjectIdCollection(int hSession, out IEnumerator array);

        /// <summary>
        /// Returns is3d and point_count together. Polyline_GetPoint below takes is3d as an input,
        /// so a reader passes back the flag returned here together with a point index.
        /// </summary>
        void Polyline_Get( int hSession, System.Int64 handle, out string name, out string layer_name,
                            out int color, out int style, out int width,
                            out bool is3d, out bool is_closed, out int point_count);

        void Polyline_GetPoint( int hSession, System.Int64 id, int point_id, bool is3d, 
                        out double n, out double e, out double h, out double bulge );

        /// <summary>
        /// Lines can be listed and read, but no Line_Create member is declared. Line_Get returns
        /// both endpoints and the styling in one call.
        /// </summary>
        void Line_GetObjectIdCollection(int hSession, out IEnumerator array);

        void Line_Get( int hSession, System.Int64 id, 
                    out string name, out string layer_name,
                    out double start_n, out double start_e, out double start_h,
                    out double end_n, out double end_e, out double end_h,
                    out int color, out int style, out int width);

        // Arc methods

        System.Int64 Arc_Create( int hSession, string name, string layer_name, string code_name,
                                                double n, double e, double h, double radius,
                                                double startAngle, double endAngle);

        /// <summary>
        /// This is a C# overload of the Arc_Create above. When the interface is exported to a COM
        /// type library, overloaded names are decorated (for example Arc_Create_2), so name-bound
        /// COM clients reach it under that decorated name.
        /// </summary>
        System.Int64 Arc_Create( int hSession, string name, string layer_name, string code_name,
                                                double n, double e, double h, double radius,
                                                double startAngle, double endAngle,
                                                int color, int style, int width );


        void Arc_GetObjectIdCollection( int hSession, out IEnumerator array );

        /// <summary>
        /// Returns the center, start angle, end angle and radius rather than endpoints, matching
        /// the inputs of Arc_Create.
        /// </summary>
        void Arc_Get( int hSession, System.Int64 id, 
                    out string name, out string layer_name,
                    out double center_n, out double center_e, out double center_h, 
                    out double start_angle, out double end_angle, out double radius,
                    out int color, out int style, out int width );


        // Circle methods

        System.Int64 Circle_Create( int hSession, string name, string layer_name, 
                                                string code_name,
                                                double n, double e, double h, double radius);

        /// <summary>
        /// This is a C# overload of the Circle_Create above that adds color, style and width. As
        /// with Arc_Create, its exported COM name is decorated.
        /// </summary>
        System.Int64 Circle_Create( int hSession, string name, string layer_name, 
                                                string code_name,
                                                double n, double e, double h, double radius,
                                                int color, int style, int width);

        void Circle_GetObjectIdCollection( int hSession, out IEnumerator array );

        void Circle_Get( int hSession, System.Int64 id,
                    out string name, out string layer_name,
                    out double center_n, out double center_e, out double center_h,
                    out double radius, 
                    out int color, out int style, out int width );


        // Topsurv block methods

        System.Int64 TopsurvPolylineBlock_Create( int hSession, string name, string layer_name, 
                                                        double n, double e, double h, 
                                                        int color, int style, int width, bool use3d,
                                                        out System.Int64 hLine );

        /// <summary>
        /// Each Topsurv*Block_Create returns one Int64 and also hands out a second id through
        /// hLine, so every call yields two ids that the caller must keep apart.
        /// </summary>
        System.Int64 TopsurvArcBlock_Create( int hSession, string name,string layer_name,
                                             double n, double e, double h, 
                                             double radius,double startAngle, double endAngle,
                                             int color, int style, int width, out System.Int64 hLine );

        System.Int64 TopsurvCircleBlock_Create( int hSession, string name, string layer_name,
                                             double n, double e, double h, 
                                             double radius,int color, int style, int width,out System.Int64 hLine);


        // Layer methods

        System.Int64 Layer_Create( int hSession, string name );


        /// <summary>
        /// Layer_Create_2 adds six style ints to the plain name, and Layer_Get below returns the
        /// same six values plus is_hidden.
        /// </summary>
        System.Int64 Layer_Create_2( int hSession, string name,
                                     int color, int line_style, int line_width,
                                     int point_symbol, int area_fill_style, 
                                     int area_transparency );

        void Layer_GetObjectIdCollection( int hSession, out IEnumerator array );

        void Layer_Get(  int hSession, System.Int64 layer_id, 
                        out string name, out int color,
                        out int line_style, out int line_width, 
                        out int point_symbol, out int area_fill_style,
                        out int area_transparency, 
                        out bool is_hidden );

        
        // Surface methods

        System.Int64 Surface_Create( int hSession, string name, string layer_name );

        /// <summary>
        /// Names the first and last point by strings rather than Int64 ids, which matches the
        /// string form returned by AeccPoint_GetPointNumberAsString.
        /// </summary>
        void Surface_AddPoints( int hSession, Int64 id,
                        string pt_first,  string pt_last );

        void Surface_GetObjectIdCollection( int hSession, out IEnumerator array );

        void Surface_Get( int hSession, Int64 id,
                        out string name,out string layer_name,
                        out int vertex_count );

        /// <summary>
        /// A vertex is read by an int index, alongside the vertex_count returned by Surface_Get.
        /// </summary>
        void Surface_GetVertex( int hSession,Int64 id,
                        int vertex_id, out double n, out double e, out double h);

        // 3D mesh methods

        System.Int64 PolyFaceMesh_Create( int hSession, string layer_name );

        System.Int64 PolyFaceMesh_AddVertex( int hSession, System.Int64 mesh_id,
                                        double n, double e, double h );

        /// <summary>
        /// Takes four short vertex indices, even though the name says triangle. PolyFaceMesh_Get
        /// reports vertex_count as an int, but faces can name vertices only by short, so an index
        /// above 32767 cannot be expressed here.
        /// </summary>
        System.Int64 PolyFaceMesh_AddTriangle( int hSession, System.Int64 mesh_id,
                            short v0, short v1, short v2, short v3 );

        void PolyFaceMesh_GetObjectIdCollection( int hSession, out IEnumerator array );

        void PolyFaceMesh_Get( int hSession,System.Int64 mesh_id, 
                                out string name, out string layer_name,
                                out int vertex_count, out int face_count );


        void PolyFaceMesh_GetVertex( int hSession, System.Int64 mesh_id,
                        int vertex_id, out double n, out double e, out double h);


        /// <summary>
        /// Returns a face as four short vertex indices, the same shape that
        /// PolyFaceMesh_AddTriangle takes.
        /// </summary>
        void PolyFaceMesh_GetFace( int hSession,System.Int64 mesh_id,
                                   int face_id, out short v0, out short v1, out short v2, out short v3);




        void Face3D_GetObjectIdCollection( int hSession, out IEnumerator array );

        void Face3D_Get(int hSession, System.Int64 face_id,
                         out string name, out string layer_name);

        /// <summary>
        /// Face3D_Get returns no vertex count, so the short vertex_id here has no bound that this
        /// contract reports.
        /// </summary>
        void Face3D_GetVertex( int hSession, System.Int64 face_id, 
                                short vertex_id, out double n, out double e, 
                                out double h);

        // Alignment methods

        System.Int64 Alignment_Create( int hSession, string name, string layer_name );

        System.Int64 Corridor_Create( int hSession, string name, string layer_name );

        // Attributes methods

        System.Int64 Attributes_CreateAttributeDefinition( int hSession, System.Int64 hBlock, 
                                        string attr_name, string tag_name, 
                                        string attr_value, double n, double e, 
                                        double h, string layer_name,int nAttr, bool bVisible);


        /// <summary>
        /// An attribute definition attaches to a block id (hBlock), while an attribute attaches to
        /// a block reference plus a definition. Utility_GetBlockIdFromBlockReference below maps a
        /// block reference id to its block id.
        /// </summary>
        System.Int64 Attributes_CreateAttribute( int hSession, System.Int64 hBlockReference,
                                        System.Int64 hAttributeDefinition,
                                        string attr_tag, string attr_value, 
                                        double n, double e, double h );

        // Text method

        System.Int64 Text_Write( int hSession, string layer_name, string text,
                              double n, double e, double h, int nPos);

        /// <summary>
        /// Unlike Text_Write above, it returns no id, so the text it writes cannot be addressed
        /// afterwards through this contract.
        /// </summary>
        void Text_WriteInfoText( int hSession,
                                string name, string elevation, 
                                string codestyle, string attributes,
                                double n, double e, double h );


        // Utility methods

        System.Int64 Utility_GetBlockIdFromBlockReference(int hSession, System.Int64 hBlockReference);

        void Utility_Regen(int hSession);

    }
}
