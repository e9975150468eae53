/*
 * Builds three thin section views of a precast beam-wall family instance with one opening and
 * places chained dimension strings in each. The first cuts the band ending at
 * fWallHoleCenterHeight, the second the band above fWallHoleCenterHeight + fWallHoleHeight, and
 * the third runs through the wall between its negative-x end and the opening. Each method reads
 * wall, opening and reinforcement sizes through the TGsGlobal.States.GraphGroup getters, builds a
 * section frame and BoundingBoxXYZ from the instance transform, and creates the view with
 * FormPartSectView. It then calls MarkInter (and AddATag) with instance-local coordinates in
 * metres. The new view sits in TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView while the marks are
 * placed and is reset to null just before returning true, so every marking call must come between
 * those two assignments. CanvasWin.proportion is set to 20 before fProp is read, and all dimension
 * offsets scale with it.
 */
using GsNetTools;
using Autodesk.Revit.DB;
using GsNetControlLibrary;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //绘制水平横梁墙洞口下放钢筋局部视图
        //绘制预制梁墙1个洞口布置图剖面截面图 方向沿墙方向 
        public bool DrawBeamWallDownWindowSpanViewForOneHole(Element pEle, int iSectNo)
        {
            // Compares the exact runtime type, so only an element whose type is FamilyInstance
            // itself passes; anything else returns false before any view or canvas state is
            // touched.
            if(pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance fInst = (FamilyInstance)pEle;
            // These start at 0 and are filled by GetPreBeamWallSize, whose argument order is
            // width, height, length rather than the declaration order here; a false result ends
            // the method before any view is created.
            float fPreBeamWallLen = 0;
            float fPreBeamWallWidth = 0;
            float fPreBeamWallHeight = 0;
            //获得预制梁墙的尺寸
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(fInst, ref fPreBeamWallWidth,
                 ref fPreBeamWallHeight, ref fPreBeamWallLen) )
            {
                return false;
            }
            //获得预制梁墙其他参数
            float fIndentLeft = 0.1F, fIndentRight = 0.06F,
                   fIndentUp = 0.1F, fIndentDown = 0.1F, fLeftBorder = 0.1F, fRightBorder = 0.37F;
            // Passing the defaults by ref lets the getter replace them; any value it leaves alone
            // keeps the default on the line above.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(fInst, ref fIndentLeft,
                   ref fIndentRight, ref fIndentUp, ref fIndentDown,
                   ref fLeftBorder, ref fRightBorder);
            //获得墙洞参数
            float fWallHoleCenterDist = 0, fWallHoleCenterHeight = 0, fWallHoleWidth = 0, fWallHoleHeight = 0;
            // Later arithmetic treats -0.5 * fPreBeamWallLen + fWallHoleCenterDist as the
            // opening's left side, that plus 0.5 * fWallHoleWidth as its middle, and
            // fWallHoleCenterHeight + fWallHoleHeight as its top.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(fInst, ref fWallHoleCenterDist,
                      ref fWallHoleCenterHeight, ref fWallHoleWidth, ref fWallHoleHeight);
            //窗口上口截面配筋暗柱钢筋     
            float fWinCrossBarLen = 0.065F;
            float fBindBarEdgIndt = 150 * 0.001F;
            float fBindBarWidthMin = 0.26F;
            float fCrossBarEdgeLen = 170 * 0.001F;
            // The four defaults are in metres (150 * 0.001F = 0.15) and stay in effect unless the
            // getter overwrites them; bSpan only decides whether the section origin is shifted in
            // y.
            bool bSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize
                      (fInst, ref fWinCrossBarLen, ref fBindBarEdgIndt,
                       ref fBindBarWidthMin, ref fCrossBarEdgeLen);
            //绘图比例	
            //设置剖面数子,以毫米为单位的，要除以1000变为以米为单位		
            string sXuHao = "";
            // Must be set before fProp is read: fProp = 0.001 * 20 = 0.02, so 6 * fProp = 0.12 and
            // 8 * fProp = 0.16 in every offset below.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sXuHao = iSectNo.ToString();
            //截面图的BoundingBoxXYZ
            BoundingBoxXYZ pBBoxXYZ = new BoundingBoxXYZ();
            // The same instance transform places the section origin and is handed to every
            // MarkInter call, so all marks share instance-local coordinates.
            Autodesk.Revit.DB.Transform pInstTrans = fInst.GetTransform();
            Autodesk.Revit.DB.Transform pViewSectTrans = Autodesk.Revit.DB.Transform.Identity;
            pViewSectTrans.BasisX = new XYZ(pInstTrans.BasisX.X, pInstTrans.BasisX.Y, pInstTrans.BasisX.Z);
            // BasisX is kept and both BasisY and BasisZ are negated, which keeps the frame
            // right-handed (X × (−Y) = −Z); the cut plane stays parallel to the instance's local
            // XY plane.
            pViewSectTrans.BasisZ = new XYZ(-pInstTrans.BasisZ.X, -pInstTrans.BasisZ.Y, -pInstTrans.BasisZ.Z);
            pViewSectTrans.BasisY = new XYZ(-pInstTrans.BasisY.X, -pInstTrans.BasisY.Y, -pInstTrans.BasisY.Z);
            //剖面位置
            float fUserX = 0, fUserY = 0;
            // With bSpan the origin moves to y = -0.5 * fBindBarWidthMin, so with the half-height
            // set below the box covers y from -0.5 * width - fBindBarWidthMin - 6 * fProp to 0.5 *
            // width + 6 * fProp: the wall plus the band on its negative-y side.
            if (bSpan)
            {
                fUserY = -0.5F * fBindBarWidthMin;
            }
            float fUserWY = 0;
            // The cut sits halfway through the band from fWallHoleCenterHeight - fWinCrossBarLen
            // up to fWallHoleCenterHeight; e.g. 0.9 and the default 0.065 give 0.8675.
            fUserWY = fWallHoleCenterHeight - 0.5F * fWinCrossBarLen;
            double x, y, z;
            x = y = z = 0;
            // The local position goes through UserToDevice and then through the instance
            // transform, giving the model-space origin of the section box.
            UserToDevice(fUserX, fUserY, ref x, ref y);
            UserToDevice(fUserWY, ref z);
            XYZ pPt = new XYZ(x, y, z);
            if (pInstTrans != null)
            {
                pPt = pInstTrans.OfPoint(pPt);
            }
            pViewSectTrans.Origin = pPt;
            pBBoxXYZ.Transform = pViewSectTrans;
            float fProp = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // frmSt is the larger of the two static extension lengths, so the box reaches past the
            // wall ends by whichever protrusion is longer.
            float frmSt = TEleSteelBeamWall.m_fLeftRightLen;
            if (frmSt < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                frmSt = TEleSteelBeamWall.m_fBottomStretchLen;
            }

            // Half-extents: x is half the wall length plus frmSt plus 0.16, and y is half the wall
            // width plus half fBindBarWidthMin plus 0.12; Min and Max mirror them, so the box is
            // centred on the origin.
            UserToDevice(0.5F * fPreBeamWallLen + frmSt + fProp * (8F),
                0.5F * fPreBeamWallWidth + 0.5F * fBindBarWidthMin +
                6.0F * fProp, ref x, ref y);
            // The z half-depth is half fWinCrossBarLen, so the slab spans exactly the band
            // described for the cut height.
            UserToDevice(0.5F * fWinCrossBarLen, ref z);
            pBBoxXYZ.Min = new XYZ(-x, -y, -z);
            pBBoxXYZ.Max = new XYZ(x, y, z);

            // The returned view is stored on the canvas so that the MarkInter calls that follow
            // target it; the reference is cleared again just before the success return.
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", sXuHao, pBBoxXYZ);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            //修改项目浏览器中的名称
            Parameter pPara1 = pView.get_Parameter(BuiltInParameter.VIEW_REFERENCING_SHEET);
            if (pPara1 != null)
            {
                // Writes the section number twice joined by a hyphen, e.g. iSectNo 3 gives "3-3".
                pPara1.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            //设置钢筋可见
            this.SetSteelShowInView(pEle, pView,false);

            // Spacings are in millimetres (horizontal bars 100, vertical ties 200) and are
            // multiplied by 0.001 wherever a length in metres is needed.
            short iCrossRebarInter = 100;
            sbyte iCrossRebarDiam = 8;
            GetSteelDiam(iCrossRebarDiam, 3);
            short iVertRebarInter = 200;
            sbyte iVertRebarDiam = 6;
            GetSteelDiam(iVertRebarDiam, 3);
            
            //塔接钢筋(左右钢筋)标注
            float x1, y1, z1, x2, y2, z2;
            //洞口左边的塔接钢筋标注
            x1 = 0.5F * fPreBeamWallLen + fProp + TEleSteelBeamWall.m_fLeftRightLen;
            // Positive-x end: a single dimension spans the full wall width at x = 0.5 * length +
            // fProp + m_fLeftRightLen, with its offset copy 6 * fProp further out in +x.
            y1 = -0.5F * fPreBeamWallWidth;
            z1 = fUserWY;
            x2 = x1;
            y2 = 0.5F * fPreBeamWallWidth;
            z2 = z1;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fProp, y1, z1, x2 + 6 * fProp, y2, z2);
            //洞口右边的塔接钢筋标注
            x1 = -(0.5F * fPreBeamWallLen + fProp + TEleSteelBeamWall.m_fLeftRightLen);
            // Negative-x end: the width is split into three chained pieces, 0.03, width - 0.06 and
            // 0.03, each offset in -x; z1 still holds fUserWY from the previous mark.
            x2 = x1;
            y1 = -0.5F * fPreBeamWallWidth;
            y2 = -0.5F * fPreBeamWallWidth + 0.03F;
            z2 = z1;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            // Each piece starts where the previous one ended, so the three dimensions chain
            // without gaps.
            y1 = y2;
            y2 = 0.5F * fPreBeamWallWidth - 0.03F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            y1 = y2;
            y2 = 0.5F * fPreBeamWallWidth;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            
            //洞口下口墙梁截面，竖筋标注
            //截面中生成竖筋标记
            x1 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist - fCrossBarEdgeLen - fProp;
            // The tie dimensions stand at fCrossBarEdgeLen + fProp before the opening's left side
            // and run in -y, away from the wall's negative-y face.
            x2 = x1;

            //先计算分布长度并绘制筋束
            float fXianBarRegin0 = fBindBarWidthMin - 0.05F - 0.05F;

            // The region is fBindBarWidthMin less 0.05 cover at each side. Subtracting 0.001
            // before truncation makes an exact multiple round down, e.g. 0.4 / 0.2 = 2 becomes
            // 1.999, so 1. With the default 0.26: region 0.16, 0.799, so 0, raised to 1.
            int iVertRebarNum = (int)(fXianBarRegin0 / (iVertRebarInter * 0.001F) - 0.001F);
            if (iVertRebarNum < 1)
            {
                iVertRebarNum = 1;
            }
            // One slot more than the count, because the marking loop reads indices 0 through
            // iVertRebarNum inclusive.
            float[] fVertRebarInters = new float[iVertRebarNum + 1];
            // Element 0 is the end gap: the region left after (count - 1) full spacings, split
            // between both ends.
            fVertRebarInters[0] = 0.5F * (fXianBarRegin0 - iVertRebarInter * 0.001F * (iVertRebarNum - 1));
            // If that end gap is at most half a spacing, both end gaps merge into one doubled gap
            // and one bar is dropped. Default trace: 0.5 * 0.16 = 0.08 ≤ 0.1, so element 0 becomes
            // 0.16, the count becomes 0, and the fill loop does nothing.
            if (fVertRebarInters[0] <= 0.5F * iVertRebarInter * 0.001F)
            {
                fVertRebarInters[0] = 2.0F * fVertRebarInters[0];
                iVertRebarNum = iVertRebarNum - 1;
                for (int i = 1; i <= iVertRebarNum - 1 + 1; i++)
                {
                    fVertRebarInters[i] = iVertRebarInter * 0.001F;
                }
            }
            else
            {
                // Otherwise element 1 repeats the end gap and elements 2 through count hold full
                // spacings; e.g. region 0.5 and spacing 0.2 give count 2, end gap 0.15, entries
                // 0.15, 0.15, 0.2, summing to the region.
                fVertRebarInters[1] = fVertRebarInters[0];
                for (int i = 2; i <= iVertRebarNum - 1 + 1; i++)
                {
                    fVertRebarInters[i] = iVertRebarInter * 0.001F;
                }
            }
            y1 = -0.5F * fPreBeamWallWidth;
            //标注起点
            y2 = -0.5F * fPreBeamWallWidth - 0.05F;
            // The first piece is the 0.05 cover from the wall face; the gap entries follow, and a
            // closing piece ends at -0.5 * width - fBindBarWidthMin. With the defaults the pieces
            // are 0.05, 0.16 and 0.05, totalling 0.26.
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            int i0;
            // Steps y down by each array entry in turn, chaining every dimension to the end of the
            // previous one.
            for (i0 = 0; i0 <= iVertRebarNum - 1 + 1; i0++)
            {
                //标注句子
                y1 = y2;
                y2 = y2 - fVertRebarInters[i0];
                MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            }
            y1 = y2;
            // The closing piece takes whatever remains to the band edge, which is the second 0.05
            // cover when the entries add up to the region.
            y2 = -0.5F * fPreBeamWallWidth - fBindBarWidthMin;
            //标注终点并打印文字
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);

            //左边CC-X钢筋总长度标注
            y1 = 0.5F * fPreBeamWallWidth + fProp;
            // Overall-length chain on the +y side at 0.5 * width + fProp: the protrusion at the
            // negative end, the wall length, then the protrusion at the positive end, each offset
            // further in +y.
            z1 = fUserWY;
            y2 = y1;
            z2 = z1;
            x1 = -0.5F * fPreBeamWallLen - TEleSteelBeamWall.m_fLeftRightLen;
            x2 = -0.5F * fPreBeamWallLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fProp, z1, x2, y2 + 6 * fProp, z2);
            x1 = x2;
            x2 = 0.5F * fPreBeamWallLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fProp, z1, x2, y2 + 6 * fProp, z2);
            x1 = x2;
            x2 = 0.5F * fPreBeamWallLen + TEleSteelBeamWall.m_fLeftRightLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fProp, z1, x2, y2 + 6 * fProp, z2);

            //右边Y-X钢筋总长度标注
            y1 = -0.5F * fPreBeamWallWidth - fBindBarWidthMin - fProp;
            z1 = fUserWY;
            y2 = y1;
            z2 = z1;
            //水平钢筋数量
            int iXianNum = (int)((fWallHoleWidth + 2.00F * fCrossBarEdgeLen - 0.1F) / (0.001F * iCrossRebarInter) - 0.001F);
            x1 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist - fCrossBarEdgeLen;
            x2 = x1 + 0.05F;
            // The first piece is the 0.05 cover from the band start on the negative-y side chain.
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            // Below three bars, each piece ends at a bar position centred on the opening's middle;
            // a count of 0 or less skips the loop and goes straight to the closing pieces.
            if (iXianNum < 3)
            {
                for (int i = 0; i <= iXianNum - 1; i++)
                {
                    x1 = x2;
                    x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                        0.5F * fWallHoleWidth - 0.5F * (iXianNum - 1) * 0.001F * iCrossRebarInter + 0.001F * iCrossRebarInter * i;
                    MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
                }
            }
            else
            {
                // With three or more bars there is one piece to the first bar, then one dimension
                // across all bars carrying sStr; 11 bars give "10x100=1000" and a 1.0 span centred
                // on the opening's middle.
                x1 = x2;
                x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                    0.5F * fWallHoleWidth - 0.5F * (iXianNum - 1) * 0.001F * iCrossRebarInter;
                MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
                x1 = x2;
                x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                    0.5F * fWallHoleWidth + 0.5F * (iXianNum - 1) * 0.001F * iCrossRebarInter;
                string sStr = (iXianNum - 1).ToString() + "x" + iCrossRebarInter.ToString() + "=" + ((iXianNum - 1) * iCrossRebarInter).ToString();
                
                MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2, sStr);
            }
            // The last two pieces mirror the start. With the opening's left side at X, the full
            // chain is 0.05, 0.07, 1.0, 0.07, 0.05, from X - 0.17 to X + 1.07.
            x1 = x2;
            x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                fWallHoleWidth + fCrossBarEdgeLen - 0.05F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            x1 = x2;
            x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                fWallHoleWidth + fCrossBarEdgeLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);

            // The canvas view is reset only on this success path; the earlier false returns happen
            // before it was set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
        //绘制上部横梁墙洞口上放钢筋局部视图
        //绘制预制梁墙1个洞口布置图剖面截面图 方向沿墙方向 
        public bool DrawBeamWallUpWindowSpanViewForOneHole(Element pEle, int iSectNo)
        {
            // Same gate and setup as the lower-band view; the differences lie in the cut height
            // and the box depth.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance fInst = (FamilyInstance)pEle;
            float fPreBeamWallLen = 0;
            float fPreBeamWallWidth = 0;
            float fPreBeamWallHeight = 0;
            //获得预制梁墙的尺寸
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(fInst, ref fPreBeamWallWidth,
                 ref fPreBeamWallHeight, ref fPreBeamWallLen))
            {
                return false;
            }
            //获得预制梁墙其他参数
            float fIndentLeft = 0.1F, fIndentRight = 0.06F,
                   fIndentUp = 0.1F, fIndentDown = 0.1F, fLeftBorder = 0.1F, fRightBorder = 0.37F;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(fInst, ref fIndentLeft,
                   ref fIndentRight, ref fIndentUp, ref fIndentDown,
                   ref fLeftBorder, ref fRightBorder);
            //获得墙洞参数
            float fWallHoleCenterDist = 0, fWallHoleCenterHeight = 0, fWallHoleWidth = 0, fWallHoleHeight = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(fInst, ref fWallHoleCenterDist,
                      ref fWallHoleCenterHeight, ref fWallHoleWidth, ref fWallHoleHeight);
            //窗口上口截面配筋暗柱钢筋     
            float fWinCrossBarLen = 0.065F;
            float fBindBarEdgIndt = 150 * 0.001F;
            float fBindBarWidthMin = 0.26F;
            float fCrossBarEdgeLen = 170 * 0.001F;
            bool bSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize
                      (fInst, ref fWinCrossBarLen, ref fBindBarEdgIndt,
                       ref fBindBarWidthMin, ref fCrossBarEdgeLen);
            //绘图比例	
            //设置剖面数子,以毫米为单位的，要除以1000变为以米为单位		
            string sXuHao = "";
            // Same proportion as the other views, so fProp is again 0.02 and the dimension offsets
            // match across sections.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sXuHao = iSectNo.ToString();
            //截面图的BoundingBoxXYZ
            BoundingBoxXYZ pBBoxXYZ = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pInstTrans = fInst.GetTransform();
            Autodesk.Revit.DB.Transform pViewSectTrans = Autodesk.Revit.DB.Transform.Identity;
            pViewSectTrans.BasisX = new XYZ(pInstTrans.BasisX.X, pInstTrans.BasisX.Y, pInstTrans.BasisX.Z);
            pViewSectTrans.BasisZ = new XYZ(-pInstTrans.BasisZ.X, -pInstTrans.BasisZ.Y, -pInstTrans.BasisZ.Z);
            pViewSectTrans.BasisY = new XYZ(-pInstTrans.BasisY.X, -pInstTrans.BasisY.Y, -pInstTrans.BasisY.Z);
            //剖面位置
            float fUserX = 0, fUserY = 0;
            if (bSpan)
            {
                fUserY = -0.5F * fBindBarWidthMin;
            }
            float fUserWY = 0;
            // The cut is centred in the band of height fBindBarEdgIndt directly above
            // fWallHoleCenterHeight + fWallHoleHeight; e.g. 0.9 and 1.5 with the default 0.15 give
            // 2.475.
            fUserWY = fWallHoleCenterHeight + fWallHoleHeight + 0.5F * fBindBarEdgIndt;
            double x, y, z;
            x = y = z = 0;
            UserToDevice(fUserX, fUserY, ref x, ref y);
            UserToDevice(fUserWY, ref z);
            XYZ pPt = new XYZ(x, y, z);
            if (pInstTrans != null)
            {
                pPt = pInstTrans.OfPoint(pPt);
            }
            pViewSectTrans.Origin = pPt;
            pBBoxXYZ.Transform = pViewSectTrans;
            float fProp = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float frmSt = TEleSteelBeamWall.m_fLeftRightLen;
            if (frmSt < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                frmSt = TEleSteelBeamWall.m_fBottomStretchLen;
            }
            
            // The x and y half-extents are identical to the lower-band view; only the z half-depth
            // changes.
            UserToDevice(0.5F * fPreBeamWallLen + frmSt + fProp * (8F),
                0.5F * fPreBeamWallWidth + 0.5F * fBindBarWidthMin +
                6.0F * fProp, ref x, ref y);
            // A half-depth of half fBindBarEdgIndt makes the slab span exactly that band above the
            // opening's top.
            UserToDevice(0.5F * fBindBarEdgIndt, ref z);
            pBBoxXYZ.Min = new XYZ(-x, -y, -z);
            pBBoxXYZ.Max = new XYZ(x, y, z);

            // From here on the view naming, the lap-bar marks and the tie and bar chains repeat
            // the lower-band view, evaluated at this view's fUserWY.
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", sXuHao, pBBoxXYZ);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            //修改项目浏览器中的名称
            Parameter pPara1 = pView.get_Parameter(BuiltInParameter.VIEW_REFERENCING_SHEET);
            if (pPara1 != null)
            {
                pPara1.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            //设置钢筋可见
            this.SetSteelShowInView(pEle, pView, false);
            
            short iCrossRebarInter = 100;
            sbyte iCrossRebarDiam = 8;
            GetSteelDiam(iCrossRebarDiam, 3);
            short iVertRebarInter = 200;
            sbyte iVertRebarDiam = 6;
            GetSteelDiam(iVertRebarDiam, 3);

            //塔接钢筋(左右钢筋)标注
            float x1, y1, z1, x2, y2, z2;
            //洞口左边的塔接钢筋标注
            x1 = 0.5F * fPreBeamWallLen + fProp + TEleSteelBeamWall.m_fLeftRightLen;
            y1 = -0.5F * fPreBeamWallWidth;
            z1 = fUserWY;
            x2 = x1;
            y2 = 0.5F * fPreBeamWallWidth;
            z2 = z1;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fProp, y1, z1, x2 + 6 * fProp, y2, z2);
            //洞口右边的塔接钢筋标注
            x1 = -(0.5F * fPreBeamWallLen + fProp + TEleSteelBeamWall.m_fLeftRightLen);
            x2 = x1;
            y1 = -0.5F * fPreBeamWallWidth;
            y2 = -0.5F * fPreBeamWallWidth + 0.03F;
            z2 = z1;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            y1 = y2;
            y2 = 0.5F * fPreBeamWallWidth - 0.03F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            y1 = y2;
            y2 = 0.5F * fPreBeamWallWidth;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            
            //洞口下口墙梁截面，竖筋标注
            //截面中生成竖筋标记
            x1 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist - fCrossBarEdgeLen - fProp;
            x2 = x1;

            //先计算分布长度并绘制筋束
            float fXianBarRegin0 = fBindBarWidthMin - 0.05F - 0.05F;

            // The tie count and gap array follow the same truncation and end-gap merging; the
            // default fBindBarWidthMin of 0.26 again yields one 0.16 gap between two 0.05 covers.
            int iVertRebarNum = (int)(fXianBarRegin0 / (iVertRebarInter * 0.001F) - 0.001F);
            if (iVertRebarNum < 1)
            {
                iVertRebarNum = 1;
            }
            float[] fVertRebarInters = new float[iVertRebarNum + 1];
            fVertRebarInters[0] = 0.5F * (fXianBarRegin0 - iVertRebarInter * 0.001F * (iVertRebarNum - 1));
            if (fVertRebarInters[0] <= 0.5F * iVertRebarInter * 0.001F)
            {
                fVertRebarInters[0] = 2.0F * fVertRebarInters[0];
                iVertRebarNum = iVertRebarNum - 1;
                for (int i = 1; i <= iVertRebarNum - 1 + 1; i++)
                {
                    fVertRebarInters[i] = iVertRebarInter * 0.001F;
                }
            }
            else
            {
                fVertRebarInters[1] = fVertRebarInters[0];
                for (int i = 2; i <= iVertRebarNum - 1 + 1; i++)
                {
                    fVertRebarInters[i] = iVertRebarInter * 0.001F;
                }
            }
            y1 = -0.5F * fPreBeamWallWidth;
            //标注起点
            y2 = -0.5F * fPreBeamWallWidth - 0.05F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            int i0;
            for (i0 = 0; i0 <= iVertRebarNum - 1 + 1; i0++)
            {
                //标注句子
                y1 = y2;
                y2 = y2 - fVertRebarInters[i0];
                MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            }
            y1 = y2;
            y2 = -0.5F * fPreBeamWallWidth - fBindBarWidthMin;
            //标注终点并打印文字
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);

            //左边CC-X钢筋总长度标注
            y1 = 0.5F * fPreBeamWallWidth + fProp;
            z1 = fUserWY;
            y2 = y1;
            z2 = z1;
            x1 = -0.5F * fPreBeamWallLen - TEleSteelBeamWall.m_fLeftRightLen;
            x2 = -0.5F * fPreBeamWallLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fProp, z1, x2, y2 + 6 * fProp, z2);
            x1 = x2;
            x2 = 0.5F * fPreBeamWallLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fProp, z1, x2, y2 + 6 * fProp, z2);
            x1 = x2;
            x2 = 0.5F * fPreBeamWallLen + TEleSteelBeamWall.m_fLeftRightLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fProp, z1, x2, y2 + 6 * fProp, z2);

            //右边Y-X钢筋总长度标注
            y1 = -0.5F * fPreBeamWallWidth - fBindBarWidthMin - fProp;
            z1 = fUserWY;
            y2 = y1;
            z2 = z1;
            //水平钢筋数量
            int iXianNum = (int)((fWallHoleWidth + 2.00F * fCrossBarEdgeLen - 0.1F) / (0.001F * iCrossRebarInter) - 0.001F);
            x1 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist - fCrossBarEdgeLen;
            x2 = x1 + 0.05F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            if (iXianNum < 3)
            {
                for (int i = 0; i <= iXianNum - 1; i++)
                {
                    x1 = x2;
                    x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                        0.5F * fWallHoleWidth - 0.5F * (iXianNum - 1) * 0.001F * iCrossRebarInter + 0.001F * iCrossRebarInter * i;
                    MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
                }
            }
            else
            {
                x1 = x2;
                x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                    0.5F * fWallHoleWidth - 0.5F * (iXianNum - 1) * 0.001F * iCrossRebarInter;
                MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
                x1 = x2;
                x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                    0.5F * fWallHoleWidth + 0.5F * (iXianNum - 1) * 0.001F * iCrossRebarInter;
                string sStr = (iXianNum - 1).ToString() + "x" + iCrossRebarInter.ToString() + "=" + ((iXianNum - 1) * iCrossRebarInter).ToString();
                
                MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2, sStr);
            }
            x1 = x2;
            x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                fWallHoleWidth + fCrossBarEdgeLen - 0.05F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            x1 = x2;
            x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist +
                fWallHoleWidth + fCrossBarEdgeLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);

            // Resets the shared canvas view after the last mark, mirroring the lower-band method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
        //绘制水平横梁墙洞口左放钢筋局部视图
        //绘制预制梁墙1个洞口布置图剖面截面图 方向沿墙方向 
        public bool DrawBeamWallLeftSectViewForOneHole(Element pEle, int iSectNo)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }

            FamilyInstance fInst = (FamilyInstance)pEle;
            float fPreBeamWallLen = 0;
            float fPreBeamWallWidth = 0;
            float fPreBeamWallHeight = 0;
            //获得预制梁墙的尺寸
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(fInst, ref fPreBeamWallWidth,
                 ref fPreBeamWallHeight, ref fPreBeamWallLen))
            {
                return false;
            }
            //获得预制梁墙其他参数
            float fIndentLeft = 0.1F, fIndentRight = 0.06F,
                   fIndentUp = 0.1F, fIndentDown = 0.1F, fLeftBorder = 0.1F, fRightBorder = 0.37F;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(fInst, ref fIndentLeft,
                   ref fIndentRight, ref fIndentUp, ref fIndentDown,
                   ref fLeftBorder, ref fRightBorder);
            //获得墙洞参数
            float fWallHoleCenterDist = 0, fWallHoleCenterHeight = 0, fWallHoleWidth = 0, fWallHoleHeight = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(fInst, ref fWallHoleCenterDist,
                      ref fWallHoleCenterHeight, ref fWallHoleWidth, ref fWallHoleHeight);
            //水平钢筋间距
            short hornDen;
            // hornGap starts at 200 mm and is replaced only when TransDensity succeeds and yields
            // a non-null cell whose GetCellType() is 9; hornDen starts at 2 and is passed by ref.
            short hornGap = 200;
            sbyte hornStl;// 8
            hornDen = 2;
            //角部暗柱钢筋定义
            TCell leftCell,left;
            leftCell=left = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref left, ref leftCell, ref hornDen))
            {
                //角部暗柱钢筋定义
                if ((left != null) && left.GetCellType() == 9)
                {
                    // SizeToStates loads the cell into TGsGlobal.WStates.Parameter.Density, from
                    // which the interval is read as the tie spacing.
                    left.SizeToStates();
                    hornStl = TGsGlobal.WStates.Parameter.Density.diameter;
                    hornGap = TGsGlobal.WStates.Parameter.Density.interval;
                    var dstType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            int iYuPeiN, iXianN;
            // fTmpLeft is the larger of fLeftBorder and fWallHoleCenterHeight and is deducted from
            // the tie run below.
            float fTmpLeft = fLeftBorder;
            if (fTmpLeft < fWallHoleCenterHeight)
            {
                fTmpLeft = fWallHoleCenterHeight;
            }
            float fXianLen;
            // Run length is the opening top less 0.04, less a cover, less fTmpLeft. The cover is
            // 0.025 when fWallHoleCenterHeight is below 0.001, otherwise 0.05. E.g. 0, 1.5 and 0.1
            // give 1.5 - 0.04 - 0.025 - 0.1 = 1.335.
            if (fWallHoleCenterHeight < 0.001F)
            {
                fXianLen = fWallHoleCenterHeight + fWallHoleHeight - 0.04F - 0.025F - fTmpLeft;
            }
            else
            {
                fXianLen = fWallHoleCenterHeight + fWallHoleHeight - 0.04F - 0.05F - fTmpLeft;
            }
            // Same truncate-after-subtracting-0.001 count, never below 1; 1.335 / 0.2 - 0.001 =
            // 6.674, so 6 at the default 200.
            iXianN = (int)(fXianLen / (hornGap * 0.001F) - 0.001F);
            if (iXianN < 1)
            {
                iXianN = 1;
            }
            float[] fXianPos = new float[iXianN + 1];
            // End gap is half the leftover: 0.5 * (1.335 - 1.0) = 0.1675. That is above 0.1, so
            // the else path fills 0.1675, 0.1675, then five entries of 0.2, summing to 1.335.
            fXianPos[0] = 0.5F * (fXianLen - hornGap * 0.001F * (iXianN - 1));
            if (fXianPos[0] <= 0.5F * hornGap * 0.001F)//约束筋间距一半
            {
                fXianPos[0] = 2.0F * fXianPos[0];
                iXianN = iXianN - 1;
                for (iYuPeiN = 1; iYuPeiN <= iXianN - 1 + 1; iYuPeiN++)
                {
                    fXianPos[iYuPeiN] = hornGap * 0.001F;
                }
            }
            else
            {
                fXianPos[1] = fXianPos[0];
                for (iYuPeiN = 2; iYuPeiN <= iXianN - 1 + 1; iYuPeiN++)
                {
                    fXianPos[iYuPeiN] = hornGap * 0.001F;
                }
            }
            //计算开始//计算总长

            float fXianBaseLen;//初始长度
            // Starts from the opening top less 0.04 and subtracts the first (iXianN + 1) / 2
            // entries (integer division). In the example, 3 entries give 1.46 - 0.535 = 0.925,
            // which becomes the cut height fUserWY.
            fXianBaseLen = fWallHoleCenterHeight + fWallHoleHeight - 0.04F;
            for (iYuPeiN = 0; iYuPeiN <= (iXianN - 1 + 1 + 1) / 2 - 1; iYuPeiN++)//计算钩长 实际是累计总长度
            {
                { fXianBaseLen = fXianBaseLen - fXianPos[iYuPeiN]; } //	
            }
            //计算结束，只是遍历到总长
            //绘图比例	
            //设置剖面数子,以毫米为单位的，要除以1000变为以米为单位		
            string sXuHao = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sXuHao = iSectNo.ToString();
            //截面图的BoundingBoxXYZ
            BoundingBoxXYZ pBBoxXYZ = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pInstTrans = fInst.GetTransform();
            Autodesk.Revit.DB.Transform pViewSectTrans = Autodesk.Revit.DB.Transform.Identity;
            pViewSectTrans.BasisX = new XYZ(pInstTrans.BasisX.X, pInstTrans.BasisX.Y, pInstTrans.BasisX.Z);
            pViewSectTrans.BasisZ = new XYZ(-pInstTrans.BasisZ.X, -pInstTrans.BasisZ.Y, -pInstTrans.BasisZ.Z);
            pViewSectTrans.BasisY = new XYZ(-pInstTrans.BasisY.X, -pInstTrans.BasisY.Y, -pInstTrans.BasisY.Z);
            //剖面位置
            float fUserX = 0, fUserY = 0;
            // x origin is the midpoint between the end of the negative-end protrusion (-0.5 *
            // length - m_fLeftRightLen) and the opening's left side (-0.5 * length +
            // fWallHoleCenterDist); y stays 0.
            float fLeftDist = 0.5F * (-0.5F * fPreBeamWallLen - TEleSteelBeamWall.m_fLeftRightLen - 0.5F * fPreBeamWallLen + fWallHoleCenterDist);
            fUserX = fLeftDist;
            float fUserWY = 0;
            fUserWY = fXianBaseLen;
            double x, y, z;
            x = y = z = 0;
            UserToDevice(fUserX, fUserY, ref x, ref y);
            UserToDevice(fUserWY, ref z);
            XYZ pPt = new XYZ(x, y, z);
            if (pInstTrans != null)
            {
                pPt = pInstTrans.OfPoint(pPt);
            }
            pViewSectTrans.Origin = pPt;
            pBBoxXYZ.Transform = pViewSectTrans;
            float fProp = 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float frmSt = TEleSteelBeamWall.m_fLeftRightLen;
            if (frmSt < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                frmSt = TEleSteelBeamWall.m_fBottomStretchLen;
            }
            // When frmSt equals m_fLeftRightLen, the x half-extent is exactly half the span
            // between those two points plus 0.16. y covers the wall width plus 10 * fProp each
            // side, and z is half a tie spacing.
            UserToDevice(0.5F * (fWallHoleCenterDist + frmSt) + 8.0F * fProp, 0.5F * fPreBeamWallWidth + 10.0F * fProp, ref x, ref y);
            UserToDevice(0.5F * hornGap * 0.001F, ref z);
            pBBoxXYZ.Min = new XYZ(-x, -y, -z);
            pBBoxXYZ.Max = new XYZ(x, y, z);
            
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", sXuHao, pBBoxXYZ);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            //修改项目浏览器中的名称
            Parameter pPara1 = pView.get_Parameter(BuiltInParameter.VIEW_REFERENCING_SHEET);
            if (pPara1 != null)
            {
                pPara1.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            //设置钢筋可见
            this.SetSteelShowInView(pEle, pView, false);
            //截面图中生成竖筋标记
            float x1, y1, z1, x2, y2, z2;

            //洞口左边的塔接钢筋标注
            x1 = 0.5F * fPreBeamWallLen + fProp + TEleSteelBeamWall.m_fLeftRightLen;
            // The end lap-bar dimensions repeat those of the band views, drawn at this view's cut
            // height.
            y1 = -0.5F * fPreBeamWallWidth;
            z1 = fUserWY;
            x2 = x1;
            y2 = 0.5F * fPreBeamWallWidth;
            z2 = z1;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fProp, y1, z1, x2 + 6 * fProp, y2, z2);
            //洞口右边的塔接钢筋标注
            x1 = -(0.5F * fPreBeamWallLen + fProp + TEleSteelBeamWall.m_fLeftRightLen);
            x2 = x1;
            y1 = -0.5F * fPreBeamWallWidth;
            y2 = -0.5F * fPreBeamWallWidth + 0.03F;
            z2 = z1;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            y1 = y2;
            y2 = 0.5F * fPreBeamWallWidth - 0.03F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);
            y1 = y2;
            y2 = 0.5F * fPreBeamWallWidth;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fProp, y1, z1, x2 - 6 * fProp, y2, z2);

            //约束暗柱钢筋标注
            if (TEleSteelBeamWall.m_pHornSteels[2] != null)
            {
                // Tags the third entry of m_pHornSteels when present, at 0.1 in from the negative
                // end and 4 * fProp beyond the +y face; 810 is passed to AddATag as given.
                float x0 = -0.5F * fPreBeamWallLen + 0.1F;
                float y0 = 0.5F * fPreBeamWallWidth + 4.0F * fProp;
                float z0 = fUserWY;
                AddATag(pInstTrans, pView, TEleSteelBeamWall.m_pHornSteels[2], x0, y0, z0, 810);
            }

            //竖向钢筋间距
            short vertGap = 300;
                          //计算左边的开始
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref left, ref leftCell, ref hornDen))
            {
                // Only a non-null cell of type 9 replaces the 300 mm default. left, leftCell and
                // hornDen enter this second TransDensity call holding whatever the first call left
                // in them.
                if ((left != null) && left.GetCellType() == 9)
                {
                    left.SizeToStates();
                    sbyte dmr = TGsGlobal.WStates.Parameter.Density.diameter;
                    vertGap = TGsGlobal.WStates.Parameter.Density.interval;
                    var typ = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            //计算左边的结束
            //计算竖筋的条数
            int iVertN = (int)((fWallHoleCenterDist - 0.025F - 0.05F) / (0.001F * vertGap) - 0.001F);
            if (iVertN < 1)
            {
                iVertN = 1;
            }

            // This chain lies on the -y side at -(0.5 * width + fProp) with offsets further in -y;
            // it begins with the negative-end protrusion and then the 0.025 cover.
            y1 = -(0.5F * fPreBeamWallWidth + fProp);
            z1 = fUserWY;
            y2 = y1;
            z2 = z1;
            x1 = -0.5F * fPreBeamWallLen - TEleSteelBeamWall.m_fLeftRightLen;
            x2 = -0.5F * fPreBeamWallLen;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            x1 = x2;
            x2 = -0.5F * fPreBeamWallLen + 0.025F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            //标注起点					
            for (int i = 0; i <= iVertN - 1; i++)
            {
                x1 = x2;
                // Bars are centred between -0.5 * length + 0.025 and the point 0.05 before the
                // opening. In the example the centre is at +0.4875 and the bars at +0.1875,
                // +0.4875 and +0.7875, giving pieces 0.1625, 0.3 and 0.3.
                x2 = 0.5F * (-0.5F * fPreBeamWallLen + 0.025F -
                    0.5F * fPreBeamWallLen + fWallHoleCenterDist - 0.05F) -
                    0.5F * (iVertN - 1) * 0.001F * vertGap + 0.001F * vertGap * i;
                MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            }
            x1 = x2;
            // Closes with 0.1625 from the last bar to 0.05 before the opening, then that 0.05 up
            // to the opening's left side.
            x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist - 0.05F;
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            x1 = x2;
            x2 = -0.5F * fPreBeamWallLen + fWallHoleCenterDist;
            //标注终点并打印文字
            MarkInter(pInstTrans, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fProp, z1, x2, y2 - 6 * fProp, z2);
            // Resets the canvas view once the last mark is placed, as in the other two methods.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }

}
