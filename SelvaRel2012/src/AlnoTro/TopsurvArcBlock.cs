/*
 * Creates a block definition under the given name holding a single arc centred on a
 * north/east/height point, inserts a reference to it in model space and styles the arc. All
 * objects are added through the session's current transaction and are committed only with it.
 * Negative color, style or width values select the ByLayer setting; other values are converted
 * through WelneNix.Conversions or Polyline helpers. The reference's ObjectId, converted by
 * ObjectIdToHandle, is returned, and the arc's is passed back through hLine.
 */
using System;

namespace AlnoTro
{
    public class TopsurvArcBlock
    {
        static public Int64 Create(int hSession,
            String name,
            String layer_name,
            double n, double e, double h,
            double radius, double startAngle, double endAngle,
            int color, int style, int width,
            out Int64 hLine)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document Doc = session.CurrentDocument;
            Autodesk.AutoCAD.DatabaseServices.Transaction Trans = session.CurrentTransaction;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase acCur = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)db.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace oMSpace = acCur.ModelSpace;

            // East maps to X, north to Y and height to Z.
            Autodesk.AutoCAD.Geometry.Point3d insertPt = new Autodesk.AutoCAD.Geometry.Point3d(e, n, h);

            // Opened for write because a new block table record is added to it.
            Autodesk.AutoCAD.DatabaseServices.BlockTable blkTable = (Autodesk.AutoCAD.DatabaseServices.BlockTable)Trans.GetObject(db.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btrBlock = new Autodesk.AutoCAD.DatabaseServices.BlockTableRecord();

            btrBlock.Name = name;
            // The origin and the insertion point are the same point, so the arc centred there
            // appears at (e, n, h) when the reference is drawn.
            btrBlock.Origin = insertPt;
            Autodesk.AutoCAD.DatabaseServices.ObjectId blkId = blkTable.Add(btrBlock);
            Trans.AddNewlyCreatedDBObject(btrBlock, true);

            // The start and end angles go straight to the Arc constructor, which takes them in
            // radians.
            Autodesk.AutoCAD.DatabaseServices.Curve curve = new Autodesk.AutoCAD.DatabaseServices.Arc(insertPt, radius, startAngle, endAngle);
            curve.SetDatabaseDefaults();
            Autodesk.AutoCAD.DatabaseServices.ObjectId cid = btrBlock.AppendEntity(curve);
            Trans.AddNewlyCreatedDBObject(curve, true);

            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)Trans.GetObject(blkTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

            Autodesk.AutoCAD.DatabaseServices.BlockReference blkRef = new Autodesk.AutoCAD.DatabaseServices.BlockReference(insertPt, blkId);

            btr.AppendEntity(blkRef);
            Trans.AddNewlyCreatedDBObject(blkRef, true);

            Autodesk.AutoCAD.DatabaseServices.ObjectId layer_id = WelneNix.DatabaseServices.CreateOrReturnLayer(layer_name, db, Trans);
            // The layer is assigned to the block reference, not to the arc inside the definition.
            blkRef.LayerId = layer_id;

            // A non-negative color is converted by ConvertFromWin32Color; a negative one gives
            // ByLayer, index 256.
            if (color >= 0)
            {
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColor(WelneNix.Conversions.ConvertFromWin32Color(color));
            }
            else
            {
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
            }

            if (style >= 0)
            {
                // Opened for write because a missing linetype may be created in it.
                Autodesk.AutoCAD.DatabaseServices.LinetypeTable ltype_table = (Autodesk.AutoCAD.DatabaseServices.LinetypeTable)db.TransactionManager.GetObject(db.LinetypeTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, false);

                String lineType = Polyline.LineTypeToString(style);
                if (ltype_table.Has(lineType))
                {
                    Autodesk.AutoCAD.DatabaseServices.ObjectId lineTypeId = ltype_table[lineType];
                    curve.LinetypeId = lineTypeId;
                }
                else
                {
                    Autodesk.AutoCAD.DatabaseServices.ObjectId lineTypeId = Polyline.CreateStandardLineStyle(style, ltype_table, Trans);
                    // When creation returns a null id, the arc keeps the linetype given by
                    // SetDatabaseDefaults.
                    if (!lineTypeId.IsNull)
                        curve.LinetypeId = lineTypeId;
                }
            }
            else
            {
                curve.Linetype = "BYLAYER";
            }

            if (width >= 0)
            {
                // A non-negative width is a pixel value turned into a lineweight; a negative one
                // falls back to ByLayer.
                curve.LineWeight = WelneNix.Conversions.LineWeightFromPixels(width);
            }
            else
            {
                curve.LineWeight = Autodesk.AutoCAD.DatabaseServices.LineWeight.ByLayer;
            }

            // The arc's id is returned separately because it lies inside the block definition and
            // differs from the reference's id.
            hLine = WelneNix.DatabaseServices.ObjectIdToHandle(cid);

            return WelneNix.DatabaseServices.ObjectIdToHandle(blkRef.ObjectId);
        }
    }
}
