/*
 * Builds the drawing set for a precast parapet-wall family instance: a shaded 3D view, a 3D view
 * with its rebar shown, a reinforcement elevation and three cut sections. Each cut or elevation
 * view gets its own section box, built from the instance transform. Every 2D method reads the
 * wall's height, width and thickness first and sets the shared canvas scale to 20. It then creates
 * its view and keeps it in CanvasWin.m_pView while MarkInter places dimension chains and AddATag
 * places rebar tags, then sets m_pView back to null. Bar spacings come from the static spacing
 * strings on TEleSteelParapetWall through TransDensity, with defaults when they can't be read, and
 * the tags come from that class's static bar arrays. Point arguments to MarkInter and AddATag run
 * in the same order as the view origins (across thickness, height, along width), whatever the
 * local variable names suggest.
 */
using System;
using Autodesk.Revit.DB;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //三维示意图
        public void Draw3DPreMember(Autodesk.Revit.DB.Element pEle, string sName = "")
        {
            // Exact type comparison: a subclass of FamilyInstance fails it too, and the method
            // returns without creating a view.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;
            string sViewName = "";

            //创建视图
            sViewName = pFamInst.Symbol.Name + sName;
            View3D pView3D = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            pView3D.Scale = 20;
            pView3D.DetailLevel = ViewDetailLevel.Fine;
            pView3D.DisplayStyle = (Autodesk.Revit.DB.DisplayStyle)DisplayStyle.ShadingWithEdges;
            // VIEW_DESCRIPTION is looked up rather than assumed; when the view lacks it, the
            // description is simply not written.
            Parameter pPar = pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
                pPar.Set("三维示意图");
        }

        //DrawParapetWallSteelWorkDrawForBranch
        public void DrawParapetWallSteelWorkDrawForBranch(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;
            float fHeight = 0, fWigth = 0, fThicknes = 0;
            // A failed size lookup returns before any view or canvas state is touched.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamInst, out fHeight, out fWigth, out fThicknes))
                return;

            string sViewName = "";
            // Sets the shared canvas scale, and tep below is derived from it (20 × 0.001 = 0.02),
            // so every offset written in multiples of tep scales with this value.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewName = "配筋图";

            //创建视图
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pInstTrans = pFamInst.GetTransform();
            Transform pTrans = Transform.Identity;
            // Box X follows instance X, box Y follows instance Z and box Z follows negative
            // instance Y. X × Z = −Y, so the frame stays right-handed.
            pTrans.BasisX = new XYZ(pInstTrans.BasisX.X, pInstTrans.BasisX.Y, pInstTrans.BasisX.Z);
            pTrans.BasisY = new XYZ(pInstTrans.BasisZ.X, pInstTrans.BasisZ.Y, pInstTrans.BasisZ.Z);
            pTrans.BasisZ = new XYZ(-pInstTrans.BasisY.X, -pInstTrans.BasisY.Y, -pInstTrans.BasisY.Z);
            // The origin is the family-space point (0, 0.100, half width), converted by
            // UserToDevice and then mapped into the model by the instance transform.
            float x = 0;
            float y = 0.100F;
            float z = 0.5F * fWigth;
            double x1 = 0, y1 = 0, z1 = 0;
            UserToDevice(x, y, ref x1, ref y1);
            UserToDevice(z, ref z1);
            XYZ pOri = new XYZ(x1, y1, z1);
            if (pInstTrans != null)
                pOri = pInstTrans.OfPoint(pOri);
            pTrans.Origin = pOri;
            pBox.Transform = pTrans;
            float tep = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001f;
            // Half extents before conversion: half thickness plus 10 tep across, 0.101 of depth
            // (written to z1 because box Z runs along the instance's height axis), and half width
            // plus 0.140 plus 5 tep along the wall. Around the mid-width origin, the last span
            // reaches width + 0.140 + 5 tep, just past the final dimension point at width + 0.140.
            UserToDevice(fThicknes * 0.5F + 10 * tep, 0.101F, ref x1, ref z1);
            UserToDevice(0.5F * fWigth + 0.140F + 5 * tep, ref y1);
            pBox.Min = new XYZ(-x1, -y1, -z1);
            pBox.Max = new XYZ(x1, y1, z1);
            View pView3D = TGsGlobal.States.GraphGroup.FormPartElevationView("非保温式预制女儿墙墙身-无拐角剖面图", sViewName, pBox, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView3D;
            pView3D.DisplayStyle = (Autodesk.Revit.DB.DisplayStyle)DisplayStyle.FlatColors;
            Parameter pPar3 = pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar3 != null)
                pPar3.Set("配筋图");

            short nFontSize = 2;
            TCell pSizeOld = null;
            TCell pSizeNew = null;
            short nIntervalH = 200;             //竖向钢筋间距
            // The vertical spacing is replaced only when TransDensity succeeds and its first cell
            // is a STEEL cell. The interval is read from the shared Density state right after
            // SizeToStates, so those two steps must stay in this order.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, out pSizeOld, out pSizeNew, out nFontSize))
            {
                if (pSizeOld != null && pSizeOld.GetCellType() == TCell.CELL_CONTENT_TYPE.STEEL)
                {
                    pSizeOld.SizeToStates();
                    var iD = TGsGlobal.WStates.Parameter.Density.diameter;
                    nIntervalH = TGsGlobal.WStates.Parameter.Density.interval;
                    var iT = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            short nIntervalV = 150;             //横向钢筋间距
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sHornSteel, out pSizeOld, out pSizeNew, out nFontSize))
            {
                if (pSizeOld != null && pSizeOld.GetCellType() == TCell.CELL_CONTENT_TYPE.STEEL)
                {
                    pSizeOld.SizeToStates();
                    var iD = TGsGlobal.WStates.Parameter.Density.diameter;
                    nIntervalV = TGsGlobal.WStates.Parameter.Density.interval;
                    var iT = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Usable length is the width less 0.035 at each end. nNumCut counts whole spacings in
            // it.
            float fY = fWigth - 0.07F;
            // The −0.001 stops an exact multiple from counting one extra spacing. Width 1.000 at
            // 150: 0.93 / 0.15 = 6.2, then 6.199, giving 6. But fY = 0.75 gives 5.0 − 0.001, which
            // truncates to 4.
            int nNumCut = (int)(fY / (nIntervalV * 0.001F) - 0.001F);
            if (nNumCut < 1)
                nNumCut = 1;
            float[] centerL = new float[nNumCut + 1];
            // centerL[0] is half of what remains after nNumCut − 1 full spacings: 0.5 × (0.93 −
            // 0.15 × 5) = 0.09. Truncation leaves fY / spacing above nNumCut + 0.001, so this
            // normally exceeds half a spacing.
            centerL[0] = 0.5F * (fY - nIntervalV * 0.001F * (nNumCut - 1));
            // Reached when fY is no more than one spacing and nNumCut was raised to 1. centerL[0]
            // then becomes all of fY and nNumCut drops to 0, so the loop does not run and
            // centerL[1] stays 0.
            if (centerL[0] <= 0.5F * nIntervalV * 0.001F)
            {
                centerL[0] *= 2;
                nNumCut--;
                for (int i = 1; i < nNumCut + 2 - 1; i++)
                    centerL[i] = nIntervalV * 0.001F;
            }
            else
            {
                // Otherwise the remainder is split equally between the first two entries and the
                // rest hold full spacings. In the example that gives 0.09, 0.09, then five times
                // 0.15.
                centerL[1] = centerL[0];
                for (int i = 2; i < nNumCut + 2 - 1; i++)
                    centerL[i] = nIntervalV * 0.001F;
            }
            // When the first split point, 0.035 + centerL[0], lies within 0.020 of 0.170, it is
            // moved 0.005 further from 0.170. The same 0.005 is taken from or given to centerL[1],
            // so their sum and every later chain point stay put. For example, 0.140 becomes 0.145
            // with 0.135, and 0.125 becomes 0.120 with 0.130.
            if (nNumCut > 1 && Math.Abs(0.135F - centerL[0]) < 0.020)
            {
                 if (0.035 + centerL[0] > 0.17F)
                 {
                     centerL[0] += 0.005F;
                     centerL[1] -= 0.005F;
                 }
                 else
                 {
                     centerL[0] -= 0.005F;
                     centerL[1] += 0.005F;
                 }
            }
            
            // The width chain sits one tep outside the thickness face at height 0.100, and each
            // call also passes a copy of both points 6 tep further out. With the example its
            // points are 0, 0.050, 0.125, 0.215 and then the spacings.
            float yy1 = 0.5F * fThicknes + tep;
            float zz1 = 0.100F;
            float yy2 = yy1;
            float zz2 = zz1;
            float xx1 = 0;
            float xx2 = xx1 + 0.050F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
            xx1 = xx2;
            xx2 = 0.035F + centerL[0];
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
            xx1 = xx2;
            xx2 = xx2 + centerL[1];
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
            // One to three spacings are dimensioned one by one. Four or more are collapsed into
            // one segment labelled interval × count, for example "150x5" spanning 0.75.
            if (nNumCut - 1 > 0)
            {
                if (nNumCut - 1 < 4)
                {
                    for (int i = 0; i < nNumCut - 1; i++)
                    {
                        xx1 = xx2;
                        xx2 = xx2 + nIntervalV * 0.001F;
                        MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                       , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
                    }
                }
                else
                {
                    xx1 = xx2;
                    xx2 = xx2 + 0.001F * nIntervalV * (nNumCut - 1);
                    string sValue = nIntervalV.ToString() + "x" + (nNumCut - 1).ToString();
                    MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2, sValue);
                }
            }
            // Closing segments end at width − 0.035, at the width itself and at 0.140 beyond it.
            xx1 = xx2;
            xx2 = fWigth - 0.035F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
            xx1 = xx2;
            xx2 = fWigth;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
            xx1 = xx2;
            xx2 = fWigth + 0.140F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);

            // The thickness chain sits one tep before the start of the width, with its copy 6 tep
            // further back along the width axis.
            zz1 = 0.100F;
            xx1 = -tep;
            zz2 = zz1;
            xx2 = xx1;
            // Same truncation as nNumCut, applied to the thickness less 0.58 and 0.050. Thickness
            // 1.000 at 200 gives 0.37 / 0.2 = 1.85, then 1.849, giving 1.
            int nNumHence = (int)((fThicknes - 0.58F - 0.050F) / (nIntervalH * 0.001F) - 0.001F);
            if (nNumHence < 1)
                nNumHence = 1;
            // The chain starts 0.29 in from one face and first steps 0.025. The bar points after
            // it are centred on the wall axis.
            yy1 = -0.5F * fThicknes + 0.29F;
            yy2 = -0.5F * fThicknes + 0.29F + 0.025F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
            // Each point is −0.5(n−1)s + i·s. For n = 1 that is the single point 0, so the whole
            // example chain is −0.210, −0.185, 0, 0.185, 0.210. Both branches finish at
            // +0.5(n−1)s, which is why the closing segments below are shared.
            if (nNumHence < 4)
            {
                for (int i = 0; i < nNumHence; i++)
                {
                    yy1 = yy2;
                    yy2 = -0.5F * (nNumHence - 1) * nIntervalH * 0.001F + i * nIntervalH * 0.001F;
                    MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
                }
            }
            else
            {
                // With four or more bars, it steps to the first bar, then uses one labelled
                // segment across all n − 1 spacings, for example "200x3".
                yy1 = yy2;
                yy2 = -0.5F * (nNumHence - 1) * nIntervalH * 0.001F;
                MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                               , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
                yy1 = yy2;
                yy2 = 0.5F * (nNumHence - 1) * nIntervalH * 0.001F;
                string sValue = nIntervalH.ToString() + "x" + (nNumHence - 1).ToString();
                MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                               , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep, sValue);
            }
            yy1 = yy2;
            yy2 = 0.5F * fThicknes - 0.29F - 0.025F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
            yy1 = yy2;
            yy2 = 0.5F * fThicknes - 0.29F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);

            // A half-thickness dimension, from the face to the axis, placed 0.140 past the width
            // with its copy 6 tep further out.
            zz1 = 0.100F;
            xx1 = fWigth + 0.140F;
            zz2 = zz1;
            xx2 = xx1;
            yy1 = 0.5F * fThicknes;
            yy2 = 0;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1, zz1, xx1 + 6 * tep, yy2, zz2, xx2 + 6 * tep);

            // Tags are placed only for non-null entries of the static arrays. The thickness
            // position uses integer division nNumHence / 2: for n = 4 and s = 0.2, 0.3 − 0.4 + 0.3
            // = 0.2, but for n = 5 it is 0.4 − 0.4 + 0.3 = 0.3.
            if (TEleSteelParapetWall.m_pHornSteels[0] != null)
            {
                float xxx0 = 0.5f * (nNumHence - 1) * nIntervalH * 0.001f - nNumHence / 2 * nIntervalH * 0.001f + 1.5F * nIntervalH * 0.001f;
                float zzz0 = 0.100F;
                float yyy0 = fWigth + 4 * tep;
                AddATag(pInstTrans, pView3D, TEleSteelParapetWall.m_pHornSteels[0], xxx0, zzz0, yyy0, 810);
            }
            if (TEleSteelParapetWall.m_pVertSteels[0] != null)
            {
                // This tag sits outside the thickness face. Along the width it uses nNumCut after
                // any decrement made above.
                float xxx0 = -0.5F * fThicknes - 4 * tep;
                float zzz0 = 0.100F;
                float yyy0 = 0.5F * fWigth - 0.5F * (nNumCut - 1) * nIntervalV * 0.001F + 0.5F * nIntervalV * 0.001F;
                AddATag(pInstTrans, pView3D, TEleSteelParapetWall.m_pVertSteels[0], xxx0, zzz0, yyy0, 810);
            }
            if (TEleSteelParapetWall.m_pVertSteels[1] != null)
            {
                float xxx0 = -4 * tep;
                float zzz0 = 0.100F;
                float yyy0 = fWigth + 0.070F;
                AddATag(pInstTrans, pView3D, TEleSteelParapetWall.m_pVertSteels[1], xxx0, zzz0, yyy0, 810);
            }

            // Clears the shared view reference once every mark and tag has been placed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        //DrawParapetWall11ViewForBranch
        public void DrawParapetWall11ViewForBranch(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;
            float fHeight = 0, fWigth = 0, fThicknes = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamInst, out fHeight, out fWigth, out fThicknes))
                return;


            string sViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewName = "1";


            //创建视图
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pInstTrans = pFamInst.GetTransform();
            Transform pTrans = Transform.Identity;
            // Box X is opposite to instance X, box Y is instance Y and box Z is opposite to
            // instance Z. (−X) × Y = −Z, so the frame is right-handed and the cut looks along the
            // width.
            pTrans.BasisX = new XYZ(-pInstTrans.BasisX.X, -pInstTrans.BasisX.Y, -pInstTrans.BasisX.Z);
            pTrans.BasisZ = new XYZ(-pInstTrans.BasisZ.X, -pInstTrans.BasisZ.Y, -pInstTrans.BasisZ.Z);
            pTrans.BasisY = new XYZ(pInstTrans.BasisY.X, pInstTrans.BasisY.Y, pInstTrans.BasisY.Z);

            // Only the width coordinate is set, so the cut plane lies 0.050 short of the far end
            // at thickness 0 and height 0.
            float x = fWigth - 0.050f;
            double x1 = 0, y1 = 0, z1 = 0;
            UserToDevice(x, ref z1);
            XYZ pOri = new XYZ(x1, y1, z1);
            if (pInstTrans != null)
                pOri = pInstTrans.OfPoint(pOri);
            pTrans.Origin = pOri;
            pBox.Transform = pTrans;
            float tep = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001f;
            // Half extents before conversion: half thickness plus 8 tep, 0.100 plus 6 tep of
            // height, and 0.030 of depth on each side of the cut plane.
            UserToDevice(0.5F * fThicknes + 8 * tep, 0.100F + 6 * tep, ref x1, ref y1);
            UserToDevice(0.030F, ref z1);
            pBox.Min = new XYZ(-x1, -y1, -z1);
            pBox.Max = new XYZ(x1, y1, z1);
            View pView3D = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-无拐角剖面图", sViewName, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView3D;
            pView3D.DisplayStyle = (Autodesk.Revit.DB.DisplayStyle)DisplayStyle.FlatColors;
            Parameter pPar3 = pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar3 != null)
                pPar3.Set("1-1");

            // Runs after the view exists because the visibility change targets that view.
            SetSteelShowInView(pEle, pView3D, false);       //隐藏水平钢筋

            // The overall height chain is stepped 4 tep further out than the chain below it.
            float yy1 = 0.5F * fThicknes + tep + 4 * tep;
            float zz1 = -0.5F * fHeight;
            float xx1 = fWigth - 0.050F;
            float yy2 = yy1;
            float zz2 = 0.5F * fHeight;
            float xx2 = xx1;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);

            // The inner height chain, one tep outside the face, breaks at −0.060, −0.035, 0.070
            // and 0.100.
            yy1 = 0.5F * fThicknes + tep;
            xx1 = fWigth - 0.050F;
            yy2 = yy1;
            xx2 = xx1;
            zz1 = -0.060F;
            zz2 = -0.035F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
            zz1 = zz2;
            zz2 = 0.070F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);
            zz1 = zz2;
            zz2 = 0.100F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1 + 6 * tep, zz1, xx1, yy2 + 6 * tep, zz2, xx2);

            // The thickness chain sits one tep above height 0.100, split at the axis into two
            // halves, with copies 6 tep higher.
            zz1 = 0.100F + tep;
            xx1 = fWigth - 0.050F;
            zz2 = zz1;
            xx2 = xx1;
            yy1 = -0.5F * fThicknes;
            yy2 = 0;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1, zz1 + 6 * tep, xx1, yy2, zz2 + 6 * tep, xx2);
            yy1 = 0F;
            yy2 = 0.5F * fThicknes;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                    , yy1, zz1 + 6 * tep, xx1, yy2, zz2 + 6 * tep, xx2);
            short nFontSize = 2;
            TCell pSizeOld = null;
            TCell pSizeNew = null;
            short nIntervalH = 200;             //竖向钢筋间距
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, out pSizeOld, out pSizeNew, out nFontSize))
            {
                if (pSizeOld != null && pSizeOld.GetCellType() == TCell.CELL_CONTENT_TYPE.STEEL)
                {
                    pSizeOld.SizeToStates();
                    var iD = TGsGlobal.WStates.Parameter.Density.diameter;
                    nIntervalH = TGsGlobal.WStates.Parameter.Density.interval;
                    var iT = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Same bar count formula as in the reinforcement drawing, so both views count the same
            // bars for a given thickness and spacing.
            int nNumHence = (int)((fThicknes - 0.58F - 0.050F) / (nIntervalH * 0.001F) - 0.001F);
            if (nNumHence < 1)
                nNumHence = 1;
            if (TEleSteelParapetWall.m_pHornSteels[1] != null)
            {
                // The thickness position goes first even though it is named zzz0, and it is half a
                // spacing past the first centred bar. For n = 1 and s = 0.2 that is 0.1.
                float zzz0 = -0.5F * (nNumHence - 1) * nIntervalH * 0.001F + 0.5F * nIntervalH * 0.001F;
                float yyy0 = -0.060F - 4 * tep;
                float xxx0 = fWigth - 0.050F;
                AddATag(pInstTrans, pView3D, TEleSteelParapetWall.m_pHornSteels[1], zzz0, yyy0, xxx0, 810);
            }
            if (TEleSteelParapetWall.m_pPullSteels[0] != null)            //插筋
            {
                // −0.5 × thickness + 0.315 is the same first-bar point the reinforcement drawing
                // dimensions, 0.29 + 0.025 in from the face.
                float zzz0 = -0.5F * fThicknes + 0.29F + 0.025F;
                float yyy0 = -0.060F - 4 * tep;
                float xxx0 = fWigth - 0.050F;
                AddATag(pInstTrans, pView3D, TEleSteelParapetWall.m_pPullSteels[0], zzz0, yyy0, xxx0, 810);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        //DrawParapetWall22SectForBranch
        public void DrawParapetWall22SectForBranch(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;
            float fHeight = 0, fWigth = 0, fThicknes = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamInst, out fHeight, out fWigth, out fThicknes))
                return;

            string sViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // The spacing is read before the view is built because the section box depth below
            // depends on it.
            short nIntervalH = 200;             //竖向钢筋间距
            short nFontSize = 2;
            TCell pSizeOld = null;
            TCell pSizeNew = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel, out pSizeOld, out pSizeNew, out nFontSize))
            {
                if (pSizeOld != null && pSizeOld.GetCellType() == TCell.CELL_CONTENT_TYPE.STEEL)
                {
                    pSizeOld.SizeToStates();
                    var iD = TGsGlobal.WStates.Parameter.Density.diameter;
                    nIntervalH = TGsGlobal.WStates.Parameter.Density.interval;
                    var iT = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            sViewName = "2";

            //创建视图
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pInstTrans = pFamInst.GetTransform();
            Transform pTrans = Transform.Identity;
            // Box Z is opposite to instance X, so the cut looks across the thickness. Box Y runs
            // along instance Z (the width) and box X is opposite to instance Y. (−Y) × Z = −X
            // keeps the frame right-handed.
            pTrans.BasisZ = new XYZ(-pInstTrans.BasisX.X, -pInstTrans.BasisX.Y, -pInstTrans.BasisX.Z);
            pTrans.BasisY = new XYZ(pInstTrans.BasisZ.X, pInstTrans.BasisZ.Y, pInstTrans.BasisZ.Z);
            pTrans.BasisX = new XYZ(-pInstTrans.BasisY.X, -pInstTrans.BasisY.Y, -pInstTrans.BasisY.Z);
            float x = 0;
            float y = 0;
            float z = 0.5F * fWigth;
            double x1 = 0, y1 = 0, z1 = 0;
            UserToDevice(x, y, ref x1, ref y1);
            UserToDevice(z, ref z1);
            XYZ pOri = new XYZ(x1, y1, z1);
            if (pInstTrans != null)
                pOri = pInstTrans.OfPoint(pOri);
            pTrans.Origin = pOri;
            pBox.Transform = pTrans;
            float tep = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001f;
            // z1 is written before x1: the depth is one spacing plus 0.010 on each side (0.210 at
            // the default 200), and the height half is 0.5 × height + 10 tep. The width half is
            // 0.5 × width + 0.140 + 8 tep, which covers the chain placed at width + 0.140.
            UserToDevice(nIntervalH * 0.001f + 0.010F, 0.5F * fHeight + 10 * tep, ref z1, ref x1);
            UserToDevice(0.5F * fWigth + 0.140F + 8 * tep, ref y1);
            pBox.Min = new XYZ(-x1, -y1, -z1);
            pBox.Max = new XYZ(x1, y1, z1);
            View pView3D = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-无拐角剖面图", sViewName, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView3D;
            Parameter pPar3 = pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar3 != null)
                pPar3.Set("2-2");


            // yy1 takes x, so both chains lie on the cut plane. This first chain sits one tep
            // before the start of the width, with copies 6 tep further back.
            float yy1 = x;
            float zz1 = -0.060F;
            float xx1 = -tep;
            float yy2 = yy1;
            float zz2 = -0.035F;
            float xx2 = xx1;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                  , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
            zz1 = zz2;
            zz2 = 0.070F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                  , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
            zz1 = zz2;
            zz2 = 0.100F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                  , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);


            // The second chain, at width + 0.140, breaks at −0.060, 0.020 and 0.100, with copies 6
            // tep further out.
            yy1 = x;
            xx1 = fWigth + 0.140F;
            yy2 = yy1;
            xx2 = xx1;

            zz1 = -0.060F;
            zz2 = 0 + 0.020F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1, zz1, xx1 + 6 * tep, yy2, zz2, xx2 + 6 * tep);
            zz1 = zz2;
            zz2 = 0.100F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                   , yy1, zz1, xx1 + 6 * tep, yy2, zz2, xx2 + 6 * tep);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        //3-3
        public void DrawParapetWall33SectForBranch(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;
            float fHeight = 0, fWigth = 0, fThicknes = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFamInst, out fHeight, out fWigth, out fThicknes))
                return;

            string sViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewName = "3";


            //创建视图
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pInstTrans = pFamInst.GetTransform();
            Transform pTrans = Transform.Identity;
            pTrans.BasisZ = new XYZ(-pInstTrans.BasisX.X, -pInstTrans.BasisX.Y, -pInstTrans.BasisX.Z);
            pTrans.BasisY = new XYZ(pInstTrans.BasisZ.X, pInstTrans.BasisZ.Y, pInstTrans.BasisZ.Z);
            pTrans.BasisX = new XYZ(-pInstTrans.BasisY.X, -pInstTrans.BasisY.Y, -pInstTrans.BasisY.Z);
            // The cut plane lies 0.170 (0.025 + 0.145) in from the negative thickness face,
            // centred at height −0.030 and mid-width.
            float x = -0.5F * fThicknes + 0.025F + 0.145F;
            float y = -0.030F;
            float z = 0.5F * fWigth;
            double x1 = 0, y1 = 0, z1 = 0;
            UserToDevice(x, y, ref x1, ref y1);
            UserToDevice(z, ref z1);
            XYZ pOri = new XYZ(x1, y1, z1);
            if (pInstTrans != null)
                pOri = pInstTrans.OfPoint(pOri);
            pTrans.Origin = pOri;
            pBox.Transform = pTrans;
            float tep = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 0.001f;
            // Depth is 0.010 on each side. A height half of 0.080 around −0.030 spans −0.110 to
            // 0.050, enough for the −0.060 to 0.000 chain placed below.
            UserToDevice(0.010F, 0.080F, ref z1, ref x1);
            UserToDevice(0.5F * fWigth + 0.140F + 8 * tep, ref y1);
            pBox.Min = new XYZ(-x1, -y1, -z1);
            pBox.Max = new XYZ(x1, y1, z1);
            View pView3D = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙墙身-无拐角剖面图", sViewName, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView3D;
            Parameter pPar3 = pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar3 != null)
                pPar3.Set("3-3");

            // A short height chain on the cut plane, one tep before the start of the width:
            // −0.060, −0.035, 0.000.
            float yy1 = x;
            float zz1 = -0.060F;
            float xx1 = -tep;
            float yy2 = yy1;
            float zz2 = -0.035F;
            float xx2 = xx1;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                  , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
            zz1 = zz2;
            zz2 = 0.000F;
            MarkInter(pInstTrans, pFamInst, yy1, zz1, xx1, yy2, zz2, xx2
                                  , yy1, zz1, xx1 - 6 * tep, yy2, zz2, xx2 - 6 * tep);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        //三维示意图-配筋
        public void Draw3DPreMemberSteel(Autodesk.Revit.DB.Element pEle, string sName = "")
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;
            string sViewName = "";

            //创建视图
            sViewName = pFamInst.Symbol.Name + sName;
            View3D pView3D = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            pView3D.Scale = 20;
            pView3D.DetailLevel = ViewDetailLevel.Fine;
            pView3D.DisplayStyle = (Autodesk.Revit.DB.DisplayStyle)DisplayStyle.FlatColors;
            // Both flags are passed as true on the newly created view, before its description is
            // written.
            SetSteelShowIn3DView(pEle, pView3D, true, true);                //设置钢筋图元当前视图可见
            Parameter pPar = pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPar != null)
                pPar.Set("三维配筋示意图");
        }
    }
}
