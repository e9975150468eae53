/*
 * Builds the views for part drawings. The section view reuses FormPartElevationView with its last
 * flag set. The plan view first deletes every plan with the same name, then creates a new plan on
 * levelId, scales it by the canvas proportion, and sets its view range from offsets relative to
 * fZ. The caller must hold an open transaction in TGsGlobal.States.m_ptransAction, because
 * switching away from the active view commits that transaction and starts a new one under the same
 * name.
 */
using System.Linq;

using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 生成构件装配图剖面视图：同 FormPartElevationView，但剖面图里不再显示剖切符号
        /// </summary>
        /// <param name="sViewFamilyTypeName">视图类型名</param>
        /// <param name="sViewName">视图名字</param>
        /// <param name="pBoundingBoxXYZ">剖面区域包围盒(含剖切方向的变换)</param>
        public View FormPartSectView(string sViewFamilyTypeName, string sViewName, BoundingBoxXYZ pBoundingBoxXYZ)
        {
            return FormPartElevationView(sViewFamilyTypeName, sViewName, pBoundingBoxXYZ, true);
        }

        /// <summary>
        /// 生成构件平面视图。视图范围都相对于构件标高 fZ (用户单位)：顶部 fZ+fTop，剖切面 fZ+fCut，底部及视图深度 fZ+fBottom
        /// </summary>
        /// <param name="sViewFamilyTypeName">视图类型名</param>
        /// <param name="sViewName">视图名字</param>
        /// <param name="levelId">构件所在标高</param>
        /// <param name="bHideSect">是否隐藏剖面</param>
        public View FormPartPMView(string sViewFamilyTypeName, string sViewName, ElementId levelId, float fZ, float fTop, float fCut, float fBottom, bool bHideSect)
        {
            Document pdoc = m_activeUIDocument.Document;
            //先删除所有同名平面视图, 当前视图不能删, 先切到别的平面视图
            foreach (ViewPlan pOld in new FilteredElementCollector(pdoc).OfClass(typeof(ViewPlan)).Cast<ViewPlan>().Where(v => v.Name == sViewName).ToList())
            {
                // The active view is changed only between a commit and a restart of the caller's
                // transaction, so the caller carries on inside a new transaction with the old
                // name.
                if (pdoc.ActiveView.Id == pOld.Id)
                {
                    // The replacement can be any non-template plan that is neither the one being
                    // deleted nor another plan with the same name, since those are deleted too.
                    ViewPlan pOther = new FilteredElementCollector(pdoc).OfClass(typeof(ViewPlan)).Cast<ViewPlan>().FirstOrDefault(v => !v.IsTemplate && v.Id != pOld.Id && v.Name != sViewName);
                    if (pOther != null)
                    {
                        string sTrans = TGsGlobal.States.m_ptransAction.GetName();
                        TGsGlobal.States.m_ptransAction.Commit();
                        m_activeUIDocument.ActiveView = pOther;
                        TGsGlobal.States.Start(sTrans, false);
                    }
                }
                pdoc.Delete(pOld.Id);
            }

            ViewPlan pView = ViewPlan.Create(pdoc, TGsGlobal.GetSteelViewFamilyType(pdoc, sViewFamilyTypeName).Id, levelId);
            pView.Name = sViewName;
            pView.ViewTemplateId = ElementId.InvalidElementId;
            // The canvas proportion becomes the view scale; with proportion 20 the view is 1:20.
            pView.Scale = (int)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            double dTop = 0, dCut = 0, dBottom = 0;
            // Each plane is fZ plus its offset in user units. For example, DrawSlabTemplate passes
            // 2, 1.2 and -1, so with fZ = 0.05 the planes fall at 2.05, 1.25 and -0.95 before
            // conversion to feet.
            UserToDevice(fZ + fTop, ref dTop);
            UserToDevice(fZ + fCut, ref dCut);
            UserToDevice(fZ + fBottom, ref dBottom);
            PlanViewRange pRange = pView.GetViewRange();
            pRange.SetOffset(PlanViewPlane.TopClipPlane, dTop);
            pRange.SetOffset(PlanViewPlane.CutPlane, dCut);
            pRange.SetOffset(PlanViewPlane.BottomClipPlane, dBottom);
            // View depth is set equal to the bottom clip, so nothing below the bottom plane is
            // shown as beyond.
            pRange.SetOffset(PlanViewPlane.ViewDepthPlane, dBottom);
            pView.SetViewRange(pRange);

            pView.DisplayStyle = DisplayStyle.Wireframe;
            pView.DetailLevel = ViewDetailLevel.Medium;
            pView.CropBoxVisible = false;
            // Level markers are always hidden; section marks are hidden only when bHideSect is
            // set.
            pView.SetCategoryHidden(pdoc.Settings.Categories.get_Item(BuiltInCategory.OST_Levels).Id, true);
            if (bHideSect) pView.SetCategoryHidden(pdoc.Settings.Categories.get_Item(BuiltInCategory.OST_Sections).Id, true);
            return pView;
        }
    }
}
