/*
 * Builds and caches, per session, the Civil 3D point styles and the single point label style, then
 * hands point styles back by symbol type. CreateDefinitions must run before GetAeccPointStyle, and
 * it stores its results on the session found through the handle. Both create helpers reuse a
 * same-named style already in the active drawing and overwrite its settings, sizing markers and
 * text from the drawing scale.
 */
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AutoCAD.Interop;
using System;
using System.Collections.Generic;
using Point = Autodesk.AutoCAD.Geometry.Point2d;

namespace AlnoTro
{
	/// PointStyle class.
	public class PointStyle
	{
		public static void CreateDefinitions(int hSession)
		{
			SelvaRel.Civil3DSession srv = SelvaRel.Civil3DSessions.GetSession(hSession);

			// The dictionary is created before the loop, so once this runs a later call never
			// refills it, even if some symbols failed.
			if (srv.AeccPointStyles == null)
			{
				srv.AeccPointStyles = new Dictionary<string, AeccPointStyle>();
				for (int symbolType = 0; symbolType < (int)PointSymbol.EPointSymbolNames.eMaxSymbolName; symbolType++)
				{
					string symbolName = string.Empty;
					if (symbolType != (int)PointSymbol.EPointSymbolNames.eNoSymbol)
						symbolName = PointSymbol.SymbolTypeToString(symbolType);

					// A duplicate key or a failed creation is swallowed, so that symbol just has
					// no entry.
					try
					{
						srv.AeccPointStyles.Add(symbolName, PointStyle.CreateSelvatroPointStyle(hSession, symbolName));
					}
					catch
					{
					}
				}
			}

			// Unlike the point styles, a failed label style leaves the property null, so the next
			// call tries again.
			if (srv.AeccPointLabelStyle == null)
			{
				try
				{
					srv.AeccPointLabelStyle = PointStyle.CreateSelvatroPointLabelStyle(hSession);
				}
				catch (Exception)
				{
				}
			}
		}

		private static AeccPointStyle CreateSelvatroPointStyle(int hSession, string symbol_name)
		{
			SelvaRel.Civil3DSession srv = SelvaRel.Civil3DSessions.GetSession(hSession);
			// Create new Point Style
			AeccApplication uiApp = srv.CurrentAeccApplication;
			AeccDocument uiDoc = (AeccDocument)uiApp.ActiveDocument;

			string style_name = "MAGNET Point Style - " + symbol_name;
			AeccPointStyles ps = uiDoc.PointStyles;
			// The name is fixed per symbol, so a drawing that already has the style, e.g. from an
			// earlier session, keeps it; only a missing one is added.
			AeccPointStyle s;
			try
			{
				s = ps[style_name];
			}
			catch
			{
				s = ps.Add(style_name);
			}

			s.MarkerType = AeccMarkerDisplayType.aeccUseSymbolForMarker;
			s.MarkerSymbolName = symbol_name;
			s.MarkerSizeType = AeccMarkerSizeType.aeccDrawingScale;
			// Marker size is the symbol size doubled, divided by the drawing scale times 1000;
			// with a symbol size of 2 and a drawing scale of 0.5 that gives 4 / 500 = 0.008.
			s.MarkerSize = PointSymbol.SymbolSize * 2 / (uiDoc.Settings.DrawingSettings.UnitZoneSettings.DrawingScale * 1000);

			return s;
		}

		private static AeccLabelStyle CreateSelvatroPointLabelStyle(int hSession)
		{
			SelvaRel.Civil3DSession srv = SelvaRel.Civil3DSessions.GetSession(hSession);
			// Create new Point Label Style
			AeccApplication uiApp = srv.CurrentAeccApplication;
			AeccDocument uiDoc = (AeccDocument)uiApp.ActiveDocument;

			string style_name = "MAGNET Point Label Style";
			AeccLabelStyles ls = uiDoc.PointLabelStyles;
			// A drawing that already has the style keeps it; only a missing one is added.
			AeccLabelStyle s;
			try
			{
				s = ls[style_name];
			}
			catch
			{
				s = ls.Add(style_name);
			}

			// remove all text components
			int count = s.TextComponents.Count;
			// Removing from the last index down keeps the remaining indices valid, and clearing
			// drops components from an earlier run so the three below are not added twice.
			for (int i = count - 1; i >= 0; i--)
				s.TextComponents.Remove(i);

			double font_height = PointSymbol.SymbolSize * 2 / (uiDoc.Settings.DrawingSettings.UnitZoneSettings.DrawingScale * 1000);
			// The text height repeats the marker formula, and the gap scales the global font
			// distance the same way.
			double font_distance = srv.CurrentGlobalSettings.FontDistance / (uiDoc.Settings.DrawingSettings.UnitZoneSettings.DrawingScale * 1000);

			// AeccAnchorLocationType.aeccAnchorTopRight -> AeccTextAttachmentType.aeccAttachTextBottomLeft
			AeccLabelStyleTextComponent name = s.TextComponents.Add("Point Name");
			// The three components sit at the point's right, at the top, middle and bottom, each
			// attached by its left side, so the texts stack to the right.
			name.Contents.Value = "<[Name]>";
			name.AnchorPoint.Value = AeccAnchorLocationType.aeccAnchorTopRight;
			name.Attachment.Value = AeccTextAttachmentType.aeccAttachTextBottomLeft;
			name.Height.Value = font_height;
			name.Color.Value = InfoLayers.NameLayer.LayerColor;
			name.BorderStyle.Gap.Value = font_distance;

			// AeccAnchorLocationType.aeccAnchorMiddleRight -> AeccTextAttachmentType.aeccAttachTextMiddleLeft
			AeccLabelStyleTextComponent elevation = s.TextComponents.Add("Point Elevation");
			elevation.Contents.Value = "<[Point Elevation]>";
			elevation.AnchorPoint.Value = AeccAnchorLocationType.aeccAnchorMiddleRight;
			elevation.Attachment.Value = AeccTextAttachmentType.aeccAttachTextMiddleLeft;
			elevation.Height.Value = font_height;
			elevation.Color.Value = InfoLayers.ElevationLayer.LayerColor;
			elevation.BorderStyle.Gap.Value = font_distance;

			// AeccAnchorLocationType.aeccAnchorBottomRight -> AeccTextAttachmentType.aeccAttachTextTopLeft
			AeccLabelStyleTextComponent desc = s.TextComponents.Add("Point Description");
			desc.Contents.Value = "<[Full Description]>";
			desc.AnchorPoint.Value = AeccAnchorLocationType.aeccAnchorBottomRight;
			desc.Attachment.Value = AeccTextAttachmentType.aeccAttachTextTopLeft;
			desc.Height.Value = font_height;
			desc.Color.Value = InfoLayers.CodeStyleLayer.LayerColor;
			desc.BorderStyle.Gap.Value = font_distance;

			return s;
		}

		/// Get Aecc point style based on point symbol type.
		/// Civil3D session
		/// AlnoTro.PointSymbol.EPointSymbolNames
		/// Autodesk.AECC.Interop.Land.AeccPointStyle
		public static AeccPointStyle GetAeccPointStyle(int hSession, int style)
		{
			SelvaRel.Civil3DSession srv = SelvaRel.Civil3DSessions.GetSession(hSession);
			try
			{
				// A missing key, or a dictionary that CreateDefinitions has not built, returns
				// null; an invalid handle throws from GetSession, which is outside this try.
				string s = PointSymbol.SymbolTypeToString(style);
				return srv.AeccPointStyles[s];
			}
			catch
			{
				return null;
			}
		}
	}

}
