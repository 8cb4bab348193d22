/*
 * Converts between AutoCAD line weights and pixel widths and between Win32 and .NET color
 * encodings, and replaces listed characters in names with underscores. The methods are independent
 * and keep no state.
 */
using System;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;

namespace WelneNix
{
    public class Conversions
    {
        public static int LineWeightToPixels(LineWeight lw)
        {
            int value = ((int)lw);

            // Line weight values are hundredths of a millimetre, so e.g. 50 (0.50 mm) gives 2
            // pixels; negative values such as ByLayer fall through to 1.
            if (value >= 0 && value <= 30) return 1;
            else if (value > 30 && value <= 60) return 2;
            else if (value > 60 && value <= 90) return 3;
            else if (value > 90 && value <= 106) return 4;
            else if (value > 106) return 5;

            return 1;
        }

        public static LineWeight LineWeightFromPixels(int pixels)
        {
            switch (pixels)
            {
                // 0 and 1 both give 0.30 mm, and so does any negative count; counts above 5 give
                // 2.00 mm.
                case 0:
                case 1: return LineWeight.LineWeight030;
                case 2: return LineWeight.LineWeight060;
                case 3: return LineWeight.LineWeight090;
                case 4: return LineWeight.LineWeight106;
                case 5: return LineWeight.LineWeight140;
                default: if (pixels > 5) return LineWeight.LineWeight200;
                    break;
            }

            return LineWeight.LineWeight030;
        }

        public enum IEObjectTypeWithName { OnBlock = 0, OnLayer = 1, OnNoFilter = 2 };

        public string CreateCorrectCADName(IEObjectTypeWithName type, string name, bool bSetEmptyStrToZero)
        {
            // Characters are replaced only when the flag is true, and then an empty name becomes
            // "0"; with the flag false the name comes back unchanged.
            if (bSetEmptyStrToZero && name == string.Empty) return "0";
            else if (bSetEmptyStrToZero == false) return name;

            string strIllegal = string.Empty;

            switch (type)
            {
                case IEObjectTypeWithName.OnBlock:
                    strIllegal = "! .,?%*@#$%^&'\"\\/|~;[]{}()<>`\t\r\n+=";
                    break;
                case IEObjectTypeWithName.OnLayer:
                    strIllegal = @"<>\/"":?*|,+=";
                    break;
                case IEObjectTypeWithName.OnNoFilter:
                    break;
            }

            // Each listed character becomes an underscore; e.g. block name "a b.c" gives "a_b_c".
            // For OnNoFilter the list is empty, so the name is returned as it is.
            StringBuilder newName = new StringBuilder(name);

            for (int i = 0; i < strIllegal.Length; i++)
            {
                newName.Replace(strIllegal[i], '_');
            }

            return newName.ToString();
        }  

        public static System.Drawing.Color ConvertFromWin32Color(int color)
        {
            // Win32 colors keep red in the low byte, so 0x0000FF gives pure red and 0xFF0000 pure
            // blue.
            int red = (color & 0xFF);
            int green = (color & 0xFF00) >> 8;
            int blue = (color & 0xFF0000) >> 16;
            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        public static int ConvertFromSystemColor(System.Drawing.Color color)
        {
            // Packs red into the low byte, the inverse of ConvertFromWin32Color; alpha is dropped.
            return (color.B << 16) | (color.G << 8) | (color.R);
        }

        public static int ConvertFromAcadAcCmColor(Autodesk.AutoCAD.Interop.Common.AcadAcCmColor color)
        {
            return (color.Blue << 16) | (color.Green << 8) | (color.Red);
        }
    }
}
