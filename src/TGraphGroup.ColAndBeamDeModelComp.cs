/*
 * Writes a plain-text demoulding check for precast columns and beams to a caller-supplied
 * StreamWriter, one block per matching FamilyInstance in the list. For each element it reads
 * dimensions from GetPreColSize or GetPreBeamSize, takes self-weight from the Revit computed
 * volume and suction from height times length, and settles on a governing load. That load is
 * divided over the GetHangerNum lifting points. When any TEleDeModelComp support length is set, it
 * also derives cantilever, middle-support and span moments and compares their flexural stress with
 * GetFtk. All coefficients are static fields read afresh for each element, so they must be set
 * before either method is called. GetYZGJName returns an element's display name and falls back to
 * its type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Writes the demoulding check report for precast columns and beams. The per-element steps are
    /// the same for both, and only the family-name filter and labels differ.
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Demoulding check for precast columns. Only elements whose family name contains "预制柱" are
        /// reported. All coefficients and support lengths come from the shared TEleDeModelComp
        /// settings, so every column in one call uses the same values.
        /// </summary>
        public void OutColDeModelComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // Declared outside the loop and passed by ref to GetPreColSize. If that call returns
            // false, the element is skipped.
            float fHeight = 0, fSize = 0, fLength = 0;
            // sLine is rebuilt for every report line. Each format string ends in \n and WriteLine
            // adds another newline, so most report lines are followed by a blank line.
            string sLine;

            // Elements that are not exact FamilyInstance objects, or whose family name lacks 预制柱,
            // produce no output at all.
            foreach (var item in eList)
            {
                // Exact type comparison, so subclasses of FamilyInstance are skipped, unlike an
                // "is" test.
                if(item.GetType()==typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)item;

                    // Contains is an ordinal, case-sensitive substring test, so any family name
                    // with 预制柱 anywhere in it qualifies.
                    if(pFamilyInstance.Symbol.Family.Name.Contains("预制柱"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        // The shared settings are printed in every element's header, even though
                        // they are identical for all elements in one call.
                        sLine = string.Format("  预制柱={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n",
                            pFamilyInstance.Symbol.Name, TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof, TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(sLine);

                        //先求出高、宽、长
                        if (TGsGlobal.States.GraphGroup.GetPreColSize(pFamilyInstance, ref fSize, ref fHeight, ref fLength))
                        {
                            // Dimensions are printed through mTomm under mm labels, while the
                            // calculations below use the unconverted values.
                            sLine = string.Format("  柱长={0}mm,柱宽={1}mm,柱高={2}mm\n",
                                TGsGlobal.mTomm(fLength), TGsGlobal.mTomm(fSize), TGsGlobal.mTomm(fHeight));
                            pstreamWriter.WriteLine(sLine);
                        }
                        else
                        {
                            // Skipping here leaves the separator and header, which are already
                            // written, with no calculation under them.
                            continue;
                        }


                        //计算体积自重
                        pstreamWriter.WriteLine("1)脱模荷载计算:\n");
                        // Revit stores volume in cubic feet, so it is converted to m3 before
                        // multiplying by the unit weight in kN/m3.
                        Parameter   pParameter = item.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED); 
                        //全用原始数据计算
                        float fTemp = 0, fWeight = 0;
                        // Without a volume parameter, fWeight stays 0. The total load is then
                        // suction only, and the 1.5×self-weight floor below is 0.
                        if (pParameter != null)     //体积
                        {
                            // Example: a raw 28.25 cubic feet becomes about 0.8 m3, the volume
                            // used in the self-weight example below.
                            fTemp = (float)UnitUtils.Convert(pParameter.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            // Example: 0.8 m3 × 25 kN/m3 = 20 kN.
                            fWeight = fTemp * TEleDeModelComp.m_fConcreteRou;    //体积*混凝土容重=自重
                            // The printed dynamic-factor weight is only reported here. The same
                            // product is recomputed in the total load below.
                            sLine = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n",fTemp, fWeight, fWeight * TEleDeModelComp.m_fCeof);
                            pstreamWriter.WriteLine(sLine);
                        }

                        //计算脱模吸附力
                        fTemp = fHeight * fLength;
                        // Suction acts on height times length, not width times length. Example:
                        // 0.5 m by 4 m gives 2 m2, and at 1.5 kN/m2 that is a suction of 3 kN.
                        sLine = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", fTemp, fTemp * TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(sLine);


                        //计算脱模总荷载
                        float fLoad=0;
                        // Dynamic-factor self-weight plus suction. Example: 20 × 1.2 + 2 m2 × 1.5
                        // kN/m2 = 27 kN.
                        fLoad = fWeight * TEleDeModelComp.m_fCeof + fTemp * TEleDeModelComp.m_fAtractiveForce;
                        // Both candidates are printed before the floor is applied, so the report
                        // shows which one governs.
                        sLine = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", fLoad,fWeight*1.5f);
                        pstreamWriter.WriteLine(sLine);

                        // The total load is never taken below 1.5 × self-weight. In the example,
                        // 1.5 × 20 = 30 > 27, so 30 kN governs.
                        if (fLoad<1.5f*fWeight)
                        {
                            fLoad = fWeight * 1.5f;
                        }
                        // In the running example this prints 30.000 kN, the value that is divided
                        // among lifting points next.
                        sLine = string.Format("  脱模总荷载={0:F3}kN\n", fLoad);
                        pstreamWriter.WriteLine(sLine);

                        //吊件承载力验算
                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        // GetHangerNum is called per element, so the point count can differ
                        // between elements while every other setting is shared.
                        int iHangerNum = GetHangerNum(item);         //吊点数
                        // The total load is shared equally across lifting points. Example: 30 kN /
                        // 4 = 7.5 kN, which is then compared with the rated capacity per point.
                        float fHangerForce = fLoad / iHangerNum;
                        // A force equal to the rated value passes. Only a strictly larger force is
                        // flagged with the ★★★ marker.
                        if (fHangerForce <= TEleDeModelComp.m_fBearingForAHange)
                        {
                            sLine = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",
                                iHangerNum, iHangerNum, fHangerForce, TEleDeModelComp.m_fBearingForAHange);
                        }
                        else
                        {
                            sLine = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",
                                iHangerNum, iHangerNum, fHangerForce, TEleDeModelComp.m_fBearingForAHange);
                        }
                        // The capacity result is written whether it passes or fails, and a failing
                        // lifting point does not stop the stress checks.
                        pstreamWriter.WriteLine(sLine);

                        //以下验算  float TEleDeModelComp::m_fXBLLeftLength,   float TEleDeModelComp::m_fXBLRightLength,                               float TEleDeModelComp::m_fLength1,   float TEleDeModelComp::m_fLength2;
                        if (TEleDeModelComp.m_fXBLLeftLength > 0.01f || TEleDeModelComp.m_fXBLRightLength > 0.01f || TEleDeModelComp.m_fLength1 > 0.01f || TEleDeModelComp.m_fLength2 > 0.01f)
                        {
                            //开始强度验算
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                            // firMoment collects the largest support moment (the cantilever roots
                            // and the middle support). secMoment collects the largest span moment.
                            // Each is checked separately below.
                            float firMoment, secMoment; firMoment = secMoment = 0; //计算出的第一大弯矩和第二大弯矩
                            
                            // The total load is smeared uniformly along the element length to give
                            // q in kN/m.
                            float fLinearLoad = fLoad / fLength;
                            // This section is reached only when at least one of the four support
                            // lengths exceeds 0.01, so with all four at zero the block ends after
                            // the lifting-point check. q spreads the load over the full length
                            // including cantilevers: 30 kN over 4 m gives 7.5 kN/m.
                            sLine = string.Format("  梁上线荷载q=脱模总荷载/梁长={0:F3}kN/m", fLinearLoad);
                            pstreamWriter.WriteLine(sLine);

                            //计算支点弯矩
                            float fLeftMo, fRightMo;
                            // Both cantilever moments start at 0, so an absent cantilever adds
                            // nothing to the span reductions below.
                            fLeftMo = fRightMo = 0;
                            // Lengths at or below 0.01 count as absent, the same threshold as the
                            // gate above.
                            if (TEleDeModelComp.m_fXBLLeftLength > 0.01f)
                            {
                                // Cantilever root moment q·a²/2. Example: q = 7.5 kN/m, a = 0.8 m
                                // gives 0.5 × 7.5 × 0.64 = 2.4 kN·m.
                                fLeftMo = 0.5f * fLinearLoad * TEleDeModelComp.m_fXBLLeftLength * TEleDeModelComp.m_fXBLLeftLength;
                                if (firMoment < fLeftMo)
                                {
                                    firMoment = fLeftMo;
                                }
                                sLine = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad, TEleDeModelComp.m_fXBLLeftLength,
                                    TEleDeModelComp.m_fXBLLeftLength, fLeftMo); 
                                pstreamWriter .WriteLine (sLine );
                            }

                            // The right cantilever follows the same rule as the left. Example: 0.6
                            // m at 7.5 kN/m gives 0.5 × 7.5 × 0.36 = 1.35 kN·m, which is below the
                            // 2.4 from the left, so firMoment stays 2.4.
                            if(TEleDeModelComp.m_fXBLRightLength > 0.01f)
                            {
                                fRightMo = 0.5f * fLinearLoad * TEleDeModelComp.m_fXBLRightLength * TEleDeModelComp.m_fXBLRightLength;
                                if (firMoment < fRightMo)
                                {
                                    firMoment = fRightMo;
                                }
                                sLine = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad, TEleDeModelComp.m_fXBLRightLength,
                                    TEleDeModelComp.m_fXBLRightLength, fRightMo);
                                pstreamWriter.WriteLine(sLine);
                            }

                            // fMiddleMo stays 0 unless both spans exist, so the single-span
                            // branches below use only cantilever moments.
                            float fMiddleMo = 0;
                            // With two spans, the middle support moment is taken as q·L²/12 using
                            // the longer span, so the larger value is always used.
                            if (TEleDeModelComp.m_fLength1 > 0.01f&& TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                // The comparison is strict, so equal spans take the else branch
                                // and use m_fLength2, which gives the same value.
                                if (TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                                {
                                    // Example: q = 7.5, L1 = 2.4 m gives 7.5 × 5.76 / 12 = 3.6
                                    // kN·m.
                                    fMiddleMo = fLinearLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 12;
                                    sLine = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad,
                                        TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fMiddleMo);
                                }
                                else
                                {
                                    fMiddleMo = fLinearLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 12;
                                    sLine = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad,
                                        TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fMiddleMo);
                                }
                                // The middle support competes with the cantilever roots for
                                // firMoment. In the running example, 3.6 beats 2.4.
                                if (firMoment < fMiddleMo)
                                {
                                    firMoment = fMiddleMo;
                                }
                                // The middle-support line is written after firMoment is updated
                                // and before the span line, which keeps the report in
                                // support-then-span order.
                                pstreamWriter.WriteLine(sLine);

                                //计算跨中弯矩
                                float tempLeft, tempRight;
                                // Span moment is the simple-span q·L²/8 reduced by the average of
                                // that span's two end moments. The left span uses the left
                                // cantilever and middle support, and the right span uses the right
                                // cantilever and middle support.
                                tempLeft = fLinearLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8 - (fLeftMo + fMiddleMo) / 2;
                                // Example: q 7.5, L1 2.4 with end moments 2.4 and 3.6 gives 5.4 −
                                // 3.0 = 2.4. L2 2.0 with end moments 0 and 3.6 gives 3.75 − 1.8 =
                                // 1.95, so the left span is kept.
                                tempRight = fLinearLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8 - (fRightMo + fMiddleMo) / 2;
                                // Only the larger of the two span moments is reported and checked.
                                if (tempLeft > tempRight)
                                {
                                    // secMoment is still 0 here. A negative span moment, where the
                                    // end moments outweigh q·L²/8, leaves it at 0, and the span
                                    // stress check is then skipped even though the negative value
                                    // is printed.
                                    if (secMoment < tempLeft)
                                    {
                                        secMoment = tempLeft;
                                    }
                                    sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                        fLinearLoad, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fLeftMo, fMiddleMo, tempLeft);
                                }
                                else
                                {
                                    if (secMoment < tempRight)
                                    {
                                        secMoment = tempRight;
                                    }
                                    sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                        fLinearLoad, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fRightMo, fMiddleMo, tempRight);
                                }
                                pstreamWriter.WriteLine(sLine);
                            }
                            else if (TEleDeModelComp.m_fLength1 > 0.01f)
                            {
                                // With a single span, its end moments are the two cantilever root
                                // moments. Either one is 0 when that cantilever is absent.
                                float tempLeft = fLinearLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8 - (fLeftMo + fRightMo) / 2;
                                // Example: q 7.5 on a 3.0 m span with cantilever moments 2.4 and
                                // 1.35 gives 8.4375 − 1.875 = 6.5625 kN·m.
                                if (secMoment < tempLeft)
                                {
                                    secMoment = tempLeft;
                                }
                                sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                        fLinearLoad, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fLeftMo, fRightMo, tempLeft);
                                
                                pstreamWriter.WriteLine(sLine);
                            }
                            else if (TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                // When only the second span is set, it is handled as the single
                                // span, with the same two cantilever moments as its end moments.
                                float tempLeft = fLinearLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8 - (fRightMo + fLeftMo) / 2;
                                if (secMoment < tempLeft)
                                {
                                    secMoment = tempLeft;
                                }
                                sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                    fLinearLoad, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fLeftMo, fRightMo, tempLeft);
                                pstreamWriter.WriteLine(sLine);
                            }

                            //开始校核脱模时混凝土的强度
                            if (firMoment>0.001f || secMoment>0.001f)
                            {
                                // The tensile check runs only if some moment exceeds 0.001. With
                                // only cantilever-free, non-positive span moments, nothing more is
                                // written for this element.
                                float fYa,fYx,fftk;
                                // m_fConcrete is printed as N/mm2 and passed straight to GetFtk.
                                fYa = TEleDeModelComp.m_fConcrete;  //脱模时混凝土立方体抗压强度标准值
                                // The tensile strength is derived from the cube strength at
                                // demoulding and then used as the allowable stress.
                                fftk = GetFtk(fYa);

                                // This line is written once per element, before either stress
                                // result.
                                sLine = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2", fYa, fftk);
                                pstreamWriter.WriteLine(sLine);


                                // Stress is 6M/(b·h²), with fSize as b and fHeight as h. With M in
                                // kN·m and sizes in m the result is in kN/m², and the 0.001 factor
                                // turns it into N/mm². Example: 6 × 3.6 / (0.4 × 0.25) = 216,
                                // giving 0.216 N/mm².
                                if (firMoment > 0.001f)
                                {
                                    //验算吊点的应力
                                    fYx = 6 * firMoment / fSize / fHeight / fHeight * 0.001f;      //最大弯矩*6/柱宽/柱高/柱高=应力
                                    // Equal to the allowable still passes.
                                    if (fYx <= fftk)
                                    {
                                        sLine = string.Format("  吊点应力=6*弯矩/柱宽/柱高/柱高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}<={5:F3}N/mm2,满足要求",
                                            firMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    else
                                    {
                                        sLine = string.Format("  吊点应力=6*弯矩/柱宽/柱高/柱高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}>{5:F3}N/mm2,不满足要求★★★",
                                            firMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    // The result is written for pass or fail alike. A failure gets
                                    // the ★★★ marker, and processing continues with the span
                                    // check.
                                    pstreamWriter.WriteLine(sLine);
                                }

                                // The span check is independent of the support check, so both can
                                // fail and both lines are then written.
                                if (secMoment > 0.001f)
                                {
                                    //验算跨中的应力
                                    fYx = 6 * secMoment / fSize / fHeight / fHeight * 0.001f;       //最大弯矩*6/柱宽/柱高/柱高=应力
                                    // Example: secMoment 2.4 on the same 0.4 × 0.5 section gives 6
                                    // × 2.4 / 0.1 × 0.001 = 0.144 N/mm².
                                    if (fYx <= fftk)
                                    {
                                        sLine = string.Format("  跨中应力=6*弯矩/柱宽/柱高/柱高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}<={5:F3}N/mm2,满足要求",
                                            secMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    else
                                    {
                                        sLine = string.Format("  跨中应力=6*弯矩/柱宽/柱高/柱高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}>{5:F3}N/mm2,不满足要求★★★",
                                            secMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    pstreamWriter.WriteLine(sLine);
                                }
                            }                            
                        }


                        
                    }
                }
            }

        }

        /// <summary>
        /// Demoulding check for precast beams. It follows the same steps and shared settings as the
        /// column check, with beam dimensions from GetPreBeamSize.
        /// </summary>
        public void OutBeamDeModelComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // Elements for which GetPreBeamSize returns false are skipped, as in the
            // column check.
            float fHeight = 0, fSize = 0, fLength = 0;
            // The beam report matches the column report step for step. Only the labels, the family
            // filter and GetPreBeamSize differ, so the two methods must be changed together to
            // keep their reports consistent.
            string sLine;

            foreach (var item in eList)
            {
                if (item.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pFamilyInstance = (FamilyInstance)item;

                    //排除预制梁墙，必须包含"预制梁"，但是又不能包含"预制梁墙"
                    if (pFamilyInstance.Symbol.Family.Name.Contains("预制梁")&&
                        !pFamilyInstance.Symbol.Family.Name.Contains("预制梁墙"))
                    {
                        // As for columns, the separator and header are written before the size
                        // lookup, so a beam that fails GetPreBeamSize leaves a header with nothing
                        // under it.
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        sLine = string.Format("  预制梁={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n",
                            pFamilyInstance.Symbol.Name, TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof, TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(sLine);


                        //先求出高、宽、长
                        if (TGsGlobal.States.GraphGroup.GetPreBeamSize(pFamilyInstance, ref fSize, ref fHeight, ref fLength))
                        {
                            // The values are printed as length, width, height, while
                            // GetPreBeamSize is given them in the order width, height, length.
                            sLine = string.Format("  梁长={0}mm,梁宽={1}mm,梁高={2}mm\n",
                                TGsGlobal.mTomm(fLength), TGsGlobal.mTomm(fSize), TGsGlobal.mTomm(fHeight));
                            pstreamWriter.WriteLine(sLine);
                        }
                        else
                        {
                            // Unlike a failed capacity or stress check, a failed size lookup ends
                            // processing for this beam before any load is computed.
                            continue;
                        }

                        //计算体积自重
                        pstreamWriter.WriteLine("1)脱模荷载计算:\n");
                        Parameter pParameter = item.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        //全用原始数据计算
                        float fTemp = 0, fWeight = 0;
                        if (pParameter != null)     //体积
                        {
                            // Converted from Revit's cubic feet to m3 before applying the unit
                            // weight.
                            fTemp = (float)UnitUtils.Convert(pParameter.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            // Example for a beam: 0.5 m3 at 25 kN/m3 is 12.5 kN, and with a
                            // dynamic factor of 1.2 the printed product is 15 kN.
                            fWeight = fTemp * TEleDeModelComp.m_fConcreteRou;    //体积*混凝土容重=自重
                            sLine = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n", fTemp, fWeight, fWeight * TEleDeModelComp.m_fCeof);
                            pstreamWriter.WriteLine(sLine);
                        }

                        //计算脱模吸附力
                        fTemp = fHeight * fLength;
                        // The suction area is beam height times length, so 0.6 m by 5 m gives 3
                        // m2, or 4.5 kN at 1.5 kN/m2.
                        sLine = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", fTemp, fTemp * TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(sLine);


                        
                        //计算脱模总荷载
                        float fLoad = 0;
                        // Continuing the beam example: 15 + 4.5 = 19.5 kN, which exceeds 1.5 ×
                        // 12.5 = 18.75, so this time the combined value governs.
                        fLoad = fWeight * TEleDeModelComp.m_fCeof + fTemp * TEleDeModelComp.m_fAtractiveForce;
                        sLine = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", fLoad, fWeight * 1.5f);
                        pstreamWriter.WriteLine(sLine);

                        // The total load has a floor of 1.5 × self-weight, as for columns.
                        if (fLoad < 1.5f * fWeight)
                        {
                            fLoad = fWeight * 1.5f;
                        }
                        // In the beam example this prints 19.5 kN, because the 18.75 floor does
                        // not apply.
                        sLine = string.Format("  脱模总荷载={0:F3}kN\n", fLoad);
                        pstreamWriter.WriteLine(sLine);

                        //吊件承载力验算
                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        // Example: 19.5 kN over 2 lifting points is 9.75 kN per point.
                        int iHangerNum = GetHangerNum(item);         //吊点数
                        // The load per lifting point is the total load divided equally by the
                        // count from GetHangerNum.
                        float fHangerForce = fLoad / iHangerNum;
                        // The beam line labels the count as the one used in the calculation.
                        // Otherwise the pass and fail wording matches the column report.
                        if (fHangerForce <= TEleDeModelComp.m_fBearingForAHange)
                        {
                            sLine = string.Format("  用于计算的吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",
                                iHangerNum, iHangerNum, fHangerForce, TEleDeModelComp.m_fBearingForAHange);
                        }
                        else
                        {
                            sLine = string.Format("  用于计算的吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",
                                iHangerNum, iHangerNum, fHangerForce, TEleDeModelComp.m_fBearingForAHange);
                        }
                        pstreamWriter.WriteLine(sLine);

                        //以下验算  float TEleDeModelComp::m_fXBLLeftLength,   float TEleDeModelComp::m_fXBLRightLength,                               float TEleDeModelComp::m_fLength1,   float TEleDeModelComp::m_fLength2;
                        if (TEleDeModelComp.m_fXBLLeftLength > 0.01f || TEleDeModelComp.m_fXBLRightLength > 0.01f || TEleDeModelComp.m_fLength1 > 0.01f || TEleDeModelComp.m_fLength2 > 0.01f)
                        {
                            //开始强度验算
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                            // Support and span maxima are tracked separately. Each starts at 0, so
                            // negative values never register.
                            float firMoment, secMoment; firMoment = secMoment = 0; //计算出的第一大弯矩和第二大弯矩

                            // Beam q uses the full beam length, so 19.5 kN over 5 m is 3.9 kN/m.
                            float fLinearLoad = fLoad / fLength;
                            sLine = string.Format("  梁上线荷载q=脱模总荷载/梁长={0:F3}kN/m", fLinearLoad);
                            pstreamWriter.WriteLine(sLine);

                            //计算支点弯矩
                            float fLeftMo, fRightMo;
                            fLeftMo = fRightMo = 0;
                            // Left cantilever root moment: 1.0 m at 3.9 kN/m gives 0.5 × 3.9 × 1.0
                            // = 1.95 kN·m.
                            if (TEleDeModelComp.m_fXBLLeftLength > 0.01f)
                            {
                                fLeftMo = 0.5f * fLinearLoad * TEleDeModelComp.m_fXBLLeftLength * TEleDeModelComp.m_fXBLLeftLength;
                                if (firMoment < fLeftMo)
                                {
                                    firMoment = fLeftMo;
                                }
                                sLine = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad, TEleDeModelComp.m_fXBLLeftLength,
                                    TEleDeModelComp.m_fXBLLeftLength, fLeftMo);
                                pstreamWriter.WriteLine(sLine);
                            }

                            // The right cantilever is independent of the left, and either or both
                            // may be absent.
                            if (TEleDeModelComp.m_fXBLRightLength > 0.01f)
                            {
                                fRightMo = 0.5f * fLinearLoad * TEleDeModelComp.m_fXBLRightLength * TEleDeModelComp.m_fXBLRightLength;
                                if (firMoment < fRightMo)
                                {
                                    firMoment = fRightMo;
                                }
                                sLine = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad, TEleDeModelComp.m_fXBLRightLength,
                                    TEleDeModelComp.m_fXBLRightLength, fRightMo);
                                pstreamWriter.WriteLine(sLine);
                            }

                            float fMiddleMo = 0;
                            // Two spans means a middle support, whose moment q·L²/12 is taken from
                            // the longer span.
                            if (TEleDeModelComp.m_fLength1 > 0.01f && TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                if (TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                                {
                                    fMiddleMo = fLinearLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 12;
                                    sLine = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad,
                                        TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fMiddleMo);
                                }
                                else
                                {
                                    // Example: spans of 3 m and 4 m use the 4 m one, giving 3.9 ×
                                    // 16 / 12 = 5.2 kN·m.
                                    fMiddleMo = fLinearLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 12;
                                    sLine = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fLinearLoad,
                                        TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fMiddleMo);
                                }
                                // The middle moment can exceed both cantilever roots, and then it
                                // becomes the support moment checked for stress.
                                if (firMoment < fMiddleMo)
                                {
                                    firMoment = fMiddleMo;
                                }
                                pstreamWriter.WriteLine(sLine);

                                //计算跨中弯矩
                                float tempLeft, tempRight;
                                // Each span's moment is q·L²/8 less half the sum of its own end
                                // moments, and only the larger span is kept.
                                tempLeft = fLinearLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8 - (fLeftMo + fMiddleMo) / 2;
                                // Both span values are computed, even though only the larger is
                                // written and kept.
                                tempRight = fLinearLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8 - (fRightMo + fMiddleMo) / 2;
                                // Continuing: the 3 m span with ends 1.95 and 5.2 gives 4.3875 −
                                // 3.575 = 0.8125. The 4 m span with ends 0 and 5.2 gives 7.8 − 2.6
                                // = 5.2, so the right span is written.
                                if (tempLeft > tempRight)
                                {
                                    // A negative span value cannot raise secMoment above 0, so it
                                    // never triggers the span stress check.
                                    if (secMoment < tempLeft)
                                    {
                                        secMoment = tempLeft;
                                    }
                                    sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                        fLinearLoad, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fLeftMo, fMiddleMo, tempLeft);
                                }
                                else
                                {
                                    if (secMoment < tempRight)
                                    {
                                        secMoment = tempRight;
                                    }
                                    sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                        fLinearLoad, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fRightMo, fMiddleMo, tempRight);
                                }
                                pstreamWriter.WriteLine(sLine);
                            }
                            else if (TEleDeModelComp.m_fLength1 > 0.01f)
                            {
                                // Single span between the two cantilevers. An absent cantilever
                                // contributes a zero end moment.
                                float tempLeft = fLinearLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8 - (fLeftMo + fRightMo) / 2;
                                // Example: 3.9 kN/m on a 3 m span with cantilever moments 1.95 and
                                // 0 gives 4.3875 − 0.975 = 3.4125 kN·m.
                                if (secMoment < tempLeft)
                                {
                                    secMoment = tempLeft;
                                }
                                sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                        fLinearLoad, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fLeftMo, fRightMo, tempLeft);

                                pstreamWriter.WriteLine(sLine);
                            }
                            else if (TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                // When only m_fLength2 is set, it takes the single-span role, with
                                // both cantilever moments as its ends.
                                float tempLeft = fLinearLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8 - (fRightMo + fLeftMo) / 2;
                                if (secMoment < tempLeft)
                                {
                                    secMoment = tempLeft;
                                }
                                sLine = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                    fLinearLoad, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fLeftMo, fRightMo, tempLeft);
                                pstreamWriter.WriteLine(sLine);
                            }

                            //开始校核脱模时混凝土的强度
                            if (firMoment > 0.001f || secMoment > 0.001f)
                            {                                
                                float fYa, fYx, fftk;
                                fYa = TEleDeModelComp.m_fConcrete;  //脱模时混凝土立方体抗压强度标准值
                                // GetFtk receives the demoulding cube strength directly. Its
                                // result is printed and serves as the limit for both stress
                                // checks.
                                fftk = GetFtk(fYa);

                                sLine = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2", fYa, fftk);
                                pstreamWriter.WriteLine(sLine);


                                // Beam stress uses fSize as width and fHeight as depth. Example:
                                // 1.95 kN·m on 0.3 × 0.6 gives 6 × 1.95 / 0.108 × 0.001 ≈ 0.108
                                // N/mm².
                                if (firMoment > 0.001f)
                                {
                                    //验算吊点的应力
                                    fYx = 6 * firMoment / fSize / fHeight / fHeight * 0.001f;      //最大弯矩*6/梁宽/梁高/梁高=应力
                                    // fYx is shared by both checks, so each branch computes it
                                    // afresh before comparing.
                                    if (fYx <= fftk)
                                    {
                                        sLine = string.Format("  吊点应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}<={5:F3}N/mm2,满足要求",
                                            firMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    else
                                    {
                                        sLine = string.Format("  吊点应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}>{5:F3}N/mm2,不满足要求★★★",
                                            firMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    pstreamWriter.WriteLine(sLine);
                                }

                                // The span check writes its own line after the support check, so
                                // both results appear when both moments are positive.
                                if (secMoment > 0.001f)
                                {
                                    //验算跨中的应力
                                    fYx = 6 * secMoment / fSize / fHeight / fHeight * 0.001f;       //最大弯矩*6/梁宽/梁高/梁高=应力
                                    // Example: secMoment 5.2 on 0.3 × 0.6 gives 31.2 / 0.108 ×
                                    // 0.001 ≈ 0.289 N/mm².
                                    if (fYx <= fftk)
                                    {
                                        sLine = string.Format("  跨中应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}<={5:F3}N/mm2,满足要求",
                                            secMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    else
                                    {
                                        sLine = string.Format("  跨中应力=6*弯矩/梁宽/梁高/梁高=6*{0:F3}/{1:F3}/{2:F3}/{3:F3}/1000={4:F3}>{5:F3}N/mm2,不满足要求★★★",
                                            secMoment, fSize, fHeight, fHeight, fYx, fftk);
                                    }
                                    pstreamWriter.WriteLine(sLine);
                                }
                            }
                        }
                    }
                }
            }

        }

        //获取构件名称，没有时取族类型名称
        public string GetYZGJName(FamilyInstance pFamilyInstance)
        {
            // Returns the "构件名称" parameter text, and falls back to the family type name when that
            // parameter is absent or empty.
            string sName = "";
            // bRoundingStatus only records that a non-null first parameter was found. The name is
            // kept only if that parameter also yields a non-empty string.
            bool bRoundingStatus = false;
            // Only the first parameter with this name is used when several exist.
            IList<Parameter> pParameterList = pFamilyInstance.GetParameters("构件名称");
            // GetParameters can return several matches by name. An empty list falls straight
            // through to the type name.
            if (pParameterList.Count > 0)
            {
                Parameter pParameter = pParameterList[0];
                // A null first entry is treated the same as having no parameter at all.
                if (pParameter != null)
                {
                    // AsString supplies the text, and a null or empty result is replaced below.
                    sName = pParameter.AsString();
                    bRoundingStatus = true;
                }
            }

            // An empty string counts as missing, so an element is never reported without a name.
            if (string.IsNullOrEmpty(sName) || !bRoundingStatus)
            {
                // The fallback is the family type name, the same name the demoulding report
                // headers print.
                sName = pFamilyInstance.Symbol.Name;
            }

            return sName;
        }

    }
}
