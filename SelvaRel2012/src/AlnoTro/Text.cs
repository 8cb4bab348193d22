/*
 * Places multiline text in model space of the session's drawing, inside the session's current
 * transaction, stacking rows downward from a given north/east/height point. Write turns the point
 * and a row number into a position using the session's text size and spacing settings, builds the
 * MText, appends it and returns the new entity's ObjectId converted by ObjectIdToHandle. The
 * info-text overloads make sure each info layer exists through InfoLayers, then write one string
 * per layer, using each layer's Index as its row. Nothing is committed here; the entities live or
 * die with the session's transaction.
 */
using System;

namespace AlnoTro
{
    public class Text
    {
        public static Int64 Write(int hSession, String layer_name, String text, double n, double e, double h, int nPos)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document Doc = session.CurrentDocument;
            Autodesk.AutoCAD.DatabaseServices.Transaction Trans = session.CurrentTransaction;
            SelvaRel.GlobalSettings settings = session.CurrentGlobalSettings;

            // North maps to Y and east to X; each row moves down by one text height plus one
            // spacing. With FontDistance 0.5, TextSize 2, nPos 2 at n=100, e=50: x=50.5,
            // y=100-2*2.5=95.
            double x = e + settings.FontDistance;
            double y = n - nPos * (settings.TextSize + settings.FontDistance);
            double z = h;

            double[] pos = new double[] { x, y, z };

            Autodesk.AutoCAD.Geometry.Point3d point = new Autodesk.AutoCAD.Geometry.Point3d(pos);

            Autodesk.AutoCAD.DatabaseServices.MText m = new Autodesk.AutoCAD.DatabaseServices.MText();

            m.SetDatabaseDefaults();
            m.Location = point;
            m.Layer = layer_name;
            m.Contents = text;
            m.TextHeight = settings.TextSize;
            // BottomLeft makes Location the lower-left corner of the text, so row 0 sits on the
            // line y=n and later rows fall below it.
            m.Attachment = Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.BottomLeft;
            m.Annotative = Autodesk.AutoCAD.DatabaseServices.AnnotativeStates.False;

            // The drawing's current text style is used, not one chosen by the caller.
            m.TextStyleId = db.Textstyle;

            // The block table is only read; model space is opened for write because the new entity
            // is appended to it.
            Autodesk.AutoCAD.DatabaseServices.BlockTable blkTable = (Autodesk.AutoCAD.DatabaseServices.BlockTable)Trans.GetObject(db.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)Trans.GetObject(blkTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            Autodesk.AutoCAD.DatabaseServices.ObjectId objectId = btr.AppendEntity(m);
            // Registers the new entity with the session transaction so it is committed or
            // discarded together with it.
            Trans.AddNewlyCreatedDBObject(m, true);

            return WelneNix.DatabaseServices.ObjectIdToHandle(objectId);
        }

        private static void WriteInfoText(int hSession, InfoLayer il, String text, double n, double e, double h)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Autodesk.AutoCAD.DatabaseServices.Database db = session.CurrentDatabase;
            Autodesk.AutoCAD.DatabaseServices.Transaction Trans = session.CurrentTransaction;

            // The layer is created or fetched first so that Write can assign its name to the
            // MText.
            InfoLayers.CreateOrReturnInfoLayer(il, String.Empty, db, Trans);
            Write(hSession, il.LayerName, text, n, e, h, il.Index);
        }

        /// <summary>
        /// All four strings share one point; only each layer's Index separates them into rows, so
        /// the labels stack beneath each other.
        /// </summary>
        public static void WriteInfoText(int hSession, String name, String elevation, String codestyle, String attributes, double n, double e, double h)
        {
            WriteInfoText(hSession, InfoLayers.NameLayer, name, n, e, h);
            WriteInfoText(hSession, InfoLayers.ElevationLayer, elevation, n, e, h);
            WriteInfoText(hSession, InfoLayers.CodeStyleLayer, codestyle, n, e, h);
            WriteInfoText(hSession, InfoLayers.AttributesLayer, attributes, n, e, h);
        }
    }
}
