/*
 * Builds two annotated Revit views of one precast wall instance that has a single opening: an
 * elevation titled "主视图" and a thin horizontal section titled "仰视图", both grouped under "预制墙剖面图".
 * Each method reads the wall, outer-wall and hole sizes through the TGsGlobal.States.GraphGroup
 * getters. It then orients a BoundingBoxXYZ from the instance transform, creates the view and
 * places dimension chains with MarkInter and rebar tags with AddATag, all in wall-local user
 * coordinates that are passed along with pObject. Both methods set CanvasWin.proportion to 20,
 * which makes the spacing unit fM equal 0.02. The new view is held in CanvasWin.m_pView only while
 * these calls run and is set back to null before returning.
 */
using System.Windows.Forms;
using System.IO.Compression;
using Autodesk.Revit;
using Autodesk.Revit.DB; 
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Creation;



namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws the elevation for one wall: vertical chains on the left and right, horizontal
        /// dimensions and tags beside the opening, then two horizontal chains under the wall.
        /// </summary>
        public void DrawWallTemplateForOneHole(Autodesk.Revit.DB.Element pEle)
        {
            // The check compares exact runtime types, so an element passes only when its type is
            // FamilyInstance itself.
            if (pEle.GetType() != typeof(FamilyInstance))//如果不是这个类型,返回无效
            {
                return;
            }
            FamilyInstance pFamInstance = (FamilyInstance)pEle;//意图:得到当前指定的图元，这里为SELECT中被激活的图元对象。
            float fLen = 0.0f;
            float fWid, fHeight;
            fWid = fHeight = fLen;
            // Without the basic wall sizes nothing is drawn and no view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pFamInstance, ref fWid, ref fHeight, ref fLen))
            {
                return;
            }
            float fIJKStart = 0.0f;
            float fLeftLen, fLeftIsoLen, fLeftHeis;
            float fRightLen, fRightIsoLen, fRightHeis, fIsoStep;
            fIsoStep = fRightHeis = fRightIsoLen = fRightLen = fLeftHeis = fLeftIsoLen = fLeftLen = fIJKStart;
            // bShow is the getter's result, and it decides whether the outer side lengths and the
            // extra 0.035 strip below the wall are dimensioned.
            bool bShow = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFamInstance, ref fLeftHeis, ref fLeftLen, ref fRightLen, ref fIsoStep, ref fRightHeis, ref fLeftIsoLen, ref fRightIsoLen);
            float fMarkLocX, fMarkLocY, fMarkLocZ, fMarkDis;
            fMarkLocX = fMarkLocY = fMarkLocZ = fMarkDis = fIJKStart;
            // The result of this getter is not checked, so the hole values are used as the call
            // leaves them, and they start from zero.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamInstance, ref fMarkLocX, ref fMarkLocY, ref fMarkLocZ, ref fMarkDis);
            string strProp = "";
            // A proportion of 20 gives fM = 0.001 * 20 = 0.02, the unit for every text offset and
            // margin below.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            strProp = "主视图";
            
            //***意图(2):建立一个矩形体BoundingBoxXYZ, 用于定义新视图的位置,矩形大小等.[矩形体的3个点确定一个面(长与宽)]
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            // The view frame is built from the instance axes: view Y is the instance Z, and view X
            // and view Z come from the instance X and Y.
            Autodesk.Revit.DB.Transform pObject = pFamInstance.GetTransform();
            Transform pTransform = Transform.Identity;
            pTransform.BasisY = new XYZ(pObject.BasisZ.X, pObject.BasisZ.Y, pObject.BasisZ.Z);
            // When the instance is not mirrored, X is negated and Z is the instance Y. When it is
            // mirrored, these signs are swapped, which flips the viewing direction together with
            // the geometry.
            if (!pFamInstance.Mirrored)
            {
                pTransform.BasisX = new XYZ(-pObject.BasisX.X, -pObject.BasisX.Y, -pObject.BasisX.Z);
                pTransform.BasisZ = new XYZ(pObject.BasisY.X, pObject.BasisY.Y, pObject.BasisY.Z);
            }
            else
            {
                pTransform.BasisX = new XYZ(pObject.BasisX.X, pObject.BasisX.Y, pObject.BasisX.Z);
                pTransform.BasisZ = new XYZ(-pObject.BasisY.X, -pObject.BasisY.Y, -pObject.BasisY.Z);
            }

            float fInsCodeX = 0;
            // Only the Z component of the origin is set, to half of fLen plus m_fUpLen; X and Y
            // stay 0. For fLen 2.8 and m_fUpLen 0.2, that is 1.5 user units, converted and then
            // mapped through the instance transform.
            float fInsCodeY = 0.5f * (fLen + TEleSteelWall.m_fUpLen);
            double aaa = 0.0; double bbb = 0.0; double ccc = 0.0;
            UserToDevice(fInsCodeY, ref aaa);
            XYZ pInsCode = new XYZ(bbb, ccc, aaa);
            //--经转换，设备坐标系的点转换为世界坐标系的点
            if (pObject != null)
            {
                pInsCode = pObject.OfPoint(pInsCode);
            }
            pTransform.Origin = pInsCode;
            pBox.Transform = pTransform;

            float fUpLen = TEleSteelWall.m_fUpLen;
            float fM = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // fW becomes the largest of m_fLeftRightLen and the four side lengths, so the box also
            // holds the widest side part. For example, 0.3, 0.2, 0.45, 0.1 and 0.25 give 0.45.
            float fW = TEleSteelWall.m_fLeftRightLen;
            if (fW < fLeftLen)
            {
                fW = fLeftLen;
            }
            if (fW < fLeftIsoLen)
            {
                fW = fLeftIsoLen;
            }
            if (fW < fRightLen)
            {
                fW = fRightLen;
            }
            if (fW < fRightIsoLen)
            {
                fW = fRightIsoLen;
            }
            double dBoxX = 0.0; double dBoxY = 0.0; double dBoxZ = 0.0;
            // The half-extents are half of fHeight plus fW plus a 5fM margin across the view, and
            // half of fWid plus both side heights in depth. For fHeight 3.0 and fW 0.45, the first
            // is 1.5 + 0.45 + 0.1 = 2.05.
            UserToDevice(0.5f * fHeight + fW + 5.0f * fM, 0.5f * fWid + fLeftHeis + fRightHeis, ref dBoxX, ref dBoxZ);
            // The vertical half-extent covers half of the full height fLen + fUpLen, with an 8fM
            // margin left for the dimension text.
            UserToDevice(0.5f * (fLen + fUpLen) + 8.0f * fM, ref dBoxY);
            pBox.Min = new XYZ(-dBoxX, -dBoxY, -dBoxZ);
            pBox.Max = new XYZ(dBoxX, dBoxY, dBoxZ);
            //NEXT:Create view

            Autodesk.Revit.DB.View pView;
            // The box built above fixes both the position and the crop of the new elevation view.
            pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制墙剖面图", strProp, pBox, true);
            // The view is stored before any marking, so it must stay set until the final reset at
            // the end of this method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Autodesk.Revit.DB.Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null)
            {
                pParameter.Set("主视图");
            }
            // Rebar display in the new view is adjusted for this element before any tags are
            // added.
            SetSteelShowInView(pEle, pView, false);

            float fX1, fY1, fZ1, fX2, fY2, fZ2;
            // For the left chain, fW is recomputed from m_fLeftRightLen and fLeftIsoLen only, and
            // fLeftLen is not included.
            fW = TEleSteelWall.m_fLeftRightLen;
            if (fW < fLeftIsoLen)
            {
                fW = fLeftIsoLen;
            }
            // The left chain runs up the line x = -(half fHeight + fM + fW), and its text sits 6fM
            // further left.
            fX1 = -(0.5f * fHeight + fM + fW);//底层
            fY1 = fInsCodeX;
            fZ1 = 0f;
            fX2 = fX1;
            fY2 = fY1;
            fZ2 = fMarkLocY;
            // Bottom segment, from the base up to fMarkLocY.
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 - 6 * fM, fY1, fZ1, fX2 - 6 * fM, fY2, fZ2, null);
            fZ1 = fZ2;
            fZ2 = fMarkLocY + fMarkDis;//第二层
            // Middle segment, from fMarkLocY up by fMarkDis.
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 - 6 * fM, fY1, fZ1, fX2 - 6 * fM, fY2, fZ2, null);
            fZ1 = fZ2;
            fZ2 = fLen;//第三层
            // Top segment, from the end of the middle one up to fLen. Together the three segments
            // cover 0 to fLen with no gaps.
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 - 6 * fM, fY1, fZ1, fX2 - 6 * fM, fY2, fZ2, null);
            // When side parts are shown, a short segment from -0.035 up to 0 is added below the
            // base.
            if (bShow)
            {
                fZ1 = -0.035f;
                fZ2 = 0.0f;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 - 6 * fM, fY1, fZ1, fX2 - 6 * fM, fY2, fZ2, null);
            }
            //顶层标注
            float fTagX, fTagY, fTagZ;
            // fDis is the height at which the right chain first breaks and where the first row of
            // horizontal dimensions beside the opening is placed.
            float fDis = 0.55f;
            fW = TEleSteelWall.m_fLeftRightLen;
            if (fW < fRightIsoLen)
            {
                fW = fRightIsoLen;
            }
            // The right chain mirrors the left one: its fW uses fRightIsoLen, and its text sits
            // 6fM to the right.
            fX1 = 0.5f * fHeight + fM + fW;//顶层
            fY1 = fInsCodeX;
            fZ1 = 0f;
            fX2 = fX1;
            fY2 = fY1;
            fZ2 = fDis;
            // First right segment, from 0 up to fDis (0.55).
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 6 * fM, fY1, fZ1, fX2 + 6 * fM, fY2, fZ2, null);
            float fLExLGap, fTempL, fTempR;
            fTempR = fTempL = fLExLGap = 0f;
            float fTempZ;
            // fHeight - fMarkLocX - fMarkLocZ is the wall length to the right of the opening. A
            // short dimension is drawn only when that length is over 0.4, with a gap of 0.3, 0.35
            // or 0.5 chosen by band.
            if (fHeight - fMarkLocX - fMarkLocZ > 0.4f)
            {
                if (fHeight - fMarkLocX - fMarkLocZ < 0.7f)
                {
                    fLExLGap = 0.3f;
                }
                else if (fHeight - fMarkLocX - fMarkLocZ < 1f)
                {
                    fLExLGap = 0.35f;
                }
                else
                {
                    fLExLGap = 0.5f;
                }
                // The chosen gap is turned into a position, moved by ModPosAvoidWallSteel, and
                // turned back into a gap. For a remainder of 0.8 and a gap of 0.35, the position
                // starts at 0.45 before the move.
                float temp = fHeight - fMarkLocX - fMarkLocZ - fLExLGap;
                ModPosAvoidWallSteel(ref temp);
                fLExLGap = fHeight - fMarkLocX - fMarkLocZ - temp;
                // fTempL keeps the adjusted gap so that the second row at the same x can reuse it.
                fTempL = fLExLGap;
                // Dimension from the right wall face inward by the gap, at height fDis, with its
                // text 6fM lower.
                MarkInter(pObject, pEle, 0.5f * fHeight - fLExLGap, fY2, fZ2, 0.5f * fHeight, fY2, fZ2, 0.5f * fHeight - fLExLGap, fY2, fZ2 - 6 * fM, 0.5f * fHeight, fY2, fZ2 - 6 * fM, null);
                // m_pMJ2s[0] is tagged 0.15 in from the start of the dimension and 3fM above it.
                // Its index must match the right side, lower row.
                if (TEleSteelWall.m_pMJ2s[0] != null)
                {
                    fTagX = 0.5f * fHeight - fLExLGap + 0.15f;
                    fTagY = fInsCodeX;
                    fTagZ = fZ2 + 3 * fM;
                    AddATag(pObject, pView, TEleSteelWall.m_pMJ2s[0], fTagX, fTagY, fTagZ, 800);
                }
            }
            // The same banding is applied to the left of the opening using fMarkLocX. The adjusted
            // gap is kept in fTempR.
            if (fMarkLocX > 0.4f)
            {
                if (fMarkLocX < 0.7f)
                {
                    fLExLGap = 0.3f;
                }
                else if (fMarkLocX < 1f)
                {
                    fLExLGap = 0.35f;
                }
                else
                {
                    fLExLGap = 0.5f;
                }
                fTempZ = fMarkLocX - fLExLGap;
                ModPosAvoidWallSteel(ref fTempZ);
                fLExLGap = fMarkLocX - fTempZ;
                fTempR = fLExLGap;
                // This dimension uses fDis directly, which equals fZ2 at this point.
                MarkInter(pObject, pEle, -0.5f * fHeight, fY2, fDis, -0.5f * fHeight + fLExLGap, fY2, fDis, -0.5f * fHeight, fY2, fDis - 6 * fM, -0.5f * fHeight + fLExLGap, fY2, fDis - 6 * fM, null);
                if (TEleSteelWall.m_pMJ2s[2] != null)
                {
                    // m_pMJ2s[2] belongs to the left side, lower row, and is placed 0.15 back
                    // toward the wall face from the end of the dimension.
                    fTagX = -0.5f * fHeight + fLExLGap - 0.15f;
                    fTagY = fInsCodeX;
                    fTagZ = fDis + 3 * fM;
                    AddATag(pObject, pView, TEleSteelWall.m_pMJ2s[2], fTagX, fTagY, fTagZ, 800);
                }
            }
            fZ1 = fZ2;
            // The second right segment spans 1.39 above fDis, so it ends at 0.55 + 1.39 = 1.94,
            // where the upper row of horizontal dimensions is drawn.
            fZ2 = fZ1 + 1.39f;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 6 * fM, fY1, fZ1, fX2 + 6 * fM, fY2, fZ2, null);
            // The upper row repeats the stored gaps fTempL and fTempR at the new fZ2. The
            // conditions match the lower row, so a stored gap is used only when it was set in the
            // same branch.
            if (fHeight - fMarkLocX - fMarkLocZ > 0.4f)
            {
                MarkInter(pObject, pEle, 0.5f * fHeight - fTempL, fY2, fZ2, 0.5f * fHeight, fY2, fZ2, 0.5f * fHeight - fTempL, fY2, fZ2 - 6 * fM, 0.5f * fHeight, fY2, fZ2 - 6 * fM, null);
                // m_pMJ2s[1] is the tag for the right side, upper row.
                if (TEleSteelWall.m_pMJ2s[1] != null)
                {
                    fTagX = 0.5f * fHeight - fTempL + 0.15f;
                    fTagY = fInsCodeX;
                    fTagZ = fZ2 + 3 * fM;
                    AddATag(pObject, pView, TEleSteelWall.m_pMJ2s[1], fTagX, fTagY, fTagZ, 800);
                }
            }
            if (fMarkLocX > 0.4f)
            {
                MarkInter(pObject, pEle, -0.5f * fHeight, fY2, fZ2, -0.5f * fHeight + fTempR, fY2, fZ2, -0.5f * fHeight, fY2, fZ2 - 6 * fM, -0.5f * fHeight + fTempR, fY2, fZ2 - 6 * fM, null);
                if (TEleSteelWall.m_pMJ2s[3] != null)
                {
                    // The negated form equals -0.5fHeight + fTempR - 0.15, which is the same x
                    // rule as the lower-left tag.
                    fTagX = -(0.5f * fHeight - fTempR + 0.15f);
                    fTagY = fInsCodeX;
                    fTagZ = fZ2 + 3 * fM;
                    AddATag(pObject, pView, TEleSteelWall.m_pMJ2s[3], fTagX, fTagY, fTagZ, 800);
                }
            }
            fZ1 = fZ2;
            // The last right segment closes the chain at fLen.
            fZ2 = fLen;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 6 * fM, fY1, fZ1, fX2 + 6 * fM, fY2, fZ2, null);

            //中间区域标注
            if (bShow)
            {
                // The horizontal chains start fM below the base. When bShow is set, they start
                // another 0.035 lower, so they clear the extra strip.
                fZ1 = -fM - 0.035f;
            }
            else
            {
                fZ1 = -fM;
            }
            fZ2 = fZ1;
            if (bShow)
            {
                // Each side is split at the shorter of its two lengths, giving an outer piece and
                // an inner piece up to the wall face. For fLeftLen 0.2 and fLeftIsoLen 0.3, the
                // pieces run from -0.3 to -0.2 and from -0.2 to 0, measured from the face.
                if (fLeftLen < fLeftIsoLen)
                {
                    fX1 = -0.5f * fHeight - fLeftIsoLen;
                    fX2 = -0.5f * fHeight - fLeftLen;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                    fX1 = -0.5f * fHeight - fLeftLen;
                    fX2 = -0.5f * fHeight;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                }
                else
                {
                    fX1 = -0.5f * fHeight - fLeftLen;
                    fX2 = -0.5f * fHeight - fLeftIsoLen;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                    fX1 = -0.5f * fHeight - fLeftIsoLen;
                    fX2 = -0.5f * fHeight;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                }
                // The right side follows the same rule, with the pieces measured outward from
                // +half fHeight.
                if (fRightLen < fRightIsoLen)
                {
                    fX1 = 0.5f * fHeight + fRightLen;
                    fX2 = 0.5f * fHeight + fRightIsoLen;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                    fX1 = 0.5f * fHeight;
                    fX2 = 0.5f * fHeight + fRightLen;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                }
                else
                {
                    fX1 = 0.5f * fHeight + fRightIsoLen;
                    fX2 = 0.5f * fHeight + fRightLen;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                    fX1 = 0.5f * fHeight;
                    fX2 = 0.5f * fHeight + fRightIsoLen;
                    MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                }
            }
            // The hole chain starts with the wall piece from the left face to the opening at
            // fMarkLocX.
            fX1 = -0.5f * fHeight;
            fX2 = -0.5f * fHeight + fMarkLocX;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
            // When fMarkLocY is under 0.1, the opening width is dimensioned as one piece.
            // Otherwise it is split around a 0.1 piece centred on the opening. For fMarkLocX 1.0
            // and fMarkLocZ 1.2, the breaks fall at 1.55, 1.65 and 2.2 from the left face.
            if (fMarkLocY < 0.1f)
            {
                fX1 = fX2;
                fX2 = -0.5f * fHeight + fMarkLocX + fMarkLocZ;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
            }
            else
            {
                fX1 = fX2;
                fX2 = -0.5f * fHeight + fMarkLocX + fMarkLocZ * 0.5f - 0.05f;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                fX1 = fX2;
                fX2 = -0.5f * fHeight + fMarkLocX + fMarkLocZ * 0.5f + 0.05f;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
                fX1 = fX2;
                fX2 = -0.5f * fHeight + fMarkLocX + fMarkLocZ;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
            }
            // The last piece runs from the far edge of the opening to the right wall face.
            fX1 = fX2;
            fX2 = 0.5f * fHeight;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);

            //总长标注
            fZ1 -= 4 * fM;
            fZ2 = fZ1;
            // With side parts, the overall length spans out to the longer of the two lengths on
            // each side. Without them, it covers only fHeight.
            if (bShow)
            {
                fW = 0f;
                if (fW < fLeftLen)
                {
                    fW = fLeftLen;
                }
                if (fW < fLeftIsoLen)
                {
                    fW = fLeftIsoLen;
                }
                fX1 = -0.5f * fHeight - fW;
                fW = 0f;
                if (fW < fRightLen)
                {
                    fW = fRightLen;
                }
                if (fW < fRightIsoLen)
                {
                    fW = fRightIsoLen;
                }
                fX2 = 0.5f * fHeight + fW;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
            }
            else
            {
                fX1 = -0.5f * fHeight;
                fX2 = 0.5f * fHeight;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1, fZ1 - 6 * fM, fX2, fY2, fZ2 - 6 * fM, null);
            }

            // The shared view reference is cleared so that later drawing calls do not write into
            // this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }


        /// <summary>
        /// Draws the "仰视图" section: a thin horizontal slab view with a dimension chain along the
        /// front face, a thickness dimension on the right and tags near the opening.
        /// </summary>
        public void DrawWallUpViewForOneHole(Autodesk.Revit.DB.Element pEle)
        {

            if (pEle.GetType() != typeof(FamilyInstance))//如果不是这个类型,返回无效
            {
                return;
            }
            FamilyInstance pFamInstance = (FamilyInstance)pEle;//意图:得到当前指定的图元，这里为SELECT中被激活的图元对象。
            float fLen = 0.0f;
            float fWid, fHeight;
            fWid = fHeight = fLen;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pFamInstance, ref fWid, ref fHeight, ref fLen))
            {
                return;
            }
            float fIJKStart = 0.0f;
            float fLeftLen, fLeftIsoLen, fLeftHeis;
            float fRightLen, fRightIsoLen, fRightHeis, fIsoStep;
            fIsoStep = fRightHeis = fRightIsoLen = fRightLen = fLeftHeis = fLeftIsoLen = fLeftLen = fIJKStart;
            bool bShow = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFamInstance, ref fLeftHeis, ref fLeftLen, ref fRightLen, ref fIsoStep, ref fRightHeis, ref fLeftIsoLen, ref fRightIsoLen);
            float fMarkLocX, fMarkLocY, fMarkLocZ, fMarkDis;
            fMarkLocX = fMarkLocY = fMarkLocZ = fMarkDis = fIJKStart;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamInstance, ref fMarkLocX, ref fMarkLocY, ref fMarkLocZ, ref fMarkDis);
            string strProp = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            //读取竖筋直径
            sbyte sDia = 16;
            short iNum = 2;
            TCell pTCell = null;
            TCell pDay = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pTCell, ref pDay, ref iNum))
            {
                if ((pTCell != null) && (pTCell.GetCellType() == 9))
                {
                    pTCell.SizeToStates();
                    sDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    int iInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte sType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fElevate;
            // fElevate is chosen by diameter band: up to 12, up to 14, or above. The default of 16
            // falls in the last band and gives 0.174.
            if(sDia<=12)
            {
                fElevate = 0.144f;
            }
            else if(sDia <= 14)
            {
                fElevate = 0.15900001f;
            }
            else
            {
                fElevate = 0.174f;
            }
            strProp = "仰视图";
            //***意图(2):建立一个矩形体BoundingBoxXYZ, 用于定义新视图的位置,矩形大小等.[矩形体的3个点确定一个面(长与宽)]
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pObject = pFamInstance.GetTransform();
            Transform pTransform = Transform.Identity;
          
            // Here the view keeps the instance Z as its Z. X and Y are both negated unless the
            // instance is mirrored.
            if (!pFamInstance.Mirrored)
            {
                pTransform.BasisX = new XYZ(-pObject.BasisX.X, -pObject.BasisX.Y, -pObject.BasisX.Z);
                pTransform.BasisY = new XYZ(-pObject.BasisY.X, -pObject.BasisY.Y, -pObject.BasisY.Z);
            }
            else
            {
                pTransform.BasisX = new XYZ(pObject.BasisX.X, pObject.BasisX.Y, pObject.BasisX.Z);
                pTransform.BasisY = new XYZ(pObject.BasisY.X, pObject.BasisY.Y, pObject.BasisY.Z);
            }
            pTransform.BasisZ = new XYZ(pObject.BasisZ.X, pObject.BasisZ.Y, pObject.BasisZ.Z);
            float fTagX, fTagY;
            fTagX = fTagY = 0;
            // The section origin sits at half of fElevate above the base. With 0.174, that is
            // 0.087, and all marks below are drawn at this height.
            float fInsTemp = 0.5f * fElevate;
            double aaa = 0.0; double bbb = 0.0; double ccc = 0.0;
            UserToDevice(fInsTemp, ref aaa);
            XYZ pInsCode = new XYZ(bbb, ccc, aaa);
            //--经转换，设备坐标系的点转换为世界坐标系的点
            if (pObject != null)
            {
                pInsCode = pObject.OfPoint(pInsCode);
            }
            pTransform.Origin = pInsCode;
            pBox.Transform = pTransform;

            float fM = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fW = TEleSteelWall.m_fLeftRightLen;
            if (fW < fLeftLen)
            {
                fW = fLeftLen;
            }
            if (fW < fLeftIsoLen)
            {
                fW = fLeftIsoLen;
            }
            if (fW < fRightLen)
            {
                fW = fRightLen;
            }
            if (fW < fRightIsoLen)
            {
                fW = fRightIsoLen;
            }
            double dBoxX = 0.0; double dBoxY = 0.0; double dBoxZ = 0.0;
            // The Y half-extent adds a 6fM margin for the front-face chain. The Z half-extent is
            // half of fElevate minus 0.07, for example (0.174 - 0.07) / 2 = 0.052, which keeps the
            // slab thin. The band values for fElevate keep this positive.
            UserToDevice(0.5f * fHeight + fW + 5.0f * fM, 0.5f * fWid + fLeftHeis + fRightHeis + 6.0f * fM, ref dBoxX, ref dBoxY);
            UserToDevice(0.5f * (fElevate - 0.07f), ref dBoxZ);
            pBox.Min = new XYZ(-dBoxX, -dBoxY, -dBoxZ);
            pBox.Max = new XYZ(dBoxX, dBoxY, dBoxZ);
            //NEXT:Create view

            Autodesk.Revit.DB.View pView;
            // A section view is used here, while the first method uses an elevation. The same box
            // fixes its position and crop.
            pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", strProp, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Autodesk.Revit.DB.Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null)
            {
                pParameter.Set("仰视图");
            }
            SetSteelShowInView(pEle, pView,false);
            // Rebar marked "3b" and "3c" is hidden in this view only.
            HideRebarInView("3b", pView);
            HideRebarInView("3c", pView);

            float fX1, fY1, fZ1, fX2, fY2, fZ2;
            // The front chain runs along y = -half fWid - fM, with its text 6fM further out. Its
            // pieces go from the left face to the opening, across the opening, and on to the right
            // face. The opening is not split here.
            fX1 = -0.5f * fHeight;
            fY1 = -0.5f * fWid - fM;
            fZ1 = fInsTemp;
            fX2 = -0.5f * fHeight + fMarkLocX;
            fY2 = fY1;
            fZ2 = fZ1;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
           
            fX1 = fX2;
            fX2 = fX1 + fMarkLocZ;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
            fX1 = fX2;
            fX2 = 0.5f * fHeight;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
            // The side pieces are drawn from the face to the first length and then from there to
            // the iso length, in that fixed order, without the size comparison used in the
            // elevation.
            if (bShow)
            {
                fX1 = -0.5f * fHeight - fLeftLen;
                fX2 = -0.5f * fHeight;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
                fX1 = -0.5f * fHeight - fLeftIsoLen;
                fX2 = -0.5f * fHeight - fLeftLen;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
                fX1 = 0.5f * fHeight;
                fX2 = 0.5f * fHeight + fRightLen;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
                fX1 = 0.5f * fHeight + fRightLen;
                fX2 = 0.5f * fHeight + fRightIsoLen;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
            }
            else
            {
                // Without side parts, each side gets one piece of m_fLeftRightLen.
                fX1 = -0.5f * fHeight - TEleSteelWall.m_fLeftRightLen;
                fX2 = -0.5f * fHeight;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);

                fX1 = 0.5f * fHeight;
                fX2 = 0.5f * fHeight + TEleSteelWall.m_fLeftRightLen;
                MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * fM, fZ1, fX2, fY2 - 6 * fM, fZ2, null);
            }
            //右侧标注
            fX1 = 0.5f * fHeight + fM + 0.5f * TEleSteelWall.m_fLeftRightLen;
            fY1 = -0.5f * fWid;
            fZ1 = fInsTemp;
            fX2 = fX1;
            fY2 = 0.5f * fWid;
            fZ2 = fZ1;
            MarkInter(pObject, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1 + 5 * fM + 0.5f * TEleSteelWall.m_fLeftRightLen, fY1, fZ1, fX2 + 5 * fM + 0.5f * TEleSteelWall.m_fLeftRightLen, fY2, fZ2, null);
            // The four m_pTTs tags sit 3fM outside the front face. The offsets reduce to 0.15 and
            // 0.3 before the opening for [0] and [1], and 0.15 and 0.3 past it for [2] and [3].
            if (TEleSteelWall.m_pTTs[0] != null)
            {
                fTagX = -0.5f * fHeight + fMarkLocX - 0.05f - 0.15f + 0.05f;
                fTagY = -0.5f * fWid - 3 * fM;
                AddATag(pObject, pView, TEleSteelWall.m_pTTs[0], fTagX, fTagY, fInsTemp, 800);
            }
            if (TEleSteelWall.m_pTTs[1] != null)
            {
                fTagX = -0.5f * fHeight + fMarkLocX - 0.05f - 0.3f + 0.05f;
                fTagY = -0.5f * fWid - 3 * fM;
                AddATag(pObject, pView, TEleSteelWall.m_pTTs[1], fTagX, fTagY, fInsTemp, 800);
            }
            if (TEleSteelWall.m_pTTs[2] != null)
            {
                fTagX = -0.5f * fHeight + fMarkLocX + fMarkLocZ + 0.05f + 0.15f - 0.05f;
                fTagY = -0.5f * fWid - 3 * fM;
                AddATag(pObject, pView, TEleSteelWall.m_pTTs[2], fTagX, fTagY, fInsTemp, 800);
            }
            if (TEleSteelWall.m_pTTs[3] != null)
            {
                fTagX = -0.5f * fHeight + fMarkLocX + fMarkLocZ + 0.05f + 0.3f - 0.05f;
                fTagY = -0.5f * fWid - 3 * fM;
                AddATag(pObject, pView, TEleSteelWall.m_pTTs[3], fTagX, fTagY, fInsTemp, 800);
            }
            // The shared view reference is cleared, as in the elevation method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

    }
}
