/*
 * Draws the "1-1" section of a precast wall (a FamilyInstance) that has two openings, and
 * dimensions its reinforcement in that section. It reads the wall, outer-layer and both hole
 * sizes, and orders the holes left to right. It creates a section view whose box is placed with
 * the instance transform. It then makes many MarkInter calls (each a measured segment plus the
 * same segment shifted outward) and AddATag calls in local coordinates centred on the wall: x
 * along width fW, y along height fH. Bar spacings and diameters parsed from TEleSteelWall strings
 * fill the global Density/Steel parameters, which are read back right after each parse.
 */
using Autodesk.Revit.DB;

namespace PrivoNia	//PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		/// <summary>
		/// 墙两开口的剖面图绘制
		/// </summary>
		public void DrawWall11ViewForTwoHole(Autodesk.Revit.DB.Element pEle)
		{
			// Exact runtime-type comparison: any element whose type is not exactly FamilyInstance
			// gets no section and the method ends here.
			if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
			{
				return;
			}
			Autodesk.Revit.DB.FamilyInstance  pFamilyInstance = (Autodesk.Revit.DB.FamilyInstance )pEle;

			float fWallThick = 0.0f;	//墙厚
			float fW = 0.0f;			//墙宽
			float fH = 0.0f;			//墙高
			// The section is only drawn when the wall height, width and thickness can be read;
			// note the ref order is height, width, thickness.
			if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref fH, ref fW, ref fWallThick))
			{
				return;
			}

			float fOutWallThick = 0.0f;	//墙外侧厚
			float fOutW = 0.0f;			//墙外侧宽
			float fOutH = 0.0f;			//墙外侧高
			float fOutSpan = 0.0f;
			float fOutWallThickIn = 0.0f;	//墙内侧厚
			float fOutWIn = 0.0f;			//墙内侧宽
			float fOutHIn = 0.0f;			//墙内侧高
			// brd is only used later to lift the top dimension row; the outer sizes also widen the
			// view box whether or not brd is true.
			bool brd = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle, ref fOutWallThick, ref fOutW, ref fOutH, ref fOutSpan, ref fOutWallThickIn, ref fOutWIn, ref fOutHIn);
			///============================================================================
			float fWindowHeight = 0.0f;		//窗洞口高度
			float fWindowW = 0.0f;			//门洞口宽度
			float fWindowDist = 0.0f;		///窗的偏心
			float fWindowOther = 0.0f;
			// The hole-size results are not checked, so any value these calls leave untouched
			// stays 0.
			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pEle, ref fWindowDist, ref fWindowHeight, ref fWindowW, ref fWindowOther);

			float fSWindowHeight = 0.0f;
			float fSWindowW = 0.0f;
			float fSWindowDist = 0.0f;
			float fSWindowOther = 0.0f;
			TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pEle, ref fSWindowDist, ref fSWindowHeight, ref fSWindowW, ref fSWindowOther);
			///===============
			if (fWindowDist + fWindowW > fSWindowDist + fSWindowW)
			{				
				// Reached when the first hole's right edge lies right of the second's. All four
				// values are swapped so that from here on the "first" hole is the left one.
				// Example: first hole at dist 2.0, width 0.9 (edge 2.9) and second at 0.4, width
				// 1.0 (edge 1.4) are exchanged.
				float fDataTemp = fWindowDist;
				fWindowDist = fSWindowDist;
				fSWindowDist = fDataTemp;
				fDataTemp = fWindowHeight;
				fWindowHeight = fSWindowHeight;
				fSWindowHeight = fDataTemp;	
				fDataTemp = fWindowW;
				fWindowW = fSWindowW;
				fSWindowW = fDataTemp;
				fDataTemp = fWindowOther;
				fWindowOther = fSWindowOther;
				fSWindowOther = fDataTemp;
			}

			string sTypeMark0 = "";		//结构平面图图纸比例
			// Sets the shared canvas scale; fLeftRight below is derived from it, so every offset
			// in this method scales with this value.
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

			// Type mark handed to FormPartSectView together with the view name and box.
			sTypeMark0 = "1";
			BoundingBoxXYZ bbox1 = new BoundingBoxXYZ();
			///==============
			Transform rtTrans = pFamilyInstance.GetTransform();
			// BasisX is kept while BasisY and BasisZ are negated. Flipping two axes keeps the
			// frame right-handed: it is a half-turn about X, so the section looks from the
			// opposite face.
			Transform trd1 = Transform.Identity;
			trd1.BasisX = new XYZ(rtTrans.BasisX.X, rtTrans.BasisX.Y, rtTrans.BasisX.Z);
			trd1.BasisZ = new XYZ(-rtTrans.BasisZ.X, -rtTrans.BasisZ.Y, -rtTrans.BasisZ.Z);
			trd1.BasisY = new XYZ(-rtTrans.BasisY.X, -rtTrans.BasisY.Y, -rtTrans.BasisY.Z);

			float xLoc = 0.0f;
			float yLoc = 0.08f;
			double xi = 0.0;
			double zi = 0.0;
			double yi = 0.0;
			// UserToDevice turns yLoc into zi, so before the instance transform the box origin is
			// local (0, 0, zi).
			UserToDevice(yLoc, ref zi);
			XYZ psv = new XYZ(xi, yi, zi);
			// rtTrans is already dereferenced above, so in practice this test only guards the
			// point mapping.
			if (rtTrans != null)
			{
				//坐标转换，从土建到Revit
				psv = rtTrans.OfPoint(psv);	//点处
			}
			trd1.Origin = psv;
			bbox1.Transform = trd1;

			// With proportion 20 this is 0.02. It is the unit gap used for all tag offsets, for
			// example 6·fLeftRight = 0.12 between a segment and its shifted copy.
			float fLeftRight = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			///============
			float xispan = TEleSteelWall.m_fLeftRightLen;	//外伸长度
			if (xispan < fOutW)
			{
				xispan = fOutW;
			}
			if (xispan < fOutH)
			{
				xispan = fOutH;
			}
			if (xispan < fOutWIn)
			{
				xispan = fOutWIn;
			}
			if (xispan < fOutHIn)
			{
				xispan = fOutHIn;
			}
			// Half-extents of the box. Example: fW = 3, fH = 2.8, xispan 0.2 and no outer layers
			// gives x = 1.5 + 0.2 + 0.16 = 1.86 and y = 1.4 + 0.12 = 1.52.
			UserToDevice(0.5f * fW + xispan + 8.0f * fLeftRight, 0.5f * fH + fOutWallThick + fOutWallThickIn + 6.0f * fLeftRight, ref xi, ref yi);
			UserToDevice(0.02f, ref zi);
			// The box is symmetric about the origin set in trd1, with a thin slab of ±zi in depth.
			bbox1.Min = new XYZ(-xi, -yi, -zi);
			bbox1.Max = new XYZ(xi, yi, zi);

			///==============
			View pTempView1 = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sTypeMark0, bbox1);
			// Publishes the new view on the shared canvas for the drawing calls that follow; it is
			// cleared at the end of the method.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pTempView1;

			pTempView1.DisplayStyle = DisplayStyle.Wireframe;
			Parameter pPara = pTempView1.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
			// VIEW_DESCRIPTION may be absent, so the "1-1" label is only written when the
			// parameter exists.
			if (pPara != null)
			{
				pPara.Set("1-1");
			}
			///==============
			SetSteelShowInView(pEle, pTempView1, false);
			///===============
			///加载配筋的相关数据
			short tempv = 300;
			// Defaults: spacing 300 and diameter 16 are kept when the vertical-bar string does not
			// parse or does not give a cell of type 9.
			sbyte diameterv = 16;
			short sstype = 2;
			TCell pTCell = null;
			TCell pError = null;
			// SizeToStates copies the parsed cell into the global Density parameters, which is why
			// they are read immediately after.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pTCell, ref pError, ref sstype) && pTCell != null && pTCell.GetCellType() == 9)
			{
				pTCell.SizeToStates();
				tempv = TGsGlobal.WStates.Parameter.Density.interval;
				diameterv = TGsGlobal.WStates.Parameter.Density.diameter;
				short type = TGsGlobal.WStates.Parameter.Density.type;
			}

			///=====================
			///主左侧边筋标注////========
			float xLocTag = 0.5f * fW + fLeftRight + TEleSteelWall.m_fLeftRightLen + 10.0f * fLeftRight; //右侧边筋标注延长线延长
			// Right-side full-height dimension, from y = -0.5fH to 0.5fH at x = 0.5fW +
			// m_fLeftRightLen + 11·fLeftRight, shifted a further 6·fLeftRight outward.
			float yLocTag = -0.5f * fH;	//构件定位处
			float zLocTag = yLoc;		//前面
			float fxTagSpan = xLocTag;			//如果是放在外面，如下修正
			float fyTagSpan = 0.5f * fH;
			float fzTagSpan = zLocTag;
											///========
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag + 6.0f * fLeftRight, yLocTag, zLocTag, fxTagSpan + 6.0f * fLeftRight, fyTagSpan, fzTagSpan, null);
			///主左侧边筋标注完成===
			///=====================
			///=====================
			///主右侧边筋标注开始===
			sbyte diametersv = 8;
			// The horizontal-bar diameter defaults to 8 unless its density string parses to a
			// type-9 cell.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref pTCell, ref pError, ref sstype) && pTCell != null && pTCell.GetCellType() == 9)
			{
				pTCell.SizeToStates();
				diametersv = TGsGlobal.WStates.Parameter.Density.diameter;
				short tempsv = TGsGlobal.WStates.Parameter.Density.interval;
				short type = TGsGlobal.WStates.Parameter.Density.type;
			}
			// GetSteelDiam gives a drawn line width per diameter. The widths used in positions
			// below are scaled by 0.001 so they can be added to wall lengths.
			float fWidthMark = GetSteelDiam(diametersv, 3);    //竖向筋钢筋线宽度

            float fWidthMarkv = GetSteelDiam(diameterv, 3);    //水平向筋钢筋线宽度
			sbyte diameterv1 = 8;
			float fWidthMarkh = GetSteelDiam(diameterv1, 3);    //水平向筋钢筋线宽度
			sbyte diameterPu = 8;
			float fWidthPu = GetSteelDiam(diameterPu, 3);    //水平向筋钢筋线宽度

			sbyte diameterAColv = 8;
			// The diameter from the edge-member density string (default 8) sets fWidthMarkAColv,
			// which offsets tag ends on the right side and the top row.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pTCell, ref pError, ref sstype) && pTCell != null && pTCell.GetCellType() == 9)
			{
				pTCell.SizeToStates();
				diameterAColv = TGsGlobal.WStates.Parameter.Density.diameter;
				short temprvx = TGsGlobal.WStates.Parameter.Density.interval;
				short type = TGsGlobal.WStates.Parameter.Density.type;
			}
			//暗柱的钢筋线宽度
			float fWidthMarkAColv = GetSteelDiam(diameterAColv, 3);
			float fWidthAColv = 0.055f;	//距边如何标注
			sbyte diameterAColvvv = 16;	//暗柱的钢筋
			// Here the cell type checked is 8 (a single-bar spec), read from Steel instead of
			// Density; the default diameter is 16.
			if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pTCell, true) && pTCell != null)
			{
				pTCell.SizeToStates();
				if (pTCell.GetCellType() == 8)
				{
					short type = TGsGlobal.WStates.Parameter.Steel.type;
					diameterAColvvv = TGsGlobal.WStates.Parameter.Steel.diameter;
				}
			}
			//实心边缘构件的钢筋
			float fWidtharMarkAColv = GetSteelDiam(diameterAColvvv, 3);

			///============================
			fWidthAColv = TEleSteelWall.m_fDistToEdge;	//边缘构件距边
			// Fixed 0.04 allowance, halved wherever a tag must stop at a bar centre next to the
			// edge member.
			float fWidthAC = 0.04f;//
			float fWidthAK = GetSteelDiam(10, 3);
			// Right-side inner column: two segments measuring from each wall end to the
			// edge-member bar line.
			xLocTag = 0.5f * fW + fLeftRight + TEleSteelWall.m_fLeftRightLen;	//右侧边筋标注延长线延长
			yLocTag = -0.5f * fH;	//构件定位处
			zLocTag = yLoc;			//前面
			fxTagSpan = xLocTag;
			// Example: fH = 2.8, m_fDistToEdge 0.055, fWidthMarkAColv 8 gives -1.4 + 0.055 - 0.02
			// - 0.004 = -1.369.
			fyTagSpan = -0.5f * fH + fWidthAColv - 0.5f* fWidthAC - 0.5f * fWidthMarkAColv * 0.001f;			//如果是放在外面，如下修正
			fzTagSpan = zLocTag;
			///====
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag + 6.0f * fLeftRight, yLocTag, zLocTag, fxTagSpan + 6.0f * fLeftRight, fyTagSpan, fzTagSpan, null);
			///====
			yLocTag = 0.5f * fH - fWidthAColv + 0.5f * fWidthAC + 0.5f* fWidthMarkAColv * 0.001f;			//如果是放在外面，如下修正
			fyTagSpan = 0.5f * fH;
								///====
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag + 6.0f * fLeftRight, yLocTag, zLocTag, fxTagSpan + 6.0f * fLeftRight, fyTagSpan, fzTagSpan, null);
			///=======================
			//边构暗柱箍筋标注
			xLocTag = 0.5f * fW + fLeftRight + TEleSteelWall.m_fLeftRightLen + 4.0f*fLeftRight;	//右侧边筋标注延长线延长
			// Second full-height dimension, 4·fLeftRight outside the edge-member column and inside
			// the first one at 10·fLeftRight.
			yLocTag = -0.5f * fH;	//构件定位处
			zLocTag = yLoc;			//前面
			fxTagSpan = xLocTag;
			fyTagSpan = 0.5f * fH;			//如果是放在外面，如下修正
			fzTagSpan = zLocTag;
			///===
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag + 6.0f * fLeftRight, yLocTag, zLocTag, fxTagSpan + 6.0f * fLeftRight, fyTagSpan, fzTagSpan, null);

			///主右侧边筋标注完成===
			///=====================
			///=====================
			///主左侧边筋标注开始===
			xLocTag = -(0.5f * fW + fLeftRight + TEleSteelWall.m_fLeftRightLen);	//左侧边筋标注延长线延长
			// Left side mirrors the right: x is negated and the shifted copies go 6·fLeftRight
			// further left.
			yLocTag = -0.5f * fH;	//构件定位处
			zLocTag = yLoc;			//前面
			fxTagSpan = xLocTag;
			// Unlike the right side, the bar line here is offset using the solid-edge bar width
			// and the fixed size-10 width fWidthAK.
			fyTagSpan = -0.5f * fH + fWidthAColv - 0.5f * fWidtharMarkAColv * 0.001f + 0.5f * fWidthAK * 0.001f;			//如果是放在外面，如下修正
			fzTagSpan = zLocTag;
			///===
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag - 6.0f * fLeftRight, yLocTag, zLocTag, fxTagSpan - 6.0f * fLeftRight, fyTagSpan, fzTagSpan, null);

			yLocTag = 0.5f * fH - fWidthAColv + 0.5f * fWidtharMarkAColv * 0.001f - 0.5f * fWidthAK * 0.001f;			//如果是放在外面，如下修正
			fyTagSpan = 0.5f * fH;
			///===
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag - 6.0f * fLeftRight, yLocTag, zLocTag, fxTagSpan - 6.0f * fLeftRight, fyTagSpan, fzTagSpan, null);

			// Bottom dimension row, just below the wall, with shifted copies 6·fLeftRight lower.
			// It starts with the two overhangs beyond the wall ends.
			yLocTag = -(0.5f * fH + fLeftRight);	//构件定位处
			zLocTag = -fLeftRight;
			fyTagSpan = yLocTag;
			fzTagSpan = zLocTag;
			xLocTag = -0.5f * fW - TEleSteelWall.m_fLeftRightLen;	//左侧边筋标注延长线延长
			fxTagSpan = -0.5f * fW;			//如果是放在外面，如下修正
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

			xLocTag = 0.5f * fW;
			fxTagSpan = 0.5f * fW + TEleSteelWall.m_fLeftRightLen;			//如果是放在外面，如下修正
																		///===
			MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

			///
			float xii = 0;
			float xi1;
			///
			if (fWindowDist < 0.44f)
			{

			}
			else
			{
				//存储洞口左侧上面
				xLocTag = -0.5f * fW;	//构件定位处
				// Left pier, bottom row, only when fWindowDist is at least 0.44. The first segment
				// is the 0.03 strip at the left wall end.
				fxTagSpan = -0.5f * fW + 0.03f;			//如果是放在外面，如下修正
																		///====
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				// Number of full spacing steps between the 0.03 strip, the 0.35 run next to the
				// hole and a 0.05 margin. The +0.001 absorbs float error. Example: fWindowDist
				// 1.0, tempv 300 gives (0.62/0.3 + 0.001) → 2.
				int iCountTemp = (int)((fWindowDist - 0.03f - 0.05f - 0.3f) / (0.001f * tempv) + 0.001f);
				// Steps start 0.35 left of the hole edge and walk leftward toward the wall end.
				float xStart = -0.5f * fW + fWindowDist - 0.05f - 0.3f;
				fxTagSpan = xStart;
				int i = 0;
				for (i = 0; i < iCountTemp; i++)
				{
					// When less than 0.07 would remain, that step snaps to -0.5fW + 0.07. In the
					// example, step 2 ends there instead of at xStart - 0.6. Only the last step
					// can leave less than one spacing.
					if ((fWindowDist - 0.03f - 0.05f - 0.3f - 0.001f * tempv * (i + 1)) < 0.07f)
					{
						xLocTag = xStart - (fWindowDist - 0.05f - 0.3f - 0.07f);
					}
					else
					{
						xLocTag = xStart - 0.001f * tempv * (i + 1);
					}
					MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
					// Each segment starts where the previous one ended, so the chain is
					// continuous.
					fxTagSpan = xLocTag;
				}
				// Closes the chain from the last step end to the 0.03 strip. With zero steps
				// (fWindowDist near 0.44) this single segment runs from xStart.
				xLocTag = -0.5f * fW + 0.03f;			//如果是放在外面，如下修正
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
				// Two 0.15 segments leftward from 0.05 inside the hole edge; together they cover
				// the 0.3 up to xStart.
				fxTagSpan = -0.5f * fW + fWindowDist - 0.05f;			//如果是放在外面，如下修正
				xLocTag = fxTagSpan - 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
				fxTagSpan = xLocTag;
				xLocTag = fxTagSpan - 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				// The array slots (6, 2 here; 16, 12 on the right) select which edge-member
				// density bars get a tag. A null slot draws nothing.
				if (TEleSteelWall.m_pAColDensitySteels[6] != null)
				{
					xi1 = -0.5f * fW + fWindowDist - 0.05f - 0.15f + 0.02f;
					// Tag rows sit 12·fLeftRight below the wall bottom; xLoc is 0.
					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pAColDensitySteels[6],	//边筋
							xi1,
							xii,
							yLoc, 810);
				}
				if (TEleSteelWall.m_pAColDensitySteels[2] != null)
				{
					xi1 = -0.5f * fW + fWindowDist - 0.05f - 0.15f - 0.15f;
					// On piers wider than 0.55 the tag moves left, otherwise right, so that
					// neighbouring tags spread apart.
					if (fWindowDist > 0.55f)
					{
						xi1 = xi1 - 0.02f;
					}
					else
					{
						xi1 = xi1 + 0.02f;
					}

					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pAColDensitySteels[2],	//边筋
							xi1,
							xii,
							yLoc, 810);
				}

				// Horizontal-bar tag, nudged by 0.05 instead of 0.02 so it does not overlap the
				// tag above.
				if (TEleSteelWall.m_pHornSteels[1] != null)
				{
					xi1 = -0.5f * fW + fWindowDist - 0.05f - 0.15f - 0.15f;
					if (fWindowDist > 0.55f)
					{
						xi1 = xi1 - 0.05f;
					}
					else
					{
						xi1 = xi1 + 0.05f;
					}

					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pHornSteels[1],	//边筋
							xi1,
							xii,
							yLoc, 810);
				}
				// Tie bar tag placed 0.05 inside the 0.03 end strip.
				if (TEleSteelWall.m_pPullSteels[2] != null)
				{
					xi1 = -0.5f * fW + 0.03f + 0.05f;
					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pPullSteels[2],	//边筋
							xi1,
							xii,
							yLoc, 810);
				}
			}

			///===
			///
			float fHHoleLoc;//

			fHHoleLoc = 0.0f;	//偏移量
			// The "hole" height tested below is the first hole's height, with no offset from
			// fHHoleLoc.
			float fHHoleL = fWindowHeight;	//洞口高度

			float dztempr;
			float xis;
			///
			///处理水平筋标注问题
			float xLocTagLeft, xLocTagRight;
			// Left end of the horizontal-bar row: 0.05 left of the first hole, or the hole edge
			// itself when the pier is 0.05 or narrower.
			if (fWindowDist > 0.05f)
			{
				xLocTagLeft = -0.5f * fW + fWindowDist - 0.05f;
			}
			else
			{
				xLocTagLeft = -0.5f * fW + fWindowDist;
			}
			// Right end: 0.05 beyond the second hole, or the wall end when that pier is 0.05 or
			// narrower.
			if (fW - fSWindowDist - fSWindowW > 0.05f)
			{
				xLocTagRight = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f;
			}
			else
			{
				xLocTagRight = 0.5f * fW;
			}
			// Degenerate case (under 0.01 wide, or a first-hole height under 0.01): only three
			// plain segments, margin, hole-to-hole span and margin, with no spacing split.
			if ((xLocTagRight - xLocTagLeft) < 0.01f || (fHHoleL - fHHoleLoc) < 0.01f)
			{
				xLocTag = xLocTagLeft;
				fxTagSpan = -0.5f * fW + fWindowDist;//存储矩形边
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				xLocTag = fxTagSpan;
				fxTagSpan = -0.5f * fW + fSWindowDist + fSWindowW;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				xLocTag = fxTagSpan;
				fxTagSpan = xLocTagRight;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
			}
			else
			{
				// Rows are split at a fixed 200 spacing here; the vertical-bar spacing is saved
				// and restored after this block.
				short tempf = tempv;
				tempv = 200;

				//实现新的洞口左右双切片
				string sMarkText;
				float xis1;
				float xis2;
				///============
				///防止重叠
				///===
				xis1 = -0.5f * fW + fWindowDist + fWindowW + 0.025f;
				// xis1 and xis2 sit 0.025 inside the gap between the holes, giving the three
				// spans: left end to xis1, xis1 to xis2, and xis2 to the right end.
				xis2 = -0.5f * fW + fSWindowDist - 0.025f;
				xis = xis1 - xLocTagLeft;
				// Spacing count for the span, rounded down; -0.001 keeps an exact multiple from
				// counting one extra. The minimum is 1.
				int yij = (int)(xis / (0.001f * tempv) - 0.001f);
				if (yij < 1)
				{
					yij = 1;
				}
				// Leftover split into two equal end pieces. Example: span 1.05 gives yij 5,
				// dztempr (1.05 - 0.8)/2 = 0.125, so the marks are 0.125, 0.8 and 0.125.
				dztempr = (xis - (yij - 1) * 0.001f * tempv) / 2.0f;

				xLocTag = xLocTagLeft;
				fxTagSpan = xLocTag + dztempr;

				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				xLocTag = fxTagSpan;
				// The middle run is drawn only for two or more spacings. For yij 1 the span is
				// just two halves.
				if (yij >= 2)
				{
					fxTagSpan = xLocTag + (yij - 1) * 0.001f * tempv;

					if (yij == 2)
					{
						///===
						MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
					}
					else
					{
						// From three spacings up the middle carries text such as "200x4" (spacing
						// x count); string plus char concatenation builds it.
						float xct = (yij - 1);
						///===
						sMarkText = tempv.ToString() + 'x' + xct.ToString();
						MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, sMarkText);
					}
				}
				xLocTag = fxTagSpan;
				fxTagSpan = xis1;
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
				// Same split for the gap between the holes.
				yij = (int)((xis2 - xis1) / (0.001f * tempv) - 0.001f);
				if (yij < 1)
				{
					yij = 1;
				}
				dztempr = (xis2 - xis1 - (yij - 1) * 0.001f * tempv) / 2.0f;

				xLocTag = xis1;
				fxTagSpan = xLocTag + dztempr;

				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				xLocTag = fxTagSpan;
				if (yij >= 2)
				{
					fxTagSpan = xLocTag + (yij - 1) * 0.001f * tempv;

					if (yij == 2)
					{
						///===
						MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
					}
					else
					{
						float xct = (yij - 1);
						///===
						sMarkText = tempv.ToString() + 'x' + xct.ToString();
						MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, sMarkText);
					}
				}
				xLocTag = fxTagSpan;
				fxTagSpan = xis2;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				// Same split for the span from the second hole to the right end.
				xis = xLocTagRight - xis2;
				yij = (int)((xis) / (0.001f * tempv) - 0.001f);
				if (yij < 1)
				{
					yij = 1;
				}
				dztempr = (xis - (yij - 1) * 0.001f * tempv) / 2.0f;

				xLocTag = xis2;
				fxTagSpan = xLocTag + dztempr;

				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				xLocTag = fxTagSpan;
				if (yij >= 2)
				{
					fxTagSpan = xLocTag + (yij - 1) * 0.001f * tempv;

					if (yij == 2)
					{
						///===
						MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
					}
					else
					{
						float xct = (yij - 1);
						///===
						sMarkText = tempv.ToString() + 'x' + xct.ToString();
						MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, sMarkText);
					}
				}
				xLocTag = fxTagSpan;
				fxTagSpan = xLocTagRight;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				// Restores the vertical-bar spacing for the right-pier chain below.
				tempv = tempf;
			}
			///==
			float fHHoleSpan = fW - fSWindowDist - fSWindowW;
			///存储洞口右侧下面=====
			if (fHHoleSpan < 0.44f)
			{
			}
			else
			{
				//存储洞口右侧下面
				xLocTag = 0.5f * fW - 0.03f;		//如果是放在外面，如下修正
				// Right pier mirrors the left one on the bottom row and is drawn only when fW
				// minus the second hole's right edge is at least 0.44.
				fxTagSpan = 0.5f * fW;		//如果是放在外面，如下修正
											///====
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				// Example: pier 1.0 with tempv 300 gives 2 steps, walking rightward from 0.35
				// beyond the hole.
				int iCountTemp = (int)((fHHoleSpan - 0.03f - 0.05f - 0.3f) / (0.001f * tempv) + 0.001f);
				float xStart = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f + 0.3f;
				xLocTag = xStart;
				int i = 0;
				for (i = 0; i < iCountTemp; i++)
				{
					// Snaps the last step to 0.5fW - 0.07, as on the left.
					if ((fHHoleSpan - 0.03f - 0.05f - 0.3f - 0.001f * tempv * (i + 1)) < 0.07f)
					{
						fxTagSpan = xStart + (fHHoleSpan - 0.05f - 0.3f - 0.07f);
					}
					else
					{
						fxTagSpan = xStart + 0.001f * tempv * (i + 1);
					}
					MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
					xLocTag = fxTagSpan;
				}
				// Closes the chain against the 0.03 end strip.
				fxTagSpan = 0.5f * fW - 0.03f;		//如果是放在外面，如下修正
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
				// Two 0.15 segments from 0.05 beyond the hole edge back to xStart.
				xLocTag = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f;		//如果是放在外面，如下修正
				fxTagSpan = xLocTag + 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);
				xLocTag = fxTagSpan;
				fxTagSpan = xLocTag + 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag - 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan - 6.0f * fLeftRight, fzTagSpan, null);

				if (TEleSteelWall.m_pAColDensitySteels[16] != null)
				{
					xi1 = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f + 0.15f - 0.02f;

					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pAColDensitySteels[16],	//边筋
							xi1,					//此处b的含义
							xii,
							yLoc, 810);

				}
				if (TEleSteelWall.m_pAColDensitySteels[12] != null)
				{
					xi1 = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f + 0.15f + 0.15f;
					// The shift directions are reversed compared with the left pier: right for
					// piers over 0.55, left otherwise.
					if (fHHoleSpan > 0.55f)
					{
						xi1 = xi1 + 0.02f;
					}
					else
					{
						xi1 = xi1 - 0.02f;
					}

					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pAColDensitySteels[12],	//边筋
							xi1,
							xii,
							yLoc, 810);

				}

				if (TEleSteelWall.m_pHornSteels[11] != null)
				{
					xi1 = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f + 0.15f + 0.15f;
					if (fHHoleSpan > 0.55f)
					{
						xi1 = xi1 + 0.05f;
					}
					else
					{
						xi1 = xi1 - 0.05f;
					}

					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pHornSteels[11],	//边筋
							xi1,
							xii,
							yLoc, 810);
				}
				if (TEleSteelWall.m_pPullSteels[12] != null)
				{
					xi1 = 0.5f * fW - 0.03f - 0.05f;
					xii = xLoc - 0.5f * fH - 6.0f * fLeftRight - 6.0f * fLeftRight;
					AddATag(rtTrans, pTempView1,
							TEleSteelWall.m_pPullSteels[12],	//边筋
							xi1,
							xii,
							yLoc, 810);
				}
			}
			//墙内侧边筋标注信息
			yLocTag = 0.5f * fH + fLeftRight;		//如果是放在外面，如下修正
			// With outer layers present, the top row is pushed above their combined thickness so
			// it clears them.
			if (brd)	//如果有外围墙
			{
				yLocTag = yLocTag + fOutWallThickIn + fOutWallThick;
			}
			// The top row shares this depth; its shifted copies go 6·fLeftRight upward.
			zLocTag = -fLeftRight;
			fyTagSpan = yLocTag;
			fzTagSpan = zLocTag;

													///存储洞口左侧下面=====
			if (fWindowDist < 0.44f)
			{
			}
			else
			{
				// Left pier, top row. Segment ends are pulled to bar centres using the half bar
				// widths.
				xLocTag = -0.5f * fW;	//构件定位处
				fxTagSpan = -0.5f * fW + 0.03f - 0.5f * fWidthAK * 0.001f - 0.5f * fWidthMarkAColv * 0.001f;	//右侧边筋标注延长线延长
																											///====
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);

				// From the end strip to just right of xStart, offset by half of fWidthAC and of
				// the bar width.
				float xStart = -0.5f * fW + fWindowDist - 0.05f - 0.3f;
				xLocTag = fxTagSpan;
				fxTagSpan = xStart + 0.5f * fWidthAC + 0.5f * fWidthMarkAColv * 0.001f;
				///====
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);

				fxTagSpan = -0.5f * fW + fWindowDist;
				// Starts 0.05 left of the hole edge plus the same offset. Two 0.15 steps back from
				// here land exactly on the end of the previous segment, closing the chain.
				xLocTag = -0.5f * fW + fWindowDist - 0.05f + 0.5f * fWidthAC + 0.5f * fWidthMarkAColv * 0.001f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);
				fxTagSpan = xLocTag;
				xLocTag = fxTagSpan - 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);
				fxTagSpan = xLocTag;
				xLocTag = fxTagSpan - 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);

			}
			///==
			fHHoleSpan = fW - fSWindowDist - fSWindowW;
			///存储洞口右侧下面=====
			if (fHHoleSpan < 0.44f)
			{
			}
			else
			{
				//存储洞口右侧下面
				xLocTag = 0.5f * fW - 0.03f + 0.5f * fWidthAK * 0.001f + 0.5f * fWidthMarkAColv * 0.001f;		//如果是放在外面，如下修正
				// Right pier top row, mirroring the left with offsets subtracted instead of added.
				fxTagSpan = 0.5f * fW;		//如果是放在外面，如下修正
											///====
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);

				// The segment runs from just left of xStart to the end-strip point set above.
				float xStart = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f + 0.3f;
				fxTagSpan = xLocTag;
				xLocTag = xStart - 0.5f * fWidthAC - 0.5f * fWidthMarkAColv * 0.001f;
				///====
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);

				// Hole edge to 0.05 beyond it minus the offset; the two 0.15 steps then meet the
				// segment ending near xStart.
				xLocTag = -0.5f * fW + fSWindowDist + fSWindowW;
				fxTagSpan = -0.5f * fW + fSWindowDist + fSWindowW + 0.05f - 0.5f * fWidthAC - 0.5f * fWidthMarkAColv * 0.001f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);
				xLocTag = fxTagSpan;
				fxTagSpan = xLocTag + 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);
				xLocTag = fxTagSpan;
				fxTagSpan = xLocTag + 0.15f;
				///===
				MarkInter(rtTrans, pEle, xLocTag, yLocTag, zLocTag, fxTagSpan, fyTagSpan, fzTagSpan, xLocTag, yLocTag + 6.0f * fLeftRight, zLocTag, fxTagSpan, fyTagSpan + 6.0f * fLeftRight, fzTagSpan, null);

			}


			// Clears the view that was set on the shared canvas right after the section view was
			// created.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
			///
		}
	} //GraphGroup
}  //PrivoNia
