using System.Collections;
using Autodesk.AutoCAD.DatabaseServices;
using WelneNix;
using SelvaRel;

namespace AlnoTro
{
    /// <summary>
    /// The drawing's layers. A layer's id is its drawing handle, so Create, GetObjectIdCollection and
    /// Get share one kind of id; 0 means failure.
    /// </summary>
    public class Layer
    {
        public static long Create(int hSession, string name)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            return WelneNix.DatabaseServices.ObjectIdToHandle(WelneNix.DatabaseServices.CreateOrReturnLayer(name, session.CurrentDatabase, session.CurrentTransaction));
        }

        /// <summary>
        /// The colour is a Win32 colour, the line style a Polyline style code and the width in
        /// pixels; a negative value leaves that property as the layer has it. A drawing layer has no
        /// point symbol, area fill or transparency, so those are not kept.
        /// </summary>
        public static long Create(int hSession, string name, int color, int line_style, int line_width, int point_symbol, int area_fill_style, int area_transparency)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            Database db = session.CurrentDatabase;
            Transaction trans = session.CurrentTransaction;

            ObjectId idLayer = WelneNix.DatabaseServices.CreateOrReturnLayer(name, db, trans);
            LayerTableRecord layer = (LayerTableRecord)trans.GetObject(idLayer, OpenMode.ForWrite);

            if (color >= 0)
                layer.Color = Autodesk.AutoCAD.Colors.Color.FromColor(Conversions.ConvertFromWin32Color(color));

            if (line_style >= 0)
            {
                LinetypeTable ltt = (LinetypeTable)trans.GetObject(db.LinetypeTableId, OpenMode.ForWrite);
                string linetypeName = Polyline.LineTypeToString(line_style);
                ObjectId idLineType = ltt.Has(linetypeName) ? ltt[linetypeName] : Polyline.CreateStandardLineStyle(line_style, ltt, trans);
                if (!idLineType.IsNull) layer.LinetypeObjectId = idLineType;
            }

            if (line_width >= 0)
                layer.LineWeight = Conversions.LineWeightFromPixels(line_width);

            return WelneNix.DatabaseServices.ObjectIdToHandle(idLayer);
        }

        public static ArrayList GetObjectIdCollection(int hSession)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);

            ArrayList list = new ArrayList();
            LayerTable lt = (LayerTable)session.CurrentTransaction.GetObject(session.CurrentDatabase.LayerTableId, OpenMode.ForRead);
            foreach (ObjectId id in lt)
                list.Add(WelneNix.DatabaseServices.ObjectIdToHandle(id));

            return list;
        }

        /// <summary>
        /// line_style is the Polyline style code of the layer's linetype, 0 for any other linetype; a
        /// layer that is off or frozen is hidden.
        /// </summary>
        public static void Get(int hSession, long layer_id, out string name, out int color, out int line_style, out int line_width, out int point_symbol, out int area_fill_style, out int area_transparency, out bool is_hidden)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            Database db = session.CurrentDatabase;
            Transaction trans = session.CurrentTransaction;

            LayerTableRecord layer = (LayerTableRecord)trans.GetObject(WelneNix.DatabaseServices.HandleToObjectId(layer_id, db), OpenMode.ForRead);
            LinetypeTable ltt = (LinetypeTable)trans.GetObject(db.LinetypeTableId, OpenMode.ForRead);

            name = layer.Name;
            color = Conversions.ConvertFromSystemColor(layer.Color.ColorValue);
            for (line_style = 4; line_style > 0; line_style--)
            {
                string linetypeName = Polyline.LineTypeToString(line_style);
                if (ltt.Has(linetypeName) && ltt[linetypeName].Equals(layer.LinetypeObjectId))
                    break;
            }
            line_width = Conversions.LineWeightToPixels(layer.LineWeight);
            point_symbol = 0;
            area_fill_style = 0;
            area_transparency = 0;
            is_hidden = layer.IsOff || layer.IsFrozen;
        }
    }
}
