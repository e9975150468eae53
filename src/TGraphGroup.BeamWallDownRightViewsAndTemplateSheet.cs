/*
 * Builds the drawing set for a precast beam-wall family instance: a top section and a right
 * section, each dimensioned in the wall's own coordinates, a 3D view, and a sheet that collects
 * these views. Both section methods follow the same steps. They read the sizes and set the canvas
 * proportion to 20, so the spacing unit depth is 0.02. They then build a section box on the wall
 * transform, create the view, and point CanvasWin.m_pView at it while MarkInter and AddATag run,
 * clearing it afterwards. The sheet method has to run after the views exist, because it finds each
 * one by name and places it on a sheet numbered from the symbol name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    //自绘图操着类
    public partial class TGraphGroup : PrivoNia.TGraph
    {
        /// <summary>
        /// 绘制折梁墙俯视图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawBeamWallDownView(Element pEle)
        {
            // The exact-type test turns away any element whose runtime type is not FamilyInstance
            // itself, so subclasses fail it too.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pWall = (FamilyInstance)pEle;

            float fWidth = 0, fBottomH = 0, fLeftRightLen = 0;
            // If the wall's width, bottom height and left-right length can't be read, the method
            // returns before any view is made.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pWall, ref fWidth, ref fBottomH, ref fLeftRightLen))
                return;

            // These literals are the values left in place if GetPreBeamWallOtherSize does not
            // overwrite them; its return value is not checked.
            float fHangLiG1BottomH = 0.1f, fHangLiG1Len = 0.06f, fGaoJianG1Len = 0.1f, fBottomStretchLen = 0.1f, fBianJiaoBujinH = 0.1f, fSHeight = 0.37f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pWall, ref fHangLiG1BottomH, ref fHangLiG1Len, ref fGaoJianG1Len, ref fBottomStretchLen, ref fBianJiaoBujinH, ref fSHeight);
            string strDraw = "";

            //标注样式
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // strDraw is the view name given to FormPartSectView; the template sheet later looks
            // up a section view with this same name.
            strDraw = "俯视图";
            //剖切盒
            BoundingBoxXYZ bxyz = new BoundingBoxXYZ();
            //墙实例变换
            Transform tf = pWall.GetTransform();
            Transform Trans = Transform.Identity;
            // The box frame keeps the wall's X axis and flips Y and Z; since X × (−Y) = −Z, the
            // frame stays right-handed.
            Trans.BasisX = new XYZ(tf.BasisX.X, tf.BasisX.Y, tf.BasisX.Z);
            Trans.BasisZ = new XYZ(-tf.BasisZ.X, -tf.BasisZ.Y, -tf.BasisZ.Z);
            Trans.BasisY = new XYZ(-tf.BasisY.X, -tf.BasisY.Y, -tf.BasisY.Z);

            float fx, fy;
            fx = fy = 0;
            // The cut plane sits halfway up the beam band: fz is the bottom height plus half of
            // m_fBeamH, in user units, and it is converted before use.
            float fz = fBottomH + 0.5f * TEleSteelBeamWall.m_fBeamH;
            double fDevX = 0, fDevY = 0, fDevZ = 0;
            UserToDevice(fz, ref fDevZ);
            // The origin is built in the wall's local frame and then carried into model space by
            // the wall transform.
            XYZ xyz = new XYZ(fx, fy, fDevZ);
            if (tf != null)
                xyz = tf.OfPoint(xyz);
            Trans.Origin = xyz;
            bxyz.Transform = Trans;

            // Because proportion was set to 20 just above, depth is 0.02; it is the unit for the
            // box margins and the dimension offsets below.
            float depth = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fHor = TEleSteelBeamWall.m_fLeftRightLen;
            // fHor becomes the larger of m_fLeftRightLen and m_fBottomStretchLen, so the
            // half-length allows for whichever is longer.
            if (fHor < TEleSteelBeamWall.m_fBottomStretchLen)
                fHor = TEleSteelBeamWall.m_fBottomStretchLen;
            // Worked case: fLeftRightLen 2 and fHor 0.3 give a half-length of 1 + 0.3 + 0.2 = 1.5
            // user units; the half-width gets the same 0.2 margin.
            UserToDevice(0.5f * fLeftRightLen + fHor + 10 * depth, 0.5f * fWidth + 10 * depth, ref fDevX, ref fDevY);
            // The vertical half-extent is half of m_fBeamH, so around the centred origin the box
            // spans exactly fBottomH to fBottomH + m_fBeamH.
            UserToDevice(0.5f * TEleSteelBeamWall.m_fBeamH, ref fDevZ);
            bxyz.Min = new XYZ(-fDevX, -fDevY, -fDevZ);
            bxyz.Max = new XYZ(fDevX, fDevY, fDevZ);
            View v = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strDraw, bxyz);
            // The annotation calls below run while this view is the canvas view; it is reset to
            // null at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = v;

            v.DisplayStyle = DisplayStyle.HLR;
            Autodesk.Revit.DB.Parameter pPara = v.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
                pPara.Set("俯视图");

            //虚化墙体钢筋
            SetSteelShowInView(pEle, v, false);

            //外上表面
            float fx1 = -0.5f * fLeftRightLen;
            // The outer top dimension lies two depths beyond the inner one at line 90, inside the
            // section box, so the two chains do not overlap.
            float fy1 = 0.5f * fWidth + depth + 2 * depth;
            float fz1 = fz;
            float fx2 = 0.5f * fLeftRightLen;
            float fy2 = fy1;
            float fz2 = fz1;
            // Each MarkInter call takes the two measured points, then the same two points moved 6
            // depths (0.12) outward, here toward +Y.
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 + 6 * depth, fz1, fx2, fy2 + 6 * depth, fz2, null);

            //内上表面
            fx1 = -0.5f * fLeftRightLen;
            fy1 = 0.5f * fWidth + depth;
            fz1 = fz;
            fx2 = 0.5f * fLeftRightLen;
            fy2 = fy1;
            fz2 = fz1;
            // This chain lies one depth off the face and measures the same span, fLeftRightLen, as
            // the outer one.
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 + 6 * depth, fz1, fx2, fy2 + 6 * depth, fz2, null);

            //外下表面，分为两个部分，1、窗户以左部分；2、窗户以右部分
            float fBJHsi = 0.5f;
            // The end segment is 0.5 long but never more than 40% of fLeftRightLen; for a length
            // of 1.0 it becomes 0.4, so the two end segments always leave a gap between them.
            if (fBJHsi > 0.4f * fLeftRightLen)
                fBJHsi = 0.4f * fLeftRightLen;
            fx1 = -0.5f * fLeftRightLen;
            fy1 = -0.5f * fWidth - depth;
            fz1 = fz;
            fx2 = -0.5f * fLeftRightLen + fBJHsi;
            fy2 = fy1;
            fz2 = fz1;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 - 6 * depth, fz1, fx2, fy2 - 6 * depth, fz2, null);
            // The second segment mirrors the first at the opposite end; y and z carry over from
            // the first call.
            fx1 = 0.5f * fLeftRightLen - fBJHsi;
            fx2 = 0.5f * fLeftRightLen;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 - 6 * depth, fz1, fx2, fy2 - 6 * depth, fz2, null);

            //左
            fx1 = 0.5f * fLeftRightLen + depth + 0.5f * TEleSteelBeamWall.m_fBottomStretchLen;
            // This end chain runs across the full width at x = 0.5·fLeftRightLen + depth + half of
            // m_fBottomStretchLen, offset toward +X.
            fy1 = -0.5f * fWidth;
            fz1 = fz;
            fx2 = fx1;
            fy2 = 0.5f * fWidth;
            fz2 = fz1;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1 + 6 * depth, fy1, fz1, fx2 + 6 * depth, fy2, fz2, null);

            //右
            fx1 = -0.5f * fLeftRightLen - TEleSteelBeamWall.m_fBottomStretchLen;
            // The opposite end sits a full m_fBottomStretchLen past the body and is split at y = 0
            // into two chains, both offset toward −X.
            fy1 = -0.5f * fWidth;
            fz1 = fz;
            fx2 = fx1;
            fy2 = 0;
            fz2 = fz1;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1 - 6 * depth, fy1, fz1, fx2 - 6 * depth, fy2, fz2, null);

            // Only the y range changes here; x and z keep the values from the previous chain.
            fy1 = 0;
            fy2 = 0.5f * fWidth;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1 - 6 * depth, fy1, fz1, fx2 - 6 * depth, fy2, fz2, null);


            // Each of the first two m_pMJ1s entries is tagged only when it is non-null; for
            // fLeftRightLen 2 the first tag sits at x = −0.4, 3 depths below the lower face.
            if (TEleSteelBeamWall.m_pMJ1s[0] != null)
            {
                fx = -0.5f * fLeftRightLen + 0.45f + 0.15f;
                fy = -0.5f * fWidth - 3 * depth;
                AddATag(tf, v, TEleSteelBeamWall.m_pMJ1s[0], fx, fy, fz, 800);
            }

            if (TEleSteelBeamWall.m_pMJ1s[1] != null)
            {
                // This position mirrors the first tag across x = 0.
                fx = -(-0.5f * fLeftRightLen + 0.45f + 0.15f);
                fy = -0.5f * fWidth - 3 * depth;
                AddATag(tf, v, TEleSteelBeamWall.m_pMJ1s[1], fx, fy, fz, 800);
            }

            // Resetting the shared canvas view means it no longer refers to this section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// 绘制预制梁墙右视图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawBeamWallRightView(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pWall = (FamilyInstance)pEle;

            float fWidth = 0, fBottomH = 0, fLeftRightLen = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pWall, ref fWidth, ref fBottomH, ref fLeftRightLen))
                return;

            float fHangLiG1BottomH = 0.1f, fHangLiG1Len = 0.06f, fGaoJianG1Len = 0.1f, fBottomStretchLen = 0.1f, fBianJiaoBujinH = 0.1f, fShangHeight = 0.37f;
            // fBianJiaoBujinH and fShangHeight from this call set the heights of the side
            // dimension chain.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pWall, ref fHangLiG1BottomH, ref fHangLiG1Len, ref fGaoJianG1Len, ref fBottomStretchLen, ref fBianJiaoBujinH, ref fShangHeight);
            string strDraw = "";

            //标注样式
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // The template sheet searches for a section view with this same name.
            strDraw = "右视图";
            //剖切盒
            BoundingBoxXYZ bxyz = new BoundingBoxXYZ();
            //墙实例变换
            Transform tf = pWall.GetTransform();
            Transform Trans = Transform.Identity;
            // The box looks along the wall's X axis: box X is −wall Y, box Y is wall Z and box Z
            // is −wall X, and (−Y) × Z = −X keeps the frame right-handed.
            Trans.BasisZ = new XYZ(-tf.BasisX.X, -tf.BasisX.Y, -tf.BasisX.Z);
            Trans.BasisY = new XYZ(tf.BasisZ.X, tf.BasisZ.Y, tf.BasisZ.Z);
            Trans.BasisX = new XYZ(-tf.BasisY.X, -tf.BasisY.Y, -tf.BasisY.Z);

            // The cut lies 0.3 in from the +X end of the body; for fLeftRightLen 2 it is at x =
            // 0.7.
            float fx = 0.5f * fLeftRightLen - 0.3f;
            float fy = 0f;
            // fz is the vertical centre of the full height fBottomH + m_fBeamH; unlike the top
            // view, both x and y are converted here as well.
            float fz = 0.5f * (fBottomH + TEleSteelBeamWall.m_fBeamH);
            double fDevX = 0, fDevY = 0, fDevZ = 0;
            UserToDevice(fx, fy, ref fDevX, ref fDevY);
            UserToDevice(fz, ref fDevZ);
            XYZ xyz = new XYZ(fDevX, fDevY, fDevZ);
            if (tf != null)
                xyz = tf.OfPoint(xyz);
            Trans.Origin = xyz;
            bxyz.Transform = Trans;

            float depth = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The length term goes into fDevZ and the width term into fDevX, because box Z runs
            // along the wall's X and box X runs along its Y.
            UserToDevice(TEleSteelBeamWall.m_fLeftRightLen + 0.3f + 5 * depth, 0.5f * fWidth + 10 * depth, ref fDevZ, ref fDevX);
            // Half the full height plus 5 depths (0.1) leaves 0.1 of margin above and below the
            // centred origin.
            UserToDevice(0.5f * (fBottomH + TEleSteelBeamWall.m_fBeamH) + 5 * depth, ref fDevY);
            bxyz.Min = new XYZ(-fDevX, -fDevY, -fDevZ);
            bxyz.Max = new XYZ(fDevX, fDevY, fDevZ);
            View v = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strDraw, bxyz);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = v;

            Autodesk.Revit.DB.Parameter pPara = v.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
                pPara.Set("右视图");

            // HLR display gives hidden-line rendering for the section.
            v.DisplayStyle = DisplayStyle.HLR;


            //虚化墙体钢筋
            SetSteelShowInView(pEle, v, false);


            //里侧壁，底，标注尺寸在外侧（z，-）
            float fx1 = fx;
            // All dimension points lie in the cut plane x = fx; this bottom chain sits one depth
            // below z = 0 and is moved another 6 depths downward.
            float fy1 = -0.5f * fWidth;
            float fz1 = -depth;
            float fx2 = fx1;
            // The bottom is split fBottomStretchLen short of the +Y face; the next call measures
            // that remaining piece.
            float fy2 = 0.5f * fWidth - fBottomStretchLen;
            float fz2 = fz1;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * depth, fx2, fy2, fz2 - 6 * depth, null);

            // Each chain starts where the previous one ended, so the pieces add up to the full
            // width.
            fy1 = fy2;
            fy2 = 0.5f * fWidth;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * depth, fx2, fy2, fz2 - 6 * depth, null);

            //右侧壁，顶，标注尺寸在外侧（y，+）
            fx1 = fx;
            // The side chain runs one depth beyond the +Y face and is offset a further 6 depths
            // along +Y.
            fy1 = 0.5f * fWidth + depth;
            fz1 = 0f;
            fx2 = fx1;
            fy2 = 0.5f * fWidth + depth;
            // There are three stacked chains: from 0 to fBianJiaoBujinH, then up to fBottomH, then
            // up to fBottomH + fShangHeight; with the default of 0.37, the top chain is 0.37 tall.
            fz2 = fBianJiaoBujinH;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 + 6 * depth, fz1, fx2, fy2 + 6 * depth, fz2, null);

            fz1 = fz2;
            fz2 = fBottomH;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 + 6 * depth, fz1, fx2, fy2 + 6 * depth, fz2, null);

            fz1 = fz2;
            fz2 = fBottomH + fShangHeight;
            MarkInter(tf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 + 6 * depth, fz1, fx2, fy2 + 6 * depth, fz2, null);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// 绘制预制梁墙三维示意图
        /// </summary>
        /// <param name="pEle"></param>
        public void Draw3DPreBeamWall(Element pEle)
        {
            // Elements of any type other than FamilyInstance are skipped, with no view made.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pWall = (FamilyInstance)pEle;

            //新建三维视图
            string strDraw = "";
            // The 3D view name is the symbol name plus a fixed suffix; the template sheet rebuilds
            // the same string to find this view.
            strDraw = pWall.Symbol.Name + "梁墙三维示意图";
            View3D pView = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strDraw);
            // Scale 20 is the same value as the proportion used for the section views.
            pView.Scale = 20;
            pView.DetailLevel = ViewDetailLevel.Fine;
            pView.DisplayStyle = DisplayStyle.FlatColors;

            Autodesk.Revit.DB.Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
                pPara.Set("三维示意图");
        }

        //预制梁墙模板图
        public void FormPreBeamWallJGTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pWall = (FamilyInstance)pEle;

            float fWidth = 0, fBottomH = 0, fLeftRightLen = 0;
            // If the wall sizes can't be read, no sheet is deleted or created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pWall, ref fWidth, ref fBottomH, ref fLeftRightLen))
                return;

            string strDraw = "";
            strDraw = "预制梁墙模板图";

            FilteredElementCollector pFEC = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pFEC.OfClass(typeof(ViewSheet));
            IList<Element> pSDs = pFEC.ToElements();
            // Remove any earlier sheet with the same number, whatever its name, before making one.
            foreach (Element el in pSDs)
            {
                ViewSheet pSD = el as ViewSheet;
                // A sheet matches on the number "1." plus the symbol name, the same number the new
                // sheet gets, so running this again replaces the wall's sheet.
                if (pSD.SheetNumber.Equals("1." + pWall.Symbol.Name))
                {
                    // Revit does not allow the active view to be deleted, so when this sheet is
                    // open a different view is activated first.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pSD.Id)
                    {
                        FilteredElementCollector pFECP = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        pFECP.OfClass(typeof(ViewPlan));
                        foreach (Element el2 in pFECP.ToElements())
                        {
                            ViewPlan pSD2 = el2 as ViewPlan;
                            // View templates can't be made active, so they are skipped; the first
                            // other plan view is used.
                            if (pSD2.IsTemplate)
                                continue;

                            if (pSD.Id != pSD2.Id)
                            {
                                // Revit won't change the active view while a transaction is open,
                                // so the current transaction is committed, the view switched, and
                                // a new one started under the saved name so the later edits still
                                // run inside a transaction.
                                string StrNameAction = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = pSD2;

                                TGsGlobal.States.Start(StrNameAction, false);
                                break;
                            }
                        }
                    }

                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pSD.Id);
                }
            }

            ////新建图纸
            ViewSheet pSheetDraw = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            // Passing an invalid title-block id creates a sheet with no title block; the number
            // set here is the one the deletion loop matches.
            pSheetDraw.SheetNumber = "1." + pWall.Symbol.Name;
            pSheetDraw.Name = strDraw;

            // RightLower holds half the outline's width and height and is the base point for every
            // placement below; each view is offset from it by fractions of fev and fey.
            UV RightLower = new UV((pSheetDraw.Outline.Max.U - pSheetDraw.Outline.Min.U) / 2, (pSheetDraw.Outline.Max.V - pSheetDraw.Outline.Min.V) / 2);

            float fDevX = 0.5f, fDevZ = 0.39999998f;

            double fev = 0, fey = 0;
            // The converted sizes of 0.5 and 0.4 serve as the spacing units for the placements.
            UserToDevice(fDevX, fDevZ, ref fev, ref fey);

            XYZ xyz = new XYZ(0, 0, 0);
            Transform tran = pWall.GetTransform();
            if (tran != null)
                xyz = tran.OfPoint(xyz);

            FilteredElementCollector pFECv = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pFECv.OfClass(typeof(ViewSection));

            // Every section view in the document is searched by name, and only the first match for
            // each name is placed.
            IList<Element> pSDsv = pFECv.ToElements();
            strDraw = "主视图";
            foreach (Element ele in pSDsv)
            {
                if (ele.Name.Equals(strDraw))
                {
                    // A non-schedule view can appear on only one sheet, which is why an earlier
                    // sheet with this number is deleted before placement.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetDraw.Id, ele.Id, new XYZ(RightLower.U - 0.25 * fev, RightLower.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");

                    ViewSection pSection = ele as ViewSection;
                    // After placement, this section is passed to HideSectionInView with the name
                    // "配筋图"; the filled section gets the same call.
                    HideSectionInView("配筋图", pSection);

                    break;
                }
            }

            //仰视图
            foreach (Element ele in pSDsv)
            {
                if (ele.Name.Equals("仰视图"))
                {
                    // This view goes 0.3·fey below the main view.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetDraw.Id, ele.Id, new XYZ(RightLower.U - 0.25 * fev, RightLower.V - 0.3 * fey, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                    break;
                }
            }

            //俯视图
            foreach (Element ele in pSDsv)
            {
                if (ele.Name.Equals("俯视图"))
                {
                    // This view goes 0.3·fey above the main view.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetDraw.Id, ele.Id, new XYZ(RightLower.U - 0.25 * fev, RightLower.V + 0.3 * fey, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                    break;
                }
            }

            //右视图
            foreach (Element ele in pSDsv)
            {
                if (ele.Name.Equals("右视图"))
                {
                    // The right view sits exactly at the base point, between the main view and the
                    // filled section.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetDraw.Id, ele.Id, new XYZ(RightLower.U, RightLower.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                    break;
                }
            }

            //填充剖面图
            foreach (Element ele in pSDsv)
            {
                if (ele.Name.Equals("填充剖面图"))
                {
                    // The filled section goes 0.2·fev right of the base point.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetDraw.Id, ele.Id, new XYZ(RightLower.U + 0.2 * fev, RightLower.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");

                    ViewSection pSection = ele as ViewSection;
                    HideSectionInView("配筋图", pSection);
                    break;
                }
            }

            FilteredElementCollector pFEC3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pFEC3.OfClass(typeof(View3D));

            pSDsv = pFEC3.ToElements();
            // The name is rebuilt exactly as Draw3DPreBeamWall made it, so the lookup finds that
            // 3D view.
            strDraw = pWall.Symbol.Name + "梁墙三维示意图";
            foreach (Element ele in pSDsv)
            {
                if (ele.Name.Equals(strDraw))
                {
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetDraw.Id, ele.Id, new XYZ(RightLower.U + 0.45 * fev, RightLower.V, 0));
                    // This label type omits the scale, unlike the labels on the section views.
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称");
                    break;
                }
            }

            //预埋配件明细表
            FilteredElementCollector pFECS = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pFECS.OfClass(typeof(ViewSchedule));

            pSDsv = pFECS.ToElements();
            strDraw = "预埋配件明细表";
            foreach (Element ele in pSDsv)
            {
                if (ele.Name.Equals(strDraw))
                {
                    // Schedules are placed through ScheduleSheetInstance rather than Viewport;
                    // this one sits 0.1·fev right of and 0.3·fey above the base point, level with
                    // the top view.
                    ScheduleSheetInstance scheduleSheetInstance = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheetDraw.Id, ele.Id, new XYZ(RightLower.U + 0.1 * fev, RightLower.V + 0.3 * fey, 0));
                    break;
                }
            }
        }
    }
}
