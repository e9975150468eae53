/*
 * Lays out reinforcing bars for a wall-type coupling beam element around an opening by computing
 * local coordinates and passing them to Create_reber_Byline for straight bars or
 * Create_reber_Bylines for point lists, together with the instance transform. The three methods
 * cover the band below the opening, the band above it and the bars at the opening's sides. Each
 * returns before creating anything if the opening width or band height is under 0.01. The first
 * two read bar spacing and size from the shared TGsGlobal.WStates density state when the
 * TEleSteelBeamWall settings resolve, while the third uses fixed values; chDrawFlag chooses which
 * bar groups are drawn. Selected bars are written into slot arrays on TEleSteelBeamWall, so those
 * slots hold whatever the latest call put there.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Collections.Generic;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //洞口下连系梁
        public void SteelWindowDownForBeamWall(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2, float fBeamWallL, sbyte chDrawFlag = 0, string sPost = "", bool chLeftSideFlag = true)
        {
            // The cast throws if pEle is not a FamilyInstance. The instance's transform is the one
            // every bar below is placed with.
            FamilyInstance beamWallIns = (FamilyInstance)pEle ;
            //设置缺省值
            float m_fDObjFootConsoleSideVertGap = 0.1f;//洞口边到节点边缘距离
            float m_fDObjCeilingConsoleVertGap = 0.06f; //洞口顶边到节点边缘距离
            float m_fSteelHornSteelCPointVertDis = 0.1f;//洞口侧边角筋、角筋弯钩起始点距角筋
            float m_fSteelOutterLayerToEndAnchorPointLen = 0.1f;//侧边加筋距离
            float m_fSteelVertSteelCPointVertDis = 0.1f;//洞口侧边构造钢距构造钢弯钩起始点距
            float m_fWinHorizontalSteelToEdge = 0.37f;//节点边距洞口下水平筋距离

            ///获取其他配筋信息
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(beamWallIns, ref m_fDObjFootConsoleSideVertGap, ref m_fDObjCeilingConsoleVertGap, ref m_fSteelHornSteelCPointVertDis, ref m_fSteelOutterLayerToEndAnchorPointLen, ref m_fSteelVertSteelCPointVertDis, ref m_fWinHorizontalSteelToEdge);

                // The six local defaults above are passed by ref to GetPreBeamWallOtherSize, so
                // any value it writes replaces the default before the geometry below is computed.
                float fWallDeepth = fWallB;//墙厚

                float fZDelta;//锚入的长度
                // With fZ1 0, fZ2 1.0 and an offset of 0.1, fLen is 0.9. The vertical bars below
                // end at fLen + offset - 0.025, which simplifies to fZ2 - fZ1 - 0.025.
                float fLen = fZ2 - fZ1 - m_fSteelVertSteelCPointVertDis;//钢筋长度
                fZDelta = fX2 - fX1;//墙窗口宽度

                // Both guards return before any bar is created. An opening narrower than 0.01, or
                // a band shorter than 0.01 once the offset is removed, produces nothing and leaves
                // the slot arrays as they were.
                if (fZDelta < 0.01f)
                {
                    return;
                }
                if (fLen < 0.01f)
                { return; }
                // xc is the middle of the opening, and the evenly spaced vertical bars are centred
                // on it. fx keeps the band's bottom level for the horizontal bars.
                float xc = 0.5f * (fX1 + fX2);
                float fx = fZ1;

                Autodesk.Revit.DB.Structure.Rebar pB;
                float p5, p3, p21, px1, py1, pz1;
                int nl1, j;
                Transform instTransform = beamWallIns.GetTransform();

                //获取钢筋
                RebarShape pReBarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document,"01");//图形2
                // istep, p and p6 are passed by ref to TransDensity, and both lookups below reuse
                // the same three variables.
                short istep = 2;
                TCell p = null;
                TCell p6 = null;
                p = null;

                //获取连梁竖向钢筋信息
                short nwdens = 200;
                // The defaults (spacing 200, size 8, idno1 3) stay in force unless TransDensity
                // returns true and p is a cell of type 9.
                sbyte type1 = 8;
                sbyte idno1 = 3;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref p, ref p6, ref istep))
                {
                    if (p!=null&&p.GetCellType() == 9)
                    {
                       // The three values are read from the shared
                       // TGsGlobal.WStates.Parameter.Density state right after SizeToStates is
                       // called on the cell, so that call must come first.
                       p.SizeToStates();
                        type1 = TGsGlobal.WStates.Parameter.Density.diameter;
                        nwdens = TGsGlobal.WStates.Parameter.Density.interval;
                        idno1 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
                // Wherever GetSteelDiam's result and the spacing are used, they are scaled by
                // 0.001 to match the coordinates, so a spacing of 200 becomes 0.2.
                float typeLen1 = GetSteelDiam(type1, 3);

                //获取连梁水平钢筋信息
                short nwdens2 = 300;
                sbyte type2 = 8;
                sbyte idno2 = 3;
                // The horizontal-bar lookup repeats the vertical one, with default spacing 300,
                // size 8 and idno2 3.
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref p, ref p6, ref istep))
                {
                    if (p != null && p.GetCellType() == 9)
                    {
                        p.SizeToStates();
                        type2= TGsGlobal.WStates.Parameter.Density.diameter;
                        nwdens2 = TGsGlobal.WStates.Parameter.Density.interval;
                        idno2 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
                float typeLen2= GetSteelDiam(type2, 3);

                //绘制
                float pt1;
                // chDrawFlag 0 draws both groups, 1 draws only the vertical bars and 2 draws only
                // the horizontal bars. Any other value draws nothing in this method.
                if (chDrawFlag == 0 || chDrawFlag == 1)
                {
                    // Counts the centred bars, keeping 0.05 clear at each edge. For a width of 1.0
                    // at spacing 200: 0.9 / 0.2 - 0.001 = 4.499, which truncates to 4. A width of
                    // 0.25 gives 0, so only the edge bars further down are made.
                    nl1 = (int)((fZDelta - 0.1f) / (0.001f * nwdens) - 0.001f);//合法性检查
                    pt1 = 0.5f * (m_fSteelVertSteelCPointVertDis + 0.025f + fLen - 0.025f);
                    Autodesk.Revit.DB.Structure.RebarBarType b = GetRebarBarType(idno1, type1);
                    px1 = m_fSteelVertSteelCPointVertDis + 0.025f;
                    pz1 = fLen + m_fSteelVertSteelCPointVertDis - 0.025f;
                    // py1 is the bar plane 0.03 plus half of each bar's diameter inside the
                    // negative wall face. With a wall of 0.2 and both diameters returned as 8:
                    // -0.1 + 0.03 + 0.004 + 0.004 = -0.062.
                    py1 = -0.5f * fWallDeepth + 0.03f + 0.5f * typeLen2 * 0.001f + 0.5f * typeLen1 * 0.001f;
                    p3 = py1;
                    for (j = 0; j < nl1; j++)
                    {
                        // Positions are spaced evenly about xc. With nl1 4 and spacing 0.2, the
                        // bars fall at xc - 0.3, xc - 0.1, xc + 0.1 and xc + 0.3.
                        p21 = p5 = xc - 0.5f * (nl1 - 1) * 0.001f * nwdens + 0.001f * nwdens * j;

                        // Each position gets a pair of bars mirrored across the wall centre. The
                        // "2d" bar at py1 starts at 0.025, while the "2e" bar at -py1 starts
                        // m_fSteelVertSteelCPointVertDis higher, at px1. Both end at pz1.
                        pB = Create_reber_Byline(instTransform, p21, py1, px1 - m_fSteelVertSteelCPointVertDis, p5, p3, pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "竖向筋", "2d" + sPost);
                        pB = Create_reber_Byline(instTransform, p21, -py1, px1, p5,-p3, pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "竖向筋", "2e" + sPost);
                    }

                    //第一根和最后一根钢筋在最外
                    p21 = p5 = fX1 + 0.05f;
                    // Two further pairs are placed 0.05 inside each opening edge, in addition to
                    // the nl1 centred bars.
                    pB = Create_reber_Byline(instTransform, p21, py1, px1 - m_fSteelVertSteelCPointVertDis, p5, p3, pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "竖向筋", "2d" + sPost);
                    // The left-edge pair is recorded in slots 2 and 3, or in slots 7 and 8 when
                    // chLeftSideFlag is false. These slots are overwritten on every call.
                    if (chLeftSideFlag)
                        TEleSteelBeamWall.m_pVertSteels[2] = pB;
                    else
                        TEleSteelBeamWall.m_pVertSteels[7] = pB;
                    pB = Create_reber_Byline(instTransform, p21, -py1, px1,p5, -p3,  pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "竖向筋", "2e" + sPost);
                    if (chLeftSideFlag)
                        TEleSteelBeamWall.m_pVertSteels[3] = pB;
                    else
                        TEleSteelBeamWall.m_pVertSteels[8] = pB;

                    // The right-edge pair is created but not recorded in a slot.
                    p21 = p5 = fX2 - 0.05f;
                    pB = Create_reber_Byline(instTransform, p21, py1, px1 - m_fSteelVertSteelCPointVertDis, p5, p3, pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "竖向筋", "2d" + sPost);
                    pB = Create_reber_Byline(instTransform, p21,-py1, px1, p5, -p3, pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "竖向筋", "2e" + sPost);

                }

                //水平筋
                if (chDrawFlag == 0 || chDrawFlag == 2)
                {
                    int Num;
                    // Leaves 0.025 clear at the top and at the bottom. With fLen 1.0 this gives
                    // 0.95.
                    float length = fLen - 0.025f - 0.025f;
                    // 0.95 / 0.3 - 0.001 = 3.165, so Num is 3. Because of the 0.001, an exact
                    // multiple of the spacing still rounds down, leaving a remainder greater than
                    // zero.
                    Num = (int)(length / (nwdens2 * 0.001f) - 0.001f);
                    // A length shorter than one spacing, or a negative length, truncates to 0 or
                    // below and is raised to 1 here.
                    if (Num < 1)
                    {
                        Num = 1;
                    }
                    float[] pt = new float[Num + 1];

                    // pt holds the gaps stepped down from the top bar. pt[0] is half of what
                    // remains after Num - 1 full spacings. For length 0.95 that is 0.5 * (0.95 -
                    // 0.6) = 0.175.
                    pt[0] = 0.5f * (length - nwdens2 * 0.001f * (Num - 1));
                    // This branch is reached when Num was raised to 1. For length 0.2: pt[0] =
                    // 0.1, which is at most 0.15, so pt[0] becomes 0.2 and Num becomes 0. One bar
                    // is then placed 0.2 below the top.
                    if (pt[0] <= 0.5f * nwdens2 * 0.001f)
                    {
                        pt[0] *= 2;
                        Num--;
                        for (j = 1; j < Num - 1 + 2; j++) 
                            pt[j] = nwdens2 * 0.001f;
                    }
                    else
                    {
                        // Otherwise the half-remainder is used twice, as the first two gaps. For
                        // length 0.95, pt is 0.175, 0.175, 0.3, 0.3, which sums to the full
                        // length.
                        pt[1] = pt[0];
                        for (j = 2; j < Num - 1 + 2; j++) 
                            pt[j] = nwdens2 * 0.001f;
                    }

                    float ength = 0.0f;
                   pt1 = ength;
                   // The top bar level is fZ1 + fLen + offset - 0.025, which simplifies to fZ2 -
                   // 0.025. The loop below steps down from this level by the pt gaps.
                   pt1 = fx + fLen+m_fSteelVertSteelCPointVertDis - 0.025f;
                    Autodesk.Revit.DB.Structure.RebarBarType b = GetRebarBarType(idno2, type2);
                    py1 = ength - 0.5f * fWallDeepth + 0.03f;
                    pz1 = ength + 0.5f * fWallDeepth - 0.03f;
                    //骨架筋
                    pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, py1, pt1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, py1, pt1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                    pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, pz1, pt1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, pz1, pt1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");

                    // The loop runs Num + 1 times over pt[0] to pt[Num]. In the 0.95 example the
                    // bars fall 0.175, 0.35, 0.65 and 0.95 below the top, so the last one lands at
                    // fZ1 + m_fSteelVertSteelCPointVertDis + 0.025.
                    for (j = 0; j < Num - 1+ 2; j++)
                    {
                        pt1 -= pt[j];
                        pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, py1, pt1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, py1, pt1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                        // j == Num is the final, lowest step. Only its py1-face bar is stored, in
                        // m_pHornSteels[1].
                        if (j == Num - 1 + 2 - 1)//最下边那根钢筋
                            TEleSteelBeamWall.m_pHornSteels[1] = pB;
                        pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, pz1, pt1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, pz1, pt1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                    }
                    // One more py1-face bar is placed at the fixed level 0.025, which is not
                    // offset by fZ1.
                    pt1 = 0.025f;
                    pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, py1, pt1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, py1, pt1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                }
           }

        //洞口上方连系梁
        public void SteelWindowUpForBeamWall(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2, float fBeamWallL, sbyte chDrawFlag = 0, string sPost = "", bool bLeftSideFlag = true)
        {
            // The cast throws if pEle is not a FamilyInstance. The defaults and the
            // GetPreBeamWallOtherSize override work as in the lower-band method.
            FamilyInstance beamWallIns = (FamilyInstance)pEle;
            //设置缺省值
            float m_fDObjFootConsoleSideVertGap = 0.1f;//洞口边到节点边缘距离
            float m_fDObjCeilingConsoleVertGap = 0.06f; //洞口顶边到节点边缘距离
            float m_fSteelHornSteelCPointVertDis = 0.1f;//洞口侧边角筋、角筋弯钩起始点距角筋
            float m_fSteelOutterLayerToEndAnchorPointLen = 0.1f;//侧边加筋距离
            float m_fSteelVertSteelCPointVertDis = 0.1f;//洞口侧边构造钢距构造钢弯钩起始点距
            float m_fWinHorizontalSteelToEdge = 0.37f;//节点边距洞口下水平筋距离

            //获取其他配筋信息
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(beamWallIns, ref m_fDObjFootConsoleSideVertGap, ref m_fDObjCeilingConsoleVertGap, ref m_fSteelHornSteelCPointVertDis, ref m_fSteelOutterLayerToEndAnchorPointLen, ref m_fSteelVertSteelCPointVertDis, ref m_fWinHorizontalSteelToEdge);

                float fWallDeepth = fWallB;//墙厚

                float fZDelta, dz1;//锚入的长度
                // Unlike the lower band, this height is not reduced by the hook offset.
                float fLen = fZ2 - fZ1;//钢筋长度
                fZDelta = fX2 - fX1;//墙窗口宽度

                // The same two guards apply: a span under 0.01 returns with no bars created.
                if (fZDelta < 0.01f)
                {
                    return;
                }
                if (fLen < 0.01f)
                { return; }
                float xc = 0.5f * (fX1 + fX2);
                Autodesk.Revit.DB.Structure.Rebar pB;
                float p21, px1, py1, pz1;
                int nl1, j;
                Transform instTransform = beamWallIns.GetTransform();

                //获取钢筋
                RebarShape pReBarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document,"01");//图形2
                short istep = 2;
                TCell p = null;
                TCell p6 = null;
                p = null;

                //获取连梁竖向钢筋信息
                short nwdens = 200;
                // The vertical and horizontal lookups below match the lower-band method, with
                // defaults of 200/8/3 and 300/8/3.
                sbyte type1 = 8;
                sbyte idno1 = 3;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref p, ref p6, ref istep))
                {
                    if (p != null && p.GetCellType() == 9)
                    {
                        p.SizeToStates();
                        type1 = TGsGlobal.WStates.Parameter.Density.diameter;
                        nwdens = TGsGlobal.WStates.Parameter.Density.interval;
                        idno1 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
                float typeLen1 = GetSteelDiam(type1, 3);

                //获取连梁水平钢筋信息
                short nwdens2 = 300;
                sbyte type2 = 8;
                sbyte idno2 = 3;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref p, ref p6, ref istep))
                {
                    if (p != null && p.GetCellType() == 9)
                    {
                        p.SizeToStates();
                        type2 = TGsGlobal.WStates.Parameter.Density.diameter;
                        nwdens2 = TGsGlobal.WStates.Parameter.Density.interval;
                        idno2 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
                float typeLen2 = GetSteelDiam(type2, 3);

                //绘制
                if (chDrawFlag == 0 || chDrawFlag == 1 || chDrawFlag == 3)
                {
                    // Uses the same count as the lower band: 0.05 clear at each edge, truncated. A
                    // width of 1.0 at spacing 200 gives 4.
                    nl1 = (int)((fZDelta - 0.1f) / (0.001f * nwdens) - 0.001f);//合法性检查
                    double six = 0f, sixt = six, siy = six, y7 = six;
                    List<XYZ> pPoints = new List<XYZ>();
                    Autodesk.Revit.DB.Structure.RebarBarType b = GetRebarBarType(idno1, type1);
                    // The vertical bars start 0.025 above the band bottom fZ1, as an absolute
                    // level.
                    px1 = fZ1 + 0.025f;
                    string scPost = "2f" + sPost;
                    // dz1 is the negative-face bar plane, derived as in the lower band. With a
                    // wall of 0.2 and both diameters returned as 8, it is -0.062.
                    dz1=  - 0.5f * fWallDeepth + 0.03f + 0.5f * typeLen2 * 0.001f + 0.5f * typeLen1 * 0.001f;
                    py1 = dz1;
                    for (j = 0; j < nl1; j++)
                    {
                        p21 = xc - 0.5f * (nl1 - 1) * 0.001f * nwdens + 0.001f * nwdens * j;
                        // Each bar is a four-point path in the values passed to UserToDevice. It
                        // rises to fZ2 - 0.07, shifts 0.035 toward the wall centre by fZ2 + 0.03,
                        // then runs straight up 0.17 more.
                        UserToDevice(p21, dz1, ref sixt,ref y7);
                        UserToDevice(px1, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        UserToDevice( fZ2 - 0.07f, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        UserToDevice(p21, dz1 + 0.035f, ref sixt, ref y7);
                        UserToDevice(fZ2 + 0.03f, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        UserToDevice(fZ2 + 0.03f+0.17f, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        // Under flag 3 the two faces are tagged "2a" and "2b". Otherwise both use
                        // "2f" plus sPost.
                        if (chDrawFlag == 3) scPost = "2a";
                        pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", scPost);
                        // The point list is cleared after each bar so that the next path starts
                        // empty.
                        pPoints.Clear();
                        // The mirrored bar uses -dz1 and -(dz1 + 0.035), so its shift is also
                        // toward the wall centre.
                        UserToDevice(p21, - dz1, ref sixt, ref y7);
                        // Under flag 3 the mirrored face starts m_fSteelVertSteelCPointVertDis
                        // higher than px1.
                        if(chDrawFlag == 3)
                        UserToDevice(px1+m_fSteelVertSteelCPointVertDis, ref siy);
                        else
                        UserToDevice(px1, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        UserToDevice(fZ2 - 0.07f, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        UserToDevice(p21, -(dz1+0.035f), ref sixt, ref y7);
                        UserToDevice(fZ2 + 0.03f, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        UserToDevice(fZ2 + 0.03f + 0.17f, ref siy);
                        pPoints.Add(new XYZ(sixt, y7, siy));
                        if (chDrawFlag == 3) scPost = "2b";
                        pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", scPost);
                        pPoints.Clear();
                        // Only the mirrored-face bar of the last centred position is stored: slot
                        // 4, or slot 9 when bLeftSideFlag is false.
                        if (j == nl1 - 1)
                        {
                            if (bLeftSideFlag)
                                TEleSteelBeamWall.m_pVertSteels[4] = pB;
                            else
                                TEleSteelBeamWall.m_pVertSteels[9] = pB;
                        }
                    }
                    //第一根和最后一根钢筋在最外
                    p21 = fX1 + 0.05f;
                    // The bars 0.05 inside each edge follow the same four-point paths as the
                    // centred bars. Neither edge pair is stored in a slot here.
                    UserToDevice(p21, dz1, ref sixt, ref y7);
                    UserToDevice(px1, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 - 0.07f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(p21, dz1 + 0.035f, ref sixt, ref y7);
                    UserToDevice(fZ2 + 0.03f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 + 0.03f + 0.17f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    if (chDrawFlag == 3) scPost = "2a";
                    pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", scPost);
                    pPoints.Clear();
                    UserToDevice(p21, -dz1, ref sixt, ref y7);
                    if (chDrawFlag == 3)
                        UserToDevice(px1 + m_fSteelVertSteelCPointVertDis, ref siy);
                    else
                        UserToDevice(px1, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 - 0.07f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(p21, -(dz1 + 0.035f), ref sixt, ref y7);
                    UserToDevice(fZ2 + 0.03f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 + 0.03f + 0.17f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    if (chDrawFlag == 3) scPost = "2b";
                    pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", scPost);
                    pPoints.Clear();

                    // At the right edge, p21 is fX2 - 0.05.
                    p21 = fX2 - 0.05f;
                    UserToDevice(p21, dz1, ref sixt, ref y7);
                    UserToDevice(px1, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 - 0.07f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(p21, dz1+0.035f, ref sixt, ref y7);
                    UserToDevice(fZ2 + 0.03f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 + 0.03f + 0.17f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    if (chDrawFlag == 3) scPost = "2a";
                    pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", scPost);
                    pPoints.Clear();
                    UserToDevice(p21, -dz1, ref sixt, ref y7);
                    if (chDrawFlag == 3)
                        UserToDevice(px1 + m_fSteelVertSteelCPointVertDis, ref siy);
                    else
                        UserToDevice(px1, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 - 0.07f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(p21, -(dz1 + 0.035f), ref sixt, ref y7);
                    UserToDevice(fZ2 + 0.03f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    UserToDevice(fZ2 + 0.03f + 0.17f, ref siy);
                    pPoints.Add(new XYZ(sixt, y7, siy));
                    if (chDrawFlag == 3) scPost = "2b";
                    pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", scPost);
                    pPoints.Clear();

                }


                //水平筋
                if (chDrawFlag == 0 || chDrawFlag == 2)
                {
                    int Num;
                    // Keeps 0.04 clear at the top and 0.025 at the bottom. The same gap scheme as
                    // the lower band then splits this length.
                    float length = fLen - 0.04f - 0.025f;
                    Num = (int)(length / (nwdens2 * 0.001f) - 0.001f);
                    if (Num < 1)
                    {
                        Num = 1;
                    }
                    float[] pt = new float[Num + 1];

                    // For fLen 1.0 the length is 0.935, so Num = 3 and pt[0] = 0.5 * (0.935 - 0.6)
                    // = 0.1675. The gaps are 0.1675, 0.1675, 0.3, 0.3.
                    pt[0] = 0.5f * (length - nwdens2 * 0.001f * (Num - 1));
                    if (pt[0] <= 0.5f * nwdens2 * 0.001f)
                    {
                        pt[0] *= 2;
                        Num--;
                        for (j = 1; j < Num - 1 + 2; j++)
                            pt[j] = nwdens2 * 0.001f;
                    }
                    else
                    {
                        pt[1] = pt[0];
                        for (j = 2; j < Num - 1 + 2; j++)
                            pt[j] = nwdens2 * 0.001f;
                    }

                    float ength = 0.0f;
                    px1 = ength;
                    // The top horizontal level is fZ2 - 0.04, and each loop step moves down from
                    // it by the next gap.
                    px1 = fZ2-0.04f;
                    Autodesk.Revit.DB.Structure.RebarBarType b = GetRebarBarType(idno2, type2);
                    py1 = ength - 0.5f * fWallDeepth + 0.03f;
                    pz1 = ength + 0.5f * fWallDeepth - 0.03f;
                    //骨架筋
                    pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, py1, px1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, py1, px1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                    pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, pz1, px1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, pz1, px1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                    // After Num + 1 steps, the lowest bar sits length below the top, at fZ1 +
                    // 0.025.
                    for (j = 0; j < Num - 1 + 2; j++)
                    {
                        px1 -= pt[j];
                        pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, py1, px1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, py1, px1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                        // The py1-face bar at the lowest level is stored in m_pHornSteels[5].
                        if (j == Num - 1 + 2 - 1)//最下边那根钢筋
                            TEleSteelBeamWall.m_pHornSteels[5] = pB;
                        pB = Create_reber_Byline(instTransform, -0.5f * fBeamWallL - TEleSteelBeamWall.m_fLeftRightLen, pz1, px1, 0.5f * fBeamWallL + TEleSteelBeamWall.m_fLeftRightLen, pz1, px1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b, null, null, "水平分布筋", "2c");
                    }
                }
        }

        //洞口侧边构造钢
        public void SteelWindowUpSpanForBeamWall(Element pEle, float fZ1, float fZ2, float fX1, float fX2,float fY1,float fY2,float fWallB ,string sPost = "",bool bLeftFlag=true)
        {
            // The cast throws if pEle is not a FamilyInstance. This method has no draw flag and
            // always builds both bar groups.
            FamilyInstance beamWallIns = (FamilyInstance)pEle;
            float fZDelta, dzN, dz1;//锚入的长度
            // fZ1 to fZ2 is the band's height, fX1 to fX2 the width along the opening, and fY1 to
            // fY2 the reach along the second axis. Each span must be at least 0.01.
            float fLen = fZ2 - fZ1;//钢筋长度
             fZDelta = fX2 - fX1;//墙窗口宽度

            if (fZDelta < 0.01f)
            {
                return;
            }
            if (fLen < 0.01f)
            { return; }
            if (fY2 - fY1 < 0.01f)
            { return; }

            float xc = 0.5f * (fX1 + fX2);
            Autodesk.Revit.DB.Structure.Rebar pB;
            float p5, p21, px1, py1, pz1;
            int nl1, j;
            Transform instTransform = beamWallIns.GetTransform();

            //获取钢筋
            RebarShape pReBarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document,"01");//图形2
            // Fixed values are used here with no density lookup: spacing 100, size 8 for the bent
            // bars, and spacing 200, size 6 for the horizontal bars.
            short nwdens = 100;
            sbyte type1 = 8;
            sbyte idno1 = 3;
        
                float typeLen1 = GetSteelDiam(type1, 3);

            //获取连梁水平钢筋信息
            short nwdens2 = 200;
            sbyte type2 = 6;
            sbyte idno2 = 3;
            float typeLen2 = GetSteelDiam(type2, 3);

            //绘制

                nl1 = (int)((fZDelta - 0.1f) / (0.001f * nwdens) - 0.001f);//合法性检查
                // nl1 uses the spacing of 100. A width of 0.6 gives 0.5 / 0.1 - 0.001 = 4.999,
                // which truncates to 4 bars, at xc ± 0.05 and xc ± 0.15.
                double six=0, siy = six, y7 = six;
                List<XYZ> pPoints = new List<XYZ>();
                Autodesk.Revit.DB.Structure.RebarBarType b = GetRebarBarType(idno1, type1);
                // The bent bars start 0.025 past fY1 and turn at py1, which is 0.05 short of fY2.
                px1 = fY1 + 0.025f;
                dzN = 0.015f;//上下层钢筋的距离除二
            // dz1 is the upper bar level and pz1 the lower one, each dzN plus half a diameter
            // inside the band. With fZ1 0, fZ2 0.3 and a diameter of 8: dz1 = 0.281 and pz1 =
            // 0.019.
            dz1 = fZ2 - dzN - 0.5f * typeLen1 * 0.001f;

            pz1 = fZ1 + dzN + 0.5f * typeLen1 * 0.001f;
            py1 = fY2 - 0.05f;
                for (j = 0; j < nl1; j++)
                {
                    p21 = p5 = xc - 0.5f * (nl1 - 1) * 0.001f * nwdens + 0.001f * nwdens * j;
                    UserToDevice(p5, px1, ref six, ref y7);
                //从楼面起始，要求距离 大于30mm
                if ((dz1 - (fZ1 + 35 * 0.001f)) >= 0.03f)
                {
                    // A low starting point is added only if at least 0.03 remains between it and
                    // dz1. In the example, 0.281 - 0.035 = 0.246 qualifies. With fZ2 at 0.08, dz1
                    // is 0.061, the gap is 0.026, and the path keeps only three points.
                    UserToDevice(fZ1 + 35 * 0.001f, ref siy);
                    pPoints.Add(new XYZ(six, y7, siy));
                }
                UserToDevice(dz1, ref siy);
                pPoints.Add(new XYZ(six, y7, siy));
                // The path then runs along the second axis to py1 at level dz1, and finally rises
                // 0.2.
                UserToDevice(p21, py1, ref six, ref y7);
                pPoints.Add(new XYZ(six, y7, siy));
                UserToDevice(dz1 + 0.2f, ref siy);
                pPoints.Add(new XYZ(six, y7, siy));
                pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", "3a");
                pPoints.Clear();
                // Each position also gets a straight "3b" bar at the lower level pz1, from px1 to
                // py1.
                pB = Create_reber_Byline(instTransform, p21, px1, pz1, p21, py1, pz1, pEle, instTransform.BasisX, m_activeUIDocument.Document, pReBarShape, b, null, null, "垂直分布筋", "3b");
                }
                //第一根和最后一根钢筋在最外
                p21 = p5 = fX1 + 0.05f;
                // The edge bars 0.05 inside fX1 and fX2 repeat the same two shapes, and all four
                // are stored.
                UserToDevice(p5, px1, ref six, ref y7);
                //从楼面起始，要求距离 大于30mm
                if ((dz1 - (fZ1 + 35 * 0.001f)) >= 0.03f)
                {
                    UserToDevice(fZ1 + 35 * 0.001f, ref siy);
                    pPoints.Add(new XYZ(six, y7, siy));
                }
                UserToDevice(dz1, ref siy);
                pPoints.Add(new XYZ(six, y7, siy));
                UserToDevice(p21, py1, ref six, ref y7);
                pPoints.Add(new XYZ(six, y7, siy));
                UserToDevice(dz1 + 0.2f, ref siy);
                pPoints.Add(new XYZ(six, y7, siy));
                pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", "3a");
                pPoints.Clear();
                // The slots depend on bLeftFlag: 0/1/4/5 for
                // left and 6/7/10/11 for right.
                if (bLeftFlag)
                    TEleSteelBeamWall.m_pUpSpanSteels[0] = pB;
                else
                    TEleSteelBeamWall.m_pUpSpanSteels[6] = pB;
                pB = Create_reber_Byline(instTransform, p21, px1, pz1, p21, py1, pz1, pEle, instTransform.BasisX, m_activeUIDocument.Document, pReBarShape, b, null, null, "垂直分布筋", "3b");//立向筋
                if (bLeftFlag)
                    TEleSteelBeamWall.m_pUpSpanSteels[1] = pB;
                else
                    TEleSteelBeamWall.m_pUpSpanSteels[7] = pB;


                p21 = p5 = fX2 - 0.05f;
                UserToDevice(p5, px1, ref six, ref y7);
                //从楼面起始，要求距离 大于30mm
                if ((dz1 - (fZ1 + 35 * 0.001f)) >= 0.03f)
                {
                    UserToDevice(fZ1 + 35 * 0.001f, ref siy);
                    pPoints.Add(new XYZ(six, y7, siy));
                }
                UserToDevice(dz1, ref siy);
                pPoints.Add(new XYZ(six, y7, siy));
                UserToDevice(p21, py1, ref six, ref y7);
                pPoints.Add(new XYZ(six, y7, siy));
                UserToDevice(dz1 + 0.2f, ref siy);
                pPoints.Add(new XYZ(six, y7, siy));
                pB = Create_reber_Bylines(instTransform, pPoints, pEle, m_activeUIDocument.Document, b, "垂直分布筋", "3a");
                pPoints.Clear();
                if (bLeftFlag)
                    TEleSteelBeamWall.m_pUpSpanSteels[4] = pB;
                else
                    TEleSteelBeamWall.m_pUpSpanSteels[10] = pB;
                pB = Create_reber_Byline(instTransform, p21, px1, pz1, p21, py1, pz1, pEle, instTransform.BasisX, m_activeUIDocument.Document, pReBarShape, b, null, null, "垂直分布筋", "3b");//立向筋
                if (bLeftFlag)
                    TEleSteelBeamWall.m_pUpSpanSteels[5] = pB;
                else
                    TEleSteelBeamWall.m_pUpSpanSteels[11] = pB;
                                                                                                         


            //水平筋
                int Num;
                // The horizontal bars fill the reach less fWallB and 0.05 at each end. With fY1 0,
                // fY2 1.0 and fWallB 0.2, the length is 0.7. At spacing 0.2, Num = 3 and the gaps
                // are 0.15, 0.15, 0.2, 0.2.
                float length = fY2-fY1 - fWallB-0.05f - 0.05f;
                Num = (int)(length / (nwdens2 * 0.001f) - 0.001f);
                if (Num < 1)
                {
                    Num = 1;
                }
                float[] pt = new float[Num + 1];

                pt[0] = 0.5f * (length - nwdens2 * 0.001f * (Num - 1));
                if (pt[0] <= 0.5f * nwdens2 * 0.001f)
                {
                    pt[0] *= 2;
                    Num--;
                    for (j = 1; j < Num - 1 + 2; j++)
                        pt[j] = nwdens2 * 0.001f;
                }
                else
                {
                    pt[1] = pt[0];
                    for (j = 2; j < Num - 1 + 2; j++)
                        pt[j] = nwdens2 * 0.001f;
                }

                //钢筋的位置
                dz1 = fZ2 - dzN - typeLen1 * 0.001f - 0.5f * typeLen2 * 0.001f;
            pz1 = fZ1 + dzN + typeLen1 * 0.001f + 0.5f * typeLen2 * 0.001f;

                Autodesk.Revit.DB.Structure.RebarBarType b1 = GetRebarBarType(idno2, type2);
            py1 = fY1 + 0.05f;
            // The horizontal bars start at fY2 - fWallB - 0.05 and step toward fY1 by the pt gaps.
            py1 = fY2 - fWallB - 0.05f;
            // Each horizontal bar runs along the opening width, from 0.025 inside fX1 to 0.025
            // inside fX2.
            px1 = fX1 + 0.025f;
            p21 = fX2 - 0.025f;
            // The first pair, at the starting level, is not stored in a slot.
            pB = Create_reber_Byline(instTransform, px1, py1, pz1, p21, py1, pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b1, null, null, "水平分布筋", "3d" + sPost);
                pB = Create_reber_Byline(instTransform, px1, py1, dz1, p21, py1, dz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b1, null, null, "水平分布筋", "3c" + sPost);
                float huiju = (length - (nl1 - 1) * 0.001f * nwdens) / 2;
                // Each step places a lower "3d" bar and an upper "3c" bar. The pair from the first
                // step, j == 0, goes into slots 3 and 2, or into 9 and 8 when bLeftFlag is false.
                for (j = 0; j < Num - 1 + 2; j++)
                {
                    py1 -= pt[j];

                    pB = Create_reber_Byline(instTransform, px1, py1, pz1, p21, py1, pz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b1, null, null, "水平分布筋", "3d" + sPost);
                    if (j == 0)//最左
                    {
                        if (bLeftFlag)
                            TEleSteelBeamWall.m_pUpSpanSteels[3] = pB;
                        else
                            TEleSteelBeamWall.m_pUpSpanSteels[9] = pB;

                    }
                    pB = Create_reber_Byline(instTransform, px1, py1, dz1, p21, py1, dz1, pEle, instTransform.BasisY, m_activeUIDocument.Document, pReBarShape, b1, null, null, "水平分布筋", "3c" + sPost);
                    if (j == 0)//最左
                        {
                            if (bLeftFlag)
                                TEleSteelBeamWall.m_pUpSpanSteels[2] = pB;
                            else
                                TEleSteelBeamWall.m_pUpSpanSteels[8] = pB;
                        }
                }
        }
    }
}
