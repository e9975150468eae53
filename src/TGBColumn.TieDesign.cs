/*
 * Sizes this column's tie reinforcement and writes the results back into its Cell slots. It first
 * walks every point of the column against the global ColForceHead list. From the matching force
 * records it gathers the governing maxima, the minimum JKB, the kzz flag and the lowest earthquake
 * level, plus the smallest longitudinal bar diameter found in cells 8, 9, 10 and 12. The shape
 * string in WStates.Parameter.MyString.str then picks one of three design paths: L/M/N, J/K/KK, or
 * the rectangular path, which takes every other string. Each path computes a hoop diameter and
 * spacing, applies earthquake-level floors and steel-grade conversion, and stores TDensity,
 * TInteger and TMyString objects in slots 3 and 15–20.
 */
using System;
using System.Windows;
using GsNetTools;
namespace PrivoNia
{
	public partial class TGBColumn
	{
		/// <summary>
		/// Every exit returns true, so callers cannot use the result to detect that nothing was
		/// designed. Nothing is written when PointHead is empty, when Cell[3] is not type 2, or
		/// when a path's required cell is missing or of the wrong type. Cell values reach this code
		/// only through WStates.Parameter, so each SizeToStates call must come before the Parameter
		/// fields read after it.
		/// </summary>
		public bool GetDensity()
		{
			float calc;
			// The maxima start at 0, so negative force values never raise them, and with no
			// matching force they stay 0.
			float maxAvx = 0f;
			float maxAvy = 0f;
			float maxApr = 0f;
			float maxUv = 0f;
			// 9999 is the "no match" start for the minimum JKB. If no force matches, it stays 9999
			// and passes every "minJkb > 2.01" test below.
			float minJkb = 9999f;
			float maxCAvx;
			float maxCAvy;
			maxCAvx = (maxCAvy = 0f);
			sbyte kzz;
			sbyte quakeLevel;
			// geoLayer stays 1 unless Cell[0] is type 12. In that case the search below replaces
			// it before it goes to GetMinUv.
			short geoLayer = 1;
			kzz = 0;
			// -1 is the value left when the point list is empty, and then the whole body is
			// skipped. -2, set just below, marks "points exist but no force has matched yet".
			quakeLevel = -1;
			// With no points the method returns true without touching any cell.
			if (this.PointHead != null && this.PointHead.First != null)
			{
				quakeLevel = -2;
				TLinkedListNode<TColPoint> pointNode = this.PointHead.First;
				do
				{
					// The global force list is rescanned in full for each point, so a force
					// matching several points is folded in more than once. This is harmless for
					// maxima and minima.
					if (TGsGlobal.WStates.GraphGroup.ColForceHead != null && TGsGlobal.WStates.GraphGroup.ColForceHead.First != null)
					{
						TLinkedListNode<TColForce> forceNode = TGsGlobal.WStates.GraphGroup.ColForceHead.First;
						do
						{
							// A force counts for a point when its layer lies within the point's
							// fgeolayer..tgeolayer range (inclusive) and its number equals the
							// point's number.
							if (forceNode.Value.layer <= pointNode.Value.tgeolayer && forceNode.Value.layer >= pointNode.Value.fgeolayer && forceNode.Value.number == pointNode.Value.number)
							{
								if (maxAvx < forceNode.Value.Avx)
								{
									maxAvx = forceNode.Value.Avx;
								}
								if (maxAvy < forceNode.Value.Avy)
								{
									maxAvy = forceNode.Value.Avy;
								}
								if (maxCAvx < forceNode.Value.CAvx)
								{
									maxCAvx = forceNode.Value.CAvx;
								}
								if (maxCAvy < forceNode.Value.CAvy)
								{
									maxCAvy = forceNode.Value.CAvy;
								}
								if (maxApr < forceNode.Value.Apr)
								{
									maxApr = forceNode.Value.Apr;
								}
								if (maxUv < forceNode.Value.Uv)
								{
									maxUv = forceNode.Value.Uv;
								}
								if (minJkb > forceNode.Value.JKB)
								{
									minJkb = forceNode.Value.JKB;
								}
								// kzz keeps the nonzero value of the last matching force in list
								// order, not the largest one.
								if (forceNode.Value.kzz != 0)
								{
									kzz = forceNode.Value.kzz;
								}
								// The first match takes the force's level as is. After that the
								// smaller level wins. For example, levels 3, 2, 4 leave 2.
								if (quakeLevel == -2)
								{
									quakeLevel = forceNode.Value.earthquakelevel;
								}
								else if (quakeLevel == -1)
								{
									// This branch is reached only if an earlier matched force
									// carried level -1. A later level then replaces it only when
									// that level is below frameantiquakelevel.
									if (TGsGlobal.WStates.GeneralInform.frameantiquakelevel > forceNode.Value.earthquakelevel)
									{
										quakeLevel = forceNode.Value.earthquakelevel;
									}
								}
								else if (quakeLevel > forceNode.Value.earthquakelevel)
								{
									quakeLevel = forceNode.Value.earthquakelevel;
								}
							}
							forceNode = forceNode.Next;
						}
						while (forceNode != null);
					}
					pointNode = pointNode.Next;
				}
				while (pointNode != null);
				// A value still negative here means no force matched, or a negative level was
				// kept. The frame-wide level is used instead.
				if (quakeLevel < 0)
				{
					quakeLevel = TGsGlobal.WStates.GeneralInform.frameantiquakelevel;
				}
				// 0 means "no bar diameter found yet". Each cell below replaces it on first sight
				// and otherwise keeps the smaller value, so minDiameter ends as the smallest
				// nonzero diameter seen.
				sbyte minDiameter = 0;
				if (this.Cell[8] != null)
				{
					// The diameter is read from WStates.Parameter right after this call, so the
					// call must stay before the reads.
					this.Cell[8].SizeToStates();
					// Type 8 supplies one diameter. Type 16 supplies two (diameter1 and
					// diameter2), and both compete for the minimum.
					if (this.Cell[8].GetCellType() == 8)
					{
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.Steel.diameter)
						{
							minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
						}
					}
					else if (this.Cell[8].GetCellType() == 16)
					{
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						}
						// After diameter1 has been taken, this test is true again only if
						// diameter1 itself was 0.
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
						}
					}
				}
				if (this.Cell[9] != null)
				{
					this.Cell[9].SizeToStates();
					if (this.Cell[9].GetCellType() == 8)
					{
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.Steel.diameter)
						{
							minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
						}
					}
					else if (this.Cell[9].GetCellType() == 16)
					{
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						}
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
						}
					}
				}
				// protect and hoopSize give the two offsets below, which are later subtracted from
				// section sizes.
				float protect = TGsGlobal.WStates.GraphGroup.GetColProtect();
				float hoopSize = 0.01f;
				// Levels 3 and above use 0.008 and all lower levels use 0.01.
				if (quakeLevel >= 3)
				{
					hoopSize = 0.008f;
				}
				else
				{
					hoopSize = 0.01f;
				}
				// For example, protect 0.03 at level 2 gives outerOffset = 2×(0.03+0.01) = 0.08
				// and innerOffset = 2×(0.03+0.005) = 0.07.
				float outerOffset = 2f * (protect + hoopSize);
				float innerOffset = 2f * (protect + 0.5f * hoopSize);
				// When Cell[3] is type 2, this refresh comes before MyString.str is compared
				// below.
				if (this.Cell[3] != null && this.Cell[3].GetCellType() == 2)
				{
					this.Cell[3].SizeToStates();
				}
				// Cell[10] adds to minDiameter only for shape strings other than L, M and N.
				if (TGsGlobal.WStates.Parameter.MyString.str != "L" && TGsGlobal.WStates.Parameter.MyString.str != "M" && TGsGlobal.WStates.Parameter.MyString.str != "N" && this.Cell[10] != null)
				{
					this.Cell[10].SizeToStates();
					if (this.Cell[10].GetCellType() == 8)
					{
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.Steel.diameter)
						{
							minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
						}
					}
					else if (this.Cell[10].GetCellType() == 16)
					{
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						}
						if (minDiameter == 0)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
						}
						else if (minDiameter > TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
						{
							minDiameter = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
						}
					}
				}
				// Cell[12] is examined only for L and M. Its type 5 uses the PlusSteel pair of
				// diameters, not TwoRowSteel.
				if (TGsGlobal.WStates.Parameter.MyString.str == "L" || TGsGlobal.WStates.Parameter.MyString.str == "M")
				{
					if (this.Cell[12] != null)
					{
						this.Cell[12].SizeToStates();
						if (this.Cell[12].GetCellType() == 8)
						{
							if (minDiameter == 0)
							{
								minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
							}
							else if (minDiameter > TGsGlobal.WStates.Parameter.Steel.diameter)
							{
								minDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
							}
						}
						else if (this.Cell[12].GetCellType() == 5)
						{
							if (minDiameter == 0)
							{
								minDiameter = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
							}
							else if (minDiameter > TGsGlobal.WStates.Parameter.PlusSteel.diameter1)
							{
								minDiameter = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
							}
							if (minDiameter == 0)
							{
								minDiameter = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
							}
							else if (minDiameter > TGsGlobal.WStates.Parameter.PlusSteel.diameter2)
							{
								minDiameter = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
							}
						}
					}
				}
				bool bottomLayer = false;
				// Cell[0] of type 12 drives two values. bottomLayer is set when the Layers range
				// lowlayer..highlayer includes layer 1. geoLayer is searched from the low layer.
				if (this.Cell[0] != null && this.Cell[0].GetCellType() == 12)
				{
					this.Cell[0].SizeToStates();
					if (TGsGlobal.WStates.Parameter.Layers.lowlayer <= 1 && TGsGlobal.WStates.Parameter.Layers.highlayer >= 1)
					{
						bottomLayer = true;
					}
					// Tries layer arguments 1 to 10 and stops at the first positive GetGeolayer
					// result. If none is positive, geoLayer keeps the last (non-positive) result.
					for (short layer = 1; layer <= 10; layer++)
					{
						if ((geoLayer = TGsGlobal.WStates.GraphGroup.GetGeolayer(TGsGlobal.WStates.Parameter.Layers.lowlayer, layer, false)) > 0)
						{
							break;
						}
					}
					// A search that found nothing falls back to geo layer 1.
					if (geoLayer <= 0)
					{
						geoLayer = 1;
					}
				}
				// All design work depends on Cell[3] being type 2. It is refreshed again so
				// MyString.str reflects Cell[3] after the other cells' SizeToStates calls above.
				if (this.Cell[3] != null && this.Cell[3].GetCellType() == 2)
				{
					this.Cell[3].SizeToStates();
					// minUv comes from GetMinUv with the collected maxima and flags. Each path
					// below raises it to at least maxUv before use.
					float minUv = this.GetMinUv(true, maxApr, geoLayer, minJkb, kzz, quakeLevel);
					if (TGsGlobal.WStates.Parameter.MyString.str == "L" || TGsGlobal.WStates.Parameter.MyString.str == "M" || TGsGlobal.WStates.Parameter.MyString.str == "N")
					{
						float width1;
						float height1;
						float width2;
						float height2;
						// Both Cell[4] and Cell[5] must be type 7. They are read one after the
						// other through the shared WSect fields, so each pair is copied before the
						// next refresh. Otherwise the method returns at once.
						if (this.Cell[4] != null && this.Cell[4].GetCellType() == 7 && this.Cell[5] != null && this.Cell[5].GetCellType() == 7)
						{
							this.Cell[4].SizeToStates();
							width1 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
							height1 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
							this.Cell[5].SizeToStates();
							width2 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
							height2 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
						}
						else
						{
							return true;
						}
						sbyte diaX = 6;
						sbyte diaY = 6;
						sbyte hoopDia;
						sbyte steelLevel;
						sbyte steel;
						sbyte hoop;
						sbyte branchA;
						sbyte branchB;
						float span;
						float perimeter = 0f;
						// The four sizes are converted from WSect's b and h by 0.001. Each is then
						// reduced by 0.05 before the span and perimeter formulas.
						if (TGsGlobal.WStates.Parameter.MyString.str == "L")
						{
							width1 -= 0.05f;
							height1 -= 0.05f;
							width2 -= 0.05f;
							height2 -= 0.05f;
							// The span picks a branch count with thresholds 0.29, 0.54 and 0.78.
							// For example, a span of 0.60 falls in [0.54, 0.78) and gives 2, and
							// anything from 0.78 up gives 3.
							span = height1 - width2;
							if (span < 0.29f)
							{
								branchA = 0;
							}
							else if (span < 0.54f)
							{
								branchA = 1;
							}
							else if (span < 0.78f)
							{
								branchA = 2;
							}
							else
							{
								branchA = 3;
							}
							span = height2 - width1;
							if (span < 0.29f)
							{
								branchB = 0;
							}
							else if (span < 0.54f)
							{
								branchB = 1;
							}
							else if (span < 0.78f)
							{
								branchB = 2;
							}
							else
							{
								branchB = 3;
							}
							// The bar diameter is found from an area split over two bars: d =
							// 2·sqrt(A/2π), where 6.283185 is 2π. Adding 0.99 before truncation
							// rounds up. For example, maxAvx 100 gives calc 7.98, then 8.97, so
							// diaX is 8.
							calc = 2f * (float)Math.Sqrt((double)(maxAvx / 6.283185f));
							// With chColI6As65 set to 1, any calc up to 6.5 becomes 6, so it ends
							// as 6. Without it, 6.3 would become 7.
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaX = (sbyte)(0.99f + calc);
							calc = 2f * (float)Math.Sqrt((double)(maxAvy / 6.283185f));
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaY = (sbyte)(0.99f + calc);
							// For L, each leg length is added once plus branchB extra widths of
							// width2 and branchA extra widths of width1.
							perimeter = 2f * height1 + width2 + branchB * width2 + (2f * height2 + width1 + branchA * width1);
						}
						else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
						{
							width1 -= 0.05f;
							height1 -= 0.05f;
							width2 -= 0.05f;
							height2 -= 0.05f;
							span = height1 - width2;
							if (span < 0.29f)
							{
								branchA = 0;
							}
							else if (span < 0.54f)
							{
								branchA = 1;
							}
							else if (span < 0.78f)
							{
								branchA = 2;
							}
							else
							{
								branchA = 3;
							}
							// M halves the second span before classifying it and doubles the
							// height1/width2 terms of the perimeter.
							span = 0.5f * (height2 - width1);
							if (span < 0.29f)
							{
								branchB = 0;
							}
							else if (span < 0.54f)
							{
								branchB = 1;
							}
							else if (span < 0.78f)
							{
								branchB = 2;
							}
							else
							{
								branchB = 3;
							}
							calc = 2f * (float)Math.Sqrt((double)(maxAvx / 6.283185f));
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaX = (sbyte)(0.99f + calc);
							calc = 2f * (float)Math.Sqrt((double)(maxAvy / 6.283185f));
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaY = (sbyte)(0.99f + calc);
							perimeter = 2f * height2 + width1 + branchA * width1 + (2f * height1 + 2f * width2 + 2f * branchB * width2);
						}
						else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
						{
							width1 -= 0.05f;
							height1 -= 0.05f;
							width2 -= 0.05f;
							height2 -= 0.05f;
							// N halves both spans and doubles every term of the perimeter.
							span = 0.5f * (height1 - width2);
							if (span < 0.29f)
							{
								branchA = 0;
							}
							else if (span < 0.54f)
							{
								branchA = 1;
							}
							else if (span < 0.78f)
							{
								branchA = 2;
							}
							else
							{
								branchA = 3;
							}
							span = 0.5f * (height2 - width1);
							if (span < 0.29f)
							{
								branchB = 0;
							}
							else if (span < 0.54f)
							{
								branchB = 1;
							}
							else if (span < 0.78f)
							{
								branchB = 2;
							}
							else
							{
								branchB = 3;
							}
							calc = 2f * (float)Math.Sqrt((double)(maxAvx / 6.283185f));
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaX = (sbyte)(0.99f + calc);
							calc = 2f * (float)Math.Sqrt((double)(maxAvy / 6.283185f));
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaY = (sbyte)(0.99f + calc);
							perimeter = 2f * height2 + 2f * width1 + 2f * branchA * width1 + (2f * height1 + 2f * width2 + 2f * branchB * width2);
						}
						// The summed length is multiplied by π here, so the formula below divides
						// by π times the length.
						perimeter *= 3.1415925f;
						// The diameter formula uses whichever is larger, GetMinUv's result or the
						// largest Uv of the matched forces.
						if (minUv < maxUv)
						{
							minUv = maxUv;
						}
						// The numerator area is height1·height2 minus the corner rectangle
						// (height1−width2)·(height2−width1). The sqrt result is rounded up as for
						// the bar diameters.
						calc = 20f * (float)Math.Sqrt((double)(minUv * 10f * (height1 * height2 - (height1 - width2) * (height2 - width1)) / perimeter));
						if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
						{
							calc = 6f;
						}
						hoopDia = (sbyte)(0.99f + calc);
						// steelLevel starts as the grade level of the column density steel. The
						// two-class conversion below may change it.
						steelLevel = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.coldensity);
						// The hoop diameter is at least as large as the two diameters derived from
						// maxAvx and maxAvy.
						if (hoopDia < diaX)
						{
							hoopDia = diaX;
						}
						if (hoopDia < diaY)
						{
							hoopDia = diaY;
						}
						// The default spacing of 100 can only shrink here: to 5, 6 or 7 times
						// minDiameter for levels ≤1, 2 and 3–4, then rounded down to a multiple of
						// 10.
						short spacing = 100;
						if (minDiameter > 0)
						{
							if (quakeLevel <= 1)
							{
								if (spacing > 5f * minDiameter)
								{
									spacing = (short)(5f * minDiameter);
									// For example, level 2 with minDiameter 14 gives 84, then
									// (short)(8.401)×10 = 80. The 0.001 keeps exact tens such as
									// 90 from dropping to 80.
									spacing = (short)((short)(spacing * 0.1f + 0.001f) * 10);
								}
							}
							else if (quakeLevel == 2)
							{
								if (spacing > 6f * minDiameter)
								{
									spacing = (short)(6f * minDiameter);
									spacing = (short)((short)(spacing * 0.1f + 0.001f) * 10);
								}
							}
							else if (quakeLevel == 3)
							{
								if (spacing > 7f * minDiameter)
								{
									spacing = (short)(7f * minDiameter);
									spacing = (short)((short)(spacing * 0.1f + 0.001f) * 10);
								}
							}
							else if (quakeLevel == 4 && spacing > 7f * minDiameter)
							{
								spacing = (short)(7f * minDiameter);
								spacing = (short)((short)(spacing * 0.1f + 0.001f) * 10);
							}
						}
						// By operator precedence this reads (kzz≠1 and minJkb>2.01 and not
						// bottomLayer and level 3 or 4) or level 5. Level 5 always enters.
						if (kzz != 1 && minJkb > 2.01f && !bottomLayer && (quakeLevel == 3 || quakeLevel == 4) || quakeLevel == 5)
						{
							// 8·minDiameter ≥ 150 holds from minDiameter 19 upward (8×19 = 152).
							if (minDiameter > 0 && 8 * minDiameter >= 150 || quakeLevel == 5)
							{
								// The diameter is scaled by sqrt(1.5) and kept only if it stays
								// ≤8, which also sets spacing to 150. For example, 6 gives
								// 7.35+0.9 = 8.25, so 8 is accepted. A diameter of 7 gives 9 and
								// is rejected, leaving diameter and spacing unchanged.
								sbyte scaled = (sbyte)(hoopDia * (float)Math.Sqrt(1.5) + 0.9f);
								if (scaled <= 8)
								{
									hoopDia = scaled;
									spacing = 150;
								}
							}
						}
						else if (hoopDia < 8)
						{
							// Columns outside the relaxed case get a hoop diameter of at least 8.
							hoopDia = 8;
						}
						// The hoop starts from the configured minimum colminhoop. It is raised to
						// 10 for levels ≤1, 8 for levels 2–3, 8 or 6 for level 4 depending on
						// minJkb and bottomLayer, and 6 otherwise.
						hoop = TGsGlobal.WStates.WorkDrawCtrl.colminhoop;
						if (quakeLevel <= 1)
						{
							if (hoop < 10)
							{
								hoop = 10;
							}
						}
						else if (quakeLevel == 2)
						{
							if (hoop < 8)
							{
								hoop = 8;
							}
						}
						else if (quakeLevel == 3)
						{
							if (hoop < 8)
							{
								hoop = 8;
							}
						}
						else if (quakeLevel == 4)
						{
							if (minJkb < 2.01f || bottomLayer)
							{
								if (hoop < 8)
								{
									hoop = 8;
								}
							}
							else if (hoop < 6)
							{
								hoop = 6;
							}
						}
						else if (hoop < 6)
						{
							hoop = 6;
						}
						// The computed hoopDia is a floor, applied after the level minimums.
						if (hoop < hoopDia)
						{
							hoop = hoopDia;
						}
						// When GetSteel succeeds, hoop takes the steel value it outputs. When it
						// fails, hoop is left as is.
						if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
						{
							hoop = steel;
						}
						// This applies only to a level-1 density steel at or above
						// coltwoclasshoop. The diameter is scaled by sqrt of a factor chosen by
						// the main steel's grade (0.85 for 2, 0.621 for 5, 0.76 otherwise), and
						// the grade is switched to match.
						if (hoop >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop && steelLevel == 1)
						{
							if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 2)
							{
								// For example, hoop 12 under the 0.76 factor gives 12×0.872+0.99 =
								// 11.45, so 11 is passed to the coltwoclasshoop floor below.
								hoop = (sbyte)(hoop * (float)Math.Sqrt(0.85f) + 0.99f);
								steelLevel = 2;
							}
							else if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 5)
							{
								hoop = (sbyte)(hoop * (float)Math.Sqrt(0.621f) + 0.99f);
								steelLevel = 5;
							}
							else
							{
								hoop = (sbyte)(hoop * (float)Math.Sqrt(0.76f) + 0.99f);
								steelLevel = 3;
							}
							// After conversion the diameter never falls below coltwoclasshoop.
							if (hoop < TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
							{
								hoop = TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop;
							}
						}
						// With kzz 1 below level 5, a minimum of 10 is applied after the grade
						// conversion, so it can undo a reduction made there.
						if (quakeLevel < 5 && kzz == 1 && hoop < 10)
						{
							hoop = 10;
						}
						// Nothing is written to slots 15–18 unless GetSteel accepts the final hoop
						// diameter.
						if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
						{
							// The interval defaults to 200. When Cell[15] is an existing type-9
							// density, its interval is taken instead.
							short interval = 200;
							if (this.Cell[15] != null && this.Cell[15].GetCellType() == 9)
							{
								this.Cell[15].SizeToStates();
								interval = TGsGlobal.WStates.Parameter.Density.interval;
								if (this.Cell[16] != null && this.Cell[16].GetCellType() == 9)
								{
									this.Cell[16].SizeToStates();
									// interval holds the value read from Cell[15], and
									// Density.interval now holds Cell[16]'s. If they are equal,
									// both collapse to the new spacing.
									if (interval == TGsGlobal.WStates.Parameter.Density.interval)
									{
										interval = spacing;
									}
									else if (quakeLevel <= 1 || quakeLevel == 2)
									{
										if (TGsGlobal.WStates.ShowParameter.oColNonJMInteger <= 20 && minDiameter > 0)
										{
											// Integer division rounds 10·minDiameter down to a
											// multiple of oColNonJMInteger. For example,
											// minDiameter 25 with 20 gives 250/20 = 12, then 240.
											interval = (short)((short)(10 * minDiameter) / TGsGlobal.WStates.ShowParameter.oColNonJMInteger * TGsGlobal.WStates.ShowParameter.oColNonJMInteger);
										}
									}
								}
							}
							// The interval is never smaller than the spacing.
							if (interval < spacing)
							{
								interval = spacing;
							}
							if (this.Cell[15] != null)
							{
								this.Cell[15] = null;
							}
							// Cell[15] gets the interval and Cell[16] the spacing, both with the
							// same grade and steel.
							this.Cell[15] = new TDensity((sbyte)1, steelLevel, steel, interval);
							if (this.Cell[16] != null)
							{
								this.Cell[16] = null;
							}
							this.Cell[16] = new TDensity((sbyte)1, steelLevel, steel, spacing);
							// The CAvx/CAvy maxima are scaled by spacing/100 before the two-bar
							// diameter formula. For example, maxCAvx 50 gives diameter 6 at
							// spacing 100 and 7 at spacing 150.
							calc = 2f * (float)Math.Sqrt((double)(maxCAvx * spacing / 100f / 6.283185f));
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaX = (sbyte)(0.99f + calc);
							calc = 2f * (float)Math.Sqrt((double)(maxCAvy * spacing / 100f / 6.283185f));
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							diaY = (sbyte)(0.99f + calc);
							// The first density's grade and steel seed the result for Cell[18].
							// The CAvx/CAvy candidate below then competes against it.
							sbyte finalLevel = steelLevel;
							sbyte finalSteel = steel;
							hoop = diaX;
							if (hoop < diaY)
							{
								hoop = diaY;
							}
							steelLevel = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.coldensity);
							if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
							{
								hoop = steel;
							}
							if (hoop >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop && steelLevel == 1)
							{
								if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 2)
								{
									hoop = (sbyte)(hoop * (float)Math.Sqrt(0.85f) + 0.99f);
									steelLevel = 2;
								}
								else if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 5)
								{
									hoop = (sbyte)(hoop * (float)Math.Sqrt(0.621f) + 0.99f);
									steelLevel = 5;
								}
								else
								{
									hoop = (sbyte)(hoop * (float)Math.Sqrt(0.76f) + 0.99f);
									steelLevel = 3;
								}
								if (hoop < TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
								{
									hoop = TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop;
								}
							}
							// A higher grade replaces the seed outright. The same grade keeps the
							// larger steel. A lower grade is ignored.
							if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
							{
								if (steelLevel == finalLevel)
								{
									if (finalSteel < steel)
									{
										finalSteel = steel;
									}
								}
								else if (steelLevel > finalLevel)
								{
									finalSteel = steel;
									finalLevel = steelLevel;
								}
							}
							if (this.Cell[18] != null)
							{
								this.Cell[18] = null;
							}
							this.Cell[18] = new TDensity((sbyte)1, finalLevel, finalSteel, spacing);
							// The length in Cell[17] is rounded to a multiple of spacing, and the
							// 0.9 rounds up any remainder of at least a tenth of the spacing. For
							// example, 410 at spacing 100 gives 500, while 405 gives 400.
							if (this.Cell[17] != null && this.Cell[17].GetCellType() == 1)
							{
								this.Cell[17].SizeToStates();
								short length = TGsGlobal.WStates.Parameter.Integer.i;
								length = (short)((float)length / (float)spacing + 0.9f);
								length *= spacing;
								this.Cell[17] = null;
								this.Cell[17] = new TInteger(length);
							}
						}
					}
					else if (TGsGlobal.WStates.Parameter.MyString.str == "J" || TGsGlobal.WStates.Parameter.MyString.str == "K" || TGsGlobal.WStates.Parameter.MyString.str == "KK")
					{
						// This path needs Cell[4] of type 1. Its Integer value times 0.001 becomes
						// the single section size.
						if (this.Cell[4] != null && this.Cell[4].GetCellType() == 1)
						{
							this.Cell[4].SizeToStates();
							float size = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
							if (minUv < maxUv)
							{
								minUv = maxUv;
							}
							string shape;
							// Sizes up to 0.61 try J first, sizes up to 0.81 start at K, and
							// larger sizes are always KK. A shape is accepted when its rounded
							// diameter is ≤10.
							if (size <= 0.61f)
							{
								calc = 200f * (float)Math.Sqrt((double)(0.1f * minUv / 3.1415925f * 0.5f * (size - outerOffset) * (size - outerOffset) / (size - innerOffset)));
								if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
								{
									calc = 6f;
								}
								if ((sbyte)(0.99f + calc) <= 10)
								{
									shape = "J";
								}
								else
								{
									// K uses the same expression as J but divides by a larger
									// constant than π, so it yields a smaller diameter.
									calc = 200f * (float)Math.Sqrt(0.1f * minUv / 5.961592502593994 * 0.5 * (size - outerOffset) * (size - outerOffset) / (size - innerOffset));
									if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
									{
										calc = 6f;
									}
									if ((sbyte)(0.99f + calc) <= 10)
									{
										shape = "K";
									}
									else
									{
										shape = "KK";
									}
								}
							}
							else if (size <= 0.81f)
							{
								calc = 200f * (float)Math.Sqrt(0.1f * minUv / 5.961592502593994 * 0.5 * (size - outerOffset) * (size - outerOffset) / (size - innerOffset));
								if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
								{
									calc = 6f;
								}
								if ((sbyte)(0.99f + calc) <= 10)
								{
									shape = "K";
								}
								else
								{
									shape = "KK";
								}
							}
							else
							{
								shape = "KK";
							}
							if (this.Cell[3] != null)
							{
								this.Cell[3] = null;
							}
							// The chosen shape replaces Cell[3], so the stored shape string can
							// differ from the one that selected this path.
							this.Cell[3] = new TMyString(shape);
							sbyte hoopDia = 6;
							if (minUv < maxUv)
							{
								minUv = maxUv;
							}
							// The hoop diameter is recomputed with the divisor of the chosen
							// shape: π for J, and progressively larger constants for K and KK.
							if (shape == "J")
							{
								calc = 200f * (float)Math.Sqrt((double)(0.1f * minUv / 3.1415925f * 0.5f * (size - outerOffset) * (size - outerOffset) / (size - innerOffset)));
							}
							else if (shape == "K")
							{
								calc = 200f * (float)Math.Sqrt(0.1f * minUv * 0.5 * (size - outerOffset) * (size - outerOffset) / (size - innerOffset) / 5.961592502593994);
							}
							else
							{
								calc = 200f * (float)Math.Sqrt(0.1f * minUv * 0.5 * (size - outerOffset) * (size - outerOffset) / (size - innerOffset) / 8.781592502593995);
							}
							if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
							{
								calc = 6f;
							}
							if (shape == "J")
							{
								hoopDia = (sbyte)(0.99f + calc);
							}
							else
							{
								hoopDia = (sbyte)(0.99f + calc);
							}
							sbyte hoop;
							sbyte steel;
							short spacing = 100;
							sbyte steelLevel;
							// This uses the same relaxed-case test as the L/M/N path. At level 5 a
							// factor just under 2 is tried first with spacing 200, then sqrt(1.5)
							// with 150.
							if (kzz != 1 && minJkb > 2.01f && !bottomLayer && (quakeLevel == 3 || quakeLevel == 4) || quakeLevel == 5)
							{
								if (minDiameter > 0 && 8 * minDiameter >= 150 || quakeLevel == 5)
								{
									sbyte scaled;
									// For example, hoopDia 5 gives 7.07+0.9 = 7.97, so 7 is kept
									// with spacing 200. hoopDia 6 gives 9, which fails, so
									// sqrt(1.5) gives 8 with spacing 150.
									if (quakeLevel == 5)
									{
										scaled = (sbyte)(hoopDia * (float)Math.Sqrt(1.9999999552965164) + 0.9f);
										if (scaled <= 8)
										{
											hoopDia = scaled;
											spacing = 200;
										}
										else
										{
											scaled = (sbyte)(hoopDia * (float)Math.Sqrt(1.5) + 0.9f);
											if (scaled <= 8)
											{
												hoopDia = scaled;
												spacing = 150;
											}
										}
									}
									else
									{
										scaled = (sbyte)(hoopDia * (float)Math.Sqrt(1.5) + 0.9f);
										if (scaled <= 8)
										{
											hoopDia = scaled;
											spacing = 150;
										}
									}
								}
							}
							else if (hoopDia < 8)
							{
								hoopDia = 8;
							}
							hoop = hoopDia;
							if (quakeLevel <= 1)
							{
								if (hoop < 10)
								{
									hoop = 10;
								}
							}
							else if (quakeLevel == 2)
							{
								if (hoop < 8)
								{
									hoop = 8;
								}
							}
							else if (quakeLevel == 3)
							{
								// At level 3, sections under 0.41 may keep a 6 mm floor, and
								// larger ones need 8.
								if (size < 0.41f)
								{
									if (hoop < 6)
									{
										hoop = 6;
									}
								}
								else if (hoop < 8)
								{
									hoop = 8;
								}
							}
							else if (quakeLevel == 4)
							{
								if (minJkb < 2.01f || bottomLayer)
								{
									if (hoop < 8)
									{
										hoop = 8;
									}
								}
								else if (hoop < 6)
								{
									hoop = 6;
								}
							}
							else if (hoop < 6)
							{
								hoop = 6;
							}
							steelLevel = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.coldensity);
							// Here colminhoop is applied as a floor after the level minimums,
							// where the L/M/N path starts from it instead.
							if (hoop < TGsGlobal.WStates.WorkDrawCtrl.colminhoop)
							{
								hoop = TGsGlobal.WStates.WorkDrawCtrl.colminhoop;
							}
							if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
							{
								hoop = steel;
							}
							if (hoop >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop && steelLevel == 1)
							{
								if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 2)
								{
									hoop = (sbyte)(hoop * (float)Math.Sqrt(0.85f) + 0.99f);
									steelLevel = 2;
								}
								else if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 5)
								{
									hoop = (sbyte)(hoop * (float)Math.Sqrt(0.621f) + 0.99f);
									steelLevel = 5;
								}
								else
								{
									hoop = (sbyte)(hoop * (float)Math.Sqrt(0.76f) + 0.99f);
									steelLevel = 3;
								}
								if (hoop < TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
								{
									hoop = TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop;
								}
							}
							if (quakeLevel < 5 && kzz == 1 && hoop < 10)
							{
								hoop = 10;
							}
							if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
							{
								short interval = 200;
								if (this.Cell[15] != null && this.Cell[15].GetCellType() == 9)
								{
									this.Cell[15].SizeToStates();
									interval = TGsGlobal.WStates.Parameter.Density.interval;
									if (this.Cell[16] != null && this.Cell[16].GetCellType() == 9)
									{
										this.Cell[16].SizeToStates();
										if (interval == TGsGlobal.WStates.Parameter.Density.interval)
										{
											interval = spacing;
										}
										else if (quakeLevel <= 1 || quakeLevel == 2)
										{
											if (TGsGlobal.WStates.ShowParameter.oColNonJMInteger <= 20 && minDiameter > 0)
											{
												interval = (short)((short)(10 * minDiameter) / TGsGlobal.WStates.ShowParameter.oColNonJMInteger * TGsGlobal.WStates.ShowParameter.oColNonJMInteger);
											}
										}
									}
								}
								if (interval < spacing)
								{
									interval = spacing;
								}
								if (this.Cell[15] != null)
								{
									this.Cell[15] = null;
								}
								this.Cell[15] = new TDensity((sbyte)1, steelLevel, steel, interval);
								if (this.Cell[16] != null)
								{
									this.Cell[16] = null;
								}
								this.Cell[16] = new TDensity((sbyte)1, steelLevel, steel, spacing);
								// Cell[18] is cleared before the CAvx-based candidate is computed,
								// and it is rebuilt further down.
								if (this.Cell[18] != null)
								{
									this.Cell[18] = null;
								}
								sbyte finalLevel = steelLevel;
								sbyte finalSteel = steel;
								// Only maxCAvx is used on this path, shared over 2, 4 or 6 bars
								// for J, K and KK.
								if (shape == "J")
								{
									calc = 2f * (float)Math.Sqrt((double)(maxCAvx * spacing / 100f / 2f / 3.1415925f));
								}
								else if (shape == "K")
								{
									calc = 2f * (float)Math.Sqrt((double)(maxCAvx * spacing / 100f / 4f / 3.1415925f));
								}
								else
								{
									calc = 2f * (float)Math.Sqrt((double)(maxCAvx * spacing / 100f / 6f / 3.1415925f));
								}
								if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
								{
									calc = 6f;
								}
								if (shape == "J")
								{
									hoop = (sbyte)(calc + 0.99f);
								}
								else
								{
									hoop = (sbyte)(calc + 0.99f);
								}
								steelLevel = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.coldensity);
								if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
								{
									hoop = steel;
								}
								if (hoop >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop && steelLevel == 1)
								{
									if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 2)
									{
										hoop = (sbyte)(hoop * (float)Math.Sqrt(0.85f) + 0.99f);
										steelLevel = 2;
									}
									else if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 5)
									{
										hoop = (sbyte)(hoop * (float)Math.Sqrt(0.621f) + 0.99f);
										steelLevel = 5;
									}
									else
									{
										hoop = (sbyte)(hoop * (float)Math.Sqrt(0.76f) + 0.99f);
										steelLevel = 3;
									}
									if (hoop < TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
									{
										hoop = TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop;
									}
								}
								if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
								{
									if (steelLevel == finalLevel)
									{
										if (finalSteel < steel)
										{
											finalSteel = steel;
										}
									}
									else if (steelLevel > finalLevel)
									{
										finalSteel = steel;
										finalLevel = steelLevel;
									}
								}
								this.Cell[18] = new TDensity((sbyte)1, finalLevel, finalSteel, spacing);
								if (this.Cell[17] != null && this.Cell[17].GetCellType() == 1)
								{
									this.Cell[17].SizeToStates();
									short length = TGsGlobal.WStates.Parameter.Integer.i;
									length = (short)((float)length / (float)spacing + 0.9f);
									length *= spacing;
									this.Cell[17] = null;
									this.Cell[17] = new TInteger(length);
								}
							}
						}
					}
					else
					{
						// Only the letters U–Z set a nonzero code. It overrides the computed shape
						// letter later, and codes 12 (U) and 19 (Z) also suppress the density
						// cells.
						sbyte shapeCode = 0;
						shapeCode = 0;
						if (TGsGlobal.WStates.Parameter.MyString.str == "U")
						{
							shapeCode = 12;
						}
						else if (TGsGlobal.WStates.Parameter.MyString.str == "V")
						{
							shapeCode = 13;
						}
						else if (TGsGlobal.WStates.Parameter.MyString.str == "W")
						{
							shapeCode = 14;
						}
						else if (TGsGlobal.WStates.Parameter.MyString.str == "X")
						{
							shapeCode = 15;
						}
						else if (TGsGlobal.WStates.Parameter.MyString.str == "Y")
						{
							shapeCode = 16;
						}
						else if (TGsGlobal.WStates.Parameter.MyString.str == "Z")
						{
							shapeCode = 19;
						}
						// This path needs Cell[4] of type 7. Width and height are WSect's b and h
						// times 0.001.
						if (this.Cell[4] != null && this.Cell[4].GetCellType() == 7)
						{
							this.Cell[4].SizeToStates();
							float width = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
							float height = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
							sbyte barsX = 0;
							sbyte barsY = 0;
							// Bar counts come from Cell[9] for barsX and Cell[10] for barsY, each
							// only when the cell is type 8. Otherwise the count stays 0.
							if (this.Cell[9] != null && this.Cell[9].GetCellType() == 8)
							{
								this.Cell[9].SizeToStates();
								barsX = TGsGlobal.WStates.Parameter.Steel.number;
							}
							if (this.Cell[10] != null && this.Cell[10].GetCellType() == 8)
							{
								this.Cell[10].SizeToStates();
								barsY = TGsGlobal.WStates.Parameter.Steel.number;
							}
							// minUv and minUv2 come from GetMinUv calls with identical arguments.
							// Both are floored to maxUv.
							minUv = this.GetMinUv(true, maxApr, geoLayer, minJkb, kzz, quakeLevel);
							sbyte branchX;
							sbyte branchY;
							float areaFactor;
							float minUv2 = this.GetMinUv(true, maxApr, geoLayer, minJkb, kzz, quakeLevel);
							if (minUv < maxUv)
							{
								minUv = maxUv;
							}
							if (minUv2 < maxUv)
							{
								minUv2 = maxUv;
							}
							areaFactor = 1f;
							float areaFactor2 = 1f;
							maxAvx *= areaFactor;
							maxAvy *= areaFactor;
							float hoopLength;
							string shape;
							sbyte diaX;
							sbyte diaY;
							float checkY;
							float checkX;
							float maxCheck;
							float maxSpacing;
							// maxSpacing is 220 for levels ≤1, 350 for level 4 and 400 above. For
							// levels 2–3 it is 280 raised to 20·minDiameter+50 and capped at 350.
							// For example, minDiameter 14 gives 330, and 16 gives 370, which is
							// capped to 350.
							if (quakeLevel <= 1)
							{
								maxSpacing = 220f;
							}
							else if (quakeLevel == 2 || quakeLevel == 3)
							{
								maxSpacing = 280f;
								if (minDiameter > 0 && 20 * minDiameter + 50 > maxSpacing)
								{
									maxSpacing = 20 * minDiameter + 50f;
								}
								if (maxSpacing > 350f)
								{
									maxSpacing = 350f;
								}
							}
							else if (quakeLevel == 4)
							{
								maxSpacing = 350f;
							}
							else
							{
								maxSpacing = 400f;
							}
							// The leg count starts from the bar count: 0–2 map directly, and 3–5
							// start lower. A larger count is used only if a bar would exceed 9.99
							// or the spacing would exceed maxSpacing.
							if (barsY == 0)
							{
								branchY = 0;
							}
							else if (barsY == 1)
							{
								branchY = 1;
							}
							else if (barsY == 2)
							{
								branchY = 2;
							}
							else if (barsY == 3)
							{
								branchY = 2;
								// For example, height 0.6 and barsY 3 give (600−60)/3 = 180.
								// maxAvx 300 split over 4 bars gives 9.77, so branchY stays 2.
								checkY = 2f * (float)Math.Sqrt((double)(maxAvx / (branchY + 2) / 3.1415925f));
								if (checkY > 9.99f || (height * 1000f - 60f) / (branchY + 1) > maxSpacing)
								{
									branchY = 3;
								}
							}
							else if (barsY == 4)
							{
								branchY = 2;
								checkY = 2f * (float)Math.Sqrt((double)(maxAvx / (branchY + 2) / 3.1415925f));
								if (checkY > 9.99f || (height * 1000f - 60f) / (branchY + 1) > maxSpacing)
								{
									branchY = 4;
								}
							}
							else if (barsY == 5)
							{
								branchY = 3;
								checkY = 2f * (float)Math.Sqrt((double)(maxAvx / (branchY + 2) / 3.1415925f));
								if (checkY > 9.99f || (height * 1000f - 60f) / (branchY + 1) > maxSpacing)
								{
									branchY = 5;
								}
							}
							else
							{
								branchY = barsY;
							}
							// The X legs mirror the Y legs but use maxAvy and the width.
							if (barsX == 0)
							{
								branchX = 0;
							}
							else if (barsX == 1)
							{
								branchX = 1;
							}
							else if (barsX == 2)
							{
								branchX = 2;
							}
							else if (barsX == 3)
							{
								branchX = 2;
								checkX = 2f * (float)Math.Sqrt((double)(maxAvy / (branchX + 2) / 3.1415925f));
								if (checkX > 9.99f || (width * 1000f - 60f) / (branchX + 1) > maxSpacing)
								{
									branchX = 3;
								}
							}
							else if (barsX == 4)
							{
								branchX = 2;
								checkX = 2f * (float)Math.Sqrt((double)(maxAvy / (branchX + 2) / 3.1415925f));
								if (checkX > 9.99f || (width * 1000f - 50f) / (branchX + 1) > maxSpacing)
								{
									branchX = 4;
								}
							}
							else if (barsX == 5)
							{
								branchX = 3;
								checkX = 2f * (float)Math.Sqrt((double)(maxAvy / (branchX + 2) / 3.1415925f));
								if (checkX > 9.99f || (width * 1000f - 60f) / (branchX + 1) > maxSpacing)
								{
									branchX = 5;
								}
							}
							else
							{
								branchX = barsX;
							}
							sbyte areaDia;
							// At levels ≤4, a count is forced to the full bar count when
							// 2·(size−0.06)/(bars+1) exceeds the level limit plus 0.05, or exceeds
							// fColDensityBranchDist.
							if (quakeLevel <= 4)
							{
								float minBranch = 0f;
								if (quakeLevel <= 1)
								{
									minBranch = 0.2f;
								}
								else if (quakeLevel <= 3)
								{
									minBranch = 0.25f;
								}
								else if (quakeLevel <= 4)
								{
									minBranch = 0.3f;
								}
								minBranch += 0.05f;
								// For example, width 0.5 with barsX 2 gives 2×0.44/3 = 0.293. At
								// level ≤1 the limit is 0.25, so branchX becomes 2.
								if (2f * (width - 0.06f) / (barsX + 1) > minBranch)
								{
									branchX = barsX;
								}
								if (2f * (height - 0.06f) / (barsY + 1) > minBranch)
								{
									branchY = barsY;
								}
								if (2f * (width - 0.06f) / (barsX + 1) > TGsGlobal.WStates.WorkDrawCtrl.fColDensityBranchDist)
								{
									branchX = barsX;
								}
								if (2f * (height - 0.06f) / (barsY + 1) > TGsGlobal.WStates.WorkDrawCtrl.fColDensityBranchDist)
								{
									branchY = barsY;
								}
							}
							// The trial length counts branch+2 runs in each direction. If the
							// area-based diameter over this length exceeds 10, or minJkb < 2.01,
							// or kzz is 1, every bar gets a leg.
							hoopLength = (branchX + 2) * (height - innerOffset) + (branchY + 2) * (width - innerOffset);
							if ((sbyte)(0.99f + 200f * (float)Math.Sqrt((double)(0.1f * (width - outerOffset) * (height - outerOffset) * minUv / (3.1415925f * hoopLength)))) > 10 || minJkb < 2.01f || kzz == 1)
							{
								branchX = barsX;
								branchY = barsY;
							}
							// The larger of the two per-bar diameters becomes maxCheck. It later
							// decides which Uv value sizes the F/H/I shapes.
							checkY = 2f * (float)Math.Sqrt((double)(maxAvx / (branchY + 2) / 3.1415925f));
							checkX = 2f * (float)Math.Sqrt((double)(maxAvy / (branchX + 2) / 3.1415925f));
							if (checkY > checkX)
							{
								maxCheck = checkY;
							}
							else
							{
								maxCheck = checkX;
							}
							// The hoop length restarts as the inner perimeter
							// 2·((width−innerOffset)+(height−innerOffset)). Each shape then adds
							// its extra legs.
							hoopLength = 2f * (width - innerOffset + (height - innerOffset));
							if (this.Cell[19] != null)
							{
								this.Cell[19] = null;
							}
							if (this.Cell[20] != null)
							{
								this.Cell[20] = null;
							}
							// The leg-count pair picks the shape: (0,0) A, (0,1) B, (0,2) C, (1,1)
							// D1, (2,1) E, (2,2) F and (3,3) H. Any other pair becomes I.
							if (branchX == 0 && branchY == 0)
							{
								shape = "A";
							}
							else if (branchX == 0 && branchY == 1)
							{
								hoopLength += width - innerOffset;
								shape = "B";
							}
							else if (branchX == 0 && branchY == 2)
							{
								hoopLength += 2f * (width - innerOffset);
								shape = "C";
							}
							else if (branchX == 1 && branchY == 1 && TGsGlobal.WStates.WorkDrawCtrl.IDensity == 0)
							{
								// D1 is chosen only when IDensity is 0. Otherwise (1,1) falls
								// through to I.
								hoopLength += 2.8f * (width - innerOffset);
								shape = "D1";
							}
							else if (branchX == 2 && branchY == 1)
							{
								hoopLength += width - innerOffset + 2f * (height - innerOffset);
								shape = "E";
							}
							else if (branchX == 2 && branchY == 2)
							{
								hoopLength += 2f * (width - innerOffset) + 2f * (height - innerOffset);
								shape = "F";
								if (maxCheck > 8.01)
								{
									maxAvx = maxAvx / areaFactor * areaFactor2;
									maxAvy = maxAvy / areaFactor * areaFactor2;
								}
							}
							else if (branchX == 3 && branchY == 3)
							{
								hoopLength += 3f * (width - innerOffset) + 3f * (height - innerOffset);
								shape = "H";
								if (maxCheck > 8.01)
								{
									maxAvx = maxAvx / areaFactor * areaFactor2;
									maxAvy = maxAvy / areaFactor * areaFactor2;
								}
							}
							else
							{
								shape = "I";
								branchX = barsX;
								branchY = barsY;
								if (branchX > 1 && branchY > 1 && maxCheck > 8.01)
								{
									maxAvx = maxAvx / areaFactor * areaFactor2;
									maxAvy = maxAvy / areaFactor * areaFactor2;
								}
								// Bar counts ≤2 map directly, 3–4 give 2, 5 gives 3, 6–7 give 4,
								// and so on up to 12–13 giving 7. Beyond that half the count is
								// used, so barsX 14 gives 7.
								if (barsX <= 2)
								{
									branchX = barsX;
								}
								else if (barsX <= 4)
								{
									branchX = 2;
								}
								else if (barsX <= 5)
								{
									branchX = 3;
								}
								else if (barsX <= 7)
								{
									branchX = 4;
								}
								else if (barsX <= 9)
								{
									branchX = 5;
								}
								else if (barsX <= 11)
								{
									branchX = 6;
								}
								else if (barsX <= 13)
								{
									branchX = 7;
								}
								else
								{
									branchX = (sbyte)(barsX / 2);
								}
								if (barsY <= 2)
								{
									branchY = barsY;
								}
								else if (barsY <= 4)
								{
									branchY = 2;
								}
								else if (barsY <= 5)
								{
									branchY = 3;
								}
								else if (barsY <= 7)
								{
									branchY = 4;
								}
								else if (barsY <= 9)
								{
									branchY = 5;
								}
								else if (barsY <= 11)
								{
									branchY = 6;
								}
								else if (barsY <= 13)
								{
									branchY = 7;
								}
								else
								{
									branchY = (sbyte)(barsY / 2);
								}
								float trialLength;
								if (quakeLevel <= 4)
								{
									float minBranch = 0f;
									if (quakeLevel <= 1)
									{
										minBranch = 0.2f;
									}
									else if (quakeLevel <= 3)
									{
										minBranch = 0.25f;
									}
									else if (quakeLevel <= 4)
									{
										minBranch = 0.3f;
									}
									minBranch += 0.05f;
									if (2f * (width - 0.06f) / (barsX + 1) > minBranch)
									{
										branchX = barsX;
									}
									if (2f * (height - 0.06f) / (barsY + 1) > minBranch)
									{
										branchY = barsY;
									}
									if (2f * (width - 0.06f) / (barsX + 1) > TGsGlobal.WStates.WorkDrawCtrl.fColDensityBranchDist)
									{
										branchX = barsX;
									}
									if (2f * (height - 0.06f) / (barsY + 1) > TGsGlobal.WStates.WorkDrawCtrl.fColDensityBranchDist)
									{
										branchY = barsY;
									}
								}
								trialLength = hoopLength + branchY * (width - innerOffset) + branchX * (height - innerOffset);
								// If the diameter over the trial length still exceeds 12, a denser
								// table is used. That table keeps counts ≤5 and gives half+2
								// beyond 13, so barsX 14 gives 9. The overrides are then
								// reapplied.
								if (200f * (float)Math.Sqrt((double)(0.1f * (width - outerOffset) * (height - outerOffset) * minUv2 / (3.1415925f * trialLength))) > 12f)
								{
									if (barsX <= 5)
									{
										branchX = barsX;
									}
									else if (barsX <= 7)
									{
										branchX = 6;
									}
									else if (barsX <= 9)
									{
										branchX = 7;
									}
									else if (barsX <= 11)
									{
										branchX = 8;
									}
									else if (barsX <= 13)
									{
										branchX = 9;
									}
									else
									{
										branchX = (sbyte)(barsX / 2 + 2);
									}
									if (barsY <= 5)
									{
										branchY = barsY;
									}
									else if (barsY <= 7)
									{
										branchY = 6;
									}
									else if (barsY <= 9)
									{
										branchY = 7;
									}
									else if (barsY <= 11)
									{
										branchY = 8;
									}
									else if (barsY <= 13)
									{
										branchY = 9;
									}
									else
									{
										branchY = (sbyte)(barsY / 2 + 2);
									}
									if (quakeLevel <= 4)
									{
										float minBranch = 0f;
										if (quakeLevel <= 1)
										{
											minBranch = 0.2f;
										}
										else if (quakeLevel <= 3)
										{
											minBranch = 0.25f;
										}
										else if (quakeLevel <= 4)
										{
											minBranch = 0.3f;
										}
										minBranch += 0.05f;
										if (2f * (width - 0.06f) / (barsX + 1) > minBranch)
										{
											branchX = barsX;
										}
										if (2f * (height - 0.06f) / (barsY + 1) > minBranch)
										{
											branchY = barsY;
										}
										if (2f * (width - 0.06f) / (barsX + 1) > TGsGlobal.WStates.WorkDrawCtrl.fColDensityBranchDist)
										{
											branchX = barsX;
										}
										if (2f * (height - 0.06f) / (barsY + 1) > TGsGlobal.WStates.WorkDrawCtrl.fColDensityBranchDist)
										{
											branchY = barsY;
										}
									}
								}
								if (shapeCode == 0)
								{
									if (branchY >= 0)
									{
										hoopLength += branchY * (width - innerOffset);
										this.Cell[19] = new TInteger((short)branchY);
									}
									if (branchX >= 0)
									{
										hoopLength += branchX * (height - innerOffset);
										this.Cell[20] = new TInteger((short)branchX);
									}
								}
							}
							// A U–Z code replaces the shape letter only after the legs have been
							// chosen, so the leg counts still come from the bar layout.
							if (shapeCode == 12)
							{
								shape = "U";
							}
							else if (shapeCode == 13)
							{
								shape = "V";
							}
							else if (shapeCode == 14)
							{
								shape = "W";
							}
							else if (shapeCode == 15)
							{
								shape = "X";
							}
							else if (shapeCode == 16)
							{
								shape = "Y";
							}
							else if (shapeCode == 19)
							{
								shape = "Z";
							}
							if (shape[0] == 'F' || shape[0] == 'G' || shape[0] == 'H' || shape[0] == 'I')
							{
								if (branchX > 1 && branchY > 1 && maxCheck > 8.01)
								{
									calc = 200f * (float)Math.Sqrt((double)(0.1f * (width - outerOffset) * (height - outerOffset) * minUv2 / (3.1415925f * hoopLength)));
									if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
									{
										calc = 6f;
									}
									areaDia = (sbyte)(0.99f + calc);
								}
								else
								{
									calc = 200f * (float)Math.Sqrt((double)(0.1f * (width - outerOffset) * (height - outerOffset) * minUv / (3.1415925f * hoopLength)));
									if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
									{
										calc = 6f;
									}
									areaDia = (sbyte)(0.99f + calc);
								}
							}
							else
							{
								// The area-based diameter is
								// 200·sqrt(0.1·(w−outer)(h−outer)·Uv/(π·hoopLength)). For example,
								// w = h = 0.6, offsets 0.08/0.07 and Uv 1 give 12.74, which rounds
								// up to 13.
								calc = 200f * (float)Math.Sqrt((double)(0.1f * (width - outerOffset) * (height - outerOffset) * minUv / (3.1415925f * hoopLength)));
								if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
								{
									calc = 6f;
								}
								areaDia = (sbyte)(0.99f + calc);
							}
							// A negative leg count (from a negative bar count) skips all writes
							// below, although Cell[19] and Cell[20] have already been cleared.
							if (branchX >= 0 && branchY >= 0)
							{
								if (this.Cell[3] != null)
								{
									this.Cell[3] = null;
								}
								this.Cell[3] = new TMyString(shape);
								// Each direction's diameter shares maxAvx or maxAvy over its leg
								// count plus 2. The hoop takes the larger of these and areaDia.
								calc = 2f * (float)Math.Sqrt((double)(maxAvx / (branchY + 2) / 3.1415925f));
								if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
								{
									calc = 6f;
								}
								diaX = (sbyte)(calc + 0.99f);
								calc = 2f * (float)Math.Sqrt((double)(maxAvy / (branchX + 2) / 3.1415925f));
								if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
								{
									calc = 6f;
								}
								diaY = (sbyte)(calc + 0.99f);
								sbyte hoop;
								if (diaX > diaY)
								{
									hoop = diaX;
								}
								else
								{
									hoop = diaY;
								}
								if (hoop < areaDia)
								{
									hoop = areaDia;
								}
								sbyte steel;
								sbyte steelLevel;
								short spacing = 100;
								// In the relaxed case the diameter is scaled up with wider spacing
								// as on the J path. Below level 5 it then gets a 6 floor when
								// width and height are both under 0.41, and 8 otherwise.
								if (kzz != 1 && minJkb > 2.01f && !bottomLayer && (quakeLevel == 3 || quakeLevel == 4) || quakeLevel == 5)
								{
									if (minDiameter > 0 && 8 * minDiameter >= 150 || quakeLevel == 5)
									{
										sbyte scaled;
										if (quakeLevel == 5)
										{
											scaled = (sbyte)(hoop * (float)Math.Sqrt(2.0) + 0.9f);
											if (scaled <= 8)
											{
												hoop = scaled;
												spacing = 200;
											}
											else
											{
												scaled = (sbyte)(hoop * (float)Math.Sqrt(1.5) + 0.9f);
												if (scaled <= 8)
												{
													hoop = scaled;
													spacing = 150;
												}
											}
										}
										else
										{
											scaled = (sbyte)(hoop * (float)Math.Sqrt(1.5) + 0.9f);
											if (scaled <= 8)
											{
												hoop = scaled;
												spacing = 150;
											}
										}
										if (quakeLevel < 5)
										{
											if (width < 0.41f && height < 0.41f)
											{
												if (hoop < 6)
												{
													hoop = 6;
												}
											}
											else if (hoop < 8)
											{
												hoop = 8;
											}
										}
									}
								}
								else if (quakeLevel >= 3 && width < 0.41f && height < 0.41f)
								{
									// Outside the relaxed case, small sections (both sides under
									// 0.41) at level 3 and above get a floor of 6. All others get
									// 8.
									if (hoop < 6)
									{
										hoop = 6;
									}
								}
								else if (hoop < 8)
								{
									hoop = 8;
								}
								// The level floors depend on minJkb, bottomLayer and section size.
								// For example, level 4 with minJkb ≥ 2.01, bottomLayer set and a
								// 0.5 side gets 8.
								if (quakeLevel <= 1)
								{
									if (hoop < 10)
									{
										hoop = 10;
									}
								}
								else if (quakeLevel == 2)
								{
									if (hoop < 8)
									{
										hoop = 8;
									}
								}
								else if (quakeLevel == 3)
								{
									if (minJkb < 2.01f)
									{
										if (hoop < 8)
										{
											hoop = 8;
										}
									}
									else if (width < 0.41f && height < 0.41f)
									{
										if (hoop < 6)
										{
											hoop = 6;
										}
									}
									else if (hoop < 8)
									{
										hoop = 8;
									}
								}
								else if (quakeLevel == 4)
								{
									if (minJkb < 2.01f)
									{
										if (hoop < 8)
										{
											hoop = 8;
										}
									}
									else if (bottomLayer)
									{
										if (width < 0.41f && height < 0.41f)
										{
											if (hoop < 6)
											{
												hoop = 6;
											}
										}
										else if (hoop < 8)
										{
											hoop = 8;
										}
									}
									else if (hoop < 6)
									{
										hoop = 6;
									}
								}
								else if (hoop < 6)
								{
									hoop = 6;
								}
								if (hoop < TGsGlobal.WStates.WorkDrawCtrl.colminhoop)
								{
									hoop = TGsGlobal.WStates.WorkDrawCtrl.colminhoop;
								}
								steelLevel = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.coldensity);
								if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
								{
									hoop = steel;
								}
								if (hoop >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop && steelLevel == 1)
								{
									if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 2)
									{
										hoop = (sbyte)(hoop * (float)Math.Sqrt(0.85f) + 0.99f);
										steelLevel = 2;
									}
									else if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 5)
									{
										hoop = (sbyte)(hoop * (float)Math.Sqrt(0.621f) + 0.99f);
										steelLevel = 5;
									}
									else
									{
										hoop = (sbyte)(hoop * (float)Math.Sqrt(0.76f) + 0.99f);
										steelLevel = 3;
									}
									if (hoop < TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
									{
										hoop = TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop;
									}
								}
								if (quakeLevel < 5 && kzz == 1 && hoop < 10)
								{
									hoop = 10;
								}
								if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
								{
									// The accepted steel value is floored to colminhoop before it
									// goes into the densities.
									if (steel < TGsGlobal.WStates.WorkDrawCtrl.colminhoop)
									{
										steel = TGsGlobal.WStates.WorkDrawCtrl.colminhoop;
									}
									short interval = 200;
									if (this.Cell[15] != null && this.Cell[15].GetCellType() == 9)
									{
										this.Cell[15].SizeToStates();
										interval = TGsGlobal.WStates.Parameter.Density.interval;
										if (this.Cell[16] != null && this.Cell[16].GetCellType() == 9)
										{
											this.Cell[16].SizeToStates();
											if (interval == TGsGlobal.WStates.Parameter.Density.interval)
											{
												interval = spacing;
											}
											else if (quakeLevel <= 1 || quakeLevel == 2)
											{
												if (TGsGlobal.WStates.ShowParameter.oColNonJMInteger <= 20 && minDiameter > 0)
												{
													interval = (short)((short)(10 * minDiameter) / TGsGlobal.WStates.ShowParameter.oColNonJMInteger * TGsGlobal.WStates.ShowParameter.oColNonJMInteger);
												}
											}
										}
									}
									if (interval < spacing)
									{
										interval = spacing;
									}
									if (this.Cell[15] != null)
									{
										this.Cell[15] = null;
									}
									// maxSize is fGZColMaxSize minus 0.05. For example, 0.5 gives
									// 0.45. Sections within it in both directions use colminhoop
									// at spacing and interval 200, overriding the values above,
									// including the spacing used for Cell[18] and Cell[17].
									float maxSize = TGsGlobal.WStates.WorkDrawCtrl.fGZColMaxSize + 0.01f - 0.06f;
									if (width <= maxSize && height <= maxSize)
									{
										steel = TGsGlobal.WStates.WorkDrawCtrl.colminhoop;
										int fixedSpacing = 200;
										spacing = (short)fixedSpacing;
										interval = (short)fixedSpacing;
									}
									// For shape codes 12 and 19, Cell[15], Cell[16] and Cell[18]
									// are cleared and left null. Cell[17] is still rounded to the
									// spacing.
									if (shapeCode != 12 && shapeCode != 19)
									{
										this.Cell[15] = new TDensity((sbyte)1, steelLevel, steel, interval);
									}
									if (this.Cell[16] != null)
									{
										this.Cell[16] = null;
									}
									if (shapeCode != 12 && shapeCode != 19)
									{
										this.Cell[16] = new TDensity((sbyte)1, steelLevel, steel, spacing);
									}
									sbyte finalLevel = steelLevel;
									sbyte finalSteel = steel;
									// This candidate is sized from CAvx/CAvy at the final spacing,
									// shared over each direction's legs plus 2, and merged with
									// the Cell[15] grade and steel by the same rule as the other
									// paths.
									calc = 2f * (float)Math.Sqrt((double)(maxCAvx * spacing / 100f / (branchY + 2) / 3.1415925f));
									if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
									{
										calc = 6f;
									}
									diaX = (sbyte)(calc + 0.99f);
									calc = 2f * (float)Math.Sqrt((double)(maxCAvy * spacing / 100f / (branchX + 2) / 3.1415925f));
									if (TGsGlobal.WStates.WorkDrawCtrl.chColI6As65 == 1 && calc <= 6.5f)
									{
										calc = 6f;
									}
									diaY = (sbyte)(calc + 0.99f);
									if (diaX > diaY)
									{
										hoop = diaX;
									}
									else
									{
										hoop = diaY;
									}
									steelLevel = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.coldensity);
									if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
									{
										hoop = steel;
									}
									if (hoop >= TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop && steelLevel == 1)
									{
										if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 2)
										{
											hoop = (sbyte)(hoop * (float)Math.Sqrt(0.85f) + 0.99f);
											steelLevel = 2;
										}
										else if (TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.colmainsteel) == 5)
										{
											hoop = (sbyte)(hoop * (float)Math.Sqrt(0.621f) + 0.99f);
											steelLevel = 5;
										}
										else
										{
											hoop = (sbyte)(hoop * (float)Math.Sqrt(0.76f) + 0.99f);
											steelLevel = 3;
										}
										if (hoop < TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop)
										{
											hoop = TGsGlobal.WStates.WorkDrawCtrl.coltwoclasshoop;
										}
									}
									if (TGsGlobal.WStates.GraphGroup.GetSteel(hoop, out steel, 3))
									{
										if (steelLevel == finalLevel)
										{
											if (finalSteel < steel)
											{
												finalSteel = steel;
											}
										}
										else if (steelLevel > finalLevel)
										{
											finalSteel = steel;
											finalLevel = steelLevel;
										}
									}
									if (this.Cell[18] != null)
									{
										this.Cell[18] = null;
									}
									if (shapeCode != 12 && shapeCode != 19)
									{
										this.Cell[18] = new TDensity((sbyte)1, finalLevel, finalSteel, spacing);
									}
									if (this.Cell[17] != null && this.Cell[17].GetCellType() == 1)
									{
										this.Cell[17].SizeToStates();
										short length = TGsGlobal.WStates.Parameter.Integer.i;
										length = (short)((float)length / (float)spacing + 0.9f);
										length *= spacing;
										this.Cell[17] = null;
										this.Cell[17] = new TInteger(length);
									}
								}
							}
						}
					}
				}
			}
			// Reached on every path except the early return for missing L/M/N section cells, which
			// also returns true.
			return true;
		}
	}
}
