/*
 * Draws a slab panel's fills, slab number and composite bottom-plate number on the canvas, and
 * writes the number and bottom-bar values into the model slab element. Fills are chosen from the
 * graph group's settings: by top-elevation difference H, by thickness T, or from the hole or stair
 * pattern. The label-placement helpers work on a text box turned by cos/sin (c, s). BoxInSlab
 * tests the box's four corners against the outline with OnGraph, and the overlap checks ask
 * TWGraphGroup about other items. The h and l that a draw call stores on a TStrPos are what later
 * box checks read as the text size.
 */
using System;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TWSlab
    {
        /// <summary>
        /// Treats an empty pattern name, null, or the literal word "null" in any letter case as "no
        /// fill"; all three fill methods rely on this.
        /// </summary>
        static bool NoFill(string s)
        {
            return string.IsNullOrEmpty(s) || string.Equals(s, "null", StringComparison.OrdinalIgnoreCase);
        }

        //按板顶标高差填充
        public void ShowSlabFill()
        {
            string szFill; float fScale;
            // A polygon needs at least three corners. Drawing happens only when GetSlabFill finds
            // an entry for this H and that entry names a real pattern.
            if (edgenum > 2 && TGsGlobal.WStates.GraphGroup.GetSlabFill(H, out szFill, out fScale) && !NoFill(szFill))
                TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(angle, edgenum, cornerpoint, szFill, fScale, TGsGlobal.WStates.GRAYWHITE);
        }

        //按板厚填充
        public void ShowSlabTFill()
        {
            string szFill; float fScale;
            // The same rule as the elevation fill, but the lookup is keyed by slab thickness T.
            if (edgenum > 2 && TGsGlobal.WStates.GraphGroup.GetSlabTFill(T, out szFill, out fScale) && !NoFill(szFill))
                TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(angle, edgenum, cornerpoint, szFill, fScale, TGsGlobal.WStates.GRAYWHITE);
        }

        //板洞填充, 未设洞口填充时用楼梯填充
        public void ShowSlabHoleFill()
        {
            // The hole pattern comes first. If it is unset, the stair pattern is used, and if that
            // is also unset nothing is drawn.
            string szFill = TGsGlobal.WStates.ShowParameter.szHoleShadowFill;
            if (NoFill(szFill)) szFill = TGsGlobal.WStates.ShowParameter.szStairShadowFill;
            // Hole fills use a fixed scale of 25 instead of a looked-up one.
            if (edgenum > 2 && !NoFill(szFill))
                TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(angle, edgenum, cornerpoint, szFill, 25.0f, TGsGlobal.WStates.GRAYWHITE);
        }

        // 板号只在连续板的首块板上、且连续板要求显示板号时标注
        public bool HaveNumberShow()
        {
            // True only for the first panel in the continuous slab's list, so a slab made of
            // several panels is labelled once. It also needs a positive slab number and the show
            // flag to be set.
            return ContSlab != null && ContSlab.number > 0 && ContSlab.m_chShowNumber > 0
                && ContSlab.SlabHead != null && ContSlab.SlabHead.First != null && ContSlab.SlabHead.First.Value == this;
        }

        //板号字串: B1、LB1或圈号
        public string GetSlabNoStr()
        {
            // A panel without a continuous slab gets number 0. bSlabNoB wins over bSlabNoLB. With
            // number 3 the result is "B3", "LB3" or "3".
            short no = ContSlab == null ? (short)0 : ContSlab.number;
            if (TGsGlobal.WStates.ShowParameter.bSlabNoB) return "B" + no;
            if (TGsGlobal.WStates.ShowParameter.bSlabNoLB) return "LB" + no;
            return no.ToString();
        }

        public void ShowNumber()
        {
            if (!HaveNumberShow()) return;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板号");
            float h, l;
            TCanvasWin cw = TGsGlobal.WStates.DrawWindow.CanvasWin;
            // bSlabNo1 selects a circled number; otherwise the text is centred on numpos.
            if (TGsGlobal.WStates.ShowParameter.bSlabNo1)
                cw.DrawCircleStr(numpos.x, numpos.y, GetSlabNoStr(), out h, out l);
            else
                cw.DrawOnMMiddle(numpos.x, numpos.y, GetSlabNoStr(), out h, out l);
            // Stores the size of the drawn text on numpos so that later box and overlap checks use
            // the real label size.
            numpos.h = h;
            numpos.l = l;
        }

        public bool HaveDBNumberShow()
        {
            // m_oDBNumber is -1 for a non-composite slab and 0 when not yet numbered, so only
            // positive numbers are shown, and only when the show flag is set.
            return m_oDBNumber > 0 && m_chShowDBBottom > 0;
        }

        //叠合底板编号, 圈号表示
        public void ShowDBNumber()
        {
            if (!HaveDBNumberShow()) return;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板号");
            float h, l;
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawCircleStr(m_pDBNumPos.x, m_pDBNumPos.y, m_oDBNumber.ToString(), out h, out l);
            m_pDBNumPos.h = h;
            m_pDBNumPos.l = l;
        }

        //模型板pSlab上写板号并加板号标记
        public void FormSlabNum(TSlab pSlab, View pView)
        {
            if (!HaveNumberShow()) return;
            // Writes the same string that ShowNumber draws into the element's "板编号" parameter,
            // then tags the model slab at numpos.
            TGsGlobal.States.GraphGroup.ModEleProperty(pSlab.m_ele, "板编号", GetSlabNoStr(), "");
            pSlab.AddATag(pView, numpos.x, numpos.y, (int)GraphStateType.SlabNo, true);
        }

        //叠合板的底板编号标记
        public void FormDHSlabNum(TSlab pSlab, View pView)
        {
            // The model slab must also report itself as composite (IsDB); a positive number on
            // this panel alone is not enough.
            if (!HaveDBNumberShow() || !pSlab.IsDB()) return;
            pSlab.AddATag(pView, m_pDBNumPos.x, m_pDBNumPos.y, (int)GraphStateType.SlabNo, true);
        }

        //板底筋结果写入模型板
        public void FormSlabResult(TSlab pSlab)
        {
            string[] szTitles = { "X向板底筋", "Y向板底筋" };
            string[] szValues = { "", "" };
            string[] szDefaults = { "", "" };
            // type 1 is one-way and 2 is two-way, and the loop never goes past two. A TBreinforce
            // with diameter 8 and interval 200 yields its steel mark followed by "8@200". Any slot
            // that is not a TBreinforce keeps an empty value.
            for (int i = 0; i < type && i < 2; i++)
            {
                TBreinforce b = Breinforce[i] as TBreinforce;
                if (b != null)
                    szValues[i] = TGsGlobal.WStates.GraphGroup.GetSteelNo(b.type) + b.diameter + "@" + b.interval;
            }
            // A one-way slab passes only the X-direction title and value to ModEleProperty.
            if (type == 1)
            {
                szTitles = new string[] { szTitles[0] };
                szValues = new string[] { szValues[0] };
                szDefaults = new string[] { "" };
            }
            TGsGlobal.States.GraphGroup.ModEleProperty(pSlab.m_ele, szTitles, szValues, szDefaults);
        }

        // 文字框(定位点x,y, 方向c,s; 左下角相对定位点沿文字dx、垂直dy)四角都在板内
        bool BoxInSlab(float x, float y, float h, float l, float c, float s, float dx, float dy)
        {
            // Corners k = 0..3 in text coordinates are (dx,dy), (dx+l,dy), (dx+l,dy+h) and
            // (dx,dy+h), rotated by (c,s) about (x,y). With c=1, s=0, dx=dy=0, l=2 and h=0.5, the
            // corners are (x,y), (x+2,y), (x+2,y+0.5) and (x,y+0.5). Only these corners are
            // tested.
            for (int k = 0; k < 4; k++)
            {
                float u = dx + ((k == 1 || k == 2) ? l : 0), v = dy + (k >= 2 ? h : 0);
                if (!OnGraph(x + u * c - v * s, y + u * s + v * c)) return false;
            }
            return true;
        }

        bool PosFree(TStrPos pos, float x, float y, float c, float s, sbyte flag)
        {
            TWGraphGroup wgg = TGsGlobal.WStates.GraphGroup;
            // A position is free when it overlaps no reinforcement label, wall, beam or slab
            // number; the check stops at the first overlap found.
            return !wgg.OverLapReinf(pos, x, y, pos.h, pos.l, c, s, flag)
                && !wgg.OverLapWall(x, y, pos.h, pos.l, c, s, flag, true)
                && !wgg.OverLapBeam(x, y, pos.h, pos.l, c, s, flag, false)
                && !wgg.OverLapSlabNo(x, y, pos.h, pos.l, c, s, flag);
        }

        /// <summary>
        /// 在板内为标注pos找一个不与钢筋、墙柱、梁和板号重叠的位置: 先试原位, 再由近及远按格点搜索。
        /// (dx, dy)为文字框左下角相对定位点的偏移(文字方向坐标)。找到返回真并改pos。
        /// </summary>
        public bool LookAPos(TStrPos pos, float fAngle, sbyte flag, float dx, float dy)
        {
            // Converts degrees to radians for the rotated box.
            float a = fAngle * 3.1415925f / 180f, c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            if (BoxInSlab(pos.x, pos.y, pos.h, pos.l, c, s, dx, dy) && PosFree(pos, pos.x, pos.y, c, s, flag))
                return true;
            float lx, ly;
            GetSpan(out lx, out ly);
            // The grid step is half the text height, at least 0.05, and the rings cover half the
            // larger span up to 60 rings. With h=0.3 the step is 0.15, and a 6.0 span gives
            // 0.5*6/0.15+1 = 21 rings.
            float step = Math.Max(0.5f * pos.h, 0.05f);
            int n = Math.Min((int)(0.5f * Math.Max(lx, ly) / step) + 1, 60);
            for (int k = 1; k <= n; k++)
            {
                for (int i = -k; i <= k; i++)
                {
                    for (int j = -k; j <= k; j++)
                    {
                        // Keeps only cells on the border of the square of radius k, so ring k
                        // tests 8k points and nearer rings are always tried first.
                        if (Math.Abs(i) != k && Math.Abs(j) != k) continue;
                        float x = pos.x + i * step, y = pos.y + j * step;
                        if (BoxInSlab(x, y, pos.h, pos.l, c, s, dx, dy) && PosFree(pos, x, y, c, s, flag))
                        {
                            // pos is moved only when a spot is found; on failure it keeps its
                            // original x and y.
                            pos.x = x;
                            pos.y = y;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 梁(中心线(x5,y5)-(x6,y6))的集中标注放到本板内: 文字平行梁, 从梁中点起沿梁两侧交替、由梁边向板内逐步搜索,
        /// 标注框在板内且(bOverLap时)不与其它标注、墙柱、梁重叠。numshow为0时定位点在框上中, 否则在左上角。
        /// </summary>
        public bool GetConcentratePos(TContBeam pContBeam, sbyte chType, TStrPos spos, float x5, float y5, float x6, float y6,
            float dk, float dl, sbyte numshow, ref float dSlabX, ref float dSlabY, bool bOverLap)
        {
            float len = (float)Math.Sqrt((x6 - x5) * (x6 - x5) + (y6 - y5) * (y6 - y5));
            // Degenerate beam lines and outlines with fewer than three corners give no position.
            if (len < 0.001f || edgenum < 3) return false;
            float an = TGsGlobal.GetAngle(x5, y5, x6, y6);
            // Angles in (92, 272] are turned by 180 so the text is not upside down. A beam at 180
            // degrees ends up at 0.
            if (an > 92 && an <= 272) { an += 180; if (an >= 360) an -= 360; }
            float c = (float)Math.Cos(an * 3.1415925f / 180f), s = (float)Math.Sin(an * 3.1415925f / 180f);
            //板在文字上方(法向+)还是下方
            float cx = 0, cy = 0;
            for (int i = 0; i < edgenum; i++) { cx += cornerpoint[i].x; cy += cornerpoint[i].y; }
            cx /= edgenum; cy /= edgenum;
            float xm = 0.5f * (x5 + x6), ym = 0.5f * (y5 + y6);
            // The vertex average of the outline is projected onto the beam's normal (-s, c). A
            // non-negative value puts the slab on the + side, so boxes are stacked away from the
            // beam toward the slab.
            float side = -(cx - xm) * s + (cy - ym) * c >= 0 ? 1 : -1;
            sbyte flag = (sbyte)(numshow == 0 ? 2 : 1);
            // flag 2 anchors the box at its top middle, so the left edge is half the box length
            // back. flag 1 anchors at the top-left corner. BoxInSlab is given dy = -dk because the
            // box hangs below the anchor.
            float du = flag == 2 ? -0.5f * dl : 0;      //框左边相对定位点
            float step = Math.Max(0.5f * dk, 0.05f);
            TWGraphGroup wgg = TGsGlobal.WStates.GraphGroup;
            for (int k = 1; k <= 12; k++)
            {
                //框靠梁一边离梁中心线k*step
                float v = side > 0 ? k * step + dk : -k * step;
                for (int j = 0; j <= 8; j++)
                {
                    // For j = 0..8, u runs 0, -0.25dl, +0.25dl, -0.5dl, +0.5dl and so on up to
                    // +1.0dl, alternating around the beam midpoint.
                    float u = (j % 2 == 0 ? 1 : -1) * ((j + 1) / 2) * 0.25f * dl;
                    // |u| never shrinks as j grows, so once it passes half the beam length every
                    // later offset would too.
                    if (Math.Abs(u) > 0.5f * len) break;
                    float x = xm + u * c - v * s, y = ym + u * s + v * c;
                    if (!BoxInSlab(x, y, dk, dl, c, s, du, -dk)) continue;
                    // Overlap tests run only when bOverLap is set; otherwise the first box that
                    // fits inside the slab is taken.
                    if (bOverLap && (wgg.ConcentrateOverLap(pContBeam, spos, x, y, dk, dl, c, s, flag, chType)
                        || wgg.OverLapWall(x, y, dk, dl, c, s, flag, true)
                        || wgg.OverLapBeam(x, y, dk, dl, c, s, flag, false)
                        || wgg.OverLapColWallAndInter(spos, x, y, dk, dl, c, s, flag)))
                        continue;
                    // Results leave through the ref parameters, which keep their values when all
                    // 12 rings fail.
                    dSlabX = x;
                    dSlabY = y;
                    return true;
                }
            }
            return false;
        }
    }
}
