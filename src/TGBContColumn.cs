/*
 * Keeps a chain of TGBColumn pieces that together make up one continuous column, plus its label
 * cell, and reshapes that chain for saving, splitting by layer, merging and drawing. Write and
 * Read handle the label and then the chain in the same order. SetGBContColumn stamps every piece
 * with its owner, and Split copies that owner pointer from the first piece onto each piece it
 * creates. Split turns each piece into one copy per geometric layer its points cover, Get67Steel
 * compares each piece's steel cells with the piece before it and writes extra bars onto that
 * earlier piece, and MergeGBContColumn joins neighbouring pieces. Cells are read and written
 * through SizeToStates and StatesToSize, which share the TGsGlobal.WStates.Parameter fields, so
 * each value must be taken before another cell is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// Each instance owns its GBColumnHead list; when a piece is replaced or removed here, a
    /// ChangeGBColumn call on TGsGlobal.WStates.GraphGroup is made alongside it.
    /// </summary>
    public class TGBContColumn
    {
        public TCell number;//标号
        //多个GBColumn
        //各钢筋取主顶主底、刀筋，配筋合并，但11G101-1不合并
        //柱截面尺寸不同，不合并
        //连接区大样不同，不合并
        //合并原则：11G101-1柱不合并，不同柱截面尺寸不合并,各钢筋取主顶主底、刀筋合并，配筋合并
        public TLinkedList<TGBColumn> GBColumnHead;
        public float m_fShowUpLeftX, m_fShowUpLeftY;//显示绘图时设定
        public float m_fShowDownRightX, m_fShowDownRightY;//显示绘图时设定
        public short m_oTempFlag;//Pos力改控制，做临时标记
        public float m_fX, m_fY;//用于施工图中判断柱边

        public TGBContColumn()
        {
            // The list is created here so Read can append to it directly and the traversal methods
            // meet an empty list rather than null.
            GBColumnHead = new TLinkedList<TGBColumn>();
        }
        ~TGBContColumn()
        {
            if (GBColumnHead != null)
            {
                GBColumnHead.Clear();
                GBColumnHead = null;
            }
        }

        /// <summary>
        /// The record is the label cell, or a single signed byte -1 when there is none, then the
        /// piece count as one signed byte, then each piece's own record in list order; Read
        /// consumes exactly this sequence.
        /// </summary>
        public void Write(BinaryWriter stream)//存盘
        {

            //当前零件标号数据
            //cell1cell2 -1代表没有cell
            SByte cell1cell2 = -1;
            if (number != null)
            {
                number.Write(stream);
            }
            else
            {
                // This byte fills the same slot TCell.Write would have filled, and Read passes
                // that slot to GraphGroup.ReadACell.
                stream.Write(cell1cell2);
            }
            //GBColumnHead
            SByte pointnumber = 0;
            if (GBColumnHead != null)
            {
                // A null list and an empty list both write a count of 0, and no piece records
                // follow.
                pointnumber = (SByte)GBColumnHead.Count;
            }
            stream.Write(pointnumber);
            if (GBColumnHead != null)
            {
                foreach (TGBColumn point in GBColumnHead)
                {
                    point.Write(stream);
                }
            }
        }

        /// <summary>
        /// Returns false as soon as the label or any piece fails. Pieces read before the failure
        /// stay in the list, and the list is not cleared first, so reading into an object that
        /// already holds pieces adds to them.
        /// </summary>
        public bool Read(BinaryReader stream)//读盘
        {
            //当前零件标号数据
            //cell1cell2 -1代表没有cell
            TCell cell = null;
            if (!TGsGlobal.WStates.GraphGroup.ReadACell(stream, ref cell))
            {
                return false;
            }
            number = cell;
            //形状点数据
            SByte i;
            //GBColumnHead
            SByte pointnumber = stream.ReadSByte();
            // The bound is the signed count byte, so a count of 0 or a negative byte reads no
            // pieces.
            for (i = 0; i < pointnumber; i++)
            {
                TGBColumn gbcolumn = new TGBColumn();
                // A failed piece is not appended, and later pieces are not read.
                if (!gbcolumn.Read(stream))
                {
                    return false;
                }
                GBColumnHead.AddLast(gbcolumn);
            }
            return true;
        }



        /// <summary>
        /// Linear search that returns the first piece whose own GetGBColumn(numb) reports a match.
        /// It returns null when the list is null or empty, or when no piece matches.
        /// </summary>
        public TGBColumn GetGBColumn(short numb)
        {
            //查找柱局部坐标系原点数字
            if (GBColumnHead != null)
            {
                foreach (TGBColumn temp in GBColumnHead)
                {
                    if (temp.GetGBColumn(numb))
                    {
                        return temp;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Split later reads this owner pointer from the first piece and gives it to every new
        /// piece, so this must run first if the new pieces are to point at an owner.
        /// </summary>
        public void SetGBContColumn(TGBContColumn temp1)//Pos	遍历函数，给所有temp赋类指针
        {
            //遍历每个GBColumn，令指针指向parent
            if (GBColumnHead != null)
            {
                foreach (TGBColumn temp in GBColumnHead)
                {
                    temp.GBContColumn = temp1;
                }
            }
        }
        //split  将GBContColumn中的柱集按层分开
        public bool Split()
        {
            // A null or empty list is left as it is and true is returned.
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                TLinkedListNode<TGBColumn> currGBColumn;
                currGBColumn = GBColumnHead.First;
                // The old list is kept so the loop can still walk its nodes after GBColumnHead is
                // swapped for a fresh list that receives the copies.
                TLinkedList<TGBColumn> originGBColumnHead = GBColumnHead;
                // The owner pointer is taken once from the first original piece and given to every
                // copy, whichever original it came from.
                TGBContColumn tempGBContColumn = originGBColumnHead.First.Value.GBContColumn;//可能多个GBColumn
                GBColumnHead = new TLinkedList<TGBColumn>();
                do
                {
                    TGBColumn gbcolumn; short geolayerto, geolayerfrom; short i; TLinkedListNode<TColPoint> p; TColPoint colpoint;
                    short jianhao;//建立柱跨层关系数组需要
                    bool iskuacengzhu = false;
                    // Cell[21] of type 2 is loaded into the shared parameters. When its string
                    // equals the cross-layer marker, the piece is not split by layer and goes to
                    // the single-copy branch below.
                    if ((currGBColumn.Value.Cell[21] != null) && (currGBColumn.Value.Cell[21].GetCellType() == 2))
                    {
                        //跨层柱判断
                        currGBColumn.Value.Cell[21].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.MyString.str == "跨层柱")
                        {
                            iskuacengzhu = true;
                        }
                    }
                    // A piece with no points also goes to the single-copy branch.
                    if ((currGBColumn.Value.PointHead != null) && (currGBColumn.Value.PointHead.First != null) && !iskuacengzhu)
                    {
                        //分层分割
                        geolayerfrom = currGBColumn.Value.PointHead.First.Value.fgeolayer;
                        geolayerto = currGBColumn.Value.PointHead.First.Value.tgeolayer;
                        p = currGBColumn.Value.PointHead.First.Next;
                        while (p != null)
                        {
                            if (geolayerfrom > p.Value.fgeolayer)
                            {
                                geolayerfrom = p.Value.fgeolayer;
                            }
                            if (geolayerto < p.Value.tgeolayer)
                            {
                                geolayerto = p.Value.tgeolayer;
                            }
                            p = p.Next;
                        }
                        // Layer 0 makes no copy, which also keeps JJRelation[i - 1] below from
                        // being indexed at -1.
                        for (i = geolayerfrom; i <= geolayerto; i++)
                        {
                            if (i != 0)
                            {
                                gbcolumn = new TGBColumn();
                                // A failed copy returns false at once. GBColumnHead then holds
                                // only the copies made so far, and the old list is not cleared.
                                if (!TGsGlobal.WStates.GraphGroup.Copy(currGBColumn.Value, gbcolumn))
                                {
                                    return false;
                                }
                                GBColumnHead.AddLast(gbcolumn);
                                gbcolumn.GBContColumn = tempGBContColumn;//指向父零件
                                p = currGBColumn.Value.PointHead.First;
                                // Each copy gets only the points whose range includes i, each
                                // narrowed to from = to = i. In the example above, the layer-3
                                // copy gets one point from each range, and the layer-4 copy gets
                                // one only from the second.
                                do
                                {
                                    if (i >= p.Value.fgeolayer && i <= p.Value.tgeolayer)
                                    {
                                        //一保证数据正确，二保证在同一层
                                        colpoint = new TColPoint();
                                        colpoint.fgeolayer = colpoint.tgeolayer = i;
                                        colpoint.number = p.Value.number;
                                        colpoint.type = p.Value.type;
                                        gbcolumn.PointHead.AddLast(colpoint);
                                    }
                                    p = p.Next;
                                } while (p != null);

                                // Only the copy for the layer currently shown in DrawWindow takes
                                // over the original through ChangeGBColumn.
                                if (i == TGsGlobal.WStates.DrawWindow.geolayer)
                                {
                                    //主图
                                    TGsGlobal.WStates.GraphGroup.ChangeGBColumn(currGBColumn.Value, gbcolumn);
                                }
                                if (gbcolumn.Cell[0] != null)
                                {
                                    gbcolumn.Cell[0] = null;//需要自已重新建构
                                }
                                // Cell[0] is always replaced with a new TLayers, whatever it held,
                                // and the lines below fill it from the shared layer parameters.
                                gbcolumn.Cell[0] = new TLayers(); //一定要不为null，计算标注才会成功
                                if (gbcolumn.Cell[0] != null)
                                {
                                    // Layer i is looked up at JJRelation[i - 1] and its jian
                                    // reduced by one. Example: jian 3 gives 2, while jian 1 gives
                                    // 0, which the next test turns into -1, so 0 is never stored.
                                    jianhao = (short)(TGsGlobal.WStates.JJRelation[i - 1].jian - 1);//Pos柱子跨几层，建立对应关系
                                    if (jianhao == 0)
                                    {
                                        jianhao--;
                                    }
                                    // High and low layer get the same value, then StatesToSize
                                    // writes them from the shared parameters into the new cell.
                                    TGsGlobal.WStates.Parameter.Layers.highlayer = jianhao;
                                    TGsGlobal.WStates.Parameter.Layers.lowlayer = jianhao;
                                    gbcolumn.Cell[0].StatesToSize();
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch handles cross-layer pieces and pieces without points. It
                        // makes one copy that keeps the original's full span.
                        gbcolumn = new TGBColumn();
                        if (!TGsGlobal.WStates.GraphGroup.Copy(currGBColumn.Value, gbcolumn))
                        {
                            return false;
                        }
                        GBColumnHead.AddLast(gbcolumn);
                        gbcolumn.GBContColumn = tempGBContColumn;//指向父零件
                        if (currGBColumn.Value.PointHead != null)
                        {
                            // The point list is moved rather than copied, and the original is
                            // given a new empty list, so the two pieces do not share one list.
                            gbcolumn.PointHead = currGBColumn.Value.PointHead;//将柱点数据转移到新柱上，用于错层标注
                            currGBColumn.Value.PointHead = new TLinkedList<TColPoint>(); //清楚原柱上的点数据
                            // Here ChangeGBColumn runs whenever the original had a point list,
                            // whereas in the split branch it runs only for the shown layer.
                            TGsGlobal.WStates.GraphGroup.ChangeGBColumn(currGBColumn.Value, gbcolumn);
                        }
                    }
                    currGBColumn = currGBColumn.Next;
                } while (currGBColumn != null);
                // Only the old list's nodes are dropped; GBColumnHead now holds the copies.
                originGBColumnHead.Clear();
                originGBColumnHead = null;
            }
            return true;
        }
        //ZengjiaGBcolumn	提取67号钢筋
        public bool Get67Steel()
        {
            // At least two pieces are needed, because each step compares a piece with the one
            // before it. A single piece or an empty list returns true unchanged.
            if (GBColumnHead != null && GBColumnHead.First != null && GBColumnHead.Count != 1)
            {
                TLinkedListNode<TGBColumn> currGBColumn;
                // The walk starts at the second node, so Previous always exists.
                currGBColumn = GBColumnHead.First.Next;
                SByte uptypetemp = 0;
                SByte shortsteelnumber;
                do
                {
                    // A pair takes part only if both pieces have a type-7 Cell[4] and neither has
                    // Cell[5], Cell[6] or Cell[7].
                    if ((currGBColumn.Value.Cell[4] != null) && (currGBColumn.Value.Cell[4].GetCellType() == 7) && (currGBColumn.Previous.Value.Cell[4] != null)
                            && (currGBColumn.Previous.Value.Cell[4].GetCellType() == 7) && (currGBColumn.Value.Cell[5] == null) && (currGBColumn.Value.Cell[6] == null)
                            && (currGBColumn.Value.Cell[7] == null) && (currGBColumn.Previous.Value.Cell[5] == null) && (currGBColumn.Previous.Value.Cell[6] == null) && (currGBColumn.Previous.Value.Cell[7] == null))
                    {
                        //条件需要用到主顶筋主底筋判断
                        //在前一柱构件显示67
                        if (currGBColumn.Previous.Value.Cell[13] != null)
                        {
                            // The earlier piece's Cell[13] and Cell[14] are cleared first, so old
                            // values do not survive a pass in which no extra bars are computed.
                            currGBColumn.Previous.Value.Cell[13] = null;
                        }
                        if (currGBColumn.Previous.Value.Cell[14] != null)
                        {
                            currGBColumn.Previous.Value.Cell[14] = null;
                        }
                        if (currGBColumn.Value.Cell[8] != null)
                        {
                            // uptypetemp keeps its previous value when Cell[8] is null, but the
                            // next test also requires Cell[8] to be present.
                            uptypetemp = currGBColumn.Value.Cell[8].GetCellType();
                        }
                        if ((currGBColumn.Value.Cell[8] != null) && (uptypetemp == 8))
                        {
                            currGBColumn.Value.Cell[8].SizeToStates();
                            short weightup;
                            SByte diameterup;
                            // Cell[8] is weighted 0.125·n·d²·π, which is half the total bar area,
                            // while Cell[9] below uses 0.25, the full area. Example: Cell[8] with
                            // 4 bars of 20 gives 628, and Cell[9] with 2 bars of 20 adds 628, for
                            // 1256.
                            weightup = (short)(0.125 * TGsGlobal.WStates.Parameter.Steel.number * TGsGlobal.WStates.Parameter.Steel.diameter * TGsGlobal.WStates.Parameter.Steel.diameter * 3.141592502593994);
                            // Diameter and type are saved from Cell[8] before Cell[9].SizeToStates
                            // overwrites the shared steel fields, and any extra bars use these
                            // saved values.
                            diameterup = TGsGlobal.WStates.Parameter.Steel.diameter;
                            SByte type = TGsGlobal.WStates.Parameter.Steel.type;
                            if (currGBColumn.Value.Cell[9] != null)
                            {
                                if (currGBColumn.Value.Cell[9].GetCellType() == 8)
                                {
                                    currGBColumn.Value.Cell[9].SizeToStates();
                                    weightup += (short)(0.25 * TGsGlobal.WStates.Parameter.Steel.number * TGsGlobal.WStates.Parameter.Steel.diameter * TGsGlobal.WStates.Parameter.Steel.diameter * 3.141592502593994);
                                    if ((currGBColumn.Previous.Value.Cell[8] != null)
                                        && (currGBColumn.Previous.Value.Cell[8].GetCellType() == 8))
                                    {
                                        currGBColumn.Previous.Value.Cell[8].SizeToStates();
                                        short weightdown;
                                        // The earlier piece is weighted the same way. Example: 4
                                        // bars of 18 plus 2 bars of 18 give 508 + 508 = 1016.
                                        weightdown = (short)(0.125 * TGsGlobal.WStates.Parameter.Steel.number * TGsGlobal.WStates.Parameter.Steel.diameter * TGsGlobal.WStates.Parameter.Steel.diameter * 3.141592502593994);
                                        if (currGBColumn.Previous.Value.Cell[9] != null)
                                        {
                                            if (currGBColumn.Previous.Value.Cell[9].GetCellType() == 8)
                                            {
                                                currGBColumn.Previous.Value.Cell[9].SizeToStates();
                                                weightdown += (short)(0.25 * TGsGlobal.WStates.Parameter.Steel.number * TGsGlobal.WStates.Parameter.Steel.diameter * TGsGlobal.WStates.Parameter.Steel.diameter * 3.141592502593994);
                                                // Only a difference above 20 produces bars; a
                                                // smaller difference leaves Cell[13] empty.
                                                if ((weightup - weightdown) > 20) //根数浮动差20
                                                {
                                                    // The bar count is the area difference divided by
                                                    // one bar's area, rounded up by adding 0.99 and
                                                    // truncating. Example: 4 × 240 / π / 400 ≈ 0.76,
                                                    // plus 0.99 gives 1.75, so 1 bar.
                                                    shortsteelnumber = (SByte)(4 * (weightup - weightdown) / 3.141592502593994 / (diameterup * diameterup) + 0.99);
                                                    // With a large diameter the count can truncate to 0
                                                    // (4 × 21 / π / 10000 + 0.99 < 1), and then Cell[13]
                                                    // stays null.
                                                    if (shortsteelnumber != 0)
                                                    {
                                                        currGBColumn.Previous.Value.Cell[13] = new TSteel(shortsteelnumber, type, diameterup); //在前一构件67显示处显示上67																  
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Cell[10] is compared at full area on both sides, independently of the
                        // Cell[8] result, and its extra bars go to the earlier piece's Cell[14].
                        if ((currGBColumn.Value.Cell[10] != null) && (currGBColumn.Value.Cell[10].GetCellType() == 8))
                        {
                            currGBColumn.Value.Cell[10].SizeToStates();
                            SByte diameterup;
                            short weightup;
                            diameterup = TGsGlobal.WStates.Parameter.Steel.diameter;
                            //weightup比较通用
                            weightup = (short)(0.25 * TGsGlobal.WStates.Parameter.Steel.number * TGsGlobal.WStates.Parameter.Steel.diameter * TGsGlobal.WStates.Parameter.Steel.diameter * 3.141592502593994);
                            short weightdown;
                            SByte type = TGsGlobal.WStates.Parameter.Steel.type;
                            if ((currGBColumn.Previous.Value.Cell[10] != null) && (currGBColumn.Previous.Value.Cell[10].GetCellType() == 8))
                            {
                                currGBColumn.Previous.Value.Cell[10].SizeToStates();
                                weightdown = (short)(0.25 * TGsGlobal.WStates.Parameter.Steel.number * TGsGlobal.WStates.Parameter.Steel.diameter * TGsGlobal.WStates.Parameter.Steel.diameter * 3.141592502593994);
                                if ((weightup - weightdown) > 20) //根数浮动差20
                                {
                                    // The rounding is the same as for Cell[13], again using the
                                    // diameter saved before the earlier piece's cell was loaded.
                                    shortsteelnumber = (SByte)(4 * (weightup - weightdown) / 3.141592502593994 / (diameterup * diameterup) + 0.99);
                                    if (shortsteelnumber != 0)
                                    {
                                        currGBColumn.Previous.Value.Cell[14] = new TSteel(shortsteelnumber, type, diameterup); //在前一构件67显示处显示

                                    }
                                }
                            }
                        }
                    }
                    // Every later node is visited, so each adjacent pair is compared exactly once.
                    currGBColumn = currGBColumn.Next;
                } while (currGBColumn != null);
                //最后一层不显示
                if ((GBColumnHead.Last.Value.Cell[13] != null))
                {
                    // The last piece is never the earlier piece of a pair in the loop, so these
                    // clears only remove values it held before this call.
                    GBColumnHead.Last.Value.Cell[13] = null;
                }
                if ((GBColumnHead.Last.Value.Cell[14] != null))
                {
                    GBColumnHead.Last.Value.Cell[14] = null;
                }
            }
            return true;
        }
        //获取混凝土强度信息 CalculateConcrete
        public bool GetDensity()
        {
            // Stops at the first piece whose GetDensity fails and returns false; pieces before it
            // have already run theirs.
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                foreach (TGBColumn temp in GBColumnHead)
                {
                    if (!(temp.GetDensity()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same pattern as GetDensity: stops at the first failing piece, and null or empty lists
        /// return true.
        /// </summary>
        public bool GetHeigh()
        {
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                foreach (TGBColumn temp in GBColumnHead)
                {
                    if (!(temp.GetHeigh()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Sets m_fUv to -1 on every piece; a null or empty list is left untouched.
        /// </summary>
        public void AssignCompUvFlag()//Pos  将首个字段赋值为常量-1
        {
            //遍历每个GBColumn，
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                foreach (TGBColumn temp in GBColumnHead)
                {
                    temp.m_fUv = -1;
                }
            }
        }
        //mergeContColumn  将GBContColumn中的柱集合并	只有相邻数据才能合并
        public void MergeGBContColumn()
        {
            // Two passes over adjacent pairs. The first joins pairs whose layers fall between the
            // same standard floors and that GBColumnGeo accepts; the second joins pairs that
            // CompGBColumn accepts. A join keeps the earlier node, gives its Cell[0] the later
            // node's high layer, moves the later node's points onto it and removes the later node.
            short currheight;
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                // A single piece has nothing to join, and the pair loops below rely on every
                // checked node having a Next.
                if (GBColumnHead.Count == 1)
                {
                    return;
                }
                TLinkedListNode<TGBColumn> currLinkedListGBColumn;
                currLinkedListGBColumn = GBColumnHead.First;
                bool canbecombine;//能合并
                bool flag1, flag2, flag3;//两个柱子简化标志
                TLinkedListNode<TGBColumn> nextLinkedListGBColumn;
                short currlowlayer = 0;
                short nextghighlayer = 0;
                // The loop runs at least once and stops when the current node becomes the last, so
                // every checked node has a successor.
                do
                {
                    nextLinkedListGBColumn = currLinkedListGBColumn.Next;
                    canbecombine = false;
                    flag1 = false; flag2 = false; flag3 = false;
                    if ((currLinkedListGBColumn.Value.Cell[0] != null) && (currLinkedListGBColumn.Value.Cell[0].GetCellType() == 12))
                    {
                        //判断柱子跨越层数，必须相同
                        //柱子被简化
                        currLinkedListGBColumn.Value.Cell[0].SizeToStates();
                        // As named, nextghighlayer holds the current piece's highlayer, and
                        // currlowlayer below holds the next piece's lowlayer.
                        nextghighlayer = TGsGlobal.WStates.Parameter.Layers.highlayer;
                        flag1 = true;
                    }
                    if ((nextLinkedListGBColumn.Value.Cell[0] != null) && (nextLinkedListGBColumn.Value.Cell[0].GetCellType() == 12))
                    {
                        //判断柱子跨越层数，必须相同
                        //柱子被简化
                        currLinkedListGBColumn.Next.Value.Cell[0].SizeToStates();
                        currlowlayer = TGsGlobal.WStates.Parameter.Layers.lowlayer;
                        flag2 = true;
                    }
                    // In this pass a join is possible only when both pieces have a type-12
                    // Cell[0].
                    if (flag1)
                    {
                        if (flag2)
                        {
                            //1刚好跨越了标准层底
                            if ((currlowlayer <= TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[0]) && (nextghighlayer <= TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[0]))
                            {
                                // Both bounds at or below geostdfloor[0] allow the join.
                                canbecombine = true;
                            }
                            if (!canbecombine)
                            {
                                //2中间层上下都有标准层
                                for (short i = 0; i < TGsGlobal.WStates.GeneralInform.ColSteel.number - 1; i++)
                                {
                                    // Otherwise both bounds must lie in the same interval, above
                                    // geostdfloor[i] and at most geostdfloor[i + 1]. Example:
                                    // floors {3, 8, 12} with current top 5 and next bottom 6 fail
                                    // the first test (5 > 3) but pass at i = 0, since 3 < 5, 3 <
                                    // 6, 8 >= 5 and 8 >= 6.
                                    if (TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[i] < currlowlayer
                                        && TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[i] < nextghighlayer
                                         && TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[i + 1] >= currlowlayer
                                          && TGsGlobal.WStates.GeneralInform.ColSteel.geostdfloor[i + 1] >= nextghighlayer
                                        )
                                    {
                                        canbecombine = true;
                                        break;
                                    }
                                }
                            }
                            if (canbecombine)
                            {
                                //此处，currLinkedListGBColumn一定是下面
                                if (TGsGlobal.WStates.GraphGroup.GBColumnGeo(currLinkedListGBColumn.Value, nextLinkedListGBColumn.Value, false))
                                {
                                    // The join also needs GraphGroup.GBColumnGeo to accept the
                                    // pair, and both Cell[0] to be type 12.
                                    if ((nextLinkedListGBColumn.Value.Cell[0] != null) && (nextLinkedListGBColumn.Value.Cell[0].GetCellType() == 12) &&
                                       (currLinkedListGBColumn.Value.Cell[0] != null) && (currLinkedListGBColumn.Value.Cell[0].GetCellType() == 12))
                                    {
                                        // The next piece's highlayer is read and saved first,
                                        // because loading the current piece's Cell[0] overwrites
                                        // the shared layer fields. The current piece keeps its own
                                        // lowlayer; for example, 2–5 joined with 6–7 becomes 2–7.
                                        nextLinkedListGBColumn.Value.Cell[0].SizeToStates();
                                        currheight = TGsGlobal.WStates.Parameter.Layers.highlayer;
                                        currLinkedListGBColumn.Value.Cell[0].SizeToStates();
                                        TGsGlobal.WStates.Parameter.Layers.highlayer = currheight;
                                        currLinkedListGBColumn.Value.Cell[0].StatesToSize();
                                        // If the current piece has no points it takes the next
                                        // piece's list; otherwise the next piece's points are
                                        // appended and its list is emptied.
                                        if ((currLinkedListGBColumn.Value.PointHead == null) || (currLinkedListGBColumn.Value.PointHead.First == null))
                                        {
                                            currLinkedListGBColumn.Value.PointHead = nextLinkedListGBColumn.Value.PointHead;//指向不会被覆盖的数据，上层柱
                                        }
                                        else if ((nextLinkedListGBColumn.Value.PointHead != null) && (nextLinkedListGBColumn.Value.PointHead.First != null))
                                        {
                                            //两个都有
                                            foreach (TColPoint p in nextLinkedListGBColumn.Value.PointHead)
                                            {
                                                currLinkedListGBColumn.Value.PointHead.AddLast(p);
                                            }
                                            nextLinkedListGBColumn.Value.PointHead.Clear();
                                        }
                                        //成功转移，把指向上一层的指针指向下面这个,现在相当于拷贝，所以不需要这个，但考虑到以后处理GBColumn的标注问题，这里先记录下来。
                                        TGsGlobal.WStates.GraphGroup.ChangeGBColumn(nextLinkedListGBColumn.Value, currLinkedListGBColumn.Value);
                                        //指向原来的GBcolumn
                                        TGsGlobal.WStates.GraphGroup.MaxGBColumn(currLinkedListGBColumn.Value, nextLinkedListGBColumn.Value);
                                        // MaxGBColumn is called only in this pass. After the
                                        // removal, continue jumps to the loop test without
                                        // advancing, so the current node is compared with its new
                                        // neighbour, or the pass ends if it is now the last node.
                                        GBColumnHead.Remove(nextLinkedListGBColumn);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    currLinkedListGBColumn = currLinkedListGBColumn.Next;
                } while (currLinkedListGBColumn != GBColumnHead.Last);
                //最后判断非跨层的两个相邻GBColumn是否可合并，由于作了上面一步，最后还有漏的
                currLinkedListGBColumn = GBColumnHead.First;
                do
                {
                    //判断柱子跨越层数，必须相同
                    if (GBColumnHead.Count == 1)
                    {
                        return;
                    }
                    // In this pass CompGBColumn and type-12 Cell[0] on both pieces decide; there
                    // is no standard-floor test.
                    nextLinkedListGBColumn = currLinkedListGBColumn.Next;
                    //第一次拷贝时不合并，合并只在美化时完成
                    if (TGsGlobal.WStates.GraphGroup.CompGBColumn(nextLinkedListGBColumn.Value,
                           currLinkedListGBColumn.Value) &&
                       (nextLinkedListGBColumn.Value.Cell[0] != null) && (nextLinkedListGBColumn.Value.Cell[0].GetCellType() == 12) &&
                      (currLinkedListGBColumn.Value.Cell[0] != null) && (currLinkedListGBColumn.Value.Cell[0].GetCellType() == 12))
                    {
                        nextLinkedListGBColumn.Value.Cell[0].SizeToStates();
                        currheight = TGsGlobal.WStates.Parameter.Layers.highlayer;
                        currLinkedListGBColumn.Value.Cell[0].SizeToStates();
                        TGsGlobal.WStates.Parameter.Layers.highlayer = currheight;
                        currLinkedListGBColumn.Value.Cell[0].StatesToSize();
                        // Only a null list counts as having no points here, whereas the first pass
                        // also treats an empty list that way.
                        if (currLinkedListGBColumn.Value.PointHead == null)
                        {
                            currLinkedListGBColumn.Value.PointHead = nextLinkedListGBColumn.Value.PointHead;//指向不会被覆盖的数据，上层柱
                        }
                        else if ((nextLinkedListGBColumn.Value.PointHead != null) && (nextLinkedListGBColumn.Value.PointHead.First != null))
                        {
                            //两个都有
                            foreach (TColPoint p in nextLinkedListGBColumn.Value.PointHead)
                            {
                                currLinkedListGBColumn.Value.PointHead.AddLast(p);
                            }
                            nextLinkedListGBColumn.Value.PointHead.Clear();
                        }
                        //成功转移，把指向上一层的指针指向下面这个,现在相当于拷贝，所以不需要这个，但考虑到以后处理GBColumn的标注问题，这里先记录下来。
                        TGsGlobal.WStates.GraphGroup.ChangeGBColumn(nextLinkedListGBColumn.Value, currLinkedListGBColumn.Value);
                        //指向原来的GBcolumn
                        GBColumnHead.Remove(nextLinkedListGBColumn);
                    }
                    else
                    {
                        // The pointer advances only when no join happened, so a joined node is
                        // checked again against its new neighbour.
                        currLinkedListGBColumn = currLinkedListGBColumn.Next;
                    }
                } while (currLinkedListGBColumn != GBColumnHead.Last);
            }
        }
        //GetFirstGeoLayerNo  获取柱构件零件中第一层柱的层号	Pos	遍历函数，给所有的用copy1函数
        public short GetFirstGeoLayerNo()//获取柱构件零件中第一层柱的层号//Pos	遍历函数，给所有的用copy1函数
        {
            //GBContColumn中多个GBColumn中选取第一个
            //遍历每个GBColumn，
            short temp;
            // Returns the first non-zero layer number reported by a piece in list order. Zero
            // counts as no answer, and -1 is returned for a null or empty list or when every piece
            // reports zero.
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                foreach (TGBColumn tempGBColumn in GBColumnHead)
                {
                    if ((temp = tempGBColumn.GetFirstGeoLayerNo()) != 0)
                    {
                        return temp;
                    }
                }
            }
            return -1;
        }
        //查找含有指向其他GBcolumn的节点 FindPointToOtherDD
        //返回GBcolumn链表，节点的表头
        public TLinkedListNode<TGBColumn> HasPointTo()
        {
            //遍历每个GBColumn，
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                // Returns the list node, not the piece, for the first piece that
                // GraphGroup.GetAColumnPointTo reports, so the caller can keep walking from it;
                // returns null when there is none.
                TLinkedListNode<TGBColumn> currGBColumn;
                currGBColumn = GBColumnHead.First;
                do
                {
                    if (TGsGlobal.WStates.GraphGroup.GetAColumnPointTo(currGBColumn.Value) != null)
                    {
                        return currGBColumn;
                    }
                    currGBColumn = currGBColumn.Next;
                } while (currGBColumn != null);
            }
            return null;
        }

        //调用TGBContColumn的函数或者TGBColumn的函数	Show11G101CDInDD  在CDDrawing中扩充显示连接区为大样的函数
        public void Show11G101CDInDD()
        {
            //遍历每个GBColumn，
            if (GBColumnHead != null && GBColumnHead.First != null)
            {
                // Draws only the first piece that GetAColumnPointTo reports and then returns, so
                // pieces after it are not drawn.
                TLinkedListNode<TGBColumn> currGBColumn;
                short i = 0;
                currGBColumn = GBColumnHead.First;
                do
                {
                    i++;
                    //指向其他待绘制构件
                    if (TGsGlobal.WStates.GraphGroup.GetAColumnPointTo(currGBColumn.Value) != null)
                    {
                        //绘制1个
                        currGBColumn.Value.Show11G101CD();
                        return;
                    }
                    currGBColumn = currGBColumn.Next;
                } while (currGBColumn != null);
            }
        }

        //CheckColSteel  判断是否是连接区大样
        public bool CheckColSteel(List<short> layer)
        {
            return true;
        }
    }
}
