using System.Collections;
using System.Collections.Generic;

using WelneNix;
using SelvaRel;

using ADB = Autodesk.AutoCAD.DatabaseServices;
using AG = Autodesk.AutoCAD.Geometry;

namespace AlnoTro {
    /// <summary>
    /// Reads the drawing's lines back, in the manner of Arc and Circle; lines are not created here.
    /// </summary>
    public class Line {
        /// <summary>
        /// Rebuilds the session's line cache from model space, one level into block references, and
        /// returns the cache indices.
        /// </summary>
        static public ArrayList GetObjectIdCollection(int hSession) {
            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);
            ADB.Database db = civil3d_session.CurrentDatabase;
            ADB.Transaction trans = civil3d_session.CurrentTransaction;

            ArrayList list = new ArrayList();

            ADB.BlockTable bt = (ADB.BlockTable)trans.GetObject(db.BlockTableId, ADB.OpenMode.ForRead);
            ADB.BlockTableRecord btr = trans.GetObject(bt[ADB.BlockTableRecord.ModelSpace], ADB.OpenMode.ForRead) as ADB.BlockTableRecord;

            civil3d_session.Lines.Clear();

            foreach (ADB.ObjectId obj_id in btr) {
                ADB.DBObject obj = trans.GetObject(obj_id, ADB.OpenMode.ForRead);
                if (obj is ADB.Line) {
                    list.Add(civil3d_session.Lines.Add(obj as ADB.Line, AG.Matrix3d.Identity));
                }
                else if (obj is ADB.BlockReference) {
                    ADB.BlockReference br = obj as ADB.BlockReference;
                    ADB.BlockTableRecord block = trans.GetObject(br.BlockTableRecord, ADB.OpenMode.ForRead) as ADB.BlockTableRecord;
                    foreach (ADB.ObjectId block_obj_id in block) {
                        ADB.Line line = trans.GetObject(block_obj_id, ADB.OpenMode.ForRead) as ADB.Line;
                        if (line != null) {
                            list.Add(civil3d_session.Lines.Add(line, br.BlockTransform));
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The id is an index from the latest GetObjectIdCollection; north is Y and east is X, as the
        /// creators of the other entities store them.
        /// </summary>
        static public void Get(int hSession, long id, out string name, out string layer_name, out double start_n, out double start_e, out double start_h, out double end_n, out double end_e, out double end_h, out int color, out int style, out int width) {
            Civil3DSession civil3d_session = Civil3DSessions.GetSession(hSession);

            InternalRepresentation line = civil3d_session.Lines.Get(id);

            name = line.Name;
            layer_name = line.Layer;
            start_n = line.Start.Y;
            start_e = line.Start.X;
            start_h = line.Start.Z;
            end_n = line.End.Y;
            end_e = line.End.X;
            end_h = line.End.Z;
            color = line.Color;
            style = line.Style;
            width = line.Width;
        }

        // This class contains all lines that have been retrieved from the most recent inquiry query.
        internal class InternalCollection {
            private List<InternalRepresentation> m_Container = new List<InternalRepresentation>();

            public void Clear() {
                m_Container.Clear();
            }

            public long Add(ADB.Line line, AG.Matrix3d transform) {
                long id = m_Container.Count;
                m_Container.Add(new InternalRepresentation(line, transform));
                return id;
            }

            public InternalRepresentation Get(long index) {
                return m_Container[(int)index];
            }
        }

        /// <summary>
        /// Like arcs, lines carry no name, and style and width are reported as 0.
        /// </summary>
        internal class InternalRepresentation {
            public InternalRepresentation(ADB.Line line, AG.Matrix3d transform) {
                Name = System.String.Empty;
                Layer = line.Layer;
                Start = new CoordPoint(line.StartPoint.TransformBy(transform));
                End = new CoordPoint(line.EndPoint.TransformBy(transform));
                Color = Conversions.ConvertFromSystemColor(line.Color.ColorValue);
            }

            public string Name { get; private set; }
            public string Layer { get; private set; }
            public CoordPoint Start { get; private set; }
            public CoordPoint End { get; private set; }
            public int Color { get; private set; }
            public int Style { get { return 0; } }
            public int Width { get { return 0; } }
        }
    }
}
