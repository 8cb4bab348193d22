/*
 * Creates Civil 3D (AECC) points in the active drawing over COM interop, and reads a point's
 * number back from the long handle that creation returns. Create and GetPointNumberAsString both
 * get or start the AutoCAD instance through WelneNix.Services, then ask it for the AECC
 * application object by its interface string. When that object is null, they return 0 or an empty
 * string. Create adds the point, names it, makes sure its layer exists, assigns that layer, and
 * turns the point's object id into a handle. GetPointNumberAsString reverses that conversion to
 * find the point again.
 */
using System;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.Land;

namespace QuariTra
{
    public static class AeccPointIE
    {
        public static long Create(string name, string layer_name, double n, double e, double h)
        {
            AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(true);
            AeccApplication aecc_app = (AeccApplication)acad.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());
            if (aecc_app != null)
            {
                IAeccDocument doc = (IAeccDocument)aecc_app.ActiveDocument;

                AeccPoints points = doc.Points;
                // The point array is ordered easting, northing, elevation (X, Y, Z), which is not
                // the parameter order; for example n=5000, e=2000, h=10 gives {2000, 5000, 10}.
                double[] loc = { e, n, h };
                AeccPoint point = points.Add(loc);
                point.Name = name;

                AcadLayers layers = doc.Layers;
                AcadLayer layer = null;
                // Looking up a missing layer by name raises a COM error rather than returning
                // null, so the catch leaves layer null and the next step creates the layer.
                try
                {
                    layer = layers.Item(layer_name);
                }
                catch (System.Exception ex)
                {
                }

                if (layer == null)
                    layers.Add(layer_name);

                // The layer is assigned by name, so it must exist in the drawing by this point,
                // either found above or just added.
                point.Layer = layer_name;

                // The object id is turned into a long handle; this is the value
                // GetPointNumberAsString expects as point_id.
                return WelneNix.AeccDatabaseServices.ObjectIdToHandle(point.ObjectID);
            }

            // 0 tells the caller that no AECC application was available and no point was created.
            return 0;
        }

        /// <summary>
        /// Takes the same steps as the five-argument overload and returns a handle in the same
        /// form.
        /// </summary>
        public static long Create(string name, string layer_name, double n, double e, double h, int color, int style)
        {
            AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(true);
            AeccApplication aecc_app = (AeccApplication)acad.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());
            if (aecc_app != null)
            {
                IAeccDocument doc = (IAeccDocument)aecc_app.ActiveDocument;

                AeccPoints points = doc.Points;
                double[] loc = { e, n, h };
                AeccPoint point = points.Add(loc);
                point.Name = name;

                AcadLayers layers = doc.Layers;
                AcadLayer layer = null;
                try
                {
                    layer = layers.Item(layer_name);
                }
                catch (System.Exception ex)
                {
                }

                if (layer == null)
                    layers.Add(layer_name);

                point.Layer = layer_name;

                return WelneNix.AeccDatabaseServices.ObjectIdToHandle(point.ObjectID);
            }

            return 0;
        }

        public static void SetColor(string id, int color)
        {
        }

        public static void SetStyle(string id, int style)
        {
        }

        public static string GetPointNumberAsString(long point_id)
        {
            AcadApplication acad = WelneNix.Services.GetOrCreateAcadInstance(true);
            AeccApplication aecc_app = (AeccApplication)acad.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());
            if (aecc_app != null)
            {
                IAeccDocument doc = (IAeccDocument)aecc_app.ActiveDocument;
                IAeccDatabase db = (IAeccDatabase)aecc_app.ActiveDocument.Database;

                if (db != null)
                {
                    // Reverses the conversion done in Create, turning the stored handle back into
                    // the integer object id the database uses.
                    int id = WelneNix.AeccDatabaseServices.HandleToObjectId(point_id);

                    // The direct cast throws if the id resolves to an object that is not an
                    // AeccPoint, and nothing here catches that exception.
                    AeccPoint point = (AeccPoint)db.ObjectIdToObject(id);

                    if (point != null)
                    {
                        return point.Number.ToString();
                    }
                }
            }

            // Returned when the AECC application, the database or the point cannot be obtained.
            return string.Empty;
        }

    }
}
