/*
 * Builds the drawings for one precast beam instance. The first method deletes any sheet numbered
 * with the beam's type name, creates a new sheet, and places existing views and schedules on it,
 * each found by exact name, at offsets from a common anchor. The two section methods each create a
 * section view through the beam's groove region and lay chained dimensions on it. All three return
 * at once unless the element is exactly a FamilyInstance and GetPreBeamSize succeeds. The section
 * methods hold their new view in CanvasWin.m_pView while their MarkInter calls run, then clear it.
 */
#region
using System;
using System.Collections;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
#endregion

namespace PrivoNia
{
    public partial  class TGraphGroup : TGraph
    {
        #region 顶部接缝
        /// <summary>
        /// Rebuilds the beam type's sheet. The sheet number is the type name, so running this again
        /// replaces the sheet instead of adding a second one. A view or schedule missing by name is
        /// skipped silently, and only the first match for each name is placed.
        /// </summary>
        public  void FormPreBeamJGWorkDraw(Element pEle)
        {
            // The test is exact type equality, so an instance of any class derived from
            // FamilyInstance is rejected too.
            if(pEle.GetType() !=typeof(FamilyInstance) ) return;
            FamilyInstance pfam = (FamilyInstance)pEle  ;
            float fBeamH = 0 , fBeamL = 0 , fBeamW = 0;
            // The sizes are not used further here; the call only gates the method, and a false
            // result leaves the document unchanged.
            if(!TGsGlobal.States.GraphGroup.GetPreBeamSize(pfam, ref fBeamL, ref fBeamW, ref fBeamH)) return;  
             
            String sheetname = "";
            sheetname = "预制梁加工图";
            //删除原图集图纸及其视图
            FilteredElementCollector collector1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector1.OfClass(typeof(ViewSheet));
            IList<Element> pList1 = collector1.ToElements();
            // Old sheets are removed before any view is placed. Revit lets a non-schedule view sit
            // on only one sheet, so the views on the old sheet must be freed before
            // Viewport.Create can reuse them.
            foreach (Element e1 in pList1)
            {
                ViewSheet pSheet = e1 as ViewSheet ;
                // A sheet is an old copy when its number equals the beam type name, whatever its
                // title, since sheet numbers must be unique.
                if(pSheet.SheetNumber.Equals(pfam.Symbol.Name) )
                {
                    // The active view cannot be deleted, so when the old sheet is open, another
                    // view is made active first.
                    if(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pSheet.Id)
                    {
                        FilteredElementCollector collectorV = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        collectorV.OfClass(typeof(ViewPlan));
                        foreach (Element e in collectorV.ToElements())
                        {
                            ViewPlan pPlan = e as ViewPlan;
                            if( pPlan.IsTemplate == false)
                            {
                                 // A plan's id can never equal a sheet's id, so in practice the
                                 // first non-template plan is the one chosen.
                                 if(pSheet.Id != pPlan.Id)
                                 {
                                    // The open transaction is committed before the active view
                                    // changes. A new one is then started under the same name, so
                                    // the deletion and all later edits still run inside a
                                    // transaction that the caller goes on to finish.
                                    String name = TGsGlobal.States.m_ptransAction.GetName();
                                    TGsGlobal.States.m_ptransAction.Commit();
                                    m_activeUIDocument.ActiveView = (View)pPlan;
                                    TGsGlobal.States.Start(name, false);
                                    break;
                                 }
                            }   
                        }
                    }
                    //删除原图纸
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pSheet.Id);
                }   
            }

            // Passing InvalidElementId creates the sheet without a title block.
            ViewSheet psheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            psheet.SheetNumber = pfam.Symbol.Name;
            psheet.Name = sheetname;
            // uv is half the outline's extent in each direction and serves as the anchor for every
            // placement below. For example, an outline from (0,0) to (2,1.4) gives (1,0.7).
            UV uv = new UV((psheet.Outline.Max.U - psheet.Outline.Min.U) / 2,
                   (psheet.Outline.Max.V - psheet.Outline.Min.V) / 2);

            //预制梁加工图
            float fwidth = 0.5f, fheight = 0.4f;

            double fx = 0, fy = 0;
            // fx and fy are the device lengths of 0.5 and 0.4 user units. Every placement offset
            // below is a fraction of them, so the layout follows the same conversion as the
            // canvas.
            UserToDevice(fwidth, fheight, ref fx, ref fy);
            XYZ rpt = new XYZ(0, 0, 0);
            Transform form = pfam.GetTransform();
            if (form != null) rpt = form.OfPoint(rpt);

            //槽正面剖面局图
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document); 
            collector.OfClass(typeof(ViewPlan));
            IList<Element> pList = collector.ToElements();
            sheetname = pfam.Symbol.Name + "梁模板图";
            // The plan view is named after the type and goes up and left of the anchor (U-0.25fx,
            // V+0.125fy). Once it is placed, HideSectionInView is applied to it with the given
            // name.
            foreach (Element e in pList)
            {
                
                if ( e.Name.Equals(sheetname))
                {
                    ViewPlan pPlan = e as ViewPlan;
                    Viewport port = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U-0.25*fx, uv.V+0.125*fy , 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref port, "GS-视图名称+视图比例");
                    HideSectionInView("抗剪槽", pPlan);
                    break;
                }
            }

            FilteredElementCollector collector3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector3.OfClass(typeof(ViewSection));
            pList = collector3.ToElements();
            // The section named "1" goes at the plan's U, directly below the plan at the anchor's
            // V.
            sheetname = "1";
            foreach (Element e in pList)
            {
                if (e.Name.Equals(sheetname))
                {
                    Viewport port = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U - 0.25*fx, uv.V , 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref port, "GS-视图名称+视图比例");
                    break;
                }
            }
            // The section named "2" goes at the anchor's U, level with the plan view.
            sheetname = "2";
            foreach (Element e in pList)
            {
                if (e.Name.Equals(sheetname))
                {
                    Viewport port = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U , uv.V+0.125*fy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref port, "GS-视图名称+视图比例");
                    break;
                }
            }

            // This is the view that DrawProoveSect22 names, placed low and left (U-0.3fx,
            // V-0.15fy). Its label format omits the scale.
            sheetname = "抗剪槽正视图";
            foreach (Element e in pList)
            {
                if (e.Name.Equals(sheetname))
                {
                    Viewport port = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U - 0.3 * fx, uv.V-0.15*fy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref port, "GS-视图名称");
                    break;
                }
            }

            // This is the view that DrawProoveSect11 names, placed at the same height but 0.1fx to
            // the right of the previous one.
            sheetname = "抗剪槽剖面图";
            foreach (Element e in pList)
            {
                if (e.Name.Equals(sheetname))
                {
                    Viewport port = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U - 0.2 * fx, uv.V-0.15*fy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref port, "GS-视图名称");
                    break;
                }
            }

            FilteredElementCollector collector4 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector4.OfClass(typeof(View3D));
            pList = collector4.ToElements();
            // The 3D view goes up and right of the anchor (U+0.2fx, V+0.125fy).
            sheetname = pfam.Symbol.Name+"梁三维示意图";
            foreach (Element e in pList)
            {
                if ( e.Name.Equals(sheetname))
                {
                    Viewport port = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U +0.2*fx, uv.V + 0.125 * fy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref port, "GS-视图名称");
                    break;
                }
            }


            FilteredElementCollector collector5 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector5.OfClass(typeof(ViewSchedule));
            pList = collector5.ToElements();
            // Schedules go on the sheet through ScheduleSheetInstance rather than Viewport. They
            // stack down from the anchor at 0, 0.5fy/7 (about 0.071fy) and 1.35fy/7 (about
            // 0.193fy).
            sheetname = "预制梁参数表";
            foreach (Element e in pList)
            {
                if (e.Name.Equals(sheetname))
                {
                    ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U, uv.V , 0));
                    break;
                }
            }
            sheetname = "预制梁配筋表";
            foreach (Element e in pList)
            {
                if (e.Name.Equals(sheetname))
                {
                    ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U, uv.V-0.5*fy/7, 0));
                    break;
                }
            }

            sheetname = "预埋配件明细表";
            foreach (Element e in pList)
            {
                if ( e.Name.Equals(sheetname))
                {
                    ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, psheet.Id, e.Id, new Autodesk.Revit.DB.XYZ(uv.U, uv.V - 1.35*fy/7, 0));
                    break;
                }
            }
        }
        #endregion
        #region 竖向剖面
        /// <summary>
        /// Creates a section across the groove region and dimensions it. One chain is
        /// 0.5fBeamH-fLeft to 0.5fBeamH along x; the other runs through the groove widths along z.
        /// </summary>
        public  void DrawProoveSect11(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pfam = (FamilyInstance)pEle;
            float fBeamH = 0, fBeamL = 0, fBeamW = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamSize(pfam, ref fBeamL, ref fBeamW, ref fBeamH)) return;
            //建抗剪槽剖面
            float fLeft = 0.06f; // 牛腿上到边的距离 
            float fRight = 0.16f; // 牛腿长
            float fJqLen = 0.08f; // 剪切长
            float fJqWDs = 0.14f; // 剪切上
            float fJqWDx = 0.06f;   //剪切下 
            float fLqDs = 0.06f;    //凸头宽
            float fLqDx = 0.06f;    //槽宽
            // The literal defaults stay in effect for any size the getter does not assign.
            TGsGlobal.States.GraphGroup.GetPreBeamProoveSize(pfam, ref fLeft, ref fRight, ref fJqLen, ref fJqWDs
                ,ref fJqWDx ,ref fLqDs , ref fLqDx );
            String sheetname = "";
            
            // With a proportion of 20, length1 below is 0.001*20 = 0.02. It is the spacing unit
            // for every dimension offset in this method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sheetname = "抗剪槽剖面图";

            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform tf = pfam.GetTransform();
            Transform tfTmp = Transform.Identity;
            // The section frame maps view Z to the instance's Y, view Y to its Z, and view X to
            // its negated X. The negation keeps the frame right-handed, since (-X) cross Z equals
            // Y.
            tfTmp.BasisZ = new XYZ(tf.BasisY.X, tf.BasisY.Y, tf.BasisY.Z);
            tfTmp.BasisY = new XYZ(tf.BasisZ.X, tf.BasisZ.Y, tf.BasisZ.Z);
            tfTmp.BasisX = new XYZ(-tf.BasisX.X, -tf.BasisX.Y, -tf.BasisX.Z);
            double fy = 0, fx = 0, fz = 0;
            // The origin is the point (0.5fBeamH, 0.2fBeamL) after device conversion, carried from
            // instance coordinates into model coordinates.
            UserToDevice(0.5f * fBeamH, 0.2f * fBeamL, ref fx, ref fy);
            XYZ rpt = new XYZ(fx, fy, 0);
            if (tf != null) rpt = tf.OfPoint(rpt);
            tfTmp.Origin = rpt;

            bb.Transform = tfTmp;

            float length1 = (0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            // These are half-extents, and Min is their negation, so the box is centred on the
            // origin. It spans 0.1+5*0.02 = 0.2 user units in x, 0.5fBeamL in z, and fBeamW+0.2 in
            // y.
            UserToDevice(0.1f + 5 * length1, 0.5f*fBeamL , ref fx, ref fz);
            UserToDevice(fBeamW+10*length1, ref fy);
            bb.Min = new XYZ(-fx, -fy, -fz);
            bb.Max = new XYZ(fx , fy, fz);
            // The returned view becomes the target for the MarkInter calls and stays set until the
            // end of the method.
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁剖面图", sheetname, bb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pa = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pa != null) pa.Set("抗剪槽剖面图");

            Category cCategory = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_Rebar);
            // Rebar is hidden so that only the concrete outline shows in this view.
            pView.SetCategoryHidden(cCategory.Id, true);
 
            // This segment spans fLeft, from 0.5fBeamH-fLeft to 0.5fBeamH, at z = -fBeamW-0.02,
            // just beyond the beam's width.
            float x = 0.5f*fBeamH - fLeft;
            float y = 0;
            float z = -fBeamW - length1;
            float x1 = 0.5f*fBeamH;
            float y1 = 0;
            float z1 = -fBeamW - length1;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1, true,  null );
            // This chain runs along z at x = 0.5fBeamH+0.02, and each call starts where the
            // previous one ended. A second point pair, shifted 6*length1 (0.12) in x, goes with
            // each segment.
            x = 0.5f*fBeamH + length1;
            y = 0;
            z = -fBeamW;
            x1 = x;
            y1 = 0;
            z1 = -0.5f*fBeamW - 0.5f*fRight;
            // With the default sizes and fBeamW = 0.3, the chain stops at -0.3, -0.23, -0.22,
            // -0.08, -0.07 and 0. The segments are 0.07, 0.01, 0.14, 0.01 and 0.07, which add up
            // to the full width of 0.3.
            MarkInter(tf, pEle, x, y, z, x1 , y1 , z1  , x + 6*length1 , y, z , x1 + 6*length1, y1, z1, null );
            z = z1;
            z1 = -0.5f*fBeamW - 0.5f*fJqWDs;
            MarkInter(tf, pEle, x, y, z, x1 , y1 , z1  , x + 6*length1 , y, z , x1 + 6*length1, y1, z1, null );
            z = z1;
            z1 = -0.5f*fBeamW + 0.5f*fJqWDs;
            MarkInter(tf, pEle, x, y, z, x1 , y1 , z1  , x + 6*length1 , y, z , x1 + 6*length1, y1, z1, null );
            z = z1;
            z1 = -0.5f*fBeamW + 0.5f*fRight;
            MarkInter(tf, pEle, x, y, z, x1 , y1 , z1  , x + 6*length1 , y, z , x1 + 6*length1, y1, z1, null );
            z = z1;
            z1 = 0;
            MarkInter(tf, pEle, x, y, z, x1 , y1 , z1  , x + 6*length1 , y, z , x1 + 6*length1, y1, z1, null );
            // The shared view reference is cleared so that later canvas work does not draw into
            // this section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        #endregion
        /// <summary>
        /// Creates the front section of the groove and dimensions it with three chains along z and
        /// two along y. The setup mirrors DrawProoveSect11, with a different frame and box.
        /// </summary>
        public void DrawProoveSect22(Element pEle)
        {

            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pfam = (FamilyInstance)pEle ;
            float fBeamH = 0, fBeamL = 0, fBeamW = 0;
            if(!TGsGlobal.States.GraphGroup.GetPreBeamSize(pfam, ref fBeamL, ref fBeamW, ref fBeamH)) return; 
            //建抗剪槽剖面
            float fLeft = 0.06f; // 牛腿上到边的距离 
            float fRight = 0.16f; // 牛腿长
            float fJqLen = 0.08f; // 剪切长
            float fJqWDs = 0.14f; // 剪切上
            float fJqWDx = 0.06f;   //剪切下 
            float fLqDs = 0.06f;    //凸头宽
            float fLqDx = 0.06f;    //槽宽
            TGsGlobal.States.GraphGroup.GetPreBeamProoveSize(pfam, ref fLeft, ref fRight, ref fJqLen, ref fJqWDs
                ,ref fJqWDx ,ref fLqDs , ref fLqDx );
            
            String sheetname="";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sheetname = "抗剪槽正视图";

            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform tf = pfam.GetTransform();
            Transform tfTmp = Transform.Identity;
            // The frame maps view Z to the instance's negated X, view Y to its Z, and view X to
            // its negated Y. This is right-handed, since (-Y) cross Z equals -X.
            tfTmp.BasisZ = new XYZ(-tf.BasisX.X, -tf.BasisX.Y, -tf.BasisX.Z);
            tfTmp.BasisY = new XYZ(tf.BasisZ.X, tf.BasisZ.Y, tf.BasisZ.Z);
            tfTmp.BasisX = new XYZ(-tf.BasisY.X, -tf.BasisY.Y, -tf.BasisY.Z);

            // The origin sits midway across the fLeft band, at 0.5fBeamH-0.5fLeft. fxx is also the
            // x used by every dimension below, so the dimensions lie in the cut plane.
            float fxx = 0.5f*fBeamH -0.5f*fLeft ;
            float fyy = 0;
            double fy = 0, fx = 0, fz = 0;
            UserToDevice(fxx, fyy, ref fx, ref fy);
            XYZ rpt = new XYZ(fx, fy, 0);
            if (tf != null) rpt = tf.OfPoint(rpt);
            tfTmp.Origin = rpt;

            bb.Transform = tfTmp;
            float length1 = (0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            // The half-extents are 0.5fBeamL+0.1 in x, fLeft in z, and fBeamW+0.2 in y. The box
            // depth therefore covers fLeft on each side of the origin.
            UserToDevice(0.5f*fBeamL +5 * length1, fLeft, ref fx, ref fz);
            UserToDevice(fBeamW+10*length1, ref fy);
            bb.Min = new XYZ(-fx, -fy, -fz);
            bb.Max = new XYZ(fx , fy, fz);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁剖面图", sheetname, bb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pa = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pa != null) pa.Set("抗剪槽正视图");

            Category cCategory = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_Rebar);
            pView.SetCategoryHidden(cCategory.Id, true);


            // This z chain matches DrawProoveSect11's, but it stands at y = -(0.5fBeamL+0.04),
            // past the left end. Its offset pair shifts -0.12 in y.
            float x = fxx, y = -(0.5f*fBeamL + 2*length1), z = -fBeamW;
            float x1 = x, y1 = y, z1 = -0.5f*fBeamW - 0.5f*fRight;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  x ,y-6* length1 , z, x1, y1-6* length1 , z1 , null );
            z = z1 ; z1 = -0.5f*fBeamW - 0.5f*fJqWDs;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  x ,y-6* length1 , z, x1, y1-6* length1 , z1 , null );
            z = z1 ; z1 = -0.5f*fBeamW + 0.5f*fJqWDs;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  x ,y-6* length1 , z, x1, y1-6* length1 , z1 , null );
            z = z1 ; z1 = -0.5f*fBeamW + 0.5f*fRight;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  x ,y-6* length1 , z, x1, y1-6* length1 , z1 , null );
            z = z1 ; z1 = 0;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  x ,y-6* length1 , z, x1, y1-6* length1 , z1 , null );

            // This chain runs along y at z = -fBeamW-0.02 and is symmetric about 0. With the
            // defaults, the stops are -0.5fBeamL, -0.04, -0.03, 0.03, 0.04 and 0.5fBeamL.
            x = fxx; y = -0.5f*fBeamL; z = -fBeamW - length1;
            x1 = fxx; y1 = -0.5f*fJqLen; z1 = z;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  true , null );
            y = y1; y1 = -0.5f*fJqWDx ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  true , null );
            y = y1; y1 = 0.5f*fJqWDx ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  true , null );
            y = y1; y1 = 0.5f*fJqLen ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  true , null );
            y = y1; y1 = 0.5f*fBeamL ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  true , null );

            // This chain runs at z = length1 on the other side of the beam and is passed false
            // instead of true. It splits the length into fLqDx, the middle, and fLqDx; with the
            // default of 0.06 and fBeamL = 2, that is 0.06, 1.88 and 0.06.
            x = fxx; y = -0.5f*fBeamL; z = length1;
            x1 = fxx; y1 = -0.5f*fBeamL + fLqDx; z1 = z;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  false , null );
            y = y1; y1 = 0.5f*fBeamL - fLqDx ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  false , null );
            y = y1; y1 = 0.5f*fBeamL ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  false , null );

            // This chain stands past the right end, at y = 0.5fBeamL+0.02, and runs from -fBeamW
            // to -fLqDs to 0. Its offset pair shifts +0.12 in y.
            x = fxx; y = 0.5f*fBeamL + length1; z = -fBeamW;
            x1 = x; y1 = y; z1 = -fLqDs ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  x ,y+6* length1 , z, x1, y1+6* length1 , z1 , null );
            z = z1; z1 = 0 ;
            MarkInter(tf, pEle, x, y, z, x1, y1, z1,  x ,y+6* length1 , z, x1, y1+6* length1 , z1 , null );
            // The view reference is cleared here just as at the end of DrawProoveSect11.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
 
    }
}
