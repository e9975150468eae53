/*
 * Builds and tests groupings over this group's linked list of column walls. FormAFHDensity works
 * only on the arrays passed to it: it pairs a run of indexed corner records into quads and appends
 * them to caller-owned output arrays. MergeAllACol walks ColWallHead and forwards the call to each
 * node of graph type 1 as a TWWall. While chWallSectMark is 1, it shrinks the shared canvas
 * proportion for the duration of the walk. OnlyACol walks the same list to check that a given
 * TGBACol object is held by at most one slot.
 */
using System;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {

        /// <summary>
        /// Takes the records oDensityNos[k..j] and appends ceil(Num/2) entries to pDensityCorner1
        /// and m_pchFHDensitys1 from oDensityNum1 on, advancing it; the caller must size both
        /// outputs for that. Only rows 0 and 2 of each source record are read. Pairs are taken from
        /// both ends toward the middle, so output is not in index order: for Num = 9 it is (0,1),
        /// (7,8), (2,3), (5,6), then the lone record 4.
        /// </summary>
        public void FormAFHDensity(TCoord[,] pDensityCorner, Int16[] oDensityNos,
                                 Int16 k, Int16 j, ref Int16 oDensityNum1, ref TCoord[,] pDensityCorner1, ref SByte[] m_pchFHDensitys1)
        {
            // Inclusive count; j < k gives a Num below 1, and nothing is appended.
            Int16 Num = (Int16)(j - k + 1);

            if (Num < 1)
                return;
            // Number of pairs; an odd Num leaves one record over, emitted last as a collapsed
            // entry.
            Int16 iNum = (Int16)(Num / 2);

            Int16 i;
            TCoord[] pCoord1 = new TCoord[4];
            // Each pass emits one front pair at offsets i-1 and i, plus its mirror from the back,
            // so i steps by two. Corners run row 0 of the first record, row 0 of the second, row 2
            // of the second, then row 2 of the first. With iNum = 4 the loop runs for i = 1 and 3
            // and covers all eight paired records.
            for (i = 1; i < iNum; i += 2)
            {
                pCoord1[0].x = pDensityCorner[0, oDensityNos[k + i - 1]].x; pCoord1[0].y = pDensityCorner[0, oDensityNos[k + i - 1]].y;
                pCoord1[1].x = pDensityCorner[0, oDensityNos[k + i]].x; pCoord1[1].y = pDensityCorner[0, oDensityNos[k + i]].y;
                pCoord1[2].x = pDensityCorner[2, oDensityNos[k + i]].x; pCoord1[2].y = pDensityCorner[2, oDensityNos[k + i]].y;
                pCoord1[3].x = pDensityCorner[2, oDensityNos[k + i - 1]].x; pCoord1[3].y = pDensityCorner[2, oDensityNos[k + i - 1]].y;
                pDensityCorner1[0, oDensityNum1].x = pCoord1[0].x; pDensityCorner1[0, oDensityNum1].y = pCoord1[0].y;
                pDensityCorner1[1, oDensityNum1].x = pCoord1[1].x; pDensityCorner1[1, oDensityNum1].y = pCoord1[1].y;
                pDensityCorner1[2, oDensityNum1].x = pCoord1[2].x; pDensityCorner1[2, oDensityNum1].y = pCoord1[2].y;
                pDensityCorner1[3, oDensityNum1].x = pCoord1[3].x; pDensityCorner1[3, oDensityNum1].y = pCoord1[3].y;
                m_pchFHDensitys1[oDensityNum1] = 1;
                oDensityNum1++;

                // Mirror of the front pair: for i = 1 this is offsets Num-2 and Num-1, the last
                // two records of the run.
                pCoord1[0].x = pDensityCorner[0, oDensityNos[k + Num - 1 - i]].x; pCoord1[0].y = pDensityCorner[0, oDensityNos[k + Num - 1 - i]].y;
                pCoord1[1].x = pDensityCorner[0, oDensityNos[k + Num - i]].x; pCoord1[1].y = pDensityCorner[0, oDensityNos[k + Num - i]].y;
                pCoord1[2].x = pDensityCorner[2, oDensityNos[k + Num - i]].x; pCoord1[2].y = pDensityCorner[2, oDensityNos[k + Num - i]].y;
                pCoord1[3].x = pDensityCorner[2, oDensityNos[k + Num - 1 - i]].x; pCoord1[3].y = pDensityCorner[2, oDensityNos[k + Num - 1 - i]].y;

                pDensityCorner1[0, oDensityNum1].x = pCoord1[0].x; pDensityCorner1[0, oDensityNum1].y = pCoord1[0].y;
                pDensityCorner1[1, oDensityNum1].x = pCoord1[1].x; pDensityCorner1[1, oDensityNum1].y = pCoord1[1].y;
                pDensityCorner1[2, oDensityNum1].x = pCoord1[2].x; pDensityCorner1[2, oDensityNum1].y = pCoord1[2].y;
                pDensityCorner1[3, oDensityNum1].x = pCoord1[3].x; pDensityCorner1[3, oDensityNum1].y = pCoord1[3].y;
                m_pchFHDensitys1[oDensityNum1] = 1;
                oDensityNum1++;
            }

            // An odd pair count leaves one middle pair the loop could not mirror, at offsets
            // iNum-1 and iNum; for Num = 6 that is records 2 and 3.
            if (iNum % 2 != 0)
            {
                pCoord1[0].x = pDensityCorner[0, oDensityNos[k + iNum - 1]].x; pCoord1[0].y = pDensityCorner[0, oDensityNos[k + iNum - 1]].y;
                pCoord1[1].x = pDensityCorner[0, oDensityNos[k + iNum]].x; pCoord1[1].y = pDensityCorner[0, oDensityNos[k + iNum]].y;
                pCoord1[2].x = pDensityCorner[2, oDensityNos[k + iNum]].x; pCoord1[2].y = pDensityCorner[2, oDensityNos[k + iNum]].y;
                pCoord1[3].x = pDensityCorner[2, oDensityNos[k + iNum - 1]].x; pCoord1[3].y = pDensityCorner[2, oDensityNos[k + iNum - 1]].y;
                pDensityCorner1[0, oDensityNum1].x = pCoord1[0].x; pDensityCorner1[0, oDensityNum1].y = pCoord1[0].y;
                pDensityCorner1[1, oDensityNum1].x = pCoord1[1].x; pDensityCorner1[1, oDensityNum1].y = pCoord1[1].y;
                pDensityCorner1[2, oDensityNum1].x = pCoord1[2].x; pDensityCorner1[2, oDensityNum1].y = pCoord1[2].y;
                pDensityCorner1[3, oDensityNum1].x = pCoord1[3].x; pDensityCorner1[3, oDensityNum1].y = pCoord1[3].y;
                m_pchFHDensitys1[oDensityNum1] = 1;
                oDensityNum1++;

                // With Num also odd, the leftover record sits just after that middle pair at
                // offset iNum+1; for Num = 7 that is record 4.
                if (Num % 2 != 0)
                {
                    pCoord1[0].x = pDensityCorner[2, oDensityNos[k + iNum + 1]].x; pCoord1[0].y = pDensityCorner[2, oDensityNos[k + iNum + 1]].y;
                    pCoord1[1].x = pDensityCorner[0, oDensityNos[k + iNum + 1]].x; pCoord1[1].y = pDensityCorner[0, oDensityNos[k + iNum + 1]].y;

                    // The single record becomes a degenerate quad: corners 0 and 1 take its row 2
                    // point, corners 2 and 3 its row 0 point, and its flag is 0 rather than 1.
                    pDensityCorner1[0, oDensityNum1].x = pCoord1[0].x; pDensityCorner1[0, oDensityNum1].y = pCoord1[0].y;
                    pDensityCorner1[1, oDensityNum1].x = pCoord1[0].x; pDensityCorner1[1, oDensityNum1].y = pCoord1[0].y;
                    pDensityCorner1[2, oDensityNum1].x = pCoord1[1].x; pDensityCorner1[2, oDensityNum1].y = pCoord1[1].y;
                    pDensityCorner1[3, oDensityNum1].x = pCoord1[1].x; pDensityCorner1[3, oDensityNum1].y = pCoord1[1].y;
                    m_pchFHDensitys1[oDensityNum1] = 0;
                    oDensityNum1++;
                }
            }
            else if (Num - 2 * iNum == 1)
            {
                // Reached when the pair count is even and Num is odd, so the leftover record is
                // exactly in the middle at offset iNum (offset 2 for Num = 5). Both branches read
                // the same record, since k + iNum equals k when iNum is 0 (Num = 1).
                if (iNum == 0)
                {
                    pCoord1[0].x = pDensityCorner[2, oDensityNos[k]].x; pCoord1[0].y = pDensityCorner[2, oDensityNos[k]].y;
                    pCoord1[1].x = pDensityCorner[0, oDensityNos[k]].x; pCoord1[1].y = pDensityCorner[0, oDensityNos[k]].y;
                }
                else
                {
                    pCoord1[0].x = pDensityCorner[2, oDensityNos[k + iNum]].x; pCoord1[0].y = pDensityCorner[2, oDensityNos[k + iNum]].y;
                    pCoord1[1].x = pDensityCorner[0, oDensityNos[k + iNum]].x; pCoord1[1].y = pDensityCorner[0, oDensityNos[k + iNum]].y;
                }
                pDensityCorner1[0, oDensityNum1].x = pCoord1[0].x; pDensityCorner1[0, oDensityNum1].y = pCoord1[0].y;
                pDensityCorner1[1, oDensityNum1].x = pCoord1[0].x; pDensityCorner1[1, oDensityNum1].y = pCoord1[0].y;
                pDensityCorner1[2, oDensityNum1].x = pCoord1[1].x; pDensityCorner1[2, oDensityNum1].y = pCoord1[1].y;
                pDensityCorner1[3, oDensityNum1].x = pCoord1[1].x; pDensityCorner1[3, oDensityNum1].y = pCoord1[1].y;
                m_pchFHDensitys1[oDensityNum1] = 0;
                oDensityNum1++;
            }
        }

        /// <summary>
        /// Returns what the last type-1 node's call returned. If the list is missing, is empty or
        /// has no type-1 node, it returns false. The canvas proportion is saved first so it can be
        /// put back after the walk.
        /// </summary>
        public bool MergeAllACol(float fBRatio, bool bRat)
        {
            short proportion0 = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
            {
                // The cast to short truncates: a proportion of 25 becomes 10, and 3 becomes 1.
                TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = (short)(0.4f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            }

            bool b = false;
            if (this.ColWallHead != null)
            {

                TLinkedListNode<TColumnWall> oNode = this.ColWallHead.First;
                if (oNode != null)
                {
                    while (oNode != null)
                    {
                        // Each call overwrites b, so results from earlier walls are discarded.
                        if (oNode.Value.GetGraphType() == 1)
                            b = ((TWWall)(object)(oNode.Value)).MergeAllACol(fBRatio, bRat);

                        oNode = oNode.Next;
                    }
                }
            }

            if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
            {
                // Restores the saved value under the same flag test that scaled it.
                TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = proportion0;
            }
            return b;

        }

        /// <summary>
        /// Returns false as soon as the same object turns up in a second GBACol slot of any type-1
        /// node, whether in the same node or another. It returns true when the object is found once
        /// or not at all, or when the list is empty or missing.
        /// </summary>
        public bool OnlyACol(TGBACol acol)
        {
            if (this.ColWallHead != null)
            {

                TLinkedListNode<TColumnWall> oNode = this.ColWallHead.First;
                if (oNode != null)
                {
                    Int16 num = 0;
                    while (oNode != null)
                    {
                        if (oNode.Value.GetGraphType() == 1)
                        {
                            // Only the first numacol slots are scanned, and null slots are
                            // skipped.
                            for (Int16 i = 0; i < oNode.Value.numacol; i++)
                            {
                                // The casts to object force a reference comparison, so a distinct
                                // TGBACol instance never counts as acol.
                                if (oNode.Value.GBACol[i] != null)
                                    if ((object)oNode.Value.GBACol[i] == (object)acol)
                                    {
                                        num++;
                                        if (num > 1)
                                            return false;
                                    }
                            }


                        }
                        oNode = oNode.Next;
                    }
                }
            }
            return true;
        }
    }
}
