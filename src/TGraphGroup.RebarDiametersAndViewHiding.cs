/*
 * Reads and writes rebar bar type diameters in the active Revit document and hides elements, rebar
 * and section markers in views. GetSteelDiam looks up a bar type by the leading number in its name
 * and returns its stored diameter in millimetres, while SetReberBarDiameter writes outer diameters
 * from a fixed millimetre table. The hide methods gather element ids and pass them to
 * View.HideElements, using the active view of m_activeUIDocument when no view is given. Revit only
 * accepts the parameter writes and hiding inside an open transaction, and these methods start
 * none.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using ApplicationServices = Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

using GsNetTools;
using PrivoNiaTools;

using PrivoNia;
using GsNetObjects;

namespace PrivoNia
{
	//分类组
	public partial class TGraphGroup : TGraph
	{
		//得到钢筋直径
        public float GetSteelDiam(sbyte chDiam, sbyte chType = 3)
        {
            // Starts as the requested number itself, so if no bar type matches, the caller gets
            // the nominal value back as the diameter.
            float fSteelDiam = chDiam;
            ///首先，构造一个过滤器。其次，将过滤器传递到方法FilteredElementCollector。

            // Create a Filter
            ElementClassFilter familyFilter = new ElementClassFilter(typeof(RebarBarType));
            // Use the filter to get the rebar bar types
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Collects every RebarBarType in the document, whatever its name.
            ICollection<ElementId> familyCollection = collector.WherePasses(familyFilter).ToElementIds();

            // The match is a plain string comparison, so a name starting with "12.0" does not
            // match a request for 12.
            string sDiam = chDiam.ToString();
            // Bar types are kept only if their name contains the text GetSteelName returns for
            // chType.
            string sName = GetSteelName(chType);
            foreach (ElementId id in familyCollection)
            {
                RebarBarType elem = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(id) as RebarBarType;

                // The first space-separated token is taken as the size, and TryParse keeps only
                // names that start with a number.
                string[] sDim = elem.Name.Split(' ');
                double temp;
                if (elem.Name.Contains(sName) && double.TryParse(sDim[0], out temp))
                {
                    string sSteelDiam = sDim[0];		//直径或边长

                    if (sSteelDiam.Equals(sDiam))
                    {
                        Parameter para = elem.get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER);
                        if (null != para)
                        {
                            // The stored diameter is in feet, so 304.8 turns it into millimetres.
                            // The break means the first matching type with a diameter parameter
                            // wins.
                            fSteelDiam = (float)(para.AsDouble() * 304.8);	//转换成毫米
                            break;
                        }
                    }
                }
            }

            return fSteelDiam;
        }

        /// <summary>
        /// 设置钢筋类型外径
        /// </summary>
        /// <param name="bartype_list"></param>
        /// <param name="doc"></param>
        public void SetReberBarDiameter(ICollection<ElementId> bartype_list, Document doc)
        {
            // Only names containing "HRB" with a numeric first token are changed. All other types
            // in the list are left untouched.
            foreach (ElementId id in bartype_list)
            {
                RebarBarType elem = doc.GetElement(id) as RebarBarType;

                string[] sDim = elem.Name.Split(' ');
                double temp;
                if (elem.Name.Contains("HRB") && double.TryParse(sDim[0], out temp))
                {
                    string sSteelDiam = sDim[0];		//直径或边长

                    // Maps each nominal size to an outer diameter in millimetres. For example,
                    // "12" gives 13.9, which is written as 13.9 / 304.8 ≈ 0.0456 ft.
                    switch (sDim[0])
                    {
                        case "6":
                            temp = 7.0;
                            break;
                        case "8":
                            temp = 9.3;
                            break;
                        case "10":
                            temp = 11.6;
                            break;
                        case "12":
                            temp = 13.9;
                            break;
                        case "14":
                            temp = 16.2;
                            break;
                        case "16":
                            temp = 18.4;
                            break;
                        case "18":
                            temp = 20.5;
                            break;
                        case "20":
                            temp = 22.7;
                            break;
                        case "22":
                            temp = 25.1;
                            break;
                        case "25":
                            temp = 28.4;
                            break;
                        case "28":
                            temp = 31.6;
                            break;
                        case "32":
                            temp = 35.8;
                            break;
                        case "36":
                            temp = 40.2;
                            break;
                        case "40":
                            temp = 45.1;
                            break;
                        case "50":
                            temp = 54.9;
                            break;
                        default:
                            // After the message, temp still holds the parsed nominal number, so
                            // that value is written as the diameter. For example, "40.5" would be
                            // written as 40.5 mm.
                            MessageBox.Show("没有设置" + elem.Name + "的螺纹钢外径", "提示");
                            break;
                    }

                    Parameter para = elem.get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER);
                    if (null != para)
                    {
                        // The parameter stores feet, hence the division by 304.8.
                        para.Set(temp / 304.8);	//将毫米转换成英尺
                    }
                }
            }
        }

        /// <summary>
        /// Hides a single element in the given view, or in the active view when none is passed. A
        /// null element is ignored.
        /// </summary>
        public void HideEleInView(Element pEle, View pView = null) 
        {
            if (pEle == null)
                return;
            if (pView == null)
                pView = m_activeUIDocument.ActiveView;

            TLinkedList<ElementId> ids = new TLinkedList<ElementId>();
            // 图纸
            ids.AddLast(pEle.Id);
            if (ids.Count > 0)
            {
                pView.HideElements(ids);             
            }
            if (null != ids) { ids.Clear(); ids = null; }
        }

        /// <summary>
        /// Hides every rebar whose "注释" parameter text equals sName exactly, comparing case and
        /// whole string.
        /// </summary>
        public void HideRebarInView(string sName, View pView = null) 
        {
            
            Autodesk.Revit.DB.Document currentDoc =m_activeUIDocument.Document;  // 当前模型
            if (pView == null)
                pView = m_activeUIDocument.ActiveView;
            FilteredElementCollector rebarCollector = new FilteredElementCollector(currentDoc);
            rebarCollector.OfClass(typeof(Rebar));
            rebarCollector.OfCategory(BuiltInCategory.OST_Rebar);
            TLinkedList<ElementId> ids = new TLinkedList<ElementId>();
            Element pEle = null;
            IEnumerable<Element> Elestrs = rebarCollector.ToElements();
            foreach (Element e in Elestrs)
            {
                pEle = e;
                // This is an exact type check, so only elements whose runtime type is Rebar itself
                // are considered.
                if (pEle.GetType() == typeof(Rebar))
                {

                    Parameter param = (pEle as Rebar).LookupParameter("注释");
                    if (null != param)
                    {
                        string val = param.AsString();
                        // AsString can return null for an unset value, so null is checked before
                        // comparing.
                        if (val != null && val.Equals(sName))
                        {
                            ids.AddLast(pEle.Id);
                        }
                    }
                }
            }

            // 图纸
            if (ids.Count > 0)
            {
                // Nothing is hidden when no rebar matched, so an empty list never reaches
                // HideElements.
                pView.HideElements(ids);
            }
            if (null != ids) { ids.Clear(); ids = null; }

        }


        /// <summary>
        /// Hides all rebar whose host element is pEle, matched by comparing GetHostId with pEle.Id.
        /// </summary>
        public void HideEleRebarInView(Element pEle, View pView = null) 
        {

            Autodesk.Revit.DB.Document currentDoc = m_activeUIDocument.Document;  // 当前模型
            if (pView == null)
                pView = m_activeUIDocument.ActiveView;
            FilteredElementCollector rebarCollector = new FilteredElementCollector(currentDoc);
            rebarCollector.OfClass(typeof(Rebar));
            rebarCollector.OfCategory(BuiltInCategory.OST_Rebar);
            TLinkedList<ElementId> ids = new TLinkedList<ElementId>();
            Element pNewEle = null;
            IEnumerable<Element> Elestrs = rebarCollector.ToElements();
            foreach (Element e in Elestrs)
            {
                pNewEle = e;
                // Only rebar hosted directly by pEle is collected.
                if (pNewEle.GetType() == typeof(Rebar) && (pNewEle as Rebar).GetHostId() == pEle.Id)
                {
                            ids.AddLast(pNewEle.Id);
                }
            }

            // 图纸
            if (ids.Count > 0)
            {
                pView.HideElements(ids);
            }
            if (null != ids) { ids.Clear(); ids = null; }

        }


        /// <summary>
        /// 隐藏 断面
        /// </summary>
        public void HideSectionInView(string sName, View pView) 
        {
            // Scans every non-template view for viewer elements whose name contains sName, and
            // hides each view's batch in pView. pView has no default here, so the caller must
            // supply it.
            Document currentDoc = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;	// 当前项目
            var views = new FilteredElementCollector(currentDoc).OfClass(typeof(View));
            foreach (View view in views)
            {
                if (null != view && false == view.IsTemplate)
                {
                    // Limits the collector to elements visible in this view. A marker seen in
                    // several views is therefore collected, and hidden, once per view.
                    FilteredElementCollector sectionCollector = new FilteredElementCollector(currentDoc, view.Id);
                    sectionCollector = sectionCollector.OfCategory(BuiltInCategory.OST_Viewers);
                    List<ElementId> ids = new List<ElementId>();
                    foreach (Element e in sectionCollector)
                    {
                        if (e.Name.Contains(sName))
                        {
                            ids.Add(e.Id);
                        }
                    }

                    if (ids.Count > 0)
                    {
                         // The ids come from the scanned view, but they are hidden in pView, not
                         // in that view.
                         pView.HideElements(ids);
                    }

                }
            }
        }

        /// <summary>
        /// 隐藏标高
        /// </summary>
        /// <param name="pView"></param>
        public void HideLevelInView( View pView = null) 
        {
        }


    }
}
