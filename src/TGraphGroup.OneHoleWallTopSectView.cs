/*
 * Builds a Revit section view across a precast wall family instance with one opening, then adds
 * chained dimension strings for wall width, bar cover, end extensions, dowel spacing and the
 * opening. It first reads the wall, outer-layer and opening sizes. Bar diameters and spacings come
 * from the static strings on TEleSteelWall: each string goes through a Trans* call and then
 * SizeToStates, after which the values are read from the shared TGsGlobal.WStates.Parameter state.
 * Every dimension is a MarkInter call that gets local coordinates plus the instance transform tf.
 * The new view sits in CanvasWin.m_pView while dimensions are drawn and is set back to null before
 * returning true.
 */
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using PrivoNiaTools;

namespace PrivoNia
{
	// 图形绘制类
	public partial class TGraphGroup : TGraph
	{
		/// <summary>
		/// 依据门窗绘制盾构口墙体横剖面图
		/// </summary>
		/// <param name="pEle">门窗</param>
		/// <param name="iSectNo">剖面图编号</param>
		public bool DrawWallTopSectViewForOneHole(Element pEle, int iSectNo)
        {
			// This compares the exact runtime type, so any subclass of FamilyInstance is rejected
			// as well.
			if (pEle.GetType() != typeof(FamilyInstance)) return false;
			FamilyInstance pFam = (FamilyInstance)pEle;

			//预制墙外尺寸：
			float fWidth = 0,fHeight = 0,fThick = 0;	//长、宽、厚
			// If the wall size cannot be read, the method ends before any view is created.
			if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pFam, ref fWidth, ref fHeight, ref fThick)) return false;

			//预制外墙外尺寸：
			float fWaiWidth = 0,fWaiLeft = 0, fWaiRight = 0,
				fBackHeight = 0,fBackWidth = 0,fBackleft = 0,fBackRight = 0;
			// The outer-layer sizes feed the box extent whatever the result is. bHasWaiBack only
			// decides whether the top dimension row is pushed out by fBackWidth + fWaiWidth.
			bool bHasWaiBack = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFam, ref fWaiWidth, ref fWaiLeft, ref fWaiRight,
																			ref fBackHeight, ref fBackWidth, ref fBackleft, ref fBackRight);
			//预制墙洞口或盾构口尺寸：
			float fHoleWidth = 0, fHoleHeigt = 0, fHoleRightWidth = 0, fHoleLeftWidth = 0;
			// The return value is not checked, so any size the call leaves unassigned keeps its
			// initial 0.
			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFam, ref fHoleWidth, ref fHoleHeigt, ref fHoleRightWidth, ref fHoleLeftWidth);
			// The thickness must exceed fHoleHeigt + fHoleLeftWidth by at least 0.1. That same sum
			// sets the cut height, and this check also guarantees the (fHeight1 - fhole1) test
			// further down passes.
			if ((fThick - fHoleHeigt - fHoleLeftWidth) < 0.1f) return false;

			string stitle = "";

			// Fixing the scale at 20 makes fOffset 0.001 * 20 = 0.02, the gap unit used for every
			// dimension offset below.
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			stitle = iSectNo.ToString();


			//生成剖视图：
			BoundingBoxXYZ box = new BoundingBoxXYZ();
			Transform tf = pFam.GetTransform();	//当前构件的转换矩阵
			Transform ptf = Transform.Identity;	//新视图的转换矩阵
			// The view keeps the instance X axis and negates Y and Z. Flipping two axes together
			// keeps the frame right-handed.
			ptf.BasisX = new XYZ(tf.BasisX.X, tf.BasisX.Y, tf.BasisX.Z);
			ptf.BasisZ = new XYZ(-tf.BasisZ.X, -tf.BasisZ.Y, -tf.BasisZ.Z);
			ptf.BasisY = new XYZ(-tf.BasisY.X, -tf.BasisY.Y, -tf.BasisY.Z);

			// This is the cut height in local Z, 0.035 above the sum. For example, 0.5 and 0.2
			// give 0.735. The first group of dimensions also uses it as z.
			float fOriginAct = fHoleHeigt + fHoleLeftWidth + 0.035f;
			double dX = 0, dY = 0, dZ = 0;
			// Only dZ is converted; dX and dY stay 0, so the origin lies on the local Z axis until
			// tf maps it into the model.
			UserToDevice(fOriginAct, ref dZ);
			XYZ pt = new XYZ(dX, dY, dZ);
			if (((object)tf) != null)
				pt = tf.OfPoint(pt);
			ptf.Origin = pt;

			box.Transform = ptf;
			float fOffset = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			// The X half-length must cover the largest of the steel end extension and the four
			// outer-layer side widths.
			float fSteelLeftRight = TEleSteelWall.m_fLeftRightLen;
			if (fSteelLeftRight < fWaiLeft){ fSteelLeftRight = fWaiLeft; }
			if (fSteelLeftRight < fWaiRight){ fSteelLeftRight = fWaiRight; }
			if (fSteelLeftRight < fBackleft){ fSteelLeftRight = fBackleft; }
			if (fSteelLeftRight < fBackRight){ fSteelLeftRight = fBackRight; }

			// The box is symmetric about the origin. For example, fHeight 2 and fSteelLeftRight
			// 0.3 give 1 + 0.3 + 8 * 0.02 = 1.46 in X before conversion. Y adds both layer widths
			// plus 0.12, and depth is 0.06 on each side of the cut plane.
			UserToDevice(0.5f * fHeight + fSteelLeftRight + 8 * fOffset, 0.5f * fWidth + fWaiWidth + fBackWidth + 6 * fOffset, ref dX, ref dY);
			UserToDevice(0.06f, ref dZ);
			box.Min = new XYZ(-dX, -dY, -dZ);
			box.Max = new XYZ(dX, dY, dZ);

			Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", stitle, box);
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
			pView.DisplayStyle = DisplayStyle.Wireframe;
			Parameter pParam = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
			
			if (pParam != null){
				pParam.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
			}
			// Bar visibility is set on the new view before any dimensions are drawn.
			SetSteelShowInView(pEle, pView, false);

			//修改预制墙配筋：
			short sCutType = 2;//缩短方式：居中
			TCell pCell, pCell2;
			pCell = pCell2 = null;
			short interval = 100;	//间距
			sbyte diam = 8;			//钢筋直径

			// Each TransDensity call fills pCell. SizeToStates has to run before the shared
			// Density fields are read, because those fields hold whatever the last sized cell
			// wrote. If parsing fails or the cell is not a density cell, diam and interval keep
			// their defaults of 8 and 100.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref pCell, ref pCell2, ref sCutType)){
				if (pCell != null && pCell.GetCellType() == TGsGlobal.CELL_DENSITY){
					pCell.SizeToStates();
					diam = TGsGlobal.WStates.Parameter.Density.diameter;
					interval = TGsGlobal.WStates.Parameter.Density.interval;
					sbyte type = TGsGlobal.WStates.Parameter.Density.type;
					
				}
				if (pCell2 != null && pCell2.GetCellType() == TGsGlobal.CELL_DENSITY){
					pCell2.SizeToStates();
				}
			}

			float fRebarDiam;
			fRebarDiam = GetSteelDiam(diam, 3);

			float x1, y1, z1, x2, y2, z2;

			//左侧筋点：
			x1 = 0.5f * fHeight + fOffset + TEleSteelWall.m_fLeftRightLen + 10 * fOffset;
			y1 = -0.5f * fWidth;
			z1 = fOriginAct;
			x2 = x1;
			y2 = 0.5f * fWidth;
			z2 = z1;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fOffset, y1, z1, x2 + 6 * fOffset, y2, z2, null);

			sbyte diam2 = 8;	//板块筋直径
			// diam2 stays 8 unless m_sAColDensitySteel yields a density cell.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pCell, ref pCell2, ref sCutType)) {
				if(pCell != null && pCell.GetCellType() == TGsGlobal.CELL_DENSITY) {
					pCell.SizeToStates();
					diam2 = TGsGlobal.WStates.Parameter.Density.diameter;
					sbyte type2 = TGsGlobal.WStates.Parameter.Density.type;
				}
			}

			float fRebarDiam2 = GetSteelDiam(diam2, 3);


			sbyte diamC = 16;	//边柱筋直径
			// SizeToStates runs for any non-null cell, but diamC is taken only from a plain steel
			// cell; otherwise it stays 16.
			if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true)) {
				if (pCell != null) {
					pCell.SizeToStates();
					if (pCell.GetCellType() == TGsGlobal.CELL_STEEL) {
						sbyte type = TGsGlobal.WStates.Parameter.Steel.type;
						diamC = TGsGlobal.WStates.Parameter.Steel.diameter;
					}
				}
			}
			float fRebarDiamC = GetSteelDiam(diamC, 3);

			//左侧顶板纵筋
			sbyte diam3 = 12;//顶、底钢筋直径
			diam3 = 12;
			// For all four bar layouts, only the first-row diameter becomes diam3.
			if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelWall.m_sBottomSteel, ref pCell, true)) {
				if (pCell != null) {
					pCell.SizeToStates();
					sbyte nType = pCell.GetCellType();
					if (nType == TGsGlobal.CELL_STEEL) {
						sbyte number = TGsGlobal.WStates.Parameter.Steel.number;
						sbyte type = TGsGlobal.WStates.Parameter.Steel.type;
						diam3 = TGsGlobal.WStates.Parameter.Steel.diameter;
					} else if (nType == TGsGlobal.CELL_2RSTEEL) {
						sbyte number1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
						sbyte number2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
						sbyte type1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
						sbyte type2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
						diam3 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						sbyte diam4 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
					} else if (nType == TGsGlobal.CELL_2RSTEELPLUS) {
						sbyte number1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
						sbyte number2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
						sbyte number3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
						sbyte type1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
						sbyte type2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
						sbyte type3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
						diam3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
						sbyte diam4 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
						sbyte diam5 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
					} else if (nType == TGsGlobal.CELL_3RSTEELPLUS) {
						sbyte number1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
						sbyte number3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
						sbyte number2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
						sbyte number4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
						sbyte type1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
						sbyte type3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
						sbyte type2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
						sbyte type4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
						diam3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
						sbyte diam5 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
						sbyte diam4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
						sbyte diam6 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
					}
				}
			}

			// fRebarDiam is recomputed from diam3, so the cover dimensions below deduct the bottom
			// bar diameter.
			fRebarDiam = GetSteelDiam(diam3, 3);

			short interval2 = 300;	//竖筋间距
			// From the vertical-bar string, only interval2 (default 300) is used later, as the
			// step of the dowel chains.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pCell, ref pCell2, ref sCutType)) {
				if (pCell != null && pCell.GetCellType() == TGsGlobal.CELL_DENSITY) {
					pCell.SizeToStates();
					diam = TGsGlobal.WStates.Parameter.Density.diameter;
					interval2 = TGsGlobal.WStates.Parameter.Density.interval;
					sbyte type = TGsGlobal.WStates.Parameter.Density.type;

				}
			}

			float fZ = 0.055f;
			// The edge distance comes from TEleSteelWall and replaces the 0.055 initial value.
			fZ = TEleSteelWall.m_fDistToEdge;
			float fRebarDiam0 = GetSteelDiam(10, 3);

			x1 = 0.5f * fHeight + fOffset + TEleSteelWall.m_fLeftRightLen;
			y1 = -0.5f * fWidth;
			z1 = fOriginAct;
			x2 = x1;
			// Cover from each face equals fZ minus half of each of two bar diameters, scaled by
			// 0.001. For example, fZ 0.055 with diameters 16 and 12 gives 0.055 - 0.008 - 0.006 =
			// 0.041.
			y2 = -0.5f * fWidth + fZ - 0.5f * 0.001f * fRebarDiamC - 0.5f * 0.001f * fRebarDiam;
			z2 = z1;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fOffset, y1, z1, x2 + 6 * fOffset, y2, z2, null);
			y1 = 0.5f * fWidth - fZ + 0.5f * 0.001f * fRebarDiamC + 0.5f * 0.001f * fRebarDiam;
			y2 = 0.5f * fWidth;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fOffset, y1, z1, x2 + 6 * fOffset, y2, z2, null);

			// A second full-width dimension is placed 4*fOffset outside the cover pair.
			x1 = 0.5f * fHeight + fOffset + TEleSteelWall.m_fLeftRightLen + 4 * fOffset;
			y1 = -0.5f * fWidth;
			z1 = fOriginAct;
			x2 = x1;
			y2 = 0.5f * fWidth;
			z2 = z1;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fOffset, y1, z1, x2 + 6 * fOffset, y2, z2, null);


			// The -X side mirrors the cover pair but measures plain fZ without deducting
			// diameters, and the strings shift by -6*fOffset.
			x1 = -(0.5f * fHeight + fOffset + TEleSteelWall.m_fLeftRightLen);
			y1 = -0.5f * fWidth;
			z1 = fOriginAct;
			x2 = x1;
			y2 = -0.5f * fWidth + fZ;
			z2 = z1;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fOffset, y1, z1, x2 - 6 * fOffset, y2, z2, null);
			y1 = 0.5f * fWidth - fZ;
			y2 = 0.5f * fWidth;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fOffset, y1, z1, x2 - 6 * fOffset, y2, z2, null);

			// This row sits below the wall at y = -(0.5*fWidth + fOffset), z = -fOffset. These y
			// and z values stay in force for every dimension until the top row is set.
			y1 = -(0.5f * fWidth + fOffset);
			z1 = -fOffset;
			y2 = y1;
			z2 = z1;
			x1 = -0.5f * fHeight - TEleSteelWall.m_fLeftRightLen;
			x2 = -0.5f * fHeight;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
			x1 = 0.5f * fHeight;
			x2 = 0.5f * fHeight + TEleSteelWall.m_fLeftRightLen;
			MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);

			//插筋：
			//侧竖筋
			if (fHoleWidth >= 0.44f) {
				float fb1z = 0.03f;
				x1 = -0.5f * fHeight;
				x2 = -0.5f * fHeight + fb1z;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
				// The +0.001 absorbs float error. For example, fHoleWidth 1.0 and interval2 300
				// give (0.62 / 0.3) + 0.001, which truncates to 2.
				int iNum = (int)(((fHoleWidth - 0.03f - 0.05f - 0.3f) / (0.001f * interval2)) + 0.001f);
				float fyloc1 = -0.5f * fHeight + fHoleWidth - 0.05f - 0.3f;
				x2 = fyloc1;
				for (int i = 0; i < iNum; ++i) {
					// When fewer than 0.07 would remain, the last step is clamped to end at
					// -0.5*fHeight+0.07. In the example, i=1 leaves 0.02, so x1 becomes fyloc1 -
					// 0.58.
					if ((fHoleWidth - 0.03f - 0.05f - 0.3f - 0.001f * interval2 * (i + 1)) < 0.07f) {
						x1 = fyloc1 - (fHoleWidth - 0.05f - 0.3f - 0.07f);
					} else {
						x1 = fyloc1 - 0.001f * interval2 * (i + 1);
					}
					MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
					x2 = x1;
				}
				// The closing segment runs from the 0.03 point to wherever the chain stopped,
				// which is 0.04 when clamped.
				x1 = -0.5f * fHeight + 0.03f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);

				// The two 0.15 segments end at fyloc1, the start of the spacing chain.
				x2 = -0.5f * fHeight + fHoleWidth - 0.05f;
				x1 = x2 - 0.15f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
				x2 = x1;
				x1 = x2 - 0.15f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
			}

			//开孔位置：
			float fhole1 = fHoleHeigt + fHoleLeftWidth;	//竖向高度
			float fHeight1 = fThick;	//横向高度
			float fy11 = 0, fy21 = 0;
			// The span is widened by 0.05 past each side of the opening when the wall has room;
			// otherwise it stops at the opening edge on the left or the wall end on the right.
			if (fHoleWidth > 0.05f) {
				fy11 = -0.5f * fHeight + fHoleWidth - 0.05f;
			} else { fy11 = -0.5f * fHeight + fHoleWidth; }
			if (fHeight - fHoleWidth - fHoleRightWidth > 0.05f) {
				fy21 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth + 0.05f;
			} else { fy21 = 0.5f * fHeight; }
			if ((fy21 - fy11) >= 0.01f && (fHeight1 - fhole1) >= 0.01f) {

				float fWallLen = fy21 - fy11;
				// Subtracting 0.001 drops one bar on an exact multiple. For example, a span of 1.3
				// at interval 100 gives 12 bars. fed = (1.3 - 1.1) / 2 = 0.1 centres them.
				int iNum = (int)(fWallLen / (0.001f * interval) - 0.001f);
				if (iNum < 1) iNum = 1;
				float fed = (fWallLen - (iNum - 1) * 0.001f * interval) / 2;
				//竖一
				x1 = fy11;	//最左侧
				x2 = -0.5f * fHeight + fHoleWidth;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
				x2 = x1 + fed;
				x1 = -0.5f * fHeight + fHoleWidth;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
				x1 = x2;
				if (iNum >= 2) {
					x2 = x1 + (iNum - 1) * 0.001f * interval;
					if (iNum == 2) {
						MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
					} else {
						// With more than two bars, the run is labelled by spacing and count, such
						// as "100x11".
						string snum = interval.ToString() + "x" + (iNum - 1).ToString();
						MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, snum);
					}
				}
				x1 = x2;
				x2 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
				//竖二
				x1 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth;
				x2 = fy21;	//最右侧	
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);

			}

			float fh2 = fHeight - fHoleWidth - fHoleRightWidth;
			// This mirrors the left chain on the +X side, starting 0.35 right of the opening.
			if (fh2 >= 0.44f) {
				float fb1z = 0.03f;
				x1 = 0.5f * fHeight - fb1z;
				x2 = 0.5f * fHeight;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);

				int iNum = (int)(((fh2 - 0.03f - 0.05f - 0.3f) / (0.001f * interval2)) + 0.001f);
				float fyloc1 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth + 0.05f + 0.3f;
				x1 = fyloc1;
				for (int i = 0; i < iNum; ++i) {
					// The clamp here ends the chain at 0.5*fHeight-0.07, because fyloc1 + fh2 -
					// 0.42 reduces to that point.
					if ((fh2 - 0.03f - 0.05f - 0.3f - 0.001f * interval2 * (i + 1)) < 0.07f) {
						x2 = fyloc1 + (fh2 - 0.05f - 0.3f - 0.07f);
					} else {
						x2 = fyloc1 + 0.001f * interval2 * (i + 1);
					}
					MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
					x1 = x2;
				}
				x2 = 0.5f * fHeight - fb1z;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);

				// These are the two 0.15 steps starting 0.05 right of the opening edge.
				x1 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth + 0.05f;
				x2 = x1 + 0.15f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
				x1 = x2;
				x2 = x1 + 0.15f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fOffset, z1, x2, y2 - 6 * fOffset, z2, null);
			}

			//插筋2
			sbyte diamPull = 6;
			// diamPull stays 6 unless m_sPullSteel yields a density cell.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref pCell, ref pCell2, ref sCutType)) {
				if (pCell != null && pCell.GetCellType() == TGsGlobal.CELL_DENSITY) {
					pCell.SizeToStates();
					diamPull = TGsGlobal.WStates.Parameter.Density.diameter;
					sbyte type = TGsGlobal.WStates.Parameter.Density.type;

				}
			}

			//竖筋分布筋直径
			float pRebarDiam3 = GetSteelDiam(diamPull, 3);

			// The top row goes above the wall, beyond both outer layers when present. Its strings
			// shift by +6*fOffset.
			float fz2 = 0.5f * fWidth + fOffset;
			if (bHasWaiBack) fz2 += fBackWidth + fWaiWidth;
			float fa2z = -fOffset;	//竖筋的z
			y1 = fz2;
			z1 = fa2z;
			y2 = y1;
			z2 = z1;

			//侧竖筋
			if (fHoleWidth >= 0.44f) {
				x1 = -0.5f * fHeight;
				// Each segment end is pulled in by half of two bar diameters (scaled by 0.001), so
				// the string measures between bar faces.
				x2 = -0.5f * fHeight + 0.03f - 0.5f * fRebarDiam0 * 0.001f - 0.5f * fRebarDiam2 * 0.001f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
				int iNum = (int)(((fHoleWidth - 0.03f - 0.05f - 0.3f) / (0.001f * interval2)) + 0.001f);
				float fyloc1 = -0.5f * fHeight + fHoleWidth - 0.05f - 0.3f;
				x1 = x2;
				x2 = fyloc1 - 0.5f * fRebarDiamC * 0.001f - 0.5f * fRebarDiam2 * 0.001f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
				x2 = -0.5f * fHeight + fHoleWidth;
				// The segments on the opening side mirror the bottom chain but use the same
				// half-diameter deductions.
				x1 = -0.5f * fHeight + fHoleWidth - 0.05f + 0.5f * fRebarDiamC * 0.001f + 0.5f * fRebarDiam2 * 0.001f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
				x2 = x1;
				x1 = -0.5f * fHeight + fHoleWidth - 0.05f - 0.15f - 0.5f * fRebarDiamC * 0.001f - 0.5f * fRebarDiam2 * 0.001f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
				x2 = x1;
				x1 = x2 - 0.15f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
			}

			//插筋2水单
			if (fh2 >= 0.44f) {

				// This mirrors the left top chain on the +X side of the opening.
				x1 = 0.5f * fHeight - 0.03f + 0.5f * fRebarDiam0 * 0.001f + 0.5f * fRebarDiam2 * 0.001f;
				x2 = 0.5f * fHeight;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);

				int iNum = (int)(((fh2 - 0.03f - 0.05f - 0.3f) / (0.001f * interval2)) + 0.001f);
				float fyloc1 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth + 0.05f + 0.3f;
				x2 = x1;
				x1 = fyloc1 + 0.5f * fRebarDiamC * 0.001f + 0.5f * fRebarDiam2 * 0.001f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
				x1 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth;
				x2 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth + 0.05f - 0.5f * fRebarDiamC * 0.001f - 0.5f * fRebarDiam2 * 0.001f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
				x1 = x2;
				x2 = -0.5f * fHeight + fHoleWidth + fHoleRightWidth + 0.05f + 0.15f + 0.5f * fRebarDiamC * 0.001f + 0.5f * fRebarDiam2 * 0.001f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);
				x1 = x2;
				x2 = x1 + 0.15f;
				MarkInter(tf, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fOffset, z1, x2, y2 + 6 * fOffset, z2, null);

			}

			// Clearing the shared view reference leaves the canvas without a view for the next
			// caller.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
			return true;
		}



	}


}
