using System;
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
    [Guid("E9320219-0064-4186-8DF9-3D5372B7DC57"), TypeIdentifier("E932008F-0064-4186-8DF9-3D5372B7DC57", "Autodesk.AECC.Interop.Land.AeccAnchorLocationType")]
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
        aeccBandAnchorSegmentEndLoc = 0x35
    }

    /// <summary>
    /// COM interop enum for how a marker is drawn; values must match the type library.
    /// </summary>
    [Guid("E932023A-0064-4186-8DF9-3D5372B7DC57"), TypeIdentifier("E932008F-0064-4186-8DF9-3D5372B7DC57", "Autodesk.AECC.Interop.Land.AeccMarkerDisplayType")]
    public enum AeccMarkerDisplayType
    {
        aeccUsePointForMarker = 0,
        aeccUseCustomMarker = 1,
        aeccUseSymbolForMarker = 2,
        aeccUseVerticalLineForMarker = 3,
    }

    /// <summary>
    /// COM interop enum for how marker size is measured; values must match the type library.
    /// </summary>
    [Guid("E9320239-0064-4186-8DF9-3D5372B7DC57"), TypeIdentifier("E932008F-0064-4186-8DF9-3D5372B7DC57", "Autodesk.AECC.Interop.Land.AeccMarkerSizeType")]
    public enum AeccMarkerSizeType
    {
        aeccDrawingScale = 0,
        aeccRelativeToScreen = 1,
        aeccAbsoluteUnits = 2,
        aeccFixedScale = 3,
    }

    /// <summary>
    /// COM interop enum for nine text attachment points, numbered across rows from top left to
    /// bottom right.
    /// </summary>
    [Guid("E932021A-0064-4186-8DF9-3D5372B7DC57"), TypeIdentifier("E932008F-0064-4186-8DF9-3D5372B7DC57", "Autodesk.AECC.Interop.Land.AeccTextAttachmentType")]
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
    }

    /// <summary>
    /// Local COM interface type; only members listed here can be called, and DispId 19 must match
    /// the library's dispatch id.
    /// </summary>
    [ComImport, Guid("E932003A-0064-4186-8DF9-3D5372B7DC57"), TypeIdentifier]
    public interface IAeccDatabase : Aec.IAecBaseDatabase, Aec.IAecDatabase, AcadCommon.IAcadDatabase
    {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(19)]
        object ObjectIdToObject([In] int ObjectID);
    }
}
