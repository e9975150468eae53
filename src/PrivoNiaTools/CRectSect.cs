using System;
using PrivoNia;

namespace PrivoNiaTools
{
	/// <summary>
	/// Rectangular section, width m_fB and height m_fH in metres.
	/// </summary>
	public class CRectSect : CSection
	{
		public float m_fB;

		public float m_fH;

		public override bool IsEqual(CSection pSect)
		{
			CRectSect pRect = pSect as CRectSect;
			return pRect != null && Math.Abs(m_fB - pRect.m_fB) < 0.0001f && Math.Abs(m_fH - pRect.m_fH) < 0.0001f;
		}
	}
}
