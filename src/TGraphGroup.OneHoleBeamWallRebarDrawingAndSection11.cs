/*
 * Builds two Revit drawing views for a precast beam wall family instance with one opening: a "配筋图"
 * elevation with vertical and horizontal dimension chains and rebar tags, and a "1-1" section.
 * Both methods read the overall size (f, h, w), the offsets f1–f6 and the opening values bj, hh,
 * dh, ch. They then frame a BoundingBoxXYZ whose transform is derived from the instance transform
 * and create the view from it. The view is stored in CanvasWin.m_pView before any MarkInter or
 * AddATag call and reset to null at the end. Each dimension chain is built by feeding the end of
 * one segment in as the start of the next, and rebar intervals come from density cells read
 * through TransDensity.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic; //<List>
using System.Runtime.InteropServices; //<DllImport>

namespace PrivoNia
{
    /// <summary> 图样绘制组件 </summary>
    public partial class TGraphGroup : TGraph
    {
        #region 梁墙
        /// <summary> 绘制梁墙的框架剖面(右视图配筋图, 画竖向钢筋锚筋)<每个洞口的预制梁墙配筋信息> </summary>
        public void DrawBeamWallSteelWorkDrawForOneHole(Element pEle)
        {
            // The type test is exact, so a subclass of FamilyInstance is rejected as well; any
            // other element returns without creating a view.
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }

            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;

            float w = 0.0F, h = 0.0F, f = 0.0F;
            // Fills f, h and w in that order; if the size can't be read, the method stops before
            // any view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFamilyInstance, ref f, ref h, ref w))
            { return; }
            float f1 = 0.1F; //梁的底部非钢筋部分的高度
            float f2 = 0.06F; //梁的底部纵筋所在位置距离梁底边的距离
            float f3 = 0.1F; //梁的顶部纵筋所在位置距离梁顶面的距离
            float f4 = 0.1F; //梁的顶部非钢筋部分的高度
            float f5 = 0.1F; //梁的外箍筋距离梁侧面的距离
            float f6 = 0.37F; //梁的底部第一排钢筋离梁底距离H
            // The literal values above are defaults that stay in use for any value this call
            // leaves unchanged.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFamilyInstance, ref f1, ref f2, ref f3, ref f4, ref f5, ref f6);
            float bj = 0.0F, hh = 0.0F, dh = 0.0F, ch = 0.0F;
            // The opening values start at zero, so an element without them skips every
            // opening-dependent branch below, since each one requires a value above 0.2.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamilyInstance, ref bj, ref hh, ref dh, ref ch);

            string strTitle = "";
            // Must be set before f9 is computed, so f9 = 0.001 * 20 = 0.02; f9 is the unit for all
            // dimension offsets and view margins.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strTitle = "配筋图";
            //
            BoundingBoxXYZ bp = new BoundingBoxXYZ();
            Transform tr = pFamilyInstance.GetTransform();
            Transform trInst = Transform.Identity;
            // The box X runs opposite to the instance X, its Y follows the instance Z (height) and
            // its Z follows the instance Y. (-X) × Z = Y, so the frame stays right-handed.
            trInst.BasisX = new XYZ(-tr.BasisX.X, -tr.BasisX.Y, -tr.BasisX.Z);
            trInst.BasisY = new XYZ(tr.BasisZ.X, tr.BasisZ.Y, tr.BasisZ.Z);
            trInst.BasisZ = new XYZ(tr.BasisY.X, tr.BasisY.Y, tr.BasisY.Z);
            // The view origin sits at local x = y = 0, halfway up the combined height of the wall
            // plus the beam on top (h + m_fBeamH).
            float x = 0.0F, y = 0.0F, z = 0.5F * (h + TEleSteelBeamWall.m_fBeamH);
            double x0 = 0.0, y0 = 0.0, z0 = 0.0;
            UserToDevice(x, y, ref x0, ref y0);
            // The height is converted with the single-value overload, because x and y come from
            // the two-value call.
            UserToDevice(z, ref z0);
            XYZ ptPoint = new XYZ(x0, y0, z0);
            if (tr != null)
            {
                // Maps the local origin into model coordinates, so the box follows the instance
                // placement.
                ptPoint = tr.OfPoint(ptPoint);
            }
            trInst.Origin = ptPoint;
            bp.Transform = trInst;
            float f9 = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fLrLen = TEleSteelBeamWall.m_fLeftRightLen;
            // Takes the larger of the two extension lengths, so the box is wide enough for
            // whichever bars reach further past the wall edge.
            if (fLrLen < TEleSteelBeamWall.m_fBottomStretchLen)
            { fLrLen = TEleSteelBeamWall.m_fBottomStretchLen; }
            // The half width leaves 8*f9 past the longest bar for the dimension lines drawn at
            // 6*f9. For example, w = 3, fLrLen = 0.5 gives 1.5 + 0.5 + 0.16 = 2.16. The depth goes
            // to z0 because box Z is the instance thickness axis.
            UserToDevice(0.5F * w + fLrLen + 8F * f9, 0.5F * f - 0.001F, ref x0, ref z0);
            UserToDevice(0.5F * (h + TEleSteelBeamWall.m_fBeamH) + 5F * f9, ref y0);
            // Min and Max mirror each other, so the box is centred on the origin set above.
            bp.Min = new XYZ(-x0, -y0, -z0);
            bp.Max = new XYZ(x0, y0, z0);
            View pVw = TGsGlobal.States.GraphGroup.FormPartElevationView("预制梁墙剖面图", strTitle, bp, false);
            // Stored here so that the drawing calls below apply to this view; it is cleared again
            // at the method's end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pVw;

            //设置视图显示方式
            pVw.DisplayStyle = DisplayStyle.Wireframe;
            //
            Parameter pPar = pVw.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pPar != null)
            {
                pPar.Set("配筋图");
            }

            //定义当前钢筋及密度<决定剖断后的钢筋线绘制>
            short sType = 2;
            TCell pCell = null, pBCell = null;

            short m_sInterval = 200;
            // The spacing for the vertical chain is read from the horn steel density. It is only
            // taken when the parsed cell has type 9 and SizeToStates fills Density; otherwise 200
            // stays.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref pCell, ref pBCell, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();

                    var diam = TGsGlobal.WStates.Parameter.Density.diameter;
                    m_sInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    var type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            int i;
            float fLen;

            // The vertical chain stands at x = 0.5w + m_fLeftRightLen + f9, right of the element,
            // and starts at the wall top h. Each MarkInter call also gets the same segment shifted
            // 6*f9 further along x.
            float x1 = 0.5F * w + TEleSteelBeamWall.m_fLeftRightLen + f9, y1 = y, z1 = h;
            float x2 = x1, y2 = y1, z2 = h;

            // Chains the wall part above the opening only when the height from hh + ch up to h is
            // more than 0.2.
            if (h - hh - ch > 0.2F)
            {
                // The length to split excludes 0.04 at the top and 0.025 at the bottom.
                fLen = h - hh - ch - 0.04F - 0.025F;
                // Truncates the interval count; the -0.001 makes an exact multiple give one less.
                // With the interval in thousandths (200 → 0.2), fLen = 0.635 gives 3.175 - 0.001 →
                // 3.
                i = (int)(fLen / (m_sInterval * 0.001F) - 0.001F);
                if (i < 1)
                {
                    i = 1;
                }
                float[] pos = new float[i + 1];
                // The leftover after i-1 full intervals is halved so it can go to both ends.
                // Example: 0.5 * (0.635 - 0.4) = 0.1175, so pos = [0.1175, 0.1175, 0.2, 0.2],
                // which sums back to 0.635.
                pos[0] = 0.5F * (fLen - m_sInterval * 0.001F * (i - 1));
                // When a half-leftover is no more than half an interval, the two end pieces are
                // merged into one. For example, fLen = 0.15 clamps i to 1 and gives pos[0] =
                // 0.075, which is doubled to 0.15 with i = 0: a single segment.
                if (pos[0] <= 0.5F * m_sInterval * 0.001F)
                {
                    pos[0] *= 2;
                    i--;
                    for (int n = 1; n < i + 1; n++)
                    {
                        pos[n] = m_sInterval * 0.001F;
                    }
                }
                else
                {
                    pos[1] = pos[0];
                    for (int n = 2; n < i + 1; n++)
                    {
                        pos[n] = m_sInterval * 0.001F;
                    }
                }
                // The first segment runs from the wall top down to h - 0.04; after the loop, z
                // ends at hh + ch + 0.025.
                z = h - 0.04F;
                z1 = z2;
                z2 = z;
                //绘制1道
                MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                    x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
                // Each pass draws from the previous end down by pos[n], i+1 segments in all.
                for (int n = 0; n < i + 1; n++)
                {
                    z = z - pos[n];
                    z1 = z2;
                    z2 = z;
                    //箍筋
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
                }
            }

            // Chains the opening height when ch is more than 0.2, starting from wherever the
            // previous segment ended (h if the upper part was skipped).
            if (ch > 0.2F)
            {
                //绘制下部箍筋
                float fBottom = f5;
                // The bottom limit is the larger of f5 and hh.
                if (fBottom < hh)
                {
                    fBottom = hh;
                }
                // A zero hh takes 0.025 off the lower end; otherwise 0.05. The chain then stops at
                // fBottom + 0.025 or fBottom + 0.05.
                if (hh < 0.001F)
                {
                    fLen = hh + ch - 0.04F - 0.025F - fBottom;
                }
                else
                {
                    fLen = hh + ch - 0.04F - 0.05F - fBottom;
                }
                i = (int)(fLen / (m_sInterval * 0.001F) - 0.001F);
                if (i < 1)
                {
                    i = 1;
                }
                float[] pos = new float[i + 1];
                pos[0] = 0.5F * (fLen - m_sInterval * 0.001F * (i - 1));
                if (pos[0] <= 0.5F * m_sInterval * 0.001F)
                {
                    pos[0] *= 2;
                    i--;
                    for (int n = 1; n < i + 1; n++)
                    {
                        pos[n] = m_sInterval * 0.001F;
                    }
                }
                else
                {
                    pos[1] = pos[0];
                    for (int n = 2; n < i + 1; n++)
                    {
                        pos[n] = m_sInterval * 0.001F;
                    }
                }
                z1 = z2;
                // The first segment goes from the previous end to 0.04 below hh + ch.
                z = hh + ch - 0.04F;
                z2 = z;
                //绘制1道
                MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                    x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
                // z1 is updated only after each call and pos[n] is subtracted after every pass but
                // the last, so passes 1 to i+1 draw the steps pos[0] to pos[i].
                for (int n = 0; n <= i + 1; n++)
                {
                    z2 = z;
                    //箍筋
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
                    z1 = z2;
                    if (n != i + 1)
                    {
                        z = z - pos[n];
                    }
                }
                //绘制箍筋锚筋钢筋
                z = 0.025F;
                // Without the hh part, the chain is finished here down to 0.025 above the base,
                // since the block below never runs.
                if (hh < 0.001F)
                {
                    z2 = z;
                    //绘制1道
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
                }
            }

            // Chains the wall part below the opening when hh is more than 0.2.
            if (hh > 0.2F)
            {
                //绘制上部箍筋
                fLen = hh - f5 - 0.025F - 0.025F;
                i = (int)(fLen / (m_sInterval * 0.001F) - 0.001F);
                if (i < 1)
                {
                    i = 1;
                }
                float[] pos = new float[i + 1];
                pos[0] = 0.5F * (fLen - m_sInterval * 0.001F * (i - 1));
                if (pos[0] <= 0.5F * m_sInterval * 0.001F)
                {
                    pos[0] *= 2;
                    i--;
                    for (int n = 1; n < i + 1; n++)
                    {
                        pos[n] = m_sInterval * 0.001F;
                    }
                }
                else
                {
                    pos[1] = pos[0];
                    for (int n = 2; n < i + 1; n++)
                    {
                        pos[n] = m_sInterval * 0.001F;
                    }
                }
                z = hh - 0.025F;
                // Starts from the previous end, which is hh + 0.025 or hh + 0.05 when the opening
                // block ran before.
                z1 = z2;
                z2 = z;
                //绘制1道
                MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                    x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
                for (int n = 0; n < i + 1; n++)
                {
                    z = z - pos[n];
                    z1 = z2;
                    z2 = z;
                    //箍筋
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
                }
                //绘制上部箍筋钢筋
                z = 0.025F;
                z1 = z2;
                z2 = z;
                MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                    x1 + 6F * f9, y1, z1, x2 + 6F * f9, y2, z2);
            }
            //绘制下部箍筋钢筋
            short m_sVertInterval = 300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCell, ref pBCell, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();

                    var diam = TGsGlobal.WStates.Parameter.Density.diameter;
                    m_sVertInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    var type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            y1 = y;
            // The horizontal chain lies 3*f9 below the base, with its offset line a further 6*f9
            // down.
            z1 = -f9 * 3;
            y2 = y1;
            z2 = z1;
            // Starts at the left bar end, 0.5w + m_fLeftRightLen left of the centre, then steps to
            // the wall face and a 0.025 cover.
            x1 = -0.5F * w - TEleSteelBeamWall.m_fLeftRightLen;
            x2 = -0.5F * w;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
            x1 = x2; x2 = -0.5F * w + 0.025F;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
            // Points in the left pier (width bj) are centred between x = -0.5w + 0.025 and -0.5w +
            // bj - 0.05.
            if (bj > 0.2F)
            {
                i = (int)((bj - 0.025F - 0.05F) / (0.001F * m_sVertInterval) - 0.001F);
                if (i < 1)
                {
                    i = 1;
                }
                for (int n = 0; n < i; n++)
                {
                    x1 = x2;
                    // Example: bj = 1.0 and interval 0.3 give i = 3, with the centre at -0.5w +
                    // 0.4875. The points are at -0.5w + 0.1875, 0.4875 and 0.7875, and the chain
                    // then closes at -0.5w + 0.95.
                    x2 = (0.5F * (-0.5F * w + 0.025F - 0.5F * w + bj - 0.05F) - 0.5F * (i - 1) * 0.001F * m_sVertInterval)
                        + 0.001F * m_sVertInterval * n;
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
                }
                x1 = x2; x2 = -0.5F * w + bj - 0.05F;
                MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                    x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
            }
            if (dh > 0.2F)
            {
                if (bj > 0.2F)
                {
                    // Steps across the gap from 0.05 inside the pier to 0.05 past its edge.
                    x1 = x2; x2 = -0.5F * w + bj + 0.05F;
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
                }
                // This count is not raised to 1, so an opening narrower than 0.1 plus one interval
                // adds no inner points.
                i = (int)((dh - 0.1F) / (0.001F * m_sVertInterval) - 0.001F);
                for (int n = 0; n < i; n++)
                {
                    x1 = x2;
                    // The points are centred on the opening centre -0.5w + bj + 0.5dh, spaced by
                    // the vertical interval.
                    x2 = -0.5F * w + bj + 0.5F * dh - 0.5F * (i - 1) * 0.001F * m_sVertInterval
                        + 0.001F * m_sVertInterval * n;
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
                }
                if (w - bj - dh > 0.2F)
                {
                    x1 = x2; x2 = -0.5F * w + bj + dh - 0.05F;
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
                }
            }
            // The right pier (w - bj - dh) is treated like the left one, centred between -0.5w +
            // bj + dh + 0.05 and 0.5w - 0.025.
            if (w - bj - dh > 0.2F)
            {
                x1 = x2; x2 = -0.5F * w + bj + dh + 0.05F;
                MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                    x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);

                i = (int)((w - bj - dh - 0.025F - 0.05F) / (0.001F * m_sVertInterval) - 0.001F);
                if (i < 1)
                {
                    i = 1;
                }
                for (int n = 0; n < i; n++)
                {
                    x1 = x2;
                    x2 = (0.5F * (0.5F * w - 0.025F + -0.5F * w + bj + dh + 0.05F) - 0.5F * (i - 1) * 0.001F * m_sVertInterval)
                       + 0.001F * m_sVertInterval * n;
                    MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                        x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
                }
            }
            // Closes the chain with the cover, the wall face and the bar end, mirroring the start.
            x1 = x2; x2 = 0.5F * w - 0.025F;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
            x1 = x2; x2 = 0.5F * w;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);
            x1 = x2; x2 = 0.5F * w + TEleSteelBeamWall.m_fLeftRightLen;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2,
                x1, y1, z1 - 6F * f9, x2, y2, z2 - 6F * f9);

            //绘制钢筋
            i = (int)((dh - 0.1F) / (0.001F * m_sVertInterval) - 0.001F);
            if (TEleSteelBeamWall.m_pVertSteels[4] != null)
            {
                //左中钢筋
                x1 = -0.5F * w + bj + 0.5F * dh + 0.5F * (i - 1) * 0.001F * m_sVertInterval;
                y1 = y;
                z1 = hh + ch - 4 * f9;
                // Placed at the rightmost opening point, 4*f9 below hh + ch.
                AddATag(tr, pVw, TEleSteelBeamWall.m_pVertSteels[4], x1, y1, z1, 810);
            }
            if (TEleSteelBeamWall.m_pHornSteels[5] != null)
            {
                //左中钢筋
                x1 = -0.5F * w + bj + 0.5F * dh + 0.5F * (i - 1) * 0.001F * m_sVertInterval - 0.0015F * m_sVertInterval;
                y1 = y;
                z1 = hh + ch - 4 * f9;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pHornSteels[5], x1, y1, z1, 810);
            }
            if (TEleSteelBeamWall.m_pHornSteels[0] != null)
            {
                //左侧箍筋边钢筋
                x1 = -0.5F * w + bj - 0.1F;
                y1 = y;
                z1 = -3 * f9;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pHornSteels[0], x1, y1, z1, 810);
            }
            if (TEleSteelBeamWall.m_pHornSteels[4] != null)
            {
                //右侧箍筋边钢筋
                x1 = -0.5F * w + bj + dh + 0.1F;
                y1 = y;
                z1 = -3 * f9;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pHornSteels[4], x1, y1, z1, 810);
            }

            //绘制天天钢筋
            float fProt = TEleSteelBeamWall.m_fProtect;
            float fBeamH = TEleSteelBeamWall.m_fBeamH;
            // Two spacings: pCell gives the dense interval (default 100) and pBCell gives the
            // second one (default 200).
            short m_SInterval = 100;
            short m_SInterval2 = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref pCell, ref pBCell, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();

                    var diam = TGsGlobal.WStates.Parameter.Density.diameter;
                    m_SInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    var type = TGsGlobal.WStates.Parameter.Density.type;
                }
                if (pBCell != null && pBCell.GetCellType() == 9)
                {
                    pBCell.SizeToStates();

                    var diam = TGsGlobal.WStates.Parameter.Density.diameter;
                    m_SInterval2 = TGsGlobal.WStates.Parameter.Density.interval;
                    var type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // The stirrup chain runs along the beam top h + m_fBeamH. Each pair of calls draws the
            // left segment and its mirror with x negated.
            z1 = z2 = h + TEleSteelBeamWall.m_fBeamH;
            x1 = -0.5F * w - TEleSteelBeamWall.m_fBottomStretchLen;
            x2 = -0.5F * w;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2, false);
            MarkInter(tr, pEle, -x2, y2, z2, -x1, y1, z1, false);
            x1 = x2;
            x2 = x1 + 0.05F;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2, false);
            MarkInter(tr, pEle, -x2, y2, z2, -x1, y1, z1, false);

            // The dense zone length is 1.5 times the beam height, capped at half the wall width.
            float fDense = 1.5F * fBeamH;
            if (fDense > 0.5F * w)
            {
                fDense = 0.5F * w;
            }
            // Adding 0.99 rounds the count up except for a small fraction, with at least 2.
            // Example: fBeamH = 0.5, w = 3 gives fDense = 0.75 and (0.7 / 0.1) + 0.99 → 7, so the
            // zone ends at fDenseEnd = -0.75.
            i = (int)((fDense - 0.05F) / (m_SInterval * 0.001F) + 0.99F);
            if (i < 2)
            { i = 2; }
            x1 = -0.5F * w + 0.05F;
            x2 = x1 + i * m_SInterval * 0.001F;
            float fDenseEnd = x2;
            if (i == 1)
            {
                MarkInter(tr, pEle, x1, y1, z1, fDenseEnd, y2, z2, false);
            }
            else
            {
                //箍筋
                strTitle = m_SInterval.ToString() + "x" + i.ToString();
                MarkInter(tr, pEle, x1, y1, z1, fDenseEnd, y2, z2, false, strTitle);
            }
            //
            int j = 0;
            // Counts intervals leftwards from 0.5w - 0.05 for at most i+1 steps, or until x3 drops
            // below one interval. With w = 3, i = 7 this gives j = 8, x3 = 0.65 and a right zone
            // from 0.75 to 1.45 labelled "100x7".
            float x3 = 0.5F * w - 0.05F;
            for (int n = 0; n <= i; n++)
            {
                j++;
                x3 = x3 - m_SInterval * 0.001F;
                if (x3 < m_SInterval * 0.001F)
                {
                    break;
                }
            }
            // The left end of the right dense zone, reused as the end of the middle chain.
            float ltemp = x3 + m_SInterval * 0.001F;//线段结束点
            // j == 2 means a single interval, so no count label is added.
            if (j == 2)
            {
                MarkInter(tr, pEle, x3 + m_SInterval * 0.001F, y2, z2, -x1, y1, z1, false);
            }
            else
            {
                strTitle = m_SInterval.ToString() + "x" + (j - 1).ToString();
                MarkInter(tr, pEle, x3 + m_SInterval * 0.001F, y2, z2, 0.5f * w - 0.05F, y1, z1, false, strTitle);
            }
            //过渡区
            float lt__ = w - fDense * 2;
            if (lt__ > 0.001F * m_SInterval2)
            {
                // Example: 1.5 / 0.2 = 7.5 → 7 - 1 = 6, so fx = 0.2 * 5 * 0.5 = 0.5 and a centred
                // run from -0.5 to 0.5 labelled "200x5".
                i = (int)(lt__ / (0.001F * m_SInterval2)) - 1;
                if (i < 1)
                {
                    i = 1;
                }
                float fx = 0.0F;
                //起始点
                if (i > 1)
                {
                    fx = 0.001F * m_SInterval2 * (i - 1) * 0.5f;
                    if (i == 2)
                    {
                        MarkInter(tr, pEle, -fx, y2, z2, fx, y1, z1, false);
                    }
                    else
                    {
                        strTitle = m_SInterval2.ToString() + "x" + (i - 1).ToString();
                        MarkInter(tr, pEle, -fx, y2, z2, fx, y1, z1, false, strTitle);
                    }
                }
                //结束点
                if (i > 0)
                {
                    // Transition segments join each dense zone end to the centred run; with i = 1,
                    // fx is 0 and they meet at x = 0.
                    MarkInter(tr, pEle, fDenseEnd, y2, z2, -fx, y1, z1, false);
                    MarkInter(tr, pEle, fx, y2, z2, ltemp, y1, z1, false);
                }
            }
            else
            {
                // When the middle zone is no longer than one interval, a single segment joins the
                // two dense zone ends.
                MarkInter(tr, pEle, fDenseEnd, y1, z1, x3 + m_SInterval * 0.001F, y2, z2, false);
            }
            // The bottom steel diameter defaults to 12. Each cell type handled below takes its
            // first-row diameter, and any other type keeps the default.
            sbyte sDiam = 12;

            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    //
                    switch (pCell.GetCellType())
                    {
                        case 8:
                            var number = TGsGlobal.WStates.Parameter.Steel.number;
                            var type = TGsGlobal.WStates.Parameter.Steel.type;
                            sDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                            break;
                        case 16:
                            var number1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                            var number2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                            var type1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            var type2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                            sDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            var diameter2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            break;
                        case 30:
                            var plusNumber1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                            var plusNumber2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                            var plusNumber3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                            var plusType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            var plusType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                            var plusType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                            sDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            var plusDiameter2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            var plusDiameter3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            break;
                        case 32:
                            var threeNumber1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                            var threeNumber3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                            var threeNumber2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                            var threeNumber4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                            var threeType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            var threeType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                            var threeType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                            var threeType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                            sDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            var threeDiameter3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            var threeDiameter2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            var threeDiameter4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            break;
                    }
                }
            }
            // Scaled by 0.001 below, so half of it lifts the first tag to the bar centre above the
            // cover.
            float fDiam = GetSteelDiam(sDiam, 3);

            if (TEleSteelBeamWall.m_pBeamSteels[0] != null)
            {
                // The beam steel tags are placed right of the wall: [0] at h + fProt + half the
                // diameter, and [1] at h + 0.2.
                x1 = 0.5F * w + TEleSteelBeamWall.m_fBottomStretchLen + 4 * f9;
                y1 = y;
                z1 = h + fProt + 0.5F * fDiam * 0.001F;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pBeamSteels[0], x1, y1, z1, 810);
            }

            if (TEleSteelBeamWall.m_pBeamSteels[1] != null)
            {
                x1 = 0.5F * w + 0.5F * TEleSteelBeamWall.m_fBottomStretchLen;
                y1 = y;
                z1 = h + 0.2F;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pBeamSteels[1], x1, y1, z1, 810);
            }

            if (TEleSteelBeamWall.m_pBeamSteels[2] != null)
            {
                x1 = 0.5F * w + 0.5F * TEleSteelBeamWall.m_fBottomStretchLen;
                y1 = y;
                // [2] sits at h plus the midpoint of f6 and the beam height.
                z1 = h + 0.5F * (f6 + fBeamH);
                AddATag(tr, pVw, TEleSteelBeamWall.m_pBeamSteels[2], x1, y1, z1, 810);
            }
            //
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }


        /// <summary> 绘制梁墙的框架剖面(右视图配筋图, 画竖向钢筋锚筋),每个洞口的梁墙 </summary>
        public void DrawBeamWall11ViewForOneHole(Element pEle)
        {
            // The type test is exact, so a subclass of FamilyInstance is rejected as well; any
            // other element returns without creating a view.
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }

            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;

            float w = 0.0F, h = 0.0F, f = 0.0F;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFamilyInstance, ref f, ref h, ref w))
            { return; }
            float f1 = 0.1F; //梁的底部非钢筋部分的高度
            float f2 = 0.06F; //梁的底部纵筋所在位置距离梁底边的距离
            float f3 = 0.1F; //梁的顶部纵筋所在位置距离梁顶面的距离
            float f4 = 0.1F; //梁的顶部非钢筋部分的高度
            float f5 = 0.1F; //梁的外箍筋距离梁侧面的距离
            float f6 = 0.37F; //梁的底部第一排钢筋离梁底距离H
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFamilyInstance, ref f1, ref f2, ref f3, ref f4, ref f5, ref f6);
            float bj = 0.0F, hh = 0.0F, dh = 0.0F, ch = 0.0F;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamilyInstance, ref bj, ref hh, ref dh, ref ch);

            string strTitle = "";
            // Set before f9 is computed, so f9 = 0.02, as in the elevation view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strTitle = "1";
            //
            BoundingBoxXYZ bp = new BoundingBoxXYZ();
            //
            Transform tr = pFamilyInstance.GetTransform();
            Transform trInst = Transform.Identity;
            // X is kept while Y and Z are negated, which stays right-handed, since X × (-Y) = -Z.
            trInst.BasisX = new XYZ(tr.BasisX.X, tr.BasisX.Y, tr.BasisX.Z);
            trInst.BasisZ = new XYZ(-tr.BasisZ.X, -tr.BasisZ.Y, -tr.BasisZ.Z);
            trInst.BasisY = new XYZ(-tr.BasisY.X, -tr.BasisY.Y, -tr.BasisY.Z);
            float tx, ty;
            float fIter = 0.3F;
            // Counts 0.3 steps in the height less f1 at each end, with at least 1.
            int iNum = (int)((h - f1 * 2) / fIter);
            if (iNum < 1)
            {
                iNum = 1;
            }
            // Example: h = 3, f1 = 0.1, f5 = 0.1 give iNum = 9, ty = 0.05 + 1.5 - 1.2 = 0.35 and
            // tx = 0.5 * 0.45 + 0.001 = 0.226.
            ty = 0.5F * f5 + 0.5F * h - 0.5F * (iNum - 1) * fIter;
            //
            double x0 = 0.0, y0 = 0.0, z0 = 0.0;
            tx = 0.5F * (ty + f5) + 0.001F;
            // Only the height is converted, so the origin stays at local x = y = 0 and z = tx.
            UserToDevice(tx, ref z0);
            XYZ origin = new XYZ(x0, y0, z0);
            if (tr != null)
            {
                origin = tr.OfPoint(origin);
            }
            trInst.Origin = origin;
            bp.Transform = trInst;

            float f9 = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001F;
            float fLrLen = TEleSteelBeamWall.m_fLeftRightLen;
            if (fLrLen < TEleSteelBeamWall.m_fBottomStretchLen)
            { fLrLen = TEleSteelBeamWall.m_fBottomStretchLen; }
            // Width keeps the 8*f9 margin past the longest bar, and the thickness gets 6*f9 on
            // each side for the dimensions.
            UserToDevice(0.5F * w + fLrLen + 8F * f9, 0.5F * f + 6F * f9, ref x0, ref y0);
            // The half depth 0.5(ty - f5) around tx makes the box cover heights from f5 + 0.001 to
            // ty + 0.001, e.g. 0.101 to 0.351.
            UserToDevice(0.5F * (ty - f5), ref z0);
            bp.Min = new XYZ(-x0, -y0, -z0);
            bp.Max = new XYZ(x0, y0, z0);
            View pVw = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strTitle, bp);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pVw;

            //设置视图显示方式
            pVw.DisplayStyle = DisplayStyle.Wireframe;
            //
            Parameter pPar = pVw.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pPar != null)
            {
                pPar.Set("1-1");
            }
            //隐藏钢筋
            SetSteelShowInView(pEle, pVw, false);
            // All lines lie at the cut height tx. The right dimension spans the full thickness f
            // with its offset 6*f9 further right.
            float x1 = 0.5F * w + f9 + TEleSteelBeamWall.m_fLeftRightLen,
                y1 = -0.5F * f, z1 = tx, x2 = x1, y2 = 0.5F * f, z2 = z1;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2, x1 + 6F * f9, y1, z1, x2 + 6 * f9, y2, z2);
            // The left chain splits the thickness into 0.03, f - 0.06 and 0.03, with its offset
            // 6*f9 further left.
            x1 = -(0.5F * w + f9 + TEleSteelBeamWall.m_fLeftRightLen);
            z1 = tx; x2 = x1; z2 = z1;
            y1 = -0.5F * f;
            y2 = -0.5F * f + 0.03F;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2, x1 - 6F * f9, y1, z1, x2 - 6 * f9, y2, z2);
            y1 = y2;
            y2 = 0.5F * f - 0.03F;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2, x1 - 6F * f9, y1, z1, x2 - 6 * f9, y2, z2);
            y1 = y2;
            y2 = 0.5F * f;
            MarkInter(tr, pEle, x1, y1, z1, x2, y2, z2, x1 - 6F * f9, y1, z1, x2 - 6 * f9, y2, z2);

            //锚筋钢筋
            if (TEleSteelBeamWall.m_pHornSteels[0] != null)
            {
                // The horn steel tags are placed 0.2 inside the left wall face, 4*f9 beyond the -y
                // face.
                x1 = -0.5F * w + 0.2F;
                y1 = -0.5F * f - 4 * f9;
                z1 = tx;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pHornSteels[0], x1, y1, z1, 810);
            }
            if (TEleSteelBeamWall.m_pHornSteels[1] != null)
            {
                x1 = -0.5F * w + 0.2F;
                y1 = -0.5F * f - 4 * f9;
                z1 = tx;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pHornSteels[1], x1, y1, z1, 810);
            }
            //墙边钢筋
            if (TEleSteelBeamWall.m_pVertSteels[2] != null)
            {
                // The vertical steel tags sit 0.05 right of bj: [2] beyond the -y face and [3]
                // beyond the +y face.
                x1 = -0.5F * w + bj + 0.05F;
                y1 = -0.5F * f - 4 * f9;
                z1 = tx;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pVertSteels[2], x1, y1, z1, 810);
            }
            if (TEleSteelBeamWall.m_pVertSteels[3] != null)
            {
                x1 = -0.5F * w + bj + 0.05F;
                y1 = 0.5F * f + 4 * f9;
                z1 = tx;
                AddATag(tr, pVw, TEleSteelBeamWall.m_pVertSteels[3], x1, y1, z1, 810);
            }
            //
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        #endregion
    }
}
