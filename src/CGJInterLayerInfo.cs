/*
 * Holds a frame's mezzanine settings: style, heights on the left and right columns, interval lists
 * and dead and live loads. Copy duplicates them, and ReadXml and WriteXml round-trip them under a
 * 夹层信息 child node. Whether the mezzanine is used is not a field; it travels through the bUsed
 * argument and is stored as the node's 使用 attribute.
 */
using System;
using System.Collections.Generic;
using GsNetTools;
using System.Xml;

namespace PrivoNia
{
    /// <summary>
    /// 钢架夹层
    /// </summary>
    public class CGJInterLayerInfo
    {
        public CGJInterLayerInfo() { }

        #region 拷贝

        public void Copy(CGJInterLayerInfo src)
        {
            m_eStyle = src.m_eStyle;

            m_dLeftHeight = src.m_dLeftHeight;
            m_dRightHeight = src.m_dRightHeight;
            // Interval lists are rebuilt, so the copy and the source can be edited independently.
            m_dLeftIntervals = new List<double>(src.m_dLeftIntervals);
            m_dRightIntervals = new List<double>(src.m_dRightIntervals);

            m_dDeadLoad = src.m_dDeadLoad;
            m_dLiveLoad = src.m_dLiveLoad;
        }

        #endregion

        #region XML

        /// <summary>
        /// If either the parent or the 夹层信息 node is missing, it returns without touching bUsed or
        /// any field; any parameter missing below also keeps its current value.
        /// </summary>
        public void ReadXml(GsConfig config, XmlNode parent, ref bool bUsed)
        {
            if (parent == null)
                return;

            XmlNode node = config.GetNode(parent, "夹层信息");
            if (node == null)
                return;
            string sValue = "";

            XmlElement element = node as XmlElement;
            if (element != null)
            {
                // A missing 使用 attribute reads as "false".
                sValue = config.GetNodeAttributeValue(element, "使用", "false");
                bUsed = GsMaths.StringToBool(sValue);
            }

            if (config.GetParam(node, "类型", ref sValue, "") != null)
            {
                // Enum.IsDefined with a string matches member names exactly, so unknown or
                // differently cased text, or a bare number, falls back to LeftOnly instead of
                // reaching Enum.Parse.
                if (Enum.IsDefined(typeof(InterLayerStyle), sValue))
                    m_eStyle = (InterLayerStyle)Enum.Parse(typeof(InterLayerStyle), sValue);
                else
                    m_eStyle = InterLayerStyle.LeftOnly;
            }

            if (config.GetParam(node, "左柱夹层高度", ref sValue, "") != null)
            {
                m_dLeftHeight = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "右柱夹层高度", ref sValue, "") != null)
            {
                m_dRightHeight = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "左柱夹层间距", ref sValue, "") != null)
            {
                // The comma-separated text is parsed into the existing interval list through the
                // ref argument.
                GsNetTools.String.ParseDatas(sValue, ref m_dLeftIntervals, ",");
            }
            if (config.GetParam(node, "右柱夹层间距", ref sValue, "") != null)
            {
                GsNetTools.String.ParseDatas(sValue, ref m_dRightIntervals, ",");
            }
            if (config.GetParam(node, "恒荷载", ref sValue, "") != null)
            {
                m_dDeadLoad = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "活荷载", ref sValue, "") != null)
            {
                m_dLiveLoad = GsMaths.StringToDouble(sValue);
            }
        }

        public void WriteXml(GsConfig config, XmlElement parent, bool bUsed)
        {
            XmlElement node = config.GetNewNode(parent, "夹层信息");
            node.SetAttribute("使用", bUsed.ToString());

            config.AddParam(node, "类型", m_eStyle.ToString());

            config.AddParam(node, "左柱夹层高度", string.Format("{0:F3}", m_dLeftHeight));
            config.AddParam(node, "右柱夹层高度", string.Format("{0:F3}", m_dRightHeight));
            // Intervals are joined with commas at three decimals, matching the comma separator
            // that ReadXml parses.
            string sValue = GsNetTools.String.ArrayToString(m_dLeftIntervals, "{0:F3}", ",");
            config.AddParam(node, "左柱夹层间距", sValue);
            sValue = GsNetTools.String.ArrayToString(m_dRightIntervals, "{0:F3}", ",");
            config.AddParam(node, "右柱夹层间距", sValue);

            config.AddParam(node, "恒荷载", string.Format("{0:F3}", m_dDeadLoad));
            config.AddParam(node, "活荷载", string.Format("{0:F3}", m_dLiveLoad));
        }

        #endregion

        /// <summary>
        /// It has no initializer, so a new instance holds the enum's zero value until ReadXml or
        /// Copy sets it.
        /// </summary>
        public InterLayerStyle m_eStyle;
        public double m_dLeftHeight = 3.0;
        public double m_dRightHeight = 3.0;
        public List<double> m_dLeftIntervals = new List<double> { 4, 7 };
        public List<double> m_dRightIntervals = new List<double> { 4, 7 };
        public double m_dDeadLoad = 1.5;
        public double m_dLiveLoad = 2.0;
    }
}
