/*
 * Models a uniform force of magnitude m_fF over an element edge, with an optional edge number. It
 * is read from a native struct, a lowercase "q" string with an optional edge marker, or an
 * uppercase "Q…E…" table cell. It is written back by GetLoadStr or RevitToRENVEVEL. It carries no
 * position, so ChangeDir only adjusts the sign.
 */
using System;
using System.Collections.Generic;

namespace PrivoNia
{
	public class CFemUniForce : CFemLineLoad
	{
		public float m_fF = 13f;

		public CFemUniForce()
		{
		}

		public CFemUniForce(CssCadInterface.CGSLoadParam cLoadParam)
		{
			m_chEdgeNo = cLoadParam.UniForce.chEdgeNo;
			m_fF = cLoadParam.UniForce.fF;
		}

		/// <summary>
		/// Copies only from an object of exactly this type.
		/// </summary>
		public override void Copy(CFemLoad src)
		{
			if (typeof(CFemUniForce) == src.GetType())
			{
				m_chCoord = src.m_chCoord;
				m_oCaseNo = src.m_oCaseNo;
				CFemUniForce cFemUniForce = (CFemUniForce)src;
				m_chEdgeNo = cFemUniForce.m_chEdgeNo;
				m_fF = cFemUniForce.m_fF;
			}
		}

		public override void RevitToRENVEVEL()
		{
			CssCadInterface.CGSLoadIOParams[] array = new CssCadInterface.CGSLoadIOParams[1];
			array[0] = default(CssCadInterface.CGSLoadIOParams);
			float[] array2 = new float[30];
			float[] array3 = new float[30];
			sbyte b = 41;
			array[0].cGSLoadIOParam.UniForce.chEdgeNo = m_chEdgeNo;
			array[0].cGSLoadIOParam.UniForce.fF = m_fF;
			// Both float arrays stay zero; only force and edge travel in the parameter record.
			CssCadInterface.SetGJLoadParam(ref b, ref m_oCaseNo, ref m_chCoord, ref array2[0], ref array3[0], ref array[0]);
		}

		public static CFemUniForce GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null, sbyte chJudgeEdge = 0)
		{
			CFemUniForce result = null;
			// The marker here is a lowercase q, unlike the uppercase Q of the other loads.
			int num = cLoadStr.IndexOf("q");
			if (num >= 0)
			{
				string text = cLoadStr.Substring(num + 1);
				if (text.Length > 0)
				{
					// With chJudgeEdge 0, everything after q is the force and the edge stays 0, so
					// "q13" gives 13.
					if (chJudgeEdge == 0)
					{
						result = new CFemUniForce();
						result.m_oCaseNo = oCaseNo;
						result.m_chCoord = chCoord;
						if (!float.TryParse(text, out result.m_fF))
						{
							result.m_fF = 0f;
						}
						if (pLoadHead != null)
						{
							pLoadHead.AddLast(result);
						}
					}
					else
					{
						// Otherwise the two-character marker must follow the force. "q13边号2" gives
						// force 13 and edge 2, and an unparsable edge falls back to 3.
						num = text.IndexOf("边号");
						if (num >= 0)
						{
							string text2 = text.Substring(num + 2);
							if (text2.Length > 0)
							{
								string text3 = text.Remove(num);
								if (text3.Length > 0)
								{
									result = new CFemUniForce();
									result.m_oCaseNo = oCaseNo;
									result.m_chCoord = chCoord;
									if (!float.TryParse(text3, out result.m_fF))
									{
										result.m_fF = 0f;
									}
									if (!sbyte.TryParse(text2, out result.m_chEdgeNo))
									{
										result.m_chEdgeNo = 3;
									}
									if (pLoadHead != null)
									{
										pLoadHead.AddLast(result);
									}
								}
							}
						}
					}
				}
			}
			return result;
		}

		public override string GetLoadStr()
		{
			// An edge of 0 writes only the force; any other edge appends the marker and its
			// number.
			if (m_chEdgeNo == 0)
			{
				return "q" + m_fF;
			}
			return "q" + m_fF + "边号" + m_chEdgeNo;
		}

		public static CFemUniForce GetLoadFromTableString(sbyte coord, short caseNo, string sData)
		{
			CFemUniForce cFemUniForce = new CFemUniForce();
			cFemUniForce.m_oCaseNo = caseNo;
			cFemUniForce.m_chCoord = coord;
			sData = sData.ToUpper();
			string value;
			// The uppercased text holds Q and then an optional E edge. "Q13E2" gives 13 and edge
			// 2; without E, the force runs to the end.
			int num = sData.IndexOf("Q");
			int num2 = sData.IndexOf("E");
			if (num2 < 0)
			{
				cFemUniForce.m_chEdgeNo = 0;
				num2 = sData.Length;
			}
			else
			{
				value = sData.Substring(num2 + 1);
				cFemUniForce.m_chEdgeNo = CyriLin.StringToSByte(value);
			}
			value = sData.Substring(num + 1, num2 - num - 1);
			cFemUniForce.m_fF = CyriLin.StringToFloat(value);
			return cFemUniForce;
		}

		public override void ChangeDir(float fLen = 0f)
		{
			// The sign flips only for coordinates 1 and 2; fLen is not used.
			if (m_chCoord == 1)
			{
				m_fF = 0f - m_fF;
			}
			else if (m_chCoord == 2)
			{
				m_fF = 0f - m_fF;
			}
		}

		public override bool EqualLoad(CFemLoad pFemLoad)
		{
			if (pFemLoad.GetType() != typeof(CFemUniForce))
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
			CFemUniForce cFemUniForce = (CFemUniForce)pFemLoad;
			// The force must match within 0.01; the edge number is not compared.
			if (Math.Abs(m_fF - cFemUniForce.m_fF) > 0.01f)
			{
				return false;
			}
			return true;
		}
	}
}
