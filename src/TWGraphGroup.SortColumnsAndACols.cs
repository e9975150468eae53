/*
 * Works over this group's linked lists of beams, slabs, column groups and abutment-wall supports:
 * it finds the peak beam moment and stores its reciprocal as a scale ratio, copies slab thickness
 * into reinforcement entries, regroups and renumbers continuous-column groups, and sorts and
 * numbers support entries and branches. Every sort here exchanges the Value of two linked-list
 * nodes instead of moving nodes, so the nodes stay in place while their contents move. Several
 * steps read and write shared globals in TGsGlobal.WStates, including ordering flags loaded from
 * the WorkDrawCtrl section of steelize.ini and the column number that SortColumn routes through
 * ColumnNum. FormFHDensity separately merges runs of degenerate cells in a corner array supplied
 * by the caller.
 */
using System;
using System.Text;

using Autodesk.Revit.DB;

using CyriLin;

namespace PrivoNia
{
	public partial class TWGraphGroup : TWGraph
	{
		//根据每单个梁段的弯矩大小影响梁高度变化得出最大弯矩
		public float GetMaxBeamMoment()
		{
            // dmax starts at zero, so an empty beam list, or one holding only demarcating beams,
            // yields 0 and a ratio of 0.
            float dmax = 0f;
			if( ContBeamHead != null && ContBeamHead.First != null ) {
                foreach( TContBeam currentBeamHead in ContBeamHead ) {
                    if( currentBeamHead.BeamHead != null && currentBeamHead.BeamHead.First != null ) {
                        foreach( TWBeam currentBeam in currentBeamHead.BeamHead ) {
                            // Demarcating beams are skipped, so their moments never affect the
                            // peak or the ratio.
                            if( currentBeam.GetGraphType() != G3DObjectType.OT_BEAMDEMARCATING ) {
                                // Each beam is sampled at five positions, and both the max and min
                                // arrays are read at every index. Absolute values are compared, so
                                // a minimum of -120 beats a maximum of 80 and gives dmax 120.
                                for( short j = 0; j < 5; ++j ) {
                                    if( dmax < Math.Abs( currentBeam.maxmoment[j] ) ) {
                                        dmax = (float)Math.Abs( currentBeam.maxmoment[j] );
                                    }

                                    if( dmax < Math.Abs( currentBeam.minmoment[j] ) ) {
                                        dmax = (float)Math.Abs( currentBeam.minmoment[j] );
                                    }
                                }
                            }
                        }
                    }
                }
			}

            //计算影响梁高度变化的系数
            if( dmax > 1.0e-2 ) {
                // The ratio is the reciprocal of the peak, so multiplying any sampled moment by it
                // lands in [-1, 1]; a peak of 250 gives 0.004. A peak at or below 0.01 sets the
                // ratio to 0 instead of dividing by a near-zero value.
                this.m_fMomentRatio = 1.0f / dmax;
            }
            else {
                this.m_fMomentRatio = 0.0f;
            }

            // The caller receives the peak absolute moment, while m_fMomentRatio is updated as a
            // side effect on every call.
            return dmax;
        }

        /// <summary>
        /// Walks every slab of every continuous slab and copies the slab's thickness T into m_fT of
        /// its reinforcement entries.
        /// </summary>
        public void AssignBreinforceSlabThick()
        {
            if( ContSlabHead != null && ContSlabHead.First != null ) {
                foreach( TContSlab currContSlab in ContSlabHead ) {
                    if (currContSlab.SlabHead != null && currContSlab.SlabHead.First != null) {
                        foreach (TWSlab currSlab in currContSlab.SlabHead)
                        {
                            // Only the first `type` slots of Breinforce are visited and null slots
                            // are skipped, so Breinforce must hold at least `type` entries and
                            // slots at index `type` or above are left untouched.
                            for (short j = 0; j < currSlab.type; j++)
                            {
                                if (currSlab.Breinforce[j] != null)
                                {
                                    ((TBreinforce)(currSlab.Breinforce[j])).m_fT = currSlab.T;
                                }
                            }
                        }
                    }
                }
            }
        }

		//重新排序柱表
		public void DisGBContColumnForEveryLayer()
		{
            // Rebuilds the column table so that each continuous group holds GB columns of a single
            // standard layer. Every group is split first, then the columns are redistributed into
            // new groups wherever the standard layer changes, and the new table is numbered and
            // reordered.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                TLinkedListNode<TGBContColumn> currContColumn = ColumnTableHead.First;
                do
                {
                    // A failed Split ends the method before the table is replaced, so
                    // ColumnTableHead stays the old list; Split calls already made on earlier
                    // groups are not reverted here.
                    if (!currContColumn.Value.Split())
                    {
                        return;
                    }

                    currContColumn = currContColumn.Next;
                } while (currContColumn != null);

                // The old list is kept so its groups can still be read while ColumnTableHead is
                // swapped for an empty list that receives the regrouped columns.
                TLinkedList<TGBContColumn> tColumnTableHead = ColumnTableHead;
                ColumnTableHead = new TLinkedList<TGBContColumn>();

                TGBContColumn contC = null;
                currContColumn = tColumnTableHead.First;
                do
                {
                    if (currContColumn.Value.GBColumnHead != null && currContColumn.Value.GBColumnHead.First != null)
                    {
                        TLinkedListNode<TGBColumn> currGBColumn;
                        // foreGeoLayerNo is reset to -1 for every old group, so the first column
                        // with points always opens a new group. Later columns join that group
                        // while SameStdLayerNo holds against the layer of the column that opened
                        // it, not against the previous column.
                        short foreGeoLayerNo = -1;
                        currGBColumn = currContColumn.Value.GBColumnHead.First;

                        do
                        {
                            // Columns without points are left out of the rebuilt table, and contC
                            // is only filled after it has been set for the current old group.
                            if (currGBColumn.Value.PointHead != null && currGBColumn.Value.PointHead.First != null)
                            {
                                if ((foreGeoLayerNo == -1) || (!SameStdLayerNo(foreGeoLayerNo, currGBColumn.Value.PointHead.First.Value.tgeolayer)))
                                {
                                    foreGeoLayerNo = currGBColumn.Value.PointHead.First.Value.tgeolayer;
                                    contC = new TGBContColumn();
                                    ColumnTableHead.AddLast(contC);

                                    // A new group receives a TColumnNum only when the old group's
                                    // number cell is of ST_COLUMNNUM type; the old cell's
                                    // SizeToStates runs just before the new cell's StatesToSize.
                                    if (currContColumn.Value.number != null && (currContColumn.Value.number.GetCellType() == GeStatesObject.ST_COLUMNNUM))
                                    {
                                        currContColumn.Value.number.SizeToStates();
                                        contC.number = new TColumnNum();
                                        contC.number.StatesToSize();
                                    }
                                }

                                if (contC != null)
                                {
                                    contC.GBColumnHead.AddLast(currGBColumn.Value);
                                }
                            }

                            currGBColumn = currGBColumn.Next;
                        } while (currGBColumn != null);
                    }
                    currContColumn = currContColumn.Next;
                } while (currContColumn != null);

                // These three steps run on the new table in this order. SortColumn numbers the
                // groups before ReSortForGeoLayerNo reorders them, so the numbers follow the
                // regrouped order and not the final order by starting layer.
                SetGBContColumn();

                SortColumn();

                ReSortForGeoLayerNo();

                // The old list is emptied only after every column has been moved; its TGBColumn
                // values stay referenced by the new groups.
                tColumnTableHead.Clear();
                tColumnTableHead = null;
            }
        }

        //同标准层编号
		public bool SameStdLayerNo( short oGeoLayerNo1, short oGeoLayerNo2 )
        {
            // Standard floor i spans geological layers from one past geostdfloor[i-2] (or from 1
            // when i is 1) up to geostdfloor[i-1]. With geostdfloor {3, 7}, floor 1 covers 1..3
            // and floor 2 covers 4..7, so layers 2 and 3 match but 3 and 4 do not. A layer outside
            // every floor, or a floor count of zero or less, gives false.
            for (short i = 1; i <= TGsGlobal.WStates.GeneralInform.StdFloor.number; ++i)
            {
                short sGeoLayerFrom;
                if (i == 1 )
                {
                    sGeoLayerFrom = 1;
                }
                else
                {
                    sGeoLayerFrom = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[i - 2] + 1);
                }

                short sGeoLayerTo = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[i - 1];
                if ((oGeoLayerNo1 >= sGeoLayerFrom) && (oGeoLayerNo1 <= sGeoLayerTo)
                        && (oGeoLayerNo2 >= sGeoLayerFrom) && (oGeoLayerNo2 <= sGeoLayerTo))
                {
                    return true;
                }
            }

            return false;
        }

        //重新排序：当前视图、同标准层
		public void SortColumn()
		{
			TLinkedListNode<TGBContColumn> p;

            // Per-standard-layer counters, indexed by standard layer number minus one and starting
            // at zero, so the first column found on a layer receives 1.
            short[] sLayerNoIndexForStdLayer = new short[300]; //一般情况下取值够用，不必另做判断:柱号从1、增加时切换标准层可重新给定
            if (ColumnTableHead != null && ColumnTableHead.First != null) {
                p = ColumnTableHead.First;

                // sIndexNo counts every group in list order, giving the global sequence 1, 2, 3
                // that is used when per-layer numbering is off.
                short sIndexNo = 0;
                do
                {
                    sIndexNo++;
                    //按重新排序原则，需重建所有柱表形体，以免非合法情况
                    if ((p.Value.number != null) && (p.Value.number.GetCellType() != GeStatesObject.ST_COLUMNNUM))
                    {
                        p.Value.number = null;
                    }
                    if (p.Value.number == null)
                    {
                        p.Value.number = new TColumnNum();
                    }

                    // The new number is written into the global ColumnNum between SizeToStates
                    // here and StatesToSize at the end of the loop body. Every group has an
                    // ST_COLUMNNUM cell by this point because a cell of any other type was
                    // discarded and recreated above.
                    p.Value.number.SizeToStates();

                    //保持负柱号状态
                    bool bNeedSetNegtive;
                    // The sign held by the global before it is overwritten decides whether the new
                    // number is negated; a global of -5 and a new index of 3 gives -3.
                    if ( TGsGlobal.WStates.Parameter.ColumnNum.number < 0 )
                    {
                        bNeedSetNegtive = true;
                    }
                    else
                    {
                        bNeedSetNegtive = false;
                    }
                    
                    TGsGlobal.WStates.Parameter.ColumnNum.number = sIndexNo;

                    // With chColGBInTheLayer set to 1, numbering restarts on each standard layer,
                    // so groups on layers A, A, B are numbered 1, 2, 1 instead of 1, 2, 3. A group
                    // whose standard layer comes back as -1 keeps the global index.
                    if (TGsGlobal.WStates.ShowParameter.chColGBInTheLayer == 1)
                    {
                        short sStdLayerNo = -1;
                        //由于任何一道柱子不可能出现两个标准楼层上，所以只要找一个点所在标准楼层就可以代表一根柱子的标准楼层了
                        if (( p.Value.GBColumnHead != null )&&(p.Value.GBColumnHead.First.Value.PointHead != null ) && ( p.Value.GBColumnHead.First.Value.PointHead.First != null)) {
                            // The fgeolayer of the first point of the group's first column decides
                            // the standard layer for the whole group.
                            sStdLayerNo = GetStdLayerNoFromGeoLayerNo(p.Value.GBColumnHead.First.Value.PointHead.First.Value.fgeolayer);
                        }

                        if (sStdLayerNo != -1)
                        {
                            sLayerNoIndexForStdLayer[sStdLayerNo - 1] ++;
                            TGsGlobal.WStates.Parameter.ColumnNum.number = sLayerNoIndexForStdLayer[sStdLayerNo - 1];
                        }
                    }

                    //恢复负柱号标识
                    if (bNeedSetNegtive)
                    {
                        TGsGlobal.WStates.Parameter.ColumnNum.number = (short)(-TGsGlobal.WStates.Parameter.ColumnNum.number);
                    }
                    
                    p.Value.number.StatesToSize();

                    p = p.Next;
                } while (p != null);
            }
        }

        //重新排序：按起始楼层号从低到高
        public void ReSortForGeoLayerNo()
        {
            // Orders groups by ascending fgeolayer of the first point of their first column. For
            // each p, every later q with a smaller key is swapped into p and the key is refreshed,
            // so later comparisons use the new occupant. Keys 5,3,1 become 3,5,1 and then 1,5,3 on
            // the first pass, and 1,3,5 on the second.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                if (ColumnTableHead.Count == 1)
                {
                    return;
                }

                TLinkedListNode<TGBContColumn> p = ColumnTableHead.First;
                do
                {
                    // A group whose first column has no points is never compared as p and never
                    // qualifies as a smaller q, so it keeps its node.
                    if (( p.Value.GBColumnHead.First.Value.PointHead != null )&&( p.Value.GBColumnHead.First.Value.PointHead.First != null )) {
                        TLinkedListNode<TGBContColumn> q;
                        TGBContColumn tGBContC;

                        short sFirstGeoLayerNo = p.Value.GBColumnHead.First.Value.PointHead.First.Value.fgeolayer;

                        q = p.Next;
                        while (q != null)
                        {
                            bool bNeedToSort = false;

                            if (( q.Value.GBColumnHead.First.Value.PointHead != null ) && ( q.Value.GBColumnHead.First.Value.PointHead.First != null ) && (sFirstGeoLayerNo > q.Value.GBColumnHead.First.Value.PointHead.First.Value.fgeolayer))
                            {
                                bNeedToSort = true;
                            }

                            if (bNeedToSort)
                            {
                                tGBContC = p.Value;
                                p.Value = q.Value;
                                q.Value = tGBContC;
                                sFirstGeoLayerNo = p.Value.GBColumnHead.First.Value.PointHead.First.Value.fgeolayer;
                            }

                            q = q.Next;
                        }
                    }
                    p = p.Next;
                } while (p != null);
            }
        }

        //不考虑标准层的排序
        public void SortGBContColumnForHeigh()
        {
            // Sorts every group by GetFirstGeoLayerNo ascending, ignoring standard layers and
            // position, with the same pairwise exchange as above. Equal keys are never swapped
            // directly, but other swaps can still reorder them: A2, B2, C1 becomes C1, B2, A2.
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                if (ColumnTableHead.Count == 1)
                {
                    return;
                }

                TLinkedListNode<TGBContColumn> p = ColumnTableHead.First;
                do
                {
                    TLinkedListNode<TGBContColumn> q = p.Next;
                    while (q != null)
                    {
                        TGBContColumn tGBContC;
                        bool bNeedToSort = false;

                        if (p.Value.GetFirstGeoLayerNo() > q.Value.GetFirstGeoLayerNo())
                        {
                            bNeedToSort = true;
                        }

                        if (bNeedToSort)
                        {
                            tGBContC = p.Value;
                            p.Value = q.Value;
                            q.Value = tGBContC;
                        }

                        q = q.Next;
                    }
                    p = p.Next;
                } while (p != null);
            }
        }

        //计某一根柱子所有支柱的交点
		public void AssignGBColCoord()
		{	
			// Loads two ordering flags from the WorkDrawCtrl section of steelize.ini into the
			// global ShowParameter. A flag changes only when the read returns nonzero and the text
			// parses as an sbyte; otherwise the previous value stays. Nothing happens at all when
			// ColWallHead is empty.
			if( ColWallHead != null && ColWallHead.First != null ) {
                System.Text.StringBuilder sb = new System.Text.StringBuilder( 10 );

				sbyte tchColNoDownToUpSort;
				if( OS.SysGSGetPrivateProfileString( "WorkDrawCtrl", "COLNODOWNTOUPSORT", null, sb, 41, "steelize.ini" ) != 0 ) {
					if( sbyte.TryParse( sb.ToString(), out tchColNoDownToUpSort ) ) {
						TGsGlobal.WStates.ShowParameter.chColNoDownToUpSort = tchColNoDownToUpSort;
					}
				}

				sbyte tchColNoLeftToRightSort;
				if( OS.SysGSGetPrivateProfileString( "WorkDrawCtrl", "COLNOLEFTTORIGHTSORT", null, sb, 41, "steelize.ini" ) != 0 ) {
					if( sbyte.TryParse( sb.ToString(), out tchColNoLeftToRightSort ) ) {
						TGsGlobal.WStates.ShowParameter.chColNoLeftToRightSort = tchColNoLeftToRightSort;
					}
				}

                if (ColumnTableHead != null && ColumnTableHead.First != null) {
                    foreach (TGBContColumn currColumn in ColumnTableHead) {
                        // m_oTempFlag is cleared on every column group before any column computes
                        // its coordinates below, so each per-column call starts from a cleared
                        // flag.
                        currColumn.m_oTempFlag = 0;
                    }
                }

				// Only OT_COLUMN elements are cast to TWColumn and asked to compute their
				// coordinates; walls are handled by AssignGBAColCoord.
				foreach( TColumnWall currColumnWall in ColWallHead ) {
					if( currColumnWall.GetGraphType() == G3DObjectType.OT_COLUMN ) {
						((TWColumn)currColumnWall).AssignGBColCoord();
					}
				}
			}
		}

        //计某一根桥墙所有支柱的交点
		public void AssignGBAColCoord()
		{
			// Mirrors AssignGBColCoord for abutment walls: it reads the two wall ordering flags,
			// clears m_oTempFlag on every support entry, and then lets each OT_ABUTMENTWALL
			// element compute its own coordinates.
			if( ColWallHead != null && ColWallHead.First != null ) {
                System.Text.StringBuilder sb = new System.Text.StringBuilder( 10 );

				sbyte tchWallNoDownToUpSort;
				if( OS.SysGSGetPrivateProfileString( "WorkDrawCtrl", "WALLNODOWNTOUPSORT", null, sb, 41, "steelize.ini" ) != 0 ) {
					if( sbyte.TryParse( sb.ToString(), out tchWallNoDownToUpSort ) ) {
						TGsGlobal.WStates.ShowParameter.chWallNoDownToUpSort = tchWallNoDownToUpSort;
					}
				}

				sbyte tchWallNoLeftToRightSort;
				if( OS.SysGSGetPrivateProfileString( "WorkDrawCtrl", "WALLNOLEFTTORIGHTSORT", null, sb, 41, "steelize.ini" ) != 0 ) {
					if( sbyte.TryParse( sb.ToString(), out tchWallNoLeftToRightSort ) ) {
						TGsGlobal.WStates.ShowParameter.chWallNoLeftToRightSort = tchWallNoLeftToRightSort;
					}
				}

                if (GBAColHead != null && GBAColHead.First != null) {
                    foreach (TGBACol currGBACol in GBAColHead) {
                        currGBACol.m_oTempFlag = 0;
                    }
                }

				foreach( TColumnWall currColumnWall in ColWallHead ) {
					if (currColumnWall.GetGraphType() == G3DObjectType.OT_ABUTMENTWALL) {
						((TWWall)currColumnWall).AssignGBAColCoord();
					}
				}
			}
		}

        /**
         * 通芯柱号暂定按墙支柱位置排号，不一定按通芯分支排号
         */
        public void SortGBACol()
        {
            // The wall ordering flags are reloaded here as well, so this sort follows the current
            // ini values even when AssignGBAColCoord has not run.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(10);

            sbyte tchWallNoDownToUpSort;
            if (OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "WALLNODOWNTOUPSORT", null, sb, 41, "steelize.ini") != 0)
            {
                if (sbyte.TryParse(sb.ToString(), out tchWallNoDownToUpSort))
                {
                    TGsGlobal.WStates.ShowParameter.chWallNoDownToUpSort = tchWallNoDownToUpSort;
                }
            }

            sbyte tchWallNoLeftToRightSort;
            if (OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "WALLNOLEFTTORIGHTSORT", null, sb, 41, "steelize.ini") != 0)
            {
                if (sbyte.TryParse(sb.ToString(), out tchWallNoLeftToRightSort))
                {
                    TGsGlobal.WStates.ShowParameter.chWallNoLeftToRightSort = tchWallNoLeftToRightSort;
                }
            }

            // A single entry returns before the numbering loop, so its number is left unchanged.
            if (GBAColHead != null && GBAColHead.First != null)
            {
                if (GBAColHead.Count == 1)
                {
                    return;
                }

                TLinkedListNode<TGBACol> p = GBAColHead.First;
                TLinkedListNode<TGBACol> q;
                TGBACol gbaCol;
                bool bNeedToSort;

                do
                {
                    q = p.Next;
                    while (q != null)
                    {
                        bNeedToSort = false;
                        // Two entries within 1.0 in Y count as one row and are ordered by X,
                        // ascending when chWallNoLeftToRightSort is 0 and descending otherwise;
                        // other pairs are ordered by Y, ascending when chWallNoDownToUpSort is 0
                        // and descending otherwise. Differences within 0.01 never swap. For p(5,
                        // 10) and q(2, 10.5) with the flag at 0, 5 exceeds 2.01, so they swap.
                        if (Math.Abs(p.Value.m_fY - q.Value.m_fY) < 1.0f)
                        {
                            if (TGsGlobal.WStates.ShowParameter.chWallNoLeftToRightSort == 0)
                            {
                                if (p.Value.m_fX > q.Value.m_fX + 1.0e-2)
                                {
                                    bNeedToSort = true;
                                }
                            }
                            else
                            {
                                if (p.Value.m_fX < q.Value.m_fX - 1.0e-2)
                                {
                                    bNeedToSort = true;
                                }
                            }
                        }
                        else
                        {
                            if (TGsGlobal.WStates.ShowParameter.chWallNoDownToUpSort == 0)
                            {
                                if (p.Value.m_fY > q.Value.m_fY + 1.0e-2)
                                {
                                    bNeedToSort = true;
                                }
                            }
                            else
                            {
                                if (p.Value.m_fY < q.Value.m_fY - 1.0e-2)
                                {
                                    bNeedToSort = true;
                                }
                            }
                        }

                        if (bNeedToSort)
                        {
                            gbaCol = p.Value;
                            p.Value = q.Value;
                            q.Value = gbaCol;
                        }

                        q = q.Next;
                    }
                    p = p.Next;
                } while (p != null);

                // With chAColNoFromSimple set to 1, a second exchange pass sorts by type
                // ascending. It overrides the positional order between types and, as a side effect
                // of other swaps, can also reorder entries of the same type.
                if (TGsGlobal.WStates.ShowParameter.chAColNoFromSimple == 1)
                {
                    if (GBAColHead != null && GBAColHead.First != null)
                    {
                        if (GBAColHead.Count == 1)
                        {
                            return;
                        }

                        p = GBAColHead.First;
                        do
                        {
                            q = p.Next;
                            while (q != null)
                            {
                                if (p.Value.type > q.Value.type)
                                {
                                    gbaCol = p.Value;
                                    p.Value = q.Value;
                                    q.Value = gbaCol;
                                }
                                q = q.Next;
                            }
                            p = p.Next;
                        } while (p != null);
                    }
                }

                //排序结束后顺次编号
                short sColNumber = 1;
                // Numbers run 1..n in the final list order and replace any earlier values.
                p = GBAColHead.First;
                do
                {
                    p.Value.number = sColNumber;
                    sColNumber ++;
                    p = p.Next;
                } while (p != null);   
            }
        }

        /// <summary>
        /// Entries with m_oAColNo 0, or every entry when chUpDownAColNo is 0, get consecutive
        /// support-line numbers after oMaxAColNo, and their m_oAColNo1 is reset to 0. With
        /// oMaxAColNo 4 and three entries to number, they receive 5, 6 and 7. Entries that already
        /// hold a number keep it when chUpDownAColNo is nonzero.
        /// </summary>
        public void SortAColBranch( short oMaxAColNo = 0 )
        {
            if ((GBAColHead != null) && (GBAColHead.First != null))
            {
                TLinkedListNode<TGBACol> p;
                p = GBAColHead.First;

                //初始化最大支柱线号
                short sTempMaxAColNo = oMaxAColNo;
                while (p != null)
                {
                    if (p.Value.m_oAColNo == (short)0 || TGsGlobal.WStates.ShowParameter.chUpDownAColNo == 0)
                    {
                        sTempMaxAColNo++;
                        p.Value.m_oAColNo = sTempMaxAColNo;
                        p.Value.m_oAColNo1 = (short)0;
                    }
                    p = p.Next;
				}

                TLinkedListNode<TGBACol> q;
                if (GBAColHead != null && GBAColHead.First != null && GBAColHead.Count != 1)
                {
                    bool bNeedToSort;
                    TGBACol gbaCol;
                    bool bFirstLoop = false;
                    p = GBAColHead.First;
                    do
                    {
                        for (q = p.Next; q != null; q = q.Next)
                        {
                            bNeedToSort = false;
                            // Keys compare by m_oAColNo first and by m_oAColNo1 only on ties, so
                            // (3, 2) against (3, 1) swaps and (2, 9) against (3, 0) does not.
                            if (p.Value.m_oAColNo > q.Value.m_oAColNo)
                            {
                                bNeedToSort = true;
                            }
                            else if (p.Value.m_oAColNo == q.Value.m_oAColNo && p.Value.m_oAColNo1 > q.Value.m_oAColNo1)
                            {
                                bNeedToSort = true;
                            }

                            if (bNeedToSort)
                            {
                                gbaCol = p.Value;
                                p.Value = q.Value;
                                q.Value = gbaCol;

                                bFirstLoop = true;
                            }
                        }

                        p = p.Next;
                    } while (p != null);
                }

                // number is the list position after sorting and is distinct from m_oAColNo; gaps
                // or duplicates in m_oAColNo still yield 1..n here.
                short sColNo = (short)0;
                p = GBAColHead.First;
                while (p != null)
                {
                    sColNo++;
                    p.Value.number = sColNo;

                    p = p.Next;
                }
            }

            // Branches are numbered 1..n in their current list order without any sorting, and this
            // runs even when the support list is empty.
            if ((GBBranchHead != null) && (GBBranchHead.First != null))
            {
                TLinkedListNode<TGBBranch> currBranch;
                short sBranchNo = (short)0;
                currBranch = GBBranchHead.First;
                while (currBranch != null)
                {
                    sBranchNo++;
                    currBranch.Value.number = sBranchNo;

                    currBranch = currBranch.Next;
                }
            }

            // Runs last, after both the support list and the branch list have been numbered.
            GetAColAndBranchNo();
        }

        public void GetAColAndBranchNo()
        {
            // Forwards to every OT_ABUTMENTWALL element; column elements are skipped.
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach (TColumnWall currColWall in ColWallHead)
                {
                    if (currColWall.GetGraphType() == G3DObjectType.OT_ABUTMENTWALL)
                    {
                        ((TWWall)currColWall).GetAColAndBranchNo();
                    }
                }
            }                      
        }

        public void SortGBContColumn()
        {
            // Only pairs in which both groups start on the current drawing window's geolayer are
            // compared, so groups on other layers never change position. Within a row, Y
            // differences below 3.0 count as the same row, a wider band than the 1.0 used for wall
            // supports; the ordering flags act as in SortGBACol.
            if (ColumnTableHead != null && ColumnTableHead.First != null) {
                if (ColumnTableHead.Count == 1)
                {
                    return;
                }

                TLinkedListNode<TGBContColumn> p = ColumnTableHead.First;
                TLinkedListNode<TGBContColumn> q;

                TGBContColumn tgbContC;

                do
                {
                    for (q = p.Next; q != null; q = q.Next)
                    {
                        bool bNeedToSort = false;

                        int nCurrLayerNo = p.Value.GetFirstGeoLayerNo();

                        // GetFirstGeoLayerNo is read from p on every comparison because earlier
                        // swaps in this loop can change p's contents.
                        if ((nCurrLayerNo == q.Value.GetFirstGeoLayerNo()) && (nCurrLayerNo == TGsGlobal.WStates.DrawWindow.geolayer))
                        {
                            if (Math.Abs(p.Value.m_fY - q.Value.m_fY) < 3.0)
                            {
                                if (TGsGlobal.WStates.ShowParameter.chColNoLeftToRightSort == 0)
                                {
                                    if (p.Value.m_fX > q.Value.m_fX + 1.0e-2)
                                    {
                                        bNeedToSort = true;
                                    }
                                }
                                else
                                {
                                    if (p.Value.m_fX < q.Value.m_fX - 1.0e-2)
                                    {
                                        bNeedToSort = true;
                                    }
                                }
                            }
                            else
                            {
                                if (TGsGlobal.WStates.ShowParameter.chColNoDownToUpSort == 0)
                                {
                                    if (p.Value.m_fY > q.Value.m_fY + 1.0e-2)
                                    {
                                        bNeedToSort = true;
                                    }
                                }
                                else
                                {
                                    if (p.Value.m_fY < q.Value.m_fY - 1.0e-2)
                                    {
                                        bNeedToSort = true;
                                    }
                                }
                            }
                        }

                        if (bNeedToSort)
                        {
                            tgbContC = p.Value;
                            p.Value = q.Value;
                            q.Value = tgbContC;
                        }
                    }
                    p = p.Next;
                } while (p != null);

                // Only groups on the current layer receive fresh TColumnNum cells numbered 1..n in
                // list order; groups on other layers keep their existing numbers.
                short sColNo = 1;
                p = ColumnTableHead.First;
                do
                {
                    int nCurrLayerNo = p.Value.GetFirstGeoLayerNo();
                    if (nCurrLayerNo == TGsGlobal.WStates.DrawWindow.geolayer)
                    {
                        if (p.Value.number != null)
                        {
                            p.Value.number = null;
                        }
                        p.Value.number = new TColumnNum(sColNo);
                        sColNo++;
                    }
                    p = p.Next;
                } while (p != null);
            }
        }

		public void SetInitColNoPos()
		{
			// Forwards to every OT_COLUMN element so each places its own column-number label.
			if( ColWallHead != null && ColWallHead.First != null ) {
				foreach( TColumnWall currColWall in ColWallHead ) {
					if( currColWall.GetGraphType() == G3DObjectType.OT_COLUMN ) {
						((TWColumn)currColWall).SetInitColNoPos();
					}
				}
			}
		}

		public void SetInitColSimNoPos()
		{
			// Forwards to every OT_COLUMN element for the placement of its simple number.
			if( ColWallHead != null && ColWallHead.First != null ) {
				foreach( TColumnWall currColWall in ColWallHead ) {
					if( currColWall.GetGraphType() == G3DObjectType.OT_COLUMN ) {
						((TWColumn)currColWall).SetInitColSimNoPos();
					}
				}
			}
		}

		//判断指定的通芯分支是否只下属一个支柱
		public bool OnlyBranch( TGBBranch bra )
        {
            // Counts how many GBBranch slots, among the first numqas of every abutment wall, hold
            // exactly this branch, and returns false as soon as a second one is found. Zero or one
            // references give true, and so do an empty wall list and a null argument, because null
            // slots are never counted.
            if( ColWallHead != null && ColWallHead.First != null ) {
			    short j;
			    short k = 0;
                foreach( TColumnWall currColWall in ColWallHead ) {
                    if( currColWall.GetGraphType() == G3DObjectType.OT_ABUTMENTWALL ) {
                        for( j = 0; j < currColWall.numqas; j++ ) {
                            if( currColWall.GBBranch[j] != null && currColWall.GBBranch[j] == bra )	{
                                k ++;
                                if( k > 1 ) {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
			
			return true;
		}

		//形成支柱区格符合规范的支柱支座的面层
		public void FormFHColumnACol()
		{
            // Each support entry of every abutment wall that exists, has not yet formed its face
            // layer and whose point (AColx[i], AColy[i]) lies on a column gets FormFHDensity1. The
            // point lookup goes through TGsGlobal.WStates.GraphGroup, not through this instance's
            // lists.
            if( ColWallHead != null && ColWallHead.First != null ) {
			    short i;
			    TWWall curWall;
                foreach( TColumnWall itColWall in ColWallHead ) {
                    if( itColWall.GetGraphType() == G3DObjectType.OT_ABUTMENTWALL ) {
				        curWall = (TWWall)itColWall;
				        for( i = 0; i < curWall.numacol; ++i ) {
					        if( curWall.GBACol[i] != null && !curWall.GBACol[i].HadFormFH() && TGsGlobal.WStates.GraphGroup.OnTheColumn( curWall.AColx[i], curWall.AColy[i] ) != null  ) {
						        curWall.GBACol[i].FormFHDensity1();
					        }
				        }
                    }
                }
            }
        }

		//寻找一个点落在哪个柱子上
		public TLinkedListNode<TColumnWall> OnTheColumn( float x, float y )
        {
            // Scans the list from the start and returns the first OT_COLUMN node whose own test
            // accepts the point, so the list order decides between overlapping columns; null means
            // no match or an empty list.
            if( ColWallHead != null && ColWallHead.First != null ) {
			    TLinkedListNode<TColumnWall> p;
			    p = ColWallHead.First;
			    while( p != null ) {
				    if( p.Value.GetGraphType() == G3DObjectType.OT_COLUMN && ((TWColumn)p.Value).OnTheColumn( x, y ) ) {
					    return p;
				    }
				    p = p.Next;
				}
			}
			
			return null;
		}

        //形成区格的面层
        public void FormFHDensity( ref short oDensityNum, ref TCoord[,] pDensityCorner, ref sbyte[] pchFHDensitys )
        {
            // A count of zero or less leaves the arrays unchanged. pDensityCorner holds four
            // corners per cell in its first index and the cell index in its second, and
            // pchFHDensitys carries one flag per cell in step with it.
            if( oDensityNum <= 0 ) {
                return;
            }

            short i, j;
            short num;
            TCoord[,] tempDensityCorner;
            TCoord[,] tempDensityCorner1;
            sbyte[] tempchFHDensitys;
            sbyte[] tempchFHDensitys1;

            short tempDensityNum = 0;
            num = oDensityNum;
            tempDensityCorner = new TCoord[4,num];
            tempDensityCorner1 = new TCoord[4,num];
            tempchFHDensitys = new sbyte[num];
            tempchFHDensitys1 = new sbyte[num];

            float ftmpx1, ftmpy1, ftmpangle;
            float r, s;
            float ftmpx, ftmpy;
            float fcrossx, fcrossy;
            float ftmpangle1, ftmpangle2;
            float ratio;

            short tempt, tempn;
            short[] geyindex;
            float[] distance;
            geyindex = new short[num];
            distance = new float[num];

            bool bFoundSingle;
            do {
                bFoundSingle = false;
                short k = 0;
                while( k < oDensityNum )	{
                    // A cell whose corners 0 and 1 coincide within 0.001 counts as degenerate, and
                    // the first such cell k seeds a merge group.
                    if( (Math.Abs( pDensityCorner[0, k].x - pDensityCorner[1, k].x ) < 1.0e-3)
                         && (Math.Abs( pDensityCorner[0, k].y - pDensityCorner[1, k].y ) < 1.0e-3) ) {
                        tempn = 1;
                        geyindex[0] = k;
                        distance[0] = 0.0f;
                        // The reference frame is the midpoint of k's corner-0-to-corner-2 diagonal
                        // together with that diagonal's direction (r, s); (s, -r) is perpendicular
                        // to it.
                        ftmpx1 = 0.5f * (pDensityCorner[0, k].x + pDensityCorner[2, k].x);
                        ftmpy1 = 0.5f * (pDensityCorner[0, k].y + pDensityCorner[2, k].y);
                        ftmpangle2 = TGsGlobal.GetAngle( pDensityCorner[0, k].x, pDensityCorner[0, k].y, pDensityCorner[2, k].x, pDensityCorner[2, k].y );
                        ftmpangle1 = ftmpangle2 * 3.1415925f / 180.0f;
                        r = (float)Math.Cos( ftmpangle1 );
                        s = (float)Math.Sin( ftmpangle1 );
                        for( j = (short)(k + 1); j < oDensityNum; j ++ ) {
                            if( ((float)Math.Abs( pDensityCorner[0, j].x - pDensityCorner[1, j].x ) < 1.0e-3)
                                 && ((float)Math.Abs( pDensityCorner[0, j].y - pDensityCorner[1, j].y ) < 1.0e-3) ) {
                                ftmpangle1 = TGsGlobal.GetAngle( pDensityCorner[0, j].x, pDensityCorner[0, j].y, pDensityCorner[2, j].x, pDensityCorner[2, j].y );
                                ftmpangle1 = (float)(Math.Abs( ftmpangle2 - ftmpangle1 ));
								// A later degenerate cell joins when its diagonal is within 5
								// degrees of k's direction or of its reverse, and when the point
								// at the returned ratio along its own 0-to-2 diagonal coincides
								// with its diagonal midpoint within 0.01.
								if( ftmpangle1 < 5.0f || (float)Math.Abs( ftmpangle1 - 360 ) < 5.0f || (float)(Math.Abs( ftmpangle1 - 180 )) < 5.0f ) {
									if( (ratio = TGsGlobal.GetRatio( pDensityCorner[0, j].x, pDensityCorner[0, j].y, pDensityCorner[2, j].x, pDensityCorner[2, j].y, ftmpx1, ftmpy1, ftmpx1 + s, ftmpy1 - r )) > -1.0e-5 ) {
										ftmpx = 0.5f * (pDensityCorner[0, j].x + pDensityCorner[2, j].x);
										ftmpy = 0.5f * (pDensityCorner[0, j].y + pDensityCorner[2, j].y);
										fcrossx = pDensityCorner[0, j].x + (pDensityCorner[2, j].x - pDensityCorner[0, j].x) * ratio;
										fcrossy = pDensityCorner[0, j].y + (pDensityCorner[2, j].y - pDensityCorner[0, j].y) * ratio;
										if( (float)Math.Abs( ftmpx - fcrossx ) < 1.0e-2 && (float)Math.Abs( ftmpy - fcrossy ) < 1.0e-2 ) {
											geyindex[tempn] = j;
											// The signed offset of j's midpoint along (s, -r) from
											// k's midpoint. With k's diagonal along +x (r 1, s 0),
											// a midpoint 2 units above gives -2.
											distance[tempn] = (ftmpx - ftmpx1) * s - (ftmpy - ftmpy1) * r;
											tempn ++;
											// For a cell near the reverse direction, corners 0 and
											// 3 and corners 1 and 2 are exchanged in the caller's
											// array before merging.
											if( (float)Math.Abs( ftmpangle1 - 180 ) < 5.0f ) {
												fcrossx = pDensityCorner[0, j].x;
												pDensityCorner[0, j].x = pDensityCorner[3, j].x;
												pDensityCorner[3, j].x = fcrossx;
												fcrossy = pDensityCorner[0, j].y;
												pDensityCorner[0, j].y = pDensityCorner[3, j].y;
												pDensityCorner[3, j].y = fcrossy;

												fcrossx = pDensityCorner[1, j].x;
												pDensityCorner[1, j].x = pDensityCorner[2, j].x;
												pDensityCorner[2, j].x = fcrossx;
												fcrossy = pDensityCorner[1, j].y;
												pDensityCorner[1, j].y = pDensityCorner[2, j].y;
												pDensityCorner[2, j].y = fcrossy;
											}
										}
									}
								}
                            }
                        }
                        // Sorts the collected cells by offset ascending, keeping geyindex in step;
                        // ftmpangle1 is reused as the swap temporary.
                        for( j = 0; j < tempn; j ++ ) {
                            for( i = (short)(j + 1); i < tempn; i ++ ) {
                                if( distance[j] > distance[i] ) {
                                    tempt = geyindex[j];
                                    geyindex[j] = geyindex[i];
                                    geyindex[i] = tempt;
                                    ftmpangle1 = distance[j];
                                    distance[j] = distance[i];
                                    distance[i] = ftmpangle1;
                                }
                            }
                        }
                        i = 0;
                        for( j = 0; j < tempn; j ++ ) {
                            // Consecutive cells whose offsets differ by at most 0.31 form one run,
                            // and each run goes to FormAFHDensity, which appends to the temporary
                            // arrays. Offsets 0, 0.3, 0.9, 1.1 give runs {0, 0.3} and {0.9, 1.1}.
                            if( j == tempn - 1 || distance[j + 1] - distance[j] > 0.31f ) {
                                FormAFHDensity( pDensityCorner, geyindex, i, j, ref tempDensityNum, ref tempDensityCorner, ref tempchFHDensitys );
                                i = (short)(j + 1);
                            }
                        }
                        num = 0;
                        // Every collected cell, k included, is removed by copying the rest forward
                        // in their original order, so the count shrinks before the next pass.
                        for( j = 0; j < oDensityNum; j ++ ) {
                            bool findit = false;
                            for( i = 0; i < tempn; i ++ ) {
                                if( j == geyindex[i] ) {
                                    findit = true;
                                    break;
                                }
                            }
                            if( !findit ) {
                                tempDensityCorner1[0,num].x = pDensityCorner[0, j].x;
                                tempDensityCorner1[0,num].y = pDensityCorner[0, j].y;
                                tempDensityCorner1[1,num].x = pDensityCorner[1, j].x;
                                tempDensityCorner1[1,num].y = pDensityCorner[1, j].y;
                                tempDensityCorner1[2,num].x = pDensityCorner[2, j].x;
                                tempDensityCorner1[2,num].y = pDensityCorner[2, j].y;
                                tempDensityCorner1[3,num].x = pDensityCorner[3, j].x;
                                tempDensityCorner1[3,num].y = pDensityCorner[3, j].y;
                                tempchFHDensitys1[num] = pchFHDensitys[j];
                                num ++;
                            }
                        }
                        for( i = 0; i < num; i ++ ) {
                            pDensityCorner[0, i] = tempDensityCorner1[0,i];
                            pDensityCorner[1, i] = tempDensityCorner1[1,i];
                            pDensityCorner[2, i] = tempDensityCorner1[2,i];
                            pDensityCorner[3, i] = tempDensityCorner1[3,i];
                            pchFHDensitys[i] = tempchFHDensitys1[i];
                        }
                        oDensityNum = num;
                        // The scan restarts from the first cell after each merge and stops only
                        // when a full pass finds no degenerate cell left.
                        bFoundSingle = true;
                        break;
                    }
                    k ++;
                }
            } while( bFoundSingle );

            // Merged cells are appended after the remaining ones, so the caller's second dimension
            // must hold oDensityNum plus tempDensityNum cells.
            for( i = 0; i < tempDensityNum; i ++ ) {
                j = (short)(oDensityNum + i);
                pDensityCorner[0, j].x = tempDensityCorner[0,i].x;
                pDensityCorner[0, j].y = tempDensityCorner[0,i].y;
                pDensityCorner[1, j].x = tempDensityCorner[1,i].x;
                pDensityCorner[1, j].y = tempDensityCorner[1,i].y;
                pDensityCorner[2, j].x = tempDensityCorner[2,i].x;
                pDensityCorner[2, j].y = tempDensityCorner[2,i].y;
                pDensityCorner[3, j].x = tempDensityCorner[3,i].x;
                pDensityCorner[3, j].y = tempDensityCorner[3,i].y;
                pchFHDensitys[j] = tempchFHDensitys[i];
            }
            oDensityNum += tempDensityNum;
            tempDensityCorner = null;
            tempDensityCorner1 = null;
            tempchFHDensitys = null;
            tempchFHDensitys1 = null;
            geyindex = null;
            distance = null;
        }
	}
}
