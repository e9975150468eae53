/*
 * Writes the lifting calculation report for precast stairs, maps rebar grade codes to names and
 * strengths, picks a representative bar in a precast slab from the spacing of its tagged bars, and
 * lays out hangers, support nuts and reinforcement for a precast wall panel with one opening.
 * OutStairLiftComp writes load, hanger and concrete tensile stress checks to the given writer,
 * reading every input from static fields of TEleLiftComp. GetPrecastSlabSteel relies on
 * GetSteelDist, which relies on GetRebarPosition, and all positions are measured in the element's
 * local frame through the inverted instance transform. SteelWallForOneHole falls back to
 * SteelWallForNoHole when no opening is found. Otherwise it nulls the static result arrays of
 * TEleSteelWall, places embedded parts whose offsets pass through ModPosAvoidWallSteel, and hands
 * the pier, beam and below-window bars to helper methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit;
using System.IO;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.ApplicationServices;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 导出吊装计算书
        /// </summary>
        /// <param name="pElement"></param>
        public void OutStairLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // fValue and str are reused across stairs; each is overwritten before it is written
            // out.
            float fValue = 0;
            string str;

            // Each stair gets its own report block, in list order. Elements that are not stairs
            // add nothing to the stream.
            foreach (Element ele in eList)
            {
                // The exact type comparison also skips subclasses of FamilyInstance, not only
                // other element kinds.
                if (ele.GetType() == typeof(FamilyInstance))//实例
                {
                    FamilyInstance pFam = (FamilyInstance)ele;

                    // Stairs are recognised only by a substring of the family name, not by
                    // category.
                    if (pFam.Symbol.Family.Name.Contains("预制楼梯"))
                    {
                        // The separator and header are written before the size lookup, so a stair
                        // whose size cannot be read still leaves its header in the report.
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");

                        // The unit weight and dynamic coefficient printed here are the same static
                        // values used in the load steps below.
                        str = string.Format("  预制楼梯={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n",
                            pFam.Symbol.Name, TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(str);

                        float fWidth = 0;
                        float fHeight = 0;
                        float fLength = 0;

                        // These defaults remain whenever GetPreStairStepSize does not overwrite
                        // them; a stair for which GetPreStairSize fails is skipped after its
                        // header.
                        float fLThick = 0.2f;
                        float fLPlat1Heith = 0.22f;
                        float fLPlat1Wid = 1.125f;
                        float fLPlat1Len = 0.5f;
                        float fRPlat2Heith = 0.22f;
                        float fRPlat2Wid = 1.125f;
                        float fRPlat2Len = 0.5f;
                        int iNum = 16;
                        // Width, height and horizontal length come back in metres; the report
                        // prints them in mm through TGsGlobal.mTomm.
                        if (TGsGlobal.States.GraphGroup.GetPreStairSize(pFam.Symbol,
                            ref fWidth, ref fHeight, ref fLength))
                        {
                            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pFam.Symbol,
                                ref iNum, ref fLThick, ref fLPlat1Heith, ref fLPlat1Wid, ref fLPlat1Len,
                                ref fRPlat2Heith, ref fRPlat2Wid, ref fRPlat2Len);

                            // Only the thickness from the step-size lookup reaches the report and
                            // the later stress checks.
                            str = string.Format("  梯段板宽={0}mm,楼梯高={1}mm,水平投影长={2}mm,梯段板厚={3}mm\n",
                                TGsGlobal.mTomm(fWidth), TGsGlobal.mTomm(fHeight), TGsGlobal.mTomm(fLength),
                                TGsGlobal.mTomm(fLThick));
                            pstreamWriter.WriteLine(str);
                        }
                        else
                        {
                            continue;
                        }

                        // Stress uses the flight thickness.
                        float fHThick = fLThick;

                        // Section 1 computes the total lifting load from the element's volume.
                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");

                        Parameter pPara = ele.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED); //特征值体积
                        // fElevate is reset for each stair and stays 0 when the volume parameter
                        // is missing, so the load, per-hanger force and moments below all come out
                        // as 0.
                        float fElevate = 0;
                        if (pPara != null)
                        {
                            // Revit stores volume in internal cubic feet, so it is converted to
                            // cubic metres before the unit weight in kN/m3 is applied.
                            fValue = (float)UnitUtils.Convert(pPara.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET,
                                DisplayUnitType.DUT_CUBIC_METERS); //体积立方米
                            // Self weight in kN is volume times unit weight. For example, 1.2 m3
                            // at 25 kN/m3 gives 30 kN.
                            fElevate = fValue * TEleLiftComp.m_fConcreteRou;
                            str = string.Format("  体积={0:F3}m3,自重={1:F3}kN\n", fValue, fElevate);
                            pstreamWriter.WriteLine(str);
                        }

                        //总吊装荷载=吊装动力系数x标准值(混凝土容重x体积)
                        float fLiftLoad = 0;
                        // The total lifting load scales the self weight by the dynamic
                        // coefficient. For example, 30 kN times 1.5 gives 45 kN.
                        fLiftLoad = fElevate * TEleLiftComp.m_fCeof;
                        str = string.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", fLiftLoad);
                        pstreamWriter.WriteLine(str);

                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                        //每个吊点内力=吊装总荷载/吊点数
                        int iNumHanges = GetLiftHangerNum(ele);
                        // This is float division, so a hanger count of 0 gives infinity instead of
                        // throwing, and that value then fails the capacity comparison below.
                        float fPointLoad = fLiftLoad / iNumHanges;
                        // A force equal to the characteristic capacity still passes. Failing lines
                        // are marked with stars in the report.
                        if (fPointLoad <= TEleLiftComp.m_fBearingForAHange)
                            str = string.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n",
                                iNumHanges, iNumHanges, fPointLoad, TEleLiftComp.m_fBearingForAHange);
                        else
                            str = string.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n",
                                iNumHanges, iNumHanges, fPointLoad, TEleLiftComp.m_fBearingForAHange);
                        pstreamWriter.WriteLine(str);

                        // Section 3 is written only when at least one cantilever or span length
                        // exceeds 0.01. Otherwise the report for this stair ends after the hanger
                        // check.
                        if (TEleLiftComp.m_fXBLLeftLength > 0.01 || TEleLiftComp.m_fXBLRightLength > 0.01
                            || TEleLiftComp.m_fLength1 > 0.01 || TEleLiftComp.m_fLength2 > 0.01)
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");

                            // fBendMax1 keeps the largest moment at a support or hanger point
                            // (cantilevers and middle support). fBendMMax keeps the largest
                            // mid-span moment. Each drives one stress check.
                            float fBendMax1 = 0;
                            float fBendMMax = 0;

                            // The divisor is width times sloped length, the inclined plan area.
                            // For example, width 1.2, height 1.6 and length 2.6 give 1.2 ×
                            // sqrt(9.32) ≈ 3.664, and a 45 kN load gives q ≈ 12.28.
                            float fCoef = fWidth * (float)Math.Sqrt(fHeight * fHeight + fLength * fLength);
                            float fQ = fLiftLoad / fCoef; //线荷载

                            str = string.Format("  1米宽板简支梁上线荷载q=吊装总荷载/面积={0:F3}/{1:F3}={2:F3}kN/m",
                                fLiftLoad, fCoef, fQ);
                            pstreamWriter.WriteLine(str);

                            float fBendLeft = 0; //悬臂部分弯矩
                            float fBendRight = 0; //悬臂部分弯矩
                            // A cantilever moment is qL²/2. For example, q = 12.28 and L = 0.5
                            // give 1.535 kN·m.
                            if (TEleLiftComp.m_fXBLLeftLength > 0.01)
                            {
                                fBendLeft = 0.5f * fQ * TEleLiftComp.m_fXBLLeftLength * TEleLiftComp.m_fXBLLeftLength;
                                if (fBendMax1 < fBendLeft) fBendMax1 = fBendLeft;

                                str = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",
                                    fQ, TEleLiftComp.m_fXBLLeftLength, TEleLiftComp.m_fXBLLeftLength, fBendLeft);
                                pstreamWriter.WriteLine(str);
                            }

                            if (TEleLiftComp.m_fXBLRightLength > 0.01)
                            {
                                fBendRight = 0.5f * fQ * TEleLiftComp.m_fXBLRightLength * TEleLiftComp.m_fXBLRightLength;
                                if (fBendMax1 < fBendRight) fBendMax1 = fBendRight;

                                str = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",
                                    fQ, TEleLiftComp.m_fXBLRightLength, TEleLiftComp.m_fXBLRightLength, fBendRight);
                                pstreamWriter.WriteLine(str);
                            }

                            float fBendSupportMid = 0; //中间座部分弯矩
                            // With two spans, the middle support moment is qL²/12 of the longer
                            // span. When the spans are equal, the else branch uses m_fLength2,
                            // which has the same value.
                            if (TEleLiftComp.m_fLength1 > 0.01 && TEleLiftComp.m_fLength2 > 0.01)
                            {
                                if (TEleLiftComp.m_fLength1 > TEleLiftComp.m_fLength2)
                                {
                                    fBendSupportMid = fQ * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 12;
                                    str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",
                                        fQ, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fBendSupportMid);
                                }
                                else
                                {
                                    fBendSupportMid = fQ * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 12;
                                    str = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",
                                        fQ, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fBendSupportMid);
                                }

                                if (fBendMax1 < fBendSupportMid) fBendMax1 = fBendSupportMid;
                                pstreamWriter.WriteLine(str);

                                // Each span's mid-span moment is its simple-span moment qL²/8
                                // minus the average of its two end moments. Span 1 lies between
                                // the left cantilever and the middle support, span 2 between the
                                // middle support and the right cantilever.
                                float fBendMid1 = fQ * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (fBendLeft + fBendSupportMid) / 2;
                                float fBendMid2 = fQ * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (fBendRight + fBendSupportMid) / 2;
                                // Only the larger of the two span moments is reported and checked,
                                // with the end moments printed for that span.
                                if (fBendMid1 > fBendMid2)
                                {
                                    // fBendMMax starts at 0, so a negative mid-span moment (end
                                    // moments above qL²/8) is printed but leaves no mid-span
                                    // stress check.
                                    if (fBendMMax < fBendMid1) fBendMMax = fBendMid1;
                                    str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                        fQ, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fBendLeft, fBendSupportMid, fBendMid1);
                                }
                                else
                                {
                                    if (fBendMMax < fBendMid2) fBendMMax = fBendMid2;
                                    str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                       fQ, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fBendRight, fBendSupportMid, fBendMid2);
                                }
                                pstreamWriter.WriteLine(str);
                            }
                            else if (TEleLiftComp.m_fLength1 > 0.01)//一跨
                            {
                                // A single span uses both cantilever moments as its end moments.
                                float fBendMid1 = fQ * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (fBendLeft + fBendRight) / 2;
                                if (fBendMMax < fBendMid1) fBendMMax = fBendMid1;

                                str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                    fQ, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, fBendLeft, fBendRight, fBendMid1);
                                pstreamWriter.WriteLine(str);
                            }
                            else if (TEleLiftComp.m_fLength2 > 0.01)
                            {
                                // This branch is reached only when span 1 is not above 0.01 and
                                // span 2 is, and it handles span 2 as the single span.
                                float fBendMid2 = fQ * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (fBendRight + fBendLeft) / 2;
                                if (fBendMMax < fBendMid2) fBendMMax = fBendMid2;
                                str = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                   fQ, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, fBendLeft, fBendRight, fBendMid2);
                                pstreamWriter.WriteLine(str);
                            }

                            // The allowed stress is computed and printed only when some moment
                            // above 0.001 needs checking.
                            if (fBendMax1 > 0.001f || fBendMMax > 0.001f)
                            {
                                // The limit is 0.7 times the characteristic tensile strength that
                                // GetFtk returns for the concrete grade code.
                                float fControl = 0.7f * GetFtk(TEleLiftComp.m_chConcrete);
                                str = string.Format("  预制构件混凝土等级={0},0.7*混凝土抗拉强度标准值={1:F3}N/mm2", TEleLiftComp.m_chConcrete, fControl);
                                pstreamWriter.WriteLine(str);

                                if (fBendMax1 > 0.001f)
                                {
                                    // The elastic section modulus of a strip 1 m wide is t²/6, so
                                    // 6M/t² is in kN/m², and × 0.001 turns it into N/mm². For
                                    // example, M = 1.535 and t = 0.2 give 0.230 N/mm².
                                    float fStress = 6 * fBendMax1 / fHThick / fHThick * 0.001f;
                                    if (fStress <= fControl)
                                    {
                                        str = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",
                                            fBendMax1, fHThick, fHThick, fStress, fControl);
                                    }
                                    else
                                    {
                                        str = string.Format("  吊点应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",
                                            fBendMax1, fHThick, fHThick, fStress, fControl);
                                    }

                                    pstreamWriter.WriteLine(str);
                                }

                                if (fBendMMax > 0.001f)
                                {
                                    // The mid-span check uses the same formula and limit as the
                                    // hanger-point check, with the mid-span moment.
                                    float fStress = 6 * fBendMMax / fHThick / fHThick * 0.001f;
                                    if (fStress <= fControl)
                                    {
                                        str = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",
                                            fBendMMax, fHThick, fHThick, fStress, fControl);
                                    }
                                    else
                                    {
                                        str = string.Format("  跨中应力=6*弯矩/板厚/板厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",
                                            fBendMMax, fHThick, fHThick, fStress, fControl);
                                    }

                                    pstreamWriter.WriteLine(str);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取钢筋名字
        /// </summary>
        /// <param name="chType"></param>
        /// <returns></returns>
        public string GetSteelName(sbyte chType)
        {
            // Codes 1, 2 and 4 have explicit names. Every other code, including 3 and out-of-range
            // values, falls through to the default grade.
            if (chType == 1)
                return "HPB300";
            else if (chType == 2)
                return "HRB335";
            else if (chType == 4)
                return "HRB500";

            return "HRB400";
        }

        /// <summary>
        /// 相当于相当于原规范中fy，抗拉取值（标准值）
        /// </summary>
        /// <param name="chType"></param>
        /// <returns></returns>
        public float GetFyk(sbyte chType)
        {
            // The same code mapping as GetSteelName, returning the characteristic yield strength
            // in N/mm².
            if (chType == 1)
                return 300;
            else if (chType == 2)
                return 335;
            else  if (chType == 4)
                return 500;

            return 400;
        }

        /// <summary>
        /// 验算时抗拉取值（设计值）
        /// </summary>
        /// <param name="chType"></param>
        /// <returns></returns>
        public float GetFy(sbyte chType)
        {
            // The same code mapping, returning the design tensile strength in N/mm² that checks
            // use.
            if (chType == 1)
                return 270;
            else if (chType == 2)
                return 300;
            else if (chType == 4)
                return 435;

            return 360;
        }

        /// <summary>
        /// 高级抗剪钢筋规格
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="chType"></param>
        /// <param name="chDiam"></param>
        /// <param name="oInterval"></param>
        /// <param name="fSteelDist"></param>
        public void GetPrecastSlabSteel(Element pEle, out sbyte chType, out sbyte chDiam, out short oInterval, out float fSteelDist)
        {
            // These defaults are what the caller receives when the element is not exactly a
            // FamilyInstance or has no qualifying bar. Type 3 maps to the fallback grade in
            // GetSteelName.
            chType = 3;
            chDiam = 8;
            oInterval = 200;
            fSteelDist = 0;

            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pFam = pEle as FamilyInstance;
            Transform pTransform = pFam.GetTransform();
            // The inverse maps world points into the instance's own frame, so X differences
            // between bars are measured along the element's local X axis.
            pTransform = pTransform.Inverse; //世界坐标转为自定义坐标

            // The collector covers all rebar in the document. It is filtered by host below and
            // passed on to GetSteelDist, which scans it again for each candidate bar.
            FilteredElementCollector collector = new FilteredElementCollector(m_activeUIDocument.Document);
            collector.OfClass(typeof(Rebar)).OfCategory(BuiltInCategory.OST_Rebar);

            string str;
            bool bOne = false;
            float fOldMin = 0;
            float fLeftDist;
            float fRightDist;
            Rebar pArrRebar = null;
            foreach (Element ele in collector.ToElements())
            {
                if (ele.GetType() == typeof(Rebar))
                {
                    Rebar pRebar = (Rebar)ele;
                    if (pRebar.GetHostId() == pEle.Id)
                    {
                        // Only bars hosted by this element whose parameter named 注释 is exactly "1"
                        // are candidates for the representative bar.
                        Parameter pPara = ele.LookupParameter("注释");
                        if (pPara != null)
                        {
                            str = pPara.AsString();
                            if (str != null && str.Equals("1"))
                            {
                                // A bar is skipped when GetSteelDist finds neither a neighbour nor
                                // its own position.
                                if (GetSteelDist(collector, pRebar, pEle, pTransform, out fLeftDist, out fRightDist))
                                {
                                    if (!bOne)
                                    {
                                        // A bar's score is the larger of its right gap and the
                                        // magnitude of its left gap. For example, left −0.15 and
                                        // right 0.2 give 0.2.
                                        if (fRightDist >= -fLeftDist)
                                            fOldMin = fRightDist;
                                        else
                                            fOldMin = -fLeftDist;

                                        pArrRebar = pRebar;
                                        bOne = true;
                                    }
                                    else
                                    {
                                        // Later bars replace the selection only with a strictly
                                        // larger score, so on a tie the first bar found is kept.
                                        if (fRightDist >= -fLeftDist)
                                        {
                                            if (fOldMin < fRightDist)
                                            {
                                                fOldMin = fRightDist;
                                                pArrRebar = pRebar;
                                            }
                                        }
                                        else
                                        {
                                            if (fOldMin < -fLeftDist)
                                            {
                                                fOldMin = -fLeftDist;

                                                pArrRebar = pRebar;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // fSteelDist, oInterval and the type and diameter are changed only when a bar was
            // selected.
            if (pArrRebar != null)
            {
                XYZ pPos0 = null;
                // The Z coordinate of the selected bar's start point, in the local frame, is
                // passed through DeviceToUser into fSteelDist. If no position is found, fSteelDist
                // keeps 0.
                if (GetRebarPosition(pArrRebar, ref pPos0))
                {
                    pPos0 = pTransform.OfPoint(pPos0);
                    DeviceToUser(ref fSteelDist, pPos0.Z);
                }
                // The interval is the selected bar's largest gap, passed through TGsGlobal.mTomm
                // and truncated to short.
                oInterval = (short)TGsGlobal.mTomm(fOldMin);

                // Type and diameter are taken from the selected rebar's name through
                // GetTypeAndDiamRebarBarType.
                GetTypeAndDiamRebarBarType(pArrRebar.Name, out chType, out chDiam);
            }
        }

        /// <summary>
        /// 获得钢筋距离边的距离
        /// </summary>
        /// <param name="pRebar"></param>
        /// <param name="pEle"></param>
        /// <param name="pTransform"></param>
        /// <param name="fLeftDist"></param>
        /// <param name="fRightDist"></param>
        /// <returns></returns>
        public bool GetSteelDist(FilteredElementCollector collectorRebar, Rebar pRebar, Element pEle, Transform pTransform,
            out float fLeftDist, out float fRightDist)
        {
            // Both outputs stay 0 when the method returns false, and a side with no neighbour
            // stays 0 when it returns true.
            fLeftDist = fRightDist = 0;
            double fLeft = 0;
            double fRight = 0;
            double rPos_Comp;
            bool bLeft = false;
            bool bRight = false;
            bool bSucc = false;

            XYZ pPos0 = null;
            XYZ pPos = null;

            pPos0 = null;
            // Without a start point for the reference bar no gap can be measured, so false is
            // returned at once.
            if (!GetRebarPosition(pRebar, ref pPos0))
                return false;

            pPos0 = pTransform.OfPoint(pPos0);

            foreach (Element ele in collectorRebar.ToElements())
            {
                if (ele.GetType() == typeof(Rebar))
                {
                    Rebar pTempRebar = (Rebar)ele;

                    // The reference bar itself is skipped, so its own position never yields a zero
                    // gap.
                    if (ele.Id != pRebar.Id)
                    {
                        if (pTempRebar.GetHostId() == pEle.Id)
                        {
                            Parameter pPara = ele.LookupParameter("注释");
                            if (pPara != null)
                            {
                                string str = pPara.AsString();

                                if (str != null)
                                {
                                    // Neighbours are matched on a wider rule than candidates: the
                                    // comment is "1" or contains "A" or "B".
                                    if (str.Equals("1") || str.Contains("A") || str.Contains("B"))
                                    {
                                        if (GetRebarPosition(pTempRebar, ref pPos))
                                        {
                                            pPos = pTransform.OfPoint(pPos);
                                            // The gap is the neighbour's local X minus the
                                            // reference bar's local X. Positive means to the
                                            // right.
                                            rPos_Comp = pPos.X - pPos0.X;

                                            // A neighbour at exactly the same X counts as a right
                                            // neighbour with gap 0.
                                            if (rPos_Comp >= 0)
                                            {
                                                if (!bRight)
                                                {
                                                    fRight = rPos_Comp;
                                                    bRight = true;
                                                }
                                                else
                                                {
                                                    // On the right, the smallest non-negative gap is
                                                    // kept, which is the nearest bar on that side.
                                                    if (fRight > rPos_Comp)
                                                    {
                                                        fRight = rPos_Comp;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (!bLeft)
                                                {
                                                    fLeft = rPos_Comp;
                                                    bLeft = true;
                                                }
                                                else
                                                {
                                                    // On the left, gaps are negative, so the largest one
                                                    // (closest to 0) is the nearest bar on that side.
                                                    if (fLeft < rPos_Comp)
                                                    {
                                                        fLeft = rPos_Comp;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
         
            // Success needs at least one neighbour on either side. The raw doubles reach the float
            // outputs only through DeviceToUser.
            if (bLeft || bRight)
            {
                DeviceToUser(ref fLeftDist, ref fRightDist, fLeft, fRight);
                bSucc = true;
            }

            return bSucc;
        }

        /// <summary>
        /// 获取钢筋的坐标
        /// </summary>
        /// <param name="pRebar"></param>
        /// <param name="pPos"></param>
        /// <returns></returns>
        public bool GetRebarPosition(Rebar pRebar, ref XYZ pPos)
        {
            IList<Autodesk.Revit.DB.Curve> lstCurve = null;
            // Only bar position index 0 is requested, so for a rebar set the result is the first
            // bar in the set.
            lstCurve = pRebar.GetCenterlineCurves(false, false, false, MultiplanarOption.IncludeAllMultiplanarCurves, 0);

            // An empty curve list means the bar has no geometry to locate, and the caller gets
            // false.
            if (lstCurve.Count <= 0)
                return false;

            foreach (var pCurve in lstCurve)
            {
                // Normalized parameter 0 is the start of the first centerline curve, and that
                // start point is the bar's position. The loop never goes past its first item.
                pPos = pCurve.Evaluate(0, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 吊点位置避让连梁底部第一道洞后,让吊点离上边最接近
        /// </summary>
        /// <param name="fHangeX1"></param>
        public void ModPosAvoidWallSteel(ref float fHangeX1)
        {
            int i;
            float fFirstSteel = 0.35000002f; //横筋离上边0.35m
            // Horizontal wall bars are taken at 0.35, 0.65, 0.95 and so on, every 0.3. Each branch
            // moves the value so that it lies 0.05 or more from a bar, and keeps values already
            // clear of bars.
            if (fHangeX1 <= 0.05f)
            {
                // Truncation toward zero sends any value in (−0.1, 0.05] to 0.05. For example,
                // 0.03 gives 0.05, while −0.12 gives −0.05.
                fHangeX1 = (int)(fHangeX1 / 0.1f) * 0.1f + 0.05f;
            }
            else if (fHangeX1 <= 0.2f)
            {
                // Any value in (0.05, 0.2] becomes 0.125, and any value in (0.2, 0.35] becomes
                // 0.275, 0.075 below the first bar.
                fHangeX1 = 0.125f;
            }
            else if (fHangeX1 <= fFirstSteel)
            {
                fHangeX1 = fFirstSteel - 0.075f;
            }
            else
            {
                //每隔0.3一道横筋
                int iNum = (int)((fHangeX1 - fFirstSteel) / 0.3f);
                // iNum 0 covers (0.35, 0.65), between the first two bars. Values within 0.05 of
                // either bar are pushed to 0.40 or 0.60, and for example 0.5 stays unchanged.
                if (iNum == 0)
                {
                    if (fHangeX1 <= fFirstSteel + 0.05f)
                    {
                        fHangeX1 = fFirstSteel + 0.05f;
                    }
                    else if (fHangeX1 >= 0.3f + fFirstSteel - 0.05f)
                    {
                        fHangeX1 = 0.3f + fFirstSteel - 0.05f;
                    }
                }
                else
                {
                    // The second pass sees any change made by the first. For example, 0.93 gives
                    // iNum = 1, misses the bar at 0.65 and is pulled below the bar at 0.95 to
                    // 0.90, while 0.8 is left as it is.
                    for (i = iNum; i <= iNum + 1; i++)
                    {
                        // Bar number iNum and the bar above it are compared, at 0.35 + 0.3·i. For
                        // example, 0.66 gives iNum = 1, the bar at 0.65, and the result 0.70. A
                        // value of 0.62 becomes 0.60.
                        if (fHangeX1 >= i * 0.3f + fFirstSteel - 0.05f
                            && fHangeX1 <= i * 0.3f + fFirstSteel)
                        {
                            fHangeX1 = i * 0.3f + fFirstSteel - 0.05f;
                        }
                        else if (fHangeX1 <= i * 0.3f + fFirstSteel + 0.05f
                            && fHangeX1 > i * 0.3f + fFirstSteel)
                        {
                            fHangeX1 = i * 0.3f + fFirstSteel + 0.05f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 连梁设置配筋 --一个洞
        /// </summary>
        public void SteelWallForOneHole(Element pEle)
        {
            // The direct cast throws InvalidCastException if pEle is not a FamilyInstance.
            FamilyInstance pFam = (FamilyInstance)pEle;

            float fW = 0;
            float fH = 0;
            float fT = 0;
            // Below, fH is used as the panel length along local X, with positions running from
            // −0.5·fH to 0.5·fH. fT multiplies fH in the panel's elevation area.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref fW, ref fH, ref fT))
                return;

            //取外墙尺寸
            float fWO, fHO, fTO, fX0O, fY0O, fZ0O, fX1O;
            fWO = fHO = fTO = fX0O = fY0O = fZ0O = fX1O = 0;

            // bGetOut only changes the offset passed when the hangers are placed.
            bool bGetOut = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle, ref fWO, ref fHO, ref fTO, ref fX0O, ref fY0O, ref fZ0O, ref fX1O);

            //取洞口
            float fY0L, fZ0L, fHL, fTL;
            fY0L = fZ0L = fHL = fTL = 0;
            // An opening whose fHL or fTL has magnitude under 0.001 counts as no opening, and the
            // no-hole routine handles the panel. fY0L is the opening's start from the panel's left
            // end and fHL its length along X.
            if (!TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pEle, ref fY0L, ref fZ0L, ref fHL, ref fTL) || Math.Abs(fHL) < 0.001 || Math.Abs(fTL) < 0.001)
            {
                SteelWallForNoHole(pEle);
                return;
            }

            // DelSteelOnPrecast takes a list, so the single element is wrapped in a temporary list
            // that is cleared right after the call.
            TLinkedList<Element> lstEleTemp = new TLinkedList<Element>();
            lstEleTemp.AddLast(pEle);
            DelSteelOnPrecast(lstEleTemp);
            lstEleTemp.Clear();

            DelBuildInOnPrecast(pEle, null); //预埋件

            int i;
            Document doc = m_activeUIDocument.Document;
            Transform pTransformCom = pFam.GetTransform();
            // The TEleSteelWall arrays are static and shared. Nulling them here keeps no entry
            // from an earlier element, and any slot this run does not fill stays null.
            for (i = 0; i < TEleSteelWall.m_pTTs.Length; i++)
                TEleSteelWall.m_pTTs[i] = null;
            for (i = 0; i < TEleSteelWall.m_pMJ1s.Length; i++)
                TEleSteelWall.m_pMJ1s[i] = null;
            for (i = 0; i < TEleSteelWall.m_pMJ2s.Length; i++)
                TEleSteelWall.m_pMJ2s[i] = null;
            for (i = 0; i < TEleSteelWall.m_pVertSteels.Length; i++)
                TEleSteelWall.m_pVertSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pHornSteels.Length; i++)
                TEleSteelWall.m_pHornSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pPullSteels.Length; i++)
                TEleSteelWall.m_pPullSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pBeamSteels.Length; i++)
                TEleSteelWall.m_pBeamSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pAColSteels.Length; i++)
                TEleSteelWall.m_pAColSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pAColDensitySteels.Length; i++)
                TEleSteelWall.m_pAColDensitySteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pDownWindowSteels.Length; i++)
                TEleSteelWall.m_pDownWindowSteels[i] = null;

            TGsGlobal.GetReBarShape(doc, "01");

            FamilySymbol pSymbolH = null;
            // An empty or null hanger name leaves pSymbolH null, and the hanger placement below is
            // then skipped.
            if (TEleSteelWall.m_bHangerName != null && TEleSteelWall.m_bHangerName.Length > 0)
                pSymbolH = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel,
                    TEleSteelWall.m_bHangerFamilyName, TEleSteelWall.m_bHangerName);

            // In the same way, no support name means no support nuts are placed.
            FamilySymbol pSymbol = null;
            if (TEleSteelWall.m_bSupportName != null && TEleSteelWall.m_bSupportName.Length > 0)
                pSymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel,
                    TEleSteelWall.m_bSupportFamilyName, TEleSteelWall.m_bSupportName);

            //取外侧面和正面
            Autodesk.Revit.DB.Face pFaceOut = null;
            Autodesk.Revit.DB.Face pFaceIn = null;
            Autodesk.Revit.DB.Face pFaceUp = null;
            pFaceOut = pFaceIn = pFaceUp = null;
            // The face search window is half of fW either side and a quarter of fH either side.
            // Each face may come back null, which skips the placements that need it.
            float fY0s = -0.5f * fW;
            float fY1s = 0.5f * fW;
            float fZ0s = -0.25f * fH;
            float fZ1s = 0.25f * fH;
            GetPrecastWallFace(pEle, pTransformCom, fZ0s, fZ1s,
                fY0s, fY1s, ref pFaceOut, ref pFaceIn, ref pFaceUp);
            // The instance's X axis in world coordinates is passed to every AddBuildIn call as the
            // direction for the parts.
            XYZ pDirecX = pTransformCom.BasisX; //钢筋平行的x轴方向
            // fPos is the local X of the centroid of the panel elevation with the opening removed:
            // (0·fH·fT − fHL·fTL·c) / (fH·fT − fHL·fTL), where c is the opening's centre. An
            // opening right of centre gives a negative fPos.
            float fPos;
            //连系梁下预埋吊件,计算其位置.
            fPos = -fTL * fHL * (-0.5f * fH + fY0L + 0.5f * fHL) / (fH * fT - fHL * fTL); //其位置为负值,离左边的距离

            // The two hangers are placed with their midpoint at fPos, so the lifting load is
            // shared evenly about the centroid.
            if (pFaceIn != null && pSymbolH != null)
            {
                float x1, x2;

                // When the centroid is at or left of centre and the left pier is wider than 0.2,
                // the left hanger starts at the middle of the left pier, and the right one is
                // mirrored about fPos.
                if (fY0L > 0.2f && fPos < 0.001f)
                {
                    x1 = 0.5f * fY0L;
                    ModPosAvoidWallSteel(ref x1);

                    // The right offset from the opening's right edge is 2·fPos minus the left
                    // point minus that edge, so the right point is 2·fPos minus the left point.
                    // For example, fH 6 and an opening from 2.2 to 3.8 give fPos 0 and hangers at
                    // ±1.9.
                    x2 = 2 * fPos - (-0.5f * fH + fY0L - x1) - (-0.5f * fH + fY0L + fHL);
                    ModPosAvoidWallSteel(ref x2);
                }
                else
                {
                    // Otherwise the right hanger starts at the middle of the right pier, and the
                    // left offset is worked back from it about fPos in the same way.
                    x2 = 0.5f * (fH - fY0L - fHL);
                    ModPosAvoidWallSteel(ref x2);
                    x1 = -(2 * fPos - (-0.5f * fH + fY0L + fHL + x2) - (-0.5f * fH + fY0L));
                    ModPosAvoidWallSteel(ref x1);
                }

                // The offsets, measured outward from the opening's edges, are turned into local X
                // coordinates. Applying ModPosAvoidWallSteel to the second offset can shift the
                // pair off exact symmetry.
                x1 = -0.5f * fH + fY0L - x1;
                x2 = -0.5f * fH + fY0L + fHL + x2;

                // The hanger pair goes into m_pMJ1s slots 0 and 1. The second argument is 0.035
                // when the outer size was read, otherwise 0.
                if (bGetOut)
                {
                    TEleSteelWall.m_pMJ1s[0] = AddBuildIn(pTransformCom, x1, (float)0.035, fT, pFaceIn, pDirecX, pSymbolH, "吊件");
                    TEleSteelWall.m_pMJ1s[1] = AddBuildIn(pTransformCom, x2, (float)0.035, fT, pFaceIn, pDirecX, pSymbolH, "吊件");
                }
                else
                {
                    TEleSteelWall.m_pMJ1s[0] = AddBuildIn(pTransformCom, x1, 0, fT, pFaceIn, pDirecX, pSymbolH, "吊件");
                    TEleSteelWall.m_pMJ1s[1] = AddBuildIn(pTransformCom, x2, 0, fT, pFaceIn, pDirecX, pSymbolH, "吊件");
                }
            }

            if (pFaceUp != null && pSymbol != null)
            {
                // Each pier gets two nuts on the upper face, with 0.55 and 0.55 + 1.39 passed as
                // the third position argument.
                float fDens = 0.55f;
                float x1, x2;
                // A right pier is used only when it is wider than 0.4. The starting offset from
                // the panel end grows with its width: 0.3 below 0.7, 0.35 below 1, otherwise 0.5.
                if (fH - fY0L - fHL > 0.4f)
                {
                    if (fH - fY0L - fHL < 0.7f)
                        x1 = 0.3f;
                    else if (fH - fY0L - fHL < 1)
                        x1 = 0.35f;
                    else
                        x1 = 0.5f;

                    // The offset measured from the opening's edge is the one moved off the bars,
                    // and the end offset is then worked back from it. For example, a 0.8 pier
                    // gives 0.35 from the end, 0.45 from the edge, and no change.
                    x2 = fH - fY0L - fHL - x1;
                    ModPosAvoidWallSteel(ref x2);
                    x1 = fH - fY0L - fHL - x2;

                    // Right-pier nuts go into m_pMJ2s slots 0 and 1, at local X 0.5·fH − x1.
                    TEleSteelWall.m_pMJ2s[0] = AddBuildIn(pTransformCom, 0.5f * fH - x1, -0.5f * fW, fDens, pFaceUp, pDirecX, pSymbol, "零时支撑预埋螺母");
                    TEleSteelWall.m_pMJ2s[1] = AddBuildIn(pTransformCom, 0.5f * fH - x1, -0.5f * fW, fDens + 1.39f, pFaceUp, pDirecX, pSymbol, "零时支撑预埋螺母");
                }

                // The left pier follows the same rule, with x2 as the offset from the left end and
                // x1 as the offset from the opening.
                if (fY0L > 0.4f)
                {
                    if (fY0L < 0.7f)
                        x2 = 0.3f;
                    else if (fY0L < 1)
                        x2 = 0.35f;
                    else
                        x2 = 0.5f;

                    x1 = fY0L - x2;
                    ModPosAvoidWallSteel(ref x1);
                    x2 = fY0L - x1;

                    // Left-pier nuts go into slots 3 and 2, with slot 3 placed first.
                    TEleSteelWall.m_pMJ2s[3] = AddBuildIn(pTransformCom, -(0.5f * fH - x2), -0.5f * fW, fDens + 1.39f, pFaceUp, pDirecX, pSymbol, "零时支撑预埋螺母");
                    TEleSteelWall.m_pMJ2s[2] = AddBuildIn(pTransformCom, -(0.5f * fH - x2), -0.5f * fW, fDens, pFaceUp, pDirecX, pSymbol, "零时支撑预埋螺母");
                }
            }

            bool bAjustTempX = false;
            // Piers of equal width, within 0.001, set the flag passed to both pier routines.
            if (Math.Abs(fY0L - (fH - fY0L - fHL)) < 0.001) //左右宽度一样,以免吊点位置不能同时避开.
                bAjustTempX = true;

            bool bJustLeft;
            bool bJustRight;
            bJustLeft = bJustRight = false;
            // A pier wider than 1.01 sets its flag. Each pier routine receives the flag of the
            // opposite pier.
            if (fY0L > 1.01f)
                bJustLeft = true;
            if (fH - fY0L - fHL > 1.01f)
                bJustRight = true;

            // Both pier routines get their pier width, fZ0L, fTL, and the opening's top at fZ0L +
            // fTL.
            DrawWallLeftSteel(pEle, fY0L, fZ0L, fTL, fZ0L + fTL, pFaceUp, bAjustTempX, bJustRight);
            DrawWallRightSteel(pEle, fH - fY0L - fHL, fZ0L, fTL, fZ0L + fTL, pFaceUp, bAjustTempX, bJustLeft);

            float fX0s, fX1s;
            // The beam bars run 0.05 past each opening edge into the piers. A pier of 0.05 or less
            // leaves the left end at the opening edge and moves the right end to the panel end at
            // 0.5·fH.
            if (fY0L > 0.05f)
                fX0s = -0.5f * fH + fY0L - 0.05f;
            else
                fX0s = -0.5f * fH + fY0L;

            if (fH - fY0L - fHL > 0.05f)
                fX1s = -0.5f * fH + fY0L + fHL + 0.05f;
            else
                fX1s = 0.5f * fH;

            float fWWidthR, fWWidthL;
            fWWidthR = fWWidthL = 0;
            float fLeft1, fLeft2, fRight1, fRight2;
            // A left pier of 1.01 or less passes m_fLeftRightLen as the width, and both lengths
            // reach from fX0s to m_fLeftRightLen beyond the panel's left end. Wider piers use the
            // fixed lengths 0.35 and 0.6.
            if (fY0L <= 1.01f)
            {
                fWWidthL = TEleSteelWall.m_fLeftRightLen;
                fLeft1 = fX0s - (-0.5f * fH - TEleSteelWall.m_fLeftRightLen);
                fLeft2 = fX0s - (-0.5f * fH - TEleSteelWall.m_fLeftRightLen);
            }
            else
            {
                fLeft1 = 0.35f;
                fLeft2 = 0.6f;
            }

            // The right side follows the same rule, measured from fX1s to m_fLeftRightLen beyond
            // the right end.
            if (fH - fY0L - fHL <= 1.01f)
            {
                fWWidthR = TEleSteelWall.m_fLeftRightLen;
                fRight1 = 0.5f * fH + TEleSteelWall.m_fLeftRightLen - fX1s;
                fRight2 = 0.5f * fH + TEleSteelWall.m_fLeftRightLen - fX1s;
            }
            else
            {
                fRight1 = 0.35f;
                fRight2 = 0.6f;
            }

            // The beam bars above the opening are placed with the opening's top, fZ0L + fTL, as
            // their level.
            SteelLLBeam(pEle, fW,
                fZ0L + fTL, fT, fX0s, fX1s,
                fLeft1, fRight1, fLeft2, fRight2,
                fWWidthL, fWWidthR, -1);

            // The length and position variables are reused for the bars below the opening, at fZ0L
            // with fY1s set to 0. fX0s and fX1s are recomputed with the same rule as for the beam.
            fLeft1 = 0.35f;
            fRight1 = 0.35f;
            fLeft2 = 0.1f;
            fRight2 = 0.1f;
            fY1s = 0;
            fZ1s = fZ0L;
            //連梁上端配筋
            if (fY0L > 0.05f)
                fX0s = -0.5f * fH + fY0L - 0.05f;
            else
                fX0s = -0.5f * fH + fY0L;

            if (fH - fY0L - fHL > 0.05f)
                fX1s = -0.5f * fH + fY0L + fHL + 0.05f;
            else
                fX1s = 0.5f * fH;

            // "D" is passed when either pier is wider than 1.01, otherwise an empty string.
            string strSide = "";
            if (bJustLeft || bJustRight)
                strSide = "D";

            // The bars below the opening are placed last, after the hangers, nuts, pier bars and
            // beam bars.
            SteelWindowDown(pEle, fW, fY1s, fZ1s, fX0s, fX1s, fLeft1, fRight1, fLeft2, fRight2, strSide); //上层钢筋
        }
    }
}
