/*
 * Models a parabolic load defined by m_fP, m_fD and a list of relative offset points, with x along
 * the member and y as the offset. The default constructor sets coordinate 3. The offset list is
 * the shared state: the constructors build it, both parsers clear the default points and refill
 * it, ChangeDir mirrors it, and GetLoadStr and RevitToRENVEVEL serialize it. EqualLoad compares
 * the lists point by point.
 */
using System;

namespace PrivoNia
{
	public class CFemParabola : CFemEleLoad
	{
		public TLinkedList<TCoord> m_pOffsets;

		public float m_fP = 5f;

		public float m_fD = 1f;

		/// <summary>
		/// Seeds five points symmetric about x 0.5, so a fresh load has a shape before any parsing.
		/// </summary>
		public CFemParabola()
		{
			m_chCoord = 3;
			m_pOffsets = new TLinkedList<TCoord>();
			TCoord item = default(TCoord);
			item.x = 0f;
			item.y = 0.1f;
			m_pOffsets.AddLast(item);
			item = default(TCoord);
			item.x = 0.25f;
			item.y = 0.163f;
			m_pOffsets.AddLast(item);
			item = default(TCoord);
			item.x = 0.5f;
			item.y = 0.35f;
			m_pOffsets.AddLast(item);
			item = default(TCoord);
			item.x = 0.75f;
			item.y = 0.163f;
			m_pOffsets.AddLast(item);
			item = default(TCoord);
			item.x = 1f;
			item.y = 0.1f;
			m_pOffsets.AddLast(item);
		}

		/// <summary>
		/// This constructor does not run the default one, so the list is created here. It is filled
		/// with oRelativeNum pairs, x from pValues1 and y from pValues2, and both arrays must hold
		/// at least that many values.
		/// </summary>
		public CFemParabola(CssCadInterface.CGSLoadParam cLoadParam, float[] pValues1, float[] pValues2)
		{
			m_fP = cLoadParam.Parabola.fP;
			m_fD = cLoadParam.Parabola.fD;
			if (m_pOffsets == null)
			{
				m_pOffsets = new TLinkedList<TCoord>();
			}
			else
			{
				m_pOffsets.Clear();
			}
			TCoord item;
			for (int i = 0; i < cLoadParam.Parabola.oRelativeNum; i++)
			{
				item = default(TCoord);
				item.x = pValues1[i];
				item.y = pValues2[i];
				m_pOffsets.AddLast(item);
			}
		}

		public override void Copy(CFemLoad src)
		{
			if (typeof(CFemParabola) == src.GetType())
			{
				m_chCoord = src.m_chCoord;
				m_oCaseNo = src.m_oCaseNo;
				CFemParabola cFemParabola = (CFemParabola)src;
				m_fP = cFemParabola.m_fP;
				m_fD = cFemParabola.m_fD;
				// Replaces the points with copies of src's while keeping this object's own list
				// instance.
				m_pOffsets.Clear();
				TCoord item;
				foreach (TCoord pOffset in cFemParabola.m_pOffsets)
				{
					item = default(TCoord);
					item.x = pOffset.x;
					item.y = pOffset.y;
					m_pOffsets.AddLast(item);
				}
			}
		}

		public override void RevitToRENVEVEL()
		{
			CssCadInterface.CGSLoadIOParams[] array = new CssCadInterface.CGSLoadIOParams[1];
			array[0] = default(CssCadInterface.CGSLoadIOParams);
			float[] array2 = new float[30];
			float[] array3 = new float[30];
			sbyte b = 25;
			array[0].cGSLoadIOParam.Parabola.fP = m_fP;
			array[0].cGSLoadIOParam.Parabola.fD = m_fD;
			array[0].cGSLoadIOParam.Parabola.oRelativeNum = (short)Math.Min(m_pOffsets.Count, 30);
			int num = 0;
			foreach (TCoord pOffset in m_pOffsets)
			{
				array2[num] = pOffset.x;
				array3[num] = pOffset.y;
				num++;
				// Stops at 30 to stay inside array2 and array3, matching oRelativeNum.
				if (num == 30)
				{
					break;
				}
			}
			CssCadInterface.SetGJLoadParam(ref b, ref m_oCaseNo, ref m_chCoord, ref array2[0], ref array3[0], ref array[0]);
		}

		/// <summary>
		/// Clears and drops the point list when the object is finalized.
		/// </summary>
		~CFemParabola()
		{
			if (m_pOffsets != null)
			{
				m_pOffsets.Clear();
				m_pOffsets = null;
			}
		}

		public static CFemParabola GetLoadFromStr(short oCaseNo, sbyte chCoord, string cLoadStr, TLinkedList<CFemLoad> pLoadHead = null)
		{
			CFemParabola result = null;
			// Expected shape is P, p, the two-character marker, d, X, comma-separated x values, Y,
			// comma-separated y values. "P5导数1X0,0.5,1Y100,350,100" gives p 5, d 1 and points (0,
			// 0.1), (0.5, 0.35), (1, 0.1). Any missing marker or empty piece returns null.
			int num = cLoadStr.IndexOf("P");
			if (num >= 0)
			{
				string text = cLoadStr.Substring(num + 1);
				if (text.Length > 0)
				{
					num = text.IndexOf("导数");
					if (num >= 0)
					{
						// The marker is two characters long, which is why the tail starts at num +
						// 2.
						string text2 = text.Substring(num + 2);
						if (text2.Length > 0)
						{
							string text3 = text.Remove(num);
							if (text3.Length > 0)
							{
								num = text2.IndexOf("X");
								if (num >= 0)
								{
									string text4 = text2.Substring(num + 1);
									if (text4.Length > 0)
									{
										text2 = text2.Remove(num);
										if (text2.Length > 0)
										{
											num = text4.IndexOf("Y");
											if (num >= 0)
											{
												string text5 = text4.Substring(num + 1);
												if (text5.Length > 0)
												{
													text4 = text4.Remove(num);
													if (text4.Length > 0)
													{
														char[] separator = new char[1]
														{
															','
														};
														string[] array = new string[20];
														string[] array2 = new string[20];
														array = text4.Split(separator);
														array2 = text5.Split(separator);
														// The x and y lists must have the same count;
														// otherwise no load is created.
														if (array.Length == array2.Length && array.Length != 0)
														{
															TCoord item;
															result = new CFemParabola();
															// Clears the five default points added by the
															// constructor.
															result.m_pOffsets.Clear();
															result.m_oCaseNo = oCaseNo;
															result.m_chCoord = chCoord;
															if (!float.TryParse(text3, out result.m_fP))
															{
																result.m_fP = 0f;
															}
															if (!float.TryParse(text2, out result.m_fD))
															{
																// A d that fails to parse falls back to 1, not 0.
																result.m_fD = 1f;
															}
															for (int i = 0; i < array.Length; i++)
															{
																item = default(TCoord);
																if (!float.TryParse(array[i], out item.x))
																{
																	// An unparsable x falls back to even spacing; with 5
																	// points, index 2 gets 2/4 = 0.5.
																	item.x = (float)i / (float)(array.Length - 1);
																}
																if (!float.TryParse(array2[i], out item.y))
																{
																	item.y = 0f;
																}
																else
																{
																	// Only y is scaled by 0.001; x is kept as a relative
																	// value.
																	item.y = 0.001f * item.y;
																}
																result.m_pOffsets.AddLast(item);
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
			}
			return result;
		}

		public override string GetLoadStr()
		{
			string text = "";
			string text2 = "";
			// Writes x values as stored and y values through TGsGlobal.mTomm as integers,
			// comma-separated with no trailing comma. An empty list leaves both parts blank, and
			// GetLoadFromStr returns null for such a string because nothing follows Y.
			if (m_pOffsets != null && m_pOffsets.First != null)
			{
				int num;
				TLinkedListNode<TCoord> next = m_pOffsets.First;
				do
				{
					num = TGsGlobal.mTomm(next.Value.y);
					if (next != m_pOffsets.Last)
					{
						TCoord value = next.Value;
						text = text + value.x + ",";
						text2 = text2 + num + ",";
					}
					else
					{
						TCoord value = next.Value;
						text += value.x;
						text2 += num;
					}
					next = next.Next;
				}
				while (next != null);
			}
			return "P" + m_fP + "导数" + m_fD + "X" + text + "Y" + text2;
		}

		public override string GetDirStr()
		{
			// Coordinate 2 gets the first label; every other value gets the second.
			if (m_chCoord == 2)
			{
				return "12面";
			}
			return "13面";
		}

		public static CFemParabola GetLoadFromTableString(bool bIsColumn, sbyte coord, short caseNo, string sData)
		{
			CFemParabola cFemParabola = new CFemParabola();
			cFemParabola.m_oCaseNo = caseNo;
			cFemParabola.m_chCoord = coord;
			cFemParabola.m_pOffsets.Clear();
			string text;
			string text2;
			// Each header is nine characters long, hence the +9 offsets below. A beam reads x
			// under X and y under Y for coordinate 2, or under Z otherwise. A column reads x under
			// Z and y under X for coordinate 1, or under Y otherwise.
			if (!bIsColumn)
			{
				text = "X1,X2,X3=";
				if (coord == 2)
				{
					text2 = "Y1,Y2,Y3=";
				}
				else
				{
					text2 = "Z1,Z2,Z3=";
				}
			}
			else
			{
				text = "Z1,Z2,Z3=";
				if (coord == 1)
				{
					text2 = "X1,X2,X3=";
				}
				else
				{
					text2 = "Y1,Y2,Y3=";
				}
			}
			sData = sData.ToUpper();
			// P and D are found at their first occurrences after uppercasing, so the text must run
			// P, D, the x header, then the y header.
			int num = sData.IndexOf("P");
			int num2 = sData.IndexOf("D");
			int num3 = sData.IndexOf(text);
			int num4 = sData.IndexOf(text2);
			string text3 = sData.Substring(num + 1, num2 - num - 1);
			string text4 = sData.Substring(num2 + 1, num3 - num2 - 1);
			string text5 = sData.Substring(num3 + 9, num4 - num3 - 9);
			string text6 = sData.Substring(num4 + 9);
			cFemParabola.m_fP = CyriLin.StringToFloat(text3);
			cFemParabola.m_fD = CyriLin.StringToFloat(text4);
			System.Collections.Generic.List<float> list = new System.Collections.Generic.List<float>();
			CyriLin.String.ParseDatas(text5, ref list, ",");
			System.Collections.Generic.List<float> list2 = new System.Collections.Generic.List<float>();
			CyriLin.String.ParseDatas(text6, ref list2, ",");
			// Extra values in the longer list are dropped. Unlike GetLoadFromStr, y values are
			// stored as parsed, without the 0.001 scaling.
			int num5 = Math.Min(list.Count, list2.Count);
			for (int i = 0; i < num5; i++)
			{
				cFemParabola.m_pOffsets.AddLast(new TCoord(list[i], list2[i]));
			}
			return cFemParabola;
		}

		public override void ChangeDir(float fLen = 0f)
		{
			if (m_pOffsets == null || m_pOffsets.First == null)
			{
				return;
			}
			// Snapshots the reversed points before clearing, since the list is both the source and
			// the target. Reversal followed by x = 1 − x keeps x ascending, so (0, a), (0.3, b),
			// (1, c) becomes (0, c), (0.7, b), (1, a). fLen is unused because x is relative.
			TCoord[] reversed = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Reverse<TCoord>(m_pOffsets));
			m_pOffsets.Clear();
			foreach (TCoord offset in reversed)
			{
				m_pOffsets.AddLast(offset);
			}
			for (TLinkedListNode<TCoord> first = m_pOffsets.First; first != null; first = first.Next)
			{
				// Edits the node's item directly so the change stays in the list.
				first.item.x = 1f - first.item.x;
			}
			// Only coordinate 2 also negates y.
			if (m_chCoord == 2)
			{
				for (TLinkedListNode<TCoord> first2 = m_pOffsets.First; first2 != null; first2 = first2.Next)
				{
					first2.item.y = 0f - first2.item.y;
				}
			}
		}

		public override bool EqualLoad(CFemLoad pFemLoad)
		{
			if (pFemLoad.GetType() != typeof(CFemParabola))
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
			CFemParabola cFemParabola = (CFemParabola)pFemLoad;
			// The scalars and each point's x and y must match within 0.001, a tighter tolerance
			// than the force loads use.
			if (Math.Abs(m_fP - cFemParabola.m_fP) > 0.001f)
			{
				return false;
			}
			if (Math.Abs(m_fD - cFemParabola.m_fD) > 0.001f)
			{
				return false;
			}
			// Two null or empty lists count as equal; one empty list against a non-empty one, or
			// differing counts, counts as unequal.
			if (m_pOffsets != null && m_pOffsets.First != null)
			{
				if (cFemParabola.m_pOffsets != null && cFemParabola.m_pOffsets.First != null)
				{
					if (m_pOffsets.Count != cFemParabola.m_pOffsets.Count)
					{
						return false;
					}
					TLinkedListNode<TCoord> first = m_pOffsets.First;
					for (TLinkedListNode<TCoord> first2 = cFemParabola.m_pOffsets.First; first != null; first = first.Next, first2 = first2.Next)
					{
						if (Math.Abs(first.Value.x - first2.Value.x) > 0.001f)
						{
							return false;
						}
						if (Math.Abs(first.Value.y - first2.Value.y) > 0.001f)
						{
							return false;
						}
					}
				}
				else
				{
					return false;
				}
			}
			else if (cFemParabola.m_pOffsets != null && cFemParabola.m_pOffsets.First != null)
			{
				return false;
			}
			return true;
		}
	}
}
