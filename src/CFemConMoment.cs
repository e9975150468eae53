// 概要:
//      荷载类-节点弯矩。


namespace PrivoNia
{
	using System;

    // 节点弯矩
    public class CFemConMoment : CFemLineLoad
    {
        /// <summary>
        /// Position of the moment along the member. GetLoadStr writes it through TGsGlobal.mTomm as
        /// a whole number, and both parsers multiply the value they read from text by 0.001.
        /// </summary>
        public float m_fL;              // 距离节点长度
        /// <summary>
        /// A newly constructed load starts at 20, and every parser overwrites this value.
        /// </summary>
        public float m_fM = 20f;        // 节点荷載值（单位：kN.m）

        public CFemConMoment()
        {
        }

        /// <summary>
        /// Takes the edge, moment and position from the ConMoment member of the interface block.
        /// The case number and coordinate system are left for the caller to set.
        /// </summary>
        public CFemConMoment(CssCadInterface.CGSLoadParam cLoadParam)
        {
            m_chEdgeNo = cLoadParam.ConMoment.chEdgeNo;
            m_fM = cLoadParam.ConMoment.fM;
            m_fL = cLoadParam.ConMoment.fL;
        }

        /// <summary>
        /// Copies only when src is exactly this type. Any other load, including a subclass, leaves
        /// this object unchanged and raises no error.
        /// </summary>
        public override void Copy(CFemLoad src)
        {
            if (typeof(CFemConMoment) == src.GetType())
            {
                this.m_chCoord = src.m_chCoord;
                this.m_oCaseNo = src.m_oCaseNo;

                CFemConMoment load = (CFemConMoment)src;

                this.m_chEdgeNo = load.m_chEdgeNo;
                this.m_fM = load.m_fM;
                this.m_fL = load.m_fL;
            }
        }

        //将REVIT数据发送给GSCAD
        public override void RevitToRENVEVEL()
        {
            CssCadInterface.CGSLoadIOParams[] cGSLoadIOParams = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoadIOParams[0] = new CssCadInterface.CGSLoadIOParams();
            // Only the ConMoment member of the single parameter block carries data. Both 30-float
            // arrays stay zero and are passed by their first element, as the call signature
            // requires.
            float[] fData1 = new float[30], fData2 = new float[30];
            sbyte chLoadType = 47;

            cGSLoadIOParams[0].cGSLoadIOParam.ConMoment.chEdgeNo = this.m_chEdgeNo;
            cGSLoadIOParams[0].cGSLoadIOParam.ConMoment.fM = this.m_fM;
            cGSLoadIOParams[0].cGSLoadIOParam.ConMoment.fL = this.m_fL;

            CssCadInterface.SetGJLoadParam(ref chLoadType, ref this.m_oCaseNo, ref m_chCoord, ref fData1[0], ref fData2[0], ref cGSLoadIOParams[0]);
        }

        //数据库读取数据
        public static CFemConMoment GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemConMoment load = null;

            // Expects text shaped like "M<moment>L<position>". A missing marker or an empty piece
            // returns null before any object is made. Example: "M12.5L3000" splits into fMStr
            // "12.5" and nextString1 "3000".
            int iPos = cLoadStr.IndexOf("M");
            if (iPos < 0)
            {
                return load;
            }
            string nextString = cLoadStr.Substring(iPos + 1);
            if (nextString.Length <= 0)
            {
                return load;
            }

            //===============================弯矩
            iPos = nextString.IndexOf("L");
            if (iPos < 0)
            {
                return load;
            }
            string nextString1 = nextString.Substring(iPos + 1);
            if (nextString1.Length <= 0)
            {
                return load;
            }

            // Remove(iPos) keeps only the text before the L, which is the moment.
            string fMStr = nextString.Remove(iPos);
            if (fMStr.Length <= 0)
            {
                return load;
            }
            //========================================

            load = new CFemConMoment();
            load.m_oCaseNo = oCaseNo;
            load.m_chCoord = chCoord;
            // A piece that fails to parse becomes 0 instead of rejecting the load. For
            // "M12.5L3000" this gives m_fM 12.5 and m_fL 3000 * 0.001 = 3.
            if (!float.TryParse(fMStr, out load.m_fM))
            {
                load.m_fM = 0;
            }
            if (!float.TryParse(nextString1, out load.m_fL))
            {
                load.m_fL = 0;
            }
            else
            {
                load.m_fL = 0.001f * load.m_fL;
            }

            // The load is added to the list only when a list is given, and it is returned either
            // way. m_chEdgeNo is not set by this reader.
            if (pLoadHead != null)
            {
                pLoadHead.AddLast(load);
            }

            return load;
        }

        public override String GetLoadStr()
        {
            int spn = TGsGlobal.mTomm(m_fL);
            string str;

            // Produces the same "M...L..." form that GetLoadFromStr reads back.
            str = "M" + this.m_fM.ToString() + "L" + spn.ToString();
            return str;
        }

        public static CFemConMoment GetLoadFromTableString(sbyte coord, short caseNo, string sData)
        {
            int pos1, pos2;
            string strValue;
            CFemConMoment load = new CFemConMoment();
            load.m_oCaseNo = caseNo;
            load.m_chCoord = coord;

            // Upper-casing lets lowercase markers match. The moment lies between the first M and
            // the first L, and the position follows the L and is scaled by 0.001.
            sData = sData.ToUpper();

            // M
            pos1 = sData.IndexOf("M");
            pos2 = sData.IndexOf("L");

            // Table input always gets edge 0.
            load.m_chEdgeNo = 0;

            strValue = sData.Substring(pos1 + 1, pos2 - pos1 - 1);
            load.m_fM = CyriLin.StringToFloat(strValue);
            strValue = sData.Substring(pos2 + 1);
            load.m_fL = CyriLin.StringToFloat(strValue) * 0.001f;

            return load;
        }

        public override void ChangeDir(float fLen = 0)
        {
            // Mirrors the position on a reversed member: with fLen 6 and m_fL 1.5, the moment
            // moves to 4.5. The sign flips only for coordinate 1 or 2. With the default fLen of 0,
            // the position simply becomes negative.
            this.m_fL = fLen - this.m_fL;
            if (1 == this.m_chCoord)
            {
                this.m_fM = -this.m_fM;
            }
            else if (2 == this.m_chCoord)
            {
                this.m_fM = -this.m_fM;
            }
        }

        public override void AddLength(float fLen = 0)
        {
            // Shifts the position by fLen and leaves the moment value unchanged.
            this.m_fL += fLen;
        }

        // 相等判断
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            // 类型
            if (pFemLoad.GetType() != typeof(CFemConMoment))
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
            CFemConMoment pLoad = (CFemConMoment)pFemLoad;
            // Values count as equal within an absolute 0.01. The edge number takes no part in the
            // comparison.
            if (Math.Abs(m_fM - pLoad.m_fM) > 0.01f)
            {
                return false;
            }
            if (Math.Abs(m_fL - pLoad.m_fL) > 0.01f)
            {
                return false;
            }

            return true;
        }
    }
}
