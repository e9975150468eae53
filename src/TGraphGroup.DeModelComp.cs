/*
 * Builds a text report of demoulding checks for precast family instances and opens it in an
 * editor. RectPMDeModelComp picks instances on one level inside a rectangle, filtered by
 * family-name markers and per-kind flags. It passes them to DeModelComp, which chooses the file
 * path, writes a fixed header and then calls each section writer in turn on the same list. The
 * wall and beam-wall writers shown here work out, per element, a demoulding load, the force on
 * each lifting point and concrete tensile stresses. The span and cantilever lengths and load
 * factors they use are static values on TEleDeModelComp, shared by every element in the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Windows;
using System.Windows.Forms;

using PrivoNia;

using CyriLin;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Collects matching instances into a temporary list and, when there is at least one,
        /// writes and opens the report. Returns true only when a report was produced. Returns false
        /// when no kind flag is set or nothing matched.
        /// </summary>
        public bool RectPMDeModelComp(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Autodesk.Revit.DB.Level pLevel, bool bRectCross, bool bCol, bool bWall, bool bBeam, bool bSlab, bool bStair, bool bGraph)
        {
            // The stair flag is part of this early exit, so a call that selects stairs only
            // still scans.
            if (!bCol && !bWall && !bBeam && !bSlab && !bStair && !bGraph) { return false; }
            // Holds the selection for this call only; the report is generated from it and it is
            // cleared afterwards.
            TLinkedList<Autodesk.Revit.DB.Element> tempeList = new TLinkedList<Autodesk.Revit.DB.Element>();
            // Materializes everything the caller's collector yields, so any category or class
            // filtering must already be applied to the collector.
            ICollection<Element> ees = collector.ToElements();
            foreach (Element e in ees)
            {
                // Exact type comparison: only elements whose runtime type is FamilyInstance itself
                // pass; instances of derived types are skipped.
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Only instances whose LevelId equals the given level's Id are considered;
                    // instances with no level never match a real level.
                    if (fi.LevelId == pLevel.Id)
                    {
                        // The rectangle test decides inclusion; bRectCross is passed through so
                        // the helper can treat crossing and fully-enclosed instances differently.
                        if (RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, fi))
                        {
                            // The marker checks run in this order and the first match wins, so a
                            // name holding several markers falls into the earliest branch. A
                            // beam-wall family name contains the beam marker and is therefore
                            // selected by bBeam, not bWall.
                            if (fi.Symbol.Family.Name.Contains("预制柱"))
                            {
                                if (bCol) { tempeList.AddLast(e); }
                            }
                            else if (fi.Symbol.Family.Name.Contains("预制墙"))
                            {
                                if (bWall) { tempeList.AddLast(e); }
                            }
                            else if (fi.Symbol.Family.Name.Contains("预制梁"))
                            {
                                if (bBeam) { tempeList.AddLast(e); }
                            }
                            else if (fi.Symbol.Family.Name.Contains("叠合底板"))
                            {
                                if (bSlab) { tempeList.AddLast(e); }
                            }
                            else if (fi.Symbol.Family.Name.Contains("预制楼梯"))
                            {
                                if (bStair) { tempeList.AddLast(e); }
                            }
                            else if (fi.Symbol.Family.Name.Contains("预制"))
                            {
                                if (bGraph) { tempeList.AddLast(e); }
                            }
                        }
                    }
                }
            }
            // An empty selection produces no file and no editor window.
            if (tempeList.Count > 0)
            {
                DeModelComp(tempeList);
                tempeList.Clear();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adapter for callers holding a plain IList: copies the elements into a TLinkedList and
        /// runs the same report path. An empty list returns at once, with no file written.
        /// </summary>
        public void DeModelComp(IList<Element> eeList)
        {
            if (eeList.Count <= 0) { return; }
            TLinkedList<Autodesk.Revit.DB.Element> tempeList = new TLinkedList<Autodesk.Revit.DB.Element>();
            foreach (Element e in eeList)
            {
                tempeList.AddLast(e);
            }
            if (tempeList.Count > 0)
            {
                DeModelComp(tempeList);
                tempeList.Clear();
            }
        }

        /// <summary>
        /// Decides the output path, writes the header, runs every section writer over the whole
        /// list and then opens the file. Each section writer scans all elements and writes only for
        /// its own family kind, so elements of other kinds add nothing to that section.
        /// </summary>
        public void DeModelComp(TLinkedList<Autodesk.Revit.DB.Element> eList)
        {
            // A null list or an empty one (no First node) writes no file.
            if (eList == null) { return; }
            if (eList.First == null) { return; }

            // Fallback path, used for a multi-element list when no project path is available, and
            // for a single element that is not a FamilyInstance.
            string sFile = "C:\\renvevel\\renvevel_脱模计算书.txt";
            // A single family instance gets its own report file named from GetYZGJName, so reports
            // for different components do not overwrite each other.
            if (eList.Count == 1)
            {
                if (eList.First.Value.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)eList.First.Value;
                    sFile = "C:\\renvevel\\" + GetYZGJName(fi) + "_脱模计算书.txt";
                }
            }
            else
            {
                // For several elements the report sits beside the current project file: its
                // extension is replaced with the suffix, so a path ending "name.ext" becomes
                // "name_" plus the suffix and ".txt". If the lookup returns false, the fallback
                // path stays in use.
                if (TGsGlobal.WStates.GraphGroup.GetCurrentGsPrjPath(ref sFile))
                {
                    int iFirst = sFile.LastIndexOf(".");
                    // A returned path with no dot anywhere ends the call here, with no report
                    // written.
                    if (iFirst < 0) { return; }
                    sFile = sFile.Substring(0, iFirst);
                    sFile += "_脱模计算书.txt";
                }
            }

            // Creates the target folder, and any missing parent folders, so the writer below does
            // not fail on a new machine.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(sFile));
            // append is false, so an existing report at this path is overwritten rather than
            // extended.
            System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(sFile, false);
            // Each header string already ends in a newline, and WriteLine adds another, so every
            // header line is followed by a blank line.
            streamWriter.WriteLine("====================================================================\n");
            streamWriter.WriteLine("                       脱模计算书\n");
            streamWriter.WriteLine("====================================================================\n");
            streamWriter.WriteLine("  计算程序:  Revit结构BIM正向设计系统PrivoNia\n");
            streamWriter.WriteLine("  开发单位:  示例工程软件\n");
            DateTime dtTime = DateTime.Now;//求取当前系统时间   
            // The "F" format gives the full date and long time in the current culture's pattern.
            string strCurTime = string.Format("  计算时间:  {0:F}\n", dtTime);//日期格式转换
            streamWriter.WriteLine(strCurTime);
            streamWriter.WriteLine("--------------------------------------------------------------------\n");
            streamWriter.WriteLine("  项目名称:\n");
            streamWriter.WriteLine("  设计单位:\n");
            streamWriter.WriteLine("  设计:\n");
            streamWriter.WriteLine("  审核:\n");
            streamWriter.WriteLine("  审定:\n");
            streamWriter.WriteLine("--------------------------------------------------------------------\n\n");
            // The section order is fixed and sets the order of the report; sections whose kind is
            // absent from the list write nothing.
            OutWallDeModelComp(streamWriter, eList);
            OutBeamWallDeModelComp(streamWriter, eList);
            OutColDeModelComp(streamWriter, eList);
            OutBeamDeModelComp(streamWriter, eList);
            OutSlabDeModelComp(streamWriter, eList);
            OutStairDeModelComp(streamWriter, eList);
            OutYZYTDeModelComp(streamWriter, eList);
            OutKTBDeModelComp(streamWriter, eList);
            OutParapetWallDeModelCompForBranch(streamWriter, eList);
            OutParapetWallDeModelCompForSlab(streamWriter, eList);
            OutBayWindowDeModelComp(streamWriter, eList);
            // The writer is closed before the editor is launched so the file is flushed and
            // complete when it opens.
            streamWriter.Close();

            // Opens the finished file with the editor program configured in
            // TGsGlobal.Application.Editor, passing the report path as its argument.
            CyriLin.WinAPI.ShellExecute(IntPtr.Zero, "open", TGsGlobal.Application.Editor, sFile, null, CyriLin.WinAPI.SHOWWINDOW.SW_SHOWNORMAL);
        }

        /// <summary>
        /// Writes one block per precast wall. Each block has a header, the sizes, the demoulding
        /// load, the per-lifting-point force check and, when any span or cantilever length is
        /// configured, the concrete tensile stress checks at the lifting points and at mid-span.
        /// </summary>
        public void OutWallDeModelComp(System.IO.StreamWriter pstreamWriter, TLinkedList<Autodesk.Revit.DB.Element> eList)
        {
            // These sizes are declared outside the loop. If the size lookup fails for a wall, the
            // wall is skipped after its header.
            float m_fWallLength = 0.0f;
            float m_fWallWidth = 0.0f;
            float m_fWallHeight = 0.0f;

            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Selects by the wall marker only; beam-wall family names do not contain this
                    // exact substring, so beam-walls are reported by OutBeamWallDeModelComp
                    // instead.
                    if (fi.Symbol.Family.Name.Contains("预制墙"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        // The header line repeats the global density, dynamic factor and suction
                        // pressure, which are the same for every wall in the run.
                        string temp = string.Format("  预制墙={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n", fi.Symbol.Name, TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof, TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(temp);
                        // The lookup fills width, length and height in that argument order. Its
                        // values are in model metres, which mTomm converts to millimetres for
                        // display only.
                        if (TGsGlobal.States.GraphGroup.GetPreWallSize(fi, ref m_fWallWidth, ref m_fWallLength, ref m_fWallHeight))
                        {
                            temp = string.Format("  墙长={0}mm,墙宽={1}mm,墙高={2}mm\n", TGsGlobal.mTomm(m_fWallLength), TGsGlobal.mTomm(m_fWallWidth), TGsGlobal.mTomm(m_fWallHeight));
                            pstreamWriter.WriteLine(temp);
                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)脱模荷载计算:\n");
                        // Volume comes from the built-in computed-volume parameter. If the element
                        // lacks it, self-weight stays 0 and the load below comes from suction
                        // alone.
                        Parameter pVolume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float m_fZhongZai = 0.0f;
                        if (pVolume != null)
                        {
                            // Revit stores volume internally in cubic feet; this converts it to
                            // cubic metres so that multiplying by density in kN/m3 gives kN.
                            float vVolume = (float)UnitUtils.Convert(pVolume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            m_fZhongZai = vVolume * TEleDeModelComp.m_fConcreteRou;
                            temp = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n", vVolume, m_fZhongZai, m_fZhongZai * TEleDeModelComp.m_fCeof);
                            pstreamWriter.WriteLine(temp);
                        }

                        // Suction acts on the wall face, length times height in metres. For
                        // example, a 3.0 m by 2.8 m wall gives 8.4 m2.
                        float mianjiV = m_fWallLength * m_fWallHeight;
                        temp = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", mianjiV, mianjiV * TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(temp);

                        float m_fTotalLoad = 0.0f;
                        // Total demoulding load is the dynamic factor times self-weight plus face
                        // area times suction pressure. For example, 1.2 m3 at 25 kN/m3 gives 30
                        // kN; with a factor of 1.5 that is 45 kN. Adding 8.4 m2 times 1.5 kN/m2,
                        // or 12.6 kN, gives 57.6 kN.
                        m_fTotalLoad = m_fZhongZai * TEleDeModelComp.m_fCeof + mianjiV * TEleDeModelComp.m_fAtractiveForce;
                        temp = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", m_fTotalLoad, m_fZhongZai * 1.5f);
                        pstreamWriter.WriteLine(temp);
                        // The load is never taken below 1.5 times self-weight. In the example,
                        // 57.6 kN exceeds 45 kN and is kept; with a suction of zero it would be
                        // raised from 45 to 45, unchanged only because the factor is also 1.5.
                        if (m_fTotalLoad < 1.5f * m_fZhongZai)
                        {
                            m_fTotalLoad = m_fZhongZai * 1.5f;
                        }
                        temp = string.Format("  脱模总荷载={0:F3}kN\n", m_fTotalLoad);
                        pstreamWriter.WriteLine(temp);

                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        // The total load is shared equally among the lifting points GetHangerNum
                        // counts on the element; with four points, 57.6 kN gives 14.4 kN each,
                        // compared against the single-point bearing value.
                        int iHangerNum = GetHangerNum(e);
                        float fForceForHanger = m_fTotalLoad / iHangerNum;
                        if (fForceForHanger <= TEleDeModelComp.m_fBearingForAHange)
                        {
                            temp = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", iHangerNum, iHangerNum, fForceForHanger, TEleDeModelComp.m_fBearingForAHange);
                        }
                        else
                        {
                            temp = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", iHangerNum, iHangerNum, fForceForHanger, TEleDeModelComp.m_fBearingForAHange);
                        }
                        pstreamWriter.WriteLine(temp);

                        // The stress check runs only when at least one of the two cantilevers or
                        // two spans is configured. These lengths are global, so every wall in the
                        // report uses the same support layout.
                        if (TEleDeModelComp.m_fXBLLeftLength > 0.01f || TEleDeModelComp.m_fXBLRightLength > 0.01f || TEleDeModelComp.m_fLength1 > 0.01f || TEleDeModelComp.m_fLength2 > 0.01f)
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                            float m_fMArrayForHanger = 0.0f;
                            float m_fMArrayForMiddle = 0.0f;
                            // The total load divided by the face area gives a pressure in kN/m2,
                            // used as a line load on a strip 1 m wide; 57.6 / 8.4 gives 6.857.
                            float q = m_fTotalLoad / mianjiV;
                            temp = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m", q);
                            pstreamWriter.WriteLine(temp);

                            float m_fM1 = 0.0f;
                            float m_fM2 = 0.0f;
                            if (TEleDeModelComp.m_fXBLLeftLength > 0.01f)
                            {
                                // A cantilever moment is q times l squared over 2; with l = 0.6 m
                                // and q = 6.857 this is 1.234 kN·m. The largest support-side
                                // moment is tracked as the lifting-point moment.
                                m_fM1 = 0.5f * q * TEleDeModelComp.m_fXBLLeftLength * TEleDeModelComp.m_fXBLLeftLength;
                                if (m_fMArrayForHanger < m_fM1) { m_fMArrayForHanger = m_fM1; }
                                temp = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fXBLLeftLength, TEleDeModelComp.m_fXBLLeftLength, m_fM1);
                                pstreamWriter.WriteLine(temp);
                            }
                            if (TEleDeModelComp.m_fXBLRightLength > 0.01f)
                            {
                                m_fM2 = 0.5f * q * TEleDeModelComp.m_fXBLRightLength * TEleDeModelComp.m_fXBLRightLength;
                                if (m_fMArrayForHanger < m_fM2) { m_fMArrayForHanger = m_fM2; }
                                temp = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fXBLRightLength, TEleDeModelComp.m_fXBLRightLength, m_fM2);
                                pstreamWriter.WriteLine(temp);
                            }
                            //中间座
                            float m_fM3 = 0.0f;
                            // With two spans there is a middle support; its moment is q times the
                            // longer span squared over 12. Spans of 2.0 and 1.5 m give 6.857 × 4 /
                            // 12 = 2.286 kN·m, which also enters the lifting-point maximum.
                            if (TEleDeModelComp.m_fLength1 > 0.01f && TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                if (TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                                {
                                    m_fM3 = q * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 12.0f;
                                    temp = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, m_fM3);
                                }
                                else
                                {
                                    m_fM3 = q * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 12.0f;
                                    temp = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, m_fM3);
                                }
                                if (m_fMArrayForHanger < m_fM3) { m_fMArrayForHanger = m_fM3; }
                                pstreamWriter.WriteLine(temp);

                                // Each span's mid-span moment is the simply supported value q l²/8
                                // less the mean of its two end moments. Span 1 lies between the
                                // left cantilever and the middle support, and span 2 between the
                                // middle support and the right cantilever. In the example, 3.429 −
                                // (1.234 + 2.286)/2 = 1.669.
                                float m_fM4 = q * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8.0f - (m_fM1 + m_fM3) / 2.0f;
                                float m_fM5 = q * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8.0f - (m_fM2 + m_fM3) / 2.0f;
                                // Only the larger of the two mid-span moments is printed and
                                // checked; with a 0.6 m right cantilever, span 2 gives 0.169, so
                                // span 1's 1.669 is used.
                                if (m_fM4 > m_fM5)
                                {
                                    if (m_fMArrayForMiddle < m_fM4) { m_fMArrayForMiddle = m_fM4; }
                                    temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, m_fM1, m_fM3, m_fM4);
                                }
                                else
                                {
                                    if (m_fMArrayForMiddle < m_fM5) { m_fMArrayForMiddle = m_fM5; }
                                    temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, m_fM2, m_fM3, m_fM5);
                                }
                                pstreamWriter.WriteLine(temp);
                            }
                            else if (TEleDeModelComp.m_fLength1 > 0.01f)
                            {
                                float m_fM6 = q * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8.0f - (m_fM1 + m_fM2) / 2.0f;
                                if (m_fMArrayForMiddle < m_fM6) { m_fMArrayForMiddle = m_fM6; }
                                temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, m_fM1, m_fM2, m_fM6);
                                pstreamWriter.WriteLine(temp);
                            }
                            else if (TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                float m_fM6 = q * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8.0f - (m_fM2 + m_fM1) / 2.0f;
                                if (m_fMArrayForMiddle < m_fM6) { m_fMArrayForMiddle = m_fM6; }
                                temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, m_fM1, m_fM2, m_fM6);
                                pstreamWriter.WriteLine(temp);
                            }

                            // Strength is looked up and stresses are printed only when some moment
                            // is positive beyond a small tolerance; a configuration whose
                            // reductions leave every moment at or below zero prints the load line
                            // only.
                            if (m_fMArrayForHanger > 0.001f || m_fMArrayForMiddle > 0.001f)
                            {
                                // GetFtk turns the configured cube strength at demoulding into the
                                // tensile strength that the stresses below are compared with.
                                float m_fftk = GetFtk(TEleDeModelComp.m_fConcrete);
                                temp = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2", TEleDeModelComp.m_fConcrete, m_fftk);
                                pstreamWriter.WriteLine(temp);

                                if (m_fMArrayForHanger > 0.001f)
                                {
                                    // Stress is 6M/t² on the 1 m strip with t the wall width in
                                    // metres. This gives kN/m2, and the factor 0.001 converts it
                                    // to N/mm2. For M = 1.234 and t = 0.2, 6 × 1.234 / 0.04 =
                                    // 185.1 kN/m2, which is 0.185 N/mm2.
                                    float fStressForHanger = 6.0f * m_fMArrayForHanger / m_fWallWidth / m_fWallWidth * 0.001f;
                                    if (fStressForHanger <= m_fftk)
                                    {
                                        temp = string.Format("  吊点应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", m_fMArrayForHanger, m_fWallWidth, m_fWallWidth, fStressForHanger, m_fftk);
                                    }
                                    else
                                    {
                                        temp = string.Format("  吊点应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★", m_fMArrayForHanger, m_fWallWidth, m_fWallWidth, fStressForHanger, m_fftk);
                                    }
                                    pstreamWriter.WriteLine(temp);
                                }

                                if (m_fMArrayForMiddle > 0.001f)
                                {
                                    // The mid-span stress uses the same section formula as the
                                    // lifting-point stress, applied to the larger mid-span moment.
                                    float fStressForMiddle = 6.0f * m_fMArrayForMiddle / m_fWallWidth / m_fWallWidth * 0.001f;
                                    if (fStressForMiddle <= m_fftk)
                                    {
                                        temp = string.Format("  跨中应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", m_fMArrayForMiddle, m_fWallWidth, m_fWallWidth, fStressForMiddle, m_fftk);
                                    }
                                    else
                                    {
                                        temp = string.Format("  跨中应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★", m_fMArrayForMiddle, m_fWallWidth, m_fWallWidth, fStressForMiddle, m_fftk);
                                    }
                                    pstreamWriter.WriteLine(temp);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same layout of load, lifting-point and stress checks as the wall writer. The differences
        /// are how sizes are read and that the effective height, and so the suction area, includes
        /// the extra depth returned in m_f.
        /// </summary>
        public void OutBeamWallDeModelComp(System.IO.StreamWriter pstreamWriter, TLinkedList<Autodesk.Revit.DB.Element> eList)
        {
            float m_fWallLength = 0.0f;
            float m_fWallWidth = 0.0f;
            float m_fWallHeight = 0.0f;

            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Selects by the beam-wall marker, which names skipped by the plain wall
                    // writer contain.
                    if (fi.Symbol.Family.Name.Contains("预制梁墙"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        string temp = string.Format("  预制墙={0},混凝土容重={1}kN/m3,脱模动力系数={2},脱模吸附力={3}kN/m2\n", fi.Symbol.Name, TEleDeModelComp.m_fConcreteRou, TEleDeModelComp.m_fCeof, TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(temp);
                        // Reset to 0 for each element before the lookups, so the extra depth of an
                        // earlier beam-wall cannot carry over into this one.
                        float m_f = 0.0f;
                        // Here the lookup fills width, height and length in that argument order,
                        // unlike GetPreWallSize; swapping the order would mix up the area and the
                        // section width.
                        if (TGsGlobal.States.GraphGroup.GetPreBeamWallSize(fi, ref m_fWallWidth, ref m_fWallHeight, ref m_fWallLength))
                        {
                            // Default values go in before the second lookup, so m_f starts at 0.37
                            // m and keeps it unless GetPreBeamWallOtherSize writes a new value.
                            float m_fT = 0.1f, m_fT0 = 0.06f, m_fT1 = 0.1f, m_fT2 = 0.1f, m_fT3 = 0.1f;
                            m_f = 0.37f;
                            // When this second lookup returns false, the size line is not printed,
                            // but the calculation still runs with whatever m_f holds.
                            if (TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(fi, ref m_fT, ref m_fT0, ref m_fT1, ref m_fT2, ref m_fT3, ref m_f))
                            {
                                temp = string.Format("  梁墙长={0}mm,梁墙宽={1}mm,梁墙高={2}mm\n", TGsGlobal.mTomm(m_fWallLength), TGsGlobal.mTomm(m_fWallWidth), TGsGlobal.mTomm(m_fWallHeight + m_f));
                                pstreamWriter.WriteLine(temp);
                            }
                        }
                        else
                        {
                            // A failed first lookup skips the element after its header, with no
                            // load lines.
                            continue;
                        }

                        pstreamWriter.WriteLine("1)脱模荷载计算:\n");
                        Parameter pVolume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float m_fZhongZai = 0.0f;
                        if (pVolume != null)
                        {
                            float vVolume = (float)UnitUtils.Convert(pVolume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS);
                            m_fZhongZai = vVolume * TEleDeModelComp.m_fConcreteRou;
                            temp = string.Format("  体积={0:F3}m3,自重={1:F3}kN,脱模动力系数*自重={2:F3}kN\n", vVolume, m_fZhongZai, m_fZhongZai * TEleDeModelComp.m_fCeof);
                            pstreamWriter.WriteLine(temp);
                        }
                        // The face area uses the height plus m_f. For example, a 2.5 m height with
                        // m_f = 0.37 and a 3.0 m length gives 2.87 × 3.0 = 8.61 m2.
                        float mianjiV = (m_fWallHeight + m_f) * m_fWallLength;
                        temp = string.Format("  面积={0:F3}m2,脱模吸附力={1:F3}kN\n", mianjiV, mianjiV * TEleDeModelComp.m_fAtractiveForce);
                        pstreamWriter.WriteLine(temp);

                        float m_fTotalLoad = 0.0f;
                        m_fTotalLoad = m_fZhongZai * TEleDeModelComp.m_fCeof + mianjiV * TEleDeModelComp.m_fAtractiveForce;
                        temp = string.Format("  脱模动力系数*自重+脱模吸附力={0:F3}kN,1.5*自重={1:F3}kN\n", m_fTotalLoad, m_fZhongZai * 1.5f);
                        pstreamWriter.WriteLine(temp);
                        // As for walls, the total load is raised to 1.5 times self-weight when the
                        // factored load plus suction is below that.
                        if (m_fTotalLoad < 1.5f * m_fZhongZai)
                        {
                            m_fTotalLoad = m_fZhongZai * 1.5f;
                        }
                        temp = string.Format("  脱模总荷载={0:F3}kN\n", m_fTotalLoad);
                        pstreamWriter.WriteLine(temp);

                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        int iHangerNum = GetHangerNum(e);
                        // Force per lifting point is the total load shared equally among the
                        // points GetHangerNum returns.
                        float fForceForHanger = m_fTotalLoad / iHangerNum;
                        if (fForceForHanger <= TEleDeModelComp.m_fBearingForAHange)
                        {
                            temp = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", iHangerNum, iHangerNum, fForceForHanger, TEleDeModelComp.m_fBearingForAHange);
                        }
                        else
                        {
                            temp = string.Format("  吊点数={0},每个吊点内力=脱模总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", iHangerNum, iHangerNum, fForceForHanger, TEleDeModelComp.m_fBearingForAHange);
                        }
                        pstreamWriter.WriteLine(temp);

                        // Uses the same global span and cantilever lengths as the wall writer, so
                        // walls and beam-walls in one report share the support layout.
                        if (TEleDeModelComp.m_fXBLLeftLength > 0.01f || TEleDeModelComp.m_fXBLRightLength > 0.01f || TEleDeModelComp.m_fLength1 > 0.01f || TEleDeModelComp.m_fLength2 > 0.01f)
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                            float m_fMArrayForHanger = 0.0f;
                            float m_fMArrayForMiddle = 0.0f;
                            // The line load uses the extended area, so including m_f lowers q
                            // compared with using the plain height.
                            float q = m_fTotalLoad / mianjiV;
                            temp = string.Format("  1米宽板简支梁上线荷载q=脱模总荷载/面积={0:F3}kN/m", q);
                            pstreamWriter.WriteLine(temp);

                            float m_fM1 = 0.0f;
                            float m_fM2 = 0.0f;
                            if (TEleDeModelComp.m_fXBLLeftLength > 0.01f)
                            {
                                m_fM1 = 0.5f * q * TEleDeModelComp.m_fXBLLeftLength * TEleDeModelComp.m_fXBLLeftLength;
                                if (m_fMArrayForHanger < m_fM1) { m_fMArrayForHanger = m_fM1; }
                                temp = string.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fXBLLeftLength, TEleDeModelComp.m_fXBLLeftLength, m_fM1);
                                pstreamWriter.WriteLine(temp);
                            }
                            if (TEleDeModelComp.m_fXBLRightLength > 0.01f)
                            {
                                m_fM2 = 0.5f * q * TEleDeModelComp.m_fXBLRightLength * TEleDeModelComp.m_fXBLRightLength;
                                if (m_fMArrayForHanger < m_fM2) { m_fMArrayForHanger = m_fM2; }
                                temp = string.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fXBLRightLength, TEleDeModelComp.m_fXBLRightLength, m_fM2);
                                pstreamWriter.WriteLine(temp);
                            }
                            //中间座
                            float m_fM3 = 0.0f;
                            // The middle-support and mid-span moments follow the same rules as in
                            // the wall writer: the longer span sets the support moment and the
                            // larger mid-span moment is kept.
                            if (TEleDeModelComp.m_fLength1 > 0.01f && TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                if (TEleDeModelComp.m_fLength1 > TEleDeModelComp.m_fLength2)
                                {
                                    m_fM3 = q * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 12.0f;
                                    temp = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, m_fM3);
                                }
                                else
                                {
                                    m_fM3 = q * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 12.0f;
                                    temp = string.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m", q, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, m_fM3);
                                }
                                if (m_fMArrayForHanger < m_fM3) { m_fMArrayForHanger = m_fM3; }
                                pstreamWriter.WriteLine(temp);

                                float m_fM4 = q * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8.0f - (m_fM1 + m_fM3) / 2.0f;
                                float m_fM5 = q * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8.0f - (m_fM2 + m_fM3) / 2.0f;
                                if (m_fM4 > m_fM5)
                                {
                                    if (m_fMArrayForMiddle < m_fM4) { m_fMArrayForMiddle = m_fM4; }
                                    temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, m_fM1, m_fM3, m_fM4);
                                }
                                else
                                {
                                    if (m_fMArrayForMiddle < m_fM5) { m_fMArrayForMiddle = m_fM5; }
                                    temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, m_fM2, m_fM3, m_fM5);
                                }
                                pstreamWriter.WriteLine(temp);
                            }
                            else if (TEleDeModelComp.m_fLength1 > 0.01f)
                            {
                                float m_fM6 = q * TEleDeModelComp.m_fLength1 * TEleDeModelComp.m_fLength1 / 8.0f - (m_fM1 + m_fM2) / 2.0f;
                                if (m_fMArrayForMiddle < m_fM6) { m_fMArrayForMiddle = m_fM6; }
                                temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength1, TEleDeModelComp.m_fLength1, m_fM1, m_fM2, m_fM6);
                                pstreamWriter.WriteLine(temp);
                            }
                            else if (TEleDeModelComp.m_fLength2 > 0.01f)
                            {
                                float m_fM6 = q * TEleDeModelComp.m_fLength2 * TEleDeModelComp.m_fLength2 / 8.0f - (m_fM2 + m_fM1) / 2.0f;
                                if (m_fMArrayForMiddle < m_fM6) { m_fMArrayForMiddle = m_fM6; }
                                temp = string.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m", q, TEleDeModelComp.m_fLength2, TEleDeModelComp.m_fLength2, m_fM1, m_fM2, m_fM6);
                                pstreamWriter.WriteLine(temp);
                            }

                            // Stresses are checked only when a moment exceeds the tolerance. The
                            // section width is the beam-wall width from the first lookup, and the
                            // extra depth m_f does not enter the section formula.
                            if (m_fMArrayForHanger > 0.001f || m_fMArrayForMiddle > 0.001f)
                            {
                                float m_fftk = GetFtk(TEleDeModelComp.m_fConcrete);
                                temp = string.Format("  脱模时混凝土立方体抗压强度标准值={0:F3}N/mm2,混凝土抗拉强度标准值={1:F3}N/mm2", TEleDeModelComp.m_fConcrete, m_fftk);
                                pstreamWriter.WriteLine(temp);

                                if (m_fMArrayForHanger > 0.001f)
                                {
                                    // Same 6M/t² conversion to N/mm2 as for walls, with t taken as
                                    // the beam-wall width in metres.
                                    float fStressForHanger = 6.0f * m_fMArrayForHanger / m_fWallWidth / m_fWallWidth * 0.001f;
                                    if (fStressForHanger <= m_fftk)
                                    {
                                        temp = string.Format("  吊点应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", m_fMArrayForHanger, m_fWallWidth, m_fWallWidth, fStressForHanger, m_fftk);
                                    }
                                    else
                                    {
                                        temp = string.Format("  吊点应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★", m_fMArrayForHanger, m_fWallWidth, m_fWallWidth, fStressForHanger, m_fftk);
                                    }
                                    pstreamWriter.WriteLine(temp);
                                }

                                if (m_fMArrayForMiddle > 0.001f)
                                {
                                    float fStressForMiddle = 6.0f * m_fMArrayForMiddle / m_fWallWidth / m_fWallWidth * 0.001f;
                                    if (fStressForMiddle <= m_fftk)
                                    {
                                        temp = string.Format("  跨中应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求", m_fMArrayForMiddle, m_fWallWidth, m_fWallWidth, fStressForMiddle, m_fftk);
                                    }
                                    else
                                    {
                                        temp = string.Format("  跨中应力=6*弯矩/墙厚/墙厚=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★", m_fMArrayForMiddle, m_fWallWidth, m_fWallWidth, fStressForMiddle, m_fftk);
                                    }
                                    pstreamWriter.WriteLine(temp);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
