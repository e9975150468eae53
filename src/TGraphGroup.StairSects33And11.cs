/*
 * Two methods build a cross-section detail view of a stair family instance and dimension its
 * reinforcement. Each reads the outer, step and hole sizes from the family symbol and sets the
 * canvas scale to 20. It then turns a section box so that it cuts across the stair width, creates
 * and titles the view, and reads eight bar settings from TEleSteelStair through TransDensity, with
 * built-in defaults where a lookup does not apply. Bar positions come from GetStairSteelIntervals
 * and are drawn with MarkInter as a height dimension, a chain of bar spacings and an overall width
 * dimension, followed by tags for selected bars. Section 3-3 works from height 0 to one riser with
 * start-density bars and fLowLandDL; section 1-1 works from fPreStairHt - fHighLandUL to
 * fPreStairHt with end-density bars and fHighLandEL. Both share state through TGsGlobal and hold
 * the new view in CanvasWin.m_pView only while marking.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {

        // 绘制楼梯剖面详图
        public void DrawStairRightSect33(Element pEle)
        {
            // Only an element whose runtime type is exactly FamilyInstance is handled; anything
            // else, a subclass included, returns before any view or global state is touched.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pPreStair = (FamilyInstance)pEle;
            // 获取楼梯的尺寸信息
            float fPreStairWd = 0, fPreStairHt = 0, fPreStairWedge = 0;

            // Without the outer width, height and wedge sizes nothing can be placed, so a failed
            // lookup ends the method. The step and hole lookups below ignore their return values
            // and keep their initial numbers as fallbacks.
            if (false == TGsGlobal.States.GraphGroup.GetPreStairSize(pPreStair.Symbol, ref fPreStairWd, ref fPreStairHt, ref fPreStairWedge)) // 获取楼梯几何尺寸
                return;
            // 获取楼梯内部空的尺寸信息
            int iStepCnt = 16;
            // These initial values stay in force wherever GetPreStairStepSize leaves a ref
            // argument unchanged. In this section fRiserHeight sets the height band and fLowLandDL
            // sets the far edge of the width dimensions.
            float fTreadDepth = 0.2f, fRiserHeight = 0.22f, fLowLandDL = 1.125f, fLowLandHt = 0.5f, fHighLandUL = 0.22f, fHighLandEL = 1.125f, fHighLandEHt = 0.5f;
            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pPreStair.Symbol, ref iStepCnt, ref fTreadDepth,
                ref fRiserHeight, ref fLowLandDL, ref fLowLandHt, ref fHighLandUL, ref fHighLandEL, ref fHighLandEHt); // 获取楼梯踏步尺寸
            // Hole margins default to 0.2 each. fHollowUL and fHollowDL become the end margins of
            // the span and run bar layouts below.
            float fHollowUL = 0.2f, fHollowDL = 0.2f, fHollowFR = 0.2f, fHollowBK = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(pPreStair.Symbol, ref fHollowUL, ref fHollowDL, ref fHollowFR, ref fHollowBK);
            string strTuHao = "";

            // The scale has to be set before fPlotSp is derived. At 20, fPlotSp = 0.001 * 20 =
            // 0.02, so the 5, 6 and 15 plot-space offsets below come to 0.1, 0.12 and 0.3.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;  // 详图比例为20
            strTuHao = "3";
            BoundingBoxXYZ pFcBox = new BoundingBoxXYZ();
            // Both the box axes and its origin are derived from the stair's placement transform.
            Transform xform = pPreStair.GetTransform();
            Transform xEle = Transform.Identity;
            // The box axes are remapped: box X = -stair Y, box Y = stair Z, box Z = -stair X.
            // Because (-Y) × Z = -X, the frame stays right-handed, and its X–Y plane is the
            // stair's Y–Z plane, so the view shows the stair width against its height.
            xEle.BasisZ = new XYZ(-xform.BasisX.X, -xform.BasisX.Y, -xform.BasisX.Z);
            xEle.BasisY = new XYZ(xform.BasisZ.X, xform.BasisZ.Y, xform.BasisZ.Z);
            xEle.BasisX = new XYZ(-xform.BasisY.X, -xform.BasisY.Y, -xform.BasisY.Z);
            // The origin sits at stair-local X = fL and at half a riser height, so the vertical
            // extent set below is centred on the first riser.
            float fL = -0.1f, fT = 0.0f, fD = 0.5f * fRiserHeight;
            double x = 0, y = 0, z = 0;
            // UserToDevice turns (fL, fT) into x and y and fD into z, giving a stair-local point
            // that is then mapped into the model.
            UserToDevice(fL, fT, ref x, ref y);
            UserToDevice(fD, ref z);
            XYZ pTemp = new XYZ(x, y, z);
            if (xform != null) pTemp = xform.OfPoint(pTemp);
            xEle.Origin = pTemp;
            pFcBox.Transform = xEle;

            float fPlotSp = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The half-width across the stair is 0.5*Wd + (fLowLandDL - Wd) + 5 plot spaces, which
            // is the far edge fLowLandDL - 0.5*Wd plus 0.1 of margin. The 0.1 converted into z
            // gives the half depth along the view direction.
            UserToDevice(0.5f * fPreStairWd + (fLowLandDL - fPreStairWd) + 5.0f * fPlotSp, 0.1f, ref x, ref z);
            // With the default riser, the vertical half extent is 0.5*0.22 + 0.3 = 0.41 about a
            // centre at 0.11. The box therefore runs from -0.3 to 0.52, which is 15 plot spaces
            // below the base to 15 above the riser top.
            UserToDevice(0.5f * fRiserHeight + 15.0f * fPlotSp, ref y);
            pFcBox.Min = new XYZ(-x, -y, -z);
            pFcBox.Max = new XYZ(x, y, z);
            // The view is numbered "3" and stored as the canvas's current view so that the marking
            // calls below work in it until it is cleared at the end.
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("楼梯剖面图", strTuHao, pFcBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pTitleBoxParam = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pTitleBoxParam != null) pTitleBoxParam.Set("3-3");
            // 加梯段配筋标注
            float fNetProtect = TEleSteelStair.m_fProtect; // 结构板梯段配筋保护层厚度，除板底第一层外
            // iFamFlag, pCurCell and pSpecCell go by ref into every TransDensity call below and
            // are never reset, so each lookup starts from whatever the previous one left.
            Int16 iFamFlag = 2;
            TCell pCurCell = null, pSpecCell = null;
            // In C# a leading zero does not make an octal literal, so this default spacing is 150.
            Int16 sBreinForSpanInt = 0150;
            SByte sBreinForSpanDia = 14;
            // All eight bar settings follow one pattern: translate the TEleSteelStair code into a
            // cell, then call SizeToStates and read TGsGlobal.WStates.Parameter only when the
            // translation succeeds and the cell has the expected type. Otherwise the literal
            // defaults stay.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sBreinForSpan, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    // The Density fields are read straight after this call, so it must come first
                    // for the values to belong to this cell.
                    pCurCell.SizeToStates();

                    sBreinForSpanDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    sBreinForSpanInt = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Diameters from GetSteelDiam are multiplied by 0.001 wherever they are combined with
            // stair sizes below.
            float fSteelDia1 = GetSteelDiam(sBreinForSpanDia);

            Int16 sSreinForSpanInt = 0150;
            SByte sSreinForSpanDia = 14;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSreinForSpan, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sSreinForSpanDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    sSreinForSpanInt = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fSteelDia2 = GetSteelDiam(sSreinForSpanDia);

            SByte sEdgeSteelForSpan = 18;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEdgeSteelForSpan, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                // Edge, end and start bars are counted bars. Their cell must be CRebarByNum, and
                // the diameter comes from Parameter.Steel rather than Parameter.Density.
                if (pCurCell.GetCellType() == (Int16)ECellModel.CRebarByNum) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sEdgeSteelForSpan = TGsGlobal.WStates.Parameter.Steel.diameter;
                    int iTmpNum = TGsGlobal.WStates.Parameter.Steel.number;
                    int iTmpType = TGsGlobal.WStates.Parameter.Steel.type;
                }
            }
            float fSteelDia3 = GetSteelDiam(sEdgeSteelForSpan);

            SByte sSteelForWide = 8;
            // Only the width-bar diameter enters the geometry, as fSteelDia4 in the cover stack
            // and in the inset near the right face.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSteelForWide, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sSteelForWide = TGsGlobal.WStates.Parameter.Density.diameter;
                    float fDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fSteelDia4 = GetSteelDiam(sSteelForWide);

            SByte sEndDensityDia = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndDensity, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sEndDensityDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    float fDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fSteelDia5 = GetSteelDiam(sEndDensityDia);

            SByte sEndSteel = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndSteel, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CRebarByNum) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sEndSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                    int iTmpNum = TGsGlobal.WStates.Parameter.Steel.number;
                    int iTmpType = TGsGlobal.WStates.Parameter.Steel.type;
                }
            }
            float fSteelDia6 = GetSteelDiam(sEndSteel);

            // The start-density spacing is kept because it sets the pitch of pRunIntervals, the
            // bars dimensioned in this section.
            Int16 sStartDensityInt = 0150;
            SByte sStartDensityDia = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartDensity, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sStartDensityDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    sStartDensityInt = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;

                }
            }
            float fSteelDia7 = GetSteelDiam(sStartDensityDia);

            SByte sStartSteel = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartSteel, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CRebarByNum) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sStartSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                    int iTmpNum = TGsGlobal.WStates.Parameter.Steel.number;
                    int iTmpType = TGsGlobal.WStates.Parameter.Steel.type;
                }
            }
            float fSteelDia8 = GetSteelDiam(sStartSteel);

            // 梯段配筋——跑道段配筋	    
            float[] pIntervals = null;
            // Each array starts null and is filled through ref by GetStairSteelIntervals. The code
            // after reads index 0 and Length - 1 of pIntervals and pSpanIntervals, so those calls
            // must yield at least one position. pSpanIntervals follows the BreinForSpan spacing
            // with hole margins, while pIntervals follows the SreinForSpan spacing with fixed
            // 0.275 margins.
            float[] pSpanIntervals = null;
            float[] pRunIntervals = null;


            // 第一道筋标注
            GetStairSteelIntervals(fPreStairWd, sBreinForSpanInt, ref pSpanIntervals, 0.03f, true, fHollowUL, fHollowDL - (fLowLandDL - fPreStairWd), 0.025f);
            // A fixed code of 8 is used here regardless of the bar data; half its diameter in
            // metres is the last argument of the pIntervals layout.
            float fSteelDia = GetSteelDiam(8);
            GetStairSteelIntervals(fPreStairWd, sSreinForSpanInt, ref pIntervals, 0.03f, true, 0.275f, 0.275f, 0.5f * fSteelDia * 0.001f);
            float fX, fY1, fY2, fZ1, fZ2;
            fX = fL;
            // The height dimension sits one plot space outside the left face (-0.5*Wd), and its
            // dimension line is pushed a further 6 plot spaces outward in -Y.
            fY1 = -0.5f * fPreStairWd - fPlotSp;
            fY2 = fY1;
            fZ1 = 0;
            // It measures from the base up one riser, for example 0 to 0.22 with the default
            // riser.
            fZ2 = fRiserHeight;
            MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1 - 6.0f * fPlotSp, fZ1, fX, fY2 - 6.0f * fPlotSp, fZ2); // 标注踏面尺寸

            // 标注上道筋
            fX = fL;
            fZ1 = fRiserHeight + fPlotSp;
            fZ2 = fZ1;
            // fTemp becomes the first run bar's distance from the left face. The starting
            // candidate stacks the cover, the width-bar diameter, the edge-bar diameter and half
            // the start-bar diameter.
            float fTemp = fNetProtect + 0.001f * fSteelDia4 + 0.001f * fSteelDia3 + 0.5f * fSteelDia7 * 0.001f;
            // pIntervals[0] - (-0.5*Wd) is the distance from the left face to the first pIntervals
            // bar, and adding half of both bar diameters keeps the run bar clear of it. The four
            // checks raise fTemp to the largest such gap, taken at both ends of pIntervals and
            // pSpanIntervals.
            if (fTemp < pIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia7 * 0.001f) // 考虑踏面筋和侧面腰筋保护层
                fTemp = pIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia7 * 0.001f;
            if (fTemp < 0.5f * fPreStairWd - pIntervals[pIntervals.Length - 1] +
                0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia7 * 0.001f) // 考虑踏面筋和侧面腰筋保护层
                fTemp = 0.5f * fPreStairWd - pIntervals[pIntervals.Length - 1] +
                    0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia7 * 0.001f;
            if (fTemp < pSpanIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia1 * 0.001f + 0.5f * fSteelDia7 * 0.001f)
                fTemp = pSpanIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia1 * 0.001f + 0.5f * fSteelDia7 * 0.001f;
            if (fTemp < 0.5f * fPreStairWd - pSpanIntervals[pSpanIntervals.Length - 1] +
                0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia7 * 0.001f) // 考虑踏面筋和侧面腰筋保护层
                fTemp = 0.5f * fPreStairWd - pSpanIntervals[pSpanIntervals.Length - 1] +
                   0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia7 * 0.001f;
            // This rounds up to a 5 mm step. For 0.0437: 8.74 + 0.99 = 9.73, truncated to 9,
            // giving 0.045. For 0.0451: 10.01 gives 0.050. A value that exceeds a multiple by less
            // than 0.01 of a step, such as 0.04502, truncates back to 0.045.
            fTemp = (int)(fTemp * 1000.0f / 5 + 0.99f) * 5.0f / 1000.0f;
            // The run bars use the start-density spacing, begin at the rounded fTemp and keep the
            // same hole margins as pSpanIntervals. This array feeds both the chain dimensions and
            // the tag positions.
            GetStairSteelIntervals(fPreStairWd, sStartDensityInt, ref pRunIntervals, fTemp, true, fHollowUL, fHollowDL - (fLowLandDL - fPreStairWd), 0.03f);
            int i;
            // The chain is drawn only when at least one run bar exists.
            if (pRunIntervals != null && pRunIntervals.Length > 0)
            {
                fY1 = -0.5f * fPreStairWd;
                // Each pass dimensions the gap from the previous point to the next bar, starting
                // at the left face, so n bars give n segments. fY1 carries the end of one segment
                // into the next.
                for (i = 0; i < pRunIntervals.Length; i++)
                {
                    fY2 = pRunIntervals[i];
                    MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp);
                    fY1 = fY2;
                }
                // After the last bar the chain runs to a point inset from the right face by the
                // cover and the width-bar diameter, shifted by the start-bar diameter, and then on
                // to the far edge at 0.5*Wd + fLowLandDL - Wd.
                fY2 = 0.5f * fPreStairWd - fNetProtect - 0.001f * fSteelDia4 + fSteelDia7 * 0.001f;
                MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp);
                fY1 = fY2;
                fY2 = 0.5f * fPreStairWd + fLowLandDL - fPreStairWd;
                MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp);
            }
            fY1 = -0.5f * fPreStairWd;
            fY2 = 0.5f * fPreStairWd + fLowLandDL - fPreStairWd;
            // The overall dimension spans the left face to the far edge. It is offset 6 + 5 = 11
            // plot spaces (0.22 at scale 20) so that it clears the chain drawn at 6.
            MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp + 5.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp + 5.0f * fPlotSp);

            // 标注高楼梯边踏步附加筋,位置范围?
            if (TEleSteelStair.m_pSteels[5] != null)
            {
                fX = fL;
                fZ2 = -4.0f * fPlotSp;
                // The tag for m_pSteels[5] goes 4 plot spaces (0.08) below the base. Across the
                // width it sits midway between run bars at indices 2 and 3 when there are more
                // than three bars, otherwise midway between the first and last run bar.
                if (pRunIntervals.Length > 3)
                {
                    fY1 = 0.5f * (pRunIntervals[2] + pRunIntervals[3]);
                }
                else
                {
                    fY1 = 0.5f * (pRunIntervals[pRunIntervals.Length - 1] + pRunIntervals[0]);
                }
                AddATag(xform, pView, TEleSteelStair.m_pSteels[5], fX, fY1, fZ2);
            }
            if (TEleSteelStair.m_pSteels[6] != null)
            {
                fX = fL;
                fZ2 = -4.0f * fPlotSp;
                // The m_pSteels[6] tag uses indices 3 and 4 and needs more than four bars, so with
                // five or more bars the two tags sit one spacing apart.
                if (pRunIntervals.Length > 4)
                {
                    fY1 = 0.5f * (pRunIntervals[3] + pRunIntervals[4]);
                }
                else
                {
                    fY1 = 0.5f * (pRunIntervals[pRunIntervals.Length - 1] + pRunIntervals[0]);
                }
                AddATag(xform, pView, TEleSteelStair.m_pSteels[6], fX, fY1, fZ2);
            }

            // Clearing the current view ends the marking context. The early returns above happen
            // before the view is set, so they have nothing to clear.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        // 绘制楼梯剖面详图
        public void DrawStairLeftSect11(Element pEle)
        {
            // The same entry checks as section 3-3: an exact FamilyInstance type and a successful
            // size lookup.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pPreStair = (FamilyInstance)pEle;
            // 获取楼梯的尺寸信息
            float fPreStairWd = 0, fPreStairHt = 0, fPreStairWedge = 0;

            if (false == TGsGlobal.States.GraphGroup.GetPreStairSize(pPreStair.Symbol, ref fPreStairWd, ref fPreStairHt, ref fPreStairWedge)) // 获取楼梯几何尺寸
                return;
            // 获取楼梯内部空的尺寸信息
            int iStepCnt = 16;
            float fTreadDepth = 0.2f, fRiserHeight = 0.22f, fLowLandDL = 1.125f, fLowLandHt = 0.5f, fHighLandUL = 0.22f, fHighLandEL = 1.125f, fHighLandEHt = 0.5f;
            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pPreStair.Symbol, ref iStepCnt, ref fTreadDepth,
                ref fRiserHeight, ref fLowLandDL, ref fLowLandHt, ref fHighLandUL, ref fHighLandEL, ref fHighLandEHt); // 获取楼梯踏步尺寸
            float fHollowUL = 0.2f, fHollowDL = 0.2f, fHollowFR = 0.2f, fHollowBK = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(pPreStair.Symbol, ref fHollowUL, ref fHollowDL, ref fHollowFR, ref fHollowBK);
            string strTuHao = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;  // 详图比例为20
            // Everything up to the view creation mirrors section 3-3 except the view number "1",
            // the title "1-1" and where the box is centred.
            strTuHao = "1";
            BoundingBoxXYZ pFcBox = new BoundingBoxXYZ();
            Transform xform = pPreStair.GetTransform();
            Transform xEle = Transform.Identity;
            xEle.BasisZ = new XYZ(-xform.BasisX.X, -xform.BasisX.Y, -xform.BasisX.Z);
            xEle.BasisY = new XYZ(xform.BasisZ.X, xform.BasisZ.Y, xform.BasisZ.Z);
            // The axes are remapped as in section 3-3, so both views cut across the stair width.
            xEle.BasisX = new XYZ(-xform.BasisY.X, -xform.BasisY.Y, -xform.BasisY.Z);

            // Here fPlotSp must be known before the origin, because the vertical centre depends on
            // it.
            float fPlotSp = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // fL lies 0.1 in +X from -fPreStairWedge. fD centres the box on the band from
            // fPreStairHt - fHighLandUL to fPreStairHt + 15 plot spaces. With fHighLandUL = 0.22
            // and fPlotSp = 0.02, the centre is Ht + 0.04 and the half height is 0.26, spanning Ht
            // - 0.22 to Ht + 0.3.
            float fL = -fPreStairWedge + 0.1f, fT = 0.0f, fD = fPreStairHt - fHighLandUL + 0.5f * (fHighLandUL + 15.0f * fPlotSp);
            double x = 0, y = 0, z = 0;
            UserToDevice(fL, fT, ref x, ref y);
            UserToDevice(fD, ref z);
            XYZ pTemp = new XYZ(x, y, z);
            if (xform != null)
                pTemp = xform.OfPoint(pTemp);
            xEle.Origin = pTemp;
            pFcBox.Transform = xEle;

            // The horizontal half-width and half-depth are computed exactly as for the 3-3 box.
            UserToDevice(0.5f * fPreStairWd + (fLowLandDL - fPreStairWd) + 5.0f * fPlotSp, 0.1f, ref x, ref z);
            UserToDevice(0.5f * (fHighLandUL + 15.0f * fPlotSp), ref y);
            pFcBox.Min = new XYZ(-x, -y, -z);
            pFcBox.Max = new XYZ(x, y, z);
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("楼梯剖面图", strTuHao, pFcBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pTitleBoxParam = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pTitleBoxParam != null) pTitleBoxParam.Set("1-1");
            // 加梯段配筋标注
            float fNetProtect = TEleSteelStair.m_fProtect; // 结构板梯段配筋保护层厚度，除板底第一层外
            Int16 iFamFlag = 2;
            TCell pCurCell = null, pSpecCell = null;
            Int16 sBreinForSpanInt = 0150;
            SByte sBreinForSpanDia = 14;
            // The eight lookups repeat those of section 3-3; only which spacings are kept differs.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sBreinForSpan, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();

                    sBreinForSpanDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    sBreinForSpanInt = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fSteelDia1 = GetSteelDiam(sBreinForSpanDia);

            Int16 sSreinForSpanInt = 0150;
            SByte sSreinForSpanDia = 14;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSreinForSpan, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sSreinForSpanDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    sSreinForSpanInt = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fSteelDia2 = GetSteelDiam(sSreinForSpanDia);

            SByte sEdgeSteelForSpan = 18;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEdgeSteelForSpan, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CRebarByNum) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sEdgeSteelForSpan = TGsGlobal.WStates.Parameter.Steel.diameter;
                    int iTmpNum = TGsGlobal.WStates.Parameter.Steel.number;
                    int iTmpType = TGsGlobal.WStates.Parameter.Steel.type;
                }
            }
            float fSteelDia3 = GetSteelDiam(sEdgeSteelForSpan);

            SByte sSteelForWide = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sSteelForWide, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sSteelForWide = TGsGlobal.WStates.Parameter.Density.diameter;
                    float fDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fSteelDia4 = GetSteelDiam(sSteelForWide);

            // The end-density spacing is kept here because it sets the pitch of this section's run
            // bars. The start-density entry below keeps only its diameter.
            Int16 sEndDensityInt = 0150;
            SByte sEndDensityDia = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndDensity, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sEndDensityDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    sEndDensityInt = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fSteelDia5 = GetSteelDiam(sEndDensityDia);

            SByte sEndSteel = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sEndSteel, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CRebarByNum) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sEndSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                    int iTmpNum = TGsGlobal.WStates.Parameter.Steel.number;
                    int iTmpType = TGsGlobal.WStates.Parameter.Steel.type;
                }
            }
            float fSteelDia6 = GetSteelDiam(sEndSteel);

            SByte sStartDensityDia = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartDensity, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CTensileStrength) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sStartDensityDia = TGsGlobal.WStates.Parameter.Density.diameter;
                    float fDensity = TGsGlobal.WStates.Parameter.Density.interval;
                    int iTmpType = TGsGlobal.WStates.Parameter.Density.type;

                }
            }
            float fSteelDia7 = GetSteelDiam(sStartDensityDia);

            SByte sStartSteel = 12;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelStair.m_sStartSteel, ref pCurCell, ref pSpecCell, ref iFamFlag) && pCurCell != null)
            {     // 矩阵单元若钢筋则标注 
                if (pCurCell.GetCellType() == (Int16)ECellModel.CRebarByNum) // 钢筋
                {
                    pCurCell.SizeToStates();
                    sStartSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                    int iTmpNum = TGsGlobal.WStates.Parameter.Steel.number;
                    int iTmpType = TGsGlobal.WStates.Parameter.Steel.type;
                }
            }
            float fSteelDia8 = GetSteelDiam(sStartSteel);

            // 梯段配筋——跑道段配筋	      
            float[] pIntervals = null;
            float[] pSpanIntervals = null;
            float[] pRunIntervals = null;

            // 第一道筋标注
            GetStairSteelIntervals(fPreStairWd, sBreinForSpanInt, ref pSpanIntervals, 0.03f, true, fHollowUL, fHollowDL - (fLowLandDL - fPreStairWd), 0.025f);
            float fSteelDia = GetSteelDiam(8);
            GetStairSteelIntervals(fPreStairWd, sSreinForSpanInt, ref pIntervals, 0.03f, true, 0.275f, 0.275f, 0.5f * fSteelDia * 0.001f);
            float fX, fY1, fY2, fZ1, fZ2;
            fX = fL;
            fY1 = -0.5f * fPreStairWd - fPlotSp;
            fY2 = fY1;
            // The height dimension covers fPreStairHt - fHighLandUL up to fPreStairHt instead of
            // the first riser.
            fZ1 = fPreStairHt - fHighLandUL;
            fZ2 = fPreStairHt;
            MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1 - 6.0f * fPlotSp, fZ1, fX, fY2 - 6.0f * fPlotSp, fZ2); // 标注踏面尺寸

            // 标注上道筋
            fX = fL;
            // The chain is measured one plot space above fPreStairHt.
            fZ1 = fPreStairHt + fPlotSp;
            fZ2 = fZ1;
            // The clearance search and the 5 mm round-up match section 3-3, with the end-density
            // diameter fSteelDia5 in place of the start-bar diameter.
            float fTemp = fNetProtect + 0.001f * fSteelDia4 + 0.001f * fSteelDia3 + 0.5f * fSteelDia5 * 0.001f;
            if (fTemp < pIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia5 * 0.001f) // 考虑踏面筋和侧面腰筋保护层
                fTemp = pIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia5 * 0.001f;
            if (fTemp < 0.5f * fPreStairWd - pIntervals[pIntervals.Length - 1] +
                0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia5 * 0.001f) // 考虑踏面筋和侧面腰筋保护层
                fTemp = 0.5f * fPreStairWd - pIntervals[pIntervals.Length - 1] +
                    0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia5 * 0.001f;
            if (fTemp < pSpanIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia1 * 0.001f + 0.5f * fSteelDia5 * 0.001f)
                fTemp = pSpanIntervals[0] - -0.5f * fPreStairWd + 0.5f * fSteelDia1 * 0.001f + 0.5f * fSteelDia5 * 0.001f;
            if (fTemp < 0.5f * fPreStairWd - pSpanIntervals[pSpanIntervals.Length - 1] +
                0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia5 * 0.001f) // 考虑踏面筋和侧面腰筋保护层
                fTemp = 0.5f * fPreStairWd - pSpanIntervals[pSpanIntervals.Length - 1] +
                   0.5f * fSteelDia2 * 0.001f + 0.5f * fSteelDia5 * 0.001f;
            fTemp = (int)(fTemp * 1000.0f / 5 + 0.99f) * 5.0f / 1000.0f;
            // The run bars follow the end-density spacing and take fHollowFR, and fHollowBK
            // reduced by fHighLandEL - Wd, as margins, where section 3-3 uses fHollowUL, fHollowDL
            // and fLowLandDL.
            GetStairSteelIntervals(fPreStairWd, sEndDensityInt, ref pRunIntervals, fTemp, true, fHollowFR, fHollowBK - (fHighLandEL - fPreStairWd), 0.025f);
            int i;
            if (pRunIntervals != null && pRunIntervals.Length > 0)
            {
                fY1 = -0.5f * fPreStairWd;
                for (i = 0; i < pRunIntervals.Length; i++)
                {
                    fY2 = pRunIntervals[i];
                    MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp);
                    fY1 = fY2;
                }
                // The inset point near the right face uses the end-bar diameter fSteelDia5.
                fY2 = 0.5f * fPreStairWd - fNetProtect - 0.001f * fSteelDia4 + fSteelDia5 * 0.001f;
                MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp);
                fY1 = fY2;
                // The chain and the overall dimension end at 0.5*Wd + fHighLandEL - Wd rather than
                // at the fLowLandDL edge.
                fY2 = 0.5f * fPreStairWd + fHighLandEL - fPreStairWd;
                MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp);
            }
            fY1 = -0.5f * fPreStairWd;
            fY2 = 0.5f * fPreStairWd + fHighLandEL - fPreStairWd;
            MarkInter(xform, pEle, fX, fY1, fZ1, fX, fY2, fZ2, fX, fY1, fZ1 + 6.0f * fPlotSp + 5.0f * fPlotSp, fX, fY2, fZ2 + 6.0f * fPlotSp + 5.0f * fPlotSp);

            // 标注高楼梯边踏步附加筋,位置范围?
            //标注高楼梯附加筋
            if (TEleSteelStair.m_pSteels[3] != null)
            {
                fX = fL;
                // Tags for m_pSteels[3] and [4] follow the same midpoint rule as section 3-3 and
                // sit 4 plot spaces below fPreStairHt - fHighLandUL, the bottom of the dimensioned
                // band.
                fZ2 = fPreStairHt - fHighLandUL - 4.0f * fPlotSp;
                if (pRunIntervals.Length > 3)
                {
                    fY1 = 0.5f * (pRunIntervals[2] + pRunIntervals[3]);
                }
                else
                {
                    fY1 = 0.5f * (pRunIntervals[pRunIntervals.Length - 1] + pRunIntervals[0]);
                }
                AddATag(xform, pView, TEleSteelStair.m_pSteels[3], fX, fY1, fZ2);
            }
            if (TEleSteelStair.m_pSteels[4] != null)
            {
                fX = fL;
                fZ2 = fPreStairHt - fHighLandUL - 4.0f * fPlotSp;
                if (pRunIntervals.Length > 4)
                {
                    fY1 = 0.5f * (pRunIntervals[3] + pRunIntervals[4]);
                }
                else
                {
                    fY1 = 0.5f * (pRunIntervals[pRunIntervals.Length - 1] + pRunIntervals[0]);
                }
                AddATag(xform, pView, TEleSteelStair.m_pSteels[4], fX, fY1, fZ2);
            }

            // The current view is released as in section 3-3 once all marks and tags are placed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

    }
}
