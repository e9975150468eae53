/*
 * Draws two dimensioned section views of a precast beam-wall family instance that has two
 * openings, one looking from below and one from above. Each method reads the member's overall
 * size, rebar and spacing settings, both openings' sizes and the window-span sizes through the
 * GraphGroup getters. It then reorders the openings so the one ending nearer the left face comes
 * first, builds a section box in the instance's local frame and asks FormPartSectView for a view.
 * While drawing, the new view is held in the canvas window's m_pView and the scale proportion is
 * forced to 20. Dimension chains are laid out with MarkInter calls in local coordinates plus the
 * instance transform, and m_pView is set back to null when each method finishes.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Xml = System.Xml;
using PrivoNia;
using Autodesk.Revit.DB.Structure;
using HtmlAgilityPack;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.ExtensibleStorage;
using System.Security.Cryptography;
using Autodesk.Revit.DB.Analysis;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
    #region 预制梁墙绘图
        /// <summary>
        /// Builds the view seen from below: the section box is centred on a cut depth placed
        /// between the stirrups of the shallower opening, and stirrup spacing marks are chained
        /// across the width zone by zone.
        /// </summary>
        public void DrawBeamWallUpViewForTwoHole(Element pEle)
        {
            // Exact type comparison, so only a plain FamilyInstance passes; anything else,
            // including a subclass, returns with nothing drawn.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamily = (FamilyInstance)pEle;

            float fBeamL = 0, fBeamH = 0, fBeamW = 0;

            // Stops before any view is created when the overall length, height and width cannot be
            // read.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFamily, ref fBeamL, ref fBeamH, ref fBeamW)) return;

            // These values are fallbacks: the getter below may overwrite any of them through ref,
            // and its result is not checked, so the defaults stay in force when it reads nothing.
            float m_fThickMainRebar = 0.10f;                     // 钢筋的直径
            float m_fThickAuxRebar = 0.06f;
            float m_fEndStirMarkDistance = 0.10f;                  // 端部箍筋标注与构件的距离
            float m_fStirEndExtend = 0.10f;
            float m_fStirDimDis = 0.10f;                          // 箍筋同层标注线间距

            float m_fSecondSpanLen = 0.37f;                       // 第二跨 

            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFamily, ref m_fThickMainRebar, ref m_fThickAuxRebar, ref m_fEndStirMarkDistance, ref m_fStirEndExtend, ref m_fStirDimDis, ref m_fSecondSpanLen);
            float Size11 = 0, Size22 = 0, Size33 = 0, Size44 = 0;
            // Size11 and Size33 act as the first opening's start offset from the left face and its
            // extent along the width, as the marks below use -0.5f*fBeamW + Size11 and + Size33;
            // Size22 is the extent the stirrup count and cut depth are measured along.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamily, ref Size11, ref Size22, ref Size33, ref Size44);
            float otherSize11 = 0, otherSize22 = 0, otherSize33 = 0, otherSize44 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pFamily, ref otherSize11, ref otherSize22, ref otherSize33, ref otherSize44);

            float m_fWindowSpanH = 0.065f;                        // 洞口高
            float m_fWindowSpanLower = 0.15f;                     // 底距
            float m_fWindowSpanL = 0.26f;                         // 洞口长
            float m_fWindowSpanDis = 0.17f;                       // 洞口间距

            float m_fOtherWindowSpanH = 0.065f;                        // 洞口高
            float m_fOtherWindowSpanLower = 0.15f;                     // 底距
            float m_fOtherWindowSpanL = 0.26f;                         // 洞口长
            float m_fOtherWindowSpanDis = 0.17f;                       // 洞口间距
            bool isEnable = false, isOtherEnable= false;

            // When this single shared span is found, it applies to both openings, so its values
            // are copied to the second set and both flags are set.
            isEnable = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pFamily, ref m_fWindowSpanH, ref m_fWindowSpanLower, ref m_fWindowSpanL, ref m_fWindowSpanDis);
            if (isEnable)
            {
                m_fOtherWindowSpanH = m_fWindowSpanH;
                m_fOtherWindowSpanLower = m_fWindowSpanLower;
                m_fOtherWindowSpanL = m_fWindowSpanL;
                m_fOtherWindowSpanDis = m_fWindowSpanDis;
                isOtherEnable= isEnable;
            }
            // Otherwise each opening reads its own span, and either flag may stay false.
            if (!isEnable)
            {
                isEnable = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pFamily, ref m_fWindowSpanH, ref m_fWindowSpanLower, ref m_fWindowSpanL, ref m_fWindowSpanDis);
                isOtherEnable = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pFamily, ref m_fOtherWindowSpanH, ref m_fOtherWindowSpanLower, ref m_fOtherWindowSpanL, ref m_fOtherWindowSpanDis);
            }
            // Reorders so the opening whose far edge (Size11 + Size33) is nearer the left face
            // becomes the first. Every paired value, including window sizes and enable flags, is
            // swapped together so each opening keeps its own data. The chains below walk left to
            // right and rely on this order.
            if(Size11+ Size33> otherSize11+ otherSize33)
            {
                float size = Size11;
                Size11 = otherSize11;
                otherSize11 = size;

                size = Size22;
                Size22 = otherSize22;
                otherSize22 = size;

                size = Size33;
                Size33 = otherSize33;
                otherSize33 = size;

                size = Size44;
                Size44 = otherSize44;
                otherSize44 = size;

                size = m_fWindowSpanH;
                m_fWindowSpanH = m_fOtherWindowSpanH;
                m_fOtherWindowSpanH = size;

                size = m_fWindowSpanLower;
                m_fWindowSpanLower = m_fOtherWindowSpanLower;
                m_fOtherWindowSpanLower = size;

                size = m_fWindowSpanL;
                m_fWindowSpanL = m_fOtherWindowSpanL;
                m_fOtherWindowSpanL = size;

                size = m_fWindowSpanDis;
                m_fWindowSpanDis = m_fOtherWindowSpanDis;
                m_fOtherWindowSpanDis = size;

                bool enable = isEnable;
                isEnable = isOtherEnable;
                isOtherEnable = enable;
            }
            string fBeamLevel = "";
            // Sets the shared scale before dPreview is derived from it; 20 gives dPreview = 0.001
            // * 20 = 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            fBeamLevel = "仰视图";

            //得到视图范围

            BoundingBoxXYZ pBoundingBox = new BoundingBoxXYZ();
            // Maps the instance's local coordinates to the model; it is passed to every MarkInter
            // call together with local coordinates.
            Transform pMainTransform = pFamily.GetTransform();
            Transform pTransform = Transform.Identity;
            // X and Y are negated and Z is kept, a half-turn about local Z. The frame stays
            // right-handed, since (-1)(-1)(1) = 1, while the view faces the element from the
            // opposite side.
            pTransform.BasisX = new XYZ(-pMainTransform.BasisX.X, -pMainTransform.BasisX.Y, -pMainTransform.BasisX.Z);

            pTransform.BasisZ = new XYZ(pMainTransform.BasisZ.X, pMainTransform.BasisZ.Y, pMainTransform.BasisZ.Z);
            pTransform.BasisY = new XYZ(-pMainTransform.BasisY.X, -pMainTransform.BasisY.Y, -pMainTransform.BasisY.Z);

            float m_fCutXLen;

            float m_fXStirInterval = 0.3f;
            int nXStirNum;
            double x1 = 0, y1 = 0, z1 = 0;
            // The cut depth is taken from whichever opening has the smaller Size22.
            if (Size22 <= otherSize22)
            {
                // Stirrups fit between the two main bars. For example, Size22 = 1.2 and
                // m_fThickMainRebar = 0.1 give (1.2 - 0.2) / 0.3 = 3.33, so 3, and at least one is
                // always kept.
                nXStirNum = (int)((Size22 - m_fThickMainRebar * 2) / m_fXStirInterval);
                if (nXStirNum < 1) nXStirNum = 1;
                // With the stirrups centred on 0.5*Size22 at 0.3, 0.6 and 0.9, the cut lands at
                // 0.6 - 0.3 + 0.15 = 0.45, halfway between the first two.
                m_fCutXLen = 0.5f * Size22 - 0.5f * (nXStirNum - 1) * m_fXStirInterval + 0.5f * m_fXStirInterval;

            }
            else
            {
                nXStirNum = (int)((otherSize22 - m_fThickMainRebar * 2) / m_fXStirInterval);
                if (nXStirNum < 1) nXStirNum = 1;
                m_fCutXLen = 0.5f * otherSize22 - 0.5f * (nXStirNum - 1) * m_fXStirInterval + 0.5f * m_fXStirInterval;

            }

            // Half-depth of the section box along the cut axis; it starts at half a stirrup
            // interval.
            float m_fCutYLen = 0.5f * m_fXStirInterval;  // 左右为锚固
            // When an opening is on and more than that half-depth remains above the cut, the box
            // is widened and re-centred so it runs from (old cut - half interval) up to Size22.
            // Continuing the example, 1.2 - 0.45 = 0.75 > 0.15, so m_fCutYLen = 0.5*(0.75 + 0.15)
            // = 0.45 and the cut moves to 0.75, covering 0.3 to 1.2.
            if (isEnable && isOtherEnable)
            {
                if (Size22 <= otherSize22)
                {
                    if (m_fCutYLen < Size22 - m_fCutXLen)
                    {
                        // The half-depth must be computed before m_fCutXLen moves, because both
                        // formulas use the old cut.
                        m_fCutYLen = 0.5f * (Size22 - m_fCutXLen + 0.5f * m_fXStirInterval);
                        m_fCutXLen = m_fCutXLen + 0.5f * (Size22 - m_fCutXLen - 0.5f * m_fXStirInterval);
                    }
                }
                else
                {
                    if (m_fCutYLen < otherSize22 - m_fCutXLen)
                    {
                        m_fCutYLen = 0.5f * (otherSize22 - m_fCutXLen + 0.5f * m_fXStirInterval);
                        m_fCutXLen = m_fCutXLen + 0.5f * (otherSize22 - m_fCutXLen - 0.5f * m_fXStirInterval);
                    }
                }
            }
            else if (isEnable)
            {
                if (m_fCutYLen < Size22 - m_fCutXLen)
                {
                    m_fCutYLen = 0.5f * (Size22 - m_fCutXLen + 0.5f * m_fXStirInterval);
                    m_fCutXLen = m_fCutXLen + 0.5f * (Size22 - m_fCutXLen - 0.5f * m_fXStirInterval);
                }
            }
            else if(isOtherEnable)
            {
                if (m_fCutYLen < otherSize22 - m_fCutXLen)
                {
                    m_fCutYLen = 0.5f * (otherSize22 - m_fCutXLen + 0.5f * m_fXStirInterval);
                    m_fCutXLen = m_fCutXLen + 0.5f * (otherSize22 - m_fCutXLen - 0.5f * m_fXStirInterval);
                }
            }
            // x1 and y1 are still zero here, so the origin lies on the instance's local Z axis at
            // the cut depth before it is mapped to model space.
            UserToDevice(m_fCutXLen, ref z1);// 为剖切线
            XYZ pOrigin = new XYZ(x1, y1, z1);    // 坐标系的原点
            if (pMainTransform != null)
            {
                pOrigin = pMainTransform.OfPoint(pOrigin);
            }
            pTransform.Origin = pOrigin;
            pBoundingBox.Transform = pTransform;

            float dPreview = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The side margin is the larger of the two static stretch lengths, so the side
            // dimension lines fall inside the box.
            float m_fDimToSectH = TEleSteelBeamWall.m_fLeftRightLen<TEleSteelBeamWall.m_fBottomStretchLen?TEleSteelBeamWall.m_fBottomStretchLen: TEleSteelBeamWall.m_fLeftRightLen;
            // The Y half-extent grows by the span of the first enabled opening, so the opening
            // dimension drawn beyond -0.5f*fBeamL stays inside the box. Because the box is
            // symmetric, the same margin is added on the +Y side.
            if (isEnable)
            {
                UserToDevice(0.5f * fBeamW + m_fDimToSectH + 5 * dPreview, 0.5f * fBeamL + m_fWindowSpanL + 6 * dPreview, ref x1, ref y1);
            }
            else if (isOtherEnable)
            {
                UserToDevice(0.5f * fBeamW + m_fDimToSectH + 5 * dPreview, 0.5f * fBeamL + m_fOtherWindowSpanL + 6 * dPreview, ref x1, ref y1);
            }
            else
            {
                UserToDevice(0.5f * fBeamW + m_fDimToSectH + 5 * dPreview, 0.5f * fBeamL + 6 * dPreview, ref x1, ref y1);
            }
            // z1 is overwritten with the Z half-extent only after the origin has been built from
            // its earlier value.
            UserToDevice(m_fCutYLen, ref z1);
            pBoundingBox.Min = new XYZ(-x1, -y1, -z1);
            pBoundingBox.Max = new XYZ(x1, y1, z1);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", fBeamLevel, pBoundingBox);
            // MarkInter runs while this holds the new view; it is reset to null at the end of the
            // method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            // The description is set only when the view exposes that parameter.
            Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null) pParameter.Set("仰视图");
            SetSteelShowInView(pEle, pView, false);

            // The bottom chain sits one dPreview outside the -Y face at the cut depth. Its three
            // segments are m_fEndStirMarkDistance, the middle and m_fEndStirMarkDistance, together
            // spanning the full width.
            float y = -0.5f * fBeamL - dPreview, z = m_fCutXLen;
            float y1_ = y, z1_ = z;
            //默认实体梁截面
            float x = -0.5f * fBeamW;
            float x1_ = x + m_fEndStirMarkDistance;
            // Each MarkInter call passes the measured segment and the same segment shifted 6
            // dPreview away from the member, which sets where the dimension line is drawn.
            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y - 6 * dPreview, z, x1_, y1_ - 6 * dPreview, z1_, null);
            x = x1_;
            x1_ = 0.5f * fBeamW - m_fEndStirMarkDistance;
            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y - 6 * dPreview, z, x1_, y1_ - 6 * dPreview, z1_, null);
            x = x1_;
            x1_ = 0.5f * fBeamW;
            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y - 6 * dPreview, z, x1_, y1_ - 6 * dPreview, z1_, null);
            //箍筋标记
            y = 0.5f * fBeamL + dPreview;
            z = -dPreview;
            x = -0.5f * fBeamW;
            x1_ = x;
            y1_ = y;
            z1_ = z;
            float fSpaceLength, fMiddleLength;
            // The solid zone left of the first opening gets stirrup marks only when it is wider
            // than both end distances plus 0.1.
            if (Size11 > m_fEndStirMarkDistance * 2 + 0.1f)
            {
                // The -0.001f keeps an exact fit from counting one extra stirrup. For example,
                // Size11 = 1.0 and an end distance of 0.1 give 0.8 / 0.3 - 0.001 = 2.66, so 2
                // stirrups and fSpaceLength = (1.0 - 0.2 - 0.3) / 2 = 0.25.
                int nStirNum = (int)((Size11 - m_fEndStirMarkDistance * 2) / m_fXStirInterval - 0.001f);
                if (nStirNum < 1) nStirNum = 1;
                fSpaceLength = (Size11 - 2 * m_fEndStirMarkDistance - (nStirNum - 1) * m_fXStirInterval) / 2;

                x = x1_;
                x1_ = -0.5f * fBeamW + m_fEndStirMarkDistance + fSpaceLength;
                MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);

                for (int i = 0; i < nStirNum; i++)
                {
                    x = x1_;
                    // Stirrups are centred in the zone: the zone's midpoint, -0.5f*fBeamW +
                    // 0.5f*Size11, minus half the group's span, stepped by the interval.
                    x1_ = 0.5f * (-0.5f * fBeamW - 0.5f * fBeamW + Size11) - 0.5f * (nStirNum - 1) * m_fXStirInterval + m_fXStirInterval * i;
                    MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);

                }
            }
            // This zone lies over the first opening, from Size11 to Size11 + Size33 along the
            // width.
            if (Size22 > m_fThickMainRebar * 2 + 0.1f)
            {

                // The count puts stirrups on both opening edges when they fit exactly. Size33 =
                // 0.6 gives 1 + 1 = 2, and 2*0.3 <= 0.6 adds a third, so fMiddleLength = 0. Size33
                // = 0.5 gives 2 and fMiddleLength = (0.5 - 0.3) / 2 = 0.1.
                int nStirNum = (int)(Size33 / m_fXStirInterval - 0.001f) + 1;
                if (nStirNum * m_fXStirInterval <= Size33)
                {
                    nStirNum = nStirNum + 1;
                }
                if (nStirNum < 1)
                {
                    nStirNum = 1;
                }
                fMiddleLength = (Size33 - (nStirNum - 1) * m_fXStirInterval) / 2;

                x = x1_;
                x1_ = -0.5f * fBeamW + Size11 + fMiddleLength;
                MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);

                for (int i = 0; i < nStirNum; i++)
                {
                    x = x1_;
                    x1_ = -0.5f * fBeamW + Size11 + 0.5f * Size33 - 0.5f * (nStirNum - 1) * m_fXStirInterval + m_fXStirInterval * i;
                    MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);

                }

            }
            // The solid gap between the openings runs from the first opening's far edge to
            // otherSize11 and is handled like the left end zone.
            if (otherSize11 - Size11 - Size33 > m_fEndStirMarkDistance * 2 + 0.1f)
            {
                int nStirNum = (int)((otherSize11 - Size11 - Size33 - m_fEndStirMarkDistance * 2) / m_fXStirInterval - 0.001f);
                if (nStirNum < 1) nStirNum = 1;
                fSpaceLength = (otherSize11 - Size11 - Size33 - 2 * m_fEndStirMarkDistance - (nStirNum - 1) * m_fXStirInterval) / 2;
                x = x1_;
                x1_ = -0.5f * fBeamW + Size11 + Size33 + m_fEndStirMarkDistance + fSpaceLength;
                MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);
                for (int i = 0; i < nStirNum; i++)
                {
                    x = x1_;
                    // Midpoint of the gap, around which the stirrup group is centred.
                    x1_ = 0.5f * (-0.5f * fBeamW + Size11 + Size33 - 0.5f * fBeamW + otherSize11) - 0.5f * (nStirNum - 1) * m_fXStirInterval + m_fXStirInterval * i;
                    MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);
                }

            }
            // The zone over the second opening is counted the same way as the first.
            if (otherSize22 > m_fThickMainRebar * 2 + 0.1f)
            {

                int nStirNum = (int)(otherSize33 / m_fXStirInterval - 0.001f) + 1;
                if (nStirNum * m_fXStirInterval <= otherSize33)
                {
                    nStirNum = nStirNum + 1;
                }
                if (nStirNum < 1)
                {
                    nStirNum = 1;
                }
                fMiddleLength = (otherSize33 - (nStirNum - 1) * m_fXStirInterval) / 2;

                x = x1_;
                x1_ = -0.5f * fBeamW + otherSize11 + fMiddleLength;
                MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);

                for (int i = 0; i < nStirNum; i++)
                {
                    x = x1_;
                    x1_ = -0.5f * fBeamW + otherSize11 + 0.5f * otherSize33 - 0.5f * (nStirNum - 1) * m_fXStirInterval + m_fXStirInterval * i;
                    MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);
                }

            }
            // Solid zone from the second opening's far edge to the right face.
            if (fBeamW - otherSize11 - otherSize33 > m_fEndStirMarkDistance * 2 + 0.1f)
            {
                int nStirNum = (int)((fBeamW - otherSize11 - otherSize33 - m_fEndStirMarkDistance * 2) / m_fXStirInterval - 0.001f);
                if (nStirNum < 1) nStirNum = 1;
                fSpaceLength = (fBeamW - otherSize11 - otherSize33 - 2 * m_fEndStirMarkDistance - (nStirNum - 1) * m_fXStirInterval) / 2;
                x = x1_;
                x1_ = -0.5f * fBeamW + otherSize11 + otherSize33 + m_fEndStirMarkDistance + fSpaceLength;
                MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);
                for (int i = 0; i < nStirNum; i++)
                {
                    x = x1_;
                    x1_ = 0.5f * (-0.5f * fBeamW + otherSize11 + otherSize33 + 0.5f * fBeamW) - 0.5f * (nStirNum - 1) * m_fXStirInterval + m_fXStirInterval * i;
                    MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);
                }

            }
            // Closes the chain at the right face, whichever zones were skipped.
            x = x1_;
            x1_ = 0.5f * fBeamW;
            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x, y + 6 * dPreview, z, x1_, y1_ + 6 * dPreview, z1_, null);

            // The left side carries the overall length at the cut depth, set out beyond the
            // m_fLeftRightLen stretch.
            x = -(0.5f * fBeamW + dPreview + TEleSteelBeamWall.m_fLeftRightLen);
            z = m_fCutXLen;
            x1_ = x;
            z1_ = z;
            y = -0.5f * fBeamL;
            y1_ = 0.5f * fBeamL;
            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x - 6 * dPreview, y, z, x1_ - 6 * dPreview, y1_, z1_, null);
            //洞口标记
            if (isEnable && m_fWindowSpanL>0.001f)
            {

                // Only one opening dimension is drawn beyond the -Y face: the first opening's span
                // when it is enabled and non-zero, otherwise the second's. It reuses x and z from
                // the length dimension above.
                y = -0.5f * fBeamL - m_fWindowSpanL;
                y1_ = -0.5f * fBeamL ;
                MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x - 6 * dPreview, y, z, x1_ - 6 * dPreview, y1_, z1_, null);
            }
            else if(isOtherEnable && m_fOtherWindowSpanL > 0.001f)
            {
                y = -0.5f * fBeamL - m_fOtherWindowSpanL;
                y1_ = -0.5f * fBeamL;
                MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x - 6 * dPreview, y, z, x1_ - 6 * dPreview, y1_, z1_, null);
            }

            // The right side chain at the cut depth has the auxiliary bar thickness at each end,
            // with the middle between them.
            x = 0.5f * fBeamW + dPreview + TEleSteelBeamWall.m_fLeftRightLen;
            z = m_fCutXLen;
            x1_ = x;
            z1_ = z;
            y = -0.5f * fBeamL;
            y1_ = y + m_fThickAuxRebar;

            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x + 6 * dPreview, y, z, x1_ + 6 * dPreview, y1_, z1_, null);

            y = y1_;
            y1_ = 0.5f * fBeamL - m_fThickAuxRebar;
            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x + 6 * dPreview, y, z, x1_ + 6 * dPreview, y1_, z1_, null);

            y = y1_;
            y1_ = 0.5f * fBeamL;
            MarkInter(pMainTransform, pEle, x, y, z, x1_, y1_, z1_, x + 6 * dPreview, y, z, x1_ + 6 * dPreview, y1_, z1_, null);
            // Releases the shared view reference so later drawing does not go into this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Builds the view seen from above. The section box sits just above the member height, and
        /// the method dimensions the overall width, the bottom end zones around a balance point and
        /// the length and opening spans on both sides, then tags two bars.
        /// </summary>
        public void DrawBeamWallDownViewForTwoHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamily = (FamilyInstance)pEle;

            float fBeamL = 0, fBeamH = 0, fBeamW = 0;

            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFamily, ref fBeamL, ref fBeamH, ref fBeamW)) return;

            float m_fThickMainRebar = 0.10f;                     // 钢筋的直径
            float m_fThickAuxRebar = 0.06f;
            float m_fEndStirMarkDistance = 0.10f;                  // 端部箍筋标注与构件的距离
            float m_fStirEndExtend = 0.10f;
            float m_fStirDimDis = 0.10f;                          // 箍筋同层标注线间距

            float m_fSecondSpanLen = 0.37f;                       // 第二跨 

            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFamily, ref m_fThickMainRebar, ref m_fThickAuxRebar, ref m_fEndStirMarkDistance, ref m_fStirEndExtend, ref m_fStirDimDis, ref m_fSecondSpanLen);

            float Size11 = 0, Size22 = 0, Size33 = 0, Size44 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamily, ref Size11, ref Size22, ref Size33, ref Size44);
            float otherSize11 = 0, otherSize22 = 0, otherSize33 = 0, otherSize44 = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pFamily, ref otherSize11, ref otherSize22, ref otherSize33, ref otherSize44);

            float m_fWindowSpanH = 0.065f;                        // 洞口高
            float m_fWindowSpanLower = 0.15f;                     // 底距
            float m_fWindowSpanL = 0.26f;                         // 洞口长
            float m_fWindowSpanDis = 0.17f;                       // 洞口间距

            float m_fOtherWindowSpanH = 0.065f;                        // 洞口高
            float m_fOtherWindowSpanLower = 0.15f;                     // 底距
            float m_fOtherWindowSpanL = 0.26f;                         // 洞口长
            float m_fOtherWindowSpanDis = 0.17f;                       // 洞口间距
            bool isEnable = false, isOtherEnable = false;

            // Reads the window spans the same way as the view from below: a shared span first,
            // otherwise one span per opening.
            isEnable = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pFamily, ref m_fWindowSpanH, ref m_fWindowSpanLower, ref m_fWindowSpanL, ref m_fWindowSpanDis);
            if (isEnable)
            {
                m_fOtherWindowSpanH = m_fWindowSpanH;
                m_fOtherWindowSpanLower = m_fWindowSpanLower;
                m_fOtherWindowSpanL = m_fWindowSpanL;
                m_fOtherWindowSpanDis = m_fWindowSpanDis;
                isOtherEnable = isEnable;
            }
            if (!isEnable)
            {
                isEnable = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pFamily, ref m_fWindowSpanH, ref m_fWindowSpanLower, ref m_fWindowSpanL, ref m_fWindowSpanDis);
                isOtherEnable = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pFamily, ref m_fOtherWindowSpanH, ref m_fOtherWindowSpanLower, ref m_fOtherWindowSpanL, ref m_fOtherWindowSpanDis);
            }

            // Reorders the openings exactly as in the view from below, keeping each opening's
            // sizes, spans and flag together.
            if (Size11 + Size33 > otherSize11 + otherSize33)
            {
                float size = Size11;
                Size11 = otherSize11;
                otherSize11 = size;

                size = Size22;
                Size22 = otherSize22;
                otherSize22 = size;

                size = Size33;
                Size33 = otherSize33;
                otherSize33 = size;

                size = Size44;
                Size44 = otherSize44;
                otherSize44 = size;

                size = m_fWindowSpanH;
                m_fWindowSpanH = m_fOtherWindowSpanH;
                m_fOtherWindowSpanH = size;

                size = m_fWindowSpanLower;
                m_fWindowSpanLower = m_fOtherWindowSpanLower;
                m_fOtherWindowSpanLower = size;

                size = m_fWindowSpanL;
                m_fWindowSpanL = m_fOtherWindowSpanL;
                m_fOtherWindowSpanL = size;

                size = m_fWindowSpanDis;
                m_fWindowSpanDis = m_fOtherWindowSpanDis;
                m_fOtherWindowSpanDis = size;

                bool enable = isEnable;
                isEnable = isOtherEnable;
                isOtherEnable = enable;
            }
            string fBeamLevel = "";
            // 得到绘图比例
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            fBeamLevel = "俯视图";

            //得到视图范围

            BoundingBoxXYZ pBoundingBox = new BoundingBoxXYZ();
            Transform pMainTransform = pFamily.GetTransform();
            Transform pTransform = Transform.Identity;
            // X is kept while Y and Z are negated, a half-turn about local X. The frame is still
            // right-handed, and the view faces the opposite Z direction from the view from below.
            pTransform.BasisX = new XYZ(pMainTransform.BasisX.X, pMainTransform.BasisX.Y, pMainTransform.BasisX.Z);

            pTransform.BasisZ = new XYZ(-pMainTransform.BasisZ.X, -pMainTransform.BasisZ.Y, -pMainTransform.BasisZ.Z);
            pTransform.BasisY = new XYZ(-pMainTransform.BasisY.X, -pMainTransform.BasisY.Y, -pMainTransform.BasisY.Z);

            float x = 0, y = 0, z = 0;
            // The origin sits half of the static m_fBeamH above fBeamH. With the Z half-extent of
            // 0.5f*m_fBeamH set below, the box covers fBeamH to fBeamH + m_fBeamH along the
            // instance's Z.
            z = fBeamH + 0.5f * TEleSteelBeamWall.m_fBeamH;
            double x1 = 0, y1 = 0, z1 = 0;
            UserToDevice(z, ref z1);
            XYZ pOrigin = new XYZ(x1, y1, z1);    // 坐标系的原点
            if (pMainTransform != null)
                pOrigin = pMainTransform.OfPoint(pOrigin);
            pTransform.Origin = pOrigin;
            pBoundingBox.Transform = pTransform;

            float dPreview = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float m_fDimToSectH = TEleSteelBeamWall.m_fLeftRightLen < TEleSteelBeamWall.m_fBottomStretchLen ? TEleSteelBeamWall.m_fBottomStretchLen : TEleSteelBeamWall.m_fLeftRightLen;
            // Margins here are 10 dPreview rather than 5 or 6, leaving room for the two stacked
            // top dimensions.
            if (isEnable)
            {
                UserToDevice(0.5f * fBeamW + m_fDimToSectH + 10 * dPreview, 0.5f * fBeamL + m_fWindowSpanL + 10 * dPreview, ref x1, ref y1);
            }
            else if (isOtherEnable)
            {
                UserToDevice(0.5f * fBeamW + m_fDimToSectH + 10 * dPreview, 0.5f * fBeamL + m_fOtherWindowSpanL + 10 * dPreview, ref x1, ref y1);
            }
            else
            {
                UserToDevice(0.5f * fBeamW + m_fDimToSectH + 10 * dPreview, 0.5f * fBeamL + 10 * dPreview, ref x1, ref y1);
            }
            UserToDevice(0.5f * TEleSteelBeamWall.m_fBeamH, ref z1);
            pBoundingBox.Min = new XYZ(-x1, -y1, -z1);
            pBoundingBox.Max = new XYZ(x1, y1, z1);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", fBeamLevel, pBoundingBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter pParameter = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null) pParameter.Set("俯视图");
            SetSteelShowInView(pEle, pView, false);

            // The outer top dimension lies two dPreview beyond the inner one below, inside the
            // section box, so the two chains do not overlap.
            float x_ = -0.5f * fBeamW, y_ = 0.5f * fBeamL + dPreview + 2 * dPreview, z_ = z;
            float x1_ = 0.5f * fBeamW, y1_ = y_, z1_ = z_;
            MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_, y_ + 6 * dPreview, z_, x1_, y1_ + 6 * dPreview, z1_, null);

            x_ = -0.5f * fBeamW;
            y_ = 0.5f * fBeamL + dPreview;
            z_ = z;
            x1_ = 0.5f * fBeamW;
            y1_ = y_;
            z1_ = z_;
            MarkInter (pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_, y_ + 6 * dPreview, z_, x1_, y1_ + 6 * dPreview, z1_, null);

            // The negated first moment of the two Size33 × Size44 openings about x = 0, divided by
            // the area fBeamH*fBeamW + m_fSecondSpanLen*fBeamW less both openings. This is the x
            // of the centroid of that area with the openings removed, and equal openings placed
            // symmetrically give 0. A zero denominator makes the float division yield infinity or
            // NaN rather than throw.
            float m_fClampPos = (-Size44 * Size33 * (-0.5f * fBeamW + Size11 + 0.5f * Size33) - otherSize44 * otherSize33 * (-0.5f * fBeamW + otherSize11 + 0.5f * otherSize33)) / (fBeamH * fBeamW + m_fSecondSpanLen * fBeamW - Size33 * Size44 - otherSize33 * otherSize44);
            float tempX1 = 0, tempX2 = 0;

            // When the centroid is at or left of centre and the left zone exceeds 0.2, the left
            // offset is fixed first; otherwise the right offset is.
            if (Size11 > 0.2f && m_fClampPos<0.001f)
            {
                tempX1 = 0.5f * (Size11);//下孔区域
                // Rounds to the nearest 0.05: 0.37 gives 370 / 50 + 0.5 = 7.9, truncated to 7, so
                // 0.35. The int cast truncates toward zero, so negative values round differently.
                tempX1 = (int)(tempX1 * 1000.0 / 50 + 0.5) * 50 * 0.001f;
                // Picks the right offset so that the two positions computed below sit
                // symmetrically about m_fClampPos. Before this rounding, their sum is
                // 2*m_fClampPos.
                tempX2 = 2f * m_fClampPos - (-0.5f * fBeamW + Size11 - tempX1) - (-0.5f * fBeamW + otherSize11 + otherSize33);//上孔区域
                tempX2 = (int)(tempX2 * 1000.0 / 50 + 0.5) * 50 * 0.001f;

            }
            else
            {
                // Mirror case: the right offset is half the right end zone, and the left offset is
                // chosen by the same symmetry.
                tempX2 = 0.5f * (fBeamW - otherSize11 - otherSize33);//上孔区域
                tempX2 = (int)(tempX2 * 1000.0 / 50 + 0.5) * 50 * 0.001f;
                tempX1 = -(2f * m_fClampPos - (-0.5f * fBeamW + otherSize11 + otherSize33 + tempX2) - (-0.5f * fBeamW + Size11));//下孔区域
                tempX1 = (int)(tempX1 * 1000.0 / 50 + 0.5) * 50 * 0.001f;
            }
            // Turns the offsets into x positions: tempX1 is measured leftward from the first
            // opening's start, and tempX2 rightward from the second opening's far edge.
            tempX1 = -0.5f * fBeamW + Size11 - tempX1;
            tempX2 = -0.5f * fBeamW + otherSize11 + otherSize33 + tempX2;

            // The bottom chain runs from the left face to tempX1 and from tempX2 to the right
            // face; the span between them gets no dimension.
            x_ = -0.5f * fBeamW;
            y_ = -0.5f * fBeamL - dPreview;
            z_ = z;
            x1_ = tempX1;
            y1_ = y_;
            z1_ = z_;
            MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_, y_ - 6 * dPreview, z_, x1_, y1_ - 6 * dPreview, z1_, null);
            x_ = tempX2;
            x1_ = 0.5f * fBeamW;
            MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_, y_ - 6 * dPreview, z_, x1_, y1_ - 6 * dPreview, z1_, null);

            x_ = 0.5f * fBeamW + dPreview + 0.5f * TEleSteelBeamWall.m_fBottomStretchLen;//为 [1]，[0]两转换筋区域
            z_ = z;
            x1_ = x_;
            y_ = -0.5f * fBeamL;
            y1_ = 0.5f * fBeamL;
            z1_ = z_;
            // The right side dimensions the full length, half of m_fBottomStretchLen plus dPreview
            // beyond the face.
            MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_ + 6 * dPreview, y_, z_, x1_ + 6 * dPreview, y1_, z1_, null);

            // As in the view from below, only the first enabled opening's span is dimensioned
            // beyond -Y.
            if (isEnable &&m_fWindowSpanL>0.001f)
            {
                y_ = -0.5f * fBeamL - m_fWindowSpanL;//上孔区域转换筋
                y1_ = -0.5f * fBeamL;
                MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_ + 6 * dPreview, y_, z_, x1_ + 6 * dPreview, y1_, z1_, null);
            }else if (isOtherEnable && m_fOtherWindowSpanL > 0.001f)
            {
                y_ = -0.5f * fBeamL - m_fOtherWindowSpanL;//上孔区域
                y1_ = -0.5f * fBeamL;
                MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_ + 6 * dPreview, y_, z_, x1_ + 6 * dPreview, y1_, z1_, null);
            }

            x_ = -0.5f * fBeamW - TEleSteelBeamWall.m_fBottomStretchLen;//为 [0]，[2]两框筋区域
            y_ = -0.5f * fBeamL;
            z_ = z;
            x1_ = x_;
            y1_ = 0;
            z1_ = z_;
            // The left side length is split at y = 0 into two equal halves.
            MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_ - 6 * dPreview, y_, z_, x1_ - 6 * dPreview, y1_, z1_, null);
            y_ = 0;
            y1_ = 0.5f * fBeamL;
            MarkInter(pMainTransform, pEle, x_, y_, z_, x1_, y1_, z1_, x_ - 6 * dPreview, y_, z_, x1_ - 6 * dPreview, y1_, z1_, null);

            #region 马镫
            // Each tag is placed 0.15 inward from its balance point and 3 dPreview below the -Y
            // face. A null entry in the static m_pMJ1s array skips that tag.
            if (TEleSteelBeamWall.m_pMJ1s[0] != null)
            {
                x = tempX1 + 0.15f;
                y = -0.5f * fBeamL - 3 * dPreview;
                AddATag(pMainTransform, pView, TEleSteelBeamWall.m_pMJ1s[0], x, y, z, 800);

            }
            if (TEleSteelBeamWall.m_pMJ1s[1] != null)
            {
                x = tempX2 - 0.15f;
                y = -0.5f * fBeamL - 3 * dPreview;
                AddATag(pMainTransform, pView, TEleSteelBeamWall.m_pMJ1s[1], x, y, z, 800);
            }
            #endregion
            // Releases the shared view reference now that drawing into this view is done.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        #endregion
    }
}
