/*
 * Builds two wireframe section views through a precast wall panel that has one opening: one cut
 * through the wall pier to the right of the opening, one through the pier to the left. Each view
 * is annotated with section marks, a chain of segments along the cut, and rebar tags. Each method
 * checks the element and reads the panel, outer-leaf and opening sizes. It reads bar diameters and
 * spacings through TransDensity or TransSteel, then SizeToStates, then the shared
 * TGsGlobal.WStates.Parameter fields, and snaps the cut height to the spacing grid. It then builds
 * a crop box in the instance's frame, creates the view, keeps it in the canvas's m_pView while
 * annotating, and clears that slot before returning true. Both methods set the canvas proportion
 * to 20, which fixes every annotation step at 0.02.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.ExtensibleStorage;

using System.Windows.Controls;

using PrivoNia;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 预制墙洞口X向剖面图(右)
        /// </summary>
        public bool DrawWallRightSectViewForOneHole(Element pEle, int iSectNo)
        {
            // The test compares the exact runtime type rather than using an is-check. A false
            // return here, or at any check before FormPartSectView, means no view was created.
            if (pEle.GetType() != typeof(FamilyInstance))
                return false;

            FamilyInstance pFam = (FamilyInstance)pEle;

            //获取预制墙宽高厚
            float w = 0, h = 0, thick = 0;
            // GetPreWallSize fills thickness, width and height in that argument order. A failed
            // read stops the method before anything is drawn.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pFam, ref thick, ref w, ref h))
                return false;

            //外层内叶墙的尺寸
            float outWallW1 = 0, outWallW2 = 0, outWallH1 = 0, outWallH2 = 0, outWallT1 = 0, outWallT2 = 0, outWallT3 = 0;

            // Of these outputs, only outWallW1 and outWallH2 are used below, to push the crop box
            // and the tags out past the outer leaf.
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFam,
                ref outWallW1, ref outWallW2, ref outWallT1, ref outWallH1, ref outWallH2, ref outWallT2, ref outWallT3);

            //洞口尺寸
            float holeY = 0, holeBottom = 0, holeDepth = 0, holeHeight = 0;
            // The code treats the opening as spanning x from -0.5w + holeY to -0.5w + holeY +
            // holeDepth, in a frame centred on the panel.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFam, ref holeY, ref holeBottom, ref holeDepth, ref holeHeight);

            // w - holeY - holeDepth is the width of the pier right of the opening, and no view is
            // made when it is under 0.44. Because of this return, the out_inH >= 0.44 test further
            // down always passes.
            if ((w - holeY - holeDepth) < 0.44f)
                return false;

            string name = "";
            // The proportion is set before offset is derived from it, so offset below is 0.001 *
            // 20 = 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            name = iSectNo.ToString();

            #region"构造真实视图类"

            BoundingBoxXYZ m_box = new BoundingBoxXYZ();
            // The view frame keeps the instance's X axis and negates Y and Z. Negating two axes
            // leaves the frame right-handed.
            Transform m_trff = pFam.GetTransform();
            Transform m_ttt = Transform.Identity;
            {
                m_ttt.BasisX = new XYZ(m_trff.BasisX.X, m_trff.BasisX.Y, m_trff.BasisX.Z);
                m_ttt.BasisZ = new XYZ(-m_trff.BasisZ.X, -m_trff.BasisZ.Y, -m_trff.BasisZ.Z);
                m_ttt.BasisY = new XYZ(-m_trff.BasisY.X, -m_trff.BasisY.Y, -m_trff.BasisY.Z);
            }

            #region"横筋"

            // steelType is passed by reference to every TransDensity call here, so a value written
            // by one lookup carries into the next.
            short steelType = 2;

            TCell pState;
            TCell pState2 = null;
            pState = null;

            // The defaults of 200 spacing and 8 diameter stay in force when the lookup fails or
            // returns a cell that is not type 9.
            short dst1 = 200;
            sbyte dst1_diam = 8;
            // The values are read from shared global parameter fields right after SizeToStates,
            // not from pState, so SizeToStates has to run first.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pState, ref pState2, ref steelType))
            {
                if (pState != null && pState.GetCellType() == 9)
                {
                    pState.SizeToStates();
                    dst1_diam = TGsGlobal.WStates.Parameter.Density.diameter;
                    dst1 = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte t = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Every use of this result multiplies it by 0.001 to bring it into the coordinate unit
            // of the other lengths.
            float dst1_dv = GetSteelDiam(dst1_diam, 3);

            #endregion

            #region"裁剪框范围"

            // This is the x midpoint between the opening's right edge and the panel's right edge
            // extended by m_fLeftRightLen. The two 0.5w terms cancel, leaving 0.5 *
            // (m_fLeftRightLen + holeY + holeDepth).
            float m_dMaxX = 0.5f * (0.5f * w + TEleSteelWall.m_fLeftRightLen - 0.5f * w + holeY + holeDepth);
            float m_dMinX = 0;

            // The trial cut height starts a quarter of the way up the opening and is snapped to
            // the spacing grid below.
            float m_dMaxY = holeBottom + holeHeight / 4.0f;

            // edgeLen is h - 0.655. normalLen counts whole spacings, and subtracting 0.001 turns
            // an exact multiple down by one: edgeLen 2.0 at spacing 200 gives 9, not 10.
            float edgeLen = h - 0.055f - 0.08f - 0.12f - 0.4f;
            int normalLen = (int)(edgeLen / (dst1 * 0.001f) - 0.001f);

            if (normalLen < 1)
                normalLen = 1;

            // bl is half of what is left after normalLen - 1 spacings. For h = 2.8 and dst1 = 200:
            // edgeLen 2.145, normalLen 10, bl = 0.5 * (2.145 - 1.8) = 0.1725.
            float bl = 0.5f * (edgeLen - dst1 * 0.001f * (normalLen - 1));

            // This is the number of spacings between the top band (0.055 + 2bl) and the trial
            // height, rounded to nearest. Continuing with holeBottom 0.9 and holeHeight 1.2, the
            // trial height is 1.2, and (2.8 - 1.2 - 0.345 - 0.055) / 0.2 gives 6.
            int sectSize = (int)((h - m_dMaxY - 2 * bl - 0.055f) / (0.001f * dst1) + 0.5f);

            if (sectSize < 1)
                sectSize = 1;

            // Below a spacing of 130 the count is truncated to an even number, so 7 becomes 6.
            if (dst1 < 130)
                sectSize = (int)(sectSize / 2) * 2;

            // The cut height is re-derived from the snapped count, measured down from the top. The
            // example gives 2.8 - (0.055 + 0.345 + 1.2) = 1.2.
            m_dMaxY = h - (0.055f + 2 * bl + sectSize * 0.001f * dst1);

            double xx = 0.0, yy = 0.0, zz = 0.0;
            // The local centre (x midpoint, y 0, snapped height) goes through UserToDevice, and
            // m_trff then places it in model space as the box origin.
            UserToDevice(m_dMaxX, m_dMinX, ref xx, ref yy);
            UserToDevice(m_dMaxY, ref zz);

            {
                XYZ pt = new XYZ(xx, yy, zz);
                if (m_trff != null)
                {
                    pt = m_trff.OfPoint(pt);
                }
                m_ttt.Origin = pt;
            }
            m_box.Transform = m_ttt;

            // With proportion 20, offset is 0.02. Adding 6 * offset puts a 0.12 margin on each
            // side of the box.
            float offset = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The half-extents are: in x, half the span from the opening's right edge to 0.5w +
            // m_fLeftRightLen; in y, half the thickness plus the outer-leaf sizes. Both get the
            // margin. Depth is ±0.06 about the cut.
            UserToDevice((0.5f * (w - holeY - holeDepth + TEleSteelWall.m_fLeftRightLen) + 6 * offset), (0.5f * thick + outWallW1 + outWallH2 + 6 * offset), ref xx, ref yy);
            UserToDevice(0.06f, ref zz);

            // The box is symmetric about the origin set above.
            m_box.Min = new XYZ(-xx, -yy, -zz);
            m_box.Max = new XYZ(xx, yy, zz);

            #endregion

            #endregion
            View pNewView;

            // The new view is held in the shared canvas slot while the marks and tags are added,
            // and that slot is cleared before returning.
            pNewView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", name, m_box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pNewView;
            pNewView.DisplayStyle = DisplayStyle.Wireframe;

            #region"参照标高"

            // This built-in parameter is looked up by raw id. When it exists, it is set to the
            // section number twice, so section 3 gives "3-3".
            Parameter pPara = pNewView.get_Parameter((BuiltInParameter)(-1005114));

            if (pPara != null)
            {
                pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            #endregion

            SetSteelShowInView(pEle, pNewView, false);

            #region"四个断面标识"
            #region"右边一个"

            // Each MarkInter call passes two (x, y, z) points and then the same pair moved 6 *
            // offset. Here the moved pair lies further right, and x is 0.5w + m_fLeftRightLen + 11
            // * offset, which is 0.22 past the extended edge.
            float d1, d2_1, d2_2, d3_1, d3_2, d4;

            // The mark sits ten annotation steps past the panel edge.
            d1 = 0.5f * w + offset + TEleSteelWall.m_fLeftRightLen + 10 * offset;
            d2_1 = -0.5f * thick;
            d2_2 = m_dMaxY;
            d3_1 = d1; d3_2 = 0.5f * thick;
            d4 = d2_2;

            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 + 6 * offset, d2_1, d2_2, d3_1 + 6 * offset, d3_2, d4, null);

            #endregion

            #region"左边一个"
            // The diameter stays 16 unless TransSteel yields a type-8 cell. pState is overwritten
            // by this lookup.
            sbyte hornnal_rStruct = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pState, true))
            {
                if (pState != null)
                {
                    pState.SizeToStates();

                    if (pState.GetCellType() == 8)
                    {
                        sbyte t = TGsGlobal.WStates.Parameter.Steel.type;
                        hornnal_rStruct = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            float sl_diam = GetSteelDiam(hornnal_rStruct, 3);

            float d = 0.055f; ;
            // d is the edge distance measured in from each face of the wall; the 0.055 assigned on
            // the line above never takes effect.
            d = TEleSteelWall.m_fDistToEdge;

            // These marks sit one offset inside the opening from its right edge, and their copies
            // move 6 * offset further toward the opening.
            d1 = -0.5f * w + holeY + holeDepth - offset;
            d2_1 = -0.5f * thick;
            d2_2 = m_dMaxY;
            d3_1 = d1;
            // The first line runs from the -y face to d in from it, less half of each bar
            // diameter. The next pair mirrors this from the +y face, so the middle of the
            // thickness gets no mark.
            d3_2 = -0.5f * thick + d - 0.5f * sl_diam * 0.001f - 0.5f * dst1_dv * 0.001f;
            d4 = d2_2;

            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 - 6 * offset, d2_1, d2_2, d3_1 - 6 * offset, d3_2, d4, null);

            d2_1 = 0.5f * thick - d + 0.5f * sl_diam * 0.001f + 0.5f * dst1_dv * 0.001f;
            d3_2 = 0.5f * thick;

            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 - 6 * offset, d2_1, d2_2, d3_1 - 6 * offset, d3_2, d4, null);
            #endregion

            #region"下边一个"
            // A single full-thickness mark at 5 * offset left of the opening's right edge.
            d1 = -0.5f * w + holeY + holeDepth - offset - 4 * offset;
            d2_1 = -0.5f * thick;
            d2_2 = m_dMaxY;
            d3_1 = d1;
            d3_2 = 0.5f * thick;
            d4 = d2_2;

            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 - 6 * offset, d2_1, d2_2, d3_1 - 6 * offset, d3_2, d4, null);
            #endregion

            #region"上边一个"
            // span defaults to 6. From the pull-bar spacing lookup, only the diameter is kept.
            sbyte span = 6;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref pState, ref pState2, ref steelType))
            {
                if (pState != null && pState.GetCellType() == 9)
                {
                    pState.SizeToStates();
                    span = TGsGlobal.WStates.Parameter.Density.diameter;
                    short t = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte st = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float span_diam = GetSteelDiam(span, 3);


            // These two diameters are fixed inputs, not looked up.
            float hornnal_rStruct_diam = GetSteelDiam(10, 3);
            float pull_rStruct_diam = GetSteelDiam(12, 3);

            // A pier 0.99 or wider switches the panel-end offset from the 10 diameter and the
            // spacing diameter to the 12 diameter and the span diameter.
            bool bPull = false;
            if ((w - holeY - holeDepth) >= 0.99f)
                bPull = true;

            // The vertical bar spacing, default 300, sets how far apart the vertical-bar tags are
            // placed.
            short stduMaxSpace = 300;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pState, ref pState2, ref steelType))
            {
                if (pState != null && pState.GetCellType() == 9)
                {
                    pState.SizeToStates();
                    sbyte diam = TGsGlobal.WStates.Parameter.Density.diameter;
                    stduMaxSpace = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            // The chain lines run along x, one offset outside the -y face at height -offset. Their
            // copies move a further 6 * offset in -y.
            d2_1 = -0.5f * thick - offset;
            d2_2 = -offset;
            d3_2 = d2_1;
            d4 = d2_2;

            float out_inH = w - holeY - holeDepth;

            if (out_inH >= 0.44f)
            {
                // The six segments below join end to end: from the opening's right edge, across
                // the pier to 0.5w, then out to 0.5w + m_fLeftRightLen. This first call draws that
                // outermost piece.
                d1 = 0.5f * w;
                d3_1 = 0.5f * w + TEleSteelWall.m_fLeftRightLen;

                MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                // The panel-end segment starts 0.03 in from the edge, moved back by half of each
                // diameter for the chosen case.
                if (!bPull)
                    d1 = 0.5f * w - 0.03f + 0.5f * hornnal_rStruct_diam * 0.001f + 0.5f * dst1_dv * 0.001f;
                else
                    d1 = 0.5f * w - 0.03f + 0.5f * pull_rStruct_diam * 0.001f + 0.5f * span_diam * 0.001f;

                d3_1 = 0.5f * w;

                MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                // start is 0.35 past the opening's right edge. With w 3, holeY 0.9 and holeDepth
                // 0.9, the edge is at 0.3 and start is 0.65.
                float start = -0.5f * w + holeY + holeDepth + 0.05f + 0.3f;

                // d3_1 takes the old d1 before d1 is replaced, so this segment ends exactly where
                // the panel-end segment begins. Reversing these two lines would break the chain.
                d3_1 = d1;
                d1 = start + 0.5f * sl_diam * 0.001f + 0.5f * dst1_dv * 0.001f;

                MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                d1 = -0.5f * w + holeY + holeDepth;
                // This piece runs from the opening's edge to 0.05 past it, less half of each
                // diameter.
                d3_1 = -0.5f * w + holeY + holeDepth + 0.05f - 0.5f * sl_diam * 0.001f - 0.5f * dst1_dv * 0.001f;

                MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                // The next piece ends 0.2 past the edge plus half the diameters. The one after
                // adds 0.15, reaching start plus half the diameters, where the segment from start
                // begins.
                d1 = d3_1;
                d3_1 = -0.5f * w + holeY + holeDepth + 0.05f + 0.15f + 0.5f * sl_diam * 0.001f + 0.5f * dst1_dv * 0.001f;

                MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                d1 = d3_1;
                d3_1 = d1 + 0.15f;

                MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);


                float ab, ac, ad;

                // Each tag is added only when its slot in the shared steel array is filled. Every
                // tag sits past the outer leaf, at y = 0.5 thick + outWallW1 + outWallH2 + 4 *
                // offset, and at the snapped cut height.
                if (TEleSteelWall.m_pAColDensitySteels[15] != null)
                {
                    ab = 0.5f * w - 0.03f + 0.008F;
                    ac = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                    ad = m_dMaxY;
                 
                    AddATag(m_trff, pNewView, TEleSteelWall.m_pAColDensitySteels[15], ab, ac, ad, 810);
                }

                if (TEleSteelWall.m_pPullSteels[11] != null)
                {
                    ab = 0.5f * w - 0.03f + 0.008F;
                    ac = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                    ad = m_dMaxY;

                    AddATag(m_trff, pNewView, TEleSteelWall.m_pPullSteels[11], ab, ac, ad, 810);
                }

                if (TEleSteelWall.m_pAColDensitySteels[14] != null)
                {
                    ab = -0.5f * w + holeY + holeDepth + 0.05f + 0.15f + 0.012F;
                    ac = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                    ad = m_dMaxY;

                    AddATag(m_trff, pNewView, TEleSteelWall.m_pAColDensitySteels[14], ab, ac, ad, 810);
                }

                // Two vertical-bar tags step one and two spacings past start. If less than 0.07 of
                // pier would remain beyond those spacings and the 0.38 of fixed offsets, the tag
                // is clamped to start + out_inH - 0.42.
                int tag_span = 0;
                float pos;

                {
                    // With out_inH 1.2 and spacing 300: 1.2 - 0.38 - 0.3 = 0.52, so the tag goes
                    // at start + 0.3. With out_inH 0.6 the result is -0.08, so the tag clamps to
                    // start + 0.18.
                    if ((out_inH - 0.03f - 0.05f - 0.3f - 0.001f * stduMaxSpace * (tag_span+1)) < 0.07f)
                        pos = start + (out_inH - 0.05f - 0.3f - 0.07f);
                    else
                        pos = start + 0.001f * stduMaxSpace * (tag_span+1);

                    if (TEleSteelWall.m_pVertSteels[10] != null)
                    {
                        ab = pos;
                        ac = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                        ad = m_dMaxY;

                        AddATag(m_trff, pNewView, TEleSteelWall.m_pVertSteels[10], ab, ac, ad, 810);
                    }
                }

                {
                    // The same rule applies two spacings out. When both tags clamp, they land on
                    // the same spot.
                    tag_span = 1;
                    if ((out_inH - 0.03f - 0.05f - 0.3f - 0.001f * stduMaxSpace * (tag_span+1)) < 0.07f)
                        pos = start + (out_inH - 0.05f - 0.3f - 0.07f);
                    else
                        pos = start + 0.001f * stduMaxSpace * (tag_span+1);

                    if (TEleSteelWall.m_pVertSteels[11] != null)
                    {
                        ab = pos;
                        ac = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                        ad = m_dMaxY;

                        AddATag(m_trff, pNewView, TEleSteelWall.m_pVertSteels[11], ab, ac, ad, 810);
                    }
                }
                
                if (TEleSteelWall.m_pAColDensitySteels[11] != null)
                {
                    ab = -0.5f * w + holeY + holeDepth + 0.05f + 0.15f + 0.15f;
                    
                    // Starting 0.35 past the opening edge, the tag moves 0.03 right when holeY is
                    // over 0.55 and 0.03 left otherwise.
                    if (holeY > 0.55f)
                        ab = ab + 0.03f;
                    else
                        ab = ab - 0.03f;
                    
                    ac = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                    ad = m_dMaxY;

                    AddATag(m_trff, pNewView, TEleSteelWall.m_pAColDensitySteels[11], ab, ac, ad, 810);
                }

                if (TEleSteelWall.m_pHornSteels[10] != null)
                {
                    // This uses the same position and holeY rule as the tag above, so these two
                    // tags share one place.
                    ab = -0.5f * w + holeY + holeDepth + 0.05f + 0.15f + 0.15f;

                    if (holeY > 0.55f)
                        ab = ab + 0.03f;
                    else
                        ab = ab - 0.03f;

                    ac = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                    ad = m_dMaxY;

                    AddATag(m_trff, pNewView, TEleSteelWall.m_pHornSteels[10], ab, ac, ad, 810);
                }
            }
            #endregion

            #endregion

            // The shared canvas slot is released before reporting success.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }

        /// <summary>
		/// 预制墙X向左侧剖面图(A类主体连接筋范围内)
		/// </summary>
                    public bool DrawWallLeftAColDensitySectViewForOneHole(Element pEle, int iSectNo)
                    {
                        // The entry checks match the right-hand view, up to the pier test.
                        if (pEle.GetType() != typeof(FamilyInstance))
                            return false;

                        FamilyInstance pFam = (FamilyInstance)pEle;

                        //获取预制墙宽高厚
                        float w = 0, h = 0, thick = 0;
                        if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pFam, ref thick, ref w, ref h))
                            return false;

                        //外层内叶墙的尺寸
                        float outWallW1 = 0, outWallW2 = 0, outWallH1 = 0, outWallH2 = 0, outWallT1 = 0, outWallT2 = 0, outWallT3 = 0;
                        TGsGlobal.States.GraphGroup.GetPreOutWallSize(pFam,
                            ref outWallW1, ref outWallW2, ref outWallT1, ref outWallH1, ref outWallH2, ref outWallT2, ref outWallT3);

                        //洞口尺寸
                        float holeY = 0, holeBottom = 0, holeDepth = 0, holeHeight = 0;
                        TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFam, ref holeY, ref holeBottom, ref holeDepth, ref holeHeight);

                        // Here the pier left of the opening, holeY wide, must be at least 0.44.
                        // This return also makes the later holeY >= 0.44 test always pass.
                        if (holeY < 0.44f)
                            return false;

                        //类型
                        short t = 2;

                        TCell pState;
                        TCell pState2 = null;
                        pState = null;

                        short dst1 = 200;
                        sbyte dst1_diam = 8;
                        if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pState, ref pState2, ref t))
                        {
                            if (pState != null && pState.GetCellType() == 9)
                            {
                                pState.SizeToStates();
                                dst1_diam = TGsGlobal.WStates.Parameter.Density.diameter;
                                dst1 = TGsGlobal.WStates.Parameter.Density.interval;
                                sbyte s = TGsGlobal.WStates.Parameter.Density.type;
                            }
                        }
                        float dst1_dv = GetSteelDiam(dst1_diam, 3);

                        // This view is drawn only for spacings under 130, so the even rounding
                        // further down always applies.
                        if (dst1 >= 130)
                            return false;

                        string name = "";

                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
                        name = iSectNo.ToString();

                    #region"构造真实视图类"

                        BoundingBoxXYZ m_box = new BoundingBoxXYZ();
                        Transform m_trff = pFam.GetTransform();
                        Transform m_ttt = Transform.Identity;
                        {
                            m_ttt.BasisX = new XYZ(m_trff.BasisX.X, m_trff.BasisX.Y, m_trff.BasisX.Z);
                            m_ttt.BasisZ = new XYZ(-m_trff.BasisZ.X, -m_trff.BasisZ.Y, -m_trff.BasisZ.Z);
                            m_ttt.BasisY = new XYZ(-m_trff.BasisY.X, -m_trff.BasisY.Y, -m_trff.BasisY.Z);
                        }

    #region"裁剪框范围"

                        // This is the x midpoint between -0.5w - m_fLeftRightLen and the opening's
                        // left edge at -0.5w + holeY, which lies on the panel's left half.
                        float m_dMaxX = 0.5f * (-0.5f * w - TEleSteelWall.m_fLeftRightLen - 0.5f * w + holeY);
                        float m_dMinX = 0;

                        // Here the trial height starts at mid-opening, not a quarter of the way
                        // up.
                        float m_dMaxY = holeBottom + holeHeight / 2.0f;

                        float edgeLen = h - 0.055f - 0.08f - 0.12f - 0.4f;
                        int normalLen = (int)(edgeLen / (dst1 * 0.001f) - 0.001f);

                        if (normalLen < 1)
                            normalLen = 1;

                        float hoop_bl = 0.5f * (edgeLen - dst1 * 0.001f * (normalLen - 1));

                        int sectSize = (int)((h - m_dMaxY - 2 * hoop_bl - 0.055f) / (0.001f * dst1) + 0.5f);

                        if (sectSize < 1)
                            sectSize = 1;

                        if (dst1 < 130)
                            sectSize = (int)(sectSize / 2) * 2;

                        // The count is made even and then reduced by one, so it is always odd
                        // here. For h 2.8, dst1 100, holeBottom 0.9 and holeHeight 1.2: normalLen
                        // 21, hoop_bl 0.0725, raw count about 11, even 10, then 9. The cut height
                        // becomes 2.8 - (0.055 + 0.145 + 0.9) = 1.7.
                        sectSize = sectSize - 1;

                        m_dMaxY = h - (0.055f + 2 * hoop_bl + sectSize * 0.001f * dst1);

                        double xx = 0.0, yy = 0.0, zz = 0.0;
                        UserToDevice(m_dMaxX, m_dMinX, ref xx, ref yy);
                        UserToDevice(m_dMaxY, ref zz);

                        {
                            XYZ pt = new XYZ(xx, yy, zz);
                            if (m_trff != null)
                            {
                                pt = m_trff.OfPoint(pt);
                            }
                            m_ttt.Origin = pt;
                        }
                        m_box.Transform = m_ttt;

                        float offset = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        // The x half-extent covers half of holeY + m_fLeftRightLen, from the
                        // extended left end to the opening's left edge, plus the margin.
                        UserToDevice((0.5f * (holeY + TEleSteelWall.m_fLeftRightLen) + 6 * offset), (0.5f * thick + outWallW1 + outWallH2 + 6 * offset), ref xx, ref yy);
                        UserToDevice(0.06f, ref zz);

                        m_box.Min = new XYZ(-xx, -yy, -zz);
                        m_box.Max = new XYZ(xx, yy, zz);

    #endregion

    #endregion

                        View pNewView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", name, m_box);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pNewView;
                        pNewView.DisplayStyle = DisplayStyle.Wireframe;

    #region"参照标高"

                        Parameter pPara = pNewView.get_Parameter((BuiltInParameter)(-1005114));
                        if (pPara != null)
                        {
                            pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
                        }

    #endregion

                        SetSteelShowInView(pEle, pNewView, false);

    #region"四个断面标识"
    #region"右边一个"

                        float d1, d2_1, d2_2, d3_1, d3_2, d4;

                        // The right-hand mark sits where it does in the other view, at 0.5w +
                        // m_fLeftRightLen + 11 * offset.
                        d1 = 0.5f * w + offset + TEleSteelWall.m_fLeftRightLen + 10 * offset;
                        d2_1 = -0.5f * thick;
                        d2_2 = m_dMaxY;
                        d3_1 = d1; d3_2 = 0.5f * thick;
                        d4 = d2_2;

                        MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 + 6 * offset, d2_1, d2_2, d3_1 + 6 * offset, d3_2, d4, null);

    #endregion

    #region"左边一个"

                        sbyte hornnal_rStruct = 16;
                        if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pState, true))
                        {
                            if (pState != null)
                            {
                                pState.SizeToStates();

                                if (pState.GetCellType() == 8)
                                {
                                    sbyte s = TGsGlobal.WStates.Parameter.Steel.type;
                                    hornnal_rStruct = TGsGlobal.WStates.Parameter.Steel.diameter;
                                }
                            }
                        }
                        float sl_diam = GetSteelDiam(hornnal_rStruct, 3);

                        float d = 0.055f; ;
                        d = TEleSteelWall.m_fDistToEdge;

                        // These marks sit one offset inside the opening from its left edge, and
                        // their copies move 6 * offset further right.
                        d1 = -0.5f * w + holeY + offset;
                        d2_1 = -0.5f * thick;
                        d2_2 = m_dMaxY;
                        d3_1 = d1;
                        d3_2 = -0.5f * thick + d - 0.5f * sl_diam * 0.001f - 0.5f * dst1_dv * 0.001f;
                        d4 = d2_2;

                        MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 + 6 * offset, d2_1, d2_2, d3_1 + 6 * offset, d3_2, d4, null);

                        d2_1 = 0.5f * thick - d + 0.5f * sl_diam * 0.001f + 0.5f * dst1_dv * 0.001f;
                        d3_2 = 0.5f * thick;

                        MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 + 6 * offset, d2_1, d2_2, d3_1 + 6 * offset, d3_2, d4, null);
    #endregion

    #region"下边一个"

                        // A single full-thickness mark at 5 * offset in from the opening's left
                        // edge.
                        d1 = -0.5f * w + holeY + offset + 4 * offset;
                        d2_1 = -0.5f * thick;
                        d2_2 = m_dMaxY;
                        d3_1 = d1;
                        d3_2 = 0.5f * thick;
                        d4 = d2_2;

                        MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1 + 6 * offset, d2_1, d2_2, d3_1 + 6 * offset, d3_2, d4, null);

    #endregion
    #region"上边一个"

                        sbyte span = 6;
                        if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref pState, ref pState2, ref t))
                        {
                            if (pState != null && pState.GetCellType() == 9)
                            {
                                pState.SizeToStates();
                                span = TGsGlobal.WStates.Parameter.Density.diameter;
                                short s = TGsGlobal.WStates.Parameter.Density.interval;
                                sbyte c = TGsGlobal.WStates.Parameter.Density.type;
                            }
                        }
                        float span_diam = GetSteelDiam(span, 3);


                        // This diameter is fixed rather than looked up.
                        float hornnal_rStruct_diam = GetSteelDiam(10, 3);

                        d2_1 = -0.5f * thick - offset;
                        d2_2 = -offset;
                        d3_2 = d2_1;
                        d4 = d2_2;

                        // The chain runs from -0.5w to the opening's left edge. The first piece
                        // ends 0.35 short of the edge, less half of each diameter, and the three
                        // pieces after it fill the rest.
                        if (holeY >= 0.44f)
                        {
                            d1 = -0.5f * w;
                            d3_1 = -0.5f * w + holeY - 0.05f - 0.3f - 0.5f * sl_diam * 0.001f - 0.5f * dst1_dv * 0.001f;

                            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                            d3_1 = -0.5f * w + holeY;
                            // This piece starts 0.05 short of the edge, plus half the diameters,
                            // and ends at the edge itself.
                            d1 = -0.5f * w + holeY - 0.05f + 0.5f * sl_diam * 0.001f + 0.5f * dst1_dv * 0.001f;

                            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                            // d3_1 copies the old d1 before d1 is replaced, so each piece starts
                            // where the last one ended. The final piece reaches 0.35 short of the
                            // edge, meeting the first.
                            d3_1 = d1;
                            d1 = -0.5f * w + holeY - 0.05f - 0.15f - 0.5f * sl_diam * 0.001f - 0.5f * dst1_dv * 0.001f;

                            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                            d3_1 = d1;
                            d1 = d3_1 - 0.15f;

                            MarkInter(m_trff, pEle, d1, d2_1, d2_2, d3_1, d3_2, d4, d1, d2_1 - 6 * offset, d2_2, d3_1, d3_2 - 6 * offset, d4, null);

                            // A single tag 0.275 short of the opening's left edge, past the outer
                            // leaf, at the cut height.
                            if (TEleSteelWall.m_pAColDensitySteels[0] != null)
                            {
                                float x = -0.5f * w + holeY - 0.05f - 0.15f - 0.075f;
                                float y = 0.5f * thick + outWallW1 + outWallH2 + 4 * offset;
                                float z = m_dMaxY;

                                AddATag(m_trff, pNewView, TEleSteelWall.m_pAColDensitySteels[0], x, y, z, 810);
                            }
                        }

    #endregion

    #endregion

                        // The shared canvas slot is released before reporting success.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
                        return true;
                    }
                }
            }
