/*
 * Holds one wall drawing made of inner control points, column slots (a shared column object plus
 * position, angle and direction flag per slot) and branch slots (a shared branch object joining
 * two inner points), along with label positions and a list of line segments. Write and Read
 * serialise these in one fixed order, and Read turns stored numbers back into shared objects
 * through TGsGlobal.WStates.GraphGroup before caching them with GetAColAndBranchNo. Point tests
 * either walk the segment list or rotate the point into a column's local frame. Reinforcement
 * totals in GetTotalAs and GetMaxTotalAs need WallForce, which SetWallForce loads. Label placement
 * and overlap checks read global display settings and the canvas proportion.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TWWall : TColumnWall
    {
        #region 柱子相关成员
        //墙的内力
        public TWallForce WallForce;
        //墙的线性链
        public TLinkedList<TLine> LineHead;

        public short numinnerpoint = 0;//控制点连线的点的个数
        public TCoord[] innerpoint;//控制点连线的点的坐标
        public float[] AColx;//柱子的中心坐标x
        public float[] AColy;//柱子的中心坐标y
        public float[] AColangle;//柱子的角度
        public TStrPos[] AColnum;//柱子的编号字符相对横杆中点的坐标
        public sbyte[] m_pchShowGBACol;//返回前台用
        public float[] m_fDensityDeltXs;//字符没重叠时加密的增量
        public float[] m_fDensityDeltYs;
        public TStrPos[] branchpos;//支线上截面编号的位置
        public TWLineInterval[] brinterval;// 杆与杆件连接处的间距
        public short[] node1, node2;//该杆件的端点(0&&0~端点先到后大)
        public sbyte[] m_pchShowGBBranch;//杆件的截面编号返回前台用
        /// <summary>
        /// One label position per inner point; Write and Read size it by numinnerpoint, since it
        /// has no count of its own.
        /// </summary>
        public TStrPos[] m_pAasStrPos;
        public short m_oStrPosNum = 0;//截面信息的相关成员
        /// <summary>
        /// m_pQasStrPos and m_pAprStrPos both hold m_oStrPosNum entries and are written and read
        /// one after the other.
        /// </summary>
        public TStrPos[] m_pQasStrPos;
        public TStrPos[] m_pAprStrPos;
        public short m_oPKPMStrPosNum = 0;//截面信息的相关成员
        /// <summary>
        /// The three PKPM position arrays share the count m_oPKPMStrPosNum.
        /// </summary>
        public TStrPos[] m_pPKPMAasStrPos;
        public TStrPos[] m_pPKPMQasStrPos;
        public TStrPos[] m_pPKPMAprStrPos;
        public short m_oLcNum = 0;
        /// <summary>
        /// m_pLcStart, m_pLcMid, m_pLcEnd and m_pfLcB are parallel arrays of m_oLcNum entries,
        /// stored as one seven-float record per index.
        /// </summary>
        public TCoord[] m_pLcStart;
        public TCoord[] m_pLcMid;
        public TCoord[] m_pLcEnd;
        public float[] m_pfLcB;
        /// <summary>
        /// One slot per column; Read allocates it with numacol null entries, and
        /// GetAColFilledRegion returns the slot matching a column.
        /// </summary>
        private Autodesk.Revit.DB.FilledRegion[] m_pFilledRegions;
        #endregion

        // 构造函数
        public TWWall()
        {
            // The list is created here so that Read can call Clear on it without a null check.
            graphtype = 1;
            LineHead = new TLinkedList<TLine>();
        }
        // 析构函数
        ~TWWall()
        {
            if (LineHead != null)
            {
                LineHead.Clear();
                LineHead = null;
            }
        }

        /// <summary>
        /// Layout: graphtype, number, layer, hollow flag and form flag, then the arrays in the
        /// order Read expects. Counts are 16-bit values, and several arrays carry no count of their
        /// own: column data reuses numacol, branch data reuses numqas, and m_pAasStrPos reuses
        /// numinnerpoint.
        /// </summary>
        public override void Write(System.IO.BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            stream.Write(layer);
            stream.Write(m_chHollow);
            // The form flag is recomputed from m_pBlock rather than taken as stored: 0 means a
            // block record ends the data, 1 means none follows.
            if (m_pBlock != null)
                m_chFormGraph = 0;
            else
                m_chFormGraph = 1;
            stream.Write(m_chFormGraph);

            stream.Write(numinnerpoint);
            // innerpoint must hold at least numinnerpoint entries, and the same holds for every
            // array below against its count.
            for (short i = 0; i < numinnerpoint; i++)
            {
                stream.Write(innerpoint[i].x);
                stream.Write(innerpoint[i].y);
            }

            stream.Write(numacol);
            for (short i = 0; i < numacol; i++)
            {
                // A slot whose column object is missing is stored as -1, the same marker
                // GetAColAndBranchNo uses.
                stream.Write(GBACol[i] != null ? GBACol[i].number : (short)-1);
            }

            for (short i = 0; i < numacol; i++)
            {
                stream.Write(AColx[i]);
                stream.Write(AColy[i]);
                stream.Write(AColangle[i]);
                // AColdc is the direction flag that OnACol and GetTotalAs turn into DirectIn when
                // it equals 1.
                stream.Write(AColdc[i]);
            }

            for (short i = 0; i < numacol; i++)
            {
                stream.Write(AColnum[i].x);
                stream.Write(AColnum[i].y);
            }

            // numqas drives five blocks in sequence: section numbers, label positions, node pairs,
            // intervals, and, in Read, the picked and show arrays.
            stream.Write(numqas);

            for (short i = 0; i < numqas; i++)
            {
                stream.Write(GBBranch[i] != null ? GBBranch[i].number : (short)-1);
            }

            for (short i = 0; i < numqas; i++)
            {
                stream.Write(branchpos[i].x);
                stream.Write(branchpos[i].y);
            }

            for (short i = 0; i < numqas; i++)
            {
                stream.Write(node1[i]);
                stream.Write(node2[i]);
            }

            for (short i = 0; i < numqas; i++)
            {
                // Each interval writes its own bytes; Read consumes one signed byte ahead of each
                // interval's data before calling brinterval[i].Read.
                brinterval[i].Write(stream);
            }
            // Written straight after the intervals without a count, because the reader sizes this
            // block from the numinnerpoint it read at the start.
            for (short i = 0; i < numinnerpoint; i++)
            {
                stream.Write(m_pAasStrPos[i].x);
                stream.Write(m_pAasStrPos[i].y);
            }

            stream.Write(m_oStrPosNum);
            for (short i = 0; i < m_oStrPosNum; i++)
            {
                stream.Write(m_pQasStrPos[i].x);
                stream.Write(m_pQasStrPos[i].y);
            }
            for (short i = 0; i < m_oStrPosNum; i++)
            {
                stream.Write(m_pAprStrPos[i].x);
                stream.Write(m_pAprStrPos[i].y);
            }

            stream.Write(m_oPKPMStrPosNum);
            for (short i = 0; i < m_oPKPMStrPosNum; i++)
            {
                stream.Write(m_pPKPMAasStrPos[i].x);
                stream.Write(m_pPKPMAasStrPos[i].y);
            }
            for (short i = 0; i < m_oPKPMStrPosNum; i++)
            {
                stream.Write(m_pPKPMQasStrPos[i].x);
                stream.Write(m_pPKPMQasStrPos[i].y);
            }
            for (short i = 0; i < m_oPKPMStrPosNum; i++)
            {
                stream.Write(m_pPKPMAprStrPos[i].x);
                stream.Write(m_pPKPMAprStrPos[i].y);
            }

            stream.Write(numcornerpoint);
            for (short i = 0; i < numcornerpoint; i++)
            {
                stream.Write(cornerpoint[i].x);
                stream.Write(cornerpoint[i].y);
            }


            // Each index contributes start, mid and end points followed by the m_pfLcB value,
            // seven floats in all.
            stream.Write(m_oLcNum);
            if (m_oLcNum > 0)
            {
                for (short i = 0; i < m_oLcNum; i++)
                {
                    stream.Write(m_pLcStart[i].x);
                    stream.Write(m_pLcStart[i].y);
                    stream.Write(m_pLcMid[i].x);
                    stream.Write(m_pLcMid[i].y);
                    stream.Write(m_pLcEnd[i].x);
                    stream.Write(m_pLcEnd[i].y);
                    stream.Write(m_pfLcB[i]);
                }
            }

            // The segment count is written even when the list is null, as 0, so a reader always
            // finds it at this position.
            short n = 0;
            if (LineHead != null)
            {
                n = (short)LineHead.Count;
            }
            stream.Write(n);
            if (LineHead != null)
            {
                for (TLinkedListNode<TLine> pos = LineHead.First; pos != null; pos = pos.Next)
                {
                    // Read expects a signed byte equal to 1 before each segment and rebuilds each
                    // one as a TBranch.
                    pos.Value.Write(stream);
                }
            }

            // Checks both conditions, although the flag was just derived from m_pBlock.
            if (m_chFormGraph == 0 && m_pBlock != null)
            {
                m_pBlock.Write(stream);
            }
        }

        /// <summary>
        /// Starts at number, because the graphtype value that Write puts first is not read here.
        /// Most arrays are set to null and then reallocated from the counts in the stream. The
        /// method returns false as soon as an interval or segment fails to read, and fields after
        /// that point keep whatever they held before.
        /// </summary>
        public override bool Read(System.IO.BinaryReader stream)
        {
            number = stream.ReadInt16();
            layer = stream.ReadInt16();
            m_chHollow = stream.ReadSByte();
            m_chFormGraph = stream.ReadSByte();

            short A;
            short i;
            numinnerpoint = stream.ReadInt16();
            innerpoint = null;
            // A count of zero or less leaves innerpoint null, and the loop then does nothing.
            if (numinnerpoint > 0)
            {
                innerpoint = new TCoord[numinnerpoint];
            }
            for (i = 0; i < numinnerpoint; i++)
            {
                innerpoint[i].x = stream.ReadSingle();
                innerpoint[i].y = stream.ReadSingle();
            }

            numacol = stream.ReadInt16();
            // Per-column arrays are cleared first so that a wall with no columns does not keep
            // arrays from an earlier load.
            m_opGBAColNos = null;
            GBACol = null;
            AColx = null;
            AColy = null;
            AColangle = null;
            AColdc = null;
            m_pFilledRegions = null;
            m_pchShowGBACol = null;
            m_fDensityDeltXs = null;
            m_fDensityDeltYs = null;
            m_bpAColPicked = null;
            if (numacol > 0)
            {
                m_opGBAColNos = new short[numacol];
                GBACol = new TGBACol[numacol];
                AColx = new float[numacol];
                AColy = new float[numacol];
                AColangle = new float[numacol];
                AColdc = new sbyte[numacol];
                m_bpAColPicked = new bool[numacol];

                m_pchShowGBACol = new sbyte[numacol];
                m_fDensityDeltXs = new float[numacol];
                m_fDensityDeltYs = new float[numacol];
                // One region slot per column, all left null here.
                m_pFilledRegions = new Autodesk.Revit.DB.FilledRegion[numacol];
            }
            for (i = 0; i < numacol; i++)
            {
                A = stream.ReadInt16();
                // Stored column numbers become shared objects from the graph group; later loops
                // check each slot for null before use.
                GBACol[i] = TGsGlobal.WStates.GraphGroup.GetGBACol(A);
            }
            for (i = 0; i < numacol; i++)
            {
                AColx[i] = stream.ReadSingle();
                AColy[i] = stream.ReadSingle();
                AColangle[i] = stream.ReadSingle();
                AColdc[i] = stream.ReadSByte();
            }

            AColnum = null;
            if (numacol > 0)
            {
                AColnum = new TStrPos[numacol];
                for (i = 0; i < numacol; i++)
                {
                    // TStrPos entries are created before their fields are filled below.
                    AColnum[i] = new TStrPos();
                }
            }
            for (i = 0; i < numacol; i++)
            {
                AColnum[i].x = stream.ReadSingle();
                AColnum[i].y = stream.ReadSingle();
            }

            // Density offsets restart at zero on every load.
            for (i = 0; i < numacol; i++)
            {
                m_fDensityDeltXs[i] = 0;
                m_fDensityDeltYs[i] = 0;
            }
            numqas = stream.ReadInt16();
            m_opGBBranchNos = null;
            GBBranch = null;
            node1 = null;
            node2 = null;
            m_pchShowGBBranch = null;
            if (numqas > 0)
            {
                m_opGBBranchNos = new short[numqas];
                GBBranch = new TGBBranch[numqas];
                node1 = new short[numqas];
                node2 = new short[numqas];
                // The picked flags for branches are allocated only when numqas is positive.
                m_bpBranchPicked = new bool[numqas];
                m_pchShowGBBranch = new sbyte[numqas];
            }
            for (i = 0; i < numqas; i++)
            {
                A = stream.ReadInt16();
                GBBranch[i] = TGsGlobal.WStates.GraphGroup.GetGBBranch(A);
            }
            // Needs GBACol, GBBranch and both number arrays already filled and sized, so it runs
            // only after both number lists are read.
            GetAColAndBranchNo();

            branchpos = null;
            if (numqas > 0)
            {
                branchpos = new TStrPos[numqas];
                for (i = 0; i < numqas; i++)
                {
                    branchpos[i] = new TStrPos();
                }
            }
            for (i = 0; i < numqas; i++)
            {
                branchpos[i].x = stream.ReadSingle();
                branchpos[i].y = stream.ReadSingle();
            }
            for (i = 0; i < numqas; i++)
            {
                node1[i] = stream.ReadInt16();
                node2[i] = stream.ReadInt16();
            }
            brinterval = null;
            if (numqas > 0)
            {
                brinterval = new TWLineInterval[numqas];
                for (i = 0; i < numqas; i++)
                {
                    brinterval[i] = new TWLineInterval();
                }
            }
            // One signed byte ahead of each interval is read and discarded.
            for (i = 0; i < numqas; i++)
            {
                stream.ReadSByte();
                // A failed interval ends the whole load with false.
                if (!brinterval[i].Read(stream))
                {
                    return false;
                }
            }
            m_pAasStrPos = null;
            if (numinnerpoint > 0)
            {
                m_pAasStrPos = new TStrPos[numinnerpoint];
                for (i = 0; i < numinnerpoint; i++)
                {
                    m_pAasStrPos[i] = new TStrPos();
                }
            }
            for (i = 0; i < numinnerpoint; i++)
            {
                m_pAasStrPos[i].x = stream.ReadSingle();
                m_pAasStrPos[i].y = stream.ReadSingle();
            }
            // Qas and Apr positions share one count, read once here.
            m_oStrPosNum = stream.ReadInt16();
            m_pQasStrPos = null;
            m_pAprStrPos = null;
            if (m_oStrPosNum > 0)
            {
                m_pQasStrPos = new TStrPos[m_oStrPosNum];
                for (i = 0; i < m_oStrPosNum; i++)
                {
                    m_pQasStrPos[i] = new TStrPos();
                }
                m_pAprStrPos = new TStrPos[m_oStrPosNum];
                for (i = 0; i < m_oStrPosNum; i++)
                {
                    m_pAprStrPos[i] = new TStrPos();
                }
            }
            for (i = 0; i < m_oStrPosNum; i++)
            {
                m_pQasStrPos[i].x = stream.ReadSingle();
                m_pQasStrPos[i].y = stream.ReadSingle();
            }
            for (i = 0; i < m_oStrPosNum; i++)
            {
                m_pAprStrPos[i].x = stream.ReadSingle();
                m_pAprStrPos[i].y = stream.ReadSingle();
            }
            // The three PKPM blocks share this single count.
            m_oPKPMStrPosNum = stream.ReadInt16();
            m_pPKPMAasStrPos = null;
            m_pPKPMQasStrPos = null;
            m_pPKPMAprStrPos = null;
            if (m_oPKPMStrPosNum > 0)
            {
                m_pPKPMAasStrPos = new TStrPos[m_oPKPMStrPosNum];
                for (i = 0; i < m_oPKPMStrPosNum; i++)
                {
                    m_pPKPMAasStrPos[i] = new TStrPos();
                }
                m_pPKPMQasStrPos = new TStrPos[m_oPKPMStrPosNum];
                for (i = 0; i < m_oPKPMStrPosNum; i++)
                {
                    m_pPKPMQasStrPos[i] = new TStrPos();
                }
                m_pPKPMAprStrPos = new TStrPos[m_oPKPMStrPosNum];
                for (i = 0; i < m_oPKPMStrPosNum; i++)
                {
                    m_pPKPMAprStrPos[i] = new TStrPos();
                }
            }
            for (i = 0; i < m_oPKPMStrPosNum; i++)
            {
                m_pPKPMAasStrPos[i].x = stream.ReadSingle();
                m_pPKPMAasStrPos[i].y = stream.ReadSingle();
            }
            for (i = 0; i < m_oPKPMStrPosNum; i++)
            {
                m_pPKPMQasStrPos[i].x = stream.ReadSingle();
                m_pPKPMQasStrPos[i].y = stream.ReadSingle();
            }
            for (i = 0; i < m_oPKPMStrPosNum; i++)
            {
                m_pPKPMAprStrPos[i].x = stream.ReadSingle();
                m_pPKPMAprStrPos[i].y = stream.ReadSingle();
            }

            // A count of zero or less leaves cornerpoint null.
            numcornerpoint = stream.ReadInt16();
            cornerpoint = null;
            if (numcornerpoint > 0)
            {
                cornerpoint = new TCoord[numcornerpoint];
            }
            for (i = 0; i < numcornerpoint; i++)
            {
                cornerpoint[i].x = stream.ReadSingle();
                cornerpoint[i].y = stream.ReadSingle();
            }

            m_oLcNum = stream.ReadInt16();
            // When the count is zero or less, the four Lc arrays are not replaced.
            if (m_oLcNum > 0)
            {
                m_pLcStart = new TCoord[m_oLcNum];
                m_pLcMid = new TCoord[m_oLcNum];
                m_pLcEnd = new TCoord[m_oLcNum];
                m_pfLcB = new float[m_oLcNum];
                for (i = 0; i < m_oLcNum; i++)
                {
                    m_pLcStart[i].x = stream.ReadSingle();
                    m_pLcStart[i].y = stream.ReadSingle();
                    m_pLcMid[i].x = stream.ReadSingle();
                    m_pLcMid[i].y = stream.ReadSingle();
                    m_pLcEnd[i].x = stream.ReadSingle();
                    m_pLcEnd[i].y = stream.ReadSingle();
                    m_pfLcB[i] = stream.ReadSingle();
                }
            }

            // Old segments are discarded before the new ones are appended.
            LineHead.Clear();
            short NUM = stream.ReadInt16();
            for (i = 0; i < NUM; i++)
            {
                TLine newPP;
                // Only type tag 1 is accepted; any other value shows a message box and ends the
                // load with false.
                short chk = stream.ReadSByte();

                if (chk == 1)
                {
                    newPP = new TBranch();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Reading WallNo Type");
                    return false;
                }
                // Each segment is appended before it reads its own data, so list order follows the
                // stream.
                LineHead.AddLast(newPP);
                if (!newPP.Read(stream))
                {
                    return false;
                }
            }
            // A block follows only when the stored form flag is 0, matching how Write sets it.
            if (m_chFormGraph == 0)
            {
                m_pBlock = null;
                m_pBlock = new TWGraphGroup();
                stream.ReadSByte();// 类型标识
                m_pBlock.Read(stream);
            }
            return true;
        }

        //保存柱子,杆件编号，返回到pkpm前台数据时使用
        public void GetAColAndBranchNo()
        {
            // Copies each slot's object number into m_opGBAColNos and m_opGBBranchNos and uses -1
            // for empty slots; both arrays must already be sized by numacol and numqas, as Read
            // does.
            short i = 0;
            for (; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    m_opGBAColNos[i] = GBACol[i].number;
                }
                else
                {
                    m_opGBAColNos[i] = -1;
                }
            }

            i = 0;
            for (; i < numqas; i++)
            {
                if (GBBranch[i] != null)
                {
                    m_opGBBranchNos[i] = GBBranch[i].number;
                }
                else
                {
                    m_opGBBranchNos[i] = -1;
                }
            }

        }

        public override void SetWallForce()
        {
            // Looks up the force record by this wall's number; GetQas and GetTotalAs depend on it.
            WallForce = TGsGlobal.WStates.GraphGroup.GetWallForce(number);
        }

        /// <summary>
        /// Returns the first segment node, in list order, whose OnLine test accepts the point; a
        /// null or empty list gives null.
        /// </summary>
        public override TLinkedListNode<TLine> OnBranch(float x, float y)
        {
            if (LineHead != null)
            {
                if (LineHead.First != null)
                {
                    TLinkedListNode<TLine> pos;
                    for (pos = LineHead.First; pos != null; pos = pos.Next)
                    {
                        if (pos.Value.OnLine(x, y))
                        {
                            return pos;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the segments are tested here; column shapes are handled by OnACol.
        /// </summary>
        public override bool OnGraph(float x, float y)
        {
            if (OnBranch(x, y) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same search as the two-argument overload, with fAn passed through to OnLine.
        /// </summary>
        public override TLinkedListNode<TLine> OnBranch(float x, float y, float fAn)
        {
            if (LineHead != null)
            {
                if (LineHead.First != null)
                {
                    TLinkedListNode<TLine> pos;
                    for (pos = LineHead.First; pos != null; pos = pos.Next)
                    {
                        if (pos.Value.OnLine(x, y, fAn))
                        {
                            return pos;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs two passes: first, columns whose type is not 1 try to merge with any other column,
        /// then type 1 columns do. After a successful merge, the inner break and the !bMerged test
        /// stop the scan, and the while loop restarts it from index 0. A pass ends only when a full
        /// scan merges nothing. Returns true if any merge happened in either pass.
        /// </summary>
        public bool MergeAllACol(float fBRatio, bool bRat)
        {
            bool bRet = false;
            bool bMerged = true;
            while (bMerged)
            {
                bMerged = false;
                for (short i = 0; i < numacol && !bMerged; i++)
                {
                    if (GBACol[i] != null)
                    {
                        if (GBACol[i].type != 1)
                        {
                            for (short j = 0; j < numacol; j++)
                            {
                                if (i != j && GBACol[j] != null)
                                {
                                    // MergeACol receives this wall and both slot indices; a
                                    // non-null result counts as a merge.
                                    if (TGsGlobal.WStates.GraphGroup.MergeACol(fBRatio, this, i, j, bRat) != null)
                                    {
                                        bRet = true;
                                        bMerged = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            bMerged = true;
            while (bMerged)
            {
                bMerged = false;
                for (short i = 0; i < numacol && !bMerged; i++)
                {
                    if (GBACol[i] != null)
                    {
                        if (GBACol[i].type == 1)
                        {
                            for (short j = 0; j < numacol; j++)
                            {
                                if (i != j)
                                {
                                    if (GBACol[j] != null)
                                    {
                                        if (TGsGlobal.WStates.GraphGroup.MergeACol(fBRatio, this, i, j, bRat) != null)
                                        {
                                            bRet = true;
                                            bMerged = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Transforms the click into each column's local frame by rotating it by -angle. Type 2
        /// columns use their angle directly; other types use angle-90. Example: angle 90 on a
        /// non-type-2 column gives cos 1, sin 0, so the offset is unchanged. A null GBACol entry
        /// (a column number not found on load) is skipped.
        /// </summary>
        public TGBACol OnACol(float x, float y)
        {
            float cosa, sina, tempx, tempy;
            bool DirectIn;
            for (short i = 0; i < numacol; i++)
            {
                if (GBACol[i] == null) continue;
                if (GBACol[i].type == 2)
                {
                    // 3.1415925f serves as pi to convert degrees to radians.
                    cosa = (float)(Math.Cos(AColangle[i] * 3.1415925f / 180));
                    sina = (float)(Math.Sin(AColangle[i] * 3.1415925f / 180));
                }
                else
                {
                    cosa = (float)(Math.Cos((AColangle[i] - 90) * 3.1415925f / 180));
                    sina = (float)(Math.Sin((AColangle[i] - 90) * 3.1415925f / 180));
                }
                tempx = (x - AColx[i]) * cosa + (y - AColy[i]) * sina;
                tempy = -(x - AColx[i]) * sina + (y - AColy[i]) * cosa;
                if (AColdc[i] == 1)
                {
                    DirectIn = true;
                }
                else
                {
                    DirectIn = false;
                }
                // Returns the first column in slot order whose shape contains the local point; a
                // column that fills several slots is tested at each position.
                if (GBACol[i].OnGraph(tempx, tempy, DirectIn, AColangle[i]))
                {
                    return GBACol[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Records a reference position in each shared column object. The first slot seen sets it
        /// and raises m_oTempFlag to 1; later slots replace it when they come earlier in the order
        /// chosen by ShowParameter, raising the flag again. If m_oTempFlag is not 0 on entry, even
        /// the first slot is treated as a later one.
        /// </summary>
        public void AssignGBAColCoord()
        {
            bool isIt;

            for (short i = 0; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    if (GBACol[i].m_oTempFlag == 0)
                    {
                        GBACol[i].m_oTempFlag++;
                        GBACol[i].m_fX = AColx[i];
                        GBACol[i].m_fY = AColy[i];
                    }
                    else
                    {
                        isIt = false;
                        // Slots within 1 unit in y count as one row and are ordered by x;
                        // otherwise they are ordered by y. The 0.01 margin stops equal coordinates
                        // from replacing each other. Example: stored (10, 5), new slot (4, 5.5),
                        // left-to-right flag 0: same row, 10 > 4.01, so the position becomes (4,
                        // 5.5).
                        if (Math.Abs(GBACol[i].m_fY - AColy[i]) < 1)
                        {
                            if (TGsGlobal.WStates.ShowParameter.chWallNoLeftToRightSort == 0)
                            {
                                if (GBACol[i].m_fX > AColx[i] + 0.01f)
                                    isIt = true;
                            }
                            else
                            {
                                if (GBACol[i].m_fX < AColx[i] - 0.01f)
                                    isIt = true;
                            }
                        }
                        else
                        {
                            // With chWallNoDownToUpSort at 0 the smaller y is kept, otherwise the
                            // larger.
                            if (TGsGlobal.WStates.ShowParameter.chWallNoDownToUpSort == 0)
                            {
                                if (GBACol[i].m_fY > AColy[i] + 0.01f)
                                    isIt = true;
                            }
                            else
                            {
                                if (GBACol[i].m_fY < AColy[i] - 0.01f)
                                    isIt = true;
                            }
                        }
                        if (isIt)
                        {
                            GBACol[i].m_oTempFlag++;
                            GBACol[i].m_fX = AColx[i];
                            GBACol[i].m_fY = AColy[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 得到柱子的总配筋和柱子上端节点,最大柱子方向偏心弯矩
        /// </summary>
        public float GetMaxTotalAs(TGBACol pGBACol, ref float fCompMaxUv)
        {
            // The node index that GetTotalAs reports through oInner is not used here.
            short oInner = 0;
            float fTAs = 0, fCa;
            float fSumCa = 0;
            fCompMaxUv = 0;

            for (short i = 0; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    if (pGBACol == GBACol[i])
                    {
                        // A column can fill several slots of this wall. Each matching slot is
                        // summed by GetTotalAs, and the largest total and the largest fSumCa are
                        // kept separately, so they may come from different slots.
                        fCa = GetTotalAs(i, ref oInner, ref fSumCa);
                        if (fTAs < fCa)
                        {
                            fTAs = fCa;
                        }

                        if (fCompMaxUv < fSumCa)
                        {
                            fCompMaxUv = fSumCa;
                        }
                    }
                }
            }
            return fTAs;
        }

        /// <summary>
        /// Finds the force entry whose end nodes match the pair in either order and returns its
        /// Qas; returns 0 when WallForce is null or nothing matches. Example: nodes (3, 7) match an
        /// entry stored as i1 7, i2 3.
        /// </summary>
        public float GetQas(short oNode1, short oNode2)
        {
            if (WallForce == null)
            {
                return 0.0f;
            }
            for (short i = 0; i < WallForce.numQas; i++)
            {
                if ((WallForce.i1[i] == oNode1 && WallForce.i2[i] == oNode2)
                        || (WallForce.i1[i] == oNode2 && WallForce.i2[i] == oNode1))//杆件包含这两个节点
                {
                    return WallForce.Qas[i];
                }
            }
            return 0.0f;
        }

        /// <summary>
        ///将各个节点做为弯矩时柱子的配筋面积相加求出柱子的总配筋面积并求出最大值对应节点
        /// </summary>
        public float GetTotalAs(short k, ref short oInner, ref float fCompUv)
        {
            short i;
            float x;
            float fA;
            float fSumA = 0, fSumCompA = 0, fCompMaxUv = 0;
            fCompUv = 0;
            // The early returns leave oInner at 0; after the checks, -1 marks that no node has
            // been found yet.
            oInner = 0;
            if (GBACol[k] == null)
            {
                return fSumA;
            }
            if (WallForce == null)
            {
                return fSumA;
            }
            oInner = -1;
            float cosa, sina;
            float tempx, tempy;
            bool DirectIn;
            float fCompMax = 0.0f;
            float fCompA;
            // 找到最大的，作为default
            short NodeMax = -1;
            // Each inner point is tested against column k in that column's local frame, using the
            // same rotation and direction flag as OnACol.
            for (i = 0; i < numinnerpoint; i++)
            {
                x = innerpoint[i].x;
                // Within this loop, fA holds the point's y coordinate.
                fA = innerpoint[i].y;
                if (GBACol[k].type == 2)
                {
                    cosa = (float)(Math.Cos(AColangle[k] * 3.1415925f / 180));
                    sina = (float)(Math.Sin(AColangle[k] * 3.1415925f / 180));
                }
                else
                {
                    cosa = (float)(Math.Cos((AColangle[k] - 90) * 3.1415925f / 180));
                    sina = (float)(Math.Sin((AColangle[k] - 90) * 3.1415925f / 180));
                }
                tempx = (x - AColx[k]) * cosa + (fA - AColy[k]) * sina;
                tempy = -(x - AColx[k]) * sina + (fA - AColy[k]) * cosa;
                if (AColdc[k] == 1)
                {
                    DirectIn = true;
                }
                else
                {
                    DirectIn = false;
                }

                if (GBACol[k].OnGraph(tempx, tempy, DirectIn, AColangle[k]))
                {
                    // oInner becomes the 1-based index of the first covered node whose Aas is
                    // above 0.0001. NodeMax records the first covered node regardless of Aas and
                    // serves as the fallback.
                    if ((WallForce.Aas[i] > 0.0001) && (oInner == -1))
                    {
                        oInner = (short)(i + 1);
                    }
                    if (NodeMax == -1)
                    {
                        NodeMax = (short)(i + 1);
                    }
                    // For this wall number and node, the call fills three out values; the first
                    // two are summed separately, and the largest third value is kept in fCompUv.
                    TGsGlobal.WStates.GraphGroup.GetMaxAColAs(number, i, out fCompMax, out fCompA, out fCompMaxUv);
                    fSumA += fCompMax;
                    fSumCompA += fCompA;
                    if (fCompUv < fCompMaxUv)
                    {
                        fCompUv = fCompMaxUv;
                    }
                }
            }

            // If no covered node passes the Aas threshold, the first covered node is used; if no
            // node is covered, oInner stays -1.
            if (oInner == -1)
            {
                oInner = NodeMax;
            }
            // The result is the larger of the two sums. Example: covered nodes give fCompMax 2 and
            // 3 and fCompA 4 and 2, so the sums are 5 and 6 and the method returns 6.
            if (fSumA < fSumCompA)
            {
                fSumA = fSumCompA;
            }

            return fSumA;
        }

        /// <summary>
        /// Adds one to the shared counter of the branch in each filled slot, so a branch in two
        /// slots or in several walls is counted each time; the counter is not reset here.
        /// </summary>
        public void CompBranchNum()
        {
            for (short i = 0; i < numqas; i++)
            {
                if (GBBranch[i] != null)
                {
                    GBBranch[i].m_oBranchNum++;
                }
            }
        }

        /// <summary>
        /// Sets every column and branch show flag to nn; the show arrays come from Read and are
        /// null only when their counts are 0, in which case the loops do not run.
        /// </summary>
        public void SetWallShow(sbyte nn)
        {
            int i = 0;
            for (i = 0; i < numacol; i++)
            {
                m_pchShowGBACol[i] = nn;
            }
            for (i = 0; i < numqas; i++)
            {
                m_pchShowGBBranch[i] = nn;
            }
        }
        /// <summary>
        /// Marks only the first slot holding pGBACol as shown and reports whether such a slot
        /// exists.
        /// </summary>
        public bool SetWallAColShow(TGBACol pGBACol)
        {
            for (int i = 0; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    if (GBACol[i] == pGBACol)
                    {
                        m_pchShowGBACol[i] = 1;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Marks only the first slot holding pGBBranch as shown and reports whether such a slot
        /// exists.
        /// </summary>
        public bool SetWallBranchShow(TGBBranch pGBBranch)
        {
            for (int i = 0; i < numqas; i++)
            {
                if (GBBranch[i] != null)
                {
                    if (GBBranch[i] == pGBBranch)
                    {
                        m_pchShowGBBranch[i] = 1;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Places each branch's section label beside the midpoint of its segment, along the
        /// segment's normal. The distance is half the width from GetB plus a gap scaled by the
        /// canvas proportion.
        /// </summary>
        public void GetBranchNoParallelPos()
        {
            float angle1, x, y, angle, fDelt;
            short i;
            float intter = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            //绘杆件时同时设定了编号位置，故不找最近的一条，而是根据绘图时的最后设置

            for (i = 0; i < numqas; i++)
            {
                if (GBBranch[i] != null)
                {
                    // A label is placed when section marks are on, when the no-mark-Q1 option is
                    // off, or when the section number is not 1.
                    if ((TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1)
                            || (TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 == 0) || (GBBranch[i].number != 1))
                    {
                        // node1 and node2 index innerpoint, so every entry must be below
                        // numinnerpoint.
                        angle = TGsGlobal.GetAngle(innerpoint[node1[i]].x, innerpoint[node1[i]].y,
                                                      innerpoint[node2[i]].x, innerpoint[node2[i]].y); //杆的角度
                        // Angles in (92, 272] are turned by 180 so that labels stay upright.
                        // Example: 200 becomes 20, and the normal is then 110.
                        if (angle > 92 && angle <= 272)
                        {
                            angle -= 180;
                            if (angle < 0)
                                angle += 360;
                        }
                        angle1 = angle + 90;//法线角度
                        if (angle1 >= 360)
                            angle1 -= 360;
                        x = 0.5f * (innerpoint[node1[i]].x + innerpoint[node2[i]].x);//杆的横杆中点
                        y = 0.5f * (innerpoint[node1[i]].y + innerpoint[node2[i]].y);
                        fDelt = GBBranch[i].GetB();
                        // Shown labels use a fixed gap of 6.2e-3 or 3.5e-3 times the proportion,
                        // depending on whether the normal lies in (2, 182) degrees. Other labels
                        // use fStringLineInter and are moved to the opposite side when the normal
                        // lies in that range.
                        if (m_pchShowGBBranch[i] == 1)
                        {
                            if (angle1 > 2 && angle1 < 182)
                                fDelt = 6.2e-3f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * fDelt;
                            else
                                fDelt = 3.5e-3f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * fDelt;
                            branchpos[i].x = x + fDelt * (float)Math.Cos(angle1 * 3.1415925f / 180);
                            branchpos[i].y = y + fDelt * (float)Math.Sin(angle1 * 3.1415925f / 180);
                        }
                        else
                        {
                            fDelt = intter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.5f * fDelt;
                            if (angle1 > 2 && angle1 < 182)
                            {
                                angle1 += 180;
                                if (angle1 >= 360)
                                    angle1 -= 360;
                            }
                            branchpos[i].x = x + fDelt * (float)Math.Cos(angle1 * 3.1415925f / 180);
                            branchpos[i].y = y + fDelt * (float)Math.Sin(angle1 * 3.1415925f / 180);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the centre of every slot holding pGBACol to x and y, starting at index iNumXY
        /// and advancing it, and stops once iNumXY reaches 10. The same counter can therefore be
        /// carried across several walls. The return value is always true.
        /// </summary>
        public bool GetAColPos(TGBACol pGBACol, ref short iNumXY, float[] x, float[] y)
        {
            for (short i = 0; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    if (pGBACol == GBACol[i])
                    {
                        x[iNumXY] = AColx[i];
                        y[iNumXY] = AColy[i];
                        iNumXY++;
                        if (iNumXY == 10)
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the region stored for the first slot holding pGBACol, or null when no slot holds
        /// it.
        /// </summary>
        public Autodesk.Revit.DB.FilledRegion GetAColFilledRegion(TGBACol pGBACol)
        {
            for (short i = 0; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    if (pGBACol == GBACol[i])
                    {
                        return m_pFilledRegions[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Quick rejection test. It builds the bounding box of the inner points, widens each
        /// half-size by 10, and returns false when the text point lies farther than half-size plus
        /// h plus l from the box centre on either axis. Example: x from 0 to 100 gives centre 50
        /// and d 60; with h 2 and l 5, x = 120 is 70 away, more than 67, so the result is false.
        /// </summary>
        public bool NeedJudgeOverLap(float x, float y, float h, float l)
        {
            // Without inner points there is no box, so no overlap check is needed.
            if (numinnerpoint == 0)
            {
                return false;
            }
            float xmin, xmax, ymin, ymax, t, d, x1, y1;
            xmin = innerpoint[0].x;
            xmax = innerpoint[0].x;
            ymin = innerpoint[0].y;
            ymax = innerpoint[0].y;
            int i;
            for (i = 1; i < numinnerpoint; i++)
            {
                if (xmin > innerpoint[i].x)
                {
                    xmin = innerpoint[i].x;
                }
                if (xmax < innerpoint[i].x)
                {
                    xmax = innerpoint[i].x;
                }
                if (ymin > innerpoint[i].y)
                {
                    ymin = innerpoint[i].y;
                }
                if (ymax < innerpoint[i].y)
                {
                    ymax = innerpoint[i].y;
                }
            }
            t = 0.5f * (float)Math.Abs(ymin - ymax) + 10;
            d = 0.5f * (float)Math.Abs(xmin - xmax) + 10;
            x1 = 0.5f * (xmin + xmax);
            y1 = 0.5f * (ymin + ymax);
            if (Math.Abs(x - x1) > Math.Abs(d + h + l))
            {
                return false;
            }
            if (Math.Abs(y - y1) > Math.Abs(t + h + l))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests whether a text box at (x, y) with sizes h and l and the given rotation hits any
        /// column number, column leader line, branch number or branch leader line of this wall.
        /// Whichever stored label is the same object as strpos is skipped. Returns false early when
        /// the box is far from the wall.
        /// </summary>
        public override bool OverLap(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle)
        {
            if (!NeedJudgeOverLap(x, y, h, l))
            {
                return false;
            }
            float angle = 0;
            short i;

            float x1, y1, x2, y2;
            // All line ends start at 0 before the leader-line helpers fill them.
            y2 = x2 = y1 = x1 = angle;
            for (i = 0; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    if (AColnum[i] != strpos)
                    {
                        //---[判断柱子编号是否交叉]---
                        if (AColnum[i].OverLap(0, 5, x, y, h, l, cosangle, sinangle))
                        {
                            return true;
                        }
                        //---[判断柱子编号引线是否交叉]---
                        if (TGsGlobal.WStates.ShowParameter.chAColNoNoLine == 0)
                        {
                            // A leader line is tested as a thin box: centred on its midpoint, 2e-2
                            // wide, fl long and turned to the line's angle.
                            GetAColNoLine(i, AColnum[i].x, AColnum[i].y, ref x1, ref y1, ref x2, ref y2);
                            float fl = (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
                            angle = TGsGlobal.GetAngle(x1, y1, x2, y2);
                            if (TGsGlobal.WStates.GraphGroup.OverLap(0.5f * (x1 + x2), 0.5f * (y1 + y2), 2e-2f, fl, angle, 4, x, y, h, l, cosangle, sinangle))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            for (i = 0; i < numqas; i++)
            {
                if (GBBranch[i] != null)
                {
                    // Because && binds before ||, the first three conditions form one group, and
                    // the other two each qualify the branch on their own.
                    if ((TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1) && (GBBranch[i].number == 1) && (m_pchShowGBBranch[i] == 1)
                            || (TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 == 0) || (GBBranch[i].number != 1))
                    {
                        //---[判断编号是否交叉]---
                        if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                        {
                            angle = TGsGlobal.GetAngle(innerpoint[node1[i]].x, innerpoint[node1[i]].y, innerpoint[node2[i]].x, innerpoint[node2[i]].y);
                            if (angle > 92 && angle <= 272)// 偏转角度要正常
                            {
                                angle -= 180;
                                if (angle < 0)
                                    angle += 360;
                            }
                        }
                        else
                        {
                            angle = 0;
                        }
                        if (branchpos[i] != strpos)
                        {
                            if (branchpos[i].OverLap(angle, 5, x, y, h, l, cosangle, sinangle))
                            {
                                return true;
                            }
                            //---[判断编号引线是否交叉]---
                            if (GetBranchNoLine(i, branchpos[i].x, branchpos[i].y, ref x1, ref y1, ref x2, ref y2) == (short)1)
                            {
                                float fl = (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
                                angle = TGsGlobal.GetAngle(x1, y1, x2, y2);
                                if (TGsGlobal.WStates.GraphGroup.OverLap(0.5f * (x1 + x2), 0.5f * (y1 + y2), 2e-2f, fl, angle, 4, x, y, h, l, cosangle, sinangle))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
