/*
 * Holds the parapet column heights on the left and right sides, copies them, and round-trips them
 * through XML under a 女儿墙柱信息 node. Whether parapet columns are used travels through the bUsed
 * argument and the 使用 attribute.
 */
using GsNetTools;
using System.Xml;

namespace PrivoNia
{
    public class CGJParapetWallColumnInfo
    {
        public CGJParapetWallColumnInfo() { }

        #region 拷贝

        public void Copy(CGJParapetWallColumnInfo src)
        {
            m_dLeftColumnheight = src.m_dLeftColumnheight;
            m_dRightColumnheight = src.m_dRightColumnheight;
        }

        #endregion

        #region XML

        /// <summary>
        /// It returns early when the parent or the node is missing, leaving bUsed and both heights
        /// unchanged; a missing height parameter also keeps its value.
        /// </summary>
        public void ReadXml(GsConfig config, XmlNode parent, ref bool bUsed)
        {
            if (parent == null)
                return;

            XmlNode node = config.GetNode(parent, "女儿墙柱信息");
            if (node == null)
                return;
            string sValue = "";

            XmlElement element = node as XmlElement;
            if (element != null)
            {
                sValue = config.GetNodeAttributeValue(element, "使用", "false");
                bUsed = GsMaths.StringToBool(sValue);
            }

            if (config.GetParam(node, "左柱高度", ref sValue, "") != null)
            {
                m_dLeftColumnheight = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "右柱高度", ref sValue, "") != null)
            {
                m_dRightColumnheight = GsMaths.StringToDouble(sValue);
            }
        }

        /// <summary>
        /// A height of 0.01 or less means no column on that side, so 0 or 0.005 is invalid and the
        /// default 1.5 is valid.
        /// </summary>
        public bool IsLeftColumnValid()
        {
            return m_dLeftColumnheight > 0.01;
        }
        public bool IsRightColumnValid()
        {
            return m_dRightColumnheight > 0.01;
        }

        public void WriteXml(GsConfig config, XmlElement parent, bool bUsed)
        {
            XmlElement node = config.GetNewNode(parent, "女儿墙柱信息");
            node.SetAttribute("使用", bUsed.ToString());

            // Heights are written with three decimals, so 1.5 is stored as "1.500".
            config.AddParam(node, "左柱高度", string.Format("{0:F3}", m_dLeftColumnheight));
            config.AddParam(node, "右柱高度", string.Format("{0:F3}", m_dRightColumnheight));
        }

        #endregion

        public double m_dLeftColumnheight = 1.5;
        public double m_dRightColumnheight = 1.5;
    }
}
