/*
 * Holds skylight settings: type, height, span and the segment count for a single slope. Copy
 * duplicates them, and ReadXml and WriteXml round-trip them under a 天窗信息 node. Whether a skylight
 * is used travels through bUsed and the 使用 attribute.
 */
using System;
using GsNetTools;
using System.Xml;

namespace PrivoNia
{
    /// <summary>
    /// 钢架天窗
    /// </summary>
    public class CGJSkyLightInfo
    {
        public CGJSkyLightInfo() { }

        #region 拷贝

        public void Copy(CGJSkyLightInfo src)
        {
            m_eType = src.m_eType;
            
            m_dHeight = src.m_dHeight;
            m_dLength = src.m_dLength;
            m_iSlopeSegment = src.m_iSlopeSegment;
        }

        #endregion

        #region XML

        public void ReadXml(GsConfig config, XmlNode parent, ref bool bUsed)
        {
            // It returns when the parent or node is missing, leaving bUsed and every field
            // unchanged; each missing parameter also keeps its current value.
            if (parent == null)
                return;

            XmlNode node = config.GetNode(parent, "天窗信息");
            if (node == null)
                return;
            string sValue = "";

            XmlElement element = node as XmlElement;
            if (element != null)
            {
                sValue = config.GetNodeAttributeValue(element, "使用", "false");
                bUsed = GsMaths.StringToBool(sValue);
            }

            if (config.GetParam(node, "类型", ref sValue, "") != null)
            {
                // Only an exact member name is accepted; any other text, including a number, sets
                // NoSupport rather than throwing from Enum.Parse.
                if (Enum.IsDefined(typeof(SkyLightType), sValue))
                    m_eType = (SkyLightType)Enum.Parse(typeof(SkyLightType), sValue);
                else
                    m_eType = SkyLightType.NoSupport;
            }

            if (config.GetParam(node, "高度", ref sValue, "") != null)
            {
                m_dHeight = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "跨度", ref sValue, "") != null)
            {
                m_dLength = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "单坡分段数", ref sValue, "") != null)
            {
                // The segment count is read as an integer, unlike the other values, and defaults
                // to 0.
                m_iSlopeSegment = GsMaths.StringToInt(sValue);
            }
        }

        public void WriteXml(GsConfig config, XmlElement parent, bool bUsed)
        {
            XmlElement node = config.GetNewNode(parent, "天窗信息");
            node.SetAttribute("使用", bUsed.ToString());

            config.AddParam(node, "类型", m_eType.ToString());
            
            config.AddParam(node, "高度", string.Format("{0:F3}", m_dHeight));
            config.AddParam(node, "跨度", string.Format("{0:F3}", m_dLength));
            // The count is written with plain ToString, while the doubles use three decimals.
            config.AddParam(node, "单坡分段数", m_iSlopeSegment.ToString());
        }

        #endregion

        /// <summary>
        /// It has no initializer, so it starts at the enum's zero value until it is read or copied.
        /// </summary>
        public SkyLightType m_eType;
        /// <summary>
        /// 天窗高度
        /// </summary>
        public double m_dHeight = 3.0;
        /// <summary>
        /// 天窗跨度
        /// </summary>
        public double m_dLength = 3.0;
        /// <summary>
        /// 单坡天窗分段数
        /// </summary>
        public int m_iSlopeSegment = 0;
    }
}
