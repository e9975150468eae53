/*
 * Builds the reinforcement for a beam-wall element as Revit rebars: end stirrup zones, tie
 * stirrups in the middle span, up to three layers of bottom bars and pairs of waist bars. Settings
 * come from static TEleSteelBeamWall fields. Their notation strings are parsed by
 * TGsGlobal.WStates.GraphGroup into TCell objects, and each cell's SizeToStates fills the shared
 * TGsGlobal.WStates.Parameter structure, which is read straight afterwards. Points are computed in
 * the element's local frame and passed, with the instance transform, to the Draw3D*,
 * DrawBeamDensity and Create_reber_Byline helpers. Bar diameters and spacings are integers scaled
 * by 0.001 to the length unit of fB, fH and fL. The first right-end stirrup, the first bottom bar
 * and the first waist bar are written into TEleSteelBeamWall.m_pBeamSteels slots 2, 0 and 1.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using PrivoNiaTools;
using System;
using System.Linq;
using GsNetObjects;

namespace PrivoNia
{
    /// <summary>
    /// 图集
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        #region 梁墙顶端钢梁
        /// <summary>
        /// 垂直梁墙顶端钢梁
        /// </summary>
        /// <param name="pEle">钢梁</param>
        /// <param name="fB">宽度</param>
        /// <param name="fH">高度</param>
        /// <param name="fL">长度</param>
        /// <param name="fTopBeamH">梁高度</param>
        public void SteelBeamForBeamWall(Element pEle, float fB, float fH, float fL, float fTopBeamH)
        {
            // Work runs in a fixed order: read stirrup and tie settings, place the inner tie legs,
            // draw both dense end zones, draw the middle ties, draw the bottom layers bottom-up,
            // then draw the waist bars between the last bottom layer and the top cover line.
            int i, j, k;
            float z1;
            float x0, y0, z0, ax, ay;

            // The hard cast throws InvalidCastException when pEle is not a FamilyInstance, before
            // any rebar is created; every drawing call below receives this transform with local
            // coordinates.
            Transform trf = ((FamilyInstance)pEle).GetTransform();
            Rebar pPara;
            Rebar pRebar;

            RebarBarType rebarbartype = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType))
                                   .FirstOrDefault(e => e.Name == "8 HPB300") as RebarBarType;

            // Shape "01" is passed to every straight longitudinal bar made by Create_reber_Byline
            // below; stirrups get their shapes inside the Draw3D* helpers.
            RebarShape rebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            ///数据提取
            float fProtectSide = TEleSteelBeamWall.m_fProtect;//钢筋保护层厚度
            // Bottom and waist bars run this far past each end of fL, and the same value is
            // written to their left and right divider parameters.
            float fProtectLen = TEleSteelBeamWall.m_fBottomStretchLen;//底筋超出梁墙尺寸
            // Only 0 and 1 are tested below; every other value takes the single-hook branch.
            sbyte nDensityClose = TEleSteelBeamWall.m_chDensityClose;//箍筋形式（0封闭箍 1 两个半箍形式 2 一个半箍形式）
            // Stirrup height, the dense zone length and the top cover line are all derived from
            // this static height, not from the fH argument.
            float fBeamH = TEleSteelBeamWall.m_fBeamH;//梁墙高度
            // These defaults stay in force when the density string does not parse or yields a cell
            // whose type is not 9.
            short fDensityInte = 100;//箍筋间距
            sbyte nDensityDiam = 8;//箍筋直径
            sbyte nDensityType = 3;//箍筋型
            short nTieInte = 200;//系紧点间距
            sbyte nTieDiam = 8;//系紧点筋直径
            sbyte nTieType = 3;//系紧点型
            short nTieN = 2;//系紧点数
            TCell pGs;
            TCell pGs1 = null;
            pGs = null;
            // TransDensity splits the density notation into a stirrup cell (pGs) and a tie cell
            // (pGs1), and may overwrite the tie leg count nTieN by reference.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref pGs, ref pGs1, ref nTieN))
            {
                if (pGs != null && pGs.GetCellType() == 9)//箍筋
                {
                    // SizeToStates writes into the shared Density fields, so the stirrup values
                    // must be copied out here, before pGs1.SizeToStates below overwrites the same
                    // fields.
                    pGs.SizeToStates();
                    nDensityDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    fDensityInte = TGsGlobal.WStates.Parameter.Density.interval;
                    nDensityType = TGsGlobal.WStates.Parameter.Density.type;
                }
                if (pGs1 != null && pGs1.GetCellType() == 9)//箍筋
                {
                    // Same shared Density fields as above, now holding the tie cell's diameter,
                    // spacing and type.
                    pGs1.SizeToStates();
                    nTieDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    nTieInte = TGsGlobal.WStates.Parameter.Density.interval;
                    nTieType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            // fTemp is the stirrup bar diameter; each later "fTemp * 0.001f" term offsets a bar by
            // that diameter or by half of it.
            float fTemp = GetSteelDiam(nDensityDiam, 3);

            //箍筋尺寸与间距
            float fDensityB = fB - 2 * fProtectSide - 0.001f * fTemp;
            float fDensityH = fBeamH - 2 * fProtectSide - 0.001f * fTemp;

            //--计算钢筋------------------------------------------------------------------------
            int n = 0;
            int nBC = 0;
            int nBC3 = 0;
            int nBC4 = 0;
            sbyte nBC0 = (sbyte)n;
            int def3 = 3;
            sbyte nTC = (sbyte)def3, nTC3 = (sbyte)def3, nTC4 = (sbyte)def3;
            int def12 = 12;
            sbyte nTD1 = (sbyte)def12, nTD2 = (sbyte)def12, nTD3 = (sbyte)def12;
            // Of the values read here, only nBC (first-row count), nBC0 (added-bar count) and nTD1
            // (first-row diameter) feed the tie-leg placement that follows.
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref pGs, true) && pGs != null)
            {
                pGs.SizeToStates();
                switch (pGs.GetCellType())
                {
                    case 8://~钢筋单筋
                        nBC = TGsGlobal.WStates.Parameter.Steel.number;
                        nTC = TGsGlobal.WStates.Parameter.Steel.type;
                        nTD1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                        break;
                    case 16://~钢筋双行筋
                        nBC = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        nBC3 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                        nTC = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        nTC3 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                        nTD1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        nTD2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                        break;
                    case 30://~钢筋加筋双行筋
                        nBC = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        nBC0 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                        nBC3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                        nTC = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        nTC3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                        nTD1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        nTD2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                        break;
                    case 32://~钢筋加筋三行筋
                        nBC = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        nBC0 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                        nBC3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                        nBC4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                        nTC = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        nTC3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                        nTC4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                        nTD1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        nTD2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                        nTD3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                        break;
                }
            }

            float fBotDiam1 = GetSteelDiam(nTD1, 3);

            //绑扎钢筋带
            short n1 = (short)(nTieN - 2);
            short n2 = (short)(nBC0 + nBC - 2);
            TCoord[] pRebarB = null;
            TCoord[] pRebarBC = null;
            if (n1 > 0 && n2 > 0)
            {
                // fRebarW is the span between the centres of the outermost bottom bars inside the
                // stirrup, and it is split into n2 + 1 equal gaps.
                float fRebarW = fDensityB - 0.001f * fBotDiam1 - 0.001f * fTemp;
                pRebarB = new TCoord[n1];
                pRebarBC = new TCoord[n1];
                if (pRebarB != null && pRebarBC != null)
                {
                    for (i = 0; i < n1; i++)
                    {
                        // Each leg is mapped to the nearest bar gap index k, rounding down in the
                        // first half and up in the second, which keeps the legs symmetric.
                        // Example: n1 = 2 and n2 = 4 give 1.667 → k = 2 and 3.333 → k = 3, i.e. x
                        // = -0.1·fRebarW and +0.1·fRebarW.
                        float fTemp3 = (n2 + 1) * (i + 1) / (n1 + 1.0f);
                        if (i >= (n1 / 2))
                            k = (short)(fTemp3 + 0.51f);//小数后部整数取大
                        else
                            k = (short)(fTemp3 + 0.49f);//小数后部整数取小
                        pRebarB[i].x = -0.5f * fRebarW + fRebarW / (n2 + 1) * k;
                        // pRebarB holds the bottom ends and pRebarBC the top ends of each leg, at
                        // the lower and upper stirrup edges of the same x.
                        pRebarB[i].y = -0.5f * fDensityH;
                        pRebarBC[i].x = pRebarB[i].x;
                        pRebarBC[i].y = 0.5f * fDensityH;
                    }
                }
            }
            else
                n1 = 0;

            //箍筋布置范围
            x0 = -0.5f * fL + 0.05f;
            y0 = 0.0f;
            z0 = fH + 0.5f * fBeamH;
            //钢筋尺寸
            float fTemp1 = 1.5f * fBeamH;
            //
            if (fTemp1 > 0.5f * fL)
                fTemp1 = 0.5f * fL;
            // The dense zone is 1.5·fBeamH, capped at half the length, and j + 1 stirrups are
            // drawn in it, with at least 3. Example: fBeamH = 0.6, fL = 3, spacing 100 gives
            // fTemp1 = 0.9 and j = (int)(8.5 + 0.99) = 9, so 10 stirrups.
            j = (int)((fTemp1 - 0.05f) / (fDensityInte * 0.001f) + 0.99f);
            if (j < 2)
                j = 2;

            rebarbartype = GetRebarBarType(nDensityType, nDensityDiam);
            // The divider value is the stirrup height less cover, half a stirrup diameter and
            // fTopBeamH, clamped at 0. It is only written when above 0.001. Example: 0.6 - 0.025 -
            // 0.004 - 0.3 = 0.271.
            float fTemp2 = fBeamH - fProtectSide - 0.001f * fTemp * 0.5f - fTopBeamH;
            if (fTemp2 < 0f)
                fTemp2 = 0;
            int iD = 0;
            for (; iD <= j; iD++)
            {
                // Closed stirrups receive the value on "右分割线"; both hooked forms receive it on
                // "左分割线". The same three-way choice is repeated in each of the three stirrup loops
                // below.
                if (nDensityClose == 0)
                {
                    pPara = Draw3DCloseDensity(trf, nDensityDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", 5);
                    if (pPara != null && fTemp2 > 0.001f)
                    {
                        Parameter pPr = ((Element)pPara).LookupParameter("右分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                    }
                }
                else if (nDensityClose == 1)
                {
                    pPara = Draw3DDoubleHookDensity(trf, nDensityDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", true, 5);
                    if (pPara != null && fTemp2 > 0.001f)
                    {
                        Parameter pPr = ((Element)pPara).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                    }
                }
                else
                {
                    pPara = Draw3DSingleHookDensity(trf, nDensityDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", 5);
                    if (pPara != null && fTemp2 > 0.001f)
                    {
                        Parameter pPr = ((Element)pPara).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                    }
                }
                // Inner tie legs are drawn at the same station, shifted along x by half a stirrup
                // diameter, using the precomputed leg ends.
                if (n1 > 0)
                {
                    DrawBeamDensity(pRebarBC, pRebarB, n1, nTD1, nDensityDiam, trf, x0 + 0.5f * fTemp * 0.001f, y0, z0, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", fTemp2, 5);
                }
                x0 += fDensityInte * 0.001f;
            }
            // The right-end zone mirrors the left one, starting 0.05 in from the right end and
            // stepping toward the centre.
            x0 = 0.5f * fL - 0.05f;
            for (iD = 0; iD <= j; iD++)
            {
                if (nDensityClose == 0)
                {
                    pPara = Draw3DCloseDensity(trf, nDensityDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", 5);
                    if (pPara != null && fTemp2 > 0.001f)
                    {
                        Parameter pPr = ((Element)pPara).LookupParameter("右分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                    }
                }
                else if (nDensityClose == 1)
                {
                    pPara = Draw3DDoubleHookDensity(trf, nDensityDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", true, 5);
                    if (pPara != null && fTemp2 > 0.001f)
                    {
                        Parameter pPr = ((Element)pPara).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                    }
                }
                else
                {
                    pPara = Draw3DSingleHookDensity(trf, nDensityDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", 5);
                    if (pPara != null && fTemp2 > 0.001f)
                    {
                        Parameter pPr = ((Element)pPara).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                    }
                }
                // The first stirrup at the right end (iD == 0) is kept in slot 2 of the shared
                // steel array, whichever of the three forms was drawn.
                if (iD == 0)
                {
                    TEleSteelBeamWall.m_pBeamSteels[2] = pPara;
                }
                if (n1 > 0)
                {
                    DrawBeamDensity(pRebarBC, pRebarB, n1, nTD1, nDensityDiam, trf, x0 + 0.5f * fTemp * 0.001f, y0, z0, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", fTemp2, 5);
                }
                x0 -= fDensityInte * 0.001f;
                // This loop also stops once x0 falls below one spacing from the centre, so on
                // short elements the right zone can end early.
                if (x0 < fDensityInte * 0.001f)
                    break;
            }

            //系紧点
            float fTemp4 = fL - fTemp1 * 2;
            // Middle ties are drawn only when the span between the two dense zones exceeds one tie
            // spacing. Example: fL = 3, fTemp1 = 0.9 and spacing 200 give fTemp4 = 1.2 and j = 6 -
            // 1 = 5 ties.
            if (fTemp4 > 0.001f * nTieInte)
            {
                rebarbartype = GetRebarBarType(nTieType, nTieDiam);
                j = (int)(fTemp4 / (0.001f * nTieInte)) - 1;
                if (j < 1)
                    j = 1;
                for (k = 0; k < j; k++)
                {
                    // The ties are centred on x = 0. For j = 5 and spacing 0.2 they sit at -0.4,
                    // -0.2, 0, 0.2 and 0.4.
                    x0 = -0.5f * (j - 1) * (0.001f * nTieInte) + 0.001f * nTieInte * k;
                    if (nDensityClose == 0)
                    {
                        // Middle ties use the tie diameter and tie bar type but the stirrup
                        // outline fDensityB × fDensityH and the same stirrup form as the end
                        // zones.
                        pPara = Draw3DCloseDensity(trf, nTieDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", 5);
                        if (pPara != null && fTemp2 > 0.001f)
                        {
                            Parameter pPr = ((Element)pPara).LookupParameter("右分割线");
                            if (pPr != null)
                                pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                        }
                    }
                    else if (nDensityClose == 1)
                    {
                        pPara = Draw3DDoubleHookDensity(trf, nTieDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", true, 5);
                        if (pPara != null && fTemp2 > 0.001f)
                        {
                            Parameter pPr = ((Element)pPara).LookupParameter("左分割线");
                            if (pPr != null)
                                pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                        }
                    }
                    else
                    {
                        pPara = Draw3DSingleHookDensity(trf, nTieDiam, x0, y0, z0, fDensityB, fDensityH, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", 5);
                        if (pPara != null && fTemp2 > 0.001f)
                        {
                            Parameter pPr = ((Element)pPara).LookupParameter("左分割线");
                            if (pPr != null)
                                pPr.Set(TGsGlobal.mTomm(fTemp2).ToString());
                        }
                    }
                    if (n1 > 0)
                    {
                        DrawBeamDensity(pRebarBC, pRebarB, n1, nTD1, nTieDiam, trf, x0 + 0.5f * fTemp * 0.001f, y0, z0, pEle, m_activeUIDocument.Document, rebarbartype, "箍筋", "1Ga", fTemp2, 5);
                    }
                }
            }

            //--钢筋------------------------------------------------------------------------
            float fTopZ = fH + fBeamH - fProtectSide;//钢筋高度
            // fTopZ, the top cover line, bounds the waist bar range. The counters below default to
            // 0, so any layer absent from the parsed cell is not drawn.
            int def0 = 0;
            sbyte nC1 = (sbyte)def0, nC2 = (sbyte)def0, nC3 = (sbyte)def0, nC5 = (sbyte)def0;
            int def3_2 = 3;
            sbyte nTC1 = (sbyte)def3_2, nTC2 = (sbyte)def3_2, nTC6 = (sbyte)def3_2;
            int def12_2 = 12;
            sbyte nTD1_2 = (sbyte)def12_2, nTD2_2 = (sbyte)def12_2, nTD3_2 = (sbyte)def12_2;
            // The bottom string is parsed again into separate variables. nC1, nC2 and nC5 drive
            // the first, second and third layers, with types nTC1, nTC2, nTC6 and diameters
            // nTD1_2, nTD2_2, nTD3_2.
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref pGs, true) && pGs != null)
            {
                pGs.SizeToStates();
                switch (pGs.GetCellType())
                {
                    case 8://~钢筋单筋
                        nC1 = TGsGlobal.WStates.Parameter.Steel.number;
                        nTC1 = TGsGlobal.WStates.Parameter.Steel.type;
                        nTD1_2 = TGsGlobal.WStates.Parameter.Steel.diameter;
                        break;
                    case 16://~钢筋双行筋
                        nC1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        nC2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                        nTC1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        nTC2 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                        nTD1_2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        nTD2_2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                        break;
                    case 30://~钢筋加筋双行筋
                        nC1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        nC3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                        nC2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                        nTC1 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        nTC2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                        nTD1_2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        nTD2_2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                        break;
                    case 32://~钢筋加筋三行筋
                        nC1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        nC3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                        nC2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                        nC5 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                        nTC1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        nTC2 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                        nTC6 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                        nTD1_2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        nTD2_2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                        nTD3_2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                        break;
                }
            }
            fBotDiam1 = GetSteelDiam(nTD1_2, 3);//钢筋直径
            float fBotDiam2 = GetSteelDiam(nTD2_2, 3);
            float fBotDiam3 = GetSteelDiam(nTD3_2, 3);

            // The first layer's centre lies above fH by cover, one stirrup diameter and half a bar
            // diameter. Example: 0.025 + 0.008 + 0.010 = 0.043 for a 20 bar.
            z0 = fH + fProtectSide + fTemp * 0.001f + 0.5f * fBotDiam1 * 0.001f;
            // fLayerZ keeps the z of the highest layer actually drawn, or fH if none was drawn; it
            // becomes the lower bound of the waist bar range.
            float fLayerZ = fH;
            //1--底层钢筋--------------------------------------------------------------
            if (nC1 > 1)
            {
                //底层钢筋
                rebarbartype = GetRebarBarType(nTC1, nTD1_2);//规格类型1
                // A layer needs at least two bars because the span between its outer bar centres
                // is divided by (count - 1).
                float fTemp1_2 = fB - 2 * fProtectSide - 2 * fTemp * 0.001f - fBotDiam1 * 0.001f;
                for (i = 0; i < nC1; i++)
                {
                    x0 = -0.5f * fL - fProtectLen;
                    // Bars run across the width from the inner face of the stirrup on one side.
                    // The first and last bars touch the stirrup on each face.
                    y0 = -0.5f * fB + fProtectSide + fTemp * 0.001f + 0.5f * fBotDiam1 * 0.001f + fTemp1_2 / (nC1 - 1) * i;
                    ax = 0.5f * fL + fProtectLen;
                    pRebar = Create_reber_Byline(trf, x0, y0, z0
                        , ax, y0, z0, pEle, trf.BasisY
                        , m_activeUIDocument.Document, rebarShape, rebarbartype
                        , null, null, "底筋", "1Za");
                    // Only the first layer gets 90° hooks at both ends (hook indices 0 and 1), and
                    // only when the bars extend past the ends by more than 0.001.
                    if (pRebar != null && fProtectLen > 0.001f)
                    {
                        //分割线左右
                        Parameter pPr = ((Element)pRebar).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                        pPr = ((Element)pRebar).LookupParameter("右分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());

                        //端头90度
                        RebarHookType hookType90d5 = GetRebarHookType(90, 5);
                        if (hookType90d5 != null)
                            pRebar.SetHookTypeId(0, hookType90d5.Id);
                        if (hookType90d5 != null)
                            pRebar.SetHookTypeId(1, hookType90d5.Id);
                    }
                    if (i == 0)
                    {
                        // Slot 0 receives the first bar of the first layer; it is left untouched
                        // when fewer than two first-layer bars are parsed.
                        TEleSteelBeamWall.m_pBeamSteels[0] = pRebar;
                    }
                }
                fLayerZ = z0;
            }

            // The step between layer centres is half of each diameter plus a clear gap equal to
            // the larger diameter if either exceeds 25, else 0.025. Example: two 20 layers are
            // 0.01 + 0.025 + 0.01 = 0.045 apart. The step uses the raw nTD values and is taken
            // even when a layer is skipped.
            z0 += 0.5f * nTD1_2 * 0.001f;
            if (nTD2_2 > 25 || nTD1_2 > 25)
            {
                if (nTD1_2 > nTD2_2)
                    z0 += nTD1_2 * 0.001f;
                else
                    z0 += nTD2_2 * 0.001f;
            }
            else
                z0 += 0.025f;
            z0 += 0.5f * nTD2_2 * 0.001f;

            //2--底层钢筋--------------------------------------------------------------
            if (nC2 > 1)
            {
                //底层钢筋
                rebarbartype = GetRebarBarType(nTC2, nTD2_2);//规格类型1
                float fTemp1_3 = fB - 2 * fProtectSide - 2 * fTemp * 0.001f - fBotDiam2 * 0.001f;
                for (i = 0; i < nC2; i++)
                {
                    x0 = -0.5f * fL - fProtectLen;
                    y0 = -0.5f * fB + fProtectSide + fTemp * 0.001f + 0.5f * fBotDiam2 * 0.001f + fTemp1_3 / (nC2 - 1) * i;
                    ax = 0.5f * fL + fProtectLen;
                    pRebar = Create_reber_Byline(trf, x0, y0, z0
                        , ax, y0, z0, pEle, trf.BasisY
                        , m_activeUIDocument.Document, rebarShape, rebarbartype
                        , null, null, "底筋", "1Za");
                    if (pRebar != null && fProtectLen > 0.001f)
                    {
                        //分割线左右
                        Parameter pPr = ((Element)pRebar).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                        pPr = ((Element)pRebar).LookupParameter("右分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                    }
                }
                // Drawing this layer moves the waist bar lower bound up to its centre.
                fLayerZ = z0;
            }

            // Same spacing rule between the second and third layers, using nTD2_2 and nTD3_2.
            z0 += 0.5f * nTD2_2 * 0.001f;
            if (nTD2_2 > 25 || nTD3_2 > 25)
            {
                if (nTD2_2 > nTD3_2)
                    z0 += nTD2_2 * 0.001f;
                else
                    z0 += nTD3_2 * 0.001f;
            }
            else
                z0 += 0.025f;
            z0 += 0.5f * nTD3_2 * 0.001f;

            //3--底层钢筋--------------------------------------------------------------
            if (nC5 > 1)
            {
                //底层钢筋
                rebarbartype = GetRebarBarType(nTC6, nTD3_2);//规格类型1
                float fTemp1_4 = fB - 2 * fProtectSide - 2 * fTemp * 0.001f - fBotDiam3 * 0.001f;
                for (i = 0; i < nC5; i++)
                {
                    x0 = -0.5f * fL - fProtectLen;
                    y0 = -0.5f * fB + fProtectSide + fTemp * 0.001f + 0.5f * fBotDiam3 * 0.001f + fTemp1_4 / (nC5 - 1) * i;
                    ax = 0.5f * fL + fProtectLen;
                    pRebar = Create_reber_Byline(trf, x0, y0, z0
                        , ax, y0, z0, pEle, trf.BasisY
                        , m_activeUIDocument.Document, rebarShape, rebarbartype
                        , null, null, "底筋", "1Za");
                    if (pRebar != null && fProtectLen > 0.001f)
                    {
                        //分割线左右
                        Parameter pPr = ((Element)pRebar).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                        pPr = ((Element)pRebar).LookupParameter("右分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                    }
                }
                // When the third layer is drawn, the waist bars start from its centre line.
                fLayerZ = z0;
            }
            ////////////////////////////////////////////////////////////////////////
            nBC = 0;
            // Stirrup-loop counters are reused with fresh defaults for the waist bars; only a
            // single-bar cell (type 8) from TransSteel replaces them.
            nTC = 3;
            nTD1 = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeamWall.m_sWaistSteel, ref pGs, true) && pGs != null)
            {
                pGs.SizeToStates();
                if (pGs.GetCellType() == 8)
                {
                    // Math.Abs makes the count non-negative before it is halved into per-side
                    // pairs.
                    nBC = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number);
                    nTC = TGsGlobal.WStates.Parameter.Steel.type;
                    nTD1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }
            // Bars are split evenly between the two faces, and an odd count drops its extra bar,
            // e.g. 5 gives 2 per side.
            int nW = nBC / 2;

            if (nW > 0)
            {
                fBotDiam1 = GetSteelDiam(nTD1, 3);//钢筋直径
                rebarbartype = GetRebarBarType(nTC, nTD1);//规格类型1
                // The waist span runs from the last drawn bottom layer to the top cover line and
                // is raised to at least 0.1.
                float fTemp1_5 = fTopZ - fLayerZ;
                if (fTemp1_5 < 0.1f)
                    fTemp1_5 = 0.1f;
                z0 = 0.5f * (fTopZ + fLayerZ);
                for (i = 0; i < nW; i++)
                {
                    x0 = -0.5f * fL - fProtectLen;
                    y0 = -0.5f * fB + fProtectSide + fTemp * 0.001f + 0.5f * fBotDiam1 * 0.001f;
                    // The bars split the span into nW + 1 equal gaps. Example: fLayerZ = 0.043,
                    // fTopZ = 0.575, nW = 2 give z = 0.220 and 0.398.
                    z1 = z0 - 0.5f * fTemp1_5 + fTemp1_5 / (nW + 1) * (i + 1);
                    ax = 0.5f * fL + fProtectLen;
                    ay = y0;
                    pRebar = Create_reber_Byline(trf, x0, y0, z1
                        , ax, ay, z1, pEle, trf.BasisY
                        , m_activeUIDocument.Document, rebarShape, rebarbartype
                        , null, null, "腰筋", "1Zb");
                    if (pRebar != null && fProtectLen > 0.001f)
                    {
                        //分割线左右
                        Parameter pPr = ((Element)pRebar).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                        pPr = ((Element)pRebar).LookupParameter("右分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                    }
                    if (i == 0)
                    {
                        // Slot 1 receives the first waist bar on the negative-y face.
                        TEleSteelBeamWall.m_pBeamSteels[1] = pRebar;
                    }

                    // The second bar of each pair is the mirror image on the opposite face, at the
                    // same height and length.
                    y0 = -y0;
                    ay = y0;
                    pRebar = Create_reber_Byline(trf, x0, y0, z1
                        , ax, ay, z1, pEle, trf.BasisY
                        , m_activeUIDocument.Document, rebarShape, rebarbartype
                        , null, null, "腰筋", "1Zb");

                    if (pRebar != null && fProtectLen > 0.001f)
                    {
                        //分割线左右
                        Parameter pPr = ((Element)pRebar).LookupParameter("左分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                        pPr = ((Element)pRebar).LookupParameter("右分割线");
                        if (pPr != null)
                            pPr.Set(TGsGlobal.mTomm(fProtectLen).ToString());
                    }
                }
            }
        }
        #endregion
    }
}
