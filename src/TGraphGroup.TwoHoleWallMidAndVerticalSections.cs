/*
 * Builds two Revit section views of a precast wall family instance that has two openings, then
 * dimensions and tags each view. Both methods read the wall, outer-leaf and opening sizes through
 * the shared graph group and reorder the openings so the "left" one ends first. They then place a
 * section box in the instance's own frame, using UserToDevice and the instance transform. The mid
 * section cuts horizontally through the wall strip between the openings, and the vertical section
 * cuts the pier beside one opening. Each method stores the new view in CanvasWin.m_pView before
 * any MarkInter or AddATag call, so those calls draw into it, and clears the field before
 * returning true.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws a horizontal section through the wall between the two openings, dimensions the
        /// wall thickness and the bar layout across the gap, and tags two bars. Returns false when
        /// the element is not exactly a FamilyInstance (the type test rejects subclasses) or when
        /// the wall size lookup fails; the outer-leaf and opening lookups are not checked.
        /// </summary>
        public bool DrawWallMidSectViewForTwoHole(Element pEle, int iSectNo) 
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance FInst = pEle as FamilyInstance;
            float fA, fB, fC;
            fA = fB = fC = 0;
            // Below, fA is used as the extent across the wall (Y) and fB as the extent along it
            // (X); -0.5*fB shifts X from the wall start to the wall centre.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref fA, ref fB, ref fC))
            {
                return false;
            }
            //获取外围板的宽度
            float fWidth, fDepth, fThick, fHeight, fLeft, fRight, fWidthAll;
            fWidth = fDepth = fThick = fHeight = fLeft = fRight = fWidthAll = 0;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle,
                ref fWidth, ref fDepth, ref fThick, ref fHeight, ref fLeft, ref fRight, ref fWidthAll);
            //取得洞口的位置
            float fLeftHoleX, fLeftHoleZ, fLeftHoleWid, fLeftHoleHei;
            fLeftHoleX = fLeftHoleZ = fLeftHoleWid = fLeftHoleHei = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pEle, ref fLeftHoleX, ref fLeftHoleZ, ref fLeftHoleWid, ref fLeftHoleHei);
            float fRightHoleX, fRightHoleZ, fRightHoleWid, fRightHoleHei;
            fRightHoleX = fRightHoleZ = fRightHoleWid = fRightHoleHei = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pEle, ref fRightHoleX, ref fRightHoleZ, ref fRightHoleWid, ref fRightHoleHei);

            // The two opening lookups may come back in either order. Swapping every field when the
            // first opening ends further along X makes "left" the opening whose right edge has the
            // smaller X, which the gap expression fRightHoleX - (fLeftHoleX + fLeftHoleWid) relies
            // on.
            if (fLeftHoleX + fLeftHoleWid > fRightHoleX + fRightHoleWid) 
            {
                float temp = fLeftHoleX;
                fLeftHoleX = fRightHoleX;
                fRightHoleX = temp;
                temp = fLeftHoleZ;
                fLeftHoleZ = fRightHoleZ;
                fRightHoleZ = temp;
                temp = fLeftHoleWid;
                fLeftHoleWid = fRightHoleWid;
                fRightHoleWid = temp;
                temp = fLeftHoleHei;
                fLeftHoleHei = fRightHoleHei;
                fRightHoleHei = temp;
            }
            float fdd = TEleSteelWall.m_fDistToEdge;
            
            TCell pCell = null;
            short nInterval = 200;
            sbyte sDiam = 8;
            float dia = GetSteelDiam(sDiam, 3);
            sbyte sDiam1 = 16;
            // The bar diameter defaults to 16 and is overridden only when TransSteel turns
            // m_sAColSteel into a cell of Steel type; SizeToStates must run first, because the
            // diameter is then read back from the global Parameter.Steel state.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true) != false && pCell != null)
            {
                pCell.SizeToStates();
                if (pCell.GetCellType() == (int)TGsCmd.ConstDefine.Steel)
                {
                    int t = TGsGlobal.WStates.Parameter.Steel.type;
                    sDiam1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }   
            }
            float dia1 = GetSteelDiam(sDiam1, 3);
            short nInterval1 = 200;
            sbyte sDiam5 = 8;
            float dia5 = GetSteelDiam(sDiam5, 3);
            sbyte sDiam6 = 6;
            float dia6 = GetSteelDiam(sDiam6, 3);

            // Lower bound of the height band shared by both openings: the higher of the two sills,
            // lowered by 0.04.
            float fLWVert;
            if (fLeftHoleZ > fRightHoleZ)
            {
                fLWVert = fLeftHoleZ - 0.04f;
            }
            else
            {
                fLWVert = fRightHoleZ - 0.04f;
            }
            float fRWVert;
            // Upper bound of the shared band: the lower of the two opening tops, raised by 0.035.
            if (fLeftHoleZ + fLeftHoleHei > fRightHoleZ + fRightHoleHei)
            {
                fRWVert = fRightHoleZ + fRightHoleHei + 0.035f;
            }
            else
            {
                fRWVert = fLeftHoleZ + fLeftHoleHei + 0.035f;
            }
           //计算这些洞口之间放多少个钢筋
            int i, nCount;
            float fLenWidth;
            fLenWidth = fRWVert - fLWVert;
            // Counts the 200 mm spacings that fit in the band, rounded down with a small tolerance
            // so an exact multiple does not add one, with a minimum of 1. For example, a band of
            // 1.0 gives (int)(5 - 0.001) = 4.
            nCount = (int)(fLenWidth / (nInterval1 * 0.001f) - 0.001f);
            if (nCount < 1)
            {
                nCount = 1;
            }
            float[] fSpaces = new float[nCount + 1];
            // fSpaces holds the gaps walked down from the band top: two equal end gaps that split
            // the leftover after nCount-1 full intervals, then full intervals. For the 1.0 band
            // the leftover is 1.0 - 0.6 = 0.4 and fSpaces[0] = 0.2, which is above half an
            // interval, so the else branch sets fSpaces[1] = 0.2 and fSpaces[2..4] = 0.2.
            fSpaces[0] = 0.5f * (fLenWidth - nInterval1 * 0.001f * (nCount - 1));
            // When the end gap is no more than half an interval, the two end gaps merge into one
            // doubled first gap and one spacing fewer is counted, so every remaining entry is a
            // full interval.
            if (fSpaces[0] <= 0.5f * nInterval1 * 0.001f)
            {
                fSpaces[0] *= 2f;
                nCount--;
                for (i = 1; i < nCount - 1 + 2; i++)
                {
                    fSpaces[i] = nInterval1 * 0.001f;
                }
            }
            else
            {
                fSpaces[1] = fSpaces[0];
                for (i = 2; i < nCount - 1 + 2; i++)
                {
                    fSpaces[i] = nInterval1 * 0.001f;
                }
            }
            float fX, fY, fZ;
            fX = fY = 0;
            fZ = fRWVert;
            // The cut height fZ is the band top minus the first (nCount+1)*2/3 gaps, using integer
            // division. With nCount = 4 that is 3 gaps, so the cut sits 0.6 below the top.
            for (i = 0; i < (nCount - 1 + 2) * 2 / 3; i++)
            {
                fZ -= fSpaces[i];
            }
            string sText;
            sText = "";
            // Setting proportion to 20 makes f1 below equal to 0.02, the unit for every
            // dimension-line offset in this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sText = iSectNo.ToString();
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform t1 = FInst.GetTransform();
            Transform myT1 = Transform.Identity;
            // The box keeps the instance X axis and reverses Y and Z, so the box depth (Z) runs
            // along the wall height and the view shows length against thickness.
            myT1.BasisX = new XYZ(t1.BasisX.X,t1.BasisX.Y,t1.BasisX.Z);
          
            myT1.BasisZ = new XYZ(-t1.BasisZ.X,-t1.BasisZ.Y,-t1.BasisZ.Z);
            myT1.BasisY = new XYZ(-t1.BasisY.X,-t1.BasisY.Y,-t1.BasisY.Z);
            double r1 = 0;
            double r2, r3, r4;
            r4 = r3 = r2 = r1;
            // The box origin in X is the midpoint of the gap between the openings, in wall-centred
            // coordinates. It is converted to device units and then mapped through the instance
            // transform.
            fX = 0.5f * (-0.5f * fB + fRightHoleX - 0.5f * fB + fLeftHoleX + fLeftHoleWid);
            UserToDevice(fX,fY,ref r2,ref r4);
            UserToDevice(fZ, ref r3);
            XYZ p = new XYZ(r2, r4, r3);
            if (t1 != null)
            {
                p = t1.OfPoint(p);
            }
            myT1.Origin = p;
            pBox.Transform = myT1;
            float f1 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-extents of the box: along X, half the gap plus 8*f1; across Y, half the
            // thickness plus the outer-leaf fWidth and fLeft plus 6*f1 of room for dimensions; in
            // depth, half of one bar interval.
            UserToDevice(0.5f * (fRightHoleX - fLeftHoleX - fLeftHoleWid) + 8 * f1, 0.5f * fA + fWidth + fLeft + 6 * f1, ref r2, ref r4);
            UserToDevice(0.5f * nInterval1 * 0.001f, ref r3);
            pBox.Min = new XYZ(-r2, -r4, -r3);
            pBox.Max = new XYZ(r2, r4, r3);
            // The view must exist and be stored in CanvasWin.m_pView before the MarkInter and
            // AddATag calls below, which draw into that view.
            View pTempView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sText, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pTempView;
            pTempView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter pPara = pTempView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                // The description is the section number repeated, e.g. "3-3" for iSectNo 3.
                pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            SetSteelShowInView(pEle, pTempView, false);
            float firstX, firstY, firstZ;
            float secondX, secondY, secondZ;

            // The overall thickness dimension sits beyond the wall's X end by m_fLeftRightLen plus
            // 11*f1, with its line offset a further 6*f1 outward.
            firstX = 0.5f * fB + f1 + TEleSteelWall.m_fLeftRightLen + 10f * f1;
            firstY = -0.5f * fA;
            firstZ = fZ;
            secondX = firstX;
            secondY = 0.5f * fA;
            secondZ = firstZ;
            this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX + 6 * f1, firstY, firstZ, secondX + 6 * f1, secondY, secondZ, null);
            // Three chained thickness segments sit just inside the left opening edge: face to the
            // near bar line, between the bar lines, and bar line to the far face. Each split point
            // is 0.035 in from a face, corrected by half of dia and dia5, which are converted from
            // millimetres.
            firstX = -0.5f * fB + fLeftHoleX + fLeftHoleWid - f1;
            firstZ = fZ;
            secondX = firstX;
            secondZ = firstZ;
            firstY = -0.5f * fA;
            secondY = -0.5f * fA + 0.035f - 0.5f * dia * 0.001f - 0.5f * dia5 * 0.001f;
            this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX - 6 * f1, firstY, firstZ, secondX - 6 * f1, secondY, secondZ, null);
            firstY = secondY;
            secondY = 0.5f * fA - 0.035f + 0.5f * dia * 0.001f + 0.5f * dia5 * 0.001f;
            this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX - 6 * f1, firstY, firstZ, secondX - 6 * f1, secondY, secondZ, null);
            firstY = secondY;
            secondY = 0.5f * fA;
            this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX - 6 * f1, firstY, firstZ, secondX - 6 * f1, secondY, secondZ, null);

            // Counts the bars across the gap after a 0.025 clearance at each opening edge, at
            // nInterval spacing. For example, a gap of 1.05 gives (int)(1.0/0.2 - 0.001) = 4.
            int nHoleCount = (int)((fRightHoleX - fLeftHoleX - fLeftHoleWid - 0.025f - 0.025f) / (0.001f * nInterval) - 0.001f);
            // Dimension chain f1 outside the -Y face: from the left opening edge to its clearance,
            // then one segment per bar with bars centred on the gap midpoint, then to the right
            // clearance and the right opening edge. With 4 bars the centres are at the midpoint
            // -0.3, -0.1, 0.1 and 0.3. With no bars the loop is skipped and the chain goes
            // straight to the right clearance.
            firstY = -(0.5f * fA + f1);
            firstZ = fZ;
            secondY = firstY;
            secondZ = firstZ;
            firstX = -0.5f * fB + fLeftHoleX + fLeftHoleWid;
            secondX = -0.5f * fB + fLeftHoleX + fLeftHoleWid + 0.025f;
            this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
            for (i = 0; i < nHoleCount; i++)
            {
                firstX = secondX;
                secondX = 0.5f * (-0.5f * fB + fRightHoleX - 0.5f * fB + fLeftHoleX + fLeftHoleWid) - 0.5f * (nHoleCount - 1) * 0.001f * nInterval + 0.001f * nInterval * i;
                this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                    firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
            }
            firstX = secondX;
            secondX = -0.5f * fB + fRightHoleX - 0.025f;
            this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
            firstX = secondX;
            secondX = -0.5f * fB + fRightHoleX;
            this.MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);

            // Entries 4 and 10 of m_pDownWindowSteels, when present, are tagged outside the +Y
            // face. The first tag sits half an interval past the first bar centre and the second
            // at the last bar centre.
            if (TEleSteelWall.m_pDownWindowSteels[4] != null) 
            {
                fX = 0.5f * (-0.5f * fB + fRightHoleX - 0.5f * fB + fLeftHoleX + fLeftHoleWid) - 0.5f * (nHoleCount - 1) * 0.001f * nInterval + 0.001f * nInterval * 0.5f;
                fY = 0.5f * fA + fWidth + fLeft + 4 * f1;
                AddATag(t1, pTempView, TEleSteelWall.m_pDownWindowSteels[4], fX, fY, fZ, (int)TSteelRelPos.RIGHT_TOP_LEFT);
            }
            if (TEleSteelWall.m_pDownWindowSteels[10] != null)
            {
                fX = 0.5f * (-0.5f * fB + fRightHoleX - 0.5f * fB + fLeftHoleX + fLeftHoleWid) + 0.5f * (nHoleCount - 1) * 0.001f * nInterval;
                fY = 0.5f * fA + fWidth + fLeft + 4 * f1;
                AddATag(t1, pTempView, TEleSteelWall.m_pDownWindowSteels[10], fX, fY, fZ, (int)TSteelRelPos.RIGHT_TOP_LEFT);
            }
            // Clearing m_pView detaches later canvas drawing from this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }

        /// <summary>
        /// Draws a vertical section through the pier left of the left opening (bLeft) or right of
        /// the right opening. It dimensions the thickness at the bottom and top and the vertical
        /// chain of distribution bars. Returns false on the same element and size failures as the
        /// mid section, or when the chosen pier is narrower than 0.4.
        /// </summary>
        public bool DrawWallVertSectForTwoHole(Element pEle, int iSectNo, bool bLeft)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }
            FamilyInstance FInst = pEle as FamilyInstance;
            float fA, fB, fC;
            fA = fB = fC = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref fA, ref fB, ref fC))
            {
                return false;
            }
            //获取外侧板的宽度
            float fWidth, fDepth, fThick, fHeight, fLeft, fRight, fWidthAll;
            fWidth = fDepth = fThick = fHeight = fLeft = fRight = fWidthAll = 0;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle,
                ref fWidth, ref fDepth, ref fThick, ref fHeight, ref fLeft, ref fRight, ref fWidthAll);
            //取得洞口的位置
            float fLeftHoleX, fLeftHoleZ, fLeftHoleWid, fLeftHoleHei;
            fLeftHoleX = fLeftHoleZ = fLeftHoleWid = fLeftHoleHei = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pEle, ref fLeftHoleX, ref fLeftHoleZ, ref fLeftHoleWid, ref fLeftHoleHei);
            float fRightHoleX, fRightHoleZ, fRightHoleWid, fRightHoleHei;
            fRightHoleX = fRightHoleZ = fRightHoleWid = fRightHoleHei = 0;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pEle, ref fRightHoleX, ref fRightHoleZ, ref fRightHoleWid, ref fRightHoleHei);
            if (fLeftHoleX + fLeftHoleWid > fRightHoleX + fRightHoleWid)
            {
                float temp = fLeftHoleX;
                fLeftHoleX = fRightHoleX;
                fRightHoleX = temp;
                temp = fLeftHoleZ;
                fLeftHoleZ = fRightHoleZ;
                fRightHoleZ = temp;
                temp = fLeftHoleWid;
                fLeftHoleWid = fRightHoleWid;
                fRightHoleWid = temp;
                temp = fLeftHoleHei;
                fLeftHoleHei = fRightHoleHei;
                fRightHoleHei = temp;
            }
            // fLeftHoleX is the width from the wall start to the left opening, and fB minus the
            // right opening's right edge is the width from that opening to the wall end.
            if (fLeftHoleX < 0.4f)
            {
                if (bLeft) return false;
            }
            if (!bLeft)
            {
                if (fB - fRightHoleX - fRightHoleWid < 0.4f) return false;
            }
          
            string sText;
            sText = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sText = iSectNo.ToString();
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform t1 = FInst.GetTransform();
            Transform myT1 = Transform.Identity;
            // The box Z runs against the instance X axis, Y along the instance Z (height) and X
            // against the instance Y, so the cut plane lies across the wall length and the view
            // shows thickness against height.
            myT1.BasisZ = new XYZ(-t1.BasisX.X, -t1.BasisX.Y, -t1.BasisX.Z);
            myT1.BasisY = new XYZ(t1.BasisZ.X,t1.BasisZ.Y,t1.BasisZ.Z);
            myT1.BasisX = new XYZ(- t1.BasisY.X,- t1.BasisY.Y,- t1.BasisY.Z);
            float fZ;
            float fLeftX;
            float fLeftY;
            float fUpWidth = TEleSteelWall.m_fUpLen;
            // The cut position in wall-centred X is a fixed offset left of the left opening or
            // right of the right opening, as bLeft chooses.
            if (bLeft)
            {
                fLeftX = -0.5f * fB + fLeftHoleX - 0.05f - 0.15f - 0.01f;
            }
            else
            { 
                 fLeftX = -0.5f * fB + fRightHoleX + fRightHoleWid + 0.05f + 0.15f - 0.02f;
            }
            fLeftY = 0;
            // The box centre height is halfway up fC plus m_fUpLen.
            fZ = 0.5f * (fC + fUpWidth);

            double r1 = 0;
            double r2, r3, r4;
            r4 = r3 = r2 = r1;
            UserToDevice(fLeftX,fLeftY,ref r3,ref r4);
            UserToDevice(fZ,ref r2);
            XYZ p = new XYZ(r3, r4, r2);
            if (t1 != null)
            {
                p = t1.OfPoint(p);
            }
            myT1.Origin = p;
            pBox.Transform = myT1;

            float fCurUpWid = TEleSteelWall.m_fUpLen;
            float f1 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // r1 gets half the thickness plus the outer leaf plus 10*f1, r2 a depth of 0.05, and
            // r4 half the full height plus 8*f1. The Min/Max order maps these to box X
            // (thickness), Y (height) and Z (depth).
            UserToDevice(0.05f, 0.5f * fA + fWidth + fLeft + 10 * f1, ref r2, ref r1);
        
            UserToDevice(0.5f * (fC + fCurUpWid) + 8 * f1, ref r4);
            pBox.Min = new XYZ(-r1, -r4, -r2);
            pBox.Max = new XYZ(r1, r4, r2);
            View pTempView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", sText, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pTempView;
            Parameter pPara = pTempView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                // The description is the section number repeated, e.g. "2-2" for iSectNo 2.
                pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            }
            //获取竖向钢筋的信息
            short sUpInterval = 2; TCell pCell, pCell1;
            pCell = pCell1 = null;

            short nInterval = 200;
            sbyte sDiam = 8;
            // Distribution-bar diameter and interval default to 8 and 200 and are overridden only
            // when TransDensity yields a Density cell. The values are read from the global
            // Parameter.Density state after SizeToStates.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pCell, ref pCell1, ref sUpInterval) != false && pCell != null
                && pCell.GetCellType() == (int)TGsCmd.ConstDefine.Density)
            {
                pCell.SizeToStates();
                sDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                nInterval = TGsGlobal.WStates.Parameter.Density.interval;
                int type = TGsGlobal.WStates.Parameter.Density.type;
            }
            float dia = GetSteelDiam(sDiam, 3);

            sbyte sDiam1 = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true) != false && pCell != null)
            {
                pCell.SizeToStates();
                if (pCell.GetCellType() == (int)TGsCmd.ConstDefine.Steel)
                {
                    int t = TGsGlobal.WStates.Parameter.Steel.type;
                    sDiam1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }
            float dia1 = GetSteelDiam(sDiam1, 3);
            float fdd = TEleSteelWall.m_fDistToEdge;
            float firstX, firstY, firstZ;
            float secondX, secondY, secondZ;

            // Bottom dimensions run f1 below the base: from the -Y face to fdd in, then from the
            // mirrored point fdd in from the +Y face to that face. The full thickness follows 4*f1
            // lower.
            firstX = fLeftX;
            firstY = -0.5f * fA;
            firstZ = -f1;
            secondX = firstX;
            secondY = -0.5f * fA + fdd;
            secondZ = firstZ;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY, firstZ - 6 * f1, secondX, secondY, secondZ - 6 * f1, null);
            firstY = -(-0.5f * fA + fdd);
            secondY = 0.5f * fA;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY, firstZ - 6 * f1, secondX, secondY, secondZ - 6 * f1, null);
            firstX = fLeftX;
            firstY = -0.5f * fA;
            firstZ -= 4 * f1;
            secondX = firstX;
            secondY = 0.5f * fA;
            secondZ = firstZ;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY, firstZ - 6 * f1, secondX, secondY, secondZ - 6 * f1, null);

            // Top dimensions run f1 above fC + fUpWidth and are split at the bar centre lines,
            // placed fdd from each face less half of dia1 and dia in millimetres, giving three
            // chained segments.
            firstX = fLeftX;
            firstY = -0.5f * fA;
            firstZ = fC + fUpWidth + f1;
            secondX = firstX;
            secondY = -0.5f * fA + fdd - 0.5f * dia1 * 0.001f - 0.5f * dia * 0.001f;
            secondZ = firstZ;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY, firstZ + 6 * f1, secondX, secondY, secondZ + 6 * f1, null);
            firstY = secondY;
            secondY = -(-0.5f * fA + fdd - 0.5f * dia1 * 0.001f - 0.5f * dia * 0.001f);
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY, firstZ + 6 * f1, secondX, secondY, secondZ + 6 * f1, null);
            firstY = secondY;
            secondY = 0.5f * fA;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY, firstZ + 6 * f1, secondX, secondY, secondZ + 6 * f1, null);

            firstX = fLeftX;
            firstY = -(0.5f * fA + f1);
            secondX = firstX;
            secondY = firstY;
            string text;
            // fLen is fC less 0.655 in fixed amounts, nHengCount is the number of whole intervals
            // in it (at least 1), and juli is the equal leftover at each end. For fC = 2.655 at
            // interval 200: fLen = 2.0, nHengCount = (int)(10 - 0.001) = 9, and juli = 0.5*(2.0 -
            // 1.6) = 0.2.
            float fLen = fC - 0.055f - 0.08f - 0.12f - 0.4f;
            int nHengCount = (int)(fLen / (nInterval * 0.001f) - 0.001f);
            if (nHengCount < 1) nHengCount = 1;
            float juli = 0.5f * (fLen - nInterval * 0.001f * (nHengCount - 1));
            // The chain runs up the line f1 outside the -Y face, starting with segments of 0.08
            // and 0.12 from the base.
            firstZ = 0;
            secondZ = 0.08f;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
            firstZ = secondZ;
            secondZ = firstZ + 0.12f;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
            firstZ = secondZ;
            // When juli equals the interval within 1 mm, the end gaps join the run. At 200 spacing
            // this gives one labelled run of nHengCount+3 intervals: in the 2.655 example,
            // "200x12" spans 2.4, and 0.2 + 2.4 + 0.055 closes exactly at fC. At other spacings,
            // two 0.2 segments come before a run of nHengCount+1 intervals.
            if (Math.Abs(juli - 0.001f * nInterval) < 0.001)
            {
                if (Math.Abs(0.2f - 0.001f * nInterval) < 0.001)
                {
                    text = nInterval.ToString() + "x" + (nHengCount - 1 + 2 + 2).ToString();
                    secondZ = firstZ + 0.001f * nInterval * (nHengCount - 1 + 2 + 2);
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, text);
                }
                else
                {
                    secondZ = firstZ + 0.2f;
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
                    firstZ = secondZ;
                    secondZ = firstZ + 0.2f;
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
                    firstZ = secondZ;
                    secondZ = firstZ + 0.001f * nInterval * (nHengCount - 1 + 2);
                    text = nInterval.ToString() + "x" + (nHengCount - 1 + 2).ToString();
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, text);
                }
            }
            else 
            {
                // When juli differs from the interval, the labelled run is followed by two juli
                // segments. For example, fC = 2.555 gives nHengCount 9 and juli 0.15; at 200
                // spacing "200x10" spans 2.0, so 0.2 + 2.0 + 0.3 + 0.055 = 2.555. At other
                // spacings, two 0.2 segments come first and the run has nHengCount-1 intervals.
                if (Math.Abs(0.2f - 0.001f * nInterval) < 0.001)
                { 
                    secondZ = firstZ + 0.001f * nInterval * (nHengCount - 1 + 2);
                    text = nInterval.ToString() + "x" + (nHengCount - 1 + 2).ToString();
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, text);
                }
                else 
                {
                    secondZ = firstZ + 0.2f;
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
                    firstZ = secondZ;
                    secondZ = firstZ + 0.2f;
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
                    firstZ = secondZ;
                    secondZ = firstZ + 0.001f * nInterval * (nHengCount - 1);
                    text = nInterval.ToString() + "x" + (nHengCount - 1).ToString();
                    MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                        firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, text);
                }
                firstZ = secondZ;
                secondZ = firstZ + juli;
                MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                    firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
                firstZ = secondZ;
                secondZ = firstZ + juli;
                MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                    firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
            }
            // A closing segment of 0.035 + 0.02 ends the chain at the top.
            firstZ = secondZ;
            secondZ = firstZ + 0.035f + 0.02f;
            MarkInter(t1, pEle, firstX, firstY, firstZ, secondX, secondY, secondZ,
                firstX, firstY - 6 * f1, firstZ, secondX, secondY - 6 * f1, secondZ, null);
            // Clearing m_pView detaches later canvas drawing from this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }
}
