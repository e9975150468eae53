/*
 * Holds one bracket's identifier and elevation, copies both between instances, and round-trips
 * them through XML via GsConfig. The element's own name carries the identifier, and the elevation
 * is a child parameter written with three decimals.
 */
using System;
using GsNetTools;
using System.Xml;

namespace PrivoNia
{
    /// <summary>
    /// 钢架牛腿
    /// </summary>
    public class CGJBracketInfo
    {
        public CGJBracketInfo() { }
        public CGJBracketInfo(string sNo, double dElevation)
        {
            m_sNo = sNo;
            m_dElevation = dElevation;
        }

        #region 拷贝

        public void Copy(CGJBracketInfo src)
        {
            m_sNo = src.m_sNo;
            m_dElevation = src.m_dElevation;
        }

        #endregion

        #region XML

        public void ReadXml(GsConfig config, XmlNode groupNode)
        {
            if (groupNode == null)
                return;
            string sValue = "";
            // The node name becomes m_sNo, mirroring WriteXml, which passes m_sNo as the new
            // node's name; if the 标高 parameter is missing, the elevation keeps its current value.
            m_sNo = groupNode.Name;
            if (null != config.GetParam(groupNode, "标高", ref sValue, ""))
            {
                m_dElevation = GsMaths.StringToDouble(sValue);
            }
        }

        /// <summary>
        /// 标高等于0
        /// </summary>
        /// <returns></returns>
        public bool IsElevationEqualToZero()
        {
            // Uses a tolerance of 0.0001 rather than exact equality, so 0.00005 counts as zero and
            // 0.001 does not.
            return Math.Abs(m_dElevation) < 0.0001;
        }

        public void WriteXml(GsConfig config, XmlElement groupNode)
        {
            // groupNode is rebound to the new child, so the elevation is written under the
            // bracket's own node and not under the parent that was passed in.
            groupNode = config.GetNewNode(groupNode, m_sNo);
            config.AddParam(groupNode, "标高", string.Format("{0:F3}", m_dElevation));
        }

        #endregion

        public string m_sNo = "牛腿1";
        /// <summary>
        /// 撑腿与柱相交处距离地面高度
        /// </summary>
        public double m_dElevation = 0;
    }
}
