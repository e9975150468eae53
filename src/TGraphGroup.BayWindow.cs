using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 预制凸窗配筋. Local axes as in the bay-window drawings: X along the length L (left side panel
        /// at -X), Y across (wall -B/2..B/2, projection out to -B/2-挑出长度), Z up from the base.
        /// Side panels get their bars from SteelWindowLateralSpanForBayWindow, the bottom part
        /// (base to hole bottom) and the top part (hole top to the top) from SteelBayWindowSlab,
        /// and four lifting parts sit on top of the side panels (m_pMJ1s: left inner, left outer,
        /// right inner, right outer). Without the size or the hole (DL1, DH1, L1, H1) nothing is placed.
        /// </summary>
        public void SteelBayWindow(Element pEle)
        {
            FamilyInstance pInst = pEle as FamilyInstance;
            if (pInst == null) return;
            float fB = 0, fH = 0, fL = 0;
            if (!GetPreBayWindowSize(pInst, ref fB, ref fH, ref fL)) return;
            float fDL = 0, fDH = 0, fHoleL = 0, fHoleH = 0;
            if (!GetPreWallHoleSize(pInst, ref fDL, ref fDH, ref fHoleL, ref fHoleH)) return;
            float fSillT = 0.115f, fTopT = 0.12f, fProject = 0.525f, fLeftLen = 0.2f, fRightLen = 0.2f;
            GetPreBayWindowSpanSize(pInst, ref fSillT, ref fTopT, ref fProject, ref fLeftLen, ref fRightLen);

            // A rerun replaces the bars and parts, and no slot keeps an element of an earlier window.
            TLinkedList<Element> pList = new TLinkedList<Element>();
            pList.AddLast(pEle);
            DelSteelOnPrecast(pList);
            DelBuildInOnPrecast(pEle);
            Array.Clear(TEleSteelBayWindow.m_pUpSpanSteels, 0, TEleSteelBayWindow.m_pUpSpanSteels.Length);
            Array.Clear(TEleSteelBayWindow.m_pDownSpanSteels, 0, TEleSteelBayWindow.m_pDownSpanSteels.Length);
            Array.Clear(TEleSteelBayWindow.m_pLateralSteels, 0, TEleSteelBayWindow.m_pLateralSteels.Length);
            Array.Clear(TEleSteelBayWindow.m_pMJ1s, 0, TEleSteelBayWindow.m_pMJ1s.Length);
            Array.Clear(TEleSteelBayWindow.m_pMJ2s, 0, TEleSteelBayWindow.m_pMJ2s.Length);

            float fYo = -0.5f * fB - fProject, fYi = 0.5f * fB;
            float fXl = -0.5f * fL + fLeftLen, fXr = 0.5f * fL - fRightLen;
            // Side panels: sill bottom and sill thickness, with the 0.03 keys of the elevations.
            SteelWindowLateralSpanForBayWindow(pEle, 0, fH, -0.5f * fL, fXl, fYo, fYi, fDH - fSillT, fSillT, 0.03f, 0.03f, "", true);
            SteelWindowLateralSpanForBayWindow(pEle, 0, fH, fXr, 0.5f * fL, fYo, fYi, fDH - fSillT, fSillT, 0.03f, 0.03f, "", false);

            SteelBayWindowSlab(pEle, 0, fDH, fXl, fXr, fL, fYo, -0.5f * fB, fYi, TEleSteelBayWindow.m_sUpSteelForBottom,
                TEleSteelBayWindow.m_sDownSteelForBottom, TEleSteelBayWindow.m_sHornSteelForBottom, "底板", 1, TEleSteelBayWindow.m_pDownSpanSteels);
            SteelBayWindowSlab(pEle, fDH + fHoleH, fH, fXl, fXr, fL, fYo, -0.5f * fB, fYi, TEleSteelBayWindow.m_sUpSteelForTop,
                TEleSteelBayWindow.m_sDownSteelForTop, TEleSteelBayWindow.m_sHornSteelForTop, "顶板", 5, TEleSteelBayWindow.m_pUpSpanSteels);

            // 吊件: mid side panel, 0.1 in from the wall face and from the outer edge.
            if (string.IsNullOrEmpty(TEleSteelBayWindow.m_bHangerName)) return;
            FamilySymbol pSymbol = GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBayWindow.m_bHangerFamilyName, TEleSteelBayWindow.m_bHangerName);
            Transform tf = pInst.GetTransform();
            for (int i = 0; i < 4; i++)
                TEleSteelBayWindow.m_pMJ1s[i] = AddBuildIn(tf, i < 2 ? -0.5f * (fL - fLeftLen) : 0.5f * (fL - fRightLen),
                    i % 2 == 0 ? -0.5f * fB - 0.1f : fYo + 0.1f, fH, pSymbol, "吊件");
        }

        /// <summary>
        /// Bars of one horizontal part of a bay window (fZ0..fZ1, outer edge fYo, wall face fYw, inner
        /// face fYi): transverse upper (sUp, anchored 0.155 past the inner face) and lower (sDown)
        /// bars along Y, centred between the side panels fX0..fX1 at the sUp spacing with 0.1 kept
        /// clear at each end; distribution bars (sHorn) along X in both layers across the
        /// projection; 转角钢筋 (m_sHornSteel) along X on the inner and outer faces over the height.
        /// Marks are nNo (upper), nNo+1 (lower), nNo+2 (distribution) and 4 (faces).
        /// pSlots: [0] first upper bar, [1] middle lower bar, [2] inner face bar, [3] upper
        /// distribution bar, [4] first lower bar.
        /// </summary>
        private void SteelBayWindowSlab(Element pEle, float fZ0, float fZ1, float fX0, float fX1, float fL,
            float fYo, float fYw, float fYi, string sUp, string sDown, string sHorn, string sName, int nNo, Rebar[] pSlots)
        {
            if (fZ1 - fZ0 < 0.05f || fX1 - fX0 < 0.05f) return;
            Transform tf = ((FamilyInstance)pEle).GetTransform();
            Document doc = m_activeUIDocument.Document;
            RebarShape pShape = TGsGlobal.GetReBarShape(doc, "01");
            float c = TEleSteelBayWindow.m_fProtect;
            sbyte chT1, chD1, chT2, chD2, chT3, chD3, chT4, chD4;
            short nS1, nS2, nS3, nS4;
            GetBayWindowDensity(sUp, out chT1, out chD1, out nS1);
            GetBayWindowDensity(sDown, out chT2, out chD2, out nS2);
            GetBayWindowDensity(sHorn, out chT3, out chD3, out nS3);
            GetBayWindowDensity(TEleSteelBayWindow.m_sHornSteel, out chT4, out chD4, out nS4);
            float d1 = 0.001f * GetSteelDiam(chD1, chT1), d2 = 0.001f * GetSteelDiam(chD2, chT2);
            float d3 = 0.001f * GetSteelDiam(chD3, chT3), d4 = 0.001f * GetSteelDiam(chD4, chT4);
            RebarBarType pType1 = GetRebarBarType(chT1, chD1), pType2 = GetRebarBarType(chT2, chD2);
            RebarBarType pType3 = GetRebarBarType(chT3, chD3), pType4 = GetRebarBarType(chT4, chD4);

            float zUp = fZ1 - c - 0.5f * d1, zDown = fZ0 + c + 0.5f * d2;
            float s = 0.001f * nS1;
            int n = (int)((fX1 - fX0 - 0.2f) / s - 0.001f); if (n < 1) n = 1;
            float x0 = 0.5f * (fX0 + fX1) + 0.5f * (d1 + d2) - 0.5f * (n - 1) * s;
            Rebar re;
            for (int i = 0; i < n; i++)
            {
                float x = x0 + s * i;
                re = Create_reber_Byline(tf, x, fYo + c, zUp, x, fYi + 0.155f, zUp, pEle, tf.BasisX, doc, pShape, pType1, null, null, sName + "上部钢筋", nNo.ToString());
                if (i == 0) pSlots[0] = re;
                re = Create_reber_Byline(tf, x, fYo + c, zDown, x, fYi - c, zDown, pEle, tf.BasisX, doc, pShape, pType2, null, null, sName + "下部钢筋", (nNo + 1).ToString());
                if (i == 0) pSlots[4] = re;
                if (i == n / 2) pSlots[1] = re;
            }

            float xa = -0.5f * fL + c, xb = 0.5f * fL - c;
            float fLen = fYw - 0.05f - (fYo + 0.05f);
            if (fLen > 0)
            {
                n = (int)(fLen / (0.001f * nS3) + 0.9f); if (n < 1) n = 1;
                for (int i = 0; i <= n; i++)
                {
                    float y = fYo + 0.05f + fLen * i / n;
                    float z = zUp - 0.5f * (d1 + d3);
                    re = Create_reber_Byline(tf, xa, y, z, xb, y, z, pEle, tf.BasisY, doc, pShape, pType3, null, null, sName + "分布筋", (nNo + 2).ToString());
                    if (i == 0) pSlots[3] = re;
                    z = zDown + 0.5f * (d2 + d3);
                    Create_reber_Byline(tf, xa, y, z, xb, y, z, pEle, tf.BasisY, doc, pShape, pType3, null, null, sName + "分布筋", (nNo + 2).ToString());
                }
            }

            float za = fZ0 + c + 0.05f, zb = fZ1 - c - 0.05f;
            if (zb - za < 0.05f) return;
            n = (int)((zb - za) / (0.001f * nS4) + 0.9f); if (n < 1) n = 1;
            for (int i = 0; i <= n; i++)
            {
                float z = za + (zb - za) * i / n;
                re = Create_reber_Byline(tf, xa, fYi - c - 0.5f * d4, z, xb, fYi - c - 0.5f * d4, z, pEle, tf.BasisY, doc, pShape, pType4, null, null, "转角钢筋", "4");
                if (i == n) pSlots[2] = re;
                Create_reber_Byline(tf, xa, fYo + c + 0.5f * d4, z, xb, fYo + c + 0.5f * d4, z, pEle, tf.BasisY, doc, pShape, pType4, null, null, "转角钢筋", "4");
            }
        }

        // "&直径@间距" of the bay-window form; unreadable text keeps grade 3, 8 mm at 200.
        private void GetBayWindowDensity(string s, out sbyte chType, out sbyte chDiam, out short nInterval)
        {
            chType = 3; chDiam = 8; nInterval = 200;
            TCell pCell = null, pCell1 = null;
            short nPos = 2;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(s, ref pCell, ref pCell1, ref nPos) && pCell != null && pCell.GetCellType() == TGsGlobal.CELL_DENSITY)
            {
                pCell.SizeToStates();
                chType = TGsGlobal.WStates.Parameter.Density.type;
                chDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                nInterval = TGsGlobal.WStates.Parameter.Density.interval;
            }
        }

        /// <summary>
        /// 柱计算结果 of the first column numbered sColNo on pLevel, from the design areas kept in its
        /// shared parameters (cm²): f1 角筋, f2/f3 B边上/下, f4/f5 H边左/右, fAs the total for the
        /// larger side of each pair, fRho its ratio to the section (%), fCover the column cover (m),
        /// f10 轴压比. fEndSpace and values that are not found keep the caller's values. False when
        /// no such column is found.
        /// </summary>
        public bool GetColResult(Level pLevel, string sColNo, ref float f1, ref float f2, ref float f3, ref float f4, ref float f5,
            ref float fAs, ref float fRho, ref float fCover, ref float fEndSpace, ref float f10)
        {
            if (m_activeUIDocument == null) return false;
            FilteredElementCollector collector = new FilteredElementCollector(m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);
            TLinkedList<TGraph> pCols = new TLinkedList<TGraph>();
            GetLinkFromCollector(collector, ref pCols, pLevel);
            foreach (TGraph pGraph in pCols)
            {
                TO pCol = pGraph as TO;
                if (pCol == null) continue;
                string sNo = "";
                GetValueFromString(pCol.m_ele, "柱编号", "", ref sNo);
                if (sNo != sColNo) continue;
                GetValueFromString(pCol.m_ele, "柱角筋计算面积", f1, ref f1);
                GetValueFromString(pCol.m_ele, "柱B边钢筋计算面积(上)", f2, ref f2);
                GetValueFromString(pCol.m_ele, "柱B边钢筋计算面积(下)", f3, ref f3);
                GetValueFromString(pCol.m_ele, "柱H边钢筋计算面积(左)", f4, ref f4);
                GetValueFromString(pCol.m_ele, "柱H边钢筋计算面积(右)", f5, ref f5);
                GetValueFromString(pCol.m_ele, "柱轴压比", f10, ref f10);
                // Each side area holds its two corner bars, so the corners are taken off once.
                fAs = Math.Max(0f, 2f * Math.Max(f2, f3) + 2f * Math.Max(f4, f5) - 4f * f1);
                if (pCol.m_fB * pCol.m_fH > 0) fRho = 0.01f * fAs / (pCol.m_fB * pCol.m_fH);
                fCover = TGsGlobal.WStates.GraphGroup.GetColProtect();
                return true;
            }
            return false;
        }
    }
}
