/*
 * Merges matching secondary continuous beams in SecondTableHead and renumbers the survivors. It
 * also runs per-entry passes over the major and secondary tables and the ContBeamHead list:
 * post-processing, concentrate positions, cell and section display, and which drawn beams show
 * their number. Beam numbers are never edited in place. Each edit loads a number into a shared
 * counter under TGsGlobal.WStates.Parameter with SizeToStates, changes or reads that counter, and
 * writes it back with StatesToSize, so those calls must bracket every change. MergeGBContSecond
 * ends by calling SetBeamSectShow(false), which relies on the secondary numbers it has just
 * assigned running from 1 to the list count.
 */
using System;
using PrivoNiaTools;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PrivoNia
{
	public partial class TWGraphGroup : PrivoNia.TWGraph
	{
		/// <summary>
		/// Compares every secondary entry with each later one, tags the later entry's number when
		/// it matches, then removes tagged entries whose merge check succeeds, and finally
		/// renumbers the list by position. When bMergeSelected is true, both members of a pair must
		/// pass HaveBeamPickedForGBContBeam.
		/// </summary>
		public void MergeGBContSecond(bool bMergeSelected = false)
		{
			TLinkedListNode<TGBContBeam> pNode1;
			TLinkedListNode<TGBContBeam> pNode2;
			short aa;
			sbyte nOldType;
			sbyte nType;
			sbyte nNewType = 0;
			// This is the per-span limit on steel mismatches graded 1 by CompSteel. Each span runs
			// at most 19 such checks, so with 100 the limit cannot be reached and only a grade of
			// 2 rejects a pair.
			aa = 100;
			if (SecondTableHead != null)
			{
				if (SecondTableHead.First != null)
				{
					// A single entry has nothing to merge, so the method returns before the
					// renumbering pass and leaves that entry's number as it was.
					if (SecondTableHead.Count == 1)
					{
						return;
					}
					pNode1 = SecondTableHead.First;
					// The loop stops before reaching the last node, because the last node has no
					// later node to compare with. The test against SecondTableHead.Last is re-read
					// on every pass, since removals can make an earlier node the last one.
					do
					{
						if (pNode1.Value.number != null)
						{
							if (bMergeSelected == false || HaveBeamPickedForGBContBeam(pNode1.Value))
							{
								nType = pNode1.Value.number.GetCellType();
								pNode2 = pNode1.Next;
								bool bAnti;
								bool bSame;
								while (pNode2 != null)
								{
									bSame = false;
									bAnti = false;
									if (pNode2.Value.number != null)
									{
										if (bMergeSelected == false || HaveBeamPickedForGBContBeam(pNode2.Value))
										{
											nNewType = pNode2.Value.number.GetCellType();
											if (nType == nNewType)
											{
												// The later node is passed first. bAnti keeps the
												// result of the same-direction comparison, so it is
												// true only for a direct match, while a reversed
												// match leaves it false.
												bSame = CompGBContSecond(pNode2.Value, pNode1.Value, aa);
												bAnti = bSame;
												if (bSame == false)
												{
													bSame = CompAntGBContSecond(pNode2.Value, pNode1.Value, aa);
													if (bSame == true)
													{
														// A reversed match flips the later beam through
														// AntiLeftRight right away, before it is tagged.
														AntiLeftRight(pNode2.Value);
													}
												}
											}
										}
									}
									if (bSame)
									{
										if (pNode2.Value.number != null)
										{
											// Tags the number with an offset: +4000 for a direct
											// match and +8000 for a reversed one. For example,
											// number 5 becomes 4005 after a direct match or 8005
											// after a reversed one. Types other than 14, 21 and 23
											// are matched but never tagged, so they are never
											// merged.
											if (nNewType == 14)
											{
												pNode2.Value.number.SizeToStates();
												if (bAnti)
												{
													TGsGlobal.WStates.Parameter.SecondNum.number = (short)(TGsGlobal.WStates.Parameter.SecondNum.number + 4000);
												}
												else
												{
													TGsGlobal.WStates.Parameter.SecondNum.number = (short)(TGsGlobal.WStates.Parameter.SecondNum.number + 8000);
												}
												pNode2.Value.number.StatesToSize();
											}
											if (nNewType == 21)
											{
												pNode2.Value.number.SizeToStates();
												if (bAnti)
												{
													TGsGlobal.WStates.Parameter.JKSecondNum.number = (short)(TGsGlobal.WStates.Parameter.JKSecondNum.number + 4000);
												}
												else
												{
													TGsGlobal.WStates.Parameter.JKSecondNum.number = (short)(TGsGlobal.WStates.Parameter.JKSecondNum.number + 8000);
												}
												pNode2.Value.number.StatesToSize();
											}
											if (nNewType == 23)
											{
												pNode2.Value.number.SizeToStates();
												if (bAnti)
												{
													TGsGlobal.WStates.Parameter.WSecondNum.number = (short)(TGsGlobal.WStates.Parameter.WSecondNum.number + 4000);
												}
												else
												{
													TGsGlobal.WStates.Parameter.WSecondNum.number = (short)(TGsGlobal.WStates.Parameter.WSecondNum.number + 8000);
												}
												pNode2.Value.number.StatesToSize();
											}
										}
									}
									pNode2 = pNode2.Next;
								}
								// The second pass acts on the tags from the first pass. A tagged
								// node is removed once its merge check succeeds. Otherwise its
								// original number is restored.
								pNode2 = pNode1.Next;
								while (pNode2 != null)
								{
									if (pNode2.Value.number != null)
									{
										nType = pNode2.Value.number.GetCellType();
										pNode2.Value.number.SizeToStates();
										if (nType == 14 || nType == 21 || nType == 23)
										{
											bSame = false;
											// A value above 3000 counts as tagged, so untagged
											// numbers at or below 3000 pass through unchanged.
											if ((nType == 14 && TGsGlobal.WStates.Parameter.SecondNum.number > 3000) || (nType == 21 && TGsGlobal.WStates.Parameter.JKSecondNum.number > 3000) || (nType == 23 && TGsGlobal.WStates.Parameter.WSecondNum.number > 3000))
											{
												if (nType == 14)
												{
													// Values from 3001 to 7999 carry the direct tag, and
													// 8000 and above carry the reversed tag, which takes
													// the MaxAnt and AssignAnt path below.
													if (TGsGlobal.WStates.Parameter.SecondNum.number < 8000)
													{
														bSame = true;
													}
												}
												else if (nType == 21)
												{
													if (TGsGlobal.WStates.Parameter.JKSecondNum.number < 8000)
													{
														bSame = true;
													}
												}
												else if (nType == 23)
												{
													if (TGsGlobal.WStates.Parameter.WSecondNum.number < 8000)
													{
														bSame = true;
													}
												}
												if (bSame)
												{
													if (MaxGBContBeam(pNode1.Value, pNode2.Value))
													{
														// The next node is saved before removal because
														// pNode2 leaves the list. The continue then skips
														// the advance at the bottom of the loop.
														TLinkedListNode<TGBContBeam> pp = pNode2.Next;
														AssignBeamPoint(pNode1.Value, pNode2.Value);
														SecondTableHead.Remove(pNode2.Value);
														pNode2 = pp;
														continue;
													}
												}
												else
												{
													// If the Max check fails, the node is not removed and
													// its tag is cleared below. Its number is then
													// overwritten during renumbering.
													if (MaxAntGBContBeam(pNode1.Value, pNode2.Value))
													{
														TLinkedListNode<TGBContBeam> pp = pNode2.Next;
														AssignAntBeamPoint(pNode1.Value, pNode2.Value);
														SecondTableHead.Remove(pNode2.Value);
														pNode2 = pp;
														continue;
													}
												}
												// Taking the value modulo 4000 removes either
												// offset: 4005 % 4000 and 8005 % 4000 both give back
												// 5.
												if (nType == 14)
												{
													TGsGlobal.WStates.Parameter.SecondNum.number = (short)(TGsGlobal.WStates.Parameter.SecondNum.number % 4000);
												}
												else if (nType == 21)
												{
													TGsGlobal.WStates.Parameter.JKSecondNum.number = (short)(TGsGlobal.WStates.Parameter.JKSecondNum.number % 4000);
												}
												else if (nType == 23)
												{
													TGsGlobal.WStates.Parameter.WSecondNum.number = (short)(TGsGlobal.WStates.Parameter.WSecondNum.number % 4000);
												}
												// Writes the restored number back to the beam.
												// Untagged nodes get SizeToStates above but no
												// write-back, so their numbers stay as they were.
												pNode2.Value.number.StatesToSize();
											}
										}
									}
									// The second pass overwrites nType with each candidate's type.
									// This is harmless because the outer loop reads it again from
									// the next pNode1.
									pNode2 = pNode2.Next;
								}
							}
						}
						pNode1 = pNode1.Next;
					} while (pNode1 != null && (object)pNode1 != (object)SecondTableHead.Last);
					// Renumbers every remaining node with its 1-based position j. Because j is
					// shared across the three counter types, types 14, 21, 14 in that order get
					// the numbers 1, 2 and 3.
					pNode1 = SecondTableHead.First;
					short j = 0;
					// Nodes before the first valid secondary number default to type 14.
					nOldType = 14;
					do
					{
						j++;
						if (pNode1.Value.number != null)
						{
							nNewType = pNode1.Value.number.GetCellType();
							if (nNewType != 14 && nNewType != 21 && nNewType != 23)
							{
								// Numbers of any type other than 14, 21 or 23 are dropped here and
								// rebuilt below.
								pNode1.Value.number = null;
							}
							else
							{
								nOldType = nNewType;
							}
						}
						if (pNode1.Value.number == null)
						{
							if (nOldType == 14)
							{
								// A rebuilt number takes the class matching nOldType, which is the
								// type of the nearest earlier node with a valid type.
								pNode1.Value.number = new TSecondNum();
								if (pNode1.Value.number == null)
								{
									MessageBox.Show("SecondNumNoroom");
									return;
								}
							}
							else if (nOldType == 21)
							{
								pNode1.Value.number = new TJKSecondNum();
								if (pNode1.Value.number == null)
								{
									MessageBox.Show("JKSecondNumNoroom");
									return;
								}
							}
							else if (nOldType == 23)
							{
								pNode1.Value.number = new TWSecondNum();
								if (pNode1.Value.number == null)
								{
									MessageBox.Show("WSecondNumNoroom");
									return;
								}
							}
						}
						pNode1.Value.number.SizeToStates();
						if (nOldType == 14)
						{
							TGsGlobal.WStates.Parameter.SecondNum.number = j;
						}
						else if (nOldType == 21)
						{
							TGsGlobal.WStates.Parameter.JKSecondNum.number = j;
						}
						else if (nOldType == 23)
						{
							TGsGlobal.WStates.Parameter.WSecondNum.number = j;
						}
						pNode1.Value.number.StatesToSize();
						pNode1 = pNode1.Next;
					} while (pNode1 != null);
					// Refreshes the secondary section display. Its loop from 1 to
					// SecondTableHead.Count covers exactly the numbers assigned above.
					SetBeamSectShow(false);
				}
			}
		}
		/// <summary>
		/// Returns true when cc1 matches cc2 read end to end in reverse: spans are paired
		/// first-to-last, and the end cells 24 and 27 are swapped. Both lists null, or both empty,
		/// count as a match. A null or empty list on only one side, a different m_chBeamType, or a
		/// different span count fails.
		/// </summary>
		public bool CompAntGBContSecond(TGBContBeam cc1, TGBContBeam cc2, short aa)
		{
			TLinkedListNode<TGBBeam> c1;
			TLinkedListNode<TGBBeam> c2;
			if (cc1.GBBeamHead == null && cc2.GBBeamHead == null)
			{
				return true;
			}
			if (cc1.GBBeamHead == null)
			{
				return false;
			}
			if (cc2.GBBeamHead == null)
			{
				return false;
			}
			if (cc1.GBBeamHead.First == null && cc2.GBBeamHead.First == null)
			{
				return true;
			}
			if (cc1.GBBeamHead.First == null)
			{
				return false;
			}
			if (cc2.GBBeamHead.First == null)
			{
				return false;
			}
			if (cc1.m_chBeamType != cc2.m_chBeamType)
			{
				return false;
			}
			if (cc1.GBBeamHead.Count != cc2.GBBeamHead.Count)
			{
				return false;
			}
			short i;
			short j1;
			sbyte cc;
			c1 = cc1.GBBeamHead.First;
			// c2 walks backward from the last span while c1 walks forward from the first span, so
			// span k of cc1 is paired with span Count-1-k of cc2.
			c2 = cc2.GBBeamHead.Last;
			// GBRatio.gbint is a shared setting. It is saved here and restored on both exits of
			// the Cell[4] comparison, so callers find it unchanged.
			short ratio = TGsGlobal.WStates.GBRatio.gbint;
			for (i = 0; i < cc1.GBBeamHead.Count; i++)
			{
				// j1 restarts for each span, so aa limits the mismatches within a single span, not
				// across the whole beam.
				j1 = 0;
				if (CompCell(c1.Value.Cell[1], c2.Value.Cell[1]) == false)
				{
					return false;
				}
				if (c1.Value.GetBeamSect() != c2.Value.GetBeamSect())
				{
					return false;
				}
				if (CompCell(c1.Value.Cell[3], c2.Value.Cell[3]) == false)
				{
					return false;
				}
				// Only the Cell[4] comparison runs with gbint set to fGBBeamSpanErr × 1000. The
				// cast truncates, so 0.0505 gives 50.
				TGsGlobal.WStates.GBRatio.gbint = (short)(TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr * 1000f);
				if (CompCell(c1.Value.Cell[4], c2.Value.Cell[4]) == false)
				{
					TGsGlobal.WStates.GBRatio.gbint = ratio;
					return false;
				}
				TGsGlobal.WStates.GBRatio.gbint = ratio;
				cc = CompSteel(c1.Value.Cell[13], c2.Value.Cell[13]);
				// A CompSteel result of 1 counts toward j1, a result of 2 rejects at once, and any
				// other result passes.
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[16], c2.Value.Cell[16]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				// Cell[30] of c1 is compared with the span that c2 reaches next, which is the one
				// paired with c1.Next. It is skipped for the final pair, where c2 has no previous
				// span.
				if (c2.Previous != null)
				{
					cc = CompSteel(c1.Value.Cell[30], c2.Previous.Value.Cell[30]);
					if (cc == 1)
					{
						j1++;
						if (j1 > aa)
						{
							return false;
						}
					}
					else if (cc == 2)
					{
						return false;
					}
				}
				cc = CompSteel(c1.Value.Cell[33], c2.Value.Cell[33]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[36], c2.Value.Cell[36]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[39], c2.Value.Cell[39]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[40], c2.Value.Cell[40]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[44], c2.Value.Cell[44]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[45], c2.Value.Cell[45]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[46], c2.Value.Cell[46]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[47], c2.Value.Cell[47]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[48], c2.Value.Cell[48]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[52], c2.Value.Cell[52]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[53], c2.Value.Cell[53]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				c1 = c1.Next;
				c2 = c2.Previous;
			}
			// Cells 24 and 27 are left out of the per-span loop and checked only across the ends:
			// cc1's first 24 with cc2's last 27, and cc1's last 27 with cc2's first 24. Here only
			// a result of 2 rejects.
			cc = CompSteel(cc1.GBBeamHead.First.Value.Cell[24], cc2.GBBeamHead.Last.Value.Cell[27]);
			if (cc == 2)
			{
				return false;
			}
			cc = CompSteel(cc1.GBBeamHead.Last.Value.Cell[27], cc2.GBBeamHead.First.Value.Cell[24]);
			if (cc == 2)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns true when cc1 and cc2 match span by span in the same direction. It uses the same
		/// null, empty, type and count rules as the reversed check, but also compares Cell[0],
		/// per-span cells 24 and 27, and cells 21, 9 and 10.
		/// </summary>
		public bool CompGBContSecond(TGBContBeam cc1, TGBContBeam cc2, short aa)
		{
			TLinkedListNode<TGBBeam> c1;
			TLinkedListNode<TGBBeam> c2;
			if (cc1.GBBeamHead == null && cc2.GBBeamHead == null)
			{
				return true;
			}
			if (cc1.GBBeamHead == null)
			{
				return false;
			}
			if (cc2.GBBeamHead == null)
			{
				return false;
			}
			if (cc1.GBBeamHead.First == null && cc2.GBBeamHead.First == null)
			{
				return true;
			}
			if (cc1.GBBeamHead.First == null)
			{
				return false;
			}
			if (cc2.GBBeamHead.First == null)
			{
				return false;
			}
			if (cc1.m_chBeamType != cc2.m_chBeamType)
			{
				return false;
			}
			if (cc1.GBBeamHead.Count != cc2.GBBeamHead.Count)
			{
				return false;
			}
			short i;
			short j1;
			sbyte cc;
			c1 = cc1.GBBeamHead.First;
			c2 = cc2.GBBeamHead.First;
			// Saved so that the Cell[4] tolerance override below can be undone on both outcomes.
			short ratio = TGsGlobal.WStates.GBRatio.gbint;
			for (i = 0; i < cc1.GBBeamHead.Count; i++)
			{
				j1 = 0;
				if (CompCell(c1.Value.Cell[0], c2.Value.Cell[0]) == false)
				{
					return false;
				}
				if (CompCell(c1.Value.Cell[1], c2.Value.Cell[1]) == false)
				{
					return false;
				}
				if (c1.Value.GetBeamSect() != c2.Value.GetBeamSect())
				{
					return false;
				}
				if (CompCell(c1.Value.Cell[3], c2.Value.Cell[3]) == false)
				{
					return false;
				}
				TGsGlobal.WStates.GBRatio.gbint = (short)(TGsGlobal.WStates.ShowParameter.fGBBeamSpanErr * 1000f);
				if (CompCell(c1.Value.Cell[4], c2.Value.Cell[4]) == false)
				{
					TGsGlobal.WStates.GBRatio.gbint = ratio;
					return false;
				}
				TGsGlobal.WStates.GBRatio.gbint = ratio;
				cc = CompSteel(c1.Value.Cell[13], c2.Value.Cell[13]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[16], c2.Value.Cell[16]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[24], c2.Value.Cell[24]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[27], c2.Value.Cell[27]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[30], c2.Value.Cell[30]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[33], c2.Value.Cell[33]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[36], c2.Value.Cell[36]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				// Cells 21, 9 and 10 are compared only when c1's span is not IsXBL. The IsXBL
				// result of c2 is not consulted.
				if (c1.Value.IsXBL() == false)
				{
					cc = CompSteel(c1.Value.Cell[21], c2.Value.Cell[21]);
					if (cc == 1)
					{
						j1++;
						if (j1 > aa)
						{
							return false;
						}
					}
					else if (cc == 2)
					{
						return false;
					}
					cc = CompSteel(c1.Value.Cell[9], c2.Value.Cell[9]);
					if (cc == 1)
					{
						j1++;
						if (j1 > aa)
						{
							return false;
						}
					}
					else if (cc == 2)
					{
						return false;
					}
					cc = CompSteel(c1.Value.Cell[10], c2.Value.Cell[10]);
					if (cc == 1)
					{
						j1++;
						if (j1 > aa)
						{
							return false;
						}
					}
					else if (cc == 2)
					{
						return false;
					}
				}
				cc = CompSteel(c1.Value.Cell[39], c2.Value.Cell[39]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[40], c2.Value.Cell[40]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[44], c2.Value.Cell[44]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[45], c2.Value.Cell[45]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[46], c2.Value.Cell[46]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[47], c2.Value.Cell[47]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[48], c2.Value.Cell[48]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[52], c2.Value.Cell[52]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				cc = CompSteel(c1.Value.Cell[53], c2.Value.Cell[53]);
				if (cc == 1)
				{
					j1++;
					if (j1 > aa)
					{
						return false;
					}
				}
				else if (cc == 2)
				{
					return false;
				}
				c1 = c1.Next;
				c2 = c2.Next;
			}
			return true;
		}
		/// <summary>
		/// Runs BTPostProcess on every major entry, then on every secondary entry.
		/// </summary>
		public void BTPostProcess()
		{
			TLinkedListNode<TGBContBeam> p1;
			if (MajorTableHead != null)
			{
				if (MajorTableHead.First != null)
				{
					p1 = MajorTableHead.First;
					do
					{
						p1.Value.BTPostProcess();
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
			if (SecondTableHead != null)
			{
				if (SecondTableHead.First != null)
				{
					p1 = SecondTableHead.First;
					do
					{
						p1.Value.BTPostProcess();
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
		}
		public void GetConcentrate()
		{
			TLinkedListNode<TGBContBeam> p1;
			if (MajorTableHead != null)
			{
				if (MajorTableHead.First != null)
				{
					p1 = MajorTableHead.First;
					do
					{
						p1.Value.GetConcentrate();
						// Only major entries get CheckThroughDiamSameAsAbut, and it runs after
						// their concentrate data is gathered.
						p1.Value.CheckThroughDiamSameAsAbut();
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
			if (SecondTableHead != null)
			{
				if (SecondTableHead.First != null)
				{
					p1 = SecondTableHead.First;
					do
					{
						p1.Value.GetConcentrate();
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
		}
		/// <summary>
		/// Calls SetCellShow on each major entry, then on each secondary entry.
		/// </summary>
		public void SetCellShow()
		{
			TLinkedListNode<TGBContBeam> p1;
			if (MajorTableHead != null)
			{
				if (MajorTableHead.First != null)
				{
					p1 = MajorTableHead.First;
					do
					{
						p1.Value.SetCellShow();
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
			if (SecondTableHead != null)
			{
				if (SecondTableHead.First != null)
				{
					p1 = SecondTableHead.First;
					do
					{
						p1.Value.SetCellShow();
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
		}
		/// <summary>
		/// Decides which ContBeams show their number. Every ContBeam first gets numshow = 1. Then,
		/// for each table entry's first span, the WBeams that link back to that span are found: the
		/// first ContBeam reached keeps its number, and later ones, or little beams, are set to 0.
		/// </summary>
		public void SetAllBeamSimShow()
		{
			TLinkedListNode<TGBContBeam> p1;
			TLinkedListNode<TGBBeam> p2;
			TLinkedListNode<TContBeam> p3;
			bool first;
			if (ContBeamHead != null)
			{
				if (ContBeamHead.First != null)
				{
					p3 = ContBeamHead.First;
					do
					{
						p3.Value.numshow = 1;
						p3 = p3.Next;
					} while (p3 != null);
				}
			}
			TLinkedListNode<TWBeam> p;
			if (MajorTableHead != null)
			{
				if (MajorTableHead.First != null)
				{
					p1 = MajorTableHead.First;
					do
					{
						first = false;
						if (p1.Value.GBBeamHead != null)
						{
							if (p1.Value.GBBeamHead.First != null)
							{
								// p2 starts at the entry's first span, which is the span the
								// ContBeam scan below matches against.
								p2 = p1.Value.GBBeamHead.First;
								do
								{
									if (ContBeamHead != null)
									{
										if (ContBeamHead.First != null)
										{
											p3 = ContBeamHead.First;
											do
											{
												if (p3.Value.BeamHead != null && p3.Value.BeamHead.First != null)
												{
													p = p3.Value.BeamHead.First;
													do
													{
														// The match is by reference between the WBeam's
														// GBBeam and the span.
														if (p.Value.GBBeam != null && (object)p.Value.GBBeam == (object)p2.Value)
														{
															// With chLBeamTable set to 1, major entries of beam
															// type 1 are hidden like little beams, and neither
															// case marks the first shown match.
															if (TGsGlobal.WStates.ShowParameter.chLBeamTable == 1 && p.Value.GBBeam.GBContBeam != null && p.Value.GBBeam.GBContBeam.m_chBeamType == 1)
															{
																p3.Value.numshow = 0;
															}
															else if (p.Value.GBBeam.GBContBeam != null && p.Value.GBBeam.GBContBeam.IsLittleBeam())
															{
																p3.Value.numshow = 0;
															}
															else
															{
																// first is reset for each table entry, so only one
																// ContBeam per entry keeps numshow = 1.
																if (first)
																{
																	p3.Value.numshow = 0;
																}
																else
																{
																	first = true;
																}
															}
														}
														p = p.Next;
													} while (p != null);
												}
												p3 = p3.Next;
											} while (p3 != null);
										}
									}
								} while ((object)p2 != (object)p1.Value.GBBeamHead.First);
							}
						}
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
			if (SecondTableHead != null)
			{
				if (SecondTableHead.First != null)
				{
					// With the mirror setting on, secondary entries are scanned in ContBeamHead
					// order, like major entries, and the method returns. Otherwise the scan below
					// runs from the last ContBeam backward.
					if (TGsGlobal.WStates.ShowParameter.chBeamSteelShowMirror == 1)
					{
						p1 = SecondTableHead.First;
						do
						{
							first = false;
							if (p1.Value.GBBeamHead != null)
							{
								if (p1.Value.GBBeamHead.First != null)
								{
									p2 = p1.Value.GBBeamHead.First;
									do
									{
										if (ContBeamHead != null)
										{
											if (ContBeamHead.First != null)
											{
												p3 = ContBeamHead.First;
												do
												{
													if (p3.Value.BeamHead != null && p3.Value.BeamHead.First != null)
													{
														p = p3.Value.BeamHead.First;
														do
														{
															if (p.Value.GBBeam != null && (object)p.Value.GBBeam == (object)p2.Value)
															{
																if (p.Value.GBBeam.GBContBeam != null && p.Value.GBBeam.GBContBeam.IsLittleBeam())
																{
																	p3.Value.numshow = 0;
																}
																else
																{
																	if (first)
																	{
																		p3.Value.numshow = 0;
																	}
																	else
																	{
																		first = true;
																	}
																}
															}
															p = p.Next;
														} while (p != null);
													}
													p3 = p3.Next;
												} while (p3 != null);
											}
										}
									} while ((object)p2 != (object)p1.Value.GBBeamHead.First);
								}
							}
							p1 = p1.Next;
						} while (p1 != null);
						return;
					}
					p1 = SecondTableHead.First;
					do
					{
						first = false;
						if (p1.Value.GBBeamHead != null)
						{
							if (p1.Value.GBBeamHead.First != null)
							{
								p2 = p1.Value.GBBeamHead.First;
								do
								{
									if (ContBeamHead != null)
									{
										if (ContBeamHead.First != null)
										{
											// Walking from Last means that the last matching
											// ContBeam in list order keeps its number, not the
											// first.
											p3 = ContBeamHead.Last;
											do
											{
												if (p3.Value.BeamHead != null)
												{
													if (p3.Value.BeamHead.First != null)
													{
														p = p3.Value.BeamHead.First;
														do
														{
															if (p.Value.GBBeam != null && (object)p.Value.GBBeam == (object)p2.Value)
															{
																if (p.Value.GBBeam.GBContBeam != null && p.Value.GBBeam.GBContBeam.IsLittleBeam())
																{
																	p3.Value.numshow = 0;
																}
																else
																{
																	if (first)
																	{
																		p3.Value.numshow = 0;
																	}
																	else
																	{
																		first = true;
																	}
																}
															}
															p = p.Next;
														} while (p != null);
													}
												}
												p3 = p3.Previous;
											} while (p3 != null);
										}
									}
								} while ((object)p2 != (object)p1.Value.GBBeamHead.First);
							}
						}
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
		}
		/// <summary>
		/// Calls InitConcentratePos on each non-null ContBeam in list order.
		/// </summary>
		public void InitConcentratePos()
		{
			TLinkedListNode<TContBeam> p;
			if (ContBeamHead != null)
			{
				if (ContBeamHead.First != null)
				{
					p = ContBeamHead.First;
					do
					{
						if (p.Value != null)
						{
							p.Value.InitConcentratePos();
						}
						p = p.Next;
					} while (p != null);
				}
			}
		}
		/// <summary>
		/// Calls MoveBeamSimpleShowPos on each non-null ContBeam in list order.
		/// </summary>
		public void MoveBeamSimpleShowPos()
		{
			TLinkedListNode<TContBeam> p;
			if (ContBeamHead != null)
			{
				if (ContBeamHead.First != null)
				{
					p = ContBeamHead.First;
					do
					{
						if (p.Value != null)
						{
							p.Value.MoveBeamSimpleShowPos();
						}
						p = p.Next;
					} while (p != null);
				}
			}
		}
		/// <summary>
		/// Shows the section once per beam number. flag true selects major beams, with graph type 3
		/// and the major counters. flag false selects secondary beams, with graph type 4 and the
		/// secondary counters. Every ContBeam of that graph type first has its section hidden.
		/// Then, for each number i from 1 to the table's count, the first ContBeam carrying i gets
		/// SetSectShow.
		/// </summary>
		public void SetBeamSectShow(bool flag)
		{
			TLinkedListNode<TContBeam> p1;
			TLinkedListNode<TWBeam> p2;
			sbyte chMin;
			short i;
			short num1 = 0;
			sbyte cc;
			if (flag)
			{
				chMin = 3;
			}
			else
			{
				chMin = 4;
			}
			if (ContBeamHead != null)
			{
				if (ContBeamHead.First != null)
				{
					p1 = ContBeamHead.First;
					do
					{
						// This reads BeamHead.First without a null check, so every ContBeam must
						// have a non-empty BeamHead.
						if (p1.Value.BeamHead.First.Value.GetGraphType() == chMin)
						{
							p1.Value.HideSect();
							p2 = p1.Value.BeamHead.First;
							do
							{
								// CrackFlex runs on each WBeam of a hidden ContBeam, before any
								// section is shown again.
								p2.Value.CrackFlex();
								p2 = p2.Next;
							} while (p2 != null);
						}
						p1 = p1.Next;
					} while (p1 != null);
				}
			}
			short h;
			if (flag)
			{
				h = (short)MajorTableHead.Count;
			}
			else
			{
				h = (short)SecondTableHead.Count;
			}
			for (i = 1; i <= h; i++)
			{
				if (ContBeamHead != null)
				{
					if (ContBeamHead.First != null)
					{
						p1 = ContBeamHead.First;
						do
						{
							if (p1.Value.BeamHead.First.Value.GetGraphType() == chMin)
							{
								if (p1.Value.BeamHead.First.Value.GBBeam != null)
								{
									if (p1.Value.BeamHead.First.Value.GBBeam.GBContBeam.number != null)
									{
										cc = p1.Value.BeamHead.First.Value.GBBeam.GBContBeam.number.GetCellType();
										// The cell-type filter accepts both major and secondary
										// types whatever the flag, while the counter read below
										// depends on the flag.
										if (!(cc != 3 && cc != 20 && cc != 14 && cc != 21 && cc != 22 && cc != 23))
										{
											// The number is only read here, so no StatesToSize
											// follows.
											p1.Value.BeamHead.First.Value.GBBeam.GBContBeam.number.SizeToStates();
											if (flag)
											{
												if (cc == 3)
												{
													num1 = TGsGlobal.WStates.Parameter.MajorNum.number;
												}
												else if (cc == 20)
												{
													num1 = TGsGlobal.WStates.Parameter.JKMajorNum.number;
												}
												else if (cc == 22)
												{
													num1 = TGsGlobal.WStates.Parameter.WMajorNum.number;
												}
											}
											else
											{
												if (cc == 14)
												{
													num1 = TGsGlobal.WStates.Parameter.SecondNum.number;
												}
												else if (cc == 21)
												{
													num1 = TGsGlobal.WStates.Parameter.JKSecondNum.number;
												}
												else if (cc == 23)
												{
													num1 = TGsGlobal.WStates.Parameter.WSecondNum.number;
												}
											}
											// The break stops the ContBeam scan at the first
											// match, so when several ContBeams share number i,
											// only the earliest one in the list shows its section.
											if (i == num1)
											{
												p1.Value.SetSectShow();
												break;
											}
										}
									}
								}
							}
							p1 = p1.Next;
						} while (p1 != null);
					}
				}
			}
		}
	}
}
