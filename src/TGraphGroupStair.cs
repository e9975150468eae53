/*
 * Builds a Revit drawing sheet for a precast stair's reinforcement, and draws dimension chains and
 * rebar tags into a section view cut through that stair. FormPreStairJGSteel deletes any sheet
 * numbered "2." plus the stair type name, creates a new sheet, and places views found by exact
 * name, plus a 3D view and a schedule, at fixed fractions of the drawing area away from the sheet
 * centre. DrawStairSteelWorkDraw reads stair, step and bar data, creates a wireframe section view
 * aligned with the stair, and places every mark and tag from coordinates in the stair's own frame.
 * Both methods work through shared state in TGsGlobal: the active document, the open transaction,
 * and the canvas scale and view that MarkInter and AddATag draw into. The section view named
 * "配筋图", which FormPreStairJGSteel places first, is the name DrawStairSteelWorkDraw passes when it
 * creates its view.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.IO;//DirectoryInfo,FileStream
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.ComponentModel.Design.Serialization;
using System.Reflection;            //Assembly,MethodInfo

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {

        /// <summary>
        /// 创建预制楼梯配筋施工图片
        /// </summary>
        /// <param name="pEle">楼梯实例</param>
        public void FormPreStairJGSteel(Element pEle)
        {
            FamilyInstance pInstance;

            // Exact runtime-type comparison: an element whose type is a subclass of FamilyInstance
            // is rejected too, and the method returns without changing the document.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            pInstance = (FamilyInstance)pEle;

            // 获取楼梯尺寸
            float lfL = 0, lfWidth = 0, lfThinkness = 0;
            // Stair dimensions come from the family type, not the instance. A false result stops
            // the method before any sheet is deleted or created.
            if (!TGsGlobal.States.GraphGroup.GetPreStairSize(pInstance.Symbol, ref lfL, ref lfWidth, ref lfThinkness))
            {
                return;
            }

            // 图纸名称
            string str = "";
            // Sheet title. The sheet is matched for replacement by its number, not by this title.
            str = "预制楼梯配筋图";

            // 图纸是否存在，存在则先删除
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewSheet));
            // Every sheet in the document is scanned, so an existing sheet for this stair type is
            // found wherever it was created.
            IList<Element> elem = collector.ToElements();
            foreach (Element ele in elem)
            {
                ViewSheet vs = ele as ViewSheet;
                // A sheet for this stair is matched by number "2." plus the type name, whatever
                // its title. Any match is deleted so that a fresh sheet can be rebuilt.
                if (vs.SheetNumber.Equals("2." + pInstance.Symbol.Name))
                {
                    // When the sheet to be deleted is the active view, the UI is first moved to
                    // another view so that the active view is not the element being deleted.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == vs.Id)
                    {
                        FilteredElementCollector planCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        planCollector.OfClass(typeof(ViewPlan));
                        foreach (Element ele2 in planCollector.ToElements())
                        {
                            ViewPlan vp = ele2 as ViewPlan;
                            // The first plan view that is not a template is used. If none exists,
                            // no switch happens and the deletion below still runs.
                            if (!vp.IsTemplate && vs.Id != vp.Id)
                            {
                                // 提交事务
                                string str2 = TGsGlobal.States.m_ptransAction.GetName();
                                // Revit refuses to change the active view while a transaction is
                                // open. The open transaction is therefore committed, the view is
                                // switched, and a new transaction is started under the saved name,
                                // so later edits still have a transaction.
                                TGsGlobal.States.m_ptransAction.Commit();
                                // 切换到施工图视图
                                this.m_activeUIDocument.ActiveView = vp;
                                // 启动事务
                                TGsGlobal.States.Start(str2, false);
                                // One switch is enough, so the search stops at the first usable
                                // plan.
                                break;
                            }
                        }
                    }
                    // Deleting the old sheet also removes its viewports. A view can sit on only
                    // one sheet, so this frees the named views to be placed again on the new
                    // sheet.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(vs.Id);
                }
            }
            // An invalid title block id creates a sheet with no title block. Its outline then
            // comes from Revit's default sheet extent.
            ViewSheet tempsheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            tempsheet.SheetNumber = "2." + pInstance.Symbol.Name;
            tempsheet.Name = str;

            // 获取图纸中心点
            UV vImCenter = new UV((tempsheet.Outline.Max.U - tempsheet.Outline.Min.U) / 2.0, (tempsheet.Outline.Max.V - tempsheet.Outline.Min.V) / 2.0);
            // 图面范围
            float Width = 0.5f, Height = 0.39999998f;
            // vImCenter is half the outline width and height measured from the origin. For an
            // outline from (0,0) to (2,1.5) it is (1,0.75). devX and devY are the device-unit size
            // of a 0.5 by 0.4 drawing area, and every viewport below is offset from vImCenter by a
            // fraction of them.
            double devX, devY;
            devX = 0;
            devY = 0;
            UserToDevice(Width, Height, ref devX, ref devY);

            // 获取楼梯整体位置
            XYZ point = new XYZ(0.0, 0, 0.0);
            // The instance's local origin is mapped to world coordinates. With no transform the
            // point stays at (0,0,0).
            Transform transform = pInstance.GetTransform();
            if (transform != null)
            {
                point = transform.OfPoint(point);
            }

            // 剖面图
            FilteredElementCollector collector2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector2.OfClass(typeof(ViewSection));
            // Section views are collected once. elem is then searched four times by exact name,
            // and each search places only its first match.
            elem = collector2.ToElements();
            str = "配筋图";
            foreach (Element ele in elem)
            {
                // The main section goes above and left of centre at (-0.25 devX, +0.25 devY). Its
                // label is switched to a family showing view name and scale, and the section
                // marker named "上边缘剖面" is hidden inside it.
                if (ele.Name.Equals(str))
                {
                    // 放置视图
                    Viewport vp2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, tempsheet.Id, ele.Id, new XYZ(vImCenter.U - 0.25 * devX, vImCenter.V + 0.25 * devY, 0.0));
                    // 标签修改
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref vp2, "GS-视图名称+视图比例");

                    // 隐藏构件
                    ViewSection vs = ele as ViewSection;
                    this.HideSectionInView("上边缘剖面", vs);
                    break;
                }
            }
            // 右边剖面图大样
            str = "1";
            foreach (Element ele in elem)
            {
                // Detail section "1" goes on the left, just below centre, at (-0.4 devX, -0.05
                // devY). If no view has this name, nothing is placed and no error is raised.
                if (ele.Name.Equals(str))
                {
                    // 放置视图
                    Viewport vp2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, tempsheet.Id, ele.Id, new XYZ(vImCenter.U - 0.4 * devX, vImCenter.V - 0.05 * devY, 0.0));
                    // 标签修改
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref vp2, "GS-视图名称+视图比例");
                    break;
                }
            }
            // 左边剖面大图
            str = "2";
            foreach (Element ele in elem)
            {
                // Section "2" sits directly below "1", at the same x and -0.2 devY.
                if (ele.Name.Equals(str))
                {
                    // 放置视图
                    Viewport vp2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, tempsheet.Id, ele.Id, new XYZ(vImCenter.U - 0.4 * devX, vImCenter.V - 0.2 * devY, 0.0));
                    // 标签修改
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref vp2, "GS-视图名称+视图比例");
                    break;
                }
            }
            // 顶部标高节点大样
            str = "3";
            foreach (Element ele in elem)
            {
                // Section "3" sits to the right of "2", at (-0.2 devX, -0.2 devY).
                if (ele.Name.Equals(str))
                {
                    // 放置视图
                    Viewport vp2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, tempsheet.Id, ele.Id, new XYZ(vImCenter.U - 0.2 * devX, vImCenter.V - 0.2 * devY, 0.0));
                    // 标签修改
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref vp2, "GS-视图名称+视图比例");
                    break;
                }
            }

            // 三维视图
            FilteredElementCollector collector3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector3.OfClass(typeof(View3D));
            elem = collector3.ToElements();
            // The 3D view is matched by the stair type name plus a suffix, so each type needs its
            // own 3D view. Its label shows only the view name, without a scale.
            str = pInstance.Symbol.Name + "楼梯三维配筋示意图";
            foreach (Element ele in elem)
            {
                if (ele.Name.Equals(str))
                {
                    // 放置视图
                    Viewport vp2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, tempsheet.Id, ele.Id, new XYZ(vImCenter.U + 0.1 * devX, vImCenter.V + 0.25 * devY, 0.0));
                    // 标签修改
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref vp2, "GS-视图名称");
                    break;
                }
            }

            // 明细表
            FilteredElementCollector collector4 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Schedules are placed with ScheduleSheetInstance rather than Viewport. This one goes
            // right of centre and slightly below, at (+0.1 devX, -0.1 devY).
            collector4.OfClass(typeof(ViewSchedule));
            elem = collector4.ToElements();
            str = "楼梯钢筋表";
            foreach (Element ele in elem)
            {
                if (ele.Name.Equals(str))
                {
                    //创建明细表
                    ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, tempsheet.Id, ele.Id, new XYZ(vImCenter.U + 0.1 * devX, vImCenter.V - 0.1 * devY, 0.0));

                    break;
                }
            }
        }


        /// <summary>
        /// 在楼梯配筋剖面图中标注平台尺寸、分布筋间距和钢筋标签
        /// </summary>
        /// <param name="pEle">楼梯图元</param>
        public void DrawStairSteelWorkDraw(Element pEle)
        {
            FamilyInstance pInstance;
            // Same exact-type gate as in FormPreStairJGSteel.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            pInstance = (FamilyInstance)pEle;

            // 获取楼梯尺寸
            float lfWidth = 0, lfHeight = 0, lfLength = 0;
            // Same size query as the sheet method. Here its three outputs are used as width,
            // height and length, and a false result leaves the document untouched.
            if (!TGsGlobal.States.GraphGroup.GetPreStairSize(pInstance.Symbol, ref lfWidth, ref lfHeight, ref lfLength))
            {
                return;
            }

            // 获取楼梯级数、板厚及上下平台尺寸
            Int32 lnSteps = 16;
            float lfSlabThick = 0.2f;
            float lfLowThick, lfLowWidth, lfLowLen, lfTopThick;
            lfLowThick = lfTopThick = 0.22f;
            float lfTopWidth;
            lfLowWidth = lfTopWidth = 1.125f;
            float lfTopLen;
            lfLowLen = lfTopLen = 0.5f;
            // The starting values (16 steps, 0.2 slab, 0.22 platform thickness, 1.125 platform
            // width, 0.5 platform length) stay in any output this call leaves unchanged. Its
            // return value is not checked.
            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pInstance.Symbol,
                                    ref lnSteps,
                                    ref lfSlabThick,
                                    ref lfLowThick,
                                    ref lfLowWidth,
                                    ref lfLowLen,
                                    ref lfTopThick,
                                    ref lfTopWidth,
                                    ref lfTopLen);

            // 获取楼梯开洞位置
            float lfHoleWidth;
            float lfHoleLen, lfHoleWPos, lfHoleLPos;
            lfHoleLen = lfHoleWPos = lfHoleLPos = lfHoleWidth = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(pInstance.Symbol, ref lfHoleLen, ref lfHoleWidth, ref lfHoleWPos, ref lfHoleLPos);

            // 计算单级踏步的高度和宽度
            float lLd = (lfHeight - lfLowThick) / lnSteps;                     //单级踏步高度
            // Run per step spreads the length between the platforms over lnSteps - 1 treads. With
            // length 4.5 and both platforms 0.5 this gives 3.5/15 ≈ 0.2333. This is float
            // division, so one step gives an infinite run instead of an exception.
            float lWd = (lfLength - lfLowLen - lfTopLen) / (lnSteps - 1);      //单级踏步宽度
            float sinA, conA;
            float lLwd = (float)Math.Sqrt(lWd * lWd + lLd * lLd);
            // sinA is run over slope length and conA is rise over slope length. In the example,
            // slope length is √(0.2333² + 0.17375²) ≈ 0.2909, so sinA ≈ 0.802 and conA ≈ 0.597.
            // The down-slope unit vector used below is (sinA, -conA).
            sinA = lWd / lLwd;       //角度的正弦
            conA = lLd / lLwd;        //角度的余弦
            // 斜板的竖向厚度
            float lLeftWd = (lfSlabThick * lLwd) / lWd;

            string str;
            // 设置绘图比例
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            str = "配筋图";

            BoundingBoxXYZ box = new BoundingBoxXYZ();
            Transform tr = pInstance.GetTransform();
            Transform ts = Transform.Identity;
            // 将楼梯的坐标系旋转一下，x轴和xoy平面的平行线重合
            ts.BasisX = new XYZ(-tr.BasisX.X, -tr.BasisX.Y, -tr.BasisX.Z);
            ts.BasisY = new XYZ(tr.BasisZ.X, tr.BasisZ.Y, tr.BasisZ.Z);
            ts.BasisZ = new XYZ(tr.BasisY.X, tr.BasisY.Y, tr.BasisY.Z);

            // 设置视图位置
            float gio = -0.5f * lfLength;
            float gjo = -0.5f * lfWidth;
            float gko = 0.5f * lfHeight;

            double xdu = 0;
            double ydu, zdu;
            ydu = zdu = 0;

            UserToDevice(gio, gjo, ref xdu, ref ydu);
            UserToDevice(gko, ref zdu);

            //获取XYZ坐标
            XYZ xyz = new XYZ(xdu, ydu, zdu);

            //转化为世界坐标  
            if (tr != null)
            {
                //将这个点附属的坐标附属转换为世界坐标
                xyz = tr.OfPoint(xyz);
            }

            ts.Origin = xyz;
            box.Transform = ts;

            // 可视区大小
            float smallunit = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-extents of the section box: half the length plus 8 small units horizontally,
            // half the height plus 5 vertically, and half the width in depth. The ref order puts
            // the width result into zdu and the height result into ydu, matching the Y-up, Z-depth
            // frame above.
            UserToDevice(0.5f * lfLength + 8 * smallunit, 0.5f * lfWidth, ref xdu, ref zdu);
            UserToDevice(0.5f * lfHeight + 5 * smallunit, ref ydu);
            box.Min = new XYZ(-xdu, -ydu, -zdu);
            box.Max = new XYZ(xdu, ydu, zdu);

            // 生成剖面视图
            Autodesk.Revit.DB.View myview = TGsGlobal.States.GraphGroup.FormPartElevationView("楼梯剖面图", str, box, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = myview;

            // Wireframe shows edges hidden behind faces, so bars inside the concrete stay visible.
            myview.DisplayStyle = DisplayStyle.Wireframe;//以线框方式显示

            // 设置视图在图纸上的标题
            Parameter mypara = myview.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            // VIEW_DESCRIPTION is the view's title on sheet. The null check skips this step when
            // the parameter is missing.
            if (mypara != null)
            {
                mypara.Set("配筋图");
            }

            // 隐藏钢筋
            this.HideRebarInView("11", myview);
            this.HideRebarInView("12", myview);
            this.HideEleInView(TEleSteelStair.m_pM2s[0], myview);
            this.HideEleInView(TEleSteelStair.m_pM2s[1], myview);


            // 钢筋保护层
            float lfProtect = TEleSteelStair.m_fProtect;

            // 钢筋直径
            Int16 lnType = 2;
            TCell subcell, pModifyCell = null;
            subcell = null;
            sbyte ldi = 14;
            // 横向筋
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sBreinForSpan, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.DENSITY)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Density.diameter;
                    }
                }
            }
            float lfBarD = GetSteelDiam(ldi, 3);

            // 纵向筋
            ldi = 14;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSreinForSpan, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.DENSITY)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Density.diameter;
                    }
                }
            }
            float lfBarD1 = GetSteelDiam(ldi, 3);

            // 左边筋端部斜筋
            ldi = 18;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEdgeSteelForSpan, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.STEEL)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            GetSteelDiam(ldi, 3);

            // 竖向筋直径和间距
            Int16 lsj;
            lsj = 200;
            float lfBarD3;
            ldi = 8;
            // This spec also supplies the distribution-bar spacing lsj, in millimetres, with 200
            // as the default. It later sets the spacing mark and the bar count.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSteelForWide, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.DENSITY)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Density.diameter;
                        lsj = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                }
            }
            lfBarD3 = GetSteelDiam(ldi, 3);

            // 端部加强筋
            // 加强筋1直径
            float lfBarD6;
            ldi = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndDensity, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.DENSITY)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Density.diameter;
                    }
                }
            }
            lfBarD6 = GetSteelDiam(ldi, 3);
            // 加强筋2直径
            ldi = 12;
            float lfBarD7;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndSteel, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.STEEL)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            lfBarD7 = GetSteelDiam(ldi, 3);

            //起步板筋
            float lfBarD8;
            ldi = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartDensity, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.DENSITY)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Density.diameter;
                    }
                }
            }
            lfBarD8 = GetSteelDiam(ldi, 3);
            ldi = 12;
            // 起步斜筋
            float lfBarD9;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartSteel, ref subcell, ref pModifyCell, ref lnType))
            {
                if (subcell != null)
                {
                    if (subcell.GetCellType() == (int)TParameter.EIndex.STEEL)
                    {
                        subcell.SizeToStates();
                        ldi = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            lfBarD9 = GetSteelDiam(ldi, 3);

            float lfSpan, lfHalf, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2;

            // 取最大直径
            float lfTemp = lfBarD;
            // The larger of the transverse and start-plate bar diameters sets the lower bar level
            // of the bottom platform.
            if (lfTemp < lfBarD8)
            {
                lfTemp = lfBarD8;
            }

            // 开始画图了
            // 下端平台竖向尺寸
            gko = 0.5f * (lfLowThick - lfProtect - 0.5f * lfBarD8 * 0.001f + (lfProtect + lfTemp * 0.001f - 0.5f * lfBarD8 * 0.001f));
            lfSpan = lfLowThick - lfProtect - 0.5f * lfBarD8 * 0.001f - (lfProtect + lfTemp * 0.001f - 0.5f * lfBarD8 * 0.001f);
            // Half the clear length of the lower platform left after a 0.07 allowance, two covers
            // and four bar diameters. With length 0.5, cover 0.02 and 12 mm bars it is 0.342/2 =
            // 0.171.
            lfHalf = 0.5f * (lfLowLen - 0.07f - 2.0f * lfProtect - 2.0f * lfBarD8 * 0.001f - lfBarD9 * 0.001f - lfBarD9 * 0.001f);
            lfX1 = smallunit;
            lfY1 = gjo;
            lfX2 = lfX1;
            lfY2 = lfY1;
            lfZ1 = 0;
            lfZ2 = gko - (0.5f * lfSpan - 0.5f * lfBarD8 * 0.001f - 0.5f * lfBarD9 * 0.001f);
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1 + 6f * smallunit, lfY1, lfZ1, lfX2 + 6f * smallunit, lfY2, lfZ2, null);
            lfZ1 = lfZ2;
            lfZ2 = gko + 0.5f * lfSpan - 0.5f * lfBarD8 * 0.001f - 0.5f * lfBarD9 * 0.001f;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1 + 6f * smallunit, lfY1, lfZ1, lfX2 + 6f * smallunit, lfY2, lfZ2, null);
            lfZ1 = lfZ2;
            lfZ2 = lfLowThick;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1 + 6f * smallunit, lfY1, lfZ1, lfX2 + 6f * smallunit, lfY2, lfZ2, null);

            // 下端平台水平尺寸
            lfY1 = gjo;
            lfZ1 = lfLowThick + smallunit;
            lfY2 = lfY1;
            lfZ2 = lfZ1;
            lfX1 = -lfLowLen;
            lfX2 = -lfProtect - lfBarD8 * 0.001f - 0.5f * lfBarD9 * 0.001f - lfBarD9 * 0.001f - 2.0f * lfHalf;
            // Horizontal chain above the lower platform from -lfLowLen to 0. In the example it
            // splits at -0.392 and -0.05, giving segments 0.108, 0.342 and 0.05.
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1, lfY1, lfZ1 + 6f * smallunit, lfX2, lfY2, lfZ2 + 6f * smallunit, null);
            lfX1 = lfX2;
            lfX2 = -lfProtect - lfBarD8 * 0.001f - 0.5f * lfBarD9 * 0.001f - lfBarD9 * 0.001f;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1, lfY1, lfZ1 + 6f * smallunit, lfX2, lfY2, lfZ2 + 6f * smallunit, null);
            lfX1 = lfX2;
            lfX2 = 0;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1, lfY1, lfZ1 + 6f * smallunit, lfX2, lfY2, lfZ2 + 6f * smallunit, null);

            // 上端平台竖向尺寸
            gko = lfHeight - 0.5f * lfTopThick;
            lfX1 = -lfLength - smallunit;
            lfY1 = gjo;
            lfX2 = lfX1;
            lfY2 = lfY1;
            lfZ1 = lfHeight - lfTopThick;
            lfZ2 = gko - (0.5f * lfSpan - 0.5f * lfBarD6 * 0.001f - 0.5f * lfBarD7 * 0.001f);
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1 - 6f * smallunit, lfY1, lfZ1, lfX2 - 6f * smallunit, lfY2, lfZ2, null);
            lfZ1 = lfZ2;
            lfZ2 = gko + 0.5f * lfSpan - 0.5f * lfBarD6 * 0.001f - 0.5f * lfBarD7 * 0.001f;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1 - 6f * smallunit, lfY1, lfZ1, lfX2 - 6f * smallunit, lfY2, lfZ2, null);
            lfZ1 = lfZ2;
            lfZ2 = lfHeight;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1 - 6f * smallunit, lfY1, lfZ1, lfX2 - 6f * smallunit, lfY2, lfZ2, null);

            // 上端平台水平尺寸
            lfHalf = 0.5f * (lfTopLen - 2.0f * lfProtect - 2.0f * lfBarD6 * 0.001f - lfBarD7 * 0.001f - lfBarD7 * 0.001f);
            lfY1 = gjo;
            lfZ1 = lfHeight + smallunit;
            lfY2 = lfY1;
            lfZ2 = lfZ1;
            lfX1 = -lfLength;
            // The 0.0 × lfHalf term adds nothing, so the first split lies one cover plus the bar
            // allowance from the top end.
            lfX2 = -lfLength + lfProtect + lfBarD6 * 0.001f + 0.5f * lfBarD7 * 0.001f + lfBarD7 * 0.001f + 0.0f * lfHalf;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1, lfY1, lfZ1 + 6f * smallunit, lfX2, lfY2, lfZ2 + 6f * smallunit, null);
            lfX1 = lfX2;
            lfX2 = -lfLength + lfProtect + lfBarD6 * 0.001f + 0.5f * lfBarD7 * 0.001f + lfBarD7 * 0.001f + 2.0f * lfHalf;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1, lfY1, lfZ1 + 6f * smallunit, lfX2, lfY2, lfZ2 + 6f * smallunit, null);
            lfX1 = lfX2;
            lfX2 = -lfLength + lfTopLen;
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1, lfY1, lfZ1 + 6f * smallunit, lfX2, lfY2, lfZ2 + 6f * smallunit, null);

            // 斜板竖向分布筋的间距标注
            float lfStartX, lfStartZ, lfCrossX, lfCrossZ;
            lfCrossX = lfCrossZ = 0;
            // Gap between the two bar layers across the slab thickness. Starting from the top
            // platform edge and moving inward by cover, bar size and half this gap puts the start
            // point mid-depth between the layers.
            lfSpan = lfSlabThick - 2.0f * lfProtect - lfBarD1 * 0.001f - lfBarD * 0.001f - lfBarD3 * 0.001f;
            lfStartX = -lfLength + lfTopLen - (lfProtect + lfBarD1 * 0.001f + 0.5f * lfBarD3 * 0.001f + 0.5f * lfSpan) * conA;
            lfStartZ = lfHeight - lLd - (lfProtect + lfBarD1 * 0.001f + 0.5f * lfBarD3 * 0.001f + 0.5f * lfSpan) * sinA;
            // 先求下端交线的X位置，再求分布筋的布置长度
            float lfDist = -lfLowLen - lWd + (lfLowThick + lLd - lLeftWd) * lWd / lLd;
            TGsGlobal.LineCrossPoint(lfStartX, lfStartZ, lfStartX + sinA, lfStartZ - conA, lfDist, 0f, lfDist, 1f, ref lfCrossX, ref lfCrossZ);
            lfDist = (float)Math.Sqrt((lfCrossX - lfStartX) * (lfCrossX - lfStartX) + (lfCrossZ - lfStartZ) * (lfCrossZ - lfStartZ));
            // Bars that fit at spacing lsj along that length, rounded down. The 0.001 allows for
            // float error, so 3.0/0.2 computing as 14.9999 still counts 15.
            int lnCount = (int)(lfDist / (lsj * 0.001f) + 0.001f);
            // The mark is moved out of the slab by half its thickness plus 2 small units, along
            // the normal opposite (conA, sinA).
            lfStartX -= (0.5f * lfSlabThick + 2.0f * smallunit) * conA;
            lfStartZ -= (0.5f * lfSlabThick + 2.0f * smallunit) * sinA;
            lfY1 = gjo;
            lfY2 = lfY1;
            lfX1 = lfStartX;
            lfZ1 = lfStartZ;
            lfX2 = lfStartX + lnCount * lsj * 0.001f * sinA;
            lfZ2 = lfStartZ - lnCount * lsj * 0.001f * conA;
            // Mark text is spacing x count = total, for example "200x15=3000". It spans exactly
            // lnCount spacings along the slope.
            string strMark = lsj.ToString() + "x" + lnCount.ToString() + "=" + (lsj * lnCount).ToString();
            MarkInter(tr, pEle, lfX1, lfY1, lfZ1, lfX2, lfY2, lfZ2, lfX1 - 6f * smallunit * conA, lfY1, lfZ1 - 6f * smallunit * sinA, lfX2 - 6f * smallunit * conA, lfY2, lfZ2 - 6f * smallunit * sinA, strMark);

            // 画钢筋标签
            float lfTagX, lfTagY, lfTagZ;
            if (TEleSteelStair.m_pSteels[0] != null)
            {
                // Tags for bars 0 and 1 sit near the middle of the spacing run (integer lnCount/2
                // - 1, so 15 bars gives 6). Bar 0 is tagged just outside the mark side, and bar 1
                // across the slab, by its thickness plus 10 small units.
                lfTagX = lfStartX + (lnCount / 2 - 1) * lsj * 0.001f * sinA - 2.0f * smallunit * conA;
                lfTagZ = lfStartZ - (lnCount / 2 - 1) * lsj * 0.001f * conA - 2.0f * smallunit * sinA;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[0], lfTagX, lfTagY, lfTagZ, 810);
            }
            if (TEleSteelStair.m_pSteels[1] != null)
            {
                lfTagX = lfStartX + (lnCount / 2 - 1) * lsj * 0.001f * sinA + (lfSlabThick + 10f * smallunit) * conA;
                lfTagZ = lfStartZ - (lnCount / 2 - 1) * lsj * 0.001f * conA + (lfSlabThick + 10f * smallunit) * sinA;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[1], lfTagX, lfTagY, lfTagZ, 810);
            }

            // 根据楼梯级数确定标签所在的梯段
            int cp = (int)((lfLength / 4f - lfLowLen) / lWd - 0.001f) + 1;
            if (cp < 2)
            {
                cp = 2;
            }
            float lfendW = lfLowThick + lLd * cp;
            // 端部加强筋1的标签
            if (TEleSteelStair.m_pSteels[8] != null)
            {
                // The end-strengthening tags sit 4 small units above step cp, bar 8 two thirds of
                // a tread before bar 9.
                lfTagX = -lfLowLen - lWd * (cp - 1) - lWd * 2f / 3f;
                lfTagZ = lfendW + 4f * smallunit;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[8], lfTagX, lfTagY, lfTagZ, 810);
            }

            // 端部加强筋2的标签
            if (TEleSteelStair.m_pSteels[9] != null)
            {
                lfTagX = -lfLowLen - lWd * (cp - 1);
                lfTagZ = lfendW + 4f * smallunit;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[9], lfTagX, lfTagY, lfTagZ, 810);
            }

            // 起步板筋1的标签
            if (TEleSteelStair.m_pSteels[6] != null)
            {
                // Start-plate tags sit above the lower platform at two thirds and one third of its
                // length from the low end.
                lfTagX = -lfLowLen * 2f / 3f;
                lfTagZ = lfLowThick + 3.5f * smallunit;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[6], lfTagX, lfTagY, lfTagZ, 810);
            }
            // 起步板筋2的标签
            if (TEleSteelStair.m_pSteels[7] != null)
            {
                lfTagX = -lfLowLen * 1f / 3f;
                lfTagZ = lfLowThick + 3.5f * smallunit;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[7], lfTagX, lfTagY, lfTagZ, 810);
            }
            // 下端平台底部钢筋的标签
            if (TEleSteelStair.m_pSteels[5] != null)
            {
                // lfHalf is recomputed because the upper platform step overwrote it. The tag is
                // centred on the middle segment of the lower horizontal chain, below the platform
                // bottom.
                lfHalf = 0.5f * (lfLowLen - 0.07f - 2.0f * lfProtect - 2.0f * lfBarD8 * 0.001f - lfBarD9 * 0.001f - lfBarD9 * 0.001f);
                lfTagX = -lfProtect - lfBarD8 * 0.001f - lfBarD9 * 0.001f - 0.5f * lfBarD9 * 0.001f - lfHalf;
                lfTagZ = -4f * smallunit;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[5], lfTagX, lfTagY, lfTagZ, 810);
            }

            // 画纵向筋的标签
            if (TEleSteelStair.m_pSteels[4] != null)
            {
                // The longitudinal bar tag sits above the top platform, three quarters of its
                // length in from the top end.
                lfTagX = -lfLength + lfTopLen * 3f / 4f;
                lfTagZ = lfHeight + 3.5f * smallunit;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[4], lfTagX, lfTagY, lfTagZ, 810);
            }
            // 画上缘通长筋的标签
            if (TEleSteelStair.m_pSteels[3] != null)
            {
                // The top-edge continuous bar tag sits under the upper platform, at the first
                // split of the upper horizontal chain.
                lfTagX = -lfLength + lfProtect + lfBarD6 * 0.001f + 0.5f * lfBarD7 * 0.001f + lfBarD7 * 0.001f;
                lfTagZ = lfHeight - lfTopThick - 3.5f * smallunit;
                lfTagY = gjo;
                AddATag(tr, myview, TEleSteelStair.m_pSteels[3], lfTagX, lfTagY, lfTagZ, 810);
            }
            // 取消构件和视图的关联性
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
