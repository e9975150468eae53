/*
 * Rebuilds the reinforcement drawing sheet of one precast beam-wall family instance inside a Revit
 * document, extending the partial TGraphGroup class. The method first checks that the element is a
 * FamilyInstance and that GetPreBeamWallSize succeeds. It then deletes any sheet already numbered
 * for the instance's type, moving the active view away from it first if needed. Next it creates a
 * fresh sheet and looks up section views, a 3D view and a schedule by exact name. Each match is
 * placed at a fixed offset from the sheet center, scaled by the factors that UserToDevice returns.
 * It relies on a transaction already running in TGsGlobal.States.m_ptransAction, because it may
 * commit and restart it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Builds the reinforcement sheet for one precast beam-wall instance: it removes any
        /// earlier sheet with the same number, then places the section views, the 3D rebar
        /// view and the rebar schedule on a new sheet. A view or schedule is placed only when one
        /// with the expected name exists, and any number argument of zero or less is skipped.
        /// </summary>
        public void FormPreBeamWallJGSteelForOneHole(Element pEle, int iBottomSectViewNo, int iTopSectViewNo, int iVertSectNo, int[] iHornSectNos, int[] iVertSectNos)
        {
            // Only family instances carry the Symbol and transform used below; any other element
            // type leaves the document untouched.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFamilyIns = (FamilyInstance)pEle;
            float fWidth, fHeight, fThick;
            fWidth = fHeight = fThick = 0;
            // A false result from the size lookup aborts before any sheet is deleted or created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pEle, ref fWidth, ref fHeight, ref fThick))
                return;
            String strSheetName = "";
            strSheetName = "预制梁墙配筋图";
            // Every existing sheet is collected so that an old copy for this type can be found.
            // ToElements returns a list, so deleting inside the loop does not disturb the
            // iteration.
            FilteredElementCollector col = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col.OfClass(typeof(ViewSheet));

            IList<Element> viewSheets = col.ToElements();
            ViewSheet viewSheetExist;
            foreach (Element ele in viewSheets)
            {
                viewSheetExist = ele as ViewSheet;
                // A sheet counts as this element's when its number ("2." plus the type name)
                // matches, whatever its name, so sheets of other types are kept.
                if (viewSheetExist.SheetNumber.Equals("2." + pFamilyIns.Symbol.Name))
                {
                    // The active view cannot be deleted. When the old sheet is showing, the first
                    // non-template plan view becomes active instead.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == viewSheetExist.Id)
                    {
                        FilteredElementCollector colView = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        colView.OfClass(typeof(ViewPlan));
                        IList<Element> viewPlans = colView.ToElements();
                        foreach (Element eleView in viewPlans)
                        {
                            ViewPlan viewPlan = eleView as ViewPlan;
                            if (!viewPlan.IsTemplate && viewSheetExist.Id != viewPlan.Id)
                            {
                                    // UIDocument.ActiveView cannot be changed while a transaction
                                    // is open. The current one is therefore committed, the view is
                                    // switched, and a transaction is restarted under the same name
                                    // so the caller's later commit still has one to close.
                                    string strName=TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = viewPlan;
                                TGsGlobal.States.Start(strName, false);
                                break;
                            }
                        }
                    }
                    // Removing the old sheet also frees its section and 3D views. Viewport.Create
                    // rejects a view that is already placed on another sheet.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(viewSheetExist.Id);
                }
            }
            // InvalidElementId creates the sheet without a title block.
            ViewSheet viewSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ElementId.InvalidElementId);

            // The number must repeat the format used in the search above, so that a later run
            // finds and replaces this sheet.
            viewSheet.SheetNumber = "2." + pFamilyIns.Symbol.Name;

            viewSheet.Name = strSheetName;

            // The center is half the outline's width and height, measured from the sheet origin.
            // All viewport positions below are offsets from this point, multiplied by the two
            // scale factors.
            UV center = new UV((viewSheet.Outline.Max.U - viewSheet.Outline.Min.U) / 2,
                (viewSheet.Outline.Max.V - viewSheet.Outline.Min.V) / 2);
            float x, y;
            x = 0.5f;
            y = 0.39999998f;
            double dModelScale, dModelScale1;
            dModelScale = dModelScale1 = 0;
            // UserToDevice fills dModelScale (horizontal) and dModelScale1 (vertical) from the
            // fractions x and y. Every offset below is a multiple of one of these.
            UserToDevice(x, y, ref dModelScale, ref dModelScale1);
            XYZ pt = new XYZ(0, 0, 0);
            Transform pTrans = pFamilyIns.GetTransform();
            if ((object)pTrans != null)
                pt = pTrans.OfPoint(pt);

            // Section views are matched by their exact Name, and viewSheets is reused to hold
            // them. In each search only the first match is placed, because of the break.
            FilteredElementCollector col1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col1.OfClass(typeof(ViewSection));

            viewSheets = col1.ToElements();
            strSheetName = "配筋图";
            //梁墙配筋图
            foreach (Element ele in viewSheets)
            {
                if (ele.Name.Equals(strSheetName))
                {
                    // The main section sits in the upper-left column, at U − 0.25·scale and V +
                    // 0.5·scale1.
                    Viewport viewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(center.U - 0.25 * dModelScale, center.V + 0.5 * dModelScale1, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport, "GS-视图名称+视图比例");
                    ViewSection viewSection = ele as ViewSection;
                    // HideSectionInView is given this section view and the string argument, after
                    // the view has been placed.
                    this.HideSectionInView("视图", viewSection);
                    break;
                }
            }
            // The section view named "1" always goes on the sheet when it exists. It sits below
            // the main view in the same column, at V + 0.25·scale1.
            strSheetName = "1";
            foreach (Element ele in viewSheets)
            {
                if (ele.Name.Equals(strSheetName))
                {
                    Viewport viewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(center.U - 0.25 * dModelScale, center.V + 0.25 * dModelScale1, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport, "GS-视图名称+视图比例");
                    break;
                }
            }
            // A number of zero or less means no bottom section. Otherwise the view whose name is
            // that number goes in the left column at V + 0.15·scale1.
            if (iBottomSectViewNo > 0)
            {
                strSheetName = iBottomSectViewNo.ToString();
                foreach (Element ele in viewSheets)
                {
                    if (ele.Name.Equals(strSheetName))
                    {
                        Viewport viewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(center.U - 0.25 * dModelScale, center.V + 0.15 * dModelScale1, 0));
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            // The top section goes lowest in the left column, level with the center (V + 0).
            if (iTopSectViewNo > 0)
            {
                strSheetName = iTopSectViewNo.ToString();
                foreach (Element ele in viewSheets)
                {
                    if (ele.Name.Equals(strSheetName))
                    {
                        Viewport viewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(center.U - 0.25 * dModelScale, center.V - 0.0*dModelScale1, 0));
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            // The vertical section sits to the right of the left column, at U + 0.025·scale, level
            // with the main view.
            if (iVertSectNo > 0)
            {
                strSheetName = iVertSectNo.ToString();
                foreach (Element ele in viewSheets)
                {
                    if (ele.Name.Equals(strSheetName))
                    {
                        Viewport viewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(center.U + 0.025 * dModelScale, center.V + 0.5 * dModelScale1, 0));
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            // Horizontal sections are stacked in a column at the center U, each 0.11·scale1 lower
            // than the one before. For example, j = 0, 1 and 2 land at V + 0.25, 0.14 and 0.03
            // times scale1. Entries of zero or less are skipped, but they still use up their slot.
            // The array must not be null.
            for (int j = 0; j < iHornSectNos.Length; j++)
            {
                if (iHornSectNos[j] > 0)
                {
                    strSheetName = iHornSectNos[j].ToString();
                    foreach (Element ele in viewSheets)
                    {
                        if (ele.Name.Equals(strSheetName))
                        {
                            Viewport viewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(center.U + 0.0 * dModelScale, center.V + 0.25 * dModelScale1 - 0.11 * dModelScale1 * j, 0));
                            TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport, "GS-视图名称+视图比例");
                            break;
                        }
                    }
                }
            }
            FilteredElementCollector col2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col2.OfClass(typeof(View3D));

            viewSheets = col2.ToElements();
            // The 3D view name is built from the type name, so each beam-wall type is matched to
            // its own 3D view.
            strSheetName = pFamilyIns.Symbol.Name+"梁墙三维配筋示意图";
            //梁墙三维配筋示意图
            foreach (Element ele in viewSheets)
            {
                if (ele.Name.Equals(strSheetName))
                {
                    Viewport viewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id, ele.Id, new XYZ(center.U + 0.25 * dModelScale, center.V + 0.5 * dModelScale1, 0));
                    // This label variant shows only the view name, unlike the sections, whose
                    // label also shows the scale.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref viewport, "GS-视图名称");
                    break;
                }
            }

            FilteredElementCollector col3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            col3.OfClass(typeof(ViewSchedule));
            viewSheets = col3.ToElements();
            // The schedule is placed as a ScheduleSheetInstance rather than a Viewport, at U +
            // 0.1·scale and V + 0.3·scale1.
            strSheetName = "预制梁墙钢筋表";
            //预制梁墙钢筋表
            foreach (Element ele in viewSheets)
            {
                if (ele.Name.Equals(strSheetName))
                {
                    ScheduleSheetInstance pSchedInstance = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, viewSheet.Id,
                        ele.Id, new XYZ(center.U + 0.1 * dModelScale, center.V + 0.3 * dModelScale1, 0));
                    break;
                }
            }

        }
    }
}
