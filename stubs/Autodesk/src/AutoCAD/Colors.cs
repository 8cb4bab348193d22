// Stand-in for the CAD system's colour type (no CAD program here). It is also the COM true colour
// (AcadAcCmColor) of the entity that carries it.
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByColor = 194, ByAci = 195 }

    public sealed class Color : AcadAcCmColor
    {
        Color(System.Drawing.Color colorValue) { ColorValue = colorValue; }

        public static Color FromColor(System.Drawing.Color value) => new Color(value);

        /// <summary>
        /// The stand-in keeps no colour table, so a colour given by method and index (ByLayer,
        /// ByBlock, ACI) reports white.
        /// </summary>
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) => new Color(System.Drawing.Color.White);

        public System.Drawing.Color ColorValue { get; }

        int AcadAcCmColor.Red => ColorValue.R;
        int AcadAcCmColor.Green => ColorValue.G;
        int AcadAcCmColor.Blue => ColorValue.B;
    }
}
