/*
 * Models finite-element loads that carry a 1-based load-case number and a direction code. The base
 * class combines case name, direction text and load text into a family type name. Uniform
 * temperature, gradient temperature and arbitrary vertical load each parse themselves from a short
 * text form ("T20", "△T10", "P5X0,0.5,1Y100,200,100") or from table text, and write back the
 * matching text through GetLoadStr. They also copy and compare same-type loads with tolerances and
 * mirror themselves in ChangeDir. Through RevitToRENVEVEL they hand their values to
 * CssCadInterface.SetGJLoadParam with a fixed style code per type. The base class's remaining
 * virtual members are no-op defaults.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoNia
{
    /// <summary>
    /// 荷载基类
    /// </summary>
    public class CFemLoad : TGraph
    {
        /// <summary>
        /// 工况号
        /// </summary>
        public short m_oCaseNo;
        /// <summary>
        /// 坐标方向
        /// </summary>
        public sbyte m_chCoord;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CFemLoad()
            : base()
        {
            // Code 6 is the value GetDirStr renders as an empty string, so a fresh load adds no
            // direction text to its name.
            m_oCaseNo = 1;
            m_chCoord = 6;
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~CFemLoad()
        {

        }
        /// <summary>
        /// 获取工况字符串
        /// </summary>
        /// <returns></returns>
        public string GetCaseNoStr()
        {
            string strRes;
            // m_oCaseNo is 1-based: case 2 reads szWorkNameList[1]. A case number above the list
            // count gives an empty string instead of indexing past the end.
            if (m_oCaseNo <= TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count)
            {
                strRes = TGsGlobal.States.m_cGeneralInform.szWorkNameList[m_oCaseNo - 1].szSimpleWorkName;
            }
            else
            {
                strRes = "";
            }
            return strRes;
        }
        /// <summary>
        /// 获取方向字符串
        /// </summary>
        /// <returns></returns>
        public virtual string GetDirStr()
        {
            // Codes 4 and 5 give the global X and Y labels and 1 to 3 the local-axis labels. Every
            // other value, apart from 6, falls through to the gravity-direction label.
            if (m_chCoord == 6)
            {
                return "";
            }
            if (m_chCoord == 4)
            {
                return "总体X";
            }
            if (m_chCoord == 5)
            {
                return "总体Y";
            }
            if (m_chCoord == 1)
            {
                return "局部1";

            }
            if (m_chCoord == 2)
            {
                return "局部2";
            }
            if (m_chCoord == 3)
            {
                return "局部3";

            }
            return "重力方向";
        }
        /// <summary>
        /// 获取族类型名称
        /// </summary>
        /// <returns></returns>
        public virtual string GetFamilySymabolName()
        {
            // For a case whose short name is A, code 6 and a uniform temperature of 20, this gives
            // "A" + "" + "T20" = "AT20".
            string caseStr = GetCaseNoStr();
            string dir = GetDirStr();
            string load = GetLoadStr();
            return caseStr + dir + load;
        }
        /// <summary>
        /// 获取荷载字符串
        /// </summary>
        /// <returns></returns>
        public virtual string GetLoadStr()
        {
            // The base returns no load text, so a plain CFemLoad name is only the case and
            // direction parts.
            return "";
        }
        /// <summary>
        /// 从RevitStd数据生成GS数据
        /// </summary>
        public virtual void RevitToRENVEVEL()
        {

        }
        /// <summary>
        /// 复制函数
        /// </summary>
        /// <param name="src"></param>
        public virtual void Copy(CFemLoad src)
        {

        }
        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="stream"></param>
        public virtual void Write(System.IO.BinaryWriter stream)
        {
        }
        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="stream"></param>
        public virtual bool Read(System.IO.BinaryReader stream)
        {
            // The base reads nothing and reports success; subclasses that store data must override
            // Read and Write together.
            return true;
        }
        /// <summary>
        /// 镜像函数
        /// </summary>
        /// <param name="fLen"></param>
        public virtual void ChangeDir(float fLen = 0)
        {

        }
        /// <summary>
        /// 增加长度函数
        /// </summary>
        /// <param name="fLen"></param>
        public virtual void AddLength(float fLen = 0)
        {
        }
        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="pFemLoad"></param>
        /// <returns></returns>
        public virtual bool EqualLoad(CFemLoad pFemLoad)
        {
            // Base loads never compare equal; only the overrides below can report a match.
            return false;
        }
    }
    /// <summary>
    /// 节点荷载
    /// </summary>
    public class CFemNodeLoad : CFemLoad
    {

        public CFemNodeLoad()
            : base()
        {
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CFemNodeLoad()
        {

        }
    }

    /// <summary>
    /// 构件荷载
    /// </summary>
    public class CFemEleLoad : CFemLoad
    {

        public CFemEleLoad()
            : base()
        {
        }
        ~CFemEleLoad()
        {
        }
    }
    /// <summary>
    /// 均匀温度
    /// </summary>
    public class CFemDeltT : CFemEleLoad
    {
        // 均匀温度：
        public float m_fDeltT = 20;
        public CFemDeltT()
            : base()
        {

        }
        public CFemDeltT(CssCadInterface.CGSLoadParam cLoadParam)
            : base()
        {
            // Takes only the temperature from the parameters; case and direction stay at the base
            // defaults 1 and 6.
            m_fDeltT = cLoadParam.DeltT.fDeltT;
        }
        /// <summary>
        ///复制函数
        /// </summary>
        /// <param name="src"></param>
        public override void Copy(CFemLoad src)
        {
            // 这个类型检查是很有必要的，否侧有可能会崩
            if (typeof(CFemDeltT) == src.GetType())
            {
                // Runs only when src is exactly CFemDeltT, not a subclass, so the cast below
                // cannot fail. For any other type this load is left unchanged.
                m_chCoord = src.m_chCoord;
                m_oCaseNo = src.m_oCaseNo;
                CFemDeltT pSrc = (CFemDeltT)src;
                m_fDeltT = pSrc.m_fDeltT;
            }
        }
        /// <summary>
        /// 生成GS荷载
        /// </summary>
        public override void RevitToRENVEVEL()
        {
            // The interface takes a one-element parameter array and two 30-value arrays. Here only
            // the temperature is filled and the value arrays stay zeroed.
            CssCadInterface.CGSLoadIOParams[] cGSLoad = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoad[0] = new CssCadInterface.CGSLoadIOParams();

            float[] fValues1 = new float[30];
            float[] fValues2 = new float[30];

            sbyte chStyle = 10;
            cGSLoad[0].cGSLoadIOParam.DeltT.fDeltT = m_fDeltT;
            // Passes the first array elements by reference along with style 10. Case and direction
            // go through ref, so the call can write back into this object's fields.
            CssCadInterface.SetGJLoadParam(ref chStyle, ref m_oCaseNo, ref m_chCoord, ref fValues1[0], ref fValues2[0], ref cGSLoad[0]);
        }
        /// <summary>
        /// 从字符串中获取荷载
        /// </summary>
        /// <param name="oCaseNo"></param>
        /// <param name="chCoord"></param>
        /// <param name="cLoadStr"></param>
        /// <param name="pLoadHead"></param>
        /// <returns></returns>
        public static CFemDeltT GetLoadFromStr(Int16 oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemDeltT pFemDeltT = null;
            int iindex;
            // Text containing "△" is left to CFemGradT.GetLoadFromStr and returns null here, so
            // the two parsers split inputs by that character.
            iindex = cLoadStr.IndexOf("△");
            if (iindex < 0)
            {
                // 本来想用"ΔT"的,字符选择配置之间的兼容性，所以采用了T
                iindex = cLoadStr.IndexOf("T");
                if (iindex >= 0)
                {
                    //* 读取整体升温
                    string TStr = cLoadStr.Substring(iindex + 1);
                    // "T25" gives "25" and a load of 25; a bare "T" leaves nothing after it and
                    // returns null.
                    if (TStr.Length > 0)
                    {
                        pFemDeltT = new CFemDeltT();
                        pFemDeltT.m_oCaseNo = oCaseNo;
                        pFemDeltT.m_chCoord = chCoord;
                        // Text after T that is not a number still yields a load, with temperature
                        // 0; it is appended to pLoadHead when a list is given.
                        if (!float.TryParse(TStr, out pFemDeltT.m_fDeltT))
                        {
                            pFemDeltT.m_fDeltT = 0;
                        }
                        if (pLoadHead != null)
                        {
                            pLoadHead.AddLast(pFemDeltT);
                        }
                    }
                }
            }
            return pFemDeltT;
        }
        /// <summary>
        /// 获取载荷字符串
        /// </summary>
        /// <returns></returns>
        public override string GetLoadStr()
        {
            // 20 becomes "T20", the same form GetLoadFromStr parses back.
            return "T" + m_fDeltT.ToString();
        }

        public static CFemDeltT GetLoadFromTableString(sbyte coord, Int16 caseNo, string sData)
        {
            CFemDeltT res = new CFemDeltT();
            res.m_oCaseNo = caseNo;
            res.m_chCoord = coord;
            // sData must be at least one character long; its first character is dropped and the
            // rest converted with CyriLin.StringToFloat.
            sData = sData.ToUpper().Substring(1);
            res.m_fDeltT = CyriLin.StringToFloat(sData);
            return res;
        }

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="pFemLoad"></param>
        /// <returns></returns>
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            // Requires the exact same type and case number and temperatures within 0.1, so 20 and
            // 20.05 are equal. The direction code is not compared here.
            if (pFemLoad.GetType() != typeof(CFemDeltT))
            {
                return false;
            }
            if (m_oCaseNo != pFemLoad.m_oCaseNo)
            {
                return false;
            }
            CFemDeltT pq = (CFemDeltT)pFemLoad;
            if (Math.Abs(m_fDeltT - pq.m_fDeltT) > 0.1f)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 梯度温度
    /// </summary>
    public class CFemGradT : CFemEleLoad
    {
        // 梯度温度：
        public float m_fDeltT = 10;
        public CFemGradT()
            : base()
        {

        }
        public CFemGradT(CssCadInterface.CGSLoadParam cLoadParam)
            : base()
        {
            // Takes only the gradient value; case and direction remain 1 and 6.
            m_fDeltT = cLoadParam.GradT.fDeltT;
        }
        /// <summary>
        /// 复制函数
        /// </summary>
        /// <param name="src"></param>
        public override void Copy(CFemLoad src)
        {
            // 这个类型检查是很有必要的，否侧有可能会崩
            if (typeof(CFemGradT) == src.GetType())
            {
                m_chCoord = src.m_chCoord;
                m_oCaseNo = src.m_oCaseNo;
                CFemGradT pSrc = (CFemGradT)src;
                m_fDeltT = pSrc.m_fDeltT;
            }
        }

        public override void RevitToRENVEVEL()
        {
            CssCadInterface.CGSLoadIOParams[] cGSLoad = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoad[0] = new CssCadInterface.CGSLoadIOParams();
            float[] fValues1 = new float[30];
            float[] fValues2 = new float[30];
            // Style 81 marks this as the gradient load when the value is handed to SetGJLoadParam.
            sbyte chStyle = 81;
            cGSLoad[0].cGSLoadIOParam.GradT.fDeltT = m_fDeltT;
            CssCadInterface.SetGJLoadParam(ref chStyle, ref m_oCaseNo, ref m_chCoord, ref fValues1[0], ref fValues2[0], ref cGSLoad[0]);
        }

        /// <summary>
        /// 获取梯度温度
        /// </summary>
        /// <param name="oCaseNo"></param>
        /// <param name="chCoord"></param>
        /// <param name="cLoadStr"></param>
        /// <param name="pLoadHead"></param>
        /// <returns></returns>
        public static CFemGradT GetLoadFromStr(Int16 oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemGradT pFemGradT = null;
            int iindex;
            iindex = cLoadStr.IndexOf("△");
            // Only text containing "△" is handled here. The value is everything after the first
            // "T", so "△T15" gives 15, and a non-numeric remainder gives 0.
            if (iindex >= 0)
            {
                //* 读取梯度温度
                iindex = cLoadStr.IndexOf("T");
                if (iindex >= 0)
                {
                    string TStr = cLoadStr.Substring(iindex + 1);
                    if (TStr.Length > 0)
                    {
                        pFemGradT = new CFemGradT();
                        pFemGradT.m_oCaseNo = oCaseNo;
                        pFemGradT.m_chCoord = chCoord;
                        if (!float.TryParse(TStr, out pFemGradT.m_fDeltT))
                        {
                            pFemGradT.m_fDeltT = 0;
                        }
                        if (pLoadHead != null)
                        {
                            pLoadHead.AddLast(pFemGradT);
                        }
                    }
                }
            }
            return pFemGradT;
        }
        /// <summary>
        /// 获取荷载字符串
        /// </summary>
        /// <returns></returns>
        public override string GetLoadStr()
        {
            // Writes the "△T" prefix so that GetLoadFromStr routes the text back to this class.
            return "△T" + m_fDeltT.ToString();
        }

        public static CFemGradT GetLoadFromTableString(sbyte coord, Int16 caseNo, string sData)
        {
            CFemGradT res = new CFemGradT();
            res.m_oCaseNo = caseNo;
            res.m_chCoord = coord;
            // Drops the first three characters, so sData must be at least three long.
            sData = sData.ToUpper().Substring(3);
            res.m_fDeltT = CyriLin.StringToFloat(sData);
            return res;
        }
        /// <summary>
        /// 镜像函数
        /// </summary>
        /// <param name="fLen"></param>
        public override void ChangeDir(float fLen = 0)
        {
            // An fLen below 0.001, including the default 0, negates the gradient for codes 1 and
            // 3. A longer fLen negates it for codes 1 and 2. For example, code 3 flips at fLen 0
            // but not at fLen 2, and any other code never flips.
            if (fLen < 0.001)
            {
                if (m_chCoord == 1)
                {
                    m_fDeltT = -m_fDeltT;
                }
                else if (m_chCoord == 3)
                {
                    m_fDeltT = -m_fDeltT;
                }
            }
            else
            {
                if (m_chCoord == 1)
                {
                    m_fDeltT = -m_fDeltT;
                }
                else if (m_chCoord == 2)
                {
                    m_fDeltT = -m_fDeltT;
                }
            }
        }
        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="pFemLoad"></param>
        /// <returns></returns>
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            if (pFemLoad.GetType() != typeof(CFemGradT))
            {
                return false;
            }
            if (m_oCaseNo != pFemLoad.m_oCaseNo)
            {
                return false;
            }
            // Unlike the uniform case, the direction code must match too, and gradients must lie
            // within 0.1.
            if (m_chCoord != pFemLoad.m_chCoord)
            {
                return false;
            }
            CFemGradT pq = (CFemGradT)pFemLoad;
            if (Math.Abs(m_fDeltT - pq.m_fDeltT) > 0.1f)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 任意竖向荷载
    /// </summary>
    public class CFemBroken : CFemEleLoad
    {
        //* 偏心荷载的位置
        public TLinkedList<TCoord> m_pOffsets;
        //* 偏心荷载的值
        public float m_fP = 5;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CFemBroken()
            : base()
        {
            // A fresh load uses direction code 3, P = 5 and five points at x 0, 0.25, 0.5, 0.75,
            // 1, with y alternating 0.1, 0.2, 0.1, 0.2, 0.1.
            m_chCoord = 3;
            m_pOffsets = new TLinkedList<TCoord>();
            TCoord pCoord = new TCoord();
            pCoord.x = 0;
            pCoord.y = 0.1f;
            m_pOffsets.AddLast(pCoord);
            pCoord = new TCoord();
            pCoord.x = 0.25f;
            pCoord.y = 0.2f;
            m_pOffsets.AddLast(pCoord);
            pCoord = new TCoord();
            pCoord.x = 0.5f;
            pCoord.y = 0.1f;
            m_pOffsets.AddLast(pCoord);
            pCoord = new TCoord();
            pCoord.x = 0.75f;
            pCoord.y = 0.2f;
            m_pOffsets.AddLast(pCoord);
            pCoord = new TCoord();
            pCoord.x = 1;
            pCoord.y = 0.1f;
            m_pOffsets.AddLast(pCoord);
        }
        /// <summary>
        /// 由荷载参数构造
        /// </summary>
        /// <param name="cLoadParam"></param>
        public CFemBroken(CssCadInterface.CGSLoadParam cLoadParam, float[] pValues1, float[] pValues2)
            : base()
        {
            // This constructor does not run the parameterless one, so the point list is still null
            // here and gets created. Case and direction stay at the base defaults 1 and 6.
            m_fP = cLoadParam.Broken.fP;
            if (m_pOffsets == null)
            {
                m_pOffsets = new TLinkedList<TCoord>();
            }
            else
            {
                m_pOffsets.Clear();
            }
            // Reads oRelativeNum points, x from pValues1 and y from pValues2, so both arrays must
            // hold at least that many values.
            int N = (int)cLoadParam.Broken.oRelativeNum;
            {
                for (int i = 0; i < N; i++)
                {
                    TCoord dot = new TCoord();
                    dot.x = pValues1[i];
                    dot.y = pValues2[i];
                    m_pOffsets.AddLast(dot);
                }
            }
        }
        /// <summary>
        /// 复制函数
        /// </summary>
        /// <param name="src"></param>
        public override void Copy(CFemLoad src)
        {
            // 这个类型检查是很有必要的，否侧有可能会崩
            if (typeof(CFemBroken) == src.GetType())
            {
                m_chCoord = src.m_chCoord;
                m_oCaseNo = src.m_oCaseNo;
                CFemBroken pSrc = (CFemBroken)src;
                m_fP = pSrc.m_fP;
                {
                    // Copies each point into a new TCoord so that the two loads do not share point
                    // objects.
                    m_pOffsets.Clear();
                    foreach (var v in pSrc.m_pOffsets)
                    {
                        TCoord pCoord = new TCoord();
                        pCoord.x = v.x;
                        pCoord.y = v.y;
                        m_pOffsets.AddLast(pCoord);
                    }
                }
            }
        }

        /// <summary>
        /// 生成GS荷载
        /// </summary>
        public override void RevitToRENVEVEL()
        {

            CssCadInterface.CGSLoadIOParams[] cGSLoad = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoad[0] = new CssCadInterface.CGSLoadIOParams();
            float[] fValues1 = new float[30];
            float[] fValues2 = new float[30];
            // Style 24 identifies this load type; up to 30 points go into the two value arrays.
            sbyte chStyle = 24;
            int i;
            cGSLoad[0].cGSLoadIOParam.Broken.fP = m_fP;
            // The count sent is capped at 30, matching the points copied into the arrays.
            cGSLoad[0].cGSLoadIOParam.Broken.oRelativeNum = (short)Math.Min(m_pOffsets.Count, 30);
            i = 0;
            foreach (var pCoord in m_pOffsets)
            {
                fValues1[i] = pCoord.x;
                fValues2[i] = pCoord.y;
                i++;
                // Stops after the 30th point, matching the array size and the count capped above.
                if (i == 30)
                {
                    break;
                }
            }
            CssCadInterface.SetGJLoadParam(ref chStyle, ref m_oCaseNo, ref m_chCoord, ref fValues1[0], ref fValues2[0], ref cGSLoad[0]);
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CFemBroken()
        {
            if (m_pOffsets != null)
            {
                m_pOffsets.Clear();
                m_pOffsets = null;
            }
        }
        /// <summary>
        /// 获取任意竖向荷载
        /// </summary>
        /// <param name="oCaseNo"></param>
        /// <param name="chCoord"></param>
        /// <param name="cLoadStr"></param>
        /// <param name="pLoadHead"></param>
        /// <returns></returns>
        public static CFemBroken GetLoadFromStr(Int16 oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemBroken pFemBroken = null;
            int iindex;
            // Expected form is P<value>X<x list>Y<y list>. For "P5X0,0.5,1Y100,200,100": PLoadStr
            // "5", XLoadStr "0,0.5,1", YLoadStr "100,200,100". Any empty piece or missing letter
            // returns null.
            iindex = cLoadStr.IndexOf("P");
            if (iindex >= 0)
            {
                //* 读取偏心荷载
                string PStr = cLoadStr.Substring(iindex + 1);
                if (PStr.Length > 0)
                {
                    iindex = PStr.IndexOf("X");
                    if (iindex >= 0)
                    {
                        string XLoadStr = PStr.Substring(iindex + 1);
                        if (XLoadStr.Length > 0)
                        {
                            // Removing from the X position keeps only the text between P and X,
                            // the load value.
                            string PLoadStr = PStr.Remove(iindex);
                            if (PLoadStr.Length > 0)
                            {
                                iindex = XLoadStr.IndexOf("Y");
                                if (iindex >= 0)
                                {
                                    string YLoadStr = XLoadStr.Substring(iindex + 1);
                                    if (YLoadStr.Length > 0)
                                    {
                                        XLoadStr = XLoadStr.Remove(iindex);
                                        if (XLoadStr.Length > 0)
                                        {
                                            //* 得到相对坐标
                                            char[] spaceSept = { ',' };
                                            string[] xLoadArray = new string[20];
                                            string[] yLoadArray = new string[20];
                                            xLoadArray = XLoadStr.Split(spaceSept);
                                            yLoadArray = YLoadStr.Split(spaceSept);
                                            // Both comma lists must have the same, non-zero
                                            // length; otherwise nothing is created.
                                            if (xLoadArray.Length > 0 && xLoadArray.Length == yLoadArray.Length)
                                            {
                                                pFemBroken = new CFemBroken();
                                                pFemBroken.m_pOffsets.Clear();
                                                pFemBroken.m_oCaseNo = oCaseNo;
                                                pFemBroken.m_chCoord = chCoord;
                                                if (!float.TryParse(PLoadStr, out pFemBroken.m_fP))
                                                {
                                                    pFemBroken.m_fP = 0;
                                                }
                                                {
                                                    TCoord pCoord;
                                                    for (int i = 0; i < xLoadArray.Length; i++)
                                                    {
                                                        pCoord = new TCoord();
                                                        if (!float.TryParse(xLoadArray[i], out pCoord.x))
                                                        {
                                                            // An unreadable x falls back to even spacing: with
                                                            // three points, index 1 becomes 1/2 = 0.5.
                                                            pCoord.x = i / (float)(xLoadArray.Length - 1);
                                                        }
                                                        if (!float.TryParse(yLoadArray[i], out pCoord.y))
                                                        {
                                                            pCoord.y = 0;
                                                        }
                                                        else
                                                        {
                                                            // Parsed y values are scaled by 0.001, the inverse
                                                            // of the TGsGlobal.mTomm conversion GetLoadStr
                                                            // applies. The example's 100 becomes 0.1, and an
                                                            // unreadable y becomes 0.
                                                            pCoord.y = 0.001f * pCoord.y;
                                                        }
                                                        pFemBroken.m_pOffsets.AddLast(pCoord);
                                                    }
                                                }
                                                if (pLoadHead != null)
                                                {
                                                    pLoadHead.AddLast(pFemBroken);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return pFemBroken;
        }
        /// <summary>
        /// 获取荷载字符串
        /// </summary>
        /// <returns></returns>
        public override string GetLoadStr()
        {
            string XString = "";
            string YString = "";
            if (m_pOffsets != null && m_pOffsets.First != null)
            {
                int iTempZ;
                var labelPtr = m_pOffsets.First;
                do
                {
                    // Each y is turned into an integer by TGsGlobal.mTomm before printing. Every
                    // point but the last gets a trailing comma, giving lists such as "0,0.5,1".
                    iTempZ = TGsGlobal.mTomm(labelPtr.Value.y);
                    if (labelPtr != m_pOffsets.Last)
                    {
                        XString += labelPtr.Value.x + ",";
                        YString += iTempZ + ",";
                    }
                    else
                    {
                        XString += labelPtr.Value.x;
                        YString += iTempZ;
                    }
                    labelPtr = labelPtr.Next;
                }
                while (labelPtr != null);
            }
            // Produces the same P…X…Y… layout GetLoadFromStr reads, so a load written here can be
            // parsed back.
            return "P" + m_fP + "X" + XString + "Y" + YString;
        }
        /// <summary>
        /// 获取方向字符串
        /// </summary>
        /// <returns></returns>
        public override string GetDirStr()
        {
            // Code 2 is labelled as the 1-2 plane and every other code as the 1-3 plane.
            if (m_chCoord == 2)
            {
                return "12面";
            }
            else
            {
                return "13面";
            }
        }

        public static CFemBroken GetLoadFromTableString(bool bIsColumn, sbyte coord, Int16 caseNo, string sData)
        {
            CFemBroken res = new CFemBroken();
            res.m_pOffsets.Clear();
            res.m_oCaseNo = caseNo;
            res.m_chCoord = coord;
            string xZStr, yZStr;
            if (!bIsColumn)
            {
                // Each label, such as "X1,X2,X3=", is 9 characters long, which is why the
                // substrings below skip 9 past each label position.
                xZStr = "X1,X2,X3=";
                if (coord == 2)
                {
                    yZStr = "Y1,Y2,Y3=";
                }
                else
                {
                    yZStr = "Z1,Z2,Z3=";
                }
            }
            else
            {
                xZStr = "Z1,Z2,Z3=";
                if (coord == 1)
                {
                    yZStr = "X1,X2,X3=";
                }
                else
                {
                    yZStr = "Y1,Y2,Y3=";
                }
            }

            sData = sData.ToUpper();

            int p = sData.IndexOf("P");

            int XPos = sData.IndexOf(xZStr);
            int YPos = sData.IndexOf(yZStr);
            // After upper-casing, P and both labels must appear in the order P, x label, y label.
            // For a beam with code 3, "P5X1,X2,X3=0,1Z1,Z2,Z3=0.1,0.2" gives P "5", x "0,1" and y
            // "0.1,0.2".
            string sP = sData.Substring(p + 1, XPos - p - 1);
            string sX = sData.Substring(XPos + 9, YPos - XPos - 9);
            string sY = sData.Substring(YPos + 9);
            res.m_fP = CyriLin.StringToFloat(sP);

            List<float> listX = new List<float>();
            CyriLin.String.ParseDatas<float>(sX, ref listX, ",");

            List<float> listY = new List<float>();
            CyriLin.String.ParseDatas<float>(sY, ref listY, ",");

            // Only as many points as the shorter list are kept, and the y values are stored
            // exactly as parsed.
            int iCount = Math.Min(listX.Count, listY.Count);
            for (int i = 0; i < iCount; ++i)
            {
                res.m_pOffsets.AddLast(new TCoord(listX[i], listY[i]));
            }
            return res;
        }
        /// <summary>
        /// 镜像函数
        /// </summary>
        /// <param name="fLen"></param>
        public override void ChangeDir(float fLen = 0)
        {
            if (m_pOffsets != null && m_pOffsets.First != null)
            {
                // The reversed copy is taken with ToList before Clear, since Reverse is deferred
                // and would otherwise read the list after it had been emptied.
                List<TCoord> reversed = m_pOffsets.Reverse().ToList();
                m_pOffsets.Clear();
                foreach (TCoord coord in reversed)
                {
                    m_pOffsets.AddLast(coord);
                }
                var pFirst = m_pOffsets.First;
                do
                {
                    // Reversing the order and mapping x to 1 − x mirrors the shape along the
                    // member: (0, 0.1), (1, 0.3) becomes (0, 0.3), (1, 0.1). fLen is not used.
                    pFirst.item.x = 1 - pFirst.item.x;
                    pFirst = pFirst.Next;
                } while (pFirst != null);
                // Only on the 1-2 plane (code 2) are the offsets also negated.
                if (m_chCoord == 2)
                {
                    pFirst = m_pOffsets.First;
                    do
                    {
                        pFirst.item.y = -pFirst.item.y;
                        pFirst = pFirst.Next;
                    } while (pFirst != null);
                }
            }
        }
        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="pFemLoad"></param>
        /// <returns></returns>
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            if (pFemLoad.GetType() != typeof(CFemBroken))
            {
                return false;
            }
            if (m_oCaseNo != pFemLoad.m_oCaseNo)
            {
                return false;
            }
            if (m_chCoord != pFemLoad.m_chCoord)
            {
                return false;
            }
            CFemBroken pq = (CFemBroken)pFemLoad;
            if (Math.Abs(m_fP - pq.m_fP) > 0.001f)
            {
                return false;
            }
            // Equal only with the same type, case, direction, P within 0.001 and the same number
            // of points, each within 0.001 in x and y.
            if (m_pOffsets != null && m_pOffsets.First != null)
            {
                if (pq.m_pOffsets == null || pq.m_pOffsets.First == null)
                {
                    return false;
                }
                if (m_pOffsets.Count != pq.m_pOffsets.Count)
                {
                    return false;
                }
                var pFirst = m_pOffsets.First;
                var ppFirst = pq.m_pOffsets.First;
                do
                {
                    if (Math.Abs(pFirst.Value.x - ppFirst.Value.x) > 0.001f)
                    {
                        return false;
                    }
                    if (Math.Abs(pFirst.Value.y - ppFirst.Value.y) > 0.001f)
                    {
                        return false;
                    }
                    pFirst = pFirst.Next;
                    ppFirst = ppFirst.Next;
                } while (pFirst != null);
            }
            else
            {
                // Two loads without points count as equal, while one with points and one without
                // do not.
                if (pq.m_pOffsets != null && pq.m_pOffsets.First != null)
                {
                    return false;
                }
            }
            return true;
        }
    }

}
