/*
 * Builds the fabrication drawing set for a precast beam-wall family instance that has two
 * openings. PreBeamWallWorkDrawForTwoHole first rejects elements that are not exact
 * FamilyInstances or that are rotated. It then reads the slab, opening and span sizes and sets the
 * shared canvas scale, text type and dimension type. Next it calls a fixed series of view,
 * schedule and template routines and numbers the optional section sheets in order.
 * DrawBeamWallTemplateForTwoHole draws the front elevation: it builds a section box from the
 * instance transform, creates the view, then lays chained dimensions and embedded-part tags in
 * box-local coordinates through MarkInter and AddATag. Both methods read the sizes the same way
 * and use the same swap, so the first opening is the one whose right edge lies further left.
 * Dimensioning writes into CanvasWin.m_pView, which is set once the view exists and cleared at the
 * end.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;
using GsNetTools;
using PrivoNiaTools;

/// <summary>
/// PrivoNia预制构件CAD制图类
/// </summary>
namespace PrivoNia
{
    /// <summary>
    ///    预制构件图生成功能
    /// </summary>
    public partial class TGraphGroup:TGraph
    {
        /// <summary>
        /// 预制梁墙二孔洞眠洞预制流程(寝孔墙体为通过此函数入口）
        /// </summary>
        /// <param name="pEle">预制梁墙构件</param>
        public void PreBeamWallWorkDrawForTwoHole(Element pEle)
        {//预制梁墙二孔洞眠洞预制流程(寝孔墙体为通过此函数入口）
            // The check compares the exact runtime type, so any other element type, including a
            // subclass, returns here silently and nothing is created.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pInst = (FamilyInstance)pEle;
            //****************************************************
            Transform tsfm = pInst.GetTransform();
            //只能创建未旋转（即X、Y平行放置的选中的墙或梁）的样板
            if (Math.Abs(tsfm.BasisX.X - 1.0) > 0.001 || Math.Abs(tsfm.BasisY.Y - 1.0) > 0.001)
            {
                if (Math.Abs(tsfm.BasisX.X + 1.0) > 0.001 || Math.Abs(tsfm.BasisY.Y + 1.0) > 0.001)
                {
                    // This message box is the only feedback the user gets before the method
                    // returns; no view or document setting has been changed yet.
                    System.Windows.Forms.MessageBox.Show("提示：预制梁墙竖放不旋转才能自动画加工图！");//只做了水平放置的样板
                    return;
                }
            }
            //****************************************************
            float thickness = 0, slabWidth = 0, slabHigh = 0;//长方体规格（slabWidth：门窗洞宽度（X方向宽度），slabHigh：门窗洞高度（Z方向高度），thickness：梁墙预制体厚度（Y方向高度），
            // If the overall size lookup fails, the method stops before touching document defaults
            // or creating any view.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInst, ref slabHigh, ref thickness, ref slabWidth))
            {//获取预制梁墙规格
                return;
            }

            float windowWidth = 0, windowHeigth = 0, windowSillHeight = 0, windowOffSetX = 0;//门窗洞规格信息（windowWidth：门窗洞宽度（X方向宽度），windowHeigth：门窗洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            // The return value of the opening lookup is not checked, so the values start from zero
            // and whatever the call leaves is used as it stands.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInst, ref windowOffSetX, ref windowSillHeight, ref windowWidth, ref windowHeigth);//获取预制墙第一个洞口尺寸、偏移量等

            float windowWidth1 = 0, windowHeigth1 = 0, windowSillHeight1 = 0, windowOffSetX1 = 0;//门窗洞规格信息（windowWidth：门窗洞宽度（X方向宽度），windowHeigth：门窗洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pInst, ref windowOffSetX1, ref windowSillHeight1, ref windowWidth1, ref windowHeigth1);//获取预制墙第二个洞口尺寸、偏移量等

            //获取预制梁墙的窗错位置及尺寸信息-特殊计算部分
            float span1Width = 0.065f, span1High = 0.15f, span1SillH = 0.26f, span1OffSet = 0.17f;//多窗洞墙体规格信息（windowWidth：门窗跨洞宽度（X方向宽度），windowHeigth：门窗跨洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            // These preset span values are what the lookups below start from. The bRet flags, not
            // the values themselves, decide later whether a span is drawn.
            float span2Width = 0.065f, span2High = 0.15f, span2SillH = 0.26f, span2OffSet = 0.17f;//多窗洞墙体规格信息（windowWidth：门窗跨洞宽度（X方向宽度），windowHeigth：门窗跨洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            bool bRet1 = false, bRet2 = false;
            bRet1 = bRet2 = false;

            // The fixed-detail lookup is tried first. When it succeeds, both spans take its values
            // and both flags become true, so the two openings share one span definition.
            bRet1 = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pInst, ref span1Width, ref span1High, ref span1SillH, ref span1OffSet);//获取洞口与固定详图距离
            if (bRet1)
            {
                span2Width = span1Width;
                span2High = span1High;
                span2SillH = span1SillH;
                span2OffSet = span1OffSet;
                bRet2 = bRet1;
            }

            // Only when the fixed lookup fails is each span read on its own. In that case one span
            // can succeed while the other fails, leaving its flag false.
            if (!bRet1)//非固定详图情况,使用自由详图情况
            {
                bRet1 = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pInst, ref span1Width, ref span1High, ref span1SillH, ref span1OffSet);//获取洞口与固定详图距离
                bRet2 = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pInst, ref span2Width, ref span2High, ref span2SillH, ref span2OffSet);//获取洞口与固定详图距离
            }

            // Orders the openings by right edge (offset plus width). Example: opening A has offset
            // 1.2 and width 0.9 (right edge 2.1); opening B has offset 0.3 and width 0.6 (right
            // edge 0.9). A is first, so the values swap and windowOffSetX becomes 0.3.
            // DrawBeamWallTemplateForTwoHole repeats the same swap, so both methods agree on which
            // opening is first.
            if (windowOffSetX + windowWidth > windowOffSetX1 + windowWidth1)
            {
                float f = 0;
                f = windowOffSetX; windowOffSetX = windowOffSetX1; windowOffSetX1 = f;
                f = windowHeigth; windowHeigth = windowHeigth1; windowHeigth1 = f;
                f = windowWidth; windowWidth = windowWidth1; windowWidth1 = f;
                f = windowSillHeight; windowSillHeight = windowSillHeight1; windowSillHeight1 = f;

                f = span1Width; span1Width = span2Width; span2Width = f;
                f = span1High; span1High = span2High; span2High = f;
                f = span1SillH; span1SillH = span2SillH; span2SillH = f;
                f = span1OffSet; span1OffSet = span2OffSet; span2OffSet = f;

                // The flags swap together with the span values, so span1 and bRet1 stay paired
                // with the first, left-hand opening.
                bool s = bRet1; bRet1 = bRet2; bRet2 = s;
            }

            // Copies the command data and active document from the States graph group to the
            // WStates graph group before any canvas call below runs.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();//设置字体字号名称

            // fSize is in model units. The text type lookup and the dimension style name below
            // both scale it by 1000.
            float fSize = 0.0025f;
            TextNoteType pType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fSize);//真实字符尺寸：字高 0.0025*1000（2.5）
            // Making this the default text note type means text notes created by the drawing
            // routines below use this size unless they choose another type.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pType.Id);

            // proportion must be set before dimstr is built, because dimstr reads it. The value 20
            // matches the 3D view scale set below.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;
            // 0.0025 * 1000 * 20 = 50. The +0.001 keeps a float result such as 49.9999 from
            // truncating to 49, so the name becomes "GS-50".
            string dimstr = string.Format("GS-{0}", (short)((fSize * 1000) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));//字体大小
            // The short cast truncates, so 2.5 + 0.001 gives 2 here.
            double dTextSize = (short)(fSize * 1000 + 0.001);//字体大小
            // The returned type is stored on the canvas and made the default linear dimension
            // type. Dimensions placed by the routines below then pick it up, so this must run
            // before them.
            ElementType pDimElementType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(dimstr, 0.8, 4, 1, 4, 1, "Revit", dTextSize, new Autodesk.Revit.DB.Color(0, 0, 0), 1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimElementType;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, pDimElementType.Id);
            /**********首先构建梁墙三维图***********/
            string strFlag = "";
            // The 3D view name is the symbol name plus a fixed suffix, so each symbol gets its own
            // view name.
            strFlag = pInst.Symbol.Name + "梁墙三维真实图";
            View3D pView3D = RENVEVEL.CreateView3D(this.m_activeUIDocument.Document, strFlag);
            pView3D.Scale = 20;//视图比例
            pView3D.DetailLevel = ViewDetailLevel.Fine;
            pView3D.DisplayStyle = DisplayStyle.Realistic;
            SetSteelShowIn3DView(pEle, pView3D, true, true);
            /******************预制梁墙二孔洞眠洞预制流程******************/
            TGsGlobal.States.GraphGroup.DrawBeamWallTemplateForTwoHole(pEle);//根据预制构件模板生成构件加工样板
            TGsGlobal.States.GraphGroup.DrawBeamWallUpViewForTwoHole(pEle);//生成预制梁墙上视平面图
            TGsGlobal.States.GraphGroup.DrawBeamWallDownViewForTwoHole(pEle);//生成预制梁墙下视平面图
            TGsGlobal.States.GraphGroup.DrawBeamWallRightViewForTwoHole(pEle);//生成预制梁墙右视剖平面图
            TGsGlobal.States.GraphGroup.DrawBeamWallFillTemplate(pEle);//填充预制梁墙加工样板
            TGsGlobal.States.GraphGroup.Draw3DPreBeamWall(pEle);
            strFlag = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strFlag);

            TGsGlobal.States.GraphGroup.DrawBeamWallSteelWorkDrawForTwoHole(pEle);//绘制预制梁墙钢筋加工详图
            TGsGlobal.States.GraphGroup.DrawBeamWall11ViewForTwoHole(pEle);//生成预制梁墙11剖面图
            //********************生成预制梁墙分档详图开始********************///
            int[] nMid = new int[10];//中拼图表的图幅号
            for (int i = 0; i < nMid.Length; i++) { nMid[i] = 0; }
            // nValue collects, in order, the sheet numbers of the left, middle and right sections
            // that were actually drawn. sheetNo counts them, so at most three of the ten slots are
            // used here.
            int[] nValue = new int[10];//中拼图的值
            for (int i = 0; i < nValue.Length; i++) { nValue[i] = 0; }
            int sheetNo = 0;//当前序列内的图幅号
            // retNo starts at 1. Each optional sheet increments it first and decrements it again
            // if its drawing call returns false, so sheets that succeed get consecutive numbers.
            // Example: down span drawn (2), left section skipped, middle section drawn (3).
            int retNo = 1;//当前返回的图幅号
            // gNo stays 0 when no down-span sheet is produced, and that 0 is what the frame
            // routine receives.
            int gNo = 0;//
            // Because of the else-if, at most one down-span sheet is made, and the first span's
            // condition is tested before the second's.
            if (bRet1 && span1SillH > 0.001 && windowSillHeight > span1Width)
            {//下视门窗跨洞平面图   
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallDownWindowSpanViewForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else { gNo = retNo; }
            }
            else if (bRet2 && span2SillH > 0.001 && windowSillHeight > span2Width)
            {//下视门窗跨洞平面图
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallDownWindowSpanViewForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else { gNo = retNo; }
            }
            // The left section is drawn only when the margin left of the first opening exceeds
            // 0.2.
            if (windowOffSetX > 0.2f)
            {//生成左视剖面图
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallLeftSectViewForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else
                {
                    nValue[sheetNo] = retNo;
                    sheetNo++;
                }
            }
            // The gap between the openings is windowOffSetX1 - windowOffSetX - windowWidth.
            // Example: offsets 0.3 and 0.9 with first width 0.6 give a gap of 0, so no middle
            // section. The absolute value means an overlap of more than 0.01 also triggers it.
            if (Math.Abs(windowOffSetX1 - windowOffSetX - windowWidth) > 0.01)
            {//生成中间剖面图
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallMidSectViewForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else
                {
                    nValue[sheetNo] = retNo;
                    sheetNo++;
                }
            }
            // The right section is drawn only when the left margin and the right margin (slabWidth
            // - windowOffSetX1 - windowWidth1) differ by more than 0.01. Example: slabWidth 3.0,
            // offset 0.3, offset1 1.8, width1 0.9 gives a right margin of 0.3, equal to the left
            // margin, so no sheet.
            if (Math.Abs(windowOffSetX - (slabWidth - windowOffSetX1 - windowWidth1)) > 0.01)
            {//生成右侧剖面图
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallRightSectViewForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else
                {
                    nValue[sheetNo] = retNo;
                    sheetNo++;
                }
            }
            // upO stays 0 unless an up-span sheet is drawn, and it is passed on to the frame
            // routine as it is.
            int upO = 0;//上门窗跨洞平面图表图幅号
            if (bRet1 && span1SillH > 0.001 && windowSillHeight > span1Width)
            {//上视门窗跨洞平面图
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallUpWindowSpanViewForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else { upO = retNo; }
            }
            else if (bRet2 && span2SillH > 0.001 && windowSillHeight1 > span2Width)
            {//上视门窗跨洞平面图
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallUpWindowSpanViewForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else { upO = retNo; }
            }

            int vertNo = 0;
            // A vertical section is made when either outer margin is at least 0.1.
            if (windowOffSetX >= 0.1f || slabWidth - windowOffSetX1 - windowWidth1 >= 0.1f)
            {//生成构件竖向剖面图
                retNo++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallVertSectForTwoHole(pEle, retNo))
                {
                    retNo--;
                }
                else { vertNo = retNo; }
            }
            //********************生成预制梁墙分档详图结束********************///

            /**********绘制预制梁墙三维钢筋构造图***********/
            TGsGlobal.States.GraphGroup.Draw3DPreBeamWallSteel(pEle);
            // The schedule name is a fixed string; the schedule is created after the 3D steel
            // drawing above.
            strFlag = "预制梁墙钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strFlag);
            /**********在剖面图或平面图中位置标注***********/
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();//首先将标记类型改为具体族

            //生成加工表图框
            TGsGlobal.States.GraphGroup.FormPreBeamWallJGTemplateForTwoHole(pEle);//生成加工表图框

            //生成分档表图框
            TGsGlobal.States.GraphGroup.FormPreBeamWallJGSteelForTwoHole(pEle, gNo, upO, vertNo, nValue, nMid);//生成分档表图框
        }

        /// <summary>
        /// Creates the front elevation of the wall as a section view. It then dimensions, on the
        /// left, the vertical chain at the outer edge and a second vertical chain at the second
        /// opening, and on the right an outer vertical chain with margin dimensions and
        /// embedded-part tags. Last it adds horizontal chains below and above the openings. It
        /// reads the same sizes and applies the same ordering as PreBeamWallWorkDrawForTwoHole.
        /// </summary>
        public void DrawBeamWallTemplateForTwoHole(Element pEle)
        {//生成预制梁墙二孔洞主视图样板
            // The same exact-type check as the main entry point: anything other than a plain
            // FamilyInstance returns without drawing.
            if (pEle.GetType() != typeof(FamilyInstance))
            {//判断构件类型
                return;
            }
            FamilyInstance pInst = (FamilyInstance)pEle;

            //*******************获取预制梁墙规格***********************/
            //获取预制梁墙规格
            float slabWidth = 0, slabHigh = 0, thickness = 0;//长方体规格（slabWidth：门窗洞宽度（X方向宽度），slabHigh：门窗洞高度（Z方向高度），thickness：梁墙预制体厚度（Y方向高度），
            // Without the overall size there is nothing to place, so the method returns before
            // creating the view.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInst, ref slabHigh, ref thickness, ref slabWidth))
            {//获取预制梁墙规格
                return;
            }

            //获取预制梁墙接缝信息
            float leftLenth = 0.1f, leftStretch = 0.06f, rightLenth = 0.1f, rightStretch = 0.1f, buttomLenth = 0.1f, buttomStretch = 0.37f;//长方体边沿预留规格（leftLenth：墙体左侧可调节长度，leftStretch：墙体左侧拉伸量，rightLenth：墙体右侧可调节长度，rightStretch：墙体右侧拉伸量，buttomLenth：墙体底边可调节长度，buttomStretch：墙体底边拉伸量
            // buttomStretch from this call sets where the vertical chains end, at thickness +
            // buttomStretch, and where the second right-hand break sits.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pInst, ref leftLenth, ref leftStretch, ref rightLenth, ref rightStretch, ref buttomLenth, ref buttomStretch);

            //获取预制梁墙其他构造信息
            float windowWidth = 0, windowHeigth = 0, windowSillHeight = 0, windowOffSetX = 0;//门窗洞规格信息（windowWidth：门窗洞宽度（X方向宽度），windowHeigth：门窗洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInst, ref windowOffSetX, ref windowSillHeight, ref windowWidth, ref windowHeigth);//获取预制墙第一个洞口尺寸、偏移量等

            float windowWidth1 = 0, windowHeigth1 = 0, windowSillHeight1 = 0, windowOffSetX1 = 0;//门窗洞规格信息（windowWidth：门窗洞宽度（X方向宽度），windowHeigth：门窗洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pInst, ref windowOffSetX1, ref windowSillHeight1, ref windowWidth1, ref windowHeigth1);//获取预制墙第二个洞口尺寸、偏移量等

            //获取预制梁墙的窗错位置及尺寸信息-特殊计算部分
            float span1Width = 0.065f, span1High = 0.15f, span1SillH = 0.26f, span1OffSet = 0.17f;//多窗洞墙体规格信息（windowWidth：门窗跨洞宽度（X方向宽度），windowHeigth：门窗跨洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            float span2Width = 0.065f, span2High = 0.15f, span2SillH = 0.26f, span2OffSet = 0.17f;//多窗洞墙体规格信息（windowWidth：门窗跨洞宽度（X方向宽度），windowHeigth：门窗跨洞高度（Z方向高度），windowSillHeight：梁底标高，windowOffSetX：与洞外墙边的距离
            bool bRet1 = false, bRet2 = false;
            bRet1 = bRet2 = false;

            // Span lookup and fallback match the main method, so the span flags here lead to the
            // same drawing decisions as the sheet choices there.
            bRet1 = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pInst, ref span1Width, ref span1High, ref span1SillH, ref span1OffSet);//获取洞口与固定详图距离
            if (bRet1)
            {
                span2Width = span1Width;
                span2High = span1High;
                span2SillH = span1SillH;
                span2OffSet = span1OffSet;
                bRet2 = bRet1;
            }

            if (!bRet1)//非固定详图情况,使用自由详图情况
            {
                bRet1 = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pInst, ref span1Width, ref span1High, ref span1SillH, ref span1OffSet);//获取洞口与固定详图距离
                bRet2 = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pInst, ref span2Width, ref span2High, ref span2SillH, ref span2OffSet);//获取洞口与固定详图距离
            }

            // The swap must match the one in PreBeamWallWorkDrawForTwoHole. Otherwise the
            // dimensions here would describe the openings in the opposite order from the section
            // sheets.
            if (windowOffSetX + windowWidth > windowOffSetX1 + windowWidth1)
            {
                float f = 0;
                f = windowOffSetX; windowOffSetX = windowOffSetX1; windowOffSetX1 = f;
                f = windowHeigth; windowHeigth = windowHeigth1; windowHeigth1 = f;
                f = windowWidth; windowWidth = windowWidth1; windowWidth1 = f;
                f = windowSillHeight; windowSillHeight = windowSillHeight1; windowSillHeight1 = f;

                f = span1Width; span1Width = span2Width; span2Width = f;
                f = span1High; span1High = span2High; span2High = f;
                f = span1SillH; span1SillH = span2SillH; span2SillH = f;
                f = span1OffSet; span1OffSet = span2OffSet; span2OffSet = f;

                bool s = bRet1; bRet1 = bRet2; bRet2 = s;
            }

            string strFlag = "";
            //*************主视图*************/
            strFlag = "主视图";
            // proportion is set again because dimz below is derived from it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            BoundingBoxXYZ pBox= new BoundingBoxXYZ();
            Transform pTransform = pInst.GetTransform();
            //1. 首先构造UCS坐标系（只是为了便于标注）
            Transform offTransform = Transform.Identity;
            // The box's local Y takes the instance's Z axis. The local X and Z take the instance's
            // X and Y, with the sign flipped on X when the instance is not mirrored and on Z when
            // it is.
            offTransform.BasisY = new XYZ(pTransform.BasisZ.X, pTransform.BasisZ.Y, pTransform.BasisZ.Z);
            if (!pInst.Mirrored)
            {
                offTransform.BasisX = new XYZ(-pTransform.BasisX.X, -pTransform.BasisX.Y, -pTransform.BasisX.Z);//
                offTransform.BasisZ = new XYZ(pTransform.BasisY.X, pTransform.BasisY.Y, pTransform.BasisY.Z);
            }
            else
            {
                offTransform.BasisX = new XYZ(pTransform.BasisX.X, pTransform.BasisX.Y, pTransform.BasisX.Z);//
                offTransform.BasisZ = new XYZ(-pTransform.BasisY.X, -pTransform.BasisY.Y, -pTransform.BasisY.Z);
            }
            float f1 = 0;
            // The box origin sits at half of thickness + m_fBeamH along the instance's local Z. It
            // is converted by UserToDevice and then mapped to model space by the instance
            // transform.
            float offSetZ = (thickness + TEleSteelBeamWall.m_fBeamH) * 0.5f;

            double offSet1 = 0, offSet2 = 0, offSet3 = 0;
            XYZ offXYZ = new XYZ();
            UserToDevice(offSetZ, ref offSet3);
            offXYZ = new XYZ(offSet1, offSet2, offSet3);
            if (pTransform != null)
            {
                offXYZ = pTransform.OfPoint(offXYZ);//取出起点
            }
            offTransform.Origin = offXYZ;
            pBox.Transform = offTransform;
            //--------------------开始设定box视图范围
            float dimz = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;//视图边界区间与其他尺寸标注间距离
            // lstretch1 takes the larger of m_fLeftRightLen and m_fBottomStretchLen, so the box
            // and the outer chains clear whichever stretch is longer.
            float lstretch1 = TEleSteelBeamWall.m_fLeftRightLen;//设定拉伸量
            if (lstretch1 < TEleSteelBeamWall.m_fBottomStretchLen) lstretch1 = TEleSteelBeamWall.m_fBottomStretchLen;//设定拉伸量
            // The horizontal half-extent is slabWidth/2 + lstretch1 + 5 * dimz. Example: 3.0 / 2 +
            // 0.1 + 0.1 = 1.7 before conversion. When a span exists, the vertical half-extent
            // grows by that span's sill height, and the first span is preferred.
            if (bRet1)
            {//上门窗跨洞情况
              UserToDevice(slabWidth * 0.5f + lstretch1 + 5 * dimz, slabHigh * 0.5f + span1SillH, ref offSet1, ref offSet3);
            }
            else if (bRet2)
            {//下门窗跨洞情况
              UserToDevice(slabWidth * 0.5f + lstretch1 + 5 * dimz, slabHigh * 0.5f + span2SillH, ref offSet1, ref offSet3);
            }
            else
            {
              UserToDevice(slabWidth * 0.5f + lstretch1 + 5 * dimz, slabHigh * 0.5f, ref offSet1, ref offSet3);
            }
            // The depth half-extent is half of thickness + m_fBeamH plus 8 * dimz (0.16), in the
            // same units as the origin offset.
            UserToDevice(0.5f * (thickness + TEleSteelBeamWall.m_fBeamH) + 8*dimz, ref offSet2);

            // Min and Max are symmetric about the box origin, so each half-extent above covers
            // both sides.
            pBox.Min = new XYZ(-offSet1, -offSet2, -offSet3);
            pBox.Max = new XYZ(offSet1, offSet2, offSet3);
            //--------------------结束设定box视图范围
            //生成视图，并置为当前视图进行宏编程
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制梁墙剖面图", strFlag, pBox, true);//创建剖面视图
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pView.DisplayStyle = DisplayStyle.HLR;//HLR
            Parameter pDis = pView.get_Parameter(BuiltInParameter.VIEWER_CROP_REGION);
            if (pDis != null)
            {
                pDis.Set("主视图");
            }
            SetSteelShowInView(pEle, pView, false);//钢筋图元前提是具有可见性,主视图不用显示钢筋图
            //开始编写构件左侧竖向尺寸
            float errorIn = -(0.5f * slabWidth + dimz + lstretch1);
            float errorValue = f1;
            float _errOutZ_1 = 0, _errOutX = errorIn, _errOutY = errorValue, _errOutZ_2 = _errOutZ_1; //记录尺寸线信息
            // Without a lower span, _errOutZ_2 stays 0 and the next segment starts at the base.
            // Example: sill 0.9 with span1Width 0.065 gives segments 0 to 0.835 and 0.835 to 0.9.
            if (bRet1 && span1Width > 0.001f)
            {//绘制下跨洞情况
                _errOutZ_2 = windowSillHeight - span1Width;//设定尺寸
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            }
            // Each segment starts where the previous one ended, so the pieces form one continuous
            // chain from 0 up to the top.
            _errOutZ_1 = _errOutZ_2;//底边尺寸线标注设定
            _errOutZ_2 = windowSillHeight;//设定尺寸线标注位置
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            _errOutZ_1 = _errOutZ_2;
            _errOutZ_2 = windowSillHeight + windowHeigth;//设定尺寸线标注位置 
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            if (bRet1 && span1High > 0.001f)
            {
                _errOutZ_1 = _errOutZ_2; //设定标注位置
                _errOutZ_2 = _errOutZ_1 + span1High;//设定标注位置
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            }
            _errOutZ_1 = _errOutZ_2;
            // The chain always ends at thickness + buttomStretch, whichever optional span segments
            // were added before it.
            _errOutZ_2 = thickness + buttomStretch;//设定标注位置
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);

            //**************************************************************//
            //第二洞口竖向尺寸
            _errOutZ_1 = 0; _errOutZ_2 = _errOutZ_1;
            // The second hole's vertical chain is placed one dimz left of that hole's left edge.
            // _errOutX takes the same value and is passed as the second point's X.
            errorIn = -0.5f * slabWidth + windowOffSetX1 - dimz;
            _errOutX = errorIn;
            if (bRet2 && span2Width > 0.001f)
            {
                _errOutZ_2 = windowSillHeight1 - span2Width;//设定标注位置
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            }
            _errOutZ_1 = _errOutZ_2;
            _errOutZ_2 = windowSillHeight1;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            _errOutZ_1 = _errOutZ_2;
            _errOutZ_2 = windowSillHeight1 + windowHeigth1;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            if (bRet2 && span2High > 0.001f)
            {
                _errOutZ_1 = _errOutZ_2;
                _errOutZ_2 = _errOutZ_1 + span2High;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);
            }
            _errOutZ_1 = _errOutZ_2;
            _errOutZ_2 = thickness + buttomStretch;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn - 6.0f * dimz, errorValue, _errOutZ_1, _errOutX - 6.0f * dimz, _errOutY, _errOutZ_2, null);

            // This fixed height is the end of the first right-hand segment and the Z at which the
            // lower margin dimensions are placed.
            float errorZhanPointValue = 0.55f;

            //开始编写构件右侧竖向尺寸
            errorIn = 0.5f * slabWidth + dimz + lstretch1;
            errorValue = f1;
            _errOutZ_1 = 0;
            _errOutX = errorIn; _errOutY = errorValue;
            _errOutZ_2 = errorZhanPointValue;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn + 6.0f * dimz, errorValue, _errOutZ_1, _errOutX + 6.0f * dimz, _errOutY, _errOutZ_2, null);
            // errorButLeftZhan and errorButRightZhan keep the margin widths from the lower pass,
            // so the upper pass can reuse them after errorZhan is overwritten.
            float errorZhan = 0;
            float errorButLeftZhan = errorZhan;
            float errorButRightZhan = errorZhan;
            //right画在最外边
            if (slabWidth - windowOffSetX1 - windowWidth1 > 0.2f)
            {
                errorZhan = 0.5f * (slabWidth - windowOffSetX1 - windowWidth1) + 0.05f;
                float vLen = slabWidth - windowOffSetX1 - windowWidth1 - errorZhan;
                errorZhan = slabWidth - windowOffSetX1 - windowWidth1 - vLen;
                errorButRightZhan = errorZhan;

                MarkInter(pTransform, pEle, 0.5f * slabWidth - errorZhan, _errOutY, _errOutZ_2, 0.5f * slabWidth, _errOutY, _errOutZ_2, 0.5f * slabWidth - errorZhan, _errOutY, _errOutZ_2 - 6.0f * dimz, 0.5f * slabWidth, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
                // Tags are placed only for filled slots. Slot 0 is tagged 0.15 inside the start of
                // the right lower dimension and 3 * dimz above it.
                if (TEleSteelBeamWall.m_pMJ2s[0] != null)
                {
                    float _x = 0.5f * slabWidth - errorZhan + 0.15f; float _y = f1; float _z = _errOutZ_2 + 3.0f * dimz;
                    AddATag(pTransform, pView, TEleSteelBeamWall.m_pMJ2s[0], _x, _y, _z, 800);
                }
            }
            //left画在最外边
            if (windowOffSetX > 0.2f)
            {
                errorZhan = 0.5f * windowOffSetX + 0.05f;
                float hlen = windowOffSetX - errorZhan; errorZhan = windowOffSetX - hlen;
                errorButLeftZhan = errorZhan;
                MarkInter(pTransform, pEle, -0.5f * slabWidth, _errOutY, errorZhanPointValue, -0.5f * slabWidth + errorZhan, _errOutY, errorZhanPointValue, -0.5f * slabWidth, _errOutY, errorZhanPointValue - 6.0f * dimz, -0.5f * slabWidth + errorZhan, _errOutY, errorZhanPointValue - 6.0f * dimz, null);
                if (TEleSteelBeamWall.m_pMJ2s[2] != null)
                {
                    float _x = -0.5f * slabWidth + errorZhan - 0.15f; float _y = f1; float _z = errorZhanPointValue + 3.0f * dimz;
                    AddATag(pTransform, pView, TEleSteelBeamWall.m_pMJ2s[2], _x, _y, _z, 800);
                }
            }
            _errOutZ_1 = _errOutZ_2;
            // The second break sits 1.39 - buttomStretch above the first. Example: 0.55 + 1.39 -
            // 0.37 = 1.57.
            _errOutZ_2 = _errOutZ_1 + 1.39f - buttomStretch;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn + 6.0f * dimz, errorValue, _errOutZ_1, _errOutX + 6.0f * dimz, _errOutY, _errOutZ_2, null);

            //right画在最外边
            if (slabWidth - windowOffSetX1 - windowWidth1 > 0.2f)
            {
                // This upper right margin dimension reuses errorButRightZhan, so it has the same
                // width as the lower one. The slot 1 tag is placed like slot 0, at this height.
                MarkInter(pTransform, pEle, 0.5f * slabWidth - errorButRightZhan, _errOutY, _errOutZ_2, 0.5f * slabWidth, _errOutY, _errOutZ_2, 0.5f * slabWidth - errorButRightZhan, _errOutY, _errOutZ_2 - 6.0f * dimz, 0.5f * slabWidth, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
                if (TEleSteelBeamWall.m_pMJ2s[1] != null)
                {
                    float _x = 0.5f * slabWidth - errorButRightZhan + 0.15f; float _y = f1; float _z = _errOutZ_2 + 3.0f * dimz;
                    AddATag(pTransform, pView, TEleSteelBeamWall.m_pMJ2s[1], _x, _y, _z, 800);
                }
            }
            //left画在最外边
            if (windowOffSetX > 0.2f)
            {
                // The upper left margin dimension reuses errorButLeftZhan and tags slot 3. The
                // slot 3 X is written as the negative of a right-side style offset.
                MarkInter(pTransform, pEle, -0.5f * slabWidth, _errOutY, _errOutZ_2, -0.5f * slabWidth + errorButLeftZhan, _errOutY, _errOutZ_2, -0.5f * slabWidth, _errOutY, _errOutZ_2 - 6.0f * dimz, -0.5f * slabWidth + errorButLeftZhan, _errOutY, _errOutZ_2 - 6.0f * dimz, null);

                if (TEleSteelBeamWall.m_pMJ2s[3] != null)
                {
                    float _x = -(0.5f * slabWidth - errorButLeftZhan + 0.15f); float _y = f1; float _z = _errOutZ_2 + 3.0f * dimz;
                    AddATag(pTransform, pView, TEleSteelBeamWall.m_pMJ2s[3], _x, _y, _z, 800);
                }
            }
            // This segment must start from the upper break, so _errOutZ_1 takes it before the
            // right chain closes at thickness.
            _errOutZ_1 = _errOutZ_2;//关键
            _errOutZ_2 = thickness;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn + 6.0f * dimz, errorValue, _errOutZ_1, _errOutX + 6.0f * dimz, _errOutY, _errOutZ_2, null);

            //开始编写构件底边水平尺寸
            _errOutZ_1 = -dimz; _errOutZ_2 = _errOutZ_1;
            errorIn = -0.5f * slabWidth;
            _errOutX = errorIn;//关键点
            // With a first span, an extra segment ends span1OffSet left of the first opening.
            // Example: slabWidth 3, offset 0.3, span 0.17 gives -1.5 to -1.37, then -1.37 to -1.2.
            if (bRet1 && span1OffSet > 0.001f)
            {
                _errOutX = -0.5f * slabWidth + windowOffSetX - span1OffSet;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            }
            //底边尺寸线标注设定
            errorIn = _errOutX;
            _errOutX = -0.5f * slabWidth + windowOffSetX;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            //底边尺寸线标注设定
            errorIn = _errOutX;
            _errOutX = -0.5f * slabWidth + windowOffSetX + windowWidth;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            if (bRet1 && span1OffSet > 0.001f)
            {//上门窗跨洞
                errorIn = _errOutX;
                _errOutX = errorIn + span1OffSet;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            }
            // For the second span, this segment ends span2OffSet left of the second opening. The
            // following segment then reaches that opening's left edge.
            if (bRet2 && span2OffSet > 0.001f)
            {//下门窗跨洞
                errorIn = _errOutX;
                _errOutX = -0.5f * slabWidth + windowOffSetX1 - span2OffSet;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            }
            //底边尺寸线标注设定
            errorIn = _errOutX;
            _errOutX = -0.5f * slabWidth + windowOffSetX1;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            //底边尺寸线标注设定
            errorIn = _errOutX;
            _errOutX = -0.5f * slabWidth + windowOffSetX1 + windowWidth1;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            if (bRet2 && span2OffSet > 0.001f)
            {//下门窗跨洞
                errorIn = _errOutX;
                _errOutX = errorIn + span2OffSet;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            }
            //底边尺寸线标注设定
            errorIn = _errOutX;
            // The last segment closes the chain at the right slab edge, so the pieces add up to
            // slabWidth.
            _errOutX = 0.5f * slabWidth;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);

            //底边总尺寸
            _errOutZ_1 -= 4.0f * dimz; _errOutZ_2 = _errOutZ_1;
            errorIn = -0.5f * slabWidth; _errOutX = 0.5f * slabWidth;
            MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 - 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 - 6.0f * dimz, null);
            // Above the first opening, at its top plus span1High plus dimz, a chain runs from the
            // left slab edge to the span start, then across the span. The offset points move 6 *
            // dimz up.
            if (bRet1)
            {//有上跨洞情况
                _errOutZ_1 = windowSillHeight + windowHeigth + span1High + dimz; _errOutZ_2 = _errOutZ_1;
                errorIn = -0.5f * slabWidth;
                _errOutX = -0.5f * slabWidth + windowOffSetX - span1OffSet;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 + 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 + 6.0f * dimz, null);

                errorIn = _errOutX;
                _errOutX = -0.5f * slabWidth + windowOffSetX + windowWidth + span1OffSet;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 + 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 + 6.0f * dimz, null);
            }
            // Above the second opening, the chain covers the span start to the opening's left
            // edge, then across the opening plus span2OffSet, then on to the right slab edge.
            if (bRet2)
            {//有下跨洞情况
                _errOutZ_1 = windowSillHeight1 + windowHeigth1 + span2High + dimz; _errOutZ_2 = _errOutZ_1;
                errorIn = -0.5f * slabWidth + windowOffSetX1 - span2OffSet;
                _errOutX = -0.5f * slabWidth + windowOffSetX1;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 + 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 + 6.0f * dimz, null);

                errorIn = _errOutX;
                _errOutX = -0.5f * slabWidth + windowOffSetX1 + windowWidth1 + span2OffSet;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 + 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 + 6.0f * dimz, null);

                errorIn = _errOutX;
                _errOutX = 0.5f * slabWidth;
                MarkInter(pTransform, pEle, errorIn, errorValue, _errOutZ_1, _errOutX, _errOutY, _errOutZ_2, errorIn, errorValue, _errOutZ_1 + 6.0f * dimz, _errOutX, _errOutY, _errOutZ_2 + 6.0f * dimz, null);
            }
            //停止绘制摧图
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        } //ENDFUNC
    }
}
