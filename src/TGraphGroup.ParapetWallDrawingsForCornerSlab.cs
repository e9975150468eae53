/*
 * Builds the set of shop-drawing views for a precast parapet coping with a corner inside the
 * active Revit document, for an instance that stands upright and is not rotated.
 * PreParapetWallWorkDrawForCornerSlab is the entry point: it rejects elements that are not
 * FamilyInstance or that are rotated, prepares a fresh canvas with default text and dimension
 * types, then calls the view builders and schedule creators in a fixed order. The five view
 * builders in this part share one pattern: read the coping's height, outer size and outer width,
 * build a right-handed section-box frame from the instance transform, create an HLR view, then
 * place chained dimensions through MarkInter. Each builder points CanvasWin.m_pView at its view
 * while it adds dimensions and sets it back to null at the end, so CanvasWin carries the current
 * view as shared state.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using GsNetTools;
using System.Data.SQLite;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        public void PreParapetWallWorkDrawForCornerSlab(Element pEle)
        {
            // 得到选中的构件（底层局部示意图，当前图的示意图不得更新）
            // 处理构件
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            // The exact-type comparison above returns for anything whose runtime type is not
            // FamilyInstance itself, so this cast cannot throw.
            FamilyInstance familyInstance = (FamilyInstance)pEle;

            Transform pTrans1 = familyInstance.GetTransform();
            // Both basis components must lie within 0.001 of 1, which means local X and Y coincide
            // with world X and Y. A 90° turn gives BasisX.X = 0, so the method stops with the
            // message and draws nothing.
            if (Math.Abs(pTrans1.BasisX.X - 1) > 0.001 || Math.Abs(pTrans1.BasisY.Y - 1) > 0.001)
            {
                MessageBox.Show("提示：预制女儿墙压顶竖放不旋转才能自动画加工图！");
                return;
            }

            // 设置当前m_commandData，m_activeUIDocument;
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            // Copied before any drawing, so that both global graph groups refer to the same
            // command data and UI document.
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;

            // 申请画图窗口需要的新指针
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();

            // 取得设置文本的样式
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            // textSize 0.0025 feeds both the default text note type and the dimension style name
            // and font height below.
            float textSize = 0.0025f;

            // 建默认文字类型和标准标注类型
            // 文字默认类型
            TextNoteType defaultTextType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(textSize);
            // Made the document default for text notes before any view is drawn, so text created
            // afterwards without an explicit type uses it.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, defaultTextType.Id);
            // 标注默认类型
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;
            // With proportion 20: 0.0025 × 1000 × 20 + 0.001 = 50.001, and the Int16 cast
            // truncates this to 50, so the style is named "GS-50". The added 0.001 keeps a float
            // result such as 49.9999 from truncating to 49.
            string strDimStyle = string.Format("GS-{0}", (Int16)(textSize * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001f));
            // 0.0025 × 1000 + 0.001 = 2.501, which the Int16 cast truncates to 2; this is the font
            // height handed to GetGsDimStyle.
            double fontHeight = (Int16)(textSize * 1000 * 1.0f + 0.001f);
            Autodesk.Revit.DB.ElementType pDefaultDimEleType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(strDimStyle, 0.8, 4, 1, 4f, 1.0f, "Revit", fontHeight, new Autodesk.Revit.DB.Color(0, 0, 0), 1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDefaultDimEleType;
            // The same dimension type is kept on the canvas and also set as the document's default
            // linear dimension type.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, pDefaultDimEleType.Id);
            // 构件三维真实图表
            string strSchedule = "";
            // The 3D view name is built from the family symbol name, so every run on the same
            // symbol requests the same view name.
            strSchedule = familyInstance.Symbol.Name + "女儿墙压顶三维真实图";
            View3D pView = RENVEVEL.CreateView3D(m_activeUIDocument.Document, strSchedule);
            // Scale 20 equals the proportion 20 set on the canvas above.
            pView.Scale = 20;
            pView.DetailLevel = ViewDetailLevel.Fine;
            pView.DisplayStyle = DisplayStyle.Realistic;
            SetSteelShowIn3DView(pEle, pView, true, true);
            // 构件正立面过墙图
            TGsGlobal.States.GraphGroup.DrawParapetWallTemplateForCornerSlab(pEle);

            // 构件底面图
            TGsGlobal.States.GraphGroup.DrawParapetWallUpViewForCornerSlab(pEle);

            // 构件平面图
            TGsGlobal.States.GraphGroup.DrawParapetWallDownViewForCornerSlab(pEle);

            // 构件右侧立面图
            TGsGlobal.States.GraphGroup.DrawParapetWallRightViewForCornerSlab(pEle);

            // 构件左侧立面图
            TGsGlobal.States.GraphGroup.DrawParapetWallLeftViewForCornerSlab(pEle);

            // 构件三维示意图
            TGsGlobal.States.GraphGroup.Draw3DPreMember(pEle, "三维示意图");

            // 构件埋件明细表
            strSchedule = "预埋配件明细表";
            // This schedule and the steel schedule further down take only the document and a name,
            // not pEle.
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strSchedule);

            // 构件配筋加工图
            TGsGlobal.States.GraphGroup.DrawParapetWallSteelWorkDrawForCornerSlab(pEle);

            // 构件配筋图
            TGsGlobal.States.GraphGroup.DrawParapetWall11ViewForCornerSlab(pEle);

            // 构件配筋断面图
            TGsGlobal.States.GraphGroup.DrawParapetWall22SectForCornerSlab(pEle);

            // 构件三维示配筋意图
            TGsGlobal.States.GraphGroup.Draw3DPreMemberSteel(pEle, "三维配筋示意图");

            // 构件钢筋统计表
            strSchedule = "预制女儿墙压顶钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strSchedule);

            // 构件图纸目录
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();

            // 构件模板图
            TGsGlobal.States.GraphGroup.FormPreParapetWallJGTemplateForSlab(pEle);
        }
        // 构件模板图（有拐角女儿墙）
        public void DrawParapetWallTemplateForCornerSlab(Element pEle)
        {
            // 处理构件
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance familyInstance = (FamilyInstance)pEle;

            float outerSize = 0f, outerWidth = 0f, height = 0f;
            // 计算构件尺寸
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref height, ref outerSize, ref outerWidth))
            {
                // No view is created when the size lookup fails. The outputs are passed in the
                // order height, outerSize, outerWidth, whatever order the locals were declared in.
                return;
            }

            string strSchedule = "";
            // proportionScale below becomes 0.001 × 20 = 0.02, so the 5× and 6× margins work out
            // to 0.1 and 0.12.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // 构件正立面过墙图
            strSchedule = "正立面图";
            Autodesk.Revit.DB.BoundingBoxXYZ newBb = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pTrans = familyInstance.GetTransform();
            Autodesk.Revit.DB.Transform transform = Autodesk.Revit.DB.Transform.Identity;
            // Section frame: BasisX = −instance X, BasisY = instance Z, BasisZ = instance Y. Since
            // (−X) × Z = Y, the frame stays right-handed; flipping the sign of one axis requires
            // flipping another.
            transform.BasisX = new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z);
            transform.BasisY = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            transform.BasisZ = new XYZ(pTrans.BasisY.X, pTrans.BasisY.Y, pTrans.BasisY.Z);
            // offSet −0.06 is the second coordinate of every point in both MarkInter calls of this
            // view.
            float offSet = -0.06f;
            // 剖面
            float y = 0.5f * outerSize;
            double x = 0.0;
            double yy = 0.0, zz = 0.0;
            // Only zz is converted; x and yy stay 0. The origin is therefore the instance-local
            // point at half outerSize along instance Z, mapped into model space by pTrans.
            UserToDevice(y, ref zz);
            XYZ pt = new XYZ(x, yy, zz);
            if (pTrans != null) { pt = pTrans.OfPoint(pt); }
            transform.Origin = pt;
            newBb.Transform = transform;
            float proportionScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // yy becomes half outerWidth plus the 0.1 margin, and zz becomes half height + 0.14 +
            // 0.12. Both variables are reused from the origin step and overwritten here.
            UserToDevice(0.5f * outerWidth + 5 * proportionScale, 0.5f * height + 0.14f + 6 * proportionScale, ref yy, ref zz);
            UserToDevice(0.5f * outerSize + 5 * proportionScale, ref x);
            // The box is symmetric about the origin. Width lies on box X, outerSize on box Y
            // (instance Z, which is why the origin sits at its midpoint) and height on box Z
            // (instance Y).
            newBb.Min = new XYZ(-yy, -x, -zz);
            newBb.Max = new XYZ(yy, x, zz);
            Autodesk.Revit.DB.View pView1 = TGsGlobal.States.GraphGroup.FormPartElevationView("非保温式预制女儿墙压顶-有拐角剖面图", strSchedule, newBb, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView1;
            pView1.DisplayStyle = DisplayStyle.HLR;
            // The description is written only when the view exposes VIEW_DESCRIPTION.
            Parameter schedParam = pView1.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (schedParam != null)
            {
                schedParam.Set("正立面图");
            }
            SetSteelShowInView(pEle, pView1, false);
            // 标注过梁压顶水平2道
            float xx = 0.5f * outerWidth + proportionScale, yy1 = offSet, zz1 = 0.0f, xx_ = xx, yy1_ = yy1, zz1_ = outerSize;
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx + 6 * proportionScale, yy1, zz1, xx_ + 6 * proportionScale, yy1_, zz1_, null);
            // Second call: at third coordinate −0.02, it spans the width from −W/2 to W/2, with
            // the second pair of points 0.12 lower in that coordinate.
            xx = -0.5f * outerWidth;
            yy1 = offSet;
            zz1 = -proportionScale;
            xx_ = 0.5f * outerWidth;
            yy1_ = yy1;
            zz1_ = zz1;
            // 标注构件竖向2道
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx, yy1, zz1 - 6 * proportionScale, xx_, yy1_, zz1_ - 6 * proportionScale, null);
            // Clear the shared current view so that later canvas work does not target this
            // elevation.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        // 构件底面图
        public void DrawParapetWallUpViewForCornerSlab(Element pEle)
        {
            // 处理构件
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance familyInstance = (FamilyInstance)pEle;

            float height = 0f, outerWidth = 0f, outerSize = 0f;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref height, ref outerSize, ref outerWidth))
            {
                return;
            }
            string strSchedule = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // nType starts at 2 and is passed by ref, so TransDensity can change it along with
            // both cell outputs.
            short nType = 2;
            TCell pReCell = null, pRtCell = null, pCell = null;
            // Converts the static slab vertical-steel string. SizeToStates runs only when the call
            // succeeds and pReCell is non-null with cell type 9.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel, ref pReCell, ref pRtCell, ref nType))
            {
                if (null != pReCell && 9 == pReCell.GetCellType())
                {
                    pCell = (TCell)pReCell;
                    pCell.SizeToStates();
                }
            }
            // 构件底面图
            strSchedule = "底面图";
            Autodesk.Revit.DB.BoundingBoxXYZ newBb = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pTrans = familyInstance.GetTransform();
            Autodesk.Revit.DB.Transform transform = Autodesk.Revit.DB.Transform.Identity;
            // Frame: BasisX = −X, BasisY = −Y, BasisZ = instance Z. (−X) × (−Y) = Z, so the frame
            // stays right-handed.
            transform.BasisX = new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z);
            transform.BasisZ = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            transform.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            // 剖面图
            float y = 0.5f * outerSize;
            double x = 0.0;
            double yy = 0.0, zz = 0.0;
            UserToDevice(y, ref zz);
            XYZ pt = new XYZ(x, yy, zz);
            if (pTrans != null) { pt = pTrans.OfPoint(pt); }
            transform.Origin = pt;
            newBb.Transform = transform;
            float proportionScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(0.5f * outerWidth + 5 * proportionScale, 0.5f * height + 0.14f + 6 * proportionScale, ref yy, ref zz);
            UserToDevice(0.5f * outerSize + 5 * proportionScale, ref x);
            // Here box Y takes the height half-extent and box Z the outerSize half-extent, because
            // BasisZ is instance Z, along which outerSize runs.
            newBb.Min = new XYZ(-yy, -zz, -x);
            newBb.Max = new XYZ(yy, zz, x);
            Autodesk.Revit.DB.View sectView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-有拐角剖面图", strSchedule, newBb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = sectView;
            sectView.DisplayStyle = DisplayStyle.HLR;
            Parameter schedParam = sectView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (schedParam != null)
            {
                schedParam.Set("底面图");
            }
            SetSteelShowInView(pEle, sectView, false);
            // 标注过梁压顶尺寸
            float xx = 0.0f, yy1 = -0.5f * height - proportionScale, zz1 = y, xx_ = xx, yy1_ = yy1, zz1_ = zz1;
            float xxTemp = -0.5f * outerWidth;
            // Breakpoints along the width: −W/2, −W/2 + 0.25, 0, W/2 − 0.21, W/2 − 0.11, W/2. For
            // example, W = 1.2 gives −0.6, −0.35, 0, 0.39, 0.49, 0.6. Each step starts at the
            // previous end.
            float centerX = xxTemp + 0.25f;
            // 第一道标注
            MarkInter(pTrans, pEle, xxTemp, yy1, zz1, centerX, yy1_, zz1_, xxTemp, yy1 - 6 * proportionScale, zz1, centerX, yy1_ - 6 * proportionScale, zz1_, null);
            xxTemp = centerX;
            centerX = 0.0f;
            // 第二道标注
            MarkInter(pTrans, pEle, xxTemp, yy1, zz1, centerX, yy1_, zz1_, xxTemp, yy1 - 6 * proportionScale, zz1, centerX, yy1_ - 6 * proportionScale, zz1_, null);
            xxTemp = centerX;
            centerX = (0.5f * outerWidth) - 0.11f - 0.1f;
            // 第三道标注
            MarkInter(pTrans, pEle, xxTemp, yy1, zz1, centerX, yy1_, zz1_, xxTemp, yy1 - 6 * proportionScale, zz1, centerX, yy1_ - 6 * proportionScale, zz1_, null);
            xxTemp = centerX;
            centerX = (0.5f * outerWidth) - 0.11f;
            // 第四道标注
            MarkInter(pTrans, pEle, xxTemp, yy1, zz1, centerX, yy1_, zz1_, xxTemp, yy1 - 6 * proportionScale, zz1, centerX, yy1_ - 6 * proportionScale, zz1_, null);
            xxTemp = centerX;
            centerX = 0.5f * outerWidth;
            // 第五道标注
            MarkInter(pTrans, pEle, xxTemp, yy1, zz1, centerX, yy1_, zz1_, xxTemp, yy1 - 6 * proportionScale, zz1, centerX, yy1_ - 6 * proportionScale, zz1_, null);
            // (h/2 + 0.54) − h = 0.54 − h/2, so this row sits 0.54 above the bottom face plus the
            // 0.02 gap, and its second pair of points goes 0.12 up.
            yy1 = (0.5f * height + 0.54f) - height + proportionScale;
            zz1 = y;
            yy1_ = yy1;
            zz1_ = zz1;
            xxTemp = -0.5f * outerWidth;
            // This row splits the width at −W/2 + height, then runs on to W/2.
            centerX = xxTemp + height;
            // 第六道标注
            MarkInter(pTrans, pEle, xxTemp, yy1, zz1, centerX, yy1_, zz1_, xxTemp, yy1 + 6 * proportionScale, zz1, centerX, yy1_ + 6 * proportionScale, zz1_, null);
            xxTemp = centerX;
            centerX = 0.5f * outerWidth;
            // 第七道标注
            MarkInter(pTrans, pEle, xxTemp, yy1, zz1, centerX, yy1_, zz1_, xxTemp, yy1 + 6 * proportionScale, zz1, centerX, yy1_ + 6 * proportionScale, zz1_, null);
            // Left vertical chain at x = −W/2 − 0.02: steps of 0.33, 0.1 and 0.11 up from −h/2,
            // ending at −h/2 + 0.54, the level of the upper row. The second pair of points lies
            // 0.12 further left.
            xx = (-0.5f * outerWidth) - proportionScale;
            centerX = xx;
            zz1 = y;
            zz1_ = zz1;
            yy1 = -0.5f * height;
            float center_Y = yy1 + 0.33f;
            // 第八道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, centerX, center_Y, zz1_, xx - 6 * proportionScale, yy1, zz1, centerX - 6 * proportionScale, center_Y, zz1_, null);
            yy1 = center_Y;
            center_Y = yy1 + 0.1f;
            // 第九道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, centerX, center_Y, zz1_, xx - 6 * proportionScale, yy1, zz1, centerX - 6 * proportionScale, center_Y, zz1_, null);
            yy1 = center_Y;
            center_Y = yy1 + 0.11f;
            // 第十道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, centerX, center_Y, zz1_, xx - 6 * proportionScale, yy1, zz1, centerX - 6 * proportionScale, center_Y, zz1_, null);
            // Right vertical chain at x = W/2 + 0.02: from −h/2 to −h/2 + 0.25, then on to h/2,
            // with the second pair of points 0.12 to the right.
            xx = 0.5f * outerWidth + proportionScale;
            centerX = xx;
            zz1 = y;
            zz1_ = zz1;
            yy1 = -0.5f * height;
            center_Y = yy1 + 0.25f;
            // 第十一道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, centerX, center_Y, zz1_, xx + 6 * proportionScale, yy1, zz1, centerX + 6 * proportionScale, center_Y, zz1_, null);

            yy1 = center_Y;
            center_Y = 0.5f * height;
            // 第十二道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, centerX, center_Y, zz1_, xx + 6 * proportionScale, yy1, zz1, centerX + 6 * proportionScale, center_Y, zz1_, null);

            // A third vertical chain near the centre at x = 3 × 0.02 = 0.06: from −h/2 to −h/2 +
            // 0.17, then on to h/2.
            xx = 3.0f * proportionScale;
            centerX = xx;
            zz1 = y;
            zz1_ = zz1;
            yy1 = -0.5f * height;
            center_Y = yy1 + 0.17f;
            // 第十三道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, centerX, center_Y, zz1_, xx + 6 * proportionScale, yy1, zz1, centerX + 6 * proportionScale, center_Y, zz1_, null);

            yy1 = center_Y;
            center_Y = 0.5f * height;
            // 第十四道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, centerX, center_Y, zz1_, xx + 6 * proportionScale, yy1, zz1, centerX + 6 * proportionScale, center_Y, zz1_, null);
            // Reset the shared current view now that this view's dimensions are placed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        // 构件平面图
        public void DrawParapetWallDownViewForCornerSlab(Element pEle)
        {
            // 处理构件
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance familyInstance = (FamilyInstance)pEle;

            // wallThick1 is not among the size lookup outputs and is still 0 when the tag position
            // is computed below.
            float wallThick1 = 0f, height1 = 0f, outerWidth1 = 0f, outerSize1 = 0f;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref height1, ref outerSize1, ref outerWidth1))
            {
                return;
            }
            string strSchedule = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // 构件平面图
            strSchedule = "平面图";
            Autodesk.Revit.DB.BoundingBoxXYZ newBb = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pTrans = familyInstance.GetTransform();
            Autodesk.Revit.DB.Transform transform = Autodesk.Revit.DB.Transform.Identity;
            // Frame: BasisX = X, BasisY = −Y, BasisZ = −Z. X × (−Y) = −Z keeps it right-handed;
            // BasisZ is the negation of the bottom view's.
            transform.BasisX = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
            transform.BasisZ = new XYZ(-pTrans.BasisZ.X, -pTrans.BasisZ.Y, -pTrans.BasisZ.Z);
            transform.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);

            // 剖面图
            float xx = 0.0f;
            float z = 0.5f * outerSize1;

            double yy = 0.0, zz = 0.0, zDevice = 0.0;
            UserToDevice(z, ref zz);
            XYZ pt = new XYZ(xx, yy, zz);
            if (pTrans != null) { pt = pTrans.OfPoint(pt); }
            transform.Origin = pt;

            newBb.Transform = transform;

            float proportionScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The width margin here is 6 × 0.02 = 0.12 instead of 0.1, and the depth zDevice is
            // exactly half outerSize with no margin.
            UserToDevice(0.5f * outerWidth1 + 6 * proportionScale, 0.5f * height1 + 0.14f + 6 * proportionScale, ref yy, ref zz);
            UserToDevice(0.5f * outerSize1, ref zDevice);
            newBb.Min = new XYZ(-yy, -zz, -zDevice);
            newBb.Max = new XYZ(yy, zz, zDevice);
            Autodesk.Revit.DB.View pSectView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-有拐角剖面图", strSchedule, newBb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pSectView;
            pSectView.DisplayStyle = DisplayStyle.HLR;
            Parameter schedParam = pSectView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (schedParam != null)
            {
                schedParam.Set("平面图");
            }
            SetSteelShowInView(pEle, pSectView, false);
            // 过梁压顶左侧纵向钢筋长度标注
            float xx_ = -0.5f * outerWidth1, yy1 = 0.5f * height1 + proportionScale, zz1 = z, zz1_ = zz1, yy1_ = yy1, xx_end = 0.5f * outerWidth1;
            MarkInter(pTrans, pEle, xx_, yy1, zz1, xx_end, yy1_, zz1_, xx_, yy1 + 6 * proportionScale, zz1, xx_end, yy1_ + 6 * proportionScale, zz1_, null);
            // 过梁压顶左侧纵向钢筋长度标注
            yy1 = 0.5f * height1 + 0.14f + proportionScale;
            zz1 = z;
            yy1_ = yy1;
            zz1_ = zz1;
            xx = -0.5f * outerWidth1;
            // 第一道标注
            float xxTemp = -0.5f * outerWidth1 + height1;
            MarkInter(pTrans, pEle, xx, yy1, zz1, xxTemp, yy1_, zz1_, xx, yy1 + 6 * proportionScale, zz1, xxTemp, yy1_ + 6 * proportionScale, zz1_, null);
            xx = xxTemp;
            xxTemp = 0.5f * outerWidth1;
            // 第二道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xxTemp, yy1_, zz1_, xx, yy1 + 6 * proportionScale, zz1, xxTemp, yy1_ + 6 * proportionScale, zz1_, null);
            // ital is outerWidth / 5 rounded to the nearest 0.1. W = 1.2 gives 0.24 → 2.4 + 0.5 =
            // 2.9 → 2 → 0.2, and W = 1.3 gives 2.6 + 0.5 = 3.1 → 3 → 0.3.
            float ital = (int)((outerWidth1 / 5) * 1000 / 100 + 0.5f) * 100 * 0.001f;
            yy1 = -0.5f * height1 - proportionScale;
            zz1 = z;
            yy1_ = yy1;
            zz1_ = zz1;
            // The bottom chain is symmetric about the centre: ital, 0.12, the middle span, 0.12,
            // ital. With W = 1.2 and ital = 0.2, the breakpoints are −0.6, −0.4, −0.28, 0.28, 0.4,
            // 0.6.
            xx = -0.5f * outerWidth1;
            // 第三道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx + ital, yy1_, zz1_, xx, yy1 - 6 * proportionScale, zz1, xx + ital, yy1_ - 6 * proportionScale, zz1_, null);
            xx += ital;
            xx_ = xx + 0.12f;
            // 第四道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx, yy1 - 6 * proportionScale, zz1, xx_, yy1_ - 6 * proportionScale, zz1_, null);
            xx = xx_;
            xx_ = (0.5f * outerWidth1) - ital - 0.12f;
            // 第五道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx, yy1 - 6 * proportionScale, zz1, xx_, yy1_ - 6 * proportionScale, zz1_, null);
            // The start is recomputed from the formula instead of copied from xx_; it gives the
            // same value.
            xx = (0.5f * outerWidth1) - ital - 0.12f;
            xx_ = (0.5f * outerWidth1) - ital;
            // 第六道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx, yy1 - 6 * proportionScale, zz1, xx_, yy1_ - 6 * proportionScale, zz1_, null);
            xx = (0.5f * outerWidth1) - ital;
            xx_ = 0.5f * outerWidth1;
            // 第七道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx, yy1 - 6 * proportionScale, zz1, xx_, yy1_ - 6 * proportionScale, zz1_, null);

            // Right vertical chain at x = W/2 + 0.02: steps of 0.18 and 0.14 up from −h/2, then on
            // to h/2, with the second pair of points 0.12 to the right.
            xx = (0.5f * outerWidth1) + proportionScale;
            zz1 = z;
            xx_ = xx;
            zz1_ = zz1;
            yy1 = -0.5f * height1;
            yy1_ = yy1 + 0.18f;
            // 第八道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx + 6 * proportionScale, yy1, zz1, xx_ + 6 * proportionScale, yy1_, zz1_, null);
            yy1 = yy1_;
            yy1_ = yy1_ + 0.14f;
            // 第九道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx + 6 * proportionScale, yy1, zz1, xx_ + 6 * proportionScale, yy1_, zz1_, null);
            yy1 = yy1_;
            yy1_ = 0.5f * height1;
            // 第十道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx + 6 * proportionScale, yy1, zz1, xx_ + 6 * proportionScale, yy1_, zz1_, null);


            // Centre vertical chain at x = 0.06: steps of 0.1 and 0.14, then on to h/2.
            xx = 3.0f * proportionScale;
            zz1 = z;
            xx_ = xx;
            zz1_ = zz1;
            yy1 = -0.5f * height1;
            yy1_ = yy1 + 0.1f;
            // 第十一道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx + 6 * proportionScale, yy1, zz1, xx_ + 6 * proportionScale, yy1_, zz1_, null);
            yy1 = yy1_;
            yy1_ = yy1_ + 0.14f;
            // 第十二道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx + 6 * proportionScale, yy1, zz1, xx_ + 6 * proportionScale, yy1_, zz1_, null);
            yy1 = yy1_;
            yy1_ = 0.5f * height1;
            // 第十三道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx + 6 * proportionScale, yy1, zz1, xx_ + 6 * proportionScale, yy1_, zz1_, null);

            // A single left dimension from −h/2 to h/2 + 0.14, which is the full height including
            // the 0.14 step measured in the second top row.
            xx = (-0.5f * outerWidth1) - proportionScale;
            zz1 = z;
            xx_ = xx;
            zz1_ = zz1;
            yy1 = -0.5f * height1;
            yy1_ = 0.5f * height1 + 0.14f;
            // 第十四道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx - 6 * proportionScale, yy1, zz1, xx_ - 6 * proportionScale, yy1_, zz1_, null);

            // Vertical chain at x = −W/2 + ital − 0.02, just left of the first ital mark: from
            // −h/2 to −h/2 + 0.19, then on to h/2, with the second pair of points to the left.
            xx = (-0.5f * outerWidth1) + ital - proportionScale;
            zz1 = z;
            xx_ = xx;
            zz1_ = zz1;
            yy1 = -0.5f * height1;
            yy1_ = yy1 + 0.19f;
            // 第十五道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx - 6 * proportionScale, yy1, zz1, xx_ - 6 * proportionScale, yy1_, zz1_, null);
            yy1 = yy1_;
            yy1_ = 0.5f * height1;
            // 第十六道标注
            MarkInter(pTrans, pEle, xx, yy1, zz1, xx_, yy1_, zz1_, xx - 6 * proportionScale, yy1, zz1, xx_ - 6 * proportionScale, yy1_, zz1_, null);
            // 过梁压顶钢筋表
            if (TEleSteelParapetWall.m_pM2s[2] != null)
            {
                // Reached only when slot 2 of the static m_pM2s array is set. With wallThick1 at
                // 0, yTemp is 4 × 0.02 = 0.08, and xTemp lies 0.08 to the right of the W/2 − ital
                // mark.
                float xTemp = 0.5f * outerWidth1 - ital + 4 * proportionScale, yTemp = wallThick1 + 4 * proportionScale, zTemp = z;
                AddATag(pTrans, pSectView, TEleSteelParapetWall.m_pM2s[2], xTemp, yTemp, zTemp, 800);
            }
            // Release the shared current view before returning.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        // 构件右侧立面图
        public void DrawParapetWallRightViewForCornerSlab(Element pEle)
        {
            // 处理构件
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance familyInstance = (FamilyInstance)pEle;

            float height1 = 0f, outerWidth1 = 0f, outerSize1 = 0f;
            // 计算构件尺寸
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref height1, ref outerSize1, ref outerWidth1))
            {
                return;
            }

            string strSchedule = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // 构件右侧立面图
            strSchedule = "右侧立面图";
            Autodesk.Revit.DB.BoundingBoxXYZ newBb = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pTrans = familyInstance.GetTransform();
            Autodesk.Revit.DB.Transform transform = Autodesk.Revit.DB.Transform.Identity;
            // Frame: BasisX = −Y, BasisY = Z, BasisZ = −X. (−Y) × Z = −X keeps it right-handed,
            // and box Z is the axis that carries the width.
            transform.BasisZ = new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z);
            transform.BasisY = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            transform.BasisX = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);

            // 剖面图
            float xx = 0.0f;
            float y = 0.0f;
            float z = 0.5f * outerSize1;
            double xDevice = 0.0, yy = 0.0, zz = 0.0;
            // x and y are both 0. The converted values are placed as (yy, zz, xDevice), which puts
            // half outerSize in the third slot, along instance Z.
            UserToDevice(xx, y, ref yy, ref zz);
            UserToDevice(z, ref xDevice);
            XYZ pt = new XYZ(yy, zz, xDevice);
            if (pTrans != null) { pt = pTrans.OfPoint(pt); }
            transform.Origin = pt;

            newBb.Transform = transform;

            float proportionScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // xDevice now holds half width + 0.001 (the box depth) and yy holds half height + 0.14
            // + 0.12; zz then gets half outerSize + 0.1.
            UserToDevice(0.5f * outerWidth1 + 0.001f, 0.5f * height1 + 0.14f + 6 * proportionScale, ref xDevice, ref yy);
            UserToDevice(0.5f * outerSize1 + 5 * proportionScale, ref zz);
            // yy sits on box X (height along instance Y), zz on box Y (outerSize along instance Z)
            // and xDevice on box Z.
            newBb.Min = new XYZ(-yy, -zz, -xDevice);
            newBb.Max = new XYZ(yy, zz, xDevice);
            Autodesk.Revit.DB.View sectView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-有拐角剖面图", strSchedule, newBb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = sectView;
            Parameter schedParam = sectView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (schedParam != null)
            {
                schedParam.Set("右侧立面图");
            }
            sectView.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView(pEle, sectView, false);
            // 标注女儿墙压顶宽度1道
            float ital = xx, yy1 = 0.0f, zz1 = -proportionScale, xx_ = ital, yy1_ = yy1, zz1_ = zz1;
            float yTemp = -0.5f * height1;
            float yyTemp = 0.5f * height1;
            MarkInter(pTrans, pEle, ital, yTemp, zz1, xx_, yyTemp, zz1, ital, yTemp, zz1 - 6 * proportionScale, xx_, yyTemp, zz1 - 6 * proportionScale, null);
            yTemp = yyTemp;
            yyTemp = yTemp + 0.14f;
            // 标注女儿墙压顶宽度2道
            MarkInter(pTrans, pEle, ital, yTemp, zz1, xx_, yyTemp, zz1, ital, yTemp, zz1 - 6 * proportionScale, xx_, yyTemp, zz1 - 6 * proportionScale, null);
            // 标注女儿墙压顶宽度3道
            ital = xx;
            xx_ = ital;
            // The top row at y = h/2 + 0.14 + 0.02 splits the length at outerSize − 0.02: from 0
            // to outerSize − 0.02, then the last 0.02. The second pair of points lies 0.12 higher.
            yTemp = 0.5f * height1 + 0.14f + proportionScale;
            yyTemp = yTemp;
            zz1 = y;
            zz1_ = outerSize1 - 0.02f;
            // 标注构件长度高度方向总尺寸
            MarkInter(pTrans, pEle, ital, yTemp, zz1, xx_, yyTemp, zz1_, ital, yTemp + 6 * proportionScale, zz1, xx_, yyTemp + 6 * proportionScale, zz1_, null);
            zz1 = zz1_;
            zz1_ = outerSize1;
            // 标注构件长度高度方向总尺寸
            MarkInter(pTrans, pEle, ital, yTemp, zz1, xx_, yyTemp, zz1_, ital, yTemp + 6 * proportionScale, zz1, xx_, yyTemp + 6 * proportionScale, zz1_, null);
            ital = xx;
            // The overall length, from 0 to outerSize, runs below the bottom face at y = −h/2 −
            // 0.02, with the second pair of points 0.12 lower.
            yTemp = -0.5f * height1 - proportionScale;
            yyTemp = yTemp;
            zz1 = y;
            zz1_ = outerSize1;
            // 标注构件长度高度方向总尺寸
            MarkInter(pTrans, pEle, ital, yTemp, zz1, xx_, yyTemp, zz1_, ital, yTemp - 6 * proportionScale, zz1, xx_, yyTemp - 6 * proportionScale, zz1_, null);
            // Clear the canvas's current view for the next builder.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        // 构件左侧立面图
        public void DrawParapetWallLeftViewForCornerSlab(Element pEle)
        {
            // 处理构件
            if (pEle.GetType() != typeof(FamilyInstance)) { return; }
            FamilyInstance familyInstance = (FamilyInstance)pEle;

            float height1 = 0f, outerWidth1 = 0f, outerSize1 = 0f;
            // 计算构件尺寸
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(familyInstance, ref height1, ref outerSize1, ref outerWidth1))
            {
                return;
            }
            string strSchedule = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSchedule = "左侧立面图";
            Autodesk.Revit.DB.BoundingBoxXYZ newBb = new BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pTrans = familyInstance.GetTransform();
            Autodesk.Revit.DB.Transform transform = Autodesk.Revit.DB.Transform.Identity;
            // This frame is the mirror of the right view: BasisX = Y, BasisY = Z, BasisZ = X. Y ×
            // Z = X keeps it right-handed.
            transform.BasisZ = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
            transform.BasisY = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            transform.BasisX = new XYZ(pTrans.BasisY.X, pTrans.BasisY.Y, pTrans.BasisY.Z);

            // 剖面图
            float ital = 0f, y = 0f, z = 0.5f * outerSize1;
            double xx = 0.0, yy = 0.0, zDevice = 0.0;
            // The origin is assembled as (xx, yy, zDevice), with half outerSize in the third slot,
            // as in the right view.
            UserToDevice(ital, y, ref xx, ref yy);
            UserToDevice(z, ref zDevice);
            XYZ pt = new XYZ(xx, yy, zDevice);
            if (pTrans != null) { pt = pTrans.OfPoint(pt); }
            transform.Origin = pt;

            newBb.Transform = transform;

            float proportionScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The origin variables are reused: zDevice gets half width + 0.001, xx gets half
            // height + 0.14 + 0.12, and yy then gets half outerSize + 0.1.
            UserToDevice(0.5f * outerWidth1 + 0.001f, 0.5f * height1 + 0.14f + 6 * proportionScale, ref zDevice, ref xx);
            UserToDevice(0.5f * outerSize1 + 5 * proportionScale, ref yy);
            newBb.Min = new XYZ(-xx, -yy, -zDevice);
            newBb.Max = new XYZ(xx, yy, zDevice);
            Autodesk.Revit.DB.View sectView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-有拐角剖面图", strSchedule, newBb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = sectView;
            Parameter schedParam = sectView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (schedParam != null)
            {
                schedParam.Set("左侧立面图");
            }
            sectView.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView(pEle, sectView, false);
            // 标注女儿墙压顶宽度1道
            float xx1 = ital, yy1 = 0.0f, zz1 = -proportionScale, xx_ = ital, yy1_ = yy1, zz1_ = zz1;
            float yTemp = -0.5f * height1;
            float yyTemp = 0.5f * height1 + 0.14f;
            MarkInter(pTrans, pEle, xx1, yTemp, zz1, xx_, yyTemp, zz1, xx1, yTemp, zz1 - 6 * proportionScale, xx_, yyTemp, zz1 - 6 * proportionScale, null);
            // 标注构件长度高度方向总尺寸
            xx1 = ital;
            // The overall length from 0 to outerSize below the bottom face, placed the same way as
            // in the right view.
            yTemp = -0.5f * height1 - proportionScale;
            yyTemp = yTemp;
            zz1 = y;
            zz1_ = outerSize1;
            xx_ = xx1;
            MarkInter(pTrans, pEle, xx1, yTemp, zz1, xx_, yyTemp, zz1_, xx1, yTemp - 6 * proportionScale, zz1, xx_, yyTemp - 6 * proportionScale, zz1_, null);
            // Leaves CanvasWin without a current view, like the other builders.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
