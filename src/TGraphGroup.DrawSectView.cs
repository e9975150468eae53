/*
 * Builds two Revit section views for a prefabricated wall with two openings, each a thin
 * horizontal cut through the solid part of the wall to the right of the right-hand opening. Each
 * method reads the wall size and both openings, keeps the opening with the smaller right edge in
 * the first slot, and rejects the wall when less than 0.44 remains to the right of the second
 * opening. It then reads bar sizes and spacings from the shared reinforcement tables, finds a cut
 * height that falls on a horizontal bar row, and creates the view. With the view stored in the
 * shared canvas, it draws MarkInter marks and AddATag tags, then clears the canvas view.
 * DrawWallRightSectViewForTwoHole also marks the extension of length m_fLeftRightLen past the wall
 * end. DrawWallRightAColDensitySectViewForTwoHole runs only when the horizontal spacing is below
 * 130, and it steps the cut one bar row lower.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 工程预制图类
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 预制墙两洞口剖面视图右边两洞口墙封闭剖面，上下层预留钢筋一样
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="iSectNo"></param>
        /// <returns></returns>
        public bool DrawWallRightSectViewForTwoHole(Element pEle, int iSectNo)
        {
            // Only an element whose runtime type is exactly FamilyInstance is accepted; subclasses
            // also return false here. pEle must not be null, because GetType is called on it.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance familyInstance = (FamilyInstance)pEle;
            float width = 0, height = 0, thickness = 0;
            // Thickness, width and height are used as lengths in the same unit as the 0.44 and
            // 0.055 constants below; when the size lookup fails, the method ends before any view
            // is made.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(
                familyInstance, ref thickness, ref width, ref height))
            {
                return false;
            }

            float s_fUGap = 0;
            float s_fULen = 0;
            float s_fUMaxDW = 0;
            float s_fRGap = 0;
            float s_fRLen = 0;
            float s_fRMaxDW = 0;
            float s_fRMinDW = 0;
            // The return value is not checked, so any output left unset stays 0. Only s_fUGap and
            // s_fRLen are used below, to size the box and place tags beyond the wall face.
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(familyInstance,
                ref s_fUGap, ref s_fULen, ref s_fUMaxDW,
                ref s_fRGap, ref s_fRLen, ref s_fRMaxDW, ref s_fRMinDW);
            float fXPos1 = 0, fYPos1 = 0, fWid1 = 0, fStartBottom1 = 0;

            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(familyInstance, 
                ref fXPos1, ref fYPos1, ref fWid1, ref fStartBottom1);

            float fXPos2 = 0, fYPos2 = 0, fWid2 = 0;
            float fStartBottom2 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(familyInstance, 
                ref fXPos2, ref fYPos2, ref fWid2, ref fStartBottom2);

            //fXPos1总是靠左边的，retype拆分墙时需要
            if (fXPos1 + fWid1 > fXPos2 + fWid2)
            {
                // Swaps all four values as a set so that slot 2 always holds the opening whose
                // right edge (position plus width) is larger. For example, openings at 2.0 with
                // width 0.9 and at 0.3 with width 0.8 swap, because 2.9 > 1.1. Every later use of
                // fXPos2 + fWid2 relies on this order.
                float t = fXPos1;
                fXPos1 = fXPos2;
                fXPos2 = t;
                t = fYPos1;
                fYPos1 = fYPos2;
                fYPos2 = t;
                t = fWid1;
                fWid1 = fWid2;
                fWid2 = t;
                t = fStartBottom1;
                fStartBottom1 = fStartBottom2;
                fStartBottom2 = t;
            }

            //洞口之间小于44cm不绘制原来的N号剖面
            if (width - fXPos2 - fWid2 < 0.44f)
            {
                // The pier right of opening 2 is width - fXPos2 - fWid2; for example 3.6 - 2.0 -
                // 0.9 = 0.7 passes the test. Returning here happens before the view or shared
                // canvas state is touched.
                return false;
            }

            string sTitle = "";
            // The scale must be set before fGap is derived from it further down: at 20, fGap =
            // 0.001 * 20 = 0.02, and every mark offset below is a multiple of it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20; //1:20大样图比例
            sTitle = iSectNo.ToString();
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            // The section frame keeps the element's X axis and negates Y and Z. Flipping two axes
            // keeps the frame right-handed (X cross -Y = -Z), so it is a valid transform for the
            // section box.
            Transform etmTrans = familyInstance.GetTransform();
            Transform newTrans = Transform.Identity;

            newTrans.BasisX = new XYZ(etmTrans.BasisX.X, etmTrans.BasisX.Y, etmTrans.BasisX.Z);
            newTrans.BasisZ = new XYZ(-etmTrans.BasisZ.X, -etmTrans.BasisZ.Y, -etmTrans.BasisZ.Z);
            newTrans.BasisY = new XYZ(-etmTrans.BasisY.X, -etmTrans.BasisY.Y, -etmTrans.BasisY.Z);

            short sType = 2;

            TCell pCell = null;
            TCell pCellOut = null;

            short interval = 200;
            sbyte diameter = 8;
            // The density defaults of 8 and 200 stay in place unless TransDensity succeeds and
            // returns a cell of type 9. SizeToStates must run before Parameter.Density is read,
            // because the values are read from that shared state. pCell is passed by ref and is
            // reused by the later lookups.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(
                TEleSteelWall.m_sAColDensitySteel, ref pCell, ref pCellOut,
                ref sType))
            {
                if (pCell != null)
                {
                    if (pCell.GetCellType() == 9)
                    {
                        pCell.SizeToStates();
                        diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                        interval = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            // fTwoLayersDiam is treated as millimetres below; it is always multiplied by 0.001
            // before it is added to a length.
            float fTwoLayersDiam = GetSteelDiam(diameter, 3);

            // The width terms cancel, leaving 0.5 * (m_fLeftRightLen + fXPos2 + fWid2). In centred
            // wall coordinates, that is the midpoint between the right edge of opening 2 (-0.5w +
            // fXPos2 + fWid2) and the far end 0.5w + m_fLeftRightLen. For example, w = 3.6, fXPos2
            // + fWid2 = 2.9 and L = 0.2 give 1.55, midway between 1.1 and 2.0.
            float fDevX = 0.5f * (width * 0.5f + TEleSteelWall.m_fLeftRightLen - width * 0.5f + fXPos2 + fWid2);
            float fDevY = 0;
            // This is only a starting estimate of the cut height; it is replaced below by the bar
            // row nearest to it.
            float fDevZ = fYPos2 + fStartBottom2 / 4;

            int nTieNum;
            // Counts bar spaces in the height minus fixed allowances. Example: height 2.8 and
            // interval 200 give fDevZ3 = 2.145, then 2.145 / 0.2 - 0.001 = 10.724, so nTieNum is
            // 10. The 0.001 keeps an exact multiple from rounding up a whole space.
            float fDevZ3 = height - 0.055f - 0.08f - 0.12f - 0.4f;
            nTieNum = (int)(fDevZ3 / (interval * 0.001f) - 0.001f);
            if (nTieNum < 1)
            {
                nTieNum = 1;
            }
            // Half of the leftover after nTieNum - 1 spaces; with the numbers above, 0.5 * (2.145
            // - 1.8) = 0.1725.
            float fYHideBottom = 0.5f * (fDevZ3 - interval * 0.001f * (nTieNum - 1));
            // Rounds to the nearest number of spacings between the estimated cut and the top row.
            // Continuing the example with fYPos2 = 0.9 and fStartBottom2 = 0.6, fDevZ = 1.05 and
            // (2.8 - 1.05 - 0.345 - 0.055) / 0.2 + 0.5 = 7.25, which truncates to 7.
            int niHideNum = (int)((height - fDevZ - 2 * fYHideBottom - 0.055f) / (0.001f * interval) + 0.5f);
            if (niHideNum < 1)
            {
                niHideNum = 1;
            }

            //水平外侧筋主要是一套水平外侧筋（8@200/8@200），两套水平外侧筋（10@120*2+8@200*1）
            if (interval < 130)
            {
                // For spacings below 130 the count is forced even, for example 7 becomes 6. A
                // count clamped to 1 becomes 0 here, so the cut falls on the top row.
                niHideNum = (niHideNum / 2) * 2;
            }

            // Snaps the cut onto a bar row counted down from the top. With 7 rows: 2.8 - (0.055 +
            // 0.345 + 1.4) = 1.0.
            fDevZ = height - (0.055f + 2 * fYHideBottom + (niHideNum) * 0.001f * interval);

            double fTemp = 0;
            double fDevYFeet = fTemp, fDevXFeet = fTemp, fDevZFeet = fTemp;
            // The user-space centre (fDevX, 0, fDevZ) is converted by UserToDevice and then placed
            // in model space through the element transform. It becomes the section origin, so the
            // cut plane sits at height fDevZ.
            UserToDevice(fDevX, fDevY, ref fDevXFeet, ref fDevYFeet);
            UserToDevice(fDevZ, ref fDevZFeet);
            XYZ dWinVertMax = new XYZ(fDevXFeet, fDevYFeet, fDevZFeet); 

            if (etmTrans != null)
            {
                dWinVertMax = etmTrans.OfPoint(dWinVertMax);
            }

            newTrans.Origin = dWinVertMax; 
            sectionBox.Transform = newTrans;
            float fGap = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-extents of the box: in X, half the span from the opening edge to the extension
            // end plus 6 * fGap (0.45 + 0.12 = 0.57 in the example). In Y, half the thickness plus
            // the outer-wall gap and length plus 6 * fGap.
            UserToDevice(0.5f * (width - fXPos2 - fWid2 + TEleSteelWall.m_fLeftRightLen) + 6 * fGap,
                0.5f * thickness + s_fUGap + s_fRLen + 6 * fGap, ref fDevXFeet, ref fDevYFeet); //轮廓四周比墙尺寸原向外放大6毫米
            // The depth of ±0.06 around the origin makes the view a thin slice centred on the cut
            // height.
            UserToDevice(0.06f, ref fDevZFeet);

            sectionBox.Min = new XYZ(-fDevXFeet, -fDevYFeet, -fDevZFeet);
            sectionBox.Max = new XYZ(fDevXFeet, fDevYFeet, fDevZFeet);

            View viewSectSingle = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sTitle, sectionBox);
            // m_pView holds the new view while the marks and tags below are drawn, and it is
            // cleared just before the final return.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = viewSectSingle;
            viewSectSingle.DisplayStyle = DisplayStyle.Wireframe; //视图显示模式设为线框

            //20200126 1号剖面改为注释1-1，以防止和标注符号混乱
            Parameter p = viewSectSingle.get_Parameter(BuiltInParameter.VIEWER_DETAIL_NUMBER);
            if (p != null)
            {
                // The detail number becomes the section number repeated with a dash, so section 3
                // is labelled "3-3".
                p.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }

            SetSteelShowInView(pEle, viewSectSingle, false);

            // MarkInter receives a pair of end points and a copy of them shifted by 6 * fGap. This
            // first pair crosses the full thickness at X = 0.5w + m_fLeftRightLen + 11 * fGap,
            // which is 2.22 in the example at 1:20, with the copy at 2.34.
            float fMarkX1 = 0.5f * width + fGap + TEleSteelWall.m_fLeftRightLen + 10 * fGap;
            float fMarkY1 = -0.5f * thickness;
            float fMarkZ1 = fDevZ;
            float fMarkX2 = fMarkX1;
            float fMarkY2 = 0.5f * thickness;
            float fMarkZ2 = fMarkZ1;
            MarkInter(
                etmTrans, pEle,
                fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 + 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 + 6 * fGap, fMarkY2, fMarkZ2,
                null);

            sbyte bDia = 16;
            sbyte dTemp2 = 3;
            // The main bar diameter defaults to 16. Here SizeToStates runs before the type check,
            // and Steel.diameter is taken only when the cell type is 8.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(
                TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        dTemp2 = TGsGlobal.WStates.Parameter.Steel.type;
                        bDia = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            float fDiam = GetSteelDiam(bDia, 3);//配筋用三级钢
            float fGap1 = 0.055f;
            // The edge distance comes from TEleSteelWall.m_fDistToEdge.
            fGap1 = TEleSteelWall.m_fDistToEdge;
            // Marks the cover just left of the opening edge, running from the wall face inward to
            // the edge distance minus half the main bar and half the horizontal bar, both in mm.
            // For example, thickness 0.2, edge distance 0.04 and diameters 16 and 8 give -0.1 to
            // -0.072.
            fMarkX1 = -0.5f * width + fXPos2 + fWid2 - fGap;
            fMarkZ1 = fDevZ;
            fMarkX2 = fMarkX1;
            fMarkZ2 = fMarkZ1;
            fMarkY1 = -0.5f * thickness;
            fMarkY2 = -0.5f * thickness + fGap1 - 0.5f * fDiam * 0.001f - 0.5f * fTwoLayersDiam * 0.001f;
            MarkInter(
                etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 - 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 - 6 * fGap, fMarkY2, fMarkZ2, null);
            // The same cover on the opposite face, mirrored in Y.
            fMarkY1 = 0.5f * thickness - fGap1 + 0.5f * fDiam * 0.001f + 0.5f * fTwoLayersDiam * 0.001f;
            fMarkY2 = 0.5f * thickness;
            MarkInter(
                etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 - 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 - 6 * fGap, fMarkY2, fMarkZ2, null);

            // A full-thickness mark placed 4 * fGap further left, with its copy shifted 6 * fGap
            // in -X.
            fMarkX1 = -0.5f * width + fXPos2 + fWid2 - fGap - 4 * fGap;
            fMarkY1 = -0.5f * thickness;
            fMarkZ1 = fDevZ;
            fMarkX2 = fMarkX1;
            fMarkY2 = 0.5f * thickness;
            fMarkZ2 = fMarkZ1;
            MarkInter(
                etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 - 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 - 6 * fGap, fMarkY2, fMarkZ2, null);

            sbyte bDia2 = 6;
            // The tie diameter defaults to 6 and is replaced only by a type 9 density cell; its
            // spacing is read but not used.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(
                TEleSteelWall.m_sPullSteel, ref pCell, ref pCellOut,
                ref sType))
            {
                if (pCell != null)
                {
                    if (pCell.GetCellType() == 9)
                    {
                        pCell.SizeToStates();
                        bDia2 = TGsGlobal.WStates.Parameter.Density.diameter;
                        short interval2 = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            float fDiam2 = GetSteelDiam(bDia2, 3);
            float fDiam10 = GetSteelDiam(10, 3);
            float fDiam12 = GetSteelDiam(12, 3);
            bool bYHook = false;
            // A pier of 0.99 or more switches the end mark below to use the 12 mm bar and tie
            // diameters instead of the 10 mm bar and horizontal bar diameters.
            if (width - fXPos2 - fWid2 >= 0.99f)
            {
                bYHook = true;
            }
            //竖向外侧筋   
            short vInterval = 300;
            // The vertical spacing defaults to 300 and sets how far apart the vertical bar tags
            // are placed below.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(
                TEleSteelWall.m_sVertSteel, ref pCell, ref pCellOut, ref sType)) 
            {
                if (pCell != null)
                {
                    if (pCell.GetCellType() == 9)
                    {
                        pCell.SizeToStates();
                        sbyte diameter1 = TGsGlobal.WStates.Parameter.Density.diameter;
                        vInterval = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte type1 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            // The following marks form one chain along X, placed fGap outside the -Y face and fGap
            // below the cut, with each copy shifted 6 * fGap further out in -Y.
            fMarkY1 = -0.5f * thickness - fGap;
            fMarkZ1 = -fGap;
            fMarkY2 = fMarkY1;
            fMarkZ2 = fMarkZ1;
            float fTemp2 = (width - fXPos2 - fWid2);
            //右边空间要大于44公分才用分布筋
            if (fTemp2 >= 0.44f)
            {
                //竖纵筋
                fMarkX1 = 0.5f * width;
                // The first link covers the extension beyond the wall end, from 0.5w to 0.5w +
                // m_fLeftRightLen.
                fMarkX2 = 0.5f * width + TEleSteelWall.m_fLeftRightLen;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                if (bYHook == false)
                {
                    // The end offset is 0.03 from the wall end, adjusted by half of two bar
                    // diameters in mm; which pair is used depends on bYHook.
                    fMarkX1 = 0.5f * width - 0.03f + 0.5f * fDiam10 * 0.001f + 0.5f * fTwoLayersDiam * 0.001f;
                }
                else //竖向外侧筋不在基坑处结束
                {
                    fMarkX1 = 0.5f * width - 0.03f + 0.5f * fDiam12 * 0.001f + 0.5f * fDiam2 * 0.001f;
                }
                fMarkX2 = 0.5f * width;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                // fDevX0 lies 0.35 right of the opening edge. This link runs back from the end
                // mark to fDevX0 plus the same half diameters.
                float fDevX0 = -0.5f * width + fXPos2 + fWid2 + 0.05f + 0.3f;
                fMarkX2 = fMarkX1;
                fMarkX1 = fDevX0 + 0.5f * fDiam * 0.001f + 0.5f * fTwoLayersDiam * 0.001f;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                // The next three links start at the opening edge: to +0.05 less the half
                // diameters, then to +0.2 plus them, then another 0.15. That sum ends at edge +
                // 0.35 plus the half diameters, exactly where the fDevX0 link starts, so the chain
                // is continuous from the opening to the extension end.
                fMarkX1 = -0.5f * width + fXPos2 + fWid2;
                fMarkX2 = -0.5f * width + fXPos2 + fWid2 + 0.05f - 0.5f * fDiam * 0.001f - 0.5f * fTwoLayersDiam * 0.001f;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                fMarkX1 = fMarkX2;
                fMarkX2 = -0.5f * width + fXPos2 + fWid2 + 0.05f + 0.15f + 0.5f * fDiam * 0.001f + 0.5f * fTwoLayersDiam * 0.001f;
                MarkInter(//水平外侧筋
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                fMarkX1 = fMarkX2;
                fMarkX2 = fMarkX1 + 0.15f;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                //水平外侧筋
                if (TEleSteelWall.m_pAColDensitySteels[15] != null)
                {
                    // Every tag is placed at Y = 0.5t + s_fUGap + s_fRLen + 4 * fGap, which is 2 *
                    // fGap inside the box's Y half-extent, so the tags stay within the view. Each
                    // tag is drawn only when its table entry is non-null.
                    float tempX = 0.5f * width - 0.03f + 0.008f;
                    float tempY = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float tempZ = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pAColDensitySteels[15],
                        tempX, tempY, tempZ,
                        810);
                }
                if (TEleSteelWall.m_pPullSteels[11] != null)
                {
                    float temp1 = 0.5f * width - 0.03f + 0.008f;
                    float temp2 = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float temp3 = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pPullSteels[11],
                        temp1, temp2, temp3,
                        810);
                }
                if (TEleSteelWall.m_pAColDensitySteels[14] != null)
                {
                    // This tag sits 0.212 right of the opening edge, which is 0.012 past the end
                    // of the second link.
                    float temp1 = -0.5f * width + fXPos2 + fWid2 + 0.05f + 0.15f + 0.012f;
                    float temp2 = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float temp3 = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pAColDensitySteels[14],
                        temp1, temp2, temp3,
                        810);
                }
                //竖向外侧筋
                int iLast = 0;
                // The tag X for vertical bar i is fDevX0 + (i + 1) * vInterval. If that would come
                // within 0.10 of the wall's right face, the tag is instead placed 0.07 inside the
                // face. With a pier of 0.7 and spacing 300, both tags fall back to fDevX0 + 0.28.
                // With a pier of 1.2, they fall at fDevX0 + 0.3 and fDevX0 + 0.6. fDevZ3 is reused
                // here as an X coordinate.
                if (fTemp2 - 0.03f - 0.05f - 0.3f - 0.001f * vInterval * (iLast + 1) < 0.07f)
                {
                    fDevZ3 = fDevX0 + (fTemp2 - 0.05f - 0.3f - 0.07f);
                }
                else
                {
                    fDevZ3 = fDevX0 + 0.001f * vInterval * (iLast + 1);
                }

                if (TEleSteelWall.m_pVertSteels[10] != null)
                {
                    float temp1 = fDevZ3;
                    float temp2 = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float temp3 = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pVertSteels[10],
                        temp1, temp2, temp3,
                        810);
                }
                iLast = 1;
                if (fTemp2 - 0.03f - 0.05f - 0.3f - 0.001f * vInterval * (iLast + 1) < 0.07f)
                {
                    fDevZ3 = fDevX0 + (fTemp2 - 0.05f - 0.3f - 0.07f);
                }
                else
                {
                    fDevZ3 = fDevX0 + 0.001f * vInterval * (iLast + 1);
                }
                if (TEleSteelWall.m_pVertSteels[11] != null)
                {
                    float temp1 = fDevZ3;
                    float temp2 = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float temp3 = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pVertSteels[11],
                        temp1, temp2, temp3,
                        810);
                }
                if (TEleSteelWall.m_pAColDensitySteels[11] != null)
                {
                    float temp1 = -0.5f * width + fXPos2 + fWid2 + 0.05f + 0.15f + 0.15f;
                    // The tag is shifted 0.03 either side of fDevX0 depending on whether the left
                    // opening starts beyond 0.55; the same shift is applied to the next tag.
                    if (fXPos1 > 0.55f)
                    {
                        temp1 += 0.03f;
                    }
                    else
                    {
                        temp1 -= 0.03f;
                    }
                    float temp2 = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float temp3 = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pAColDensitySteels[11],
                        temp1, temp2, temp3,
                        810);
                }
                if (TEleSteelWall.m_pHornSteels[10] != null)
                {
                    float temp1 = -0.5f * width + fXPos2 + fWid2 + 0.05f + 0.15f + 0.15f;
                    if (fXPos1 > 0.55f)
                    {
                        temp1 += 0.03f;
                    }
                    else
                    {
                        temp1 -= 0.03f;
                    }
                    float temp2 = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float temp3 = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pHornSteels[10],
                        temp1, temp2, temp3,
                        810);
                }
            }
            // The shared canvas view is cleared on every path that created a view; the earlier
            // false returns happen before it is set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }

        /// <summary>
        /// 预制墙左右两洞口剖面视图中右边两洞口墙密肋节点剖面，上下层预留钢筋不一样
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="iSectNo"></param>
        /// <returns></returns>
        public bool DrawWallRightAColDensitySectViewForTwoHole(Element pEle, int iSectNo)
        {
            // Follows the same steps as the method above, with three differences: it exits unless
            // the horizontal spacing is below 130, it starts the height estimate from half of
            // fStartBottom2, and it steps the cut down one bar row.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance pFamIns = (FamilyInstance)pEle;
            float fDevX = 0, fDevY = 0, fDevZ = 0;
            float width = 0, height = 0, thickness = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(
                pFamIns, ref thickness, ref width, ref height))
            {
                return false;
            }

            float s_fUGap = 0;
            float s_fULen = 0;
            float s_fUMaxDW = 0;
            float s_fRGap = 0;
            float s_fRLen = 0;
            float s_fRMaxDW = 0;
            float s_fRMinDW = 0;
            // As above, only s_fUGap and s_fRLen are used, and the return value is ignored.
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFamIns,
                ref s_fUGap, ref s_fULen, ref s_fUMaxDW,
                ref s_fRGap, ref s_fRLen, ref s_fRMaxDW, ref s_fRMinDW);
            float fWinHorizPos = 0, fWinVertPos = 0, fWinWid = 0, fStartBottom1 = 0;

            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamIns,
                ref fWinHorizPos, ref fWinVertPos, ref fWinWid, ref fStartBottom1);

            float fWinHorizPos1 = 0, fWinVertPos1 = 0, fWinWid1 = 0, fStartBottom2 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pFamIns,
                ref fWinHorizPos1, ref fWinVertPos1, ref fWinWid1, ref fStartBottom2);
            //fWinHorizPos总是靠左边的，retype拆分墙时需要
            if (fWinHorizPos + fWinWid > fWinHorizPos1 + fWinWid1)
            {
                // This swap keeps the opening with the larger right edge in the ...1 slot; all
                // later X values use fWinHorizPos1 + fWinWid1.
                float t = fWinHorizPos;
                fWinHorizPos = fWinHorizPos1;
                fWinHorizPos1 = t;
                t = fWinVertPos;
                fWinVertPos = fWinVertPos1;
                fWinVertPos1 = t;
                t = fWinWid;
                fWinWid = fWinWid1;
                fWinWid1 = t;
                t = fStartBottom1;
                fStartBottom1 = fStartBottom2;
                fStartBottom2 = t;
            }
            //洞口之间小于44cm不绘制原来的N号剖面
            if (width - fWinHorizPos1 - fWinWid1 < 0.44f)
            {
                // Rejects a right pier under 0.44 before any lookup or view creation.
                return false;
            }

            short sType = 2;

            TCell pCell = null;
            TCell pCellOut = null;

            short interval = 200;
            sbyte diameter = 8;
            // The spacing read here decides whether this section is drawn at all, so the lookup
            // must come before the check that follows.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(
                TEleSteelWall.m_sAColDensitySteel, ref pCell, ref pCellOut,
                ref sType))
            {
                if (pCell != null)
                {
                    if (pCell.GetCellType() == 9)
                    {
                        pCell.SizeToStates();
                        diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                        interval = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            float fTwoLayersDiam = GetSteelDiam(diameter, 3);

            // Spacings of 130 or more return false with no view created; this method only handles
            // the dense case that the first method's even-rounding also targets.
            if (interval >= 130)
            {
                return false;
            }

            string sTitle = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20; //1:20大样图比例
            sTitle = iSectNo.ToString();
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform etmTrans = pFamIns.GetTransform();
            Transform newTrans = Transform.Identity;

            newTrans.BasisX = new XYZ(etmTrans.BasisX.X, etmTrans.BasisX.Y, etmTrans.BasisX.Z);
            newTrans.BasisZ = new XYZ(-etmTrans.BasisZ.X, -etmTrans.BasisZ.Y, -etmTrans.BasisZ.Z);
            newTrans.BasisY = new XYZ(-etmTrans.BasisY.X, -etmTrans.BasisY.Y, -etmTrans.BasisY.Z);

            fDevX = 0.5f * (width * 0.5f + TEleSteelWall.m_fLeftRightLen - width * 0.5f + fWinHorizPos1 + fWinWid1);
            fDevY = 0;
            // This starting estimate uses half of fStartBottom2, where the first method uses a
            // quarter.
            fDevZ = fWinVertPos1 + fStartBottom2 / 2;

            int nTieNum;
            float fDevZ3 = height - 0.055f - 0.08f - 0.12f - 0.4f;
            nTieNum = (int)(fDevZ3 / (interval * 0.001f) - 0.001f);
            if (nTieNum < 1)
            {
                nTieNum = 1;
            }
            float fYHideBottom = 0.5f * (fDevZ3 - interval * 0.001f * (nTieNum - 1));
            int niHideNum = (int)((height - fDevZ - 2 * fYHideBottom - 0.055f) / (0.001f * interval) + 0.5f);
            if (niHideNum < 1)
            {
                niHideNum = 1;
            }

            //水平外侧筋主要是一套水平外侧筋（8@200/8@200），两套水平外侧筋（10@120*2+8@200*1）
            if (interval < 130)
            {
                niHideNum = (niHideNum / 2) * 2;
            }

            // The decrement moves the cut one spacing lower. Example: height 2.8, interval 100,
            // fYPos 0.9 and bottom 0.6 give 21 ties, fYHideBottom 0.0725, and a start of 1.2. (1.4
            // / 0.1 + 0.5) gives 14, which stays even and becomes 13, so the cut is at 2.8 - 1.5 =
            // 1.3. A count of 1 becomes 0 and then -1, which puts the cut one spacing above the
            // top row.
            niHideNum--; //补全UI节点太密时，UI给画了一根线，导致yUI中水平外侧筋与自画的不一样

            fDevZ = height - (0.055f + 2 * fYHideBottom + (niHideNum) * 0.001f * interval);

            double fTemp = 0;
            double fDevYFeet = fTemp, fDevXFeet = fTemp, fDevZFeet = fTemp;
            UserToDevice(fDevX, fDevY, ref fDevXFeet, ref fDevYFeet);
            UserToDevice(fDevZ, ref fDevZFeet);
            XYZ dWinVertMax = new XYZ(fDevXFeet, fDevYFeet, fDevZFeet);

            if (etmTrans != null)
            {
                dWinVertMax = etmTrans.OfPoint(dWinVertMax);
            }

            newTrans.Origin = dWinVertMax;
            sectionBox.Transform = newTrans;
            float fGap = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box is sized exactly as in the first method, so it still includes the
            // m_fLeftRightLen extension even though the chain below stops at the wall end.
            UserToDevice(0.5f * (width - fWinHorizPos1 - fWinWid1 + TEleSteelWall.m_fLeftRightLen) + 6 * fGap,
                0.5f * thickness + s_fUGap + s_fRLen + 6 * fGap, ref fDevXFeet, ref fDevYFeet); //轮廓四周比墙尺寸原向外放大6毫米  
            UserToDevice(0.06f, ref fDevZFeet);

            sectionBox.Min = new XYZ(-fDevXFeet, -fDevYFeet, -fDevZFeet);
            sectionBox.Max = new XYZ(fDevXFeet, fDevYFeet, fDevZFeet);

            // The view name and title match the first method's, and the detail number below is set
            // the same way.
            View viewSectSingle = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sTitle, sectionBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = viewSectSingle;
            viewSectSingle.DisplayStyle = DisplayStyle.Wireframe; //视图显示模式设为线框
            //20200126 1号剖面改为注释1-1，以防止和标注符号混乱
            Parameter p = viewSectSingle.get_Parameter(BuiltInParameter.VIEWER_DETAIL_NUMBER);
            if (p != null)
            {
                p.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }

            SetSteelShowInView(pEle, viewSectSingle, false);

            // The same full-thickness mark beyond the extension end as in the first method.
            float fMarkX1 = 0.5f * width + fGap + TEleSteelWall.m_fLeftRightLen + 10 * fGap;
            float fMarkY1 = -0.5f * thickness;
            float fMarkZ1 = fDevZ;
            float fMarkX2 = fMarkX1;
            float fMarkY2 = 0.5f * thickness;
            float fMarkZ2 = fMarkZ1;
            MarkInter(
                etmTrans, pEle,
                fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 + 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 + 6 * fGap, fMarkY2, fMarkZ2,
                null);

            sbyte bDia = 16;
            sbyte dTemp2 = 3;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(
                TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        dTemp2 = TGsGlobal.WStates.Parameter.Steel.type;
                        bDia = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            float fDiam = GetSteelDiam(bDia, 3);//配筋用三级钢
            float fGap1 = 0.055f;
            fGap1 = TEleSteelWall.m_fDistToEdge;
            // The cover marks and the full-thickness mark left of the opening edge repeat the
            // first method's geometry.
            fMarkX1 = -0.5f * width + fWinHorizPos1 + fWinWid1 - fGap;
            fMarkZ1 = fDevZ;
            fMarkX2 = fMarkX1;
            fMarkZ2 = fMarkZ1;
            fMarkY1 = -0.5f * thickness;
            fMarkY2 = -0.5f * thickness + fGap1 - 0.5f * fDiam * 0.001f - 0.5f * fTwoLayersDiam * 0.001f;
            MarkInter(
                etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 - 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 - 6 * fGap, fMarkY2, fMarkZ2, null);
            fMarkY1 = 0.5f * thickness - fGap1 + 0.5f * fDiam * 0.001f + 0.5f * fTwoLayersDiam * 0.001f;
            fMarkY2 = 0.5f * thickness;
            MarkInter(
                etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 - 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 - 6 * fGap, fMarkY2, fMarkZ2, null);

            fMarkX1 = -0.5f * width + fWinHorizPos1 + fWinWid1 - fGap - 4 * fGap;
            fMarkY1 = -0.5f * thickness;
            fMarkZ1 = fDevZ;
            fMarkX2 = fMarkX1;
            fMarkY2 = 0.5f * thickness;
            fMarkZ2 = fMarkZ1;
            MarkInter(
                etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                fMarkX1 - 6 * fGap, fMarkY1, fMarkZ1, fMarkX2 - 6 * fGap, fMarkY2, fMarkZ2, null);

            sbyte bDia2 = 6;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(
                TEleSteelWall.m_sPullSteel, ref pCell, ref pCellOut,
                ref sType))
            {
                if (pCell != null)
                {
                    if (pCell.GetCellType() == 9)
                    {
                        pCell.SizeToStates();
                        bDia2 = TGsGlobal.WStates.Parameter.Density.diameter;
                        short interval2 = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            float fDiam2 = GetSteelDiam(bDia2, 3);
            float fDiam10 = GetSteelDiam(10, 3);
            // The tie diameter is read, but only fDiam10 feeds no mark here; fDiam2 is also unused
            // in this method.
            fMarkY1 = -0.5f * thickness - fGap;
            fMarkZ1 = -fGap;
            fMarkY2 = fMarkY1;
            fMarkZ2 = fMarkZ1;
            float fTemp2 = (width - fWinHorizPos1 - fWinWid1);
            //右边空间要大于44公分才用分布筋
            if (fTemp2 >= 0.44f)
            {
                // The chain covers fDevX0 to the wall end in a single link, followed by the same
                // three links from the opening edge. It is continuous from the opening edge to
                // 0.5w, with no extension link and no end offset.
                float fDevX0 = -0.5f * width + fWinHorizPos1 + fWinWid1 + 0.05f + 0.3f;
                fMarkX2 = 0.5f * width;
                fMarkX1 = fDevX0 + 0.5f * fDiam * 0.001f + 0.5f * fTwoLayersDiam * 0.001f;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                fMarkX1 = -0.5f * width + fWinHorizPos1 + fWinWid1;
                fMarkX2 = -0.5f * width + fWinHorizPos1 + fWinWid1 + 0.05f - 0.5f * fDiam * 0.001f - 0.5f * fTwoLayersDiam * 0.001f;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                fMarkX1 = fMarkX2;
                fMarkX2 = -0.5f * width + fWinHorizPos1 + fWinWid1 + 0.05f + 0.15f + 0.5f * fDiam * 0.001f + 0.5f * fTwoLayersDiam * 0.001f;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                fMarkX1 = fMarkX2;
                fMarkX2 = fMarkX1 + 0.15f;
                MarkInter(
                    etmTrans, pEle, fMarkX1, fMarkY1, fMarkZ1, fMarkX2, fMarkY2, fMarkZ2,
                    fMarkX1, fMarkY1 - 6 * fGap, fMarkZ1, fMarkX2, fMarkY2 - 6 * fGap, fMarkZ2, null);
                //水平外侧筋
                if (TEleSteelWall.m_pAColDensitySteels[10] != null)
                {
                    // The only tag sits 0.275 right of the opening edge, midway along the third
                    // link.
                    float temp1 = -0.5f * width + fWinHorizPos1 + fWinWid1 + 0.05f + 0.15f + 0.075f;
                    float temp2 = 0.5f * thickness + s_fUGap + s_fRLen + 4f * fGap;
                    float temp3 = fDevZ;
                    AddATag(
                        etmTrans, viewSectSingle,
                        TEleSteelWall.m_pAColDensitySteels[10],
                        temp1, temp2, temp3,
                        810);
                }
            }
            // Clears the shared canvas view, as in the first method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }
}
