/*
 * Writes plain-text demoulding checks to a StreamWriter for precast family instances whose family
 * name contains 空调板 or 预制楼梯, and starts lifting checks for precast members picked by a point or a
 * rectangle on one level. Both report methods follow the same steps. They read the member size,
 * turn the computed volume into self-weight, and take the larger of dynamic factor × self-weight +
 * suction and 1.5 × self-weight as the demoulding load. They then split that load among the
 * hangers and, when a span or cantilever length is set, compare the bending stress on a 1 m strip
 * with GetFtk. Every factor, length and concrete strength comes from static members of
 * TEleDeModelComp, so these must be set before a report is written. SinglePMLiftComp and
 * RectPMLiftComp filter the collector by level, family-name keyword and geometry, then pass the
 * chosen elements to LiftComp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //空调板脱模验算 .ktb
        public void OutKTBDeModelComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // kd, ws and hd are the outputs of GetCTBSize; a slab for which it returns false is
            // skipped after its header.
            float yz = 0;
            float kd;
            float ws = yz;
            kd = yz;
            float hd = yz;
            // Each qualifying slab gets its own block in the report. It has a header and section 1
            // (demoulding load) and section 2 (hanger capacity), plus section 3 (tensile stress)
            // when any span or cantilever length in TEleDeModelComp is above 0.01.
            foreach (Element e in eList)
            {
                // This is an exact type comparison, so instances of any class derived from
                // FamilyInstance are not reported.
                if (e.GetType() == typeof(FamilyInstance))//是构件族
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    //只处理空调板
                    if (fi.Symbol.Family.Name.Contains("空调板"))
                    {
                        // The separator and header are written before the size lookup, so a slab
                        // whose size cannot be read still shows its header with nothing after it.
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        string szText = string.Format("  空调板={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n", GetYZGJName(fi), TEleDeModelComp.m_fConcreteRou,TEleDeModelComp.m_fCeof,TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(szText);
                        if(TGsGlobal.States.GraphGroup.GetCTBSize(fi, ref kd, ref ws,ref hd))
                        {
                            // ws is printed as the span and kd as the width. mTomm converts the
                            // metre values to millimetres only for this text; the later arithmetic
                            // keeps using metres.
                            szText = string.Format("  空调板跨长={0}mm,板宽={1}mm,板厚={2}mm\n", TGsGlobal.mTomm(ws), TGsGlobal.mTomm(kd), TGsGlobal.mTomm(hd));
                            pstreamWriter.WriteLine(szText);
                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)脱模荷载计算:\n");

                        // The computed host volume is read as a double and converted from cubic
                        // feet to cubic metres. If the parameter is absent, fv6 stays 0, and the
                        // load then comes from suction alone.
                        Parameter pzz = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);//体积       
                        float fv6 = 0;
                        if (pzz != null)
                        {
                            float volume = (float)UnitUtils.Convert(pzz.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            fv6 = volume * TEleDeModelComp.m_fConcreteRou;
                            // The report shows self-weight times the dynamic factor here, but the
                            // load itself is worked out a few lines below.
                            szText = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n", volume, fv6, fv6*TEleDeModelComp.m_fCeof);
                            pstreamWriter.WriteLine(szText);
                        }
                        // kd and ws are in metres here, because they are converted to mm only for
                        // printing.
                        float area = kd * ws;
                        szText = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", area, area * TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(szText);
                        float fzz = 0.0f;
                        // Demoulding load = dynamic factor × self-weight + suction × area, raised
                        // to 1.5 × self-weight if smaller. Example: volume 0.5 m3 at 25 kN/m3
                        // gives 12.5 kN; with factor 1.2 and suction 1.5 kN/m2 on 2 m2 the sum is
                        // 15 + 3 = 18 kN. That is below 18.75 kN, so 18.75 kN is used.
                        fzz = fv6 * TEleDeModelComp.m_fCeof + area * TEleDeModelComp.m_fAtractiveForce;
                        szText = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", fzz, fv6*1.5f);
                        pstreamWriter.WriteLine(szText);
                        if(fzz < 1.5f * fv6)
                         {
                            fzz = fv6 * 1.5f;
                         }
                        szText = string.Format("  脱模总荷载={0:F3}kN\n", fzz);
                        pstreamWriter.WriteLine(szText);

                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        int iHangerNum = GetHangerNum(e);
                        // The load is shared equally among the hangers GetHangerNum reports.
                        // Dividing the float by an int of 0 gives infinity, or NaN when the load
                        // is also 0. The comparison below is then false, and the check is printed
                        // as not met.
                        float fDeLoad = fzz / iHangerNum;
                        if (fDeLoad <= TEleDeModelComp.m_fBearingForAHange)
                        {
                            szText = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", iHangerNum, iHangerNum, fDeLoad, TEleDeModelComp.m_fBearingForAHange);
                        }
                        else
                        {
                            szText = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", iHangerNum, iHangerNum, fDeLoad, TEleDeModelComp.m_fBearingForAHange);
                        }
                        pstreamWriter.WriteLine(szText);

                        // Section 3 runs only when at least one cantilever (XBL) or span (Length1,
                        // Length2) length exceeds 0.01. A value at or below that threshold counts
                        // as absent throughout this section.
                        if(TEleDeModelComp.m_fXBLLeftLength>0.01f ||
                            TEleDeModelComp.m_fXBLRightLength > 0.01f ||
                            TEleDeModelComp.m_fLength1 > 0.01f ||
                            TEleDeModelComp.m_fLength2 > 0.01f
                            )
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");

                            float fLeftRightWLO = 0;
                            float fMiddleWLO = 0;
                            // Load divided by area gives kN/m2, which acts as a kN/m line load on
                            // a 1 m wide strip. The moments below are per metre of width. A zero
                            // area makes fq infinite.
                            float fq = fzz / area;
                            szText = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m", fq);
                            pstreamWriter.WriteLine(szText);


                            // fLeftW and fRightW stay 0 when their cantilever is absent. This
                            // keeps them harmless in the mid-span formulas further down.
                            float fLeftW =0;
                            float fRightW = 0;
                            if(TEleDeModelComp.m_fXBLLeftLength>0.01f)
                            {
                                // Cantilever end moment = q·l²/2. fLeftRightWLO keeps the largest
                                // support moment seen so far, whether from either cantilever or
                                // the middle support. Example: q = 9.375 kN/m and l = 0.4 m give
                                // 0.75 kN·m.
                                fLeftW = 0.5f * fq * TEleDeModelComp.m_fXBLLeftLength * TEleDeModelComp.m_fXBLLeftLength;
                                if(fLeftRightWLO<fLeftW)
                                {
                                    fLeftRightWLO = fLeftW;
                                }
                                szText = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",fq, TEleDeModelComp.m_fXBLLeftLength, TEleDeModelComp.m_fXBLLeftLength,fLeftW);
                                pstreamWriter.WriteLine(szText);
                            }
                            if (TEleDeModelComp.m_fXBLRightLength > 0.01f)
                            {
                                fRightW = 0.5f * fq * TEleDeModelComp.m_fXBLRightLength * TEleDeModelComp.m_fXBLRightLength;
                                if (fLeftRightWLO < fRightW)
                                {
                                    fLeftRightWLO = fRightW;
                                }
                                szText = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleDeModelComp.m_fXBLRightLength, TEleDeModelComp.m_fXBLRightLength, fRightW);
                                pstreamWriter.WriteLine(szText);
                            }
                            float fMiddleW = 0;
                            // With two spans the slab is treated as continuous over a middle
                            // support. The support moment q·l²/12 uses the longer of the two
                            // spans; on a tie, Length2 is used.
                            if(TEleDeModelComp.m_fLength1 >0.01f && TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                if(TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                                {
                                    fMiddleW = fq * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 12.0f;
                                    szText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fMiddleW);
                                }
                                else
                                {
                                    fMiddleW = fq * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 12.0f;
                                    szText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fMiddleW);
                                }
                                if(fLeftRightWLO < fMiddleW)
                                {
                                    fLeftRightWLO = fMiddleW;
                                }
                                pstreamWriter.WriteLine(szText);

                                // Each span's mid moment is its simple-span q·l²/8 less the mean
                                // of its two end moments. The left cantilever bounds span 1 and
                                // the right cantilever bounds span 2. Example without cantilevers:
                                // q = 10, L1 = 2 and L2 = 1.5 give a middle moment of 3.333. Span
                                // 1 is then 5 − 1.667 = 3.333 and span 2 is 2.8125 − 1.667 =
                                // 1.146.
                                float fCenterW1 = fq * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8f-(fLeftW+fMiddleW)/2;
                                float fCenterW2 = fq * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8f-(fRightW+ fMiddleW) / 2;
                                // Only the larger of the two span moments is printed and kept.
                                // fMiddleWLO stays 0 if that moment is not positive, so a hogging
                                // mid-span never triggers a stress check.
                                if(fCenterW1>fCenterW2)
                                {
                                    
                                    if(fMiddleWLO<fCenterW1)
                                    {
                                        fMiddleWLO = fCenterW1;
                                    }
                                    szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1,fLeftW,fMiddleW, fCenterW1);
                                }
                                else
                                {
                                    if(fMiddleWLO<fCenterW2)
                                    {
                                        fMiddleWLO = fCenterW2;
                                    }
                                    szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fRightW, fMiddleW, fCenterW2);
                                }
                                pstreamWriter.WriteLine(szText);
                               
                            }
                            else if(TEleDeModelComp.m_fLength1 > 0.01f)
                            {
                                // With a single span, both cantilever moments (either may be 0)
                                // are taken off the simple-span moment.
                                float fCenterW1 = fq * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8f - (fLeftW + fRightW) / 2;
                                if(fMiddleWLO< fCenterW1)
                                {
                                    fMiddleWLO = fCenterW1;
                                }
                                szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fLeftW, fRightW, fCenterW1);
                                pstreamWriter.WriteLine(szText);
                            }
                            else if(TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                // This single-span case uses Length2 with the same formula,
                                // reached only when Length1 is absent.
                                float fCenterW2 = fq * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8f - (fRightW + fLeftW ) / 2;
                                if (fMiddleWLO < fCenterW2)
                                {
                                    fMiddleWLO = fCenterW2;
                                }                                
                                szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fLeftW, fRightW, fCenterW2);
                                pstreamWriter.WriteLine(szText);
                            }

                            // The strength lines are printed only if some moment exceeds 0.001
                            // kN·m. Each of the two checks below runs independently on its own
                            // maximum.
                            if(fLeftRightWLO > 0.001f ||
                                fMiddleWLO > 0.001f)
                            {
                                // ftk is interpolated from the cube strength held in m_fConcrete,
                                // read as N/mm2 per the printed label.
                                float ftk = GetFtk(TEleDeModelComp.m_fConcrete);
                                szText = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2",TEleDeModelComp.m_fConcrete, ftk);
                                pstreamWriter.WriteLine(szText);
                                if(fLeftRightWLO > 0.001f)
                                {
                                    // Stress = 6M/h² is the bending stress for a 1 m wide
                                    // rectangular section. With M in kN·m and h in metres this
                                    // gives kN/m2, and ×0.001 turns it into N/mm2. Example: M =
                                    // 0.5 and h = 0.1 give 300 kN/m2, that is 0.3 N/mm2.
                                    float fWLT = 6f * fLeftRightWLO / hd / hd * 0.001f;
                                    if(fWLT<=ftk)
                                    {
                                        szText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", fLeftRightWLO,hd, hd,fWLT,ftk);
                                    }
                                    else
                                    {
                                        // When exceeded, the slab report prints 有裂缝, while the
                                        // stair report prints 不满足要求★★★ for the same condition.
                                        szText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝", fLeftRightWLO, hd, hd, fWLT, ftk);
                                    }
                                    pstreamWriter.WriteLine(szText);
                                }
                                if (fMiddleWLO > 0.001f)
                                {
                                    float fWLT = 6f * fMiddleWLO / hd / hd * 0.001f;
                                    if (fWLT <= ftk)
                                    {
                                        szText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", fMiddleWLO, hd, hd, fWLT, ftk);
                                    }
                                    else
                                    {
                                        szText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,有裂缝", fMiddleWLO, hd, hd, fWLT, ftk);
                                    }
                                    pstreamWriter.WriteLine(szText);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the same three-section demoulding report as OutKTBDeModelComp for family
        /// instances whose family name contains 预制楼梯. The differences are that the size comes from
        /// the family symbol, the area follows the inclined flight, and step_zk serves as the
        /// thickness in the stress checks.
        /// </summary>
        public void OutStairDeModelComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // yz is reused later to hold the member volume in cubic metres.
            float yz=0;
            string szText;
            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))//是构件族
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    //只处理预制楼梯
                    if (fi.Symbol.Family.Name.Contains("预制楼梯"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        szText = string.Format("  预制楼梯={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n", GetYZGJName(fi), TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof, TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(szText);
                        float zew = 0;
                        float xxk=0, sk;
                        float hk = zew;
                        sk = zew;
                        xxk = zew;                       
                        // The step sizes are read only after the overall size succeeds; a stair
                        // for which GetPreStairSize returns false is skipped after its header.
                        int stepcount = 16;
                        // These starting values are passed by ref to GetPreStairStepSize. They are
                        // left as they are if that call does not assign them.
                        float step_zk = 0.2f;
                        float szc = 0.22f;
                        float zc = 1.125f;
                        float zkw = 0.5f;
                        float szc2 = 0.22f;
                        float zc2 = 1.125f;
                        float zkw2 = 0.5f;
                        // xxk, sk and hk are printed as the flight width, the stair height and the
                        // horizontal projected length, all in metres until converted for display.
                        if(TGsGlobal.States.GraphGroup.GetPreStairSize(fi.Symbol, ref xxk,ref sk,ref hk))
                        {
                            TGsGlobal.States.GraphGroup.GetPreStairStepSize(fi.Symbol, ref stepcount, 
                                ref step_zk, ref szc, ref zc, ref zkw, ref szc2, ref zc2, ref zkw2);
                            szText = string.Format("  梯段板宽={0}mm,楼梯高={1}mm,水平投影长={2}mm,梯段板厚={3}mm\n", TGsGlobal.mTomm(xxk), TGsGlobal.mTomm(sk), TGsGlobal.mTomm(hk), TGsGlobal.mTomm(step_zk));
                            pstreamWriter.WriteLine(szText);
                        }
                        else
                        {
                            continue;
                        }
                        // The flight thickness taken from step_zk replaces the slab thickness hd
                        // of the slab report in both stress formulas.
                        float xbhd = step_zk;
                        pstreamWriter.WriteLine("1)脱模荷载计算:\n");
                        
                        Parameter pzz = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);//体积 
                        float fv6 = 0;
                        if (pzz != null)
                        {
                            // The cubic-feet volume is converted to cubic metres as in the slab
                            // report. If the parameter is missing, fv6 stays 0.
                            yz = (float)UnitUtils.Convert(pzz.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            fv6 = yz * TEleDeModelComp.m_fConcreteRou;
                            szText = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n",yz,fv6,fv6* TEleDeModelComp.m_fCeof);
                            pstreamWriter.WriteLine(szText);
                        }
                        // The suction area is the width times the sloped length sqrt(height² +
                        // horizontal²). Example: width 1.2 m, height 1.5 m and horizontal 2.0 m
                        // give a slope of 2.5 m and an area of 3.0 m2.
                        float area = xxk* (float)Math.Sqrt(sk*sk+hk*hk);
                        szText = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", area, area * TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(szText);
                        float fzz = 0.0f;
                        // Same rule as for the slab: the larger of factor × self-weight + suction
                        // and 1.5 × self-weight.
                        fzz =  fv6 * TEleDeModelComp.m_fCeof + area * TEleDeModelComp.m_fAtractiveForce;
                        szText = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", fzz, fv6 * 1.5f);
                        pstreamWriter.WriteLine(szText);
                        if (fzz < 1.5f * fv6)
                        {
                            fzz = fv6 * 1.5f;
                        }
                        szText = string.Format("  脱模总荷载={0:F3}kN\n", fzz);
                        pstreamWriter.WriteLine(szText);

                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        int iHangerNum = GetHangerNum(e);
                        // A zero hanger count gives an infinite or NaN share, which fails the
                        // comparison and prints the not-met line.
                        float fDeLoad = fzz / iHangerNum;
                        if (fDeLoad <= TEleDeModelComp.m_fBearingForAHange)
                        {
                            szText = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", iHangerNum, iHangerNum, fDeLoad, TEleDeModelComp.m_fBearingForAHange);
                        }
                        else
                        {
                            szText = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", iHangerNum, iHangerNum, fDeLoad, TEleDeModelComp.m_fBearingForAHange);
                        }
                        pstreamWriter.WriteLine(szText);

                        // The span and cantilever lengths are the same shared TEleDeModelComp
                        // values the slab report uses. They are not taken from the stair geometry.
                        if (TEleDeModelComp.m_fXBLLeftLength > 0.01f ||
                            TEleDeModelComp.m_fXBLRightLength > 0.01f ||
                            TEleDeModelComp.m_fLength1 > 0.01f ||
                            TEleDeModelComp.m_fLength2 > 0.01f
                            )
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");

                            float fLeftRightWLO = 0;
                            float fMiddleWLO = 0;
                            // fq uses the inclined area, so it is the load per square metre of the
                            // sloped flight, acting on a 1 m strip.
                            float fq = fzz / area;
                            szText = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m", fq);
                            pstreamWriter.WriteLine(szText);


                            float fLeftW = 0;
                            float fRightW = 0;
                            if (TEleDeModelComp.m_fXBLLeftLength > 0.01f)
                            {
                                fLeftW = 0.5f * fq * TEleDeModelComp.m_fXBLLeftLength * TEleDeModelComp.m_fXBLLeftLength;
                                if (fLeftRightWLO < fLeftW)
                                {
                                    fLeftRightWLO = fLeftW;
                                }
                                szText = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleDeModelComp.m_fXBLLeftLength, TEleDeModelComp.m_fXBLLeftLength, fLeftW);
                                pstreamWriter.WriteLine(szText);
                            }
                            if (TEleDeModelComp.m_fXBLRightLength > 0.01f)
                            {
                                fRightW = 0.5f * fq * TEleDeModelComp.m_fXBLRightLength * TEleDeModelComp.m_fXBLRightLength;
                                if (fLeftRightWLO < fRightW)
                                {
                                    fLeftRightWLO = fRightW;
                                }
                                szText = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleDeModelComp.m_fXBLRightLength, TEleDeModelComp.m_fXBLRightLength, fRightW);
                                pstreamWriter.WriteLine(szText);
                            }
                            float fMiddleW = 0;
                            // The continuous-beam treatment is identical to the slab report: a
                            // middle support moment on the longer span, and each span's mid moment
                            // reduced by the mean of its end moments.
                            if (TEleDeModelComp.m_fLength1 > 0.01f && TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                if (TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                                {
                                    fMiddleW = fq * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 12.0f;
                                    szText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fMiddleW);
                                }
                                else
                                {
                                    fMiddleW = fq * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 12.0f;
                                    szText = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fq, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fMiddleW);
                                }
                                if (fLeftRightWLO < fMiddleW)
                                {
                                    fLeftRightWLO = fMiddleW;
                                }
                                pstreamWriter.WriteLine(szText);

                                float fCenterW1 = fq * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8f - (fLeftW + fMiddleW) / 2;
                                float fCenterW2 = fq * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8f - (fRightW + fMiddleW) / 2;
                                if (fCenterW1 > fCenterW2)
                                {

                                    if (fMiddleWLO < fCenterW1)
                                    {
                                        fMiddleWLO = fCenterW1;
                                    }
                                    szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, 
                                        TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fLeftW, fMiddleW, fCenterW1);
                                }
                                else
                                {
                                    if (fMiddleWLO < fCenterW2)
                                    {
                                        fMiddleWLO = fCenterW2;
                                    }
                                    szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fRightW, fMiddleW, fCenterW2);
                                }
                                pstreamWriter.WriteLine(szText);

                            }
                            else if (TEleDeModelComp.m_fLength1 > 0.01f)
                            {
                                float fCenterW1 = fq * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8f - (fLeftW + fRightW) / 2;
                                if (fMiddleWLO < fCenterW1)
                                {
                                    fMiddleWLO = fCenterW1;
                                }
                                szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fLeftW, fRightW, fCenterW1);
                                pstreamWriter.WriteLine(szText);
                            }
                            else if (TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                float fCenterW2 = fq * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8f - (fRightW + fLeftW) / 2;
                                if (fMiddleWLO < fCenterW2)
                                {
                                    fMiddleWLO = fCenterW2;
                                }
                                szText = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fq, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fLeftW, fRightW, fCenterW2);
                                pstreamWriter.WriteLine(szText);
                            }

                            // The stress checks below run only if a positive moment above 0.001
                            // kN·m was found.
                            if (fLeftRightWLO > 0.001f ||
                                fMiddleWLO > 0.001f)
                            {
                                float ftk = GetFtk(TEleDeModelComp.m_fConcrete);
                                szText = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2", TEleDeModelComp.m_fConcrete, ftk);
                                pstreamWriter.WriteLine(szText);
                                if (fLeftRightWLO > 0.001f)
                                {
                                    // Uses 6M/t² × 0.001 with the flight thickness t in metres,
                                    // giving N/mm2 for a 1 m strip.
                                    float fWLT = 6f * fLeftRightWLO / xbhd/ xbhd * 0.001f;
                                    if (fWLT <= ftk)
                                    {
                                        szText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", fLeftRightWLO, xbhd, xbhd, fWLT, ftk);
                                    }
                                    else
                                    {
                                        szText = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★", fLeftRightWLO, xbhd, xbhd, fWLT, ftk);
                                    }
                                    pstreamWriter.WriteLine(szText);
                                }
                                if (fMiddleWLO > 0.001f)
                                {
                                    float fWLT = 6f * fMiddleWLO / xbhd/ xbhd * 0.001f;
                                    if (fWLT <= ftk)
                                    {
                                        szText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", fMiddleWLO, xbhd, xbhd, fWLT, ftk);
                                    }
                                    else
                                    {
                                        szText = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★", fMiddleWLO, xbhd, xbhd, fWLT, ftk);
                                    }
                                    pstreamWriter.WriteLine(szText);
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a tensile strength value for a cube strength fCnum. It interpolates linearly in
        /// a 14-entry table whose index i corresponds to 15 + 5i, so the table covers 15 to 80.
        /// </summary>
        public float GetFtk(float fCnum)
        {
            //标准值

            float[] fft = new float[14];
            fft[0] =1.27f;//15N/mm2
            fft[1]=1.54f;
            fft[2]=1.78f;
            fft[3]=2.01f;
            fft[4]=2.20f;
            fft[5]=2.39f;
            fft[6]=2.51f;
            fft[7]=2.64f;
            fft[8]=2.74f;
            fft[9]=2.85f;
            fft[10]=2.93f;
            fft[11]=2.99f;
            fft[12]=3.05f;
            fft[13]=3.11f;//运用插入直线法还可计算更大混凝土强度的值；

            float fTq;
            // Adding 0.99 before truncating rounds the step count up, except for fractions under
            // 0.01 of a step. Example: fCnum = 32 gives 3.4 + 0.99 = 4.39, so 4. fCnum = 30 gives
            // 3.99, so 3. Any value at or below 15 gives 0.
            int iFtNum = (int)((fCnum - 15f) / 5f+0.99f);
            if(iFtNum<0)
            {
                iFtNum = 0;
            }
            // The cap at 13 means strengths above 80 still use the last pair of entries. The
            // result is then extrapolated along that final segment: fCnum = 90 gives 3.05 + 15 ×
            // 0.06 / 5 = 3.23.
            if(iFtNum>13)
            {
                iFtNum = 13;
            }
            // Index 0, reached for any fCnum up to just above 15, returns the first entry
            // unchanged, so lower strengths are not extrapolated downwards.
            if(iFtNum==0)
            {
                fTq = fft[0];
            }
            else
            {
                // Interpolates between entries iFtNum−1 and iFtNum, starting from strength 15 +
                // 5(iFtNum−1). Example: fCnum = 32 gives 2.01 + 2 × (2.20 − 2.01) / 5 = 2.086.
                // fCnum = 30 gives exactly the entry for 30, 2.01.
                fTq = fft[iFtNum-1] + (fCnum-5*(iFtNum-1) - 15f) * (fft[iFtNum] - fft[iFtNum - 1]) / (5.0f);
            }
            return fTq;
        }
        /// <summary>
        /// Returns a design tensile strength for cube strength fCnum. It uses its own table with
        /// the same 15 + 5i index, the same clamping to 0..13 and the same linear interpolation as
        /// GetFtk.
        /// </summary>
        public float GetFt(float fCnum)
        {
            //设计值
          
            float[] fft = new float[14];
            fft[0] = 0.91f;//15N/mm2
            fft[1] = 1.10f;
            fft[2] = 1.27f;
            fft[3] = 1.43f;
            fft[4] = 1.57f;
            fft[5] = 1.71f;
            fft[6] = 1.80f;
            fft[7] = 1.89f;
            fft[8] = 1.96f;
            fft[9] = 2.04f;
            fft[10] = 2.09f;
            fft[11] = 2.14f;
            fft[12] = 2.18f;
            fft[13] = 2.22f;//运用插入直线法还可计算更大混凝土强度的值；
            float fTq;
            // Same rounding as in GetFtk. Example: fCnum = 25 gives 2 + 0.99, so 2, and the result
            // is 1.10 + 5 × 0.17 / 5 = 1.27, the entry for 25.
            int iFtNum = (int)((fCnum - 15f) / 5f + 0.99f);
            if (iFtNum < 0)
            {
                iFtNum = 0;
            }
            if (iFtNum > 13)
            {
                iFtNum = 13;
            }
            if (iFtNum == 0)
            {
                fTq = fft[0];
            }
            else
            {
                fTq = fft[iFtNum - 1] + (fCnum-5*(iFtNum-1)- 15f) * (fft[iFtNum] - fft[iFtNum - 1]) / (5.0f);
            }
            return fTq;
        }     
        /*
         * 单构件起吊验算
         */
        public bool SinglePMLiftComp(FilteredElementCollector collector, double dx0, double dy0, Level pLevel,string szName)
        {
            // Scans the collector for a family instance on pLevel that matches szName and lies
            // under the point (dx0, dy0). It runs the lifting check on the first such instance
            // only, returning true, and returns false if none is found.
            foreach (Element e in collector.ToElements())
            {
                if (e.GetType() == typeof(FamilyInstance))//是构件族
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Only instances whose level id equals pLevel's id are considered.
                    if(fi.LevelId == pLevel.Id)
                    {
                        // A direct keyword match on szName always qualifies. The category 其它预制构件
                        // instead selects families containing 预制 that contain none of the five
                        // listed keywords (预制墙, 预制柱, 预制梁, 叠合底板, 预制楼梯).
                        if(fi.Symbol.Family.Name.Contains(szName) ||
                            (szName== "其它预制构件" &&
                            !fi.Symbol.Family.Name.Contains("预制墙")&&
                            !fi.Symbol.Family.Name.Contains("预制柱") &&
                            !fi.Symbol.Family.Name.Contains("预制梁") &&
                            !fi.Symbol.Family.Name.Contains("叠合底板") &&
                            !fi.Symbol.Family.Name.Contains("预制楼梯") &&
                            fi.Symbol.Family.Name.Contains("预制")
                            ))
                        {
                            // OnFamilyInstanceGraph decides whether the point falls on this
                            // instance. The method returns at the first hit, so overlapping
                            // instances beyond it are never checked.
                            if(OnFamilyInstanceGraph(dx0,dy0,fi))
                            {
                                //计算过程                            
                                TLinkedList<Element> eList = new TLinkedList<Element>();
                                eList.AddLast(e);                       
                                LiftComp(eList);
                                eList.Clear();
                                return true;
                            }

                        }
                    }
                }
            }
            return false;
        }

        /*
       多构件框起吊验算
        */
        public bool RectPMLiftComp(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, bool bRectCross,
            bool bCol, bool bWall, bool bBeam, bool bSlab, bool bStair, bool bGraph)
        {
            // With every category flag off, nothing could be selected, so the scan is skipped and
            // false is returned.
            if (!bCol&& !bWall&& !bBeam&& !bSlab&& !bStair&& !bGraph)
            {
                return false;
            }
            TLinkedList<Element> eList = new TLinkedList<Element>();
            foreach (Element e in collector.ToElements())
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    if (fi.LevelId == pLevel.Id)
                    {
                        // The rectangle test and bRectCross are applied first. The keyword chain
                        // then takes the first match in the order 预制柱, 预制墙, 预制梁, 叠合底板, 预制楼梯, other
                        // 预制. A name containing two keywords is therefore judged only by the
                        // earlier one's flag.
                        if (RectFamilyInstanceGraph(dx1, dy1,dx2, dy2, bRectCross, fi))
                        {
                            //计算
                            if(fi.Symbol.Family.Name.Contains("预制柱"))
                            {
                                if (bCol)
                                {
                                    eList.AddLast(e);
                                }
                            }
                            else if (fi.Symbol.Family.Name.Contains("预制墙"))
                            {
                                if (bWall)
                                {
                                    eList.AddLast(e);
                                }
                            }
                            else if (fi.Symbol.Family.Name.Contains("预制梁"))
                            {
                                if (bBeam)
                                {
                                    eList.AddLast(e);
                                }
                            }
                            else if(fi.Symbol.Family.Name.Contains("叠合底板"))
                            {
                                if (bSlab)
                                {
                                    eList.AddLast(e);
                                }
                            }
                            else if(fi.Symbol.Family.Name.Contains("预制楼梯"))
                            {
                                if (bStair)
                                {
                                    eList.AddLast(e);
                                }
                            }
                            else if(fi.Symbol.Family.Name.Contains("预制"))
                            {
                                if (bGraph)
                                {
                                    eList.AddLast(e);
                                }
                            }

                        }
                    }
                }

            }
            // LiftComp is called once with all collected instances. True is returned only when at
            // least one was selected.
            if (eList.Count > 0)
            {
                LiftComp(eList);
                eList.Clear();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies an IList&lt;Element&gt; into a new TLinkedList&lt;Element&gt; and calls LiftComp
        /// with that list. An empty input returns at once without a call.
        /// </summary>
        public void LiftComp(IList<Element> eeList)
        {
            if (eeList.Count <= 0)
            {
                return;
            }
            TLinkedList<Element> eList = new TLinkedList<Element>();
            foreach (Element e in eeList)
            {               
                    eList.AddLast(e);
            }
            // The copy has the same element count as the input, so this call is made whenever the
            // input was not empty. The list is cleared after use.
            if (eList.Count > 0)
            {
                LiftComp(eList);
                eList.Clear();
            }
        }
    }
}
