// 概要:
//      墙板荷载类-均布风荷载。


namespace PrivoNia
{
	using System;

    // 墙板荷载风荷载
    public class CFemPlainWindUni : CFemPlainLoad
    {
        /// <summary>
        /// Coefficient read after the 型 marker. It defaults to 0.8.
        /// </summary>
        public float m_fTxCoef = 0.8f;
        /// <summary>
        /// Area, defaulting to 9. The database string keeps it unscaled, while the table reader
        /// multiplies it by 0.001.
        /// </summary>
        public float m_fArea = 9f;

        public CFemPlainWindUni()
        {
        }

        /// <summary>
        /// Fills the plate number, coefficient and area from the PlainWindUni member. The case
        /// number and coordinate system are left unset.
        /// </summary>
        public CFemPlainWindUni(CssCadInterface.CGSLoadParam cLoadParam)
        {
            m_chPlainNo = cLoadParam.PlainWindUni.chPlainNo;
            m_fTxCoef = cLoadParam.PlainWindUni.fTxCoef;
            m_fArea = cLoadParam.PlainWindUni.fArea;
        }

        /// <summary>
        /// Copies only on an exact type match. Any other load leaves this object unchanged.
        /// </summary>
        public override void Copy(CFemLoad src)
        {
            if (typeof(CFemPlainWindUni) == src.GetType())
            {
                this.m_chCoord = src.m_chCoord;
                this.m_oCaseNo = src.m_oCaseNo;

                CFemPlainWindUni load = (CFemPlainWindUni)src;

                this.m_chPlainNo = load.m_chPlainNo;
                this.m_fTxCoef = load.m_fTxCoef;
                this.m_fArea = load.m_fArea;
            }
        }

        //将REVIT数据发送给GSCAD
        public override void RevitToRENVEVEL()
        {
            CssCadInterface.CGSLoadIOParams[] cGSLoadIOParams = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoadIOParams[0] = new CssCadInterface.CGSLoadIOParams();
            // Only the PlainWindUni member of the block is filled. The two float arrays stay zero.
            float[] fData1 = new float[30], fData2 = new float[30];
            sbyte chLoadType = 53;

            cGSLoadIOParams[0].cGSLoadIOParam.PlainWindUni.chPlainNo = this.m_chPlainNo;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainWindUni.fTxCoef = this.m_fTxCoef;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainWindUni.fArea = this.m_fArea;

            CssCadInterface.SetGJLoadParam(ref chLoadType, ref this.m_oCaseNo, ref m_chCoord, ref fData1[0], ref fData2[0], ref cGSLoadIOParams[0]);
        }

        //数据库读取数据
        public static CFemPlainWindUni GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemPlainWindUni load = null;

            // Expects "…型<coef>面积<area>", as GetLoadStr writes. Example: "体型1.3面积12" gives
            // coefficient 1.3 and area 12 with no scaling, unlike the width in CFemLineWindUni.
            int iPos = cLoadStr.IndexOf("型");
            if (iPos < 0)
            {
                return load;
            }
            string nextString = cLoadStr.Substring(iPos + 1);
            if (nextString.Length <= 0)
            {
                return load;
            }

            //===============================系数
            iPos = nextString.IndexOf("面积");
            if (iPos < 0)
            {
                return load;
            }
            // The marker 面积 is two characters long, so the area starts at iPos + 2.
            string nextString1 = nextString.Substring(iPos + 2);
            if (nextString1.Length <= 0)
            {
                return load;
            }

            // The text before 面积 is the coefficient. If it is empty, the method returns null.
            string fTxCoefStr = nextString.Remove(iPos);
            if (fTxCoefStr.Length <= 0)
            {
                return load;
            }
            //========================================

            load = new CFemPlainWindUni();
            load.m_oCaseNo = oCaseNo;
            load.m_chCoord = chCoord;
            // A value that fails to parse becomes 0 instead of rejecting the load.
            if (!float.TryParse(fTxCoefStr, out load.m_fTxCoef))
            {
                load.m_fTxCoef = 0;
            }
            if (!float.TryParse(nextString1, out load.m_fArea))
            {
                load.m_fArea = 0;
            }

            // The load is added only when a list is given. The plate number is not set here.
            if (pLoadHead != null)
            {
                pLoadHead.AddLast(load);
            }

            return load;
        }

        public override String GetLoadStr()
        {
            string str;

            // Writes the area as a plain float, matching the unscaled read in GetLoadFromStr.
            str = "体型" + this.m_fTxCoef.ToString() + "面积" + this.m_fArea.ToString();
            return str;
        }

        public static CFemPlainWindUni GetLoadFromTableString(sbyte coord, short caseNo, string sData)
        {
            int pos1, pos2;
            string strValue;
            // Unlike the other table readers, this one does not assign the plate number, so it
            // keeps its default.
            CFemPlainWindUni load = new CFemPlainWindUni();
            load.m_oCaseNo = caseNo;
            load.m_chCoord = coord;

            // μs
            pos1 = sData.IndexOf("μs");
            // The coefficient runs from straight after "μs" up to the first "A".
            pos2 = sData.IndexOf("A");

            // 第一个值
            strValue = sData.Substring(pos1 + 2, pos2 - pos1 - 2);
            load.m_fTxCoef = CyriLin.StringToFloat(strValue);
            strValue = sData.Substring(pos2 + 1);
            // The area follows the first A and is scaled by 0.001. Example: "μs1.3A12000" gives
            // 1.3 and 12. There is no upper-casing.
            load.m_fArea = CyriLin.StringToFloat(strValue) * 0.001f;

            return load;
        }

        // 相等判断
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            // 类型
            if (pFemLoad.GetType() != typeof(CFemPlainWindUni))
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
            CFemPlainWindUni pLoad = (CFemPlainWindUni)pFemLoad;
            // The coefficient and area must each match within 0.01. The plate number is not
            // compared.
            if (Math.Abs(m_fTxCoef - pLoad.m_fTxCoef) > 0.01f)
            {
                return false;
            }
            if (Math.Abs(m_fArea - pLoad.m_fArea) > 0.01f)
            {
                return false;
            }

            return true;
        }
    }
}
