/*
 * Merges the results stored in numbered cells between two beam chains of type TGBContBeam, beam by
 * beam, pairing them either in the same order or with the second chain reversed. It also relinks
 * their beam references, flips left/right flags, and provides material lookups and a stiffness and
 * moment routine for loaded beams. The two merge methods walk both lists in step and call MaxCell
 * or MinCell on chosen cells. Whenever MaxCell returns true on a leading cell, they exchange that
 * cell's companion cells so the companions stay with it. MinCell works through shared global state
 * (TGsGlobal.WStates.Parameter), and the merges clear TGsGlobal.WStates.bDensityAsForNum while
 * they run. Getftk and GetEc interpolate the cConcreteMat tables, and CompMDXBL adds up deflection
 * and moment terms over a load list.
 */
using System;

namespace PrivoNia
{
    //结点组(被连梁指针指向)
    public partial class TWGraphGroup : TWGraph
    {
        //两个连梁互相比较，保存较大的配筋
        public bool MaxGBContBeam(TGBContBeam cc1, TGBContBeam cc2)
        {
            // Returns true with nothing changed when both chains are empty (no list or no first
            // node). Returns false when only one is empty or the beam counts differ, so the loop
            // below can step through both lists together without running off either end.
            if ((cc1.GBBeamHead == null) && (cc2.GBBeamHead == null))
                return true;
            if (cc1.GBBeamHead == null)
                return false;
            if (cc2.GBBeamHead == null)
                return false;
            if ((cc1.GBBeamHead.First == null) && (cc2.GBBeamHead.First == null))
                return true;
            if (cc1.GBBeamHead.First == null)
                return false;
            if (cc2.GBBeamHead.First == null)
                return false;
            if (cc1.GBBeamHead.Count != cc2.GBBeamHead.Count)
                return false;
            // The flag is cleared for the whole merge and set to true at the end, whatever it held
            // on entry; the early returns above leave it untouched.
            TGsGlobal.WStates.bDensityAsForNum = false;
            short i;
            TLinkedListNode<TGBBeam> pW1, pW2;
            TCell pC;
            pW1 = cc1.GBBeamHead.First;
            pW2 = cc2.GBBeamHead.First;
            // Under this display setting, if either chain reports IsSecond, cells 14 and 15 of the
            // two first beams are exchanged once before merging. Only the first beams are
            // affected, because pW1 and pW2 still point at the list heads.
            if ((TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 1) && (TGsGlobal.WStates.ShowParameter.chBeamSteelShowMirror == 0))
            {
                if ((cc1.IsSecond()) || (cc2.IsSecond()))
                {
                    pC = pW1.Value.Cell[14];
                    pW1.Value.Cell[14] = pW2.Value.Cell[14];
                    pW2.Value.Cell[14] = pC;
                    pC = pW1.Value.Cell[15];
                    pW1.Value.Cell[15] = pW2.Value.Cell[15];
                    pW2.Value.Cell[15] = pC;
                }
            }
            // Beams are paired by position, so the k-th beam of cc1 meets the k-th beam of cc2.
            // For each group below, a true result from MaxCell on the leading cell causes its
            // companion cells to be exchanged between the two beams.
            for (i = 0; i < cc1.GBBeamHead.Count; i++)
            {
                if (MaxCell(ref pW1.Value.Cell[13], ref pW2.Value.Cell[13]))
                {
                    // Companions 14 and 15 follow cell 13 only when chBeamNoForAxisNo is 0; under
                    // any other value they stay where they are during the loop.
                    if (TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 0)
                    {
                        pC = pW1.Value.Cell[14];
                        pW1.Value.Cell[14] = pW2.Value.Cell[14];
                        pW2.Value.Cell[14] = pC;
                        pC = pW1.Value.Cell[15];
                        pW1.Value.Cell[15] = pW2.Value.Cell[15];
                        pW2.Value.Cell[15] = pC;
                    }
                }
                // Cell 16 carries four companions, cells 17 to 20, which all move with it.
                if (MaxCell(ref pW1.Value.Cell[16], ref pW2.Value.Cell[16]))
                {
                    pC = pW1.Value.Cell[17];
                    pW1.Value.Cell[17] = pW2.Value.Cell[17];
                    pW2.Value.Cell[17] = pC;
                    pC = pW1.Value.Cell[18];
                    pW1.Value.Cell[18] = pW2.Value.Cell[18];
                    pW2.Value.Cell[18] = pC;
                    pC = pW1.Value.Cell[19];
                    pW1.Value.Cell[19] = pW2.Value.Cell[19];
                    pW2.Value.Cell[19] = pC;
                    pC = pW1.Value.Cell[20];
                    pW1.Value.Cell[20] = pW2.Value.Cell[20];
                    pW2.Value.Cell[20] = pC;
                }
                if (MaxCell(ref pW1.Value.Cell[30], ref pW2.Value.Cell[30]))
                {
                    pC = pW1.Value.Cell[31];
                    pW1.Value.Cell[31] = pW2.Value.Cell[31];
                    pW2.Value.Cell[31] = pC;
                    pC = pW1.Value.Cell[32];
                    pW1.Value.Cell[32] = pW2.Value.Cell[32];
                    pW2.Value.Cell[32] = pC;
                }
                if (MaxCell(ref pW1.Value.Cell[33], ref pW2.Value.Cell[33]))
                {
                    pC = pW1.Value.Cell[34];
                    pW1.Value.Cell[34] = pW2.Value.Cell[34];
                    pW2.Value.Cell[34] = pC;
                    pC = pW1.Value.Cell[35];
                    pW1.Value.Cell[35] = pW2.Value.Cell[35];
                    pW2.Value.Cell[35] = pC;
                }
                if (MaxCell(ref pW1.Value.Cell[36], ref pW2.Value.Cell[36]))
                {
                    pC = pW1.Value.Cell[37];
                    pW1.Value.Cell[37] = pW2.Value.Cell[37];
                    pW2.Value.Cell[37] = pC;
                    pC = pW1.Value.Cell[38];
                    pW1.Value.Cell[38] = pW2.Value.Cell[38];
                    pW2.Value.Cell[38] = pC;
                }
                // Cells 22 and 23 go through MinCell instead of MaxCell, so they follow MinCell's
                // smaller-value rule, while cell 39 goes through MaxCell.
                MinCell(ref pW1.Value.Cell[22], ref pW2.Value.Cell[22]);
                MinCell(ref pW1.Value.Cell[23], ref pW2.Value.Cell[23]);
                MaxCell(ref pW1.Value.Cell[39], ref pW2.Value.Cell[39]);
                // Cell 21 is handled case by case. If both beams have one, they are merged
                // directly. If only pW2 has one, pW1's empty cell goes through MaxCell with it,
                // and pW1's resulting cell 21 is cleared when CompMaxCell finds pW1's cell 39 at
                // least as large. If only pW1 has one, it is compared with pW2's cell 39. If
                // neither has one, nothing happens.
                if (pW1.Value.Cell[21] != null && pW2.Value.Cell[21] != null)
                    MaxCell(ref pW1.Value.Cell[21], ref pW2.Value.Cell[21]);
                else if (pW1.Value.Cell[21] == null && pW2.Value.Cell[21] != null)
                {
                    MaxCell(ref pW1.Value.Cell[21], ref pW2.Value.Cell[21]);
                    if (pW1.Value.Cell[21] != null && (TGsGlobal.WStates.GraphGroup.CompMaxCell(pW1.Value.Cell[39], pW1.Value.Cell[21])))
                    { pW1.Value.Cell[21] = null; }
                }
                else if (pW1.Value.Cell[21] != null && pW2.Value.Cell[21] == null)
                    MaxCell(ref pW1.Value.Cell[21], ref pW2.Value.Cell[39]);
                // These cells are merged on their own, with no companions following them.
                MaxCell(ref pW1.Value.Cell[9], ref pW2.Value.Cell[9]);
                MaxCell(ref pW1.Value.Cell[10], ref pW2.Value.Cell[10]);
                MaxCell(ref pW1.Value.Cell[11], ref pW2.Value.Cell[11]);
                MaxCell(ref pW1.Value.Cell[12], ref pW2.Value.Cell[12]);
                MaxCell(ref pW1.Value.Cell[40], ref pW2.Value.Cell[40]);
                MaxCell(ref pW1.Value.Cell[41], ref pW2.Value.Cell[41]);
                MaxCell(ref pW1.Value.Cell[44], ref pW2.Value.Cell[44]);
                MaxCell(ref pW1.Value.Cell[45], ref pW2.Value.Cell[45]);
                MaxCell(ref pW1.Value.Cell[46], ref pW2.Value.Cell[46]);
                MaxCell(ref pW1.Value.Cell[47], ref pW2.Value.Cell[47]);
                MaxCell(ref pW1.Value.Cell[48], ref pW2.Value.Cell[48]);
                MaxCell(ref pW1.Value.Cell[52], ref pW2.Value.Cell[52]);
                MaxCell(ref pW1.Value.Cell[53], ref pW2.Value.Cell[53]);
                // In this same-order variant, cells 24 and 27 and their companions (25 and 26, 28
                // and 29) are merged for every beam pair inside the loop.
                if (MaxCell(ref pW1.Value.Cell[24], ref pW2.Value.Cell[24]))
                {
                    pC = pW1.Value.Cell[25];
                    pW1.Value.Cell[25] = pW2.Value.Cell[25];
                    pW2.Value.Cell[25] = pC;
                    pC = pW1.Value.Cell[26];
                    pW1.Value.Cell[26] = pW2.Value.Cell[26];
                    pW2.Value.Cell[26] = pC;
                }
                if (MaxCell(ref pW1.Value.Cell[27], ref pW2.Value.Cell[27]))
                {
                    pC = pW1.Value.Cell[28];
                    pW1.Value.Cell[28] = pW2.Value.Cell[28];
                    pW2.Value.Cell[28] = pC;
                    pC = pW1.Value.Cell[29];
                    pW1.Value.Cell[29] = pW2.Value.Cell[29];
                    pW2.Value.Cell[29] = pC;
                }
                pW1 = pW1.Next;
                pW2 = pW2.Next;
            }
            // Set to true again only after every pair has been processed.
            TGsGlobal.WStates.bDensityAsForNum = true;
            return true;
        }

        //两个连梁互相比较，保存较大的配筋
        public bool MaxAntGBContBeam(TGBContBeam cc1, TGBContBeam cc2)
        {
            // Same guards as the same-order merge: both empty gives true, one empty or unequal
            // counts gives false.
            if ((cc1.GBBeamHead == null) && (cc2.GBBeamHead == null))
                return true;
            if (cc1.GBBeamHead == null)
                return false;
            if (cc2.GBBeamHead == null)
                return false;
            if ((cc1.GBBeamHead.First == null) && (cc2.GBBeamHead.First == null))
                return true;
            if (cc1.GBBeamHead.First == null)
                return false;
            if (cc2.GBBeamHead.First == null)
                return false;
            if (cc1.GBBeamHead.Count != cc2.GBBeamHead.Count)
                return false;
            TGsGlobal.WStates.bDensityAsForNum = false;
            short i;
            TLinkedListNode<TGBBeam> pW1, pW2;
            TCell pC;
            pW1 = cc1.GBBeamHead.First;
            pW2 = cc2.GBBeamHead.First;
            // The one-off exchange of cells 14 and 15 is done on both chains' first beams before
            // pW2 is moved to cc2's last beam, so it uses head-to-head pairing, not the reversed
            // pairing of the loop.
            if ((TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 1) && (TGsGlobal.WStates.ShowParameter.chBeamSteelShowMirror == 0))
            {
                if ((cc1.IsSecond()) || (cc2.IsSecond()))
                {
                    pC = pW1.Value.Cell[14];
                    pW1.Value.Cell[14] = pW2.Value.Cell[14];
                    pW2.Value.Cell[14] = pC;
                    pC = pW1.Value.Cell[15];
                    pW1.Value.Cell[15] = pW2.Value.Cell[15];
                    pW2.Value.Cell[15] = pC;
                }
            }
            // cc2 is walked from its last beam backwards, so cc1's k-th beam meets cc2's k-th beam
            // from the end; with three beams the pairs are (1,3), (2,2) and (3,1).
            pW1 = cc1.GBBeamHead.First; pW2 = cc2.GBBeamHead.Last;
            for (i = 0; i < cc1.GBBeamHead.Count; i++)
            {
                if (MaxCell(ref pW1.Value.Cell[13], ref pW2.Value.Cell[13]))
                {
                    if (TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 0)
                    {
                        pC = pW1.Value.Cell[14];
                        pW1.Value.Cell[14] = pW2.Value.Cell[14];
                        pW2.Value.Cell[14] = pC;
                        pC = pW1.Value.Cell[15];
                        pW1.Value.Cell[15] = pW2.Value.Cell[15];
                        pW2.Value.Cell[15] = pC;
                    }
                }
                if (MaxCell(ref pW1.Value.Cell[16], ref pW2.Value.Cell[16]))
                {
                    pC = pW1.Value.Cell[17];
                    pW1.Value.Cell[17] = pW2.Value.Cell[17];
                    pW2.Value.Cell[17] = pC;
                    pC = pW1.Value.Cell[18];
                    pW1.Value.Cell[18] = pW2.Value.Cell[18];
                    pW2.Value.Cell[18] = pC;
                    pC = pW1.Value.Cell[19];
                    pW1.Value.Cell[19] = pW2.Value.Cell[19];
                    pW2.Value.Cell[19] = pC;
                    pC = pW1.Value.Cell[20];
                    pW1.Value.Cell[20] = pW2.Value.Cell[20];
                    pW2.Value.Cell[20] = pC;
                }
                // Cell 30 is compared with the beam before pW2 in cc2, not with pW2 itself. On the
                // last pass pW2 is cc2's first beam, which has no Previous, so that pair is
                // skipped.
                if ((pW2.Previous != null) && (MaxCell(ref pW1.Value.Cell[30], ref pW2.Previous.Value.Cell[30])))
                {
                    pC = pW1.Value.Cell[31];
                    pW1.Value.Cell[31] = pW2.Previous.Value.Cell[31];
                    pW2.Previous.Value.Cell[31] = pC;
                    pC = pW1.Value.Cell[32];
                    pW1.Value.Cell[32] = pW2.Previous.Value.Cell[32];
                    pW2.Previous.Value.Cell[32] = pC;
                }
                if (MaxCell(ref pW1.Value.Cell[33], ref pW2.Value.Cell[33]))
                {
                    pC = pW1.Value.Cell[34];
                    pW1.Value.Cell[34] = pW2.Value.Cell[34];
                    pW2.Value.Cell[34] = pC;
                    pC = pW1.Value.Cell[35];
                    pW1.Value.Cell[35] = pW2.Value.Cell[35];
                    pW2.Value.Cell[35] = pC;
                }
                if (MaxCell(ref pW1.Value.Cell[36], ref pW2.Value.Cell[36]))
                {
                    pC = pW1.Value.Cell[37];
                    pW1.Value.Cell[37] = pW2.Value.Cell[37];
                    pW2.Value.Cell[37] = pC;
                    pC = pW1.Value.Cell[38];
                    pW1.Value.Cell[38] = pW2.Value.Cell[38];
                    pW2.Value.Cell[38] = pC;
                }
                // Because the pairing is reversed, cells 22 and 23 are crossed: pW1's 23 is
                // matched with pW2's 22, and pW1's 22 with pW2's 23.
                MinCell(ref pW1.Value.Cell[23], ref pW2.Value.Cell[22]);
                MinCell(ref pW1.Value.Cell[22], ref pW2.Value.Cell[23]);
                // When IsXBL is false, cells 21 and 39 and cells 9 to 12 are crossed between the
                // pair. When it is true, only cell 39 is merged straight across and cells 9 to 12
                // are left alone. If neither beam has cell 21, only the 39 cells are merged. If
                // both have it, each beam's 21 meets the other's 39.
                if (!pW1.Value.IsXBL())
                {
                    //连梁较短的一边
                    if (pW1.Value.Cell[21] == null && pW2.Value.Cell[21] == null)
                        MaxCell(ref pW1.Value.Cell[39], ref pW2.Value.Cell[39]);
                    else if (pW1.Value.Cell[21] != null && pW2.Value.Cell[21] != null)
                    {
                        MaxCell(ref pW1.Value.Cell[21], ref pW2.Value.Cell[39]);
                        MaxCell(ref pW1.Value.Cell[39], ref pW2.Value.Cell[21]);
                    }
                    else if (pW1.Value.Cell[21] != null && pW2.Value.Cell[21] == null)
                    {
                        // Only pW1 has cell 21: it meets pW2's cell 39, and then the two 39 cells
                        // are merged.
                        MaxCell(ref pW1.Value.Cell[21], ref pW2.Value.Cell[39]);
                        MaxCell(ref pW1.Value.Cell[39], ref pW2.Value.Cell[39]);
                    }
                    else
                    {
                        // Only pW2 has cell 21: pW1's empty 21 goes through MaxCell with pW2's 39
                        // and is cleared when pW1's 39 is at least as large by CompMaxCell; then
                        // pW1's 39 meets pW2's 21.
                        MaxCell(ref pW1.Value.Cell[21], ref pW2.Value.Cell[39]);
                        if (pW1.Value.Cell[21] != null && (TGsGlobal.WStates.GraphGroup.CompMaxCell(pW1.Value.Cell[39], pW1.Value.Cell[21])))
                        { pW1.Value.Cell[21] = null; }
                        MaxCell(ref pW1.Value.Cell[39], ref pW2.Value.Cell[21]);
                    }
                    //连梁较长的一边
                    MaxCell(ref pW1.Value.Cell[9], ref pW2.Value.Cell[10]);
                    // Together with the call before it, this merges cells 9 and 10 crosswise, and
                    // cells 11 and 12 crosswise below, to match the reversed direction.
                    MaxCell(ref pW1.Value.Cell[10], ref pW2.Value.Cell[9]);
                    MaxCell(ref pW1.Value.Cell[11], ref pW2.Value.Cell[12]);
                    MaxCell(ref pW1.Value.Cell[12], ref pW2.Value.Cell[11]);
                }
                else
                { MaxCell(ref pW1.Value.Cell[39], ref pW2.Value.Cell[39]); }
                // These cells are merged straight across, the same as in the same-order variant.
                MaxCell(ref pW1.Value.Cell[40], ref pW2.Value.Cell[40]);
                MaxCell(ref pW1.Value.Cell[41], ref pW2.Value.Cell[41]);
                MaxCell(ref pW1.Value.Cell[44], ref pW2.Value.Cell[44]);
                MaxCell(ref pW1.Value.Cell[45], ref pW2.Value.Cell[45]);
                MaxCell(ref pW1.Value.Cell[46], ref pW2.Value.Cell[46]);
                MaxCell(ref pW1.Value.Cell[47], ref pW2.Value.Cell[47]);
                MaxCell(ref pW1.Value.Cell[48], ref pW2.Value.Cell[48]);
                MaxCell(ref pW1.Value.Cell[52], ref pW2.Value.Cell[52]);
                MaxCell(ref pW1.Value.Cell[53], ref pW2.Value.Cell[53]);
                // pW2 moves backward while pW1 moves forward.
                pW1 = pW1.Next; pW2 = pW2.Previous;
            }
            // Cells 24 and 27 are merged only once, between the chains' end beams. First, cc1's
            // first beam cell 24 meets cc2's last beam cell 27, with companions 25 and 26
            // exchanged against 28 and 29.
            if (MaxCell(ref cc1.GBBeamHead.First.Value.Cell[24], ref cc2.GBBeamHead.Last.Value.Cell[27]))
            {
                pC = cc1.GBBeamHead.First.Value.Cell[25];
                cc1.GBBeamHead.First.Value.Cell[25] = cc2.GBBeamHead.Last.Value.Cell[28];
                cc2.GBBeamHead.Last.Value.Cell[28] = pC;
                pC = cc1.GBBeamHead.First.Value.Cell[26];
                cc1.GBBeamHead.First.Value.Cell[26] = cc2.GBBeamHead.Last.Value.Cell[29];
                cc2.GBBeamHead.Last.Value.Cell[29] = pC;
            }
            // This is the mirror of the previous step: cc1's last beam cell 27 meets cc2's first
            // beam cell 24, with companions 28 and 29 exchanged against 25 and 26.
            if (MaxCell(ref cc1.GBBeamHead.Last.Value.Cell[27], ref cc2.GBBeamHead.First.Value.Cell[24]))
            {
                pC = cc1.GBBeamHead.Last.Value.Cell[28];
                cc1.GBBeamHead.Last.Value.Cell[28] = cc2.GBBeamHead.First.Value.Cell[25];
                cc2.GBBeamHead.First.Value.Cell[25] = pC;
                pC = cc1.GBBeamHead.Last.Value.Cell[29];
                cc1.GBBeamHead.Last.Value.Cell[29] = cc2.GBBeamHead.First.Value.Cell[26];
                cc2.GBBeamHead.First.Value.Cell[26] = pC;
            }
            TGsGlobal.WStates.bDensityAsForNum = true;
            return true;
        }

        //知否有属于该连梁的梁被选中
        public bool HaveBeamPickedForGBContBeam(TGBContBeam pGBContBeam)
        {
            // Returns false at once for an empty chain. Otherwise every picked beam of every
            // continuous beam in this group is tested against each member of pGBContBeam, and the
            // method returns true on the first match.
            if (pGBContBeam.GBBeamHead == null) { return false; }
            if (pGBContBeam.GBBeamHead.First == null) { return false; }
            if (ContBeamHead != null)
                if (ContBeamHead.First != null)
                {
                    TLinkedListNode<TContBeam> pCB = ContBeamHead.First;
                    do
                    {
                        if (pCB.Value.BeamHead != null)
                            if (pCB.Value.BeamHead.First != null)
                            {
                                TLinkedListNode<TWBeam> pW = pCB.Value.BeamHead.First;
                                do
                                {
                                    if (pW.Value.picked)
                                    {
                                        TLinkedListNode<TGBBeam> pW2 = pGBContBeam.GBBeamHead.First;
                                        do
                                        {
                                            // This is a reference comparison: a picked beam counts
                                            // only if its GBBeam is the very object held in the
                                            // chain.
                                            if (pW2.Value == pW.Value.GBBeam)
                                                return true;
                                            pW2 = pW2.Next;
                                        } while (pW2 != null);
                                    }
                                    pW = pW.Next;
                                } while (pW != null);
                            }
                        pCB = pCB.Next;
                    } while (pCB != null);
                }
            return false;
        }

        //连梁中梁号关联
        public void AssignBeamPoint(TGBContBeam cc1, TGBContBeam cc2)
        {
            // Only cc1 is checked here; cc2 must hold at least as many beams, because its nodes
            // are advanced once for each beam of cc1.
            if ((cc1.GBBeamHead == null) || (cc1.GBBeamHead.First == null)) { return; }
            short i;
            TLinkedListNode<TGBBeam> pW1, pW2;
            pW1 = cc1.GBBeamHead.First;
            pW2 = cc2.GBBeamHead.First;
            for (i = 0; i < cc1.GBBeamHead.Count; i++)
            {
                // For each position, cc2's beam is passed first and cc1's second to ChangeGBBeam,
                // which forwards the pair to every continuous beam in this group.
                ChangeGBBeam(pW2.Value, pW1.Value);
                pW1 = pW1.Next;
                pW2 = pW2.Next;
            }
        }

        //连梁中另侧梁号关联
        public void AssignAntBeamPoint(TGBContBeam cc1, TGBContBeam cc2)
        {
            if ((cc1.GBBeamHead == null) || (cc1.GBBeamHead.First == null)) { return; }
            short i;
            TLinkedListNode<TGBBeam> pW1, pW2;
            // cc2 is walked from its last beam, so the k-th beam of cc1 is paired with the k-th
            // beam from the end of cc2.
            pW1 = cc1.GBBeamHead.First;pW2 = cc2.GBBeamHead.Last;
            for (i = 0; i < cc1.GBBeamHead.Count; i++)
            {
                ChangeGBBeam(pW2.Value, pW1.Value);
                pW1 = pW1.Next; pW2 = pW2.Previous;
            }
        }

        /// <summary>
        /// Flips leftright on all beams of each continuous beam in this group that holds at least
        /// one beam whose GBBeam belongs to gcb. The first pass only detects such a beam; the
        /// second pass flips every beam of that continuous beam, not just the matching ones.
        /// </summary>
        public void AntiLeftRight(TGBContBeam gcb)
        {
            if (ContBeamHead != null)
            {
                if (ContBeamHead.First != null)
                {
                    TLinkedListNode<TContBeam> pCB = ContBeamHead.First;
                    do
                    {
                        if (pCB.Value.BeamHead != null)
                        {
                            if (pCB.Value.BeamHead.First != null)
                            {
                                TLinkedListNode<TWBeam> pW;
                                bool bFind = false;
                                pW = pCB.Value.BeamHead.First;
                                do
                                {
                                    if (pW.Value.GBBeam != null && pW.Value.GBBeam.GBContBeam == gcb)
                                    {
                                        bFind = true;
                                        break;
                                    }
                                    pW = pW.Next;
                                } while (pW != null);
                                if (bFind)
                                {
                                    pW = pCB.Value.BeamHead.First;
                                    do
                                    {
                                        // A value of 1 becomes 0, and any other value becomes 1.
                                        if (pW.Value.leftright == 1)
                                            pW.Value.leftright = 0;
                                        else
                                            pW.Value.leftright = 1;
                                        pW = pW.Next;
                                    } while (pW != null);
                                }
                            }
                        }
                        pCB = pCB.Next;
                    } while (pCB != null);
                }
            }
        }

        //拟较小单元格指针
        public bool MinCell(ref TCell c1, ref TCell c2)
        {
            // Null handling: if both are null it returns false. If c1 is null, c1 takes c2's cell
            // and c2 is set to null, returning true. If only c2 is null, c1 is left as it is and
            // false is returned.
            if ((c1 == null) && (c2 == null))
                return false;
            if (c1 == null)
            {
                c1 = c2;
                c2 = null;
                return true;
            }
            if (c2 == null)
                return false;
            // The comparison runs through shared state: c1 is loaded and Parameter.Integer.i is
            // read into a, then c2 is loaded and the same field is read again.
            c1.SizeToStates();
            bool changeit = false;
            // The cells are compared only when both have type 1. For other types the method
            // returns false, even though c1 has already been loaded.
            if (c1.GetCellType() == c2.GetCellType() && c1.GetCellType() == 1)
            {
                short a = TGsGlobal.WStates.Parameter.Integer.i;
                c2.SizeToStates();
                if (a > TGsGlobal.WStates.Parameter.Integer.i)
                    changeit = true;
            }
            // c1.StatesToSize is called only after c2.SizeToStates, so whatever the shared state
            // holds at that point came from loading c2. For example, reading 5 from c1 and 3 from
            // c2 sets changeit and returns true, while 3 and 5 return false.
            if (changeit)
            {
                c1.StatesToSize();
                return true;
            }
            return false;
        }

        //修改梁号
        public void ChangeGBBeam(TGBBeam gbb1, TGBBeam gbb2)
        {
            // Does nothing when the group has no continuous beams; otherwise every TContBeam
            // receives the same pair (gbb1, gbb2).
            if (ContBeamHead != null)
            {
                if (ContBeamHead.First != null)
                {
                    foreach (TContBeam nodebeam in ContBeamHead)
                        nodebeam.ChangeGBBeam(gbb1, gbb2);
                }
            }
        }

        //比较两格是否应该将c2给c1
        public bool CompMaxCell(TCell c1, TCell c2)
        {
            // Null rules: both null gives true, only c1 null gives false, and only c2 null gives
            // true.
            if ((c1 == null) && (c2 == null))
                return true;
            if (c1 == null)
                return false;
            if (c2 == null)
                return true;
            float f;
            // Both values from GetAs(cell, 0, -1) must exceed 0.0001, and c1's value must be at
            // least c2's. For example, 2.5 against 2.5 gives true, and 0 against anything gives
            // false.
            if ((f = GetAs(c1, 0, -1)) > 0.0001)
            {
                float f2 = GetAs(c2, 0, -1), f1 = f2;
                if (f2 > 0.0001 && f >= f1)
                    return true;
            }
            return false;
        }

        public float Getftk(sbyte Cnum)
        {
            float ftk;
            // Table entry k corresponds to Cnum = 15 + 5k, and adding 0.99 rounds up between
            // entries. For example, Cnum 32 gives m = 4 and returns fFtk[3] plus 2/5 of the step
            // to fFtk[4], while Cnum 30 gives m = 3 and lands exactly on fFtk[3].
            int m = (int)((Cnum - 15) / 5.0 + 0.99);
            if (m < 0) { m = 0; }
            // Clamping m to 13 keeps the reads within fFtk[0] to fFtk[13]. Values of Cnum above 80
            // then continue along the last step: 85 gives fFtk[12] plus twice the step from 12 to
            // 13.
            if (m > 13) { m = 13; }
            // Cnum 15 or below gives m = 0 and the first table entry, with no interpolation.
            if (m == 0) ftk = TGsGlobal.WStates.cConcreteMat.fFtk[0];
            else
                ftk = TGsGlobal.WStates.cConcreteMat.fFtk[m - 1] + (Cnum - 5 * (m - 1) - 15) * (TGsGlobal.WStates.cConcreteMat.fFtk[m] - TGsGlobal.WStates.cConcreteMat.fFtk[m - 1]) / 5;
            return ftk;
        }

        public float GetEc(sbyte Cnum)
        {
            float Ec;
            // Uses the same rounding, clamping and interpolation as Getftk, applied to the fE
            // table.
            int m = (int)((Cnum - 15) / 5.0 + 0.99);
            if (m < 0) { m = 0; }
            if (m > 13) { m = 13; }
            if (m == 0) Ec = TGsGlobal.WStates.cConcreteMat.fE[0];
            else
                Ec = TGsGlobal.WStates.cConcreteMat.fE[m - 1] + (Cnum - 5 * (m - 1) - 15) * (TGsGlobal.WStates.cConcreteMat.fE[m] - TGsGlobal.WStates.cConcreteMat.fE[m - 1]) / 5;
            return Ec;
        }

        //计算连梁的刚度D,Ms,Ml
        public void CompMDXBL(ref float D, ref float Ms, ref float Ml, float Ec, float B, float H, float l, float M1, float M2, TLinkedList<TBeamLoad> LoadHead)
        {
            TLinkedListNode<TBeamLoad> pLoad = null;
            // All three outputs are zeroed first, so a null or empty load list returns zeros.
            Ms = 0; Ml = 0; D = 0;
            short b;
            // The rectangular section moment of inertia B·H³/12; for example, B 0.2 and H 0.5 give
            // about 0.00208.
            float I = B * H * H * H / 12;
            b = 0;
            // When |M2| < |M1|, b is 1 and each load's positions are mirrored, as in L becoming l
            // − L, so each load is measured from the other end.
            if (Math.Abs(M2) < Math.Abs(M1))
                b = 1;
            if (LoadHead != null)
                if (LoadHead.First != null)
                {
                    pLoad = LoadHead.First;
                    do
                    {
                        // Each branch calls LoadToStates before reading fields from
                        // TGsGlobal.WStates.Parameter, so the values read belong to the current
                        // load only if that order is kept.
                        if (pLoad.Value.GetLoadType() == 1)
                        {
                            pLoad.Value.LoadToStates();
                            float Q;
                            Q = TGsGlobal.WStates.Parameter.Model1BeamLoad.Q;
                            // These are cantilever terms for a full uniform load: moment Q·l²/2
                            // and tip deflection Q·l⁴/(8·Ec·I). For example, Q 10 and l 2 add 20
                            // to Ms and to Ml, and 20/(Ec·I) to D.
                            Ms = Ms + 0.5F * Q * l * l; Ml = Ml + 0.5F * Q * l * l;
                            D = D + Q * l * l * l * l / 8 / Ec / I;
                        }
                        else if (pLoad.Value.GetLoadType() == 2)
                        {
                            pLoad.Value.LoadToStates();
                            float Q, L, X;
                            Q = TGsGlobal.WStates.Parameter.Model2BeamLoad.Q; L = TGsGlobal.WStates.Parameter.Model2BeamLoad.L;
                            if (b == 1) L = l - L;/*反对称时取对称，
                                                 所以对称时Q=Q
                                                 反对称时Q=-Q*/
                            X = l - L;
                            // X = l − L is the lever arm of the point load. For example, Q 5, l 4
                            // and L 1 give X 3 and add 15 to both moments. D follows the
                            // cantilever tip deflection Q·X²·(3l − X)/(6·Ec·I).
                            Ms = Ms + Q * X; Ml = Ml + Q * X;
                            D = D + Q * X * X * l / 6 / Ec / I * (3 - X / l);
                        }
                        else if (pLoad.Value.GetLoadType() == 3)
                        {
                            pLoad.Value.LoadToStates();
                            float Q1, Q2, L1, L2;
                            Q1 = TGsGlobal.WStates.Parameter.Model3BeamLoad.Q1; Q2 = TGsGlobal.WStates.Parameter.Model3BeamLoad.Q2; L1 = TGsGlobal.WStates.Parameter.Model3BeamLoad.L1; L2 = TGsGlobal.WStates.Parameter.Model3BeamLoad.L2;
                            float q;
                            if (b == 1)
                            {
                                q = Q1; Q1 = Q2; Q2 = q;
                                float h;
                                // Mirroring both ends keeps L1 ≤ L2; for example, with l 6, L1 1
                                // and L2 3 become 3 and 5.
                                h = l - L1; L1 = l - L2; L2 = h;
                            }
                            float q1, x, X;
                            // The trapezoid is split in two parts. The first is a uniform part at
                            // the smaller end intensity, skipped when it is 0.1 or less, with its
                            // resultant at the midpoint of L1 to L2. The second is a triangle of
                            // height |Q2 − Q1| whose centroid lies two thirds of the way toward
                            // the larger end.
                            q = Q1; if (q > Q2) q = Q2;
                            if (q > 0.1)
                            {
                                q1 = L1;
                                x = L2 - L1;
                                X = q1 + 0.5F * x;
                                Ms = Ms + q * x * (l - X); Ml = Ml + q * x * (l - X);
                                D = D + q * x / 24 / Ec / I * (12 * (l - X) * (l - X) * l - 4 * (l - X) * (l - X) * (l - X) + X * x * x);
                            }
                            q = Math.Abs(Q2 - Q1);
                            q1 = L1;
                            x = L2 - L1;
                            if (Q1 < Q2)
                                X = q1 + 2 * x / 3;
                            else
                                X = q1 + x / 3;
                            // Worked case: Q1 2, Q2 5, L1 0, L2 3 and l 3 give a uniform part of
                            // 2·3·1.5 = 9 and a triangle with X = 2 adding 0.5·3·3·1 = 4.5, so Ms
                            // totals 13.5.
                            Ms = Ms + 0.5F * q * x * ((l - X));
                            Ml = Ml + 0.5F * q * x * ((l - X));
                            D = D + q * x / 72 / Ec / I * (18 * (l - X) * (l - X) * l - 6 * (l - X) * (l - X) * (l - X) + X * x * x - 2 * x * x * x / 45);
                        }
                        else if (pLoad.Value.GetLoadType() == 4)
                        {
                            pLoad.Value.LoadToStates();
                            float Q;
                            Q = TGsGlobal.WStates.Parameter.Model4BeamLoad.QD;
                            // For QD loads, Ms takes the full moment while Ml is scaled by
                            // discountcoef; D uses the full load.
                            Ms = Ms + 0.5F * Q * l * l; Ml = Ml + 0.5F * Q * l * l * TGsGlobal.WStates.GeneralInform.discountcoef;
                            D = D + Q * l * l * l * l / 8 / Ec / I;
                        }
                        else if (pLoad.Value.GetLoadType() == 5)
                        {
                            pLoad.Value.LoadToStates();
                            float Q, L, X;
                            Q = TGsGlobal.WStates.Parameter.Model5BeamLoad.QD; L = TGsGlobal.WStates.Parameter.Model5BeamLoad.L;
                            if (b == 1) L = l - L;/*反对称时取对称，
                                                 所以对称时Q=Q
                                                 反对称时Q=-Q*/
                            X = l - L;
                            // This is the same point-load lever arm and deflection as type 2,
                            // except that only Ml is multiplied by discountcoef.
                            Ms = Ms + Q * X; Ml = Ml + Q * X * TGsGlobal.WStates.GeneralInform.discountcoef;
                            D = D + Q * X * X * l / 6 / Ec / I * (3 - X / l);
                        }
                        else
                        {
                            // Any load type other than 1 to 5 falls here and is read as
                            // Model6BeamLoad, a trapezoid handled like type 3.
                            pLoad.Value.LoadToStates();float Q1, Q2, L1, L2;
                            Q1 = TGsGlobal.WStates.Parameter.Model6BeamLoad.QD1; Q2 = TGsGlobal.WStates.Parameter.Model6BeamLoad.QD2; L1 = TGsGlobal.WStates.Parameter.Model6BeamLoad.L1; L2 = TGsGlobal.WStates.Parameter.Model6BeamLoad.L2;
                            float q;
                            if (b == 1)
                            {
                                q = Q1; Q1 = Q2; Q2 = q;
                                float h;
                                h = l - L1; L1 = l - L2; L2 = h;
                            }
                            float q1, x, X;
                            q = Q1; if (q > Q2) q = Q2;
                            if (q > 0.1)
                            {
                                q1 = L1;
                                x = L2 - L1;
                                X = q1 + 0.5F * x;
                                // The same uniform-plus-triangle split as type 3 is used, with
                                // discountcoef applied to the Ml terms only.
                                Ms = Ms + q * x * (l - X); Ml = Ml + TGsGlobal.WStates.GeneralInform.discountcoef * q * x * (l - X);
                                D = D + q * x / 24 / Ec / I * (12 * (l - X) * (l - X) * l - 4 * (l - X) * (l - X) * (l - X) + X * x * x);
                            }
                            q = Math.Abs(Q2 - Q1);
                            q1 = L1;
                            x = L2 - L1;
                            if (Q1 < Q2)
                                X = q1 + 2 * x / 3;
                            else
                                X = q1 + x / 3;
                            Ms = Ms + 0.5F * q * x * ((l - X));
                            Ml = Ml + TGsGlobal.WStates.GeneralInform.discountcoef * 0.5F * q * x * ((l - X));
                            D = D + q * x / 72 / Ec / I * (18 * (l - X) * (l - X) * l - 6 * (l - X) * (l - X) * (l - X) + X * x * x - 2 * x * x * x / 45);
                        }
                        pLoad = pLoad.Next;
                    } while (pLoad != null);
                }
        }
    }
}
