/*
 * Builds the drawing set for one precast wall family instance in the active Revit document: two 3D
 * views, a right-side section with dimension marks, and two sheets that gather those views with
 * other sections and schedules found by name. The sheet methods look views up by exact name and
 * place only the first match. The 3D views from Draw3DPreWall and Draw3DPreWallSteel and the
 * section from DrawWallRightView must therefore exist before FormPreWallJGTemplate or
 * FormPreWallJGSteel run, or those viewports are left out without error. Each sheet is keyed by
 * its number, "1." or "2." plus the type name, and any existing sheet with that number is deleted
 * first. The sheet methods expect an open transaction in TGsGlobal.States.m_ptransAction, which
 * they may commit and restart.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Rebuilds the sheet numbered "2." plus the type name. It deletes any old sheet with that
        /// number, creates one with no title block, then places up to five sections, one 3D view
        /// and one schedule at fixed offsets from the sheet's half-size point. It returns without
        /// changes when the element is not exactly a FamilyInstance (subclasses fail the GetType
        /// test) or when GetPreWallSize reports false; the three lengths it fills are used only for
        /// that check here.
        /// </summary>
        public void FormPreWallJGSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pIns = (FamilyInstance)pEle;
            float fUpLen = 0, fArmLen, fDownLen;
            fUpLen = fDownLen = fArmLen = 0f;
            bool fHaveSemi = TGsGlobal.States.GraphGroup.GetPreWallSize(pIns, ref fUpLen, ref fArmLen, ref fDownLen);
            if (!fHaveSemi)
            {
                return;
            }

            var vSheetName = "";
            vSheetName = "预制墙配筋图";

            FilteredElementCollector vSheetCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vSheetCollector.OfClass(typeof(ViewSheet));
            System.Collections.Generic.IList<Element> vSheetElements = vSheetCollector.ToElements();
            foreach (Element pFloorEle in vSheetElements)
            {
                ViewSheet pViewSheet = pFloorEle as ViewSheet;
                // An old sheet is matched on the number ("2." plus the type name), whatever its
                // name. Every match is deleted, so running this again replaces the sheet instead
                // of adding a duplicate.
                if (pViewSheet.SheetNumber.Equals("2." + pIns.Symbol.Name))
                {
                    // Revit refuses to delete the active view, and UIDocument.ActiveView cannot be
                    // changed while a transaction is open. So the current transaction is
                    // committed, the first non-template plan view is made active, and a new
                    // transaction is started under the same name before the delete below. If no
                    // such plan exists, the active view stays as it was.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pViewSheet.Id)
                    {
                        FilteredElementCollector vViewCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        vViewCollector.OfClass(typeof(ViewPlan));

                        foreach (Element pStuckWallEle in vViewCollector.ToElements())
                        {
                            ViewPlan pViewPlan = pStuckWallEle as ViewPlan;
                            if (pViewPlan.IsTemplate)
                            {
                                continue;
                            }
                            if (pViewSheet.Id == pViewPlan.Id)
                            {
                                continue;
                            }
                            var vTransName = TGsGlobal.States.m_ptransAction.GetName();
                            TGsGlobal.States.m_ptransAction.Commit();
                            m_activeUIDocument.ActiveView = pViewPlan;
                            TGsGlobal.States.Start(vTransName, false);
                            break;
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pViewSheet.Id);
                }
            }

            // InvalidElementId creates the sheet without a title block; the number set next is
            // what the deletion loop above matches on later runs.
            ViewSheet vSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            vSheet.SheetNumber = "2." + pIns.Symbol.Name;
            vSheet.Name = vSheetName;

            // Half the outline's width and height; this point is the anchor for every placement
            // below. Viewport.Create takes the viewport's centre, so with fBasicW 2, fBasicH 1 and
            // this point at (1.4, 1.0), 配筋图 is centred at (0.9, 1.1) and section "1" at (0.9,
            // 0.8).
            UV pSheetOut = new UV((vSheet.Outline.Max.U - vSheet.Outline.Min.U) / 2, (vSheet.Outline.Max.V - vSheet.Outline.Min.V) / 2);
            float vMargu = 0.5f, vWide = 0.4f;
            double fBasicW, fBasicH;
            fBasicW = fBasicH = 0.0;
            // UserToDevice turns the user-unit pair 0.5 and 0.4 into fBasicW and fBasicH, which
            // scale every offset on this sheet.
            UserToDevice(vMargu, vWide, ref fBasicW, ref fBasicH);

            XYZ pOrigin = new XYZ(0, 0, 0);
            Transform transform = pIns.GetTransform();
            if (transform != null)
            {
                pOrigin = transform.OfPoint(pOrigin);
            }

            FilteredElementCollector vFloorCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vFloorCollector.OfClass(typeof(ViewSection));
            vSheetElements = vFloorCollector.ToElements();
            vSheetName = "配筋图";
            // Each lookup places only the first view whose name matches exactly; a missing view is
            // skipped and the rest of the sheet is still built.
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U - 0.25 * fBasicW, pSheetOut.V + 0.1 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");

                    ViewSection pViewSection = pFloorEle as ViewSection;
                    HideSectionInView("视图", pViewSection);
                    break;
                }
            }
            // Sections "1" and "2" sit in the same column as 配筋图, 0.2 and 0.3 fBasicH below the
            // anchor; "3" and "4" go right of the anchor, 0.1 fBasicH above it.
            vSheetName = "1";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U - 0.25 * fBasicW, pSheetOut.V - 0.2 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            vSheetName = "2";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U - 0.25 * fBasicW, pSheetOut.V - 0.3 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            vSheetName = "3";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U + 0.025 * fBasicW, pSheetOut.V + 0.1 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            vSheetName = "4";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U + 0.1 * fBasicW, pSheetOut.V + 0.1 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            // The name matches the view Draw3DPreWallSteel creates, so that method must have run
            // for this viewport to appear. Its label uses "GS-视图名称" instead of the label the
            // sections get.
            FilteredElementCollector vView3DCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vView3DCollector.OfClass(typeof(View3D));
            vSheetElements = vView3DCollector.ToElements();
            vSheetName = pIns.Symbol.Name + "墙三维配筋示意图";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U + 0.25 * fBasicW, pSheetOut.V + 0.1 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称");
                    break;
                }
            }
            // Schedules go on sheets through ScheduleSheetInstance instead of Viewport; the
            // returned instance is not used further.
            FilteredElementCollector vScheduleCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vScheduleCollector.OfClass(typeof(ViewSchedule));
            vSheetElements = vScheduleCollector.ToElements();
            vSheetName = "预制墙钢筋表";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    ScheduleSheetInstance pScheduleSheetInstance = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U, pSheetOut.V - 0.2 * fBasicH, 0));
                    break;
                }
            }
        }
        /// <summary>
        /// Same steps as FormPreWallJGSteel for the sheet numbered "1." plus the type name, named
        /// 预制墙模板图. It places the sections 主视图, 仰视图, 俯视图 and 右视图, the 3D view from Draw3DPreWall and
        /// the schedule 预埋配件明细表.
        /// </summary>
        public void FormPreWallJGTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pIns = (FamilyInstance)pEle;
            float fUpLen = 0, fArmLen, fDownLen;
            fUpLen = fDownLen = fArmLen = 0f;
            bool vHaveSemi = TGsGlobal.States.GraphGroup.GetPreWallSize(pIns, ref fUpLen, ref fArmLen, ref fDownLen);
            if (!vHaveSemi)
            {
                return;
            }
            var vSheetName = "";
            vSheetName = "预制墙模板图";
            FilteredElementCollector vSheetCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vSheetCollector.OfClass(typeof(ViewSheet));
            System.Collections.Generic.IList<Element> vSheetElements = vSheetCollector.ToElements();
            foreach (Element pFloorEle in vSheetElements)
            {
                ViewSheet pViewSheet = pFloorEle as ViewSheet;
                // Matched on number only, as in FormPreWallJGSteel; the "1." prefix keeps this
                // sheet apart from the "2." sheet of the same type.
                if (pViewSheet.SheetNumber.Equals("1." + pIns.Symbol.Name))
                {
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pViewSheet.Id)
                    {
                        FilteredElementCollector vViewCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        vViewCollector.OfClass(typeof(ViewPlan));

                        foreach (Element pStuckWallEle in vViewCollector.ToElements())
                        {
                            ViewPlan pViewPlan = pStuckWallEle as ViewPlan;
                            if (pViewPlan.IsTemplate)
                            {
                                continue;
                            }
                            if (pViewSheet.Id == pViewPlan.Id)
                            {
                                continue;
                            }
                            var vTransName = TGsGlobal.States.m_ptransAction.GetName();
                            TGsGlobal.States.m_ptransAction.Commit();

                            m_activeUIDocument.ActiveView = pViewPlan;

                            TGsGlobal.States.Start(vTransName, false);
                            break;
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pViewSheet.Id);
                }
            }

            ViewSheet vSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            vSheet.SheetNumber = "1." + pIns.Symbol.Name;
            vSheet.Name = vSheetName;

            UV pSheetOut = new UV((vSheet.Outline.Max.U - vSheet.Outline.Min.U) / 2, (vSheet.Outline.Max.V - vSheet.Outline.Min.V) / 2);
            float vMargu = 0.5f, vWide = 0.4f;
            double fBasicW, fBasicH;
            fBasicW = fBasicH = 0.0;
            UserToDevice(vMargu, vWide, ref fBasicW, ref fBasicH);

            XYZ pOrigin = new XYZ(0, 0, 0);
            Transform transform = pIns.GetTransform();
            if (transform != null)
            {
                pOrigin = transform.OfPoint(pOrigin);
            }
            FilteredElementCollector vFloorCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vFloorCollector.OfClass(typeof(ViewSection));
            vSheetElements = vFloorCollector.ToElements();
            // 主视图 sits at the anchor's height, 0.25 fBasicW to the left. 俯视图 goes 0.3 fBasicH
            // above it and 仰视图 0.3 fBasicH below it in the same column, and 右视图 goes just right of
            // the anchor at the same height.
            vSheetName = "主视图";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U - 0.25 * fBasicW, pSheetOut.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");

                    ViewSection pViewSection = pFloorEle as ViewSection;
                    HideSectionInView("配筋图", pViewSection);
                    break;
                }
            }
            vSheetName = "仰视图";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U - 0.25 * fBasicW, pSheetOut.V - 0.3 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            vSheetName = "俯视图";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U - 0.25 * fBasicW, pSheetOut.V + 0.3 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }

            // 右视图 is the section DrawWallRightView creates through FormPartSectView, so that
            // method must run first.
            vSheetName = "右视图";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U + 0.025 * fBasicW, pSheetOut.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            FilteredElementCollector vView3DCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vView3DCollector.OfClass(typeof(View3D));
            vSheetElements = vView3DCollector.ToElements();
            // Matches the name Draw3DPreWall gives its view.
            vSheetName = pIns.Symbol.Name + "墙三维示意图";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    Viewport pViewPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U + 0.2 * fBasicW, pSheetOut.V + 0.1 * fBasicH, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewPort, "GS-视图名称");
                    break;
                }
            }

            FilteredElementCollector vCatalogCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            vCatalogCollector.OfClass(typeof(ViewSchedule));
            vSheetElements = vCatalogCollector.ToElements();
            vSheetName = "预埋配件明细表";
            foreach (Element pFloorEle in vSheetElements)
            {
                if (pFloorEle.Name.Equals(vSheetName))
                {
                    ScheduleSheetInstance pScheduleSheetInstance = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vSheet.Id, pFloorEle.Id, new XYZ(pSheetOut.U + 0.1 * fBasicW, pSheetOut.V - 0.15 *fBasicH, 0));
                    break;
                }
            }
        }

        /// <summary>
        /// Creates a 3D view named with the type plus 墙三维示意图 through RENVEVEL.CreateView3D, at
        /// scale 20, fine detail and flat colours. It sets the view's description parameter when
        /// the view has one. Unlike the sheet and section methods, it makes no wall size check.
        /// </summary>
        public void Draw3DPreWall(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pIns = (FamilyInstance)pEle;
            var vView3DName = "";
            vView3DName = pIns.Symbol.Name + "墙三维示意图";
            View3D v3DView = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vView3DName);
            v3DView.Scale = 20;
            v3DView.DetailLevel = ViewDetailLevel.Fine;
            v3DView.DisplayStyle = DisplayStyle.FlatColors;
            Parameter pViewNameParam = v3DView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pViewNameParam != null)
            {
                pViewNameParam.Set("三维示意图");
            }
        }
        /// <summary>
        /// Same as Draw3DPreWall but named with 墙三维配筋示意图, the name FormPreWallJGSteel looks for.
        /// Wireframe draws no faces, so bars inside the wall body are not hidden behind it.
        /// </summary>
        public void Draw3DPreWallSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pIns = (FamilyInstance)pEle;
            var vView3DName = "";
            vView3DName = pIns.Symbol.Name + "墙三维配筋示意图";
            View3D v3DView = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, vView3DName);
            v3DView.Scale = 20;
            v3DView.DetailLevel = ViewDetailLevel.Fine;
            v3DView.DisplayStyle = DisplayStyle.Wireframe;
            SetSteelShowIn3DView(pEle, v3DView, true, true);
            Parameter pViewNameParam = v3DView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pViewNameParam != null)
            {
                pViewNameParam.Set("三维配筋示意图");
            }
        }
        /// <summary>
        /// Creates the section named 右视图 across the wall and adds dimension marks to it through
        /// MarkInter. The box origin and half sizes are computed in user units from the wall sizes
        /// and converted with UserToDevice. Marks are given in user coordinates relative to the
        /// instance, together with its transform. It returns before any view is made when
        /// GetPreWallSize reports false, and bOut decides which mark chains are drawn.
        /// </summary>
        public void DrawWallRightView(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pIns = (FamilyInstance)pEle;
            float fUpLen = 0, fArmLen, fDownLen;
            fUpLen = fDownLen = fArmLen = 0f;
            bool vHaveSemi = TGsGlobal.States.GraphGroup.GetPreWallSize(pIns, ref fUpLen, ref fArmLen, ref fDownLen);
            if (!vHaveSemi)
            {
                return;
            }
            float vLeftLen, vRightLen, fArmOutLen, fOutUpLen, fHSemiLen, fOutDownLen, fOutArmSemiLen;
            vLeftLen = vRightLen = fArmOutLen = fOutUpLen = fHSemiLen = fOutDownLen = fOutArmSemiLen = 0f;
            bool bOut = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pIns, ref vLeftLen, ref vRightLen, ref fArmOutLen, ref fOutUpLen, ref fHSemiLen, ref fOutDownLen, ref fOutArmSemiLen);

            var vViewName = "";
            // proportion feeds vOffset below: 0.001 × 20 gives a 0.02 gap between the wall and the
            // marks, and each mark is pushed out a further 6 × 0.02 = 0.12. The value stays set
            // after this method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            vViewName = "右视图";

            BoundingBoxXYZ vBoundingBox = new BoundingBoxXYZ();

            Transform transform = pIns.GetTransform();
            Transform vTransform = Transform.Identity;
            // The box axes come from the instance: depth along its negative X, up along its Z,
            // across along its negative Y. The signs keep the basis right-handed, since (-Y) × Z =
            // -X.
            vTransform.BasisZ = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
            vTransform.BasisY = new XYZ(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);
            vTransform.BasisX = new XYZ(-transform.BasisY.X, -transform.BasisY.Y, -transform.BasisY.Z);


            // Box centre in instance coordinates: fArmLen 2.0 gives vCenterX 0.7, and fDownLen 2.8
            // with m_fUpLen 0.2 gives vCenterZ 1.5. It is converted and then mapped to model space
            // by the instance transform to become the section origin.
            float vCenterX = 0.5f * fArmLen - 0.3f, vCenterY = 0;
            float vCenterZ = 0.5f * (fDownLen + TEleSteelWall.m_fUpLen);
            double fScalX, fScalY, fScalZ;
            fScalX = fScalY = fScalZ = 0;
            UserToDevice(vCenterX, vCenterY, ref fScalX, ref fScalY);
            UserToDevice(vCenterZ, ref fScalZ);
            XYZ vTransCenter = new XYZ(fScalX, fScalY, fScalZ);
            if (transform != null)
            {
                vTransCenter = transform.OfPoint(vTransCenter);
            }
            vTransform.Origin = vTransCenter;
            vBoundingBox.Transform = vTransform;

            var vCutOut = TEleSteelWall.m_fUpLen;
            var vOffset = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // fScalZ and fScalX are reused here as half extents, so the centre must be built
            // first; the first user value lands in fScalZ and the second in fScalX. With vOffset
            // 0.02, depth is m_fLeftRightLen + 0.4, across is half of fUpLen plus vLeftLen and
            // fHSemiLen plus 0.2, and height is half of fDownLen plus m_fUpLen plus 0.1.
            UserToDevice(TEleSteelWall.m_fLeftRightLen + 0.3f + 5 * vOffset, 0.5f * fUpLen + vLeftLen + fHSemiLen + 10 * vOffset, ref fScalZ, ref fScalX);
            UserToDevice(0.5f * (fDownLen + vCutOut) + 5 * vOffset, ref fScalY);

            // The box is symmetric about the origin set above, so each half extent spans both
            // sides of the centre.
            vBoundingBox.Min = new XYZ(-fScalX, -fScalY, -fScalZ);
            vBoundingBox.Max = new XYZ(fScalX, fScalY, fScalZ);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", vViewName, vBoundingBox);
            // m_pView holds the new section while the marks below are made and is set back to null
            // at the end of this method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            Parameter pViewNameParam = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pViewNameParam != null)
            {
                pViewNameParam.Set("右视图");
            }
            pView.DisplayStyle = DisplayStyle.HLR;

            SetSteelShowInView(pEle, pView, false);
            float x1, y1, z1;
            float x2, y2, z2;

            // Each MarkInter call gets two points in the cut plane x = vCenterX, plus the same two
            // points shifted 6 × vOffset (0.12) further out. This first mark spans fUpLen just
            // below the base at z = -vOffset and is shifted downward.
            x1 = vCenterX; y1 = -0.5f * fUpLen; z1 = -vOffset;

            x2 = vCenterX; y2 = 0.5f * fUpLen; z2 = -vOffset;

            MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * vOffset, x2, y2, z2 - 6 * vOffset);
            if (bOut)
            {
                // Each outer segment starts where the previous one ended, so the chain is
                // continuous. With fUpLen 0.2, vLeftLen 0.05 and fHSemiLen 0.06, the segments run
                // -0.1 to 0.1, 0.1 to 0.15 and 0.15 to 0.21.
                y1 = y2; y2 = y1 + vLeftLen;
                MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * vOffset, x2, y2, z2 - 6 * vOffset);

                y1 = y2; y2 = y1 + fHSemiLen;
                MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * vOffset, x2, y2, z2 - 6 * vOffset);
            }

            // Vertical marks on the far side sit one vOffset beyond the end of the horizontal
            // chain and are shifted outward along +y. With bOut, the first runs from -0.035 to
            // fDownLen + fOutUpLen - 0.035 and the second closes the last 0.035 up to fDownLen +
            // fOutUpLen. Otherwise a single mark runs from 0 to fDownLen.
            x1 = vCenterX; y1 = 0.5f * fUpLen + vLeftLen + fHSemiLen + vOffset;
            x2 = vCenterX; y2 = 0.5f * fUpLen + vLeftLen + fHSemiLen + vOffset;
            if (bOut)
            {
                z1 = -0.035f; z2 = fDownLen + fOutUpLen - 0.035f;
                MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * vOffset, z1, x2, y2 + 6 * vOffset, z2);
                z1 = z2; z2 = fDownLen + fOutUpLen;
                MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * vOffset, z1, x2, y2 + 6 * vOffset, z2);
            }
            else
            {
                z1 = 0; z2 = fDownLen;
                MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * vOffset, z1, x2, y2 + 6 * vOffset, z2);
            }

            // On the near side, one vOffset outside -0.5 fUpLen, a chain of fDownLen, 0.02 below
            // the base and 0.14 above it is made, each shifted outward along -y.
            x1 = vCenterX; y1 = -0.5f * fUpLen - vOffset; z1 = 0f;
            x2 = vCenterX; y2 = -0.5f * fUpLen - vOffset; z2 = fDownLen;
            MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * vOffset, z1, x2, y2 - 6 * vOffset, z2);

            z1 = -0.02f; z2 = 0f;
            MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * vOffset, z1, x2, y2 - 6 * vOffset, z2);

            z1 = fDownLen; z2 = fDownLen + 0.14f;
            MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * vOffset, z1, x2, y2 - 6 * vOffset, z2);

            // The overall mark's shifted points sit 12 × vOffset out, against the chain's 7, so it
            // is drawn outside the chain. Its length 0.02 + fDownLen + 0.14 equals the chain's
            // sum, for example 2.96 for fDownLen 2.8.
            y1 = -0.5f * fUpLen - 6 * vOffset;
            y2 = y1;
            z1 = -0.02f; z2 = fDownLen + 0.14f;
            MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * vOffset, z1, x2, y2 - 6 * vOffset, z2);
            // Set back to null once all marks for this section are made.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
