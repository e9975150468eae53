/*
 * Builds the beam steel output for the current standard layer. It first forms the beam labels and
 * can re-order the beam steel labels, one subset of steel layers at a time. It then creates one to
 * four named steel views, forms and merges the beams, and draws their steel into those views. The
 * pair chBeamXYOverlap and chBeamMajorOrSecond decides both how the layers are split for ordering
 * and how many views are made. Separate helpers label columns and walls, and test a diameter and
 * two further values against the configured major-beam or second-beam settings.
 */
using Autodesk.Revit.DB;
using GsNetTools;

namespace PrivoNia
{
	public partial class TWGraphGroup : TWGraph
	{
		/// <summary>
		/// Order matters here. FormBeamCharSize labels the beams before any ordering, and the layer
		/// flags are restored to all-true before the views are made. The canvas view is set only
		/// around the FormBeamSteel call.
		/// </summary>
		public void AllBeamRevitOut(bool bGraphTemplate, bool bGraphSteelWorkingDrawing, short oSaveGeoLayerNo)
		{
			FormBeamCharSize();
			// When automatic moving of beam labels is on, the four Order calls run once per group
			// of steel layers, with only that group's layers shown each time. The grouping matches
			// the view branches further down.
			if (TGsGlobal.WStates.ShowParameter.bAutoMoveBeamStr)
			{
				TGsGlobal.WStates.ShowParameter.beamsteel = true;
				// Mode (1,0) uses two passes, X layers then Y layers, with major and second beams
				// ordered together in each pass.
				if (TGsGlobal.WStates.ShowParameter.chBeamXYOverlap == 1 && TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond == 0)
				{
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = false;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = true;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
				}
				else if (TGsGlobal.WStates.ShowParameter.chBeamXYOverlap == 0 && TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond == 1)
				{
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = false;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = true;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
				}
				else if (TGsGlobal.WStates.ShowParameter.chBeamXYOverlap == 1 && TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond == 1)
				{
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = false;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = false;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = true;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = false;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
					TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = false;
					TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = true;
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
				}
				else
				{
					TGsGlobal.WStates.GraphGroup.OrderBottomSteel();
					TGsGlobal.WStates.GraphGroup.OrderAbutSteel();
					TGsGlobal.WStates.GraphGroup.OrderConcentratePos();
					TGsGlobal.WStates.GraphGroup.OrderDJ();
				}
				// All four layers are switched back on whichever branch ran, so the drawing steps
				// below see every layer.
				TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow = true;
				TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow = true;
				TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow = true;
				TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow = true;
			}
			string szAddStr = "";
			// szAddStr receives a prefix for the current standard layer, which is put at the front
			// of every view name below.
			TGsGlobal.WStates.GraphGroup.GetJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref szAddStr, false);
			View view = null;
			m_pBeamSteelView = null;
			// Slots that share a name share one view object. In mode (1,0), major and second beams
			// of one direction share a view. In (0,1), both directions of a beam kind share one.
			// In (1,1) there are four distinct views, and otherwise a single view fills all four
			// slots.
			if (bGraphSteelWorkingDrawing)
			{
				string szBeamSteelView;
				if (TGsGlobal.WStates.ShowParameter.chBeamXYOverlap == 1 && TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond == 0)
				{
					szBeamSteelView = szAddStr + "X向梁钢筋图";
					m_pMajorXBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					m_pSecondXBeamSteelView = m_pMajorXBeamSteelView;
					szBeamSteelView = szAddStr + "Y向梁钢筋图";
					m_pMajorYBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					m_pSecondYBeamSteelView = m_pMajorYBeamSteelView;
				}
				else if (TGsGlobal.WStates.ShowParameter.chBeamXYOverlap == 0 && TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond == 1)
				{
					szBeamSteelView = szAddStr + "框架梁钢筋图";
					m_pMajorXBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					m_pMajorYBeamSteelView = m_pMajorXBeamSteelView;
					szBeamSteelView = szAddStr + "次梁钢筋图";
					m_pSecondXBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					m_pSecondYBeamSteelView = m_pSecondXBeamSteelView;
				}
				else if (TGsGlobal.WStates.ShowParameter.chBeamXYOverlap == 1 && TGsGlobal.WStates.ShowParameter.chBeamMajorOrSecond == 1)
				{
					szBeamSteelView = szAddStr + "X向框架梁钢筋图";
					m_pMajorXBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					szBeamSteelView = szAddStr + "Y向框架梁钢筋图";
					m_pMajorYBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					szBeamSteelView = szAddStr + "X向次梁钢筋图";
					m_pSecondXBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					szBeamSteelView = szAddStr + "Y向次梁钢筋图";
					m_pSecondYBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
				}
				else
				{
					szBeamSteelView = szAddStr + "梁钢筋图";
					m_pMajorXBeamSteelView = TGsGlobal.States.GraphGroup.FormASteelView("梁钢筋图", szBeamSteelView, oSaveGeoLayerNo);
					m_pSecondXBeamSteelView = m_pMajorXBeamSteelView;
					m_pMajorYBeamSteelView = m_pMajorXBeamSteelView;
					m_pSecondYBeamSteelView = m_pMajorXBeamSteelView;
				}
			}
			// The main X view stands in as the view for the whole drawing. It is set in every
			// branch above, and only used when a working drawing was requested.
			view = bGraphSteelWorkingDrawing ? m_pMajorXBeamSteelView : null;
			// Beam forming and merging run when there is a view, or when no working drawing is
			// wanted. If a working drawing was asked for but FormASteelView returned null, they
			// are skipped, yet FormBeamSteel below still runs with a null view.
			if (view != null || !bGraphSteelWorkingDrawing)
			{
				if (TGsGlobal.WStates.DrawWindow.stdlayer != 1)
				{
					// The standard-floor entries before and at the current layer are read and
					// discarded. For stdlayer 1 the guard skips the earlier entry, so only index 0
					// is read.
					_ = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[TGsGlobal.WStates.DrawWindow.stdlayer - 2];
				}
				_ = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[TGsGlobal.WStates.DrawWindow.stdlayer - 1];
				// The layer number is passed unchanged to both FormOnBeam and MergeAllBeam, and
				// forming runs before merging.
				short oSaveGeoLayerNo2 = oSaveGeoLayerNo;
				TGsGlobal.States.GraphGroup.FormOnBeam(oSaveGeoLayerNo2);
				TGsGlobal.States.GraphGroup.MergeAllBeam(oSaveGeoLayerNo2);
			}
			// The canvas view holds the main view only for the FormBeamSteel call. Afterwards it
			// is reset to null together with m_pBeamSteelView.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = view;
			TGsGlobal.States.GraphGroup.FormBeamSteel(view, oSaveGeoLayerNo, bGraphTemplate, bGraphSteelWorkingDrawing);
			m_pBeamSteelView = null;
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
		}

		/// <summary>
		/// Graph type 2 is handled as a column and gets its number and steel; any other type is
		/// handled as a wall and gets only its number. Next come the optional LL beams, then the
		/// type 11 graphs on one named layer. Null or empty lists are skipped.
		/// </summary>
		public void FormColWallCharSize()
		{
			if (ColWallHead != null && ColWallHead.First != null)
			{
				foreach (TColumnWall item in ColWallHead)
				{
					if (item.GetGraphType() == 2)
					{
						item.ShowNumber(null, null);
						((TWColumn)(object)item).ShowSteel(null, null);
					}
					else
					{
						((TWWall)(object)item).ShowWallNumber(null, 0, null);
					}
				}
			}
			// LL beams are shown only when chLLBeamOnColWall is exactly 1.
			if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1)
			{
				ShowAllLLBeam();
			}
			if (GraphHead != null && GraphHead.First != null)
			{
				foreach (TWGraph item2 in GraphHead)
				{
					// Both the type and the exact layer name must match; type 11 graphs on other
					// layers are not shown here.
					if (item2.GetGraphType() == 11 && item2.m_szGraphLayerName == "剪力墙柱钢筋尺寸")
					{
						item2.Show(null, 0.0);
					}
				}
			}
		}

		/// <summary>
		/// Shows the continuous-beam numbers, then the steel of each span beam, then every graph of
		/// type 21. Null or empty lists are skipped.
		/// </summary>
		public void FormBeamCharSize()
		{
			if (ContBeamHead != null && ContBeamHead.First != null)
			{
				// LINEOFF is set to zero only while the continuous-beam numbers are shown. Its old
				// value is put back before the span steel, so the steel text uses the caller's
				// offset.
				float lINEOFF = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
				TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0f;
				foreach (TContBeam item in ContBeamHead)
				{
					item.ShowNumber(null, null);
				}
				TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = lINEOFF;
				foreach (TContBeam item2 in ContBeamHead)
				{
					// A continuous beam with no span beams is passed over without error.
					if (item2.BeamHead == null || item2.BeamHead.First == null)
					{
						continue;
					}
					foreach (TWBeam item3 in item2.BeamHead)
					{
						item3.ShowSteel(null, null, null);
					}
				}
			}
			if (GraphHead == null || GraphHead.First == null)
			{
				return;
			}
			foreach (TWGraph item4 in GraphHead)
			{
				// Only graphs of type 21 are shown here; the rest of GraphHead is left untouched.
				if (item4.GetGraphType() == 21)
				{
					item4.Show(null, 0.0);
				}
			}
		}

		/// <summary>
		/// Returns true only when all three major-beam settings are non-zero and each equals its
		/// argument; a zero in any setting turns the match off. With settings 8, 100 and 200, the
		/// arguments (8, 100, 200) give true and (8, 100, 150) give false.
		/// </summary>
		public bool NoMarkMajorDensity(sbyte chDiam, short oJMInter, short oNJMInter)
		{
			if (TGsGlobal.WStates.ShowParameter.chMajorDensityDiam == 0 || TGsGlobal.WStates.ShowParameter.chMajorDensityJMInter == 0 || TGsGlobal.WStates.ShowParameter.chMajorDensityNJMInter == 0)
			{
				return false;
			}
			if (TGsGlobal.WStates.ShowParameter.chMajorDensityDiam == chDiam && TGsGlobal.WStates.ShowParameter.chMajorDensityJMInter == oJMInter && TGsGlobal.WStates.ShowParameter.chMajorDensityNJMInter == oNJMInter)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies the same test to the second-beam settings. With settings 10, 150 and 0, the
		/// result is false for any arguments, because one setting is zero.
		/// </summary>
		public bool NoMarkSecondDensity(sbyte chDiam, short oJMInter, short oNJMInter)
		{
			if (TGsGlobal.WStates.ShowParameter.chSecondDensityDiam == 0 || TGsGlobal.WStates.ShowParameter.chSecondDensityJMInter == 0 || TGsGlobal.WStates.ShowParameter.chSecondDensityNJMInter == 0)
			{
				return false;
			}
			if (TGsGlobal.WStates.ShowParameter.chSecondDensityDiam == chDiam && TGsGlobal.WStates.ShowParameter.chSecondDensityJMInter == oJMInter && TGsGlobal.WStates.ShowParameter.chSecondDensityNJMInter == oNJMInter)
			{
				return true;
			}
			return false;
		}
	}
}
