/*
 * Merges major continuous beams whose beam data match, and renumbers the major and secondary beam
 * lists by list position. Number cells are never edited directly. Each one is loaded into the
 * shared TGsGlobal.WStates parameter slots with SizeToStates, changed there, and stored back with
 * StatesToSize, so every edit has to sit between that pair of calls. MergeGBContMajor drives the
 * work. It tests pairs with CompGBContMajor (same direction) and CompAntGBContMajor (mirrored),
 * marks matches by adding 4000 or 8000 to their numbers, then absorbs and removes them. Finally it
 * renumbers the list and recomputes the shared start numbers through GetXLBeamFirstNo and
 * GetLLBeamFirstNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        //排序次梁
        public void SortSecond()
        {
            // The list is walked with do/while, so an empty list has to be caught here before
            // First is dereferenced.
            if (SecondTableHead == null) return;
            // A list object that exists but has no first node is also empty, so both checks are
            // needed before the walk starts.
            if (SecondTableHead.First==null) return;

            // The type starts as the plain secondary number and then carries over from node to
            // node. A node whose number is missing, or of an unknown type, is renumbered with the
            // type of the last valid node before it.
            sbyte type = TC.CELL_TYPE_SECONDNUM;
            // Only the SecondTableHead list is walked here. The major list is renumbered
            // separately, at the end of MergeGBContMajor.
            TLinkedListNode<TGBContBeam> node = this.SecondTableHead.First;
            // j is the 1-based position in the list, and every node uses it as its new number. For
            // example, the third node gets 3 whatever number it had before.
            short j = 0;
            // The assignment inside the while condition both advances and tests, so the body runs
            // exactly once per node, from first to last.
            do
            {
                // j goes up before any check, so a node that ends up with no number still uses up
                // its position. For example, if the second node is left without a number, the
                // third node still gets 3.
                j++;
                if (node.Value.number != null)
                {
                    // type takes this node's cell type, whatever it is, and keeps that value for
                    // the nodes after it until another numbered node replaces it.
                    type = node.Value.number.GetCellType();
                    // The three known secondary types have empty bodies. They exist so that only
                    // the default branch clears a number.
                    switch (type)
                    {
                        case TC.CELL_TYPE_SECONDNUM:
                            {
                 
                            }
                            break;
                        case TC.CELL_TYPE_JKSECONDNUM:
                            {

                            }
                            break;
                        case TC.CELL_TYPE_WSECONDNUM:
                            {

                            }
                            break;
                        default:
                            // A number cell of any other type is dropped here. The block below
                            // then recreates it with the carried-over type.
                            node.Value.number = null;
                            break;

                    }
                }

                // This block runs for a node that came without a number and for one cleared by the
                // default branch. It builds a fresh number object of the class that matches type.
                // When type matches none of the three, nothing is built and the node stays without
                // a number.
                if (node.Value.number == null)
                {
                    if (type == TC.CELL_TYPE_SECONDNUM)
                    {
                        node.Value.number = new TSecondNum();
                        if (node.Value.number == null)
                        {
                            System.Windows.Forms.MessageBox.Show("SecondNumNoroom");
                            return;
                        }
                    }
                    else if (type == TC.CELL_TYPE_JKSECONDNUM)
                    {
                        node.Value.number = new TJKSecondNum();
                        if (node.Value.number == null)
                        {
                            System.Windows.Forms.MessageBox.Show("JKSecondNumNoroom");
                            return;
                        }

                    }
                    else if (type == TC.CELL_TYPE_WSECONDNUM)
                    {
                        node.Value.number = new TWSecondNum();
                        if (node.Value.number == null)
                        {
                            System.Windows.Forms.MessageBox.Show("WSecondNumNoroom");
                            return;
                        }
                    }
                }

                // A node still without a number at this point is skipped. It keeps no number,
                // while j has already moved past its position.
                if (node.Value.number != null)
                {

                    // The number is loaded into the shared global state, changed there, and
                    // written back by StatesToSize. Keep this load, edit, store order, or the
                    // global value of another beam gets written.
                    node.Value.number.SizeToStates();
                    // Only the shared slot that matches type receives j. The other two secondary
                    // slots are not touched by this node.
                    if (type == TC.CELL_TYPE_SECONDNUM)
                    {
                        TGsGlobal.WStates.Parameter.SecondNum.number = j;
                    }
                    else if (type == TC.CELL_TYPE_JKSECONDNUM)
                    {
                        TGsGlobal.WStates.Parameter.JKSecondNum.number = j;
                    }
                    else if (type == TC.CELL_TYPE_WSECONDNUM)
                    {
                        TGsGlobal.WStates.Parameter.WSecondNum.number = j;
                    }

                    // Without this call, the shared state would hold j but the node's own number
                    // cell would keep its old value.
                    node.Value.number.StatesToSize();
                }

            } while ((node = node.Next) != null);
        }

        //得到连梁中第一个梁节点
        public TLinkedListNode<TGBContBeam> GetFirstLLBeamNode()
        {
            // Only the list order and m_chBeamType decide the result. Numbers are not read. Null
            // is returned for a missing list, an empty list, or a list with no LLB node.
            if ((this.MajorTableHead != null) && (this.MajorTableHead.First != null))
            {
                TLinkedListNode<TGBContBeam> node = this.MajorTableHead.First;

                do
                {
                    if (node.Value.m_chBeamType == TConst.LLB) //判断连梁
                    {
                        // The first hit ends the walk, so an LLB node further down is never
                        // returned while an earlier one exists.
                        return node;
                    }
                } while ((node = node.Next) != null);
            }


            return null;
        }
        //取得所有下伴墙梁起始序号
        public void GetXLBeamFirstNo()
        {
            // The result goes only to the shared oXLBeamFirstNo. For a missing or empty list
            // nothing is written, and the earlier value stays.
            if ((MajorTableHead != null) && (MajorTableHead.First != null))
            {
                TLinkedListNode<TGBContBeam> node;
                sbyte beamtype;
                //连梁序注
                short llh = 1;
                // bfind records whether an IsXL beam supplied the start number directly. If it
                // did, the llh fallback is skipped.
                bool bfind = false;
                node = this.MajorTableHead.First;

                //下伴墙梁
                do
                {
                    //筛选下伴墙梁
                    if (node.Value.IsXL())
                    {
                        // Inside a do/while, continue still runs the loop condition, so the walk
                        // moves on to the next node.
                        if (node.Value.number == null) continue;
                        // The cell type is read first, because it picks which shared slot to read
                        // after SizeToStates. An IsXL number of any other type is loaded but
                        // ignored, and the walk goes on to the next node.
                        beamtype = node.Value.number.GetCellType();
                        node.Value.number.SizeToStates();

                        // For example, if the first numbered IsXL beam holds a plain major number
                        // of 6, oXLBeamFirstNo becomes 6 and the walk stops at once.
                        if (beamtype == TC.CELL_TYPE_MAJORNUM)
                        {
                            TGsGlobal.WStates.FromNumber.oXLBeamFirstNo =
                                TGsGlobal.WStates.Parameter.MajorNum.number;
                            bfind = true;
                            // Only the first match counts. Later wall-supported beams do not
                            // change the start number.
                            break;
                        }
                        else if (beamtype == TC.CELL_TYPE_JKMAJORNUM)
                        {
                            TGsGlobal.WStates.FromNumber.oXLBeamFirstNo =
                                TGsGlobal.WStates.Parameter.JKMajorNum.number;
                            bfind = true;
                            break;
                        }
                        else if (beamtype == TC.CELL_TYPE_WMAJORNUM)
                        {
                            TGsGlobal.WStates.FromNumber.oXLBeamFirstNo =
                             TGsGlobal.WStates.Parameter.WMajorNum.number;
                            bfind = true;
                            break;
                        }

                    }
                    else
                    {
                        //链表不含连梁的情况下适用
                        if ((node.Value.m_chBeamType != TConst.LLB) && (node.Value.number != null))
                        {
                            // llh matters only when no IsXL beam matches. In that case the walk
                            // covers the whole list, so every ordinary numbered beam is seen.
                            beamtype = node.Value.number.GetCellType();
                            node.Value.number.SizeToStates();

                            if (beamtype == TC.CELL_TYPE_MAJORNUM)
                            {
                                // This keeps the running maximum. For example, numbers 3, 7 and 5
                                // leave llh at 7, and the start number becomes 8.
                                if (llh < TGsGlobal.WStates.Parameter.MajorNum.number)
                                {
                                    // The three major types share one running maximum. For
                                    // example, a JK number of 9 and a plain number of 4 leave llh
                                    // at 9, which gives a start number of 10.
                                    llh = TGsGlobal.WStates.Parameter.MajorNum.number;
                                }
                            }
                            else if (beamtype == TC.CELL_TYPE_JKMAJORNUM)
                            {
                                if (llh < TGsGlobal.WStates.Parameter.JKMajorNum.number)
                                {
                                    llh = TGsGlobal.WStates.Parameter.JKMajorNum.number;
                                }
                            }
                            else if (beamtype == TC.CELL_TYPE_WMAJORNUM)
                            {
                                if (llh < TGsGlobal.WStates.Parameter.WMajorNum.number)
                                {
                                    llh = TGsGlobal.WStates.Parameter.WMajorNum.number;
                                }
                            }
                        }
                    }
                } while ((node = node.Next) != null);
                // The fallback is one past the highest ordinary number. The cast is needed because
                // short plus int is int in C#, and an llh of 32767 would wrap to a negative value.
                if (!bfind)
                {
                    TGsGlobal.WStates.FromNumber.oXLBeamFirstNo = (short)(llh + 1);
                }
            }
        }
        //得到下伴墙梁中第一个梁节点
        public TLinkedListNode<TGBContBeam> GetFirstXLBeamNode()
        {
            // This walk is the same as in GetFirstLLBeamNode, but the test is IsXL. Null means the
            // list is missing, empty, or holds no IsXL node.
            if ((this.MajorTableHead != null) && (this.MajorTableHead.First != null))
            {
                TLinkedListNode<TGBContBeam> node = this.MajorTableHead.First;

                do
                {
                    if (node.Value.IsXL()) //判断下伴墙梁
                    {
                        return node;
                    }
                } while ((node = node.Next) != null);
            }
            return null;
        }
        //取得所有连梁起始序号
        public void GetLLBeamFirstNo()
        {
            // The result goes only to the shared oLLBeamFirstNo. For a missing or empty list
            // nothing is written.
            if ((this.MajorTableHead != null) && (this.MajorTableHead.First != null))
            {
                TLinkedListNode<TGBContBeam> node;
                sbyte beamtype;
                // bfind tells the fallback below whether a numbered LLB beam was found during the
                // walk.
                bool bfind = false;
                node = this.MajorTableHead.First;
                //连梁
                do
                {
                    //筛选连梁序注
                    if (node.Value.m_chBeamType == TConst.LLB)
                    {
                        // The continue goes through the loop condition, so a coupling beam without
                        // a number is skipped rather than ending the search.
                        if (node.Value.number == null) continue;
                        // An LLB beam whose number has another cell type is loaded but not used,
                        // and the search moves on to later LLB nodes.
                        beamtype = node.Value.number.GetCellType();
                        node.Value.number.SizeToStates();

                        // For example, if the first numbered LLB beam holds major number 12,
                        // oLLBeamFirstNo becomes 12 and no later beam is read.
                        if (beamtype == TC.CELL_TYPE_MAJORNUM)
                        {
                            TGsGlobal.WStates.FromNumber.oLLBeamFirstNo =
                                 TGsGlobal.WStates.Parameter.MajorNum.number;
                            bfind = true;
                            break;
                        }
                        else if (beamtype == TC.CELL_TYPE_JKMAJORNUM)
                        {
                            TGsGlobal.WStates.FromNumber.oLLBeamFirstNo =
                                TGsGlobal.WStates.Parameter.JKMajorNum.number;
                            bfind = true;
                            break;
                        }
                        else if (beamtype == TC.CELL_TYPE_WMAJORNUM)
                        {
                            TGsGlobal.WStates.FromNumber.oLLBeamFirstNo =
                            TGsGlobal.WStates.Parameter.WMajorNum.number;
                            bfind = true;
                            break;
                        }
                    }
                } while ((node = node.Next) != null);//取得所有连梁起始序号
                // With no LLB match, the start number is one past the number of the last beam.
                // After the renumbering in MergeGBContMajor, the last beam carries its position,
                // so a list of 15 beams gives 16.
                if (!bfind)
                {
                    // The fallback reads only the last node. If that node has no number, the
                    // shared value is left as it was.
                    node = this.MajorTableHead.Last;
                    // node is null after a full walk, which is why it is reloaded from Last just
                    // before this line. A last beam without a number ends the method here.
                    if (node.Value.number == null) return;
                    // Only a last number of one of the three major types sets the field. A number
                    // of any other type leaves oLLBeamFirstNo unchanged.
                    beamtype = node.Value.number.GetCellType();
                    node.Value.number.SizeToStates();

                    if (beamtype == TC.CELL_TYPE_MAJORNUM)
                    {
                        TGsGlobal.WStates.FromNumber.oLLBeamFirstNo =
                            (short)(TGsGlobal.WStates.Parameter.MajorNum.number + 1);
                    }
                    else if (beamtype == TC.CELL_TYPE_JKMAJORNUM)
                    {
                        TGsGlobal.WStates.FromNumber.oLLBeamFirstNo =
                            (short)(TGsGlobal.WStates.Parameter.JKMajorNum.number + 1);
                    }
                    else if (beamtype == TC.CELL_TYPE_WMAJORNUM)
                    {
                        TGsGlobal.WStates.FromNumber.oLLBeamFirstNo =
                            (short)(TGsGlobal.WStates.Parameter.WMajorNum.number + 1);
                    }
                }
            }
        }
        //梁表内部表面贯通
        public void BTThrough()
        {
            TLinkedListNode<TGBContBeam> LLContbeamnode;
            // BTThrough runs on every continuous beam, first in the major list and then in the
            // secondary list. Each list is skipped when it is missing or empty.
            if ((this.MajorTableHead != null) && (this.MajorTableHead.First != null))
            {
                LLContbeamnode = this.MajorTableHead.First;
                do
                {
                    LLContbeamnode.Value.BTThrough();
                    // Next is read only after the beam's own BTThrough has returned, so that call
                    // runs before the walk moves on.
                    LLContbeamnode = LLContbeamnode.Next;
                } while (LLContbeamnode != null);
            }
            // The secondary list is handled only after the whole major list has been done.
            if ((this.SecondTableHead != null) && (this.SecondTableHead.First != null))
            {
                LLContbeamnode = this.SecondTableHead.First;
                do
                {
                    LLContbeamnode.Value.BTThrough();
                    LLContbeamnode = LLContbeamnode.Next;
                } while (LLContbeamnode != null);
            }

        }

        //合并梁编号
        public void MergeGBContMajor(bool bMergeSelected = false)
        {
            // node is the outer beam that survives and absorbs others. node2 scans only the beams
            // after it.
            TLinkedListNode<TGBContBeam> node, node2;
            // aa is the per-beam limit passed to both compares. CompGBContMajor counts at most 22
            // soft differences per beam and CompAntGBContMajor at most 17, so a limit of 100 is
            // never passed. Only a hard mismatch rejects a pair.
            short aa;
            sbyte type, type2 = 0;

            //最大容差数
            aa = 100;

            // For a missing or empty list nothing happens at all, including the renumbering and
            // the start-number updates.
            if ((this.MajorTableHead != null) && (this.MajorTableHead.First != null))
            {
                // A single beam has nothing to merge with. Returning here also skips the
                // renumbering and the first-number updates.
                if (this.MajorTableHead.Count == 1) return;
                //生成序号
                node = this.MajorTableHead.First;
                // The loop condition also stops when the advanced node is Last, so the last beam
                // is never used as the outer beam. For example, a list of two beams runs the body
                // once, for the first beam only.
                do
                {
                    // A continue here still passes through the do/while condition. An outer beam
                    // without a number therefore absorbs nothing, but it can still be absorbed as
                    // a candidate of an earlier beam.
                    if (node.Value.number == null) continue;
                    // An unpicked outer beam neither absorbs nor marks others when only the
                    // selection is merged.
                    if (bMergeSelected && !this.HaveBeamPickedForGBContBeam(node.Value)) continue;
                    // type is the outer beam's cell type. It decides which candidates are even
                    // compared.
                    type = node.Value.number.GetCellType();
                    // Only beams after node are scanned, so each pair is compared once, and the
                    // earlier beam in the list is the one that survives.
                    node2 = node.Next;
                    while (node2 != null)
                    {
                        // node2 has to be advanced by hand before continue, or this while loop
                        // would never end.
                        if (node2.Value.number == null) { node2 = node2.Next; continue; }
                        // A candidate that is not picked is also skipped, so with bMergeSelected
                        // only picked beams merge with each other. The default false lets every
                        // beam take part. The renumbering below still covers every beam, picked or
                        // not.
                        if (bMergeSelected && !this.HaveBeamPickedForGBContBeam(node2.Value)) { node2 = node2.Next; continue; }
                        // type2 is read again for each candidate. After the first pass it holds
                        // the type of the last candidate checked.
                        type2 = node2.Value.number.GetCellType();
                        bool bMerge = false, isRight = false;
                        // Only numbers of the same cell type are compared, so major, JK and W
                        // numbers never merge with each other.
                        if (type == type2)
                        {
                            // The candidate is tried first in the same direction. It is tried
                            // mirrored only if that fails. A mirrored match has its left and right
                            // data flipped in place, so the absorb step can line it up with the
                            // current beam.
                            bMerge = this.CompGBContMajor(node2.Value, node.Value, aa);
                            // isRight is true only when the same-direction compare matched. It
                            // later selects the 4000 mark instead of the 8000 mark.
                            isRight = bMerge;
                            if (!bMerge)
                            {
                                // Both compares get the candidate as cc1 and the outer beam as
                                // cc2, so the mirrored test walks the candidate forward and the
                                // outer beam backward.
                                bMerge = this.CompAntGBContMajor(node2.Value, node.Value, aa);
                                if (bMerge)
                                {//反倒置
                                    AntiLeftRight(node2.Value);
                                }
                            }
                        }
                        // A candidate of another cell type never reaches this block with bMerge
                        // true, so it is left unmarked.
                        if (bMerge && node2.Value.number != null)
                        {
                            // Each branch loads the candidate's number, adds the mark in its own
                            // shared slot and stores it back. The second pass below clears or
                            // removes every mark before the next outer beam, so marks never stack.
                            if (type2 == TC.CELL_TYPE_MAJORNUM)
                            {
                                node2.Value.number.SizeToStates();
                                if (isRight)
                                {
                                    // The +4000 marks a same-direction match. For example, number
                                    // 5 becomes 4005, which the second pass reads as above 3000
                                    // and below 8000. Numbers stay in the short range only while
                                    // they are below 24767 before the +8000.
                                    TGsGlobal.WStates.Parameter.MajorNum.number = (short)(TGsGlobal.WStates.Parameter.MajorNum.number + 4000);
                                }
                                else
                                {
                                    // The +8000 marks a mirrored match. For example, 5 becomes
                                    // 8005, which the second pass reads as at least 8000.
                                    TGsGlobal.WStates.Parameter.MajorNum.number = (short)(TGsGlobal.WStates.Parameter.MajorNum.number + 8000);
                                }
                                node2.Value.number.StatesToSize();
                            }

                            // The cell types are exclusive, so at most one of these three blocks
                            // runs for a given candidate.
                            if (type2 == TC.CELL_TYPE_JKMAJORNUM)
                            {
                                node2.Value.number.SizeToStates();
                                if (isRight)
                                {
                                    TGsGlobal.WStates.Parameter.JKMajorNum.number = (short)(TGsGlobal.WStates.Parameter.JKMajorNum.number + 4000);
                                }
                                else
                                {
                                    TGsGlobal.WStates.Parameter.JKMajorNum.number = (short)(TGsGlobal.WStates.Parameter.JKMajorNum.number + 8000);
                                }
                                node2.Value.number.StatesToSize();
                            }


                            if (type2 == TC.CELL_TYPE_WMAJORNUM)
                            {
                                node2.Value.number.SizeToStates();
                                if (isRight)
                                {
                                    TGsGlobal.WStates.Parameter.WMajorNum.number = (short)(TGsGlobal.WStates.Parameter.WMajorNum.number + 4000);
                                }
                                else
                                {
                                    TGsGlobal.WStates.Parameter.WMajorNum.number = (short)(TGsGlobal.WStates.Parameter.WMajorNum.number + 8000);
                                }
                                node2.Value.number.StatesToSize();
                            }
                        }

                        // Marked or not, every candidate is passed once in this first pass.
                        // Nothing is removed until the second pass.
                        node2 = node2.Next;
                    }

                    // The second pass starts again from the beam after the current one. A marked
                    // beam is either removed here or has its mark taken off again, so a later
                    // outer beam never sees a stale mark.
                    node2 = node.Next;
                    // The second pass covers the same range as the first, from the beam after node
                    // to the end of the list.
                    while (node2 != null)
                    {
                        if (node2.Value.number != null)
                        {
                            type2 = node2.Value.number.GetCellType();
                            // The number is loaded for every numbered candidate, marked or not, so
                            // the threshold tests below read this candidate's own value.
                            node2.Value.number.SizeToStates();
                            switch (type2)
                            {
                                case TC.CELL_TYPE_MAJORNUM:
                                case TC.CELL_TYPE_JKMAJORNUM:
                                case TC.CELL_TYPE_WMAJORNUM:
                                    {
                                        // A candidate whose cell type is not one of the three
                                        // major types falls to the default branch and is left
                                        // alone.
                                        bool isRight = false;
                                        // A number above 3000 is taken as a merge mark. An
                                        // ordinary number in that range would be treated as one as
                                        // well.
                                        if (
                                            (type2 == TC.CELL_TYPE_MAJORNUM && TGsGlobal.WStates.Parameter.MajorNum.number > 3000) ||
                                            (type2 == TC.CELL_TYPE_JKMAJORNUM && TGsGlobal.WStates.Parameter.JKMajorNum.number > 3000) ||
                                            (type2 == TC.CELL_TYPE_WMAJORNUM && TGsGlobal.WStates.Parameter.WMajorNum.number > 3000))
                                        {
                                            if (type2 == TC.CELL_TYPE_MAJORNUM)
                                            {
                                                // Values from 3001 to 7999 read as a same-direction
                                                // mark, and 8000 and above read as mirrored. For
                                                // example, 4005 counts as same-direction and 8005 as
                                                // mirrored.
                                                if (TGsGlobal.WStates.Parameter.MajorNum.number < 8000)
                                                {
                                                    isRight = true;
                                                }
                                            }
                                            else if (type2 == TC.CELL_TYPE_JKMAJORNUM)
                                            {
                                                if (TGsGlobal.WStates.Parameter.JKMajorNum.number < 8000)
                                                {
                                                    isRight = true;
                                                }
                                            }
                                            else if (type2 == TC.CELL_TYPE_WMAJORNUM)
                                            {
                                                if (TGsGlobal.WStates.Parameter.WMajorNum.number < 8000)
                                                {
                                                    isRight = true;
                                                }
                                            }
                                            if (isRight)
                                            {
                                                // Even a marked beam is absorbed only if
                                                // MaxGBContBeam or MaxAntGBContBeam also accepts the
                                                // pair. Otherwise it stays in the list and is
                                                // renumbered at the end.
                                                if (MaxGBContBeam(node.Value, node2.Value))
                                                {
                                                    // Next is saved before the removal, because the node
                                                    // is unlinked and its Next can no longer be used to
                                                    // go on.
                                                    TLinkedListNode<TGBContBeam> tmp = node2.Next;
                                                    // The data is handed to node before node2 is
                                                    // unlinked, while node2 is still in the list.
                                                    AssignBeamPoint(node.Value, node2.Value);
                                                    MajorTableHead.Remove(node2.Value);
                                                    node2 = tmp;
                                                    // continue skips the node2 = node2.Next at the
                                                    // bottom, since tmp is already the next node.
                                                    continue;
                                                }
                                            }
                                            else if (MaxAntGBContBeam(node.Value, node2.Value))
                                            {
                                                // A mirrored candidate goes through MaxAntGBContBeam
                                                // and AssignAntBeamPoint instead, to go with the
                                                // mirrored compare that marked it.
                                                TLinkedListNode<TGBContBeam> tmp = node2.Next;
                                                AssignAntBeamPoint(node.Value, node2.Value);
                                                MajorTableHead.Remove(node2.Value);
                                                node2 = tmp;
                                                continue;
                                            }
                                            // This point is reached only when the Max check
                                            // rejected the pair. Taking off the same mark restores
                                            // the original number. For example, 4005 minus 4000
                                            // gives 5, and 8005 minus 8000 gives 5.
                                            short mark = (short)(isRight ? 4000 : 8000);
                                            if (type2 == TC.CELL_TYPE_MAJORNUM)
                                            {
                                                TGsGlobal.WStates.Parameter.MajorNum.number = (short)(TGsGlobal.WStates.Parameter.MajorNum.number - mark);
                                            }
                                            else if (type2 == TC.CELL_TYPE_JKMAJORNUM)
                                            {
                                                TGsGlobal.WStates.Parameter.JKMajorNum.number = (short)(TGsGlobal.WStates.Parameter.JKMajorNum.number - mark);
                                            }
                                            else if (type2 == TC.CELL_TYPE_WMAJORNUM)
                                            {
                                                TGsGlobal.WStates.Parameter.WMajorNum.number = (short)(TGsGlobal.WStates.Parameter.WMajorNum.number - mark);
                                            }
                                            // Storing back here is what makes the cleared number
                                            // stick. Without it the mark would stay on the beam.
                                            node2.Value.number.StatesToSize();
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }
                        // Only beams that stayed in the list reach this step. Removed beams have
                        // already moved node2 on through tmp.
                        node2 = node2.Next;
                    }

               
                } while ((node = node.Next) != null && node != this.MajorTableHead.Last);

                //重新赋值
                node = this.MajorTableHead.First;
                // In the renumbering, i is the 1-based list position. Every surviving beam is
                // numbered 1, 2, 3 and so on in list order, which also clears the 4000 and 8000
                // marks.
                short i = 0;
                // As in SortSecond, the type carries over from the previous valid node and is used
                // to rebuild a missing or unknown number.
                type = TC.CELL_TYPE_MAJORNUM;
                // Every beam left in the list is visited, including the last one, which the merge
                // loop never used as an outer beam.
                do
                {
                    // i counts survivors in list order, so removed beams leave no gaps in the
                    // numbers.
                    i++;
                    if (node.Value.number != null)
                    {
                        type2 = node.Value.number.GetCellType();
                        // Only a known major type updates the carried type. The default branch
                        // keeps the previous type, so a rebuilt number takes the type of the
                        // nearest valid beam before it. A first beam with no usable number is
                        // rebuilt as a plain major number.
                        switch (type2)
                        {
                            case TC.CELL_TYPE_MAJORNUM:
                                {
                                    type = type2;
                                }
                                break;
                            case TC.CELL_TYPE_JKMAJORNUM:
                                {
                                    type = type2;
                                }
                                break;
                            case TC.CELL_TYPE_WMAJORNUM:
                                {
                                    type = type2;
                                }
                                break;
                            default:
                                // The number is cleared so that the block below rebuilds it with
                                // the carried type.
                                node.Value.number = null;
                                break;
                        }
                    }

                    // Unlike in SortSecond, type here always holds one of the three major types,
                    // so every missing number is rebuilt.
                    if (node.Value.number == null)
                    {
                        if (type == TC.CELL_TYPE_MAJORNUM)
                        {
                            node.Value.number = new TMajorNum();
                            if (node.Value.number == null)
                            {
                                System.Windows.Forms.MessageBox.Show("MajorNumNoroom");
                                return;
                            }
                        }
                        else if (type == TC.CELL_TYPE_JKMAJORNUM)
                        {
                            node.Value.number = new TJKMajorNum();
                            if (node.Value.number == null)
                            {
                                System.Windows.Forms.MessageBox.Show("JKMajorNumNoroom");
                                return;
                            }
                        }
                        else if (type == TC.CELL_TYPE_WMAJORNUM)
                        {
                            node.Value.number = new TWMajorNum();
                            if (node.Value.number == null)
                            {
                                System.Windows.Forms.MessageBox.Show("WMajorNumNoroom");
                                return;
                            }
                        }
                    }

                    // By this point every node has a number, because a missing one was rebuilt
                    // above with the carried-over type.
                    node.Value.number.SizeToStates();
                    if (type == TC.CELL_TYPE_MAJORNUM)
                    {
                        // For example, five beams of which two were absorbed come out numbered 1,
                        // 2 and 3. A surviving beam that carried 4005 by mistake is also reset to
                        // its position.
                        TGsGlobal.WStates.Parameter.MajorNum.number = i;
                    }
                    else if (type == TC.CELL_TYPE_JKMAJORNUM)
                    {
                        TGsGlobal.WStates.Parameter.JKMajorNum.number = i;
                    }
                    else if (type == TC.CELL_TYPE_WMAJORNUM)
                    {
                        TGsGlobal.WStates.Parameter.WMajorNum.number = i;
                    }
                    // This stores the new position and replaces whatever number, mark included,
                    // the beam held before.
                    node.Value.number.StatesToSize();
                } while ((node = node.Next) != null);
                // The first-number lookups run only after the renumbering, so they read the final
                // numbers and not the merge marks.
                this.SetBeamSectShow(true);
                // Both lookups call SizeToStates on beams, so afterwards the shared number slots
                // hold the last number they loaded, not a value set during the renumbering.
                GetXLBeamFirstNo();
                // The LLB fallback reads the last beam, which now carries the list length. With no
                // LLB beam the start number is therefore the count plus one.
                GetLLBeamFirstNo();
            }
        }
        //比较并合并一般梁序注
        public bool CompAntGBContMajor(TGBContBeam cc1, TGBContBeam cc2, short aa)
        {
            //比较CC1 CC2两个一般梁序注
            //AA : 容许的类型差异数 
            if ((cc1.GBBeamHead == null) && (cc2.GBBeamHead == null))
            {
                // Two beams that both lack a beam list, or that both have an empty one, count as
                // equal.
                return true;
            }
            // Exactly one missing beam list means the two beams differ.
            if (cc1.GBBeamHead == null) return false;
            if (cc2.GBBeamHead == null) return false;
            // Two lists that exist but are both empty also count as a match, as in the null case
            // above.
            if ((cc1.GBBeamHead.First == null) && (cc2.GBBeamHead.First == null))
            {
                return true;
            }
            if (cc1.GBBeamHead.First == null) return false;
            if (cc2.GBBeamHead.First == null) return false;
            // The cheap kind checks come before the beam-by-beam walk, so the walk runs only for
            // beams of the same kind and the same count.
            if (cc1.IsXL() != cc2.IsXL()) return false;//内存表的梁序注类型不同则返回假
            if (cc1.m_chBeamType != cc2.m_chBeamType) return false;//梁类型不同则返回假
            // Equal counts also make sure that gb1 and gb2 never run off their lists before i
            // reaches Count.
            if (cc1.GBBeamHead.Count != cc2.GBBeamHead.Count) return false;//梁数不同则返回假

            short i, j;
            sbyte t;
            // gb2 starts at the last beam of cc2 and moves backward. The equal Count checked above
            // keeps the two walks in step.
            TLinkedListNode<TGBBeam> gb1 = cc1.GBBeamHead.First, gb2 = cc2.GBBeamHead.Last;
            // The caller's tolerance is saved once here and put back after every span compare in
            // the loop.
            short oldint = TGsGlobal.WStates.GBRatio.gbint;
            //查找梁
            for (i = 0; i < cc1.GBBeamHead.Count; i++)
            {
                // The difference count starts again for each beam, so aa limits differences per
                // beam and not across the whole continuous beam.
                j = 0;
                // Cells 1, 3 and 54 and the section size from GetBeamSect have to agree. Any
                // failure here ends the compare at once, without using the aa count.
                if (!CompCell(gb1.Value.Cell[1], gb2.Value.Cell[1], false)) return false;//比较截面

                if (gb1.Value.GetBeamSect() != gb2.Value.GetBeamSect()) return false;//比较宽高

                if (!CompCell(gb1.Value.Cell[3], gb2.Value.Cell[3], false)) return false;//比较梁轴号

                if (!CompCell(gb1.Value.Cell[54], gb2.Value.Cell[54], false)) return false;//比较轨迹线

                // The span tolerance is swapped into the shared gbint only for the span compare,
                // and it is restored on every exit path. For example, an fGBBeamSpanErr of 0.05
                // gives a gbint of 50. A return that skips the restore would leave the tolerance
                // changed for later compares.
                TGsGlobal.WStates.GBRatio.gbint = (short)(TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr * 1000);
                // Cell 4 is the only cell in this part of the loop that is compared under the span
                // tolerance.
                if (!CompCell(gb1.Value.Cell[4], gb2.Value.Cell[4], false))
                {
                    TGsGlobal.WStates.GBRatio.gbint = oldint;
                    return false;//比较跨度
                }
                TGsGlobal.WStates.GBRatio.gbint = oldint;

                //各识别线
                t = CompSteel(gb1.Value.Cell[13], gb2.Value.Cell[13]);
                // From CompSteel, 1 counts as an allowed difference up to aa, and 2 rejects the
                // match at once.
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                // Cells 13 and 16 are compared at the same index in both beams, even in this
                // mirrored walk.
                t = CompSteel(gb1.Value.Cell[16], gb2.Value.Cell[16]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }

                if ((gb2.Previous) != null)
                {
                    // In the reversed walk, cc1's cell 30 is compared with the cell 30 of the beam
                    // before gb2. For cc2's first beam this compare is skipped.
                    t = CompSteel(gb1.Value.Cell[30], gb2.Previous.Value.Cell[30]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }
                }
                // Cells 33 and 36 are also compared at the same index, with no swap.
                t = CompSteel(gb1.Value.Cell[33], gb2.Value.Cell[33]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[36], gb2.Value.Cell[36]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                // IsXBL is asked of gb1 only. The flag of gb2 is not checked before its cells are
                // crossed.
                if (!gb1.Value.IsXBL())//不是下伴墙梁
                {
                    //暗向
                    if (gb1.Value.Cell[21] == null && gb2.Value.Cell[21] == null)
                    {
                        // When both beams leave cell 21 empty, cell 39 is matched directly.
                        t = CompSteel(gb1.Value.Cell[39], gb2.Value.Cell[39]);//原设想,保留此修改
                        if (t == 1)
                        {
                            j++;
                            if (j > aa) return false;
                        }
                        else if (t == 2)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // When either beam has cell 21 set, cells 21 and 39 are crossed. For
                        // example, a beam with 21 as A and 39 as B matches a mirrored beam with 21
                        // as B and 39 as A.
                        t = CompSteel(gb1.Value.Cell[21], gb2.Value.Cell[39]);
                        if (t == 1)
                        {
                            j++;
                            if (j > aa) return false;
                        }
                        else if (t == 2)
                        {
                            return false;
                        }
                        t = CompSteel(gb1.Value.Cell[39], gb2.Value.Cell[21]);
                        if (t == 1)
                        {
                            j++;
                            if (j > aa) return false;
                        }
                        else if (t == 2)
                        {
                            return false;
                        }
                    }

                    // Cells 9 and 10 are crossed in the same way: each is compared with the other
                    // one on the mirrored beam.
                    t = CompSteel(gb1.Value.Cell[9], gb2.Value.Cell[10]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }
                    t = CompSteel(gb1.Value.Cell[10], gb2.Value.Cell[9]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }

                    // The end spans 11 and 12 are crossed under the span tolerance, so cc1's left
                    // end is checked against cc2's right end and the other way round.
                    TGsGlobal.WStates.GBRatio.gbint = (short)(TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr * 1000);
                    if (!CompCell(gb1.Value.Cell[11], gb2.Value.Cell[12], false))
                    {
                        TGsGlobal.WStates.GBRatio.gbint = oldint;
                        return false;
                    } //比较左端跨度

                    if (!CompCell(gb1.Value.Cell[12], gb2.Value.Cell[11], false))
                    {
                        TGsGlobal.WStates.GBRatio.gbint = oldint;
                        return false;
                    }//比较右端跨度

                    TGsGlobal.WStates.GBRatio.gbint = oldint;
                }
                else {//下伴墙梁
                    // For wall-supported beams only cell 39 is compared, with no swap, and the end
                    // spans are not checked.
                    t = CompSteel(gb1.Value.Cell[39], gb2.Value.Cell[39]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }
                }
                // Cells 40, 44 to 48, 52 and 53 are compared at the same index, whatever kind of
                // beam this is.
                t = CompSteel(gb1.Value.Cell[40], gb2.Value.Cell[40]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }

                t = CompSteel(gb1.Value.Cell[44], gb2.Value.Cell[44]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }

                t = CompSteel(gb1.Value.Cell[45], gb2.Value.Cell[45]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[46], gb2.Value.Cell[46]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[47], gb2.Value.Cell[47]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[48], gb2.Value.Cell[48]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[52], gb2.Value.Cell[52]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[53], gb2.Value.Cell[53]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                // gb1 steps forward while gb2 steps back, so beam k of cc1 meets beam Count-1-k of
                // cc2. For example, with three beams the pairs are 0 with 2, 1 with 1, and 2 with
                // 0.
                gb1 = gb1.Next;
                gb2 = gb2.Previous;
            }

            //首尾的左右边距
            t = CompSteel(cc1.GBBeamHead.First.Value.Cell[24], cc2.GBBeamHead.Last.Value.Cell[27]);
            // The margin cells 24 and 27 are checked only at the two list ends, and crossed. Here
            // a result of 1 is ignored and not counted against aa. Only a result of 2 rejects the
            // pair.
            if (t == 2)
            {
                return false;
            }
            t = CompSteel(cc1.GBBeamHead.Last.Value.Cell[27], cc2.GBBeamHead.First.Value.Cell[24]);
            if (t == 2)
            {
                return false;
            }
            // Reaching this line means no hard mismatch was found. The count of soft differences
            // is not returned.
            return true;
        }
        /// <summary>
        /// This is the same-direction counterpart. Both beam lists are walked first to last, and
        /// each cell is compared with the same cell index. It also checks cell 0, which the
        /// mirrored compare does not.
        /// </summary>
        public bool CompGBContMajor(TGBContBeam cc1, TGBContBeam cc2, short aa)
        {
            //比较CC1 CC2两个一般梁序注
            //AA : 容许的类型差异数 
            if ((cc1.GBBeamHead == null) && (cc2.GBBeamHead == null))
            {
                return true;
            }
            // The guards are in the same order as in the mirrored compare: two absent or two empty
            // lists match, and a single absent or empty list does not.
            if (cc1.GBBeamHead == null) return false;
            if (cc2.GBBeamHead == null) return false;
            if ((cc1.GBBeamHead.First == null) && (cc2.GBBeamHead.First == null))
            {
                return true;
            }
            if (cc1.GBBeamHead.First == null) return false;
            if (cc2.GBBeamHead.First == null) return false;
            // The kind and count checks here are the same as in the mirrored compare, only in a
            // different order, which does not change the result.
            if (cc1.m_chBeamType != cc2.m_chBeamType) return false;//梁类型不同则返回假
            if (cc1.IsXL() != cc2.IsXL()) return false;//内存表的梁序注类型不同则返回假
            if (cc1.GBBeamHead.Count != cc2.GBBeamHead.Count) return false;//梁数不同则返回假

            short i, j;
            sbyte t;
            // Both walks start at First, so beam k of cc1 is compared with beam k of cc2.
            TLinkedListNode<TGBBeam> gb1 = cc1.GBBeamHead.First, gb2 = cc2.GBBeamHead.First;
            short oldint = TGsGlobal.WStates.GBRatio.gbint;
            //查找梁
            for (i = 0; i < cc1.GBBeamHead.Count; i++)
            {
                // j counts soft differences for this beam only and starts again at zero for the
                // next beam.
                j = 0;
                // Cell 0 is compared here but not in the mirrored compare.
                if (!CompCell(gb1.Value.Cell[0], gb2.Value.Cell[0], false)) return false;

                // As in the mirrored compare, the identity cells and the section size must agree
                // exactly, with no tolerance.
                if (!CompCell(gb1.Value.Cell[1], gb2.Value.Cell[1], false)) return false;//比较截面

                if (gb1.Value.GetBeamSect() != gb2.Value.GetBeamSect()) return false;//比较宽高

                if (!CompCell(gb1.Value.Cell[3], gb2.Value.Cell[3], false)) return false;//比较梁轴号

                if (!CompCell(gb1.Value.Cell[54], gb2.Value.Cell[54], false)) return false;//比较轨迹线
                // gbint holds the span tolerance only around the cell 4 compare, and the saved
                // value comes back on both the failing and the passing path.
                TGsGlobal.WStates.GBRatio.gbint = (short)(TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr * 1000);
                if (!CompCell(gb1.Value.Cell[4], gb2.Value.Cell[4], false))
                {
                    TGsGlobal.WStates.GBRatio.gbint = oldint;
                    return false;
                }//比较跨度

                TGsGlobal.WStates.GBRatio.gbint = oldint;

                //各识别线
                t = CompSteel(gb1.Value.Cell[13], gb2.Value.Cell[13]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[16], gb2.Value.Cell[16]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }

                // Cells 24 and 27 are compared for every beam here, while the mirrored compare
                // checks them only at the two list ends.
                t = CompSteel(gb1.Value.Cell[24], gb2.Value.Cell[24]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[27], gb2.Value.Cell[27]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }

                // Cell 30 is compared at the same beam here. The mirrored compare pairs it with
                // the beam before instead.
                t = CompSteel(gb1.Value.Cell[30], gb2.Value.Cell[30]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[33], gb2.Value.Cell[33]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[36], gb2.Value.Cell[36]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                // Cells 21, 9 and 10 are compared only for beams that are not wall-supported. The
                // later block repeats these same checks, so a difference in them counts twice
                // against aa.
                if (!gb1.Value.IsXBL())
                {
                    t = CompSteel(gb1.Value.Cell[21], gb2.Value.Cell[21]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }

                    t = CompSteel(gb1.Value.Cell[9], gb2.Value.Cell[9]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }
                    t = CompSteel(gb1.Value.Cell[10], gb2.Value.Cell[10]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }
                }

                // Cell 39 is compared straight for every kind of beam, unlike the mirrored
                // compare, which crosses it with cell 21 when either is set.
                t = CompSteel(gb1.Value.Cell[39], gb2.Value.Cell[39]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }


                t = CompSteel(gb1.Value.Cell[40], gb2.Value.Cell[40]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                if (!gb1.Value.IsXBL())
                {
                    t = CompSteel(gb1.Value.Cell[21], gb2.Value.Cell[21]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }

                    t = CompSteel(gb1.Value.Cell[9], gb2.Value.Cell[9]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }
                    t = CompSteel(gb1.Value.Cell[10], gb2.Value.Cell[10]);
                    if (t == 1)
                    {
                        j++;
                        if (j > aa) return false;
                    }
                    else if (t == 2)
                    {
                        return false;
                    }
                    // The span tolerance is applied only for the end-span compares and is restored
                    // on each exit, as it is for the main span.
                    TGsGlobal.WStates.GBRatio.gbint = (short)(TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr * 1000);
                    // The end spans 11 and 12 are compared at the same index, left with left and
                    // right with right.
                    if (!CompCell(gb1.Value.Cell[11], gb2.Value.Cell[11], false))
                    {
                        TGsGlobal.WStates.GBRatio.gbint = oldint;
                        return false;
                    } //比较左端跨度

                    if (!CompCell(gb1.Value.Cell[12], gb2.Value.Cell[12], false))
                    {
                        TGsGlobal.WStates.GBRatio.gbint = oldint;
                        return false;
                    }//比较右端跨度

                    TGsGlobal.WStates.GBRatio.gbint = oldint;
                }

                // The trailing cells 44 to 53 are compared the same way as in the mirrored
                // compare.
                t = CompSteel(gb1.Value.Cell[44], gb2.Value.Cell[44]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }

                t = CompSteel(gb1.Value.Cell[45], gb2.Value.Cell[45]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[46], gb2.Value.Cell[46]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[47], gb2.Value.Cell[47]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[48], gb2.Value.Cell[48]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[52], gb2.Value.Cell[52]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                t = CompSteel(gb1.Value.Cell[53], gb2.Value.Cell[53]);
                if (t == 1)
                {
                    j++;
                    if (j > aa) return false;
                }
                else if (t == 2)
                {
                    return false;
                }
                // Both walks advance together, and the equal counts keep them in step until the
                // loop ends.
                gb1 = gb1.Next;
                gb2 = gb2.Next;
            }
            // True means every beam passed the exact checks and no hard mismatch occurred anywhere
            // in the walk.
            return true;
        }
    }
}
