/*
 * Writes a lifting check report for precast balcony and air-conditioner slab family instances to a
 * StreamWriter. Both methods follow the same path for each element. They filter by exact
 * FamilyInstance type and a family-name substring, then read plan size and thickness through
 * TGsGlobal.States.GraphGroup. From there they work out self-weight from the computed volume, the
 * total lifting load with the dynamic factor, and the force per lifting point against a bearing
 * value. When span settings exist, they also derive cantilever, support and span moments, turn
 * them into bending stress and compare that with 0.7 times ftk. Every coefficient and span length
 * is read from static TEleLiftComp fields, so within one call they are the same for every element.
 */
using System;
using System.IO;


using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using GsNetTools;
using GsNetObjects;


namespace PrivoNia
{
    /// <summary>
    /// 构件操作类
    /// 构件类型=泛型实体+TEleType
    /// 构件组件=构件类型实例+构件配筋
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 预制阳台吊装验算
        /// </summary>
        /// <param name="pstreamWriter">文件流</param>
        /// <param name="eList">要验算的构件列表</param>
        public void OutYZYTLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            //预制阳台
            float A = 0;                                  //底长（悬挑方向）
            // A, B and H are declared outside the loop, so each balcony's size call receives them
            // by ref still holding the previous balcony's values; H in particular leaves each
            // iteration as the enlarged edge height set further down.
            float B = 0;                                  //底宽
            float H = 0;                                //板厚
            float F;
            string strText;

            // Elements are handled one at a time in list order, and each report block is written
            // as soon as it is computed, so an empty list writes nothing at all.
            foreach (Element v in eList)
            {
                // The exact runtime type is compared rather than tested with "is", and elements
                // that fail the test are passed over without any output.
                Type t = v.GetType();
                if (t == typeof(FamilyInstance))
                {
                    FamilyInstance inst = (FamilyInstance)v;
                    // Only families whose name contains the precast balcony text are checked; the
                    // symbol name is then printed as the element's label in the header.
                    if (inst.Symbol.Family.Name.Contains("预制阳台"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        // The header goes out before the size lookup, so a balcony whose size
                        // cannot be read still leaves this separator and header line in the file
                        // with nothing after them.
                        strText = string.Format("  预制阳台={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", inst.Symbol.Name, TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(strText);

                        // 计算吊装荷载底平面外包尺寸
                        if (TGsGlobal.States.GraphGroup.GetPreBalconySize(v, ref B, ref A, ref H))
                        {
                            // These fallback edge values are reset for every balcony and may be
                            // overwritten by ref through GetPreBalconyEdgeSize; of the five, only
                            // fCYH and fCYH2 are used below, both added to the slab thickness.
                            float fCYDH = 0.2f;         //侧翼底厚
                            float fCYTH = 0.2f;         //侧翼侧厚
                            float fCYL = 0.5f;          //侧翼侧长
                            float fCYH = 0.11f;
                            float fCYH2 = 0.33f;
                            if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(v, ref fCYDH, ref fCYTH, ref fCYL, ref fCYH, ref fCYH2))
                            {
                                // Continuing here skips only this balcony: any balconies still to
                                // come in eList are still checked and written. The
                                // unreadable-edge case is therefore skipped rather than stopping
                                // output.
                                continue;
                            }
                            // The printed edge height is the sum fCYH + H + fCYH2, the same sum
                            // that replaces H on the next step, so the report and the later stress
                            // depth agree.
                            strText = string.Format("  阳台跨长={0}mm,阳台宽={1}mm,阳台厚={2}mm,封边高度={3}mm\n", TGsGlobal.mTomm(A), TGsGlobal.mTomm(B), TGsGlobal.mTomm(H), TGsGlobal.mTomm(fCYH + H + fCYH2));
                            pstreamWriter.WriteLine(strText);
                            // From here on H is the full section depth including both edge
                            // heights, and it is this depth that divides the moments in the stress
                            // checks; with the defaults and a 0.15 slab, 0.11 + 0.15 + 0.33 =
                            // 0.59.
                            H = fCYH + H + fCYH2;
                        }
                        else
                        {
                            // When the balcony size cannot be read, the rest of this balcony's
                            // report is skipped and the loop moves on to the next element.
                            continue;
                        }

                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");
                        // HOST_VOLUME_COMPUTED is stored in Revit internal units, cubic feet,
                        // which is why the value is converted to cubic metres before the density
                        // is applied.
                        Parameter par = v.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float fWeight = 0;             //自重
                        // If the parameter is absent, fWeight stays 0, so the total load is 0.
                        // Each hanger check then reports as met, and every moment is zero, so no
                        // stress lines are printed.
                        if (par != null)
                        {
                            // Example: a volume of 1.2 m3 at a density of 25 kN/m3 gives 30 kN of
                            // self-weight.
                            F = (float)UnitUtils.Convert(par.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            fWeight = F * TEleLiftComp.m_fConcreteRou;
                            strText = string.Format("  体积={0:F3}m3,自重={1:F3}kN\n", F, fWeight);
                            pstreamWriter.WriteLine(strText);
                        }

                        //吊装总荷载
                        float fZZ = 0;
                        // The total lifting load is self-weight times the dynamic factor; 30 kN ×
                        // 1.5 gives 45 kN.
                        fZZ = fWeight * TEleLiftComp.m_fCeof;
                        strText = string.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", fZZ);
                        pstreamWriter.WriteLine(strText);

                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                        // GetLiftHangerNum gives the number of lifting points for this element,
                        // and the total load is shared equally among them.
                        int nC = GetLiftHangerNum(v);
                        // With 45 kN over 4 points each carries 11.25 kN, which is then compared
                        // with the single-hanger bearing value m_fBearingForAHange.
                        float fYL = fZZ / nC;
                        if (fYL <= TEleLiftComp.m_fBearingForAHange)
                        {
                            strText = string.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",
                                    nC, nC, fYL, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            // The failing line carries a row of stars so it stands out from
                            // passing lines in the report.
                            strText = string.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",
                                    nC, nC, fYL, TEleLiftComp.m_fBearingForAHange);
                        }
                        pstreamWriter.WriteLine(strText);

                        // The concrete tensile check runs only when at least one cantilever or
                        // span length is set above 0.01. These lengths are static settings rather
                        // than element data, so every balcony in the list is checked against the
                        // same spans.
                        if (TEleLiftComp.m_fXBLLeftLength > 0.01f || TEleLiftComp.m_fXBLRightLength > 0.01f || TEleLiftComp.m_fLength1 > 0.01f || TEleLiftComp.m_fLength2 > 0.01f)
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                            // fMc keeps the largest moment at a lifting point or support, and fWm
                            // the largest span moment. Both start at 0, so a negative span result
                            // never counts and its stress line is not written.
                            float fMc, fWm, fMk;
                            fMc = fWm = 0;
                            // Example: a 1.2 by 3.0 plan gives an area of 3.6, and 45 kN / 3.6 =
                            // 12.5 for fq.
                            float fArea = A * B;
                            // The lifting load is spread over the plan area A*B, so fq is in kN/m²
                            // and is used as a line load on a 1 m strip.
                            float fq = fZZ / fArea;
                            strText = string.Format("  1米宽板简支梁上线荷载q=吊装总荷载/面积={0:F3}/{1:F3}={2:F3}kN/m", fZZ, fArea, fq);
                            pstreamWriter.WriteLine(strText);
                            // fML and fMR stay 0 when their cantilever is unset, which keeps them
                            // out of the span-moment averages further down.
                            float fML = 0;            //左悬臂弯矩
                            float fMR = 0;            //右悬臂弯矩
                            if (TEleLiftComp.m_fXBLLeftLength > 0.01f)
                            {
                                // The cantilever end moment is q·l²/2; with fq = 12.5 and a 0.6
                                // left overhang, 0.5 × 12.5 × 0.36 = 2.25.
                                fML = 0.5f * fq * TEleLiftComp.m_fXBLLeftLength * TEleLiftComp.m_fXBLLeftLength;
                                if (fMc < fML)
                                {
                                    fMc = fML;
                                }
                                strText = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fXBLLeftLength, TEleLiftComp.m_fXBLLeftLength, fML);
                                pstreamWriter.WriteLine(strText);
                            }
                            if (TEleLiftComp.m_fXBLRightLength > 0.01f)
                            {
                                // The right overhang uses the same formula, and whichever
                                // cantilever moment is larger becomes fMc.
                                fMR = 0.5f * fq * TEleLiftComp.m_fXBLRightLength * TEleLiftComp.m_fXBLRightLength;
                                if (fMc < fMR)
                                {
                                    fMc = fMR;
                                }
                                strText = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fXBLRightLength, TEleLiftComp.m_fXBLRightLength, fMR);
                                pstreamWriter.WriteLine(strText);
                            }
                            float fMZ = 0;    //中间座弯矩
                            // With both spans set, a middle support moment q·l²/12 is taken from
                            // the longer span only, and it also competes for fMc.
                            if (TEleLiftComp.m_fLength1 > 0.01f && TEleLiftComp.m_fLength2 > 0.01f)
                            {
                                if (TEleLiftComp.m_fLength1 > TEleLiftComp.m_fLength2)
                                {
                                    // Example: spans of 2.0 and 1.5 give 12.5 × 4 / 12 ≈ 4.167,
                                    // taken from the 2.0 span.
                                    fMZ = fq * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 12;
                                    strText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fMZ);
                                }
                                else
                                {
                                    fMZ = fq * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 12;
                                    strText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fMZ);
                                }
                                if (fMc < fMZ)
                                {
                                    fMc = fMZ;
                                }
                                pstreamWriter.WriteLine(strText);
                                // Each span moment is the simple-beam q·l²/8 less the mean of its
                                // two end moments. Span 1 uses the left cantilever and the middle
                                // support, and span 2 uses the right cantilever and the middle
                                // support. Example: 6.25 − (2.25 + 4.167)/2 ≈ 3.042.
                                float fM1 = fq * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (fML + fMZ) / 2;
                                float fM2 = fq * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (fMR + fMZ) / 2;
                                // Only the larger of the two span moments is kept in fWm and
                                // printed; the smaller one leaves no line in the report.
                                if (fM1 > fM2)
                                {
                                    if (fWm < fM1)
                                    {
                                        fWm = fM1;
                                    }
                                    strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                        , fq, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fML, fMZ, fM1);
                                }
                                else
                                {
                                    if (fWm < fM2)
                                    {
                                        fWm = fM2;
                                    }
                                    strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                        , fq, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fMR, fMZ, fM2);
                                }
                                pstreamWriter.WriteLine(strText);
                            }
                            else if (TEleLiftComp.m_fLength1 > 0.01f)
                            {
                                // With only the first span set, its ends are the two cantilevers,
                                // so q·l²/8 is reduced by the mean of fML and fMR.
                                float fM1 = fq * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (fML + fMR) / 2;
                                if (fWm < fM1)
                                {
                                    fWm = fM1;
                                }
                                strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                    , fq, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fML, fMR, fM1);
                                pstreamWriter.WriteLine(strText);
                            }
                            else if (TEleLiftComp.m_fLength2 > 0.01f)
                            {
                                // The second span alone is handled the same way, again using both
                                // cantilever moments as its end moments.
                                float fM2 = fq * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (fMR + fML) / 2;
                                if (fWm < fM2)
                                {
                                    fWm = fM2;
                                }
                                strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                    , fq, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fML, fMR, fM2);
                                pstreamWriter.WriteLine(strText);
                            }
                            //-------------------------------------------------------------------
                            if (fMc > 0.001f || fWm > 0.001f)
                            {
                                // The allowed stress is 0.7 times the value GetFtk returns for the
                                // concrete grade in m_chConcrete, and it is printed once before
                                // both stress checks.
                                float fFTK = 0.7f * GetFtk(TEleLiftComp.m_chConcrete);
                                strText = string.Format("  预制构件混凝土等级={0},0.7*混凝土抗拉强度标准值={1:F3}N/mm2"
                                    , TEleLiftComp.m_chConcrete, fFTK);
                                pstreamWriter.WriteLine(strText);
                                if (fMc > 0.001f)
                                {
                                    // Bending stress is 6M/h² for a rectangular strip, and the
                                    // 0.001 factor turns kN/m² into N/mm². Example: 6 × 2.25 / 0.3
                                    // / 0.3 × 0.001 = 0.15.
                                    fMk = 6 * fMc / H / H * 0.001f;
                                    // A stress at or below the limit reads as met, while a stress
                                    // above it is reported as cracked.
                                    if (fMk <= fFTK)
                                    {
                                        strText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求"
                                            , fMc, H, H, fMk, fFTK);
                                    }
                                    else
                                    {
                                        strText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝"
                                            , fMc, H, H, fMk, fFTK);
                                    }
                                    pstreamWriter.WriteLine(strText);
                                }
                                if (fWm > 0.001f)
                                {
                                    // The span stress uses the same enlarged depth H, including
                                    // the edge heights, as the lifting-point stress.
                                    fMk = 6 * fWm / H / H * 0.001f;
                                    if (fMk <= fFTK)
                                    {
                                        strText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求"
                                            , fWm, H, H, fMk, fFTK);
                                    }
                                    else
                                    {
                                        strText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝"
                                            , fWm, H, H, fMk, fFTK);
                                    }
                                    pstreamWriter.WriteLine(strText);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 预制空调板吊装验算
        /// </summary>
        /// <param name="pstreamWriter">文件流</param>
        /// <param name="eList">要验算的构件列表</param>
        public void OutKTBLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            //预制空调板
            float A = 0;                                  //底长（悬挑方向）
            // As in the balcony method, these persist across iterations and are passed by ref each
            // time; here the thickness C is never enlarged by edge heights.
            float B = 0;                                  //底宽
            float C = 0;                                //板厚
            float F;
            string strText;

            // Each element follows the same flow as in OutYZYTLiftComp, but without the edge-size
            // lookup, so only the size call can skip an element.
            foreach (Element v in eList)
            {
                Type t = v.GetType();
                if (t == typeof(FamilyInstance))
                {
                    FamilyInstance inst = (FamilyInstance)v;
                    // The filter is a family-name substring. GetCTBSize fills B before A, the same
                    // argument order as the balcony size call.
                    if (inst.Symbol.Family.Name.Contains("空调板"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        // The header is written before the size lookup, so a failed lookup leaves
                        // only this block for the slab.
                        strText = string.Format("  空调板={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", inst.Symbol.Name, TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(strText);
                        // 计算吊装荷载底平面外包尺寸
                        if (TGsGlobal.States.GraphGroup.GetCTBSize(v, ref B, ref A, ref C))
                        {
                            strText = string.Format("  空调板跨度长={0}mm,空调板宽={1}mm,空调板板厚={2}mm\n", TGsGlobal.mTomm(A), TGsGlobal.mTomm(B), TGsGlobal.mTomm(C));
                            pstreamWriter.WriteLine(strText);
                        }
                        else
                        {
                            // A slab whose size cannot be read gets no load or stress lines, and
                            // the loop continues with the next element.
                            continue;
                        }
                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");
                        Parameter par = v.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float fWeight = 0;             //自重
                        if (par != null)
                        {
                            // This is the same cubic feet to cubic metres conversion as for
                            // balconies; a missing volume parameter leaves the weight and every
                            // later load at 0.
                            F = (float)UnitUtils.Convert(par.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            fWeight = F * TEleLiftComp.m_fConcreteRou;
                            strText = string.Format("  体积={0:F3}m3,自重={1:F3}kN\n", F, fWeight);
                            pstreamWriter.WriteLine(strText);
                        }

                        //吊装总荷载
                        float fZZ = 0;
                        // The load is weight times the dynamic factor, shared equally among the
                        // lifting points counted by GetLiftHangerNum.
                        fZZ = fWeight * TEleLiftComp.m_fCeof;
                        strText = string.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", fZZ);
                        pstreamWriter.WriteLine(strText);
                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                        int nC = GetLiftHangerNum(v);
                        // The force per lifting point is checked against the same static bearing
                        // value used for balconies.
                        float fYL = fZZ / nC;
                        if (fYL <= TEleLiftComp.m_fBearingForAHange)
                        {
                            strText = string.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",
                                    nC, nC, fYL, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            strText = string.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",
                                    nC, nC, fYL, TEleLiftComp.m_fBearingForAHange);
                        }
                        pstreamWriter.WriteLine(strText);

                        // The tensile checks use the same static span settings as the balcony
                        // method, so both kinds of slab are checked against identical lengths.
                        if (TEleLiftComp.m_fXBLLeftLength > 0.01f || TEleLiftComp.m_fXBLRightLength > 0.01f || TEleLiftComp.m_fLength1 > 0.01f || TEleLiftComp.m_fLength2 > 0.01f)
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                            float fMc, fWm, fMk;
                            fMc = fWm = 0;
                            // Example: a 0.6 by 1.2 slab gives an area of 0.72, and the load per
                            // unit area follows from that.
                            float fArea = A * B;
                            // As for balconies, the load is spread over the plan area.
                            float fq = fZZ / fArea;
                            strText = string.Format("  1米宽板简支梁上线荷载q=吊装总荷载/面积={0:F3}/{1:F3}={2:F3}kN/m", fZZ, fArea, fq);
                            pstreamWriter.WriteLine(strText);
                            float fML = 0;
                            float fMR = 0;
                            if (TEleLiftComp.m_fXBLLeftLength > 0.01f)
                            {
                                // The cantilever moments are q·l²/2, as in the balcony method, and
                                // the larger one goes to fMc.
                                fML = 0.5f * fq * TEleLiftComp.m_fXBLLeftLength * TEleLiftComp.m_fXBLLeftLength;
                                if (fMc < fML)
                                {
                                    fMc = fML;
                                }
                                strText = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fXBLLeftLength, TEleLiftComp.m_fXBLLeftLength, fML);
                                pstreamWriter.WriteLine(strText);
                            }
                            if (TEleLiftComp.m_fXBLRightLength > 0.01f)
                            {
                                fMR = 0.5f * fq * TEleLiftComp.m_fXBLRightLength * TEleLiftComp.m_fXBLRightLength;
                                if (fMc < fMR)
                                {
                                    fMc = fMR;
                                }
                                strText = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fXBLRightLength, TEleLiftComp.m_fXBLRightLength, fMR);
                                pstreamWriter.WriteLine(strText);
                            }
                            float fMZ = 0;
                            // With two spans, the support moment comes from the longer span, then
                            // each span moment is reduced by the mean of its end moments.
                            if (TEleLiftComp.m_fLength1 > 0.01f && TEleLiftComp.m_fLength2 > 0.01f)
                            {
                                if (TEleLiftComp.m_fLength1 > TEleLiftComp.m_fLength2)
                                {
                                    fMZ = fq * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 12;
                                    strText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fMZ);
                                }
                                else
                                {
                                    fMZ = fq * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 12;
                                    strText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fMZ);
                                }
                                if (fMc < fMZ)
                                {
                                    fMc = fMZ;
                                }
                                pstreamWriter.WriteLine(strText);
                                float fM1 = fq * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (fML + fMZ) / 2;
                                float fM2 = fq * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (fMR + fMZ) / 2;
                                // As for balconies, only the larger span moment is kept and
                                // printed.
                                if (fM1 > fM2)
                                {
                                    if (fWm < fM1)
                                    {
                                        fWm = fM1;
                                    }
                                    strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                        , fq, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fML, fMZ, fM1);
                                }
                                else
                                {
                                    if (fWm < fM2)
                                    {
                                        fWm = fM2;
                                    }
                                    strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                        , fq, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fMR, fMZ, fM2);
                                }
                                pstreamWriter.WriteLine(strText);
                            }
                            else if (TEleLiftComp.m_fLength1 > 0.01f)
                            {
                                // A single first span is reduced by the mean of both cantilever
                                // moments.
                                float fM1 = fq * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (fML + fMR) / 2;
                                if (fWm < fM1)
                                {
                                    fWm = fM1;
                                }
                                strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                    , fq, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fML, fMR, fM1);
                                pstreamWriter.WriteLine(strText);
                            }
                            else if (TEleLiftComp.m_fLength2 > 0.01f)
                            {
                                // A single second span is treated in the same way.
                                float fM2 = fq * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (fMR + fML) / 2;
                                if (fWm < fM2)
                                {
                                    fWm = fM2;
                                }
                                strText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m"
                                    , fq, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fML, fMR, fM2);
                                pstreamWriter.WriteLine(strText);
                            }
                            //-------------------------------------------------------------------
                            if (fMc > 0.001f || fWm > 0.001f)
                            {
                                // The limit is 0.7 times GetFtk for the configured concrete grade.
                                float fFTK = 0.7f * GetFtk(TEleLiftComp.m_chConcrete);
                                strText = string.Format("  预制构件混凝土等级={0},0.7*混凝土抗拉强度标准值={1:F3}N/mm2"
                                    , TEleLiftComp.m_chConcrete, fFTK);
                                pstreamWriter.WriteLine(strText);
                                if (fMc > 0.001f)
                                {
                                    // The stress uses the bare plate thickness C. With M = 0.5 and
                                    // C = 0.1, 6 × 0.5 / 0.1 / 0.1 × 0.001 = 0.3.
                                    fMk = 6 * fMc / C / C * 0.001f;
                                    if (fMk <= fFTK)
                                    {
                                        strText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求"
                                            , fMc, C, C, fMk, fFTK);
                                    }
                                    else
                                    {
                                        strText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝"
                                            , fMc, C, C, fMk, fFTK);
                                    }
                                    pstreamWriter.WriteLine(strText);
                                }
                                if (fWm > 0.001f)
                                {
                                    // The span stress uses the same thickness C and the same pass
                                    // or crack wording as the lifting-point check.
                                    fMk = 6 * fWm / C / C * 0.001f;
                                    if (fMk <= fFTK)
                                    {
                                        strText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求"
                                            , fWm, C, C, fMk, fFTK);
                                    }
                                    else
                                    {
                                        strText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝"
                                            , fWm, C, C, fMk, fFTK);
                                    }
                                    pstreamWriter.WriteLine(strText);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
