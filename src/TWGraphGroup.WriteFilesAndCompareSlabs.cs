/*
 * Writes a floor's framing plan, column table and beam tables to binary files whose names come
 * from the current project file, and merges a floor's slab groups whose cells have the same shape
 * and reinforcement. Each writer swaps the project file's extension for its own, writes a header,
 * then writes the records of the class's linked lists in a fixed order that any reader must
 * follow. MergeTheLayerSlab sorts the slab groups and asks CompContSlab whether a group equals an
 * earlier one. CompContSlab compares the groups cell by cell with CompSlab or CompAntSlab, and
 * these call CompBreinforce, CompSreinforce and CompAntSreinforce. The comparisons may turn s2 for
 * a while and read the shared TGsGlobal.WStates state, so they assume one comparison at a time.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Windows;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        //画框架梁平面图/////////////////////////////////////////////////////////
        public bool WriteWorkDraw(Int16 stdlayer)
        {
            // An empty file name means there is nowhere to save, so this returns true with nothing
            // written; a name with no dot returns false.
            string s = TGsGlobal.WStates.Path.FileName;
            if (s.Length == 0)
            {
                return true;
            }
            // LastIndexOf finds the last dot, so "a.b.gs" keeps "a.b" as the base name and only
            // the final extension is replaced.
            int index = s.LastIndexOf(".");
            if (index < 0)
            {
                return false;
            }
            s = s.Substring(0, index);
            // The floor number becomes the extension, e.g. "plan.gs" with stdlayer 3 gives
            // "plan.F3", so each standard floor has its own framing file.
            s = s + ".F" + stdlayer.ToString();
            // OpenOrCreate opens a file of that name if there is one, or creates it; either way,
            // writing starts at offset 0.
            FileStream workstream = new System.IO.FileStream(s, System.IO.FileMode.OpenOrCreate, FileAccess.Write);
            // BinaryWriter writes each field at the size of its declared type, so a reader must
            // use the same types in the same order as the writes below.
            BinaryWriter binwriter = new BinaryWriter(workstream);
            ////////////文件格式版本20字符/////////////////////
            CyriLin.WriteString(binwriter, "RENVEVEL10.0 2004.08.26", 30, null);
            // The header fields follow in a fixed order: scale, drawing extents, slab height and
            // thickness, two anchor points, the height delta, then two groups of three values and
            // a text field.
            binwriter.Write(m_iPorportion);
            binwriter.Write(m_fMinsizeX);
            binwriter.Write(m_fMinsizeY);
            binwriter.Write(m_fMaxsizeX);
            binwriter.Write(m_fMaxsizeY);
            binwriter.Write(slabheigh);
            binwriter.Write(slabthick);

            // Each anchor point is written as x, then y.
            binwriter.Write(rightdowndes.x);
            binwriter.Write(rightdowndes.y);
            binwriter.Write(middowndes.x);
            binwriter.Write(middowndes.y);

            // mgnum, mgtype and mgdiameter form one group of three, and djnum, djtype and
            // djdiameter form the next, always in this order.
            binwriter.Write(slabdeltheigh);
            binwriter.Write(mgnum);
            binwriter.Write(mgtype);
            binwriter.Write(mgdiameter);
            binwriter.Write(djnum);
            binwriter.Write(djtype);
            binwriter.Write(djdiameter);

            // szCompSoft ends the header. The header must fit in the first 200 bytes, because the
            // stream seeks to byte 200 next, and anything written past that point would be
            // overwritten by the records.
            CyriLin.WriteString(binwriter, szCompSoft, 16, null);

            ///////////////////////////////////定位到200位置
            workstream.Seek(200, System.IO.SeekOrigin.Begin);
            // This is one total across column walls, beams, slabs and graphics. The readers learn
            // the section boundaries from the records themselves, so the write order below must
            // match the read order.
            UInt16 number = 0;
            // Each list present adds its Count, and a null list adds nothing. For example, 3
            // column walls, 5 beams, 2 slab groups and 4 graphics give a total of 14. The UInt16
            // cast wraps a total above 65535.
            if (ContBeamHead != null)
                number += (UInt16)ContBeamHead.Count;
            if (ColWallHead != null)
                number += (UInt16)ColWallHead.Count;
            if (ContSlabHead != null)
                number += (UInt16)ContSlabHead.Count;
            if (GraphHead != null)
                number += (UInt16)GraphHead.Count;
            // The total goes before any record so that a reader knows how many records to read
            // before the title.
            binwriter.Write(number);
            WriteColWall(binwriter);
            WriteContBeam(binwriter);
            WriteContSlab(binwriter);
            WriteGraph(binwriter);
            // DrawWorkTitle is written after the last graphic record, with no count of its own.
            DrawWorkTitle.Write(binwriter);
            // Closing the writer first flushes its buffered bytes to the stream; the stream is
            // closed after it.
            binwriter.Close();
            workstream.Close();
            return true;
        }

        /// <summary>
        /// Skips the section when the list is missing or empty; no count is written here because
        /// the total is at byte 200.
        /// </summary>
        public void WriteColWall(System.IO.BinaryWriter stream)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach (TColumnWall colwall in ColWallHead)
                {
                    colwall.Write(stream);
                }
            }
        }

        /// <summary>
        /// Follows the same rule as WriteColWall: a null or empty list writes nothing. Beams come
        /// second in the framing file, after the column walls.
        /// </summary>
        public void WriteContBeam(System.IO.BinaryWriter stream)
        {
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                foreach (TContBeam contbeam in ContBeamHead)
                {
                    contbeam.Write(stream);
                }
            }
        }

        /// <summary>
        /// Slab groups are written third, after the beams and before WriteGraph's records, again
        /// only when the list has at least one group.
        /// </summary>
        public void WriteContSlab(System.IO.BinaryWriter stream)
        {
            if (ContSlabHead != null && ContSlabHead.First != null)
            {
                foreach (TContSlab contslab in ContSlabHead)
                {
                    contslab.Write(stream);
                }
            }
        }

        /// <summary>
        //写构件表文件/////////////////////////////////////////////////////
        /// </summary>
        /// <returns></returns>
        public bool WriteColTable()         //写柱子表
        {
            // Builds the column table file. The name is derived as in WriteWorkDraw but with the
            // fixed extension ".PCT", so the project has one such file and it holds no floor
            // number. The file holds a version string, an Int16 count, the column records and then
            // ColTableTitle.
            string s = TGsGlobal.WStates.Path.FileName;
            if (s.Length == 0)
            {
                return true;
            }
            int index = s.LastIndexOf(".");
            if (index < 0)
            {
                return false;
            }
            s = s.Substring(0, index);
            s += ".PCT";
            FileStream workstream = new System.IO.FileStream(s, System.IO.FileMode.OpenOrCreate, FileAccess.Write);
            BinaryWriter binwriter = new BinaryWriter(workstream);
            ////////////文件格式版本20字符
            CyriLin.WriteString(binwriter, "RENVEVEL10.0 2004.08.26", 20, null);
            // The count is written as 0 when the list is null or empty, so a reader always finds
            // the field.
            Int16 num = 0;
            if (ColumnTableHead != null && ColumnTableHead.First != null)
                num = (Int16)ColumnTableHead.Count;
            binwriter.Write(num);
            // This repeats the count's null-or-empty test, so the number of records written always
            // equals num.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                foreach (TGBContColumn column in ColumnTableHead)
                {
                    column.Write(binwriter);
                }
            }
            // The title comes straight after the last column record, or straight after the count
            // when there are no columns.
            ColTableTitle.Write(binwriter);
            binwriter.Close();
            workstream.Close();
            return true;
        }

        /// <summary>
        /// Beam table file for one floor, e.g. "plan.L3". It holds a main-beam section, then a
        /// secondary-beam section. Each section begins with a 20-byte marker, and the "NO ..."
        /// marker is written with no count or records after it.
        /// </summary>
        public bool WriteBeamTable(Int16 stdlayer)
        {
            // The name is derived as in WriteWorkDraw, but the extension is ".L" plus the floor,
            // for example "plan.L3".
            string s = TGsGlobal.WStates.Path.FileName;
            if (s.Length == 0)
            {
                return true;
            }
            int index = s.LastIndexOf(".");
            if (index < 0)
            {
                return false;
            }
            s = s.Substring(0, index);
            s = s + ".L" + stdlayer.ToString();
            FileStream workstream = new System.IO.FileStream(s, System.IO.FileMode.OpenOrCreate, FileAccess.Write);
            BinaryWriter binwriter = new BinaryWriter(workstream);
            // Count > 0 treats an empty main-beam list the same as a null one: only the "NO FRAME
            // TABLE" marker is written.
            if (MajorTableHead != null && MajorTableHead.Count > 0)
            {
                CyriLin.WriteString(binwriter, "FRAME TABLE 1.0", 20, null);
                Int16 num = 0;
                // This is an Int16 count, so a reader expects at most 32767 beams per section.
                num = (Int16)MajorTableHead.Count;
                // The count goes right after the marker, so a reader that sees "FRAME TABLE 1.0"
                // must then read an Int16 and that many beam records.
                binwriter.Write(num);
                foreach (TGBContBeam contbeam in MajorTableHead)
                {
                    contbeam.Write(binwriter);
                }
            }
            else
            {
                CyriLin.WriteString(binwriter, "NO FRAME TABLE", 20, null);
            }
            // The secondary section is written whether or not the main one had records, so every
            // file holds exactly two markers in the order main, then secondary.
            if (SecondTableHead != null && SecondTableHead.Count > 0)
            {
                CyriLin.WriteString(binwriter, "SECOND TABLE 1.0", 20, null);
                Int16 num = 0;
                num = (Int16)SecondTableHead.Count;
                binwriter.Write(num);
                foreach (TGBContBeam contbeam in SecondTableHead)
                {
                    contbeam.Write(binwriter);
                }
            }
            else
            {
                CyriLin.WriteString(binwriter, "NO SECOND TABLE", 20, null);
            }
            // The writer is closed before the stream so that its buffer is flushed first.
            binwriter.Close();
            workstream.Close();
            return true;
        }

        /// <summary>
        /// 合并本层的板////////////////////////////////////////////////////
        /// </summary>
        /// <param name="bMergeSelected">true = 合并选定的板
        /// false = 合并整个图中的板</param>
        public void MergeTheLayerSlab(bool bMergeSelected = false)
        {
            // With no groups there is nothing to compare, and SlabHead lists are never touched.
            if (ContSlabHead == null || ContSlabHead.First == null)
            {
                return;
            }
            // A single group has nothing to merge with.
            if (ContSlabHead.Count == 1)
            {
                return;
            }
            // Sorting comes first so that groups with equal numbers sit next to each other and the
            // outer pass meets the smaller number first.
            SortSreinforce();
            SortContSlab();                             //对板进行排序
            // csnode1 cannot be null here, because ContSlabHead.First was checked above.
            TLinkedListNode<TContSlab> csnode1 = ContSlabHead.First;
            Int16 number;
            do
            {
                // Only groups with a positive number take part, either as the group kept or as the
                // group folded in; groups numbered 0 or below are skipped.
                if (csnode1.Value.number <= 0)
                {
                    // In a do-while, continue jumps to the while test. So csnode1 must move on
                    // before continue, and the loop ends once it passes the tail.
                    csnode1 = csnode1.Next;
                    continue;
                }
                // In selected mode, a group counts only if some slab with its number is picked.
                if (bMergeSelected)
                {
                    if (!HaveNumberSlabPicked(csnode1.Value.number))
                    {
                        csnode1 = csnode1.Next;
                        continue;
                    }
                }
                // Candidates start after csnode1, so each pair of groups is looked at once, with
                // the earlier group always kept.
                TLinkedListNode<TContSlab> csnode2 = csnode1.Next;
                while (csnode2 != null)
                {
                    if (csnode2.Value.number <= 0)
                    {
                        csnode2 = csnode2.Next;
                        continue;
                    }
                    if (bMergeSelected)
                    {
                        if (!HaveNumberSlabPicked(csnode2.Value.number))
                        {
                            csnode2 = csnode2.Next;
                            continue;
                        }
                    }
                    // Only a higher number is folded into a lower one. This keeps numbers moving
                    // one way, so two groups never swap numbers back and forth.
                    if (csnode1.Value.number < csnode2.Value.number)        //相同的板
                    {
                        // A match in a reversed pass also makes CompContSlab call AntNumber on
                        // csnode2, so csnode2 may change even though its number is decided here.
                        if (CompContSlab(csnode1.Value, csnode2.Value))
                        {
                            // The absorbed number is saved first, because the loop below
                            // overwrites csnode2's own number.
                            number = csnode2.Value.number;
                            // Every later group that already has the absorbed number is relabelled
                            // too, not just csnode2. So a chain such as 5 -> 3 -> 1 ends with all
                            // three groups on 1.
                            TLinkedListNode<TContSlab> csnode3 = csnode1.Next;
                            // The scan starts right after csnode1, so it includes csnode2 and
                            // every later group with the old number. Groups before csnode1 were
                            // not looked at and keep their numbers.
                            while (csnode3 != null)
                            {
                                if (csnode3.Value.number == number)
                                {
                                    csnode3.Value.number = csnode1.Value.number;
                                }
                                csnode3 = csnode3.Next;
                            }
                        }
                    }
                    // After relabelling, csnode2 has csnode1's number. Later candidates with that
                    // number then fail the less-than test and are not compared again.
                    csnode2 = csnode2.Next;
                }
                csnode1 = csnode1.Next;
            }
            while (csnode1 != null);
            // Runs after all the renumbering, so that numbers now used by a single group are the
            // only ones removed.
            DelNullNumForContSlab();                    //去掉单独一个表示号的板梁
            // This is called last, once every number is final and the unused ones have been
            // removed.
            SetReinforceShow();
        }

        /// <summary>
        /// 选择号是否被选
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool HaveNumberSlabPicked(Int16 number)
        {
            // This scans every group, not only the first one with the number. It returns true at
            // the first picked cell in any group that has that number. For example, a call for
            // number 4 is true if any group numbered 4 has a cell with picked set. Groups with no
            // SlabHead list are skipped.
            foreach (TContSlab contslab in ContSlabHead)
            {
                if (contslab.SlabHead == null)
                    continue;
                if (contslab.number == number)
                {
                    foreach (TWSlab wslab in contslab.SlabHead)
                    {
                        if (wslab.picked)
                            return true;
                    }
                }
            }
            // No group with this number has a picked cell, or no group has this number at all.
            return false;
        }

        /// <summary>
        /// Two groups match if their slabs match cell by cell in one of four ways: same order,
        /// reversed order, mirrored in the same order, or mirrored in reversed order. A match on a
        /// reversed pass calls cs2.AntNumber() so that cs2 follows cs1's ordering.
        /// </summary>
        public bool CompContSlab(TContSlab cs1, TContSlab cs2)
        {
            // Groups with different cell counts can never match.
            if (cs1.SlabHead.Count != cs2.SlabHead.Count)
            {
                return false;
            }
            // The four passes below reuse v1, v2, i and the two node cursors, and each pass resets
            // the cursors to its own starting ends.
            TWSlab v1, v2;
            v1 = null;
            v2 = null;
            Int16 i;
            TLinkedListNode<TWSlab> node1node, node2node;
            node1node = null;
            node2node = null;
            // First pass: both lists are walked from the first cell forward, with CompSlab on each
            // pair.
            node1node = cs1.SlabHead.First;
            node2node = cs2.SlabHead.First;
            //比较正序
            for (i = 0; i < cs1.SlabHead.Count; i++)
            {
                //根据两个链表当前节点处的方格进行比较
                v1 = node1node.Value;
                v2 = node2node.Value;
                // A mismatch stops the pass early and leaves i below Count. The test after the
                // loop reads i to tell a full match from a failed one.
                if (CompSlab(v1, v2) == false)//板不相同
                {
                    break;
                }
                node1node = node1node.Next;
                node2node = node2node.Next;
            }
            //如果到了最后，板一模一样
            if (i == cs1.SlabHead.Count)
            {
                return true;
            }
            //如果是链表中只有一个方格的时候就不用比较倒序
            if (cs1.SlabHead.Count != 1)
            {
                //比较倒序
                node1node = cs1.SlabHead.First;
                // Second pass: cs1 is walked forward while cs2 is walked from its last cell back.
                // With 3 cells, this pairs cs1[0] with cs2[2], cs1[1] with cs2[1], and cs1[2] with
                // cs2[0].
                node2node = cs2.SlabHead.Last;
                for (i = 0; i < cs1.SlabHead.Count; i++)
                {
                    //根据两个链表当前节点处的方格进行比较
                    v1 = node1node.Value;
                    v2 = node2node.Value;
                    if (CompSlab(v1, v2) == false)//板不相同
                    {
                        break;
                    }
                    node1node = node1node.Next;
                    node2node = node2node.Previous;                    //移动
                }
                //如果到了最后，板一模一样
                if (i == cs1.SlabHead.Count)
                {
                    cs2.AntNumber();
                    return true;
                }
            }
            //比较反序正序
            node1node = cs1.SlabHead.First;
            node2node = cs2.SlabHead.First;
            for (i = 0; i < cs1.SlabHead.Count; i++)
            {
                //根据两个链表当前节点处的方格进行比较
                v1 = node1node.Value;
                v2 = node2node.Value;
                if (CompAntSlab(v1, v2) == false)//板不相同
                {
                    break;
                }
                node1node = node1node.Next;
                node2node = node2node.Next;
            }
            //如果到了最后，板一模一样
            if (i == cs1.SlabHead.Count)
            {
                return true;
            }
            //如果是链表中只有一个方格的时候
            if (cs1.SlabHead.Count == 1)//板不相同
            {
                return false;
            }
            //比较反序倒序
            node1node = cs1.SlabHead.First;
            // Fourth pass: reversed pairing with CompAntSlab. The passes run in a fixed order and
            // the first match wins, so cs2 is changed by AntNumber only when neither forward pass
            // matched.
            node2node = cs2.SlabHead.Last;
            for (i = 0; i < cs1.SlabHead.Count; i++)
            {
                //根据两个链表当前节点处的方格进行比较
                v1 = node1node.Value;
                v2 = node2node.Value;
                if (CompAntSlab(v1, v2) == false)//板不相同
                {
                    break;
                }
                node1node = node1node.Next;
                node2node = node2node.Previous;                    //移动
            }
            //如果到了最后，板一模一样
            if (i == cs1.SlabHead.Count)
            {
                cs2.AntNumber();
                return true;
            }
            // None of the four pairings matched every cell.
            return false;
        }
        /// <summary>
        /// Compares two slab cells. This may rotate s2 by 90 degrees for a while, swapping its
        /// two-way bars and adding 90 to its angle. Every path puts s2 back before it returns, so
        /// callers see s2 unchanged.
        /// </summary>
        public bool CompSlab(TWSlab s1, TWSlab s2)
        {
            // In the turned paths, b first records whether s2 is currently turned and is then used
            // as the result.
            bool b;
            TWGraph g;
            // In this mode only the type, thickness and reinforcement are compared; the outline
            // and edge bars are not.
            if (TGsGlobal.WStates.ShowParameter.b11G101Slab)
            {
                if (s1.type != s2.type)
                    return false;
                if (Math.Abs(s1.T - s2.T) > 0.001)
                    return false;
                if (s1.m_oDBNumber != s2.m_oDBNumber)
                    return false;
                // When m_oDBNumber is -1, the cells are compared through their Breinforce
                // graphics. Any other shared value is compared with CompDBSlab on the two
                // m_oDBDStrNum and m_chDBBottoms values instead.
                if (s1.m_oDBNumber == -1)
                {
                    // type is used as the number of Breinforce entries to compare; for example,
                    // type 2 compares entries 0 and 1.
                    for (short i = 0; i < s1.type; i++)
                    {
                        // At the first mismatch, the whole cell is tried again turned and that
                        // result is returned. Later entries are not checked in the unturned
                        // layout.
                        if (CompBreinforce(s1.Breinforce[i], s2.Breinforce[i],
                            s1.angle, s2.angle) == false)//板不一样
                        {
                            // Only a two-way slab (type 2) can be tried turned 90 degrees, with
                            // its X and Y bars exchanged.
                            if (s1.type != 2)
                                return false;
                            g = s2.Breinforce[0];
                            s2.Breinforce[0] = s2.Breinforce[1];
                            s2.Breinforce[1] = g;
                            s2.angle += 90;
                            // The angle is kept in [0, 360), e.g. 300 + 90 = 390 becomes 30.
                            if (s2.angle >= 360)
                                s2.angle -= 360;
                            // From here b is the result of the turned try, not a flag that s2 is
                            // turned.
                            b = true;
                            //配筋文件比较
                            for (short j = 0; j < s1.type; j++)
                            {
                                if (CompBreinforce(s1.Breinforce[j], s2.Breinforce[j],
                                    s1.angle, s2.angle) == false)//板不一样
                                {
                                    b = false;
                                    break;
                                }
                            }
                            // Undo the trial turn before returning, whatever the result.
                            g = s2.Breinforce[0];
                            s2.Breinforce[0] = s2.Breinforce[1];
                            s2.Breinforce[1] = g;
                            s2.angle -= 90;
                            if (s2.angle < 0)
                                s2.angle += 360;
                            return b;
                        }
                    }
                }
                else if (!CompDBSlab(s1.m_oDBDStrNum, s1.m_chDBBottoms,
                    s2.m_oDBDStrNum, s2.m_chDBBottoms))
                    return false;
                // Reached when every entry matched unturned, or when CompDBSlab found the two
                // stored forms equal.
                return true;
            }
            else
            {
                // The cheap checks come first: edge count, type, thickness within 0.001 and H
                // within 0.010. Only then is any geometry or reinforcement worked out.
                if (s1.edgenum != s2.edgenum)
                    return false;
                if (s1.type != s2.type)
                    return false;
                if (Math.Abs(s1.T - s2.T) > 0.001)
                    return false;
                if (Math.Abs(s1.H - s2.H) > 0.010)
                    return false;
                // The bounding box is measured in each slab's own frame: corners are rotated by
                // -angle about corner 0. Corner 0 is the origin, so the min and max values start
                // at 0. For example, corners (0,0),(0,4),(-3,4),(-3,0) at 90 degrees give a box 4
                // wide and 3 deep.
                float maxsizex1 = 0, minsizex1 = 0, maxsizey1 = 0, minsizey1 = 0;
                float relposx1, relposy1;
                // fsin1 holds s1.angle in radians; its sine and cosine are then taken once for all
                // the corners.
                float fsin1 = s1.angle * 3.1415925f / 180.0f;
                float fsin2 = (float)Math.Sin(fsin1);
                float fcos2 = (float)Math.Cos(fsin1);
                // The loop starts at corner 1, because corner 0 maps to the origin and is already
                // inside the box that starts at 0.
                for (short i = 1; i < s1.edgenum; i++)
                {
                    relposx1 = (s1.cornerpoint[i].x - s1.cornerpoint[0].x) * fcos2
                        + (s1.cornerpoint[i].y - s1.cornerpoint[0].y) * fsin2;
                    relposy1 = (-s1.cornerpoint[i].x + s1.cornerpoint[0].x) * fsin2
                        + (s1.cornerpoint[i].y - s1.cornerpoint[0].y) * fcos2;
                    if (relposx1 < minsizex1)
                        minsizex1 = relposx1;
                    else if (relposx1 > maxsizex1)
                        maxsizex1 = relposx1;
                    if (relposy1 < minsizey1)
                        minsizey1 = relposy1;
                    else if (relposy1 > maxsizey1)
                        maxsizey1 = relposy1;
                }
                // These are s1's width and depth in its own frame; the two extents are not kept.
                float deltax1 = maxsizex1 - minsizex1;
                float deltay1 = maxsizey1 - minsizey1;

                // s2 keeps its min and max extents, and the tests below take its width as
                // maxsizex2 - minsizex2. For example, deltax1 = 4.0 and an s2 width of 3.9 differ
                // by 0.1, which is within 0.21, so no turn is needed.
                float maxsizex2 = 0, minsizex2 = 0, maxsizey2 = 0, minsizey2 = 0;
                float relposx2, relposy2;
                float f2sin1 = s2.angle * 3.1415925f / 180.0f;
                fsin2 = (float)Math.Sin(f2sin1);
                fcos2 = (float)Math.Cos(f2sin1);
                for (short i = 1; i < s2.edgenum; i++)
                {
                    relposx2 = (s2.cornerpoint[i].x - s2.cornerpoint[0].x) * fcos2
                        + (s2.cornerpoint[i].y - s2.cornerpoint[0].y) * fsin2;
                    relposy2 = (-s2.cornerpoint[i].x + s2.cornerpoint[0].x) * fsin2
                        + (s2.cornerpoint[i].y - s2.cornerpoint[0].y) * fcos2;
                    if (relposx2 < minsizex2)
                        minsizex2 = relposx2;
                    else if (relposx2 > maxsizex2)
                        maxsizex2 = relposx2;
                    if (relposy2 < minsizey2)
                        minsizey2 = relposy2;
                    else if (relposy2 > maxsizey2)
                        maxsizey2 = relposy2;
                }
                //板图的尺寸比较
                b = false;
                // Sizes may differ by up to 0.21. If the widths differ, the cells may still match
                // with s2 turned 90 degrees, so "turn" triggers that try.
                bool turn = Math.Abs(deltax1 - maxsizex2 + minsizex2) > 0.21;
                // Width matches but depth does not: no slab can match, turned or not, so it
                // fails now.
                if (!turn && Math.Abs(deltay1 - maxsizey2 + minsizey2) > 0.21)
                    return false;
                // This loop runs at most twice: first as laid out, then once turned. After the
                // turn b is true, so it cannot retry again.
                while (true)
                {
                    // A turn is only tried for type 2. Then s1's depth must match s2's width and
                    // s1's width must match s2's depth. For example, s1 at 4 by 3 and s2 at 3 by 4
                    // differ by 1 in width, which sets turn, and then both crossed sizes match.
                    if (turn)
                    {
                        if (s1.type != 2)
                            return false;
                        if (Math.Abs(deltay1 - maxsizex2 + minsizex2) > 0.21)
                            return false;
                        if (Math.Abs(deltax1 - maxsizey2 + minsizey2) > 0.21)
                            return false;
                        // b records that s2 is turned now and must be put back before every
                        // return.
                        b = true;                           //翻转
                        g = s2.Breinforce[0];
                        s2.Breinforce[0] = s2.Breinforce[1];
                        s2.Breinforce[1] = g;
                        s2.angle += 90;
                        if (s2.angle >= 360)
                            s2.angle -= 360;
                        //发生了交换
                    }
                    //板格式比较
                    bool retry = false;
                    // If the m_oDBNumber values differ, retry stays false, so no turn is tried and
                    // the method goes straight to restoring s2 and returning false.
                    if (s1.m_oDBNumber == s2.m_oDBNumber)
                    {
                        bool same = true;
                        if (s1.m_oDBNumber == -1)
                        {
                            for (short i = 0; i < s1.type; i++)
                            {
                                if (CompBreinforce(s1.Breinforce[i], s2.Breinforce[i],
                                    s1.angle, s2.angle) == false)
                                {
                                    same = false;
                                    // A Breinforce mismatch asks for a turned try, since the bars
                                    // may just be in swapped X and Y slots.
                                    retry = true;
                                    break;
                                }
                            }
                        }
                        else if (!CompDBSlab(s1.m_oDBDStrNum, s1.m_chDBBottoms,
                            s2.m_oDBDStrNum, s2.m_chDBBottoms))
                            same = false;
                        //通
                        if (same && s1.numthrough == s2.numthrough && s1.numthrough < 3)
                        {
                            // Reached only when the bars match and both cells have the same number
                            // of through bars, fewer than 3. With no through bars, same stays true
                            // and the edge bars are compared next.
                            if (s1.numthrough == 1)
                            {
                                // Through bars belong to no edge, so -1 is passed for both edge
                                // indices.
                                same = CompSreinforce(s1.Through[0], s2.Through[0],
                                    s1, s2, -1, -1);
                            }
                            else if (s1.numthrough == 2)
                            {
                                // Two through bars match in either order.
                                if (CompSreinforce(s1.Through[0], s2.Through[0],
                                    s1, s2, -1, -1))
                                {
                                    same = CompSreinforce(s1.Through[1], s2.Through[1],
                                        s1, s2, -1, -1);
                                }
                                else
                                {
                                    same = CompSreinforce(s1.Through[0], s2.Through[1],
                                        s1, s2, -1, -1)
                                        && CompSreinforce(s1.Through[1], s2.Through[0],
                                        s1, s2, -1, -1);
                                }
                            }
                            //单向
                            if (same)
                            {
                                // Edge bars go around the outline. This finds each edge of s2 that
                                // matches s1's edge 0, then walks both outlines forward, wrapping
                                // around. For example, with 4 edges and a start at 2, s1 edges
                                // 1..3 are checked against s2 edges 3, 0, 1.
                                same = false;
                                // n is where the search for a start edge of s2 begins; it only
                                // grows, so the outer loop ends after at most edgenum tries.
                                short n = 0;
                                while (!same && n < s2.edgenum)
                                {
                                    short flagnum = -1;
                                    for (short i = n; i < s2.edgenum; i++)
                                    {
                                        if (CompSreinforce(s1.Sreinforce[0], s2.Sreinforce[i],
                                            s1, s2, (short)0, i) == true)
                                        {
                                            flagnum = i;
                                            break;
                                        }
                                    }
                                    // No further edge of s2 matches s1's edge 0, so the search
                                    // stops with same false.
                                    if (flagnum < 0)
                                        break;
                                    // If this start fails, the next search begins after it, so
                                    // every candidate start is tried once.
                                    n = (short)(flagnum + 1);
                                    same = true;
                                    for (short i = 1; i < s1.edgenum; i++)
                                    {
                                        flagnum++;
                                        if (flagnum >= s2.edgenum)
                                            flagnum = 0;
                                        if (CompSreinforce(s1.Sreinforce[i],
                                            s2.Sreinforce[flagnum], s1, s2, i,
                                            flagnum) == false)
                                        {
                                            same = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (same)
                            {
                                // A match found while turned still restores s2's bars and angle
                                // before returning true, so the caller never sees the turn.
                                if (b)
                                {
                                    g = s2.Breinforce[0];
                                    s2.Breinforce[0] = s2.Breinforce[1];
                                    s2.Breinforce[1] = g;
                                    s2.angle -= 90;
                                    if (s2.angle < 0)
                                        s2.angle += 360;
                                }
                                return true;
                            }
                            // A failed through-bar or edge-bar comparison also asks for one turned
                            // try.
                            retry = true;
                        }
                    }
                    // When the layout as it stands fails, try again with s2 turned. A turn that
                    // fails ends the comparison.
                    if (retry && !b)
                    {
                        turn = true;
                        continue;
                    }
                    // Every failing exit after a turn passes through here, so s2 is put back
                    // before false is returned.
                    if (b)
                    {
                        g = s2.Breinforce[0];
                        s2.Breinforce[0] = s2.Breinforce[1];
                        s2.Breinforce[1] = g;
                        s2.angle -= 90;
                        if (s2.angle < 0)
                            s2.angle += 360;
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// This is the mirrored form of CompSlab. It does the same checks, but s2's edge bars are
        /// walked in the opposite direction around the outline and compared with CompAntSreinforce.
        /// Any turn of s2 is undone before returning.
        /// </summary>
        public bool CompAntSlab(TWSlab s1, TWSlab s2)
        {
            bool b;
            TWGraph g;
            // This branch is the same as CompSlab's, because edge bars are not compared in this
            // mode and there is no direction to mirror.
            if (TGsGlobal.WStates.ShowParameter.b11G101Slab)
            {
                if (s1.type != s2.type)
                    return false;
                if (Math.Abs(s1.T - s2.T) > 0.001)
                    return false;
                if (s1.m_oDBNumber != s2.m_oDBNumber)
                    return false;
                if (s1.m_oDBNumber == -1)
                {
                    for (short i = 0; i < s1.type; i++)
                    {
                        if (CompBreinforce(s1.Breinforce[i], s2.Breinforce[i],
                            s1.angle, s2.angle) == false)//板不一样
                        {
                            if (s1.type != 2)
                                return false;
                            g = s2.Breinforce[0];
                            s2.Breinforce[0] = s2.Breinforce[1];
                            s2.Breinforce[1] = g;
                            s2.angle += 90;
                            if (s2.angle >= 360)
                                s2.angle -= 360;
                            b = true;
                            //配筋文件比较
                            for (short j = 0; j < s1.type; j++)
                            {
                                if (CompBreinforce(s1.Breinforce[j], s2.Breinforce[j],
                                    s1.angle, s2.angle) == false)//板不一样
                                {
                                    b = false;
                                    break;
                                }
                            }
                            g = s2.Breinforce[0];
                            s2.Breinforce[0] = s2.Breinforce[1];
                            s2.Breinforce[1] = g;
                            s2.angle -= 90;
                            if (s2.angle < 0)
                                s2.angle += 360;
                            return b;
                        }
                    }
                }
                else if (!CompDBSlab(s1.m_oDBDStrNum, s1.m_chDBBottoms,
                    s2.m_oDBDStrNum, s2.m_chDBBottoms))
                    return false;
                return true;
            }
            else
            {
                // These pre-checks and the bounding boxes below match CompSlab step for step, so
                // both forms accept the same shapes.
                if (s1.edgenum != s2.edgenum)
                    return false;
                if (s1.type != s2.type)
                    return false;
                if (Math.Abs(s1.T - s2.T) > 0.001)
                    return false;
                if (Math.Abs(s1.H - s2.H) > 0.010)
                    return false;
                float maxsizex1 = 0, minsizex1 = 0, maxsizey1 = 0, minsizey1 = 0;
                float relposx1, relposy1;
                float fsin1 = s1.angle * 3.1415925f / 180.0f;
                float fsin2 = (float)Math.Sin(fsin1);
                float fcos2 = (float)Math.Cos(fsin1);
                for (short i = 1; i < s1.edgenum; i++)
                {
                    relposx1 = (s1.cornerpoint[i].x - s1.cornerpoint[0].x) * fcos2
                        + (s1.cornerpoint[i].y - s1.cornerpoint[0].y) * fsin2;
                    relposy1 = (-s1.cornerpoint[i].x + s1.cornerpoint[0].x) * fsin2
                        + (s1.cornerpoint[i].y - s1.cornerpoint[0].y) * fcos2;
                    if (relposx1 < minsizex1)
                        minsizex1 = relposx1;
                    else if (relposx1 > maxsizex1)
                        maxsizex1 = relposx1;
                    if (relposy1 < minsizey1)
                        minsizey1 = relposy1;
                    else if (relposy1 > maxsizey1)
                        maxsizey1 = relposy1;
                }
                float deltax1 = maxsizex1 - minsizex1;
                float deltay1 = maxsizey1 - minsizey1;

                float maxsizex2 = 0, minsizex2 = 0, maxsizey2 = 0, minsizey2 = 0;
                float relposx2, relposy2;
                float f2sin1 = s2.angle * 3.1415925f / 180.0f;
                fsin2 = (float)Math.Sin(f2sin1);
                fcos2 = (float)Math.Cos(f2sin1);
                for (short i = 1; i < s2.edgenum; i++)
                {
                    relposx2 = (s2.cornerpoint[i].x - s2.cornerpoint[0].x) * fcos2
                        + (s2.cornerpoint[i].y - s2.cornerpoint[0].y) * fsin2;
                    relposy2 = (-s2.cornerpoint[i].x + s2.cornerpoint[0].x) * fsin2
                        + (s2.cornerpoint[i].y - s2.cornerpoint[0].y) * fcos2;
                    if (relposx2 < minsizex2)
                        minsizex2 = relposx2;
                    else if (relposx2 > maxsizex2)
                        maxsizex2 = relposx2;
                    if (relposy2 < minsizey2)
                        minsizey2 = relposy2;
                    else if (relposy2 > maxsizey2)
                        maxsizey2 = relposy2;
                }
                //板图的尺寸比较
                b = false;
                // The same 0.21 size tolerance and turn choice as CompSlab are used here.
                bool turn = Math.Abs(deltax1 - maxsizex2 + minsizex2) > 0.21f;
                if (!turn && Math.Abs(deltay1 - maxsizey2 + minsizey2) > 0.21f)
                    return false;
                while (true)
                {
                    if (turn)
                    {
                        if (s1.type != 2)
                            return false;
                        if (Math.Abs(deltay1 - maxsizex2 + minsizex2) > 0.21)
                            return false;
                        if (Math.Abs(deltax1 - maxsizey2 + minsizey2) > 0.21)
                            return false;
                        b = true;                           //翻转
                        g = s2.Breinforce[0];
                        s2.Breinforce[0] = s2.Breinforce[1];
                        s2.Breinforce[1] = g;
                        s2.angle += 90;
                        if (s2.angle >= 360)
                            s2.angle -= 360;
                        //发生了交换
                    }
                    //板格式比较
                    bool retry = false;
                    // As in CompSlab, differing m_oDBNumber values end the comparison without a
                    // turned try.
                    if (s1.m_oDBNumber == s2.m_oDBNumber)
                    {
                        bool same = true;
                        if (s1.m_oDBNumber == -1)
                        {
                            //配筋文件比较
                            for (short i = 0; i < s1.type; i++)
                            {
                                if (CompBreinforce(s1.Breinforce[i], s2.Breinforce[i],
                                    s1.angle, s2.angle) == false)
                                {
                                    same = false;
                                    retry = true;
                                    break;
                                }
                            }
                        }
                        else if (!CompDBSlab(s1.m_oDBDStrNum, s1.m_chDBBottoms,
                            s2.m_oDBDStrNum, s2.m_chDBBottoms))
                            same = false;
                        //通长
                        if (same && s1.numthrough == s2.numthrough && s1.numthrough < 3)
                        {
                            if (s1.numthrough == 1)
                            {
                                same = CompSreinforce(s1.Through[0], s2.Through[0],
                                    s1, s2, -1, -1);
                            }
                            else if (s1.numthrough == 2)
                            {
                                if (CompSreinforce(s1.Through[0], s2.Through[0],
                                    s1, s2, -1, -1))
                                {
                                    same = CompSreinforce(s1.Through[1], s2.Through[1],
                                        s1, s2, -1, -1);
                                }
                                else
                                {
                                    same = CompSreinforce(s1.Through[0], s2.Through[1],
                                        s1, s2, -1, -1)
                                        && CompSreinforce(s1.Through[1], s2.Through[0],
                                        s1, s2, -1, -1);
                                }
                            }
                            //单向
                            if (same)
                            {
                                same = false;
                                // The search for a start goes down from s2's last edge, and the
                                // walk goes backwards, wrapping from 0 to the last edge.
                                short n = (short)(s2.edgenum - 1);
                                while (!same && n >= 0)
                                {
                                    short flagnum = -1;
                                    for (short i = n; i >= 0; i--)
                                    {
                                        // Each candidate start of s2 is checked against s1's edge
                                        // 0 with the mirrored list comparison, so the bars along
                                        // that edge are paired in reverse.
                                        if (CompAntSreinforce(s1.Sreinforce[0], s2.Sreinforce[i],
                                            s1, s2, (short)0, i) == true)
                                        {
                                            flagnum = i;
                                            break;
                                        }
                                    }
                                    if (flagnum < 0)
                                        break;
                                    // A failed start moves the next search to the edge below it.
                                    // For example, with 4 edges and a start at 1, s1's edges 1 to
                                    // 3 are checked against s2's edges 0, 3 and 2.
                                    n = (short)(flagnum - 1);
                                    same = true;
                                    for (short i = 1; i < s1.edgenum; i++)
                                    {
                                        flagnum--;
                                        if (flagnum < 0)
                                            flagnum = (short)(s2.edgenum - 1);
                                        if (CompAntSreinforce(s1.Sreinforce[i],
                                            s2.Sreinforce[flagnum], s1, s2, i,
                                            flagnum) == false)
                                        {
                                            same = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (same)
                            {
                                // As in CompSlab, a turned s2 is put back before true is returned.
                                if (b)
                                {
                                    g = s2.Breinforce[0];
                                    s2.Breinforce[0] = s2.Breinforce[1];
                                    s2.Breinforce[1] = g;
                                    s2.angle -= 90;
                                    if (s2.angle < 0)
                                        s2.angle += 360;
                                }
                                return true;
                            }
                            retry = true;
                        }
                    }
                    if (retry && !b)
                    {
                        turn = true;
                        continue;
                    }
                    // s2 is restored on every failing exit taken after a turn.
                    if (b)
                    {
                        g = s2.Breinforce[0];
                        s2.Breinforce[0] = s2.Breinforce[1];
                        s2.Breinforce[1] = g;
                        s2.angle -= 90;
                        if (s2.angle < 0)
                            s2.angle += 360;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// 比较配筋信息
        /// </summary>
        /// <param name="g1"></param>
        /// <param name="g2"></param>
        /// <param name="a1"></param>
        /// <param name="a2"></param>
        /// <returns></returns>
        public bool CompBreinforce(TWGraph g1, TWGraph g2, float a1, float a2)
        {
            // Two missing bars count as equal; only one missing counts as different.
            if (g1 == null && g2 == null)
            {
                return true;
            }
            if (g1 == null)
            {
                return false;
            }
            if (g2 == null)
            {
                return false;
            }
            if (g1.GetGraphType() != 7)               //图形类型
            {
                return false;
            }
            if (g2.GetGraphType() != 7)               //图形类型
            {
                return false;
            }
            // g1's values are read from the shared TGsGlobal.WStates.Parameter.Brein state right
            // after g1.SizeToStates. They are copied into locals before g2.SizeToStates, because
            // both graphics load the same shared state and the comparisons below read g2's values
            // directly from it.
            g1.SizeToStates();
            float x1 = TGsGlobal.WStates.Parameter.Brein.x1;
            float y1 = TGsGlobal.WStates.Parameter.Brein.y1;
            float x2 = TGsGlobal.WStates.Parameter.Brein.x2;
            float y2 = TGsGlobal.WStates.Parameter.Brein.y2;
            sbyte type = TGsGlobal.WStates.Parameter.Brein.type;
            sbyte diameter = TGsGlobal.WStates.Parameter.Brein.diameter;
            Int16 interval = TGsGlobal.WStates.Parameter.Brein.interval;
            g2.SizeToStates();
            //钢筋类型
            if (type != TGsGlobal.WStates.Parameter.Brein.type)
            {
                return false;
            }
            //钢筋直径
            if (diameter != TGsGlobal.WStates.Parameter.Brein.diameter)
            {
                return false;
            }
            //钢筋间距
            if (interval != TGsGlobal.WStates.Parameter.Brein.interval)
            {
                return false;
            }
            // The bar direction is taken relative to its own slab's angle and put into [0, 360).
            float f1 = TGsGlobal.GetAngle(x1, y1, x2, y2);
            // g1's direction is taken relative to its slab's angle a1. For example, a bar at 100
            // degrees in a slab at 30 gives 70, while a bar at 10 degrees in a slab at 30 gives
            // 360 - 30 + 10 = 340.
            if (f1 > a1)
            {
                f1 -= a1;
            }
            else
            {
                f1 = 360 - a1 + f1;
            }
            // These coordinates now hold g2's bar, loaded by g2.SizeToStates.
            x1 = TGsGlobal.WStates.Parameter.Brein.x1;
            y1 = TGsGlobal.WStates.Parameter.Brein.y1;
            x2 = TGsGlobal.WStates.Parameter.Brein.x2;
            y2 = TGsGlobal.WStates.Parameter.Brein.y2;
            // g2's direction relative to a2 is wrapped only when negative. For example, 20 - 90 =
            // -70 becomes 290.
            float f2 = TGsGlobal.GetAngle(x1, y1, x2, y2) - a2;
            if (f2 < 0)
            {
                f2 += 360;
            }
            // f1 is now the plain difference between the two relative directions, somewhere
            // between 0 and 360.
            f1 = Math.Abs(f1 - f2);
            // Directions within 5 degrees match, and so do directions 180 degrees apart, since a
            // bar line has no direction. Near 360 is also accepted, e.g. 3 and 358 differ by 355.
            if (f1 < 5 || Math.Abs(f1 - 180.0) < 5 || Math.Abs(f1 - 360.0) < 5)//判断角度是不是相同
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Compares two lists of edge bar graphics. Null lists and empty lists both count as "no
        /// bars"; a list with bars never matches one without.
        /// </summary>
        public bool CompSreinforce(TLinkedList<TWGraph> g1, TLinkedList<TWGraph> g2,
            TWSlab s1, TWSlab s2, Int16 e1, Int16 e2)
        {
            TLinkedListNode<TWGraph> g1node, g2node;
            if (g1 == null && g2 == null)
            {
                return true;
            }
            if (g1 == null)
            {
                return false;
            }
            if (g2 == null)
            {
                return false;
            }
            if (g1.First == null && g2.First == null)
            {
                return true;
            }
            if (g1.First == null)
            {
                return false;
            }
            if (g2.First == null)
            {
                return false;
            }
            // The counts are narrowed to Int16 for the loops below.
            Int16 n1 = (Int16)g1.Count;
            Int16 n2 = (Int16)g2.Count;
            // With equal counts, the bars are compared pair by pair in list order.
            if (n1 == n2)     //从第一个到最后一个
            {
                g1node = g1.First;
                g2node = g2.First;
                for (Int16 i = 0; i < n1; i++)
                {
                    // Each pair is passed to the CompSreinforce overload for single graphics, with
                    // the slabs and edge indices it needs.
                    if (CompSreinforce(g1node.Value, g2node.Value, s1, s2, e1, e2)
                        == false)         //板不相同
                    {
                        return false;
                    }
                    g1node = g1node.Next;
                    g2node = g2node.Next;
                }
            }
            else//从第一个到第二个，从第二个到最后一个，并比较第一个点与最后一个
            {
                // With unequal counts, g1node stays on g1's first bar while g2node walks g1's
                // later bars, so each later bar of g1 is compared with g1's first, all within s1
                // and edge e1.
                g1node = g1.First;
                g2node = g1.First.Next;
                for (Int16 i = 1; i < n1; i++)
                {
                    if (CompSreinforce(g1node.Value, g2node.Value, s1, s1, e1, e1)
                        == false)         //板不相同
                    {
                        return false;
                    }
                    g2node = g2node.Next;
                }
                // The same check is then made inside g2 against its first bar, within s2 and e2.
                // For example, 3 bars against 2 give the calls g1[0]/g1[1], g1[0]/g1[2],
                // g2[0]/g2[1], then g1[0]/g2[0] across the slabs.
                g1node = g2.First;
                g2node = g2.First.Next;
                for (Int16 i = 1; i < n2; i++)
                {
                    if (CompSreinforce(g1node.Value, g2node.Value, s2, s2, e2, e2)
                        == false)         //板不相同
                    {
                        return false;
                    }
                    g2node = g2node.Next;
                }
                // Last, the two first bars are compared across the slabs. Both lists must pass
                // their own checks and this cross check.
                if (CompSreinforce(g1.First.Value, g2.First.Value, s1, s2, e1, e2)
                    == false)         //板不相同
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// This is the mirrored form of CompSreinforce. With equal counts, g2 is walked from its
        /// last bar back to its first. The unequal-count path is unchanged, since it does not
        /// depend on order.
        /// </summary>
        public bool CompAntSreinforce(TLinkedList<TWGraph> g1, TLinkedList<TWGraph> g2,
            TWSlab s1, TWSlab s2, Int16 e1, Int16 e2)
        {
            TLinkedListNode<TWGraph> g1node, g2node;
            if (g1 == null && g2 == null)
            {
                return true;
            }
            if (g1 == null)
            {
                return false;
            }
            if (g2 == null)
            {
                return false;
            }
            if (g1.First == null && g2.First == null)
            {
                return true;
            }
            if (g1.First == null)
            {
                return false;
            }
            if (g2.First == null)
            {
                return false;
            }
            Int16 n1 = (Int16)g1.Count;
            Int16 n2 = (Int16)g2.Count;
            if (n1 == n2)     //从第一个到最后一个
            {
                g1node = g1.First;
                // With equal counts, the pairs run from opposite ends. For 3 bars, this gives
                // g1[0]/g2[2], g1[1]/g2[1] and g1[2]/g2[0].
                g2node = g2.Last;
                for (Int16 i = 0; i < n1; i++)
                {
                    // Each pair still uses the forward single-graphic comparison; only the pairing
                    // order is mirrored.
                    if (CompSreinforce(g1node.Value, g2node.Value, s1, s2, e1, e2) == false)         //板不相同
                    {
                        return false;
                    }
                    g1node = g1node.Next;
                    g2node = g2node.Previous;
                }
            }
            else//从第一个到第二个，从第二个到最后一个，并比较第一个点与最后一个
            {
                // This path is the same as the unequal-count path of CompSreinforce, with each
                // list checked against its own first bar and then the first bars checked across
                // the slabs.
                g1node = g1.First;
                g2node = g1.First.Next;
                for (Int16 i = 1; i < n1; i++)
                {
                    if (CompSreinforce(g1node.Value, g2node.Value, s1, s1, e1, e1)
                        == false)         //板不相同
                    {
                        return false;
                    }
                    g2node = g2node.Next;
                }
                g1node = g2.First;
                g2node = g2.First.Next;
                for (Int16 i = 1; i < n2; i++)
                {
                    if (CompSreinforce(g1node.Value, g2node.Value, s2, s2, e2, e2)
                        == false)         //板不相同
                    {
                        return false;
                    }
                    g2node = g2node.Next;
                }
                if (CompSreinforce(g1.First.Value, g2.First.Value, s1, s2, e1, e2)
                    == false)         //板不相同
                {
                    return false;
                }
            }
            return true;
        }
    }
}
