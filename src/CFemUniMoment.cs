/*
 * Models a uniform moment m_fM over an element edge. It is read from a native struct, an "M…"
 * string or a table cell, and written back by GetLoadStr or RevitToRENVEVEL. ChangeDir flips its
 * sign when the member is reversed.
 */
using System;

namespace PrivoNia
{
	public class CFemUniMoment : CFemLineLoad
	{
		public float m_fM = 13f;

		public CFemUniMoment()
		{
		}

		public CFemUniMoment(CssCadInterface.CGSLoadParam cLoadParam)
		{
			m_chEdgeNo = cLoadParam.UniMoment.chEdgeNo;
			m_fM = cLoadParam.UniMoment.fM;
		}

		/// <summary>
		/// Copies only from an object of exactly this type.
		/// </summary>
		public override void Copy(CFemLoad src)
		{
			if (typeof(CFemUniMoment) == src.GetType())
			{
				m_chCoord = src.m_chCoord;
				m_oCaseNo = src.m_oCaseNo;
				CFemUniMoment cFemUniMoment = (CFemUniMoment)src;
				m_chEdgeNo = cFemUniMoment.m_chEdgeNo;
				m_fM = cFemUniMoment.m_fM;
			}
		}

		public override void RevitToRENVEVEL()
		{
			CssCadInterface.CGSLoadIOParams[] array = new CssCadInterface.CGSLoadIOParams[1];
			array[0] = default(CssCadInterface.CGSLoadIOParams);
			float[] array2 = new float[30];
			float[] array3 = new float[30];
			sbyte b = 46;
			array[0].cGSLoadIOParam.UniMoment.chEdgeNo = m_chEdgeNo;
			array[0].cGSLoadIOParam.UniMoment.fM = m_fM;
			// Only moment and edge travel in the parameter record; both float arrays stay zero.
			CssCadInterface.SetGJLoadParam(ref b, ref m_oCaseNo, ref m_chCoord, ref array2[0], ref array3[0], ref array[0]);
		}

		public static CFemUniMoment GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
		{
			CFemUniMoment result = null;
			// Everything after the first M is the moment, so "M13" gives 13, and text that fails
			// to parse gives 0. A missing M or an empty remainder returns null.
			int num = cLoadStr.IndexOf("M");
			if (num >= 0)
			{
				string text = cLoadStr.Substring(num + 1);
				if (text.Length > 0)
				{
					result = new CFemUniMoment();
					result.m_oCaseNo = oCaseNo;
					result.m_chCoord = chCoord;
					if (!float.TryParse(text, out result.m_fM))
					{
						result.m_fM = 0f;
					}
					if (pLoadHead != null)
					{
						pLoadHead.AddLast(result);
					}
				}
			}
			return result;
		}

		public override string GetLoadStr()
		{
			return "M" + m_fM;
		}

		public static CFemUniMoment GetLoadFromTableString(sbyte coord, short caseNo, string sData)
		{
			CFemUniMoment cFemUniMoment = new CFemUniMoment();
			cFemUniMoment.m_oCaseNo = caseNo;
			cFemUniMoment.m_chCoord = coord;
			sData = sData.ToUpper();
			// The first character is taken as the marker and dropped, then the value is scaled by
			// 0.001. "M13000" gives 13 here, whereas GetLoadFromStr stores "M13" as 13 unscaled.
			// The edge is always 0 here.
			sData = sData.Substring(1);
			cFemUniMoment.m_chEdgeNo = 0;
			cFemUniMoment.m_fM = CyriLin.StringToFloat(sData) * 0.001f;
			return cFemUniMoment;
		}

		public override void ChangeDir(float fLen = 0f)
		{
			// The sign flips only for coordinates 1 and 2; fLen is not used.
			if (m_chCoord == 1)
			{
				m_fM = 0f - m_fM;
			}
			else if (m_chCoord == 2)
			{
				m_fM = 0f - m_fM;
			}
		}

		public override bool EqualLoad(CFemLoad pFemLoad)
		{
			if (pFemLoad.GetType() != typeof(CFemUniMoment))
			{
				return false;
			}
			if (m_oCaseNo != pFemLoad.m_oCaseNo)
			{
				return false;
			}
			if (m_chCoord != pFemLoad.m_chCoord)
			{
				return false;
			}
			CFemUniMoment cFemUniMoment = (CFemUniMoment)pFemLoad;
			// The moment must match within 0.01; the edge number is not compared.
			if (Math.Abs(m_fM - cFemUniMoment.m_fM) > 0.01f)
			{
				return false;
			}
			return true;
		}
	}
}
