/*
 * Produces precast shop drawings. PreBayWindowWorkDraw points the shared graph group at this
 * command, replaces the shared canvas, sets the default text and dimension types, and then calls
 * the template views, the reinforcement views and two schedules in a fixed order, building the two
 * sheets last. DrawSlabTemplate reads the panel sizes and builds its plan through FormPartPMView.
 * It sets the canvas m_pView to that plan while MarkInter draws the outline and truss dimensions,
 * and clears it afterwards.
 */
using System;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //预制凸窗加工图: 模板视图、配筋视图、三维图与明细表, 再拼成模板图和配筋图两张图纸
        public void PreBayWindowWorkDraw(Element pEle)
        {
            // Only an element whose runtime type is exactly FamilyInstance is drawn; any other
            // element returns with nothing created.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            Document doc = m_activeUIDocument.Document;
            TGsGlobal.WStates.GraphGroup.m_commandData = m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = m_activeUIDocument;
            // A new canvas is made for each call; every drawing method below reads its font,
            // proportion, scaler and dimension type.
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            float fTextSize = 0.0025f;
            TextNoteType pTextType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fTextSize);
            doc.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pTextType.Id);
            // The proportion must be set before the style name is built on the next lines.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;
            // With size 0.0025 and proportion 20, 0.0025*1000*20 = 50, so the style is "GS-50";
            // the text-size argument below is (short)(2.5 + 0.001) = 2.
            string sStyleName = string.Format("GS-{0}", (short)(fTextSize * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            ElementType pDimType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sStyleName, 0.8, 4, 1,
                4.0, 1.0, "Revit", (short)(fTextSize * 1000.0f + 0.001), new Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimType;
            doc.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, pDimType.Id);

            View3D v = RENVEVEL.CreateView3D(doc, pFamilyInstance.Symbol.Name + "凸窗三维真实图");
            v.Scale = 20;
            v.DetailLevel = ViewDetailLevel.Fine;
            v.DisplayStyle = DisplayStyle.Realistic;
            // The realistic 3D view shows the steel of pEle as solid and not hidden by the
            // concrete.
            SetSteelShowIn3DView(pEle, v, true, true);
            //模板图
            DrawBayWindowOutTemplateForOneHole(pEle);
            DrawBayWindowInnerTemplateForOneHole(pEle);
            DrawBayWindowUpViewForOneHole(pEle);
            DrawBayWindowDownViewForOneHole(pEle);
            DrawBayWindowRightViewForOneHole(pEle);
            DrawBayWindowLeftViewForOneHole(pEle);
            Draw3DPreBayWindow(pEle);
            // The embedded-parts schedule is made after the template views; the steel schedule
            // follows the reinforcement views.
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(doc, "预埋配件明细表");
            //配筋图
            DrawBayWindowSteelWorkDrawForOneHole(pEle);
            DrawBayWindow11ViewForOneHole(pEle);
            DrawBayWindow22ViewForOneHole(pEle);
            DrawBayWindow33ViewForOneHole(pEle);
            DrawBayWindow44ViewForOneHole(pEle);
            DrawBayWindow55ViewForOneHole(pEle);
            DrawBayWindowVertSectForOneHole(pEle, 6);
            DrawBayWindowVertSect77ForOneHole(pEle, 7);
            Draw3DPreBayWindowSteel(pEle);
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(doc, "预制凸窗钢筋表");
            // The tag types are changed before the two sheets are assembled from the views made
            // above.
            ChangeMemberWorkDrawTagType();
            FormPreBayWindowJGTemplate(pEle);
            FormPreBayWindowJGSteelForOneHole(pEle);
        }

        /// <summary>
        /// 叠合底板模板图: plan view "板模板图" of the panel with its outline sizes and the truss
        /// positions along the width (local X is the width preWide, local Y the length preMid).
        /// </summary>
        public void DrawSlabTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance fi = (FamilyInstance)pEle;
            float preWide = 0, preMid = 0, preLen = 0, preH = 0;
            // If any panel size parameter is missing, nothing is drawn.
            if (!GetPreSlabSize(fi, ref preWide, ref preMid, ref preLen, ref preH)) return;
            Transform trans = fi.GetTransform();
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            float offsetLevel = 0;
            Parameter para = pEle.get_Parameter(BuiltInParameter.DATUM_OFFSET_PARAM);
            // The instance's level offset, converted to user units, becomes the fZ of the plan:
            // top at +2, cut at +1.2 and bottom at -1 relative to it.
            if (para != null) DeviceToUser(ref offsetLevel, para.AsDouble());
            View pView = FormPartPMView("叠合底板平面图", fi.Symbol.Name + "板模板图", pEle.LevelId, offsetLevel, 2f, 1.2f, -1f, false);
            if (pView == null) return;
            pView.DetailLevel = ViewDetailLevel.Medium;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            para = pView.get_Parameter(BuiltInParameter.REFERENCING_SHEET);
            if (para != null) para.Set("板模板图");
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // With proportion 20, itemWide = 0.02, so the overall dimensions sit 0.08 below and
            // left of the outline and the truss chain sits 0.04 above it.
            float itemWide = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float x0 = -0.5f * preWide, x1 = 0.5f * preWide, y0 = -0.5f * preMid, y1 = 0.5f * preMid;
            //宽度(下)和长度(左)总尺寸
            MarkInter(trans, pEle, x0, y0 - 4 * itemWide, x1, y0 - 4 * itemWide, null);
            MarkInter(trans, pEle, x0 - 4 * itemWide, y1, x0 - 4 * itemWide, y0, null);
            //桁架定位(上): 边距与桁架间距, 桁架数同DrawSlabSteel
            float protect = 0.025f;
            // Worked example: with preWide = 2.4 and an interval of 0.6, (2.35/0.6 - 0.001)
            // truncates to 3, giving 4 trusses. The 0.001 stops an exact multiple from adding an
            // extra truss, and the count is never below 2.
            int id = (int)((preWide - 2 * protect) / TEleSteelSlab.m_fInterval - 0.001f) + 1;
            if (id < 2) id = 2;
            // The trusses are centred on the panel. In the example fx = -0.9, so the chain runs
            // -1.2→-0.9, three 0.6 gaps up to 0.9, then 0.9→1.2.
            float fx = -0.5f * (id - 1) * TEleSteelSlab.m_fInterval;
            float fy = y1 + 2 * itemWide;
            MarkInter(trans, pEle, x0, fy, fx, fy, null);
            for (int i = 1; i < id; i++)
                MarkInter(trans, pEle, fx + (i - 1) * TEleSteelSlab.m_fInterval, fy, fx + i * TEleSteelSlab.m_fInterval, fy, null);
            MarkInter(trans, pEle, -fx, fy, x1, fy, null);
            // m_pView is cleared only on this path; the early returns above leave it unchanged.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
