/*
 * Adds a repeat flag and a display colour to the member data, and copies both along with the base
 * fields when cloned.
 */
using System;
using System.Windows.Forms;
using global::System.Drawing;

namespace PrivoNia
{
public class CGjBarInfo : CMemberInfo
{
    public Boolean m_bIsRepeated;   //TRUE代表起始端与下一跨有重复节点，显示时应显示一个
    public Color m_color = Color.Empty;

    public CGjBarInfo() 
    {
    }

    public CGjBarInfo(String sType)
    {
        m_sMemberName = sType;
    }

    public override Object Clone()
    {
        CGjBarInfo pRet = new CGjBarInfo();
        pRet.Copy(this);
        return pRet;
    }

    protected override void Copy(CMemberInfo src)
    {
        base.Copy(src);
        // The cast throws if src is not a CGjBarInfo.
        CGjBarInfo pSrc = (CGjBarInfo)src;
        m_color = pSrc.m_color;
        m_bIsRepeated = pSrc.m_bIsRepeated;
    }
}
}
