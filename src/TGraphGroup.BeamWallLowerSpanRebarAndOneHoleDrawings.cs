/*
 * Builds the reinforcement and the shop drawings for a precast beam wall family instance that has
 * one opening, as part of the partial TGraphGroup class. SteelWindowDownSpanForBeamWall places
 * vertical and horizontal bars in a box below a window opening and stores selected bars in
 * TEleSteelBeamWall.m_pDownSpanSteels. PreBeamWallWorkDrawForOneHole runs the drawing sequence. It
 * checks the instance orientation, sets text and dimension styles and a 1:20 proportion on the
 * shared WStates canvas, and creates a 3D view. It then calls the view drawers in a fixed order,
 * numbers the optional section views, and hands those numbers to the final processing-drawing
 * step. DrawBeamWallTemplateForOneHole, one of those drawers, builds the main elevation around the
 * instance and lays out its dimension chains and lifting-embed tags.
 */
using System;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using System.Collections.Generic;
using System.Windows.Controls;
using Autodesk.Revit.DB.Architecture;
using GsNetControlLibrary;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.ExtensibleStorage;
using System.Data.SQLite;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Works in the instance's local box fX1..fX2 along the wall, fY1..fY2 in height and
        /// fZ1..fZ2 through the thickness. Every coordinate goes through UserToDevice, and the
        /// instance transform is passed to each create call. sPost is appended only to the
        /// horizontal bar marks, and bLeftFlag selects which half of m_pDownSpanSteels is written.
        /// </summary>
        public void SteelWindowDownSpanForBeamWall(Element pEle,float fZ1,float fZ2,float fX1,float fX2,float fY1,float fY2,float fWallB,string sPost = "",bool bLeftFlag = true)
        {
            Autodesk.Revit.DB.FamilyInstance pFi = (Autodesk.Revit.DB.FamilyInstance)pEle;
            // Any extent under 0.01 returns before a bar is created, so a degenerate box leaves
            // m_pDownSpanSteels as it was.
            if(fZ2 - fZ1 < 0.01f)
            {
                return;
            }
            if(fX2 - fX1 < 0.01f)
            {
                return;
            }
            if(fY2 - fY1 < 0.01f)
            {
                return;
            }
            // fZ is the midpoint along X, not a thickness value; the inner vertical bars are
            // spread symmetrically about it.
            float fZ = 0.5f* (fX1 + fX2);
            double fP1X=0;
            double fP1Y=0;
            double fP1Z=0;
            double fP2X = 0;
            double fP2Y = 0;
            float fX;
            Autodesk.Revit.DB.Structure.Rebar pReBar;
            int i,j;
            int nNum;
            Autodesk.Revit.DB.Transform transform = pFi.GetTransform();
            Autodesk.Revit.DB.Structure.RebarShape pRShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document,"01");
            short nD = 0;
            // The code multiplies nD and nS by 0.001 wherever it uses them, so nD = 100 gives 0.1
            // between vertical bars and nS = 200 gives 0.2 between horizontal rows.
            nD = 100;
            sbyte nSteelType = 8;
            sbyte nSteelTypeId = 3;
            // Diameters from GetSteelDiam are also multiplied by 0.001 where used: fStand sizes
            // the vertical bars and fStand1 the horizontal ones.
            float fStand = GetSteelDiam(nSteelType, nSteelTypeId);
            short nS = 0;
            nS = 200;
            sbyte nSteelType1 = 6;
            sbyte nSteelTypeId1 = 3;
            float fStand1 = GetSteelDiam(nSteelType1, nSteelTypeId1);
            //窗洞宽
            nNum = (int)((fX2 - fX1 - 0.1f) / (0.001f * nD) - 0.001f);
            List<XYZ> pPts = new List<XYZ>();
            RebarBarType pVertBarType = GetRebarBarType(nSteelTypeId, nSteelType);
            // fA and fC are the centre lines of the vertical bars near the fZ2 and fZ1 faces, each
            // 0.015 of cover plus half a bar diameter in from its face.
            float fCover = 0.015f;

            float fA = fZ2 - fCover - 0.5f * fStand * 0.001f;
            float fB = 0;
            float fC = fZ1 + fCover + 0.5f * fStand * 0.001f;
            float fD = 0;

            //vertical rebars of bottom span
            fB = fY1 + 0.025f;
            // Vertical bars run from fB, which is 0.025 above fY1, up to fD, which is 0.05 below
            // fY2.
            fD = fY2 - 0.05f;
            // nNum is int((width - 0.1) / 0.1 - 0.001). For a width of 0.8 that is int(6.999) = 6
            // inner pairs; the -0.001 keeps an exact multiple from adding one more. The two edge
            // pairs below are built whatever nNum is, even when it is zero or less.
            for (j = 0; j < nNum; j++)
            {
                // With nNum = 6 the offsets from fZ are -0.25, -0.15, ..., +0.25, so the group is
                // centred on the opening.
                fX = fZ - 0.5f * (nNum - 1) * 0.001f * nD + 0.001f * nD * j;
                
                this.UserToDevice(fX, fB, ref fP1X, ref fP1Y);
                // Bar 4a is a polyline. It has an optional leg at depth fZ1 + 0.035 at the bottom,
                // a run along the fA face from fB to fD, and a closing leg back toward fZ1. The
                // first leg is added only when fA lies at least 0.03 beyond fZ1 + 0.035; otherwise
                // the polyline starts on fA and has three points.
                if (fA - (fZ1 + 0.035f) >= 0.03f)
                {                    
                    this.UserToDevice(fZ1 + 0.035f, ref fP1Z);
                    pPts.Add(new XYZ(fP1X, fP1Y, fP1Z));
                }
                this.UserToDevice(fA, ref fP1Z);
                pPts.Add(new XYZ(fP1X, fP1Y, fP1Z));
                this.UserToDevice(fX, fD, ref fP2X, ref fP2Y);
                pPts.Add(new XYZ(fP2X, fP2Y, fP1Z));
                // The closing leg reaches fZ1 + 0.035 only when the gap exceeds 0.04; otherwise it
                // stops 0.04 inside fA. A gap between 0.03 and 0.04 therefore gives legs of
                // different depths.
                if (fA - (fZ1 + 0.035f) > 0.04f)
                {
                    this.UserToDevice(fZ1 + 0.035f, ref fP1Z);
                }
                else
                {
                    this.UserToDevice(fA - 0.04f, ref fP1Z);
                }

                pPts.Add(new XYZ(fP2X, fP2Y, fP1Z));
                // pPts is reused for every polyline in this method, so it is cleared right after
                // each 4a bar; otherwise points would pile up across bars.
                pReBar = this.Create_reber_Bylines(transform, pPts, pEle, m_activeUIDocument.Document, pVertBarType, "垂直分布筋", "4a");
                pPts.Clear();
                // Bar 4b is straight, lies on the fC face, runs from fB to 0.01 below fD, and is
                // laid out with the transform's BasisX.
                pReBar = this.Create_reber_Byline(transform, fX, fB, fC, fX, fD - 0.01f, fC, pEle, transform.BasisX, m_activeUIDocument.Document, pRShape, pVertBarType, null, null, "垂直分布筋", "4b");
            }
            //左下
            fX = fX1 + 0.05f;
            // The left edge pair sits 0.05 inside fX1 and is built exactly like an inner pair.
            // Both of its bars are kept in m_pDownSpanSteels, so their creation order matters for
            // the slot numbers.
            this.UserToDevice(fX, fB, ref fP1X, ref fP1Y);
            if (fA - (fZ1 + 0.035f) >= 0.03f)
            {               
                this.UserToDevice(fZ1 + 0.035f, ref fP1Z);
                pPts.Add(new XYZ(fP1X, fP1Y, fP1Z));
            }
            this.UserToDevice(fA, ref fP1Z);
            pPts.Add(new XYZ(fP1X, fP1Y, fP1Z));
            this.UserToDevice(fX, fD, ref fP2X, ref fP2Y);
            pPts.Add(new XYZ(fP2X, fP2Y, fP1Z));
            if (fA - (fZ1 + 0.035f) > 0.04f)
            {
                this.UserToDevice(fZ1 + 0.035f, ref fP1Z);
            }
            else
            {
                this.UserToDevice(fA - 0.04f, ref fP1Z);
            }

            pPts.Add(new XYZ(fP2X, fP2Y, fP1Z));

            pReBar = this.Create_reber_Bylines(transform, pPts, pEle, m_activeUIDocument.Document, pVertBarType, "垂直分布筋", "4a");
            pPts.Clear();

            // The slots in m_pDownSpanSteels hold specific bars for later use. They depend on
            // bLeftFlag: 0/1/4/5/3/2 when it is true, and 6/7/10/11/9/8 when it is false.
            if (bLeftFlag)
                TEleSteelBeamWall.m_pDownSpanSteels[0] = pReBar;
            else
                TEleSteelBeamWall.m_pDownSpanSteels[6] = pReBar;

            pReBar = this.Create_reber_Byline(transform, fX, fB, fC, fX, fD - 0.01f, fC, pEle, transform.BasisX, m_activeUIDocument.Document, pRShape, pVertBarType, null, null, "垂直分布筋", "4b");
            if (bLeftFlag)
            {
                TEleSteelBeamWall.m_pDownSpanSteels[1] = pReBar;
            }
            else
            {
                TEleSteelBeamWall.m_pDownSpanSteels[7] = pReBar;
            }
            //右下          
            fX = fX2 - 0.05f;
            // The right edge pair mirrors the left one at 0.05 inside fX2.
            this.UserToDevice(fX, fB, ref fP1X, ref fP1Y);
            if (fA - (fZ1 + 0.035f) >= 0.03f)
            {               
                this.UserToDevice(fZ1 + 0.035f, ref fP1Z);
                pPts.Add(new XYZ(fP1X, fP1Y, fP1Z));
            }
            this.UserToDevice(fA, ref fP1Z);
            pPts.Add(new XYZ(fP1X, fP1Y, fP1Z));
            this.UserToDevice(fX, fD, ref fP2X, ref fP2Y);
            pPts.Add(new XYZ(fP2X, fP2Y, fP1Z));
            if (fA - (fZ1 + 0.035f) > 0.04f)
            {
                this.UserToDevice(fZ1 + 0.035f, ref fP1Z);
            }
            else
            {
                this.UserToDevice(fA - 0.04f, ref fP1Z);
            }

            pPts.Add(new XYZ(fP2X, fP2Y, fP1Z));

            // The last value written to pReBar is the one stored, so the store must stay directly
            // after each create call.
            pReBar = this.Create_reber_Bylines(transform, pPts, pEle, m_activeUIDocument.Document, pVertBarType, "垂直分布筋", "4a");
            pPts.Clear();
            if (bLeftFlag)
            {
                TEleSteelBeamWall.m_pDownSpanSteels[4] = pReBar;
            }
            else
            {
                TEleSteelBeamWall.m_pDownSpanSteels[10] = pReBar;
            }
            pReBar = this.Create_reber_Byline(transform, fX, fB, fC, fX, fD - 0.01f, fC, pEle, transform.BasisX, m_activeUIDocument.Document, pRShape, pVertBarType, null, null, "垂直分布筋", "4b");
            if (bLeftFlag)
            {
                TEleSteelBeamWall.m_pDownSpanSteels[5] = pReBar;
            }
            else
            {
                TEleSteelBeamWall.m_pDownSpanSteels[11] = pReBar;
            }
            //horiontal rebars of bottom span
            int MMPP;
            // fHeight1 is the height left for horizontal rows after removing fWallB and 0.05 at
            // each end. Rows run from fY2 - fWallB - 0.05 down to fY1 + 0.05, which lies exactly
            // fHeight1 lower.
            float fHeight1 = fY2 - fY1 - fWallB - 0.05f - 0.05f;
            
            // MMPP counts the full 0.2 gaps, with the same -0.001 guard as nNum, and is raised to
            // at least 1.
            MMPP = (int)(fHeight1 / (nS * 0.001f) - 0.001f);
            if (MMPP < 1)
            {
                MMPP = 1;
            }
            float[] fS = new float[MMPP + 1];
            // fS holds the downward steps between rows. The leftover beyond MMPP - 1 full gaps is
            // halved into fS[0], and the steps always add up to fHeight1. For fHeight1 = 0.5: MMPP
            // = 2 and fS[0] = 0.15, giving steps 0.15, 0.15, 0.2.
            fS[0] = 0.5f * (fHeight1 - nS * 0.001f * (MMPP - 1));
            // With MMPP from the floor above, fS[0] lands in (0.1, 0.2]. This branch is therefore
            // reached when MMPP was raised to 1 for a short height. For fHeight1 = 0.15: fS[0] =
            // 0.075, which doubles to 0.15, MMPP drops to 0, and a single step of 0.15 follows.
            if(fS[0] <= 0.5f*nS*0.001f)
            {
                fS[0] *= 2;
                MMPP--;
                for (i = 1; i < MMPP-1+2; i++)
                {
                    fS[i] = nS * 0.001f;
                }
            }
            else
            {
                fS[1] = fS[0];
                for (i = 2; i < MMPP-1+2; i++)
                {
                    fS[i] = nS * 0.001f;
                }
            }//End If
            // The horizontal bars sit inside the vertical ones, offset by a full vertical diameter
            // plus half a horizontal diameter.
            fA = fZ2 - fCover - fStand * 0.001f - 0.5f * fStand1 * 0.001f;
            fC = fZ1 + fCover + fStand * 0.001f + 0.5f * fStand1 * 0.001f;
            RebarBarType pBarType = GetRebarBarType(nSteelTypeId1, nSteelType1);
            fD = fY2 - fWallB - 0.05f;
            fX = fX1 + 0.025f;
            float fXEnd = fX2 - 0.025f;
            // The top row is a pair at fD: 4d on the fC side and 4c on the fA side. Both run from
            // fX1 + 0.025 to fX2 - 0.025 along BasisY, and this pair is not stored.
            pReBar = this.Create_reber_Byline(transform, fX, fD, fC, fXEnd, fD, fC, pEle, transform.BasisY, m_activeUIDocument.Document, pRShape, pBarType, null, null, "水平分布筋", "4d"+ sPost);
            pReBar = this.Create_reber_Byline(transform, fX, fD, fA, fXEnd, fD, fA, pEle, transform.BasisY, m_activeUIDocument.Document, pRShape, pBarType, null, null, "水平分布筋", "4c" + sPost);

            // The loop runs MMPP + 1 times using the possibly reduced MMPP, and it reads only
            // fS[0..MMPP], all of which were filled above.
            for (i = 0; i < MMPP - 1 + 2; i++)
            {
                fD = fD - fS[i];
                pReBar = this.Create_reber_Byline(transform, fX, fD, fC, fXEnd, fD, fC, pEle, transform.BasisY, m_activeUIDocument.Document, pRShape, pBarType, null, null, "水平分布筋", "4d" + sPost);
                // Only the first stepped row, the second row overall, is recorded in
                // m_pDownSpanSteels.
                if (i == 0)
                {
                    if (bLeftFlag)
                    {
                        TEleSteelBeamWall.m_pDownSpanSteels[3] = pReBar;
                    }
                    else
                    {
                        TEleSteelBeamWall.m_pDownSpanSteels[9] = pReBar;
                    }
                }
                pReBar = this.Create_reber_Byline(transform, fX, fD, fA, fXEnd, fD, fA, pEle, transform.BasisY, m_activeUIDocument.Document, pRShape, pBarType, null, null, "水平分布筋", "4c" + sPost);
                if (i == 0)
                {
                    if (bLeftFlag)
                    {
                        TEleSteelBeamWall.m_pDownSpanSteels[2] = pReBar;
                    }
                    else
                    {
                        TEleSteelBeamWall.m_pDownSpanSteels[8] = pReBar;
                    }
                }
            }
        }
        /// <summary>
        /// Drives the full drawing set for one instance. Later steps rely on the styles, scale and
        /// views set up earlier, and the indices collected for the optional views are passed to the
        /// last call.
        /// </summary>
        public void PreBeamWallWorkDrawForOneHole(Element pEle)
        {
                       
            // The exact type is compared, so only a plain FamilyInstance passes; a derived type
            // returns here.
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
            {
                return;
            }
            Autodesk.Revit.DB.FamilyInstance pFi = (Autodesk.Revit.DB.FamilyInstance)pEle;
            Autodesk.Revit.DB.Transform transform = pFi.GetTransform();
            // Two orientations are accepted: BasisX.X and BasisY.Y both near 1, or both near -1,
            // which is the same orientation turned 180 degrees. Any other rotation shows the
            // message and stops before any view is created.
            if (Math.Abs(transform.BasisX.X - 1) > 0.001 || Math.Abs(transform.BasisY.Y - 1) > 0.001)
            {
                if( Math.Abs(transform.BasisX.X + 1) > 0.001 || Math.Abs(transform.BasisY.Y + 1) > 0.001)
                {
                     System.Windows.Forms.MessageBox.Show("提示：预制梁墙竖放不旋转才能自动画加工图！");
                     return;
                }
            }
            float fWidth = 0;
            float fThickness = 0;            
            float fH = 0;
            // If the size cannot be read, the method returns without drawing anything.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFi, ref fThickness, ref fWidth, ref fH))
            {
                return;
            }
            float fBeamH1 = 0;
            float fBeamB1 = 0;
            float fBeamH2 = 0;
            float fBeamB2 = 0;
            // These four outputs are the same values that DrawBeamWallTemplateForOneHole reads as
            // fBLeft, fBRight, fH2 and fH1, in that order. fH - fBeamH2 - fBeamH1 is therefore the
            // piece to the right of the opening.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFi, ref fBeamH2, ref fBeamB2, ref fBeamH1, ref fBeamB1);

            float fSize1 = 0.065f;
            float fSize2 = 0.15f;
            float fSize3 = 0.26f;
            float fSize4 = 0.17f;
            // The fSize values are passed by ref with starting values. bSpan is the getter's
            // result and gates both window-span views below.
            bool bSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pFi, ref fSize1, ref fSize2, ref fSize3, ref fSize4);
           

            // The WStates graph group is given the same command data and document, so the canvas
            // helpers below work in the active document.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            float fWidth1 = 0.0025f;//汉字字体
            Autodesk.Revit.DB.TextNoteType txtType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fWidth1);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(Autodesk.Revit.DB.ElementTypeGroup.TextNoteType, txtType.Id);
            // proportion must be set before sName is formed. With fWidth1 = 0.0025 and proportion
            // 20, sName is "GS-50", and fWidth2 is (short)(2.5 + 0.001) = 2.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;//系统设置时比例设为20
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000;

            string sName = String.Format("GS-{0}", (short)(fWidth1 * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            double fWidth2 = (short)(fWidth1 * 1000 + 0.001);

            //GS-10初始样式
            Autodesk.Revit.DB.ElementType dimType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sName, 0.8, 4, 1, 4, 1, "Revit", fWidth2, new Autodesk.Revit.DB.Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = dimType;
            // The style is registered as the default linear dimension type, so dimensions created
            // by the drawers that follow use it.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(Autodesk.Revit.DB.ElementTypeGroup.LinearDimensionType, dimType.Id);

            String strName = "";
            strName = pFi.Symbol.Name + "梁墙三维真实图";

            //创建3D视图
            Autodesk.Revit.DB.View3D get3DView = RENVEVEL.CreateView3D(m_activeUIDocument.Document, strName);//创建三维视图
            // The 3D view uses the same 1:20 scale as the canvas proportion.
            get3DView.Scale = 20;
            get3DView.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
            get3DView.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.Realistic;

            //修改3D钢筋图是钢筋的显示模式
            SetSteelShowIn3DView(pEle, get3DView,true,true);

            //画3D图
            TGsGlobal.States.GraphGroup.DrawBeamWallTemplateForOneHole(pEle);
            //画上视图
            TGsGlobal.States.GraphGroup.DrawBeamWallUpViewForOneHole(pEle);
            //画下视图
            TGsGlobal.States.GraphGroup.DrawBeamWallDownViewForOneHole(pEle);
            //画右视图
            TGsGlobal.States.GraphGroup.DrawBeamWallRightViewForOneHole(pEle);
            //画填充图
            TGsGlobal.States.GraphGroup.DrawBeamWallFillTemplate(pEle);
            // Runs after the fill template and before the embedded-parts schedule.
            TGsGlobal.States.GraphGroup.Draw3DPreBeamWall(pEle);
            //画预埋配件表
            strName = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strName);


            //对钢筋图的加工进行初始化
            TGsGlobal.States.GraphGroup.DrawBeamWallSteelWorkDrawForOneHole(pEle);
            // The two calls above run unconditionally before the optional views are numbered.
            TGsGlobal.States.GraphGroup.DrawBeamWall11ViewForOneHole(pEle);
            int i;
            // iNo1 collects the indices of the section views that were drawn. iNo2 is never
            // written in this method, so all ten of its entries reach
            // FormPreBeamWallJGSteelForOneHole as zero.
            int[] iNo1 = new int[10];
            for (i = 0; i < iNo1.Length; i++)
            {
                iNo1[i] = 0;
            }
            int[] iNo2 = new int[10];
            for (i = 0; i < iNo2.Length; i++)
            {
                iNo2[i] = 0;
            }
            int nj = 0;
            int nLine1, nLine3;
            nLine1 = 0;
            nLine3 = 0;
            // nLine1 numbers the optional views. It starts at 1, so the first optional view gets
            // 2. Each attempt takes the next number and gives it back if its drawer returns false.
            // For example, if the down-span view fails and the left section succeeds, the left
            // section gets 2.
            nLine1 = 1;
            // The down-span view needs the span data, a fSize3 above 0.001, and fBeamB2 larger
            // than fSize1; the template subtracts fSize1 from this same value.
            if (bSpan && fSize3 > 0.001f && fBeamB2 > fSize1)
            {
                nLine1++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallDownWindowSpanViewForOneHole(pEle, nLine1))
                {
                    nLine1--;
                }
                else
                {
                    nLine3 = nLine1;
                }
            }//End If
            // The left section is drawn only when fBeamH2, the piece to the left of the opening,
            // exceeds 0.2.
            if (fBeamH2 > 0.2f)
            {
                nLine1++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallLeftSectViewForOneHole(pEle, nLine1))
                {
                    nLine1--;
                }
                else
                {
                    iNo1[nj] = nLine1;
                    nj++;
                }
            }//End If
            // The right section is drawn only when the left and right pieces differ by more than
            // 0.01. For fH = 3 with fBeamH2 = fBeamH1 = 1, the right piece is 1 and no right
            // section is drawn.
            if (Math.Abs(fBeamH2 - (fH - fBeamH2 - fBeamH1)) > 0.01f)
            {
                nLine1++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallRightSectViewForOneHole(pEle, nLine1))
                {
                    nLine1--;
                }
                else
                {
                    iNo1[nj] = nLine1;
                    nj++;
                }
            }//End If
            // nUpSpanIndex stays 0 when the up-span view is not drawn, and that 0 is what the
            // final call receives.
            int nUpSpanIndex = 0;
            if (bSpan && fSize3 > 0.001f && fBeamB2 > fSize1)
            {
                nLine1++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallUpWindowSpanViewForOneHole(pEle, nLine1))
                {
                    nLine1--;
                }
                else
                {
                    nUpSpanIndex = nLine1;
                }
            }//End If
            int nBeamWallInsertSectIndex = 0;
            // The vertical section is drawn when either side piece is at least 0.1.
            if (fBeamH2 >= 0.1f || (fH - fBeamH2 - fBeamH1) >= 0.1f)
            {
                nLine1++;
                if (!TGsGlobal.States.GraphGroup.DrawBeamWallVertSectForOneHole(pEle, nLine1))
                {
                    nLine1--;
                }
                else
                {
                    nBeamWallInsertSectIndex = nLine1;
                }
            }//End If

            // The 3D steel view comes after the sections and before the steel schedule.
            TGsGlobal.States.GraphGroup.Draw3DPreBeamWallSteel(pEle);

            //画钢筋表
            strName = "预制梁墙钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strName);

            //画加工图视图
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            //画加工图
            TGsGlobal.States.GraphGroup.FormPreBeamWallJGTemplate(pEle);
            // Takes the indices collected above; nLine3 is 0 unless the down-span view was drawn.
            TGsGlobal.States.GraphGroup.FormPreBeamWallJGSteelForOneHole(pEle, nLine3, nUpSpanIndex, nBeamWallInsertSectIndex, iNo1, iNo2);


        }
                
        /// <summary>
        /// Builds the main elevation as a section box around the instance. It draws three vertical
        /// and two or three horizontal dimension chains, plus lifting-embed dimensions and tags
        /// from TEleSteelBeamWall.m_pMJ2s. Every chain relies on fScale = 0.001 × proportion.
        /// </summary>
        public void DrawBeamWallTemplateForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(Autodesk.Revit.DB.FamilyInstance))
            {
                return;
            }
            Autodesk.Revit.DB.FamilyInstance pFi = (Autodesk.Revit.DB.FamilyInstance)pEle;
            float fWidth = 0;
            float fThickness = 0;            
            float fH = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFi, ref fThickness, ref fWidth, ref fH))
            {
                return;
            }
            //获取结构吊装预埋件边距
            float fHangFLeftD = 0.1f;//吊装预埋件左距
            float fHangFDownD = 0.06f;//吊装预埋件下距
            float fHangFRightD = 0.1f;//吊装预埋件右距
            float fFaceSteelLeftD = 0.1f;//表面预埋件左距
            float fFaceSteelDownD = 0.1f;//表面预埋件下距
            float fFaceSteelH = 0.37f;//表面预埋件上部加宽高度
            // These defaults are passed by ref; only fFaceSteelH is used below, in the left and
            // right height chains.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFi, ref fHangFLeftD, ref fHangFDownD, ref fHangFRightD, ref fFaceSteelLeftD, ref fFaceSteelDownD, ref fFaceSteelH);            

            float fBLeft = 0;
            float fBRight = 0;
            float fH2 = 0;
            float fH1 = 0;
            // As the chains below use them, fBLeft is the run from the left end to the opening and
            // fH2 is the opening width along fH. fBRight is the height below the opening and fH1
            // is the opening height.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFi, ref fBLeft, ref fBRight, ref fH2, ref fH1);//获取洞口相关参数


            float fSize1 = 0.065f;
            float fSize2 = 0.15f;
            float fSize3 = 0.26f;
            float fSize4 = 0.17f;
            bool bSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pFi, ref fSize1, ref fSize2, ref fSize3, ref fSize4);
            String strName = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strName = "主视图";
            //主图的左移长度计算                   
            Autodesk.Revit.DB.BoundingBoxXYZ pSectionBox = new Autodesk.Revit.DB.BoundingBoxXYZ();
            Autodesk.Revit.DB.Transform pBoxTransform = pFi.GetTransform();
            Autodesk.Revit.DB.Transform oldTransform = Autodesk.Revit.DB.Transform.Identity;
            // The box's up axis is the instance Z axis. Its other two axes take the instance X and
            // Y axes, with both signs flipped when the instance is mirrored.
            oldTransform.BasisY = new Autodesk.Revit.DB.XYZ(pBoxTransform.BasisZ.X, pBoxTransform.BasisZ.Y, pBoxTransform.BasisZ.Z);
          
            if (!pFi.Mirrored)
            {
                oldTransform.BasisX = new Autodesk.Revit.DB.XYZ(-pBoxTransform.BasisX.X, -pBoxTransform.BasisX.Y, -pBoxTransform.BasisX.Z);
                oldTransform.BasisZ = new Autodesk.Revit.DB.XYZ(pBoxTransform.BasisY.X, pBoxTransform.BasisY.Y, pBoxTransform.BasisY.Z);
            }
            else
            {
                oldTransform.BasisX = new Autodesk.Revit.DB.XYZ(pBoxTransform.BasisX.X, pBoxTransform.BasisX.Y, pBoxTransform.BasisX.Z);
                oldTransform.BasisZ = new Autodesk.Revit.DB.XYZ(-pBoxTransform.BasisY.X, -pBoxTransform.BasisY.Y, -pBoxTransform.BasisY.Z);
            }
            float fLeftX_W = 0;
            float fLeftY_W = 0.5f * (fWidth + TEleSteelBeamWall.m_fBeamH);//横向距离，垂直距离
            double fLeftX_D = 0;
            double fLeftY_D = 0;
            double fLeftZ_D = 0;
            // Only the Z component of the local origin is nonzero: the device value of half of
            // fWidth plus m_fBeamH. OfPoint then moves that point into model space.
            UserToDevice(fLeftY_W, ref fLeftZ_D);
            //videwport的原点
            Autodesk.Revit.DB.XYZ pBoxOrigin = new Autodesk.Revit.DB.XYZ(fLeftX_D, fLeftY_D, fLeftZ_D);
            if (pBoxTransform != null)
            {
                pBoxOrigin = pBoxTransform.OfPoint(pBoxOrigin);
            }

            oldTransform.Origin = pBoxOrigin;
            pSectionBox.Transform = oldTransform;

            // fScale turns paper millimetres into model length at this proportion: 0.02 at 1:20,
            // so an offset of 6 × fScale is 0.12.
            float fScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            float fLeftRightLen = TEleSteelBeamWall.m_fLeftRightLen;
            // The horizontal margin uses the larger of m_fLeftRightLen and m_fBottomStretchLen, so
            // stretching bars stay inside the box.
            if (fLeftRightLen < TEleSteelBeamWall.m_fBottomStretchLen)
            {
                fLeftRightLen = TEleSteelBeamWall.m_fBottomStretchLen;
            }
            // When span data exists, the box depth grows by fSize3 beyond half the thickness.
            if (bSpan)
            {
                UserToDevice(0.5f * fH + fLeftRightLen + 5f * fScale, 0.5f * fThickness + fSize3, ref fLeftX_D, ref fLeftZ_D);
            }
            else
            {
                UserToDevice(0.5f * fH + fLeftRightLen + 5f * fScale, 0.5f * fThickness, ref fLeftX_D, ref fLeftZ_D);
            }
            // The box's half-height adds 8 paper millimetres above and below the wall.
            UserToDevice(0.5f * (fWidth + TEleSteelBeamWall.m_fBeamH) + 8f * fScale, ref fLeftY_D);
            pSectionBox.Min = new Autodesk.Revit.DB.XYZ(-fLeftX_D, -fLeftY_D, -fLeftZ_D);
            pSectionBox.Max = new Autodesk.Revit.DB.XYZ(fLeftX_D, fLeftY_D, fLeftZ_D);


            // FormPartElevationView creates the view from this box. The view is then stored in
            // m_pView for the drawing calls that follow.
            Autodesk.Revit.DB.View pInsView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制梁墙剖面图", strName, pSectionBox, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pInsView;
            //修改视图显示样式
            pInsView.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.HLR;
            Autodesk.Revit.DB.Parameter ptemp = pInsView.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.VIEW_DESCRIPTION);
            if (ptemp != null)
            {
                ptemp.Set("主视图");
            }
            //除语乘梁墙外，都要关闭钢筋显示
            SetSteelShowInView(pEle, pInsView, false);                   
                        
            //以下是画图
            float fWWZ1 = -(0.5f * fH + fScale + fLeftRightLen);//横轴
            float fWWZ2 = fLeftX_W;//视口横坐标
            float fWWY = 0;
            float fWWZZ1 = fWWZ1;
            float fWWZZ2 = fWWZ2;
            float fWWYY = fWWY;
            if (bSpan && fSize1 > 0.001f)
            {
                //底部洞口(上边)
                fWWYY = fBRight - fSize1;
                MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 - 6f * fScale, fWWZ2, fWWY, fWWZZ1 - 6f * fScale, fWWZZ2, fWWYY, null);
            }
            // Each segment starts where the previous one ended. When an optional segment is
            // skipped, the next one simply starts from the last end, so the chain stays
            // continuous.
            fWWY = fWWYY;
            fWWYY = fBRight;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 - 6f * fScale, fWWZ2, fWWY, fWWZZ1 - 6f * fScale, fWWZZ2, fWWYY, null);
            fWWY = fWWYY;
            fWWYY = fBRight + fH1;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 - 6f * fScale, fWWZ2, fWWY, fWWZZ1 - 6f * fScale, fWWZZ2, fWWYY, null);
            if (bSpan && fSize2 > 0.001f)
            {
                //底部洞口（下边）
                fWWY = fWWYY;
                fWWYY = fWWY + fSize2;
                MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 - 6f * fScale, fWWZ2, fWWY, fWWZZ1 - 6f * fScale, fWWZZ2, fWWYY, null);
            }
            fWWY = fWWYY;
            fWWYY = fWidth + fFaceSteelH;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 - 6f * fScale, fWWZ2, fWWY, fWWZZ1 - 6f * fScale, fWWZZ2, fWWYY, null);

            float fTopY = 0.55f;
            fWWZ1 = 0.5f * fH + fScale + fLeftRightLen;
            fWWZ2 = fLeftX_W;
            fWWY = 0;
            fWWZZ1 = fWWZ1;
            fWWZZ2 = fWWZ2;
            fWWYY = fTopY;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 + 6f * fScale, fWWZ2, fWWY, fWWZZ1 + 6f * fScale, fWWZZ2, fWWYY, null);
            float fCCC = 0;
            float fCCCRight = 0;
            float fCCCLeft = 0;
            float fVVV, fVVX, fVVY;
            // A lifting mark is added only when the piece right of the opening exceeds 0.2. Its
            // offset fCCC is half that piece plus 0.05; the next two lines subtract and add fD1
            // and give the same value back. For a 1.0 piece, fCCC = 0.55.
            if (fH - fBLeft - fH2 > 0.2f)
            {
                fCCC = 0.5f * (fH - fBLeft - fH2) + 0.05f;
                //结构吊装
                float fD1 = fH - fBLeft - fH2 - fCCC;
                fCCC = fH - fBLeft - fH2 - fD1;
                fCCCRight = fCCC;
                MarkInter(pBoxTransform, pEle, 0.5f * fH - fCCC, fWWZZ2, fWWYY, 0.5f * fH, fWWZZ2, fWWYY,
                0.5f * fH - fCCC, fWWZZ2, fWWYY - 6 * fScale, 0.5f * fH, fWWZZ2, fWWYY - 6 * fScale, null);
                if (TEleSteelBeamWall.m_pMJ2s[0] != null)
                {
                    fVVV = 0.5f * fH - fCCC + 0.15f;
                    fVVX = fLeftX_W;
                    fVVY = fWWYY + 3f * fScale;

                    // The tag sits 0.15 beyond the marked point and 3 paper millimetres above the
                    // row.
                    AddATag(pBoxTransform, pInsView, TEleSteelBeamWall.m_pMJ2s[0], fVVV, fVVX, fVVY, 800);
                }
            }

            if (fBLeft > 0.2f)
            {
                // The left mark follows the same rule: half of fBLeft plus 0.05, which the two
                // subtractions leave unchanged. For fBLeft = 0.8 it is 0.45 from the left end.
                fCCC = 0.5f * fBLeft + 0.05f;
                //结构吊装
                fCCC = fBLeft - fCCC;
                fCCC = fBLeft - fCCC;
                // fCCCLeft and fCCCRight keep the offsets because fCCC is reused, and the second
                // row below needs both.
                fCCCLeft = fCCC;
                MarkInter(pBoxTransform, pEle, -0.5f * fH, fWWZZ2, fTopY, -0.5f * fH + fCCC, fWWZZ2, fTopY, -0.5f * fH, fWWZZ2,
                    fTopY - 6 * fScale, -0.5f * fH + fCCC, fWWZZ2, fTopY - 6 * fScale, null);
                if (TEleSteelBeamWall.m_pMJ2s[2] != null)
                {
                    fVVV = -0.5f * fH + fCCC - 0.15f;
                    fVVX = fLeftX_W;
                    fVVY = fTopY + 3f * fScale;

                    AddATag(pBoxTransform, pInsView, TEleSteelBeamWall.m_pMJ2s[2], fVVV, fVVX, fVVY, 800);
                }
            }
            fWWY = fWWYY;
            // fWWYY moves to the second lifting row here. The two blocks that follow place slots 1
            // and 3 at this height, under the same guards as slots 0 and 2.
            fWWYY = fWWY + 1.39f - fFaceSteelH;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 + 6f * fScale, fWWZ2, fWWY, fWWZZ1 + 6f * fScale, fWWZZ2, fWWYY, null);
            if (fH - fBLeft - fH2 > 0.2f)
            {
                MarkInter(pBoxTransform, pEle, 0.5f * fH - fCCCRight, fWWZZ2, fWWYY, 0.5f * fH, fWWZZ2,
                    fWWYY, 0.5f * fH - fCCCRight, fWWZZ2, fWWYY - 6 * fScale, 0.5f * fH, fWWZZ2, fWWYY - 6 * fScale, null);
                if (TEleSteelBeamWall.m_pMJ2s[1] != null)
                {
                    fVVV = 0.5f * fH - fCCCRight + 0.15f;
                    fVVX = fLeftX_W;
                    fVVY = fWWYY + 3f * fScale;

                    AddATag(pBoxTransform, pInsView, TEleSteelBeamWall.m_pMJ2s[1], fVVV, fVVX, fVVY, 800);
                }
            }
            if (fBLeft > 0.2f)
            {
                MarkInter(pBoxTransform, pEle, -0.5f * fH, fWWZZ2, fWWYY, -0.5f * fH + fCCCLeft,
                    fWWZZ2, fWWYY, -0.5f * fH, fWWZZ2, fWWYY - 6 * fScale, -0.5f * fH + fCCCLeft, fWWZZ2, fWWYY - 6 * fScale, null);
                if (TEleSteelBeamWall.m_pMJ2s[3] != null)
                {
                    // This works out to the same position as slot 2's tag, -0.5 × fH + fCCCLeft -
                    // 0.15.
                    fVVV = -(0.5f * fH - fCCCLeft + 0.15f);
                    fVVX = fLeftX_W;
                    fVVY = fWWYY + 3f * fScale;

                    AddATag(pBoxTransform, pInsView, TEleSteelBeamWall.m_pMJ2s[3], fVVV, fVVX, fVVY, 800);
                }
            }
            fWWY = fWWYY;
            fWWYY = fWidth;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY, fWWZ1 + 6f * fScale, fWWZ2, fWWY, fWWZZ1 + 6f * fScale, fWWZZ2, fWWYY, null);

            // The bottom chain lies one paper millimetre below the base and runs along fH. Its
            // segments are -0.5 × fH, the opening start minus fSize4, the opening start, the
            // opening end, plus fSize4, and 0.5 × fH. Skipped optional segments leave the chain
            // continuous.
            fWWY = -fScale;
            fWWYY = fWWY;
            fWWZ1 = -0.5f * fH;
            fWWZZ1 = fWWZ1;

            if (bSpan && fSize4 > 0.001f)
            {
                fWWZZ1 = -0.5f * fH + fBLeft - fSize4;
                MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY - 6 * fScale, fWWZZ1, fWWZZ2, fWWYY - 6 * fScale, null);
            }
            fWWZ1 = fWWZZ1;
            fWWZZ1 = -0.5f * fH + fBLeft;

            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY - 6 * fScale, fWWZZ1, fWWZZ2, fWWYY - 6 * fScale, null);
            fWWZ1 = fWWZZ1;
            fWWZZ1 = -0.5f * fH + fBLeft + fH2;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY - 6 * fScale, fWWZZ1, fWWZZ2, fWWYY - 6 * fScale, null);
            if (bSpan && fSize4 > 0.001f)
            {
                fWWZ1 = fWWZZ1;
                fWWZZ1 = fWWZ1 + fSize4;
                MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY - 6 * fScale, fWWZZ1, fWWZZ2, fWWYY - 6 * fScale, null);
            }
            fWWZ1 = fWWZZ1;
            fWWZZ1 = 0.5f * fH;

            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY - 6 * fScale, fWWZZ1, fWWZZ2, fWWYY - 6 * fScale, null);
            // A single overall-length dimension sits 4 paper millimetres below the chain.
            fWWY = fWWY - 4f * fScale;
            fWWYY = fWWY;
            fWWZ1 = -0.5f * fH;
            fWWZZ1 = 0.5f * fH;
            MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY - 6 * fScale, fWWZZ1, fWWZZ2, fWWYY - 6 * fScale, null);
            // With span data, a three-segment chain is drawn just above fBRight + fH1 + fSize2. It
            // uses fSize4 without the 0.001 check applied in the bottom chain.
            if (bSpan)
            {
                fWWY = fBRight + fH1 + fSize2 + fScale;
                fWWYY = fWWY;
                fWWZ1 = -0.5f * fH;
                fWWZZ1 = -0.5f * fH + fBLeft - fSize4;
                MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY + 6 * fScale, fWWZZ1, fWWZZ2, fWWYY + 6 * fScale, null);
                fWWZ1 = fWWZZ1;
                fWWZZ1 = -0.5f * fH + fBLeft + fH2 + fSize4;
                MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY + 6 * fScale, fWWZZ1, fWWZZ2, fWWYY + 6 * fScale, null);
                fWWZ1 = fWWZZ1;
                fWWZZ1 = 0.5f * fH;
                MarkInter(pBoxTransform, pEle, fWWZ1, fWWZ2, fWWY, fWWZZ1, fWWZZ2, fWWYY,
                fWWZ1, fWWZ2, fWWY + 6 * fScale, fWWZZ1, fWWZZ2, fWWYY + 6 * fScale, null);
            }
            // m_pView is cleared so the canvas no longer points at this view once the main
            // elevation is finished.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
