/*
 * Builds the drawings for one precast slab family instance in Revit: a plan view with dimensions
 * and tags, a section view named "2" with dimensions and surface symbols, a 3D reinforcement view,
 * and a sheet that gathers these views with schedules. FormCTBJGWorkDraw finds views by name and
 * places only those it finds, so the view methods must run before it. The plan and section methods
 * share CanvasWin.proportion and CanvasWin.m_pView. Each sets the scale to 20 and points m_pView
 * at its new view while annotating, then clears it. The sheet method expects an open transaction
 * in TGsGlobal.States.m_ptransAction and may commit and restart it under the same name.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using System.Windows;
using System.IO;
using System.Windows.Forms;  //再加上  打开对话框文件！
using System.Data.SQLite;
using System.Xml.Linq;
using System.Text.RegularExpressions; // 生成连续编号 正则表达式
using GsNetControlLibrary; // 窗体控件library

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 绘制图纸视图
        //绘制空调板加工图
        public void FormCTBJGWorkDraw(Element pEle)
        {            
            // GetType() is compared exactly, so only an element whose runtime type is
            // FamilyInstance itself passes; a subclass also fails and the method returns without
            // touching the document.
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance pInstance = (FamilyInstance)pEle;
            float curW = 0, curH = 0, curT = 0;
            // A false return from GetCTBSize stops the method before any sheet is deleted or
            // created.
            if (!TGsGlobal.States.GraphGroup.GetCTBSize(pInstance, ref curW, ref curH, ref curT)) return;
            string strView = "";
            strView = "预制空调板加工图";

            FilteredElementCollector viewSheetColl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            viewSheetColl.OfClass(typeof(ViewSheet));
            IList<Element> pViewSheetEles = viewSheetColl.ToElements();
            ViewSheet viewSheet;
            /**** 删除已有视图 ****/
            foreach (Element ele in pViewSheetEles)
            {
                viewSheet = ele as ViewSheet;
                // Every sheet whose number equals the family type name is removed, whatever its
                // name. Running again therefore replaces the sheet instead of adding a
                // duplicate.
                if (viewSheet.SheetNumber.Equals(pInstance.Symbol.Name))
                {
                    // Revit won't delete the active view, so a matching sheet that is on screen is
                    // replaced as the active view first. The active view can't be changed while a
                    // transaction is open, so the current transaction is committed, the view
                    // switched, and a new one started under the saved name. Work done before this
                    // point is then already committed.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == viewSheet.Id)
                    {
                        FilteredElementCollector viewPlanColl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        viewPlanColl.OfClass(typeof(ViewPlan));
                        foreach (Element view in viewPlanColl.ToElements())
                        {
                            ViewPlan viewPlan = view as ViewPlan;
                            // The first non-template ViewPlan in collector order becomes the
                            // active view.
                            if (viewPlan.IsTemplate == false && viewSheet.Id != viewPlan.Id)
                            {
                                string name = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = viewPlan;
                                TGsGlobal.States.Start(name,false);                                
                                break;
                            }
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(viewSheet.Id);
                }
            }
            // InvalidElementId gives a sheet with no title block. The sheet number is the family
            // type name, which is how the deletion loop above finds and replaces this sheet on the
            // next run instead of adding a duplicate.
            viewSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);

            viewSheet.SheetNumber = pInstance.Symbol.Name;
            viewSheet.Name = strView;
            // origin is half the outline's width and height, which is the sheet centre when the
            // outline starts at zero. Every viewport and schedule below is placed at a multiple of
            // offsetW and offsetH from it.
            UV origin = new UV((viewSheet.Outline.Max.U - viewSheet.Outline.Min.U) / 2,
                (viewSheet.Outline.Max.V - viewSheet.Outline.Min.V) / 2);
            float viewTitleName_H = 0, viewLegend_H = 0;
            /*** 创建视口
             * 创建平面图视口，创建配筋图视口 ***/
            viewTitleName_H = 0.5f;
            viewLegend_H = 0.4f;

            double offsetW = 0, offsetH = 0;
            // Fills offsetW and offsetH from the lengths 0.5 and 0.4; they serve as the spacing
            // units of the layout grid below.
            UserToDevice(viewTitleName_H, viewLegend_H, ref offsetW, ref offsetH);
            XYZ point = new XYZ(0, 0, 0);
            Transform transform = pInstance.GetTransform();
            if (transform != null)
            {
                point = transform.OfPoint(point);
            }

            /*** 平面图相关视口、图例 ***/
            FilteredElementCollector viewPlaneColl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            viewPlaneColl.OfClass(typeof(ViewPlan));
            // pViewSheetEles is reused for each category and now holds every ViewPlan, which both
            // plan searches below read.
            pViewSheetEles = viewPlaneColl.ToElements();
            strView = "平面图";
            foreach (Element ele in pViewSheetEles)
            {
                // Contains is a substring match, so the view DrawCTBTemplate names as the type
                // name plus this text qualifies. Only the first match is placed.
                if (ele.Name.Contains(strView))
                {
                    ViewPlan viewPlan = ele as ViewPlan;
                    // Placed at (U − 0.2·offsetW, V + 0.2·offsetH). Sections "3" and "4" are then
                    // hidden in this plan, while the next plan hides "1" and "2".
                    Viewport viewPlanPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U - 0.2 * offsetW, origin.V + 0.2 * offsetH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPlanPort, "GS-视图名称+视图比例");
                    HideSectionInView("3", viewPlan);
                    HideSectionInView("4", viewPlan);
                    break;
                }
            }
            /*** 配筋平面图相关视口、图例 ***/
            strView = "配筋图";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Contains(strView))
                {
                    ViewPlan viewPlan = ele as ViewPlan;
                    // Level with the first plan, 0.2·offsetW to its right. Example: with offsetW =
                    // 2 and offsetH = 1, the first plan sits at (U − 0.4, V + 0.2) and this one at
                    // (U, V + 0.2).
                    Viewport viewPlanPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U, origin.V + 0.2 * offsetH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPlanPort, "GS-视图名称+视图比例");
                    HideSectionInView("1", viewPlan);
                    HideSectionInView("2", viewPlan);
                    break;
                }
            }
            
            
            /*** 配筋截面视口、图例 ***/
            FilteredElementCollector viewSectionColl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            viewSectionColl.OfClass(typeof(ViewSection));
            // Sections are matched by exact name, so only views named exactly "1" to "4" are
            // placed. DrawCTBSect22 passes "2" as its view name.
            pViewSheetEles = viewSectionColl.ToElements();
            strView = "1";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Equals(strView))
                {
                    // The four sections form a 2×2 grid. "1" and "2" sit in the column at U −
                    // 0.2·offsetW, and "3" and "4" in the column at U. "1" and "3" are on row V,
                    // with "2" and "4" 0.15·offsetH lower.
                    Viewport viewSectionPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U - 0.2 * offsetW, origin.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewSectionPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            strView = "2";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Equals(strView))
                {
                    Viewport viewSectionPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U - 0.2 * offsetW, origin.V - 0.15 * offsetH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewSectionPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            strView = "3";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Equals(strView))
                {
                    Viewport viewSectionPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U, origin.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewSectionPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            strView = "4";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Equals(strView))
                {
                    Viewport viewSectionPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U, origin.V - 0.15 * offsetH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewSectionPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            /*** 配筋3D视口、图例 ***/
            
            FilteredElementCollector view3DColl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            view3DColl.OfClass(typeof(View3D));
            pViewSheetEles = view3DColl.ToElements();
            // This name must equal the one Draw3DCTBSteel gives its view; without that view no 3D
            // viewport is added.
            strView = pInstance.Symbol.Name + "空调板三维配筋示意图";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Equals(strView))
                {
                    Viewport view3DPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U + 0.2 * offsetW, origin.V + 0.2 * offsetH, 0));
                    // This label type leaves out the scale, unlike the plan and section viewports.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref view3DPort, "GS-视图名称");
                    break;
                }
            }
            FilteredElementCollector schedColl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            schedColl.OfClass(typeof(ViewSchedule));
            pViewSheetEles = schedColl.ToElements();
            strView = "预埋配件明细表";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Equals(strView))
                {
                    // Schedules are placed right of origin at U + 0.1·offsetW. A schedule with no
                    // match is skipped.
                    ScheduleSheetInstance schedSheetIns = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U + 0.1 * offsetW, origin.V, 0));
                    break;
                }
            }
            strView = "空调板配筋表";
            foreach (Element ele in pViewSheetEles)
            {
                if (ele.Name.Equals(strView))
                {
                    // 0.5·offsetH/6 puts this schedule offsetH/12 below the first; with offsetH =
                    // 0.6 that is 0.05 lower.
                    ScheduleSheetInstance schedSheetIns = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(origin.U + 0.1 * offsetW, origin.V - 0.5 * offsetH / 6, 0));
                    break;
                }
            }
        }
        //绘制空调板三维配筋示意图
        public void Draw3DCTBSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance pInstance = (FamilyInstance)pEle;            
            
            string strView ="";
                       
            // The name links this view to FormCTBJGWorkDraw, which places a View3D only when its
            // name matches exactly.
            strView = pInstance.Symbol.Name + "空调板三维配筋示意图";
            View3D view = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strView);            
            view.Scale = 20;            
            /**** 3D视图图纸内部只显示配筋 ***/
            view.DetailLevel = ViewDetailLevel.Fine;            
            // Wireframe draws edges behind faces, so bars inside the slab are not covered by its
            // concrete surfaces.
            view.DisplayStyle = DisplayStyle.Wireframe;
            SetSteelShowIn3DView(pEle, view, true, true);
            // The description is written only when the view has VIEW_DESCRIPTION; otherwise it is
            // skipped.
            Parameter pPara = view.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("三维配筋示意图");
            }
        }
        //绘制平面图
        public void DrawCTBTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance pInstance = (FamilyInstance)pEle;
            
            float curW = 0, curH = 0, curT = 0;
            if (!TGsGlobal.States.GraphGroup.GetCTBSize(pInstance, ref curW, ref curH, ref curT)) return;
            Transform transform = pInstance.GetTransform();
            string strView = "";
            // proportion 20 drives offsetY below (0.001 × 20 = 0.02) and stays set after the
            // method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strView = pInstance.Symbol.Name + "平面图";
            
            // Without an elevation parameter heightElevation stays 0. Otherwise DeviceToUser
            // converts the stored value before it goes to FormPartPMView.
            Parameter pPara = pEle.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
            float heightElevation = 0;
            if (pPara != null)
            {
                double value = pPara.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref heightElevation, value);
            }
            // The name is the type name followed by the text that FormCTBJGWorkDraw searches for
            // with Contains.
            Autodesk.Revit.DB.View curView = TGsGlobal.States.GraphGroup.FormPartPMView("预制空调板平面图", strView, pInstance.LevelId, heightElevation,
                curT + 1, curT + 1, 0, false);
            curView.DetailLevel = ViewDetailLevel.Medium;
            // m_pView points the canvas at this plan while the dimensions and tags below are
            // added; it is set back to null at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = curView;
            /*修改字段*/
            pPara = curView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("平面图");
            }
            HideEleRebarInView(pEle, curView);
            float textValue = 0;
            float vY = 0, hY = 0, vX = 0, hX = 0, offsetX = 0, offsetY = 0;
            // The coordinates below treat the slab edges as ±curW/2 and ±curH/2 around the element
            // origin, and transform maps them into the model. offsetY (0.02) is the gap step
            // between the outline and each dimension row.
            offsetY = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            //底部标注线1标注空调板总长度。
            vY = -0.5f * curH - offsetY;
            hY = vY;

            vX = -0.5f * curW;
            offsetX = 0.1f;
            hX = vX + offsetX;
            MarkInter(transform, pEle, vX, vY, hX, hY);

            hX = 0.5f * curW;
            vX = hX - offsetX;
            MarkInter(transform, pEle, vX, vY, hX, hY);
            
            //底部标注线2标注主筋到边界处到钢筋间距
            vY = -0.5f * curH - 5 * offsetY;
            hY = vY;
            vX = -0.5f * curW;
            hX = 0.5f * curW;
            MarkInter(transform, pEle, vX, vY, hX, hY);

           
            //左侧标注线1标注空调板总宽度。
            vX = -0.5f * curW - 5 * offsetY;
            hX = vX;
            vY = 0.5f * curH;
            hY = -0.5f * curH;
            MarkInter(transform, pEle, vX, vY, hX, hY);

            //左侧标注线2标注钢筋表上下部分高度
            vX = -0.5f * curW - offsetY;
            hX = vX;
            vY = -0.5f * curH + 0.085f;
            hY = -0.5f * curH;
            MarkInter(transform, pEle, vX, vY, hX, hY);
            hY = vY;
            vY = 0;
            MarkInter(transform, pEle, vX, vY, hX, hY);
            
            //右侧标注线2标注空调板耳朵
            vX = 0.5f * curW + offsetY;
            hX = vX;
            hY = 0.5f * curH;
            vY = 0;
            MarkInter(transform, pEle, vX, vY, hX, hY);
            

            //顶部标注线2标注板边筋距空调板四边之间的距离
            vY = 0.5f * curH + offsetY;
            hY = vY;
            vX = 0.5f * curW;
            hX = 0.25f * curW;
            MarkInter(transform, pEle, vX, vY,hX, hY);
            //顶部标注线2标注板边筋距空调板四边之间的间距
            vX = 0.25f * curW;
            hX = -0.25f * curW;
            MarkInter(transform, pEle, vX, vY, hX, hY);
            //顶部标注线2标注板边筋距空调板四边之间的间距
            vX = -0.25f * curW;
            hX = -0.5f * curW;
            MarkInter(transform, pEle, vX, vY, hX, hY);
            textValue = 0;
            // Tags are added only for filled slots. m_pMJ1s needs at least two entries and m_pMJ2s
            // at least four, or the indexing throws before the null check. Each tag gets textValue
            // 0 and 800.
            if (TEleSteelSlab.m_pMJ1s[0] != null)
            {
                // With curW = 1.2 the two m_pMJ1s tags sit at x = −0.2 and x = 0.2, both at y =
                // 0.08, each 0.1 inward from the quarter points.
                vX=-0.25f*curW+5*offsetY;
                vY=4 * offsetY;
                AddATag(transform, curView, TEleSteelSlab.m_pMJ1s[0],vX,vY,textValue,800);
            }
            if (TEleSteelSlab.m_pMJ1s[1] != null)
            {
                vX=0.25f*curW-5*offsetY;
                vY=4*offsetY;
                AddATag(transform, curView,TEleSteelSlab.m_pMJ1s[1],vX,vY,textValue,800);
            }
            //3号瓯筋
            if (TEleSteelSlab.m_pMJ2s[3] != null)
            {
                // Example with curW = 1.2 and curH = 0.8: the tag goes at (0.4, −0.235), just
                // above the 0.085 step on the right.
                vX = 0.5f * curW-0.1f-5*offsetY;
                vY = -0.5f * curH + 0.085f+ 4*offsetY;
                AddATag(transform, curView, TEleSteelSlab.m_pMJ2s[3], vX, vY, textValue, 800);
            }
            // Clears the canvas link to this plan; DrawCTBSect22 sets it again for its own view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        //绘制剖面图
        
        public void DrawCTBSect22(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance pInstance = (FamilyInstance)pEle;
 
            float curW = 0, curH = 0, curT = 0;
            if (!TGsGlobal.States.GraphGroup.GetCTBSize(pInstance, ref curW, ref curH, ref curT)) return;
            string strView = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // FormCTBJGWorkDraw places the section whose name is exactly "2" in its grid.
            strView = "2";
            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform transform = pInstance.GetTransform();
            //获取构件的方向并求构件在3D中有旋转，求出其世界坐标系到构件坐标系的旋转矩阵
            Transform boxTransform = Transform.Identity;
            // The box frame uses the element's axes. Its Z (view direction) is the element's Y,
            // its Y is the element's Z, and its X is the element's X reversed. Reversing X keeps
            // the frame right-handed, since (−X) × Z = Y.
            boxTransform.BasisZ = new XYZ(transform.BasisY.X, transform.BasisY.Y, transform.BasisY.Z);
            boxTransform.BasisY = new XYZ(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);
            boxTransform.BasisX = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
            
            //求出标高点在剖切面的偏移量
            double valueH0 = 0d, valueH1 = 0d, valueT = 0d;
            float heightHalf = 0, widthHalf = 0;
            float heightReserveMark = 0;
            // The cut lies at element y = −0.5·curH + 0.085, the same height as the break in the
            // plan's inner left dimension. The origin sits at x = 0 and at mid-thickness z =
            // curT/2.
            heightHalf = -0.5f * curH + 0.085f;
            widthHalf = 0.5f * curT;
            // The two-value overload fills valueH0 and valueT, and the one-value overload fills
            // valueH1. The point is then moved into model coordinates by the instance transform.
            UserToDevice(0, heightHalf, ref valueH0, ref valueT);
            
            UserToDevice(widthHalf, ref valueH1);
            XYZ origin = new XYZ(valueH0, valueT, valueH1);
            
            if (transform != null)
            {
                origin = transform.OfPoint(origin);
            }
            boxTransform.Origin = origin;
            box.Transform = boxTransform;
           
            //加10的原因是防止裁掉
            heightReserveMark = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-extents in box axes come from 0.5·curW + 0.2 for X, 0.5·curT + 0.2 for Y, and
            // 0.5 × 0.085 = 0.0425 for Z, the depth along the element's Y. Example: curW = 1.2 and
            // curT = 0.08 give 0.8, 0.24 and 0.0425 before conversion, placed symmetrically about
            // the origin.
            UserToDevice(0.5f * curW + 10 * heightReserveMark, 0.5f * 0.085f, ref valueH0, ref valueH1);
            UserToDevice(0.5f * curT + 10 * heightReserveMark, ref valueT);
            box.Min = new XYZ(-valueH0, -valueT, -valueH1);
            box.Max = new XYZ(valueH0,valueT, valueH1);
            
            Autodesk.Revit.DB.View curView = TGsGlobal.States.GraphGroup.FormPartSectView("预制空调板剖面图", strView, box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = curView;
            /*修改字段*/
            Parameter pPara = curView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("2-2");
            }
            // The two m_pMJ1s items hidden below are the ones the plan tags.
            curView.DisplayStyle = DisplayStyle.Wireframe;
            SetSteelShowInView(pEle, curView, false);
            HideEleRebarInView(pEle, curView);
            HideEleInView(TEleSteelSlab.m_pMJ1s[0], curView);
            HideEleInView(TEleSteelSlab.m_pMJ1s[1], curView);
            /************单层****************/
            float vX = 0, vY = 0, vZ = 0, hX = 0, hY = 0, hZ = 0;
            // A thickness dimension on the left at x = −(0.5·curW + 0.06) runs from z = 0 to z =
            // curT. The last six arguments repeat both ends moved 0.12 further in −x.
            vX = -(0.5f * curW + 3 * heightReserveMark);
            vY = heightHalf;
            vZ = 0;
            hX = vX;
            hY = vY;
            hZ = curT;
            MarkInter(transform, pEle, vX, vY, vZ, hX, hY, hZ, vX - 6 * heightReserveMark, vY, vZ, hX - 6 * heightReserveMark, hY, hZ);

            // A full-width dimension below the slab at z = −0.06 has its second pair of points
            // moved a further 0.12 down in z.
            vZ = -heightReserveMark * 3;
            hZ = vZ;
            vX = 0.5f * curW;
            hX = -0.5f * curW;
            MarkInter(transform, pEle, vX, vY, vZ, hX, hY, hZ, vX, vY, vZ - 6 * heightReserveMark, hX, hY, hZ - 6 * heightReserveMark);
            
            FamilyInstance fInstance = null;
            // Both symbols come from the same category, folder and family, differing only in type
            // name. A third type of that family is loaded later for the top face.
            FamilySymbol pTagFamilySym = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-光面符号");
            FamilySymbol CuMian = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-粗面符号");
            
            // Each symbol point is converted and transformed like the section origin. The left
            // symbol sits at x = −0.5·curW − 0.07 and gets "-90度方向". The right one (CuMian) sits
            // at x = 0.5·curW + 0.07 and gets "90度方向". The bottom one at z = −0.07 gets "0度方向",
            // and the top one at z = curT + 0.07 gets "180度方向".
            UserToDevice(-0.5f * curW - 0.07f, heightHalf, ref valueH0, ref valueT);
            UserToDevice(0.5f * curT, ref valueH1);
            origin = new XYZ(valueH0, valueT, valueH1);
            if (transform != null)
            {
                origin = transform.OfPoint(origin);
            }
            fInstance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(origin, pTagFamilySym, curView);                
            // All four flags are written each time, so exactly one is true on every placed symbol.
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "-90度方向", true);
           
            UserToDevice(0.5f * curW + 0.07f, heightHalf, ref valueH0, ref valueT);
            UserToDevice(0.5f * curT, ref valueH1);
            origin = new XYZ(valueH0, valueT, valueH1);
            if (transform != null)
            {
                origin = transform.OfPoint(origin);
            }
            fInstance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(origin, CuMian, curView);                
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "90度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "-90度方向", false);

            
            // This symbol and the top one use y = 0 rather than heightHalf, so they sit at the
            // element origin's height; the two side symbols use the cut height.
            UserToDevice(0, 0, ref valueH0, ref valueT);
            UserToDevice(-0.07f, ref valueH1);            
            origin = new XYZ(valueH0, valueT, valueH1);
            if (transform != null)
            {
                origin = transform.OfPoint(origin);
            }
            fInstance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(origin, pTagFamilySym, curView);                
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "-90度方向", false);


            /*加压光面符号*/
            pTagFamilySym = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-压光面符号");
            UserToDevice(0, 0, ref valueH0, ref valueT);
            UserToDevice(curT + 0.07f, ref valueH1);
            origin = new XYZ(valueH0, valueT, valueH1);
            if (transform != null)
            {
                origin = transform.OfPoint(origin);
            }
            fInstance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(origin, pTagFamilySym, curView);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(fInstance, "-90度方向", false);
            // The canvas view is reset as in DrawCTBTemplate, while proportion stays at 20.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        #endregion 绘制图纸视图
    }
}
