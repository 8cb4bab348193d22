using System;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
namespace WelneNix
{
	/// Conversion util routines.
	public class Conversions
	{
		public enum IEObjectTypeWithName
		{
			OnBlock,
			OnLayer,
			OnNoFilter
		}
		
		/// <summary>
		/// Convert from AutoCAD LineWeight to Windows GDI pen size (in pixels).
		/// Windows GDI does not support line thickness so let's map them somehow.
		/// </summary>
		/// <param name="lw">AutoCAD line thickness in 1/100mm</param>
		/// <returns>Line thickness in GDI pixels</returns>
		public static int LineWeightToPixels(LineWeight lw)
		{
			// AutoCAD LineWeight -> Pixels 
			int pen = (int)lw;
			// Weights are in hundredths of a millimetre, e.g. 50 (0.50 mm) gives 2 pixels;
			// negative special values such as ByLayer fall to 1.
			if (pen >= 0 && pen <= 30)
				return 1;
			if (pen > 30 && pen <= 60)
				return 2;
			if (pen > 60 && pen <= 90)
				return 3;
			if (pen > 90 && pen <= 106)
				return 4;
			if (pen > 106)
				return 5;
			return 1;
		}
		
		/// <summary>
		/// Convert from Windows GDI pen size to drawing LineWeight.
		/// </summary>
		/// <param name="pixels">Line width in pixels</param>
		public static LineWeight LineWeightFromPixels(int pixels)
		{
			// Pixels -> AutoCAD LineWeight
			switch (pixels)
			{
					// Zero pixels still gives the thinnest real weight, so no pen width maps to a
					// by-layer or default weight.
					case 0: return LineWeight.LineWeight030;
					case 1: return LineWeight.LineWeight030;
					case 2: return LineWeight.LineWeight060;
					case 3: return LineWeight.LineWeight090;
					case 4: return LineWeight.LineWeight106;
					case 5: return LineWeight.LineWeight140;
					default:
						// Widths above 5 all map to 2.00 mm; negative widths fall back to 0.30 mm.
						if (pixels > 5)
							return LineWeight.LineWeight200;
						else
							return LineWeight.LineWeight030;
			}
		}

		/// create correct CAD name
		public string CreateCorrectCADName(IEObjectTypeWithName type, string name, bool bSetEmptyStrToZero)
		{
			// The flag controls both steps: with it set, empty becomes "0"; without it, the name
			// is returned untouched and no characters are replaced.
			if (bSetEmptyStrToZero && name == string.Empty)
				return "0";

			if (bSetEmptyStrToZero == false)
				return name;

			string strForbidden = string.Empty;
			switch (type)
			{
				case IEObjectTypeWithName.OnBlock:
					// Block names get a wider forbidden set than layer names, including space, dot
					// and control characters.
					strForbidden = "! .,?%*@#$%^&'\"\\/|~;[]{}()<>`\t\r\n+=";
					break;
				case IEObjectTypeWithName.OnLayer:
					strForbidden = "<>\\/\":?*|,+=";
					break;
				default:
					break;
			}

			// fix forbidden characters
			StringBuilder sb = new StringBuilder(name);
			// Each forbidden character becomes '_', so "A/B" on a layer gives "A_B"; OnNoFilter
			// leaves the name unchanged.
			for (int i = 0; i < strForbidden.Length; i++)
				sb.Replace(strForbidden[i], '_');
			return sb.ToString();
		}
		
		// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdiplus/gdiplus_examples_1.asp

		/// Convert from Windows BGR type color to .NET Color type.
		/// color in BGR format
		public static System.Drawing.Color ConvertFromWin32Color(int color)
		{
			// The int is BGR: red in the low byte, blue in the third, e.g. 0x00FF0000 gives pure
			// blue; the top byte is ignored.
			int r = color & 0x000000FF;
			int g = (color & 0x0000FF00) >> 8;
			int b = (color & 0x00FF0000) >> 16;

			return System.Drawing.Color.FromArgb(r, g, b);
		}
		
		/// Convert from .NET Color type to Windows type color.
		/// .NET Color type
		/// color in BGR format
		public static int ConvertFromSystemColor(System.Drawing.Color color)
		{
			// Inverse of ConvertFromWin32Color; alpha is dropped.
			return (color.B << 16) + (color.G << 8) + color.R;
		}
		
		/// Convert an Interop AcadAcCmColor to Windows BGR type color (without alpha channel).
		/// AcadAcCmColor
		/// color in BGR format without alpha channel
		public static int ConvertFromAcadAcCmColor(Autodesk.AutoCAD.Interop.Common.AcadAcCmColor color)
		{
			return (color.Blue << 16) + (color.Green << 8) + color.Red;
		}
	}
}
