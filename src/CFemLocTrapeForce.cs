/*
 * Models a trapezoidal force on an element edge, running from force m_fF1 at position m_fL1 to
 * m_fF2 at m_fL2. The load is read from a native struct, a "Q…Q…L…L…" string or a table cell, and
 * written back by GetLoadStr or RevitToRENVEVEL. The parsers store both position texts multiplied
 * by 0.001, and GetLoadStr converts positions with TGsGlobal.mTomm to integers. ChangeDir and
 * AddLength keep both ends consistent when the member is reversed or extended.
 */
using System;
using System.Collections.Generic;

namespace PrivoNia
{
	public class CFemLocTrapeForce : CFemLineLoad
	{
		/// <summary>
		/// Together with the initializers below, a new load spans 0 to 1 with force 13 at both
		/// ends.
		/// </summary>
		public float m_fL1;

		public float m_fF1 = 13f;

		public float m_fF2 = 13f;

		public float m_fL2 = 1f;

		public CFemLocTrapeForce()
		{
		}

		/// <summary>
		/// Case number and coordinate are not set by this constructor.
		/// </summary>
		public CFemLocTrapeForce(CssCadInterface.CGSLoadParam cLoadParam)
		{
			m_chEdgeNo = cLoadParam.LocTrapeForce.chEdgeNo;
			m_fF1 = cLoadParam.LocTrapeForce.fF1;
			this.m_fL1 = cLoadParam.LocTrapeForce.fL1;
			m_fF2 = cLoadParam.LocTrapeForce.fF2;
			m_fL2 = cLoadParam.LocTrapeForce.fL2;
		}

		/// <summary>
		/// Copies only from an object of exactly this type; otherwise nothing changes.
		/// </summary>
		public override void Copy(CFemLoad src)
		{
			if (typeof(CFemLocTrapeForce) == src.GetType())
			{
				m_chCoord = src.m_chCoord;
				m_oCaseNo = src.m_oCaseNo;
				CFemLocTrapeForce cFemLocTrapeForce = (CFemLocTrapeForce)src;
				m_chEdgeNo = cFemLocTrapeForce.m_chEdgeNo;
				m_fF1 = cFemLocTrapeForce.m_fF1;
				this.m_fL1 = cFemLocTrapeForce.m_fL1;
				m_fF2 = cFemLocTrapeForce.m_fF2;
				m_fL2 = cFemLocTrapeForce.m_fL2;
			}
		}

		public override void RevitToRENVEVEL()
		{
			CssCadInterface.CGSLoadIOParams[] array = new CssCadInterface.CGSLoadIOParams[1];
			array[0] = default(CssCadInterface.CGSLoadIOParams);
			float[] array2 = new float[30];
			float[] array3 = new float[30];
			sbyte b = 44;
			array[0].cGSLoadIOParam.LocTrapeForce.chEdgeNo = m_chEdgeNo;
			array[0].cGSLoadIOParam.LocTrapeForce.fF1 = m_fF1;
			array[0].cGSLoadIOParam.LocTrapeForce.fL1 = this.m_fL1;
			array[0].cGSLoadIOParam.LocTrapeForce.fF2 = m_fF2;
			array[0].cGSLoadIOParam.LocTrapeForce.fL2 = m_fL2;
			// Only the parameter record carries data; both float arrays stay zero.
			CssCadInterface.SetGJLoadParam(ref b, ref m_oCaseNo, ref m_chCoord, ref array2[0], ref array3[0], ref array[0]);
		}

		public static CFemLocTrapeForce GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
		{
			CFemLocTrapeForce result = null;
			// Each split peels one marker off the front. For "Q10Q20L500L1500", text3 is "10",
			// text2 "20", text4 "500" and text5 "1500", giving forces 10 and 20 and positions 0.5
			// and 1.5. Any missing marker or empty piece returns null without touching pLoadHead.
			int num = cLoadStr.IndexOf("Q");
			if (num >= 0)
			{
				string text = cLoadStr.Substring(num + 1);
				if (text.Length > 0)
				{
					num = text.IndexOf("Q");
					if (num >= 0)
					{
						string text2 = text.Substring(num + 1);
						if (text2.Length > 0)
						{
							string text3 = text.Remove(num);
							if (text3.Length > 0)
							{
								num = text2.IndexOf("L");
								if (num >= 0)
								{
									string text4 = text2.Substring(num + 1);
									if (text4.Length > 0)
									{
										text2 = text2.Remove(num);
										if (text2.Length > 0)
										{
											num = text4.IndexOf("L");
											if (num >= 0)
											{
												string text5 = text4.Substring(num + 1);
												if (text5.Length > 0)
												{
													text4 = text4.Remove(num);
													if (text4.Length > 0)
													{
														result = new CFemLocTrapeForce();
														result.m_oCaseNo = oCaseNo;
														result.m_chCoord = chCoord;
														// A piece that fails to parse becomes 0; only
														// successfully parsed positions are scaled.
														if (!float.TryParse(text3, out result.m_fF1))
														{
															result.m_fF1 = 0f;
														}
														if (!float.TryParse(text2, out result.m_fF2))
														{
															result.m_fF2 = 0f;
														}
														if (!float.TryParse(text4, out result.m_fL1))
														{
															result.m_fL1 = 0f;
														}
														else
														{
															result.m_fL1 = 0.001f * result.m_fL1;
														}
														if (!float.TryParse(text5, out result.m_fL2))
														{
															result.m_fL2 = 0f;
														}
														else
														{
															result.m_fL2 = 0.001f * result.m_fL2;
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
							}
						}
					}
				}
			}
			return result;
		}

		public override string GetLoadStr()
		{
			int num = TGsGlobal.mTomm(m_fL1);
			int num2 = TGsGlobal.mTomm(m_fL2);
			// The order is Q F1, Q F2, L L1, L L2, which is the order GetLoadFromStr peels apart.
			return "Q" + m_fF1 + "Q" + m_fF2 + "L" + num + "L" + num2;
		}

		public static CFemLocTrapeForce GetLoadFromTableString(sbyte coord, short caseNo, string sData)
		{
			CFemLocTrapeForce cFemLocTrapeForce = new CFemLocTrapeForce();
			cFemLocTrapeForce.m_oCaseNo = caseNo;
			cFemLocTrapeForce.m_chCoord = coord;
			sData = sData.ToUpper();
			string value;
			// The second Q and the second L are searched after the first ones. This format has no
			// E part, so the edge is always 0. "Q10Q20L500L1500" yields the same values as
			// GetLoadFromStr.
			int num = sData.IndexOf("Q");
			int num2 = sData.IndexOf("Q", num + 1);
			int num3 = sData.IndexOf("L");
			int num4 = sData.IndexOf("L", num3 + 1);
			cFemLocTrapeForce.m_chEdgeNo = 0;
			value = sData.Substring(num + 1, num2 - num - 1);
			cFemLocTrapeForce.m_fF1 = CyriLin.StringToFloat(value);
			value = sData.Substring(num2 + 1, num3 - num2 - 1);
			cFemLocTrapeForce.m_fF2 = CyriLin.StringToFloat(value);
			value = sData.Substring(num3 + 1, num4 - num3 - 1);
			cFemLocTrapeForce.m_fL1 = CyriLin.StringToFloat(value) * 0.001f;
			value = sData.Substring(num4 + 1);
			cFemLocTrapeForce.m_fL2 = CyriLin.StringToFloat(value) * 0.001f;
			return cFemLocTrapeForce;
		}

		public override void ChangeDir(float fLen = 0f)
		{
			// Swaps the ends before mirroring so the start stays before the end. With fLen 6, L1
			// 0.5 and L2 1.5 swap to 1.5 and 0.5, then become 4.5 and 5.5. The forces swap too, so
			// each stays with its position.
			float fL = this.m_fL1;
			this.m_fL1 = this.m_fL2;
			this.m_fL2 = fL;
			this.m_fL1 = fLen - this.m_fL1;
			this.m_fL2 = fLen - this.m_fL2;
			float fF = m_fF1;
			m_fF1 = m_fF2;
			m_fF2 = fF;
			// Both force signs flip only for coordinates 1 and 2.
			if (m_chCoord == 1)
			{
				m_fF1 = 0f - m_fF1;
			}
			else if (m_chCoord == 2)
			{
				m_fF1 = 0f - m_fF1;
			}
			if (m_chCoord == 1)
			{
				m_fF2 = 0f - m_fF2;
			}
			else if (m_chCoord == 2)
			{
				m_fF2 = 0f - m_fF2;
			}
		}

		public override void AddLength(float fLen = 0f)
		{
			// Shifts both ends by fLen, keeping the span length.
			this.m_fL1 += fLen;
			this.m_fL2 += fLen;
		}

		public override bool EqualLoad(CFemLoad pFemLoad)
		{
			if (pFemLoad.GetType() != typeof(CFemLocTrapeForce))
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
			CFemLocTrapeForce cFemLocTrapeForce = (CFemLocTrapeForce)pFemLoad;
			// All four values must match within 0.01; the edge number is not compared.
			if (Math.Abs(m_fF1 - cFemLocTrapeForce.m_fF1) > 0.01f)
			{
				return false;
			}
			if (Math.Abs(this.m_fL1 - cFemLocTrapeForce.m_fL1) > 0.01f)
			{
				return false;
			}
			if (Math.Abs(m_fF2 - cFemLocTrapeForce.m_fF2) > 0.01f)
			{
				return false;
			}
			if (Math.Abs(m_fL2 - cFemLocTrapeForce.m_fL2) > 0.01f)
			{
				return false;
			}
			return true;
		}
	}
}
