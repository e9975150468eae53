/*
 * Holds one stair flight's geometry, material and load values, and moves them between memory, a
 * line-based text stream and a list of record strings. Write emits seven lines in a fixed order,
 * and Read consumes the same sequence back into the fields, so the two must change together. Clone
 * and IsEqual both cover all fifteen fields, so a new field must be added to each of them.
 * MakeARecordString turns a subset of the values into strings for a caller-supplied list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Xml.Serialization;

namespace PrivoNia
{
    // 表格的一个跨
    public class CStairSpan : ICloneable
    {
        public string m_sName = "1";  // 名字由起点连拷贝而来，表示再平台位置
        public float m_fStairSlabThick = 0.1f;  // 楼梯的厚度
        public float m_fStairSlabWidth = 1.5f;  // 楼梯的宽度
        public float m_fHeight = 3.0f;  // 梯段高度
        public float m_fStartPos = 1.0f;    // 靠近起始平台的一侧，上跑段的长度, 分界线到起始梯间墙的边线
        public float m_fEndPos = 1.0f;    // 靠近中间平台的一侧, 分界线到终止梯间墙的边线
        public float m_fStartH;   // 起始平台梁的标高

        /// <summary>
        /// The -1 values mark a material setting that has not been given. Read overwrites them, and
        /// Write keeps a class of -1 unchanged.
        /// </summary>
        public sbyte m_chConcreteClass = -1;   // 砼等级
        public float m_fMainSteel = -1.0f;  // 纵筋的级别
        public float m_fHoopSteel = -1.0f;  // 水平分布筋的级别
        public float m_fProtectThick = -1.0f;  // 保护层厚度
        public float m_fConcreteRou = -1.0f;  // 砼的容重
        public float m_fConcreteThermalDilatation = -1f;   // 砼线膨胀系数
        public float m_fStairDeadLoad = 1.5f;   // 楼梯板的恒载
        public float m_fStairLiveLoad = 2.0f;   // 楼梯板的活载

        public CStairSpan()
        {
        }

        ~CStairSpan()
        {
        }

        /// <summary>
        /// Every field is compared with exact equality, including the floats, so values that differ
        /// only in the last bit make the spans unequal. The argument must not be null, because its
        /// fields are read without a check.
        /// </summary>
        public virtual Boolean IsEqual(CStairSpan stairSpan)
        {
            if (m_sName != stairSpan.m_sName)
                return false;
            if (m_fStairSlabThick != stairSpan.m_fStairSlabThick)
                return false;
            if (m_fStairSlabWidth != stairSpan.m_fStairSlabWidth)
                return false;
            if (m_fHeight != stairSpan.m_fHeight)
                return false;
            if (m_fStartPos != stairSpan.m_fStartPos)
                return false;
            if (m_fEndPos != stairSpan.m_fEndPos)
                return false;
            if (m_fStartH != stairSpan.m_fStartH)
                return false;
            if (m_chConcreteClass != stairSpan.m_chConcreteClass)
                return false;
            if (m_fMainSteel != stairSpan.m_fMainSteel)
                return false;
            if (m_fHoopSteel != stairSpan.m_fHoopSteel)
                return false;
            if (m_fProtectThick != stairSpan.m_fProtectThick)
                return false;
            if (m_fConcreteRou != stairSpan.m_fConcreteRou)
                return false;
            if (m_fConcreteThermalDilatation != stairSpan.m_fConcreteThermalDilatation)
                return false;
            if (m_fStairDeadLoad != stairSpan.m_fStairDeadLoad)
                return false;
            if (m_fStairLiveLoad != stairSpan.m_fStairLiveLoad)
                return false;
            return true;
        }

        /// <summary>
        /// Each read step returns false as soon as a record fails, leaving the fields read so far
        /// already assigned. The record order mirrors Write: name, thickness/width/height,
        /// start/end/elevation, a count, density/expansion, class/steels/cover, then the loads.
        /// </summary>
        public Boolean Read(StreamReader streamReader)
        {
            int[] nValue = new int[1];
            float[] gsw = new float[6];

            m_sName = TGsGlobal.ReadAStringFromFile(streamReader);

            if (TGsGlobal.ReadDoublesFromFile(streamReader, 0, 3, ref gsw) == false)
                return false;
            m_fStairSlabThick = gsw[0];
            m_fStairSlabWidth = gsw[1];
            m_fHeight = gsw[2];

            if (TGsGlobal.ReadDoublesFromFile(streamReader, 0, 3, ref gsw) == false)
                return false;
            m_fStartPos = gsw[0];
            m_fEndPos = gsw[1];
            m_fStartH = gsw[2];

            if (TGsGlobal.ReadIntegersFromFile(streamReader, 0, 1, ref nValue) == false)
                return false;
            int nCount = nValue[0];

            if (TGsGlobal.ReadDoublesFromFile(streamReader, 0, 2, ref gsw) == false)
                return false;
            m_fConcreteRou = gsw[0];
            m_fConcreteThermalDilatation = gsw[1];

            // The class is stored as a float in the file. Nudging it away from zero before the
            // truncating cast keeps a value parsed as 29.99999 from becoming 29: 29.99999 + 0.0001
            // truncates to 30, and -2.99999 - 0.0001 truncates to -3.
            if (TGsGlobal.ReadDoublesFromFile(streamReader, 0, 4, ref gsw) == false)
                return false;
            if (gsw[0] < 0)
                m_chConcreteClass = (sbyte)(gsw[0] - 0.0001);
            else
                m_chConcreteClass = (sbyte)(gsw[0] + 0.0001);
            m_fMainSteel = gsw[1];
            m_fHoopSteel = gsw[2];
            m_fProtectThick = gsw[3];

            if (TGsGlobal.ReadDoublesFromFile(streamReader, 0, 2, ref gsw) == false)
                return false;
            m_fStairDeadLoad = gsw[0];
            m_fStairLiveLoad = gsw[1];

            return true;
        }

        public Boolean Write(StreamWriter streamWriter)
        {
            streamWriter.WriteLine(string.Format("{0}", m_sName));
            streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:F3},{2:F3}", (m_fStairSlabThick), (m_fStairSlabWidth), (m_fHeight)));
            streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:F3},{2:F3}", m_fStartPos, m_fEndPos, m_fStartH));

            // The count line is always 6, whatever the span holds.
            streamWriter.WriteLine(string.Format("{0:D}", 6));
            // The expansion coefficient keeps up to ten decimals, because F3 would write a
            // coefficient such as 0.00001 as 0.000.
            streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:0.##########}", (m_fConcreteRou), (m_fConcreteThermalDilatation)));

            // A negative class other than -1 is written as its absolute value, so -5 is saved as 5
            // and reads back as 5. The sign is lost on a round trip, while -1 survives.
            sbyte chConcreteClass = m_chConcreteClass;
            if ((chConcreteClass < 0) && (chConcreteClass != -1))
                chConcreteClass = (sbyte)(Math.Abs(chConcreteClass));
            streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:D},{1:F1},{2:F1},{3:F3}", chConcreteClass, 
                                                                               (m_fMainSteel), 
                                                                               (m_fHoopSteel),
                                                                               (m_fProtectThick)));

            streamWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:F3},{1:F3}", (m_fStairDeadLoad), (m_fStairLiveLoad)));
            // Write reports success unconditionally; exceptions from the stream are not caught
            // here.
            return true;
        }

        // 克隆
        public Object Clone()
        {
            // Every field is a value type or an immutable string, so the copy shares no mutable
            // state with the source. Callers must cast the returned Object back to CStairSpan.
            CStairSpan stairSpan = new CStairSpan();

            stairSpan.m_sName = m_sName;
            stairSpan.m_fStairSlabThick = m_fStairSlabThick;
            stairSpan.m_fStairSlabWidth = m_fStairSlabWidth;
            stairSpan.m_fHeight = m_fHeight;
            stairSpan.m_fStartPos = m_fStartPos;
            stairSpan.m_fEndPos = m_fEndPos;
            stairSpan.m_fStartH = m_fStartH;
            stairSpan.m_chConcreteClass = m_chConcreteClass;
            stairSpan.m_fMainSteel = m_fMainSteel;
            stairSpan.m_fHoopSteel = m_fHoopSteel;
            stairSpan.m_fProtectThick = m_fProtectThick;
            stairSpan.m_fConcreteRou = m_fConcreteRou;
            stairSpan.m_fConcreteThermalDilatation = m_fConcreteThermalDilatation;
            stairSpan.m_fStairDeadLoad = m_fStairDeadLoad;
            stairSpan.m_fStairLiveLoad = m_fStairLiveLoad;
            return stairSpan;
        }
        // 生成记录字符串
        public void MakeARecordString(float fStairSpanLen, ref List<string> sLibRecords)
        {
            // The list is cleared first, so any earlier entries are discarded. After the call it
            // holds exactly ten entries in this fixed order.
            sLibRecords.Clear();

            sLibRecords.Add(m_sName);   //名称
            // The {0:D} format accepts only integral values, so these entries rely on
            // TGsGlobal.mTomm returning an integer type.
            sLibRecords.Add(string.Format("{0:D}", TGsGlobal.mTomm(m_fStartPos)));  // 上跑段的长度
            sLibRecords.Add(string.Format("{0:D}", TGsGlobal.mTomm(m_fEndPos)));  // 下跑段的长度
            // The overall length comes from the caller and is not stored on the span.
            sLibRecords.Add(string.Format("{0:D}", TGsGlobal.mTomm(fStairSpanLen)));  // 整个楼梯的长度
            sLibRecords.Add(string.Format("{0:D}", TGsGlobal.mTomm(m_fStairSlabWidth)));
            sLibRecords.Add(string.Format("{0:D}", TGsGlobal.mTomm(m_fStartH)));
            sLibRecords.Add(string.Format("{0:D}", TGsGlobal.mTomm(m_fHeight)));
            sLibRecords.Add(string.Format("{0:D}", TGsGlobal.mTomm(m_fStairSlabThick)));  // 楼梯板厚
            // The loads are written as they are, with up to six decimals and no trailing zeros, so
            // 1.5 becomes "1.5".
            sLibRecords.Add(string.Format("{0:0.######}", m_fStairDeadLoad));  // 恒载
            sLibRecords.Add(string.Format("{0:0.######}", m_fStairLiveLoad));  // 活载
        }
    }
}
