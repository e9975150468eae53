// 概要:
//      梁柱荷载类-均布风荷载。


namespace PrivoNia
{
	using System;

    // 梁柱荷载风荷载
    public class CFemLineWindUni : CFemLineLoad
    {
        /// <summary>
        /// Coefficient read after the 型 marker. It defaults to 0.8.
        /// </summary>
        public float m_fTxCoef = 0.8f;
        /// <summary>
        /// Width, defaulting to 1. Both parsers scale the text value by 0.001, while GetLoadStr
        /// writes it through TGsGlobal.mTomm as a whole number.
        /// </summary>
        public float m_fWidth = 1f;

        public CFemLineWindUni()
        {
        }

        /// <summary>
        /// Fills the edge, coefficient and width from the LineWindUni member. The case number and
        /// coordinate system are left unset.
        /// </summary>
        public CFemLineWindUni(CssCadInterface.CGSLoadParam cLoadParam)
        {
            m_chEdgeNo = cLoadParam.LineWindUni.chEdgeNo;
            m_fTxCoef = cLoadParam.LineWindUni.fTxCoef;
            m_fWidth = cLoadParam.LineWindUni.fWidth;
        }

        /// <summary>
        /// Copies only on an exact type match. Any other load leaves this object unchanged.
        /// </summary>
        public override void Copy(CFemLoad src)
        {
            if (typeof(CFemLineWindUni) == src.GetType())
            {
                this.m_chCoord = src.m_chCoord;
                this.m_oCaseNo = src.m_oCaseNo;

                CFemLineWindUni load = (CFemLineWindUni)src;

                this.m_chEdgeNo = load.m_chEdgeNo;
                this.m_fTxCoef = load.m_fTxCoef;
                this.m_fWidth = load.m_fWidth;
            }
        }

        //将REVIT数据发送给GSCAD
        public override void RevitToRENVEVEL()
        {
            CssCadInterface.CGSLoadIOParams[] cGSLoadIOParams = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoadIOParams[0] = new CssCadInterface.CGSLoadIOParams();
            // Only the LineWindUni member of the parameter block is filled. The two float arrays
            // stay zero.
            float[] fData1 = new float[30], fData2 = new float[30];
            sbyte chLoadType = 48;

            cGSLoadIOParams[0].cGSLoadIOParam.LineWindUni.chEdgeNo = this.m_chEdgeNo;
            cGSLoadIOParams[0].cGSLoadIOParam.LineWindUni.fTxCoef = this.m_fTxCoef;
            cGSLoadIOParams[0].cGSLoadIOParam.LineWindUni.fWidth = this.m_fWidth;

            CssCadInterface.SetGJLoadParam(ref chLoadType, ref this.m_oCaseNo, ref m_chCoord, ref fData1[0], ref fData2[0], ref cGSLoadIOParams[0]);
        }

        //数据库读取数据
        public static CFemLineWindUni GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemLineWindUni load = null;

            // Expects "…型<coef>宽<width>", as GetLoadStr writes after its 体型 prefix. Anything
            // before 型 is ignored. Example: "体型0.8宽1000" yields coefficient 0.8 and width 1000 *
            // 0.001 = 1. A missing marker or an empty piece returns null.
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
            iPos = nextString.IndexOf("宽");
            if (iPos < 0)
            {
                return load;
            }
            string nextString1 = nextString.Substring(iPos + 1);
            if (nextString1.Length <= 0)
            {
                return load;
            }

            string fTxCoefStr = nextString.Remove(iPos);
            if (fTxCoefStr.Length <= 0)
            {
                return load;
            }
            //========================================

            load = new CFemLineWindUni();
            load.m_oCaseNo = oCaseNo;
            load.m_chCoord = chCoord;
            // A value that fails to parse becomes 0 instead of rejecting the load.
            if (!float.TryParse(fTxCoefStr, out load.m_fTxCoef))
            {
                load.m_fTxCoef = 0;
            }
            if (!float.TryParse(nextString1, out load.m_fWidth))
            {
                load.m_fWidth = 0;
            }
            else
            {
                load.m_fWidth = 0.001f * load.m_fWidth;
            }

            // The load is added only when a list is given. The edge number is not set here.
            if (pLoadHead != null)
            {
                pLoadHead.AddLast(load);
            }

            return load;
        }

        public override String GetLoadStr()
        {
            int spn = TGsGlobal.mTomm(m_fWidth);
            string str;

            // Writes the width as a whole number after mTomm, in the marker form that
            // GetLoadFromStr parses.
            str = "体型" + this.m_fTxCoef.ToString() + "宽" + spn.ToString();
            return str;
        }

        public static CFemLineWindUni GetLoadFromTableString(sbyte coord, short caseNo, string sData)
        {
            int pos1, pos2;
            string strValue;
            CFemLineWindUni load = new CFemLineWindUni();
            load.m_oCaseNo = caseNo;
            load.m_chCoord = coord;

            // μs
            pos1 = sData.IndexOf("μs");
            // The table form uses different markers from the database form. The coefficient starts
            // two characters after "μs" and runs up to the first B, and the width follows the B.
            // Example: "μs1.3B1500" gives 1.3 and 1.5. There is no upper-casing here.
            pos2 = sData.IndexOf("B");

            // Table input always gets edge 0.
            load.m_chEdgeNo = 0;

            // 第一个值
            strValue = sData.Substring(pos1 + 2, pos2 - pos1 - 2);
            load.m_fTxCoef = CyriLin.StringToFloat(strValue);
            strValue = sData.Substring(pos2 + 1);
            load.m_fWidth = CyriLin.StringToFloat(strValue) * 0.001f;

            return load;
        }

        // 相等判断
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            // 类型
            if (pFemLoad.GetType() != typeof(CFemLineWindUni))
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
            CFemLineWindUni pLoad = (CFemLineWindUni)pFemLoad;
            // The coefficient and width must each match within 0.01. The edge number is not
            // compared.
            if (Math.Abs(m_fTxCoef - pLoad.m_fTxCoef) > 0.01f)
            {
                return false;
            }
            if (Math.Abs(m_fWidth - pLoad.m_fWidth) > 0.01f)
            {
                return false;
            }

            return true;
        }
    }
}
