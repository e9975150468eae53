/*
 * Builds two kinds of Revit section views through a wall element that has one opening, and adds
 * dimension chains and rebar tags to them. DrawWallVertSectForOneHole cuts vertically beside the
 * opening, on its left or its right. DrawWallLeftSectViewForOneHole cuts horizontally through the
 * wall part left of the opening. Both methods read the wall, outer-frame and opening sizes from
 * TGsGlobal.States.GraphGroup. They turn TEleSteelWall spec strings into bar diameters and
 * spacings through TransDensity or TransSteel and the shared WStates.Parameter state, then place a
 * BoundingBoxXYZ in the element's frame and create the view with FormPartSectView. The new view
 * stays in CanvasWin.m_pView while MarkInter and AddATag run, and the field is reset to null
 * before the method returns true.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using HtmlAgilityPack;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Returns false and creates no view when pEle's runtime type is not exactly FamilyInstance
        /// (a subclass also fails the check), when the wall size lookup fails, or when the chosen
        /// side is narrower than 0.40. Otherwise it creates view number iSectNo and returns true.
        /// bLeft selects the cut on the left or the right of the opening.
        /// </summary>
        public bool DrawWallVertSectForOneHole(Element pEle, int iSectNo, bool bLeft)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance ele = (FamilyInstance)pEle;
            float fThick = 0.0f;
            float fLen = 0.0f;
            float fHeig = 0.0f;

            //得到剖面图参数
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(ele, ref fThick, ref fLen, ref fHeig))
            {
                return false;
            }

            //得到外框大小
            float fOLen = 0.0f, fOHeig = 0.0f, fOUpLen = 0.0f, fOUpHeig = 0.0f, fODownLen = 0.0f, fODownHeig = 0.0f, fOUpOfDownHeig = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(ele, ref fOLen, ref fOHeig, ref fOUpLen, ref fOUpHeig, ref fODownLen, ref fODownHeig, ref fOUpOfDownHeig);

            //得到孔洞大小
            float fOpeng = 0.0f, fOpengLen = 0.0f, fOpengHeig = 0.0f, fOpengDown = 0.0f;
            // As the later positions use them, fOpeng is the distance from the wall's left end to
            // the opening and fOpengLen is the opening's length along the wall. fOpengDown and
            // fOpengHeig give the opening's bottom and height.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(ele, ref fOpeng, ref fOpengDown, ref fOpengLen, ref fOpengHeig);

            //小于400mm的洞不画立面剖面图
            if (fOpeng < 0.40f)
            {
                if (bLeft)//没有左边墙
                {
                    return false;
                }
            }


            //小于400mm的结合面不能画右边剖面图
            if (!bLeft)
            {
                // The right side's width is what fLen leaves after fOpeng and fOpengLen. For
                // example, fLen 3.0, fOpeng 1.0 and fOpengLen 1.7 leave 0.3, so no view is made.
                if (fLen - fOpeng - fOpengLen < 0.40f)
                {
                    return false;
                }
            }

            string szSectName = "";
            // proportion must be set before fThickUnit is derived from it below. At 20, fThickUnit
            // = 0.001 × 20 = 0.02, the step used for every label and margin offset.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            szSectName = iSectNo.ToString();

            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform tf = ele.GetTransform();
            // The box Z axis runs along the negated element X, its Y along element Z and its X
            // along the negated element Y. The cut plane therefore lies across the wall length,
            // with thickness shown horizontally and height vertically.
            Transform tf1 = Transform.Identity;
            tf1.BasisZ = new XYZ(-tf.BasisX.X, -tf.BasisX.Y, -tf.BasisX.Z);
            tf1.BasisY = new XYZ(tf.BasisZ.X, tf.BasisZ.Y, tf.BasisZ.Z);
            tf1.BasisX = new XYZ(-tf.BasisY.X, -tf.BasisY.Y, -tf.BasisY.Z);

            float x, y, z;
            // Positions are measured from the wall centre, so the left end is at -0.5 × fLen. The
            // left cut lies 0.21 short of the opening edge at -0.5 × fLen + fOpeng. The right cut
            // lies 0.18 past the far edge of the opening.
            if (bLeft)
            {
                x = -0.5f * fLen + fOpeng - 0.05f - 0.15f - 0.01f;
            }
            else
            {
                x = -0.5f * fLen + fOpeng + fOpengLen + 0.05f + 0.15f - 0.02f;
            }
            y = 0.0f;
            z = 0.5f * (fHeig + TEleSteelWall.m_fUpLen);
            double dx = 0.0;
            double dy = 0.0;
            double dz = 0.0;
            // The local point goes through UserToDevice and then into model space through the
            // element transform. The argument order keeps user x, y and z in the X, Y and Z slots
            // of ptEdge, and z puts the origin at half of fHeig + m_fUpLen.
            UserToDevice(x, y, ref dy, ref dz);
            UserToDevice(z, ref dx);

            XYZ ptEdge = new XYZ(dy, dz, dx);
            if (tf != null)
            {
                ptEdge = tf.OfPoint(ptEdge);
            }
            tf1.Origin = ptEdge;
            box.Transform = tf1;

            float fUpLen = TEleSteelWall.m_fUpLen;
            float fThickUnit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box is symmetric about the origin. Its depth is ±0.05 along box Z. Its
            // horizontal half-width is half the thickness plus fOLen, fODownLen and 10 ×
            // fThickUnit (0.2 at proportion 20). Its vertical half-height is half the full height
            // plus 8 × fThickUnit.
            UserToDevice(0.05f, 0.5f * fThick + fOLen + fODownLen + 10.0f * fThickUnit, ref dz, ref dy);
            UserToDevice(0.5f * (fHeig + fUpLen) + 8.0f * fThickUnit, ref dx);
            box.Min = new XYZ(-dy, -dx, -dz);
            box.Max = new XYZ(dy, dx, dz);

            //创建立面剖面视图
            View pAView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", szSectName, box);
            // The view stays in this shared field for the whole marking sequence and is cleared
            // only just before return true. An exception in between leaves it set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pAView;

            Parameter pSizePara = pAView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pSizePara != null)
            {
                // The description is the section number twice; for example, 3 gives "3-3".
                pSizePara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }

            //大钢筋
            short sFirstDis = 2;
            TCell pMeDensityCell;
            TCell pDenRoundCell;
            pMeDensityCell = pDenRoundCell = null;
            short sAColMeDistance = 200;
            sbyte sAColMeDia = 8;
            // The bar spacing and diameter default to 200 and 8. They are replaced only when the
            // spec string parses to a density cell. SizeToStates copies that cell into
            // WStates.Parameter.Density, which is read straight after. The spacing is scaled by
            // 0.001 wherever it is used as a length.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pMeDensityCell, ref pDenRoundCell, ref sFirstDis))
            {
                if (pMeDensityCell != null)
                {
                    if (pMeDensityCell.GetCellType() == ECellType.e_ctDensity)
                    {
                        pMeDensityCell.SizeToStates();
                        sAColMeDia = TGsGlobal.WStates.Parameter.Density.diameter;
                        sAColMeDistance = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte sType = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            float fDia = GetSteelDiam(sAColMeDia, 3);
            sbyte sAColSDia = 16;
            //构成边缘构件的钢筋
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pMeDensityCell, true))
            {
                if (pMeDensityCell != null)
                {
                    pMeDensityCell.SizeToStates();
                    if (pMeDensityCell.GetCellType() == ECellType.e_ctSteel)
                    {
                        sbyte size = TGsGlobal.WStates.Parameter.Steel.type;
                        sAColSDia = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            float fSDia = GetSteelDiam(sAColSDia, 3);

            float fBottomDis = 0.055f;
            // The distance from each face to the bars comes from m_fDistToEdge.
            fBottomDis = TEleSteelWall.m_fDistToEdge;

            //其它钢筋规格
            float fDia6 = GetSteelDiam(6, 3);

            //绘制尺寸标注和单向箭头指示
            float height = x;

            // Each MarkInter call gets two points, (height, ydd, xdd) and (y0, y1, x0). The first
            // coordinate is the cut position along the length, ydd and y1 run across the
            // thickness, and xdd and x0 are elevations. A second pair follows, equal to the first
            // but shifted 6 × fThickUnit further below the bottom.
            float ydd = -0.5f * fThick;
            float xdd = -fThickUnit; 

            float y0 = height;
            float y1 = -0.5f * fThick + fBottomDis;
            float x0 = xdd;
            float x1;

            //右上构造筋
            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd, xdd - 6.0f * fThickUnit, y0, y1, x0 - 6.0f * fThickUnit);
            // Mirrors the first segment onto the other face, running from 0.5 × fThick -
            // fBottomDis to 0.5 × fThick.
            ydd = -(-0.5f * fThick + fBottomDis);
            y0 = height;
            x0 = xdd;
            y1 = 0.5f * fThick;

            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd, xdd - 6.0f * fThickUnit, y0, y1, x0 - 6.0f * fThickUnit);

            //构造筋
            height = x;
            ydd = -0.5f * fThick;
            // Draws a full-thickness dimension 4 × fThickUnit below the two face segments.
            xdd = xdd - 4.0f * fThickUnit; 
            y0 = height;
            y1 = 0.5f * fThick; 
            x0 = xdd;

            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd, xdd - 6.0f * fThickUnit, y0, y1, x0 - 6.0f * fThickUnit);

            //通高筋
            height = x;
            ydd = -0.5f * fThick;
            // Three chained segments sit above the top at fHeig + m_fUpLen + fThickUnit. Each
            // starts where the previous one ended, so together they sum to fThick. For example,
            // with fThick 0.2, fBottomDis 0.03 and diameters 16 and 8, the break sits at -0.1 +
            // 0.03 - 0.008 - 0.004 = -0.082, giving segments of 0.018, 0.164 and 0.018.
            xdd = fHeig + TEleSteelWall.m_fUpLen + fThickUnit;
            y0 = height;
            y1 = -0.5f * fThick + fBottomDis - 0.5f * fSDia * 0.001f - 0.5f * fDia * 0.001f;
            x0 = xdd;

            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd, xdd + 6.0f * fThickUnit, y0, y1, x0 + 6.0f * fThickUnit);

            ydd = y1;
            y1 = -(-0.5f * fThick + fBottomDis - 0.5f * fSDia * 0.001f - 0.5f * fDia * 0.001f);
            
            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd, xdd + 6.0f * fThickUnit, y0, y1, x0 + 6.0f * fThickUnit);

            ydd = y1;
            y1 = 0.5f * fThick;
            
            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd, xdd + 6.0f * fThickUnit, y0, y1, x0 + 6.0f * fThickUnit);


            //标注墙厚
            height = x;
            // This elevation chain runs fThickUnit outside one face and starts at 0. Its shifted
            // copies move a further 6 × fThickUnit outward across the thickness.
            ydd = -(0.5f * fThick + fThickUnit);
            y0 = height;
            y1 = ydd;

            // fHengSpace1 is fHeig minus 0.655 (0.055 + 0.08 + 0.12 + 0.4). iCount1 counts the
            // whole spacings that fit in it, and the -0.001 drops an exact multiple by one. For
            // example, fHeig 2.8 with spacing 200 gives 2.145; 10.725 becomes 10, and fEeachSpace1
            // = 0.5 × (2.145 - 1.8) = 0.1725.
            float fHengSpace1 = fHeig - 0.055f - 0.08f - 0.12f - 0.4f;
            int iCount1 = (int)(fHengSpace1 / (sAColMeDistance * 0.001f) - 0.001f);
            if (iCount1 < 1) { iCount1 = 1; }

            float fEeachSpace1 = 0.5f * (fHengSpace1 - sAColMeDistance * 0.001f * (iCount1 - 1));

            //横向钢筋布置
            xdd = 0.0f;
            x1 = 0.08f;

            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

            xdd = x1;
            x1 = xdd + 0.12f;

            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

            //横向大筋，分成三种情况
            xdd = x1;
            // In every branch, 0.08, 0.12, the runs and the closing 0.055 sum to fHeig. When each
            // leftover half equals one spacing (within 0.001), the leftover is drawn as two extra
            // spacings, and at spacing 200 the two 0.20 segments join the labelled run as well.
            // For example, fHeig 2.655 at spacing 200 gives 2.0, iCount1 9 and fEeachSpace1 0.2,
            // so one run labelled "200x12" of length 2.4.
            if (Math.Abs(fEeachSpace1 - 0.001f * sAColMeDistance) < 0.001)
            {
                if (Math.Abs(0.2f - 0.001f * sAColMeDistance) < 0.001)     //与边缘构件两边
                {
                    string szGExtra = sAColMeDistance.ToString() + "x" + (iCount1 - 1 + 2 + 2).ToString();

                    x1 = xdd + 0.001f * sAColMeDistance * (iCount1 - 1 + 2 + 2);

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1, szGExtra);
                }
                else
                {
                    x1 = xdd + 0.20f;

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

                    xdd = x1;
                    x1 = xdd + 0.20f;

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

                    string szGExtra = sAColMeDistance.ToString() + "x" + (iCount1 - 1 + 2).ToString();

                    xdd = x1;
                    x1 = xdd + 0.001f * sAColMeDistance * (iCount1 - 1 + 2);

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1, szGExtra);
                }
            }
            else
            {
                // Here the leftover halves differ from the spacing. At spacing 200 the labelled
                // run takes iCount1 + 1 spacings, with the 0.20 segments folded in; otherwise it
                // takes iCount1 - 1 spacings. The two fEeachSpace1 gaps then close the chain. With
                // fHeig 2.8, the total is 0.2 + 2.2 + 0.345 + 0.055 = 2.8.
                if (Math.Abs(0.2f - 0.001f * sAColMeDistance) < 0.001)     //与边缘构件两边
                {
                    x1 = xdd + 0.001f * sAColMeDistance * (iCount1 - 1 + 2);

                    string szGExtra = sAColMeDistance.ToString() + "x" + (iCount1 - 1 + 2).ToString();

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1, szGExtra);
                }
                else
                {
                    x1 = xdd + 0.20f;

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

                    xdd = x1;
                    x1 = xdd + 0.20f;

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

                    // When iCount1 is 1, this run has length 0 and its label count is 0.
                    string szGExtra = sAColMeDistance.ToString() + "x" + (iCount1 - 1).ToString();

                    xdd = x1;
                    x1 = xdd + 0.001f * sAColMeDistance * (iCount1 - 1);

                    MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1, szGExtra);
                }

                xdd = x1;
                x1 = xdd + fEeachSpace1;

                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

                xdd = x1;
                x1 = xdd + fEeachSpace1;

                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);
            }
            xdd = x1;
            // The closing 0.055 segment that brings the chain up to fHeig.
            x1 = xdd + 0.035f + 0.020f;

            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x1, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x1);

            //关闭视图
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }

        //绘制左右视图
        public bool DrawWallLeftSectViewForOneHole(Element pEle, int iSectNo)
        {
            // Creates a horizontal section through the wall part left of the opening. It returns
            // false and creates no view unless pEle is exactly a FamilyInstance, the size lookup
            // succeeds and fOpeng is at least 0.44.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance ele = (FamilyInstance)pEle;
            float fThick = 0.0f;
            float fLen = 0.0f;
            float fHeig = 0.0f;

            //得到剖面图参数
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(ele, ref fThick, ref fLen, ref fHeig))
            {
                return false;
            }

            //得到外框大小
            float fOLen = 0.0f, fOHeig = 0.0f, fOUpLen = 0.0f, fOUpHeig = 0.0f, fODownLen = 0.0f, fODownHeig = 0.0f, fOUpOfDownHeig = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(ele, ref fOLen, ref fOHeig, ref fOUpLen, ref fOUpHeig, ref fODownLen, ref fODownHeig, ref fOUpOfDownHeig);

            //得到孔洞大小
            float fOpeng = 0.0f, fOpengLen = 0.0f, fOpengHeig = 0.0f, fOpengDown = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(ele, ref fOpeng, ref fOpengDown, ref fOpengLen, ref fOpengHeig);

            if (fOpeng < 0.44f)//没有左右墙
            {
                return false;
            }

            string szSectName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            szSectName = iSectNo.ToString();

            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform tf = ele.GetTransform();

            // The box X axis follows element X, while Y and Z are the negated element Y and Z. The
            // box depth is therefore vertical and the cut plane horizontal.
            Transform tf1 = Transform.Identity;
            tf1.BasisX = new XYZ(tf.BasisX.X, tf.BasisX.Y, tf.BasisX.Z);
            tf1.BasisZ = new XYZ(-tf.BasisZ.X, -tf.BasisZ.Y, -tf.BasisZ.Z);
            tf1.BasisY = new XYZ(-tf.BasisY.X, -tf.BasisY.Y, -tf.BasisY.Z);

            //大钢筋
            short sFirstDis = 2;
            TCell pMeDensityCell;
            TCell pDenRoundCell;
            pMeDensityCell = pDenRoundCell = null;
            short sAColMeDistance = 200;
            sbyte sAColMeDia = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pMeDensityCell, ref pDenRoundCell, ref sFirstDis))
            {
                if (pMeDensityCell != null)
                {
                    if (pMeDensityCell.GetCellType() == ECellType.e_ctDensity)
                    {
                        pMeDensityCell.SizeToStates();
                        sAColMeDia = TGsGlobal.WStates.Parameter.Density.diameter;
                        sAColMeDistance = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte sType = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            float fDia = GetSteelDiam(sAColMeDia, 3);

            float x, y;
            // The box's horizontal centre is the midpoint between -0.5 × fLen - m_fLeftRightLen
            // and the opening edge at -0.5 × fLen + fOpeng. For example, fLen 3.0, m_fLeftRightLen
            // 0.1 and fOpeng 0.6 give (-1.6 - 0.9) / 2 = -1.25.
            float fBottomDis = 0.5f * (-0.5f * fLen - TEleSteelWall.m_fLeftRightLen - 0.5f * fLen + fOpeng);

            x = fBottomDis;

            // The starting guess for the cut elevation is a quarter of the opening height above
            // the opening's bottom.
            y = fOpengDown + fOpengHeig / 4.0f;

            float fHengSpace1 = fHeig - 0.055f - 0.08f - 0.12f - 0.4f;
            int iCount1 = (int)(fHengSpace1 / (sAColMeDistance * 0.001f) - 0.001f);
            if (iCount1 < 1) { iCount1 = 1; }

            float fEeachSpace1 = 0.5f * (fHengSpace1 - sAColMeDistance * 0.001f * (iCount1 - 1));

            // Snaps the cut onto the spacing grid measured down from the top, at fHeig - 0.055 - 2
            // × fEeachSpace1 - k spacings. k is rounded to the nearest whole number and is at
            // least 1. For example, fHeig 2.8, spacing 200, fEeachSpace1 0.1725 and a guess of
            // 1.15 give (2.8 - 1.15 - 0.4) / 0.2 = 6.25, so k is 6 and y = 2.8 - 1.6 = 1.2.
            int iCount2 = (int)((fHeig - y - 2.0f * fEeachSpace1 - 0.055f) / (0.001f * sAColMeDistance) + 0.5f);
            if (iCount2 < 1) { iCount2 = 1; }

            if (sAColMeDistance < 130)
            {
                // Below spacing 130, k drops to an even count, so 7 becomes 6 while 6 stays 6.
                iCount2 = (iCount2 / 2) * 2;
            }

            y = fHeig - (0.055f + 2.0f * fEeachSpace1 + iCount2 * 0.001f * sAColMeDistance);

            double dx = 0.0;
            double dy = 0.0;
            double dz = 0.0;
            UserToDevice(x, 0.0f, ref dy, ref dz);
            UserToDevice(y, ref dx);

            XYZ ptEdge = new XYZ(dy, dz, dx);
            if (tf != null)
            {
                ptEdge = tf.OfPoint(ptEdge);
            }

            tf1.Origin = ptEdge;
            box.Transform = tf1;

            float fThickUnit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The half-width 0.5 × (fOpeng + m_fLeftRightLen) is exactly half the span whose
            // midpoint is x, plus 6 × fThickUnit. The thickness half-extent matches the vertical
            // view but with a 6-unit margin. The box extends ±0.06 vertically around y.
            UserToDevice(0.5f * (fOpeng + TEleSteelWall.m_fLeftRightLen) + 6.0f * fThickUnit, 0.5f * fThick + fOLen + fODownLen + 6.0f * fThickUnit, ref dy, ref dz);
            UserToDevice(0.06f, ref dx);
            box.Min = new XYZ(-dy, -dz, -dx);
            box.Max = new XYZ(dy, dz, dx);

            //创建立面剖面视图
            View pAView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", szSectName, box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pAView;

            pAView.DisplayStyle = DisplayStyle.Wireframe;

            Parameter pSizePara = pAView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pSizePara != null)
            {
                pSizePara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }

            //设置钢筋显示
            SetSteelShowInView(pEle, pAView, false);

            // The 10.0 is in fThickUnit, so this dimension line sits just outside the panel.
            float height = 0.5f * (fLen) + fThickUnit + TEleSteelWall.m_fLeftRightLen + 10.0f * fThickUnit;
            float ydd = -0.5f * fThick;
            float xdd = y;

            float y0 = height;
            float y1 = 0.5f * fThick;
            float x0 = xdd;

            //七点五标注
            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height + 6.0f * fThickUnit, ydd, xdd, y0 + 6.0f * fThickUnit, y1, x0);

            //构造边缘构件
            sbyte sAColSDia = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pMeDensityCell, true))
            {
                if (pMeDensityCell != null)
                {
                    pMeDensityCell.SizeToStates();
                    if (pMeDensityCell.GetCellType() == ECellType.e_ctSteel)
                    {
                        sbyte size = TGsGlobal.WStates.Parameter.Steel.type;
                        sAColSDia = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            float fSDia = GetSteelDiam(sAColSDia, 3);

            float fBottomDis1 = 0.055f;
            fBottomDis1 = TEleSteelWall.m_fDistToEdge;

            // Just right of the opening edge, two segments run from each face to the edge-bar
            // centre line. A full-thickness segment follows 4 × fThickUnit further along. Each
            // shifted copy moves +6 × fThickUnit along the length.
            height = -0.5f * fLen + fOpeng + fThickUnit;
            ydd = -0.5f * fThick;
            xdd = y;
            x0 = xdd;
            y0 = height;

            y1 = -0.5f * fThick + fBottomDis1 - 0.5f * fSDia * 0.001f - 0.5f * fDia * 0.001f;
            //13标注0
            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height + 6.0f * fThickUnit, ydd, xdd, y0 + 6.0f * fThickUnit, y1, x0);

            ydd = 0.5f * fThick - fBottomDis1 + 0.5f * fSDia * 0.001f + 0.5f * fDia * 0.001f;
            y1 = 0.5f * fThick;
            //13标注1
            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height + 6.0f * fThickUnit, ydd, xdd, y0 + 6.0f * fThickUnit, y1, x0);

            height = -0.5f * fLen + fOpeng + fThickUnit + 4.0f * fThickUnit;
            ydd = -0.5f * fThick;
            xdd = y;
            y0 = height;
            y1 = 0.5f * fThick;
            x0 = xdd;
            //拉筋13标注
            MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height + 6.0f * fThickUnit, ydd, xdd, y0 + 6.0f * fThickUnit, y1, x0);

            //箍筋尺寸标注  13标注中外
            sbyte sZhuDia = 6;
            // sAColMeDistance now takes the interval parsed from m_sPullSteel. y was fixed above,
            // so this does not move the cut.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref pMeDensityCell, ref pDenRoundCell, ref sFirstDis))
            {
                if (pMeDensityCell != null)
                {
                    if (pMeDensityCell.GetCellType() == ECellType.e_ctDensity)
                    {
                        pMeDensityCell.SizeToStates();
                        sZhuDia = TGsGlobal.WStates.Parameter.Density.diameter;
                        sAColMeDistance = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte sType = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            float fZhuDia = GetSteelDiam(sZhuDia, 3);

            float fZhuDia10 = GetSteelDiam(10, 3);
            float fZhuDia12 = GetSteelDiam(12, 3);

            bool blZC = false;

            // From fOpeng 0.99 upward, the first offset uses diameter 12 and the parsed sZhuDia
            // instead of 10 and fDia.
            if (fOpeng >= 0.99f)
            {
                blZC = true;
            }

            // This length chain runs outside one face. One half goes from the outer end -0.5 ×
            // fLen - m_fLeftRightLen towards the opening; the other goes from the opening edge
            // back leftwards. Both halves end at fGY minus half of fSDia + fDia, so together they
            // cover the whole strip.
            ydd = -0.5f * fThick - fThickUnit;
            xdd = -fThickUnit;
            y1 = ydd;
            x0 = xdd;
            if (fOpeng >= 0.44f)
            {
                height = -0.5f * fLen - TEleSteelWall.m_fLeftRightLen;
                y0 = -0.5f * fLen;

                //25标注  0
                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x0);

                height = -0.5f * fLen;

                //25标注1 外
                if (!blZC)
                {
                    y0 = -0.5f * fLen + 0.03f - 0.5f * fZhuDia10 * 0.001f - 0.5f * fDia * 0.001f;
                }
                else
                {
                    y0 = -0.5f * fLen + 0.03f - 0.5f * fZhuDia12 * 0.001f - 0.5f * fZhuDia * 0.001f;
                }
                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x0);

                float fGY = -0.5f * fLen + fOpeng - 0.05f - 0.3f;
                height = y0;
                y0 = fGY - 0.5f * fSDia * 0.001f - 0.5f * fDia * 0.001f;
                //25标注2 外
                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x0);

                y0 = -0.5f * fLen + fOpeng;
                // Let h be half of fSDia + fDia, scaled by 0.001. The segments from the opening
                // edge are 0.05 - h, then 0.15 + 2h, then 0.15. Their total of 0.35 + h lands
                // exactly on fGY - h.
                height = -0.5f * fLen + fOpeng - 0.05f + 0.5f * fSDia * 0.001f + 0.5f * fDia * 0.001f;
                //25标注2
                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x0);

                y0 = height;

                //25标注3 外 0
                height = -0.5f * fLen + fOpeng - 0.05f - 0.15f - 0.5f * fSDia * 0.001f - 0.5f * fDia * 0.001f;
                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x0);

                //向上移动
                y0 = height;
                height = y0 - 0.15f;
                MarkInter(tf, pEle, height, ydd, xdd, y0, y1, x0, height, ydd - 6.0f * fThickUnit, xdd, y0, y1 - 6.0f * fThickUnit, x0);
            }

            //构造边缘构件钢筋
            float yTag;
            // Tags are placed only for bars present in the TEleSteelWall arrays. All of them sit
            // at elevation y and at yTag outside the face, and x sets each one's position along
            // the length.
            if (TEleSteelWall.m_pAColDensitySteels[(int)EAColSteelInf.e_acsLeftTopD] != null)
            {
                x = -0.5f * fLen + 0.03f - 0.008f;
                yTag = 0.5f * fThick + fOLen + fODownLen + 4.0f * fThickUnit;
                AddATag(tf, pAView, TEleSteelWall.m_pAColDensitySteels[(int)EAColSteelInf.e_acsLeftTopD], x, yTag, y, (int)ECommHole.e_chLeft20Y);
            }

            if (TEleSteelWall.m_pPullSteels[(int)EPullSteelInf.e_psOuterForZhu] != null)
            {
                x = -0.5f * fLen + 0.03f - 0.008f;
                yTag = 0.5f * fThick + fOLen + fODownLen + 4.0f * fThickUnit;
                AddATag(tf, pAView, TEleSteelWall.m_pPullSteels[(int)EPullSteelInf.e_psOuterForZhu], x, yTag, y, (int)ECommHole.e_chLeft20Y);
            }

            if (TEleSteelWall.m_pAColDensitySteels[(int)EAColSteelInf.e_acsLinkD] != null)
            {
                x = -0.5f * fLen + fOpeng - 0.05f - 0.15f - 0.012f;
                yTag = 0.5f * fThick + fOLen + fODownLen + 4.0f * fThickUnit;
                AddATag(tf, pAView, TEleSteelWall.m_pAColDensitySteels[(int)EAColSteelInf.e_acsLinkD], x, yTag, y, (int)ECommHole.e_chLeft20Y);
            }

            if (fOpeng >= 0.44f)
            {
                //取竖向钢筋间距
                short sVertD = 300;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pMeDensityCell, ref pDenRoundCell, ref sFirstDis))
                {
                    if (pMeDensityCell != null)
                    {
                        if (pMeDensityCell.GetCellType() == ECellType.e_ctDensity)
                        {
                            pMeDensityCell.SizeToStates();
                            sbyte sSteelDia = TGsGlobal.WStates.Parameter.Density.diameter;
                            sVertD = TGsGlobal.WStates.Parameter.Density.interval;
                            sbyte sType = TGsGlobal.WStates.Parameter.Density.type;
                        }
                    }
                }
                float fGY = -0.5f * fLen + fOpeng - 0.05f - 0.30f;

                int iSI = 0;

                // The tag for vertical bar iSI sits at fGY minus (iSI + 1) spacings. If that falls
                // within 0.1 of the left end -0.5 × fLen, the tag is set to -0.5 × fLen + 0.07
                // instead. For example, at spacing 300, fOpeng 1.2 gives -0.5 × fLen + 0.55 and +
                // 0.25, while fOpeng 0.6 puts both tags at the 0.07 position.
                if (fOpeng - 0.030f - 0.05f - 0.30f - 0.001f * sVertD * (iSI + 1) < 0.070f)
                {
                    height = fGY - (fOpeng - 0.050f - 0.30f - 0.070f);
                }
                else
                {
                    height = fGY - 0.001f * sVertD * (iSI + 1);
                }

                if (TEleSteelWall.m_pVertSteels[0] != null)
                {
                    x = height;
                    yTag = 0.5f * fThick + fOLen + fODownLen + 4.0f * fThickUnit;
                    AddATag(tf, pAView, TEleSteelWall.m_pVertSteels[0], x, yTag, y, (int)ECommHole.e_chLeft20Y);
                }

                iSI = 1;
                if (fOpeng - 0.030f - 0.05f - 0.30f - 0.001f * sVertD * (iSI + 1) < 0.070f)
                {
                    height = fGY - (fOpeng - 0.050f - 0.30f - 0.070f);
                }
                else
                {
                    height = fGY - 0.001f * sVertD * (iSI + 1);
                }

                if (TEleSteelWall.m_pVertSteels[1] != null)
                {
                    x = height;
                    yTag = 0.5f * fThick + fOLen + fODownLen + 4.0f * fThickUnit;
                    AddATag(tf, pAView, TEleSteelWall.m_pVertSteels[1], x, yTag, y, (int)ECommHole.e_chLeft20Y);
                }
            }


            //设置箍筋尺寸标注9标注0
            if (TEleSteelWall.m_pAColDensitySteels[(int)EAColSteelInf.e_acsLeftBottomD] != null)
            {
                // This tag and the next both sit 0.35 left of the opening edge. They move 0.03
                // further left when fOpeng exceeds 0.55, and 0.03 right otherwise.
                x = -0.5f * fLen + fOpeng - 0.05f - 0.15f - 0.15f;
                if (fOpeng > 0.55f)
                {
                    x -= 0.030f;
                }
                else
                {
                    x += 0.030f;
                }
                yTag = 0.5f * fThick + fOLen + fODownLen + 4.0f * fThickUnit;
                AddATag(tf, pAView, TEleSteelWall.m_pAColDensitySteels[(int)EAColSteelInf.e_acsLeftBottomD], x, yTag, y, (int)ECommHole.e_chLeft20Y);
            }

            //设置竖筋尺寸标注
            if (TEleSteelWall.m_pHornSteels[0] != null)
            {
                x = -0.5f * fLen + fOpeng - 0.05f - 0.15f - 0.15f;
                if (fOpeng > 0.55f)
                {
                    x -= 0.03f;
                }
                else
                {
                    x += 0.03f;
                }
                yTag = 0.5f * fThick + fOLen + fODownLen + 4.0f * fThickUnit;
                AddATag(tf, pAView, TEleSteelWall.m_pHornSteels[0], x, yTag, y, (int)ECommHole.e_chLeft20Y);
            }

            //关闭视图
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }
}
