/*
 * Creates Civil 3D point groups by name and adds points to them through the AECC COM object model,
 * naming each group by a long handle that is converted to and from an ObjectId. Create returns the
 * handle of an existing group with that name or makes a new group. AddPoint resolves that handle,
 * adds a point to the drawing's point collection and widens the group's include-numbers query to
 * cover the new point number. Neither method catches exceptions, so failures reach the caller.
 */
using Autodesk.AutoCAD.Interop;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;

namespace QuariTra
{
    public static class PointGroupIE
    {
        // Creates a PointGroup in Civil 3D
        
        // returns ObjectId handle of the point group
        public static long Create(string name)
        {
            AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

            // A null from GetInterfaceObject casts to null and is caught by the check below. A
            // non-null object of another type throws InvalidCastException to the caller.
            AeccApplication aecc_app = (AeccApplication)app.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());

            if (aecc_app != null)
            {
                var acDocument = (IAeccDocument)aecc_app.ActiveDocument;
                var acDB = (IAeccDatabase)aecc_app.ActiveDocument.Database;

                if (acDocument != null)
                {
                    // Names are compared with ==, an ordinal, case-sensitive comparison, so
                    // "Trees" and "trees" count as different groups.
                    foreach (AeccPointGroup group in acDocument.PointGroups)
                    {
                        if (group.Name == name)
                        {
                            return WelneNix.AeccDatabaseServices.ObjectIdToHandle(group.ObjectID);
                        }
                    }

                    // if we reach here, the point group doesn't exist

                    var pointGroup = acDocument.PointGroups.Add(name);
                    return WelneNix.AeccDatabaseServices.ObjectIdToHandle(pointGroup.ObjectID);
                }
            }

            // Returned when the AECC application or its active document is null.
            return 0;
        }

        // creates a point inside a civil 3d point group
        // n, e, h - coordinates of the point
        public static void AddPoint(long point_group_handle, double n, double e, double h)
        {
            AcadApplication app = WelneNix.Services.GetOrCreateAcadInstance(true);

            AeccApplication aecc_app = (AeccApplication)app.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());

            if (aecc_app != null)
            {
                var acDocument = (IAeccDocument)aecc_app.ActiveDocument;
                var acDB = (IAeccDatabase)aecc_app.ActiveDocument.Database;

                if (acDB != null)
                {
                    // The explicit cast throws InvalidCastException if the handle names an object
                    // that is not a point group.
                    var pointGroup = (AeccPointGroup)acDB.ObjectIdToObject(WelneNix.AeccDatabaseServices.HandleToObjectId(point_group_handle));

                    if (pointGroup != null)
                    {
                        // The array order is east, north, height, so n and e trade places here.
                        double[] point_coordinates = new double[] { e, n, h };

                        var newPoint = acDB.Points.Add(point_coordinates);
                        string includedNumbers = pointGroup.QueryBuilder.IncludeNumbers;
                        // Appends the new point number to the comma-separated include list. For
                        // example, a null or empty list becomes "57", and "12,15" becomes
                        // "12,15,57".
                        pointGroup.QueryBuilder.IncludeNumbers = string.IsNullOrEmpty(includedNumbers) ? newPoint.Number.ToString() : includedNumbers + "," + newPoint.Number.ToString();
                    }
                }
            }
        }
    }
}
