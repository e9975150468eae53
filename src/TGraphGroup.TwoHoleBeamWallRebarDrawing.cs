/*
 * Builds a reinforcement section view for a two-hole beam-wall family instance, then passes chains
 * of segments and bar tags to MarkInter and AddATag on that view. It reads wall, beam and hole
 * sizes through the GraphGroup helpers and reorders the two holes so the first one ends further
 * left. It then builds a section box from the instance transform and creates the view. After that
 * it runs a fixed sequence: vertical chains at the left end (only when the holes sit at different
 * heights) and at the right end, a horizontal chain below the base, tags for the hole bars, a
 * chain of spacing zones along the beam top, and tags for the beam bars. CanvasWin.proportion and
 * CanvasWin.m_pView are shared state: the view stays in m_pView for every call below and is reset
 * to null at the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using Newtonsoft.Json;
using Autodesk.Revit.UI.Selection;
using CyriLin;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        
        #region 1.架梁墙
        //绘制梁墙构件配筋图(两孔)
        public void DrawBeamWallSteelWorkDrawForTwoHole(Element pEle)
        {
            // Any element that is not exactly a FamilyInstance is ignored, with no view created
            // and nothing drawn.
            if (pEle.GetType() != typeof(FamilyInstance)) return;

            FamilyInstance pInst = (FamilyInstance)pEle;
            //1.设置梁墙参数 
            float fBeamB = 0, fBeamW = 0, fWall = 0;
            // If the wall and beam sizes cannot be read, the method stops here before any view is
            // created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInst, ref fBeamB, ref fBeamW, ref fWall)) return;

            float fConnerHeight = 0.1f;
            float fSleeveHeight = 0.06f;
            float fCenterHeight = 0.1f;
            float fUpThreeLen = 0.1f;
            // fDn0b is the lowest height the vertical bar runs near the base are measured from,
            // and fDn1b feeds the height of the third beam-bar tag; both keep these defaults
            // unless GetPreBeamWallOtherSize overwrites them.
            float fDn0b = 0.1f;
            float fDn1b = 0.37f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pInst,
                ref fConnerHeight, ref fSleeveHeight, ref fCenterHeight, ref fUpThreeLen, ref fDn0b, ref fDn1b);


            //1.6预制墙洞尺寸
            float al0t = 0, al1t = 0, al0l = 0, al1l = 0;
            // The rest of the code uses the t pair as positions along the wall, measured from its
            // left end (offset, then width), and the l pair as heights above the base (offset,
            // then height).
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInst, ref al0t, ref al0l, ref al1t, ref al1l);

            //1.7第二孔洞尺寸
            float bl0t = 0, bl1t = 0, bl0l = 0, bl1l = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pInst, ref bl0t, ref bl0l, ref bl1t, ref bl1l);

            //1.8算一下两个孔的大小，把左边的孔算作第一个孔，右边的孔算作第二孔
            float fTemp;
            // The hole whose right edge (offset plus width) lies further along the wall becomes
            // the second hole. For example, a = 1.2 + 0.6 = 1.8 and b = 0.2 + 0.5 = 0.7 triggers a
            // swap. All four values are swapped together so each hole keeps its own sizes.
            if ((al0t + al1t) > (bl0t + bl1t))
            {
                fTemp = al0t;
                al0t = bl0t;
                bl0t = fTemp;

                fTemp = al0l;
                al0l = bl0l;
                bl0l = fTemp;

                fTemp = al1l;
                al1l = bl1l;
                bl1l = fTemp;

                fTemp = al1t;
                al1t = bl1t;
                bl1t = fTemp;
            }

            //2.设置视图属性
            string strTypeName = "";
            // The proportion must be set before fAlarmSpac is derived from it below; with 20 every
            // annotation offset unit is 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;//设置视图比例
            strTypeName = "配筋图";
            BoundingBoxXYZ oBox = new BoundingBoxXYZ();
            Transform oTrans = pInst.GetTransform();
            Transform oOrgTrans = Transform.Identity;
            // The box X axis points opposite the instance X axis, the box Y axis is the instance Z
            // (up), and the box Z axis is the instance Y. The view therefore looks at the wall
            // face with height running up the sheet.
            oOrgTrans.BasisX = new XYZ(-oTrans.BasisX.X, -oTrans.BasisX.Y, -oTrans.BasisX.Z);
            oOrgTrans.BasisY = new XYZ(oTrans.BasisZ.X, oTrans.BasisZ.Y, oTrans.BasisZ.Z);
            oOrgTrans.BasisZ = new XYZ(oTrans.BasisY.X, oTrans.BasisY.Y, oTrans.BasisY.Z);
            // The box origin sits on the local up axis at half of wall height plus beam height, so
            // the symmetric extents below cover the full stack.
            float mmx = 0, mmy = 0, mmz = 0.5f * (fBeamW + TEleSteelBeamWall.m_fBeamH);
            double dx = 0, dy = 0, dz = 0;
            UserToDevice(mmx, mmy, ref dx, ref dy);
            UserToDevice(mmz, ref dz);
            XYZ orgPos = new XYZ(dx, dy, dz);
            // OfPoint moves the local origin into model coordinates before it becomes the box
            // origin.
            if (null != oTrans) orgPos = oTrans.OfPoint(orgPos);

            oOrgTrans.Origin = orgPos;
            oBox.Transform = oOrgTrans;

            // fAlarmSpac is the spacing unit for label offsets and box margins, and it scales with
            // the view proportion, so labels keep the same size on the sheet.
            float fAlarmSpac = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            //看下梁两侧有没有钢筋出头
            float fSteerSteelLen = TEleSteelBeamWall.m_fLeftRightLen;
            // The larger of the two bar projections past the wall ends sets the box width, so
            // whichever bar sticks out further stays inside the view.
            if (fSteerSteelLen < TEleSteelBeamWall.m_fBottomStretchLen) fSteerSteelLen = TEleSteelBeamWall.m_fBottomStretchLen;

            // Half-extents: along the wall, half the wall plus the projecting bar plus 8 offset
            // units (fWall 3, projection 0.5, proportion 20 gives 1.5 + 0.5 + 0.16 = 2.16); across
            // the wall, half the beam width less 1 mm; vertically, half the total height plus 5
            // units.
            UserToDevice(0.5f * fWall + fSteerSteelLen + 8 * fAlarmSpac, 0.5f * fBeamB - 0.001f, ref dx, ref dz);
            UserToDevice(0.5f * (fBeamW + TEleSteelBeamWall.m_fBeamH) + 5 * fAlarmSpac, ref dy);
            // The box is symmetric about its origin, so the origin must stay at the centre
            // computed above.
            oBox.Min = new XYZ(-dx, -dy, -dz);
            oBox.Max = new XYZ(dx, dy, dz);
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制梁墙剖面图", strTypeName, oBox, false);
            // Every MarkInter and AddATag call below runs while this view is held in m_pView; it
            // is cleared only after the last tag.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;

            //设置视图范围属性
            Parameter para = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            // The description is written only when the view exposes the parameter.
            if (null != para)
            {
                para.Set("配筋图");
            }
            // pCell and pCell1 are reused as output slots by every TransDensity and TransData call
            // in the method, so each block reads them right after its own call.
            short sDensityType = 2;
            TCell pCell = null, pCell1 = null;
            short sSpacing = 200;
            // The bar spacing comes from the global density interval only when the horn-steel code
            // parses to a type 9 cell; otherwise the 200 default stays. Spacings are whole numbers
            // that are scaled by 0.001 wherever they meet the float lengths.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref pCell, ref pCell1, ref sDensityType)
                && pCell != null && pCell.GetCellType() == 9)//类型，直径,是否加密
            {
                pCell.SizeToStates();
                sSpacing = TGsGlobal.WStates.Parameter.Density.interval;
            }

            //画横向钢筋
            //左边
            int nNumber;
            float fTotal = fBeamW - 0.04f - 0.025f - fDn0b;
            nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
            if (nNumber < 1) nNumber = 1;

            //****暗柱钢筋
            float dx1, dy1 = 0, dz1, dx2, dy2 = 0, dz2, fLen;
            string strNumDi;
            // The left-end vertical chain is built only when the two holes differ by more than 1
            // mm in bottom offset or height; the right-end chain further down is always built.
            if (Math.Abs(al0l - bl0l) > 0.001 || Math.Abs(al1l - bl1l) > 0.001)
            {

                //下部右侧
                dx1 = -0.5f * fWall - TEleSteelBeamWall.m_fLeftRightLen - fAlarmSpac;
                dx2 = mmy;
                dz1 = dx1;
                dz2 = dx2;
                // The chain starts at fBeamW and steps downward. Each call runs from the previous
                // end height (dy1) to the next one (dy2), so consecutive segments join.
                dy1 = dy2 = fBeamW;
                // fTemp becomes the higher of the two hole tops.
                if (bl0l + bl1l > al0l + al1l) fTemp = bl0l + bl1l;
                else fTemp = al0l + al1l;

                // The wall above the higher hole top gets its own run only when more than 0.2
                // remains; fTotal removes 0.04 at the top and 0.025 at the bottom.
                if (fBeamW - fTemp > 0.2f)//画下侧不加密的钢筋
                {
                    fTotal = fBeamW - fTemp - 0.04f - 0.025f;
                    // The same gap split is used by every run in this method. nNumber is the count
                    // of whole spacings, at least 1. ag[0] is half of what is left after nNumber -
                    // 1 spacings. If that half is at most half a spacing, both ends merge into one
                    // gap; otherwise both end gaps take the half. The gaps always add up to
                    // fTotal. For example, fTotal 0.95 and spacing 0.2 give nNumber 4 and ag
                    // 0.175, 0.175, 0.2, 0.2, 0.2. With fTotal 0.15, ag[0] becomes 0.15 and
                    // nNumber 0.
                    nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                    if (nNumber < 1) nNumber = 1;
                    float[] ag = new float[nNumber + 1];
                    ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                    if (ag[0] <= 0.5f * sSpacing * 0.001f)
                    {
                        ag[0] *= 2;
                        nNumber -= 1;
                        for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    else
                    {
                        ag[1] = ag[0];
                        for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    // The first segment covers the 0.04 strip just below fBeamW.
                    fLen = fBeamW - 0.04f;
                    dy1 = dy2;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                        dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    // The loop subtracts one gap per pass, so the chain ends fTotal below fBeamW -
                    // 0.04, which is 0.025 above the higher hole top.
                    for (int i1 = 0; i1 < nNumber + 2 - 1; i1++)
                    {
                        fLen -= ag[i1];
                        dy1 = dy2;
                        dy2 = fLen;
                        MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                            dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    }

                }

                // This dense run fills the height where the second hole stands at least 0.1 taller
                // than the first, between the first hole's top (or fDn0b if that is higher) and
                // the second hole's top.
                if (al0l + al1l <= bl0l + bl1l - 0.1f)////暗柱筋加密
                {
                    fTemp = fDn0b;
                    if (fTemp < al0l + al1l) fTemp = al0l + al1l;
                    // A top at effectively zero (under 1 mm) uses a 0.025 allowance instead of
                    // 0.05.
                    if (bl0l + bl1l < 0.001f) fTotal = bl0l + bl1l - 0.04f - 0.025f - fTemp;
                    else fTotal = bl0l + bl1l - 0.04f - 0.05f - fTemp;

                    nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                    if (nNumber < 1) nNumber = 1;
                    float[] ag = new float[nNumber + 1];
                    ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                    if (ag[0] <= 0.5f * sSpacing * 0.001f)
                    {
                        ag[0] *= 2;
                        nNumber -= 1;
                        for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    else
                    {
                        ag[1] = ag[0];
                        for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    dy1 = dy2;
                    // The run starts 0.04 below the second hole's top, jumping the chain from
                    // wherever the previous run ended.
                    fLen = bl0l + bl1l - 0.04f;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                        dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    // Each pass draws up to the current fLen before subtracting the next gap, and
                    // the last pass skips the subtraction, so the chain ends fTotal below the
                    // starting fLen.
                    if (fTotal > 0.5f * sSpacing * 0.001f)//如果不大于这个数，上一步该线已画过
                        for (int i1 = 0; i1 <= nNumber + 2 - 1; i1++)
                        {
                            dy2 = fLen;
                            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                                dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                            dy1 = dy2;
                            if (i1 != nNumber + 2 - 1) fLen -= ag[i1];
                        }
                }
                // This run covers the height of the first hole when that height exceeds 0.2, down
                // to its bottom or fDn0b, whichever is higher.
                if (al1l > 0.2f)//画左侧不加密钢筋
                {
                    fTemp = fDn0b;
                    if (fTemp < al0l) fTemp = al0l;
                    if (al0l < 0.001f) fTotal = al0l + al1l - 0.04f - 0.025f - fTemp;
                    else fTotal = al0l + al1l - 0.04f - 0.05f - fTemp;

                    nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                    if (nNumber < 1) nNumber = 1;
                    float[] ag = new float[nNumber + 1];
                    ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                    if (ag[0] <= 0.5f * sSpacing * 0.001f)
                    {
                        ag[0] *= 2;
                        nNumber -= 1;
                        for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    else
                    {
                        ag[1] = ag[0];
                        for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    dy1 = dy2;
                    fLen = al0l + al1l - 0.04f;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                        dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    for (int i1 = 0; i1 <= nNumber + 2 - 1; i1++)
                    {
                        dy2 = fLen;
                        MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                            dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                        dy1 = dy2;
                        if (i1 != nNumber + 2 - 1) fLen -= ag[i1];
                    }

                    fLen = 0.025f;
                    // A first hole starting at the base (bottom offset under 1 mm) closes the
                    // chain down to 0.025 above the base.
                    if (al0l < 0.001f)
                    {
                        dy2 = fLen;
                        MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                            dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    }
                }
                // This dense run covers the height where the second hole starts at least 0.1 lower
                // than the first.
                if (bl0l <= al0l - 0.1f)////暗柱筋加密
                {
                    fTemp = fDn0b;
                    if (fTemp < bl0l) fTemp = bl0l;
                    if (al0l < 0.001f) fTotal = al0l - 0.04f - 0.025f - fTemp;
                    else fTotal = al0l - 0.04f - 0.05f - fTemp;

                    nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                    if (nNumber < 1) nNumber = 1;
                    float[] ag = new float[nNumber + 1];
                    ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                    if (ag[0] <= 0.5f * sSpacing * 0.001f)
                    {
                        ag[0] *= 2;
                        nNumber -= 1;
                        for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    else
                    {
                        ag[1] = ag[0];
                        for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    dy1 = dy2;
                    fLen = al0l - 0.04f;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                        dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    if (fTotal > 0.5f * sSpacing * 0.001f)//如果不大于这个数，上一步该线已画过
                        for (int i1 = 0; i1 <= nNumber + 2 - 1; i1++)
                        {
                            dy2 = fLen;
                            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                                dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                            dy1 = dy2;
                            if (i1 != nNumber + 2 - 1) fLen -= ag[i1];
                        }

                }
                // fTemp becomes the lower of the two hole bottoms.
                if (bl0l > al0l) fTemp = al0l;
                else fTemp = bl0l;
                // Below both holes, a run is built only when more than 0.2 of wall remains; it
                // spans from 0.025 under the lower bottom down by fTotal, keeping fDn0b and a
                // further 0.025 clear.
                if (fTemp > 0.2f)//画左侧不加密钢筋
                {
                    fTotal = fTemp - fDn0b - 0.025f - 0.025f;
                    nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                    if (nNumber < 1) nNumber = 1;
                    float[] ag = new float[nNumber + 1];
                    ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                    if (ag[0] <= 0.5f * sSpacing * 0.001f)
                    {
                        ag[0] *= 2;
                        nNumber -= 1;
                        for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    else
                    {
                        ag[1] = ag[0];
                        for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                    }
                    fLen = fTemp - 0.025f;
                    dy1 = dy2;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                        dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    for (int i1 = 0; i1 < nNumber + 2 - 1; i1++)
                    {
                        fLen -= ag[i1];
                        dy1 = dy2;
                        dy2 = fLen;
                        MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                            dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                    }
                    // The last segment always closes the chain at 0.025 above the base.
                    fLen = 0.025f;
                    dy1 = dy2;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 - 6 * fAlarmSpac,
                        dx2, dy1, dz1 - 6 * fAlarmSpac, dz2, dy2);
                }
            }





            //上部右侧
            dx1 = 0.5f * fWall + TEleSteelBeamWall.m_fLeftRightLen + fAlarmSpac;
            dx2 = mmy;
            dz1 = dx1;
            dz2 = dx2;
            dy1 = dy2 = fBeamW;
            if (bl0l + bl1l > al0l + al1l) fTemp = bl0l + bl1l;
            else fTemp = al0l + al1l;

            // The run above the higher hole top is sized exactly as on the left end.
            if (fBeamW - fTemp > 0.2f)//画下侧不加密的钢筋
            {
                fTotal = fBeamW - fTemp - 0.04f - 0.025f;
                nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                if (nNumber < 1) nNumber = 1;
                float[] ag = new float[nNumber + 1];
                ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                if (ag[0] <= 0.5f * sSpacing * 0.001f)
                {
                    ag[0] *= 2;
                    nNumber -= 1;
                    for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                else
                {
                    ag[1] = ag[0];
                    for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                fLen = fBeamW - 0.04f;
                dy1 = dy2;
                dy2 = fLen;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                    dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                for (int i1 = 0; i1 < nNumber + 2 - 1; i1++)
                {
                    fLen -= ag[i1];
                    dy1 = dy2;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                        dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                }

            }

            // Dense run where the first hole's top is at least 0.1 above the second hole's top.
            if (bl0l + bl1l <= al0l + al1l - 0.1f)////暗柱筋加密
            {
                fTemp = fDn0b;
                if (fTemp < bl0l + bl1l) fTemp = bl0l + bl1l;
                if (al0l + al1l < 0.001f) fTotal = al0l + al1l - 0.04f - 0.025f - fTemp;
                else fTotal = al0l + al1l - 0.04f - 0.05f - fTemp;

                nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                if (nNumber < 1) nNumber = 1;
                float[] ag = new float[nNumber + 1];
                ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                if (ag[0] <= 0.5f * sSpacing * 0.001f)
                {
                    ag[0] *= 2;
                    nNumber -= 1;
                    for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                else
                {
                    ag[1] = ag[0];
                    for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                dy1 = dy2;
                fLen = al0l + al1l - 0.04f;
                dy2 = fLen;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                    dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                if (fTotal > 0.5f * sSpacing * 0.001f)//如果不大于这个数，上一步该线已画过
                    for (int i1 = 0; i1 <= nNumber + 2 - 1; i1++)
                    {
                        dy2 = fLen;
                        MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                            dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                        dy1 = dy2;
                        if (i1 != nNumber + 2 - 1) fLen -= ag[i1];
                    }
            }
            // This run covers the second hole's height when it exceeds 0.2, and closes to 0.025
            // when that hole starts at the base.
            if (bl1l > 0.2f)//画左侧不加密钢筋
            {
                fTemp = fDn0b;
                if (fTemp < bl0l) fTemp = bl0l;
                if (bl0l < 0.001f) fTotal = bl0l + bl1l - 0.04f - 0.025f - fTemp;
                else fTotal = bl0l + bl1l - 0.04f - 0.05f - fTemp;

                nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                if (nNumber < 1) nNumber = 1;
                float[] ag = new float[nNumber + 1];
                ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                if (ag[0] <= 0.5f * sSpacing * 0.001f)
                {
                    ag[0] *= 2;
                    nNumber -= 1;
                    for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                else
                {
                    ag[1] = ag[0];
                    for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                dy1 = dy2;
                fLen = bl0l + bl1l - 0.04f;
                dy2 = fLen;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                    dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                for (int i1 = 0; i1 <= nNumber + 2 - 1; i1++)
                {
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                        dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                    dy1 = dy2;
                    if (i1 != nNumber + 2 - 1) fLen -= ag[i1];
                }

                fLen = 0.025f;
                if (bl0l < 0.001f)
                {
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                        dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                }
            }
            // Dense run where the first hole starts at least 0.1 below the second.
            if (al0l <= bl0l - 0.1f)////暗柱筋加密
            {
                fTemp = fDn0b;
                if (fTemp < al0l) fTemp = al0l;
                if (bl0l < 0.001f) fTotal = bl0l - 0.04f - 0.025f - fTemp;
                else fTotal = bl0l - 0.04f - 0.05f - fTemp;

                nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                if (nNumber < 1) nNumber = 1;
                float[] ag = new float[nNumber + 1];
                ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                if (ag[0] <= 0.5f * sSpacing * 0.001f)
                {
                    ag[0] *= 2;
                    nNumber -= 1;
                    for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                else
                {
                    ag[1] = ag[0];
                    for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                dy1 = dy2;
                fLen = bl0l - 0.04f;
                dy2 = fLen;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                    dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                if (fTotal > 0.5f * sSpacing * 0.001f)//如果不大于这个数，上一步该线已画过
                    for (int i1 = 0; i1 <= nNumber + 2 - 1; i1++)
                    {
                        dy2 = fLen;
                        MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                            dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                        dy1 = dy2;
                        if (i1 != nNumber + 2 - 1) fLen -= ag[i1];
                    }

            }
            // The run below both holes repeats the left-end calculation, so both chains end at
            // 0.025 above the base.
            if (bl0l > al0l) fTemp = al0l;
            else fTemp = bl0l;
            if (fTemp > 0.2f)//画左侧不加密钢筋
            {
                fTotal = fTemp - fDn0b - 0.025f - 0.025f;
                nNumber = (int)(fTotal / (sSpacing * 0.001f) - 0.001f);
                if (nNumber < 1) nNumber = 1;
                float[] ag = new float[nNumber + 1];
                ag[0] = 0.5f * (fTotal - 0.001f * sSpacing * (nNumber - 1));
                if (ag[0] <= 0.5f * sSpacing * 0.001f)
                {
                    ag[0] *= 2;
                    nNumber -= 1;
                    for (int i1 = 1; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                else
                {
                    ag[1] = ag[0];
                    for (int i1 = 2; i1 < nNumber + 2 - 1; i1++) ag[i1] = sSpacing * 0.001f;
                }
                fLen = fTemp - 0.025f;
                dy1 = dy2;
                dy2 = fLen;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                    dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                for (int i1 = 0; i1 < nNumber + 2 - 1; i1++)
                {
                    fLen -= ag[i1];
                    dy1 = dy2;
                    dy2 = fLen;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                        dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
                }
                fLen = 0.025f;
                dy1 = dy2;
                dy2 = fLen;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1 + 6 * fAlarmSpac,
                    dx2, dy1, dz1 + 6 * fAlarmSpac, dz2, dy2);
            }



            //2.1画暗梁纵筋
            short sNaturalLen = 300;
            // Vertical bar spacing comes from the vertical-steel code when it parses to a type 9
            // cell, else 300 stays.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCell, ref pCell1, ref sDensityType)
                && pCell != null && pCell.GetCellType() == 9)//类型，直径,是否加密
            {
                pCell.SizeToStates();
                sNaturalLen = TGsGlobal.WStates.Parameter.Density.interval;
            }

            nNumber = (int)((fWall - 0.05f) / (0.001f * sNaturalLen) - 0.001f);
            if (nNumber < 1) nNumber = 1;

            //画纵箍筋
            dx2 = mmy;
            // The horizontal chain runs along the wall at 3 offset units below the base, and its
            // offset copies go 6 units lower. dx1 and dz1 are the segment ends along the wall, and
            // each new segment starts where the last ended (dx1 = dz1).
            dy1 = -fAlarmSpac * 3;
            dz2 = dx2;
            dy2 = dy1;

            // The first two segments run from the end of the projecting bar to the wall's left
            // end, then over the 0.025 cover.
            dx1 = -0.5f * fWall - TEleSteelBeamWall.m_fLeftRightLen;
            dz1 = -0.5f * fWall;
            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                dz2, dy2 - 6 * fAlarmSpac);
            dx1 = dz1;
            dz1 = -0.5f * fWall + 0.025f;
            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                dz2, dy2 - 6 * fAlarmSpac);

            // Bars left of the first hole are placed only if more than 0.2 of wall lies before it.
            if (al0t > 0.2f)
            {
                nNumber = (int)((al0t - 0.025f - 0.05f) / (0.001f * sNaturalLen) - 0.001f);//="根数(暗梁筋)的加强筋"
                if (nNumber < 1) nNumber = 1;
                for (int i1 = 0; i1 < nNumber; i1++)
                {
                    dx1 = dz1;
                    // Bars are centred on the middle of the span from cover to 0.05 short of the
                    // hole, one spacing apart. For example, fWall 3, al0t 1.0 and spacing 0.3 give
                    // 3 bars at -1.3125, -1.0125 and -0.7125 around the midpoint -1.0125.
                    dz1 = (-0.5f * fWall + 0.025f + -0.5f * fWall + al0t - 0.05f) / 2 - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.001f * sNaturalLen * i1;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
                dx1 = dz1;
                // The chain then reaches 0.05 short of the first hole's left edge.
                dz1 = -0.5f * fWall + al0t - 0.05f;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                    dz2, dy2 - 6 * fAlarmSpac);
            }

            if (al1t > 0.2f)
            {
                if (al0t > 0.2f)
                {
                    dx1 = dz1;
                    // This step runs only when the span left of the hole was drawn; it jumps 0.05
                    // inside the hole's left edge.
                    dz1 = -0.5f * fWall + al0t + 0.05f;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
                // Unlike the wall spans, this count is not raised to 1, so a hole narrower than
                // about one spacing plus 0.1 gets no bars across it.
                nNumber = (int)((al1t - 0.1f) / (0.001f * sNaturalLen) - 0.001f);
                for (int i1 = 0; i1 < nNumber; i1++)
                {
                    dx1 = dz1;
                    dz1 = -0.5f * fWall + al0t + al1t / 2 - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.001f * sNaturalLen * i1;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
                // The step to 0.05 short of the hole's right edge is taken only when more than 0.2
                // of wall lies to the right.
                if (fWall - al0t - al1t > 0.2f)
                {
                    dx1 = dz1;
                    dz1 = -0.5f * fWall + al0t + al1t - 0.05f;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
            }


            // The span between the holes gets bars only when the gap exceeds 0.2; the bars are
            // centred between the first hole's right edge and the second hole's left edge.
            if (bl0t - al0t - al1t > 0.2f)
            {
                dx1 = dz1;
                dz1 = -0.5f * fWall + al0t + al1t + 0.05f;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                    dz2, dy2 - 6 * fAlarmSpac);
                nNumber = (int)((bl0t - al0t - al1t - 0.05f - 0.05f) / (0.001f * sNaturalLen) - 0.001f);
                for (int i1 = 0; i1 < nNumber; i1++)
                {
                    dx1 = dz1;
                    dz1 = (-0.5f * fWall + bl0t - 0.5f * fWall + al0t + al1t) / 2 - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.001f * sNaturalLen * i1;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
                dx1 = dz1;
                dz1 = -0.5f * fWall + bl0t - 0.05f;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                    dz2, dy2 - 6 * fAlarmSpac);
            }

            // Same treatment as the first hole, applied to the second hole.
            if (bl1t > 0.2f)
            {
                if (bl0t > 0.2f)
                {
                    dx1 = dz1;
                    dz1 = -0.5f * fWall + bl0t + 0.05f;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }

                nNumber = (int)((bl1t - 0.1f) / (0.001f * sNaturalLen) - 0.001f);
                for (int i1 = 0; i1 < nNumber; i1++)
                {
                    dx1 = dz1;
                    dz1 = -0.5f * fWall + bl0t + bl1t / 2 - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.001f * sNaturalLen * i1;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
                if (fWall - bl0t - bl1t > 0.2f)
                {
                    dx1 = dz1;
                    dz1 = -0.5f * fWall + bl0t + bl1t - 0.05f;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
            }
            // Bars right of the second hole are centred between 0.05 past its right edge and 0.025
            // short of the wall's right end.
            if (fWall - bl0t - bl1t > 0.2f)
            {
                dx1 = dz1;
                dz1 = -0.5f * fWall + bl0t + bl1t + 0.05f;
                MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                    dz2, dy2 - 6 * fAlarmSpac);
                nNumber = (int)(
                    (
                    fWall - bl0t - bl1t - 0.025f - 0.05f
                    ) / (0.001f * sNaturalLen) - 0.001f);
                if (nNumber < 1) nNumber = 1;
                for (int i1 = 0; i1 < nNumber; i1++)
                {
                    dx1 = dz1;
                    dz1 = (0.5f * fWall - 0.025f + -0.5f * fWall + bl0t + bl1t + 0.05f) / 2 -
                        0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.001f * sNaturalLen * i1;
                    MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                        dz2, dy2 - 6 * fAlarmSpac);
                }
            }


            // The chain closes with the right cover, the wall end and the projecting bar end,
            // mirroring its start.
            dx1 = dz1;
            dz1 = 0.5f * fWall - 0.025f;
            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                dz2, dy2 - 6 * fAlarmSpac);
            dx1 = dz1;
            dz1 = 0.5f * fWall;
            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                dz2, dy2 - 6 * fAlarmSpac);
            dx1 = dz1;
            dz1 = 0.5f * fWall + TEleSteelBeamWall.m_fLeftRightLen;
            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, dx1, dx2, dy1 - 6 * fAlarmSpac, dz1,
                dz2, dy2 - 6 * fAlarmSpac);


            //2.2添加钢筋代号标签
            float dx3, dy3, dz3;
            //一
            nNumber = (int)((al1t - 0.1f) / (0.001f * sNaturalLen) - 0.001f);
            if (TEleSteelBeamWall.m_pVertSteels[4] != null)
            {
                // This tag sits at the last bar across the first hole, 4 offset units under that
                // hole's top. Arguments are given in the order along-wall, depth, height.
                dy3 = -1 * 0.5f * fWall + al0t + 0.5f * al1t + 0.5f * (nNumber - 1) * 0.001f * sNaturalLen;//添加标签的y位置
                dx3 = mmy;
                dz3 = al0l + al1l - 4 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pVertSteels[4], dy3, dx3, dz3, 810);
            }
            if (TEleSteelBeamWall.m_pHornSteels[5] != null)
            {
                // This tag is placed 1.5 spacings left of the previous tag (0.0015 times the
                // spacing) at the same height.
                dy3 = -1 * 0.5f * fWall + al0t + 0.5f * al1t + 0.5f * (nNumber - 1) * 0.001f * sNaturalLen - 0.0015f * sNaturalLen;
                dx3 = mmy;
                dz3 = al0l + al1l - 4 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pHornSteels[5], dy3, dx3, dz3, 810);
            }

            //二
            if (TEleSteelBeamWall.m_pHornSteels[7] != null)
            {
                // Half a spacing right of the first bar across the hole, just below the hole top.
                dy3 = -1 * 0.5f * fWall + al0t + 0.5f * al1t - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.5f * 0.001f * sNaturalLen;
                dx3 = mmy;
                dz3 = al0l + al1l - 4 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pHornSteels[7], dy3, dx3, dz3, 810);
            }

            //三
            if (TEleSteelBeamWall.m_pHornSteels[8] != null)
            {
                dy3 = -1 * 0.5f * fWall + al0t + 0.5f * al1t - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.5f * 0.001f * sNaturalLen;
                dx3 = mmy;
                // Same position along the wall, but 4 units above the hole bottom.
                dz3 = al0l + 4 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pHornSteels[8], dy3, dx3, dz3, 810);
            }

            //四
            if (TEleSteelBeamWall.m_pHornSteels[0] != null)
            {
                // 0.1 left of the first hole and 3 units below the base.
                dy3 = -1 * 0.5f * fWall + al0t - 0.1f;
                dx3 = mmy;
                dz3 = -3 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pHornSteels[0], dy3, dx3, dz3, 810);
            }

            //五
            if (TEleSteelBeamWall.m_pHornSteels[4] != null)
            {
                // 0.1 right of the first hole's right edge, at the same level.
                dy3 = -1 * 0.5f * fWall + al0t + al1t + 0.1f;
                dx3 = mmy;
                dz3 = -3 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pHornSteels[4], dy3, dx3, dz3, 810);
            }

            // The tags below use the second hole's bar count and edges in the same pattern.
            nNumber = (int)((bl1t - 0.1f) / (0.001f * sNaturalLen) - 0.001f);
            //六
            if (TEleSteelBeamWall.m_pVertSteels[9] != null)
            {
                dy3 = -1 * 0.5f * fWall + bl0t + 0.5f * bl1t + 0.5f * (nNumber - 1) * 0.001f * sNaturalLen;
                dx3 = mmy;
                dz3 = bl0l + bl1l - 4 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pVertSteels[9], dy3, dx3, dz3, 810);
            }

            //七
            if (TEleSteelBeamWall.m_pHornSteels[9] != null)
            {
                dy3 = -1 * 0.5f * fWall + bl0t + 0.5f * bl1t - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.5f * 0.001f * sNaturalLen;
                dx3 = mmy;
                dz3 = bl0l + bl1l - 4 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pHornSteels[9], dy3, dx3, dz3, 810);
            }

            //八
            if (TEleSteelBeamWall.m_pHornSteels[10] != null)
            {
                dy3 = -1 * 0.5f * fWall + bl0t + 0.5f * bl1t - 0.5f * (nNumber - 1) * 0.001f * sNaturalLen + 0.5f * 0.001f * sNaturalLen;
                dx3 = mmy;
                dz3 = bl0l + 4 * fAlarmSpac;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pHornSteels[10], dy3, dx3, dz3, 810);
            }

            //2.3明梁加密
            float fFirstLen = TEleSteelBeamWall.m_fProtect;
            float fLowerHeight = TEleSteelBeamWall.m_fBeamH;
            short sNaturalLenX = 100, sNaturalLenY = 200;
            // X sets the dense zone spacing and Y the middle zone spacing. Each is read from its
            // own cell and only when that cell is type 9, so either default (100 or 200) can
            // survive independently.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref pCell, ref pCell1, ref sDensityType))//类型，直径,是否加密
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    sNaturalLenX = TGsGlobal.WStates.Parameter.Density.interval;
                }
                if (pCell1 != null && pCell1.GetCellType() == 9)
                {
                    pCell1.SizeToStates();
                    sNaturalLenY = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }

            float fLen1, fLen2;
            // The top chain lies at fBeamW plus the beam height. The two calls mirror each other
            // by negating the along-wall ends, so the left projection and the right projection
            // match.
            dy2 = dy1 = fBeamW + fLowerHeight;
            dx1 = -0.5f * fWall - TEleSteelBeamWall.m_fBottomStretchLen;
            dz1 = -0.5f * fWall;
            MarkInter(oTrans, pInst, dx1, dx2, dy1, dz1, dz2, dy2, false);
            MarkInter(oTrans, pInst, -dz1, dz2, dy2, -dx1, dx2, dy1, false);

            // 0.05 end strips at both wall ends.
            MarkInter(oTrans, pInst, dz1, dz2, dy2, dz1 + 0.05f, dz2, dy2, false);
            MarkInter(oTrans, pInst, -(dz1 + 0.05f), dz2, dy2, -dz1, dz2, dy2, false);

            // Each dense zone is 1.5 times the beam height, capped at half the wall. For example,
            // a 0.4 beam gives 0.6.
            fLen2 = 1.5f * fLowerHeight;
            if (fLen2 > 0.5f * fWall) fLen2 = 0.5f * fWall;
            // The count rounds up and is at least 2. For example, (0.6 - 0.05) / 0.1 + 0.99 = 6.49
            // gives 6, so the left dense zone runs 0.6 from 0.05 inside the wall end and is
            // labelled spacing x count ("100x6").
            nNumber = (int)((fLen2 - 0.05f) / (sNaturalLenX * 0.001f) + 0.99f);
            if (nNumber < 2) nNumber = 2;
            dx1 = -0.5f * fWall + 0.05f;
            dz1 = dx1 + nNumber * sNaturalLenX * 0.001f;
            fLen = dz1;
            if (nNumber == 1) MarkInter(oTrans, pInst, dx1, dx2, dy1, fLen, dz2, dy2, false);
            else
            {
                strNumDi = sNaturalLenX.ToString() + "x" + nNumber.ToString();
                MarkInter(oTrans, pInst, dx1, dx2, dy1, fLen, dz2, dy2, false, strNumDi);
            }

            //右侧
            int nTh = 0;
            float fRightPos = 0.5f * fWall - 0.05f;
            // The right dense zone is found by stepping back from 0.05 inside the right end, at
            // most nNumber + 1 times, stopping early if the position drops below one spacing. With
            // fWall 3, spacing 0.1 and nNumber 6, fRightPos ends at 0.75, nTh is 7 and the zone
            // spans 0.85 to 1.45, labelled "100x6".
            for (int i1 = 0; i1 <= nNumber; i1++)
            {
                nTh++;
                fRightPos -= sNaturalLenX * 0.001f;
                if (fRightPos < sNaturalLenX * 0.001f) break;
            }
            fLen1 = fRightPos + sNaturalLenX * 0.001f;
            // A zone of only one spacing gets no count label.
            if (nTh == 2) MarkInter(oTrans, pInst, fRightPos + sNaturalLenX * 0.001f, dz2, dy2, -dx1, dx2, dy1, false);
            else
            {
                strNumDi = sNaturalLenX.ToString() + "x" + (nTh - 1).ToString();
                MarkInter(oTrans, pInst, fRightPos + sNaturalLenX * 0.001f, dz2, dy2, 0.5f * fWall - 0.05f, dx2, dy1, false, strNumDi);
            }

            // What remains between the two dense zones, e.g. 3 - 2 x 0.6 = 1.8.
            fTemp = fWall - fLen2 * 2;

            if (fTemp > 0.001f * sNaturalLenY)
            {
                // For 1.8 and spacing 0.2, nNumber = 9 - 1 = 8 and fPro = 0.7, so the middle zone
                // spans -0.7 to 0.7 labelled "200x7". The two short segments below join it to the
                // ends of the dense zones.
                nNumber = (int)(fTemp / (0.001f * sNaturalLenY)) - 1;
                if (nNumber < 1) nNumber = 1;
                float fPro = 0f;
                if (nNumber > 1)
                {
                    fPro = 0.001f * sNaturalLenY * (nNumber - 1) * 0.5f;
                    if (nNumber == 2) MarkInter(oTrans, pInst, -fPro, dz2, dy2, fPro, dx2, dy1, false);
                    else
                    {
                        strNumDi = sNaturalLenY.ToString() + "x" + (nNumber - 1).ToString();
                        MarkInter(oTrans, pInst, -fPro, dz2, dy2, fPro, dx2, dy1, false, strNumDi);
                    }
                }
                if (nNumber > 0)
                {
                    MarkInter(oTrans, pInst, fLen, dz2, dy2, -fPro, dx2, dy1, false);
                    MarkInter(oTrans, pInst, fPro, dz2, dy2, fLen1, dx2, dy1, false);
                }
            }
            else
            {
                // When the middle is no wider than one spacing, a single segment joins the two
                // dense zones.
                MarkInter(oTrans, pInst, fLen, dx2, dy1, fRightPos + sNaturalLenX * 0.001f, dz2, dy2, false);
            }

            //画下侧纵筋
            sbyte sDiam = 12;
            sDiam = 12;
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref pCell, true) && pCell != null)
            {
                pCell.SizeToStates();
                sbyte cb = pCell.GetCellType();
                switch (cb)
                {
                    case 8:
                        sDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                        break;
                    case 16:
                        //双排筋
                        sDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        break;
                    case 30:
                        sDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        break;
                    case 32:
                        sDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        break;
                }
            }
            float fTemp4;
            // GetSteelDiam's result is scaled by 0.001 before it is added to the heights below.
            fTemp4 = GetSteelDiam(sDiam, 3);
            if (TEleSteelBeamWall.m_pBeamSteels[0] != null)
            {
                // The first beam bar is tagged beyond the right projection at cover plus half the
                // bar diameter above fBeamW.
                dz1 = 0.5f * fWall + TEleSteelBeamWall.m_fBottomStretchLen + 4 * fAlarmSpac;
                dx1 = mmy;
                dy1 = fBeamW + fFirstLen + 0.5f * fTemp4 * 0.001f;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pBeamSteels[0], dz1, dx1, dy1, 810);
            }
            if (TEleSteelBeamWall.m_pBeamSteels[1] != null)
            {
                // The second and third tags sit halfway along the right projection, one 0.2 above
                // fBeamW and one midway between fDn1b and the beam height.
                dz1 = 0.5f * fWall + 0.5f * TEleSteelBeamWall.m_fBottomStretchLen;
                dx1 = mmy;
                dy1 = fBeamW + 0.2f;
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pBeamSteels[1], dz1, dx1, dy1, 810);
            }
            if (TEleSteelBeamWall.m_pBeamSteels[2] != null)
            {
                dz1 = 0.5f * fWall + 0.5f * TEleSteelBeamWall.m_fBottomStretchLen;
                dx1 = mmy;
                dy1 = fBeamW + 0.5f * (fDn1b + fLowerHeight);
                AddATag(oTrans, pView, TEleSteelBeamWall.m_pBeamSteels[2], dz1, dx1, dy1, 810);
            }

            // m_pView is cleared only after every MarkInter and AddATag call has run.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

        }
        #endregion
    }
}
