/*
 * Builds two Revit section views of a one-hole precast wall FamilyInstance and annotates them. The
 * first is a thin horizontal cut through the wall strip right of the hole, and the second is a
 * vertical cut across the beam above the hole. Each method reads wall, outer and hole sizes from
 * GraphGroup, parses steel specs held as static strings on TEleSteelWall, and reads bar diameters
 * and spacings from the shared WStates.Parameter after calling SizeToStates on the parsed cell. It
 * then derives a section box from the instance transform and creates the view through
 * FormPartSectView. The view is kept in CanvasWin.m_pView while the MarkInter dimensions and
 * AddATag tags are placed, and is cleared before returning true.
 */
using PrivoNia;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using System.Windows.Forms;
using System.Windows;

using Microsoft.Win32;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws the horizontal section of the strip right of the hole. Returns false, before any
        /// view is made, when the element is not exactly a FamilyInstance, the wall size lookup
        /// fails, the strip is narrower than 0.44 or the stirrup spacing is 130 or more.
        /// </summary>
        public bool DrawWallRightAColDensitySectViewForOneHole(Element pEle, int iSectNo)
        {
            // The GetType comparison is exact, so a subclass of FamilyInstance is rejected too.
            if (pEle.GetType() != typeof(FamilyInstance)) return false;
            FamilyInstance pCol = (FamilyInstance)pEle;
            float aHeight = 0, aWidth = 0, aLength = 0;


            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pCol, ref aLength, ref aWidth, ref aHeight)) return false;
            float aLeftLen = 0, aRightLen = 0, aDownLen = 0, aUpLen = 0,
                aLeft45Len = 0, aRight45Len = 0, aLeftLen2 = 0;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pCol, ref aLeftLen, ref aRightLen, ref aDownLen, ref aUpLen,
                ref aLeft45Len, ref aRight45Len, ref aLeftLen2);
            float aHoleLow = 0, aHoleWidth = 0, aHoleLength = 0, aHoleHeight = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pCol, ref aHoleLow, ref aHoleWidth, ref aHoleLength,
                ref aHoleHeight);
            // Along X the hole runs from -0.5*aWidth + aHoleLow to that value plus aHoleLength, so
            // aWidth - aHoleLow - aHoleLength is the wall left to the right of the hole; this
            // strip must be at least 0.44 wide.
            if (aWidth - aHoleLow - aHoleLength < 0.44f) return false;

            //绘制钢筋
            short aNearDis = 2;//前面板距离
            TCell aCell, aTwoRow4Cell = null;
            aCell = null;
            // These defaults stay when the spec does not give a type 9 cell: spacing 200 and bar
            // code 8. With spacing 200 the check below returns false.
            short aDensityInterval = 200;
            sbyte aDensityDiameter = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref aCell, ref aTwoRow4Cell, ref aNearDis))
            {
                // Diameter and spacing are read from the shared WStates.Parameter.Density right
                // after SizeToStates on this cell; keep that order when adding reads.
                if (aCell != null && aCell.GetCellType() == 9)
                {//密筋
                    aCell.SizeToStates();
                    aDensityDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    aDensityInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte bType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float aDensityDiam = GetSteelDiam(aDensityDiameter, 3);
            // Only spacings under 130 go on to draw.
            if (aDensityInterval >= 130) return false;

            //翻转预制墙剖面图中心线
            string sName = "";

            // Proportion 20 makes dis2 = 0.001 * 20 = 0.02, the step used for every dimension
            // offset and box margin in this method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            sName = iSectNo.ToString();
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pTrans = pCol.GetTransform();
            Transform pTf = Transform.Identity;
            // The frame keeps the instance X axis and reverses Y and Z. Reversing two axes keeps
            // it right-handed, and with view Z opposite the instance Z the box slices horizontally
            // through the wall.
            pTf.BasisX = (new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z));
            pTf.BasisZ = (new XYZ(-pTrans.BasisZ.X, -pTrans.BasisZ.Y, -pTrans.BasisZ.Z));
            pTf.BasisY = (new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z));

            // Simplifies to 0.5 * (m_fLeftRightLen + aHoleLow + aHoleLength), the midpoint between
            // the hole's right edge at -0.5*aWidth + aHoleLow + aHoleLength and the extended wall
            // end at 0.5*aWidth + m_fLeftRightLen.
            float x = 0.5f * (0.5f * aWidth + TEleSteelWall.m_fLeftRightLen - 0.5f * aWidth +
                aHoleLow + aHoleLength);
            float y = 0;
            // This seed height only feeds the row count below; the final cut height replaces it.
            float z = aHoleHeight / 2 + aHoleWidth;

            int aIntNum;
            // The height left after removing 0.055, 0.08, 0.12 and 0.4 is split into aIntNum
            // stirrup spacings, and aStart is half the leftover so the rows sit centred. Example:
            // aHeight 3.0 and spacing 100 give aSum 2.345, aIntNum 23 and aStart 0.5 * (2.345 -
            // 2.2) = 0.0725.
            float aSum = aHeight - 0.055f - 0.08f - 0.12f - 0.4f;
            // Subtracting 0.001 before truncating means an exact multiple counts one spacing
            // fewer; 2.3 at spacing 0.1 gives 22, not 23.
            aIntNum = (int)(aSum / (aDensityInterval * 0.001f) - 0.001f);
            if (aIntNum < 1) aIntNum = 1;
            float aStart = 0.5f * (aSum - aDensityInterval * 0.001f * (aIntNum - 1));
            // Counts spacings between the seed height and the top, less 2*aStart and 0.055,
            // rounded to nearest. With aHeight 3.0, seed 1.9, aStart 0.0725 and spacing 100: (3.0
            // - 1.9 - 0.145 - 0.055) / 0.1 + 0.5 = 9.5, truncated to 9.
            int aIntNum2 = (int)((aHeight - z - 2 * aStart - 55.0f * 0.001f) / (0.001f * aDensityInterval) + 0.5f);
            if (aIntNum2 < 1) aIntNum2 = 1;
            // After the spacing check above this branch always runs and rounds the count down to
            // even before the decrement, so 9 becomes 8 and then 7.
            if (aDensityInterval < 130) aIntNum2 = aIntNum2 / 2 * 2;
            aIntNum2--;
            // The cut height sits aIntNum2 spacings below the top, less 0.055 and 2*aStart.
            // Continuing the example: 3.0 - (0.055 + 0.145 + 0.7) = 2.1.
            z = aHeight - (0.055f + 2 * aStart + aIntNum2 * 0.001f * aDensityInterval);
            Autodesk.Revit.DB.XYZ aOrigin = new XYZ();
            double cx, cy, cz = 0;
            cy = 0; cx = 0;
            // The cut centre is converted by UserToDevice and then placed in model space by the
            // instance transform. pTf takes it as origin, so the box is centred there.
            UserToDevice(x, y, ref cx, ref cy);
            UserToDevice(z, ref cz);
            aOrigin = new XYZ(cx, cy, cz);
            if (pTrans != null)
                aOrigin = pTrans.OfPoint(aOrigin);
            pTf.Origin = aOrigin;
            pBox.Transform = pTf;

            float dis2 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Box half sizes: in X, half the strip from the hole edge to the extended wall end
            // plus 6*dis2 (0.12). In Y, half the wall length plus the left outer extents plus
            // 0.12. In Z, 0.06, so the view is a thin slice at the cut height.
            UserToDevice(
                0.5f * (aWidth - aHoleLow - aHoleLength + TEleSteelWall.m_fLeftRightLen) + 6 * dis2,
                0.5f * aLength + aLeftLen + aLeft45Len + 6 * dis2,
                ref cx, ref cy);
            UserToDevice(0.06f, ref cz);
            // Min and Max are symmetric about the box origin in the pTf frame.
            pBox.Min = new XYZ(-cx, -cy, -cz);
            pBox.Max = new XYZ(cx, cy, cz);
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sName, pBox);
            // m_pView holds the new view while the dimension and tag calls run, and is set back to
            // null just before returning true.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;


            pView.DisplayStyle = DisplayStyle.Wireframe;
            Autodesk.Revit.DB.Parameter pPt = pView.get_Parameter(BuiltInParameter.VIEWER_DETAIL_NUMBER);
            // The detail number is the section number repeated around a hyphen, so 3 gives "3-3".
            if (pPt != null)
                pPt.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            SetSteelShowInView(pEle, pView, false);

            //画标注
            float tx, ty, tz;
            // Overall dimension across the wall length from -0.5*aLength to 0.5*aLength, dis2
            // beyond the extended right end. The second point pair is the first shifted 6*dis2
            // further out in X and places the dimension line.
            float hx = 0.5f * (aWidth) + dis2 + TEleSteelWall.m_fLeftRightLen;
            float hy = -0.5f * aLength;
            float hz = z;
            tx = hx; ty = 0.5f * aLength; tz = hz;
            MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                hx + 6 * dis2, hy, hz, tx + 6 * dis2, ty, tz, null);

            //主筋
            sbyte aCellType = 16;
            // The main bar code stays 16 unless m_sAColSteel parses to a type 8 cell. aCell is
            // reused and now holds this parse, not the stirrup cell.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref aCell, true) && aCell != null)
            {
                aCell.SizeToStates();
                if (aCell.GetCellType() == 8)
                {
                    sbyte aType = TGsGlobal.WStates.Parameter.Steel.type;
                    aCellType = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }
            float aGangDiam = GetSteelDiam(aCellType, 3);

            float bHIndex;
            bHIndex = 0.055f;

            // The edge distance from TEleSteelWall.m_fDistToEdge replaces the 0.055 default.
            bHIndex = TEleSteelWall.m_fDistToEdge;

            // Two dimensions just left of the hole edge span from each wall face to the main bar
            // position, which is the edge distance less half the main and stirrup diameters, each
            // scaled by 0.001. Example: aLength 0.2, edge distance 0.03 and diameters 16 and 8
            // give -0.1 + 0.03 - 0.008 - 0.004 = -0.082.
            hx = -0.5f * (aWidth) + aHoleLow + aHoleLength - dis2; hz = z;
            tx = hx; tz = hz;
            hy = -0.5f * aLength;
            ty = -0.5f * aLength + bHIndex - 0.5f * aGangDiam * 0.001f - 0.5f * aDensityDiam * 0.001f;
            MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                hx - 6 * dis2, hy, hz, tx - 6 * dis2, ty, tz, null);
            // Mirrors the first end point about the wall centre line, so both outer segments come
            // out equal.
            hy = 0.5f * aLength - bHIndex + 0.5f * aGangDiam * 0.001f + 0.5f * aDensityDiam * 0.001f;
            ty = 0.5f * aLength;
            MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                hx - 6 * dis2, hy, hz, tx - 6 * dis2, ty, tz, null);
            // The overall length is repeated 4*dis2 further left, outside the two segment
            // dimensions.
            hx = -0.5f * (aWidth) + aHoleLow + aHoleLength - dis2 - 4 * dis2;
            hy = -0.5f * aLength; hz = z;
            tx = hx; ty = 0.5f * aLength; tz = hz;
            MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                hx - 6 * dis2, hy, hz, tx - 6 * dis2, ty, tz, null);

            //拉筋
            sbyte bPullSize = 6;
            if(TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref aCell, ref aTwoRow4Cell, ref aNearDis))
            {
                if (aCell != null && aCell.GetCellType() == 9)
                {
                    aCell.SizeToStates();
                    bPullSize = TGsGlobal.WStates.Parameter.Density.diameter;
                    short bIndex = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte bType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            float aPullDiam = GetSteelDiam(bPullSize, 3);
            float aPullDiamLatitude = GetSteelDiam(10, 3);

            // The pull bar chain runs along X on a line dis2 outside the -Y face and dis2 below z
            // = 0. Its dimension lines sit a further 6*dis2 in -Y.
            hy = -0.5f * aLength - dis2;
            hz = -dis2;
            ty = hy;
            tz = hz;
            if (aWidth - aHoleLow - aHoleLength >= 0.44f)
            {
                hx = 0.5f * aWidth;
                // The first dimension runs from 0.35 right of the hole edge, plus half the main
                // and stirrup diameters, to 0.5*aWidth.
                float kHIndex = -0.5f * aWidth + aHoleLow + aHoleLength + 0.05f + 0.3f;
                tx = hx;
                hx = kHIndex + 0.5f * aGangDiam * 0.001f + 0.5f * aDensityDiam * 0.001f;
                MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                    hx, hy - 6 * dis2, hz, tx, ty - 6 * dis2, tz, null);

                // Three links follow from the hole edge: to +0.05 less the half diameters, to +0.2
                // plus them, then 0.15 more to +0.35 plus them. Each link starts where the last
                // ended, so the chain meets the first dimension's start and runs unbroken to the
                // wall end.
                hx = -0.5f * aWidth + aHoleLow + aHoleLength;//拉筋横向基准
                tx = -0.5f * aWidth + aHoleLow + aHoleLength + 0.05f - 0.5f * aGangDiam * 0.001f - 0.5f * aDensityDiam * 0.001f;
                MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                    hx, hy - 6 * dis2, hz, tx, ty - 6 * dis2, tz, null);
                hx = tx;
                tx = -0.5f * aWidth + aHoleLow + aHoleLength + 0.05f + 0.15f + 0.5f * aGangDiam * 0.001f +
                    0.5f * aDensityDiam * 0.001f;
                MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                    hx, hy - 6 * dis2, hz, tx, ty - 6 * dis2, tz, null);
                hx = tx;
                tx = hx + 0.15f;
                MarkInter(pTrans, pEle, hx, hy, hz, tx, ty, tz,
                    hx, hy - 6 * dis2, hz, tx, ty - 6 * dis2, tz, null);
 
                // Tags slot 10 of m_pAColDensitySteels only when it is set. The tag goes 0.275
                // right of the hole edge, 4*dis2 beyond the left outer extents in Y, at the cut
                // height.
                if (TEleSteelWall.m_pAColDensitySteels[10] != null)
                {
                    float kTyIndex = -0.5f * aWidth + aHoleLow + aHoleLength + 0.05f + 0.15f + 0.075f;
                    float kHyIndex = 0.5f * aLength + aLeftLen + aLeft45Len + 4 * dis2;
                    float kHzIndex = z;
                    AddATag(pTrans, pView, TEleSteelWall.m_pAColDensitySteels[10], kTyIndex, kHyIndex, kHzIndex, 810);
                }
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
        /// <summary>
        /// Draws the vertical section across the beam above the hole. Returns false when the
        /// element is not exactly a FamilyInstance, the wall size lookup fails or no wall remains
        /// above the hole top.
        /// </summary>
        public bool DrawWallLLBeamSectForOneHole(Element pEle, int iSectNo)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return false;
            FamilyInstance pCol = (FamilyInstance)pEle;
            float aHeight = 0, aWidth = 0, aLength = 0;


            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pCol, ref aLength, ref aWidth, ref aHeight)) return false;
            float aLeftLen = 0, aRightLen = 0, aDownLen = 0, aUpLen = 0,
                aLeft45Len = 0, aRight45Len = 0, aLeftLen2 = 0;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pCol, ref aLeftLen, ref aRightLen, ref aDownLen, ref aUpLen,
                ref aLeft45Len, ref aRight45Len, ref aLeftLen2);
            float aHoleLow = 0, aHoleWidth = 0, aHoleLength = 0, aHoleHeight = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pCol, ref aHoleLow, ref aHoleWidth, ref aHoleLength,
                ref aHoleHeight);
            // The code takes the hole top at aHoleWidth + aHoleHeight; less than 0.001 of wall
            // above it leaves no beam to cut.
            if (aHeight - aHoleWidth - aHoleHeight < 0.001f) return false;
            float aLowLen;
            float aHighLen;
            // The beam span in X runs from 0.05 left of the hole to 0.05 right of it. It falls
            // back to the hole edge on the left, or to the wall end on the right, when less than
            // 0.05 remains. Example: aWidth 3, aHoleLow 1 and aHoleLength 1 give -0.55 to 0.55.
            if (aHoleLow > 0.05f)
                aLowLen = -0.5f * aWidth + aHoleLow - 0.05f;
            else
                aLowLen = -0.5f * aWidth + aHoleLow;
            if (aWidth - aHoleLow - aHoleLength > 0.05f)
                aHighLen = -0.5f * aWidth + aHoleLow + aHoleLength + 0.05f;
            else
                aHighLen = 0.5f * aWidth;
            float aLowHei = aHoleWidth + aHoleHeight;
            float aHighHei = aHeight;

            //绘制钢筋
            short aDisPreWall = 100, aNearDis = 2;
            sbyte aDensityDiameter = 8;
            TCell aCell, aTwoRow4Cell = null;
            aCell = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref aCell, ref aTwoRow4Cell, ref aNearDis))
            {
                if (aCell != null && aCell.GetCellType() == 9)
                {//密筋
                    aCell.SizeToStates();
                    aDensityDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    aDisPreWall = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte bType = TGsGlobal.WStates.Parameter.Density.type;
                }
                if (aTwoRow4Cell != null && aTwoRow4Cell.GetCellType() == 9)
                {//四片钢筋
                    aTwoRow4Cell.SizeToStates();
                    sbyte aDensityDiameter4 = TGsGlobal.WStates.Parameter.Density.diameter;
                    short aDisPreWall4 = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte bType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float aDensityDiam = GetSteelDiam(aDensityDiameter, 3);
            // The top bar code defaults to 12. For each of the type codes 8, 16, 30 and 32, the
            // first-row diameter becomes the code.
            sbyte aCellType = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sUpSteel, ref aCell, false) && aCell != null)
            {
                aCell.SizeToStates();
                sbyte aUpType = aCell.GetCellType();
                if (aUpType == 8)
                {
                    sbyte aNumber = TGsGlobal.WStates.Parameter.Steel.number;
                    sbyte aType = TGsGlobal.WStates.Parameter.Steel.type;
                    aCellType = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (aUpType == 16)
                {
                    sbyte aNumber1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    sbyte aNumber2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    sbyte aType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    sbyte aType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    aCellType = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    sbyte aDiameter2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (aUpType == 30)
                {
                    sbyte aNumber1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    sbyte aNumber2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    sbyte aNumber3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    sbyte aType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                    sbyte aType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                    sbyte aType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                    aCellType = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    sbyte aDiameter2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                    sbyte aDiameter3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (aUpType == 32)
                {
                    sbyte aNumber1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    sbyte aNumber3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    sbyte aNumber2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    sbyte aNumber4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    sbyte aType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    sbyte aType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    sbyte aType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    sbyte aType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    aCellType = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    sbyte aDiameter3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    sbyte aDiameter2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    sbyte aDiameter4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }
            float aSumDiam = GetSteelDiam(aCellType, 3);//顶部纵筋
            // Resetting to 12 before the bottom parse keeps the top diameter from carrying over
            // when that parse fails or yields another cell type.
            aCellType = 12;//底部纵筋
            if(TGsGlobal.WStates.GraphGroup.TransData(TEleSteelWall.m_sBottomSteel, ref aCell, true) && aCell != null)
            {
                aCell.SizeToStates();
                sbyte aBottomType = aCell.GetCellType();
                if (aBottomType == 8)
                {
                    sbyte aNumber = TGsGlobal.WStates.Parameter.Steel.number;
                    sbyte aType = TGsGlobal.WStates.Parameter.Steel.type;
                    aCellType = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (aBottomType == 16)
                {
                    sbyte aNumber1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    sbyte aNumber2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    sbyte aType1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    sbyte aType2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    aCellType = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    sbyte aDiameter2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (aBottomType == 30)
                {
                    sbyte aNumber1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    sbyte aNumber2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    sbyte aNumber3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    sbyte aType1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                    sbyte aType2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                    sbyte aType3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                    aCellType = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    sbyte aDiameter2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                    sbyte aDiameter3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (aBottomType == 32)
                {
                    sbyte aNumber1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    sbyte aNumber3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    sbyte aNumber2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    sbyte aNumber4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    sbyte aType1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    sbyte aType3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    sbyte aType2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    sbyte aType4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    aCellType = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    sbyte aDiameter3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    sbyte aDiameter2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    sbyte aDiameter4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }
            float aGangDiam = GetSteelDiam(aCellType, 3);//下部纵筋直径
            // Counts spacings over the beam span, with a minimum of 1. In the example above, 1.1 /
            // 0.1 - 0.001 truncates to 10.
            int aIntTep = (int)((aHighLen - aLowLen) / (aDisPreWall * 0.001f) - 0.001f);
            if (aIntTep < 1) aIntTep = 1;
            float aBaseStart = 0.5f * (aLowLen + aHighLen);//竖向钢筋基准

            // Resetting to 16 for the vertical bar follows the same rule as the bottom reset.
            aCellType = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref aCell, true) && aCell != null)
            {
                aCell.SizeToStates();
                if (aCell.GetCellType() == 8)
                {
                    sbyte aType = TGsGlobal.WStates.Parameter.Steel.type;
                    aCellType = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }
            float aGangDiamVertical = GetSteelDiam(aCellType, 3);//竖向纵筋直径

            //翻转预制墙剖面图中心线
            string sName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            sName = iSectNo.ToString();
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pTrans = pCol.GetTransform();
            Transform pTf = Transform.Identity;
            // View Z is opposite the instance X, view Y is the instance Z and view X is opposite
            // the instance Y. The frame stays right-handed, and the box cuts across the beam with
            // the wall height upward.
            pTf.BasisZ = (new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z));
            pTf.BasisY = (new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z));
            pTf.BasisX = (new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z));

            // The cut lies at the first of aIntTep positions centred on aBaseStart, advanced by
            // aIntTep / 3 spacings (integer division) and moved back 0.02. Example: base 0 and 10
            // spacings of 0.1 give -0.45 + 0.3 - 0.02 = -0.17.
            float x = aBaseStart - 0.5f * (aIntTep - 1) * (aDisPreWall * 0.001f) + aDisPreWall * 0.001f * (aIntTep / 3) - 20 * 0.001f;
            float y = 0;
            // The vertical centre is midway between the hole top and 0.11 above the wall top, the
            // range covered by the side dimensions.
            float z = 0.5f * (aLowHei + aHighHei + 0.11f);
            double cx, cy, cz = 0;
            cy = 0; cx = 0;
            UserToDevice(x, y, ref cx, ref cy);
            UserToDevice(z, ref cz);
            Autodesk.Revit.DB.XYZ aOrigin = new XYZ(cx, cy, cz);
            if (pTrans != null)
                aOrigin = pTrans.OfPoint(aOrigin);
            pTf.Origin = aOrigin;
            pBox.Transform = pTf;

            float dis2 = 0.001f;
            dis2 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The results go to cz and cx: the 0.05 thickness along the instance X becomes the
            // view depth, and half the wall length plus the left outer extents plus 10*dis2
            // becomes the view X half width.
            UserToDevice(
                0.05f,
                0.5f * aLength + aLeftLen + aLeft45Len + 10 * dis2,
                ref cz, ref cx);
            // Half the height from the hole top to 0.11 above the wall top, plus 6*dis2, becomes
            // the view Y half height.
            UserToDevice(0.5f * (aHighHei + 0.11f - aLowHei) + 6 * dis2, ref cy);
            pBox.Min = new XYZ(-cx, -cy, -cz);
            pBox.Max = new XYZ(cx, cy, cz);
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sName, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Autodesk.Revit.DB.Parameter pPt = pView.get_Parameter(BuiltInParameter.VIEWER_DETAIL_NUMBER);
            if (pPt != null)
                pPt.Set(iSectNo.ToString() + "-" + iSectNo.ToString());

            //绘制标注
            float tx, ty, tz, hx, hy, hz;
            float bDistToEdge = 0.055f;
            bDistToEdge = TEleSteelWall.m_fDistToEdge;
            // The bottom chain sits dis2 below the hole top: 0.035 in from each face plus the
            // middle. The full length is repeated 4*dis2 lower, and the dimension lines go 6*dis2
            // down.
            tx = x;
            tz = aLowHei - dis2;
            hx = tx;
            hz = tz;
            ty = -0.5f * aLength;
            hy = -0.5f * aLength + 0.035f;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty, tz - 6 * dis2, hx, hy, hz - 6 * dis2, null);
            ty = hy;
            hy = -(-0.5f * aLength + 0.035f);
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty, tz - 6 * dis2, hx, hy, hz - 6 * dis2, null);
            ty = hy;
            hy = 0.5f * aLength;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty, tz - 6 * dis2, hx, hy, hz - 6 * dis2, null);
            tx = x; ty = -0.5f * aLength;
            tz -= 4 * dis2;
            hx = tx;
            hy = 0.5f * aLength;
            hz = tz;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty, tz - 6 * dis2, hx, hy, hz - 6 * dis2, null);
            //钢筋
            tx = x; tz = aHighHei + dis2;
            hx = tx;
            hz = tz;
            ty = -0.5f * aLength;
            hy = -0.5f * aLength + 0.035f - 0.5f * aGangDiam * 0.001f + 0.5f * aSumDiam * 0.001f;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty, tz + 6 * dis2, hx, hy, hz + 6 * dis2, null);
            ty = hy;
            hy = -(-0.5f * aLength + 0.035f - 0.5f * aGangDiam * 0.001f + 0.5f * aSumDiam * 0.001f);
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty, tz + 6 * dis2, hx, hy, hz + 6 * dis2, null);
            ty = hy;
            hy = 0.5f * aLength;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty, tz + 6 * dis2, hx, hy, hz + 6 * dis2, null);
            // The side chain runs dis2 outside the -Y face with the dimension lines offset in -Y.
            // It goes from the hole top to the bottom bar level, then to the top bar level, then
            // to the wall top, then 0.11 above. 0.0005 * aDensityDiam equals half the stirrup
            // diameter scaled by 0.001.
            float aBianDiameter = GetSteelDiam(8, 3);//边筋基准
            tx = x;
            ty = -(0.5f * aLength + dis2);
            hx = tx;
            hy = ty;
            tz = aLowHei;
            hz = tz + 0.035f - 0.0005f * aDensityDiam - 0.5f * aGangDiam * 0.001f;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty - 6 * dis2, tz, hx, hy - 6 * dis2, hz, null);
            tz = hz;
            // The top bar level lies 0.035 below the wall top, raised by half the top bar diameter
            // and half the code 8 edge bar diameter.
            hz = aHighHei - 0.035f + 0.5f * aSumDiam * 0.001f + 0.5f * aBianDiameter * 0.001f;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty - 6 * dis2, tz, hx, hy - 6 * dis2, hz, null);
            tz = hz;
            hz = aHighHei;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty - 6 * dis2, tz, hx, hy - 6 * dis2, hz, null);
            //锚板
            tz = hz;
            hz = tz + 0.11f;
            MarkInter(pTrans, pEle, tx, ty, tz, hx, hy, hz, tx, ty - 6 * dis2, tz, hx, hy - 6 * dis2, hz, null);

            // Tags beam slots 2 and 3 only when each is set. Slot 2 goes beside the section, 0.135
            // above the hole top. Slot 3 goes near the +Y face, 0.14 + 6*dis2 above the wall top.
            if (TEleSteelWall.m_pBeamSteels[2] != null)
            {
                float kTyIndex = x, kHyIndex, kHzIndex;
                kHyIndex = 0.5f * aLength + aLeftLen + aLeft45Len + 4 * dis2;
                kHzIndex = aLowHei + 0.135f;
                AddATag(pTrans, pView, TEleSteelWall.m_pBeamSteels[2], kTyIndex, kHyIndex, kHzIndex, 810);
            }
            if (TEleSteelWall.m_pBeamSteels[3] != null)
            {
                float kTyIndex = x, kHyIndex, kHzIndex;
                kHyIndex = 0.5f * aLength - 0.06f;
                kHzIndex = aHighHei + 0.14f + 6 * dis2;
                AddATag(pTrans, pView, TEleSteelWall.m_pBeamSteels[3], kTyIndex, kHyIndex, kHzIndex, 810);
            }
            // Cleared here, like the first method, so later drawing does not reuse this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }

    }
}
