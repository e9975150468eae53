/*
 * Draws and reads drawing-sheet data for a group of structural graphics, all through the shared
 * TGsGlobal.WStates state rather than through fields of its own. PlotReinfSort lays out numbered
 * reinforcement legends in a corner of the canvas, placed by the first page size that fits the
 * drawing extents. ReadProportion reads a scale and extents from a per-layer side file, and
 * GetPageIndex matches them to a page; ReadProportions repeats this for several layers. Other
 * methods copy start numbers and column settings to and from dialog objects, walk the slab and
 * wall lists to draw fills, and look up fills by slab height or thickness. TransDensity parses a
 * bar-spacing string into two density cells.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using GsNetControlLibrary;
using System.Linq;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Draws up to three legend columns, one for each of the slabdi, slabdl and slabdil flags,
        /// each row showing a steel label beside a circled index. The font set below is released by
        /// DelFont at the end; the early return comes before SetFont, so no font is left open on
        /// that path.
        /// </summary>
        public void PlotReinfSort()
        {
            // With none of the three flags set there is nothing to draw.
            if (!TGsGlobal.WStates.ShowParameter.slabdi && !TGsGlobal.WStates.ShowParameter.slabdl &&
                !TGsGlobal.WStates.ShowParameter.slabdil)
            {
                return;
            }
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("板面钢筋字串");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                                 1.8f*
                                                 TGsGlobal.WStates.ShowFont.
                                                     reinforce, (float) 0.0,
                                                 TGsGlobal.WStates.GraphColor.
                                                     Text, "GS_Rein");

            // i and j are the drawing height and width divided by the canvas proportion, which
            // puts them in the same units as the page sizes they are compared with below.
            var i = (TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize - TGsGlobal.WStates.DrawWindow.CanvasWin.y_minsize)/
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            var j = (TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize - TGsGlobal.WStates.DrawWindow.CanvasWin.x_minsize)/
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fox, foy;

            // If oPageNum is zero the loop never runs and the legends are placed against the bare
            // canvas corner with zero offsets.
            fox = foy = (float) 0.0;
            short k;
            k = 0;
            float fpl, fpw;
            for (; k < TGsGlobal.WStates.pPageInform.oPageNum; k++)
            {
                // A nonzero chPageDirs entry swaps length and width, so the same page is tested in
                // its other orientation.
                if (TGsGlobal.WStates.pPageInform.chPageDirs[k] == 0)
                {
                    fpl = TGsGlobal.WStates.pPageInform.fPageLengths[k];
                    fpw = TGsGlobal.WStates.pPageInform.fPageWidths[k];
                }
                else
                {
                    fpl = TGsGlobal.WStates.pPageInform.fPageWidths[k];
                    fpw = TGsGlobal.WStates.pPageInform.fPageLengths[k];
                }
                // A page is taken when its size with a 20% margin exceeds both drawing extents;
                // the last page is the fallback. Example: extents 30000 by 20000 at proportion 100
                // give j=300 and i=200; a page with fpl 420 and fpw 297 gives 504 > 300 and 356.4
                // > 200, so it is chosen.
                if ((i < 1.2f*fpw && j < 1.2f*fpl) ||
                    k == TGsGlobal.WStates.pPageInform.oPageNum - 1)
                {
                    fox = TGsGlobal.WStates.pPageInform.fPageRights[k];
                    foy = TGsGlobal.WStates.pPageInform.fPageTops[k];
                    break;
                }
            }

            // fWidth is the font height from SetFont scaled by the canvas proportion. With
            // reinforce 3 and proportion 100 it is 540, so the column starts 4860 left of
            // x_maxsize and 1620 below y_maxsize, before the page offsets.
            var fWidth = 1.8f*TGsGlobal.WStates.ShowFont.reinforce*
                         TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            if (TGsGlobal.WStates.ShowParameter.slabdi)
            {
                // Each legend block computes the same starting corner, inset by the chosen page's
                // fPageRights and fPageTops values scaled to canvas units.
                var fordx = TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize -
                            9*fWidth - fox*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                var fordy = TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize -
                            3*fWidth - foy*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                string text;
                float dx, dy;
                string temp;

                for (k = 0; k < TGsGlobal.WStates.ReinfSort.number; k++)
                {
                    text = "";
                    // When chShow65 is 1, a stored diameter of 6 is printed as 6.5; all other
                    // diameters are printed as stored.
                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 &&
                        TGsGlobal.WStates.ReinfSort.diameter[k] == 6)
                    {
                        temp = string.Format("{0}{1}@{2}",
                                             TGsGlobal.WStates.GraphGroup.
                                                 GetSteelNo(
                                                     GetSteelLevel(
                                                         TGsGlobal.WStates.
                                                             GeneralInform.
                                                             slabsteelclass)),
                                             6.5f,
                                             TGsGlobal.WStates.ReinfSort.
                                                 interval[k]);
                    }
                    else
                    {
                        temp = string.Format("{0}{1}@{2}",
                                             TGsGlobal.WStates.GraphGroup.
                                                 GetSteelNo(
                                                     GetSteelLevel(
                                                         TGsGlobal.WStates.
                                                             GeneralInform.
                                                             slabsteelclass)),
                                             TGsGlobal.WStates.ReinfSort.
                                                 diameter[k],
                                             TGsGlobal.WStates.ReinfSort.
                                                 interval[k]);
                    }
                    text += temp;

                    // The label is left-aligned at fordx, and the row number is centred
                    // 2*reinforce*proportion to its left with a circle drawn around it at the same
                    // point.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(
                        fordx, fordy, text, out dx, out dy, 256);
                    temp = (k + 1).ToString();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(
                        fordx - 2*
                        TGsGlobal.WStates.ShowFont.reinforce*
                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                        fordy, temp, out dx, out dy, 256);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitCircleStr(
                        fordx - 2*
                        TGsGlobal.WStates.ShowFont.reinforce*
                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                        fordy, temp);
                    // Rows step down by 3*reinforce*proportion; with reinforce 3 and proportion
                    // 100 that is 900 per row.
                    fordy -= 3*TGsGlobal.WStates.ShowFont.reinforce*
                             TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
            }
            if (TGsGlobal.WStates.ShowParameter.slabdl)
            {
                var fordx = TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize -
                            9*fWidth - fox*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                var fordy = TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize -
                            3*fWidth - foy*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                float dx, dy;
                for (k = 0; k < TGsGlobal.WStates.SlabSort.number; k++)
                {
                    // Rows in this block show diameter and length separated by a slash, with no
                    // spacing.
                    var text = string.Format("{0}{1}/{2}",
                                             TGsGlobal.WStates.GraphGroup.
                                                 GetSteelNo(
                                                     GetSteelLevel(
                                                         TGsGlobal.WStates.
                                                             GeneralInform.
                                                             slabsteelclass)),
                                             TGsGlobal.WStates.SlabSort.
                                                 diameter[k],
                                             TGsGlobal.WStates.SlabSort.
                                                 length[k]);
                    string temp = (k + 1).ToString();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(
                        fordx, fordy, text, out dx, out dy, 256);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(
                        fordx - 2*
                        TGsGlobal.WStates.ShowFont.reinforce*
                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                        fordy, temp, out dx, out dy, 256);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitCircleStr(
                        fordx - 2*
                        TGsGlobal.WStates.ShowFont.reinforce*
                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                        fordy, temp);
                    fordy -= 3*TGsGlobal.WStates.ShowFont.reinforce*
                             TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
            }
            if (TGsGlobal.WStates.ShowParameter.slabdil)
            {
                var fordx = TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize -
                            9*fWidth - fox*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                var fordy = TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize -
                            3*fWidth - foy*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                if (TGsGlobal.WStates.ShowParameter.slabdil)
                {
                    // The BreinSort rows are drawn only when b11G101Slab is false. Their index
                    // numbers continue after the SreinSort count, so the two lists share one
                    // numbering without overlap.
                    if (!TGsGlobal.WStates.ShowParameter.b11G101Slab)
                    {
                        for (k = 0; k < TGsGlobal.WStates.BreinSort.number; k++)
                        {
                            string text;
                            if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 &&
                                TGsGlobal.WStates.BreinSort.diameter[k] == 6)
                            {
                                text = string.Format(
                                    "{0}{1}@{2}/{3}",
                                    TGsGlobal.WStates.GraphGroup.
                                        GetSteelNo(
                                            GetSteelLevel(
                                                TGsGlobal.WStates.GeneralInform.
                                                    slabsteelclass)), 6.5f,
                                    TGsGlobal.WStates.BreinSort.interval[k],
                                    TGsGlobal.WStates.BreinSort.length[k]);
                            }
                            else
                            {
                                text = string.Format(
                                    "{0}{1}@{2}/{3}",
                                    TGsGlobal.WStates.GraphGroup.
                                        GetSteelNo(
                                            GetSteelLevel(
                                                TGsGlobal.WStates.GeneralInform.
                                                    slabsteelclass)),
                                    TGsGlobal.WStates.BreinSort.diameter[k],
                                    TGsGlobal.WStates.BreinSort.interval[k],
                                    TGsGlobal.WStates.BreinSort.length[k]);
                            }
                            string temp = (k + 1 + TGsGlobal.WStates.SreinSort.number).ToString();
                            float dx, dy;
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(
                                fordx, fordy, text, out dx, out dy, 256);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.
                                DrawRevitOnDMiddle(
                                    fordx -
                                    2*
                                    TGsGlobal.WStates.ShowFont.reinforce*
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.
                                        proportion, fordy, temp, out dx,
                                    out dy, 256);

                            TGsGlobal.WStates.DrawWindow.CanvasWin.
                                DrawRevitCircleStr(
                                    fordx -
                                    2*
                                    TGsGlobal.WStates.ShowFont.reinforce*
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.
                                        proportion, fordy, temp);
                            fordy -= 3*TGsGlobal.WStates.ShowFont.reinforce*
                                     TGsGlobal.WStates.DrawWindow.
                                         CanvasWin.proportion;
                        }
                    }
                    // The SreinSort rows start a second column a further 9*fWidth to the left,
                    // back at the top row. This reset runs whether or not the BreinSort rows were
                    // drawn.
                    fordx = TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize -
                            9*fWidth - 9*fWidth - fox*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    fordy = TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize -
                            3*fWidth - foy*
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }

                // SreinSort rows are numbered from 1, matching the offset used for the BreinSort
                // rows above.
                for (k = 0; k < TGsGlobal.WStates.SreinSort.number; k++)
                {
                    string text;
                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 &&
                        TGsGlobal.WStates.SreinSort.diameter[k] == 6)
                    {
                        text = string.Format(
                            "{0}{1}@{2}/{3}",
                            TGsGlobal.WStates.GraphGroup.
                                GetSteelNo(
                                    GetSteelLevel(
                                        TGsGlobal.WStates.GeneralInform.
                                            slabsteelclass)), 6.5f,
                            TGsGlobal.WStates.SreinSort.interval[k],
                            TGsGlobal.WStates.SreinSort.length[k]);
                    }
                    else
                    {
                        text = string.Format(
                            "{0}{1}@{2}/{3}",
                            TGsGlobal.WStates.GraphGroup.
                                GetSteelNo(
                                    GetSteelLevel(
                                        TGsGlobal.WStates.GeneralInform.
                                            slabsteelclass)),
                            TGsGlobal.WStates.SreinSort.diameter[k],
                            TGsGlobal.WStates.SreinSort.interval[k],
                            TGsGlobal.WStates.SreinSort.length[k]);
                    }
                    string temp = (k + 1).ToString();
                    float dx, dy;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(
                        fordx, fordy, text, out dx, out dy, 256);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(
                        fordx - 2*
                        TGsGlobal.WStates.ShowFont.reinforce*
                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                        fordy, temp, out dx, out dy, 256);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitCircleStr(
                        fordx - 2*
                        TGsGlobal.WStates.ShowFont.reinforce*
                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                        fordy, temp);
                    fordy -= 3*TGsGlobal.WStates.ShowFont.reinforce*
                             TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
        }

        /// <summary>
        /// Fills the two arrays for layers 1 to oStdLayerNum, storing layer n at index n-1. Both
        /// arrays must already hold at least oStdLayerNum elements. Where a layer's file cannot be
        /// read, that entry keeps whatever value it had.
        /// </summary>
        public void ReadProportions(short oStdLayerNum, ref short[] oProportions, ref short[] oPageSizes)
        {
            for (short i = 0; i < oStdLayerNum; i++)
            {
                short oProp, oPage;
                float fMinsizeX, fMinsizeY, fMaxsizeX, fMaxsizeY;
                if (ReadProportion((short) (i + 1), out oProp,
                                   out oPage, out fMinsizeX, out fMinsizeY,
                                   out fMaxsizeX, out fMaxsizeY))
                {
                    oProportions[i] = oProp;
                    oPageSizes[i] = oPage;
                }
            }
        }

        /// <summary>
        /// Reads the scale and extents for one layer from a file beside the current drawing file,
        /// then finds the matching page. On every false return the outputs hold defaults: scale
        /// 100, page 0 and zero extents.
        /// </summary>
        public bool ReadProportion(short stdlayer, out short oProp,
                                   out short oPage, out float fMinsizeX,
                                   out float fMinsizeY, out float fMaxsizeX,
                                   out float fMaxsizeY)
        {
            oProp = 100;
            oPage = 0;
            fMinsizeX = fMinsizeY = fMaxsizeX = fMaxsizeY = (float) 0.0;
            var tmp = TGsGlobal.WStates.Path.FileName;
            if (tmp.Length == 0)
            {
                return false;
            }
            // The name must have an extension to replace; a name with no dot returns false.
            var ipos = tmp.LastIndexOf(".");
            if (ipos < 0)
            {
                return false;
            }
            tmp = tmp.Substring(0, ipos);
            // For example, a drawing file "a.dat" with stdlayer 3 gives "a.F3".
            tmp = tmp + ".F" + stdlayer;
            if (!File.Exists(tmp))
            {
                return false;
            }
            var fs = new FileStream(tmp, FileMode.Open, FileAccess.Read);
            var r = new BinaryReader(fs);
            // A 30-unit header is read and discarded before the Int16 scale and the four Single
            // extents, so the fields must follow in exactly this order.
            CyriLin.ReadString(r, 30, null);
            oProp = r.ReadInt16();
            fMinsizeX = r.ReadSingle();
            fMinsizeY = r.ReadSingle();
            fMaxsizeX = r.ReadSingle();
            fMaxsizeY = r.ReadSingle();
            r.Close();
            fs.Close();
            // The page index is computed only after the file is closed, from the values just read.
            oPage = GetPageIndex(oProp, fMinsizeX, fMinsizeY, fMaxsizeX,
                                 fMaxsizeY);
            return true;
        }

        /// <summary>
        /// Returns the first page whose length and width, in the orientation given by chPageDirs,
        /// are within 0.1 of the extents divided by oProp. Example: an x extent of 42000 and a y
        /// extent of 29700 at oProp 100 give 420 by 297. If nothing matches, the last page is
        /// returned, and 0 when there are no pages at all.
        /// </summary>
        public short GetPageIndex(short oProp, float fMinsizeX, float fMinsizeY,
                                  float fMaxsizeX, float fMaxsizeY)
        {
            // With oProp 0 the float division yields infinity or NaN rather than throwing, so no
            // page matches and the last page is returned.
            var fl = (fMaxsizeX - fMinsizeX)/oProp;
            var fw = (fMaxsizeY - fMinsizeY)/oProp;
            for (short i = 0; i < TGsGlobal.WStates.pPageInform.oPageNum; i++)
            {
                float fpl, fpw;
                if (TGsGlobal.WStates.pPageInform.chPageDirs[i] == 0)
                {
                    fpl = TGsGlobal.WStates.pPageInform.fPageLengths[i];
                    fpw = TGsGlobal.WStates.pPageInform.fPageWidths[i];
                }
                else
                {
                    fpl = TGsGlobal.WStates.pPageInform.fPageWidths[i];
                    fpw = TGsGlobal.WStates.pPageInform.fPageLengths[i];
                }
                if ((Math.Abs(fl - fpl) < (float) 0.1 &&
                     Math.Abs(fw - fpw) < (float) 0.1) ||
                    i == TGsGlobal.WStates.pPageInform.oPageNum - 1)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Copies the four start numbers into the shared state, narrowing each to short. A value
        /// outside the short range does not fit and wraps in the default unchecked context.
        /// </summary>
        public void SetStartNumber(CStartNumber StartNumber)
        {
            TGsGlobal.WStates.FromNumber.column = (short) StartNumber.m_iCol;
            TGsGlobal.WStates.FromNumber.secondbeam = (short) StartNumber.m_iSBeam;
            TGsGlobal.WStates.FromNumber.majorbeam = (short) StartNumber.m_iMBeam;
            TGsGlobal.WStates.FromNumber.slab = (short) StartNumber.m_iSlab;
        }

        /// <summary>
        /// This is the reverse of SetStartNumber, widening the shared short values back into the
        /// dialog object.
        /// </summary>
        public void GetStartNumber(CStartNumber StartNumber)
        {
            StartNumber.m_iCol = TGsGlobal.WStates.FromNumber.column;
            StartNumber.m_iSBeam = TGsGlobal.WStates.FromNumber.secondbeam;
            StartNumber.m_iMBeam = TGsGlobal.WStates.FromNumber.majorbeam;
            StartNumber.m_iSlab = TGsGlobal.WStates.FromNumber.slab;
        }

        public void SetColGraphInfo(CColGraphInfo Info)
        {
            // The old array is dropped first, so when the incoming list is empty geostdfloor stays
            // null and number is 0.
            TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor = null; // 删除原有 信息
            TGsGlobal.WStates.GeneralInform.ColSteel.number = 0;
            // number and the array length are both set from the same Count, so later loops over
            // number stay within the array.
            if (Info.ColSteel.geostdfloor.Count > 0)
            {
                TGsGlobal.WStates.GeneralInform.ColSteel.number = (short) Info.ColSteel.geostdfloor.Count;
                TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor = new short[Info.ColSteel.geostdfloor.Count];
                for (int i = 0; i < Info.ColSteel.geostdfloor.Count; i++)
                {
                    TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[i] = Info.ColSteel.geostdfloor[i];
                }
            }
            // m_bThird true is stored as heighshow 0 and false as 1; GetColGraphInfo maps these
            // back the same way, so a set followed by a get returns the same flag.
            if (Info.m_bThird)
            {
                TGsGlobal.WStates.heighshow = 0;
            }
            else
            {
                TGsGlobal.WStates.heighshow = 1;
            }
        }

        public void GetColGraphInfo(CColGraphInfo Info)
        {
            // The list is cleared first, so it ends up holding exactly number entries from the
            // shared array.
            Info.ColSteel.geostdfloor.Clear();
            for (int i = 0; i < TGsGlobal.WStates.GeneralInform.ColSteel.number; i++)
            {
                Info.ColSteel.geostdfloor.Add(TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[i]);
            }
            if (TGsGlobal.WStates.heighshow == 1)
            {
                Info.m_bThird = false;
            }
            else
            {
                Info.m_bThird = true;
            }
            Info.SetJZStartNumber(TGsGlobal.WStates);
        }


        /// <summary>
        /// Passes the layer list to each column in ColumnTableHead in turn. The result is always
        /// true, whatever the columns report.
        /// </summary>
        public bool CheckColSteel(List<short> layer)
        {
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                foreach (TGBContColumn t in ColumnTableHead)
                {
                    t.CheckColSteel(layer);
                }
            }
            return true;
        }

        public void PlotSlabFill() //绘制板填充
        {
            // A zero or negative height-fill count means no fills are configured, so the slab
            // lists are not walked.
            if (TGsGlobal.WStates.ShowParameter.oSlabHNum <= 0)
            {
                return;
            }

            // The do-while loops are entered only after First has been checked for null, so each
            // body runs on a real node; the same pattern is used in the two methods below.
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                TLinkedListNode<TContSlab> node = ContSlabHead.First;
                do
                {
                    if (node.Value.SlabHead != null && node.Value.SlabHead.First != null)
                    {
                        TLinkedListNode<TWSlab> innernode = node.Value.SlabHead.First;
                        do
                        {
                            innernode.Value.ShowSlabFill();
                            innernode = innernode.Next;
                        } while (innernode != null);
                    }
                    node = node.Next;
                } while (node != null);
            }
        }

        /// <summary>
        /// This mirrors PlotSlabFill, but is gated by the thickness-fill count and calls
        /// ShowSlabTFill on each slab.
        /// </summary>
        public void PlotSlabTFill() //绘制板厚填充
        {
            if (TGsGlobal.WStates.ShowParameter.oSlabTNum <= 0)
            {
                return;
            }
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                TLinkedListNode<TContSlab> node = ContSlabHead.First;
                do
                {
                    if (node.Value.SlabHead != null && node.Value.SlabHead.First != null)
                    {
                        TLinkedListNode<TWSlab> innernode = node.Value.SlabHead.First;
                        do
                        {
                            innernode.Value.ShowSlabTFill();
                            innernode = innernode.Next;
                        } while (innernode != null);
                    }
                    node = node.Next;
                } while (node != null);
            }
        }

        public void PlotSlabHoleFill() //绘制板洞填充
        {
            // Only the literal text "null" in both settings disables hole fills; an empty string
            // does not.
            if (TGsGlobal.WStates.ShowParameter.szHoleShadowFill == "null" &&
                TGsGlobal.WStates.ShowParameter.szStairShadowFill == "null")
            {
                return;
            }
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                TLinkedListNode<TContSlab> node = ContSlabHead.First;
                do
                {
                    if (node.Value.SlabHead != null && node.Value.SlabHead.First != null)
                    {
                        TLinkedListNode<TWSlab> innernode = node.Value.SlabHead.First;
                        do
                        {
                            // Only slabs whose T is at or below 0.015 get a hole fill; all other
                            // slabs are skipped.
                            if (innernode.Value.T <= 0.015f)
                            {
                                innernode.Value.ShowSlabHoleFill();
                            }
                            innernode = innernode.Next;
                        } while (innernode != null);
                    }
                    node = node.Next;
                } while (node != null);
            }
        }

        /// <summary>
        /// Searches the configured heights in order and returns the first whose value is within
        /// 0.001 of fH. For example, fH 0.1 matches a stored 0.1005. Without a match the outputs
        /// are an empty name and scale 0, and the result is false.
        /// </summary>
        public bool GetSlabFill(float fH, out string szSlabFill, out float fScale)
        {
            for (short i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabHNum; i++)
            {
                if (Math.Abs(fH - TGsGlobal.WStates.ShowParameter.fSlabHs[i]) < (float) 0.001)
                {
                    szSlabFill = TGsGlobal.WStates.ShowParameter.szSlabFills[i];
                    fScale = TGsGlobal.WStates.ShowParameter.oSlabFillsScale[i];
                    return true;
                }
            }
            szSlabFill = "";
            fScale = (float) 0.0;
            return false;
        }

        /// <summary>
        /// Works like GetSlabFill, but uses the thickness table and its own fill names and scales.
        /// </summary>
        public bool GetSlabTFill(float fT, out string szSlabFill, out float fScale)
        {
            for (short i = 0; i < TGsGlobal.WStates.ShowParameter.oSlabTNum; i++)
            {
                if (Math.Abs(fT - TGsGlobal.WStates.ShowParameter.fSlabTs[i]) < (float) 0.001)
                {
                    szSlabFill = TGsGlobal.WStates.ShowParameter.szSlabTFills[i];
                    fScale = TGsGlobal.WStates.ShowParameter.oSlabTFillsScale[i];
                    return true;
                }
            }
            szSlabFill = "";
            fScale = (float) 0.0;
            return false;
        }

        /// <summary>
        /// Only column-wall entries whose GetGraphType is 1 are cast to TWWall and filled; all
        /// other entries are passed over.
        /// </summary>
        public void FillBranch() //填充分支
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> node = ColWallHead.First;
                do
                {
                    if (node.Value.GetGraphType() == 1)
                    {
                        ((TWWall) node.Value).FillBranch();
                    }
                    node = node.Next;
                } while (node != null);
            }
        }


        /// <summary>
        /// The marks are tested in the order $, %, &amp; and #, and the first one present decides
        /// the class, so "$...#" gives 1. A string with none of them gives 3.
        /// </summary>
        public sbyte GetSteelClass(string szSteelStr)
        {
            if (szSteelStr.Contains("$"))
            {
                return 1;
            }
            if (szSteelStr.Contains("%"))
            {
                return 2;
            }
            if (szSteelStr.Contains("&"))
            {
                return 3;
            }
            if (szSteelStr.Contains("#"))
            {
                return 4;
            }
            return 3;
        }

        /// <summary>
        /// Parses a string of the form count mark diameter, optional slash and count, then @,
        /// spacing, optional slash and spacing, optional bracketed number. It builds one cell per
        /// spacing. Example: "2$12/3@150/200(4)" gives num 4, class 1, b1 -3, diameter 12, and
        /// spacings 150 and 200. An empty string, or one of 20 or more characters, returns true
        /// with null cells and num 0.
        /// </summary>
        public bool TransDensity(string str, ref TCell cell1, ref TCell cell2, ref short num)
        {
            cell1 = null;
            cell2 = null;
            num = 0;
            if (str.Length <= 0 || str.Length >= 20)
            {
                return true;
            }
            // num defaults to 2 and is replaced only by a number in brackets. A bracketed 0 or a
            // number that does not parse is set back to 2 below.
            num = 2;
            int ipos = str.IndexOf("(");
            string tmp;
            string tmps;
            short tmpsnum;
            if (ipos >= 0)
            {
                // tmps keeps everything before the bracket, and the bracket text is dropped from
                // what is parsed next.
                tmp = str.Substring(ipos + 1);
                tmps = str.Substring(0, ipos);
                ipos = tmp.IndexOf(")");
                if (ipos >= 0)
                {
                    tmp = tmp.Substring(0, ipos);
                    if (short.TryParse(tmp, out tmpsnum))
                    {
                        num = tmpsnum;
                    }
                }
            }
            else
            {
                tmps = str;
            }
            if (num == 0)
            {
                num = 2;
            }
            sbyte b1 = 0;
            sbyte sbyte_seat = 0;
            sbyte b3 = 0;
            short s_int1 = 100;
            short s_int2 = 100;
            var flag = false;
            var flag2 = false;
            sbyte tmpsbyte;

            // Without an @ nothing more is parsed, and the method returns false with both cells
            // null and num already set.
            ipos = tmps.IndexOf("@");
            if (ipos >= 0)
            {
                var head = tmps.Substring(0, ipos);
                tmp = tmps.Substring(ipos + 1);
                sbyte_seat = GetSteelClass(head);
                // Splitting on any of the four class marks leaves the bar count before the mark
                // and the diameter after it. With no mark, splitted has one element and the
                // diameter keeps its default.
                string[] splitted = head.Split(new char[] {'$', '%', '&', '#'});
                // A missing or non-numeric count becomes 1, so "$12@150" parses with b1 1.
                if (splitted[0].Length > 0 && sbyte.TryParse(splitted[0], out tmpsbyte))
                {
                    b1 = tmpsbyte;
                }
                if (b1 == 0)
                {
                    b1 = 1;
                }
                head = splitted.Length > 1 ? splitted[1] : "";
                string diameter;
                ipos = head.IndexOf("/");
                if (ipos >= 0)
                {
                    diameter = head.Substring(0, ipos);
                    // A number after the slash replaces the count with its negation; in "2$12/3"
                    // the 2 is overridden and b1 becomes -3.
                    if (sbyte.TryParse(head.Substring(ipos + 1), out tmpsbyte))
                    {
                        b1 = (sbyte) (-tmpsbyte);
                    }
                }
                else
                {
                    diameter = head;
                }
                if (sbyte.TryParse(diameter, out tmpsbyte))
                {
                    b3 = tmpsbyte;
                }
                flag = true;

                //s_int1, s_int2为第一跨和第二跨钢筋的间距
                ipos = tmp.IndexOf("/");
                // A single spacing is used for both spans. A second spacing of 0, or one that does
                // not parse after a slash, falls back to the first, and any spacing that does not
                // parse stays 100.
                if (ipos >= 0)
                {
                    if (short.TryParse(tmp.Substring(0, ipos), out tmpsnum))
                    {
                        s_int1 = tmpsnum;
                    }
                    diameter = tmp.Substring(ipos + 1);
                    if (short.TryParse(diameter, out tmpsnum))
                    {
                        s_int2 = tmpsnum;
                    }
                }
                else if (short.TryParse(tmp, out tmpsnum))
                {
                    s_int1 = s_int2 = tmpsnum;
                }
                if (s_int2 == 0)
                {
                    s_int2 = s_int1;
                }
                flag2 = true;
            }

            if (flag && flag2)
            {
                // Both cells share the bar count, class and diameter, and differ only in spacing.
                var tdensity1 = new TDensity(b1, sbyte_seat, b3, s_int1);
                cell1 = tdensity1;
                if (tdensity1 != null)
                {
                    var tdensity2 = new TDensity(b1, sbyte_seat, b3, s_int2);
                    cell2 = tdensity2;
                    if (tdensity2 != null)
                        return true;
                }
            }
            else
                return false;
            MessageBox.Show("CellNoroom");
            return false;
        }
    }
}
