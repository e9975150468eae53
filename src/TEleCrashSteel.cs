/*
 * Finds clashing rebar in the current selection and colours it in the active view. BeforeSelect
 * shows the parameter form. It also builds the static highlight and fallback overrides whenever
 * the active document is not the one they were built for, and switches a rendered 3D view to flat
 * colours. ProcessFor3D then tests every pair of picked rebar, colours each clashing one with the
 * highlight override, and gives the rest a default override sampled from the selection.
 * AfterSelect hides and disposes the form. The public static settings persist between runs and are
 * read again on each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using System.Windows.Forms;
using CyriLin;
using PrivoNiaTools;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    class TEleCrashSteel : TSelectPointElement
    {
        /// <summary>
        /// Tolerance passed unchanged to TGraphGroup.CurveIsIntersect for every segment pair; its
        /// unit is whatever that method works in.
        /// </summary>
        static public float m_precsion = 0.005f;
        /// <summary>
        /// When true, two rebars whose GetHostId values are equal are never tested against each
        /// other, so clashes inside one host are not reported.
        /// </summary>
        static public bool m_bIgnoreSelf = false;
        /// <summary>
        /// When true, ProcessFor3D still runs the clash test but ignores its result and applies the
        /// fallback override to every selected rebar.
        /// </summary>
        static public bool m_bResetColor = false;
        /// <summary>
        /// Turned into a Revit colour by SetDefaultDisplayColorBackup for all four line and fill
        /// colours of the fallback override.
        /// </summary>
        static public System.Drawing.Color m_defaultColor = System.Drawing.Color.White;
        /// <summary>
        /// Read only when the overrides are rebuilt for a new document, so a change made later
        /// takes effect only after the active document changes.
        /// </summary>
        static public System.Drawing.Color m_warningColor = System.Drawing.Color.Red;
        /// <summary>
        /// Created and shown in BeforeSelect and disposed and cleared in AfterSelect; the finalizer
        /// closes it only if it is still set.
        /// </summary>
        FormParamCrashRebar m_formParam = null;
        /// <summary>
        /// Compares the exact runtime type, so only elements whose type is Rebar itself can be
        /// picked; AllowReference refuses every reference, so picking works on whole elements only.
        /// </summary>
        public class TRebarSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element ele)
            {
                if (ele.GetType() == typeof(Rebar))
                {
                    return true;
                }
                return false;
            }
            public bool AllowReference(Reference refer, XYZ point)
            {
                return false;
            }
        }
        /// <summary>
        /// These overrides are static, so they are built once per document and kept between runs
        /// on that document.
        /// </summary>
        private static OverrideGraphicSettings m_ogsLightColor = null;
        /// <summary>
        /// Document the overrides were built for; any other active document makes BeforeSelect
        /// rebuild all of them.
        /// </summary>
        private static Document m_ogsDocument = null;
        /// <summary>
        /// Solid-fill override in m_defaultColor, used in reset mode and when no selected rebar has
        /// a usable existing override.
        /// </summary>
        private static OverrideGraphicSettings m_ogsDefaultDisplayColorBackup = null;
        /// <summary>
        /// Default for non-clashing rebar, taken from a selected rebar's existing override; once
        /// set, it is reused for later runs on the same document until a rebuild clears it.
        /// </summary>
        private static OverrideGraphicSettings m_ogsDefaultDisplayColor = null;
        /// <summary>
        /// Kept from BeforeSelect because ProcessFor3D receives only the element list and reaches
        /// the active view through this.
        /// </summary>
        Autodesk.Revit.UI.ExternalCommandData m_commandData;
        
        /// <summary>
        /// Registers the three selection prompts, turns off reading of axes, walls, columns, beams
        /// and slabs, and starts selection in rectangle mode.
        /// </summary>
        public TEleCrashSteel()
        {
            m_sCommandName = "钢筋碰撞";
            m_sPrompts.Add("单选钢筋[按ESC键退出]");
            m_sPrompts.Add("窗选钢筋[按ESC键退出]");
            m_sPrompts.Add("交选钢筋[按ESC键退出]");
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
            m_bNeedDefaultView = false;
            m_selectMethod = TSelectMethod.Rectangle;
        }
        ~TEleCrashSteel()
        {
            if (null != m_formParam)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        public override bool IsLegalViewForCommand(Document document, bool bWarn = false)
        {
            // Accepts any view, so the command never refuses to start because of the view type.
            return true;
        }
        public override bool SwitchToDefaultView(UIDocument uiDoc)
        {
            // Reports success without changing the active view.
            return true;
        }
        //设置默认替换颜色
        public static void SetDefaultDisplayColorBackup()
        {
            // BeforeSelect creates this override and gives it the solid fill pattern before
            // calling here, so only the projection and cut colours are set.
            Autodesk.Revit.DB.Color color = RevitCommon.WinColorToRevitColor(m_defaultColor);
            TGsGlobal.GS_SetProjectionFillColor(color, ref m_ogsDefaultDisplayColorBackup);
            m_ogsDefaultDisplayColorBackup.SetProjectionLineColor(color);
            m_ogsDefaultDisplayColorBackup.SetCutLineColor(color);
            TGsGlobal.GS_SetCutFillColor(color, ref m_ogsDefaultDisplayColorBackup);
        }
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (!TGsGlobal.Application.m_RG)
            {
                message = "没有购买广厦Revit加工图模块";
                return Result.Failed;
            }
            m_commandData = commandData;
            // A form left over from an earlier run is reused and only made visible again.
            if (null == m_formParam)
            {
                m_formParam = new FormParamCrashRebar();
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            // Focus goes back to the main client window after the modeless form is shown.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            //设置高亮颜色
            if (null == m_ogsLightColor || null == m_ogsDocument || !m_ogsDocument.Equals(commandData.Application.ActiveUIDocument.Document))
            {
                // The fill pattern id belongs to one document, so all overrides are rebuilt when
                // the document changes.
                m_ogsDocument = commandData.Application.ActiveUIDocument.Document;
                // Clearing this makes ProcessFor3D sample a default override again from rebar in
                // the new document.
                m_ogsDefaultDisplayColor = null;
                FilteredElementCollector fillPatternFilter = new FilteredElementCollector(commandData.Application.ActiveUIDocument.Document);
                fillPatternFilter.OfClass(typeof(FillPatternElement));
                // First throws if the document has no solid fill pattern, which ends the command
                // before any override is built.
                FillPatternElement pattern = fillPatternFilter.First(m => (m as FillPatternElement).GetFillPattern().IsSolidFill) as FillPatternElement;
                m_ogsLightColor = new OverrideGraphicSettings();
                TGsGlobal.GS_SetProjectionFillPatternId(ref pattern, ref m_ogsLightColor);
                Autodesk.Revit.DB.Color color = RevitCommon.WinColorToRevitColor(m_warningColor);
                TGsGlobal.GS_SetProjectionFillColor(color, ref m_ogsLightColor);
                m_ogsLightColor.SetProjectionLineColor(color);
                m_ogsLightColor.SetCutLineColor(color);
                TGsGlobal.GS_SetCutFillColor(color, ref m_ogsLightColor);
                // The fallback gets the same solid pattern here, and SetDefaultDisplayColorBackup
                // then sets its colours.
                m_ogsDefaultDisplayColorBackup = new OverrideGraphicSettings();
                TGsGlobal.GS_SetProjectionFillPatternId(ref pattern, ref m_ogsDefaultDisplayColorBackup);
                SetDefaultDisplayColorBackup();
            }
            Autodesk.Revit.DB.View view = commandData.Application.ActiveUIDocument.Document.ActiveView;
            if (null != view)
            {
                // Only a 3D view in Rendering style is changed, to FlatColors; other views and
                // display styles are left as they are.
                if (view.ViewType == ViewType.ThreeD)
                {
                    if (view.DisplayStyle == DisplayStyle.Rendering)
                    {
                        view.DisplayStyle = DisplayStyle.FlatColors;
                    }
                }
            }
            return Result.Succeeded;
        }
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Assumes BeforeSelect created the form; if it is null here, this access throws.
            if (m_formParam.Visible)
                m_formParam.Visible = false;
            m_formParam.Dispose();
            m_formParam = null;
            return Result.Succeeded;

        }
        public override Result Do(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Always takes the 3D path, whatever kind of view is active.
            return DoFor3D(commandData, ref message, elements);
        }
        override public void SetSelFilter()
        {
            // Installs the rebar-only filter used while picking.
            m_selFilter = new TRebarSelectionFilter();
        }
        protected override Result ProcessFor3D(IList<Element> eList)
        {
            List<List<Curve>> curveLists = null;
            List<List<HermiteSpline>> curveSplineLists = null;
            List<double> curveRadiuss = null;
            List<List<List<XYZ>>> basisLists = null;
            // GetRebarSpline splits each rebar into segments; its lists are indexed
            // [rebar][segment], holding a curve, a Hermite spline and a basis per segment, plus
            // one radius per rebar.
            TGraphGroup.GetRebarSpline(eList, out curveLists, out curveSplineLists, out curveRadiuss, out basisLists);
            // One flag per selected element, set once that element clashes with any other; the
            // lists above are indexed by the same positions as eList.
            List<bool> bIntersectSpline = new List<bool>();
            for (int i = 0; i < eList.Count; ++i)
                bIntersectSpline.Add(false);
            // Only pairs i<j are tested, so each pair is tested once. With three rebars the pairs
            // are (0,1), (0,2) and (1,2); an empty or single-item list runs no pass.
            for(int i = 0;i < curveSplineLists.Count - 1; ++i)
            {
                Rebar r1 = eList[i] as Rebar;
                List<HermiteSpline> splines1 = curveSplineLists[i];
                for (int j = i + 1; j < curveSplineLists.Count; ++j)
                {
                    Rebar r2 = eList[j] as Rebar;
                    if (m_bIgnoreSelf && (r1.GetHostId() == r2.GetHostId()))
                        continue;
                    // A pair whose members are both already marked is skipped, because a clash
                    // between them could not change any flag.
                    if (bIntersectSpline[i] && bIntersectSpline[j])
                        continue;
                    List<HermiteSpline> splines2 = curveSplineLists[j];
                    for (int k = 0; k < splines1.Count; ++k)
                    {
                        // kk is declared outside its loop so the check below can tell whether the
                        // inner loop ended by break.
                        int kk = 0;
                        for (kk = 0; kk < splines2.Count; ++kk)
                        {
                            if (TGraphGroup.CurveIsIntersect(curveLists[i][k], curveRadiuss[i], curveSplineLists[i][k], basisLists[i][k],
                                curveLists[j][kk], curveRadiuss[j], curveSplineLists[j][kk], basisLists[j][kk], m_precsion))
                            {
                                bIntersectSpline[i] = true;
                                bIntersectSpline[j] = true;
                                break;
                            }
                        }
                        // The loop stops once a clash is found for this pair.
                        if (kk < splines2.Count)
                            break;
                    }
                }
            }
            // Overrides are set in the active view only, so the same rebar keeps its own
            // appearance in every other view.
            Autodesk.Revit.DB.View activeView = m_commandData.Application.ActiveUIDocument.Document.ActiveView;
            // The first selected rebar whose existing cut line colour is unset or not red gives
            // the default. If rebar 0 is red from a previous run and rebar 1 has no override,
            // rebar 1's empty override is adopted; if all are red, the m_defaultColor fallback is
            // used.
            if (null == m_ogsDefaultDisplayColor)
            {
                for (int i = 0; i < eList.Count; ++i)
                {
                    OverrideGraphicSettings oldOgs = activeView.GetElementOverrides(eList[i].Id);
                    if (!oldOgs.CutLineColor.IsValid)
                    {
                        m_ogsDefaultDisplayColor = oldOgs;
                        break;
                    }
                    else
                    {
                        if (!RevitColor.RevitColorIsEqual(oldOgs.CutLineColor, RevitColor.RED))
                        {
                            m_ogsDefaultDisplayColor = oldOgs;
                            break;
                        }
                    }
                }

                if (null == m_ogsDefaultDisplayColor)
                {
                    m_ogsDefaultDisplayColor = m_ogsDefaultDisplayColorBackup;
                }
            }

            if (m_bResetColor)
            {
                for (int i = 0; i < eList.Count; ++i)
                {
                    Rebar r = eList[i] as Rebar;
                    // Failures are swallowed for each element, so one rebar that cannot take an
                    // override does not stop the rest.
                    try
                    {
                        activeView.SetElementOverrides(r.Id, m_ogsDefaultDisplayColorBackup);
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
            else
            {
                for (int i = 0; i < eList.Count; ++i)
                {
                    Rebar r = eList[i] as Rebar;
                    try
                    {
                        // Clashing rebar gets the highlight override; every other rebar gets the
                        // default chosen above.
                        if (bIntersectSpline[i])
                            activeView.SetElementOverrides(r.Id, m_ogsLightColor);
                        else
                            activeView.SetElementOverrides(r.Id, m_ogsDefaultDisplayColor);
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
            // Redraws through the shared graph group's UI document so the new colours show at
            // once.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.RefreshActiveView();
            return Result.Succeeded;
        }
    }
}
