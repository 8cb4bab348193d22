/*
 * Builds a new named block definition holding one circle, inserts a reference to it into model
 * space on a given layer, and returns the handles of both. The session handle selects the database
 * and the open transaction that every new object joins, so the caller must have a session with a
 * transaction open first. The circle's color, linetype and lineweight are set after it has been
 * added, with a negative argument meaning ByLayer in each case. The layer goes on the reference,
 * not on the circle.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using AcadGeometry;
using WelneNix;

namespace AlnoTro
{
    public class TopsurvCircleBlock
    {
        public static long Create(int hSession, string name, string layer_name, double n, double e, double h, double radius, int color, int style, int width, out long hLine)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Database database = session.CurrentDatabase;
            Document document = session.CurrentDocument;
            Transaction transaction = session.CurrentTransaction;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase iAcadDatabase = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)database.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace iAcadModelSpace = iAcadDatabase.ModelSpace;

            // Northing and easting swap into Y and X: n=100, e=200, h=5 gives the point (200, 100,
            // 5).
            Autodesk.AutoCAD.Geometry.Point3d position = new Autodesk.AutoCAD.Geometry.Point3d(e, n, h);

            BlockTable blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForWrite);

            BlockTableRecord blockTableRecord = new BlockTableRecord();
            blockTableRecord.Name = name;
            blockTableRecord.Origin = position;

            // Names in a block table are unique, so name has to be one not already in use in this
            // drawing.
            ObjectId blockId = blockTable.Add(blockTableRecord);
            transaction.AddNewlyCreatedDBObject(blockTableRecord, true);

            Vector3d vec = new Vector3d(0, 0, 1);
            // The circle's center is both the block origin and the insertion point. A reference at
            // P to a block with origin P maps an entity point Q to P + (Q − P) = Q, so the circle
            // draws exactly at (e, n, h), lying flat around the Z axis.
            Curve curve = new Autodesk.AutoCAD.DatabaseServices.Circle(position, vec, radius);
            curve.SetDatabaseDefaults();
            ObjectId circleId = blockTableRecord.AppendEntity(curve);
            transaction.AddNewlyCreatedDBObject(curve, true);

            // Model space is opened for write so the reference can be appended. The circle itself
            // lives only inside the block definition.
            BlockTableRecord btr = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
            BlockReference blockReference = new BlockReference(position, blockId);
            btr.AppendEntity(blockReference);
            transaction.AddNewlyCreatedDBObject(blockReference, true);

            ObjectId layer = DatabaseServices.CreateOrReturnLayer(layer_name, database, transaction);
            blockReference.LayerId = layer;

            // A non-negative value goes through ConvertFromWin32Color and is set as a true color.
            // A negative one falls back to color index 256, which is ByLayer.
            if (color >= 0)
            {
                System.Drawing.Color convertedColor = Conversions.ConvertFromWin32Color(color);
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColor(convertedColor);
            }
            else
            {
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
            }

            // The style number maps to a linetype name. An existing linetype of that name is
            // reused, otherwise one is created. If creation yields a null id, the circle keeps the
            // linetype SetDatabaseDefaults gave it.
            if (style >= 0)
            {
                LinetypeTable lineTypeTable = (LinetypeTable)database.TransactionManager.GetObject(database.LinetypeTableId, OpenMode.ForWrite, false);
                string linestyle_name = Polyline.LineTypeToString(style);
                if (lineTypeTable.Has(linestyle_name) == true)
                {
                    ObjectId lineType = lineTypeTable[linestyle_name];
                    curve.LinetypeId = lineType;
                }
                else
                {
                    ObjectId lineType = Polyline.CreateStandardLineStyle(style, lineTypeTable, transaction);
                    if (!lineType.IsNull)
                    {
                        curve.LinetypeId = lineType;
                    }
                }
            }
            else
            {
                curve.Linetype = "BYLAYER";
            }

            // Width goes through LineWeightFromPixels. A negative value leaves lineweight to the
            // layer.
            if (width >= 0)
            {
                LineWeight convertedWidth = Conversions.LineWeightFromPixels(width);
                curve.LineWeight = convertedWidth;
            }
            else
            {
                curve.LineWeight = LineWeight.ByLayer;
            }

            // hLine identifies the circle inside the definition, while the return value identifies
            // the model-space reference. Utility.GetBlockIdFromBlockReference leads from the
            // reference back to the definition.
            hLine = DatabaseServices.ObjectIdToHandle(circleId);

            long hBlock = DatabaseServices.ObjectIdToHandle(blockReference.ObjectId);

            return hBlock;
        }
    }
}
