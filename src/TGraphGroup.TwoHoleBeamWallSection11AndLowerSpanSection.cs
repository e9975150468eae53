/*
 * Builds two Revit section views of a beam wall that has two openings, and puts dimensions on
 * them. The first section cuts through the wall body and also tags reinforcement. The second,
 * numbered by the caller, adds a strip below the body whose depth is an opening span's width. Both
 * methods read sizes through TGsGlobal.States.GraphGroup getters and reorder the two openings.
 * Each builds a section box from the instance transform with Y and Z reversed, and points the
 * shared CanvasWin.m_pView at the new view while the MarkInter and AddATag calls run. It clears
 * m_pView to null as its last step, and sets the shared canvas proportion to 20 first.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Creation;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI.Selection;
using System.Windows;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary> 绘制11#剖面图 </summary>
        /// <param name="pEle">梁墙</param>
        public void DrawBeamWall11ViewForTwoHole(Element pEle)
        {
            // The comparison is on the exact runtime type, so a subclass of FamilyInstance is
            // rejected too, and the method returns without creating a view or touching the canvas
            // state.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pBeam = pEle as FamilyInstance;

            // 基本参数
            float dLength = 0.0f, dHeight2 = 0.0f, dWidth = dHeight2;
            // The size getter must succeed; on false the method leaves before any view is made, so
            // CanvasWin.m_pView is never set.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pBeam, ref dHeight2, ref dWidth, ref dLength)) return;
            // These literal defaults are the values the drawing uses for any ref argument that
            // GetPreBeamWallOtherSize does not assign.
            float dCvlCoverThick = 0.1f, dWallThick = 0.06f, dInnerCvrThick = 0.1f, dHorizCoverThick = 0.1f, dVerticCoverThick = 0.1f;
            float dEdgeElevation = 0.37f; // 1#钢筋的中心标高 (中心点)
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pBeam, ref dCvlCoverThick, ref dWallThick, ref dInnerCvrThick,
                ref dHorizCoverThick, ref dVerticCoverThick, ref dEdgeElevation);
            // 洞口参数
            float dLeftHoleLength = 0.0f, dLeftHoleWidth = dLeftHoleLength, dRightHoleLength = dLeftHoleLength, dRightHoleWidth = dLeftHoleLength;
            // Below, a hole's left length is used as its offset from the wall's left end (-0.5 *
            // dLength + dLeftHoleLength), and its right length as its extent from there.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pBeam, ref dLeftHoleLength, ref dLeftHoleWidth, ref dRightHoleLength, ref dRightHoleWidth);
            // 第2洞口参数
            float dLeftHoleLength1 = 0.0f, dLeftHoleWidth1 = dLeftHoleLength1, dRightHoleLength1 = dLeftHoleLength1, dRightHoleWidth1 = dLeftHoleLength1;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pBeam, ref dLeftHoleLength1, ref dLeftHoleWidth1, ref dRightHoleLength1, ref dRightHoleWidth1);
            // 如果洞口顺序关系不对(左边小于右边),那么需要调整顺序
            if (dLeftHoleLength + dRightHoleLength > dLeftHoleLength1 + dRightHoleLength1)
            {
                // After the swap the first set has the smaller left-plus-right sum. For example,
                // sums of 2.4 and 1.1 trade places, so the tags for vertical bars 2 and 3 are
                // placed from the 1.1 set.
                float dTmp = 0.0f;
                dTmp = dLeftHoleLength; dLeftHoleLength = dLeftHoleLength1; dLeftHoleLength1 = dTmp;
                dTmp = dLeftHoleWidth; dLeftHoleWidth = dLeftHoleWidth1; dLeftHoleWidth1 = dTmp;
                dTmp = dRightHoleLength; dRightHoleLength = dRightHoleLength1; dRightHoleLength1 = dTmp;
                dTmp = dRightHoleWidth; dRightHoleWidth = dRightHoleWidth1; dRightHoleWidth1 = dTmp;
            }
            string strSectName = "";
            // A proportion of 20 gives dProportion = 0.02 further down, so every offset such as 6
            // * dProportion = 0.12 or 8 * dProportion = 0.16 depends on this assignment.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSectName = "1";
            BoundingBoxXYZ viewBox = new BoundingBoxXYZ();
            Transform t = Transform.Identity;
            Transform t1 = pBeam.GetTransform();
            // The section basis keeps the instance X axis and reverses Y and Z. Since X × (-Y) =
            // -Z, the frame stays right-handed while looking back along the instance Z axis.
            t.BasisX = new XYZ(t1.BasisX.X, t1.BasisX.Y, t1.BasisX.Z);
            t.BasisZ = new XYZ(-t1.BasisZ.X, -t1.BasisZ.Y, -t1.BasisZ.Z);
            t.BasisY = new XYZ(-t1.BasisY.X, -t1.BasisY.Y, -t1.BasisY.Z);
            // 确定水平钢筋个数
            float dDiam = 0.0f;
            dDiam = 0.30f;
            // The bars are spaced 0.30 apart. A width of 0.9 with cover 0.1 gives 0.7 / 0.3 =
            // 2.33, truncated to 2. Any width that leaves less than one spacing is clamped to a
            // single bar.
            int iBarNum = (int)((dWidth - dCvlCoverThick * 2.0f) / dDiam);
            if (iBarNum < 1) iBarNum = 1;
            // This is where the first bar sits across the width. With the example values it is
            // 0.05 + 0.45 - 0.15 = 0.35.
            float dSY = 0.5f * dVerticCoverThick + 0.5f * dWidth - 0.5f * (iBarNum - 1) * dDiam;
            double dMinX = 0.0, dMinY = dMinX, dMinZ = dMinY;
            // With dSY = 0.35 and cover 0.1 this gives 0.5 * 0.45 + 0.001 = 0.226. The same value
            // is the section origin's depth and the third coordinate of every dimension and tag
            // below.
            float dX = 0.5f * (dSY + dVerticCoverThick) + 0.001f; // 这里需要用中间钢筋的标高
            UserToDevice(dX, ref dMinZ);
            XYZ vMin = new XYZ(dMinX, dMinY, dMinZ);
            // The local point (0, 0, depth) is mapped into model coordinates by the instance
            // transform and becomes the section box origin.
            if (t1 != null) vMin = t1.OfPoint(vMin);
            t.Origin = vMin;
            viewBox.Transform = t;
            float dProportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion; // 分辨率
            // The horizontal reach takes the larger of the two static end lengths, so the box
            // covers whichever extension past the wall ends is longer.
            float dMaxParaLen = TEleSteelBeamWall.m_fLeftRightLen;
            if (dMaxParaLen < TEleSteelBeamWall.m_fBottomStretchLen)
                dMaxParaLen = TEleSteelBeamWall.m_fBottomStretchLen;
            // These are the half-extents before UserToDevice. For a length of 6 and an extension
            // of 0.5, X is 3 + 0.5 + 0.16 = 3.66. For a height of 0.8, Y is 0.4 + 0.12 = 0.52.
            UserToDevice(0.5f * dLength + dMaxParaLen + 8.0f * dProportion, 0.5f * dHeight2 + 6.0f * dProportion, ref dMinX, ref dMinY);
            // The depth half-extent is 0.5 * (0.35 - 0.1) = 0.125 with the example values. Min and
            // Max are mirrored, so the box is centred on the origin set above.
            UserToDevice(0.5f * (dSY - dVerticCoverThick), ref dMinZ);
            viewBox.Min = new XYZ(-dMinX, -dMinY, -dMinZ);
            viewBox.Max = new XYZ(dMinX, dMinY, dMinZ);
            View viewPartSect = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strSectName, viewBox);
            // MarkInter and AddATag run while m_pView points at this view, which is reset to null
            // as the last step.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = viewPartSect;
            viewPartSect.DisplayStyle = DisplayStyle.Wireframe; // 显示类型为线框
            Parameter dPara = viewPartSect.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);
            // The label "1-1" is written only when the view exposes this parameter; otherwise the
            // view stays unlabelled.
            if (dPara != null) dPara.Set("1-1"); // 编号
            SetSteelShowInView(pEle, viewPartSect, false); // 不显示牛腿钢筋
            // 标注尺寸
            // 宽度标注尺寸
            float dLX = 0.5f * dLength + dProportion + TEleSteelBeamWall.m_fLeftRightLen;
            float dSY2 = -0.5f * dHeight2;
            float dTmpX = dX;
            float dLX2 = dLX;
            float dSY22 = 0.5f * dHeight2;
            float dTmpX2 = dTmpX;
            MarkInter(t1, pEle, dLX, dSY2, dTmpX, dLX2, dSY22, dTmpX2, dLX + 6.0f * dProportion, dSY2, dTmpX, dLX2 + 6.0f * dProportion, dSY22, dTmpX2, null);
            // 左侧高度标注尺寸
            dLX = -(0.5f * dLength + dProportion + TEleSteelBeamWall.m_fLeftRightLen);
            dTmpX = dX;
            dLX2 = dLX;
            dTmpX2 = dTmpX;
            dSY2 = -0.5f * dHeight2;
            dSY22 = -0.5f * dHeight2 + 0.03f;
            MarkInter(t1, pEle, dLX, dSY2, dTmpX, dLX2, dSY22, dTmpX2, dLX - 6.0f * dProportion, dSY2, dTmpX, dLX2 - 6.0f * dProportion, dSY22, dTmpX2, null);
            dSY2 = dSY22; dSY22 = 0.5f * dHeight2 - 0.03f;
            MarkInter(t1, pEle, dLX, dSY2, dTmpX, dLX2, dSY22, dTmpX2, dLX - 6.0f * dProportion, dSY2, dTmpX, dLX2 - 6.0f * dProportion, dSY22, dTmpX2, null);
            dSY2 = dSY22; dSY22 = 0.5f * dHeight2;
            MarkInter(t1, pEle, dLX, dSY2, dTmpX, dLX2, dSY22, dTmpX2, dLX - 6.0f * dProportion, dSY2, dTmpX, dLX2 - 6.0f * dProportion, dSY22, dTmpX2, null);
            float dTagX, dTagY;
            // Both horn bars, when present, are tagged at the same point: 0.2 in from the left end
            // and 4 * dProportion below the bottom face.
            if (TEleSteelBeamWall.m_pHornSteels[0] != null)
            {
                dTagX = -0.5f * dLength + 0.2f;
                dTagY = -0.5f * dHeight2 - 4.0f * dProportion;
                dSY = dX;
                AddATag(t1, viewPartSect, TEleSteelBeamWall.m_pHornSteels[0], dTagX, dTagY, dSY, 810);
            }
            if (TEleSteelBeamWall.m_pHornSteels[1] != null)
            {
                dTagX = -0.5f * dLength + 0.2f;
                dTagY = -0.5f * dHeight2 - 4.0f * dProportion;
                dSY = dX;
                AddATag(t1, viewPartSect, TEleSteelBeamWall.m_pHornSteels[1], dTagX, dTagY, dSY, 810);
            }
            // Vertical bars 2 and 3 are tagged below and above the wall, 0.05 past the first
            // hole's offset. Bars 7 and 8 are tagged the same way at the second hole, so the swap
            // above decides which hole each pair labels.
            if (TEleSteelBeamWall.m_pVertSteels[2] != null)
            {
                dTagX = -0.5f * dLength + dLeftHoleLength + 0.05f;
                dTagY = -0.5f * dHeight2 - 4.0f * dProportion;
                dSY = dX;
                AddATag(t1, viewPartSect, TEleSteelBeamWall.m_pVertSteels[2], dTagX, dTagY, dSY, 810);
            }
            if (TEleSteelBeamWall.m_pVertSteels[3] != null)
            {
                dTagX = -0.5f * dLength + dLeftHoleLength + 0.05f;
                dTagY = 0.5f * dHeight2 + 4.0f * dProportion;
                dSY = dX;
                AddATag(t1, viewPartSect, TEleSteelBeamWall.m_pVertSteels[3], dTagX, dTagY, dSY, 810);
            }
            if (TEleSteelBeamWall.m_pVertSteels[7] != null)
            {
                dTagX = -0.5f * dLength + dLeftHoleLength1 + 0.05f;
                dTagY = -0.5f * dHeight2 - 4.0f * dProportion;
                dSY = dX;
                AddATag(t1, viewPartSect, TEleSteelBeamWall.m_pVertSteels[7], dTagX, dTagY, dSY, 810);
            }
            if (TEleSteelBeamWall.m_pVertSteels[8] != null)
            {
                dTagX = -0.5f * dLength + dLeftHoleLength1 + 0.05f;
                dTagY = 0.5f * dHeight2 + 4.0f * dProportion;
                dSY = dX;
                AddATag(t1, viewPartSect, TEleSteelBeamWall.m_pVertSteels[8], dTagX, dTagY, dSY, 810);
            }
            // Clearing the shared view reference keeps later canvas calls from drawing into this
            // section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary> 绘制门窗洞上方剖面图 </summary>
        /// <param name="pEle">梁墙</param>
        /// <param name="iSectNo">剖面编号</param>
        public bool DrawBeamWallDownWindowSpanViewForTwoHole(Element pEle, int iSectNo)
        {
            // Returns false on the same two early exits as the first method, and true only after
            // every dimension has been added.
            if (pEle.GetType() != typeof(FamilyInstance)) return false;
            FamilyInstance pBeam = pEle as FamilyInstance;

            // 基本参数
            float dLength = 0.0f, dHeight2 = 0.0f, dWidth = dHeight2;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pBeam, ref dHeight2, ref dWidth, ref dLength)) return false;
            float dCvlCoverThick = 0.1f, dWallThick = 0.06f, dInnerCvrThick = 0.1f, dHorizCoverThick = 0.1f, dVerticCoverThick = 0.1f;
            float dEdgeElevation = 0.37f; // 1#钢筋的中心标高 (中心点)
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pBeam, ref dCvlCoverThick, ref dWallThick, ref dInnerCvrThick,
                ref dHorizCoverThick, ref dVerticCoverThick, ref dEdgeElevation);
            // 洞口参数
            float dLeftHoleLength = 0.0f, dLeftHoleWidth = dLeftHoleLength, dRightHoleLength = dLeftHoleLength, dRightHoleWidth = dLeftHoleLength;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pBeam, ref dLeftHoleLength, ref dLeftHoleWidth, ref dRightHoleLength, ref dRightHoleWidth);
            // 第2洞口参数
            float dLeftHoleLength1 = 0.0f, dLeftHoleWidth1 = dLeftHoleLength1, dRightHoleLength1 = dLeftHoleLength1, dRightHoleWidth1 = dLeftHoleLength1;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pBeam, ref dLeftHoleLength1, ref dLeftHoleWidth1, ref dRightHoleLength1, ref dRightHoleWidth1);
            // The unsuffixed values describe the first opening's span and the 1/2/3-suffixed
            // values the second. These literals remain in use for any span whose getter leaves
            // them unassigned.
            float dMinDoorLength = 0.065f, dMinDoorHeight = 0.15f, dMinDoorWidth = 0.26f, dMinDoorHeight1 = 0.17f; //  单洞门梁上(下)部分尺寸(包含结构钢筋等)
            float dMinDoorLength1 = 0.065f, dMinDoorHeight2 = 0.15f, dMinDoorWidth1 = 0.26f, dMinDoorHeight3 = 0.17f; //  双洞门梁上(下)部分尺寸(包含结构钢筋等)
            bool bDoor = false, bDoor1 = false;
            // When the combined span getter succeeds, its sizes are copied to both spans and both
            // flags are set. Otherwise each span is read separately, and either flag can end up
            // false.
            bDoor = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pBeam, ref dMinDoorLength, ref dMinDoorHeight, ref dMinDoorWidth, ref dMinDoorHeight1);
            if (bDoor)
            {
                dMinDoorLength1 = dMinDoorLength;
                dMinDoorHeight2 = dMinDoorHeight;
                dMinDoorWidth1 = dMinDoorWidth;
                dMinDoorHeight3 = dMinDoorHeight1;
                bDoor1 = bDoor;
            }
            if (!bDoor)
            {
                bDoor = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pBeam, ref dMinDoorLength, ref dMinDoorHeight, ref dMinDoorWidth, ref dMinDoorHeight1);
                bDoor1 = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pBeam, ref dMinDoorLength1, ref dMinDoorHeight2, ref dMinDoorWidth1, ref dMinDoorHeight3);
            }
            // 如果洞口顺序关系不对(左边小于右边),那么需要调整顺序
            if (dLeftHoleLength + dRightHoleLength > dLeftHoleLength1 + dRightHoleLength1)
            {
                // The swap also carries the span sizes and flags, so each span stays paired with
                // its own hole after reordering.
                float dTmp = 0.0f;
                dTmp = dLeftHoleLength; dLeftHoleLength = dLeftHoleLength1; dLeftHoleLength1 = dTmp;
                dTmp = dLeftHoleWidth; dLeftHoleWidth = dLeftHoleWidth1; dLeftHoleWidth1 = dTmp;
                dTmp = dRightHoleLength; dRightHoleLength = dRightHoleLength1; dRightHoleLength1 = dTmp;
                dTmp = dRightHoleWidth; dRightHoleWidth = dRightHoleWidth1; dRightHoleWidth1 = dTmp;
                dTmp = dMinDoorLength; dMinDoorLength = dMinDoorLength1; dMinDoorLength1 = dTmp;
                dTmp = dMinDoorHeight; dMinDoorHeight = dMinDoorHeight2; dMinDoorHeight2 = dTmp;
                dTmp = dMinDoorWidth; dMinDoorWidth = dMinDoorWidth1; dMinDoorWidth1 = dTmp;
                dTmp = dMinDoorHeight1; dMinDoorHeight1 = dMinDoorHeight3; dMinDoorHeight3 = dTmp;
                bool bTmp = bDoor;
                bDoor = bDoor1;
                bDoor1 = bTmp;
            }
            string strSectName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSectName = iSectNo.ToString();
            BoundingBoxXYZ viewBox = new BoundingBoxXYZ();
            Transform t = Transform.Identity;
            Transform t1 = pBeam.GetTransform();
            t.BasisX = new XYZ(t1.BasisX.X, t1.BasisX.Y, t1.BasisX.Z);
            t.BasisZ = new XYZ(-t1.BasisZ.X, -t1.BasisZ.Y, -t1.BasisZ.Z);
            t.BasisY = new XYZ(-t1.BasisY.X, -t1.BasisY.Y, -t1.BasisY.Z);
            float dMinX = 0.0f, dMinZ = 0.0f;
            // The origin's vertical offset is half the chosen span's width below centre; a width
            // of 0.26 gives -0.13. With neither flag set it stays 0.
            if (bDoor)
                dMinZ = -0.5f * dMinDoorWidth;
            else if (bDoor1)
                dMinZ = -0.5f * dMinDoorWidth1;
            float dMinY;
            // The section depth comes from the first set when bDoor is true, and otherwise from
            // the second set, even when bDoor1 is false.
            if (bDoor)
                dMinY = dLeftHoleWidth - 0.5f * dMinDoorLength;
            else
                dMinY = dLeftHoleWidth1 - 0.5f * dMinDoorLength1;
            double dMaxX = 0.0, dMaxY1 = dMaxX, dMaxZ = dMaxY1;
            // The first call maps (dMinX, dMinZ) into dMaxY1 and dMaxZ, and the second maps dMinY
            // into dMaxX. So vMin is (along the length, vertical, depth), despite the variable
            // names.
            UserToDevice(dMinX, dMinZ, ref dMaxY1, ref dMaxZ);
            UserToDevice(dMinY, ref dMaxX);
            XYZ vMin = new XYZ(dMaxY1, dMaxZ, dMaxX);
            if (t1 != null) vMin = t1.OfPoint(vMin);
            t.Origin = vMin;
            viewBox.Transform = t;
            float dProportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion; // 分辨率
            float dMaxParaLen = TEleSteelBeamWall.m_fLeftRightLen;
            if (dMaxParaLen < TEleSteelBeamWall.m_fBottomStretchLen)
                dMaxParaLen = TEleSteelBeamWall.m_fBottomStretchLen;
            // The vertical half-extent grows by half the span width. Together with the origin
            // shift, the box spans from 0.5 * dHeight2 + 6 * dProportion down to below the span.
            // The depth half-extent is half the span length, so 0.065 gives 0.0325.
            if (bDoor)
            {
                UserToDevice(0.5f * dLength + dMaxParaLen + 8.0f * dProportion, 0.5f * dHeight2 + 0.5f * dMinDoorWidth + 6.0f * dProportion, ref dMaxY1, ref dMaxZ);
                UserToDevice(0.5f * dMinDoorLength, ref dMaxX);
            }
            else
            {
                UserToDevice(0.5f * dLength + dMaxParaLen + 8.0f * dProportion, 0.5f * dHeight2 + 0.5f * dMinDoorWidth1 + 6.0f * dProportion, ref dMaxY1, ref dMaxZ);
                UserToDevice(0.5f * dMinDoorLength1, ref dMaxX);
            }
            viewBox.Min = new XYZ(-dMaxY1, -dMaxZ, -dMaxX);
            viewBox.Max = new XYZ(dMaxY1, dMaxZ, dMaxX);
            View viewPartSect = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strSectName, viewBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = viewPartSect;
            viewPartSect.DisplayStyle = DisplayStyle.Wireframe; // 显示类型为线框
            Parameter dPara = viewPartSect.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);
            // The label repeats the section number, so iSectNo 3 gives "3-3".
            if (dPara != null) dPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString()); // 编号
            SetSteelShowInView(pEle, viewPartSect, false); // 不显示牛腿钢筋
            // 确定垂直纵筋个数
            short iDiam = 100;
            sbyte iSteelType = 8;
            GetSteelDiam(iSteelType, 3);
            short iDiam1 = 200;
            sbyte iSteelType1 = 6;
            GetSteelDiam(iSteelType1, 3);
            // 标注尺寸
            // 宽度标注尺寸
            float dLX = 0.5f * dLength + dProportion + TEleSteelBeamWall.m_fLeftRightLen;
            float dSY = -0.5f * dHeight2;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX, 0.5f * dHeight2, dMinY, dLX + 6.0f * dProportion, dSY, dMinY, dLX + 6.0f * dProportion, 0.5f * dHeight2, dMinY, null);
            // 左侧高度标注尺寸
            dLX = -(0.5f * dLength + dProportion + TEleSteelBeamWall.m_fLeftRightLen);
            dSY = -0.5f * dHeight2;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX, -0.5f * dHeight2 + 0.03f, dMinY, dLX - 6.0f * dProportion, dSY, dMinY, dLX - 6.0f * dProportion, -0.5f * dHeight2 + 0.03f, dMinY, null);
            dSY = -0.5f * dHeight2 + 0.03f;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX, 0.5f * dHeight2 - 0.03f, dMinY, dLX - 6.0f * dProportion, dSY, dMinY, dLX - 6.0f * dProportion, 0.5f * dHeight2 - 0.03f, dMinY, null);
            dSY = 0.5f * dHeight2 - 0.03f;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX, 0.5f * dHeight2, dMinY, dLX - 6.0f * dProportion, dSY, dMinY, dLX - 6.0f * dProportion, 0.5f * dHeight2, dMinY, null);
            // 水平钢筋       
            dLX = -0.5f * dLength + (bDoor ? dLeftHoleLength - dMinDoorHeight1 : dLeftHoleLength1 - dMinDoorHeight3) - dProportion;
            float dR11W = 0.0f;
            // The bars occupy the span width less 0.05 of cover at each face.
            if (bDoor)
                dR11W = dMinDoorWidth - 0.05f - 0.05f;
            else
                dR11W = dMinDoorWidth1 - 0.05f - 0.05f;
            float dTmpHorz1 = 0.0f;
            // Subtracting 0.001 makes an exact multiple drop a bar: 0.4 / 0.2 = 2 becomes 1.999,
            // truncated to 1. The clamp then keeps at least one bar.
            int iBarNum = (int)(dR11W / (0.001f * iDiam1) - 0.001f);
            if (iBarNum < 1) iBarNum = 1;
            float[] fHorzBar = new float[iBarNum + 1];
            // fHorzBar holds the gaps of the chain. The first entry is half of what remains of the
            // inner width after the (n - 1) spacings.
            fHorzBar[0] = 0.5f * (dR11W - 0.001f * iDiam1 * (iBarNum - 1));
            // An end gap no larger than half a spacing (0.1) is merged into one doubled gap, and
            // one fewer entry is used. For a width of 0.26 the inner width is 0.16 and n = 1, so
            // the gap 0.08 becomes a single 0.16. The chain reads 0.05 + 0.16 + 0.05 = 0.26.
            if (fHorzBar[0] <= 0.5f * iDiam1 * 0.001f)
            {
                fHorzBar[0] *= 2.0f;
                iBarNum--;
                for (int t3333 = 1; t3333 < iBarNum - 1 + 2; t3333++)
                 fHorzBar[t3333] = 0.001f * iDiam1;
            }
            else
            {
                // Otherwise both end gaps come first, followed by the spacings. For a width of 0.6
                // the inner width is 0.5 and n = 2, giving 0.15, 0.15, 0.2. In both branches the
                // entries add up to dR11W.
                fHorzBar[1] = fHorzBar[0];
                for (int t3333 = 2; t3333 < iBarNum - 1 + 2; t3333++)
                 fHorzBar[t3333] = 0.001f * iDiam1;
            }
            dSY = -0.5f * dHeight2;
            // The chain runs downward from the beam bottom: the 0.05 cover first, then the bar
            // gaps, then the 0.05 cover down to the span bottom.
            dTmpHorz1 = -0.5f * dHeight2 - 0.05f;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX, dTmpHorz1, dMinY, dLX - 6.0f * dProportion, dSY, dMinY, dLX - 6.0f * dProportion, dTmpHorz1, dMinY, null);
            int t622 = 0;
            // Each pass adds one gap segment. iBarNum + 1 passes use exactly the entries filled
            // above, whichever branch ran.
            for (; t622 < iBarNum - 1 + 2; t622++)
            {
             dSY = dTmpHorz1;
             dTmpHorz1 -= fHorzBar[t622];
             MarkInter(t1, pEle, dLX, dSY, dMinY, dLX, dTmpHorz1, dMinY, dLX - 6.0f * dProportion, dSY, dMinY, dLX - 6.0f * dProportion, dTmpHorz1, dMinY, null);
            }
            dSY = dTmpHorz1;
            // The final segment closes from the last gap to the span bottom, leaving the 0.05
            // lower cover, so the whole chain equals the span width.
            dTmpHorz1 = -0.5f * dHeight2 - (bDoor ? dMinDoorWidth : dMinDoorWidth1);
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX, dTmpHorz1, dMinY, dLX - 6.0f * dProportion, dSY, dMinY, dLX - 6.0f * dProportion, dTmpHorz1, dMinY, null);
            // 终止钢筋标注尺寸
            dSY = 0.5f * dHeight2 + dProportion;
            dLX = -0.5f * dLength - TEleSteelBeamWall.m_fLeftRightLen;
            float dLX2 = -0.5f * dLength;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY + 6.0f * dProportion, dMinY, dLX2, dSY + 6.0f * dProportion, dMinY, null);
            dLX = dLX2;
            dLX2 = 0.5f * dLength;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY + 6.0f * dProportion, dMinY, dLX2, dSY + 6.0f * dProportion, dMinY, null);
            dLX = dLX2;
            dLX2 = 0.5f * dLength + TEleSteelBeamWall.m_fLeftRightLen;
            MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY + 6.0f * dProportion, dMinY, dLX2, dSY + 6.0f * dProportion, dMinY, null);
            // 垂直主筋
            if (bDoor)
            {
                // This chain runs just below the first span. It covers the hole extent plus the
                // side width on each side, starting at the hole offset minus that side width.
                dSY = -0.5f * dHeight2 - dMinDoorWidth - dProportion;
                // The bar count is the span extent less 0.1 of cover, divided by the 0.1 spacing.
                // For a hole extent of 0.9 and a side width of 0.17, (0.9 + 0.34 - 0.1) / 0.1 =
                // 11.4 gives 11 bars, centred on the hole's middle.
                int iBarNum1 = (int)((dRightHoleLength + 2.0f * dMinDoorHeight1 - 0.1f) / (0.001f * iDiam) - 0.001f);
                dLX = -0.5f * dLength + dLeftHoleLength - dMinDoorHeight1;
                // The first segment is the 0.05 cover from the span's left edge.
                dLX2 = dLX + 0.05f;
                MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                // With fewer than three bars, each bar position ends its own segment. A zero or
                // negative count, truncated toward zero, skips the loop, and the chain goes
                // straight to the closing cover.
                if (iBarNum1 < 3)
                {
                    for (int t6211 = 0; t6211 < iBarNum1; t6211++)
                    {
                        dLX = dLX2;
                        dLX2 = -0.5f * dLength + dLeftHoleLength + 0.5f * dRightHoleLength - 0.5f * (iBarNum1 - 1) * 0.001f * iDiam + 0.001f * iDiam * t6211;
                        MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                    }
                }
                else
                {
                    // With three or more bars, only the first and last bars are marked, and the
                    // span between them gets a text such as "10x100=1000" for 11 bars.
                    dLX = dLX2;
                    dLX2 = -0.5f * dLength + dLeftHoleLength + 0.5f * dRightHoleLength - 0.5f * (iBarNum1 - 1) * 0.001f * iDiam;
                    MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                    dLX = dLX2;
                    dLX2 = -0.5f * dLength + dLeftHoleLength + 0.5f * dRightHoleLength + 0.5f * (iBarNum1 - 1) * 0.001f * iDiam;
                    MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, (iBarNum1 - 1).ToString() + "x" + iDiam.ToString() + "=" + ((iBarNum1 - 1) * iDiam).ToString());
                }
                dLX = dLX2;
                // Two closing segments follow: to 0.05 short of the span's right edge, then that
                // 0.05 cover.
                dLX2 = -0.5f * dLength + dLeftHoleLength + dRightHoleLength + dMinDoorHeight1 - 0.05f;
                MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                dLX = dLX2;
                dLX2 = -0.5f * dLength + dLeftHoleLength + dRightHoleLength + dMinDoorHeight1;
                MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
            }
            if (bDoor1)
            {
                // The second span repeats the pattern below its own width, dMinDoorWidth1, but at
                // the same section depth dMinY, so both chains appear in this one view when both
                // flags are set.
                dSY = -0.5f * dHeight2 - dMinDoorWidth1 - dProportion;
                int iBarNum1 = (int)((dRightHoleLength1 + 2.0f * dMinDoorHeight3 - 0.1f) / (0.001f * iDiam) - 0.001f);
                dLX = -0.5f * dLength + dLeftHoleLength1 - dMinDoorHeight3;
                dLX2 = dLX + 0.05f;
                MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                if (iBarNum1 < 3)
                {
                    for (int t6222 = 0; t6222 < iBarNum1; t6222++)
                    {
                        dLX = dLX2;
                        dLX2 = -0.5f * dLength + dLeftHoleLength1 + 0.5f * dRightHoleLength1 - 0.5f * (iBarNum1 - 1) * 0.001f * iDiam + 0.001f * iDiam * t6222;
                        MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                    }
                }
                else
                {
                    dLX = dLX2;
                    dLX2 = -0.5f * dLength + dLeftHoleLength1 + 0.5f * dRightHoleLength1 - 0.5f * (iBarNum1 - 1) * 0.001f * iDiam;
                    MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                    dLX = dLX2;
                    dLX2 = -0.5f * dLength + dLeftHoleLength1 + 0.5f * dRightHoleLength1 + 0.5f * (iBarNum1 - 1) * 0.001f * iDiam;
                    MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, (iBarNum1 - 1).ToString() + "x" + iDiam.ToString() + "=" + ((iBarNum1 - 1) * iDiam).ToString());
                }
                dLX = dLX2;
                dLX2 = -0.5f * dLength + dLeftHoleLength1 + dRightHoleLength1 + dMinDoorHeight3 - 0.05f;
                MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
                dLX = dLX2;
                dLX2 = -0.5f * dLength + dLeftHoleLength1 + dRightHoleLength1 + dMinDoorHeight3;
                MarkInter(t1, pEle, dLX, dSY, dMinY, dLX2, dSY, dMinY, dLX, dSY - 6.0f * dProportion, dMinY, dLX2, dSY - 6.0f * dProportion, dMinY, null);
            }
            // The shared view reference is cleared before returning true, as in the first method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
        
    }
}
