/*
 * Builds the shop-drawing views for a precast beam-wall family instance in Revit.
 * PreBeamWallWorkDraw picks a no-hole, one-hole or two-hole routine from the family name. The
 * no-hole routine checks the placement and prepares the shared canvas, text type and dimension
 * type. It then creates a 3D view and calls the view drawers and schedule builders in a fixed
 * order. Each view drawer reads the member sizes, builds a section box from the instance transform
 * and creates a view. It then sets CanvasWin.m_pView while its MarkInter and AddATag calls run,
 * and clears it at the end. The drawers share state through TGsGlobal (the canvas's proportion,
 * m_pView and dimension type) and through static TEleSteelBeamWall fields.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GsNetTools;

namespace PrivoNia
{
    /// <summary>
    /// 图的Group数据结构
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 预制梁墙加工图绘制
        /// </summary>
        public void PreBeamWallWorkDraw(Element pEle)
        {
            // The test is on the exact runtime type, so subclasses of FamilyInstance are rejected
            // too. Any other element returns without drawing anything or giving a message.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance ins = (FamilyInstance)pEle;

            // The checks run in order, so a family name holding both "无洞口" and one of the "2"
            // markers takes the no-hole branch. Every name that matches nothing falls through to
            // the one-hole routine.
            if (ins.Symbol.Family.Name.Contains("无洞口"))
            {
                PreBeamWallWorkDrawForNoHole(pEle);
            }
            else if (ins.Symbol.Family.Name.Contains("洞2") || ins.Symbol.Family.Name.Contains("窗2") || ins.Symbol.Family.Name.Contains("门2"))
            {
                PreBeamWallWorkDrawForTwoHole(pEle);
            }
            else
            {
                PreBeamWallWorkDrawForOneHole(pEle);
            }
        }
        public void PreBeamWallWorkDrawForNoHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance ins = (FamilyInstance)pEle;

            Transform t = ins.GetTransform();
            // Only an unrotated placement passes, with the instance X and Y axes within 0.001 of
            // world X and Y. For example, a 90° turn gives BasisX.X = 0, a difference of 1, so the
            // message shows and nothing is drawn.
            if (Math.Abs(t.BasisX.X - 1) > 0.001 || Math.Abs(t.BasisY.Y - 1) > 0.001)
            {
                MessageBox.Show("提示：预制梁墙竖放不旋转才能自动画加工图！");
                return;
            }

            // Copies the command data and UI document from the States graph group into the WStates
            // one, so both work on the same Revit document before the new canvas is built.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            // A new canvas is made for every run, and all later steps read its proportion, scaler,
            // view and dimension type, so it has to exist first.
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            float fTypeW = 2.5f / 1000.0f;	// 常规文本宽度
            TextNoteType pNoteType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fTypeW);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pNoteType.Id);

            // 标注
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000;
            // With fTypeW = 0.0025 and proportion 20, the name becomes "GS-50". The +0.001 stops a
            // float product such as 49.999 from truncating to 49 in the short cast. dTypeW works
            // out to 2.
            string sDimStyleName = string.Format("GS-{0}", (short)(fTypeW * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            double dTypeW = (short)(fTypeW * 1000 + 0.001);
            // The returned style is stored on the canvas and made the document's default linear
            // dimension type, so dimensions created afterward pick it up.
            ElementType ps = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sDimStyleName, 0.8, 4, 1, 4.0, 1.0, "Revit", dTypeW, new Autodesk.Revit.DB.Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = ps;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, ((Element)ps).Id);

            // 显示预制墙构件3d图
            string pstrViewName = "";
            // The view name includes the symbol name, so each family type gets its own 3D view.
            // Its scale of 20 matches the canvas proportion set above.
            pstrViewName = ins.Symbol.Name + "梁墙三维真实图";
            View3D pView3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, pstrViewName);
            pView3D.Scale = 20;
            pView3D.DetailLevel = ViewDetailLevel.Fine;
            pView3D.DisplayStyle = DisplayStyle.Realistic;
            SetSteelShowIn3DView(pEle, pView3D, true, true);

            // The drawing calls go to the global States.GraphGroup instance, not necessarily this
            // object. They run in order: the outline views and 3D, then the embedded-parts
            // schedule, then the rebar views and rebar schedule. The tag-type change and the two
            // Form calls come last, after all these views and schedules have been created.
            TGsGlobal.States.GraphGroup.DrawBeamWallTemplate(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamWallUpView(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamWallDownView(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamWallRightView(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamWallFillTemplate(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreBeamWall(pEle);
            pstrViewName = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pstrViewName);

            TGsGlobal.States.GraphGroup.DrawBeamWallSteelWorkDraw(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamWall11View(pEle);
            TGsGlobal.States.GraphGroup.DrawBeamWall22Sect(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreBeamWallSteel(pEle);
            pstrViewName = "预制梁墙钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pstrViewName);

            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            TGsGlobal.States.GraphGroup.FormPreBeamWallJGTemplate(pEle);
            TGsGlobal.States.GraphGroup.FormPreBeamWallJGSteel(pEle);
        }

        /// <summary>
        /// 绘制预制梁墙
        /// </summary>
        /// <param name="pEle"> 绘制的梁墙，暂时认为是预制，也就是生成了钢筋的 </param>
        public void DrawBeamWallTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance ins = (FamilyInstance)pEle;

            // 获取构件尺寸
            float fBeamW = 0, fWallH = 0, fBeamA = 0;
            // If the main sizes can't be read, the method returns before any view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(ins, ref fBeamW, ref fWallH, ref fBeamA))
                return;

            // Defaults of 100, 60, 100, 100, 100 and 370 divided by 1000 are passed by ref, so
            // GetPreBeamWallOtherSize can replace them. Its return value is ignored, so the
            // defaults remain whenever it leaves a value unchanged.
            float a = 100 / 1000.0f;
            float b = 60 / 1000.0f;
            float c = 100 / 1000.0f;
            float d = 100 / 1000.0f;
            float e = 100 / 1000.0f;
            float fWallAt = 370 / 1000.0f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(ins, ref a, ref b, ref c, ref d, ref e, ref fWallAt);

            // 创建剖面视图 --主视图
            string fViewName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            fViewName = "主视图";

            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform tf = ins.GetTransform();
            Transform tf0 = Transform.Identity;
            // Sets the section box axes: box X is the reversed instance X, box Y is the instance Z
            // (up), and box Z is the instance Y. The cut therefore looks across the wall
            // thickness, with height shown vertically.
            tf0.BasisX = new XYZ(-tf.BasisX.X, -tf.BasisX.Y, -tf.BasisX.Z);
            tf0.BasisY = new XYZ(tf.BasisZ.X, tf.BasisZ.Y, tf.BasisZ.Z);
            tf0.BasisZ = new XYZ(tf.BasisY.X, tf.BasisY.Y, tf.BasisY.Z);
            // The box is centred at half of wall height plus beam height. For example, fWallH 2.8
            // and m_fBeamH 0.4 put the centre at 1.6.
            float fX = 0, fZ = 0.5f * (fWallH + TEleSteelBeamWall.m_fBeamH);
            double dX = 0, dY = 0, dZ = 0;
            UserToDevice(fZ, ref dZ);
            XYZ xyz1 = new XYZ(0, 0, dZ);
            if (tf != null) xyz1 = tf.OfPoint(xyz1);
            tf0.Origin = xyz1;
            bb.Transform = tf0;

            // dAnt is the annotation spacing unit and scales with proportion: 0.001 × 20 = 0.02.
            // The box margins use 5·dAnt, and the dimension offsets use 6·dAnt.
            float dAnt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float dBot = TEleSteelBeamWall.m_fLeftRightLen;
            // dBot is the larger of the left/right extension and the bottom stretch length, so the
            // box and the left and right dimension lines clear bars that project past the ends.
            if (dBot < TEleSteelBeamWall.m_fBottomStretchLen) dBot = TEleSteelBeamWall.m_fBottomStretchLen;
            // The half extents are half the length plus dBot plus margin along X, half the wall
            // width in depth, and half the total height plus margin vertically. Min and Max are
            // symmetric about the origin.
            UserToDevice(0.5f * fBeamA + dBot + 5 * dAnt, 0.5f * fBeamW, ref dX, ref dZ);
            UserToDevice(0.5f * (fWallH + TEleSteelBeamWall.m_fBeamH) + 5 * dAnt, ref dY);
            bb.Min = new XYZ(0 - dX, 0 - dY, 0 - dZ);
            bb.Max = new XYZ(dX, dY, dZ);
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制梁墙剖面图", fViewName, bb, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter p = pView.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);
            if (p != null) p.Set("主视图");

            SetSteelShowInView(pEle, pView, false);

            // 图形
            float bnt = -(0.5f * fBeamA + dAnt + dBot);
            float aaa = fX;
            float c11, aa, c1, bnt_1;
            c11 = 0;
            aa = aaa;
            bnt_1 = bnt;
            c1 = fWallH;
            MarkInter(tf, pEle, bnt, aaa, c11, bnt_1, aa, c1, bnt - 6 * dAnt, aaa, c11, bnt_1 - 6 * dAnt, aa, c1, null);

            c11 = c1;
            c1 = fWallH + fWallAt;
            MarkInter(tf, pEle, bnt, aaa, c11, bnt_1, aa, c1, bnt - 6 * dAnt, aaa, c11, bnt_1 - 6 * dAnt, aa, c1, null);

            // 标洞口（最多包含两个窗口）
            float fL1;
            // The two heights use different thresholds. For example, fWallH 2.75 gives fL1 = 0.55
            // but fW2 = 0.65.
            if (fWallH < 2.8f) fL1 = 550.0f / 1000; else fL1 = 650.0f / 1000;
            float fW2;
            if (fWallH < 2.7f) fW2 = 550.0f / 1000; else fW2 = 650.0f / 1000;

            float fW0 = 350.0f / 1000.0f;
            // fW0 is capped at a quarter of the length. For example, fBeamA 1.2 limits it to 0.3
            // instead of 0.35.
            if (fW0 > 0.25f * fBeamA) fW0 = 0.25f * fBeamA;

            // Right-hand vertical chain: 0 to fL1, then a fixed 1.390 above that, then up to
            // fWallH.
            bnt = 0.5f * fBeamA + dAnt + dBot;
            aaa = fX;
            c11 = 0;
            aa = aaa;
            c1 = fL1;
            bnt_1 = bnt;
            MarkInter(tf, pEle, bnt, aaa, c11, bnt_1, aa, c1, bnt + 6 * dAnt, aaa, c11, bnt_1 + 6 * dAnt, aa, c1, null);

            MarkInter(tf, pEle, 0.5f * fBeamA - fW0, aa, c1, 0.5f * fBeamA, aa, c1, 0.5f * fBeamA - fW0, aa, c1 - 6 * dAnt, 0.5f * fBeamA, aa, c1 - 6 * dAnt, null);

            // 窗口属性表
            if (TEleSteelBeamWall.m_pMJ2s[0] != null)
            {
                float x = 0.5f * fBeamA - fW0 - 0.150f; float y = fX; float z = c1 + 3 * dAnt;    // 模型坐标系
                AddATag(tf, pView, TEleSteelBeamWall.m_pMJ2s[0], x, y, z, 800);
            }

            // Left-end horizontal width fW0 at height fW2, then the vertical from 0 up to fW2
            // along its inner edge.
            MarkInter(tf, pEle, -0.5f * fBeamA, aa, fW2, -0.5f * fBeamA + fW0, aa, fW2, -0.5f * fBeamA, aa, fW2 + 6 * dAnt, -0.5f * fBeamA + fW0, aa, fW2 + 6 * dAnt, null);

            MarkInter(tf, pEle, -0.5f * fBeamA + fW0, aa, 0, -0.5f * fBeamA + fW0, aa, fW2, -0.5f * fBeamA + fW0 - 6 * dAnt, aa, 0, -0.5f * fBeamA + fW0 - 6 * dAnt, aa, fW2, null);

            // 窗口属性表
            if (TEleSteelBeamWall.m_pMJ2s[2] != null)
            {
                float x = -0.5f * fBeamA + fW0 + 0.150f; float y = fX; float z = fW2 + 3 * dAnt;	 // 模型坐标系
                AddATag(tf, pView, TEleSteelBeamWall.m_pMJ2s[2], x, y, z, 800);
            }

            c11 = c1;
            c1 = c11 + 1.390f;

            MarkInter(tf, pEle, bnt, aaa, c11, bnt_1, aa, c1, bnt + 6 * dAnt, aaa, c11, bnt_1 + 6 * dAnt, aa, c1, null);

            // At the upper level c1 = fL1 + 1.390, the same fW0 widths are marked at both ends.
            MarkInter(tf, pEle, 0.5f * fBeamA - fW0, aa, c1, 0.5f * fBeamA, aa, c1, 0.5f * fBeamA - fW0, aa, c1 - 6 * dAnt, 0.5f * fBeamA, aa, c1 - 6 * dAnt, null);

            MarkInter(tf, pEle, -0.5f * fBeamA, aa, c1, -0.5f * fBeamA + fW0, aa, c1, -0.5f * fBeamA, aa, c1 - 6 * dAnt, -0.5f * fBeamA + fW0, aa, c1 - 6 * dAnt, null);

            // A vertical runs from c1 up to fWallH along the left inner edge.
            MarkInter(tf, pEle, -0.5f * fBeamA + fW0, aa, c1, -0.5f * fBeamA + fW0, aa, fWallH, -0.5f * fBeamA + 0.350f - 6 * dAnt, aa, c1, -0.5f * fBeamA + fW0 - 6 * dAnt, aa, fWallH, null);

            if (TEleSteelBeamWall.m_pMJ2s[1] != null)
            {
                float x = 0.5f * fBeamA - fW0 - 0.150f; float y = fX; float z = c1 - 3 * dAnt;		// 模型坐标系
                AddATag(tf, pView, TEleSteelBeamWall.m_pMJ2s[1], x, y, z, 800);
            }

            if (TEleSteelBeamWall.m_pMJ2s[3] != null)
            {
                float x = -0.5f * fBeamA + fW0 + 0.150f; float y = fX; float z = c1 - 3 * dAnt;	// 模型坐标系
                AddATag(tf, pView, TEleSteelBeamWall.m_pMJ2s[3], x, y, z, 800);
            }

            c11 = c1;
            c1 = fWallH;
            // Closes the right-hand chain from fL1 + 1.390 up to fWallH, so the three parts add up
            // to the full wall height.
            MarkInter(tf, pEle, bnt, aaa, c11, bnt_1, aa, c1, bnt + 6 * dAnt, aaa, c11, bnt_1 + 6 * dAnt, aa, c1, null);

            // 总长
            c11 = -4 * dAnt;
            c1 = c11;
            aaa = fX;
            aa = aaa;
            bnt = -0.5f * fBeamA;
            bnt_1 = 0.5f * fBeamA;
            MarkInter(tf, pEle, bnt, aaa, c11, bnt_1, aa, c1, bnt, aaa, c11 - 6 * dAnt, bnt_1, aa, c1 - 6 * dAnt, null);

            // Clears m_pView so later drawing calls can't reach this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        public void DrawBeamWallFillTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance ins = (FamilyInstance)pEle;

            // 获取构件尺寸
            float fBeamW = 0, fWallH = 0, fBeamA = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(ins, ref fBeamW, ref fWallH, ref fBeamA))
                return;

            float a = 100 / 1000.0f;
            float b = 60 / 1000.0f;
            float c = 100 / 1000.0f;
            float d = 100 / 1000.0f;
            float e = 100 / 1000.0f;
            float fWallAt = 370 / 1000.0f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(ins, ref a, ref b, ref c, ref d, ref e, ref fWallAt);

            // 创建剖面视图 --填充剖面图
            string fViewName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            fViewName = "填充剖面图";

            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform tf = ins.GetTransform();
            Transform tf0 = Transform.Identity;
            tf0.BasisX = new XYZ(-tf.BasisX.X, -tf.BasisX.Y, -tf.BasisX.Z);
            tf0.BasisY = new XYZ(tf.BasisZ.X, tf.BasisZ.Y, tf.BasisZ.Z);
            tf0.BasisZ = new XYZ(tf.BasisY.X, tf.BasisY.Y, tf.BasisY.Z);
            // fY puts the cut a quarter of the width off centre, minus 0.0001. The box origin is
            // moved there, and its depth is ±0.25·fBeamW.
            float fX = 0, fZ = 0.5f * (fWallH + TEleSteelBeamWall.m_fBeamH), fY = 0.25f * fBeamW - 0.1f / 1000.0f;
            double dX = 0, dY = 0, dZ = 0;
            UserToDevice(fX, fY, ref dX, ref dY); UserToDevice(fZ, ref dZ);
            XYZ xyz1 = new XYZ(dX, dY, dZ);
            if (tf != null) xyz1 = tf.OfPoint(xyz1);
            tf0.Origin = xyz1;
            bb.Transform = tf0;

            float dAnt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float dBot = TEleSteelBeamWall.m_fLeftRightLen;
            if (dBot < TEleSteelBeamWall.m_fBottomStretchLen) dBot = TEleSteelBeamWall.m_fBottomStretchLen;
            UserToDevice(0.5f * fBeamA + dBot + 5 * dAnt, 0.25f * fBeamW, ref dX, ref dZ);
            UserToDevice(0.5f * (fWallH + TEleSteelBeamWall.m_fBeamH) + 5 * dAnt, ref dY);
            bb.Min = new XYZ(0 - dX, 0 - dY, 0 - dZ);
            bb.Max = new XYZ(dX, dY, dZ);
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制梁墙剖面图", fViewName, bb, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter p = pView.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);
            if (p != null) p.Set("填充剖面图");

            SetSteelShowInView(pEle, pView, false);


            // 图形
            float bnt = -(0.5f * fBeamA + dAnt + dBot);
            float c11, aa, c1, c2, bnt_1;
            aa = fY;
            c11 = aa;
            bnt_1 = bnt;
            c1 = 0;
            c2 = a;
            MarkInter(tf, pEle, bnt, aa, c1, bnt_1, c11, c2, bnt - 6 * dAnt, aa, c1, bnt_1 - 6 * dAnt, c11, c2, null);

            c1 = c2;
            c2 = fWallH - a;
            MarkInter(tf, pEle, bnt, aa, c1, bnt_1, c11, c2, bnt - 6 * dAnt, aa, c1, bnt_1 - 6 * dAnt, c11, c2, null);

            c1 = c2;
            c2 = fWallH;
            MarkInter(tf, pEle, bnt, aa, c1, bnt_1, c11, c2, bnt - 6 * dAnt, aa, c1, bnt_1 - 6 * dAnt, c11, c2, null);

            c1 = c2;
            c2 = fWallH + fWallAt;
            MarkInter(tf, pEle, bnt, aa, c1, bnt_1, c11, c2, bnt - 6 * dAnt, aa, c1, bnt_1 - 6 * dAnt, c11, c2, null);

            // 边框
            c1 = -4 * dAnt;
            c2 = c1;
            aa = fY;
            c11 = aa;
            bnt = -0.5f * fBeamA;
            bnt_1 = bnt + c;
            MarkInter(tf, pEle, bnt, aa, c1, bnt_1, c11, c2, bnt, aa, c1 - 6 * dAnt, bnt_1, c11, c2 - 6 * dAnt, null);

            bnt = bnt_1;
            bnt_1 = 0.5f * fBeamA - c;
            MarkInter(tf, pEle, bnt, aa, c1, bnt_1, c11, c2, bnt, aa, c1 - 6 * dAnt, bnt_1, c11, c2 - 6 * dAnt, null);

            bnt = bnt_1;
            bnt_1 = 0.5f * fBeamA;
            MarkInter(tf, pEle, bnt, aa, c1, bnt_1, c11, c2, bnt, aa, c1 - 6 * dAnt, bnt_1, c11, c2 - 6 * dAnt, null);

            // Clears the canvas view, as the other drawers do at the end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        public void DrawBeamWallUpView(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance ins = (FamilyInstance)pEle;

            // 获取构件尺寸
            float fBeamW = 0, fWallH = 0, fBeamA = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(ins, ref fBeamW, ref fWallH, ref fBeamA))
                return;

            float a = 100 / 1000.0f;
            float b = 60 / 1000.0f;
            float c = 100 / 1000.0f;
            float d = 100 / 1000.0f;
            float e = 100 / 1000.0f;
            float fWallAt = 370 / 1000.0f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(ins, ref a, ref b, ref c, ref d, ref e, ref fWallAt);

            // 创建剖面视图 --仰视图
            string fViewName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            fViewName = "仰视图";

            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform tf = ins.GetTransform();
            Transform tf0 = Transform.Identity;
            // Keeps the instance Z as the box Z, so the cut is a horizontal slice. X and Y are
            // both reversed.
            tf0.BasisX = new XYZ(-tf.BasisX.X, -tf.BasisX.Y, -tf.BasisX.Z);
            tf0.BasisZ = new XYZ(tf.BasisZ.X, tf.BasisZ.Y, tf.BasisZ.Z);
            tf0.BasisY = new XYZ(-tf.BasisY.X, -tf.BasisY.Y, -tf.BasisY.Z);
            float fX, fZ = 0.3f;

            // The slice height comes from how many 0.3 steps fit in fWallH − 2a, with a minimum of
            // 1. For example, fWallH 2.8 and a 0.1 give 2.6 / 0.3 → 8 steps. Then fX = 1.4 − 1.05
            // + 0.15 = 0.5, with the slice ±0.15 thick.
            int nfX = (int)((fWallH - 2 * a) / fZ); if (nfX < 1) nfX = 1;
            fX = 0.5f * fWallH - 0.5f * (nfX - 1) * fZ + 0.5f * fZ;
            double dX = 0, dY = 0, dZ = 0;
            UserToDevice(fX, ref dZ);
            XYZ xyz1 = new XYZ(0, 0, dZ);
            if (tf != null) xyz1 = tf.OfPoint(xyz1);
            tf0.Origin = xyz1;
            bb.Transform = tf0;

            float dAnt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float dBot = TEleSteelBeamWall.m_fLeftRightLen;
            if (dBot < TEleSteelBeamWall.m_fBottomStretchLen) dBot = TEleSteelBeamWall.m_fBottomStretchLen;
            // The Y half extent adds 6·dAnt beyond each face, so the dimensions on both long sides
            // fall inside the box.
            UserToDevice(0.5f * fBeamA + dBot + 5 * dAnt, 0.5f * fBeamW + 6 * dAnt, ref dX, ref dY);
            UserToDevice(0.5f * fZ, ref dZ);
            bb.Min = new XYZ(0 - dX, 0 - dY, 0 - dZ);
            bb.Max = new XYZ(dX, dY, dZ);
            Autodesk.Revit.DB.View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", fViewName, bb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter p = pView.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);
            if (p != null) p.Set("仰视图");

            SetSteelShowInView(pEle, pView, false);

            // 图形
            float c11, aa, bnt, c1, bnt_1;
            // On the −Y side at the slice height: c, fBeamA − 2c, c.
            aa = -0.5f * fBeamW - dAnt; bnt = fX; bnt_1 = aa;

            c11 = -0.5f * fBeamA;
            c1 = c11 + c;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11, aa - 6 * dAnt, bnt, c1, bnt_1 - 6 * dAnt, bnt, null);

            c11 = c1;
            c1 = 0.5f * fBeamA - c;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11, aa - 6 * dAnt, bnt, c1, bnt_1 - 6 * dAnt, bnt, null);

            c11 = c1;
            c1 = 0.5f * fBeamA;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11, aa - 6 * dAnt, bnt, c1, bnt_1 - 6 * dAnt, bnt, null);

            // nfY counts 0.3 spacings along fBeamA − 2c. The −0.001 keeps an exact multiple from
            // gaining an extra step. For example, 1.0 / 0.3 = 3.33 gives 4, while 0.9 / 0.3 = 3
            // gives 3. ffY0 is the leftover at each end: (1.0 − 0.9) / 2 = 0.05.
            int nfY = (int)((fBeamA - c * 2) / fZ - 0.001f) + 1; if (nfY < 1) nfY = 1;
            float ffY0 = (fBeamA - 2 * c - (nfY - 1) * fZ) / 2;

            // The first break, 0.5·fBeamA − ffY0 − c, equals 0.5·(nfY − 1)·fZ. For example, 0.6 −
            // 0.05 − 0.1 = 0.45.
            c11 = 0.5f * fBeamA - ffY0 - c;
            aa = 0.5f * fBeamW + dAnt;
            bnt = -dAnt; c1 = 0.5f * fBeamA; bnt_1 = aa;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11, aa + 6 * dAnt, bnt, c1, bnt_1 + 6 * dAnt, bnt, null);

            // Each pass moves the break 0.3 lower. With nfY 4 the breaks are 0.45, 0.15, −0.15 and
            // −0.45. The final call adds −0.45 to −0.6, giving the symmetric chain 0.15, 0.3, 0.3,
            // 0.3, 0.15.
            for (int i = 1; i < nfY; ++i)
            {
                c1 = c11; c11 = 0.5f * (nfY - 1) * fZ - fZ * i;
                MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11, aa + 6 * dAnt, bnt, c1, bnt_1 + 6 * dAnt, bnt, null);
            }
            c1 = c11;
            c11 = -0.5f * fBeamA;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11, aa + 6 * dAnt, bnt, c1, bnt_1 + 6 * dAnt, bnt, null);

            // 边框
            c11 = -(0.5f * fBeamA + dAnt + TEleSteelBeamWall.m_fLeftRightLen);
            aa = -0.5f * fBeamW; bnt = fX; c1 = c11; bnt_1 = 0.5f * fBeamW;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11 - 6 * dAnt, aa, bnt, c1 - 6 * dAnt, bnt_1, bnt, null);

            c11 = 0.5f * fBeamA + dAnt + TEleSteelBeamWall.m_fLeftRightLen;
            bnt = fX; c1 = c11;
            aa = -0.5f * fBeamW; bnt_1 = aa + b;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11 + 6 * dAnt, aa, bnt, c1 + 6 * dAnt, bnt_1, bnt, null);

            aa = bnt_1; bnt_1 = 0.5f * fBeamW - b;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11 + 6 * dAnt, aa, bnt, c1 + 6 * dAnt, bnt_1, bnt, null);

            aa = bnt_1; bnt_1 = 0.5f * fBeamW;
            MarkInter(tf, pEle, c11, aa, bnt, c1, bnt_1, bnt, c11 + 6 * dAnt, aa, bnt, c1 + 6 * dAnt, bnt_1, bnt, null);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
