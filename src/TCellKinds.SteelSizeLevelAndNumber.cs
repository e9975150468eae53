/*
 * Defines the cell kinds that derive from TCell, each holding a few small values. Every kind sets
 * its own ctype code in each constructor. Write emits ctype, then ashow, then the kind's fields.
 * Read resumes at ashow, so whoever picks the class must already have consumed the ctype.
 * SizeToStates and StatesToSize copy the same fields into and out of a per-kind slot under
 * TGsGlobal.WStates.Parameter, and each call overwrites that shared slot. Most kinds also override
 * GetCellStr, building display text from their fields, the GetSteelNo lookup and global
 * ShowParameter flags.
 */
using System;
using System.IO;


using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;

using PrivoNiaTools;

namespace PrivoNia
{
    /// <summary>
    /// 加密钢筋
    /// </summary>
    public class TPlusSteel : TCell
    {
        /// <summary>
        /// First group of bars: number1 is the count and diameter1 the size, and type1 goes to
        /// GetSteelNo for the symbol printed between them. As sbyte, each holds -128 to 127.
        /// </summary>
        public sbyte diameter1;
        public sbyte number1;
        public sbyte type1;

        /// <summary>
        /// Second group, printed after a "+" in GetCellStr.
        /// </summary>
        public sbyte diameter2;
        public sbyte number2;
        public sbyte type2;

        /// <summary>
        /// When positive, m_chNum1 or m_chNum2 appends "(-n)" to its group's text; zero or negative
        /// prints nothing. Write and Read do not carry these two fields, only the state copies do,
        /// so a cell that is read back has them at 0.
        /// </summary>
        public sbyte m_chNum1;
        public sbyte m_chNum2;

        /// <summary>
        /// Arguments come as count, type, diameter for each group, which is not the field
        /// declaration order; the bracket counts keep their default 0.
        /// </summary>
        public TPlusSteel(sbyte n1, sbyte t1, sbyte d1, sbyte n2, sbyte t2, sbyte d2)
        {
            ctype = 5;
            number1 = n1;
            type1 = t1;
            diameter1 = d1;

            number2 = n2;
            type2 = t2;
            diameter2 = d2;
        }
        public TPlusSteel()
        {
            ctype = 5;
        }

        /// <summary>
        /// Stream layout is ctype, ashow, then number, type and diameter of group one, then the
        /// same three of group two. Read must consume them in exactly this order.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(number1);
            stream.Write(type1);
            stream.Write(diameter1);

            stream.Write(number2);
            stream.Write(type2);
            stream.Write(diameter2);
        }

        /// <summary>
        /// Begins at ashow because the ctype written first is read by the caller that chose this
        /// class. It always returns true; a stream that ends early surfaces as the BinaryReader
        /// end-of-stream exception, not as false.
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

            return true;
        }

        /// <summary>
        /// Copies every field, bracket counts included, into the shared PlusSteel slot.
        /// StatesToSize below reads the same list back, so a field added to one method must be
        /// added to the other.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.PlusSteel.diameter1 = diameter1;
            TGsGlobal.WStates.Parameter.PlusSteel.type1 = type1;
            TGsGlobal.WStates.Parameter.PlusSteel.number1 = number1;

            TGsGlobal.WStates.Parameter.PlusSteel.diameter2 = diameter2;
            TGsGlobal.WStates.Parameter.PlusSteel.type2 = type2;
            TGsGlobal.WStates.Parameter.PlusSteel.number2 = number2;

            TGsGlobal.WStates.Parameter.PlusSteel.ashow = ashow;
            TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1 = m_chNum1;
            TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2 = m_chNum2;

        }

        public override void StatesToSize()
        {
            diameter1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
            type1 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
            number1 = TGsGlobal.WStates.Parameter.PlusSteel.number1;

            diameter2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
            type2 = TGsGlobal.WStates.Parameter.PlusSteel.type2;
            number2 = TGsGlobal.WStates.Parameter.PlusSteel.number2;

            ashow = TGsGlobal.WStates.Parameter.PlusSteel.ashow;
            m_chNum1 = TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1;
            m_chNum2 = TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2;
        }

        /// <summary>
        /// Example: number1=4, diameter1=20, m_chNum1=2, number2=2, diameter2=16, m_chNum2=0 gives
        /// "4", type1's symbol, "20(-2)", then "+2", type2's symbol, "16". Counts are printed with
        /// their sign.
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str;
            if (m_chNum1 > 0)
            {
                str = string.Format("{0}{1}{2}(-{3})",
                    number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1, m_chNum1);
            }
            else
            {
                str = string.Format("{0}{1}{2}",
                    number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1);
            }
            // The second group always starts with "+", whether or not it has a bracket part.
            string srtemp;
            if (m_chNum2 > 0)
            {
                srtemp = string.Format("+{0}{1}{2}(-{3})",
                    number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type2), diameter2, m_chNum2);
            }
            else
            {
                srtemp = string.Format("+{0}{1}{2}",
                    number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type2), diameter2);
            }
            str += srtemp;
            return str;
        }

    }

    /// <summary>
    /// 标高符号
    /// </summary>
    public class TDiff : TCell
    {
        /// <summary>
        /// Two coordinates, each stored as a 4-byte single. This kind has no GetCellStr override,
        /// so its text comes from TCell.
        /// </summary>
        public float ex;
        public float ey;

        public TDiff()
        {
            ctype = 6;
        }

        /// <summary>
        /// Layout is ctype, ashow, ex, ey; Read below takes the last three back in the same order.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
            stream.Write(ex);
            stream.Write(ey);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            ex = stream.ReadSingle();
            ey = stream.ReadSingle();
            return true;
        }
        /// <summary>
        /// Overwrites the shared Diff slot; StatesToSize restores these same three fields.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Diff.ex = ex;
            TGsGlobal.WStates.Parameter.Diff.ey = ey;
            TGsGlobal.WStates.Parameter.Diff.ashow = ashow;
        }
        public override void StatesToSize()
        {
            ex = TGsGlobal.WStates.Parameter.Diff.ex;
            ey = TGsGlobal.WStates.Parameter.Diff.ey;
            ashow = TGsGlobal.WStates.Parameter.Diff.ashow;
        }
    }

    /// <summary>
    /// 墙截面
    /// </summary>
    public class TWSect : TCell
    {
        /// <summary>
        /// Both default to 400, so a fresh cell prints "400x400" until Read or StatesToSize
        /// replaces them. Each is stored as a 2-byte Int16.
        /// </summary>
        public short b = 400;
        public short h = 400;

        public TWSect()
        {
            ctype = 7;
        }
        /// <summary>
        /// Layout is ctype, ashow, b, h.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
            stream.Write(b);
            stream.Write(h);
        }
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            b = stream.ReadInt16();
            h = stream.ReadInt16();
            return true;
        }

        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.WSect.b = b;
            TGsGlobal.WStates.Parameter.WSect.h = h;
            TGsGlobal.WStates.Parameter.WSect.ashow = ashow;
        }

        public override void StatesToSize()
        {
            b = TGsGlobal.WStates.Parameter.WSect.b;
            h = TGsGlobal.WStates.Parameter.WSect.h;
            ashow = TGsGlobal.WStates.Parameter.WSect.ashow;
        }

        /// <summary>
        /// Width comes first, joined to height by a lowercase x, e.g. b=300, h=600 gives "300x600".
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            return string.Format("{0}x{1}", b, h);
        }
    }

    /// <summary>
    /// 单排钢筋
    /// </summary>
    public class TSteel : TCell
    {
        /// <summary>
        /// Single group: the count, the size, and the type used for the GetSteelNo symbol. The
        /// count may be negative; GetCellStr prints only its magnitude.
        /// </summary>
        public sbyte diameter;
        public sbyte number;
        public sbyte type;
        public sbyte m_chNum;   //显示括号

        public TSteel()
        {
            ctype = 8;
        }
        /// <summary>
        /// Argument order is count, type, diameter; m_chNum stays 0.
        /// </summary>
        public TSteel(sbyte n, sbyte t, sbyte d)
        {
            ctype = 8;
            number = n;
            type = t;
            diameter = d;
        }
        /// <summary>
        /// Only ashow, number, type and diameter follow ctype; m_chNum travels through the state
        /// copies alone.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(number);
            stream.Write(type);
            stream.Write(diameter);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number = stream.ReadSByte();
            type = stream.ReadSByte();
            diameter = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Unlike Write, this copies m_chNum as well, so the bracket survives a round trip through
        /// the shared Steel slot.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Steel.diameter = diameter;
            TGsGlobal.WStates.Parameter.Steel.type = type;
            TGsGlobal.WStates.Parameter.Steel.number = number;
            TGsGlobal.WStates.Parameter.Steel.ashow = ashow;
            TGsGlobal.WStates.Parameter.Steel.m_chNum = m_chNum;
        }

        public override void StatesToSize()
        {
            diameter = TGsGlobal.WStates.Parameter.Steel.diameter;
            type = TGsGlobal.WStates.Parameter.Steel.type;
            number = TGsGlobal.WStates.Parameter.Steel.number;
            ashow = TGsGlobal.WStates.Parameter.Steel.ashow;
            m_chNum = TGsGlobal.WStates.Parameter.Steel.m_chNum;
        }

        /// <summary>
        /// Example: number=-3, diameter=25, m_chNum=1 gives "3", the symbol, "25(-1)". Math.Abs on
        /// an sbyte of -128 throws OverflowException.
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str = "";
            if (m_chNum > 0)
            {
                str = string.Format("{0}{1}{2}(-{3})",
                    Math.Abs(number), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, m_chNum);
            }
            else
            {
                str = string.Format("{0}{1}{2}",
                    Math.Abs(number), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter);
            }
            return str;
        }

    }

    /// <summary>
    /// 密度
    /// </summary>
    public class TDensity : TCell
    {
        /// <summary>
        /// Spacing notation: interval is the spacing printed after "@". A zero or positive number
        /// is not printed. A negative number's magnitude is printed as a second diameter.
        /// </summary>
        public sbyte diameter;
        public sbyte number;
        public short interval;
        public sbyte type;

        public TDensity()
        {
            ctype = 9;
        }

        /// <summary>
        /// Arguments are count, type, diameter, interval.
        /// </summary>
        public TDensity(sbyte n, sbyte t, sbyte d, short i)
        {
            ctype = 9;
            number = n;
            type = t;
            diameter = d;
            interval = i;
        }

        /// <summary>
        /// The three sbytes are followed by interval as a 2-byte Int16, so the record is one field
        /// longer than a single bar group.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(number);
            stream.Write(type);
            stream.Write(diameter);
            stream.Write(interval);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number = stream.ReadSByte();
            type = stream.ReadSByte();
            diameter = stream.ReadSByte();
            interval = stream.ReadInt16();
            return true;
        }

        /// <summary>
        /// Overwrites the shared Density slot; StatesToSize restores the same five fields.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Density.diameter = diameter;
            TGsGlobal.WStates.Parameter.Density.type = type;
            TGsGlobal.WStates.Parameter.Density.number = number;
            TGsGlobal.WStates.Parameter.Density.interval = interval;
            TGsGlobal.WStates.Parameter.Density.ashow = ashow;
        }
        public override void StatesToSize()
        {
            diameter = TGsGlobal.WStates.Parameter.Density.diameter;
            type = TGsGlobal.WStates.Parameter.Density.type;
            number = TGsGlobal.WStates.Parameter.Density.number;
            interval = TGsGlobal.WStates.Parameter.Density.interval;
            ashow = TGsGlobal.WStates.Parameter.Density.ashow;
        }

        /// <summary>
        /// Three cases on number cover every sbyte value, so str is always reassigned before it is
        /// returned.
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str = "";
            // Zero, one and larger counts all give the same form without the count. For example,
            // diameter=8, interval=100 gives the symbol, then "8@100".
            if (number == 0 || number == 1)
            {
                // With chShow65 set to 1, a diameter of 6 is printed as the float 6.5. The float
                // is formatted with the current culture, so the decimal separator follows it.
                if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1)
                    && (diameter == 6))
                {
                    str = string.Format("{0}{1}@{2}",
                        TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, interval);
                }
                else
                {
                    str = string.Format("{0}{1}@{2}",
                        TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, interval);
                }
            }
            else if (number > 1)
            {
                if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1)
                   && (diameter == 6))
                {
                    str = string.Format("{0}{1}@{2}",
                        TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, interval);
                }
                else
                {
                    str = string.Format("{0}{1}@{2}",
                        TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, interval);
                }
            }
            else if (number < 0)
            {
                // Negative number: its magnitude is a second diameter. With chWallHornToDensity
                // set to 1, each diameter gets its own spacing term; diameter=8, number=-10,
                // interval=200 gives symbol "8@200/" symbol "10@200". Otherwise they share one
                // spacing, as in symbol "8/10@200".
                if ((TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1))
                {
                    // With chShow65, each of the two diameters that equals 6 becomes 6.5 on its
                    // own. The four branches cover first only, second only, both, and neither.
                    if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1))
                    {
                        if ((diameter == 6) && (Math.Abs(number) != 6))
                        {
                            str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, interval, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), Math.Abs(number), interval);
                        }
                        else if ((diameter != 6) && (Math.Abs(number) == 6))
                        {
                            str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, interval, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, interval);
                        }
                        else if ((diameter == 6) && (Math.Abs(number) == 6))
                        {
                            str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, interval, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, interval);
                        }
                        else
                        {
                            str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                               TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, interval,
                               TGsGlobal.WStates.GraphGroup.GetSteelNo(type), Math.Abs(number), interval);
                        }

                    }
                    else
                    {
                        str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                               TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, interval,
                               TGsGlobal.WStates.GraphGroup.GetSteelNo(type), Math.Abs(number), interval);
                    }
                }
                else
                {
                    // Same 6 to 6.5 substitution in the shared-spacing form; for example,
                    // diameter=6, number=-8, interval=150 gives the symbol, then "6.5/8@150".
                    if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1))
                    {
                        if ((diameter == 6) && (Math.Abs(number) != 6))
                        {
                            str = string.Format("{0}{1}/{2}@{3}",
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, Math.Abs(number), interval);
                        }
                        else if ((diameter != 6) && (Math.Abs(number) == 6))
                        {
                            str = string.Format("{0}{1}/{2}@{3}",
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, 6.5F, interval);
                        }
                        else if ((diameter == 6) && (Math.Abs(number) == 6))
                        {
                            str = string.Format("{0}{1}/{2}@{3}",
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5F, 6.5F, interval);
                        }
                        else
                        {
                            str = string.Format("{0}{1}/{2}@{3}",
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, Math.Abs(number), interval);
                        }

                    }
                    else
                    {
                        str = string.Format("{0}{1}/{2}@{3}",
                               TGsGlobal.WStates.GraphGroup.GetSteelNo(type), diameter, Math.Abs(number), interval);
                    }

                }
            }
            return str;
        }
    }

    /// <summary>
    /// 混凝土等级 
    /// </summary>
    public class TConcreteLevel : TCell
    {
        /// <summary>
        /// Defaults to 30 and is printed on its own by GetCellStr, e.g. "30".
        /// </summary>
        public sbyte level = 30;

        public TConcreteLevel()
        {
            ctype = 10;
        }

        public TConcreteLevel(sbyte concr)
        {
            ctype = 10;
            level = concr;
        }

        /// <summary>
        /// Layout is ctype, ashow, then level as one sbyte.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(level);

        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            level = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Overwrites the shared ConcreteLevel slot; StatesToSize restores both fields.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.ConcreteLevel.level = level;
            TGsGlobal.WStates.Parameter.ConcreteLevel.ashow = ashow;
        }

        public override void StatesToSize()
        {
            level = TGsGlobal.WStates.Parameter.ConcreteLevel.level;
            ashow = TGsGlobal.WStates.Parameter.ConcreteLevel.ashow;
        }

        public override string GetCellStr(bool wflag = false)
        {
            return string.Format("{0}", level);
        }
    }

    /// <summary>
    /// 柱号
    /// </summary>
    public class TColumnNum : TCell
    {
        /// <summary>
        /// The sign picks the label: zero or positive prints "KZ", negative prints "KKZ" with the
        /// magnitude.
        /// </summary>
        public short number;

        public TColumnNum()
        {
            ctype = 11;
        }

        public TColumnNum(short n)
        {
            ctype = 11;
            number = n;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            // The number is stored with its sign, so a KKZ column reads back as KKZ.
            short ni = number;

            stream.Write(ni);
        }

        /// <summary>
        /// Reads a signed Int16, which keeps the negative KKZ marker that Write stored.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number = stream.ReadInt16();
            return true;
        }

        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.ColumnNum.number = number;
            TGsGlobal.WStates.Parameter.ColumnNum.ashow = ashow;
        }

        public override void StatesToSize()
        {
            number = TGsGlobal.WStates.Parameter.ColumnNum.number;
            ashow = TGsGlobal.WStates.Parameter.ColumnNum.ashow;
        }

        /// <summary>
        /// The printed value is the stored magnitude plus FromNumber.column minus 1, so a column
        /// start of 1 prints numbers as stored. Example: number=3 with column=10 gives "KZ12". With
        /// chColNoAddHeng set to 1 it gives "KZ-12"; number=-3 gives "KKZ12" or "KKZ-12".
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str;
            if (TGsGlobal.WStates.ShowParameter.chColNoAddHeng == 1)
            {
                if (number >= 0)
                {
                    str = string.Format("KZ-{0}", number + TGsGlobal.WStates.FromNumber.column - 1);
                }
                else
                {
                    // The magnitude passes through an sbyte cast before the offset is added.
                    // Math.Abs of short.MinValue throws OverflowException.
                    str = string.Format("KKZ-{0}", (sbyte)(Math.Abs(number)) + TGsGlobal.WStates.FromNumber.column - 1);
                }
            }
            else
            {
                if (number >= 0)
                {
                    str = string.Format("KZ{0}", number + TGsGlobal.WStates.FromNumber.column - 1);
                }
                else
                {
                    str = string.Format("KKZ{0}", (sbyte)(Math.Abs(number)) + TGsGlobal.WStates.FromNumber.column - 1);
                }

            }
            return str;
        }
    }

    /// <summary>
    /// 层号
    /// </summary>
    public class TLayers : TCell
    {
        /// <summary>
        /// Two Int16 values written in this order after ashow. This kind has no GetCellStr
        /// override.
        /// </summary>
        public short lowlayer;
        public short highlayer;

        public TLayers()
        {
            ctype = 12;
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(lowlayer);
            stream.Write(highlayer);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            lowlayer = stream.ReadInt16();
            highlayer = stream.ReadInt16();
            return true;
        }

        /// <summary>
        /// Overwrites the shared Layers slot; StatesToSize restores the same three fields.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Layers.lowlayer = lowlayer;
            TGsGlobal.WStates.Parameter.Layers.highlayer = highlayer;
            TGsGlobal.WStates.Parameter.Layers.ashow = ashow;
        }

        public override void StatesToSize()
        {
            lowlayer = TGsGlobal.WStates.Parameter.Layers.lowlayer;
            highlayer = TGsGlobal.WStates.Parameter.Layers.highlayer;
            ashow = TGsGlobal.WStates.Parameter.Layers.ashow;
        }

    }

    /// <summary>
    /// 圆柱直径
    /// </summary>
    public class TDiameter : TCell
    {
        /// <summary>
        /// Defaults to 400 and is stored as an Int16. No GetCellStr override here.
        /// </summary>
        public short diameter = 400;

        public TDiameter()
        {
            ctype = 13;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
            stream.Write(diameter);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            diameter = stream.ReadInt16();
            return true;
        }

        /// <summary>
        /// Overwrites the shared Diameter slot; StatesToSize restores both fields.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Diameter.diameter = diameter;
            TGsGlobal.WStates.Parameter.Diameter.ashow = ashow;
        }

        public override void StatesToSize()
        {
            diameter = TGsGlobal.WStates.Parameter.Diameter.diameter;
            ashow = TGsGlobal.WStates.Parameter.Diameter.ashow;
        }


    }

    /// <summary>
    /// Holds a layer range and a number, written with code 14 as three Int16 values after ashow:
    /// lowlayer, highlayer, number. Read takes them back in the same order, and the two state
    /// methods copy the same four fields through the shared SecondNum slot.
    /// </summary>
    public class TSecondNum : TCell
    {
        public short lowlayer;
        public short highlayer;
        public short number;
        public TSecondNum()
        {
            ctype = 14;
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
            stream.Write(lowlayer);
            stream.Write(highlayer);
            stream.Write(number);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            lowlayer = stream.ReadInt16();
            highlayer = stream.ReadInt16();
            number = stream.ReadInt16();
            return true;
        }
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.SecondNum.lowlayer = lowlayer;
            TGsGlobal.WStates.Parameter.SecondNum.highlayer = highlayer;
            TGsGlobal.WStates.Parameter.SecondNum.number = number;
            TGsGlobal.WStates.Parameter.SecondNum.ashow = ashow;

        }

        public override void StatesToSize()
        {
            lowlayer = TGsGlobal.WStates.Parameter.SecondNum.lowlayer;
            highlayer = TGsGlobal.WStates.Parameter.SecondNum.highlayer;
            number = TGsGlobal.WStates.Parameter.SecondNum.number;
            ashow = TGsGlobal.WStates.Parameter.SecondNum.ashow;
        }
    }

    /// <summary>
    /// Carries one Int16 number under code 21. Write, Read and the shared JKSecondNum slot all
    /// handle ashow and number only.
    /// </summary>
    public class TJKSecondNum : TCell
    {
        public short number;
        public TJKSecondNum()
        {
            ctype = 21;
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(number);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();

            number = stream.ReadInt16();
            return true;
        }
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.JKSecondNum.number = number;
            TGsGlobal.WStates.Parameter.JKSecondNum.ashow = ashow;

        }

        public override void StatesToSize()
        {
            number = TGsGlobal.WStates.Parameter.JKSecondNum.number;
            ashow = TGsGlobal.WStates.Parameter.JKSecondNum.ashow;
        }
    }

    /// <summary>
    /// Same layout as the code-21 kind but uses code 23 and its own WSecondNum state slot. Only the
    /// ctype value tells the two kinds apart in a stream.
    /// </summary>
    public class TWSecondNum : TCell
    {
        public short number;
        public TWSecondNum()
        {
            ctype = 23;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(number);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();

            number = stream.ReadInt16();
            return true;
        }
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.WSecondNum.number = number;
            TGsGlobal.WStates.Parameter.WSecondNum.ashow = ashow;

        }

        public override void StatesToSize()
        {
            number = TGsGlobal.WStates.Parameter.WSecondNum.number;
            ashow = TGsGlobal.WStates.Parameter.WSecondNum.ashow;
        }

    }

    /// <summary>
    /// Holds one float that Read rounds to thousandths; GetCellStr prints it, using "0.0" for
    /// values near zero.
    /// </summary>
    public class THeigh : TCell
    {
        public float heigh;

        public THeigh()
        {
            ctype = 15;
        }

        /// <summary>
        /// Sets heigh as given, without the rounding that Read applies.
        /// </summary>
        public THeigh(float h)
        {
            ctype = 15;
            heigh = h;
        }

        /// <summary>
        /// Writes the float unrounded after ctype and ashow; rounding happens only in Read.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(heigh);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();

            heigh = stream.ReadSingle();

            // The sign chooses the nudge direction because the Int32 cast truncates toward zero.
            // Negative example: -1.2499999 becomes -1249.9999, then -1250.0009, then -1250, then
            // -1.25.
            if (heigh < 0)
            {
                // Reading rounds to three decimals by scaling to thousandths, nudging by 0.001
                // away from zero, truncating to Int32 and scaling back. For example, 3.2999999
                // becomes 3299.9999, then 3300.0009, then 3300, then 3.3. The nudge keeps float
                // error from dropping a thousandth.
                heigh = (Int32)(heigh * 1000 - 0.001F) * 0.001F;
            }
            else
            {
                heigh = (Int32)(heigh * 1000 + 0.001F) * 0.001F;
            }

            return true;
        }

        /// <summary>
        /// Copies the value as it stands, rounded if it came from Read, into the shared Heigh slot.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Heigh.heigh = heigh;
            TGsGlobal.WStates.Parameter.Heigh.ashow = ashow;
        }

        public override void StatesToSize()
        {
            heigh = TGsGlobal.WStates.Parameter.Heigh.heigh;
            ashow = TGsGlobal.WStates.Parameter.Heigh.ashow;

        }

        /// <summary>
        /// Values within 0.001 of zero print as "0.0". Others use default float formatting under
        /// the current culture, so 3.3 prints "3.3" and -0.45 prints "-0.45". Both signed branches
        /// produce the same form.
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str = "";
            if (Math.Abs(heigh) < 0.001)
            {
                str = string.Format("{0}", "0.0");
            }
            else if (heigh < 0)
            {
                str = string.Format("{0}", heigh);
            }
            else
            {
                str = string.Format("{0}", heigh);
            }
            return str;
        }

    }

    /// <summary>
    /// 钢筋两排
    /// </summary>
    public class TTwoRowSteel : TCell
    {
        /// <summary>
        /// Two groups of bars laid out like the "+" kind. The row given first in the text depends
        /// on m_chBottomSteel.
        /// </summary>
        public sbyte diameter1;
        public sbyte number1;
        public sbyte type1;

        public sbyte diameter2;
        public sbyte number2;
        public sbyte type2;
        /// <summary>
        /// Extra count stored after both groups. It is written, read and copied to the states, but
        /// GetCellStr does not print it.
        /// </summary>
        public sbyte number;

        /// <summary>
        /// Positive values append "(-n)" to their group. They are not in the stream, only in the
        /// state copies.
        /// </summary>
        public sbyte m_chNum1;
        public sbyte m_chNum2;

        public TTwoRowSteel()
        {
            ctype = 16;
        }

        /// <summary>
        /// Arguments are count, type, diameter for each group, then the extra count. The
        /// constructor also sets both bracket counts to 0.
        /// </summary>
        public TTwoRowSteel(sbyte n1, sbyte t1, sbyte d1, sbyte n2, sbyte t2, sbyte d2, sbyte n)
        {
            ctype = 16;
            number1 = n1;
            type1 = t1;
            diameter1 = d1;

            number2 = n2;
            type2 = t2;
            diameter2 = d2;

            number = n;
            m_chNum1 = m_chNum2 = 0;
        }
        /// <summary>
        /// Layout is ctype, ashow, the first group's three sbytes, the second group's three, then
        /// number.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(number1);
            stream.Write(type1);
            stream.Write(diameter1);

            stream.Write(number2);
            stream.Write(type2);
            stream.Write(diameter2);

            stream.Write(number);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number1 = stream.ReadSByte();
            type1 = stream.ReadSByte();
            diameter1 = stream.ReadSByte();

            number2 = stream.ReadSByte();
            type2 = stream.ReadSByte();
            diameter2 = stream.ReadSByte();

            number = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Copies all ten fields, bracket counts included, into the shared TwoRowSteel slot;
        /// StatesToSize mirrors the list.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1 = diameter1;
            TGsGlobal.WStates.Parameter.TwoRowSteel.type1 = type1;
            TGsGlobal.WStates.Parameter.TwoRowSteel.number1 = number1;

            TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2 = diameter2;
            TGsGlobal.WStates.Parameter.TwoRowSteel.type2 = type2;
            TGsGlobal.WStates.Parameter.TwoRowSteel.number2 = number2;

            TGsGlobal.WStates.Parameter.TwoRowSteel.number = number;
            TGsGlobal.WStates.Parameter.TwoRowSteel.ashow = ashow;

            TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 = m_chNum1;
            TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 = m_chNum2;
        }

        public override void StatesToSize()
        {
            diameter1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
            type1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
            number1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;

            diameter2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
            type2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
            number2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;

            number = TGsGlobal.WStates.Parameter.TwoRowSteel.number;
            ashow = TGsGlobal.WStates.Parameter.TwoRowSteel.ashow;

            m_chNum1 = TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1;
            m_chNum2 = TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2;
        }

        /// <summary>
        /// m_chBottomSteel is a TCell field. At 0 the first group comes before the "/" and
        /// otherwise the second group does. Example: number1=4, diameter1=25, number2=2,
        /// diameter2=22, no brackets gives "4", type1's symbol, "25/2", type2's symbol, "22", or
        /// the reverse order.
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str = "";
            if (m_chBottomSteel == 0)
            {
                if (m_chNum1 > 0)
                {
                    str = string.Format("{0}{1}{2}(-{3})",
                        number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1),
                        diameter1, m_chNum1);
                }
                else
                {
                    str = string.Format("{0}{1}{2}",
                        number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1);
                }
                str += "/";
                string strtemp;
                if (m_chNum2 > 0)
                {
                    strtemp = string.Format("{0}{1}{2}(-{3})",
                        number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type2),
                        diameter2, m_chNum2);
                }
                else
                {
                    strtemp = string.Format("{0}{1}{2}",
                        number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type2), diameter2);
                }
                str += strtemp;
            }
            else
            {
                // Mirror of the branch above, with the groups swapped and each group keeping its
                // own bracket count.
                if (m_chNum2 > 0)
                {
                    str = string.Format("{0}{1}{2}(-{3})",
                        number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type2),
                        diameter2, m_chNum2);
                }
                else
                {
                    str = string.Format("{0}{1}{2}",
                        number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type2), diameter2);
                }

                str += "/";
                string strtemp;
                if (m_chNum1 > 0)
                {
                    strtemp = string.Format("{0}{1}{2}(-{3})",
                        number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1),
                        diameter1, m_chNum1);
                }
                else
                {
                    strtemp = string.Format("{0}{1}{2}",
                        number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1);
                }
                str += strtemp;
            }
            return str;

        }

    }

    /// <summary>
    /// 上下钢筋
    /// </summary>
    public class TUpDownSteel : TCell
    {
        /// <summary>
        /// Upper and lower groups, each as count, type and size. This kind has no bracket counts.
        /// </summary>
        public sbyte diameter1;
        public sbyte number1;
        public sbyte type1;

        public sbyte diameter2;
        public sbyte number2;
        public sbyte type2;

        public TUpDownSteel()
        {
            ctype = 17;
        }

        /// <summary>
        /// Argument order is count, type, diameter per group. ctype is assigned last, which makes
        /// no difference since nothing reads it here.
        /// </summary>
        public TUpDownSteel(sbyte n1, sbyte t1, sbyte d1, sbyte n2, sbyte t2, sbyte d2)
        {
            number1 = n1;
            type1 = t1;
            diameter1 = d1;

            number2 = n2;
            type2 = t2;
            diameter2 = d2;

            ctype = 17;
        }

        /// <summary>
        /// Layout is ctype, ashow, then three sbytes per group, the same as the "+" kind but under
        /// code 17.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            stream.Write(number1);
            stream.Write(type1);
            stream.Write(diameter1);

            stream.Write(number2);
            stream.Write(type2);
            stream.Write(diameter2);
        }

        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();

            number1 = stream.ReadSByte();
            type1 = stream.ReadSByte();
            diameter1 = stream.ReadSByte();

            number2 = stream.ReadSByte();
            type2 = stream.ReadSByte();
            diameter2 = stream.ReadSByte();
            return true;
        }

        /// <summary>
        /// Overwrites the shared UpDownSteel slot; StatesToSize restores the same seven fields.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.UpDownSteel.diameter1 = diameter1;
            TGsGlobal.WStates.Parameter.UpDownSteel.type1 = type1;
            TGsGlobal.WStates.Parameter.UpDownSteel.number1 = number1;

            TGsGlobal.WStates.Parameter.UpDownSteel.diameter2 = diameter2;
            TGsGlobal.WStates.Parameter.UpDownSteel.type2 = type2;
            TGsGlobal.WStates.Parameter.UpDownSteel.number2 = number2;

            TGsGlobal.WStates.Parameter.UpDownSteel.ashow = ashow;
        }

        public override void StatesToSize()
        {
            diameter1 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter1;
            type1 = TGsGlobal.WStates.Parameter.UpDownSteel.type1;
            number1 = TGsGlobal.WStates.Parameter.UpDownSteel.number1;

            diameter2 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter2;
            type2 = TGsGlobal.WStates.Parameter.UpDownSteel.type2;
            number2 = TGsGlobal.WStates.Parameter.UpDownSteel.number2;

            ashow = TGsGlobal.WStates.Parameter.UpDownSteel.ashow;
        }

        /// <summary>
        /// Joins the groups with "|" and no bracket parts, printing counts with their sign. For
        /// example, number1=3, diameter1=20, number2=2, diameter2=18 gives "3", a symbol, "20|2", a
        /// symbol, "18".
        /// </summary>
        public override string GetCellStr(bool wflag = false)
        {
            string str = string.Format("{0}{1}{2}",
                       number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(type1), diameter1);
            str = str + "|";
            string strtemp = string.Format("{0}{1}{2}",
                number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type2), diameter2);
            str = str + strtemp;
            return str;
        }

    }

    /// <summary>
    /// 分式
    /// </summary>
    public class TFractor : TCell
    {
        /// <summary>
        /// Two strings for the upper and lower parts. No GetCellStr override here.
        /// </summary>
        public string numerator;
        public string denominator;

        public TFractor()
        {
            ctype = 18;
        }

        /// <summary>
        /// Both strings go through CyriLin.WriteString with the argument 7.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);

            CyriLin.WriteString(stream, numerator, 7);
            CyriLin.WriteString(stream, denominator, 7);
        }

        /// <summary>
        /// Read uses the matching CyriLin.ReadString with the same 7, so the Write and Read
        /// arguments must change together.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            numerator = CyriLin.ReadString(stream, 7);
            denominator = CyriLin.ReadString(stream, 7);

            return true;
        }

        /// <summary>
        /// Overwrites the shared Fractor slot; StatesToSize restores the same three fields.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Fractor.numerator = numerator;
            TGsGlobal.WStates.Parameter.Fractor.denominator = denominator;
            TGsGlobal.WStates.Parameter.Fractor.ashow = ashow;
        }

        public override void StatesToSize()
        {
            numerator = TGsGlobal.WStates.Parameter.Fractor.numerator;
            denominator = TGsGlobal.WStates.Parameter.Fractor.denominator;
            ashow = TGsGlobal.WStates.Parameter.Fractor.ashow;
        }
    }
}
