/*
 * Extends CMemberInfo with a display color for the structural model. Clone builds a fresh instance
 * and fills it through Copy, which copies the base fields and then the color.
 */
using GsNetTools;
using System.Drawing;

namespace PrivoNia
{
    /// <summary>
    /// 檩托
    /// </summary>
    public class CPmHjBarInfo : CMemberInfo
    {
        public CPmHjBarInfo() { }
        /// <summary>
        /// The type string is stored as the member name.
        /// </summary>
        public CPmHjBarInfo(string sType) { m_sMemberName = sType; }

        #region 拷贝

        public override object Clone()
        {
            CPmHjBarInfo info = new CPmHjBarInfo();
            info.Copy(this);
            return info;
        }

        protected override void Copy(CMemberInfo src)
        {
            base.Copy(src);
            // The cast requires src to be a CPmHjBarInfo; any other CMemberInfo makes it throw
            // InvalidCastException.
            CPmHjBarInfo info = (CPmHjBarInfo)src;
            m_color = info.m_color;
        }

        #endregion

        /// <summary>
        /// 结构模型，檩托颜色设置
        /// </summary>
        public Color m_color = Color.Empty;
    }
}
