/*
 * Builds a section view of one element over its upper window-span region when it has two holes,
 * then marks chains of intervals in that view with MarkInter. Sizes for the wall, both holes and
 * both window-span sets are read through TGsGlobal.States.GraphGroup getters. The holes are then
 * ordered so that the first has the smaller down-distance plus height. An origin and symmetric
 * half-extents are derived from those sizes and passed through UserToDevice to form the box that
 * FormPartSectView turns into a view. That view sits on the shared canvas while the MarkInter
 * calls run, and the reference is cleared before returning true.
 */
namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Returns false without creating anything when the element's runtime type is not exactly
        /// FamilyInstance, or when the basic wall size cannot be read. Otherwise it creates one
        /// section view labelled with iSectNo and returns true.
        /// </summary>
        public bool DrawBeamWallUpWindowSpanViewForTwoHole(Autodesk.Revit.DB.Element pEle, int iSectNo)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
                return false;

            Autodesk.Revit.DB.FamilyInstance pInstance = (Autodesk.Revit.DB.FamilyInstance)pEle;

            //尺寸信息
            float dWidth = 0, dHeight, dLength;
            dLength = dHeight = dWidth = 0;
            // The three dimensions are zeroed first, so a getter that leaves them untouched still
            // yields defined values. A false result aborts before any view is made.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInstance, ref dWidth, ref dHeight, ref dLength))
            {
                return false;
            }
            //过梁尺寸
            float dGYK2_L = 0.100f;
            float dGYK2_H = 0.060f;
            float dGYK2_L2 = 0.100f;
            float dGYK2_H2 = 0.100f;
            float dGYK2_H3 = 0.100f;
            float dGYK2_CtcLen = 0.370f;
            // The initial values are defaults that remain in effect if the getter does not
            // overwrite them.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pInstance, ref dGYK2_L, ref dGYK2_H, ref dGYK2_L2, ref dGYK2_H2, ref dGYK2_H3, ref dGYK2_CtcLen);

            //预留孔尺寸1
            float dPreHoleHeight = 0, dPreHoleWidth, dPreHoleLenCtcToFaceDown, dPreHoleLenCtcToFaceUp;
            dPreHoleLenCtcToFaceUp = dPreHoleLenCtcToFaceDown = dPreHoleWidth = dPreHoleHeight = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInstance, ref dPreHoleHeight, ref dPreHoleWidth, ref dPreHoleLenCtcToFaceDown, ref dPreHoleLenCtcToFaceUp);
            //预留孔尺寸2
            float dPreHoleHeight2 = 0, dPreHoleWidth2, dPreHoleLenCtcToFaceDown2, dPreHoleLenCtcToFaceUp2;
            dPreHoleLenCtcToFaceUp2 = dPreHoleLenCtcToFaceDown2 = dPreHoleWidth2 = dPreHoleHeight2 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pInstance, ref dPreHoleHeight2, ref dPreHoleWidth2, ref dPreHoleLenCtcToFaceDown2, ref dPreHoleLenCtcToFaceUp2);

            //窗间墙尺寸1
            float dWallSpaceHeight = 0.065f, dWallSpaceLenCtcToFaceDown = 0.150f, dWallSpaceWidth = 0.260f, dWallSpaceLenCtcToCenter = 0.170f;
            //窗间墙尺寸2
            float dWallSpaceHeight2 = 0.065f, dWallSpaceLenCtcToFaceDown2 = 0.150f, dWallSpaceWidth2 = 0.260f, dWallSpaceLenCtcToCenter2 = 0.170f;

            bool bHasFindWallSpaceInfo = false, bHasFindSecondWallSpace = false;
            //窗间墙尺寸
            bHasFindWallSpaceInfo = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pInstance, ref dWallSpaceHeight, ref dWallSpaceLenCtcToFaceDown, ref dWallSpaceWidth, ref dWallSpaceLenCtcToCenter);
            if (bHasFindWallSpaceInfo)
            {
                dWallSpaceHeight2 = dWallSpaceHeight;
                dWallSpaceLenCtcToFaceDown2 = dWallSpaceLenCtcToFaceDown;
                dWallSpaceWidth2 = dWallSpaceWidth;
                dWallSpaceLenCtcToCenter2 = dWallSpaceLenCtcToCenter;
                bHasFindSecondWallSpace = bHasFindWallSpaceInfo;
            }
            //窗间墙尺寸1
            if (!bHasFindWallSpaceInfo)
            {
                // Only when the combined record is missing does the code try separate first and
                // second records, each with its own found flag.
                bHasFindWallSpaceInfo = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pInstance, ref dWallSpaceHeight, ref dWallSpaceLenCtcToFaceDown, ref dWallSpaceWidth, ref dWallSpaceLenCtcToCenter);
                //窗间墙尺寸2
                bHasFindSecondWallSpace = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pInstance, ref dWallSpaceHeight2, ref dWallSpaceLenCtcToFaceDown2, ref dWallSpaceWidth2, ref dWallSpaceLenCtcToCenter2);
            }

            //找到第一个，第二个：比大小换
            if (dPreHoleLenCtcToFaceDown + dPreHoleHeight > dPreHoleLenCtcToFaceDown2 + dPreHoleHeight2)
            {
                float dTempHeight, dTempLen, dTempLen2, dTemp1, dTemp2, dTemp3, dTemp4;
                dTempHeight = dPreHoleHeight;
                dPreHoleHeight = dPreHoleHeight2;
                dPreHoleHeight2 = dTempHeight;

                dTempLen = dPreHoleLenCtcToFaceDown;
                dPreHoleLenCtcToFaceDown = dPreHoleLenCtcToFaceDown2;
                dPreHoleLenCtcToFaceDown2 = dTempLen;

                dTempLen2 = dPreHoleWidth;
                dPreHoleWidth = dPreHoleWidth2;
                dPreHoleWidth2 = dTempLen2;

                dTemp1 = dPreHoleLenCtcToFaceUp;
                dPreHoleLenCtcToFaceUp = dPreHoleLenCtcToFaceUp2;
                dPreHoleLenCtcToFaceUp2 = dTemp1;

                dTemp2 = dWallSpaceHeight;
                dWallSpaceHeight = dWallSpaceHeight2;
                dWallSpaceHeight2 = dTemp2;
                dTemp3 = dWallSpaceLenCtcToFaceDown;
                dWallSpaceLenCtcToFaceDown = dWallSpaceLenCtcToFaceDown2;
                dWallSpaceLenCtcToFaceDown2 = dTemp3;
                dTemp4 = dWallSpaceWidth;
                dWallSpaceWidth = dWallSpaceWidth2;
                dWallSpaceWidth2 = dTemp4;
                dTemp1 = dWallSpaceLenCtcToCenter;
                dWallSpaceLenCtcToCenter = dWallSpaceLenCtcToCenter2;
                dWallSpaceLenCtcToCenter2 = dTemp1;

                bool bTemp = bHasFindWallSpaceInfo;
                bHasFindWallSpaceInfo = bHasFindSecondWallSpace;
                bHasFindSecondWallSpace = bTemp;
            }

            //截图
            string strTempSectNo = "";
            // The proportion must be set here because deltaRate below reads it. With 20, deltaRate
            // is 0.001 * 20 = 0.02, and every 6 * deltaRate offset becomes 0.12.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strTempSectNo = iSectNo.ToString();
            Autodesk.Revit.DB.BoundingBoxXYZ boundingbox = new Autodesk.Revit.DB.BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform myTransform = pInstance.GetTransform();
            Autodesk.Revit.DB.Transform identity = Autodesk.Revit.DB.Transform.Identity;
            // The box keeps the instance's X axis and negates both Y and Z. Flipping two axes
            // preserves a right-handed frame.
            identity.BasisX = new Autodesk.Revit.DB.XYZ(myTransform.BasisX.X, myTransform.BasisX.Y, myTransform.BasisX.Z);
            identity.BasisZ = new Autodesk.Revit.DB.XYZ(-myTransform.BasisZ.X, -myTransform.BasisZ.Y, -myTransform.BasisZ.Z);
            identity.BasisY = new Autodesk.Revit.DB.XYZ(-myTransform.BasisY.X, -myTransform.BasisY.Y, -myTransform.BasisY.Z);
            //左下原点
            float dOrginX, dOrginY;
            dOrginX = dOrginY = 0;
            // The horizontal origin sits half a window-span width to one side. The first set is
            // used when found, otherwise the second; with neither, it stays 0.
            if (bHasFindWallSpaceInfo)
            {
                dOrginY = -0.5f * dWallSpaceWidth;
            }
            else if (bHasFindSecondWallSpace)
            {
                dOrginY = -0.5f * dWallSpaceWidth2;
            }
            float dOrginZ;
            if (bHasFindWallSpaceInfo)
            {
                // The height origin is hole width plus up-distance plus half the window-span
                // down-distance, taken from whichever set is found. It is later reused as fBottom
                // for every mark.
                dOrginZ = dPreHoleWidth + dPreHoleLenCtcToFaceUp + 0.5f * dWallSpaceLenCtcToFaceDown;
            }
            else
            {
                dOrginZ = dPreHoleWidth2 + dPreHoleLenCtcToFaceUp2 + 0.5f * dWallSpaceLenCtcToFaceDown2;
            }

            double dDeviceOrgin = 0;
            Autodesk.Revit.DB.XYZ uOrgin;
            double dDevX, dDevY, dDevZ;
            dDevZ = dDevY = dDevX = dDeviceOrgin;  //这是在缩放前设备坐标系里为图元建立的坐标系左下点IO
            //把左下点转到设备坐标系里
            UserToDevice(dOrginX, dOrginY, ref dDevX, ref dDevY);
            UserToDevice(dOrginZ, ref dDevZ);
            uOrgin = new Autodesk.Revit.DB.XYZ(dDevX, dDevY, dDevZ);
            //字符旋转模型的坐标系
            if (myTransform != null)
                uOrgin = myTransform.OfPoint(uOrgin);
            identity.Origin = uOrgin;

            boundingbox.Transform = identity;

            float deltaRate = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            //截图范围
            float dBHScale = TEleSteelBeamWall.m_fLeftRightLen;
            if (dBHScale < TEleSteelBeamWall.m_fBottomStretchLen)
                dBHScale = TEleSteelBeamWall.m_fBottomStretchLen;
            if (bHasFindWallSpaceInfo)
            {
                // Half-extents are half the length plus margin plus 8 * deltaRate, half the width
                // plus half the window-span width plus 6 * deltaRate, and half the window-span
                // down-distance. Min and Max are their negatives and positives, centred on the
                // origin.
                UserToDevice(0.5f * dLength + dBHScale + 8 * deltaRate, 0.5f * dWidth + 0.5f * dWallSpaceWidth + 6 * deltaRate, ref dDevX, ref dDevY);
                UserToDevice(0.5f * dWallSpaceLenCtcToFaceDown, ref dDevZ);
            }
            else
            {
                UserToDevice(0.5f * dLength + dBHScale + 8 * deltaRate, 0.5f * dWidth + 0.5f * dWallSpaceWidth2 + 6 * deltaRate, ref dDevX, ref dDevY);
                UserToDevice(0.5f * dWallSpaceLenCtcToFaceDown2, ref dDevZ);
            }
            boundingbox.Min = new Autodesk.Revit.DB.XYZ(-dDevX, -dDevY, -dDevZ);
            boundingbox.Max = new Autodesk.Revit.DB.XYZ(dDevX, dDevY, dDevZ);

            //创建剖视图
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strTempSectNo, boundingbox);
            //截到的图赋值
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // The new view is switched to wireframe, and its description is set to "n-n" for
            // section n when that parameter exists.
            pView.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.Wireframe;
            Autodesk.Revit.DB.Parameter pParam = pView.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.VIEW_DESCRIPTION);
            if (pParam != null)
                pParam.Set(iSectNo.ToString() + "-" + iSectNo.ToString());

            //墙剖面
            SetSteelShowInView(pEle, pView, false);
            //主筋
            short iMainSize = 100; GetSteelDiam(8, 3);
            //过梁筋
            short iGYSize = 200; GetSteelDiam(6, 3);
            // Each MarkInter call takes a start and end point as the first six values. The next
            // six repeat them shifted by 6 * deltaRate along one axis, and the direction of that
            // shift differs between the groups below.
            float fLeft, fRight, fBottom, fDownLen, fTop;
            //左边窗间墙钢筋
            fLeft = 0.5f * dLength + deltaRate + TEleSteelBeamWall.m_fLeftRightLen;
            fRight = -0.5f * dWidth;
            fBottom = dOrginZ;
            fDownLen = fLeft;
            fTop = 0.5f * dWidth;
            // The first left-side interval spans the full width, from -0.5 * width to +0.5 *
            // width, with the copy shifted positively.
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft + 6 * deltaRate, fRight, fBottom, fDownLen + 6 * deltaRate, fTop, fBottom);
            //右边窗间墙钢筋
            fLeft = -(0.5f * dLength + deltaRate + TEleSteelBeamWall.m_fLeftRightLen);
            fBottom = dOrginZ;
            fDownLen = fLeft;
            fRight = -0.5f * dWidth;
            fTop = -0.5f * dWidth + 0.03f;
            // On the other side, the width is split into three intervals: a 0.03 strip, the
            // middle, and another 0.03 strip. For a width of 0.2 these are 0.03, 0.14 and 0.03.
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft - 6 * deltaRate, fRight, fBottom, fDownLen - 6 * deltaRate, fTop, fBottom);
            fRight = fTop;
            fTop = 0.5f * dWidth - 0.03f;
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft - 6 * deltaRate, fRight, fBottom, fDownLen - 6 * deltaRate, fTop, fBottom);
            fRight = fTop;
            fTop = 0.5f * dWidth;
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft - 6 * deltaRate, fRight, fBottom, fDownLen - 6 * deltaRate, fTop, fBottom);
            //过梁筋
            //左头
            fLeft = -0.5f * dLength + dPreHoleHeight - dWallSpaceLenCtcToCenter - deltaRate;
            fDownLen = fLeft;
            int iGy_SigleLen_Count;
            float fGyK_MainLen;//过梁钢筋长度

            if (bHasFindWallSpaceInfo)
            {
                fGyK_MainLen = dWallSpaceWidth - 0.050f - 0.050f;
            }
            else
            {
                fGyK_MainLen = dWallSpaceWidth2 - 0.050f - 0.050f;
            }
            // This counts how many 0.2 spacings fit in the width minus two 0.05 covers, with a
            // floor of 1. For width 0.66 the usable span is 0.56, 0.56 / 0.2 - 0.001 gives 2, and
            // the array holds 3 entries.
            iGy_SigleLen_Count = (int)((fGyK_MainLen) / (iGYSize * 0.001f) - 0.001f);//过梁下侧中间钢筋的剩余次数
            if (iGy_SigleLen_Count < 1)
                iGy_SigleLen_Count = 1;
            float[] fGyLen = new float[iGy_SigleLen_Count + 1];
            //第一个间隔距离
            fGyLen[0] = 0.5f * (fGyK_MainLen - (iGYSize * 0.001f * (iGy_SigleLen_Count - 1)));
            // The leftover is split into two equal end spacings. If each would be at most half a
            // spacing, they merge into one and the count drops. For width 0.26, the usable span of
            // 0.16 yields count 1 and an end of 0.08, so it doubles to a single 0.16 interval. For
            // width 0.66 the ends are 0.18, giving 0.18, 0.18 and 0.2, which sum to 0.56.
            if (fGyLen[0] <= 0.5f * iGYSize * 0.001f)//第一个与第二个且间合并
            {
                fGyLen[0] *= 2;
                iGy_SigleLen_Count--;

                for (int i = 1; i < (iGy_SigleLen_Count - 1 + 2); i++)
                {
                    fGyLen[i] = iGYSize * 0.001f;
                }
            }
            else
            {
                fGyLen[1] = fGyLen[0];
                for (int i = 2; i < (iGy_SigleLen_Count - 1 + 2); i++)
                {
                    fGyLen[i] = iGYSize * 0.001f;
                }
            }

            fRight = -0.5f * dWidth;//第二侧
            fTop = -0.5f * dWidth - 0.05f;
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft - 6 * deltaRate, fRight, fBottom, fDownLen - 6 * deltaRate, fTop, fBottom);
            // One interval is drawn per filled fGyLen entry, which is the count plus one after any
            // merge.
            for (int j = 0; j < (iGy_SigleLen_Count - 1 + 2); j++)
            {

                fRight = fTop;
                fTop = fTop - fGyLen[j];
                MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft - 6 * deltaRate, fRight, fBottom, fDownLen - 6 * deltaRate, fTop, fBottom);
            }
            fRight = fTop;
            fTop = -0.5f * dWidth - dWallSpaceWidth;
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft - 6 * deltaRate, fRight, fBottom, fDownLen - 6 * deltaRate, fTop, fBottom);
            //左边
            fRight = 0.5f * dWidth + deltaRate;
            fBottom = dOrginZ;
            fDownLen = fRight;
            fTop = fDownLen;

            fLeft = -0.5f * dLength - TEleSteelBeamWall.m_fLeftRightLen;
            fDownLen = -0.5f * dLength;
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight + 6 * deltaRate, fBottom, fDownLen, fTop + 6 * deltaRate, fBottom);
            fLeft = fDownLen;
            fDownLen = 0.5f * dLength;
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight + 6 * deltaRate, fBottom, fDownLen, fTop + 6 * deltaRate, fBottom);
            fLeft = fDownLen;
            fDownLen = 0.5f * dLength + TEleSteelBeamWall.m_fLeftRightLen;
            MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight + 6 * deltaRate, fBottom, fDownLen, fTop + 6 * deltaRate, fBottom);


            //右边
            fBottom = dOrginZ;
            int iMainNum;
            // Marks for hole 1's window span run along the length at an offset just beyond the
            // span width. The sequence is a 0.05 start piece, the bar positions, then a 0.05 piece
            // and the end at hole height plus down-distance plus centre distance.
            if (bHasFindWallSpaceInfo)
            {
                fRight = -0.5f * dWidth - dWallSpaceWidth - deltaRate;
                fTop = fRight;
                // Bar count from the down-distance plus twice the centre distance minus 0.1, at
                // 0.1 spacing. With down 0.9 and centre 0.17: 1.14 / 0.1 - 0.001 gives 11.
                iMainNum = (int)((dPreHoleLenCtcToFaceDown + 2 * dWallSpaceLenCtcToCenter - 0.1f) / (0.001f * iMainSize) - 0.001f);
                fLeft = -0.5f * dLength + dPreHoleHeight - dWallSpaceLenCtcToCenter;
                fDownLen = fLeft + 0.05f;
                MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
                // Fewer than three bars are placed one by one around the hole's mid-length, so two
                // bars land at -0.05 and +0.05 from it. Three or more collapse into one labelled
                // span of (count - 1) * 0.1 centred there; 11 bars give the label "10x100=1000".
                if (iMainNum < 3)
                {
                    for (int j = 0; j < iMainNum; j++)
                    {
                        fLeft = fDownLen;
                        fDownLen = -0.5f * dLength + dPreHoleHeight + 0.5f * dPreHoleLenCtcToFaceDown - (0.5f * (iMainNum - 1) * 0.001f * iMainSize) + (0.001f * iMainSize * j);
                        MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
                    }
                }
                else
                {
                    fLeft = fDownLen;
                    fDownLen = -0.5f * dLength + dPreHoleHeight + 0.5f * dPreHoleLenCtcToFaceDown - (0.5f * (iMainNum - 1) * 0.001f * iMainSize);
                    MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);

                    fLeft = fDownLen;
                    fDownLen = -0.5f * dLength + dPreHoleHeight + 0.5f * dPreHoleLenCtcToFaceDown + (0.5f * (iMainNum - 1) * 0.001f * iMainSize);
                    string strCount = ((iMainNum - 1).ToString() + "x" + iMainSize.ToString() + "=" + ((iMainNum - 1) * iMainSize).ToString());
                    MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom, (strCount));
                }
                fLeft = fDownLen;
                fDownLen = -0.5f * dLength + dPreHoleHeight + dPreHoleLenCtcToFaceDown + dWallSpaceLenCtcToCenter - 0.05f;
                MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
                fLeft = fDownLen;
                fDownLen = -0.5f * dLength + dPreHoleHeight + dPreHoleLenCtcToFaceDown + dWallSpaceLenCtcToCenter;
                MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
            }
            // The same sequence for hole 2, using the second hole and window-span sizes. It runs
            // independently of the block above, so both blocks are drawn when both flags are set.
            if (bHasFindSecondWallSpace)
            {
                fRight = -0.5f * dWidth - dWallSpaceWidth2 - deltaRate;
                fTop = fRight;
                iMainNum = (int)((dPreHoleLenCtcToFaceDown2 + 2 * dWallSpaceLenCtcToCenter2 - 0.1f) / (0.001f * iMainSize) - 0.001f);
                fLeft = -0.5f * dLength + dPreHoleHeight2 - dWallSpaceLenCtcToCenter2;
                fDownLen = fLeft + 0.05f;
                MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
                if (iMainNum < 3)
                {
                    for (int j = 0; j < iMainNum; j++)
                    {
                        fLeft = fDownLen;
                        fDownLen = -0.5f * dLength + dPreHoleHeight2 + 0.5f * dPreHoleLenCtcToFaceDown2 - (0.5f * (iMainNum - 1) * 0.001f * iMainSize) + (0.001f * iMainSize * j);
                        MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
                    }
                }
                else
                {
                    fLeft = fDownLen;
                    fDownLen = -0.5f * dLength + dPreHoleHeight2 + 0.5f * dPreHoleLenCtcToFaceDown2 - (0.5f * (iMainNum - 1) * 0.001f * iMainSize);
                    MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);

                    fLeft = fDownLen;
                    fDownLen = -0.5f * dLength + dPreHoleHeight2 + 0.5f * dPreHoleLenCtcToFaceDown2 + (0.5f * (iMainNum - 1) * 0.001f * iMainSize);
                    string strCount = ((iMainNum - 1) + "x" + iMainSize + "=" + ((iMainNum - 1) * iMainSize)).ToString();
                    MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom, (strCount));
                }
                fLeft = fDownLen;
                fDownLen = -0.5f * dLength + dPreHoleHeight2 + dPreHoleLenCtcToFaceDown2 + dWallSpaceLenCtcToCenter2 - 0.05f;
                MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
                fLeft = fDownLen;
                fDownLen = -0.5f * dLength + dPreHoleHeight2 + dPreHoleLenCtcToFaceDown2 + dWallSpaceLenCtcToCenter2;
                MarkInter(myTransform, pEle, fLeft, fRight, fBottom, fDownLen, fTop, fBottom, fLeft, fRight - 6 * deltaRate, fBottom, fDownLen, fTop - 6 * deltaRate, fBottom);
            }

            // The view reference was only needed while the marks were being made, so it is cleared
            // before the successful return.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }
}
