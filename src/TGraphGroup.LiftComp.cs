/*
 * Builds a plain-text lifting calculation report for precast concrete parts chosen from a Revit
 * model, then opens it in an external editor. LiftComp picks the output path, writes a header
 * block, passes one StreamWriter and the whole element list to a fixed sequence of per-kind
 * writers, then closes the writer and launches the editor. Each writer in this file picks its
 * parts by a substring of the family name. For each part it writes self-weight (computed volume
 * times TEleLiftComp.m_fConcreteRou), total lifting load (times m_fCeof), and a per-hanger check
 * against m_fBearingForAHange. All writers share the static TEleLiftComp settings, and they only
 * append, so the report's section order follows the call order.
 */
using System;
using System.Linq;
using System.Text;

#region
using System.Windows;
using System.Windows.Controls;
using System.Xml.Xsl;

//控件库：
using System.Data.SQLite;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

using System.IO;
using Newtonsoft.Json;
using HtmlAgilityPack;

using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;
using System.Windows.Controls.Primitives;


using PrivoNiaTools;
using CyriLin;
#endregion


namespace PrivoNia
{
    /// <summary>
    /// 预制构件吊装计算
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Entry point for the report. A one-element list whose element is a FamilyInstance names
        /// the file after GetYZGJName of that part. Any other one-element list keeps the default
        /// name. A longer list derives the name from the current project path. The writers then
        /// fill the file and the editor opens it.
        /// </summary>
        public void LiftComp(TLinkedList<Element> eList)
        {
            // Null list: nothing is written and no file is created.
            if (eList == null) { return; }
            // An empty list has no First node, so it also returns before any file is touched.
            if (eList.First == null) { return; }

            // Default target, used when neither branch below replaces it, for example for a single
            // element that is not a FamilyInstance.
            String fileFullName = "C:\\renvevel\\renvevel_吊装计算书.txt";
            if (eList.Count == 1)
            {//预制构件
                // Exact type comparison, so only objects whose runtime type is FamilyInstance
                // itself take the per-part file name.
                if (eList.First.Value.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)eList.First.Value;
                    fileFullName = "C:\\renvevel\\" + GetYZGJName(fi).ToString() + "_吊装计算书.txt";
                }
            }
            else
            {
                // The path is passed by ref and is reshaped below only when the call returns true;
                // on false the default name from above is used.
                if (TGsGlobal.WStates.GraphGroup.GetCurrentGsPrjPath(ref fileFullName))
                {
                    // The last dot marks the extension to drop, e.g. "proj.gsp" becomes "proj" and
                    // then "proj_吊装计算书.txt", placing the report beside the project file.
                    int ssplit = fileFullName.LastIndexOf(".");
                    if (ssplit < 0) 
                    { 
                        // A project path with no dot ends the command here, so no report is
                        // written or opened.
                        return; 
                    }
                    fileFullName = fileFullName.Substring(0, ssplit);
                    fileFullName += "_吊装计算书.txt";

                }
                
            }
            
            // Makes sure the target folder exists; if it already exists this does nothing, so the
            // writer below does not fail on a missing folder.
            Directory.CreateDirectory(Path.GetDirectoryName(fileFullName));
            // The false argument truncates any earlier report of the same name instead of
            // appending to it.
            StreamWriter streamWriter = new StreamWriter(fileFullName, false);

            // Each text already ends in "\n" and WriteLine adds another line break, so every
            // header line is followed by a blank line.
            streamWriter.WriteLine("====================================================================\n");
            streamWriter.WriteLine("                       吊装计算书\n");
            streamWriter.WriteLine("====================================================================\n");
            streamWriter.WriteLine("  计算程序:  Revit结构BIM正向设计系统PrivoNia\n");
            streamWriter.WriteLine("  开发单位:  示例工程院 样例软件组\n");

            DateTime now = DateTime.Now;
            // The "F" pattern prints the full date and long time in the current culture's format.
            string time = string.Format("  计算时间:  {0}\n", now.ToString("F"));
            streamWriter.WriteLine(time);
            streamWriter.WriteLine("--------------------------------------------------------------------\n");
            streamWriter.WriteLine("  项目名称:\n");
            streamWriter.WriteLine("  设计单位:\n");
            streamWriter.WriteLine("  设计:\n");
            streamWriter.WriteLine("  审核:\n");
            streamWriter.WriteLine("  审定:\n");
            streamWriter.WriteLine("--------------------------------------------------------------------\n\n");


            // Every writer receives the whole list and selects its own parts by family name, so
            // the report sections appear in exactly this call order.
            OutWallLiftComp(streamWriter, eList);
            OutBeamWallLiftComp(streamWriter, eList);
            OutColLiftComp(streamWriter, eList);
            OutBeamLiftComp(streamWriter, eList);
            OutSlabLiftComp(streamWriter, eList);
            OutStairLiftComp(streamWriter, eList);
            OutYZYTLiftComp(streamWriter, eList);
            OutKTBLiftComp(streamWriter, eList);

            OutParapetWallLiftCompForBranch(streamWriter, eList);
            OutParapetWallLiftCompForSlab(streamWriter, eList);
            OutBayWindowLiftComp(streamWriter, eList);
            // Closing flushes the buffered text to disk; it has to happen before the editor is
            // launched, or the editor could open a partly written or locked file.
            streamWriter.Close();

            // Starts the program whose path is held in TGsGlobal.Application.Editor, with the
            // report path as its argument, in a normal window.
            CyriLin.WinAPI.ShellExecute(IntPtr.Zero, "open", TGsGlobal.Application.Editor, fileFullName, null, CyriLin.WinAPI.SHOWWINDOW.SW_SHOWNORMAL);

        }

        // 吊装墙
        public void OutWallLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // These sizes are shared by all parts in the loop; when a size lookup fails for a
            // part, that part is skipped after its header.
            float length = 0f;
            float theight, twidth;
            theight = twidth = length = 0.0f;

            foreach (Element e in eList)
            {
                // Exact runtime type check; elements of any other type are passed over silently.
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance) e;
                    // Substring match on the family name, so any family whose name contains this
                    // text is treated as a precast wall.
                    if (fi.Symbol.Family.Name.Contains("预制墙"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        // The section header is written before the size lookup, so a part whose
                        // sizes cannot be read still shows a header line with no calculation under
                        // it.
                        string st = String.Format("  预制墙={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", GetYZGJName(fi), TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(st);

                        // The three sizes come back by ref; on true they are written converted
                        // through TGsGlobal.mTomm; on false the loop moves to the next element.
                        if (TGsGlobal.States.GraphGroup.GetPreWallSize(fi, ref theight, ref twidth, ref length))
                        {
                            // The three labels are filled from twidth, theight and length in that
                            // order.
                            st = String.Format("  墙长={0}mm,墙宽={1}mm,墙高={2}mm\n", TGsGlobal.mTomm(twidth), TGsGlobal.mTomm(theight), TGsGlobal.mTomm(length));
                            pstreamWriter.WriteLine(st);
                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");


                        //体积
                        Parameter volume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        // Stays 0 when the element has no computed-volume parameter; the load is
                        // then 0 and the hanger check below reports a pass.
                        float m3 = 0f;
                        if (volume != null)
                        {

                            // Revit stores volume in cubic feet; e.g. 35.3147 ft3 converts to
                            // 1.000 m3, and with a density of 25 kN/m3 the self-weight becomes
                            // 25.000 kN.
                            float data = (float)UnitUtils.Convert(volume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS); 
                            // 单位为m3
                            m3 = data * TEleLiftComp.m_fConcreteRou;
                            
                            st = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", data, m3);
                            pstreamWriter.WriteLine(st);
                        }

                        //吊装总荷载
                        float all = 0f;
                        // Self-weight times the dynamic factor; e.g. 25 kN × 1.5 = 37.5 kN.
                        all = m3 * TEleLiftComp.m_fCeof;
                        st = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", all);
                        pstreamWriter.WriteLine(st);


                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        // GetLiftHangerNum returns at least 2, so this division has a nonzero
                        // divisor; e.g. 37.5 kN over 2 hangers gives 18.75 kN each.
                        int num = GetLiftHangerNum(e);
                        float loadfor1 = all / num;

                        // A load equal to the hanger's standard capacity still counts as passing.
                        if (loadfor1 <= TEleLiftComp.m_fBearingForAHange)
                        { 
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            // Failing lines carry the star marks so they stand out in the report.
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }

                        pstreamWriter.WriteLine(st);
                    }
                }
            }
        }

        // 吊装梁墙
        public void OutBeamWallLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // Size variables are reused across loop iterations; each successful lookup overwrites
            // them before they are printed.
            float length = 0f;
            float theight, twidth;
            theight = twidth = length = 0.0f;

            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Picks families whose name contains the beam-wall text; the size and
                    // extra-size lookups below are specific to this kind.
                    if (fi.Symbol.Family.Name.Contains("预制梁墙"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        string st = String.Format("  预制梁墙={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", GetYZGJName(fi), TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(st);

                        // On false the part gets only its header and the loop continues with the
                        // next element.
                        if (TGsGlobal.States.GraphGroup.GetPreBeamWallSize(fi, ref theight, ref twidth, ref length))
                        {
                            {

                                // These starting values go in by ref and are what the extra-size
                                // call works with; only fJBMHeight is used in the output below.
                                float fOtherHeight = 0.1f;
                                float fCapitalHeight = 0.06f;
                                float fCapitalWidthAdd = 0.1f;
                                float fCapitalLength = 0.1f;
                                float fLeftWidth = 0.1f;
                                float fJBMHeight = 0.37f;
                                // If the extra-size lookup returns false, no size line is written,
                                // but the load calculation for this part still follows.
                                if (TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(fi, ref fOtherHeight, ref fCapitalHeight, ref fCapitalWidthAdd, ref fCapitalLength, ref fLeftWidth, ref fJBMHeight))
                                {
                                    // The printed height adds fJBMHeight to twidth before
                                    // conversion; e.g. twidth 2.5 and fJBMHeight 0.37 give 2.87
                                    // before mTomm.
                                    st = String.Format("  梁墙长={0}mm,梁墙宽={1}mm,梁墙高={2}mm\n",
                                        TGsGlobal.mTomm(length),
                                        TGsGlobal.mTomm(theight),
                                        TGsGlobal.mTomm(twidth + fJBMHeight));
                                    pstreamWriter.WriteLine(st);
                                }
                            }

                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");


                        //体积
                        Parameter volume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        // Without a volume parameter the self-weight stays 0, and so do the total
                        // load and the per-hanger force.
                        float m3 = 0f;
                        if (volume != null)
                        {

                            float data = (float)UnitUtils.Convert(volume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS); 
                            // 单位为m3
                            m3 = data * TEleLiftComp.m_fConcreteRou;
                            
                            st = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", data, m3);
                            pstreamWriter.WriteLine(st);
                        }

                        //吊装总荷载
                        float all = 0f;
                        // Same load rule as the other parts: self-weight times
                        // TEleLiftComp.m_fCeof.
                        all = m3 * TEleLiftComp.m_fCeof;


                        st = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", all);
                        pstreamWriter.WriteLine(st);


                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");

                        int num = GetLiftHangerNum(e);

                        // num comes from the shared setting with a floor of 2, not from this beam
                        // wall's own data.
                        float loadfor1 = all / num;

                        if (loadfor1 <= TEleLiftComp.m_fBearingForAHange)
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }

                        pstreamWriter.WriteLine(st);
                    }
                }
            }
        }
        /// <summary>
        /// Bay windows reuse the wall size lookup GetPreWallSize; the labels are filled from
        /// length, theight and twidth in that order.
        /// </summary>
        public void OutBayWindowLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            float length = 0f;
            float theight, twidth;
            theight = twidth = length = 0.0f;

            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Any family whose name contains the bay-window text is handled here.
                    if (fi.Symbol.Family.Name.Contains("预制凸窗"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        string st = String.Format("  预制凸窗={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", GetYZGJName(fi), TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(st);

                        if (TGsGlobal.States.GraphGroup.GetPreWallSize(fi, ref theight, ref twidth, ref length))
                        {
                            st = String.Format("  凸窗长={0}mm,宽={1}mm,高={2}mm\n", TGsGlobal.mTomm(length), TGsGlobal.mTomm(theight), TGsGlobal.mTomm(twidth));
                            pstreamWriter.WriteLine(st);
                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");


                        //体积
                        Parameter volume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float m3 = 0f;
                        if (volume != null)
                        {
                            // Converts the computed volume from cubic feet to cubic metres before
                            // multiplying by the density.
                            float data = (float)UnitUtils.Convert(volume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS); 
                            // 单位为m3
                            m3 = data * TEleLiftComp.m_fConcreteRou;
                            
                            st = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", data, m3);
                            pstreamWriter.WriteLine(st);
                        }

                        //吊装总荷载
                        float all = 0f;
                        all = m3 * TEleLiftComp.m_fCeof;
                        st = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", all);
                        pstreamWriter.WriteLine(st);


                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        int num = GetLiftHangerNum(e);
                        // Total load shared equally among the hangers; e.g. 12 kN over 4 hangers
                        // gives 3 kN each.
                        float loadfor1 = all / num;

                        if (loadfor1 <= TEleLiftComp.m_fBearingForAHange)
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }

                        pstreamWriter.WriteLine(st);
                    }
                }
            }
        }
        /// <summary>
        /// 吊装女儿墙墙体构件
        /// </summary>
        /// <param name="pstreamWriter"></param>
        /// <param name="eList"></param>
        public void OutParapetWallLiftCompForBranch(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // Parapet wall bodies get only the load and hanger checks; the coping writer below
            // adds a bending check.
            float length = 0f;
            float theight, twidth;
            theight = twidth = length = 0.0f;

            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    if (fi.Symbol.Family.Name.Contains("预制女儿墙墙身"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        string st = String.Format("  预制女儿墙墙身={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", GetYZGJName(fi), TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(st);

                        // Parapet sizes come from GetPreParapetWallSize, the same lookup the
                        // coping writer uses.
                        if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(fi, ref theight, ref twidth, ref length))
                        {
                            st = String.Format("  墙长={0}mm,墙宽={1}mm,墙高={2}mm\n", TGsGlobal.mTomm(length), TGsGlobal.mTomm(theight), TGsGlobal.mTomm(twidth));
                            pstreamWriter.WriteLine(st);
                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");


                        //体积
                        Parameter volume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float m3 = 0f;
                        if (volume != null)
                        {
                            
                            // Same cubic-feet-to-cubic-metre conversion as the other part kinds;
                            // self-weight uses the shared density.
                            float data = (float)UnitUtils.Convert(volume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS); 
                            // 单位为m3
                            m3 = data * TEleLiftComp.m_fConcreteRou;
                            
                            st = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", data, m3);
                            pstreamWriter.WriteLine(st);
                        }

                        //吊装总荷载
                        float all = 0.00f;
                        all = m3 * TEleLiftComp.m_fCeof;
                        st = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", all);
                        pstreamWriter.WriteLine(st);


                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        int num = GetLiftHangerNum(e);
                        // Per-hanger force compared below with m_fBearingForAHange; equality
                        // counts as passing.
                        float loadfor1 = all / num;

                        if (loadfor1 <= TEleLiftComp.m_fBearingForAHange)
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }

                        pstreamWriter.WriteLine(st);
                    }
                }
            }
        }

        /// <summary>
        /// 吊装女儿墙压顶构件
        /// </summary>
        /// <param name="pstreamWriter"></param>
        /// <param name="eList"></param>
        public void OutParapetWallLiftCompForSlab(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // length and theight give the footprint area, and twidth serves as the section depth
            // in the stress check, so these sizes matter beyond the printed line.
            float length = 0f;
            float theight, twidth;
            theight = twidth = length = 0.0f;

            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Copings are selected by their own family-name text; they are the only part
                    // kind here that gets a concrete stress check.
                    if (fi.Symbol.Family.Name.Contains("预制女儿墙压顶"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        string st = String.Format("  预制女儿墙压顶={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", GetYZGJName(fi), TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(st);

                        // Copings use the parapet size lookup, so length, theight and twidth carry
                        // the same meaning as in the wall-body writer.
                        if (TGsGlobal.States.GraphGroup.GetPreParapetWallSize(fi, ref theight, ref twidth, ref length))
                        {
                            st = String.Format("  压顶长={0}mm,压顶宽={1}mm,压顶高={2}mm\n", TGsGlobal.mTomm(length), TGsGlobal.mTomm(theight), TGsGlobal.mTomm(twidth));
                            pstreamWriter.WriteLine(st);
                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");


                        //体积
                        Parameter volume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float m3 = 0f;
                        if (volume != null)
                        {
                            
                            float data = (float)UnitUtils.Convert(volume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS); 
                            // 单位为m3
                            m3 = data * TEleLiftComp.m_fConcreteRou;
                            
                            st = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", data, m3);
                            pstreamWriter.WriteLine(st);
                        }

                        //吊装总荷载
                        float all = 0;
                        all = m3 * TEleLiftComp.m_fCeof;
                        st = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", all);
                        pstreamWriter.WriteLine(st);

                        // 吊点承载力验算
                        float s = length * theight; // 底面积


                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        int num = GetLiftHangerNum(e);
                        // Same hanger split as the other part kinds, using at least 2 hangers.
                        float loadfor1 = all / num;

                        if (loadfor1 <= TEleLiftComp.m_fBearingForAHange)
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }

                        pstreamWriter.WriteLine(st);

                        // 混凝土抗裂验算
                        if (TEleLiftComp.m_fXBLLeftLength > 0.01f || TEleLiftComp.m_fXBLRightLength > 0.01f || (TEleLiftComp.m_fLength1 > 0.01 && TEleLiftComp.m_fLength2 > 0.01f) || TEleLiftComp.m_fLength1 > 0.01f || TEleLiftComp.m_fLength2 > 0.01f)
                        {
                            pstreamWriter.WriteLine("3)混凝土抗拉应力验算:\n");
                            // zuiDaWandu keeps the largest support moment (cantilever ends or
                            // middle support); zuiDakuadu keeps the largest midspan moment; each
                            // is checked separately below.
                            float zuiDaWandu = 0f, zuiDakuadu = 0f;
                            zuiDaWandu = zuiDakuadu = 0f;
                            // Load per unit area, used as the line load on a 1 m wide strip; e.g.
                            // 10 kN over 2 m × 0.5 m gives q = 10.
                            float q = all / s;//每一米2简支梁的线荷载
                            st = String.Format("  1米宽板简支梁上线荷载q=吊装总荷载/面积={0:F3}kN/m", q);
                            pstreamWriter.WriteLine(st);

                            float zuoWan, youWan;
                            // They stay 0 when there is no cantilever, so they add nothing to the
                            // midspan formulas further down.
                            zuoWan = youWan = 0f;
                            if (TEleLiftComp.m_fXBLLeftLength > 0.01f)
                            {
                                // Cantilever root moment q·l²/2; e.g. q = 10 and l = 0.5 give
                                // 1.25.
                                zuoWan = 0.5f * q * TEleLiftComp.m_fXBLLeftLength * TEleLiftComp.m_fXBLLeftLength;
                                if (zuiDaWandu < zuoWan)
                                {
                                    zuiDaWandu = zuoWan;
                                }

                                st = String.Format("  左悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",
                                    q, TEleLiftComp.m_fXBLLeftLength, TEleLiftComp.m_fXBLLeftLength, zuoWan);
                                pstreamWriter.WriteLine(st);

                            }

                            if (TEleLiftComp.m_fXBLRightLength > 0.01f)
                            {
                                // Same cantilever formula for the right end; the larger of the two
                                // support moments is kept in zuiDaWandu.
                                youWan = 0.5f * q * TEleLiftComp.m_fXBLRightLength * TEleLiftComp.m_fXBLRightLength;
                                if (zuiDaWandu < youWan)
                                {
                                    zuiDaWandu = youWan;
                                }

                                st = String.Format("  右悬臂端弯矩=1/2*q*l*l=1/2*{0:F3}*{1}*{2}={3:F3}kN.m",
                                    q, TEleLiftComp.m_fXBLRightLength, TEleLiftComp.m_fXBLRightLength, youWan);
                                pstreamWriter.WriteLine(st);

                            }
                            float zhongjianWan = 0f;
                            // Two spans: the middle support moment is q·l²/12 taken with the
                            // longer span; e.g. spans 2 and 1.5 with q = 10 give 10·4/12 = 3.333.
                            if (TEleLiftComp.m_fLength1 > 0.01f && TEleLiftComp.m_fLength2 > 0.01f)
                            {
                                if (TEleLiftComp.m_fLength1 > TEleLiftComp.m_fLength2)
                                {
                                    zhongjianWan = q * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 12;
                                    st = String.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",
                                        q, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, zhongjianWan);
                                }
                                else
                                {
                                    zhongjianWan = q * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 12;
                                    st = String.Format("  中间座弯矩=1/12*q*l*l=1/12*{0:F3}*{1}*{2}={3:F3}kN.m",
                                        q, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, zhongjianWan);
                                }
                                if (zuiDaWandu < zhongjianWan)
                                {
                                    zuiDaWandu = zhongjianWan;
                                }
                                pstreamWriter.WriteLine(st);

                                // Midspan moment is the simple-span q·l²/8 minus the mean of its
                                // two end moments; e.g. 10·4/8 − (1.25 + 3.333)/2 = 2.708 for the
                                // left span. Only the larger of the two spans' results is written
                                // and kept.
                                float leftyz = q * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (zuoWan + zhongjianWan) / 2;
                                float rightyz = q * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (youWan + zhongjianWan) / 2;
                                if (leftyz > rightyz)
                                {
                                    if (zuiDakuadu < leftyz)
                                    {
                                        zuiDakuadu = leftyz;
                                    }
                                    st = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                       q, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, zuoWan, zhongjianWan, leftyz);
                                    pstreamWriter.WriteLine(st);
                                }
                                else
                                {
                                    if (zuiDakuadu < rightyz)
                                    {
                                        zuiDakuadu = rightyz;
                                    }
                                    st = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                       q, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, youWan, zhongjianWan, rightyz);
                                    pstreamWriter.WriteLine(st);
                                }

                            }
                            else if (TEleLiftComp.m_fLength1 > 0.01f)
                            {
                                float yz = q * TEleLiftComp.m_fLength1 * TEleLiftComp.m_fLength1 / 8 - (zuoWan + youWan) / 2;
                                if (zuiDakuadu < yz)
                                {
                                    zuiDakuadu = yz;
                                }
                                st = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                   q, TEleLiftComp.m_fLength1, TEleLiftComp.m_fLength1, zuoWan, youWan, yz);
                                pstreamWriter.WriteLine(st);
                            }
                            else if (TEleLiftComp.m_fLength2 > 0.01f)
                            {
                                // Same single-span rule for when only the second length is set.
                                float yz = q * TEleLiftComp.m_fLength2 * TEleLiftComp.m_fLength2 / 8 - (youWan + zuoWan) / 2;
                                if (zuiDakuadu < yz)
                                {
                                    zuiDakuadu = yz;
                                }
                                st = String.Format("  跨中弯矩=1/8*q*l*l-(左端弯矩+右端弯矩)/2=1/8*{0:F3}*{1}*{2}-({3:F3}+{4:F3})/2={5:F3}kN.m",
                                   q, TEleLiftComp.m_fLength2, TEleLiftComp.m_fLength2, zuoWan, youWan, yz);
                                pstreamWriter.WriteLine(st);
                            }

                            // With every moment at or below the 0.001 tolerance, no stress lines
                            // are written.
                            if (zuiDaWandu > 0.001f || zuiDakuadu > 0.001f)
                            {

                                // Allowed tensile stress is 0.7 times the ftk that GetFtk returns
                                // for the configured concrete grade m_chConcrete.
                                float fTk = 0.7f * GetFtk(TEleLiftComp.m_chConcrete);
                                st = String.Format("  预制构件混凝土等级={0},0.7*混凝土抗拉强度标准值={1:F3}N/mm2", TEleLiftComp.m_chConcrete, fTk);
                                pstreamWriter.WriteLine(st);
                                if (zuiDaWandu > 0.001f)
                                {
                                    // Bending stress for a 1 m wide strip, 6·M/h² with h = twidth;
                                    // the 0.001 factor turns kN·m/m² into N/mm²; e.g. M = 1.25 and
                                    // h = 0.1 give 0.75.
                                    float fTemp = 6 * zuiDaWandu / twidth / twidth * 0.001f;
                                    if (fTemp <= fTk)
                                    {
                                        st = String.Format("  吊点应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",
                                        zuiDaWandu, twidth, twidth, fTemp, fTk);
                                    }
                                    else
                                    {
                                        st = String.Format("  吊点应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",
                                        zuiDaWandu, twidth, twidth, fTemp, fTk);
                                    }
                                    pstreamWriter.WriteLine(st);
                                }
                                if (zuiDakuadu > 0.001f)
                                {
                                    // Same section formula for the midspan moment, compared
                                    // against the same 0.7·ftk limit.
                                    float fTemp = 6 * zuiDakuadu / twidth / twidth * 0.001f;
                                    if (fTemp <= fTk)
                                    {
                                        st = String.Format("  跨中应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}<={4:F3}N/mm2,满足要求",
                                        zuiDakuadu, twidth, twidth, fTemp, fTk);
                                    }
                                    else
                                    {
                                        st = String.Format("  跨中应力=6*弯矩/压顶高/压顶高=6*{0:F3}/{1:F3}/{2:F3}/1000={3:F3}>{4:F3}N/mm2,不满足要求★★★",
                                        zuiDakuadu, twidth, twidth, fTemp, fTk);
                                    }
                                    pstreamWriter.WriteLine(st);
                                }
                            }
                        }

                    }
                }
            }
        }


        
        /// <summary>
        /// The count comes only from the global setting TEleLiftComp.m_iHangeNum; the element
        /// argument is not read. Values under 2 are raised to 2, e.g. 0 or 1 give 2 and 4 stays 4.
        /// This keeps the per-hanger division in every writer off zero.
        /// </summary>
        public int GetLiftHangerNum(Element pEle)
        {
            int num = 2;
            num = TEleLiftComp.m_iHangeNum;
            if(num < 2)
            {
                num = 2;
            }
            return num;
        }

        // 吊装柱
        public void OutColLiftComp(StreamWriter pstreamWriter, TLinkedList<Element> eList)
        {
            // The size variables are reused across all columns in the loop and refilled by each
            // successful GetPreColSize call.
            float length = 0f;
            float theight, twidth;
            theight = twidth = length = 0.0f;

            foreach (Element e in eList)
            {
                if (e.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)e;
                    // Any family whose name contains the column text is handled as a precast
                    // column.
                    if (fi.Symbol.Family.Name.Contains("预制柱"))
                    {
                        pstreamWriter.WriteLine("--------------------------------------------------------------------\n");
                        string st = String.Format("  预制柱={0},混凝土容重={1}kN/m3,吊装动力系数={2}\n", GetYZGJName(fi), TEleLiftComp.m_fConcreteRou, TEleLiftComp.m_fCeof);
                        pstreamWriter.WriteLine(st);

                        // On false the column's header stays in the report, but no load or hanger
                        // lines follow.
                        if (TGsGlobal.States.GraphGroup.GetPreColSize(fi, ref theight, ref twidth, ref length))
                        {
                            st = String.Format("  柱长={0}mm,柱宽={1}mm,柱高={2}mm\n", TGsGlobal.mTomm(length), TGsGlobal.mTomm(theight), TGsGlobal.mTomm(twidth));
                            pstreamWriter.WriteLine(st);
                        }
                        else
                        {
                            continue;
                        }

                        pstreamWriter.WriteLine("1)吊装荷载计算:\n");


                        //体积
                        Parameter volume = e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED);
                        float m3 = 0f;
                        if (volume != null)
                        {
                           
                            // Volume converted from Revit's cubic feet to cubic metres; without
                            // the parameter, self-weight stays 0.
                            float data = (float)UnitUtils.Convert(volume.AsDouble(), DisplayUnitType.DUT_CUBIC_FEET, DisplayUnitType.DUT_CUBIC_METERS); 
                            // 单位为m3
                            m3 = data * TEleLiftComp.m_fConcreteRou;
                           
                            st = String.Format("  体积={0:F3}m3,自重={1:F3}kN\n", data, m3);
                            pstreamWriter.WriteLine(st);
                        }

                        //吊装总荷载
                        float all = 0f;
                        all = m3 * TEleLiftComp.m_fCeof;
                        st = String.Format("  吊装总荷载=吊装动力系数*自重={0:F3}kN\n", all);
                        pstreamWriter.WriteLine(st);


                        pstreamWriter.WriteLine("2)吊件承载力验算:\n");
                        int num = GetLiftHangerNum(e);
                        // Total load divided by a hanger count of at least 2; the result is
                        // compared with the shared capacity below.
                        float loadfor1 = all / num;

                        if (loadfor1 <= TEleLiftComp.m_fBearingForAHange)
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}<=承载力标准值={3:F3}kN,满足要求\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }
                        else
                        {
                            st = String.Format("  吊点数={0},每个吊点内力=吊装总荷载/{1}={2:F3}>承载力标准值={3:F3}kN,不满足要求★★★\n", num, num, loadfor1, TEleLiftComp.m_fBearingForAHange);
                        }

                        pstreamWriter.WriteLine(st);
                    }
                }
            }
        }
    }
}
