// 概要:
//      墙板单元荷载类-均布荷载。


namespace PrivoNia
{
	using System;

    // 墙板均布荷载
    public class CFemPlainUniForce : CFemPlainLoad
    {
        /// <summary>
        /// Defaults to 2. The database string keeps the value unscaled, while
        /// GetLoadFromTableString multiplies it by 0.001.
        /// </summary>
        public float m_fF = 2f;        // 荷载值（单位：kN/m）

        public CFemPlainUniForce()
        {
        }

        /// <summary>
        /// The plate number and value come from the PlainUniForce member. The case number and
        /// coordinate system are left unset.
        /// </summary>
        public CFemPlainUniForce(CssCadInterface.CGSLoadParam cLoadParam)
        {
            m_chPlainNo = cLoadParam.PlainUniForce.chPlainNo;
            m_fF = cLoadParam.PlainUniForce.fF;
        }

        /// <summary>
        /// Copies only on an exact type match. Any other load leaves this object unchanged.
        /// </summary>
        public override void Copy(CFemLoad src)
        {
            if (typeof(CFemPlainUniForce) == src.GetType())
            {
                this.m_chCoord = src.m_chCoord;
                this.m_oCaseNo = src.m_oCaseNo;

                CFemPlainUniForce load = (CFemPlainUniForce)src;

                this.m_chPlainNo = load.m_chPlainNo;
                this.m_fF = load.m_fF;
            }
        }

        //将REVIT数据发送给GSCAD
        public override void RevitToRENVEVEL()
        {
            CssCadInterface.CGSLoadIOParams[] cGSLoadIOParams = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoadIOParams[0] = new CssCadInterface.CGSLoadIOParams();
            // Only the PlainUniForce member of the block carries data. The arrays stay zero.
            float[] fData1 = new float[30], fData2 = new float[30];
            sbyte chLoadType = 51;

            cGSLoadIOParams[0].cGSLoadIOParam.PlainUniForce.chPlainNo = this.m_chPlainNo;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainUniForce.fF = this.m_fF;

            CssCadInterface.SetGJLoadParam(ref chLoadType, ref this.m_oCaseNo, ref m_chCoord, ref fData1[0], ref fData2[0], ref cGSLoadIOParams[0]);
        }

        //数据库读取数据
        public static CFemPlainUniForce GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemPlainUniForce load = null;

            // The marker is a lowercase q, matched case-sensitively, and everything after the
            // first q is the value: "q3.5" gives 3.5. A missing q or nothing after it returns
            // null, and a value that fails to parse becomes 0.
            int iPos = cLoadStr.IndexOf("q");
            if (iPos < 0)
            {
                return load;
            }
            string nextString = cLoadStr.Substring(iPos + 1);
            if (nextString.Length <= 0)
            {
                return load;
            }

            load = new CFemPlainUniForce();
            load.m_oCaseNo = oCaseNo;
            load.m_chCoord = chCoord;
            if (!float.TryParse(nextString, out load.m_fF))
            {
                load.m_fF = 0;
            }

            // The load is added only when a list is given. The plate number is not set here.
            if (pLoadHead != null)
            {
                pLoadHead.AddLast(load);
            }

            return load;
        }

        public override string GetLoadStr()
        {
            string str;

            // Writes "q<value>", which GetLoadFromStr reads back unchanged.
            str = "q" + this.m_fF.ToString();
            return str;
        }

        public static CFemPlainUniForce GetLoadFromTableString(sbyte coord, short caseNo, string sData)
        {
            CFemPlainUniForce load = new CFemPlainUniForce();
            load.m_oCaseNo = caseNo;
            load.m_chCoord = coord;
            sData = sData.ToUpper();

            // q
            sData = sData.Substring(1);

            // Table input always gets plate 0.
            load.m_chPlainNo = 0;

            load.m_fF = CyriLin.StringToFloat(sData) * 0.001f;// 板均布内存是 *1000 个的

            return load;
        }


        public override void ChangeDir(float fLen = 0)
        {
            // The sign flips only for coordinate 1 or 3. fLen is unused because a uniform value
            // has no position to mirror.
            if (1 == this.m_chCoord)
            {
                this.m_fF = -this.m_fF;
            }
            else if (3 == this.m_chCoord)
            {
                this.m_fF = -this.m_fF;
            }
        }

        // 相等判断
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            // 类型
            if (pFemLoad.GetType() != typeof(CFemPlainUniForce))
            {
                return false;
            }

            // 工况
            if (this.m_oCaseNo != pFemLoad.m_oCaseNo)
            {
                return false;
            }

            // 坐标
            if (this.m_chCoord != pFemLoad.m_chCoord)
            {
                return false;
            }

            // 其他
            CFemPlainUniForce pLoad = (CFemPlainUniForce)pFemLoad;
            // Values must match within 0.01. The plate number is not compared.
            if (Math.Abs(m_fF - pLoad.m_fF) > 0.01f)
            {
                return false;
            }

            return true;
        }
    }
}
