/*
 * Builds a Revit drawing sheet for a precast wall family instance and routes parapet wall rebar
 * work to one of four builders. FormPreWallJGSteelForTwoHole finds any sheet with the same number
 * and deletes it, creates a new sheet, then places existing views and one schedule onto it by
 * name. Positions are offsets from an anchor point, scaled by the two values that UserToDevice
 * returns. SteelParapetWall reads substrings of the family name and calls one of four methods.
 * Both methods use the shared document and transaction state in TGsGlobal.States, so a transaction
 * must already be open when they run.
 */
namespace PrivoNia
{
    using Autodesk.Revit.DB;
    using System;
    using System.Collections.Generic;

    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Places views on a sheet numbered "2." plus the family type name. The view numbers picked
        /// by the caller choose the views: zero or a negative number means that slot is left empty.
        /// For each name, only the first matching view is placed.
        /// </summary>
        public void FormPreWallJGSteelForTwoHole(Element pEle, int iTopSectViewNo, int iVertSectNo, int[] iHornSectNos, int[] iVertSectNos)
        {
            // The check compares the exact runtime type. Any element whose type is not exactly
            // FamilyInstance makes the method return before it changes anything.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance symbol = (FamilyInstance) pEle;
            float width = 0f;
            float height = width;
            float depth = width;
            height = width;
            // When the size lookup fails, the method returns before any sheet is deleted or
            // created.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(symbol, ref height, ref depth, ref width))
            {
                return;
            }
            string str = "";
            str = "预制墙配筋图";
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewSheet));
            IList<Element> list = collector.ToElements();
            // Any earlier sheet with the same number, whatever its name, is deleted so the sheet
            // is rebuilt from scratch. Deleting inside this loop is fine because the list was
            // taken before the loop.
            foreach (Element element2 in list)
            {
                ViewSheet elementSheet = element2 as ViewSheet;
                if (elementSheet.SheetNumber.Equals("2." + symbol.Symbol.Name))
                {
                    // The view that is active cannot be deleted. So the method first switches to
                    // the first plan view that is not a template.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == elementSheet.Id)
                    {
                        FilteredElementCollector co = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        co.OfClass(typeof(ViewPlan));
                        foreach (Element element4 in co.ToElements())
                        {
                            ViewPlan viewDeleted = element4 as ViewPlan;
                            if (!viewDeleted.IsTemplate && (elementSheet.Id != viewDeleted.Id))
                            {
                                // UIDocument.ActiveView cannot be set while a transaction is open.
                                // The method commits the current transaction, switches the view,
                                // then starts a new one under the same name so the code that
                                // follows still runs inside a transaction.
                                string namePrev = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                this.m_activeUIDocument.ActiveView = viewDeleted;
                                TGsGlobal.States.Start(namePrev, false);
                                break;
                            }
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(elementSheet.Id);
                }
            }
            // Passing InvalidElementId creates the sheet with no title block.
            ViewSheet viewSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            viewSheet.SheetNumber = "2." + symbol.Symbol.Name;
            viewSheet.Name = str;
            // The anchor is half the outline's width and half its height. It is not Min plus half
            // the size, so it only lands at the true centre when the outline's minimum is at the
            // origin.
            UV viewportCenter = new UV((viewSheet.Outline.Max.U - viewSheet.Outline.Min.U) / 2f, (viewSheet.Outline.Max.V - viewSheet.Outline.Min.V) / 2f);
            float u = 0.5f;
            float v = 0.39999998f;
            double x, y;
            x = y = 0.0;
            // x and y are filled from the fixed pair (0.5, 0.4). Every viewport offset below is a
            // multiple of these two values.
            UserToDevice(u, v, ref x, ref y);
            FilteredElementCollector elements = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            elements.OfClass(typeof(ViewSection));
            list = elements.ToElements();
            str = "配筋图";
            // Only the first section view with this fixed name is placed, left of the anchor by
            // 0.3x. Its section markers are then hidden through HideSectionInView.
            foreach (Element element5 in list)
            {
                if (element5.Name.Equals(str))
                {
                    Viewport target = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element5.Id, new XYZ(viewportCenter.U - (0.3 * x), viewportCenter.V, 0.0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref target, "GS-视图名称+视图比例");
                    ViewSection section = element5 as ViewSection;
                    this.HideSectionInView("视图", section);
                    break;
                }
            }
            str = "1";
            // The same list of section views is searched again. The view named "1" goes directly
            // below the main view, 0.33y down.
            foreach (Element element6 in list)
            {
                if (element6.Name.Equals(str))
                {
                    Viewport viewport2 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element6.Id, new XYZ(viewportCenter.U - (0.3 * x), viewportCenter.V - (0.33 * y), 0.0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport2, "GS-视图名称+视图比例");
                    break;
                }
            }
            // The top section goes above the main view, 0.33y up. A number of zero or less skips
            // it.
            if (iTopSectViewNo > 0)
            {
                str = iTopSectViewNo.ToString();
                foreach (Element element7 in list)
                {
                    if (element7.Name.Equals(str))
                    {
                        Viewport viewport3 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element7.Id, new XYZ(viewportCenter.U - (0.3 * x), viewportCenter.V + (0.33 * y), 0.0));
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport3, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            // The vertical section sits just right of the anchor, at U + 0.025x.
            if (iVertSectNo > 0)
            {
                str = iVertSectNo.ToString();
                foreach (Element element8 in list)
                {
                    if (element8.Name.Equals(str))
                    {
                        Viewport viewport4 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element8.Id, new XYZ(viewportCenter.U + (0.025 * x), viewportCenter.V, 0.0));
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport4, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            // Horizontal sections form a column at U + 0.5x and move up 0.11y per index. For
            // example, index 2 lands at V + 0.22y. A skipped entry still uses up its index, so its
            // slot stays empty.
            for (int i = 0; i < iHornSectNos.Length; i++)
            {
                if (iHornSectNos[i] > 0)
                {
                    str = iHornSectNos[i].ToString();
                    foreach (Element element9 in list)
                    {
                        if (element9.Name.Equals(str))
                        {
                            Viewport viewport5 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element9.Id, new XYZ(viewportCenter.U + (0.5 * x), viewportCenter.V + ((0.11 * y) * i), 0.0));
                            TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport5, "GS-视图名称+视图比例");
                            break;
                        }
                    }
                }
            }
            // Vertical sections form a row 0.2y below the anchor, starting at U + 0.45x. For
            // example, index 1 lands at U + 0.55x.
            for (int j = 0; j < iVertSectNos.Length; j++)
            {
                if (iVertSectNos[j] > 0)
                {
                    str = iVertSectNos[j].ToString();
                    foreach (Element element10 in list)
                    {
                        if (element10.Name.Equals(str))
                        {
                            Viewport viewport6 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element10.Id, new XYZ((viewportCenter.U + (0.45 * x)) + ((0.1 * x) * j), viewportCenter.V - (0.2 * y), 0.0));
                            TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport6, "GS-视图名称+视图比例");
                            break;
                        }
                    }
                }
            }
            // The 3D view is found by the family type name plus a fixed suffix. Its label type
            // omits the scale that the section labels show.
            FilteredElementCollector c = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            c.OfClass(typeof(View3D));
            list = c.ToElements();
            str = symbol.Symbol.Name + "墙三维配筋示意图";
            foreach (Element element11 in list)
            {
                if (element11.Name.Equals(str))
                {
                    Viewport viewport7 = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element11.Id, new XYZ(viewportCenter.U + (0.25 * x), viewportCenter.V + (0.1 * y), 0.0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport7, "GS-视图名称");
                    break;
                }
            }
            FilteredElementCollector collector3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector3.OfClass(typeof(ViewSchedule));
            list = collector3.ToElements();
            str = "预制墙钢筋表";
            foreach (Element element12 in list)
            {
                if (element12.Name.Equals(str))
                {
                    // The schedule is placed with ScheduleSheetInstance instead of Viewport. It is
                    // the last item, so returning here ends the method just as a break would.
                    ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, element12.Id, new XYZ(viewportCenter.U + (0.1 * x), viewportCenter.V - (0.2 * y), 0.0));
                    return;
                }
            }
        }

        /// <summary>
        /// Picks a parapet wall rebar builder from two substring tests on the family name. Elements
        /// that are not exactly FamilyInstance are ignored.
        /// </summary>
        public void SteelParapetWall(Element pEle)
        {
            if (pEle.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance symbol = (FamilyInstance) pEle;
                // The corner test comes first, and the wall-body test then splits each branch.
                // This gives four outcomes: corner with body, corner without, plain with body,
                // plain without.
                if (symbol.Symbol.Family.Name.Contains("有拐角"))
                {
                    if (symbol.Symbol.Family.Name.Contains("墙身"))
                    {
                        this.SteelParapetWallForCornerBranch(pEle);
                    }
                    else
                    {
                        this.SteelParapetWallForCornerSlab(pEle);
                    }
                }
                else if (symbol.Symbol.Family.Name.Contains("墙身"))
                {
                    this.SteelParapetWallForBranch(pEle);
                }
                else
                {
                    this.SteelParapetWallForSlab(pEle);
                }
            }
        }
    }
}
