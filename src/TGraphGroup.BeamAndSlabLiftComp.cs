/*
 * Writes a plain-text lifting calculation report to a StreamWriter for precast beams and for
 * precast slab bottoms picked from a list of Revit elements. For each matching FamilyInstance, the
 * code prints its size and computes self-weight from Revit's computed volume times the concrete
 * unit weight. That weight is multiplied by the dynamic factor to give the total lifting load, and
 * the load per lifting point is checked against a per-hanger capacity. When sizes are known and at
 * least one cantilever or span length is configured, the code then computes support and midspan
 * moments under a uniform load. It compares the resulting concrete tensile stress with 0.7 times
 * the characteristic tensile strength, and the slab version adds a resisting-moment check that
 * includes reinforcement. Every setting comes from static TEleLiftComp fields shared by both
 * methods, so the same lengths apply to every element in a run.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;

namespace PrivoNia
{

    public partial class TGraphGroup : TGraph
    {
        // 输出吊装荷载计算书
        public void OutBeamLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // These dimensions are declared outside the loop, so an element whose size lookup
            // fails keeps the previous element's width, height and length and skips the stress checks.
            float fDefalatLen = 0;
            // GetPreBeamSize fills width, height and length through ref parameters; they are only
            // used after the bSizeOk guard below, as the divisor for the line load and in the
            // section modulus.
            float width = fDefalatLen, height = fDefalatLen, length = fDefalatLen;

            // Each accepted element writes one section opened by a dashed line; elements rejected
            // by the type or family-name filter write nothing.
            foreach (Element e in eList)
            {
                // The exact runtime type is compared, so only elements whose type is
                // FamilyInstance itself pass, not subclasses of it.
                if (e.GetType() != typeof(FamilyInstance))
                {
                    continue;
                }
                FamilyInstance fi = (FamilyInstance)e;

                // Beams are selected by family name: it must contain 预制梁, and names containing
                // 预制梁墙 are excluded explicitly because that string also contains 预制梁.
                if (fi.Symbol.Family.Name.Contains("预制梁") == false || fi.Symbol.Family.Name.Contains("预制梁墙") == true)
                {
                    continue;
                }

                pstreamWriter.WriteLine("--------------------------------------------------------------------\n");

                string sContent = String.Format("  预制梁={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", fi.Symbol.Name, TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                pstreamWriter.WriteLine(sContent);

                //梁构件尺寸输出
                bool bSizeOk = TGsGlobal.States.GraphGroup.GetPreBeamSize(e, ref width, ref height, ref length);
                // When the size lookup fails only the dimensions line is omitted; load and hanger
                // checks still run, and the stress part is skipped further down.
                if (bSizeOk == true)
                {
                    sContent = String.Format("  梁长={0}mm,梁宽={1}mm,梁高={2}mm\n", TGsGlobal.mTomm(length), TGsGlobal.mTomm(width), TGsGlobal.mTomm(height));
                    pstreamWriter.WriteLine(sContent);
                }

                pstreamWriter.WriteLine("1)吊装荷载计算:\n");

                // If the computed-volume parameter is missing, volume and mass stay 0, no volume
                // line is written, and the total load below comes out as 0.
                Autodesk.Revit.DB.Parameter paraV = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                float fPreVolume = 0.0f, fPreMass = 0.0f;
                if (paraV != null)
                {
                    fPreVolume = (float)UnitUtils.Convert(paraV.AsDouble(), DisplayUnitType.CalculatedValueInternalUnit, DisplayUnitType.CalculatedValueDisplayUnit);
                    fPreMass = fPreVolume * TEleLiftComp.m_fConcreteRou;
                    sContent = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", fPreVolume, fPreMass);
                    pstreamWriter.WriteLine(sContent);
                }

                float fAllLiftForce = 0.0f;
                // Total lifting load is self-weight times the dynamic factor; e.g. 1.2 m3 at 25
                // kN/m3 gives 30 kN, and a factor of 1.5 gives 45 kN.
                fAllLiftForce = fPreMass * TEleLiftComp.m_fCeof;
                sContent = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", fAllLiftForce);
                pstreamWriter.WriteLine(sContent);

                pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                // The load is shared equally by the hanger count from GetLiftHangerNum, e.g. 45 kN
                // over 4 hangers is 11.25 kN each. The division is float by int, so a count of 0
                // gives infinity (or NaN with zero load), the <= test is false and the failing
                // line is written.
                int hangerNum = GetLiftHangerNum(e);
                float fLiftHangerForceOne = fAllLiftForce / hangerNum;
                if (fLiftHangerForceOne <= TEleLiftComp.m_fBearingForAHange)
                {
                    // The hanger count is passed twice because it fills both the count and the
                    // divisor shown in the printed formula.
                    sContent = String.Format("  用于计算的吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", hangerNum, hangerNum, fLiftHangerForceOne, TEleLiftComp.m_fBearingForAHange);
                }
                else
                {
                    sContent = String.Format("  用于计算的吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", hangerNum, hangerNum, fLiftHangerForceOne, TEleLiftComp.m_fBearingForAHange);
                }

                pstreamWriter.WriteLine(sContent);


                //只配置内力不验算时直接返回
                if (bSizeOk == false || (TEleLiftComp.m_fXBLLeftLength <= 0.01f && TEleLiftComp.m_fXBLRightLength <= 0.01f && TEleLiftComp.m_fLength1 <= 0.01f && TEleLiftComp.m_fLength2 <= 0.01f))
                {
                    // Stress checks need real dimensions and at least one length. Lengths of 0.01
                    // or less count as absent throughout, so with all four absent, or sizes
                    // unknown, the element ends after the hanger check.
                    continue;
                }

                //开始验算

                pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");

                //需要验算的最大弯矩
                float fXBLLeftMoment, fBOverageMoment, fAllMoment;
                // fXBLLeftMoment collects the largest support moment (either cantilever or the
                // middle support) and fBOverageMoment the governing midspan moment. Both start at
                // 0, so a negative midspan result never replaces 0 and is then skipped by the
                // 0.001 threshold below.
                fXBLLeftMoment = fBOverageMoment = fAllMoment = 0.0f;

                // The total load is spread evenly along the beam as a line load; e.g. 45 kN over a
                // 6 m length gives q = 7.5 kN/m.
                float fGuiLiXMSLoad = fAllLiftForce / length;
                sContent = String.Format("  梁上线荷载q=吊装总荷载/梁长={0:F3}kN/m", fGuiLiXMSLoad);
                pstreamWriter.WriteLine(sContent);

                float fLeftMomentOne, fRightMomentOne;
                fLeftMomentOne = fRightMomentOne = 0.0f;

                // Cantilever moment at a lifting point is q·a²/2 for an overhang a; with q = 7.5
                // and a = 1 this is 3.75 kN.m.
                if (TEleLiftComp.m_fXBLLeftLength > 0.01f)
                {
                    fLeftMomentOne = 0.5f * fGuiLiXMSLoad * TEleLiftComp.m_fXBLLeftLength * TEleLiftComp.m_fXBLLeftLength;
                    if (fXBLLeftMoment < fLeftMomentOne)
                    {
                        fXBLLeftMoment = fLeftMomentOne;
                    }
                    sContent = String.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fXBLLeftLength, TEleLiftComp.m_fXBLLeftLength, fLeftMomentOne);
                    pstreamWriter.WriteLine(sContent);
                }


                // The right cantilever uses the same formula and competes with the left one for
                // the support maximum.
                if (TEleLiftComp.m_fXBLRightLength > 0.01f)
                {
                    fRightMomentOne = 0.5f * fGuiLiXMSLoad * TEleLiftComp.m_fXBLRightLength * TEleLiftComp.m_fXBLRightLength;
                    if (fXBLLeftMoment < fRightMomentOne)
                    {
                        fXBLLeftMoment = fRightMomentOne;
                    }
                    sContent = String.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fXBLRightLength, TEleLiftComp.m_fXBLRightLength, fRightMomentOne);
                    pstreamWriter.WriteLine(sContent);
                }

                float fMiddleMemberMoment = 0.0f;
                // With two spans, the middle support moment is q·l²/12 of the longer span. Each
                // span's midspan moment is q·l²/8 minus the average of its two end moments, and
                // the larger of the two is kept.
                if (TEleLiftComp.m_fLength1 > 0.01f && TEleLiftComp.m_fLength2 > 0.01f)
                {

                    if (TEleLiftComp.m_fLength1 > TEleLiftComp.m_fLength2)
                    {
                        fMiddleMemberMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 12.0f;
                        sContent = String.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fMiddleMemberMoment);
                    }
                    else
                    {
                        fMiddleMemberMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 12.0f;
                        sContent = String.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fMiddleMemberMoment);
                    }
                    if (fXBLLeftMoment < fMiddleMemberMoment)
                    {
                        fXBLLeftMoment = fMiddleMemberMoment;
                    }
                    pstreamWriter.WriteLine(sContent);


                    // Example: q = 5, l1 = 4, l2 = 3, left cantilever moment 2.5, no right
                    // cantilever. The middle moment is 5·16/12 ≈ 6.667, span 1 is 10 − (2.5 +
                    // 6.667)/2 ≈ 5.417, and span 2 is 5.625 − 3.333 ≈ 2.292, so span 1 governs.
                    fAllMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8.0f - (fLeftMomentOne + fMiddleMemberMoment) / 2.0f;
                    float fAllMoment2 = fGuiLiXMSLoad * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8.0f - (fRightMomentOne + fMiddleMemberMoment) / 2.0f;

                    // On a tie the second span's value and formula are used.
                    if (fAllMoment > fAllMoment2)
                    {
                        if (fBOverageMoment < fAllMoment)
                        {
                            fBOverageMoment = fAllMoment;
                        }
                        sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fLeftMomentOne, fMiddleMemberMoment, fAllMoment);
                    }
                    else
                    {
                        if (fBOverageMoment < fAllMoment2)
                        {
                            fBOverageMoment = fAllMoment2;
                        }
                        sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fRightMomentOne, fMiddleMemberMoment, fAllMoment2);
                    }
                    pstreamWriter.WriteLine(sContent);
                }
                else if (TEleLiftComp.m_fLength1 > 0.01f)
                {
                    // A single span between lifting points is taken as simply supported and
                    // relieved by both cantilever moments: q·l²/8 − (left + right)/2.
                    fAllMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8.0f - (fLeftMomentOne + fRightMomentOne) / 2.0f;
                    if (fBOverageMoment < fAllMoment)
                    {
                        fBOverageMoment = fAllMoment;
                    }
                    sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fLeftMomentOne, fRightMomentOne, fAllMoment);
                    pstreamWriter.WriteLine(sContent);
                }
                else if (TEleLiftComp.m_fLength2 > 0.01f)
                {
                    // Reached only when the first length is absent, so the same single-span
                    // formula is applied to the second length.
                    fAllMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8.0f - (fRightMomentOne + fLeftMomentOne) / 2.0f;
                    if (fBOverageMoment < fAllMoment)
                    {
                        fBOverageMoment = fAllMoment;
                    }
                    sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fLeftMomentOne, fRightMomentOne, fAllMoment);
                    pstreamWriter.WriteLine(sContent);
                }


                // Stresses are checked only when some moment exceeds 0.001; the allowed tensile
                // stress is 0.7 times what GetFtk returns for the configured concrete grade.
                if (fXBLLeftMoment > 0.001f || fBOverageMoment > 0.001f)
                {
                    float fPermitParResult = 0.7f * GetFtk(TEleLiftComp.m_chConcrete);
                    sContent = String.Format("  预制构件混凝土等级={0},0.7*混凝土抗拉强度标准值={1:F3}N/mm2", TEleLiftComp.m_chConcrete, fPermitParResult);
                    pstreamWriter.WriteLine(sContent);

                    if (fXBLLeftMoment > 0.001f)
                    {
                        // Bending stress is M divided by the section modulus b·h²/6, and the 0.001
                        // factor turns kN/m² into N/mm² for dimensions in metres; e.g. M = 2.5, b
                        // = 0.2, h = 0.5 gives 6·2.5/0.2/0.5/0.5·0.001 = 0.3 N/mm².
                        float fActualFb = 6.0f * fXBLLeftMoment / width / height / height * 0.001f;
                        if (fActualFb <= fPermitParResult)
                        {
                            sContent = String.Format("  吊点应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}<={5:F3}N/mm2,满足要求", fXBLLeftMoment, width, height, height, fActualFb, fPermitParResult);
                        }
                        else
                        {
                            sContent = String.Format("  吊点应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}>{5:F3}N/mm2,不满足要求★★★", fXBLLeftMoment, width, height, height, fActualFb, fPermitParResult);
                        }
                        pstreamWriter.WriteLine(sContent);
                    }

                    if (fBOverageMoment > 0.001f)
                    {
                        // The midspan check uses the same section modulus with the governing
                        // midspan moment.
                        float fActualFj = 6.0f * fBOverageMoment / width / height / height * 0.001f;

                        if (fActualFj <= fPermitParResult)
                        {
                            sContent = String.Format("  跨中应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}<={5:F3}N/mm2,满足要求", fBOverageMoment, width, height, height, fActualFj, fPermitParResult);
                        }
                        else
                        {
                            sContent = String.Format("  跨中应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}>{5:F3}N/mm2,不满足要求★★★", fBOverageMoment, width, height, height, fActualFj, fPermitParResult);
                        }
                        pstreamWriter.WriteLine(sContent);
                    }
                }
            }
        }

        // 输出吊装荷载计算书
        public void OutSlabLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // GetPreSlabSize fills these by ref. Like the beam dimensions, they persist across
            // iterations, and height serves as the slab thickness in every later formula.
            float fDefalatLen = 0;
            float width = fDefalatLen, length = fDefalatLen, height = fDefalatLen, crust = fDefalatLen;

            foreach (Element e in eList)
            {
                if (e.GetType() != typeof(FamilyInstance))
                {
                    continue;
                }
                FamilyInstance fi = (FamilyInstance)e;
                // Only families whose name contains 叠合底板 are processed; no exclusion is applied
                // here.
                if (fi.Symbol.Family.Name.Contains("叠合底板") == false)
                {
                    continue;
                }

                pstreamWriter.WriteLine("--------------------------------------------------------------------\n");

                string sContent = String.Format("  叠合底板={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", fi.Symbol.Name, TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                pstreamWriter.WriteLine(sContent);

                //板构件尺寸输出
                bool bSizeOk = TGsGlobal.States.GraphGroup.GetPreSlabSize(e, ref width, ref length, ref height, ref crust);
                // Printed as length, width and thickness, while the ref arguments to
                // GetPreSlabSize are ordered width, length, height, crust.
                if (bSizeOk == true)
                {
                    sContent = String.Format("  板长={0}mm,板宽={1}mm,板厚={2}mm\n", TGsGlobal.mTomm(length), TGsGlobal.mTomm(width), TGsGlobal.mTomm(height));
                    pstreamWriter.WriteLine(sContent);
                }

                pstreamWriter.WriteLine("1)吊装荷载计算:\n");


                // Self-weight and total load follow the same volume-based steps as the beam
                // method, with the same zero result when the parameter is missing.
                Autodesk.Revit.DB.Parameter paraV = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                float fPreVolume = 0.0f, fPreMass = 0.0f;
                if (paraV != null)
                {
                    fPreVolume = (float)UnitUtils.Convert(paraV.AsDouble(), DisplayUnitType.CalculatedValueInternalUnit, DisplayUnitType.CalculatedValueDisplayUnit);
                    fPreMass = fPreVolume * TEleLiftComp.m_fConcreteRou;
                    sContent = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", fPreVolume, fPreMass);
                    pstreamWriter.WriteLine(sContent);
                }

                float fAllLiftForce = 0.0f;
                fAllLiftForce = fPreMass * TEleLiftComp.m_fCeof;
                sContent = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", fAllLiftForce);
                pstreamWriter.WriteLine(sContent);

                pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                // Same equal sharing among hangers as for beams, including the zero-count
                // behaviour; only the printed label differs.
                int hangerNum = GetLiftHangerNum(e);
                float fLiftHangerForceOne = fAllLiftForce / hangerNum;
                if (fLiftHangerForceOne <= TEleLiftComp.m_fBearingForAHange)
                {
                    sContent = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", hangerNum, hangerNum, fLiftHangerForceOne, TEleLiftComp.m_fBearingForAHange);
                }
                else
                {
                    sContent = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", hangerNum, hangerNum, fLiftHangerForceOne, TEleLiftComp.m_fBearingForAHange);
                }
                pstreamWriter.WriteLine(sContent);



                //只配置内力不验算时直接返回
                if (bSizeOk == false || (TEleLiftComp.m_fXBLLeftLength <= 0.01f && TEleLiftComp.m_fXBLRightLength <= 0.01f && TEleLiftComp.m_fLength1 <= 0.01f && TEleLiftComp.m_fLength2 <= 0.01f))
                {
                    // Same guard as for beams: unknown sizes or no configured lengths end the
                    // element after the hanger check.
                    continue;
                }

                //开始验算

                pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");

                //需要验算的最大弯矩
                float fXBLLeftMoment, fBOverageMoment, fAllMoment;
                fXBLLeftMoment = fBOverageMoment = fAllMoment = 0.0f;

                // The load is divided by plan area, so q is a pressure used as the line load on a
                // 1 m wide strip, and every moment below is per metre of width; e.g. 45 kN over
                // 2.4 m × 6 m = 14.4 m² gives q = 3.125.
                float fAllSlabLen = width * length;
                float fGuiLiXMSLoad = fAllLiftForce / fAllSlabLen;
                sContent = String.Format("  1米宽板简支梁上线荷载q=吊装总荷载/面积={0:F3}/{1:F3}={2:F3}kN/m", fAllLiftForce, fAllSlabLen, fGuiLiXMSLoad);
                pstreamWriter.WriteLine(sContent);

                float fLeftMomentOne, fRightMomentOne;
                fLeftMomentOne = fRightMomentOne = 0.0f;

                // Cantilever, middle-support and midspan moments follow exactly the beam formulas,
                // applied to the strip load.
                if (TEleLiftComp.m_fXBLLeftLength > 0.01f)
                {
                    fLeftMomentOne = 0.5f * fGuiLiXMSLoad * TEleLiftComp.m_fXBLLeftLength * TEleLiftComp.m_fXBLLeftLength;
                    if (fXBLLeftMoment < fLeftMomentOne)
                    {
                        fXBLLeftMoment = fLeftMomentOne;
                    }
                    sContent = String.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fXBLLeftLength, TEleLiftComp.m_fXBLLeftLength, fLeftMomentOne);
                    pstreamWriter.WriteLine(sContent);
                }


                if (TEleLiftComp.m_fXBLRightLength > 0.01f)
                {
                    fRightMomentOne = 0.5f * fGuiLiXMSLoad * TEleLiftComp.m_fXBLRightLength * TEleLiftComp.m_fXBLRightLength;
                    if (fXBLLeftMoment < fRightMomentOne)
                    {
                        fXBLLeftMoment = fRightMomentOne;
                    }
                    sContent = String.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fXBLRightLength, TEleLiftComp.m_fXBLRightLength, fRightMomentOne);
                    pstreamWriter.WriteLine(sContent);
                }

                float fMiddleMemberMoment = 0.0f;
                // As for beams, the middle support takes q·l²/12 of the longer span, and each span
                // subtracts the average of its end moments from q·l²/8.
                if (TEleLiftComp.m_fLength1 > 0.01f && TEleLiftComp.m_fLength2 > 0.01f)
                {

                    if (TEleLiftComp.m_fLength1 > TEleLiftComp.m_fLength2)
                    {
                        fMiddleMemberMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 12.0f;
                        sContent = String.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fMiddleMemberMoment);
                    }
                    else
                    {
                        fMiddleMemberMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 12.0f;
                        sContent = String.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fMiddleMemberMoment);
                    }
                    if (fXBLLeftMoment < fMiddleMemberMoment)
                    {
                        fXBLLeftMoment = fMiddleMemberMoment;
                    }
                    pstreamWriter.WriteLine(sContent);

                    fAllMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8.0f - (fLeftMomentOne + fMiddleMemberMoment) / 2.0f;
                    float fAllMoment2 = fGuiLiXMSLoad * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8.0f - (fRightMomentOne + fMiddleMemberMoment) / 2.0f;

                    if (fAllMoment > fAllMoment2)
                    {
                        if (fBOverageMoment < fAllMoment)
                        {
                            fBOverageMoment = fAllMoment;
                        }
                        sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fLeftMomentOne, fMiddleMemberMoment, fAllMoment);
                    }
                    else
                    {
                        if (fBOverageMoment < fAllMoment2)
                        {
                            fBOverageMoment = fAllMoment2;
                        }
                        sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fRightMomentOne, fMiddleMemberMoment, fAllMoment2);
                    }
                    pstreamWriter.WriteLine(sContent);
                }
                else if (TEleLiftComp.m_fLength1 > 0.01f)
                {
                    fAllMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8.0f - (fLeftMomentOne + fRightMomentOne) / 2.0f;
                    if (fBOverageMoment < fAllMoment)
                    {
                        fBOverageMoment = fAllMoment;
                    }
                    sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fLeftMomentOne, fRightMomentOne, fAllMoment);
                    pstreamWriter.WriteLine(sContent);
                }
                else if (TEleLiftComp.m_fLength2 > 0.01f)
                {
                    fAllMoment = fGuiLiXMSLoad * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8.0f - (fRightMomentOne + fLeftMomentOne) / 2.0f;
                    if (fBOverageMoment < fAllMoment)
                    {
                        fBOverageMoment = fAllMoment;
                    }
                    sContent = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fGuiLiXMSLoad, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fLeftMomentOne, fRightMomentOne, fAllMoment);
                    pstreamWriter.WriteLine(sContent);
                }



                if (fXBLLeftMoment > 0.001f || fBOverageMoment > 0.001f)
                {
                    //需要验算时才有必要读配筋等信息	

                    sbyte dSteelSymbol;
                    sbyte dSteelDiameter;
                    short dSpaceBetween;
                    float fProCenterHig;
                    // Reinforcement grade, bar diameter, spacing and the position value
                    // fProCenterHig are read here, so slabs that reach no check never query them.
                    GetPrecastSlabSteel(e, out dSteelSymbol, out dSteelDiameter, out dSpaceBetween, out fProCenterHig);

                    float fPermitParResult = 0.7f * GetFtk(TEleLiftComp.m_chConcrete);
                    // The steel limit is 0.7 times what GetFyk returns for the bar grade,
                    // mirroring the 0.7 reduction on concrete.
                    float fSteelPermitParResult = 0.7f * GetFyk(dSteelSymbol);

                    sContent = String.Format("  预制构件混凝土等级={0},0.7*混凝土抗拉强度标准值={1:F3}N/mm2", TEleLiftComp.m_chConcrete, fPermitParResult);
                    pstreamWriter.WriteLine(sContent);
                    // The printed bar distance is height + fProCenterHig, passed through
                    // TGsGlobal.mTomm.
                    sContent = String.Format("  钢筋等级={0},直径={1},间距={2},0.7*钢筋抗拉强度标准值={3:F1}N/mm2,钢筋离板底距离={4}mm", GetSteelName(dSteelSymbol), dSteelDiameter, dSpaceBetween, fSteelPermitParResult, TGsGlobal.mTomm(height + fProCenterHig));
                    pstreamWriter.WriteLine(sContent);

                    if (fXBLLeftMoment > 0.001f)
                    {
                        // Strip stress drops the width because the strip is 1 m wide:
                        // 6·M/h²·0.001; e.g. M = 1.2 and h = 0.06 give 2 N/mm².
                        float fActualFb = 6.0f * fXBLLeftMoment / height / height * 0.001f;

                        if (fActualFb <= fPermitParResult)
                        {
                            sContent = String.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", fXBLLeftMoment, height, height, fActualFb, fPermitParResult);
                        }
                        else
                        {
                            // Exceeding the concrete limit is reported as cracking without the ★★★
                            // mark; the pass or fail verdict for the support comes from the
                            // resisting-moment check that follows.
                            sContent = String.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝", fXBLLeftMoment, height, height, fActualFb, fPermitParResult);
                        }
                        pstreamWriter.WriteLine(sContent);

                        // Concrete resisting moment inverts the stress formula: allowed stress ×
                        // h²/6 × 1000; e.g. 1.4 × 0.06²/6 × 1000 = 0.84 kN.m per metre.
                        float fActualLeftMastMo = fPermitParResult * height * height / 6.0f * 1000.0f;
                        // Steel resisting moment is bar area per metre (π·d²/4 × 1000/spacing) ×
                        // allowed steel stress × lever arm × 0.001, with the support lever arm
                        // |height − |fProCenterHig||. Example: d = 8, spacing 200, steel limit
                        // 280, lever 0.04 gives 251.3 × 280 × 0.04 × 0.001 ≈ 2.815 kN.m.
                        float fActualLeftMastMoOne = (float)(0.25 * dSteelDiameter * dSteelDiameter * Math.PI * 1000.0 / dSpaceBetween * fSteelPermitParResult * Math.Abs(height - Math.Abs(fProCenterHig)) * 0.001);
                        // The support passes when its moment is no more than the sum of the
                        // concrete and steel resistances; only this check carries the ★★★ mark on
                        // failure.
                        if (fXBLLeftMoment <= fActualLeftMastMo + fActualLeftMastMoOne)
                        {
                            sContent = String.Format("  吊点弯矩={0:F3}<=混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,满足要求", fXBLLeftMoment, fActualLeftMastMo, fActualLeftMastMoOne, fActualLeftMastMo + fActualLeftMastMoOne);
                        }
                        else
                        {
                            sContent = String.Format("  吊点弯矩={0:F3}>混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,不满足要求★★★", fXBLLeftMoment, fActualLeftMastMo, fActualLeftMastMoOne, fActualLeftMastMo + fActualLeftMastMoOne);
                        }
                        pstreamWriter.WriteLine(sContent);
                    }

                    if (fBOverageMoment > 0.001f)
                    {
                        // Midspan stress uses the same per-metre formula with the governing
                        // midspan moment and is likewise reported as cracking when over the limit.
                        float fActualFj = 6.0f * fBOverageMoment / height / height * 0.001f;
                        if (fActualFj <= fPermitParResult)
                        {
                            sContent = String.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", fBOverageMoment, height, height, fActualFj, fPermitParResult);
                        }
                        else
                        {
                            sContent = String.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝", fBOverageMoment, height, height, fActualFj, fPermitParResult);
                        }
                        pstreamWriter.WriteLine(sContent);

                        float fActualLeftMastMo = fPermitParResult * height * height / 6.0f * 1000.0f;
                        // At midspan the lever arm is |fProCenterHig| alone instead of height
                        // minus it; the bar area and steel limit match the support check.
                        float fActualLeftMastMoOne = (float)(0.25 * dSteelDiameter * dSteelDiameter * Math.PI * 1000.0 / dSpaceBetween * fSteelPermitParResult * Math.Abs(fProCenterHig) * 0.001);

                        // As at the support, the midspan verdict compares its moment with the
                        // combined concrete and steel resistance.
                        if (fBOverageMoment <= fActualLeftMastMo + fActualLeftMastMoOne)
                        {
                            sContent = String.Format("  跨中弯矩={0:F3}<=混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,满足要求", fBOverageMoment, fActualLeftMastMo, fActualLeftMastMoOne, fActualLeftMastMo + fActualLeftMastMoOne);
                        }
                        else
                        {
                            sContent = String.Format("  跨中弯矩={0:F3}>混凝土抵抗弯矩+钢筋抵抗弯矩={1:F3}+{2:F3}={3:F3}kN.m,不满足要求★★★", fBOverageMoment, fActualLeftMastMo, fActualLeftMastMoOne, fActualLeftMastMo + fActualLeftMastMoOne);
                        }
                        pstreamWriter.WriteLine(sContent);
                    }
                }
            }
        }
    }
}
