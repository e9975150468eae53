/*
 * Draws the annotation blocks of two kinds of structural drawings on the shared canvas: a numbered
 * note list anchored at rightdowndes and a scaled, underlined title at middowndes. PlotTemplateDes
 * writes slab-elevation and slab-thickness notes with hatched sample swatches, while
 * PlotBeamSteelDes writes notes on stirrups, hanger bars, erection bars and waist bars. Both
 * methods use one pattern: set a font, draw lines downward while collecting the sizes each draw
 * call reports, write those totals back into rightdowndes.h and .l, release the font, then draw
 * the title. Text height, gaps and line offsets all scale with the canvas proportion, so the
 * printed size stays fixed at any drawing scale.
 */
using Autodesk.Revit.DB;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

using PrivoNia.Modules.Steel;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// A stdlayer of 0 produces only the bottom title text and no notes; any other value is
        /// used as a one-based index into the standard-floor array, so it must not exceed that
        /// array's length.
        /// </summary>
        public void PlotTemplateDes(Int16 stdlayer)//打印出梁截面尺寸图纸说明
        {
            var ww = TGsGlobal.WStates;
            float x, y, lx, ly, wrate, titlelen, lh, textsize, gapw, gaph;
            string str;
            Int16 i, len;
            bool exist = false;

            // Text height in model units is 0.004 times the scale denominator, for example 0.4 at
            // 1:100, and gapw is half that. Every row step below is textsize + gapw.
            textsize = 0.004f * ww.DrawWindow.CanvasWin.proportion;
            gapw = textsize * 0.5f;

            // Elements drawn from here on go to the common layer until the notes switch to the
            // beam-section layer.
            ww.GraphGroup.AssignDwgGraphLayer("公共图层");
            // For stdlayer 0, str holds the title directly and the whole note block is skipped, so
            // nothing is drawn at rightdowndes.
            if (stdlayer == 0)
                str = "条基施工图";
            else
            {
                if (stdlayer != 1)
                {
                    // When stdlayer is 1 this lookup is skipped, because stdlayer - 2 would be
                    // negative.
                    TGeostdfloor prevst = ww.GeneralInform.StdFloor.geostdfloor[stdlayer - 2];
                }
                TGeostdfloor st = ww.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];

                // The "说明:" header is drawn at this anchor at the end of the branch, and the first
                // note row starts one step below it.
                x = (float)rightdowndes.x;
                y = (float)rightdowndes.y;//绘制图框右下角说明
                ww.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.004f, 0, ww.GraphColor.Text, "GS_Rein");
                // titlelen adds lx + gapw for every drawn row on top of a starting textsize. wrate
                // starts at 1 and keeps the largest lh seen, and both are stored in rightdowndes
                // afterwards.
                titlelen = 0;
                wrate = 1;
                titlelen += textsize;
                lx = x + 11 * textsize * 0.6f;
                ly = y - textsize - gapw;

                ww.GraphGroup.AssignDwgGraphLayer("梁截面尺寸");

                exist = true;
                // slabheigh is scaled by 0.001 for printing with three decimals, for example -50
                // gives gaph -0.050 and the text "H-0.050".
                gaph = slabheigh * 0.001f;
                // Values within 0.001 of zero print as plain H. Positive values get an explicit
                // '+', and negative ones carry their own minus sign from the format.
                if (Math.Abs(slabheigh) < 0.001)
                    str = string.Format("1.图中未注明者板面和梁顶标高为H,单位为m");
                else if (slabheigh > 0)
                    str = string.Format("1.图中未注明者板面和梁顶标高为H+{0:F3},单位为m", gaph);
                else
                    str = string.Format("1.图中未注明者板面和梁顶标高为H{0:F3},单位为m", gaph);
                // The rows in this block are left-anchored at x. The out values lx and lh feed the
                // titlelen sum and the wrate maximum.
                ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                titlelen = titlelen + lx + gapw;
                if (wrate < lh) wrate = lh;

                ly = ly - textsize - gapw;

                // One row is drawn per raised-slab elevation, with oSlabHNum as the count. The
                // fSlabHs, szSlabFills and oSlabFillsScale arrays must each hold at least that
                // many entries.
                if (ww.ShowParameter.oSlabHNum > 0) //有抬板标高
                {
                    // The five-point buffer is reused for every row and overwritten each time, so
                    // no data carries over between swatches.
                    TCoord[] coords = new TCoord[5];
                    for (i = 0; i < ww.ShowParameter.oSlabHNum; i++)
                    {
                        // Each fSlabHs value is printed without unit conversion. The run of spaces
                        // after the first character leaves room for the hatched swatch drawn into
                        // the same row.
                        if (Math.Abs(ww.ShowParameter.fSlabHs[i]) < 0.001)
                            str = string.Format("  填           板标高为H");
                        else if (ww.ShowParameter.fSlabHs[i] > 0)
                            str = string.Format("  填           板标高为H+{0:F3}", ww.ShowParameter.fSlabHs[i]);
                        else
                            str = string.Format("  填           板标高为H{0:F3}", ww.ShowParameter.fSlabHs[i]);

                        ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                        titlelen = titlelen + lx + gapw;
                        if (wrate < lh) wrate = lh;

                        // The swatch is a closed rectangle whose fifth point repeats the first. It
                        // starts 2 text heights right of x, is 5 text heights wide and 1.1 text
                        // heights tall, and its base sits 0.1 text height above the row's y.
                        coords[0].x = x + 2 * textsize;
                        coords[0].y = ly + 0.1f * textsize;
                        coords[1].x = coords[0].x + 5 * textsize;
                        coords[1].y = coords[0].y;
                        coords[2].x = coords[1].x;
                        coords[2].y = coords[1].y + 1.1f * textsize;
                        coords[3].x = coords[0].x;
                        coords[3].y = coords[2].y;
                        coords[4].x = coords[0].x;
                        coords[4].y = coords[0].y;

                        float xs = 75;
                        // The hatch scale comes from the per-row scale array.
                        xs = ww.ShowParameter.oSlabFillsScale[i];

                        // The DOTS pattern is drawn in yellow and every other pattern in blue.
                        Autodesk.Revit.DB.Color fillcolor = ww.BLUE;
                        if (ww.ShowParameter.szSlabFills[i] == "DOTS")
                            fillcolor = ww.YELLOW;

                        // An empty name or the literal text "null" means no hatch, so the row
                        // keeps its text but gets no swatch.
                        if (!string.IsNullOrEmpty(ww.ShowParameter.szSlabFills[i]) && ww.ShowParameter.szSlabFills[i] != "null")
                            ww.DrawWindow.CanvasWin.ShadowPoly(0, 4, coords, ww.ShowParameter.szSlabFills[i], xs, fillcolor);

                        // The row moves down only after both the text and the swatch have used the
                        // current ly.
                        ly = ly - textsize - gapw;
                    }
                }

                // The slab-thickness rows follow the same layout as the elevation rows above and
                // continue below them, using their own count, fill and scale arrays.
                if (ww.ShowParameter.oSlabTNum > 0) //有板厚
                {
                    TCoord[] tcoords = new TCoord[5];
                    for (i = 0; i < ww.ShowParameter.oSlabTNum; i++)
                    {
                        // Thickness values go through mTomm before printing, so the text shows
                        // millimetres.
                        str = string.Format("  填           板厚度为{0}mm", ww.GraphGroup.mTomm(ww.ShowParameter.fSlabTs[i]));
                        ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                        titlelen = titlelen + lx + gapw;
                        if (wrate < lh)
                            wrate = lh;
                        // This is the same swatch rectangle as in the elevation loop: offset 2
                        // text heights, 5 wide, 1.1 tall.
                        tcoords[0].x = x + 2 * textsize;
                        tcoords[0].y = ly + 0.1f * textsize;
                        tcoords[1].x = tcoords[0].x + 5 * textsize;
                        tcoords[1].y = tcoords[0].y;
                        tcoords[2].x = tcoords[1].x;
                        tcoords[2].y = tcoords[1].y + 1.1f * textsize;
                        tcoords[3].x = tcoords[0].x;
                        tcoords[3].y = tcoords[2].y;
                        tcoords[4].x = tcoords[0].x;
                        tcoords[4].y = tcoords[0].y;
                        float xs = 75;
                        xs = ww.ShowParameter.oSlabTFillsScale[i];
                        Autodesk.Revit.DB.Color fillcolor = ww.BLUE;
                        if (ww.ShowParameter.szSlabTFills[i] == "DOTS")
                            fillcolor = ww.YELLOW;
                        if (!string.IsNullOrEmpty(ww.ShowParameter.szSlabTFills[i]) && ww.ShowParameter.szSlabTFills[i] != "null")
                            ww.DrawWindow.CanvasWin.ShadowPoly(0, 4, tcoords, ww.ShowParameter.szSlabTFills[i], xs, fillcolor);
                        ly = ly - textsize - gapw;
                    }
                }

                // The default-thickness note is always numbered 2, whatever the number of swatch
                // rows drawn before it.
                str = string.Format("2.图中未注明者板厚为{0}mm", slabthick);
                ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                titlelen = titlelen + lx + gapw;
                if (wrate < lh)
                    wrate = lh;
                ly = ly - textsize - gapw;

                // The accumulated titlelen and wrate are published on rightdowndes so that other
                // code can size around the note block.
                rightdowndes.h = titlelen;
                rightdowndes.l = wrate;

                //---写图名称
                str = "";
                // The title starts from the layer name of the window's current stdlayer, not from
                // the stdlayer parameter, and the drawing-type suffix is appended to it.
                ww.GraphGroup.GetJLayerName(ww.DrawWindow.stdlayer, ref str, false);

                x = (float)rightdowndes.x;
                // The suffix depends on whether the GBAColHead list holds a first element.
                if (GBAColHead != null && GBAColHead.First != null)//存在墙柱
                    str += ("墙柱梁板模板图");
                else str += "柱梁板模板图";

                rightdowndes.h = titlelen;
                rightdowndes.l = wrate;
                // The header is drawn last, at the anchor point itself. Reusing ly as an out
                // argument is safe here because no more rows follow.
                if (exist)
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft((float)rightdowndes.x, (float)rightdowndes.y, "说明:", out lx, out ly, 256);
                // This releases the font set at the start of the note block, before the title sets
                // its own fonts.
                ww.DrawWindow.CanvasWin.DelFont();
            }

            //写下方中间图名
            x = (float)middowndes.x + textsize;
            // The title anchor is middowndes, shifted right by one text height.
            y = (float)middowndes.y;
            len = (Int16)str.Length;
            // An empty title skips the title, scale text and both underlines.
            if (len > 0)
            {
                // The title uses a 0.01 font, 2.5 times the note size.
                ww.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.01f, 0, ww.GraphColor.Text, "GS_Norm");
                ww.DrawWindow.CanvasWin.DrawRevitOnDRight(x, y, str, out lx, out ly, 256);
                // The second out value of the title draw is kept as the underline length, so both
                // lines run from x - titlelen to x.
                titlelen = ly;
                ww.DrawWindow.CanvasWin.DelFont();

                ww.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.006f, 0, ww.GraphColor.Text, "GS_Norm");
                // The scale label shows the canvas proportion, for example "1:100".
                str = string.Format("1:{0}", ww.DrawWindow.CanvasWin.proportion); //显示比例
                // The scale text and the first underline sit 0.0015 × proportion below the title
                // baseline, which is 0.15 at 1:100.
                y -= 0.0015f * ww.DrawWindow.CanvasWin.proportion;
                ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x + textsize, y, str, out lx, out ly, 256);
                // middowndes receives the scale-text lx and the sum of the title and scale-text
                // out values, for use elsewhere.
                middowndes.h = lx;
                middowndes.l = titlelen + ly;

                // The first underline is a two-point polyline drawn with the pen set here.
                ww.DrawWindow.CanvasWin.SetPen(1, 5, ww.BLACK);

                // Both points share the scale-text y, so the polyline is horizontal.
                TCoord[] c = new TCoord[2];
                c[0].x = x - titlelen;
                c[0].y = y;
                c[1].x = x;
                c[1].y = y;
                ww.DrawWindow.CanvasWin.DrawAPolyline(c, 2, 256);
                ww.DrawWindow.CanvasWin.DelPen(exist: false);


                // The second underline uses a separate pen setting and sits another 0.0015 ×
                // proportion lower.
                ww.DrawWindow.CanvasWin.SetPen(1, 0, ww.BLACK);
                y -= 0.0015f * ww.DrawWindow.CanvasWin.proportion;
                ww.DrawWindow.CanvasWin.Line(x - titlelen, y, x, y, 256);
                ww.DrawWindow.CanvasWin.DelPen(exist: false);
                ww.DrawWindow.CanvasWin.DelFont();
            }
        }


        /// <summary>
        /// Uses the same stdlayer convention as PlotTemplateDes. A non-null sDownMiddleTitel
        /// replaces the default "梁钢筋图" suffix of the bottom title.
        /// </summary>
        public void PlotBeamSteelDes(Int16 stdlayer, string sDownMiddleTitel = null)//打印出梁钢筋图图纸说明
        {
            var ww = TGsGlobal.WStates;
            float x, y, lx, ly, wrate, titlelen, lh, textsize, gapw;
            string str, res;
            Int16 len;
            bool exist = false;

            // Uses the same scale-dependent text height and gap as the template notes.
            textsize = 0.004f * ww.DrawWindow.CanvasWin.proportion;
            gapw = textsize * 0.5f;

            ww.GraphGroup.AssignDwgGraphLayer("公共图层");
            // A stdlayer of 0 skips every note and draws only this fixed title.
            if (stdlayer == 0)
                str = "条基施工图";
            else
            {
                if (stdlayer != 1)
                {
                    //标准层要写层名称
                    TGeostdfloor prevst = ww.GeneralInform.StdFloor.geostdfloor[stdlayer - 2];
                }
                // stdlayer - 1 must be a valid index into the standard-floor array.
                TGeostdfloor st = ww.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];

                x = (float)rightdowndes.x;
                y = (float)rightdowndes.y; //绘制图框右下角说明

                ww.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.004f, 0, ww.GraphColor.Text, "GS_Rein");
                titlelen = 0;
                wrate = 1;
                titlelen += textsize;
                lx = x + 11 * textsize * 0.6f;
                // The first note row sits one step below the anchor, leaving room for the "说明:"
                // header.
                ly = y - textsize - gapw;
                // Initial values are published before any note is drawn and are overwritten with
                // the final totals at the end of the block.
                rightdowndes.h = titlelen;
                rightdowndes.l = wrate;

                // Note numbers are assigned as rows are emitted. Notes after the first are
                // numbered from 2 when note 1 is present and from 1 otherwise.
                Int16 indexnum = 1;

                ///////生成图纸说明开始
                if (mgnum != 0 || djnum != 0)//存在密箍或者吊筋
                {
                    // Only this note sets exist, so the "说明:" header appears only when mgnum or
                    // djnum is nonzero.
                    exist = true;
                    indexnum++;
                    str = "1.除注明外";
                    // Three cases: only mgnum nonzero, only djnum nonzero, or both nonzero. The
                    // first part of the sentence goes into str and the bar specification into res.
                    if (mgnum != 0 && djnum == 0)
                    {
                        // When chMJSameBeamNoShow is 1, the text says the dense stirrups match the
                        // beam stirrups and no mg count, grade or diameter is printed.
                        if (ww.ShowParameter.chMJSameBeamNoShow == 1)
                        {
                            str += ("梁集中重处密箍直径同梁箍筋");
                            res = "";
                        }
                        else
                        {
                            str += ("梁集中重处密箍均为");
                            // The specification is count, grade symbol and diameter run together,
                            // for example mgnum 6, a grade symbol and diameter 8 give "6" + symbol
                            // + "8".
                            res = string.Format("{0}{1}{2}", mgnum, ww.GraphGroup.GetSteelNo(mgtype), mgdiameter);
                        }
                    }
                    else if (mgnum == 0 && djnum != 0)
                    {
                        // When only hanger bars exist, their specification is printed and the
                        // stirrup flag is not consulted.
                        str += ("梁集中重处吊筋均为");
                        res = string.Format("{0}{1}{2}", djnum, ww.GraphGroup.GetSteelNo(djtype), djdiameter);
                    }
                    else
                    {
                        // When both kinds exist, the hanger-bar specification is always appended
                        // after this if/else. With the flag set, it follows the "same as beam
                        // stirrups" text.
                        if (ww.ShowParameter.chMJSameBeamNoShow == 1)
                        {
                            str += ("梁集中重处密箍直径同梁箍筋,吊筋均为");
                            res = "";
                        }
                        else
                        {
                            str += ("梁集中重处密箍和吊筋均为");
                            // The trailing comma separates the dense-stirrup specification from
                            // the hanger-bar specification appended below it.
                            res = string.Format("{0}{1}{2},",
                                mgnum, ww.GraphGroup.GetSteelNo(mgtype), mgdiameter);
                        }
                        res += string.Format("{0}{1}{2}",
                            djnum, ww.GraphGroup.GetSteelNo(djtype), djdiameter);
                    }
                    str += res;

                    // Each note row updates titlelen and wrate and then steps ly down one row.
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;
                }

                //图纸说明 index.架立筋
                if (ww.ShowParameter.chNoShowJLSteel == 1)
                {
                    // Post-increment prints the current number, then advances it for the next
                    // note.
                    str = string.Format("{0}.图中未注明的架立筋", indexnum); indexnum++;
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;

                    // The grade symbol comes from the beam main-steel setting. The 12, 14 and 16
                    // diameters in the second row are fixed in the text.
                    sbyte mainlevel = ww.GraphGroup.GetSteelLevel(ww.GeneralInform.beammainsteel);

                    // This row prints the three span-length bands for erection bars, each using
                    // the same grade symbol.
                    str = string.Format("   L<4m取{0}12,4<=L<6m取{1}14,L>=6m取{2}16",
                        ww.GraphGroup.GetSteelNo(mainlevel),
                        ww.GraphGroup.GetSteelNo(mainlevel),
                        ww.GraphGroup.GetSteelNo(mainlevel));

                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;


                }

                //图纸说明 index.箍筋
                if (ww.ShowParameter.chMajorDensityDiam != 0 && ww.ShowParameter.chMajorDensityJMInter != 0
                    && ww.ShowParameter.chMajorDensityNJMInter != 0
                    && ww.ShowParameter.chSecondDensityDiam != 0 && ww.ShowParameter.chSecondDensityJMInter != 0
                    && ww.ShowParameter.chSecondDensityNJMInter != 0)
                {
                    // This first branch runs only when all six frame-beam and secondary-beam
                    // stirrup values are nonzero and prints both kinds in one line. The grade
                    // symbol for all stirrup text comes from the beamdensity setting.
                    sbyte mainlevel = ww.GraphGroup.GetSteelLevel(ww.GeneralInform.beamdensity);

                    str = string.Format("{0}.图中未注明的梁箍筋：", indexnum);
                    indexnum++;
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;

                    // The leg-count rule by beam width b is fixed text shared by all three stirrup
                    // branches.
                    str = string.Format("  b<350 2肢,350<=b<=600 4肢,>600 6肢");
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;
                    // With chShow65 set to 1, a stored diameter of 6 prints as 6.5, and other
                    // diameters print as stored.
                    if (ww.ShowParameter.chShow65 == 1
                        && ww.ShowParameter.chMajorDensityDiam == 6)
                    {
                        // Different dense and non-dense spacings print as "@dense/non-dense", for
                        // example diameter 8 with 100 and 200 gives "8@100/200". Equal spacings
                        // print a single value.
                        if (ww.ShowParameter.chMajorDensityJMInter != ww.ShowParameter.chMajorDensityNJMInter)
                            str = string.Format("  框架梁{0}{1}@{2}/{3},",
                                ww.GraphGroup.GetSteelNo(mainlevel), 6.5f,
                                ww.ShowParameter.chMajorDensityJMInter,
                                ww.ShowParameter.chMajorDensityNJMInter);
                        else
                            str = string.Format("  框架梁{0}{1}@{2},",
                                ww.GraphGroup.GetSteelNo(mainlevel), 6.5f,
                                ww.ShowParameter.chMajorDensityJMInter);
                    }
                    else
                    {
                        if (ww.ShowParameter.chMajorDensityJMInter != ww.ShowParameter.chMajorDensityNJMInter)
                            str = string.Format("  框架梁{0}{1}@{2}/{3},",
                                ww.GraphGroup.GetSteelNo(mainlevel), ww.ShowParameter.chMajorDensityDiam,
                                ww.ShowParameter.chMajorDensityJMInter,
                                ww.ShowParameter.chMajorDensityNJMInter);
                        else
                            str = string.Format("  框架梁{0}{1}@{2},",
                                ww.GraphGroup.GetSteelNo(mainlevel), ww.ShowParameter.chMajorDensityDiam,
                                ww.ShowParameter.chMajorDensityJMInter);
                    }
                    // The secondary-beam part follows the same 6.5 and spacing rules as the
                    // frame-beam part, and it is appended to the same row.
                    if (ww.ShowParameter.chShow65 == 1
                        && ww.ShowParameter.chSecondDensityDiam == 6)
                    {
                        if (ww.ShowParameter.chSecondDensityJMInter != ww.ShowParameter.chSecondDensityNJMInter)
                            res = string.Format("次梁{0}{1}@{2}/{3},",
                            ww.GraphGroup.GetSteelNo(mainlevel), 6.5f,
                            ww.ShowParameter.chSecondDensityJMInter,
                            ww.ShowParameter.chSecondDensityNJMInter);
                        else
                            res = string.Format("次梁{0}{1}@{2}",
                            ww.GraphGroup.GetSteelNo(mainlevel), 6.5f,
                            ww.ShowParameter.chSecondDensityJMInter);
                    }
                    else
                    {
                        if (ww.ShowParameter.chSecondDensityJMInter != ww.ShowParameter.chSecondDensityNJMInter)
                            res = string.Format("次梁{0}{1}@{2}/{3},",
                            ww.GraphGroup.GetSteelNo(mainlevel),
                            ww.ShowParameter.chSecondDensityDiam,
                            ww.ShowParameter.chSecondDensityJMInter,
                            ww.ShowParameter.chSecondDensityNJMInter);
                        else
                            res = string.Format("次梁{0}{1}@{2}",
                            ww.GraphGroup.GetSteelNo(mainlevel), ww.ShowParameter.chSecondDensityDiam,
                            ww.ShowParameter.chSecondDensityJMInter);
                    }
                    // The frame-beam and secondary-beam specifications go out as a single row.
                    str += (res);
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;
                }
                else if (ww.ShowParameter.chMajorDensityDiam != 0 && ww.ShowParameter.chMajorDensityJMInter != 0
                    && ww.ShowParameter.chMajorDensityNJMInter != 0)
                {
                    // This branch runs when only the frame-beam stirrup values are all nonzero.
                    sbyte mainlevel = ww.GraphGroup.GetSteelLevel(ww.GeneralInform.beamdensity);

                    // These format strings end in a newline, and the string goes to the draw call
                    // unchanged.
                    str = string.Format("{0}.图中未注明的梁箍筋：\n", indexnum++);
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;

                    str = string.Format("  b<350 2肢,350<=b<=600 4肢,>600 6肢\n");
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;

                    if (ww.ShowParameter.chShow65 == 1
                        && ww.ShowParameter.chMajorDensityDiam == 6)
                    {
                        if (ww.ShowParameter.chMajorDensityJMInter != ww.ShowParameter.chMajorDensityNJMInter)
                            str = string.Format("  框架梁{0}{1}@{2}/{3}",
                                ww.GraphGroup.GetSteelNo(mainlevel), 6.5f,
                                ww.ShowParameter.chMajorDensityJMInter,
                                ww.ShowParameter.chMajorDensityNJMInter);
                        else
                            str = string.Format("  框架梁{0}{1}@{2}",
                                ww.GraphGroup.GetSteelNo(mainlevel),
                                6.5f,
                                ww.ShowParameter.chMajorDensityJMInter);
                    }
                    else
                    {
                        if (ww.ShowParameter.chMajorDensityJMInter != ww.ShowParameter.chMajorDensityNJMInter)
                            str = string.Format("  框架梁{0}{1}@{2}/{3}",
                                ww.GraphGroup.GetSteelNo(mainlevel),
                                ww.ShowParameter.chMajorDensityDiam,
                                ww.ShowParameter.chMajorDensityJMInter,
                                ww.ShowParameter.chMajorDensityNJMInter);
                        else
                            str = string.Format("  框架梁{0}{1}@{2}",
                                ww.GraphGroup.GetSteelNo(mainlevel),
                                ww.ShowParameter.chMajorDensityDiam,
                                ww.ShowParameter.chMajorDensityJMInter);
                    }

                    // The row position drops an extra step when the secondary-beam spacings
                    // differ, even though this branch prints only the frame-beam line. That leaves
                    // an empty row above it.
                    if (ww.ShowParameter.chSecondDensityJMInter != ww.ShowParameter.chSecondDensityNJMInter)
                    {
                        ly = ly - textsize - gapw;
                    }

                    // The frame-beam specification is the last row of this branch.
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;

                }
                else if (ww.ShowParameter.chSecondDensityDiam != 0 && ww.ShowParameter.chSecondDensityJMInter != 0
                    && ww.ShowParameter.chSecondDensityNJMInter != 0)
                {
                    // This branch runs when only the secondary-beam stirrup values are all
                    // nonzero, and it prints a secondary-beam line only.
                    sbyte mainlevel = ww.GraphGroup.GetSteelLevel(ww.GeneralInform.beamdensity);

                    str = string.Format("{0}.图中未注明的梁箍筋：", indexnum++);
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;

                    str = string.Format("  b<350 2肢,350<=b<=600 4肢,>600 6肢\n");
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;

                    ly = ly - textsize - gapw;

                    // The 6.5 display rule here checks the secondary-beam diameter.
                    if (ww.ShowParameter.chShow65 == 1
                        && ww.ShowParameter.chSecondDensityDiam == 6)
                    {
                        if (ww.ShowParameter.chSecondDensityJMInter != ww.ShowParameter.chSecondDensityNJMInter)
                            str = string.Format("  次梁{0}{1}@{2}/{3},\n",
                                ww.GraphGroup.GetSteelNo(mainlevel), 6.5f,
                                ww.ShowParameter.chSecondDensityJMInter,
                                ww.ShowParameter.chSecondDensityNJMInter);
                        else
                            str = string.Format("  次梁{0}{1}@{2}\n",
                                ww.GraphGroup.GetSteelNo(mainlevel), 6.5f,
                                ww.ShowParameter.chSecondDensityJMInter);
                    }
                    else
                    {
                        if (ww.ShowParameter.chSecondDensityJMInter != ww.ShowParameter.chSecondDensityNJMInter)
                            str = string.Format("  次梁{0}{1}@{2}/{3},\n",
                                ww.GraphGroup.GetSteelNo(mainlevel), ww.ShowParameter.chSecondDensityDiam,
                                ww.ShowParameter.chSecondDensityJMInter,
                                ww.ShowParameter.chSecondDensityNJMInter);
                        else
                            str = string.Format("  次梁{0}{1}@{2}\n",
                                ww.GraphGroup.GetSteelNo(mainlevel),
                                ww.ShowParameter.chSecondDensityDiam,
                                ww.ShowParameter.chSecondDensityJMInter);
                    }

                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;
                }

                //图纸说明 index.梁构造腰筋
                if (ww.ShowParameter.chNoMarkWaist == 1)
                {
                    // The waist-bar note is a single fixed sentence that takes the next number.
                    str = string.Format("{0}.图中未注明的梁构造腰筋请查看总说明\n", indexnum++);
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, ly, str, out lx, out lh, 256);
                    titlelen = titlelen + lx + gapw;
                    if (wrate < lh) wrate = lh;
                    ly = ly - textsize - gapw;
                }

                // The title is built from the window's current stdlayer layer name plus a suffix.
                str = ""; //写图名称
                ww.GraphGroup.GetJLayerName(ww.DrawWindow.stdlayer, ref str, false);

                x = (float)rightdowndes.x;
                // A caller-supplied suffix replaces the default beam-steel title suffix.
                if (sDownMiddleTitel != null)
                    str += (sDownMiddleTitel);
                else str += ("梁钢筋图");

                rightdowndes.h = titlelen;
                rightdowndes.l = wrate;
                // The header is skipped when no hanger-bar or dense-stirrup note was drawn, even
                // if later notes were written.
                if (exist)
                    ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(
                        (float)rightdowndes.x, (float)rightdowndes.y, "说明:", out lx, out ly, 256);
                ww.DrawWindow.CanvasWin.DelFont();
            }

            //写下方中间图名
            x = (float)middowndes.x + textsize;
            // The title block layout below matches PlotTemplateDes: anchor offset, fonts, scale
            // text and two underlines.
            y = (float)middowndes.y;
            // The title is skipped entirely when str is empty.
            len = (Int16)str.Length;
            if (len > 0)
            {
                ww.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.01f, 0, ww.GraphColor.Text, "GS_Norm");

                // The second out value of this call becomes titlelen, which sets the underline
                // span from x - titlelen to x.
                ww.DrawWindow.CanvasWin.DrawRevitOnDRight(x, y, str, out lx, out ly, 256);

                // From here titlelen holds the title measure, no longer the note-block total.
                titlelen = ly;
                ww.DrawWindow.CanvasWin.DelFont();

                ww.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.006f, 0, ww.GraphColor.Text, "GS_Norm");

                str = string.Format("1:{0}", ww.DrawWindow.CanvasWin.proportion);//显示比例
                // At 1:100, each 0.0015 × proportion drop is 0.15, which places the scale text and
                // the first underline below the title.
                y -= 0.0015f * ww.DrawWindow.CanvasWin.proportion;
                ww.DrawWindow.CanvasWin.DrawRevitOnDLeft(x + textsize, y, str, out lx, out ly, 256);
                middowndes.h = lx;
                middowndes.l = titlelen + ly;

                // The first underline is drawn as a polyline with this pen, and the pen is
                // released immediately after.
                ww.DrawWindow.CanvasWin.SetPen(1, 5, ww.BLACK);

                TCoord[] ss = new TCoord[2];
                ss[0].x = x - titlelen;
                ss[0].y = y;
                ss[1].x = x;
                ss[1].y = y;
                ww.DrawWindow.CanvasWin.DrawAPolyline(ss, 2, 256);
                ww.DrawWindow.CanvasWin.DelPen(exist: false);

                // The second underline sits a further 0.0015 × proportion lower, and the pen and
                // title font are released afterwards.
                ww.DrawWindow.CanvasWin.SetPen(1, 0, ww.BLACK);
                y -= 0.0015f * ww.DrawWindow.CanvasWin.proportion;
                ww.DrawWindow.CanvasWin.Line(
                    x - titlelen, y, x, y, 256); //下横线

                ww.DrawWindow.CanvasWin.DelPen(exist: false);
                ww.DrawWindow.CanvasWin.DelFont();
            }
        }
    }
}
