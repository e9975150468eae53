/*
 * Defines several TCell subclasses that hold small sbyte or short values for table cells, each
 * fixing its ctype in its constructors. Every class saves itself through Write and loads through
 * Read on binary streams: Write emits ctype first and Read starts at ashow, so whoever reads must
 * consume that type value and pick the class before calling Read. SizeToStates and StatesToSize
 * copy fields to and from a per-kind record under the shared TGsGlobal.WStates.Parameter.
 * GetCellStr builds display text from groups, each printed as count, GetSteelNo(type) text and
 * diameter, and the inherited m_chBottomSteel chooses the group order in the multi-group cells.
 */
using System.IO;
using Autodesk.Revit.DB;
using PrivoNia.Data.GsGlobal;

namespace PrivoNia
{
    /// <summary>
    /// Cell of kind GANG_GUI holding one group (number, type, diameter) plus a row value; its text
    /// is the row, a slash, then the group.
    /// </summary>
    public class TRowSteel : TCell
    {
        /// <summary>
        /// Printed before the slash only when positive; zero or a negative value leaves the text
        /// starting with the bare slash.
        /// </summary>
        public sbyte row;
        public sbyte number;
        public sbyte diameter;
        /// <summary>
        /// Never printed as a number; GetCellStr passes it to GetSteelNo and places that text
        /// between the count and the diameter.
        /// </summary>
        public sbyte type;

        /// <summary>
        /// Sets only ctype; the four value fields keep the sbyte default of zero until Read,
        /// StatesToSize or direct assignment fills them.
        /// </summary>
        public TRowSteel()
        {
            ctype = (sbyte)TCELL_TYPE.GANG_GUI;
        }

        /// <summary>
        /// Parameter order (row, number, type, diameter) matches the order Write puts the values on
        /// the stream.
        /// </summary>
        public TRowSteel(sbyte ro, sbyte num, sbyte typ, sbyte diam)
        {
            row = ro;
            number = num;
            type = typ;
            diameter = diam;
            ctype = (sbyte)TCELL_TYPE.GANG_GUI;
        }

        /// <summary>
        /// ctype goes first so a reader can decide which class to build; then ashow and the four
        /// values in exactly the order Read consumes them, so changing one method without the other
        /// shifts every later value and every later cell in the stream.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
            stream.Write(row);
            stream.Write(number);
            stream.Write(type);
            stream.Write(diameter);
        }

        /// <summary>
        /// Begins at ashow because the ctype value written first has already been consumed by the
        /// caller. It always returns true; a stream that ends early surfaces as the BinaryReader
        /// end-of-stream exception rather than as false.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            row = stream.ReadSByte();
            number = stream.ReadSByte();
            type = stream.ReadSByte();
            diameter = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Copies the five fields into the shared RowSteel record, overwriting whatever any other
        /// cell stored there; StatesToSize reads the same five fields back.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.RowSteel.diameter = diameter;
            TGsGlobal.WStates.Parameter.RowSteel.type = type;
            TGsGlobal.WStates.Parameter.RowSteel.number = number;
            TGsGlobal.WStates.Parameter.RowSteel.row = row;
            TGsGlobal.WStates.Parameter.RowSteel.ashow = ashow;
        }

        /// <summary>
        /// Exact inverse of SizeToStates, so a cell copied out and back in with nothing writing the
        /// record in between keeps its values.
        /// </summary>
        public override void StatesToSize()
        {
            diameter = TGsGlobal.WStates.Parameter.RowSteel.diameter;
            type = TGsGlobal.WStates.Parameter.RowSteel.type;
            number = TGsGlobal.WStates.Parameter.RowSteel.number;
            row = TGsGlobal.WStates.Parameter.RowSteel.row;
            ashow = TGsGlobal.WStates.Parameter.RowSteel.ashow;
        }

        /// <summary>
        /// Example: row 2, number 4, diameter 25 gives "2/4", then the GetSteelNo text for type,
        /// then "25"; with row 0 the same cell gives "/4", the code text and "25".
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str0;
            if (row > 0)
                str0 = string.Format("{0}", row);
            else
                str0 = "";
            str0 += "/";
            // Count, code text and diameter are joined with no separator, so the diameter digits
            // follow the code text directly.
            var str = string.Format("{0}{1}{2}", number, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter);
            str0 += str;
            return str0;
        }
    }

    /// <summary>
    /// Cell of kind JIA_PAI2 holding up to three groups: groups 1 and 2 sit on either side of a
    /// slash and group 3 is attached to group 1 with "+". Each group may carry a suffix count
    /// printed as "(-n)".
    /// </summary>
    public class TPlusTwoRow : TCell
    {
        public sbyte diameter1;
        public sbyte number1;
        public sbyte type1;
        public sbyte diameter2;
        public sbyte number2;
        public sbyte type2;
        public sbyte diameter3;
        public sbyte number3;
        public sbyte type3;
        /// <summary>
        /// Carried through Write, Read and the shared state, but GetCellStr does not print it.
        /// </summary>
        public sbyte number;
        /// <summary>
        /// Suffix counts for groups 1 to 3, printed as "(-n)" after their group only when positive.
        /// Write and Read do not include them, so after Read they keep whatever they already held,
        /// zero for an object made by the default constructor.
        /// </summary>
        public sbyte m_chNum1;
        public sbyte m_chNum2;
        public sbyte m_chNum3;

        public TPlusTwoRow()
        {
            ctype = (sbyte)TCELL_TYPE.JIA_PAI2;
        }

        /// <summary>
        /// Arguments come per group as count, type, diameter, with the unprinted number last, the
        /// same order Write uses; all three suffix counts are reset to zero.
        /// </summary>
        public TPlusTwoRow(sbyte n1, sbyte t1, sbyte d1, sbyte n2, sbyte t2, sbyte d2, sbyte n3, sbyte t3, sbyte d3, sbyte n)
        {
            ctype = (sbyte)TCELL_TYPE.JIA_PAI2;
            number1 = n1;
            type1 = t1;
            diameter1 = d1;
            number2 = n2;
            type2 = t2;
            diameter2 = d2;
            number3 = n3;
            type3 = t3;
            diameter3 = d3;
            number = n;
            m_chNum1 = m_chNum2 = m_chNum3 = 0;
        }

        /// <summary>
        /// Value order is group 1, group 2, group 3 (each count, type, diameter) and then number;
        /// the suffix counts are not written.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);		// 写入表格单元类型值以便读取时能够建立正确的表格单元对象
            stream.Write(ashow);
            stream.Write(number1);
            stream.Write(type1);
            stream.Write(diameter1);
            stream.Write(number2);
            stream.Write(type2);
            stream.Write(diameter2);
            stream.Write(number3);
            stream.Write(type3);
            stream.Write(diameter3);
            stream.Write(number);
        }

        /// <summary>
        /// Mirror of Write after the ctype value: ashow, the three groups in the same field order,
        /// then number.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number1 = stream.ReadSByte();
            type1 = stream.ReadSByte();
            diameter1 = stream.ReadSByte();
            number2 = stream.ReadSByte();
            type2 = stream.ReadSByte();
            diameter2 = stream.ReadSByte();
            number3 = stream.ReadSByte();
            type3 = stream.ReadSByte();
            diameter3 = stream.ReadSByte();
            number = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Unlike Write, this also copies the three suffix counts, so moving a cell through the
        /// shared PlusTwoRow record carries them while the binary stream does not.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1 = diameter1;
            TGsGlobal.WStates.Parameter.PlusTwoRow.type1 = type1;
            TGsGlobal.WStates.Parameter.PlusTwoRow.number1 = number1;
            TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2 = diameter2;
            TGsGlobal.WStates.Parameter.PlusTwoRow.type2 = type2;
            TGsGlobal.WStates.Parameter.PlusTwoRow.number2 = number2;
            TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3 = diameter3;
            TGsGlobal.WStates.Parameter.PlusTwoRow.type3 = type3;
            TGsGlobal.WStates.Parameter.PlusTwoRow.number3 = number3;
            TGsGlobal.WStates.Parameter.PlusTwoRow.number = number;
            TGsGlobal.WStates.Parameter.PlusTwoRow.ashow = ashow;
            TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 = m_chNum1;
            TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 = m_chNum2;
            TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 = m_chNum3;
        }

        /// <summary>
        /// Reads back the same fourteen fields SizeToStates wrote, including the suffix counts.
        /// </summary>
        public override void StatesToSize()
        {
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
            ashow = TGsGlobal.WStates.Parameter.PlusTwoRow.ashow;
            m_chNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1;
            m_chNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2;
            m_chNum3 = TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3;
        }

        /// <summary>
        /// Two branches on the inherited m_chBottomSteel choose the side order; inside each, a
        /// merged form is used when groups 1 and 2 can share one count and diameter, otherwise each
        /// group is printed on its own.
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            var str0 = "";
            // Zero keeps group 1 on the left of the slash; any other value puts group 2 first.
            if (m_chBottomSteel == 0)
            {
                string str;
                // Merged form needs no group 3, both counts non-zero and equal diameters; it
                // prints the total count with type1's code and the shared diameter, then the split
                // count1/count2. type2 is not printed here. The sbyte sum is computed as int, so
                // two counts of 100 give 200 without wrapping.
                if ((number3 == 0) && (number1 != 0) && (number2 != 0) && (diameter1 == diameter2))
                {
                    // Example: counts 2 and 3, diameter 20, suffix 1 on group 2 only gives "5",
                    // the code text, "20 2/3(-1)"; with both suffixes at zero it gives "5", the
                    // code text, "20 2/3".
                    if (m_chNum1 > 0 && m_chNum2 > 0)
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2, m_chNum2);
                    else if (m_chNum2 > 0)
                        str = string.Format("{0}{1}{2} {3}/{4}(-{5})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2, m_chNum2);
                    else if (m_chNum1 > 0)
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2);
                    else
                        str = string.Format("{0}{1}{2} {3}/{4}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2);
                }
                else
                {
                    // Separate form: group 1 is always printed, even when number1 is zero, so the
                    // text then starts with "0".
                    str = number1.ToString();
                    str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type1);
                    var stt = diameter1.ToString();
                    str += stt;
                    if (m_chNum1 > 0)
                    {
                        stt = string.Format("(-{0})", m_chNum1);
                        str += stt;
                    }
                    // Group 3 follows group 1 after "+" only when its count is positive. Example,
                    // writing [t] for the code text: 2[t]20 with group 3 of 1[t]16 gives
                    // "2[t]20+1[t]16".
                    if (number3 > 0)
                    {
                        str += "+";
                        stt = number3.ToString();
                        str += stt;
                        str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type3);
                        stt = diameter3.ToString();
                        str += stt;
                        if (m_chNum3 > 0)
                        {
                            stt = string.Format("(-{0})", m_chNum3);
                            str += stt;
                        }
                    }
                    // Group 2 and its slash are added only when number2 is positive, so a missing
                    // group 2 leaves no trailing slash; the full example becomes
                    // "2[t]20+1[t]16/3[t]25".
                    if (number2 > 0)
                    {
                        str += "/";
                        stt = number2.ToString();
                        str += stt;
                        str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type2);
                        stt = diameter2.ToString();
                        str += stt;
                        if (m_chNum2 > 0)
                        {
                            stt = string.Format("(-{0})", m_chNum2);
                            str += stt;
                        }
                    }
                }

                str0 = str;
            }
            else
            {
                // Same data as the branch above with the sides reversed: group 2 comes before
                // group 1 in both the merged and the separate form.
                string str;
                // Same merged condition and total, but the split lists count2 before count1, each
                // keeping its own suffix: counts 2 and 3 with suffix 1 on group 2 give "5", the
                // code text, "20 3(-1)/2".
                if ((number3 == 0) && (number1 != 0) && (number2 != 0) && (diameter1 == diameter2))
                {
                    if (m_chNum1 > 0 && m_chNum2 > 0)
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, m_chNum2, number1, m_chNum1);
                    else if (m_chNum2 > 0)
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, m_chNum2, number1);
                    else if (m_chNum1 > 0)
                        str = string.Format("{0}{1}{2} {3}/{4}(-{5})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, number1, m_chNum1);
                    else
                        str = string.Format("{0}{1}{2} {3}/{4}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, number1);
                }
                else
                {
                    // Starts empty so that group 2 and its trailing slash can be placed first only
                    // when number2 is positive; group 1 and its "+" group 3 follow. The earlier
                    // example becomes "3[t]25/2[t]20+1[t]16".
                    str = "";
                    if (number2 > 0)
                    {
                        var stt = number2.ToString();
                        str += stt;
                        str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type2);
                        stt = diameter2.ToString();
                        str += stt;
                        if (m_chNum2 > 0)
                        {
                            stt = string.Format("(-{0})", m_chNum2);
                            str += stt;
                        }
                        str += "/";
                    }
                    var sstt = number1.ToString();
                    str += sstt;
                    str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type1);
                    sstt = diameter1.ToString();
                    str += sstt;
                    if (m_chNum1 > 0)
                    {
                        sstt = string.Format("(-{0})", m_chNum1);
                        str += sstt;
                    }
                    if (number3 > 0)
                    {
                        str += "+";
                        sstt = number3.ToString();
                        str += sstt;
                        str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type3);
                        sstt = diameter3.ToString();
                        str += sstt;
                        if (m_chNum3 > 0)
                        {
                            sstt = string.Format("(-{0})", m_chNum3);
                            str += sstt;
                        }
                    }
                }

                str0 = str;
            }
            return str0;
        }
    }

    /// <summary>
    /// Cell of kind JIA_PAI4 extending the three-group layout with a group 4 shown as a further
    /// slash-separated part; with number4 zero, GetCellStr produces the same text as TPlusTwoRow
    /// for the same first three groups.
    /// </summary>
    public class TPlusThreeRow : TCell
    {
        public sbyte diameter1;
        public sbyte number1;
        public sbyte type1;
        public sbyte diameter2;
        public sbyte number2;
        public sbyte type2;
        public sbyte diameter3;
        public sbyte number3;
        public sbyte type3;
        public sbyte number;
        /// <summary>
        /// Group 4 values; when printed, group 4 sits after group 2 in the default order and before
        /// group 2 when m_chBottomSteel is non-zero.
        /// </summary>
        public sbyte diameter4;
        public sbyte number4;
        public sbyte type4;
        /// <summary>
        /// Suffix counts for groups 1 to 4, printed as "(-n)" when positive; like in TPlusTwoRow
        /// they travel through the shared state but not through Write and Read.
        /// </summary>
        public sbyte m_chNum1;
        public sbyte m_chNum2;
        public sbyte m_chNum3;
        public sbyte m_chNum4;

        /// <summary>
        /// Sets only ctype; all value fields start at zero, which GetCellStr treats as "no group
        /// 4".
        /// </summary>
        public TPlusThreeRow()
        {
            ctype = (sbyte)TCELL_TYPE.JIA_PAI4;
        }

        /// <summary>
        /// Arguments run per group as count, type, diameter for groups 1 to 4, then the unprinted
        /// number, matching Write's order; all four suffix counts are reset to zero.
        /// </summary>
        public TPlusThreeRow(sbyte n1, sbyte t1, sbyte d1, sbyte n2, sbyte t2, sbyte d2, sbyte n3, sbyte t3, sbyte d3,
                          sbyte n4, sbyte t4, sbyte d4, sbyte n)
        {
            ctype = (sbyte)TCELL_TYPE.JIA_PAI4;
            number1 = n1;
            type1 = t1;
            diameter1 = d1;
            number2 = n2;
            type2 = t2;
            diameter2 = d2;
            number3 = n3;
            type3 = t3;
            diameter3 = d3;
            number4 = n4;
            type4 = t4;
            diameter4 = d4;
            number = n;
            m_chNum1 = m_chNum2 = m_chNum3 = m_chNum4 = 0;
        }

        /// <summary>
        /// Writes groups 1 to 4 and then number, so the layout differs from TPlusTwoRow's; the
        /// ctype written first is what lets a reader pick the matching Read.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);		// 写入表格单元类型值以便读取时能够建立正确的表格单元对象
            stream.Write(ashow);
            stream.Write(number1);
            stream.Write(type1);
            stream.Write(diameter1);
            stream.Write(number2);
            stream.Write(type2);
            stream.Write(diameter2);
            stream.Write(number3);
            stream.Write(type3);
            stream.Write(diameter3);
            stream.Write(number4);
            stream.Write(type4);
            stream.Write(diameter4);
            stream.Write(number);
        }

        /// <summary>
        /// Consumes the values in Write's order, starting at ashow because ctype has already been
        /// taken off the stream by the caller.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number1 = stream.ReadSByte();
            type1 = stream.ReadSByte();
            diameter1 = stream.ReadSByte();
            number2 = stream.ReadSByte();
            type2 = stream.ReadSByte();
            diameter2 = stream.ReadSByte();
            number3 = stream.ReadSByte();
            type3 = stream.ReadSByte();
            diameter3 = stream.ReadSByte();
            number4 = stream.ReadSByte();
            type4 = stream.ReadSByte();
            diameter4 = stream.ReadSByte();
            number = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Copies all fields including the four suffix counts into the shared PlusThreeRow record,
        /// replacing what any other cell left there.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 = diameter1;
            TGsGlobal.WStates.Parameter.PlusThreeRow.type1 = type1;
            TGsGlobal.WStates.Parameter.PlusThreeRow.number1 = number1;
            TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2 = diameter2;
            TGsGlobal.WStates.Parameter.PlusThreeRow.type2 = type2;
            TGsGlobal.WStates.Parameter.PlusThreeRow.number2 = number2;
            TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3 = diameter3;
            TGsGlobal.WStates.Parameter.PlusThreeRow.type3 = type3;
            TGsGlobal.WStates.Parameter.PlusThreeRow.number3 = number3;
            TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4 = diameter4;
            TGsGlobal.WStates.Parameter.PlusThreeRow.type4 = type4;
            TGsGlobal.WStates.Parameter.PlusThreeRow.number4 = number4;
            TGsGlobal.WStates.Parameter.PlusThreeRow.number = number;
            TGsGlobal.WStates.Parameter.PlusThreeRow.ashow = ashow;
            TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1 = m_chNum1;
            TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2 = m_chNum2;
            TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3 = m_chNum3;
            TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4 = m_chNum4;
        }

        /// <summary>
        /// Inverse of SizeToStates over the same eighteen fields.
        /// </summary>
        public override void StatesToSize()
        {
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
            ashow = TGsGlobal.WStates.Parameter.PlusThreeRow.ashow;
            m_chNum1 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1;
            m_chNum2 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2;
            m_chNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3;
            m_chNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4;
        }

        /// <summary>
        /// First split is on number4: zero reuses the three-group text rules, non-zero adds group
        /// 4. Each half then follows the m_chBottomSteel side order.
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            var str0 = "";
            if (m_chBottomSteel == 0)
            {
                string str, stt;
                // With no group 4, this block produces the same strings as TPlusTwoRow's
                // default-order branch.
                if (number4 == 0)
                {
                    if ((number3 == 0) && (number1 != 0) && (number2 != 0) && (diameter1 == diameter2))
                    {
                        if (m_chNum1 > 0 && m_chNum2 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2, m_chNum2);
                        else if (m_chNum2 > 0)
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2, m_chNum2);
                        else if (m_chNum1 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2);
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2);
                    }
                    else
                    {
                        // The GetSteelNo result is turned into a string first, so each + joins
                        // text: number1 and diameter1 appear as decimal digits rather than being
                        // added together.
                        str = number1 + TGsGlobal.WStates.GraphGroup.GetSteelNo(type1).ToString() + diameter1;
                        if (m_chNum1 > 0)
                        {
                            stt = string.Format("(-{0})", m_chNum1);
                            str += stt;
                        }
                        if (number3 > 0)
                        {
                            str += "+";
                            stt = number3.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type3);
                            stt = diameter3.ToString();
                            str += stt;
                            if (m_chNum3 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum3);
                                str += stt;
                            }
                        }
                        if (number2 > 0)
                        {
                            str += "/";
                            stt = number2.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type2);
                            stt = diameter2.ToString();
                            str += stt;
                            if (m_chNum2 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum2);
                                str += stt;
                            }
                        }
                    }
                }
                else
                {
                    // Three-way merge requires no group 3, non-zero counts 1 and 2, and diameters
                    // 1, 2 and 4 all equal; number4 is non-zero on this path. The total is
                    // count1+count2+count4 with type1's code; type2 and type4 are not printed.
                    if ((number3 == 0) && (number1 != 0) && (number2 != 0) && (diameter1 == diameter2) && diameter1 == diameter4)
                    {
                        // A suffix on group 4 is printed only in the else branch; example with
                        // counts 2, 3, 1, diameter 20 and no suffixes gives "6", the code text,
                        // "20 2/3/1".
                        if (m_chNum4 <= 0)
                        {
                            if (m_chNum1 > 0 && m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2, m_chNum2, number4);
                            else if (m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2, m_chNum2, number4);
                            else if (m_chNum1 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2, number4);
                            else
                                str = string.Format("{0}{1}{2} {3}/{4}/{5}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2, number4);
                        }
                        else
                        {
                            // Same four patterns as above with "(-n)" added after count4; suffix 2
                            // on group 4 alone gives "6", the code text, "20 2/3/1(-2)".
                            if (m_chNum1 > 0 && m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}(-{8})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2, m_chNum2, number4, m_chNum4);
                            else if (m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}(-{7})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2, m_chNum2, number4, m_chNum4);
                            else if (m_chNum1 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}(-{7})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, m_chNum1, number2, number4, m_chNum4);
                            else
                                str = string.Format("{0}{1}{2} {3}/{4}/{5}(-{6})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number1, number2, number4, m_chNum4);
                        }
                    }
                    else
                    {
                        // Separate form in default order: group 1 with its "+" group 3, then "/"
                        // group 2, then "/" group 4, each extra group only when its count is
                        // positive.
                        str = number1.ToString();
                        str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type1);
                        stt = diameter1.ToString();
                        str += stt;
                        if (m_chNum1 > 0)
                        {
                            stt = string.Format("(-{0})", m_chNum1);
                            str += stt;
                        }
                        if (number3 > 0)
                        {
                            str += "+";
                            stt = number3.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type3);
                            stt = diameter3.ToString();
                            str += stt;
                            if (m_chNum3 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum3);
                                str += stt;
                            }
                        }
                        if (number2 > 0)
                        {
                            str += "/";
                            stt = number2.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type2);
                            stt = diameter2.ToString();
                            str += stt;
                            if (m_chNum2 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum2);
                                str += stt;
                            }
                        }
                        // number4 is non-zero on this path, but a negative value fails this test
                        // and group 4 is left out of the text.
                        if (number4 > 0)
                        {
                            str += "/";
                            stt = number4.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type4);
                            stt = diameter4.ToString();
                            str += stt;
                            if (m_chNum4 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum4);
                                str += stt;
                            }
                        }
                    }
                }

                str0 = str;
            }
            else
            {
                // Reversed side order for the four-group cell: in the merged forms the split runs
                // 4/2/1, and in the separate forms group 4 and group 2 come before group 1.
                string str, stt;
                if (number4 == 0)
                {
                    // With no group 4 this matches TPlusTwoRow's reversed branch: the merged split
                    // lists count2 before count1.
                    if ((number3 == 0) && (number1 != 0) && (number2 != 0) && (diameter1 == diameter2))
                    {
                        if (m_chNum1 > 0 && m_chNum2 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, m_chNum2, number1, m_chNum1);
                        else if (m_chNum2 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, m_chNum2, number1);
                        else if (m_chNum1 > 0)
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, number1, m_chNum1);
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}", number1 + number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number2, number1);
                    }
                    else
                    {
                        str = "";
                        if (number2 > 0)
                        {
                            stt = number2.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type2);
                            stt = diameter2.ToString();
                            str += stt;
                            if (m_chNum2 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum2);
                                str += stt;
                            }
                            str += "/";
                        }
                        stt = number1.ToString();
                        str += stt;
                        str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type1);
                        stt = diameter1.ToString();
                        str += stt;
                        if (m_chNum1 > 0)
                        {
                            stt = string.Format("(-{0})", m_chNum1);
                            str += stt;
                        }
                        if (number3 > 0)
                        {
                            // Builds the "+" group 3 part in one expression; since
                            // number3.ToString() is text, every + is string joining and the result
                            // equals the stepwise form used elsewhere.
                            str = str + "+" + number3.ToString() + TGsGlobal.WStates.GraphGroup.GetSteelNo(type3) + diameter3;
                            if (m_chNum3 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum3);
                                str += stt;
                            }
                        }
                    }
                }
                else
                {
                    // Same merge condition as the default order, but the split is printed as
                    // count4/count2/count1 so group 1 ends up on the right.
                    if ((number3 == 0) && (number1 != 0) && (number2 != 0) && (diameter1 == diameter2) && diameter1 == diameter4)
                    {
                        // Example with counts 2, 3, 1, diameter 20 and suffix 1 on group 1 only:
                        // "6", the code text, "20 1/3/2(-1)".
                        if (m_chNum4 <= 0)
                        {
                            if (m_chNum1 > 0 && m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}(-{7})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, number2, m_chNum2, number1, m_chNum1);
                            else if (m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, number2, m_chNum2, number1);
                            else if (m_chNum1 > 0)
                                str = string.Format("{0}{1}{2} {3}/{4}/{5}(-{6})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, number2, number1, m_chNum1);
                            else
                                str = string.Format("{0}{1}{2} {3}/{4}/{5}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, number2, number1);
                        }
                        else
                        {
                            // Group 4's suffix comes straight after count4; with suffix 2 on group
                            // 4 and none elsewhere the text is "6", the code text, "20 1(-2)/3/2".
                            if (m_chNum1 > 0 && m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}(-{8})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, m_chNum4, number2, m_chNum2, number1, m_chNum1);
                            else if (m_chNum2 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, m_chNum4, number2, m_chNum2, number1);
                            else if (m_chNum1 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}(-{7})", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, m_chNum4, number2, number1, m_chNum1);
                            else
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}", number1 + number2 + number4, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, number4, m_chNum4, number2, number1);
                        }
                    }
                    else
                    {
                        // Each leading group brings its own trailing slash, so a missing group 4
                        // or group 2 leaves no empty slot; group 1 and its "+" group 3 always
                        // close the text.
                        str = "";
                        if (number4 > 0)
                        {
                            stt = number4.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type4);
                            stt = diameter4.ToString();
                            str += stt;
                            if (m_chNum4 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum4);
                                str += stt;
                            }
                            str += "/";
                        }
                        if (number2 > 0)
                        {
                            stt = number2.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type2);
                            stt = diameter2.ToString();
                            str += stt;
                            if (m_chNum2 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum2);
                                str += stt;
                            }
                            str += "/";
                        }
                        stt = number1.ToString();
                        str += stt;
                        str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type1);
                        stt = diameter1.ToString();
                        str += stt;
                        if (m_chNum1 > 0)
                        {
                            stt = string.Format("(-{0})", m_chNum1);
                            str += stt;
                        }
                        // Group 3 stays attached to group 1 by "+" in every ordering, here at the
                        // very end of the text.
                        if (number3 > 0)
                        {
                            str += "+";
                            stt = number3.ToString();
                            str += stt;
                            str += TGsGlobal.WStates.GraphGroup.GetSteelNo(type3);
                            stt = diameter3.ToString();
                            str += stt;
                            if (m_chNum3 > 0)
                            {
                                stt = string.Format("(-{0})", m_chNum3);
                                str += stt;
                            }
                        }
                    }
                }
                str0 = str;
            }
            return str0;
        }
    }

    /// <summary>
    /// Cell of kind NAT_NUM holding a single 16-bit number.
    /// </summary>
    public class TNatNum : TCell
    {
        public short number;

        public TNatNum()
        {
            ctype = (sbyte)TCELL_TYPE.NAT_NUM;
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
            // number is a short, so BinaryWriter writes two bytes here; Read must use ReadInt16 to
            // stay aligned with the stream.
            stream.Write(number);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            // Reads the two-byte value written by Write after ashow; a narrower read would leave a
            // byte behind and shift every following cell.
            number = stream.ReadInt16();
            return true;
        }

        /// <summary>
        /// Copies only number into the shared NatNum record; ashow is not carried through the
        /// shared state for this cell kind.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.NatNum.number = number;
        }

        public override void StatesToSize()
        {
            number = TGsGlobal.WStates.Parameter.NatNum.number;
        }
    }

    /// <summary>
    /// Cell of kind DCOL_ASECTTAB whose text is built from two sbyte fields.
    /// </summary>
    public class TDColSect : TCell
    {
        /// <summary>
        /// Neither field goes through Write or Read, so after Read they keep their earlier values,
        /// zero for an object made by the default constructor.
        /// </summary>
        public sbyte n91;
        public sbyte n92;

        public TDColSect()
        {
            ctype = (sbyte)TCELL_TYPE.DCOL_ASECTTAB;
        }

        /// <summary>
        /// Only ctype and ashow reach the stream for this cell kind.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
        }


        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Joins the two fields with a comma: 3 and 4 give "3,4", and a new cell gives "0,0".
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            return string.Format("{0},{1}", n91, n92);
        }
    }
}
