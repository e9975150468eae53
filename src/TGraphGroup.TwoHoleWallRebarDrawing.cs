/*
 * Builds an annotated elevation section view of a precast wall family instance with two openings,
 * then places chained dimension segments and reinforcement tags on it. Wall, outer-wall and
 * two-hole sizes come from the shared graph-group state, the holes are reordered, and a section
 * box built from the instance transform is handed to FormPartElevationView. Bar spacings are read
 * through TransDensity and SizeToStates. A long run of MarkInter and AddATag calls then lays out
 * vertical chains at both ends, a chain below the wall and a chain above it, all in user
 * coordinates at the fixed depth fy. The canvas window's proportion and m_pView are shared state:
 * proportion is set before fCol is derived, and m_pView holds the new view until the last line
 * clears it.
 */
using System;
using System.Linq;

using System.Windows; 
using System.Windows.Controls;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        public void DrawWallSteelWorkDrawForTwoHole(Element pEle)
        {
            // The check compares the exact runtime type, so an element of any type derived from
            // FamilyInstance also returns here. A false result from GetPreWallSize likewise ends
            // the method before any view is created.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFInst = (FamilyInstance)pEle;
            //  预制墙尺寸
            float fWall_Width = 0;
            float fWall_Length = 0;
            float fWall_Height = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pFInst, ref fWall_Width, ref fWall_Length, ref fWall_Height)) return;

            // 外墙
            float fWall_OutWidth = 0;
            float fLeftWidth = 0;
            float fLeftThick = 0;
            float fLeftHeight = 0;
            float fRightWidth = 0;
            float fRightThick = 0;
            float fRightHeight = 0;
            // The return values of this getter and of the two hole getters below are not checked;
            // every output starts at zero before the call.
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFInst,
                ref fWall_OutWidth, ref fLeftWidth, ref fLeftThick, ref fLeftHeight, ref fRightWidth, ref fRightThick, ref fRightHeight);
            // 预留孔洞
            float fWall_HoleWidth = 0;
            float fWall_HoleBottom = 0;
            float fWall_HoleHeight = 0;
            float fHoleThick = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFInst,
                ref fWall_HoleWidth, ref fWall_HoleBottom, ref fWall_HoleHeight, ref fHoleThick);
            // 预留孔洞第2个
            float fWall_HoleWidth2 = 0;
            float fWall_HoleBottom2 = 0;
            float fWall_HoleHeight2 = 0;
            float fHoleThick2 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pFInst,
                ref fWall_HoleWidth2, ref fWall_HoleBottom2, ref fWall_HoleHeight2, ref fHoleThick2);
            //  按位置顺序排列孔洞1和孔洞2
            if (fWall_HoleWidth + fWall_HoleHeight > fWall_HoleWidth2 + fWall_HoleHeight2)
            {
                // All four hole-1 and hole-2 values are swapped together when hole 1's width plus
                // height exceeds hole 2's, so afterwards hole 1 has the smaller sum. Later code
                // reads a hole's width value as its offset from the wall's left end and width plus
                // height as its right edge, so hole 1 is the one drawn on the left.
                float tf;
                tf = fWall_HoleBottom; fWall_HoleBottom = fWall_HoleBottom2; fWall_HoleBottom2 = tf;
                tf = fWall_HoleWidth; fWall_HoleWidth = fWall_HoleWidth2; fWall_HoleWidth2 = tf;
                tf = fWall_HoleHeight; fWall_HoleHeight = fWall_HoleHeight2; fWall_HoleHeight2 = tf;
                tf = fHoleThick; fHoleThick = fHoleThick2; fHoleThick2 = tf;
            }

            string strTitle = "";
            // Proportion must be set here because fCol, derived from it further down, becomes
            // 0.001 * 20 = 0.02. fCol is the unit for every label offset and view margin, so
            // changing this value rescales all of them.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strTitle = "配筋图";

            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pTransOld, pTransNew;
            pTransOld = pFInst.GetTransform();
            pTransNew = Transform.Identity;
            // The new basis is the instance's X axis reversed, with its Y and Z axes exchanged.
            // The box therefore looks along the instance's Y axis, with the box's Y running along
            // the instance's vertical Z.
            pTransNew.BasisX = new XYZ(-pTransOld.BasisX.X, -pTransOld.BasisX.Y, -pTransOld.BasisX.Z);
            pTransNew.BasisY = new XYZ(pTransOld.BasisZ.X, pTransOld.BasisZ.Y, pTransOld.BasisZ.Z);
            pTransNew.BasisZ = new XYZ(pTransOld.BasisY.X, pTransOld.BasisY.Y, pTransOld.BasisY.Z);

            float fx, fy, fz;
            fx = 0;
            // fy = -W/2 is the depth shared by every dimension and tag point below. fz is half of
            // the wall height plus m_fUpLen, so the box origin sits mid-height over the full drawn
            // height.
            fy = -0.5f * fWall_Width;
            fz = 0.5f * (fWall_Height + TEleSteelWall.m_fUpLen);
            //  用户坐标系转换到图形显示坐标系(设备坐标系)
            double x = 0, y = 0, z = 0;
            // The point is converted from user coordinates to device units first, then moved into
            // the model by the instance transform, and only then used as the box origin.
            UserToDevice(fx, fy, ref x, ref y);
            UserToDevice(fz, ref z);
            XYZ pPoint = new XYZ(x, y, z);
            // 再转换为图形坐标系
            if (pTransOld != null) pPoint = pTransOld.OfPoint(pPoint);
            pTransNew.Origin = pPoint;
            pBox.Transform = pTransNew;

            float fUpLen = TEleSteelWall.m_fUpLen;
            float fCol = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            //  取左包边长度和右包边长度的大值
            float fMaxBagLen = TEleSteelWall.m_fLeftRightLen;
            if (fMaxBagLen < fLeftWidth) fMaxBagLen = fLeftWidth;
            if (fMaxBagLen < fLeftThick) fMaxBagLen = fLeftThick;
            if (fMaxBagLen < fRightThick) fMaxBagLen = fRightThick;
            if (fMaxBagLen < fRightHeight) fMaxBagLen = fRightHeight;
            //  左包边宽度作为视图宽度度量单位
            UserToDevice(0.5f * fWall_Length + fMaxBagLen + 8 * fCol, fWall_Width - 0.005f, ref x, ref z);
            UserToDevice(0.5f * (fWall_Height + fUpLen) + 5 * fCol, ref y);
            pBox.Min = new XYZ(-x, -y, -z);
            pBox.Max = new XYZ(x, y, z);
            bool bCreated = false;
            // The returned view is stored on the shared canvas window before any MarkInter or
            // AddATag call. It is then set to wireframe and its description parameter is filled
            // when that parameter exists.
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制墙剖面图", strTitle, pBox, bCreated);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter pParam = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParam != null) pParam.Set("配筋图");

            //  添加箍筋信息
            short iEleType = 2;
            TCell pCell, pCell2;
            pCell = null; pCell2 = null;
            // 200 is the stirrup spacing used when TransDensity fails or the first cell is not an
            // OColDensitySteel. Otherwise the spacing is the interval that SizeToStates leaves in
            // the shared Density parameters.
            short siAColSteelDensity = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pCell, ref pCell2, ref iEleType))
            {
                if (pCell != null)
                {
                    if (pCell.GetCellType() == (int)EleType.OColDensitySteel)
                    {
                        pCell.SizeToStates();
                        double dwidth = TGsGlobal.WStates.Parameter.Density.diameter;
                        siAColSteelDensity = TGsGlobal.WStates.Parameter.Density.interval;
                        int iback = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }
            // The vertical-bar spacing works the same way, defaulting to 300. pCell and pCell2 are
            // reused, so they carry whatever TransDensity assigned on the previous call.
            short siColDensitySteel = 300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pCell, ref pCell2, ref iEleType))
            {
                if (pCell != null)
                {
                    if (pCell.GetCellType() == (int)EleType.OColDensitySteel)
                    {
                        pCell.SizeToStates();
                        double dwidth = TGsGlobal.WStates.Parameter.Density.diameter;
                        siColDensitySteel = TGsGlobal.WStates.Parameter.Density.interval;
                        int iback = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }

            //  箍筋分组
            int iGroupNum;
            // fBagLen is the wall height minus four fixed deductions totalling 0.655. For example,
            // H = 2.8 gives 2.145.
            float fBagLen = fWall_Height - 0.055f - 0.08f - 0.12f - 0.4f;
            float fColLen;
            // Subtracting 0.001 before truncating means an exact multiple leaves one spacing free
            // for the two end segments. With density 200, fBagLen = 2.0 gives 9.999, so iGroupNum
            // = 9 and fColLen = 0.5 * (2.0 - 1.6) = 0.2, equal to one spacing. fBagLen = 2.145
            // gives iGroupNum = 10 and fColLen = 0.5 * (2.145 - 1.8) = 0.1725.
            iGroupNum = (int)(fBagLen / (siAColSteelDensity * 0.001f) - 0.001f);
            if (iGroupNum < 1) iGroupNum = 1;
            fColLen = 0.5f * (fBagLen - siAColSteelDensity * 0.001f * (iGroupNum - 1));

            float x1, y1, z1, x2, y2, z2;
            // This chain sits left of the wall, one fCol beyond the side length, and its offset
            // copies are 6 * fCol further left. Three segments run upward: 0 to hole 1's bottom,
            // then across its thickness, then up to the wall height.
            x1 = -(0.5f * fWall_Length + TEleSteelWall.m_fLeftRightLen + fCol);
            y1 = fy;
            z1 = 0;
            x2 = x1; y2 = y1; z2 = fWall_HoleBottom;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 - 6 * fCol, y1, z1, x2 - 6 * fCol, y2, z2);
            z1 = z2;
            z2 = fWall_HoleBottom + fHoleThick;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 - 6 * fCol, y1, z1, x2 - 6 * fCol, y2, z2);
            z1 = z2;
            z2 = fWall_Height;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 - 6 * fCol, y1, z1, x2 - 6 * fCol, y2, z2);

            // The right-hand chain starts at z = 0 with fixed steps of 0.08 and 0.12, so the
            // stirrup segments that follow begin at z1 = 0.2.
            x1 = 0.5f * fWall_Length + TEleSteelWall.m_fLeftRightLen + fCol;
            y1 = fy;
            z1 = 0;
            x2 = x1; y2 = y1; z2 = 0.08f;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
            z1 = z2;
            z2 = z1 + 0.12f;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
            z1 = z2;

            string strGroup;
            // This branch is taken when fColLen equals one spacing within 0.001, which happens
            // when fBagLen is an exact multiple of the spacing, as in the 2.0 / 200 example.
            if (Math.Abs(fColLen - 0.001f * siAColSteelDensity) < 0.001)
            {
                //  左侧箍筋比墙板的长度小一个标准库距离
                if (Math.Abs(0.1f - 0.001f * siAColSteelDensity) < 0.001)
                {
                    //  拆分标注
                    strGroup = String.Concat(siAColSteelDensity.ToString(), "x", (iGroupNum - 1 + 2 + 2 + 2).ToString());
                    // When the spacing is 100, the four 0.1 steps that the other branch draws
                    // separately are folded into one labelled group. The count is iGroupNum + 5;
                    // for example, iGroupNum = 9 gives the label "100x14" and a segment 1.4 long.
                    z2 = z1 + 0.001f * siAColSteelDensity * (iGroupNum - 1 + 2 + 2 + 2);
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2,
                        strGroup);
                }
                else
                {
                    //  拆分标注
                    z2 = z1 + 0.1f;
                    // For any other spacing, four separate 0.1 segments come first, then one group
                    // labelled with the spacing and iGroupNum + 1 intervals.
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    z2 = z1 + 0.1f;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    z2 = z1 + 0.1f;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    z2 = z1 + 0.1f;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    //  拆分标注
                    z2 = z1 + 0.001f * siAColSteelDensity * (iGroupNum - 1 + 2);
                    strGroup = String.Concat(siAColSteelDensity.ToString(), "x", (iGroupNum - 1 + 2).ToString());
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2,
                        strGroup);
                }
            }
            else
            {
                //  左侧箍筋最后一个比墙板的长度小一个标准库距离
                if (Math.Abs(0.1f - 0.001f * siAColSteelDensity) < 0.001)
                {
                    //  拆分标注
                    z2 = z1 + 0.001f * siAColSteelDensity * (iGroupNum - 1 + 2 + 2);
                    strGroup = String.Concat(siAColSteelDensity.ToString(), "x", (iGroupNum - 1 + 2 + 2).ToString());
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2,
                        strGroup);
                }
                else
                {
                    //  拆分标注
                    z2 = z1 + 0.1f;
                    // Worked chain for H = 2.8 and spacing 200: 0.08 and 0.12 reach 0.2, four 0.1
                    // steps reach 0.6, the group "200x9" adds 1.8 to reach 2.4, the two fColLen
                    // steps of 0.1725 reach 2.745, and the final 0.055 ends at 2.8.
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    z2 = z1 + 0.1f;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    z2 = z1 + 0.1f;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    z2 = z1 + 0.1f;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                    z1 = z2;
                    //  拆分标注
                    z2 = z1 + 0.001f * siAColSteelDensity * (iGroupNum - 1);
                    strGroup = String.Concat(siAColSteelDensity.ToString(), "x", (iGroupNum - 1).ToString());
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2,
                        strGroup);
                }
                z1 = z2;
                z2 = z1 + fColLen;
                // Two end segments of fColLen each split the remainder left after the grouped
                // spacing.
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
                z1 = z2;
                z2 = z1 + fColLen;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);
            }
            z1 = z2;
            // The last segment of 0.055 is drawn in every branch and closes the chain at the top.
            z2 = z1 + 0.035f + 0.02f;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1 + 6 * fCol, y1, z1, x2 + 6 * fCol, y2, z2);

            // 左包边
            x1 = -0.5f * fWall_Length - TEleSteelWall.m_fLeftRightLen;
            // Dimensions below the wall sit at z = -3 * fCol, with offset copies 6 * fCol lower.
            // The first two measure the left and right side lengths beyond the wall ends.
            x2 = -0.5f * fWall_Length;
            y1 = fy;
            z1 = -3 * fCol;
            y2 = y1;
            z2 = z1;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
            // 右包边
            x1 = 0.5f * fWall_Length;
            x2 = 0.5f * fWall_Length + TEleSteelWall.m_fLeftRightLen;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);

            // 左洞区域
            int n, i, iNum;
            float fThick, fTopLen, fLen;
            // The left pier is detailed only when hole 1's offset from the wall end is at least
            // 0.44. The segments run from a 0.03 edge strip up to hole 1's edge minus 0.05.
            if (fWall_HoleWidth >= 0.44f)
            {
                x1 = -0.5f * fWall_Length;
                x2 = -0.5f * fWall_Length + 0.03f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                // n is the number of vertical-bar spacings that fit in the pier after deducting
                // 0.38. For example, width 1.0 and spacing 300 give 0.62 / 0.3 = 2.07, so n = 2.
                n = (int)((fWall_HoleWidth - 0.03f - 0.05f - 0.3f) / (0.001f * siColDensitySteel) + 0.001f);
                float ftemp = -0.5f * fWall_Length + fWall_HoleWidth - 0.05f - 0.3f;
                x2 = ftemp;
                for (i = 0; i < n; i++)
                {
                    // Segments run leftward from ftemp, which is hole edge minus 0.35. Once the
                    // remainder would drop below 0.07, the segment is clamped to end 0.07 from the
                    // wall end. With width 1.0: i = 0 reaches ftemp - 0.3, and i = 1 (remainder
                    // 0.02) is clamped to -L/2 + 0.07.
                    if (fWall_HoleWidth - 0.03f - 0.05f - 0.3f - 0.001f * siColDensitySteel * (i + 1) < 0.07f)
                    {
                        x1 = ftemp - (fWall_HoleWidth - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        x1 = ftemp - 0.001f * siColDensitySteel * (i + 1);
                    }
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                    x2 = x1;
                }
                // This closes the gap between the last loop point and the 0.03 strip, 0.04 in the
                // example above.
                x1 = -0.5f * fWall_Length + 0.03f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);

                // The two 0.15 segments fill hole edge minus 0.05 back to ftemp, so the chain is
                // continuous.
                x2 = -0.5f * fWall_Length + fWall_HoleWidth - 0.05f;
                x1 = x2 - 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                x2 = x1;
                x1 = x2 - 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);

                if (TEleSteelWall.m_pAColSteels[0] != null)
                {
                    fx = -0.5f * fWall_Length - 4 * fCol;
                    // The tag height uses integer division: iGroupNum = 10 gives iNum = 8. Below
                    // spacing 130, iNum is rounded down to an even number. fz = 0.6 + iNum *
                    // spacing - 0.075.
                    iNum = iGroupNum * 4 / 5;
                    if (siAColSteelDensity < 130) iNum = iNum / 2 * 2;
                    fz = 0.6f + iNum * siAColSteelDensity * 0.001f - 0.075f;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pAColSteels[0], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pAColSteels[1] != null)
                {
                    fx = -0.5f * fWall_Length - 4 * fCol;
                    iNum = iGroupNum * 4 / 5;
                    // This tag and the next sit one group lower than the first tag: two lower when
                    // spacing is below 130, otherwise one.
                    if (siAColSteelDensity < 130) iNum = iNum / 2 * 2 - 2;
                    else iNum = iNum - 1;
                    fz = 0.6f + iNum * siAColSteelDensity * 0.001f - 0.075f;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pAColSteels[1], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pVertSteels[2] != null)
                {
                    fx = -0.5f * fWall_Length - 4 * fCol;
                    iNum = iGroupNum * 4 / 5;
                    if (siAColSteelDensity < 130) iNum = iNum / 2 * 2 - 2;
                    else iNum = iNum - 1;
                    fz = 0.6f + iNum * siAColSteelDensity * 0.001f - 0.075f;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pVertSteels[2], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pAColDensitySteels[3] != null)
                {
                    // These two tags share an x in the middle of the inner 0.15 segment and sit
                    // below the wall at -4 * fCol.
                    fx = -0.5f * fWall_Length + fWall_HoleWidth - 0.05f - 0.15f - 0.075f;
                    fz = -4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pAColDensitySteels[3], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pHornSteels[2] != null)
                {
                    fx = -0.5f * fWall_Length + fWall_HoleWidth - 0.05f - 0.15f - 0.075f;
                    fz = -4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pHornSteels[2], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pPullSteels[0] != null)
                {
                    // Pull-bar tags are placed from positions stored on TEleSteelWall, offset by 4
                    // * fCol, not from sizes computed here.
                    fx = TEleSteelWall.m_fLeftPullX + 4 * fCol;
                    fz = TEleSteelWall.m_fLeftPullZ + 4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pPullSteels[0], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
            }

            float fholeL1, fholeR1;
            if (fWall_HoleWidth > 0.05f)
            {
                // fTopLen is the left end of the span between the holes: hole 1's edge minus 0.05,
                // or the edge itself when the offset is 0.05 or less.
                fTopLen = -0.5f * fWall_Length + fWall_HoleWidth - 0.05f;
            }
            else
            {
                fTopLen = -0.5f * fWall_Length + fWall_HoleWidth;
            }
            // fLen is hole 2's right edge plus 0.05, or the wall's right end when less than 0.05
            // of wall remains there.
            if (fWall_Length - fWall_HoleWidth2 - fWall_HoleHeight2 > 0.05f)
            {
                fLen = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2 + 0.05f;
            }
            else
            {
                fLen = 0.5f * fWall_Length;
            }
            // When the span between the holes is under 0.01, only two short segments are drawn,
            // one at each hole edge, and no bars or tags are placed between them.
            if (fLen - fTopLen < 0.01f)
            {
                x1 = fTopLen;
                x2 = -0.5f * fWall_Length + fWall_HoleWidth;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);

                x1 = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2;
                x2 = fLen;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
            }
            else
            {
                //  取上下窗之间的宽度值和高度值作为变截面块截面的高度范围
                short sCScale = siColDensitySteel;
                // The vertical-bar spacing is forced to 200 for the whole middle section and
                // restored from sCScale at the end of this else block. The right-pier code after
                // it therefore sees the original spacing.
                siColDensitySteel = 200;
                fholeL1 = -0.5f * fWall_Length + fWall_HoleWidth + fWall_HoleHeight + 0.025f;
                fholeR1 = -0.5f * fWall_Length + fWall_HoleWidth2 - 0.025f;

                float fTemp = fholeL1 - fTopLen;
                // fTemp is hole 1's horizontal size plus 0.075. For example, 1.2 gives 1.275 / 0.2
                // = 6.37, so n = 6 and fColLen = (1.275 - 1.0) / 2 = 0.1375 at each end.
                n = (int)(fTemp / (0.001f * siColDensitySteel) - 0.001f);
                if (n < 1) n = 1;
                fColLen = (fTemp - (n - 1) * 0.001f * siColDensitySteel) / 2;

                // The tags for indices 9 and 7 go under hole 1's top only when hole 1's top is
                // more than 0.01 lower than hole 2's. The mirrored case is handled after the span
                // between the holes.
                if (Math.Abs(fWall_HoleBottom + fHoleThick - fWall_HoleBottom2 - fHoleThick2) > 0.01) //  判断孔洞1和孔洞2的高度是否一样
                {
                    if (fWall_HoleBottom + fHoleThick < fWall_HoleBottom2 + fHoleThick2)  //  判断孔洞1和孔洞2的位置关系
                    {
                        if (TEleSteelWall.m_pDownWindowSteels[9] != null)
                        {
                            fx = fTopLen + fColLen;
                            fz = fWall_HoleBottom + fHoleThick - 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[9], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                        if (TEleSteelWall.m_pDownWindowSteels[7] != null)
                        {
                            fx = fTopLen + fColLen + 0.0015f * siColDensitySteel;
                            fz = fWall_HoleBottom + fHoleThick - 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[7], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                    }
                }
                // The tags for indices 5 and 6 go above hole 1's bottom only when that bottom is
                // more than 0.01 higher than hole 2's.
                if (Math.Abs(fWall_HoleBottom - fWall_HoleBottom2) > 0.01) // 判断孔洞1和孔洞2的底边是否一样高
                {
                    if (fWall_HoleBottom > fWall_HoleBottom2)  //  判断孔洞1和孔洞2的底边的高低关系
                    {
                        if (TEleSteelWall.m_pDownWindowSteels[5] != null)
                        {
                            fx = fholeL1 - fColLen - 0.0015f * siColDensitySteel;
                            fz = fWall_HoleBottom + 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[5], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                        if (TEleSteelWall.m_pDownWindowSteels[6] != null)
                        {
                            fx = fholeL1 - fColLen - 0.0005f * siColDensitySteel;
                            fz = fWall_HoleBottom + 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[6], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                    }
                }

                //  用户坐标系的开始点坐标和结束点坐标
                if (fWall_HoleBottom > 0.1f)
                {
                    // The chain below hole 1 is drawn only when the hole bottom is above 0.1. It
                    // consists of fColLen, an optional run of n - 1 spacings, and a last segment
                    // to fholeL1.
                    x1 = fTopLen;
                    x2 = x1 + fColLen;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                    x1 = x2;
                    // When n is 1 there is no middle run and the last segment starts at fTopLen +
                    // fColLen. When n is 2 the single interval is unlabelled; above 2 it is
                    // labelled, for example "200x5".
                    if (n >= 2)
                    {
                        x2 = x1 + (n - 1) * 0.001f * siColDensitySteel;
                        if (n == 2)
                        {
                            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                        }
                        else
                        {
                            //  拆分标注
                            strGroup = String.Concat(siColDensitySteel.ToString(), "x", (n - 1).ToString());
                            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol,
                                strGroup);
                        }
                    }
                    x1 = x2;
                    x2 = fholeL1;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                }

                if (TEleSteelWall.m_pDownWindowSteels[0] != null)
                {
                    // These two tags straddle one spacing near the midpoint of fTopLen..fLen. They
                    // use the n computed for hole 1's span, since n is recomputed only after them.
                    fx = 0.5f * (fTopLen + fLen) - 0.5f * (n - 1) * 0.001f * siColDensitySteel + n / 2 * 0.001f * siColDensitySteel - 0.001f * siColDensitySteel * 0.5f;
                    fz = fWall_HoleBottom + 4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[0], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pDownWindowSteels[1] != null)
                {
                    fx = 0.5f * (fTopLen + fLen) - 0.5f * (n - 1) * 0.001f * siColDensitySteel + n / 2 * 0.001f * siColDensitySteel + 0.001f * siColDensitySteel * 0.5f;
                    fz = fWall_HoleBottom + 4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[1], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                // The gap between the holes, from hole 1's right edge + 0.025 to hole 2's left
                // edge - 0.025, is dimensioned only when wider than 0.1. It is split the same way
                // as the span under hole 1.
                if (fholeR1 - fholeL1 > 0.1)
                {
                    n = (int)((fholeR1 - fholeL1) / (0.001f * siColDensitySteel) - 0.001f);
                    if (n < 1) n = 1;
                    fColLen = (fholeR1 - fholeL1 - (n - 1) * 0.001f * siColDensitySteel) / 2;
                    x1 = fholeL1;
                    x2 = x1 + fColLen;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                    x1 = x2;
                    if (n >= 2)
                    {
                        x2 = x1 + (n - 1) * 0.001f * siColDensitySteel;
                        if (n == 2)
                        {
                            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                        }
                        else
                        {
                            //  拆分标注
                            strGroup = String.Concat(siColDensitySteel.ToString(), "x", (n - 1).ToString());
                            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol,
                                strGroup);
                        }
                    }
                    x1 = x2;
                    x2 = fholeR1;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                }
                // The span under hole 2 runs from fholeR1 to fLen. The n and fColLen computed here
                // drive both the tags and the chain below.
                float fTemp2 = fLen - fholeR1;
                n = (int)(fTemp2 / (0.001f * siColDensitySteel) - 0.001f);
                if (n < 1) n = 1;
                fColLen = (fTemp2 - (n - 1) * 0.001f * siColDensitySteel) / 2;
                if (Math.Abs(fWall_HoleBottom + fHoleThick - fWall_HoleBottom2 - fHoleThick2) > 0.01) //  判断孔洞1和孔洞2的高度是否一样
                {
                    // This mirrors the earlier check: the index 9 and 7 tags go under hole 2's top
                    // when hole 2 is the lower one.
                    if (fWall_HoleBottom + fHoleThick > fWall_HoleBottom2 + fHoleThick2)  //  判断孔洞1和孔洞2的位置关系
                    {
                        if (TEleSteelWall.m_pDownWindowSteels[9] != null)
                        {
                            fx = fholeR1 + fColLen;
                            fz = fWall_HoleBottom2 + fHoleThick2 - 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[9], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                        if (TEleSteelWall.m_pDownWindowSteels[7] != null)
                        {
                            fx = fholeR1 + fColLen + 0.0015f * siColDensitySteel;
                            fz = fWall_HoleBottom2 + fHoleThick2 - 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[7], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                    }
                }
                if (Math.Abs(fWall_HoleBottom - fWall_HoleBottom2) > 0.01) // 判断孔洞1和孔洞2的底边是否一样高
                {
                    if (fWall_HoleBottom < fWall_HoleBottom2)  //  判断孔洞1和孔洞2的底边的高低关系
                    {
                        if (TEleSteelWall.m_pDownWindowSteels[5] != null)
                        {
                            fx = fLen - fColLen - 0.0015f * siColDensitySteel;
                            fz = fWall_HoleBottom2 + 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[5], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                        if (TEleSteelWall.m_pDownWindowSteels[6] != null)
                        {
                            fx = fLen - fColLen - 0.0005f * siColDensitySteel;
                            fz = fWall_HoleBottom2 + 4 * fCol;
                            AddATag(pTransOld, pView, TEleSteelWall.m_pDownWindowSteels[6], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                        }
                    }
                }
                if (fWall_HoleBottom2 > 0.1f)
                {
                    // The chain under hole 2 is drawn only when that hole's bottom is above 0.1,
                    // with the same fColLen / run / remainder split as under hole 1.
                    x1 = fholeR1;
                    x2 = x1 + fColLen;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                    x1 = x2;
                    if (n >= 2)
                    {
                        x2 = x1 + (n - 1) * 0.001f * siColDensitySteel;
                        if (n == 2)
                        {
                            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                        }
                        else
                        {
                            //  拆分标注
                            strGroup = String.Concat(siColDensitySteel.ToString(), "x", (n - 1).ToString());
                            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol,
                                strGroup);
                        }
                    }
                    x1 = x2;
                    x2 = fLen;
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                }
                siColDensitySteel = sCScale;
            }

            // 右洞区域
            fThick = fWall_Length - fWall_HoleWidth2 - fWall_HoleHeight2;
            // The right pier is handled like the left one, with its width taken from hole 2's
            // right edge to the wall end. Segments run rightward from hole edge + 0.35, with the
            // same 0.07 clamp.
            if (fThick >= 0.44f)
            {
                x1 = 0.5f * fWall_Length - 0.03f;
                x2 = 0.5f * fWall_Length;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                n = (int)((fThick - 0.03f - 0.05f - 0.3f) / (0.001f * siColDensitySteel) + 0.001f);
                float ftemp = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2 + 0.05f + 0.3f;
                x1 = ftemp;
                for (i = 0; i < n; i++)
                {
                    if (fThick - 0.03f - 0.05f - 0.3f - 0.001f * siColDensitySteel * (i + 1) < 0.07f)
                    {
                        x2 = ftemp + (fThick - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        x2 = ftemp + 0.001f * siColDensitySteel * (i + 1);
                    }
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                    x1 = x2;
                }
                x2 = 0.5f * fWall_Length - 0.03f;
                // This closes the gap from the last loop point to the 0.03 edge strip. The two
                // 0.15 segments that follow fill hole 2's edge + 0.05 up to + 0.35.
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                x1 = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2 + 0.05f;
                x2 = x1 + 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);
                x1 = x2;
                x2 = x1 + 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCol, x2, y2, z2 - 6 * fCol);

                if (TEleSteelWall.m_pAColSteels[10] != null)
                {
                    fx = 0.5f * fWall_Length + 4 * fCol;
                    iNum = iGroupNum * 4 / 5;
                    if (siAColSteelDensity < 130) iNum = iNum / 2 * 2;
                    fz = 0.6f + iNum * siAColSteelDensity * 0.001f - 0.075f;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pAColSteels[10], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pAColSteels[11] != null)
                {
                    fx = 0.5f * fWall_Length + 4 * fCol;
                    // Unlike the left pier, these two tags use two thirds of iGroupNum minus one,
                    // with no 0.075 deduction.
                    fz = 0.6f + (iGroupNum * 2 / 3 - 1) * siAColSteelDensity * 0.001f;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pAColSteels[11], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pVertSteels[12] != null)
                {
                    fx = 0.5f * fWall_Length + 4 * fCol;
                    fz = 0.6f + (iGroupNum * 2 / 3 - 1) * siAColSteelDensity * 0.001f;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pVertSteels[12], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pAColDensitySteels[13] != null)
                {
                    fx = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2 + 0.05f + 0.15f + 0.075f;
                    fz = -4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pAColDensitySteels[13], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pHornSteels[12] != null)
                {
                    fx = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2 + 0.05f + 0.15f + 0.075f;
                    fz = -4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pHornSteels[12], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pPullSteels[10] != null)
                {
                    fx = TEleSteelWall.m_fRightPullX - 4 * fCol;
                    fz = TEleSteelWall.m_fRightPullZ + 4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pPullSteels[10], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
            }

            // 顶部尺寸标注
            y1 = fy;
            // The dimensions above the wall sit one fCol over the wall height plus m_fUpLen, with
            // offset copies 6 * fCol higher.
            z1 = fWall_Height + TEleSteelWall.m_fUpLen + fCol;
            y2 = y1;
            z2 = z1;
            if (fWall_HoleBottom + fHoleThick > fWall_HoleBottom2 + fHoleThick2)
            {
                // fUpLen is reused here as the top of the higher hole. It no longer holds
                // m_fUpLen, which only the box setup used.
                fUpLen = fWall_HoleBottom + fHoleThick;
            }
            else
            {
                fUpLen = fWall_HoleBottom2 + fHoleThick2;
            }
            float fWallTop = fWall_Height;
            // 左墙板尺寸
            x1 = -0.5f * fWall_Length - TEleSteelWall.m_fLeftRightLen;
            x2 = -0.5f * fWall_Length;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
            // 右墙板尺寸
            x1 = 0.5f * fWall_Length;
            x2 = 0.5f * fWall_Length + TEleSteelWall.m_fLeftRightLen;
            MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);

            // 左洞区域
            if (fWall_HoleWidth >= 0.44f)
            {
                // This repeats the left-pier split from below the wall, except that the closing
                // segment reaches the wall end itself rather than the 0.03 strip.
                n = (int)((fWall_HoleWidth - 0.03f - 0.05f - 0.3f) / (0.001f * siColDensitySteel) + 0.001f);
                float ftemp = -0.5f * fWall_Length + fWall_HoleWidth - 0.05f - 0.3f;
                x2 = ftemp;
                for (i = 0; i < n; i++)
                {
                    if (fWall_HoleWidth - 0.03f - 0.05f - 0.3f - 0.001f * siColDensitySteel * (i + 1) < 0.07f)
                    {
                        x1 = ftemp - (fWall_HoleWidth - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        x1 = ftemp - 0.001f * siColDensitySteel * (i + 1);
                    }
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
                    x2 = x1;
                }
                x1 = -0.5f * fWall_Length;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);

                x2 = -0.5f * fWall_Length + fWall_HoleWidth - 0.05f;
                x1 = x2 - 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
                x2 = x1;
                x1 = x2 - 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
            }

            // 变截面块钢筋区域
            if (fLen - fTopLen >= 0.01f && fWallTop - fUpLen >= 0.01f)
            {
                // The middle block above the holes needs a hole span of at least 0.01 and at least
                // 0.01 of wall above the higher hole top. Its spacing defaults to 100 unless the
                // first resolved cell supplies an interval.
                short siBeamDensity = 100;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref pCell, ref pCell2, ref iEleType))
                {
                    if (pCell != null)
                    {
                        if (pCell.GetCellType() == (int)EleType.OColDensitySteel)
                        {
                            pCell.SizeToStates();
                            double dwidth = TGsGlobal.WStates.Parameter.Density.diameter;
                            siBeamDensity = TGsGlobal.WStates.Parameter.Density.interval;
                            int iback = TGsGlobal.WStates.Parameter.Density.type;
                        }
                    }
                    if (pCell2 != null)
                    {
                        if (pCell2.GetCellType() == (int)EleType.OColDensitySteel)
                        {
                            pCell2.SizeToStates();
                            double dwidth = TGsGlobal.WStates.Parameter.Density.diameter;
                            double dinterval = TGsGlobal.WStates.Parameter.Density.interval;
                            int iback = TGsGlobal.WStates.Parameter.Density.type;
                        }
                    }
                }

                float fBeamLen = fLen - fTopLen;
                // The split is the same as under the holes. For example, span 0.5 and spacing 100
                // give n = 4, an end segment of (0.5 - 0.3) / 2 = 0.1, and the label "100x3".
                n = (int)(fBeamLen / (0.001f * siBeamDensity) - 0.001f);
                if (n < 1) n = 1;
                float fTemp = (fBeamLen - (n - 1) * 0.001f * siBeamDensity) / 2;
                x1 = fTopLen;
                x2 = x1 + fTemp;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
                x1 = x2;
                if (n >= 2)
                {
                    x2 = x1 + (n - 1) * 0.001f * siBeamDensity;
                    if (n == 2)
                    {
                        MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
                    }
                    else
                    {
                        //  拆分标注
                        strGroup = String.Concat(siBeamDensity.ToString(), "x", (n - 1).ToString());
                        MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol,
                            strGroup);
                    }
                }
                x1 = x2;
                x2 = fLen;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);

                if (TEleSteelWall.m_pBeamSteels[1] != null)
                {
                    // Both beam tags straddle one spacing near the middle of the span. Index 1
                    // sits 0.14 plus 4 * fCol above the wall height, and index 0 sits 5 * fCol
                    // below hole 1's top.
                    fx = 0.5f * (fTopLen + fLen) - 0.5f * (n - 1) * 0.001f * siBeamDensity +
                         n / 2 * 0.001f * siBeamDensity + 0.001f * siBeamDensity * 0.5f;
                    fz = fWall_Height + 0.14f + 4 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pBeamSteels[1], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
                if (TEleSteelWall.m_pBeamSteels[0] != null)
                {
                    fx = 0.5f * (fTopLen + fLen) - 0.5f * (n - 1) * 0.001f * siBeamDensity +
                         n / 2 * 0.001f * siBeamDensity - 0.001f * siBeamDensity * 0.5f;
                    fz = fWall_HoleBottom + fHoleThick - 5 * fCol;
                    AddATag(pTransOld, pView, TEleSteelWall.m_pBeamSteels[0], fx, fy, fz, DrawCheckDirStyle.SecondSecond);
                }
            }

            // 右洞区域
            fThick = fWall_Length - fWall_HoleWidth2 - fWall_HoleHeight2;
            // The top chain over the right pier mirrors the bottom one, except that its closing
            // segment ends at the wall end rather than the 0.03 strip.
            if (fThick >= 0.44f)
            {
                n = (int)((fThick - 0.03f - 0.05f - 0.3f) / (0.001f * siColDensitySteel) + 0.001f);
                float ftemp = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2 + 0.05f + 0.3f;
                x1 = ftemp;
                for (i = 0; i < n; i++)
                {
                    if (fThick - 0.03f - 0.05f - 0.3f - 0.001f * siColDensitySteel * (i + 1) < 0.07f)
                    {
                        x2 = ftemp + (fThick - 0.05f - 0.3f - 0.07f);
                    }
                    else
                    {
                        x2 = ftemp + 0.001f * siColDensitySteel * (i + 1);
                    }
                    MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
                    x1 = x2;
                }
                x2 = 0.5f * fWall_Length;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
                x1 = -0.5f * fWall_Length + fWall_HoleWidth2 + fWall_HoleHeight2 + 0.05f;
                x2 = x1 + 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
                x1 = x2;
                x2 = x1 + 0.15f;
                MarkInter(pTransOld, pFInst, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fCol, x2, y2, z2 + 6 * fCol);
            }
            // This clears the view reference set on the shared canvas window after the view was
            // created, so it no longer holds this view after the method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
