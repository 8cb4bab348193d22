/*
 * Declares two COM-visible interfaces. The first creates and reads back drawing objects: points,
 * polylines, arcs, circles, lines, layers, surfaces, meshes, 3D faces, blocks, attributes and
 * text. The second sets and reads unit and text-size settings. Every method in both takes an int
 * hSession first, which the caller passes on each call. Create methods return long ids that later
 * calls, such as adding vertices or attributes, take as input, and each _Get method hands an
 * object's fields back through out parameters.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("1.0.0.0")]

namespace SelvaRel
{
	/// <summary>
	/// The fixed Guid is the interface ID that COM clients bind to, and COM calls reach members by
	/// their declaration order. Changing the Guid, or reordering, inserting or removing members,
	/// breaks clients built against the current layout.
	/// </summary>
	[ComVisible(true)]
	[Guid("ADB8F735-EDC3-4305-98A8-FB73D363DA87")]
	public interface ISelvatroToCivil3DImportExportPlugin
	{
		/// <summary>
		/// Positions are passed in n, e, h order here and in every other method that takes a
		/// coordinate triple, including arc and circle centres and attribute positions.
		/// </summary>
		long Point_Create( 	int hSession, string layer_name, double n, double e, double h);
		void Point_Get(
			int hSession, long handle,
			out string name, out string layer_name, out double n, out double e, out double h);
		/// <summary>
		/// ArrayList is non-generic, so each element comes back typed as object and must be cast
		/// before use.
		/// </summary>
		ArrayList Point_GetObjectIdCollection(int hSession);
		long Polyline_Create( 		int hSession, string name, string layer_name, string code_name, bool use3d);
		/// <summary>
		/// COM has no overloading, so type library export exposes this second overload under a
		/// decorated name such as Polyline_Create_2. The other overloaded Create methods are
		/// exposed the same way.
		/// </summary>
		long Polyline_Create( 		int hSession, string name, string layer_name, string code_name, int color, int style, int width, bool use3d);
		long Polyline_AddPoint(		int hSession, long id, double n, double e, double h, double bulge);
		void Polyline_SetColor(	int hSession, long id,  int color);
		void Polyline_SetStyle(	int hSession, long id,  int style);
		void Polyline_SetWidth(	int hSession, long id,  int width);
		ArrayList Polyline_GetObjectIdCollection(int hSession);
		/// <summary>
		/// Polyline_Get reports point_count and is3d, and Polyline_GetPoint takes a point index
		/// plus an is3d flag. By their signatures, reading a polyline back is one Get followed by
		/// one GetPoint per point.
		/// </summary>
		void Polyline_Get(
			int hSession, long handle,
			out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool isClosed, out int point_count);
		void Polyline_GetPoint(
			int hSession, long handle,   int point_id, bool is3d,
			out double n, out double e, out double h, out double bulge);
		long Arc_Create(
				int hSession,
				string name, string layer_name, string code_name,
				double n, double e, double h, double radius, double startAngle, double endAngle);
		long Arc_Create(
				int hSession,
				string name, string layer_name, string code_name,
				double n, double e, double h, double radius, double startAngle, double endAngle, int color, int style, int width);
		ArrayList Arc_GetObjectIdCollection(int hSession);
		void Arc_Get(
			int hSession, long id,
			out string name, out string layer_name,
			out double center_n,out double center_e, out double center_h,
			out double start_angle, out double end_angle, out double radius,
			out int color, out int style, out int width);
		long Circle_Create(
				int hSession,
				string name, string layer_name, string code_name,
				double n, double e, double h, double radius);
		long Circle_Create(
				int hSession,
				string name, string layer_name, string code_name,
				double n, double e, double h, double radius, int color, int style, int width);
		ArrayList Circle_GetObjectIdCollection(int hSession);
		void Circle_Get(
			int hSession, long id,
			out string name, out string layer_name,
			out  double center_n, out  double center_e, out  double center_h,
			out double radius,
			out int color, out int style, out int width);
		ArrayList Line_GetObjectIdCollection(int hSession);
		void Line_Get(
			int hSession, long id,
			out string name, out string layer_name,
			out double start_n, out double start_e, out double start_h,
			out double end_n, out double end_e, out double end_h,
			out int color, out int style, out int width);
		// common implementation of layer create
		// n.b. the caller will need to handle failures i.e. the '0' return
		long Layer_Create( 	int hSession, string name);
		long Layer_Create( 	int hSession, string name,
					int color, int line_style, int line_width, int point_symbol, int area_fill_style, int area_transparency);
		ArrayList Layer_GetObjectIdCollection(int hSession);
		void Layer_Get(	 	int hSession, long layer_id,
					out string name, out int color, out int line_style,
					out int line_width, out int point_symbol,
					out int area_fill_style, out int area_transparency,
					out bool is_hidden);
			// surface
		long Surface_Create(	int hSession, string name, string layer_name);
		/// <summary>
		/// The points to add are picked by first and last point number given as strings, the same
		/// form AeccPoint_GetPointNumberAsString returns.
		/// </summary>
		void Surface_AddPoints(	int hSession, long surface_id, string pt_number_first, string pt_number_last);
		ArrayList Surface_GetObjectIdCollection(		int hSession);
		/// <summary>
		/// As with PolyFaceMesh_Get, the counts come back here and individual vertices are then
		/// fetched by index through the matching GetVertex call.
		/// </summary>
		void Surface_Get(
			int hSession, long face_id,
			out string name, out string layer_name, out int vertex_count);
		void Surface_GetVertex(
			int hSession,
			long face_id,
			int vertex_id,
			out double n,
			out double e,
			out double h);
		// mesh
		long PolyFaceMesh_Create(int hSession, string layer_name);
		long PolyFaceMesh_AddVertex(
			int  	hSession,
			long 	mesh_id,
			double  n,
			double  e,
			double  h);
		/// <summary>
		/// Vertex indices are short, so a face can only refer to vertex indices from 0 up to 32767,
		/// although PolyFaceMesh_GetVertex indexes vertices with int. Four indices are taken,
		/// matching the four that PolyFaceMesh_GetFace returns.
		/// </summary>
		long PolyFaceMesh_AddTriangle(
			int	hSession,
			long	mesh_id,
			short	v0,
			short	v1,
			short	v2,
			short	v3);
		ArrayList PolyFaceMesh_GetObjectIdCollection(	int hSession);
		void PolyFaceMesh_Get(
			int hSession, long mesh_id,
			out string name, out string layer_name, out int vertex_count, out int face_count);
		void PolyFaceMesh_GetVertex(
			int hSession, long mesh_id, int  vertex_id,
			out double n, out double e, out double h);
		void PolyFaceMesh_GetFace(
			int hSession, long mesh_id, int face_id,
			out short v0, out short v1, out short v2, out short v3);
		// Face3D
		ArrayList Face3D_GetObjectIdCollection(	int hSession);
		void Face3D_Get(
			int hSession, long face_id,
			out string name, out string layer_name);
		/// <summary>
		/// Here vertex_id is short, unlike the int index taken by Surface_GetVertex and
		/// PolyFaceMesh_GetVertex.
		/// </summary>
		void Face3D_GetVertex(
			int hSession,
			long face_id,
			short vertex_id,
			out double n,
			out double e,
			out double h);

		long TopsurvPointBlock_Create(
				int hSession,
				string name, string layer_name,
				double n, double e, double h);
		long CarlsonPointBlock_Create(
				int hSession,
				string name, string layer_name, string code_name,
				double n, double e, double h,
				string elevation_string,
				string code_record);
		void CarlsonPointBlock_CreateDefinitions(int hSession);
		long AeccPoint_Create(int hSession, string name, string layer_name, string description, double n, double e, double h);
		long AeccPoint_Create(int hSession, string name, string layer_name, string description, double n, double e, double h, int color, int style);
		void AeccPoint_SetColor(int hSession, long id,  int color);
		void AeccPoint_SetStyle(int hSession, long id,  int style);
		string AeccPoint_GetPointNumberAsString(	int hSession,	long point_id);
		void AeccPoint_Get(
			int hSession, long handle,
			out string name, out string layer_name, out double n, out double e, out double h);
		ArrayList AeccPoint_GetObjectIdCollection(	int hSession);

		long Attributes_CreateAttributeDefinition(
			int  	hSession,
			long 	hBlock,
			string 	attr_name, string tag_name, string attr_value, double n, double e, double h,
			string   layer_name,
			int 	nAttr,	/*n.b. ord not used because Ttm already sorts points*/
			bool	bVisible);

		/// <summary>
		/// hAttributeDefinition is a long handle of the kind Attributes_CreateAttributeDefinition
		/// returns, so a definition has to exist before an attribute can refer to it.
		/// </summary>
		long Attributes_CreateAttribute(
			int	hSession,
			long	hBlockReference,
			long	hAttributeDefinition,
			string	attr_tag,
			string 	attr_value,
			double 	n,
			double 	e,
			double 	h);
		long PointSymbol_Create( 		int hSession, string name, string code_name, double n, double e, double h, int symbol_color, int symbol_type);
		void PointSymbol_CreateDefinitions( 	int hSession);
		void PointStyle_CreateDefinitions(int hSession);

		/// <summary>
		/// Two handles come back: the return value and hLine through the out parameter. The arc and
		/// circle block creators below follow the same shape.
		/// </summary>
		long TopsurvPolylineBlock_Create(
				int hSession,
				string name, string layer_name,
				double n, double e, double h, bool use3d, out long hLine);
		long TopsurvPolylineBlock_Create(
				int hSession,
				string name, string layer_name,
				double n, double e, double h,
				int color, int style, int width, bool use3d, out long hLine);
		long TopsurvArcBlock_Create(
				int hSession,
				string name, string layer_name, double n, double e, double h,
				double radius, double startAngle, double endAngle,
				int color, int style, int width, out long hLine);
		long TopsurvCircleBlock_Create(
				int hSession,
				string name, string layer_name, double n, double e, double h,
				double radius, int color, int style, int width, out long hLine);
		long Text_Write( 	int hSession, string layer_name, string text, double n, double e, double h, int nPos);
		//Implement for text, in case a point is a level point.
		void Text_WriteInfoText(int hSession, string name, string elevation, string codestyle ,string attributes,double n, double e, double h);
		/// <summary>
		/// Converts a block reference handle into a block handle. This links the attribute calls:
		/// the definition call takes hBlock, while the attribute call takes hBlockReference.
		/// </summary>
		long Utility_GetBlockIdFromBlockReference(	int hSession, long hBlockReference);
		void Utility_Regen( 	int hSession);
	}

	/// <summary>
	/// This settings interface has its own fixed Guid for the same binding reason. Its units are
	/// plain ints, and it defines no named values for them.
	/// </summary>
	[GuidAttribute("3181B600-E284-42d5-B0B3-60FDBB863169")]
	[ComVisible(true)]
	public interface ISelvatroToCivil3DSettings
	{
		void Settings_SetDistanceUnits(		int hSession, int units);
		void Settings_SetAngleUnits(			int hSession, int units);
		void GlobalSettings_SetTextSize(			int hSession, double text_size);
		/// <summary>
		/// The getters report through out parameters rather than return values. The text size set
		/// by GlobalSettings_SetTextSize has no matching getter in this interface.
		/// </summary>
		void Settings_GetDistanceUnits(		int hSession, out int units);
		void Settings_GetAngleUnits(		int hSession, out int units);
	}
}
