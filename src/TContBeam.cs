/*
 * Models a continuous beam as an ordered linked list of spans and handles its binary save and
 * load, hit testing, which span section labels to show, where to place the beam's two labels, and
 * the text of its beam number. Write emits graphtype, three display flags, the x and y of two
 * label positions, a one-byte span count and then each span's own record. Read starts after the
 * graphtype, so the caller must already have read that tag, and it expects every span record to
 * begin with a signed type byte. Most methods read span data through TGsGlobal.WStates: a cell's
 * SizeToStates call loads shared Parameter fields, so each value must be copied out right after
 * its own call and before the next call overwrites it. InitConcentratePos sets connumpos and
 * simnumpos from the first span's annotation cells and the span geometry, and
 * MoveBeamSimpleShowPos can later push simnumpos off the beam.
 */
using GsNetTools;
using System;
using System.IO;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TContBeam : TWGraph
    {
      /// <summary>
      /// 连梁上的跨（TWBeam）
      /// </summary>
        public TLinkedList<TWBeam> BeamHead;
        /// <summary>
        /// Text built by GetBeamNumber; each call resets it to empty before building.
        /// </summary>
        public string BeamNum;

        public short m_oSortNo;

        /// <summary>
        /// Persisted as single signed bytes together with through and consimshow, so these fields
        /// must stay sbyte to keep the file layout.
        /// </summary>
        public sbyte numshow = 1;
        public sbyte consimshow = 1;
        /// <summary>
        /// Anchor of the concentrated annotation, set by InitConcentratePos; Write and Read store
        /// only its x and y.
        /// </summary>
        public TStrPos connumpos = new TStrPos();
        /// <summary>
        /// Anchor of the simplified plan annotation; only x and y are stored, but
        /// MoveBeamSimpleShowPos also reads its l member as a distance.
        /// </summary>
        public TStrPos simnumpos = new TStrPos();
        /// <summary>
        /// In the file this flag sits second, between numshow and consimshow, which differs from
        /// declaration order; Write and Read must keep the same order.
        /// </summary>
        public sbyte through = 1;//通长标记
        //show==1时是需要显示集中标注 = 2，引出但不显示，=0隐藏

        public int m_iTwoDimPointNum;

        /// <summary>
        /// Setting graphtype makes Write emit the continuous-beam tag, and creating the list here
        /// lets Read append spans without a null check.
        /// </summary>
        public TContBeam()
        {//构造函数
            graphtype = Type.BeamCont;
            BeamHead = new TLinkedList<TWBeam>();
        }
        /// <summary>
        /// A finalizer runs only when the collector gets to it, so the list is not emptied at any
        /// predictable time.
        /// </summary>
        ~TContBeam()
        {//析构
            if (BeamHead != null)
            {
                BeamHead.Clear();
                BeamHead = null;
            }
        }
        /// <summary>
        /// Layout: graphtype, numshow, through, consimshow, connumpos x and y, simnumpos x and y,
        /// span count byte, then each span's record in list order.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {//写文件
            stream.Write(graphtype);
            stream.Write(numshow);
            stream.Write(through);
            stream.Write(consimshow);
            stream.Write(connumpos.x);
            stream.Write(connumpos.y);
            stream.Write(simnumpos.x);
            stream.Write(simnumpos.y);

            // The count field is one byte, so the format can record 0 to 255 spans.
            byte num = 0;
            if (BeamHead != null)
            {
                num = (byte)BeamHead.Count;
            }
            // The count is written even when the list is null, so Read always finds it; a null
            // list yields a count of 0 and no span records.
            stream.Write(num);
            if (BeamHead != null)
            {
                foreach (TWBeam beam in BeamHead)
                {
                    beam.Write(stream);
                }
            }

        }

        /// <summary>
        /// Reads fields in the order Write stores them after graphtype. Returns false on an unknown
        /// span type or when a span's own Read fails; spans already appended stay in BeamHead.
        /// </summary>
        public override bool Read(System.IO.BinaryReader stream)
        {
            numshow = stream.ReadSByte();
            through = stream.ReadSByte();
            consimshow = stream.ReadSByte();
            connumpos.x = stream.ReadSingle();
            connumpos.y = stream.ReadSingle();
            simnumpos.x = stream.ReadSingle();
            simnumpos.y = stream.ReadSingle();
            byte num = stream.ReadByte();

            sbyte sty;
            // Runs once per stored span; with a count of 0 the list is left as it was.
            for (short i = 0; i < num; i++)
            {
                sty = stream.ReadSByte();
                TWBeam beam;
                // The leading type byte chooses the span class: Beam gives TMajorBeam, Brick gives
                // TBrickWall, Beam2 gives TSecondBeam; any other value shows a message box and
                // returns false, leaving the stream partway through the record.
                switch (sty)
                {
                    case (sbyte)Type.Beam:
                        beam = new TMajorBeam();
                        break;
                    case (sbyte)Type.Brick:
                        beam = new TBrickWall();
                        break;
                    case (sbyte)Type.Beam2:
                        beam = new TSecondBeam();
                        break;
                    default:
                        MessageBox.Show("BeamNo This Type");
                        return false;
                }
                // The span is appended before its data is read, so if its Read fails the partly
                // filled span still remains in the list.
                BeamHead.AddLast(beam);
                if (!beam.Read(stream)) return false;

                // A span whose m_chMaterial equals 5 sets the group-wide m_bHaveSteelBeam; this
                // method only ever sets that flag to true and never clears it.
                if (beam.m_chMaterial == 5)
                {
                    TGsGlobal.WStates.GraphGroup.m_bHaveSteelBeam = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Points every span back to csb through both ContBeam and m_pContBeam, so the two fields
        /// end up holding the same reference; an empty or null list is left untouched.
        /// </summary>
        public void SetContBeam(TContBeam csb)
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                foreach (TWBeam beam in BeamHead)
                {
                    beam.ContBeam = csb;
                    beam.m_pContBeam = csb;
                }
            }
        }

        /// <summary>
        /// Forwards to each span in list order; does nothing for a null or empty list.
        /// </summary>
        public void SetGBBeamForOrder()
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                foreach (TWBeam beam in BeamHead)
                {
                    beam.SetGBBeamForOrder();
                }
            }
        }

        /// <summary>
        /// Walks the spans from the first and returns the node of the first one whose OnGraph
        /// accepts (x, y), so an earlier span wins where spans overlap. Returning the node rather
        /// than the span lets the caller reach neighbours. Returns null for a null or empty list or
        /// when nothing is hit.
        /// </summary>
        public TLinkedListNode<TWBeam> OnBeam(float x, float y)
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                TLinkedListNode<TWBeam> pn;
                pn = BeamHead.First;
                do
                {
                    if (pn.Value.OnGraph(x, y))
                    {
                        return pn;
                    }
                    pn = pn.Next;
                }
                while (pn != null);
            }
            return null;
        }

        /// <summary>
        /// Calls each span's SetBeam with the span itself as the argument.
        /// </summary>
        public void SetBeam()
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                foreach (TWBeam beam in BeamHead)
                {
                    beam.SetBeam(beam);
                }
            }
        }

        /// <summary>
        /// The first and last spans always show their section. An interior span shows it only if it
        /// or either neighbour lacks GBBeam data or Cell[3], if any of the three Cell[3] is not
        /// PDouWord, or if its b or h differs from either neighbour. Example with spans A, B, C, D
        /// of 300x600, 300x600, 300x600, 250x500: B matches both neighbours and stays hidden, while
        /// C differs from D and is shown.
        /// </summary>
        public void SetSectShow()
        {
            //集中标注、集中标注中有相同的截面时，在梁平面截面标注中不再显示	
            bool bl;
            short b, h;
            short b1, h1;
            short b2, h2;
            TLinkedListNode<TWBeam> beamnode;
            // Needs at least one span: for an empty list First is null and the call below throws.
            short n = (short)BeamHead.Count;
            if (n <= 2) //只贯通一条连续梁时，或只有简支的一跨时，显示在平面标注梁端截面
            {
                BeamHead.First.Value.ShowSect();
                if (n == 2)
                {
                    BeamHead.Last.Value.ShowSect();
                }
                return;
            }
            BeamHead.First.Value.ShowSect();
            BeamHead.Last.Value.ShowSect();
            // Visits the second through the second-to-last span, so every visited node has both a
            // Previous and a Next.
            for (beamnode = BeamHead.First.Next; beamnode != BeamHead.Last; beamnode = beamnode.Next)
            {
                bl = false;
                if ((beamnode.Value.GBBeam == null) ||
                    (beamnode.Previous.Value.GBBeam == null) ||
                    (beamnode.Next.Value.GBBeam == null))
                {
                    bl = true;
                }
                else if ((beamnode.Value.GBBeam.Cell[3] == null) ||
                    (beamnode.Previous.Value.GBBeam.Cell[3] == null) ||
                    (beamnode.Next.Value.GBBeam.Cell[3] == null))
                {
                    bl = true;
                }
                else if ((beamnode.Value.GBBeam.Cell[3].GetCellType() != Type.PDouWord) ||
                    (beamnode.Previous.Value.GBBeam.Cell[3].GetCellType() != Type.PDouWord) ||
                    (beamnode.Next.Value.GBBeam.Cell[3].GetCellType() != Type.PDouWord))
                {
                    bl = true;
                }
                else
                {
                    // SizeToStates writes the section into the shared WSect, so h and b are copied
                    // here before the neighbour's call overwrites them.
                    beamnode.Value.GBBeam.Cell[3].SizeToStates();
                    h = TGsGlobal.WStates.Parameter.WSect.h;
                    b = TGsGlobal.WStates.Parameter.WSect.b;
                    beamnode.Previous.Value.GBBeam.Cell[3].SizeToStates();
                    h1 = TGsGlobal.WStates.Parameter.WSect.h;
                    b1 = TGsGlobal.WStates.Parameter.WSect.b;
                    beamnode.Next.Value.GBBeam.Cell[3].SizeToStates();
                    h2 = TGsGlobal.WStates.Parameter.WSect.h;
                    b2 = TGsGlobal.WStates.Parameter.WSect.b;
                    // b and h are short, so the 1e-3 tolerance in effect demands exact equality.
                    if (Math.Abs(b - b1) > 1e-3 || Math.Abs(h - h1) > 1e-3 ||
                        Math.Abs(b - b2) > 1e-3 || Math.Abs(h - h2) > 1e-3)
                    {
                        bl = true;
                    }
                }
                if (bl)
                {
                    beamnode.Value.ShowSect();
                }
            }
        }

        /// <summary>
        /// Leaves simnumpos alone for a virtual first span, a brick first span, a first span with
        /// no GBBeam, or one whose first line is a curved BeamSegment2 segment. Otherwise it gets a
        /// point (x, y) and an angle angle3 in degrees from FindAPosOnBeam, and if simnumpos lies
        /// closer to that point than h1 it is moved off the beam.
        /// </summary>
        public void MoveBeamSimpleShowPos()
        {
            //无名义高度的梁 标注在梁中线
            if (BeamHead.First.Value.IsVirtualBeam())
            {
                return;
            }
            if (BeamHead.First.Value.graphtype == Type.Brick)
            {
                return;
            }
            else if (BeamHead.First.Value.GBBeam == null)
            {
                return;
            }
            else if (BeamHead.First.Value.LineHead.First.Value.GetLineType() == Type.BeamSegment2)
            {
                return;
            }
            // x2 and y2 start as the current simnumpos and go in by reference with the other
            // outputs.
            float x2 = simnumpos.x, y2 = simnumpos.y, x, y, dist, angle3, olddist, ang3, ang3a, ang3b, oldang, newang;
            olddist = 0.0f;
            ang3b = ang3a = ang3 = angle3 = oldang = y = x = 0.0f;
            // The search distance comes from simnumpos.l, which Write and Read do not store.
            dist = simnumpos.l;
            // A nonzero result from FindAPosOnBeam stops the method before simnumpos is touched.
            if (FindAPosOnBeam(dist, ref x2, ref y2, ref x, ref y, ref angle3, ref ang3, ref ang3a, ref ang3b) != 0)
            {
                return;
            }
            // dist is reused here as the straight-line distance from the found point to the
            // current simnumpos.
            dist = (float)Math.Sqrt((x - simnumpos.x) * (x - simnumpos.x) + (y - simnumpos.y) * (y - simnumpos.y));
            // Half the first span's width, so the clearance is measured from the beam edge, not
            // its centre line.
            float BeamWidth = 0.5f * BeamHead.First.Value.GetWidth();
            // h1 is the beam number font height scaled by the canvas proportion, plus the half
            // width.
            float h1 = TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + BeamWidth;
            // Only a label that is too close moves; a label at least h1 away keeps its position.
            if (dist < h1)
            {
                // Converts angle3 from degrees to radians; 3.1415925f stands for pi here as in the
                // rest of the file.
                float cosa = (float)Math.Cos(angle3 * 3.1415925f / 180);
                float sina = (float)Math.Sin(angle3 * 3.1415925f / 180);
                // The offset (sin, -cos) is the direction turned 90 degrees clockwise, at distance
                // 0.5 times h1 from the found point. For angle3 = 0 the label lands straight below
                // (x, y) by half h1.
                simnumpos.x = x + 0.5f * h1 * sina;
                simnumpos.y = y - 0.5f * h1 * cosa;
            }

        }

        /// <summary>
        /// Does nothing unless the first span has GBBeam data with a GBContBeam. conl and simpl sum
        /// the gap from the beam plus one text line per shown annotation row. A span line is then
        /// chosen, and connumpos and simnumpos are placed at its midpoint, pushed out along the
        /// normal by those distances times the canvas proportion plus half the line width.
        /// </summary>
        public void InitConcentratePos()
        {
            if ((BeamHead == null) || (BeamHead.First == null) || (BeamHead.First.Value.GBBeam == null) || (BeamHead.First.Value.GBBeam.GBContBeam == null))
            {
                return;
            }
            TGBContBeam gc = BeamHead.First.Value.GBBeam.GBContBeam;
            TLinkedListNode<TWBeam> beamnode;
            TLinkedListNode<TLine> pn, pn1;
            float l, max, l1, l2, x1, y1, x2, y2, x3, y3, x4, y4, xl1, xl2, ang1, ang2, ang3, ang3a, ang3b, olddist, newang;
            int nl1, nl2;
            float conl;
            float simpl;
            bool cbb1, cbb2;
            // Both gap settings are scaled by 0.00001, 0.01 and the canvas proportion before use.
            float distCABeamReinfToBeam = 0.00001F * TGsGlobal.WStates.ShowParameter.chBeamAbutSteelDistToLine * 0.01F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float distBBeamReinfToBeam = 0.00001F * TGsGlobal.WStates.ShowParameter.chBeamBottomSteelDistToLine * 0.01F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The concentrated label starts with its gap plus one beamAg line height; each shown
            // row below adds one more line height plus line spacing.
            conl = distCABeamReinfToBeam + TGsGlobal.WStates.ShowFont.beamAg;//集中标注下面到梁的距离
            simpl = distBBeamReinfToBeam + TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.ShowParameter.fStringLineInter;//平面简化标注下面到梁的距离
            // A number cell adds a beamnumber font line instead of a beamAg line.
            if (gc.number != null)
            {
                conl += TGsGlobal.WStates.ShowFont.beamnumber + TGsGlobal.WStates.ShowParameter.fStringLineInter;
            }
            //导出文件顶标和底标性质为集中标注，如果显示会出现底标也会覆盖上去问题。
            if (TGsGlobal.WStates.ShowParameter.chBeamNoSectOneLine == 0 && gc.Cell[1] != null && gc.Cell[1].GetCellShow() == 1)
            {
                // Cell[1] counts only when chBeamNoSectOneLine is 0 and the cell's show state is
                // 1.
                conl += TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.ShowParameter.fStringLineInter;
            }
            // Cell[2] adds a row when shown.
            if (gc.Cell[2] != null && gc.Cell[2].GetCellShow() == 1)
            {
                conl += TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.ShowParameter.fStringLineInter;
            }
            // Cell[5] adds a row when shown.
            if (gc.Cell[5] != null && gc.Cell[5].GetCellShow() == 1)
            {
                conl += TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.ShowParameter.fStringLineInter;
            }
            if (gc.Cell[6] != null && gc.Cell[6].GetCellShow() == 1)
            {
                // A shown Cell[6] adds a row unless it is a PSteel cell whose loaded Steel.number
                // is 0 or more while chNoMarkWaist is nonzero.
                cbb1 = true;
                if (gc.Cell[6].GetCellType() == Type.PSteel)
                {
                    // Loads the steel data into the shared Parameter.Steel so its number can be
                    // tested.
                    gc.Cell[6].SizeToStates();
                    //显示钢筋“交代间距&直径时”左右标不显示
                    if (TGsGlobal.WStates.Parameter.Steel.number >= 0 && TGsGlobal.WStates.ShowParameter.chNoMarkWaist != 0)
                    {
                        cbb1 = false;
                    }
                }
                if (cbb1)
                {
                    conl += TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.ShowParameter.fStringLineInter;
                }
            }
            // Cell[7] adds a row when shown.
            if (gc.Cell[7] != null && gc.Cell[7].GetCellShow() == 1)
            {
                conl += TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.ShowParameter.fStringLineInter;
            }

            // When the first span's Cell[24], Cell[27] and Cell[33] are each missing or hidden,
            // conl is reduced by half a row. Example: a gap plus three rows becomes the gap plus
            // 2.5 rows.
            if (BeamHead.First.Value.GBBeam != null)
            { //集中标注、平面简化标注和平面简化标注梁弯折表下面到梁上边距离是不一样的  
                if (BeamHead.First.Value.GBBeam.Cell[24] == null || BeamHead.First.Value.GBBeam.Cell[24].GetCellShow() == 0)
                {
                    if (BeamHead.First.Value.GBBeam.Cell[27] == null || BeamHead.First.Value.GBBeam.Cell[27].GetCellShow() == 0)
                    {
                        if (BeamHead.First.Value.GBBeam.Cell[33] == null || BeamHead.First.Value.GBBeam.Cell[33].GetCellShow() == 0)
                        {
                            //稍微调整一下集中标注下面到梁的距离，提供美观度
                            conl -= 0.5f * (TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.ShowParameter.fStringLineInter);
                        }
                    }
                }
            }
            //计算需标注钢筋编码的线的最佳顺序
            if ((BeamHead != null) && (BeamHead.First != null))
            {
                // max holds the largest squared length seen. pn1 starts at the first span's first
                // line, so it has a value even if no line is longer than 0.
                max = 0.0f;
                bool bFound = false;
                pn1 = BeamHead.First.Value.LineHead.First;
                beamnode = BeamHead.First;
                do
                {
                    // Reading LineHead.First.Value assumes each span has at least one line.
                    pn = beamnode.Value.LineHead.First;
                    do
                    {
                        if (pn.Value.GetLineType() == Type.BeamSegment2)
                        {
                            // For a curved segment the innerpoint pairs are used as polar values,
                            // x a radius and y an angle in degrees, as the placement step below
                            // combines them with the arc centre.
                            TCBeamSeg pb = (TCBeamSeg)(pn.Value);
                            nl1 = pb.num1;
                            nl2 = pb.num2;
                            cbb1 = pb.left;
                            cbb2 = pb.right;
                            //不用管线的粗细影响，确保集中标注、平面简化标注等等都在梁欣上面
                            x1 = 0.5f * (beamnode.Value.innerpoint1[nl1].x + beamnode.Value.innerpoint2[nl1].x);
                            y1 = 0.25f * (beamnode.Value.innerpoint1[nl1].y + beamnode.Value.innerpoint2[nl1].y + beamnode.Value.innerpoint3[nl1].y + beamnode.Value.innerpoint4[nl1].y);
                            y2 = 0.25f * (beamnode.Value.innerpoint1[nl2].y + beamnode.Value.innerpoint2[nl2].y + beamnode.Value.innerpoint3[nl2].y + beamnode.Value.innerpoint4[nl2].y);
                            // The angular span is wrapped into 0 to 360. Example: y1 = 350 and y2
                            // = 10 give -340, which becomes 20 degrees.
                            y2 -= y1;
                            if (y2 < 0.0f)
                            {
                                y2 += 360.0f;
                            }
                            // Arc length is radius times the angle in radians, squared so it
                            // compares with the straight case. With radius 5 and 20 degrees: 1.745
                            // squared, about 3.05.
                            l1 = x1 * y2 * 3.1415925f / 180;//修正弧长
                            l1 *= l1;
                        }
                        else
                        {
                            TBeamSeg pb = (TBeamSeg)(pn.Value);
                            nl1 = pb.num1;
                            nl2 = pb.num2;
                            cbb1 = pb.left;
                            cbb2 = pb.right;
                            // Each end of a straight segment is the centroid of four inner points;
                            // l1 is the squared distance between the two ends.
                            x1 = 0.25f * (beamnode.Value.innerpoint1[nl1].x + beamnode.Value.innerpoint2[nl1].x + beamnode.Value.innerpoint3[nl1].x + beamnode.Value.innerpoint4[nl1].x);
                            y1 = 0.25f * (beamnode.Value.innerpoint1[nl1].y + beamnode.Value.innerpoint2[nl1].y + beamnode.Value.innerpoint3[nl1].y + beamnode.Value.innerpoint4[nl1].y);
                            x2 = 0.25f * (beamnode.Value.innerpoint1[nl2].x + beamnode.Value.innerpoint2[nl2].x + beamnode.Value.innerpoint3[nl2].x + beamnode.Value.innerpoint4[nl2].x);
                            y2 = 0.25f * (beamnode.Value.innerpoint1[nl2].y + beamnode.Value.innerpoint2[nl2].y + beamnode.Value.innerpoint3[nl2].y + beamnode.Value.innerpoint4[nl2].y);
                            l1 = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
                        }
                        if (max < l1)
                        {
                            pn1 = pn;
                            max = l1;
                        }
                        // Since l1 is squared, 8 means a length above about 2.83. The first such
                        // segment on a span that is not XBL and that is open on at least one side
                        // is taken at once and ends both loops; if none qualifies, the longest
                        // segment found wins.
                        if ((l1 > 8.0f) && (!beamnode.Value.IsXBL()))
                        {
                            if ((!cbb1) || (!cbb2))
                            {//连线左右不再连续  或者   左右都不连续
                                pn1 = pn;
                                bFound = true;
                                break;
                            }
                        }

                        pn = pn.Next;
                    }
                    while (pn != null);

                    // Stops the span loop once the inner loop has found a qualifying segment.
                    if (bFound)
                    {
                        break;
                    }
                    beamnode = beamnode.Next;
                }
                while (beamnode != null);

                if (pn1 != null)
                {
                    sbyte sty = pn1.Value.GetLineType();
                    TWBeam beam = null;
                    if (sty == Type.BeamSegment2)
                    {
                        // Curved case: the label goes at the middle angle of the arc from
                        // innerpoint1[0].y to innerpoint1[1].y, taken around the centre given by
                        // GetCPara.
                        beam = ((TCBeamSeg)(pn1.Value)).GetBeam();
                        if (beam != null)
                        {
                            float pxc, pyc;
                            ((TCBeamSeg)(pn1.Value)).GetCPara(out pxc, out pyc);
                            float ang11 = beam.innerpoint1[0].y;
                            float ang22 = beam.innerpoint1[1].y;
                            // Wraps the sweep across 0 degrees. Example: 350 to 30 gives 360 + 30
                            // - 350 = 40; half is 20, plus 350 gives 370, which becomes 10.
                            if (ang22 >= ang11)
                            {
                                ang3 = ang22 - ang11;
                            }
                            else
                            {
                                ang3 = 360.0f + ang22 - ang11;
                            }
                            ang3 = (ang3) * 0.5f + ang11;
                            if (ang3 >= 360.0f)
                            {
                                ang3 -= 360.0f;
                            }
                            newang = ang3;
                            ang3 = ang3 * 3.1415925f / 180;
                            float cosa = (float)Math.Cos(ang3);
                            float sina = (float)Math.Sin(ang3);
                            // ang1, ang2 and x3, y3 are the points at the two radii along the
                            // middle angle; the label base is their midpoint.
                            ang1 = pxc + beam.innerpoint1[0].x * cosa;
                            ang2 = pyc + beam.innerpoint1[0].x * sina;
                            x3 = pxc + beam.innerpoint2[0].x * cosa;
                            y3 = pyc + beam.innerpoint2[0].x * sina;
                            l = pn1.Value.GetWide();
                            // A direction strictly between 2 and 182 degrees uses the concentrated
                            // gap conl, and any other direction uses simpl.
                            if ((newang > 2.0f) && (newang < 182.0f))
                            {
                                olddist = conl * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * l;
                            }
                            else
                            {
                                olddist = simpl * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * l;
                            }
                            connumpos.x = 0.5f * (x3 + ang1) + olddist * (float)Math.Cos(newang * 3.1415925f / 180);
                            connumpos.y = 0.5f * (y3 + ang2) + olddist * (float)Math.Sin(newang * 3.1415925f / 180);

                            // simnumpos goes along the same direction at half the simpl gap.
                            // Returning here skips the straight-line placement.
                            olddist = 0.5f * simpl * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * l;
                            simnumpos.x = 0.5f * (x3 + ang1) + olddist * (float)Math.Cos(newang * 3.1415925f / 180);
                            simnumpos.y = 0.5f * (y3 + ang2) + olddist * (float)Math.Sin(newang * 3.1415925f / 180);
                            return;//标注线经过弧线连梁的名义高度中心线
                        }
                    }
                    else
                    {
                        // Straight case: ang1, ang2, ang3 and ang3a hold end-point coordinates
                        // here, not angles; ang11 is the segment direction in degrees.
                        beam = ((TBeamSeg)(pn1.Value)).GetBeam();
                        if (beam != null)
                        {
                            nl1 = ((TBeamSeg)(pn1.Value)).num1;//距离最远的两截面
                            nl2 = ((TBeamSeg)(pn1.Value)).num2;
                            cbb1 = ((TBeamSeg)(pn1.Value)).left;//是否左侧线
                            cbb2 = ((TBeamSeg)(pn1.Value)).right;//是否右侧线

                            ang1 = 0.5f * (beam.innerpoint1[nl1].x + beam.innerpoint2[nl1].x);
                            ang2 = 0.5f * (beam.innerpoint1[nl1].y + beam.innerpoint2[nl1].y);
                            ang3 = 0.5f * (beam.innerpoint1[nl2].x + beam.innerpoint2[nl2].x);
                            ang3a = 0.5f * (beam.innerpoint1[nl2].y + beam.innerpoint2[nl2].y);
                            float ang11 = TGsGlobal.GetAngle(ang1, ang2, ang3, ang3a);
                            // ang3b becomes the label normal. It is +90 from the segment
                            // direction, and -90 when only the right side is open. When both flags
                            // are equal and the normal falls outside 2 to 182 degrees it is
                            // flipped. Example: direction 180 gives 270, flipped to 90.
                            if (cbb1 == cbb2)
                            {//两侧都有线
                                ang3b = ang11 + 90.0f;
                                if (ang3b >= 360.0f)
                                {
                                    ang3b -= 360.0f;
                                }
                                if ((ang3b < 2.0f) || (ang3b >= 182.0f))
                                {//两侧都有线且标注在下方时
                                    ang3b += 180.0f;
                                    if (ang3b >= 360.0f)
                                    {
                                        ang3b -= 360.0f;
                                    }
                                }
                            }
                            else if (cbb1 == false)
                            {//左侧没有线
                                ang3b = ang11 + 90.0f;
                                if (ang3b >= 360.0f)
                                {
                                    ang3b -= 360.0f;
                                }
                            }
                            else
                            {//右侧没有线
                                ang3b = ang11 - 90.0f;
                                if (ang3b < 0.0f)
                                {
                                    ang3b += 360.0f;
                                }
                            }


                            // The label base is the midpoint of the segment.
                            ang1 = 0.5f * (ang1 + ang3);
                            ang2 = 0.5f * (ang2 + ang3a);
                            l = pn1.Value.GetWide();

                            if ((ang3b > 2.0f) && (ang3b < 182.0f))
                            {
                                olddist = conl * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * l;
                            }
                            else
                            {
                                olddist = simpl * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * l;
                            }
                            connumpos.x = ang1 + olddist * (float)Math.Cos(ang3b * 3.1415925f / 180);
                            connumpos.y = ang2 + olddist * (float)Math.Sin(ang3b * 3.1415925f / 180);

                            // With chAllBeamNoHasLine set to 1, the simplified label uses half the
                            // simpl gap; otherwise it uses a fixed 0.0005 times the proportion,
                            // plus half the line width in both cases.
                            if (TGsGlobal.WStates.ShowParameter.chAllBeamNoHasLine == 1)
                                olddist = 0.5f * simpl * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * l;
                            else
                                olddist = 0.0005F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * l;
                            // A normal between 2 and 182 degrees is turned 180 degrees, so
                            // simnumpos sits on the opposite side from connumpos; any other normal
                            // is kept.
                            if ((ang3b > 2.0f) && (ang3b < 182.0f))
                            {
                                ang3b += 180.0f;
                                if (ang3b >= 360.0f)
                                {
                                    ang3b -= 360.0f;
                                }
                            }
                            simnumpos.x = ang1 + olddist * (float)Math.Cos(ang3b * 3.1415925f / 180);
                            simnumpos.y = ang2 + olddist * (float)Math.Sin(ang3b * 3.1415925f / 180);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// ang is a direction in degrees that picks the x or y suffix: y when it lies strictly
        /// inside 45 to 135 or 225 to 315, x otherwise. For example, 90 gives y, while 45 and 0
        /// give x. The text is built from the first span that has GBBeam data and its GBContBeam
        /// cells, plus options in ShowParameter.
        /// </summary>
        public string GetBeamNumber(float ang = 0)
        {
            BeamNum = "";
            float x, y;
            sbyte n;
            TGBBeam gb;
            TLinkedListNode<TWBeam> beamnode = null;

            gb = null;
            // Looks for the first span with GBBeam data; beamnode stays on that span and is used
            // later for leftright.
            if (BeamHead != null && BeamHead.First != null)
            {
                beamnode = BeamHead.First;
                do
                {
                    if (beamnode.Value.GBBeam != null)
                    {
                        gb = beamnode.Value.GBBeam;
                        break;
                    }
                    beamnode = beamnode.Next;
                }
                while (beamnode != null);
            }
            // With no GBBeam on any span the result is the empty string.
            if (gb == null)
            {
                return BeamNum;
            }
            bool isXL = false;

            // isXL is set when the number cell has a major-beam type, Cell[0] is text containing
            // "A", and the beam has exactly one span.
            if (gb.GBContBeam != null && gb.GBContBeam.Cell[0] != null && gb.GBContBeam.Cell[0].GetCellType() == Type.Asc)
            {
                if (gb.GBContBeam.number == null)
                {
                    return "";
                }
                n = gb.GBContBeam.number.GetCellType();
                if ((n == Type.PMajorNum || n == Type.PJKZNO || n == Type.PWBeamNO))
                {
                    gb.GBContBeam.Cell[0].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.MyString.str.Contains("A") && BeamHead.Count == 1)//单跨时次梁A跨
                    {
                        isXL = true;
                    }
                }
            }
            float ang3, ang3b;
            if (!isXL)
            {
                // When leftright is 0 and the setting is not empty, the mirror prefix is added
                // first; an XL beam never gets it.
                if (beamnode.Value.leftright == 0)
                {
                    if (TGsGlobal.WStates.ShowParameter.szMirrorBeamNo.Length > 0)
                    {
                        BeamNum += TGsGlobal.WStates.ShowParameter.szMirrorBeamNo;
                    }
                }
            }
            // The general prefix follows, so the order is mirror prefix, then general prefix.
            BeamNum += TGsGlobal.WStates.ShowParameter.szBeamNoBefore;
            bool heng_choose = false;
            if (gb != null && gb.GBContBeam != null)
            {
                if (gb.GBContBeam.number == null)
                {
                    return "";
                }
                n = gb.GBContBeam.number.GetCellType();
                // Major-beam numbers: a W or J marker, then the type letters XBL "LL", KZL "KZL",
                // TZL "TZL", isXL "XL", otherwise "KL". Example: PJKZNO on an ordinary beam gives
                // "JKL".
                if (n == Type.PMajorNum || n == Type.PJKZNO || n == Type.PWBeamNO)
                {
                    // Loads the number into the shared MajorNum, JKMajorNum or WMajorNum read
                    // below.
                    gb.GBContBeam.number.SizeToStates();
                    string str;
                    long nl;
                    if (n == Type.PWBeamNO)
                    {
                        BeamNum += "W";
                    }
                    else if (n == Type.PJKZNO)
                    {
                        BeamNum += "J";
                    }
                    if (gb.GBContBeam.m_chBeamType == (sbyte)TWBeamStd.BeamType.XBL)
                    {
                        if (n == Type.PWBeamNO)
                        {
                            // For W numbers on XBL beams the text is reset to the general prefix,
                            // dropping both the mirror prefix and the W.
                            BeamNum = TGsGlobal.WStates.ShowParameter.szBeamNoBefore;
                        }
                        BeamNum += "LL";
                    }
                    else if (gb.GBContBeam.m_chBeamType == (sbyte)TWBeamStd.BeamType.KZL)
                    {
                        BeamNum += "KZL";
                    }
                    else if (gb.GBContBeam.m_chBeamType == (sbyte)TWBeamStd.BeamType.TZL)
                    {
                        BeamNum += "TZL";
                    }
                    else if (isXL)
                    {
                        if (n == Type.PWBeamNO)
                        {
                            BeamNum = TGsGlobal.WStates.ShowParameter.szBeamNoBefore;
                        }
                        BeamNum += "XL";
                    }
                    else
                    {
                        BeamNum += "KL";
                    }

                    // In axis-number mode no serial number is added: a dash, then the text of
                    // Cell[14] and Cell[15] when each is a text cell.
                    if (TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 1)
                    {
                        BeamNum += "-";
                        if (gb.Cell[14] != null && gb.Cell[14].GetCellType() == Type.Asc)
                        {
                            gb.Cell[14].SizeToStates();
                            BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                        }
                        if (gb.Cell[15] != null && gb.Cell[15].GetCellType() == Type.Asc)
                        {
                            gb.Cell[15].SizeToStates();
                            BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                        }
                    }
                    else
                    {
                        // nl stays 0 if n matches none of the branches below.
                        nl = 0;
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                        {
                            str = "";
                            TGsGlobal.WStates.GraphGroup.GetFromJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref str, false);
                            BeamNum += str;
                        }
                        if (gb.GBContBeam.m_chBeamType == (sbyte)TWBeamStd.BeamType.XBL)
                        {
                            if (TGsGlobal.WStates.ShowParameter.chLBeamNoAddHeng == 1)
                            {
                                BeamNum += "-";
                                heng_choose = true;
                            }
                            if (n == Type.PMajorNum)
                            {
                                // XBL serials count from oLLBeamFirstNo. Example: stored number 12
                                // and oLLBeamFirstNo 10 give 3.
                                nl = TGsGlobal.WStates.Parameter.MajorNum.number - TGsGlobal.WStates.FromNumber.oLLBeamFirstNo + 1;
                            }
                            else if (n == Type.PJKZNO)
                            {
                                nl = TGsGlobal.WStates.Parameter.JKMajorNum.number - TGsGlobal.WStates.FromNumber.oLLBeamFirstNo + 1;
                            }
                            else if (n == Type.PWBeamNO)
                            {
                                nl = TGsGlobal.WStates.Parameter.WMajorNum.number - TGsGlobal.WStates.FromNumber.oLLBeamFirstNo + 1;
                            }
                        }
                        else
                        {
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddHeng == 1)
                            {
                                heng_choose = true;
                                BeamNum += "-";
                            }
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddxy == 1)
                            {
                                if ((ang > 45 && ang < 135) || (ang > 225 && ang < 315)) BeamNum += "y";
                                else BeamNum += "x";
                            }
                            if (TGsGlobal.WStates.ShowParameter.chXBLNoFrom1 == 1 && isXL)
                            {
                                if (n == Type.PMajorNum)
                                {
                                    // With chXBLNoFrom1 on, XL beams count from oXLBeamFirstNo in
                                    // the same way.
                                    nl = TGsGlobal.WStates.Parameter.MajorNum.number - TGsGlobal.WStates.FromNumber.oXLBeamFirstNo + 1;
                                }
                                else if (n == Type.PJKZNO)
                                {
                                    nl = TGsGlobal.WStates.Parameter.JKMajorNum.number - TGsGlobal.WStates.FromNumber.oXLBeamFirstNo + 1;
                                }
                                else if (n == Type.PWBeamNO)
                                {
                                    nl = TGsGlobal.WStates.Parameter.WMajorNum.number - TGsGlobal.WStates.FromNumber.oXLBeamFirstNo + 1;
                                }
                            }
                            else
                            {
                                if (n == Type.PMajorNum)
                                {
                                    // Otherwise the serial is shifted by majorbeam. Example:
                                    // number 3 and majorbeam 101 give 103; majorbeam 1 leaves 3.
                                    nl = TGsGlobal.WStates.Parameter.MajorNum.number + TGsGlobal.WStates.FromNumber.majorbeam - 1;
                                }
                                else if (n == Type.PJKZNO)
                                {
                                    nl = TGsGlobal.WStates.Parameter.JKMajorNum.number + TGsGlobal.WStates.FromNumber.majorbeam - 1;
                                }
                                else if (n == Type.PWBeamNO)
                                {
                                    nl = TGsGlobal.WStates.Parameter.WMajorNum.number + TGsGlobal.WStates.FromNumber.majorbeam - 1;
                                }
                            }
                        }
                        // Only with the layer number added and no dash is a single-digit serial
                        // padded to two digits. Example: layer text "3" and serial 5 give "KL305";
                        // with the dash option they give "KL3-5". The other two branches produce
                        // the same plain number.
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                        {
                            if (nl < 10 && !heng_choose)
                            {
                                str = "0";
                                str += nl.ToString();
                            }
                            else if (nl < 100 && !heng_choose)
                            {
                                str = nl.ToString();
                            }
                            else
                            {
                                str = nl.ToString();
                            }
                        }
                        else
                        {
                            str = nl.ToString();
                        }

                        BeamNum += str;
                    }
                }
                // Secondary-beam numbers: "J" only for PJKCLNo, then "L"; PWCLNo gets no W marker
                // here.
                if (n == Type.PSecondNum || n == Type.PJKCLNo || n == Type.PWCLNo)
                {
                    // Loads the number into the shared SecondNum, JKSecondNum or WSecondNum.
                    gb.GBContBeam.number.SizeToStates();
                    string str;
                    long nl;
                    if (n == Type.PJKCLNo)
                    {
                        BeamNum += "J";
                    }

                    BeamNum += "L";
                    if (TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 1)
                    {
                        BeamNum += "-";
                        if (gb.Cell[14] != null && gb.Cell[14].GetCellType() == Type.Asc)
                        {
                            gb.Cell[14].SizeToStates();
                            BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                        }
                        if (gb.Cell[15] != null && gb.Cell[15].GetCellType() == Type.Asc)
                        {
                            gb.Cell[15].SizeToStates();
                            BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                        }
                    }
                    else
                    {
                        nl = 0;
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                        {
                            str = "";
                            TGsGlobal.WStates.GraphGroup.GetFromJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref str, false);
                            BeamNum += str;
                        }
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddHeng == 1)
                        {
                            heng_choose = true;
                            BeamNum += "-";
                        }
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddxy == 1)
                        {
                            if ((ang > 45 && ang < 135) || (ang > 225 && ang < 315)) BeamNum += "y";
                            else BeamNum += "x";
                        }

                        if (n == Type.PSecondNum)
                        {
                            // The serial is the stored number shifted by secondbeam - 1.
                            nl = TGsGlobal.WStates.Parameter.SecondNum.number + TGsGlobal.WStates.FromNumber.secondbeam - 1;
                        }
                        else if (n == Type.PJKCLNo)
                        {
                            nl = TGsGlobal.WStates.Parameter.JKSecondNum.number + TGsGlobal.WStates.FromNumber.secondbeam - 1;
                        }
                        else if (n == Type.PWCLNo)
                        {
                            nl = TGsGlobal.WStates.Parameter.WSecondNum.number + TGsGlobal.WStates.FromNumber.secondbeam - 1;
                        }

                        // Uses the same two-digit padding rule as the major-beam branch.
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                        {
                            if (nl < 10 && !heng_choose)
                            {
                                str = "0";
                                str += nl.ToString();
                            }
                            else if (nl < 100 && !heng_choose)
                            {
                                str = nl.ToString();
                            }
                            else
                            {
                                str = nl.ToString();
                            }
                        }
                        else
                        {
                            str = nl.ToString();
                        }

                        BeamNum += str;
                    }
                }

                // The text of Cell[0] is appended last. It is skipped for XL beams, whose Cell[0]
                // text is the one containing "A".
                if (!isXL)
                {
                    if (gb.GBContBeam.Cell[0] != null && gb.GBContBeam.Cell[0].GetCellType() == Type.Asc)
                    {
                        // Loads Cell[0]'s text into Parameter.MyString. For XBL beams the check
                        // reads its second character, which needs the text to have at least two
                        // characters.
                        gb.GBContBeam.Cell[0].SizeToStates();
                        //主梁 + No2 的形式不要显示
                        if (gb.GBContBeam.m_chBeamType != (sbyte)TWBeamStd.BeamType.XBL || TGsGlobal.WStates.Parameter.MyString.str[1] != '1')
                        {
                            BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                        }
                    }
                }
            }
            // The mirror suffix is added under the same condition as the mirror prefix.
            if (!isXL)
            {
                if (beamnode.Value.leftright == 0)
                {
                    if (TGsGlobal.WStates.ShowParameter.szMirrorBeamNoAfter.Length > 0)
                    {
                        BeamNum += TGsGlobal.WStates.ShowParameter.szMirrorBeamNoAfter;
                    }
                }
            }
            return BeamNum;
        }
    }
}
