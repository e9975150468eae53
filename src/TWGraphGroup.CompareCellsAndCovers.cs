/*
 * Compares drawing cells and column tables for equality, and looks up concrete cover, steel levels
 * and floor indexes from the global state in TGsGlobal.WStates. Cell comparison runs through a
 * shared parameter block. After a cell's SizeToStates call, fields are read out of
 * TGsGlobal.WStates.Parameter and copied into locals. The second cell's SizeToStates call follows,
 * and the same fields are read again and compared. CompGBColumn builds on CompCell: it walks a
 * chosen subset of a column's cells, then compares derived values using relative tolerances from
 * the global GBRatio settings. The cover getters map the current standard layer to a floor number
 * and then, through per-floor tables, to a concrete class; the remaining methods scan the group's
 * slab, beam and graph lists.
 */
namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Returns true when two cells hold matching parameters and false otherwise; two nulls
        /// count as equal, one null as unequal. bSign tightens two checks: for type 5 the sign of
        /// number2 must match, and for type 9 the number field is compared at all. Most branches
        /// read the first cell's values from TGsGlobal.WStates.Parameter before the second cell is
        /// loaded, so the order of reads and SizeToStates calls inside each case must be kept.
        /// </summary>
        public bool CompCell(TCell c1, TCell c2, bool bSign = false)
        {
            if (c1 == null && c2 == null)
            {
                return true;
            }

            if (c1 == null)
            {
                return false;
            }

            if (c2 == null)
            {
                return false;
            }

            // Shared locals reused by the cross-type branch and by several switch cases; each case
            // assigns the ones it uses before reading them.
            sbyte diameter1, type1, number1, diameter2, type2, number2, diameter3, type3, number3;
            sbyte number, type, chNum1, chNum2, chNum3;
            // Types 16 and 30 are accepted against each other in either order, so a TwoRowSteel
            // cell can equal a PlusTwoRow cell.
            if ((c1.GetCellType() == 16 && c2.GetCellType() == 30)
                || (c1.GetCellType() == 30 && c2.GetCellType() == 16))
            {
                // Unlike the same-type cases, this branch does not set one cell's values aside
                // first; it loads both cells, then reads PlusTwoRow and TwoRowSteel and compares
                // those two blocks with each other.
                c1.SizeToStates();
                c2.SizeToStates();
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
                chNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1;
                chNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2;
                chNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3;
                // Only a PlusTwoRow reading with no third row can equal a TwoRowSteel one; the
                // check covers the diameter, type and count of two rows plus the first two chNum
                // values. When number3 is non-zero, control falls out of this block to the type
                // check below, which returns false because 16 and 30 differ.
                if (number3 == 0)
                {
                    if (diameter1 != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
                    {
                        return false;
                    }

                    if (type1 != TGsGlobal.WStates.Parameter.TwoRowSteel.type1)
                    {
                        return false;
                    }

                    if (number1 != TGsGlobal.WStates.Parameter.TwoRowSteel.number1)
                    {
                        return false;
                    }

                    if (diameter2 != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
                    {
                        return false;
                    }

                    if (type2 != TGsGlobal.WStates.Parameter.TwoRowSteel.type2)
                    {
                        return false;
                    }

                    if (number2 != TGsGlobal.WStates.Parameter.TwoRowSteel.number2)
                    {
                        return false;
                    }

                    if (chNum1 != TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1)
                    {
                        return false;
                    }

                    if (chNum2 != TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2)
                    {
                        return false;
                    }

                    return true;
                }
            }

            // Types 14 and 23 form a second cross-type pair. After both cells are loaded, the
            // SecondNum number is compared with the WSecondNum number, and no layer fields are
            // checked in this branch.
            if ((c1.GetCellType() == 14 && c2.GetCellType() == 23)
                || (c1.GetCellType() == 23 && c2.GetCellType() == 14))
            {
                c1.SizeToStates();
                c2.SizeToStates();
                short number4 = TGsGlobal.WStates.Parameter.SecondNum.number;
                c2.SizeToStates();
                if (number4 != TGsGlobal.WStates.Parameter.WSecondNum.number)
                {
                    return false;
                }

                return true;
            }

            // Types 3 and 22 form the third cross-type pair. Only the MajorNum number is compared
            // with the WMajorNum number, so the lowlayer and highlayer that type 3 carries play no
            // part in this match.
            if ((c1.GetCellType() == 3 && c2.GetCellType() == 22)
                || (c1.GetCellType() == 22 && c2.GetCellType() == 3))
            {
                c1.SizeToStates();
                c2.SizeToStates();
                short number5 = TGsGlobal.WStates.Parameter.MajorNum.number;
                if (number5 != TGsGlobal.WStates.Parameter.WMajorNum.number)
                {
                    return false;
                }

                return true;
            }

            // Any other pair of different types is unequal; a 16/30 pair whose number3 is non-zero
            // also ends here.
            if (c1.GetCellType() != c2.GetCellType()) // 类型不一样
            {
                return false;
            }


            // From here both cells share one type. The first cell is loaded once for every case,
            // and each case copies what it needs into locals before loading the second cell; case
            // 42 is the exception, reading the cell objects directly.
            c1.SizeToStates();
            short number6;
            short lowlayer;
            short highlayer;
            short interval;
            TPlusSteels ps;
            TPlusSteels ps1;
            string str;
            sbyte cellType = c1.GetCellType();
            switch (cellType)
            {
                // Integer cells match within a tolerance of GBRatio.gbint. With gbint 2, values 10
                // and 12 match because the difference 2 is not greater than 2, while 10 and 13 do
                // not. CompGBColumn sets gbint to 0 for some cells to force exact matching here.
                case 1:
                    number6 = TGsGlobal.WStates.Parameter.Integer.i;
                    c2.SizeToStates();
                    // The subtraction of two shorts is done in int, so the difference cannot wrap
                    // before Abs; values 5 and -3 give 8.
                    if (System.Math.Abs(number6 - TGsGlobal.WStates.Parameter.Integer.i)
                        > TGsGlobal.WStates.GBRatio.gbint)
                    {
                        return false;
                    }

                    break;
                // String cells must match exactly; the C# string inequality operator compares
                // ordinally and is case-sensitive.
                case 2:
                    str = TGsGlobal.WStates.Parameter.MyString.str;
                    c2.SizeToStates();
                    if (str != TGsGlobal.WStates.Parameter.MyString.str)
                    {
                        return false;
                    }

                    break;
                // Same-type type 3 cells compare the number and both layer bounds, which is
                // stricter than the 3/22 pair above.
                case 3:
                    number6 = TGsGlobal.WStates.Parameter.MajorNum.number;
                    lowlayer = TGsGlobal.WStates.Parameter.MajorNum.lowlayer;
                    highlayer = TGsGlobal.WStates.Parameter.MajorNum.highlayer;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.MajorNum.number)
                    {
                        return false;
                    }

                    if (lowlayer != TGsGlobal.WStates.Parameter.MajorNum.lowlayer)
                    {
                        return false;
                    }

                    if (highlayer != TGsGlobal.WStates.Parameter.MajorNum.highlayer)
                    {
                        return false;
                    }

                    break;
                // Cases 20 and 22 each compare a single number from their own parameter block.
                case 20:
                    number6 = TGsGlobal.WStates.Parameter.JKMajorNum.number;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.JKMajorNum.number)
                    {
                        return false;
                    }

                    break;
                case 22:
                    number6 = TGsGlobal.WStates.Parameter.WMajorNum.number;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.WMajorNum.number)
                    {
                        return false;
                    }

                    break;
                // Branch numbers are held as strings and compared exactly.
                case 4:
                    string branchNum = TGsGlobal.WStates.Parameter.BranchNum.number;
                    c2.SizeToStates();
                    if (branchNum != TGsGlobal.WStates.Parameter.BranchNum.number)
                    {
                        return false;
                    }

                    break;
                // Type 5 compares two rows of steel plus two chNum values. number2 is compared by
                // absolute value unless bSign is set, so -4 and 4 match when bSign is false but
                // not when it is true; number1 is compared with its sign in both modes.
                case 5:
                    diameter1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                    number1 = TGsGlobal.WStates.Parameter.PlusSteel.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.PlusSteel.type2;
                    number2 = TGsGlobal.WStates.Parameter.PlusSteel.number2;
                    chNum1 = TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1;
                    chNum2 = TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2;
                    c2.SizeToStates();
                    if (diameter1 != TGsGlobal.WStates.Parameter.PlusSteel.diameter1)
                    {
                        return false;
                    }

                    if (type1 != TGsGlobal.WStates.Parameter.PlusSteel.type1)
                    {
                        return false;
                    }

                    if (number1 != TGsGlobal.WStates.Parameter.PlusSteel.number1)
                    {
                        return false;
                    }

                    if (diameter2 != TGsGlobal.WStates.Parameter.PlusSteel.diameter2)
                    {
                        return false;
                    }

                    if (type2 != TGsGlobal.WStates.Parameter.PlusSteel.type2)
                    {
                        return false;
                    }

                    if (bSign)
                    {
                        if (number2 != TGsGlobal.WStates.Parameter.PlusSteel.number2)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (System.Math.Abs(number2)
                            != System.Math.Abs(TGsGlobal.WStates.Parameter.PlusSteel.number2))
                        {
                            return false;
                        }
                    }

                    if (chNum1 != TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1)
                    {
                        return false;
                    }

                    if (chNum2 != TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2)
                    {
                        return false;
                    }

                    break;
                // Type 42 is compared field by field on the cells themselves, over up to 10
                // entries and without SizeToStates. Entries must agree on number, type, diameter
                // and chNum.
                case 42:
                    ps = (TPlusSteels)(object)c1;
                    ps1 = (TPlusSteels)(object)c2;
                    for (int i = 0; i < 10; i++)
                    {
                        // The scan stops at the first index where both numbers are 0, so later
                        // entries are ignored. If only one side has 0 at an index, the number
                        // check below returns false.
                        if (ps.number[i] == 0 && ps1.number[i] == 0)
                        {
                            break;
                        }

                        if (ps.number[i] != ps1.number[i])
                        {
                            return false;
                        }

                        if (ps.type[i] != ps1.type[i])
                        {
                            return false;
                        }

                        if (ps.diameter[i] != ps1.diameter[i])
                        {
                            return false;
                        }

                        if (ps.m_chNum[i] != ps1.m_chNum[i])
                        {
                            return false;
                        }
                    }

                    break;
                // Section cells compare width b and height h exactly.
                case 7:
                    short sectB = TGsGlobal.WStates.Parameter.WSect.b;
                    short sectH = TGsGlobal.WStates.Parameter.WSect.h;
                    c2.SizeToStates();
                    if (sectB != TGsGlobal.WStates.Parameter.WSect.b)
                    {
                        return false;
                    }

                    if (sectH != TGsGlobal.WStates.Parameter.WSect.h)
                    {
                        return false;
                    }

                    break;
                // Single steel cells compare diameter, type, number and chNum.
                case 8:
                    sbyte diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type = TGsGlobal.WStates.Parameter.Steel.type;
                    number = TGsGlobal.WStates.Parameter.Steel.number;
                    sbyte chNum = TGsGlobal.WStates.Parameter.Steel.m_chNum;
                    c2.SizeToStates();
                    if (diameter != TGsGlobal.WStates.Parameter.Steel.diameter)
                    {
                        return false;
                    }

                    if (type != TGsGlobal.WStates.Parameter.Steel.type)
                    {
                        return false;
                    }

                    if (number != TGsGlobal.WStates.Parameter.Steel.number)
                    {
                        return false;
                    }

                    if (chNum != TGsGlobal.WStates.Parameter.Steel.m_chNum)
                    {
                        return false;
                    }

                    break;
                // Density cells compare diameter, type and interval in every mode. The number is
                // checked only when bSign is true, so by default two densities that differ only in
                // number still match.
                case 9:
                    sbyte densityDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    type = TGsGlobal.WStates.Parameter.Density.type;
                    number = TGsGlobal.WStates.Parameter.Density.number;
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                    c2.SizeToStates();
                    if (densityDiameter != TGsGlobal.WStates.Parameter.Density.diameter)
                    {
                        return false;
                    }

                    if (type != TGsGlobal.WStates.Parameter.Density.type)
                    {
                        return false;
                    }

                    if (bSign)
                    {
                        if (number != TGsGlobal.WStates.Parameter.Density.number)
                        {
                            return false;
                        }
                    }

                    if (interval != TGsGlobal.WStates.Parameter.Density.interval)
                    {
                        return false;
                    }

                    break;
                // Concrete grade cells compare their level.
                case 10:
                    sbyte level = TGsGlobal.WStates.Parameter.ConcreteLevel.level;
                    c2.SizeToStates();
                    if (level != TGsGlobal.WStates.Parameter.ConcreteLevel.level)
                    {
                        return false;
                    }

                    break;
                // Cases 11, 13, 21, 23 and 40 each compare one value from their own block; case 13
                // keeps a diameter in the short local number6.
                case 11:
                    number6 = TGsGlobal.WStates.Parameter.ColumnNum.number;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.ColumnNum.number)
                    {
                        return false;
                    }

                    break;
                // Layer range cells compare the low and high layer.
                case 12:
                    lowlayer = TGsGlobal.WStates.Parameter.Layers.lowlayer;
                    highlayer = TGsGlobal.WStates.Parameter.Layers.highlayer;
                    c2.SizeToStates();
                    if (lowlayer != TGsGlobal.WStates.Parameter.Layers.lowlayer)
                    {
                        return false;
                    }

                    if (highlayer != TGsGlobal.WStates.Parameter.Layers.highlayer)
                    {
                        return false;
                    }

                    break;
                case 13:
                    number6 = TGsGlobal.WStates.Parameter.Diameter.diameter;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.Diameter.diameter)
                    {
                        return false;
                    }

                    break;
                // Type 14 compares both layer bounds and the number, whereas the 14/23 pair above
                // compares the number alone.
                case 14:
                    lowlayer = TGsGlobal.WStates.Parameter.SecondNum.lowlayer;
                    highlayer = TGsGlobal.WStates.Parameter.SecondNum.highlayer;
                    number6 = TGsGlobal.WStates.Parameter.SecondNum.number;
                    c2.SizeToStates();
                    if (lowlayer != TGsGlobal.WStates.Parameter.SecondNum.lowlayer)
                    {
                        return false;
                    }

                    if (highlayer != TGsGlobal.WStates.Parameter.SecondNum.highlayer)
                    {
                        return false;
                    }

                    if (number6 != TGsGlobal.WStates.Parameter.SecondNum.number)
                    {
                        return false;
                    }

                    break;
                case 21:
                    number6 = TGsGlobal.WStates.Parameter.JKSecondNum.number;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.JKSecondNum.number)
                    {
                        return false;
                    }

                    break;
                case 23:
                    number6 = TGsGlobal.WStates.Parameter.WSecondNum.number;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.WSecondNum.number)
                    {
                        return false;
                    }

                    break;
                // Heights are floats, so they match within 0.001: 3.0 and 3.0005 match, while 3.0
                // and 3.002 do not.
                case 15:
                    float heigh = TGsGlobal.WStates.Parameter.Heigh.heigh;
                    c2.SizeToStates();
                    if (System.Math.Abs(heigh - TGsGlobal.WStates.Parameter.Heigh.heigh) > 0.001)
                    {
                        return false;
                    }

                    break;
                // Type 16 compares both rows, the overall number and the first two chNum values;
                // nine values in all must match.
                case 16:
                    diameter1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    number1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    number2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    number = TGsGlobal.WStates.Parameter.TwoRowSteel.number;
                    chNum1 = TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1;
                    chNum2 = TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2;
                    c2.SizeToStates();
                    if (diameter1 != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
                    {
                        return false;
                    }

                    if (type1 != TGsGlobal.WStates.Parameter.TwoRowSteel.type1)
                    {
                        return false;
                    }

                    if (number1 != TGsGlobal.WStates.Parameter.TwoRowSteel.number1)
                    {
                        return false;
                    }

                    if (diameter2 != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
                    {
                        return false;
                    }

                    if (type2 != TGsGlobal.WStates.Parameter.TwoRowSteel.type2)
                    {
                        return false;
                    }

                    if (number2 != TGsGlobal.WStates.Parameter.TwoRowSteel.number2)
                    {
                        return false;
                    }

                    if (number != TGsGlobal.WStates.Parameter.TwoRowSteel.number)
                    {
                        return false;
                    }

                    if (chNum1 != TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1)
                    {
                        return false;
                    }

                    if (chNum2 != TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2)
                    {
                        return false;
                    }

                    break;
                // Type 30 adds a third row and a third chNum to the type 16 fields, so thirteen
                // values in all must match.
                case 30:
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
                    chNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1;
                    chNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2;
                    chNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3;
                    c2.SizeToStates();
                    if (diameter1 != TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1)
                    {
                        return false;
                    }

                    if (type1 != TGsGlobal.WStates.Parameter.PlusTwoRow.type1)
                    {
                        return false;
                    }

                    if (number1 != TGsGlobal.WStates.Parameter.PlusTwoRow.number1)
                    {
                        return false;
                    }

                    if (diameter2 != TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2)
                    {
                        return false;
                    }

                    if (type2 != TGsGlobal.WStates.Parameter.PlusTwoRow.type2)
                    {
                        return false;
                    }

                    if (number2 != TGsGlobal.WStates.Parameter.PlusTwoRow.number2)
                    {
                        return false;
                    }

                    if (diameter3 != TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3)
                    {
                        return false;
                    }

                    if (type3 != TGsGlobal.WStates.Parameter.PlusTwoRow.type3)
                    {
                        return false;
                    }

                    if (number3 != TGsGlobal.WStates.Parameter.PlusTwoRow.number3)
                    {
                        return false;
                    }

                    if (number != TGsGlobal.WStates.Parameter.PlusTwoRow.number)
                    {
                        return false;
                    }

                    if (chNum1 != TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1)
                    {
                        return false;
                    }

                    if (chNum2 != TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2)
                    {
                        return false;
                    }

                    if (chNum3 != TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3)
                    {
                        return false;
                    }

                    break;
                // Type 32 checks four rows, the number and four chNum values, seventeen values in
                // all, returning false at the first one that differs.
                case 32:
                    diameter1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                    number1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                    number2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    diameter3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                    type3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                    number3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    sbyte diameter4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                    sbyte type4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                    sbyte number4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    number = TGsGlobal.WStates.Parameter.PlusThreeRow.number;
                    chNum1 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1;
                    chNum2 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2;
                    chNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3;
                    sbyte chNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4;
                    c2.SizeToStates();
                    if (diameter1 != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1)
                    {
                        return false;
                    }

                    if (type1 != TGsGlobal.WStates.Parameter.PlusThreeRow.type1)
                    {
                        return false;
                    }

                    if (number1 != TGsGlobal.WStates.Parameter.PlusThreeRow.number1)
                    {
                        return false;
                    }

                    if (diameter2 != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2)
                    {
                        return false;
                    }

                    if (type2 != TGsGlobal.WStates.Parameter.PlusThreeRow.type2)
                    {
                        return false;
                    }

                    if (number2 != TGsGlobal.WStates.Parameter.PlusThreeRow.number2)
                    {
                        return false;
                    }

                    if (diameter3 != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3)
                    {
                        return false;
                    }

                    if (type3 != TGsGlobal.WStates.Parameter.PlusThreeRow.type3)
                    {
                        return false;
                    }

                    if (number3 != TGsGlobal.WStates.Parameter.PlusThreeRow.number3)
                    {
                        return false;
                    }

                    if (diameter4 != TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4)
                    {
                        return false;
                    }

                    if (type4 != TGsGlobal.WStates.Parameter.PlusThreeRow.type4)
                    {
                        return false;
                    }

                    if (number4 != TGsGlobal.WStates.Parameter.PlusThreeRow.number4)
                    {
                        return false;
                    }

                    if (number != TGsGlobal.WStates.Parameter.PlusThreeRow.number)
                    {
                        return false;
                    }

                    if (chNum1 != TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1)
                    {
                        return false;
                    }

                    if (chNum2 != TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2)
                    {
                        return false;
                    }

                    if (chNum3 != TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3)
                    {
                        return false;
                    }

                    if (chNum4 != TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4)
                    {
                        return false;
                    }

                    break;
                // Type 17 compares diameter, type and number of two rows, with no chNum values.
                case 17:
                    diameter1 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter1;
                    type1 = TGsGlobal.WStates.Parameter.UpDownSteel.type1;
                    number1 = TGsGlobal.WStates.Parameter.UpDownSteel.number1;
                    diameter2 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter2;
                    type2 = TGsGlobal.WStates.Parameter.UpDownSteel.type2;
                    number2 = TGsGlobal.WStates.Parameter.UpDownSteel.number2;
                    c2.SizeToStates();
                    if (diameter1 != TGsGlobal.WStates.Parameter.UpDownSteel.diameter1)
                    {
                        return false;
                    }

                    if (type1 != TGsGlobal.WStates.Parameter.UpDownSteel.type1)
                    {
                        return false;
                    }

                    if (number1 != TGsGlobal.WStates.Parameter.UpDownSteel.number1)
                    {
                        return false;
                    }

                    if (diameter2 != TGsGlobal.WStates.Parameter.UpDownSteel.diameter2)
                    {
                        return false;
                    }

                    if (type2 != TGsGlobal.WStates.Parameter.UpDownSteel.type2)
                    {
                        return false;
                    }

                    if (number2 != TGsGlobal.WStates.Parameter.UpDownSteel.number2)
                    {
                        return false;
                    }

                    break;
                // Fraction cells compare numerator and denominator as exact strings.
                case 18:
                    string numerator = TGsGlobal.WStates.Parameter.Fractor.numerator;
                    str = TGsGlobal.WStates.Parameter.Fractor.denominator;
                    c2.SizeToStates();
                    if (numerator != TGsGlobal.WStates.Parameter.Fractor.numerator)
                    {
                        return false;
                    }

                    if (str != TGsGlobal.WStates.Parameter.Fractor.denominator)
                    {
                        return false;
                    }

                    break;
                // Row steel cells compare diameter, type, number and the row index.
                case 19:
                    sbyte rowDiameter = TGsGlobal.WStates.Parameter.RowSteel.diameter;
                    type = TGsGlobal.WStates.Parameter.RowSteel.type;
                    number = TGsGlobal.WStates.Parameter.RowSteel.number;
                    sbyte row = TGsGlobal.WStates.Parameter.RowSteel.row;
                    c2.SizeToStates();
                    if (rowDiameter != TGsGlobal.WStates.Parameter.RowSteel.diameter)
                    {
                        return false;
                    }

                    if (type != TGsGlobal.WStates.Parameter.RowSteel.type)
                    {
                        return false;
                    }

                    if (number != TGsGlobal.WStates.Parameter.RowSteel.number)
                    {
                        return false;
                    }

                    if (row != TGsGlobal.WStates.Parameter.RowSteel.row)
                    {
                        return false;
                    }

                    break;
                case 40:
                    number6 = TGsGlobal.WStates.Parameter.NatNum.number;
                    c2.SizeToStates();
                    if (number6 != TGsGlobal.WStates.Parameter.NatNum.number)
                    {
                        return false;
                    }

                    break;
                // A type without a case shows a message box and counts as unequal, so a new cell
                // type needs a case here before any two such cells can compare equal.
                default:
                    System.Windows.Forms.MessageBox.Show("Notype");
                    return false;
            }

            // Reached only when every check of the chosen case has passed.
            return true;
        }

        /// <summary>
        /// 与指定比例对应的扩大系数相比，设置较大的值
        /// </summary>
        /// <param name="iPorportion">按百分比取，扩大倍数为（2 * iPorportion / 100）</param>
        public void SetColumnRatioForProportion(short iPorportion)
        {
            // A null or empty column list leaves all scalers unchanged.
            if (this.ColWallHead != null && this.ColWallHead.First != null)
            {
                // The wanted scaler is 2 * iPorportion / 100 in float arithmetic: 150 gives 3.0
                // and 75 gives 1.5.
                float scalerWanted = 2.0f * iPorportion / 100;
                foreach (TColumnWall column in ColWallHead)
                {
                    // Only columns of graph type 2 with show flag 1 are touched. A scaler already
                    // above the wanted value is kept, so this method can only raise scalers.
                    if (column.GetGraphType() == 2 && column.GetShow() == 1)
                    {
                        if (column.scaler < scalerWanted) column.scaler = scalerWanted;
                        // The project modified flag is set for each matching column, even when
                        // that column's scaler was already large enough.
                        TGsGlobal.WStates.Prj.ModWD = true;
                    }
                }
            }
        }

        /// <summary>
        /// Compares two columns cell by cell through CompCell, then by derived values, and returns
        /// false on the first difference. Loop index i maps to Cell[i - 1], so the loop covers
        /// cells 0 to 20; cell 22 is handled separately at the end.
        /// </summary>
        public bool CompGBColumn(TGBColumn c1, TGBColumn c2)
        {
            short i;
            // gbint is a global that CompCell reads, so its value is saved here and restored after
            // each of cells 20 and 21.
            short holdGBInt = TGsGlobal.WStates.GBRatio.gbint;
            // Indexes i = 1, 4, 14, 15, 16, 17 and 19 are never compared. i = 2 is compared only
            // when heighshow is 1, and i = 3 and 18 only when chColTable is 2. That leaves 5 to
            // 13, 20 and 21 compared in every mode.
            for (i = 1; i < 22; i++)
            {
                if (TGsGlobal.WStates.heighshow != 1 && i == 2)
                {
                    continue;
                }

                if (TGsGlobal.WStates.ShowParameter.chColTable != 2 && i == 3)
                {
                    continue;
                }

                switch (i)
                {
                    case 1:
                        continue;

                    case 14:
                        continue;
                }

                if (i == 15 || i == 4 || i == 16 || i == 17 || i == 19)
                {
                    continue;
                }

                if (i == 18 && TGsGlobal.WStates.ShowParameter.chColTable != 2)
                {
                    continue;
                }

                // For indexes 20 and 21 the integer tolerance is forced to 0, so integer cells
                // there must match exactly.
                if (i == 20 || i == 21)
                {
                    TGsGlobal.WStates.GBRatio.gbint = 0;
                }

                // CompCell is called with bSign false, so a sign difference in a type 5 number2 or
                // a differing density number does not make the columns unequal.
                if (!CompCell(c1.Cell[i - 1], c2.Cell[i - 1]))
                {
                    // The tolerance is put back on both the failing and the passing path, so gbint
                    // holds its saved value again whichever way the comparison went.
                    if (i == 20 || i == 21)
                    {
                        TGsGlobal.WStates.GBRatio.gbint = holdGBInt;
                    }

                    return false;
                }
                else
                {
                    if (i == 20 || i == 21)
                    {
                        TGsGlobal.WStates.GBRatio.gbint = holdGBInt;
                    }
                }
            }


            // Each column yields two derived values, u and cu, which are compared by relative
            // difference against GBRatio.gbcol.
            float u, cu;
            c1.GetUvAndCUv(out u, out cu);
            float u1, cu1;
            c2.GetUvAndCUv(out u1, out cu1);
            // The difference is divided by each side in turn, and a side whose magnitude is at
            // most 0.0001 is skipped as a divisor. With gbcol 0.05, u 1.0 and u1 1.1 fail this
            // first test because 0.1 / 1.0 = 0.1. If both values are near zero, neither test runs
            // and the values match.
            if (System.Math.Abs(u) > 0.0001f && System.Math.Abs((u - u1) / u) > TGsGlobal.WStates.GBRatio.gbcol)
            {
                return false;
            }

            if (System.Math.Abs(u1) > 0.0001f && System.Math.Abs((u - u1) / u1) > TGsGlobal.WStates.GBRatio.gbcol)
            {
                return false;
            }

            if (System.Math.Abs(cu) > 0.0001f && System.Math.Abs((cu - cu1) / cu) > TGsGlobal.WStates.GBRatio.gbcol)
            {
                return false;
            }

            if (System.Math.Abs(cu1) > 0.0001f && System.Math.Abs((cu - cu1) / cu1) > TGsGlobal.WStates.GBRatio.gbcol)
            {
                return false;
            }

            // Cell 22 is compared only when chColTable is 2. Two missing cells match, one missing
            // cell fails, and both cells must be of type 6.
            if (TGsGlobal.WStates.ShowParameter.chColTable == 2)
            {
                if (c1.Cell[22] == null && c2.Cell[22] == null)
                {
                    return true;
                }

                if (c1.Cell[22] == null)
                {
                    return false;
                }

                if (c2.Cell[22] == null)
                {
                    return false;
                }

                if (c1.Cell[22].GetCellType() != 6 || c2.Cell[22].GetCellType() != 6)
                {
                    return false;
                }

                // Each cell is loaded in turn and only ex*ex + ey*ey of its Diff values is kept,
                // so direction is ignored: (3, 4) and (4, 3) both give 25 and match within 0.0001.
                c1.Cell[22].SizeToStates();
                float x1 = TGsGlobal.WStates.Parameter.Diff.ex;
                float y1 = TGsGlobal.WStates.Parameter.Diff.ey;
                float a = x1 * x1 + y1 * y1;
                c2.Cell[22].SizeToStates();
                float x2 = TGsGlobal.WStates.Parameter.Diff.ex;
                float y2 = TGsGlobal.WStates.Parameter.Diff.ey;
                float b = x2 * x2 + y2 * y2;
                if (System.Math.Abs(a - b) > 0.0001)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a cover value based on the concrete class of the current standard layer: 0.020
        /// above class 25 and 0.025 otherwise. It reads the column concrete table, as GetColProtect
        /// does.
        /// </summary>
        public float GetWallProtect()
        {
            short levelextain;
            // 25 is the fallback when no table entry covers the floor, and it yields 0.025.
            sbyte conclass = 25;
            // Standard layer 0 uses the global chColConcrete directly. Layer 1 maps to floor 1,
            // and a layer n above 1 maps to geostdfloor[n - 2] + 1, so layer 3 reads entry 1 of
            // that table.
            if (TGsGlobal.WStates.DrawWindow.stdlayer == 0)
            {
                conclass = TGsGlobal.WStates.chColConcrete;
            }
            else
            {
                if (TGsGlobal.WStates.DrawWindow.stdlayer == 1)
                {
                    levelextain = 1;
                }
                else
                {
                    levelextain =
                        (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[
                                    TGsGlobal.WStates.DrawWindow.stdlayer - 2] + 1);
                }

                // The table is scanned in order, and the first entry whose floornum is at least
                // the floor number supplies the class. With floornum {5, 10} and floor 7, the
                // second entry is chosen; a floor above every floornum keeps the fallback.
                for (short i = 0; i < TGsGlobal.WStates.GeneralInform.ColConcreteClass.number; i++)
                {
                    if (levelextain <= TGsGlobal.WStates.GeneralInform.ColConcreteClass.floornum[i])
                    {
                        conclass = TGsGlobal.WStates.GeneralInform.ColConcreteClass.concreteclass[i];
                        break;
                    }
                }
            }

            if (conclass > 25)
            {
                return 0.020f;
            }

            return 0.025f;
        }

        /// <summary>
        /// Uses the same floor mapping and column table as GetWallProtect, but returns 0.025 above
        /// class 25 and 0.030 otherwise.
        /// </summary>
        public float GetColProtect()
        {
            short levelextain;
            // The fallback here is 30, which is above 25, so an unmatched floor yields 0.025
            // rather than 0.030.
            sbyte conclass = 30;
            if (TGsGlobal.WStates.DrawWindow.stdlayer == 0)
            {
                conclass = TGsGlobal.WStates.chColConcrete;
            }
            else
            {
                if (TGsGlobal.WStates.DrawWindow.stdlayer == 1)
                {
                    levelextain = 1;
                }
                else
                {
                    levelextain = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[
                                              TGsGlobal.WStates.DrawWindow.stdlayer - 2] + 1);
                }

                for (short i = 0; i < TGsGlobal.WStates.GeneralInform.ColConcreteClass.number; i++)
                {
                    if (levelextain <= TGsGlobal.WStates.GeneralInform.ColConcreteClass.floornum[i])
                    {
                        conclass = TGsGlobal.WStates.GeneralInform.ColConcreteClass.concreteclass[i];
                        break;
                    }
                }
            }

            if (conclass > 25)
            {
                return 0.025f;
            }

            return 0.030f;
        }

        /// <summary>
        /// Uses the beam concrete table instead of the column table, with the same floor mapping.
        /// It returns 0.025 above class 25 and 0.030 otherwise, and its fallback of 25 gives 0.030.
        /// </summary>
        public float GetBeamProtect()
        {
            short levelextain;
            sbyte conclass = 25;
            if (TGsGlobal.WStates.DrawWindow.stdlayer == 0)
            {
                conclass = TGsGlobal.WStates.chColConcrete;
            }
            else
            {
                if (TGsGlobal.WStates.DrawWindow.stdlayer == 1)
                {
                    levelextain = 1;
                }
                else
                {
                    levelextain = (short)(
                        TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[
                            TGsGlobal.WStates.DrawWindow.stdlayer - 2] + 1);
                }

                for (short i = 0; i < TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number; i++)
                {
                    if (levelextain <= TGsGlobal.WStates.GeneralInform.BeamConcreteClass.floornum[i])
                    {
                        conclass = TGsGlobal.WStates.GeneralInform.BeamConcreteClass.concreteclass[i];
                        break;
                    }
                }
            }

            if (conclass > 25)
            {
                return 0.025f;
            }

            return 0.030f;
        }

        /// <summary>
        /// Maps a steel value to a level. Non-negative values below 10 pass through: 3 becomes
        /// 3.001 and truncates back to 3. Larger values fall into bands: 10 to 280 give 1, 281 to
        /// 320 give 2, 321 to 400 give 3, and 401 or more give 5. For example, 300 gives 2 and 400
        /// gives 3.
        /// </summary>
        public sbyte GetSteelLevel(short ss)
        {
            if (ss < 10)
            {
                return (sbyte)(ss + 0.001f);
            }

            if (ss < 281)
            {
                return 1;
            }

            if (ss < 321)
            {
                return 2;
            }

            if (ss < 401)
            {
                return 3;
            }

            return 5;
        }

        /// <summary>
        /// Rounds dd up to the first entry, in table order, of a steel class table that is at least
        /// dd. chType 4 selects SteelClass1 and any other value selects SteelClass. On success ddd
        /// holds that entry and true is returned; otherwise ddd keeps dd and false is returned.
        /// With a table {6, 8, 10}, dd 7 gives 8 and true, while dd 12 gives 12 and false.
        /// </summary>
        public bool GetSteel(sbyte dd, out sbyte ddd, sbyte chType = 3)
        {
            // The out parameter must be assigned on every path, so it starts as dd and is
            // overwritten only on a match.
            ddd = dd;
            bool flag = false;
            sbyte i;
            if (chType != 4)
            {
                for (i = 0; i < TGsGlobal.WStates.SteelClass.number; i++)
                {
                    if (dd <= TGsGlobal.WStates.SteelClass.clss[i])
                    {
                        flag = true;
                        break;
                    }
                }

                // i is the matching index only when flag was set by the break; after a full scan
                // it equals the table count and is not used.
                if (flag)
                {
                    ddd = TGsGlobal.WStates.SteelClass.clss[i];
                }
            }
            else
            {
                for (i = 0; i < TGsGlobal.WStates.SteelClass1.number; i++)
                {
                    if (dd <= TGsGlobal.WStates.SteelClass1.clss[i])
                    {
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    ddd = TGsGlobal.WStates.SteelClass1.clss[i];
                }
            }

            return flag;
        }

        /// <summary>
        /// Finds the floor whose JJRelation entry has both jian equal to layer and tower equal to
        /// tower, scanning the first totalfloornum entries. The result is one-based, so a match at
        /// index 4 returns 5; -1 means no match was found.
        /// </summary>
        public short GetGeolayer(short layer, short tower, bool flag)
        {
            for (short i = 0; i < TGsGlobal.WStates.GeneralInform.totalfloornum; i++)
            {
                if (layer == TGsGlobal.WStates.JJRelation[i].jian)
                {
                    if (tower == TGsGlobal.WStates.JJRelation[i].tower)
                    {
                        return (short)(i + 1);
                    }
                }
            }

            // flag decides whether a missing floor is reported. The message box is modal, so the
            // caller receives -1 only after the box is closed.
            if (flag)
            {
                System.Windows.Forms.MessageBox.Show("建筑层号或塔块号输入不对");
            }

            return -1;
        }

        public bool ReadGraphGroupSetting(System.IO.BinaryReader stream)
        {
            return true;
        }

        public void WriteGraphGroupSetting(System.IO.BinaryWriter stream)
        {
        }

        /// <summary>
        /// Asks each slab in ContSlabHead to assign its reinforcement and stops at the first
        /// failure, returning false; slabs earlier in the list keep what they were assigned. A null
        /// or empty slab list counts as success.
        /// </summary>
        public bool AssignReinforce()
        {
            if (this.ContSlabHead != null && this.ContSlabHead.First != null)
            {
                foreach (TContSlab slab in this.ContSlabHead)
                {
                    if (!slab.AssignReinforce())
                    {
                        return false;
                    }
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// 按编号获取类型为7的配筋图
        /// </summary>
        /// <param name="number">配筋图的编号</param>
        public TWGraph GetBreinforce(short number)
        {
            // Returns the first match in list order; a null or empty list, or no match, gives
            // null.
            if (this.GraphHead != null && this.GraphHead.First != null)
            {
                foreach (TWGraph w in this.GraphHead)
                {
                    if (w.GetGraphType() == 7 && w.number == number)
                    {
                        return w;
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// 按编号获取类型为6的配筋图
        /// </summary>
        /// <param name="number">配筋图的编号</param>
        public TWGraph GetSreinforce(short number)
        {
            // Same search as GetBreinforce but for graph type 6; returns the first match in list
            // order, or null.
            if (this.GraphHead != null && this.GraphHead.First != null)
            {
                foreach (TWGraph w in this.GraphHead)
                {
                    if (w.GetGraphType() == 6 && w.number == number)
                    {
                        return w;
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Calls SetBeam on each beam in ContBeamHead in list order; a null or empty list does
        /// nothing.
        /// </summary>
        public void SetBeam()
        {
            if (this.ContBeamHead != null && this.ContBeamHead.First != null)
            {
                foreach (TContBeam beam in this.ContBeamHead)
                {
                    beam.SetBeam();
                }
            }
        }
    }
}
