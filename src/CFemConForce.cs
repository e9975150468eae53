/*
 * Models one concentrated force: magnitude m_fF acting at distance m_fL along an element edge,
 * tagged with a case, a coordinate and an edge number. It is built from a native parameter struct,
 * a compact "Q…L…" string or a table cell. It is written back through GetLoadStr or
 * RevitToRENVEVEL, and adjusted by ChangeDir and AddLength when the host member is reversed or
 * extended. Both parsers store the position text multiplied by 0.001.
 */
using System;
using System.Collections.Generic;

namespace PrivoNia
{
	public class CFemConForce : CFemLineLoad
	{
		public float m_fL;

		public float m_fF = 20f;

		public CFemConForce()
		{
		}

		/// <summary>
		/// Copies only when src has exactly this runtime type; any other type, subclasses included,
		/// leaves this object unchanged.
		/// </summary>
		public override void Copy(CFemLoad src)
		{
			if (typeof(CFemConForce) == src.GetType())
			{
				m_chCoord = src.m_chCoord;
				m_oCaseNo = src.m_oCaseNo;
				CFemConForce cFemConForce = (CFemConForce)src;
				m_chEdgeNo = cFemConForce.m_chEdgeNo;
				m_fF = cFemConForce.m_fF;
				this.m_fL = cFemConForce.m_fL;
			}
		}

		/// <summary>
		/// Case number and coordinate are not set by this constructor.
		/// </summary>
		public CFemConForce(CssCadInterface.CGSLoadParam cLoadParam)
		{
			m_chEdgeNo = cLoadParam.ConForce.chEdgeNo;
			m_fF = cLoadParam.ConForce.fF;
			this.m_fL = cLoadParam.ConForce.fL;
		}

		public override void RevitToRENVEVEL()
		{
			CssCadInterface.CGSLoadIOParams[] array = new CssCadInterface.CGSLoadIOParams[1];
			array[0] = default(CssCadInterface.CGSLoadIOParams);
			float[] array2 = new float[30];
			float[] array3 = new float[30];
			sbyte b = 42;
			array[0].cGSLoadIOParam.ConForce.chEdgeNo = m_chEdgeNo;
			array[0].cGSLoadIOParam.ConForce.fF = m_fF;
			array[0].cGSLoadIOParam.ConForce.fL = this.m_fL;
			// Both 30-element float arrays stay zero for this load type; only the parameter record
			// carries data.
			CssCadInterface.SetGJLoadParam(ref b, ref m_oCaseNo, ref m_chCoord, ref array2[0], ref array3[0], ref array[0]);
		}

		public static CFemConForce GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null, sbyte chJudgeEdge = 0)
		{
			CFemConForce result = null;
			// Text before the first Q is ignored. For "Q20L1500", text3 is "20" and text2 is
			// "1500", giving force 20 and position 1.5. A missing Q or L, or nothing on either
			// side of L, returns null and appends nothing.
			int num = cLoadStr.IndexOf("Q");
			if (num >= 0)
			{
				string text = cLoadStr.Substring(num + 1);
				if (text.Length > 0)
				{
					num = text.IndexOf("L");
					if (num >= 0)
					{
						string text2 = text.Substring(num + 1);
						if (text2.Length > 0)
						{
							string text3 = text.Remove(num);
							if (text3.Length > 0)
							{
								result = new CFemConForce();
								result.m_oCaseNo = oCaseNo;
								result.m_chCoord = chCoord;
								if (!float.TryParse(text3, out result.m_fF))
								{
									result.m_fF = 0f;
								}
								if (!float.TryParse(text2, out result.m_fL))
								{
									result.m_fL = 0f;
								}
								else
								{
									result.m_fL = 0.001f * result.m_fL;
								}
								// The edge is forced to 3 only when chJudgeEdge is 1; otherwise it
								// keeps the field default of 0.
								if (chJudgeEdge == 1)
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
			return result;
		}

		public override string GetLoadStr()
		{
			int num = TGsGlobal.mTomm(m_fL);
			return "Q" + m_fF + "L" + num;
		}

		public static CFemConForce GetLoadFromTableString(sbyte coord, short caseNo, string sData)
		{
			CFemConForce cFemConForce = new CFemConForce();
			cFemConForce.m_oCaseNo = caseNo;
			cFemConForce.m_chCoord = coord;
			sData = sData.ToUpper();
			string value;
			int num = sData.IndexOf("Q");
			int num2 = sData.IndexOf("L");
			int num3 = sData.IndexOf("E");
			// With no E the edge is 0 and the position runs to the end of the text, so
			// "Q20L1500E2" differs from "Q20L1500" only in its edge of 2.
			if (num3 < 0)
			{
				cFemConForce.m_chEdgeNo = 0;
				num3 = sData.Length;
			}
			else
			{
				value = sData.Substring(num3 + 1);
				cFemConForce.m_chEdgeNo = CyriLin.StringToSByte(value);
			}
			value = sData.Substring(num + 1, num2 - num - 1);
			cFemConForce.m_fF = CyriLin.StringToFloat(value);
			value = sData.Substring(num2 + 1, num3 - num2 - 1);
			cFemConForce.m_fL = CyriLin.StringToFloat(value) * 0.001f;
			return cFemConForce;
		}

		public override void ChangeDir(float fLen = 0f)
		{
			// Mirrors the position across length fLen, so 1.5 with fLen 6 becomes 4.5. The force
			// sign flips only for coordinates 1 and 2.
			this.m_fL = fLen - this.m_fL;
			if (m_chCoord == 1)
			{
				m_fF = 0f - m_fF;
			}
			else if (m_chCoord == 2)
			{
				m_fF = 0f - m_fF;
			}
		}

		public override void AddLength(float fLen = 0f)
		{
			this.m_fL += fLen;
		}

		public override bool EqualLoad(CFemLoad pFemLoad)
		{
			if (pFemLoad.GetType() != typeof(CFemConForce))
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
			CFemConForce cFemConForce = (CFemConForce)pFemLoad;
			// Force and position must each match within 0.01; the edge number is not compared.
			if (Math.Abs(m_fF - cFemConForce.m_fF) > 0.01f)
			{
				return false;
			}
			if (Math.Abs(this.m_fL - cFemConForce.m_fL) > 0.01f)
			{
				return false;
			}
			return true;
		}
	}
}
