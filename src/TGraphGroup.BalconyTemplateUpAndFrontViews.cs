/*
 * Builds three drawing views for a single precast balcony family instance in Revit: a plan view, a
 * bottom view and a front elevation. Each view is annotated with dimension-style marks, and the
 * front elevation also gets surface symbols. Every routine follows the same sequence. It reads the
 * slab size and edge offsets, and returns early if either lookup fails. It fixes the canvas scale
 * at 20 and creates a view. It then stores that view in the shared CanvasWin.m_pView while it
 * places marks in the instance's local coordinates, which are centred on the slab, through its
 * transform. Finally it clears that shared view back to null.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Creation;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws the plan view of the balcony slab, with mark chains along its four sides. All
        /// coordinates are local to the instance and centred, so X runs from -fLen/2 to +fLen/2 and
        /// Y from -fWidth/2 to +fWidth/2.
        /// </summary>
        public void DrawBalconyTemplate(Autodesk.Revit.DB.Element pEle)
        {
            // The exact type comparison rejects classes derived from FamilyInstance, unlike an
            // "is" test.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
                return;
            Autodesk.Revit.DB.FamilyInstance pInst = (Autodesk.Revit.DB.FamilyInstance)pEle;
            float fExWallHide = 0f;
            float fLen, fWidth, fThick;
            fExWallHide = fLen = fWidth = fThick = 0f;
            // Both size lookups must succeed before any shared canvas state is touched. That way
            // an early return leaves the scale and the view unchanged.
            if (TGsGlobal.States.GraphGroup.GetPreBalconySize(pInst, ref fLen, ref fWidth, ref fThick) == false)
                return;
            float fEdgeBalu1, fEdgeBalu2, fEdgeWallIn, fEdgeWallExt, fOutTopLen;
            // The literals below are only fallbacks. GetPreBalconyEdgeSize may overwrite each of
            // them through ref.
            fEdgeBalu1 = fEdgeBalu2 = 0.2f; // 距边
            fEdgeWallIn = 0.5f; // 点式外墙离边距离
            fEdgeWallExt = 0.11f; // 点式外墙外伸长度
            fOutTopLen = 0.33f; // 上外伸长度
            if (TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pInst, ref fEdgeBalu1, ref fEdgeBalu2, ref fEdgeWallIn, ref fEdgeWallExt, ref fOutTopLen) == false)
                return;

            Autodesk.Revit.DB.Transform tmpXR = pInst.GetTransform();

            string strBalconyTypeName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strBalconyTypeName = pInst.Symbol.Name + "平面图";
            // fExWallHide stays 0 when the instance has no elevation parameter. Otherwise the
            // internal double is converted to user units by DeviceToUser.
            Autodesk.Revit.DB.Parameter pExwallHideParameter = pEle.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.INSTANCE_ELEVATION_PARAM);
            if (pExwallHideParameter != null)
            {
                double dVal = pExwallHideParameter.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fExWallHide, dVal);
            }
            //创建平面视图
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartPMView("预制阳台平面图", strBalconyTypeName, pInst.LevelId, fExWallHide, fEdgeWallExt + fThick + 1, fEdgeWallExt + fThick, -fOutTopLen, false);
            // The view created just above is placed in CanvasWin.m_pView for every MarkInter call
            // that follows, and is reset to null only at the very end of the method.
            pView.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Medium;
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Autodesk.Revit.DB.Parameter pNewParameter = pView.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.VIEW_DESCRIPTION);
            if (pNewParameter != null)
            {
                pNewParameter.Set("平面图");
            }
            float x0, y0, x1, y1;
            x0 = y0 = x1 = y1 = 0;

            // Proportion is 0.001 × 20 = 0.02 here. The mark rows therefore sit 0.02, 0.1 and 0.18
            // outside the slab edges, at multiples 1, 5 and 9.
            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            List<float> arrDensityPos = new List<float>();
            float fOutPos1, fOutPos2;
            // Only the two outer positions fOutPos1 and fOutPos2 are read back. They are measured
            // inward from the left and right ends of the slab.
            GetOutEdgeDensityPos(fEdgeBalu1, fEdgeBalu2, fEdgeWallIn, fLen, fWidth, arrDensityPos, out fOutPos1, out fOutPos2);
            {
                // Left end of the bottom edge. Two 0.06 ticks meet at x = -fLen/2 + fOutPos1 on
                // the inner row. The outer row then spans from the slab end to that point.
                x1 = -0.5f * fLen + fOutPos1;
                x0 = x1 - 0.06f;
                y0 = -0.5f * fWidth - proportion;
                y1 = y0;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                x0 = -0.5f * fLen + fOutPos1;
                x1 = x0 + 0.06f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                x0 = -0.5f * fLen;
                x1 = -0.5f * fLen + fOutPos1;
                y0 = -0.5f * fWidth - proportion * 5;
                y1 = y0;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);
            }
            {
                // This mirrors the left block, measuring fOutPos2 back from the right end at
                // +fLen/2.
                x1 = 0.5f * fLen - fOutPos2;
                x0 = x1 - 0.06f;
                y0 = -0.5f * fWidth - proportion;
                y1 = y0;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                x0 = 0.5f * fLen - fOutPos2;
                x1 = x0 + 0.06f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                x0 = 0.5f * fLen - fOutPos2;
                x1 = 0.5f * fLen;
                y0 = -0.5f * fWidth - proportion * 5;
                y1 = y0;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);
            }
            // The left side chain is drawn only if more than 0.05 of width remains after
            // fEdgeBalu1 and fEdgeWallIn. For example, width 1.2 with 0.2 and 0.5 leaves 0.5, so
            // it is drawn, while width 0.7 leaves 0 and it is skipped.
            if ((fWidth - fEdgeBalu1 - fEdgeWallIn) > 0.05f)
            {
                // Going down from the top corner: an fEdgeBalu1 segment, then a fixed 0.28 segment
                // on the outer row, then two 0.06 segments on the inner row around the end of the
                // 0.28 segment.
                x0 = -0.5f * fLen - proportion * 5;
                x1 = x0;
                y0 = 0.5f * fWidth;
                y1 = y0 - fEdgeBalu1;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                y0 = y1;
                y1 = y0 - 0.28f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                x0 = -0.5f * fLen - proportion;
                x1 = x0;
                y0 = y1 + 0.06f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                y0 = y1;
                y1 = y0 - 0.06f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);
            }
            // x0 and x1 are set before the test so that the same column is also correct for the
            // unconditional mark at 132.
            x0 = 0.5f * fLen + proportion * 5;
            x1 = x0;
            // This is the right-hand counterpart, using fEdgeBalu2. The endpoints are written with
            // y0 below y1, so the segment direction is reversed compared with the left chain.
            if ((fWidth - fEdgeBalu2 - fEdgeWallIn) > 0.05f)
            {
                y1 = 0.5f * fWidth;
                y0 = y1 - fEdgeBalu2;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                y1 = y0;
                y0 = y1 - 0.28f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                x0 = 0.5f * fLen + proportion;
                x1 = x0;
                y1 = y0 + 0.06f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

                y1 = y0;
                y0 = y1 - 0.06f;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);
            }
            // The bottom fEdgeWallIn stretch on the right runs from -fWidth/2 to -fWidth/2 +
            // fEdgeWallIn, and is drawn whatever the width test gives.
            x0 = 0.5f * fLen + proportion * 5;
            x1 = x0;
            y1 = -0.5f * fWidth + fEdgeWallIn;
            y0 = -0.5f * fWidth;
            MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

            // The full width is marked on the outermost right row, at multiple 9, so it clears the
            // row at multiple 5.
            x0 = 0.5f * fLen + proportion * 9;
            x1 = x0;
            y1 = 0.5f * fWidth;
            y0 = -0.5f * fWidth;
            MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);

            // Along the top edge, the fEdgeWallIn stretches at each end reuse the same width tests
            // as the side chains, 0.1 + proportion above the slab.
            y0 = 0.5f * fWidth + 0.1f + proportion;
            y1 = y0;
            if ((fWidth - fEdgeBalu1 - fEdgeWallIn) > 0.05f)
            {
                x0 = -0.5f * fLen + fEdgeWallIn;
                x1 = -0.5f * fLen;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);
            }
            if ((fWidth - fEdgeBalu2 - fEdgeWallIn) > 0.05f)
            {
                x0 = 0.5f * fLen;
                x1 = 0.5f * fLen - fEdgeWallIn;
                MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);
            }

            // The overall length is marked from the right to the left end, 0.1 + 5 × proportion
            // above the slab.
            y0 = 0.5f * fWidth + 0.1f + proportion * 5;
            y1 = y0;
            x0 = 0.5f * fLen;
            x1 = -0.5f * fLen;
            MarkInter(tmpXR, pEle, x0, y0, x1, y1, null);
            // Clearing the shared view here keeps later canvas drawing from targeting this plan
            // view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Draws the bottom view as a section whose box is oriented from the instance transform. It
        /// then marks the slab length, the width and the edge strips at a fixed depth.
        /// </summary>
        public void DrawBalconyUpView(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
                return;
            Autodesk.Revit.DB.FamilyInstance pInst = (Autodesk.Revit.DB.FamilyInstance)pEle;
            float fLen, fWidth, fThick;
            fLen = fWidth = fThick = 0f;
            if (TGsGlobal.States.GraphGroup.GetPreBalconySize(pInst, ref fLen, ref fWidth, ref fThick) == false)
                return;
            float fEdgeBalu1, fEdgeBalu2, fEdgeWallIn, fEdgeWallExt, fOutTopLen;
            fEdgeBalu1 = fEdgeBalu2 = 0.2f; // 距边
            fEdgeWallIn = 0.5f; // 点式外墙离边距离
            fEdgeWallExt = 0.11f; // 点式外墙外伸长度
            fOutTopLen = 0.33f; // 上外伸长度
            if (TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pInst, ref fEdgeBalu1, ref fEdgeBalu2, ref fEdgeWallIn, ref fEdgeWallExt, ref fOutTopLen) == false)
                return;
            string strBalconyTypeName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strBalconyTypeName = "底面图";

            BoundingBoxXYZ pBoundingXYZ = new BoundingBoxXYZ();
            Transform tmpXR = pInst.GetTransform();
            // View coordinate basis vectors Right,Up and Direct expressed in Revit coordinates
            Autodesk.Revit.DB.Transform tmpXRView = Transform.Identity;
            // When the instance is not mirrored, the box's X and Y axes are the instance axes
            // reversed. When it is mirrored, they are taken unchanged. Z always follows the
            // instance Z.
            if (pInst.Mirrored == false)
            {
                tmpXRView.BasisX = new XYZ(-tmpXR.BasisX.X, -tmpXR.BasisX.Y, -tmpXR.BasisX.Z);
                tmpXRView.BasisY = new XYZ(-tmpXR.BasisY.X, -tmpXR.BasisY.Y, -tmpXR.BasisY.Z);
            }
            else
            {
                tmpXRView.BasisX = new XYZ(tmpXR.BasisX.X, tmpXR.BasisX.Y, tmpXR.BasisX.Z);
                tmpXRView.BasisY = new XYZ(tmpXR.BasisY.X, tmpXR.BasisY.Y, tmpXR.BasisY.Z);
            }
            tmpXRView.BasisZ = new XYZ(tmpXR.BasisZ.X, tmpXR.BasisZ.Y, tmpXR.BasisZ.Z);

            // y is the mid-depth of the top projection, -0.5 × fOutTopLen, and it is reused as the
            // z of every mark below.
            float y = -0.5f * fOutTopLen;
            // Origin of the section box in Revit coordinates
            double tmpXt = 0, tmpYt = 0, tmpZt = 0;
            UserToDevice(y, ref tmpXt);
            // The user value converted into tmpXt is placed in the Z component. The variable names
            // do not match the components they fill, so tmpZt ends up as X and tmpXt as Z.
            Autodesk.Revit.DB.XYZ tmpOrigin = new XYZ(tmpZt, tmpYt, tmpXt);
            if (tmpXR != null) tmpOrigin = tmpXR.OfPoint(tmpOrigin);
            tmpXRView.Origin = tmpOrigin;
            pBoundingXYZ.Transform = tmpXRView;

            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-extents of the box in its own frame, for example with fLen 3.0, fWidth 1.2 and
            // fOutTopLen 0.33. X comes to 1.5 + 0.2 = 1.7, Y to 0.6 + 0.12 = 0.72, and Z to 0.165
            // + 0.06 = 0.225, all before conversion to device units.
            UserToDevice(0.5f * fLen + 10 * proportion, 0.5f * fWidth + 6 * proportion, ref tmpZt, ref tmpYt);
            UserToDevice(0.5f * fOutTopLen + 3 * proportion, ref tmpXt);
            // Min and Max are symmetric about the origin computed above. Because
            // pBoundingXYZ.Transform is set, Revit reads them in the box's own frame.
            pBoundingXYZ.Min = new XYZ(-tmpZt, -tmpYt, -tmpXt);
            pBoundingXYZ.Max = new XYZ(tmpZt, tmpYt, tmpXt);

            //创建剖面视图
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制阳台剖面图", strBalconyTypeName, pBoundingXYZ);
            // HLR display style and the steel visibility call both apply to the new section view,
            // not to the model as a whole.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Autodesk.Revit.DB.Parameter pNewParameter = pView.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.VIEW_DESCRIPTION);
            if (pNewParameter != null)
            {
                pNewParameter.Set("底面图");
            }
            SetSteelShowInView(pEle, pView, false);

            float x0, y0, z0, x1, y1, z1;
            // With the 14-argument MarkInter, the second point pair is the first pair shifted
            // outward. Here the full length is shifted by -6 × proportion in y.
            x0 = -0.5f * fLen;
            y0 = -0.5f * fWidth - proportion;
            z0 = y;
            x1 = 0.5f * fLen;
            y1 = y0;
            z1 = z0;
            MarkInter(tmpXR, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6f * proportion, z0, x1, y1 - 6f * proportion, z1, null);

            // The full width is marked on the left, with the second pair offset a further 5 ×
            // proportion to the left.
            x0 = -0.5f * fLen - 5f * proportion;
            z0 = y;
            x1 = x0;
            y0 = -0.5f * fWidth;
            y1 = 0.5f * fWidth;
            z1 = z0;
            MarkInter(tmpXR, pEle, x0, y0, z0, x1, y1, z1, x0 - 5f * proportion, y0, z0, x1 - 5f * proportion, y1, z1, null);

            // The top 0.01 strip, from 0.59 to 0.60 for width 1.2, shares the left column with the
            // 0.02 strip below.
            x0 = -0.5f * fLen - proportion;
            x1 = x0;
            y1 = 0.5f * fWidth;
            y0 = y1 - 0.01f;
            MarkInter(tmpXR, pEle, x0, y0, z0, x1, y1, z1, x0 - 5f * proportion, y0, z0, x1 - 5f * proportion, y1, z1, null);

            // The smaller of the two edge offsets is used, so a single width test decides both
            // strips on this view.
            float fEdgeBalu = fEdgeBalu1;
            if (fEdgeBalu > fEdgeBalu2)
                fEdgeBalu = fEdgeBalu2;
            if ((fWidth - fEdgeBalu - fEdgeWallIn) > 0.05f)
            {
                // For width 1.2 and fEdgeBalu 0.2, this 0.02 strip spans 0.40 to 0.42.
                y1 = 0.5f * fWidth - fEdgeBalu + 0.02f;
                y0 = 0.5f * fWidth - fEdgeBalu;
                MarkInter(tmpXR, pEle, x0, y0, z0, x1, y1, z1, x0 - 5f * proportion, y0, z0, x1 - 5f * proportion, y1, z1, null);
            }

            // 外叶墙
            if ((fWidth - fEdgeBalu - fEdgeWallIn) > 0.05f)
            {
                // A labelled segment fills the gap between the two strips, 0.42 to 0.59 in the
                // same example, on the right side. Its offset adds half of
                // TEleSteelWall.m_fLeftRightLen to the usual 5 × proportion.
                x0 = 0.5f * fLen + proportion;
                z0 = y;
                x1 = x0;
                z1 = z0;
                y1 = 0.5f * fWidth - 0.01f;
                y0 = 0.5f * fWidth - fEdgeBalu + 0.02f;
                string strType = "外叶墙及保温厚度";
                MarkInter(tmpXR, pEle, x0, y0, z0, x1, y1, z1, x0 + 5f * proportion + 0.5f * TEleSteelWall.m_fLeftRightLen, y0, z0, x1 + 5f * proportion + 0.5f * TEleSteelWall.m_fLeftRightLen, y1, z1, strType);
            }
            // The shared view is reset here, as in the plan routine.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Draws the front elevation. Its view is built from the instance axes with view-up along
        /// instance Z. It marks the overall height and length, then places four surface symbols
        /// around the slab.
        /// </summary>
        public void DrawBalconyFrontView(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
                return;
            Autodesk.Revit.DB.FamilyInstance pInst = (Autodesk.Revit.DB.FamilyInstance)pEle;
            float fLen, fWidth, fThick;
            fLen = fWidth = fThick = 0f;
            if (TGsGlobal.States.GraphGroup.GetPreBalconySize(pInst, ref fLen, ref fWidth, ref fThick) == false)
                return;
            float fEdgeBalu1, fEdgeBalu2, fEdgeWallIn, fEdgeWallExt, fOutTopLen;
            fEdgeBalu1 = fEdgeBalu2 = 0.2f; // 距边
            fEdgeWallIn = 0.5f; // 点式外墙离边距离
            fEdgeWallExt = 0.11f; // 点式外墙外伸长度
            fOutTopLen = 0.33f; // 上外伸长度
            if (TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pInst, ref fEdgeBalu1, ref fEdgeBalu2, ref fEdgeWallIn, ref fEdgeWallExt, ref fOutTopLen) == false)
                return;
            string strBalconyTypeName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strBalconyTypeName = "正立面图";

            BoundingBoxXYZ pBoundingXYZ = new BoundingBoxXYZ();
            Transform tmpXR = pInst.GetTransform();
            // View coordinate basis vectors Right,Up and Direct expressed in Revit coordinates
            Autodesk.Revit.DB.Transform tmpXRView = Transform.Identity;
            // View-up is always instance Z. The mirrored flag only flips which way the right axis
            // and the view direction point.
            tmpXRView.BasisY = new XYZ(tmpXR.BasisZ.X, tmpXR.BasisZ.Y, tmpXR.BasisZ.Z);
            if (pInst.Mirrored == false)
            {
                tmpXRView.BasisX = new XYZ(-tmpXR.BasisX.X, -tmpXR.BasisX.Y, -tmpXR.BasisX.Z);
                tmpXRView.BasisZ = new XYZ(tmpXR.BasisY.X, tmpXR.BasisY.Y, tmpXR.BasisY.Z);
            }
            else
            {
                tmpXRView.BasisX = new XYZ(tmpXR.BasisX.X, tmpXR.BasisX.Y, tmpXR.BasisX.Z);
                tmpXRView.BasisZ = new XYZ(-tmpXR.BasisY.X, -tmpXR.BasisY.Y, -tmpXR.BasisY.Z);
            }

            float x = 0.0f;
            float y = 0f;
            // Origin of the section box in Revit coordinates
            double tmpXt = 0, tmpYt = 0, tmpZt = 0;
            // y is 0 here, so the box origin is the converted local origin taken through the
            // instance transform.
            UserToDevice(y, ref tmpXt);
            Autodesk.Revit.DB.XYZ tmpOrigin = new XYZ(tmpZt, tmpYt, tmpXt);
            if (tmpXR != null) tmpOrigin = tmpXR.OfPoint(tmpOrigin);
            tmpXRView.Origin = tmpOrigin;
            pBoundingXYZ.Transform = tmpXRView;

            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The second value goes into tmpXt, which becomes the Z, or depth, component. The box
            // is therefore half the slab width deep on each side of the origin.
            UserToDevice(0.5f * fLen + 8 * proportion, 0.5f * fWidth, ref tmpZt, ref tmpXt);
            // The vertical half-extent is the larger of the lower extent (fEdgeWallExt + fThick)
            // and the top projection, plus 10 × proportion. For example, 0.11 + 0.12 = 0.23 is
            // under 0.33, so 0.33 + 0.2 = 0.53.
            float fHightValue = (float)(fEdgeWallExt + fThick);
            if (fHightValue < fOutTopLen) fHightValue = fOutTopLen;
            UserToDevice(fHightValue + 10 * proportion, ref tmpYt);
            pBoundingXYZ.Min = new XYZ(-tmpZt, -tmpYt, -tmpXt);
            pBoundingXYZ.Max = new XYZ(tmpZt, tmpYt, tmpXt);

            //创建剖面视图
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制阳台剖面图", strBalconyTypeName, pBoundingXYZ, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Autodesk.Revit.DB.Parameter pNewParameter = pView.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.VIEW_DESCRIPTION);
            if (pNewParameter != null)
            {
                pNewParameter.Set("正立面图");
            }
            SetSteelShowInView(pEle, pView, false);

            float x0, y0, z0, x1, y1, z1;
            // The vertical mark runs from z = -fOutTopLen up to fEdgeWallExt + fThick, just left
            // of the slab. y0 = x = 0 keeps it in the slab's mid-plane.
            x0 = -(0.5f * fLen + proportion);
            y0 = x;
            z0 = -fOutTopLen;
            x1 = x0;
            y1 = y0;
            z1 = fEdgeWallExt + fThick;
            MarkInter(tmpXR, pEle, x0, y0, z0, x1, y1, z1, x0 - 6f * proportion, y0, z0, x1 - 6f * proportion, y1, z1, null);

            // The overall length is marked just above the top of the slab, with its second pair
            // raised by 6 × proportion.
            z0 = fEdgeWallExt + fThick + proportion;
            z1 = z0;
            x0 = 0.5f * fLen;
            x1 = -0.5f * fLen;
            MarkInter(tmpXR, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 + 6f * proportion, x1, y1, z1 + 6f * proportion, null);

            FamilyInstance eleTag;
            // The two symbol types are fetched once. The first is reused for three tags before the
            // variable is reassigned at 396, so placing a tag after that line would change its
            // type.
            FamilySymbol symbolTag = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_GenericAnnotation, "\\装配", "GS-部品特殊面符号", "GS-光面符号");
            FamilySymbol symbolTagBurnish = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_GenericAnnotation, "\\装配", "GS-部品特殊面符号", "GS-粗面符号");
            // The side tags sit 0.07 beyond each end at the mid-height between -fOutTopLen and
            // fEdgeWallExt + fThick. For example, (0.23 - 0.33) / 2 = -0.05.
            UserToDevice(-0.5f * fLen - 0.07f, x, ref tmpZt, ref tmpYt);
            UserToDevice(0.5f * (fEdgeWallExt + fThick - fOutTopLen), ref tmpXt);
            tmpOrigin = new XYZ(tmpZt, tmpYt, tmpXt);
            if (tmpXR != null) tmpOrigin = tmpXR.OfPoint(tmpOrigin);
            // The tag type follows the same width test used for the left side chain in the plan
            // view. The second symbol is used only when that test fails.
            if (fWidth - fEdgeBalu1 - fEdgeWallIn > 0.05f)
                eleTag = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(tmpOrigin, symbolTag, pView);
            else
                eleTag = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(tmpOrigin, symbolTagBurnish, pView);
            // Exactly one of the four direction flags is set true for each tag. The left tag gets
            // -90, the right 90, the bottom 0 and the top 180.
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "-90度方向", true);

            // The right-hand tag mirrors the left one at +fLen/2 + 0.07 and is decided by
            // fEdgeBalu2.
            UserToDevice(0.5f * fLen + 0.07f, x, ref tmpZt, ref tmpYt);
            UserToDevice(0.5f * (fEdgeWallExt + fThick - fOutTopLen), ref tmpXt);
            tmpOrigin = new XYZ(tmpZt, tmpYt, tmpXt);
            if (tmpXR != null) tmpOrigin = tmpXR.OfPoint(tmpOrigin);
            if (fWidth - fEdgeBalu2 - fEdgeWallIn > 0.05f)
                eleTag = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(tmpOrigin, symbolTag, pView);
            else
                eleTag = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(tmpOrigin, symbolTagBurnish, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "90度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "-90度方向", false);

            // The bottom tag sits 0.07 below -fOutTopLen. It always uses the first symbol type,
            // without any width test.
            UserToDevice(0, 0, ref tmpZt, ref tmpYt);
            UserToDevice(-fOutTopLen - 0.07f, ref tmpXt);
            tmpOrigin = new XYZ(tmpZt, tmpYt, tmpXt);
            if (tmpXR != null) tmpOrigin = tmpXR.OfPoint(tmpOrigin);
            eleTag = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(tmpOrigin, symbolTag, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "-90度方向", false);

            // symbolTag is replaced here by a third type, which is used only for the top tag
            // placed 0.07 above fEdgeWallExt + fThick.
            symbolTag = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_GenericAnnotation, "\\装配", "GS-部品特殊面符号", "GS-压光面符号");
            UserToDevice(0, 0, ref tmpZt, ref tmpYt);
            UserToDevice(fEdgeWallExt + fThick + 0.07f, ref tmpXt);
            tmpOrigin = new XYZ(tmpZt, tmpYt, tmpXt);
            if (tmpXR != null) tmpOrigin = tmpXR.OfPoint(tmpOrigin);
            eleTag = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(tmpOrigin, symbolTag, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(eleTag, "-90度方向", false);
            // Reset last, after all marks and tags are placed, so nothing above runs against a
            // null view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
