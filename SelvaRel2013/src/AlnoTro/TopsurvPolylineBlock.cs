/*
 * Creates a named block definition that holds one empty polyline, either a 2D Polyline or a
 * Polyline3d. It inserts a reference to that block in model space at the given point and returns
 * database handles for the reference and for the polyline. Both overloads work through the
 * database and current transaction of the session that hSession selects. The second overload also
 * puts an MText label with the block name into the block, placed from the session's global text
 * settings. It sets the polyline's color, linetype and line weight from caller codes, where a
 * negative code means ByLayer.
 */
using System;

using C = System;
using Autodesk.AECC.Interop.Land;

using WelneNix;
using SelvaRel;

namespace AlnoTro
{
    public class TopsurvPolylineBlock
    {
        /// <summary>
        /// Returns the block reference's handle and puts the polyline's handle in hLine; only the
        /// reference gets the layer, and the polyline keeps the defaults from SetDatabaseDefaults.
        /// </summary>
        public static Int64 Create(int hSession, String name, String layer_name,
                                    double n, double e, double h, bool use3d, out Int64 hLine)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            Autodesk.AutoCAD.DatabaseServices.Database appDatabase = session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document appDocument = session.CurrentDocument;
            Autodesk.AutoCAD.DatabaseServices.Transaction appTransaction = session.CurrentTransaction;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase civil3DDatabase = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)appDatabase.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace model_space = civil3DDatabase.ModelSpace;

            // The point is built as (e, n, h), so easting becomes X, northing Y and height Z.
            Autodesk.AutoCAD.Geometry.Point3d origin = new Autodesk.AutoCAD.Geometry.Point3d(new double[3] { e, n, h });

            // The block table is opened for write because a record is added to it; AutoCAD rejects
            // a name that is already in the table, so each call needs a new block name.
            Autodesk.AutoCAD.DatabaseServices.BlockTable b_table = (Autodesk.AutoCAD.DatabaseServices.BlockTable)appTransaction.GetObject(appDatabase.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord cb_record = new Autodesk.AutoCAD.DatabaseServices.BlockTableRecord();

            cb_record.Name = name;
            // The base point equals the insertion point used for the reference below, so the
            // reference adds no offset: a vertex at world (e, n, h) inside the block shows at that
            // same spot.
            cb_record.Origin = origin;

            Autodesk.AutoCAD.DatabaseServices.ObjectId block_table_record_id = b_table.Add(cb_record);
            // Every new object must be registered with the transaction this way, so it is
            // committed or dropped along with it.
            appTransaction.AddNewlyCreatedDBObject(cb_record, true);

            Autodesk.AutoCAD.DatabaseServices.Curve curve;
            
            // use3d picks a Polyline3d, whose vertices keep their own Z; otherwise a lightweight
            // Polyline is made, whose vertices all lie in one plane at its elevation.
            if(!use3d)
            {
                curve = new Autodesk.AutoCAD.DatabaseServices.Polyline();
            }
            else
            {
                curve = new Autodesk.AutoCAD.DatabaseServices.Polyline3d();
            }
            curve.SetDatabaseDefaults();
            // The polyline lives in the block definition, not in model space; its id is kept to be
            // handed back as hLine.
            Autodesk.AutoCAD.DatabaseServices.ObjectId poly = cb_record.AppendEntity(curve);
            appTransaction.AddNewlyCreatedDBObject(curve, true);

            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord model_space_record = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)appTransaction.GetObject(b_table[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            Autodesk.AutoCAD.DatabaseServices.BlockReference b_reference = new Autodesk.AutoCAD.DatabaseServices.BlockReference(origin, block_table_record_id);
            model_space_record.AppendEntity(b_reference);
            appTransaction.AddNewlyCreatedDBObject(b_reference, true);

            Autodesk.AutoCAD.DatabaseServices.ObjectId layer_id = DatabaseServices.CreateOrReturnLayer(layer_name, appDatabase, appTransaction);
            b_reference.LayerId = layer_id;

            // Handles go back to the caller rather than ObjectIds, because an ObjectId is valid
            // only while the drawing stays open in the current session.
            hLine = DatabaseServices.ObjectIdToHandle(poly);
            return DatabaseServices.ObjectIdToHandle(b_reference.ObjectId);
        }

        /// <summary>
        /// Works like the first overload and adds a name label; color, style and width each fall
        /// back to ByLayer when negative.
        /// </summary>
        public static Int64 Create(int hSession, String name, String layer_name,
                                   double n, double e, double h, int color, int style, int width, bool use3d, out Int64 hLine)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            Autodesk.AutoCAD.DatabaseServices.Database appDatabase = session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document appDocument = session.CurrentDocument;
            Autodesk.AutoCAD.DatabaseServices.Transaction appTransaction = session.CurrentTransaction;
            GlobalSettings globalSettings = session.CurrentGlobalSettings;

            Autodesk.AutoCAD.Interop.Common.AcadDatabase civil3DDatabase = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)appDatabase.AcadDatabase;
            Autodesk.AutoCAD.Interop.Common.AcadModelSpace model_space = civil3DDatabase.ModelSpace;

            Autodesk.AutoCAD.Geometry.Point3d origin = new Autodesk.AutoCAD.Geometry.Point3d(new double[3] { e, n, h });
            // The label sits up and to the right of the point: with FontDistance 0.5 and TextSize
            // 2 at (e, n) = (100, 200), the MText location is (100.5, 202.5).
            Autodesk.AutoCAD.Geometry.Point3d text_position = new Autodesk.AutoCAD.Geometry.Point3d(new double[3] { e + globalSettings.FontDistance, n + globalSettings.TextSize + globalSettings.FontDistance, h });

            Autodesk.AutoCAD.DatabaseServices.BlockTable b_table = (Autodesk.AutoCAD.DatabaseServices.BlockTable)appTransaction.GetObject(appDatabase.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord cb_record = new Autodesk.AutoCAD.DatabaseServices.BlockTableRecord();

            cb_record.Name = name;
            cb_record.Origin = origin;

            Autodesk.AutoCAD.DatabaseServices.ObjectId block_table_record_id = b_table.Add(cb_record);
            appTransaction.AddNewlyCreatedDBObject(cb_record, true);
            Autodesk.AutoCAD.DatabaseServices.Curve curve;

            if (!use3d)
            {
                curve = new Autodesk.AutoCAD.DatabaseServices.Polyline();
            }
            else
            {
                curve = new Autodesk.AutoCAD.DatabaseServices.Polyline3d();
            }
            curve.SetDatabaseDefaults();
            Autodesk.AutoCAD.DatabaseServices.ObjectId poly = cb_record.AppendEntity(curve);
            appTransaction.AddNewlyCreatedDBObject(curve, true);

            // MText.Layer is set by name and throws if the layer does not exist yet, so the layer
            // is created first.
            Autodesk.AutoCAD.DatabaseServices.ObjectId layer_id = DatabaseServices.CreateOrReturnLayer(layer_name, appDatabase, appTransaction);

            Autodesk.AutoCAD.DatabaseServices.MText text = new Autodesk.AutoCAD.DatabaseServices.MText();
            text.SetDatabaseDefaults();
            text.Location = text_position;
            text.Layer = layer_name;
            text.Contents = name;
            text.TextHeight = globalSettings.TextSize;
            // Uses the drawing's current text style.
            text.TextStyleId = appDatabase.Textstyle;
            // The label goes into the block definition together with the polyline, so it moves
            // with every reference to the block.
            cb_record.AppendEntity(text);
            appTransaction.AddNewlyCreatedDBObject(text, true);

            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord model_space_record = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)appTransaction.GetObject(b_table[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            Autodesk.AutoCAD.DatabaseServices.BlockReference b_reference = new Autodesk.AutoCAD.DatabaseServices.BlockReference(origin, block_table_record_id);
            model_space_record.AppendEntity(b_reference);
            appTransaction.AddNewlyCreatedDBObject(b_reference, true);

            // The reference is placed on the layer only after it is appended to model space; the
            // label inside carries the same layer by name.
            b_reference.LayerId = layer_id;

            // A color of 0 or more is turned into a true color by
            // Conversions.ConvertFromWin32Color; any negative value sets ByLayer, which is AutoCAD
            // color index 256.
            if (color >= 0)
            {
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColor(Conversions.ConvertFromWin32Color(color));
            }
            else
            {
                curve.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
            }
            //Set style of polyline
            if(style >= 0)
            {
                // Polyline here is a class of this program, not the AutoCAD entity; the linetype
                // table is opened for write and passed to its CreateStandardLineStyle when the
                // drawing lacks the linetype.
                Autodesk.AutoCAD.DatabaseServices.LinetypeTable linetypeTable = (Autodesk.AutoCAD.DatabaseServices.LinetypeTable)appDatabase.TransactionManager.GetObject(appDatabase.LinetypeTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, false);
                string linetypeName = Polyline.LineTypeToString(style);
                // An existing linetype of that name is reused; when the created id is null, the
                // curve keeps the linetype set by SetDatabaseDefaults.
                if (linetypeTable.Has(linetypeName))
                {
                    Autodesk.AutoCAD.DatabaseServices.ObjectId linetypeId = linetypeTable[linetypeName];
                    curve.LinetypeId = linetypeId;
                }
                else
                {
                    Autodesk.AutoCAD.DatabaseServices.ObjectId linetypeId = Polyline.CreateStandardLineStyle(style, linetypeTable, appTransaction);
                    if(!linetypeId.IsNull)
                        curve.LinetypeId = linetypeId;
                }
            }
            else
            {
                // Any negative style leaves the polyline on the layer's linetype.
                curve.Linetype = "BYLAYER";
            }

            //Set width of polyline
            if(width >= 0)
            {
                // width is a pixel count that Conversions.LineWeightFromPixels maps to an AutoCAD
                // line weight; a negative width means ByLayer.
                curve.LineWeight = Conversions.LineWeightFromPixels(width);
            }
            else
            {
                curve.LineWeight = Autodesk.AutoCAD.DatabaseServices.LineWeight.ByLayer;
            }
            hLine = DatabaseServices.ObjectIdToHandle(poly);
            return DatabaseServices.ObjectIdToHandle(b_reference.ObjectId);
        }
    }
}
