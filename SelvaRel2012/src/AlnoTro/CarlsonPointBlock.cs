using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using WelneNix;
using SelvaRel;


namespace AlnoTro
{
   /// <summary>
   /// Creates block references for Carlson SurvCADD points and their attributes.
   /// </summary>
   public class CarlsonPointBlock
   {
      /// <summary>
      /// The block definition to use when creating new Carlson SurvCADD point blocks.
      /// </summary>
      public static long BlockDefinition;

      #region public methods
      /// <summary>
      /// Must run before any call to Create, because Create and the attribute definitions it adds
      /// both rely on the handle stored in BlockDefinition.
      /// </summary>
      public static void CreateDefinitions( int hSession )
      {
         // A drawing that already has the "Carlson Point Block" record keeps it.
         BlockDefinition = CreateBlockDefinition( hSession );
      }

      /// <summary>
      /// The coordinates arrive as northing, easting, height, but the insert point is built as (e,
      /// n, h) so that X is easting and Y is northing. Returns the handle of the new block
      /// reference.
      /// </summary>
      static public long Create ( int hSession 
                                , string name
                                , string layer_name
                                , string code_name
                                , double n
                                , double e
                                , double h
                                , string elevation_string
                                , string code_record
                                )
      {
         Civil3DSession session = Civil3DSessions.GetSession( hSession );
         Database db = session.CurrentDatabase;
         Document doc = session.CurrentDocument;
         Transaction trans = session.CurrentTransaction;

         Autodesk.AutoCAD.Interop.Common.AcadDatabase cadDB = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)db.AcadDatabase;
         Autodesk.AutoCAD.Interop.Common.AcadModelSpace cadModel = cadDB.ModelSpace;

         // Define the insert point
         Autodesk.AutoCAD.Geometry.Point3d position = new Autodesk.AutoCAD.Geometry.Point3d( new double[] { e, n, h } );

         // Open the Block table for write
         ObjectId blkDefId = WelneNix.DatabaseServices.HandleToObjectId( BlockDefinition, db );
         BlockTable bt = (BlockTable)trans.GetObject( db.BlockTableId, OpenMode.ForWrite, false );
         BlockTableRecord msr = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite, false);

          // Create our new point reference
         BlockReference blkRef = new BlockReference( position, blkDefId);
         // The reference gets the current annotation scale as a context, so it is scaled with the
         // view's annotation scale.
         ObjectContextCollection occ = db.ObjectContextManager.GetContextCollection("ACDB_ANNOTATIONSCALES");
         blkRef.AddContext( occ.CurrentContext );

         // Add the new object to the block table record and the transaction
         ObjectId blkRefId = msr.AppendEntity( blkRef );
         // The reference is appended and registered with the transaction before its handle is read
         // and before the layer and attributes are set, because the attribute calls locate the
         // reference by that handle.
         trans.AddNewlyCreatedDBObject( blkRef, true );

         long added_block_handle = WelneNix.DatabaseServices.ObjectIdToHandle( blkRefId );

         // With a code, the point goes to "<code>_Points", so points sharing a code share a layer.
         // Without a code, the caller's layer is used.
         ObjectId layer_id = WelneNix.DatabaseServices.CreateOrReturnLayer( GetLayerName( layer_name, code_name ), db, trans );
         blkRef.LayerId = layer_id;

         // Each attribute definition is looked up or created per code, so one code name yields
         // three distinct tags, one each for name, elevation and code.
         long blkAttNameId = CreateOrReturnAttributeDefinition( hSession, InfoLayers.NameLayer, code_name );
         long blkAttElevationId = CreateOrReturnAttributeDefinition( hSession, InfoLayers.ElevationLayer, code_name );
         long blkAttCodeStyleId = CreateOrReturnAttributeDefinition( hSession, InfoLayers.CodeStyleLayer, code_name );

         string nameAttTag = InfoLayers.NameLayer.GenerateAttributeTag(code_name);
         string elevAttTag = InfoLayers.ElevationLayer.GenerateAttributeTag(code_name);
         string codeAttTag = InfoLayers.CodeStyleLayer.GenerateAttributeTag(code_name);

         // All three attributes are placed at the same n, e, h as the block insert point.
         Attributes.CreateAttribute( hSession, added_block_handle, blkAttNameId      , nameAttTag    , name            , n, e, h);
         Attributes.CreateAttribute( hSession, added_block_handle, blkAttElevationId , elevAttTag    , elevation_string, n, e, h);
         Attributes.CreateAttribute( hSession, added_block_handle, blkAttCodeStyleId , codeAttTag    , code_record     , n, e, h);

         return added_block_handle;
      }
      #endregion

      private static string GetLayerName( string layer_name, string code_name )
      {
         // Only an exact empty string counts as "no code". A code made of spaces still produces
         // its own "<code>_Points" layer.
         if( code_name == String.Empty )
         {
            return layer_name;
         }
         return code_name + "_Points";
      }

      private static long CreateBlockDefinition( int hSession )
      {
         Civil3DSession session = Civil3DSessions.GetSession( hSession );
         Database db = session.CurrentDatabase;
         Document doc = session.CurrentDocument;
         Transaction trans = session.CurrentTransaction;

         Autodesk.AutoCAD.Interop.Common.AcadDatabase cadDB = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)db.AcadDatabase;
         Autodesk.AutoCAD.Interop.Common.AcadModelSpace cadModel = cadDB.ModelSpace;

         // Define the insert point
         Autodesk.AutoCAD.Geometry.Point3d position = new Autodesk.AutoCAD.Geometry.Point3d( new double[] { 0,0,0 } );

         // Open the Block table for write
         BlockTable table = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
         
         // You cannot create two block definitions that use the same name
         if( table.Has( "Carlson Point Block" ) )
            return WelneNix.DatabaseServices.ObjectIdToHandle( table["Carlson Point Block"] );
         BlockTableRecord block = new BlockTableRecord();
         block.Name = "Carlson Point Block";
         block.Origin = position;
         // The definition is marked non-annotative even though each reference later gets an
         // annotation scale context.
         block.Annotative = AnnotativeStates.False;

         // Add the new block table record to the block table
         ObjectId block_id = table.Add(block);
         trans.AddNewlyCreatedDBObject(block, true);

         // Create a DB Point to use as a object in the blockdef to force anotation scaling to work
         // seems to force a re-generation of the annotation scale list.
         DBPoint point = new DBPoint(position); 
         // The point at the origin is the definition's only entity here; attribute definitions are
         // added to it later through BlockDefinition.
         block.AppendEntity(point);
         trans.AddNewlyCreatedDBObject(point, true);

         return WelneNix.DatabaseServices.ObjectIdToHandle( block_id );
      }

      #region helpers
      /// <summary>
      /// Lookup order is the session cache first, then a scan, then creation. Every path that finds
      /// or makes a definition stores it in the cache under its tag, so a later call with the same
      /// tag returns the same handle.
      /// </summary>
      private static long CreateOrReturnAttributeDefinition( int hSession, InfoLayer il, string code_name )
      {
         Civil3DSession session = Civil3DSessions.GetSession( hSession );
         Database db = session.CurrentDatabase;
         Document doc = session.CurrentDocument;
         Transaction trans = session.CurrentTransaction;

         Autodesk.AutoCAD.Interop.Common.AcadDatabase cadDB = (Autodesk.AutoCAD.Interop.Common.AcadDatabase)db.AcadDatabase;
         Autodesk.AutoCAD.Interop.Common.AcadModelSpace cadModel = cadDB.ModelSpace;

         // This ensures the info layer for this code exists before any attribute definition that
         // refers to it is looked up or created.
         InfoLayers.CreateOrReturnInfoLayer( il, code_name, db, trans );
         string tag = il.GenerateAttributeTag( code_name );

         // A cache miss surfaces as an exception from the indexer and drops into the scan below.
         try
         {
            // first try the cache
            return (long)session.AttributeDefinitions[tag];
         }
         catch
         {
            // iterate through the block definition to find them 
            BlockTable bt = (BlockTable)trans.GetObject( db.BlockTableId, OpenMode.ForWrite );
            BlockTableRecord msr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;
            // The scan walks the Carlson point block definition, which holds the attribute
            // definitions. When nothing matches, control falls through to creation.
            foreach( ObjectId id in (BlockTableRecord)trans.GetObject( WelneNix.DatabaseServices.HandleToObjectId( BlockDefinition, db ), OpenMode.ForRead ) )
            {
               DBObject obj = trans.GetObject( id, OpenMode.ForRead );
               if( obj is AttributeDefinition )
               {
                  AttributeDefinition atdef = obj as AttributeDefinition;
                  if( atdef.Tag == tag )
                  {
                     long ad_handle = WelneNix.DatabaseServices.ObjectIdToHandle( atdef.ObjectId );
                     session.AttributeDefinitions.Add( tag, ad_handle );
                     return ad_handle;
                  }
               }
            }
         }
         
         // New attribute definitions always go into the Carlson point block definition, so
         // CreateDefinitions must have run first.
         long new_attr_def = Attributes.CreateAttributeDefinition( hSession, BlockDefinition, il, code_name );
         session.AttributeDefinitions.Add( tag, new_attr_def );
         return new_attr_def;
      }
      #endregion
   }
}
