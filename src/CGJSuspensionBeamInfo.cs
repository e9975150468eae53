/*
 * Holds the left and right cantilever beams, each with the height of its column-side end above
 * ground, its length and its slope ratio. Copy duplicates all six values, and ReadXml and WriteXml
 * round-trip them under a 悬挑梁信息 node, with use carried by bUsed and the 使用 attribute.
 * IsLeftBeamValid and IsRightBeamValid treat a side as present only when its beam has length, so
 * the defaults give a left beam only.
 */
using GsNetTools;
using System.Xml;

namespace PrivoNia
{
    /// <summary>
    /// 悬挑
    /// </summary>
    public class CGJSuspensionBeamInfo
    {
        public CGJSuspensionBeamInfo() { }

        #region 拷贝

        public void Copy(CGJSuspensionBeamInfo src)
        {
            m_dLeftDistOfBeamEndToGround = src.m_dLeftDistOfBeamEndToGround;
            m_dLeftBeamLength = src.m_dLeftBeamLength;
            m_dLeftBeamSlopeRatio = src.m_dLeftBeamSlopeRatio;
            m_dRightDistOfBeamEndToGround = src.m_dRightDistOfBeamEndToGround;
            m_dRightBeamLength = src.m_dRightBeamLength;
            m_dRightBeamSlopeRatio = src.m_dRightBeamSlopeRatio;
        }

        #endregion

        #region XML

        /// <summary>
        /// It returns early when the parent or node is missing. Each of the six parameters is read
        /// on its own, so any that is absent keeps its current value.
        /// </summary>
        public void ReadXml(GsConfig config, XmlNode parent, ref bool bUsed)
        {
            if (parent == null)
                return;

            XmlNode node = config.GetNode(parent, "悬挑梁信息");
            if (node == null)
                return;
            string sValue = "";

            XmlElement element = node as XmlElement;
            if (element != null)
            {
                sValue = config.GetNodeAttributeValue(element, "使用", "false");
                bUsed = GsMaths.StringToBool(sValue);
            }

            if (config.GetParam(node, "左梁近柱端离地高度", ref sValue, "") != null)
            {
                m_dLeftDistOfBeamEndToGround = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "左梁长度", ref sValue, "") != null)
            {
                m_dLeftBeamLength = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "左梁坡比", ref sValue, "") != null)
            {
                m_dLeftBeamSlopeRatio = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "右梁近柱端离地高度", ref sValue, "") != null)
            {
                m_dRightDistOfBeamEndToGround = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "右梁长度", ref sValue, "") != null)
            {
                m_dRightBeamLength = GsMaths.StringToDouble(sValue);
            }
            if (config.GetParam(node, "右梁坡比", ref sValue, "") != null)
            {
                m_dRightBeamSlopeRatio = GsMaths.StringToDouble(sValue);
            }
        }

        /// <summary>
        /// A length above 0.0001 means the beam exists; the default left length of 1 passes, while
        /// the default right length of 0 does not.
        /// </summary>
        public bool IsLeftBeamValid()
        {
            return m_dLeftBeamLength > 0.0001;
        }
        public bool IsRightBeamValid()
        {
            return m_dRightBeamLength > 0.0001;
        }

        public void WriteXml(GsConfig config, XmlElement parent, bool bUsed)
        {
            XmlElement node = config.GetNewNode(parent, "悬挑梁信息");
            node.SetAttribute("使用", bUsed.ToString());

            // All six values are written whatever the validity checks say, so a missing right beam
            // is stored as length "0.000".
            config.AddParam(node, "左梁近柱端离地高度", string.Format("{0:F3}", m_dLeftDistOfBeamEndToGround));
            config.AddParam(node, "左梁长度", string.Format("{0:F3}", m_dLeftBeamLength));
            config.AddParam(node, "左梁坡比", string.Format("{0:F3}", m_dLeftBeamSlopeRatio));
            config.AddParam(node, "右梁近柱端离地高度", string.Format("{0:F3}", m_dRightDistOfBeamEndToGround));
            config.AddParam(node, "右梁长度", string.Format("{0:F3}", m_dRightBeamLength));
            config.AddParam(node, "右梁坡比", string.Format("{0:F3}", m_dRightBeamSlopeRatio));
        }

        #endregion

        /// <summary>
        /// Left-side defaults: end height 6, length 1, flat slope.
        /// </summary>
        public double m_dLeftDistOfBeamEndToGround = 6;
        public double m_dLeftBeamLength = 1;
        public double m_dLeftBeamSlopeRatio = 0;

        /// <summary>
        /// Right-side defaults match the left except the length is 0, so IsRightBeamValid is false
        /// until a length is set.
        /// </summary>
        public double m_dRightDistOfBeamEndToGround = 6;
        public double m_dRightBeamLength = 0;
        public double m_dRightBeamSlopeRatio = 0;
    }
}
