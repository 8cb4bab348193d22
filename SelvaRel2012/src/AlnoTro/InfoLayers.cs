using Autodesk.AutoCAD.DatabaseServices;
using WelneNix;

namespace AlnoTro
{
    /// <summary>
    /// A layer for one kind of point information (name, elevation, code, attributes) and the
    /// attribute that carries it in a point block. Index is its row below the point. A code name
    /// gives each code its own layer and attribute tag; an empty code gives the plain ones.
    /// </summary>
    public class InfoLayer
    {
        public InfoLayer(string layer_name, int layer_color, string attr_name, string attr_tag, int index)
        {
            LayerName = layer_name;
            LayerColor = layer_color;
            AttrName = attr_name;
            AttrTag = attr_tag;
            Index = index;
        }

        public string LayerName { get; private set; }
        /// <summary>A Win32 colour.</summary>
        public int LayerColor { get; private set; }
        public string AttrName { get; private set; }
        public string AttrTag { get; private set; }
        public int Index { get; private set; }

        public string GenerateLayerName(string code_name)
        {
            return code_name == string.Empty ? LayerName : code_name + "_" + LayerName;
        }

        public string GenerateAttributeTag(string code_name)
        {
            return code_name == string.Empty ? AttrTag : code_name + "_" + AttrTag;
        }
    }

    public static class InfoLayers
    {
        public static readonly InfoLayer NameLayer = new InfoLayer("Name", 0x0000FF, "Name", "NAME", 0);
        public static readonly InfoLayer ElevationLayer = new InfoLayer("Elevation", 0x00FF00, "Elevation", "ELEVATION", 1);
        public static readonly InfoLayer CodeStyleLayer = new InfoLayer("Code", 0xFF0000, "Code", "CODE", 2);
        public static readonly InfoLayer AttributesLayer = new InfoLayer("Attributes", 0x00FFFF, "Attributes", "ATTRIBUTES", 3);

        /// <summary>
        /// Creates the info layer for the code if the drawing lacks it, and gives it the layer colour.
        /// </summary>
        public static ObjectId CreateOrReturnInfoLayer(InfoLayer il, string code_name, Database db, Transaction trans)
        {
            ObjectId layer_id = DatabaseServices.CreateOrReturnLayer(il.GenerateLayerName(code_name), db, trans);
            LayerTableRecord layer = (LayerTableRecord)trans.GetObject(layer_id, OpenMode.ForWrite);
            layer.Color = Autodesk.AutoCAD.Colors.Color.FromColor(Conversions.ConvertFromWin32Color(il.LayerColor));
            return layer_id;
        }
    }
}
