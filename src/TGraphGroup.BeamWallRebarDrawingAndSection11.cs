/*
 * Builds two Revit views for a precast beam-wall family instance and annotates them. The first is
 * a reinforcement elevation with stacked dimension chains, stretch-bar and spacing labels, and
 * tags; the second is a section with length chains and one tag. Both methods read the instance
 * size through GetPreBeamWallSize and GetPreBeamWallOtherSize, derive a view box from the instance
 * transform, create the view, and then place dimensions and tags through MarkInter and AddATag.
 * Bar spacings and diameters come from steel strings held as static members of TEleSteelBeamWall:
 * a parsed cell runs SizeToStates, and the values are then read back from the shared
 * TGsGlobal.WStates.Parameter state. Each method sets the canvas proportion to 20 and stores the
 * new view in the shared canvas while annotating, then clears the view reference at the end.
 */
namespace PrivoNia
{
    using System;
    using Autodesk.Revit.DB;
    using GsNetTools;

    /// <summary>
    ///     新非标族图形自定义使用的图形类型。
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Builds the reinforcement elevation for one beam-wall instance, then adds vertical,
        /// horizontal and top-line dimension chains and up to three beam steel tags.
        /// </summary>
        public void DrawBeamWallSteelWorkDraw(Element pEle)
        {
            // The exact type comparison also rejects subclasses of FamilyInstance, and nothing is
            // drawn when the size lookup fails.
            if (pEle.GetType() != typeof (FamilyInstance))
                return;

            var pFam = (FamilyInstance) pEle;
            float fBeamL = 0, fBeamH = 0, fBeamW = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFam, ref fBeamL, ref fBeamH, ref fBeamW))
                return;

            // Starting values passed by ref to GetPreBeamWallOtherSize; of these, only colbarH and
            // leftH are read later in this method.
            float backW = 0.100f;
            float backH = 0.06f;
            float slabH = 0.10f;
            float rowbarH = 0.10f;
            float colbarH = 0.10f;
            float leftH = 0.370f;

            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFam, ref backW, ref backH,
                ref slabH, ref rowbarH, ref colbarH, ref leftH);

            string title = "";
            // Fixing the proportion at 20 makes rangeW below equal 0.02, the unit for every label
            // offset and box margin here.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            title = "配筋图";

            var bbox = new BoundingBoxXYZ();
            var tfChaijie = pFam.GetTransform();
            var trans = Transform.Identity;
            // The view frame looks along the instance's local Y: its X is the negated instance X,
            // its Y is the instance Z and its Z is the instance Y.
            trans.BasisX = new XYZ(-tfChaijie.BasisX.X, -tfChaijie.BasisX.Y, -tfChaijie.BasisX.Z);
            trans.BasisY = new XYZ(tfChaijie.BasisZ.X, tfChaijie.BasisZ.Y, tfChaijie.BasisZ.Z);
            trans.BasisZ = new XYZ(tfChaijie.BasisY.X, tfChaijie.BasisY.Y, tfChaijie.BasisY.Z);

            //生成一个拆解基础转换阵，和预制件转换阵
            float x = 0, y = 0;
            // The origin sits on the instance axis at half of fBeamH plus m_fBeamH, converted to
            // device units and then into model coordinates through the instance transform.
            float z = 0.5f * (fBeamH + TEleSteelBeamWall.m_fBeamH);

            double xx = 0, yy = 0, zz = 0;
            UserToDevice(x, y, ref xx, ref yy);
            UserToDevice(z, ref zz);
            var origin = new XYZ(xx, yy, zz);
            if (tfChaijie != null)
            {
                origin = tfChaijie.OfPoint(origin);
            }
            trans.Origin = origin;
            bbox.Transform = trans;

            float rangeW = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float leftRight = TEleSteelBeamWall.m_fLeftRightLen;
            if (leftRight < TEleSteelBeamWall.m_fBottomStretchLen)
                leftRight = TEleSteelBeamWall.m_fBottomStretchLen;
            // xx gets the horizontal half-extent (half of fBeamH plus the larger stretch length
            // plus 8*rangeW) and zz the depth half-extent, just under half of fBeamL; yy is the
            // vertical half-extent, so the box is symmetric about the origin.
            UserToDevice(0.5f*fBeamH + leftRight + 8*rangeW, 0.5f*fBeamL - 0.001f, ref xx, ref zz);
            UserToDevice(0.5f*(fBeamH + TEleSteelBeamWall.m_fBeamH) + 5*rangeW, ref yy);

            bbox.Min = new XYZ(-xx, -yy, -zz);
            bbox.Max = new XYZ(+xx, +yy, +zz);

            // The view is stored in the shared canvas before any MarkInter or AddATag call below.
            View view = TGsGlobal.States.GraphGroup.FormPartElevationView("预制梁墙剖面图", title, bbox, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = view;

            view.DisplayStyle = DisplayStyle.HLR;
            Parameter posVisibleParam = view.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (posVisibleParam != null)
            {
                posVisibleParam.Set("配筋图");
            }
            ///////////////////////////////////////////////////////////////////
            //处理钢筋密度
            TCell cell;
            TCell curCell = null;
            short density, nDown;
            nDown = 2;
            cell = null;
            density = 200;
            // Only a type-9 cell replaces the 200 default; SizeToStates must run first because
            // interval is then read from the shared Parameter.Density state.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref cell, ref curCell, ref nDown) &&
                cell != null && cell.GetCellType() == 9)
            {
                cell.SizeToStates();
                int diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                density = TGsGlobal.WStates.Parameter.Density.interval;
                int type = TGsGlobal.WStates.Parameter.Density.type;
            }
            /////////////////////////////////////////////////////////////////////
            //求板筋放样范围 
            int num;
            // Height left for evenly spaced bars: fBeamH minus 0.04 at the top, 0.025 at the
            // bottom and the colbarH band. num counts whole spacings that fit (at least 1) and fDi
            // is half the rest after num-1 spacings. Example: fBeamH 0.6, colbarH 0.1, density 200
            // give fArea 0.435, num 2, fDi 0.1175.
            float fArea = fBeamH - 0.04f - 0.025f - colbarH;
            num = (int)(fArea/(density*0.001f) - 0.001f);
            if (num < 1)
                num = 1;
            float fDi = 0.5f*(fArea - density*0.001f*(num - 1));
            //////////////////////////////////////////////////////////////////
            //Ⅰ 画板右边顶筋标注
            string strValue;
            // The chain lies right of the member; each call passes a segment plus the same segment
            // shifted 6*rangeW right. Segments stack upward from 0: 0.025, colbarH, the spaced
            // run, the fDi ends, then 0.04, totalling fBeamH.
            float x0 = 0.5f*fBeamW + TEleSteelBeamWall.m_fLeftRightLen + rangeW;
            float y0 = y;
            float z0 = 0;
            float x1 = x0;
            float y1 = y0;
            float z1 = z0 + 0.025f;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0 + 6*rangeW, y0, z0, x1 + 6*rangeW, y1, z1, null);
            z0 = z1;
            z1 = z0 + colbarH;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0 + 6*rangeW, y0, z0, x1 + 6*rangeW, y1, z1, null);
            z0 = z1;
            // If fDi equals one spacing within 1 mm, both ends fold into one labelled run of num+1
            // spacings; otherwise the num-1 run is labelled and each fDi gets its own segment. The
            // example gives 200x1 followed by two 0.1175 segments.
            if (Math.Abs(fDi - 0.001f*density) < 0.001)
            {
                z1 = z0 + 0.001f*density*(num - 1 + 2);
                strValue = density + "x" + (num - 1 + 2);
                MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0 + 6*rangeW, y0, z0, x1 + 6*rangeW, y1, z1, strValue);
            }
            else
            {
                z1 = z0 + 0.001f*density*(num - 1);
                strValue = density + "x" + (num - 1);
                MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0 + 6*rangeW, y0, z0, x1 + 6*rangeW, y1, z1, strValue);
                z0 = z1;
                z1 = z0 + fDi;
                MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0 + 6*rangeW, y0, z0, x1 + 6*rangeW, y1, z1, null);
                z0 = z1;
                z1 = z0 + fDi;
                MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0 + 6*rangeW, y0, z0, x1 + 6*rangeW, y1, z1, null);
            }
            z0 = z1;
            z1 = z0 + 0.04f;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0 + 6*rangeW, y0, z0, x1 + 6*rangeW, y1, z1, null);

            // Vertical spacing defaults to 300 under the same type-9 rule; cell and curCell still
            // hold what the previous TransDensity call left in them.
            density = 300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref cell, ref curCell, ref nDown) &&
                cell != null && cell.GetCellType() == 9)
            {
                cell.SizeToStates();
                int diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                density = TGsGlobal.WStates.Parameter.Density.interval;
                int type = TGsGlobal.WStates.Parameter.Density.type;
            }
            /////////////////////////////////////////////////////////////////////
            //求板筋放样范围 
            float fArea1 = fBeamW - 0.05f;
            // Width minus 0.025 on each side is divided the same way, so the first interior bar
            // lands at 0.5*(num-1)*spacing and the bars are symmetric about zero. Example: fBeamW
            // 0.4, density 100 give num 3, fDi 0.075 and bars at 0.1, 0 and -0.1.
            num = (int) (fArea1/(0.001f*density) - 0.001f);
            if (num < 1)
                num = 1;

            fDi = (fArea1 - (num - 1)*0.001f*density)/2;

            //////////////////////////////////////////////////////////////////
            //Ⅰ 横向筋标注
            x0 = 0.5f*fBeamW;
            y0 = y;
            z0 = -rangeW*3;
            x1 = 0.5f*fBeamW + TEleSteelBeamWall.m_fLeftRightLen;
            y1 = y0;
            z1 = z0;
            // This chain lies 3*rangeW below the member, repeated 6*rangeW lower, and runs right
            // to left: right stretch, side gap, fDi gap, bars, left gap, left stretch. Each call
            // reuses the previous x0 as its x1.
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6*rangeW, x1, y1, z1 - 6*rangeW, null);

            x1 = x0;
            x0 = 0.5f*fBeamW - 0.025f;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6*rangeW, x1, y1, z1 - 6*rangeW, null);

            x1 = x0;
            x0 = 0.5f*fBeamW - fDi - 0.025f;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6*rangeW, x1, y1, z1 - 6*rangeW, null);

            // Positions step down by one spacing from 0.5*(num-1)*spacing; with num 1 the loop
            // does not run.
            for (int i = 1; i < num; ++i)
            {
                x1 = x0;
                x0 = 0.5f*(num - 1)*0.001f*density - 0.001f*density*i;
                MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6*rangeW, x1, y1, z1 - 6*rangeW, null);
            }

            x1 = x0;
            x0 = -0.5f*fBeamW + 0.025f;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6*rangeW, x1, y1, z1 - 6*rangeW, null);

            x1 = x0;
            x0 = -0.5f*fBeamW;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6*rangeW, x1, y1, z1 - 6*rangeW, null);

            x1 = x0;
            x0 = -0.5f*fBeamW - TEleSteelBeamWall.m_fLeftRightLen;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6*rangeW, x1, y1, z1 - 6*rangeW, null);

            /////////////////////////////////////////////////////////////////////////////////////////
            //画板下左右伸出钢筋
            //处理钢筋密度
            float fTemH = TEleSteelBeamWall.m_fProtect;
            float betH = TEleSteelBeamWall.m_fBeamH;
            // nBarDis defaults to 100 and comes from cell; nLenDis defaults to 200 and comes from
            // curCell. Each changes only when TransDensity succeeds and its cell has type 9.
            short nBarDis = 100;
            short nLenDis = 200;

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref cell, ref curCell,
                ref nDown))
            {
                if (cell != null && cell.GetCellType() == 9)
                {
                    cell.SizeToStates();
                    int diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    nBarDis = TGsGlobal.WStates.Parameter.Density.interval;
                    int type = TGsGlobal.WStates.Parameter.Density.type;
                }

                if (curCell != null && curCell.GetCellType() == 9)
                {
                    curCell.SizeToStates();
                    int diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    nLenDis = TGsGlobal.WStates.Parameter.Density.interval;
                    int type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            /////////////////////////////////////////////////////////////////////
            //求板筋放样范围 
            z0 = z1 = fBeamH + TEleSteelBeamWall.m_fBeamH;
            // These chains lie on the line fBeamH + m_fBeamH. The first four give the bottom
            // stretch on both sides, mirrored by negating x, and the 0.05 inset from each face.
            x0 = -0.5f*fBeamW - TEleSteelBeamWall.m_fBottomStretchLen;
            x1 = -0.5f*fBeamW;
            MarkInter(tfChaijie, pEle, x0, y0, z0, x1, y1, z1, false, null);
            MarkInter(tfChaijie, pEle, -x1, y1, z1, -x0, y0, z0, false, null);
            MarkInter(tfChaijie, pEle, x1, y1, z1, x1 + 0.050f, y1, z1, false, null);
            MarkInter(tfChaijie, pEle, -(x1 + 0.050f), y1, z1, -x1, y1, z1, false, null);

            // hh is 1.5 times m_fBeamH but at most half the width. num rounds (hh - 0.05)/spacing
            // up unless the fraction is under 0.01, with at least 2. Example: fBeamW 0.6, m_fBeamH
            // 0.2, nBarDis 100 give hh 0.3, num 3 and a run from -0.25 to 0.05.
            float hh = 1.5f*betH;
            if (hh > (0.5f*fBeamW))
                hh = (0.5f*fBeamW);

            num = (int)((hh - 0.05f) / (nBarDis * 0.001f) + 0.99f);
            if (num < 2)
                num = 2;
            x0 = -0.5f*fBeamW + 0.050f;//原点开始往右0.05的需求距离
            x1 = x0 + num * nBarDis * 0.001f;

            // lastX, the end of the left run, is where the middle chain later starts.
            float lastX = x1;
            if (num == 1)
                MarkInter(tfChaijie, pEle, x0, y0, z0, lastX, y1, z1, false, null);
            else
            {
                strValue = nBarDis + "x" + num;
                MarkInter(tfChaijie, pEle, x0, y0, z0, lastX, y1, z1, false, strValue);
            }
            int num1 = 0;
            // The right run steps left from 0.5*fBeamW - 0.05 by nBarDis, counting steps in num1,
            // until x drops below one spacing or after num+1 steps; temp is the position before
            // the final step. In the example, x goes 0.25, 0.15, 0.05, so num1 is 2 and temp 0.15.
            x = 0.5f * fBeamW - 0.05f;//原点开始往左0.05的需求距离
            for (int i = 0; i <= num; i++)
            {
                ++num1;
                x = x - nBarDis * 0.001f;
                if (x < nBarDis * 0.001f)
                {
                    break;
                }
            }

            float temp = x + 0.001f * nBarDis;
            // Two steps give one unlabelled segment from temp to the inset; otherwise the run is
            // labelled with num1-1 spacings.
            if (num1 == 2)
            {
                MarkInter(tfChaijie, pEle, x + 0.001f * nBarDis, y1, z1, -x0, y0, z0, false, null);
            }
            else
            {
                strValue = nBarDis + "x" + (num1 - 1);
                MarkInter(tfChaijie, pEle, x + 0.001f * nBarDis, y1, z1, 0.5f * fBeamW - 0.05f, y0, z0, false, strValue);
            }
            //中间筋
            float dd = fBeamW - hh * 2;
            // dd is the width between the edge zones; middle bars are dimensioned only if it
            // exceeds one nLenDis. num is whole spacings in dd minus one (at least 1); the run of
            // num-1 spacings is centred from -dd1 to dd1, and gaps from lastX and to temp close
            // the chain. Otherwise lastX joins temp directly.
            if (dd > (0.001f * nLenDis))
            {
                num = (int)(dd / (0.001f * nLenDis)) - 1;
                if (num < 1)
                    num = 1;
                float dd1 = 0;
                if (num > 1)
                {
                    dd1 = 0.001f * nLenDis * (num - 1) * 0.5f;
                    // A single middle spacing is drawn without a label.
                    if (num == 2)
                    {
                        MarkInter(tfChaijie, pEle, -dd1, y1, z1, dd1, y0, z0, false, null);
                    }
                    else
                    {
                        strValue = nLenDis + "x" + (num - 1);
                        MarkInter(tfChaijie, pEle, -dd1, y1, z1, dd1, y0, z0, false, strValue);
                    }
                }
                if (num > 0)
                {
                    MarkInter(tfChaijie, pEle, lastX, y1, z1, -dd1, y0, z0, false, null);
                    MarkInter(tfChaijie, pEle, dd1, y1, z1, temp, y0, z0, false, null);
                }
            }
            else
            {
                MarkInter(tfChaijie, pEle, lastX, y0, z0, x + 0.001f * nBarDis, y1, z1, false, null);
            }

            // Bottom steel diameter defaults to 12. For cell types 8, 16, 30 and 32, the first
            // diameter of the matching Parameter record replaces it; any other type keeps 12.
            sbyte nDiam = 12;
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref cell, true) && cell != null)
            {
                cell.SizeToStates();
                sbyte cellType = cell.GetCellType();
                if (cellType == 8)
                {
                    int layer = TGsGlobal.WStates.Parameter.Steel.number;
                    int type = TGsGlobal.WStates.Parameter.Steel.type;
                    nDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (cellType == 16)
                {
                    int layer1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    int layer2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    int type1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    int type2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    nDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    int diameter2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (cellType == 30)
                {
                    int layer1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    int layer2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    int layer3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    int type1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                    int type2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                    int type3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                    nDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    int diameter2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                    int diameter3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (cellType == 32)
                {
                    int layer1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    int layer3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    int layer2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    int layer4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    int type1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    int type3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    int type2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    int type4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    nDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    int diameter3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    int diameter2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    int diameter4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }
            // fDiam1 is used below scaled by 0.001 to lift the first tag by half a bar diameter.
            float fDiam1 = GetSteelDiam(nDiam, 3);

            float tagX, tagZ;
            // The (object) cast forces a reference null check, bypassing any user-defined ==. This
            // tag sits beyond the right bottom stretch, at m_fProtect plus half a diameter above
            // fBeamH.
            if ((object)TEleSteelBeamWall.m_pBeamSteels[0] != null)
            {
                tagX = 0.5f*fBeamW + TEleSteelBeamWall.m_fBottomStretchLen + 4*rangeW;
                tagZ = fBeamH + fTemH + 0.5f*fDiam1*0.001f;
                AddATag(tfChaijie, view, TEleSteelBeamWall.m_pBeamSteels[0], tagX, y, tagZ, 810);
            }

            // Second and third tags sit halfway along the right bottom stretch: 0.2 above fBeamH,
            // and halfway through leftH plus m_fBeamH above it.
            if ((object)TEleSteelBeamWall.m_pBeamSteels[1] != null)
            {
                tagX = 0.5f*fBeamW + 0.5f*TEleSteelBeamWall.m_fBottomStretchLen;
                tagZ = fBeamH + 0.2f;
                AddATag(tfChaijie, view, TEleSteelBeamWall.m_pBeamSteels[1], tagX, y, tagZ, 810);
            }

            if ((object)TEleSteelBeamWall.m_pBeamSteels[2] != null)
            {
                tagX = 0.5f*fBeamW + 0.5f*TEleSteelBeamWall.m_fBottomStretchLen;
                tagZ = fBeamH + 0.5f*(leftH + betH);
                AddATag(tfChaijie, view, TEleSteelBeamWall.m_pBeamSteels[2], tagX, y, tagZ, 810);
            }

            // Clears the shared canvas view, so it is only held while this method annotates.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Builds the 1-1 section for the same kind of instance, with longitudinal chains on both
        /// sides and one tag. It follows the same order: set the canvas view, annotate, then clear
        /// it.
        /// </summary>
        public void DrawBeamWall11View(Element pEle)
        {
            if (pEle.GetType() != typeof (FamilyInstance))
                return;

            var pFam = (FamilyInstance) pEle;
            float fBeamL = 0, fBeamH = 0, fBeamW = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFam, ref fBeamL, ref fBeamH, ref fBeamW))
                return;

            // Of these, only backW and colbarH are read below.
            float backW = 0.100f;
            float backH = 0.06f;
            float slabH = 0.10f;
            float rowbarH = 0.10f;
            float colbarH = 0.10f;
            float leftH = 0.370f;

            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFam, ref backW, ref backH,
                ref slabH, ref rowbarH, ref colbarH, ref leftH);

            string title = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            title = "1";

            var bbox = new BoundingBoxXYZ();
            Transform tfChaijie = pFam.GetTransform();
            var trans = Transform.Identity;
            // Here the view frame keeps the instance X and negates both the instance Y and Z.
            trans.BasisX = new XYZ(tfChaijie.BasisX.X, tfChaijie.BasisX.Y, tfChaijie.BasisX.Z);
            trans.BasisZ = new XYZ(-tfChaijie.BasisZ.X, -tfChaijie.BasisZ.Y, -tfChaijie.BasisZ.Z);
            trans.BasisY = new XYZ(-tfChaijie.BasisY.X, -tfChaijie.BasisY.Y, -tfChaijie.BasisY.Z);

            //生成一个拆解基础转换阵，和预制件转换阵
            float x0;
            // density counts whole 0.3 steps between two backW margins (at least 1), and x0 backs
            // off half of density-1 steps from 0.5*(colbarH+fBeamH). Example: fBeamH 0.6, backW
            // 0.1, colbarH 0.1 give density 1, x0 0.35 and z 0.226.
            float hi = 0.3f;
            int density = (int) ((fBeamH - backW*2)/hi);
            if (density < 1)
                density = 1;

            x0 = 0.5f*colbarH + 0.5f*fBeamH - (0.5f*(density - 1))*hi;

            float z = 0.5f*(x0 + colbarH) + 0.001f;
            double xx = 0, yy = 0, zz = 0;
            UserToDevice(z, ref zz);
            // The origin lies on the instance axis at height z, moved into model coordinates
            // through the instance transform.
            XYZ origin = new XYZ(xx, yy, zz);
            if (tfChaijie != null)
            {
                origin = tfChaijie.OfPoint(origin);
            }
            trans.Origin = origin;
            bbox.Transform = trans;

            float rangeW = 0.001f*TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float leftRight = TEleSteelBeamWall.m_fLeftRightLen;
            if (leftRight < TEleSteelBeamWall.m_fBottomStretchLen)
                leftRight = TEleSteelBeamWall.m_fBottomStretchLen;
            // xx receives the width half-extent and zz the length half-extent; bbox uses zz as its
            // second coordinate and yy, half of x0 minus colbarH (0.125 in the example), as depth.
            UserToDevice(0.5f*fBeamW + leftRight + 8*rangeW, 0.5f*fBeamL + 6*rangeW, ref xx, ref zz);
            UserToDevice(0.5f*(x0 - colbarH), ref yy);

            bbox.Min = new XYZ(-xx, -zz, -yy);
            bbox.Max = new XYZ(+xx, +zz, +yy);

            // The section view is stored in the shared canvas for the annotations below.
            View view = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", title, bbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = view;

            view.DisplayStyle = DisplayStyle.HLR;
            Parameter posVisibleParam = view.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (posVisibleParam != null)
            {
                posVisibleParam.Set("1-1");
            }
            // 去掉钢筋可见性参数
            SetSteelShowInView(pEle, view, false);

            /////////////////////////////////////////////////////////////////
            //画连接筋标注
            float x1 = 0.5f*fBeamW + rangeW + TEleSteelBeamWall.m_fLeftRightLen;
            // The right chain spans the full fBeamL at height z, shifted 6*rangeW right; the left
            // chain splits the length into 0.03 end pieces and the middle, shifted 6*rangeW left.
            float y1 = -0.5f*fBeamL;
            float z1 = z;
            float x2 = x1;
            float y2 = 0.5f*fBeamL;
            float z2 = z1;
            MarkInter(tfChaijie, pEle, x1, y1, z1, x2, y2, z2, x1 + 6*rangeW, y1, z1, x2 + 6*rangeW, y2, z2, null);

            x1 = -(0.5f*fBeamW + rangeW + TEleSteelBeamWall.m_fLeftRightLen);
            z1 = z;
            x2 = x1;
            z2 = z1;
            y1 = -0.5f*fBeamL;
            y2 = -0.5f*fBeamL + 0.030f;
            MarkInter(tfChaijie, pEle, x1, y1, z1, x2, y2, z2, x1 - 6*rangeW, y1, z1, x2 - 6*rangeW, y2, z2, null);
            y1 = y2;
            y2 = 0.5f*fBeamL - 0.030f;
            MarkInter(tfChaijie, pEle, x1, y1, z1, x2, y2, z2, x1 - 6*rangeW, y1, z1, x2 - 6*rangeW, y2, z2, null);
            y1 = y2;
            y2 = 0.5f*fBeamL;
            MarkInter(tfChaijie, pEle, x1, y1, z1, x2, y2, z2, x1 - 6*rangeW, y1, z1, x2 - 6*rangeW, y2, z2, null);

            // The first horn steel tag sits 0.2 inside the left face and 4*rangeW beyond the start
            // of the length.
            if ((object)TEleSteelBeamWall.m_pHornSteels[0] != null)
            {
                x1 = -0.5f*fBeamW + 0.200f;
                y1 = -0.5f*fBeamL - 4*rangeW;
                AddATag(tfChaijie, view, TEleSteelBeamWall.m_pHornSteels[0], x1, y1, z, 810);
            }

            // Clears the shared canvas view once annotation is done.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
