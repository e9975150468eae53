/*
 * Builds the reinforcement drawing sheet for a precast balcony family instance, and draws
 * dimension chains and bar tags into the detail views that the sheet shows. FormBalconyJGSteel
 * deletes any sheet numbered "2." plus the type name, creates a new one, and places views it finds
 * by name around the sheet: two plan views, sections "4", "3" and "5", a 3D view and a schedule.
 * The three Draw methods each read the balcony sizes, create their own plan or section view, and
 * point CanvasWin.m_pView at it while MarkInter and AddATag draw. They clear it when they finish.
 * Views are looked up only by name, so a view that does not yet exist when the sheet is built is
 * simply left off it. All the Draw methods share bar spacings, positions and tag targets held in
 * static TEleSteelSlab fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using System.IO;
using Newtonsoft.Json;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Runs inside an open transaction held in TGsGlobal.States.m_ptransAction. It may commit
        /// and restart that transaction when the sheet being replaced is the active view.
        /// </summary>
        public void FormBalconyJGSteel(Element pEle)//构件-->加工大样
        {
            // The exact-type comparison rejects classes derived from FamilyInstance as well as
            // other elements.
            if (pEle.GetType() != typeof(FamilyInstance))//实例化失败
            {
                return;
            }

            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;

            string sView;

            sView = "预制阳台配筋图";

            //先删除原视图，再重画
            FilteredElementCollector viewSheetCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            viewSheetCollector.OfClass(typeof(ViewSheet));
            // The sheet list is materialised before the loop, so deleting a matching sheet inside
            // the loop does not disturb the enumeration.
            IList<Element> viewSheets = viewSheetCollector.ToElements();

            foreach (Element tempEle in viewSheets)
            {
                ViewSheet viewSheet = tempEle as ViewSheet;
                // An old sheet is recognised by its number ("2." plus the type name), whatever its
                // name.
                if (viewSheet.SheetNumber.Equals("2." + pFamilyInstance.Symbol.Name))
                {
                    // Revit cannot change the active view while a transaction is open. The current
                    // transaction is therefore committed, the view switched, and a new transaction
                    // started under the saved name.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == viewSheet.Id) //删除之前激活视图,防止调用报错
                    {
                        FilteredElementCollector pCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        pCollector.OfClass(typeof(ViewPlan));

                        foreach (Element oneEle in pCollector.ToElements())
                        {
                            ViewPlan sectView = oneEle as ViewPlan;
                            // View templates cannot be shown, so the first non-template plan in
                            // collector order becomes the new active view.
                            if (sectView.IsTemplate == false)
                            {
                                if (viewSheet.Id != sectView.Id)
                                {
                                    // The name is read before Commit so that the restarted
                                    // transaction carries the same label.
                                    string name = TGsGlobal.States.m_ptransAction.GetName();
                                    TGsGlobal.States.m_ptransAction.Commit();

                                    m_activeUIDocument.ActiveView = sectView;

                                    TGsGlobal.States.Start(name, false);
                                    break;
                                }
                            }
                        }
                    }
                    // The sheet is deleted whether or not a plan was found to switch to.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(viewSheet.Id);
                }
            }

            // Passing InvalidElementId creates the sheet without a title block. Number and name
            // are then set, and the number matches the pattern that the deletion loop above looks
            // for.
            ViewSheet newViewSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            newViewSheet.SheetNumber = "2." + pFamilyInstance.Symbol.Name;
            newViewSheet.Name = sView;

            // Holds half the outline's width and height. Every view below is placed at an offset
            // from this point.
            UV vaillo = new UV((newViewSheet.Outline.Max.U - newViewSheet.Outline.Min.U) / 2, (newViewSheet.Outline.Max.V - newViewSheet.Outline.Min.V) / 2);

            float bd, sd;
            bd = 0.5f;
            sd = 0.39999998f;
            double dd = 0, dz = 0;
            // dd and dz come from converting the two fixed sizes with UserToDevice, and scale
            // every placement offset. For example, the slab plan goes at (U − 0.25·dd, V +
            // 0.25·dz) and the "4" section at (U − 0.25·dd, V − 0.25·dz), so they stack on the
            // left side.
            UserToDevice(bd, sd, ref dd, ref dz);

            XYZ instLoc = new XYZ(0, 0, 0);
            Transform instTran = pFamilyInstance.GetTransform();
            if (instTran != null)
            {
                instLoc = instTran.OfPoint(instLoc);
            }

            FilteredElementCollector pCollector1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pCollector1.OfClass(typeof(ViewPlan));
            viewSheets = pCollector1.ToElements();

            // Matches the view names built by DrawBalconySlabSteel and DrawBalconyEdgeSteel, which
            // both start with the type name plus this suffix. The two loops below tell them apart
            // by "板" and "封边".
            sView = pFamilyInstance.Symbol.Name + "配筋平面图";

            // Only the first plan whose name starts with the first text and contains the second
            // is placed. Later matches are ignored because of the break.
            foreach (Element tempEle in viewSheets)//板视图
            {
                if (tempEle.Name.StartsWith(sView) && tempEle.Name.Contains("板"))
                {
                    XYZ plaPoint1 = new XYZ(vaillo.U - 0.25 * dd, vaillo.V + 0.25 * dz, 0);
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newViewSheet.Id, tempEle.Id, plaPoint1);
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");

                    ViewPlan sectView = tempEle as ViewPlan;
                    // These calls act on the plan view itself rather than on the viewport, and
                    // they run only when a matching plan was found.
                    HideSectionInView("正立面图", sectView);
                    HideSectionInView("背立面图", sectView);
                    HideSectionInView("底面图", sectView);
                    HideSectionInView("左侧立面图", sectView);
                    HideSectionInView("1", sectView);
                    HideSectionInView("2", sectView);
                    break;
                }
            }

            foreach (Element tempEle in viewSheets)//封边视图
            {
                if (tempEle.Name.StartsWith(sView) && tempEle.Name.Contains("封边"))
                {
                    XYZ plaPoint1 = new XYZ(vaillo.U - 0.2 * dd, vaillo.V, 0);
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newViewSheet.Id, tempEle.Id, plaPoint1);
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");

                    ViewPlan sectView = tempEle as ViewPlan;
                    HideSectionInView("底面图", sectView);

                    break;
                }
            }

            FilteredElementCollector pCollector2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pCollector2.OfClass(typeof(ViewSection));
            // The same list is reused by the three loops for sections "4", "3" and "5". Each loop
            // places only the first section whose name equals its text exactly.
            viewSheets = pCollector2.ToElements();

            sView = "4";
            foreach (Element tempEle in viewSheets)
            {
                if (tempEle.Name.Equals(sView))
                {
                    XYZ plaPoint1 = new XYZ(vaillo.U - 0.25 * dd, vaillo.V - 0.25 * dz, 0);
                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newViewSheet.Id, tempEle.Id, plaPoint1);
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            sView = "3";
            foreach (Element tempEle in viewSheets)
            {
                if (tempEle.Name.Equals(sView))
                {
                    // Sections "3" and "5" share V and sit at U + 0.05·dd and U + 0.2·dd, so they
                    // form a row to the right of the two plans.
                    XYZ plaPoint1 = new XYZ(vaillo.U + 0.05 * dd, vaillo.V, 0);

                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newViewSheet.Id, tempEle.Id, plaPoint1);
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");

                    break;
                }
            }

            sView = "5";
            foreach (Element tempEle in viewSheets)
            {
                if (tempEle.Name.Equals(sView))
                {
                    XYZ plaPoint1 = new XYZ(vaillo.U + 0.2 * dd, vaillo.V, 0);

                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newViewSheet.Id, tempEle.Id, plaPoint1);
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称+视图比例");

                    break;
                }
            }

            FilteredElementCollector pCollector3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pCollector3.OfClass(typeof(View3D));
            viewSheets = pCollector3.ToElements();

            // The 3D view must have exactly this name. It goes to the upper right at (U + 0.2·dd,
            // V + 0.2·dz).
            sView = pFamilyInstance.Symbol.Name + "阳台三维配筋示意图";
            foreach (Element tempEle in viewSheets)
            {
                if (tempEle.Name.Equals(sView))
                {
                    XYZ plaPoint1 = new XYZ(vaillo.U + 0.2 * dd, vaillo.V + 0.2 * dz, 0);

                    Viewport viewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newViewSheet.Id, tempEle.Id, plaPoint1);
                    // This label type differs from the one used for the other viewports.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewPort, "GS-视图名称");

                    break;
                }
            }

            FilteredElementCollector pCollector4 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pCollector4.OfClass(typeof(ViewSchedule));
            viewSheets = pCollector4.ToElements();

            sView = "阳台配筋表";
            foreach (Element tempEle in viewSheets)
            {
                if (tempEle.Name.Equals(sView))
                {
                    XYZ plaPoint1 = new XYZ(vaillo.U, vaillo.V - 0.1 * dz, 0);
                    // Schedules are placed with ScheduleSheetInstance rather than Viewport, so no
                    // viewport label is replaced for them.
                    ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, newViewSheet.Id, tempEle.Id, plaPoint1);

                    break;
                }
            }
        }
        /// <summary>
        /// Creates the slab reinforcement plan and draws three dimension chains. One runs along the
        /// top edge, spaced by the span-direction bar interval, and one runs down each side, spaced
        /// by the width-direction interval. Coordinates are local to the instance: a spans x, b
        /// spans y, and each MarkInter call measures from the previous point (x2, y2) to the new
        /// one (x1, y1).
        /// </summary>
        public void DrawBalconySlabSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))//实例化失败
            {
                return;
            }

            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;

            float a = 0, b = 0, c = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBalconySize(pFamilyInstance, ref a, ref b, ref c))
            {
                return;
            }

            float wqB, wqW, wqD, ydW, ydD;
            wqB = wqW = 0.20f;
            ydW = 0.50f;
            wqD = 0.110f;
            ydD = 0.33f;

            // The defaults above are the starting values passed by ref. The method stops if the
            // edge sizes cannot be read.
            if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pFamilyInstance, ref wqB, ref wqW, ref ydW, ref wqD, ref ydD))
            {
                return;
            }

            Transform instTran = pFamilyInstance.GetTransform();

            string sView = "";

            // proportion sets allDeta below to 0.001 × 20 = 0.02. allDeta is the gap between the
            // part's outline and each dimension line.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sView = pFamilyInstance.Symbol.Name + "配筋平面图(板)";

            // The raw value is converted with DeviceToUser before it is passed to the view
            // creation.
            Parameter rotateAngleP = pEle.get_Parameter((BuiltInParameter)(-1001360));//旋转角

            float rotateAngle = 0;
            if (rotateAngleP != null)
            {
                double fAngl = rotateAngleP.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref rotateAngle, fAngl);
            }

            //新建板大样视图
            View newView = TGsGlobal.States.GraphGroup.FormPartPMView("预制阳台平面图", sView, pFamilyInstance.LevelId, rotateAngle, c + 1, c + 1, 0, false);
            newView.DetailLevel = ViewDetailLevel.Medium; //把细节设置为中等
            newView.DisplayStyle = DisplayStyle.Wireframe;//线框视图

            // Every MarkInter and AddATag call below runs while this field holds the new view. It
            // is set back to null at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = newView;

            Parameter newname = newView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (newname != null)
            {
                newname.Set("配筋平面图(板)");
            }

            HideRebarInView("8", newView);
            HideRebarInView("12", newView);
            HideRebarInView("5", newView);
            HideRebarInView("9", newView);

            HideRebarInView("1", newView);
            HideRebarInView("16", newView);
            HideRebarInView("17", newView);

            // Both spacings stay at 200 mm unless TransDensity succeeds and yields a cell of type
            // 9. In that case the interval is read from WStates.Parameter.Density after
            // SizeToStates.
            int pinterval = 200;
            int jinterval = 200;
            short nID = 0;
            TCell pCell = null;
            TCell rCell = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pCell, ref rCell, ref nID))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    int typeDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    pinterval = TGsGlobal.WStates.Parameter.Density.interval;
                    int type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pCell, ref rCell, ref nID))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    int typeDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    jinterval = TGsGlobal.WStates.Parameter.Density.interval;
                    int type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            float x1 = 0, y1 = 0, x2 = 0, y2 = 0, allDeta = 0;
            allDeta = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // The horizontal chain sits 0.1 plus allDeta above the top edge at y = 0.5·b.
            y1 = 0.5f * b + 0.1f + allDeta;
            y2 = y1;

            float leftPos, rightPos;
            // A left edge strip is drawn only when b − wqB − ydW exceeds 0.05. It adds two
            // segments, a 0.035 cover and the rest of ydW, and moves leftPos in by ydW.
            if (b - wqB - ydW <= 0.05f)//无左侧封边
            {
                leftPos = -0.5f * a;
                x1 = leftPos;
            }
            else
            {
                x2 = -0.5f * a;
                x1 = x2 + 0.035f;
                MarkInter(instTran, pEle, x1, y1, x2, y2, null);

                x2 = x1;
                x1 = -0.5f * a + ydW - 0.035f;
                MarkInter(instTran, pEle, x1, y1, x2, y2, null);

                leftPos = -0.5f * a + ydW;
            }

            // Three 0.1 steps mark the end zone before the evenly spaced bars start at leftPos +
            // 0.3.
            for (int i = 0; i < 3; i++)
            {
                x2 = x1;
                x1 = leftPos + (i + 1) * 0.1f;
                MarkInter(instTran, pEle, x1, y1, x2, y2, null);
            }

            if (b - wqW - ydW <= 0.05f)
            {
                rightPos = 0.5f * a;
            }
            else
            {
                rightPos = 0.5f * a - ydW;
            }

            float SteelLen = 0, SteelLen2 = 0;
            // The 0.6 taken off is the two 0.3 end zones. Example: a = 2.4 with no edge strips
            // gives leftPos −1.2, rightPos 1.2, and SteelLen 1.8.
            SteelLen = rightPos - leftPos - 0.6f;
            // Subtracting 0.001 before truncation keeps a length that is an exact multiple of the
            // spacing from counting one gap too many. With 1.8 / 0.2 the count is 8, and at least
            // one bar is always assumed.
            int nCount = (int)(SteelLen / (pinterval * 0.001f) - 0.001f);
            if (nCount < 1)
            {
                nCount = 1;
            }

            // The space left over after the nCount − 1 gaps is split equally between both ends.
            // For 1.8 with 8 bars at 0.2, this gives (1.8 − 1.4) / 2 = 0.2.
            SteelLen2 = (SteelLen - (nCount - 1) * pinterval * 0.001f) / 2;

            x2 = x1;
            x1 = x2 + SteelLen2;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);
            // Three or more bars are drawn as one segment labelled with spacing and gap count,
            // such as "200x7". Two bars give one plain segment, and a single bar leaves only the
            // two end halves.
            if (nCount > 1)
            {
                if (nCount == 2)
                {
                    x2 = x1;
                    x1 = x2 + pinterval * 0.001f;
                    MarkInter(instTran, pEle, x1, y1, x2, y2, null);
                }
                else
                {
                    x2 = x1;
                    x1 = x2 + (nCount - 1) * pinterval * 0.001f;
                    string strDens = pinterval.ToString() + "x" + (nCount - 1).ToString();
                    MarkInter(instTran, pEle, x1, y1, x2, y2, strDens);
                }
            }

            x2 = x1;
            x1 = x2 + SteelLen2;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            // Chain points go at rightPos − 0.3, − 0.2 and − 0.1, mirroring the left end zone.
            for (int i = 0; i < 3; i++)
            {
                x2 = x1;
                x1 = rightPos - 0.3f + i * 0.1f;
                MarkInter(instTran, pEle, x1, y1, x2, y2, null);
            }

            // This repeats the left-strip test for the right side, using wqW.
            if (!(b - wqW - ydW <= 0.05f))
            {
                x2 = x1;
                x1 = 0.5f * a - ydW + 0.035f;
                MarkInter(instTran, pEle, x1, y1, x2, y2, null);

                x2 = x1;
                x1 = 0.5f * a - 0.035f;
                MarkInter(instTran, pEle, x1, y1, x2, y2, null);
            }

            // The chain always ends at the slab corner x = 0.5·a.
            x2 = x1;
            x1 = 0.5f * a;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            float tmpz = 0.0f;
            float tagX, tagY;
            // Each tag is drawn only when its bar slot in TEleSteelSlab.m_pSteels is filled.
            if (TEleSteelSlab.m_pSteels[2] != null)
            {
                tagX = 0.5f * a + 4 * allDeta;
                tagY = 0.5f * b + 0.05f;
                AddATag(instTran, newView, TEleSteelSlab.m_pSteels[2], tagX, tagY, tmpz, 810);
            }

            if (TEleSteelSlab.m_pSteels[3] != null)
            {
                // Integer division on (nCount − 1) / 2 puts the tag on the span centre when nCount
                // is even, and half a spacing past it when odd. With 8 bars at 0.2 the terms −0.7
                // + 0.6 + 0.1 cancel to the centre.
                tagX = 0.5f * (leftPos + rightPos) - 0.5f * (nCount - 1) * pinterval * 0.001f + pinterval * 0.001f * ((nCount - 1) / 2) + 0.5f * pinterval * 0.001f;
                tagY = 0.5f * b + 0.05f + 4 * allDeta;
                AddATag(instTran, newView, TEleSteelSlab.m_pSteels[3], tagX, tagY, tmpz, 810);
            }

            // The right-hand chain runs upward from −0.5·b along x = 0.5·a + allDeta. Its segments
            // are ydW and 0.09, then the bar band, then 0.1, and finally 0.02 to the top.
            x1 = 0.5f * a + allDeta;
            x2 = x1;
            y1 = -0.5f * b;
            y2 = -0.5f * b + ydW;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            y1 = y2;
            y2 = -0.5f * b + ydW + 0.09f;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            // The deductions match the fixed segments, so all segments add up to b. Example: b =
            // 1.2 and ydW = 0.5 give 0.49, two bars at 0.2, and end gaps of 0.145.
            SteelLen = b - ydW - 0.09f - 0.02f - 0.1f;
            nCount = (int)(SteelLen / (jinterval * 0.001f) - 0.001f);
            if (nCount < 1)
            {
                nCount = 1;
            }

            // nCount and SteelLen are reused for the width direction here. The left-hand chain
            // below still depends on them.
            SteelLen2 = (SteelLen - (nCount - 1) * jinterval * 0.001f) / 2;

            y1 = y2;
            y2 = y1 + SteelLen2;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);
            if (nCount > 1)
            {
                if (nCount == 2)
                {
                    y1 = y2;
                    y2 = y1 + jinterval * 0.001f;
                    MarkInter(instTran, pEle, x1, y1, x2, y2, null);
                }
                else
                {
                    y1 = y2;
                    y2 = y1 + (nCount - 1) * jinterval * 0.001f;
                    string strDens = jinterval.ToString() + "x" + (nCount - 1).ToString();
                    MarkInter(instTran, pEle, x1, y1, x2, y2, strDens);
                }
            }

            y1 = y2;
            y2 = y1 + SteelLen2;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            y1 = y2;
            y2 = y1 + 0.1f;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            y1 = y2;
            y2 = 0.5f * b;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            // The left-hand chain runs downward from the top edge. Its first segment is 0.12,
            // matching the 0.02 + 0.1 end of the right-hand chain.
            x1 = -0.5f * a - allDeta;
            x2 = x1;
            y1 = 0.5f * b;
            y2 = 0.5f * b - 0.02f - 0.1f;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            y1 = y2;
            float fdw = TEleSteelSlab.m_fDownWide;
            // The first three terms plus half of SteelLen and half the gaps equal the last bar
            // position of the right-hand band. Half of m_fDownWide and a further 0.005 are then
            // taken off. With the numbers above, the last bar is at 0.335 before that offset.
            y2 = -0.5f * b + ydW + 0.09f + 0.5f * SteelLen + 0.5f * (nCount - 1) * jinterval * 0.001f - 0.5f * fdw - 0.005f;
            MarkInter(instTran, pEle, x1, y1, x2, y2, null);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Draws the edge-strip reinforcement plan, with chains along the left, right and outer
        /// edges. Each chain uses positions filled into sDensiPot by the density helpers.
        /// </summary>
        public void DrawBalconyEdgeSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))//实例化失败
            {
                return;
            }

            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;

            float a = 0, b = 0, c = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBalconySize(pFamilyInstance, ref a, ref b, ref c))
            {
                return;
            }

            float wqB, wqW, wqD, ydW, ydD;
            wqB = wqW = 0.20f;
            ydW = 0.50f;
            wqD = 0.110f;
            ydD = 0.33f;

            if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pFamilyInstance, ref wqB, ref wqW, ref ydW, ref wqD, ref ydD))
            {
                return;
            }

            Transform instTran = pFamilyInstance.GetTransform();
            string sView = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sView = pFamilyInstance.Symbol.Name + "配筋平面图(封边)";

            Parameter rotateAngleP = pEle.get_Parameter((BuiltInParameter)(-1001360));//旋转角

            float rotateAngle = 0;
            if (rotateAngleP != null)
            {
                double fAngl = rotateAngleP.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref rotateAngle, fAngl);
            }

            //新建板大样视图
            View newView = TGsGlobal.States.GraphGroup.FormPartPMView("预制阳台平面图", sView, pFamilyInstance.LevelId, rotateAngle, 0, -0.01f, -ydD, false);
            newView.DetailLevel = ViewDetailLevel.Medium; //把细节设置为中等
            newView.DisplayStyle = DisplayStyle.Wireframe;//线框视图

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = newView;

            Parameter newname = newView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (newname != null)
            {
                newname.Set("配筋平面图(封边)");
            }
            //隐藏板轮廓线
            Category altobj = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Settings.Categories.get_Item((BuiltInCategory)(-2000200));
            // The category is hidden only in the new view, and this must happen before any
            // drawing.
            newView.SetCategoryHidden(altobj.Id, true);

            float x1 = 0, y1 = 0, x2 = 0, y2 = 0, allDeta = 0;
            allDeta = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            //左侧封边
            List<float> sDensiPot = new List<float>();
            // gmDist is passed to both side-strip calls. The positions returned are offsets from
            // the strip start at y = −0.5·b + ydW.
            float gmDist = 0.28f;
            if (b - ydW - wqB > 0.05f)
            {
                // A side chain is drawn only for strips longer than 0.05, using the same test as
                // the slab plan.
                GetLeftRightEdgeDensityPos(b - ydW - wqB, gmDist, sDensiPot);

                x1 = -0.5f * a - allDeta;
                x2 = x1;
                y2 = -0.5f * b + ydW;

                if (sDensiPot.Count > 0)
                {
                    // Each pass draws the segment from the previous point to position i. Runs of
                    // four or more equal gaps collapse into one labelled segment, and the loop
                    // skips past the gaps that were merged.
                    for (int i = 0; i < sDensiPot.Count; i++)
                    {
                        y1 = -0.5f * b + ydW + sDensiPot[i];

                        int nTmp = 1;
                        int k;
                        // Two gaps count as equal when they differ by less than 1 mm. The run
                        // stops at the first later gap that differs.
                        for (k = i + 1; k < sDensiPot.Count; k++)
                        {
                            if (Math.Abs(y1 - y2 - (sDensiPot[k] - sDensiPot[k - 1])) >= 0.001f)
                                break;
                            nTmp++;
                        }

                        string strTmp;
                        // Example: offsets 0.05, 0.33, 0.61, 0.89 and 1.17 give a plain 0.05
                        // segment. They then give one segment from 0.05 to 1.17, labelled as the
                        // 0.28 gap in millimetres "x4".
                        if (nTmp >= 4)
                        {
                            strTmp = TGsGlobal.mTomm(y1 - y2) + "x" + nTmp;
                            // k − 1 is the last position in the run, so the labelled segment
                            // covers exactly nTmp gaps.
                            y1 = -0.5f * b + ydW + sDensiPot[k - 1];
                            MarkInter(instTran, pEle, x1, y1, x2, y2, strTmp);
                            i += (nTmp - 1);
                        }
                        else
                        {
                            MarkInter(instTran, pEle, x1, y1, x2, y2, null);
                        }

                        y2 = y1;
                    }

                    // A final unlabelled segment closes the chain at the end of the strip, at
                    // 0.5·b − wqB.
                    y1 = 0.5f * b - wqB;
                    MarkInter(instTran, pEle, x1, y1, x2, y2, null);
                }

                // The list is emptied so the right-hand strip and the outer edge can reuse it.
                sDensiPot.Clear();
            }

            //右侧封边
            if (b - ydW - wqW > 0.05f)
            {
                // This mirrors the left strip on x = 0.5·a + allDeta, with y1 and y2 swapped, so
                // each segment runs from y1 up to y2.
                GetLeftRightEdgeDensityPos(b - ydW - wqW, gmDist, sDensiPot);

                x1 = 0.5f * a + allDeta;
                x2 = x1;
                y1 = -0.5f * b + ydW;

                if (sDensiPot.Count > 0)
                {
                    for (int i = 0; i < sDensiPot.Count; i++)
                    {
                        y2 = -0.5f * b + ydW + sDensiPot[i];

                        int nTmp = 1;
                        int k;
                        for (k = i + 1; k < sDensiPot.Count; k++)
                        {
                            if (Math.Abs(y2 - y1 - (sDensiPot[k] - sDensiPot[k - 1])) >= 0.001f)
                                break;
                            nTmp++;
                        }

                        string strTmp;
                        if (nTmp >= 4)
                        {
                            strTmp = TGsGlobal.mTomm(y2 - y1) + "x" + nTmp;
                            y2 = -0.5f * b + ydW + sDensiPot[k - 1];
                            MarkInter(instTran, pEle, x1, y1, x2, y2, strTmp);
                            i += (nTmp - 1);
                        }
                        else
                        {
                            MarkInter(instTran, pEle, x1, y1, x2, y2, null);
                        }

                        y1 = y2;
                    }

                    y2 = 0.5f * b - wqW;
                    MarkInter(instTran, pEle, x1, y1, x2, y2, null);
                }

                sDensiPot.Clear();
            }

            //外封边
            float ext = 0, eytE = 0;
            // The outer-edge positions are offsets in x from −0.5·a. Both out values are not used
            // after this call.
            GetOutEdgeDensityPos(wqB, wqW, ydW, a, b, sDensiPot, out ext, out eytE);

            // The outer chain runs along the bottom edge at y = −0.5·b − allDeta. It uses the same
            // run-grouping as the side strips.
            y1 = -0.5f * b - allDeta;
            y2 = y1;
            x1 = -0.5f * a;
            if (sDensiPot.Count > 0)
            {
                for (int i = 0; i < sDensiPot.Count; i++)
                {
                    x2 = -0.5f * a + sDensiPot[i];

                    int nTmp = 1;
                    int k;
                    for (k = i + 1; k < sDensiPot.Count; k++)
                    {
                        if (Math.Abs(x2 - x1 - (sDensiPot[k] - sDensiPot[k - 1])) >= 0.001f)
                            break;
                        nTmp++;
                    }

                    string strTmp;
                    if (nTmp >= 4)
                    {
                        strTmp = TGsGlobal.mTomm(x2 - x1) + "x" + nTmp;
                        x2 = -0.5f * a + sDensiPot[k - 1];
                        MarkInter(instTran, pEle, x1, y1, x2, y2, strTmp);
                        i += (nTmp - 1);
                    }
                    else
                    {
                        MarkInter(instTran, pEle, x1, y1, x2, y2, null);
                    }

                    x1 = x2;
                }

                // This chain always ends at the corner x = 0.5·a, and it is drawn only when
                // positions were returned.
                x2 = 0.5f * a;
                MarkInter(instTran, pEle, x1, y1, x2, y2, null);

                sDensiPot.Clear();
            }

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Creates section view "3", a thin cross-section through the balcony at one top-bar
        /// position. It then draws four dimensions and up to five bar tags on it.
        /// </summary>
        public void DrawBalconySect33(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))//实例化失败
            {
                return;
            }

            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;

            float a = 0, b = 0, c = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBalconySize(pFamilyInstance, ref a, ref b, ref c))
            {
                return;
            }

            float wqB, wqW, wqD, ydW, ydD;
            wqB = wqW = 0.20f;
            ydW = 0.50f;
            wqD = 0.110f;
            ydD = 0.33f;

            if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pFamilyInstance, ref wqB, ref wqW, ref ydW, ref wqD, ref ydD))
            {
                return;
            }

            string strView = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // This is the exact name FormBalconyJGSteel searches for among section views.
            strView = "3";

            BoundingBoxXYZ boundingBox = new BoundingBoxXYZ();

            Transform transform = pFamilyInstance.GetTransform();
            // The section looks along the instance's negative X axis, with the instance Z axis as
            // up and the negative Y axis as right. These three axes form a right-handed frame,
            // because (−Y) × Z = −X.
            Transform tran = Transform.Identity;
            tran.BasisZ = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
            tran.BasisY = new XYZ(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);
            tran.BasisX = new XYZ(-transform.BasisY.X, -transform.BasisY.Y, -transform.BasisY.Z);

            float posX, posY = 0;
            float upInterval;
            upInterval = TEleSteelSlab.m_fUpInterval;
            float endDist = TEleSteelSlab.m_fEndDist;
            // The target cut is a quarter of the distance from the centre to the right strip. Its
            // x value is then snapped to the top-bar grid below.
            posX = (0.5f * a - ydW) / 4;
            // Adding 0.5 before truncating rounds to the nearest bar when the value is positive.
            // Example: a = 2.4, ydW = 0.5, endDist 0.05, spacing 0.2. The grid start is −0.65 and
            // the target is 0.175, giving (0.825 / 0.2) + 0.5, which is 4.625 and truncates to 4.
            // posX is then 0.15.
            int nCount = (int)((posX - (-0.5f * a + ydW + endDist)) / upInterval + 0.5f);
            posX = -0.5f * a + ydW + endDist + nCount * upInterval;
            double dbsobj = 0, dzbsobj = 0, obj = 0;
            // The section origin is the point (posX, 0) in instance coordinates, converted with
            // UserToDevice and then moved into model space by the instance transform.
            UserToDevice(posX, posY, ref obj, ref dbsobj);
            XYZ location = new XYZ(obj, dbsobj, 0);

            if (transform != null)
            {
                location = transform.OfPoint(location);
            }

            tran.Origin = location;
            boundingBox.Transform = tran;

            float allDeta = 0;
            allDeta = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // obj and dbsobj are reused. obj becomes the box half-width across the balcony, and
            // dzbsobj becomes a depth of half a top-bar spacing on each side of the cut.
            UserToDevice(0.5f * b + 10 * allDeta, 0.5f * upInterval, ref obj, ref dzbsobj);

            float heit = 0;
            heit = wqD + c;
            // The box is symmetric about the instance level, so its half-height must cover both
            // the top at wqD + c and the bottom at −ydD.
            if (heit < ydD)
                heit = ydD;
            UserToDevice(heit + 10 * allDeta, ref dbsobj);

            // The box spans minus to plus each half-extent. The clip depth shows only a slice one
            // bar spacing thick, such as ±0.1 for a 0.2 spacing.
            boundingBox.Min = new XYZ(-obj, -dbsobj, -dzbsobj);
            boundingBox.Max = new XYZ(obj, dbsobj, dzbsobj);

            // View creation needs the finished box, so every extent above has to be set first.
            View newView = TGsGlobal.States.GraphGroup.FormPartSectView("预制阳台剖面图", strView, boundingBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = newView;//剖面图

            Parameter newname = newView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (newname != null)
            {
                newname.Set("3-3");
            }

            float tposx = posX;
            float tposy1, tposz1, tposy2, tposz2;
            tposy1 = tposy2 = -(0.5f * b + allDeta);
            tposz1 = -ydD;
            tposz2 = wqD + c;
            // The 3D MarkInter overload takes the two measured points, then the same two points
            // shifted by 6·allDeta. This first dimension gives the overall height from −ydD to wqD
            // + c on the outer face, offset outward in −y.
            MarkInter(transform, pEle, tposx, tposy1, tposz1, tposx, tposy2, tposz2, tposx, tposy1 - 6 * allDeta, tposz1, tposx, tposy2 - 6 * allDeta, tposz2, null);

            // This dimension gives the full width b along the top surface, drawn above it.
            tposz1 = tposz2 = wqD + c + allDeta;
            tposy1 = 0.5f * b;
            tposy2 = -0.5f * b;
            MarkInter(transform, pEle, tposx, tposy1, tposz1, tposx, tposy2, tposz2, tposx, tposy1, tposz1 + 6 * allDeta, tposx, tposy2, tposz2 + 6 * allDeta, null);

            // This 0.32 segment starts at the inner face of the ydW strip and lies just below the
            // top surface.
            tposz1 = tposz2 = wqD + c - 3 * allDeta;
            tposy1 = -0.5f * b + ydW + 0.32f;
            tposy2 = -0.5f * b + ydW;
            MarkInter(transform, pEle, tposx, tposy1, tposz1, tposx, tposy2, tposz2, tposx, tposy1, tposz1 + 6 * allDeta, tposx, tposy2, tposz2 + 6 * allDeta, null);

            // This 0.10 projection beyond 0.5·b is measured at the base level and drawn below it.
            tposz1 = tposz2 = -allDeta;
            tposy1 = 0.5f * b;
            tposy2 = 0.5f * b + 0.10f;
            MarkInter(transform, pEle, tposx, tposy1, tposz1, tposx, tposy2, tposz2, tposx, tposy1, tposz1 - 6 * allDeta, tposx, tposy2, tposz2 - 6 * allDeta, null);

            //标注构件所列
            float tagposX, tagposY, tagposZ;
            // Tags are drawn only for filled bar slots. Each sits in the cut plane at posX, at a
            // fixed offset from the strip face, top or bottom.
            if (TEleSteelSlab.m_pSteels[0] != null)
            {
                tagposX = posX;
                tagposY = -0.5f * b + ydW + 0.08f;
                tagposZ = c + 0.07f + 8 * allDeta;
                AddATag(transform, newView, TEleSteelSlab.m_pSteels[0], tagposX, tagposY, tagposZ, 810);
            }

            // Slots 8 and 9 share the same y just inside the strip face. One tag sits above the
            // top at wqD + c and the other below the bottom at −ydD.
            if (TEleSteelSlab.m_pSteels[8] != null)
            {
                tagposX = posX;
                tagposY = -0.5f * b + ydW - 0.035f;
                tagposZ = wqD + c + 4 * allDeta;
                AddATag(transform, newView, TEleSteelSlab.m_pSteels[8], tagposX, tagposY, tagposZ, 810);
            }

            if (TEleSteelSlab.m_pSteels[9] != null)
            {
                tagposX = posX;
                tagposY = -0.5f * b + ydW - 0.035f;
                tagposZ = -ydD - 4 * allDeta;
                AddATag(transform, newView, TEleSteelSlab.m_pSteels[9], tagposX, tagposY, tagposZ, 810);
            }

            // The height of this tag comes from TEleSteelSlab.m_fSteel11Z rather than from the
            // balcony sizes.
            if (TEleSteelSlab.m_pSteels[10] != null)
            {
                tagposX = posX;
                tagposY = -0.5f * b - 4 * allDeta;
                tagposZ = TEleSteelSlab.m_fSteel11Z;
                AddATag(transform, newView, TEleSteelSlab.m_pSteels[10], tagposX, tagposY, tagposZ, 810);
            }

            // This tag sits two thirds of ydD below the instance level, just inside the ydW strip.
            if (TEleSteelSlab.m_pSteels[11] != null)
            {
                tagposX = posX;
                tagposY = -0.5f * b + ydW + 4 * allDeta;
                tagposZ = -ydD * 2 / 3;
                AddATag(transform, newView, TEleSteelSlab.m_pSteels[11], tagposX, tagposY, tagposZ, 810);
            }

            // The drawing target is cleared so that later canvas calls do not draw into this
            // section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
