/*
 * Holds on/off flags for display options and manages one Revit view filter that hides or shows
 * generic annotations whose type name is "GS-板荷". SetSlabLoadShow opens a transaction, builds the
 * filter on first use through CreateViewFilterForSlabLoad, makes sure the view carries it, and
 * sets its visibility. The filter is cached in m_parameterFilterElementForSlabLoad for later
 * calls. CreateViewFilterForSlabLoad opens no transaction itself, so it must run inside one, as it
 * does here.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public class TGsStatusBar
    {
        public bool m_bColWallSize = false;     // 柱墙尺寸
        public bool m_bBeamSize = false;        // 梁尺寸
        public bool m_bSlabThick = false;       // 板厚
        public bool m_bColWallLoad = false;     // 柱墙荷载
        public bool m_bBeamLoad = false;         // 梁荷载
        public bool m_bSlabLoad = false;        // 板荷载
        public bool m_bProperty = false;        // 属性
        public bool m_bLocCoord = false;        // 局部坐标

        /// <summary>
        /// Null until SetSlabLoadShow first runs on this object. After that, the cached filter is
        /// reused.
        /// </summary>
        public ParameterFilterElement m_parameterFilterElementForSlabLoad;

        public TGsStatusBar()
        {
        }

        // 创建一个筛选器
        public void CreateViewFilterForSlabLoad(Document doc)
        {
            List<ElementId> categories = new List<ElementId>();

            categories.Add(new ElementId(BuiltInCategory.OST_GenericAnnotation));

            ParameterFilterElement existing = null;
            // Looks for an existing filter by name first, so repeated runs reuse it instead of
            // adding another of the same name. Otherwise a new one over generic annotations is
            // created. The rules are reset either way.
            foreach (ParameterFilterElement pfe in new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)))
            {
                if (pfe.Name == "GS-板荷载过滤器")
                {
                    existing = pfe;
                    break;
                }
            }
            m_parameterFilterElementForSlabLoad = existing ?? ParameterFilterElement.Create(doc, "GS-板荷载过滤器", categories);

            ElementId epid = new ElementId(BuiltInParameter.SYMBOL_NAME_PARAM);        // 类型名称参数

            List<FilterRule> rules = new List<FilterRule>();
            // Matches elements whose type name equals "GS-板荷". The last argument makes the match
            // case-sensitive.
            rules.Add(ParameterFilterRuleFactory.CreateEqualsRule(epid, "GS-板荷", true));
            m_parameterFilterElementForSlabLoad.SetRules(rules);
        }

        // 显示或隐藏视图筛选器
        public void SetSlabLoadShow(Document doc, View view, bool bShow)
        {
            using (Transaction tran = new Transaction(doc, "SetSlabLoadShow"))
            {
                tran.Start();

                // The filter is built and attached only on the first call. Later calls rely on the
                // cached id.
                if (m_parameterFilterElementForSlabLoad == null)
                {
                    CreateViewFilterForSlabLoad(doc);
                    if (!view.GetFilters().Contains(m_parameterFilterElementForSlabLoad.Id))
                        view.AddFilter(m_parameterFilterElementForSlabLoad.Id);
                }

                bool currentStatus = true;
                try
                {   //是否有SLAB LOAD的过滤器
                    // GetFilterVisibility throws ArgumentException when the filter is not on this
                    // view; the catch adds it.
                    currentStatus = view.GetFilterVisibility(m_parameterFilterElementForSlabLoad.Id);
                }
                catch (Autodesk.Revit.Exceptions.ArgumentException)
                { // 如果没有该过滤器，加入到VIEW
                    view.AddFilter(m_parameterFilterElementForSlabLoad.Id);
                }

                // Visibility is set to the requested state.
                if (!bShow)
                {//隐藏
                    view.SetFilterVisibility(m_parameterFilterElementForSlabLoad.Id, false);
                }
                else
                {//显示
                    view.SetFilterVisibility(m_parameterFilterElementForSlabLoad.Id, true);
                }

                // Committing once makes filter creation and the visibility change a single Revit
                // transaction.
                tran.Commit();
            }
        }
    }
}
