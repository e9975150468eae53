/*
 * Builds Revit drawing sheets and views for precast parapet wall family instances. The slab method
 * rebuilds one sheet: it deletes any sheet with the same number, creates a new one and places
 * named section views, a 3D view and two schedules at fixed fractions of a sheet offset. The
 * corner-branch method checks that the instance is unrotated and copies the command data and UI
 * document into TGsGlobal.WStates. It then sets default text and dimension types, creates a 3D
 * view and calls the view, schedule and sheet builders in a fixed order. The two elevation methods
 * each build a section box from the instance transform and the wall size, then draw marks and tags
 * on the resulting view. While they draw, the shared CanvasWin.m_pView holds that view.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 生成非保温式女儿墙压顶模板图图纸
        /// </summary>
        /// <param name="pEle">Element</param>
        public void FormPreParapetWallJGTemplateForSlab(Element pEle)
        {
            // Continues only when the element's runtime type is exactly FamilyInstance; anything
            // else returns before the document is touched.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance famImp = (FamilyInstance)pEle;
            float W = 0.0f; float H = 0.0f, L = 0.0f;
            // GetPreParapetWallSize fills L, H and W through ref; if it reports failure, the
            // method exits before any sheet is deleted or created.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(famImp, ref L, ref H, ref W))
            {
                return;
            }
            string str = "";//装配图名，图号名称+图名
            // This is the sheet title only; the sheet number is built separately from the family
            // type name and is what identifies an existing copy.
            str = "非保温式女儿墙压顶模板图(直板)";
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewSheet));
            IList<Element> elems = collector.ToElements();
            // Every sheet whose number matches is deleted, not just the first, so duplicates left
            // by earlier runs are cleared too.
            foreach (Element e in elems)//删除的是伴生的视图，而不是图元
            {
                ViewSheet sht = e as ViewSheet;
                // An existing sheet counts as this drawing when its number ("1." plus the type
                // name) matches, whatever its title. Matching sheets are deleted so each run
                // rebuilds the sheet.
                if (sht.SheetNumber.Equals("1." + famImp.Symbol.Name))
                {
                    // Before the sheet can be deleted, the active view has to be moved off it,
                    // which is why this branch switches to a plan view first.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == sht.Id)//当前视图还是待删除的视图
                    {
                        FilteredElementCollector FileterCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        FileterCollector.OfClass(typeof(ViewPlan));
                        foreach (Element ele in FileterCollector.ToElements())
                        {
                            // Picks the first plan view that is not a view template; if there is
                            // none, the active view stays on the sheet that is about to be
                            // deleted.
                            ViewPlan pEleplan = ele as ViewPlan;
                            if (!pEleplan.IsTemplate && sht.Id != pEleplan.Id)//要有非视图模板的平面图
                            {
                                // The running transaction's name is saved so the same name can be
                                // reused when it is restarted after the view switch.
                                string pTranName = TGsGlobal.States.m_ptransAction.GetName();
                                // Revit does not allow UIDocument.ActiveView to be set while a
                                // transaction is open, so the shared transaction is committed here
                                // and restarted right after the switch.
                                TGsGlobal.States.m_ptransAction.Commit();//解决报警提示：恼人的创建总是，要先提交上次事务，再改变活动文档
                                m_activeUIDocument.ActiveView = pEleplan;
                                TGsGlobal.States.Start(pTranName, false);
                                break;
                            }
                        }
                    }
                    // Deleting the sheet also removes its viewports, which frees the section views
                    // so that Viewport.Create can place them on the new sheet below.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(sht.Id);
                }
            }
            // Passing ElementId.InvalidElementId creates the sheet with no title block.
            ViewSheet sheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);  // Create a new Sheet view //sheet number and name
            sheet.SheetNumber = "1." + famImp.Symbol.Name;
            sheet.Name = str;

            // Takes half of the outline's width and height; every viewport and schedule below is
            // placed relative to this point.
            UV CenterPoint = new UV((sheet.Outline.Max.U - sheet.Outline.Min.U) / 2,
                                       (sheet.Outline.Max.V - sheet.Outline.Min.V) / 2);//图纸中的布置方向一定是：水平为Ｕ轴方向，铅垂为Ｖ轴方向
            float fUserDeltX = 0.5f, fUserDeltY = 0.4f;
            double deltPlanX = 0, deltPlanY = 0;
            // Converts the 0.5 and 0.4 user offsets into sheet units through UserToDevice; the
            // placements below use fractions of deltPlanX and deltPlanY. For example, a view at U
            // - 0.25 * deltPlanX sits a quarter of the X offset left of CenterPoint.U.
            UserToDevice(fUserDeltX, fUserDeltY, ref deltPlanX, ref deltPlanY);
            XYZ Origin = new XYZ(0, 0, 0);//图元中心为坐标原点
            Transform m_rFmInsTranform = famImp.GetTransform();
            if (m_rFmInsTranform != null)
            {
                Origin = m_rFmInsTranform.OfPoint(Origin);
            }
            // One collection of section views is reused for the seven name lookups that follow;
            // each lookup places only the first view whose name matches exactly, and places
            // nothing if no view has that name.
            FilteredElementCollector c = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            c.OfClass(typeof(ViewSection));
            elems = c.ToElements();

            // The front elevation, bottom view and plan share the column at U - 0.25 * deltPlanX,
            // with the bottom view 0.11 * deltPlanY below the centre and the plan 0.11 * deltPlanY
            // above it.
            str = "正立面图";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    // Viewport.Create throws if the view is already placed on another sheet, so a
                    // view left on any sheet other than the ones deleted above makes this call
                    // fail.
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                     new XYZ(CenterPoint.U - 0.25 * deltPlanX, CenterPoint.V,
                                                             0));
                    // Each viewport's label is switched to the type named here; views placed with
                    // this type show both name and scale.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    ViewSection viewSect = e as ViewSection;
                    // After the front elevation is placed, its section view is passed to
                    // HideSectionInView with "配筋图"; the reinforcement view further down makes the
                    // matching call with "面图".
                    HideSectionInView("配筋图", viewSect);
                    break;
                }
            }

            str = "底面图";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U - 0.25 * deltPlanX, CenterPoint.V - 0.110 * deltPlanY,
                                                            0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            str = "平面图";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U - 0.25 * deltPlanX, CenterPoint.V + 0.110 * deltPlanY,
                                                            0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            // The right elevation sits at CenterPoint.U and the left elevation at U - 0.5 *
            // deltPlanX, so along the middle row the left elevation, front elevation and right
            // elevation are spaced a quarter of deltPlanX apart.
            str = "右侧立面图";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U + 0.0 * deltPlanX, CenterPoint.V,
                                                            0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            str = "左侧立面图";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U - 0.5 * deltPlanX, CenterPoint.V,
                                                            0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            // The views named "2" and "1" are matched by these exact strings; "2" goes above the
            // right elevation and "1" goes in the right-hand column at the centre height.
            str = "2";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U + 0.0 * deltPlanX, CenterPoint.V + 0.110 * deltPlanY,
                                                            0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            str = "配筋图";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    // The reinforcement view takes the right-hand column at U + 0.25 * deltPlanX,
                    // level with the plan and the "2" view.
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U + 0.25 * deltPlanX, CenterPoint.V + 0.110 * deltPlanY,
                                                            0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    ViewSection viewSect = e as ViewSection;
                    HideSectionInView("面图", viewSect);
                    break;
                }
            }
            str = "1";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U + 0.25 * deltPlanX, CenterPoint.V + 0.0 * deltPlanY,
                                                            0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            // A fresh collector is needed for 3D views; the name searched for starts with the
            // family type name, so each type looks for its own 3D reinforcement view.
            c = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            c.OfClass(typeof(View3D));
            elems = c.ToElements();
            str = famImp.Symbol.Name + "三维配筋示意图";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    Viewport pPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sheet.Id, e.Id,
                                                    new XYZ(CenterPoint.U + 0.26 * deltPlanX, CenterPoint.V - 0.15 * deltPlanY,
                                                            0));
                    // This label type differs from the one used for the section viewports.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pPort, "GS-视图名称");
                    break;
                }
            }
            // Schedules are placed with ScheduleSheetInstance.Create rather than Viewport.Create;
            // both go on the row 0.20 * deltPlanY below the centre, one in the left column and one
            // at CenterPoint.U.
            c = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            c.OfClass(typeof(ViewSchedule));
            elems = c.ToElements();
            str = "预埋配件明细表";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    ScheduleSheetInstance Instance = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                                                             sheet.Id, e.Id,
                                                                             new XYZ(CenterPoint.U - 0.25 * deltPlanX,
                                                                                     CenterPoint.V - 0.20 * deltPlanY, 0));
                    break;
                }
            }
            str = "预制女儿墙压顶钢筋表";
            foreach (Element e in elems)
            {
                if (e.Name.Equals(str))
                {
                    ScheduleSheetInstance Instance = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                                                                             sheet.Id, e.Id,
                                                                             new XYZ(CenterPoint.U - 0.0 * deltPlanX,
                                                                                     CenterPoint.V - 0.20 * deltPlanY, 0));
                    break;
                }
            }
        }

        /// <summary>
        /// 绘制非保温式女儿墙墙身加工图-拐角支路
        /// </summary>
        /// <param name="pEle">Element</param>
        public void PreParapetWallWorkDrawForCornerBranch(Element pEle)
        {
            // As in the slab method, only an exact FamilyInstance continues.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance famImp = (FamilyInstance)pEle;
            Transform m_rFmInsTranform = famImp.GetTransform();//在这里读取的外部参数值为FamilyType的参数值
            // A tolerance of 0.001 on BasisX.X and BasisY.Y accepts only an instance whose X and Y
            // axes match the global ones, so any rotation in plan shows the message and stops
            // before anything is drawn.
            if (Math.Abs(m_rFmInsTranform.BasisX.X - 1.0) > 0.001 || Math.Abs(m_rFmInsTranform.BasisY.Y - 1.0) > 0.001)
            {
                System.Windows.Forms.MessageBox.Show("提示：预制女儿墙墙身竖放不旋转才能自动画加工图！");
                return;
            }


            // The WStates group gets the same command data and UI document as States before any
            // drawing starts, because later steps reach the document through both.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            // A new canvas window is made on every run, so font, scale and dimension settings from
            // earlier runs do not carry over.
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            float baseFontWord = 2.5f / 1000;
            // The text type for a height of 2.5/1000 becomes the document default, so text notes
            // created by the drawing calls below use it.
            TextNoteType originalStyle = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(baseFontWord);//文线字高2.5mm，对应绘图比例为1：20
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, originalStyle.Id);//创建文字 modified 2017-06-06
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;

            // Worked value: 2.5/1000 * 1000 * 20 + 0.001 = 50.001, cast to short gives 50, so the
            // style name is "GS-50".
            string dimstyleName = string.Format("GS-{0}", (short)(baseFontWord * 1000.0f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            // The short cast truncates: 2.5 + 0.001 becomes 2, so fontLen is 2, not 2.5.
            double fontLen = (short)(baseFontWord * 1000.0f + 0.001);
            Autodesk.Revit.DB.ElementType elem = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(dimstyleName,
                                       0.8, 4,
                                       1, 4.0, 1.0, "Revit",
                                       fontLen,
                                       new Color(0, 0, 0), 1.0);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = elem;//有时该句的执行时机会影响最后生成的文字线宽！！！
            // The dimension type is made the default for linear dimensions before any view is
            // drawn, so dimensions created later pick it up.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, elem.Id);//创建文字 modified
            string str = "";
            str = famImp.Symbol.Name + "女儿墙墙身三维真实图";
            // The 3D view name starts with the type name; it is set to scale 20, fine detail and
            // rendered display before the rebar display settings are applied.
            View3D view3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, str);
            view3D.Scale = 20;
            view3D.DetailLevel = ViewDetailLevel.Fine;
            view3D.DisplayStyle = DisplayStyle.Rendering;
            SetSteelShowIn3DView(pEle, view3D, true, true);
            // The views are built in this order: the front and back elevations, the top, bottom,
            // right and left views, then the 3D sketch. The embedded-parts schedule follows them.
            TGsGlobal.States.GraphGroup.DrawParapetWallTemplateForCornerBranch(pEle);//绘制墙身拐角处支路墙身正面加工图
            TGsGlobal.States.GraphGroup.DrawParapetWallTemplateForCornerBranchBack(pEle);//绘制墙身拐角处支路墙身背面加工图
            TGsGlobal.States.GraphGroup.DrawParapetWallUpViewForCornerBranch(pEle);//绘制非保温式预制女儿墙墙身顶面视图-拐角支路
            TGsGlobal.States.GraphGroup.DrawParapetWallDownViewForCornerBranch(pEle);//绘制非保温式预制女儿墙墙身底面视图-拐角支路
            TGsGlobal.States.GraphGroup.DrawParapetWallRightViewForCornerBranch(pEle);//绘制非保温式预制女儿墙墙身拐角右侧立面图-拐角支路
            TGsGlobal.States.GraphGroup.DrawParapetWallLeftViewForCornerBranch(pEle);//绘制非保温式预制女儿墙墙身拐角左侧立面图-拐角支路
            TGsGlobal.States.GraphGroup.Draw3DPreMember(pEle, "三维示意图");//绘制预制女儿墙墙身三维示意图-拐角支路
            //绘制预埋件明细表
            str = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, str);

            //加工图整体绘制流程（以墙身为例）
            //1.钢筋+墙身（除立面筋），墙身标注
            TGsGlobal.States.GraphGroup.DrawParapetWallSteelWorkDrawForCornerBranch(pEle);//绘制非保温式预制女儿墙墙身钢筋加工图-拐角支路
            // The second stage draws rebar drawings, the 1-1 view and the 2-2 and 3-3 sections,
            // then the 3D reinforcement sketch and the wall rebar schedule.
            TGsGlobal.States.GraphGroup.DrawParapetWall11ViewForCornerBranch(pEle);//绘制墙身1-1视图
            TGsGlobal.States.GraphGroup.DrawParapetWall22SectForCornerBranch(pEle);//绘制非保温式预制女儿墙墙身2-2剖面图（带配筋）-拐角支路
            TGsGlobal.States.GraphGroup.DrawParapetWall33SectForCornerBranch(pEle);//绘制非保温式预制女儿墙墙身3-3剖面图-拐角支路
            TGsGlobal.States.GraphGroup.Draw3DPreMemberSteel(pEle, "三维配筋示意图");//绘制预制女儿墙墙身三维配筋示意图-拐角支路

            //绘制钢筋附表
            str = "预制女儿墙墙身钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, str);

            //2.墙身转角模板图+配筋图
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            // The template sheet and the reinforcement sheet come last, after the views and
            // schedules they may place have been created, and after ChangeMemberWorkDrawTagType
            // has run.
            TGsGlobal.States.GraphGroup.FormPreParapetWallJGTemplateForBranch(pEle);//墙身转角模板图绘制
            TGsGlobal.States.GraphGroup.FormPreParapetWallJGSteelForBranch(pEle);//墙身转角配筋图绘制
        }

        /// <summary>
        /// 绘制非保温式预制女儿墙墙身正立面视图-拐角支路
        /// </summary>
        /// <param name="pEle">Element</param>
        public void DrawParapetWallTemplateForCornerBranch(Element pEle)
        {
            // An element that is not exactly a FamilyInstance, or whose size cannot be read,
            // returns without creating a view.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance famImp = (FamilyInstance)pEle;
            float fW = 0.0f; float H = 0.0f, L = 0.0f;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(famImp, ref L, ref H, ref fW))
            {
                return;
            }
            string str = "";
            // Proportion 20 is set again here, because fAddDeltDev below is derived from it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            str = "正立面图";
            //剖面图方位及范围由参数决定，因为范围如果按子项的逻辑坐标确定，模型空间上的一些标注（包括且不限于：文字标注、筋长标注）会显示不全，让人很难受。
            BoundingBoxXYZ BoundBox = new BoundingBoxXYZ();
            //设定剖面视图的范围，也可以取消与构件的关联关系，形成完全独立的图纸效果，而用于加工！所以该范围的设定比较重要！
            Transform m_rFmInsTranform = famImp.GetTransform();
            // The box's local X runs opposite to the instance X, its Y is the instance Z (up) and
            // its Z is the instance Y. (-X) × Z = Y, so the frame stays right-handed.
            Transform Ps = Transform.Identity;
            Ps.BasisX = new XYZ(-m_rFmInsTranform.BasisX.X, -m_rFmInsTranform.BasisX.Y, -m_rFmInsTranform.BasisX.Z);

            Ps.BasisY = new XYZ(m_rFmInsTranform.BasisZ.X, m_rFmInsTranform.BasisZ.Y, m_rFmInsTranform.BasisZ.Z);
            Ps.BasisZ = new XYZ(m_rFmInsTranform.BasisY.X, m_rFmInsTranform.BasisY.Y, m_rFmInsTranform.BasisY.Z);

            // The box origin is the point at half the wall height on the instance axis, converted
            // and then mapped through the instance transform, so the box is centred at mid-height.
            float oriL = 0.0f; float oriH = 0.5f * H;
            double oriModelX = 0, oriModelY = 0, oriModelZ = 0;
            UserToDevice(oriH, ref oriModelZ);
            XYZ pntoglobal = new XYZ(oriModelX, oriModelY, oriModelZ);//把用户坐标系下的点变换到设备坐标系下，形成rectange的transform的原点Origin！
            if (m_rFmInsTranform != null)
            {
                pntoglobal = m_rFmInsTranform.OfPoint(pntoglobal);
            }
            Ps.Origin = pntoglobal;
            BoundBox.Transform = Ps;


            // With proportion 20 this is 0.02, the unit used for every margin and mark offset in
            // this view.
            float fAddDeltDev = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;//几个毫米，1mm宽，考虑了提高视图框的效果
            // fHMdev adds 0.29 to the box's depth half-extent. With fAddDeltDev = 0.02 that
            // half-extent is 0.1 + 0.29 + 0.1 = 0.49.
            float fHMdev = 0.145f * 2;//由于墙身在标注方向上增加了300长的示意部件，所以这里要在此基础上重新计算整体图的下表面和上表面之差；
            //该变量主要用于在某些视图的号内增大图的水平宽度，以便包含水平的示意型的相关加工标注
            UserToDevice(0.5f * fW + 5.0f * fAddDeltDev, 0.1f + fHMdev + 5.0f * fAddDeltDev, ref oriModelX, ref oriModelZ);//几个毫米，1mm宽，考虑了提高视图框的效果
            // The local-Y half-extent (the vertical direction, given the axes above) is 0.5 * H +
            // 7 * 0.02, which is 0.5 * H + 0.14. The X half-extent is 0.5 * fW + 0.1.
            UserToDevice(0.5f * H + 7.0f * fAddDeltDev, ref oriModelY);//几个毫米，1mm宽，考虑了提高视图框的效果
            // Min and Max are symmetric about the origin in the box's own frame, so the box spans
            // twice each half-extent.
            BoundBox.Min = new XYZ(-oriModelX, -oriModelY, -oriModelZ);
            BoundBox.Max = new XYZ(oriModelX, oriModelY, oriModelZ);
            // The view name here is fixed while str supplies the view's second name; the view
            // description is set to the same text below when that parameter exists.
            View famView = TGsGlobal.States.GraphGroup.FormPartElevationView("非保温式预制女儿墙墙身-有拐角剖面图", str, BoundBox, true);

            // CanvasWin.m_pView is set to this view before the marks are drawn and cleared to null
            // at the end, so it is non-null only while this view is drawn.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = famView;
            // HLR is Revit's hidden-line display style.
            famView.DisplayStyle = DisplayStyle.HLR;
            Parameter pS = famView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pS != null)
            {
                pS.Set("正立面图");
            }
            // Rebar display for this view is set before the marks, with the third argument false;
            // the back view uses the same call.
            SetSteelShowInView(pEle, famView, false);

            //WALL上添加断面符号
            float ax, ay, az, bx, by, bz, cx, cy, cz, dx, dy, dz;
            //绘制墙身剖面符号1-1
            ax = 0.5f * fW + fAddDeltDev;
            // Mark 1-1 runs vertically from z = 0 to H just past the right edge, at x = 0.5 * fW +
            // 0.02. Its paired points are 6 * 0.02 = 0.12 further out, at the same heights.
            ay = oriL;
            az = 0.0f;

            bx = ax;
            by = oriL;
            bz = H;

            cx = ax + 6.0f * fAddDeltDev;
            cy = oriL;
            cz = 0.0f;

            dx = cx;
            dy = oriL;
            dz = H;

            // MarkInter receives the instance transform and the four points in the wall's own
            // coordinates, in the order a, b, c, d.
            MarkInter(m_rFmInsTranform, pEle, ax, ay, az, bx, by, bz, cx, cy, cz, dx, dy, dz);

            //绘制墙身剖面符号2-2
            ax = -0.5f * fW;
            // Mark 2-2 runs horizontally across the full width, from -0.5 * fW to 0.5 * fW, at z =
            // -0.02. Its paired points sit 0.12 lower, at z = -0.14.
            ay = oriL;
            az = -1 * fAddDeltDev;

            bx = 0.5f * fW;
            by = oriL;
            bz = az;

            cx = ax;
            cy = oriL;
            cz = az - 6.0f * fAddDeltDev;

            dx = bx;
            dy = oriL;
            dz = az - 6.0f * fAddDeltDev;

            MarkInter(m_rFmInsTranform, pEle, ax, ay, az, bx, by, bz, cx, cy, cz, dx, dy, dz);

            // Clearing the shared view reference stops later calls from drawing into this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// 绘制非保温式预制女儿墙墙身背立面视图-拐角支路
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawParapetWallTemplateForCornerBranchBack(Element pEle)
        {
            // The same guard and size read as the front view; failure leaves no view behind.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance famImp = (FamilyInstance)pEle;
            float fW = 0.0f; float H = 0.0f, L = 0.0f;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(famImp, ref L, ref H, ref fW))
            {
                return;
            }
            string str = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            str = "背立面图";
            //剖面图方位及范围由参数决定，因为范围如果按子项的逻辑坐标确定，模型空间上的一些标注（包括且不限于：文字标注、筋长标注）会显示不全，让人很难受。
            BoundingBoxXYZ BoundBox = new BoundingBoxXYZ();
            //设定剖面视图的范围，也可以取消与构件的关联关系，形成完全独立的图纸效果，而用于加工！所以该范围的设定比较重要！
            Transform m_rFmInsTranform = famImp.GetTransform();
            // The back view keeps the instance X and reverses the instance Y as its Z. X × Z = -Y,
            // so this frame is also right-handed and faces the opposite side from the front view.
            Transform Ps = Transform.Identity;
            Ps.BasisX = new XYZ(m_rFmInsTranform.BasisX.X, m_rFmInsTranform.BasisX.Y, m_rFmInsTranform.BasisX.Z);

            Ps.BasisY = new XYZ(m_rFmInsTranform.BasisZ.X, m_rFmInsTranform.BasisZ.Y, m_rFmInsTranform.BasisZ.Z);
            Ps.BasisZ = new XYZ(-m_rFmInsTranform.BasisY.X, -m_rFmInsTranform.BasisY.Y, -m_rFmInsTranform.BasisY.Z);

            float oriL = 0.0f; float oriH = 0.5f * H;
            double oriModelX = 0, oriModelY = 0, oriModelZ = 0;
            UserToDevice(oriH, ref oriModelZ);
            XYZ pntoglobal = new XYZ(oriModelX, oriModelY, oriModelZ);//把用户坐标系下的点变换到设备坐标系下，形成rectange的transform的原点Origin！
            if (m_rFmInsTranform != null)
            {
                pntoglobal = m_rFmInsTranform.OfPoint(pntoglobal);
            }
            Ps.Origin = pntoglobal;
            BoundBox.Transform = Ps;

            float fAddDeltDev = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;//几个毫米，1mm宽，考虑了提高视图框的效果
            // The extents here use L for the depth, 0.5 * L + 0.1. The vertical half-extent is 0.5
            // * H + 0.14 + 0.1, which makes it 0.1 taller than the front view's.
            UserToDevice(0.5f * fW + 5.0f * fAddDeltDev, 0.5f * L + 5.0f * fAddDeltDev, ref oriModelX, ref oriModelZ);//几个毫米，1mm宽，考虑了提高视图框的效果
            UserToDevice(0.5f * H + 0.140f + 5.0f * fAddDeltDev, ref oriModelY);//几个毫米，1mm宽，考虑了提高视图框的效果
            BoundBox.Min = new XYZ(-oriModelX, -oriModelY, -oriModelZ);
            BoundBox.Max = new XYZ(oriModelX, oriModelY, oriModelZ);
            View famView = TGsGlobal.States.GraphGroup.FormPartElevationView("非保温式预制女儿墙墙身-有拐角剖面图", str, BoundBox, true);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = famView;
            famView.DisplayStyle = DisplayStyle.HLR;
            Parameter pS = famView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pS != null)
            {
                pS.Set("背立面图");
            }

            SetSteelShowInView(pEle, famView, false);

            //绘制文字信息
            float modelX1, modelY1, modelZ1;//为便于区分标注局部坐标系中，下面符号后面带个数字1为原创构件线段，带2的为标注线段。
            float modelX2, modelY2, modelZ2;
            // Rounds fW / 5 to the nearest multiple of 0.05. For fW = 2.0: 2.0 / 5 * 1000 / 50 =
            // 8, 8 + 0.5 truncates to 8, and 8 * 50 * 0.001 = 0.4, so scalH is 0.4 and scalM is
            // 0.1.
            float scalH = (int)(((float)fW / 5.0f * 1000.0f / 50.0f) + 0.5f) * 50 * 0.001f;
            float scalM = scalH - 0.3f;
            // For fW = 2.0 the vertical chain sits at x = 1.0 - 0.4 - 0.12 - 0.02 = 0.46, and its
            // paired points at 0.46 - 0.12 = 0.34.
            modelX1 = 0.5f * fW - scalH - 0.12f - fAddDeltDev;
            modelY1 = oriL;
            modelZ1 = 0;
            modelX2 = modelX1; modelY2 = modelY1;

            modelZ2 = 0.0f;
            // At 0.9 or taller the height is split at 0.30, 0.45, 0.51 and H - 0.30. For H = 1.2
            // the segments are 0-0.30, 0.30-0.45, 0.45-0.51, 0.51-0.90 and 0.90-1.2; each segment
            // starts where the previous one ended.
            if (H >= 0.9f)
            {
                modelZ2 = 0.30f;
                MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                     modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
                modelZ1 = modelZ2;
                modelZ2 = 0.45f;
                MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                       modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
                modelZ1 = modelZ2;
                modelZ2 += 0.060f;
                MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                       modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
                modelZ1 = modelZ2;
                modelZ2 = H - 0.30f;
                MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                               modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
                modelZ1 = modelZ2;
                modelZ2 = H;
                MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
            }
            else
            {
                // Below 0.9 there are only two segments, split at 0.5 * H + 0.01. For H = 0.6
                // these are 0-0.31 and 0.31-0.6.
                modelZ2 = 0.5f * H + 0.010f;
                MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                       modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
                modelZ1 = modelZ2;
                modelZ2 = H;
                MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                               modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
            }

            // This short vertical mark, from z = 0 to 0.2, uses fixed x values that do not depend
            // on the wall size; modelY1 still holds oriL from above.
            modelX1 = 0.635f - fAddDeltDev; modelX2 = modelX1;
            modelZ1 = 0.0f;
            modelZ2 = 0.2f;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                    modelX1 - 6.0f * fAddDeltDev, modelY1, modelZ1, modelX2 - 6.0f * fAddDeltDev, modelY2, modelZ2);
            //原来水平标注的坐标系方向，在竖放不转角的情况下，是绝对全局坐标系的Y轴方向！这时注意坐标系转换！
            modelY1 = oriL;
            // The top chain sits at z = H + 0.16, with paired points 0.12 higher. For fW = 2.0 it
            // steps -1.0, -0.9, -0.78, 0.48, 0.6, 1.0, so the segments add up to the full width
            // fW.
            modelZ1 = H + 0.14f + fAddDeltDev;
            modelY2 = modelY1;
            modelZ2 = modelZ1;
            modelX1 = -0.5f * fW;
            modelX2 = modelX1 + scalM;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 + 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 + 6.0f * fAddDeltDev);
            modelX1 = modelX2;
            modelX2 = modelX1 + 0.12f;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 + 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 + 6.0f * fAddDeltDev);
            modelX1 = modelX2;
            modelX2 = 0.5f * fW - scalH - 0.12f;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 + 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 + 6.0f * fAddDeltDev);

            modelX1 = modelX2;
            modelX2 = 0.5f * fW - scalH;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 + 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 + 6.0f * fAddDeltDev);

            modelX1 = modelX2;
            modelX2 = 0.5f * fW;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 + 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 + 6.0f * fAddDeltDev);
            modelY1 = oriL;
            // The bottom chain sits at z = -0.02, with paired points 0.12 lower. For fW = 2.0 it
            // steps -1.0, -0.94, -0.865, 0.635, 0.71, 1.0; the middle points are fixed and do not
            // scale with fW.
            modelZ1 = 0.0f - 1 * fAddDeltDev; modelZ2 = modelZ1;
            modelX1 = -0.5f * fW;
            modelX2 = modelX1 + 0.06f;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 - 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 - 6.0f * fAddDeltDev);
            modelX1 = modelX2;
            modelX2 = -0.865f;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 - 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 - 6.0f * fAddDeltDev);
            modelX1 = modelX2;
            modelX2 = 0.635f;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 - 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 - 6.0f * fAddDeltDev);
            modelX1 = modelX2;
            modelX2 = 0.5f * fW - 0.29f;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 - 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 - 6.0f * fAddDeltDev);
            modelX1 = modelX2;
            modelX2 = 0.5f * fW;
            MarkInter(m_rFmInsTranform, pEle, modelX1, modelY1, modelZ1, modelX2, modelY2, modelZ2,
                                                                 modelX1, modelY1, modelZ1 - 6.0f * fAddDeltDev, modelX2, modelY2, modelZ2 - 6.0f * fAddDeltDev);

            //序号标注
            if (TEleSteelParapetWall.m_pM2s[5] != null)
            {
                // A tag is added only when slot 5 of m_pM2s is filled. It goes 0.08 right of the
                // end of the second top segment and 0.08 above H - 0.30; the slot-0 m_pTTs tag
                // below is placed the same way.
                modelX1 = -0.5f * fW + scalM + 0.12f + 4 * fAddDeltDev; modelY1 = oriL;
                modelZ1 = H - 0.30f + 4 * fAddDeltDev;
                AddATag(m_rFmInsTranform, famView, TEleSteelParapetWall.m_pM2s[5], modelX1, modelY1, modelZ1, 800);
            }

            //添加示意图-拐角支路序号标注
            if (TEleSteelParapetWall.m_pTTs[0] != null)
            {
                // The m_pTTs[0] tag sits 0.08 right of -0.865 and 0.08 above the 0.2 top of the
                // short vertical mark.
                modelX1 = -0.865f + 4 * fAddDeltDev; modelY1 = oriL;
                modelZ1 = 0.2f + 4 * fAddDeltDev;
                AddATag(m_rFmInsTranform, famView, TEleSteelParapetWall.m_pTTs[0], modelX1, modelY1, modelZ1, 800);
            }

            // The shared view reference is cleared here too, matching the front view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
