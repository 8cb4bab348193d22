/*
 * Builds a named block whose definition holds one curve with no vertices, inserts a reference to
 * it into model space on the given layer, and returns the handles of the reference and of the
 * curve. The curve is a lightweight 2D polyline, or a 3D polyline when use3d is set. hLine is the
 * handle by which the curve can be reached again. The first overload does only this. The second
 * also adds an MText label carrying the block name, placed from session text settings, and styles
 * the curve the way the circle block does. Both need the session's transaction to be open.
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
    public class TopsurvPolylineBlock
    {
        public static long Create(int hSession, string name, string layer_name, double n, double e, double h, bool use3d, out long hLine)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Database database = session.CurrentDatabase;
            Document document = session.CurrentDocument;
            Transaction transaction = session.CurrentTransaction;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase iAcadDatabase = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)database.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace iAcadModelSpace = iAcadDatabase.ModelSpace;

            // point[0] is the easting and point[1] the northing, so X and Y swap relative to the
            // n, e argument order.
            double[] point = new double[3];
            point[0] = e;
            point[1] = n;
            point[2] = h;

            Autodesk.AutoCAD.Geometry.Point3d position = new Autodesk.AutoCAD.Geometry.Point3d(point);

            BlockTable blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForWrite);

            BlockTableRecord blockTableRecord = new BlockTableRecord();
            blockTableRecord.Name = name;
            // The origin equals the insertion point used below, so anything stored in the
            // definition at a point Q also displays at Q in model space.
            blockTableRecord.Origin = position;

            ObjectId blockId = blockTable.Add(blockTableRecord);
            transaction.AddNewlyCreatedDBObject(blockTableRecord, true);



            Curve curve;
            // use3d picks the curve type. A Polyline keeps a single elevation, while a Polyline3d
            // stores a Z for each vertex.
            if (!use3d)
            {
                curve = new Autodesk.AutoCAD.DatabaseServices.Polyline();
            }
            else
            {
                curve = new Polyline3d();
            }
            curve.SetDatabaseDefaults();
            // The curve is appended to the block definition, not to model space. lineId is its id
            // there and becomes hLine.
            ObjectId lineId = blockTableRecord.AppendEntity(curve);
            transaction.AddNewlyCreatedDBObject(curve, true);

            // Create a BlockReference of our block, associate it with
            // the layer and add it to model space

            BlockTableRecord btr = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

            BlockReference blockReference = new BlockReference(position, blockId);

            btr.AppendEntity(blockReference);
            transaction.AddNewlyCreatedDBObject(blockReference, true);

            // The layer is created if missing, and only the reference is put on it.
            ObjectId layer = DatabaseServices.CreateOrReturnLayer(layer_name, database, transaction);
            blockReference.LayerId = layer;
            hLine = DatabaseServices.ObjectIdToHandle(lineId);

            long hBlock = DatabaseServices.ObjectIdToHandle(blockReference.ObjectId);

            return hBlock;
            
        }

        /// <summary>
        /// Same block and empty curve as the first overload, plus a label and curve styling. Color,
        /// style and width each use a negative value to mean ByLayer.
        /// </summary>
        public static long Create(int hSession, string name, string layer_name, double n, double e, double h, int color, int style, int width, bool use3d, out long hLine)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Database database = session.CurrentDatabase;
            Document document = session.CurrentDocument;
            Transaction transaction = session.CurrentTransaction;
            // global_settings supplies TextSize and FontDistance for the label.
            SelvaRel.GlobalSettings global_settings = session.CurrentGlobalSettings;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase iAcadDatabase = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)database.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace iAcadModelSpace = iAcadDatabase.ModelSpace;

            double[] point = new double[3];
            point[0] = e;
            point[1] = n;
            point[2] = h;

            Autodesk.AutoCAD.Geometry.Point3d position = new Autodesk.AutoCAD.Geometry.Point3d(point);

            BlockTable blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForWrite);

            BlockTableRecord blockTableRecord = new BlockTableRecord();
            blockTableRecord.Name = name;
            blockTableRecord.Origin = position;

            ObjectId blockId = blockTable.Add(blockTableRecord);
            transaction.AddNewlyCreatedDBObject(blockTableRecord, true);

            Curve curve;
            if (!use3d)
            {
                curve = new Autodesk.AutoCAD.DatabaseServices.Polyline();
            }
            else
            {
                curve = new Polyline3d();
            }

            curve.SetDatabaseDefaults();

            ObjectId lineId = blockTableRecord.AppendEntity(curve);
            transaction.AddNewlyCreatedDBObject(curve, true);


            double[] text_pos = new double[3];
            // Worked example: e=50, n=80, TextSize=1.5, FontDistance=0.25 place the label at
            // (50.25, 81.75, h), one text height plus the gap above the point.
            text_pos[0] = e + global_settings.FontDistance;
            text_pos[1] = n + global_settings.TextSize + global_settings.FontDistance;
            text_pos[2] = h;

            Point3d text_position = new Point3d(text_pos);

            // The layer is created before the text is put on it by name.
            ObjectId layer = DatabaseServices.CreateOrReturnLayer(layer_name, database, transaction);

            MText text_stat = new MText();
            text_stat.SetDatabaseDefaults();
            text_stat.Location = text_position;
            text_stat.Layer = layer_name;
            text_stat.Contents = name;
            text_stat.TextHeight = global_settings.TextSize;
            // The label takes the drawing's current text style.
            text_stat.TextStyleId = database.Textstyle;
            blockTableRecord.AppendEntity(text_stat);
            transaction.AddNewlyCreatedDBObject(text_stat, true);
            
            // Create a BlockReference of our block, associate it with
            // the layer and add it to model space

            BlockTableRecord btr = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

            BlockReference blockReference = new BlockReference(position, blockId);

            btr.AppendEntity(blockReference);
            transaction.AddNewlyCreatedDBObject(blockReference, true);

            blockReference.LayerId = layer;

            // A non-negative color goes through ConvertFromWin32Color and becomes a true color. A
            // negative one gives color index 256, meaning ByLayer.
            if (color >= 0)
            {
                System.Drawing.Color convertedColor = Conversions.ConvertFromWin32Color(color);
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColor(convertedColor);
            }
            else
            {
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
            }

            // The style number is turned into a linetype name. An existing linetype is reused,
            // otherwise CreateStandardLineStyle is tried. A null result leaves the default
            // linetype from SetDatabaseDefaults in place.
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

            // Width is mapped from pixels to a LineWeight. A negative value leaves lineweight to
            // the layer.
            if (width >= 0)
            {
                LineWeight convertedWidth = Conversions.LineWeightFromPixels(width);
                curve.LineWeight = convertedWidth;
            }
            else
            {
                curve.LineWeight = LineWeight.ByLayer;
            }


            // hLine points at the curve inside the definition, and the return value points at the
            // model-space reference.
            hLine = DatabaseServices.ObjectIdToHandle(lineId);

            long hBlock = DatabaseServices.ObjectIdToHandle(blockReference.ObjectId);

            return hBlock;

        }

    }
}
