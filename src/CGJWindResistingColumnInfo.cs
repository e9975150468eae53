/*
 * Holds wind-resisting column settings: a list of intervals, whether the columns carry vertical
 * force, and their offset from the frame plane. Copy duplicates them with a fresh list, and
 * ReadXml and WriteXml round-trip them under a 抗风柱信息 node. Use is carried by bUsed and the 使用
 * attribute.
 */
using System;
using System.Collections.Generic;
using GsNetTools;
using System.Xml;

namespace PrivoNia
{
    /// <summary>
    /// 抗风柱
    /// </summary>
    public class CGJWindResistingColumnInfo
    {
        public CGJWindResistingColumnInfo() { }

        #region 拷贝

        public void Copy(CGJWindResistingColumnInfo src)
        {
            m_dIntervals = new List<double>(src.m_dIntervals);
            m_bTransferVerticalForce = src.m_bTransferVerticalForce;
            m_dOffset = src.m_dOffset;
        }

        #endregion

        #region XML

        public void ReadXml(GsConfig config, XmlNode parent, ref bool bUsed)
        {
            // It returns early when the parent or node is missing, leaving bUsed and all fields
            // unchanged.
            if (parent == null)
                return;

            XmlNode node = config.GetNode(parent, "抗风柱信息");
            if (node == null)
                return;
            string sValue = "";

            XmlElement element = node as XmlElement;
            if (element != null)
            {
                sValue = config.GetNodeAttributeValue(element, "使用", "false");
                bUsed = GsMaths.StringToBool(sValue);
                // The vertical-force flag is an attribute read next to 使用, only when the node is
                // an XmlElement; a missing attribute reads as false.
                sValue = config.GetNodeAttributeValue(element, "抗风柱能否承受竖向力", "false");
                m_bTransferVerticalForce = GsMaths.StringToBool(sValue);
            }

            if (config.GetParam(node, "抗风柱间距", ref sValue, "") != null)
            {
                // The comma-separated interval text is parsed into the existing list through the
                // ref argument.
                GsNetTools.String.ParseDatas(sValue, ref m_dIntervals, ",");
            }
            if (config.GetParam(node, "抗风柱相对于刚架平面的偏心", ref sValue, "") != null)
            {
                m_dOffset = GsMaths.StringToDouble(sValue);
            }
        }

        public void WriteXml(GsConfig config, XmlElement parent, bool bUsed)
        {
            XmlElement node = config.GetNewNode(parent, "抗风柱信息");
            node.SetAttribute("使用", bUsed.ToString());
            // Both flags are written as attributes, while the intervals and the offset are child
            // parameters, matching where ReadXml looks for them.
            node.SetAttribute("抗风柱能否承受竖向力", m_bTransferVerticalForce.ToString());

            string sValue = GsNetTools.String.ArrayToString(m_dIntervals, "{0:F3}", ",");
            config.AddParam(node, "抗风柱间距", sValue);
            config.AddParam(node, "抗风柱相对于刚架平面的偏心", string.Format("{0:F3}", m_dOffset));
        }

        #endregion

        /// <summary>
        /// Returns the number of interval entries, which is 3 for the default {3, 9, 9}.
        /// </summary>
        public int Count
        {
            get { return m_dIntervals.Count; }
        }

        public List<double> m_dIntervals = new List<double> { 3, 9, 9 };
        public bool m_bTransferVerticalForce = false;
        public double m_dOffset = 0;
    }
}
