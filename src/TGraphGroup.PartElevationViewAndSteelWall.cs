/*
 * Holds two members of the partial TGraphGroup class that work on the active Revit document
 * through TGsGlobal state. FormPartElevationView deletes any section views sharing the requested
 * name and builds a fresh, configured section from a bounding box. If a view to delete is the
 * active view, it first switches the UI to a plan view. SteelWall sends a steel wall family
 * instance to one of three handlers, chosen by markers in its family name.
 */
using System;
using System.Linq;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 生成构件装配图剖面视图
        /// </summary>
        /// <param name="sViewFamilyTypeName">视图类型名</param>
        /// <param name="sViewName">视图名字</param>
        /// <param name="pBoundingBoxXYZ">剖面区域包围盒</param>
        /// <param name="bHideSect">是否隐藏剖面</param>
        public View FormPartElevationView(string sViewFamilyTypeName, string sViewName, BoundingBoxXYZ pBoundingBoxXYZ, bool bHideSect = false)
        {
            Document pdoc = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;
            ViewSection pView = null;
            //先删除所有同名视图
            FilteredElementCollector pFlt = new FilteredElementCollector(pdoc);
            pFlt.OfClass(typeof(ViewSection));
            // Every section whose name matches is deleted, so duplicates are all removed; pView is
            // reused as scratch until the new section is created.
            foreach (Element e in pFlt.ToElements())
            {
                if (e.Name.Equals(sViewName))
                {
                    pView = e as ViewSection;
                    // Revit cannot delete the active view, so the UI first moves to the first plan
                    // view that is neither a template nor this view.
                    if (pdoc.ActiveView.Id == pView.Id)
                    {
                        FilteredElementCollector plan = new FilteredElementCollector(pdoc);
                        plan.OfClass(typeof(ViewPlan));
                        foreach (Element p in plan.ToElements())
                        {
                            ViewPlan ep = p as ViewPlan;
                            if (ep.IsTemplate == false && pView.Id != ep.Id)
                            {
                                // The shared transaction is committed before ActiveView is
                                // changed, then restarted under its saved name so the later
                                // deletion and creation still run inside a transaction.
                                String space = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = ep;
                                TGsGlobal.States.Start(space, false);
                                break;
                            }
                        }

                    }

                    pdoc.Delete(pView.Id);
                }
            }

            ViewFamilyType vftSection = TGsGlobal.GetSectViewFamilyType(pdoc, sViewFamilyTypeName);

            pView = ViewSection.CreateSection(pdoc, vftSection.Id, pBoundingBoxXYZ);


            pView.Name = sViewName;


            // Clearing the template keeps the scale, style and detail settings below from being
            // controlled by a template.
            pView.ViewTemplateId = ElementId.InvalidElementId;
            // The canvas proportion is cast to int, so a fractional value is truncated, e.g. 50.7
            // becomes 50.
            pView.Scale = (int)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            pView.DisplayStyle = DisplayStyle.Wireframe;
            pView.DetailLevel = ViewDetailLevel.Medium;
            pView.CropBoxVisible = false;

            
            Category cat = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Settings.Categories.get_Item((BuiltInCategory.OST_Levels));
            pView.SetCategoryHidden(cat.Id, true);

            if (bHideSect)
            {
                cat = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Settings.Categories.get_Item((BuiltInCategory.OST_Sections));
                pView.SetCategoryHidden(cat.Id, true);
            }

            return pView;
        }
        /// <summary>
        /// 钢板墙
        /// </summary>
        /// <param name="pEle"></param>
        public void SteelWall(Element pEle)
        {
            FamilyInstance fi = (FamilyInstance)pEle;
            // A non-FamilyInstance element makes the cast above throw. The no-opening check runs
            // first, and any name matching neither test goes to the one-opening handler.
            if (fi.Symbol.Family.Name.Contains("无洞口"))
            {
                SteelWallForNoHole(pEle);
            }
            else if (fi.Symbol.Family.Name.Contains("洞2") || fi.Symbol.Family.Name.Contains("窗2") || fi.Symbol.Family.Name.Contains("门2"))
            {
                SteelWallForTwoHole(pEle);
            }
            else
            {
                SteelWallForOneHole(pEle);
            }
        }
    }
}
