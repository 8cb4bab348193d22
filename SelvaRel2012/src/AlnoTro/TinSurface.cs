/*
 * Creates and fills Civil 3D TIN surfaces through the COM interop and reads existing surfaces back
 * into a cache held by the session. Create and AddPoints connect to AutoCAD through
 * WelneNix.Services and work on the active document; AddPoints builds a new point group for a
 * range of point numbers and attaches it to the surface given by the value Create returned.
 * GetObjectIdCollection clears the session's TinSurfaces collection and refills it with snapshots
 * of top-level TIN surfaces and of those inside blocks referenced from model space. The indexes it
 * returns are the ids that Get and GetVertex expect, so it must run first, and each call replaces
 * the indexes of the previous one.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace AlnoTro
{
    public class TinSurface
    {
        /// <summary>
        /// Returns 0 when the Civil 3D application or its database cannot be obtained; otherwise
        /// the new surface's ObjectID converted by ObjectIdToHandle.
        /// </summary>
        public static Int64 Create(int hSession,
            String name,
            String layer_name,
            String description,
            String style)
        {
            Autodesk.AutoCAD.Interop.AcadApplication oAcadApp = WelneNix.Services.GetOrCreateAcadInstance(true);
            Autodesk.AECC.Interop.UiLand.AeccApplication oAeccApp = (Autodesk.AECC.Interop.UiLand.AeccApplication)oAcadApp.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());

            if (oAeccApp != null)
            {
                Autodesk.AECC.Interop.UiLand.IAeccDocument oAeccDoc = (Autodesk.AECC.Interop.UiLand.IAeccDocument)oAeccApp.ActiveDocument;
                Autodesk.AECC.Interop.Land.IAeccDatabase oAeccDatabase = (Autodesk.AECC.Interop.Land.IAeccDatabase)oAeccApp.ActiveDocument.Database;

                if (oAeccDatabase != null)
                {
                    Autodesk.AECC.Interop.Land.AeccTinCreationData CreationData = new Autodesk.AECC.Interop.Land.AeccTinCreationDataClass();
                    CreationData.Name = name;
                    CreationData.Layer = layer_name;
                    // Layer and BaseLayer both receive layer_name.
                    CreationData.BaseLayer = layer_name;
                    CreationData.Description = description;
                    // The helper returns a style name, adding and configuring the style in the
                    // document the first time it is missing.
                    CreationData.Style = GetOrCreateSelvatroSurfaceStyle(oAeccDoc);

                    Autodesk.AECC.Interop.Land.AeccTinSurface surface = oAeccDoc.Surfaces.AddTinSurface(CreationData);
                    // Point additions and point groups are enabled in the definition here, before
                    // AddPoints attaches groups.
                    surface.DefinitionProperties.UseAddPoint = true;
                    surface.DefinitionProperties.UsePointGroups = true;

                    return WelneNix.AeccDatabaseServices.ObjectIdToHandle(surface.ObjectID);
                }
            }

            return 0;
        }

        public static void AddPoints(int hSession,
            Int64 surface_id,
            String pt_number_first,
            String pt_number_last)
        {
            Autodesk.AutoCAD.Interop.AcadApplication oAcadApp = WelneNix.Services.GetOrCreateAcadInstance(true);
            Autodesk.AECC.Interop.UiLand.AeccApplication oAeccApp = (Autodesk.AECC.Interop.UiLand.AeccApplication)oAcadApp.GetInterfaceObject(WelneNix.Services.GetAeccApplicationString());

            if (oAeccApp != null)
            {
                Autodesk.AECC.Interop.UiLand.IAeccDocument oAeccDoc = (Autodesk.AECC.Interop.UiLand.IAeccDocument)oAeccApp.ActiveDocument;
                Autodesk.AECC.Interop.Land.IAeccDatabase oAeccDatabase = (Autodesk.AECC.Interop.Land.IAeccDatabase)oAeccApp.ActiveDocument.Database;

                if (oAeccDatabase != null)
                {
                    // surface_id is converted back to an object id; if the lookup yields null,
                    // nothing is added.
                    Int32 obj_id = WelneNix.AeccDatabaseServices.HandleToObjectId(surface_id);
                    Autodesk.AECC.Interop.Land.AeccTinSurface surface = (Autodesk.AECC.Interop.Land.AeccTinSurface)oAeccDatabase.ObjectIdToObject(obj_id);

                    if (surface != null)
                    {
                        // A fresh GUID name on every call keeps each new group from clashing with
                        // group names already in the document.
                        String group_name = GetNewPointGroupName();
                        Autodesk.AECC.Interop.Land.AeccPointGroup pointGroup = oAeccDoc.PointGroups.Add(group_name);

                        // With first "100" and last "150" the query string is "100-150", a single
                        // number range for IncludeNumbers.
                        String numbers = pt_number_first + "-" + pt_number_last;
                        pointGroup.QueryBuilder.IncludeNumbers = numbers;

                        SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);
                        var doc = session.CurrentDocument;
                        var ed = doc.Editor;
                        // The count is read after the query is set, so the message reports how
                        // many points the range matched.
                        String s = "AddPoints, group name = " + pointGroup.Name + ", num of points= " + pointGroup.PointCount.ToString();
                        ed.WriteMessage(s);

                        surface.PointGroups.Add(pointGroup);
                        // Update rebuilds the surface so the newly attached group takes effect.
                        surface.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Guid.ToString() gives the 36-character hyphenated form, unique per call.
        /// </summary>
        public static String GetNewPointGroupName()
        {
            Guid guid = Guid.NewGuid();
            return guid.ToString();
        }

        /// <summary>
        /// Looking the style up by name throws when it is missing, and the catch branch then adds
        /// and configures it; any exception from the lookup leads to creation. The found style is
        /// discarded, and the name is returned in both cases.
        /// </summary>
        public static String GetOrCreateSelvatroSurfaceStyle(Autodesk.AECC.Interop.UiLand.IAeccDocument oAeccDoc)
        {
            String style_name = "Selvatro Surface Style";
            try
            {
                Autodesk.AECC.Interop.Land.AeccSurfaceStyle style = oAeccDoc.SurfaceStyles[style_name];
            }
            catch
            {
                Autodesk.AECC.Interop.Land.AeccSurfaceStyle style = oAeccDoc.SurfaceStyles.Add(style_name);

                Autodesk.AECC.Interop.Land.IAeccSurfaceStyle iStyle = style;

                Autodesk.AECC.Interop.Land.IAeccDisplayStyle iDStyle = null;

                // In plan view the style shows triangles and exterior boundaries and hides
                // interior boundaries, all contours, points, grid, direction, elevation, slope,
                // slope arrows and watersheds.
                iDStyle = iStyle.TriangleStyle.DisplayStylePlan;
                iDStyle.Visible = true;

                iStyle.BoundaryStyle.DisplayExteriorBoundaries = true;
                iDStyle = iStyle.BoundaryStyle.DisplayStylePlan;
                iDStyle.Visible = true;

                iStyle.BoundaryStyle.DisplayInteriorBoundaries = false;

                iDStyle = iStyle.ContourStyle.MajorContourDisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.ContourStyle.MinorContourDisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.ContourStyle.UserContourDisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.PointStyle.DisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.GridStyle.DisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.DirectionStyle.DisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.ElevationStyle.DisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.SlopeStyle.DisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.SlopeArrowStyle.DisplayStylePlan;
                iDStyle.Visible = false;

                iDStyle = iStyle.WatershedStyle.DisplayStylePlan;
                iDStyle.Visible = false;
            }
            return style_name;
        }

        /// <summary>
        /// A snapshot of one TIN surface taken at construction: name, layer, color and vertices
        /// already moved by a transform; later edits to the surface are not reflected.
        /// </summary>
        internal class InternalRepresentation
        {
            public class Vertex
            {
                /// <summary>
                /// The position is copied into a CoordPoint when the vertex is built.
                /// </summary>
                CoordPoint m_Position;

                public Vertex(Autodesk.AutoCAD.Geometry.Point3d point)
                {
                    m_Position = new CoordPoint(point);
                }

                public CoordPoint Position
                {
                    get { return m_Position; }
                }
            }

            String m_Name;
            String m_LayerName;
            List<Vertex> m_Vertices;
            Int32 m_Color;
            Int32 m_Style;
            Int32 m_Width;

            public InternalRepresentation(Autodesk.AECC.Interop.Land.AeccTinSurface surface, Autodesk.AutoCAD.Geometry.Matrix3d transform)
            {
                m_Vertices = new List<Vertex>();

                m_Name = surface.Name;
                m_LayerName = surface.Layer;

                // OutputTriangles is read as a flat run of doubles taken three at a time as x, y,
                // z. Six values give two vertices; a trailing incomplete triple is dropped, and a
                // non-array result leaves the list empty.
                Object obj = surface.OutputTriangles;
                if (obj is System.Array)
                {
                    System.Array arr = obj as System.Array;
                    int mode = 0;
                    double x = 0;
                    double y = 0;
                    double z = 0;

                    foreach (double val in arr)
                    {
                        switch (mode)
                        {
                            case 0:
                                x = val;
                                break;
                            case 1:
                                y = val;
                                break;
                            case 2:
                                z = val;
                                break;
                        }
                        mode++;
                        if (mode == 3)
                        {
                            mode = 0;
                            Autodesk.AutoCAD.Geometry.Point3d point = new Autodesk.AutoCAD.Geometry.Point3d(x, y, z);
                            // The transform maps block-contained surfaces into model-space
                            // coordinates; top-level surfaces pass Identity and keep their
                            // coordinates.
                            Vertex new_vertex = new Vertex(point.TransformBy(transform));
                            m_Vertices.Add(new_vertex);
                        }
                    }
                }
                m_Color = WelneNix.Conversions.ConvertFromAcadAcCmColor(surface.TrueColor);
                // Style and Width are not read from the surface and stay 0.
                m_Style = 0;
                m_Width = 0;
            }

            public String Name { get { return m_Name; } }
            public String Layer { get { return m_LayerName; } }
            public List<Vertex> Vertices { get { return m_Vertices; } }
            public Int32 Color { get { return m_Color; } }
            public Int32 Style { get { return m_Style; } }
            public Int32 Width { get { return m_Width; } }
        };

        /// <summary>
        /// Index-addressed list of snapshots: an item's id is its position, so ids are valid only
        /// until the next Clear.
        /// </summary>
        internal class InternalCollection
        {
            List<InternalRepresentation> m_Container;

            public InternalCollection()
            {
                m_Container = new List<InternalRepresentation>();
            }

            public void Clear()
            {
                m_Container.Clear();
            }

            public Int64 Add(Autodesk.AECC.Interop.Land.AeccTinSurface surface, Autodesk.AutoCAD.Geometry.Matrix3d transform)
            {
                InternalRepresentation new_item = new InternalRepresentation(surface, transform);
                // Count before the append is the new item's index: the first item gets 0, the
                // second 1.
                Int64 index = m_Container.Count;
                m_Container.Add(new_item);
                return index;
            }

            public InternalRepresentation Get(Int64 index)
            {
                // The Int64 id is cast to Int32 for the list; an id outside the list makes the
                // indexer throw.
                return m_Container[(Int32)index];
            }
        };

        /// <summary>
        /// Returns an ArrayList of boxed Int64 indexes into session.TinSurfaces, not drawing
        /// handles.
        /// </summary>
        public static ArrayList GetObjectIdCollection(int hSession)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);

            Autodesk.AECC.Interop.UiLand.AeccApplication oApp = session.CurrentAeccApplication;
            Autodesk.AECC.Interop.UiLand.IAeccDocument aeccDoc = (Autodesk.AECC.Interop.UiLand.IAeccDocument)oApp.ActiveDocument;
            Autodesk.AECC.Interop.Land.AeccSurfaces oAeccSurfaces = aeccDoc.Surfaces;

            Autodesk.AutoCAD.Interop.Common.AcadBlocks acBlocks = aeccDoc.Blocks;

            ArrayList tinsurface_objectids = new ArrayList();

            // Clearing first makes indexes restart at 0 and match positions in the rebuilt list.
            session.TinSurfaces.Clear();

            if (oAeccSurfaces != null)
            {
                foreach (Autodesk.AECC.Interop.Land.AeccSurface surface in oAeccSurfaces)
                {
                    if (surface is Autodesk.AECC.Interop.Land.AeccTinSurface)
                    {
                        Autodesk.AECC.Interop.Land.AeccTinSurface tinsurface = surface as Autodesk.AECC.Interop.Land.AeccTinSurface;
                        Int64 new_item = session.TinSurfaces.Add(tinsurface, Autodesk.AutoCAD.Geometry.Matrix3d.Identity);
                        tinsurface_objectids.Add(new_item);
                    }
                }
            }
            
            // Any exception during the block scan ends it silently; surfaces added up to that
            // point, including all top-level ones, stay in the collection and the returned list.
            try
            {
                Autodesk.AutoCAD.Interop.Common.AcadModelSpace oModelSpace = aeccDoc.ModelSpace;

                foreach (Autodesk.AutoCAD.Interop.Common.AcadEntity ent in oModelSpace)
                {
                    if (ent is Autodesk.AutoCAD.Interop.Common.AcadBlockReference)
                    {
                        Autodesk.AutoCAD.Interop.Common.AcadBlockReference blkRef = ent as Autodesk.AutoCAD.Interop.Common.AcadBlockReference;
                        String refName = blkRef.Name;
                        // The block definition is found through the reference's name, and every
                        // object inside it is checked for a TIN surface.
                        Autodesk.AutoCAD.Interop.Common.AcadBlock blk = acBlocks.Item(refName);

                        foreach (Object obj in blk)
                        {
                            if (obj is Autodesk.AECC.Interop.Land.AeccTinSurface)
                            {
                                Autodesk.AECC.Interop.Land.AeccTinSurface tinsurface = obj as Autodesk.AECC.Interop.Land.AeccTinSurface;
                                // The matrix is built from the reference and its definition, so
                                // each inserted copy of a block yields its own transformed
                                // snapshot.
                                Autodesk.AutoCAD.Geometry.Matrix3d transform = WelneNix.AeccDatabaseServices.GetTransformMatrix(blkRef, blk);
                                Int64 new_item = session.TinSurfaces.Add(tinsurface, transform);
                                tinsurface_objectids.Add(new_item);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return tinsurface_objectids;
        }

        /// <summary>
        /// id must be an index from the latest GetObjectIdCollection call on the same session.
        /// </summary>
        public static void Get(int hSession, Int64 id, 
            out String name, 
            out String layer_name,
            out Int32 vertex_count)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);
            InternalRepresentation surface = session.TinSurfaces.Get(id);

            name = surface.Name;
            layer_name = surface.Layer;
            vertex_count = surface.Vertices.Count;
        }

        public static void GetVertex(int hSession, Int64 handle, Int32 vertex_id,
            out double n,
            out double e,
            out double h)
        {
            SelvaRel.Civil3DSession session = SelvaRel.Civil3DSessions.GetSession(hSession);
            InternalRepresentation surface = session.TinSurfaces.Get(handle);
            // vertex_id must lie between 0 and vertex_count - 1 as reported by Get; otherwise the
            // list indexer throws.
            InternalRepresentation.Vertex vertex = surface.Vertices[vertex_id];

            // Y is returned as n and X as e, the pairing Text.Write uses when placing labels.
            n = vertex.Position.Y;
            e = vertex.Position.X;
            h = vertex.Position.Z;
        }
    }
}
