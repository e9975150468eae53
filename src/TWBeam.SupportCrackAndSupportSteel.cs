/*
 * Computes crack widths at the two support ends of a beam, picks support steel for continuous
 * beams and copies it to the neighbouring beams, and provides geometry helpers for hit testing and
 * label placement. Each method reads beam data the same way. It calls SizeToStates on a cell of
 * GBBeam and then reads the values from the shared TGsGlobal.WStates.Parameter. Each read must
 * therefore follow the SizeToStates call of the cell it belongs to, and any later call replaces
 * those values. Crack, IsXBL and FillContent all give special handling to a beam whose ZENG cell
 * is of the MDYJ type and whose BranchNum contains "P" or "p". Crack writes crackl, crackr and
 * chao, and FillContent writes LEFTSUP and RIGHTSUP cells on this beam and on its neighbours in
 * GBContBeam.GBBeamHead.
 */
using GsNetObjects;
using GsNetTools;
using PrivoNiaTools;
using System;

namespace PrivoNia
{
    public partial class TWBeam : TWGraph
    {
        /// <summary>
        /// Works out the crack width at each support end in turn. For each end it reads the bar
        /// layout from that end's support cell, derives the total bar area fAS and the total bar
        /// perimeter fd, and passes these with the section size and concrete strength to
        /// GraphGroup.Crack. It scales the result by 1000 and compares it with a limit. With
        /// leftright == 1 the first pass pairs LEFTSUP with Lmoment into crackl and the second
        /// pairs RIGHTSUP with Rmoment into crackr. Otherwise the two cells swap, while the moments
        /// and outputs keep their pairing. Every failed check returns at once, so a failure in the
        /// first pass leaves the second end uncomputed.
        /// </summary>
        public void Crack()
        {
            float pvx, pvy;
            float ll, fsbh, fmq, fssj, fssjb, fAS, fY, fb, fh;
            // fd is read only after a switch case has set fAS above zero, and every such case also
            // sets fd. The initial 1 satisfies C#'s definite-assignment rule.
            float fd = 1;

            // With no beam data there is nothing to compute, and crackl and crackr keep whatever
            // values they held before.
            if (GBBeam == null)
            {
                return;
            }

            // Section width and height are scaled by 0.001 into fb and fh. A section cell that is
            // missing or of any other type ends the method before any crack value is touched.
            if (GBBeam.Cell[(int)ECellName.SECT] != null && GBBeam.Cell[(int)ECellName.SECT].GetCellType() == TCell.cellWSECTString)
            {
                GBBeam.Cell[(int)ECellName.SECT].SizeToStates();
                fb = TGsGlobal.WStates.Parameter.WSect.b * 0.001F;
                fh = TGsGlobal.WStates.Parameter.WSect.h * 0.001F;
            }
            else
            {
                return;
            }

            // Rejects sizes under 0.001 after scaling, that is, a raw b or h below 1, so
            // GraphGroup.Crack never receives a zero-width or zero-height section.
            if (fb < 0.001 || fh < 0.001)
            {
                return;
            }

            // fsbh, ll and pvy are fixed arguments that go unchanged into GraphGroup.Crack for
            // both ends.
            fsbh = 1.0F;
            ll = 0.033F;
            pvy = 200000000;

            // Picks the concrete class from the first entry whose floornum is at or above the
            // current geolayer. Setting r to number ends the loop after the increment, so the
            // first match wins. For example, floornum {3, 10} with geolayer 5 selects entry 1. If
            // no entry matches, cClass stays 0.
            sbyte cClass = 0;
            short r;
            for (r = 0; r < TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number; r++)
            {
                if (TGsGlobal.WStates.DrawWindow.geolayer <= TGsGlobal.WStates.GeneralInform.BeamConcreteClass.floornum[r])
                {
                    cClass = TGsGlobal.WStates.GeneralInform.BeamConcreteClass.concreteclass[r];
                    r = TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number;
                }
            }

            // fssjb holds the strength value for the chosen class and is the concrete input to
            // GraphGroup.Crack for both ends.
            fssjb = TGsGlobal.WStates.GraphGroup.Getftk(cClass);
            TGsGlobal.WStates.GraphGroup.GetEc(cClass);

            // fY is π to seven digits and is used in every bar area and perimeter formula below.
            fY = 3.1415925F;
            sbyte bh, bh1, bh2, bh3, bhh;
            fAS = -1;
            // ff is set by the same ZENG test as IsXBL. When ff is 1, both ends are skipped and no
            // crack width is computed for this beam.
            sbyte ff = 0;

            if (GBBeam != null && GBBeam.Cell[(int)ECellName.ZENG] != null)
            {
                if (GBBeam.Cell[(int)ECellName.ZENG].GetCellType() == TCell.cellMDYJString)
                {
                    GBBeam.Cell[(int)ECellName.ZENG].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                    TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                        ff = 1;
                }
            }

            if (ff == 0)
            {
                TCell ce;
                // The first pass reads the support cell on the side given by leftright. The second
                // pass further down reads the opposite one.
                if (leftright == 1)
                {
                    ce = GBBeam.Cell[(int)ECellName.LEFTSUP];
                }
                else
                {
                    ce = GBBeam.Cell[(int)ECellName.RIGHTSUP];
                }


                if (ce != null)
                {
                    ce.SizeToStates();

                    // Each case sums n·π·d²/4 over its bar groups and multiplies by 0.000001 to
                    // get fAS. It sums n·π·d and multiplies by 0.001 to get fd. A cell type not
                    // listed here leaves fAS at -1, and the check below then ends the method.
                    switch (ce.GetCellType())
                    {
                        case TCell.cellSTEELString:
                            bh = TGsGlobal.WStates.Parameter.Steel.diameter;
                            // For example, 3 bars of diameter 20 give fAS = 0.25·π·3·400·0.000001
                            // ≈ 0.000942 and fd = π·3·20·0.001 ≈ 0.1885.
                            fAS = 0.25F * fY * TGsGlobal.WStates.Parameter.Steel.number * (bh) * (bh) * 0.000001F;
                            fd = fY * TGsGlobal.WStates.Parameter.Steel.number * (bh) * 0.001F;
                            break;
                        case TCell.cellTWOROWSTEELString:
                            bh1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * (bh1) *
                       (bh1) + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * (bh2) *
                       (bh2)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * (bh1) + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 *
                       (bh2)) * 0.001F;
                            break;
                        case TCell.cellPLUSTWOROWSTRING:
                            bh1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            bh3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * (bh1) *
                       (bh1) + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * (bh2) *
                       (bh2) + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * (bh3) *
                       (bh3)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * (bh1) +
                       TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * (bh2)
                        + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * (bh3)) * 0.001F;
                            break;
                        case TCell.cellPLUSTHREEROWString:
                            bh1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            bh3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            bhh = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * (bh1) *
                       (bh1) + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * (bh2) *
                       (bh2) + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * (bh3) *
                       (bh3) + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * (bhh) *
                       (bhh)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * (bh1) + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 *
                       (bh2) + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * (bh3)
                       + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * (bhh)) * 0.001F;
                            break;
                        case TCell.cellXXJGString:
                            bh1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.PlusSteel.number1 *
                       (bh1) * (bh1) + TGsGlobal.WStates.Parameter.PlusSteel.number2 *
                       (bh2) * (bh2)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * (bh1) + TGsGlobal.WStates.Parameter.PlusSteel.number2 * (bh2)) * 0.001F;
                            break;
                    }

                }

                // A missing support cell, an unlisted type or a zero bar count all end here,
                // before the second end is reached.
                if (fAS <= 0)
                {
                    return;
                }


                // fssj is 4·area/perimeter, which reduces to the bar diameter when all bars match.
                // With the 3-bar example, 4·0.000942/0.1885 ≈ 0.02 for diameter 20. With mixed
                // diameters it gives a weighted equivalent.
                fssj = 4 * fAS / fd;

                if (GBBeam.Cell[(int)ECellName.GJJ] != null && GBBeam.Cell[(int)ECellName.GJJ].GetCellType() == TCell.cellIString)
                {
                    GBBeam.Cell[(int)ECellName.GJJ].SizeToStates();
                    pvx = 0.001F * TGsGlobal.WStates.Parameter.Integer.i;
                }
                else
                {
                    return;
                }

                if (pvx < 1)
                {
                    return;
                }

                // Skips the crack call when the bar area is negligible or the moment magnitude is
                // 0.1 or less. crackl then keeps its previous value.
                if (fAS > 0.0001 && Math.Abs(Lmoment) > 0.1F)
                {

                    // The moment is divided by 1.35 with its sign flipped and then clamped at
                    // zero, so only negative moments produce a load. For example, Lmoment = -270
                    // gives fmq = 200, and Lmoment = 50 gives 0.
                    fmq = -Lmoment / 1.35F;
                    if (fmq < 0) fmq = 0;

                    crackl = 1000.0F * TGsGlobal.WStates.GraphGroup.Crack(fmq, fsbh, ll, pvy, fssjb, fAS, fd, fssj, fb, fh);

                    float cvalue;
                    // Uses the proof-crack limit for a top beam, or when bBase is set while
                    // drawing the standard layer. Every other case uses the other-crack limit.
                    if (top == 1 ||
                    (TGsGlobal.WStates.WorkDrawCtrl.bBase && TGsGlobal.WStates.DrawWindow.stdlayer == TDrawWindow.STDLAYERString))
                    {
                        cvalue = TGsGlobal.WStates.WorkDrawCtrl.fMaxProofCrack;
                    }
                    else
                    {
                        cvalue = TGsGlobal.WStates.WorkDrawCtrl.fMaxOtherCrack;
                    }

                    // A result no more than 0.02 above the limit is reported as the limit and is
                    // not flagged. With a limit of 0.3, a value of 0.315 becomes 0.3, while 0.33
                    // stays as it is and triggers the flag below.
                    if (crackl > cvalue && crackl <= cvalue + 0.02F)
                    {
                        crackl = cvalue;
                    }

                    // chao becomes 3 only when it is 0 or 12. Any other state already in chao is
                    // left untouched, even when the limit is exceeded.
                    if (crackl > cvalue)
                    {
                        if (chao == 0 || chao == 12)
                        {
                            chao = 3;
                        }
                    }


                    // The project is marked modified whenever a width is computed, whether or not
                    // it passes the limit.
                    TGsGlobal.WStates.Prj.ModWD = true;
                }


                // fAS is reset so the first end's area cannot carry into the second pass when the
                // opposite cell is missing or of an unlisted type.
                fAS = -1;
                if (leftright == 1)
                {
                    ce = GBBeam.Cell[(int)ECellName.RIGHTSUP];
                }
                else
                {
                    ce = GBBeam.Cell[(int)ECellName.LEFTSUP];
                }

                // Same area and perimeter formulas as the first pass, applied to the opposite
                // support cell.
                if (ce != null)
                {
                    ce.SizeToStates();

                    switch (ce.GetCellType())
                    {
                        case TCell.cellSTEELString:
                            bh = TGsGlobal.WStates.Parameter.Steel.diameter;
                            fAS = 0.25F * fY * TGsGlobal.WStates.Parameter.Steel.number * (bh) * (bh) * 0.000001F;
                            fd = fY * TGsGlobal.WStates.Parameter.Steel.number * (bh) * 0.001F;

                            break;
                        case TCell.cellTWOROWSTEELString:
                            bh1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * (bh1) *
                        (bh1) + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * (bh2) *
                        (bh2)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * (bh1) + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 *
                        (bh2)) * 0.001F;
                            break;
                        case TCell.cellPLUSTWOROWSTRING:
                            bh1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            bh3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * (bh1) *
                        (bh1) + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * (bh2) *
                        (bh2) + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * (bh3) *
                        (bh3)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * (bh1) +
                        TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * (bh2)
                         + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * (bh3)) * 0.001F;
                            break;
                        case TCell.cellPLUSTHREEROWString:
                            bh1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            bh3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            bhh = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * (bh1) *
                        (bh1) + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * (bh2) *
                        (bh2) + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * (bh3) *
                        (bh3) + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * (bhh) *
                        (bhh)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * (bh1) + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 *
                        (bh2) + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * (bh3)
                        + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * (bhh)) * 0.001F;
                            break;
                        case TCell.cellXXJGString:
                            bh1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                            bh2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                            fAS = 0.25F * fY * (TGsGlobal.WStates.Parameter.PlusSteel.number1 *
                        (bh1) * (bh1) + TGsGlobal.WStates.Parameter.PlusSteel.number2 *
                        (bh2) * (bh2)) * 0.000001F;
                            fd = fY * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * (bh1) + TGsGlobal.WStates.Parameter.PlusSteel.number2 * (bh2)) * 0.001F;
                            break;
                    }

                }

                // Unlike the first pass, a return here loses nothing, because crackl has already
                // been handled.
                if (fAS <= 0)
                {
                    return;
                }
                // Equivalent diameter for the second end, worked out the same way as for the
                // first.
                fssj = 4 * fAS / fd;

                // The GJJ check is repeated because SizeToStates on the second support cell has
                // replaced the shared Parameter values read in the first pass.
                if (GBBeam.Cell[(int)ECellName.GJJ] != null && GBBeam.Cell[(int)ECellName.GJJ].GetCellType() == TCell.cellIString)
                {
                    GBBeam.Cell[(int)ECellName.GJJ].SizeToStates();
                    pvx = 0.001F * TGsGlobal.WStates.Parameter.Integer.i;
                }
                else
                {
                    return;
                }

                if (pvx < 1)
                {
                    return;
                }

                if (fAS > 0.0001 &&
                Math.Abs(Rmoment) > 0.1)
                {

                    // Same clamping as the first end, applied to Rmoment. A positive Rmoment gives
                    // zero load.
                    fmq = -Rmoment / 1.35F;
                    if (fmq < 0) fmq = 0;

                    // The second end's width goes to crackr using the same section, concrete and
                    // fixed arguments as the first end.
                    crackr = 1000.0F * TGsGlobal.WStates.GraphGroup.Crack(fmq, fsbh, ll, pvy, fssjb, fAS, fd, fssj, fb, fh);

                    float cvalue;
                    if (top == 1 ||
                    (TGsGlobal.WStates.WorkDrawCtrl.bBase && TGsGlobal.WStates.DrawWindow.stdlayer == TDrawWindow.STDLAYERString))
                    {
                        cvalue = TGsGlobal.WStates.WorkDrawCtrl.fMaxProofCrack;
                    }
                    else
                    {
                        cvalue = TGsGlobal.WStates.WorkDrawCtrl.fMaxOtherCrack;
                    }

                    // Same 0.02 snap to the limit and the same rule for setting chao, applied to
                    // crackr.
                    if (crackr > cvalue && crackr <= cvalue + 0.02F)
                    {
                        crackr = cvalue;
                    }

                    if (crackr > cvalue)
                    {
                        if (chao == 0 || chao == 12)
                        {
                            chao = 3;
                        }
                    }

                    TGsGlobal.WStates.Prj.ModWD = true;

                }
            }
        }

        public void HideSect()
        {

        }

        public void ShowSect()
        {

        }

        /// <summary>
        /// Returns true only when GBBeam exists, its ZENG cell is of the MDYJ type, and the
        /// BranchNum read from that cell contains "P" or "p". As a side effect, it replaces the
        /// shared Parameter values with those of the ZENG cell.
        /// </summary>
        public bool IsXBL()
        {
            bool ff = false;

            if (GBBeam != null && GBBeam.Cell[(int)ECellName.ZENG] != null)
            {
                if (GBBeam.Cell[(int)ECellName.ZENG].GetCellType() == TCell.cellMDYJString)
                {
                    GBBeam.Cell[(int)ECellName.ZENG].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                    TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                        ff = true;
                }
            }

            return ff;
        }

        /// <summary>
        /// A beam counts as virtual when the width from m_pSize.GetB() is 0.1 or less. For example,
        /// 0 gives true and 0.2 gives false.
        /// </summary>
        public bool IsVirtualBeam()
        {
            if (m_pSize.GetB() <= 0.1F)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses support steel for up to two ends of this beam through GraphGroup.LookAbutSteel
        /// and stores the result in LEFTSUP or RIGHTSUP. It then fills the facing cell of the
        /// neighbouring beam in the continuous beam from the chosen cell. The required area is this
        /// beam's own maximum, raised to the neighbour's value in BeamHead when that is larger. An
        /// end whose cell is already filled is left alone. If no bars fit, it shows a message
        /// naming the span or cantilever side. temp is this beam's node in BeamHead and is used for
        /// its Previous and Next.
        /// </summary>
        public void FillContent(sbyte num45, sbyte type45, sbyte diam45, TLinkedList<TWBeam> BeamHead,
           TLinkedListNode<TWBeam> temp)
        {

            if (GBBeam != null)
            {
                sbyte llrrlimit;
                short i = 0;
                sbyte flag;
                // Walks the continuous beam from its first member up to GBBeam and counts the
                // members that fail the ZENG "P" test.
                var temp1 = GBBeam.GBContBeam.GBBeamHead.First;
                do
                {
                    flag = 0;
                    if (temp1.Value.Cell[(int)ECellName.ZENG] != null && temp1.Value.Cell[(int)ECellName.ZENG].GetCellType() == TCell.cellMDYJString)
                    {
                        temp1.Value.Cell[(int)ECellName.ZENG].SizeToStates();

                        if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                        TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                            flag = 1;
                    }

                    // i becomes the span number used in messages. For example, members [normal,
                    // special, normal = GBBeam] give i = 2. The break comes after flag is set, so
                    // on exit flag holds GBBeam's own test result.
                    if (flag == 0)
                        ++i;

                    if (temp1.Value == GBBeam)
                    {
                        break;
                    }

                    temp1 = temp1.Next;
                }
                while (temp1 != null);

                sbyte flagg;
                string pStr;
                float fAS, fAS1;
                short fbw, fh;
                TCell m = null;
                fAS1 = 0;
                // The raw section sizes are used here, not scaled as in Crack, because they go
                // straight into LookAbutSteel. A section cell of another type ends the method.
                if (GBBeam.Cell[(int)ECellName.SECT] != null && GBBeam.Cell[(int)ECellName.SECT].GetCellType() == TCell.cellWSECTString)
                {
                    GBBeam.Cell[(int)ECellName.SECT].SizeToStates();
                    fbw = TGsGlobal.WStates.Parameter.WSect.b;
                    fh = TGsGlobal.WStates.Parameter.WSect.h;
                }
                else
                {
                    return;
                }

                // Finds GBBeam's node again so that temp1.Previous and temp1.Next reach its
                // neighbours within the same continuous beam.
                temp1 = GBBeam.GBContBeam.GBBeamHead.First;
                do
                {
                    if (temp1.Value == GBBeam)
                    {
                        break;
                    }

                    temp1 = temp1.Next;
                }
                while (temp1 != null);

                TGsGlobal.GetAngle(innerpoint1[0].x, innerpoint1[0].y, innerpoint1[1].x, innerpoint1[1].y);



                // A normal beam gets both ends. A special beam gets only the first end when
                // xblhead is 1 and only the second when xblhead is 0. Any other xblhead value
                // gives a special beam neither end.
                if (flag == 0 || (flag == 1 && xblhead == 1))
                {
                    // An end that already has a support cell keeps it, and control jumps to the
                    // other end.
                    if (leftright == 1)
                    {
                        if (GBBeam.Cell[(int)ECellName.LEFTSUP] != null)
                        {
                            goto aaa;
                        }
                    }
                    else if (GBBeam.Cell[(int)ECellName.RIGHTSUP] != null)
                    {
                        goto aaa;
                    }

                    // fAS is this beam's required area for the first end, fetched with arguments
                    // 0, 0.
                    TGsGlobal.WStates.GraphGroup.GetMaxBeamAs(GBBeam, 0, 0,
                        out fAS);

                    // Only a beam that is not first in BeamHead has a previous neighbour whose
                    // area, fetched with 4, 1, may raise the requirement.
                    if (BeamHead.First.Value.number != number)
                    {
                        TGsGlobal.WStates.GraphGroup.GetMaxBeamAs(GBBeam, 4, 1,
                        out fAS1);

                        // A normal beam takes any larger neighbour area. A special beam takes it
                        // only when it is less than 1.25 times its own. With fAS = 10, fAS1 = 12
                        // is taken by both, while fAS1 = 13 is taken only by a normal beam, since
                        // 1.25·10 = 12.5.
                        if ((flag == 0 && fAS < fAS1) ||
                             (flag == 1 && fAS < fAS1 && 1.25 * fAS > fAS1))
                        {
                            fAS = fAS1;
                            // When the neighbour's area is adopted, the section size comes from
                            // the previous BeamHead entry's DIHAO cell if that cell is a WSECT.
                            // Otherwise this beam's sizes remain.
                            if (temp.Previous.Value.GBBeam != null &&
                            temp.Previous.Value.GBBeam.Cell[(int)ECellName.DIHAO] != null &&
                            temp.Previous.Value.GBBeam.Cell[(int)ECellName.DIHAO].GetCellType() == TCell.cellWSECTString)
                            {
                                temp.Previous.Value.GBBeam.Cell[(int)ECellName.DIHAO].SizeToStates();

                                fbw = TGsGlobal.WStates.Parameter.WSect.b;
                                fh = TGsGlobal.WStates.Parameter.WSect.h;
                            }
                        }
                    }

                    // The first end uses llimit when leftright is 1 and rlimit otherwise. The
                    // second end below uses the opposite pairing.
                    if (leftright == 1)
                    {
                        llrrlimit = llimit;
                    }
                    else
                    {
                        llrrlimit = rlimit;
                    }

                    // The area is passed as hundredths truncated to short, so 12.345 becomes 1234.
                    // On success the chosen cell comes back through the ref m.
                    if (!TGsGlobal.WStates.GraphGroup.LookAbutSteel((short)(fAS * 100),
                    fbw, fh, num45, type45, diam45, ref m, llrrlimit))
                    {
                        // The message names the cantilever side for a special beam, or span i and
                        // its side for a normal beam. After the message, control falls through to
                        // aaa, so the second end is still tried.
                        if (leftright == 1)
                        {
                            if (flag == 1)
                            {
                                pStr = "超过CAD自动选筋范围,请人工选右悬臂负筋";
                            }
                            else
                            {
                                pStr = "超过CAD自动选筋范围,请人工选跨" + i.ToString() + "左负筋";
                            }
                        }
                        else
                        {
                            if (flag == 1)
                            {
                                pStr = "超过CAD自动选筋范围,请人工选左悬臂负筋";
                            }
                            else
                            {
                                pStr = "超过CAD自动选筋范围,请人工选跨" + i.ToString() + "右负筋";
                            }
                        }
                        System.Windows.Forms.MessageBox.Show(pStr);

                    }
                    else
                    {
                        if (leftright == 1)
                        {
                            GBBeam.Cell[(int)ECellName.LEFTSUP] = m;
                        }
                        else
                        {
                            GBBeam.Cell[(int)ECellName.RIGHTSUP] = m;
                        }

                        // For a special beam that has neighbours, the chosen bars must cover fAS1
                        // too. fAS1 starts at 0, so when no neighbour area was fetched, no
                        // reselection happens.
                        if (flag == 1)
                        {
                            if (GBBeam.GBContBeam.GBBeamHead.Count != 1)
                            {
                                // GetAs is scaled by 0.01, which reverses the ×100 used for
                                // LookAbutSteel so that the result compares with fAS1 directly.
                                float tttt = TGsGlobal.WStates.GraphGroup.GetAs(m, 0, -1) * 0.01F;
                                if (tttt < fAS1)
                                {
                                    tttt = fAS1;
                                    if (leftright == 1)
                                    {
                                        llrrlimit = llimit;
                                    }
                                    else
                                    {
                                        llrrlimit = rlimit;
                                    }
                                    if (!TGsGlobal.WStates.GraphGroup.LookAbutSteel((short)(tttt * 100),
                                    fbw, fh, num45, type45, diam45, ref m, llrrlimit))
                                    {
                                        if (leftright == 1)
                                        {
                                            pStr = "超过CAD自动选筋范围,请人工选右悬臂负筋";
                                        }
                                        else
                                        {
                                            pStr = "超过CAD自动选筋范围,请人工选左悬臂负筋";
                                        }
                                        System.Windows.Forms.MessageBox.Show(pStr);
                                        goto aaa;
                                    }
                                }


                                // The previous beam's facing end is filled from m through
                                // Duplicate, so both sides of the shared support start from the
                                // same choice.
                                if (leftright == 1)
                                {
                                    var xxxx = temp1.Previous.Value;
                                    if (xxxx.Cell[(int)ECellName.RIGHTSUP] != null)
                                    {
                                        xxxx.Cell[(int)ECellName.RIGHTSUP] = null;
                                    }
                                    TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                    out xxxx.Cell[(int)ECellName.RIGHTSUP]);
                                }
                                else
                                {
                                    var xxxx = temp1.Previous.Value;
                                    if (xxxx.Cell[(int)ECellName.LEFTSUP] != null)
                                    {
                                        xxxx.Cell[(int)ECellName.LEFTSUP] = null;
                                    }
                                    TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                    out xxxx.Cell[(int)ECellName.LEFTSUP]);
                                }
                            }
                        }

                        // For a normal beam that is not first in the continuous beam, the previous
                        // member's facing support is filled from m, unless that member is itself
                        // special.
                        if (flag == 0)
                        {
                            if (GBBeam !=
                            GBBeam.GBContBeam.GBBeamHead.First.Value)
                            {
                                flagg = 0;

                                if (temp1.Previous.Value.Cell[(int)ECellName.ZENG] != null && temp1.Previous.Value.Cell[(int)ECellName.ZENG].GetCellType() == TCell.cellMDYJString)
                                {
                                    temp1.Previous.Value.Cell[(int)ECellName.ZENG].SizeToStates();

                                    if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                                    TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                        flagg = 1;
                                }

                                // A special neighbour is left unchanged, so its cantilever steel
                                // chosen elsewhere is not overwritten.
                                if (flagg == 0)
                                {
                                    if (leftright == 1)
                                    {
                                        var xxxx = temp1.Previous.Value;
                                        if (xxxx.Cell[(int)ECellName.RIGHTSUP] != null)
                                        {
                                            xxxx.Cell[(int)ECellName.RIGHTSUP] = null;
                                        }
                                        TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                      out xxxx.Cell[(int)ECellName.RIGHTSUP]);
                                    }
                                    else
                                    {
                                        var xxxx = temp1.Previous.Value;
                                        if (xxxx.Cell[(int)ECellName.LEFTSUP] != null)
                                        {
                                            xxxx.Cell[(int)ECellName.LEFTSUP] = null;
                                        }
                                        TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                      out xxxx.Cell[(int)ECellName.LEFTSUP]);
                                    }
                                }
                            }
                        }
                    }
                }
            // m is cleared so the lookup for the second end starts fresh instead of being handed
            // the first end's cell.
            aaa:
                m = null;

                if (flag == 0 || (flag == 1 && xblhead == 0))
                {
                    // As with the first end, an existing cell is kept, and since this is the last
                    // end the method simply returns.
                    if (leftright == 1)
                    {
                        if (GBBeam.Cell[(int)ECellName.RIGHTSUP] != null)
                        {
                            return;
                        }
                    }
                    else
                        if (GBBeam.Cell[(int)ECellName.LEFTSUP] != null)
                    {
                        return;
                    }

                    // The second end uses arguments 4, 0 for this beam's area and 0, 2 for the
                    // next BeamHead entry's area. The next entry's DIHAO section is used when that
                    // area is adopted.
                    TGsGlobal.WStates.GraphGroup.GetMaxBeamAs(GBBeam, 4, 0,
                        out fAS);

                    if (BeamHead.Last.Value.number != number)
                    {
                        TGsGlobal.WStates.GraphGroup.GetMaxBeamAs(GBBeam, 0, 2,
                        out fAS1);

                        if ((flag == 0 && fAS < fAS1) ||
                             (flag == 1 && fAS < fAS1 && 1.25 * fAS > fAS1))
                        {
                            fAS = fAS1;
                            if (temp.Next.Value.GBBeam != null &&
                            temp.Next.Value.GBBeam.Cell[(int)ECellName.DIHAO] != null &&
                            temp.Next.Value.GBBeam.Cell[(int)ECellName.DIHAO].GetCellType() == TCell.cellWSECTString)
                            {
                                temp.Next.Value.GBBeam.Cell[(int)ECellName.DIHAO].SizeToStates();

                                fbw = TGsGlobal.WStates.Parameter.WSect.b;
                                fh = TGsGlobal.WStates.Parameter.WSect.h;
                            }
                        }
                    }

                    // The limits are swapped relative to the first end: rlimit when leftright is
                    // 1, llimit otherwise.
                    if (leftright == 1)
                    {
                        llrrlimit = rlimit;
                    }
                    else
                    {
                        llrrlimit = llimit;
                    }

                    // A failure here shows the message and returns, because there is no later end
                    // left to try.
                    if (!TGsGlobal.WStates.GraphGroup.LookAbutSteel((short)(fAS * 100),
                    fbw, fh, num45, type45, diam45, ref m, llrrlimit))
                    {
                        // The wording here is chosen by testing leftright == 0, the opposite side
                        // from the first end's messages.
                        if (leftright == 0)
                        {
                            if (flag == 1)
                            {
                                pStr = "超过CAD自动选筋范围,请人工选右悬臂负筋";
                            }
                            else
                            {
                                pStr = "超过CAD自动选筋范围,请人工选跨" + i.ToString() + "左负筋";
                            }
                        }
                        else
                        {
                            if (flag == 1)
                            {
                                pStr = "超过CAD自动选筋范围,请人工选左悬臂负筋";
                            }
                            else
                            {
                                pStr = "超过CAD自动选筋范围,请人工选跨" + i.ToString() + "右负筋";
                            }
                        }

                        System.Windows.Forms.MessageBox.Show(pStr);
                        return;
                    }

                    if (leftright == 1)
                    {
                        GBBeam.Cell[(int)ECellName.RIGHTSUP] = m;
                    }
                    else
                    {
                        GBBeam.Cell[(int)ECellName.LEFTSUP] = m;
                    }

                    // Same minimum-area check against fAS1 as the first end. The copy goes to the
                    // next member instead of the previous one.
                    if (flag == 1)
                    {
                        if (GBBeam.GBContBeam.GBBeamHead.Count != 1)
                        {
                            float gg = TGsGlobal.WStates.GraphGroup.GetAs(m, 0, -1) * 0.01F;
                            if (gg < fAS1)
                            {
                                gg = fAS1;
                                if (leftright == 1)
                                {
                                    llrrlimit = rlimit;
                                }
                                else
                                {
                                    llrrlimit = llimit;
                                }
                                if (!TGsGlobal.WStates.GraphGroup.LookAbutSteel((short)(gg * 100),
                                fbw, fh, num45, type45, diam45, ref m, llrrlimit))
                                {
                                    if (leftright == 0)
                                    {
                                        pStr = "超过CAD自动选筋范围,请人工选右悬臂负筋";
                                    }
                                    else
                                    {
                                        pStr = "超过CAD自动选筋范围,请人工选左悬臂负筋";
                                    }
                                    System.Windows.Forms.MessageBox.Show(pStr);
                                    return;
                                }
                            }


                            if (leftright == 1)
                            {
                                var xxxx = temp1.Next.Value;
                                if (xxxx.Cell[(int)ECellName.LEFTSUP] != null)
                                {
                                    xxxx.Cell[(int)ECellName.LEFTSUP] = null;
                                }
                                TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                out xxxx.Cell[(int)ECellName.LEFTSUP]);
                            }
                            else
                            {
                                var xxxx = temp1.Next.Value;
                                if (xxxx.Cell[(int)ECellName.RIGHTSUP] != null)
                                {
                                    xxxx.Cell[(int)ECellName.RIGHTSUP] = null;
                                }
                                TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                out xxxx.Cell[(int)ECellName.RIGHTSUP]);
                            }
                        }
                    }

                    // For a normal beam that is not last, the next member's facing support is
                    // filled from m, unless that member is special.
                    if (flag == 0)
                    {
                        if (GBBeam !=
                        GBBeam.GBContBeam.GBBeamHead.Last.Value)
                        {
                            flagg = 0;

                            if (temp1.Next.Value.Cell[(int)ECellName.ZENG] != null && temp1.Next.Value.Cell[(int)ECellName.ZENG].GetCellType() == TCell.cellMDYJString)
                            {
                                temp1.Next.Value.Cell[(int)ECellName.ZENG].SizeToStates();

                                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                                TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                    flagg = 1;
                            }

                            if (flagg == 0)
                            {
                                if (leftright == 1)
                                {
                                    var xxxx = temp1.Next.Value;
                                    if (xxxx.Cell[(int)ECellName.LEFTSUP] != null)
                                    {
                                        xxxx.Cell[(int)ECellName.LEFTSUP] = null;
                                    }
                                    TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                  out xxxx.Cell[(int)ECellName.LEFTSUP]);
                                    // This return ends the leftright == 1 case, so the bare block
                                    // that follows runs only when leftright is not 1.
                                    return;
                                }
                                {
                                    var xxxx = temp1.Next.Value;
                                    if (xxxx.Cell[(int)ECellName.RIGHTSUP] != null)
                                    {
                                        xxxx.Cell[(int)ECellName.RIGHTSUP] = null;
                                    }
                                    TGsGlobal.WStates.GraphGroup.Duplicate(m,
                                  out xxxx.Cell[(int)ECellName.RIGHTSUP]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tests whether the point (x1, y1) falls within the beam's extent and, on a hit, sets (x3,
        /// y3) to its foot on the beam centreline. x3 and y3 are left unchanged on a miss. angg
        /// always receives the beam direction, folded by the rule at the end of the method.
        /// </summary>
        public bool CrossBeam(float x1, float y1, ref float x3, ref float y3, ref float angg)
        {
            sbyte type1 = LineHead.First.Value.GetLineType();
            float x0, y0, angle, sinangle, cosangle, x, y, cx, cy, pang, ratio;
            bool SJh = false;

            angle = pang = 0;
            // For an arc, innerpoint1[0].y and innerpoint1[1].y serve as the start and end angles
            // in degrees. innerpoint1[0].x and innerpoint2[0].x serve as the two edge radii.
            if (type1 == 3) //弧形
            {
                ((TCBeamSeg)(object)LineHead.First.Value).GetCPara(out cx, out cy);
                angle = innerpoint1[0].y * 3.1415925F / 180;
                // These are points at unit distance from the centre on the start and end angles.
                // Their chord direction becomes the arc's reported angle.
                x0 = cx + (float)Math.Cos(angle);
                y0 = cy + (float)Math.Sin(angle);
                angle = innerpoint1[1].y * 3.1415925F / 180;
                x = cx + (float)Math.Cos(angle);
                y = cy + (float)Math.Sin(angle);
                angle = TGsGlobal.GetAngle(x0, y0, x, y);

                // A point on the centre itself counts as a hit. pang stays 0, so the foot lands on
                // the 0° direction.
                if (Math.Abs(cx - x1) < 0.0001 && Math.Abs(cy - y1) < 0.0001)
                {
                    SJh = true;
                }
                else
                {
                    pang = TGsGlobal.GetAngle(cx, cy, x1, y1);
                    // In the non-wrapping case the angle must lie between start and end inclusive.
                    // With start 30 and end 120, a pang of 90 is a hit and 150 is not.
                    if (innerpoint1[1].y > innerpoint1[0].y)
                    {
                        if (pang >= innerpoint1[0].y && pang <= innerpoint1[1].y)
                        {
                            SJh = true;
                        }
                    }
                    else
                    {
                        // When the end angle is below the start angle the arc crosses 0°, so a hit
                        // is any angle from 0 to the end or from the start up to 360.
                        if (pang <= innerpoint1[1].y && pang >= 0) SJh = true;
                        else if (pang >= innerpoint1[0].y && pang < 360) SJh = true;
                    }
                }

                if (SJh)
                {
                    // The foot lies at the mean of the two edge radii along the point's own angle
                    // from the centre.
                    x3 = cx + 0.5f * (innerpoint1[0].x + innerpoint2[0].x) * (float)Math.Cos(pang * 3.1415925F / 180);
                    y3 = cy + 0.5f * (innerpoint1[0].x + innerpoint2[0].x) * (float)Math.Sin(pang * 3.1415925F / 180);
                }

            }
            else //直形
            {
                // For a straight beam the centreline runs from the midpoint of the two edges'
                // start points to the midpoint of their end points.
                angle = TGsGlobal.GetAngle(innerpoint1[0].x, innerpoint1[0].y, innerpoint1[1].x, innerpoint1[1].y);
                x0 = 0.5f * (innerpoint1[0].x + innerpoint2[0].x);
                y0 = 0.5f * (innerpoint1[0].y + innerpoint2[0].y);
                x = 0.5f * (innerpoint1[1].x + innerpoint2[1].x);
                y = 0.5f * (innerpoint1[1].y + innerpoint2[1].y);
                // sinangle and cosangle hold the coordinates of a point one unit from (x1, y1)
                // along angle + 90. GetRatio therefore intersects the perpendicular through the
                // point with the centreline.
                sinangle = x1 + (float)Math.Cos((angle + 90) * 3.1415925F / 180);
                cosangle = y1 + (float)Math.Sin((angle + 90) * 3.1415925F / 180);
                // Any ratio above -0.00001 counts as a hit. A foot beyond either end gives -1
                // and is not accepted.
                if ((ratio = TGsGlobal.GetRatio(x0, y0, x, y, sinangle, cosangle, x1, y1)) > -0.00001)
                {
                    // The foot is interpolated along the centreline. For a centreline from (0,0)
                    // to (4,0), a ratio of 0.25 gives (1,0).
                    x3 = x0 + (x - x0) * ratio;
                    y3 = y0 + (y - y0) * ratio;
                    SJh = true;
                }
            }

            // Directions in (92, 272] are turned by 180 and wrapped into range. For example, 180
            // becomes 0, 100 becomes 280 and 272 becomes 92, while 92 itself is kept.
            if (angle > 92 && angle <= 272)
            {
                angle = angle - 180;
                if (angle < 0) angle = angle + 360;
            }

            angg = angle;
            return SJh;
        }

        /// <summary>
        /// Sets the label anchor points pfstrpos and the Number and Sect positions for a special
        /// straight beam. Arcs and beams that fail IsXBL are left as they are.
        /// </summary>
        public void GetXBLNewStrPos()
        {
            if (LineHead.First.Value.GetLineType() == 3) return;
            if (!IsXBL()) return;

            float x, y, x1, y1, ang, tt;
            // tt is a perpendicular offset scaled by the canvas proportion, so its size follows
            // the current drawing scale.
            tt = 0.0028F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // (x, y) is the midpoint of edge innerpoint1 and (x1, y1) is the midpoint of edge
            // innerpoint2.
            x = 0.5F * (innerpoint1[0].x + innerpoint1[1].x);
            y = 0.5F * (innerpoint1[0].y + innerpoint1[1].y);
            x1 = 0.5F * (innerpoint2[0].x + innerpoint2[1].x);
            y1 = 0.5F * (innerpoint2[0].y + innerpoint2[1].y);
            ang = TGsGlobal.GetAngle(innerpoint1[0].x, innerpoint1[0].y, innerpoint1[1].x, innerpoint1[1].y);

            // Uses the same (92, 272] threshold as CrossBeam. In this range, slots 0–2 take edge 1
            // in reverse order, slots 3–5 take edge 2 in reverse, and slot 6 is edge 2's midpoint
            // offset by tt along ang + 90.
            if (ang > 92 && ang <= 272)
            {
                pfstrpos[3].x = innerpoint2[1].x;
                pfstrpos[3].y = innerpoint2[1].y;
                pfstrpos[4].x = x1;
                pfstrpos[4].y = y1;
                pfstrpos[5].x = innerpoint2[0].x;
                pfstrpos[5].y = innerpoint2[0].y;
                pfstrpos[0].x = innerpoint1[1].x;
                pfstrpos[0].y = innerpoint1[1].y;
                pfstrpos[1].x = x;
                pfstrpos[1].y = y;
                pfstrpos[2].x = innerpoint1[0].x;
                pfstrpos[2].y = innerpoint1[0].y;
                pfstrpos[6].x = x1 + tt * (float)Math.Cos((ang + 90) * 3.1415925F / 180);
                pfstrpos[6].y = y1 + tt * (float)Math.Sin((ang + 90) * 3.1415925F / 180);

                // Slots 0 and 2 are moved 0.001·proportion along the beam direction, toward each
                // other.
                pfstrpos[0].x -= 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos(ang * 3.1415925F / 180);
                pfstrpos[0].y -= 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin(ang * 3.1415925F / 180);
                pfstrpos[2].x += 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos(ang * 3.1415925F / 180);
                pfstrpos[2].y += 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin(ang * 3.1415925F / 180);

                // In the flipped case Number sits on edge 1's midpoint and Sect on edge 2's. The
                // other branch swaps the two.
                Number.x = x;
                Number.y = y;
                Sect.x = x1;
                Sect.y = y1;
            }
            else
            {
                // In the unflipped case edge 2 fills slots 0–2 in order and edge 1 fills slots
                // 3–5, with slot 6 offset from edge 1's midpoint along ang − 90.
                pfstrpos[0].x = innerpoint2[0].x;
                pfstrpos[0].y = innerpoint2[0].y;
                pfstrpos[1].x = x1;
                pfstrpos[1].y = y1;
                pfstrpos[2].x = innerpoint2[1].x;
                pfstrpos[2].y = innerpoint2[1].y;
                pfstrpos[3].x = innerpoint1[0].x;
                pfstrpos[3].y = innerpoint1[0].y;
                pfstrpos[4].x = x;
                pfstrpos[4].y = y;
                pfstrpos[5].x = innerpoint1[1].x;
                pfstrpos[5].y = innerpoint1[1].y;
                pfstrpos[6].x = x + tt * (float)Math.Cos((ang - 90) * 3.1415925F / 180);
                pfstrpos[6].y = y + tt * (float)Math.Sin((ang - 90) * 3.1415925F / 180);
                pfstrpos[0].x += 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos(ang * 3.1415925F / 180);
                pfstrpos[0].y += 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin(ang * 3.1415925F / 180);
                pfstrpos[2].x -= 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos(ang * 3.1415925F / 180);
                pfstrpos[2].y -= 0.001F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin(ang * 3.1415925F / 180);
                Number.x = x1;
                Number.y = y1;
                Sect.x = x;
                Sect.y = y;
            }

            // Slots 0 and 2 end up equal to slot 1, the midpoint of the edge used for slots 0–2,
            // replacing the end points and shifts set in either branch.
            pfstrpos[0].x = pfstrpos[2].x = pfstrpos[1].x;
            pfstrpos[0].y = pfstrpos[2].y = pfstrpos[1].y;
        }
    }
}
