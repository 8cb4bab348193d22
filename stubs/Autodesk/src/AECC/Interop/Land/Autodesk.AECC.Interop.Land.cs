// Stand-in for the CAD system's Civil 3D COM automation (no CAD program here): the land
// interfaces and enums; LandObjects.cs implements them in memory.
using System;
using System.Collections;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

using Aec = Autodesk.AEC.Interop.Base;
using AecBase = Autodesk.AEC.Interop.UIBase;
using C = System;
using AcadCommon = Autodesk.AutoCAD.Interop.Common;
namespace Autodesk.AECC.Interop.Land
{
    /// <summary>
    /// COM interop enum; the values must match the type library numbers, so members must not be
    /// reordered or renumbered.
    /// </summary>
    [Guid("E9320219-0064-4186-8DF9-3D5372B7DC57")]
    public enum AeccAnchorLocationType
    {
        aeccAnchorTopLeft = 0,
        aeccAnchorTopCenter = 1,
        aeccAnchorTopRight = 2,
        aeccAnchorMiddleLeft = 3,
        aeccAnchorMiddleCenter = 4,
        aeccAnchorMiddleRight = 5,
        aeccAnchorBottomLeft = 6,
        aeccAnchorBottomCenter = 7,
        aeccAnchorBottomRight = 8,
        aeccAnchorStart = 9,
        aeccAnchorMiddle = 10,
        aeccAnchorEnd = 11,
        aeccAnchorLabelLocation = 12,
        aeccAnchorInsertionPoint = 13,
        aeccAnchorStation = 14,
        aeccAnchorSegment = 15,
        /// <summary>
        /// Hex and decimal literals are mixed but still run 0 to 0x35 in order with no gaps.
        /// </summary>
        aeccAnchorPI = 0x10,
        aeccAnchorPVI = 0x11,
        aeccAnchorCurveStart = 0x12,
        aeccAnchorCurveEnd = 0x13,
        aeccAnchorPVIExtension = 20,
        aeccAnchorCurveStartExtension = 0x15,
        aeccAnchorCurveMiddleExtension = 0x16,
        aeccAnchorCurveEndExtension = 0x17,
        aeccAnchorCurveHighPoint = 0x18,
        aeccAnchorCurveLowPoint = 0x19,
        aeccAnchorTangentStart = 0x1a,
        aeccAnchorTangentMiddle = 0x1b,
        aeccAnchorTangentEnd = 0x1c,
        aeccAnchorTangentStartExtension = 0x1d,
        aeccAnchorTangentMiddleExtension = 30,
        aeccAnchorTangentEndExtension = 0x1f,
        aeccAnchorStationExtension = 0x20,
        aeccAnchorBandTop = 0x21,
        aeccAnchorBandMiddle = 0x22,
        aeccAnchorBandBottom = 0x23,
        aeccAnchorStartExtension = 0x24,
        aeccAnchorMiddleExtension = 0x25,
        aeccAnchorEndExtension = 0x26,
        aeccAnchorOffset = 0x27,
        aeccAnchorGradeBreak = 40,
        aeccAnchorGradeBreakExtension = 0x29,
        aeccBandAnchorSegmentStartAndBandTopLoc = 0x2a,
        aeccBandAnchorSegmentStartAndBandMiddleLoc = 0x2b,
        aeccBandAnchorSegmentStartAndBandBotLoc = 0x2c,
        aeccBandAnchorSegmentMiddleAndBandTopLoc = 0x2d,
        aeccBandAnchorSegmentMiddleAndBandMiddleLoc = 0x2e,
        aeccBandAnchorSegmentMiddleAndBandBotLoc = 0x2f,
        aeccBandAnchorSegmentEndAndBandTopLoc = 0x30,
        aeccBandAnchorSegmentEndAndBandMiddleLoc = 0x31,
        aeccBandAnchorSegmentEndAndBandBotLoc = 50,
        aeccBandAnchorSegmentStartLoc = 0x33,
        aeccBandAnchorSegmentMidLoc = 0x34,
        aeccBandAnchorSegmentEndLoc = 0x35,
        // The names the 2012 plug-in uses, on the values of the same meaning.
        aeccTopLeft = aeccAnchorTopLeft,
        aeccCenterLeft = aeccAnchorMiddleLeft,
        aeccBottomLeft = aeccAnchorBottomLeft
    }

    /// <summary>
    /// COM interop enum for how a marker is drawn; values must match the type library.
    /// </summary>
    [Guid("E932023A-0064-4186-8DF9-3D5372B7DC57")]
    public enum AeccMarkerDisplayType
    {
        aeccUsePointForMarker = 0,
        aeccUseCustomMarker = 1,
        aeccUseSymbolForMarker = 2,
        aeccUseVerticalLineForMarker = 3,
        aeccMarkerDisplayBlock = aeccUseSymbolForMarker,
    }

    /// <summary>
    /// COM interop enum for how marker size is measured; values must match the type library.
    /// </summary>
    [Guid("E9320239-0064-4186-8DF9-3D5372B7DC57")]
    public enum AeccMarkerSizeType
    {
        aeccDrawingScale = 0,
        aeccRelativeToScreen = 1,
        aeccAbsoluteUnits = 2,
        aeccFixedScale = 3,
        aeccMarkerSizeTypeDatabaseUnits = aeccAbsoluteUnits,
    }

    /// <summary>
    /// COM interop enum for nine text attachment points, numbered across rows from top left to
    /// bottom right.
    /// </summary>
    [Guid("E932021A-0064-4186-8DF9-3D5372B7DC57")]
    public enum AeccTextAttachmentType
    {
        aeccAttachTextTopLeft = 0,
        aeccAttachTextTopCenter = 1,
        aeccAttachTextTopRight = 2,
        aeccAttachTextMiddleLeft = 3,
        aeccAttachTextMiddleCenter = 4,
        aeccAttachTextMiddleRight = 5,
        aeccAttachTextBottomLeft = 6,
        aeccAttachTextBottomCenter = 7,
        aeccAttachTextBottomRight = 8,
        aeccTextRightBottom = aeccAttachTextBottomRight,
        aeccTextLeftMiddleLine = aeccAttachTextMiddleLeft,
        aeccTextBottomLine = aeccAttachTextBottomLeft,
    }

    /// <summary>
    /// COM interface of the Civil database; DispIds 10000621 and 19 must match the library's
    /// dispatch ids.
    /// </summary>
    [Guid("E932003A-0064-4186-8DF9-3D5372B7DC57")]
    public interface IAeccDatabase : Aec.IAecBaseDatabase, Aec.IAecDatabase, AcadCommon.IAcadDatabase
    {
        AeccPoints Points { [DispId(10000621)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Takes the int ObjectID of a Civil object and returns the object, which callers cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(19)]
        object ObjectIdToObject([In] int ObjectID);
    }

    public interface AeccPoint
    {
        int ObjectID { get; }
        int Number { get; }
        string Name { get; set; }
        string Description { get; set; }
        /// <summary>Setting a name that is no layer of the drawing throws.</summary>
        string Layer { get; set; }
        double Easting { get; }
        double Northing { get; }
        double Elevation { get; }
        AeccPointStyle Style { get; set; }
        AeccLabelStyle LabelStyle { get; set; }
    }

    public interface AeccPoints : IEnumerable
    {
        /// <summary>
        /// location is a double[3] {easting, northing, elevation}; the point gets the next number.
        /// </summary>
        AeccPoint Add(object location);
    }

    public interface AeccPointGroupQueryBuilder
    {
        /// <summary>Point numbers and ranges, comma-separated: "3,7,12" or "100-250".</summary>
        string IncludeNumbers { get; set; }
    }

    public interface AeccPointGroup
    {
        int ObjectID { get; }
        string Name { get; }
        int PointCount { get; }
        AeccPointGroupQueryBuilder QueryBuilder { get; }
    }

    public interface AeccPointGroups : IEnumerable
    {
        AeccPointGroup Add(string name);
    }

    public interface AeccPointStyle
    {
        AeccMarkerDisplayType MarkerType { get; set; }
        string MarkerSymbolName { get; set; }
        AeccMarkerSizeType MarkerSizeType { get; set; }
        double MarkerSize { get; set; }
    }

    /// <summary>The indexer throws for a missing name, Add for a name in use.</summary>
    public interface AeccPointStyles
    {
        AeccPointStyle this[object index] { get; }
        AeccPointStyle Add(string name);
    }

    public interface AeccLabelPropertyString { string Value { get; set; } }
    public interface AeccLabelPropertyAnchor { AeccAnchorLocationType Value { get; set; } }
    public interface AeccLabelPropertyTextAttachment { AeccTextAttachmentType Value { get; set; } }
    public interface AeccLabelPropertyDouble { double Value { get; set; } }
    public interface AeccLabelPropertyColor { int Value { get; set; } }

    public interface AeccLabelStyleBorderStyle
    {
        AeccLabelPropertyDouble Gap { get; }
    }

    public interface AeccLabelStyleTextComponent
    {
        AeccLabelPropertyString Contents { get; }
        AeccLabelPropertyAnchor AnchorPoint { get; }
        AeccLabelPropertyTextAttachment Attachment { get; }
        AeccLabelPropertyDouble Height { get; }
        AeccLabelPropertyColor Color { get; }
        AeccLabelStyleBorderStyle BorderStyle { get; }
    }

    public interface AeccLabelStyleTextComponents
    {
        int Count { get; }
        void Remove(object index);
        AeccLabelStyleTextComponent Add(string name);
    }

    public interface AeccLabelStyle
    {
        AeccLabelStyleTextComponents TextComponents { get; }
    }

    /// <summary>The indexer throws for a missing name, Add for a name in use.</summary>
    public interface AeccLabelStyles
    {
        AeccLabelStyle this[object index] { get; }
        AeccLabelStyle Add(string name);
    }

    public interface AeccSettingsUnitZone { double DrawingScale { get; } }
    public interface AeccSettingsDrawing { AeccSettingsUnitZone UnitZoneSettings { get; } }
    public interface AeccSettingsRoot { AeccSettingsDrawing DrawingSettings { get; } }

    public interface IAeccDisplayStyle { bool Visible { get; set; } }
    public interface AeccDisplayStyle : IAeccDisplayStyle { }

    public interface AeccSurfaceTriangleStyle { AeccDisplayStyle DisplayStylePlan { get; } }
    public interface AeccSurfacePointStyle { AeccDisplayStyle DisplayStylePlan { get; } }
    public interface AeccSurfaceGridStyle { AeccDisplayStyle DisplayStylePlan { get; } }
    public interface AeccSurfaceDirectionStyle { AeccDisplayStyle DisplayStylePlan { get; } }
    public interface AeccSurfaceElevationStyle { AeccDisplayStyle DisplayStylePlan { get; } }
    public interface AeccSurfaceSlopeStyle { AeccDisplayStyle DisplayStylePlan { get; } }
    public interface AeccSurfaceSlopeArrowStyle { AeccDisplayStyle DisplayStylePlan { get; } }
    public interface AeccSurfaceWatershedStyle { AeccDisplayStyle DisplayStylePlan { get; } }

    public interface AeccSurfaceBoundaryStyle
    {
        AeccDisplayStyle DisplayStylePlan { get; }
        bool DisplayExteriorBoundaries { get; set; }
        bool DisplayInteriorBoundaries { get; set; }
    }

    public interface AeccSurfaceContourStyle
    {
        AeccDisplayStyle MajorContourDisplayStylePlan { get; }
        AeccDisplayStyle MinorContourDisplayStylePlan { get; }
        AeccDisplayStyle UserContourDisplayStylePlan { get; }
    }

    public interface IAeccSurfaceStyle
    {
        AeccSurfaceTriangleStyle TriangleStyle { get; }
        AeccSurfaceBoundaryStyle BoundaryStyle { get; }
        AeccSurfaceContourStyle ContourStyle { get; }
        AeccSurfacePointStyle PointStyle { get; }
        AeccSurfaceGridStyle GridStyle { get; }
        AeccSurfaceDirectionStyle DirectionStyle { get; }
        AeccSurfaceElevationStyle ElevationStyle { get; }
        AeccSurfaceSlopeStyle SlopeStyle { get; }
        AeccSurfaceSlopeArrowStyle SlopeArrowStyle { get; }
        AeccSurfaceWatershedStyle WatershedStyle { get; }
    }

    public interface AeccSurfaceStyle : IAeccSurfaceStyle { }

    /// <summary>The indexer throws for a missing name, Add for a name in use.</summary>
    public interface AeccSurfaceStyles
    {
        AeccSurfaceStyle this[object index] { get; }
        AeccSurfaceStyle Add(string name);
    }

    public interface AeccTinCreationData
    {
        string Name { get; set; }
        string Layer { get; set; }
        string BaseLayer { get; set; }
        string Description { get; set; }
        /// <summary>The name of a surface style.</summary>
        string Style { get; set; }
    }

    public class AeccTinCreationDataClass : AeccTinCreationData
    {
        public string Name { get; set; }
        public string Layer { get; set; }
        public string BaseLayer { get; set; }
        public string Description { get; set; }
        public string Style { get; set; }
    }

    public interface AeccTinDefinitionProperties
    {
        bool UseAddPoint { get; set; }
        bool UsePointGroups { get; set; }
    }

    public interface AeccSurfacePointGroups
    {
        void Add(AeccPointGroup group);
    }

    public interface AeccSurface
    {
        int ObjectID { get; }
        string Name { get; }
        string Layer { get; }
    }

    public interface AeccTinSurface : AeccSurface
    {
        AeccTinDefinitionProperties DefinitionProperties { get; }
        AeccSurfacePointGroups PointGroups { get; }
        /// <summary>Rebuilds the triangles from the points of the attached point groups.</summary>
        void Update();
        /// <summary>A double[] of triangle corners, x, y and z each, 9 values a triangle.</summary>
        object OutputTriangles { get; }
        AcadAcCmColor TrueColor { get; }
    }

    public interface AeccSurfaces : IEnumerable
    {
        AeccTinSurface AddTinSurface(AeccTinCreationData data);
    }
}
