// 概要:
//      墙板单元荷载类-均布线荷载。


namespace PrivoNia
{
	using System;

    // 墙板单元荷载类-均布线荷载
    public class CFemPlainLineUni : CFemPlainLoad
    {
        public float m_fF;              // 线荷载值（单位：kN/m2）
        public float m_fWidth;			// 作用宽度

        /// <summary>
        /// These are still read, copied, sent by RevitToRENVEVEL and written by GetLoadStr, so keep
        /// them in step with the string form.
        /// </summary>
        public float x1, y1, x2, y2;	// 坐标,这组数据没有被使用，但保留着

        public CFemPlainLineUni()
        {
        }

        /// <summary>
        /// All seven values come from the PlainLineUni member. The case number and coordinate
        /// system are left for the caller.
        /// </summary>
        public CFemPlainLineUni(CssCadInterface.CGSLoadParam cLoadParam)
        {
            m_chPlainNo = cLoadParam.PlainLineUni.chPlainNo;
            m_fF = cLoadParam.PlainLineUni.fF;
            m_fWidth = cLoadParam.PlainLineUni.fWidth;
            x1 = cLoadParam.PlainLineUni.x1;
            y1 = cLoadParam.PlainLineUni.y1;
            x2 = cLoadParam.PlainLineUni.x2;
            y2 = cLoadParam.PlainLineUni.y2;
        }

        /// <summary>
        /// Copies only on an exact type match, and includes the four coordinates.
        /// </summary>
        public override void Copy(CFemLoad src)
        {
            if (typeof(CFemPlainLineUni) == src.GetType())
            {
                this.m_chCoord = src.m_chCoord;
                this.m_oCaseNo = src.m_oCaseNo;

                CFemPlainLineUni load = (CFemPlainLineUni)src;

                this.m_chPlainNo = load.m_chPlainNo;
                this.m_fF = load.m_fF;
                this.m_fWidth = load.m_fWidth;

                this.x1 = load.x1;
                this.y1 = load.y1;
                this.x2 = load.x2;
                this.y2 = load.y2;
            }
        }

        //将REVIT数据发送给GSCAD
        public override void RevitToRENVEVEL()
        {
            CssCadInterface.CGSLoadIOParams[] cGSLoadIOParams = new CssCadInterface.CGSLoadIOParams[1];
            cGSLoadIOParams[0] = new CssCadInterface.CGSLoadIOParams();
            // The parameter block carries every value here. The two float arrays stay zero.
            float[] fData1 = new float[30], fData2 = new float[30];
            sbyte chLoadType = 54;

            cGSLoadIOParams[0].cGSLoadIOParam.PlainLineUni.chPlainNo = this.m_chPlainNo;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainLineUni.fF = this.m_fF;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainLineUni.fWidth = this.m_fWidth;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainLineUni.x1 = this.x1;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainLineUni.y1 = this.y1;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainLineUni.x2 = this.x2;
            cGSLoadIOParams[0].cGSLoadIOParam.PlainLineUni.y2 = this.y2;

            CssCadInterface.SetGJLoadParam(ref chLoadType, ref this.m_oCaseNo, ref m_chCoord, ref fData1[0], ref fData2[0], ref cGSLoadIOParams[0]);
        }

        //数据库读取数据
        public static CFemPlainLineUni GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
        {
            CFemPlainLineUni load = null;

            // Drops everything up to and including the first Q; with no Q, IndexOf gives -1 and
            // the whole string is kept. B then becomes a comma, so "Q5B1.2,0,0,3,0" splits into F,
            // width, x1, y1, x2 and y2.
            cLoadStr = cLoadStr.Substring(cLoadStr.IndexOf('Q') + 1);
            cLoadStr = cLoadStr.Replace('B', ',');

            string[] oStrValues = cLoadStr.Split(',');
            if (oStrValues.Length == 0)
            {
                return load;
            }

            load = new CFemPlainLineUni();
            load.m_oCaseNo = oCaseNo;
            load.m_chCoord = chCoord;
            // Pieces that are missing leave their fields at the defaults, and pieces that fail to
            // parse become 0. The width is kept as written here, while GetLoadFromTableString
            // scales it by 0.001.
            if (0 != oStrValues.Length)
            {
                if (!float.TryParse(oStrValues[0], out load.m_fF))
                {// 均布荷载值
                    load.m_fF = 0;
                }
            }
            if (oStrValues.Length > 1)
            {
                if (!float.TryParse(oStrValues[1], out load.m_fWidth))
                {// 作用宽度
                    load.m_fWidth = 0;
                }
            }
            if (oStrValues.Length > 2)
            {
                if (!float.TryParse(oStrValues[2], out load.x1))
                {// x1坐标
                    load.x1 = 0;
                }
            }
            if (oStrValues.Length > 3)
            {
                if (!float.TryParse(oStrValues[3], out load.y1))
                {// y1坐标
                    load.y1 = 0;
                }
            }
            if (oStrValues.Length > 4)
            {
                if (!float.TryParse(oStrValues[4], out load.x2))
                {// x2坐标
                    load.x2 = 0;
                }
            }
            if (oStrValues.Length > 5)
            {
                if (!float.TryParse(oStrValues[5], out load.y2))
                {// y2坐标
                    load.y2 = 0;
                }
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

            // Writes "Q<F>B<width>,x1,y1,x2,y2", the comma form that GetLoadFromStr splits, with
            // the width unscaled.
            str = "Q" + this.m_fF.ToString() + "B" + this.m_fWidth.ToString() + "," + this.x1.ToString() + "," + this.y1.ToString() + "," + this.x2.ToString() + "," + this.y2.ToString();
            return str;
        }

        public static CFemPlainLineUni GetLoadFromTableString(sbyte coord, short caseNo, string sData)
        {
            int pos1, pos2;
            string strValue;
            CFemPlainLineUni load = new CFemPlainLineUni();
            load.m_oCaseNo = caseNo;
            load.m_chCoord = coord;

            // q1
            pos1 = sData.IndexOf("Q");
            // Table form: F starts three characters after the first Q and runs up to the first B,
            // and the width after B is scaled by 0.001. There is no upper-casing, and the plate
            // number and coordinates keep their defaults.
            pos2 = sData.IndexOf("B");

            // 第一个值
            strValue = sData.Substring(pos1 + 3, pos2 - pos1 - 3);
            load.m_fF = CyriLin.StringToFloat(strValue);
            strValue = sData.Substring(pos2 + 1);
            load.m_fWidth = CyriLin.StringToFloat(strValue) * 0.001f;

            return load;
        }

        // 相等判断
        public override bool EqualLoad(CFemLoad pFemLoad)
        {
            // 类型
            if (pFemLoad.GetType() != typeof(CFemPlainLineUni))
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
            CFemPlainLineUni pLoad = (CFemPlainLineUni)pFemLoad;

            // Only F and the width are compared, each within 0.01. Two loads that differ only in
            // their coordinates or plate number count as equal.
            if (Math.Abs(m_fF - pLoad.m_fF) > 0.01f)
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
