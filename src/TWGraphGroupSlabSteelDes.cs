/*
 * Draws the general notes block and the title-and-scale label for the slab reinforcement drawing
 * of one standard floor. Each note row is drawn left-anchored at the rightdowndes corner and
 * stacked downward. Running totals of row height and widest row are written back into
 * rightdowndes, so the block's extent is known afterward. The notes come from project-wide
 * settings: concrete class, default and labelled bar specs, through bars, bottom bars by
 * thickness, elevations, fill legends and the per-floor elevation list. A standard layer of 0
 * skips all notes and draws only the strip-foundation title.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using PrivoNiaTools;
namespace PrivoNia
{
    /// <summary>
    /// 画板钢筋图说明
    /// </summary>

    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// 画板钢筋图说明
        /// </summary>
        /// <param name="stdlayer">标准层号</param>
        public void PlotSlabSteelDes(short stdlayer)
        {
            // x and y anchor the notes. yy accumulates the block height and fltal the widest row.
            // dr and tl receive each drawn row's height and width. je is the row pitch and yj the
            // extra gap added between rows.
            float x, y, yy, xmax, ymax, dr, tl, je, yj, fltal;
            string sz, szz;

            // ss and sfloor are the first and last natural floor of the standard layer. sse
            // numbers the notes, and sline counts the values placed on the current elevation row.
            short i, ss, sss, sfloor, sse, sline;
            string szzz;
            sbyte steeltype, steeldiam;
            short steelinterval;
            bool bf;
            bf = false;
            // The row pitch scales with the drawing proportion, so text keeps the same printed
            // size. At proportion 100, je is 0.4 and yj is 0.2 model units.
            je = 0.004f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            yj = 0.5f * je;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("公共图层");

            // Layer 0 is the strip foundation drawing; it gets only the title and scale, with no
            // notes.
            if (stdlayer == 0)
            {
                sz = "条基施工图";
            }
            else
            {
                // geostdfloor holds the last natural floor of each standard layer, so a layer
                // starts one floor after the previous one ends. Example: with geostdfloor {3, 7},
                // layer 2 gives ss = 4 and sfloor = 7.
                if (stdlayer == 1)
                    ss = 1;
                else
                    ss = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 2] + 1);

                sfloor = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];

                x = rightdowndes.x;

                y = rightdowndes.y;
                
                // This notes font stays selected for every row until DelFont at the end of this
                // branch.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.004f, 0f, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");

                //1.楼面混凝土强度等级为
                yy = 0;
                // fltal starts at 1, so the reported width never falls below one unit even if
                // every row is narrower.
                fltal = 1;
                yy += je;
                sse = 1; //说明序号
                xmax = x + 11f * je * 0.6f;
                // The first numbered row sits one pitch plus gap below the anchor, which leaves
                // the anchor row free for the "说明:" header drawn last.
                ymax = y - je - yj;
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板号");
                bf = true;
                // Picks the first concrete class entry whose floornum is at or above the current
                // geolayer, so floornum entries act as ascending upper floor bounds.
                for (i = 0; i < TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number; i++)
                {
                    if (TGsGlobal.WStates.DrawWindow.geolayer <= TGsGlobal.WStates.GeneralInform.BeamConcreteClass.floornum[i])
                    {
                        break;
                    }
                }
                // The class is printed with a C prefix, e.g. 30 becomes C30, and appended after
                // the numbered sentence.
                szz = string.Format("C{0}", TGsGlobal.WStates.GeneralInform.BeamConcreteClass.concreteclass[i]);
                sz = string.Format("{0}.楼面混凝土强度等级为", sse);
                sse = (short)(sse + 1);
                sz += szz;
                // Every note row follows the same pattern: draw at (x, ymax), add its height plus
                // gap to yy, widen fltal if this row is wider, then step ymax down one pitch plus
                // gap.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                yy += dr + yj;
                if (fltal < tl) fltal = tl;

                ymax = ymax - je - yj;

                //二：图中未注明的板面筋和底筋
                for (i = 0; i < TGsGlobal.WStates.GeneralInform.oSlabReinfNum; i++)
                {
                    // Only the first entry with an empty label is treated as the default bar; the
                    // break stops after that single row.
                    if (TGsGlobal.WStates.GeneralInform.chReinfStr[i].Length == 0)
                    {
                        sz = TGsGlobal.WStates.GeneralInform.chReinf[i];
                        // The first character of the reinforcement text codes the steel grade: d
                        // maps to 1, D to 2, F to 3 and f to 4, and any other letter falls back to
                        // 1. The rest of the text is appended after the grade symbol that
                        // GetSteelNo returns.
                        szzz = sz.Substring(0, 1);
                        steeltype = 1;
                        if (szzz == "d")
                            steeltype = 1;
                        else if (szzz == "D")
                            steeltype = 2;
                        else if (szzz == "F")
                            steeltype = 3;
                        else if (szzz == "f")
                            steeltype = 4;
                        szz = TGsGlobal.WStates.GraphGroup.GetSteelNo(steeltype);
                        szz += sz.Substring(1, sz.Length - 1);
                        // When bottom bars are not drawn, the note says the default applies to the
                        // undrawn bottom bars rather than to all bottom bars.
                        if (TGsGlobal.WStates.ShowParameter.bNoDrawBrein == false)
                        {
                            szzz = string.Format("{0}.图中未注明的板面筋和底筋为{1}", sse, szz);
                        }
                        else
                        {

                            szzz = string.Format("{0}.图中未注明的板面筋和未画的底筋为{1}", sse, szz);
                        }
                        sse++;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, szzz, out dr, out tl, 0x100);
                        yy += dr + yj;
                        if (fltal < tl) fltal = tl;
                        ymax = ymax - je - yj;
                        break;
                    }
                }
                //三：
                for (i = 0; i < TGsGlobal.WStates.GeneralInform.oSlabReinfNum; i++)
                {
                    // Each labelled entry gets its own numbered row stating what its label stands
                    // for, so this loop draws one row per non-empty label.
                    if (TGsGlobal.WStates.GeneralInform.chReinfStr[i].Length > 0)
                    {
                        sz = TGsGlobal.WStates.GeneralInform.chReinf[i];
                        szzz = sz.Substring(0, 1);
                        steeltype = 1;
                        if (szzz == "d")
                            steeltype = 1;
                        else if (szzz == "D")
                            steeltype = 2;
                        else if (szzz == "F")
                            steeltype = 3;
                        else if (szzz == "f")
                            steeltype = 4;
                        szz = TGsGlobal.WStates.GraphGroup.GetSteelNo(steeltype);
                        szz += TGsGlobal.WStates.GeneralInform.chReinf[i].Substring(1);
                        szzz = string.Format("{0}.图中{1}表示{2}", sse, TGsGlobal.WStates.GeneralInform.chReinfStr[i], szz);
                        sse++;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, szzz, out dr, out tl, 0x100);
                        yy += dr + yj;
                        if (fltal < tl) fltal = tl;
                        ymax = ymax - je - yj;
                    }
                }
                xmax = x + 11f * je * 0.6f;
                y = ymax + 0.5f * je;
                //四：图中板面钢筋按12@150双向贯通
                if (GetThroughSteel(stdlayer, out steeltype, out steeldiam, out steelinterval))
                {
                    // With chShow65 set to 1, a 6 mm bar is printed as 6.5; every other diameter
                    // is printed unchanged.
                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && steeldiam == 6)
                    {
                        sz = string.Format("{0}.图中板面钢筋按{1}{2}@{3}双向贯通", sse,
                        TGsGlobal.WStates.GraphGroup.GetSteelNo(steeltype), 6.5f, steelinterval);
                    }
                    else
                    {
                        sz = string.Format("{0}.图中板面钢筋按{1}{2}@{3}双向贯通", sse,
                            TGsGlobal.WStates.GraphGroup.GetSteelNo(steeltype), steeldiam, steelinterval);
                    }
                    // sse advances only when the through-bar note is actually drawn, so later
                    // notes keep consecutive numbers.
                    sse++;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                    yy += dr + yj;
                    if (fltal < tl) fltal = tl;
                    ymax = ymax - je - yj;
                }

                //未注明底钢筋的板按板厚配筋
                if (TGsGlobal.WStates.ShowParameter.oNoMarkBottomNum > 0)
                {
                    // An entry is printed only when its type, diameter and interval are all
                    // non-zero. Index 0 carries the note number and the full lead-in; later
                    // entries are indented continuation lines without a number.
                    for (i = 0; i < TGsGlobal.WStates.ShowParameter.oNoMarkBottomNum; i++)
                    {
                        if (TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes[i] != 0 &&
                            TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams[i] != 0 && TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals[i] != 0)
                        {
                            if (i == 0)
                            {
                                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams[i] == 6)
                                {
                                    sz = string.Format("{0}.图中未注明底钢筋板厚{1}mm按{2}{3}@{4}双向拉通",
                                  sse, TGsGlobal.WStates.ShowParameter.oSlabThicks[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes[i]),
                                  6.5f, TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals[i]);
                                }
                                else
                                {
                                    sz = string.Format("{0}.图中未注明底钢筋板厚{1}mm按{2}{3}@{4}双向拉通",
                                    sse, TGsGlobal.WStates.ShowParameter.oSlabThicks[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes[i]),
                                    TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams[i], TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals[i]);
                                }
                            }
                            else
                            {
                                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams[i] == 6)
                                {
                                    sz = string.Format("  板厚{0}mm按{1}{2}@{3}双向拉通",
                                  TGsGlobal.WStates.ShowParameter.oSlabThicks[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes[i]),
                                  6.5f, TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals[i]);
                                }
                                else
                                {
                                    sz = string.Format("  板厚{0}mm按{1}{2}@{3}双向拉通",
                              TGsGlobal.WStates.ShowParameter.oSlabThicks[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.ShowParameter.chSlabBottomSteelTypes[i]),
                                TGsGlobal.WStates.ShowParameter.chSlabBottomSteelDiams[i], TGsGlobal.WStates.ShowParameter.oSlabBottomSteelIntervals[i]);
                                }
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                            yy += dr + yj;
                            if (fltal < tl) fltal = tl;
                            ymax = ymax - je - yj;
                        }
                    }
                    // sse advances once for the whole thickness group, no matter how many rows
                    // were printed.
                    sse++;
                }
                //小跨度板
                if (TGsGlobal.WStates.ShowParameter.fLittleSlabSpan > 0)
                {
                    // The small-span note takes three rows that share one number; the second and
                    // third rows are indented continuation text.
                    sz = string.Format("{0}.图中凡未注明钢筋的小跨度板", sse);
                    sse++;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                    yy += dr + yj;
                    if (fltal < tl) fltal = tl;
                    ymax = ymax - je - yj;
                    sz = string.Format("  支座筋和底筋按K8构造配筋,面筋伸入板长度为短跨L/4");
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                    yy += dr + yj;
                    if (fltal < tl) fltal = tl;
                    ymax = ymax - je - yj;
                    sz = string.Format("  (当短跨L<1500mm时,则拉通)");
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                    yy += dr + yj;
                    if (fltal < tl) fltal = tl;
                    ymax = ymax - je - yj;
                }
                // slabthick is printed as the default thickness in millimetres for slabs that
                // carry no thickness mark.
                sz = string.Format("{0}.图中未注明者板厚为{1}mm", sse, slabthick);
                sse++;

                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                yy += dr + yj;
                if (fltal < tl) fltal = tl;
                ymax = ymax - je - yj;

                sz = string.Format("{0}.底筋相同的相邻跨板施工时其底筋可以连通", sse);
                sse++;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                yy += dr + yj;
                if (fltal < tl) fltal = tl;
                ymax = ymax - je - yj;


                // From here on sss carries the note number. sse is reused later to hold a floor
                // label.
                sss = sse;
                // slabdeltheigh is stored in metres and printed in millimetres. The 0.0001 offset
                // keeps a product that lands just below a whole number, such as 49.99999 for 0.05,
                // from truncating to 49 instead of 50.
                sz = string.Format("{0}.板面标高相差不超过{1}mm时其间面筋连通设置", sss, (short)(slabdeltheigh * 1000f + 0.0001f));
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                yy += dr + yj;
                if (fltal < tl) fltal = tl;
                ymax = ymax - je - yj;

                // This row has no step down after it. The red step sketch is drawn on the same row
                // to the right of the text, and ymax moves down only after the sketch.
                sz = string.Format("  但施工时需做成");
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                yy += dr + yj;
                if (fltal < tl) fltal = tl;
                TCoord[] ddcooCoo;
                xmax = x + 11f * je * 0.6f;
                // y is raised 0.8 pitch above the row position so the sketch lines up with the
                // text beside it.
                y = ymax + 0.8f * je;
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.RED);
                // The six points trace a step. There is a short tick rising to y at xmax and a
                // level run of 2 pitches. Then a slope falls by 0.001 of the proportion over half
                // a pitch, a level run continues to 6 pitches, and a final drop ends the shape.
                ddcooCoo = new TCoord[6];
                ddcooCoo[0].x = xmax;
                ddcooCoo[0].y = y - 0.0015f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                ddcooCoo[1].x = xmax;
                ddcooCoo[1].y = y;
                ddcooCoo[2].x = xmax + 2.0f * je;
                ddcooCoo[2].y = y;
                ddcooCoo[3].x = xmax + 2.5f * je;
                ddcooCoo[3].y = y - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                ddcooCoo[4].x = xmax + 6f * je;
                ddcooCoo[4].y = y - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                ddcooCoo[5].x = xmax + 6f * je;
                ddcooCoo[5].y = y - 0.0025f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(ddcooCoo, 6, 1);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                // sss advances here because the elevation-difference note and its sketch used the
                // previous number.
                sss++;
                ymax = ymax - je - yj;

                // slabheigh is stored in millimetres and printed in metres, so 150 gives "H+0.15".
                // A negative value such as -50 gives "H-0.05" because the minus sign comes from
                // formatting the number itself. Values within 0.001 of zero print a plain H.
                y = slabheigh * 0.001f;
                if (Math.Abs(slabheigh) < 0.001)
                {
                    sz = string.Format("{0}.图中未注明者板面和梁顶标高为H,单位为m", sss);
                }
                else if (slabheigh > 0)
                {
                    sz = string.Format("{0}.图中未注明者板面和梁顶标高为H+{1},单位为m", sss, y);
                }
                else
                {
                    sz = string.Format("{0}.图中未注明者板面和梁顶标高为H{1},单位为m", sss, y);
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                yy += dr + yj;
                if (fltal < tl) fltal = tl;
                ymax = ymax - je - yj;

                if (TGsGlobal.WStates.ShowParameter.oSlabHNum > 0)
                {
                    // Each elevation legend row leaves blank spaces after 填 where a fill swatch is
                    // drawn. The swatch is a rectangle 4 by 1.1 pitches, starting 1.2 pitches
                    // right of x and 0.2 pitch above the row.
                    TCoord[] cCoo = new TCoord[5];
                    for (i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabHNum; i++)
                    {
                        if (Math.Abs(TGsGlobal.WStates.ShowParameter.fSlabHs[i]) < 0.001)
                        {
                            sz = string.Format("  填                        板标高为H");
                        }
                        else if (TGsGlobal.WStates.ShowParameter.fSlabHs[i] > 0)
                        {
                            sz = string.Format("  填                        板标高为H+{0}",
                            TGsGlobal.WStates.ShowParameter.fSlabHs[i]);
                        }
                        else
                        {
                            sz = string.Format("  填                        板标高为H{0}",
                            TGsGlobal.WStates.ShowParameter.fSlabHs[i]);
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                        yy += dr + yj;
                        if (fltal < tl) fltal = tl;
                        cCoo[0].x = x + 1.2f * je;
                        cCoo[0].y = ymax + 0.2f * je;
                        cCoo[1].x = cCoo[0].x + 4f * je;
                        cCoo[1].y = cCoo[0].y;
                        cCoo[2].x = cCoo[1].x;
                        cCoo[2].y = cCoo[1].y + 1.1f * je;
                        cCoo[3].x = cCoo[0].x;
                        cCoo[3].y = cCoo[2].y;
                        // The fifth point repeats the first and closes the rectangle.
                        cCoo[4].x = cCoo[0].x;
                        cCoo[4].y = cCoo[0].y;
                        float oScale;
                        Color oColor;
                        oScale = TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i];
                        oColor = TGsGlobal.WStates.BLUE;
                        // DOTS patterns are filled yellow and every other pattern blue. The
                        // literal "null" means no swatch fill is drawn, though the text row still
                        // appears.
                        if (TGsGlobal.WStates.ShowParameter.szSlabFills[i] == "DOTS")
                        {
                            oColor = TGsGlobal.WStates.YELLOW;
                        }
                        if (TGsGlobal.WStates.ShowParameter.szSlabFills[i] != "null")
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(0, 4, cCoo,
                                                    TGsGlobal.WStates.ShowParameter.szSlabFills[i], oScale, oColor);
                        }
                        ymax = ymax - je - yj;
                    }
                }

                // Uses the same swatch layout as the elevation legend, with each thickness
                // converted to millimetres by mTomm before printing.
                if (TGsGlobal.WStates.ShowParameter.oSlabTNum > 0)
                {
                    TCoord[] cCoo = new TCoord[5];
                    for (i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabTNum; i++)
                    {
                        sz = string.Format("  填                        板厚度为{0}mm",
                            TGsGlobal.WStates.GraphGroup.mTomm(TGsGlobal.WStates.ShowParameter.fSlabTs[i]));

                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                        yy += dr + yj;
                        if (fltal < tl) fltal = tl;
                        cCoo[0].x = x + 1.2f * je;
                        cCoo[0].y = ymax + 0.2f * je;
                        cCoo[1].x = cCoo[0].x + 4f * je;
                        cCoo[1].y = cCoo[0].y;
                        cCoo[2].x = cCoo[1].x;
                        cCoo[2].y = cCoo[1].y + 1.1f * je;
                        cCoo[3].x = cCoo[0].x;
                        cCoo[3].y = cCoo[2].y;
                        cCoo[4].x = cCoo[0].x;
                        cCoo[4].y = cCoo[0].y;
                        float oScale;
                        Color oColor;
                        oScale = TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i];
                        oColor = TGsGlobal.WStates.BLUE;
                        if (TGsGlobal.WStates.ShowParameter.szSlabTFills[i] == "DOTS")
                        {
                            oColor = TGsGlobal.WStates.YELLOW;
                        }
                        if (TGsGlobal.WStates.ShowParameter.szSlabTFills[i] != "null")
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(0, 4, cCoo,
                               TGsGlobal.WStates.ShowParameter.szSlabTFills[i], oScale, oColor);
                        }
                        ymax = ymax - je - yj;
                    }
                }

                sz = "  ";
                // Ranges of up to 11 floors (sfloor - ss ≤ 10) are listed one by one; longer
                // ranges print as first-last. Example: ss 4 and sfloor 7 list four floor labels
                // separated by commas.
                if (sfloor - ss <= 10)
                {
                    for (i = ss; i <= sfloor; i++)
                    {
                        // Floor labels come from JJRelation[i - 1].jian. Floor 1 prints as the
                        // foundation level name when bBase is set.
                        sss = TGsGlobal.WStates.JJRelation[i - 1].jian;
                        szzz = sss.ToString();
                        if (TGsGlobal.WStates.WorkDrawCtrl.bBase == true && i == 1)
                            sz += "基础层";
                        else
                            sz += szzz;
                        if (i != sfloor)
                            sz += ",";
                    }
                    sz += "楼层楼板面建筑标高H分别为:";
                }
                else
                {
                    sss = (short)TGsGlobal.WStates.JJRelation[ss - 1].jian;
                    // sse holds only the last floor's label here and no longer numbers notes.
                    sse = TGsGlobal.WStates.JJRelation[sfloor - 1].jian;
                    sz = string.Format("  {0}-{1}楼层楼板面建筑标高H分别为:", sss, sse);
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                yy += dr + yj;
                if (fltal < tl) fltal = tl;
                ymax = ymax - je - yj;

                sline = 0;
                sz = "  ";
                // Writes each floor's elevation, five values per row. The fifth value triggers
                // drawing the row and resets sline and sz, so continuation rows start without the
                // two-space indent.
                for (i = ss; i <= sfloor; i++)
                {
                    sline++;

                    // The jianheigh index is the floor label shifted by sscad minus 2, plus 1 when
                    // the label is negative. Example: jian 3 with sscad 1 gives sss 2 and reads
                    // jianheigh[1].
                    sss = (short)(TGsGlobal.WStates.JJRelation[i - 1].jian - 2 + TGsGlobal.WStates.WorkDrawCtrl.sscad);
                    if (TGsGlobal.WStates.JJRelation[i - 1].jian < 0)
                        sss++;

                    if (sline == 5)
                    {
                        if (i == sfloor)
                        {
                            // The last floor's value has no trailing comma and is followed by the
                            // "m" unit.
                            szzz = string.Format("{0:F2}", TGsGlobal.WStates.jianheigh[sss - 1]);
                        }
                        else
                        {
                            szzz = string.Format("{0:F2},", TGsGlobal.WStates.jianheigh[sss - 1]);
                        }

                        sz += szzz;

                        if (i == sfloor)
                            sz += "m";
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                        yy += dr + yj;
                        if (fltal < tl) fltal = tl;

                        sline = 0;
                        ymax = ymax - je - yj;
                        sz = "";
                    }

                    else
                    {
                        // Values that do not fill a row are joined with trailing commas and drawn
                        // later, either with the fifth value or after the loop.
                        szzz = string.Format("{0:F2},", TGsGlobal.WStates.jianheigh[sss - 1]);

                        sz += szzz;


                    }

                }
                // A final row holding fewer than five values is still pending after the loop, so
                // it is drawn here with the unit appended.
                if (sline != 0)
                {
                    sz += "m";
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ymax, sz, out dr, out tl, 0x100);
                    yy += dr + yj;
                    if (fltal < tl) fltal = tl;
                    ymax = ymax - je - yj;
                }
                // h and l report the block's total height and widest row, for use when the notes
                // are laid out later.
                rightdowndes.h = yy;
                rightdowndes.l = fltal;
                sz = "";
                // sz is rebuilt as the standard layer's name followed by 板钢筋图, and becomes the
                // title drawn below.
                TGsGlobal.WStates.GraphGroup.GetJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref sz, false);
                x = rightdowndes.x;
                sz += "板钢筋图";
                rightdowndes.h = yy;
                rightdowndes.l = fltal;
                if (bf == true)
                {
                    // The header is drawn last, at the anchor row that the first note skipped.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(rightdowndes.x, rightdowndes.y, "说明:", out dr, out tl, 0x100);
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            }

            //输出详图比例
            xmax = middowndes.x + je;
            // The title sits one pitch right of middowndes and is drawn with DrawRevitOnDRight.
            // Its width tl is kept in fltal, which sets the length of both underlines.
            ymax = middowndes.y;
            sss = (short)sz.Length;
            if (sss > 0)
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.01f, 0f, TGsGlobal.WStates.GraphColor.Text, "GS_Norm");
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDRight(xmax, ymax, sz, out dr, out tl, 0x100);

                fltal = tl;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.006f, 0f, TGsGlobal.WStates.GraphColor.Text, "GS_Norm");
                // The scale label reads 1:proportion, e.g. 1:100, in a smaller font. It is placed
                // one pitch right of the title's end and lowered by 0.0015 of the proportion.
                sz = string.Format("1:{0}", TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                ymax -= 0.0015f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(xmax + je, ymax, sz, out dr, out tl, 0x100);
                // middowndes gets the scale row's height and the combined width of title plus
                // scale label.
                middowndes.h = dr;
                middowndes.l = fltal + tl;

                // Two underlines span the title width and end at xmax. The first is a polyline
                // under SetPen(1, 5, BLACK); the second is a line under SetPen(1, 0, BLACK),
                // lowered by another 0.0015 of the proportion.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 5, TGsGlobal.WStates.BLACK);
                TCoord[] ddcooCoo = new TCoord[2];
                ddcooCoo[0].x = xmax - fltal;
                ddcooCoo[0].y = ymax;
                ddcooCoo[1].x = xmax;
                ddcooCoo[1].y = ymax;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(ddcooCoo, 2, 0x100);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.BLACK);
                ymax -= 0.0015f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(xmax - fltal, ymax, xmax, ymax, 0x100);

                // The pen and the title-size font are both released here, so no drawing state set
                // in this method outlives the call.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            }

        }

    }
}
