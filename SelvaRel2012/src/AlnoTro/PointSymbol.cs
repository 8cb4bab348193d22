using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using WelneNix;
using SelvaRel;

namespace AlnoTro
{
    /// <summary>
    /// Point symbols: one block definition per symbol type, named by SymbolTypeToString, inserted at
    /// a point. The Civil point styles use the same names as their markers.
    /// </summary>
    public class PointSymbol
    {
        public enum EPointSymbolNames
        {
            ePoint, ePlus, eCross, eCircle, eCirclePlus, eCircleCross, eSquare, eSquarePlus, eSquareCross,
            eTriangle, eTrianglePlus, eTriangleCross, eDiamond, eDiamondPlus, eDiamondCross, eNoSymbol, eStar,
            eMaxSymbolName
        }

        /// <summary>
        /// The symbol size on paper; the point styles scale it to the drawing.
        /// </summary>
        public const double SymbolSize = 1.0;

        /// <summary>
        /// The type without a symbol, and any unknown type, map to an empty name.
        /// </summary>
        public static string SymbolTypeToString(int symbol_type)
        {
            if (symbol_type < 0 || symbol_type >= (int)EPointSymbolNames.eMaxSymbolName || symbol_type == (int)EPointSymbolNames.eNoSymbol)
                return String.Empty;

            return "SELVATRO_" + ((EPointSymbolNames)symbol_type).ToString().Substring(1).ToUpperInvariant();
        }

        /// <summary>
        /// Adds the symbol block definitions the drawing does not have yet, and keeps all of them in
        /// the session for Create.
        /// </summary>
        public static void CreateDefinitions(int hSession)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            Database db = session.CurrentDatabase;
            Transaction trans = session.CurrentTransaction;

            BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);

            session.SymbolBlockDefinitions = new Dictionary<string, ObjectId>();
            for (int symbol_type = 0; symbol_type < (int)EPointSymbolNames.eMaxSymbolName; symbol_type++)
            {
                string symbol_name = SymbolTypeToString(symbol_type);
                if (symbol_name == String.Empty)
                    continue;

                if (!bt.Has(symbol_name))
                {
                    BlockTableRecord block = new BlockTableRecord();
                    block.Name = symbol_name;
                    bt.Add(block);
                    trans.AddNewlyCreatedDBObject(block, true);

                    // The symbol's shape is not drawn: a point at the block origin stands for it.
                    DBPoint point = new DBPoint(new Point3d(0, 0, 0));
                    block.AppendEntity(point);
                    trans.AddNewlyCreatedDBObject(point, true);
                }
                session.SymbolBlockDefinitions.Add(symbol_name, bt[symbol_name]);
            }
        }

        /// <summary>
        /// Inserts the symbol of symbol_type at (e, n, h) on the layer named by the code, in the Win32
        /// colour symbol_color (negative: ByLayer), and returns the reference's handle. CreateDefinitions
        /// must have run in the session; a type without a symbol has no definition and throws.
        /// </summary>
        public static long Create(int hSession, string name, string code_name, double n, double e, double h, int symbol_color, int symbol_type)
        {
            Civil3DSession session = Civil3DSessions.GetSession(hSession);
            Database db = session.CurrentDatabase;
            Transaction trans = session.CurrentTransaction;

            BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
            BlockTableRecord msr = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

            BlockReference blkRef = new BlockReference(new Point3d(e, n, h), session.SymbolBlockDefinitions[SymbolTypeToString(symbol_type)]);
            ObjectId blkRefId = msr.AppendEntity(blkRef);
            trans.AddNewlyCreatedDBObject(blkRef, true);

            blkRef.LayerId = WelneNix.DatabaseServices.CreateOrReturnLayer(code_name, db, trans);
            if (symbol_color >= 0)
                blkRef.Color = Autodesk.AutoCAD.Colors.Color.FromColor(Conversions.ConvertFromWin32Color(symbol_color));

            return WelneNix.DatabaseServices.ObjectIdToHandle(blkRefId);
        }
    }
}
