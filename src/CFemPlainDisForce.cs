// 概要:
//      墙板单元荷载类-根据节点数量，设置线性荷载值。


namespace PrivoNia
{
	using System;

    // 墙板线性分布荷载
    public class CFemPlainDisForce : CFemPlainLoad
    {
        /// <summary>
        /// Four values, defaulting to {13, 13, 0, 0}. ChangeDir swaps them in pairs (0,1) and
        /// (2,3), and GetLoadStr writes them in index order.
        /// </summary>
        public float[] m_fF;        // 荷载值（单位：kN/m）

        public CFemPlainDisForce()
        {
            m_fF = new float[4] {13, 13, 0, 0};
        }

        /// <summary>
        /// The plate number comes from the PlainDisForce member. The values come from pValues1,
        /// which needs at least four elements or the indexing throws.
        /// </summary>
        public CFemPlainDisForce(CssCadInterface.CGSLoadParam cLoadParam, float[] pValues1)
        {
            m_chPlainNo = cLoadParam.PlainDisForce.chPlainNo;
            m_fF = new float[4];
            m_fF[0] = pValues1[0];
            m_fF[1] = pValues1[1];
            m_fF[2] = pValues1[2];
            m_fF[3] = pValues1[3];
        }

        /// <summary>
        /// Copies element by element into this object's own array, so the two loads never share an
        /// array. Copies only on an exact type match.
        /// </summary>
        public override void Copy(CFemLoad src)
        {
            if (typeof(CFemPlainDisForce) == src.GetType())
            {
                this.m_chCoord = src.m_chCoord;
                this.m_oCaseNo = src.m_oCaseNo;

                CFemPlainDisForce load = (CFemPlainDisForce)src;

                this.m_chPlainNo = load.m_chPlainNo;
                this.m_fF[0] = load.m_fF[0];
                this.m_fF[1] = load.m_fF[1];
                this.m_fF[2] = load.m_fF[2];
                this.m_fF[3] = load.m_fF[3];
            }
        }

        //将REVIT数据发送给GSCAD
        public override void RevitToRENVEVEL()
        {
            CssCadInterface.CGSLoadIOParams[] cGSLoadIOParams = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoadIOParams[0] = new CssCadInterface.CGSLoadIOParams();
            // Unlike the line loads, the four values travel in fData1[0..3]. The parameter block
            // carries only the plate number, and fData2 stays zero.
            float[] fData1 = new float[30], fData2 = new float[30];
            sbyte chLoadType = 52;

            cGSLoadIOParams[0].cGSLoadIOParam.PlainDisForce.chPlainNo = this.m_chPlainNo;
            fData1[0] = this.m_fF[0];
            fData1[1] = this.m_fF[1];
            fData1[2] = this.m_fF[2];
            fData1[3] = this.m_fF[3];

            CssCadInterface.SetGJLoadParam(ref chLoadType, ref this.m_oCaseNo, ref m_chCoord, ref fData1[0], ref fData2[0], ref cGSLoadIOParams[0]);
        }

        //数据库读取数据
        public static CFemPlainDisForce GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemPlainDisForce load = null;

            // Expects "Q<f1>Q<f2>Q<f3>Q<f4>". Each Q is searched for in the remainder after the
            // previous one, and a missing Q or an empty piece returns null with nothing added.
            // Example: "Q10Q12Q0Q0" yields "10", "12", "0" and "0".
            int iPos = cLoadStr.IndexOf("Q");
            if (iPos < 0)
            {
                return load;
            }
            string nextString = cLoadStr.Substring(iPos + 1);
            if (nextString.Length <= 0)
            {
                return load;
            }

            //===============================f1
            iPos = nextString.IndexOf("Q");
            if (iPos < 0)
            {
                return load;
            }
            string nextString1 = nextString.Substring(iPos + 1);
            if (nextString1.Length <= 0)
            {
                return load;
            }

            // The text before the second Q is f1.
            string fStr = nextString.Remove(iPos);
            if (fStr.Length <= 0)
            {
                return load;
            }
            //========================================

            //===============================f2
            iPos = nextString1.IndexOf("Q");
            if (iPos < 0)
            {
                return load;
            }
            string nextString2 = nextString1.Substring(iPos + 1);
            if (nextString2.Length <= 0)
            {
                return load;
            }

            string fStr1 = nextString1.Remove(iPos);
            if (fStr1.Length <= 0)
            {
                return load;
            }
            //========================================

            //===============================f3
            iPos = nextString2.IndexOf("Q");
            if (iPos < 0)
            {
                return load;
            }
            string nextString3 = nextString2.Substring(iPos + 1);
            if (nextString3.Length <= 0)
            {
                return load;
            }

            string fStr2 = nextString2.Remove(iPos);
            if (fStr2.Length <= 0)
            {
                return load;
            }
            //========================================

            //===============================f4
            string fStr3 = nextString3;
            if (fStr3.Length <= 0)
            {
                return load;
            }
            //========================================

            load = new CFemPlainDisForce();
            load.m_oCaseNo = oCaseNo;
            load.m_chCoord = chCoord;
            if (!float.TryParse(fStr, out load.m_fF[0]))
            {
                load.m_fF[0] = 0;
            }
            if (!float.TryParse(fStr1, out load.m_fF[1]))
            {
                load.m_fF[1] = 0;
            }
            if (!float.TryParse(fStr2, out load.m_fF[2]))
            {
                load.m_fF[2] = 0;
            }
            if (!float.TryParse(fStr3, out load.m_fF[3]))
            {
                load.m_fF[3] = 0;
            }

            // The load is added only when a list is given. The plate number is not set by this
            // reader.
            if (pLoadHead != null)
            {
                pLoadHead.AddLast(load);
            }

            return load;
        }

        public override string GetLoadStr()
        {
            string str;

            // Writes the four-Q form that GetLoadFromStr reads. Neither side applies any unit
            // scaling.
            str = "Q" + this.m_fF[0].ToString() + "Q" + this.m_fF[1].ToString() + "Q" + this.m_fF[2].ToString() + "Q" + this.m_fF[3].ToString();
            return str;
        }

        public static CFemPlainDisForce GetLoadFromTableString(sbyte coord, short caseNo, string sData)
        {
            CFemPlainDisForce load = new CFemPlainDisForce();
            load.m_chCoord = coord;
            load.m_oCaseNo = caseNo;

            // Upper-casing lets lowercase q match. Each Q is found after the previous one. Every
            // value lies between two consecutive markers, and the last runs to the end. Example:
            // "q5q6q7q8" gives 5, 6, 7 and 8 with no 0.001 scaling.
            sData = sData.ToUpper();
            // q1
            int iPos1, iPos2, iPos3, iPos4;
            iPos1 = sData.IndexOf("Q");
            iPos2 = sData.IndexOf("Q", iPos1 + 1);
            iPos3 = sData.IndexOf("Q", iPos2 + 1);
            iPos4 = sData.IndexOf("Q", iPos3 + 1);

            // Table input always gets plate 0.
            load.m_chPlainNo = 0;

            string strValue;
            strValue = sData.Substring(iPos1 + 1, iPos2 - iPos1 - 1);
            load.m_fF[0] = CyriLin.StringToFloat(strValue);
            strValue = sData.Substring(iPos2 + 1, iPos3 - iPos2 - 1);
            load.m_fF[1] = CyriLin.StringToFloat(strValue);
            // q3
            strValue = sData.Substring(iPos3 + 1, iPos4 - iPos3 - 1);
            load.m_fF[2] = CyriLin.StringToFloat(strValue);
            // q4
            strValue = sData.Substring(iPos4 + 1);
            load.m_fF[3] = CyriLin.StringToFloat(strValue);

            return load;
        }

        public override void ChangeDir(float fLen = 0)
        {
            float fTemp;

            // Reversal swaps f1 with f2 and f3 with f4, so {1,2,3,4} becomes {2,1,4,3}. For
            // coordinate 1 or 3 all four then change sign, giving {-2,-1,-4,-3}. fLen is not used.
            fTemp = this.m_fF[0];
            this.m_fF[0] = this.m_fF[1];
            this.m_fF[1] = fTemp;

            fTemp = this.m_fF[2];
            this.m_fF[2] = this.m_fF[3];
            this.m_fF[3] = fTemp;

            if (1 == this.m_chCoord)
            {
                this.m_fF[0] = -this.m_fF[0];
                this.m_fF[1] = -this.m_fF[1];
                this.m_fF[2] = -this.m_fF[2];
                this.m_fF[3] = -this.m_fF[3];
            }
            else if (3 == this.m_chCoord)
            {
                this.m_fF[0] = -this.m_fF[0];
                this.m_fF[1] = -this.m_fF[1];
                this.m_fF[2] = -this.m_fF[2];
                this.m_fF[3] = -this.m_fF[3];
            }
        }

        // 相等判断
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            // 类型
            if (pFemLoad.GetType() != typeof(CFemPlainDisForce))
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
            CFemPlainDisForce pLoad = (CFemPlainDisForce)pFemLoad;
            // All four values must match within 0.01. The plate number is not compared.
            if (Math.Abs(m_fF[0] - pLoad.m_fF[0]) > 0.01f)
            {
                return false;
            }
            if (Math.Abs(m_fF[1] - pLoad.m_fF[1]) > 0.01f)
            {
                return false;
            }
            if (Math.Abs(m_fF[2] - pLoad.m_fF[2]) > 0.01f)
            {
                return false;
            }
            if (Math.Abs(m_fF[3] - pLoad.m_fF[3]) > 0.01f)
            {
                return false;
            }

            return true;
        }
    }
}
