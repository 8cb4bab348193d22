/*
 * Builds the Civil 3D point marker styles and the single point label style that a session caches,
 * and looks up a cached marker style by symbol index. CreateDefinitions walks every symbol index.
 * For each one it gets or adds a style in the active drawing and keys it by symbol name; the label
 * style is built the same way, with three stacked text components. GetAeccPointStyle reads only
 * the cache, so CreateDefinitions must run on the session first or the lookup yields null.
 */
using System.Collections.Generic;
using System;

using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;

using WelneNix;

using SelvaRel;

namespace AlnoTro
{

	public class PointStyle
	{
		public static void CreateDefinitions(int hSession)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);

			if (session.AeccPointStyles == null)
			{                
				// The dictionary is assigned before the loop, so a later call skips the whole loop
				// even if some styles failed to be added.
				session.AeccPointStyles = new Dictionary<string,AeccPointStyle>();
				for (int i = 0; i < (int)PointSymbol.EPointSymbolNames.eMaxSymbolName; ++i)
				{
					// The no-symbol index is keyed by the empty string instead of a converted
					// symbol name.
					string st = string.Empty;

					if (i != (int)PointSymbol.EPointSymbolNames.eNoSymbol)		//Bug 2949 no symbol
						st = PointSymbol.SymbolTypeToString(i);

					// Dictionary.Add throws on a key already present, and creating the style can
					// throw too; both are swallowed, so that symbol just has no cached style and
					// the loop goes on.
					try
					{
						session.AeccPointStyles.Add(st, CreateSelvatroPointStyle(hSession, st));
					}
					catch { }
				}
			}

			// Unlike the marker styles, a failed label style leaves this property null, so the
			// next call tries again.
			if (session.AeccPointLabelStyle == null)            
			{
				try
				{
					session.AeccPointLabelStyle = CreateSelvatroPointLabelStyle(hSession);
				}
				catch (System.Exception )
				{}
			}
		}

		static AeccPointStyle CreateSelvatroPointStyle(int hSession, string symbol_name)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);
			AeccApplication aeccApp = session.CurrentAeccApplication;

			AeccDocument acc_doc = (AeccDocument)aeccApp.ActiveDocument;
			string style_name = "MAGNET Point Style - " + symbol_name;
			AeccPointStyles point_styles = acc_doc.PointStyles;
			// A drawing that already has the style, e.g. from an earlier session, keeps it; only a
			// missing one is added.
			AeccPointStyle pt_style;
			try
			{
				// The collection indexer throws for an unknown name, and that exception is the
				// signal to add the style.
				pt_style = point_styles[style_name];
			}
			catch
			{
				pt_style = point_styles.Add(style_name);
			}

			// The marker settings are rewritten even on a style found in the drawing, so an
			// existing style is brought in line with the current symbol size and drawing scale.
			pt_style.MarkerType = AeccMarkerDisplayType.aeccMarkerDisplayBlock;
			pt_style.MarkerSymbolName = symbol_name;
			pt_style.MarkerSizeType = AeccMarkerSizeType.aeccMarkerSizeTypeDatabaseUnits;
			// Size is the symbol size doubled and divided by drawing scale times 1000; e.g. symbol
			// size 1.5 at drawing scale 0.5 gives 3 / 500 = 0.006 drawing units.
			pt_style.MarkerSize = PointSymbol.SymbolSize * 2 / (acc_doc.Settings.DrawingSettings.UnitZoneSettings.DrawingScale * 1000);

			return pt_style;
		}



		static AeccLabelStyle CreateSelvatroPointLabelStyle(int hSession)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);
			AeccApplication aeccApp = session.CurrentAeccApplication;

			AeccDocument acc_doc = (AeccDocument)aeccApp.ActiveDocument;
			string style_name = "MAGNET Point Label Style";
			AeccLabelStyles point_label_styles = acc_doc.PointLabelStyles;
			// A drawing that already has the style keeps it; only a missing one is added.
			AeccLabelStyle label_style;
			try
			{
				label_style = point_label_styles[style_name];
			}
			catch
			{
				label_style = point_label_styles.Add(style_name);
			}

			// Existing text components are removed from the last index down, so each removal
			// leaves the indices still to be visited unchanged; the three components are then
			// added fresh.
			int num_text_comps = label_style.TextComponents.Count;
			for (int i = num_text_comps - 1; i >= 0; --i)
			{
				label_style.TextComponents.Remove(i);
			}

			// Text height and border gap are scaled like the marker size, each divided by drawing
			// scale times 1000.
			double displayTextSize = PointSymbol.SymbolSize*2, fontDistance = session.CurrentGlobalSettings.FontDistance;

			displayTextSize = displayTextSize / (acc_doc.Settings.DrawingSettings.UnitZoneSettings.DrawingScale * 1000);
			fontDistance = fontDistance / (acc_doc.Settings.DrawingSettings.UnitZoneSettings.DrawingScale * 1000);

			// 点名
			AeccLabelStyleTextComponent nm_tx_comp = label_style.TextComponents.Add("Point Name");
			nm_tx_comp.Contents.Value = "<[Name]>";
			// The name, elevation and description components anchor at the top-left, center-left
			// and bottom-left points, stacking them one above another.
			nm_tx_comp.AnchorPoint.Value = AeccAnchorLocationType.aeccTopLeft;
			nm_tx_comp.Attachment.Value = AeccTextAttachmentType.aeccTextRightBottom;
			nm_tx_comp.Height.Value = displayTextSize;
			nm_tx_comp.Color.Value = (int)InfoLayers.NameLayer.LayerColor;
			nm_tx_comp.BorderStyle.Gap.Value = fontDistance;

			// 標高
			AeccLabelStyleTextComponent el_tx_comp = label_style.TextComponents.Add("Point Elevation");
			el_tx_comp.Contents.Value = "<[Point Elevation]>";
			el_tx_comp.AnchorPoint.Value = AeccAnchorLocationType.aeccCenterLeft;
			el_tx_comp.Attachment.Value = AeccTextAttachmentType.aeccTextLeftMiddleLine;
			el_tx_comp.Height.Value = displayTextSize;
			el_tx_comp.Color.Value = (int)InfoLayers.ElevationLayer.LayerColor;
			el_tx_comp.BorderStyle.Gap.Value = fontDistance;

			// 属性
			AeccLabelStyleTextComponent ds_tx_comp = label_style.TextComponents.Add("Point Description");
			ds_tx_comp.Contents.Value = "<[Full Description]>";
			ds_tx_comp.AnchorPoint.Value = AeccAnchorLocationType.aeccBottomLeft;
			ds_tx_comp.Attachment.Value = AeccTextAttachmentType.aeccTextBottomLine;
			ds_tx_comp.Height.Value = displayTextSize;
			ds_tx_comp.Color.Value = (int)InfoLayers.CodeStyleLayer.LayerColor;
			ds_tx_comp.BorderStyle.Gap.Value = fontDistance;

			return label_style;
		}


		public static AeccPointStyle GetAeccPointStyle(int hSession, int style)
		{
			Civil3DSession session = Civil3DSessions.GetSession(hSession);
			try
			{
				// Any failure, including a cache still null or a key with no cached style, returns
				// null instead of throwing.
				string key = PointSymbol.SymbolTypeToString(style);
				return session.AeccPointStyles[key];
			}
			catch
			{ }

			return null;
		}
	}
}
