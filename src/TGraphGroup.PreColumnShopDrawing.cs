/*
 * Builds drawing content for one precast column family instance inside a Revit document, using the
 * active UI document held by the global graph group. Draw3DPreCol makes a shaded 3D view named
 * after the column type. DrawColSect33 makes a section view named "3" and adds several sets of
 * dimension-style marks along the column height and width. FormPreColJGWorkDraw then replaces any
 * sheet numbered after the column type and places onto a new sheet the views and schedules it
 * finds by exact name. Because of that, the two view builders must run before the sheet builder,
 * or their views are silently left off. The section builder also depends on shared state in
 * TGsGlobal and the static fields of TEleSteelCol.
 */
using System.Collections.Generic;
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.IFC;

using PrivoNia;
using System.IO;
using System.Windows;
namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Builds the sheet for the column's type and places the named views and schedules on it.
        /// Runs inside an open transaction from TGsGlobal.States, which it may commit and restart
        /// once. Each lookup takes the first element whose name matches exactly, so duplicate names
        /// are ignored past the first. A name with no match simply leaves that slot empty, and no
        /// error is raised.
        /// </summary>
        public void FormPreColJGWorkDraw(Element pEle)
        {
            // The check is on the exact runtime type, so any element that is not precisely a
            // FamilyInstance returns at once without changing the document.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFI = (FamilyInstance)pEle;
            float fUpLen = 0, fH, fDownLen;
            fDownLen = fUpLen = fH = 0;
            // GetPreColSize fills the height and the up and down lengths. If it returns false, the
            // method stops before any sheet is deleted, so a failed size lookup leaves existing
            // sheets intact.
            if (!TGsGlobal.States.GraphGroup.GetPreColSize(pEle, ref fH, ref fUpLen, ref fDownLen))
                return;
            string sName = "";
            sName = "预制柱加工图";
            FilteredElementCollector photoFilter = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            photoFilter.OfClass(typeof(ViewSheet));
            System.Collections.Generic.IList<Element> pEleLs = photoFilter.ToElements();
            string sViewTempName;
            ViewSheet pVS;
            foreach (Autodesk.Revit.DB.Element pE in pEleLs)
            {
                pVS = pE as ViewSheet;
                // Only a sheet whose number equals the column type name is replaced, whatever
                // its name, so sheets of other column types stay untouched.
                if (pVS.SheetNumber.Equals(pFI.Symbol.Name))
                {
                    // Revit does not allow deleting the active view, and it does not allow
                    // changing the active view while a transaction is open. So when the old sheet
                    // is showing, the open transaction is committed, the first non-template plan
                    // view becomes active, and a transaction with the same name is restarted. If
                    // no such plan view exists, the delete is still attempted.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pVS.Id)
                    {
                        FilteredElementCollector photoFilter1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        photoFilter1.OfClass(typeof(ViewPlan));
                        foreach (Element pEle1 in photoFilter1.ToElements())
                        {
                            ViewPlan pViewTemp = pEle1 as ViewPlan;
                            if (!pViewTemp.IsTemplate && pVS.Id != pViewTemp.Id)
                            {
                                string sTransName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = pViewTemp;
                                TGsGlobal.States.Start(sTransName, false);
                                break;
                            }
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pVS.Id);
                }
            }
            // An invalid title block id creates the sheet without a title block, so the outline
            // used below comes from the bare sheet.
            ViewSheet pViewSheet = Autodesk.Revit.DB.ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, Autodesk.Revit.DB.ElementId.InvalidElementId);
            pViewSheet.SheetNumber = pFI.Symbol.Name;
            pViewSheet.Name = sName;
            // pp is half the outline's width and height. Every viewport and schedule position
            // below is pp shifted by a fraction of fDeltaX and fDeltaY.
            UV pp = new UV((pViewSheet.Outline.Max.U - pViewSheet.Outline.Min.U) / 2, (pViewSheet.Outline.Max.V - pViewSheet.Outline.Min.V) / 2);
            float fOfsX, fOfsY;
            fOfsX= 0.5f;
            fOfsY = 0.39999998f;
            double fDeltaX, fDeltaY;
            fDeltaX = fDeltaY = 0;
                // The fixed user offsets are converted into fDeltaX and fDeltaY, which scale the
                // whole layout. Changing 0.5 or 0.39999998 moves every placement proportionally.
                UserToDevice(fOfsX, fOfsY, ref fDeltaX, ref fDeltaY);
            XYZ ptOrigin;
            Autodesk.Revit.DB.Transform pT;
            ptOrigin = new XYZ(0, 0, 0);
            pT = pFI.GetTransform();
            if (null != pT)
                ptOrigin= pT.OfPoint(ptOrigin);

            FilteredElementCollector pVViewFilter = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pVViewFilter.OfClass(typeof(ViewSection));
            pEleLs = pVViewFilter.ToElements();
            sViewTempName = "柱模板图";
            // Layout in multiples of fDeltaX and fDeltaY from pp: the template view and sections
            // "1" and "2" share column x = -0.15. They stack at y = +0.25, -0.05 and -0.25.
            // Section "3" sits at x = 0, y = +0.25, and the 3D view at x = +0.15, y = +0.25.
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U - 0.15 * fDeltaX, pp.V + 0.25 * fDeltaY, 0));
                    // Each viewport's label type is swapped after creation, since Viewport.Create
                    // assigns a default type.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            sViewTempName = "1";
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U - 0.15 * fDeltaX, pp.V - 0.05 * fDeltaY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            sViewTempName = "2";
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U - 0.15 * fDeltaX, pp.V - 0.25 * fDeltaY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            sViewTempName = "3";
            // Only ViewSection elements are searched here, so the section made by DrawColSect33
            // under the name "3" lands in this slot.
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    BoundingBoxUV bb = (pEle1 as ViewSection).Outline;
                    float fWidth, fHeight;
                    fWidth = (float)(bb.Max.U - bb.Min.U);
                    fHeight = (float)(bb.Max.V - bb.Min.V);
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U, pp.V + 0.25 * fDeltaY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            FilteredElementCollector pView3DFilter = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pView3DFilter.OfClass(typeof(View3D));
            pEleLs = pView3DFilter.ToElements();
            // This name is built the same way as in Draw3DPreCol, so the 3D view must already
            // exist for this type.
            sViewTempName = pFI.Symbol.Name + "柱三维示意图";
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U + 0.15 * fDeltaX, pp.V + 0.25 * fDeltaY, 0));
                    // Unlike the section viewports, the 3D viewport gets a label variant without
                    // the scale.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称");
                    break;
                }
            }
            FilteredElementCollector pScheduleFilter = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pScheduleFilter.OfClass(typeof(ViewSchedule));
            // pEleLs is reused for schedules. The three tables below share x = -0.05 * fDeltaX and
            // step down from pp.V.
            pEleLs = pScheduleFilter.ToElements();

            sViewTempName = "预制柱参数表";
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    ScheduleSheetInstance pTableSSI = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U - 0.05 * fDeltaX, pp.V, 0));
                    break;
                }
            }
            sViewTempName = "预制柱配筋表";
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    // The y offset is -0.5/7 of fDeltaY, about -0.071 * fDeltaY, just below the
                    // parameter table.
                    ScheduleSheetInstance pTableSSI = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U - 0.05 * fDeltaX, pp.V - 0.5 * fDeltaY / 7.0, 0));
                    break;
                }
            }
            sViewTempName = "预埋配件明细表";
            foreach (Element pEle1 in pEleLs)
            {
                if (pEle1.Name.Equals(sViewTempName))
                {
                    // The y offset is -1.55/7 of fDeltaY, about -0.221 * fDeltaY, the lowest of
                    // the three tables.
                    ScheduleSheetInstance pTableSSI = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id, pEle1.Id, new XYZ(pp.U - 0.05 * fDeltaX, pp.V - 1.55 * fDeltaY / 7.0, 0));
                    break;
                }
            }
        }
        //绘制3D图
        public void Draw3DPreCol(Element pEle)
        {
            // Creates the 3D view whose name FormPreColJGWorkDraw later looks up. Calling it twice
            // for one type relies on RENVEVEL.CreateView3D to deal with the existing name.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFI = (FamilyInstance)pEle;
            string sName = "";
            sName = pFI.Symbol.Name + "柱三维示意图";
            View3D pView3D = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sName);
            // A scale of 20 matches the canvas proportion that DrawColSect33 sets for its section.
            pView3D.Scale = 20;
            pView3D.DetailLevel = ViewDetailLevel.Fine; //View.DetailLevel 详细程度
            pView3D.DisplayStyle = DisplayStyle.Shading;
            SetSteelShowIn3DView(pEle, pView3D, true, true);
            // The description parameter may be absent, so it is written only when found.
            Parameter  pParamTemp=pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (null !=  pParamTemp)
                pParamTemp.Set("柱三维示意图");
        }
        //绘制3-3剖面图
        public void DrawColSect33(Element pEle)
        {
            // Creates section "3" across the column and adds marks in the column's local frame. It
            // runs in three groups: overall segments on the -Y side, stirrup-zone segments on the
            // +Y side, and one horizontal mark when m_pMJ2s slot 2 or 3 is set. The canvas view is
            // set while the marks are made and cleared at the end.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFI = (FamilyInstance)pEle;
            float fUpLen = 0, fH, fDownLen;
            fDownLen = fUpLen = fH = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreColSize(pEle, ref fH, ref fUpLen, ref fDownLen))
                return;
            string  sName = "";
            // The proportion drives fProportion below, so the marks' gap unit changes with it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;//绘制割面图比例设为20
            sName = "3";
            BoundingBoxXYZ sect = new BoundingBoxXYZ();
            //set transform to align with element
            Autodesk.Revit.DB.Transform pPreT = pFI.GetTransform();
            Autodesk.Revit.DB.Transform t = Autodesk.Revit.DB.Transform.Identity;
 
            // The section looks along the column's -X axis, with column Z as up and -Y as right.
            // Since (-Y) × Z = -X, the frame stays right-handed, as a section box transform must
            // be.
            t.BasisZ = new XYZ(-pPreT.BasisX.X, -pPreT.BasisX.Y, -pPreT.BasisX.Z);
            t.BasisY = new XYZ(pPreT.BasisZ.X, pPreT.BasisZ.Y, pPreT.BasisZ.Z);
            t.BasisX = new XYZ(-pPreT.BasisY.X, -pPreT.BasisY.Y, -pPreT.BasisY.Z);
            float fOfsX = -0.5f * fDownLen;
            float fOfsY = 0;
            // The origin is placed half the down length to one side and at half of the height plus
            // the up length.
            float fOfsZ =0.5f*(fH+ TEleSteelCol.m_fUpLen);
            double temp = 0;
            double fDeltaX, fDeltaY, fDeltaZ;
            fDeltaX = fDeltaY = fDeltaZ = temp;
            UserPAToFormElePosDouble(fOfsX, fOfsY, fOfsZ, ref fDeltaZ, ref fDeltaY, ref fDeltaX);
            
            XYZ pTempPnt;
           pTempPnt = new XYZ(fDeltaX, fDeltaY, fDeltaZ);
            if (null != pPreT)
                pTempPnt = pPreT.OfPoint(pTempPnt);
            t.Origin = pTempPnt;
            sect.Transform = t;
            float fProportion;
            // With proportion 20, fProportion = 0.02. Every gap below is a multiple of it, such as
            // the 6 * 0.02 = 0.12 offset between the two lines passed to MarkInter.
            fProportion = 0.001f* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // These are the section box half sizes: depth 0.1, width half the down length plus 5 *
            // fProportion, and height half of fH + fUpLen plus 2 * fProportion. Min and Max are
            // mirrored, so the box is centred on the origin.
            UserPAToFormElePosDouble(0.1f, 0.5f * fDownLen + 5.0f * fProportion, 0.5f * (fH + fUpLen) + 2.0f * fProportion, ref fDeltaZ, ref fDeltaY, ref fDeltaX);
            sect.Min = new XYZ(-fDeltaX, -fDeltaY, -fDeltaZ);
            sect.Max = new XYZ(fDeltaX, fDeltaY, fDeltaZ);
            View pView3= TGsGlobal.States.GraphGroup.FormPartSectView("预制柱剖面图", sName, sect);
            // The canvas holds this view for every MarkInter call below. It is reset to null at
            // the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView3;
            Parameter pParamTemp = pView3.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (null != pParamTemp)
                pParamTemp.Set("3-3");//设置视图中文名称
            float fBasePointX, fBasePointY, fBasePointZ,fEndPointX,fEndPointY,fEndPointZ;
            fBasePointX = fOfsX;
            fBasePointY = -0.5f * fDownLen;
            fBasePointZ = -fProportion;
            fEndPointX = fOfsX;
            fEndPointY = 0.5f*fDownLen;
            fEndPointZ = - fProportion;
            // The first mark spans the full width at Z = -fProportion. Its paired line sits 6 *
            // fProportion lower.
            MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY, fBasePointZ-6.0f* fProportion, fEndPointX, fEndPointY, fEndPointZ - 6.0f * fProportion);
            short iJDIn, iMJIn;
            // These are the default intervals in millimetres. They are used when TransDensity
            // fails or a returned cell is not a density cell.
            iJDIn = 100;
            iMJIn = 200;
            short iType = 2;
            TCell pJD, pMJ;
            pMJ = pJD = null;
            // SizeToStates writes the cell's values into the global parameter block. The interval
            // is read right after each call, so the two reads must stay in this order.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelCol.m_sDensitySteel,ref pJD,ref pMJ,ref iType))
            {
                if (null != pJD && pJD.GetCellType() == (char)TGsGlobal.CellType.density)
                {
                    pJD.SizeToStates();
                    iJDIn = TGsGlobal.WStates.Parameter.Density.interval;
                }
                if (null != pMJ && pMJ.GetCellType() == (char)TGsGlobal.CellType.density)
                {
                    pMJ.SizeToStates();
                    iMJIn = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }

            // The marks now sit on the +Y side, fProportion past the half width. They cover Z 0 to
            // 0.08 here and fH - 0.05 to fH next.
            fOfsY = 0.5f * fDownLen + fProportion;
            fOfsX = 0;
            fOfsZ = 0.08f;
            fBasePointY = fEndPointY = fOfsY;
            fBasePointZ = fOfsX;
            fEndPointZ = fOfsZ;
            MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY+ 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY+ 6.0f * fProportion, fEndPointZ);
            fOfsX = fH - 0.05f;
            fOfsZ = fH;
            fBasePointZ = fOfsX;
            fEndPointZ = fOfsZ;
            MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY + 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY + 6.0f * fProportion, fEndPointZ);

            // The range is in millimetres. It is capped so that, including the 0.08 start and 2 *
            // fProportion gap, it ends at or below mid-height. Example: fH = 3 and range 500 give
            // 0.5, under the cap of 1.38.
            float fDistance = 0.001f * TEleSteelCol.m_oJMRange;
            if (fDistance > 0.5f * fH - 0.08f - 2 * fProportion)
                fDistance = 0.5f * fH - 0.08f - 2 * fProportion;
            // Adding 0.99 before truncation rounds up. For example, 0.5 / 0.1 + 0.99 = 5.99 gives
            // 5, and 0.45 / 0.1 + 0.99 = 5.49 gives 5.
            int iCount=(int)(fDistance / (iJDIn * 0.001f) + 0.99f);
            if (iCount < 1)
                iCount = 1;
            fOfsX = 0.08f;
            fOfsZ = 0.08f + 2 * fProportion;
            fBasePointZ = fOfsX;
            fEndPointZ = fOfsZ;
             MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY + 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY + 6.0f * fProportion, fEndPointZ);

            fOfsX = fOfsZ;
            // fRetZ is the top of the lower dense zone. With the example it is 0.12 + 5 * 0.1 =
            // 0.62, and the mark text is "100x5".
            fOfsZ = fOfsX+ iCount * iJDIn * 0.001f ;
            float fRetZ = fOfsZ;
                string sMark;
            if (iCount == 1)
                MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fRetZ, fBasePointX, fBasePointY + 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY + 6.0f * fProportion, fRetZ);
            else
            {
                sMark = iJDIn.ToString() + "x" + iCount.ToString();
                MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fRetZ, fBasePointX, fBasePointY + 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY + 6.0f * fProportion, fRetZ,sMark);
            }
            if (fDistance > 0.5f * fH)
                fDistance = 0.5f * fH;
            // iCount is recomputed after capping at half the height. The example gives (0.5 -
            // 0.05) / 0.1 + 0.99 = 5.49, so 5. Its value is kept in iCount1 for the last mark.
            iCount = (int)((fDistance - 0.05f) / (iJDIn * 0.001f) + 0.99f);
            if (iCount < 2)
                iCount = 2;
            int i, iCount1 = iCount;
            int iRealCount = 0;
            fOfsX = fH - 0.05f;
            // The loop steps down from fH - 0.05 one interval at a time. It stops once within one
            // interval of mid-height or after iCount + 1 steps. Example: 6 steps reach 2.35, so
            // fRetMinX = 2.45 and the mark covers 2.45 to 2.95 as "100x5".
            for (i = 0; i <= iCount; i++)
            {
                iRealCount++;
                fOfsX -= iJDIn * 0.001f;
                if (fOfsX - 0.5f * fH < iJDIn * 0.001f)
                    break;
            }
            float fRetMinX = fOfsX + iJDIn * 0.001f;
            if (iRealCount == 2)
                MarkInter(pPreT, pEle, fEndPointX, fEndPointY,  fOfsX + iJDIn * 0.001f, fBasePointX, fBasePointY,  fH - 0.05f, fEndPointX, fEndPointY + 6.0f * fProportion, fOfsX + iJDIn * 0.001f, fBasePointX , fBasePointY + 6.0f * fProportion,  fH - 0.05f);
            else
            {
                sMark = iJDIn.ToString() + "x" + (iRealCount - 1).ToString();
                MarkInter(pPreT, pEle, fEndPointX, fEndPointY, fOfsX + iJDIn * 0.001f, fBasePointX, fBasePointY, fH - 0.05f, fEndPointX, fEndPointY + 6.0f * fProportion, fOfsX + iJDIn * 0.001f, fBasePointX, fBasePointY + 6.0f * fProportion, fH - 0.05f,sMark);
            }

            // This is what is left between the two dense zones. Example: 3 - 1 - 0.18 = 1.82,
            // which exceeds 0.2, so a middle mark is drawn.
            float fDistance1 = fH - fDistance * 2-0.08f-0.1f;
            if(fDistance1> 0.001f * iMJIn)
            {
                float fCenterZ = 0.5f * (fRetZ + fRetMinX);
                // Example: fCenterZ = (0.62 + 2.45) / 2 = 1.535 and iCount = 1.82 / 0.2 = 9.1,
                // truncated to 9. Then fS = 0.2 * 8 * 0.5 = 0.8, so the middle mark covers 0.735
                // to 2.335, labelled "200x8".
                iCount = (int)(fDistance1  / (0.001f * iMJIn));

                if (iCount < 1)
                    iCount = 1;
                float fS = 0;
                if (iCount > 1)
                {
                    fS = 0.001f * iMJIn * (iCount - 1) * 0.5f;
                    if (iCount == 2)
                        MarkInter(pPreT, pEle, fEndPointX, fEndPointY, fCenterZ - fS , fBasePointX, fBasePointY, fCenterZ + fS, fEndPointX, fEndPointY + 6.0f * fProportion, fCenterZ - fS , fBasePointX, fBasePointY + 6.0f * fProportion, fCenterZ + fS);
                    else
                    {
                        sMark = iMJIn.ToString() + "x" + (iCount - 1).ToString();
                        MarkInter(pPreT, pEle, fEndPointX, fEndPointY, fCenterZ - fS , fBasePointX, fBasePointY,  fCenterZ + fS, fEndPointX, fEndPointY + 6.0f * fProportion, fCenterZ - fS , fBasePointX, fBasePointY + 6.0f * fProportion,  fCenterZ + fS,sMark);
                    }
                }
                if (iCount > 0)
                {
                    // These two marks close the gaps between the dense zones and the middle zone,
                    // from 0.62 to 0.735 and from 2.335 to 2.45 in the example.
                    MarkInter(pPreT, pEle, fEndPointX, fEndPointY,  fRetZ, fBasePointX, fBasePointY, fCenterZ - fS, fEndPointX, fEndPointY + 6.0f * fProportion,   fRetZ, fBasePointX, fBasePointY + 6.0f * fProportion, fCenterZ - fS);
                    MarkInter(pPreT, pEle, fEndPointX, fEndPointY, fCenterZ + fS, fBasePointX, fBasePointY, fRetMinX, fEndPointX, fEndPointY + 6.0f * fProportion, fCenterZ + fS, fBasePointX, fBasePointY + 6.0f * fProportion, fRetMinX);
                }
            }
            else
            {
                MarkInter(pPreT, pEle,  fBasePointX, fBasePointY, fRetZ, fEndPointX, fEndPointY, fRetMinX, fEndPointX, fEndPointY + 6.0f * fProportion,   fRetZ, fBasePointX, fBasePointY + 6.0f * fProportion, fOfsX + iJDIn * 0.001f);
                
            }

     // The overall segments go on the -Y side: the lower extension, the main height and the upper
     // extension. An extension of 0.001 or less is not marked.
     fOfsY = -0.5f * fDownLen-fProportion;
            fOfsX = 0;
            fOfsZ = TEleSteelCol.m_fDownLen;
            fBasePointY = fEndPointY = fOfsY;
            fBasePointZ = fOfsX;
            fEndPointZ = fOfsZ;
            if (TEleSteelCol.m_fDownLen > 0.001f)
            MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY- 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY- 6.0f * fProportion, fEndPointZ);
            // The main segment starts at m_fDownLen, which is the end of the lower extension
            // whether or not that extension was marked.
            fBasePointZ= fEndPointZ;
            fEndPointZ = fH;
            MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY - 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY - 6.0f * fProportion, fEndPointZ);
            if (TEleSteelCol.m_fUpLen > 0.001f)
            {
                fBasePointZ= fH;
                fEndPointZ = fH + TEleSteelCol.m_fUpLen;          
                MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY - 6.0f * fProportion, fBasePointZ, fEndPointX, fEndPointY - 6.0f * fProportion, fEndPointZ);
            }

            // The bar count stays 0 unless TransSteel succeeds and returns one of the four steel
            // cell types. Only the first row's count is used below.
            if(null!= TEleSteelCol.m_pMJ2s[2]|| null != TEleSteelCol.m_pMJ2s[3])
            {
                sbyte iSteelNum = 0;
                float fRetY, fY;
                if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelCol.m_sHSteel, ref pJD, true))
                    if (null != pJD)
                    {
                        pJD.SizeToStates();
                        switch (pJD.GetCellType())
                        {
                            case (sbyte)TGsGlobal.CellType.steel:

                                iSteelNum = TGsGlobal.WStates.Parameter.Steel.number;
                                break;

                            case (sbyte)TGsGlobal.CellType.twoRowSteel:

                                iSteelNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                                sbyte iSteelNum1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;

                                break;
                            case (sbyte)TGsGlobal.CellType.plus2RowSteel:

                                iSteelNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                                iSteelNum1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                                sbyte iSteelNum2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;

                                break;

                            case (sbyte)TGsGlobal.CellType.plus3RowSteel:
                                iSteelNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                                iSteelNum2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                                sbyte iSteelNum3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                                sbyte iSteelNum4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;

                                break;
                        }
                    }     

                sbyte iEnd = iSteelNum;

                // This is the height of the horizontal mark. Example: 0.05 + 0.1 * 5 + 0.5 * 0.2 =
                // 0.65, with iCount1 carrying the count from the upper zone.
                fRetY = 0.05f + iJDIn * 0.001f * iCount1 + 0.5f * iMJIn * 0.001f;
                fY = 0;
                // An odd bar count starts the mark at Y = 0.05 instead of 0. The mark runs to the
                // half width, and its paired line is 6 * fProportion higher in Z.
                if (iEnd % 2 != 0)
                    fY +=  0.05f;
                fOfsY = fY;
                fBasePointX = fOfsX;
                fBasePointY = fOfsY;
                fBasePointZ = fRetY;
                fEndPointY= 0.5f*fDownLen;
                fEndPointZ = fBasePointZ;
                MarkInter(pPreT, pEle, fBasePointX, fBasePointY, fBasePointZ, fEndPointX, fEndPointY, fEndPointZ, fBasePointX, fBasePointY, fBasePointZ+ 6.0f * fProportion, fEndPointX, fEndPointY, fEndPointZ+ 6.0f * fProportion);

                    }

            // This clears the view set on the canvas earlier, so later drawing does not target
            // this section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
