/*
 * Places the reinforcement for the left edge column zone of a precast wall instance, creating
 * Revit rebar and coupler instances in the active document. DrawWallLeftSteel first reads the wall
 * size and the coupler family types. It then turns the text specs held in TEleSteelWall into bar
 * types and sizes: each parsed cell goes through SizeToStates and is read back from
 * TGsGlobal.WStates.Parameter. The column length picks a two-bar or a three-bar layout, and
 * nothing is drawn below 0.440. Vertical bars come first, then stirrup and tie levels from the top
 * down, then fixed rows near the base. Selected elements are kept in TEleSteelWall's static
 * arrays.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;

namespace PrivoNia
{
    /// <summary>
    /// CAD图元类
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 绘制左侧钢柱
        /// </summary>
        /// <param name="pEle">参考构件</param>
        /// <param name="fDL1">左柱长</param>
        /// <param name="fDH1">左柱距顶端高度</param>
        /// <param name="fH1">左柱高</param>
        /// <param name="fHoleTopH">洞口顶高</param>
        /// <param name="pWallLateralFace">边缘族面</param>
        public void DrawWallLeftSteel(Element pEle, float fDL1, float fDH1, float fH1, float fHoleTopH, Face pWallLateralFace, bool bMirror, bool bAnotherWallBranch)
        {
            // The cast throws InvalidCastException when pEle is not a FamilyInstance. The instance
            // supplies the transform and the Mirrored flag that every placement below depends on.
            FamilyInstance fi = (FamilyInstance)pEle;
            float fWallW = 0;
            float fWallThick, fWallH;
            // All three sizes start at zero and are filled through ref by GetPreWallSize. fWallW
            // sets the across-wall y offsets, fWallThick sets the x origin of the column zone, and
            // fWallH sets every bar top and stirrup height.
            fWallH = fWallThick = fWallW = 0.0f;
            // Stops before anything is drawn when the wall size cannot be read, so a failed lookup
            // leaves the model untouched.
            if (TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref fWallW, ref fWallThick, ref fWallH) == false)
            {
                return;
            }

            FamilySymbol fs = null;
            // A coupler family is looked up only when a type name is configured. With no name, fs
            // stays null and every coupler placement below is skipped, while the bars are still
            // drawn.
            if (TEleSteelWall.m_bSocketName1 != null && TEleSteelWall.m_bSocketName1.Length > 0)
            {
                fs = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bSocketFamilyName1, TEleSteelWall.m_bSocketName1);
            }

            FamilySymbol fs2 = null;
            // fs2 is the coupler placed on the opposite face. It is looked up on its own, so one
            // face can get couplers while the other does not.
            if (TEleSteelWall.m_bSocketName2 != null && TEleSteelWall.m_bSocketName2.Length > 0)
            {
                fs2 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bSocketFamilyName2, TEleSteelWall.m_bSocketName2);
            }

            Rebar rb;
            int n;
            float x, y, z, x1, y1, z1;
            FamilyInstance ti;

            // Every point below is given in the instance's local frame and handed with t to the
            // drawing helpers. x locates bars along the column length fDL1, y across the width
            // fWallW, and z up the height fWallH.
            Transform t = fi.GetTransform();

            //墙边到柱边的距离
            float dis_to_edge = 0.055f;
            // The configured edge distance overrides the 0.055 default above, so that default
            // never reaches the geometry.
            dis_to_edge = TEleSteelWall.m_fDistToEdge;
            XYZ xt;
            float xml = -0.055f;
            // In a mirrored instance the local X axis is flipped, and the coupler offset xml
            // changes sign with it. This keeps couplers on the same physical side of the bar.
            if (!fi.Mirrored)
            {
                xt = t.BasisX;
            }
            else
            {
                xt = -t.BasisX;
                xml = 0.055f;
            }

            // rbs is shared by every straight bar below and is also handed to each tie helper
            // call.
            RebarShape rbs = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");//直筋
            // length_dir is only passed by ref into the TransDensity calls and is not read
            // anywhere else in this method.
            short length_dir = 2; //纵筋长度方向沿外墙
            TCell tc;
            TCell tc_parent = null;
            tc = null;
            sbyte st_sgend = 16;
            sbyte ty_sgend = 3; //纵筋
            // Defaults of diameter 16 and type 3 for the column bars apply unless the configured
            // text parses to a cell of type 8. Only then are the parsed type and diameter taken
            // from the shared state.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref tc, true) && tc != null)
            {
                // The type and diameter below are read from TGsGlobal.WStates.Parameter.Steel
                // after SizeToStates, so this call has to stay ahead of those reads.
                tc.SizeToStates();
                if (tc.GetCellType() == 8)
                {
                    ty_sgend = TGsGlobal.WStates.Parameter.Steel.type;
                    st_sgend = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }

            // f1 is the column bar size that appears in most y offsets, stirrup spans and widths.
            // fm1 is a fixed size-10 reference used for the mid-wall bars. Both are scaled by
            // 0.001 wherever they meet wall dimensions.
            float f1 = GetSteelDiam(st_sgend, 3);
            float fm1 = GetSteelDiam(10, 3);
            // xl_left stands in for a bar diameter in the widened bottom stirrup. It sets that
            // stirrup's width and feeds hornl and x12L2.
            float xl_left = 0.04f;
            float xh_left;
            // The coupler seat height xh_left steps with bar diameter: up to 12 gives 0.144, up to
            // 14 gives 0.159, and anything larger gives 0.174. The bar starts below this height by
            // 1.5 diameters.
            if (st_sgend <= 12)
            {
                xh_left = 0.144f;
            }
            else if (st_sgend <= 14)
            {
                xh_left = 0.159f;
            }
            else
            {
                xh_left = 0.174f;
            }
            // rbt1 carries the parsed column bar type and size for the six column bars. rbt2 keeps
            // the same type at size 10 and serves the mid-wall 2Zb bars and the default companion
            // bar type vr1.
            RebarBarType rbt1 = GetRebarBarType(ty_sgend, st_sgend); //纵筋
            RebarBarType rbt2 = GetRebarBarType(ty_sgend, 10);

            // These are the stirrup defaults: spacing 200, size 8, type 3. d sets the vertical
            // pitch of the stirrup levels and the tie-interval count, and rbt3 built from these
            // values draws the loop stirrups and most ties.
            short d = 200;
            sbyte st = 8;
            sbyte ty = 3; //箍筋
            // Stirrup, horizontal and tie settings each keep their defaults unless the text parses
            // to a cell of type 9. Every TransDensity call reuses tc, so the type check must stay
            // in each condition.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref tc, ref tc_parent, ref length_dir) && tc != null && tc.GetCellType() == 9)
            {
                // Each block reads the shared Density values right after its own SizeToStates,
                // before the next spec is parsed into the same state.
                tc.SizeToStates();
                st = TGsGlobal.WStates.Parameter.Density.diameter;
                d = TGsGlobal.WStates.Parameter.Density.interval;
                ty = TGsGlobal.WStates.Parameter.Density.type;
            }

            // f2 is the stirrup diameter. It adds half a diameter to each end of every stirrup
            // span and a full diameter to every stirrup width.
            float f2 = GetSteelDiam(st, 3);
            RebarBarType rbt3 = GetRebarBarType(ty, st); //拉勾

            // These are the horizontal bar settings. rbt4 from these values draws the fixed
            // stirrup rows under the level loop, and f3 is one of the sizes given to the mid-wall
            // ties in those rows.
            short d2 = 200;
            sbyte st2 = 8;
            sbyte ty2 = 3; //水平
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref tc, ref tc_parent, ref length_dir) && tc != null && tc.GetCellType() == 9)
            {
                tc.SizeToStates();
                st2 = TGsGlobal.WStates.Parameter.Density.diameter;
                d2 = TGsGlobal.WStates.Parameter.Density.interval;
                ty2 = TGsGlobal.WStates.Parameter.Density.type;
            }

            float f3 = GetSteelDiam(st2, 3);
            RebarBarType rbt4 = GetRebarBarType(ty2, st2);

            sbyte st3 = 6;
            sbyte ty3 = 3; //拉钩
            // Only diameter and type are read here. The tie spacing is not taken from the
            // configuration.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref tc, ref tc_parent, ref length_dir) && tc != null && tc.GetCellType() == 9)
            {
                tc.SizeToStates();
                st3 = TGsGlobal.WStates.Parameter.Density.diameter;
                ty3 = TGsGlobal.WStates.Parameter.Density.type;
            }

            // f4 and rbt5 give the tie size and type for the mid-wall 2Lb/3Lb ties inside the loop
            // and for most max-interval tie rows.
            float f4 = GetSteelDiam(st3, 3);
            RebarBarType rbt5 = GetRebarBarType(ty3, st3); //拉钩

            // These are the spaced vertical bar defaults: spacing 300 and size 16. vd sets the
            // step between the spaced bars further down, and it is passed to every max-interval
            // tie call.
            short vd = 300;
            sbyte vst = 16;
            sbyte vty = 3; //竖向筋
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref tc, ref tc_parent, ref length_dir) && tc != null && tc.GetCellType() == 9)
            {
                tc.SizeToStates();
                vst = TGsGlobal.WStates.Parameter.Density.diameter;
                vd = TGsGlobal.WStates.Parameter.Density.interval;
                vty = TGsGlobal.WStates.Parameter.Density.type;
            }

            // vf is the threaded spaced bar's diameter. It is used only to shift those bars so
            // that their outer edge meets the column bars' outer edge.
            float vf = GetSteelDiam(vst, 3);

            // vr1 and vf1 describe the plain companion bar drawn on the opposite face beside each
            // threaded spaced bar. They stay at size 10 in the short layout and switch to size 6
            // in the long one.
            RebarBarType vr1 = rbt2;
            float vf1 = fm1;
            bool bLeft3Steel = false;
            string sz, sz1;
            // Columns up to 1.01 long use the two-bar layout, with marks 2Za and 2Zb. The spaced
            // vertical bars are then forced to 300 spacing and to the column bar's own type and
            // diameter.
            if (fDL1 <= 1.01f)
            {
                vd = 300;
                vst = st_sgend;
                vf = GetSteelDiam(vst, 3);
                vty = ty_sgend;
                sz = "2Za";
                sz1 = "2Zb";
            }
            else
            {
                // In the long layout, the spaced bars keep their parsed spacing and size, and
                // their companions drop to size 6. The horizontal settings are overwritten by the
                // stirrup settings.
                vr1 = GetRebarBarType(vty, 6); //竖向筋
                vf1 = GetSteelDiam(6, 3);
                bLeft3Steel = true;

                // Only f3 is recomputed from the copied values. rbt4 was already fetched from the
                // horizontal settings above and keeps that type. d2 now equals d, which is what
                // the three-bar loop adds to its tie interval.
                st2 = st;
                d2 = d;
                ty2 = ty;
                f3 = GetSteelDiam(st2, 3);
                sz = "3a";
                sz1 = "3b";
            }
            // vr2 is the threaded spaced bar type. In the short layout, vty and vst were set to
            // the column bar's type and size, so vr2 matches rbt1.
            RebarBarType vr2 = GetRebarBarType(vty, vst);

            // Columns shorter than 0.440 get no reinforcement at all, because the whole drawing
            // sits inside this check.
            if (!(fDL1 < 0.440f))
            {
                //距离左边200
                n = (int)((fDL1 - 0.03f - 0.05f - 0.3f) / (0.001f * vd) + 0.001f);

                bool bloop;
                // x0 is the first column bar, 0.35 inside the column end at -0.5·fWallThick +
                // fDL1. The other two column bars sit 0.15 and 0.3 beyond it, so the outermost
                // lies 0.05 inside that end. Spaced bars step from x0 toward -0.5·fWallThick.
                float x0 = -0.5f * fWallThick + fDL1 - 0.05f - 0.3f;
                bloop = true;
                // chaiDia, 1.5 bar diameters, is both the threaded length written to each bar and
                // the drop of the bar start below xh_left. For size 16 it is 0.024.
                float chaiDia = 1.5f * vst * 0.001f;    //车丝长度
                // n counts the spaced bars: fDL1 minus 0.03, 0.05 and 0.3, divided by the spacing
                // and truncated, with 0.001 added to absorb float error. For fDL1 = 1.5 and vd =
                // 300, 1.12 / 0.3 = 3.73 gives 3 bars. For fDL1 = 0.6 the result is 0.22 / 0.3,
                // which truncates to 0, so no spaced bars are drawn. n is also passed to every
                // max-interval tie call.
                for (int i = 0; i < n; i++)
                {
                    //距离左边200,后面等间距200
                    if (fDL1 - 0.03f - 0.05f - 0.3f - 0.001f * vd * (i + 1) < 0.070f)
                    {
                        // When less than 0.07 would remain past the next step, the bar is clamped
                        // to x = -0.5·fWallThick + 0.07. For fDL1 = 1.3 and vd = 300, i = 2 leaves
                        // 0.92 - 0.9 = 0.02, so the third bar goes to x0 - 0.88 rather than x0 -
                        // 0.9.
                        x = x0 - (fDL1 - 0.05f - 0.3f - 0.070f);
                    }
                    else
                    {
                        x = x0 - 0.001f * vd * (i + 1);
                    }
                    // x1 = x keeps every bar vertical, so only z differs between its two end
                    // points.
                    x1 = x;
                    // bloop alternates the bars between the two wall faces. The first bar (i = 0)
                    // goes on the +y side, because bloop starts true.
                    if (bloop == false)
                    {
                        //墙的左边
                        y = -0.5f * fWallW + dis_to_edge - 0.5f * f1 * 0.001f + 0.5f * vf * 0.001f;
                        // The y offset is flipped for mirrored instances so that the bars stay on
                        // the same physical face.
                        if (fi.Mirrored)
                        {
                            y = -y;
                        }
                        // The start equals xh_left - chaiDia, so the threaded end begins 1.5
                        // diameters below the coupler seat. With a size-16 bar, that is 0.174 -
                        // 0.024 = 0.150.
                        z = xh_left - 1.5f * vst * 0.001f;
                        y1 = y;
                        // Threaded bars run from the coupler seat up past the wall top by
                        // m_fUpLen. Their length marks record the threaded length (1.5 diameters)
                        // and that projection.
                        z1 = fWallH + TEleSteelWall.m_fUpLen;
                        // The threaded bar uses vr2 and mark sz. Its centre is pulled in by half
                        // f1 and pushed back by half vf, so its outer edge lies on the outer edge
                        // of the column bars on that face.
                        rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                m_activeUIDocument.Document, rbs, vr2, null, null, "竖向筋", sz);
                        // Each of the three parameter writes is skipped when the bar came back
                        // null or the family has no such parameter, so a missing parameter never
                        // stops the drawing.
                        if (rb != null && chaiDia > 0.001f)
                        {
                            Parameter pg_left = rb.LookupParameter("左分割线");
                            if (pg_left != null)
                            {
                                // Length marks are written in millimetres as text, converted by
                                // mTomm.
                                pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                            }
                        }
                        // 右分割线 takes the projection above the wall top, so it is only written when
                        // m_fUpLen exceeds 0.001.
                        if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                        {
                            Parameter pg_left = rb.LookupParameter("右分割线");
                            if (pg_left != null)
                            {
                                pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                            }
                        }
                        if (rb != null && chaiDia > 0.001f)
                        {
                            Parameter pg_left = rb.LookupParameter("备注");
                            if (pg_left != null)
                            {
                                pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                            }
                        }
                        //套筒组件 out
                        if (pWallLateralFace != null && (fs != null))
                        {
                            // The outer coupler sits 0.04 below the seat height and faces along
                            // xt.
                            ti = AddBuildIn(t, x, y, xh_left - 0.04f, pWallLateralFace, xt, fs, "套筒组件");
                        }
                        // The plain companion bar goes on the opposite face with vr1. It runs from
                        // 0.015 to fWallH - 0.015, so it stays inside the wall and gets no coupler
                        // or marks. Its outer edge again matches the column bars on that face.
                        y = 0.5f * fWallW - dis_to_edge + 0.5f * f1 * 0.001f - 0.5f * vf1 * 0.001f;
                        if (fi.Mirrored)
                        {
                            y = -y;
                        }
                        z = 0.015f;
                        y1 = y;
                        z1 = fWallH - 0.015f;
                        //墙的中间
                        rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                    m_activeUIDocument.Document, rbs, vr1, null, null, "竖向筋", sz1);
                        // Only the bar at i == 1 is kept in slot 1. If n is below 2, slot 1 is
                        // never written by this loop.
                        if (i == 1)
                        {
                            TEleSteelWall.m_pVertSteels[1] = rb;
                        }

                        // Setting bloop here sends the next index into the other branch, so the
                        // threaded bar swaps faces at every step.
                        bloop = true;
                    }
                    else
                    {
                        //墙的左边
                        y = -(-0.5f * fWallW + dis_to_edge - 0.5f * f1 * 0.001f + 0.5f * vf * 0.001f);
                        if (fi.Mirrored)
                        {
                            y = -y;
                        }
                        z = xh_left - 1.5f * vst * 0.001f;
                        y1 = y;
                        z1 = fWallH + TEleSteelWall.m_fUpLen;
                        rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                   m_activeUIDocument.Document, rbs, vr2, null, null, "竖向筋", sz);
                        // Slot 0 keeps the first threaded spaced bar. When n is 0 the loop never
                        // runs, and slot 0 keeps whatever it held before.
                        if (i == 0)
                        {
                            TEleSteelWall.m_pVertSteels[0] = rb;
                        }
                        if (rb != null && chaiDia > 0.001f)
                        {
                            Parameter pg_left = rb.LookupParameter("左分割线");
                            if (pg_left != null)
                            {
                                pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                            }
                        }
                        if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                        {
                            Parameter pg_left = rb.LookupParameter("右分割线");
                            if (pg_left != null)
                            {
                                pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                            }
                        }
                        if (rb != null && chaiDia > 0.001f)
                        {
                            Parameter pg_left = rb.LookupParameter("备注");
                            if (pg_left != null)
                            {
                                pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                            }
                        }
                        if (pWallLateralFace != null && (fs2 != null))
                        {
                            // The opposite-face coupler is shifted by xml and faces −xt, sitting
                            // at height 0.03.
                            ti = AddBuildIn(t, x + xml, y, 0.03f, pWallLateralFace, -xt, fs2, "套筒组件");
                        }
                        y = -(0.5f * fWallW - dis_to_edge + 0.5f * f1 * 0.001f - 0.5f * vf1 * 0.001f);
                        if (fi.Mirrored)
                        {
                            y = -y;
                        }
                        z = 0.015f;
                        y1 = y;
                        z1 = fWallH - 0.015f;
                        rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                    m_activeUIDocument.Document, rbs, vr1, null, null, "竖向筋", sz1);
                        bloop = false;
                    }

                }
                // Three column bars are placed on each face, at x0, x0+0.15 and x0+0.3, all marked
                // 2Za.
                y = -0.5f * fWallW + dis_to_edge;
                // chaiDia is recomputed from the column bar size. In the long layout, the column
                // bars therefore record their own threaded length, which differs from the spaced
                // bars' when the two sizes differ.
                chaiDia = 1.5f * st_sgend * 0.001f;
                z = xh_left - 1.5f * st_sgend * 0.001f;
                y1 = y;
                z1 = fWallH + TEleSteelWall.m_fUpLen;
                // y = -0.5·fWallW + dis_to_edge is the column bar centre line on this face, and
                // the spaced bars' y values above are measured from it. All three bars on this
                // face share y, z, z1 and rbt1, and only x changes.
                x = x1 = x0;
                rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                   m_activeUIDocument.Document, rbs, rbt1, null, null, "竖向筋", "2Za");
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("左分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("右分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                    }
                }
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("备注");
                    if (pg_left != null)
                    {
                        pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                // Column bar couplers on this face use fs at height xh_left - 0.04 and face along
                // xt, the same as the couplers on the threaded spaced bars.
                if (pWallLateralFace != null && (fs != null))
                {
                    ti = AddBuildIn(t, x, y, xh_left - 0.04f, pWallLateralFace, xt, fs, "套筒组件");
                }

                x = x1 = x0 + 0.15f;
                rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                   m_activeUIDocument.Document, rbs, rbt1, null, null, "竖向筋", "2Za");
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("左分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("右分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                    }
                }
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("备注");
                    if (pg_left != null)
                    {
                        pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                // Slot 0 holds the middle bar on the first face (x0+0.15). Slot 1 of m_pTTs is
                // filled only if it is still empty, so the first stored coupler wins when the
                // method runs more than once.
                TEleSteelWall.m_pAColSteels[0] = rb;
                if (pWallLateralFace != null && (fs != null))
                {
                    ti = AddBuildIn(t, x, y, xh_left - 0.04f, pWallLateralFace, xt, fs, "套筒组件");
                    if (TEleSteelWall.m_pTTs[0] == null)
                    {
                        TEleSteelWall.m_pTTs[0] = ti;
                    }
                }
                x = x1 = x0 + 0.3f;
                rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                   m_activeUIDocument.Document, rbs, rbt1, null, null, "竖向筋", "2Za");

                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("左分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("右分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                    }
                }
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("备注");
                    if (pg_left != null)
                    {
                        pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (pWallLateralFace != null && (fs != null))
                {
                    ti = AddBuildIn(t, x, y, xh_left - 0.04f, pWallLateralFace, xt, fs, "套筒组件");
                }

                // The second face repeats the three bars at y negated. Its couplers come from fs2,
                // sit at height 0.03 and are shifted by xml along x.
                y = -(-0.5f * fWallW + dis_to_edge);
                z = xh_left - 1.5f * st_sgend * 0.001f;
                y1 = y;
                z1 = fWallH + TEleSteelWall.m_fUpLen;
                x = x1 = x0;
                rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                   m_activeUIDocument.Document, rbs, rbt1, null, null, "竖向筋", "2Za");
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("左分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("右分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                    }
                }
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("备注");
                    if (pg_left != null)
                    {
                        pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (pWallLateralFace != null && (fs2 != null))
                {
                    ti = AddBuildIn(t, x + xml, y, 0.03f, pWallLateralFace, -xt, fs2, "套筒组件");
                    // m_pTTs slot 1 keeps the opposite-face coupler of the x0 bar, under the same
                    // first-stored-wins rule as slot 0.
                    if (TEleSteelWall.m_pTTs[1] == null)
                    {
                        TEleSteelWall.m_pTTs[1] = ti;
                    }
                }

                x = x1 = x0 + 0.15f;
                rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                   m_activeUIDocument.Document, rbs, rbt1, null, null, "竖向筋", "2Za");
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("左分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("右分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                    }
                }
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("备注");
                    if (pg_left != null)
                    {
                        pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (pWallLateralFace != null && (fs2 != null))
                {
                    ti = AddBuildIn(t, x + xml, y, 0.03f, pWallLateralFace, -xt, fs2, "套筒组件");
                }

                x = x1 = x0 + 0.3f;
                rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                   m_activeUIDocument.Document, rbs, rbt1, null, null, "竖向筋", "2Za");
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("左分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (rb != null && TEleSteelWall.m_fUpLen > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("右分割线");
                    if (pg_left != null)
                    {
                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
                    }
                }
                if (rb != null && chaiDia > 0.001f)
                {
                    Parameter pg_left = rb.LookupParameter("备注");
                    if (pg_left != null)
                    {
                        pg_left.Set("一端车丝长度" + TGsGlobal.mTomm(chaiDia).ToString());
                    }
                }
                if (pWallLateralFace != null && (fs2 != null))
                {
                    ti = AddBuildIn(t, x + xml, y, 0.03f, pWallLateralFace, -xt, fs2, "套筒组件");
                }

                float f1_ext;
                // f1_ext is a fixed size-12 diameter for the long layout's mid-wall 3c bars. It
                // sets their y offset and is one of the tie sizes for the mid-wall ties in the
                // fixed rows and the bottom row.
                f1_ext = GetSteelDiam(12, 3);
                //墙中双箍
                if (!bLeft3Steel)
                {
                    // The mid-wall bars sit 0.03 in from the wall end and stop 0.015 short of the
                    // top and bottom.
                    x = x1 = -(0.5f * fWallThick - 0.03f);
                    // Both mid-wall bars are size 10 (rbt2). The half-diameter shift puts their
                    // outer edges on the column bars' outer edges on each face.
                    y = 0.5f * fWallW - dis_to_edge + 0.5f * f1 * 0.001f - 0.5f * fm1 * 0.001f;
                    z = 0.015f;
                    y1 = y;
                    z1 = fWallH - 0.015f;
                    rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                    m_activeUIDocument.Document, rbs, rbt2, null, null, "竖向筋", "2Zb");

                    y = -(0.5f * fWallW - dis_to_edge + 0.5f * f1 * 0.001f - 0.5f * fm1 * 0.001f);
                    y1 = y;
                    rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                    m_activeUIDocument.Document, rbs, rbt2, null, null, "竖向筋", "2Zb");

                    // Slot 1 of m_pAColSteels gets the second of the pair, the one on the -y face.
                    TEleSteelWall.m_pAColSteels[1] = rb;
                }
                else
                {
                    //墙中三根竖筋
                    RebarBarType rbt6 = GetRebarBarType(vty, 12);
                    // The long layout draws size-12 bars of the spaced bar type vty at the same x
                    // and heights, marked 3c.
                    x = x1 = -(0.5f * fWallThick - 0.03f);
                    y = 0.5f * fWallW - dis_to_edge + 0.5f * f1 * 0.001f - 0.5f * f1_ext * 0.001f;
                    z = 0.015f;
                    y1 = y;
                    z1 = fWallH - 0.015f;

                    rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                    m_activeUIDocument.Document, rbs, rbt6, null, null, "竖向筋", "3c");

                    y = -(0.5f * fWallW - dis_to_edge + 0.5f * f1 * 0.001f - 0.5f * f1_ext * 0.001f);
                    y1 = y;
                    rb = Create_reber_Byline(t, x, y, z, x1, y1, z1, pEle, t.BasisY,
                                    m_activeUIDocument.Document, rbs, rbt6, null, null, "竖向筋", "3c");

                    // m_pVertSteels slot 2 gets the -y bar. It is written only in the long layout.
                    TEleSteelWall.m_pVertSteels[2] = rb;
                }

                // The stirrup zone is the wall height minus the fixed top and bottom zones: 0.055
                // + 0.080 + 0.120 + 0.400. For example, a height of 3.0 leaves 2.345.
                float h_end = fWallH - 0.055f - 0.080f - 0.120f - 0.400f;
                // The step count is truncated, with −0.001 keeping an exact multiple from
                // producing an extra step, and it is never below 1. For example, 2.345 / 0.2 gives
                // 11.
                int n_vdensity = (int)(h_end / (d * 0.001f) - 0.001f);
                if (n_vdensity < 1)
                {
                    n_vdensity = 1;
                }

                // vxh holds the vertical steps between stirrup levels. Entries 0 and 1 are half
                // the leftover, and the rest equal the spacing. With 2.345 and 11 steps: (2.345 −
                // 2.0) / 2 = 0.1725 each.
                float[] vxh = new float[n_vdensity + 1];
                vxh[0] = 0.5f * (h_end - d * 0.001f * (n_vdensity - 1));
                vxh[1] = vxh[0];
                // 中间位置
                for (int i = 2; i < n_vdensity - 1 + 2; i++)
                {
                    // The loop fills indices 2 to n_vdensity. The level loop steps down once for
                    // each of the n_vdensity + 1 entries, and vxh[0] + vxh[1] + (n_vdensity - 1)·d
                    // equals h_end for any count. The last level therefore always lands at 0.600,
                    // whatever the wall height.
                    vxh[i] = d * 0.001f;
                }

                // xmax_interval caps the vertical gap between max-interval tie rows. xcur_interval
                // counts the gap since the last such row.
                float xmax_interval = 0.600f;
                float xcur_interval, lef_righ_len;
                xcur_interval = lef_righ_len = 0;
                // These are the centres and lengths of the different stirrup shapes. Each is
                // measured between the column face, offset by half bar diameters, and the
                // extension beyond the wall end (m_fLeftRightLen), the mid-wall bar, or the first
                // spaced bar.
                lef_righ_len = 0.5f * (-0.5f * fWallThick - TEleSteelWall.m_fLeftRightLen + (-0.5f * fWallThick + fDL1 - 0.05f + 0.5f * f1 * 0.001f + 0.5f * f2 * 0.001f));   //中部
                // As an example, take fWallThick 0.2, fDL1 0.8, m_fLeftRightLen 0, f1 16 and f2 8.
                // The outer leg is at -0.1 + 0.8 - 0.05 + 0.008 + 0.004 = 0.662, so dist_For2G =
                // 0.762 and lef_righ_len = 0.281.
                float dist_For2G = -0.5f * fWallThick + fDL1 - 0.05f + 0.5f * f1 * 0.001f + 0.5f * f2 * 0.001f - (-0.5f * fWallThick - TEleSteelWall.m_fLeftRightLen);
                // dist_For2G1 and x12G run to the outside of the mid-wall bar at -0.5·fWallThick +
                // 0.03. This gives the shorter 2Gd/3f span, which does not reach past the wall
                // end.
                float dist_For2G1 = -0.5f * fWallThick + fDL1 - 0.05f + 0.5f * f1 * 0.001f + 0.5f * f2 * 0.001f - (-0.5f * fWallThick + 0.03f - 0.5f * fm1 * 0.001f - 0.5f * f2 * 0.001f);
                float x12G = 0.5f * (-0.5f * fWallThick + fDL1 - 0.05f + 0.5f * f1 * 0.001f + 0.5f * f2 * 0.001f + (-0.5f * fWallThick + 0.03f - 0.5f * fm1 * 0.001f - 0.5f * f2 * 0.001f));
                // xleft_vbegin and x12L span only the three column bars, from the outside of x0 to
                // the outside of x0 + 0.3. With f1 16 and f2 8 the span is 0.3 + 0.016 + 0.008 =
                // 0.324.
                float xleft_vbegin = -0.5f * fWallThick + fDL1 - 0.05f + 0.5f * f1 * 0.001f + 0.5f * f2 * 0.001f - (x0 - 0.5f * f1 * 0.001f - 0.5f * f2 * 0.001f); //距竖向筋端部距离
                float x12L = 0.5f * (-0.5f * fWallThick + fDL1 - 0.05f + 0.5f * f1 * 0.001f + 0.5f * f2 * 0.001f + (x0 - 0.5f * f1 * 0.001f - 0.5f * f2 * 0.001f)); //拉勾2L位置
                float hornl = (float)Math.Abs(0.5f * fWallThick - fDL1 + 0.05f - 0.5f * xl_left - (0.5f * fWallThick + TEleSteelWall.m_fLeftRightLen));
                // This assignment overwrites the Math.Abs value on the line above, so only this
                // formula reaches the drawing.
                hornl = -0.5f * fWallThick + fDL1 - 0.05f + 0.5f * xl_left + 0.005f - (-0.5f * fWallThick - TEleSteelWall.m_fLeftRightLen);
                // x12L2 is the centre of the bottom span, which runs from -0.5·fWallThick -
                // m_fLeftRightLen to half xl_left plus 0.005 past the outer column bar. hornl, as
                // reassigned above, is that span's length.
                float x12L2 = 0.5f * (-0.5f * fWallThick - TEleSteelWall.m_fLeftRightLen + (-0.5f * fWallThick + fDL1 - 0.05f + 0.5f * xl_left + 0.005f));    //横向筋的长度
                // wl is the stirrup width: the distance between the two column bar centre lines
                // plus one column bar and one stirrup diameter. With fWallW 0.2, dis_to_edge 0.04,
                // f1 16 and f2 8, it is 0.12 + 0.016 + 0.008 = 0.144.
                float wl = fWallW - 2.0f * dis_to_edge + f1 * 0.001f + f2 * 0.001f;
                // h_mid equals vxh[0], the half leftover used twice at the top. The index lookups
                // below subtract it twice to reach the first full-spacing level.
                float h_mid = 0.5f * (h_end - d * 0.001f * (n_vdensity - 1));

                // z is used here as a scratch height for the two index lookups. It is reset to the
                // top level before the loop.
                z = fDH1 + fH1 / 2;
                // This picks the loop index whose level is nearest the middle of the column
                // height, and it stores that stirrup as the reference. When the spacing is below
                // 130 the count is rounded down to even, because only every other level gets the
                // 2Ga shape.
                int h_len1 = (int)((fWallH - z - 2.0f * h_mid - 0.055f) / (0.001f * d) + 0.5f);
                if (h_len1 < 1)
                {
                    h_len1 = 1;
                }

                if (d < 130)
                {
                    h_len1 = h_len1 / 2 * 2;
                }
                h_len1--;
                // Level k (k ≥ 2) lies at fWallH - 0.055 - 2·h_mid - (k - 2)·d, so the rounded
                // count plus two would be the nearest level. The decrement moves ix12G one level
                // higher. At d < 130, an even count minus one plus two is odd, and odd indices are
                // the 2Ga levels. Slot 0 is written only at d ≤ 120, where 2Ga is drawn.
                int ix12G = h_len1 + 2;

                // The same rule applied at a quarter height selects the index whose horizontal
                // stirrup and ties are stored.
                z = fDH1 + fH1 / 4;
                h_len1 = (int)((fWallH - z - 2.0f * h_mid - 0.055f) / (0.001f * d) + 0.5f);
                if (h_len1 < 1)
                {
                    h_len1 = 1;
                }

                if (d < 130)
                {
                    h_len1 = h_len1 / 2 * 2;
                }
                // Take fWallH 3.0, d 200, h_mid 0.1725, fDH1 0.5 and fH1 2.0. Then z is 1.0, (3.0
                // - 1.0 - 0.345 - 0.055) / 0.2 = 8, and ihorn = 10, the level at 1.0. At d < 130
                // the count is even, so ihorn never falls on a 2Ga level.
                int ihorn = h_len1 + 2;

                // The loop works downward from 0.055 below the top. It places n_vdensity + 2
                // levels.
                z = fWallH - 0.055f;
                // bHenmid starts false and flips at every level, so it is true only at odd
                // indices. Together with d ≤ 120, it selects the 2Ga levels.
                bool bHenmid = false;
                // sz2 is appended to the 2Gb, 2Gd and 2Gc marks, or 3d, 3f and 3e in the long
                // layout. 2Ga never takes it.
                string sz2 = "";
                if (!bLeft3Steel)
                {
                    if (!bMirror)
                    {
                        // In the short layout, the suffix depends only on bMirror.
                        sz2 = "L";
                    }
                    // The loop runs n_vdensity + 2 times. With fWallH 3.0 and d 200, that is 13
                    // levels, i = 0 to 12: 2.945, 2.7725, 2.6, then every 0.2 down to 0.6.
                    for (int i = 0; i <= n_vdensity - 1 + 2; i++)
                    {
                        // When the spacing is 120 or less, every second level gets the short 2Ga
                        // stirrup with a single tie instead of the full set.
                        if (d <= 120 && bHenmid != false)
                        {
                            //暗柱箍筋
                            rb = Draw3DWallCloseDensity(t, x12L, 0, z, xleft_vbegin, wl, pEle,
                                                        m_activeUIDocument.Document, rbt3,
                                                        "暗柱箍筋", "2Ga");
                            // 2Ga wraps only the three column bars, using x12L and xleft_vbegin.
                            // At these levels only the middle column bar gets a tie, and no
                            // max-interval row is drawn.
                            if (i == ix12G)
                            {
                                TEleSteelWall.m_pAColDensitySteels[0] = rb;
                            }
                            //拉勾
                            rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                                     m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                        }
                        else
                        {

                            // Levels at or above the opening head (within 0.05), in a short
                            // column, get the 2Gd stirrup and no end tie. Other levels get the
                            // extended 2Gb stirrup.
                            if (z >= fHoleTopH - 0.05f && fDL1 <= 1.01f)
                            {
                                //暗柱箍筋
                                rb = Draw3DWallCloseDensity(t, x12G, 0, z, dist_For2G1, wl, pEle,
                                        m_activeUIDocument.Document, rbt3, "暗柱箍筋", "2Gd" + sz2);
                            }
                            else
                            {
                                //暗柱箍筋
                                rb = Draw3DWallCloseDensity(t, lef_righ_len, 0, z, dist_For2G, wl, pEle,
                                        m_activeUIDocument.Document, rbt3, "暗柱箍筋", "2Gb" + sz2);
                                // 2Gb reaches past the wall end by m_fLeftRightLen. That extension
                                // is recorded in 左分割线 only when it exceeds 0.001.
                                if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                                {
                                    Parameter pg_left = rb.LookupParameter("左分割线");
                                    if (pg_left != null)
                                    {
                                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                                    }
                                }
                                // Slot 1 is written only when level ihorn takes this branch. If
                                // that level is at or above the opening head in a short column, it
                                // gets 2Gd and slot 1 keeps its earlier value.
                                if (i == ihorn)
                                {
                                    TEleSteelWall.m_pAColDensitySteels[1] = rb;
                                }
                            }

                            // The mid-wall tie is drawn on exactly the levels that get 2Gb. It
                            // uses tie type rbt5, with fm1, f2 and f4 as its sizes.
                            if (!(z >= fHoleTopH - 0.05f && fDL1 <= 1.01f))
                            {
                                rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, fm1, f2, f4, pEle, t.BasisZ + t.BasisX,
                                                 m_activeUIDocument.Document, rbs, rbt5, null, null, "拉筋", "2Lb", 5, true, false);
                                if (i == ihorn)
                                {
                                    //拉勾2L
                                    TEleSteelWall.m_pAColDensitySteels[5] = rb;
                                }
                            }

                            //拉勾
                            rb = Draw3DWallPullSteel(t, x0, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                                     m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                            // Every non-2Ga level ties the first two column bars, x0 and x0 +
                            // 0.15, with the stirrup type rbt3. The x0 + 0.3 bar gets no tie of
                            // its own.
                            rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                                     m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                            if (i == ihorn)
                            {
                                //拉勾2L
                                TEleSteelWall.m_pAColDensitySteels[4] = rb;
                            }
                            // The extra tie row is drawn at the first level. After that, the tie
                            // spacing accumulated in xcur_interval is not allowed to exceed 0.600.
                            if (i == 0 || xcur_interval + 0.001f * d > xmax_interval + 0.001f)
                            {
                                //拉勾2L
                                Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                                vd, f2, f4, pEle, rbs, rbt5, "拉筋", "2Lb", 5, false, -1);
                                // With d 200 this row is drawn at i = 0, 3, 6, 9 and 12. After a
                                // reset, the gap grows to 0.2, 0.4 and 0.6, and 0.6 + 0.2 > 0.601
                                // triggers the next row. The row receives x0, n and vd as well as
                                // the 0.600 cap.
                                xcur_interval = 0;
                            }
                        }

                        if (bHenmid)
                        {
                            bHenmid = false;
                        }
                        else
                        {
                            bHenmid = true;
                        }
                        // Levels that draw 2Ga skip the interval check but still add d here, so
                        // the gap keeps counting across them.
                        xcur_interval += 0.001f * d;

                        // The last level does not step down, so z stays at the final level for the
                        // fixed rows below.
                        if (i != n_vdensity - 1 + 2)
                        {
                            z -= vxh[i];
                        }
                    }
                }

                else
                {
                    //3牛腿

                    if (!bMirror)
                    {
                        // In the long layout, the L suffix needs both an unmirrored instance and
                        // bAnotherWallBranch.
                        if (bAnotherWallBranch)
                        {
                            sz2 = "L";
                        }
                    }

                    // This loop follows the same level sequence, 2Ga choice and index rules as the
                    // short one. It swaps the marks to 3d/3f and 3Lb/3La, and it stores the ihorn
                    // stirrup and mid-wall tie in m_pHornSteels and m_pPullSteels instead of slots
                    // 1 and 5.
                    for (int i = 0; i <= n_vdensity - 1 + 2; i++)
                    {
                        if (d <= 120 && bHenmid != false)
                        {
                            //暗柱箍筋
                            rb = Draw3DWallCloseDensity(t, x12L, 0, z, xleft_vbegin, wl, pEle,
                                                        m_activeUIDocument.Document, rbt3,
                                                        "暗柱箍筋", "2Ga");
                            if (i == ix12G)
                            {
                                TEleSteelWall.m_pAColDensitySteels[0] = rb;
                            }
                            //拉勾
                            rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                                     m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                        }
                        else
                        {

                            if (z >= fHoleTopH - 0.05f && fDL1 <= 1.01f)
                            {
                                //暗柱箍筋
                                rb = Draw3DWallCloseDensity(t, x12G, 0, z, dist_For2G1, wl, pEle,
                                        m_activeUIDocument.Document, rbt3, "水平分布筋", "3f" + sz2);
                            }
                            else
                            {
                                //暗柱箍筋
                                rb = Draw3DWallCloseDensity(t, lef_righ_len, 0, z, dist_For2G, wl, pEle,
                                        m_activeUIDocument.Document, rbt3, "水平分布筋", "3d" + sz2);
                                if (i == ihorn)
                                {
                                    TEleSteelWall.m_pHornSteels[0] = rb;
                                }
                                if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                                {
                                    Parameter pg_left = rb.LookupParameter("左分割线");
                                    if (pg_left != null)
                                    {
                                        pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                                    }
                                }
                            }
                            if (!(z >= fHoleTopH - 0.05f && fDL1 <= 1.01f))
                            {
                                rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, fm1, f2, f4, pEle, t.BasisZ + t.BasisX,
                                                 m_activeUIDocument.Document, rbs, rbt5, null, null, "拉筋", "3Lb", 5, true, false);
                                if (i == ihorn)
                                {
                                    // 左侧第三根拉勾
                                    TEleSteelWall.m_pPullSteels[1] = rb;
                                }
                            }
                            //拉勾
                            rb = Draw3DWallPullSteel(t, x0, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                                     m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                            rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                                     m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                            if (i == ihorn)
                            {
                                TEleSteelWall.m_pAColDensitySteels[4] = rb;
                            }
                            if (i == 0 || xcur_interval + 0.001f * d > xmax_interval + 0.001f)
                            {
                                //拉勾2L
                                Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                                vd, f2, f4, pEle, rbs, rbt5, "拉筋", "3La", 5, false, 0);
                                xcur_interval = 0;
                            }
                        }

                        if (bHenmid)
                        {
                            bHenmid = false;
                        }
                        else
                        {
                            bHenmid = true;
                        }
                        // The interval grows by d2, which was copied from d when the long layout
                        // was chosen, so the tie rows follow the same count as in the short loop.
                        xcur_interval += 0.001f * d2;

                        if (i != n_vdensity - 1 + 2)
                        {
                            z -= vxh[i];
                        }
                    }
                }
                // Below the loop come four fixed rows, each 0.100 apart. Each adds 0.1 to the tie
                // interval and may trigger another max-interval tie row.
                z -= 0.100f;
                // The first fixed row sits at 0.500, 0.100 below the loop's last level at 0.600.
                // It uses the short 2Gd or 3f shape with the horizontal bar type rbt4, followed by
                // ties at x0 and x0 + 0.15.
                if (!bLeft3Steel)
                {
                    rb = Draw3DWallCloseDensity(t, x12G, 0, z, dist_For2G1, wl, pEle,
                                    m_activeUIDocument.Document, rbt4, "暗柱箍筋", "2Gd" + sz2);
                }
                else
                {
                    rb = Draw3DWallCloseDensity(t, x12G, 0, z, dist_For2G1, wl, pEle,
                                    m_activeUIDocument.Document, rbt4, "水平分布筋", "3f" + sz2);
                }
                //拉勾
                rb = Draw3DWallPullSteel(t, x0, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);

                // Each fixed row adds 0.1, and the check looks ahead by the next step. With d 200,
                // the last loop level resets the gap and then adds 0.2. The gap reads 0.3, 0.4,
                // 0.5 and 0.6 at the rows 0.5, 0.4, 0.3 and 0.2. Only the last check, 0.6 + 0.12 >
                // 0.601, draws a max-interval row, at 0.2.
                xcur_interval += 0.1f;
                if (xcur_interval + 0.1f > xmax_interval + 0.001f)
                {
                    if (!bLeft3Steel)
                    {
                        //拉勾2L
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "2Lb", 5, false, -1);
                    }
                    else
                    {
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "3La", 5, false, -1);
                    }

                    xcur_interval = 0;
                }
                z -= 0.100f;
                // The second fixed row, at 0.400, uses the extended 2Gb or 3d shape with its
                // mid-wall tie. That tie takes f3 where the loop's mid-wall ties take f2.
                if (!bLeft3Steel)
                {
                    //暗柱箍筋
                    rb = Draw3DWallCloseDensity(t, lef_righ_len, 0, z, dist_For2G, wl, pEle,
                            m_activeUIDocument.Document, rbt4, "暗柱箍筋", "2Gb" + sz2);
                    if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                    {
                        Parameter pg_left = rb.LookupParameter("左分割线");
                        if (pg_left != null)
                        {
                            pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                        }
                    }
                    //拉勾2L
                    rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, fm1, f3, f4, pEle, t.BasisZ + t.BasisX,
                                     m_activeUIDocument.Document, rbs, rbt5, null, null, "拉筋", "2Lb", 5, true, false);
                }
                else
                {
                    rb = Draw3DWallCloseDensity(t, lef_righ_len, 0, z, dist_For2G, wl, pEle,
                            m_activeUIDocument.Document, rbt4, "水平分布筋", "3d" + sz2);
                    if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                    {
                        Parameter pg_left = rb.LookupParameter("左分割线");
                        if (pg_left != null)
                        {
                            pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                        }
                    }
                    //拉勾2L
                    rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, f1_ext, f3, f4, pEle, t.BasisZ + t.BasisX,
                                     m_activeUIDocument.Document, rbs, rbt5, null, null, "拉筋", "3Lb", 5, true, false);
                }


                //拉勾
                rb = Draw3DWallPullSteel(t, x0, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);

                xcur_interval += 0.1f;
                if (xcur_interval + 0.1f > xmax_interval + 0.001f)
                {
                    if (!bLeft3Steel)
                    {
                        //拉勾2L
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "2Lb", 5, false, -1);
                    }
                    else
                    {
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "3La", 5, false, -1);
                    }

                    xcur_interval = 0;
                }

                z -= 0.100f;
                if (!bLeft3Steel)
                {
                    //暗柱箍筋
                    rb = Draw3DWallCloseDensity(t, x12G, 0, z, dist_For2G1, wl, pEle,
                            m_activeUIDocument.Document, rbt4, "暗柱箍筋", "2Gd" + sz2);

                    // The third fixed row, at 0.300, is kept in m_pAColDensitySteels slot 3 in the
                    // short layout or m_pHornSteels slot 2 in the long one.
                    TEleSteelWall.m_pAColDensitySteels[3] = rb;
                }
                else
                {
                    rb = Draw3DWallCloseDensity(t, x12G, 0, z, dist_For2G1, wl, pEle,
                            m_activeUIDocument.Document, rbt4, "水平分布筋", "3f" + sz2);

                    TEleSteelWall.m_pHornSteels[2] = rb;
                }
                //拉勾
                rb = Draw3DWallPullSteel(t, x0, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);

                xcur_interval += 0.1f;
                if (xcur_interval + 0.1f > xmax_interval + 0.001f)
                {
                    if (!bLeft3Steel)
                    {
                        //拉勾2L
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "2Lb", 5, false, -1);
                    }
                    else
                    {
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "3La", 5, false, -1);
                    }

                    xcur_interval = 0;
                }

                z -= 0.100f;
                // The fourth fixed row, at 0.200, repeats the extended-shape pattern of the 0.400
                // row.
                if (!bLeft3Steel)
                {
                    rb = Draw3DWallCloseDensity(t, lef_righ_len, 0, z, dist_For2G, wl, pEle,
                            m_activeUIDocument.Document, rbt4, "暗柱箍筋", "2Gb" + sz2);
                    if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                    {
                        Parameter pg_left = rb.LookupParameter("左分割线");
                        if (pg_left != null)
                        {
                            pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                        }
                    }
                    rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, fm1, f3, f4, pEle, t.BasisZ + t.BasisX,
                                     m_activeUIDocument.Document, rbs, rbt5, null, null, "拉筋", "2Lb", 5, true, false);
                }
                else
                {
                    rb = Draw3DWallCloseDensity(t, lef_righ_len, 0, z, dist_For2G, wl, pEle,
                            m_activeUIDocument.Document, rbt4, "水平分布筋", "3d" + sz2);
                    if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                    {
                        Parameter pg_left = rb.LookupParameter("左分割线");
                        if (pg_left != null)
                        {
                            pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                        }
                    }
                    rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, f1_ext, f3, f4, pEle, t.BasisZ + t.BasisX,
                                     m_activeUIDocument.Document, rbs, rbt5, null, null, "拉筋", "3La", 5, true, false);
                }

                //拉勾
                rb = Draw3DWallPullSteel(t, x0, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);
                rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2La", 10, true, false);

                xcur_interval += 0.1f;
                // This last check uses 0.12 because the next step down is 0.120.
                if (xcur_interval + 0.12f > xmax_interval + 0.001f)
                {
                    if (!bLeft3Steel)
                    {
                        //拉勾2L
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "2Lb", 5, false, -1);
                    }
                    else
                    {
                        Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                        vd, f2, f4, pEle, rbs, rbt5, "拉筋", "3La", 5, false, -1);
                    }
                    xcur_interval = 0;
                }

                // The bottom row lands at 0.080. Because h_end removes a fixed 0.655 from fWallH,
                // this height and the fixed rows above it do not depend on the wall height.
                z -= 0.120f;
                // The bottom stirrup is the widened 2Gc or 3e shape, which takes xl_left rather
                // than the bar diameter.
                wl = fWallW - 2.0f * dis_to_edge + xl_left + f2 * 0.001f;
                // With fWallW 0.2, dis_to_edge 0.04, xl_left 0.04 and f2 8, the bottom width is
                // 0.12 + 0.04 + 0.008 = 0.168, against 0.144 for the rows above.
                if (!bLeft3Steel)
                {
                    rb = Draw3DWallCloseDensity(t, x12L2, 0, z, hornl, wl, pEle,
                           m_activeUIDocument.Document, rbt4, "暗柱箍筋", "2Gc" + sz2);
                    if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                    {
                        Parameter pg_left = rb.LookupParameter("左分割线");
                        if (pg_left != null)
                        {
                            pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                        }
                    }
                    // Slot 2 keeps the bottom 2Gc stirrup. Its mid-wall tie uses rbt3 with mark
                    // 2Lc, unlike the 2Lb ties on the rows above.
                    TEleSteelWall.m_pAColDensitySteels[2] = rb;
                    //拉勾*g
                    rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, fm1, f3, f2, pEle, t.BasisZ + t.BasisX,
                                             m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2Lc", 10, true, false);
                }
                else
                {
                    rb = Draw3DWallCloseDensity(t, x12L2, 0, z, hornl, wl, pEle,
                     m_activeUIDocument.Document, rbt4, "暗柱箍筋", "3e" + sz2);
                    if (rb != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
                    {
                        Parameter pg_left = rb.LookupParameter("左分割线");
                        if (pg_left != null)
                        {
                            pg_left.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
                        }
                    }
                    // The long layout keeps the bottom 3e stirrup in m_pHornSteels slot 1 and its
                    // mid-wall 3Lc tie in m_pPullSteels slot 2.
                    TEleSteelWall.m_pHornSteels[1] = rb;
                    //拉勾4L
                    rb = Draw3DWallPullSteel(t, -0.5f * fWallThick + 0.03f, 0, z, wl, f1_ext, f3, f2, pEle, t.BasisZ + t.BasisX,
                                             m_activeUIDocument.Document, rbs, rbt5, null, null, "拉筋", "3Lc", 5, true, false);
                    TEleSteelWall.m_pPullSteels[2] = rb;
                }

                //拉勾*g
                rb = Draw3DWallPullSteel(t, x0, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2Lc", 10, false, true);
                // Both bottom column-bar ties pass false, true as their last two flags, where
                // every tie above passes true, false. The x0 + 0.15 tie is then kept in slot 6 in
                // either layout.
                rb = Draw3DWallPullSteel(t, x0 + 0.15f, 0, z, wl, f1, f2, f2, pEle, t.BasisZ + t.BasisX,
                                         m_activeUIDocument.Document, rbs, rbt3, null, null, "拉筋", "2Lc", 10, false, true);
                TEleSteelWall.m_pAColDensitySteels[6] = rb;
                // A max-interval row is always drawn at the bottom, whatever xcur_interval holds.
                // The short layout uses rbt3 with size 10 here, and the long layout uses rbt5 with
                // size 5, both with their last flag set to true.
                if (!bLeft3Steel)
                {
                    //拉勾2L
                    Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                    vd, f2, f2, pEle, rbs, rbt3, "拉筋", "2Lc", 10, true, -1);
                }
                else
                {
                    //拉勾2L
                    Draw3DWallPullSteelForMaxInterval(true, x0, t, z, wl, n, xmax_interval, f1,
                    vd, f2, f2, pEle, rbs, rbt5, "拉筋", "3Lc", 5, true, -1);
                }

            }
        }
    }
}
