/*
 * Generates annotated drawings of a precast wall family instance in Revit: a top view and a bottom
 * view built as section views, and a front elevation used as a drawing template. Each Draw method
 * first reads the wall size and the outer-face sizes through the shared GraphGroup state. It then
 * builds a BoundingBoxXYZ oriented from the instance transform and has the graph group create the
 * view. While MarkInter and AddATag place dimension chains and tags, CanvasWin.m_pView points at
 * that view, and it is cleared at the end. AddATag stamps each tag with a use type through
 * SetEleUseType, and ChangeMemberWorkDrawTagType reads that type back to move tags of use type 800
 * and 810 onto their expected tag family types.
 */
using Autodesk.Revit.DB;
using GsNetControlLibrary;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia {
    public partial class TGraphGroup : TGraph {
        // 画墙体：预制墙体下视图

        // Wall's down View

        // 注意：
        // 加文字“俯视图”。
        public void DrawWallDownView(Element pEle) {
            // Builds the top section view of the wall and dimensions it. Returns without creating
            // anything when the element is not exactly a FamilyInstance or when its wall size
            // cannot be read.
            FamilyInstance pFam = null;

            // The comparison is on the exact runtime type, so subclasses of FamilyInstance are
            // rejected as well as other element kinds.
            if (pEle.GetType() != typeof(FamilyInstance)) {
                return;
            }
            pFam = (FamilyInstance)pEle;
            float fWidth = 0, fHeight, fThickness;
            fHeight = fThickness = fWidth = 0;
            // Sizes come back through ref parameters. A false result stops the method before any
            // view is made.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(
                pFam,
                ref fThickness,
                ref fWidth,
                ref fHeight
            ))
                return;
            float fLen0, fLen1, fLen2, fLenTh;
            float fHl, fHll, fHr;
            fHr = fHll = fHl = fLenTh = fLen2 = fLen1 = fLen0 = 0;
            // bTwoSideFace decides whether the wall ends are dimensioned with the outer-face
            // lengths fHll and fHr or with the fixed TEleSteelWall.m_fLeftRightLen.
            bool bTwoSideFace = TGsGlobal.States.GraphGroup.GetPreOutWallSize(
                pFam,
                ref fLen0,
                ref fLen1,
                ref fLen2,
                ref fLenTh,
                ref fHl,
                ref fHll,
                ref fHr
            );
            string strMarkText = "";
            // The canvas scale is fixed at 20 before proportion is computed, so proportion below
            // is 0.02 and the 6 * proportion text offset is 0.12.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strMarkText = "俯视图";
            BoundingBoxXYZ bbZ1 = new BoundingBoxXYZ();
            Transform tf0 = pFam.GetTransform();
            Transform tf1 = Transform.Identity;
            // The box keeps the instance X axis but reverses its Y and Z axes, unlike the bottom
            // view, which reverses X and Y and keeps Z.
            tf1.BasisX = new XYZ(tf0.BasisX.X, tf0.BasisX.Y, tf0.BasisX.Z);
            tf1.BasisZ = new XYZ(-tf0.BasisZ.X, -tf0.BasisZ.Y, -tf0.BasisZ.Z);
            tf1.BasisY = new XYZ(-tf0.BasisY.X, -tf0.BasisY.Y, -tf0.BasisY.Z);
            float x = 0;
            // The cut plane sits 0.05 below the top of the wall. Because u and v are still zero
            // here, min0 is (0, 0, fHeight - 0.05) in instance coordinates before tf0 moves it
            // into the model.
            x = fHeight - 0.05f;
            double y = 0, u = 0, v = 0;
            UserToDevice(x, ref y);
            var min0 = new XYZ(u, v, y);
            if(tf0 != null)min0 = tf0.OfPoint(min0);
            tf1.Origin = min0;
            bbZ1.Transform = tf1;
            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // r is the largest projection past either wall end, taken from m_fLeftRightLen, fLen1,
            // fLen2, fHll and fHr, so the crop box is wide enough for the longest one.
            float r = TEleSteelWall.m_fLeftRightLen;
            if (r < fLen1) r = fLen1;
            if (r < fLen2) r = fLen2;
            if (r < fHll) r = fHll;
            if (r < fHr)r = fHr;
            // Half extents of the crop box are half the width plus r plus 0.1 of margin, and half
            // the thickness plus fLen0 + fHl plus 0.12. For example, fWidth 1.2 with r 0.3 gives a
            // half width of 1.0 before device conversion.
            UserToDevice(
                fWidth / 2 + r + 5 * proportion,
                fThickness / 2 + fLen0 + fHl + 6 * proportion,
                ref u,
                ref v
            );
            // The depth is ±0.045 around the cut plane.
            UserToDevice(
                0.045f,
                ref y
            );
            bbZ1.Min = new XYZ(-u, -v, -y);
            bbZ1.Max = new XYZ(u, v, y);
            View pView1 = TGsGlobal.States.GraphGroup.FormPartSectView(
                "预制墙剖面图",
                strMarkText,
                bbZ1
            );
            // MarkInter and AddATag work against the view held here, so it is set before any
            // annotation and reset to null at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView1;
            pView1.DisplayStyle = DisplayStyle.HLR;
            Parameter pPara1 = pView1.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (null != pPara1) {
                pPara1.Set("俯视图");
            }
            SetSteelShowInView(
                pEle,
                pView1,
                false
            );
            // ***** 绘制标注 /////
            float x0 = -fWidth / 2, y0 = fThickness / 2 + proportion, z0 = x;
            float x1 = fWidth / 2, y1 = y0, z1 = x;
            // The first chain runs across the full width, one proportion outside the upper face,
            // with its text 6 * proportion further out.
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0 + 6 * proportion, z0,
                x1, y1 + 6 * proportion, z1
                );
            // The second line lies beyond the outer face (fLen0 + fHl past the half thickness).
            // The end segments below keep this y0.
            x0 = -fWidth / 2;
            y0 = fThickness / 2 + fLen0 + fHl + proportion;
            z0 = x;
            x1 = fWidth / 2;
            y1 = y0;
            z1 = x;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0 + 6 * proportion, z0,
                x1, y1 + 6 * proportion, z1
                );
            // With two outer faces, the left segment uses fHll and the right uses fHr. Otherwise
            // both ends use m_fLeftRightLen.
            if (bTwoSideFace) {
                x0 = -fWidth / 2 - fHll;
                x1 = -fWidth / 2;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 + 6 * proportion, z0,
                    x1, y1 + 6 * proportion, z1
                );
                x0 = fWidth / 2;
                x1 = fWidth / 2 + fHr;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 + 6 * proportion, z0,
                    x1, y1 + 6 * proportion, z1
                );
            }
            else {
                x0 = -fWidth / 2 - TEleSteelWall.m_fLeftRightLen;
                x1 = -fWidth / 2;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 + 6 * proportion, z0,
                    x1, y1 + 6 * proportion, z1
                );
                x0 = fWidth / 2;
                x1 = fWidth / 2 + TEleSteelWall.m_fLeftRightLen;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 + 6 * proportion, z0,
                    x1, y1 + 6 * proportion, z1
                );
            }
            // Lower-face end segments are 0.45 long but never more than a quarter of the width.
            // For example, fWidth 1.2 gives 0.3, while fWidth 2.4 keeps 0.45.
            float dif0 = 0.45f;
            if (dif0 > fWidth * 0.25f)
                dif0 = fWidth * 0.25f;
            x0 = -fWidth / 2;
            y0 = -fThickness / 2 - proportion;
            z0 = x;
            x1 = -fWidth / 2 + dif0;
            y1 = y0;
            z1 = x;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0 - 6 * proportion, z0,
                x1, y1 - 6 * proportion, z1
                );
            x0 = fWidth / 2 - dif0;
            x1 = fWidth / 2;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0 - 6 * proportion, z0,
                x1, y1 - 6 * proportion, z1
                );
            // The thickness dimension sits right of the wall, half of m_fLeftRightLen past the
            // end, with its text a further 5 * proportion plus that half length out.
            x0 = fWidth / 2 + proportion + 0.5f * TEleSteelWall.m_fLeftRightLen;
            y0 = -fThickness / 2;
            z0 = x;
            x1 = x0;
            y1 = fThickness / 2;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 + 5 * proportion + 0.5f * TEleSteelWall.m_fLeftRightLen, y0, z0,
                x1 + 5 * proportion + 0.5f * TEleSteelWall.m_fLeftRightLen, y1, z1
                );
            // The left edge dimension runs from the lower face up to 0.035 with two outer faces,
            // or up to the centre line otherwise. z1 still holds the cut height x.
            x0 = -fWidth / 2 - TEleSteelWall.m_fLeftRightLen;
            y0 = -fThickness / 2;
            z0 = x;
            x1 = x0;
            if (bTwoSideFace) {
                y1 = 0.035f;
            }
            else
                y1 = 0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 - 6 * proportion, y0, z0,
                x1 - 6 * proportion, y1, z1
                );


            // Tags for m_pMJ1s[0] and [1] are placed 0.6 in from each wall end and 3 * proportion
            // below the lower face, mirrored about the centre. Use type 800 makes them
            // multi-category tags.
            if (TEleSteelWall.m_pMJ1s[0] != null) {
                x0 = -fWidth / 2 + 0.45f + 0.15f;
                y0 = -fThickness / 2 - 3 * proportion;
                AddATag(
                    tf0,
                    pView1,
                    TEleSteelWall.m_pMJ1s[0],
                    x0, y0, x, 800
                );
            }
            if (TEleSteelWall.m_pMJ1s[1] != null) {
                x0 = -(-fWidth / 2 + 0.45f + 0.15f);
                y0 = -fThickness / 2 - 3 * proportion;
                AddATag(
                    tf0,
                    pView1,
                    TEleSteelWall.m_pMJ1s[1],
                    x0, y0, x, 800
                );
            }

            // ***** 完毕 *****
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        // 画墙体：预制墙体上视图

        // Wall's up View

        // 注意：
        // 加文字“仰视图”。
        public void DrawWallUpView(Element pEle) {
            // Builds the bottom section view. The vertical steel spec sets the cut depth and the
            // bar-spacing chain. Returns early under the same conditions as the top view.
            FamilyInstance pFam = null;

            if (pEle.GetType() != typeof(FamilyInstance)) {
                return;
            }
            pFam = (FamilyInstance)pEle;
            float fWidth = 0, fHeight, fThickness;
            fWidth = fHeight = fThickness = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(
                pFam,
                ref fThickness,
                ref fWidth,
                ref fHeight
            ))
                return;
            float fLen0, fLen1, fLen2, fLenTh;
            float fHl, fHll, fHr;
            fHr = fHll = fHl = fLenTh = fLen2 = fLen1 = fLen0 = 0;
            bool bTwoSideFace = TGsGlobal.States.GraphGroup.GetPreOutWallSize(
                pFam,
                ref fLen0,
                ref fLen1,
                ref fLen2,
                ref fLenTh,
                ref fHl,
                ref fHll,
                ref fHr
            );
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // These defaults (interval 300, diameter 16) stay in force unless the steel spec
            // converts and its first cell has type 9.
            short usHorzSteelInter = 300;
            sbyte byHorzSteelDiameter = 16;
            short lHorzStreelType = 2;
            TCell pCell0, pCell1;
            pCell0 = pCell1 = null;
            // After SizeToStates, the diameter and interval are taken from
            // TGsGlobal.WStates.Parameter.Density rather than from the cell itself.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(
                TEleSteelWall.m_sVertSteel,
                ref pCell0,
                ref pCell1,
                ref lHorzStreelType
            )) {
                if (pCell0 != null) {
                    if (pCell0.GetCellType() == 9) {
                        pCell0.SizeToStates();
                        byHorzSteelDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                        usHorzSteelInter = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                }
            }
            // steelCase steps with bar diameter: up to 12 gives 0.144, up to 14 gives 0.159, and
            // anything larger gives 0.174.
            float steelCase;
            if (byHorzSteelDiameter <= 12) steelCase = 0.144f;
            else if (byHorzSteelDiameter <= 14) steelCase = 0.159f;
            else
                steelCase = 0.174f;
            string strMarkText = "";
            strMarkText = "仰视图";
            BoundingBoxXYZ bbZ1 = new BoundingBoxXYZ();
            Transform tf0 = pFam.GetTransform();
            Transform tf1 = Transform.Identity;
            // The box reverses the instance X and Y axes and keeps Z, the reverse Z of the top
            // view.
            tf1.BasisX = new XYZ(-tf0.BasisX.X, -tf0.BasisX.Y, -tf0.BasisX.Z);
            tf1.BasisZ = new XYZ(tf0.BasisZ.X, tf0.BasisZ.Y, tf0.BasisZ.Z);
            tf1.BasisY = new XYZ(-tf0.BasisY.X, -tf0.BasisY.Y, -tf0.BasisY.Z);
            float x = 0;
            // The cut plane is at half of steelCase above the base. For diameter 16 that is 0.087.
            x = 0.5f * steelCase;
            double y = 0, u = 0, v = 0;
            UserToDevice(x, ref y);
            var min0 = new XYZ(u, v, y);
            if (tf0 != null) min0 = tf0.OfPoint(min0);
            tf1.Origin = min0;
            bbZ1.Transform = tf1;
            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float r = TEleSteelWall.m_fLeftRightLen;
            if (r < fLen1) r = fLen1;
            if (r < fLen2) r = fLen2;
            if (r < fHll) r = fHll;
            if (r < fHr) r = fHr;
            UserToDevice(
                fWidth / 2 + r + 5 * proportion,
                fThickness / 2 + fLen0 + fHl + 6 * proportion,
                ref u,
                ref v
            );
            // The half depth is 0.5 * (steelCase - 0.07). For diameter 16 that is 0.052, so the
            // box spans 0.035 to 0.139 above the base.
            UserToDevice(
                0.5f * (steelCase - 0.07f),
                ref y
            );
            bbZ1.Min = new XYZ(-u, -v, -y);
            bbZ1.Max = new XYZ(u, v, y);
            View pView2 = TGsGlobal.States.GraphGroup.FormPartSectView(
                "预制墙剖面图",
                strMarkText,
                bbZ1
            );
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView2;
            pView2.DisplayStyle = DisplayStyle.HLR;
            Parameter pPara2 = pView2.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (null != pPara2) {
                pPara2.Set("仰视图");
            }
            SetSteelShowInView(
                pEle,
                pView2,
                false
            );
            HideRebarInView(
                "3b",
                pView2
            );
            HideRebarInView(
                "3c",
                pView2
            );
            // ***** 绘制标注 /////
            float x0 = -fWidth / 2, y0 = -fThickness / 2 - proportion, z0 = x;
            float x1 = fWidth / 2, y1 = y0, z1 = x;
            // The full-width chain runs along the lower face, with its text 6 * proportion below.
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0 - 6 * proportion, z0,
                x1, y1 - 6 * proportion, z1
                );
            
            // With two outer faces, each end gets two segments: first fLen1 or fLen2, then out to
            // fHll or fHr. Otherwise each end gets one m_fLeftRightLen segment.
            if (bTwoSideFace) {
                x0 = -fWidth / 2 - fLen1;
                x1 = -fWidth / 2;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 - 6 * proportion, z0,
                    x1, y1 - 6 * proportion, z1
                );
                x0 = -fWidth / 2 - fHll;
                x1 = -fWidth / 2 - fLen1;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 - 6 * proportion, z0,
                    x1, y1 - 6 * proportion, z1
                );

                x0 = fWidth / 2;
                x1 = fWidth / 2 + fLen2;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 - 6 * proportion, z0,
                    x1, y1 - 6 * proportion, z1
                );
                x0 = fWidth / 2 + fLen2;
                x1 = fWidth / 2 + fHr;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 - 6 * proportion, z0,
                    x1, y1 - 6 * proportion, z1
                );
            }
            else {
                x0 = -fWidth / 2 - TEleSteelWall.m_fLeftRightLen;
                x1 = -fWidth / 2;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 - 6 * proportion, z0,
                    x1, y1 - 6 * proportion, z1
                );
                x0 = fWidth / 2;
                x1 = fWidth / 2 + TEleSteelWall.m_fLeftRightLen;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 - 6 * proportion, z0,
                    x1, y1 - 6 * proportion, z1
                );
            }
            // nDiameter is used as the bar count. It is the number of spacings fitting into fWidth
            // - 0.1, and the 0.001 subtraction drops one bar on an exact fit. For example, fWidth
            // 1.2 at 300 gives int(3.666) = 3, and fWidth 1.3 gives int(3.999) = 3.
            var nDiameter = (int)((fWidth - 0.1f) / (0.001f * usHorzSteelInter) - 0.001f);
            if (nDiameter < 1)
                nDiameter = 1;
            // offset centres the bars in the width. With 3 bars at 300 on a 1.2 wall, (1.1 - 0.6)
            // / 2 = 0.25, so the outer bars sit at ±0.3.
            var offset = (fWidth - 0.1f - (nDiameter - 1) * 0.001f * usHorzSteelInter) / 2;
            // The first segment runs from the rightmost bar, fWidth/2 - 0.05 - offset, which
            // equals (nDiameter - 1) * spacing / 2, to the right wall end. This chain uses z0 =
            // -proportion rather than the cut height.
            x0 = fWidth / 2 - offset - 0.05f;
            y0 = fThickness / 2 + fLen0 + fHl + proportion;
            z0 = -proportion;
            x1 = fWidth / 2;
            y1 = y0;
            z1 = z0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0 + 6 * proportion, z0,
                x1, y1 + 6 * proportion, z1
            );
            // Each pass turns the previous left point into the right point and steps one spacing
            // left. In the 1.2 example the segments are 0.3..0.6, 0..0.3 and -0.3..0. With one bar
            // the loop is skipped and that bar is at 0.
            for (var i = 1; i < nDiameter; i++) {
                x1 = x0;
                x0 = 0.5f * (nDiameter - 1) * 0.001f * usHorzSteelInter - 0.001f * usHorzSteelInter * i;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0 + 6 * proportion, z0,
                    x1, y1 + 6 * proportion, z1
                );
            }
            // This closes the chain from the leftmost bar to the left wall end.
            x1 = x0;
            x0 = -fWidth / 2;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0 + 6 * proportion, z0,
                x1, y1 + 6 * proportion, z1
            );

            x0 = fWidth / 2 + proportion + 0.5f * TEleSteelWall.m_fLeftRightLen;
            y0 = -fThickness / 2;
            z0 = x;
            x1 = x0;
            y1 = fThickness / 2;
            z1 = z0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 + 5 * proportion + 0.5f * TEleSteelWall.m_fLeftRightLen, y0, z0,
                x1 + 5 * proportion + 0.5f * TEleSteelWall.m_fLeftRightLen, y1, z1
            );
            // The m_pTTs[1] tag goes half a spacing left of the rightmost bar plus 0.055, and
            // m_pTTs[0] goes one and a half spacings left. With spacing 300 and the outer bar at
            // 0.3, they land at 0.205 and -0.15.
            if (TEleSteelWall.m_pTTs[1] != null) {
                x0 = fWidth / 2 - 0.05f - offset - 0.0005f * usHorzSteelInter + 0.055f;
                y0 = -fThickness / 2 - 3 * proportion;
                AddATag(
                    tf0,
                    pView2,
                    TEleSteelWall.m_pTTs[1],
                    x0, y0, x, 800
                );
            }
            if (TEleSteelWall.m_pTTs[0] != null) {
                x0 = fWidth / 2 - 0.05f - offset - 0.0015f * usHorzSteelInter;
                y0 = -fThickness / 2 - 3 * proportion;
                AddATag(
                    tf0,
                    pView2,
                    TEleSteelWall.m_pTTs[0],
                    x0, y0, x, 800
                );
            }

            // ***** 完毕 *****
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Creates an independent tag on pEle in pView at a point given in instance coordinates and
        /// records iUseType on it. Returns null without creating anything when pView is null.
        /// </summary>
        public IndependentTag AddATag(
            Transform tf,
            View pView,
            Element pEle,
            float x,
            float y,
            float z,
            int iUseType
        ) {
            if (pView == null) 
                return null;
            double a = 0, b = 0, c = 0;
            // x and y are converted together and z on its own. tf then maps the point into the
            // model, and a null tf leaves it as converted.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref a, ref b);
            TGsGlobal.States.GraphGroup.UserToDevice(z, ref c);
            var tagLoc = new XYZ(a, b, c);
            if (tf != null) tagLoc = tf.OfPoint(tagLoc);
            // A use type of 800 selects a multi-category tag; every other value tags by category.
            var sStyle0 = TagMode.TM_ADDBY_CATEGORY;
            if (iUseType == 800) sStyle0 = TagMode.TM_ADDBY_MULTICATEGORY;
            var sStyle1 = TagOrientation.Horizontal;
            // The tag is created without a leader. Afterwards its LEADER_LINE parameter is set to
            // 1 when the tag exposes it.
            var pTag = IndependentTag.Create(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                pView.Id,
                new Reference(pEle),
                false,
                sStyle0,
                sStyle1,
                tagLoc
            );
            if(pTag != null) {
                Parameter pPara = pTag.get_Parameter(BuiltInParameter.LEADER_LINE);
                if (null != pPara) {
                    pPara.Set(1);
                }
            }
            // The stored use type is what ChangeMemberWorkDrawTagType reads back to choose a tag
            // family type.
            TGsGlobal.States.GraphGroup.SetEleUseType(
                pTag,
                iUseType
            );
            return pTag;
        }

        // 将构件工作图有变化的标注类型进行替换
        public void ChangeMemberWorkDrawTagType() {
            // Does nothing without an active document. Otherwise it retypes tags whose stored use
            // type is 800 or 810 but whose type differs from the matching tag family symbol.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null) {
                FilteredElementCollector pColl = new FilteredElementCollector(
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document
                );
                // The collector covers every IndependentTag in the document, not just the tags of
                // one view.
                pColl.OfClass(typeof(IndependentTag));
                var ret = pColl.ToElements();
                TLinkedList<ElementId> eleId0 = new TLinkedList<ElementId>();
                // lSymb0 is the target for use type 800 (multi-category tags) and lSymb1 is the
                // target for 810 (rebar tags).
                FamilySymbol lSymb0 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(
                    BuiltInCategory.OST_MultiCategoryTags,
                    "\\装配",
                    "GS-多类别类型名称标记",
                    null
                );
                TLinkedList<ElementId> eleId1 = new TLinkedList<ElementId>();
                FamilySymbol lSymb1 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(
                    BuiltInCategory.OST_RebarTags,
                    "\\装配",
                    "GS-钢筋编号",
                    null
                );
                foreach (var item in ret) {
                    IndependentTag pTag = (IndependentTag)item;
                    // Tags with any other use type are left untouched, including tags never
                    // stamped through SetEleUseType.
                    int iUseType = TGsGlobal.States.GraphGroup.GetEleUseType(item);
                    switch (iUseType) {
                        case 800:
                            if (pTag.GetTypeId() != lSymb0.Id) {
                                eleId0.AddLast(item.Id);
                            }
                            break;
                        case 810:
                            if (pTag.GetTypeId() != lSymb1.Id) {
                                eleId1.AddLast(item.Id);
                            }
                            break;
                    }
                }
                // IDs are gathered first and changed with one ChangeTypeId call per target type.
                // Each call is skipped when its list is empty.
                if(eleId0.Count > 0) {
                    Element.ChangeTypeId(
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        eleId0,
                        lSymb0.Id
                    );
                }
                if(eleId1.Count > 0) {
                    Element.ChangeTypeId(
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        eleId1,
                        lSymb1.Id
                    );
                }
                eleId0.Clear(); eleId0 = null;
                eleId1.Clear(); eleId1 = null;
            }
        }

        // 画墙体：预制墙体剖面图，作为绘图模板

        // Wall's Elevation View, as a 绘图模板

        // 说明：
        // 利用FormPartElevationView这个函数，加文字“主视图”。
        public void DrawWallTemplate(Element pEle) {
            // Builds the front elevation of the wall as a drawing template. It adds height and
            // width chains, a bar-spacing chain below the base, an overall length line and tags
            // for m_pMJ2s entries.
            FamilyInstance pFam = null;

            if (pEle.GetType() != typeof(FamilyInstance)) {
                return;
            }
            pFam = (FamilyInstance)pEle;
            float fWidth = 0, fHeight, fThickness;
            fWidth = fHeight = fThickness = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(
                pFam,
                ref fThickness,
                ref fWidth,
                ref fHeight
            ))
                return;
            float fLen0, fLen1, fLen2, fLenTh;
            float fHl, fHll, fHr;
            fHr = fHll = fHl = fLenTh = fLen2 = fLen1 = fLen0 = 0;
            bool bTwoSideFace = TGsGlobal.States.GraphGroup.GetPreOutWallSize(
                pFam,
                ref fLen0,
                ref fLen1,
                ref fLen2,
                ref fLenTh,
                ref fHl,
                ref fHll,
                ref fHr
            );
            string strMarkText = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strMarkText = "主视图";
            BoundingBoxXYZ bbZ1 = new BoundingBoxXYZ();
            Transform tf0 = pFam.GetTransform();
            Transform tf1 = Transform.Identity;
            // The box X axis reverses the instance X, its Y axis is the instance Z (so the view's
            // up is the wall height), and its Z axis is the instance Y (so depth runs across the
            // thickness).
            tf1.BasisX = new XYZ(-tf0.BasisX.X, -tf0.BasisX.Y, -tf0.BasisX.Z);
            tf1.BasisY = new XYZ(tf0.BasisZ.X, tf0.BasisZ.Y, tf0.BasisZ.Z);
            tf1.BasisZ = new XYZ(tf0.BasisY.X, tf0.BasisY.Y, tf0.BasisY.Z);
            float x = 0, y = 0, z = 0;
            // The box centre is at half of the wall height plus m_fUpLen. For example, height 2.8
            // with m_fUpLen 0.2 puts it at 1.5.
            float fCz = 0.5f * (fHeight + TEleSteelWall.m_fUpLen);
            double df = 0, u = 0, v = 0;
            UserToDevice(fCz, ref df);
            var min0 = new XYZ(u, v, df);
            if (tf0 != null) min0 = tf0.OfPoint(min0);
            tf1.Origin = min0;
            bbZ1.Transform = tf1;
            float fExt = TEleSteelWall.m_fUpLen;
            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float r = TEleSteelWall.m_fLeftRightLen;
            if (r < fLen1) r = fLen1;
            if (r < fLen2) r = fLen2;
            if (r < fHll) r = fHll;
            if (r < fHr) r = fHr;
            // Here df is reused as the half depth across the thickness, with no margin. v becomes
            // the half height, so the box reaches from 0.1 below the base to 0.1 above fHeight +
            // m_fUpLen.
            UserToDevice(
                fWidth / 2 + r + 5 * proportion,
                fThickness / 2 + fLen0 + fHl,
                ref u,
                ref df
            );
            UserToDevice(
                0.5f * (fHeight + fExt) + 5 * proportion,
                ref v
            );
            bbZ1.Min = new XYZ(-u, -v, -df);
            bbZ1.Max = new XYZ(u, v, df);
            View pView1 = TGsGlobal.States.GraphGroup.FormPartElevationView(
                "预制墙剖面图",
                strMarkText,
                bbZ1,
                true
            );
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView1;
            pView1.DisplayStyle = DisplayStyle.HLR;
            Parameter pPara1 = pView1.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (null != pPara1) {
                pPara1.Set("主视图");
            }

            SetSteelShowInView(
                pEle,
                pView1,
                false
            );
            // ***** 绘制标注 /////

            float x0, y0, z0, x1, y1, z1;

            // The left height chain sits outside the larger of m_fLeftRightLen and fHll.
            r = TEleSteelWall.m_fLeftRightLen;
            if (r < fHll) r = fHll;
            x0 = -(fWidth / 2 + proportion + r);
            y0 = 0;
            z0 = 0;
            x1 = x0;
            y1 = y0;
            z1 = fHeight;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 - 6 * proportion, y0, z0,
                x1 - 6 * proportion, y1, z1
                );
            // With two outer faces, a 0.035 segment below the base is added on the same line.
            if (bTwoSideFace) {
                z0 = -0.035f;
                z1 = 0;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0 - 6 * proportion, y0, z0,
                    x1 - 6 * proportion, y1, z1
                    );
            }
            // C and D are the right and left mark heights, each switching at its own threshold.
            // fHeight 2.75 gives C 0.55 and D 0.65, 2.6 gives both 0.55, and 2.9 gives both 0.65.
            float C, D;
            if (fHeight < 2.8f) C = 0.55f;
            else
                C = 0.65f;
            if (fHeight < 2.7f) D = 0.55f;
            else
                D = 0.65f;
            // F is 0.35, capped at a quarter of the width.
            float F = 0.35f;
            if (F > fWidth * 0.25f)
                F = fWidth * 0.25f;
            // The right chains sit outside the larger of m_fLeftRightLen and fHr. r keeps this
            // value for the later right-side chains.
            r = TEleSteelWall.m_fLeftRightLen;
            if (r < fHr) r = fHr;
            x0 = fWidth / 2 + proportion + r;
            y0 = 0;
            z0 = 0;
            x1 = x0;
            y1 = y0;
            z1 = C;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 + 6 * proportion, y0, z0,
                x1 + 6 * proportion, y1, z1
            );
            // This horizontal segment covers the last F of the width at height C, with its text
            // below.
            x0 = 0.5f * fWidth - F;
            y0 = 0;
            z0 = z1;
            x1 = 0.5f * fWidth;
            y1 = y0;
            z1 = z0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, 0, z0 - 6 * proportion,
                x1, 0, z1 - 6 * proportion
            );
            // The m_pMJ2s[0] tag sits 0.15 inward of that segment and 3 * proportion above C.
            if (TEleSteelWall.m_pMJ2s[0] != null) {
                x = 0.5f * fWidth - F - 0.15f;
                y = 0;
                z = C + 3 * proportion;
                AddATag(
                    tf0,
                    pView1,
                    TEleSteelWall.m_pMJ2s[0],
                    x, y, z, 800
                );
            }
            // The left side mirrors the right but at height D, with its text above the horizontal
            // segment. The vertical segment runs from the base to D at x = -fWidth/2 + F.
            x0 = -0.5f * fWidth;
            y0 = 0;
            z0 = D;
            x1 = -0.5f * fWidth + F;
            y1 = y0;
            z1 = z0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, 0, z0 + 6 * proportion,
                x1, 0, z1 + 6 * proportion
            );
            x0 = -0.5f * fWidth + F;
            y0 = 0;
            z0 = 0;
            x1 = x0;
            y1 = y0;
            z1 = D;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 - 6 * proportion, 0, z0,
                x1 - 6 * proportion, 0, z1
            );
            if (TEleSteelWall.m_pMJ2s[2] != null) {
                x = -0.5f * fWidth + F + 0.15f;
                y = 0;
                z = D + 3 * proportion;
                AddATag(
                    tf0,
                    pView1,
                    TEleSteelWall.m_pMJ2s[2],
                    x, y, z, 800
                );
            }

            // The right chain continues upward from C by a fixed 1.39. The result, C + 1.39,
            // becomes the height of the upper F segments on both sides.
            x0 = fWidth / 2 + proportion + r;
            x1 = x0;
            z0 = C;
            z1 = z0 + 1.39f;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 + 6 * proportion, y0, z0,
                x1 + 6 * proportion, y1, z1
            );
            x0 = 0.5f * fWidth - F;
            y0 = 0;
            z0 = z1;
            x1 = 0.5f * fWidth;
            y1 = y0;
            z1 = z0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, 0, z0 - 6 * proportion,
                x1, 0, z1 - 6 * proportion
            );
            x0 = -0.5f * fWidth;
            y0 = 0;
            z0 = z1;
            x1 = -0.5f * fWidth + F;
            y1 = y0;
            z1 = z0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, 0, z0 - 6 * proportion,
                x1, 0, z1 - 6 * proportion
            );
            // This vertical segment runs from C + 1.39 up to the wall top at x = -fWidth/2 + F.
            x0 = -0.5f * fWidth + F;
            y0 = 0;
            z0 = z1;
            x1 = x0;
            y1 = 0;
            z1 = fHeight;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 - 6 * proportion, 0, z0,
                x1 - 6 * proportion, 0, z1
            );
            // z0 still equals C + 1.39. The m_pMJ2s[1] tag goes right and [3] mirrored left, both
            // 3 * proportion below that height.
            if (TEleSteelWall.m_pMJ2s[1] != null) {
                x = 0.5f * fWidth - F - 0.15f;
                y = 0;
                z = z0 - 3 * proportion;
                AddATag(
                    tf0,
                    pView1,
                    TEleSteelWall.m_pMJ2s[1],
                    x, y, z, 800
                );
            }
            if (TEleSteelWall.m_pMJ2s[3] != null) {
                x = -(0.5f * fWidth - F - 0.15f);
                y = 0;
                z = z0 - 3 * proportion;
                AddATag(
                    tf0,
                    pView1,
                    TEleSteelWall.m_pMJ2s[3],
                    x, y, z, 800
                );
            }

            // This closes the right chain from C + 1.39 to fHeight, since z1 still holds fHeight.
            x0 = fWidth / 2 + proportion + r;
            x1 = x0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0 + 6 * proportion, y0, z0,
                x1 + 6 * proportion, y1, z1
            );

            // 画竖向钢筋
            short sTop0 = 300;
            // sTop0 is the bar spacing, defaulting to 300. Only the interval is taken from the
            // steel spec here, not the diameter.
            short sTop1 = 2;
            TCell pCell0, pCell1;
            pCell0 = pCell1 = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(
                TEleSteelWall.m_sVertSteel,
                ref pCell0,
                ref pCell1,
                ref sTop1
            )) {
                if (pCell0 != null) {
                    if (pCell0.GetCellType() == 9) {
                        pCell0.SizeToStates();
                        sTop0 = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                }
            }
            // The bar count and offset are computed exactly as in the bottom view.
            var nDiameter = (int)((fWidth - 0.1f) / (0.001f * sTop0) - 0.001f);
            if (nDiameter < 1)
                nDiameter = 1;
            var offset = (fWidth - 0.1f - (nDiameter - 1) * 0.001f * sTop0) / 2;
            // tx shifts marks by 0.055. The rightmost bar and interior bars at i = 2, 4, ... are
            // shifted right, while i = 1, 3, ... are not. For fWidth 1.2 at 300 the segments are
            // 0.355..0.6, 0..0.355, -0.245..0 and -0.6..-0.245.
            float tx = 0.055f;
            x0 = 0.5f * fWidth - offset - 0.05f + tx;
            y0 = 0;
            // The chain sits below the base, lowered by a further 0.035 with two outer faces, the
            // same depth as the extra left segment.
            if (bTwoSideFace) {
                z0 = -proportion - 0.035f;
            }
            else
                z0 = -proportion;
            x1 = 0.5f * fWidth;
            y1 = y0;
            z1 = z0;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0, z0 - 6 * proportion,
                x1, y1, z1 - 6 * proportion
            );
            // flag1 starts true, so i = 1 takes the unshifted branch, and the flag then
            // alternates.
            var flag1 = true;
            for(int i = 1; i < nDiameter; i++) {
                x1 = x0;
                x0 = 0.5f * (nDiameter - 1) * 0.001f * sTop0 - 0.001f * sTop0 * i;
                if (!flag1){
                    flag1 = true;
                    x0 += tx;
                    MarkInter(
                        tf0,
                        pEle,
                        x0, y0, z0,
                        x1, y1, z1,
                        x0, y0, z0 - 6 * proportion,
                        x1, y1, z1 - 6 * proportion
                    );
                }
                else {
                    MarkInter(
                        tf0,
                        pEle,
                        x0, y0, z0,
                        x1, y1, z1,
                        x0, y0, z0 - 6 * proportion,
                        x1, y1, z1 - 6 * proportion
                    );
                    flag1 = false;
                }
            }
            x1 = x0;
            x0 = -0.5f * fWidth;
            MarkInter(
                tf0,
                pEle,
                x0, y0, z0,
                x1, y1, z1,
                x0, y0, z0 - 6 * proportion,
                x1, y1, z1 - 6 * proportion
            );

            // The overall line is 4 * proportion below the bar chain. With two outer faces it runs
            // from the farther of fLen1 and fHll past the left end to the farther of fLen2 and fHr
            // past the right end; r restarts at 0 so m_fLeftRightLen does not count. Otherwise it
            // spans just the wall width.
            z0 -= 4 * proportion;
            z1 = z0;
            if(bTwoSideFace) {
                r = 0;
                if (r < fLen1) r = fLen1;
                if (r < fHll) r = fHll;
                x0 = -fWidth / 2 - r;
                r = 0;
                if (r < fLen2) r = fLen2;
                if (r < fHr) r = fHr;
                x1 = fWidth / 2 + r;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0, z0 - 6 * proportion,
                    x1, y1, z1 - 6 * proportion
                    );
            }
            else {
                x0 = -fWidth / 2;
                x1 = fWidth / 2;
                MarkInter(
                    tf0,
                    pEle,
                    x0, y0, z0,
                    x1, y1, z1,
                    x0, y0, z0 - 6 * proportion,
                    x1, y1, z1 - 6 * proportion
                    );
            }
            // Resetting m_pView ends annotation into this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
