using Autodesk.AutoCAD.DatabaseServices;
namespace WelneNix
{
	/// AutoCAD Civil services.
	public class DatabaseServices
	{
		/// Get the ObjectId from the database by key (handle).
		/// handle
		/// database
		/// ObjectId
		public static Autodesk.AutoCAD.DatabaseServices.ObjectId HandleToObjectId(long hLong, Autodesk.AutoCAD.DatabaseServices.Database db)
		{
			// Any failure, such as a handle not present in this database, yields ObjectId.Null
			// rather than throwing, so callers must test for Null.
			try 
			{
				Autodesk.AutoCAD.DatabaseServices.Handle h = new Autodesk.AutoCAD.DatabaseServices.Handle(hLong);
				return db.GetObjectId(false, h, 0);
			}
			catch
			{
				return Autodesk.AutoCAD.DatabaseServices.ObjectId.Null;
			}
		}
		
		/// Get the key (handle) from a given ObjectId.
		/// ObjectId
		/// handle
		public static long ObjectIdToHandle(ObjectId id)
		{
			long h;
			try 
			{
				// Reading the handle of a null or invalid id can throw; 0 is returned in that
				// case, so 0 means "no handle".
				h = id.Handle.Value;
			}
			catch
			{
				h = 0;
			}
			return h;
		}
		
		/// <summary>
		/// Create a new layer if it does not exist, and return ObjectId.
		/// </summary>
		/// <param name="layerName">layer = symbol name or point code</param>
		/// <param name="db">database</param>
		public static Autodesk.AutoCAD.DatabaseServices.ObjectId CreateOrReturnLayer(string layerName, Autodesk.AutoCAD.DatabaseServices.Database db, Autodesk.AutoCAD.DatabaseServices.Transaction trans)
		{
			// An empty name is rejected with ObjectId.Null instead of trying to add a layer with
			// no name; null is not caught here and reaches lt.Has.
			if (layerName == string.Empty)
				return ObjectId.Null;

			// create new layer if necessary
			Autodesk.AutoCAD.DatabaseServices.ObjectId layerTableId = db.LayerTableId;
			Autodesk.AutoCAD.DatabaseServices.LayerTable lt = (Autodesk.AutoCAD.DatabaseServices.LayerTable)trans.GetObject(layerTableId, 
			                                                                                                     Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
			// An existing layer is returned as is, so repeated calls with the same name never add
			// duplicates.
			if (lt.Has(layerName))
				return lt[layerName];

			Autodesk.AutoCAD.DatabaseServices.ObjectId newLayerId = ObjectId.Null;
			using (Autodesk.AutoCAD.DatabaseServices.LayerTableRecord layer = new Autodesk.AutoCAD.DatabaseServices.LayerTableRecord())
			{
				layer.Name = layerName;
				// The table is opened for read first and upgraded only when a record really has to
				// be added.
				lt.UpgradeOpen();
				lt.Add(layer);
				// The record must be registered with the transaction after Add, or it is not
				// committed with it.
				trans.TransactionManager.AddNewlyCreatedDBObject(layer, true);
				newLayerId = layer.ObjectId;
			}
			return newLayerId;
		}

		/// Create Aecc layer.
		/// Aecc document
		/// layer name
		public static void AeccCreateLayer(Autodesk.AECC.Interop.UiLand.IAeccDocument oAeccDoc, string layer_name)
		{
			Autodesk.AutoCAD.Interop.Common.AcadLayers l = oAeccDoc.Layers;

			bool layerExists = false;
			// Names are compared case-sensitively here, so a name differing only in case is
			// treated as new.
			foreach (Autodesk.AutoCAD.Interop.Common.AcadLayer lay in l)
			{
				if (lay.Name == layer_name)
				{
					layerExists = true;
				}
			}

			if (!layerExists)
			{
				l.Add(layer_name);
			}

		}

	}
}
