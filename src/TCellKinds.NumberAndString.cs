/*
 * Cell kinds that each carry a numeric ctype code and serialize themselves to a binary stream.
 * Each kind also copies its fields to and from its own slot of the shared
 * TGsGlobal.WStates.Parameter. Write emits ctype, ashow and then the payload, while Read starts at
 * ashow, so the caller must consume the type code before calling Read. SizeToStates and
 * StatesToSize are mirror copies. A kind's global slot is shared by all its instances, so the
 * latest SizeToStates call decides what StatesToSize hands back.
 */
using System.Text;
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// Integer cell with type code 1, whose payload is one 16-bit value.
    /// </summary>
    public class TInteger : TCell
    {
        public TInteger()
        {
            ctype = 1;
        }
        public TInteger(short ii)
        {
            ctype = 1;
            i = ii;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.ctype);
            stream.Write(this.ashow);
            stream.Write(this.i);
        }
        /// <summary>
        /// Reads only ashow and i, because the type code has already been read. Always returns
        /// true; a stream that ends early makes BinaryReader throw EndOfStreamException instead.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            i = stream.ReadInt16();
            return true;
        }
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.Integer.i = i;
            TGsGlobal.WStates.Parameter.Integer.ashow = ashow;
        }
        public override void StatesToSize()
        {
            i = TGsGlobal.WStates.Parameter.Integer.i;
            ashow = TGsGlobal.WStates.Parameter.Integer.ashow;
        }
        /// <summary>
        /// With wflag the value is scaled by 0.001, so 1500 prints as "1.5". Float formatting
        /// follows the current culture.
        /// </summary>
        public override string GetCellStr(bool wflag = false) 
        {
            if (wflag)
                return (this.i * 0.001f).ToString();
            return this.i.ToString();
        }
        public short i;//整数
    }
    /// <summary>
    /// Text cell with type code 2, stored as a one-byte length followed by the bytes from
    /// Encoding.Default.
    /// </summary>
    public class TMyString : TCell
    {
        public TMyString()
        {
            ctype = 2;
        }
        public TMyString(string s)
        {
            ctype = 2;
            str = s;

        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(ctype);
            stream.Write(ashow);
            sbyte slen = 0;
            byte[] data;
            // GetBytes throws on null, so str must stay non-null; it starts as "".
            data = System.Text.Encoding.Default.GetBytes(str);
            // The length prefix is a signed byte, so at most 127 bytes are written. A 200-byte
            // string is stored as its first 127 bytes and reads back shortened.
            slen = (sbyte)System.Math.Min(data.Length, (int)sbyte.MaxValue);
            stream.Write(slen);
            if (slen > 0) 
                stream.Write(data, 0, slen);
        }
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            sbyte slength = stream.ReadSByte();
            // A zero length leaves str with its previous value rather than clearing it. Both Write
            // and Read use Encoding.Default, so text round-trips only between systems with the
            // same default encoding.
            if (slength > 0)
            {
                System.Text.Encoding encoding = System.Text.Encoding.Default;
                byte[] data = stream.ReadBytes((int)slength);
               str = encoding.GetString(data, 0, (int)slength);
            }
            return true;
        }
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.MyString.str = str;
            TGsGlobal.WStates.Parameter.MyString.ashow = ashow;
        }
        public override void StatesToSize()
        {
            str = TGsGlobal.WStates.Parameter.MyString.str;
            ashow = TGsGlobal.WStates.Parameter.MyString.ashow;
        }
        public override string GetCellStr(bool wflag = false) 
        {
            return str;
        }

        public string str="";//字符串
    }
    /// <summary>
    /// Type code 3. The payload is lowlayer, highlayer and number as 16-bit values in that order,
    /// and Read must keep the same order.
    /// </summary>
    public class TMajorNum : TCell
    {
        public TMajorNum()
        {
            ctype = 3;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.ctype);
            stream.Write(this.ashow);
            stream.Write(this.lowlayer);
            stream.Write(this.highlayer);
            stream.Write(this.number);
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
            TGsGlobal.WStates.Parameter.MajorNum.lowlayer = lowlayer;
            TGsGlobal.WStates.Parameter.MajorNum.highlayer = highlayer;
            TGsGlobal.WStates.Parameter.MajorNum.number = number;
            TGsGlobal.WStates.Parameter.MajorNum.ashow = ashow;
        }
        public override void StatesToSize()
        {
            lowlayer = TGsGlobal.WStates.Parameter.MajorNum.lowlayer;
            highlayer = TGsGlobal.WStates.Parameter.MajorNum.highlayer;
            number = TGsGlobal.WStates.Parameter.MajorNum.number;
            ashow = TGsGlobal.WStates.Parameter.MajorNum.ashow;
        }
        public short lowlayer;//底层
        public short highlayer;//顶层
        public short number;//编号
    }

    /// <summary>
    /// Type code 20. The stream layout is the same as TWMajorNum's; only the code and the global
    /// slot differ.
    /// </summary>
    public class TJKMajorNum : TCell
    {
        public TJKMajorNum()
        {
            ctype = 20;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.ctype);
            stream.Write(this.ashow);
            stream.Write(this.number);
        }
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number = stream.ReadInt16();
            return true;
        }
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.JKMajorNum.number = number;
            TGsGlobal.WStates.Parameter.JKMajorNum.ashow = ashow;
        }
        public override void StatesToSize()
        {
            number = TGsGlobal.WStates.Parameter.JKMajorNum.number;
            ashow = TGsGlobal.WStates.Parameter.JKMajorNum.ashow;
        }
        public short number;//编号
    }

    /// <summary>
    /// Type code 22, with the same ashow-then-number layout as TJKMajorNum.
    /// </summary>
    public class TWMajorNum : TCell
    {
        public TWMajorNum()
        {
            ctype = 22;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.ctype);
            stream.Write(this.ashow);
            stream.Write(this.number);
        }
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number = stream.ReadInt16();
            return true;
        }
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.WMajorNum.number = number;
            TGsGlobal.WStates.Parameter.WMajorNum.ashow = ashow;
        }
        public override void StatesToSize()
        {
            number = TGsGlobal.WStates.Parameter.WMajorNum.number;
            ashow = TGsGlobal.WStates.Parameter.WMajorNum.ashow;
        }
        public short number;//编号
    }

    /// <summary>
    /// A branch label stored through CyriLin string helpers with a length argument of 3. Write and
    /// Read must pass the same value for the stream to stay aligned.
    /// </summary>
    public class TBranchNum : TCell
    {
        public TBranchNum()
        {
            ctype = 4;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(this.ctype);
            stream.Write(this.ashow);
            CyriLin.WriteString(stream, number, 3, null);
        }
        public override bool Read(BinaryReader stream)
        {
            ashow = stream.ReadSByte();
            number = CyriLin.ReadString(stream, 3, null);
            return true;
        }
        /// <summary>
        /// The global slot holds the same string instance as the cell, so a null number is passed
        /// through unchanged in both directions.
        /// </summary>
        public override void SizeToStates()
        {
            TGsGlobal.WStates.Parameter.BranchNum.number = number;
            TGsGlobal.WStates.Parameter.BranchNum.ashow = ashow;
        }
        public override void StatesToSize()
        {
            number = TGsGlobal.WStates.Parameter.BranchNum.number;
            ashow = TGsGlobal.WStates.Parameter.BranchNum.ashow;
        }
        public string number;//编号
    }
}
