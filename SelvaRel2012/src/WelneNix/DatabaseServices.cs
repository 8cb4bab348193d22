/*
 * Converts between the long handle values passed through the public methods and database
 * ObjectIds. It also finds or creates layers, either in the database or through the COM document.
 * Failures in conversion come back as ObjectId.Null or 0 instead of exceptions.
 */
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop.Common;

namespace WelneNix
{
	/// <summary>
	/// Summary description for DatabaseServices.
	/// </summary>
	public class DatabaseServices
	{
		public static ObjectId HandleToObjectId(long hLong, Database db)
		{
			try
			{
				Handle hHandle = new Handle(hLong);
				// Any exception thrown while resolving the handle is caught and turned into
				// ObjectId.Null.
				ObjectId idObj = db.GetObjectId(false, hHandle, 0);
				return idObj;
			}
			catch
			{
				return ObjectId.Null;
			}
		}

		public static long ObjectIdToHandle(ObjectId id)
		{
			long hLong;
			try
			{
				hLong = id.Handle.Value;
			}
			catch
			{
				hLong = 0;
			}
			return hLong;
		}

		public static ObjectId CreateOrReturnLayer(string layerName, Database db, Transaction trans)
		{
			// An empty name creates nothing and returns ObjectId.Null.
			if (layerName == string.Empty)
				return ObjectId.Null;

			ObjectId layerTableId = db.LayerTableId;
			LayerTable lt = (LayerTable)trans.GetObject(layerTableId, OpenMode.ForRead, false);

			if( lt.Has( layerName ) )
				return lt[layerName];

			ObjectId idLayer = ObjectId.Null;
			using( LayerTableRecord newLayer = new LayerTableRecord() )
			{
				// Assign the layer a name
				newLayer.Name = layerName;

				// Add the new layer to the 
				// layer table
				lt.UpgradeOpen();
                lt.Add(newLayer);
				trans.TransactionManager.AddNewlyCreatedDBObject(newLayer, true);

				//return ObjectId
				idLayer = newLayer.ObjectId;
			}

			return idLayer;
		}

		public static void AeccCreateLayer(IAeccDocument oAeccDoc, string layer_name)
		{
		        
			AcadLayers layers = oAeccDoc.Layers;
			bool found_layer = false;

			// The name match is a case-sensitive string comparison. The loop runs over every layer
			// even after a match.
			foreach (AcadLayer l in layers)
			{
				if (l.Name == layer_name)
				{
					found_layer = true;
				}
			}

			if (!found_layer)
				layers.Add(layer_name);
		}

	}
}
