/*
 * Generates the reinforcement and embedded lifting nuts for the projecting edge beam of a precast
 * balcony slab in a Revit model, as part of the partial TGraphGroup class. SteelOutEdge is the
 * main entry: it places stirrups at offsets supplied by GetOutEdgeDensityPos, puts four nuts on
 * the top face found by GetPrecastBalconyFace, and then draws cranked top and bottom longitudinal
 * bars and optional side bars as polylines or straight runs. pEle is cast to FamilyInstance to
 * read its transform, so any other element kind throws before anything is drawn. Selected bars and
 * one height are written into the static TEleSteelSlab.m_pSteels slots 8 to 11 and m_fSteel11Z, so
 * later code reading those slots depends on this method having run. GetPrecastFace repeats the
 * face search of GetPrecastBalconyFace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Forms;
using System.Media;
using PrivoNiaTools;
using GsNetControlLibrary;
using GsNetTools;
using Newtonsoft.Json;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.Attributes;


namespace PrivoNia
{
    /// <summary>
    ///  几何图形组处理模块,处理简单的几何图形组合调整等，保存在GraphGroups文件中
    /// </summary>

    public partial class TGraphGroup : TGraph
    {
        //绘制板挑出边配筋
        public void SteelOutEdge(Element pEle, float x, float y, float z, float fLeftEdgeDist, float fRightEdgeDist, float fEdgeB, float fEdgeTopH, float fEdgeDownH, float fB, float fH, float fT)
        {
            // Slabs narrower than 0.1 are skipped entirely, so no bars, nuts or slot updates
            // happen for them.
            if (fB < 0.1f) return;
            float xx;
            // Stirrup spacing and end distance come from static slab settings shared with other
            // slab code.
            float fVInterval = TEleSteelSlab.m_fUpInterval;
            float fCDist = TEleSteelSlab.m_fEndDist;
            // The target is a quarter of the distance from the slab centre to the inner face of
            // the edge beam. With fB = 2.0 and fEdgeB = 0.2 it is (1.0 - 0.2) / 4 = 0.2.
            xx = (0.5f * fB - fEdgeB) / 4;
            // The +0.5 before the int cast rounds to the nearest grid index, which holds while the
            // quotient is positive. With a start of -1.0 + 0.2 + 0.05 = -0.75 and spacing 0.2,
            // (0.2 + 0.75) / 0.2 + 0.5 = 5.25 gives index 5.
            int nIndex = (int)((xx - (-0.5f * fB + fEdgeB + fCDist)) / fVInterval + 0.5f);
            // The target is snapped onto the spacing grid. Continuing the example, -0.75 + 5 * 0.2
            // = 0.25.
            xx = (-0.5f * fB + fEdgeB + fCDist) + nIndex * fVInterval;
            Rebar pRebar1;
            RebarBarType pType;
            int k;

            //构造列阵矩阵
            Transform tsf = ((FamilyInstance)pEle).GetTransform();

            //箍筋钢筋
            //从左到右做布置
            List<float> xV = new List<float>();
            float fleft, fright;
            // Fills xV with stirrup offsets and returns fleft and fright, which the nut placement
            // below also uses, so this call must come before the nuts are added.
            GetOutEdgeDensityPos(fLeftEdgeDist, fRightEdgeDist, fEdgeB, fB, fH, xV, out fleft, out fright);   //获取加密区起始位置

            // GetSteelDiam's result is multiplied by 0.001 wherever it is used, so it is treated
            // as millimetres while all other lengths here are in metres.
            sbyte bdiam = 6; float fCheckSteelDiam = GetSteelDiam(bdiam, 3);
            sbyte ldiam = 12; float fLSteelDiam = GetSteelDiam(ldiam, 3);
            // Inner width of the closed stirrup: the beam width minus two 0.035 covers plus both
            // bar diameters. With fEdgeB = 0.2 and diameters 6 and 12, this gives 0.2 - 0.07 +
            // 0.018 = 0.148.
            float w1 = fEdgeB - 0.070f + (fCheckSteelDiam + fLSteelDiam) * 0.001f;
            // Stirrup height spans the full edge depth below, through and above the slab
            // thickness, using the same cover and diameter allowance as w1.
            float w2 = fEdgeDownH + fT + fEdgeTopH - 0.070f + (fCheckSteelDiam + fLSteelDiam) * 0.001f;
            // If the density routine returns no positions, no stirrups are drawn and slot 11 keeps
            // whatever it held before.
            if (xV.Count > 0)
            {
                pType = GetRebarBarType(3, bdiam);
                for (k = 0; k < xV.Count; k++)
                {
                    pRebar1 = DrawOutEdge3DCloseDensity(tsf, bdiam, x + xV[k], y, z, w1, w2, pEle, m_activeUIDocument.Document, pType, "箍筋", "12", 5);
                    // The stirrup closest to the snapped target within half a spacing is kept in
                    // slot 11. If several qualify, the last one in xV wins.
                    if (System.Math.Abs(xx - (x + xV[k])) <= 0.5f * fVInterval) { TEleSteelSlab.m_pSteels[11] = pRebar1; }
                }
            }
            // xV is only needed for the stirrups, so it is emptied before the longitudinal bars
            // are built.
            xV.Clear();


            //添加预埋螺母
            FamilySymbol pSymbol = null;
            // The nut family symbol is looked up only when a hanger name is configured. Otherwise
            // pSymbol stays null and the nuts are skipped.
            if (TEleSteelSlab.m_bHangerName != null && TEleSteelSlab.m_bHangerName.Length > 0)
            {
                pSymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelSlab.m_bHangerFamilyName, TEleSteelSlab.m_bHangerName);
            }

            Face pTopFace = null;
            // The returned flag is ignored. Only whether pTopFace was found matters for the nut
            // step.
            GetPrecastBalconyFace(pEle, tsf, ref pTopFace);
            // The transform's local X axis is passed as the nut's reference direction, which is
            // the slab's span direction.
            XYZ Normal = tsf.BasisX;
            // Both a top face and a symbol are required. If either is missing, the nuts are
            // silently omitted and bar generation continues.
            if (pTopFace != null && pSymbol != null)
            {
                // Nuts are paired 0.060 either side of the left and right density-zone boundaries,
                // centred across the edge beam width and placed at the top surface height
                // fEdgeTopH + fT.
                AddBuildIn(tsf, -0.5f * fB + fleft + 0.060f, -0.5f * fH + 0.5f * fEdgeB, fEdgeTopH + fT, pTopFace, Normal, pSymbol, "零时支撑预埋螺母");
                AddBuildIn(tsf, -0.5f * fB + fleft - 0.060f, -0.5f * fH + 0.5f * fEdgeB, fEdgeTopH + fT, pTopFace, Normal, pSymbol, "零时支撑预埋螺母");
                AddBuildIn(tsf, 0.5f * fB - fright + 0.060f, -0.5f * fH + 0.5f * fEdgeB, fEdgeTopH + fT, pTopFace, Normal, pSymbol, "零时支撑预埋螺母");
                AddBuildIn(tsf, 0.5f * fB - fright - 0.060f, -0.5f * fH + 0.5f * fEdgeB, fEdgeTopH + fT, pTopFace, Normal, pSymbol, "零时支撑预埋螺母");
            }

            //顶部钢筋
            pType = GetRebarBarType(3, ldiam);
            // One point list is reused for every polyline bar and must be cleared after each
            // Create_reber_Bylines call, or the next bar would inherit the old points.
            List<XYZ> line = new List<XYZ>();
            double u1;
            double v1, v2;

            u1 = v2 = v1 = 0;
            // fStepH is the 20 mm drop by which the bar is cranked down over the edge-beam zone at
            // each end.
            float fStepH = 0.020f;
            // ly places the bar on the near side of the edge beam, inside a 0.035 cover.
            float ly = y - 0.5f * fEdgeB + 0.035f;
            // When the left edge distance nearly fills the slab depth (within 0.05), the left end
            // is just a straight 0.18 vertical hook. Otherwise the end is cranked.
            if (fH - fLeftEdgeDist - fEdgeB <= 0.05f)
            {
                // 0.5 * (d + d) is simply one bar diameter, so the start x is x + 0.035 - d. With
                // d = 12 mm, this is x + 0.023.
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                // The cranked end has four points: a hook foot 0.18 below, a corner lowered by
                // fStepH, a run across fEdgeB at that lowered level, then a rise back to full
                // height over another 0.1.
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB + 0.1f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }

            // The right end mirrors the left. The points are appended after the left-end points,
            // so one continuous polyline runs from left to right.
            if (fH - fRightEdgeDist - fEdgeB <= 0.05f)
            {
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((fT + fEdgeTopH - 0.035f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((fT + fEdgeTopH - 0.035f - 0.18f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                // The mirrored cranked end is listed from the full-height point down to the hook
                // foot, keeping the polyline's left-to-right order.
                UserToDevice(x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB - 0.1f, ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB), ly, ref u1, ref v1);
                UserToDevice((fT + fEdgeTopH - 0.035f - fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((fT + fEdgeTopH - 0.035f - fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((fT + fEdgeTopH - 0.035f - 0.18f - fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }

            // This near-side top bar is created but not kept. pRebar1 is overwritten by the
            // far-side bar below.
            pRebar1 = Create_reber_Bylines(tsf, line, pEle, m_activeUIDocument.Document, pType, "纵筋", "9");
            line.Clear();

            // The far-side top bar repeats the same profile at the opposite face, 0.035 inside y +
            // 0.5 * fEdgeB.
            ly = y + 0.5f * fEdgeB - 0.035f;
            if (fH - fLeftEdgeDist - fEdgeB <= 0.05f)
            {
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB + 0.1f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            if (fH - fRightEdgeDist - fEdgeB <= 0.05f)
            {
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB - 0.1f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f - fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            pRebar1 = Create_reber_Bylines(tsf, line, pEle, m_activeUIDocument.Document, pType, "纵筋", "9");
            line.Clear();
            // Only the far-side top bar is recorded, in slot 8.
            TEleSteelSlab.m_pSteels[8] = pRebar1;

            //下部钢筋
            ly = y - 0.5f * fEdgeB + 0.035f;
            // The bottom bars mirror the top bars vertically. They sit 0.035 above -fEdgeDownH,
            // with hooks pointing up by 0.18 and the crank raised by fStepH.
            if (fH - fLeftEdgeDist - fEdgeB <= 0.05f)
            {
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + 0.18f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + 0.18f + fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB + 0.1f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            if (fH - fRightEdgeDist - fEdgeB <= 0.05f)
            {
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + 0.18f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB - 0.1f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice(-fEdgeDownH + 0.035f + 0.18f + fStepH, ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            // The near-side bottom bar is created with label "10". Like the top pair, its
            // reference is overwritten by the far-side bar.
            pRebar1 = Create_reber_Bylines(tsf, line, pEle, m_activeUIDocument.Document, pType, "纵筋", "10");
            line.Clear();
            // The far-side bottom bar uses the same profile as the near-side one, at the opposite
            // face.
            ly = y + 0.5f * fEdgeB - 0.035f;
            if (fH - fLeftEdgeDist - fEdgeB <= 0.05f)
            {
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + 0.18f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + 0.18f + fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));

                UserToDevice((x + 0.035f - 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f + fEdgeB + 0.1f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            if (fH - fRightEdgeDist - fEdgeB <= 0.05f)
            {
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + 0.18f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }
            else
            {
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB - 0.1f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f - fEdgeB), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));
                UserToDevice((x + fB - 0.035f + 0.5f * (fLSteelDiam + fLSteelDiam) * 0.001f), ly, ref u1, ref v1);
                UserToDevice((-fEdgeDownH + 0.035f + 0.18f + fStepH), ref v2);
                line.Add(new XYZ(u1, v1, v2));
            }

            pRebar1 = Create_reber_Bylines(tsf, line, pEle, m_activeUIDocument.Document, pType, "纵筋", "10");
            line.Clear();
            // The far-side bottom bar is recorded in slot 9.
            TEleSteelSlab.m_pSteels[9] = pRebar1;

            //侧部面筋
            pType = GetRebarBarType(3, 8);
            // Side bars use an 8 mm bar type and shape "01".
            float diam = GetSteelDiam(8, 3);
            RebarShape shape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            float startx, starty;
            float fX, fY, fZ;
            float fDir = 0;


            // Upper side bars are added only when the depth above the slab bottom, fEdgeTopH + fT,
            // is at least 0.5.
            if (fEdgeTopH + fT >= 0.5f)
            {
                startx = (x + 0.035f);
                // fY is passed as the end x coordinate, so each side bar runs from x + 0.035 to x
                // + fB - 0.035 along the span.
                fY = (x + fB - 0.035f);
                if (fEdgeTopH - 0.070f < 0.4f)
                {
                    // For a shallow upstand, the bar height is fT + 0.07 - 0.02 - 1.5 * d. With d
                    // = 8 mm this gives fT + 0.038.
                    fX = (fT + 0.070f) - 0.020f - diam * 0.001f - 0.5f * diam * 0.001f;
                    fDir = fX;
                    // The side bar sits inside the longitudinal bar. With fEdgeB = 0.2, d = 8 and
                    // a 12 mm longitudinal bar, the offset is -0.1 + 0.035 - 0.006 + 0.004 =
                    // -0.067, so the bar is at y - 0.067.
                    starty = (y - 0.500f * fEdgeB + 0.035f - 0.500f * fLSteelDiam * 0.001f + 0.5f * diam * 0.001f);
                    fZ = starty;
                    pRebar1 = Create_reber_Byline(tsf, startx, starty, fX, fY, fZ, fDir, pEle, tsf.BasisY, m_activeUIDocument.Document, shape, pType, null, null, "腰筋", "11");
                    // Slot 10 and m_fSteel11Z are stored here only when the slot is still
                    // empty. A slot that already holds a bar keeps it.
                    if (TEleSteelSlab.m_pSteels[10] == null)
                    {
                        TEleSteelSlab.m_pSteels[10] = pRebar1;
                        TEleSteelSlab.m_fSteel11Z = fX;
                    }
                    // Negating the same offset mirrors the bar about y, here to y + 0.067, giving
                    // a pair on opposite faces.
                    starty = (y - (-0.500f * fEdgeB + 0.035f - 0.500f * fLSteelDiam * 0.001f + 0.5f * diam * 0.001f));
                    fZ = starty;
                    pRebar1 = Create_reber_Byline(tsf, startx, starty, fX, fY, fZ, fDir, pEle, tsf.BasisY, m_activeUIDocument.Document, shape, pType, null, null, "腰筋", "11");
                }
                else
                {
                    // For a deeper upstand, one pair of bars is placed at mid-height of the region
                    // from the slab bottom to the top of the edge beam.
                    fX = 0.5f * (fT + fEdgeTopH);
                    fDir = fX;
                    starty = (y - 0.500f * fEdgeB + 0.035f - 0.500f * fLSteelDiam * 0.001f + 0.5f * diam * 0.001f);
                    fZ = starty;
                    pRebar1 = Create_reber_Byline(tsf, startx, starty, fX, fY, fZ, fDir, pEle, tsf.BasisY, m_activeUIDocument.Document, shape, pType, null, null, "腰筋", "11");
                    if (TEleSteelSlab.m_pSteels[10] == null)
                    {
                        TEleSteelSlab.m_pSteels[10] = pRebar1;
                        TEleSteelSlab.m_fSteel11Z = fX;
                    }

                    starty = (y - (-0.500f * fEdgeB + 0.035f - 0.500f * fLSteelDiam * 0.001f + 0.5f * diam * 0.001f));
                    fZ = starty;
                    pRebar1 = Create_reber_Byline(tsf, startx, starty, fX, fY, fZ, fDir, pEle, tsf.BasisY, m_activeUIDocument.Document, shape, pType, null, null, "腰筋", "11");
                }
            }

            // A lower pair at mid-depth of the downstand is added only when the downstand reaches
            // 0.4. It can fill slot 10 if no upper bar was drawn.
            if (fEdgeDownH >= 0.4f)
            {
                startx = (x + 0.035f);
                fY = (x + fB - 0.035f);
                fX = (-0.5f * fEdgeDownH);
                fDir = fX;
                starty = (y - 0.500f * fEdgeB + 0.035f - 0.500f * fLSteelDiam * 0.001f + 0.5f * diam * 0.001f);
                fZ = starty;
                pRebar1 = Create_reber_Byline(tsf, startx, starty, fX, fY, fZ, fDir, pEle, tsf.BasisY, m_activeUIDocument.Document, shape, pType, null, null, "腰筋", "11");
                if (TEleSteelSlab.m_pSteels[10] == null)
                {
                    TEleSteelSlab.m_pSteels[10] = pRebar1;
                    TEleSteelSlab.m_fSteel11Z = fX;
                }

                starty = (y - (-0.500f * fEdgeB + 0.035f - 0.500f * fLSteelDiam * 0.001f + 0.5f * diam * 0.001f));
                fZ = starty;
                pRebar1 = Create_reber_Byline(tsf, startx, starty, fX, fY, fZ, fDir, pEle, tsf.BasisY, m_activeUIDocument.Document, shape, pType, null, null, "腰筋", "11");
            }
        }

        /// <summary>
        /// Finds the highest planar face pointing along the element's local Z and returns it in
        /// pTopFace. It returns true only when the element's geometry holds a Solid directly;
        /// geometry found only inside a GeometryInstance leaves the flag false, but pTopFace may
        /// still be set. pTopFace is reset to null first, so a failed search leaves null. Direct
        /// solids are compared by height in the element's local frame. Instance symbol geometry is
        /// compared against global up and by raw origin Z. Both branches write the same pTopFace,
        /// so with mixed geometry the kind met later can replace the face chosen by the other.
        /// </summary>
        public bool GetPrecastBalconyFace(Element pEle, Transform pTransform, ref Face pTopFace)
        {
            bool flag = false;
            pTopFace = null;

            XYZ top = new XYZ(0, 0, 1);
            // The inverse transform converts face origins into the element's local frame, so
            // height comparisons follow the element's own vertical axis.
            Transform tsf = pTransform.Inverse;
            PlanarFace newTopFace = null;
            double dHeight = 0;

            Options opt = new Options();
            // ComputeReferences makes the faces carry References, which face-hosted placement such
            // as the nut insertion needs.
            opt.ComputeReferences = true;
            GeometryElement ge = pEle.get_Geometry(opt);
            foreach (GeometryObject obj in ge)
            {
                if (obj is Solid)
                {
                    Solid pSolid = obj as Solid;
                    if (null != pSolid)
                    {
                        // The flag is set as soon as any Solid is met, even one with no matching
                        // face.
                        flag = true;
                        foreach (Face pFace in pSolid.Faces)
                        {
                            PlanarFace pPlanarFace = pFace as PlanarFace;
                            XYZ pPoint = null;
                            if (pPlanarFace != null)
                            {
                                // pPoint is computed only for planar faces. The null check in the
                                // next condition keeps it from being read when the face is curved.
                                pPoint = tsf.OfPoint(pPlanarFace.Origin);
                            }
                            if ((null != pPlanarFace) && pPlanarFace.FaceNormal.IsAlmostEqualTo(pTransform.BasisZ))
                            {
                                // The first matching face is always accepted. After that, a face
                                // replaces it only if its local Z is strictly higher, so on ties
                                // the earlier face is kept.
                                if ((pTopFace == null) || (pPoint.Z > dHeight))
                                {
                                    dHeight = pPoint.Z;
                                    pTopFace = pFace;
                                }
                            }
                        }
                    }
                }
                else if (obj is GeometryInstance)
                {
                    GeometryInstance pInstance = obj as GeometryInstance;
                    if (pInstance != null)
                    {
                        // Symbol geometry is in the family's own coordinates, so this branch tests
                        // against the fixed up vector rather than the instance transform.
                        GeometryElement pGeometryElement = pInstance.GetSymbolGeometry();
                        if (pGeometryElement != null)
                        {
                            foreach (GeometryObject obj2 in pGeometryElement)
                            {
                                if (obj2 is Solid)
                                {
                                    Solid pSolid = obj2 as Solid;
                                    if (null != pSolid)
                                    {
                                        foreach (Face pFace in pSolid.Faces)
                                        {
                                            PlanarFace pPlanarFace = pFace as PlanarFace;
                                            if ((pPlanarFace != null) && pPlanarFace.FaceNormal.IsAlmostEqualTo(top))
                                            {
                                                // newTopFace tracks the best face from instance
                                                // geometry separately from dHeight, using the
                                                // untransformed origin Z.
                                                if ((newTopFace == null) || (pPlanarFace.Origin.Z > newTopFace.Origin.Z))
                                                {
                                                    newTopFace = pPlanarFace;
                                                    pTopFace = pFace;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Callers that need the face should test pTopFace for null rather than rely on this
            // flag.
            return flag;
        }


        /// <summary>
        /// Performs the same search as GetPrecastBalconyFace, with the same return rule and the
        /// same output in pTopFace.
        /// </summary>
        public bool GetPrecastFace(Element pEle, Transform pTransform, ref Face pTopFace)
        {
            bool flag = false;
            pTopFace = null;

            XYZ top = new XYZ(0, 0, 1);
            Transform tsf = pTransform.Inverse;
            PlanarFace newTopFace = null;
            double dHeight = 0;

            Options opt = new Options();
            opt.ComputeReferences = true;
            GeometryElement ge = pEle.get_Geometry(opt);
            foreach (GeometryObject obj in ge)
            {
                if (obj is Solid)
                {
                    Solid pSolid = obj as Solid;
                    if (null != pSolid)
                    {
                        flag = true;
                        foreach (Face pFace in pSolid.Faces)
                        {
                            PlanarFace pPlanarFace = pFace as PlanarFace;
                            XYZ pPoint = null;
                            if (pPlanarFace != null)
                            {
                                pPoint = tsf.OfPoint(pPlanarFace.Origin);
                            }
                            if ((null != pPlanarFace) && pPlanarFace.FaceNormal.IsAlmostEqualTo(pTransform.BasisZ))
                            {
                                if ((pTopFace == null) || (pPoint.Z > dHeight))
                                {
                                    dHeight = pPoint.Z;
                                    pTopFace = pFace;
                                }
                            }
                        }
                    }
                }
                else if (obj is GeometryInstance)
                {
                    GeometryInstance pInstance = obj as GeometryInstance;
                    if (pInstance != null)
                    {
                        GeometryElement pGeometryElement = pInstance.GetSymbolGeometry();
                        if (pGeometryElement != null)
                        {
                            foreach (GeometryObject obj2 in pGeometryElement)
                            {
                                if (obj2 is Solid)
                                {
                                    Solid pSolid = obj2 as Solid;
                                    if (null != pSolid)
                                    {
                                        foreach (Face pFace in pSolid.Faces)
                                        {
                                            PlanarFace pPlanarFace = pFace as PlanarFace;
                                            if ((pPlanarFace != null) && pPlanarFace.FaceNormal.IsAlmostEqualTo(top))
                                            {
                                                if ((newTopFace == null) || (pPlanarFace.Origin.Z > newTopFace.Origin.Z))
                                                {
                                                    newTopFace = pPlanarFace;
                                                    pTopFace = pFace;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return flag;
        }

    }
}
