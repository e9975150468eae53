/*
 * Builds the drawing set for a precast beam-wall family instance in Revit. DrawBeamWall22Sect
 * creates the 2-2 section view through the element and chains dimension marks up its left and
 * right sides from the rebar settings. Draw3DPreBeamWallSteel creates a shaded 3D view of the
 * rebar. FormPreBeamWallJGSteel then replaces the sheet numbered "2." plus the family type name
 * and places on it, by view name, the sections "配筋图", "1" and "2", the 3D view and the rebar
 * schedule. Sizes come from GetPreBeamWallSize, and rebar values come from the static fields of
 * TEleSteelBeamWall, decoded through the shared TGsGlobal.WStates.Parameter state.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.IFC;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 绘制可预制的梁墙--2-2剖面图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawBeamWall22Sect(Element pEle)
        {
            // Only family instances are handled; any other element returns without creating a
            // view.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pSteel = (FamilyInstance)pEle;
            float fArcX = 0.0f;
            float fArcY, fArcZ;
            fArcX = fArcY = fArcZ = 0.0f;
            // fArcX, fArcY and fArcZ are used below as the element's lengths along its local X, Y
            // and Z; if they can't be read, no view is made.
            if (TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pSteel, ref fArcX, ref fArcY, ref fArcZ) == false)
                return;

            //取剖面图的属性
            float fProtectRange, fStirrupR, fBaseH, fBottomSpace, fTopSpace, fCutRange;
            fProtectRange = 0.1f;
            fStirrupR = 0.06f;
            fBaseH = 0.1f;
            fBottomSpace = 0.1f;
            fTopSpace = 0.1f;
            fCutRange = 0.37f;// 不剖切区
            // The literals above are fallbacks; GetPreBeamWallOtherSize may overwrite any of them
            // through its ref parameters.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pSteel, ref fProtectRange, ref fStirrupR, ref fBaseH, ref fBottomSpace, ref fTopSpace, ref fCutRange);

            string sID = "";
            // The scale is set before sizeNum is derived from it below, so every margin and label
            // offset in this method follows it: at 20, sizeNum is 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20; // 剖面图的比例
            sID = "2";
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform steelTransForm = pSteel.GetTransform();
            Transform t = Transform.Identity;
            // The section axes come from the element's own: the view direction (BasisZ) is the
            // element's -X, up (BasisY) is its Z, and right (BasisX) is its -Y. This is a
            // right-handed set, so the cut stays across the element however the element is
            // rotated.
            t.BasisZ = new XYZ(0 - steelTransForm.BasisX.X, 0 - steelTransForm.BasisX.Y, 0 - steelTransForm.BasisX.Z);
            t.BasisY = new XYZ(steelTransForm.BasisZ.X, steelTransForm.BasisZ.Y, steelTransForm.BasisZ.Z);
            t.BasisX = new XYZ(0 - steelTransForm.BasisY.X, 0 - steelTransForm.BasisY.Y, 0 - steelTransForm.BasisY.Z);
            // 剖面图关联到墙中点
            float fx, fy, fz;
            // The cut is placed half a piece width in from the element's -X end. The width is
            // cover plus stirrup allowance with a 0.1 minimum, so the defaults give 0.1 + 0.06 =
            // 0.16 and an origin at -0.5·fArcX + 0.08.
            float fPieceWidth = fProtectRange + fStirrupR;
            if (fPieceWidth < 0.1f)
                fPieceWidth = 0.1f;
            fx = 0 - 0.5f * fArcX + 0.5f * fPieceWidth;
            fy = 0;
            // Vertically the origin sits at half of fArcZ plus the beam height m_fBeamH.
            fz = 0.5f * (fArcZ + TEleSteelBeamWall.m_fBeamH);// 用户坐标
            double dx = 0, dy = 0, dz = 0;
            UserToDevice(fx, fy, ref dx, ref dy);
            UserToDevice(fz, ref dz);
            XYZ xyz = new XYZ(dx, dy, dz);// 设备坐标
            // The origin is computed in local coordinates and then moved into the model with the
            // element's transform.
            if (steelTransForm != null)
                xyz = steelTransForm.OfPoint(xyz);// 为了随墙体转动
            t.Origin = xyz;
            sectionBox.Transform = t;
            float sizeNum = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-sizes are written into box axes: half the piece width goes to dz (depth along
            // the view direction), half of fArcY plus 10·sizeNum goes to dx, and the half height
            // plus 8·sizeNum goes to dy. With sizeNum at 0.02 the margins are 0.2 and 0.16, and
            // Min and Max mirror each other so the box is centred on the origin.
            UserToDevice(0.5f * fPieceWidth, 0.5f * fArcY + 10 * sizeNum, ref dz, ref dx);
            UserToDevice(0.5f * (fArcZ + TEleSteelBeamWall.m_fBeamH) + 8 * sizeNum, ref dy);
            sectionBox.Min = new XYZ(0 - dx, 0 - dy, 0 - dz);
            sectionBox.Max = new XYZ(dx, dy, dz);
            View hv = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", sID, sectionBox);
            // m_pView holds the new section while the marks and tags below are added, and is set
            // back to null at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = hv;
            Parameter para = hv.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (para != null)
                para.Set("2-2");
            //墙面纵筋
            sbyte dia = 16;
            short otherSize = 0;
            TCell o1 = null, o2 = null;
            // TransDensity decodes the vertical-bar text into cells; only a type 9 cell is used,
            // and SizeToStates loads it into Parameter.Density, from which the diameter is read.
            // Otherwise the diameter stays 16.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref o1, ref o2, ref otherSize) && o1 != null && o1.GetCellType() == 9)
            {
                o1.SizeToStates();
                dia = TGsGlobal.WStates.Parameter.Density.diameter;
                int interval = (int)TGsGlobal.WStates.Parameter.Density.interval;
                sbyte type = TGsGlobal.WStates.Parameter.Density.type;
            }
            short hornInterval = 200;
            // The horizontal-bar text is decoded the same way, but only its spacing is kept; the
            // spacing defaults to 200 when the text isn't a type 9 cell.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref o1, ref o2, ref otherSize) && o1 != null && o1.GetCellType() == 9)
            {
                o1.SizeToStates();
                int interval = (int)TGsGlobal.WStates.Parameter.Density.diameter;
                hornInterval = TGsGlobal.WStates.Parameter.Density.interval;
                sbyte type = TGsGlobal.WStates.Parameter.Density.type;
            }

            float density = GetSteelDiam(dia, 3); // 纵筋直径
            float horze = GetSteelDiam(12, 3);//箍筋直径 暂时都定为12
            float sx, sy, sz, ex, ey, ez;
            fx = fy = fz = ex = ey = ez = 0.0f;
            // 画墙面纵筋标注
            int iIndex;
            // The left chain splits the height into 0.025 at the bottom, the uncut zone fCutRange,
            // whole spacings plus two equal remainders, and 0.04 at the top, so its pieces add up
            // to fArcZ. fSize is the part left for the spacings.
            float fSize = fArcZ - 0.04f - 0.025f - fCutRange;
            // Take fArcZ 3.0, fCutRange 0.37 and spacing 200: fSize is 2.565, and 2.565 / 0.2 =
            // 12.825 gives iIndex 12, so fOtherSize is 0.5·(2.565 − 0.2·11) = 0.1825. Subtracting
            // 0.001 before truncation makes an exact multiple drop one step, so fSize 2.4 gives
            // iIndex 11 and two remainders of 0.2. iIndex is at least 1.
            iIndex = (int)(fSize / (hornInterval * 0.001f) - 0.001f);// 间距调整，方便标注
            if (iIndex < 1)
                iIndex = 1;
            float fOtherSize = 0.5f * (fSize - hornInterval * 0.001f * (iIndex - 1));
            // 左纵筋标注
            fx = 0 - 0.5f * fArcX + sizeNum;
            fy = 0.0f;
            ex = fx + 6 * sizeNum;
            ez = ey = 0.0f; // 水平方向
            sx = fx;
            sy = fy + 0.5f * fArcY;
            sz = 0;
            ez = 0.025f;
            // Each call passes a start (fx, fy, fz) and an end (ex, ey, ez); after each call the
            // end height becomes the next start, so the marks chain upward without gaps.
            MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);//sy 标的taglocation 指引线位置
            fz = ez;
            ez = fz + fCutRange;
            MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
            fz = ez;
            string str;

            // When each remainder equals one spacing (the exact-multiple case), both remainders
            // fold into a single run of iIndex+1 spacings. Otherwise the run of iIndex−1 spacings
            // is followed by two remainder pieces. In both cases the text is the spacing, "x",
            // then iIndex−1.
            if (Math.Abs(fOtherSize - 0.001f * hornInterval) < 0.001)
            {
                ez = fz + 0.001f * hornInterval * (iIndex - 1 + 2);
                str = hornInterval.ToString() + "x" + (iIndex - 1).ToString();
                MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, str);
            }
            else
            {

                ez = fz + 0.001f * hornInterval * (iIndex - 1);
                str = (hornInterval).ToString() + "x" + (iIndex - 1).ToString();
                MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, str);
                fz = ez;
                ez = fz + fOtherSize;
                MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
                fz = ez;
                ez = fz + fOtherSize;
                MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
            }
            // The last 0.04 piece closes the chain at fArcZ.
            fz = ez;
            ez = fz + 0.04f;
            MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);

            // 右纵筋标注
            sbyte half_dia = 8;
            // The right side reads its diameter from the distribution-bar text, defaulting to 8;
            // the second cell is decoded too, but only the first cell's diameter is kept.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref o1, ref o2, ref otherSize))
            {
                if (o1 != null && o1.GetCellType() == 9)
                {
                    o1.SizeToStates();
                    half_dia = TGsGlobal.WStates.Parameter.Density.diameter;
                    int interval = (int)TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
                if (o2 != null && o2.GetCellType() == 9)
                {
                    o2.SizeToStates();
                    int interval = (int)TGsGlobal.WStates.Parameter.Density.diameter;
                    int interval2 = (int)TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            density = GetSteelDiam(half_dia, 3); // 纵筋直径

            // The right marks sit sizeNum inside the element's +X end and point back by 6·sizeNum.
            // ez is reset to 0 here, while fz is still the start of the last left piece, fArcZ −
            // 0.04.
            fx = 0 - 0.5f * fArcX + fArcX - sizeNum;
            fy = 0.0f;
            ex = fx - 6 * sizeNum;
            ez = ey = 0.0f; // 水平方向
            sx = fx;
            // Three positions across the thickness are marked: bar centres fBottomSpace plus half
            // a bar in from each face, then the offset fArcY − fBottomSpace. Diameters are
            // multiplied by 0.001 to match the scale of the other sizes.
            sy = fy +   fArcY - fBottomSpace - 0.5f * density * 0.001f;
            sz = 0;
            MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
            sy = fy + fBottomSpace + 0.5f * density * 0.001f;
            sz = 0;
            MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
            sy = fArcY - fBottomSpace;
            MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
            // 不同于左边纵筋
            // 底部受力筋标注
            int nTop = 0, nMid = 0, nBot = 0;


            sbyte top_dia = 12, mid_dia = 12, bottom_dia = 12;
            // TransData decodes the bottom-bar text, and the cell type selects the layout: 8 is
            // one row, 16 two rows, and 30 and 32 carry more rows. Only type 32 also sets a top
            // row. Any other type leaves the diameters at 12 and the counts at 0.
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref o1, true) && o1 != null)
            {
                o1.SizeToStates();
                switch (o1.GetCellType())
                {
                    case 8:
                        bottom_dia = TGsGlobal.WStates.Parameter.Steel.diameter;
                        nBot = TGsGlobal.WStates.Parameter.Steel.number;
                        sbyte stype = TGsGlobal.WStates.Parameter.Steel.type;
                        break;
                    case 16:
                        bottom_dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        mid_dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                        nBot = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        nMid = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                        sbyte stype1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1, stype2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                        break;
                    case 30:
                        bottom_dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        int diameter2 = (int)TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                        mid_dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                        nBot = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        int number2 = (int)TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                        nMid = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                        sbyte stype11 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1, stype12 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2, stype13 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                        break;
                    case 32:
                        bottom_dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        int sec_number = (int)TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                        mid_dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                        int diameter3 = (int)TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                        nBot = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        nMid = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                        nTop = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                        sbyte type11 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1, type13 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3, type12 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2, stype4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                        top_dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                        break;
                    default:
                        break;
                }
            }
            float stirrupDia = GetSteelDiam(bottom_dia, 3);

            // From here fz climbs through the bar rows: first cover m_fProtect, the
            // distribution-bar diameter and half of stirrupDia, then for each row its half
            // diameter, the gap, and the next half diameter. fYPos ends at the centre of the
            // highest row with more than one bar, or at the first level if none has.
            fz = fz + TEleSteelBeamWall.m_fProtect + density * 0.001f + 0.5f * stirrupDia * 0.001f;
            //底部箍筋标注									
            float fYPos;
            fYPos = fz;
            if (nBot > 1)
                fYPos = fz;
            fz += 0.5f * bottom_dia * 0.001f;
            // The gap between two rows is the larger diameter when either exceeds 25, else 0.025;
            // rows of 28 and 20 are 0.028 apart, and rows of 20 and 20 are 0.025 apart.
            if (mid_dia > 25 || bottom_dia > 25)
            {
                if (bottom_dia > mid_dia)
                    fz += bottom_dia * 0.001f;
                else
                    fz += mid_dia * 0.001f;
            }
            else
                fz += 0.025f;
            fz += 0.5f * mid_dia * 0.001f;
            if (nMid > 1)
                fYPos = fz;
            fz += 0.5f * mid_dia * 0.001f;
            if (mid_dia > 25 || top_dia > 25)
            {
                if (mid_dia > top_dia)
                    fz += mid_dia * 0.001f;
                else
                    fz += top_dia * 0.001f;
            }
            else
                fz += 0.025f;
            fz += 0.5f * top_dia * 0.001f;
            if (nTop > 1)
                fYPos = fz;
            //底部箍筋标注	
            sx = 0 - 0.5f * fArcX + fArcX + sizeNum;
            sy = 0.0f;
            ex = sx + 6 * sizeNum;
            ey = 0.0f;
            sz = fz;
            sy = 0.5f * fArcY + sizeNum;// 指引线所在位置
            MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);// 箍筋位置
            sz = fz;
            // fpos is the highest level the waist bars may reach: the top of fArcZ plus beam
            // height, less the top space.
            float fpos = fArcZ + TEleSteelBeamWall.m_fBeamH - fTopSpace;

            int nTopArc = 0;
            sbyte top_arc_dia = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeamWall.m_sWaistSteel, ref o1, true) && o1 != null)
            {
                o1.SizeToStates();
                if (o1.GetCellType() == 8)
                {
                    // The bar count is taken as an absolute value, and only half of it is spaced;
                    // integer division turns 5 into 2.
                    nTopArc = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number);
                    sbyte stype = TGsGlobal.WStates.Parameter.Steel.type;
                    top_arc_dia = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }

            int nArcNum = nTopArc / 2;
            if (nArcNum > 0)
            {
                float fSpaceH;
                // The waist bars split the span from fYPos to fpos into nArcNum+1 equal gaps;
                // fYPos 3.1, fpos 3.5 and 3 bars give 3.2, 3.3 and 3.4. A span under 0.1 is
                // widened to 0.1 about its midpoint, so marks may then pass fpos or fall below
                // fYPos.
                fSpaceH = fpos - fYPos;
                if (fSpaceH < 0.1f)
                    fSpaceH = 0.1f;
                float fFirstPos = 0.5f * (fpos + fYPos);
                for (iIndex = 0; iIndex < nArcNum; iIndex++)
                {
                    sz = fFirstPos - 0.5f * fSpaceH + fSpaceH / (nArcNum + 1) * (iIndex + 1);
                    // Each mark runs from the previous fz to this bar, then fz moves up to it.
                    MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
                    fz = sz;
                }
            }
            // The chain is made to reach at least the top of the uncut zone, fBaseH + fCutRange,
            // with one more mark if it stopped lower.
            if (fz < fBaseH + fCutRange)
            {
                //如果剖切范围没有达到剖切区位置，强行加剖切区
                sz = fBaseH + fCutRange;
                MarkInter(steelTransForm, pEle, fx, fy, fz, ex, ey, ez, sx, sy, sz, ex, ey + 6 * sizeNum, ez, null);
                fz = sz;
            }
            // 墙面均布筋
            if (TEleSteelBeamWall.m_pVertSteels[0] != null)
            {
                ex = 0.0f;
                ey = 0 - 0.5f * fArcY - 4 * sizeNum;
                ez = 2 * fArcZ / 3;
                AddATag(steelTransForm, hv, TEleSteelBeamWall.m_pVertSteels[0], ex, ey, ez, 270+90+90);
            }
            // 墙水平筋
            if (TEleSteelBeamWall.m_pVertSteels[1] != null)
            {
                ex = 0.0f;
                ey = 0.5f * fArcY + 4 * sizeNum;
                ez = 2 * fArcZ / 3;
                AddATag(steelTransForm, hv, TEleSteelBeamWall.m_pVertSteels[1], ex, ey, ez, 270+90+90);
            }
            // After this, code that reads m_pView no longer sees this section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// 构建、梁墙配筋示意图
        /// </summary>
        /// <param name="pEle"></param>
        public void Draw3DPreBeamWallSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pSteel = (FamilyInstance)pEle;
            string sID = "";
            // The view name is the family type name plus a fixed suffix; FormPreBeamWallJGSteel
            // finds the view by exactly this name to place it on the sheet.
            sID = pSteel.Symbol.Name + "梁墙三维配筋示意图";
            View3D pView3d = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sID);
            // Uses the same scale of 20 as the section view.
            pView3d.Scale = 20;
            pView3d.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Medium;
            pView3d.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.Shading;
            SetSteelShowIn3DView(pEle, pView3d, true, true);
            Parameter para = pView3d.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (para != null)
                para.Set("三维配筋示意图");
        }
        /// <summary>
        /// 构建、梁墙钢筋图
        /// </summary>
        /// <param name="pEle"></param>
        public void FormPreBeamWallJGSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pSteel = (FamilyInstance)pEle;
            float fArcX = 0.0f;
            float fArcY, fArcZ;
            fArcX = fArcY = fArcZ = 0.0f;
            // The sizes serve only as a check here; the sheet layout below doesn't use them.
            if (TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pSteel, ref fArcX, ref fArcY, ref fArcZ) == false)
                return;

            string sID = "";
            sID = "预制梁墙配筋图";
            //删除视图
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewSheet));
            IList<Element> viewList = collector.ToElements();
            foreach (Element ele in viewList)
            { 
                ViewSheet pSheet = ele as ViewSheet;
                // An earlier sheet is found by the sheet number, whatever its name, since sheet
                // numbers must be unique.
                if (pSheet.SheetNumber.Equals("2." + pSteel.Symbol.Name))
                {
                    // If the sheet to delete is the active view, the first non-template plan is
                    // made active first. The open transaction is committed before ActiveView is
                    // set, and a new one is started under the same name afterwards, so the Delete
                    // and the rest of the method run inside a transaction.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pSheet.Id)// 当前视图是出图视图则改为当前平面图
                    {
                        FilteredElementCollector allPlansCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        allPlansCollector.OfClass(typeof(ViewPlan));
                        foreach(Element plan in allPlansCollector.ToElements())
                        {
                            ViewPlan allPlan = plan as ViewPlan;
                            if ( allPlan.IsTemplate == false && pSheet.Id != allPlan.Id)
                            {
                                string TranName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = allPlan;
                                TGsGlobal.States.Start(TranName, false);
                                break;
                            }
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pSheet.Id);
                }
            }
            
            ViewSheet viewsheet;
            //  新建出图
            viewsheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            viewsheet.SheetNumber = "2."+ pSteel.Symbol.Name;
            viewsheet.Name = sID;
            // 出图中心点
            UV dsheetLo = new UV(((viewsheet.Outline.Max.U - viewsheet.Outline.Min.U) / 2), ((viewsheet.Outline.Max.V - viewsheet.Outline.Min.V) / 2));
            // 放剖面图位置 屏幕居中
            float fx = 0.5f * 1.0f;
            // dx and dy come from user sizes 0.5 and 0.4 through UserToDevice and act as units for
            // the offsets: the left column sits at −0.25·dx, the upper row at +0.1·dy and the
            // lower row at −0.2·dy.
            float fy = 0.5f * 800 / 1000;
            double dx = 0, dy = 0;
            UserToDevice(fx, fy, ref dx, ref dy);
            XYZ xyz = new XYZ(0, 0, 0);// 设备坐标
            Transform steelTransForm = pSteel.GetTransform();
            if (steelTransForm != null)
                xyz = steelTransForm.OfPoint(xyz);// 为了随墙体转动
             // 二维立面图
            collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewSection));
            viewList = collector.ToElements();
            sID = "配筋图";
            foreach (Element pTag in viewList)
            {
                // Only the first section named exactly "配筋图" is placed; if none exists, nothing is
                // placed for it and no error is raised.
                if (pTag.Name.Equals(sID))
                {
                    Viewport pView;
                    pView = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewsheet.Id, pTag.Id, new XYZ(dsheetLo.U-0.25*dx, dsheetLo.V+ 0.1 * dy, 0));
                    // 修改放置在Gs出图属性名称标签不显示视图比例
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称+视图比例");
                    ViewSection plan = pTag as ViewSection;
                    // HideSectionInView is applied to the placed section with "视图" as its first
                    // argument.
                    HideSectionInView("视图", plan);
                    break;
                }
            }
            
            sID = "1";
            foreach (Element pTag in viewList)
            {
                // Section "1" goes in the same left column, below "配筋图" at −0.2·dy.
                if (pTag.Name.Equals(sID))
                {
                    Viewport pView;
                    pView = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewsheet.Id, pTag.Id, new XYZ(dsheetLo.U - 0.25 * dx, dsheetLo.V - 0.2 * dy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称+视图比例");
                    break;
                }
            }
		sID = "2";
           foreach (Element pTag in viewList)
            {
			// The name "2" matches the ID string DrawBeamWall22Sect passes to FormPartSectView;
			// this section sits just right of centre at +0.025·dx.
			if (pTag.Name.Equals(sID))
			{
				Viewport pView;
                    pView = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewsheet.Id, pTag.Id, new XYZ(dsheetLo.U + 0.025 * dx, dsheetLo.V + 0.1 * dy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称+视图比例");
                    break;
			}
		}
            
            // 三维显示平面图
            collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(View3D));
            viewList = collector.ToElements();

            sID = pSteel.Symbol.Name + "梁墙三维配筋示意图";
            foreach (Element pTag in viewList)
            {
                if (pTag.Name.Equals(sID))
                {
                    Viewport pView;
                    pView = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewsheet.Id, pTag.Id, new XYZ(dsheetLo.U + 0.25 * dx, dsheetLo.V + 0.1 * dy, 0));
                    // The 3D view, to the right at +0.25·dx, gets a label without the view scale,
                    // unlike the sections.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pView, "GS-视图名称");
                    break;
                }
            }
            // 梁墙钢筋表
            collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewSchedule));
            viewList = collector.ToElements();
            sID = "预制梁墙钢筋表";
            foreach (Element pTag in viewList)
            {
                if (pTag.Name.Equals(sID))
                {
                     // Schedules go on the sheet through ScheduleSheetInstance rather than
                     // Viewport, centred horizontally in the lower row.
                     ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewsheet.Id, pTag.Id, new XYZ(dsheetLo.U , dsheetLo.V -0.2* dy, 0));
                    break;
                }
            }
        }
    }
}
