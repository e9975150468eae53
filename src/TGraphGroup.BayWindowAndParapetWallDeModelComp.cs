/*
 * Writes the demoulding check report for precast bay windows, parapet wall bodies and parapet
 * copings to a text stream, one block per matching element. Each method walks the element list and
 * keeps exact FamilyInstance objects whose family name contains its filter text. It prints a
 * header with the shared factors from TEleDeModelComp, then looks up the element's dimensions and
 * drops the rest of the block if that lookup fails. The demoulding load is the larger of dynamic
 * factor times weight plus suction, and 1.5 times the weight, and it is split evenly over the
 * count from GetHangerNum. The two parapet methods then check concrete tension on a 1 m strip,
 * using cantilever, support and midspan moments built from static span lengths, against GetFtk.
 */
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PrivoNiaTools;
using System.Windows;
using Autodesk.Revit.DB.IFC;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Reports the load and hanger check for each bay-window element, with no tension check
        /// after it. All factors are static fields on TEleDeModelComp read at the time of the call,
        /// so every element in one call is checked with the same values.
        /// </summary>
        public void OutBayWindowDeModelComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // These dimensions are declared outside the loop and passed by ref. An element whose
            // size lookup fails is skipped after its header.
            float a = 0, b = 0, c = 0;
            string str;

            foreach (Element ele in eList)
            {
                // The test is an exact type match, so only elements whose runtime type is
                // FamilyInstance itself pass; any other element in the list is ignored without
                // output.
                if (ele.GetType() != typeof(FamilyInstance)) continue;

                var elementFamilyInstance = (FamilyInstance)ele;
                // Selection is by substring of the family name, so any family whose name contains
                // the filter text is reported here, whatever its type name.
                if (!elementFamilyInstance.Symbol.Family.Name.Contains("预制凸窗")) continue;
                // The format strings end in \n and WriteLine adds its own line break, so each
                // printed item is followed by a blank line.
                pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                //输出
                str = string.Format("  预制凸窗={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n",
                                    elementFamilyInstance.Symbol.Name, TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof, TEleDeModelComp.m_fAtractiveForce);
                pstreamWriter.WriteLine(str);

                //获取预制墙尺寸
                if (TGsGlobal.States.GraphGroup.GetPreBayWindowSize(elementFamilyInstance, ref a, ref b, ref c))
                {
                    //输出
                    str = string.Format("  凸窗长={0}mm,宽={1}mm,高={2}mm\n", TGsGlobal.mTomm(c), TGsGlobal.mTomm(a), TGsGlobal.mTomm(b));
                    // The header prints c as length, a as width and b as height, which is not the
                    // ref order; b and c are the two used for the face area below.
                    pstreamWriter.WriteLine(str);
                }
                else
                {
                    // On a failed lookup the separator and header are already written, so the
                    // report keeps a header with no calculation under it.
                    continue;
                }

                //输出
                pstreamWriter.WriteLine("1)脱模荷载计算:\n");

                //体积(m3)
                Parameter pParamter = ele.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                // fLoad stays 0 when the element has no computed volume parameter; the area and
                // total-load lines are still printed, and the 1.5-times-weight floor then has no
                // effect.
                float fVolume = 0;
                float fLoad = 0;
                if (pParamter != null)
                {
                    // Revit returns the volume in its internal cubic feet, and converting to cubic
                    // metres lets the kN/m3 unit weight give kN. For example 28.25 ft3 is about
                    // 0.8 m3, and at a unit weight of 25 that is a weight of 20 kN.
                    fVolume = (float)UnitUtils.Convert(pParamter.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);

                    //自重
                    fLoad = fVolume * TEleDeModelComp.m_fConcreteRou;

                    //输出
                    str = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n", fVolume, fLoad, fLoad * TEleDeModelComp.m_fCeof);
                    pstreamWriter.WriteLine(str);
                }

                //面积
                float fArea = b * c;
                // The hole lookup fills four values, but only d3*d4 is taken off the b*c face. For
                // example b = 2, c = 3 and a 1 by 1.5 opening give 6 - 1.5 = 4.5 m2.
                float d1 = 0, d2 = 0, d3 = 0, d4 = 0;
                if (TGsGlobal.States.GraphGroup.GetPreWallHoleSize(elementFamilyInstance, ref d1, ref d2, ref d3, ref d4))
                {
                    fArea -= d3 * d4;
                }

                //输出
                str = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", fArea, fArea * TEleDeModelComp.m_fAtractiveForce);
                pstreamWriter.WriteLine(str);

                //脱模总荷载
                float f = 0;
                // The dynamic factor applies to the weight and suction to the face area. With
                // weight 20 kN, factor 1.2, area 2 m2 and suction 1.5 kN/m2 this gives 24 + 3 = 27
                // kN.
                f = fLoad * TEleDeModelComp.m_fCeof + fArea * TEleDeModelComp.m_fAtractiveForce;

                //输出
                str = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", f, fLoad * 1.5f);
                pstreamWriter.WriteLine(str);
                // From here on the load is at least 1.5 times the weight. With the numbers above,
                // 1.5*20 = 30 exceeds 27, so f becomes 30 kN, while the line just written still
                // shows 27 beside the floor.
                if (f < 1.5f * fLoad)
                    f = 1.5f * fLoad;

                ///输出
                str = string.Format("  脱模总荷载={0:F3}kN\n", f);
                pstreamWriter.WriteLine(str);

                //输出
                pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                //吊件数量
                int iNum = this.GetHangerNum(ele);
                // The total is shared equally among the hangers, and GetHangerNum never returns
                // less than 2, so the divisor is positive. With f = 30 kN and 4 hangers, each
                // carries 7.5 kN.
                float fInternalForce = f / iNum;
                // A hanger passes when its share is at most the standard capacity, so equality
                // passes; failing lines end with the star marker.
                if (fInternalForce <= TEleDeModelComp.m_fBearingForAHange)
                    str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", iNum, iNum, fInternalForce, TEleDeModelComp.m_fBearingForAHange);
                else
                    str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", iNum, iNum, fInternalForce, TEleDeModelComp.m_fBearingForAHange);
                pstreamWriter.WriteLine(str);
            }
        }

        /// <summary>
        /// Runs the same load and hanger steps as the bay-window method for parapet wall bodies,
        /// then adds a concrete tension check using a as the section depth. The face area is b*c
        /// with no opening deduction, and the span lengths in the moment check are static, so every
        /// element in the list uses the same spans.
        /// </summary>
        public void OutParapetWallDeModelCompForBranch(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // These keep their values between iterations and are read only after a size lookup
            // that returned true.
            float a = 0,b = 0,c = 0;
            string str;

            foreach (Element ele in eList)
            {
                if (ele.GetType() != typeof(FamilyInstance)) continue;

                var elementFamilyInstance = (FamilyInstance)ele;
                // Only wall-body families pass here; coping families are matched by
                // OutParapetWallDeModelCompForSlab instead, which uses the same size lookup.
                if (!elementFamilyInstance.Symbol.Family.Name.Contains("预制女儿墙墙身")) continue;
                pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                //输出
                str = string.Format("  预制女儿墙墙身={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n",
                                    elementFamilyInstance.Symbol.Name, TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof, TEleDeModelComp.m_fAtractiveForce);
                pstreamWriter.WriteLine(str);

                //获取预制墙尺寸
                if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(elementFamilyInstance, ref a, ref b, ref c))
                {
                    //输出
                    str = string.Format("  墙长={0}mm,墙宽={1}mm,墙高={2}mm\n", TGsGlobal.mTomm(c), TGsGlobal.mTomm(a), TGsGlobal.mTomm(b));
                    // As in the bay-window header, c prints as length, a as width and b as height,
                    // and a later becomes the depth in the stress formula.
                    pstreamWriter.WriteLine(str);
                }
                else
                {
                    // A skipped element gets no load, hanger or tension lines, only its separator
                    // and name header.
                    continue;
                }

                //输出
                pstreamWriter.WriteLine("1)脱模荷载计算:\n");

                //体积(m3)
                Parameter pParamter = ele.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                float fVolume = 0;
                float fLoad = 0;
                if (pParamter != null)
                {
                    fVolume = (float)UnitUtils.Convert(pParamter.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);

                    //自重
                    fLoad = fVolume * TEleDeModelComp.m_fConcreteRou;

                    //输出
                    str = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n", fVolume, fLoad, fLoad * TEleDeModelComp.m_fCeof);
                    pstreamWriter.WriteLine(str);
                }

                //面积
                float fArea = b * c; 

                //输出
                str = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", fArea, fArea * TEleDeModelComp.m_fAtractiveForce);
                pstreamWriter.WriteLine(str);

                //脱模总荷载
                float f = 0;
                f = fLoad * TEleDeModelComp.m_fCeof + fArea * TEleDeModelComp.m_fAtractiveForce;

                //输出
                str = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", f, fLoad * 1.5f);
                pstreamWriter.WriteLine(str);
                // This is the same 1.5-times-weight floor as in the bay-window block, and the
                // tension check below uses the raised f.
                if (f < 1.5f * fLoad)
                    f = 1.5f * fLoad;

                ///输出
                str = string.Format("  脱模总荷载={0:F3}kN\n", f);
                pstreamWriter.WriteLine(str);

                //输出
                pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                //吊件数量
                int iNum = this.GetHangerNum(ele);
                // iNum comes only from the static hanger count, so every element is divided by the
                // same number.
                float fInternalForce = f/iNum;
                if (fInternalForce <= TEleDeModelComp.m_fBearingForAHange)
                    str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",iNum, iNum, fInternalForce, TEleDeModelComp.m_fBearingForAHange);
                else
                    str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",iNum, iNum, fInternalForce, TEleDeModelComp.m_fBearingForAHange);
                pstreamWriter.WriteLine(str);
                // Section 3 is written only when at least one cantilever or span length exceeds
                // 0.01; if all four are at or below that, the element's block ends after the
                // hanger check.
                if(TEleDeModelComp.m_fXBLLeftLength > 0.01f || TEleDeModelComp.m_fXBLRightLength > 0.01f || TEleDeModelComp.m_fLength1 > 0.01f ||TEleDeModelComp.m_fLength2 > 0.01f)
                {
                    pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                    // fMomentForHanger collects the largest moment over the cantilevers and the
                    // middle support, and fMomentForMiddle the largest midspan moment. Both start
                    // at 0, so a side whose branch does not run stays 0, and the later 0.001 tests
                    // skip it.
                    float fMomentForHanger,fMomentForMiddle;
                    fMomentForHanger = fMomentForMiddle = 0;
                    // q is the total demoulding load divided by the face area (kN/m2). Numerically
                    // it is used as a line load on a strip 1 m wide, so the moments below are per
                    // metre of width.
                    float fLineLoad = f/fArea;

                    //输出
                    str = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m", fLineLoad);
                    pstreamWriter.WriteLine(str);
                    // The left and right cantilever moments are kept apart because the midspan
                    // formulas subtract them; each stays 0 when its overhang is absent.
                    float fMomentForHangerLeft,fMomentForHangerRight;
                    fMomentForHangerLeft = fMomentForHangerRight = 0;
                    if (TEleDeModelComp.m_fXBLLeftLength > 0.01f)
                    {  
                        // The cantilever moment is q*l*l/2, so q = 2 kN/m and a left overhang of
                        // 0.5 m give 0.25 kN.m.
                        fMomentForHangerLeft = 0.5f*fLineLoad*TEleDeModelComp.m_fXBLLeftLength*TEleDeModelComp.m_fXBLLeftLength;
                        if(fMomentForHanger < fMomentForHangerLeft)
                            fMomentForHanger = fMomentForHangerLeft;

                        //输出
                        str = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",fLineLoad,TEleDeModelComp.m_fXBLLeftLength,TEleDeModelComp.m_fXBLLeftLength,fMomentForHangerLeft);
                        pstreamWriter.WriteLine(str);
                    }

                    if (TEleDeModelComp.m_fXBLRightLength > 0.01f)
                    {  
                        // This mirrors the left side for the right overhang, so the larger of the
                        // two cantilever moments becomes the hanger-side moment.
                        fMomentForHangerRight = 0.5f*fLineLoad*TEleDeModelComp.m_fXBLRightLength*TEleDeModelComp.m_fXBLRightLength;
                        if(fMomentForHanger < fMomentForHangerRight)
                            fMomentForHanger = fMomentForHangerRight;

                        //输出
                        str = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",fLineLoad,TEleDeModelComp.m_fXBLRightLength,TEleDeModelComp.m_fXBLRightLength,fMomentForHangerRight);
                        pstreamWriter.WriteLine(str);
                    }

                    // With two spans there is a middle support, whose moment is q*l*l/12 on the
                    // longer span. Equal spans go to the else branch and give the same value. For
                    // q = 2 and spans 2 and 1.5, it is 2*4/12 ≈ 0.667 kN.m.
                    if(TEleDeModelComp.m_fLength1 > 0.01f && TEleDeModelComp.m_fLength2 > 0.01f)
                    {
                        float fMomentForMiddleSmall = 0;

                        if(TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                        {
                            fMomentForMiddleSmall = fLineLoad*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/12;

                            //输出
                            str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",fLineLoad,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,fMomentForMiddleSmall);
                        }
                        else 
                        {
                            fMomentForMiddleSmall = fLineLoad*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/12;

                            //输出
                            str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",fLineLoad,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,fMomentForMiddleSmall);
                        }

                        // The support moment competes with the cantilever moments for the
                        // hanger-side maximum, so with the numbers above it replaces 0.25 with
                        // 0.667.
                        if(fMomentForHanger < fMomentForMiddleSmall)
                            fMomentForHanger = fMomentForMiddleSmall;

                        // The support line is written after the maximum is updated, but str
                        // already holds the text built in whichever branch ran.
                        pstreamWriter.WriteLine(str);

                        // Each span's midspan moment is q*l*l/8 less the mean of its end moments.
                        // Span 1 lies between the left cantilever and the middle support, and span
                        // 2 between the middle support and the right cantilever. For q = 2, span 1
                        // gives 1 - (0.25+0.667)/2 ≈ 0.542 and span 2 gives 0.5625 - (0+0.667)/2 ≈
                        // 0.229.
                        float fMoment1 = fLineLoad*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/8 - (fMomentForHangerLeft+fMomentForMiddleSmall)/2;
                        float fMoment2 = fLineLoad*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/8 - (fMomentForHangerRight+fMomentForMiddleSmall)/2;
                        // Only the larger of the two midspan moments is printed and kept; on a tie
                        // the else branch reports span 2.
                        if(fMoment1 > fMoment2)
                        {
                            if(fMomentForMiddle < fMoment1)
                                fMomentForMiddle = fMoment1;

                            //输出
                            str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",fLineLoad,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,fMomentForHangerLeft,fMomentForMiddleSmall,fMoment1);
                        }
                        else
                        {
                            if(fMomentForMiddle < fMoment2)
                                fMomentForMiddle = fMoment2;

                            //输出
                            str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",fLineLoad,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,fMomentForHangerRight,fMomentForMiddleSmall,fMoment2);
                        }
                        pstreamWriter.WriteLine(str);
                    }
                    else if(TEleDeModelComp.m_fLength1 > 0.01f)
                    {
                        // With a single span there is no middle support, so both cantilever
                        // moments act as that span's end moments.
                        float fMoment1 = fLineLoad*TEleDeModelComp.m_fLength1*TEleDeModelComp.m_fLength1/8 - (fMomentForHangerLeft+fMomentForHangerRight)/2;
                        if(fMomentForMiddle < fMoment1)
                            fMomentForMiddle = fMoment1;

                        //输出
                        str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",fLineLoad,TEleDeModelComp.m_fLength1,TEleDeModelComp.m_fLength1,fMomentForHangerLeft,fMomentForHangerRight,fMoment1);
                        pstreamWriter.WriteLine(str);
                    }
                    else if(TEleDeModelComp.m_fLength2 > 0.01f)
                    {
                        // This single-span case for m_fLength2 is reached only when m_fLength1 is
                        // at or below 0.01, and it uses the same formula as the case above.
                        float fMoment1 = fLineLoad*TEleDeModelComp.m_fLength2*TEleDeModelComp.m_fLength2/8 - (fMomentForHangerRight+fMomentForHangerLeft)/2;
                        if(fMomentForMiddle < fMoment1)
                            fMomentForMiddle = fMoment1;

                        //输出
                        str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",fLineLoad,TEleDeModelComp.m_fLength2,TEleDeModelComp.m_fLength2,fMomentForHangerLeft,fMomentForHangerRight,fMoment1);
                        pstreamWriter.WriteLine(str);
                    }

                    // The strength lines are written only if some kept moment exceeds 0.001. A
                    // negative midspan result never replaces the initial 0, so it is never
                    // checked.
                    if(fMomentForHanger > 0.001f || fMomentForMiddle > 0.001f)
                    {
                        //混凝土抗拉强度标准值
                        float fFtk = this.GetFtk(TEleDeModelComp.m_fConcrete);

                        //输出
                        str = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2",TEleDeModelComp.m_fConcrete,fFtk);
                        pstreamWriter.WriteLine(str);
                        // The stress uses the section modulus of a 1 m wide strip, t*t/6, with t =
                        // a. With M in kN.m and a in m, 6*M/a/a is in kN/m2, and the 0.001 factor
                        // turns that into N/mm2. For example M = 0.5 and a = 0.1 give 300 * 0.001
                        // = 0.3.
                        if(fMomentForHanger > 0.001f)
                        {
                            //吊点弯矩(kN.m)---1kN.m=1000000N.mm
                            float fStressForHanger = 6*fMomentForHanger/a/a*0.001f;
                            // The check passes when the stress does not exceed the tensile value,
                            // so equality passes.
                            if(fStressForHanger <= fFtk)

                                //输出
                                str = string.Format("  吊点应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",fMomentForHanger,a,a,fStressForHanger,fFtk);
                            else  
                                //输出
                                str = string.Format("  吊点应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",fMomentForHanger,a,a,fStressForHanger,fFtk);

                            pstreamWriter.WriteLine(str);
                        }

                        // The midspan check uses the same strip section and unit factor, applied
                        // to the kept midspan moment.
                        if(fMomentForMiddle > 0.001f)
                        {
                            //跨中弯矩(kN.m)---1kN.m=1000000N.mm
                            float fStressForMiddle = 6*fMomentForMiddle/a/a*0.001f;
                            if(fStressForMiddle <= fFtk)

                                //输出
                                str = string.Format("  跨中应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",fMomentForMiddle,a,a,fStressForMiddle,fFtk);
                            else  
                                //输出
                                str = string.Format("  跨中应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",fMomentForMiddle,a,a,fStressForMiddle,fFtk);

                            pstreamWriter.WriteLine(str);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles parapet copings with the same steps as the wall-body method, with two
        /// differences. The face area is a*c, plus 0.14*a for families whose name also contains the
        /// corner marker. The tension check divides by b rather than a, as its printed label shows.
        /// </summary>
        public void OutParapetWallDeModelCompForSlab(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            float a = 0, b = 0, c = 0;
            string str;

            foreach (Element ele in eList)
            {
                if (ele.GetType() != typeof(FamilyInstance)) continue;

                var elementFamilyInstance = (FamilyInstance) ele;
                // Only coping families pass here, although they share GetPreParapetWallSize with
                // the wall bodies.
                if (!elementFamilyInstance.Symbol.Family.Name.Contains("预制女儿墙压顶")) continue;
                pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                //输出
                str = string.Format("  预制女儿墙压顶={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n",
                                    elementFamilyInstance.Symbol.Name, TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof,
                                    TEleDeModelComp.m_fAtractiveForce);
                pstreamWriter.WriteLine(str);

                //获取预制墙尺寸
                if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(elementFamilyInstance, ref a, ref b, ref c))
                {
                    //输出
                    str = string.Format("  压顶长={0}mm,压顶宽={1}mm,压顶高={2}mm\n", TGsGlobal.mTomm(c), TGsGlobal.mTomm(a), TGsGlobal.mTomm(b));
                    pstreamWriter.WriteLine(str);
                }
                else
                {
                    continue;
                }

                //输出
                pstreamWriter.WriteLine("1)脱模荷载计算:\n");

                //体积(m3)
                Parameter pParamter = ele.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                float fVolume = 0;
                float fLoad = 0;
                if (pParamter != null)
                {
                    fVolume = (float)UnitUtils.Convert(pParamter.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);

                    //自重
                    fLoad = fVolume * TEleDeModelComp.m_fConcreteRou;

                    //输出
                    str = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n", fVolume, fLoad, fLoad * TEleDeModelComp.m_fCeof);
                    pstreamWriter.WriteLine(str);
                }

                //面积
                float fArea = a * c;
                // The face area here is a*c, not the b*c used for wall bodies. With the corner
                // marker, a = 0.3 and c = 2 give 0.6 + 0.042 = 0.642 m2.
                if(elementFamilyInstance.Symbol.Family.Name.Contains("有拐角"))
                    fArea += 0.14f*a;

                //输出
                str = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", fArea, fArea * TEleDeModelComp.m_fAtractiveForce);
                pstreamWriter.WriteLine(str);

                //脱模总荷载
                float f = 0;
                f = fLoad * TEleDeModelComp.m_fCeof + fArea * TEleDeModelComp.m_fAtractiveForce;

                //输出
                str = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", f, fLoad * 1.5f);
                pstreamWriter.WriteLine(str);
                if (f < 1.5f * fLoad)
                    f = 1.5f * fLoad;

                ///输出
                str = string.Format("  脱模总荷载={0:F3}kN\n", f);
                pstreamWriter.WriteLine(str);

                //输出
                pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                //吊件数量
                int iNum = this.GetHangerNum(ele);
                float fInternalForce = f / iNum;
                if (fInternalForce <= TEleDeModelComp.m_fBearingForAHange)
                    str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", iNum, iNum, fInternalForce,
                                        TEleDeModelComp.m_fBearingForAHange);
                else
                    str = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", iNum, iNum, fInternalForce,
                                        TEleDeModelComp.m_fBearingForAHange);
                pstreamWriter.WriteLine(str);
                if (TEleDeModelComp.m_fXBLLeftLength > 0.01f || TEleDeModelComp.m_fXBLRightLength > 0.01f || TEleDeModelComp.m_fLength1 > 0.01f ||
                    TEleDeModelComp.m_fLength2 > 0.01f)
                {
                    pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                    float fMomentForHanger, fMomentForMiddle;
                    fMomentForHanger = fMomentForMiddle = 0;
                    // q divides by the coping's a*c area, including any corner addition, so the
                    // same total load gives a different q from a wall body of the same size.
                    float fLineLoad = f / fArea;

                    //输出
                    str = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m", fLineLoad);
                    pstreamWriter.WriteLine(str);
                    float fMomentForHangerLeft, fMomentForHangerRight;
                    fMomentForHangerLeft = fMomentForHangerRight = 0;
                    if (TEleDeModelComp.m_fXBLLeftLength > 0.01f)
                    {
                        fMomentForHangerLeft = 0.5f * fLineLoad * TEleDeModelComp.m_fXBLLeftLength * TEleDeModelComp.m_fXBLLeftLength;
                        if (fMomentForHanger < fMomentForHangerLeft)
                            fMomentForHanger = fMomentForHangerLeft;

                        //输出
                        str = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fLineLoad, TEleDeModelComp.m_fXBLLeftLength,
                                            TEleDeModelComp.m_fXBLLeftLength, fMomentForHangerLeft);
                        pstreamWriter.WriteLine(str);
                    }

                    if (TEleDeModelComp.m_fXBLRightLength > 0.01f)
                    {
                        fMomentForHangerRight = 0.5f * fLineLoad * TEleDeModelComp.m_fXBLRightLength * TEleDeModelComp.m_fXBLRightLength;
                        if (fMomentForHanger < fMomentForHangerRight)
                            fMomentForHanger = fMomentForHangerRight;

                        //输出
                        str = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", fLineLoad, TEleDeModelComp.m_fXBLRightLength,
                                            TEleDeModelComp.m_fXBLRightLength, fMomentForHangerRight);
                        pstreamWriter.WriteLine(str);
                    }

                    // From here the moment steps match the wall-body method term for term; only
                    // the section depth in the stress check differs.
                    if (TEleDeModelComp.m_fLength1 > 0.01f && TEleDeModelComp.m_fLength2 > 0.01f)
                    {
                        float fMomentForMiddleSmall = 0;

                        if (TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                        {
                            fMomentForMiddleSmall = fLineLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 12;

                            //输出
                            str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fLineLoad, TEleDeModelComp.m_fLength1,
                                                TEleDeModelComp.m_fLength1, fMomentForMiddleSmall);
                        }
                        else
                        {
                            fMomentForMiddleSmall = fLineLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 12;

                            //输出
                            str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", fLineLoad, TEleDeModelComp.m_fLength2,
                                                TEleDeModelComp.m_fLength2, fMomentForMiddleSmall);
                        }

                        if (fMomentForHanger < fMomentForMiddleSmall)
                            fMomentForHanger = fMomentForMiddleSmall;

                        pstreamWriter.WriteLine(str);

                        float fMoment1 = fLineLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8 -
                                         (fMomentForHangerLeft + fMomentForMiddleSmall)/2;
                        float fMoment2 = fLineLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8 -
                                         (fMomentForHangerRight + fMomentForMiddleSmall)/2;
                        if (fMoment1 > fMoment2)
                        {
                            if (fMomentForMiddle < fMoment1)
                                fMomentForMiddle = fMoment1;

                            //输出
                            str =
                                string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fLineLoad,
                                              TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fMomentForHangerLeft, fMomentForMiddleSmall,
                                              fMoment1);
                        }
                        else
                        {
                            if (fMomentForMiddle < fMoment2)
                                fMomentForMiddle = fMoment2;

                            //输出
                            str =
                                string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fLineLoad,
                                              TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fMomentForHangerRight, fMomentForMiddleSmall,
                                              fMoment2);
                        }
                        pstreamWriter.WriteLine(str);
                    }
                    else if (TEleDeModelComp.m_fLength1 > 0.01f)
                    {
                        float fMoment1 = fLineLoad * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8 -
                                         (fMomentForHangerLeft + fMomentForHangerRight)/2;
                        if (fMomentForMiddle < fMoment1)
                            fMomentForMiddle = fMoment1;

                        //输出
                        str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fLineLoad,
                                            TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, fMomentForHangerLeft, fMomentForHangerRight,
                                            fMoment1);
                        pstreamWriter.WriteLine(str);
                    }
                    else if (TEleDeModelComp.m_fLength2 > 0.01f)
                    {
                        float fMoment1 = fLineLoad * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8 -
                                         (fMomentForHangerRight + fMomentForHangerLeft)/2;
                        if (fMomentForMiddle < fMoment1)
                            fMomentForMiddle = fMoment1;

                        //输出
                        str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", fLineLoad,
                                            TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, fMomentForHangerLeft, fMomentForHangerRight,
                                            fMoment1);
                        pstreamWriter.WriteLine(str);
                    }

                    if (fMomentForHanger > 0.001f || fMomentForMiddle > 0.001f)
                    {
                        //混凝土抗拉强度标准值
                        float fFtk = this.GetFtk(TEleDeModelComp.m_fConcrete);

                        //输出
                        str = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2", TEleDeModelComp.m_fConcrete,
                                            fFtk);
                        pstreamWriter.WriteLine(str);
                        // The coping stress uses b as the section depth, so M = 0.5 and b = 0.2
                        // give 6*0.5/0.04*0.001 = 0.075 N/mm2.
                        if (fMomentForHanger > 0.001f)
                        {
                            //吊点弯矩(kN.m)---1kN.m=1000000N.mm
                            float fStressForHanger = 6 * fMomentForHanger / b / b * 0.001f;
                            if (fStressForHanger <= fFtk)

                                //输出
                                str = string.Format("  吊点应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",
                                                    fMomentForHanger, b, b, fStressForHanger, fFtk);
                            else
                                //输出
                                str = string.Format("  吊点应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",
                                                    fMomentForHanger, b, b, fStressForHanger, fFtk);

                            pstreamWriter.WriteLine(str);
                        }

                        if (fMomentForMiddle > 0.001f)
                        {
                            //跨中弯矩(kN.m)---1kN.m=1000000N.mm
                            float fStressForMiddle = 6 * fMomentForMiddle / b / b * 0.001f;
                            if (fStressForMiddle <= fFtk)

                                //输出
                                str = string.Format("  跨中应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", fMomentForMiddle,
                                                    b, b, fStressForMiddle, fFtk);
                            else
                                //输出
                                str = string.Format("  跨中应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",
                                                    fMomentForMiddle, b, b, fStressForMiddle, fFtk);

                            pstreamWriter.WriteLine(str);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     吊点数量
        /// </summary>
        /// <param name="pEle"></param>
        /// <returns></returns>
        public int GetHangerNum(Element pEle)
        {
            //最少2个吊点
            //默认2个吊点
            var iNum = 2;

            // The configured count replaces the default straight away, so the initial 2 matters
            // only through the floor below.
            iNum = TEleDeModelComp.m_iHangeNum;
            // Counts below 2, including 0 or negative values, become 2, which keeps each caller's
            // f / iNum finite and positive.
            if (iNum < 2)
                iNum = 2;
            return iNum;
        }
    }
}
