/*
 * Holds up to ten parallel entries, each a steel count, a type and a diameter, plus a second count
 * used as a parenthesised suffix, and builds a display string from them. Write and Read move the
 * count, type and diameter of every slot to and from a binary stream. SizeToStates and
 * StatesToSize copy all four arrays and ashow to and from the shared
 * TGsGlobal.WStates.Parameter.PlusSteels. Every loop that reads counts stops at the first slot
 * whose count is zero.
 */
using System;
using System.IO;

namespace PrivoNia {
    public class TPlusSteels : TCell {
        /// <summary>
        /// Slot i of each of the four arrays describes the same entry, so the arrays are always
        /// filled and read together.
        /// </summary>
        public sbyte[] diameter = new sbyte[10];
        public sbyte[] number = new sbyte[10];
        public sbyte[] type = new sbyte[10];
        public sbyte[] m_chNum = new sbyte[10];

        public TPlusSteels() {
            ctype = 42;
        }
        /// <summary>
        /// Copies diam.Length slots, so each argument must hold at least that many entries and
        /// diam.Length must not exceed 10.
        /// </summary>
        public TPlusSteels( sbyte[] num, sbyte[] typ, sbyte[] diam, sbyte[] chNum ) {
            ctype = 42;
            for( int i = 0; i < diam.Length; i++ ) {
                diameter[i] = diam[i];
                number[i] = num[i];
                type[i] = typ[i];
                m_chNum[i] = chNum[i];
            }
        }
        /// <summary>
        /// Stream layout is ctype, ashow, then ten triples of count, type, diameter; m_chNum is not
        /// written.
        /// </summary>
        public override void Write( BinaryWriter stream ) {
            stream.Write( ctype );
            stream.Write( ashow );
            for( int i = 0; i < 10; i++ ) {
                stream.Write( number[i] );
                stream.Write( type[i] );
                stream.Write( diameter[i] );
            }
        }
        /// <summary>
        /// Reads in Write's order but starts after ctype; m_chNum keeps whatever it held before.
        /// </summary>
        public override bool Read( BinaryReader stream ) {
            ashow = stream.ReadSByte();
            for( int i = 0; i < 10; i++ ) {
                number[i] = stream.ReadSByte();
                type[i] = stream.ReadSByte();
                diameter[i] = stream.ReadSByte();
            }
            return true;
        }
        public override void SizeToStates() {
            for( int i = 0; i < 10; i++ ) {
                TGsGlobal.WStates.Parameter.PlusSteels.diameter[i] = diameter[i];
                TGsGlobal.WStates.Parameter.PlusSteels.type[i] = type[i];
                TGsGlobal.WStates.Parameter.PlusSteels.number[i] = number[i];
                TGsGlobal.WStates.Parameter.PlusSteels.m_chNum[i] = m_chNum[i];
            }
            TGsGlobal.WStates.Parameter.PlusSteels.ashow = ashow;
        }
        public override void StatesToSize() { 
            for( int i = 0; i < 10; i++ ) {
                diameter[i] = TGsGlobal.WStates.Parameter.PlusSteels.diameter[i];
                type[i] = TGsGlobal.WStates.Parameter.PlusSteels.type[i];
                number[i] = TGsGlobal.WStates.Parameter.PlusSteels.number[i];
                m_chNum[i] = TGsGlobal.WStates.Parameter.PlusSteels.m_chNum[i];
            }
            ashow = TGsGlobal.WStates.Parameter.PlusSteels.ashow;
        }
        /// <summary>
        /// Absolute values are summed up to the first zero, e.g. counts {3, -2, 0, 5} give 5 and
        /// the 5 is never reached.
        /// </summary>
        public int GetSteelTotalNum() {
            int num = 0;
            for( int i = 0; i < 10; i++ ) {
                if( number[i] == 0 ) break;
                num += Math.Abs(number[i]);
            }
            return num;
        }

        public override string GetCellStr(bool wflag = false) {
            string buf = "";
            string cellstr = "";
            // With this flag set to 1, only positive counts are listed; negative ones are shown
            // only when no positive count exists.
            if( TGsGlobal.WStates.ShowParameter.chShowRestSteelInAColTable == 1 ) {
                //マイナス本数が存在するか確認
                bool mflag = false;
                for( int i = 0; i < 10; i++ ) {
                    if( number[i] == 0 ) break;
                    if( number[i] > 0 ) {
                        mflag = true;
                        // A "+" goes before positive entries after slot 0; negative entries carry
                        // their own minus sign from formatting.
                        if( i != 0 && number[i] > 0 ) cellstr += "+";
                        // Entry is count, steel symbol, diameter, and "(-n)" when m_chNum is
                        // positive, e.g. count 2, m_chNum 1 gives "2", symbol, diameter, "(-1)".
                        if( m_chNum[i] > 0 ) buf = string.Format("{0}{1}{2}(-{3})", number[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(type[i]), diameter[i], m_chNum[i]);
                        else buf = string.Format("{0}{1}{2}", number[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(type[i]), diameter[i]);
                        cellstr += buf;
                    }
                }
                //マイナス鉄筋
                if( !mflag ) {
                    // Reached only when the first pass found no positive count before a zero, so
                    // every listed count here is negative.
                    for( int i = 0; i < 10; i++ ) {
                        if( number[i] == 0 ) break;
                        if( i != 0 && number[i] > 0 ) cellstr += "+";
                        if( m_chNum[i] > 0 ) buf = string.Format("{0}{1}{2}(-{3})", number[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(type[i]), diameter[i], m_chNum[i]);
                        else buf = string.Format("{0}{1}{2}", number[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(type[i]), diameter[i]);
                        cellstr += buf;
                    }
                }
            } else {
                // Lists every entry up to the first zero, e.g. counts {2, -1} give the first
                // entry, then the second with no "+".
                for( int i = 0; i < 10; i++ ) {
                    if( number[i] == 0 ) break;
                    if( i != 0 && number[i] > 0 ) cellstr += "+";
                    if( m_chNum[i] > 0 ) buf = string.Format("{0}{1}{2}(-{3})", number[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(type[i]), diameter[i], m_chNum[i]);
                    else buf = string.Format("{0}{1}{2}", number[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(type[i]), diameter[i]);
                    cellstr += buf;
                }
            }
            buf = cellstr;
            return buf;
        }
    }
}
