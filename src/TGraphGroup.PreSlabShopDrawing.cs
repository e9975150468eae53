/*
 * Builds the drawing set for one precast slab panel, given as a FamilyInstance: a sheet, a 3D
 * view, a reinforcement plan and a truss elevation section. Draw3DPreSlab, DrawSlabSteel and
 * DrawSteelTrussElevation each create a view under a fixed name. FormPreSlabJGWorkDraw then looks
 * views up by those names and places them on a new sheet, so it must run after them or the missing
 * views are skipped without notice. DrawSlabSteel and DrawSteelTrussElevation share canvas state:
 * they set CanvasWin.proportion and hold the new view in CanvasWin.m_pView while they mark bars,
 * then clear it.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 绘图组
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 绘制预制底板加工图
        /// </summary>
        /// <param name="pEle">构建元素</param>
        public void FormPreSlabJGWorkDraw(Element pEle)
        {
            // The check compares exact types, so other elements and subclasses of FamilyInstance
            // return without any change.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            var fi = (FamilyInstance)pEle;
            float temp = 0;
            float preWide = temp, preMid = temp, preLen = temp, preH = temp;
            // GetPreSlabSize fills the four panel sizes by reference; if it reports failure, no
            // sheet is deleted or created.
            if(!TGsGlobal.States.GraphGroup.GetPreSlabSize(fi, ref preWide,
                ref preMid,
                ref preLen,
                ref preH))
            {
                return;
            }

            string name = "";
            name = "叠合底板加工图";
            FilteredElementCollector cl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl.OfClass(typeof(ViewSheet));
            IList<Element> elements = cl.ToElements();
            foreach (var element in elements)
            {
                ViewSheet vs = (element as ViewSheet);
                string no = vs.SheetNumber;
                // A sheet is rebuilt when its number equals the panel's type name, whatever its
                // name. Every matching sheet is deleted, so duplicates are removed too.
                if (no.Equals(fi.Symbol.Name))
                {
                    // A matching sheet that is the active view is handled first. The open
                    // transaction's name is saved, the transaction is committed, the first
                    // non-template plan other than the sheet is made active, and a transaction is
                    // restarted under the same name. The view switch therefore happens between two
                    // transactions, and the edits that follow still run inside one.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == vs.Id)
                    {
                        FilteredElementCollector clView = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        clView.OfClass(typeof(ViewPlan));
                        var elementViews = clView.ToElements();
                        foreach (var elementView in elementViews)
                        {
                            ViewPlan view = elementView as ViewPlan;
                            if (!view.IsTemplate && vs.Id != view.Id)
                            {
                                var tName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = view;
                                TGsGlobal.States.Start(tName, false);
                                break;
                            }
                        }
                    }

                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(vs.Id);
                }
            }

            // Passing ElementId.InvalidElementId creates the sheet without a title block.
            var item = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                ElementId.InvalidElementId);
            item.SheetNumber = fi.Symbol.Name;  //图号
            item.Name = name;
            // pUV holds half the outline's width and half its height. For example, an outline
            // whose U runs from 0 to 2.0 gives U = 1.0. Every viewport and schedule below is
            // positioned as an offset from this anchor.
            var pUV = new UV((item.Outline.Max.U - item.Outline.Min.U) / 2.0, (item.Outline.Max.V - item.Outline.Min.V) / 2.0);
            float preWideF = 0.5f, preMidF = 0.4f;   //初始纵向长度与中心位置偏移大小
            double preWideX = 0.0, preMidY = 0.0;
            // UserToDevice converts the fractions 0.5 and 0.4 into preWideX and preMidY. Positions
            // below are built from multiples of these, such as ±0.25 for the left/right and
            // upper/lower quarters.
            UserToDevice(preWideF, preMidF, ref preWideX, ref preMidY);
            var temp1 = new XYZ(0, 0, 0);
            var trans = fi.GetTransform();
            if (null != trans)
            {
                temp1 = trans.OfPoint(temp1);
            }

            //绘制预制板组装图
            FilteredElementCollector cl3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Each loop below places only the first view whose name matches exactly and then
            // stops; if no view matches, nothing is placed for that slot.
            cl3.OfClass(typeof(ViewPlan));
            elements = cl3.ToElements();
            var  name1 = fi.Symbol.Name + "板模板图";
            foreach (var ele in elements)
            {
                if (ele.Name.Equals(name1))
                {
                    ViewPlan view = ele as ViewPlan;
                    //1）组合平面图
                    Viewport fp = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, ele.Id, new XYZ(pUV.U - 0.25 * preWideX, pUV.V + 0.25 * preMidY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref fp, "GS-视图名称+视图比例");
                    //隐藏钢筋桁架
                    HideSectionInView("钢筋桁架", view);

                    break;
                }
            }
            // The plan list is reused. The reinforcement plan sits in the same column as the
            // formwork plan, but at V − 0.25·preMidY instead of V + 0.25·preMidY.
            name1 = fi.Symbol.Name + "板配筋图";
            foreach (var ele in elements)
            {
                if (ele.Name.Equals(name1))
                {
                    //1）组合平面图
                    Viewport fp = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, ele.Id, new XYZ(pUV.U - 0.25 * preWideX, pUV.V - 0.25 * preMidY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,ref fp, "GS-视图名称+视图比例");

                    break;
                }
            }
            FilteredElementCollector cl2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl2.OfClass(typeof(ViewSection));
            // This list of section views serves the next four lookups: sections "1" and "2" and
            // the two truss views.
            elements = cl2.ToElements();
            name1 = "1";
            foreach (var ele in elements)
            {
                if (ele.Name.Equals(name1))
                {
                    //6）组合图剖面图1
                    Viewport sv1 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, ele.Id, new XYZ(pUV.U - 0.25 * preWideX, pUV.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref sv1, "GS-视图名称+视图比例");
                    break;
                }
            }
            name1 = "2";
            foreach (var ele in elements)
            {
                if (ele.Name.Equals(name1))
                {
                    //7）组合图剖面图2
                    Viewport sv2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, ele.Id, new XYZ(pUV.U, pUV.V, 0));
                    // Section "2" is rotated clockwise, and SetBoxCenter then moves it to the
                    // upper middle, replacing the point given to Viewport.Create.
                    sv2.Rotation = ViewportRotation.Clockwise;
                    sv2.SetBoxCenter(new XYZ(pUV.U, pUV.V + 0.25 * preMidY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref sv2, "GS-视图名称+视图比例");
                    break;
                }
            }
            name1 = "钢筋桁架剖面图";
            foreach (var ele in elements)
            {
                // The truss section and truss elevation use V = 0 rather than an offset from
                // pUV.V. They sit at U + 0.125·preWideX and U + 0.375·preWideX.
                if (ele.Name.Equals(name1))
                {
                    //8）桁架剖面图
                    Viewport tsv2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, ele.Id, new XYZ(pUV.U + 0.125 * preWideX, 0, 0));
                    // The truss views and the 3D view use the name-only label, while both plans
                    // and sections "1" and "2" show name plus scale.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref tsv2, "GS-视图名称");
                    break;
                }
            }
            name1 = "钢筋桁架立面图";
            foreach (var ele in elements)
            {
                if (ele.Name.Equals(name1))
                {
                    //9）桁架立面图
                    Viewport tsvk = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, ele.Id, new XYZ(pUV.U + 0.375 * preWideX, 0, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref tsvk, "GS-视图名称");
                    break;
                }
            }

            FilteredElementCollector cl4 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl4.OfClass(typeof(View3D));
            elements = cl4.ToElements();
            name1 = fi.Symbol.Name + "板三维示意图";
            foreach (var ele in elements)
            {
                if (ele.Name.Equals(name1))
                {
                    //10）视图投影
                    Viewport v3 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, ele.Id, new XYZ(pUV.U + 0.25 * preWideX, pUV.V + 0.25 * preMidY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref v3, "GS-视图名称");
                    break;
                }
            }
            FilteredElementCollector cl1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl1.OfClass(typeof(ViewSchedule));
            elements = cl1.ToElements();
            // The three schedules share U + 0.1·preWideX and stack downward. The first sits
            // preMidY/8 below the anchor, the next a further preMidY/14 down, the last a further
            // preMidY/10. With preMidY = 1.4 the offsets are 0.175, 0.275 and 0.415.
            name1 = "底板参数表";
            foreach (var schedule in elements)
            {
                if (schedule.Name.Equals(name1))
                {
                    //13）视图明细表-底板参数表
                    ScheduleSheetInstance svss = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, schedule.Id, new XYZ(pUV.U + 0.1 * preWideX, pUV.V - 0.5 * preMidY / 4.0, 0));
                    break;
                }
            }
            name1 = "底板配筋表";
            foreach (var schedule in elements)
            {
                if (schedule.Name.Equals(name1))
                {
                    //14）视图明细表-底板配筋表
                    ScheduleSheetInstance svpr = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, schedule.Id, new XYZ(pUV.U + 0.1 * preWideX, pUV.V - 0.5 * preMidY / 4.0 - 0.5 * preMidY / 7.0, 0));
                    break;
                }
            }
            name1 = "桁架配筋表";
            foreach (var schedule in elements)
            {
                if (schedule.Name.Equals(name1))
                {
                    //15）视图明细表-桁架配筋表
                    ScheduleSheetInstance svtk = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, item.Id, schedule.Id, new XYZ(pUV.U + 0.1 * preWideX, pUV.V - 0.5 * preMidY / 4.0 - 0.5 * preMidY / 7.0 - 0.5 * preMidY / 5.0, 0));
                    break;
                }
            }
        }
        /// <summary>
        /// 绘制叠合底板三维
        /// </summary>
        /// <param name="pEle">构建元素</param>
        public void Draw3DPreSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            var fi = (FamilyInstance)pEle;
            string name = "";
            // This name matches the View3D that FormPreSlabJGWorkDraw looks up for the sheet's
            // upper-right slot.
            name = fi.Symbol.Name + "板三维示意图";
            View3D pView = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, name);
            pView.Scale = 20;
            pView.DetailLevel = ViewDetailLevel.Fine;
            pView.DisplayStyle = DisplayStyle.FlatColors;
            SetSteelShowIn3DView(pEle, pView, true, true);
            var para = pView.get_Parameter(BuiltInParameter.REFERENCING_SHEET);
            // The sheet-reference parameter is written only when the view exposes it.
            if (null != para)
            {
                para.Set("板三维示意图");
            }
        }
        /// <summary>
        /// 绘制预制板钢筋绘制
        /// </summary>
        /// <param name="pEle">构建元素</param>
        public void DrawSlabSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            var fi = (FamilyInstance)pEle;
            float temp = 0f;
            float preWide = temp, preMid = temp, preLen = temp, preH = temp;
            if (!TGsGlobal.States.GraphGroup.GetPreSlabSize(fi, ref preWide,
                ref preMid,
                ref preLen,
                ref preH))
            {
                return;
            }
            var trans = fi.GetTransform();
            string name = "";
            // The canvas proportion is shared state; at 20, itemWide below becomes 0.02. It is the
            // offset unit that keeps marks and tags clear of the panel edges.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            name = fi.Symbol.Name + "板配筋图";
            // The element's offset from its level is converted to user units by DeviceToUser; it
            // stays 0 when the parameter is missing.
            var para = pEle.get_Parameter(BuiltInParameter.DATUM_OFFSET_PARAM);
            float offsetLevel = 0;
            if(null != para)
            {
                double temp2 = para.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref offsetLevel, temp2);
            }
            // The plan is named with the suffix that FormPreSlabJGWorkDraw searches for, so it
            // becomes the sheet's lower-left plan.
            var pView = TGsGlobal.States.GraphGroup.FormPartPMView("叠合底板平面图", name, pEle.LevelId, offsetLevel, 2f, 1.2f, -1f, false);
            pView.DetailLevel = ViewDetailLevel.Medium;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            // From here until the end of the method, the canvas holds this view; the MarkInter and
            // AddATag calls below run while it is set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            para = pView.get_Parameter(BuiltInParameter.REFERENCING_SHEET);
            if (null != para)
            {
                para.Set("板配筋图");
            }
            float LX = 0f;
            float x1 = LX, y2 = LX;
            float fx1 = LX, fx2 = LX, fy1 = LX, fy2 = LX;
            float tx1 = LX, tx2 = LX, ty1 = LX, ty2 = LX;
            float itemWide = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            int id = 0;
            TCell tCell = null, preCell = null;
            short style = 0;
            short diameter = 200;
            // TransDensity parses the span-direction rebar string. Only when it succeeds and
            // yields a cell of type 9 does SizeToStates run and Density.interval replace the
            // default 200. Despite its name, diameter holds this spacing in thousandths, which is
            // why it is always scaled by 0.001.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan,
                ref tCell, ref preCell, ref style))
            {
                if (null != tCell && tCell.GetCellType() == 9)
                {
                    tCell.SizeToStates();
                    diameter = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            // The same parse is applied to the width-direction string, giving the spacing used for
            // the y-direction bars further down.
            short diameterForWide = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide,
                ref tCell, ref preCell, ref style))
            {
                if (null != tCell && tCell.GetCellType() == 9)
                {
                    tCell.SizeToStates();
                    diameterForWide = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }

            float protect = 0.025f;
            // This computes the number of span bars across the width. Example: preWide 1.2,
            // m_fInterval 0.6, spacing 200. (1.15/0.6 − 0.001) truncates to 1; times
            // (int)(0.6/0.2) gives 3.
            id = (int)((preWide - 2 * protect) / TEleSteelSlab.m_fInterval - 0.001f);
            if (id < 1)
            {
                id = 1;
            }
            id = id * (int)(TEleSteelSlab.m_fInterval / (diameter * 0.001f) + 0.001f);
            // The width left beyond those spaces is filled with pairs, half on each side. In the
            // example, 0.5·(1.15 − 0.6)/0.2 truncates to 1, which adds 2 and gives 5 spaces.
            // Adding one gives 6 bars.
            id += 2 * (int)(0.5f * (preWide - 2 * protect - id * (diameter * 0.001f)) / (diameter * 0.001f) - 0.001f);
            id = id + 1;
            if(id < 1)
            {
                id = 1;
            }
            bool bExtend = false;
            // bExtend is true when the leftover width exceeds four cover widths. In the example,
            // 1.2 − 5·0.2 = 0.2 > 0.101, so edge pieces are drawn later instead of stretching the
            // end bars.
            if ((preWide - (id - 1) * diameter * 0.001f) > (4 * protect + 1 * 0.001f))
            {
                bExtend = true;
            }
            float cutLen = 0.0f;
            {
                // cutLen is half the leftover width after removing both covers: 0.5·(0.2 − 0.05) =
                // 0.075 in the example. It is applied only when bExtend is false.
                cutLen = 0.5f * (preWide - (id - 1) * diameter * 0.001f - 2 * protect);
            }
            for (int i = 0; i < id; ++i)
            {
                // Bars are centred on the panel's x origin. In the example, x runs from −0.5 to
                // 0.5 in steps of 0.2.
                x1 = -(id - 1) * diameter * 0.001f * 0.5f + diameter * 0.001f * i;
                if (!bExtend)
                {
                    // Without edge pieces, the first and last positions are pushed outward by
                    // cutLen, so the outer marks reach the cover line.
                    if (i == 0 && cutLen > (0.001f))
                    {
                        //第一根切割
                        x1 -= cutLen;
                    }
                    if(i == (id - 1) && cutLen > (0.001f))
                    {
                        //最后一根切割
                        x1 += cutLen;
                    }
                }
                // All span marks lie on one line, m_fRightLen plus 2·itemWide below the lower
                // edge.
                y2 = -0.5f * preMid - TEleSteelSlab.m_fRightLen;
                // The first position only seeds the chain and records its start in tx1/ty1. With a
                // single bar, tx2/ty2 equal that start.
                if(0 == i)
                {
                    fx1 = x1;
                    fy1 = y2 - 2 * itemWide;
                    tx1 = fx1;
                    ty1 = fy1;
                    tx2 = fx1;
                    ty2 = fy1;
                }
                else
                {
                    fx2 = x1;
                    fy2 = y2 - 2 * itemWide;
                    // Each later position is joined to the previous one, so id positions give id −
                    // 1 segments. The last position is stored in tx2/ty2.
                    MarkInter(trans, pEle, fx1, fy1, fx2, fy2, null);

                    fx1 = fx2;
                    fy1 = fy2;
                    if(i == (id - 1))
                    {
                        tx2 = fx2;
                        ty2 = fy2;
                    }
                }
            }
            // With edge pieces, the chain is extended from the cover line on each side to its
            // ends. tx1..tx2 then span the full width inside the covers.
            if (bExtend)
            {
                //绘制左右封边筋
                x1 = -preWide * 0.5f + protect;
                y2 = -0.5f * preMid - TEleSteelSlab.m_fRightLen;
                MarkInter(trans, pEle, x1, y2 - 2 * itemWide, tx1, ty1, null);    //顺
                MarkInter(trans, pEle, tx2, ty2, -x1, y2 - 2 * itemWide, null);   //逆
                tx1 = x1;
                ty1 = y2 - 2 * itemWide;
                tx2 = -x1;
                ty2 = y2 - 2 * itemWide;
            }
            /*****左右加强筋的绘制*****/
            MarkInter(trans, pEle, -0.5f * preWide, ty1, -0.5f * preWide + protect, ty1, null);
            // Each end first gets a cover-length piece at the panel edge. The extensions
            // m_fDownLen on the left and m_fUpLen on the right are drawn only when they exceed
            // 0.001.
            if(TEleSteelSlab.m_fDownLen > (0.001f))
            {
                MarkInter(trans, pEle, -0.5f * preWide - TEleSteelSlab.m_fDownLen, ty1, -0.5f * preWide, ty1, null);
            }
            MarkInter(trans, pEle, 0.5f * preWide - protect, ty2, 0.5f * preWide, ty2, null);
            if(TEleSteelSlab.m_fUpLen > (0.001f))
            {
                MarkInter(trans, pEle, 0.5f * preWide, ty2, 0.5f * preWide + TEleSteelSlab.m_fUpLen, ty2, null);
            }
            /*****标记钢筋*****/
            /*****x方向标记钢筋*****/
            if(null != TEleSteelSlab.m_pSteels[2])
            {
                // m_pSteels[2] and [1] are tagged in the first and second gaps of the chain,
                // 4·itemWide below the lower edge.
                var pSteel = TEleSteelSlab.m_pSteels[2];
                tx1 = -(id - 1) * diameter * 0.001f * 0.5f + 0.5f * diameter * 0.001f;
                ty1 = -0.5f * preMid - 4 * itemWide;
                AddATag(trans, pView, pSteel, tx1, ty1, 0f, 810);
            }
            if(null != TEleSteelSlab.m_pSteels[1])
            {
                var pSteel = TEleSteelSlab.m_pSteels[1];
                tx1 = -(id - 1) * diameter * 0.001f * 0.5f + 1.5f * diameter * 0.001f;
                ty1 = -0.5f * preMid - 4 * itemWide;
                AddATag(trans, pView, pSteel, tx1, ty1, 0f, 810);
            }
            if(null != TEleSteelSlab.m_pSteels[6])
            {
                var pSteel = TEleSteelSlab.m_pSteels[6];
                // The count is redone with m_fInterval alone, with at least 2 positions, to place
                // the tag for m_pSteels[6] above the upper edge.
                id = (int)((preWide - 2 * protect) / TEleSteelSlab.m_fInterval - 0.001f) + 1;
                if (id < 2)
                {
                    id = 2;
                }
                bool bTag = false;
                // When the half margin beyond the outer positions is under 0.14, the tag moves one
                // bar spacing further right. It is then shifted 0.14 right in every case.
                if ((0.5f * (preWide - (id - 1) * TEleSteelSlab.m_fInterval)) < (0.14f))
                {
                    bTag = true;
                }
                tx1 = -0.5f * (id - 1) * TEleSteelSlab.m_fInterval;
                if (bTag)
                {
                    tx1 += diameter * 0.001f;
                }
                tx1 += 0.14f;
                ty1 = 0.5f * preMid + 4 * itemWide;
                AddATag(trans, pView, pSteel, tx1, ty1, 0f, 810);
            }
            /*****y方向标记钢筋*****/
            float protect2 = 0.025f;
            // The width-direction count is computed the same way. Example: preMid 2.0 at spacing
            // 200 gives (1.95/0.2 − 0.001) truncated to 9, plus 1, so 10.
            id = (int)((preMid - 2 * protect2) / (diameterForWide * 0.001f) - 0.001f) + 1;
            if (id < (1))
            {
                id = 1;
            }
            // If the leftover is not above four covers, the two outer bars are dropped. For
            // example, preMid 1.9 counts 10 bars but leaves only 0.1, so id becomes 8.
            if (!((preMid - (id - 1) * diameterForWide * 0.001f) > (4 * protect2 + 1 * 0.001f)))
            {
                id -= 2;
            }

            // The y marks lie on a vertical line left of the panel, beyond m_fDownLen by one
            // itemWide. The bar span is centred and then shifted by m_fOffsetForWideSteel.
            fx1 = -0.5f * preWide - TEleSteelSlab.m_fDownLen - itemWide;
            fy1 = -(id - 1) * diameterForWide * 0.001f * 0.5f - TEleSteelSlab.m_fOffsetForWideSteel;
            fx2 = fx1;
            fy2 = (id - 1) * diameterForWide * 0.001f * 0.5f - TEleSteelSlab.m_fOffsetForWideSteel;
            if(id > (1))
            {
                string realPath = null;
                // With more than two bars, the span segment carries a label of spacing and gap
                // count; 10 bars at 200 give "200x9". With exactly two bars, no label is drawn;
                // with one or fewer, no span segment is drawn.
                if (id > 2)
                {
                    realPath = diameterForWide.ToString() + "x" + (id - 1).ToString();
                }
                MarkInter(trans, pEle, fx2, fy2, fx1, fy1, realPath);
            }

            //绘制宽度方向的筋
            y2 = -0.5f * preMid + protect2;
            // These four pieces join the labelled span to both cover lines and the cover lines to
            // both panel edges. The m_fLeftLen and m_fRightLen extensions follow only when above
            // 0.001.
            MarkInter(trans, pEle, fx2, -y2, fx2, fy2, null);   //上LE
            MarkInter(trans, pEle, fx1, fy1, fx2, y2, null);     //下LE
            MarkInter(trans, pEle, fx2, 0.5f * preMid, fx2, -y2, null);     //左LE
            if(TEleSteelSlab.m_fLeftLen > (0.001f))
            {
                MarkInter(trans, pEle, fx2, 0.5f * preMid + TEleSteelSlab.m_fLeftLen, fx2, 0.5f * preMid, null);
            }
            MarkInter(trans, pEle, fx2, y2, fx2, -0.5f * preMid, null);     //右LE
            if (TEleSteelSlab.m_fRightLen > (0.001f))
            {
                MarkInter(trans, pEle, fx2, -0.5f * preMid, fx2, -0.5f * preMid - TEleSteelSlab.m_fRightLen, null);
            }
            /*****标记钢筋*****/
            if (null != TEleSteelSlab.m_pSteels[0])
            {
                // m_pSteels[0], [3], [4] and [5] are tagged 4·itemWide left of the panel. They sit
                // 0.5, 1.5, 2.5 and 3.5 spacings below the top bar of the unshifted span.
                var pSteel = TEleSteelSlab.m_pSteels[0];
                fx1 = -0.5f * preWide - 4 * itemWide;
                ty1 = (id - 1) * diameterForWide * 0.001f * 0.5f - 0.5f * diameterForWide * 0.001f;
                AddATag(trans, pView, pSteel, fx1, ty1, 0f, 810);
            }
            if(null != TEleSteelSlab.m_pSteels[3])
            {
                var pSteel = TEleSteelSlab.m_pSteels[3];
                fx1 = -0.5f * preWide - 4 * itemWide;
                ty1 = (id - 1) * diameterForWide * 0.001f * 0.5f - 1.5f * diameterForWide * 0.001f;
                AddATag(trans, pView, pSteel, fx1, ty1, 0f, 810);
            }
            if (null != TEleSteelSlab.m_pSteels[4])
            {
                var pSteel = TEleSteelSlab.m_pSteels[4];
                fx1 = -0.5f * preWide - 4 * itemWide;
                ty1 = (id - 1) * diameterForWide * 0.001f * 0.5f - 2.5f * diameterForWide * 0.001f;
                AddATag(trans, pView, pSteel, fx1, ty1, 0f, 810);
            }
            if (null != TEleSteelSlab.m_pSteels[5])
            {
                var pSteel = TEleSteelSlab.m_pSteels[5];
                fx1 = -0.5f * preWide - 4 * itemWide;
                ty1 = (id - 1) * diameterForWide * 0.001f * 0.5f - 3.5f * diameterForWide * 0.001f;
                AddATag(trans, pView, pSteel, fx1, ty1, 0f, 810);
            }

            // Clearing the canvas view ends the drawing session started when the plan was created.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// 绘制预制板钢筋桁架立面图
        /// </summary>
        /// <param name="pEle">构建元素</param>
        public void DrawSteelTrussElevation(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            var fi = (FamilyInstance)pEle;
            float temp = 0;
            float preWide = temp, preMid = temp, preLen = temp, preH = temp;
            if (!TGsGlobal.States.GraphGroup.GetPreSlabSize(fi, ref preWide,
                ref preMid,
                ref preLen,
                ref preH))
            {
                return;
            }
            float LowLen = 0, UpLen = 0, ZXLen = 0, LeftLen = 0, RightLen = 0, UpRecLen = 0, UpToDown = 0, DownWide = 0;
            // GetPreSlabCornerSize fills the corner sizes. Only UpToDown and DownWide are used, in
            // the corner check below.
            TGsGlobal.States.GraphGroup.GetPreSlabCornerSize(fi, ref LowLen, ref UpLen, ref ZXLen, ref LeftLen, ref RightLen, ref UpRecLen, ref UpToDown, ref DownWide);
            string name = "";
            // Proportion 5 makes tempValue 0.005, the padding unit added to the section box.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 5;
            name = "钢筋桁架立面图";
            var box = new BoundingBoxXYZ();
            var trans = fi.GetTransform();
            //需要旋转坐标
            var ntrans = Transform.Identity;
            // The section frame permutes the instance axes. Its X is the instance's Y and its Y is
            // the instance's Z, so the box's depth axis runs along the instance's X.
            ntrans.BasisX = new XYZ(trans.BasisY.X, trans.BasisY.Y, trans.BasisY.Z);
            ntrans.BasisY = new XYZ(trans.BasisZ.X, trans.BasisZ.Y, trans.BasisZ.Z);
            ntrans.BasisZ = new XYZ(trans.BasisX.X, trans.BasisX.Y, trans.BasisX.Z);
            float interval = TEleSteelSlab.m_fInterval;
            var downWide = TEleSteelSlab.m_fDownWide;
            var upInter = TEleSteelSlab.m_fUpInterval;
            var endDist = TEleSteelSlab.m_fEndDist;
            float protect = 0.025f;
            short sStyle = 0;
            TCell tempCell = null, preCell = null;
            short diameterLong = 200;
            // The span spacing is read into diameterLong (default 200); it is used only for the
            // inward shift below.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan,
                ref tempCell, ref preCell, ref sStyle))
            {
                if (null != tempCell && tempCell.GetCellType() == 9)
                {
                    tempCell.SizeToStates();
                    diameterLong = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            sbyte realDiameter = 8;
            // Only Density.diameter is taken from the width-direction string (default 8). It lifts
            // the truss line by one bar diameter in thousandths.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide,
                ref tempCell, ref preCell, ref sStyle))
            {
                if (null != tempCell && tempCell.GetCellType() == 9)
                {
                    tempCell.SizeToStates();
                    realDiameter = TGsGlobal.WStates.Parameter.Density.diameter;

                }
            }

            // This counts truss positions across the width at m_fInterval, with at least 2,
            // matching the m_pSteels[6] tag count in DrawSlabSteel.
            int id = (int)((preWide - 2 * protect) / interval - 0.001f) + 1;
            if (id < 2)
            {
                id = 2;
            }
            float x1, y1;
            double z1, z2, z3;
            z1 = z2 = z3 = 0.0;
            bool bTag = false;
            if (0.5f * (preWide - (id - 1) * interval) < 0.14f)
            {
                bTag = true;
            }
            if (bTag)
            {
                // y1 is the outermost positive-side truss. It moves inward by one span spacing
                // when the margin beyond it is under 0.14.
                y1 = 0.5f * (id - 1) * interval - diameterLong * 0.001f;
            }
            else
            {
                y1 = 0.5f * (id - 1) * interval;
            }
            // When cutting is enabled and JudgeSteelPreSlabCornerRightUp reports the position at
            // the corner, x1 moves back by DownWide. The section then lands on the remaining
            // length.
            if (TEleSteelSlab.m_bCutSteel &&
                JudgeSteelPreSlabCornerRightUp(y1, 0.5f * preMid, preWide, preMid, UpToDown, DownWide, 0.01f))
            {
                //切割
                x1 = 0.5f * preMid - DownWide -
                        endDist - 1.5f * upInter;
            }
            else
            {
                x1 = 0.5f * preMid - endDist - 1.5f * upInter;
            }
            // y1 supplies the width coordinate and x1 the length coordinate. The converted point
            // is moved into model space by the instance transform and becomes the box origin.
            UserToDevice(y1, x1, ref z1, ref z2);
            var pt = new XYZ(z1, z2, 0);
            if(null != trans)
            {
                pt = trans.OfPoint(pt);
            }
            ntrans.Origin = pt;
            box.Transform = ntrans;
            float tempValue = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box is symmetric about the origin. It extends upInter plus padding across the
            // view, half the truss bottom width plus padding in depth, and m_fUpDownH plus ten
            // padding units vertically. With upInter 0.2, the half-width before conversion is
            // 0.205.
            UserToDevice(upInter + tempValue, 0.5f * downWide + tempValue, ref z1, ref z3);
            UserToDevice(TEleSteelSlab.m_fUpDownH + 10 * tempValue, ref z2);
            box.Min = new XYZ(-z1, -z2, -z3);
            box.Max = new XYZ(z1, z2, z3);
            // The section name matches the elevation that FormPreSlabJGWorkDraw places at U +
            // 0.375·preWideX.
            var pView = TGsGlobal.States.GraphGroup.FormPartSectView("叠合底板剖面图", name, box);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // The panel itself and the rebar named "2" are hidden, leaving the truss visible in
            // this section.
            HideEleInView(pEle, pView);
            HideRebarInView("2", pView);
            var para = pView.get_Parameter(BuiltInParameter.REFERENCING_SHEET);
            if (null != para)
            {
                para.Set("钢筋桁架立面图");
            }
            float fx1 = 0.5f * (id - 1) * interval;
            float fy1 = x1 + 0.5f * upInter;
            // The top chord height starts at −preLen and adds cover m_fProtect, one bar diameter
            // and m_fUpDownH. Its length spans x1 ± 0.5·upInter, centred in the box.
            float fz1 = -preLen + TEleSteelSlab.m_fProtect + realDiameter * 0.001f + TEleSteelSlab.m_fUpDownH;
            float fx2 = 0.5f * (id - 1) * interval;
            float fy2 = x1 - 0.5f * upInter;
            float fz2 = fz1;
            MarkInter(trans, pEle, fx1, fy1, fz1, fx2, fy2, fz2, false, null);

            // Clearing the canvas view ends this drawing session, as at the end of DrawSlabSteel.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
