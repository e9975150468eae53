/*
 * Computes reinforcement areas from cell parameters and uses them, together with geometry checks,
 * to decide whether two continuous columns can be treated as matching. GetAs calls SizeToStates on
 * a cell, reads bar counts and diameters from the shared TGsGlobal.WStates.Parameter state, and
 * can scale the area by a strength ratio from GetFy. CompSteel turns two such areas into a same,
 * similar or different code. GBColumnGeo compares the non-steel cells, and CompGBContColumn
 * applies both checks to each column pair of two lists, limiting how many floors may differ within
 * the ratio. AssignColPoint merges point lists between paired columns, and
 * GetStdLayerNoFromGeoLayerNo maps a geometric layer to a standard floor.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using PrivoNiaTools;
using System;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Returns a bar area as π/4 times the sum of count times diameter squared. With oSteel
        /// above zero, the area is multiplied by fy of the bar grade divided by fy of oSteel. For
        /// example, grade 2 bars (300) against oSteel 3 (360) give rate 0.833. With oSteel at or
        /// below zero the rate stays 1 and steelfy is not used. A null cell gives 0.
        /// </summary>
        public float GetAs(TCell c, SByte chGraphType = 0, short oSteel = -1)
        {
            if (c == null) { return 0; }
            // The branches below read only the shared TGsGlobal.WStates.Parameter fields, never c
            // itself, so this call must run before any of them.
            c.SizeToStates();
            SByte diameter, number, type, diameter1, type1, number1, diameter2, type2, number2, diameter3, type3, number3, diameter4, type4, number4;
            Int32 As;
            float rate = 1;
            float steelfy = 360;
            if (oSteel>0)
            {
                steelfy = TGsGlobal.WStates.GraphGroup.GetFy(oSteel);
            }
            
            SByte diameter0;
            switch (c.GetCellType())
            {
                // When the parameter string holds the fixed marker, the result is 5000 without
                // scaling, or 0 with scaling. Otherwise the code breaks out and falls through to
                // the unknown-type result at the end.
                case (int)GraphCellType.GK2:
                    if (TGsGlobal.WStates.Parameter.MyString.str.Contains("超筋"))
                    {
                        if (oSteel > 0)
                        {
                            return 0;
                        }
                        return 5000;
                    }
                    break;
                case (int)GraphCellType.GK5:
                    diameter1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                    number1 = TGsGlobal.WStates.Parameter.PlusSteel.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.PlusSteel.type2;
                    number2 = TGsGlobal.WStates.Parameter.PlusSteel.number2;
                    // SByte operands are promoted to int, so the products cannot overflow the
                    // sbyte range. For example, 4 bars of diameter 20 give 1600, and 1600 ×
                    // 0.7853981 ≈ 1256.6.
                    As = number1 * diameter1 * diameter1 + number2 * diameter2 * diameter2;
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type1) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK42:
                    As = 0;
                    // Reads at most 10 entries and stops at the first entry whose count is zero.
                    // Later entries are ignored even if they are non-zero. Negative counts add as
                    // positive through Math.Abs.
                    for (int i = 0; i < 10; i++)
                    {
                        if (TGsGlobal.WStates.Parameter.PlusSteels.number[i] == 0)
                        {
                            break;
                        }
                        As += Math.Abs(TGsGlobal.WStates.Parameter.PlusSteels.number[i]) *
                            TGsGlobal.WStates.Parameter.PlusSteels.diameter[i] *
                            TGsGlobal.WStates.Parameter.PlusSteels.diameter[i];
                    }
                    if (oSteel > 0)
                    {
                        // Only the grade of the first entry sets the scaling, even when later
                        // entries use another grade.
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(TGsGlobal.WStates.Parameter.PlusSteels.type[0]) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK8:
                    diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type = TGsGlobal.WStates.Parameter.Steel.type;
                    number = TGsGlobal.WStates.Parameter.Steel.number;
                    As = (int)((Math.Abs(number) * diameter * diameter));
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK9:
                    // diameter0 is an extra bar diameter that is added only when the count is
                    // negative and chWallHornToDensity is 1. In that case the absolute value of
                    // the stored count is used as that diameter, and the count itself becomes 1.
                    diameter0 = 0;
                    diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    type = TGsGlobal.WStates.Parameter.Density.type;
                    if (TGsGlobal.WStates.Parameter.Density.number >= 0)
                    {
                        number = TGsGlobal.WStates.Parameter.Density.number;
                    }
                    else
                    {
                        if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1)
                        {
                            diameter0 = Math.Abs(TGsGlobal.WStates.Parameter.Density.number);
                        }
                        number = 1;
                    }
                    if (TGsGlobal.WStates.Parameter.Density.interval > 0)
                    {
                        // With bDensityAsForNum set and more than one bar, the area is count
                        // based. Otherwise it is bars per 1000 units of length at the given
                        // interval, using integer division. For example, diameter 10 at interval
                        // 200 gives 1000×100/200 = 500, and 500 × π/4 ≈ 392.7.
                        if (number > 1 && TGsGlobal.WStates.bDensityAsForNum)
                        {
                            As = number * diameter * diameter;
                            As += number * diameter0 * diameter0;
                        }
                        else
                        {
                            As = 1000 * diameter * diameter / TGsGlobal.WStates.Parameter.Density.interval;
                            As += 1000 * diameter0 * diameter0 / TGsGlobal.WStates.Parameter.Density.interval;
                        }
                    }
                    else
                    {
                        // A zero or negative interval gives zero area, which also prevents a
                        // division by zero.
                        As = 0;
                    }
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type) / steelfy;
                    }
                    // A diameter of 6 may be counted as 6.5 for the drawing type chosen by
                    // chGraphType (1 to 4), when the matching flag is set. 42.25/36 is 6.5² over
                    // 6². The scaled value is truncated to an integer.
                    if (diameter == 6)
                    {
                        if ((chGraphType == 1 && TGsGlobal.WStates.WorkDrawCtrl.chWallI6As65 == 1) ||
                                (chGraphType == 2 && TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1) ||
                                (chGraphType == 3 && TGsGlobal.WStates.WorkDrawCtrl.chBeamI6As65 == 1) ||
                                (chGraphType == 4 && TGsGlobal.WStates.WorkDrawCtrl.chSlabI6As65 == 1))
                        {
                            As = (int)(As * 42.25f / 36.0f);
                        }
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK16:
                    diameter1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    number1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    number2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    number = TGsGlobal.WStates.Parameter.TwoRowSteel.number;
                    // The group counts are used as stored, with no Math.Abs, and the scaling uses
                    // only type1.
                    As = number1 * diameter1 * diameter1 + number2 * diameter2 * diameter2;
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type1) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK30:
                    diameter1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                    number1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                    number2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    diameter3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                    type3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                    number3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    number = TGsGlobal.WStates.Parameter.PlusTwoRow.number;
                    // Sums three bar groups. As in the other grouped cases, only type1 sets the
                    // strength ratio.
                    As = number1 * diameter1 * diameter1 +
                        number2 * diameter2 * diameter2 +
                        number3 * diameter3 * diameter3;
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type1) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK32:
                    diameter1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    number1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    number2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    diameter3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    type3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    number3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    diameter4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                    type4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    number4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    number = TGsGlobal.WStates.Parameter.PlusThreeRow.number;
                    // Sums four bar groups. The strength ratio again comes only from type1.
                    As = number1 * diameter1 * diameter1 +
                        number2 * diameter2 * diameter2 +
                        number3 * diameter3 * diameter3 + 
                        number4 * diameter4 * diameter4;
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type1) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK17:
                    diameter1 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.UpDownSteel.type1;
                    number1 = TGsGlobal.WStates.Parameter.UpDownSteel.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.UpDownSteel.type2;
                    number2 = TGsGlobal.WStates.Parameter.UpDownSteel.number2;
                    As = number1 * diameter1 * diameter1 + number2 * diameter2 * diameter2;
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type1) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                case (int)GraphCellType.GK19:
                    diameter = TGsGlobal.WStates.Parameter.RowSteel.diameter;
                    type = TGsGlobal.WStates.Parameter.RowSteel.type;
                    number = TGsGlobal.WStates.Parameter.RowSteel.number;
                    // The row count multiplies the per-row area. For example, 2 rows of 3 bars at
                    // diameter 25 give 2×3×625 = 3750.
                    As = TGsGlobal.WStates.Parameter.RowSteel.row * number * diameter * diameter;
                    if (oSteel > 0)
                    {
                        rate = TGsGlobal.WStates.GraphGroup.GetFy(type) / steelfy;
                    }
                    return 0.7853981f * As * rate;
                default:
                    break;
            }
            // Cell types not handled above give 0 when scaling and -1 otherwise. CompSteel treats
            // any result of 0.0001 or less as having no area.
            if (oSteel > 0)
            {
                return 0;
            }
            return -1.0F;
        }

        /// <summary>
        /// Maps a grade code to a strength. Codes 1 or below give 270, 2 gives 300, 3 and 4 give
        /// 360, and 5 gives 435. Any larger code is taken as the strength itself, raised to a floor
        /// of 100, so code 60 becomes 100 and code 400 stays 400.
        /// </summary>
        public float GetFy(short oSteel)
        {
            float fy;
            if (oSteel < 1.5) { fy = 270; }
            else if (oSteel < 2.5) { fy = 300; }
            else if (oSteel < 3.5) { fy = 360; }
            else if (oSteel < 4.5) { fy = 360; }
            else if (oSteel < 5.5) { fy = 435; }
            else { fy = oSteel; }
            if (fy < 100) { fy = 100; }
            return fy;
        }

        /// <summary>
        /// Returns true only when some picked entry of column type in ColWallHead refers to one of
        /// the columns held in pGBContColumn.
        /// </summary>
        public bool HaveColPickedForGBContColumn(TGBContColumn pGBContColumn)
        {
            //如果柱没有构件返回假
            if (pGBContColumn.GBColumnHead == null || pGBContColumn.GBColumnHead.First == null)
            {
                return false;
            }

            //遍历柱墙，检测有无拾取柱，如没有柱构件返回假
            foreach (var c in ColWallHead)
            {
                if (c.GetGraphType() == (int)MyColWallGraphType.TColGraph && c.picked)
                {
                    foreach (var g in pGBContColumn.GBColumnHead)
                    {
                        // The object casts force a reference comparison, so an entry matches only
                        // when it points to the very same column instance.
                        if ((object)g == (object)c.GBColumn)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// geostdfloor[i-1] is the highest geometric layer of standard floor i, and floor i starts
        /// one above the previous bound. For example, with bounds {3, 7}, layer 5 gives fl=4 and
        /// fh=7 and returns 2. The result is 1-based, or -1 when no floor covers the layer.
        /// </summary>
        public short GetStdLayerNoFromGeoLayerNo(short oGeoLayerNo)
        {
            for (short i = 1; i <= TGsGlobal.WStates.GeneralInform.StdFloor.number; i++)
            {
                short fl;
                if (i == 1)
                {
                    fl = 1;
                }
                else
                {
                    fl = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[i - 2] + 1);
                }
                short fh = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[i - 1];
                if (oGeoLayerNo >= fl && oGeoLayerNo <= fh)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Walks both column lists in step for cc1's count, so cc2 must be non-null and hold at
        /// least as many columns as cc1.
        /// </summary>
        private void AssignColPoint(TGBContColumn cc1, TGBContColumn cc2)
        {
            //如果不包含柱构件直接返回
            if (cc1.GBColumnHead == null || cc1.GBColumnHead.First == null)
            {
                return;
            }
            //将source的柱点集中合并添加到destination对应构建
            short j;
            TLinkedListNode<TGBColumn> c1 = cc1.GBColumnHead.First;
            TLinkedListNode<TGBColumn> c2 = cc2.GBColumnHead.First;
            for (j = 0; j < cc1.GBColumnHead.Count; j++)
            {
                // When both columns have points, cc2's points are appended to cc1's list and cc2's
                // list is emptied.
                if (c2.Value.PointHead != null && c2.Value.PointHead.First != null &&
                        c1.Value.PointHead != null && c1.Value.PointHead.First != null)
                {
                    foreach (var x in c2.Value.PointHead)
                    {
                        c1.Value.PointHead.AddLast(x);
                    }
                    c2.Value.PointHead.Clear();
                }
                else if (c2.Value.PointHead != null && c2.Value.PointHead.First != null)
                {
                    // When only cc2's column has points, cc1 takes over that list. cc2 then
                    // receives a fresh empty list so the two columns do not share one list.
                    c1.Value.PointHead = c2.Value.PointHead;
                    c2.Value.PointHead = new TLinkedList<TColPoint>();
                }
                // Runs for every pair, whether or not any points moved.
                ChangeGBColumn(c2.Value, c1.Value);
                c1 = c1.Next;
                c2 = c2.Next;
            }
        }

        /// <summary>
        /// Returns true when two continuous columns match. Both lists must be null, both empty, or
        /// have equal counts. Each column pair must pass GBColumnGeo, and the steel cells must not
        /// differ outright. For each steel cell index, the floors where steel is only within the
        /// ratio are counted, and that count may not exceed aa.
        /// </summary>
        public bool CompGBContColumn(TGBContColumn cc1, TGBContColumn cc2, short aa)
        {
            if (cc1.GBColumnHead == null && cc2.GBColumnHead == null)
            {
                return true;
            }
            if (cc1.GBColumnHead == null)
            {
                return false;
            }
            if (cc2.GBColumnHead == null)
            {
                return false;
            }
            if (cc1.GBColumnHead.First == null && cc2.GBColumnHead.First == null)
            {
                return true;
            }
            if (cc1.GBColumnHead.First == null)
            {
                return false;
            }
            if (cc2.GBColumnHead.First == null)
            {
                return false;
            }
            if (cc1.GBColumnHead.Count != cc2.GBColumnHead.Count)
            {
                return false;
            }
            short i, j, k;
            TLinkedListNode<TGBColumn> c1 = cc1.GBColumnHead.First;
            TLinkedListNode<TGBColumn> c2 = cc2.GBColumnHead.First;
            for (i = 0; i < cc1.GBColumnHead.Count; i++)
            {
                if (!GBColumnGeo(c1.Value, c2.Value, true))
                {
                    return false;
                }
                c1 = c1.Next;
                c2 = c2.Next;
            }
            short nums;
            SByte nCompSteel;
            // Checks steel cell indices 8 to 18 except 13, 14 and 17, which leaves eight indices.
            // The count k restarts at zero for each index.
            for (j = 8; j < 19; j++)
            {
                if (j == 13 || j == 14 || j == 17)
                {
                    continue;
                }
                k = 0;
                c1 = cc1.GBColumnHead.First;
                c2 = cc2.GBColumnHead.First;
                for (i = 0; i < cc1.GBColumnHead.Count; i++)
                {
                    //相同type和diameter检测相同或不相同
                    //检测类似的节点数并报层数
                    nCompSteel = CompSteel(c1.Value.Cell[j], c2.Value.Cell[j]);
                    if (nCompSteel == 1)
                    {
                        // When cell 0 is a layer-range cell, a similar result counts every layer
                        // in that range. For example, layers 3 to 5 add 3, which already exceeds
                        // an aa of 2.
                        if (c1.Value.Cell[0] != null && c1.Value.Cell[0].GetCellType() == (int)GraphCellType.GK12)
                        {
                            c1.Value.Cell[0].SizeToStates();
                            nums = (short)(TGsGlobal.WStates.Parameter.Layers.highlayer - TGsGlobal.WStates.Parameter.Layers.lowlayer + 1);
                        }
                        else
                        {
                            nums = (short)1;
                        }

                        k += nums;
                        if (k > aa)
                        {
                            return false;
                        }
                    }
                    else if (nCompSteel == 2)
                    {
                        // A code of 2 from CompSteel means the steel differs beyond the ratio, or
                        // a cell is missing on one side, and that rejects the match at once.
                        return false;
                    }
                    c1 = c1.Next;
                    c2 = c2.Next;
                }
            }
            return true;
        }

        /// <summary>
        /// With flag set, comparison starts at cell 0; otherwise it starts at cell 1. Cells 1 to 7
        /// are also compared, except cell 3 always, cell 1 unless heighshow is 1, and cell 2 unless
        /// chColTable is 2.
        /// </summary>
        public bool GBColumnGeo(TGBColumn c1, TGBColumn c2, bool flag = true)
        {
            short k;
            short total = 24;
            short l;

            if (flag)
            {
                l = 1;
            }
            else
            {
                l = 2;
            }
            for (k = l; k < 9; k++)
            {
                if (k == 4) { continue; }
                //不用检测这两个编号
                if (TGsGlobal.WStates.heighshow != 1)
                {
                    if (k == 2) { continue; }
                }
                if (TGsGlobal.WStates.ShowParameter.chColTable != 2)
                {
                    if (k == 3) { continue; }
                }
                if (!CompCell(c1.Cell[k - 1], c2.Cell[k - 1], false))
                {
                    return false;
                }
            }

            // In table mode 2, cell 22 must be a GK6 cell on both columns, or be null on both. The
            // squared offset lengths ex²+ey² must then agree within 0.0001.
            if (TGsGlobal.WStates.ShowParameter.chColTable == 2)
            {
                if (c1.Cell[total - 2] == null && c2.Cell[total - 2] == null)
                {
                    return true;
                }
                if (c1.Cell[total - 2] == null)
                {
                    return false;
                }
                if (c2.Cell[total - 2] == null)
                {
                    return false;
                }
                if (c1.Cell[total - 2].GetCellType() != (int)GraphCellType.GK6 ||
                    c2.Cell[total - 2].GetCellType() != (int)GraphCellType.GK6)
                {
                    return false;
                }

                // Each SizeToStates call replaces the shared Diff values, so c1's offsets must be
                // read before c2's call. Because only the squared length is compared, offsets of
                // (3, 4) and (4, 3) both give 25 and count as equal.
                c1.Cell[total - 2].SizeToStates();
                float oExSquare = TGsGlobal.WStates.Parameter.Diff.ex;
                float oEySquare = TGsGlobal.WStates.Parameter.Diff.ey;
                float area = oExSquare * oExSquare + oEySquare * oEySquare;

                c2.Cell[total - 2].SizeToStates();
                float onSquare = TGsGlobal.WStates.Parameter.Diff.ex;
                oEySquare = TGsGlobal.WStates.Parameter.Diff.ey;
                float area1 = onSquare * onSquare + oEySquare * oEySquare;
                if (Math.Abs(area - area1) > 0.0001)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 when both cells are null, CompCell finds them equal, or their areas differ by
        /// less than 0.01. Returns 1 when the difference divided by the larger area is within
        /// GBRatio.ratio. Returns 2 otherwise, including when only one cell is null.
        /// </summary>
        public SByte CompSteel(TCell c1, TCell c2)
        {
            float As1;
            float As2;
            if (c1 == null && c2 == null)
            {
                return 0;
            }
            if (c1 == null)
            {
                return 2;
            }
            if (c2 == null)
            {
                return 2;
            }
            if (CompCell(c1, c2, false))
            {
                return 0;
            }
            // Forces per-length density areas for the comparison. The saved flag is restored
            // before each return that follows.
            bool temp = TGsGlobal.WStates.bDensityAsForNum;
            TGsGlobal.WStates.bDensityAsForNum = false;
            // GetAs is called with oSteel -1, so raw unscaled areas are compared. If either area
            // is 0.0001 or less, the result is 2.
            if ((As1 = GetAs(c1, 0, -1)) > 0.0001)
            {
                if ((As2 = GetAs(c2, 0, -1)) > 0.0001)
                {
                    TGsGlobal.WStates.bDensityAsForNum = temp;
                    if (Math.Abs(As1 - As2) < 0.01)
                        return 0;
                    float As = As1;
                    if (As2 > As1)
                        As = As2;
                    // For example, areas 1000 and 1100 give 100/1100 ≈ 0.091. With a ratio of 0.1
                    // that returns 1, and with a ratio of 0.05 it returns 2.
                    if (Math.Abs(As1 - As2) / As <=
                                        TGsGlobal.WStates.GBRatio.ratio)
                    {
                        return 1;
                    }
                    return 2;
                }
            }
            TGsGlobal.WStates.bDensityAsForNum = temp;
            return 2;
        }
    }
}
