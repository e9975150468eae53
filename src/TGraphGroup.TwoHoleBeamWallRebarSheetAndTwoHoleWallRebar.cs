/*
 * Builds drawings and reinforcement for precast wall elements, all working through the shared
 * document in TGsGlobal.States.GraphGroup.m_activeUIDocument. FormPreBeamWallJGSteelForTwoHole
 * removes any earlier sheet for the element's type and creates a new one. It then finds existing
 * section views, a 3D view and a schedule by name and places each at a fixed fraction of the sheet
 * size. SteelWallForTwoHole reads the wall and its two openings, hands walls with fewer usable
 * openings to the one-hole or no-hole routines, and deletes the old rebar and embedded parts. It
 * then places lifting and support inserts in the static TEleSteelWall slots and calls a chain of
 * Steel* and DrawWall* routines with positions measured from the wall centre along the instance's
 * BasisX.
 */
namespace PrivoNia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using System.IO;
    using System.Collections;
    using System.Windows.Forms;
    using GsNetTools;
    using Newtonsoft.Json;

    //////////////////////////////////////////////////////////////
    //处理配筋图组
    //////////////////////////////////////////////////////////////
    public partial class TGraphGroup : TGraph
    {
        #region 预制梁墙配筋图
        /// <summary>
        /// Lays out a sheet for one precast beam-wall instance using views that must already exist
        /// in the document; nothing is drawn here. Each view-number argument names a section view
        /// by its number as text, and a value of zero or less skips that view. The method returns
        /// silently, without touching any sheet, when the element is not a family instance or its
        /// size cannot be read.
        /// </summary>
        public void FormPreBeamWallJGSteelForTwoHole(Autodesk.Revit.DB.Element pEle, int iBottomSectViewNo, int iTopSectViewNo,
            int iVertSectNo, int[] iHornSectNos, int[] iVertSectNos)
        {
            // This compares the exact runtime type, so only an element whose type is exactly
            // FamilyInstance gets past this check.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
            {
                return;
            }
            Autodesk.Revit.DB.FamilyInstance pInstanceEle =
                (Autodesk.Revit.DB.FamilyInstance)pEle;

            float fWallLen = 0.0f; float fWallHeigh = 0.0f; float fWallWant = 0.0f;
            // Here only the success flag matters: the three sizes are filled in, but a failed
            // lookup ends the method before any sheet is deleted.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInstanceEle, ref fWallLen, ref fWallHeigh, ref fWallWant)) return;

            string sTitleName = "";
            sTitleName = "预制梁墙配筋图";

            //先删除旧图
            FilteredElementCollector elementCollector = new FilteredElementCollector(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // This collects every sheet in the document; the loop below then removes each one
            // whose number matches this instance's type, not just the first match.
            elementCollector.OfClass(typeof(Autodesk.Revit.DB.ViewSheet));
            IList<Autodesk.Revit.DB.Element> pEles = elementCollector.ToElements();
            foreach (Autodesk.Revit.DB.Element item in pEles)
            {
                Autodesk.Revit.DB.ViewSheet pView = item as Autodesk.Revit.DB.ViewSheet;
                // A sheet is the old drawing if its number is "2.<type name>", whatever its title.
                // The new sheet below uses the same number, so running this again replaces it.
                if (pView.SheetNumber.Equals("2." + pInstanceEle.Symbol.Name))
                {
                    // A sheet that is currently shown cannot be deleted, so the active view is
                    // first moved to a plan view.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pView.Id)
                    {  //如果要删除的视图是当前视图必须先切换到其他视图
                        FilteredElementCollector elementCollectorPlan = new FilteredElementCollector(
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        elementCollectorPlan.OfClass(typeof(Autodesk.Revit.DB.ViewPlan));//楼板视图标记为ViewPlan
                        foreach (Autodesk.Revit.DB.Element pElement in elementCollectorPlan.ToElements())
                        {
                            Autodesk.Revit.DB.ViewPlan pViewPlan = pElement as Autodesk.Revit.DB.ViewPlan;
                            // View templates can never be made the active view, so they are
                            // skipped.
                            if (pViewPlan.IsTemplate)
                            {//过滤掉视图模板
                                continue;
                            }
                            // The first plan view that is not a template is chosen. If the
                            // document has no such plan, no switch happens and the delete below
                            // still runs.
                            if (pView.Id != pViewPlan.Id)
                            {
                                // The shared transaction is committed under its current name, the
                                // active view is changed, and a new transaction with the same name
                                // is started. Later edits in this method therefore still run
                                // inside a transaction.
                                string sName = TGsGlobal.States.m_ptransAction.GetName(); TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = pViewPlan;
                                TGsGlobal.States.Start(sName);
                                break;
                            }
                        }
                    }
                    // Deleting the sheet also removes its viewports. This frees the views that an
                    // earlier run placed, so they can be placed on the new sheet.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pView.Id);
                }
            }
            // Passing InvalidElementId creates the sheet without a title block.
            Autodesk.Revit.DB.ViewSheet pViewSheet = Autodesk.Revit.DB.ViewSheet.Create(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, Autodesk.Revit.DB.ElementId.InvalidElementId);
            // This is the same number the deletion loop above looks for, so a second run finds and
            // replaces this sheet.
            pViewSheet.SheetNumber = "2." + pInstanceEle.Symbol.Name;
            pViewSheet.Name = sTitleName;
            // This is half the outline's width and height, which is the outline's centre only when
            // its minimum is at the origin. For example, an outline from (0,0) to (2,1.4) gives
            // (1,0.7).
            Autodesk.Revit.DB.UV pMiddle = new Autodesk.Revit.DB.UV(
                (pViewSheet.Outline.Max.U - pViewSheet.Outline.Min.U) / 2.0,
                (pViewSheet.Outline.Max.V - pViewSheet.Outline.Min.V) / 2.0);

            float fPointWidth = 0.5f;
            float fPointHeight = 0.39999998f;
            double val_x = 0; double val_y = 0;
            // UserToDevice fills val_x and val_y from the fixed width/height pair. Every placement
            // below is pMiddle plus a fraction of val_x horizontally and of val_y vertically.
            UserToDevice(fPointWidth, fPointHeight, ref val_x, ref val_y);

            //构件在视图中的坐标系统
            Autodesk.Revit.DB.XYZ pPoint = new Autodesk.Revit.DB.XYZ(0, 0, 0);
            Autodesk.Revit.DB.Transform pTransform = pInstanceEle.GetTransform();
            if (pTransform != null)
            {
                //还原映射后的坐标为绝对坐标               
                pPoint = pTransform.OfPoint(pPoint);
            }

            //放置配筋断面图
            elementCollector = new FilteredElementCollector(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // This one list of section views is reused by each of the following name searches. A
            // match needs exact, case-sensitive equality, and only the first matching view is
            // placed because each loop breaks after it.
            elementCollector.OfClass(typeof(Autodesk.Revit.DB.ViewSection));
            pEles = elementCollector.ToElements();

            sTitleName = "配筋图";
            foreach (Autodesk.Revit.DB.Element item in pEles)
            {
                if (item.Name.Equals(sTitleName))
                {
                    // With val_x = 1 and val_y = 0.8, this view is centred at (pMiddle.U − 0.25,
                    // pMiddle.V + 0.4): the top of the left-hand column.
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                        item.Id, new Autodesk.Revit.DB.XYZ(
                            pMiddle.U - 0.25 * val_x, pMiddle.V + 0.5 * val_y, 0));

                    // The new viewport is passed by reference together with a label type name, so
                    // the call can change the viewport's label. The 3D view below is given a
                    // different label name.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref pViewPort, "GS-视图名称+视图比例");
                    Autodesk.Revit.DB.ViewSection pViewSketchs = item as Autodesk.Revit.DB.ViewSection;
                    HideSectionInView("视图", pViewSketchs);

                    break;
                }
            }

            //放置水平钢筋表
            sTitleName = "1";
            // The view named "1" goes in the same left column, below the first view, at
            // +0.22·val_y.
            foreach (Autodesk.Revit.DB.Element item in pEles)
            {
                if (item.Name.Equals(sTitleName))
                {
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                        item.Id, new Autodesk.Revit.DB.XYZ(
                            pMiddle.U - 0.25 * val_x, pMiddle.V + 0.22 * val_y, 0));

                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref pViewPort, "GS-视图名称+视图比例");
                    break;
                }
            }
            //放置下封闭钢筋表
            if (iBottomSectViewNo > 0)
            {
                // The bottom view goes further down the left column at +0.12·val_y, and the top
                // view below it at −0.02·val_y.
                sTitleName = iBottomSectViewNo.ToString();
                foreach (Autodesk.Revit.DB.Element item in pEles)
                {
                    if (item.Name.Equals(sTitleName))
                    {
                        Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                            item.Id, new Autodesk.Revit.DB.XYZ(
                                pMiddle.U - 0.25 * val_x, pMiddle.V + 0.12 * val_y, 0));

                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pViewPort, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            //放置上封闭钢筋表
            if (iTopSectViewNo > 0)
            {
                sTitleName = iTopSectViewNo.ToString();
                foreach (Autodesk.Revit.DB.Element item in pEles)
                {
                    if (item.Name.Equals(sTitleName))
                    {
                        Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                            item.Id, new Autodesk.Revit.DB.XYZ(
                                pMiddle.U - 0.25 * val_x, pMiddle.V - 0.02 * val_y, 0));

                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pViewPort, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }

            //放置竖向钢筋表
            if (iVertSectNo > 0)
            {
                // The vertical view starts a second column just right of centre, level with the
                // top of the left column.
                sTitleName = iVertSectNo.ToString();
                foreach (Autodesk.Revit.DB.Element item in pEles)
                {
                    if (item.Name.Equals(sTitleName))
                    {
                        Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                            item.Id, new Autodesk.Revit.DB.XYZ(
                                pMiddle.U + 0.027 * val_x, pMiddle.V + 0.5 * val_y, 0));

                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pViewPort, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }
            //放置洞口增强筋断面图
            for (int i = 0; i < iHornSectNos.Length; i++)
            {
                // Skipped entries still use up their index, so the gap they leave stays on the
                // sheet. The index sets the height: i = 0 goes to +0.22·val_y, i = 1 to
                // +0.11·val_y and i = 2 to 0.
                if (iHornSectNos[i] <= 0)
                {
                    continue;
                }
                sTitleName = iHornSectNos[i].ToString();
                foreach (Autodesk.Revit.DB.Element item in pEles)
                {
                    if (item.Name.Equals(sTitleName))
                    {
                        Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                            item.Id, new Autodesk.Revit.DB.XYZ(
                                pMiddle.U + 0 * val_x, pMiddle.V + 0.22 * val_y - 0.11 * val_y * i, 0));

                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                            ref pViewPort, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }

            //放置3D视图
            elementCollector = new FilteredElementCollector(
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            elementCollector.OfClass(typeof(Autodesk.Revit.DB.View3D));
            pEles = elementCollector.ToElements();

            // Only 3D views are searched, and only under a name made from the instance's type name
            // plus a fixed suffix. This lets each wall type have its own 3D view.
            sTitleName = pInstanceEle.Symbol.Name + "梁墙三维配筋示意图";
            foreach (Autodesk.Revit.DB.Element item in pEles)
            {
                if (item.Name.Equals(sTitleName))
                {
                    Autodesk.Revit.DB.Viewport pViewPort = Autodesk.Revit.DB.Viewport.Create(
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pViewSheet.Id,
                        item.Id, new Autodesk.Revit.DB.XYZ(
                            pMiddle.U + 0.25 * val_x, pMiddle.V + 0.5 * val_y, 0));

                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        ref pViewPort,"GS-视图名称");
                    break;
                }
            }
            //钢筋工程量表
            elementCollector = new FilteredElementCollector(
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            // Schedules are placed with ScheduleSheetInstance rather than Viewport. The point
            // given is where the schedule is placed, right of and slightly above the sheet's
            // middle.
            elementCollector.OfClass(typeof(Autodesk.Revit.DB.ViewSchedule));
            pEles = elementCollector.ToElements();
            sTitleName = "预制梁墙钢筋表";
            foreach (Autodesk.Revit.DB.Element item in pEles)
            {
                if (item.Name.Equals(sTitleName))
                {
                    ScheduleSheetInstance pScheduleInstance = Autodesk.Revit.DB.ScheduleSheetInstance.Create(
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                        pViewSheet.Id, item.Id,
                        new Autodesk.Revit.DB.XYZ(
                        pMiddle.U + 0.1 * val_x, pMiddle.V + 0.1 * val_y, 0));
                    break;
                }
            }
        }
        #endregion
        #region 钢板墙配筋图
        /// <summary>
        /// Generates the reinforcement and embedded parts for a steel-plate wall with two openings,
        /// after removing the parts made by an earlier run. Positions along pYDir are measured from
        /// the wall centre: −0.5·fWallHeigh is the left edge. For each opening, X is its offset
        /// from that edge, XPos its width, Y its sill level and YPos its height. For example, X +
        /// XPos is an opening's right edge and fWallHeigh − X2 − XPos2 is the width of the
        /// right-hand pier.
        /// </summary>
        public void SteelWallForTwoHole(Autodesk.Revit.DB.Element pEle)
        {
            // The cast is unchecked here, so an element that is not a FamilyInstance throws rather
            // than returning.
            Autodesk.Revit.DB.FamilyInstance pInstanceEle = (Autodesk.Revit.DB.FamilyInstance)pEle;

            float fWallLen = 0.0f; float fWallHeigh = 0.0f; float fWallWant = 0.0f;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pInstanceEle, ref fWallLen, ref fWallHeigh, ref fWallWant)) return;
            float fWallInLen = 0.0f; float fWallInInterval = 0.0f; float fHornLen = 0.0f; float fWallOutsideLen = 0.0f;
            float fOutWalHei = 0.0f; float fOutWalLen = 0.0f; float fOutWalLen1 = 0.0f;
            // The outer-wall sizes are not required: bSuccess only changes the second offset used
            // when the hangers are placed.
            bool bSuccess = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pInstanceEle, ref fWallInLen, ref fWallInInterval, ref fHornLen,
                ref fWallOutsideLen, ref fOutWalHei, ref fOutWalLen, ref fOutWalLen1);
            float fhole1X = 0.0f; float fhole1Y = 0.0f; float fhole1XPos = 0.0f; float fhole1YPos = 0.0f;
            // A failed lookup, or a first opening whose width or height is under 0.001, sends the
            // whole wall to the no-hole routine, and nothing further runs here.
            if (!TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInstanceEle, ref fhole1X, ref fhole1Y, ref fhole1XPos, ref fhole1YPos)
                || Math.Abs(fhole1XPos) < 0.001 || Math.Abs(fhole1YPos) < 0.001)
            {
                SteelWallForNoHole(pEle); return; //按没洞口的钢板墙出图
            }
            float fhole2X = 0.0f; float fhole2Y = 0.0f; float fhole2XPos = 0.0f; float fhole2YPos = 0.0f;
            // Likewise, a missing or near-zero second opening sends the wall to the one-hole
            // routine. Only walls with two real openings reach the code below.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pInstanceEle, ref fhole2X, ref fhole2Y, ref fhole2XPos, ref fhole2YPos)
                || Math.Abs(fhole2XPos) < 0.001 || Math.Abs(fhole2YPos) < 0.001)
            {
                SteelBeamWallForOneHole(pEle); return; //按1个洞口的钢板墙出图
            }
            // Comparing right edges decides the order. For example, opening 1 at X=2.0, XPos=1
            // (right edge 3.0) and opening 2 at X=0.5, XPos=1 (right edge 1.5) are swapped, so
            // opening 1 is always the left one from here on.
            if (fhole1X + fhole1XPos > fhole2X + fhole2XPos)
            {//保持洞口1为左边的洞口
                float fTemp = fhole1X; fhole1X = fhole2X; fhole2X = fTemp;
                fTemp = fhole1Y; fhole1Y = fhole2Y; fhole2Y = fTemp;
                fTemp = fhole1XPos; fhole1XPos = fhole2XPos; fhole2XPos = fTemp;
                fTemp = fhole1YPos; fhole1YPos = fhole2YPos; fhole2YPos = fTemp;
            }
            //删除旧钢筋
            TLinkedList<Autodesk.Revit.DB.Element> pEles = new TLinkedList<Autodesk.Revit.DB.Element>();
            pEles.AddLast(pEle);
            // The old rebar and embedded parts on this element are removed before new ones are
            // made, so running again does not leave duplicates.
            DelSteelOnPrecast(pEles); pEles.Clear();

            //删除旧预埋件
            DelBuildInOnPrecast(pEle);

            //得到预制墙的转换矩阵和左右两个下墙面
            int i = 0; Autodesk.Revit.DB.Transform pTransform = pInstanceEle.GetTransform();
            // The TEleSteelWall arrays are static and shared between runs, so every slot is
            // cleared first. This method itself writes m_pMJ1s[0..1] for the hangers and
            // m_pMJ2s[0..3] for the support nuts.
            for (i = 0; i < TEleSteelWall.m_pTTs.Length; i++) TEleSteelWall.m_pTTs[i] = null;
            for (i = 0; i < TEleSteelWall.m_pMJ1s.Length; i++) TEleSteelWall.m_pMJ1s[i] = null;
            for (i = 0; i < TEleSteelWall.m_pMJ2s.Length; i++) TEleSteelWall.m_pMJ2s[i] = null;
            for (i = 0; i < TEleSteelWall.m_pVertSteels.Length; i++) TEleSteelWall.m_pVertSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pHornSteels.Length; i++) TEleSteelWall.m_pHornSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pPullSteels.Length; i++) TEleSteelWall.m_pPullSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pBeamSteels.Length; i++) TEleSteelWall.m_pBeamSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pAColSteels.Length; i++) TEleSteelWall.m_pAColSteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pAColDensitySteels.Length; i++) TEleSteelWall.m_pAColDensitySteels[i] = null;
            for (i = 0; i < TEleSteelWall.m_pDownWindowSteels.Length; i++) TEleSteelWall.m_pDownWindowSteels[i] = null;

            Autodesk.Revit.DB.Element pReBarType = new Autodesk.Revit.DB.FilteredElementCollector(
                m_activeUIDocument.Document).OfClass(typeof(Autodesk.Revit.DB.Structure.RebarBarType)).FirstOrDefault(
                t => t.Name == "8 HPB300");
            TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            //吊环点到墙边的距离
            float fYToEdge = TEleSteelWall.m_fDistToEdge;
            //吊环伸出墙顶的长度
            float fZToUp = TEleSteelWall.m_fUpLen;

            // A part type is only looked up when its name is configured. A null symbol, or a
            // missing face, skips that whole group of embedded parts below.
            Autodesk.Revit.DB.FamilySymbol pHangerSymbol = null;
            if (TEleSteelWall.m_bHangerName != null && TEleSteelWall.m_bHangerName.Length > 0)
                pHangerSymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                    Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel,
                                                TEleSteelWall.m_bHangerFamilyName, TEleSteelWall.m_bHangerName);
            Autodesk.Revit.DB.FamilySymbol pSupportSymbol = null;
            if (TEleSteelWall.m_bSupportName != null && TEleSteelWall.m_bSupportName.Length > 0)
                pSupportSymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                    Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel,
                                                TEleSteelWall.m_bSupportFamilyName, TEleSteelWall.m_bSupportName);
            Autodesk.Revit.DB.Face pLeftInFace = null; Autodesk.Revit.DB.Face pRightInFace = null; Autodesk.Revit.DB.Face pLeftOutFace = null;
            pRightInFace = pLeftOutFace = pLeftInFace = null;
            //定义取墙面的范围
            float fZ1 = -0.5f * fWallLen;
            // The faces are searched within a box spanning the full fWallLen and the middle half
            // of fWallHeigh. GetPrecastWallFace returns up to three faces, any of which may stay
            // null.
            float fZ2 = 0.5f * fWallLen;
            float fX1 = -0.25f * fWallHeigh;
            float fX2 = 0.25f * fWallHeigh;
            GetPrecastWallFace(pEle, pTransform, fX1, fX2, fZ1, fZ2, ref pLeftInFace, ref pRightInFace, ref pLeftOutFace);
            // BasisX of the instance transform is the axis along which all the pYDir offsets in
            // this method are measured.
            Autodesk.Revit.DB.XYZ pYDir = pTransform.BasisX;

            //扣除洞口后墙体的形心位置
            float fCenterY = (-fhole1YPos * fhole1XPos * (-0.5f * fWallHeigh + fhole1X + 0.5f * fhole1XPos) -
                fhole2YPos * fhole2XPos * (-0.5f * fWallHeigh + fhole2X + 0.5f * fhole2XPos)) /
                (fWallHeigh * fWallWant - fhole1XPos * fhole1YPos - fhole2XPos * fhole2YPos);

            // fCenterY is the centroid of the wall area left after removing both openings, as
            // minus the sum of each opening's area times its centre, over the net area. Take
            // fWallHeigh=4, fWallWant=3, opening 1 at X=0.5, XPos=1, YPos=2 (centre −1) and
            // opening 2 at X=2.0, XPos=1, YPos=2 (centre 0.5). That gives (2 − 1)/(12 − 4) =
            // 0.125, a shift toward the right.
            if (pRightInFace != null && pHangerSymbol != null)
            {//生成吊件
                //修正吊件的位置,添加洞口的处理
                float fYSrc = 0, fYPos = 0;
                // The two hangers are placed symmetrically about the centroid: the second position
                // is 2·fCenterY minus the first. The left pier is used when it is wider than 0.2
                // and the centroid is not to the right of centre; otherwise the right pier is
                // used. Both start at their pier's midpoint. Take fWallHeigh=4, a centroid of 0
                // and a left pier of 0.5: fYSrc is 0.25, which puts the hangers at −1.75 and
                // +1.75, if ModPosAvoidWallSteel leaves the values as they are.
                if (fhole1X > 0.2f && fCenterY < 0.001f)
                {//吊件放在墙的左边的情况
                    fYSrc = 0.5f * fhole1X;
                    ModPosAvoidWallSteel(ref fYSrc);
                    fYPos = 2 * fCenterY - (-0.5f * fWallHeigh + fhole1X - fYSrc) -
                        (-0.5f * fWallHeigh + fhole2X + fhole2XPos);
                    ModPosAvoidWallSteel(ref fYPos);
                }
                else
                {//吊件放在墙的右边的情况
                    fYPos = 0.5f * (fWallHeigh - fhole2X - fhole2XPos);
                    ModPosAvoidWallSteel(ref fYPos);
                    fYSrc = -(2 * fCenterY - (-0.5f * fWallHeigh + fhole2X + fhole2XPos + fYPos) -
                        (-0.5f * fWallHeigh + fhole1X));
                    ModPosAvoidWallSteel(ref fYSrc);
                }
                // Up to here the two values were distances from the openings' outer edges. This
                // converts them to positions from the wall centre, which is what AddBuildIn
                // receives.
                fYSrc = -0.5f * fWallHeigh + fhole1X - fYSrc;
                fYPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos + fYPos;
                // The second placement argument depends only on whether the outer-wall size lookup
                // succeeded.
                if (!bSuccess)
                {
                    TEleSteelWall.m_pMJ1s[0] = AddBuildIn(pTransform, fYSrc,
                         0, fWallWant, pRightInFace, pYDir, pHangerSymbol, "吊件");
                    TEleSteelWall.m_pMJ1s[1] = AddBuildIn(pTransform, fYPos,
                        0, fWallWant, pRightInFace, pYDir, pHangerSymbol, "吊件");
                }
                else
                {
                    TEleSteelWall.m_pMJ1s[0] = AddBuildIn(pTransform, fYSrc, 0.035f,
                         fWallWant, pRightInFace, pYDir, pHangerSymbol, "吊件");
                    TEleSteelWall.m_pMJ1s[1] = AddBuildIn(pTransform, fYPos, 0.035f,
                        fWallWant, pRightInFace, pYDir, pHangerSymbol, "吊件");
                }
            }
            if (pLeftOutFace != null && pSupportSymbol != null)
            {//生成斜撑预埋螺母
                // Each pier gets a pair of support nuts, fLength apart, at fDownDist and fDownDist
                // + fLength. Piers 0.4 wide or narrower get none.
                float fLength = 1.39f;
                float fDownDist = 0.55f;
                float fForDist = 0.55f;
                // The inset from the wall's outer edge grows with the pier width: under 0.7 it is
                // 0.30, under 1.0 it is 0.35, and otherwise 0.5. For example, a right pier 0.8
                // wide on a wall with fWallHeigh=4 gives fForDist 0.35, so the nuts sit at 2 −
                // 0.35 = 1.65.
                if (fWallHeigh - fhole2X - fhole2XPos > 0.4f)
                {
                    if (fWallHeigh - fhole2X - fhole2XPos < 0.7f)
                    {
                        fForDist = 0.30f;
                    }
                    else if (fWallHeigh - fhole2X - fhole2XPos < 1.0f)
                    {
                        fForDist = 0.35f;
                    }
                    else
                    {
                        fForDist = 0.5f;
                    }
                    // The position is adjusted as a distance from the opening edge, because that
                    // is what ModPosAvoidWallSteel receives, and is then converted back to an
                    // inset from the wall edge.
                    float fYDirTemp = fWallHeigh - fhole2X - fhole2XPos - fForDist;
                    ModPosAvoidWallSteel(ref fYDirTemp);
                    fForDist = fWallHeigh - fhole2X - fhole2XPos - fYDirTemp;
                    TEleSteelWall.m_pMJ2s[0] = AddBuildIn(pTransform, 0.5f * fWallHeigh - fForDist,
                         -0.5f * fWallLen, fDownDist, pLeftOutFace, pYDir, pSupportSymbol, "零时支撑预埋螺母");
                    TEleSteelWall.m_pMJ2s[1] = AddBuildIn(pTransform, 0.5f * fWallHeigh - fForDist,
                        -0.5f * fWallLen, fDownDist + fLength, pLeftOutFace, pYDir, pSupportSymbol, "零时支撑预埋螺母");
                }
                // The left pier is mirrored with a negative offset, and its two nuts go into slots
                // 3 (the upper distance) and 2.
                if (fhole1X > 0.4f)
                {
                    if (fhole1X < 0.7f)
                    {
                        fForDist = 0.30f;
                    }
                    else if (fhole1X < 1.0f)
                    {
                        fForDist = 0.35f;
                    }
                    else
                    {
                        fForDist = 0.5f;
                    }
                    float fYDirTemp = fhole1X - fForDist;
                    ModPosAvoidWallSteel(ref fYDirTemp);
                    fForDist = fhole1X - fYDirTemp;
                    TEleSteelWall.m_pMJ2s[3] = AddBuildIn(pTransform, -(0.5f * fWallHeigh - fForDist),
                        -0.5f * fWallLen, fDownDist + fLength, pLeftOutFace, pYDir, pSupportSymbol, "零时支撑预埋螺母");
                    TEleSteelWall.m_pMJ2s[2] = AddBuildIn(pTransform, -(0.5f * fWallHeigh - fForDist),
                        -0.5f * fWallLen, fDownDist, pLeftOutFace, pYDir, pSupportSymbol, "零时支撑预埋螺母");
                }
            }

            //作左右洞口一样高的钢筋加强筋
            bool isHeightSame = false;
            // The two piers count as equal when their widths differ by less than 0.001.
            if (Math.Abs(fhole1X - (fWallHeigh - fhole2X - fhole2XPos)) < 0.001)
            {
                isHeightSame = true;
            }

            //不考虑洞口边带横向与竖向钢筋,此处图集又做了变更,算启用小洞口的边侧处理中间搭接情况
            bool bLeftHigher = false, bRightHigher = false;
            // The "Higher" flags are true for a pier wider than 1.01. Each vertical-bar routine
            // below receives the flag of the opposite pier.
            if (!(fhole1X <= 1.01f))
            {
                bLeftHigher = true;
            }
            if (!(fWallHeigh - fhole2X - fhole2XPos <= 1.01f))
            {
                bRightHigher = true;
            }

            // fHighY is the higher of the two opening tops, and the pier and coupling-beam bars
            // below are sized to it.
            float fHighY; if (fhole1Y + fhole1YPos > fhole2Y + fhole2YPos) fHighY = (fhole1Y + fhole1YPos); else fHighY = (fhole2Y + fhole2YPos);
            //左竖向筋
            DrawWallLeftSteel(pEle, fhole1X, fhole1Y, fhole1YPos, fHighY, pLeftOutFace, isHeightSame, bRightHigher);

            //右竖向筋
            DrawWallRightSteel(pEle, fWallHeigh - fhole2X - fhole2XPos, fhole2Y,
                   fhole2YPos, fHighY, pLeftOutFace, isHeightSame, bLeftHigher);

            //左边梁筋
            float fSteelY, fSteelZ, fSteelY1, fSteelZ1, fSteelLenY, fSteelLenZ, fSteelLenX;
            // The beam bars run from 0.05 inside the left pier to 0.05 inside the right pier. When
            // a pier is 0.05 wide or less, that end is the opening edge on the left, or the wall
            // edge on the right.
            float fLeftPos; if (fhole1X > 0.05f) fLeftPos = -0.5f * fWallHeigh + fhole1X - 0.05f;
            else fLeftPos = -0.5f * fWallHeigh + fhole1X;
            float fRightPos; if (fWallHeigh - fhole2X - fhole2XPos > 0.05f)
                fRightPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos + 0.05f;
            else fRightPos = 0.5f * fWallHeigh;
            fSteelLenY = 0.0f; fSteelLenX = 0.0f;
            // For a pier no wider than 1.01, the anchorage lengths reach from the bar end to
            // m_fLeftRightLen beyond the wall edge. A wider pier uses the fixed lengths 0.35 and
            // 0.6 instead.
            if (fhole1X <= 1.01f)
            {
                fSteelY = fLeftPos - (-0.5f * fWallHeigh - TEleSteelWall.m_fLeftRightLen);
                fSteelZ = fLeftPos - (-0.5f * fWallHeigh - TEleSteelWall.m_fLeftRightLen);
                fSteelLenY = TEleSteelWall.m_fLeftRightLen;
            }
            else
            {
                fSteelY = 0.35f; fSteelZ = 0.6f;
            }
            if (fWallHeigh - fhole2X - fhole2XPos <= 1.01f)
            {
                fSteelY1 = 0.5f * fWallHeigh + TEleSteelWall.m_fLeftRightLen - fRightPos;
                fSteelZ1 = 0.5f * fWallHeigh + TEleSteelWall.m_fLeftRightLen - fRightPos;
                fSteelLenX = TEleSteelWall.m_fLeftRightLen;
            }
            else
            {
                fSteelY1 = 0.35f; fSteelZ1 = 0.6f;
            }

            // The defaults are a 100 spacing, meaning 0.1 once multiplied by 0.001, and a pos of
            // −1. Only a density text that parses to a list-type cell replaces the spacing.
            int pos = -1; short xOARIntval = 100; int count = 2;
            TCell pCell = null; TCell pCell1 = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sDensitySteel, ref pCell, ref pCell1, ref count))
            {
                //y方向钢筋的间距
                if (pCell != null && pCell.GetCellType() == CellType.CT_IntegerOrReferenceOrList)
                {
                    // SizeToStates loads the first cell's values into the shared Density
                    // parameters, and only the interval is read from them for the spacing.
                    pCell.SizeToStates(); int diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    xOARIntval = (short)TGsGlobal.WStates.Parameter.Density.interval;
                    int type = TGsGlobal.WStates.Parameter.Density.type;
                }

                //x方向钢筋的间距
                if (pCell1 != null && pCell1.GetCellType() == CellType.CT_IntegerOrReferenceOrList)
                {
                    pCell1.SizeToStates(); int diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    int type = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // This counts the spacings that fit in the beam span, minus a small tolerance, with at
            // least one. For example, a span of 2.15 at a 100 spacing gives 21.5 − 0.001, which
            // becomes 21.
            int num = (int)((fRightPos - fLeftPos) / (xOARIntval * 0.001f) - 0.001f);
            if (num < 1)
            {
                num = 1;
            }
            // The reference point is the centre of whichever opening has the higher top, less half
            // a spacing.
            float fPlaneYPos;
            if (fhole1Y + fhole1YPos >= fhole2Y + fhole2YPos)
            {//找到梁筋在墙中心面的位置
                fPlaneYPos = -0.5f * fWallHeigh + fhole1X + 0.5f * fhole1XPos;
            }
            else
            {
                fPlaneYPos = -0.5f * fWallHeigh + fhole2X + 0.5f * fhole2XPos;
            }
            fPlaneYPos -= 0.5f * xOARIntval * 0.001f;
            // The bars are centred on the span's midpoint at the spacing, and pos is the first bar
            // at or past the reference point. For example, a span from −1.55 to 1.55 with a 0.1
            // spacing gives 30 bars at −1.45 + 0.1·i. A reference point of 0.15 then gives pos =
            // 16. If no bar qualifies, pos stays −1.
            for (i = 0; i < num; i++)
            {//找到梁筋index值
                if (0.5f * (fLeftPos + fRightPos) - 0.5f * (num - 1) * (xOARIntval * 0.001f) + xOARIntval * 0.001f * i >= fPlaneYPos)
                {
                    pos = i; break;
                }
            }

            SteelLLBeam(pEle, fWallLen, fHighY, fWallWant,
                fLeftPos, fRightPos, fSteelY, fSteelY1, fSteelZ, fSteelZ1, fSteelLenY, fSteelLenX, pos);

            //洞口下大样钢筋
            if (fhole1X <= 1.01f)
            {
                fSteelY = fhole1X + TEleSteelWall.m_fLeftRightLen;
                fSteelZ = fhole1X + TEleSteelWall.m_fLeftRightLen;
            }
            else
            {
                fSteelY = 0.4f; fSteelZ = 0.65f;
            }
            //洞口下大样钢筋含两个小洞口内部
            fSteelY = 0.35f; fSteelY1 = 0.35f; fSteelZ = 0.1f; fSteelZ1 = 0.1f;
            // The strip below both openings runs from level 0 up to the lower of the two sill
            // levels.
            float fHighX = 0.0f; float fhole2XPos1 = 0.0f;
            if (fhole1Y < fhole2Y) fhole2XPos1 = fhole1Y;
            else fhole2XPos1 = fhole2Y;
            // The ends are 0.05 inside each pier. When a pier is 0.05 wide or less, that end is
            // instead the opening or wall edge, and its anchorage values become −0.025.
            fLeftPos = 0.0f; fRightPos = 0.0f;
            if (fhole1X > 0.05f)
            {
                fLeftPos = -0.5f * fWallHeigh + fhole1X - 0.05f;
            }
            else
            {
                fLeftPos = -0.5f * fWallHeigh + fhole1X;
                fSteelY = -0.025f; fSteelZ = -0.025f;
            }
            if (fWallHeigh - fhole2X - fhole2XPos > 0.05f)
            {
                fRightPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos + 0.05f;
            }
            else
            {
                fRightPos = 0.5f * fWallHeigh;
                fSteelY1 = -0.025f; fSteelZ1 = -0.025f;
            }
            // "D" is chosen whenever either pier is wider than 1.01, and it is passed to every
            // sill-strip routine that follows.
            string strType = "";
            if (bLeftHigher || bRightHigher)
            {//这里只加左右小洞口带斜向配筋锚入大洞口内部
                strType = "D";
            }
            SteelWindowDownForHorn(pEle, fWallLen, fHighX, fhole2XPos1, fLeftPos,
                fRightPos, fSteelY, fSteelY1, fSteelZ, fSteelZ1, strType, 0, 1);
            // The tie routine also receives the inner edges of the openings: the right edge of
            // opening 1 and the left edge of opening 2.
            SteelWindowDownForPull(pEle, fWallLen, fHighX, fhole2XPos1, fLeftPos,
                fRightPos, -0.5f * fWallHeigh + fhole1X + fhole1XPos,
                -0.5f * fWallHeigh + fhole2X, strType);

            //小洞口竖向钢筋大样,这里没有连接同高情况的竖向筋,通过水平筋来表示节点
            if (fhole1X > 0.05f) fLeftPos = -0.5f * fWallHeigh + fhole1X - 0.05f;
            else fLeftPos = -0.5f * fWallHeigh + fhole1X;
            // The vertical bars beside opening 1 run from its left pier to 0.025 past its right
            // edge. "L" is added when the two sills differ by 0.01 or more.
            fRightPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
            string strType1 = "";
            if (Math.Abs(fhole1Y - fhole2Y) < 0.01)
            {
                strType1 = "";
            }
            else
            {
                strType1 = "L";
            }
            SteelWindowDownForVert(pEle, fWallLen, fHighX, fhole1Y,
                fLeftPos, fRightPos, true, strType + strType1);
            // Opening 2 is mirrored: its bars start 0.025 before its left edge, and "R" is added
            // under the same sill test.
            fLeftPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
            if (fWallHeigh - fhole2X - fhole2XPos > 0.05f)
            {
                fRightPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos + 0.05f;
            }
            else
            {
                fRightPos = 0.5f * fWallHeigh;
            }

            if (Math.Abs(fhole1Y - fhole2Y) < 0.01)
            {
                strType1 = "";
            }
            else
            {
                strType1 = "R";
            }
            SteelWindowDownForVert(pEle, fWallLen, fHighX, fhole2Y,
                fLeftPos, fRightPos, false, strType + strType1);
            //左右洞口之间竖向筋的大样
            fLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
            fRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
            fHighX = 0.0f;
            // The pier between the openings runs from 0.025 inside each inner opening edge. Its
            // last argument is the height from the higher opening top up to fWallWant.
            SteelWindowMidForVert(pEle, fWallLen, fHighX, fWallWant, fLeftPos, fRightPos, fWallWant - fHighY);

            //左右洞口中间水平钢筋的大样,分两种情况
            fLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f - 0.005f;
            // The horizontal bars between the openings reach 0.005 further into each opening.
            // Vertically they cover the band both openings share, from 0.04 below the higher sill
            // to 0.035 above the lower top.
            fRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f + 0.005f;
            fHighX = 0.0f;
            if (fhole1Y > fhole2Y)
            {
                fHighX = fhole1Y - 0.04f;
            }
            else
            {
                fHighX = fhole2Y - 0.04f;
            }
            if (fhole1Y + fhole1YPos > fhole2Y + fhole2YPos)
            {
                fHighY = fhole2Y + fhole2YPos + 0.035f;
            }
            else
            {
                fHighY = fhole1Y + fhole1YPos + 0.035f;
            }
            //左右洞口上下之间水平筋的大样
            SteelWindowMidForHorn(pEle, fWallLen, fHighX, fHighY,
                fLeftPos, fRightPos, 0.0f, 0.0f);
            SteelWindowMidForPull(pEle, fWallLen, fHighX, fHighY,
                 fLeftPos, fRightPos);

            // When the tops differ by more than 0.05, the wall part beside the higher opening,
            // above the lower one, gets its own horizontal, vertical and tie bars.
            if (Math.Abs(fhole1Y + fhole1YPos - fhole2Y - fhole2YPos) > 0.05) //左右上下洞口不同高带宽的上边带筋
            {
                isHeightSame = bRightHigher = false;
                float fForTopSteel1 = 0.15f, fForTopSteel2 = 0.15f;
                // Opening 1 has the lower top. The horizontal bars run from 0.05 inside opening 1
                // to just before opening 2, between opening 1's top + 0.05 and opening 2's top +
                // 0.035. The left anchorage is dropped when the left pier is under 0.1.
                if (fhole1Y + fhole1YPos < fhole2Y + fhole2YPos)
                {
                    fLeftPos = -0.5f * fWallHeigh + fhole1X + 0.05f;
                    fRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
                    if (fhole1X < 0.1) fForTopSteel1 = 0.0f;
                    fForTopSteel2 = 0.005f;
                    fHighX = fhole1Y + fhole1YPos + 0.05f;
                    fHighY = fhole2Y + fhole2YPos + 0.035f;
                    SteelWindowUpForHorn(pEle, fWallLen, fHighX, fHighY,
                        fLeftPos, fRightPos, fForTopSteel1, fForTopSteel2);

                    // The vertical bars over opening 1 start 0.025 lower and reach 0.2 higher than
                    // the horizontal band.
                    if (fhole1X > 0.05f) fLeftPos = -0.5f * fWallHeigh + fhole1X - 0.05f;
                    else fLeftPos = -0.5f * fWallHeigh + fhole1X;
                    fRightPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
                    fHighX -= 0.025f;
                    fHighY += 0.2f;
                    SteelWindowUpForVert(pEle, fWallLen, fHighX, fHighY,
                        fLeftPos, fRightPos);

                    // The ties are limited to the pier between the openings, while the horizontal
                    // range is passed alongside.
                    float fPullLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
                    float fPullRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
                    fHighX = fhole1Y + fhole1YPos + 0.05f;
                    fHighY = fhole2Y + fhole2YPos + 0.035f;
                    SteelWindowUpForPull(pEle, fWallLen, fHighX, fHighY,
                        fLeftPos, fRightPos, fPullLeftPos, fPullRightPos);
                }
                else
                {
                    // This is the mirror case: opening 2 has the lower top, and the right
                    // anchorage is dropped when the right pier is under 0.1.
                    fLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
                    fRightPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos - 0.05f;
                    if (fWallHeigh - fhole2X - fhole2XPos < 0.1f)
                        fForTopSteel2 = 0.0f;
                    fForTopSteel1 = 0.005f;
                    fHighX = fhole2Y + fhole2YPos + 0.05f;
                    fHighY = fhole1Y + fhole1YPos + 0.035f;
                    SteelWindowUpForHorn(pEle, fWallLen, fHighX, fHighY,
                        fLeftPos, fRightPos, fForTopSteel1, fForTopSteel2);

                    fLeftPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
                    if (fWallHeigh - fhole2X - fhole2XPos > 0.05f)
                        fRightPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos + 0.05f;
                    else
                        fRightPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos;

                    fHighX -= 0.025f;
                    fHighY += 0.2f;
                    SteelWindowUpForVert(pEle, fWallLen, fHighX, fHighY,
                        fLeftPos, fRightPos);

                    float fPullLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
                    float fPullRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
                    fHighX = fhole2Y + fhole2YPos + 0.05f;
                    fHighY = fhole1Y + fhole1YPos + 0.035f;
                    SteelWindowUpForPull(pEle, fWallLen, fHighX, fHighY,
                        fLeftPos, fRightPos, fPullLeftPos, fPullRightPos);
                }
            }
            // When the sills differ by more than 0.05, the band between the two sill levels is
            // reinforced on the side of the opening with the higher sill.
            if (Math.Abs(fhole1Y - fhole2Y) > 0.05) //左右洞口不同高带宽的上边带筋
            {
                isHeightSame = bRightHigher = false;
                // The anchorage values are reset here because the sill strip above may have set
                // them to −0.025.
                fSteelY = 0.35f; fSteelY1 = 0.35f; fSteelZ = 0.1f; fSteelZ1 = 0.1f;
                // Opening 1 has the higher sill. The bars run from the left pier to just before
                // opening 2, and the type is "DL" when either pier is wider than 1.01, otherwise
                // "L".
                if (fhole1Y > fhole2Y)
                {
                    if (fhole1X < 0.1) fSteelY = fSteelZ = -0.025f;
                    fSteelY1 = fSteelZ1 = 0.005f;
                    fHighX = fhole2Y;
                    fHighY = fhole1Y;
                    if (fhole1X > 0.05f)
                    {
                        fLeftPos = -0.5f * fWallHeigh + fhole1X - 0.05f;
                    }
                    else
                    {
                        fLeftPos = -0.5f * fWallHeigh + fhole1X;
                    }
                    fRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f;

                    if (bLeftHigher || bRightHigher)
                    {//这里只加左右小洞口带斜向配筋锚入大洞口内部
                        strType = "DL";
                    }
                    else
                    {//左大右小
                        strType = "L";
                    }
                    SteelWindowDownForHorn(pEle, fWallLen, fHighX, fHighY, fLeftPos, fRightPos,
                        fSteelY, fSteelY1, fSteelZ, fSteelZ1, strType, 5, 6);

                    float fPullLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
                    float fPullRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
                    fRightPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;

                    // Before the tie call, the right end is cut back to 0.025 past opening 1's
                    // right edge, while the pier between the openings is passed as the tie range.
                    SteelWindowDownForPull1(pEle, fWallLen, fHighX, fHighY, fLeftPos,
                        fRightPos, fPullLeftPos, fPullRightPos, "", true);
                }
                else
                {
                    // This is the mirror case: opening 2 has the higher sill. The bars run from
                    // just past opening 1 to the right pier, and the type is "DR" or "R".
                    if (fWallHeigh - fhole2X - fhole2XPos < 0.1f)
                        fSteelY1 = fSteelZ1 = -0.025f;
                    fSteelY = fSteelZ = 0.005f;
                    fHighX = fhole1Y; fHighY = fhole2Y;
                    fLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
                    if (fWallHeigh - fhole2X - fhole2XPos > 0.05f)
                    {
                        fRightPos = -0.5f * fWallHeigh + fhole2X + fhole2XPos + 0.05f;
                    }
                    else
                    {
                        fRightPos = 0.5f * fWallHeigh;
                    }

                    if (bLeftHigher || bRightHigher)
                    {//这里只加左右小洞口带斜向配筋锚入大洞口内部
                        strType = "DR";
                    }
                    else
                    {//右大左小
                        strType = "R";
                    }
                    SteelWindowDownForHorn(pEle, fWallLen, fHighX, fHighY, fLeftPos, fRightPos,
                        fSteelY, fSteelY1, fSteelZ, fSteelZ1, strType, 5, 6);

                    float fPullLeftPos = -0.5f * fWallHeigh + fhole1X + fhole1XPos + 0.025f;
                    float fPullRightPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
                    fLeftPos = -0.5f * fWallHeigh + fhole2X - 0.025f;
                    // The left end moves to 0.025 before opening 2's left edge, and the final flag
                    // is false for this right-hand case.
                    SteelWindowDownForPull1(pEle, fWallLen, fHighX, fHighY, fLeftPos,
                        fRightPos, fPullLeftPos, fPullRightPos, "", false);
                }
            }
        }
        #endregion
    }
}
