/*
 * Checks concrete beam deflection and crack width, and walks the continuous-beam lists that link
 * drawn beams to their reinforcement beams. CompMD samples five points along a span and superposes
 * the end moments with each load in the list. It returns the deflection and moments at the point
 * with the largest total moment. Flex turns that elastic deflection into one based on a long-term
 * stiffness from the reinforcement, and Crack turns the same moment into a crack width. The
 * remaining methods search or update the nested ContBeamHead → BeamHead lists, or build a layer
 * label from the shared TGsGlobal.WStates tables.
 */
using System;




using Autodesk.Revit.DB;



namespace PrivoNia

{
	public partial class TWGraphGroup : TWGraph

	{

		/// <summary>
		/// Superposes the end moments and every load of LoadHead at five points spaced l/6 apart,
		/// using the gross section inertia. Ms and D come from the sample with the largest Mj, and
		/// Ml from the same sample. Mj holds full moments. Ml2 gets the same terms, but for load
		/// types 4 to 6 they are scaled by discountcoef. Dj holds deflections with Ec·INow as
		/// stiffness. A null or empty LoadHead leaves only the end-moment terms.
		/// </summary>
		public void CompMD(ref float D, ref float Ms, ref float Ml, float Ec, float B, float H, float l, float M1, float M2, TLinkedList<TBeamLoad> LoadHead)

		{

			TLinkedListNode<TBeamLoad> bl = null;

			float[] aa = new float[5];

			float[] Mj = new float[5];

			float[] Ml2 = new float[5];

			float[] Dj = new float[5];

			float Dam;

			short i;

			short ii;

			short thaixun;

			float INow = B * H * H * H / 12;



			for (i = 0; i < 5; i++)

			{

				// The samples are interior only: for l = 6 they are 1, 2, 3, 4, 5. Index 4 - i is
				// the mirror point, since aa[4 - i] = l - aa[i]; the reversed trapezoid branches
				// rely on this.
				aa[i] = l * (i + 1) / 6;

				Mj[i] = 0;

				Ml2[i] = 0;

				Dj[i] = 0;

			}

			Dam = M2 - M1;

			for (i = 0; i < 5; i++)

			{

				// End moments vary linearly from M1 to M2. With M1 = 0, M2 = 6 and l = 6, Mj
				// equals aa: 1, 2, 3, 4, 5.
				Mj[i] = M1 + Dam * aa[i] / l;

				Ml2[i] = Mj[i];

				Dj[i] = l * l / 6 / Ec / INow * (3 * M1 * aa[i] * (l - aa[i]) / l / l + Dam * aa[i] / l * (1 - aa[i] * aa[i] / l / l));

			}





			if (LoadHead != null)

			{

				if (LoadHead.First != null)

				{

					bl = LoadHead.First;

					do

					{

						if (bl.Value.GetLoadType() == 1)

						{

							bl.Value.LoadToStates();

							// The load's values are read from shared TGsGlobal.WStates.Parameter
							// fields after LoadToStates, not from the load object. The call must
							// stay ahead of these reads in every branch.
							float Q1 = TGsGlobal.WStates.Parameter.Model1BeamLoad.Q;

							for (i = 0; i < 5; i++)

							{

								// Full-span uniform load. For Q1 = 2 and l = 6, the midspan sample
								// x = 3 gives 0.5·2·6·3·0.5 = 9, which is Q1·l²/8.
								Mj[i] = Mj[i] + 0.5f * Q1 * l * aa[i] * (1 - aa[i] / l);

								Ml2[i] = Ml2[i] + 0.5f * Q1 * l * aa[i] * (1 - aa[i] / l);

								Dj[i] = Dj[i] + Q1 * l * l * l * aa[i] / 24 / Ec / INow * (1 - 2 * aa[i] * aa[i] / l / l + aa[i] * aa[i] * aa[i] / l / l / l);

							}

						}

						else if (bl.Value.GetLoadType() == 2)

						{

							bl.Value.LoadToStates();

							float Q2 = TGsGlobal.WStates.Parameter.Model2BeamLoad.Q;

							float L2 = TGsGlobal.WStates.Parameter.Model2BeamLoad.L;

							// These terms treat Q2 as one force at distance L2 from the start,
							// with a2 the remaining length. For Q2 = 3, L2 = 2 and l = 6, the
							// moment at x = 2 is 3·4·2/6 = 4.
							float a2 = l - L2;

							for (i = 0; i < 5; i++)

							{

								if (aa[i] <= L2)

								{

									Mj[i] = Mj[i] + Q2 * a2 * aa[i] / l;

									Ml2[i] = Ml2[i] + Q2 * a2 * aa[i] / l;

									Dj[i] = Dj[i] + Q2 * a2 * l * l / 6 / Ec / INow * ((aa[i] / l) - (aa[i] * aa[i] * aa[i] + a2 * a2 * aa[i]) / l / l / l);

								}

								else

								{

									Mj[i] = Mj[i] + Q2 * L2 * (1 - aa[i] / l);

									Ml2[i] = Ml2[i] + Q2 * L2 * (1 - aa[i] / l);

									Dj[i] = Dj[i] + Q2 * L2 * l * l / 6 / Ec / INow * ((l - aa[i]) / l - ((l - aa[i]) * (l - aa[i]) * (l - aa[i]) + L2 * L2 * (l - aa[i])) / l / l / l);

								}

							}

						}

						else if (bl.Value.GetLoadType() == 3)

						{

							bl.Value.LoadToStates();

							float Q31 = TGsGlobal.WStates.Parameter.Model3BeamLoad.Q1;

							float Q32 = TGsGlobal.WStates.Parameter.Model3BeamLoad.Q2;

							float L31 = TGsGlobal.WStates.Parameter.Model3BeamLoad.L1;

							float L32 = TGsGlobal.WStates.Parameter.Model3BeamLoad.L2;



							// The trapezoid is split into a uniform part Q31 over [L31, L32] and a
							// triangular part rising by Q32 - Q31 toward L32. The end is capped at
							// the span so the widths stay inside it.
							if (L32 > l)

								L32 = l;

							ii = 0;



							// When the left intensity is larger, the load is mirrored so the
							// triangle always rises. Intensities are swapped, positions are
							// reflected and swapped, and ii = 1 makes each result go to the mirror
							// sample 4 - i.
							if (Q31 > Q32)

							{

								float dTmp = Q31;

								Q31 = Q32;

								Q32 = dTmp;

								L31 = l - L31;

								L32 = l - L32;

								dTmp = L31;

								L31 = L32;

								L32 = dTmp;

								ii = 1;

							}



							// Below 0.1 the uniform part is skipped entirely. The triangular part
							// after this block is added even when its intensity difference is
							// zero.
							if (Q31 > 0.1)

							{

								float q1 = Q31;

								float a1 = L31;

								float b1 = L32 - L31;

								// aa0 is the centroid of the uniform block and bb0 its distance to
								// the far end. Both are taken before b1 is clamped, so they use
								// the unclamped width.
								float aa0 = a1 + 0.5f * b1;

								float bb0 = l - aa0;

								// b1 and bb0 appear as divisors below, so values under 0.1 are
								// raised to 0.1.
								if (b1 < 0.1f)

									b1 = 0.1f;

								if (bb0 < 0.1f)

									bb0 = 0.1f;

								for (i = 0; i < 5; i++)

								{

									// Three regions are used: before the loaded segment, inside
									// it, and after it. The inside case subtracts the partial load
									// to the left of the sample.
									if (aa[i] <= a1)

									{

										if (ii == 0)

										{

											Mj[i] = Mj[i] + q1 * b1 * bb0 * aa[i] / l;

											Ml2[i] = Ml2[i] + q1 * b1 * bb0 * aa[i] / l;

											Dj[i] = Dj[i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l);

										}

										else

										{

											Mj[4 - i] = Mj[4 - i] + q1 * b1 * bb0 * aa[i] / l;

											Ml2[4 - i] = Ml2[4 - i] + q1 * b1 * bb0 * aa[i] / l;

											Dj[4 - i] = Dj[4 - i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l);

										}



									}

									else if (aa[i] <= a1 + b1)

									{

										if (ii == 0)

										{

											Mj[i] = Mj[i] + q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Ml2[i] = Ml2[i] + q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Dj[i] = Dj[i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l + (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) / bb0 / b1);

										}

										else

										{

											Mj[4 - i] = Mj[4 - i] + q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Ml2[4 - i] = Ml2[4 - i] + q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Dj[4 - i] = Dj[4 - i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l + (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) / bb0 / b1);

										}

									}

									else

									{

										if (ii == 0)

										{

											Mj[i] = Mj[i] + q1 * b1 * aa0 * (1 - aa[i] / l);

											Ml2[i] = Ml2[i] + q1 * b1 * aa0 * (1 - aa[i] / l);

											Dj[i] = Dj[i] + q1 * b1 / 24 / Ec / INow * (4 * bb0 * (l - bb0 * bb0 / l) * aa[i] - 4 * bb0 * aa[i] * aa[i] * aa[i] / l + 4 * (aa[i] - aa0) * (aa[i] - aa0) * (aa[i] - aa0) - aa0 * b1 * b1 * (1 - aa[i] / l));

										}

										else

										{

											Mj[4 - i] = Mj[4 - i] + q1 * b1 * aa0 * (1 - aa[i] / l);

											Ml2[4 - i] = Ml2[4 - i] + q1 * b1 * aa0 * (1 - aa[i] / l);

											Dj[4 - i] = Dj[4 - i] + q1 * b1 / 24 / Ec / INow * (4 * bb0 * (l - bb0 * bb0 / l) * aa[i] - 4 * bb0 * aa[i] * aa[i] * aa[i] / l + 4 * (aa[i] - aa0) * (aa[i] - aa0) * (aa[i] - aa0) - aa0 * b1 * b1 * (1 - aa[i] / l));

										}



									}

								}

							}



							Dam = Q32 - Q31;

							float q2 = Dam;

							float a2 = L31;

							float b2 = L32 - L31;

							// The triangle's resultant acts at two thirds of its width from a2,
							// because its intensity grows toward L32. aa2 and bb2 play the same
							// role as aa0 and bb0 above.
							float aa2 = a2 + 2 * b2 / 3;

							float bb2 = l - aa2;

							// b2 appears squared as a divisor in the inside-segment terms, so it
							// is clamped like b1.
							if (b2 < 0.1f)

								b2 = 0.1f;

							if (bb2 < 0.1f)

								bb2 = 0.1f;

							for (i = 0; i < 5; i++)

							{

								if (aa[i] <= a2)

								{

									if (ii == 0)

									{

										Mj[i] = Mj[i] + 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Ml2[i] = Ml2[i] + 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Dj[i] = Dj[i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l);

									}

									else

									{

										Mj[4 - i] = Mj[4 - i] + 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Ml2[4 - i] = Ml2[4 - i] + 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Dj[4 - i] = Dj[4 - i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l);

									}

								}

								else if (aa[i] <= a2 + b2)

								{

									if (ii == 0)

									{

										Mj[i] = Mj[i] + 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Ml2[i] = Ml2[i] + 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Dj[i] = Dj[i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l + 3.0f * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 5.0f / b2 / b2);

									}

									else

									{

										Mj[4 - i] = Mj[4 - i] + 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Ml2[4 - i] = Ml2[4 - i] + 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Dj[4 - i] = Dj[4 - i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l + 3.0f * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 5.0f / b2 / b2);

									}

								}

								else

								{

									if (ii == 0)

									{

										Mj[i] = Mj[i] + 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Ml2[i] = Ml2[i] + 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Dj[i] = Dj[i] + q2 * b2 / 72 / Ec / INow * (6 * bb2 * (l - bb2 * bb2 / l) * aa[i] - 6 * bb2 * aa[i] * aa[i] * aa[i] / l + 6 * (aa[i] - aa2) * (aa[i] - aa2) * (aa[i] - aa2) - (aa2 * b2 * b2 - 2 * b2 * b2 * b2 / 45) * (1 - aa[i] / l));

									}

									else

									{

										Mj[4 - i] = Mj[4 - i] + 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Ml2[4 - i] = Ml2[4 - i] + 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Dj[4 - i] = Dj[4 - i] + q2 * b2 / 72 / Ec / INow * (6 * bb2 * (l - bb2 * bb2 / l) * aa[i] - 6 * bb2 * aa[i] * aa[i] * aa[i] / l + 6 * (aa[i] - aa2) * (aa[i] - aa2) * (aa[i] - aa2) - (aa2 * b2 * b2 - 2 * b2 * b2 * b2 / 45) * (1 - aa[i] / l));

									}

								}

							}

						}

						else if (bl.Value.GetLoadType() == 4)

						{

							bl.Value.LoadToStates();

							// Types 4 to 6 repeat the shapes of types 1 to 3 (full uniform, single
							// force, trapezoid). Only their Ml2 share is scaled by discountcoef,
							// while Mj and Dj get the full value.
							float Q4 = TGsGlobal.WStates.Parameter.Model4BeamLoad.QD;

							for (i = 0; i < 5; i++)

							{

								Mj[i] = Mj[i] + 0.5f * Q4 * l * aa[i] * (1 - aa[i] / l);

								Ml2[i] = Ml2[i] + 0.5f * Q4 * l * aa[i] * (1 - aa[i] / l) * TGsGlobal.WStates.GeneralInform.discountcoef;

								Dj[i] = Dj[i] + Q4 * l * l * l * aa[i] / 24 / Ec / INow * (1 - 2 * aa[i] * aa[i] / l / l + aa[i] * aa[i] * aa[i] / l / l / l);

							}

						}

						else if (bl.Value.GetLoadType() == 5)

						{

							bl.Value.LoadToStates();

							float QD5 = TGsGlobal.WStates.Parameter.Model5BeamLoad.QD;

							float L5 = TGsGlobal.WStates.Parameter.Model5BeamLoad.L;

							float a2 = l - L5;

							for (i = 0; i < 5; i++)

							{

								if (aa[i] <= L5)

								{

									Mj[i] = Mj[i] + QD5 * a2 * aa[i] / l;

									Ml2[i] = Ml2[i] + QD5 * a2 * aa[i] / l * TGsGlobal.WStates.GeneralInform.discountcoef;

									Dj[i] = Dj[i] + QD5 * a2 * l * l / 6 / Ec / INow * ((aa[i] / l) - (aa[i] * aa[i] * aa[i] + a2 * a2 * aa[i]) / l / l / l);

								}

								else

								{

									Mj[i] = Mj[i] + QD5 * L5 * (1 - aa[i] / l);

									Ml2[i] = Ml2[i] + QD5 * L5 * (1 - aa[i] / l) * TGsGlobal.WStates.GeneralInform.discountcoef;

									Dj[i] = Dj[i] + QD5 * L5 * l * l / 6 / Ec / INow * ((l - aa[i]) / l - ((l - aa[i]) * (l - aa[i]) * (l - aa[i]) + L5 * L5 * (l - aa[i])) / l / l / l);

								}

							}

						}

						else

						{

							// Any load type other than 1 to 5 lands here and is treated as the
							// scaled trapezoid.
							bl.Value.LoadToStates();

							float QD61 = TGsGlobal.WStates.Parameter.Model6BeamLoad.QD1;

							float QD62 = TGsGlobal.WStates.Parameter.Model6BeamLoad.QD2;

							float L61 = TGsGlobal.WStates.Parameter.Model6BeamLoad.L1;

							float L62 = TGsGlobal.WStates.Parameter.Model6BeamLoad.L2;

							if (L62 > l)

								L62 = l;

							ii = 0;



							if (QD61 > QD62)

							{

								float dTmp = QD61;

								QD61 = QD62;

								QD62 = dTmp;

								L61 = l - L61;

								L62 = l - L62;

								dTmp = L61;

								L61 = L62;

								L62 = dTmp;

								ii = 1;

							}



							if (QD61 > 0.1)

							{

								float q1 = QD61;

								float a1 = L61;

								float b1 = L62 - L61;

								float aa0 = a1 + 0.5f * b1;

								float bb0 = l - aa0;

								if (b1 < 0.1f)

									b1 = 0.1f;

								if (bb0 < 0.1f)

									bb0 = 0.1f;

								for (i = 0; i < 5; i++)

								{

									if (aa[i] <= a1)

									{

										if (ii == 0)

										{

											Mj[i] = Mj[i] + q1 * b1 * bb0 * aa[i] / l;

											Ml2[i] = Ml2[i] + TGsGlobal.WStates.GeneralInform.discountcoef * q1 * b1 * bb0 * aa[i] / l;

											Dj[i] = Dj[i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l);

										}

										else

										{

											Mj[4 - i] = Mj[4 - i] + q1 * b1 * bb0 * aa[i] / l;

											Ml2[4 - i] = Ml2[4 - i] + TGsGlobal.WStates.GeneralInform.discountcoef * q1 * b1 * bb0 * aa[i] / l;

											Dj[4 - i] = Dj[4 - i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l);

										}



									}

									else if (aa[i] <= a1 + b1)

									{

										if (ii == 0)

										{

											Mj[i] = Mj[i] + q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Ml2[i] = Ml2[i] + TGsGlobal.WStates.GeneralInform.discountcoef * q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Dj[i] = Dj[i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l + (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) / bb0 / b1);

										}

										else

										{

											Mj[4 - i] = Mj[4 - i] + q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Ml2[4 - i] = Ml2[4 - i] + TGsGlobal.WStates.GeneralInform.discountcoef * q1 * b1 * (bb0 * aa[i] / l - 0.5f * (aa[i] - a1) * (aa[i] - a1) / b1);

											Dj[4 - i] = Dj[4 - i] + q1 * b1 * bb0 / 24 / Ec / INow * ((4.0f * l - 4.0f * bb0 * bb0 / l - b1 * b1 / l) * aa[i] - 4.0f * aa[i] * aa[i] * aa[i] / l + (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) * (aa[i] - a1) / bb0 / b1);

										}

									}

									else

									{

										if (ii == 0)

										{

											Mj[i] = Mj[i] + q1 * b1 * aa0 * (1 - aa[i] / l);

											Ml2[i] = Ml2[i] + TGsGlobal.WStates.GeneralInform.discountcoef * q1 * b1 * aa0 * (1 - aa[i] / l);

											Dj[i] = Dj[i] + q1 * b1 / 24 / Ec / INow * (4 * bb0 * (l - bb0 * bb0 / l) * aa[i] - 4 * bb0 * aa[i] * aa[i] * aa[i] / l + 4 * (aa[i] - aa0) * (aa[i] - aa0) * (aa[i] - aa0) - aa0 * b1 * b1 * (1 - aa[i] / l));

										}

										else

										{

											Mj[4 - i] = Mj[4 - i] + q1 * b1 * aa0 * (1 - aa[i] / l);

											Ml2[4 - i] = Ml2[4 - i] + TGsGlobal.WStates.GeneralInform.discountcoef * q1 * b1 * aa0 * (1 - aa[i] / l);

											Dj[4 - i] = Dj[4 - i] + q1 * b1 / 24 / Ec / INow * (4 * bb0 * (l - bb0 * bb0 / l) * aa[i] - 4 * bb0 * aa[i] * aa[i] * aa[i] / l + 4 * (aa[i] - aa0) * (aa[i] - aa0) * (aa[i] - aa0) - aa0 * b1 * b1 * (1 - aa[i] / l));

										}



									}

								}

							}





							Dam = QD62 - QD61;

							float q2 = Dam;

							float a2 = L61;

							float b2 = L62 - L61;

							float aa2 = a2 + 2 * b2 / 3;

							float bb2 = l - aa2;

							if (b2 < 0.1f)

								b2 = 0.1f;

							if (bb2 < 0.1f)

								bb2 = 0.1f;

							for (i = 0; i < 5; i++)

							{

								if (aa[i] <= a2)

								{

									if (ii == 0)

									{

										Mj[i] = Mj[i] + 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Ml2[i] = Ml2[i] + TGsGlobal.WStates.GeneralInform.discountcoef * 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Dj[i] = Dj[i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l);

									}

									else

									{

										Mj[4 - i] = Mj[4 - i] + 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Ml2[4 - i] = Ml2[4 - i] + TGsGlobal.WStates.GeneralInform.discountcoef * 0.5f * q2 * b2 * bb2 * aa[i] / l;

										Dj[4 - i] = Dj[4 - i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l);

									}

								}

								else if (aa[i] <= a2 + b2)

								{

									if (ii == 0)

									{

										Mj[i] = Mj[i] + 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Ml2[i] = Ml2[i] + TGsGlobal.WStates.GeneralInform.discountcoef * 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Dj[i] = Dj[i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l + 3.0f * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 5.0f / b2 / b2);

									}

									else

									{

										Mj[4 - i] = Mj[4 - i] + 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Ml2[4 - i] = Ml2[4 - i] + TGsGlobal.WStates.GeneralInform.discountcoef * 0.5f * q2 * b2 * (bb2 * aa[i] / l - (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 3.0f / b2 / b2);

										Dj[4 - i] = Dj[4 - i] + q2 * b2 / 72 / Ec / INow * ((6.0f * bb2 * l - 6.0f * bb2 * bb2 * bb2 / l - bb2 * b2 * b2 / l - 2.0f * b2 * b2 * b2 / 45 / l) * aa[i] - 6.0f * bb2 * aa[i] * aa[i] * aa[i] / l + 3.0f * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) * (aa[i] - a2) / 5.0f / b2 / b2);

									}

								}

								else

								{

									if (ii == 0)

									{

										Mj[i] = Mj[i] + 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Ml2[i] = Ml2[i] + TGsGlobal.WStates.GeneralInform.discountcoef * 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Dj[i] = Dj[i] + q2 * b2 / 72 / Ec / INow * (6 * bb2 * (l - bb2 * bb2 / l) * aa[i] - 6 * bb2 * aa[i] * aa[i] * aa[i] / l + 6 * (aa[i] - aa2) * (aa[i] - aa2) * (aa[i] - aa2) - (aa2 * b2 * b2 - 2 * b2 * b2 * b2 / 45) * (1 - aa[i] / l));

									}

									else

									{

										Mj[4 - i] = Mj[4 - i] + 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Ml2[4 - i] = Ml2[4 - i] + TGsGlobal.WStates.GeneralInform.discountcoef * 0.5f * q2 * b2 * aa2 * (1 - aa[i] / l);

										Dj[4 - i] = Dj[4 - i] + q2 * b2 / 72 / Ec / INow * (6 * bb2 * (l - bb2 * bb2 / l) * aa[i] - 6 * bb2 * aa[i] * aa[i] * aa[i] / l + 6 * (aa[i] - aa2) * (aa[i] - aa2) * (aa[i] - aa2) - (aa2 * b2 * b2 - 2 * b2 * b2 * b2 / 45) * (1 - aa[i] / l));

									}

								}

							}

						}

						bl = bl.Next;

					}

					while (bl != null);

				}

			}



			float Ms31on;

			float Ml31on;

			float Dj1on;



			Ms31on = Mj[0];

			thaixun = 0;

			// Strict > keeps the first sample on ties. For Mj = {5, 8, 9, 8, 5} the index is 2,
			// and Ml and D are then taken at that same sample.
			for (i = 1; i < 5; i++)

			{

				if (Mj[i] > Ms31on)

				{

					Ms31on = Mj[i];

					thaixun = i;

				}

			}



			Ml31on = Ml2[thaixun];





			Dj1on = Dj[thaixun];



			D = Dj1on;

			Ms = Ms31on;

			Ml = Ml31on;

		}



		/// <summary>
		/// D was computed with stiffness Ec·INow, so it is multiplied by Ec·INow and divided by a
		/// reduced stiffness Ml3 to give the deflection for the reinforced section. A larger Ml
		/// relative to Ms lowers Ml3 and raises the result.
		/// </summary>
		public float Flex(float D, float Ms, float Ml, float Ec, float c, float Es, float ftk, float As, float B, float H, float fFlangeArea)

		{

			float INow;

			INow = B * H * H * H / 12;



			float tt31 = 1.9f;

			// The effective depth is H minus c. pte is the steel ratio over B·h0, and fsk is the
			// steel stress from Ms with lever arm 0.87·h0.
			float h0able = H - c;



			float pte = As / B / h0able;

			float fsk = Ms / 0.87f / h0able / As;



			// pe uses twice the steel area and is floored at 0.01. This keeps the λ term bounded
			// for light reinforcement.
			float pe = 2 * As / B / h0able;

			if (pe < 0.01f)

				pe = 0.01f;

			// λ is clamped to [0.2, 1]. For example, ftk = 2, pe = 0.02 and fsk = 200 give 1.1 -
			// 0.325 = 0.775.
			float lamdaf = 1.1f - 0.65f * ftk / pe / fsk;

			if (lamdaf < 0.2f)

				lamdaf = 0.2f;

			else if (lamdaf > 1.0f)

				lamdaf = 1.0f;



			float gama = Es / Ec;

			// Short-term stiffness Bs. fFlangeArea enlarges the denominator of the steel term, so
			// a larger flange gives a smaller denominator and a larger Bs.
			float Bs = Es * As * h0able * h0able / (1.15f * lamdaf + 0.2f + 6f * gama * pte / (1f + 3.5f * fFlangeArea / (B * h0able)));



			// With Ml = 0 this equals Bs. With Ml = Ms it equals Bs/1.9, since tt31 is 1.9.
			float Ml3 = Ms * Bs / (Ml * (tt31 - 1) + Ms);

			return D * Ec * INow / Ml3;

		}



		/// <summary>
		/// Returns the crack width from the service moment. It uses the same λ form as Flex, but pe
		/// here is 2·As/(B·H), over the full height rather than h0.
		/// </summary>
		public float Crack(float Ms, float mu, float c, float Es, float ftk, float As, float u, float d, float B, float H)

		{

			float pe = 2 * As / B / H;

			if (pe < 0.01f)

				pe = 0.01f;

			float fsk = Ms / 0.87f / As / (H - c);

			// A near-zero steel stress returns 0 before λ divides by fsk.
			if (Math.Abs(fsk) < 0.0001)

				return 0.0f;

			float lamdaf = 1.1f - 0.65f * ftk / pe / fsk;

			if (lamdaf < 0.2f)

				lamdaf = 0.2f;

			else if (lamdaf > 1.0f)

				lamdaf = 1.0f;

			// Worked example: λ = 0.775, fsk = 200, Es = 200000, c = 25, d = 20, pe = 0.02 and mu
			// = 1. Then 1.9·0.775·0.001 = 0.00147, and the bracket is 47.5 + 80 = 127.5, giving
			// about 0.188.
			return 1.9f * lamdaf * fsk / Es * (1.9f * c + 0.08f * d / pe / mu);



		}



		/// <summary>
		/// For every drawn beam whose GBBeam belongs to pGBContBeam and has a height cell, calls
		/// SetCellShow(0) if CompCell matches that cell with pCell, otherwise SetCellShow(1). Beams
		/// of other continuous beams are left unchanged.
		/// </summary>
		public void SetBeamHeighShow(TGBContBeam pGBContBeam, TCell pCell)

		{

			if (ContBeamHead != null)

			{

				if (ContBeamHead.First != null)

				{

					TLinkedListNode<TContBeam> p1 = ContBeamHead.First;

					do

					{

						if (p1.Value.BeamHead != null)

						{

							if (p1.Value.BeamHead.First != null)

							{

								TLinkedListNode<TWBeam> p2 = p1.Value.BeamHead.First;

								do

								{

									if (p2.Value.GBBeam != null)

									{

										if (p2.Value.GBBeam != null)

										{

											if (p2.Value.GBBeam.GBContBeam == pGBContBeam)

											{

												if (p2.Value.m_pHeightCell != null)

												{

													if (TGsGlobal.WStates.GraphGroup.CompCell(p2.Value.m_pHeightCell, pCell, false) == true)

														p2.Value.m_pHeightCell.SetCellShow(0);

													else

														p2.Value.m_pHeightCell.SetCellShow(1);

												}

											}

										}

									}

									p2 = p2.Next;

								} while (p2 != null);

							}

						}

						p1 = p1.Next;

					} while (p1 != null);

				}

			}

		}

		/// <summary>
		/// True only when both cells exist and both have GetAs(cell, 0, -1) below fLittleAs. Any
		/// null cell gives false.
		/// </summary>
		public bool IsLittleAs(TCell c1, TCell c2, float fLittleAs)

		{

			if (c1 == null && c2 == null)

				return false;

			if (c1 == null)

				return false;

			if (c2 == null)

				return false;

			if (GetAs(c1, 0, -1) < fLittleAs && GetAs(c2, 0, -1) < fLittleAs)

				return true;

			return false;

		}



		/// <summary>
		/// Returns the first continuous-beam node holding a drawn beam whose GBBeam is gbb by
		/// reference, or null if none does. Each visited continuous beam must have a non-null
		/// BeamHead with a First node, because the inner loop reads it directly.
		/// </summary>
		public TLinkedListNode<TContBeam> GetContBeamFromGBBeam(TGBBeam gbb)

		{

			if (ContBeamHead != null)

			{

				if (ContBeamHead.First != null)

				{

					TLinkedListNode<TContBeam> pcb = ContBeamHead.First;

					do

					{

						TLinkedListNode<TWBeam> pb = pcb.Value.BeamHead.First;

						do

						{

							if (pb.Value.GBBeam != null)

							{

								if (pb.Value.GBBeam == gbb)

									return pcb;

							}

							pb = pb.Next;

						} while (pb != null);

						pcb = pcb.Next;

					} while (pcb != null);

				}

			}

			return null;

		}



		/// <summary>
		/// Returns earthquakelevel of the first drawn beam linked to gbb, or 5 when none matches. A
		/// null gbb matches the first drawn beam whose GBBeam is null.
		/// </summary>
		public sbyte GetBeamEarthQuake(TGBBeam gbb)

		{

			sbyte e = 5;

			if (ContBeamHead != null)

			{

				if (ContBeamHead.First != null)

				{

					TLinkedListNode<TContBeam> cc = ContBeamHead.First;

					do

					{

						if (cc.Value.BeamHead != null)

						{

							if (cc.Value.BeamHead.First != null)

							{

								TLinkedListNode<TWBeam> bb = cc.Value.BeamHead.First;

								do

								{

									if (bb.Value.GBBeam == gbb)

										return bb.Value.earthquakelevel;

									bb = bb.Next;

								} while (bb != null);

							}

						}

						cc = cc.Next;

					} while (cc != null);

				}

			}

			return e;

		}



		/// <summary>
		/// Gives a relative difference in GetAs(cell, 0, -1) between two cells, with 1 meaning a
		/// full mismatch. Both null gives 0, one null gives 1, and either area at or below 0.0001
		/// gives 1. For 400 and 500 the result is 100/500 = 0.2.
		/// </summary>
		public float CompSteelRelativeErr(TCell c1, TCell c2)

		{

			if (c1 == null && c2 == null)

				return 0.0f;

			if (c1 == null)

				return 1;

			if (c2 == null)

				return 1;

			float a1 = GetAs(c1, 0, -1);

			if (a1 > 0.0001)

			{

				float a2 = GetAs(c2, 0, -1);

				if (a2 > 0.0001)

				{

					// Areas within 0.01 of each other count as equal. This also avoids reporting
					// tiny rounding differences.
					if (Math.Abs(a1 - a2) < 0.01)

						return 0.0f;

					float max = a1;

					if (a2 > a1)

						max = a2;

					return Math.Abs(a1 - a2) / max;

				}

			}

			return 1;

		}



		/// <summary>
		/// Pairs the drawn beams of each continuous beam with pGBContBeam's beams taken in reverse
		/// order: the first drawn beam pairs with the Last GBBeam, and so on. Each drawn beam still
		/// at leftright 0 and linked to pGBContBeam is flipped to 1 and rebound to its paired
		/// GBBeam.
		/// </summary>
		public void ChangeRightLeftToLeftRight(TGBContBeam pGBContBeam)

		{

			if (pGBContBeam.GBBeamHead == null)

				return;

			if (pGBContBeam.GBBeamHead.First == null)

				return;

			if (ContBeamHead != null)

			{

				if (ContBeamHead.First != null)

				{

					TLinkedListNode<TContBeam> cc = ContBeamHead.First;

					do

					{

						TLinkedListNode<TWBeam> wb = cc.Value.BeamHead.First;

						// The reverse cursor restarts at Last for every continuous beam. Pairing
						// is by position, and it advances even for drawn beams that are not
						// changed.
						TLinkedListNode<TGBBeam> bb = pGBContBeam.GBBeamHead.Last;

						do

						{

							if (wb.Value.leftright == 0)

							{

								if (wb.Value.GBBeam != null)

								{

									if (wb.Value.GBBeam.GBContBeam == pGBContBeam)

									{

										wb.Value.leftright = 1;

										wb.Value.GBBeam = bb.Value;

									}

								}

							}

							wb = wb.Next;

							bb = bb.Previous;

						} while (wb != null && bb != null);

						cc = cc.Next;

					} while (cc != null);

				}

			}

		}



		/// <summary>
		/// Writes into s the jian value of the first layer in standard floor stdlayer, or a fixed
		/// label for the base floor. stdlayer is 1-based, and geostdfloor holds the last layer of
		/// each standard floor.
		/// </summary>
		public void GetFromJLayerName(short stdlayer, ref string s, bool bColWall = false)

		{

			s = "";

			short fromlayer;

			// The first layer of a standard floor is one past the end of the previous one. With
			// geostdfloor = {2, 5}, stdlayer 2 gives layers 3 to 5.
			if (stdlayer == 1)

				fromlayer = 1;

			else

				fromlayer = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 2] + 1);

			short tolayer = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];



			// This test comes after geostdfloor is indexed, so the array must be readable at
			// stdlayer - 1 even for the base case.
			if (TGsGlobal.WStates.WorkDrawCtrl.bBase && stdlayer == 1)

			{

				s = "基础层";

				return;

			}



			short jj1 = TGsGlobal.WStates.JJRelation[fromlayer - 1].jian;

			short jj2 = TGsGlobal.WStates.JJRelation[tolayer - 1].jian;

			// For columns and walls the numbers shift down by one, and 0 is skipped. So 3 becomes
			// 2, while 1 becomes -1.
			if (bColWall == true)

			{

				jj1--;

				if (jj1 == 0)

					jj1--;

				jj2--;

				if (jj2 == 0)

					jj2--;

			}

			// Only the start layer's number is written to s.
			s = jj1.ToString();



		}



	}

}
