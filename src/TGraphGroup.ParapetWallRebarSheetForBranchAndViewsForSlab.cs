/*
 * Produces Revit drawing output for a precast parapet family instance. One method rebuilds a rebar
 * sheet: it deletes any sheet with the same number, creates a new one, and places existing section
 * views, a 3D view and a schedule (found by name) at fixed fractions around the sheet centre.
 * Another method drives the full coping shop drawing. It checks that the instance is unrotated,
 * prepares the shared canvas (font, default text and dimension types, scale 20), calls the view
 * builders in a fixed order, and then creates schedules. Each of the three view builders takes its
 * sizes from GetPreParapetWallSize and derives a section box from the instance transform. It then
 * creates a view and chains dimensions through MarkInter while
 * TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView points at that view.
 */
using System;

using System.IO;
using System.Windows;
using System.Windows.Controls;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.UI;


using HtmlAgilityPack;

using System.Collections;
using System.Collections.Generic;

using System.Windows.Interop;

using System.Drawing;

namespace PrivoNia
{
    /// <summary>
    /// Graph group class.
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        //
        /// <summary>
        /// 形成非保温式预制女儿墙墙身配筋图纸
        /// </summary>
        /// <param name="pEle"></param>
        public void FormPreParapetWallJGSteelForBranch(Element pEle)
        {
            // The exact runtime type is compared, so only an element whose type is exactly
            // FamilyInstance passes; anything else returns without changes.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance familyInstance = (FamilyInstance)pEle;
            //
            float waitWidth = 0, waitHeight = 0, Height = 0;
            // The size lookup works as a gate: when it returns false, no sheet is deleted or
            // created.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref waitWidth, ref waitHeight, ref Height)) return;
            //
            string viewName = "";
            //
            viewName = "非保温式预制女儿墙墙身配筋图(直板)";
            //
            FilteredElementCollector eleFilter = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Every sheet in the document is gathered so that one with the same number can be
            // removed before the new sheet is created.
            eleFilter.OfClass(typeof(ViewSheet));
            IList<Element> rooms = eleFilter.ToElements();
            //
            foreach (Element e2 in rooms)
            {
                ViewSheet ElevationViews = e2 as ViewSheet;
                // A sheet counts as the old copy when its number ("2." plus the symbol name)
                // matches, whatever its name, so rebuilding replaces it instead of adding a
                // duplicate.
                if (ElevationViews.SheetNumber.Equals("2." + familyInstance.Symbol.Name))
                {
                    // The sheet about to be deleted may be the active view, so the active view is
                    // first moved to a plan view.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == ElevationViews.Id)
                    {
                        //
                        FilteredElementCollector eleFilterV = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        eleFilterV.OfClass(typeof(ViewPlan));
                        // Only non-template plans are considered; templates are skipped because
                        // they cannot be shown as views.
                        foreach (Element e21 in eleFilterV.ToElements())
                        {
                            ViewPlan ElevationViews1 = e21 as ViewPlan;
                            if (ElevationViews1.IsTemplate) continue;
                            // A sheet and a plan are different elements, so their ids always
                            // differ and the first non-template plan is taken.
                            if (ElevationViews.Id != ElevationViews1.Id)
                            {
                                //
                                string transactionName = TGsGlobal.States.m_ptransAction.GetName();

                                // Revit does not allow the active view to change while a
                                // transaction is open. The running transaction is committed, the
                                // view is switched, and a transaction with the same name is
                                // restarted, so callers still find one open.
                                TGsGlobal.States.m_ptransAction.Commit();
                                //
                                m_activeUIDocument.ActiveView = ElevationViews1;
                                //
                                TGsGlobal.States.Start(transactionName, false);
                                //
                                break;
                            }
                        }
                    }
                    // Deletion runs for every sheet whose number matches, not only the first.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(ElevationViews.Id);
                }
            }

            //
            // 创建一个新的图纸
            ViewSheet ElevationView = Autodesk.Revit.DB.ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            // The number reuses the same "2." prefix that the search above matches. For a symbol
            // named "A" the sheet becomes "2.A", so the next rebuild finds and replaces it.
            ElevationView.SheetNumber = "2." + familyInstance.Symbol.Name;
            ElevationView.Name = viewName;
            //
            UV sheetCenter = new UV((ElevationView.Outline.Max.U - ElevationView.Outline.Min.U) / 2.0, (ElevationView.Outline.Max.V - ElevationView.Outline.Min.V) / 2.0);
            // These ratios are turned into cw and ch by UserToDevice. Placements then use
            // fractions of them: 0.25·cw left for the first two sections, 0.05·cw right for "3",
            // 0.25·cw right for the 3D view, and 0.25·ch up for the schedule.
            float Rh = (float)0.5, Rv = (float)0.4;
            //
            double cw = 0, ch = 0;

            //
            UserToDevice(Rh, Rv, ref cw, ref ch);
            //
            XYZ wcenter = new XYZ(0.0, 0.0, 0.0);
            Transform tran = familyInstance.GetTransform();
            if (tran != null) wcenter = tran.OfPoint(wcenter);

            //
            // 大样图
            FilteredElementCollector eleFilter3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            eleFilter3.OfClass(typeof(ViewSection));
            // rooms now holds every section view and is reused by the four lookups that follow.
            rooms = eleFilter3.ToElements();
            //
            viewName = "配筋图";
            // 把平面，立面，剖面，透视图放过来
            foreach (Element e3 in rooms)
            {
                // The match is on the exact view name, and the break means only the first section
                // with this name is placed.
                if (e3.Name.Equals(viewName))
                {
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElevationView.Id, e3.Id, new XYZ(sheetCenter.U - (double)0.25 * cw, sheetCenter.V, 0.0));
                    // Section viewports get a label type showing both the name and the scale.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    //
                    ViewSection ElevationViews = e3 as ViewSection;
                    // The section view and a fixed name fragment are passed so that
                    // HideSectionInView can adjust what that section shows.
                    HideSectionInView("面图", ElevationViews);
                    break;
                }
            }
            //
            // 大样图
            viewName = "1";
            // 把平面，立面，剖面，透视图放过来
            foreach (Element e3 in rooms)
            {
                if (e3.Name.Equals(viewName))
                {
                    // This one sits in the same column as the previous section but 0.2·ch higher,
                    // so the two stack vertically.
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElevationView.Id, e3.Id, new XYZ(sheetCenter.U - (double)0.25 * cw, sheetCenter.V + (double)0.2 * ch, 0.0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    ViewSection ElevationViews = e3 as ViewSection;
                    HideSectionInView("面图", ElevationViews);
                    break;
                }
            }
            //
            //
            viewName = "2";
            // 把平面，立面，剖面，透视图放过来
            foreach (Element e3 in rooms)
            {
                if (e3.Name.Equals(viewName))
                {
                    // Section "2" goes at the sheet reference point itself, with no offset.
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElevationView.Id, e3.Id, new XYZ(sheetCenter.U, sheetCenter.V, 0.0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            //
            //
            viewName = "3";
            // 把平面，立面，剖面，透视图放过来
            foreach (Element e3 in rooms)
            {
                if (e3.Name.Equals(viewName))
                {
                    // Section "3" sits just right of centre, at 0.05·cw, between section "2" and
                    // the 3D view.
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElevationView.Id, e3.Id, new XYZ(sheetCenter.U + (double)0.05 * cw, sheetCenter.V, 0.0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            //
            // 三维图
            FilteredElementCollector eleFilter2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            eleFilter2.OfClass(typeof(View3D));
            rooms = eleFilter2.ToElements();
            //
            viewName = familyInstance.Symbol.Name + "三维配筋示意图";
            // The 3D view is found by a name built from the symbol name, so each family type needs
            // its own matching 3D view.
            foreach (Element e3 in rooms)
            {
                if (e3.Name.Equals(viewName))
                {
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElevationView.Id, e3.Id, new XYZ(sheetCenter.U + (double)0.25 * cw, sheetCenter.V, 0.0));
                    // The 3D viewport uses a label type without the scale, unlike the sections.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称");
                    break;
                }
            }
            //
            // 明细表
            FilteredElementCollector eleFilter1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            eleFilter1.OfClass(typeof(ViewSchedule));
            rooms = eleFilter1.ToElements();
            //
            viewName = "预制女儿墙墙身钢筋表";
            //e3是明细表
            foreach (Element e3 in rooms)
            {
                if (e3.Name.Equals(viewName))
                {
                    // The schedule goes above centre at 0.25·ch. The method returns after the
                    // first match, and if no schedule has this name the method ends without one.
                    ScheduleSheetInstance ssi = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElevationView.Id, e3.Id, new XYZ(sheetCenter.U, sheetCenter.V + (double)0.25 * ch, 0.0));
                    return;
                }
            }
        }
        //
        /// <summary>
        /// 形成非保温式预制女儿墙压顶加工图
        /// </summary>
        /// <param name="pEle"></param>
        public void PreParapetWallWorkDrawForSlab(Element pEle)
        {
            // Only an exact FamilyInstance is handled; other elements return silently.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance familyInstance = (FamilyInstance)pEle;
            //
            // 得到空间形变矩阵
            Transform f1 = familyInstance.GetTransform();
            // 竖放不旋转
            if (System.Math.Abs(f1.BasisX.X - 1) > 0.001 || System.Math.Abs(f1.BasisY.Y - 1) > 0.001)
            {
                // The check demands BasisX.X and BasisY.Y within 0.001 of 1, that is, an unrotated
                // instance. For example, a 90° turn about Z gives BasisX = (0,1,0), so |0−1| = 1 >
                // 0.001, the message is shown and nothing is drawn.
                System.Windows.Forms.MessageBox.Show("提示：预制女儿墙压顶竖放不旋转才能自动画加工图！");
                return;
            }
            //
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            // The WStates graph group is pointed at the same command data and document as States,
            // so drawing code reached through WStates acts on the same model.
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            // A fresh canvas window replaces any earlier one on every call, so settings such as
            // proportion and the dimension type start clean here.
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            // 得到Revit的字体
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            //
            // 初始字体
            float fontsize = 2.5f / 1000;
            // fontsize is 0.0025. The matching text note type becomes the document default, so
            // text notes created later without a type use it.
            TextNoteType pTextNodeType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fontsize);
            //
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pTextNodeType.Id);
            //
            // 缩尺
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // proportion 20 is the drawing scale later read by the view builders, and it matches
            // the 3D view's Scale of 20 below.
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;
            //
            // 得到dim样式
            string dimStyleName = string.Format("GS-{0}", (short)(fontsize * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            // The dimension style name is "GS-" plus (short)(0.0025·1000·20 + 0.001) = 50, giving
            // "GS-50". fsLength is (short)(2.5 + 0.001) = 2, since the cast truncates. The +0.001
            // stops float error from dropping an exact integer by one.
            double fsLength = (short)(fontsize * 1000 + 0.001);
            // The style is stored on the canvas and also set as the document's default dimension
            // type, so dimensions created later without an explicit type use it.
            ElementType pDimElementType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(dimStyleName, (double)0.8, 4, 1, (double)4.0, (double)1.0, "Revit", fsLength, new Autodesk.Revit.DB.Color(0, 0, 0), (double)1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimElementType;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.DimensionType, pDimElementType.Id);
            //
            string viewName = "";

            // 三维图
            viewName = familyInstance.Symbol.Name + "女儿墙压顶三维真实图";
            // The 3D view is named from the symbol name, so each family type gets its own view.
            View3D view3d = RENVEVEL.CreateView3D(m_activeUIDocument.Document, viewName);
            view3d.Scale = 20;
            view3d.DetailLevel = ViewDetailLevel.Fine;
            view3d.DisplayStyle = DisplayStyle.Realistic;
            //
            SetSteelShowIn3DView(pEle, view3d, true, true);
            //
            //
            TGsGlobal.States.GraphGroup.DrawParapetWallTemplateForSlab(pEle);
            // Order matters: the front elevation is drawn first, then the bottom, plan, right and
            // left views and a 3D view, before the embedded-part schedule. Each view builder in
            // this file sets CanvasWin.m_pView for its own dimensions and clears it on exit.
            TGsGlobal.States.GraphGroup.DrawParapetWallUpViewForSlab(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallDownViewForSlab(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallRightViewForSlab(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWallLeftViewForSlab(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreMember(pEle, "三维示意图");
            //
            // 创建预埋件明细表
            viewName = "预埋配件明细表";
            // The embedded-part schedule is created between the outline views and the rebar views.
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewName);
            //
            // 配筋图
            TGsGlobal.States.GraphGroup.DrawParapetWallSteelWorkDrawForSlab(pEle);
            // The rebar drawing views follow, then the 3D rebar view and the steel schedule,
            // before tag types are changed and the sheet is formed.
            TGsGlobal.States.GraphGroup.DrawParapetWall11ViewForSlab(pEle);
            TGsGlobal.States.GraphGroup.DrawParapetWall22SectForSlab(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreMemberSteel(pEle, "三维配筋示意图");
            //
            // 创建女儿墙钢筋表
            viewName = "预制女儿墙压顶钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewName);
            //
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            //
            TGsGlobal.States.GraphGroup.FormPreParapetWallJGTemplateForSlab(pEle);
        }
        //
        /// <summary>
        /// 生成女儿墙压顶模板图
        /// </summary>
        /// <param name="pEle"></param>
        //
        public void DrawParapetWallTemplateForSlab(Element pEle)
        {
            // Only an exact FamilyInstance is handled.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance familyInstance = (FamilyInstance)pEle;
            //
            float Width = 0, Height = 0, Jcheight = 0;
            // Width, Height and Jcheight fill the three size slots. Jcheight is used as the length
            // along the instance X axis and Height as the vertical size.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref Width, ref Height, ref Jcheight)) return;
            //
            string viewName = "";
            //
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            //
            //
            // 立面图
            viewName = "正立面图";
            //
            FamilyInstance origObj = (FamilyInstance)pEle;
            // Every point below is given in instance coordinates and passed with this transform,
            // so dimensions follow the instance's placement.
            Transform trans = origObj.GetTransform();
            //
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform t = Transform.Identity;
            // The box axes are −X, instance Z and instance Y. This stays right-handed because
            // (−X)×Z = Y, and local Y follows the instance's up axis so height runs vertically in
            // the view.
            t.BasisX = new XYZ(-trans.BasisX.X, -trans.BasisX.Y, -trans.BasisX.Z);
            t.BasisY = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            t.BasisZ = new XYZ(trans.BasisY.X, trans.BasisY.Y, trans.BasisY.Z);
            //
            float Rh = 0;
            float Rv = 0.5f * Height;
            double h = 0.0;
            //
            XYZ origin = new XYZ(Rh, Rv, h);
            double cw = 0, ch = 0;
            // Only h is converted, from Rv = half the height, and cw and ch stay 0. The origin is
            // therefore (0, 0, h) in instance coordinates, a point halfway up the instance, which
            // is then moved to world space.
            UserToDevice(Rv, ref h);
            origin = new XYZ(cw, ch, h);
            if (trans != null) origin = trans.OfPoint(origin);
            t.Origin = origin;
            sectionBox.Transform = t;
            // height is a unit gap of 0.001·proportion = 0.02. Margins and dimension offsets are
            // multiples of it: 5 gaps = 0.1 of box margin and 6 gaps = 0.12 of dimension offset.
            float height = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The half-extents follow the axis swap. cw comes from half the length, ch from half
            // the height (local Y is instance Z) and h from half the width (local Z is instance
            // Y). Each gets a 5-gap margin, and the box is symmetric with Min = −Max.
            UserToDevice(0.5f * Jcheight + 5.0f * height, 0.5f * Width + 5.0f * height, ref cw, ref h);
            UserToDevice(0.5f * Height + 5.0f * height, ref ch);
            sectionBox.Min = new XYZ(-cw, -ch, -h);
            sectionBox.Max = new XYZ(cw, ch, h);
            //
            View ConstructionPlanView = TGsGlobal.States.GraphGroup.FormPartElevationView("非保温式预制女儿墙压顶-无拐角剖面图", viewName, sectionBox, true);
            // The canvas view is set only while the dimensions below are placed and is cleared to
            // null at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = ConstructionPlanView;
            ConstructionPlanView.DisplayStyle = DisplayStyle.HLR;
            Parameter pParameter11 = ConstructionPlanView.get_Parameter(BuiltInParameter.VIEWPORT_DETAIL_NUMBER);
            // The detail number parameter is set to the view name, but only when the view exposes
            // it.
            if (pParameter11 != null) pParameter11.Set("正立面图");
            // The third argument is passed as false for this view.
            SetSteelShowInView(pEle, ConstructionPlanView, false);
            //
            // 高度标注
            float startX = 0.5f * Jcheight + height, startY = Rh, startZ = 0f;
            float endX = startX, endY = startY, endZ = Height;
            // The height dimension runs from Z = 0 to Z = Height at one gap beyond the right end
            // (X = Jcheight/2 + gap). Its dimension line sits 6 gaps further out in X.
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            //
            // 长度标注
            startX = -0.5f * Jcheight;
            startY = Rh;
            startZ = -height;
            endX = 0.5f * Jcheight;
            endY = startY;
            endZ = startZ;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY, startZ - 6.0f * height, endX, endY, endZ - 6.0f * height, null);
            //
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            //
        }
        //
        /// <summary>
        /// 生成女儿墙压顶模板图底面图
        /// </summary>
        /// <param name="pEle"></param>
        //
        public void DrawParapetWallUpViewForSlab(Element pEle)
        {
            // Only an exact FamilyInstance is handled.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance familyInstance = (FamilyInstance)pEle;
            // 
            float Width = 0, Height = 0, Jcheight = 0;
            // When the sizes cannot be read, no view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref Width, ref Height, ref Jcheight)) return;
            //
            string viewName = "";
            //
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            //
            // 得到非保温式预制女儿墙压顶.rfa钢筋密度数据
            short ret = 2;
            TCell pCell11 = null, pCell12 = null;
            // The density string is parsed into two cells. Only a non-null first cell with type
            // code 9 is applied, through SizeToStates.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel, ref pCell11, ref pCell12, ref ret) &&
                pCell11 != null && pCell11.GetCellType() == 9)
            {
                pCell11.SizeToStates();
            }
            //
            viewName = "底面图";
            //
            FamilyInstance origObj = (FamilyInstance)pEle;
            // All dimension points below are in instance coordinates and mapped through this
            // transform.
            Transform trans = origObj.GetTransform();
            //
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform t = Transform.Identity;
            // The box axes are −X, −Y and Z. This is right-handed because (−X)×(−Y) = X×Y = Z.
            t.BasisX = new XYZ(-trans.BasisX.X, -trans.BasisX.Y, -trans.BasisX.Z);
            t.BasisZ = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            t.BasisY = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            //
            //
            float Rv = 0.5f * Height;
            double h = 0.0;
            //
            XYZ origin = new XYZ(0, 0, h);
            double cw = 0, ch = 0;
            // As in the elevation, the origin is (0, 0, h) with h converted from half the height,
            // so the box is centred halfway up the instance.
            UserToDevice(Rv, ref h);
            origin = new XYZ(cw, ch, h);
            if (trans != null) origin = trans.OfPoint(origin);
            t.Origin = origin;
            sectionBox.Transform = t;
            float height = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The width gets an 8-gap margin (ch) against 5 gaps for length and height, which
            // leaves room for the dimension chains on both long sides.
            UserToDevice(0.5f * Jcheight + 5.0f * height, 0.5f * Width + 8.0f * height, ref cw, ref ch);
            UserToDevice(0.5f * Height + 5.0f * height, ref h);
            sectionBox.Min = new XYZ(-cw, -ch, -h);
            sectionBox.Max = new XYZ(cw, ch, h);
            //
            View ConstructionPlanView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-无拐角剖面图", viewName, sectionBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = ConstructionPlanView;
            ConstructionPlanView.DisplayStyle = DisplayStyle.HLR;

            Parameter pParameter11 = ConstructionPlanView.get_Parameter(BuiltInParameter.VIEWPORT_DETAIL_NUMBER);
            // The detail number is set to the view name, but only when the parameter exists.
            if (pParameter11 != null) pParameter11.Set("底面图");
            SetSteelShowInView(pEle, ConstructionPlanView, false);
            //
            // 长度方向分段标注
            float startX = -0.5f * Jcheight, startY = 0.5f * Width + height, startZ = Rv;
            float endX = startX + 0.11f, endY = startY, endZ = startZ;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY + 6.0f * height, startZ, endX, endY + 6.0f * height, endZ, null);
            startX = endX;
            endX = startX + 0.1f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY + 6.0f * height, startZ, endX, endY + 6.0f * height, endZ, null);
            startX = endX;
            endX = 0.0f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY + 6.0f * height, startZ, endX, endY + 6.0f * height, endZ, null);
            startX = endX;
            endX = 0.5f * Jcheight - 0.11f - 0.1f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY + 6.0f * height, startZ, endX, endY + 6.0f * height, endZ, null);
            startX = endX;
            endX = 0.5f * Jcheight - 0.11f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY + 6.0f * height, startZ, endX, endY + 6.0f * height, endZ, null);
            startX = endX;
            endX = 0.5f * Jcheight;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY + 6.0f * height, startZ, endX, endY + 6.0f * height, endZ, null);
            //
            // 标注另外一个方向
            startX = -0.5f * Jcheight - height;
            endX = startX;
            startZ = Rv;
            endZ = startZ;
            startY = -0.5f * Width;
            endY = 0.5f * Width;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX - 6.0f * height, startY, startZ, endX - 6.0f * height, endY, endZ, null);
            //
            startX = 0.5f * Jcheight + height;
            // At the right end the width is split at 0.25 from the −Width/2 edge, and the line is
            // offset 6 gaps outward.
            endX = startX;
            startZ = Rv;
            endZ = startZ;
            startY = -0.5f * Width;
            endY = startY + 0.25f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            startY = endY;
            endY = 0.5f * Width;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            //
            startX = 3.0f * height;
            // A third width chain near the middle, at X = 3 gaps, splits the width at 0.17 from
            // the −Width/2 edge.
            endX = startX;
            startZ = Rv;
            endZ = startZ;
            startY = -0.5f * Width;
            endY = startY + 0.17f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            startY = endY;
            endY = 0.5f * Width;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            //
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            //
        }
        //
        /// <summary>
        /// 生成女儿墙压顶模板图平面图
        /// </summary>
        /// <param name="pEle"></param>
        //
        public void DrawParapetWallDownViewForSlab(Element pEle)
        {
            // Only an exact FamilyInstance is handled.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance familyInstance = (FamilyInstance)pEle;
            //
            float Width = 0, Height = 0, Jcheight = 0;
            // When the sizes cannot be read, nothing is created.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref Width, ref Height, ref Jcheight)) return;
            //
            string viewName = "";
            //
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            //
            //
            // 平面图
            viewName = "平面图";
            //
            FamilyInstance origObj = (FamilyInstance)pEle;
            // All dimension points below are in instance coordinates and mapped through this
            // transform.
            Transform trans = origObj.GetTransform();
            //
            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform t = Transform.Identity;
            // The box axes are X, −Y and −Z. This is right-handed because X×(−Y) = −Z.
            t.BasisX = new XYZ(trans.BasisX.X, trans.BasisX.Y, trans.BasisX.Z);
            t.BasisZ = new XYZ(-trans.BasisZ.X, -trans.BasisZ.Y, -trans.BasisZ.Z);
            t.BasisY = new XYZ(-trans.BasisY.X, -trans.BasisY.Y, -trans.BasisY.Z);
            //
            float Rh = 0f;
            float Rv = 0.5f * Height;
            double h = 0.0;
            //
            XYZ origin = new XYZ(Rh, Rv, h);
            double cw = 0, ch = 0;
            // As in the other views, only h is converted from half the height, so the origin is
            // (0, 0, h) in instance coordinates.
            UserToDevice(Rv, ref h);
            origin = new XYZ(cw, ch, h);
            if (trans != null) origin = trans.OfPoint(origin);
            t.Origin = origin;
            sectionBox.Transform = t;
            float height = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Length and width get 6-gap margins, while the depth h is half the height with no
            // margin.
            UserToDevice(0.5f * Jcheight + 6.0f * height, 0.5f * Width + 6.0f * height, ref cw, ref ch);
            UserToDevice(0.5f * Height, ref h);
            sectionBox.Min = new XYZ(-cw, -ch, -h);
            sectionBox.Max = new XYZ(cw, ch, h);
            //
            //
            View ConstructionPlanView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-无拐角剖面图", viewName, sectionBox);
            // The canvas view is set for the dimensions and tag below and reset to null at the
            // end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = ConstructionPlanView;
            ConstructionPlanView.DisplayStyle = DisplayStyle.HLR;

            Parameter pParameter11 = ConstructionPlanView.get_Parameter(BuiltInParameter.VIEWPORT_DETAIL_NUMBER);
            // The detail number is set to the view name, but only when the parameter exists.
            if (pParameter11 != null) pParameter11.Set("平面图");
            SetSteelShowInView(pEle, ConstructionPlanView, false);
            //
            // 总长标注
            float startX = -0.5f * Jcheight, startY = 0.5f * Width + height, startZ = Rv;
            float endX = 0.5f * Jcheight, endY = startY, endZ = startZ;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY + 6.0f * height, startZ, endX, endY + 6.0f * height, endZ, null);
            //
            // 吊点位置
            float liftOffset = (int)((Jcheight / 5) * 1000f / 50 + 0.5f) * 50 * 0.001f + 0.5f;
            // liftOffset rounds Jcheight/5 to the nearest 0.05 and adds 0.5. For Jcheight = 3.0:
            // 0.6 → 600/50 = 12, +0.5 → (int)12.5 = 12 → 0.6, +0.5 = 1.1. For 2.2: 0.44 → 8.8 +
            // 0.5 → 9 → 0.45, giving 0.95.
            startY = -0.5f * Width - height;
            startZ = Rv;
            endY = startY;
            endZ = startZ;
            startX = -0.5f * Jcheight;
            endX = -0.5f * Jcheight + liftOffset;
            // The lift-point chain below −Width/2 runs −L/2 → −L/2+liftOffset → +0.12 →
            // L/2−liftOffset−0.12 → L/2−liftOffset → L/2. This makes the pattern symmetric about
            // the middle, with a 0.12 segment at each lift point.
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY - 6.0f * height, startZ, endX, endY - 6.0f * height, endZ, null);
            startX = endX;
            endX = startX + 0.12f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY - 6.0f * height, startZ, endX, endY - 6.0f * height, endZ, null);
            startX = endX;
            endX = 0.5f * Jcheight - liftOffset - 0.12f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY - 6.0f * height, startZ, endX, endY - 6.0f * height, endZ, null);
            startX = endX;
            endX = 0.5f * Jcheight - liftOffset;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY - 6.0f * height, startZ, endX, endY - 6.0f * height, endZ, null);
            startX = endX;
            endX = 0.5f * Jcheight;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX, startY - 6.0f * height, startZ, endX, endY - 6.0f * height, endZ, null);
            //
            // 宽度方向标注
            startX = 3.0f * height;
            // The middle width chain at X = 3 gaps splits at 0.1 and then at a further 0.14 from
            // the −Width/2 edge.
            startZ = Rv;
            endX = startX;
            endZ = startZ;
            startY = -0.5f * Width;
            endY = startY + 0.1f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            startY = endY;
            endY = startY + 0.14f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            startY = endY;
            endY = 0.5f * Width;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX + 6.0f * height, startY, startZ, endX + 6.0f * height, endY, endZ, null);
            //
            startX = -0.5f * Jcheight - height;
            startZ = Rv;
            endX = startX;
            endZ = startZ;
            startY = -0.5f * Width;
            endY = startY + 0.18f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX - 6.0f * height, startY, startZ, endX - 6.0f * height, endY, endZ, null);
            startY = endY;
            endY = startY + 0.14f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX - 6.0f * height, startY, startZ, endX - 6.0f * height, endY, endZ, null);
            startY = endY;
            endY = 0.5f * Width;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX - 6.0f * height, startY, startZ, endX - 6.0f * height, endY, endZ, null);
            //
            startX = -0.5f * Jcheight + liftOffset - height;
            // This chain sits one gap left of the first lift point and splits the width at 0.19.
            startZ = Rv;
            endX = startX;
            endZ = startZ;
            startY = -0.5f * Width;
            endY = startY + 0.19f;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX - 6.0f * height, startY, startZ, endX - 6.0f * height, endY, endZ, null);
            startY = endY;
            endY = 0.5f * Width;
            MarkInter(trans, pEle, startX, startY, startZ, endX, endY, endZ,
                      startX - 6.0f * height, startY, startZ, endX - 6.0f * height, endY, endZ, null);
            //
            // 预埋件标记
            if (TEleSteelParapetWall.m_pM2s[2] != null)
            {
                // The tag is added only when the embedded part at index 2 exists. It is placed 4
                // gaps right of the second lift point and 4 gaps off the centreline, at
                // mid-height, and 800 is passed unchanged to AddATag.
                float tagX = 0.5f * Jcheight - liftOffset + 4.0f * height;
                float tagY = Rh + 4.0f * height;
                float tagZ = Rv;
                AddATag(trans, ConstructionPlanView, TEleSteelParapetWall.m_pM2s[2], tagX, tagY, tagZ, 800);
            }

            // Clearing the canvas view keeps later drawing from reaching this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            //
        }
    }
}
