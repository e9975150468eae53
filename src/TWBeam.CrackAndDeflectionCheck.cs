/*
 * Checks a beam's crack width and deflection against limits and flags the beam when either one is
 * exceeded. It reads the section size, concrete class, reinforcement and a scaled integer from the
 * beam's cells into the shared TGsGlobal.WStates.Parameter state. It then passes them to
 * GraphGroup helpers that compute stresses, crack width and deflection. Beams whose number
 * contains "P" take a separate path: they use the end with the larger moment and looser deflection
 * limits. Results go into the crack, crackl, crackr and flex fields, and the chao flag is raised
 * to 3 on failure.
 */
using System;
using PrivoNia;

namespace PrivoNia
{
    public partial class TWBeam : TWGraph
    {
        #region Methods
        /// <summary>
        /// Each beam cell is read by calling SizeToStates and then reading
        /// TGsGlobal.WStates.Parameter right away, because the next SizeToStates call overwrites
        /// that shared state. Any failed check returns early and leaves the outputs as they were
        /// reset at the start.
        /// </summary>
        public void CrackFlex()
        {
            float fSectionWidth;
            float fSectionHeight;
            float fTensileStress;
            float fStrain;
            float fFlexuralSteelStress;
            float fCompressedSlabDepth;
            short uchLayer10;
            SByte uchLayer11, uchnConcreteClass;
            short i;
            // From the code below: f is the total bar area in m², g is the total bar perimeter in
            // m, h = 4f/g, d comes from GetEc, e comes from Getftk, and a, b, c are fixed
            // constants.
            float a, b, c, d, e, f, g, h;
            #region Global Variables
            // The three outputs are zeroed because they are later passed by ref to CompMD or
            // CompMDXBL, which fill them. g starts at 1, and f is set to -1 further down as a
            // sentinel.
            g = 1.0f;
            fTensileStress = 0.0f;
            fStrain = 0.0f;
            fCompressedSlabDepth = 0.0f;
            #endregion
            if (GBBeam == null)
                return;
            if (GBBeam != null && GBBeam.Cell[3] != null && GBBeam.Cell[3].GetCellType() == CellType.UC_BEAMBASE)
            {
                // SizeToStates copies the section cell into WStates.Parameter.WSect, which holds
                // millimetres. Multiplying by 0.001 converts to metres, so 300 x 600 mm becomes
                // 0.3 x 0.6 m.
                GBBeam.Cell[3].SizeToStates(); // Sectional Dimensions of Beam (mm)
                fSectionWidth = TGsGlobal.WStates.Parameter.WSect.b * 0.001f;
                fSectionHeight = TGsGlobal.WStates.Parameter.WSect.h * 0.001f;
            }
            else
            {
                return;
            }
            // Any side under 1 mm (0.001 m) is treated as having no usable section.
            if (fSectionWidth < 0.001 || fSectionHeight < 0.001)
                return;
            // The outputs are reset before any reinforcement or moment check. A beam that fails a
            // later guard therefore ends with zero crack and flex values.
            crack = 0;
            flex = 0.0F;// Initialization of Crack and Flex
            crackl = crackr = 0;
            // This is the class's own parameterless Crack method, not the GraphGroup.Crack
            // overload used further down.
            Crack();
            // These constants are passed unchanged to GraphGroup.Crack and Flex. Only Crack
            // receives a.
            a = 1.0f; b = 0.033f; c = 200000000;
            uchLayer10 = TGsGlobal.WStates.DrawWindow.geolayer;
            uchnConcreteClass = 0;
            // The concrete class is taken from the first table entry whose floornum is at least
            // the current geolayer. For example, with floornum {3, 10} and geolayer 5, the second
            // entry's class is used. If no entry matches, the class stays 0.
            for (i = 0; i < TGsGlobal.WStates.GeneralInform.BeamConcreteClass.number; i++)
            {
                if (uchLayer10 <= TGsGlobal.WStates.GeneralInform.BeamConcreteClass.floornum[i])
                {
                    uchnConcreteClass = TGsGlobal.WStates.GeneralInform.BeamConcreteClass.concreteclass[i];
                    break;
                }
            }
            // Both the Getftk and GetEc values depend only on the concrete class chosen above.
            e = TGsGlobal.WStates.GraphGroup.Getftk(uchnConcreteClass);
            d = TGsGlobal.WStates.GraphGroup.GetEc(uchnConcreteClass);
            // The two design moments are entries 0 and 4 of m_fDirectStressRat. Each is replaced
            // by Lmoment or Rmoment when that value has a larger magnitude. The replacement keeps
            // its own sign: MaxMoment = 150 with Lmoment = -180 gives -180.
            float MaxMoment = m_fDirectStressRat[0];
            float MaxMoment1 = m_fDirectStressRat[4];
            if (Math.Abs(MaxMoment) < Math.Abs(Lmoment)) MaxMoment = Lmoment;
            if (Math.Abs(MaxMoment1) < Math.Abs(Rmoment)) MaxMoment1 = Rmoment;
            SByte uchPhi, uchPhi1, uchPhi2, uchPhi3;
            float pi = 3.1415925F;
            // f stays at -1 unless a reinforcement case below matches, so the check f <= 0 catches
            // a null cell or an unhandled cell type.
            f = -1.0f;
            SByte uchSANK = 0;
            // uchSANK becomes 1 only when the beam number string read from Cell[0] contains "P" or
            // "p". It selects which of the two calculation paths below runs.
            if (GBBeam != null && GBBeam.Cell[0] != null && GBBeam.Cell[0].GetCellType() == CellType.UC_BEAMNUM)
            {
                GBBeam.Cell[0].SizeToStates();
                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") || TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                    uchSANK = 1;
            }
            if (uchSANK == 0)
            {
                // On this path the reinforcement always comes from Cell[13], whatever the moments
                // are.
                if (GBBeam.Cell[13] != null)
                {
                    GBBeam.Cell[13].SizeToStates();
                    // Every case sums over bar groups: area = 0.25·π·n·φ² × 1e-6 m² and perimeter
                    // = π·n·φ × 0.001 m, with φ in mm. For 4 bars of 20 mm, f ≈ 1.2566e-3 m² and g
                    // ≈ 0.2513 m.
                    switch (GBBeam.Cell[13].GetCellType())
                    {
                        case (int)CellType.STEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.Steel.diameter;
                            f = 0.25f * pi * TGsGlobal.WStates.Parameter.Steel.number * uchPhi * uchPhi * 0.000001f;// m^2
                            g = pi * TGsGlobal.WStates.Parameter.Steel.number * uchPhi * 0.001f;
                            uchLayer11 = TGsGlobal.WStates.Parameter.Steel.type;
                            break;
                        case (int)CellType.TWOROW_STEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            uchLayer11 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * uchPhi1 * uchPhi1) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * uchPhi + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * uchPhi1) * 0.001f;
                            break;
                        case (int)CellType.PLUSTWOROW:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            uchPhi2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * uchPhi1 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * uchPhi2 * uchPhi2) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * uchPhi2) * 0.001f;
                            break;
                        case (int)CellType.PLUSTHREEROW:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            uchPhi2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            uchPhi3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * uchPhi1 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * uchPhi2 * uchPhi2 + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * uchPhi3 * uchPhi3) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * uchPhi2 + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * uchPhi3) * 0.001f;
                            break;
                        case (int)CellType.PLUSSTEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusSteel.number2 * uchPhi1 * uchPhi1) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusSteel.number2 * uchPhi1) * 0.001f;
                            break;

                    }
                }
                if (f <= 0.0f)
                    return;
                // h is an equivalent bar diameter, Σnφ²/Σnφ. With 4×20 mm it is 0.020 m. With 2×25
                // plus 2×20 mm it is 2050/90 ≈ 22.8 mm, so 0.0228 m.
                h = 4 * f / g;// unit:m
                if (GBBeam.Cell[4] != null && GBBeam.Cell[4].GetCellType() == CellType.UC_INTEGER)
                {
                    GBBeam.Cell[4].SizeToStates();
                    // The integer from Cell[4] is scaled by 0.001, so 6000 becomes 6.0. It feeds
                    // both CompMD and the deflection limit below.
                    fFlexuralSteelStress = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                }
                else
                {
                    return;
                }
                // This path needs the Cell[4] integer to be at least 1000. The "P" path below
                // accepts 500 and above.
                if (fFlexuralSteelStress < 1.0f)
                    return;
                // CompMD fills fTensileStress, fStrain and fCompressedSlabDepth through ref from
                // the concrete modulus, the section, the Cell[4] value, both moments and LoadHead.
                TGsGlobal.WStates.GraphGroup.CompMD(ref fTensileStress, ref fStrain, ref fCompressedSlabDepth, d, fSectionWidth, fSectionHeight, fFlexuralSteelStress, MaxMoment, MaxMoment1,LoadHead);
                // If this test fails, the method returns without setting ModWD, and crack and flex
                // keep their values from the reset.
                if (f > 0.0001f && fTensileStress > 0.0)
                {
                    // When strain or depth is 0.1 or less, crack and flex are not recomputed. The
                    // limit checks below still run on the earlier values, and ModWD is still set.
                    if (fStrain > 0.1f && fCompressedSlabDepth > 0.1f)
                    {
                        // On this path the compressed-depth result from CompMD is the first
                        // argument to GraphGroup.Crack. The result is scaled by 1000.
                        crack = 1000 * TGsGlobal.WStates.GraphGroup.Crack(fCompressedSlabDepth, a, b, c, e, f, g, h, fSectionWidth, fSectionHeight);
                        flex = 1000 * TGsGlobal.WStates.GraphGroup.Flex(fTensileStress, fStrain, fCompressedSlabDepth, d, b, c, e, f, fSectionWidth, fSectionHeight, m_fFlangeArea);
                        // m_fArcLen is subtracted from the scaled deflection before it is compared
                        // with the limit.
                        flex -= m_fArcLen;
                    }
                    float fMDCrackDist;
                    // && binds tighter than ||, so the proof limit applies when top is 1, or when
                    // bBase is set and stdlayer is 1. Every other case uses fMaxOtherCrack.
                    if (top == 1 || TGsGlobal.WStates.WorkDrawCtrl.bBase && TGsGlobal.WStates.DrawWindow.stdlayer == 1)
                    {
                        fMDCrackDist = TGsGlobal.WStates.WorkDrawCtrl.fMaxProofCrack;
                    }
                    else
                        fMDCrackDist = TGsGlobal.WStates.WorkDrawCtrl.fMaxOtherCrack;
                    float fBeamBottomMDMaxCrack;
                    // When chBeamBottomCrackForOther is 1, the bottom check always uses
                    // fMaxOtherCrack and ignores the proof-limit choice above.
                    if (TGsGlobal.WStates.ShowParameter.chBeamBottomCrackForOther == 1)
                    {
                        fBeamBottomMDMaxCrack = TGsGlobal.WStates.WorkDrawCtrl.fMaxOtherCrack;
                    }
                    else
                        fBeamBottomMDMaxCrack = fMDCrackDist;
                    // A crack up to 0.02 over the limit is rounded down to the limit and passes.
                    // With a limit of 0.3, 0.315 becomes 0.3, while 0.33 stays and is flagged.
                    if (crack > fBeamBottomMDMaxCrack && crack <= fBeamBottomMDMaxCrack + 0.02f)
                    {
                        crack = fBeamBottomMDMaxCrack;
                    }
                    if (crack > fBeamBottomMDMaxCrack)
                    {
                        // chao is raised to 3 only from 0 or 12. Any other existing value is left
                        // as it is.
                        if (chao == 0 || chao == 12)
                            chao = 3;
                    }
                    if (flex > 0.01)
                    {
                        float a2ospoa;
                        // nm recovers roughly the Cell[4] integer. The limit divisor is chosen by
                        // its range: under 7000 gives nm/200 (6000 → 30), 7000 to 9000 gives
                        // nm/250 (8000 → 32), and above 9000 gives nm/300 (12000 → 40).
                        int nm = (int)(fFlexuralSteelStress * 1000);
                        if (nm < 7000)
                        {
                            a2ospoa = (float)nm / 200.0f;
                        }
                        else if (nm <= 9000)
                        {
                            a2ospoa = (float)nm / 250.0f;
                        }
                        else
                        {
                            a2ospoa = (float)nm / 300.0f;
                        }
                        if (flex > a2ospoa)
                        {
                            if (chao == 0 || chao == 12)
                                chao = 3;
                        }
                    }
                    // ModWD is set whenever the tensile-stress test passed. The return ensures the
                    // "P" path below never runs for other beams.
                    TGsGlobal.WStates.Prj.ModWD = true;
                    return;
                }
                return;
            }
            // For "P" beams the reinforcement cell is chosen by whichever moment is larger in
            // magnitude: Cell[24] for the first, Cell[27] otherwise, which includes ties.
            if ((float)Math.Abs(MaxMoment) > (float)Math.Abs(MaxMoment1))
            {
                if (GBBeam.Cell[24] != null)
                {
                    GBBeam.Cell[24].SizeToStates();
                    switch (GBBeam.Cell[24].GetCellType())
                    {
                        case (int)CellType.STEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.Steel.diameter;
                            f = 0.25f * pi * TGsGlobal.WStates.Parameter.Steel.number * uchPhi * uchPhi * 0.000001f;// m^2
                            g = pi * TGsGlobal.WStates.Parameter.Steel.number * uchPhi * 0.001f;
                            uchLayer11 = TGsGlobal.WStates.Parameter.Steel.type;
                            break;
                        case (int)CellType.TWOROW_STEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            uchLayer11 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * uchPhi1 * uchPhi1) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * uchPhi + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * uchPhi1) * 0.001f;
                            break;
                        case (int)CellType.PLUSTWOROW:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            uchPhi2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * uchPhi1 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * uchPhi2 * uchPhi2) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * uchPhi2) * 0.001f;
                            break;
                        case (int)CellType.PLUSTHREEROW:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            uchPhi2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            uchPhi3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * uchPhi1 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * uchPhi2 * uchPhi2 + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * uchPhi3 * uchPhi3) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * uchPhi2 + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * uchPhi3) * 0.001f;
                            break;
                        case (int)CellType.PLUSSTEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusSteel.number2 * uchPhi1 * uchPhi1) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusSteel.number2 * uchPhi1) * 0.001f;
                            break;

                    }
                }
            }
            else
            {
                if (GBBeam.Cell[27] != null)
                {
                    GBBeam.Cell[27].SizeToStates();
                    // The case order differs from the Cell[24] switch, but each case computes the
                    // same area and perimeter sums.
                    switch (GBBeam.Cell[27].GetCellType())
                    {
                        case (int)CellType.STEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.Steel.diameter;
                            uchLayer11 = TGsGlobal.WStates.Parameter.Steel.type;
                            f = 0.25f * pi * TGsGlobal.WStates.Parameter.Steel.number * uchPhi * uchPhi * 0.000001f;// m^2
                            g = pi * TGsGlobal.WStates.Parameter.Steel.number * uchPhi * 0.001f;
                            break;
                        case (int)CellType.TWOROW_STEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            uchLayer11 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * uchPhi1 * uchPhi1) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 * uchPhi + TGsGlobal.WStates.Parameter.TwoRowSteel.number2 * uchPhi1) * 0.001f;
                            break;
                        case (int)CellType.PLUSTHREEROW:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            uchPhi2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            uchPhi3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * uchPhi1 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * uchPhi2 * uchPhi2 + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * uchPhi3 * uchPhi3) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusThreeRow.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusThreeRow.number2 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3 * uchPhi2 + TGsGlobal.WStates.Parameter.PlusThreeRow.number4 * uchPhi3) * 0.001f;
                            break;
                        case (int)CellType.PLUSTWOROW:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            uchPhi2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * uchPhi1 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * uchPhi2 * uchPhi2) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusTwoRow.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusTwoRow.number2 * uchPhi1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number3 * uchPhi2) * 0.001f;
                            break;
                        case (int)CellType.PLUSSTEEL:
                            uchPhi = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                            uchPhi1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                            uchLayer11 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                            f = 0.25f * pi * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * uchPhi * uchPhi + TGsGlobal.WStates.Parameter.PlusSteel.number2 * uchPhi1 * uchPhi1) * 0.000001f;
                            g = pi * (TGsGlobal.WStates.Parameter.PlusSteel.number1 * uchPhi + TGsGlobal.WStates.Parameter.PlusSteel.number2 * uchPhi1) * 0.001f;
                            break;

                    }
                }
            }
            // These guards repeat the ones above: no matching reinforcement, or no integer cell,
            // ends the check.
            if (f <= 0.0f)
                return;
            h = 4 * f / g;// unit:m
            if (GBBeam.Cell[4] != null && GBBeam.Cell[4].GetCellType() == CellType.UC_INTEGER)
            {
                GBBeam.Cell[4].SizeToStates();
                fFlexuralSteelStress = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
            }
            else
            {
                return;
            }
            // The threshold here is half of the one used on the other path. Integers from 500 to
            // 999 pass here but would be rejected there.
            if (fFlexuralSteelStress < 0.5f)
                return;
            // CompMDXBL takes the same arguments as CompMD and fills the same three outputs for
            // this path.
            TGsGlobal.WStates.GraphGroup.CompMDXBL(ref fTensileStress, ref fStrain, ref fCompressedSlabDepth, d, fSectionWidth, fSectionHeight, fFlexuralSteelStress, MaxMoment, MaxMoment1,LoadHead);
            // All four conditions must hold. Otherwise nothing beyond the initial reset changes,
            // and ModWD is not set.
            if (f > 0.0001f && fStrain > 0.1f && fCompressedSlabDepth > 0.1f && fTensileStress > 0.0)
            {
                float fMaxM;
                // The larger moment magnitude is divided by 1.35. For moments -270 and 200, fMaxM
                // = 270 / 1.35 = 200.
                if ((float)Math.Abs(MaxMoment) > (float)Math.Abs(MaxMoment1))
                    fMaxM = (float)Math.Abs(MaxMoment) / 1.35f;
                else
                    fMaxM = (float)Math.Abs(MaxMoment1) / 1.35f;
                // Unlike the other path, this call passes the reduced moment fMaxM as the first
                // argument instead of the compressed depth.
                crack = 1000 * TGsGlobal.WStates.GraphGroup.Crack(fMaxM, a, b, c, e, f, g, h, fSectionWidth, fSectionHeight);
                flex = 1000 * TGsGlobal.WStates.GraphGroup.Flex(fTensileStress, fStrain, fCompressedSlabDepth, d, b, c, e, f, fSectionWidth, fSectionHeight, m_fFlangeArea);
                flex -= m_fArcLen;
                // Only the top/proof selection applies here. The bottom-crack override used on the
                // other path is not consulted.
                float fMDCrackDist;
                if (top == 1 || TGsGlobal.WStates.WorkDrawCtrl.bBase && TGsGlobal.WStates.DrawWindow.stdlayer == 1)
                {
                    fMDCrackDist = TGsGlobal.WStates.WorkDrawCtrl.fMaxProofCrack;
                }
                else
                    fMDCrackDist = TGsGlobal.WStates.WorkDrawCtrl.fMaxOtherCrack;
                // The same 0.02 tolerance applies: a crack within 0.02 above the limit is set to
                // the limit.
                if (crack > fMDCrackDist && crack <= fMDCrackDist + 0.02f)
                {
                    crack = fMDCrackDist;
                }
                // The result is stored on the side whose moment was larger, with ties going to
                // crackr. The other side keeps the zero from the reset.
                if ((float)Math.Abs(MaxMoment) > (float)Math.Abs(MaxMoment1))
                {
                    crackl = crack;
                }
                else
                {
                    crackr = crack;
                }
                if (crack > fMDCrackDist)
                {
                    if (chao == 0 || chao == 12)
                        chao = 3;
                }
                // crack is cleared after the check, so for "P" beams the width is kept only in
                // crackl or crackr.
                crack = 0;
                if (flex > 0.01)
                {
                    float a2ospoa;
                    int nm = (int)(fFlexuralSteelStress * 1000);
                    // These divisors are half those of the other path, so the allowed deflection
                    // doubles: nm = 6000 gives 60 here instead of 30.
                    if (nm < 7000)
                    {
                        a2ospoa = (float)nm / 100.0f;
                    }
                    else if (nm <= 9000)
                    {
                        a2ospoa = (float)nm / 125.0f;
                    }
                    else
                    {
                        a2ospoa = (float)nm / 150.0f;
                    }
                    if (flex > a2ospoa)
                    {
                        if (chao == 0 || chao == 12)
                            chao = 3;
                    }
                }
                // ModWD is set only when the full calculation above ran.
                TGsGlobal.WStates.Prj.ModWD = true;
            }
        }
    }
    #endregion
}
