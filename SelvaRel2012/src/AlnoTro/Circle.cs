/*
 * Creates circle entities in the drawing's model space and reads circles back as indexed snapshots
 * held on the session. The two Create overloads share the same steps: place the circle, append it
 * to model space inside the session's current transaction, and put it on a layer. The richer
 * overload also sets colour, linetype and lineweight. GetObjectIdCollection must run before Get,
 * because it clears the session's circle collection and refills it from model space and from block
 * references. Get then reads entries by the positions that call returned, not by database handles.
 */
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using WelneNix;
using SelvaRel;

namespace AlnoTro
{
   /// <summary>
   /// Creates circles in the drawing and reads them back.
   /// </summary>
   public class Circle
   {
      #region public methods

      static public long Create ( int hSession 
                          , string name
                          , string layer_name
                          , string code_name
                          , double n
                          , double e
                          , double h
                          , double radius
                          )
      {
         Civil3DSession session = Civil3DSessions.GetSession( hSession );
         Database db = session.CurrentDatabase;
         Document doc = session.CurrentDocument;
         Transaction trans = session.CurrentTransaction;

         // Open the Block table for read
         BlockTable table = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

         BlockTableRecord msr = (BlockTableRecord)trans.GetObject(table[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
         // The point takes X as easting and Y as northing, so the circle lies in plan with h as
         // its elevation.
         Autodesk.AutoCAD.Geometry.Point3d center = new Autodesk.AutoCAD.Geometry.Point3d( e, n, h );
         Autodesk.AutoCAD.Geometry.Vector3d normal = new Autodesk.AutoCAD.Geometry.Vector3d( 0,0,1 );

         // Create our new circle object
         Curve ent = new Autodesk.AutoCAD.DatabaseServices.Circle(center,normal, radius);
         // Defaults are applied before the layer is set further down, so the layer chosen by
         // GetLayerName replaces whatever default layer this assigns.
         ent.SetDatabaseDefaults();

         // Add the new object to the block table record and the transaction
         ObjectId added_entity = msr.AppendEntity( ent );
         // Registering the new entity with the session's transaction makes it commit or roll back
         // with that transaction.
         trans.AddNewlyCreatedDBObject( ent, true );

         ObjectId layer_id = WelneNix.DatabaseServices.CreateOrReturnLayer( GetLayerName( layer_name, code_name ), db, trans );
         ent.LayerId = layer_id;

         // The result is the entity's database handle, unlike the collection positions used by
         // GetObjectIdCollection and Get.
         return WelneNix.DatabaseServices.ObjectIdToHandle( added_entity );
      }


      /// <summary>
      /// Create a circle
      /// </summary>
      static public long Create ( int hSession 
                                , string name
                                , string layer_name
                                , string code_name
                                , double n
                                , double e
                                , double h
                                , double radius
                                , int color
                                , int style
                                , int width
                                )
      {
         Civil3DSession session = Civil3DSessions.GetSession( hSession );
         Database db = session.CurrentDatabase;
         Document doc = session.CurrentDocument;
         Transaction trans = session.CurrentTransaction;

         // Open the Block table for read
         BlockTable table = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

         BlockTableRecord msr = (BlockTableRecord)trans.GetObject(table[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
         Autodesk.AutoCAD.Geometry.Point3d center = new Autodesk.AutoCAD.Geometry.Point3d( e, n, h );
         Autodesk.AutoCAD.Geometry.Vector3d normal = new Autodesk.AutoCAD.Geometry.Vector3d( 0,0,1 );

         // Create our new circle object
         Curve ent = new Autodesk.AutoCAD.DatabaseServices.Circle(center,normal, radius);
         ent.SetDatabaseDefaults();

         // Add the new object to the block table record and the transaction
         ObjectId added_entity = msr.AppendEntity( ent );
         trans.AddNewlyCreatedDBObject( ent, true );

         ObjectId layer_id = WelneNix.DatabaseServices.CreateOrReturnLayer( GetLayerName( layer_name, code_name ), db, trans );
         ent.LayerId = layer_id;

         // now set visual properties
         if( color >= 0 )
         {
            // A non-negative colour is read as a Win32 colour value and converted to an explicit
            // true colour.
            ent.Color = Autodesk.AutoCAD.Colors.Color.FromColor( Conversions.ConvertFromWin32Color( color ) );
         }
         else
         {
            // the layer will determine it
            ent.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex( Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256 );
         }

         // A negative style leaves the linetype to the layer. Otherwise the named linetype is used
         // if the table already has it, or a standard one is created for it.
         if( style >= 0 )
         {
            // The table is opened for write because CreateStandardLineStyle may add a new record
            // to it.
            LinetypeTable lt = (LinetypeTable)db.TransactionManager.GetObject(db.LinetypeTableId, OpenMode.ForWrite, false);

            string requested_line_type = Polyline.LineTypeToString( style );
            if( lt.Has( requested_line_type ) )
            {
               ObjectId line_style_id = lt[requested_line_type];
               ent.LinetypeId = line_style_id;
            }
            else
            {
               ObjectId lt_record = Polyline.CreateStandardLineStyle( style, lt, trans );
               // If no record could be created, the linetype is left as SetDatabaseDefaults set
               // it.
               if( !lt_record.IsNull )
               {
                  ent.LinetypeId = lt_record;
               }
            }
         }
         else
         {
            ent.Linetype = "BYLAYER";
         }

         if( width >= 0 )
         {
            // A non-negative width is treated as a pixel width and mapped to a lineweight; a
            // negative width defers to the layer.
            ent.LineWeight = Conversions.LineWeightFromPixels( width );
         }
         else
         {
            // the layer will determine it
            ent.LineWeight = LineWeight.ByLayer;
         }
            
         return WelneNix.DatabaseServices.ObjectIdToHandle( added_entity );
      }



      /// <summary>
      /// A non-empty code name is the layer name itself. For example, code "TREE" gives layer
      /// "TREE", and an empty code gives layer_name.
      /// </summary>
      private static string GetLayerName( string layer_name, string code_name )
      {
         if( code_name != string.Empty )
         {
            return code_name;
         }
         return layer_name;
      }

      public static ArrayList GetObjectIdCollection( int hSession )
      {
         Civil3DSession session = Civil3DSessions.GetSession( hSession );
         Database db = session.CurrentDatabase;
         Document doc = session.CurrentDocument;
         Transaction trans = session.CurrentTransaction;

         ArrayList list = new ArrayList();

         // Get the block table from the drawing
         BlockTable table = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

         // Get the model space block table record.
         BlockTableRecord msr = trans.GetObject(table[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

         // Clearing first makes the returned positions start at 0 on each call; positions from an
         // earlier call no longer refer to the same circles.
         session.Circles.Clear();

         // Look for circle and arcs
         foreach (ObjectId id in msr)
         {
            DBObject obj = trans.GetObject( id, OpenMode.ForRead );
            // Only Circle entities match this test, so other curve types are skipped.
            if( obj is Autodesk.AutoCAD.DatabaseServices.Circle )
            {
               Autodesk.AutoCAD.DatabaseServices.Circle circle = obj as Autodesk.AutoCAD.DatabaseServices.Circle;
               // Model-space circles are already in world coordinates, so they are stored with the
               // identity transform.
               long index = session.Circles.Add( circle, Autodesk.AutoCAD.Geometry.Matrix3d.Identity );
               list.Add( index );
            }
            else if( obj is BlockReference )
            {
               BlockReference br = obj as BlockReference;
               // Circles inside the referenced block definition are added with that reference's
               // transform. Block references nested inside that definition are not searched.
               ExtractCircles( br, session, list );
            }
         }
      
         return list;
      }

      private static void ExtractCircles( BlockReference br, Civil3DSession session, ArrayList list )
      {
         // get the block table record so we can search the block
         BlockTableRecord btr = session.CurrentTransaction.GetObject( br.BlockTableRecord, OpenMode.ForRead ) as BlockTableRecord;

         // The transform maps block-definition coordinates to world; the centre is moved by it and
         // the radius scaled by it.
         Autodesk.AutoCAD.Geometry.Matrix3d mat_transform = br.BlockTransform;

         // Look for circle and arcs
         foreach( ObjectId id in btr )
         {
            DBObject obj = session.CurrentTransaction.GetObject( id, OpenMode.ForRead );
            if( obj is Autodesk.AutoCAD.DatabaseServices.Circle )
            {
               Autodesk.AutoCAD.DatabaseServices.Circle circle = obj as Autodesk.AutoCAD.DatabaseServices.Circle;
               // Each reference to the same block adds its own entry, so one definition circle
               // inserted twice gives two entries with different centres.
               long index = session.Circles.Add( circle, mat_transform );
               list.Add( index );
            }
         }
      }

      /// <summary>
      /// The handle is a position returned by GetObjectIdCollection; one outside the collection
      /// makes the list indexer throw.
      /// </summary>
      public static void Get( int hSession
                            , long handle
                            , out string name
                            , out string layer_name
                            , out double center_n
                            , out double center_e
                            , out double center_h
                            , out double radius
                            , out int color
                            , out int style
                            , out int width
                            )
      {
         Civil3DSession session = Civil3DSessions.GetSession( hSession );
         Circle.InternalRepresentation ir = session.Circles.Get( handle );

         name = ir.Name;
         layer_name = ir.Layer;

         // The stored centre is X = easting, Y = northing, as Create took them in.
         center_n = ir.Center.Y;
         center_e = ir.Center.X;
         center_h = ir.Center.Z;

         radius = ir.Radius;

         color = ir.Color;
         style = ir.Style;
         width = ir.Width;
      }



      #endregion

      #region Internal Representation
      /// <summary>
      /// A copy of a circle's values taken when it is collected; later edits to the drawing do not
      /// change it.
      /// </summary>
      internal class InternalRepresentation
      {
         /// <summary>
         /// The circle's name
         /// </summary>
         private string m_Name;
         private string m_LayerName;

         private CoordPoint m_Center;
         private double m_Radius;

         private int m_Color;
         private int m_Style;
         private int m_Width;


         /// <summary>
         /// Constructor for the circle representation
         /// </summary>
         /// <param name="circle">The circle upon which to base the construction</param>
         /// <param name="transform">The transform applied to the circle's center and radius</param>
         public InternalRepresentation( Autodesk.AutoCAD.DatabaseServices.Circle circle, Autodesk.AutoCAD.Geometry.Matrix3d transform )
         {
            // The name is always empty, so Get always returns an empty name.
            m_Name = string.Empty;
            m_LayerName = circle.Layer;

            m_Center = new CoordPoint(circle.Center.TransformBy( transform ));
            // The X unit vector is pushed through the transform, and translation does not affect a
            // vector. Its length is the scale along X: a radius 5 circle in a block inserted at
            // scale 2 gives 5 × 2 = 10. With unequal X and Y scales, only the X factor is used.
            m_Radius = circle.Radius * Autodesk.AutoCAD.Geometry.Vector3d.XAxis.TransformBy( transform ).Length;

            // The colour is stored as the Win32 colour of the resolved colour value, not as a
            // colour index or a ByLayer flag.
            m_Color = Conversions.ConvertFromSystemColor(circle.Color.ColorValue);
            // Style and width are not read from the circle and are always stored as 0.
            m_Style = 0;
            m_Width = 0;
         }

         public string Name
         {
            get
            {
               return m_Name;
            }
         }
         public string Layer
         {
            get
            {
               return m_LayerName;
            }
         }
         public int Color
         {
            get
            {
               return m_Color;
            }
         }
         public int Style
         {
            get
            {
               return m_Style;
            }
         }
         public int Width
         {
            get
            {
               return m_Width;
            }
         }

         public double Radius
         {
            get
            {
               return m_Radius;
            }
         }
         public CoordPoint Center
         {
            get
            {
               return m_Center;
            }
         }
      }
      #endregion

      #region Internal Collection
      /// <summary>
      /// Keeps the collected circles in a list, where the position of an entry is the handle handed
      /// out for it.
      /// </summary>
      internal class InternalCollection
      {
         private List<InternalRepresentation> m_Container;

         public InternalCollection()
         {
            m_Container = new List<InternalRepresentation>();
         }

         public void Clear()
         {
            m_Container.Clear();
         }

         public long Add ( Autodesk.AutoCAD.DatabaseServices.Circle circle, Autodesk.AutoCAD.Geometry.Matrix3d transform )
         {
            InternalRepresentation ir = new InternalRepresentation( circle, transform );

            // The handle is the count before adding, so the first entry gets 0 and the second gets
            // 1.
            long handle = m_Container.Count;
            m_Container.Add( ir );
         
            return handle;
         }

         public InternalRepresentation Get( long index )
         {
            // The long index is cast to int for the list indexer.
            return m_Container[(int)index];
         }
      }
      #endregion

   }
}
