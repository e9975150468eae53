/*
 * Generates drawing output for one precast balcony family instance in Revit. DrawBalconySect11
 * builds a cropped section view through the slab, adds dimension chains through MarkInter and
 * places surface-finish detail symbols. FormBalconyJGTemplate deletes any earlier sheet for the
 * same type, creates a new one and lays out existing plan and section views on it as viewports at
 * offsets from a reference point. Both methods share state through TGsGlobal: the section method
 * sets CanvasWin.proportion before deriving its spacing unit, keeps the new view in
 * CanvasWin.m_pView until it finishes, and the sheet method commits and restarts the open
 * transaction when it must change the active view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Creation;


using System.Windows;


using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;

using System.Windows.Forms;
using System.IO;
using HtmlAgilityPack;

namespace PrivoNia
{
    //绘图集群表绘制
    public partial class TGraphGroup : TGraph
    {
        //绘制预制阳台1-1剖面图
        public void DrawBalconySect11(Autodesk.Revit.DB.Element pEle)
        {
            // The exact type test rejects subclasses of FamilyInstance as well as other elements
            // and returns silently, so nothing is drawn for them.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            Autodesk.Revit.DB.FamilyInstance pComp = (Autodesk.Revit.DB.FamilyInstance)pEle;
            float fSizeX = 0.0f;
            float fSizeY, fSizeZ;
            fSizeX = fSizeY = fSizeZ = 0.0f;
            // All three sizes start at zero and are only used if the getter reports success; a
            // false result aborts before any view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreBalconySize(pComp, ref fSizeX, ref fSizeY, ref fSizeZ)) return;
            float fLeftEdge, fRightEdge, fSupWidth, fFixWidth, fVWidth;
            fLeftEdge = fRightEdge = 0.2f;
            fSupWidth = 0.5f;
            fFixWidth = 0.11f;
            fVWidth = 0.33f;
            // The literals are defaults that the getter may overwrite; as with the sizes, a false
            // return aborts the whole drawing.
            if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pComp, ref fLeftEdge, ref fRightEdge, ref fSupWidth, ref fFixWidth, ref fVWidth)) return;

            string strScale = "";
            // The proportion must be set before fRd is computed below, because fRd is derived from
            // it: 0.001 * 20 gives a spacing unit of 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strScale = "1";

            Autodesk.Revit.DB.BoundingBoxXYZ pBox = new Autodesk.Revit.DB.BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pInstTransform = pComp.GetTransform();
            Autodesk.Revit.DB.Transform pViewTransform = Autodesk.Revit.DB.Transform.Identity;
            // The section frame is built from the instance axes: depth runs along the instance's
            // negative X, up is instance Z and right is instance negative Y. Since (-Y) × Z = -X,
            // BasisX × BasisY still equals BasisZ and the frame stays right-handed.
            pViewTransform.BasisZ = new Autodesk.Revit.DB.XYZ(-pInstTransform.BasisX.X, -pInstTransform.BasisX.Y, -pInstTransform.BasisX.Z);
            pViewTransform.BasisY = new Autodesk.Revit.DB.XYZ(pInstTransform.BasisZ.X, pInstTransform.BasisZ.Y, pInstTransform.BasisZ.Z);
            pViewTransform.BasisX = new Autodesk.Revit.DB.XYZ(-pInstTransform.BasisY.X, -pInstTransform.BasisY.Y, -pInstTransform.BasisY.Z);


            //面板平面
            float fCaseX;
            float fCaseY = 0.0f;
            float fInterval = TEleSteelSlab.m_fUpInterval;
            float fEndDist = TEleSteelSlab.m_fEndDist;   //面板边钢筋距面板边距离
            // The cut position starts a quarter of the way along the half length beyond the
            // support, then is snapped onto the grid that starts at -0.5*fSizeX + fSupWidth +
            // fEndDist with step fInterval. Adding 0.5 before the int cast rounds to the nearest
            // step for positive quotients. Example: fSizeX=2, fSupWidth=0.5, fEndDist=0.05,
            // fInterval=0.2 gives 0.125, a grid start of -0.45, and (0.575/0.2)+0.5=3.375, so
            // iCase=3 and fCaseX=0.15.
            fCaseX = (0.5f * fSizeX - fSupWidth) / 4;
            int iCase = (int)(((fCaseX - (-0.5f * fSizeX + fSupWidth + fEndDist)) / fInterval) + 0.5f);
            fCaseX = -0.5f * fSizeX + fSupWidth + fEndDist + iCase * fInterval;
            double fDx = 0.0f;
            double fYx, fZx;
            fZx = fDx = fYx = 0.0f;
            // Only X carries the cut position; Y is zero, so the section origin sits midway across
            // the slab width before it is mapped into model space.
            UserToDevice(fCaseX, fCaseY, ref fZx, ref fYx);


            double fx = 0.0f;
            double fy = 0.0f;
            double fz = 0.0f;

            fx = fZx;
            fy = fYx;
            fz = fDx;

            Autodesk.Revit.DB.XYZ pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
            // The origin is built in instance-local coordinates and must be mapped through the
            // instance transform, because the view frame above is already expressed in model axes.
            if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
            pViewTransform.Origin = pOrigin;
            pBox.Transform = pViewTransform;
            float fRd = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // fx and fz are reused here as half extents. The box reaches half the slab width plus
            // a margin of 10*fRd across the view, and only half a grid step on each side of the
            // cut in depth.
            UserToDevice(0.5f * fSizeY + 10 * fRd, 0.5f * fInterval, ref fx, ref fz);
            // The slab spans from -fVWidth up to fFixWidth + fSizeZ, so the symmetric vertical
            // half-extent takes the larger of the two and adds the same margin, covering both
            // ends.
            float fJpsd = (fFixWidth + fSizeZ);
            if (fJpsd < fVWidth) fJpsd = fVWidth;
            UserToDevice(fJpsd + 10 * fRd, ref fy);
            pBox.Min = new Autodesk.Revit.DB.XYZ(-fx, -fy, -fz);
            pBox.Max = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
            // The returned view is stored in the shared canvas so that the marking and symbol
            // calls below work against it; the field is cleared at the end of this method.
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制阳台剖面图", strScale, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            //设置视图在图纸上的标题
            Autodesk.Revit.DB.Parameter pParam = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            // The view description is set to "1-1" only when the parameter exists; otherwise the
            // title is left as created.
            if (pParam != null) pParam.Set("1-1");
            //设置视图的显示样式为隐藏线
            pView.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.HLR;

            //在该语图中设置钢筋不显示
            SetSteelShowInView(pEle, pView, false);


            //放置标注

            //放置阳台板上方标注
            float fFenX3 = fCaseX;
            // Every dimension point uses X = fCaseX so the chains lie in the cut plane. Each
            // MarkInter call gets two points, then the same two points shifted by -6*fRd in Y.
            float fWgX1, fWgY1, fWgZ1, fWgY2, fWgZ2;
            fWgX1 = fFenX3;
            //水平
            fWgY2 = fWgY1 = -(0.5f * fSizeY + 5 * fRd);
            fWgZ1 = -fVWidth;
            fWgZ2 = fFixWidth + fSizeZ;
            MarkInter(pInstTransform, pEle, fFenX3, fWgY1, fWgZ1, fWgX1, fWgY2, fWgZ2, fFenX3,
                            fWgY1 - 6 * fRd, fWgZ1, fWgX1, fWgY2 - 6 * fRd, fWgZ2, null);
            // The segment chain sits closer, only 1*fRd outside the edge, so it lies between the
            // slab and the overall chain.
            fWgY2 = fWgY1 = -(0.5f * fSizeY + 1 * fRd);
            fWgZ1 = -fVWidth;
            fWgZ2 = 0.0f;
            MarkInter(pInstTransform, pEle, fFenX3, fWgY1, fWgZ1, fWgX1, fWgY2, fWgZ2, fFenX3,
                            fWgY1 - 6 * fRd, fWgZ1, fWgX1, fWgY2 - 6 * fRd, fWgZ2, null);
            // Each segment starts where the previous one ended, so the three pieces -fVWidth→0,
            // 0→fSizeZ and fSizeZ→fSizeZ+fFixWidth join without gaps and add up to the overall
            // span above.
            fWgZ1 = fWgZ2; fWgZ2 = fSizeZ;
            MarkInter(pInstTransform, pEle, fFenX3, fWgY1, fWgZ1, fWgX1, fWgY2, fWgZ2, fFenX3,
                            fWgY1 - 6 * fRd, fWgZ1, fWgX1, fWgY2 - 6 * fRd, fWgZ2, null);
            fWgZ1 = fWgZ2; fWgZ2 = fFixWidth + fSizeZ;
            MarkInter(pInstTransform, pEle, fFenX3, fWgY1, fWgZ1, fWgX1, fWgY2, fWgZ2, fFenX3,
                            fWgY1 - 6 * fRd, fWgZ1, fWgX1, fWgY2 - 6 * fRd, fWgZ2, null);
            //竖直
            fWgZ2 = fWgZ1 = fFixWidth + fSizeZ + 1 * fRd;
            fWgY1 = 0.5f * fSizeY;
            fWgY2 = -0.5f * fSizeY;
            MarkInter(pInstTransform, pEle, fFenX3, fWgY1, fWgZ1, fWgX1, fWgY2, fWgZ2, fFenX3,
                            fWgY1, fWgZ1 + 6 * fRd, fWgX1, fWgY2, fWgZ2 + 6 * fRd, null);

            //放置符号
            //放置面板下表面符号
            Autodesk.Revit.DB.FamilySymbol pFamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配",
                                                    "GS-部品特殊面符号", "GS-光面符号");
            // Every symbol below uses the same steps: compute a local point, map it through the
            // instance transform, create the detail instance in pView, then set the four direction
            // flags so that exactly one is true. This first smooth-face symbol sits 0.07 outside
            // the edge at -0.5*fSizeY, halfway up the slab's vertical extent, with only the -90
            // flag set.
            UserToDevice(fCaseX, -0.5f * fSizeY - 0.07f, ref fx, ref fy);
            UserToDevice(0.5f * (fFixWidth + fSizeZ - fVWidth), ref fz);
            pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
            if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
            Autodesk.Revit.DB.FamilyInstance pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", true);
            //放置端面光面符号
            UserToDevice(0.0f, 0.0f, ref fx, ref fy);
            UserToDevice(-0.07f, ref fz);
            pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
            if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
            pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", false);

            //当上边宽度大于50mm时也加表面符号
            if (fFixWidth > 0.05f)
            {
                // This symbol sits 0.07 past the support line, at the middle of the fixed strip's
                // height.
                UserToDevice(fCaseX, -0.5f * fSizeY + fSupWidth + 0.07f, ref fx, ref fy);

                UserToDevice(fSizeZ + 0.5f * fFixWidth, ref fz);
                pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
                if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
                pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", true);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", false);
            }
            //当板下吊模宽度大于50mm时也加表面符号
            if (fVWidth > 0.05f)
            {
                UserToDevice(fCaseX, -0.5f * fSizeY + fSupWidth + 0.07f, ref fx, ref fy);
                UserToDevice(-0.5f * fVWidth, ref fz);
                pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
                if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
                pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", true);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", false);

                UserToDevice(0.0f, -0.5f * fSizeY + 0.5f * fSupWidth, ref fx, ref fy);
                UserToDevice(-fVWidth - 0.07f, ref fz);
                pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
                if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
                pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", false);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", true);
                TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", false);
            }


            //堪板与板吊模粗糙面
            pFamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配",
                                                    "GS-部品特殊面符号", "GS-粗面符号");
            UserToDevice(0.0f, 0.0f, ref fx, ref fy);
            UserToDevice((fSizeZ + 0.07f), ref fz);
            pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
            if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
            pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", false);
            UserToDevice(0.0f, 0.5f * fSizeY + 0.07f, ref fx, ref fy);
            UserToDevice(0, ref fz);
            pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
            if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
            pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", false);

            //加压光面
            pFamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配",
                                                    "GS-部品特殊面符号", "GS-压光面符号");
            // The pressed-smooth symbol is centred on the support strip, 0.07 above the highest
            // point of the section.
            UserToDevice(0.0f, -0.5f * fSizeY + 0.5f * fSupWidth, ref fx, ref fy);
            UserToDevice(fFixWidth + fSizeZ + 0.07f, ref fz);
            pOrigin = new Autodesk.Revit.DB.XYZ(fx, fy, fz);
            if (pInstTransform != null) pOrigin = pInstTransform.OfPoint(pOrigin);
            pNewFamilyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pOrigin, pFamilySymbol, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pNewFamilyInst, "-90度方向", false);

            // Clearing the shared view stops later drawing from targeting this section. This only
            // happens on normal completion; if any call above throws, the field keeps pointing at
            // the view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        //绘制模板图
        public void FormBalconyJGTemplate(Autodesk.Revit.DB.Element pEle)
        {
            // Like the section method, this returns silently for anything that is not exactly a
            // FamilyInstance.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            Autodesk.Revit.DB.FamilyInstance pComp = (Autodesk.Revit.DB.FamilyInstance)pEle;

            string strSheetName = "";

            //检查并删除已经存在的
            strSheetName = "叠合板式阳台模板图";
            // All sheets in the document are collected into a list first, so deleting a matching
            // sheet inside the loop does not change what is being iterated.
            Autodesk.Revit.DB.FilteredElementCollector pCollectors = new Autodesk.Revit.DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pCollectors.OfClass(typeof(Autodesk.Revit.DB.ViewSheet));
            IList<Element> vEleLists = pCollectors.ToElements();

            foreach (Element pEles in vEleLists)
            {
                Autodesk.Revit.DB.ViewSheet pViewSheet = pEles as Autodesk.Revit.DB.ViewSheet;
                // An older sheet is recognised by the number "1." plus the type name, whatever its
                // name. Sheets for other types are left alone.
                if (pViewSheet.SheetNumber.Equals("1." + pComp.Symbol.Name))
                {
                    //替换当前活动视图为其他 + 也是为了不误删以前隐藏的图纸信息（备注；其实是不想再弄了）
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pViewSheet.Id)
                    {
                        //获取平面视图
                        Autodesk.Revit.DB.FilteredElementCollector pPlanCollector = new Autodesk.Revit.DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        // Revit does not allow deleting the active view, so the first non-template
                        // plan view is made active instead. If no such plan exists, the loop ends
                        // without changing the view.
                        pPlanCollector.OfClass(typeof(Autodesk.Revit.DB.ViewPlan));
                        IList<Element> vEle1Lists = pPlanCollector.ToElements();

                        foreach (Element pEles1 in vEle1Lists)
                        {
                            Autodesk.Revit.DB.ViewPlan pViewPlan = pEles1 as Autodesk.Revit.DB.ViewPlan;
                            if (!pViewPlan.IsTemplate && pViewSheet.Id != pViewPlan.Id)
                            {
                                // The open transaction is committed before ActiveView is set and
                                // then restarted under its old name, so the active view changes
                                // while no transaction is open and the caller still finds one
                                // running afterwards.
                                string name = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = pViewPlan;
                                TGsGlobal.States.Start(name, false);
                                break;
                            }
                        }
                    }

                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pViewSheet.Id);
                }
            }
            // The sheet is created without a title block. Its number, "1." plus the type name, is
            // the key that the deletion loop above looks for on the next run.
            Autodesk.Revit.DB.ViewSheet pNewViewSheet = Autodesk.Revit.DB.ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            pNewViewSheet.SheetNumber = "1." + pComp.Symbol.Name;
            pNewViewSheet.Name = strSheetName;


            // The reference point is half of the sheet outline's width and height. Every viewport
            // below is placed at an offset from it.
            Autodesk.Revit.DB.UV pUVT = new Autodesk.Revit.DB.UV((pNewViewSheet.Outline.Max.U - pNewViewSheet.Outline.Min.U) / 2,
                                               (pNewViewSheet.Outline.Max.V - pNewViewSheet.Outline.Min.V) / 2);

            float fWidth = 0.5f;
            float fHeigth = 0.4f;
            double fDx, fDy;
            fDy = fDx = 0.0f;
            // fDx and fDy come out of UserToDevice for 0.5 and 0.4 and serve as layout units. For
            // example, the plan is placed 0.2*fDx left of and 0.25*fDy above the reference point.
            UserToDevice(fWidth, fHeigth, ref fDx, ref fDy);
            Autodesk.Revit.DB.XYZ TransViewOriginPt = new XYZ(0, 0, 0);
            Transform pTransfrom = pComp.GetTransform();
            if (pTransfrom != null) TransViewOriginPt = pTransfrom.OfPoint(TransViewOriginPt);

            //平面图
            Autodesk.Revit.DB.FilteredElementCollector pCollector = new Autodesk.Revit.DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pCollector.OfClass(typeof(Autodesk.Revit.DB.ViewPlan));
            vEleLists = pCollector.ToElements();
            strSheetName = "平面图";
            foreach (Element pEles in vEleLists)
            {
                // Only the first plan whose name contains the plan keyword and not the
                // reinforcement keyword is placed; the break stops after it.
                if (pEles.Name.Contains(strSheetName) && !pEles.Name.Contains("配筋"))
                {
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewViewSheet.Id, pEles.Id,
                        new Autodesk.Revit.DB.XYZ(pUVT.U - 0.2 * fDx, pUVT.V + 0.25f * fDy, 0.0));
                    // Each placed viewport gets the label type "GS-视图名称+视图比例" in place of its
                    // default label.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    //隐藏对应的剖面图
                    Autodesk.Revit.DB.ViewPlan pViewSection = pEles as Autodesk.Revit.DB.ViewPlan;
                    // In the placed plan, HideSectionInView is called for each of the other views
                    // laid out on this sheet, by the same names used below, plus "3", "4" and "5".
                    HideSectionInView("正立面图", pViewSection);
                    HideSectionInView("背立面图", pViewSection);
                    HideSectionInView("底面图", pViewSection);
                    HideSectionInView("左侧立面图", pViewSection);
                    HideSectionInView("3", pViewSection);
                    HideSectionInView("4", pViewSection);
                    HideSectionInView("5", pViewSection);
                    break;
                }
            }

            //剖面图
            Autodesk.Revit.DB.FilteredElementCollector pCollector1 = new Autodesk.Revit.DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // One list of section views is used for all the lookups below. Each lookup needs an
            // exact name match, places at most one viewport, and skips silently if no view has
            // that name.
            pCollector1.OfClass(typeof(Autodesk.Revit.DB.ViewSection));
            vEleLists = pCollector1.ToElements();

            //底面图
            strSheetName = "底面图";
            foreach (Element pEles in vEleLists)
            {
                if (pEles.Name.Equals(strSheetName))
                {
                    // The bottom view goes above and to the right of the reference point
                    // (+0.2*fDx, +0.25*fDy), opposite the plan.
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewViewSheet.Id, pEles.Id,
                        new Autodesk.Revit.DB.XYZ(pUVT.U + 0.2 * fDx, pUVT.V + 0.25f * fDy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            //立面图
            strSheetName = "正立面图";
            foreach (Element pEles in vEleLists)
            {
                if (pEles.Name.Equals(strSheetName))
                {
                    // The front and back elevations share the reference height, at -0.18*fDx and
                    // +0.2*fDx.
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewViewSheet.Id, pEles.Id,
                        new Autodesk.Revit.DB.XYZ(pUVT.U - 0.18 * fDx, pUVT.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            strSheetName = "背立面图";
            foreach (Element pEles in vEleLists)
            {
                if (pEles.Name.Equals(strSheetName))
                {
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewViewSheet.Id, pEles.Id,
                        new Autodesk.Revit.DB.XYZ(pUVT.U + 0.2 * fDx, pUVT.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            strSheetName = "1";
            foreach (Element pEles in vEleLists)
            {
                if (pEles.Name.Equals(strSheetName))
                {
                    // The views named "1", "2" and the left side elevation form a bottom row at
                    // -0.2*fDy, at -0.25*fDx, 0 and +0.25*fDx.
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewViewSheet.Id, pEles.Id,
                        new Autodesk.Revit.DB.XYZ(pUVT.U - 0.25f * fDx, pUVT.V - 0.2 * fDy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            strSheetName = "2";
            foreach (Element pEles in vEleLists)
            {
                if (pEles.Name.Equals(strSheetName))
                {
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewViewSheet.Id, pEles.Id,
                        new Autodesk.Revit.DB.XYZ(pUVT.U, pUVT.V - 0.2 * fDy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            // Exact equality is used here too, so a view whose name only contains this text is not
            // placed.
            strSheetName = "左侧立面图";
            foreach (Element pEles in vEleLists)
            {
                if (pEles.Name.Equals(strSheetName))
                {
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewViewSheet.Id, pEles.Id,
                        new Autodesk.Revit.DB.XYZ(pUVT.U + 0.25f * fDx, pUVT.V - 0.2 * fDy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
        }
    }
}
