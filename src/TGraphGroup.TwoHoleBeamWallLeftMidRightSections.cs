/*
 * Draws three section views of a precast beam-wall family instance that has two holes: one cut
 * left of the first hole, one between the holes, and one right of the second hole. Each method
 * reads the wall size and both hole sizes, then orders the holes so the first has the smaller
 * fHoleX + fHoleZ. It picks a cut depth fStart from the horn-steel spacing, builds a section box
 * around a transformed origin, creates the view through FormPartSectView, and then places
 * dimension chains and one steel tag. All three methods share global drawing state:
 * CanvasWin.proportion is set to 20, and CanvasWin.m_pView holds the new view while marks are
 * placed and is then set back to null. Sizes are in metres, and spacings read in millimetres are
 * scaled by 0.001.
 */
using System;

using GsNetTools;
using PrivoNiaTools;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using PrivoNia.Properties;

using PrivoNia;

using PrivoNia;
using System.Windows;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 线管集中预留处理过预留洞,预制梁墙左剖面图
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="iSectNo"></param>
        /// <returns></returns>
        public bool DrawBeamWallLeftSectViewForTwoHole(Element pEle, Int32 iSectNo)
        {
            // Only an element whose runtime type is exactly FamilyInstance is accepted; a subclass
            // or any other element returns false before any view is made or global state is
            // touched.
            if (pEle.GetType() != typeof(FamilyInstance))
            { return false; }
            FamilyInstance pBeamWall = (FamilyInstance)pEle;
            //得到梁墙的尺寸参数
            float fWidth = 0, fHeight = 0, fLength = 0;
            // Height, length and width are filled by reference in that argument order; a false
            // result ends the method with no view created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pBeamWall, ref fHeight,
                ref fLength, ref fWidth))
            {
                return false;
            }

            // These defaults stand if GetPreBeamWallOtherSize leaves them unchanged. Of these
            // values only fDis shapes the layout, as the lower bound for fTop; fLeft, fRight, fTop
            // and fBottom are reused further down as dimension coordinates and overwritten first.
            float fLeft = (float)0.1, fRight = (float)0.06,
                fTop = (float)0.1, fBottom = (float)0.10, fDis = (float)0.1, fZTop = (float)0.37;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pBeamWall,
                ref fLeft, ref fRight, ref fTop, ref fBottom, ref fDis, ref fZTop);
            //得到预制过梁墙洞口的信息
            float fHoleX = (float)0, fHoleY = (float)0, fHoleZ = (float)0, fHoleR = (float)0;
            // Hole values stay 0 if the call does not set them, and a zero fHoleY selects the
            // 0.025 deduction below.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pBeamWall, ref fHoleX,
                ref fHoleY, ref fHoleZ, ref fHoleR);
            //得到预制过梁墙第二个洞口的信息
            float fHoleX2 = (float)0, fHoleY2 = (float)0, fHoleZ2 = (float)0, fHoleR2 = (float)0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pBeamWall, ref fHoleX2,
                 ref fHoleY2, ref fHoleZ2, ref fHoleR2);
            // Swaps all four values of the two holes so that hole 1 has the smaller fHoleX +
            // fHoleZ; every later formula relies on this order. Example: X 1.2, Z 0.4 against X2
            // 0.2, Z2 0.3 compares 1.6 > 0.5, so the second set becomes hole 1.
            if (fHoleX + fHoleZ > fHoleX2 + fHoleZ2)
            {
                float fTemp = fHoleX;
                fHoleX = fHoleX2;
                fHoleX2 = fTemp;

                fTemp = fHoleY;
                fHoleY = fHoleY2;
                fHoleY2 = fTemp;

                fTemp = fHoleZ;
                fHoleZ = fHoleZ2;
                fHoleZ2 = fTemp;

                fTemp = fHoleR;
                fHoleR = fHoleR2;
                fHoleR2 = fTemp;
            }

            // sType, pCell and pCell2 are passed by reference to TransDensity; 200 mm is the
            // horn-steel spacing kept when the lookup fails or the returned cell is not of type 9.
            short sType = 2;
            TCell pCell = null; TCell pCell2 = null;
            short sDensity = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel,
                ref pCell, ref pCell2, ref sType))
            {
                // Only a first cell of type 9 is sized into the shared Parameter.Density state,
                // and the spacing is then read back from Density.interval, so SizeToStates must
                // run before that read.
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    Int16 iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    sDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    Int16 iLayer = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            // fTop becomes the larger of fDis and fHoleY; fL below is the distance from fTop to
            // fHoleY + fHoleR after taking off 0.04 and a further deduction.
            fTop = fDis;
            if (fTop < fHoleY)
            {
                fTop = fHoleY;
            }

            int i, iNumOfInter;
            float fL;
            // A near-zero fHoleY takes 0.025 as the extra deduction instead of 0.05. Example:
            // fHoleY 0.3, fHoleR 0.4 and fTop 0.3 give fL = 0.3 + 0.4 - 0.04 - 0.05 - 0.3 = 0.31.
            if (fHoleY < (float)0.001)
            {
                fL = fHoleY + fHoleR - (float)0.04
                    - (float)0.025 - fTop;
            }
            else
            {
                fL = fHoleY + fHoleR - (float)0.04
                    - (float)0.05 - fTop;
            }
            // Counts whole spacings in fL. The 0.001 shift stops an exact multiple from counting
            // one extra, so 0.4 / 0.2 gives 1, not 2; 0.31 / 0.2 gives (int)1.549 = 1. A short or
            // negative fL is raised to 1.
            iNumOfInter = (int)(fL / (sDensity * 0.001) - 0.001);
            if (iNumOfInter < 1)
            {
                iNumOfInter = 1;
            }

            float[] pdInterval = new float[iNumOfInter + 1];
            // pdInterval[0] is half of what is left of fL after iNumOfInter - 1 full spacings; the
            // intervals are later taken away from the starting depth in array order.
            pdInterval[0] = (float)(0.5 * (fL - sDensity * 0.001 * (iNumOfInter - 1)));
            // A remainder of at most half a spacing is merged into one first interval and the
            // count drops by one; otherwise the first two entries both hold the half remainder and
            // full spacings follow. Example: fL 0.15 at 0.2 gives count 1 and 0.075, merged to
            // 0.15 with count 0; fL 0.5 gives count 2 and intervals 0.15, 0.15, 0.2.
            if (pdInterval[0] <= 0.5 * sDensity * 0.001)
            {
                pdInterval[0] = pdInterval[0] * 2;
                iNumOfInter--;
                for (i = 1; i < iNumOfInter - 1 + 2; i++)
                {
                    pdInterval[i] = (float)(sDensity * 0.001);
                }
            }
            else
            {
                pdInterval[1] = pdInterval[0];
                for (i = 2; i < iNumOfInter - 1 + 2; i++)
                {
                    pdInterval[i] = (float)(sDensity * 0.001);
                }
            }

            // fStart, later the local Z of the view origin and of every mark, begins at fHoleY +
            // fHoleR - 0.04 and steps back over the first (iNumOfInter + 1) / 2 intervals.
            // Example: 0.66 minus pdInterval[0] 0.155 gives 0.505; with count 0 no step is taken.
            float fStart = fHoleY + fHoleR - (float)0.04;
            for (i = 0; i < ((iNumOfInter - 1 + 2) / 2); i++)
            {
                fStart = fStart - pdInterval[i];
            }

            //先创建剖面视图
            string strSectNo = "";
            // Sets the drawing scale to 20 on the shared canvas before any conversion or mark;
            // fMM8TOMeter below assumes the same factor.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSectNo = iSectNo.ToString();

            //设置剖面视图的ViewRange
            BoundingBoxXYZ pBoxXYZ = new BoundingBoxXYZ();
            Transform pBasisTransform = pBeamWall.GetTransform();
            // The section transform keeps the family's X axis and negates Y and Z. Negating both
            // keeps the basis right-handed, since X × (−Y) = −Z, while negating only one would
            // make it left-handed.
            Transform pTransform = Transform.Identity;
            pTransform.BasisX = new XYZ(pBasisTransform.BasisX.X, pBasisTransform.BasisX.Y,
                pBasisTransform.BasisX.Z);
            pTransform.BasisZ = new XYZ(-pBasisTransform.BasisZ.X, -pBasisTransform.BasisZ.Y,
                -pBasisTransform.BasisZ.Z);
            //纠正
            pTransform.BasisY = new XYZ(-pBasisTransform.BasisY.X, -pBasisTransform.BasisY.Y,
                -pBasisTransform.BasisY.Z);
            float fLengthX = 0f, fLengthY = 0f;
            XYZ pBasisOrigin = null;
            Double dBasisOriginLengthX = 0; Double dBasisOriginLengthY = 0; Double dBasisOriginLengthZ = 0;
            // The origin's local X is the midpoint of the strip from -0.5*fWidth - m_fLeftRightLen
            // to -0.5*fWidth + fHoleX. Example: width 2.0, extension 0.3 and fHoleX 0.8 give 0.5 ×
            // (−1.3 − 0.2) = −0.75.
            fLengthX = (float)(0.5 * (-0.5 * fWidth - TEleSteelBeamWall.m_fLeftRightLen - 0.5 * fWidth + fHoleX));
            UserToDevice(fLengthX, fLengthY, ref dBasisOriginLengthX, ref dBasisOriginLengthY);
            UserToDevice((float)(fStart),
                ref dBasisOriginLengthZ);
            pBasisOrigin = new XYZ(dBasisOriginLengthX, dBasisOriginLengthY,
                        dBasisOriginLengthZ);
            // The origin is built in the family's local frame from the UserToDevice results and
            // mapped to model coordinates with OfPoint before it becomes the box transform's
            // origin.
            if (pBasisTransform != null)
            {
                pBasisOrigin = pBasisTransform.OfPoint(pBasisOrigin);
            }
            pTransform.Origin = pBasisOrigin;
            pBoxXYZ.Transform = pTransform;
            //圈定范围宽和高
            const float fOffsetX = 8; const float fOffsetY = 10;//单位：图上所占毫米
            const float fMM8TOMeter = 0.001f * 20;
            // The box half-width is half of fHoleX plus the larger of m_fLeftRightLen and
            // m_fBottomStretchLen, plus the 8 mm margin; the half-height is half of fHeight plus
            // the 10 mm margin.
            float WidthValue = TEleSteelBeamWall.m_fLeftRightLen;
            if (WidthValue < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                WidthValue = TEleSteelBeamWall.m_fBottomStretchLen;
            }
            UserToDevice(0.5f * (fHoleX + WidthValue)
                + fOffsetX * fMM8TOMeter, 0.5f * fHeight + fOffsetY * fMM8TOMeter, ref dBasisOriginLengthX,
                ref dBasisOriginLengthY);
            // The half-depth is half a horn-steel spacing, so the box is one spacing deep around
            // fStart: 200 mm gives ±0.1 before conversion. Min and Max mirror each other, so the
            // box is centred on the origin.
            UserToDevice(0.5f * sDensity * 0.001f, ref dBasisOriginLengthZ);
            pBoxXYZ.Min = new XYZ(-dBasisOriginLengthX,
                -dBasisOriginLengthY,
                -dBasisOriginLengthZ);//location
            pBoxXYZ.Max = new XYZ(dBasisOriginLengthX, dBasisOriginLengthY,
                dBasisOriginLengthZ);

            //创建一个剖面视图，View的方向由BoundingBoxXYZ的Transform属性决定，
            //剖切范围决定了BoundingBoxXYZ的Min和Max属性的坐标值
            Autodesk.Revit.DB.View pViewSection = TGsGlobal.States.GraphGroup.FormPartSectView
                ("预制梁墙剖面图", strSectNo, pBoxXYZ);

            // The new view is held on the shared canvas while the marks and the tag below are
            // placed, and it is set back to null before the method returns true.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pViewSection;

            pViewSection.DisplayStyle = DisplayStyle.Wireframe;
            // VIEW_DESCRIPTION, when the view has it, gets the section number twice, so section 3
            // gives "3-3".
            Autodesk.Revit.DB.Parameter pParaSymbol = pViewSection.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParaSymbol != null)
            {
                pParaSymbol.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            SetSteelShowInView(pEle, pViewSection, false);

            // Overall height dimension: a vertical line at x = 0.5*fWidth + m_fLeftRightLen + 0.22
            // (1 + 10 paper mm) from -0.5*fHeight to 0.5*fHeight at depth fStart. The second point
            // set is the same line moved 0.12 (6 mm) further out.
            fLeft = (float)(0.5 * fWidth + fMM8TOMeter + TEleSteelBeamWall.m_fLeftRightLen +
                10 * fMM8TOMeter);//10为标注线文字到标注线距离
            fBottom = (float)(-0.5 * fHeight);

            fDis = (float)(fStart);
            fRight = (float)(fLeft);
            fTop = (float)(0.5 * fHeight);
            //标注
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
                fLeft + 6 * fMM8TOMeter, fBottom, fDis, fRight + 6 * fMM8TOMeter, fTop, fDis);

            // At x = -(0.5*fWidth + m_fLeftRightLen + 0.02) the height is split into three chained
            // dimensions: 0.03 at the bottom, the middle part and 0.03 at the top. fHeight 0.6
            // gives 0.03, 0.54 and 0.03, with the offset points 0.12 further left.
            fLeft = (float)(-(0.5 * fWidth + fMM8TOMeter + TEleSteelBeamWall.m_fLeftRightLen));
            fRight = (float)(fLeft);
            fBottom = (float)(-0.5 * fHeight);
            fTop = (float)(-0.5 * fHeight + 0.03);
            float fHeight2 = (float)(0.5 * fHeight - 0.03);
            //标注
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
                fLeft - 6 * fMM8TOMeter, fBottom, fDis, fRight - 6 * fMM8TOMeter, fTop, fDis);
            //标注
            MarkInter(pBasisTransform, pEle, fLeft, fTop, fDis, fRight, fHeight2, fDis,
               fLeft - 6 * fMM8TOMeter, fTop, fDis, fRight - 6 * fMM8TOMeter, fHeight2, fDis);
            //标注
            fTop = (float)(0.5 * fHeight);
            MarkInter(pBasisTransform, pEle, fLeft, fHeight2, fDis, fRight, fTop, fDis,
               fLeft - 6 * fMM8TOMeter, fHeight2, fDis, fRight - 6 * fMM8TOMeter, fTop, fDis);

            // A tag for m_pHornSteels[2] is placed only when that entry is set, at x = -0.5*fWidth
            // + 0.1 and 0.08 (4 mm) above the top, at depth fStart.
            if (TEleSteelBeamWall.m_pHornSteels[2] != null)
            {
                float fLeftVert1 = (float)(-0.5 * fWidth + 0.1);
                float fTopVert1 = (float)(0.5 * fHeight + 4 * fMM8TOMeter);
                float fLocationVert1 = fStart;
                AddATag(pBasisTransform, pViewSection, TEleSteelBeamWall.m_pHornSteels[2], fLeftVert1,
                    fTopVert1, fLocationVert1, 810);
            }

            //获取间距值
            short sDensity1 = (short)300;
            // Same lookup as above for the vertical steel, reusing and overwriting pCell and
            // sType; 300 mm is kept unless a type-9 cell supplies a spacing.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCell,
                ref pCell2, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    Int16 iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    sDensity1 = TGsGlobal.WStates.Parameter.Density.interval;
                    Int16 iLayer = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Counts bars that fit between -0.5*fWidth + 0.025 and 0.05 before -0.5*fWidth +
            // fHoleX, truncated and raised to at least 1. fHoleX 0.8 at 300 mm gives (int)((0.725
            // / 0.3) - 0.001) = 2.
            iNumOfInter = (int)((fHoleX - 0.025 - 0.05) / (sDensity1 * 0.001) - 0.001);
            if (iNumOfInter < 1)
            {
                iNumOfInter = 1;
            }
            //标注箍筋间距:起始为【左边距离】因箍筋长度不固定而用户又要出图，
            //故间距与箍筋长度按【左边距离】为起点向右排列.
            fBottom = (float)(-(0.5 * fHeight + fMM8TOMeter));
            fTop = fBottom;
            // The bottom chain lies at y = -(0.5*fHeight + 0.02), and each MarkInter starts where
            // the previous one ended. It first spans the extension strip up to -0.5*fWidth, then
            // 0.025 to the first bar.
            fLeft = (float)(-0.5 * fWidth - TEleSteelBeamWall.m_fLeftRightLen);
            fRight = (float)(-0.5 * fWidth);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);
            fLeft = fRight;
            fRight = (float)(-0.5 * fWidth + 0.025);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);

            // Bar points are centred on the midpoint of -0.5*fWidth + 0.025 and -0.5*fWidth +
            // fHoleX - 0.05 and spaced by sDensity1. Width 2.0, fHoleX 0.8 and 300 mm give
            // midpoint -0.6125, points -0.7625 and -0.4625, and the chain -1.0, -0.975, -0.7625,
            // -0.4625, -0.25, -0.2.
            for (i = 0; i < iNumOfInter; i++)
            {
                fLeft = fRight;
                fRight = (float)(0.5 * (-0.5 * fWidth + 0.025 - 0.5 * fWidth + fHoleX - 0.05) -
                    0.5 * (iNumOfInter - 1) * 0.001 * sDensity1 + 0.001 * sDensity1 * i);
                //标注箍筋根数，如赊8@300 (5)
                MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
                fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);
            }
            // The gap to 0.05 before the hole position and the last 0.05 up to -0.5*fWidth +
            // fHoleX close the chain.
            fLeft = fRight;
            fRight = (float)(-0.5 * fWidth + fHoleX - 0.05);

            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);
            fLeft = fRight;
            fRight = (float)(-0.5 * fWidth + fHoleX);

            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);

            // The shared view is cleared only on this path; each early return above happens before
            // it is set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

            return true;
        }
        /// <summary>
        /// 线管集中预留处理过预留洞,预制梁墙中剖面图
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="iSectNo"></param>
        /// <returns></returns>
        public bool DrawBeamWallMidSectViewForTwoHole(Element pEle, Int32 iSectNo)
        {
            // Same element-type and size checks as the left section, returning false before any
            // view or state change.
            if (pEle.GetType() != typeof(FamilyInstance))
            { return false; }
            FamilyInstance pBeamWall = (FamilyInstance)pEle;
            //得到梁墙的尺寸参数
            float fWidth = 0, fHeight = 0, fLength = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pBeamWall, ref fHeight,
                ref fLength, ref fWidth))
            {
                return false;
            }

            float fLeft = (float)0.1, fRight = (float)0.06,
                fTop = (float)0.1, fBottom = (float)0.10, fDis = (float)0.1, fZTop = (float)0.37;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pBeamWall,
                ref fLeft, ref fRight, ref fTop, ref fBottom, ref fDis, ref fZTop);
            //得到预制过梁墙洞口的信息
            float fHoleX = (float)0, fHoleY = (float)0, fHoleZ = (float)0, fHoleR = (float)0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pBeamWall, ref fHoleX,
                ref fHoleY, ref fHoleZ, ref fHoleR);
            //得到预制过梁墙第二个洞口的信息
            float fHoleX2 = (float)0, fHoleY2 = (float)0, fHoleZ2 = (float)0, fHoleR2 = (float)0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pBeamWall, ref fHoleX2,
                 ref fHoleY2, ref fHoleZ2, ref fHoleR2);
            // Same hole ordering as the left section; the bar gap below is measured from hole 1's
            // fHoleX + fHoleZ to hole 2's fHoleX2.
            if (fHoleX + fHoleZ > fHoleX2 + fHoleZ2)
            {
                float fTemp = fHoleX;
                fHoleX = fHoleX2;
                fHoleX2 = fTemp;

                fTemp = fHoleY;
                fHoleY = fHoleY2;
                fHoleY2 = fTemp;

                fTemp = fHoleZ;
                fHoleZ = fHoleZ2;
                fHoleZ2 = fTemp;

                fTemp = fHoleR;
                fHoleR = fHoleR2;
                fHoleR2 = fTemp;
            }

            short sType = 2;
            TCell pCell = null; TCell pCell2 = null;
            short sDensity = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel,
                ref pCell, ref pCell2, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    Int16 iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    sDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    Int16 iLayer = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // fTop becomes the largest of fHoleY, fHoleY2 and fDis, and fNewBottom the smaller of
            // the two fHoleY + fHoleR sums, so fL spans the overlap of both holes' ranges.
            // Example: Y 0.3, R 0.4, Y2 0.2, R2 0.6 and fDis 0.1 give fTop 0.3, fNewBottom 0.7 and
            // fL 0.7 - 0.09 - 0.3 = 0.31.
            fTop = fHoleY;
            if (fTop < fHoleY2)
            {
                fTop = fHoleY2;
            }

            int i, iNumOfInter;
            float fL;
            float fNewBottom;
            if (fHoleY + fHoleR > fHoleY2 + fHoleR2)
            {
                fNewBottom = fHoleY2 + fHoleR2;
            }
            else
            {
                fNewBottom = fHoleY + fHoleR;
            }

            if (fTop < fDis)
            {
                fTop = fDis;
            }

            // Only the first hole's fHoleY chooses between the 0.025 and 0.05 deductions.
            if (fHoleY < (float)0.001)
            {
                fL = fNewBottom - (float)0.04 - (float)0.025 - fTop;
            }
            else
            {
                fL = fNewBottom - (float)0.04 - (float)0.05 - fTop;
            }
            // Counting and the split of pdInterval follow the left section step for step.
            iNumOfInter = (int)(fL / (sDensity * 0.001) - 0.001);
            if (iNumOfInter < 1)
            {
                iNumOfInter = 1;
            }

            float[] pdInterval = new float[iNumOfInter + 1];
            pdInterval[0] = (float)(0.5 * (fL - sDensity * 0.001 * (iNumOfInter - 1)));
            if (pdInterval[0] <= 0.5 * sDensity * 0.001)
            {
                pdInterval[0] = pdInterval[0] * 2;
                iNumOfInter--;
                for (i = 1; i < iNumOfInter - 1 + 2; i++)
                {
                    pdInterval[i] = (float)(sDensity * 0.001);
                }
            }
            else
            {
                pdInterval[1] = pdInterval[0];
                for (i = 2; i < iNumOfInter - 1 + 2; i++)
                {
                    pdInterval[i] = (float)(sDensity * 0.001);
                }
            }

            // Here fStart steps back over (iNumOfInter + 1) * 2 / 3 intervals in integer
            // arithmetic, about two thirds instead of half: count 0 gives 0 steps, 1 gives 1, 2
            // gives 2 and 4 gives 3.
            float fStart = fNewBottom - (float)0.04;
            for (i = 0; i < ((iNumOfInter - 1 + 2) * 2 / 3); i++)
            {
                fStart = fStart - pdInterval[i];
            }

            //先创建剖面视图
            string strSectNo = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSectNo = iSectNo.ToString();

            //设置剖面视图的ViewRange
            BoundingBoxXYZ pBoxXYZ = new BoundingBoxXYZ();
            Transform pBasisTransform = pBeamWall.GetTransform();
            Transform pTransform = Transform.Identity;
            pTransform.BasisX = new XYZ(pBasisTransform.BasisX.X, pBasisTransform.BasisX.Y,
                pBasisTransform.BasisX.Z);
            pTransform.BasisZ = new XYZ(-pBasisTransform.BasisZ.X, -pBasisTransform.BasisZ.Y,
                -pBasisTransform.BasisZ.Z);
            //校正
            pTransform.BasisY = new XYZ(-pBasisTransform.BasisY.X, -pBasisTransform.BasisY.Y,
                -pBasisTransform.BasisY.Z);
            float fLengthX = 0f, fLengthY = 0f;
            XYZ pBasisOrigin = null;
            Double dBasisOriginLengthX = 0; Double dBasisOriginLengthY = 0; Double dBasisOriginLengthZ = 0;
            // The origin's local X is the midpoint between -0.5*fWidth + fHoleX + fHoleZ and
            // -0.5*fWidth + fHoleX2. Width 2.0, fHoleX 0.3, fHoleZ 0.4 and fHoleX2 1.5 give 0.5 ×
            // (−0.3 + 0.5) = 0.1.
            fLengthX = (float)(0.5 * (-0.5 * fWidth + fHoleX2 - 0.5 * fWidth + fHoleX + fHoleZ));
            UserToDevice(fLengthX, fLengthY, ref dBasisOriginLengthX, ref dBasisOriginLengthY);
            UserToDevice((float)(fStart),
                ref dBasisOriginLengthZ);
            pBasisOrigin = new XYZ(dBasisOriginLengthX, dBasisOriginLengthY,
                        dBasisOriginLengthZ);
            if (pBasisTransform != null)
            {
                pBasisOrigin = pBasisTransform.OfPoint(pBasisOrigin);
            }
            pTransform.Origin = pBasisOrigin;
            pBoxXYZ.Transform = pTransform;
            //圈定范围宽和高
            const float fOffsetX = 8; const float fOffsetY = 10;//单位：图上所占毫米
            const float fMM8TOMeter = 0.001f * 20;
            float WidthValue = TEleSteelBeamWall.m_fLeftRightLen;
            if (WidthValue < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                WidthValue = TEleSteelBeamWall.m_fBottomStretchLen;
            }
            UserToDevice(0.5f * (fHoleX + WidthValue)
                + fOffsetX * fMM8TOMeter, 0.5f * fHeight + fOffsetY * fMM8TOMeter, ref dBasisOriginLengthX,
                ref dBasisOriginLengthY);
            UserToDevice(0.5f * sDensity * 0.001f, ref dBasisOriginLengthZ);
            pBoxXYZ.Min = new XYZ(-dBasisOriginLengthX,
                -dBasisOriginLengthY,
                -dBasisOriginLengthZ);//location
            pBoxXYZ.Max = new XYZ(dBasisOriginLengthX, dBasisOriginLengthY,
                dBasisOriginLengthZ);

            //创建一个剖面视图，View的方向由BoundingBoxXYZ的Transform属性决定，
            //剖切范围决定了BoundingBoxXYZ的Min和Max属性的坐标值
            Autodesk.Revit.DB.View pViewSection = TGsGlobal.States.GraphGroup.FormPartSectView
                ("预制梁墙剖面图", strSectNo, pBoxXYZ);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pViewSection;

            pViewSection.DisplayStyle = DisplayStyle.Wireframe;
            Autodesk.Revit.DB.Parameter pParaSymbol = pViewSection.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParaSymbol != null)
            {
                pParaSymbol.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            SetSteelShowInView(pEle, pViewSection, false); ;

            // Full-height dimension at the same outer right position as in the left section.
            fLeft = (float)(0.5 * fWidth + fMM8TOMeter + TEleSteelBeamWall.m_fLeftRightLen +
                 10 * fMM8TOMeter);//10为标注线文字到标注线距离
            fBottom = (float)(-0.5 * fHeight);

            fDis = (float)(fStart);
            fRight = (float)(fLeft);
            fTop = (float)(0.5 * fHeight);
            //标注
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft + 6 * fMM8TOMeter, fBottom, fDis, fRight + 6 * fMM8TOMeter, fTop, fDis);
            //标注
            fLeft = (float)(-0.5 * fWidth + fHoleX + fHoleZ - fMM8TOMeter);
            // The three-part height chain (0.03, middle part, 0.03) sits 0.02 left of -0.5*fWidth
            // + fHoleX + fHoleZ, and each segment starts at the previous fTop.
            fBottom = (float)(-0.5 * fHeight);
            fRight = (float)(fLeft);
            fTop = (float)(-0.5 * fHeight + 0.03);
            //标注
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
              fLeft - 6 * fMM8TOMeter, fBottom, fDis, fRight - 6 * fMM8TOMeter, fTop, fDis);

            //标注
            fBottom = fTop;
            fTop = (float)(0.5 * fHeight - 0.03);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft - 6 * fMM8TOMeter, fBottom, fDis, fRight - 6 * fMM8TOMeter, fTop, fDis);
            //标注
            fBottom = fTop;
            fTop = (float)(0.5 * fHeight);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft - 6 * fMM8TOMeter, fBottom, fDis, fRight - 6 * fMM8TOMeter, fTop, fDis);

            // A tag for m_pHornSteels[6] is placed only when set, 0.1 right of -0.5*fWidth +
            // fHoleX + fHoleZ and 0.08 above the top.
            if (TEleSteelBeamWall.m_pHornSteels[6] != null)
            {
                float fLeftVert1 = (float)(-0.5 * fWidth + fHoleX + fHoleZ + 0.1);
                float fTopVert1 = (float)(0.5 * fHeight + 4 * fMM8TOMeter);
                float fLocationVert1 = fStart;
                AddATag(pBasisTransform, pViewSection, TEleSteelBeamWall.m_pHornSteels[6], fLeftVert1,
                    fTopVert1, fLocationVert1, 810);
            }
            //获取间距值
            short sDensity1 = (short)300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCell,
                ref pCell2, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    Int16 iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    sDensity1 = TGsGlobal.WStates.Parameter.Density.interval;
                    Int16 iLayer = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Counts bars in the gap fHoleX2 - fHoleX - fHoleZ, less 0.05 at each side. Unlike the
            // side sections the count is not raised to 1, so a gap under one spacing gives 0 or
            // less, the loop below runs no times, and the chain goes straight to the closing
            // marks. A 0.8 gap at 300 mm gives (int)2.332 = 2.
            iNumOfInter = (int)((fHoleX2 - fHoleX - fHoleZ - 0.05 - 0.05) / (sDensity1 * 0.001) - 0.001);
            //标注箍筋间距:起始为【左边距离】因箍筋长度不固定而用户又要出图，
            //故间距与箍筋长度按【左边距离】为起点向右排列.
            fBottom = (float)(-(0.5 * fHeight + fMM8TOMeter));
            fTop = fBottom;
            // The chain starts at the hole-1 boundary with a 0.05 step to the first bar.
            fLeft = (float)(-0.5 * fWidth + fHoleX + fHoleZ);
            fRight = (float)(-0.5 * fWidth + fHoleX + fHoleZ + 0.05);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
                fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);
            // Bar points are centred on the same midpoint as the origin and spaced by sDensity1.
            // The example above gives points -0.05 and 0.25 and the chain -0.3, -0.25, -0.05,
            // 0.25, 0.45, 0.5.
            for (i = 0; i < iNumOfInter; i++)
            {
                fLeft = fRight;
                fRight = (float)(0.5 * (-0.5 * fWidth + fHoleX2 - 0.5 * fWidth + fHoleX + fHoleZ)
                    - 0.5 * (iNumOfInter - 1) * 0.001 * sDensity1 + 0.001 * sDensity1 * i);
                //标注箍筋根数，如赊8@300 (5)
                MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
                fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);
            }
            // Closes the chain with the gap to 0.05 before hole 2 and the last 0.05 up to
            // -0.5*fWidth + fHoleX2.
            fLeft = fRight;
            fRight = (float)(-0.5 * fWidth + fHoleX2 - 0.05);

            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);
            fLeft = fRight;
            fRight = (float)(-0.5 * fWidth + fHoleX2);

            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fDis, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fDis, fRight, fTop - 6 * fMM8TOMeter, fDis);

            // Released as in the left section, only on the success path.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

            return true;
        }
        /// <summary>
        /// 线管集中预留处理过预留洞,预制梁墙右剖面图
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="iSectNo"></param>
        /// <returns></returns>
        public bool DrawBeamWallRightSectViewForTwoHole(Element pEle, Int32 iSectNo)
        {
            // Same element-type and size checks as the other two sections.
            if (pEle.GetType() != typeof(FamilyInstance))
            { return false; }
            FamilyInstance pBeamWall = (FamilyInstance)pEle;
            //得到梁墙的尺寸参数
            float fWidth = 0, fHeight = 0, fLength = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pBeamWall, ref fHeight,
                ref fLength, ref fWidth))
            {
                return false;
            }

            float fLeft = (float)0.1, fRight = (float)0.06,
                fTop = (float)0.1, fBottom = (float)0.10, fDis = (float)0.1, fZTop = (float)0.37;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pBeamWall,
                ref fLeft, ref fRight, ref fTop, ref fBottom, ref fDis, ref fZTop);
            //得到预制过梁墙洞口的信息
            float fHoleX = (float)0, fHoleY = (float)0, fHoleZ = (float)0, fHoleR = (float)0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pBeamWall, ref fHoleX,
                ref fHoleY, ref fHoleZ, ref fHoleR);
            //得到预制过梁墙第二个洞口的信息
            float fHoleX2 = (float)0, fHoleY2 = (float)0, fHoleZ2 = (float)0, fHoleR2 = (float)0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pBeamWall, ref fHoleX2,
                 ref fHoleY2, ref fHoleZ2, ref fHoleR2);
            if (fHoleX + fHoleZ > fHoleX2 + fHoleZ2)
            {
                float fTemp = fHoleX;
                fHoleX = fHoleX2;
                fHoleX2 = fTemp;

                fTemp = fHoleY;
                fHoleY = fHoleY2;
                fHoleY2 = fTemp;

                fTemp = fHoleZ;
                fHoleZ = fHoleZ2;
                fHoleZ2 = fTemp;

                fTemp = fHoleR;
                fHoleR = fHoleR2;
                fHoleR2 = fTemp;
            }

            short sType = 2;
            TCell pCell = null; TCell pCell2 = null;
            short sDensity = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel,
                ref pCell, ref pCell2, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    Int16 iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    sDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    Int16 iLayer = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            // Only hole 2 matters here. fTop is the larger of fDis and fHoleY2, and fL and fStart
            // use fHoleY2 + fHoleR2 with the same deductions, the same split and the same
            // (iNumOfInter + 1) / 2 steps as the left section.
            fTop = fDis;
            if (fTop < fHoleY2)
            {
                fTop = fHoleY2;
            }

            int i, iNumOfInter;
            float fL;
            if (fHoleY2 < (float)0.001)
            {
                fL = fHoleY2 + fHoleR2 - (float)0.04
                    - (float)0.025 - fTop;
            }
            else
            {
                fL = fHoleY2 + fHoleR2 - (float)0.04
                    - (float)0.05 - fTop;
            }
            iNumOfInter = (int)(fL / (sDensity * 0.001) - 0.001);
            if (iNumOfInter < 1)
            {
                iNumOfInter = 1;
            }

            float[] pdInterval = new float[iNumOfInter + 1];
            pdInterval[0] = (float)(0.5 * (fL - sDensity * 0.001 * (iNumOfInter - 1)));
            if (pdInterval[0] <= 0.5 * sDensity * 0.001)
            {
                pdInterval[0] = pdInterval[0] * 2;
                iNumOfInter--;
                for (i = 1; i < iNumOfInter - 1 + 2; i++)
                {
                    pdInterval[i] = (float)(sDensity * 0.001);
                }
            }
            else
            {
                pdInterval[1] = pdInterval[0];
                for (i = 2; i < iNumOfInter - 1 + 2; i++)
                {
                    pdInterval[i] = (float)(sDensity * 0.001);
                }
            }

            float fStart = fHoleY2 + fHoleR2 - (float)0.04;
            for (i = 0; i < ((iNumOfInter - 1 + 2) / 2); i++)
            {
                fStart = fStart - pdInterval[i];
            }

            //先创建剖面视图
            string strSectNo = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSectNo = iSectNo.ToString();

            //设置剖面视图的ViewRange
            BoundingBoxXYZ pBoxXYZ = new BoundingBoxXYZ();
            Transform pBasisTransform = pBeamWall.GetTransform();
            Transform pTransform = Transform.Identity;
            pTransform.BasisX = new XYZ(pBasisTransform.BasisX.X,
                pBasisTransform.BasisX.Y, pBasisTransform.BasisX.Z);
            pTransform.BasisZ = new XYZ(-pBasisTransform.BasisZ.X,
                -pBasisTransform.BasisZ.Y, -pBasisTransform.BasisZ.Z);
            //纠正
            pTransform.BasisY = new XYZ(-pBasisTransform.BasisY.X, -pBasisTransform.BasisY.Y,
                -pBasisTransform.BasisY.Z);
            float fLengthX = 0f, fLengthY = 0f;
            XYZ pBasisOrigin = null;
            Double dBasisOriginLengthX = 0; Double dBasisOriginLengthY = 0; Double dBasisOriginLengthZ = 0;
            // The origin's local X is the midpoint between -0.5*fWidth + fHoleX2 + fHoleZ2 and the
            // far end 0.5*fWidth + m_fLeftRightLen. Width 2.0, fHoleX2 1.0, fHoleZ2 0.4 and
            // extension 0.3 give 0.5 × (1.3 + 0.4) = 0.85.
            fLengthX = (float)(0.5 * (0.5 * fWidth + TEleSteelBeamWall.m_fLeftRightLen
                - 0.5 * fWidth + fHoleX2 + fHoleZ2));
            UserToDevice(fLengthX, fLengthY, ref dBasisOriginLengthX, ref dBasisOriginLengthY);
            UserToDevice((float)(fStart),
                ref dBasisOriginLengthZ);
            pBasisOrigin = new XYZ(dBasisOriginLengthX, dBasisOriginLengthY,
                        dBasisOriginLengthZ);
            if (pBasisTransform != null)
            {
                pBasisOrigin = pBasisTransform.OfPoint(pBasisOrigin);
            }
            pTransform.Origin = pBasisOrigin;
            pBoxXYZ.Transform = pTransform;
            //圈定范围宽和高
            const float fOffsetX = 8; const float fOffsetY = 10;//单位：图上所占毫米
            const float fMM8TOMeter = 0.001f * 20;
            float WidthValue = TEleSteelBeamWall.m_fLeftRightLen;
            if (WidthValue < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                WidthValue = TEleSteelBeamWall.m_fBottomStretchLen;
            }
            // The half-width covers half of fWidth - fHoleX2 - fHoleZ2 plus the larger of the two
            // extension lengths, plus the 8 mm margin, so the box spans the solid part to the
            // right of hole 2.
            UserToDevice(0.5f * (fWidth - fHoleX2 - fHoleZ2 + WidthValue) + fOffsetX * fMM8TOMeter, 0.5f * fHeight + fOffsetY * fMM8TOMeter, ref dBasisOriginLengthX,
                ref dBasisOriginLengthY);
            UserToDevice(0.5f * sDensity * 0.001f, ref dBasisOriginLengthZ);
            pBoxXYZ.Min = new XYZ(-dBasisOriginLengthX,
                -dBasisOriginLengthY,
                -dBasisOriginLengthZ);//location
            pBoxXYZ.Max = new XYZ(dBasisOriginLengthX, dBasisOriginLengthY,
                dBasisOriginLengthZ);


            //创建一个剖面视图，View的方向由BoundingBoxXYZ的Transform属性决定，
            //剖切范围决定了BoundingBoxXYZ的Min和Max属性的坐标值
            Autodesk.Revit.DB.View pViewSection = TGsGlobal.States.GraphGroup.FormPartSectView
                ("预制梁墙剖面图", strSectNo, pBoxXYZ);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pViewSection;

            pViewSection.DisplayStyle = DisplayStyle.Wireframe;
            Autodesk.Revit.DB.Parameter pParaSymbol = pViewSection.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParaSymbol != null)
            {
                pParaSymbol.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            SetSteelShowInView(pEle, pViewSection, false);

            fLeft = (float)(0.5 * fWidth + fMM8TOMeter + TEleSteelBeamWall.m_fLeftRightLen
                +10 * fMM8TOMeter);//10为标注线文字到标注线距离
            fBottom = (float)(-0.5 * fHeight);

            // From here on, fHoleX holds fStart and serves only as a depth coordinate next to
            // fDis; the first hole's offset is not available later in this method.
            fHoleX = (float)(fStart);
            fRight = (float)(fLeft);
            fTop = (float)(0.5 * fHeight);
            fDis = (float)(fHoleX);
            //标注
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
               fLeft + 6 * fMM8TOMeter, fBottom, fHoleX, fRight + 6 * fMM8TOMeter, fTop, fDis);
            //标注
            fLeft = (float)(0.5 * fWidth + fMM8TOMeter + TEleSteelBeamWall.m_fLeftRightLen);
            // The three-part height chain is on the right side here, 0.02 outside the extension
            // end, with its offset points 0.12 further right.
            fBottom = (float)(-0.5 * fHeight);
            fHoleX = (float)(fStart);
            fRight = (float)(fLeft);
            fTop = (float)(-0.5 * fHeight + 0.03);
            fDis = (float)(fHoleX);
            //标注
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
              fLeft + 6 * fMM8TOMeter, fBottom, fHoleX, fRight + 6 * fMM8TOMeter, fTop, fDis);

            //标注
            fBottom = fTop;
            fTop = (float)(0.5 * fHeight - 0.03);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
               fLeft + 6 * fMM8TOMeter, fBottom, fHoleX, fRight + 6 * fMM8TOMeter, fTop, fDis);
            //标注
            fBottom = fTop;
            fTop = (float)(0.5 * fHeight);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
               fLeft + 6 * fMM8TOMeter, fBottom, fHoleX, fRight + 6 * fMM8TOMeter, fTop, fDis);

            // A tag for m_pHornSteels[3] is placed only when set, at x = 0.5*fWidth - 0.1, the
            // mirror of the left section's tag position.
            if (TEleSteelBeamWall.m_pHornSteels[3] != null)
            {
                float fLeftVert1 = -(float)(-0.5 * fWidth + 0.1);
                float fTopVert1 = (float)(0.5 * fHeight + 4 * fMM8TOMeter);
                float fLocationVert1 = fStart;
                AddATag(pBasisTransform, pViewSection, TEleSteelBeamWall.m_pHornSteels[3], fLeftVert1,
                    fTopVert1, fLocationVert1, 810);
            }
            //获取间距值
            short sDensity1 = (short)300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCell,
                ref pCell2, ref sType))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    Int16 iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    sDensity1 = TGsGlobal.WStates.Parameter.Density.interval;
                    Int16 iLayer = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Counts bars between 0.05 past hole 2 and 0.025 inside the right face, truncated and
            // at least 1. Width 2.0, fHoleX2 1.0, fHoleZ2 0.4 and 300 mm give (int)((0.525 / 0.3)
            // - 0.001) = 1.
            iNumOfInter = (int)((fWidth - fHoleX2 - fHoleZ2 - 0.025 - 0.05) / (sDensity1 * 0.001) - 0.001);
            if (iNumOfInter < 1)
            {
                iNumOfInter = 1;
            }
            //标注箍筋间距:起始为【右边距离】因箍筋长度不固定而用户又要出图，
            //故间距与箍筋长度按【右边距离】为起点向左排列.
            fBottom = (float)(-(0.5 * fHeight + fMM8TOMeter));
            fTop = fBottom;
            // This chain runs right to left, so each step moves the previous fLeft into fRight:
            // first the extension end to 0.5*fWidth, then 0.025 inside.
            fRight = (float)(0.5 * fWidth + TEleSteelBeamWall.m_fLeftRightLen);
            fLeft = (float)(0.5 * fWidth);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fHoleX, fRight, fTop - 6 * fMM8TOMeter, fDis);
            fRight = fLeft;
            fLeft = (float)(0.5 * fWidth - 0.025);
            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fHoleX, fRight, fTop - 6 * fMM8TOMeter, fDis);
            // Bar points are centred on the midpoint of 0.5*fWidth - 0.025 and -0.5*fWidth +
            // fHoleX2 + fHoleZ2 + 0.05 and step leftward. The example gives one point at 0.7125
            // and, after the extension, the chain 1.0, 0.975, 0.7125, 0.45, 0.4.
            for (i = 0; i < iNumOfInter; i++)
            {
                fRight = fLeft;
                fLeft = (float)(0.5 * (0.5 * fWidth - 0.025 - 0.5 * fWidth + fHoleX2 + fHoleZ2 + 0.05)
                    + 0.5 * (iNumOfInter - 1) * 0.001 * sDensity1 - 0.001 * sDensity1 * i);
                //标注箍筋根数，如赊8@300 (5)
                MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
                fLeft, fBottom - 6 * fMM8TOMeter, fHoleX, fRight, fTop - 6 * fMM8TOMeter, fDis);
            }
            // Closes the chain at 0.05 past hole 2 and then at -0.5*fWidth + fHoleX2 + fHoleZ2.
            fRight = fLeft;
            fLeft = (float)(-0.5 * fWidth + fHoleX2 + fHoleZ2 + 0.05);

            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fHoleX, fRight, fTop - 6 * fMM8TOMeter, fDis);
            fRight = fLeft;
            fLeft = (float)(-0.5 * fWidth + fHoleX2 + fHoleZ2);

            MarkInter(pBasisTransform, pEle, fLeft, fBottom, fHoleX, fRight, fTop, fDis,
               fLeft, fBottom - 6 * fMM8TOMeter, fHoleX, fRight, fTop - 6 * fMM8TOMeter, fDis);

            // Released as in the other sections, only after every mark and the tag are placed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

            return true;
        }

    }
}
