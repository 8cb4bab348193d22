/*
 * Builds a named block holding a point marker and an MText label showing the same name, inserts a
 * reference to it into model space on the given layer, and returns the reference's handle. The
 * session's global settings give the label's text height and its offset from the point. The
 * session's current transaction receives every new object. Before it is appended, the reference is
 * given the database's current annotation scale context, although the definition itself is marked
 * non-annotative.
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
using SelvaRel;

namespace AlnoTro
{
    public class TopsurvPointBlock
    {
        public static long Create(int hSession, string name, string layer_name, double n, double e, double h)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Database database = session.CurrentDatabase;
            Document document = session.CurrentDocument;
            Transaction transaction = session.CurrentTransaction;
            GlobalSettings global_settings = session.CurrentGlobalSettings;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase iAcadDatabase = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)database.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace iAcadModelSpace = iAcadDatabase.ModelSpace;

            // X takes the easting and Y the northing, as in the other block builders.
            double[] point = new double[3];
            point[0] = e;
            point[1] = n;
            point[2] = h;

            Autodesk.AutoCAD.Geometry.Point3d position = new Autodesk.AutoCAD.Geometry.Point3d(point);

            BlockTable blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForWrite);

            BlockTableRecord blockTableRecord = new BlockTableRecord();
            blockTableRecord.Name = name;
            blockTableRecord.Origin = position;
            blockTableRecord.Annotative = AnnotativeStates.False;
            

            ObjectId blockId = blockTable.Add(blockTableRecord);
            transaction.AddNewlyCreatedDBObject(blockTableRecord, true);

            // The marker sits at the block origin. With the reference inserted at that same point,
            // it draws at (e, n, h).
            DBPoint point_stat = new DBPoint(position);
            
            blockTableRecord.AppendEntity(point_stat);
            transaction.AddNewlyCreatedDBObject(point_stat, true);


            double[] text_pos = new double[3];
            // The label moves right by FontDistance and up by TextSize plus FontDistance. With
            // e=200, n=100, TextSize=2 and FontDistance=0.5, the MText location is (200.5, 102.5,
            // h). With MText's default top-left attachment, this leaves the first line of text
            // about FontDistance above the point.
            text_pos[0] = e + global_settings.FontDistance;
            text_pos[1] = n +  global_settings.TextSize + global_settings.FontDistance;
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
            // Uses the drawing's current text style rather than a fixed one.
            text_stat.TextStyleId = database.Textstyle;
            blockTableRecord.AppendEntity(text_stat);
            transaction.AddNewlyCreatedDBObject(text_stat, true);

            // Create a BlockReference of our block, associate it with
            // the layer and add it to model space

            BlockTableRecord btr = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

            BlockReference blockReference = new BlockReference(position, blockId);

            // ACDB_ANNOTATIONSCALES is the database's collection of annotation scales, and
            // CurrentContext is the scale in effect now.
            ObjectContextCollection occ = database.ObjectContextManager.GetContextCollection("ACDB_ANNOTATIONSCALES");

            blockReference.AddContext(occ.CurrentContext);

            btr.AppendEntity(blockReference);
            transaction.AddNewlyCreatedDBObject(blockReference, true);

            // Only the reference is moved to the layer. The marker and label inside the definition
            // keep the layers they were given.
            blockReference.LayerId = layer;

            return DatabaseServices.ObjectIdToHandle(blockReference.ObjectId);

        }
    }
}
