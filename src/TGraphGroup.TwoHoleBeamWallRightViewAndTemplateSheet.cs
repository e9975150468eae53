/*
 * Adds two members to TGraphGroup for a precast beam-wall family instance with two openings.
 * DrawBeamWallRightViewForTwoHole reads sizes, openings and window-span values from the instance
 * and orders the two openings. It then builds a section box from the instance transform, creates a
 * view named "右视图" and draws two dimension chains into it. It draws through MarkInter by setting
 * the shared canvas's view and scale, and it clears that view when it is done.
 * FormPreBeamWallJGTemplateForTwoHole replaces the instance's sheet and places existing views and
 * a schedule on it, found by exact name; any view not found is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Media;
using Microsoft.Win32;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using Newtonsoft.Json;
using PrivoNia;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 画右视图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawBeamWallRightViewForTwoHole(Element pEle)
        {
            // Only family instances are drawn; any other element returns before a view is created.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pBeamWall = (FamilyInstance)pEle;
            float fLeft = 0;
            float fBack = 0;
            float fBottom = 0;
            // The three overall sizes come back by ref, and a failed lookup stops the method.
            // Below, fLeft is the full width in local y (centred, so ±0.5·fLeft), fBack is a
            // length along local z, and fBottom sets the box depth.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pBeamWall, ref fLeft, ref fBack, ref fBottom))
                return;

            //画梁
            float fBeamWidth = 0.1f;
            float fBeamHight0 = 0.06f;
            float fBeamHight1 = 0.1f;
            float fBeamHight2 = 0.1f;
            float fBeamHight3 = 0.1f;
            float fBeamDist = 0.37f;
            // The literals are defaults, kept if the lookup leaves a value unchanged; its return
            // value is not checked. Below, only fBeamHight2, fBeamHight3 and fBeamDist feed the
            // dimensions.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pBeamWall, ref fBeamWidth, ref fBeamHight0, ref fBeamHight1, ref fBeamHight2, ref fBeamHight3, ref fBeamDist);

            //洞口
            float fFrontHole = 0;
            float nStart1 = 0, nEnd1 = 0, nPos1 = 0;
            float fBackHole = 0;
            float nStart2 = 0, nEnd2 = 0, nPos2 = 0;
            // Each opening reports start, end, position and size. After the ordering below, only
            // the second set's end (nEnd2) and size (fBackHole) are dimensioned.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pBeamWall, ref nStart1, ref nEnd1, ref nPos1, ref fFrontHole);
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pBeamWall, ref nStart2, ref nEnd2, ref nPos2, ref fBackHole);


            //内侧钢筋网距内边距离
            float __wallLeftage = 0.065f;
            float __wallRangeWidth = 0.15f;
            float __wallTopage = 0.26f;
            float __wallHeight = 0.17f;

            //外侧钢筋距内边距离
            float __wallOutLeftage = 0.065f;
            float __wallOutRangeWidth = 0.15f;
            float __wallOutTopage = 0.26f;
            float __wallOutHeight = 0.17f;

            bool bExitWindows = false;
            bool bExitDouble = false;
            // A single span record is tried first. On success both sets hold the same values and
            // both flags are true, so every later branch gives the same result whichever set it
            // reads.
            bExitWindows = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pBeamWall, ref __wallLeftage, ref __wallRangeWidth, ref __wallTopage, ref __wallHeight);
            if (bExitWindows)
            {
                __wallOutLeftage = __wallLeftage;
                __wallOutRangeWidth = __wallRangeWidth;
                __wallOutTopage = __wallTopage;
                __wallOutHeight = __wallHeight;
                bExitDouble = bExitWindows;
            }
            // Without a single record, the first and second spans are read separately, and each
            // flag records only its own lookup.
            if (!bExitWindows)
            {
                bExitWindows = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pBeamWall, ref __wallLeftage, ref __wallRangeWidth, ref __wallTopage, ref __wallHeight);
                bExitDouble = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pBeamWall, ref __wallOutLeftage, ref __wallOutRangeWidth, ref __wallOutTopage, ref __wallOutHeight);
            }
            // Puts the opening with the smaller start+position sum in set 1, so set 2 is always
            // the farther one. Example: sums 1.2 and 0.3 swap, so nEnd2 and fBackHole then
            // describe the opening at 1.2. Equal sums do not swap. Span values and flags swap too,
            // so each stays with its opening.
            if (nStart1 + nPos1 > nStart2 + nPos2)
            {
                float fSwap = 0;

                fSwap = fFrontHole;
                fFrontHole = fBackHole;
                fBackHole = fSwap;

                fSwap = nStart1;
                nStart1 = nStart2;
                nStart2 = fSwap;

                fSwap = nEnd1;
                nEnd1 = nEnd2;
                nEnd2 = fSwap;

                fSwap = nPos1;
                nPos1 = nPos2;
                nPos2 = fSwap;


                fSwap = __wallLeftage;
                __wallLeftage = __wallOutLeftage;
                __wallOutLeftage = fSwap;

                fSwap = __wallRangeWidth;
                __wallRangeWidth = __wallOutRangeWidth;
                __wallOutRangeWidth = fSwap;

                fSwap = __wallTopage;
                __wallTopage = __wallOutTopage;
                __wallOutTopage = fSwap;

                fSwap = __wallHeight;
                __wallHeight = __wallOutHeight;
                __wallOutHeight = fSwap;

                bool bExitSwap = bExitWindows;
                bExitWindows = bExitDouble;
                bExitDouble = bExitSwap;
            }

            string strViewFamilyName = "";
            // The scale is stored on the shared canvas that UserToDevice and MarkInter use. With
            // 20, fPropoertion below is 0.02, the unit for box margins and dimension gaps.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strViewFamilyName = "右视图";

            BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
            Transform trf = pBeamWall.GetTransform();
            Transform t = Transform.Identity;
            // The view frame is built from the instance axes. The view direction is negated
            // instance X, up is instance Z, and right is negated instance Y. (-Y)×Z = -X matches
            // the new Z, so the frame stays right-handed.
            t.BasisZ = new XYZ(-trf.BasisX.X, -trf.BasisX.Y, -trf.BasisX.Z);
            t.BasisY = new XYZ(trf.BasisZ.X, trf.BasisZ.Y, trf.BasisZ.Z);
            t.BasisX = new XYZ(-trf.BasisY.X, -trf.BasisY.Y, -trf.BasisY.Z);

            float _y = 0;
            float _z = 0;
            // Half of fBack plus the class's beam height, converted, becomes the third local
            // coordinate of the box origin. The point is then mapped into model space by the
            // instance transform.
            float _x = 0.5f * (fBack + TEleSteelBeamWall.m_fBeamH);
            double _ey = 0;
            double _ez = _ey;
            double _ex = _ez;

            UserToDevice(_y, _z, ref _ey, ref _ez);
            UserToDevice(_x, ref _ex);
            XYZ origin = new XYZ(_ey, _ez, _ex);
            if (trf != null)
                origin = trf.OfPoint(origin);
            t.Origin = origin;
            sectionBox.Transform = t;

            // Example: fLeft 0.3, __wallTopage 0.26 with a span present gives a user half-width of
            // 0.15 + 0.26 + 10·0.02 = 0.61 before conversion.
            float fPropoertion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The first argument lands in _ex and the second in _ey. So the box depth (local Z)
            // comes from fBottom and the half-width (local X) from fLeft plus any span topage,
            // which keeps the outer dimension inside the view.
            if (bExitWindows)
                UserToDevice(0.5f * fBottom + TEleSteelBeamWall.m_fLeftRightLen + 5 * fPropoertion, 0.5f * fLeft + __wallTopage + 10 * fPropoertion, ref _ex, ref _ey);
            else if (bExitDouble)
                UserToDevice(0.5f * fBottom + TEleSteelBeamWall.m_fLeftRightLen + 5 * fPropoertion, 0.5f * fLeft + __wallOutTopage + 10 * fPropoertion, ref _ex, ref _ey);
            else
                UserToDevice(0.5f * fBottom + TEleSteelBeamWall.m_fLeftRightLen + 5 * fPropoertion, 0.5f * fLeft + 10 * fPropoertion, ref _ex, ref _ey);
            UserToDevice(0.5f * (fBack + TEleSteelBeamWall.m_fBeamH) + 5 * fPropoertion, ref _ez);
            // The box is symmetric about the origin set above. _ez is the half-height along the
            // wall length.
            sectionBox.Min = new XYZ(-_ey, -_ez, -_ex);
            sectionBox.Max = new XYZ(_ey, _ez, _ex);
            // The returned view is put on the canvas so that every following MarkInter call draws
            // into it.
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strViewFamilyName, sectionBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pPara != null)
            {
                pPara.Set("右视图");
            }
            // Hidden-line display is set before SetSteelShowInView is called with false for this
            // element.
            pView.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView(pEle, pView, false);

            //尺寸标注
            float __x1 = _y;//position    
            float __y1 = -0.5f * fLeft;//fStart
            float __z1 = -(fPropoertion);//fTop
            float __x2 = __x1;//position
            float __y2 = 0.5f * fLeft - fBeamHight2;//fEnd
            float __z2 = __z1;//fTop
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                            __x1, __y1, __z1 - 6 * fPropoertion, __x2, __y2, __z2 - 6 * fPropoertion);

            __y1 = __y2;
            __y2 = 0.5f * fLeft;
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                        __x1, __y1, __z1 - 6 * fPropoertion, __x2, __y2, __z2 - 6 * fPropoertion);
            // The 0.001 threshold skips a zero-length segment. This span segment reaches outward
            // from -0.5·fLeft by its topage.
            if (bExitWindows && __wallTopage > 0.001f)
            {
                //第一道  距外边距离 
                __y1 = -0.5f * fLeft - __wallTopage;//fStart    距离
                __y2 = -0.5f * fLeft;//fEnd
                MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                        __x1, __y1, __z1 - 6 * fPropoertion, __x2, __y2, __z2 - 6 * fPropoertion);
            }
            else if (bExitDouble && __wallOutTopage > 0.001f)
            {
                //画外侧标注
                __y1 = -0.5f * fLeft - __wallOutTopage;//fStart    距离
                __y2 = -0.5f * fLeft;//fEnd
                MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                        __x1, __y1, __z1 - 6 * fPropoertion, __x2, __y2, __z2 - 6 * fPropoertion);
            }
            //水平方向

            __x1 = _y;//position
            __y1 = 0.5f * fLeft + fPropoertion;//fStart
            __x2 = __x1;//position
            __y2 = 0.5f * fLeft + fPropoertion;//fEnd
            __z1 = 0;
            __z2 = fBeamHight3;
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                            __x1, __y1 + 6 * fPropoertion, __z1, __x2, __y2 + 6 * fPropoertion, __z2);

            __z1 = __z2;
            __z2 = fBack;
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                            __x1, __y1 + 6 * fPropoertion, __z1, __x2, __y2 + 6 * fPropoertion, __z2);

            __z1 = __z2;
            __z2 = fBack + fBeamDist;
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                            __x1, __y1 + 6 * fPropoertion, __z1, __x2, __y2 + 6 * fPropoertion, __z2);
            __x1 = _y;//position

            // Third chain sits just beyond the farthest outline on the -y side, including any span
            // topage, so it does not overlap the span dimension. Its dimension line is offset a
            // further 6 units outward.
            if (bExitWindows && __wallTopage > 0.001f)
                __y1 = -0.5f * fLeft - __wallTopage - fPropoertion;//fStart
            else if (bExitDouble && __wallOutTopage > 0.001f)
                __y1 = -0.5f * fLeft - __wallOutTopage - fPropoertion;//fStart
            else
                __y1 = -0.5f * fLeft - fPropoertion;//fStart
            __x2 = __x1;//position
            __y2 = __y1;
            __z1 = 0;
            __z2 = __z1;
            // With a positive leftage the first segment stops that far short of the opening end.
            // Otherwise __z2 stays 0 and the next segment starts at 0. Example: nEnd2 0.8 and
            // leftage 0.065 give 0→0.735, 0.735→0.8, then 0.8→0.8+fBackHole.
            if (bExitWindows && __wallLeftage > 0.001f)
            {
                __z2 = nEnd2 - __wallLeftage;
                MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                                __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);
            }
            else if (bExitDouble && __wallOutLeftage > 0.001f)
            {
                __z2 = nEnd2 - __wallOutLeftage;
                MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                                __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);
            }

            __z1 = __z2;
            __z2 = nEnd2;
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                    __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);

            __z1 = __z2;
            __z2 = nEnd2 + fBackHole;
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                    __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);

            // The span width is appended after the opening, continuing from wherever __z2 stopped.
            if (bExitWindows && __wallRangeWidth > 0.001f)
            {
                __z1 = __z2;
                __z2 += __wallRangeWidth;
                MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                       __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);
            }
            else if (bExitDouble && __wallOutRangeWidth > 0.001f)
            {
                __z1 = __z2;
                __z2 += __wallOutRangeWidth;
                MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                       __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);
            }

            // The run to fBack is added only when the wall extends more than 0.001 past the
            // opening end. It starts from __z2, which may already include the span width.
            if (fBack > nEnd2 + fBackHole + 0.001f)
            {
                __z1 = __z2;
                __z2 = fBack;
                MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                       __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);
            }
            // The chain ends at fBack+fBeamDist, the same end as the chain on the +y side.
            __z1 = __z2;
            __z2 = fBack + fBeamDist;//y
            MarkInter(trf, pEle, __x1, __y1, __z1, __x2, __y2, __z2,
                    __x1, __y1 - 6 * fPropoertion, __z1, __x2, __y2 - 6 * fPropoertion, __z2);

            // Cleared so later MarkInter calls on the shared canvas no longer target this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// 预制梁墙模板图
        /// </summary>
        /// <param name="pEle"></param>
        public void FormPreBeamWallJGTemplateForTwoHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pBeam = (FamilyInstance)pEle;
            float fLeft = 0;
            float fBack = 0;
            float fBottom = 0;
            // The sheet is built only when the size lookup succeeds.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pBeam, ref fLeft, ref fBack, ref fBottom))
                return;
            //先判断是否已经有图纸了
            string strName = "";
            strName = "预制梁墙模板图";

            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewSheet));
            IList<Element> viewSheets = collector.ToElements();
            // An existing sheet with the same number ("1." + symbol name), whatever its name, is
            // deleted, so each run rebuilds the sheet. If that sheet is active, another
            // non-template plan is activated first, because the active view cannot be deleted.
            foreach (Element vew in viewSheets)
            {
                ViewSheet vs = vew as ViewSheet;
                if (vs.SheetNumber.Equals("1." + pBeam.Symbol.Name))
                {
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == vew.Id)
                    {

                        FilteredElementCollector _collectorV = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        _collectorV.OfClass(typeof(ViewPlan));
                        //如果存在图层，那么将当前视图激活到主视图中
                        foreach (Element vew1 in _collectorV.ToElements())
                        {
                            ViewPlan _v12 = vew1 as ViewPlan;
                            // The first non-template plan that is not the sheet itself becomes the
                            // active view.
                            if (!_v12.IsTemplate && vew.Id != _v12.Id)
                            {
                                //激活
                                string strCurName = "";
                                // The open transaction is committed so the active view can change,
                                // then restarted under its old name. The delete that follows runs
                                // in that new transaction.
                                strCurName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = _v12 as View;
                                TGsGlobal.States.Start(strCurName, false);
                                break;
                            }
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(vew.Id);
                }
            }

            // The sheet is created with no title block. Its number, "1." plus the symbol name, is
            // the key the search above matches on the next run.
            ViewSheet viewSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            viewSheet.SheetNumber = "1." + pBeam.Symbol.Name;
            viewSheet.Name = strName;

            UV center = new UV((viewSheet.Outline.Max.U - viewSheet.Outline.Min.U) / 2, (viewSheet.Outline.Max.V - viewSheet.Outline.Min.V) / 2);
            float _x = 0.5f;
            float _y = 0.39999998f;
            double _devicex = 0;
            double _devicey = 0;
            //用户坐标

            UserToDevice(_x, _y, ref _devicex, ref _devicey);
            XYZ origin = new XYZ(0, 0, 0);
            Transform trf = pBeam.GetTransform();

            if (trf != null)
                origin = trf.OfPoint(origin);

            //添加主视图
            FilteredElementCollector _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Each named section is looked up among all ViewSection elements, and the first exact
            // name match is placed before breaking out. In Revit a section view can sit on only
            // one sheet, so deleting the earlier sheet first frees these views for placement.
            _collector.OfClass(typeof(ViewSection));
            viewSheets = _collector.ToElements();
            strName = "主视图";
            foreach (Element vew in viewSheets)
            {
                if (vew.Name.Equals(strName))
                {
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, vew.Id, new XYZ(center.U - 0.25 * _devicex, center.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");

                    //隐藏视图中配筋图
                    ViewSection vSection = vew as ViewSection;
                    // After the main view is placed, HideSectionInView is called with "配筋图" on
                    // that same section.
                    HideSectionInView("配筋图", vSection);
                    break;
                }
            }

            strName = "仰视图";
            foreach (Element vew in viewSheets)
            {
                if (vew.Name.Equals(strName))
                {
                    // The bottom view sits 0.3·_devicey below the main view and the top view the
                    // same distance above it.
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, vew.Id, new XYZ(center.U - 0.25 * _devicex, center.V - 0.3 * _devicey, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            strName = "俯视图";
            foreach (Element vew in viewSheets)
            {
                if (vew.Name.Equals(strName))
                {
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, vew.Id, new XYZ(center.U - 0.25 * _devicex, center.V + 0.3 * _devicey, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            strName = "右视图";
            foreach (Element vew in viewSheets)
            {
                if (vew.Name.Equals(strName))
                {
                    // The right view is set just right of centre (+0.05), and the fill section
                    // further right (+0.35).
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, vew.Id, new XYZ(center.U + 0.05 * _devicex, center.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            strName = "填充剖面图";
            foreach (Element vew in viewSheets)
            {
                if (vew.Name.Equals(strName))
                {
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, vew.Id, new XYZ(center.U + 0.35 * _devicex, center.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");

                    //隐藏视图中配筋图
                    ViewSection vSection = vew as ViewSection;
                    HideSectionInView("配筋图", vSection);
                    break;
                }
            }

            //三维模型草图
            _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            _collector.OfClass(typeof(View3D));
            viewSheets = _collector.ToElements();
            // Unlike the fixed section names, the 3D view's name includes the symbol name, so only
            // this type's 3D view matches.
            strName = pBeam.Symbol.Name + "梁墙三维示意图";

            foreach (Element vew in viewSheets)
            {
                if (vew.Name.Equals(strName))
                {
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, vew.Id, new XYZ(center.U + 0.75 * _devicex, center.V, 0));
                    // The 3D label uses a type showing only the view name, while the sections'
                    // label also shows the scale.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称");
                    break;
                }
            }
            //预埋配件明细表
            _collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Schedules go onto the sheet as ScheduleSheetInstance, not Viewport. This one is
            // placed up and to the right, at +0.15·_devicex and +0.35·_devicey.
            _collector.OfClass(typeof(ViewSchedule));
            viewSheets = _collector.ToElements();
            strName = "预埋配件明细表";
            foreach (Element vew in viewSheets)
            {
                if (vew.Name.Equals(strName))
                {
                    ScheduleSheetInstance schedule = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, vew.Id, new XYZ(center.U + 0.15 * _devicex, center.V + 0.35 * _devicey, 0));
                    break;
                }
            }
        }
    }
}
