/*
 * Finds precast family instances that a point or a rectangle picks, and generates rebar for them:
 * walls, parapet walls, beam walls, bay windows and stairs. It also resolves rebar hook types and
 * bar types by name. Every pick method first fills a list through GetPrecastFromCollector. It
 * keeps only objects whose runtime type is exactly FamilyInstance, on the given level (and, for
 * walls and parapets, the level below), whose family name contains a type tag, and then hit-tests
 * them. Each accepted element runs the same sequence through TGsGlobal.States.GraphGroup: an
 * optional PreRotForWorkDraw, then the Steel* call, then the matching Pre*WorkDraw, with both
 * optional steps gated by that element kind's m_bAutoFormWorkDraw flag. Point picks stop at the
 * first hit, rectangle picks process every hit, and the Element* methods run the sequence on a
 * given list with no filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using GsNetTools;
using PrivoNiaTools;
using PrivoNia;

namespace PrivoNia
{
    /// <summary>
    /// TGraphGroup类 预制构件绘制
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 预制单墙拾取绘制矩形钢筋
        /// </summary>
        public bool RectSteelPMPrecastWall(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, Level downlevel, bool bRectCross)
        {
            // pList is whatever GetPrecastFromCollector returns for this collector; the loop below
            // only reads it, so the candidate set and its order come from that call.
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);

            bool bFindFam = false;
            foreach (Element ele in pList)
            {
                // Exact type comparison, not an is check: an object whose runtime type derives
                // from FamilyInstance is skipped.
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;

                    // Elevation stays 0 when the instance has no INSTANCE_ELEVATION_PARAM, and 0
                    // passes both the current-level test and the lower-level test below.
                    double doubleValue = 0;
                    Parameter para = ele.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                    if (para != null)
                        doubleValue = para.AsDouble();

                    // An instance qualifies if it sits on pLevel with zero or negative offset (any
                    // offset when auto formwork drawing is on), or on downlevel with zero or
                    // positive offset. Example: on downlevel at offset 3.0 it is taken; on pLevel
                    // at 0.5 it is taken only when TEleSteelWall.m_bAutoFormWorkDraw is set; on
                    // pLevel at -1.0 it is always taken.
                    if ((fi.LevelId == pLevel.Id && (doubleValue <= 0 || TEleSteelWall.m_bAutoFormWorkDraw))
                        || (fi.LevelId == downlevel.Id && doubleValue >= 0)
                        )
                    {
                        // Substring match on the family name. The parapet and beam-wall tags used
                        // further down do not contain this tag as a contiguous run, so those
                        // families never match here.
                        if (fi.Symbol.Family.Name.Contains("预制墙"))
                        {
                            // RectFamilyInstanceGraph decides the rectangle hit from the two
                            // corners and bRectCross. A false result skips only this instance; the
                            // loop continues.
                            if (RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, fi))
                            {
                                Element newCurve = ele;
                                // With formwork drawing on, PreRotForWorkDraw may hand back a
                                // replacement element. A null result keeps the picked element, so
                                // the rebar and formwork calls below still get an element to work
                                // on.
                                if (TEleSteelWall.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                // Rebar generation goes through the global
                                // TGsGlobal.States.GraphGroup, not through this instance. It runs
                                // before the formwork step, so that step sees the same element the
                                // rebar was built on.
                                TGsGlobal.States.GraphGroup.SteelWall(newCurve);

                                if (TEleSteelWall.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreWallWorkDraw(newCurve);
                                }

                                // The flag only records that at least one instance was processed.
                                // The loop keeps going, so every hit in the rectangle gets rebar.
                                if (bFindFam == false)
                                {
                                    bFindFam = true;
                                }
                            }
                        }
                    }
                }
            }

            // False means no instance passed the level, family-name and rectangle tests, and
            // nothing was generated.
            return bFindFam;
        }

        /// <summary>
        /// 预制单墙拾取自动布置钢筋
        /// </summary>
        public void ElementSteelWall(IList<Element> eList)
        {
            // No level, family-name or hit test here. Every element in eList, in list order, goes
            // through the same rotate, rebar and formwork sequence as a rectangle pick, gated by
            // TEleSteelWall.m_bAutoFormWorkDraw.
            foreach (Element ele in eList)
            {
                Element newCurve = ele;
                if (TEleSteelWall.m_bAutoFormWorkDraw)
                {
                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (newCurve1 != null)
                        newCurve = newCurve1;
                }

                TGsGlobal.States.GraphGroup.SteelWall(newCurve);

                if (TEleSteelWall.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreWallWorkDraw(newCurve);
                }
            }
        }

        /// <summary>
        /// 预制女儿墙拾取绘制矩形钢筋
        /// </summary>
        public bool SingleSteelPMPrecastParapetWall(FilteredElementCollector collector, double dx0, double dy0, Level pLevel, Level downlevel)
        {
            // Point pick for parapet walls. It uses the same level and offset rule as the wall
            // pick, but the rule is keyed on TEleSteelParapetWall's flag.
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;

                    double doubleValue = 0;
                    Parameter para = ele.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                    if (para != null)
                        doubleValue = para.AsDouble();

                    // Same two-level rule as the wall pick. An instance with no elevation
                    // parameter counts as offset 0 and passes on either level.
                    if ((fi.LevelId == pLevel.Id && (doubleValue <= 0 || TEleSteelParapetWall.m_bAutoFormWorkDraw))
                        || (fi.LevelId == downlevel.Id && doubleValue >= 0)
                        )
                    {
                        if (fi.Symbol.Family.Name.Contains("预制女儿墙"))
                        {
                            // The first instance that OnFamilyInstanceGraph accepts for (dx0, dy0)
                            // is processed and the method returns at once. Any later matching
                            // instance in pList is left untouched.
                            if(OnFamilyInstanceGraph(dx0, dy0, fi))
                            {
                                Element newCurve = ele;
                                if (TEleSteelParapetWall.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                TGsGlobal.States.GraphGroup.SteelParapetWall(newCurve);
                                if (TEleSteelParapetWall.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreParapetWallWorkDraw(newCurve);
                                }

                                // True is returned only after rebar, and formwork when enabled,
                                // were issued for that single element.
                                return true;
                            }
                        }
                    }
                }
            }

            // Reached when no candidate passed every test; nothing was generated.
            return false;
        }

        /// <summary>
        /// 预制女儿墙拾取绘制矩形钢筋
        /// </summary>
        public bool RectSteelPMPrecastParapetWall(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, Level downlevel, bool bRectCross)
        {
            // Rectangle variant of the parapet pick. It uses the same filters as
            // SingleSteelPMPrecastParapetWall, but processes every matching instance, and bFindFam
            // reports whether any was processed.
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            bool bFindFam = false;
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;

                    double doubleValue = 0;
                    Parameter para = ele.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                    if (para != null)
                        doubleValue = para.AsDouble();

                    if ((fi.LevelId == pLevel.Id && (doubleValue <= 0 || TEleSteelParapetWall.m_bAutoFormWorkDraw))
                        || (fi.LevelId == downlevel.Id && doubleValue >= 0)
                        )
                    {
                        if (fi.Symbol.Family.Name.Contains("预制女儿墙"))
                        {
                            // A rectangle miss only skips this instance. Unlike the point pick,
                            // there is no early return.
                            if(RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, fi))
                            {
                                Element newCurve = ele;
                                if (TEleSteelParapetWall.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                TGsGlobal.States.GraphGroup.SteelParapetWall(newCurve);
                                if (TEleSteelParapetWall.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreParapetWallWorkDraw(newCurve);
                                }

                                if (bFindFam == false)
                                {
                                    bFindFam = true;
                                }
                            }
                        }
                    }
                }
            }

            return bFindFam;
        }

        /// <summary>
        /// 预制女儿墙拾取自动布置钢筋
        /// </summary>
        public void ElementSteelParapetWall(IList<Element> eList)
        {
            // Parapet counterpart of ElementSteelWall. Both formwork steps follow
            // TEleSteelParapetWall.m_bAutoFormWorkDraw, and no filtering is applied to eList.
            foreach (Element ele in eList)
            {
                Element newCurve = ele;
                if (TEleSteelParapetWall.m_bAutoFormWorkDraw)
                {
                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (newCurve1 != null)
                        newCurve = newCurve1;
                }

                TGsGlobal.States.GraphGroup.SteelParapetWall(newCurve);
                if (TEleSteelParapetWall.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreParapetWallWorkDraw(newCurve);
                }
            }
        }

        /// <summary>
        /// 预制梁墙拾取绘制矩形钢筋
        /// </summary>
        public bool SingleSteelPMPrecastBeamWall(FilteredElementCollector collector, double dx0, double dy0, Level pLevel)
        {
            // The beam-wall point pick compares only the hosting level and never reads the
            // elevation offset, unlike the wall and parapet picks.
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;
                    // There is no downlevel case: an instance hosted on another level is never
                    // matched, whatever its offset.
                    if (fi.LevelId == pLevel.Id)
                    {
                        if (fi.Symbol.Family.Name.Contains("预制梁墙"))
                        {
                            // The first hit on (dx0, dy0) wins and ends the search, with its rebar
                            // and formwork handled before returning true.
                            if(OnFamilyInstanceGraph(dx0, dy0, fi))
                            {
                                Element newCurve = ele;
                                // TEleSteelBeamWall.m_bAutoFormWorkDraw gates both the rotation
                                // before SteelBeamWall and PreBeamWallWorkDraw after it.
                                if (TEleSteelBeamWall.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                TGsGlobal.States.GraphGroup.SteelBeamWall(newCurve);
                                if (TEleSteelBeamWall.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreBeamWallWorkDraw(newCurve);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

         /// <summary>
        /// 预制梁墙拾取绘制矩形钢筋
        /// </summary>
        public bool RectSteelPMPrecastBeamWall(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, bool bRectCross)
        {
            // Starts false and becomes true on the first processed hit; the loop still visits
            // every candidate.
            bool bFindFam = false;
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;
                    // Same level-only filter as the beam-wall point pick.
                    if (fi.LevelId == pLevel.Id)
                    {
                        if (fi.Symbol.Family.Name.Contains("预制梁墙"))
                        {
                            if(RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, fi))
                            {
                                Element newCurve = ele;
                                if (TEleSteelBeamWall.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                TGsGlobal.States.GraphGroup.SteelBeamWall(newCurve);
                                if (TEleSteelBeamWall.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreBeamWallWorkDraw(newCurve);
                                }

                                if (bFindFam == false)
                                {
                                    bFindFam = true;
                                }
                            }
                        }
                    }
                }
            }

            return bFindFam;
        }
        /// <summary>
        /// 预制梁墙拾取自动布置钢筋
        /// </summary>
        public void ElementSteelBeamWall(IList<Element> eList)
        {
            // Runs the beam-wall sequence on each given element with no level, name or hit test.
            foreach (Element ele in eList)
            {
                Element newCurve = ele;
                if (TEleSteelBeamWall.m_bAutoFormWorkDraw)
                {
                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (newCurve1 != null)
                        newCurve = newCurve1;
                }

                TGsGlobal.States.GraphGroup.SteelBeamWall(newCurve);
                if (TEleSteelBeamWall.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreBeamWallWorkDraw(newCurve);
                }
            }
        }

        /// <summary>
        /// 预制凸窗拾取绘制矩形钢筋
        /// </summary>
        public bool SingleSteelPMPrecastBayWindow(FilteredElementCollector collector, double dx0, double dy0, Level pLevel)
        {
            // Bay window point pick, with the same shape as the beam-wall pick: level match only,
            // family tag, first hit wins.
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;
                    if (fi.LevelId == pLevel.Id)
                    {
                        if (fi.Symbol.Family.Name.Contains("预制凸窗"))
                        {
                            if(OnFamilyInstanceGraph(dx0, dy0, fi))
                            {
                                Element newCurve = ele;
                                if (TEleSteelBayWindow.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                // TEleSteelBayWindow.m_bAutoFormWorkDraw gates both the rotation
                                // before this call and the formwork drawing after it.
                                TGsGlobal.States.GraphGroup.SteelBayWindow(newCurve);

                                if (TEleSteelBayWindow.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreBayWindowWorkDraw(newCurve);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 预制凸窗拾取绘制矩形钢筋
        /// </summary>
        public bool RectSteelPMPrecastBayWindow(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, bool bRectCross)
        {
            // Rectangle bay window pick: every matching instance is processed, and the result
            // tells whether any was.
            bool bFindFam = false;
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;
                    if (fi.LevelId == pLevel.Id)
                    {
                        if (fi.Symbol.Family.Name.Contains("预制凸窗"))
                        {
                            if(RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, fi))
                            {
                                Element newCurve = ele;
                                if (TEleSteelBayWindow.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                TGsGlobal.States.GraphGroup.SteelBayWindow(newCurve);

                                if (TEleSteelBayWindow.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreBayWindowWorkDraw(newCurve);
                                }

                                if (bFindFam == false)
                                {
                                    bFindFam = true;
                                }
                            }
                        }
                    }
                }
            }

            return bFindFam;
        }
        /// <summary>
        /// 预制凸窗拾取自动布置钢筋
        /// </summary>
        public void ElementSteelBayWindow(IList<Element> eList)
        {
            // Bay window sequence for an explicit list; the elements are not checked for family or
            // level.
            foreach (Element ele in eList)
            {
                Element newCurve = ele;
                if (TEleSteelBayWindow.m_bAutoFormWorkDraw)
                {
                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (newCurve1 != null)
                        newCurve = newCurve1;
                }

                TGsGlobal.States.GraphGroup.SteelBayWindow(newCurve);

                if (TEleSteelBayWindow.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreBayWindowWorkDraw(newCurve);
                }
            }
        }

        /// <summary>
        /// 预制楼梯拾取绘制矩形钢筋
        /// </summary>
        public bool SingleSteelPMPrecastStair(FilteredElementCollector collector, double dx0, double dy0, Level pLevel)
        {
            // Stair point pick: level match only, stair family tag, first instance hit at (dx0,
            // dy0) wins.
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;
                    if (fi.LevelId == pLevel.Id)
                    {
                        if (fi.Symbol.Family.Name.Contains("预制楼梯"))
                        {
                            if(OnFamilyInstanceGraph(dx0, dy0, fi))
                            {
                                Element newCurve = ele;
                                if (TEleSteelStair.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                // Both formwork steps around SteelStair follow
                                // TEleSteelStair.m_bAutoFormWorkDraw.
                                TGsGlobal.States.GraphGroup.SteelStair(newCurve);
                                if (TEleSteelStair.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreStairWorkDraw(newCurve);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 预制楼梯绘制矩形钢筋
        /// </summary>
        public bool RectSteelPMPrecastStair(FilteredElementCollector collector, double dx1, double dy1, double dx2, double dy2, Level pLevel, bool bRectCross)
        {
            // Rectangle stair pick: same filters as the point pick, with every rectangle hit
            // processed.
            TLinkedList<Element> pList;
            GetPrecastFromCollector(collector, out pList);
            bool bFindFam = false;
            foreach (Element ele in pList)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance fi = (FamilyInstance)ele;
                    if (fi.LevelId == pLevel.Id)
                    {
                        if (fi.Symbol.Family.Name.Contains("预制楼梯"))
                        {
                            if(RectFamilyInstanceGraph(dx1, dy1, dx2, dy2, bRectCross, fi))
                            {
                                Element newCurve = ele;
                                if (TEleSteelStair.m_bAutoFormWorkDraw)
                                {
                                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                                    if (newCurve1 != null)
                                        newCurve = newCurve1;
                                }

                                TGsGlobal.States.GraphGroup.SteelStair(newCurve);
                                if (TEleSteelStair.m_bAutoFormWorkDraw)
                                {
                                    TGsGlobal.States.GraphGroup.PreStairWorkDraw(newCurve);
                                }

                                if (bFindFam == false)
                                {
                                    bFindFam = true;
                                }
                            }
                        }
                    }
                }
            }

            return bFindFam;
        }
        /// <summary>
        /// 预制楼梯拾取自动布置钢筋
        /// </summary>
        public void ElementSteelStair(IList<Element> eList)
        {
            // Stair sequence applied to each given element in order, without filtering.
            foreach (Element ele in eList)
            {
                Element newCurve = ele;
                if (TEleSteelStair.m_bAutoFormWorkDraw)
                {
                    Element newCurve1 = TGsGlobal.States.GraphGroup.PreRotForWorkDraw(ele);
                    if (newCurve1 != null)
                        newCurve = newCurve1;
                }

                TGsGlobal.States.GraphGroup.SteelStair(newCurve);
                if (TEleSteelStair.m_bAutoFormWorkDraw)
                {
                    TGsGlobal.States.GraphGroup.PreStairWorkDraw(newCurve);
                }
            }
        }

        /// <summary>
        /// 获取钢筋弯钩类型 类型名 如
        /// GS-90度5倍d
        /// </summary>
        public RebarHookType GetRebarHookType(int iAngle, int iCoef = 5)
        {
            // The lookup name is built from angle and multiplier. For example, iAngle 90 with the
            // default iCoef 5 gives GS-90度5d, and iAngle 135 with iCoef 10 gives GS-135度10d.
            string sName = null;
            string sAngleName = iAngle.ToString();
            sName = "GS-" + sAngleName + "度" + iCoef.ToString() + "d";
            RebarHookType hookType = null;

            // All hook types in the active document. The same collector is enumerated by each of
            // the searches below.
            FilteredElementCollector hookTypes = new FilteredElementCollector(m_activeUIDocument.Document)
                .OfClass(typeof(RebarHookType));

            foreach (Element ele in hookTypes)
            {
                // Contains rather than equality, so any existing type whose name includes sName is
                // reused and no new type is made.
                if (ele.Name.Contains(sName))
                {
                    hookType = ele as RebarHookType;
                    return hookType;
                }
            }

            // Fallback template: the first hook type whose name contains both the angle digits and
            // 标准. The digit test is a substring test, so angle 9 also matches a name holding 90.
            Element eleFind = null;
            foreach (Element ele in hookTypes)
            {
                if (ele.Name.Contains(sAngleName) && ele.Name.Contains("标准"))
                {
                    eleFind = ele;
                    break;
                }
            }

            if (eleFind == null)
            {
                // With no such type, the first hook type in the document becomes the template.
                eleFind = hookTypes.ElementAt(0);
            }
            if (eleFind != null)
            {
                // Duplicate adds a new hook type named sName to the document, so the caller needs
                // an open Revit transaction. The angle is converted to radians (90 becomes π/2 ≈
                // 1.5708), and the straight extension multiplier is set to iCoef. A later call
                // with the same arguments finds this type in the first loop.
                hookType = (eleFind as RebarHookType).Duplicate(sName) as RebarHookType;
                hookType.HookAngle = iAngle * Math.PI / 180;
                hookType.StraightLineMultiplier = iCoef;
            }

            return hookType;
        }

        /// <summary>
        /// 获取钢筋类型
        /// </summary>
        public RebarBarType GetRebarBarType(sbyte chType, sbyte chDiam)
        {
            // Grade codes map 1 to HPB300, 2 to HRB335, 4 to HRB500, and any other value, 3
            // included, to HRB400. The name is diameter, space, grade; for example, chType 3 with
            // chDiam 12 gives 12 HRB400.
            string sSteel = null;
            if (chType == 1)
                sSteel = chDiam.ToString() + " " + "HPB300";
            else if (chType == 2)
                sSteel = chDiam.ToString() + " " + "HRB335";
            else if (chType == 4)
                sSteel = chDiam.ToString() + " " + "HRB500";
            else
                sSteel = chDiam.ToString() + " " + "HRB400";

            FilteredElementCollector collector
                = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType));

            // Exact name equality, unlike the hook lookup. The result is null when the document
            // has no bar type with that name; nothing is created.
            return collector.FirstOrDefault<Element>(t => t.Name == sSteel) as RebarBarType;
        }

        /// <summary>
        /// 获取钢筋类型的级别与直径
        /// </summary>
        public void GetTypeAndDiamRebarBarType( string sSteel ,out sbyte chType, out sbyte chDiam)
        {
            // Defaults of grade code 3 and diameter 8 stand when the string names no known grade
            // or carries no parsable diameter.
            chType = 3;
            chDiam = 8;

            // Inverse of GetRebarBarType's mapping. A string without any of the three grade names
            // gets 3, matching the HRB400 default there.
            if (sSteel.Contains("HPB300"))
                chType = 1;
            else if (sSteel.Contains("HRB335"))
                chType = 2;
            else if (sSteel.Contains("HRB500"))
                chType = 4;
            else
                chType = 3;

            //getdiam
            int iLoc = sSteel.IndexOf(" ");
            // The diameter is the text before the first space. With no space, chDiam stays 8.
            if (iLoc >= 0)
            {
                // Length iLoc + 1 keeps the space: 12 HRB400 yields the text 12 followed by a
                // space. TryParse with its default integer style accepts trailing white space, so
                // this parses to 12.
                string sDiam = sSteel.Substring(0, iLoc + 1);
                // TryParse sets its out value to 0 on failure, so 8 has to be set again. Text such
                // as 200 also fails, because it is outside sbyte's range of -128 to 127.
                if (SByte.TryParse(sDiam, out chDiam) == false)
                {
                    chDiam = 8;
                }
            }

        }
    }

}
