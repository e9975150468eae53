/*
 * Draws two reinforcement section views for a precast wall family instance that has two openings:
 * one through the coupling beam above the higher opening, and one through the wall below the sill
 * of a chosen opening. Both methods read the wall, outer-leaf and hole sizes from
 * TGsGlobal.States.GraphGroup. They then reorder the holes so the first one ends further left and
 * read bar diameters and spacings through the shared TGsGlobal.WStates.Parameter state, which each
 * cell fills with SizeToStates. Next they build a BoundingBoxXYZ oriented from the wall transform
 * and create the view with FormPartSectView. The new view is stored in CanvasWin.m_pView while
 * MarkInter and AddATag draw into it, and m_pView is cleared again before returning true.
 */
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.Creation;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.IFC;

namespace PrivoNia
{
    //------------预制墙剖面符号--上下开大洞计算程序--------------------------------------------
    public partial class TGraphGroup
    {
        //绘制两洞预制墙洞口上方连梁剖面图
        //传入参数：pEle为墙实例，
        //          iSectNo为剖面计数号
        public bool DrawWallLLBeamSectForTwoHole(Element pEle, int iSectNo)
        {
            // The comparison is on the exact runtime type, so anything other than a
            // FamilyInstance, including a derived type, makes the method return false without
            // creating a view.
            if (pEle.GetType() != typeof(FamilyInstance))
                return false;
            FamilyInstance pWall = (FamilyInstance)pEle;

            //墙宽，墙长，墙高
            float fWallW = 0.0f, fWallL = 0.0f, fWallH = 0.0f;
            // Wall thickness, length and height; if they cannot be read, no view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pWall, ref fWallW, ref fWallL, ref fWallH))
                return false;

            //外墙信息
            float fOutWallW = 0.0f, fOutWallH = 0.0f, fOutWallB = 0.0f;
            float fOutWallSideW = 0.0f, fOutWallSideH = 0.0f, fOutWallSideB = 0.0f;
            float fOutWallLayerThick = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pWall, ref fOutWallW, ref fOutWallH, ref fOutWallB, ref fOutWallSideW,
                ref fOutWallSideH, ref fOutWallSideB, ref fOutWallLayerThick);

            //墙洞数据
            float fLeftHX = 0.0f, fLeftHZ = 0.0f, fLeftHLen = 0.0f, fLeftHHeight = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pWall, ref fLeftHX, ref fLeftHZ, ref fLeftHLen, ref fLeftHHeight);

            //第二洞数据
            float fRightHX = 0.0f, fRightHZ = 0.0f, fRightHLen = 0.0f, fRightHHeight = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pWall, ref fRightHX, ref fRightHZ, ref fRightHLen, ref fRightHHeight);

            //调整第一洞为左洞，第二洞为右洞
            if (fLeftHX + fLeftHLen > fRightHX + fRightHLen)
            {
                // Holes are ordered by their right end (x + length). For example, a first hole at
                // x 2.0 with length 1.0 ends at 3.0, and a second at x 0.5 with length 0.9 ends at
                // 1.4, so the two are swapped. All four values move together so each set still
                // describes one hole.
                float temp = fLeftHX;
                fLeftHX = fRightHX;
                fRightHX = temp;

                temp = fLeftHZ;
                fLeftHZ = fRightHZ;
                fRightHZ = temp;

                temp = fLeftHLen;
                fLeftHLen = fRightHLen;
                fRightHLen = temp;

                temp = fLeftHHeight;
                fLeftHHeight = fRightHHeight;
                fRightHHeight = temp;
            }

            //计算洞口上部混凝土厚度
            float fSwHeight;
            // The concrete depth is measured above whichever hole top is higher. Wall height 2.9
            // with hole tops at 2.4 and 2.2 gives 0.5.
            if (fLeftHZ + fLeftHHeight >= fRightHZ + fRightHHeight)
                fSwHeight = fWallH - fLeftHZ - fLeftHHeight;
            else
                fSwHeight = fWallH - fRightHZ - fRightHHeight;
            // Beam depths under 0.1 abort before FormPartSectView, so no empty view is left
            // behind.
            if (fSwHeight < 0.1f)
                return false;

            //左右边界位置
            float fLWallW;
            // Hole x is measured from the wall's left end, and subtracting half the length moves
            // it to the wall-centred frame used for drawing. With L 4.0 and left hole x 0.6 the
            // bound is -2.0 + 0.6 - 0.05 = -1.45. When the hole is within 0.05 of the wall end,
            // the bound sits at the hole edge.
            if (fLeftHX > 0.05f)
                fLWallW = -0.5f * fWallL + fLeftHX - 0.05f;
            else
                fLWallW = -0.5f * fWallL + fLeftHX;

            float fRWallW;
            // The right bound goes 0.05 past the right hole when more than 0.05 of wall remains
            // beyond it, and otherwise at the wall end (+L/2).
            if (fWallL - fRightHX - fRightHLen > 0.05f)
                fRWallW = -0.5f * fWallL + fRightHX + fRightHLen + 0.05f;
            else
                fRWallW = 0.5f * fWallL;

            //洞顶高度
            float fSectWallW;
            // Despite its name, fSectWallW is the bottom elevation of the section (the higher hole
            // top), and fSectWallH is its top (the wall top).
            if (fLeftHZ + fLeftHHeight >= fRightHZ + fRightHHeight)
                fSectWallW = fLeftHZ + fLeftHHeight;
            else
                fSectWallW = fRightHZ + fRightHHeight;

            float fSectWallH;
            fSectWallH = fWallH;

            //各种钢筋直径
            short iSteelDensity = 100;
            sbyte iSteelDensityDiam = 8;

            short iLSteelInterval = 200;
            sbyte iLweekSteelDiam = 8;
            short iDensityType = 2;
            TCell cell = null;
            TCell twoCell = null;
            short iSectDensity = 0;
            // The stirrup string is parsed into up to two cells. Only type-9 cells are read, and
            // SizeToStates must run first because it loads the shared Parameter.Density values
            // that the next lines copy. If parsing fails, the defaults of 100 spacing with 8
            // diameter and 200 with 8 stay in place.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref cell, ref twoCell, ref iDensityType))
            {
                if (cell != null && cell.GetCellType() == 9)
                {
                    cell.SizeToStates();
                    iSteelDensityDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    iSteelDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    iSectDensity = TGsGlobal.WStates.Parameter.Density.type;
                }
                if (twoCell != null && twoCell.GetCellType() == 9)
                {
                    twoCell.SizeToStates();
                    iLweekSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    iLSteelInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    iSectDensity = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // The converted stirrup diameter is later multiplied by 0.0005, i.e. used as half a
            // diameter in metres, when placing the side break marks.
            float fSteelSectDensity = GetSteelDiam(iSteelDensityDiam, 3);

            sbyte iSteelDiam = 12;
            // The top-bar string is parsed, and the cell type picks which Parameter group holds
            // its data. Only the first-row diameter is kept, so cell types other than 8, 16, 30
            // and 32 leave the default of 12.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sUpSteel, ref cell, false))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    sbyte iCellType = cell.GetCellType();
                    switch (iCellType)
                    {
                        case 8:
                            int iSteelNumber = TGsGlobal.WStates.Parameter.Steel.number;
                            int iSectType = TGsGlobal.WStates.Parameter.Steel.type;
                            iSteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                            break;
                        case 16:
                            int iTwoRowNumber1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                            int iTwoRowNumber2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                            int iTwoRowType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            int iTwoRowType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                            iSteelDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            int iTwoRowDiam2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            break;
                        case 30:
                            int iPlusNumber1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                            int iPlusNumber2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                            int iPlusNumber3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                            int iPlusType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            int iPlusType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                            int iPlusType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                            iSteelDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            int iPlusDiam2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            int iPlusDiam3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            break;
                        case 32:
                            int i3PlusNumber1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                            int i3PlusNumber3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                            int i3PlusNumber2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                            int i3PlusNumber4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                            int i3PlusType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            int i3PlusType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                            int i3PlusType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                            int i3PlusType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                            iSteelDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            int i3PlusDiam3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            int i3PlusDiam2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            int i3PlusDiam4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            break;
                    }
                }
            }
            float fUpSteelDiam = GetSteelDiam(iSteelDiam, 3);

            // Reset before the bottom-bar lookup so that a failed parse yields 12 and not the
            // top-bar diameter.
            iSteelDiam = 12;
            // Bottom bars are read the same way; only the first-row diameter is kept.
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelWall.m_sBottomSteel, ref cell, true))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    sbyte iCellType = cell.GetCellType();
                    switch (iCellType)
                    {
                        case 8:
                            int iSteelNumber = TGsGlobal.WStates.Parameter.Steel.number;
                            int iSectType = TGsGlobal.WStates.Parameter.Steel.type;
                            iSteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                            break;
                        case 16:
                            int iTwoRowNumber1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                            int iTwoRowNumber2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                            int iTwoRowType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            int iTwoRowType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                            iSteelDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            int iTwoRowDiam2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            break;
                        case 30:
                            int iPlusNumber1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                            int iPlusNumber2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                            int iPlusNumber3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                            int iPlusType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            int iPlusType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                            int iPlusType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                            iSteelDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            int iPlusDiam2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            int iPlusDiam3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            break;
                        case 32:
                            int i3PlusNumber1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                            int i3PlusNumber3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                            int i3PlusNumber2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                            int i3PlusNumber4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                            int i3PlusType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            int i3PlusType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                            int i3PlusType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                            int i3PlusType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                            iSteelDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            int i3PlusDiam3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            int i3PlusDiam2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            int i3PlusDiam4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            break;
                    }
                }
            }
            float fBotSteelDiam = GetSteelDiam(iSteelDiam, 3);

            int iLSteelNumber = (int)((fRWallW - fLWallW) / (iSteelDensity * 0.001f) - 0.001f);

            //墙两端边缘钢筋直径
            iSteelDiam = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref cell, true))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    sbyte iCellType = cell.GetCellType();
                    switch (iCellType)
                    {
                        case 8:
                            int iSectType = TGsGlobal.WStates.Parameter.Steel.type;
                            iSteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                            break;
                    }
                }
            }
            float fSectAColSteelDiam = GetSteelDiam(iSteelDiam, 3);

            //图纸编号
            string stSectNo = "";
            // Sets the drawing scale on the shared canvas before fAngleLen is derived from it. At
            // 20, fAngleLen is 0.02, and every symbol offset below is a multiple of that.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            stSectNo = iSectNo.ToString();

            BoundingBoxXYZ secbox = new BoundingBoxXYZ();
            Transform Tf = pWall.GetTransform();
            Transform hdTf = Autodesk.Revit.DB.Transform.Identity;
            // The section frame looks along the wall length (BasisZ is minus wall X), has wall Z
            // as its up axis, and uses minus wall Y as its horizontal axis. (-Y) x Z = -X, so the
            // frame stays right-handed.
            hdTf.BasisZ = new XYZ(-Tf.BasisX.X, -Tf.BasisX.Y, -Tf.BasisX.Z);
            hdTf.BasisY = new XYZ(Tf.BasisZ.X, Tf.BasisZ.Y, Tf.BasisZ.Z);
            hdTf.BasisX = new XYZ(-Tf.BasisY.X, -Tf.BasisY.Y, -Tf.BasisY.Z);

            //剖切位置取较高洞口的中部
            float fSectX;
            // The cut is taken at mid-length of the higher hole. With L 4.0, x 0.6 and length 1.2
            // it lands at -2.0 + 0.6 + 0.6 = -0.8.
            if (fLeftHZ + fLeftHHeight >= fRightHZ + fRightHHeight)
                fSectX = -0.5f * fWallL + fLeftHX + 0.5f * fLeftHLen;
            else
                fSectX = -0.5f * fWallL + fRightHX + 0.5f * fRightHLen;

            float fSectY = 0.0f;
            // Vertical centre between the hole top and 0.11 above the wall top, matching the last
            // side segment drawn later. Hole top 2.4 and wall top 2.9 give 0.5 x (2.4 + 3.01) =
            // 2.705.
            float fSectZ = 0.5f * (fSectWallW + fSectWallH + 0.11f);
            double vPx = 0, vPy = 0, vPz = 0;
            // The wall-local centre goes through UserToDevice, is mapped into model space by the
            // wall transform, and becomes the box origin, so Min and Max below are symmetric about
            // it.
            UserToDevice(fSectX, fSectY, ref vPx, ref vPy);
            UserToDevice(fSectZ, ref vPz);
            XYZ vP = new XYZ(vPx, vPy, vPz);
            if (Tf != null)
                vP = Tf.OfPoint(vP);
            hdTf.Origin = vP;

            secbox.Transform = hdTf;
            float fUpLen = TEleSteelWall.m_fUpLen;

            float fAngleLen = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // Half extents: along the wall, half the stirrup spacing (0.05 for 100); across the
            // wall, half the thickness plus the outer-leaf sizes plus 10 fAngleLen of room for
            // tags. The output order (vPz, then vPx) matches the frame above, where Z runs along
            // the wall.
            UserToDevice(0.5f * iSteelDensity * 0.001f, 0.5f * fWallW + fOutWallW + fOutWallSideH + 10 * fAngleLen, ref vPz, ref vPx);
            // Half height is half the beam section plus the 0.11 extension, plus 6 fAngleLen. Tops
            // at 2.4 and 2.9 give 0.305 + 0.12 = 0.425.
            UserToDevice(0.5f * (fSectWallH + 0.11f - fSectWallW) + 6 * fAngleLen, ref vPy);
            secbox.Min = new XYZ(-vPx, -vPy, -vPz);
            secbox.Max = new XYZ(vPx, vPy, vPz);

            //创建预制墙剖面图
            View sectionView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", stSectNo, secbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = sectionView;

            //设置图纸名称
            Parameter pPara = sectionView.get_Parameter((BuiltInParameter)(-1005114));
            if (pPara != null)
                pPara.Set(stSectNo + "-" + iSectNo.ToString());

            float fWallSteelDist = TEleSteelWall.m_fDistToEdge;

            //绘制洞顶处截断线
            float sx = fSectX, sy = -0.5f * fWallW, sz = fSectWallW - fAngleLen;
            float ex = sx, ey = -0.5f * fWallW + 0.035f, ez = sz;
            // The break line one fAngleLen below the hole top is drawn in three pieces across the
            // thickness, split 0.035 in from each face. Each call also passes a parallel copy 6
            // fAngleLen lower.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);
            sy = ey;
            ey = -(-0.5f * fWallW + 0.035f);
            // Middle piece, from 0.035 inside one face to 0.035 inside the other; it starts where
            // the first piece ended.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);
            sy = ey;
            ey = 0.5f * fWallW;
            // Last piece, from the second split point out to the +Y face.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);

            //绘制水平线
            sx = fSectX; sy = -0.5f * fWallW; sz -= 4 * fAngleLen; ex = sx; ey = 0.5f * fWallW; ez = sz;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);

            //绘制墙顶上方截断线
            sx = fSectX; sz = fSectWallH + fAngleLen; ex = sx; ez = sz;
            // The split points above the wall top shift by half the top-bar diameter minus half
            // the bottom-bar diameter. With W 0.2, bottom 12 and top 14, the split is at -0.1 +
            // 0.035 - 0.006 + 0.007 = -0.064. These copies are offset upward.
            sy = -0.5f * fWallW; ey = -0.5f * fWallW + 0.035f - 0.5f * fBotSteelDiam * 0.001f + 0.5f * fUpSteelDiam * 0.001f;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz + 6 * fAngleLen, ex, ey, ez + 6 * fAngleLen, null);
            sy = ey;
            ey = -(-0.5f * fWallW + 0.035f - 0.5f * fBotSteelDiam * 0.001f + 0.5f * fUpSteelDiam * 0.001f);
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz + 6 * fAngleLen, ex, ey, ez + 6 * fAngleLen, null);
            sy = ey;
            ey = 0.5f * fWallW;
            // Closes the break line above the wall top by running from the mirrored split point to
            // the +Y face.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz + 6 * fAngleLen, ex, ey, ez + 6 * fAngleLen, null);

            //绘制墙侧竖向分段线
            float fHingDiam = GetSteelDiam(8, 3);
            sx = fSectX; sy = -(0.5f * fWallW + fAngleLen); ex = sx; ey = sy;
            sz = fSectWallW;
            // Side segments run one fAngleLen outside the -Y face, with copies 6 fAngleLen further
            // out, and each starts where the previous one ended. The first stops at hole top +
            // 0.035 minus half the stirrup and half the bottom bar: 2.4 + 0.035 - 0.004 - 0.006 =
            // 2.425 for 8 and 12.
            ez = sz + 0.035f - 0.0005f * fSteelSectDensity - 0.5f * fBotSteelDiam * 0.001f;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy - 6 * fAngleLen, sz, ex, ey - 6 * fAngleLen, ez, null);
            sz = ez;
            // The next division is 0.035 below the wall top, raised by half the top bar and half
            // an 8 bar: 2.9 - 0.035 + 0.007 + 0.004 = 2.876 for a 14 top bar.
            ez = fWallH - 0.035f + 0.5f * fUpSteelDiam * 0.001f + 0.5f * fHingDiam * 0.001f;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy - 6 * fAngleLen, sz, ex, ey - 6 * fAngleLen, ez, null);
            sz = ez;
            ez = fWallH;
            // The last segment below the wall top ends exactly at wall height.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy - 6 * fAngleLen, sz, ex, ey - 6 * fAngleLen, ez, null);
            sz = ez;
            ez = sz + 0.11f;
            // The final segment extends 0.11 above the wall top, the same extension used for the
            // box centre and height.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy - 6 * fAngleLen, sz, ex, ey - 6 * fAngleLen, ez, null);

            //绘制连梁钢筋标注
            float fTagX, fTagY, fTagZ;
            // Each tag is added only when its beam-steel entry exists. Entry 2 is placed outside
            // the face beyond the outer-leaf layers, 0.135 above the hole top, and entry 3 is
            // placed 0.06 inside the +Y face above the wall top.
            if (TEleSteelWall.m_pBeamSteels[2] != null)
            {
                fTagX = fSectX;
                fTagY = 0.5f * fWallW + fOutWallW + fOutWallSideH + 4 * fAngleLen;
                fTagZ = fSectWallW + 0.135f;
                AddATag(Tf, sectionView, TEleSteelWall.m_pBeamSteels[2], fTagX, fTagY, fTagZ, 810);
            }
            if (TEleSteelWall.m_pBeamSteels[3] != null)
            {
                fTagX = fSectX;
                fTagY = 0.5f * fWallW - 0.06f;
                fTagZ = fSectWallH + 0.14f + 6 * fAngleLen;
                AddATag(Tf, sectionView, TEleSteelWall.m_pBeamSteels[3], fTagX, fTagY, fTagZ, 810);
            }

            // The shared target is cleared so that later drawing does not land in this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }

        //绘制两洞预制墙洞口下方墙体剖面图，传入的bLeft表示绘制左洞下方
        //传入参数：pEle为墙实例，
        //          iSectNo为剖面计数号，bLeft为左侧剖面否
        public bool DrawWallDownWindowSectForTwoHole(Element pEle, int iSectNo, bool bLeft)
        {
            // Same exact-type check; any other element returns false.
            if (pEle.GetType() != typeof(FamilyInstance))
                return false;
            FamilyInstance pWall = (FamilyInstance)pEle;

            //墙宽，墙长，墙高
            float fWallW = 0.0f, fWallL = 0.0f, fWallH = 0.0f;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pWall, ref fWallW, ref fWallL, ref fWallH))
                return false;

            //外墙信息
            float fOutWallW = 0.0f, fOutWallH = 0.0f, fOutWallB = 0.0f;
            float fOutWallSideW = 0.0f, fOutWallSideH = 0.0f, fOutWallSideB = 0.0f;
            float fOutWallLayerThick = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pWall, ref fOutWallW, ref fOutWallH, ref fOutWallB, ref fOutWallSideW,
                ref fOutWallSideH, ref fOutWallSideB, ref fOutWallLayerThick);

            //墙洞数据
            float fLeftHX = 0.0f, fLeftHZ = 0.0f, fLeftHLen = 0.0f, fLeftHHeight = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pWall, ref fLeftHX, ref fLeftHZ, ref fLeftHLen, ref fLeftHHeight);

            //第二洞数据
            float fRightHX = 0.0f, fRightHZ = 0.0f, fRightHLen = 0.0f, fRightHHeight = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pWall, ref fRightHX, ref fRightHZ, ref fRightHLen, ref fRightHHeight);

            //调整第一洞为左洞，第二洞为右洞
            if (fLeftHX + fLeftHLen > fRightHX + fRightHLen)
            {
                // Same ordering by right end as in the beam section, so bLeft always refers to the
                // hole that ends further left.
                float temp = fLeftHX;
                fLeftHX = fRightHX;
                fRightHX = temp;

                temp = fLeftHZ;
                fLeftHZ = fRightHZ;
                fRightHZ = temp;

                temp = fLeftHLen;
                fLeftHLen = fRightHLen;
                fRightHLen = temp;

                temp = fLeftHHeight;
                fLeftHHeight = fRightHHeight;
                fRightHHeight = temp;
            }

            //如果洞口下方无墙体则直接返回。
            if (fLeftHZ < 0.001f && fRightHZ < 0.001f)
                return false;
            // A hole whose bottom is within 1 mm of the wall base has no wall beneath it. The
            // requested side is refused before any view is created.
            if (bLeft && fLeftHZ < 0.001f)
                return false;
            if (!bLeft && fRightHZ < 0.001f)
                return false;

            //剖面高度
            float fSectH = 0.0f;
            // The section runs from the wall base (fSectH, 0) up to the chosen hole's sill height.
            float fDWH;
            if (bLeft)
                fDWH = fLeftHZ;
            else
                fDWH = fRightHZ;

            float fSectWallW;
            float fSectWallH;
            // Despite their names, these two values are the left and right x limits of the wall
            // strip below the hole. With L 4.0 and a left hole at x 0.6 with length 1.2, the strip
            // runs from -1.45 to -2.0 + 1.8 + 0.025 = -0.175.
            if (bLeft)
            {
                if (fLeftHX > 0.05f)
                    fSectWallW = -0.5f * fWallL + fLeftHX - 0.05f;
                else
                    fSectWallW = -0.5f * fWallL + fLeftHX;

                fSectWallH = -0.5f * fWallL + fLeftHX + fLeftHLen + 0.025f;
            }
            else
            {
                // On the right side the strip starts 0.025 before the hole and ends 0.05 past it,
                // or at the wall end when less than 0.05 remains.
                fSectWallW = -0.5f * fWallL + fRightHX - 0.025f;

                if (fWallL - fRightHX - fRightHLen > 0.05f)
                    fSectWallH = -0.5f * fWallL + fRightHX + fRightHLen + 0.05f;
                else
                    fSectWallH = 0.5f * fWallL;
            }

            // Centre of the strip; the example above gives -0.8125.
            float fSectWallX = 0.5f * (fSectWallW + fSectWallH);

            //各种钢筋直径
            TCell cell = null;
            // A fixed 200 spacing and 8 diameter; no string is parsed for these here.
            short iSectDensity = 200;
            sbyte iLweekSteelDiam = 8;
            float fSectLeekSteelDiam = GetSteelDiam(iLweekSteelDiam, 3);

            sbyte iSteelDiam = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref cell, true))
            {
                if (cell != null)
                {
                    cell.SizeToStates();
                    sbyte iCellType = cell.GetCellType();
                    switch (iCellType)
                    {
                        case 8:
                            int iSectType = TGsGlobal.WStates.Parameter.Steel.type;
                            iSteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                            break;
                    }
                }
            }
            float fSectAColSteelDiam = GetSteelDiam(iSteelDiam, 3);

            // Positions at this spacing across the strip, truncated after subtracting 0.001. A
            // 1.275 strip gives 1.275 / 0.2 - 0.001 = 6.374, so 6.
            int iLSteelNumber = (int)((fSectWallH - fSectWallW) / (0.001f * iSectDensity) - 0.001f);

            short iDWSteelInterval = 300;
            sbyte iDWSteelDiam = 8;
            // The sill bar spacing is chosen from the sill height of the side drawn: 200 mm below
            // 0.89 m, otherwise 300 mm.
            if (fDWH < 0.89f)
                iDWSteelInterval = 200;
            // This diameter and the 8 above together inset the split points of the break line at
            // the sill.
            float fSectDWSteelDiam = GetSteelDiam(iDWSteelDiam, 3);

            //图纸编号
            string stSectNo = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            stSectNo = iSectNo.ToString();

            BoundingBoxXYZ secbox = new BoundingBoxXYZ();
            Transform Tf = pWall.GetTransform();
            Transform hdTf = Autodesk.Revit.DB.Transform.Identity;
            hdTf.BasisZ = new XYZ(-Tf.BasisX.X, -Tf.BasisX.Y, -Tf.BasisX.Z);
            hdTf.BasisY = new XYZ(Tf.BasisZ.X, Tf.BasisZ.Y, Tf.BasisZ.Z);
            hdTf.BasisX = new XYZ(-Tf.BasisY.X, -Tf.BasisY.Y, -Tf.BasisY.Z);

            float fSectX;
            // The cut sits 0.01 before the outermost of the evenly spaced positions centred on the
            // strip, on the drawn side. With centre -0.8125 and 6 positions, the left cut is
            // -0.8125 - 0.5 - 0.01 = -1.3225.
            if (bLeft)
                fSectX = fSectWallX - 0.5f * (iLSteelNumber - 1) * (iSectDensity * 0.001f) + iSectDensity * 0.001f * 0 - 0.01f;
            else
                fSectX = fSectWallX + 0.5f * (iLSteelNumber - 1) * (iSectDensity * 0.001f) - iSectDensity * 0.001f * 0 - 0.01f;

            float fSectY = 0.0f;
            // The box is centred halfway between the wall base and the sill; a 0.9 sill gives
            // 0.45.
            float fSectZ = 0.5f * (fSectH + fDWH);
            double vPx = 0, vPy = 0, vPz = 0;
            UserToDevice(fSectX, fSectY, ref vPx, ref vPy);
            UserToDevice(fSectZ, ref vPz);
            XYZ vP = new XYZ(vPx, vPy, vPz);
            if (Tf != null)
                vP = Tf.OfPoint(vP);
            hdTf.Origin = vP;

            secbox.Transform = hdTf;
            float fUpLen = TEleSteelWall.m_fUpLen;

            float fAngleLen = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // Half extents: a fixed 0.05 along the wall, so the box is 0.1 deep, and the same
            // across-wall width rule as the beam section. The half height is half the sill height
            // plus 6 fAngleLen.
            UserToDevice(0.05f, 0.5f * fWallW + fOutWallW + fOutWallSideH + 10 * fAngleLen, ref vPz, ref vPx);
            UserToDevice(0.5f * (fDWH - fSectH) + 6 * fAngleLen, ref vPy);
            secbox.Min = new XYZ(-vPx, -vPy, -vPz);
            secbox.Max = new XYZ(vPx, vPy, vPz);

            //创建预制墙剖面图
            View sectionView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", stSectNo, secbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = sectionView;

            //设置图纸名称
            Parameter pPara = sectionView.get_Parameter((BuiltInParameter)(-1005114));
            if (pPara != null)
                pPara.Set(stSectNo + "-" + iSectNo.ToString());

            float fWallSteelDist = TEleSteelWall.m_fDistToEdge;

            //绘制剖面底部截断线
            float sx = fSectX, sy = -0.5f * fWallW, sz = fSectH - fAngleLen;
            float ex = sx, ey = -0.5f * fWallW + 0.035f, ez = sz;
            // The break line one fAngleLen below the base uses the same three-piece split 0.035 in
            // from each face, with copies offset downward.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);
            sy = ey;
            ey = -(-0.5f * fWallW + 0.035f);
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);
            sy = ey;
            ey = 0.5f * fWallW;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);

            //绘制水平线
            sx = fSectX; sy = -0.5f * fWallW; sz -= 4 * fAngleLen; ex = sx; ey = 0.5f * fWallW; ez = sz;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz - 6 * fAngleLen, ex, ey, ez - 6 * fAngleLen, null);

            //绘制洞底上方截断线
            sx = fSectX; sz = fDWH + fAngleLen; ex = sx; ez = sz;
            // The split points above the sill are inset by half of each 8 bar: with W 0.2 they are
            // at -0.1 + 0.035 - 0.004 - 0.004 = -0.073. The copies are offset upward.
            sy = -0.5f * fWallW; ey = -0.5f * fWallW + 0.035f - 0.5f * fSectLeekSteelDiam * 0.001f - 0.5f * fSectDWSteelDiam * 0.001f;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz + 6 * fAngleLen, ex, ey, ez + 6 * fAngleLen, null);
            sy = ey;
            ey = -(-0.5f * fWallW + 0.035f - 0.5f * fSectLeekSteelDiam * 0.001f - 0.5f * fSectDWSteelDiam * 0.001f);
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz + 6 * fAngleLen, ex, ey, ez + 6 * fAngleLen, null);
            sy = ey;
            ey = 0.5f * fWallW;
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy, sz + 6 * fAngleLen, ex, ey, ez + 6 * fAngleLen, null);

            //绘制墙侧竖向分段线
            float fHingDiam = GetSteelDiam(8, 3);
            sx = fSectX; sy = -(0.5f * fWallW + fAngleLen); ex = sx; ey = sy;
            sz = fSectH;
            ez = sz + 0.06f;
            // Side mark from the base up 0.06, one fAngleLen outside the -Y face.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy - 6 * fAngleLen, sz, ex, ey - 6 * fAngleLen, ez, null);
            sz = fDWH - 0.04f;
            ez = fDWH;
            // Side mark covering the top 0.04 below the sill; its start becomes the top of the
            // spaced segments below.
            MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy - 6 * fAngleLen, sz, ex, ey - 6 * fAngleLen, ez, null);

            //绘制竖直间距钢筋分段
            float fTempHoleLen = fDWH - fSectH - 0.04f - 0.06f;
            // The 0.06 and 0.04 end marks are removed from the sill height, and the remainder is
            // divided by the sill bar spacing, truncated and clamped to at least 1. A 0.9 sill
            // uses 300, leaving 0.8, and 0.8 / 0.3 - 0.001 truncates to 2.
            int iSpanNumber = (int)(fTempHoleLen / (iDWSteelInterval * 0.001f) - 0.001f);
            if (iSpanNumber < 1)
                iSpanNumber = 1;
            float[] fLLength = new float[iSpanNumber + 1];
            // The length left after the inner full spacings is split into two equal end pieces.
            // For 0.8 this is 0.5 x (0.8 - 0.3) = 0.25, so the segments are 0.25, 0.25 and 0.3.
            fLLength[0] = 0.5f * (fTempHoleLen - iDWSteelInterval * 0.001f * (iSpanNumber - 1));
            // If the end piece is no longer than half a spacing, it is doubled into one piece and
            // the count is reduced. A 0.3 sill with 200 spacing leaves 0.2; the count clamps to 1,
            // the piece is 0.1, and it is drawn as a single 0.2 segment.
            if (fLLength[0] <= 0.5f * iDWSteelInterval * 0.001f)
            {
                fLLength[0] = fLLength[0] * 2;
                iSpanNumber--;
                for (int i = 1; i < iSpanNumber - 1 + 2; i++)
                    fLLength[i] = iDWSteelInterval * 0.001f;
            }
            else
            {
                fLLength[1] = fLLength[0];
                for (int i = 2; i < iSpanNumber - 1 + 2; i++)
                    fLLength[i] = iDWSteelInterval * 0.001f;
            }
            // Segments are drawn downward from 0.04 below the sill, each starting where the last
            // ended. In the 0.9 example they run 0.86 to 0.61, 0.61 to 0.36 and 0.36 to 0.06,
            // meeting the base mark.
            for (int i = 0; i < iSpanNumber - 1 + 2; i++)
            {
                ez = sz;
                sz -= fLLength[i];
                MarkInter(Tf, pEle, sx, sy, sz, ex, ey, ez, sx, sy - 6 * fAngleLen, sz, ex, ey - 6 * fAngleLen, ez, null);
            }

            //绘制洞口下侧钢筋标注
            float fDWSX;
            float fDWSY;
            float fDWSZ;
            // Tags are added only for entries that exist: 2 and 3 for the left hole, 8 and 11 for
            // the right. The first of each pair goes outside the outer layers at mid-height, and
            // the second goes 0.06 inside the +Y face, 12 fAngleLen (0.24 at scale 20) above the
            // sill.
            if (bLeft)
            {
                if (TEleSteelWall.m_pDownWindowSteels[2] != null)
                {
                    fDWSX = fSectX;
                    fDWSY = 0.5f * fWallW + fOutWallW + fOutWallSideH + 4 * fAngleLen;
                    fDWSZ = 0.5f * (fSectH + fDWH);
                    AddATag(Tf, sectionView, TEleSteelWall.m_pDownWindowSteels[2], fDWSX, fDWSY, fDWSZ, 810);
                }
                if (TEleSteelWall.m_pDownWindowSteels[3] != null)
                {
                    fDWSX = fSectX;
                    fDWSY = 0.5f * fWallW - 0.06f;
                    fDWSZ = fDWH + 6 * fAngleLen + 6 * fAngleLen;
                    AddATag(Tf, sectionView, TEleSteelWall.m_pDownWindowSteels[3], fDWSX, fDWSY, fDWSZ, 810);
                }
            }
            else
            {
                if (TEleSteelWall.m_pDownWindowSteels[8] != null)
                {
                    fDWSX = fSectX;
                    fDWSY = 0.5f * fWallW + fOutWallW + fOutWallSideH + 4 * fAngleLen;
                    fDWSZ = 0.5f * (fSectH + fDWH);
                    AddATag(Tf, sectionView, TEleSteelWall.m_pDownWindowSteels[8], fDWSX, fDWSY, fDWSZ, 810);
                }
                if (TEleSteelWall.m_pDownWindowSteels[11] != null)
                {
                    fDWSX = fSectX;
                    fDWSY = 0.5f * fWallW - 0.06f;
                    fDWSZ = fDWH + 6 * fAngleLen + 6 * fAngleLen;
                    AddATag(Tf, sectionView, TEleSteelWall.m_pDownWindowSteels[11], fDWSX, fDWSY, fDWSZ, 810);
                }
            }

            // Clears the shared target once this view is complete.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }
}
